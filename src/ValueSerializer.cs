using System;

// Base of the value cells: a type code (see K2.TypeHelpers.GetTypeId), the target type, the value boxed,
// filling the cell from another cell, and copying it.
internal abstract class ValueSerializer
{
    private readonly int code;
    private Type targetType;

    protected ValueSerializer(int code)
    {
        this.code = code;
    }

    public int GetCode()
    {
        return code;
    }

    public Type GetTargetType()
    {
        return targetType;
    }

    public void SetTargetType(Type type)
    {
        targetType = type;
    }

    public abstract object BoxedValue { get; set; }

    // Takes the other cell's target type and its value, converted to this cell's type.
    public virtual ValueSerializer CopyFrom(ValueSerializer source)
    {
        SetTargetType(source.GetTargetType());
        BoxedValue = source.BoxedValue;
        return this;
    }

    public virtual ValueSerializer Clone()
    {
        return (ValueSerializer)MemberwiseClone();
    }
}
