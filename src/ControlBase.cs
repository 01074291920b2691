// Base of the cells that refer to another cell or location: boxed, such a cell is the reference itself,
// and setting it from a boxed reference cell takes that reference over.
internal abstract class ControlBase : ValueSerializer
{
    protected ControlBase(int code) : base(code)
    {
    }

    public abstract override ValueSerializer CopyFrom(ValueSerializer source);

    public override object BoxedValue
    {
        get { return this; }
        set { CopyFrom((ValueSerializer)value); }
    }
}
