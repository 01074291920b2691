using System.IO;
using System.Windows;

/// <summary>The main window's title: the program's name and the configuration file last opened or saved.</summary>
public sealed class TabHeader : ObservableBase
{
    private readonly Window window;
    private readonly string baseTitle;

    public string FileName = string.Empty;

    public TabHeader(Window mainWindow)
    {
        window = mainWindow;
        baseTitle = string.IsNullOrEmpty(mainWindow.Title) ? "K2" : mainWindow.Title;
    }

    public void ResetTitle()
    {
        window.Title = string.IsNullOrEmpty(FileName) ? baseTitle : baseTitle + " - " + Path.GetFileName(FileName);
        RaisePropertyChanged(nameof(FileName));
    }
}
