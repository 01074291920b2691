using System.Reflection;

/// <summary>What the About window shows: the program's name and version.</summary>
public sealed class AboutModel : ObservableBase
{
    public string Product => Assembly.GetExecutingAssembly().GetName().Name;

    public string Version => Assembly.GetExecutingAssembly().GetName().Version.ToString();
}
