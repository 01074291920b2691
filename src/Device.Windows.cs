using System;
using System.Windows;
using System.Windows.Input;
using Apex.MVVM;
using App.Views;
using Settings = K2.Properties.Settings;

/// <summary>The tool windows the Device opens, keeps and refreshes: meters, plots, signal generator, support request, exit prompt; the mixers' channel strips.</summary>
public sealed partial class Device
{
    public ModelWindow ModelWindow;
    public ShellWindow shellWindow;

    /// <summary>The mixers' channel strips (on/off, gain menu, channel settings window), made when the Channels tab first shows them.</summary>
    public DataContextView[] InputStrips => inputStrips ?? (inputStrips = MixerStrips(InputMixer));
    public DataContextView[] OutputStrips => outputStrips ?? (outputStrips = MixerStrips(OutputMixer));
    private DataContextView[] inputStrips, outputStrips;

    private static DataContextView[] MixerStrips(MixerChannels mixer)
    {
        DataContextView[] strips = new DataContextView[mixer.Gains.Length];
        for (int ch = 0; ch != strips.Length; ch++)
            strips[ch] = new DataContextView(ref mixer, DataContextView.DataOptions.Default, ch, mixer.DeviceIndex);
        return strips;
    }

    /// <summary>The vertical meters window is open.</summary>
    public bool Show_Vertical_Meters
    {
        get { return verticalMetersWindow != null; }
        set
        {
            if (value && verticalMetersWindow == null)
            {
                verticalMetersWindow = new VerticalMetersWindow();
                verticalMetersWindow.Show();
                Settings.Default.VerticalMeterIsOpen = true;
            }
            else if (!value && verticalMetersWindow != null)
            {
                verticalMetersWindow.Close();
            }
            RaisePropertyChanged(nameof(Show_Vertical_Meters));
        }
    }

    /// <summary>The horizontal (multiple) meters window is open.</summary>
    public bool Show_Multiple_Meters
    {
        get { return multipleMetersWindow != null; }
        set
        {
            if (value && multipleMetersWindow == null)
            {
                multipleMetersWindow = new MultipleMetersWindow();
                multipleMetersWindow.Show();
                Settings.Default.HorizontalMeterIsOpen = true;
            }
            else if (!value && multipleMetersWindow != null)
            {
                multipleMetersWindow.Close();
            }
            RaisePropertyChanged(nameof(Show_Multiple_Meters));
        }
    }

    /// <summary>The response plot window is open; its model is EqCurves while it is.</summary>
    public bool Show_Plot
    {
        get { return plotWindow != null; }
        set { plotWindow = ShowToolWindow(plotWindow, value, () => { PlotWindow window = new PlotWindow(); EqCurves = window.Model; EqualizerViewModel2.UpdateAllBands(); return window; }, () => { plotWindow = null; EqCurves = null; }, nameof(Show_Plot)); }
    }

    /// <summary>The signal generator window is open.</summary>
    public bool Show_Signal_Generator
    {
        get { return signalGeneratorWindow != null; }
        set { signalGeneratorWindow = ShowToolWindow(signalGeneratorWindow, value, () => new MainWindow2(), () => signalGeneratorWindow = null, nameof(Show_Signal_Generator)); }
    }

    /// <summary>The fast meters window is open.</summary>
    public bool Show_Fast_Meters
    {
        get { return fastMetersWindow != null; }
        set { fastMetersWindow = ShowToolWindow(fastMetersWindow, value, () => new FastMetersWindow(), () => fastMetersWindow = null, nameof(Show_Fast_Meters)); }
    }

    /// <summary>The support request form is open.</summary>
    public bool Show_Support_Request
    {
        get { return supportRequestWindow != null; }
        set { supportRequestWindow = ShowToolWindow(supportRequestWindow, value, () => new SupportRequestWindow(), () => supportRequestWindow = null, nameof(Show_Support_Request)); }
    }

    /// <summary>Opens the exit prompt; polling pauses until it closes.</summary>
    public ICommand Open_Exit_Prompt => new Command(() =>
    {
        if (IsExitPromptOpen)
            return;
        IsExitPromptOpen = true;
        UpdateTimer.Stop();
        new ExitConfirmWindow { Owner = MainWindow }.Show();
    });

    /// <summary>Opens a tool window or closes it; its slot empties when the window closes.</summary>
    private Window ShowToolWindow(Window window, bool show, Func<Window> open, Action closed, string property)
    {
        if (show && window == null)
        {
            window = open();
            window.Owner = MainWindow;
            window.Closed += (sender, e) => { closed(); RaisePropertyChanged(property); };
            window.Show();
        }
        else if (!show && window != null)
        {
            window.Close();
        }
        RaisePropertyChanged(property);
        return show ? window : null;
    }

    public void OnVerticalMetersClosed()
    {
        verticalMetersWindow = null;
        RaisePropertyChanged(nameof(Show_Vertical_Meters));
    }

    public void OnMultipleMetersClosed()
    {
        multipleMetersWindow = null;
        RaisePropertyChanged(nameof(Show_Multiple_Meters));
    }

    partial void RefreshMeterWindows()
    {
        (verticalMetersWindow as VerticalMetersWindow)?.RefreshBars(true);
        (multipleMetersWindow as MultipleMetersWindow)?.RefreshMeters(true);
        (fastMetersWindow as FastMetersWindow)?.RefreshMeters();
    }

    /// <summary>Opens again the meter windows that were open when the program last closed.</summary>
    partial void OpenSavedWindows()
    {
        Show_Vertical_Meters = Settings.Default.VerticalMeterIsOpen;
        Show_Multiple_Meters = Settings.Default.HorizontalMeterIsOpen;
    }
}
