// Stand-in for SciChart's data model (SciChart.Data.Model.DoubleRange and the XY data series of
// SciChart.Charting.Model.DataSeries; SciChart is not served by any registry). A range reads "min,max" in XAML.
// A series holds the points appended to it, clears them, reports the range of its Y values and raises
// DataSeriesChanged after each Append and Clear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace SciChart.Data.Model
{
	[TypeConverter(typeof(DoubleRangeConverter))]
	public class DoubleRange
	{
		public DoubleRange(double min, double max)
		{
			Min = min;
			Max = max;
		}

		public double Min { get; }

		public double Max { get; }
	}

	public class DoubleRangeConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string[] parts = ((string)value).Split(',');
			return new DoubleRange(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
		}
	}
}

namespace SciChart.Charting.Model.DataSeries
{
	public interface IDataSeries
	{
		string SeriesName { get; set; }

		bool AcceptsUnsortedData { get; set; }

		IComparable YMin { get; }

		IComparable YMax { get; }

		IList XValues { get; }

		IList YValues { get; }

		event EventHandler DataSeriesChanged;

		void Clear();
	}

	public interface IXyDataSeries<TX, TY> : IDataSeries where TX : IComparable where TY : IComparable
	{
		void Append(TX x, TY y);

		void Append(IEnumerable<TX> x, IEnumerable<TY> y);
	}

	public class XyDataSeries<TX, TY> : IXyDataSeries<TX, TY> where TX : IComparable where TY : IComparable
	{
		private readonly List<TX> xValues = new List<TX>();
		private readonly List<TY> yValues = new List<TY>();

		public string SeriesName { get; set; }

		// As in SciChart: X values must come in ascending order unless this is set.
		public bool AcceptsUnsortedData { get; set; }

		public IComparable YMin => Extreme(-1);

		public IComparable YMax => Extreme(1);

		public IList XValues => xValues;

		public IList YValues => yValues;

		public event EventHandler DataSeriesChanged;

		public void Append(TX x, TY y)
		{
			Add(x, y);
			DataSeriesChanged?.Invoke(this, EventArgs.Empty);
		}

		public void Append(IEnumerable<TX> x, IEnumerable<TY> y)
		{
			List<TX> xs = new List<TX>(x);
			List<TY> ys = new List<TY>(y);
			if (xs.Count != ys.Count)
				throw new InvalidOperationException("X and Y collections must have the same length.");
			for (int i = 0; i < xs.Count; i++)
				Add(xs[i], ys[i]);
			DataSeriesChanged?.Invoke(this, EventArgs.Empty);
		}

		public void Clear()
		{
			xValues.Clear();
			yValues.Clear();
			DataSeriesChanged?.Invoke(this, EventArgs.Empty);
		}

		private void Add(TX x, TY y)
		{
			if (!AcceptsUnsortedData && xValues.Count > 0 && x.CompareTo(xValues[xValues.Count - 1]) < 0)
				throw new InvalidOperationException("Data appended to " + SeriesName + " is unsorted in X; set AcceptsUnsortedData = true to allow it.");
			xValues.Add(x);
			yValues.Add(y);
		}

		// sign -1: the smallest Y value, 1: the largest; default(TY) while the series is empty
		private TY Extreme(int sign)
		{
			if (yValues.Count == 0)
				return default(TY);
			TY best = yValues[0];
			foreach (TY y in yValues)
				if (y.CompareTo(best) * sign > 0)
					best = y;
			return best;
		}
	}
}
