/*
 * Stores one Enum value behind the ValueSerializer's boxed accessor.
 */
using System;

// Value cell of type code 10 (Enum, see K2.TypeHelpers.GetTypeId).
internal sealed class EnumValueAdapter : ValueSerializer
{
    private Enum value;

    public EnumValueAdapter() : base(10)
    {
    }

    public Enum GetValue()
    {
        return value;
    }

    public override object BoxedValue
    {
        get { return this.value; }
        // Non-Enum input, such as an integer, becomes a member of GetTargetType().
        set { this.value = value as Enum ?? (Enum)Enum.ToObject(GetTargetType(), value); }
    }
}
