using System;

// Value cell of type code 11 (double, see K2.TypeHelpers.GetTypeId).
internal sealed class DoubleValue : ValueSerializer
{
    private double value;

    public DoubleValue() : base(11)
    {
    }

    public double GetValue()
    {
        return value;
    }

    public override object BoxedValue
    {
        get { return this.value; }
        set { this.value = Convert.ToDouble(value); }
    }
}
