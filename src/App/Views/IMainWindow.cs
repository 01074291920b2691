namespace App.Views
{
	/// <summary>The window EqualizerViewModel2 plots in (PlotWindow): it keeps it on top.</summary>
	public interface IMainWindow
	{
		bool Topmost { get; set; }
	}
}
