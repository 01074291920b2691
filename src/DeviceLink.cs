/*
 * Static gateway between the application and an attached instrument. It builds fixed-layout
 * command frames that start with a zero byte, sends them through SendFrame over USB or the network
 * depending on the saved connection settings, and collects replies through ReadDeviceBytes.
 * Higher-level calls reassemble multi-packet replies (ReadFrame), read and write registers and
 * preset blocks, pack values as big-endian 8.24 fixed point, and compute or verify checksums. Many
 * device calls read the shared Context, so it must be set before they run, and ReadSerialNumbers
 * fills the serial fields that Revision and other readers use. The remaining helpers build and
 * parse preset info records, zip data, locate versioned files and folders, place windows on screen
 * and pick meter colours.
 */
using App.Views;
using HidSharp;
using K2;
using K2.Properties;
using Microsoft.Win32;
using MimeKit;
using MimeKit.Utils;
using NLog;
using SciChart.Charting.Model.DataSeries;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Channels;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

/// <summary>
/// All state is held in static fields that no lock guards, so calls from several threads can
/// interleave frames and overwrite shared flags.
/// </summary>
public static class DeviceLink
{
  public static bool DemoMode = false;
  private static bool firmwareProtection = false;
  public static byte ProtocolVersion;
  public static bool SupportsPreset = true;
  private static bool networkAvailable = true;
  public static bool IsRunning = false;
  private static bool throttleArmed = true;
  /// <summary>
  /// Shared device view model that many methods here read: timers, firmware panel, connection type,
  /// palette and factory options. It is dereferenced without null checks.
  /// </summary>
  public static Device Context;
  public static MainWindow4 Connection;
  /// <summary>Instrument serial number</summary>
  public static long serialValue;
  /// <summary>
  /// The serial fields from here to serialYearCode are bit fields split out of the 32-bit value
  /// that ReadSerialNumbers decodes; see that method for the layout.
  /// </summary>
  public static long serialProductCode;
  public static long serialRevisionCode;
  public static long serialWaferX;
  public static long serialWaferY;
  public static long serialYearCode;
  public static long lastSampleValue;
  /// <summary>
  /// Checked by EnsureInitialized to skip its frame; that method does not set it.
  /// </summary>
  public static bool initialized;
  /// <summary>
  /// Paired with throttleArmed: ThrottleDebugEvent records the time on an armed call and compares
  /// against it on the next one.
  /// </summary>
  private static DateTime throttleTime;
  private static int counter;
  private static bool commandLock;

  /// <summary>Gets a value indicating whether a network connection is available.</summary>
  [DllImport("wininet.dll")]
  private static extern bool InternetGetConnectedState(out int connectionDescription, int reservedValue);

  /// <summary>Issues the read command and collects the reply frames.</summary>
  /// <param name="command">The command.</param>
  /// <param name="reply">The reply.</param>
  /// <returns><c>true</c> if the checksum matches, <c>false</c> otherwise.</returns>
  public static bool ReadFrame(int command, out byte[] reply)
  {
    // The update timer is stopped for the whole exchange and restarted on every return path; any
    // new early return must restart it as well, or the timer stays stopped.
    DeviceLink.Context.UpdateTimer.Stop();
    Stopwatch stopwatch = new Stopwatch();
    stopwatch.Start();
    reply = (byte[]) null;
    int count;
    // Request frame: zero byte, a fixed code byte, then the 16-bit command big-endian, e.g.
    // command 0x1234 gives {0, 166, 0x12, 0x34}.
    byte[] buffer = new byte[4]
    {
      (byte) 0,
      (byte) 166,
      (byte) ((uint) command >> 8),
      (byte) command
    };
    if (!DeviceLink.SendFrame(ref buffer, false))
    {
      DeviceLink.Context.UpdateTimer.Start();
      return false;
    }
    // The first reply packet must be at least 65 bytes: byte 0, the echoed command in bytes 1-2,
    // the length in bytes 3-4 and the first 60 data bytes in 5-64.
    if (!DeviceLink.ReadDeviceBytes(out buffer, false) || buffer == null || buffer.Length < 65)
    {
      DeviceLink.Context.UpdateTimer.Start();
      return false;
    }
    // A reply that echoes a different command is rejected, so a stale packet from an earlier
    // request is not taken as this answer.
    if (((int) buffer[1] << 8 | (int) buffer[2]) != command)
    {
      DeviceLink.Context.UpdateTimer.Start();
      return false;
    }
    // Byte count of the payload, big-endian; the two checksum bytes that follow it are not
    // included.
    count = (int) buffer[3] << 8;
    count |= (int) buffer[4];
    // Counts below 58 are rejected, so data is always at least 60 bytes long for the first copy.
    if (count + 2 < 60)
    {
      DeviceLink.Context.UpdateTimer.Start();
      return false;
    }
    // data holds the payload plus two checksum bytes. For count 200: 60 bytes from the first
    // packet, (200-60)/64 = 2 full packets, remainder 12, and the final packet supplies 12+2 = 14
    // bytes, filling all 202 slots. For count 58 or 59 the division truncates toward zero, giving
    // 0 packets and a remainder of -2 or -1, so the final copy moves 0 or 1 bytes.
    byte[] data = new byte[count + 2];
    Array.Copy((Array) buffer, 5, (Array) data, 0, 60);
    int packets = (count - 60) / 64;
    int remainder = (count - 60) % 64;
    int offset = 60;
    byte[] packet = new byte[64];
    // Each middle packet contributes bytes 1-64; byte 0 is skipped, as in the first packet.
    for (int index = 0; index != packets; ++index)
    {
      if (!DeviceLink.ReadDeviceBytes(out packet, false) || packet == null || packet.Length < 65)
      {
        DeviceLink.Context.UpdateTimer.Start();
        return false;
      }
      Array.Copy((Array) packet, 1, (Array) data, offset, 64);
      offset += 64;
    }
    // A final packet is always read, even when the remainder is zero, because the last data bytes
    // and the checksum arrive in it.
    if (!DeviceLink.ReadDeviceBytes(out packet, false))
    {
      DeviceLink.Context.UpdateTimer.Start();
      return false;
    }
    if (packet == null || packet.Length < remainder + 3)
    {
      DeviceLink.Context.UpdateTimer.Start();
      return false;
    }
    Array.Copy((Array) packet, 1, (Array) data, offset, remainder + 2);
    reply = new byte[count];
    Array.Copy((Array) data, 0, (Array) reply, 0, count);
    // Only the payload bytes are summed; the checksum bytes at data[count] and data[count+1] are
    // excluded.
    int sum = 0;
    for (int index = 0; index != count; ++index)
      sum += (int) data[index];
    // Sixteen-bit one's complement of the sum, e.g. payload bytes summing to 0x0123 give 0xFEDC,
    // which must equal data[count] << 8 | data[count+1]. The reply is filled in even when this
    // comparison fails.
    int checksum = ~sum & (int) ushort.MaxValue;
    DeviceLink.Context.UpdateTimer.Start();
    return checksum == ((int) data[count] << 8) + (int) data[count + 1];
  }

