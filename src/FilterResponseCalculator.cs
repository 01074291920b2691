/*
 * Computes complex frequency responses of cascaded filter sections at a fixed set of frequency
 * points. Initialize must run first: it stores the point count and fills two 8-row gain tables
 * with one. It also precomputes j·2π·f for each point, which every evaluation divides or
 * multiplies by Tf. EvaluateResponse builds high-pass responses and EvaluateInverseResponse builds
 * the matching low-pass ones, both scaled per section by alfa and q from Coefficients. The Build
 * methods call into FilterResponse and then signal a rebuild through UpdateNotifier.
 */
using System;
using System.Numerics;
using App.Views;

internal static class FilterResponseCalculator
{
	private static Complex[] angularFrequencies;

	/// <summary>
	/// Indexed [channel, point], with channel 0 to 7 and point below the count given to Initialize.
	/// </summary>
	public static Complex[,] ForwardGains;

	public static Complex[,] BackwardGains;

	private static int pointCount;

	internal static CoefficientTables Coefficients = new CoefficientTables();

	public static void Initialize(int N, ref double[] Frequency)
	{
		pointCount = N;
		BackwardGains = new Complex[8, pointCount];
		ForwardGains = new Complex[8, pointCount];
		angularFrequencies = new Complex[pointCount];
		for (int i = 0; i < pointCount; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				ForwardGains[j, i] = Complex.One;
				BackwardGains[j, i] = Complex.One;
			}
		}
		for (int i = 0; i < pointCount; i++)
		{
			// Purely imaginary, so each point holds s = jω with ω = 2πf.
			angularFrequencies[i] = new Complex(0.0, Frequency[i] * Math.PI * 2.0);
		}
	}

	/// <summary>
	/// Resets and multiplies the channel's high-pass product in FilterResponse, then notifies with
	/// the default FFT length.
	/// </summary>
	public static void BuildLowPassFilter(int channel, double Tf, FilterOrder type, FilterFamily Curve, double knee)
	{
		FilterResponse.ResetHighPass(channel);
		FilterResponse.MultiplyHighPass(channel, Tf, type, Curve, knee);
		UpdateNotifier.OnCrossoverRebuilt(SpectrumConstants.DefaultFftLength);
	}

	/// <summary>
	/// Uses FilterResponse's low-pass reset and multiply in the same order as the method above.
	/// </summary>
	public static void BuildHighPassFilter(int channel, double Tf, FilterOrder type, FilterFamily Curve, double knee)
	{
		FilterResponse.ResetLowPass(channel);
		FilterResponse.MultiplyLowPass(channel, Tf, type, Curve, knee);
		UpdateNotifier.OnCrossoverRebuilt(SpectrumConstants.DefaultFftLength);
	}

	public static void ResetForwardGains(int channel)
	{
		for (int i = 0; i < pointCount; i++)
		{
			ForwardGains[channel, i] = Complex.One;
		}
	}

	public static void ResetBackwardGains(int channel)
	{
		for (int i = 0; i < pointCount; i++)
		{
			BackwardGains[channel, i] = Complex.One;
		}
	}

	/// <summary>
	/// Second-order high-pass section s²/(1 + s² + s/Q); at s = j with Q = 0.707 it gives
	/// -1/(1.414j), a magnitude of 0.707.
	/// </summary>
	private static Complex HighPassSection(Complex res, double Q)
	{
		return res * res / (Complex.One + res * res + res / Q);
	}

	/// <summary>
	/// Matching second-order low-pass section 1/(1 + s² + s/Q).
	/// </summary>
	private static Complex LowPassSection(Complex res, double Q)
	{
		return 1.0 / (Complex.One + res * res + res / Q);
	}

	/// <summary>
	/// Odd orders combine one first-order section s/(1+s) with second-order ones; Db30, for
	/// example, adds sections using alfa and q entries 1 and 2. Db6 applies no alfa. The Knee
	/// family skips the table and uses knee as Q. An unmatched family or order returns the scaled s
	/// unchanged.
	/// </summary>
	public static Complex EvaluateResponse(int i, double Tf, FilterOrder type, FilterFamily Curve, double knee)
	{
		Complex result = angularFrequencies[i] / Tf;
		double[] alfa = new double[4];
		double[] q = new double[4];
		Coefficients.GetRow(Curve, type, ref alfa, ref q);
		if (Curve == FilterFamily.Knee)
		{
			return HighPassSection(result, knee);
		}
		if (Curve >= 0 && Curve < FilterFamily.Knee)
		{
			switch (type)
			{
			case FilterOrder.Db6:
				return result / (1.0 + result);
			case FilterOrder.Db12:
				return HighPassSection(result / alfa[0], q[0]);
			case FilterOrder.Db18:
				return result / alfa[0] / (1.0 + result / alfa[0]) * HighPassSection(result / alfa[1], q[1]);
			case FilterOrder.Db24:
				return HighPassSection(result / alfa[0], q[0]) * HighPassSection(result / alfa[1], q[1]);
			case FilterOrder.Db30:
				return result / alfa[0] / (1.0 + result / alfa[0]) * HighPassSection(result / alfa[1], q[1]) * HighPassSection(result / alfa[2], q[2]);
			case FilterOrder.Db36:
				return HighPassSection(result / alfa[0], q[0]) * HighPassSection(result / alfa[1], q[1]) * HighPassSection(result / alfa[2], q[2]);
			case FilterOrder.Db42:
				return result / alfa[0] / (1.0 + result / alfa[0]) * HighPassSection(result / alfa[1], q[1]) * HighPassSection(result / alfa[2], q[2]) * HighPassSection(result / alfa[3], q[3]);
			case FilterOrder.Db48:
				return HighPassSection(result / alfa[0], q[0]) * HighPassSection(result / alfa[1], q[1]) * HighPassSection(result / alfa[2], q[2]) * HighPassSection(result / alfa[3], q[3]);
			}
		}
		return result;
	}

	public static Complex EvaluateInverseResponse(int i, double Tf, FilterOrder type, FilterFamily Curve, double knee)
	{
		// Low-pass sections multiply s by alfa where the high-pass sections divide by it.
		Complex result = angularFrequencies[i] / Tf;
		double[] alfa = new double[4];
		double[] q = new double[4];
		Coefficients.GetRow(Curve, type, ref alfa, ref q);
		// Any exception during evaluation returns the scaled s instead of propagating.
		try
		{
			if (Curve == FilterFamily.Knee)
			{
				return LowPassSection(result, knee);
			}
			if (Curve >= 0 && Curve < FilterFamily.Knee)
			{
				switch (type)
				{
				case FilterOrder.Db6:
					return Complex.One / (1.0 + result);
				case FilterOrder.Db12:
					return LowPassSection(result * alfa[0], q[0]);
				case FilterOrder.Db18:
					return Complex.One / (1.0 + result * alfa[0]) * LowPassSection(result * alfa[1], q[1]);
				case FilterOrder.Db24:
					return LowPassSection(result * alfa[0], q[0]) * LowPassSection(result * alfa[1], q[1]);
				case FilterOrder.Db30:
					return Complex.One / (1.0 + result * alfa[0]) * LowPassSection(result * alfa[1], q[1]) * LowPassSection(result * alfa[2], q[2]);
				case FilterOrder.Db36:
					return LowPassSection(result * alfa[0], q[0]) * LowPassSection(result * alfa[1], q[1]) * LowPassSection(result * alfa[2], q[2]);
				case FilterOrder.Db42:
					return Complex.One / (1.0 + result * alfa[0]) * LowPassSection(result * alfa[1], q[1]) * LowPassSection(result * alfa[2], q[2]) * LowPassSection(result * alfa[3], q[3]);
				case FilterOrder.Db48:
					return LowPassSection(result * alfa[0], q[0]) * LowPassSection(result * alfa[1], q[1]) * LowPassSection(result * alfa[2], q[2]) * LowPassSection(result * alfa[3], q[3]);
				}
			}
		}
		catch
		{
			return result;
		}
		return result;
	}
}
