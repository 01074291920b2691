using System.Windows;

namespace App.Views
{
	/// <summary>The response plot window (EqualizerViewModel2): gain and phase of each output, what they include.</summary>
	public sealed partial class PlotWindow : Window, IMainWindow
	{
		public PlotWindow()
		{
			this.InitializeComponent();
			this.Model = new EqualizerViewModel2(this);
			base.DataContext = this.Model;
		}

		public EqualizerViewModel2 Model;
	}
}