  /// <summary>Reads the stream from zip.</summary>
  /// <param name="archiveStream">The archive stream.</param>
  /// <returns>Stream.</returns>
  public static Stream ExtractZipEntry(MemoryStream archiveStream)
  {
    // Opens each entry in turn and keeps only the last opened stream; with no entries the fresh
    // empty MemoryStream is returned.
    Stream obj = (Stream) new MemoryStream();
    ZipArchive zipArchive = new ZipArchive((Stream) archiveStream);
    foreach (ZipArchiveEntry entry in zipArchive.Entries)
      obj = entry.Open();
    return obj;
  }

  /// <param name="state">if set to <c>true</c> [state].</param>
  public static void SetIndicator(bool state)
  {
    // A 65-byte query frame is sent and its reply is read back into the same variable.
    byte[] numArray = new byte[65];
    numArray[0] = 0;
    numArray[1] = 165;
    numArray[2] = 165;
    numArray[3] = 46;
    DeviceLink.SendFrame(ref numArray, false);
    if (!DeviceLink.ReadDeviceBytes(out numArray, false))
      return;
    // The reply, not the sent frame, is passed to HeaderSettings.ApplyHeader with 0 for true and 1
    // for false.
    if (state)
      HeaderSettings.ApplyHeader(ref numArray, 0);
    else
      HeaderSettings.ApplyHeader(ref numArray, 1);
  }

  /// <param name="code">The status code.</param>
  /// <param name="reply">The reply.</param>
  /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
  public static bool ReadStatusByte(byte code, out byte[] reply)
  {
    // Three-byte query frame; the reply is read with appendData set, so on the network path a zero
    // byte is placed in front of the received data.
    byte[] buffer = new byte[3];
    reply = (byte[]) null;
    buffer[0] = 0;
    buffer[1] = 165;
    buffer[2] = code;
    if (!DeviceLink.SendFrame(ref buffer, false))
      return false;
    return DeviceLink.ReadDeviceBytes(out reply, true);
  }

  public static string ShowAboutDialog(bool state)
  {
    // Blocks until the modal AboutWindow2 is closed, then returns an empty string.
    string str = string.Empty;
    new AboutWindow2().ShowDialog();
    return str;
  }

  /// <param name="state">if set to <c>true</c> [state].</param>
  public static void SetPowerSave(bool state)
  {
    // Byte 4 carries the flag as 1 or 0. No undo step is stored and the send result is not
    // returned.
    byte[] numArray = new byte[65];
    numArray[0] = 0;
    numArray[1] = 165;
    numArray[2] = 165;
    numArray[3] = 43;
    numArray[4] = state ? (byte) 1 : (byte) 0;
    DeviceLink.SendFrame(ref numArray, false);
  }

  /// <summary>Checks whether the firmware version is below 10138.</summary>
  public static bool IsLegacyFirmware()
  {
    return DeviceLink.Context.FirmwarePanel.Firmware_Version < 10138;
  }

  /// <summary>Calculates the sum.</summary>
  /// <param name="array">The array.</param>
  /// <param name="offset">The offset.</param>
  /// <returns>System.UInt32.</returns>
  public static uint SumBytes(ref byte[] array, int offset)
  {
    // Adds every byte of the whole array into a uint, e.g. {1, 2, 255} gives 258.
    uint num = 0;
    for (int index = 0; index != array.Length; ++index)
      num += (uint) array[index];
    return num;
  }

  /// <summary>Calculates the checksum.</summary>
  /// <param name="array">The array.</param>
  /// <param name="length">The length.</param>
  /// <returns>System.Byte.</returns>
  public static byte ComputeChecksum(byte[] array, int length)
  {
    // Byte addition wraps modulo 256 before the complement, e.g. {0x10, 0x20} with length 2 sums
    // to 0x30 and returns 0xCF. length must not exceed the array size.
    byte num = 0;
    for (int index = 0; index != length; ++index)
      num += array[index];
    return (byte) ~num;
  }

  /// <summary>Calculates the checksum and copies it to array.</summary>
  /// <param name="array">The array.</param>
  public static void WriteHeaderChecksum(ref byte[] array)
  {
    // Sums bytes from index 4 to the end, complements the 32-bit sum and writes it over bytes 0-3
    // in BitConverter order, which is little-endian on x86 and x64 Windows. A 4-byte array gets
    // 0xFFFFFFFF; shorter arrays are left unchanged.
    uint num = 0;
    if (array.Length < 4)
      return;
    for (int index = 4; index != array.Length; ++index)
      num += array[index];
    byte[] bytes = BitConverter.GetBytes(~num);
    Array.Copy((Array) bytes, (Array) array, 4);
  }

