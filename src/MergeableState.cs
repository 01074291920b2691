/*
 * Holds one ValueSerializer state under message code 8 and copies or clones it by reference.
 */
using System;

internal sealed class MergeableState : ControlBase
{
	private ValueSerializer state;

	public MergeableState()
		: base(8)
	{
	}

	public ValueSerializer GetState()
	{
		return state;
	}

	public void SetState(ValueSerializer value)
	{
		state = value;
	}

	public override ValueSerializer CopyFrom(ValueSerializer pmsg)
	{
		// Target type is taken before the code check, so it changes even when the check throws.
		SetTargetType(pmsg.GetTargetType());
		if (pmsg.GetCode() != 8)
		{
			throw new ArgumentOutOfRangeException();
		}
		SetState(((MergeableState)pmsg).GetState());
		return this;
	}

	public override ValueSerializer Clone()
	{
		MergeableState obj = new MergeableState();
		obj.SetState(GetState());
		obj.SetTargetType(GetTargetType());
		return obj;
	}
}
