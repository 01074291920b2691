/*
 * Hosts a summary meter and three bar meters stacked in one panel, sized and placed from saved
 * settings and filled from DeviceLink.Context.State. The constructor marks the window open, builds
 * and titles the meters, binds each to itself and fills them silently. Resizing shares the height
 * equally among the four meters; resize, move and close write size or location to settings, and
 * closing also tells the shared context and closes the summary meter's detail window. Saved
 * positions are applied without any check against the monitors.
 */
using System;
using System.Windows;

namespace App.Views
{
	public sealed partial class VerticalMetersWindow : Window
	{
		public VerticalMetersWindow()
		{
			this.InitializeComponent();
			this.Height = K2.Properties.Settings.Default.VerticalMetersSize.Height;
			this.Width = K2.Properties.Settings.Default.VerticalMetersSize.Width;
			base.Left = K2.Properties.Settings.Default.VerticalMetersLocation.X;
			base.Top = K2.Properties.Settings.Default.VerticalMetersLocation.Y;
			// Set open before the meters are built; OnClosed clears it unless the connection is
			// closing.
			K2.Properties.Settings.Default.VerticalMeterIsOpen = true;
			// The summary meter goes into MeterPanel first, then bars 0 to 2 in order, each with
			// its localized title.
			this.Meter = new MeterChartHost
			{
				TitleLabel = 
				{
					Content = LocalizedResources.LocalizedText32()
				}
			};
			this.MeterPanel.Children.Add(this.Meter);
			this.Bars[0] = new MeterView
			{
				TitleLabel = 
				{
					Content = LocalizedResources.LocalizedText33()
				}
			};
			this.MeterPanel.Children.Add(this.Bars[0]);
			this.Bars[1] = new MeterView
			{
				TitleLabel = 
				{
					Content = LocalizedResources.LocalizedText34()
				}
			};
			this.MeterPanel.Children.Add(this.Bars[1]);
			this.Bars[2] = new MeterView
			{
				TitleLabel = 
				{
					Content = LocalizedResources.LocalizedText35()
				}
			};
			this.MeterPanel.Children.Add(this.Bars[2]);
			// Each LayoutRoot binds to its own control, so the meter's XAML reads that control's
			// properties.
			this.Meter.LayoutRoot.DataContext = this.Meter;
			this.Bars[0].LayoutRoot.DataContext = this.Bars[0];
			this.Bars[1].LayoutRoot.DataContext = this.Bars[1];
			this.Bars[2].LayoutRoot.DataContext = this.Bars[2];
			// First fill copies values only, with no change notifications or refreshes.
			this.RefreshBars(false);
		}

		/// <summary>
		/// Copies 10 serial numbers into the summary model and the same 8 levels and peaks into all
		/// three bar models from the shared state. With notify true it raises SerialNumber0 through
		/// SerialNumber9 changes, refreshes each bar and then the summary meter through
		/// UpdateMeter; with false it stops after copying.
		/// </summary>
		public void RefreshBars(bool notify)
		{
			int index = 0;
			while (index != 10)
			{
				this.Meter.Model.SerialNumbers[index] = DeviceLink.Context.State.SerialNumbers[index];
				if (notify)
				{
					this.Meter.Model.RaisePropertyChanged("SerialNumber" + index.ToString());
				}
				index++;
			}
			index = 0;
			while (index != 8)
			{
				this.Bars[0].Model.Levels[index] = DeviceLink.Context.State.Levels[index];
				this.Bars[1].Model.Levels[index] = DeviceLink.Context.State.Levels[index];
				this.Bars[2].Model.Levels[index] = DeviceLink.Context.State.Levels[index];
				this.Bars[0].Model.Peaks[index] = DeviceLink.Context.State.Peaks[index];
				this.Bars[1].Model.Peaks[index] = DeviceLink.Context.State.Peaks[index];
				this.Bars[2].Model.Peaks[index] = DeviceLink.Context.State.Peaks[index];
				index++;
			}
			if (!notify)
			{
				return;
			}
			for (int bar = 0; bar != 3; bar++)
			{
				this.Bars[bar].Model.Refresh();
			}
			this.UpdateMeter();
		}

		/// <summary>
		/// Refreshes only the summary meter's model, without copying new values.
		/// </summary>
		public void UpdateMeter()
		{
			this.Meter.Model.Refresh();
		}

		private void OnClosed(object sender, EventArgs e)
		{
			// While the connection is closing, the open flag stays set in settings.
			if (!DeviceLink.Connection.IsClosing)
			{
				K2.Properties.Settings.Default.VerticalMeterIsOpen = false;
			}
			K2.Properties.Settings.Default.VerticalMetersSize = new Size(this.Width, this.Height);
			K2.Properties.Settings.Default.VerticalMetersLocation = new Point(base.Left, base.Top);
			DeviceLink.Context.OnVerticalMetersClosed();
			this.Meter.Model.DetailWindow?.Close();
			this.Meter.Model.DetailWindow = null;
		}

		private void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			// A 50-pixel margin is taken off and the rest split equally among the four meters;
			// e.g. ActualHeight 450 leaves 400, so each gets 100. With 15 or less left, nothing
			// resizes and nothing is saved.
			double available = this.ActualHeight - 50.0;
			if (available <= 15.0)
			{
				return;
			}
			this.Bars[0].Height = available / 4.0;
			this.Bars[1].Height = available / 4.0;
			this.Bars[2].Height = available / 4.0;
			this.Meter.Height = available / 4.0;
			K2.Properties.Settings.Default.VerticalMetersSize = new Size(this.Width, this.Height);
			K2.Properties.Settings.Default.VerticalMetersLocation = new Point(base.Left, base.Top);
		}

		private void OnLocationChanged(object sender, EventArgs e)
		{
			// Keeps the saved location current on every move, not only when closing.
			K2.Properties.Settings.Default.VerticalMetersLocation = new Point(base.Left, base.Top);
		}

		public MeterChartHost Meter;

		public MeterView[] Bars = new MeterView[3];
	}
}
