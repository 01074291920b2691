using System;
using System.Numerics;

public static class FilterMath
{
	// Linear interpolation of ys over the ascending xs at x; cursor only moves forward, so a rising series of x
	// walks the table once. Outside the table the end values hold.
	public static double Interpolate(ref int cursor, double x, ref double[] xs, ref double[] ys)
	{
		while (cursor < xs.Length - 2 && xs[cursor + 1] < x)
		{
			cursor++;
		}
		if (x <= xs[cursor])
		{
			return ys[cursor];
		}
		if (x >= xs[cursor + 1])
		{
			return ys[cursor + 1];
		}
		return ys[cursor] + (ys[cursor + 1] - ys[cursor]) * (x - xs[cursor]) / (xs[cursor + 1] - xs[cursor]);
	}

	// Multiplies response by a peaking biquad (fs = 96 kHz); z1 and z2 hold z^-1 and z^-2 at each point.
	public static void ApplyPeakingFilter(double frequency, double gain, double q, ref Complex[] response, ref Complex[] z1, ref Complex[] z2)
	{
		double w = 2.0 * Math.PI * frequency / 96000.0;
		double a = Math.Pow(10.0, gain / 40.0);
		double alpha = Math.Sin(w) / (2.0 * q);
		double cos = Math.Cos(w);
		for (int i = 0; i != response.Length; i++)
		{
			response[i] *= (1.0 + alpha * a - 2.0 * cos * z1[i] + (1.0 - alpha * a) * z2[i]) / (1.0 + alpha / a - 2.0 * cos * z1[i] + (1.0 - alpha / a) * z2[i]);
		}
	}
}
