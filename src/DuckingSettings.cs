/*
 * Holds one device's ducking settings: an enable flag, an attenuation level and a mask of
 * navigation assignments, exposed as bindable properties. The Nav_Assignment, Enable_Ducking and
 * Attenuation setters update their field, raise a change notification and push the whole state to
 * the device through sendValues, which packs it into a 65-byte frame. The same state can be loaded
 * from comma-separated text through Serialize or from a caller's byte buffer through
 * setValuesFromBytes. Both loaders end with notifyValuesChanged so bound views refresh.
 */
using System;

public sealed class DuckingSettings : ObservableBase {
    public Device TargetDevice;
    /// <summary>
    /// Bit field of navigation assignments: bits 0 to 7 map to Nav_Assignment_0 through
    /// Nav_Assignment_7, and bits 8 and 9 are set together by Nav_Assignment_8.
    /// </summary>
    private ushort navMask;
    private bool duckingEnabled;
    private string name;
    /// <summary>
    /// Default attenuation, which setValuesFromBytes also restores when it reads an out-of-range
    /// value.
    /// </summary>
    private double attenuation = -20d;

    public DuckingSettings(Device device) {
        TargetDevice = device;
    }

    public string Name {
        get {
            return name;
        }
        set {
            name = value;
        }
    }

    public string Header {
        get {
            return "" + Name + "" + "" + "" + "" + "";
        }
    }

    public string Serialize {
        get {
            return getSerializedString();
        }
        set {
            setValuesFromString(value);
        }
    }

    /// <summary>
    /// Produces the text that setValuesFromString reads back: a leading comma, then mask,
    /// attenuation and flag. For example, mask 5, attenuation -20 and enabled give ",5,-20,True".
    /// Attenuation uses the invariant culture so a decimal separator can never be a comma that
    /// would break the split.
    /// </summary>
    internal string getSerializedString() {
        return "" + string.Format(",{0}", navMask) + string.Format(System.Globalization.CultureInfo.InvariantCulture, ",{0}", attenuation) + string.Format(",{0}", duckingEnabled) + "";
    }

