/*
 * Opens the devices window when none is loaded and brings it forward on every call; opening sets
 * ShowDevices in the settings, so the Device reopens it at start-up.
 */
using System.Windows;
using App.Views;

/// <summary>The USB devices window and the firmware protection switch.</summary>
public sealed class Communications : ObservableBase
{
    public DevicesWindow DevicesWindow;

    public bool Disable_Firmware_Protection { get; set; }

    public void Open_Communications()
    {
        if (DevicesWindow == null || !DevicesWindow.IsLoaded)
        {
            DevicesWindow = new DevicesWindow();
            DevicesWindow.Show();
            K2.Properties.Settings.Default.ShowDevices = true;
        }
        DevicesWindow.Activate();
    }
}
