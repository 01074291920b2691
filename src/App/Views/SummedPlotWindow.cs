/*
 * Window that hosts a logarithmic chart bound to a SummedPhaseViewModel, sized, placed and made
 * topmost from settings. The constructor clamps a saved position that lies off every monitor
 * before adding the chart to PlotPanel. Resizing keeps the chart 40 pixels shorter than the window
 * and saves size and location; closing saves the location and, unless the connection is closing,
 * marks the window closed and turns off Show_Summer on the shared context.
 */
using System.ComponentModel;
using System.Windows;

namespace App.Views
{
	public sealed partial class SummedPlotWindow : Window
	{
		public SummedPlotWindow()
		{
			this.InitializeComponent();
			base.Topmost = K2.Properties.Settings.Default.Summed_Plot_Topmost;
			this.Height = K2.Properties.Settings.Default.Summed_Plot_Size.Height;
			this.Width = K2.Properties.Settings.Default.Summed_Plot_Size.Width;
			// The view model receives this window, and the chart control is bound to it before
			// being added to the panel.
			this.PlotModel = new SummedPhaseViewModel(this);
			this.PlotControl = new LogarithmicChartView();
			this.PlotControl.DataContext = this.PlotModel;
			base.Left = K2.Properties.Settings.Default.Summed_Plot_Location.X;
			base.Top = K2.Properties.Settings.Default.Summed_Plot_Location.Y;
			// Sentinels lie outside real coordinates; unlike the meters window, the top edge is
			// tracked as the smallest top.
			int maxBottom = -1000000;
			int minTop = 1000000;
			int minLeft = 1000000;
			int maxRight = -1000000;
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
				if (screen.Bounds.Top >= minTop)
				{
					top = minTop;
				}
				else
				{
					System.Drawing.Rectangle bounds = screen.Bounds;
					top = bounds.Top;
				}
				minTop = top;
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
			// Each edge is checked on its own: Left beyond maxRight or before minLeft becomes 100,
			// and Top below maxBottom or above minTop becomes 50. E.g. Left 4000 with maxRight
			// 3840 becomes 100 while an in-range Top is kept.
			base.Left = ((base.Left > (double)maxRight) ? 100.0 : base.Left);
			base.Left = ((base.Left < (double)minLeft) ? 100.0 : base.Left);
			base.Top = ((base.Top > (double)maxBottom) ? 50.0 : base.Top);
			base.Top = ((base.Top < (double)minTop) ? 50.0 : base.Top);
			this.PlotPanel.Children.Add(this.PlotControl);
		}

		private void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			Window window = (Window)sender;
			// The chart takes the window height minus 40, e.g. 400 gives 360; heights of 100 or
			// less are set back to 100 without resizing the chart.
			double plotHeight = window.Height - 40.0;
			if (window.Height > 100.0)
			{
				this.PlotControl.Height = plotHeight;
			}
			else
			{
				this.Height = 100.0;
			}
			K2.Properties.Settings.Default.Summed_Plot_Location = new Point(base.Left, base.Top);
			K2.Properties.Settings.Default.Summed_Plot_Size = new Size(this.Width, this.Height);
		}

		public bool GetClosing()
		{
			return this.closing;
		}

		public void SetClosing(bool value)
		{
			this.closing = value;
		}

		private void OnClosing(object sender, CancelEventArgs e)
		{
			K2.Properties.Settings.Default.Summed_Plot_Location = new Point(base.Left, base.Top);
			// The location is always saved, but during connection shutdown the open flag and
			// Show_Summer are left as they are.
			if (!DeviceLink.Connection.IsClosing)
			{
				K2.Properties.Settings.Default.Summed_Plot_IsOpen = false;
				this.SetClosing(true);
				DeviceLink.Context.Show_Summer = false;
			}
		}

		public LogarithmicChartView PlotControl;

		public SummedPhaseViewModel PlotModel;

		private bool closing;
	}
}
