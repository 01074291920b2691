/*
 * Computes the frequency response of eight output channels and publishes it as gain and phase
 * chart series, along with the plot options that shape those curves. Each channel has a row of
 * complex response values in _plotComplex. ApplyBandFilters resets that row to unity, passes it
 * with the channel index to the biquad calculator for the equalizer bands and tone filters, and
 * then multiplies in the crossover responses. UpdateSeriesData converts the row to decibels and
 * degrees, and AssignToChannel refills that channel's pair of series. All response and series
 * state is static and shared by every instance, so UpdateBand needs the constructor to have
 * created those arrays first.
 */
using System;
using System.Windows.Input;
using Apex.MVVM;
using System.Diagnostics;
using K2.Properties;
using SciChart.Charting.Model.DataSeries;
using System.Numerics;
using App.Views;

/// <summary>
/// Instance members are bindings over static state; the gain and phase series are indexed 0 to 7 by
/// channel and exposed one per property.
/// </summary>
public sealed class EqualizerViewModel2 : ObservableBase
{
    /// <summary>
    /// Built once in the constructor and never replaced.
    /// </summary>
    private readonly ICommand _plotHelpCommand;

    /// <summary>
    /// One gain series per channel; because this is static, each new instance replaces the series
    /// that every instance binds to.
    /// </summary>
    private static IXyDataSeries<double, double>[] _gainDataSeries = new IXyDataSeries<double, double>[8];

	/// <summary>
	/// Phase counterpart, same indexing; AssignToChannel leaves it empty when told not to include
	/// phase.
	/// </summary>
	private static IXyDataSeries<double, double>[] _phaseDataSeries = new IXyDataSeries<double, double>[8];

	/// <summary>
	/// Low shelf, parametric and high shelf configs at indices 0, 1 and 2; ApplyBandFilters reloads
	/// the plotted channel's slot from the tone control settings before applying them.
	/// </summary>
	private static FilterConfig[] _toneFilters = new FilterConfig[3];

	/// <summary>
	/// Per-channel busy flags; only ProcessBand0 sets one (index 0) and reads another (index 1).
	/// </summary>
	private static bool[] _isBusy = new bool[8];

	/// <summary>
	/// Counts how many times ProcessBand0 finished while channel 1 was flagged busy.
	/// </summary>
	private static int _resumeUpdateFlag = 0;

	/// <summary>
	/// Scratch gain buffer in dB, one value per frequency point, reused by UpdateSeriesData for
	/// every channel in turn.
	/// </summary>
	private static double[] _mag_gain = new double[SpectrumConstants.DefaultFftLength];
    /// <summary>
    /// Scratch phase buffer in degrees, reused the same way.
    /// </summary>
    private static double[] _mag_phase = new double[SpectrumConstants.DefaultFftLength];
    /// <summary>
    /// First index is the channel 0 to 7, second the frequency point; a value of 1+0j means unity
    /// gain and zero phase at that point.
    /// </summary>
    private static Complex[,] _plotComplex;

    /// <summary>
    /// Its Topmost flag follows Plot_Topmost.
    /// </summary>
    private IMainWindow _mainWindow;

    public ICommand Button_Plot_Help
    {
        get { return _plotHelpCommand; }
    }

	// AXIS LABEL PROVIDER
	private NumericLabelProvider _y_AxisLabelProvider;

    // Axis tick providers
    private readonly SciChart.Charting.Numerics.TickProviders.ITickProvider _axisTickProvider;
    /// <summary>
    /// Used for the phase axis, while _axisTickProvider serves the frequency axis.
    /// </summary>
    private readonly SciChart.Charting.Numerics.TickProviders.ITickProvider _phaseAxisTickProvider;

    public SciChart.Charting.Numerics.TickProviders.ITickProvider AxisTickProvider
    {
        get { return _axisTickProvider; }
    }

    public SciChart.Charting.Numerics.TickProviders.ITickProvider PhaseAxisTickProvider
    {
        get { return _phaseAxisTickProvider; }
    }
    public NumericLabelProvider y_AxisLabelProvider
    {
        get
        {
            return _y_AxisLabelProvider;
        }

        set
        {
            _y_AxisLabelProvider = value;
        }
    }

