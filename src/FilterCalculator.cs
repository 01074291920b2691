using System;
using System.Numerics;

public static class FilterCalculator
{
	// The plots' frequency axis: SpectrumConstants.DefaultFftLength points from 10 Hz to 20 kHz.
	public static readonly double[] FrequencyPoints = CreateFrequencyPoints();

	private static double[] CreateFrequencyPoints()
	{
		double[] points = new double[SpectrumConstants.DefaultFftLength];
		for (int i = 0; i != points.Length; i++)
		{
			points[i] = 10.0 * Math.Pow(10.0, i * 3.30103 / (SpectrumConstants.DefaultFftLength - 1));
		}
		return points;
	}

	// H(z) = (b0 + b1 z^-1 + b2 z^-2) / (1 - a1 z^-1 - a2 z^-2) at FrequencyPoints[i], fs = 96 kHz (a[0] is not used).
	public static Complex ComputeResponse(ref double[] a, ref double[] b, int i)
	{
		Complex z1 = Complex.FromPolarCoordinates(1.0, -2.0 * Math.PI * FrequencyPoints[i] / 96000.0);
		Complex z2 = z1 * z1;
		return (b[0] + b[1] * z1 + b[2] * z2) / (1.0 - a[1] * z1 - a[2] * z2);
	}
}
