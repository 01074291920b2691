/// <summary>Which parts of the output mixer are offered: surround channels and the advanced mixer.</summary>
public sealed class MixerOptions : ObservableBase
{
    private bool enableSurround = true;
    private bool enableAdvancedMixer = true;

    public bool Enable_Surround
    {
        get { return enableSurround; }
        set { SetField(ref enableSurround, value, nameof(Enable_Surround)); }
    }

    public bool Enable_Advanced_Mixer
    {
        get { return enableAdvancedMixer; }
        set { SetField(ref enableAdvancedMixer, value, nameof(Enable_Advanced_Mixer)); }
    }
}
