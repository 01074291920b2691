/*
 * Backs a WPF File menu: each ICommand set up in the constructor runs one action that shows a
 * Win32 file dialog, reads or writes a text file, and hands the text to the Device model or the
 * static DeviceLink.Context. Loading drops device ID lines, cuts each line after the
 * Utils.Semicolon marker, and joins what remains into one string for LoadRunning_Config or
 * LoadGlobal_Config. Saving overwrites the chosen file, and WriteSettingsFile also writes a
 * _Backup copy. The last file, folder and log file are kept in Properties.Settings.Default, and
 * SaveToLastFile falls back to SaveAs while LastFile is empty. The two open commands pause device
 * processing with Device.Processing_Sequence(false) and resume it after the load.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Input;

using Apex.MVVM;

using K2;
using Properties = K2.Properties;

public sealed class FileMenuViewModel : ObservableBase
{
  /// <summary>
  /// The device model that these commands read from and load into, set once by the constructor;
  /// some actions go through the static DeviceLink.Context instead.
  /// </summary>
  internal Device Model;

  #region Public interface
  public FileMenuViewModel( Device K2Device)
  {
    Model = K2Device;

    // Each command wraps one action of this class or of the model, and all nine are built with
    // true as the second argument.
    this.Button_Save_As = new Command( () => { SaveAs(); }, true);
    this.Button_Open_As = new Command( () => { OpenFileAs(); }, true);
    this.Button_Save = new Command( () => { SaveToLastFile(); }, true);
    this.Button_Save_Protection_As = new Command( () => { SaveLogFileAs(); }, true);
    this.Button_Save_Global_As = new Command( () => { Execute_Button_Save_Global_As(); }, true);
    this.Button_Open_Global = new Command( () => { Execute_Button_Open_Global(); }, true);
    MenuItem_ShowUSB_Devices = new Command( () => { Execute_Open_Communications(); }, true);
    MenuItem_Factory_Default = new Command( () => { Model.Factory_Default(); }, true);
    Button_Open_AutoTune = new Command( () => { OpenAutoTune(); }, true);
  }

  public ICommand Button_Save_As { get; private set; }
  public ICommand Button_Open_As { get; private set; }
  public ICommand Button_Save { get; private set; }

  public ICommand Button_Save_Protection_As { get; private set; }
  public ICommand Button_Save_Global_As { get; private set; }
  public ICommand Button_Open_Global { get; private set; }
  public ICommand MenuItem_ShowUSB_Devices { get; private set; }
  public ICommand MenuItem_Factory_Default { get; private set; }
  public ICommand Button_Open_AutoTune { get; private set; }

  private void OpenAutoTune()
  {
    // Cancel is the default result, so pressing Enter or closing the box leaves the auto-tune
    // window unopened; only OK goes on.
    if (MessageBox.Show(ResourceStrings2.AutoTuneQuestion(), ResourceStrings2.Warning(), MessageBoxButton.OKCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel) 
      == MessageBoxResult.Cancel)
      return;

    DeviceLink.Context.Open_AutoTune_Window();
  }

  private void Execute_RefreshFromDevice()
  {
    
  }



  public Visibility AutoTune_Visibility
  {
    get
    {
      return Visibility.Visible;
    }
  }
  #endregion


  #region Save_As
  public void WriteLogFile(string FileName)
  {
    // Builds the log as three sections, each opened by a localized header; within a section values
    // end with Utils.CR and the last one with Utils.LF.
    var LogContents = new StringBuilder();
    LogContents.Append(ResourceStrings2.DeviceSection());
    LogContents.Append(DateTime.Now.ToString() + Utils.CR);
    LogContents.Append(Model.Attached_MAG_Config.K2_Serial_Number + Utils.CR);
    LogContents.Append(Model.Attached_MAG_Config.Firmware_Version.ToString() + Utils.CR);
    LogContents.Append(Model.Attached_Measurements.Software_Version + Utils.CR); ;
    LogContents.Append(Model.Attached_Tallies.Wear_Count.ToString() + Utils.LF);
    LogContents.Append(ResourceStrings2.MeasurementsSection());

    // "F1" keeps one decimal, so a battery voltage of 13.84 is written as "13.8".
    LogContents.Append(Model.Attached_Measurements.Battery_Voltage.ToString("F1") + Utils.CR);
    LogContents.Append(Model.Attached_Measurements.Transformer_Temperature.ToString("F1") + Utils.CR);
    LogContents.Append(Model.Attached_Measurements.Heatsink_Temperature.ToString("F1") + Utils.CR);
    LogContents.Append(Model.Attached_Measurements.Remote_Percentage.ToString("F1") + Utils.LF);
    LogContents.Append(ResourceStrings2.ProtectionCountersSection());

    LogContents.Append(Model.Attached_Tallies.Short_Protect_Count.ToString() + Utils.CR);
    LogContents.Append(Model.Attached_Tallies.DC_Protect_Count.ToString() + Utils.CR);
    LogContents.Append(Model.Attached_Tallies.Under_Voltage_Protect_Count.ToString() + Utils.CR);
    LogContents.Append(Model.Attached_Tallies.Over_Voltage_Protect_Count.ToString() + Utils.CR);
    LogContents.Append(Model.Attached_Tallies.Transformer_Protect_Count.ToString() + Utils.CR);
    LogContents.Append(Model.Attached_Tallies.Heatsink_Protect_Count.ToString() + Utils.LF);

    StreamWriter stream = null;
    try
    {
      // The false argument truncates an existing file, so each log write replaces the previous
      // contents.
      using (stream = new StreamWriter(FileName, false))
      {
        stream.Write(LogContents);
        stream.Close();
      }
    }
    catch (Exception ex)
    {
      // Write errors are only shown to the user and not rethrown, so callers cannot tell whether
      // the log was written.
      MessageBox.Show(ex.Message, Utils.Get_Save_Failure());
      if (stream != null)
        stream.Close();
    }
  }


  public void SaveLogFileAs()
  {
    bool Result = true;
    Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
    
    // The dialog opens in a folder named by DefaultFolderName under the user's Personal folder,
    // created first if it does not exist yet.
    string UserDesktop = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
    UserDesktop = Path.Combine(UserDesktop, LocalizedResources.DefaultFolderName());
    if (!Directory.Exists(UserDesktop))
    {
      Directory.CreateDirectory(UserDesktop);
    }
    dlg.InitialDirectory = UserDesktop;
    
    // Default file name
    dlg.FileName = Properties.Settings.Default.Last_Log_File;
    // Filter files by extension
    dlg.Filter = Utils.Get_Config_File_Filter();

    // Show save file dialog box
    var Results = dlg.ShowDialog();

    // Process save file dialog box results
    if (Results != Result)
      return;

    if(dlg.FileName.Contains(LocalizedResources.ProtectedFileMarker()))
    {
      Model.Factory_Default();
    }

    WriteLogFile(dlg.FileName);
    // The name is stored only after WriteLogFile returns, so the next dialog proposes it even if
    // the write failed and showed an error.
    Properties.Settings.Default.Last_Log_File = dlg.FileName;
  }

  public void SaveToLastFile()
  {
    // With no remembered file, or a remembered file that carries the global-file indicator, the
    // user is sent to the Save As dialog instead of writing silently.
    if ((Properties.Settings.Default.LastFile == string.Empty) || (Properties.Settings.Default.LastFile.Contains(Utils.Global_File_Indicator)))
    {
      SaveAs();
      return;
    }

    DeviceLink.GetLastFilePath();
    WriteSettingsFile(DeviceLink.GetLastFilePath());
  }
  public string Save_ToolTip
  {
    get
    {
      // Computed on each read, so the tooltip shows whatever DeviceLink.GetLastFilePath returns at
      // that moment.
      return Utils.Get_Tool_Tip_Save_To() + DeviceLink.GetLastFilePath();
    }
  }

  public void SaveAs()
  {
    bool Result = true;
    Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

    string UserDesktop;
    // The first save starts in the default documents folder, and later saves start in the
    // application folder.
    if (Properties.Settings.Default.LastFile == string.Empty)
    {
      UserDesktop = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
      UserDesktop = Path.Combine(UserDesktop, LocalizedResources.DefaultFolderName());
    }
    else
    {
      UserDesktop = DeviceLink.GetAppFolder();
    }
    if (!Directory.Exists(UserDesktop))
    {
      Directory.CreateDirectory(UserDesktop);
    }
    dlg.InitialDirectory = UserDesktop;

    // Filter files by extension
    dlg.Filter = "K2 File Save (*.cfg)|*.cfg|All Files (*.*)|*.*";

    // Show save file dialog box
    var Results = dlg.ShowDialog();

    // Process save file dialog box results
    if (Results != Result)
      return;

    // LastFile is stored as the full path here, while LoadFile stores only the file name.
    Properties.Settings.Default.LastFile = dlg.FileName;
    Properties.Settings.Default.LastFolder = Path.GetDirectoryName(dlg.FileName);
    WriteSettingsFile(dlg.FileName);

    if (dlg.FileName.Contains(LocalizedResources.ProtectedFileMarker()))
    {
      Model.Factory_Default();
    }

    // Raises change notification for the most-recently-used property so bound menu items re-read
    // it.
    RaisePropertyChanged(Utils.GetMRU_Name());
  }
  #endregion



  #region Open_As
  private void Execute_Open_Communications()
  {
    Model.Communications.Open_Communications();
  }

  private void Execute_Button_Open_Global()
  {
    // Create OpenFileDialog 
    Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

    string DirectoryName = DeviceLink.GetAppFolder();
    if (!Directory.Exists(DirectoryName))
    {
      Directory.CreateDirectory(DirectoryName);
    }

    // An empty LastFolder is seeded with the application folder; otherwise the dialog starts in
    // the last folder used.
    if (Properties.Settings.Default.LastFolder == string.Empty)
    {
      Properties.Settings.Default.LastFolder = DirectoryName;
    }
    else
    {
      DirectoryName = Properties.Settings.Default.LastFolder;
    }
    dlg.Filter = Utils.Get_Global_File_Filter();
    dlg.InitialDirectory = DirectoryName;
    //---------------------------------------------------------------------------
    var result = dlg.ShowDialog();
    if (result == false)
      return;
    else
    {
      StreamReader sr = null;
      string Line;
      string OpenLines = string.Empty;
      try
      {
        using (sr = new StreamReader(dlg.FileName, false))
        {
          while ((Line = sr.ReadLine()) != null)
          {
            int IndexOfComment = Line.IndexOf(Utils.Semicolon);
            if (IndexOfComment > 0)
            {
              // Keeps the marker itself and drops what follows, so "A=1;note" becomes "A=1;". A
              // line whose marker is at index 0 is left whole, because the test is greater than
              // zero.
              Line = Line.Substring(0, IndexOfComment + 1);
            }
            if (Line.StartsWith(Utils.DeviceID))    // don't process K2ID line.
              continue;
            // Lines are joined with no separator, so the loader receives one continuous string.
            OpenLines = OpenLines + Line;
          }
        }
      }

      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, ResourceStrings2.Error());
        if (sr != null)
          sr.Close();
        return;
      }
      if (sr != null)
        sr.Close();

      // Processing is paused only around LoadGlobal_Config, after the file has been fully read.
      Device.Processing_Sequence(false);
      Model.LoadGlobal_Config(OpenLines);
      Device.Processing_Sequence(true);
    }
  }



  /* Attempt to open a Config K2 file
   * return true if successful
   * return false if unsuccessful
   * 
   */
  public bool LoadFile( string OpenName)
  {
    bool Return_Value;
    // A null name means "ask the user"; a given path skips the dialog and goes straight to
    // reading.
    if (OpenName == null)
    {
      // Create OpenFileDialog 
      Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
      try
      {
        string UserDesktop = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        UserDesktop = Path.Combine(UserDesktop, LocalizedResources.DefaultFolderName());
        if (!Directory.Exists(UserDesktop))
        {
          Directory.CreateDirectory(UserDesktop);
        }

        if (Properties.Settings.Default.LastFolder == string.Empty)
        {
          Properties.Settings.Default.LastFolder = UserDesktop;
        }
        else
        {
          UserDesktop = Properties.Settings.Default.LastFolder;
        }
        dlg.InitialDirectory = UserDesktop;
         
        //Initial File Name
        if (Properties.Settings.Default.LastFile != string.Empty)
        {
          dlg.FileName = Properties.Settings.Default.LastFile;
        }

        // Filter files by extension
        dlg.Filter = Utils.Get_Config_File_Load_Filter();

        // Show open file dialog box
        Nullable<bool> result = dlg.ShowDialog();
        if (result == false)
        {
          Return_Value = false;
          return Return_Value;
        }
        // Only the file name is kept in LastFile and the folder goes to LastFolder, which lets the
        // next dialog start in that folder with that name proposed.
        Properties.Settings.Default.LastFile = Path.GetFileName(dlg.FileName);
        Properties.Settings.Default.LastFolder = Path.GetDirectoryName(dlg.FileName);

        RaisePropertyChanged(Utils.GetMRU_Name());
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
        Return_Value = false;
        OpenName = dlg.FileName;
        Device.SystemLogger.Error("Error Opening " + ex.Message);
        return Return_Value;
      }
      Model.ShowFileNameInTitleBar = dlg.FileName;
      OpenName = dlg.FileName;
      Device.SystemLogger.Info("File to Open: " + OpenName + Utils.Semicolon);
    }
    // Read the file and display it line by line.
    DeviceLink.SetPowerSave(false);

    StreamReader sr = null;
    string Line;
    string OpenLines = string.Empty;

    // Turns on once a line containing Utils.K2ConfigID has been read; from the next line on,
    // comments are kept and each line gets Utils.LF appended instead of being trimmed.
    bool Concatenate_Lines = false;

    try
    {
      using (sr = new StreamReader(OpenName, false))
      {
        while ((Line = sr.ReadLine()) != null)
        {
          if (Concatenate_Lines)
          {
            Line = Line + Utils.LF;
          }
          else
          {
            // Ignore any comments in input file
            int IndexOfComment = Line.IndexOf(Utils.Semicolon);
            if (IndexOfComment > 0)
            {
              Line = Line.Substring(0, IndexOfComment + 1);
            }
          }
          // The marker line itself has already passed through comment trimming, because the flag
          // is set only after the check above.
          if (Line.Contains(Utils.K2ConfigID))
          {
            Concatenate_Lines = true;
          }

          if (Line.StartsWith(Utils.DeviceID))    // don't process K2ID line.
            continue;
          OpenLines = OpenLines + Line;
        }
      }
    }
    catch (Exception ex)
    {
      MessageBox.Show(ex.Message, ResourceStrings2.Error());
      if (sr != null)
        sr.Close();
      DeviceLink.SetPowerSave(true);
      Device.SystemLogger.Error("File to Open: " + OpenName + Utils.Space + ex.Message);
      return false;
    }
    if (sr != null)
      sr.Close();
    Cursor MyPreviousCursor = Mouse.OverrideCursor;
    Mouse.OverrideCursor = Cursors.Wait;

    // Undo is switched off while the running config is loaded, and the user's own setting is put
    // back afterwards.
    bool PreviousDisableUndo = Properties.Settings.Default.Disable_Undo;
    Properties.Settings.Default.Disable_Undo = true;

    Model.LoadRunning_Config(OpenLines);

    Properties.Settings.Default.Disable_Undo = PreviousDisableUndo;

    Mouse.OverrideCursor = MyPreviousCursor;

    // pull Measurements Serial from input
    if (!OpenName.Contains(Utils.Factory_Default_File_Name))
    {
      Model.Attached_MAG_Config.Update_K2_Serial_Number(true);
    }

    DeviceLink.SetPowerSave(true);

    // Returns true once the config has been handed to the model; file-read errors return false
    // earlier, after restoring power save.
    Model.TabHeaderVM.ResetTitle();

    return true;
  }
  public void OpenFileAs()
  {
    Device.Processing_Sequence(false);   // don't poll device

    // The serial number is cleared both before and after loading; the LoadFile result is not
    // checked, so tabs are refreshed and page 0 selected even when the user cancels.
    Model.Attached_MAG_Config.Clear_K2_Serial_Number();
    FirmwarePanel.Update_Enabled = false;
    LoadFile(null);
    FirmwarePanel.Update_Enabled = true;
    Model.Attached_MAG_Config.Clear_K2_Serial_Number();
    Model.Refresh_Tabs();
    FirmwarePanel.Select_Page(0);

    Device.Processing_Sequence(true);   // Resume polling
  }

  public Visibility Digital_Visibility { get; set; }

  #endregion


  #region Save_General
  public void SaveToFile(string FileName)
  {
    string K2save = FileName;
    // Writes the model's active running config with no backup copy, unlike WriteSettingsFile.
    string Contents = Model.Get_Running_Config_Active_For_Save();
    StreamWriter stream = null;
    try
    {
      using (stream = new StreamWriter(K2save, false))
      {
        stream.Write(Contents);
        stream.Close();
      }
    }
    catch (Exception ex)
    {
      MessageBox.Show(ex.Message, Utils.Get_Save_Failure());
      if (stream != null)
        stream.Close();
    }
  }

  public static void WriteSettingsFile(string FileName)
  {
    bool PreviousDisableUndo = Properties.Settings.Default.Disable_Undo;
    Properties.Settings.Default.Disable_Undo = true;
    Device.SystemLogger.Info("File to Save: " + FileName + Utils.Semicolon);

    // A null config ends the save early, with the user's undo setting restored on that path too.
    string Contents = DeviceLink.Context.Get_Running_Config("Save");
    if (Contents == null)
    {
      MessageBox.Show("No configuration to save", Utils.Get_Save_Failure());
      Device.SystemLogger.Error("No configuration to save");
      Properties.Settings.Default.Disable_Undo = PreviousDisableUndo;
      return;
    }

    StreamWriter stream = null;
    try
    {
      using (stream = new StreamWriter(FileName, false))
      {
        stream.Write(Contents);
        stream.Close();

        // Writes the main file, then a copy whose name has ".cfg" replaced by "_Backup.cfg", so
        // "amp.cfg" also produces "amp_Backup.cfg". A name without ".cfg" is left unchanged by
        // Replace, and the copy then rewrites the same file. Names already containing "_Backup"
        // get no further copy and do not change the title bar.
        if (!FileName.Contains("_Backup"))
        {
          DeviceLink.Context.ShowFileNameInTitleBar = FileName;
          FileName = FileName.Replace(".cfg", "_Backup.cfg");
          using (stream = new StreamWriter(FileName, false))
          {
            stream.Write(Contents);
            stream.Close();
          }
        }
      }
    }
    catch (Exception ex)
    {
      MessageBox.Show(ex.Message, Utils.Get_Save_Failure());
      Device.SystemLogger.Error("Error Saving " + ex.Message);
      if (stream != null)
        stream.Close();
    }
    // Reached after success and after a caught write error alike, so the undo setting is always
    // restored here.
    Properties.Settings.Default.Disable_Undo = PreviousDisableUndo;
  }

  private void Execute_Button_Save_Global_As()
  {
    // Create SaveFileDialog 
    Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

    string UserDesktop = DeviceLink.GetAppFolder();
    dlg.InitialDirectory = UserDesktop;
    if (!Directory.Exists(UserDesktop))
    {
      Directory.CreateDirectory(UserDesktop);
    }

    // Filter files by extension 
    dlg.Filter = Utils.Get_Global_File_Filter();

    // Show save file dialog box 
    Nullable<bool> result = dlg.ShowDialog();

    // Process save file dialog box results 
    if (result == true)
    {
      // Save document 
      SaveToFile(dlg.FileName);
      if (dlg.FileName.Contains(LocalizedResources.ProtectedFileMarker()))
      {
        Model.Factory_Default();
      }
    }
  }
  #endregion


  #region Save_Protection
  public void SaveDefaultFile()
  {
    string InitialDirectory = DeviceLink.GetAppFolder();
    // The target is fixed: the application folder combined with the Protection_History_FileName
    // setting; the content is the running config from SaveToFile.
    string Current_FileName = Path.Combine(InitialDirectory, Properties.Settings.Default.Protection_History_FileName);

    SaveToFile(Current_FileName);
  }
  #endregion




  #region Save_With_Wait_Cursor

  public void SaveWithWaitCursor()
  {
    // The cursor is reset to null rather than to its earlier value. SaveToLastFile may open the
    // Save As dialog while the wait cursor is showing.
    Mouse.OverrideCursor = Cursors.Wait;
    SaveToLastFile();
    Mouse.OverrideCursor = null;
  }

  #endregion

}
