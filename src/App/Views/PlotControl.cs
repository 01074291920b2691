using System.Windows.Controls;

namespace App.Views
{
	/// <summary>The summed response plot and its channel choice (SummedPhaseViewModel), in SummedPlotWindow.</summary>
	public sealed partial class PlotControl : UserControl
	{
		public PlotControl()
		{
			this.InitializeComponent();
		}
	}
}
