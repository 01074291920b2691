using System;

// Value cell of type code 15 (int, see K2.TypeHelpers.GetTypeId).
internal sealed class Int32Variant : ValueSerializer
{
    private int value;

    public Int32Variant() : base(15)
    {
    }

    public int GetValue()
    {
        return value;
    }

    public override object BoxedValue
    {
        get { return this.value; }
        set { this.value = Convert.ToInt32(value); }
    }
}
