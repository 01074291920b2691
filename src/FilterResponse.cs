/*
 * Holds complex frequency responses for eight channels and builds them from cascaded first- and
 * second-order analog sections evaluated at s = j·2π·f. Configure must run first: it sizes the
 * tables, fills them with one and precomputes j·2π·f for every frequency point. MultiplyLowPass
 * and MultiplyHighPass multiply a filter into a channel's stored response and ask
 * EqualizerViewModel2 to refresh. ResetLowPass and ResetHighPass return a channel to unity before
 * a new filter is applied.
 */
using System;
using System.Numerics;
using static App.Views.FilterPanel;

// ReSharper disable InconsistentNaming

static class FilterResponse
{
    private static Complex[] Compl_PI2;
    public static Complex[,] LowPassResponse;
    public static Complex[,] HighPassResponse;
    private static int nPoints;

    internal static CoefficientTables Coefficients = new CoefficientTables();

    public static void Configure(int nPointsL, ref double[]Values_X)
    {
        nPoints = nPointsL;
        // Channel is the first index, fixed at 8; frequency point is the second.
        HighPassResponse = new Complex[8, nPoints];
        LowPassResponse = new Complex[8, nPoints];
        Compl_PI2 = new Complex[nPoints];

        int i, j;

        for (i = 0; i != nPoints; i++)
            for (j = 0; j != 8; j++)
            {
                LowPassResponse[j, i] = new Complex(1, 0);
                HighPassResponse[j, i] = new Complex(1, 0);
            }

        // Only the first nPoints entries of Values_X are read, and the array must hold at least
        // that many.
        for (i = 0; i != nPoints; i++)
            Compl_PI2[i] = new Complex(0.0, 2.0 * Math.PI * Values_X[i]);
    }


    public static void ResetLowPass(int chan)
    {
        for (var i = 0; i != nPoints; i++)
            LowPassResponse[chan, i] = Complex.One;
    }

    public static void ResetHighPass(int chan)
    {
        for (var i = 0; i != nPoints; i++)
            HighPassResponse[chan, i] = Complex.One;
    }

    /// <summary>
    /// With w = 2π·fc from the caller, s_a is j·f/fc, so f = fc gives s_a = j. Odd orders use one
    /// first-order factor s/(1+s) plus second-order ones, and even orders use only second-order
    /// ones, each rescaled by its own _rRe entry. Every factor has s in the numerator, so the gain
    /// tends to zero as f falls and to one as f rises.
    /// </summary>
    public static Complex LowPassGain(int i, double w, FilterOrder Filter, FilterFamily PF_Filter, double w1)
    {
        Complex s_a;
        s_a = Compl_PI2[i] / w;

        double[] _rRe = new double[4];
        double[] _thetta = new double[4];

        Coefficients.GetRow(PF_Filter, Filter, ref _rRe, ref _thetta);

        // Families ordered after LP_Bisel skip the order table: BPF uses one second-order section
        // with w1 as its constant, and any other such family returns s_a itself.
        if (PF_Filter > FilterFamily.LP_Bisel)
        {
            if (PF_Filter == FilterFamily.BPF)
                return Butter_2nd(s_a, w1);
            return s_a;
        }

        switch (Filter)
        {
            case FilterOrder.Db6:
                return s_a / (1 + s_a);
            case FilterOrder.Db12:
                return Butter_2nd(s_a / _rRe[0], _thetta[0]);
            case FilterOrder.Db18:
                return s_a / _rRe[0] / (1 + s_a / _rRe[0]) * Butter_2nd(s_a / _rRe[1], _thetta[1]);
            case FilterOrder.Db24:
                return Butter_2nd(s_a / _rRe[0], _thetta[0]) * Butter_2nd(s_a / _rRe[1], _thetta[1]);
            case FilterOrder.Db30:
                return s_a / _rRe[0] / (1 + s_a / _rRe[0]) * Butter_2nd(s_a / _rRe[1], _thetta[1]) * Butter_2nd(s_a / _rRe[2], _thetta[2]);
            case FilterOrder.Db36:
                return Butter_2nd(s_a / _rRe[0], _thetta[0]) * Butter_2nd(s_a / _rRe[1], _thetta[1]) * Butter_2nd(s_a / _rRe[2], _thetta[2]);
            case FilterOrder.Db42:
                return s_a / _rRe[0] / (1 + s_a / _rRe[0]) * Butter_2nd(s_a / _rRe[1], _thetta[1]) * Butter_2nd(s_a / _rRe[2], _thetta[2]) * Butter_2nd(s_a / _rRe[3], _thetta[3]);
            case FilterOrder.Db48:
                return Butter_2nd(s_a / _rRe[0], _thetta[0]) * Butter_2nd(s_a / _rRe[1], _thetta[1]) * Butter_2nd(s_a / _rRe[2], _thetta[2]) * Butter_2nd(s_a / _rRe[3], _thetta[3]);
            default:
                return s_a;
        }
    }

   
    /// <summary>
    /// At s_aR = j the denominator is j/thetta, so the value is j·thetta and its magnitude equals
    /// thetta at the section's corner.
    /// </summary>
    private static Complex Butter_2nd(Complex s_aR, double thetta)
    {
        return s_aR * s_aR / (1 + s_aR * s_aR + s_aR / thetta);
    }

