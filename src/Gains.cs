/*
 * Keeps gain values and enable flags for the channels of one mixer on a device: 10 channels in
 * compact mode and 13 otherwise. It exposes them to data binding through one property per channel.
 * Every gain change ends in Update_Gains, which packs the channel, the device index and the gain
 * into a frame for DeviceLink.SendFrame. The Gain_In_CH setters first clamp the value through
 * Debug_disp and also call Device.Send_GAIN_LATENCY_RD. Enabling a channel sets its gain to 0 and
 * disabling sets -130, while RefreshDisplay works the other way and rederives the flags from the
 * gains. SerializeGains and LoadState turn both arrays into a comma-separated string and back.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices.Expando;
using System.Security;
using System.Windows;


public sealed class MixerChannels : ObservableBase
{
    /// <summary>
    /// Number of valid slots in Gains and ChannelEnabled, fixed by the constructor: 10 when
    /// compact, else 13. Loops over both arrays stop here.
    /// </summary>
    private int NUM_CHANNEL;
    
    /// <summary>
    /// Per-channel gain, indexed by channel number. The Gain_In_CH setters keep it within
    /// MinGain..MaxGain, but SetGain and LoadState store values without clamping.
    /// </summary>
    public double[] Gains;
    
    /// <summary>
    /// Per-channel enable flag, kept in step with Gains: an enabled channel gets gain 0 and a
    /// disabled one gets MinGain.
    /// </summary>
    public bool[] ChannelEnabled;
    
    public int DeviceIndex;
    
    public bool IsCompact;
    
    public double MaxGain;
    
    public double MinGain;
    
    /// <summary>
    /// Filled with extremes of the enabled gains by Calc_Minmax_Gain.
    /// </summary>
    double gmax_calc;
    
    double gmin_calc;
    
    public Device Device;
    
    /// <summary>
    /// Always 13 slots, even in compact mode where only 10 channels exist. Slots may be null, and
    /// every use checks for null and IsConfigured first.
    /// </summary>
    public ChannelControl[] Connections = new ChannelControl[13];       
    
    private string nm;
    
    public MixerChannels(Device device, int in_m, bool is_microphone)
    {
        this.Device = device;
       
        DeviceIndex = in_m;
        IsCompact = is_microphone;
        // The channel count is fixed here, and both arrays below are sized from it, so IsCompact
        // must not change after construction.
        NUM_CHANNEL = IsCompact ? 10 : 13;
        Gains = new double[NUM_CHANNEL];                
        ChannelEnabled = new bool[NUM_CHANNEL];
        
        gmax_calc = 6;          
        gmin_calc = -130;            
        
        MaxGain = 6;
        MinGain = -130;
        
        // Every channel starts enabled at gain 0. The arrays are only filled here and no frame is
        // sent to the device.
        for (var c = 0; c != NUM_CHANNEL; c++)
        {
            Gains[c] = 0;
            ChannelEnabled[c] = true;
        }
    }
    
    /// <summary>
    /// Walks all 13 Connections slots, whatever the mode, and closes the Filter of each configured
    /// entry.
    /// </summary>
    public void CloseConnections()
    {
        for (var c = 0; c != Connections.Length; c++)
        {
            if (Connections[c] != null)
            {
                if (Connections[c].IsConfigured)
                    Connections[c].Filter.Close();  
            }               
        }
    }
    
    /// <summary>
    /// Stores the gain exactly as given, without clamping to MinGain/MaxGain, and sends it with
    /// Update_Gains. Unlike the Gain_In_CH setters, it does not call Device.Send_GAIN_LATENCY_RD.
    /// </summary>
    public void SetGain(int ch, double g_new)
    {
        Gains[ch] = g_new;
       
        // The threshold here is -100, while UpdateEnabledFromGain uses -120. For example, -110
        // disables the channel here, but a later RefreshDisplay marks it enabled again.
        ChannelEnabled[ch] = g_new < -100 ? false : true;      
        
        Update_Gains(ch, Gains[ch]);
        RaisePropertyChanged("Gain_In_CH" + ch.ToString());
        RaisePropertyChanged("Enable_CH" + ch.ToString());
        
        // Only the CheckState_Record notification is raised here; ToggleChannel and
        // CheckState_Record also raise CheckState_Memory.
        if (Connections[ch] != null)
            if (Connections[ch].IsConfigured)
                Connections[ch].RaisePropertyChanged("CheckState_Record");
    }
    
    public void ToggleChannel(int ch)
    {
        ChannelEnabled[ch] = !ChannelEnabled[ch];
        // Toggling forces the gain to one of two values, 0 or MinGain (-130), so any earlier gain
        // setting is lost.
        Gains[ch] = ChannelEnabled[ch] ? 0 : MinGain;          
         
        Update_Gains(ch, Gains[ch]);
        RaisePropertyChanged("Gain_In_CH" + ch.ToString());
        RaisePropertyChanged("Enable_CH" + ch.ToString());
        
        if (Connections[ch] != null)
        {
            if (Connections[ch].IsConfigured)
            {
                Connections[ch].RaisePropertyChanged("CheckState_Record");
                Connections[ch].RaisePropertyChanged("CheckState_Memory");
            }   
        }
    }
    
    /// <summary>
    /// Same as ToggleChannel with an explicit state, but it does not notify the channel's
    /// connection.
    /// </summary>
    public void SetChannelEnabled(int ch, bool _t)
    {
        ChannelEnabled[ch] = _t;
        Gains[ch] = _t ? 0 : MinGain;           
        
        Update_Gains(ch, Gains[ch]);

        RaisePropertyChanged("Gain_In_CH" + ch.ToString());
        RaisePropertyChanged("Enable_CH" + ch.ToString());
    }
    
    public void UpdateEnabledFromGain()
    {
        for (var c = 0; c != NUM_CHANNEL; c++)
        {
            // A gain below -120 counts as disabled. For example, -125 gives false and -120 gives
            // true. The -130 used for disabled channels always falls below this.
            ChannelEnabled[c] = Gains[c] < -120 ? false : true;
        }
    }
    
    /// <summary>
    /// Goes through the Enable_CH property setters, so each channel also gets gain -130 through its
    /// Gain_In_CH setter. That setter sends device commands unless the stored gain is already
    /// within 0.01 of -130.
    /// </summary>
    internal void DisableAllChannels()
    {
        Enable_CH0 = false;
        Enable_CH1 = false;
        Enable_CH2 = false;
        Enable_CH3 = false;
        Enable_CH4 = false;
        Enable_CH5 = false;
        Enable_CH6 = false;
        Enable_CH7 = false;
        Enable_CH8 = false;
        Enable_CH9 = false;
        
        // In compact mode the arrays have only 10 slots, so touching channels 10–12 would throw
        // IndexOutOfRangeException.
        if (IsCompact)
            return;
        
        Enable_CH10 = false;
        Enable_CH11 = false;
        Enable_CH12 = false;
        
    }
    
    /// <summary>
    /// Tells a configured connection for the channel to refresh both of its check-state bindings
    /// after a gain change.
    /// </summary>
    private void CheckState_Record(int ch)
    {
        if (Connections[ch] != null)
        {
            if (Connections[ch].IsConfigured)
            {
                Connections[ch].RaisePropertyChanged("CheckState_Record");
                Connections[ch].RaisePropertyChanged("CheckState_Memory");
            }   
        }
    }
    
    /// <summary>
    /// Only raises change notifications for channels 0–5 and two other property names; it sends no
    /// frame itself.
    /// </summary>
    public void SendInitCommands()
    {
        for (var c = 0; c != 6; c++)
            RaisePropertyChanged(string.Format("Mute_CH{0}", c));
        
        RaisePropertyChanged("IsCheckedOemMuteVisibility");
        RaisePropertyChanged("IsCheckedSoundMute");
        
    }
    
    /// <summary>
    /// Adjusts an enable flag for display. Outside compact mode the flag passes through unchanged.
    /// </summary>
    private bool conv(bool en)
    {
        if (!IsCompact)
            return en;
        
        // In compact mode a channel shows as enabled only if its flag is true and the AudioAmp
        // checkbox flag is false. The non-short-circuit & evaluates both sides.
        return !DeviceLink.Context.AudioAmp.Checkbox_Enable_iData & en;
        
        
    }
   
    /// <summary>
    /// Getters for channels 0–5, 8 and 9 go through conv. Channels 6, 7 and 10–12 return the raw
    /// flag.
    /// </summary>
    public bool Enable_CH0
    {
        get
        {                
            return conv(ChannelEnabled[0]);
        }
        set
        {
           // Passes the array slot by reference to SetField under this property's name, so the
           // flag lives in ChannelEnabled rather than a separate field.
           SetField(ref ChannelEnabled[0], value, "Enable_CH0");

            // Assigning through Gain_In_CH0 couples the flag to the gain: true gives 0 and false
            // gives -130. This runs through that setter's 0.01 guard, clamping and device
            // commands.
            Gain_In_CH0 = (value == true) ? 0 : -130;
            
           
        }
    }
    
    public bool Enable_CH1
    {
        get
        {                
            return conv(ChannelEnabled[1]);
        }
        set
        {
           SetField(ref ChannelEnabled[1], value, "Enable_CH1");
            Gain_In_CH1 = (value == true) ? 0 : -130;
           
        }
    }
    
    public bool Enable_CH2
    {
        get
        {
            return conv(ChannelEnabled[2]);
        }
        set
        {
          SetField(ref ChannelEnabled[2], value, "Enable_CH2");
            Gain_In_CH2 = (value == true) ? 0 : -130;
            
        }
    }
    
    public bool Enable_CH3
    {
        get
        {
            return conv( ChannelEnabled[3]);
        }
        set
        {
           SetField(ref ChannelEnabled[3], value, "Enable_CH3");
            Gain_In_CH3 = (value == true) ? 0 : -130;
            
        }
    }
    
    public bool Enable_CH4
    {
        get
        {
            return conv(ChannelEnabled[4]);
        }
        set
        {
           SetField(ref ChannelEnabled[4], value, "Enable_CH4");
            Gain_In_CH4 = (value == true) ? 0 : -130;
            
        }
    }
    
    public bool Enable_CH5
    {
        get
        {
            return conv(ChannelEnabled[5]);
        }
        set
        {
           SetField(ref ChannelEnabled[5], value, "Enable_CH5");
            Gain_In_CH5 = (value == true) ? 0 : -130;
            
        }
    }
    
    public bool Enable_CH6
    {
        get
        {
            return ChannelEnabled[6];
        }
        set
        {
            SetField(ref ChannelEnabled[6], value, "Enable_CH6");
            Gain_In_CH6 = (value == true) ? 0 : -130;
            
        }
    }
    
    public bool Enable_CH7
    {
        get
        {
            return ChannelEnabled[7];
        }
        set
        {
            SetField(ref ChannelEnabled[7], value, "Enable_CH7");
            Gain_In_CH7 = (value == true) ? 0 : -130;
            
        }
    }
    
    public bool Enable_CH8
    {
        get
        {
            return conv(ChannelEnabled[8]);
        }
        set
        {
           SetField(ref ChannelEnabled[8], value, "Enable_CH8");
            Gain_In_CH8 = (value == true) ? 0 : -130;
            
        }
    }
    
    public bool Enable_CH9
    {
        get
        {
            return conv( ChannelEnabled[9]);
        }
        set
        {
           SetField(ref ChannelEnabled[9], value, "Enable_CH9");
            Gain_In_CH9 = (value == true) ? 0 : -130;
            
        } 
    }
    
    public bool Enable_CH10
    {
        get
        {
            
            return ChannelEnabled[10];
        }
        set
        {
           	SetField(ref ChannelEnabled[10], value, "Enable_CH10");
            Gain_In_CH10 = (value == true) ? 0 : -130;
           
            
        }
    }
    
    public bool Enable_CH11
    {
        get
        {
            return ChannelEnabled[11];
        }
        set
        {
            SetField(ref ChannelEnabled[11], value, "Enable_CH11");
            Gain_In_CH11 = (value == true) ? 0 : -130;
           
            
        }
    }
    
    public bool Enable_CH12
    {
        get
        {
            return ChannelEnabled[12];
        }
        set
        {
            SetField(ref ChannelEnabled[12], value, "Enable_CH12");
            Gain_In_CH12 = (value == true) ? 0 : -130;
            
        }
    }
    
    /// <summary>
    /// The visibility and grid-size properties below are computed on each read from
    /// Device.ApexActive flags and keep no state here.
    /// </summary>
    public Visibility OEM_MIXER_SURROUND_VISIBLE
    {
        get
        {
            if (!Device.ApexActive.Enable_Surround)
            {
                return Visibility.Collapsed;
            }
            
            return Visibility.Visible;
        }
    }    
    
    public GridLength Output_Mixer_Advanced_GridLength
    {
        get
        {
            if (Device.ApexActive.Enable_Advanced_Mixer)
            {
                return new GridLength(1, GridUnitType.Star);
            }
            return new GridLength(0);
        }
    }              
    
    public GridLength Output_Mixer_Surround_GridLength
    {
        get
        {
            if (!Device.ApexActive.Enable_Surround)
            {
                return new GridLength(0);
            }
            return new GridLength(1, GridUnitType.Star);
        }
    }
    
    public Visibility Output_Mixer_Visibility
    {
        get
        {
            if (!Device.ApexActive.Enable_Advanced_Mixer)
            {
                return Visibility.Collapsed;
            }
            
            return Visibility.Visible;
        }
    }
    
    public Visibility Advanced_Mixer_Visibility
    {
        get
        {
            if (!Device.ApexActive.Enable_Advanced_Mixer)
            {
                return Visibility.Collapsed;
            }
            
            return Visibility.Visible;
        }
    }
    
    public string Name
    {
        get
        {
            return nm;
        }
        set
        {
            nm = value;
        }
    }
    
    /// <summary>
    /// Builds an XML-like text block: a Gains element carrying Name, then channel entries 0–9, plus
    /// 10–12 when not compact, written in each of two passes.
    /// </summary>
    public string Header
    {
        get
        {
            var str = string.Format("\t<Gains Name=\"{0}\" Enable_Surround=\"True\">\n",Name);
            str += "\t\t\t<General_CH0 Enable_Output=\"True\"/>\n";
            str += "\t\t\t<General_CH1 Enable_Output=\"True\"/>\n";
            str += "\t\t\t<General_CH2 Enable_Output=\"True\"/>\n";
            str += "\t\t\t<General_CH3 Enable_Output=\"True\"/>\n";
            str += "\t\t\t<General_CH4 Enable_Output=\"True\"/>\n";
            str += "\t\t\t<General_CH5 Enable_Output=\"True\"/>\n";
            str += "\t\t\t<General_CH6 Enable_Output=\"True\"/>\n";
            str += "\t\t\t<General_CH7 Enable_Output=\"True\"/>\n";
            str += "\t\t\t<General_CH8 Enable_Output=\"True\"/>\n";
            str += "\t\t\t<General_CH9 Enable_Output=\"True\"/>\n";
            
            if (!IsCompact)
            {
                str += "\t\t\t<General_CH10 Enable_Output=\"True\"/>\n";
                str += "\t\t\t<General_CH11 Enable_Output=\"True\"/>\n";
                str += "\t\t\t<General_CH12 Enable_Output=\"True\"/>\n";
            }
            
            str += "\t\t\t<General_CH0 Enable_Output=\"True\"/>\n";
            str += "\t\t\t<General_CH1 Enable_Output=\"True\"/>\n";
            str += "\t\t\t<General_CH2 Enable_Output=\"True\"/>\n";
            str += "\t\t\t<General_CH3 Enable_Output=\"True\"/>\n";
            str += "\t\t\t<General_CH4 Enable_Output=\"True\"/>\n";
            str += "\t\t\t<General_CH5 Enable_Output=\"True\"/>\n";
            str += "\t\t\t<General_CH6 Enable_Output=\"True\"/>\n";
            str += "\t\t\t<General_CH7 Enable_Output=\"True\"/>\n";
            str += "\t\t\t<General_CH8 Enable_Output=\"True\"/>\n";
            str += "\t\t\t<General_CH9 Enable_Output=\"True\"/>\n";
            
            if (!IsCompact)
            {
                str += "\t\t\t<General_CH10 Enable_Output=\"True\"/>\n";
                str += "\t\t\t<General_CH11 Enable_Output=\"True\"/>\n";
                str += "\t\t\t<General_CH12 Enable_Output=\"True\"/>\n";
            }
            
            str += "\t</Gains>\n";
            
            return str;
        }
    }
    
    /// <summary>
    /// Output format is "Gains_," followed by one token per gain and then one per enable flag, each
    /// ending in a comma. For example, a compact mixer at defaults gives "Gains_," then ten "0,"
    /// and then ten "True,".
    /// </summary>
    public string SerializeGains()
    {
         // Invariant culture keeps the decimal point as "." so LoadState can parse the text under
         // any locale.
         var res = Gains.Aggregate("Gains_,", (current, arg) => current + (arg.ToString(System.Globalization.CultureInfo.InvariantCulture) + ","));
         
         // A bool becomes "True" or "False" when concatenated, which bool.Parse in LoadState reads
         // back.
         res        = ChannelEnabled.Aggregate(res, (current, arg) => current + (arg + ","));
         
         return res;
    }
    
    /// <summary>
    /// Reverses SerializeGains. The string must start with "Gains_" and hold at least 2×NUM_CHANNEL
    /// more tokens. Extra tokens, such as the empty one after the trailing comma, are ignored.
    /// Missing tokens throw IndexOutOfRangeException and bad numbers throw FormatException.
    /// </summary>
    internal void LoadState(string _s)
    {
        var ss          = _s.Split(',');
        if (ss[0] != "Gains_")
            throw new Exception("con_write.Gains_Array has failed");
        
        int offset;
        int ss_cnt     = 1;
        
        // Each parsed gain is sent straight to the device, unclamped, before any enable flag is
        // read.
        for (offset = 0; offset != NUM_CHANNEL; offset++)
        {
            Gains[offset] = double.Parse(ss[ss_cnt++], System.Globalization.CultureInfo.InvariantCulture);
            Update_Gains(offset, Gains[offset]);
        }
        
        // These parsed flags are then replaced by RefreshDisplay, which rederives every flag from
        // its gain using the -120 threshold.
        for (offset = 0; offset != NUM_CHANNEL; offset++)
        {
            ChannelEnabled[offset] = bool.Parse(ss[ss_cnt++]);
        }
        
        RefreshDisplay();

    }
    
    public string Serialize
    {
        get
        {
            return SerializeGains();
        }
        set
        {
            LoadState(value);
        }
    }
    
    /// <summary>
    /// Shared path for the Gain_In_CH setters and ReapplyGains: clamp, notify the binding, send the
    /// device command, then send the gain frame.
    /// </summary>
    private void Debug_disp(int ch, double gain)
    {
        // Clamps into MinGain..MaxGain. For example, 10 becomes 6 and -200 becomes -130. The
        // enable flag is not updated here.
        Gains[ch]=Math.Max(gain,MinGain);
        Gains[ch]=Math.Min(Gains[ch],MaxGain);
        RaisePropertyChanged("Gain_In_CH" + ch.ToString());
        // The first argument is 0 in compact mode and 1 otherwise, followed by the channel, this
        // mixer's DeviceIndex and true.
        Device.Send_GAIN_LATENCY_RD(IsCompact ? 0 : 1, ch, DeviceIndex, true);
        Update_Gains(ch, Gains[ch]);
    }
    
    public double Gain_In_CH0
    {
        get
        {
            return Gains[0];
        }
        set
        {
            // Changes under 0.01 are ignored. The comparison uses the stored, clamped value: if 10
            // was clamped to 6, setting 10 again differs by 4 and resends.
            if (Math.Abs(value - Gains[0]) < 0.01)
                return;
            
            
            Debug_disp(0, value);
            CheckState_Record(0);
        }
    }
    
    public double Gain_In_CH1
    {
        get
        {
            return Gains[1];
        }
        set
        {
            if (Math.Abs(value - Gains[1]) < 0.01)
                return;
            
            Debug_disp(1,value);
            CheckState_Record(1);
        }
    }
    
    public double Gain_In_CH2
    {
        get
        {
            return Gains[2];
        }
        set
        {
            if (Math.Abs(value - Gains[2]) < 0.01)
                return;
            
            Debug_disp(2,value);
            CheckState_Record(2);
        }
    }
    
    public double Gain_In_CH3
    {
        get
        {
            return Gains[3];
        }
        set
        {
            if (Math.Abs(value - Gains[3]) < 0.01)
                return;
           
            Debug_disp(3,value);
            CheckState_Record(3);
        }
    } 
    
    public double Gain_In_CH4
    {
        get
        {
            return Gains[4];
        }
        set
        {
            if (Math.Abs(value - Gains[4]) < 0.01)
                return;
           
            Debug_disp(4,value);
            CheckState_Record(4);
        }
    }
    
    public double Gain_In_CH5
    {
        get
        {
            return Gains[5];
        }
        set
        {
            if (Math.Abs(value - Gains[5]) < 0.01)
                return;
           
            Debug_disp(5,value);
            CheckState_Record(5);
        }
    }
    
    public double Gain_In_CH6
    {
        get
        {
            return Gains[6];
        }
        set
        {
            if (Math.Abs(value - Gains[6]) < 0.01)
                return;
           
            Debug_disp(6,value);
            CheckState_Record(6);
        }
    }
    
    public double Gain_In_CH7
    {
        get
        {
            return Gains[7];
        }
        set
        {
            if (Math.Abs(value - Gains[7]) < 0.01)
                return;
           
            Debug_disp(7,value);
            CheckState_Record(7);
        }
    }
    
    public double Gain_In_CH8
    {
        get
        {
            return Gains[8];
        }
        set
        {
            if (Math.Abs(value - Gains[8]) < 0.01)
                return;
           
            Debug_disp(8,value);
            CheckState_Record(8);
        }
    }
   
    public double Gain_In_CH9
    {
        get
        {
            return Gains[9];
        }
        set
        {
            if (Math.Abs(value - Gains[9]) < 0.01)
                return;
           
            Debug_disp(9,value);
            CheckState_Record(9);
        }
    }
    
    public double Gain_In_CH10
    {
        get
        {
            return Gains[10];
        }
        set
        {
            if (Math.Abs(value - Gains[10]) < 0.01)
                return;
           
            Debug_disp(10,value);
            CheckState_Record(10);
        }
    }
   
    public double Gain_In_CH11
    {
        get
        {
            return Gains[11];
        }
        set
        {
            if (Math.Abs(value - Gains[11]) < 0.01)
                return;
           
            Debug_disp(11,value);
            CheckState_Record(11);
        }
    }
    
    public double Gain_In_CH12
    {
        get
        {
            return Gains[12];
        }
        set
        {
            if (Math.Abs(value - Gains[12]) < 0.01)
                return;
           
            Debug_disp(12,value);
            CheckState_Record(12);
        }
    }        
    
    /// <summary>
    /// Resends every channel's stored gain through Debug_disp, bypassing the 0.01 guard in the
    /// property setters, so the device receives all values again.
    /// </summary>
    public void ReapplyGains()
    {
        Debug_disp(0, Gains[0]);
        Debug_disp(1, Gains[1]);
        Debug_disp(2, Gains[2]);
        Debug_disp(3, Gains[3]);
        Debug_disp(4, Gains[4]);
        Debug_disp(5, Gains[5]);
        Debug_disp(6, Gains[6]);
        Debug_disp(7, Gains[7]);
        Debug_disp(8, Gains[8]);
        Debug_disp(9, Gains[9]);
        
        // Compact mixers have only channels 0–9.
        if (IsCompact)
            return;
        
        Debug_disp(10, Gains[10]);
        Debug_disp(11, Gains[11]);
        Debug_disp(12, Gains[12]);
    }
    
    /// <summary>
    /// Recomputes the enable flags from the gains, then raises gain and Mute_CH notifications for
    /// each valid channel.
    /// </summary>
    public void RefreshDisplay()
    {
        UpdateEnabledFromGain();           
        
        for (var c = 0; c != NUM_CHANNEL; c++)
        {
            RaisePropertyChanged(string.Format("Gain_In_CH{0}", c));
            RaisePropertyChanged(string.Format("Mute_CH{0}", c));
        }
    }
    
    /// <summary>
    /// Finds the largest and smallest gain among enabled channels. For example, enabled gains -3
    /// and 2 give max 2 and min -3.
    /// </summary>
    private void Calc_Minmax_Gain()
    {
        // Starting from the opposite limits means the first enabled gain replaces both. If no
        // channel is enabled, max stays at MinGain and min at MaxGain.
        gmax_calc = MinGain;
        gmin_calc = MaxGain;
        
        for (var c = 0; c != NUM_CHANNEL; c++)
        {
            if (!ChannelEnabled[c])
                continue;
            
            gmax_calc = Math.Max(gmax_calc, Gains[c]);
            gmin_calc = Math.Min(gmin_calc, Gains[c]);
        }
    }
    
    /// <summary>
    /// Builds a 65-byte frame and returns the result of DeviceLink.SendFrame. Bytes not set here
    /// stay zero.
    /// </summary>
    private bool Update_Gains(int channel, double g)
    {                      
        var buffer = new byte[65];
        buffer[0] = 0;
        buffer [1] = 0xA5;     
        // Channel and DeviceIndex are cast to a single byte each.
        buffer[3] = (byte)channel;
        buffer[4] = (byte)DeviceIndex;
        buffer[2] = (byte)(IsCompact ? 0xA4 : 0x86);
        // The gain is narrowed to a 4-byte float at offsets 5–8, in the machine's byte order. For
        // example, channel 3 at -6.0 puts the bytes of -6f there.
        Array.Copy (System.BitConverter.GetBytes((float)g), 0, buffer, 5, 4);
        return DeviceLink.SendFrame (ref buffer, true);
    }
}

internal sealed class DebugLog
{
    /// <summary>
    /// With Conditional("DEBUG"), calls to this method are left out of builds where DEBUG is not
    /// defined.
    /// </summary>
    [Conditional("DEBUG")]
    public static void WriteDebugLine(string msg)
    {
    }
}
