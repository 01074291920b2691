using System;

/// <summary>Edits the PEQ on the response graph: a double-click adds a band there, Delete removes the selected band.</summary>
public sealed class EqGraphEditor : ObservableBase
{
    private readonly Device device;
    private bool isActive;

    public EqGraphEditor(Device owner)
    {
        device = owner;
    }

    public bool IsActive
    {
        get { return isActive; }
    }

    /// <summary>The graph's tab got (true) or lost (false) the focus.</summary>
    public void SetActive(bool active)
    {
        isActive = active;
        RaisePropertyChanged(nameof(IsActive));
    }

    /// <summary>Puts the first unused band of the linked channels at the clicked frequency and gain.</summary>
    public void AddBand(double frequency, double gain, double q)
    {
        if (!isActive)
            return;
        EqualizerViewModel3 peq = device.ParametricEq;
        bool[] channels = EqualizerViewModel3.Bands[peq.Band].Enabled;
        int band = -1;
        for (int index = 0; index != peq.Max_Bands && band < 0; index++)
        {
            bool unused = true;
            for (int ch = 0; ch != 8; ch++)
            {
                if (channels[ch] && !DeviceLink.IsNearZero(EqualizerViewModel3.Bands[index].Gains[ch]))
                    unused = false;
            }
            if (unused)
                band = index;
        }
        if (band < 0)
        {
            device.StatusBar.Show("No unused band", true);
            return;
        }
        frequency = Math.Max(10d, Math.Min(26000d, frequency));
        gain = Math.Max(peq.Min_Gain, Math.Min(peq.Max_Gain, gain));
        for (int ch = 0; ch != 8; ch++)
        {
            EqualizerViewModel3.Bands[band].Enabled[ch] = channels[ch];
            if (!channels[ch])
                continue;
            EqualizerViewModel3.Bands[band].Frequencies[ch] = frequency;
            EqualizerViewModel3.Bands[band].Gains[ch] = gain;
            EqualizerViewModel3.Bands[band].Bandwidths[ch] = q;
            EqualizerViewModel3.Bands[band].FilterTypes[ch] = FilterType.filter_type_parametric;
        }
        SendBand(band);
        peq.SelectBand(band);
    }

    /// <summary>Delete: resets the selected band.</summary>
    public void DeleteBand()
    {
        if (!isActive)
            return;
        device.ParametricEq.ResetBand(device.ParametricEq.Band, true, true, true, true);
    }

    /// <summary>Mouse released on the graph: sends the selected band as it now stands.</summary>
    public void SendSelectedBand()
    {
        SendBand(device.ParametricEq.Band);
    }

    private static void SendBand(int band)
    {
        EqualizerViewModel3.SendFrequencies(band, false);
        EqualizerViewModel3.SendGains(band, false);
        EqualizerViewModel3.SendQ(band, false);
    }
}
