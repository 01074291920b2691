// One EQ band across the channels: per channel its frequency, gain, Q, type and whether the channel is linked to it.
public sealed class FilterConfig
{
	public double[] Frequencies;

	public double[] Gains;

	public double[] Bandwidths;

	public FilterType[] FilterTypes;

	public bool[] Enabled;

	public int Order;

	public FilterConfig(double frequency, double gain, double q, int order, int channels, FilterType type)
	{
		Order = order;
		Frequencies = new double[channels];
		Gains = new double[channels];
		Bandwidths = new double[channels];
		FilterTypes = new FilterType[channels];
		Enabled = new bool[channels];
		for (int i = 0; i != channels; i++)
		{
			Frequencies[i] = frequency;
			Gains[i] = gain;
			Bandwidths[i] = q;
			FilterTypes[i] = type;
		}
	}

	// Bit ch is set when channel ch is linked to this band.
	public byte GetEnabledMask()
	{
		byte mask = 0;
		for (int i = 0; i != Enabled.Length; i++)
		{
			if (Enabled[i])
			{
				mask |= (byte)(1 << i);
			}
		}
		return mask;
	}
}
