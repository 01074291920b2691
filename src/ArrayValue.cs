internal sealed class ArrayValue :ValueSerializer
{
    private System.Array array;
    public ArrayValue() : base(5)
    {
    }

    public System.Array GetArray()
    {
        return array;
    }

    public void SetArray(System.Array value)
    {
        array = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object __nb39681eddc9c65ac91c69f98()
    {
        return GetArray();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void __nb39681eddc9c65ac91c69f98(object value)
    {
        SetArray((System.Array)value);
    }

    public override ValueSerializer Clone()
    {
        ArrayValue copy = new ArrayValue();
        copy.SetArray(array);
        copy.SetTargetType(GetTargetType());
        return copy;
    }

    public override ValueSerializer __nb39681eddc9c65ac91c69f98(ValueSerializer other)
    {
        this.SetTargetType(other.GetTargetType());
        switch (other.GetCode())
        {
        case 5:
            SetArray(((ArrayValue)other).GetArray());
            break;
        case 7:
            SetArray((System.Array)((ClonableState)other).dun());
            break;
        default:
            throw new System.ArgumentOutOfRangeException();
        }
        return this;
    }
}
