/// <summary>ShellWindow's DataContext (Device.Open_Shell_Window). No code reads a member of it.</summary>
public sealed class OutputTextBox : ObservableBase
{
}
