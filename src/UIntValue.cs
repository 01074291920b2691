using System;

// Value cell of type code 21 (uint, see K2.TypeHelpers.GetTypeId).
internal sealed class UIntValue : ValueSerializer
{
    private uint value;

    public UIntValue() : base(21)
    {
    }

    public uint GetValue()
    {
        return value;
    }

    public override object BoxedValue
    {
        get { return this.value; }
        set { this.value = Convert.ToUInt32(value); }
    }
}
