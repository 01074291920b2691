/*
 * Checks that equalizer settings keep their fractional values when written out and read back while
 * a comma-decimal culture is current.
 */
using System.Globalization;
using System.Threading;
using Xunit;

public class SavedSettingsTests
{
    [Fact]
    public void ToneEq_RoundTripsFractionalValuesUnderACommaCulture()
    {
        var saved = new EqualizerSettings(null) { LowGain = 1.5, MidrangeQ = 0.7, HighFreq = 4500.5 };
        var loaded = new EqualizerSettings(null);
        var culture = Thread.CurrentThread.CurrentCulture;
        // Under de-DE, 1.5 is written as 1,5, so culture-dependent formatting or parsing would
        // show up here.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            loaded.Serialize = saved.Serialize;
        }
        finally
        {
            // The restore sits in finally so that a throwing copy cannot leave de-DE set for later
            // tests.
            Thread.CurrentThread.CurrentCulture = culture;
        }

        Assert.Equal(1.5, loaded.LowGain);
        Assert.Equal(0.7, loaded.MidrangeQ);
        Assert.Equal(4500.5, loaded.HighFreq);
    }
}
