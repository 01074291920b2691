/*
 * Builds every sub-model and ties each to a tab of the main window, then drives two timers: the
 * connect timer runs a small state machine (ConnectState) that opens USB or TCP, and on success it
 * starts the poll timer, which reads the meters into State and refreshes the meter windows. A
 * configuration is text: each part serializes its own lines, Get_Running_Config_Active_For_Save
 * joins them under '#Name;' headers, and ApplyConfig splits such text back by name and hands each
 * part its lines. Settings.Default.Disable_Undo is raised while whole configurations are sent or
 * loaded, then set back to its earlier value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using App.Views;
using K2;
using NLog;
using Settings = K2.Properties.Settings;

/// <summary>
/// The central model (DeviceLink.Context, DeviceConnection.MainForm, MainWindow4.Controller): it holds the
/// sub-models, gives the main window's tabs their models, keeps the connection up and polls the meters.
/// </summary>
public sealed partial class Device : ObservableBase
{
    /// <summary>
    /// One NLog logger named "K2"; Logger below returns this same instance under a second name.
    /// </summary>
    public static readonly Logger SystemLogger = LogManager.GetLogger("K2");
    public static Logger Logger => SystemLogger;

    /// <summary>Format of the configuration text this program writes; 11 and later carry filter types and links.</summary>
    public const int ConfigVersion = 11;

    /// <summary>Format of the configuration text being loaded.</summary>
    public static int LoadedConfigVersion = ConfigVersion;

    /// <summary>Step of the connect state machine run by OnConnectTimer: 0 connecting, 1 connected, 10 restart.</summary>
    public static int ConnectState;

    /// <summary>
    /// Static, so it holds across instances; Processing_Sequence sets it, and while it is false
    /// OnUpdateTimer returns at once, leaving State and the meter windows at their last readings.
    /// </summary>
    private static bool pollingEnabled = true;

    public readonly MainWindow4 MainWindow;
    public readonly DispatcherTimer UpdateTimer;
    private readonly DispatcherTimer connectTimer;

    public readonly EqualizerSettings Tone_Controls;
    public readonly FileMenuViewModel FileMenu;
    public readonly EqualizerViewModel3 EquEditor;
    public readonly EqualizerViewModel3 ParametricEq;
    public readonly EqualizerBandsViewModel EqualizerBands;
    public ChannelGroup ChannelPanel { get; }
    public ChannelGroup SymmetryMode { get; }
    public ChannelGroup ScopePanel { get; }
    public readonly ChannelSettings2 Speaker;
    public readonly MixerChannels InputMixer;
    public readonly MixerChannels OutputMixer;
    public DuckingSettings Ducking { get; }
    public readonly EqualizerViewModel AutoTune;
    public readonly FirmwareViewModel Firmware;
    internal readonly ConverterViewModel Converter;
    public RewPresetViewModel RewPreset { get; }
    public readonly BluetoothSettingsViewModel Bluetooth;

    public readonly FirmwarePanel FirmwarePanel;
    public readonly StatusBar StatusBar;
    public readonly EqGraphEditor GraphEditor;
    public readonly NoiseGate NoiseGate;
    public readonly ColorPalette ColorPalette;
    public readonly ChannelLabels BPeqAssignments;
    public readonly OutputConfig SystemSettings;
    public readonly ControlPanel ControlPanel;
    public readonly DeviceState State;
    public readonly Measurements Attached_Measurements;
    public readonly Tallies Attached_Tallies;
    public readonly TabHeader TabHeaderVM;
    public AmpControls Controls { get; }
    public MixerOptions ApexActive { get; }
    public readonly Communications Communications;
    public readonly FactoryOptions FactoryOptions;
    public readonly WindowCloser ShellController;
    public readonly WindowCloser bzq;

    /// <summary>The plot model while the response plot is open (null otherwise).</summary>
    public EqualizerViewModel2 EqCurves;

    /// <summary>
    /// Tool window slots: null means closed, and each Show_ property treats a non-null slot as
    /// open, so a slot must be emptied whenever its window closes or that property keeps reporting
    /// open.
    /// </summary>
    public Window plotWindow, signalGeneratorWindow, fastMetersWindow, verticalMetersWindow, summedPlotWindow, multipleMetersWindow, mixerAssistWindow, ccp, ccq, supportRequestWindow, cec, cdi, byz, factoryHelpWindow;
    public int versionClicks;

    private bool isExitPromptOpen;
    private bool okToEmail;
    private string textViewer = string.Empty;
    private bool isLogsChanged;
    private bool factoryHelpChecked;
    private int lastTopTabitem;
    private readonly string defaultConfig;
    private readonly Stopwatch gainLatency = new Stopwatch();

    public Device(MainWindow4 window)
    {
        // The static links are set before any sub-model is built, so code reached from the
        // constructors below through DeviceLink.Context or DeviceConnection.MainForm already finds
        // this instance.
        MainWindow = window;
        DeviceLink.Context = this;
        DeviceLink.Connection = window;
        DeviceConnection.MainForm = this;

        // Polls every 100 ms, but only after a connection has started it; the connect timer ticks
        // every 3 s and is started last, at the end of the constructor.
        UpdateTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(100) };
        UpdateTimer.Tick += OnUpdateTimer;
        connectTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(3) };
        connectTimer.Tick += OnConnectTimer;

        FirmwarePanel = new FirmwarePanel(this);
        StatusBar = new StatusBar();
        ColorPalette = new ColorPalette();
        BPeqAssignments = new ChannelLabels();
        SystemSettings = new OutputConfig(this);
        ControlPanel = new ControlPanel(this);
        State = new DeviceState();
        Attached_Measurements = new Measurements();
        Attached_Tallies = new Tallies();
        TabHeaderVM = new TabHeader(window);
        Controls = new AmpControls();
        ApexActive = new MixerOptions();
        NoiseGate = new NoiseGate();
        Communications = new Communications();
        FactoryOptions = new FactoryOptions();
        ShellController = new WindowCloser();
        bzq = new WindowCloser();

        // Properties can't be passed by ref, so each frequency array is first taken into a local;
        // a callee that replaces its ref argument changes only that local, not the static source.
        double[] plotFrequencies = FilterCalculator.FrequencyPoints;
        FilterResponse.Configure(plotFrequencies.Length, ref plotFrequencies);
        double[] setupFrequencies = SpectrumConstants.WeightingPoints;
        ParametricEq = new EqualizerViewModel3(window, this, ref setupFrequencies, SpectrumConstants.ScaleFactor, 12) { Name = "PEQ" };
        double[] levelFrequencies = SpectrumConstants.ThirdOctaveCentres;
        EquEditor = new EqualizerViewModel3(window, this, ref levelFrequencies, 4.310344, 37) { Name = "GEQ" };
        EqualizerViewModel3 setup = ParametricEq;
        // The EQ bands model is built on the PEQ instance, again through a local because of the
        // ref, with index 0.
        EqualizerBands = new EqualizerBandsViewModel(this, ref setup, 0) { Name = "EQ" };
        GraphEditor = new EqGraphEditor(this);
        Tone_Controls = new EqualizerSettings(this) { Name = "Tone" };
        FileMenu = new FileMenuViewModel(this);
        // Each ChannelGroup gets its two bulk button captions and its kind; Name is the '#' header
        // its lines are filed under in a configuration.
        ChannelPanel = new ChannelGroup(this, "Unmute all", "Mute all", ChannelGroup.DeviceKind.Hilitand) { Name = "Mute" };
        SymmetryMode = new ChannelGroup(this, "Normal all", "Invert all", ChannelGroup.DeviceKind.FLIR) { Name = "Polarity" };
        ScopePanel = new ChannelGroup(this, "Digital out off", "Digital out on", ChannelGroup.DeviceKind.StarVision) { Name = "DigitalOut" };
        Speaker = new ChannelSettings2(this) { Name = "Speaker" };
        InputMixer = new MixerChannels(this, 0, true) { Name = "InputGains" };
        OutputMixer = new MixerChannels(this, 1, false) { Name = "OutputGains" };
        Ducking = new DuckingSettings(this) { Name = "Ducking" };
        AutoTune = new EqualizerViewModel(new Unity.UnityContainer(), this, null);
        Firmware = new FirmwareViewModel(this);
        Converter = new ConverterViewModel(this);
        RewPreset = new RewPresetViewModel();
        Bluetooth = new BluetoothSettingsViewModel();

        // Some models serve more than one tab: FirmwarePanel backs both About and Log,
        // ParametricEq both Setup and FilterSubTab03, and FileMenu both the File menu and the
        // profile tab.
        window.DataContext = this;
        window.FileMenuItem.DataContext = FileMenu;
        window.StatusDockPanel.DataContext = StatusBar;
        window.SetupTab.DataContext = ParametricEq;
        window.MeasurementTab.DataContext = Speaker;
        window.ToolsTab.DataContext = AutoTune;
        window.FilterSubTab01.DataContext = EqualizerBands;
        window.FilterSubTab02.DataContext = SystemSettings;
        window.FilterSubTab03.DataContext = ParametricEq;
        window.LevelsTab.DataContext = EquEditor;
        window.DisplayTab.DataContext = GraphEditor;
        window.ChartTab.DataContext = Tone_Controls;
        window.AboutTab.DataContext = FirmwarePanel;
        window.LogTab.DataContext = FirmwarePanel;
        window.LogSubTab.DataContext = Firmware;
        window.ProfileTab01.DataContext = FileMenu;
        window.AccountTab.DataContext = Bluetooth;
        window.SecurityTab.DataContext = Converter;

        // Taken once every part exists and before any file is loaded, so it holds the parts'
        // starting settings; Factory_Default loads it when there is no factory default file.
        defaultConfig = Get_Running_Config_Active_For_Save();
        // The starting state is the first undo step.
        FirmwarePanel.StoreUndoStep(FirmwarePanel.Undo_Levels);
        // Windows open when the program last closed are reopened from the saved flags; the connect
        // timer starts only after this, so the first connect attempt comes 3 s later.
        Show_Summer = Settings.Default.Summed_Plot_IsOpen;
        SetMixerAssistOpen(Settings.Default.MixerAssistIsOpen);
        if (Settings.Default.ShowDevices)
            Communications.Open_Communications();
        OpenSavedWindows();
        connectTimer.Start();
    }

    /// <summary>
    /// Alternative names for objects built above, so either name reaches the same instance;
    /// SystemSettings alone answers to four of them.
    /// </summary>
    public FirmwarePanel DeviceInfo => FirmwarePanel;
    public FirmwarePanel Attached_MAG_Config => FirmwarePanel;
    public EqualizerViewModel3 Equalizer => EquEditor;
    public EqualizerViewModel3 Dsp => EquEditor;
    public ChannelLabels Labels => BPeqAssignments;
    public OutputConfig Control1 => SystemSettings;
    public OutputConfig PanelSetting => SystemSettings;
    public OutputConfig BridgeAssignments => SystemSettings;
    public OutputConfig Output => SystemSettings;
    public AmpControls AudioAmp => Controls;
    public UsbDevice UsbPort => UsbDevice.Port;
    public Settings Settings => Settings.Default;
    public EqualizerViewModel2 currSystem => EqCurves;

    /// <summary>
    /// Pauses (false) or resumes (true) meter polling without stopping the poll timer.
    /// </summary>
    public static void Processing_Sequence(bool run)
    {
        pollingEnabled = run;
    }

    /// <summary>
    /// The two connect types are kept opposite: choosing USB clears WiFi and the reverse.
    /// OnConnectTimer reads this on each attempt to choose UsbDevice or DeviceConnection.
    /// </summary>
    public bool USB_Connect_Type
    {
        get { return Settings.Default.USB_Connect_Type; }
        set
        {
            Settings.Default.USB_Connect_Type = value;
            Settings.Default.WiFi_Connect_Type = !value;
            RaisePropertyChanged(nameof(USB_Connect_Type));
        }
    }

    /// <summary>The preset the amplifier runs (0-3); choosing another asks, then sends it.</summary>
    public int Preset
    {
        get { return PresetState.Current; }
        // The change is raised even when ConfirmPresetChange leaves the preset as it was, so the
        // binding reads PresetState.Current again and shows the preset actually running.
        set
        {
            DeviceLink.ConfirmPresetChange(value, true);
            RaisePropertyChanged(nameof(Preset));
        }
    }

    public bool IsExitPromptOpen
    {
        get { return isExitPromptOpen; }
        set { SetField(ref isExitPromptOpen, value, nameof(IsExitPromptOpen)); }
    }

    public bool OkToEmail
    {
        get { return okToEmail; }
        set { SetField(ref okToEmail, value, nameof(OkToEmail)); }
    }

    public string TextViewer
    {
        get { return textViewer; }
        set { SetField(ref textViewer, value, nameof(TextViewer)); }
    }

    public bool IsLogsChangedPropertyInViewModel
    {
        get { return isLogsChanged; }
        set { SetField(ref isLogsChanged, value, nameof(IsLogsChangedPropertyInViewModel)); }
    }

    public string ShowFileNameInTitleBar
    {
        get { return TabHeaderVM.FileName; }
        // Stores the file name in the tab header, then rebuilds the window title from it.
        set
        {
            TabHeaderVM.FileName = value;
            TabHeaderVM.ResetTitle();
        }
    }

    public bool Factory_Help_Checked
    {
        get { return factoryHelpChecked; }
        // Unchecking closes the factory help window and empties its slot; checking only records
        // the flag.
        set
        {
            factoryHelpChecked = value;
            if (!value && factoryHelpWindow != null)
            {
                factoryHelpWindow.Close();
                factoryHelpWindow = null;
            }
            RaisePropertyChanged(nameof(Factory_Help_Checked));
        }
    }

    /// <summary>
    /// Read from the settings on each get; RefreshFactoryVisibility raises its change after
    /// FactoryVisibility is altered.
    /// </summary>
    public Visibility Factory_Visibility => Settings.Default.FactoryVisibility ? Visibility.Visible : Visibility.Collapsed;

    public int Last_Top_Tabitem
    {
        get { return lastTopTabitem; }
        set
        {
            lastTopTabitem = value;
            RaisePropertyChanged(nameof(Last_Top_Tabitem));
        }
    }

    /// <summary>The summed response plot window is open.</summary>
    public bool Show_Summer
    {
        get { return summedPlotWindow != null; }
        set
        {
            // Opening records the flag in the settings, so the constructor reopens this window at
            // the next start.
            if (value && summedPlotWindow == null)
            {
                summedPlotWindow = new SummedPlotWindow();
                summedPlotWindow.Show();
                Settings.Default.Summed_Plot_IsOpen = true;
            }
            else if (!value && summedPlotWindow != null)
            {
                // The slot is emptied before Close, so a call back into this setter while the
                // window closes finds it null and does nothing; Close is skipped when GetClosing()
                // returns true.
                SummedPlotWindow window = (SummedPlotWindow)summedPlotWindow;
                summedPlotWindow = null;
                if (!window.GetClosing())
                    window.Close();
            }
            RaisePropertyChanged(nameof(Show_Summer));
        }
    }

    public bool Show_Mixer_Assist
    {
        get { return mixerAssistWindow != null; }
        set { SetMixerAssistOpen(value); }
    }

    public void SetMixerAssistOpen(bool open)
    {
        if (open && mixerAssistWindow == null)
        {
            mixerAssistWindow = new MixerAssistWindow(this);
            mixerAssistWindow.Show();
        }
        else if (!open && mixerAssistWindow != null)
        {
            Window window = mixerAssistWindow;
            mixerAssistWindow = null;
            // The saved flag stays true only when this window is closed while the main window
            // itself is closing, so the constructor reopens it at the next start; closing it by
            // hand clears the flag.
            Settings.Default.MixerAssistIsOpen = MainWindow.IsClosing;
            // the window disables itself while it closes
            if (window.IsEnabled)
                window.Close();
        }
        RaisePropertyChanged(nameof(Show_Mixer_Assist));
    }

    /// <summary>Connect timer: connects by USB or TCP, then configures the device and starts polling.</summary>
    public void OnConnectTimer(object sender, EventArgs e)
    {
        // State 10 tears the connection down and falls through to a new attempt in the same tick:
        // it ends at 0, which no branch below stops for.
        if (ConnectState == 10)
        {
            UpdateTimer.Stop();
            ControlPanel.SetConnected(false);
            ConnectState = 0;
        }
        // While connected, each tick only checks the link; a lost link stops polling, marks the
        // panel disconnected and locks the firmware panel, then a new attempt follows at once.
        if (ConnectState == 1)
        {
            if (DeviceLink.IsConnected())
                return;
            UpdateTimer.Stop();
            ControlPanel.SetConnected(false);
            FirmwarePanel.SetLocked(true);
            ConnectState = 0;
        }
        // The timer is stopped during the attempt and started again at the end, so the next tick
        // comes a full interval after the attempt finishes, not after it began.
        connectTimer.Stop();
        bool connected;
        if (USB_Connect_Type)
        {
            // Only the USB path configures the device here: it unlocks the firmware panel, sends
            // every part's settings (Configure(false, true)), then reads the serial numbers and
            // refreshes the device info.
            connected = UsbDevice.Open();
            if (connected)
            {
                FirmwarePanel.SetLocked(false);
                Configure(false, true);
                DeviceLink.ReadSerialNumbers();
                FirmwarePanel.RefreshInfo();
            }
        }
        else
        {
            connected = DeviceConnection.Reconnect();
        }
        // a failed TCP attempt blocks for seconds (connect, discovery): try less often until one succeeds
        connectTimer.Interval = TimeSpan.FromSeconds(connected || USB_Connect_Type ? 3 : 30);
        if (connected)
        {
            // Success moves to state 1 and starts the 100 ms poll; the status bar then shows the
            // serial number from FirmwarePanel.
            ConnectState = 1;
            ControlPanel.SetConnected(true);
            MainWindow.ApplyLastThirdOctaveBand();
            UpdateTimer.Start();
        }
        connectTimer.Start();
    }

    /// <summary>Poll timer: reads the meters into State and refreshes the meter windows.</summary>
    private void OnUpdateTimer(object sender, EventArgs e)
    {
        // Skipped while polling is paused or the link is down; the timer keeps ticking either way.
        if (!pollingEnabled || !DeviceLink.IsConnected())
            return;
        float[] readings = ChannelReader.ReadAll(USB_Connect_Type);
        // With null readings State keeps its previous values and the meter windows are not redrawn
        // for this tick.
        if (readings == null)
            return;
        State.Update(readings);
        RefreshMeterWindows();
    }

    partial void RefreshMeterWindows();

    partial void OpenSavedWindows();

    /// <summary>Reads the feature header back and/or sends every part's settings to the device.</summary>
    public void Configure(bool readHeader, bool sendAll)
    {
        // The indicator is set even when nothing is sent; with sendAll false the method returns
        // right after.
        if (readHeader)
            DeviceLink.SetIndicator(true);
        if (!sendAll)
            return;
        // Undo is disabled while every part sends its full state and set back to its earlier value
        // at the end; the calls below give the order in which the parts are sent.
        bool previousDisableUndo = Settings.Default.Disable_Undo;
        Settings.Default.Disable_Undo = true;
        Tone_Controls.ApplyAllFilters();
        EquEditor.SendAllBands();
        Speaker.ResetAll();
        ChannelPanel.Send();
        SymmetryMode.Send();
        ScopePanel.Send();
        // Each channel of both mixers, input mixer first, is sent its own stored gain.
        foreach (MixerChannels mixer in new[] { InputMixer, OutputMixer })
            for (int ch = 0; ch != mixer.Gains.Length; ch++)
                mixer.SetGain(ch, mixer.Gains[ch]);
        Ducking.sendValues();
        Settings.Default.Disable_Undo = previousDisableUndo;
    }

    /// <summary>Refreshes every binding of the Device after the feature header changed what is shown.</summary>
    public void RefreshBindings()
    {
        // An empty property name tells WPF that every property changed, so all bindings to the
        // Device read again.
        RaisePropertyChanged(string.Empty);
    }

    /// <summary>Shows the factory parts after FactoryVisibility changed.</summary>
    public void RefreshFactoryVisibility()
    {
        RaisePropertyChanged(nameof(Factory_Visibility));
    }

    /// <summary>Stops the timers (closing).</summary>
    public void StopTimers()
    {
        UpdateTimer.Stop();
        connectTimer.Stop();
    }

    /// <summary>Closes the sub-models' help windows (closing).</summary>
    public void CloseHelpWindows()
    {
        // Each help window is closed only while loaded; one already closed is left alone.
        if (ParametricEq.helpWindow != null && ParametricEq.helpWindow.IsLoaded)
            ParametricEq.helpWindow.Close();
        if (EquEditor.helpWindow != null && EquEditor.helpWindow.IsLoaded)
            EquEditor.helpWindow.Close();
    }

    /// <summary>Drops the device connection (closing).</summary>
    public void Disconnect()
    {
        // Nothing to do when already disconnected; otherwise the connect type chooses which link
        // to close.
        if (!DeviceLink.IsConnected())
            return;
        if (USB_Connect_Type)
            UsbDevice.Disconnect();
        else
            DeviceConnection.Disconnect();
    }

    /// <summary>Keeps the running configuration in the history file (closing).</summary>
    public void SaveHistory(bool save)
    {
        if (!save)
            return;
        // CreateDirectory does nothing when the folder exists, so the app folder is in place
        // before SaveDefaultFile runs.
        Directory.CreateDirectory(DeviceLink.GetAppFolder());
        FileMenu.SaveDefaultFile();
    }

    public void Open_AutoTune_Window()
    {
        // The measure tab is selected before the tools tab.
        MainWindow.MeasureTab.IsSelected = true;
        MainWindow.ToolsTab.IsSelected = true;
    }

    /// <summary>Logs the time between mixer gain writes.</summary>
    public void Send_GAIN_LATENCY_RD(int mixer, int channel, int deviceIndex, bool restart)
    {
        // Logs the milliseconds since the last restart; the stopwatch starts stopped, so calls
        // before the first restart log 0 ms, and only restart true begins a new interval.
        SystemLogger.Debug(string.Format("gain mixer {0} ch {1} dev {2}: {3} ms", mixer, channel, deviceIndex, gainLatency.ElapsedMilliseconds));
        if (restart)
            gainLatency.Restart();
    }

    // ---------------------------------------------------------------- configuration text

    /// <summary>The parts that make up a configuration, in load order (the 12-band lines before the PEQ that carries the types).</summary>
    private IEnumerable<KeyValuePair<string, Func<string>>> ConfigSections()
    {
        // Each Serialize is deferred in a Func, so the text reflects the parts' state when it is
        // built; this is also the order the parts are written in.
        yield return new KeyValuePair<string, Func<string>>(EqualizerBands.Name, () => EqualizerBands.Serialize);
        yield return new KeyValuePair<string, Func<string>>(ParametricEq.Name, () => ParametricEq.Serialize);
        yield return new KeyValuePair<string, Func<string>>(EquEditor.Name, () => EquEditor.Serialize);
        yield return new KeyValuePair<string, Func<string>>(Tone_Controls.Name, () => Tone_Controls.Serialize);
        yield return new KeyValuePair<string, Func<string>>(Speaker.Name, () => Speaker.Serialize);
        yield return new KeyValuePair<string, Func<string>>(ChannelPanel.Name, () => ChannelPanel.Serialize);
        yield return new KeyValuePair<string, Func<string>>(SymmetryMode.Name, () => SymmetryMode.Serialize);
        yield return new KeyValuePair<string, Func<string>>(ScopePanel.Name, () => ScopePanel.Serialize);
        yield return new KeyValuePair<string, Func<string>>(InputMixer.Name, () => InputMixer.Serialize);
        yield return new KeyValuePair<string, Func<string>>(OutputMixer.Name, () => OutputMixer.Serialize);
        yield return new KeyValuePair<string, Func<string>>(Ducking.Name, () => Ducking.Serialize);
    }

    /// <summary>The settings of every part, one ';'-terminated line each, a '#Name;' line before each part.</summary>
    public string Get_Running_Config_Active_For_Save()
    {
        StringBuilder text = new StringBuilder();
        foreach (KeyValuePair<string, Func<string>> section in ConfigSections())
        {
            // Example: a part named Mute whose Serialize is "1,0\r\n\r\n0,1" gives "#Mute;",
            // "1,0;" and "0,1;", each ended by CR LF; the blank line is dropped and the trailing
            // CR trimmed so it isn't doubled.
            text.Append('#').Append(section.Key).Append(Utils.Semicolon).Append(Utils.CR).Append(Utils.LF);
            foreach (string line in section.Value().Split('\n'))
            {
                string trimmed = line.TrimEnd('\r');
                if (trimmed.Length != 0)
                    text.Append(trimmed).Append(Utils.Semicolon).Append(Utils.CR).Append(Utils.LF);
            }
        }
        return text.ToString();
    }

    /// <summary>The configuration file: the device line, the format line, then every part.</summary>
    public string Get_Running_Config(string purpose)
    {
        string sections = Get_Running_Config_Active_For_Save();
        if (sections.Length == 0)
            return null;
        // Two header lines: the device id with the serial number, then the config id with
        // ConfigVersion and the purpose after "; ". Of these, ApplyConfig reads back only the
        // version.
        return Utils.DeviceID + "," + FirmwarePanel.K2_Serial_Number + Utils.Semicolon + Utils.CR + Utils.LF
            + Utils.K2ConfigID + "," + ConfigVersion + Utils.Semicolon + " " + purpose + Utils.Semicolon + Utils.CR + Utils.LF
            + sections;
    }

    public void LoadRunning_Config(string text)
    {
        // Both loaders apply the text the same way, then record the loaded state as an undo step.
        ApplyConfig(text);
        FirmwarePanel.StoreUndoStep(FirmwarePanel.Undo_Levels);
    }

    public void LoadGlobal_Config(string text)
    {
        ApplyConfig(text);
        FirmwarePanel.StoreUndoStep(FirmwarePanel.Undo_Levels);
    }

    /// <summary>Parses a configuration back into the parts and sends each to the device.</summary>
    internal void ApplyConfig(string text)
    {
        if (text == null)
            return;
        Dictionary<string, StringBuilder> found = new Dictionary<string, StringBuilder>();
        StringBuilder current = null;
        // Reset before parsing, so text without a config id line is read as the current format.
        LoadedConfigVersion = ConfigVersion;
        // Line breaks are removed and the text split on ';', so every ';'-ended line becomes one
        // item whatever its line endings.
        foreach (string item in text.Replace("\r", string.Empty).Replace("\n", string.Empty).Split(Utils.Semicolon[0]))
        {
            string line = item.Trim();
            if (line.StartsWith(Utils.K2ConfigID))
            {
                // Example: Utils.K2ConfigID followed by ",11" leaves "11" after Trim(','), so
                // LoadedConfigVersion becomes 11; if parsing fails TryParse sets it to 0. The
                // purpose that follows splits off as its own item and, coming before any '#', is
                // dropped, as is the device line.
                int.TryParse(line.Substring(Utils.K2ConfigID.Length).Trim(','), out LoadedConfigVersion);
            }
            else if (line.StartsWith("#"))
            {
                // A '#' item starts a new part; a second header with the same name replaces the
                // lines of the first.
                current = new StringBuilder();
                found[line.Substring(1)] = current;
            }
            else if (current != null && line.Length != 0)
            {
                // Lines are joined with '\n' and without their ';', the form each Serialize setter
                // receives; items before the first header are dropped.
                current.Append(line).Append('\n');
            }
        }
        bool previousDisableUndo = Settings.Default.Disable_Undo;
        Settings.Default.Disable_Undo = true;
        Cursor previousCursor = Mouse.OverrideCursor;
        // The wait cursor and undo suppression cover the whole apply; finally restores both even
        // when a part throws.
        Mouse.OverrideCursor = Cursors.Wait;
        try
        {
            StringBuilder part;
            // Parts missing from the text keep their current settings; EqualizerBands is applied
            // before ParametricEq, whose lines carry the filter types.
            if (found.TryGetValue(EqualizerBands.Name, out part))
            {
                EqualizerBands.Serialize = part.ToString();
                EqualizerBands.RefreshBands();
            }
            if (found.TryGetValue(ParametricEq.Name, out part))
                ParametricEq.Serialize = part.ToString();
            if (found.TryGetValue(EquEditor.Name, out part))
                EquEditor.Serialize = part.ToString();
            if (found.TryGetValue(Tone_Controls.Name, out part))
            {
                // Some parts get their text with its final '\n' trimmed; these, Speaker and the
                // channel groups send at once, while the mixers and ducking are only given their
                // text here.
                Tone_Controls.Serialize = part.ToString().TrimEnd('\n');
                Tone_Controls.ApplyAllFilters();
            }
            if (found.TryGetValue(Speaker.Name, out part))
            {
                Speaker.Serialize = part.ToString();
                Speaker.ResetAll();
            }
            foreach (ChannelGroup group in new[] { ChannelPanel, SymmetryMode, ScopePanel })
            {
                if (found.TryGetValue(group.Name, out part))
                {
                    group.Serialize = part.ToString().TrimEnd('\n');
                    group.Send();
                }
            }
            if (found.TryGetValue(InputMixer.Name, out part))
                InputMixer.Serialize = part.ToString().TrimEnd('\n');
            if (found.TryGetValue(OutputMixer.Name, out part))
                OutputMixer.Serialize = part.ToString().TrimEnd('\n');
            if (found.TryGetValue(Ducking.Name, out part))
                Ducking.Serialize = part.ToString().TrimEnd('\n');
        }
        catch (Exception ex)
        {
            // A part that throws stops the loading of every part after it; the error is logged and
            // shown, and the tabs are still refreshed below.
            SystemLogger.Error("Configuration not loaded: " + ex.Message);
            MessageBox.Show(ex.Message, ResourceStrings2.Error());
        }
        finally
        {
            Mouse.OverrideCursor = previousCursor;
            Settings.Default.Disable_Undo = previousDisableUndo;
            // The loaded version holds only while the parts parse; afterwards it returns to
            // ConfigVersion.
            LoadedConfigVersion = ConfigVersion;
        }
        Refresh_Tabs();
    }

    /// <summary>Loads the factory default file when there is one, else the settings every part started with.</summary>
    public void Factory_Default()
    {
        // Example: with the factory default file in the app folder it loads through the file menu;
        // without it, the starting settings captured at construction are loaded, which also stores
        // an undo step.
        string path = Path.Combine(DeviceLink.GetAppFolder(), Utils.Factory_Default_File_Name);
        if (File.Exists(path))
            FileMenu.LoadFile(path);
        else
            LoadGlobal_Config(defaultConfig);
    }

    /// <summary>Refreshes what every tab shows.</summary>
    public void Refresh_Tabs()
    {
        // Every part redraws from its model; the final empty-name change refreshes the Device's
        // own bindings.
        ParametricEq.RaiseAll();
        EquEditor.RefreshAll();
        EqualizerBands.NotifyAllBands();
        Tone_Controls.ApplyAllBands();
        Speaker.SendAll();
        ChannelPanel.RefreshChecks();
        SymmetryMode.RefreshChecks();
        ScopePanel.RefreshChecks();
        InputMixer.RefreshDisplay();
        OutputMixer.RefreshDisplay();
        Ducking.notifyValuesChanged();
        RaisePropertyChanged(string.Empty);
    }
}
