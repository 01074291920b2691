using System.Windows;

/// <summary>A mixer channel's control: once configured it has a filter window that closes with the mixer's connections.</summary>
public sealed class ChannelControl : ObservableBase
{
    public bool IsConfigured;

    public Window Filter;
}
