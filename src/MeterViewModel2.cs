/*
 * Drives a four-row bar meter chart for a set of channels. Levels are shifted up by 60 on entry
 * and stored per channel. Each SetLevel call rebuilds one series from all stored levels and
 * assigns it to all four row surfaces. Each row shows a slice of the 0 to 70 range, bounded by
 * thresholds from settings. Row heights are star-weighted by each slice's width, so the rows line
 * up with their visible ranges.
 */
using App.Views;
using K2.Properties;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Visuals;
using SciChart.Charting.Visuals.RenderableSeries;
using SciChart.Core.Framework;
using SciChart.Data.Model;
using System.Windows;
using System.Windows.Media;

public sealed class MeterViewModel2 : ObservableBase
{
	private ChartHost chart;

	public string[] Labels;

	public Brush[] LabelBrushes;

	private double[] levels;

	private int channelCount;

	/// <summary>
	/// Static initializers run in textual order, so the thresholds must stay above the weights and
	/// ranges that read them.
	/// </summary>
	private static double thresholdLevel4 = 60.0 + Settings.Default.Meter_level_4;

	private static double thresholdLevel3 = 60.0 + Settings.Default.Meter_level_3;

	private static double thresholdLevel2 = 60.0 + Settings.Default.Meter_level_2;

	/// <summary>
	/// Slice widths serve as star weights; with a Meter_level_4 of -6 the threshold is 54 and the
	/// top row's weight is 16.
	/// </summary>
	private static double row1Weight = 70.0 - thresholdLevel4;

	private static double row2Weight = thresholdLevel4 - thresholdLevel3;

	private static double row3Weight = thresholdLevel3 - thresholdLevel2;

	private static double row4Weight = thresholdLevel2;

	/// <summary>
	/// Instance ranges read the statics, which are already set before any instance exists.
	/// </summary>
	private DoubleRange visibleRange1 = new DoubleRange(thresholdLevel4, 70.0);

	private DoubleRange visibleRange2 = new DoubleRange(thresholdLevel3, thresholdLevel4);

	private DoubleRange visibleRange3 = new DoubleRange(thresholdLevel2, thresholdLevel3);

	private DoubleRange visibleRange4 = new DoubleRange(0.0, thresholdLevel2);

	public string Meter_Label_0 => Labels[0];

	public string Meter_Label_1 => Labels[1];

	public string Meter_Label_2 => Labels[2];

	public string Meter_Label_3 => Labels[3];

	public string Meter_Label_4 => Labels[4];

	public string Meter_Label_5 => Labels[5];

	public string Meter_Label_6 => Labels[6];

	public string Meter_Label_7 => Labels[7];

	public string Meter_Label_8 => Labels[8];

	public string Meter_Label_9 => Labels[9];

	public Brush Meter_Label_Brush_0 => LabelBrushes[0];

	public Brush Meter_Label_Brush_1 => LabelBrushes[1];

	public Brush Meter_Label_Brush_2 => LabelBrushes[2];

	public Brush Meter_Label_Brush_3 => LabelBrushes[3];

	public Brush Meter_Label_Brush_4 => LabelBrushes[4];

	public Brush Meter_Label_Brush_5 => LabelBrushes[5];

	public Brush Meter_Label_Brush_6 => LabelBrushes[6];

	public Brush Meter_Label_Brush_7 => LabelBrushes[7];

	public Brush Meter_Label_Brush_8 => LabelBrushes[8];

	public Brush Meter_Label_Brush_9 => LabelBrushes[9];

