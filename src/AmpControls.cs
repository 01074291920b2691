/// <summary>Amplifier input options; with iData on, the compact (input) mixer's channels are off.</summary>
public sealed class AmpControls : ObservableBase
{
    private bool enableIData;

    public bool Checkbox_Enable_iData
    {
        get { return enableIData; }
        set { SetField(ref enableIData, value, nameof(Checkbox_Enable_iData)); }
    }
}
