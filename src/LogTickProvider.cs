/*
 * Returns fixed tick positions whatever axis is passed in. Major ticks step 1-2-5 per decade up to
 * 20000, and minor ticks fill the spaces between them from 12 to 18000.
 */
using System.Collections.Generic;
using SciChart.Charting.Numerics.TickProviders;
using SciChart.Charting.Visuals.Axes;

public sealed class LogTickProvider : TickProvider<double>
{
    private bool _includeTen;

    public LogTickProvider(bool includeTen = true)
    {
        _includeTen = includeTen;
    }

    public override IList<double> GetMajorTicks(IAxisParams axis)
    {
        // The constructor flag only decides whether 10 leads the major ticks.
        if (_includeTen)
        {
            return new double[] { 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000 };
        }
        return new double[] { 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000 };
    }

    public override IList<double> GetMinorTicks(IAxisParams axis)
    {
        return new double[]
        {
            12, 14, 16, 18, 30, 40, 60, 70, 80, 90,
            120, 140, 160, 180, 300, 400, 600, 700, 800, 900,
            1200, 1400, 1600, 1800, 3000, 4000, 6000, 7000, 8000, 9000,
            12000, 14000, 16000, 18000
        };
    }
}