    /// <summary>
    /// Because every response and series field is static, each construction resets the plot state
    /// shared by all instances before computing the first curves.
    /// </summary>
    public EqualizerViewModel2(IMainWindow mainWindow)
    {
        _mainWindow = mainWindow;
        // Any exception from launching the help page is shown in a message box instead of leaving
        // the command.
        _plotHelpCommand = new Command(() =>
        {
            try
            {
                Process.Start(new ProcessStartInfo { FileName = Constant.wikiPlotPage });
            }
            catch (Exception e )
            {
                System.Windows.MessageBox.Show(e.Message);
            }
            
        }, true);

		// Starting tone configs; ApplyBandFilters overwrites frequency, bandwidth, gain and type
		// for a channel before using them.
		_toneFilters[0] = new FilterConfig(100.0, 0.0, 1.0, 0, 8, FilterType.filter_type_low_shelf);
		_toneFilters[1] = new FilterConfig(1000.0, 0.0, 1.0, 1, 8, FilterType.filter_type_parametric);
		_toneFilters[2] = new FilterConfig(5000.0, 0.0, 1.0, 2, 8, FilterType.filter_type_high_shelf);

        _axisTickProvider = new LogTickProvider(true);
        _phaseAxisTickProvider = new AngularTickProvider();
        y_AxisLabelProvider = new NumericLabelProvider();

        //Measurement Xaxis

        int f, k, j;

        // Seed X values and flat curves that only fill the series until UpdateAllBands reloads
        // them against FilterCalculator.FrequencyPoints.
        double[] X_axis = new double[SpectrumConstants.DefaultFftLength];
        double[] _Y_Gain_axis = new double[SpectrumConstants.DefaultFftLength];
        double[] _Y_phase_axis = new double[SpectrumConstants.DefaultFftLength];

        // initialize the plot setups
        for (j = 0; j != SpectrumConstants.DefaultFftLength; j++)
        {
            // The exponent runs from 0 to 3.30103, about log10 of 2000, so consecutive points
            // differ by a constant ratio; the midpoint j = (N-1)/2 gives 10 * 10^1.650515, about
            // 447 Hz, the geometric mean of 10 and 20000.
            X_axis[j] = 10.0 * Math.Pow(10.0, j * 3.30103 / (SpectrumConstants.DefaultFftLength - 1));   // evenly spaced logarithmic frequency between 10 Hz and 20kHz
            _Y_Gain_axis[j] = 0.0;                                             // gain, dB
            _Y_phase_axis[j] = 0.0;                                            // phase, deg
        }
        //Mesurement series loop
        for (f = 0; f != 8; f++)
        {
            // Every channel gets fresh gain and phase series holding the same flat seed data.
            _gainDataSeries[f]= new XyDataSeries<double, double >();
            _gainDataSeries[f].Append(X_axis, _Y_Gain_axis);

            _phaseDataSeries[f] = new XyDataSeries<double, double>();
            _phaseDataSeries[f].Append(X_axis, _Y_phase_axis);
        }

        //Set Series Name Based on Settings
        UpdateSeriesNames();

        //Plot flattener
        _plotComplex = new Complex[8, SpectrumConstants.DefaultFftLength];
        // Every point starts at unity, so a channel with no filter applied plots as 0 dB and 0
        // degrees.
        for (k = 0; k != SpectrumConstants.DefaultFftLength; k++)
        {
            for (j = 0; j != 8; j++)
            {
                _plotComplex[j, k] = new Complex(1.0, 0.0);   // complex audio band response
            }
        }

        // Needs the series and _plotComplex created above; if EqCurves is null it returns early
        // and the flat seed curves remain.
        UpdateAllBands();
    }