  /// <summary>Calculates the checksum and copies it to array.</summary>
  /// <param name="array">The array.</param>
  public static void WriteTailChecksum(ref byte[] array)
  {
    // Mirror of WriteHeaderChecksum with the checksum at the end: {1, 2, 0, 0, 0, 0} sums the
    // first two bytes to 3 and gets FC FF FF FF written into its last four bytes on a
    // little-endian host.
    uint num = 0;
    if (!(array.Length >= 4))
      return;
    for (int index = 0; index != array.Length - 4; ++index)
      num += array[index];
    byte[] bytes = BitConverter.GetBytes(~num);
    Array.Copy((Array) bytes, 0, (Array) array, array.Length - 4, 4);
  }

  /// <summary>Creates the archive.</summary>
  /// <returns>MemoryStream.</returns>
  public static MemoryStream ZipStream(MemoryStream source)
  {
    MemoryStream memoryStream = new MemoryStream();
    // leaveOpen is true so that disposing the archive below writes the zip directory into
    // memoryStream without closing it, leaving the stream usable by the caller.
    ZipArchive zipArchive = new ZipArchive((Stream) memoryStream, ZipArchiveMode.Create, true);
    BinaryWriter binaryWriter1 = new BinaryWriter(zipArchive.CreateEntry(StringTable.Get(913159962)).Open());
    try
    {
      binaryWriter1.Write(source.ToArray());
      binaryWriter1.Flush();
      binaryWriter1.Close();
    }
    finally
    {
      if (binaryWriter1 != null)
        ((IDisposable) binaryWriter1).Dispose();
    }
    // The archive must be disposed before returning, because only then is the zip central
    // directory written; without it the returned bytes are not a complete archive.
    zipArchive.Dispose();
    return memoryStream;
  }

  /// <summary>Convert a value to 8.24 fixed point format</summary>
  /// <param name="val">The value.</param>
  /// <returns>System.UInt32.</returns>
  public static uint ToFixedPoint(double val)
  {
    // Scales by 2^24 and casts through int so that negative values become two's complement, e.g.
    // 1.5 gives 0x01800000 and -1.0 gives 0xFF000000. Only values from -128 up to just under 128
    // fit the int range.
    return (uint) (int) (val * 16777216.0);
  }

  /// <summary>Convert 8.24 fixed point format to a double</summary>
  /// <param name="val">The value.</param>
  /// <returns>System.Double.</returns>
  public static double FromFixedPoint(uint val)
  {
    double num = 1.0;
    // A set top bit marks a negative value: it is negated in two's complement and scaled by 2^-24,
    // e.g. 0xFF000000 becomes 0x01000000, which yields -1.0. 0x80000000 maps to -128.0.
    if (((uint) val & 2147483648U) != 0U)
    {
      val = uint.MaxValue - (uint) val + 1U;
      num = -1.0;
    }
    return (double) val * 5.9604644775390625E-08 * num;
  }

  /// <summary>
  /// Plain flag, readable and writable from anywhere; WriteBlock sets it and a successful
  /// ConfirmPresetChange clears it.
  /// </summary>
  public static bool GetCommandLock()
  {
    return DeviceLink.commandLock;
  }

  public static void SetCommandLock(bool value)
  {
    DeviceLink.commandLock = value;
  }

  /// <summary>Issues the block write command.</summary>
  /// <param name="preset">The preset.</param>
  /// <param name="buffer">The buffer.</param>
  /// <param name="offset">The offset.</param>
  /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
  public static bool WriteBlock(int preset, byte[] buffer, int offset)
  {
    // The lock is set before any check, so it is already set when preset 0 or a failed
    // UsbDevice.Open causes a return.
    DeviceLink.SetCommandLock(true);
    if (preset == 0)
      return false;
    if (!UsbDevice.Open())
      return false;
    // Frame layout: bytes 1-6 are a fixed header, bytes 7-10 hold the preset and bytes 11-14 the
    // offset, both big-endian, and the payload starts at byte 15.
    byte[] numArray = new byte[65];
    numArray[0] = 0;
    numArray[1] = 165;
    numArray[2] = 162;
    numArray[3] = 46;
    numArray[4] = 100;
    numArray[5] = 46;
    numArray[6] = 105;
    numArray[7] = (byte) ((uint) preset >> 24);
    numArray[8] = (byte) ((uint) preset >> 16);
    numArray[9] = (byte) ((uint) preset >> 8);
    numArray[10] = (byte) preset;
    numArray[11] = (byte) ((uint) offset >> 24);
    numArray[12] = (byte) ((uint) offset >> 16);
    numArray[13] = (byte) ((uint) offset >> 8);
    numArray[14] = (byte) offset;
    // Only 50 payload bytes fit after byte 15; a longer buffer makes Array.Copy throw.
    Array.Copy((Array) buffer, 0, (Array) numArray, 15, buffer.Length);
    return DeviceLink.SendFrame(ref numArray, false);
  }

  /// <summary>Issues the write command</summary>
  /// <param name="preset">The preset.</param>
  /// <param name="value">The value.</param>
  /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
  public static bool WriteFloat(int preset, float value)
  {
    // The 8.24 value is reversed into big-endian order and always written with offset 1, e.g. 0.5
    // gives 0x00800000 and is sent as 00 80 00 00.
    byte[] bytes = BitConverter.GetBytes(DeviceLink.ToFixedPoint((double) value));
    Array.Reverse((Array) bytes);
    return DeviceLink.WriteBlock(preset, bytes, 1);
  }

  /// <summary>Issues the write command</summary>
  /// <param name="preset">The preset.</param>
  /// <param name="value">The value.</param>
  /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
  public static bool WriteDouble(int preset, double value)
  {
    // The value is narrowed to float first, so it keeps only single precision before the
    // fixed-point conversion.
    return DeviceLink.WriteFloat(preset, (float) value);
  }

