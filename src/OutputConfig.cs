/// <summary>
/// The output stage: which channel pairs are bridged (CH1+2, CH3+4, CH5+6, CH7+8) and which channels drive a 2-ohm
/// load (CHControl, one bit a channel). A bridged pair shares its load setting.
/// </summary>
public sealed class OutputConfig : ObservableBase
{
    private readonly Device device;
    private readonly bool[] bridged = new bool[4];

    public byte CHControl;

    public OutputConfig(Device owner)
    {
        device = owner;
    }

    private void SetBridge(int pair, bool value)
    {
        bridged[pair] = value;
        RaisePropertyChanged("CheckBridgeCh" + pair);
        UpdateLoadBridgeValues();
        foreach (ChannelGroup group in new[] { device.ChannelPanel, device.SymmetryMode, device.ScopePanel })
        {
            group.RaisePropertyChanged("NotBridgedCh" + (2 * pair + 1) + "Ch" + (2 * pair + 2));
        }
        device.Speaker.RaisePropertyChanged("Ch" + (2 * pair + 1) + "Enabled");
    }

    public bool CheckBridgeCh0 { get { return bridged[0]; } set { SetBridge(0, value); } }
    public bool CheckBridgeCh1 { get { return bridged[1]; } set { SetBridge(1, value); } }
    public bool CheckBridgeCh2 { get { return bridged[2]; } set { SetBridge(2, value); } }
    public bool CheckBridgeCh3 { get { return bridged[3]; } set { SetBridge(3, value); } }

    /// <summary>True for the second channel of a bridged pair (it plays the inverted signal).</summary>
    public bool IsBridgedMember(int ch)
    {
        return ch % 2 == 1 && bridged[ch / 2];
    }

    /// <summary>Gives the second channel of each bridged pair the load of the first, and shows the loads again.</summary>
    public void UpdateLoadBridgeValues()
    {
        for (int pair = 0; pair != 4; pair++)
        {
            if (!bridged[pair])
                continue;
            int first = 1 << (2 * pair);
            if ((CHControl & first) != 0)
                CHControl |= (byte)(first << 1);
            else
                CHControl &= (byte)~(first << 1);
        }
        device.Speaker.SendSoftClipAll();
    }
}
