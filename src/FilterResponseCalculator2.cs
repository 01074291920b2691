/*
 * Computes the complex frequency responses of low-shelf, high-shelf and peaking filters over a
 * fixed log-spaced frequency grid. Initialize must run before any Update method. It sizes the
 * three public result arrays to DefaultFftLength, resets them to unity gain and caches j·2π·f for
 * each grid point in angularTerms. Each Update method then overwrites one whole array from a
 * corner or center frequency, a gain in dB and a Q.
 */
using System.Numerics;

internal static class FilterResponseCalculator2
{
    static Complex[] angularTerms;
    static int pointCount;
    public static Complex[] HighShelfResponses;
    public static Complex[] LowShelfResponses;
    public static Complex[] PeakingResponses;

    public static void Initialize()
    {
        pointCount = SpectrumConstants.DefaultFftLength;
        HighShelfResponses = new Complex[pointCount];
        LowShelfResponses = new Complex[pointCount];
        PeakingResponses = new Complex[pointCount];

        int index;
        var frequencies = new double[SpectrumConstants.DefaultFftLength];
        // Evenly spaced in log10, so the first index is 10·10^0 = 10 Hz and the last is
        // 10·10^3.30103 ≈ 20 kHz.
        var step = 3.30103 / (SpectrumConstants.DefaultFftLength - 1);
        frequencies = new double[SpectrumConstants.DefaultFftLength];
        index = 0;
        for (; index != SpectrumConstants.DefaultFftLength; index++)
        {
            frequencies[index] = 10d * System.Math.Pow(10d, index * step);
        }

        angularTerms = new Complex[pointCount];
        index = 0;
        for (; index != pointCount; index++)
        {
            HighShelfResponses[index] = new Complex(1d, 0d);
            LowShelfResponses[index] = new Complex(1d, 0d);
            PeakingResponses[index] = new Complex(1d, 0d);
        }

        index = 0;
        for (; index != pointCount; index++)
        {
            angularTerms[index] = new Complex(0d, 2 * System.Math.PI * frequencies[index]);
        }
    }

    static Complex ComputeLowShelf(int index, double omega, double gain, double quality)
    {
        Complex s = angularTerms[index] / omega;
        // A = 10^(gain/40) is the square root of the linear gain: 12 dB gives A ≈ 1.995 and A² ≈
        // 3.98. Near DC the result tends to A·A/1 = A², the full boost, and at high frequency it
        // tends to A·1/A = 1.
        var amplitude = System.Math.Pow(10d, gain / 40d);
        Complex damping = s * System.Math.Sqrt(amplitude) / quality;
        Complex sSquared = s * s;
        Complex numerator = sSquared + damping + amplitude;
        Complex denominator = amplitude * sSquared + damping + 1d;
        return ((Complex)(amplitude)) * numerator / denominator;
    }

    static Complex ComputeHighShelf(int index, double omega, double gain, double quality)
    {
        Complex s = angularTerms[index] / omega;
        var amplitude = System.Math.Pow(10d, gain / 40d);
        Complex damping = s * System.Math.Sqrt(amplitude) / quality;
        Complex sSquared = s * s;
        // Numerator and denominator are swapped relative to the low shelf, so the result tends to
        // A·1/A = 1 at low frequency and to A·A = A² at high frequency.
        Complex numerator = amplitude * sSquared + damping + 1d;
        Complex denominator = sSquared + damping + amplitude;
        return (double)amplitude * numerator / denominator;
    }

    static Complex ComputePeaking(int index, double omega, double gain, double quality)
    {
        Complex s = angularTerms[index] / omega;
        var amplitude = System.Math.Pow(10d, gain / 40d);
        Complex sSquared = s * s;
        // At the center frequency s = j, so s² = −1 cancels the constant terms and the ratio
        // becomes (jA/Q)/(j/(AQ)) = A², the full gain. Far from the center both ends tend to 1.
        Complex numerator = sSquared + amplitude * s / quality + 1d;
        Complex denominator = sSquared + s / (amplitude * quality) + 1d;
        return numerator / denominator;
    }

    public static void UpdateLowShelf(double frequency, double gain, double quality)
    {
        for (var index = 0; index != pointCount; index++)
        {
            LowShelfResponses[index] = ComputeLowShelf(index, 2 * System.Math.PI * frequency, gain, quality);
        }
    }

    public static void UpdateHighShelf(double frequency, double gain, double quality)
    {
        for (var index = 0; index != pointCount; index++)
        {
            HighShelfResponses[index] = ComputeHighShelf(index, 2 * System.Math.PI * frequency, gain, quality);
        }
    }

    public static void UpdatePeaking(double frequency, double gain, double quality)
    {
        for (var index = 0; index != pointCount; index++)
        {
            PeakingResponses[index] = ComputePeaking(index, 2 * System.Math.PI * frequency, gain, quality);
        }
    }
}
