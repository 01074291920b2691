using System.Windows.Controls;

namespace App.Views
{
	/// <summary>The ten summary level bars with their labels and the meter options button (MeterPanelViewModel), in the meter windows.</summary>
	public sealed partial class MeterChartHost : UserControl
	{
		public MeterChartHost()
		{
			this.InitializeComponent();
			this.Model = new MeterPanelViewModel(this);
		}

		public MeterPanelViewModel Model { get; private set; }
	}
}
