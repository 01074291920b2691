/*
 * Holds a char value and fills it from any of a fixed set of numeric value types, chosen by each
 * source's numeric code. CopyFrom copies the source's target type first and then converts its
 * value, while Clone makes an independent copy with the same value and target type.
 */
using System;
using K2;

internal sealed class CharValue : ValueSerializer
{
    private char _value;

    /// <summary>
    /// Code 4 is the one CopyFrom treats as another CharValue.
    /// </summary>
    public CharValue() : base(4)
    {
    }

    public char Value
    {
        get { return _value; }
        set { _value = value; }
    }

    public override object BoxedValue
    {
        get { return Value; }
        // Convert.ToChar throws when the object is not a char, a one-character string or an
        // integer within char range.
        set { Value = Convert.ToChar(value); }
    }

    public override ValueSerializer CopyFrom(ValueSerializer source)
    {
        SetTargetType(source.GetTargetType());
        switch (source.GetCode())
        {
            case 19:
                // Convert.ToChar throws OverflowException for integers outside 0 to 65535, while
                // the plain casts below keep only the low 16 bits in an unchecked context, so
                // 65601 becomes char 65.
                Value = Convert.ToChar(((IntValue)source).GetValue());
                break;
            case 15:
                Value = (char)((Int32Variant)source).GetValue();
                break;
            case 26:
                Value = (char)((LongValue)source).GetValue();
                break;
            case 20:
                Value = (char)((ShortValue)source).ReadValue();
                break;
            case 21:
                Value = (char)((UIntValue)source).GetValue();
                break;
            case 17:
                Value = (char)((UInt64Value)source).GetValue();
                break;
            case 9:
                Value = (char)((SByteValue)source).GetValue();
                break;
            case 22:
                Value = (char)(int)((PointerValue)source).GetPointer();
                break;
            case 14:
                Value = (char)(uint)((UIntPtrValue)source).GetValue();
                break;
            case 7:
                Value = Convert.ToChar(((ClonableState)source).GetValue());
                break;
            case 18:
                Value = (char)((ULongValue)source).GetValue();
                break;
            case 23:
                Value = (char)((DoubleValue2)source).GetValue();
                break;
            case 4:
                Value = ((CharValue)source).Value;
                break;
            case 10:
                Value = Convert.ToChar(((EnumValueAdapter)source).GetValue());
                break;
            default:
                // An unlisted code throws before Value changes, though the target type has already
                // been copied by then.
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }

    public override ValueSerializer Clone()
    {
        CharValue clone = new CharValue();
        clone.Value = _value;
        clone.SetTargetType(GetTargetType());
        return clone;
    }
}
