/// <summary>Texts of the configuration files and of the file dialogs.</summary>
public static class Utils
{
    public const string CR = "\r";
    public const string LF = "\n";
    public const string Semicolon = ";";
    public const string Space = " ";
    public const string DeviceID = "K2_Device";
    public const string K2ConfigID = "Config_Format";
    public const string Global_File_Indicator = "_Global";
    public const string Factory_Default_File_Name = "Factory_Default.cfg";

    public static string Get_Save_Failure() => "Save failed";
    /// <summary>
    /// Each pair of parts, a label and a pattern joined by |, is one choice in a file dialog's type
    /// list.
    /// </summary>
    public static string Get_Config_File_Filter() => "K2 File Save (*.cfg)|*.cfg|All Files (*.*)|*.*";
    public static string Get_Config_File_Load_Filter() => "K2 Files (*.cfg)|*.cfg|All Files (*.*)|*.*";
    /// <summary>
    /// The pattern repeats Global_File_Indicator and the .cfg extension by hand, so it matches only
    /// files ending in those two.
    /// </summary>
    public static string Get_Global_File_Filter() => "K2 Global Files (*_Global.cfg)|*_Global.cfg|All Files (*.*)|*.*";
    public static string Get_Tool_Tip_Save_To() => "Save to ";
    public static string GetMRU_Name() => "Save_ToolTip";
}
