/*
 * Builds one band's second-order filter coefficients at a fixed 96 kHz sample rate and folds that
 * band's frequency response into a row of a complex table. ComputeCoefficients reads the band's
 * frequency, gain and bandwidth from the config and picks formulas by the band's filter type. It
 * then passes the two three-element coefficient arrays to FilterCalculator.ComputeResponse once
 * per FFT bin.
 */
using System;
using System.Numerics;

public sealed class BiquadCoefficientCalculator
{
	public BiquadCoefficientCalculator()
	{
	}

	public void ComputeCoefficients(ref FilterConfig config, int band, ref Complex[,] response)
	{
		double num = config.Frequencies[band];
		double num2 = config.Gains[band];
		double num3 = config.Bandwidths[band];
		// Normalized angular frequency: 1000 Hz gives 2π·1000/96000 ≈ 0.0654 rad. num7 is the
		// amplitude factor 10^(gain/40), so +6 dB gives about 1.41, and num8 is sin/(2·bandwidth).
		double num4 = 6.283185307179586 * num / 96000.0;
		double num5 = Math.Sin(num4);
		double num6 = Math.Cos(num4);
		double num7 = Math.Pow(10.0, num2 / 40.0);
		double num8 = num5 / (2.0 * num3);
		// array holds the feedback side and array2 the feedforward side. Coefficients are divided
		// by array[0] and the feedback terms are stored negated, while array[0] keeps its unscaled
		// value and stays 0 in the all-pass cases.
		double[] array = new double[3];
		double[] array2 = new double[3];
		switch (config.FilterTypes[band])
		{
		case FilterType.filter_type_low_shelf:
		{
			// The bandwidth acts as the shelf slope here and is capped at 1. The cap changes only
			// this local copy, not the config.
			num3 = ((!(num3 > 1.0)) ? num3 : 1.0);
			double num32 = (1.0 / num7 + num7) * (1.0 / num3 - 1.0) + 2.0;
			num8 = num5 / 2.0 * Math.Sqrt(num32);
			double num33 = 2.0 * Math.Sqrt(num7) * num8;
			array[0] = num7 + 1.0 + (num7 - 1.0) * num6 + num33;
			array2[2] = num7 * (num7 + 1.0 - (num7 - 1.0) * num6 - num33) / array[0];
			array2[1] = 2.0 * num7 * (num7 - 1.0 - (num7 + 1.0) * num6) / array[0];
			array2[0] = num7 * (num7 + 1.0 - (num7 - 1.0) * num6 + num33) / array[0];
			array[2] = -(num7 + 1.0 + (num7 - 1.0) * num6 - num33) / array[0];
			array[1] = 2.0 * (num7 - 1.0 + (num7 + 1.0) * num6) / array[0];
			break;
		}
		case FilterType.filter_type_high_shelf:
		{
			num3 = ((!(num3 > 1.0)) ? num3 : 1.0);
			double num30 = (1.0 / num7 + num7) * (1.0 / num3 - 1.0) + 2.0;
			num8 = num5 / 2.0 * Math.Sqrt(num30);
			double num31 = 2.0 * Math.Sqrt(num7) * num8;
			array[0] = num7 + 1.0 - (num7 - 1.0) * num6 + num31;
			array2[2] = num7 * (num7 + 1.0 + (num7 - 1.0) * num6 - num31) / array[0];
			array2[1] = -2.0 * num7 * (num7 - 1.0 + (num7 + 1.0) * num6) / array[0];
			array2[0] = num7 * (num7 + 1.0 + (num7 - 1.0) * num6 + num31) / array[0];
			array[2] = -(num7 + 1.0 - (num7 - 1.0) * num6 - num31) / array[0];
			array[1] = -2.0 * (num7 - 1.0 - (num7 + 1.0) * num6) / array[0];
			break;
		}
		case FilterType.filter_type_1st_all_pass:
		{
			// The tangent form yields coefficients that are already normalized, so there is no
			// division by array[0].
			double num34 = Math.Tan(Math.PI * num / 96000.0);
			array2[0] = (num34 - 1.0) / (num34 + 1.0);
			array2[1] = 1.0;
			array2[2] = 0.0;
			array[1] = 0.0 - array2[0];
			array[2] = 0.0;
			break;
		}
		case FilterType.filter_type_2nd_all_pass:
		{
			double num35 = Math.Tan(Math.PI * num / 96000.0);
			double num36 = num35 * num35;
			double num37 = 1.0 / num3;
			double num38 = 1.0 / (1.0 + num37 * num35 + num36);
			array2[0] = (1.0 - num35 * num37 + num36) * num38;
			array2[1] = 2.0 * (num36 - 1.0) * num38;
			array2[2] = 1.0;
			array[1] = 0.0 - array2[1];
			array[2] = 0.0 - array2[0];
			break;
		}
		// Every type not handled above, parametric included, takes this peaking form, where gain
		// enters through num8/num7 in the feedback terms and num8·num7 in the feedforward terms.
		default:
			array[0] = 1.0 + num8 / num7;
			array[1] = 2.0 * num6 / array[0];
			array[2] = -(1.0 - num8 / num7) / array[0];
			array2[0] = (1.0 + num8 * num7) / array[0];
			array2[1] = (0.0 - 2.0 * num6) / array[0];
			array2[2] = (1.0 - num8 * num7) / array[0];
			break;
		}
		// Multiplying in place combines this band with whatever the row already holds, so an entry
		// that starts at zero stays zero.
		for (int i = 0; i != SpectrumConstants.DefaultFftLength; i++)
		{
			ref Complex reference = ref response[band, i];
			reference *= FilterCalculator.ComputeResponse(ref array, ref array2, i);
		}
	}
}
