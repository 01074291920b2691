using System.Linq;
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
}
