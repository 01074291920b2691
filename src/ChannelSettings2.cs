/*
 * Keeps four tuning values for each of eight channels (RMS time constant, decay, threshold,
 * soft-clip threshold), plus one load bit per channel in device.Output.CHControl. Each indexed
 * property setter writes the array slot or bit, raises a change notification and, except when
 * fullSetupSend blocks a threshold, sends that channel to the device with SendChannel.
 * LoadFromBytes and the Serialize text form fill the arrays without notifying or sending. SendAll
 * then refreshes the bindings, and ResetAll also sends all eight channels.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows;

public sealed class ChannelSettings2 : ObservableBase
{
    private Device device;
    private string name;
    private Visibility _Load_Visible;
    private Visibility _SpeakerConfigVisible;
    private Visibility _Load_2Ch;
    private Visibility _Load_3Ch;
    /// <summary>
    /// Each array has one slot per channel, 0 to 7; the indexed properties below read and write
    /// these slots directly.
    /// </summary>
    public double[] RmsTimeConstants = new double[8];
    public double[] Decays = new double[8];
    public double[] Thresholds = new double[8];
    public double[] SoftClipThresholds = new double[8];
    /// <summary>
    /// Initialised to true; when false, threshold setters still store and notify but do not send.
    /// </summary>
    private bool fullSetupSend = true;

    public ChannelSettings2(Device transport)
    {
        device = transport;
        // Defaults for each channel: RMS 50, decay 12, threshold 0, soft clip 1, which reads as
        // 100 through Soft_Clip_Threshold_n.
        for (int i = 0; i != 8; i++)
        {
            RmsTimeConstants[i] = 50;
            Decays[i] = 12;
            Thresholds[i] = 0;
            SoftClipThresholds[i] = 1;
        }
    }

    /// <summary>
    /// Reads 8 channels × 4 floats, 128 bytes in all, in channel order: RMS, decay, threshold, soft
    /// clip. pos moves past them, so a start of 10 leaves pos at 138 for the next reader.
    /// </summary>
    public void LoadFromBytes( ref byte[] sstSstFileBuffer, ref int pos)
    {
        for (int i = 0; i != 8; i++)
        {
            RmsTimeConstants[i] = BitConverter.ToSingle(sstSstFileBuffer, pos);
            pos += 4;
            Decays[i] = BitConverter.ToSingle(sstSstFileBuffer, pos);
            pos += 4;
            Thresholds[i] = BitConverter.ToSingle(sstSstFileBuffer, pos);
            pos += 4;
            SoftClipThresholds[i] = BitConverter.ToSingle(sstSstFileBuffer, pos);
            pos += 4;
        }
    }

    private double clipTx(double xValue)
    {
        return xValue * 3.6400864520532363;
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public string Header
    {
        get
        {
            // The speaker tag holds four labels per channel in the same order CreateSpeakerData
            // writes the values, 32 labels in all.
            string header = "<speaker name=\"" + this.Name + "\">";
            for (int i = 0; i != 8; i++)
            {
                header += "RMS_TC_" + i.ToString() + "\">";
                header += "Decay_" + i.ToString() + "\">";
                header += "Threshold_" + i.ToString() + "\">";
                header += "Soft_Clip_" + i.ToString() + "\">";
            }

            header += "</speaker>";
            return header;
        }
    }

    internal string CreateSpeakerData()
    {
        // The text form is "XML," followed by 32 values, each with two decimals and a comma, then
        // "</speaker>". RMS 50 becomes "50.00,", and the invariant culture keeps the decimal point
        // a dot.
        string temp = "XML,";
        for (int i = 0; i != 8; i++)
        {
            temp += string.Format(CultureInfo.InvariantCulture, "{0:0.00},", RmsTimeConstants[i]);
            temp += string.Format(CultureInfo.InvariantCulture, "{0:0.00},", Decays[i]);
            temp += string.Format(CultureInfo.InvariantCulture, "{0:0.00},", Thresholds[i]);
            temp += string.Format(CultureInfo.InvariantCulture, "{0:0.00},", SoftClipThresholds[i]);
        }
        temp += "</speaker>";
        return temp;
    }

    internal void ParseSerialText(string incoming)
    {
        // Expects the CreateSpeakerData layout. The first token must be "XML", tokens 1 to 32 are
        // read four per channel, and anything after them, such as the closing tag, is ignored. Too
        // few tokens raises IndexOutOfRangeException, and a non-number raises FormatException from
        // double.Parse. Values come back rounded to the two decimals that were written.
        string[] Inputs = incoming.Split(',');
        if (Inputs[0] != "XML")
            throw new Exception("Attemping to load invalid data into speaker ");
        int i = 1; //position in array after XML
        for (int j = 0; j != 8; j++)
        {
            RmsTimeConstants[j] = double.Parse(Inputs[i++], CultureInfo.InvariantCulture);
            Decays[j] = double.Parse(Inputs[i++], CultureInfo.InvariantCulture);
            Thresholds[j] = double.Parse(Inputs[i++], CultureInfo.InvariantCulture);
            SoftClipThresholds[j] = double.Parse(Inputs[i++], CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Round-trips through the text form; setting it changes the arrays but neither notifies
    /// bindings nor sends to the device.
    /// </summary>
    public string Serialize
    {
        get
        {
            return CreateSpeakerData();
        }
        set
        {
            ParseSerialText(value);
        }
    }

    internal void ResetAll()
    {
        // Bindings are refreshed first, then every channel's current values are pushed to the
        // device.
        SendAll();
        for (int ch = 0; ch != 8; ch++)
        {
            SendChannel(ch);
        }
    }

    public void SendAll()
    {
        for (int ch = 0; ch != 8; ch++)
        {
            // These names must match the property names exactly, or bindings will not refresh.
            RaisePropertyChanged("RMS_TC_" + ch.ToString());
            RaisePropertyChanged("Decay_" + ch.ToString());
            RaisePropertyChanged("Threshold_" + ch.ToString());
            RaisePropertyChanged("Soft_Clip_Threshold_" + ch.ToString());
        }
        SendSoftClipAll();
    }

    public void SendSoftClipAll()
    {
        for (int ch = 0; ch != 8; ch++)
        {
            // The load flags are only notified here; the device is not written.
            RaisePropertyChanged("Output_Load_CH_" + ch.ToString());
        }
    }

    public bool Ch1Enabled
    {
        // A channel counts as enabled while its bridge flag on device.Control1 is clear.
        get { return !device.Control1.CheckBridgeCh0; }
    }
    public bool Ch3Enabled
    {
        get { return !device.Control1.CheckBridgeCh1; }
    }
    public bool Ch5Enabled
    {
        get { return !device.Control1.CheckBridgeCh2; }
    }
    public bool Ch7Enabled
    {
        get { return !device.Control1.CheckBridgeCh3; }
    }

    /// <summary>
    /// The visibility properties only store the value; their setters raise no change notification.
    /// </summary>
    public Visibility CH2_Load_Visible
    {
        get { return _Load_2Ch; }
        set
        {
            _Load_2Ch = value;
        }
    }

    public Visibility CH4_Load_Visible
    {
        get { return _Load_3Ch; }
        set
        {
            _Load_3Ch = value;
        }
    }

    public Visibility CH6_Load_Visible
    {
        get { return _Load_Visible; }
        set
        {
            _Load_Visible = value;
        }
    }

    public Visibility Speaker_Config_Visible
    {
        get { return _SpeakerConfigVisible; }
        set
        {
            _SpeakerConfigVisible = value;
        }
    }

    public bool Output_Load_CH_0
    {
        get
        {
            // Bit 0 of CHControl holds the load flag for channel 0; bit n serves channel n in the
            // properties below.
            return ((device.Output.CHControl & (1 << 0))) > 0 ? true : false;
        }
        set

        {
            // The choice is also written to the application settings before the device bit
            // changes.
            K2.Properties.Settings.Default.Two_Ohm_Ch_0 = value;
            if (value == true)
            {
                device.Output.CHControl |= 1;
            }
            else
            {
                // 254 is every bit but bit 0, so only channel 0's flag is cleared and bits 1 to 7
                // stay.
                device.Output.CHControl &= 254;
            }
            // Notification comes first, then the bridge values are recomputed from the new
            // CHControl, and only then is the channel sent.
            RaisePropertyChanged("Output_Load_CH_0");
            device.Output.UpdateLoadBridgeValues();
            SendChannel(0);
        }
    }

    public bool Output_Load_CH_1
    {
        get
        {
            return ((device.Output.CHControl & (1 << 1))) > 0 ? true : false;
        }
        set

        {
            K2.Properties.Settings.Default.Two_Ohm_Ch_1 = value;
            if (value == true)
            {
                device.Output.CHControl |= 2;
            }
            else
            {
                // 253 clears only bit 1.
                device.Output.CHControl &= 253;
            }
            RaisePropertyChanged("Output_Load_CH_1");
            device.Output.UpdateLoadBridgeValues();
            SendChannel(1);
        }
    }

    public bool Output_Load_CH_2
    {
        get
        {
            return ((device.Output.CHControl & (1 << 2))) > 0 ? true : false;
        }
        set

        {
            K2.Properties.Settings.Default.Two_Ohm_Ch_2 = value;
            if (value == true)
            {
                device.Output.CHControl |= 4;
            }
            else
            {
                // 251 clears only bit 2.
                device.Output.CHControl &= 251;
            }
            RaisePropertyChanged("Output_Load_CH_2");
            device.Output.UpdateLoadBridgeValues();
            SendChannel(2);
        }
    }

    public bool Output_Load_CH_3
    {
        get
        {
            return ((device.Output.CHControl & (1 << 3))) > 0 ? true : false;
        }
        set

        {
            K2.Properties.Settings.Default.Two_Ohm_Ch_3 = value;
            if (value == true)
            {
                device.Output.CHControl |= 8;
            }
            else
            {
                // 247 clears only bit 3.
                device.Output.CHControl &= 247;
            }
            RaisePropertyChanged("Output_Load_CH_3");
            device.Output.UpdateLoadBridgeValues();
            SendChannel(3);
        }
    }

    public bool Output_Load_CH_4
    {
        get

        {
            // Same test as the earlier getters, written as a comparison against the single bit 16.
            if ((device.Output.CHControl & (1 << 4)) != (1 << 4))
                return false;
            return true;
        }
        set

        {
            K2.Properties.Settings.Default.Two_Ohm_Ch_4 = value;
            if (value == true)
            {
                device.Output.CHControl |= 16;
            }
            else
            {
                // 239 clears only bit 4.
                device.Output.CHControl &= 239;
            }
            RaisePropertyChanged("Output_Load_CH_4");
            device.Output.UpdateLoadBridgeValues();
            SendChannel(4);
        }
    }

    public bool Output_Load_CH_5
    {
        get

        {
            if ((device.Output.CHControl & (1 << 5)) != (1 << 5))
                return false;
            return true;
        }
        set

        {
            // Unlike channels 0 to 4 and 7, this setter writes no application setting.
            if (value == true)
            {
                device.Output.CHControl |= 32;
            }
            else
            {
                // 223 clears only bit 5.
                device.Output.CHControl &= 223;
            }
            RaisePropertyChanged("Output_Load_CH_5");
            device.Output.UpdateLoadBridgeValues();
            SendChannel(5);
        }
    }

    public bool Output_Load_CH_6
    {
        get
        {
            if ((device.Output.CHControl & (1 << 6)) != (1 << 6))
                return false;
            return true;
        }
        set

        {
            if (value == true)
            {
                device.Output.CHControl |= 64;
            }
            else
            {
                // 191 clears only bit 6.
                device.Output.CHControl &= 191;
            }
            RaisePropertyChanged("Output_Load_CH_6");
            device.Output.UpdateLoadBridgeValues();
            SendChannel(6);
        }
    }

    public bool Output_Load_CH_7
    {
        get
        {
            if ((device.Output.CHControl & (1 << 7)) != (1 << 7))
                return false;
            return true;
        }
        set
        {
            K2.Properties.Settings.Default.Two_Ohm_Ch_7 = value;
            if (value == true)
            {
                device.Output.CHControl |= 128;
            }
            else
            {
                // 127 clears only bit 7.
                device.Output.CHControl &= 127;
            }
            RaisePropertyChanged("Output_Load_CH_7");
            device.Output.UpdateLoadBridgeValues();
            SendChannel(7);
        }
    }

    public double RMS_TC_0
    {
        get { return RmsTimeConstants[0]; }
        set {
            // RMS time constants are stored as given, with no range limit, and sent at once.
            RmsTimeConstants[0] = value;
            RaisePropertyChanged("RMS_TC_0");
            SendChannel(0);
        }
    }
    public double RMS_TC_1
    {
        get { return RmsTimeConstants[1]; }
        set {
            RmsTimeConstants[1] = value;
            RaisePropertyChanged("RMS_TC_1");
            SendChannel(1);
        }
    }
    public double RMS_TC_2
    {
        get { return RmsTimeConstants[2]; }
        set
        {
            RmsTimeConstants[2] = value;
            RaisePropertyChanged("RMS_TC_2");
            SendChannel(2);
        }
    }
    public double RMS_TC_3
    {
        get { return RmsTimeConstants[3]; }
        set
        {
            RmsTimeConstants[3] = value;
            RaisePropertyChanged("RMS_TC_3");
            SendChannel(3);
        }
    }
    public double RMS_TC_4
    {
        get { return RmsTimeConstants[4]; }
        set
        {
            RmsTimeConstants[4] = value;
            RaisePropertyChanged("RMS_TC_4");
            SendChannel(4);
        }
    }
    public double RMS_TC_5
    {
        get { return RmsTimeConstants[5]; }
        set
        {
            RmsTimeConstants[5] = value;
            RaisePropertyChanged("RMS_TC_5");
            SendChannel(5);
        }
    }
    public double RMS_TC_6
    {
        get { return RmsTimeConstants[6]; }
        set
        {
            RmsTimeConstants[6] = value;
            RaisePropertyChanged("RMS_TC_6");
            SendChannel(6);
        }
    }
    public double RMS_TC_7
    {
        get { return RmsTimeConstants[7]; }
        set
        {
            RmsTimeConstants[7] = value;
            RaisePropertyChanged("RMS_TC_7");
            SendChannel(7);
        }
    }

    public double Decay_0
    {
        get { return Decays[0]; }
        set
        {
            // Decay values, like RMS values, are not clamped.
            Decays[0] = value;
            RaisePropertyChanged("Decay_0");
            SendChannel(0);
        }
    }
    public double Decay_1
    {
        get { return Decays[1]; }
        set
        {
            Decays[1] = value;
            RaisePropertyChanged("Decay_1");
            SendChannel(1);
        }
    }
    public double Decay_2
    {
        get { return Decays[2]; }
        set
        {
            Decays[2] = value;
            RaisePropertyChanged("Decay_2");
            SendChannel(2);
        }
    }
    public double Decay_3
    {
        get { return Decays[3]; }
        set
        {
            Decays[3] = value;
            RaisePropertyChanged("Decay_3");
            SendChannel(3);
        }
    }
    public double Decay_4
    {
        get { return Decays[4]; }
        set
        {
            Decays[4] = value;
            RaisePropertyChanged("Decay_4");
            SendChannel(4);
        }
    }
    public double Decay_5
    {
        get { return Decays[5]; }
        set
        {
            Decays[5] = value;
            RaisePropertyChanged("Decay_5");
            SendChannel(5);
        }
    }
    public double Decay_6
    {
        get { return Decays[6]; }
        set
        {
            Decays[6] = value;
            RaisePropertyChanged("Decay_6");
            SendChannel(6);
        }
    }
    public double Decay_7
    {
        get { return Decays[7]; }
        set
        {
            Decays[7] = value;
            RaisePropertyChanged("Decay_7");
            SendChannel(7);
        }
    }

    public double Threshold_0
    {
        get { return Thresholds[0]; }
        set
        {
            // Clamped to ThresholdMinimum..ThresholdMaximum before storing, so setting 10 stores 3
            // and setting -60 stores -40; the notification reports the clamped value.
            Thresholds[0] = _limitThreshold(value);
            RaisePropertyChanged("Threshold_0");

            // Controlled by fullSetupSend; the other parameter setters send every time.
            if (fullSetupSend)
                SendChannel(0);
        }
    }
    public double Threshold_1
    {
        get { return Thresholds[1]; }
        set
        {
            Thresholds[1] = _limitThreshold(value);
            RaisePropertyChanged("Threshold_1");
            if (fullSetupSend)
                SendChannel(1);
        }
    }
    public double Threshold_2
    {
        get { return Thresholds[2]; }
        set
        {
            Thresholds[2] = _limitThreshold(value);
            RaisePropertyChanged("Threshold_2");
            if (fullSetupSend)
                SendChannel(2);
        }
    }
    public double Threshold_3
    {
        get { return Thresholds[3]; }
        set
        {
            Thresholds[3] = _limitThreshold(value);
            RaisePropertyChanged("Threshold_3");
            if (fullSetupSend)
                SendChannel(3);
        }
    }
    public double Threshold_4
    {
        get { return Thresholds[4]; }
        set
        {
            Thresholds[4] = _limitThreshold(value);
            RaisePropertyChanged("Threshold_4");
            if (fullSetupSend)
                SendChannel(4);
        }
    }
    public double Threshold_5
    {
        get { return Thresholds[5]; }
        set
        {
            Thresholds[5] = _limitThreshold(value);
            RaisePropertyChanged("Threshold_5");
            if (fullSetupSend)
                SendChannel(5);
        }
    }
    public double Threshold_6
    {
        get { return Thresholds[6]; }
        set
        {
            Thresholds[6] = _limitThreshold(value);
            RaisePropertyChanged("Threshold_6");
            if (fullSetupSend)
                SendChannel(6);
        }
    }
    public double Threshold_7
    {
        get { return Thresholds[7]; }
        set
        {
            Thresholds[7] = _limitThreshold(value);
            RaisePropertyChanged("Threshold_7");
            if (fullSetupSend)
                SendChannel(7);
        }
    }
    private double _limitThreshold( double Threshold)
    {
        // Clamps to the top first, then the bottom; with the fixed limits -40 and +3 the order
        // does not change the result.
        Threshold = Threshold > ThresholdMaximum ? ThresholdMaximum : Threshold;
        Threshold = Threshold < ThresholdMinimum ? ThresholdMinimum : Threshold;
        return Threshold;
    }
    private double _limitSoftClip(double Threshold)
    {
        // Percent range 10 to 100: 150 becomes 100 and 5 becomes 10.
        Threshold = Threshold > 100 ? 100 : Threshold;
        Threshold = Threshold < 10 ? 10 : Threshold;
        return Threshold;
    }

    public double ThresholdMinimum
    {
        get { return -40.0; }
    }
    public double ThresholdMaximum
    {
        get { return +3.0; }
    }

    /// <summary>
    /// Shown as a percent and stored as a fraction: stored 0.5 reads as 50.
    /// </summary>
    public double Soft_Clip_Threshold_0
    {
        get { return SoftClipThresholds[0]*100; }
        set
        {
            // Clamped as a percent and then divided by 100, so setting 150 stores 1.0 and setting
            // 5 stores 0.1.
            value = _limitSoftClip(value);
            SoftClipThresholds[0] = value/100;
            RaisePropertyChanged("Soft_Clip_Threshold_0");
            SendChannel(0);
        }
    }
    public double Soft_Clip_Threshold_1
    {
        get { return SoftClipThresholds[1] * 100; }
        set
        {
            value = _limitSoftClip(value);
            SoftClipThresholds[1] = value/100;
            RaisePropertyChanged("Soft_Clip_Threshold_1");
            SendChannel(1);
        }
    }
    public double Soft_Clip_Threshold_2
    {
        get { return SoftClipThresholds[2] * 100; }
        set
        {
            value = _limitSoftClip(value);
            SoftClipThresholds[2] = value/100;
            RaisePropertyChanged("Soft_Clip_Threshold_2");
            SendChannel(2);
        }
    }
    public double Soft_Clip_Threshold_3
    {
        get { return SoftClipThresholds[3] * 100; }
        set
        {
            value = _limitSoftClip(value);
            SoftClipThresholds[3] = value/100;
            RaisePropertyChanged("Soft_Clip_Threshold_3");
            SendChannel(3);
        }
    }
    public double Soft_Clip_Threshold_4
    {
        get { return SoftClipThresholds[4] * 100; }
        set
        {
            value = _limitSoftClip(value);
            SoftClipThresholds[4] = value/100;
            RaisePropertyChanged("Soft_Clip_Threshold_4");
            SendChannel(4);
        }
    }
    public double Soft_Clip_Threshold_5
    {
        get { return SoftClipThresholds[5] * 100; }
        set
        {
            value = _limitSoftClip(value);
            SoftClipThresholds[5] = value/100;
            RaisePropertyChanged("Soft_Clip_Threshold_5");
            SendChannel(5);
        }
    }
    public double Soft_Clip_Threshold_6
    {
        get { return SoftClipThresholds[6] * 100; }
        set
        {
            value = _limitSoftClip(value);
            SoftClipThresholds[6] = value / 100;
            RaisePropertyChanged("Soft_Clip_Threshold_6");
            SendChannel(6);
        }
    }
    public double Soft_Clip_Threshold_7
    {
        get { return SoftClipThresholds[7] * 100; }
        set
        {
            value = _limitSoftClip(value);
            SoftClipThresholds[7] = value/100;
            RaisePropertyChanged("Soft_Clip_Threshold_7");
            SendChannel(7);
        }
    }

    private bool is_channel_enabled(int ch)
    {
        if ((device.Output.CHControl & (1 << ch))!=0)
            return true;
        return false;
    }
    private bool SendChannel(int ch)
    {
        // Frame of 65 bytes: byte 0 is zero, bytes 1 and 2 are fixed header values, byte 3 is the
        // channel, bytes 4 to 19 are four floats in the same order LoadFromBytes reads, and the
        // rest stays zero.
        byte[] buffer = new byte[65];
        buffer[0] = 0;
        buffer[1] = 165;
        buffer[2] = 183;
        buffer[3] = (byte)ch;
        int ofs = 4;
        // The doubles are narrowed to float, and BitConverter writes them in the machine's byte
        // order.
        Array.Copy(BitConverter.GetBytes((float)RmsTimeConstants[ch]), 0, buffer, ofs, 4);
        ofs = ofs + 4;
        Array.Copy(BitConverter.GetBytes((float)Decays[ch]), 0, buffer, ofs, 4);
        ofs = ofs + 4;
        Array.Copy(BitConverter.GetBytes((float)Thresholds[ch]), 0, buffer, ofs, 4);
        ofs = ofs + 4;
        Array.Copy(BitConverter.GetBytes((float)SoftClipThresholds[ch]), 0, buffer, ofs, 4);
        ofs = ofs + 4;
        // Returns whatever SendFrame reports; the setters that call this ignore the result.
        return DeviceLink.SendFrame(ref buffer, true);
    }
}
