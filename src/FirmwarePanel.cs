using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Device information (firmware text, serial numbers, firmware version, model, lock) and the undo/redo of the
/// settings: each undo step is the running configuration as it stood after a change was sent.
/// </summary>
public sealed class FirmwarePanel : ObservableBase
{
    private static readonly List<string> undoSteps = new List<string>();
    private static readonly List<string> redoSteps = new List<string>();

    /// <summary>Most undo steps kept.</summary>
    public static int Undo_Levels = 20;

    /// <summary>False while a file is being opened: the panel is not refreshed then.</summary>
    public static bool Update_Enabled = true;

    private readonly Device device;
    private string firmwareText = string.Empty;
    private string k2SerialNumber = string.Empty;
    private string atmelSerialNumber = string.Empty;
    private int firmwareVersion;
    private FactoryModel.Model factoryModel;
    private bool locked = true;

    public FirmwarePanel(Device owner)
    {
        device = owner;
    }

    /// <summary>Stores the running configuration as an undo step, keeping at most <paramref name="depth"/> steps.</summary>
    public static void StoreUndoStep(int depth)
    {
        if (DeviceLink.Context == null)
            return;
        string step = DeviceLink.Context.Get_Running_Config_Active_For_Save();
        if (undoSteps.Count != 0 && undoSteps[undoSteps.Count - 1] == step)
            return;
        undoSteps.Add(step);
        redoSteps.Clear();
        while (undoSteps.Count > depth)
            undoSteps.RemoveAt(0);
    }

    /// <summary>Drops the undo and redo steps.</summary>
    public static void ClearUndo()
    {
        undoSteps.Clear();
        redoSteps.Clear();
    }

    /// <summary>Shows a page (tab) of the main window.</summary>
    public static void Select_Page(int page)
    {
        DeviceLink.Context.Last_Top_Tabitem = page;
    }

    /// <summary>Undo: goes back to the step before the current one.</summary>
    public void Undo()
    {
        if (undoSteps.Count < 2)
            return;
        redoSteps.Add(undoSteps[undoSteps.Count - 1]);
        undoSteps.RemoveAt(undoSteps.Count - 1);
        device.ApplyConfig(undoSteps[undoSteps.Count - 1]);
    }

    /// <summary>Redo: goes forward to the step last undone.</summary>
    public void Redo()
    {
        if (redoSteps.Count == 0)
            return;
        string step = redoSteps[redoSteps.Count - 1];
        redoSteps.RemoveAt(redoSteps.Count - 1);
        undoSteps.Add(step);
        device.ApplyConfig(step);
    }

    public string Firmware_TextViewer
    {
        get { return firmwareText; }
        set { SetField(ref firmwareText, value, nameof(Firmware_TextViewer)); }
    }

    public string K2_Serial_Number
    {
        get { return k2SerialNumber; }
        set { SetField(ref k2SerialNumber, value ?? string.Empty, nameof(K2_Serial_Number)); }
    }

    public string Atmel_Serial_Number
    {
        get { return atmelSerialNumber; }
        set { SetField(ref atmelSerialNumber, value ?? string.Empty, nameof(Atmel_Serial_Number)); }
    }

    public int Firmware_Version
    {
        get { return firmwareVersion; }
        set { SetField(ref firmwareVersion, value, nameof(Firmware_Version)); }
    }

    public FactoryModel.Model Factory_Model_Selection
    {
        get { return factoryModel; }
        set { SetField(ref factoryModel, value, nameof(Factory_Model_Selection)); }
    }

    public bool Is_Locked
    {
        get { return locked; }
    }

    /// <summary>The device description attached to a support request.</summary>
    public string Attachment
    {
        get
        {
            return "Serial: " + K2_Serial_Number + Utils.CR + Utils.LF
                + "MCU: " + Atmel_Serial_Number + Utils.CR + Utils.LF
                + "Model: " + Factory_Model_Selection + " Rev " + DeviceLink.Revision + Utils.CR + Utils.LF
                + "Firmware: " + Firmware_Version + Utils.CR + Utils.LF
                + "Software: " + Assembly.GetExecutingAssembly().GetName().Version + Utils.CR + Utils.LF;
        }
    }

    public void SetLocked(bool value)
    {
        locked = value;
        RaisePropertyChanged(nameof(Is_Locked));
    }

    /// <summary>Reads the feature header of the connected device and shows its information again.</summary>
    public void RefreshInfo()
    {
        if (!Update_Enabled)
            return;
        if (DeviceLink.IsConnected())
            DeviceLink.SetIndicator(true);
        RaisePropertyChanged(string.Empty);
    }

    public void Clear_K2_Serial_Number()
    {
        K2_Serial_Number = string.Empty;
        Atmel_Serial_Number = string.Empty;
    }

    /// <summary>Reads the serial numbers from the device again (after a file replaced what was shown).</summary>
    public void Update_K2_Serial_Number(bool fromDevice)
    {
        if (fromDevice && DeviceLink.IsConnected())
            DeviceLink.ReadSerialNumbers();
        RaisePropertyChanged(nameof(K2_Serial_Number));
        RaisePropertyChanged(nameof(Atmel_Serial_Number));
    }
}
