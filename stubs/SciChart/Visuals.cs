// Stand-in for SciChart's chart controls (SciChart.Charting.Visuals and below, SciChart.Charting.ChartModifiers,
// SciChart.Core.Framework; SciChart is not served by any registry). The surface, axes, modifier and renderable
// series are plain WPF controls with the properties K2's XAML and code set. The surface draws its series plainly
// (no legend, zoom, ticks or gridlines): each line series as a polyline in its Stroke, each column series as bars
// in its Fill from the bottom of the Y range, mapped through the axes' visible ranges (an axis whose VisibleRange
// is neither set nor bound fits the data); it draws nothing without both axes and redraws when a data series,
// series or visible range changes, unless updates are suspended. The surface is the logical parent of its axes
// and series, so their bindings see the surface's DataContext.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using SciChart.Charting.ChartModifiers;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Numerics.TickProviders;
using SciChart.Charting.Visuals.Axes;
using SciChart.Charting.Visuals.Axes.LabelProviders;
using SciChart.Charting.Visuals.Axes.LogarithmicAxis;
using SciChart.Charting.Visuals.RenderableSeries;
using SciChart.Core.Framework;
using SciChart.Data.Model;

[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Charting.Visuals")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Charting.Visuals.Axes")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Charting.Visuals.Axes.LogarithmicAxis")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Charting.ChartModifiers")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Charting.Visuals.RenderableSeries")]

namespace SciChart.Core.Framework
{
	public interface IUpdateSuspender : IDisposable
	{
	}
}

namespace SciChart.Charting.Visuals
{
	public abstract class SciChartSurfaceBase : Control
	{
		private int suspendCount;

		public bool IsSuspended => suspendCount > 0;

		// Updates stay suspended until every suspender handed out has been disposed; then the surface redraws.
		public IUpdateSuspender SuspendUpdates()
		{
			suspendCount++;
			return new UpdateSuspender(this);
		}

		private void ResumeUpdates()
		{
			if (--suspendCount == 0)
				InvalidateVisual();
		}

		internal void Redraw()
		{
			if (!IsSuspended)
				InvalidateVisual();
		}

		private sealed class UpdateSuspender : IUpdateSuspender
		{
			private SciChartSurfaceBase surface;

			public UpdateSuspender(SciChartSurfaceBase surface)
			{
				this.surface = surface;
			}

			public void Dispose()
			{
				surface?.ResumeUpdates();
				surface = null;
			}
		}
	}

	public class SciChartSurface : SciChartSurfaceBase
	{
		private AxisBase xAxis;
		private AxisBase yAxis;

		public SciChartSurface()
		{
			ClipToBounds = true;
			RenderableSeries.CollectionChanged += OnSeriesChanged;
		}

		public AxisBase XAxis
		{
			get => xAxis;
			set { xAxis = value; value?.Attach(this, true); AddLogicalChild(value); }
		}

		public AxisBase YAxis
		{
			get => yAxis;
			set { yAxis = value; value?.Attach(this, false); AddLogicalChild(value); }
		}

		public ObservableCollection<IRenderableSeries> RenderableSeries { get; } = new ObservableCollection<IRenderableSeries>();

		private void OnSeriesChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
				foreach (object series in e.NewItems)
					AddLogicalChild(series);
			Redraw();
		}

		public ChartModifierBase ChartModifier { get; set; }

		protected override void OnRender(DrawingContext drawingContext)
		{
			if (xAxis == null || yAxis == null)
				return;
			DoubleRange xRange = RangeOf(xAxis);
			DoubleRange yRange = RangeOf(yAxis);
			foreach (IRenderableSeries item in RenderableSeries)
			{
				if (!(item is BaseRenderableSeries series) || series.DataSeries == null)
					continue;
				IList xs = series.DataSeries.XValues;
				IList ys = series.DataSeries.YValues;
				List<Point> points = new List<Point>();
				for (int i = 0; i < xs.Count; i++)
				{
					double x = Convert.ToDouble(xs[i]);
					double y = Convert.ToDouble(ys[i]);
					if (xAxis.CanPlot(x) && yAxis.CanPlot(y))
						points.Add(new Point(xAxis.FractionAt(xRange, x) * ActualWidth, (1.0 - yAxis.FractionAt(yRange, y)) * ActualHeight));
				}
				series.Draw(drawingContext, points, RenderSize);
			}
		}

