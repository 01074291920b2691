/*
 * Holds one setting as an int and a string; reading ValueString returns an empty string while none
 * is set.
 */
namespace K2;

public sealed class SettingValue
{
	private int intValue;
	internal string stringValue;

	public int Value_Int
    {
		get => intValue;
		set => intValue = value;
    }

	public string ValueString
	{
		get => stringValue ?? string.Empty;
		set => stringValue = (value);
	}
}
