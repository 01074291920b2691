/*
 * Feeds DeviceState two 34-value meter readings and checks the decibel conversion, the -60 values,
 * and that a held peak drops by PeakDecay on the second update.
 */
using Xunit;

public class DeviceTests
{
    [Fact]
    public void State_TakesTheMeterReadingInDecibelsAndHoldsThePeaks()
    {
        var state = new DeviceState();
        float[] reading = new float[34];
        reading[0] = 1f;
        reading[26] = 1 / 40.93f;
        state.Update(reading);
        reading[26] = 0f;
        state.Update(reading);

        Assert.Equal(20 * System.Math.Log10(40.93), state.SerialNumbers[0], 4);
        Assert.Equal(-60, state.SerialNumbers[1]);
        Assert.Equal(-60, state.Levels[0]);
        Assert.Equal(0 - state.PeakDecay, state.Peaks[0], 4);
        Assert.Equal(-60, state.Peaks[1]);
    }
}
