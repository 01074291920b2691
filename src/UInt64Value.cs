using System;

// Value cell of type code 17 (ulong, see K2.TypeHelpers.GetTypeId).
internal sealed class UInt64Value : ValueSerializer
{
    private ulong value;

    public UInt64Value() : base(17)
    {
    }

    public ulong GetValue()
    {
        return value;
    }

    public override object BoxedValue
    {
        get { return this.value; }
        set { this.value = Convert.ToUInt64(value); }
    }
}
