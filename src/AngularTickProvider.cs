using System.Collections.Generic;
using SciChart.Charting.Numerics.TickProviders;
using SciChart.Charting.Visuals.Axes;

/// <summary>Ticks of a phase axis in degrees, -180 to 180.</summary>
public sealed class AngularTickProvider : TickProvider<double>
{
    public override IList<double> GetMajorTicks(IAxisParams axis)
    {
        return new double[] { -180, -135, -90, -45, 0, 45, 90, 135, 180 };
    }

    public override IList<double> GetMinorTicks(IAxisParams axis)
    {
        List<double> ticks = new List<double>();
        for (double degrees = -165; degrees < 180; degrees += 15)
        {
            if (degrees % 45 != 0)
                ticks.Add(degrees);
        }
        return ticks;
    }
}
