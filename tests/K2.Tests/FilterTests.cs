using System;
using System.Numerics;
using Xunit;

public partial class FilterTests
{
    // One band on channel 0, through the biquad the EQ plots use, over FilterCalculator.FrequencyPoints.
    private static Complex[,] Response(FilterType type, int index, double gain, double q)
    {
        var band = new FilterConfig(FilterCalculator.FrequencyPoints[index], gain, q, 0, 8, type);
        var response = new Complex[8, SpectrumConstants.DefaultFftLength];
        for (var i = 0; i != SpectrumConstants.DefaultFftLength; i++) response[0, i] = Complex.One;
        new BiquadCoefficientCalculator().ComputeCoefficients(ref band, 0, ref response);
        return response;
    }

    private static double Db(Complex h) => 20 * Math.Log10(h.Magnitude);

    [Fact]
    public void PeakingBand_HasItsGainAtTheCentreAndNoneFarAway()
    {
        var response = Response(FilterType.filter_type_parametric, 605, -12, 4.310344);   // ~1 kHz

        Assert.Equal(-12, Db(response[0, 605]), 3);
        Assert.Equal(0, Db(response[0, 0]), 2);
    }

    // A decade past its corner a shelf has (nearly) its full gain.
    [Theory]
    [InlineData(FilterType.filter_type_low_shelf, 303, 0, 0.5)]       // 100 Hz, read at 10 Hz
    [InlineData(FilterType.filter_type_high_shelf, 605, 908, 0.5)]    // 1 kHz, read at 10 kHz
    public void Shelf_ReachesItsGainADecadePastTheCorner(FilterType type, int corner, int probe, double q)
    {
        var response = Response(type, corner, 6, q);

        Assert.InRange(Db(response[0, probe]), 5.9, 6.0);
    }

    // An all-pass keeps every level and turns the phase at its frequency by 90 (1st order) or 180 degrees (2nd order).
    [Theory]
    [InlineData(FilterType.filter_type_1st_all_pass, 0, -1)]
    [InlineData(FilterType.filter_type_2nd_all_pass, -1, 0)]
    public void AllPass_IsFlatAndTurnsThePhaseAtItsFrequency(FilterType type, double re, double im)
    {
        var response = Response(type, 605, 0, 0.707);

        for (var i = 0; i != SpectrumConstants.DefaultFftLength; i++) Assert.Equal(0, Db(response[0, i]), 9);
        Assert.Equal(re, response[0, 605].Real, 9);
        Assert.Equal(im, response[0, 605].Imaginary, 9);
    }
}
