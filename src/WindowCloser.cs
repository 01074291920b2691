using System.Windows;

/// <summary>Holds a tool window that is closed with the main window.</summary>
public sealed class WindowCloser
{
    public Window cwo;

    public void bst()
    {
        if (cwo != null && cwo.IsLoaded)
            cwo.Close();
        cwo = null;
    }
}