    /// <summary>
    /// At s_aR = j this gives −j·thetta, again of magnitude thetta; with a unit numerator the gain
    /// tends to one at low frequency.
    /// </summary>
    private static Complex Bpf(Complex s_aR, double thetta)
    {
        return 1 / (1 + s_aR * s_aR + s_aR / thetta);
    }

    /// <summary>
    /// Mirrors LowPassGain with 1/(1+s) and Bpf factors, whose gain tends to one as f falls and to
    /// zero as f rises; each section multiplies s_a by its _rRe entry rather than dividing.
    /// </summary>
    public static Complex HighPassGain(int i, double w, FilterOrder Filter, FilterFamily PF_Filter, double w1)
    {
        Complex s_a;
        s_a = Compl_PI2[i] / w;

        double[] _rRe = new double[4];
        double[] _thetta = new double[4];
        Coefficients.GetRow(PF_Filter, Filter, ref _rRe, ref _thetta);
        if (PF_Filter > FilterFamily.LP_Bisel)
        {
            if (PF_Filter == FilterFamily.BPF)
                return Bpf(s_a, w1);
            return s_a;
        }


        switch (Filter)
        {
            case FilterOrder.Db6:
                return (Complex)1 / (1 + s_a);
            case FilterOrder.Db12:
                return Bpf(s_a * _rRe[0], _thetta[0]);
            case FilterOrder.Db18:
                return (Complex)1 / (1 + s_a * _rRe[0]) * Bpf(s_a * _rRe[1], _thetta[1]);
            case FilterOrder.Db24:
                return Bpf(s_a * _rRe[0], _thetta[0]) * Bpf(s_a * _rRe[1], _thetta[1]);
            case FilterOrder.Db30:
                return (Complex)1 / (1 + s_a * _rRe[0]) * Bpf(s_a * _rRe[1], _thetta[1]) * Bpf(s_a * _rRe[2], _thetta[2]);
            case FilterOrder.Db36:
                return Bpf(s_a * _rRe[0], _thetta[0]) * Bpf(s_a * _rRe[1], _thetta[1]) * Bpf(s_a * _rRe[2], _thetta[2]);
            case FilterOrder.Db42:
                return (Complex)1 / (1 + s_a * _rRe[0]) * Bpf(s_a * _rRe[1], _thetta[1]) * Bpf(s_a * _rRe[2], _thetta[2]) * Bpf(s_a * _rRe[3], _thetta[3]);
            case FilterOrder.Db48:
                return Bpf(s_a * _rRe[0], _thetta[0]) * Bpf(s_a * _rRe[1], _thetta[1]) * Bpf(s_a * _rRe[2], _thetta[2]) * Bpf(s_a * _rRe[3], _thetta[3]);
            default:
                return s_a;
        }
    }

    /// <summary>
    /// The result accumulates into the stored response, so the channel must be reset first, or a
    /// second call applies the filter twice. FilterOrder.Flat leaves the response untouched but
    /// still triggers the refresh. HP_rad1 is a frequency in the units of Values_X.
    /// </summary>
    public static void MultiplyLowPass(int chan, double HP_rad1, FilterOrder HP_Filter, FilterFamily HP_flag, double HP_rad2)
    {
        if (HP_Filter == FilterOrder.Flat) //no filter
        {
            EqualizerViewModel2.UpdateAllBands();
            return;
        }

        for (int j = 0; j != nPoints; j++)
            LowPassResponse[chan, j] *= LowPassGain(j, 2 * Math.PI * HP_rad1,HP_Filter, HP_flag,HP_rad2);

        EqualizerViewModel2.UpdateAllBands();
    }

    /// <summary>
    /// Same flow as MultiplyLowPass, but into HighPassResponse through HighPassGain.
    /// </summary>
    public static void MultiplyHighPass(int chan, double LP_rad1, FilterOrder LP_Filter, FilterFamily LP_flag, double LP_rad2)
    {
        if (LP_Filter == FilterOrder.Flat) //no filter
        {
            EqualizerViewModel2.UpdateAllBands();
            return;
        }

        for (int j = 0; j != nPoints; j++)
            HighPassResponse[chan, j] *=  HighPassGain(j, 2 * Math.PI * LP_rad1,LP_Filter, LP_flag, LP_rad2);

        EqualizerViewModel2.UpdateAllBands();
    }
}
