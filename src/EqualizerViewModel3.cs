/*
 * Holds the state of a multi-band, eight-channel equalizer and turns what the user does into
 * device frames and WPF change notifications. Every band's frequency, gain, Q, filter type and
 * per-channel link flag live in the static Bands array, which the static Send methods also read.
 * Setters and commands write only the channels linked to a band, then call SendGains,
 * SendFrequencies or SendQ for that band, then raise notifications. The selected band (Band) and
 * the lowest linked channel (activeChannel) pick which values the single-value properties show.
 * SerializeBands and DeserializeBands save and restore the whole array as delimited text.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using App.Views;

public sealed class EqualizerViewModel3 : ObservableBase
{
    /// <summary>
    /// Device passed to the constructor; it is stored here and read by nothing else in this class.
    /// </summary>
    public Device TargetDevice;
    public MainWindow4 Parent;
    private int bandCount;
    /// <summary>
    /// Static, so every instance and the static Send methods share one array, and each new instance
    /// replaces it. Each element holds per-channel arrays (Frequencies, Gains, Bandwidths,
    /// FilterTypes, Enabled) that are indexed 0 to 7.
    /// </summary>
    public static FilterConfig[] Bands;
    /// <summary>
    /// Foreground brush returned by every EQ_Freq_Label_Selected_Foreground property. The
    /// constructor and RefreshAll set it to white.
    /// </summary>
    public System.Windows.Media.Brush selectedForeground;
    /// <summary>
    /// Default frequency for each band index. The caller's array is kept by reference, so later
    /// changes to its contents show up in the resets.
    /// </summary>
    private double[] defaultFrequencies;
    /// <summary>
    /// Q that the resets and ResetChannel write back.
    /// </summary>
    private double defaultQ;
    private readonly System.Windows.Input.ICommand defaultFrequencyCommand;
    private readonly System.Windows.Input.ICommand defaultGainCommand;
    private readonly System.Windows.Input.ICommand defaultQCommand;
    private readonly System.Windows.Input.ICommand defaultBandCommand;
    private readonly System.Windows.Input.ICommand defaultsCommand;
    private readonly System.Windows.Input.ICommand parametricHelpCommand;
    public HelpWindow helpWindow;
    /// <summary>
    /// Lowest-numbered channel linked to the selected band, or 0 when none is linked.
    /// UpdateActiveChannel recomputes it, and the single-value getters read through it.
    /// </summary>
    private int activeChannel;
    private string selectedMessage;
    private int size;
    private string name;
    private int band;
    private int filterTypeIndex;
    /// <summary>
    /// Last channel written by SetChannelGain or a Selected_Boost setter. The F_B setter compares
    /// against this channel, not against activeChannel.
    /// </summary>
    private int channel;
    /// <summary>
    /// Number of decimal places the Boost setters round to. With 1, a value of 3.14159 becomes 3.1.
    /// </summary>
    private int gainDecimals = 1;
    private double largeChange = 0.1;
    /// <summary>
    /// Upper bound shown for Q. SetFilterType lowers it to 1 for shelf types and restores it for
    /// the other types it handles.
    /// </summary>
    private double maxQ = SpectrumConstants.UpperThresholdDb;
    /// <summary>
    /// Display names for the filter-type combo boxes, five entries. The Selected_Filter_Type
    /// getters index this list by the integer value of a band's FilterType.
    /// </summary>
    private List<string> filterTypeList = new List<string>(new string[]
    {
        StringTable.Get(913144847),
        StringTable.Get(913144885),
        StringTable.Get(913144891),
        StringTable.Get(913144865),
        StringTable.Get(913144918),
    });
    private string filterTypeToolTip = StringTable.Get(913144927);
    private string parametricHelpText = StringTable.Get(913144975);

    /// <summary>
    /// Builds bandCount bands with 0 dB gain, the default Q and the parametric type, then wires up
    /// the commands and shows the initial state. defaultFrequencies must hold at least bandCount
    /// entries, because the loop reads one per band. The order matters: UpdateActiveChannel reads
    /// Bands[Band], so Bands has to be filled before it runs. RaiseAll then pushes the fresh values
    /// to the bindings.
    /// </summary>
    public EqualizerViewModel3(MainWindow4 parent, Device device, ref double[] defaultFrequencies, double defaultQ, int bandCount = 12)
    {
        TargetDevice = device;
        Parent = parent;
        selectedForeground = Brushes.White;
        this.bandCount = bandCount;
        this.defaultFrequencies = defaultFrequencies;
        this.defaultQ = defaultQ;
        // Replacing the static array here also changes what any other instance and the static Send
        // methods see.
        Bands = new FilterConfig[this.bandCount];
        for (int index = 0; index != this.bandCount; index++)
        {
            // The literal 8 passed to each band matches the eight channels that every loop in this
            // class walks.
            Bands[index] = new FilterConfig(defaultFrequencies[index], 0d, defaultQ, index, 8, FilterType.filter_type_parametric);
        }
        defaultFrequencyCommand = new Apex.MVVM.Command(OnDefaultFrequencies, true);
        defaultGainCommand = new Apex.MVVM.Command(OnDefaultGains, true);
        defaultQCommand = new Apex.MVVM.Command(OnDefaultQ, true);
        defaultBandCommand = new Apex.MVVM.Command(new Action<object>(OnDefaultBand), true);
        parametricHelpCommand = new Apex.MVVM.Command(ToggleHelpWindow, true);
        defaultsCommand = new Apex.MVVM.Command(new Action<object>(OnDefaults), true);
        Initialize();
        UpdateActiveChannel();
        RaiseAll();
    }

    public System.Windows.Input.ICommand Default_Selected_Freq { get { return defaultFrequencyCommand; } }
    public System.Windows.Input.ICommand Default_Selected_Gain { get { return defaultGainCommand; } }
    public System.Windows.Input.ICommand Default_Selected_Q { get { return defaultQCommand; } }
    public System.Windows.Input.ICommand Button_Default_Band { get { return defaultBandCommand; } }
    public System.Windows.Input.ICommand Defaults { get { return defaultsCommand; } }
    public System.Windows.Input.ICommand Button_Parametric_Help { get { return parametricHelpCommand; } }

    /// <summary>
    /// Command handler that resets one field for all bands, chosen by the command parameter's text.
    /// Each reset passes true, so the confirmation dialog can still appear. If the text matches
    /// none of the three keys, nothing is reset, but RaiseAll still runs. A null parameter fails at
    /// ToString.
    /// </summary>
    private void OnDefaults(object parameter)
    {
        string target = parameter.ToString();
        if (target == StringTable.Get(913144232))
        {
            ResetFrequencies(true);
        }
        else if (target == StringTable.Get(913144283))
        {
            ResetGains(true);
        }
        else if (target == StringTable.Get(913144270))
        {
            ResetQ(true);
        }
        RaiseAll();
    }

    /// <summary>
    /// Selects the band given as text, then resets it after confirmation. Text that fails to parse
    /// leaves selected at 0, so band 0 gets selected. The band stays selected even if the user then
    /// declines the reset.
    /// </summary>
    private void OnDefaultBand(object parameter)
    {
        int selected;
        int.TryParse((string)parameter, out selected);
        Band = selected;
        ResetSelectedBand();
    }

    /// <summary>
    /// Cycles the help window through three states. If it was never created, one is created and
    /// shown. If it is open, it is closed. If it was closed, a new one is created, because a closed
    /// WPF Window cannot be shown again.
    /// </summary>
    private void ToggleHelpWindow()
    {
        if (helpWindow == null)
        {
            helpWindow = new HelpWindow(StringTable.Get(913144306)) { Model = { Content_Text = Parametric_help_text } };
            helpWindow.Show();
            return;
        }
        if (helpWindow.IsLoaded)
        {
            helpWindow.Close();
            return;
        }
        helpWindow = new HelpWindow(StringTable.Get(913144306)) { Model = { Content_Text = Parametric_help_text } };
        helpWindow.Show();
    }

    /// <summary>
    /// Asks before resetting unless the application setting turns the popup off. Answering No
    /// leaves the band untouched. Otherwise all four fields of the selected band are reset on its
    /// linked channels.
    /// </summary>
    private void ResetSelectedBand()
    {
        if (!CALRELIO.Properties.Settings.Default.Disable_Preset_Popup &&
            MessageBox.Show(StringTable.Get(913144300), ResourceStrings2.Warning(), MessageBoxButton.YesNo) == MessageBoxResult.No)
        {
            return;
        }
        ResetBand(Band, true, true, true, true);
    }

    private void OnDefaultFrequencies()
    {
        ResetFrequencies(true);
    }

    /// <summary>
    /// Writes each band's default frequency and the parametric type into the band's linked channels
    /// only, then sends one frequency frame per band. When confirm is false, or the popup setting
    /// is off, no dialog is shown. Unlinked channels keep their values, even though the frame for
    /// their band is still sent.
    /// </summary>
    private void ResetFrequencies(bool confirm)
    {
        if (!CALRELIO.Properties.Settings.Default.Disable_Preset_Popup && confirm &&
            MessageBox.Show(ResourceStrings2.ResetFrequenciesQuestion(), ResourceStrings2.Warning(), MessageBoxButton.YesNo) == MessageBoxResult.No)
        {
            return;
        }
        for (int index = 0; index != bandCount; index++)
        {
            for (int ch = 0; ch != 8; ch++)
            {
                if (Bands[index].Enabled[ch])
                {
                    Bands[index].Frequencies[ch] = defaultFrequencies[index];
                    Bands[index].FilterTypes[ch] = FilterType.filter_type_parametric;
                }
            }
            SendFrequencies(index, false);
        }
        RaiseAll();
    }

    private void OnDefaultQ()
    {
        ResetQ(true);
    }

    /// <summary>
    /// Same pattern as ResetFrequencies, but writes defaultQ into the linked channels and sends one
    /// Q frame per band.
    /// </summary>
    private void ResetQ(bool confirm)
    {
        if (!CALRELIO.Properties.Settings.Default.Disable_Preset_Popup && confirm &&
            MessageBox.Show(ResourceStrings2.ResetQQuestion(), ResourceStrings2.Warning(), MessageBoxButton.YesNo) == MessageBoxResult.No)
        {
            return;
        }
        for (int index = 0; index != bandCount; index++)
        {
            for (int ch = 0; ch != 8; ch++)
            {
                if (Bands[index].Enabled[ch])
                {
                    Bands[index].Bandwidths[ch] = defaultQ;
                    Bands[index].FilterTypes[ch] = FilterType.filter_type_parametric;
                }
            }
            SendQ(index, false);
        }
        DeviceLink.EnsureInitialized();
        RaiseAll();
    }

    private void OnDefaultGains()
    {
        ResetGains(true);
    }

    /// <summary>
    /// After the optional confirmation, delegates to ResetAllGainsAndTypes. That method walks
    /// twelve bands, not bandCount.
    /// </summary>
    private void ResetGains(bool confirm)
    {
        if (!CALRELIO.Properties.Settings.Default.Disable_Preset_Popup && confirm &&
            MessageBox.Show(StringTable.Get(913143928), ResourceStrings2.Warning(), MessageBoxButton.YesNo) == MessageBoxResult.No)
        {
            return;
        }
        ResetAllGainsAndTypes();
        DeviceLink.EnsureInitialized();
        RaiseAll();
    }

    /// <summary>
    /// Re-reads the active channel, then notifies the per-band names for indices 30 down to 0, the
    /// per-channel names for 0 to 7, and the selected-band names. Always returns true.
    /// </summary>
    public bool RefreshAll()
    {
        selectedForeground = Brushes.White;
        UpdateActiveChannel();
        for (int index = 30; index != -1; index--)
        {
            RaiseBandProperties(index);
        }
        for (int ch = 0; ch != 8; ch++)
        {
            RaiseChannelProperties(ch);
        }
        RaiseSelectedProperties();
        return true;
    }

    /// <summary>
    /// Each notification name is a prefix followed by the band number. For index 3, for example,
    /// the prefix plus "3" is raised, and the bindings re-query that band's property.
    /// </summary>
    public void RaiseBandProperties(int index)
    {
        RaisePropertyChanged(StringTable.Get(913149686) + index.ToString());
        RaisePropertyChanged(StringTable.Get(913144027) + index.ToString());
        RaisePropertyChanged(StringTable.Get(913149635) + index.ToString());
        RaisePropertyChanged(StringTable.Get(913149688) + index.ToString());
    }

    public void RaiseChannelProperties(int ch)
    {
        RaisePropertyChanged(StringTable.Get(913144032) + ch.ToString());
        RaisePropertyChanged(StringTable.Get(913143570) + ch.ToString());
        RaisePropertyChanged(StringTable.Get(913143565) + ch.ToString());
    }

    public void RaiseSelectedProperties()
    {
        RaisePropertyChanged(StringTable.Get(913143588));
        RaisePropertyChanged(StringTable.Get(913143645));
        RaisePropertyChanged(StringTable.Get(913143666));
        RaisePropertyChanged(StringTable.Get(913143660));
        RaisePropertyChanged(StringTable.Get(913143692));
        RaisePropertyChanged(StringTable.Get(913143724));
    }

    public void Initialize()
    {
    }

    public double Max_Gain { get { return 20d; } }
    public double Min_Gain { get { return -24d; } }

    /// <summary>
    /// Finds the lowest and highest gain among the selected band's linked channels. The start
    /// values are inverted (min at the top limit, max at the bottom), so the first linked channel
    /// replaces both. For gains 3 and −5 on linked channels, the result is min −5 and max 3. With
    /// no linked channel, the inverted pair comes back as is.
    /// </summary>
    private void GetLinkedGainRange(out double minGain, out double maxGain)
    {
        minGain = 20d;
        maxGain = -24d;
        for (int ch = 0; ch != 8; ch++)
        {
            if (Bands[Band].Enabled[ch])
            {
                minGain = Math.Min(minGain, Bands[Band].Gains[ch]);
                maxGain = Math.Max(maxGain, Bands[Band].Gains[ch]);
            }
        }
    }

    /// <summary>
    /// True when at least one channel is linked to the selected band, which covers both the
    /// all-linked and the partly-linked states.
    /// </summary>
    public bool Equalizer_IsEnabled
    {
        get { return GetLinkState() != false; }
    }

    /// <summary>
    /// Gain applies only to shelf and parametric filters. The check looks at the active channel's
    /// type on the selected band.
    /// </summary>
    public bool Parametric_Gain_IsEnabled
    {
        get
        {
            FilterType type = Bands[Band].FilterTypes[activeChannel];
            return type == FilterType.filter_type_high_shelf ||
                type == FilterType.filter_type_low_shelf ||
                type == FilterType.filter_type_parametric;
        }
    }

    public bool Parametric_Freq_IsEnabled
    {
        get
        {
            // Enable_Parametric is a constant true, so only the type test decides here.
            if (!Enable_Parametric) return false;
            FilterType type = Bands[Band].FilterTypes[activeChannel];
            return type == FilterType.filter_type_high_pass ||
                type == FilterType.filter_type_low_pass ||
                type == FilterType.filter_type_high_shelf ||
                type == FilterType.filter_type_low_shelf ||
                type == FilterType.filter_type_parametric ||
                type == FilterType.filter_type_1st_all_pass ||
                type == FilterType.filter_type_2nd_all_pass;
        }
    }

    public bool Parametric_Q_IsEnabled
    {
        get
        {
            if (!Enable_Parametric) return false;
            FilterType type = Bands[Band].FilterTypes[activeChannel];
            return type == FilterType.filter_type_high_pass ||
                type == FilterType.filter_type_low_pass ||
                type == FilterType.filter_type_2nd_all_pass ||
                type == FilterType.filter_type_high_shelf ||
                type == FilterType.filter_type_low_shelf ||
                type == FilterType.filter_type_parametric;
        }
    }

    /// <summary>
    /// True if any of the eight channels is linked to the given band. The combo-box properties
    /// below use it for bands 0 to 11.
    /// </summary>
    private bool HasLinkedChannel(int index)
    {
        for (int ch = 0; ch != 8; ch++)
        {
            if (Bands[index].Enabled[ch]) return true;
        }
        return false;
    }

    public bool ComboBox_IsEnabled_B0 { get { return HasLinkedChannel(0); } }
    public bool ComboBox_IsEnabled_B1 { get { return HasLinkedChannel(1); } }
    public bool ComboBox_IsEnabled_B2 { get { return HasLinkedChannel(2); } }
    public bool ComboBox_IsEnabled_B3 { get { return HasLinkedChannel(3); } }
    public bool ComboBox_IsEnabled_B4 { get { return HasLinkedChannel(4); } }
    public bool ComboBox_IsEnabled_B5 { get { return HasLinkedChannel(5); } }
    public bool ComboBox_IsEnabled_B6 { get { return HasLinkedChannel(6); } }
    public bool ComboBox_IsEnabled_B7 { get { return HasLinkedChannel(7); } }
    public bool ComboBox_IsEnabled_B8 { get { return HasLinkedChannel(8); } }
    public bool ComboBox_IsEnabled_B9 { get { return HasLinkedChannel(9); } }
    public bool ComboBox_IsEnabled_B10 { get { return HasLinkedChannel(10); } }
    public bool ComboBox_IsEnabled_B11 { get { return HasLinkedChannel(11); } }

    /// <summary>
    /// Decides whether band index shows a Q control. It reads channel 0's filter type, whichever
    /// channels are linked. It returns false for bypass or when no channel is linked. Otherwise Q
    /// is allowed for parametric, second-order all-pass, shelf and pass types, but not for the
    /// first-order all-pass.
    /// </summary>
    private bool IsQEnabled(int index)
    {
        FilterType type = Bands[index].FilterTypes[0];
        if (type == FilterType.filter_type_bypass) return false;
        int linked = 0;
        for (int ch = 0; ch != 8; ch++)
        {
            if (Bands[index].Enabled[ch]) linked++;
        }
        if (linked == 0) return false;
        if (!Enable_Parametric) return false;
        return type == FilterType.filter_type_parametric ||
            type == FilterType.filter_type_2nd_all_pass ||
            type == FilterType.filter_type_low_shelf ||
            type == FilterType.filter_type_high_shelf ||
            type == FilterType.filter_type_low_pass ||
            type == FilterType.filter_type_high_pass;
    }

    public bool Enable_Parametric
    {
        get { return true; }
    }

    /// <summary>
    /// Like IsQEnabled, but gain is allowed only for parametric and shelf types. It first bails out
    /// when the band's enabled mask is zero.
    /// </summary>
    private bool IsGainEnabled(int index)
    {
        if (Bands[index].GetEnabledMask() == 0) return false;
        FilterType type = Bands[index].FilterTypes[0];
        if (type == FilterType.filter_type_bypass) return false;
        int linked = 0;
        for (int ch = 0; ch != 8; ch++)
        {
            if (Bands[index].Enabled[ch]) linked++;
        }
        if (linked == 0) return false;
        return type == FilterType.filter_type_parametric ||
            type == FilterType.filter_type_low_shelf ||
            type == FilterType.filter_type_high_shelf;
    }

    public bool Gain_IsEnabled_B0 { get { return IsGainEnabled(0); } }
    public bool Gain_IsEnabled_B1 { get { return IsGainEnabled(1); } }
    public bool Gain_IsEnabled_B2 { get { return IsGainEnabled(2); } }
    public bool Gain_IsEnabled_B3 { get { return IsGainEnabled(3); } }
    public bool Gain_IsEnabled_B4 { get { return IsGainEnabled(4); } }
    public bool Gain_IsEnabled_B5 { get { return IsGainEnabled(5); } }
    public bool Gain_IsEnabled_B6 { get { return IsGainEnabled(6); } }
    public bool Gain_IsEnabled_B7 { get { return IsGainEnabled(7); } }
    public bool Gain_IsEnabled_B8 { get { return IsGainEnabled(8); } }
    public bool Gain_IsEnabled_B9 { get { return IsGainEnabled(9); } }
    public bool Gain_IsEnabled_B10 { get { return IsGainEnabled(10); } }
    public bool Gain_IsEnabled_B11 { get { return IsGainEnabled(11); } }

    public bool Q_IsEnabled_B0 { get { return IsQEnabled(0); } }
    public bool Q_IsEnabled_B1 { get { return IsQEnabled(1); } }
    public bool Q_IsEnabled_B2 { get { return IsQEnabled(2); } }
    public bool Q_IsEnabled_B3 { get { return IsQEnabled(3); } }
    public bool Q_IsEnabled_B4 { get { return IsQEnabled(4); } }
    public bool Q_IsEnabled_B5 { get { return IsQEnabled(5); } }
    public bool Q_IsEnabled_B6 { get { return IsQEnabled(6); } }
    public bool Q_IsEnabled_B7 { get { return IsQEnabled(7); } }
    public bool Q_IsEnabled_B8 { get { return IsQEnabled(8); } }
    public bool Q_IsEnabled_B9 { get { return IsQEnabled(9); } }
    public bool Q_IsEnabled_B10 { get { return IsQEnabled(10); } }
    public bool Q_IsEnabled_B11 { get { return IsQEnabled(11); } }

    /// <summary>
    /// Moves every linked channel of the selected band by the same amount, so their offsets from
    /// each other are kept. The delta is the requested gain minus the active channel's current
    /// gain. It is then shrunk so that no linked channel passes 20 or −24 dB. For example, linked
    /// gains 2 and 18 with a request of 10 give a delta of 8; 18 + 8 = 26 passes 20, so the delta
    /// becomes 2 and the gains end at 4 and 20.
    /// </summary>
    private void ApplyGainToLinked(double gain)
    {
        // Refreshes activeChannel first, so the delta is measured against the lowest linked
        // channel of the band selected right now.
        UpdateActiveChannel();
        double minGain, maxGain;
        GetLinkedGainRange(out minGain, out maxGain);
        double delta = gain - Bands[Band].Gains[activeChannel];
        // Caps the upward shift so the highest linked gain lands on 20 at most.
        delta = delta + maxGain > 20d ? 20d - maxGain : delta;
        // Caps the downward shift so the lowest linked gain lands on −24 at least. This check runs
        // second, so it wins if both limits bite.
        delta = delta + minGain < -24d ? -24d - minGain : delta;
        for (int ch = 0; ch != 8; ch++)
        {
            if (Bands[Band].Enabled[ch])
            {
                double channelGain = Bands[Band].Gains[ch] + delta;
                SetChannelGain(ch, channelGain);
                RaisePropertyChanged(StringTable.Get(913143565) + ch.ToString());
            }
        }
        RaisePropertyChanged(StringTable.Get(913143588));
        RaisePropertyChanged(StringTable.Get(913143645));
        RaisePropertyChanged(StringTable.Get(913143666));
        RaisePropertyChanged(StringTable.Get(913149688) + Band.ToString());
        RaisePropertyChanged(StringTable.Get(913149635) + Band.ToString());
        // One gain frame for the whole band, sent after all eight channels have been updated in
        // memory.
        SendGains(Band, false);
    }

    /// <summary>
    /// Restores one channel's frequency, Q and type whether or not that channel is linked, and
    /// leaves its gain as it is. It then sends all three frames for the band, because each frame
    /// carries every channel.
    /// </summary>
    public void ResetChannel(int ch, int index)
    {
        Bands[index].Frequencies[ch] = defaultFrequencies[index];
        Bands[index].Bandwidths[ch] = defaultQ;
        Bands[index].FilterTypes[ch] = FilterType.filter_type_parametric;
        SendGains(index, false);
        SendFrequencies(index, false);
        SendQ(index, false);
        RaisePropertyChanged(StringTable.Get(913149635) + index.ToString());
        RaisePropertyChanged(StringTable.Get(913149688) + index.ToString());
        RaisePropertyChanged(StringTable.Get(913143588));
        RaisePropertyChanged(StringTable.Get(913143645));
        RaisePropertyChanged(StringTable.Get(913143666));
        RaisePropertyChanged(StringTable.Get(913143745));
    }

    /// <summary>
    /// Resets only the channels linked to band index; each flag picks which field is reset. All
    /// three frames are sent and everything is re-notified even when every flag is false.
    /// </summary>
    public void ResetBand(int index, bool resetGain, bool resetQ, bool resetFrequency, bool resetType)
    {
        for (int ch = 0; ch != 8; ch++)
        {
            if (Bands[index].Enabled[ch])
            {
                if (resetFrequency) Bands[index].Frequencies[ch] = defaultFrequencies[index];
                if (resetQ) Bands[index].Bandwidths[ch] = defaultQ;
                if (resetGain) Bands[index].Gains[ch] = 0d;
                if (resetType) Bands[index].FilterTypes[ch] = FilterType.filter_type_parametric;
            }
        }
        SendGains(index, false);
        SendFrequencies(index, false);
        SendQ(index, false);
        RaiseAll();
    }

    public int Size
    {
        get { return size; }
        set { size = value; }
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    /// <summary>
    /// Builds the column header that matches the saved band text: a leading part with Name, then
    /// five groups of twelve column names (one format per field, filled with band numbers 0 to 11),
    /// then the row terminator. The group count and order mirror the fields that SerializeBands
    /// writes for each channel.
    /// </summary>
    public string Header
    {
        get
        {
            string header = StringTable.Get(913168237) + Name + StringTable.Get(913161211);
            for (int i = 0; i != 12; i++)
            {
                header += string.Format(StringTable.Get(913143781), i);
            }
            for (int i = 0; i != 12; i++)
            {
                header += string.Format(StringTable.Get(913143317), i);
            }
            for (int i = 0; i != 12; i++)
            {
                header += string.Format(StringTable.Get(913143301), i);
            }
            for (int i = 0; i != 12; i++)
            {
                header += string.Format(StringTable.Get(913143350), i);
            }
            for (int i = 0; i != 12; i++)
            {
                header += string.Format(StringTable.Get(913143329), i);
            }
            header += StringTable.Get(913147678);
            return header;
        }
    }

    /// <summary>
    /// Writes one row per channel (0 to 7). Each row has a leading token, then bandCount
    /// frequencies, gains and Q values, then filter types as integers, then link flags, then a
    /// terminator. Numbers are formatted with the invariant culture so DeserializeBands can parse
    /// them on any locale. Size records the length of the text.
    /// </summary>
    public string SerializeBands()
    {
        string result = string.Empty;
        for (int ch = 0; ch != 8; ch++)
        {
            result += StringTable.Get(913143391);
            int index = 0;
            for (; index != bandCount; index++)
            {
                result += string.Format(CultureInfo.InvariantCulture, StringTable.Get(913151878), Bands[index].Frequencies[ch]);
            }
            index = 0;
            for (; index != bandCount; index++)
            {
                result += string.Format(CultureInfo.InvariantCulture, StringTable.Get(913151892), Bands[index].Gains[ch]);
            }
            index = 0;
            for (; index != bandCount; index++)
            {
                result += string.Format(CultureInfo.InvariantCulture, StringTable.Get(913151892), Bands[index].Bandwidths[ch]);
            }
            index = 0;
            for (; index != bandCount; index++)
            {
                result += string.Format(StringTable.Get(913148169), (int)Bands[index].FilterTypes[ch]);
            }
            index = 0;
            for (; index != bandCount; index++)
            {
                // A bool formats as True or False whatever the culture, which is what bool.Parse
                // in DeserializeBands expects.
                result += string.Format(StringTable.Get(913148169), Bands[index].Enabled[ch]);
            }
            result += StringTable.Get(913147678);
        }
        Size = result.Length;
        return result;
    }

    /// <summary>
    /// Reads text in the layout SerializeBands writes, after splitting it on commas. The first
    /// field must be one of two marker strings, or an exception is thrown. Channel blocks are read
    /// in the same field order as they are written. Too few fields throws IndexOutOfRangeException,
    /// and a malformed number throws FormatException. In either case some bands may already have
    /// been overwritten.
    /// </summary>
    public void DeserializeBands(string data)
    {
        int position = 0;
        string[] fields = data.Split(new char[] { ',' });
        if (fields[position] != StringTable.Get(913143374) && fields[position] != StringTable.Get(913143408))
        {
            throw new Exception(StringTable.Get(913143404));
        }
        position++;
        for (int ch = 0; ch != 8; ch++)
        {
            int index = 0;
            for (; index != bandCount; index++)
            {
                Bands[index].Frequencies[ch] = double.Parse(fields[position++], CultureInfo.InvariantCulture);
            }
            index = 0;
            for (; index != bandCount; index++)
            {
                Bands[index].Gains[ch] = double.Parse(fields[position++], CultureInfo.InvariantCulture);
            }
            index = 0;
            for (; index != bandCount; index++)
            {
                Bands[index].Bandwidths[ch] = double.Parse(fields[position++], CultureInfo.InvariantCulture);
            }
            // Data from a configuration older than version 11 carries no types or link flags here.
            // Those keep their current values, and the position skips a fixed 12 fields.
            if (Device.LoadedConfigVersion >= 11)
            {
                index = 0;
                for (; index != bandCount; index++)
                {
                    Bands[index].FilterTypes[ch] = (FilterType)int.Parse(fields[position++]);
                }
                index = 0;
                for (; index != bandCount; index++)
                {
                    Bands[index].Enabled[ch] = bool.Parse(fields[position++]);
                }
            }
            else
            {
                position += 12;
            }
            // Steps over one field after each channel's block. Each row must therefore hold
            // exactly one field beyond the values read, or every later value shifts.
            position++;
        }
        for (int index = 0; index != bandCount; index++)
        {
            // mute is true here, so each frame's mask byte is 255 instead of the band's enabled
            // mask.
            SendGains(index, true);
            SendFrequencies(index, true);
            SendQ(index, true);
        }
        RaiseAll();
    }

    /// <summary>
    /// Saving and loading through one property. Reading runs SerializeBands and updates Size;
    /// writing runs DeserializeBands.
    /// </summary>
    public string Serialize
    {
        get { return SerializeBands(); }
        set { DeserializeBands(value); }
    }

    /// <summary>
    /// Selects band index and sets each channel's link flag from one bit of mask, with bit 0 for
    /// channel 0. A mask of 5 (binary 101), for example, links channels 0 and 2 and unlinks the
    /// rest. An index of 12 or more is logged and replaced by 0. Each SetLinked call copies
    /// settings and raises every notification, so this runs eight full refreshes.
    /// </summary>
    public void SetLinkMask(byte mask, byte index)
    {
        if (index >= 12)
        {
            Device.Logger.Error(string.Format(StringTable.Get(913143477), index));
            index = 0;
        }
        Band = index;
        for (int ch = 0; ch != 8; ch++)
        {
            int bit = 1 << ch;
            SetLinked(ch, (bit & mask) != 0);
        }
        UpdateActiveChannel();
    }

    /// <summary>
    /// Notifies every name the view binds to: three per channel, eight per band up to bandCount, a
    /// fixed list of single names, then the band-selection flags. If the first per-channel
    /// notification returns false, the method returns at once and skips everything after it.
    /// </summary>
    public void RaiseAll()
    {
        for (int ch = 0; ch != 8; ch++)
        {
            if (!RaisePropertyChanged(StringTable.Get(913144032) + ch.ToString())) return;
            RaisePropertyChanged(StringTable.Get(913143565) + ch.ToString());
            RaisePropertyChanged(StringTable.Get(913143570) + ch.ToString());
        }
        for (int index = 0; index != bandCount; index++)
        {
            RaisePropertyChanged(StringTable.Get(913149686) + index.ToString());
            RaisePropertyChanged(StringTable.Get(913149635) + index.ToString());
            RaisePropertyChanged(StringTable.Get(913149688) + index.ToString());
            RaisePropertyChanged(StringTable.Get(913144027) + index.ToString());
            RaisePropertyChanged(string.Format(StringTable.Get(913143469), index));
            RaisePropertyChanged(string.Format(StringTable.Get(913143500), index));
            RaisePropertyChanged(string.Format(StringTable.Get(913143527), index));
            RaisePropertyChanged(string.Format(StringTable.Get(913143069), index));
        }
        RaisePropertyChanged(StringTable.Get(913143745));
        RaisePropertyChanged(StringTable.Get(913143588));
        RaisePropertyChanged(StringTable.Get(913143666));
        RaisePropertyChanged(StringTable.Get(913143645));
        RaisePropertyChanged(StringTable.Get(913165604));
        RaisePropertyChanged(StringTable.Get(913143103));
        RaisePropertyChanged(StringTable.Get(913143692));
        RaisePropertyChanged(StringTable.Get(913143660));
        RaisePropertyChanged(StringTable.Get(913143724));
        RaisePropertyChanged(StringTable.Get(913143086));
        RaisePropertyChanged(StringTable.Get(913143110));
        RaisePropertyChanged(StringTable.Get(913143164));
        RaisePropertyChanged(StringTable.Get(913143184));
        RaisePropertyChanged(StringTable.Get(913143220));
        RaisePropertyChanged(StringTable.Get(913143253));
        RaisePropertyChanged(StringTable.Get(913143666));
        RaisePropertyChanged(StringTable.Get(913175324));
        RaisePropertyChanged(StringTable.Get(913143257));
        RaisePropertyChanged(StringTable.Get(913143280));
        RaisePropertyChanged(StringTable.Get(913143275));
        RaisePropertyChanged(StringTable.Get(913142786));
        RaisePropertyChanged(StringTable.Get(913151949));
        RaisePropertyChanged(StringTable.Get(913142845));
        RaisePropertyChanged(StringTable.Get(913142864));
        RaisePropertyChanged(StringTable.Get(913142901));
        RaisePropertyChanged(StringTable.Get(913142891));
        RaisePropertyChanged(StringTable.Get(913142913));
        RaiseBandSelection();
    }

    /// <summary>
    /// Raises the selection flag names for bands 0 to 11, one per Band_Selected property.
    /// </summary>
    private void RaiseBandSelection()
    {
        for (int index = 0; index != 12; index++)
        {
            RaisePropertyChanged(StringTable.Get(913142946) + index.ToString());
        }
    }

    /// <summary>
    /// Shows the wait cursor while the gain and type of twelve bands are reset on their linked
    /// channels. Frequencies and Q are kept. Each ResetBand call sends three frames and runs a full
    /// RaiseAll, so this sends 36 frames.
    /// </summary>
    internal void ResetAllGainsAndTypes()
    {
        Mouse.OverrideCursor = Cursors.Wait;
        for (int index = 0; index != 12; index++)
        {
            ResetBand(index, true, false, false, true);
            RaisePropertyChanged(StringTable.Get(913149686) + index.ToString());
        }
        Mouse.OverrideCursor = null;
    }

    public double LargeChange
    {
        get { return largeChange; }
        set { largeChange = value; }
    }

    /// <summary>
    /// One-based band number for text entry. The setter clamps input to 1 to 12 before converting:
    /// 0 selects band 0 and 15 selects band 11. It then refreshes everything through SelectBand.
    /// </summary>
    public int BandText
    {
        get { return Band + 1; }
        set
        {
            int selected = value > 12 ? 12 : value;
            selected = value < 1 ? 1 : selected;
            SelectBand(selected - 1);
        }
    }

    /// <summary>
    /// The setter maps 37 and above to 0 and stores anything lower as is, including negative
    /// values. Selecting band 0 scrolls the levels view to its left end and band 30 to its right
    /// end. Only one notification is raised, so callers that need the whole view updated call
    /// RaiseAll themselves, as SelectBand does.
    /// </summary>
    public int Band
    {
        get { return band; }
        set
        {
            if (value >= 37)
            {
                value = 0;
            }
            if (value == 0)
            {
                DeviceLink.Connection.LevelsScrollViewer.ScrollToLeftEnd();
            }
            else if (value == 30)
            {
                DeviceLink.Connection.LevelsScrollViewer.ScrollToRightEnd();
            }
            band = value;
            RaisePropertyChanged(StringTable.Get(913165604));
        }
    }

    public bool Band_Selected_B0 { get { return Band == 0; } }
    public bool Band_Selected_B1 { get { return Band == 1; } }
    public bool Band_Selected_B2 { get { return Band == 2; } }
    public bool Band_Selected_B3 { get { return Band == 3; } }
    public bool Band_Selected_B4 { get { return Band == 4; } }
    public bool Band_Selected_B5 { get { return Band == 5; } }
    public bool Band_Selected_B6 { get { return Band == 6; } }
    public bool Band_Selected_B7 { get { return Band == 7; } }
    public bool Band_Selected_B8 { get { return Band == 8; } }
    public bool Band_Selected_B9 { get { return Band == 9; } }
    public bool Band_Selected_B10 { get { return Band == 10; } }
    public bool Band_Selected_B11 { get { return Band == 11; } }

    public int Max_Bands
    {
        get { return 12; }
    }

    public void SelectBand(int index)
    {
        Band = index;
        RaiseAll();
    }

    /// <summary>
    /// Selects a band and, if refresh is false, skips the full notification pass, for callers that
    /// refresh once after several changes.
    /// </summary>
    public void SelectBand(int index, bool refresh)
    {
        Band = index;
        if (refresh) RaiseAll();
    }

    /// <summary>
    /// Flips the link flag of the channel whose number is given as text in uid. Text that does not
    /// parse does nothing, and mode is not read.
    /// </summary>
    public void ToggleLinked(int mode, string uid)
    {
        int ch;
        if (int.TryParse(uid, out ch)) SetLinked(ch, !Bands[Band].Enabled[ch]);
    }

    /// <summary>
    /// Sends all three frames for every element of Bands, with real masks. This walks Bands.Length,
    /// not bandCount.
    /// </summary>
    public void SendAllBands()
    {
        for (int index = 0; index != Bands.Length; index++)
        {
            SendGains(index, false);
            SendFrequencies(index, false);
            SendQ(index, false);
        }
    }

    public void WriteEqualizer() => SendAllBands();

    /// <summary>
    /// Read: false when no channel of the selected band is linked, true when all eight are, null
    /// otherwise. Write: true links all eight channels and false or null unlinks them.
    /// activeChannel is set to 0 first, so on linking, channel 0 becomes the one whose type and
    /// gain are copied to the others.
    /// </summary>
    public bool? Linked_All
    {
        get { return GetLinkState(); }
        set
        {
            bool linked = value == true;
            activeChannel = 0;
            for (int ch = 0; ch != 8; ch++)
            {
                SetLinked(ch, linked);
                RaisePropertyChanged(StringTable.Get(913144032) + ch.ToString());
            }
            for (int index = 0; index != 12; index++)
            {
                RaisePropertyChanged(StringTable.Get(913149686) + index.ToString());
            }
            RaiseAll();
            // Only the selected band's frames are sent, followed by the enabled masks of twelve
            // bands.
            SendFrequencies(Band, false);
            SendGains(Band, false);
            SendQ(Band, false);
            SendEnabledMasks();
        }
    }

    /// <summary>
    /// Packs the enabled mask of bands 0 to 11 into one 65-byte frame. Three fixed header bytes are
    /// followed by twelve mask bytes at offsets 3 to 14, and the rest stays zero. RaiseAll runs
    /// before the send. The result of SendFrame is returned.
    /// </summary>
    private bool SendEnabledMasks()
    {
        byte[] frame = new byte[65];
        frame[0] = 0;
        frame[1] = 165;
        frame[2] = 73;
        int position = 3;
        for (int index = 0; index != 12; index++)
        {
            frame[position++] = Bands[index].GetEnabledMask();
        }
        RaiseAll();
        return DeviceLink.SendFrame(ref frame, true);
    }

    public bool LedFlashing
    {
        get { return false; }
    }

    /// <summary>
    /// Counts linked channels on the selected band and maps them onto three states: 0 gives false,
    /// 8 gives true, anything between gives null.
    /// </summary>
    private bool? GetLinkState()
    {
        int linked = 0;
        for (int ch = 0; ch != 8; ch++)
        {
            if (Bands[Band].Enabled[ch]) linked++;
        }
        switch (linked)
        {
            case 0: return false;
            case 8: return true;
            default: return null;
        }
    }

    /// <summary>
    /// Sets one channel's link flag and then makes the linked channels agree with the active
    /// channel. Without Link_All_Bands, only the selected band changes: every other linked channel
    /// takes the active channel's filter type, and also its gain when that type is not parametric.
    /// With Link_All_Bands, the flag is set on twelve bands. When linking, every other channel of
    /// those bands, linked or not, takes the active channel's type, and its gain too for
    /// non-parametric types.
    /// </summary>
    public void SetLinked(int ch, bool linked)
    {
        Bands[Band].Enabled[ch] = linked;
        if (Link_All_Bands)
        {
            for (int index = 0; index != 12; index++)
            {
                Bands[index].Enabled[ch] = linked;
                if (linked)
                {
                    for (int other = 0; other != 8; other++)
                    {
                        if (other != activeChannel)
                        {
                            Bands[index].FilterTypes[other] = Bands[index].FilterTypes[activeChannel];
                            // The type was copied on the line above, so this compares the active
                            // channel's type, and parametric gains stay separate for each channel.
                            if (Bands[index].FilterTypes[other] != FilterType.filter_type_parametric)
                            {
                                Bands[index].Gains[other] = Bands[index].Gains[activeChannel];
                            }
                        }
                    }
                }
            }
            // The link change can move the lowest linked channel, so activeChannel is recomputed
            // before the view is refreshed.
            UpdateActiveChannel();
            RaiseAll();
            return;
        }
        for (int other = 0; other != 8; other++)
        {
            if (other != activeChannel && Bands[Band].Enabled[other])
            {
                Bands[Band].FilterTypes[other] = Bands[Band].FilterTypes[activeChannel];
                if (Bands[Band].FilterTypes[activeChannel] != FilterType.filter_type_parametric)
                {
                    Bands[Band].Gains[other] = Bands[Band].Gains[activeChannel];
                }
            }
        }
        UpdateActiveChannel();
        RaiseAll();
    }

    /// <summary>
    /// The link warning shows only when no channel is linked to the selected band.
    /// </summary>
    public Visibility LinkWarningVisibility
    {
        get
        {
            if (GetLinkState() != false) return Visibility.Hidden;
            return Visibility.Visible;
        }
    }

    /// <summary>
    /// Maps frequency onto a log10 slider scale, so each decade gets equal travel: 1000 Hz reads as
    /// 3, and a slider value of 2 sets 100 Hz. The set value goes through Selected_Band_Freq, which
    /// clamps it.
    /// </summary>
    public double Slider_LogControlFreq
    {
        get { return Math.Log10(Selected_Band_Freq); }
        set
        {
            Selected_Band_Freq = Math.Pow(10d, value);
            RaisePropertyChanged(StringTable.Get(913143745));
        }
    }

    public double EQ_Max_Gain { get { return 20d; } }
    public double EQ_Min_Gain { get { return -24d; } }

    public double Min_Q
    {
        get { return SpectrumConstants.SmoothingFactor; }
    }

    /// <summary>
    /// Bound Q ceiling. SetField notifies the view whenever SetFilterType changes it.
    /// </summary>
    public double Max_Q
    {
        get { return maxQ; }
        set { SetField(ref maxQ, value, StringTable.Get(913143253)); }
    }

    /// <summary>
    /// Clamps the requested gain to −24 to 20 dB, then moves all linked channels of the selected
    /// band by the same delta through ApplyGainToLinked, which sends the gain frame.
    /// </summary>
    public double Selected_Band_Gain
    {
        get { return Bands[Band].Gains[activeChannel]; }
        set
        {
            value = value < -24d ? -24d : value;
            value = value > 20d ? 20d : value;
            ApplyGainToLinked(value);
            RaisePropertyChanged(StringTable.Get(913149686) + Band.ToString());
            RaisePropertyChanged(StringTable.Get(913143645));
        }
    }

    /// <summary>
    /// Clamps the value with ClampQ, writes it to every linked channel of the selected band and
    /// sends one Q frame. Unlinked channels keep their own Q.
    /// </summary>
    public double Selected_Band_Q
    {
        get { return Bands[Band].Bandwidths[activeChannel]; }
        set
        {
            ClampQ(ref value);
            for (int ch = 0; ch != 8; ch++)
            {
                if (Bands[Band].Enabled[ch]) Bands[Band].Bandwidths[ch] = value;
            }
            SendQ(Band, false);
            RaisePropertyChanged(string.Format(StringTable.Get(913143029), Band));
            RaisePropertyChanged(StringTable.Get(913143666));
        }
    }

    /// <summary>
    /// Clamps the value with ClampFrequency, writes it to every linked channel of the selected band
    /// and sends one frequency frame. The formatted notification inside the loop uses the channel
    /// number.
    /// </summary>
    public double Selected_Band_Freq
    {
        get { return Bands[Band].Frequencies[activeChannel]; }
        set
        {
            ClampFrequency(ref value);
            for (int ch = 0; ch != 8; ch++)
            {
                if (Bands[Band].Enabled[ch])
                {
                    Bands[Band].Frequencies[ch] = value;
                    RaisePropertyChanged(string.Format(StringTable.Get(913143029), ch));
                }
            }
            SendFrequencies(Band, false);
            RaisePropertyChanged(StringTable.Get(913149635) + Band.ToString());
            RaisePropertyChanged(StringTable.Get(913143588));
        }
    }

    /// <summary>
    /// Limits a gain to −24 to 20 dB. Used by the Boost setters before they round.
    /// </summary>
    private void ClampGain(ref double gain)
    {
        gain = gain > 20d ? EQ_Max_Gain : gain;
        gain = gain < -24d ? EQ_Min_Gain : gain;
    }

    public List<string> Filter_Type_List
    {
        get { return filterTypeList; }
        set { filterTypeList = value; }
    }

    /// <summary>
    /// Caps the Q of band index's linked channels at 1 (a Q of 4 becomes 1, while 0.7 stays). It
    /// then writes the selected band's active Q back through Selected_Band_Q. That setter clamps
    /// again, copies the value to the selected band's linked channels and sends a Q frame.
    /// </summary>
    private void LimitShelfQ(int index)
    {
        for (int ch = 0; ch != 8; ch++)
        {
            if (Bands[index].Enabled[ch])
            {
                Bands[index].Bandwidths[ch] = Bands[index].Bandwidths[ch] > 1d ? 1d : Bands[index].Bandwidths[ch];
            }
        }
        Selected_Band_Q = Bands[Band].Bandwidths[activeChannel];
    }

    /// <summary>
    /// Maps a display name to a FilterType and writes it to all eight channels of band index,
    /// linked or not. Names that match no branch become parametric. Shelf types cap Q before the
    /// type is stored and set the Q ceiling to 1. Bypass and first-order all-pass leave Max_Q as it
    /// was. All three frames and a full refresh follow.
    /// </summary>
    private void SetFilterType(string typeName, int index)
    {
        FilterType type;
        if (typeName == StringTable.Get(913144885))
        {
            type = FilterType.filter_type_2nd_all_pass;
            Max_Q = SpectrumConstants.UpperThresholdDb;
            Filter_Type_ToolTip = StringTable.Get(913142557);
        }
        else if (typeName == StringTable.Get(913144891))
        {
            type = FilterType.filter_type_1st_all_pass;
            Filter_Type_ToolTip = StringTable.Get(913142570);
        }
        else if (typeName == StringTable.Get(913144865))
        {
            type = FilterType.filter_type_low_shelf;
            LimitShelfQ(index);
            Max_Q = 1d;
        }
        else if (typeName == StringTable.Get(913144918))
        {
            type = FilterType.filter_type_high_shelf;
            LimitShelfQ(index);
            Max_Q = 1d;
        }
        else if (typeName == StringTable.Get(913143014))
        {
            type = FilterType.filter_type_low_pass;
            Max_Q = SpectrumConstants.UpperThresholdDb;
        }
        else if (typeName == StringTable.Get(913143023))
        {
            type = FilterType.filter_type_high_pass;
            Max_Q = SpectrumConstants.UpperThresholdDb;
        }
        else if (typeName == StringTable.Get(913142548))
        {
            type = FilterType.filter_type_bypass;
        }
        else
        {
            type = FilterType.filter_type_parametric;
            Max_Q = SpectrumConstants.UpperThresholdDb;
        }
        for (int ch = 0; ch != 8; ch++)
        {
            Bands[index].FilterTypes[ch] = type;
        }
        SendGains(index, false);
        SendFrequencies(index, false);
        SendQ(index, false);
        RaiseAll();
    }

    public string Filter_Type_ToolTip
    {
        get { return filterTypeToolTip; }
        set { filterTypeToolTip = value; }
    }

    /// <summary>
    /// Each getter shows a band's type for the active channel by using the enum's integer value as
    /// a position in Filter_Type_List, so that value must fall within the list. Each setter passes
    /// the chosen name to SetFilterType for its band.
    /// </summary>
    public string Selected_Filter_Type_0 { get { return Filter_Type_List[(int)Bands[0].FilterTypes[activeChannel]]; } set { SetFilterType(value, 0); } }
    public string Selected_Filter_Type_1 { get { return Filter_Type_List[(int)Bands[1].FilterTypes[activeChannel]]; } set { SetFilterType(value, 1); } }
    public string Selected_Filter_Type_2 { get { return Filter_Type_List[(int)Bands[2].FilterTypes[activeChannel]]; } set { SetFilterType(value, 2); } }
    public string Selected_Filter_Type_3 { get { return Filter_Type_List[(int)Bands[3].FilterTypes[activeChannel]]; } set { SetFilterType(value, 3); } }
    public string Selected_Filter_Type_4 { get { return Filter_Type_List[(int)Bands[4].FilterTypes[activeChannel]]; } set { SetFilterType(value, 4); } }
    public string Selected_Filter_Type_5 { get { return Filter_Type_List[(int)Bands[5].FilterTypes[activeChannel]]; } set { SetFilterType(value, 5); } }
    public string Selected_Filter_Type_6 { get { return Filter_Type_List[(int)Bands[6].FilterTypes[activeChannel]]; } set { SetFilterType(value, 6); } }
    public string Selected_Filter_Type_7 { get { return Filter_Type_List[(int)Bands[7].FilterTypes[activeChannel]]; } set { SetFilterType(value, 7); } }
    public string Selected_Filter_Type_8 { get { return Filter_Type_List[(int)Bands[8].FilterTypes[activeChannel]]; } set { SetFilterType(value, 8); } }
    public string Selected_Filter_Type_9 { get { return Filter_Type_List[(int)Bands[9].FilterTypes[activeChannel]]; } set { SetFilterType(value, 9); } }
    public string Selected_Filter_Type_10 { get { return Filter_Type_List[(int)Bands[10].FilterTypes[activeChannel]]; } set { SetFilterType(value, 10); } }
    public string Selected_Filter_Type_11 { get { return Filter_Type_List[(int)Bands[11].FilterTypes[activeChannel]]; } set { SetFilterType(value, 11); } }
    public string Selected_Filter_Type_12 { get { return Filter_Type_List[(int)Bands[12].FilterTypes[activeChannel]]; } set { SetFilterType(value, 12); } }
    public string Selected_Filter_Type_13 { get { return Filter_Type_List[(int)Bands[13].FilterTypes[activeChannel]]; } set { SetFilterType(value, 13); } }
    public string Selected_Filter_Type_14 { get { return Filter_Type_List[(int)Bands[14].FilterTypes[activeChannel]]; } set { SetFilterType(value, 14); } }
    public string Selected_Filter_Type_15 { get { return Filter_Type_List[(int)Bands[15].FilterTypes[activeChannel]]; } set { SetFilterType(value, 15); } }
    public string Selected_Filter_Type_16 { get { return Filter_Type_List[(int)Bands[16].FilterTypes[activeChannel]]; } set { SetFilterType(value, 16); } }
    public string Selected_Filter_Type_17 { get { return Filter_Type_List[(int)Bands[17].FilterTypes[activeChannel]]; } set { SetFilterType(value, 17); } }
    public string Selected_Filter_Type_18 { get { return Filter_Type_List[(int)Bands[18].FilterTypes[activeChannel]]; } set { SetFilterType(value, 18); } }
    public string Selected_Filter_Type_19 { get { return Filter_Type_List[(int)Bands[19].FilterTypes[activeChannel]]; } set { SetFilterType(value, 19); } }
    public string Selected_Filter_Type_20 { get { return Filter_Type_List[(int)Bands[20].FilterTypes[activeChannel]]; } set { SetFilterType(value, 20); } }
    public string Selected_Filter_Type_21 { get { return Filter_Type_List[(int)Bands[21].FilterTypes[activeChannel]]; } set { SetFilterType(value, 21); } }
    public string Selected_Filter_Type_22 { get { return Filter_Type_List[(int)Bands[22].FilterTypes[activeChannel]]; } set { SetFilterType(value, 22); } }
    public string Selected_Filter_Type_23 { get { return Filter_Type_List[(int)Bands[23].FilterTypes[activeChannel]]; } set { SetFilterType(value, 23); } }
    public string Selected_Filter_Type_24 { get { return Filter_Type_List[(int)Bands[24].FilterTypes[activeChannel]]; } set { SetFilterType(value, 24); } }
    public string Selected_Filter_Type_25 { get { return Filter_Type_List[(int)Bands[25].FilterTypes[activeChannel]]; } set { SetFilterType(value, 25); } }
    public string Selected_Filter_Type_26 { get { return Filter_Type_List[(int)Bands[26].FilterTypes[activeChannel]]; } set { SetFilterType(value, 26); } }
    public string Selected_Filter_Type_27 { get { return Filter_Type_List[(int)Bands[27].FilterTypes[activeChannel]]; } set { SetFilterType(value, 27); } }
    public string Selected_Filter_Type_28 { get { return Filter_Type_List[(int)Bands[28].FilterTypes[activeChannel]]; } set { SetFilterType(value, 28); } }
    public string Selected_Filter_Type_29 { get { return Filter_Type_List[(int)Bands[29].FilterTypes[activeChannel]]; } set { SetFilterType(value, 29); } }
    public string Selected_Filter_Type_30 { get { return Filter_Type_List[(int)Bands[30].FilterTypes[activeChannel]]; } set { SetFilterType(value, 30); } }
    public string Selected_Filter_Type_31 { get { return Filter_Type_List[(int)Bands[31].FilterTypes[activeChannel]]; } set { SetFilterType(value, 31); } }
    public string Selected_Filter_Type_32 { get { return Filter_Type_List[(int)Bands[32].FilterTypes[activeChannel]]; } set { SetFilterType(value, 32); } }
    public string Selected_Filter_Type_33 { get { return Filter_Type_List[(int)Bands[33].FilterTypes[activeChannel]]; } set { SetFilterType(value, 33); } }
    public string Selected_Filter_Type_34 { get { return Filter_Type_List[(int)Bands[34].FilterTypes[activeChannel]]; } set { SetFilterType(value, 34); } }
    public string Selected_Filter_Type_35 { get { return Filter_Type_List[(int)Bands[35].FilterTypes[activeChannel]]; } set { SetFilterType(value, 35); } }
    public string Selected_Filter_Type_36 { get { return Filter_Type_List[(int)Bands[36].FilterTypes[activeChannel]]; } set { SetFilterType(value, 36); } }

    public int Filter_Type_Index
    {
        get { return filterTypeIndex; }
        set { filterTypeIndex = value; }
    }

    /// <summary>
    /// Gain control is off for all-pass and bypass filters, whatever the band's link state.
    /// </summary>
    private bool IsBoostEnabled(int index, int ch)
    {
        FilterType type = Bands[index].FilterTypes[ch];
        return type != FilterType.filter_type_1st_all_pass &&
            type != FilterType.filter_type_2nd_all_pass &&
            type != FilterType.filter_type_bypass;
    }

    public bool Boost_IsEnabled_B0 { get { return IsBoostEnabled(0, activeChannel); } }
    public bool Boost_IsEnabled_B1 { get { return IsBoostEnabled(1, activeChannel); } }
    public bool Boost_IsEnabled_B2 { get { return IsBoostEnabled(2, activeChannel); } }
    public bool Boost_IsEnabled_B3 { get { return IsBoostEnabled(3, activeChannel); } }
    public bool Boost_IsEnabled_B4 { get { return IsBoostEnabled(4, activeChannel); } }
    public bool Boost_IsEnabled_B5 { get { return IsBoostEnabled(5, activeChannel); } }
    public bool Boost_IsEnabled_B6 { get { return IsBoostEnabled(6, activeChannel); } }
    public bool Boost_IsEnabled_B7 { get { return IsBoostEnabled(7, activeChannel); } }
    public bool Boost_IsEnabled_B8 { get { return IsBoostEnabled(8, activeChannel); } }
    public bool Boost_IsEnabled_B9 { get { return IsBoostEnabled(9, activeChannel); } }
    public bool Boost_IsEnabled_B10 { get { return IsBoostEnabled(10, activeChannel); } }
    public bool Boost_IsEnabled_B11 { get { return IsBoostEnabled(11, activeChannel); } }
    public bool Boost_IsEnabled_B12 { get { return IsBoostEnabled(12, activeChannel); } }
    public bool Boost_IsEnabled_B13 { get { return IsBoostEnabled(13, activeChannel); } }
    public bool Boost_IsEnabled_B14 { get { return IsBoostEnabled(14, activeChannel); } }
    public bool Boost_IsEnabled_B15 { get { return IsBoostEnabled(15, activeChannel); } }
    public bool Boost_IsEnabled_B16 { get { return IsBoostEnabled(16, activeChannel); } }
    public bool Boost_IsEnabled_B17 { get { return IsBoostEnabled(17, activeChannel); } }
    public bool Boost_IsEnabled_B18 { get { return IsBoostEnabled(18, activeChannel); } }
    public bool Boost_IsEnabled_B19 { get { return IsBoostEnabled(19, activeChannel); } }
    public bool Boost_IsEnabled_B20 { get { return IsBoostEnabled(20, activeChannel); } }
    public bool Boost_IsEnabled_B21 { get { return IsBoostEnabled(21, activeChannel); } }
    public bool Boost_IsEnabled_B22 { get { return IsBoostEnabled(22, activeChannel); } }
    public bool Boost_IsEnabled_B23 { get { return IsBoostEnabled(23, activeChannel); } }
    public bool Boost_IsEnabled_B24 { get { return IsBoostEnabled(24, activeChannel); } }
    public bool Boost_IsEnabled_B25 { get { return IsBoostEnabled(25, activeChannel); } }
    public bool Boost_IsEnabled_B26 { get { return IsBoostEnabled(26, activeChannel); } }
    public bool Boost_IsEnabled_B27 { get { return IsBoostEnabled(27, activeChannel); } }
    public bool Boost_IsEnabled_B28 { get { return IsBoostEnabled(28, activeChannel); } }
    public bool Boost_IsEnabled_B29 { get { return IsBoostEnabled(29, activeChannel); } }
    public bool Boost_IsEnabled_B30 { get { return IsBoostEnabled(30, activeChannel); } }
    public bool Boost_IsEnabled_B31 { get { return IsBoostEnabled(31, activeChannel); } }
    public bool Boost_IsEnabled_B32 { get { return IsBoostEnabled(32, activeChannel); } }
    public bool Boost_IsEnabled_B33 { get { return IsBoostEnabled(33, activeChannel); } }
    public bool Boost_IsEnabled_B34 { get { return IsBoostEnabled(34, activeChannel); } }
    public bool Boost_IsEnabled_B35 { get { return IsBoostEnabled(35, activeChannel); } }
    public bool Boost_IsEnabled_B36 { get { return IsBoostEnabled(36, activeChannel); } }

    /// <summary>
    /// The getters first recompute activeChannel from the selected band, then return band N's gain
    /// for that channel. Each setter clamps, selects band N, which may scroll the levels view, and
    /// rounds to gainDecimals, so 3.14159 becomes 3.1. It then shifts all of band N's linked
    /// channels through ApplyGainToLinked.
    /// </summary>
    public double Boost_B0 { get { UpdateActiveChannel(); return Bands[0].Gains[activeChannel]; } set { ClampGain(ref value); Band = 0; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B1 { get { UpdateActiveChannel(); return Bands[1].Gains[activeChannel]; } set { ClampGain(ref value); Band = 1; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B2 { get { UpdateActiveChannel(); return Bands[2].Gains[activeChannel]; } set { ClampGain(ref value); Band = 2; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B3 { get { UpdateActiveChannel(); return Bands[3].Gains[activeChannel]; } set { ClampGain(ref value); Band = 3; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B4 { get { UpdateActiveChannel(); return Bands[4].Gains[activeChannel]; } set { ClampGain(ref value); Band = 4; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B5 { get { UpdateActiveChannel(); return Bands[5].Gains[activeChannel]; } set { ClampGain(ref value); Band = 5; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B6 { get { UpdateActiveChannel(); return Bands[6].Gains[activeChannel]; } set { ClampGain(ref value); Band = 6; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B7 { get { UpdateActiveChannel(); return Bands[7].Gains[activeChannel]; } set { ClampGain(ref value); Band = 7; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B8 { get { UpdateActiveChannel(); return Bands[8].Gains[activeChannel]; } set { ClampGain(ref value); Band = 8; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B9 { get { UpdateActiveChannel(); return Bands[9].Gains[activeChannel]; } set { ClampGain(ref value); Band = 9; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B10 { get { UpdateActiveChannel(); return Bands[10].Gains[activeChannel]; } set { ClampGain(ref value); Band = 10; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B11 { get { UpdateActiveChannel(); return Bands[11].Gains[activeChannel]; } set { ClampGain(ref value); Band = 11; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B12 { get { UpdateActiveChannel(); return Bands[12].Gains[activeChannel]; } set { ClampGain(ref value); Band = 12; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B13 { get { UpdateActiveChannel(); return Bands[13].Gains[activeChannel]; } set { ClampGain(ref value); Band = 13; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B14 { get { UpdateActiveChannel(); return Bands[14].Gains[activeChannel]; } set { ClampGain(ref value); Band = 14; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B15 { get { UpdateActiveChannel(); return Bands[15].Gains[activeChannel]; } set { ClampGain(ref value); Band = 15; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B16 { get { UpdateActiveChannel(); return Bands[16].Gains[activeChannel]; } set { ClampGain(ref value); Band = 16; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B17 { get { UpdateActiveChannel(); return Bands[17].Gains[activeChannel]; } set { ClampGain(ref value); Band = 17; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B18 { get { UpdateActiveChannel(); return Bands[18].Gains[activeChannel]; } set { ClampGain(ref value); Band = 18; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B19 { get { UpdateActiveChannel(); return Bands[19].Gains[activeChannel]; } set { ClampGain(ref value); Band = 19; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B20 { get { UpdateActiveChannel(); return Bands[20].Gains[activeChannel]; } set { ClampGain(ref value); Band = 20; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B21 { get { UpdateActiveChannel(); return Bands[21].Gains[activeChannel]; } set { ClampGain(ref value); Band = 21; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B22 { get { UpdateActiveChannel(); return Bands[22].Gains[activeChannel]; } set { ClampGain(ref value); Band = 22; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B23 { get { UpdateActiveChannel(); return Bands[23].Gains[activeChannel]; } set { ClampGain(ref value); Band = 23; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B24 { get { UpdateActiveChannel(); return Bands[24].Gains[activeChannel]; } set { ClampGain(ref value); Band = 24; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B25 { get { UpdateActiveChannel(); return Bands[25].Gains[activeChannel]; } set { ClampGain(ref value); Band = 25; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B26 { get { UpdateActiveChannel(); return Bands[26].Gains[activeChannel]; } set { ClampGain(ref value); Band = 26; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B27 { get { UpdateActiveChannel(); return Bands[27].Gains[activeChannel]; } set { ClampGain(ref value); Band = 27; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B28 { get { UpdateActiveChannel(); return Bands[28].Gains[activeChannel]; } set { ClampGain(ref value); Band = 28; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B29 { get { UpdateActiveChannel(); return Bands[29].Gains[activeChannel]; } set { ClampGain(ref value); Band = 29; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B30 { get { UpdateActiveChannel(); return Bands[30].Gains[activeChannel]; } set { ClampGain(ref value); Band = 30; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B31 { get { UpdateActiveChannel(); return Bands[31].Gains[activeChannel]; } set { ClampGain(ref value); Band = 31; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B32 { get { UpdateActiveChannel(); return Bands[32].Gains[activeChannel]; } set { ClampGain(ref value); Band = 32; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B33 { get { UpdateActiveChannel(); return Bands[33].Gains[activeChannel]; } set { ClampGain(ref value); Band = 33; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B34 { get { UpdateActiveChannel(); return Bands[34].Gains[activeChannel]; } set { ClampGain(ref value); Band = 34; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B35 { get { UpdateActiveChannel(); return Bands[35].Gains[activeChannel]; } set { ClampGain(ref value); Band = 35; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }
    public double Boost_B36 { get { UpdateActiveChannel(); return Bands[36].Gains[activeChannel]; } set { ClampGain(ref value); Band = 36; value = Math.Round(value, gainDecimals); ApplyGainToLinked(value); } }

    /// <summary>
    /// Bounds a frequency between SpectrumConstants.LowerThresholdDb and
    /// SpectrumConstants.MaxFrequency. The upper check runs first.
    /// </summary>
    private void ClampFrequency(ref double frequency)
    {
        frequency = frequency > SpectrumConstants.MaxFrequency ? SpectrumConstants.MaxFrequency : frequency;
        frequency = frequency < SpectrumConstants.LowerThresholdDb ? SpectrumConstants.LowerThresholdDb : frequency;
    }

    /// <summary>
    /// Formats a band's active-channel frequency with one format string for 1000 and above and
    /// another below 1000: 1500 uses the first, 250 the second. The test is written negated, so NaN
    /// also takes the first format. Reading it also recomputes activeChannel and raises a
    /// notification.
    /// </summary>
    private string FormatFrequency(int index)
    {
        UpdateActiveChannel();
        RaisePropertyChanged(StringTable.Get(913143745));
        if (!(Bands[index].Frequencies[activeChannel] < 1000d))
        {
            return string.Format(StringTable.Get(913152873), Bands[index].Frequencies[activeChannel]);
        }
        return string.Format(StringTable.Get(913148878), Bands[index].Frequencies[activeChannel]);
    }

    /// <summary>
    /// Parses typed text with the current culture. Text that fails to parse leaves 0, which
    /// ClampFrequency raises to the lower bound. The result goes to band index's linked channels
    /// and one frequency frame is sent.
    /// </summary>
    private void SetFrequencyText(int index, string text)
    {
        double frequency;
        double.TryParse(text, out frequency);
        ClampFrequency(ref frequency);
        for (int ch = 0; ch != 8; ch++)
        {
            if (Bands[index].Enabled[ch]) Bands[index].Frequencies[ch] = frequency;
        }
        RaisePropertyChanged(string.Format(StringTable.Get(913142627), index));
        SendFrequencies(index, false);
    }

    /// <summary>
    /// Text entry for the selected band. Unparseable input and a value equal to the current
    /// frequency of the last channel stored in Channel are ignored. SetFrequencyText parses the
    /// text a second time.
    /// </summary>
    public string F_B
    {
        get { return FormatFrequency(Band); }
        set
        {
            double frequency;
            if (!double.TryParse(value, out frequency)) return;
            if (frequency == Bands[Band].Frequencies[Channel]) return;
            SetFrequencyText(Band, value);
            RaisePropertyChanged(StringTable.Get(913142677));
        }
    }

    public string F_B_0 { get { return FormatFrequency(0); } set { SetFrequencyText(0, value); } }
    public string F_B_1 { get { return FormatFrequency(1); } set { SetFrequencyText(1, value); } }
    public string F_B_2 { get { return FormatFrequency(2); } set { SetFrequencyText(2, value); } }
    public string F_B_3 { get { return FormatFrequency(3); } set { SetFrequencyText(3, value); } }
    public string F_B_4 { get { return FormatFrequency(4); } set { SetFrequencyText(4, value); } }
    public string F_B_5 { get { return FormatFrequency(5); } set { SetFrequencyText(5, value); } }
    public string F_B_6 { get { return FormatFrequency(6); } set { SetFrequencyText(6, value); } }
    public string F_B_7 { get { return FormatFrequency(7); } set { SetFrequencyText(7, value); } }
    public string F_B_8 { get { return FormatFrequency(8); } set { SetFrequencyText(8, value); } }
    public string F_B_9 { get { return FormatFrequency(9); } set { SetFrequencyText(9, value); } }
    public string F_B_10 { get { return FormatFrequency(10); } set { SetFrequencyText(10, value); } }
    public string F_B_11 { get { return FormatFrequency(11); } set { SetFrequencyText(11, value); } }
    public string F_B_12 { get { return FormatFrequency(12); } set { SetFrequencyText(12, value); } }
    public string F_B_13 { get { return FormatFrequency(13); } set { SetFrequencyText(13, value); } }
    public string F_B_14 { get { return FormatFrequency(14); } set { SetFrequencyText(14, value); } }
    public string F_B_15 { get { return FormatFrequency(15); } set { SetFrequencyText(15, value); } }
    public string F_B_16 { get { return FormatFrequency(16); } set { SetFrequencyText(16, value); } }
    public string F_B_17 { get { return FormatFrequency(17); } set { SetFrequencyText(17, value); } }
    public string F_B_18 { get { return FormatFrequency(18); } set { SetFrequencyText(18, value); } }
    public string F_B_19 { get { return FormatFrequency(19); } set { SetFrequencyText(19, value); } }
    public string F_B_20 { get { return FormatFrequency(20); } set { SetFrequencyText(20, value); } }
    public string F_B_21 { get { return FormatFrequency(21); } set { SetFrequencyText(21, value); } }
    public string F_B_22 { get { return FormatFrequency(22); } set { SetFrequencyText(22, value); } }
    public string F_B_23 { get { return FormatFrequency(23); } set { SetFrequencyText(23, value); } }
    public string F_B_24 { get { return FormatFrequency(24); } set { SetFrequencyText(24, value); } }
    public string F_B_25 { get { return FormatFrequency(25); } set { SetFrequencyText(25, value); } }
    public string F_B_26 { get { return FormatFrequency(26); } set { SetFrequencyText(26, value); } }
    public string F_B_27 { get { return FormatFrequency(27); } set { SetFrequencyText(27, value); } }
    public string F_B_28 { get { return FormatFrequency(28); } set { SetFrequencyText(28, value); } }
    public string F_B_29 { get { return FormatFrequency(29); } set { SetFrequencyText(29, value); } }
    public string F_B_30 { get { return FormatFrequency(30); } set { SetFrequencyText(30, value); } }
    public string F_B_31 { get { return FormatFrequency(31); } set { SetFrequencyText(31, value); } }
    public string F_B_32 { get { return FormatFrequency(32); } set { SetFrequencyText(32, value); } }
    public string F_B_33 { get { return FormatFrequency(33); } set { SetFrequencyText(33, value); } }
    public string F_B_34 { get { return FormatFrequency(34); } set { SetFrequencyText(34, value); } }
    public string F_B_35 { get { return FormatFrequency(35); } set { SetFrequencyText(35, value); } }
    public string F_B_36 { get { return FormatFrequency(36); } set { SetFrequencyText(36, value); } }

    /// <summary>
    /// Bounds Q between SpectrumConstants.SmoothingFactor and SpectrumConstants.UpperThresholdDb,
    /// the same bounds Min_Q reports and the default Max_Q.
    /// </summary>
    private void ClampQ(ref double q)
    {
        q = q > SpectrumConstants.UpperThresholdDb ? SpectrumConstants.UpperThresholdDb : q;
        q = q < SpectrumConstants.SmoothingFactor ? SpectrumConstants.SmoothingFactor : q;
    }

    /// <summary>
    /// Writes a clamped Q to band index's linked channels, notifies, and sends that band's Q frame.
    /// </summary>
    private void SetBandQ(int index, double q)
    {
        ClampQ(ref q);
        for (int ch = 0; ch != 8; ch++)
        {
            if (Bands[index].Enabled[ch]) Bands[index].Bandwidths[ch] = q;
        }
        RaisePropertyChanged(string.Format(StringTable.Get(913143029), index));
        RaisePropertyChanged(StringTable.Get(913143666));
        SendQ(index, false);
    }

    public double Q_B0 { get { return Bands[0].Bandwidths[activeChannel]; } set { SetBandQ(0, value); } }
    public double Q_B1 { get { return Bands[1].Bandwidths[activeChannel]; } set { SetBandQ(1, value); } }
    public double Q_B2 { get { return Bands[2].Bandwidths[activeChannel]; } set { SetBandQ(2, value); } }
    public double Q_B3 { get { return Bands[3].Bandwidths[activeChannel]; } set { SetBandQ(3, value); } }
    public double Q_B4 { get { return Bands[4].Bandwidths[activeChannel]; } set { SetBandQ(4, value); } }
    public double Q_B5 { get { return Bands[5].Bandwidths[activeChannel]; } set { SetBandQ(5, value); } }
    public double Q_B6 { get { return Bands[6].Bandwidths[activeChannel]; } set { SetBandQ(6, value); } }
    public double Q_B7 { get { return Bands[7].Bandwidths[activeChannel]; } set { SetBandQ(7, value); } }
    public double Q_B8 { get { return Bands[8].Bandwidths[activeChannel]; } set { SetBandQ(8, value); } }
    public double Q_B9 { get { return Bands[9].Bandwidths[activeChannel]; } set { SetBandQ(9, value); } }
    public double Q_B10 { get { return Bands[10].Bandwidths[activeChannel]; } set { SetBandQ(10, value); } }
    public double Q_B11 { get { return Bands[11].Bandwidths[activeChannel]; } set { SetBandQ(11, value); } }
    public double Q_B12 { get { return Bands[12].Bandwidths[activeChannel]; } set { SetBandQ(12, value); } }
    public double Q_B13 { get { return Bands[13].Bandwidths[activeChannel]; } set { SetBandQ(13, value); } }
    public double Q_B14 { get { return Bands[14].Bandwidths[activeChannel]; } set { ClampQ(ref value); SetBandQ(14, value); } }
    public double Q_B15 { get { return Bands[15].Bandwidths[activeChannel]; } set { SetBandQ(15, value); } }
    public double Q_B16 { get { return Bands[16].Bandwidths[activeChannel]; } set { SetBandQ(16, value); } }
    public double Q_B17 { get { return Bands[17].Bandwidths[activeChannel]; } set { SetBandQ(17, value); } }
    public double Q_B18 { get { return Bands[18].Bandwidths[activeChannel]; } set { SetBandQ(18, value); } }
    public double Q_B19 { get { return Bands[19].Bandwidths[activeChannel]; } set { SetBandQ(19, value); } }
    public double Q_B20 { get { return Bands[20].Bandwidths[activeChannel]; } set { SetBandQ(20, value); } }
    public double Q_B21 { get { return Bands[21].Bandwidths[activeChannel]; } set { SetBandQ(21, value); } }
    public double Q_B22 { get { return Bands[22].Bandwidths[activeChannel]; } set { SetBandQ(22, value); } }
    public double Q_B23 { get { return Bands[23].Bandwidths[activeChannel]; } set { SetBandQ(23, value); } }
    public double Q_B24 { get { return Bands[24].Bandwidths[activeChannel]; } set { SetBandQ(24, value); } }
    public double Q_B25 { get { return Bands[25].Bandwidths[activeChannel]; } set { SetBandQ(25, value); } }
    public double Q_B26 { get { return Bands[26].Bandwidths[activeChannel]; } set { SetBandQ(26, value); } }
    public double Q_B27 { get { return Bands[27].Bandwidths[activeChannel]; } set { SetBandQ(27, value); } }
    public double Q_B28 { get { return Bands[28].Bandwidths[activeChannel]; } set { SetBandQ(28, value); } }
    public double Q_B29 { get { return Bands[29].Bandwidths[activeChannel]; } set { SetBandQ(29, value); } }
    public double Q_B30 { get { return Bands[30].Bandwidths[activeChannel]; } set { SetBandQ(30, value); } }
    public double Q_B31 { get { return Bands[31].Bandwidths[activeChannel]; } set { SetBandQ(31, value); } }
    public double Q_B32 { get { return Bands[32].Bandwidths[activeChannel]; } set { SetBandQ(32, value); } }
    public double Q_B33 { get { return Bands[33].Bandwidths[activeChannel]; } set { SetBandQ(33, value); } }
    public double Q_B34 { get { return Bands[34].Bandwidths[activeChannel]; } set { SetBandQ(34, value); } }
    public double Q_B35 { get { return Bands[35].Bandwidths[activeChannel]; } set { SetBandQ(35, value); } }
    public double Q_B36 { get { return Bands[36].Bandwidths[activeChannel]; } set { SetBandQ(36, value); } }

    /// <summary>
    /// Each getter reads one channel's link flag on the selected band. Each setter goes through
    /// SetLinked, so linking also copies the active channel's settings and refreshes the view.
    /// </summary>
    public bool Linked_0 { get { return Bands[Band].Enabled[0]; } set { SetLinked(0, value); GetLinkState(); } }
    public bool Linked_1 { get { return Bands[Band].Enabled[1]; } set { SetLinked(1, value); GetLinkState(); RaiseAll(); } }
    public bool Linked_2 { get { return Bands[Band].Enabled[2]; } set { SetLinked(2, value); GetLinkState(); } }
    public bool Linked_3 { get { return Bands[Band].Enabled[3]; } set { SetLinked(3, value); GetLinkState(); } }
    public bool Linked_4 { get { return Bands[Band].Enabled[4]; } set { SetLinked(4, value); GetLinkState(); } }
    public bool Linked_5 { get { return Bands[Band].Enabled[5]; } set { SetLinked(5, value); GetLinkState(); } }
    public bool Linked_6 { get { return Bands[Band].Enabled[6]; } set { SetLinked(6, value); GetLinkState(); } }
    public bool Linked_7 { get { return Bands[Band].Enabled[7]; } set { SetLinked(7, value); GetLinkState(); } }

    /// <summary>
    /// Stored in the application settings, so the choice is shared by every instance. It decides
    /// whether SetLinked changes one band or twelve.
    /// </summary>
    public bool Link_All_Bands
    {
        get { return CALRELIO.Properties.Settings.Default.Link_All_Bands; }
        set
        {
            CALRELIO.Properties.Settings.Default.Link_All_Bands = value;
            RaiseAll();
        }
    }

    public string Selected_Message
    {
        get { return selectedMessage; }
        set { SetField(ref selectedMessage, value, StringTable.Get(913165659)); }
    }

    /// <summary>
    /// Builds a 65-byte gain frame for band index and returns false without sending when the device
    /// is not connected. Layout: zero, a fixed marker, command 136, band number, mask, then eight
    /// 5-byte records, one per channel. Each record is the filter type byte followed by the gain as
    /// a 4-byte float. That is 45 bytes used and the rest zero. mute replaces the mask with 255.
    /// </summary>
    public static bool SendGains(int index, bool mute)
    {
        if (!DeviceLink.IsConnected()) return false;
        byte[] frame = new byte[65];
        int position = 0;
        frame[position++] = 0;
        frame[position++] = 165;
        frame[position++] = 136;
        // The band index is cast to byte, so the device sees the index modulo 256.
        frame[position++] = (byte)index;
        frame[position++] = mute ? (byte)255 : Bands[index].GetEnabledMask();
        for (int ch = 0; ch != 8; ch++)
        {
            frame[position++] = (byte)Bands[index].FilterTypes[ch];
            // The double is narrowed to float, and BitConverter writes it in the machine's byte
            // order.
            Array.Copy(BitConverter.GetBytes((float)Bands[index].Gains[ch]), 0, frame, position, 4);
            position += 4;
        }
        return DeviceLink.SendFrame(ref frame, true);
    }

    /// <summary>
    /// Same layout as SendGains with command 135, each record carrying the frequency as a float.
    /// </summary>
    public static bool SendFrequencies(int index, bool mute)
    {
        if (!DeviceLink.IsConnected()) return false;
        byte[] frame = new byte[65];
        int position = 0;
        frame[position++] = 0;
        frame[position++] = 165;
        frame[position++] = 135;
        frame[position++] = (byte)index;
        frame[position++] = mute ? (byte)255 : Bands[index].GetEnabledMask();
        for (int ch = 0; ch != 8; ch++)
        {
            frame[position++] = (byte)Bands[index].FilterTypes[ch];
            Array.Copy(BitConverter.GetBytes((float)Bands[index].Frequencies[ch]), 0, frame, position, 4);
            position += 4;
        }
        return DeviceLink.SendFrame(ref frame, true);
    }

    /// <summary>
    /// Same layout as SendGains with command 137, each record carrying the Q as a float.
    /// </summary>
    public static bool SendQ(int index, bool mute)
    {
        if (!DeviceLink.IsConnected()) return false;
        byte[] frame = new byte[65];
        int position = 0;
        frame[position++] = 0;
        frame[position++] = 165;
        frame[position++] = 137;
        frame[position++] = (byte)index;
        frame[position++] = mute ? (byte)255 : Bands[index].GetEnabledMask();
        for (int ch = 0; ch != 8; ch++)
        {
            frame[position++] = (byte)Bands[index].FilterTypes[ch];
            Array.Copy(BitConverter.GetBytes((float)Bands[index].Bandwidths[ch]), 0, frame, position, 4);
            position += 4;
        }
        return DeviceLink.SendFrame(ref frame, true);
    }

    public static bool Refresh(int index, bool mute)
    {
        // Uses the non-short-circuit &, so all three frames are attempted even after one fails.
        // The result is true only when all three report success.
        return SendFrequencies(index, mute) & SendGains(index, mute) & SendQ(index, mute);
    }

    // The first band from start on that none of the selected channels uses (a shelf or parametric band at 0 dB,
    // or a bypassed one); -1 when there is none.
    public static int FindNextUnusedBand(int start, ref bool[] channels)
    {
        // A start at or past the end of Bands returns −1 straight away.
        for (int index = start; index < Bands.Length; index++)
        {
            bool unused = true;
            for (int ch = 0; ch != 8; ch++)
            {
                // Channels not selected do not count, so with no channel selected the band at
                // start is returned.
                if (!channels[ch]) continue;
                FilterType type = Bands[index].FilterTypes[ch];
                if (type == FilterType.filter_type_1st_all_pass || type == FilterType.filter_type_2nd_all_pass ||
                    type == FilterType.filter_type_low_pass || type == FilterType.filter_type_high_pass ||
                    (type != FilterType.filter_type_bypass && Bands[index].Gains[ch] != 0d))
                {
                    unused = false;
                }
            }
            if (unused) return index;
        }
        return -1;
    }

    /// <summary>
    /// Walks the channels from 7 down to 0, so the last match, the lowest linked channel, wins.
    /// Linked channels {2, 5} give 2, and none gives 0. Selected_Message is cleared when a linked
    /// channel exists and set to a localized text otherwise.
    /// </summary>
    private void UpdateActiveChannel()
    {
        activeChannel = 0;
        bool found = false;
        for (int ch = 7; ch != -1; ch--)
        {
            if (Bands[Band].Enabled[ch])
            {
                activeChannel = ch;
                found = true;
            }
        }
        Selected_Message = found ? null : LocalizedResources.LocalizedText37();
    }

    public int Channel
    {
        get { return channel; }
        set { channel = value; }
    }

    /// <summary>
    /// Records ch in Channel, stores the gain on the selected band and notifies. No frame is sent
    /// here; ApplyGainToLinked sends one after its loop.
    /// </summary>
    internal void SetChannelGain(int ch, double gain)
    {
        Channel = ch;
        Bands[Band].Gains[ch] = gain;
        RaisePropertyChanged(StringTable.Get(913143565) + ch.ToString());
        RaisePropertyChanged(StringTable.Get(913149686) + Band.ToString());
    }

    /// <summary>
    /// Each getter reads one fixed channel's gain on the selected band. Each setter records the
    /// channel, but ApplyGainToLinked still measures the delta against the active channel's gain
    /// and moves all linked channels by it.
    /// </summary>
    public double Selected_Boost_B0 { get { return Bands[Band].Gains[0]; } set { Channel = 0; ApplyGainToLinked(value); } }
    public double Selected_Boost_B1 { get { return Bands[Band].Gains[1]; } set { Channel = 1; ApplyGainToLinked(value); } }
    public double Selected_Boost_B2 { get { return Bands[Band].Gains[2]; } set { Channel = 2; ApplyGainToLinked(value); } }
    public double Selected_Boost_B3 { get { return Bands[Band].Gains[3]; } set { Channel = 3; ApplyGainToLinked(value); } }
    public double Selected_Boost_B4 { get { return Bands[Band].Gains[4]; } set { Channel = 4; ApplyGainToLinked(value); } }
    public double Selected_Boost_B5 { get { return Bands[Band].Gains[5]; } set { Channel = 5; ApplyGainToLinked(value); } }
    public double Selected_Boost_B6 { get { return Bands[Band].Gains[6]; } set { Channel = 6; ApplyGainToLinked(value); } }
    public double Selected_Boost_B7 { get { return Bands[Band].Gains[7]; } set { Channel = 7; ApplyGainToLinked(value); } }

    /// <summary>
    /// Checks all eight channels of the first count bands, in order. The first frequency below 10
    /// or above 26000 stops the check and returns false with a message naming the band, channel and
    /// value (5 Hz, for example, fails). Both limits are inclusive. An empty error means every
    /// value passed.
    /// </summary>
    public static bool ValidateFrequencies(int count, ref FilterConfig[] bands, out string error)
    {
        for (int index = 0; index != count; index++)
        {
            for (int ch = 0; ch != 8; ch++)
            {
                if (bands[index].Frequencies[ch] < 10d || bands[index].Frequencies[ch] > 26000d)
                {
                    error = string.Format(StringTable.Get(913142664), index, ch, bands[index].Frequencies[ch]);
                    return false;
                }
            }
        }
        error = string.Empty;
        return true;
    }

    /// <summary>
    /// Only this label property restores white when the shared brush is null; the others return it
    /// as is.
    /// </summary>
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_0 { get { return selectedForeground ?? (selectedForeground = Brushes.White); } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_1 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_2 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_3 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_4 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_5 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_6 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_7 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_8 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_9 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_10 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_11 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_12 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_13 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_14 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_15 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_16 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_17 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_18 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_19 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_20 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_21 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_22 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_23 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_24 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_25 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_26 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_27 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_28 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_29 { get { return selectedForeground; } }
    public System.Windows.Media.Brush EQ_Freq_Label_Selected_Foreground_30 { get { return selectedForeground; } }

    public string Parametric_help_text
    {
        get { return parametricHelpText; }
        set { parametricHelpText = value; }
    }
}
