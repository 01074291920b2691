using System;

// Value cell of type code 9 (ushort, see K2.TypeHelpers.GetTypeId).
internal sealed class SByteValue : ValueSerializer
{
    private ushort value;

    public SByteValue() : base(9)
    {
    }

    public ushort GetValue()
    {
        return value;
    }

    public override object BoxedValue
    {
        get { return this.value; }
        set { this.value = Convert.ToUInt16(value); }
    }
}
