using System;
using Xunit;

public partial class FilterTests
{
    // Both sides of a crossover are 3 dB down at the cut-off for Butterworth and Bessel, 6 dB for Linkwitz-Riley,
    // and fall away a decade out (LowPassGain is the high-pass side, HighPassGain the low-pass side).
    [Theory]
    [InlineData(FilterFamily.LP_Butterworth, FilterOrder.Db18, -3.01)]
    [InlineData(FilterFamily.LP_Linkwitz_Riley, FilterOrder.Db24, -6.02)]
    [InlineData(FilterFamily.LP_Bisel, FilterOrder.Db48, -3.01)]
    public void Crossover_IsDownByItsAlignmentAtTheCutOff(FilterFamily family, FilterOrder order, double db)
    {
        var frequencies = new[] { 1000.0, 100.0, 10000.0 };
        FilterResponse.Configure(3, ref frequencies);
        var w = 2 * Math.PI * 1000;

        Assert.Equal(db, Db(FilterResponse.LowPassGain(0, w, order, family, 0)), 2);
        Assert.Equal(db, Db(FilterResponse.HighPassGain(0, w, order, family, 0)), 2);
        Assert.True(Db(FilterResponse.LowPassGain(1, w, order, family, 0)) < -50);
        Assert.True(Db(FilterResponse.HighPassGain(2, w, order, family, 0)) < -50);
    }
}
