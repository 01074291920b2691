using System;

// Section values of the crossover filters for FilterResponse and FilterResponseCalculator. A row is one order
// (Db12 ... Db48): per section the ratio r (the section's natural frequency is the cut-off / r for a low-pass and the
// cut-off * r for a high-pass) and the Q of the second-order sections. Odd orders start with their first-order section,
// whose Q is not used. Bessel is normalised to -3 dB at the cut-off; Linkwitz-Riley exists for even orders only, so its
// odd rows are the Butterworth ones.
internal sealed class CoefficientTables
{
	private static readonly double[] Unity = { 1.0, 1.0, 1.0, 1.0 };

	private static readonly double[][] ButterworthQ =
	{
		new[] { 0.707107 },
		new[] { 0.0, 1.0 },
		new[] { 0.541196, 1.306563 },
		new[] { 0.0, 0.618034, 1.618034 },
		new[] { 0.517638, 0.707107, 1.931852 },
		new[] { 0.0, 0.554958, 0.801938, 2.246980 },
		new[] { 0.509796, 0.601345, 0.899976, 2.562915 }
	};

	private static readonly double[][] LinkwitzRileyQ =
	{
		new[] { 0.5 },
		ButterworthQ[1],
		new[] { 0.707107, 0.707107 },
		ButterworthQ[3],
		new[] { 0.5, 1.0, 1.0 },
		ButterworthQ[5],
		new[] { 0.541196, 0.541196, 1.306563, 1.306563 }
	};

	private static readonly double[][] BesselRatio =
	{
		new[] { 0.786151 },
		new[] { 0.756043, 0.690790 },
		new[] { 0.699217, 0.623691 },
		new[] { 0.665639, 0.642530, 0.569678 },
		new[] { 0.623473, 0.592007, 0.525015 },
		new[] { 0.593694, 0.582630, 0.548722, 0.487926 },
		new[] { 0.562282, 0.545824, 0.511981, 0.456887 }
	};

	private static readonly double[][] BesselQ =
	{
		new[] { 0.577350 },
		new[] { 0.0, 0.691047 },
		new[] { 0.521935, 0.805538 },
		new[] { 0.0, 0.563536, 0.916477 },
		new[] { 0.510318, 0.611195, 1.023314 },
		new[] { 0.0, 0.532356, 0.660821, 1.126258 },
		new[] { 0.505991, 0.559609, 0.710852, 1.225669 }
	};

	// Fills rRe and q (4 entries each) for the family and order. Flat and Db6 have no sections, and BPF and Knee
	// take their Q from the caller, so their rows are left as they are.
	public void GetRow(FilterFamily family, FilterOrder order, ref double[] rRe, ref double[] q)
	{
		int row = order - FilterOrder.Db12;
		if (row < 0)
		{
			return;
		}
		switch (family)
		{
		case FilterFamily.LP_Butterworth:
			Array.Copy(Unity, rRe, 4);
			Array.Copy(ButterworthQ[row], q, ButterworthQ[row].Length);
			break;
		case FilterFamily.LP_Linkwitz_Riley:
			Array.Copy(Unity, rRe, 4);
			Array.Copy(LinkwitzRileyQ[row], q, LinkwitzRileyQ[row].Length);
			break;
		case FilterFamily.LP_Bisel:
			Array.Copy(BesselRatio[row], rRe, BesselRatio[row].Length);
			Array.Copy(BesselQ[row], q, BesselQ[row].Length);
			break;
		}
	}
}
