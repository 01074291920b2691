/*
 * Exposes twelve equalizer bands of one preset to WPF bindings. It reads and writes the per-preset
 * arrays of the static EqualizerViewModel3.Bands and keeps no copies of its own. Per-band setters
 * clamp the value, store it, raise change notifications (sometimes on the related equalizer view
 * model too), then push gain, frequency and Q for that band through UpdateBand. Bulk commands
 * (flat, default Q, default frequency, per-band delete) loop over the bands with the same store,
 * notify and send pattern, optionally after a confirmation box. The same arrays round-trip through
 * a comma-separated line, and bandEnabled tracks which bands are set to all-pass.
 */
using LedControl;
using NLog;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;

/// <summary>
/// All band data lives in static storage on EqualizerViewModel3, so any two instances with the same
/// Preset edit the same values.
/// </summary>
public sealed class EqualizerBandsViewModel : ObservableBase
{    
    internal Device owner;
    /// <summary>
    /// bandEnabled[n] is true when band n is in the all-pass state (zero bandwidth); EQ_Enabled_Bn
    /// returns its negation and Enable_All_Pass_Band_n the raw flag.
    /// </summary>
    public bool[] bandEnabled;
    /// <summary>
    /// bandCount drives every loop and the number of serialized columns, but the per-band
    /// properties and commands are hard-wired to indices 0 through 11, so the two must agree.
    /// </summary>
    internal int bandCount;
    /// <summary>
    /// Index into each band's Frequencies, Gains, Bandwidths and FilterTypes arrays; being
    /// readonly, it fixes one preset for the instance's whole life.
    /// </summary>
    readonly int Preset;
    /// <summary>
    /// Used only to raise change notifications under the equalizer's own property names when a
    /// boost changes or a band is reset.
    /// </summary>
    readonly EqualizerViewModel3 equalizer;

    /// <summary>
    /// equalizerModel is passed by ref but only its current reference is stored; reassigning the
    /// caller's variable later does not affect this object.
    /// </summary>
    public EqualizerBandsViewModel(Device device, ref EqualizerViewModel3 equalizerModel, int preset) 
    {
        owner = device;
        equalizer = equalizerModel;
        Preset = preset;
        bandCount = 12;
        // bandEnabled starts all false, so every band reports EQ_Enabled true until SetAllPass or
        // DeserializeBands sets a flag.
        bandEnabled = new bool[bandCount];
        // Each command wraps a private handler that ignores its parameter; the twelve delete
        // commands differ only in the band index they reset.
        flatCommand = new Apex.MVVM.Command((o) => { ApplyFlat(o); }, true);
        defaultFreqCommand = new Apex.MVVM.Command((o) => { ApplyDefaultFreq(o); }, true);
        defaultQCommand = new Apex.MVVM.Command((o) => { ApplyDefaultQ(o); }, true);
        deleteBandCommand0 = new Apex.MVVM.Command((o) => { DeleteBand0(o); }, true);
        deleteBandCommand1 = new Apex.MVVM.Command((o) => { DeleteBand1(o); }, true);
        deleteBandCommand2 = new Apex.MVVM.Command((o) => { DeleteBand2(o); }, true);
        deleteBandCommand3 = new Apex.MVVM.Command((o) => { DeleteBand3(o); }, true);
        deleteBandCommand4 = new Apex.MVVM.Command((o) => { DeleteBand4(o); }, true);
        deleteBandCommand5 = new Apex.MVVM.Command((o) => { DeleteBand5(o); }, true);
        deleteBandCommand6 = new Apex.MVVM.Command((o) => { DeleteBand6(o); }, true);
        deleteBandCommand7 = new Apex.MVVM.Command((o) => { DeleteBand7(o); }, true);
        deleteBandCommand8 = new Apex.MVVM.Command((o) => { DeleteBand8(o); }, true);
        deleteBandCommand9 = new Apex.MVVM.Command((o) => { DeleteBand9(o); }, true);
        deleteBandCommand10 = new Apex.MVVM.Command((o) => { DeleteBand10(o); }, true);
        deleteBandCommand11 = new Apex.MVVM.Command((o) => { DeleteBand11(o); }, true);
    }

    readonly ICommand flatCommand;
    public ICommand Button_Flat
    {
        get { return flatCommand; }
    }

