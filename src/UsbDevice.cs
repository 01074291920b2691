using System;
using System.Linq;
using HidSharp;

// The amplifier's USB HID port. It is the HID device whose description holds one of the names
// HidDeviceScanner marks it by (string 913111032); it talks in 65-byte reports, [0] the report ID.
public sealed class UsbDevice
{
    // The one port (Device.UsbPort); Hid_Stream is null while it is closed.
    public static readonly UsbDevice Port = new UsbDevice();

    public HidStream Hid_Stream;

    // Opens the amplifier's port unless it is open; true when it is open.
    public static bool Open()
    {
        if (Port.Hid_Stream != null)
            return true;
        string[] names = StringTable.Get(913111032).Split(',');
        foreach (HidDevice device in DeviceList.Local.GetHidDevices())
        {
            HidStream stream;
            if (names.Any(name => device.ToString().Contains(name)) && device.TryOpen(out stream))
            {
                Port.Hid_Stream = stream;
                return true;
            }
        }
        return false;
    }

    // Writes the frame as one report, padded to 65 bytes.
    public static bool Write(ref byte[] report)
    {
        if (Port.Hid_Stream == null)
            return false;
        if (report.Length < 65)
            Array.Resize(ref report, 65);
        try
        {
            Port.Hid_Stream.Write(report);
            return true;
        }
        catch (Exception)
        {
            Disconnect();
            return false;
        }
    }

    // Reads one report.
    public static bool Read(out byte[] report)
    {
        report = null;
        if (Port.Hid_Stream == null)
            return false;
        byte[] buffer = new byte[65];
        try
        {
            if (Port.Hid_Stream.Read(buffer) == 0)
                return false;
        }
        catch (Exception)
        {
            Disconnect();
            return false;
        }
        report = buffer;
        return true;
    }

    public static void Disconnect()
    {
        if (Port.Hid_Stream == null)
            return;
        Port.Hid_Stream.Close();
        Port.Hid_Stream = null;
    }

    // The controller's 16-byte unique ID, from the identity reply (A5 5F) where ReadSerialNumbers reads it.
    public void ReadUniqueId(out byte[] id)
    {
        id = null;
        byte[] report = new byte[3] { 0, 165, 95 };
        if (!Write(ref report) || !Read(out report))
            return;
        id = new byte[16];
        Array.Copy(report, 33, id, 0, 16);
    }
}
