/// <summary>ShellWindow's DataContext. No code reads a member of it.</summary>
public sealed class OutputTextBox : ObservableBase
{
}
