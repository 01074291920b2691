using System;

// Value cell of type code 19 (bool, see K2.TypeHelpers.GetTypeId).
internal sealed class IntValue : ValueSerializer
{
    private bool value;

    public IntValue() : base(19)
    {
    }

    public bool GetValue()
    {
        return value;
    }

    public override object BoxedValue
    {
        get { return this.value; }
        set { this.value = Convert.ToBoolean(value); }
    }
}
