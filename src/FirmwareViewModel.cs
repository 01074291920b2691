/*
 * View model exposing three commands bound to one device: a reconnect, a device reset, and a
 * refill of the device's text log. The constructor wires Button_Jump_Start to SetLoggingEnabled
 * and Button_Stop_Start_USB to JumpToStart.
 */
using System.Windows.Input;
using Apex.MVVM;
using K2.Properties;

public sealed class FirmwareViewModel : ObservableBase
{
	private readonly ICommand openFirmwareFileCommand;

	private readonly ICommand jumpStartCommand;

	private readonly ICommand stopStartUsbCommand;

	private Device device;

	public ICommand Button_Open_Firmware_File => openFirmwareFileCommand;

	public ICommand Button_Jump_Start => jumpStartCommand;

	public ICommand Button_Stop_Start_USB => stopStartUsbCommand;

	public FirmwareViewModel(Device owner)
	{
		device = owner;
		openFirmwareFileCommand = new Command(OpenFirmwareFile);
		jumpStartCommand = new Command(SetLoggingEnabled);
		stopStartUsbCommand = new Command(JumpToStart);
	}

	public void JumpToStart(object o)
	{
		if (Settings.Default.USB_Connect_Type)
		{
			UsbDevice.Disconnect();
		}
		// Waits two seconds after the optional disconnect, then sets connect state 10 and runs the
		// connect timer handler once immediately with null arguments.
		System.Threading.Thread.Sleep(2000);
		Device.ConnectState = 10;
		device.OnConnectTimer(null, null);
	}

	private void OpenFirmwareFile(object o)
	{
		Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
		openFileDialog.Filter = StringTable.Get(913163435);
		// Clears the log text, then appends 1000 entries, each a fixed string followed by the
		// counter 0 through 999. The flag and the change notification after the loop tell the view
		// to refresh.
		device.TextViewer = string.Empty;
		for (int i = 0; i != 1000; i++)
		{
			Device obj = device;
			obj.TextViewer = obj.TextViewer + StringTable.Get(913163492) + i;
		}
		device.IsLogsChangedPropertyInViewModel = true;
		RaisePropertyChanged(StringTable.Get(913163030));
	}

	public void SetLoggingEnabled(object o)
	{
		DeviceLink.ResetDevice(true);
	}
}