    /// <summary>
    /// Collapsed removes the legend from layout entirely, matching the zero width Legend_Grid_Width
    /// returns in the same case.
    /// </summary>
    public System.Windows.Visibility Legend_IsVisible
    {
        get
        {
            return (Include_Legend) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Notification names are Constant.GainPlot followed by the suffixes 1 through 8.
    /// </summary>
    public void NotifyChannelProperties(   )
    {
        for (int Index = 1; Index != 9; Index++)
        {
            RaisePropertyChanged(Constant.GainPlot + Index.ToString());
        }
    }

    /// <summary>
    /// Raises the gain and phase plot notifications for indices 0 to 7 from format strings, then
    /// recomputes every channel.
    /// </summary>
    public void NotifyPlotProperties()
    {
        for (int FilterIndex = 0; FilterIndex != 8; FilterIndex++)
        {
            RaisePropertyChanged(string.Format(Constant.GainPlotMethod, FilterIndex));
            RaisePropertyChanged(string.Format(Constant.PhasePlot, FilterIndex));
        }

        UpdateAllBands();
    }

    /// <summary>
    /// Longest channel name times 8 plus 70 for the fixed controls; names of at most 12 characters
    /// give 12 * 8 + 70 = 166, and all-empty names give 70.
    /// </summary>
    private double GetLegend_Width()
    {
        double MaxKeySize = 0.0;
        for (int ch = 0; ch != 8; ch++)
        {
            int size = DeviceLink.Context.BPeqAssignments.ChannelName[ch].Length*8;
            // Keeps the running maximum across the eight names.
            MaxKeySize = (MaxKeySize < size )? size : MaxKeySize;
        }
        return MaxKeySize + 70.0;   //Include fixed width checkbox & color options
    }

    public System.Windows.GridLength Legend_Grid_Width
    {
        get
        {
            // Zero width when the legend is excluded, so its grid column takes no space.
            return (Include_Legend) ? new System.Windows.GridLength(GetLegend_Width()) : new System.Windows.GridLength(0);
        }
    }

    public System.Windows.GridLength Label_Width
    {
        get
        {
            return new System.Windows.GridLength(GetLabel_Width());
        }
    }

    /// <summary>
    /// Longest channel name in characters with no scaling or padding, unlike GetLegend_Width; a
    /// 12-character longest name gives 12.
    /// </summary>
    private double GetLabel_Width()
    {
        double LabelWidth = 0.0;
        for (int ch = 0; ch != 8; ch++)
        {
            int size = DeviceLink.Context.BPeqAssignments.ChannelName[ch].Length;
            LabelWidth = (LabelWidth < size) ? size : LabelWidth;
        }
        return LabelWidth;
    }

    /// <summary>
    /// Visibility, legend width, plot margin and label width all derive from this setting, so each
    /// is notified after storing it.
    /// </summary>
    public bool Include_Legend

    {
        get { return Settings.Default.Include_Legend; }
        set
        {
            Settings.Default.Include_Legend = value;
            RaisePropertyChanged(Constant.Legend_IsVisible);
            RaisePropertyChanged(Constant.LegendWidth);
            RaisePropertyChanged(Constant.PlotMargin);
            RaisePropertyChanged(Constant.LabelWidth);
        }
    }
    /// <summary>
    /// Single_Band_Checkbox_IsEnabled reads this same setting, hence its notification; curves are
    /// recomputed because ApplyBandFilters skips every equalizer band when it is false.
    /// </summary>
    public bool Include_Equalizer
    {
        get { return Settings.Default.Include_Equalizer; }
        set
        {
            Settings.Default.Include_Equalizer = value;
            RaisePropertyChanged(Constant.IncludeEqualizer);
            RaisePropertyChanged(Constant.IncludeSingleBandEnabled);
            UpdateAllBands();
        }
    }

    public bool  Single_Band_Checkbox_IsEnabled
    {
        get { return Settings.Default.Include_Equalizer;  }
    }

    /// <summary>
    /// When true, ApplyBandFilters applies only the band currently selected in the editor instead
    /// of the full set.
    /// </summary>
    public bool Include_Singled_Band
    {
        get { return Settings.Default.Include_Single_Band; }
        set
        {
            Settings.Default.Include_Single_Band  = value;
            RaisePropertyChanged(Constant.IncludeSingleBand);
            UpdateAllBands();
        }
    }

    /// <summary>
    /// Even-numbered gain flags read their setting directly.
    /// </summary>
    public bool Gain_Plot_Enabled_0
    {
        get { return Settings.Default.Gain_Plot_Enabled_0; }
        set
        {
            Settings.Default.Gain_Plot_Enabled_0  = value;
            RaisePropertyChanged(Constant.GainPlot0);
        }
    }
    /// <summary>
    /// Reports false while CheckBridgeCh0 is set, but the setter still stores the value, so
    /// clearing the bridge flag restores the stored choice; channels 3, 5 and 7 follow this rule
    /// with CheckBridgeCh1, Ch2 and Ch3.
    /// </summary>
    public bool Gain_Plot_Enabled_1
    {
        get { return (!DeviceLink.Context.SystemSettings.CheckBridgeCh0) && Settings.Default.Gain_Plot_Enabled_1; }
        set
        {
            Settings.Default.Gain_Plot_Enabled_1 = value;
            RaisePropertyChanged(Constant.GainPlot1);
        }
    }
    public bool Gain_Plot_Enabled_2
    {
        get { return Settings.Default.Gain_Plot_Enabled_2; }
        set
        {
            Settings.Default.Gain_Plot_Enabled_2 = value;
            RaisePropertyChanged(Constant.GainPlot2);
        }
    }

    public bool Gain_Plot_Enabled_3
    {
        get { return (!DeviceLink.Context.SystemSettings.CheckBridgeCh1) && Settings.Default.Gain_Plot_Enabled_3; }
        set
        {
            Settings.Default.Gain_Plot_Enabled_3 = value;
            RaisePropertyChanged(Constant.GainPlot3);
        }
    }
    public bool Gain_Plot_Enabled_4
    {
        get { return Settings.Default.Gain_Plot_Enabled_4; }
        set
        {
            Settings.Default.Gain_Plot_Enabled_4 = value;
            RaisePropertyChanged(Constant.GainPlot4);
        }
    }
    public bool Gain_Plot_Enabled_5
    {
        get { return (!DeviceLink.Context.SystemSettings.CheckBridgeCh2) && Settings.Default.Gain_Plot_Enabled_5; }
        set
        {
            Settings.Default.Gain_Plot_Enabled_5 = value;
            RaisePropertyChanged(Constant.GainPlot5);
        }
    }
    public bool Gain_Plot_Enabled_6
    {
        get { return Settings.Default.Gain_Plot_Enabled_6; }
        set
        {
            Settings.Default.Gain_Plot_Enabled_6 = value;
            RaisePropertyChanged(Constant.GainPlot6);
        }
    }
    public bool Gain_Plot_Enabled_7
    {
        get { return (!DeviceLink.Context.SystemSettings.CheckBridgeCh3) && Settings.Default.Gain_Plot_Enabled_7; }
        set
        {
            Settings.Default.Gain_Plot_Enabled_7 = value;
            RaisePropertyChanged(Constant.GainPlot7);
        }
    }

    /// <summary>
    /// Phase flags follow the gain flags: even indices read the setting, odd indices are also gated
    /// by the matching bridge check.
    /// </summary>
    public bool Phase_Plot_Enabled_0
    {
        get { return Settings.Default.Phase_Plot_Enabled_0; }
        set
        {
            Settings.Default.Phase_Plot_Enabled_0 = value;
            RaisePropertyChanged(Constant.PhasePlot0);
        }
    }
    public bool Phase_Plot_Enabled_1
    {
        get { return (!DeviceLink.Context.SystemSettings.CheckBridgeCh0) && Settings.Default.Phase_Plot_Enabled_1; }
        set
        {
            Settings.Default.Phase_Plot_Enabled_1 = value;
            RaisePropertyChanged(Constant.PhasePlot1);
        }
    }
    public bool Phase_Plot_Enabled_2
    {
        get { return  Settings.Default.Phase_Plot_Enabled_2; }
        set
        {
            Settings.Default.Phase_Plot_Enabled_2 = value;
            RaisePropertyChanged(Constant.PhasePlot2);
        }
    }

    public bool Phase_Plot_Enabled_3
    {
        get { return (!DeviceLink.Context.SystemSettings.CheckBridgeCh1) && Settings.Default.Phase_Plot_Enabled_3; }
        set
        {
            Settings.Default.Phase_Plot_Enabled_3 = value;
            RaisePropertyChanged(Constant.PhasePlot3);
        }
    }
    public bool Phase_Plot_Enabled_4
    {
        get { return Settings.Default.Phase_Plot_Enabled_4; }
        set
        {
            Settings.Default.Phase_Plot_Enabled_4 = value;
            RaisePropertyChanged(Constant.PhasePlot4);
        }
    }
    public bool Phase_Plot_Enabled_5
    {
        get { return (!DeviceLink.Context.SystemSettings.CheckBridgeCh2) && Settings.Default.Phase_Plot_Enabled_5; }
        set
        {
            Settings.Default.Phase_Plot_Enabled_5 = value;
            RaisePropertyChanged(Constant.PhasePlot5);
        }
    }
    public bool Phase_Plot_Enabled_6
    {
        get { return Settings.Default.Phase_Plot_Enabled_6; }
        set
        {
            Settings.Default.Phase_Plot_Enabled_6 = value;
            RaisePropertyChanged(Constant.PhasePlot6);
        }
    }
    public bool Phase_Plot_Enabled_7
    {
        get { return (!DeviceLink.Context.SystemSettings.CheckBridgeCh3) && Settings.Default.Phase_Plot_Enabled_7; }
        set
        {
            Settings.Default.Phase_Plot_Enabled_7 = value;
            RaisePropertyChanged(Constant.PhasePlot7);
        }
    }
    /// <summary>
    /// Read-only; false while CheckBridgeCh3 is set, otherwise it follows Include_Phase rather than
    /// a per-channel setting.
    /// </summary>
    public bool Phase_Plot_Enabled_8
    {
        get { return (!DeviceLink.Context.SystemSettings.CheckBridgeCh3) && Settings.Default.Include_Phase; }
    }

    /// <summary>
    /// NotifyPlotProperties already calls UpdateAllBands, so bands are recomputed before the
    /// IncludePhase notification and again after it; a recompute is needed because UpdateSeriesData
    /// writes 0 degrees everywhere while phase is off.
    /// </summary>
    public bool Include_Phase
    {
        get { return Settings.Default.Include_Phase; }
        set
        {
            Settings.Default.Include_Phase = value;
            NotifyPlotProperties();
            RaisePropertyChanged(Constant.IncludePhase);
            UpdateAllBands();
        }
    }

    /// <summary>
    /// Crossover responses enter the curves only inside ApplyBandFilters, so the setter recomputes.
    /// </summary>
    public bool Include_Crossovers
    {
        get { return Settings.Default.Include_Crossovers; }
        set
        {
            Settings.Default.Include_Crossovers = value;
            RaisePropertyChanged(Constant.IncludeCrossovers );
            UpdateAllBands();
        }
    }
    
    /// <summary>
    /// Applied to the main window immediately as well as stored.
    /// </summary>
    public bool Plot_Topmost
    {
        get { return Settings.Default.Plot_Topmost; }
        set
        {
            Settings.Default.Plot_Topmost  = value;
            RaisePropertyChanged(Constant.PlotTopmost);
            _mainWindow.Topmost = value;
        }
    }

   /// <summary>
   /// ApplyBandFilters uses the tone filters only while this is on, so the setter recomputes.
   /// </summary>
   public bool Include_Tone_Controls
    {
        get { return Settings.Default.Include_Tone; }
        set
        {
            Settings.Default.Include_Tone = value;
            RaisePropertyChanged(Constant.IncludeTone);
            UpdateAllBands();
        }
    }
    
    /// <summary>
    /// Every channel is recomputed against the one band index selected in the editor; that index
    /// only matters in single band mode.
    /// </summary>
    public static void UpdateAllBands()
    {
        for (int c = 0; (c != 8); c++)
            UpdateBand(c, DeviceLink.Context.EquEditor.Band);
    }

    /// <summary>
    /// Leaves the series untouched while EqCurves is null; otherwise ApplyBandFilters must rebuild
    /// the row before UpdateSeriesData reads it.
    /// </summary>
    public static void UpdateBand(int Ch, int Band)
    {
        if ((DeviceLink.Context.EqCurves == null))
            return;

        
        ApplyBandFilters(Ch, Band);
        UpdateSeriesData(Ch, true);
    }
    
    /// <summary>
    /// Writes 1 to every point of one channel's row so nothing from an earlier pass remains before
    /// new filters are applied.
    /// </summary>
    private static void ResetPlotComplexChannel(int c)
    { 
        for (int i = 0; (i != SpectrumConstants.DefaultFftLength); i++)
            _plotComplex[c, i] = 1;
    }

    /// <summary>
    /// Applies channel 0's parametric bands with nonzero gain across the 37 bands, without
    /// resetting the row first and without tone or crossover stages; unlike ApplyBandFilters it
    /// skips non-parametric types.
    /// </summary>
    public static void ProcessBand0()
    {
        _isBusy[0] = true;
        BiquadCoefficientCalculator fs = new BiquadCoefficientCalculator();
        for (int i = 0; (i != 37);i++ )
        {
            if ((EqualizerViewModel3.Bands[i].FilterTypes[0] == FilterType.filter_type_parametric)
                && (EqualizerViewModel3.Bands[i].Gains[0] != 0.0))
                fs.ComputeCoefficients(ref EqualizerViewModel3.Bands[i], 0, ref _plotComplex);
        }
        _isBusy[0] = false;
        // If channel 1 is flagged busy when this finishes, the resume counter goes up by one.
        if (_isBusy[1])
            _resumeUpdateFlag += 1;
    }

    /// <summary>
    /// Rebuilds one channel's row in a fixed order: unity reset, equalizer bands, tone filters,
    /// crossovers; each stage has its own setting, so with all three off the row stays at unity and
    /// plots flat.
    /// </summary>
    public static void ApplyBandFilters(int Ch, int focusBand)
    {
        ResetPlotComplexChannel(Ch);

        if (Settings.Default.Include_Equalizer)
        {
            //Single Band
            if (Settings.Default.Include_Single_Band)
            {
				// Only the focus band is applied, whatever its type or gain.
				new BiquadCoefficientCalculator().ComputeCoefficients(ref EqualizerViewModel3.Bands[focusBand], Ch, ref _plotComplex); // magnitude and phase response of the filter
            }
            //Complete Control
            else  //Plot All except zero gain filters
            {
                for (int i = 0; (i != 37); i++)
                {
                    
                    // Parametric bands with zero gain are skipped; any other filter type is
                    // applied regardless of its gain.
                    if (EqualizerViewModel3.Bands[i].FilterTypes[Ch]  == FilterType.filter_type_parametric )    //Note that all neutral setting would've cleared it
                    {
                        if (EqualizerViewModel3.Bands[i].Gains[Ch] != 0)
							new BiquadCoefficientCalculator().ComputeCoefficients(ref EqualizerViewModel3.Bands[i], Ch, ref _plotComplex); // magnitude and phase response of the filter
                    }
                    else
                    {
                        new BiquadCoefficientCalculator().ComputeCoefficients(ref EqualizerViewModel3.Bands[i], Ch, ref _plotComplex); // magnitude and phase response of the filter
                    }
                }

            }
        }
        if (Settings.Default.Include_Tone)
        {
            for (int i = 0; (i != 8); i++)
            {
                // Copies the tone control frequencies, Q values and gains from the device context
                // into this channel's slot of the three tone configs.
                _toneFilters[0].Frequencies[Ch] = DeviceLink.Context.Tone_Controls.Low_Freq;
                _toneFilters[0].Bandwidths[Ch] = DeviceLink.Context.Tone_Controls.Low_Q;
                _toneFilters[0].Gains[Ch] = DeviceLink.Context.Tone_Controls.Low_Gain;
                _toneFilters[0].FilterTypes[Ch] = FilterType.filter_type_low_shelf;

                _toneFilters[1].Frequencies[Ch] = DeviceLink.Context.Tone_Controls.Midrange_Freq;
                _toneFilters[1].Bandwidths[Ch] = DeviceLink.Context.Tone_Controls.Midrange_Q;
                _toneFilters[1].Gains[Ch] = DeviceLink.Context.Tone_Controls.Midrange_Gain;
                _toneFilters[1].FilterTypes[Ch] = FilterType.filter_type_parametric;

                _toneFilters[2].Frequencies[Ch] = DeviceLink.Context.Tone_Controls.High_Freq;
                _toneFilters[2].Bandwidths[Ch] = DeviceLink.Context.Tone_Controls.High_Q;
                _toneFilters[2].Gains[Ch] = DeviceLink.Context.Tone_Controls.High_Gain;
                _toneFilters[2].FilterTypes[Ch] = FilterType.filter_type_high_shelf;
            }
			// Applied in order: low shelf, parametric mid, high shelf.
			for (int Index = 0; Index != 3; Index++)
			{
				new BiquadCoefficientCalculator().ComputeCoefficients(ref _toneFilters[Index], Ch, ref _plotComplex); // magnitude and phase response of the filter
			}
        }
        // Multiplies in the stored crossover responses point by point; factors exactly equal to 1
        // are skipped, which leaves the product the same; a point with low pass 0.5 and high pass
        // 1 ends at half its previous value, about -6 dB.
        if (Settings.Default.Include_Crossovers)
        {
            for (int i = 0; (i != (SpectrumConstants.DefaultFftLength)); i++)
            {
                if ((FilterResponse.LowPassResponse[Ch, i] != Complex.One))
                    _plotComplex[Ch, i] *= FilterResponse.LowPassResponse[Ch, i];

                if ((FilterResponse.HighPassResponse[Ch, i] != Complex.One))
                    _plotComplex[Ch, i] *= FilterResponse.HighPassResponse[Ch, i];
            }
        }
    }

    /// <summary>
    /// Converts one channel's row to plot values and reloads its series; with IsMeasurement false
    /// the gain buffer holds a constant 1.0 instead of dB.
    /// </summary>
    public static void UpdateSeriesData(int Ch, bool IsMeasurement)
    {
        // Members of a bridged pair are plotted negated: magnitude unchanged, phase shifted by 180
        // degrees, so 1+0j becomes -1+0j, which is 0 dB and 180 degrees.
        bool BridgedRelationship = DeviceLink.Context.BridgeAssignments.IsBridgedMember(Ch);
        Complex[] GainPhaseComplex = new Complex[SpectrumConstants.DefaultFftLength];
        for (int i = 0; (i != SpectrumConstants.DefaultFftLength); i++)
        {
            GainPhaseComplex[i] = new Complex(0, 0);
            GainPhaseComplex[i] = (BridgedRelationship)?(-_plotComplex[Ch, i]):_plotComplex[Ch, i];   

            // Magnitude 2 gives about 6.02 dB, 0.5 about -6.02 dB and 1 gives 0 dB; a magnitude of
            // 0 gives negative infinity.
            if (IsMeasurement)
                _mag_gain[i] = 20.0 * Math.Log10(GainPhaseComplex[i].Magnitude);  // gain in dB
            else 
                _mag_gain[i] = 1.0;  // gain in dB

            // Complex.Phase is in radians from -π to π, so results fall between -180 and 180
            // degrees.
            if (Settings.Default.Include_Phase)
                _mag_phase[i] = GainPhaseComplex[i].Phase * 180.0 / Math.PI;
            else
                _mag_phase[i] = 0.0;
       }
	   // The last argument is fixed at true here, so this path always refills the phase series.
	   AssignToChannel(ref _gainDataSeries[Ch], ref _phaseDataSeries[Ch], ref _mag_gain, ref _mag_phase, true);
    }

    /// <summary>
    /// Clears both series, then appends gain, and phase only when IsMeasurement is true, against
    /// FilterCalculator.FrequencyPoints rather than the constructor's seed axis; that array needs
    /// one X value per Y entry.
    /// </summary>
    private static void AssignToChannel(ref IXyDataSeries<double, double> DSOne,
                                        ref IXyDataSeries<double, double> DSTwo,
                                        ref double[] _y_gain,
                                        ref double[] _y_phase,
                                        bool IsMeasurement)
    {
        DSOne.Clear(); DSTwo.Clear();
        DSOne.Append(FilterCalculator.FrequencyPoints , _y_gain);
        if (IsMeasurement)
            DSTwo.Append(FilterCalculator.FrequencyPoints, _y_phase);
    }

    
    //DataSeries Name
    public void UpdateSeriesNames()
    {
        // Copies the eight output labels to both series sets; it must run after the series exist,
        // as the constructor ensures.
        _gainDataSeries[0].SeriesName = DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Label_1;
        _gainDataSeries[1].SeriesName = DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Label_2;
        _gainDataSeries[2].SeriesName = DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Label_3;
        _gainDataSeries[3].SeriesName = DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Label_4;
        _gainDataSeries[4].SeriesName = DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Label_5;
        _gainDataSeries[5].SeriesName = DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Label_6;
        _gainDataSeries[6].SeriesName = DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Label_7;
        // Only the eighth gain name gets two line breaks appended; its phase name does not.
        _gainDataSeries[7].SeriesName = DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Label_8 + System.Environment.NewLine + System.Environment.NewLine;
        _phaseDataSeries[0].SeriesName = DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Label_1;
        _phaseDataSeries[1].SeriesName = DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Label_2;
        _phaseDataSeries[2].SeriesName = DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Label_3;
        _phaseDataSeries[3].SeriesName = DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Label_4;
        _phaseDataSeries[4].SeriesName = DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Label_5;
        _phaseDataSeries[5].SeriesName = DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Label_6;
        _phaseDataSeries[6].SeriesName = DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Label_7;
        _phaseDataSeries[7].SeriesName = DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Label_8;
    }

    /// <summary>
    /// Each read takes the color straight from the device context, and no change notification is
    /// raised here.
    /// </summary>
    public System.Windows.Media.Color Series_Color_1
    {
        get { return DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Color_1; }
    }

    public System.Windows.Media.Color Series_Color_2
    {
        get { return DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Color_2; }
    }

    public System.Windows.Media.Color Series_Color_3
    {
        get { return DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Color_3; }
    }

    public System.Windows.Media.Color Series_Color_4
    {
        get { return DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Color_4; }
    }

    public System.Windows.Media.Color Series_Color_5
    {
        get { return DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Color_5; }
    }

    public System.Windows.Media.Color Series_Color_6
    {
        get { return DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Color_6; }
    }

    public System.Windows.Media.Color Series_Color_7
    {
        get { return DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Color_7; }
    }

    public System.Windows.Media.Color Series_Color_8
    {
        get { return DeviceLink.Context.BPeqAssignments.Mixer_2_Output_Color_8; }
    }

    /// <summary>
    /// The setter writes into the shared static slot through SetField, so a replacement is the
    /// object UpdateSeriesData later clears and fills for channel 0; DataSeries1 to 7 do the same
    /// for their channels.
    /// </summary>
    public IXyDataSeries<double, double> DataSeries0
    {
        get { return _gainDataSeries[0]; }
        set { SetField(ref _gainDataSeries[0], value, Constant.DataSeries0); }
    }

    public IXyDataSeries<double, double> DataSeries1
    {
        get { return _gainDataSeries[1]; }
        set { SetField(ref _gainDataSeries[1], value, Constant.DataSeries1); }
    }

    public IXyDataSeries<double, double> DataSeries2
    {
        get { return _gainDataSeries[2]; }
        set { SetField(ref _gainDataSeries[2], value, Constant.DataSeries2); }
    }

    public IXyDataSeries<double, double> DataSeries3
    {
        get { return _gainDataSeries[3]; }
        set { SetField(ref _gainDataSeries[3], value, Constant.DataSeries3); }
    }

    public IXyDataSeries<double, double> DataSeries4
    {
        get { return _gainDataSeries[4]; }
        set { SetField(ref _gainDataSeries[4], value, Constant.DataSeries4); }
    }

    public IXyDataSeries<double, double> DataSeries5
    {
        get { return _gainDataSeries[5]; }
        set { SetField(ref _gainDataSeries[5], value, Constant.DataSeries5); }
    }

    public IXyDataSeries<double, double> DataSeries6
    {
        get { return _gainDataSeries[6]; }
        set { SetField(ref _gainDataSeries[6], value, Constant.DataSeries6 ); }
    }

    
    public IXyDataSeries<double, double> DataSeries7
    {
        get { return _gainDataSeries[7]; }
        set { SetField(ref _gainDataSeries[7], value, Constant.DataSeries7 ); }
    }
  
    
    /// <summary>
    /// Same pattern as the gain properties, writing into the shared phase slots for channels 0 to
    /// 7.
    /// </summary>
    public IXyDataSeries<double, double> Phase_DataSeries0
    {
        get { return _phaseDataSeries[0]; }
        set { SetField(ref _phaseDataSeries[0], value, Constant.PhaseDataSeries0); }
    }

    public IXyDataSeries<double, double> Phase_DataSeries1
    {
        get { return _phaseDataSeries[1]; }
        set { SetField(ref _phaseDataSeries[1], value, Constant.PhaseDataSeries1); }
    }

    public IXyDataSeries<double, double> Phase_DataSeries2
    {
        get { return _phaseDataSeries[2]; }
        set { SetField(ref _phaseDataSeries[2], value, Constant.PhaseDataSeries2); }
    }

    public IXyDataSeries<double, double> Phase_DataSeries3
    {
        get { return _phaseDataSeries[3]; }
        set { SetField(ref _phaseDataSeries[3], value, Constant.PhaseDataSeries3); }
    }

    public IXyDataSeries<double, double> Phase_DataSeries4
    {
        get { return _phaseDataSeries[4]; }
        set { SetField(ref _phaseDataSeries[4], value, Constant.PhaseDataSeries4); }
    }

    public IXyDataSeries<double, double> Phase_DataSeries5
    {
        get { return _phaseDataSeries[5]; }
        set { SetField(ref _phaseDataSeries[5], value, Constant.PhaseDataSeries5); }
    }

    public IXyDataSeries<double, double> Phase_DataSeries6
    {
        get { return _phaseDataSeries[6]; }
        set { SetField(ref _phaseDataSeries[6], value, Constant.PhaseDataSeries6); }
    }

    public IXyDataSeries<double, double> Phase_DataSeries7
    {
        get { return _phaseDataSeries[7]; }
        set { SetField(ref _phaseDataSeries[7], value, Constant.PhaseDataSeries7); }
    }
    
}
