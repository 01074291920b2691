/*
 * Plots the complex sum of the selected output channels as a level curve in dB and a phase curve
 * in degrees. ApplyChannel rebuilds each channel's response from the bands of EqualizerViewModel3
 * and the responses stored in FilterResponse. ComputeAndPlot then adds the checked channels, with
 * signs set by each channel's symmetry bit, and refills the two data series. Flags, responses,
 * series and window are static, so all instances share them and the last one constructed owns the
 * chart. Option setters persist to settings and call RefreshAll.
 */
using System;
using System.Linq;
using System.Numerics;
using System.Windows;
using System.Windows.Media;
using Apex.MVVM;
using App.Views;
using SciChart.Charting.ChartModifiers;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Numerics.TickProviders;
using SciChart.Charting.Visuals.Axes;
using SciChart.Charting.Visuals.RenderableSeries;
using CALRELIO.Properties;

// ReSharper disable InconsistentNaming

public sealed class SummedPhaseViewModel : ObservableBase
{
    public SummedPhaseViewModel(SummedPlotWindow chart)
    {
        chart3 = chart;
        AxisTickProvider = new LogTickProvider(true);
        PhaseAxisTickProvider = new AngularTickProvider();
        y_AxisLabelProvider = new NumericLabelProvider();

        // This cache feeds Show_Warrning and ComputeAndPlot, while the property getters read
        // settings directly, so the two must stay in step.
        _IsChecked_Ch[0] = Settings.Default.Summed_IsChecked_Ch_0;
        _IsChecked_Ch[1] = Settings.Default.Summed_IsChecked_Ch_1;
        _IsChecked_Ch[2] = Settings.Default.Summed_IsChecked_Ch_2;
        _IsChecked_Ch[3] = Settings.Default.Summed_IsChecked_Ch_3;
        _IsChecked_Ch[4] = Settings.Default.Summed_IsChecked_Ch_4;
        _IsChecked_Ch[5] = Settings.Default.Summed_IsChecked_Ch_5;
        _IsChecked_Ch[6] = Settings.Default.Summed_IsChecked_Ch_6;
        _IsChecked_Ch[7] = Settings.Default.Summed_IsChecked_Ch_7;

        var values_X = new double[SpectrumConstants.DefaultFftLength];
        var initial_Y_L = new double[SpectrumConstants.DefaultFftLength];
        var initial_Y_R = new double[SpectrumConstants.DefaultFftLength];

        for (var i = 0; i != SpectrumConstants.DefaultFftLength; i++)
        {
            // Points are log-spaced: i = 0 gives 10 and the last point gives 10·10^3.30103, about
            // 20000, with an equal ratio between neighbours.
            values_X[i] = 10 * Math.Pow(10, i * 3.30103 / (SpectrumConstants.DefaultFftLength - 1));

            initial_Y_L[i] = 0;
            initial_Y_R[i] = 0;
        }

        _DataSeries_S0 = new XyDataSeries<double, double>
        {
            SeriesName = "Ch1+3+5+7"
        };

        _DataSeries_S0.Append(values_X, initial_Y_L);

        _DataSeries_S1 = new XyDataSeries<double, double>
        {
            SeriesName = "Ch2+4+6+8"
        };

        _DataSeries_S1.Append(values_X, initial_Y_R);

        // If chart is null, RefreshAll returns at once and these unity values remain.
        Complex_Summed = new Complex[8, SpectrumConstants.DefaultFftLength];
        for (var i = 0; i != SpectrumConstants.DefaultFftLength; i++)
            for (var s = 0; s != 8; s++)
                Complex_Summed[s, i] = new Complex(1, 0);
        RefreshAll();
    }

    public ITickProvider AxisTickProvider { get; }
    public ITickProvider PhaseAxisTickProvider { get; }

    public NumericLabelProvider y_AxisLabelProvider { get; set; }

    public Color Series_Color_1 => Colors.LawnGreen;
    public Color Series_Color_2 => Colors.Yellow;

    public bool IsChecked_Ch_0
    {
        get => Settings.Default.Summed_IsChecked_Ch_0;
        set
        {
            Settings.Default.Summed_IsChecked_Ch_0 = value;
            // Settings are written first, so the getter already returns the new value when
            // SetField raises the change.
            SetField(ref _IsChecked_Ch[0], value, nameof(IsChecked_Ch_0));
            RaisePropertyChanged(nameof(Show_Warrning));
            RefreshAll();
        }
    }

    public bool IsChecked_Ch_1
    {
        get => Settings.Default.Summed_IsChecked_Ch_1;
        set
        {
            Settings.Default.Summed_IsChecked_Ch_1 = value;
            SetField(ref _IsChecked_Ch[1], value, nameof(IsChecked_Ch_1));
            RaisePropertyChanged(nameof(Show_Warrning));
            RefreshAll();
        }
    }

