/*
 * Formats SciChart axis values, with cursor labels shown as integers and tick labels as doubles.
 */
using System;
using SciChart.Charting.Visuals.Axes.LabelProviders;

namespace App.Views
{
    public sealed class NumericLabelProvider : LabelProviderBase
    {
        public override string FormatCursorLabel(IComparable dataValue)
        {
            // Convert.ToInt32 rounds to the nearest integer and sends halves to even, so 3.7 gives
            // 4 and 2.5 gives 2.
            return (Convert.ToInt32(dataValue)).ToString();
        }

        public override string FormatLabel(IComparable dataValue)
        {
            return Convert.ToDouble(dataValue).ToString(); 
        }
    }
}
