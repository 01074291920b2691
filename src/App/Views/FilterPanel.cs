namespace App.Views
{
	// Imported by FilterResponse.cs (using static); it holds nothing that file uses.
	public static class FilterPanel
	{
	}
}
