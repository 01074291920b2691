/// <summary>Factory options: the model the serial number names (brz) and whether presets ask before they change.</summary>
public sealed class FactoryOptions : ObservableBase
{
    public int brz;

    public bool Disable_Preset_Popup
    {
        get { return K2.Properties.Settings.Default.Disable_Preset_Popup; }
    }
}
