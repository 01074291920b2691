/*
 * Wraps a System.Array as a ValueSerializer with type code 5, passed to the base constructor.
 * BoxedValue reads and writes through the two special-name accessors, which forward to GetArray
 * and SetArray, so the boxed object and the typed array are one field.
 */
using K2;
internal sealed class ArrayValue :ValueSerializer
{
    private System.Array array;
    public ArrayValue() : base(5)
    {
    }

    public System.Array GetArray()
    {
        return array;
    }

    public void SetArray(System.Array value)
    {
        array = value;
    }

    public override object BoxedValue { get { return __nb39681eddc9c65ac91c69f98(); } set { __nb39681eddc9c65ac91c69f98(value); } }

    [System.Runtime.CompilerServices.SpecialName]
    public object __nb39681eddc9c65ac91c69f98()
    {
        return GetArray();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void __nb39681eddc9c65ac91c69f98(object value)
    {
        SetArray((System.Array)value);
    }

    public override ValueSerializer Clone()
    {
        // The copy holds the same array instance, not a copy of its elements.
        ArrayValue copy = new ArrayValue();
        copy.SetArray(array);
        copy.SetTargetType(GetTargetType());
        return copy;
    }

    public override ValueSerializer CopyFrom(ValueSerializer other)
    {
        // The target type is copied before the switch, so it has already changed when the default
        // case throws; code 7 accepts a ClonableState whose value is cast to Array.
        this.SetTargetType(other.GetTargetType());
        switch (other.GetCode())
        {
        case 5:
            SetArray(((ArrayValue)other).GetArray());
            break;
        case 7:
            SetArray((System.Array)((ClonableState)other).GetValue());
            break;
        default:
            throw new System.ArgumentOutOfRangeException();
        }
        return this;
    }
}
