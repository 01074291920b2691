/// <summary>HostWindow's DataContext.</summary>
public sealed class MainModel : ObservableBase
{
}
