using System.Windows.Media;
using K2.Properties;

/// <summary>Meter thresholds (dBFS, kept in the settings) and the colour of each meter range.</summary>
public sealed class ColorPalette : ObservableBase
{
    private Color level0 = Colors.LimeGreen;
    private Color level1 = Colors.Yellow;
    private Color level2 = Colors.Orange;
    private Color level3 = Colors.Red;

    public double Meter_Level_2
    {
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

    public Color Meter_Level_0_Color
    {
        get { return level0; }
        set { SetField(ref level0, value, nameof(Meter_Level_0_Color)); }
    }

    public Color Meter_Level_1_Color
    {
        get { return level1; }
        set { SetField(ref level1, value, nameof(Meter_Level_1_Color)); }
    }

    public Color Meter_Level_2_Color
    {
        get { return level2; }
        set { SetField(ref level2, value, nameof(Meter_Level_2_Color)); }
    }

    public Color Meter_Level_3_Color
    {
        get { return level3; }
        set { SetField(ref level3, value, nameof(Meter_Level_3_Color)); }
    }
}
