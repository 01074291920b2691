using System.Windows.Input;
using Apex.MVVM;

/// <summary>The exit prompt: Exit closes the main window (which saves and closes the rest).</summary>
public sealed class ExitModel : ObservableBase
{
    private readonly ICommand exitCommand = new Command(() => DeviceLink.Connection.Close(), true);

    public ICommand Exit => exitCommand;
}
