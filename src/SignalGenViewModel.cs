/*
 * Drives a signal generator from a window. Most settings live in Settings.Default, so the
 * properties read and write those saved values directly, and changes that matter to the device go
 * out at once as 65-byte frames through DeviceLink.SendFrame. Pink noise, sine and sweep are
 * mutually exclusive modes held in three flags, and each setter sends one mode frame. Running a
 * sweep sends its setup once, or several times through a repeat timer whose interval is the
 * computed sweep length plus Gap.
 */
using Apex.MVVM;
using App.Views;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Settings = K2.Properties.Settings;

public sealed partial class SignalGenViewModel : ObservableBase
{
    /// <summary>
    /// Runs at DispatcherPriority.Send on the UI thread and, once started, sends one sweep per tick
    /// until count_repeat reaches zero.
    /// </summary>
    private DispatcherTimer timer_repeat;

    private ICommand _run_sweep_ICommand;
    private readonly ICommand _Help_ICommand;
    private MainWindow2 _parent;

    private bool _pink_noise_enabled;

    private bool _sine_enabled;
    private bool _sweep_enabled;
    private int count_repeat;

    public SignalGenViewModel(MainWindow2 Arg1)
    {
        _parent = Arg1;
        // The window's always-on-top state is restored from the saved setting.
        _parent.Topmost = Settings.Default.SignalGenTopmost;

        Button_run_sweep = new Command(() => button_run_sweep(), true);
        _Help_ICommand = new Command(() => button_help(), true);

        timer_repeat = new DispatcherTimer(DispatcherPriority.Send);
        timer_repeat.Tick += timer_repeat_Tick;
    }

    public ICommand Button_run_sweep
    {
        get { return _run_sweep_ICommand; }
        set { _run_sweep_ICommand = value; }
    }

    public ICommand Button_Help
    {
        get { return _Help_ICommand; }
    }

    private void button_help()
    {
        MessageBox.Show("This Function generator attached to the T input can be used for pimple theory verification." + Environment.NewLine + "Tip use wfview to send CI-V data to de-rtty the  T transceiver.");
    }

    public void UncheckPinkAndSine()
    {
        // Going through the setters sends Gen_Off and notifies bindings; the checks skip the
        // setter, and its frame, for a mode that is already off.
        if (CheckBox_Pink)
        {
            CheckBox_Pink = false;
        }

        if (CheckBox_Sine)
        {
            CheckBox_Sine = false;
        }
    }

    private void timer_repeat_Tick(object sender, EventArgs e)
    {
        // With Repeat set to 3 the ticks leave 2, 1 and 0, sending three sweeps before the timer
        // stops.
        count_repeat--;
        send_sweep_setup_to_hardware();
        if (count_repeat <= 0)
        {
            timer_repeat.Stop();
        }
    }

    public bool TopMostIsChecked
    {
        get { return Settings.Default.SignalGenTopmost; }
        set
        {
            Settings.Default.SignalGenTopmost = value;
            // Takes effect on the window at once as well as saving the choice.
            _parent.Topmost = value;
        }
    }

    //// Interactivity stuff
    public double Start_Frequency
    {
        get
        {
            return Settings.Default.Signal_gen_start_freq;
        }
        set
        {
            // Start, stop, steps and cycles only update the saved settings; nothing reaches the
            // device until a sweep is run.
            Settings.Default.Signal_gen_start_freq = value;
            RaisePropertyChanged("Start_Frequency");
        }
    }

    public double Stop_Frequency
    {
        get
        {
            return Settings.Default.Signal_gen_stop_freq;
        }
        set
        {
            Settings.Default.Signal_gen_stop_freq = value;
            RaisePropertyChanged("Stop_Frequency");
        }
    }

    public int Steps
    {
        get
        {
            return Settings.Default.Signal_gen_steps;
        }
        set
        {
            Settings.Default.Signal_gen_steps = value;
            RaisePropertyChanged("Steps");
        }
    }

    public int Cycles
    {
        get
        {
            return Settings.Default.Signal_gen_cycles;
        }
        set
        {
            Settings.Default.Signal_gen_cycles = value;
            RaisePropertyChanged("Cycles");
        }
    }

