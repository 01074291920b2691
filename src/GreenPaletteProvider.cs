/*
 * Supplies SciChart with one fixed green colour for every data point, whatever series or
 * coordinates are passed in.
 */
using SciChart.Charting.Visuals.PaletteProviders;
using SciChart.Charting.Visuals.RenderableSeries;
using System.Windows.Media;
using SciChart.Charting.Model.DataSeries;
using SciChart.Data.Model;
using System.Runtime.CompilerServices;

/// <summary>
/// Palette provider that colours every point green.
/// </summary>
public sealed class GreenPaletteProvider : IPaletteProvider
{
    public Color? GetPaletteColor(IRenderableSeries series, double x, double y)
    {
        // Return the nullable color for the value
        return new Color?(Colors.Green);
    }

    /// <summary>
    /// Nothing is prepared per draw, because the colour never depends on the series.
    /// </summary>
    public void OnBeginSeriesDraw(IRenderableSeries series)
    {
    }

    /// <summary>
    /// The three-value and two-point overloads return the same green, so points are coloured alike
    /// whichever overload SciChart calls.
    /// </summary>
    public Color? GetPaletteColor(IRenderableSeries series, double x, double y, double z)
    {
        return new Color?(Colors.Green);
    }

    public Color? GetPaletteColor(IRenderableSeries series, double x1, double y1, double z1, double x2, double y2)
    {
        return new Color?(Colors.Green);
    }
}
