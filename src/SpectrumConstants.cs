public static class SpectrumConstants
{
	// Points of the response plots, log-spaced from 10 Hz to 20 kHz.
	public const int DefaultFftLength = 1000;

	// The 37 bands of the graphic EQ and the auto-tune: ISO third-octave centres 10 Hz ... 40 kHz.
	public static readonly double[] ThirdOctaveCentres =
	{
		10, 12.5, 16, 20, 25, 31.5, 40, 50, 63, 80,
		100, 125, 160, 200, 250, 315, 400, 500, 630, 800,
		1000, 1250, 1600, 2000, 2500, 3150, 4000, 5000, 6300, 8000,
		10000, 12500, 16000, 20000, 25000, 31500, 40000
	};

	// Default centres of the 12-band EQ, spread evenly over 20 Hz ... 20 kHz.
	public static readonly double[] WeightingPoints = { 20, 40, 63, 125, 250, 500, 800, 1600, 3150, 6300, 10000, 20000 };

	// Default Q of the 12-band EQ (one octave).
	public const double ScaleFactor = 1.414;

	// Q range of a band.
	public const double SmoothingFactor = 0.05;

	public const double UpperThresholdDb = 20.0;

	// Frequency range of a band (the limits RewPresetViewModel clamps to).
	public const double LowerThresholdDb = 10.0;

	public const double MaxFrequency = 23000.0;
}