		// The axis's VisibleRange if set or bound, otherwise the range of the series' values on that axis.
		private DoubleRange RangeOf(AxisBase axis)
		{
			if (axis.ReadLocalValue(AxisCore.VisibleRangeProperty) != DependencyProperty.UnsetValue && axis.VisibleRange != null)
				return axis.VisibleRange;
			double min = double.PositiveInfinity;
			double max = double.NegativeInfinity;
			foreach (IRenderableSeries series in RenderableSeries)
				if (series.DataSeries != null)
					foreach (object item in axis.IsXAxis ? series.DataSeries.XValues : series.DataSeries.YValues)
					{
						double value = Convert.ToDouble(item);
						if (axis.CanPlot(value))
						{
							min = Math.Min(min, value);
							max = Math.Max(max, value);
						}
					}
			if (min > max)
				return axis.VisibleRange;
			if (min < max)
				return new DoubleRange(min, max);
			return axis is LogarithmicNumericAxis ? new DoubleRange(min / 10, max * 10) : new DoubleRange(min - 1, max + 1);
		}
	}
}

namespace SciChart.Charting.Visuals.Axes
{
	public interface IAxisParams
	{
		DoubleRange VisibleRange { get; }
	}

	public abstract class AxisCore : Control, IAxisParams
	{
		public static readonly DependencyProperty VisibleRangeProperty =
			DependencyProperty.Register(nameof(VisibleRange), typeof(DoubleRange), typeof(AxisCore), new PropertyMetadata(new DoubleRange(0, 10), OnVisibleRangeChanged));

		private SciChartSurfaceBase surface;

		public static readonly DependencyProperty TickProviderProperty =
			DependencyProperty.Register(nameof(TickProvider), typeof(ITickProvider), typeof(AxisCore), new PropertyMetadata(null));

		public static readonly DependencyProperty LabelProviderProperty =
			DependencyProperty.Register(nameof(LabelProvider), typeof(LabelProviderBase), typeof(AxisCore), new PropertyMetadata(null));

		public DoubleRange VisibleRange
		{
			get => (DoubleRange)GetValue(VisibleRangeProperty);
			set => SetValue(VisibleRangeProperty, value);
		}

		public ITickProvider TickProvider
		{
			get => (ITickProvider)GetValue(TickProviderProperty);
			set => SetValue(TickProviderProperty, value);
		}

		public LabelProviderBase LabelProvider
		{
			get => (LabelProviderBase)GetValue(LabelProviderProperty);
			set => SetValue(LabelProviderProperty, value);
		}

		public bool IsXAxis { get; private set; }

		internal void Attach(SciChartSurfaceBase parentSurface, bool isXAxis)
		{
			surface = parentSurface;
			IsXAxis = isXAxis;
		}

		// The data value at a pixel coordinate of the surface (X from the left edge, Y from the top edge).
		public IComparable GetDataValue(double pixelCoordinate)
		{
			FrameworkElement area = (FrameworkElement)surface ?? this;
			double size = IsXAxis ? area.ActualWidth : area.ActualHeight;
			double fraction = pixelCoordinate / size;
			return ValueAt(VisibleRange, IsXAxis ? fraction : 1.0 - fraction);
		}

		protected virtual double ValueAt(DoubleRange range, double fraction)
		{
			return range.Min + fraction * (range.Max - range.Min);
		}

		// The inverse of ValueAt: where a data value lies from the range's Min (0) to its Max (1).
		internal virtual double FractionAt(DoubleRange range, double value)
		{
			return (value - range.Min) / (range.Max - range.Min);
		}

		internal virtual bool CanPlot(double value)
		{
			return !double.IsNaN(value) && !double.IsInfinity(value);
		}

		private static void OnVisibleRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((AxisCore)d).surface?.Redraw();
		}
	}

	public abstract class AxisBase : AxisCore
	{
	}

	public class NumericAxis : AxisBase
	{
	}
}

namespace SciChart.Charting.Visuals.Axes.LogarithmicAxis
{
	public class LogarithmicNumericAxis : NumericAxis
	{
		static LogarithmicNumericAxis()
		{
			VisibleRangeProperty.OverrideMetadata(typeof(LogarithmicNumericAxis), new PropertyMetadata(new DoubleRange(1, 10)));
		}

		protected override double ValueAt(DoubleRange range, double fraction)
		{
			return range.Min * Math.Pow(range.Max / range.Min, fraction);
		}

		internal override double FractionAt(DoubleRange range, double value)
		{
			return Math.Log(value / range.Min) / Math.Log(range.Max / range.Min);
		}

		internal override bool CanPlot(double value)
		{
			return base.CanPlot(value) && value > 0;
		}
	}
}