    readonly ICommand defaultFreqCommand;
    public ICommand Button_Default_Freq
    {
        get { return defaultFreqCommand; }
    }

    readonly ICommand defaultQCommand;
    public ICommand Button_Default_Q
    {
        get { return defaultQCommand; }
    }

    /// <summary>
    /// One delete command per band; each calls ResetBand with a fixed index, so the bound buttons
    /// need no command parameter.
    /// </summary>
    readonly ICommand deleteBandCommand0, deleteBandCommand1, deleteBandCommand2, deleteBandCommand3, deleteBandCommand4, deleteBandCommand5, deleteBandCommand6, deleteBandCommand7, deleteBandCommand8, deleteBandCommand9, deleteBandCommand10, deleteBandCommand11;

    public ICommand Button_Delete_Band_0
    {
        get { return deleteBandCommand0; }
    }
    public ICommand Button_Delete_Band_1
    {
        get { return deleteBandCommand1; }
    }
    public ICommand Button_Delete_Band_2
    {
        get { return deleteBandCommand2; }
    }
    public ICommand Button_Delete_Band_3
    {
        get { return deleteBandCommand3; }
    }
    public ICommand Button_Delete_Band_4
    {
        get { return deleteBandCommand4; }
    }
    public ICommand Button_Delete_Band_5
    {
        get { return deleteBandCommand5; }
    }
    public ICommand Button_Delete_Band_6
    {
        get { return deleteBandCommand6; }
    }
    public ICommand Button_Delete_Band_7
    {
        get { return deleteBandCommand7; }
    }
    public ICommand Button_Delete_Band_8
    {
        get { return deleteBandCommand8; }
    }
    public ICommand Button_Delete_Band_9
    {
        get { return deleteBandCommand9; }
    }
    public ICommand Button_Delete_Band_10
    {
        get { return deleteBandCommand10; }
    }
    public ICommand Button_Delete_Band_11
    {
        get { return deleteBandCommand11; }
    }

