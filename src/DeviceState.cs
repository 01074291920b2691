/// <summary>
/// The last meter reading (K2.ChannelReader.ReadAll: 10 summary values, 16 input values, 8 output values):
/// SerialNumbers are the summary values, Levels the outputs, Peaks the highest output level held.
/// </summary>
public sealed class DeviceState : ObservableBase
{
    /// <summary>How much a held peak falls each reading.</summary>
    public double PeakDecay = 0.02;

    public double[] SerialNumbers { get; } = new double[10];
    public double[] Levels { get; } = new double[8];
    public double[] Peaks = new double[8];

    public void Update(float[] readings)
    {
        for (int index = 0; index != 10; index++)
            SerialNumbers[index] = readings[index];
        for (int ch = 0; ch != 8; ch++)
        {
            Levels[ch] = readings[26 + ch];
            Peaks[ch] = Levels[ch] > Peaks[ch] - PeakDecay ? Levels[ch] : Peaks[ch] - PeakDecay;
        }
        RaisePropertyChanged(string.Empty);
    }
}
