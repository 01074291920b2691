/// <summary>The text a HelpWindow shows.</summary>
public sealed class HelpContent : ObservableBase
{
    /// <summary>
    /// Starts empty, not null, so Content_Text reads never return null before the first set.
    /// </summary>
    private string contentText = string.Empty;

    public string Content_Text
    {
        get { return contentText; }
        set { SetField(ref contentText, value, nameof(Content_Text)); }
    }
}
