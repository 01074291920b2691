/*
 * Drives an equalizer tuning view. It loads a measured frequency response from a text file and
 * centres it on 0 dB, then tunes 37 third-octave peaking bands so that the measurement plus the
 * filters comes near 0 dB at each band centre. It can also read band frequency, gain and bandwidth
 * values from a text file instead. Responses are evaluated on a shared frequency axis at a 96 kHz
 * sample rate: PrepareZTerms must size the shared response and delay arrays before
 * ComputeFilterResponse or ResetFilterResponse fill them, and PlotResponse turns them into dB for
 * a chart series. Applying copies slot 0 of each band into the chosen output channels of
 * EqualizerViewModel3.Bands and writes the equalizer to the device.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Windows;
using System.Windows.Input;
using Apex.MVVM;
using App.Views;
using CALRELIO.Properties;
using Microsoft.Win32;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Numerics.TickProviders;
using SciChart.Data.Model;
using Prism.Regions;
using Unity;
using File = System.IO.File;

public sealed class EqualizerViewModel : ObservableBase
{
    #region Properties

    /// <summary>
    /// Static handle assigned in the constructor, so it refers to the most recently constructed
    /// view model.
    /// </summary>
    public static EqualizerViewModel Instance;

    private DoubleRange xVisibleRange;
    private DoubleRange yVisibleRange;

    /// <summary>
    /// Series for the centred measurement (Input), the filters alone (PEQ) and measurement plus
    /// filters (Resultant); each plot clears and refills one of them.
    /// </summary>
    private IXyDataSeries<double, double> inputResponseSeries;
    private IXyDataSeries<double, double> dataSeries1;
    private IXyDataSeries<double, double> peqResponseSeries;
    private IXyDataSeries<double, double> resultantResponseSeries;


    public ICommand ButtonApply
    {
        get { return buttonApply; }
    }

    public ICommand Button_Open_Rew
    {
        get { return buttonOpenRew; }
    }

    public ICommand ButtonApplyAutoTune
    {
        get { return buttonApplyAutoTune; }
    }

    public ICommand ButtonImportREW_EQ
    {
        get { return buttonImportRewEq; }
    }

    public ICommand Button_TuneByThird
    {
        get { return buttonTuneByThird; }
    }

    public ICommand Button_Clear
    {
        get { return buttonClear; }
    }

    public ICommand Button_Help
    {
        get { return buttonHelp; }
    }

    public ICommand Button_TuneByRewEQ
    {
        get { return buttonTuneByRewEq; }
    }

    public ICommand Button_TargetResponse
    {
        get { return buttonTargetResponse; }
    }

    /// <summary>
    /// Clamps the lower Y limit into the range -100 to -15 before rebuilding YVisibleRange, so -200
    /// becomes -100 and -5 becomes -15; the lower limit can never sit above -15.
    /// </summary>
    public double ChartMin
    {
        get { return chartMin; }
        set
        {
            value = Math.Max(-100, value);
            chartMin = Math.Min(-15, value);
            YVisibleRange = new DoubleRange(chartMin, chartMax);
            RaisePropertyChanged(nameof(ChartMin));
        }
    }

    /// <summary>
    /// Clamps the upper Y limit into the range 0 to 45, so 60 becomes 45 and -3 becomes 0, then
    /// rebuilds YVisibleRange with the current lower limit.
    /// </summary>
    public double ChartMax
    {
        get { return chartMax; }
        set
        {
            value = Math.Max(0, value);
            chartMax = Math.Min(45, value);
            YVisibleRange = new DoubleRange(chartMin, chartMax);
            RaisePropertyChanged(nameof(ChartMax));
        }
    }

    /// <summary>
    /// These start values match the -15 to 15 YVisibleRange set in the constructor.
    /// </summary>
    private double chartMin = -15;
    private double chartMax = 15;

    public DoubleRange XVisibleRange
    {
        get { return xVisibleRange; }
        set
        {
            xVisibleRange = value;
            RaisePropertyChanged(nameof(XVisibleRange));
        }
    }

    public DoubleRange YVisibleRange
    {
        get { return yVisibleRange; }
        set
        {
            yVisibleRange = value;
            RaisePropertyChanged(nameof(YVisibleRange));
        }
    }

    /// <summary>
    /// Fixed colours for the four chart series, exposed for binding.
    /// </summary>
    public System.Windows.Media.Color Series_Color_1
    {
        get { return System.Windows.Media.Colors.Aquamarine; }
    }

    public System.Windows.Media.Color Series_Color_2
    {
        get { return System.Windows.Media.Colors.LightGreen; }
    }

    public System.Windows.Media.Color Series_Color_3
    {
        get { return System.Windows.Media.Colors.Red; }
    }

    public System.Windows.Media.Color Series_Color_4
    {
        get { return System.Windows.Media.Colors.AntiqueWhite; }
    }

    public IXyDataSeries<double, double> InputResponseSeries
    {
        get { return inputResponseSeries; }
        set
        {
            inputResponseSeries = value;
            RaisePropertyChanged(nameof(InputResponseSeries));
        }
    }

    public IXyDataSeries<double, double> DataSeries1
    {
        get { return dataSeries1; }
        set
        {
            dataSeries1 = value;
            RaisePropertyChanged(nameof(DataSeries1));
        }
    }

    public IXyDataSeries<double, double> PEQResponseSeries
    {
        get { return peqResponseSeries; }
        set
        {
            peqResponseSeries = value;
            RaisePropertyChanged(nameof(PEQResponseSeries));
        }
    }

    public IXyDataSeries<double, double> ResultantResponseSeries
    {
        get { return resultantResponseSeries; }
        set
        {
            resultantResponseSeries = value;
            RaisePropertyChanged(nameof(ResultantResponseSeries));
        }
    }

    private readonly ICommand buttonApply;
    private readonly ICommand buttonOpenRew;
    private readonly ICommand buttonApplyAutoTune;
    private readonly ICommand buttonImportRewEq;
    private readonly ICommand buttonTuneByThird;
    private readonly ICommand buttonClear;
    private readonly ICommand buttonHelp;
    private readonly ICommand buttonTuneByRewEq;
    private readonly ICommand buttonTargetResponse;

    /// <summary>
    /// Channel labels are read from DeviceLink.Context on every get, not cached here.
    /// </summary>
    public string ChannelName0 => DeviceLink.Context.Labels.Mixer_2_Output_Label_1;
    public string ChannelName1 => DeviceLink.Context.Labels.Mixer_2_Output_Label_2;
    public string ChannelName2 => DeviceLink.Context.Labels.Mixer_2_Output_Label_3;
    public string ChannelName3 => DeviceLink.Context.Labels.Mixer_2_Output_Label_4;
    public string ChannelName4 => DeviceLink.Context.Labels.Mixer_2_Output_Label_5;
    public string ChannelName5 => DeviceLink.Context.Labels.Mixer_2_Output_Label_6;
    public string ChannelName6 => DeviceLink.Context.Labels.Mixer_2_Output_Label_7;
    public string ChannelName7 => DeviceLink.Context.Labels.Mixer_2_Output_Label_8;
    /// <summary>
    /// Each ApplyChannelN flag lives in Settings.Default rather than in a field and decides whether
    /// Execute_Apply_Settings copies the tuned bands into output channel N.
    /// </summary>
    public bool ApplyChannel0
    {
        get { return Settings.Default.AutoTuneApplyCh0; }
        set
        {
            Settings.Default.AutoTuneApplyCh0 = value;
            RaisePropertyChanged(nameof(ApplyChannel0));
        }
    }

    public bool ApplyChannel1
    {
        get { return Settings.Default.AutoTuneApplyCh1; }
        set
        {
            Settings.Default.AutoTuneApplyCh1 = value;
            RaisePropertyChanged(nameof(ApplyChannel1));
        }
    }

    public bool ApplyChannel2
    {
        get { return Settings.Default.AutoTuneApplyCh2; }
        set
        {
            Settings.Default.AutoTuneApplyCh2 = value;
            RaisePropertyChanged(nameof(ApplyChannel2));
        }
    }

    public bool ApplyChannel3
    {
        get { return Settings.Default.AutoTuneApplyCh3; }
        set
        {
            Settings.Default.AutoTuneApplyCh3 = value;
            RaisePropertyChanged(nameof(ApplyChannel3));
        }
    }

    public bool ApplyChannel4
    {
        get { return Settings.Default.AutoTuneApplyCh4; }
        set
        {
            Settings.Default.AutoTuneApplyCh4 = value;
            RaisePropertyChanged(nameof(ApplyChannel4));
        }
    }

    public bool ApplyChannel5
    {
        get { return Settings.Default.AutoTuneApplyCh5; }
        set
        {
            Settings.Default.AutoTuneApplyCh5 = value;
            RaisePropertyChanged(nameof(ApplyChannel5));
        }
    }

    public bool ApplyChannel6
    {
        get { return Settings.Default.AutoTuneApplyCh6; }
        set
        {
            Settings.Default.AutoTuneApplyCh6 = value;
            RaisePropertyChanged(nameof(ApplyChannel6));
        }
    }

    public bool ApplyChannel7
    {
        get { return Settings.Default.AutoTuneApplyCh7; }
        set
        {
            Settings.Default.AutoTuneApplyCh7 = value;
            RaisePropertyChanged(nameof(ApplyChannel7));
        }
    }

    #endregion // Properties

    /// <summary>
    /// Field initializers such as FilterBands run before this body, so the 37-slot array already
    /// exists when InitializeBands fills it at the end; XVisibleRange spans 10 Hz to 20 kHz.
    /// </summary>
    public EqualizerViewModel(IUnityContainer container, Device device, IRegionManager regionManager)
    {
        this.device = device;
        // Log-scaled ticks for the frequency axis, matching the logarithmically spaced analysis
        // grid.
        axisTickProvider = new LogTickProvider(false);
        y_AxisLabelProvider = new NumericLabelProvider();
        XVisibleRange = new DoubleRange(10, 20000);
        YVisibleRange = new DoubleRange(-15, 15);
        inputResponseSeries = new XyDataSeries<double, double> {SeriesName = StringTable.Get(913176366)};
        dataSeries1 = new XyDataSeries<double, double> {SeriesName = StringTable.Get(913176404)};
        peqResponseSeries = new XyDataSeries<double, double> {SeriesName = StringTable.Get(913176384)};
        resultantResponseSeries = new XyDataSeries<double, double> {SeriesName = StringTable.Get(913176432)};

        Instance = this;

        buttonApply = new Command(Execute_Bake, true);
        buttonApplyAutoTune = new Command(Execute_Apply_Settings, true);
        buttonOpenRew = new Command(Execute_Rew_Dialog, true);
        buttonImportRewEq = new Command(Execute_Import_REW, true);
        buttonTuneByThird = new Command(Execute_TuneByThird, true);
        buttonClear = new Command(Execute_Clear, true);
        buttonTuneByRewEq = new Command(Execute_Tune_Rew_Eq, true);
        buttonTargetResponse = new Command(Execute_Target_Response, true);
        InitializeBands();
    }


    public ITickProvider AxisTickProvider => axisTickProvider;

    private readonly ITickProvider axisTickProvider;

    private NumericLabelProvider yAxisLabelProvider;

    public NumericLabelProvider y_AxisLabelProvider
    {
        get { return yAxisLabelProvider; }
        set { yAxisLabelProvider = value; }
    }


    /// <summary>
    /// Replaces every band with a fresh FilterConfig at the matching third-octave centre, which
    /// discards gains from import or tuning; ThirdOctaveCentres must hold at least 37 entries.
    /// </summary>
    private void InitializeBands()
    {
        for (var band = 0; band != 37; band++)
            FilterBands[band] = new FilterConfig(SpectrumConstants.ThirdOctaveCentres[band], 0, 4.310344, 0, 8, FilterType.filter_type_parametric);
    }


    /// <summary>
    /// This view model uses only slot 0 of each band's Frequencies, Gains and Bandwidths;
    /// ApplyChannel copies slot 0 into per-channel slots elsewhere.
    /// </summary>
    public FilterConfig[] FilterBands = new FilterConfig[37];

    private void Execute_Target_Response()
    {
        MessageBox.Show(StringTable.Get(913176421));
    }

    /// <summary>
    /// Drops the loaded measurement and resets all bands, so the tune commands refuse to run until
    /// a new measurement is opened; DataSeries1 is not touched.
    /// </summary>
    private void Execute_Clear()
    {
        PEQResponseSeries.Clear();
        ResultantResponseSeries.Clear();
        InputResponseSeries.Clear();
        frequencyAxis = null;
        measuredResponse = null;
        InitializeBands();
    }

    private void Execute_TuneByThird()
    {
        AutoTune_ThirdOctave();
    }

    /// <summary>
    /// Applies a fixed string substitution until no match remains, then returns the token after the
    /// first whole token equal to field in the space-split line. If field occurs only inside a
    /// longer token, the second token is returned instead. The result is empty for an empty line,
    /// when field is absent, or when the third token matches a fixed keyword regardless of case.
    /// For the tokens a, F, b and the field F, the result is b.
    /// </summary>
    public static string ExtractField(string line, string field)
    {
        if (line == string.Empty) return string.Empty;
        var separator = new[] {' '};
        var text = line;
        while (text.Contains(StringTable.Get(913176528))) text = text.Replace(StringTable.Get(913176528), StringTable.Get(913176537));
        if (text.Contains(field))
        {
            var parts = text.Split(separator);
            if (parts.Length > 2 && parts[2].ToLower() == StringTable.Get(913176513)) return string.Empty;
            var index = 0;
            foreach (var part in parts)
            {
                if (part == field)
                    return parts[index + 1];
                index++;
            }

            // Reached when field is part of a token but no whole token equals it.
            return parts[1];
        }

        return string.Empty;
    }

    /// <summary>
    /// Skips empty lines and the first non-empty line. Each remaining line may give a frequency, a
    /// gain and a bandwidth for the current band, and the band index advances only when the
    /// bandwidth parses. The filters alone are then evaluated on the frequency axis and plotted,
    /// widening the chart range if needed.
    /// </summary>
    private void Execute_Import_REW()
    {
        var confirmed = true;
        var dialog = new OpenFileDialog
            {Filter = StringTable.Get(913176567), Title = StringTable.Get(913176119)};
        // A null result, as from a dialog closed without a choice, counts as not confirmed.
        if ((dialog.ShowDialog() ?? false) != confirmed) return;
        try
        {
            var lines = File.ReadAllLines(dialog.FileName);
            int lineNumber = 1, band = 0;
            foreach (var line in lines)
            {
                // Stops once all 37 bands are filled and ignores any further lines.
                if (band == FilterBands.Length) break;
                if (line == string.Empty) continue;
                // lineNumber counts only non-empty lines, so the first non-empty line is skipped
                // as a header.
                if (lineNumber++ == 1) continue;

                double parsed;
                var value = ExtractField(line, StringTable.Get(913176097));
                if (value != string.Empty && double.TryParse(value, out parsed))
                {
                    // The frequency is written even when the rest of the line is missing; a later
                    // line then overwrites it, because band has not advanced.
                    FilterBands[band].Order = band;
                    FilterBands[band].Frequencies[0] = parsed;
                }

                value = ExtractField(line, StringTable.Get(913176150));
                // A line without a gain field leaves band where it is.
                if (value == string.Empty) continue;
                if (double.TryParse(value, out parsed))
                    FilterBands[band].Gains[0] = parsed;

                value = ExtractField(line, StringTable.Get(913176157));
                if (value != string.Empty && double.TryParse(value, out parsed))
                    FilterBands[band++].Bandwidths[0] = parsed;
            }

            PEQResponseSeries.Clear();

            // Without a loaded measurement, a log grid is built from 20 Hz in 1% steps up to 20
            // kHz; 20·1.01^694 ≈ 19960 is the last point, which gives about 695 frequencies.
            if (frequencyAxis == null)
            {
                var grid = new List<double>();

                double frequency = 20;
                do
                {
                    grid.Add(frequency);
                    frequency *= 1.010;
                } while (frequency <= 20000);

                frequencyAxis = grid.ToArray();
            }

            // Resizes response and the delay arrays to the axis before ResetFilterResponse writes
            // into them.
            PrepareZTerms(ref frequencyAxis);

            // Starting from unity gain, the plotted curve is the filters alone.
            ResetFilterResponse();
            PlotResponse(PEQResponseSeries, ref response, ref frequencyAxis);

            // Only widens the range: each limit takes the wider of itself and the curve's extreme,
            // then the setters clamp it.
            ChartMax = ChartMax > (double) PEQResponseSeries.YMax ? ChartMax : (double) PEQResponseSeries.YMax;
            ChartMin = ChartMin < (double) PEQResponseSeries.YMin ? ChartMin : (double) PEQResponseSeries.YMin;
        }
        catch (Exception ex)
        {
            // Logs the exception to the console and rethrows it, so the caller still sees the
            // failure.
            Console.WriteLine(ex);
            throw;
        }
    }

    /// <summary>
    /// Plots the measurement plus the current bands without changing any band; it needs a
    /// measurement loaded by Execute_Rew_Dialog.
    /// </summary>
    private void Execute_Tune_Rew_Eq()
    {
        if (measuredResponse == null || frequencyAxis == null)
        {
            MessageBox.Show(StringTable.Get(913176133));
            return;
        }

        // Must come before ComputeFilterResponse, which fills response and reads measuredResponse
        // up to response's length.
        PrepareZTerms(ref frequencyAxis);
        ComputeFilterResponse(ref measuredResponse);
        PlotResponse(ResultantResponseSeries, ref response, ref frequencyAxis);

        ChartMax = ChartMax < (double) ResultantResponseSeries.YMax ? (double) ResultantResponseSeries.YMax : ChartMax;
        ChartMin = ChartMin > (double) ResultantResponseSeries.YMin ? (double) ResultantResponseSeries.YMin : ChartMin;
    }

    /// <summary>
    /// The file extension picks a comma or a space separator, each accepted line gives a frequency
    /// and a level, and the levels are shifted so their midpoint sits at 0 dB before they are shown
    /// in InputResponseSeries. frequencyAxis and measuredResponse are replaced only after every
    /// line has parsed, so a rejected file leaves the previous measurement in place.
    /// </summary>
    private void Execute_Rew_Dialog()
    {
        var confirmed = true;
        var dialog = new OpenFileDialog
            {Filter = StringTable.Get(913176567), Title = StringTable.Get(913176211)};
        if ((dialog.ShowDialog() ?? false) != confirmed) return;
        try
        {
            var lines = File.ReadAllLines(dialog.FileName);
            var separator = new[] {' '};
            if (dialog.FileName.EndsWith(StringTable.Get(913176203)))
                separator = new[] {','};
            else if (dialog.FileName.EndsWith(StringTable.Get(913176254)))
                separator = new[] {' '};
            else
            {
                MessageBox.Show(StringTable.Get(913176229) + dialog.FileName + StringTable.Get(913176258));
                return;
            }

            var frequencies = new List<double>();
            var levels = new List<double>();

            var maximum = -100.0;
            var minimum = 100.0;
            foreach (var line in lines)
            {
                // Lines with a fixed prefix are skipped; a line containing a fixed marker is also
                // skipped and switches every following line to tab separation.
                if (line.StartsWith(StringTable.Get(913172105))) continue;
                if (line.Contains(StringTable.Get(913176308)))
                {
                    separator = new[] {'\t'};
                    continue;
                }

                var parts = line.Split(separator);
                // Only lines that split into two or three fields count as data; other lines are
                // ignored rather than rejected.
                if (parts.Length != 3 && parts.Length != 2) continue;
                double value;
                // A data line whose first two fields are not numbers aborts the whole load.
                if (!double.TryParse(parts[0], out value))
                {
                    MessageBox.Show(StringTable.Get(913176315));
                    return;
                }

                frequencies.Add(value);
                if (!double.TryParse(parts[1], out value))
                {
                    MessageBox.Show(StringTable.Get(913176315));
                    return;
                }

                levels.Add(value);
            }

            var measuredFrequencies = frequencies.ToArray();
            var measuredLevels = levels.ToArray();
            // Above 1000 points, the measurement is resampled onto the same 1% log grid used by
            // the import; one cursor is carried through Interpolate across the ascending grid
            // frequencies.
            if (measuredFrequencies.Length > 1000)
            {
                var grid = new List<double>();
                double frequency = 20;
                do
                {
                    grid.Add(frequency);
                    frequency *= 1.010;
                } while (frequency <= 20000);

                frequencyAxis = grid.ToArray();
                var count = frequencyAxis.Length;
                measuredResponse = new double[count];
                var cursor = 0;
                for (var index = 0; index != count; index++)
                    measuredResponse[index] = FilterMath.Interpolate(ref cursor, frequencyAxis[index], ref measuredFrequencies, ref measuredLevels);
            }
            else
            {
                // Smaller files are used as they stand, so the axis is the file's own frequencies
                // in file order.
                measuredResponse = new double[measuredFrequencies.Length];
                frequencyAxis = new double[measuredFrequencies.Length];
                measuredFrequencies.CopyTo(frequencyAxis, 0);
                measuredLevels.CopyTo(measuredResponse, 0);
            }

            // maximum and minimum start at -100 and 100, so levels lying entirely above 100 or
            // entirely below -100 leave one of them at its seed.
            for (var index = 0; index != measuredResponse.Length; index++)
            {
                maximum = measuredResponse[index] > maximum ? measuredResponse[index] : maximum;
                minimum = measuredResponse[index] < minimum ? measuredResponse[index] : minimum;
            }

            var range = maximum - minimum;
            // Subtracts the midpoint of maximum and minimum: levels from 60 to 90 give a range of
            // 30 and an offset of 75, so they become -15 to 15.
            for (var index = 0; index != measuredResponse.Length; index++) measuredResponse[index] -= maximum - range / 2.0;
            InputResponseSeries.Clear();
            // Unsorted data is allowed because the unresampled axis keeps the file's order.
            InputResponseSeries.AcceptsUnsortedData = true;

            InputResponseSeries.Append(frequencyAxis, measuredResponse);
            // Sets the limits rather than widening them; levels from -15 to 15 give ChartMax 15
            // and ChartMin -15 after clamping.
            ChartMax = (double) InputResponseSeries.YMax;
            ChartMin = (double) InputResponseSeries.YMin;
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            throw;
        }
    }

    /// <summary>
    /// Tunes the bands against a copy of the measurement, then plots the measurement plus the
    /// filters and after that the filters alone. Both plots read the shared response array, so each
    /// plot must directly follow the computation that fills it.
    /// </summary>
    private void AutoTune_ThirdOctave()
    {
        if (frequencyAxis == null || measuredResponse == null)
        {
            MessageBox.Show(StringTable.Get(913176297));
            return;
        }

        var target = new double[frequencyAxis.Length];
        PrepareZTerms(ref frequencyAxis);
        measuredResponse.CopyTo(target, 0);
        OptimizeBands(ref frequencyAxis, ref target);
        ComputeFilterResponse(ref target);
        PlotResponse(ResultantResponseSeries, ref response, ref frequencyAxis);
        ResetFilterResponse();
        PlotResponse(PEQResponseSeries, ref response, ref frequencyAxis);
    }

    /// <summary>
    /// Converts each complex value to dB as 20·log10 of its magnitude, then replaces the series
    /// contents. A magnitude of 2 gives about 6.02 dB, 1 gives 0 dB and 0 gives negative infinity.
    /// values and frequencies should have the same length.
    /// </summary>
    public void PlotResponse(IXyDataSeries<double, double> series, ref Complex[] values, ref double[] frequencies)
    {
        var levels = new double[values.Length];
        for (var index = 0; index != values.Length; index++)
            levels[index] = 20.0 * Math.Log10(values[index].Magnitude);
        series.Clear();
        series.Append(frequencies, levels);
    }

    /// <summary>
    /// Resets the bands, then runs 200 passes. Each pass computes target plus filters in dB once,
    /// then nudges every band's gain by 0.1 against the level interpolated at its centre: up when
    /// the level is below -0.1 dB, down when it is above +0.1 dB. A gain can therefore move at most
    /// 20 dB from its starting value, and a level within ±0.1 dB leaves its band alone.
    /// PrepareZTerms must have been run on frequencies first.
    /// </summary>
    public void OptimizeBands(ref double[] frequencies, ref double[] target)
    {
        int band, index;

        double deviation;
        var levels = new double[frequencies.Length];
        InitializeBands();
        for (var iteration = 0; iteration != 200; iteration++)
        {
            ComputeFilterResponse(ref target);
            for (index = 0; index != frequencies.Length; index++)
                levels[index] = 20.0 * Math.Log10(response[index].Magnitude);
            // The cursor restarts in each pass and is shared by that pass's 37 Interpolate calls.
            var cursor = 0;
            for (band = 0; band != 37; band++)
            {
                deviation = FilterMath.Interpolate(ref cursor, SpectrumConstants.ThirdOctaveCentres[band], ref frequencies, ref levels);
                if (deviation > .1) FilterBands[band].Gains[0] -= .1;
                else if (deviation < -.1) FilterBands[band].Gains[0] += .1;
            }
        }
    }

    /// <summary>
    /// Converts each dB level to a real linear magnitude (6 dB gives about 2.0, -20 dB gives 0.1),
    /// then lets each band's peaking filter act on response in turn through the delay terms. The
    /// loop runs over response.Length, so levels must be at least that long.
    /// </summary>
    public void ComputeFilterResponse(ref double[] levels)
    {
        for (var index = 0; index != response.Length; index++)
        {
            var magnitude = Math.Pow(10, levels[index] / 20.0);
            response[index] = new Complex(magnitude, 0);
        }

        foreach (var filter in FilterBands) FilterMath.ApplyPeakingFilter(filter.Frequencies[0], filter.Gains[0], filter.Bandwidths[0], ref response, ref delay1, ref delay2);
    }

    /// <summary>
    /// Like ComputeFilterResponse, but it starts from unity magnitude (0 dB), so the result is the
    /// filters' own response.
    /// </summary>
    public void ResetFilterResponse()
    {
        for (var index = 0; index != response.Length; index++)
            response[index] = new Complex(1, 0);
        foreach (var filter in FilterBands) FilterMath.ApplyPeakingFilter(filter.Frequencies[0], filter.Gains[0], filter.Bandwidths[0], ref response, ref delay1, ref delay2);
    }

    /// <summary>
    /// Allocates response and both delay arrays at the axis length, discarding any previous
    /// response, and fills delay1 with z^-1 and delay2 with z^-2, where z = e^(j·2πf/96000). For f
    /// = 24000, ω = π/2, so z = j, delay1 = -j and delay2 = -1.
    /// </summary>
    public void PrepareZTerms(ref double[] frequencies)
    {
        response = new Complex[frequencies.Length];
        delay1 = new Complex[frequencies.Length];
        delay2 = new Complex[frequencies.Length];
        for (var index = 0; index != frequencies.Length; index++)
        {
            var exponent = new Complex(0, 6.283185307179586 * frequencies[index] / 96000);
            var z = Complex.Pow(Math.E, exponent);
            delay1[index] = 1 / z;
            delay2[index] = delay1[index] * delay1[index];
        }
    }

    /// <summary>
    /// Copies slot 0 of one tuned band into the given channel slot of the matching band in
    /// EqualizerViewModel3.Bands; callers pass channels 0 to 7.
    /// </summary>
    private void ApplyChannel(int band, int channel)
    {
        EqualizerViewModel3.Bands[band].Gains[channel] = FilterBands[band].Gains[0];
        EqualizerViewModel3.Bands[band].Frequencies[channel] = FilterBands[band].Frequencies[0];
        EqualizerViewModel3.Bands[band].Bandwidths[channel] = FilterBands[band].Bandwidths[0];
    }

    /// <summary>
    /// For each band, copies the tuned values into every channel whose flag is set, then refreshes
    /// that band; EqualizerViewModel2.UpdateAllBands runs once per band, 37 times in all. The
    /// device is written once after all bands, and the window opened by Execute_Bake is then closed
    /// if one exists.
    /// </summary>
    private void Execute_Apply_Settings()
    {
        for (var band = 0; band != 37; band++)
        {
            if (ApplyChannel0) { ApplyChannel(band, 0); }
            if (ApplyChannel1) { ApplyChannel(band, 1); }
            if (ApplyChannel2) { ApplyChannel(band, 2); }
            if (ApplyChannel3) { ApplyChannel(band, 3); }
            if (ApplyChannel4) { ApplyChannel(band, 4); }
            if (ApplyChannel5) { ApplyChannel(band, 5); }
            if (ApplyChannel6) { ApplyChannel(band, 6); }
            if (ApplyChannel7) { ApplyChannel(band, 7); }


            EqualizerViewModel3.Refresh(band, false);
            EqualizerViewModel2.UpdateAllBands();
        }

        device.Dsp.WriteEqualizer();
        aboutWindow?.Close();
    }

    /// <summary>
    /// Opens an AboutWindow modally with this view model; ShowDialog blocks until it closes, and
    /// the window is kept so Execute_Apply_Settings can close it.
    /// </summary>
    private void Execute_Bake()
    {
        aboutWindow = new AboutWindow(this);
        aboutWindow.ShowDialog();
    }

    /// <summary>
    /// The setter raises change for GridLength_show_yvalues so that the bound column width updates.
    /// </summary>
    public bool Show_YVals
    {
        get { return Settings.Default.ShowPlotLegend; }
        set
        {
            Settings.Default.ShowPlotLegend = value;
            RaisePropertyChanged(nameof(GridLength_show_yvalues));
        }
    }

    /// <summary>
    /// Column width is 175 when the legend is shown and 0 to collapse it.
    /// </summary>
    public GridLength GridLength_show_yvalues
    {
        get
        {
            return Settings.Default.ShowPlotLegend ? new GridLength(175) : new GridLength(0);
        }
    }

    private Device device;
    private AboutWindow aboutWindow;
    /// <summary>
    /// Set together by Execute_Rew_Dialog and cleared together by Execute_Clear; the band import
    /// can also create frequencyAxis on its own.
    /// </summary>
    private double[] frequencyAxis;
    private double[] measuredResponse;
    /// <summary>
    /// Shared working arrays sized by PrepareZTerms to the axis length; each compute overwrites
    /// response, and PlotResponse reads it.
    /// </summary>
    private Complex[] response, delay1, delay2;
}
