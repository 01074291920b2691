/// <summary>Factory options: the model the serial number names (Model) and whether presets ask before they change.</summary>
public sealed class FactoryOptions : ObservableBase
{
    public int Model;

    public bool Disable_Preset_Popup
    {
        get { return K2.Properties.Settings.Default.Disable_Preset_Popup; }
    }
}
