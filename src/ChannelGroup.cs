using System;
using System.Windows;

public sealed class ChannelGroup : ObservableBase
{
    /// <summary>
    /// Bit i holds channel i, so 5 (binary 00000101) means channels 0 and 2 are checked; writing
    /// this field directly sends nothing and notifies nothing.
    /// </summary>
    public byte ChannelMask;

    public enum DeviceKind
    {
        Hilitand,
        FLIR,
        StarVision,
        Fusion
    }

    private bool _inverted;
    private bool _continuous;
    /// <summary>
    /// Fixed at construction and used only to pick the command byte in SendState.
    /// </summary>
    private readonly DeviceKind _type;
    private Device _gStreamer;
    private string _name;
    private string _checkedAll;
    private string _uncheckedAll;
    private Visibility _digitalVisibility;
    bool Check_all;

    /// <summary>
    /// The argument order is uncheckedAll before checkedAll, and inverted makes SendState send the
    /// complement of the mask.
    /// </summary>
    public ChannelGroup(Device gStreamer, string uncheckedAll, string checkedAll, DeviceKind type, bool inverted = false)
    {
        _gStreamer = gStreamer;
        _inverted = inverted;
        Check_all_content = checkedAll;
        UnCheck_all_content = uncheckedAll;
        _type = type;
    }

    public bool IsChannelChecked(int ch)
    {
        // Tests one bit of the mask; for ch from 8 to 31 the shifted bit lies above the byte, so
        // the result is false.
        return (ChannelMask & (1 << ch)) != 0;
    }

    public bool CheckBit(int ch) => IsChannelChecked(ch);

    /// <summary>
    /// Index i of this eight-element array mirrors bit i of the mask, so mask 5 gives true at
    /// indexes 0 and 2 only.
    /// </summary>
    public bool[] MutedChannels => new[] { IsChannelChecked(0), IsChannelChecked(1), IsChannelChecked(2), IsChannelChecked(3), IsChannelChecked(4), IsChannelChecked(5), IsChannelChecked(6), IsChannelChecked(7) };

