/*
 * Holds one IntPtr; a boxed number of any other type goes through Convert.ToInt64 before the
 * IntPtr is built.
 */
using System;

// Value cell of type code 22 (IntPtr, see K2.TypeHelpers.GetTypeId).
internal sealed class PointerValue : ValueSerializer
{
    private IntPtr value;

    public PointerValue() : base(22)
    {
    }

    public IntPtr GetPointer()
    {
        return value;
    }

    public override object BoxedValue
    {
        get { return this.value; }
        set { this.value = value is IntPtr ? (IntPtr)value : new IntPtr(Convert.ToInt64(value)); }
    }
}
