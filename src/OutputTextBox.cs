/// <summary>ShellWindow's DataContext.</summary>
public sealed class OutputTextBox : ObservableBase
{
}
