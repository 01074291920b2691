using System.Windows.Controls;

namespace App.Views
{
	/// <summary>The fast level bars (MeterViewModel2): each bar cut into the four ranges of the meter thresholds.</summary>
	public sealed partial class ChartHost : UserControl
	{
		public ChartHost()
		{
			this.InitializeComponent();
			this.Model = new MeterViewModel2(this);
			base.DataContext = this.Model;
		}

		public MeterViewModel2 Model { get; private set; }
	}
}
