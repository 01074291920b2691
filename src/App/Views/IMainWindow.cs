namespace App.Views
{
	/// <summary>The response plot's window, as its model sees it.</summary>
	public interface IMainWindow
	{
		bool Topmost { get; set; }
	}
}
