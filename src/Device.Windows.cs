using System.Windows;
using App.Views;
using Settings = K2.Properties.Settings;

/// <summary>The tool windows the Device opens, keeps and refreshes: meters, model, shell.</summary>
public sealed partial class Device
{
    public ModelWindow ModelWindow;
    public ShellWindow shellWindow;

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

    /// <summary>Opens again the meter windows that were open when the program last closed.</summary>
    partial void OpenSavedWindows()
    {
        Show_Vertical_Meters = Settings.Default.VerticalMeterIsOpen;
        Show_Multiple_Meters = Settings.Default.HorizontalMeterIsOpen;
    }
}
