// Stand-in for SciChart's data model (SciChart.Data.Model.DoubleRange and the XY data series of
// SciChart.Charting.Model.DataSeries; SciChart is not served by any registry). A series holds the points
// appended to it, clears them and reports the range of its Y values.
using System;
using System.Collections.Generic;

namespace SciChart.Data.Model
{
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
}

namespace SciChart.Charting.Model.DataSeries
{
	public interface IDataSeries
	{
		string SeriesName { get; set; }

		bool AcceptsUnsortedData { get; set; }

		IComparable YMin { get; }

		IComparable YMax { get; }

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

		public void Append(TX x, TY y)
		{
			if (!AcceptsUnsortedData && xValues.Count > 0 && x.CompareTo(xValues[xValues.Count - 1]) < 0)
				throw new InvalidOperationException("Data appended to " + SeriesName + " is unsorted in X; set AcceptsUnsortedData = true to allow it.");
			xValues.Add(x);
			yValues.Add(y);
		}

		public void Append(IEnumerable<TX> x, IEnumerable<TY> y)
		{
			List<TX> xs = new List<TX>(x);
			List<TY> ys = new List<TY>(y);
			if (xs.Count != ys.Count)
				throw new InvalidOperationException("X and Y collections must have the same length.");
			for (int i = 0; i < xs.Count; i++)
				Append(xs[i], ys[i]);
		}

		public void Clear()
		{
			xValues.Clear();
			yValues.Clear();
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
