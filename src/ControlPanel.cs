/// <summary>Connection state and the DAC mute that the meter reader honours.</summary>
public sealed class ControlPanel : ObservableBase
{
    private readonly Device device;
    private bool connected;
    private bool muteDac;

    public ControlPanel(Device owner)
    {
        device = owner;
    }

    public bool Mute_Dac
    {
        get { return muteDac; }
        set { SetField(ref muteDac, value, nameof(Mute_Dac)); }
    }

    public bool Connected
    {
        get { return connected; }
    }

    /// <summary>
    /// Connected has no setter, so the connect timer sets it here; this also raises the change for
    /// its bindings.
    /// </summary>
    public void SetConnected(bool value)
    {
        connected = value;
        RaisePropertyChanged(nameof(Connected));
        // The status text carries the serial number only while connected; the second argument is
        // the negated state.
        device.StatusBar.Show(value ? "Connected " + device.FirmwarePanel.K2_Serial_Number : "Not connected", !value);
    }
}
