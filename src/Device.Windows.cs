using System.Windows;
using App.Views;
using Settings = K2.Properties.Settings;

/// <summary>The tool windows the Device opens, keeps and refreshes (summed plot, meters, mixer assist, model, shell).</summary>
public sealed partial class Device
{
    public ModelWindow ModelWindow;
    public ShellWindow shellWindow;

    /// <summary>The summed response plot window is open.</summary>
    public bool Show_Summer
    {
        get { return cea != null; }
        set
        {
            if (value && cea == null)
            {
                cea = new SummedPlotWindow();
                cea.Show();
                Settings.Default.Summed_Plot_IsOpen = true;
            }
            else if (!value && cea != null)
            {
                SummedPlotWindow window = (SummedPlotWindow)cea;
                cea = null;
                if (!window.GetClosing())
                    window.Close();
            }
            RaisePropertyChanged(nameof(Show_Summer));
        }
    }

    /// <summary>The vertical meters window is open.</summary>
    public bool Show_Vertical_Meters
    {
        get { return ceb != null; }
        set
        {
            if (value && ceb == null)
            {
                ceb = new VerticalMetersWindow();
                ceb.Show();
                Settings.Default.VerticalMeterIsOpen = true;
            }
            else if (!value && ceb != null)
            {
                ceb.Close();
            }
            RaisePropertyChanged(nameof(Show_Vertical_Meters));
        }
    }

    /// <summary>The horizontal (multiple) meters window is open.</summary>
    public bool Show_Multiple_Meters
    {
        get { return cdy != null; }
        set
        {
            if (value && cdy == null)
            {
                cdy = new MultipleMetersWindow();
                cdy.Show();
                Settings.Default.HorizontalMeterIsOpen = true;
            }
            else if (!value && cdy != null)
            {
                cdy.Close();
            }
            RaisePropertyChanged(nameof(Show_Multiple_Meters));
        }
    }

    public bool Show_Mixer_Assist
    {
        get { return cas != null; }
        set { SetMixerAssistOpen(value); }
    }

    public void SetMixerAssistOpen(bool open)
    {
        if (open && cas == null)
        {
            cas = new MixerAssistWindow(this);
            cas.Show();
        }
        else if (!open && cas != null)
        {
            Window window = cas;
            cas = null;
            Settings.Default.MixerAssistIsOpen = MainWindow.IsClosing;
            // the window disables itself while it closes
            if (window.IsEnabled)
                window.Close();
        }
        RaisePropertyChanged(nameof(Show_Mixer_Assist));
    }

    public void OnVerticalMetersClosed()
    {
        ceb = null;
        RaisePropertyChanged(nameof(Show_Vertical_Meters));
    }

    public void OnMultipleMetersClosed()
    {
        cdy = null;
        RaisePropertyChanged(nameof(Show_Multiple_Meters));
    }

    public void Open_Model_Window()
    {
        if (ModelWindow == null)
        {
            ModelWindow = new ModelWindow();
            ModelWindow.Show();
        }
        ModelWindow.Activate();
    }

    public void Open_Shell_Window()
    {
        if (shellWindow == null)
        {
            shellWindow = new ShellWindow();
            ShellController.cwo = shellWindow;
            shellWindow.Show();
        }
        shellWindow.Activate();
    }

    partial void RefreshMeterWindows()
    {
        (ceb as VerticalMetersWindow)?.RefreshBars(true);
        (cdy as MultipleMetersWindow)?.RefreshMeters(true);
    }

    /// <summary>Opens again the windows that were open when the program last closed.</summary>
    partial void OpenSavedWindows()
    {
        Show_Summer = Settings.Default.Summed_Plot_IsOpen;
        Show_Vertical_Meters = Settings.Default.VerticalMeterIsOpen;
        Show_Multiple_Meters = Settings.Default.HorizontalMeterIsOpen;
        SetMixerAssistOpen(Settings.Default.MixerAssistIsOpen);
        if (Settings.Default.ShowDevices)
            Communications.Open_Communications();
    }
}