    /// <summary>
    /// Leaves the mask unchanged, re-raises the notifications and resends the current state to the
    /// device.
    /// </summary>
    public void Reset()
    {
        RefreshChecks();
        SendState();
    }

    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }
    public string Header
    {
        // Name is inserted unchanged between double quotes, and the checked attribute is always
        // true.
        get { return "<OBJECT type=\"" + Name + "\" objectTag=\"DigitalOut0\" header=' ' checked=" + "true" + " variable=\"Value\">"; }
    }

    internal string SerializeState()
    {
        return "DigitalOut0," + string.Format("{0}", ChannelMask);
    }

    internal void DeserializeState(string serialData)
    {
        // Expects the text SerializeState makes, such as DigitalOut0,13; text without a comma
        // makes serialParts[1] throw IndexOutOfRangeException, and a number outside 0 to 255 makes
        // byte.Parse throw.
        string[] serialParts = serialData.Split(',');
        if (serialParts[0] != "DigitalOut0")
        {
            throw new Exception("Invalid data for ScopeTrigger Object");
        }

        ChannelMask = byte.Parse(serialParts[1]);

        // This only notifies bound views; the parsed mask is not sent to the device here.
        RefreshChecks();
    }

    public string Serialize
    {
        get { return SerializeState(); }
        set { DeserializeState(value); }
    }

    public void CheckAll()
    {
        Check_all = true;
        // 255 sets all eight bits, and RefreshChecks then derives Check_all as true again from
        // this value.
        ChannelMask = 255;
        RefreshChecks();
        SendState();
    }

    public void UncheckAll()
    {
        Check_all = false;
        ChannelMask = 0;
        RefreshChecks();
        SendState();
    }

    public void RefreshChecks()
    {
        for (var i = 0; i != 8; i++)
            RaisePropertyChanged("Check_CH_" + i);

        // Derived from the mask, so it is true only while all eight bits are set, whichever path
        // changed them.
        Check_all = (ChannelMask == 255);

        RaisePropertyChanged("Check_all");
    }

    public string Check_all_content
    {
        get { return _checkedAll; }
        set { _checkedAll = value; }
    }

    public string UnCheck_all_content
    {
        get { return _uncheckedAll; }
        set { _uncheckedAll = value; }
    }

    public Visibility Digital_Visibility
    {
        get{ return _digitalVisibility; }
        set{ _digitalVisibility = value; }
    }
    public void Send()
    {
        SendState();
    }

    public bool MuteEnabledCh1 { get; set; } = true;
    public bool MuteEnabledCh3 { get; set; } = true;
    public bool MuteEnabledCh5 { get; set; } = true;
    public bool MuteEnabledCh7 { get; set; } = true;

    /// <summary>
    /// Each property negates one bridge flag read from the device's PanelSetting on every get, so
    /// the first channel pair maps to CheckBridgeCh0.
    /// </summary>
    public bool NotBridgedCh1Ch2 => !_gStreamer.PanelSetting.CheckBridgeCh0;
    public bool NotBridgedCh3Ch4 => !_gStreamer.PanelSetting.CheckBridgeCh1;
    public bool NotBridgedCh5Ch6 => !_gStreamer.PanelSetting.CheckBridgeCh2;
    public bool NotBridgedCh7Ch8 => !_gStreamer.PanelSetting.CheckBridgeCh3;

    public bool Check_CH_0
    {
        get { return (ChannelMask & (1 << 0)) == (1 << 0); }
        set
        {
            // The mask changes first, so the chart update and the frame sent below already see the
            // new bit; the chart update is skipped while the device's currSystem is null.
            ChannelMask = value ? (byte)(ChannelMask | (1 << 0)) : (byte)(ChannelMask & ~(1 << 0));
            if (_gStreamer.currSystem != null)
            {
                EqualizerViewModel2.UpdateSeriesData(0, true);
            }

            SendState();
            RaisePropertyChanged();
        }
    }

    public bool Check_CH_1
    {
        get { return (ChannelMask & (1 << 1)) == (1 << 1); }
        set
        {
            ChannelMask = value ? (byte)(ChannelMask | (1 << 1)) : (byte)(ChannelMask & ~(1 << 1));
            if (_gStreamer.currSystem != null)
            {
                EqualizerViewModel2.UpdateSeriesData(1, true);
            }

            SendState();
            RaisePropertyChanged();
        }
    }
    
    public bool Check_CH_2
    {
        get { return (ChannelMask & (1 << 2)) == (1 << 2); }
        set
        {
            ChannelMask = value ? (byte)(ChannelMask | (1 << 2)) : (byte)(ChannelMask & ~(1 << 2));
            if (_gStreamer.currSystem != null)
            {
                EqualizerViewModel2.UpdateSeriesData(2, true);
            }

            SendState();
            RaisePropertyChanged();
        }
    }

    public bool Check_CH_3
    {
        get { return (ChannelMask & (1 << 3)) == (1 << 3); }
        set
        {
            // Sets or clears only bit 3; for example, setting it on mask 5 gives 5 | 8 = 13, and
            // clearing it again gives 13 & ~8 = 5.
            ChannelMask = value ? (byte)(ChannelMask | (1 << 3)) : (byte)(ChannelMask & ~(1 << 3));
            if (_gStreamer.currSystem != null)
            {
                EqualizerViewModel2.UpdateSeriesData(3, true);
            }

            SendState();
            RaisePropertyChanged();
        }
    }

    public bool Check_CH_4
    {
        get { return (ChannelMask & (1 << 4)) == (1 << 4); }
        set
        {
            ChannelMask = value ? (byte)(ChannelMask | (1 << 4)) : (byte)(ChannelMask & ~(1 << 4));
            if (_gStreamer.currSystem != null)
            {
                EqualizerViewModel2.UpdateSeriesData(4, true);
            }

            SendState();
            RaisePropertyChanged();
        }
    }
    public bool Check_CH_5
    {
        get { return (ChannelMask & (1 << 5)) == (1 << 5); }
        set
        {
            ChannelMask = value ? (byte)(ChannelMask | (1 << 5)) : (byte)(ChannelMask & ~(1 << 5));
            if (_gStreamer.currSystem != null)
            {
                EqualizerViewModel2.UpdateSeriesData(5, true);
            }

            SendState();
            RaisePropertyChanged();
        }
    }
    public bool Check_CH_6
    {
        get { return (ChannelMask & (1 << 6)) == (1 << 6); }
        set
        {
            ChannelMask = value ? (byte)(ChannelMask | (1 << 6)) : (byte)(ChannelMask & ~(1 << 6));
            if (_gStreamer.currSystem != null)
            {
                EqualizerViewModel2.UpdateSeriesData(6, true);
            }

            SendState();
            RaisePropertyChanged();
        }
    }

    public bool Check_CH_7
    {
        get { return (ChannelMask & (1 << 7)) == (1 << 7); }
        set
        {
            ChannelMask = value ? (byte)(ChannelMask | (1 << 7)) : (byte)(ChannelMask & ~(1 << 7));
            if (_gStreamer.currSystem != null)
            {
                EqualizerViewModel2.UpdateSeriesData(7, true);
            }

            SendState();
            RaisePropertyChanged();
        }
    }


    public bool SendState()
    {
        // Every byte not set below stays zero; bytes 0 and 1 are fixed header values.
        var byteComm = new byte[65];

        byteComm[0] = 0x00;
        byteComm[1] = 0xa5;

        // Byte 2 is a command value chosen by device kind, and an enum value outside these four
        // cases leaves it zero.
        switch (_type)
        {
            case (DeviceKind.StarVision):
                byteComm[2] = 92;
                break;
            case (DeviceKind.Hilitand):
                byteComm[2] = 102;
                break;
            case (DeviceKind.FLIR):
                byteComm[2] = 72;
                // Only this kind also recomputes and replots before the mask byte is filled in and
                // the frame is sent.
                SummedPhaseViewModel.ComputeAndPlot();

                break;
            case (DeviceKind.Fusion):
                byteComm[2] = 86;
                break;

        }

        // With inverted set, mask 5 is sent as ~5 = 250, so checked channels arrive as zero bits.
        byteComm[3] = _inverted ? (byte)~ChannelMask : ChannelMask;

        // Returns whatever DeviceLink.SendFrame reports for this frame, which is passed by ref.
        return DeviceLink.SendFrame(ref byteComm, true);
    }
}
