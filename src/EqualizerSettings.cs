/*
 * Holds three filter bands, a low shelf, a high shelf and a parametric midrange, each with a
 * frequency, gain and Q. Property setters round and clamp the input, raise change notifications
 * and push that one band at once through SendFilter, which packs a 65-byte frame for
 * DeviceLink.SendFrame. Frequencies are also exposed as base-10 logarithms, and every frequency
 * getter first resets values below 10 Hz to a default. Serialize converts all nine values to and
 * from a comma-separated string, and ApplyAllFilters resends every band and raises every
 * notification.
 */
using System;
using System.Globalization;

public sealed class EqualizerSettings :ObservableBase
{
    private Device device;

    public double LowGain;
    public double LowQ;
    public double LowFreq;
    public double HighGain;
    public double HighQ;
    public double HighFreq;
    public double MidrangeGain;
    public double MidrangeQ;
    public double MidrangeFreq;

    private double testFreq;
    /// <summary>
    /// testFreq stays 0 until Test_Freq or Log_Test_Freq is set.
    /// </summary>
    private double lowLevelDb;

    private string name = "test";

    /// <summary>
    /// Defaults are flat at 0 dB with the low shelf at 100 Hz, high shelf at 5000 Hz and midrange
    /// at 1000 Hz; Q is 1 for the shelves and 0.4 for the midrange, inside the setter ranges.
    /// </summary>
    public EqualizerSettings(Device device2) {
        device = device2;
        LowFreq = 100.0;
        LowQ = 1.0;
        LowGain = 0.0;
        HighFreq = 5000.0;
        HighQ = 1.0;
        HighGain = 0.0;
        MidrangeFreq = 1000.0;
        MidrangeQ = 0.4;
        MidrangeGain = 0.0;
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    /// <summary>
    /// Newline-separated label block: the name between dashes, nine parameter labels, then a string
    /// from StringTable.
    /// </summary>
    public string Header
    {
        get
        {
            return
                "- " + Name + " -\n" +
                "Low_Shelf_Frequency (Hz)\n" +
                "Low_Shelf_Q\n" +
                "Low_Shelf_Gain (dB)\n" +
                "HighShelf_Frequency (Hz)\n" +
                "HighShelf_Q\n" +
                "HighShelf_Gain (dB)\n" +
                "Midrange Frequency(Hz)\n" +
                "Midrange_Q\n" +
                "Midrange_Gain (dB)\n" +
                StringTable.Get(913147678)
                ;
        }
    }

    internal string BuildSerialized()
    {
        // Every value uses the same format string and the invariant culture, so the decimal
        // separator does not follow the user's locale; the field order matches what
        // ParseSerialized reads.
        return StringTable.Get(913136144)
            + String.Format(CultureInfo.InvariantCulture, StringTable.Get(913151892), LowFreq)
            + String.Format(CultureInfo.InvariantCulture, StringTable.Get(913151892), LowGain)
            + String.Format(CultureInfo.InvariantCulture, StringTable.Get(913151892), LowQ)
            + String.Format(CultureInfo.InvariantCulture, StringTable.Get(913151892), MidrangeFreq)
            + String.Format(CultureInfo.InvariantCulture, StringTable.Get(913151892), MidrangeGain)
            + String.Format(CultureInfo.InvariantCulture, StringTable.Get(913151892), MidrangeQ)
            + String.Format(CultureInfo.InvariantCulture, StringTable.Get(913151892), HighFreq)
            + String.Format(CultureInfo.InvariantCulture, StringTable.Get(913151892), HighGain)
            + String.Format(CultureInfo.InvariantCulture, StringTable.Get(913151892), HighQ)
            + StringTable.Get(913147678);
    }

    internal void ParseSerialized(string text)
    {
        // The first field must equal "test", then nine numbers follow. Fewer than ten fields throw
        // IndexOutOfRangeException and extra fields are ignored; fields parsed before a failure
        // keep their new values. Nothing is sent or notified here.
        string[] parts = text.Split(',');

        if (parts[0] != "test")
        {
            throw new Exception("error deserialize");
        }

        int count = 1;
        LowFreq = double.Parse(parts[count++], CultureInfo.InvariantCulture);
        LowGain = double.Parse(parts[count++], CultureInfo.InvariantCulture);
        LowQ = double.Parse(parts[count++], CultureInfo.InvariantCulture);
        MidrangeFreq = double.Parse(parts[count++], CultureInfo.InvariantCulture);
        MidrangeGain = double.Parse(parts[count++], CultureInfo.InvariantCulture);
        MidrangeQ = double.Parse(parts[count++], CultureInfo.InvariantCulture);
        HighFreq = double.Parse(parts[count++], CultureInfo.InvariantCulture);
        HighGain = double.Parse(parts[count++], CultureInfo.InvariantCulture);
        HighQ = double.Parse(parts[count++], CultureInfo.InvariantCulture);

    }

    public string Serialize
    {
        get
        {
            return BuildSerialized();
        }
        set
        {
            ParseSerialized(value);
        }
    }

    /// <summary>
    /// Sends low shelf, high shelf, then midrange, and then raises notifications through
    /// ApplyAllBands, which also calls ApplyToneBands.
    /// </summary>
    public void ApplyAllFilters()
    {
        SendFilter(LowFreq, LowGain, LowQ, FilterType.filter_type_low_shelf);
        SendFilter(HighFreq, HighGain, HighQ, FilterType.filter_type_high_shelf);
        SendFilter(MidrangeFreq, MidrangeGain, MidrangeQ, FilterType.filter_type_parametric);
        ApplyAllBands();
    }

    public void ApplyAllBands()
    {
        RaisePropertyChanged(StringTable.Get(913136214));
        RaisePropertyChanged(StringTable.Get(913136204));
        RaisePropertyChanged(StringTable.Get(913136255));
        RaisePropertyChanged(StringTable.Get(913136227));
        RaisePropertyChanged(StringTable.Get(913136262));
        RaisePropertyChanged(StringTable.Get(913136313));
        RaisePropertyChanged(StringTable.Get(913136341));
        RaisePropertyChanged(StringTable.Get(913136322));
        RaisePropertyChanged(StringTable.Get(913136370));
        ApplyToneBands();
    }

    public void ApplyToneBands()
    {
        RaisePropertyChanged(StringTable.Get(913136359));
        RaisePropertyChanged(StringTable.Get(913135894));
        RaisePropertyChanged(StringTable.Get(913135874));
    }

    private void CheckFrequencies()
    {
        // Called by every frequency getter, so reading can change state: a value below 10 Hz,
        // including 0 or a negative that would make Log10 return negative infinity or NaN, becomes
        // 100, 1000 or 4000 Hz.
        LowFreq = LowFreq < 10.0 ? 100.0 : LowFreq;
        MidrangeFreq = MidrangeFreq < 10.0 ? 1000.0 : MidrangeFreq;
        HighFreq = HighFreq < 10.0 ? 4000.0 : HighFreq;
    }

    public void ApplyLevelBands()
    {
        RaisePropertyChanged(StringTable.Get(913135922));
        RaisePropertyChanged(StringTable.Get(913135914));
        RaisePropertyChanged(StringTable.Get(913135950));
    }

    public bool Bass_Tone_Enabled
    {
        get
        {
            // Each tone control is enabled when its HeaderSettings flag is false: flag 6 for bass,
            // 5 for midrange, 4 for treble.
            return !HeaderSettings.OptionFlag6;
        }
    }

    public bool Midrange_Tone_Enabled
    {
        get
        {
            return !HeaderSettings.OptionFlag5;
        }
    }

    public bool Treble_Tone_Enabled
    {
        get
        {
            return !HeaderSettings.OptionFlag4;
        }
    }

    public double LogControl_Low_Freq
    {
        get
        {
            CheckFrequencies();

            double logFreq = Math.Log10(LowFreq);
            return logFreq;
        }
        set
        {
            // No clamp here, unlike Low_Freq: 2.5 gives about 316.2 Hz and 5 gives 100000 Hz.
            LowFreq = Math.Pow(10, value);
            RaisePropertyChanged(StringTable.Get(913136214));
            RaisePropertyChanged(StringTable.Get(913136204));
            SendFilter(LowFreq, LowGain, LowQ, FilterType.filter_type_low_shelf);
        }
    }

    public double Low_Freq
    {
        get
        {
            CheckFrequencies();
            return LowFreq;
        }
        set
        {
            // Clamped to 20 to 20000 Hz, so 5 becomes 20; there is no equality check, so the band
            // is resent even when unchanged.
            LowFreq = Math.Max(value, 20.0);
            LowFreq = Math.Min(LowFreq, 20000.0);

            RaisePropertyChanged(StringTable.Get(913136214));
            RaisePropertyChanged(StringTable.Get(913136204));
            SendFilter(LowFreq, LowGain, LowQ, FilterType.filter_type_low_shelf);
        }
    }

    private double ComputeMidrangeQ(double q, double gain)
    {
        double factor = Math.Pow(10, gain / 40);
        return 1.0 / Math.Sqrt((factor + 1.0 / factor) * (1 / q - 1) + 2);
    }

    public double Low_Q
    {
        get
        {
            return LowQ;
        }
        set
        {
            // The rounded input is compared with the stored Q before clamping, so repeating the
            // current value sends nothing, while any other input is clamped to 0.1 to 1 and sent:
            // 0.456 becomes 0.46 and 3 becomes 1.
            value = Math.Round(value, 2);
            if (value == LowQ)
            {
                return;
            }
            LowQ = Math.Max(value, 0.1);
            LowQ = Math.Min(LowQ, 1);

            RaisePropertyChanged(StringTable.Get(913136255));
            SendFilter(LowFreq, LowGain, LowQ, FilterType.filter_type_low_shelf);
        }
    }

    public double Low_Gain
    {
        get
        {
            return LowGain;
        }
        set
        {
            value = Math.Round(value, 2);
            if (value == LowGain)
            {
                return;
            }
            // Clamped to -15 to 15 dB after rounding and the equality check: 20.004 becomes 20,
            // then 15.
            value = value > 15 ? 15 : value;
            LowGain = value < -15 ? -15 : value;

            RaisePropertyChanged(StringTable.Get(913136359));
            SendFilter(LowFreq, LowGain, LowQ, FilterType.filter_type_low_shelf);
        }
    }

    public double LogControl_Midrange_Freq
    {
        get
        {
            CheckFrequencies();

            double logFreq = Math.Log10(MidrangeFreq);
            return logFreq;
        }
        set
        {
            // Same unclamped conversion as the low band.
            MidrangeFreq = Math.Pow(10, value);
            RaisePropertyChanged(StringTable.Get(913136262));
            RaisePropertyChanged(StringTable.Get(913136313));
            SendFilter(MidrangeFreq, MidrangeGain, MidrangeQ, FilterType.filter_type_parametric);
        }
    }

    public double Midrange_Freq
    {
        get
        {
            CheckFrequencies();
            return MidrangeFreq;
        }
        set
        {
            MidrangeFreq = Math.Max(value, 20.0);
            MidrangeFreq = Math.Min(MidrangeFreq, 20000.0);

            RaisePropertyChanged(StringTable.Get(913136262));
            RaisePropertyChanged(StringTable.Get(913136313));
            SendFilter(MidrangeFreq, MidrangeGain, MidrangeQ, FilterType.filter_type_parametric);
        }
    }

    public double Midrange_Q
    {
        get
        {
            return MidrangeQ;
        }
        set
        {
            value = Math.Round(value, 2);
            if (value == MidrangeQ)
            {
                return;
            }
            MidrangeQ = Math.Max(value, 0.1);
            // Same steps as Low_Q, but capped at 0.5: 0.73 is stored as 0.5.
            MidrangeQ = Math.Min(MidrangeQ, 0.5);

            RaisePropertyChanged(StringTable.Get(913136341));
            SendFilter(MidrangeFreq, MidrangeGain, MidrangeQ, FilterType.filter_type_parametric);
        }
    }

    public double Midrange_Gain
    {
        get
        {
            return MidrangeGain;
        }
        set
        {
            value = Math.Round(value, 2);
            if (value == MidrangeGain)
            {
                return;
            }
            value = value > 15 ? 15 : value;
            MidrangeGain = value < -15 ? -15 : value;

            RaisePropertyChanged(StringTable.Get(913135894));
            SendFilter(MidrangeFreq, MidrangeGain, MidrangeQ, FilterType.filter_type_parametric);
        }
    }

    public double LogControl_High_Freq
    {
        get
        {
            CheckFrequencies();

            double logFreq = Math.Log10(HighFreq);
            return logFreq;
        }
        set
        {
            HighFreq = Math.Pow(10, value);
            RaisePropertyChanged(StringTable.Get(913136227));
            RaisePropertyChanged(StringTable.Get(913136322));
            SendFilter(HighFreq, HighGain, HighQ, FilterType.filter_type_high_shelf);
        }
    }

    public double High_Freq
    {
        get
        {
            CheckFrequencies();
            return HighFreq;
        }
        set
        {
            HighFreq = Math.Max(value, 20.0);
            HighFreq = Math.Min(HighFreq, 20000.0);

            RaisePropertyChanged(StringTable.Get(913136227));
            RaisePropertyChanged(StringTable.Get(913136322));
            SendFilter(HighFreq, HighGain, HighQ, FilterType.filter_type_high_shelf);
        }
    }

    public double High_Q
    {
        get
        {
            return HighQ;
        }
        set
        {
            value = Math.Round(value, 2);
            if (value == HighQ)
            {
                return;
            }
            HighQ = Math.Max(value, 0.1);
            // Same 0.1 to 1 range as Low_Q.
            HighQ = Math.Min(HighQ, 1);

            RaisePropertyChanged(StringTable.Get(913136370));
            SendFilter(HighFreq, HighGain, HighQ, FilterType.filter_type_high_shelf);
        }
    }

    public double High_Gain
    {
        get
        {
            return HighGain;
        }
        set
        {
            value = Math.Round(value, 2);
            if (value == HighGain)
            {
                return;
            }
            value = value > 15 ? 15 : value;
            HighGain = value < -15 ? -15 : value;

            RaisePropertyChanged(StringTable.Get(913135874));
            SendFilter(HighFreq, HighGain, HighQ, FilterType.filter_type_high_shelf);
        }
    }

    public double Low_Level_DB
    {
        get { return lowLevelDb; }
        set
        {
            lowLevelDb = value;

            RaisePropertyChanged(StringTable.Get(913135972));
        }
    }

    public double Test_Freq
    {
        get { return testFreq; }
        set
        {
            // Clamped to 1 to 20000 Hz; the log property reads and writes this same field.
            testFreq = Math.Max(value, 1);
            testFreq = Math.Min(testFreq, 20000);

            RaisePropertyChanged(StringTable.Get(913136019));
            RaisePropertyChanged(StringTable.Get(913136015));
        }
    }

    public double Log_Test_Freq
    {
        get
        {
            // Before the first set the field is 0 and this returns negative infinity.
            return Math.Log10(testFreq);
        }
        set
        {
            testFreq = Math.Pow(10, value);
            RaisePropertyChanged(StringTable.Get(913136019));
            RaisePropertyChanged(StringTable.Get(913136015));
        }
    }


    private bool SendFilter(double frequency, double gain, double q, FilterType filterType)
    {
        // Byte 0 is zero, bytes 1 and 2 are fixed values, byte 3 is the filter type, then
        // frequency, gain and Q follow as 4-byte floats at offsets 4, 8 and 12; bytes 16 to 64
        // stay zero.
        byte[] frame = new byte[65];
        frame[0] = 0;
        frame[1] = 0xa5;
        frame[2] = 0x62;
        frame[3] = (byte)filterType;

        // Values are narrowed from double to float, and BitConverter writes them in the machine's
        // byte order.
        Array.Copy(BitConverter.GetBytes((float)frequency), 0, frame, 4, 4);
        Array.Copy(BitConverter.GetBytes((float)gain), 0, frame, 8, 4);
        Array.Copy(BitConverter.GetBytes((float)q), 0, frame, 12, 4);

        bool sent = DeviceLink.SendFrame(ref frame, true);
        // The band view is refreshed whether or not the send succeeded; the send result is
        // returned.
        EqualizerViewModel2.UpdateAllBands();
        return sent;
    }
}
