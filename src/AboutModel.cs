/// <summary>The About box: the program's version.</summary>
public sealed class AboutModel : ObservableBase
{
    public string Version => typeof(AboutModel).Assembly.GetName().Version.ToString();
}
