namespace App.Views
{
	// The filter panel's shared members, imported by FilterResponse.cs (using static).
	public static class FilterPanel
	{
	}
}
