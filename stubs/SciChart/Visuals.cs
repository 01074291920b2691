// Stand-in for SciChart's chart controls (SciChart.Charting.Visuals and below, SciChart.Charting.ChartModifiers,
// SciChart.Core.Framework; SciChart is not served by any registry). No rendering engine: the surface, axes,
// modifier and renderable series are plain WPF controls with the properties K2's XAML and code set. The surface
// is the logical parent of its axes and series, so their bindings see the surface's DataContext.
using System;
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
		}

		public ChartModifierBase ChartModifier { get; set; }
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
			DependencyProperty.Register(nameof(VisibleRange), typeof(DoubleRange), typeof(AxisCore), new PropertyMetadata(new DoubleRange(0, 10)));

		private FrameworkElement surface;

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

		internal void Attach(FrameworkElement parentSurface, bool isXAxis)
		{
			surface = parentSurface;
			IsXAxis = isXAxis;
		}

		// The data value at a pixel coordinate of the surface (X from the left edge, Y from the top edge).
		public IComparable GetDataValue(double pixelCoordinate)
		{
			FrameworkElement area = surface ?? this;
			double size = IsXAxis ? area.ActualWidth : area.ActualHeight;
			double fraction = pixelCoordinate / size;
			return ValueAt(VisibleRange, IsXAxis ? fraction : 1.0 - fraction);
		}

		protected virtual double ValueAt(DoubleRange range, double fraction)
		{
			return range.Min + fraction * (range.Max - range.Min);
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
			DependencyProperty.Register(nameof(DataSeries), typeof(IDataSeries), typeof(BaseRenderableSeries), new PropertyMetadata(null));

		public IDataSeries DataSeries
		{
			get => (IDataSeries)GetValue(DataSeriesProperty);
			set => SetValue(DataSeriesProperty, value);
		}
	}

	public class FastLineRenderableSeries : BaseRenderableSeries
	{
	}

	public class FastColumnRenderableSeries : BaseRenderableSeries
	{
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