    internal void setValuesFromString(string text) {
        if (text == null) {
            return;
        }

        string[] parts = text.Split(new char[] { ',' });
        // The text must have the layout made by getSerializedString. An unexpected first field
        // throws here, and fewer than four fields or unparsable values throw from the indexing and
        // Parse calls below.
        if (parts[0] != "") {
            throw new Exception("");
        }

        navMask = ushort.Parse(parts[1]);
        attenuation = double.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture);
        duckingEnabled = bool.Parse(parts[3]);
        // Unlike setValuesFromBytes, loading from text also pushes the new state to the device.
        sendValues();
        notifyValuesChanged();
    }

    /// <summary>
    /// Reads 7 bytes in the order flag byte, 32-bit float attenuation, 16-bit mask, and advances
    /// offset past them so the caller can keep reading from the same buffer. This order differs
    /// from the sendValues frame layout.
    /// </summary>
    public void setValuesFromBytes(ref byte[] data, ref int offset) {
        duckingEnabled = data[offset++] != 0;
        attenuation = BitConverter.ToSingle(data, offset);
        offset += 4;
        navMask = BitConverter.ToUInt16(data, offset);
        offset += 2;
        // A value outside -200..200, or NaN, is treated as corrupt, so all three fields fall back
        // together to -20, disabled and an empty mask.
        if (attenuation < -200 || attenuation > 200 || double.IsNaN(attenuation)) {
            Device.Logger.Error(string.Format("", attenuation));
            attenuation = -20d;
            duckingEnabled = false;
            navMask = 0;
        }

        notifyValuesChanged();
    }

    public void notifyValuesChanged() {
        // Notifies each indexed nav assignment name, 0 through 8, then two further properties.
        for (int index = 0; index != 9; ++index) {
            RaisePropertyChanged("" + index.ToString());
        }

        RaisePropertyChanged("");
        RaisePropertyChanged("");
    }

    public bool Nav_Assignment_0 {
        get {
            return getNav_AssignmentProperty(0);
        }
        set {
            setNav_AssignmentProperty(0, value);
        }
    }

    public bool Nav_Assignment_1 {
        get {
            return getNav_AssignmentProperty(1);
        }
        set {
            setNav_AssignmentProperty(1, value);
        }
    }

    public bool Nav_Assignment_2 {
        get {
            return getNav_AssignmentProperty(2);
        }
        set {
            setNav_AssignmentProperty(2, value);
        }
    }

    public bool Nav_Assignment_3 {
        get {
            return getNav_AssignmentProperty(3);
        }
        set {
            setNav_AssignmentProperty(3, value);
        }
    }

    public bool Nav_Assignment_4 {
        get {
            return getNav_AssignmentProperty(4);
        }
        set {
            setNav_AssignmentProperty(4, value);
        }
    }

    public bool Nav_Assignment_5 {
        get {
            return getNav_AssignmentProperty(5);
        }
        set {
            setNav_AssignmentProperty(5, value);
        }
    }

    public bool Nav_Assignment_6 {
        get {
            return getNav_AssignmentProperty(6);
        }
        set {
            setNav_AssignmentProperty(6, value);
        }
    }

    public bool Nav_Assignment_7 {
        get {
            return getNav_AssignmentProperty(7);
        }
        set {
            setNav_AssignmentProperty(7, value);
        }
    }

    public bool Nav_Assignment_8 {
        get {
            return getNav_AssignmentProperty(8);
        }
        set {
            setNav_AssignmentProperty(8, value);
        }
    }

    /// <summary>
    /// Index 8 controls two bits at once: setting it ORs in 0x300 (bits 8 and 9), and clearing it
    /// keeps only the low byte. Other indexes toggle a single bit, e.g. index 3 sets or clears
    /// 0x08.
    /// </summary>
    private void setNav_AssignmentProperty(int index, bool assigned) {
        if (index == 8) {
            if (assigned) {
                navMask |= 0x300;
            } else {
                navMask &= 0xFF;
            }
        } else if (assigned) {
            navMask |= (ushort)(1u << index);
        } else {
            navMask &= (ushort)~(1u << index);
        }

        RaisePropertyChanged("" + index.ToString());
        sendValues();
    }

    /// <summary>
    /// Tests only the single bit at index, so index 8 reads 0x100.
    /// </summary>
    private bool getNav_AssignmentProperty(int index) {
        int bit = 1 << index;
        return (navMask & bit) == bit;
    }

    public bool Enable_Ducking {
        get {
            return duckingEnabled;
        }
        set {
            duckingEnabled = value;
            RaisePropertyChanged("");
            sendValues();
        }
    }

    /// <summary>
    /// Frame layout: byte 0 is zero, bytes 1 and 2 hold fixed values, bytes 3-4 hold the mask and
    /// bytes 5-8 the attenuation as a float, both in BitConverter's byte order, and byte 9 holds
    /// the enable flag. The remaining bytes of the 65 stay zero.
    /// </summary>
    public void sendValues() {
        byte[] frame = new byte[65];
        frame[0] = 0;
        frame[1] = 165;
        frame[2] = 106;
        Array.Copy(BitConverter.GetBytes(navMask), 0, frame, 3, 2);
        Array.Copy(BitConverter.GetBytes((float)attenuation), 0, frame, 5, 4);
        frame[9] = duckingEnabled ? (byte)1 : (byte)0;
        DeviceLink.SendFrame(ref frame, true);
    }

    public double Attenuation {
        get {
            return attenuation;
        }
        set {
            // Clamps to -60..0 before storing, e.g. 5 becomes 0 and -75 becomes -60.
            value = value > 0 ? 0 : value;
            value = value < -60 ? -60 : value;
            attenuation = value;
            RaisePropertyChanged("");
            sendValues();
        }
    }
}