    public bool Checkbox_highpass_enable
    {
        get { return Settings.Default.Signal_gen_highpass_enable; }
        set
        {
            Settings.Default.Signal_gen_highpass_enable = value;
            // Either checkbox resends the whole filter frame, with both enable flags and both
            // frequencies.
            send_lowpass_highpass();
        }
    }

    public bool Checkbox_lowpass_enable
    {
        get { return Settings.Default.Signal_gen_lowpass_enable; }
        set
        {
            Settings.Default.Signal_gen_lowpass_enable = value;
            send_lowpass_highpass();
        }
    }

    private void send_lowpass_highpass()
    {
        byte[] Output_0_Data = new byte[65];
        // Every frame shares this layout: byte 0 is zero, bytes 1 and 2 are 0xA5, byte 3 is the
        // command, the payload starts at byte 4, and unused bytes stay zero.
        Output_0_Data[0] = 0x00;
        Output_0_Data[1] = 0xA5;
        Output_0_Data[2] = 0xA5;
        Output_0_Data[3] = 0x37;

        Output_0_Data[4] = (byte)(Checkbox_lowpass_enable ? 1 : 0);
        Output_0_Data[5] = (byte)(Checkbox_highpass_enable ? 1 : 0);

        // Frequencies are narrowed to float and copied as four bytes in the platform's byte order,
        // lowpass at bytes 6 to 9 and highpass at bytes 10 to 13.
        Array.Copy(System.BitConverter.GetBytes((Single)TextBox_lowpass_Freq), 0, Output_0_Data, 6, 4);
        Array.Copy(System.BitConverter.GetBytes((Single)TextBox_highpass_freq), 0, Output_0_Data, 10, 4);
        DeviceLink.SendFrame(ref Output_0_Data, false);
    }

    private void send_sweep_setup_to_hardware()
    {
        byte[] Output_0_Data = new byte[65];
        Output_0_Data[0] = 0x00;
        Output_0_Data[1] = 0xA5;
        Output_0_Data[2] = 0xA5;
        Output_0_Data[3] = 0x32;

        Array.Copy(System.BitConverter.GetBytes((Single)Settings.Default.Signal_gen_start_freq), 0, Output_0_Data, 4, 4);
        Array.Copy(System.BitConverter.GetBytes((Single)Settings.Default.Signal_gen_stop_freq), 0, Output_0_Data, 8, 4);

        // Cycles and steps go out as one byte each, so values above 255 keep only their low eight
        // bits: 300 is sent as 44.
        Output_0_Data[12] = (byte)Settings.Default.Signal_gen_cycles;
        Output_0_Data[13] = (byte)Settings.Default.Signal_gen_steps;

        DeviceLink.SendFrame(ref Output_0_Data, false);
    }

    private void button_run_sweep()
    {
        // The interval covers the computed sweep time plus the Gap pause in milliseconds, so a
        // repeat starts only after both have passed.
        double gap_time_ms = calculate_sweep_length_ms() + Gap;

        if (Settings.Default.Signal_gen_repeat > 1)
        {
            // With more than one repeat nothing is sent now; the first sweep goes out on the first
            // tick, one interval after the click.
            count_repeat = Settings.Default.Signal_gen_repeat;
            // The cast drops fractional milliseconds, so 110.7 becomes 110.
            timer_repeat.Interval = new TimeSpan(0, 0, 0, 0, (int)gap_time_ms);
            timer_repeat.Start();
        }
        else
        {
            send_sweep_setup_to_hardware();
        }
    }

    public string Help
    {
        get
        {
            return "The sweep function generator is used to make impulse response measurements using a related function called 'Sine Sweep' from the DSP menu." + Environment.NewLine +
                "Auto phasing between stimulus and response is done automatically. You can include also include weighting, or use multiple cycles if you need to find deep structures in the data." + Environment.NewLine +
                "The impulse response is displayed as a 'Direct Responce' Wavefrom also.";
        }
    }

