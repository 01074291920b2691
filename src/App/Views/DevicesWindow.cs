/*
 * Topmost window bound to a new HID device scanner, placed at its stored location; on close it
 * records that location and clears the show-devices flag in settings.
 */
using System;
using System.Windows;

namespace App.Views
{
	public sealed partial class DevicesWindow : Window
	{
		public DevicesWindow()
		{
			this.InitializeComponent();
			HidDeviceScanner scanner = new HidDeviceScanner();
			base.Topmost = true;
			base.DataContext = scanner;
			base.Left = K2.Properties.Settings.Default.ShowDevicesLocation.X;
			base.Top = K2.Properties.Settings.Default.ShowDevicesLocation.Y;
		}

		private void OnClosed(object sender, EventArgs e)
		{
			K2.Properties.Settings.Default.ShowDevices = false;
			K2.Properties.Settings.Default.ShowDevicesLocation = new Point(base.Left, base.Top);
		}
	}
}
