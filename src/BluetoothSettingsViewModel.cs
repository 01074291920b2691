/*
 * Sends settings to a connected device through DeviceLink as fixed 65-byte frames and reports each
 * outcome through Status and Status_Foreground for the bound view. Every frame starts with a zero
 * byte. Command frames then carry 0xa5 and a command byte, while the text-file upload follows its
 * header frame with raw data frames. The Bluetooth name lives in application settings, and
 * assigning TextBoxBluetoothName both stores the name and sends it at once.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Apex.MVVM;
using HidSharp;
using CALRELIO.Properties;
using Microsoft.Win32;

// ReSharper disable InconsistentNaming


public sealed class BluetoothSettingsViewModel : ObservableBase
{
    public BluetoothSettingsViewModel()
    {
        Load_BT_Settings = new Command(Load_Text_Click);
        BT_Update = new Command(BT_Transfer_Click);

        // With no device linked at construction, the status starts with a notice; otherwise it
        // stays null until a command runs.
        if (!DeviceLink.IsConnected())
            Status = "Aplex not found";
    }

    public Command Load_BT_Settings { get; }

    public Command BT_Update { get; }

    public string Status
    {
        get => _status;
        set => SetField(ref _status, value, nameof(Status));
    }

    public Brush Status_Foreground
    {
        get => _fg;
        set => SetField(ref _fg, value, nameof(Status_Foreground));
    }

    public string Name_ToolTip => ResourceStrings2.NameToolTip();

    public string Upload_ToolTip => ResourceStrings2.UploadToolTip();

    public string Discovery_ToolTip => ResourceStrings2.DiscoveryToolTip();

    public string Transfer_ToolTip => ResourceStrings2.TransferToolTip();


    private string _status;
    private Brush _fg;

    //**********                         Bluetooth                         **********
    private void BT_Transfer_Click()
    {
        // Only the first three bytes are set; the rest of the 65-byte frame stays zero.
        var dataBuffer = new byte[0x41];
        int Count = 0;
        dataBuffer[Count++] = 0x00;
        dataBuffer[Count++] = 0xa5;
        dataBuffer[Count++] = 0xc3;
        if (!DeviceLink.SendFrame(ref dataBuffer, false))
        {
            Status = "Upload failed";
            Status_Foreground = Brushes.Red;
            return;
        }

        Status = "Upload OK";
        Status_Foreground = Brushes.LawnGreen;
    }

    /// <summary>
    /// Uploads a text file as a length-prefixed byte stream: a header frame announces the total
    /// size, then the data follows in 64-byte slices, each placed at offset 1 of a frame whose
    /// first byte is zero. A failed send stops the upload, resets the cursor and leaves the
    /// remembered file name unchanged.
    /// </summary>
    private void Load_Text_Click()
    {
        if (!DeviceLink.IsConnected())
        {
            MessageBox.Show(ResourceStrings2.NoAmplifierConnected());
            return;
        }

        var fileDialog = new OpenFileDialog
        {
            Filter =
                "tab seperated Text file (*.txt)|*.TXT|ANY (*.*)|*.*",
            Title = ResourceStrings2.OpenBluetoothSettingsTitle(),
            FileName = Settings.Default.Last_BT_Settings_File
        };
        if (fileDialog.ShowDialog() == false) return;

        using (var oFile = System.IO.File.OpenText(fileDialog.FileName))
        {
            Mouse.OverrideCursor = Cursors.Wait;
            var sL = oFile.ReadToEnd();
            var ioLen = System.Text.Encoding.ASCII.GetBytes(sL);
            oFile.Close();

            // The count includes the 4-byte prefix itself: a 100-byte file gives 104, so loopMax
            // is 1 full 64-byte frame and remLoop is 40 bytes for a final frame.
            var Lentgh = ioLen.Length + 4;

            uint iWLen64 = 64;
            var iWLen = iWLen64;
            var loopMax = (int)(Lentgh / iWLen);
            var remLoop = Lentgh % iWLen;

            var sLen_64 = new byte[ioLen.Length + 4];

            // The prefix is written with BitConverter, so its byte order is that of the machine.
            Array.Copy(BitConverter.GetBytes(Lentgh), 0, sLen_64, 0, 4);
            Array.Copy(ioLen, 0, sLen_64, 4, ioLen.Length);


            var dataBuffer = new byte[0x41];
            var Count = 0;
            dataBuffer[Count++] = 0x00;
            dataBuffer[Count++] = 0xa5;
            dataBuffer[Count++] = 0xc2;
            // The header frame carries 0xc2 and the same total length in bytes 3 to 6.
            Array.Copy(BitConverter.GetBytes(sLen_64.Length), 0, dataBuffer, 3, 4);

            if (!DeviceLink.SendFrame(ref dataBuffer, false))
            {
                Status = "Error with load text file";
                Status_Foreground = Brushes.Red;
                Mouse.OverrideCursor = null;
                return;
            }

            // Byte 0 stays zero for every data frame, and bytes 1 to 64 take the next slice, which
            // also overwrites the header bytes.
            dataBuffer[0] = 0x00;
            int Loop;
            for (Loop = 0; Loop != loopMax; Loop++)
            {
                Array.Copy(sLen_64, Loop * iWLen, dataBuffer, 1, iWLen);
                if (!DeviceLink.SendFrame(ref dataBuffer, false))
                {
                    Status = "Error with load text file";
                    Status_Foreground = Brushes.Red;
                    Mouse.OverrideCursor = null;
                    return;
                }
            }

            if (remLoop != 0)
            {
                
                // The last partial slice replaces only the first remLoop data bytes; the bytes
                // after it keep what the previous frame held.
                Array.Copy(sLen_64, Loop * iWLen, dataBuffer, 1, remLoop);
                if (!DeviceLink.SendFrame(ref dataBuffer, false))
                {
                    Status = "Error with load text file";
                    Status_Foreground = Brushes.Red;
                    Mouse.OverrideCursor = null;
                    return;
                }
            }

            Status = "Load Emu text file OK";
            Status_Foreground = Brushes.LawnGreen;
        }

        // Reached only after every frame has been sent, so the dialog reopens on this file next
        // time.
        Settings.Default.Last_BT_Settings_File = fileDialog.FileName;
        Mouse.OverrideCursor = null;
    }

    /// <summary>
    /// Assigning the property runs its setter, which sends the stored name to the device again.
    /// </summary>
    private void Button_Serial_Click()
    {
        TextBoxBluetoothName = Settings.Default.Bluetooth_Name;
    }

    public string TextBoxBluetoothName
    {
        get => Settings.Default.Bluetooth_Name;
        set
        {
            // The tooltip sentence is removed wherever it appears in the value before the value is
            // stored.
            value = value.Replace("The hostname to assign to the Bluetooth device.", string.Empty);
            Settings.Default.Bluetooth_Name = value;
            RaisePropertyChanged(nameof(TextBoxBluetoothName));

            var dataBuffer = new byte[0x41];
            dataBuffer[0] = 0x00;
            dataBuffer[1] = 0xa5;
            dataBuffer[2] = 0x58;

            var bit = System.Text.Encoding.ASCII.GetBytes(value);
            // This check runs after the value is already stored and announced, so a name over 60
            // bytes stays in settings but is not sent.
            if (bit.Length > 60)
            {
                MessageBox.Show("String contains more than 60 bytes", ResourceStrings2.Error());
                return;
            }

            Array.Copy(bit, 0, dataBuffer, 3, bit.Length);
            // Up to five zero bytes follow the name, clipped to the frame end: a 60-byte name
            // fills bytes 3 to 62, which leaves room for only 2.
            var bit0 = System.Text.Encoding.ASCII.GetBytes("\0\0\0\0\0");
            Array.Copy(bit0, 0, dataBuffer, 3 + bit.Length, Math.Min(bit0.Length, dataBuffer.Length - 3 - bit.Length));

            if (DeviceLink.SendFrame(ref dataBuffer, false))
            {
                Status = "OK, to save BT name pls reset device or re-plug power";
                Status_Foreground = Brushes.LawnGreen;
            }
            else
            {
                Status = "Fail to send BT name";
                Status_Foreground = Brushes.Red;
            }
        }
    }
}