    /// <summary>
    /// Frequencies step geometrically from start to stop, and each step lasts Cycles periods of its
    /// frequency. For start 100, stop 1000, 2 steps and 10 cycles, the ratio is 10 and the steps
    /// take 0.1 s plus 0.01 s, giving 110 ms.
    /// </summary>
    private double calculate_sweep_length_ms()
    {
        double sweep_length = 0.0;

        double k3;
        double k2 = Settings.Default.Signal_gen_start_freq;
        double k1 = Math.Log10(Settings.Default.Signal_gen_stop_freq / Settings.Default.Signal_gen_start_freq);
        // Steps frequencies have Steps - 1 gaps between them, so the last step lands on the stop
        // frequency.
        k1 /= Settings.Default.Signal_gen_steps - 1;
        k3 = Math.Pow(10, k1);

        for (int i = 0; i != Settings.Default.Signal_gen_steps; i++)
        {
            sweep_length += Settings.Default.Signal_gen_cycles / k2;
            k2 *= k3;
        }
        return sweep_length * 1000.0;
    }

    private void send_continous_sine_tone(double arg1)
    {
        byte[] Output_0_Data = new byte[65];
        Output_0_Data[0] = 0x00;
        Output_0_Data[1] = 0xA5;
        Output_0_Data[2] = 0xA5;
        Output_0_Data[3] = 0x31;
        // The tone's frequency goes in bytes 4 to 7 as a float.
        Array.Copy(System.BitConverter.GetBytes((Single)arg1), 0, Output_0_Data, 4, 4);
        DeviceLink.SendFrame(ref Output_0_Data, false);
    }

    private void send_enable_noise_gen(SignalMode arg1)
    {
        byte[] Output_0_Data = new byte[65];

        Output_0_Data[0] = 0x00;
        Output_0_Data[1] = 0xA5;
        Output_0_Data[2] = 0xA5;
        Output_0_Data[3] = 0x30;
        // Byte 4 carries the numeric value of the SignalMode.
        Output_0_Data[4] = (byte)arg1;
        DeviceLink.SendFrame(ref Output_0_Data, false);
    }

    public bool CheckBox_Pink
    {
        get
        {
            return _pink_noise_enabled;
        }
        set
        {
            // SetField notifies only on a real change, but the mode frame below is sent on every
            // assignment.
            SetField(ref _pink_noise_enabled, value, "CheckBox_Pink");
            if (value == true)
            {
                // Turn off other options
                _sine_enabled = false;
                _sweep_enabled = false;

                // The other flags are cleared through their fields rather than their setters, so
                // only this one mode frame is sent and no Gen_Off frames for them.
                RaisePropertyChanged("CheckBox_Sine");
                RaisePropertyChanged("CheckBox_Sweep");

                send_enable_noise_gen(SignalMode.Gen_On);
            }
            else
            {
                send_enable_noise_gen(SignalMode.Gen_Off);
            }
            RaisePropertyChanged("CheckBox_Pink");
        }
    }

    public bool CheckBox_Sine
    {
        get
        {
            return _sine_enabled;
        }
        set
        {
            SetField(ref _sine_enabled, value, "CheckBox_Sine");
            if (value == true)
            {
                // Turn off other options
                _pink_noise_enabled = false;
                _sweep_enabled = false;

                RaisePropertyChanged("CheckBox_Pink");
                RaisePropertyChanged("CheckBox_Sweep");
                // The filter settings go out before the mode switch, so the device has the current
                // filters when sine mode is selected.
                send_lowpass_highpass();
                send_enable_noise_gen(SignalMode.Gen_Sine);
            }
            else
            {
                send_enable_noise_gen(SignalMode.Gen_Off);
            }
            RaisePropertyChanged("CheckBox_Sine");
        }
    }

    public bool CheckBox_Sweep
    {
        get
        {
            return _sweep_enabled;
        }
        set
        {
            SetField(ref _sweep_enabled, value, "CheckBox_Sweep");
            if (value == true)
            {
                // Turn off other options
                _pink_noise_enabled = false;
                _sine_enabled = false;

                RaisePropertyChanged("CheckBox_Pink");
                RaisePropertyChanged("CheckBox_Sine");
                // Selecting sweep only changes the mode; the sweep parameters are sent when a
                // sweep is run.
                send_enable_noise_gen(SignalMode.Gen_Sweep);
            }
            else
            {
                send_enable_noise_gen(SignalMode.Gen_Off);
            }
            RaisePropertyChanged("CheckBox_Sweep");
        }
    }

    // Text Input Area
    public int Gap
    {
        get
        {
            return Settings.Default.Signal_gen_gap;
        }
        set
        {
            // Gap is the pause in milliseconds added after each sweep in a repeat run, and it is
            // stored without limits.
            Settings.Default.Signal_gen_gap = value;
        }
    }