  /// <summary>Issues the read command</summary>
  /// <param name="address">The address.</param>
  /// <param name="length">The length.</param>
  /// <returns>The bytes read, or <c>null</c> on failure.</returns>
  public static byte[] ReadRegisterBlock(int address, int length)
  {
    // Address and length are sent as 16-bit big-endian values in bytes 3-6; the request array is
    // then replaced by the reply.
    byte[] numArray1 = new byte[65];
    numArray1[0] = 0;
    numArray1[1] = 165;
    numArray1[2] = 176;
    numArray1[3] = (byte) ((uint) address >> 8);
    numArray1[4] = (byte) address;
    numArray1[5] = (byte) (length >> 8);
    numArray1[6] = (byte) length;
    if (!DeviceLink.SendFrame(ref numArray1, false) || !DeviceLink.ReadDeviceBytes(out numArray1, false))
      return (byte[]) null;
    // The result is taken from reply byte 1 onward; Array.Copy throws if length exceeds the reply
    // size minus one.
    byte[] numArray2 = new byte[length];
    Array.Copy((Array) numArray1, 1, (Array) numArray2, 0, length);
    return numArray2;
  }

  /// <summary>Issues the write command</summary>
  /// <param name="address">The address.</param>
  /// <param name="value">The value.</param>
  /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
  public static bool WriteRegister(int address, int value)
  {
    // Only the low 16 bits of address and value are sent, big-endian, e.g. value 0x12345 goes out
    // as 23 45.
    byte[] numArray = new byte[65];
    numArray[0] = 0;
    numArray[1] = 165;
    numArray[2] = 177;
    numArray[3] = (byte) ((uint) address >> 8);
    numArray[4] = (byte) address;
    numArray[5] = (byte) (value >> 8);
    numArray[6] = (byte) value;
    return DeviceLink.SendFrame(ref numArray, false);
  }

