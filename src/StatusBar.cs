using System.Windows.Media;

/// <summary>The main window's status bar: a message and its colour.</summary>
public sealed class StatusBar : ObservableBase
{
    private string statusLabel = string.Empty;
    private Brush statusLabelBrush = Brushes.LightGreen;

    public string Status_Label
    {
        get { return statusLabel; }
        set { SetField(ref statusLabel, value ?? string.Empty, nameof(Status_Label)); }
    }

    public Brush Status_Label_Brush
    {
        get { return statusLabelBrush; }
        set { SetField(ref statusLabelBrush, value, nameof(Status_Label_Brush)); }
    }

    /// <summary>Shows a message; an error is shown in red.</summary>
    public void Show(string message, bool error)
    {
        Status_Label_Brush = error ? Brushes.Red : Brushes.LightGreen;
        Status_Label = message;
    }
}