    public bool IsChecked_Ch_2
    {
        get => Settings.Default.Summed_IsChecked_Ch_2;
        set
        {
            Settings.Default.Summed_IsChecked_Ch_2 = value;
            SetField(ref _IsChecked_Ch[2], value, nameof(IsChecked_Ch_2));
            RaisePropertyChanged(nameof(Show_Warrning));
            RefreshAll();
        }

    }

    public bool IsChecked_Ch_3
    {
        get => Settings.Default.Summed_IsChecked_Ch_3;
        set
        {
            Settings.Default.Summed_IsChecked_Ch_3 = value;
            SetField(ref _IsChecked_Ch[3], value, nameof(IsChecked_Ch_3));
            RaisePropertyChanged(nameof(Show_Warrning));
            RefreshAll();
        }
    }

    public bool IsChecked_Ch_4
    {
        get => Settings.Default.Summed_IsChecked_Ch_4;
        set
        {
            Settings.Default.Summed_IsChecked_Ch_4 = value;
            SetField(ref _IsChecked_Ch[4], value, nameof(IsChecked_Ch_4));
            RaisePropertyChanged(nameof(Show_Warrning));
            RefreshAll();
        }
    }

    public bool IsChecked_Ch_5
    {
        get => Settings.Default.Summed_IsChecked_Ch_5;
        set
        {
            Settings.Default.Summed_IsChecked_Ch_5 = value;
            SetField(ref _IsChecked_Ch[5], value, nameof(IsChecked_Ch_5));
            RaisePropertyChanged(nameof(Show_Warrning));
            RefreshAll();
        }
    }

    public bool IsChecked_Ch_6
    {
        get => Settings.Default.Summed_IsChecked_Ch_6;
        set
        {
            Settings.Default.Summed_IsChecked_Ch_6 = value;
            SetField(ref _IsChecked_Ch[6], value, nameof(IsChecked_Ch_6));
            RaisePropertyChanged(nameof(Show_Warrning));
            RefreshAll();
        }
    }

    public bool IsChecked_Ch_7
    {
        get => Settings.Default.Summed_IsChecked_Ch_7;
        set
        {
            Settings.Default.Summed_IsChecked_Ch_7 = value;

            SetField(ref _IsChecked_Ch[7], value, nameof(IsChecked_Ch_7));
            RaisePropertyChanged(nameof(Show_Warrning));
            RefreshAll();
        }
    }

    public bool Phase_Diff
    {
        // Switches ComputeAndPlot between a signed sum of all checked channels and a signed pair
        // of the first two; it has no backing field.
        get => Settings.Default.Summed_Phase_Diff;
        set
        {
            Settings.Default.Summed_Phase_Diff = value; 
            RaisePropertyChanged("SumSeries");
            RefreshAll();
        }
    }

    public Visibility Show_Warrning
    {
        get
        {

            // Hidden only when exactly two channels are checked; with none, one or three checked
            // the warning is Visible.
            int count = 0;
            for (var i = 0; i != 8; i++)
                if (_IsChecked_Ch[i])
                    count++;

            if (count == 2)
                return Visibility.Hidden;
            else
                return Visibility.Visible;
        }
    }



    
    public bool Plot_Topmost
    {
        get => Settings.Default.Summed_Plot_Topmost;
        set
        {
            Settings.Default.Summed_Plot_Topmost = value;
            RaisePropertyChanged("SumSeries");
            // The window takes the value immediately as well as storing it.
            chart3.Topmost = value;
        }
    }


    private static IXyDataSeries<double, double> _DataSeries_S0;
    private static IXyDataSeries<double, double> _DataSeries_S1;
    private static Complex[,] Complex_Summed;
    private static double[] values_Y_L = new double[SpectrumConstants.DefaultFftLength];
    private static double[] values_Y_R = new double[SpectrumConstants.DefaultFftLength];

    public IXyDataSeries<double, double> DataSeries0
    {
        get => _DataSeries_S0;
        set => SetField(ref _DataSeries_S0, value, nameof(DataSeries0));
    }

    public IXyDataSeries<double, double> Phase_DataSeries0
    {
        get => _DataSeries_S1;
        set => SetField(ref _DataSeries_S1, value, nameof(Phase_DataSeries0));
    } 

    /// <summary>
    /// _DataSeries_S0 receives the level in dB and _DataSeries_S1 the phase in degrees, whatever
    /// their series names say.
    /// </summary>
    private static bool[] _IsChecked_Ch = new bool[8];

    private static SummedPlotWindow chart3;

    /// <summary>
    /// All eight channels are rebuilt before summing, because ComputeAndPlot reads the row of every
    /// checked channel.
    /// </summary>
    public static void RefreshAll()
    {
        if (chart3 == null)
            return;

        for (int i = 0; i != 8; i++)
            ApplyChannel(i);

        ComputeAndPlot();
    }

