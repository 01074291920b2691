// Stand-in for LedControl.Led (the LedControl assembly, not served by any registry): a plain WPF control
// drawn as a round lamp in its Background colour (16 px unless sized), so it shows and takes clicks.
// K2 places it in XAML (Keyboard_Config.xaml, MainWindow4) and uses only what every UIElement has
// (Uid, MouseDown, MouseLeftButtonDown).
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LedControl
{
	public class Led : Control
	{
		protected override Size MeasureOverride(Size constraint)
		{
			return new Size(Math.Min(16, constraint.Width), Math.Min(16, constraint.Height));
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			double radius = Math.Min(ActualWidth, ActualHeight) / 2;
			drawingContext.DrawEllipse(Background ?? Brushes.Gray, new Pen(Brushes.Black, 1), new Point(ActualWidth / 2, ActualHeight / 2), radius, radius);
		}
	}
}
