using System.Windows;

/// <summary>Holds a tool window that is closed with the main window.</summary>
public sealed class WindowCloser
{
    public Window Window;

    public void Close()
    {
        if (Window != null && Window.IsLoaded)
            Window.Close();
        Window = null;
    }
}
