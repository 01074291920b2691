/// <summary>ModelWindow's DataContext. No code reads a member of it.</summary>
public sealed class WindowModel : ObservableBase
{
}
