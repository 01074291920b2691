/// <summary>The model of a LedBankView: the mode its LEDs are clicked in (passed on with each click).</summary>
public sealed class LedViewModel : ObservableBase
{
    public readonly int Mode;

    public LedViewModel(int mode)
    {
        Mode = mode;
    }
}
