/*
 * Mixer assist window bound to a Device, with its content and root grids bound to that device's
 * State, placed and made topmost from settings. Activation marks it open in settings, and closing
 * disables it, tells the device it is shut and saves its position.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace App.Views
{
	public sealed partial class MixerAssistWindow : Window
	{
		public MixerAssistWindow(Device data)
		{
			this.InitializeComponent();
			this.data = data;
			base.DataContext = this.data;
			this.ContentGrid.DataContext = this.data.State;
			this.RootGrid.DataContext = this.data.State;
			base.Left = K2.Properties.Settings.Default.MixerAssistLocation.X;
			base.Top = K2.Properties.Settings.Default.MixerAssistLocation.Y;
			base.Topmost = K2.Properties.Settings.Default.MixerAssistsTopMost;
		}

		private void OnClosing(object sender, CancelEventArgs e)
		{
			this.IsEnabled = false;
			this.data.SetMixerAssistOpen(false);
			K2.Properties.Settings.Default.MixerAssistLocation = new Point(base.Left, base.Top);
		}

		private void OnActivated(object sender, EventArgs e)
		{
			K2.Properties.Settings.Default.MixerAssistIsOpen = true;
		}

		private void OnDeactivated(object sender, EventArgs e)
		{
		}

		private Device data;
	}
}
