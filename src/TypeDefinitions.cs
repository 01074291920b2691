/*
 * Stores one 16-bit signed value for the ValueSerializer scheme under type code 20. Input comes
 * either as a boxed number or by copying from another serializer, chosen by that serializer's type
 * code. Plain casts from wider or floating types truncate, while values routed through Convert are
 * range-checked.
 */
using System;
using K2;

internal sealed class ShortValue : ValueSerializer
{
    private short stored;

    /// <summary>
    /// Code 20 is the code CopyFrom treats as another ShortValue.
    /// </summary>
    public ShortValue()
        : base(20)
    {
    }

    public short ReadValue()
    {
        return stored;
    }

    public void WriteValue(short value)
    {
        stored = value;
    }

    public override object BoxedValue { get { return GetBoxed(); } set { SetBoxed(value); } }

    public object GetBoxed()
    {
        return ReadValue();
    }

    /// <summary>
    /// Plain casts on the listed numeric types keep the low 16 bits in an unchecked context (int
    /// 70000 becomes 4464) and drop fractions (3.9 becomes 3). Any other type, short and strings
    /// included, goes through Convert.ToInt16, which throws on out-of-range or unparsable input and
    /// gives 0 for null.
    /// </summary>
    public void SetBoxed(object value)
    {
        if (value is int)
        {
            WriteValue((short) (int) value);
        }
        else if (value is long)
        {
            WriteValue((short) (long) value);
        }
        else if (value is ushort)
        {
            WriteValue((short) (ushort) value);
        }
        else if (value is uint)
        {
            WriteValue((short) (uint) value);
        }
        else if (value is ulong)
        {
            WriteValue((short) (ulong) value);
        }
        else if (value is float)
        {
            WriteValue((short) (float) value);
        }
        else if (value is double)
        {
            WriteValue((short) (double) value);
        }
        else
        {
            WriteValue(Convert.ToInt16(value));
        }
    }

    /// <summary>
    /// The copy carries both the stored value and the target type.
    /// </summary>
    public override ValueSerializer Clone()
    {
        var copy = new ShortValue();
        copy.WriteValue(stored);
        copy.SetTargetType(GetTargetType());
        return copy;
    }

    /// <summary>
    /// Takes the target type first, so it changes even if the conversion below throws. The source
    /// is cast according to its code: codes 19, 10 and 7 go through Convert and can throw on range,
    /// while the others cast directly. An unknown code throws ArgumentOutOfRangeException, and the
    /// method returns this.
    /// </summary>
    public override ValueSerializer CopyFrom(ValueSerializer source)
    {
        SetTargetType(source.GetTargetType());
        switch (source.GetCode())
        {
            case 19:
                // The value must fit a byte, 0 to 255, before it is widened to short.
                WriteValue((short) Convert.ToByte(((IntValue) source).GetValue()));
                break;

            case 23:
                WriteValue((short) ((DoubleValue2) source).GetValue());
                break;

            case 18:
                WriteValue((short) ((ULongValue) source).GetValue());
                break;

            case 20:
                WriteValue(((ShortValue) source).ReadValue());
                break;

            case 15:
                WriteValue((short) ((Int32Variant) source).GetValue());
                break;

            case 26:
                WriteValue((short) ((LongValue) source).GetValue());
                break;

            case 10:
                WriteValue(Convert.ToInt16(((EnumValueAdapter) source).GetValue()));
                break;

            case 9:
                WriteValue((short) ((SByteValue) source).GetValue());
                break;

            case 21:
                WriteValue((short) ((UIntValue) source).GetValue());
                break;

            case 17:
                WriteValue((short) ((UInt64Value) source).GetValue());
                break;

            case 11:
                WriteValue((short) ((DoubleValue) source).GetValue());
                break;

            case 24:
                WriteValue((short) ((FloatValue) source).GetFloat());
                break;

            case 22:
                WriteValue((short) (int) ((PointerValue) source).GetPointer());
                break;

            case 7:
                WriteValue(Convert.ToInt16(((ClonableState) source).GetValue()));
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}

internal sealed class PlaceholderType
{
}
