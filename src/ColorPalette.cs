/*
 * Exposes the three meter thresholds, stored in the application settings, and raises a change
 * whenever one is set. It also gives fixed colours for the four meter ranges.
 */
using System.Windows.Media;
using K2.Properties;

/// <summary>Meter thresholds (dBFS, kept in the settings) and the colour of each meter range.</summary>
public sealed class ColorPalette : ObservableBase
{
    public double Meter_Level_2
    {
        // There is no local field: every get reads the settings store, so a value written to
        // Settings elsewhere shows on the next read.
        get { return Settings.Default.Meter_level_2; }
        set { Settings.Default.Meter_level_2 = value; RaisePropertyChanged(nameof(Meter_Level_2)); }
    }

    public double Meter_Level_3
    {
        get { return Settings.Default.Meter_level_3; }
        set { Settings.Default.Meter_level_3 = value; RaisePropertyChanged(nameof(Meter_Level_3)); }
    }

    public double Meter_Level_4
    {
        get { return Settings.Default.Meter_level_4; }
        set { Settings.Default.Meter_level_4 = value; RaisePropertyChanged(nameof(Meter_Level_4)); }
    }

    public Color Meter_Level_0_Color => Colors.LimeGreen;

    public Color Meter_Level_1_Color => Colors.Yellow;

    public Color Meter_Level_2_Color => Colors.Orange;

    public Color Meter_Level_3_Color => Colors.Red;
}
