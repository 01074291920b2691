/// <summary>ModelWindow's DataContext (Device.Open_Model_Window). No code reads a member of it.</summary>
public sealed class WindowModel : ObservableBase
{
}
