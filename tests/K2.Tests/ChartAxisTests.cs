using System.Linq;
using SciChart.Charting.Visuals.Axes;
using SciChart.Data.Model;
using Xunit;

public class ChartAxisTests
{
    // The EQ window's frequency axis starts at 20 Hz, the response plots' at 10 Hz; both end at 20 kHz.
    [Theory]
    [InlineData(true, 10)]
    [InlineData(false, 20)]
    public void LogTicks_CoverTheAudioBand(bool includeTen, double first)
    {
        var ticks = new LogTickProvider(includeTen).GetMajorTicks(null);

        Assert.Equal(first, ticks.First());
        Assert.Equal(20000, ticks.Last());
    }

    // A phase axis gets a major tick every 45° inside the range it shows.
    [Fact]
    public void AngularTicks_Every45DegreesInsideTheRange()
    {
        var ticks = new AngularTickProvider().GetMajorTicks(new PhaseAxis(-100, 100));

        Assert.Equal(new double[] { -90, -45, 0, 45, 90 }, ticks);
    }

    private sealed class PhaseAxis : IAxisParams
    {
        public PhaseAxis(double min, double max)
        {
            VisibleRange = new DoubleRange(min, max);
        }

        public DoubleRange VisibleRange { get; }
    }
}