namespace SciChart.Charting.Visuals.Axes.LabelProviders
{
	public abstract class LabelProviderBase
	{
		public abstract string FormatLabel(IComparable dataValue);

		public abstract string FormatCursorLabel(IComparable dataValue);
	}
}

namespace SciChart.Charting.ChartModifiers
{
	public abstract class ChartModifierBase : Control
	{
	}

	public class RolloverModifier : ChartModifierBase
	{
	}
}

namespace SciChart.Charting.Visuals.RenderableSeries
{
	public interface IRenderableSeries
	{
		IDataSeries DataSeries { get; set; }
	}

	public class BaseRenderableSeries : Control, IRenderableSeries
	{
		public static readonly DependencyProperty DataSeriesProperty =
			DependencyProperty.Register(nameof(DataSeries), typeof(IDataSeries), typeof(BaseRenderableSeries), new PropertyMetadata(null, OnDataSeriesChanged));

		public IDataSeries DataSeries
		{
			get => (IDataSeries)GetValue(DataSeriesProperty);
			set => SetValue(DataSeriesProperty, value);
		}

		// Draws the points, already in the surface's pixels, on a surface of the given size.
		internal virtual void Draw(DrawingContext drawingContext, List<Point> points, Size size)
		{
		}

		internal static void OnAppearanceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((BaseRenderableSeries)d).Redraw(d, EventArgs.Empty);
		}

		// Weakly, so that a data series kept by a view model does not keep closed charts alive.
		private static void OnDataSeriesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BaseRenderableSeries series = (BaseRenderableSeries)d;
			if (e.OldValue is IDataSeries oldData)
				WeakEventManager<IDataSeries, EventArgs>.RemoveHandler(oldData, nameof(IDataSeries.DataSeriesChanged), series.Redraw);
			if (e.NewValue is IDataSeries newData)
				WeakEventManager<IDataSeries, EventArgs>.AddHandler(newData, nameof(IDataSeries.DataSeriesChanged), series.Redraw);
			series.Redraw(d, EventArgs.Empty);
		}

		private void Redraw(object sender, EventArgs e)
		{
			(Parent as SciChartSurfaceBase)?.Redraw();
		}
	}

	public class FastLineRenderableSeries : BaseRenderableSeries
	{
		public static readonly DependencyProperty StrokeProperty =
			DependencyProperty.Register(nameof(Stroke), typeof(Color), typeof(FastLineRenderableSeries), new PropertyMetadata(Colors.SteelBlue, OnAppearanceChanged));

		public Color Stroke
		{
			get => (Color)GetValue(StrokeProperty);
			set => SetValue(StrokeProperty, value);
		}

		internal override void Draw(DrawingContext drawingContext, List<Point> points, Size size)
		{
			if (points.Count < 2)
				return;
			StreamGeometry geometry = new StreamGeometry();
			using (StreamGeometryContext context = geometry.Open())
			{
				context.BeginFigure(points[0], false, false);
				context.PolyLineTo(points.GetRange(1, points.Count - 1), true, false);
			}
			drawingContext.DrawGeometry(null, new Pen(new SolidColorBrush(Stroke), 1), geometry);
		}
	}

	public class FastColumnRenderableSeries : BaseRenderableSeries
	{
		public static readonly DependencyProperty FillProperty =
			DependencyProperty.Register(nameof(Fill), typeof(Brush), typeof(FastColumnRenderableSeries), new PropertyMetadata(Brushes.SteelBlue, OnAppearanceChanged));

		public Brush Fill
		{
			get => (Brush)GetValue(FillProperty);
			set => SetValue(FillProperty, value);
		}

		// Each bar is centred on its point, 0.8 of the spacing of the first two points wide (of the surface if one).
		internal override void Draw(DrawingContext drawingContext, List<Point> points, Size size)
		{
			double width = 0.8 * (points.Count > 1 ? Math.Abs(points[1].X - points[0].X) : size.Width);
			foreach (Point point in points)
				drawingContext.DrawRectangle(Fill, null, new Rect(new Point(point.X - width / 2, size.Height), new Point(point.X + width / 2, point.Y)));
		}
	}
}

namespace SciChart.Charting.Visuals.PaletteProviders
{
	public interface IPaletteProvider
	{
		void OnBeginSeriesDraw(IRenderableSeries series);

		Color? GetPaletteColor(IRenderableSeries series, double x, double y);

		Color? GetPaletteColor(IRenderableSeries series, double x, double y, double z);

		Color? GetPaletteColor(IRenderableSeries series, double x1, double y1, double z1, double x2, double y2);
	}
}
