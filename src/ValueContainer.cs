/// <summary>
/// Plain mutable holder of one int and one string, each behind a pass-through property.
/// </summary>
public sealed class ValueContainer
{
	private int intValue;

	private string stringValue;

	public int Value_Int
	{
		get
		{
			return intValue;
		}
		set
		{
			intValue = value;
		}
	}

	public string Value_String
	{
		get
		{
			return stringValue;
		}
		set
		{
			stringValue = value;
		}
	}

	public ValueContainer()
	{
	}
}
