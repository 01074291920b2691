/// <summary>The noise gate switch shown by the main window's LED.</summary>
public sealed class NoiseGate : ObservableBase
{
    private bool enabled;

    public bool Enable_NoiseGate
    {
        get { return enabled; }
        set { SetField(ref enabled, value, nameof(Enable_NoiseGate)); }
    }
}
