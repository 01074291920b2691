namespace K2;

internal sealed class ClonableState : ValueSerializer
{
	public ClonableState() : base(7)
	{
	}

	private object state;

	public object GetState() => state;
	public void SetState(object value) => state = value;

	[System.Runtime.CompilerServices.SpecialName]
	public override object GetValue() => GetState();

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetValue(object value) => SetState(value);

	public override ValueSerializer CopyFrom(ValueSerializer source)
	{
		SetTargetType(source.GetTargetType());
		SetState(source.GetValue());

		return this;
	}

	public override ValueSerializer Clone()
	{
		ClonableState copy = new();
		copy.SetState(state);
		copy.SetTargetType(GetTargetType());

		return copy;
	}
}