    public int Repeat
    {
        get
        {
            return Settings.Default.Signal_gen_repeat;
        }
        set
        {
            // Repeat is kept within 1 to 1000, so 0 becomes 1 and 5000 becomes 1000. Setting it
            // also resets count_repeat, which a running repeat timer counts down.
            value = value < 1 ? 1 : value;
            Settings.Default.Signal_gen_repeat = value > 1000 ? 1000 : value;
            count_repeat = Settings.Default.Signal_gen_repeat;
        }
    }

    public double SineLogControlFreq
    {
        get
        {
            // The slider works in decades: log10 of 1000 Hz is 3.
            return Math.Log10(Settings.Default.Signal_gen_sine_freq);
        }
        set
        {
            // Unlike the text box, the slider path applies no 10 to 20000 limit, and the new tone
            // is sent whichever mode is selected.
            Settings.Default.Signal_gen_sine_freq = Math.Pow(10, value);
            RaisePropertyChanged("SineLogControlFreq");
            RaisePropertyChanged("SineFreq_saved");
            send_continous_sine_tone(Settings.Default.Signal_gen_sine_freq);
        }
    }

    public double TextBoxSineFreq
    {
        get
        {
            return Settings.Default.Signal_gen_sine_freq;
        }
        set
        {
            value = value > 20000 ? 20000 : value;
            // Entries are clamped to 10..20000, so 5 becomes 10 and 25000 becomes 20000, and the
            // tone frame is sent at once.
            Settings.Default.Signal_gen_sine_freq = value < 10.0f ? 10.0f : value;
            RaisePropertyChanged("SineFreq_saved");
            RaisePropertyChanged("SineLogControlFreq");
            send_continous_sine_tone(Settings.Default.Signal_gen_sine_freq);
        }
    }

    public double Lowpass_Log_Control_Freq
    {
        get
        {
            return Math.Log10(Settings.Default.Signal_gen_lowpass_freq);
        }
        set
        {
            value = Math.Pow(10, value);
            // Changes smaller than 1 Hz, such as 1000 to 1000.5, are dropped without saving,
            // sending or notifying.
            if (Math.Abs(value - Settings.Default.Signal_gen_lowpass_freq) < 1.0f)
            {
                return;
            }
            Settings.Default.Signal_gen_lowpass_freq = value;
            send_lowpass_highpass();
            RaisePropertyChanged("Lowpass_Freq_saved");
            RaisePropertyChanged("TextBox_lowpass_Freq");
        }
    }

    public double TextBox_lowpass_Freq
    {
        get
        {
            return Settings.Default.Signal_gen_lowpass_freq;
        }
        set
        {
            value = value > 20000 ? 20000 : value;
            // The value is clamped to 10..20000 like the sine entry, and then the whole filter
            // frame is resent.
            Settings.Default.Signal_gen_lowpass_freq = value < 10.0f ? 10.0f : value;
            send_lowpass_highpass();
            RaisePropertyChanged("TextBox_lowpass_Freq");
            RaisePropertyChanged("Lowpass_Freq_saved");
        }
    }

    public double TextBox_highpass_freq
    {
        get
        {
            return Settings.Default.Signal_gen_highpass_freq;
        }
        set
        {
            value = value > 20000 ? 20000 : value;
            // The same 10..20000 clamp as the lowpass entry applies before the filter frame is
            // resent.
            Settings.Default.Signal_gen_highpass_freq = value < 10.0f ? 10.0f : value;
            send_lowpass_highpass();
            RaisePropertyChanged("TextBox_highpass_freq");
            RaisePropertyChanged("Highpass_Freq_saved");
        }
    }

    public double Highpass_Log_Control_Freq
    {
        get
        {
            return Math.Log10(Settings.Default.Signal_gen_highpass_freq);
        }
        set
        {
            value = Math.Pow(10, value);
            // The highpass slider drops changes under 1 Hz in the same way as the lowpass one.
            if (Math.Abs(value - Settings.Default.Signal_gen_highpass_freq) < 1.0f)
            {
                return;
            }
            Settings.Default.Signal_gen_highpass_freq = value;
            send_lowpass_highpass();
            RaisePropertyChanged("Highpass_Freq_saved");
            RaisePropertyChanged("TextBox_highpass_freq");
        }
    }
}
