/*
 * Backs the controls for one mixer channel: commands toggle the channel, set its gain or open a
 * settings window, and the LED properties read live state from the shared MixerChannels object by
 * channel index. Each action notifies bindings after changing the mixer. StartFlash can raise a
 * flash flag, which a one-shot timer clears four seconds later.
 */
using Apex.MVVM;
using App.Views;
using System;
using System.Windows.Input;
using System.Windows.Threading;

public sealed class MixerChannelViewModel : ObservableBase
{
    private MixerChannels _mixer;
    private int _channel;
    private int _panelIndex;
    private DataContextView.DataOptions _option;
    private bool LED_flash;
    private ChannelSettingsWindow _settingsWindow;
    private readonly ICommand _OnClickICommand;
    private readonly ICommand _MixerOptionsICommand;
    private readonly ICommand _MixerICommand;
    private DispatcherTimer timer_flash = new DispatcherTimer();

    public MixerChannelViewModel(MixerChannels arg1, DataContextView.DataOptions arg2, int arg3, int arg4)
    {
        _mixer = arg1;
        _channel = arg3;
        _panelIndex = arg4;
        _option = arg2;
        _OnClickICommand = new Command(OnClickAction, true);
        _MixerOptionsICommand = new Command(ContextMenuItem_GainAction, true);
        _MixerICommand = new Command(MixerOptionsAction, true);
        timer_flash.Tick += timer_flash_Tick;
        // The tick handler stops the timer, so each Start gives a single tick after four seconds.
        timer_flash.Interval = new TimeSpan(0, 0, 0, 4);
    }

    public ICommand MouseLeftButtonDown
    {
        get { return _OnClickICommand; }
    }

    public ICommand ContextMenuItem_Gain
    {
        get { return _MixerOptionsICommand; }
    }

    public ICommand Mix
    {
        get { return _MixerICommand; }
    }

    public bool LED_Flashing
    {
        get { return LED_flash; }
    }

    public bool Mixer_LED_Active
    {
        get { return _mixer.ChannelEnabled[_channel]; }
    }

    public bool Mixer_LED_IsEnabled
    {
        get
        {
            // The LED is enabled for the local oscillator option or when the iData checkbox is
            // off; otherwise only channels 6 and 7 have it enabled.
            if (_option == DataContextView.DataOptions.ReceiveLocalOcsillator)
            {
                return true;
            }

            if (!DeviceLink.Context.Controls.Checkbox_Enable_iData)
            {
                return true;
            }
            else
            {
                return _channel >= 6 && _channel <= 7;
            }
        }
    }

    public void RefreshLed()
    {
        RaisePropertyChanged("Mixer_LED_Active");
        RaisePropertyChanged("Mixer_LED_IsEnabled");
    }

    public void StartFlash(bool arg2)
    {
        // For channel 3 this notifies the mixer's Mixer_LED_3 property. The actions below pass
        // false, so they only refresh bindings and never start a flash.
        _mixer.RaisePropertyChanged("Mixer_LED_" + _channel.ToString());
        RaisePropertyChanged("Mixer_LED_Active");

        if (arg2)
        {
            LED_flash = true;
            timer_flash.Start();
        }
        RaisePropertyChanged("LED_Flashing");
    }

    private void ContextMenuItem_GainAction(object arg1)
    {
        // The command parameter is parsed as text using the current culture; non-numeric text
        // throws FormatException, and a null parameter throws on ToString.
        double new_value = Double.Parse(arg1.ToString());
        _mixer.SetGain(_channel, new_value);
        StartFlash(false);
    }

    private void OnClickAction(object arg1)
    {
        _mixer.ToggleChannel(_channel);
        RaisePropertyChanged("Mixer_LED_Active");
        StartFlash(false);
    }

    private void MixerOptionsAction(object arg2)
    {
        // Each call opens a new window and keeps only the latest one in the field; passing _mixer
        // by ref lets the window reassign it.
        _settingsWindow = new ChannelSettingsWindow(this, ref _mixer, _option, _channel, _panelIndex);
        _settingsWindow.Show();
    }

    private void timer_flash_Tick(object sender, EventArgs e)
    {
        timer_flash.Stop();
        if (LED_flash)
        {
            LED_flash = false;
            RaisePropertyChanged("LED_Flashing");
            RaisePropertyChanged("Mixer_LED_Active");
        }
    }
}
