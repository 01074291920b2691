/*
 * Formats axis and cursor labels for a SciChart axis, switching values of 1000 or more to a "M"
 * form divided by 1000.
 */
using System;
using SciChart.Charting.Visuals.Axes.LabelProviders;

namespace App.Views
{
	public sealed class ScaledLabelProvider : LabelProviderBase
	{
		public ScaledLabelProvider()
		{
		}

		public override string FormatCursorLabel(IComparable dataValue)
		{
			double value = System.Convert.ToDouble(dataValue);
			if (value >= 1000.0)
			{
				// E.g. 2500 gives "2.5M" on the cursor, always with one decimal.
				return string.Format("{0:0.0}M", value / 1000.0);
			}
			// E.g. 0.25 gives "0.25k".
			return string.Format("{0:0.###}k", value);
		}

		public override string FormatLabel(IComparable dataValue)
		{
			double value = System.Convert.ToDouble(dataValue);
			if (value >= 1000.0)
			{
				return string.Format("{0:0.#}M", value / 1000.0);
			}
			// Axis labels below 1000 keep up to two decimals; e.g. 12.5 gives "12.5".
			return value.ToString("#.##");
		}
	}
}
