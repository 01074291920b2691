/*
 * Keeps a single devices window. Opening brings the existing one forward while it is loaded;
 * otherwise it creates and shows a new one and records in the settings that it is open.
 */
using System.Windows;
using App.Views;

/// <summary>The USB devices window and the firmware protection switch.</summary>
public sealed class Communications : ObservableBase
{
    public DevicesWindow yl;

    public bool Disable_Firmware_Protection { get; set; }

    public void Open_Communications()
    {
        if (yl == null || !yl.IsLoaded)
        {
            yl = new DevicesWindow();
            yl.Show();
            K2.Properties.Settings.Default.ShowDevices = true;
        }
        yl.Activate();
    }
}
