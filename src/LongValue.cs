using System;

// Value cell of type code 26 (long, see K2.TypeHelpers.GetTypeId).
internal sealed class LongValue : ValueSerializer
{
    private long value;

    public LongValue() : base(26)
    {
    }

    public long GetValue()
    {
        return value;
    }

    public override object BoxedValue
    {
        get { return this.value; }
        set { this.value = Convert.ToInt64(value); }
    }
}
