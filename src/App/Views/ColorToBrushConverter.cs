/*
 * One-way WPF value converter that wraps a bound Color in a new SolidColorBrush.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace App.Views
{
	public sealed class ColorToBrushConverter : IValueConverter
	{
		public ColorToBrushConverter()
		{
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The value must be a boxed Color; any other type throws on the cast.
			return new SolidColorBrush((Color)value);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