    /// <summary>
    /// Sets the gain of every band in this preset to zero and sends each band; frequency, Q, filter
    /// type and bandEnabled are left as they are.
    /// </summary>
    void ApplyFlat(object O)
    {
        // The confirmation box appears only when the factory option does not disable it, and only
        // a Cancel result aborts; with the option set, the change applies at once.
        if (!DeviceLink.Context.FactoryOptions.Disable_Preset_Popup)
        {
            if (MessageBox.Show("此動作將套用預設「平坦」EQ波形\n繼續請按「OK」並確認\n", string.Empty, MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                return;           
        }

        for (int i = 0; i != bandCount; i++)
        {
            EqualizerViewModel3.Bands[i].Gains[Preset] = 0;
            // UpdateBand sends gain, frequency and Q, so each pass makes three sends even though
            // only the gain changed.
            UpdateBand(i);
            RaisePropertyChanged("EQ_Boost_B" + i.ToString());
        }
    }

    /// <summary>
    /// Resets only the bandwidth of every band to SpectrumConstants.ScaleFactor, the same value
    /// SetAllPass and ResetBand use for the normal state; bandEnabled is not changed here.
    /// </summary>
    void ApplyDefaultQ(object O)
    {
        if (!DeviceLink.Context.FactoryOptions.Disable_Preset_Popup)
        {
            if (MessageBox.Show("此動作將所有EQ頻段均設定為「預設Q值」\n繼續請按「OK」並確認\n", string.Empty, MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                return;
        }

        for (int i = 0; i != bandCount; i++)
        {
            EqualizerViewModel3.Bands[i].Bandwidths[Preset] = SpectrumConstants.ScaleFactor;
            UpdateBand(i);
            RaisePropertyChanged("EQ_Q_B" + i.ToString());
        }
    }

    /// <summary>
    /// Moves every band's centre to SpectrumConstants.WeightingPoints[i], which needs at least
    /// bandCount entries. A shorter array throws IndexOutOfRangeException after the earlier bands
    /// were already changed and sent.
    /// </summary>
    void ApplyDefaultFreq(object O)
    {
        if (!DeviceLink.Context.FactoryOptions.Disable_Preset_Popup)
        {
            if (MessageBox.Show("此動作將設定頻段中心為「預設中心頻率」\n繼續請按「OK」並確認\n", string.Empty, MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                return;
        }

        for (int i = 0; i != bandCount; i++)
        {
            EqualizerViewModel3.Bands[i].Frequencies[Preset] = SpectrumConstants.WeightingPoints[i];
            UpdateBand(i);
            RaisePropertyChanged("EQ_Freq_B" + i.ToString());              
        }
    }

    /// <summary>
    /// Handlers for the per-band delete commands; each resets one fixed band index.
    /// </summary>
    void DeleteBand0(object O)
    {
        ResetBand(0);
    }
    void DeleteBand1(object O)
    {
        ResetBand(1);
    }
    void DeleteBand2(object O)
    {
        ResetBand(2);
    }
    void DeleteBand3(object O)
    {
        ResetBand(3);
    }
    void DeleteBand4(object O)
    {
        ResetBand(4);
    }
    void DeleteBand5(object O)
    {
        ResetBand(5);
    }
    void DeleteBand6(object O)
    {
        ResetBand(6);
    }
    void DeleteBand7(object O)
    {
        ResetBand(7);
    }
    void DeleteBand8(object O)
    {
        ResetBand(8);
    }
    void DeleteBand9(object O)
    {
        ResetBand(9);
    }
    void DeleteBand10(object O)
    {
        ResetBand(10);
    }
    void DeleteBand11(object O)
    {
        ResetBand(11);
    }

    void ResetBand(int I)
    {
        EqualizerViewModel3.Bands[I].Frequencies[Preset] = SpectrumConstants.ThirdOctaveCentres[I];
        EqualizerViewModel3.Bands[I].Bandwidths[Preset] = 4.310344;
        EqualizerViewModel3.Bands[I].Gains[Preset] = 0;
        RaisePropertyChanged("EQ_Freq_B" + I.ToString());
        RaisePropertyChanged("EQ_Q_B" + I.ToString());
        RaisePropertyChanged("EQ_Boost_B" + I.ToString());
        EqualizerViewModel3.Bands[I].FilterTypes[Preset] = FilterType.filter_type_parametric;
        EqualizerViewModel3.Bands[I].Gains[Preset] = 0;
        EqualizerViewModel3.Bands[I].Bandwidths[Preset] = SpectrumConstants.ScaleFactor;
        EqualizerViewModel3.Bands[I].Frequencies[Preset] = SpectrumConstants.WeightingPoints[I];

        // The equalizer view model is notified under the preset's frequency name and the band's
        // boost name, so its own bindings reread the reset band.
        equalizer.RaisePropertyChanged("EQ_Frequency_" + Preset.ToString());
        equalizer.RaisePropertyChanged("EQ_Boost_B" + I.ToString());
        RaisePropertyChanged("EQ_Gain_B" + I.ToString());
        RaisePropertyChanged("EQ_FilterType_B" + I.ToString());
        UpdateBand(I);
    }

    /// <summary>
    /// Name is written only into Header; SerializeBands does not include it.
    /// </summary>
    public string Name
    {
        get; set;
    }

    /// <summary>
    /// Builds a header line: the tag, then Name, then twelve headings each for frequency, boost, Q
    /// and filter type. Headings are numbered from 1 while band indices start at 0. With Name "L"
    /// it reads "DSP_EQ_Filter,L,EQ_Freq_B1,...,EQ_Filter_Type_B12," followed by CRLF.
    /// </summary>
    public string Header
    {
        get
        {
            string header;
            header = "DSP_EQ_Filter," +
            Name + ",";

            // Every heading is followed by a comma, so the line ends in ",\r\n" and splits with a
            // trailing extra field.
            for (int i = 0; i != bandCount; i++)
                header += "EQ_Freq_B" + (i + 1).ToString() + ",";
            for (int i = 0; i != bandCount; i++)
                header += "EQ_Boost_B" + (i + 1).ToString() + ",";
            for (int i = 0; i != bandCount; i++)
                header += "EQ_Q_B" + (i + 1).ToString() + ",";
            for (int i = 0; i != bandCount; i++)
                header += "EQ_Filter_Type_B" + (i + 1).ToString() + ",";

            header += "\r\n";
            return header;
        }
    }

    /// <summary>
    /// Writes the preset as one line: the tag, then 12 frequencies, 12 gains, 12 bandwidths and 12
    /// filter types, each followed by a comma, then CRLF. Invariant culture keeps the decimal
    /// separator a period so commas only separate fields; for example, 1000.5 is always written as
    /// "1000.5".
    /// </summary>
    internal string SerializeBands()
    {
        string line;
        line = "DSP_EQ_Filter,";
        for (int i = 0; i != bandCount; i++)
            line += String.Format(CultureInfo.InvariantCulture, "{0}", EqualizerViewModel3.Bands[i].Frequencies[Preset]) + ",";
        for (int i = 0; i != bandCount; i++)
            line += String.Format(CultureInfo.InvariantCulture, "{0}", EqualizerViewModel3.Bands[i].Gains[Preset]) + ",";
        for (int i = 0; i != bandCount; i++)
            line += String.Format(CultureInfo.InvariantCulture, "{0}", EqualizerViewModel3.Bands[i].Bandwidths[Preset]) + ",";
        for (int i = 0; i != bandCount; i++)
            line += String.Format("{0}", (int)EqualizerViewModel3.Bands[i].FilterTypes[Preset]) + ",";

        line += "\r\n";
        return line;
    }

    /// <summary>
    /// Parses a SerializeBands line back into the preset. Values are stored as they are parsed, so
    /// a bad or missing field throws after earlier bands were already overwritten, and then no
    /// notifications are raised. Parsed values are not clamped and nothing is sent here;
    /// RefreshBands does both the notifying and the sending.
    /// </summary>
    internal void DeserializeBands(string line)
    {
        int i = 0, I;
        // A full serialized line splits into 50 entries (tag, 48 values, trailing "\r\n"), but
        // only indices 0 to 36 are parsed. A line with at least 37 fields loads; fewer throws
        // IndexOutOfRangeException.
        string[] fields = line.Split(new char[] { ',' });
        // A wrong first field throws a plain Exception with the message "BadFormatException"
        // before anything is changed.
        if (fields[i++] != ("DSP_EQ_Filter"))
            throw new Exception("BadFormatException");

        for (I = 0; I != bandCount; I++)
            EqualizerViewModel3.Bands[I].Frequencies[Preset] = Double.Parse(fields[i++], CultureInfo.InvariantCulture);
        for (I = 0; I != bandCount; I++)
            EqualizerViewModel3.Bands[I].Gains[Preset] = Double.Parse(fields[i++], CultureInfo.InvariantCulture);
        for (I = 0; I != bandCount; I++)
        {
            EqualizerViewModel3.Bands[I].Bandwidths[Preset] = Double.Parse(fields[i++], CultureInfo.InvariantCulture);
            // A bandwidth that DeviceLink.IsNearZero accepts marks the band as all-pass, matching
            // SetAllPass, which stores a bandwidth of 0 for that state.
            bandEnabled[I] = DeviceLink.IsNearZero(EqualizerViewModel3.Bands[I].Bandwidths[Preset]);
        }
        for (I = 0; I != bandCount; I++)
        {
            // Filter types are forced to parametric whatever the line holds; i++ only steps past
            // the field so the index stays aligned.
            EqualizerViewModel3.Bands[I].FilterTypes[Preset] = FilterType.filter_type_parametric;
            i++;
        }
        NotifyAllBands();
    }

    /// <summary>
    /// Reading returns SerializeBands; assigning parses through DeserializeBands and can throw the
    /// same exceptions.
    /// </summary>
    public string Serialize
    {
        get { return SerializeBands(); }
        set { DeserializeBands(value); }
    }

    /// <summary>
    /// Raises six notifications per band, 72 in all for twelve bands, without sending anything.
    /// </summary>
    internal void NotifyAllBands()
    {
        for (int I = 0; I != bandCount; I++)
        {
            RaisePropertyChanged("EQ_Freq_B" + I.ToString());
            RaisePropertyChanged("EQ_Boost_B" + I.ToString());
            RaisePropertyChanged("EQ_Q_B" + I.ToString());
            RaisePropertyChanged("EQ_FilterType_B" + I.ToString());
            RaisePropertyChanged("EQ_Enabled_B" + I.ToString());
            RaisePropertyChanged("EQ_eqStates" + I.ToString());
        }
    }

    /// <summary>
    /// Notifies bindings first, then sends every band through UpdateBand, three sends per band.
    /// </summary>
    internal void RefreshBands()
    {
        NotifyAllBands();
        for (int I = 0; I != bandCount; I++)
            UpdateBand(I);
    }

    /// <summary>
    /// EQ_Enabled_Bn is true when band n is not all-pass; it has no setter and is refreshed by the
    /// notifications from SetAllPass and NotifyAllBands.
    /// </summary>
    public bool EQ_Enabled_B0
    {
        get { return (!bandEnabled[0]); }
    }

    public bool EQ_Enabled_B1
    {
        get { return (!bandEnabled[1]); }
    }

    public bool EQ_Enabled_B2
    {
        get { return (!bandEnabled[2]); }
    }

    public bool EQ_Enabled_B3
    {
        get { return (!bandEnabled[3]); }
    }

    public bool EQ_Enabled_B4
    {
        get { return (!bandEnabled[4]); }
    }

    public bool EQ_Enabled_B5
    {
        get { return (!bandEnabled[5]); }
    }

    public bool EQ_Enabled_B6
    {
        get { return (!bandEnabled[6]); }
    }

    public bool EQ_Enabled_B7
    {
        get { return (!bandEnabled[7]); }
    }

    public bool EQ_Enabled_B8
    {
        get { return (!bandEnabled[8]); }
    }

    public bool EQ_Enabled_B9
    {
        get { return (!bandEnabled[9]); }
    }

    public bool EQ_Enabled_B10
    {
        get { return (!bandEnabled[10]); }
    }

    public bool EQ_Enabled_B11
    {
        get { return (!bandEnabled[11]); }
    }

    /// <summary>
    /// Entering all-pass stores a bandwidth of 0 and a gain of 0. Leaving it restores the
    /// ScaleFactor bandwidth but does not bring back the earlier gain. Example: a band with gain 6
    /// set to all-pass drops to gain 0; setting allPass false afterwards leaves gain 0 with
    /// bandwidth ScaleFactor.
    /// </summary>
    void SetAllPass(int I, bool allPass)
    {
        EqualizerViewModel3.Bands[I].Bandwidths[Preset] = allPass ? 0 : SpectrumConstants.ScaleFactor;
        // The flag is updated before the notifications below, so bindings reading EQ_Enabled_Bn or
        // Enable_All_Pass_Band_n get the new state.
        bandEnabled[I] = allPass;
        RaisePropertyChanged("EQ_Q_B" + I.ToString());
        RaisePropertyChanged("EQ_eqStates" + I.ToString());
        RaisePropertyChanged("EQ_Enabled_B" + I.ToString());
        if (allPass)
        {
            EqualizerViewModel3.Bands[I].Gains[Preset] = 0;
            RaisePropertyChanged("EQ_Boost_B" + I.ToString());
        }
        UpdateBand(I);
    }

    /// <summary>
    /// Each Enable_All_Pass_Band_n reads the raw flag and writes through SetAllPass with its fixed
    /// index.
    /// </summary>
    public bool Enable_All_Pass_Band_0
    {
        get { return bandEnabled[0]; }
        set { SetAllPass(0, value); }
    }

    public bool Enable_All_Pass_Band_1
    {
        get { return bandEnabled[1]; }
        set { SetAllPass(1, value); }
    }

    public bool Enable_All_Pass_Band_2
    {
        get { return bandEnabled[2]; }
        set { SetAllPass(2, value); }
    }

    public bool Enable_All_Pass_Band_3
    {
        get { return bandEnabled[3]; }
        set { SetAllPass(3, value); }
    }

    public bool Enable_All_Pass_Band_4
    {
        get { return bandEnabled[4]; }
        set { SetAllPass(4, value); }
    }

    public bool Enable_All_Pass_Band_5
    {
        get { return bandEnabled[5]; }
        set { SetAllPass(5, value); }
    }

    public bool Enable_All_Pass_Band_6
    {
        get { return bandEnabled[6]; }
        set { SetAllPass(6, value); }
    }

    public bool Enable_All_Pass_Band_7
    {
        get { return bandEnabled[7]; }
        set { SetAllPass(7, value); }
    }

    public bool Enable_All_Pass_Band_8
    {
        get { return bandEnabled[8]; }
        set { SetAllPass(8, value); }
    }

    public bool Enable_All_Pass_Band_9
    {
        get { return bandEnabled[9]; }
        set { SetAllPass(9, value); }
    }

    public bool Enable_All_Pass_Band_10
    {
        get { return bandEnabled[10]; }
        set { SetAllPass(10, value); }
    }

    public bool Enable_All_Pass_Band_11
    {
        get { return bandEnabled[11]; }
        set { SetAllPass(11, value); }
    }

    void SetFrequency(double i, int I)
    {
        i = Math.Min(i, SpectrumConstants.MaxFrequency);
        i = Math.Max(i, SpectrumConstants.LowerThresholdDb);
        EqualizerViewModel3.Bands[I].Frequencies[Preset] = i;
        RaisePropertyChanged("EQ_Freq_B" + I.ToString());
        // Any frequency change also forces the band's filter type to parametric.
        EqualizerViewModel3.Bands[I].FilterTypes[Preset] = FilterType.filter_type_parametric;
        RaisePropertyChanged("EQ_Gain_B" + I.ToString());
        UpdateBand(I);
    }

    /// <summary>
    /// Freq_Bn getters read the preset's stored frequency; setters go through SetFrequency with a
    /// fixed band index.
    /// </summary>
    public double Freq_B0
    {
        get { return EqualizerViewModel3.Bands[0].Frequencies[Preset]; }
        set
        {
            SetFrequency(value, 0);
        }
    }

    public double Freq_B1
    {
        get { return EqualizerViewModel3.Bands[1].Frequencies[Preset]; }
        set
        {
            SetFrequency(value, 1);
        }
    }

    public double Freq_B2
    {
        get { return EqualizerViewModel3.Bands[2].Frequencies[Preset]; }
        set
        {
            SetFrequency(value, 2);
        }
    }

    public double Freq_B3
    {
        get { return EqualizerViewModel3.Bands[3].Frequencies[Preset]; }
        set
        {
            SetFrequency(value, 3);
        }
    }

    public double Freq_B4
    {
        get { return EqualizerViewModel3.Bands[4].Frequencies[Preset]; }
        set
        {
            SetFrequency(value, 4);
        }
    }

    public double Freq_B5
    {
        get { return EqualizerViewModel3.Bands[5].Frequencies[Preset]; }
        set
        {
            SetFrequency(value, 5);
        }
    }

    public double Freq_B6
    {
        get { return EqualizerViewModel3.Bands[6].Frequencies[Preset]; }
        set
        {
            SetFrequency(value, 6);
        }
    }

    public double Freq_B7
    {
        get { return EqualizerViewModel3.Bands[7].Frequencies[Preset]; }
        set
        {
            SetFrequency(value, 7);
        }
    }

    public double Freq_B8
    {
        get { return EqualizerViewModel3.Bands[8].Frequencies[Preset]; }
        set
        {
            SetFrequency(value, 8);
        }
    }

    public double Freq_B9
    {
        get { return EqualizerViewModel3.Bands[9].Frequencies[Preset]; }
        set
        {
            SetFrequency(value, 9);
        }
    }

    public double Freq_B10
    {
        get { return EqualizerViewModel3.Bands[10].Frequencies[Preset]; }
        set
        {
            SetFrequency(value, 10);
        }
    }

    public double Freq_B11
    {
        get { return EqualizerViewModel3.Bands[11].Frequencies[Preset]; }
        set
        {
            SetFrequency(value, 11);
        }
    }

    /// <summary>
    /// Clamps to EQ_Min_Boost..EQ_Max_Boost, that is -24 to 20. Example: 30 is stored as 20, -30 as
    /// -24, and 5.5 is unchanged. bandEnabled is not changed here.
    /// </summary>
    void SetBoost(double i, int I)
    {
        i = Math.Min(i, EQ_Max_Boost);
        i = Math.Max(i, EQ_Min_Boost);
        EqualizerViewModel3.Bands[I].Gains[Preset] = i;
        RaisePropertyChanged("EQ_Boost_B" + I.ToString());
        RaisePropertyChanged("EQ_Gain_B" + I.ToString());
        // The equalizer view model is notified as well, under the same boost name.
        equalizer.RaisePropertyChanged("EQ_Boost_B" + I.ToString());
        UpdateBand(I);
    }

    /// <summary>
    /// Sends gain, frequency and Q for band I, in that order. The non-short-circuit &amp; runs all
    /// three sends even when an earlier one returns false. The result is true only if every send
    /// returned true; callers in this class ignore it.
    /// </summary>
    private bool UpdateBand(int I)
    {
        return EqualizerViewModel3.SendGains(I, false) & EqualizerViewModel3.SendFrequencies(I, false) & EqualizerViewModel3.SendQ(I, false);
    }

    /// <summary>
    /// Boost_Bn getters read the preset's gain; setters go through SetBoost with a fixed band
    /// index.
    /// </summary>
    public double Boost_B0
    {
        get { return EqualizerViewModel3.Bands[0].Gains[Preset]; }
        set
        {
            SetBoost(value, 0);
        }
    }

    public double Boost_B1
    {
        get { return EqualizerViewModel3.Bands[1].Gains[Preset]; }
        set
        {
            SetBoost(value, 1);
        }
    }

    public double Boost_B2
    {
        get { return EqualizerViewModel3.Bands[2].Gains[Preset]; }
        set
        {
            SetBoost(value, 2);
        }
    }

    public double Boost_B3
    {
        get { return EqualizerViewModel3.Bands[3].Gains[Preset]; }
        set
        {
            SetBoost(value, 3);
        }
    }

    public double Boost_B4
    {
        get { return EqualizerViewModel3.Bands[4].Gains[Preset]; }
        set
        {
            SetBoost(value, 4);
        }
    }

    public double Boost_B5
    {
        get { return EqualizerViewModel3.Bands[5].Gains[Preset]; }
        set
        {
            SetBoost(value, 5);
        }
    }

    public double Boost_B6
    {
        get { return EqualizerViewModel3.Bands[6].Gains[Preset]; }
        set
        {
            SetBoost(value, 6);
        }
    }

    public double Boost_B7
    {
        get { return EqualizerViewModel3.Bands[7].Gains[Preset]; }
        set
        {
            SetBoost(value, 7);
        }
    }

    public double Boost_B8
    {
        get { return EqualizerViewModel3.Bands[8].Gains[Preset]; }
        set
        {
            SetBoost(value, 8);
        }
    }

    public double Boost_B9
    {
        get { return EqualizerViewModel3.Bands[9].Gains[Preset]; }
        set
        {
            SetBoost(value, 9);
        }
    }

    public double Boost_B10
    {
        get { return EqualizerViewModel3.Bands[10].Gains[Preset]; }
        set
        {
            SetBoost(value, 10);
        }
    }

    public double Boost_B11
    {
        get { return EqualizerViewModel3.Bands[11].Gains[Preset]; }
        set
        {
            SetBoost(value, 11);
        }
    }

    /// <summary>
    /// Clamps between UpperThresholdDb and SmoothingFactor; SmoothingFactor is applied last, so it
    /// wins if the bounds conflict. It stores the bandwidth and sends the band; bandEnabled is left
    /// to SetAllPass.
    /// </summary>
    void SetQ(double i, int I)
    {
        i = Math.Min(i, SpectrumConstants.UpperThresholdDb);
        i = Math.Max(i, SpectrumConstants.SmoothingFactor);
        EqualizerViewModel3.Bands[I].Bandwidths[Preset] = i;
        RaisePropertyChanged("EQ_Q_B" + I.ToString());
        UpdateBand(I);
    }
    /// <summary>
    /// Q_Bn expose the preset's Bandwidths values; setters go through SetQ with a fixed band index.
    /// </summary>
    public double Q_B0
    {
        get { return EqualizerViewModel3.Bands[0].Bandwidths[Preset]; }
        set
        {
            SetQ(value, 0);
        }
    }

    public double Q_B1
    {
        get { return EqualizerViewModel3.Bands[1].Bandwidths[Preset]; }
        set
        {
            SetQ(value, 1);
        }
    }

    public double Q_B2
    {
        get { return EqualizerViewModel3.Bands[2].Bandwidths[Preset]; }
        set
        {
            SetQ(value, 2);
        }
    }

    public double Q_B3
    {
        get { return EqualizerViewModel3.Bands[3].Bandwidths[Preset]; }
        set
        {
            SetQ(value, 3);
        }
    }

    public double Q_B4
    {
        get { return EqualizerViewModel3.Bands[4].Bandwidths[Preset]; }
        set
        {
            SetQ(value, 4);
        }
    }

    public double Q_B5
    {
        get { return EqualizerViewModel3.Bands[5].Bandwidths[Preset]; }
        set
        {
            SetQ(value, 5);
        }
    }

    public double Q_B6
    {
        get { return EqualizerViewModel3.Bands[6].Bandwidths[Preset]; }
        set
        {
            SetQ(value, 6);
        }
    }

    public double Q_B7
    {
        get { return EqualizerViewModel3.Bands[7].Bandwidths[Preset]; }
        set
        {
            SetQ(value, 7);
        }
    }

    public double Q_B8
    {
        get { return EqualizerViewModel3.Bands[8].Bandwidths[Preset]; }
        set
        {
            SetQ(value, 8);
        }
    }

    public double Q_B9
    {
        get { return EqualizerViewModel3.Bands[9].Bandwidths[Preset]; }
        set
        {
            SetQ(value, 9);
        }
    }

    public double Q_B10
    {
        get { return EqualizerViewModel3.Bands[10].Bandwidths[Preset]; }
        set
        {
            SetQ(value, 10);
        }
    }

    public double Q_B11
    {
        get { return EqualizerViewModel3.Bands[11].Bandwidths[Preset]; }
        set
        {
            SetQ(value, 11);
        }
    }

    /// <summary>
    /// Columns 6 to 11 share the available space equally; columns 12 to 30 get zero width and
    /// collapse.
    /// </summary>
    public GridLength Band_Gridlength_6 { get { return new GridLength(1, GridUnitType.Star); } }
    public GridLength Band_Gridlength_7 { get { return new GridLength(1, GridUnitType.Star); } }
    public GridLength Band_Gridlength_8 { get { return new GridLength(1, GridUnitType.Star); } }
    public GridLength Band_Gridlength_9 { get { return new GridLength(1, GridUnitType.Star); } }
    public GridLength Band_Gridlength_10 { get { return new GridLength(1, GridUnitType.Star); } }
    public GridLength Band_Gridlength_11 { get { return new GridLength(1, GridUnitType.Star); } }
    public GridLength Band_Gridlength_12 { get { return new GridLength(0); } }
    public GridLength Band_Gridlength_13 { get { return new GridLength(0); } }
    public GridLength Band_Gridlength_14 { get { return new GridLength(0); } }
    public GridLength Band_Gridlength_15 { get { return new GridLength(0); } }
    public GridLength Band_Gridlength_16 { get { return new GridLength(0); } }
    public GridLength Band_Gridlength_17 { get { return new GridLength(0); } }
    public GridLength Band_Gridlength_18 { get { return new GridLength(0); } }
    public GridLength Band_Gridlength_19 { get { return new GridLength(0); } }
    public GridLength Band_Gridlength_20 { get { return new GridLength(0); } }
    public GridLength Band_Gridlength_21 { get { return new GridLength(0); } }
    public GridLength Band_Gridlength_22 { get { return new GridLength(0); } }
    public GridLength Band_Gridlength_23 { get { return new GridLength(0); } }
    public GridLength Band_Gridlength_24 { get { return new GridLength(0); } }
    public GridLength Band_Gridlength_25 { get { return new GridLength(0); } }
    public GridLength Band_Gridlength_26 { get { return new GridLength(0); } }
    public GridLength Band_Gridlength_27 { get { return new GridLength(0); } }
    public GridLength Band_Gridlength_28 { get { return new GridLength(0); } }
    public GridLength Band_Gridlength_29 { get { return new GridLength(0); } }
    public GridLength Band_Gridlength_30 { get { return new GridLength(0); } }

    /// <summary>
    /// These two bounds limit every gain SetBoost stores and are public so they can also be bound.
    /// </summary>
    public double EQ_Min_Boost
    {
        get { return -24; }
    }

    public double EQ_Max_Boost
    {
        get { return 20; }
    }

}