  /// <summary>Changes the preset.</summary>
  /// <param name="preset">The preset.</param>
  /// <param name="showMessages">if set to <c>true</c> messages are shown.</param>
  /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
  public static bool ConfirmPresetChange(int preset, bool showMessages)
  {
    // The prompt appears only when the popup is not disabled and showMessages is true. It shows
    // presets 1-based (preset 2 appears as 3), and choosing Cancel returns true without sending
    // anything.
    if (!Settings.Default.Disable_Preset_Popup & showMessages && MessageBox.Show(ResourceStrings2.PresetLoadQuestion(), ResourceStrings2.PresetChange() + string.Format(StringTable.Get(913174857), PresetState.Current + 1) + string.Format(StringTable.Get(913159946), preset + 1), MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
      return true;
    byte[] buffer1 = new byte[65];
    buffer1[0] = 0;
    buffer1[1] = 165;
    buffer1[2] = 5;
    buffer1[3] = (byte) preset;
    // The preset frame is sent with storeUndo set, so an undo step is stored before the send is
    // attempted.
    if (!DeviceLink.SendFrame(ref buffer1, true))
    {
      if (showMessages)
        MessageBox.Show(StringTable.Get(913159972));
      return false;
    }
    // The current preset and the command lock change only after a successful send; a failed send
    // leaves both as they were.
    PresetState.Current = preset;
    Cursor overrideCursor = Mouse.OverrideCursor;
    Mouse.OverrideCursor = Cursors.Wait;
    Mouse.OverrideCursor = overrideCursor;
    DeviceLink.SetCommandLock(false);
    return true;
  }

  /// <param name="state">The state.</param>
  /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
  public static bool SetStorageFlag(bool state)
  {
    // Byte 4 carries the flag as 1 or 0, and an undo step is stored before sending.
    byte[] numArray = new byte[65];
    numArray[0] = 0;
    numArray[1] = 165;
    numArray[2] = 165;
    numArray[3] = 52;
    numArray[4] = state ? (byte) 1 : (byte) 0;
    return DeviceLink.SendFrame(ref numArray, true);
  }

  /// <param name="index">The index.</param>
  /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
  public static bool SetActiveChannel(int index)
  {
    // The attempt is logged before sending and an error is logged on failure. index is truncated
    // to one byte in the frame.
    Logger log = Device.Logger;
    string format = StringTable.Get(913160026);
    string message = string.Format(format, index);
    log.Info(message);
    byte[] numArray = new byte[65];
    numArray[0] = 0;
    numArray[1] = 165;
    numArray[2] = 6;
    numArray[3] = (byte) index;
    bool flag = DeviceLink.SendFrame(ref numArray, false);
    if (!flag)
    {
      Logger logger = Device.Logger;
      string str = StringTable.Get(913160060);
      logger.Error(string.Format(str, index));
    }
    return flag;
  }

  /// <summary>Converts a double value into a big-endian fixed point byte array.</summary>
  /// <param name="val">The value.</param>
  /// <returns>System.Byte[].</returns>
  public static byte[] ToBigEndianFloat(double val)
  {
    // Produces the same bytes WriteFloat would send, including rounding through float, e.g. 2.0
    // gives 02 00 00 00.
    byte[] bytes = BitConverter.GetBytes(DeviceLink.ToFixedPoint((double) (float) val));
    Array.Reverse((Array) bytes);
    return bytes;
  }

  /// <summary>Reads the reply buffer.</summary>
  /// <param name="buffer">The buffer.</param>
  /// <param name="appendData">if set to <c>true</c> [append data].</param>
  /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
  public static bool ReadDeviceBytes(out byte[] buffer, bool appendData)
  {
    buffer = (byte[]) null;
    // On USB the reply comes straight from UsbDevice.Read and appendData has no effect.
    if (Settings.Default.USB_Connect_Type)
      return UsbDevice.Read(out buffer);
    byte[] numArray;
    if (!DeviceConnection.Receive(out numArray) || numArray == null)
      return false;
    // With appendData the network reply is shifted one place behind a zero byte, e.g. {7, 8}
    // becomes {0, 7, 8}; otherwise it is copied unchanged. buffer stays null when Receive fails.
    if (appendData)
    {
      buffer = new byte[numArray.Length + 1];
      buffer[0] = 0;
      Array.Copy((Array) numArray, 0, (Array) buffer, 1, numArray.Length);
    }
    else
    {
      buffer = new byte[numArray.Length];
      Array.Copy((Array) numArray, (Array) buffer, numArray.Length);
    }
    return true;
  }

  /// <summary>Write the buffer.</summary>
  /// <param name="buffer">The buffer.</param>
  /// <param name="storeUndo">if set to <c>true</c> an undo step is stored first.</param>
  /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
  public static bool SendFrame(ref byte[] buffer, bool storeUndo)
  {
    // The undo step is stored before the connection check and is kept at a minimum depth of 2
    // levels.
    if (storeUndo && !Settings.Default.Disable_Undo)
      FirmwarePanel.StoreUndoStep(FirmwarePanel.Undo_Levels > 2 ? FirmwarePanel.Undo_Levels : 2);
    if (!DeviceLink.IsConnected())
      return false;
    bool flag;
    // The transport is chosen from the saved settings, USB first; with neither set, the frame is
    // not sent. The network path needs at least 3 bytes, because buffer[2] is passed along.
    if (Settings.Default.USB_Connect_Type)
      flag = UsbDevice.Write(ref buffer);
    else if (Settings.Default.WiFi_Connect_Type)
      flag = DeviceConnection.SendEncoded(ref buffer, (int) buffer[2]);
    else
      return false;
    return flag;
  }

  /// <summary>Closes the device connection.</summary>
  public static void CloseConnection()
  {
    // Only one transport is closed: the USB device when USB is selected, otherwise the network
    // connection.
    if (Settings.Default.USB_Connect_Type)
    {
      UsbDevice.Disconnect();
      return;
    }
    DeviceConnection.Disconnect();
  }

  /// <returns>The counter value, or 0 on failure.</returns>
  public static uint ReadCounter()
  {
    // Four-byte query; a failure at either step returns 0, which a caller cannot tell apart from a
    // counter that is really zero.
    byte[] numArray1 = new byte[4]
    {
      (byte) 0,
      (byte) 165,
      (byte) 165,
      (byte) 39
    };
    if (!DeviceLink.SendFrame(ref numArray1, false))
      return 0;
    byte[] numArray2;
    if (!DeviceLink.ReadDeviceBytes(out numArray2, false))
      return 0;
    // Reply bytes 1-4 are read little-endian, e.g. 01 02 00 00 gives 513.
    int num1 = 0;
    for (int index = 0; index != 4; ++index)
      num1 += (int) numArray2[index + 1] << 8 * index;
    return (uint) num1;
  }

  /// <summary>Converts ASCII buffer into a readable string.</summary>
  /// <param name="buffer">The buffer.</param>
  /// <param name="offset">The offset.</param>
  /// <returns>System.String.</returns>
  public static string ReadAsciiString(ref byte[] buffer, int offset)
  {
    // Counts bytes from offset up to the first zero byte and decodes them with the system default
    // code page, e.g. {0, 'A', 'B', 0} at offset 1 gives "AB". The text must end in a zero byte
    // inside the buffer, or the index runs past the end and throws.
    int num1 = offset;
    int num2 = 0;
    for (int index = 0; index != buffer.Length; ++index)
    {
      if ((int) buffer[num1++] == 0)
        break;
      ++num2;
    }
    return Encoding.Default.GetString(buffer, offset, num2);
  }

  /// <summary>Reads the serial numbers.</summary>
  /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
  public static bool ReadSerialNumbers()
  {
    try
    {
      // Three-byte query; the reply is read with appendData set, so the serial text starts at byte
      // 1 on the network path.
      byte[] numArray1 = new byte[3]{ (byte) 0, (byte) 165, (byte) 95 };
      if (!DeviceLink.SendFrame(ref numArray1, false))
        return false;
      DeviceLink.ReadDeviceBytes(out numArray1, true);
      if (numArray1 == null)
        return false;
      // The zero-terminated text at byte 1 becomes K2_Serial_Number, and later checks match model
      // markers against it.
      string str1 = DeviceLink.ReadAsciiString(ref numArray1, 1);
      DeviceLink.Context.FirmwarePanel.K2_Serial_Number = str1;
      DeviceLink.Context.FirmwarePanel.RaisePropertyChanged(StringTable.Get(913160091));
      // Bytes 33-48 are formatted one by one and appended to a prefix string to build
      // Atmel_Serial_Number.
      int num1 = 33;
      str1 = StringTable.Get(913161572);
      for (int index = 0; index != 16; ++index)
        str1 += string.Format(StringTable.Get(913160114), numArray1[num1++]);
      // Bytes 49-52 form a 32-bit value in machine order. Bits 0-7 are the product code, 8-11 the
      // revision, 12-15 wafer X, 16-21 wafer Y and 23-27 the year code; bit 22 is skipped by the
      // extra shift. E.g. 0x0B153A07 gives product 7, revision 10, wafer X 3, wafer Y 21 and year
      // 22.
      long serial = (long) BitConverter.ToInt32(numArray1, 49);
      DeviceLink.serialValue = serial;
      DeviceLink.serialProductCode = serial & (long) byte.MaxValue;
      long rest1 = serial >> 8;
      DeviceLink.serialRevisionCode = rest1 & 15L;
      long rest2 = rest1 >> 4;
      DeviceLink.serialWaferX = rest2 & 15L;
      long rest3 = rest2 >> 4;
      DeviceLink.serialWaferY = rest3 & 63L;
      DeviceLink.serialYearCode = rest3 >> 6 >> 1 & 31L;
      DeviceLink.Context.FirmwarePanel.Atmel_Serial_Number = str1;
      DeviceLink.Context.FirmwarePanel.RaisePropertyChanged(StringTable.Get(913160103));
      // The serial text is lower-cased and three substrings are removed before matching, so the
      // marker checks ignore case and those substrings.
      string str3 = DeviceLink.Context.FirmwarePanel.K2_Serial_Number.ToLower();
      string str4 = str3.Replace(StringTable.Get(913176537), string.Empty);
      string str5 = str4.Replace(StringTable.Get(913160157), string.Empty);
      string str6 = str5.Replace(StringTable.Get(913173347), string.Empty);
      // The flag is reset first so that a model from an earlier read does not carry over. The
      // first matching marker wins, any match turns preset support off, and only the second also
      // sets Model to 6.
      DeviceLink.SupportsPreset = true;
      if (str6.Contains(StringTable.Get(913160133)))
      {
        DeviceLink.SupportsPreset = false;
      }
      else if (str6.Contains(StringTable.Get(913160137)))
      {
        DeviceLink.Context.FactoryOptions.Model = 6;
        DeviceLink.SupportsPreset = false;
      }
      else if (str6.Contains(StringTable.Get(913160186)))
      {
        DeviceLink.SupportsPreset = false;
      }
      else if (str6.Contains(StringTable.Get(913160173)))
      {
        DeviceLink.SupportsPreset = false;
      }
      else if (str6.Contains(StringTable.Get(913159708)))
        DeviceLink.SupportsPreset = false;
      // Runs for every model, so the panel always reflects FactoryOptions.Model whether or not it
      // was changed above.
      DeviceLink.Context.FirmwarePanel.Factory_Model_Selection = (FactoryModel.Model) DeviceLink.Context.FactoryOptions.Model;
    }
    catch (Exception)
    {
      // Any exception, including a reply too short for the indexes above, returns false and skips
      // the two closing property notifications.
      return false;
    }
    DeviceLink.Context.FirmwarePanel.RaisePropertyChanged(StringTable.Get(913159695));
    DeviceLink.Context.FirmwarePanel.RaisePropertyChanged(StringTable.Get(913159737));
    return true;
  }

  public static string Revision
  {
    get
    {
      // Maps the revision code to a letter starting at 'A': 0 gives "A", 2 gives "C", and the
      // 4-bit range 0-15 reaches "P".
      return Encoding.UTF8.GetString(new byte[1]
      {
        (byte) (65U + DeviceLink.serialRevisionCode)
      });
    }
  }

  /// <param name="val">The value.</param>
  /// <returns><c>true</c> if the value is near zero; otherwise, <c>false</c>.</returns>
  public static bool IsNearZero(double val)
  {
    // Open interval: exactly 0.01 or -0.01 is not near zero.
    return val < 0.01 && val > -0.01;
  }

  /// <summary>Buffers the write preset info.</summary>
  /// <param name="revision">The revision.</param>
  /// <param name="serialNumber">The serial number.</param>
  /// <param name="notes">The notes.</param>
  /// <param name="filterStateCRC">The filter state CRC.</param>
  /// <param name="runTime">The run time.</param>
  /// <returns>System.Byte[].</returns>
  public static byte[] BuildInfoRecord(
    string revision,
    string serialNumber,
    string notes,
    int filterStateCRC,
    ushort runTime)
  {
    // Fixed 192-byte record, zero-filled: revision at 0, serial at 48, notes at 96, CRC as decimal
    // text at 144 and run time as decimal text at 168. Each string is cut to 48 bytes, which can
    // split a multi-byte UTF-8 character. Decimal int text is at most 11 bytes, so the CRC does
    // not reach byte 168.
    byte[] buffer = new byte[192];
    byte[] bytes1 = Encoding.UTF8.GetBytes(revision);
    Array.Copy((Array) bytes1, 0, (Array) buffer, 0, Math.Min(bytes1.Length, 48));
    byte[] bytes2 = Encoding.UTF8.GetBytes(serialNumber);
    Array.Copy((Array) bytes2, 0, (Array) buffer, 48, Math.Min(bytes2.Length, 48));
    byte[] bytes3 = Encoding.UTF8.GetBytes(notes);
    Array.Copy((Array) bytes3, 0, (Array) buffer, 96, Math.Min(bytes3.Length, 48));
    byte[] bytes4 = Encoding.UTF8.GetBytes(filterStateCRC.ToString());
    Array.Copy((Array) bytes4, 0, (Array) buffer, 144, Math.Min(bytes4.Length, 48));
    byte[] bytes5 = Encoding.UTF8.GetBytes(((int) runTime).ToString());
    Array.Copy((Array) bytes5, 0, (Array) buffer, 168, Math.Min(bytes5.Length, 48));
    return buffer;
  }

  /// <summary>Buffers the read preset info.</summary>
  /// <param name="buffer">The buffer.</param>
  /// <param name="revision">The revision.</param>
  /// <param name="serialNumber">The serial number.</param>
  /// <param name="notes">The notes.</param>
  /// <param name="filterStateCRC">The filter state CRC.</param>
  /// <param name="summary">The summary text.</param>
  public static void ParseInfoRecord(
    ref byte[] buffer,
    out string revision,
    out string serialNumber,
    out string notes,
    out string filterStateCRC,
    out string summary)
  {
    // Fields are decoded as ASCII, so bytes above 127 turn into '?', and trailing zero characters
    // are trimmed. The buffer needs at least 156 bytes; the run time field is not read here.
    revision = Encoding.ASCII.GetString(buffer, 0, 48);
    revision = revision.TrimEnd(new char[1]);
    serialNumber = Encoding.ASCII.GetString(buffer, 48, 48);
    serialNumber = serialNumber.TrimEnd(new char[1]);
    notes = Encoding.ASCII.GetString(buffer, 96, 48);
    notes = notes.TrimEnd(new char[1]);
    // Only the first 12 bytes of the CRC field are read, and every occurrence of a StringTable
    // string is removed from it.
    filterStateCRC = Encoding.ASCII.GetString(buffer, 144, 12);
    filterStateCRC = filterStateCRC.Replace(StringTable.Get(913159769), string.Empty);
    summary = StringTable.Get(913159745) + revision + StringTable.Get(913173191) + notes + StringTable.Get(913159794) + filterStateCRC;
  }

  /// <summary>Provides the saved preset info.</summary>
  /// <param name="buffer">The buffer.</param>
  /// <param name="revision">The revision.</param>
  /// <param name="serialNumber">The serial number.</param>
  /// <param name="notes">The notes.</param>
  /// <param name="filterStateCRC">The filter state CRC.</param>
  /// <param name="runTime">The run time.</param>
  public static void ParseInfoRecordNumeric(
    ref byte[] buffer,
    out string revision,
    out string serialNumber,
    out string notes,
    out int filterStateCRC,
    out int runTime)
  {
    // Same layout as ParseInfoRecord, but the CRC and run time are parsed to int; the buffer needs
    // all 192 bytes.
    revision = Encoding.ASCII.GetString(buffer, 0, 48);
    revision = revision.TrimEnd(new char[1]);
    serialNumber = Encoding.ASCII.GetString(buffer, 48, 48);
    serialNumber = serialNumber.TrimEnd(new char[1]);
    notes = Encoding.ASCII.GetString(buffer, 96, 48);
    notes = notes.TrimEnd(new char[1]);
    // After the StringTable string is removed, text that still fails int.TryParse leaves the out
    // value at 0.
    int.TryParse(Encoding.ASCII.GetString(buffer, 144, 12).Replace(StringTable.Get(913159769), string.Empty), out filterStateCRC);
    int.TryParse(Encoding.ASCII.GetString(buffer, 168, 24).Replace(StringTable.Get(913159769), string.Empty), out runTime);
  }

  /// <returns>System.Boolean.</returns>
  public static bool EnsureInitialized()
  {
    // Once initialized is set the frame is skipped; otherwise the frame is sent on every call and
    // its result returned.
    if (DeviceLink.initialized)
      return true;
    byte[] numArray = new byte[65];
    numArray[0] = 0;
    numArray[1] = 165;
    numArray[2] = 161;
    return DeviceLink.SendFrame(ref numArray, false);
  }

  /// <summary>Finds the newest file for the given model.</summary>
  /// <param name="prefix">The file name prefix.</param>
  /// <param name="model">The model.</param>
  /// <param name="version">The version found.</param>
  /// <param name="fileName">The file found.</param>
  /// <param name="fromAppFolder">if set to <c>true</c> the application folder is searched.</param>
  public static void FindLatestFile(string prefix, int model, out int version, out string fileName, bool fromAppFolder)
  {
    // Searches the Documents subfolder or the folder of the executing assembly. version -1 and
    // fileName null mean that nothing matched.
    string path;
    if (!fromAppFolder)
      path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), LocalizedResources.DefaultFolderName());
    else
      path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
    version = -1;
    fileName = (string) null;
    if (!Directory.Exists(path))
      return;
    FileInfo[] files = new DirectoryInfo(path).GetFiles(prefix.ToLower() + StringTable.Get(913172105));
    int best = -1;
    int bestIndex = 0;
    int index = 0;
    if (files.Length == 0)
      return;
    foreach (FileInfo fileInfo in files)
    {
      // The number is taken after the first separator and the last four characters are dropped. If
      // the separator is absent, IndexOf gives -1, so the whole name is used.
      string str = fileInfo.Name.TrimStart(Array.Empty<char>()).Substring(fileInfo.Name.IndexOf(StringTable.Get(913160157), StringComparison.Ordinal) + 1);
      string input = str.Substring(0, str.Length - 4);
      int result;
      // A file counts only if its number divided by 100 equals model, e.g. model 3 accepts 312 but
      // not 415, and the highest number wins.
      if (int.TryParse(input, out result) && result > best && model == result / 100)
      {
        bestIndex = index;
        best = result;
      }
      ++index;
    }
    if (best == -1)
      return;
    fileName = files[bestIndex].FullName;
    version = best;
  }

