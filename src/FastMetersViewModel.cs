/// <summary>
/// Keeps the meters window's always-on-top state tied to the saved FastMetersTopmost setting: the
/// constructor applies the stored value, and OnTop stores a new value, notifies bindings and
/// updates the window.
/// </summary>
public sealed class FastMetersViewModel : ObservableBase
{
    App.Views.FastMetersWindow window;

    public FastMetersViewModel(App.Views.FastMetersWindow window)
    {
        this.window = window;
        this.window.Topmost = K2.Properties.Settings.Default.FastMetersTopmost;
    }

    public bool OnTop
    {
        get
        {
            return K2.Properties.Settings.Default.FastMetersTopmost;
        }
        set
        {
            K2.Properties.Settings.Default.FastMetersTopmost = value;
            RaisePropertyChanged(StringTable.Get(913149091));
            window.Topmost = value;
        }
    }
}
