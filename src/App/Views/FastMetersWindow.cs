using System.Windows;

namespace App.Views
{
	/// <summary>The fast meters window (FastMetersViewModel): the output levels as fast bars (ChartHost).</summary>
	public sealed partial class FastMetersWindow : Window
	{
		public FastMetersWindow()
		{
			this.InitializeComponent();
			base.DataContext = new FastMetersViewModel(this);
		}

		/// <summary>Shows the last output levels read (Device.State).</summary>
		public void RefreshMeters()
		{
			for (int channel = 0; channel != 8; channel++)
			{
				this.Meter.Model.SetLevel(channel, DeviceLink.Context.State.Levels[channel]);
			}
		}
	}
}
