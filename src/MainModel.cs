/// <summary>HostWindow's DataContext. No code reads a member of it; HostWindow is never opened.</summary>
public sealed class MainModel : ObservableBase
{
}
