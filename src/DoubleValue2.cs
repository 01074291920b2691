using System;

// Value cell of type code 23 (byte, see K2.TypeHelpers.GetTypeId).
internal sealed class DoubleValue2 : ValueSerializer
{
    private byte value;

    public DoubleValue2() : base(23)
    {
    }

    public byte GetValue()
    {
        return value;
    }

    public override object BoxedValue
    {
        get { return this.value; }
        set { this.value = Convert.ToByte(value); }
    }
}
