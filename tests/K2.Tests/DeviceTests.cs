using Xunit;

public class DeviceTests
{
    [Fact]
    public void State_TakesTheMeterReadingAndHoldsThePeaks()
    {
        var state = new DeviceState();
        float[] reading = new float[34];
        reading[0] = 0.5f;
        reading[26] = 0.8f;
        state.Update(reading);
        reading[26] = 0.1f;
        state.Update(reading);

        Assert.Equal(0.5, state.SerialNumbers[0], 6);
        Assert.Equal(0.1, state.Levels[0], 6);
        Assert.Equal(0.8 - state.PeakDecay, state.Peaks[0], 6);
    }
}
