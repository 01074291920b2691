using System;
using System.Collections.Generic;
using SciChart.Charting.Numerics.TickProviders;
using SciChart.Charting.Visuals.Axes;

/// <summary>Ticks of a phase axis in degrees: major ticks every 45°, minor ticks every 15°, within the axis' visible range.</summary>
public sealed class AngularTickProvider : TickProvider<double>
{
    public override IList<double> GetMajorTicks(IAxisParams axis)
    {
        return Ticks(axis, 45.0);
    }

    public override IList<double> GetMinorTicks(IAxisParams axis)
    {
        return Ticks(axis, 15.0);
    }

    private static IList<double> Ticks(IAxisParams axis, double step)
    {
        List<double> ticks = new List<double>();
        for (double tick = Math.Ceiling(axis.VisibleRange.Min / step) * step; tick <= axis.VisibleRange.Max; tick += step)
            ticks.Add(tick);
        return ticks;
    }
}