    public static void ComputeAndPlot()
    {
        int i;
        // Restarted at zero on each call so sums do not carry over from the previous plot.
        Complex[] prod_Complex = new Complex[SpectrumConstants.DefaultFftLength];
        for (i = 0; i != SpectrumConstants.DefaultFftLength; i++)
        {
            prod_Complex[i] = new Complex(0.0, 0.0);
            values_Y_L[i] = 1;
        }

        for (i = 0; i != SpectrumConstants.DefaultFftLength; i++)
        {

            int signal_count = 0;
            for (int ch = 0; ch != 8; ch++)
            {
                // The channel's bit in SymmetryMode reverses the sign of its contribution.
                bool symA = DeviceLink.Context.SymmetryMode.CheckBit(ch);
                if (_IsChecked_Ch[ch])
                    if (Settings.Default.Summed_Phase_Diff)
                    {
                        // In this mode only the first two checked channels in index order count,
                        // because the break skips the rest. Odd channels are subtracted and even
                        // ones added when their bit is clear, and a set bit reverses this, so
                        // channels 0 and 1 with clear bits give row 0 minus row 1.
                        if (signal_count == 2) break;
                        signal_count++;


                        if (ch % 2 != 0)
                            prod_Complex[i] += symA ? Complex_Summed[ch, i] : -Complex_Summed[ch, i];
                        else
                            prod_Complex[i] += symA ? -Complex_Summed[ch, i] : Complex_Summed[ch, i];
                    }
                    else
                        prod_Complex[i] += symA ? -Complex_Summed[ch, i] : Complex_Summed[ch, i];
            }

            // A magnitude of 1 plots as 0 dB and 0.5 as about −6 dB; with no channel checked the
            // sum is zero and the level is negative infinity. Phase is converted from radians to
            // degrees, between −180 and 180.
            values_Y_L[i] = 20.0 * Math.Log10(prod_Complex[i].Magnitude);
            values_Y_R[i] = prod_Complex[i].Phase * 180 / Math.PI;
        }

        toDataSeries(ref _DataSeries_S0, ref _DataSeries_S1, ref values_Y_L, ref values_Y_R);

    }

    private static void Set_Complex_Unity(int iChan)
    {
        for (var i = 0; i != SpectrumConstants.DefaultFftLength; i++)
            Complex_Summed[iChan, i] = 1;
    }

    /// <summary>
    /// Rebuilds one channel's row from scratch: reset to unity, hand each of the 37 bands to
    /// BiquadCoefficientCalculator with the shared array, then multiply in the stored responses
    /// from FilterResponse. Both use the same point index, so FilterResponse must be configured
    /// with at least DefaultFftLength points.
    /// </summary>
    public static void ApplyChannel(int iChan)
    {
        Set_Complex_Unity(iChan);


        for (var i = 0; i != 37; i++)
        {
            // A band of type 0 is passed on only when its gain is non-zero; bands of any other
            // type are always passed.
            if (EqualizerViewModel3.Bands[i].FilterTypes[iChan] == 0)
            {
                if (EqualizerViewModel3.Bands[i].Gains[iChan] != 0.0)
                    new BiquadCoefficientCalculator().ComputeCoefficients(ref EqualizerViewModel3.Bands[i]
                        , iChan
                        , ref Complex_Summed);
            }
            else
                new BiquadCoefficientCalculator().ComputeCoefficients(ref EqualizerViewModel3.Bands[i]
                    , iChan
                    , ref Complex_Summed);
        }

        for (var i = 0; i != SpectrumConstants.DefaultFftLength; i++)
        {
            // Factors exactly equal to one are skipped, since multiplying by them would change
            // nothing.
            if (FilterResponse.LowPassResponse[iChan, i] != Complex.One)
                Complex_Summed[iChan, i] = Complex_Summed[iChan, i] * FilterResponse.LowPassResponse[iChan, i];

            if (FilterResponse.HighPassResponse[iChan, i] != Complex.One)
                Complex_Summed[iChan, i] = Complex_Summed[iChan, i] * FilterResponse.HighPassResponse[iChan, i];
        }
    }

    /// <summary>
    /// X values come from FilterCalculator.FrequencyPoints rather than the grid built in the
    /// constructor; if the left series is null, neither series is touched.
    /// </summary>
    private static void toDataSeries(ref IXyDataSeries<double, double> lDataSeries
        , ref IXyDataSeries<double, double> rDataSeries
        , ref double[] lvalues_Y
        , ref double[] rvalues_Y)
    {
        // refresh the DataSeries 
        if (lDataSeries == null)
            return;
        lDataSeries.Clear();
        rDataSeries.Clear();

        // Append new data
        lDataSeries.Append(FilterCalculator.FrequencyPoints, lvalues_Y);
        rDataSeries.Append(FilterCalculator.FrequencyPoints, rvalues_Y);
    }
}