	/// <summary>
	/// The level is shifted by 60 to match the chart scale; channel must be below the count given
	/// to the constructor.
	/// </summary>
	public void SetLevel(int channel, double level)
	{
		level += 60.0;
		// Each call builds a new series holding every channel's stored level, not just the one
		// that changed.
		XyDataSeries<double, double> xyDataSeries = new XyDataSeries<double, double>();
		xyDataSeries.SeriesName = StringTable.Get(913149038);
		levels[channel] = level;
		for (int i = 0; i < channelCount; i++)
		{
			xyDataSeries.Append(i, levels[i]);
		}
		// Each surface is suspended while its series is swapped, and the suspender is disposed
		// even if the assignment throws.
		IUpdateSuspender val = ((SciChartSurfaceBase)chart.Row1Surface).SuspendUpdates();
		try
		{
			((BaseRenderableSeries)chart.Row1Series).DataSeries = xyDataSeries;
		}
		finally
		{
			val?.Dispose();
		}
		val = ((SciChartSurfaceBase)chart.Row2Surface).SuspendUpdates();
		try
		{
			((BaseRenderableSeries)chart.Row2Series).DataSeries = xyDataSeries;
		}
		finally
		{
			val?.Dispose();
		}
		val = ((SciChartSurfaceBase)chart.Row3Surface).SuspendUpdates();
		try
		{
			((BaseRenderableSeries)chart.Row3Series).DataSeries = xyDataSeries;
		}
		finally
		{
			val?.Dispose();
		}
		val = ((SciChartSurfaceBase)chart.Row4Surface).SuspendUpdates();
		try
		{
			((BaseRenderableSeries)chart.Row4Series).DataSeries = xyDataSeries;
		}
		finally
		{
			val?.Dispose();
		}
		// One notification is raised after all four rows are updated.
		RaisePropertyChanged(StringTable.Get(913149075));
	}

	public Color Color1 => DeviceLink.Context.ColorPalette.Meter_Level_3_Color;

	public Color Color2 => DeviceLink.Context.ColorPalette.Meter_Level_2_Color;

	public Color Color3 => DeviceLink.Context.ColorPalette.Meter_Level_1_Color;

	public Color Color4 => DeviceLink.Context.ColorPalette.Meter_Level_0_Color;

	/// <summary>
	/// Star units make the row heights proportional to the slice widths rather than fixed pixel
	/// sizes.
	/// </summary>
	public GridLength Row1 => new GridLength(row1Weight, GridUnitType.Star);

	public GridLength Row2 => new GridLength(row2Weight, GridUnitType.Star);

	public GridLength Row3 => new GridLength(row3Weight, GridUnitType.Star);

	public GridLength Row4 => new GridLength(row4Weight, GridUnitType.Star);

	public DoubleRange VisibleRange1 => visibleRange1;

	public DoubleRange VisibleRange2 => visibleRange2;

	public DoubleRange VisibleRange3 => visibleRange3;

	public DoubleRange VisibleRange4 => visibleRange4;

	public string Level1ToolTip
	{
		get
		{
			string text = string.Empty;
			for (int i = 0; i < channelCount; i++)
			{
				// Removes the 60 offset, so the tooltip shows levels as they were passed to
				// SetLevel.
				text += string.Format(StringTable.Get(913149071), levels[i] - 60.0);
				if (i < channelCount - 1)
				{
					text += StringTable.Get(913173191);
				}
			}
			return text + StringTable.Get(913149117);
		}
	}

	/// <summary>
	/// Arrays are sized by channels, while the label and brush properties read fixed indices 0 to 9
	/// from them.
	/// </summary>
	public MeterViewModel2(ChartHost chart, int channels = 8)
	{
		this.chart = chart;
		channelCount = channels;
		Labels = new string[channels];
		LabelBrushes = new Brush[channels];
		levels = new double[channels];
		for (int i = 0; i < channels; i++)
		{
			Labels[i] = "   Amp " + (i + 1).ToString();
			LabelBrushes[i] = Brushes.White;
		}
		InitializeSeries();
	}

	/// <summary>
	/// Seeds only Row1, with one starting value per channel taken from a fixed ten-entry table.
	/// </summary>
	private void InitializeSeries()
	{
		XyDataSeries<double, double> xyDataSeries = new XyDataSeries<double, double>();
		xyDataSeries.SeriesName = StringTable.Get(913149038);
		double[] array = new double[10] { 1.5, 0.0, 1.4, 10.8, 20.1, 30.5, 44.4, 64.6, 3.0, 4.0 };
		using (((SciChartSurfaceBase)chart.Row1Surface).SuspendUpdates())
		{
			for (int i = 0; i < channelCount; i++)
			{
				xyDataSeries.Append(i, array[i]);
			}
			((BaseRenderableSeries)chart.Row1Series).DataSeries = xyDataSeries;
		}
	}
}
