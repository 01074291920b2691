public sealed class FastMetersViewModel : ObservableBase
{
    App.Views.i11iii1iiIl1 window;

    public FastMetersViewModel(App.Views.i11iii1iiIl1 window)
    {
        this.window = window;
        this.window.Topmost = K2.Properties.Settings.evn().FastMetersTopmost;
    }

    public bool OnTop
    {
        get
        {
            return K2.Properties.Settings.evn().FastMetersTopmost;
        }
        set
        {
            K2.Properties.Settings.evn().FastMetersTopmost = value;
            RaisePropertyChanged(StringTable.ave(913149091));
            window.Topmost = value;
        }
    }
}
