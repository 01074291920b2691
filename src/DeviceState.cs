/// <summary>
/// The last meter reading (K2.ChannelReader.ReadAll: 10 summary values, 16 input values, 8 output values):
/// SerialNumbers are the summary values, Levels the outputs, Peaks the highest output level held, all in dB
/// as the meters show them (-60 to +6).
/// </summary>
public sealed class DeviceState : ObservableBase
{
    /// <summary>How much a held peak falls each reading.</summary>
    public double PeakDecay = 0.02;

    public double[] SerialNumbers { get; } = new double[10];
    public double[] Levels { get; } = new double[8];
    public double[] Peaks = { -60, -60, -60, -60, -60, -60, -60, -60 };

    public void Update(float[] readings)
    {
        for (int index = 0; index != 10; index++)
            SerialNumbers[index] = ToDecibels(readings[index]);
        for (int ch = 0; ch != 8; ch++)
        {
            Levels[ch] = ToDecibels(readings[26 + ch]);
            Peaks[ch] = Levels[ch] > Peaks[ch] - PeakDecay ? Levels[ch] : Peaks[ch] - PeakDecay;
        }
        RaisePropertyChanged(string.Empty);
    }

    /// <summary>A linear reading in dB as the meter tooltip gives it; 0 (silence) is the bottom of the scale.</summary>
    private static double ToDecibels(float reading)
    {
        return reading > 0 ? 20 * System.Math.Log10(reading / (1 / 40.93)) : -60;
    }
}
