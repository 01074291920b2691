/*
 * Holds one UIntPtr; a boxed number of another type goes through Convert.ToUInt64, so a negative
 * one throws before any UIntPtr is made.
 */
using System;

// Value cell of type code 14 (UIntPtr, see K2.TypeHelpers.GetTypeId).
internal sealed class UIntPtrValue : ValueSerializer
{
    private UIntPtr value;

    public UIntPtrValue() : base(14)
    {
    }

    public UIntPtr GetValue()
    {
        return value;
    }

    public override object BoxedValue
    {
        get { return this.value; }
        set { this.value = value is UIntPtr ? (UIntPtr)value : new UIntPtr(Convert.ToUInt64(value)); }
    }
}
