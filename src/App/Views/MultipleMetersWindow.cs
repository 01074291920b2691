/*
 * Hosts a summary meter and three bar meters side by side, sized and placed from saved settings
 * and filled from DeviceLink.Context.State. The constructor builds and titles the meters, pulls a
 * saved position back onto the monitor area when it falls outside, then fills the meters without
 * notifications. Resizing recomputes meter widths; resize, move and close each write size or
 * location back to settings, and closing also tells the shared context and closes the summary
 * meter's detail window.
 */
using System;
using System.Windows;

namespace App.Views
{
	public sealed partial class MultipleMetersWindow : Window
	{
		public MultipleMetersWindow()
		{
			this.InitializeComponent();
			// The summary meter is added first, so it sits before the three bars in MeterPanel;
			// the bars follow in index order.
			this.SummaryMeter = new MeterChartHost
			{
				TitleLabel = 
				{
					Content = LocalizedResources.LocalizedText32()
				}
			};
			this.MeterPanel.Children.Add(this.SummaryMeter);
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
			this.Height = K2.Properties.Settings.Default.Multiple_Meters_Size.Height;
			this.Width = K2.Properties.Settings.Default.Multiple_Meters_Size.Width;
			// Sentinels lie far outside real screen coordinates, so the first screen's bounds
			// replace them.
			int maxBottom = -1000000;
			int maxTop = -1000000;
			int minLeft = 1000000;
			int maxRight = -1000000;
			// Builds the union of all monitors: smallest left, largest right, largest bottom. E.g.
			// screens (0,0)-(1920,1080) and (1920,0)-(3840,1200) give minLeft 0, maxRight 3840,
			// maxBottom 1200.
			foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens)
			{
				int bottom;
				if (screen.Bounds.Bottom <= maxBottom)
				{
					bottom = maxBottom;
				}
				else
				{
					System.Drawing.Rectangle bounds = screen.Bounds;
					bottom = bounds.Bottom;
				}
				maxBottom = bottom;
				int top;
				if (screen.Bounds.Top <= maxTop)
				{
					top = maxTop;
				}
				else
				{
					System.Drawing.Rectangle bounds = screen.Bounds;
					top = bounds.Top;
				}
				maxTop = top;
				int left;
				if (screen.Bounds.Left >= minLeft)
				{
					left = minLeft;
				}
				else
				{
					System.Drawing.Rectangle bounds = screen.Bounds;
					left = bounds.Left;
				}
				minLeft = left;
				int right;
				if (screen.Bounds.Right <= maxRight)
				{
					right = maxRight;
				}
				else
				{
					System.Drawing.Rectangle bounds = screen.Bounds;
					right = bounds.Right;
				}
				maxRight = right;
			}
			// A stored X left of minLeft or right of maxRight, or a Y below maxBottom, resets the
			// location to (minLeft, 0); e.g. X 5000 with maxRight 3840 becomes (0, 0).
			if (K2.Properties.Settings.Default.Multiple_Meters_Location.X < (double)minLeft)
			{
				K2.Properties.Settings.Default.Multiple_Meters_Location = new Point((double)minLeft, 0.0);
			}
			else if (K2.Properties.Settings.Default.Multiple_Meters_Location.X > (double)maxRight)
			{
				K2.Properties.Settings.Default.Multiple_Meters_Location = new Point((double)minLeft, 0.0);
			}
			else if (K2.Properties.Settings.Default.Multiple_Meters_Location.Y > (double)maxBottom)
			{
				K2.Properties.Settings.Default.Multiple_Meters_Location = new Point((double)minLeft, 0.0);
			}
			base.Left = K2.Properties.Settings.Default.Multiple_Meters_Location.X;
			base.Top = K2.Properties.Settings.Default.Multiple_Meters_Location.Y;
			// Each meter's LayoutRoot binds to the meter control itself, so its XAML reads the
			// control's own properties.
			this.SummaryMeter.LayoutRoot.DataContext = this.SummaryMeter;
			this.Bars[0].LayoutRoot.DataContext = this.Bars[0];
			this.Bars[1].LayoutRoot.DataContext = this.Bars[1];
			this.Bars[2].LayoutRoot.DataContext = this.Bars[2];
			// Marks the window open; OnClosed clears this unless the connection is closing.
			K2.Properties.Settings.Default.HorizontalMeterIsOpen = true;
			// First fill copies values only, with no change notifications or model refreshes.
			this.RefreshMeters(false);
		}

		public bool GetClosing()
		{
			return this.closing;
		}

		public void SetClosing(bool value)
		{
			this.closing = value;
		}

		/// <summary>
		/// Copies 10 serial numbers into the summary model and the same 8 levels and peaks into
		/// each of the three bar models. With notify true it also raises SerialNumber0 through
		/// SerialNumber9 changes and calls Refresh on every model; with false it returns after
		/// copying. The state arrays need at least 10 serial numbers and 8 levels and peaks, or
		/// indexing throws.
		/// </summary>
		public void RefreshMeters(bool notify)
		{
			int index = 0;
			while (index != 10)
			{
				this.SummaryMeter.Model.SerialNumbers[index] = DeviceLink.Context.State.SerialNumbers[index];
				if (notify)
				{
					this.SummaryMeter.Model.RaisePropertyChanged("SerialNumber" + index.ToString());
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
			this.SummaryMeter.Model.Refresh();
		}

		private void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			// A 70-pixel margin is taken off; at 15 or less left, nothing resizes and nothing is
			// saved. E.g. ActualWidth 920 leaves 850: each bar gets 850 / 4.25 = 200 and the
			// summary 850 / 3.4 = 250, which fills exactly 850.
			double available = this.ActualWidth - 70.0;
			if (available <= 15.0)
			{
				return;
			}
			this.Bars[0].Width = available / 4.25;
			this.Bars[1].Width = available / 4.25;
			this.Bars[2].Width = available / 4.25;
			this.SummaryMeter.Width = available / 3.4;
			K2.Properties.Settings.Default.Multiple_Meters_Size = new Size(this.Width, this.Height);
			K2.Properties.Settings.Default.Multiple_Meters_Location = new Point(base.Left, base.Top);
		}

		private void OnClosed(object sender, EventArgs e)
		{
			// While the connection is closing, the open flag stays set in settings.
			if (!DeviceLink.Connection.IsClosing)
			{
				K2.Properties.Settings.Default.HorizontalMeterIsOpen = false;
			}
			K2.Properties.Settings.Default.Multiple_Meters_Size = new Size(this.Width, this.Height);
			K2.Properties.Settings.Default.Multiple_Meters_Location = new Point(base.Left, base.Top);
			DeviceLink.Context.OnMultipleMetersClosed();
			// The summary meter's detail window is closed and its reference dropped with this
			// window.
			this.SummaryMeter.Model.DetailWindow?.Close();
			this.SummaryMeter.Model.DetailWindow = null;
		}

		private void OnLocationChanged(object sender, EventArgs e)
		{
			K2.Properties.Settings.Default.Multiple_Meters_Location = new Point(base.Left, base.Top);
		}

		public MeterChartHost SummaryMeter;

		public MeterView[] Bars = new MeterView[3];

		/// <summary>
		/// Read and written only through GetClosing and SetClosing.
		/// </summary>
		private bool closing;
	}
}
