using System;

// Value cell of type code 18 (sbyte, see K2.TypeHelpers.GetTypeId).
internal sealed class ULongValue : ValueSerializer
{
    private sbyte value;

    public ULongValue() : base(18)
    {
    }

    public sbyte GetValue()
    {
        return value;
    }

    public override object BoxedValue
    {
        get { return this.value; }
        set { this.value = Convert.ToSByte(value); }
    }
}