  /// <summary>Determines whether the device is connected.</summary>
  public static bool IsConnected()
  {
    // On USB the device counts as connected when a port exists and its HID stream is open;
    // otherwise the network connection decides.
    if (DeviceLink.Context.USB_Connect_Type)
    {
      if (DeviceLink.Context.UsbPort == null)
        return false;
      return DeviceLink.Context.UsbPort.Hid_Stream != null;
    }
    return DeviceConnection.IsConnected();
  }

  public static bool IsFirmwareProtected()
  {
    // The Communications setting overrides the flag: when it disables protection, false is
    // returned whatever SetFirmwareOverride stored.
    if (DeviceLink.Context.Communications.Disable_Firmware_Protection)
      return false;
    return DeviceLink.firmwareProtection;
  }

  public static void SetFirmwareOverride(bool state)
  {
    // Stores the value that IsFirmwareProtected reports; true means protected unless the
    // Communications setting disables it.
    DeviceLink.firmwareProtection = state;
  }

  public static string GetLastFilePath()
  {
    return Path.Combine(Settings.Default.LastFolder, Settings.Default.LastFile);
  }

  public static string GetDataFolder()
  {
    // Uses the same Documents subfolder as GetAppFolder plus one more level, and creates it if
    // missing, so the returned path exists.
    string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
    path = Path.Combine(path, LocalizedResources.DefaultFolderName());
    path = Path.Combine(path, StringTable.Get(913159781));
    if (!Directory.Exists(path))
      Directory.CreateDirectory(path);
    return path;
  }

