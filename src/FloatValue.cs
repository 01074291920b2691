using System;

// Value cell of type code 24 (float, see K2.TypeHelpers.GetTypeId).
internal sealed class FloatValue : ValueSerializer
{
    private float value;

    public FloatValue() : base(24)
    {
    }

    public float GetFloat()
    {
        return value;
    }

    public override object BoxedValue
    {
        get { return this.value; }
        set { this.value = Convert.ToSingle(value); }
    }
}
