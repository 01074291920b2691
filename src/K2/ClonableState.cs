/*
 * Value holder that keeps one boxed object and passes code 7 to ValueSerializer. CopyFrom and
 * Clone both carry the target type along with the stored object reference, so a clone shares the
 * same object rather than copying it.
 */
namespace K2;

internal sealed class ClonableState : ValueSerializer
{
	public ClonableState() : base(7)
	{
	}

	private object state;

	public object GetState() => state;
	public void SetState(object value) => state = value;

	public override object BoxedValue { get => GetValue(); set => SetValue(value); }

	[System.Runtime.CompilerServices.SpecialName]
	public object GetValue() => GetState();

	[System.Runtime.CompilerServices.SpecialName]
	public void SetValue(object value) => SetState(value);

	public override ValueSerializer CopyFrom(ValueSerializer source)
	{
		SetTargetType(source.GetTargetType());
		SetState(source.BoxedValue);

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