  public static string GetAppFolder()
  {
    // Unlike GetDataFolder, the folder is not created here.
    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), LocalizedResources.DefaultFolderName());
  }

  public static void SetDebugMode(bool state)
  {
    // Byte 4 carries the flag as 1 or 0, and an undo step is stored before sending.
    byte[] numArray = new byte[65];
    numArray[0] = 0;
    numArray[1] = 165;
    numArray[2] = 165;
    numArray[3] = 23;
    numArray[4] = state ? (byte) 1 : (byte) 0;
    DeviceLink.SendFrame(ref numArray, true);
  }

  /// <summary>Determines whether this instance can connect.</summary>
  /// <returns>
  /// <c>true</c> if this instance can connect; otherwise, <c>false</c>.
  /// </returns>
  public static bool TryDetectDevice()
  {
    int connectionDescription;
    // Asks wininet whether the system has a network connection and caches the answer in
    // networkAvailable; the connection description flags are discarded. The device itself is not
    // queried.
    DeviceLink.networkAvailable = DeviceLink.InternetGetConnectedState(out connectionDescription, 0);
    return DeviceLink.networkAvailable;
  }

  /// <summary>Resets the device.</summary>
  public static void ResetDevice(bool state)
  {
    // The frame is sent, the connection closed and IsRunning cleared whether or not the send
    // succeeded.
    byte[] numArray = new byte[65];
    numArray[0] = 0;
    numArray[1] = 165;
    numArray[2] = 165;
    numArray[3] = 5;
    DeviceLink.SendFrame(ref numArray, false);
    DeviceLink.CloseConnection();
    DeviceLink.IsRunning = false;
    // Blocks the calling thread for four seconds, which freezes the window if called on the UI
    // thread.
    Thread.Sleep(4000);
  }

  public static void SubscribeFirmwareText()
  {
    // Appends text to the firmware viewer, then writes a frame directly with UsbDevice.Write,
    // bypassing SendFrame's connection check and undo, with Processing_Sequence switched off
    // around the write.
    DeviceLink.Context.FirmwarePanel.Firmware_TextViewer += StringTable.Get(913159829);
    Device.Processing_Sequence(false);
    byte[] numArray = new byte[65];
    numArray[0] = 0;
    numArray[1] = 165;
    numArray[2] = 132;
    UsbDevice.Write(ref numArray);
    Device.Processing_Sequence(true);
  }

  /// <summary>Keeps a point inside the screen bounds.</summary>
  /// <param name="point">The point.</param>
  /// <returns>Point.</returns>
  public static Point ClampToScreens(Point point)
  {
    // Builds the union of all screen bounds, starting from inverted extremes so that the first
    // screen sets every edge.
    int num1 = int.MinValue;
    int num2 = int.MaxValue;
    int num3 = int.MaxValue;
    int num4 = int.MinValue;
    double x = point.X;
    double num5 = point.Y;
    foreach (System.Windows.Forms.Screen allScreen in System.Windows.Forms.Screen.AllScreens)
    {
      num1 = allScreen.Bounds.Bottom <= num1 ? num1 : allScreen.Bounds.Bottom;
      num2 = allScreen.Bounds.Top >= num2 ? num2 : allScreen.Bounds.Top;
      num3 = allScreen.Bounds.Left >= num3 ? num3 : allScreen.Bounds.Left;
      num4 = allScreen.Bounds.Right <= num4 ? num4 : allScreen.Bounds.Right;
    }
    // Out-of-range coordinates are reset rather than moved to the edge: with screens covering
    // 0-1920 by 0-1080, (2500, 500) becomes (100, 500). Values exactly on an edge are kept.
    x = x > (double) num4 ? 100.0 : x;
    x = x < (double) num3 ? 100.0 : x;
    num5 = num5 > (double) num1 ? 50.0 : num5;
    num5 = num5 < (double) num2 ? 50.0 : num5;
    return new Point(x, num5);
  }

  /// <summary>Returns meter color for a certain dbfs value.</summary>
  /// <param name="val">The value.</param>
  /// <returns>Color.</returns>
  public static Color GetMeterColor(double val)
  {
    // The levels are tested from highest to lowest, and each band returns the color one level
    // below its threshold name. E.g. with Meter_Level_4 at -3, a value of -1 gets
    // Meter_Level_3_Color. The bands are ordered only if Level_4 > Level_3 > Level_2.
    if (val > DeviceLink.Context.ColorPalette.Meter_Level_4)
      return DeviceLink.Context.ColorPalette.Meter_Level_3_Color;
    if (val > DeviceLink.Context.ColorPalette.Meter_Level_3)
      return DeviceLink.Context.ColorPalette.Meter_Level_2_Color;
    if (val > DeviceLink.Context.ColorPalette.Meter_Level_2)
      return DeviceLink.Context.ColorPalette.Meter_Level_1_Color;
    // Values at or below -55 fall outside every band and get black.
    return val > -55.0 ? DeviceLink.Context.ColorPalette.Meter_Level_0_Color : Colors.Black;
  }

  public static bool ThrottleDebugEvent()
  {
    // Without a debugger every call returns true. With one attached, calls alternate between an
    // armed call that records the time and returns true and a second call that re-arms.
    if (!Debugger.IsAttached)
      return true;
    if (DeviceLink.throttleArmed)
    {
      DeviceLink.throttleTime = DateTime.Now;
      DeviceLink.throttleArmed = false;
      return true;
    }
    // Returns whether any time passed since the armed call; DateTime.Now advances in coarse steps,
    // so two quick calls can measure 0 ms and return false.
    DeviceLink.throttleArmed = true;
    return (DateTime.Now - DeviceLink.throttleTime).TotalMilliseconds > 0.0;
  }
}
