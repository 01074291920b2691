/// <summary>ModelWindow's DataContext.</summary>
public sealed class WindowModel : ObservableBase
{
}
