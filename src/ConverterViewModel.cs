/*
 * Lets the user pick an input parameter listing and output paths through file dialogs, then
 * converts that listing into an address table. Each of the four commands wraps one dialog handler.
 * The two save handlers store the chosen path and call ReadSigmaStudio or ReadSigmaStudioCs. Those
 * methods stream the input line by line, write unique address lines plus optional four-byte lines,
 * return the duplicate count and report the unique count through a ref argument. Paths and the
 * namespace live in K2.Properties.Settings.Default rather than in fields, and a summary is
 * appended to TextBlockText after each run.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Apex.MVVM;

internal sealed class ConverterViewModel : ObservableBase
{
    private readonly ICommand m_openSigmaStudioFile;
    private readonly ICommand m_openSigmaStudioOutputFile;
    private readonly ICommand m_openParamAddressFile;
    private readonly ICommand m_openSigmaStudioHFile;
    private Device device;

    public ConverterViewModel(Device device)
    {
        this.device = device;
        // Each command runs one dialog handler, and the view reaches these commands through the
        // Button_* properties below.
        m_openSigmaStudioFile = new Command(() => DoOpenSigmaStudioFile(), true);
        m_openSigmaStudioOutputFile = new Command(() => DoOpenSigmaStudioOutputFile(), true);
        m_openParamAddressFile = new Command(() => DoOpenParamAddressFile(), true);
        m_openSigmaStudioHFile = new Command(() => DoOpenSigmaStudioHOutputFile(), true);

        // Assigning each setting to itself raises PropertyChanged for it, so bound views read the
        // stored paths and namespace once the view model is built.
        Input_File = Input_File;
        Output_File = Output_File;
        Project_Namespace = Project_Namespace;
    }

    public ICommand Button_Open_SigmaStudio_File
    {
        get { return m_openSigmaStudioFile; }
    }

    public ICommand Button_Open_SigmaStudio_Output_File
    {
        get { return m_openSigmaStudioOutputFile; }
    }

    public ICommand Button_Open_ParamAddress_File
    {
        get { return m_openParamAddressFile; }
    }

    public ICommand Button_Open_SigmaStudio_H_Output_File
    {
        get { return m_openSigmaStudioHFile; }
    }

    /// <summary>
    /// Saves to H_Output_File but runs ReadSigmaStudio, which writes the entries without the
    /// include, namespace, class and array lines that ReadSigmaStudioCs adds.
    /// </summary>
    private void DoOpenSigmaStudioHOutputFile()
    {
        var result = true;

        // Starts at zero because the conversion only adds to it; after the call it holds the count
        // of unique addresses written.
        int parsed_results = 0;

        var sfd = new Microsoft.Win32.SaveFileDialog
        {
            Filter   = "CSharp Files (*.cs)|*.cs|Header Files (*.h)|*.h|All Files (*.*)|*.*",
            FileName = H_Output_File,
            Title    = "Open (or create) parameters output H file for C# or Header format.",
        };

        var dialog_result = sfd.ShowDialog();

        // ShowDialog returns a nullable bool and GetValueOrDefault turns null into false, so only
        // an accepted dialog continues.
        if (dialog_result.GetValueOrDefault() == result)
        {
            // The path is stored before the conversion, so it stays in settings even if the
            // conversion fails.
            H_Output_File = sfd.FileName;
            var ret =
                ReadSigmaStudio(
                    Input_File,
                    ParamAddress_file,
                    H_Output_File,
                    Project_Namespace,
                    ref parsed_results
                );

            // With 120 unique and 3 duplicate addresses this appends a new line ending '120===
            // Duplicate Params Skipped === 3'. TextBlockText's setter raises nothing, so the next
            // line raises a change by a name taken from StringTable.
            TextBlockText    += "\n=== Unique Params Written === " + parsed_results.ToString() + "=== Duplicate Params Skipped === " + ret.ToString();
            RaisePropertyChanged(StringTable.Get(913159353));
        }
    }

    private void DoOpenSigmaStudioOutputFile()
    {
        bool result = true;

        var parsedResults    = 0;

        var sfd = new Microsoft.Win32.SaveFileDialog
        {
            Filter   = "ADAU1452 Txt Files (*.txt)|*.txt|ADAU1401 Cs Files (*.cs)|*.cs|All Files (*.*)|*.*",
            FileName = Output_File,
            Title    = "Open (or create) parameters output file."
        };

        var dialog_result = sfd.ShowDialog();

        if (dialog_result.GetValueOrDefault() == result)
        {
            // The stored Output_File feeds ReadSigmaStudioCs, the variant that wraps the entries
            // in namespace, class and array lines.
            Output_File = sfd.FileName;

            var ret =
                ReadSigmaStudioCs(
                    Input_File,
                    ParamAddress_file,
                    Output_File,
                    Project_Namespace,
                    ref parsedResults
                );

            TextBlockText += "\n=== Unique Params Written === " + parsedResults +
                             "=== Duplicate Params Skipped === " + ret;

            RaisePropertyChanged(StringTable.Get(913159353));
        }
    }

    /// <summary>
    /// Plain auto-property that notifies no one when assigned, so callers must raise the change
    /// themselves, as both save handlers do.
    /// </summary>
    public string TextBlockText {
        set; get;
    }

    /// Reads the SigmaStudio param list file and writes the parameter address listing.
    /// Returns the number of duplicate addresses skipped.
    int ReadSigmaStudio(
        string InFile,
        string AddressFile,
        string OutFile,
        string Namespace,
        ref int parsed_results
    )
    {
        // Each input line falls into one of three cases, tested in order. A Hardware_Address line
        // sets the prefix for the next entry. Any other line containing Address writes an entry.
        // Any other line with a semicolon sets the trailing comment and may arm the four-byte
        // read.
        string line       = string.Empty;
        string param_line;
        string SoftKeyWrd;
        int Endline;
        int StartAddress, EndAddress, LDC_Address;
        byte[] safeload_bytes;
        // Indexed by address to skip repeats, so addresses must lie between 0 and 99999; any other
        // value throws when indexed, and the catch ends the run.
        bool[] address_written = new bool[100000];

        System.IO.StreamReader AddressLogFile = null;

        System.IO.StreamWriter OutputFile     = null;

        int duplicate_params                  = 0;

        // The extremes start reversed so the first address sets both; with no address lines the
        // footer reports 65535 and 0.
        StartAddress   = 0xffff;
        EndAddress     = 0;
        param_line     = string.Empty;
        SoftKeyWrd     = string.Empty;

        bool Safeload32Bit;
        int SafeLinecount = 0;
        int line_count    = 0;

        // Called with false before any file is opened and with true after the try/catch; since the
        // catch takes every exception, the true call is reached on failure too.
        Device.Processing_Sequence(false);

        string timeNow = System.DateTime.Now.ToString();

        try
        {
            AddressLogFile                 = new System.IO.StreamReader(InFile);
            OutputFile                     = new System.IO.StreamWriter(OutFile, false);

            // Write any Header Comments
            OutputFile.WriteLine("// Original source file: " + InFile);
            OutputFile.WriteLine("// Creation date: " + timeNow);
            OutputFile.WriteLine("//// NOTE: All commands are sent to the dsp 32 bit slave address, writing int, read back returns 'ok' ////");
            OutputFile.WriteLine("// VITAL: addresses must be in ascending order! Map your dsp address space accordingly!");

            Safeload32Bit = false;

            while ((line = AddressLogFile.ReadLine()) != null)
            {
                ++line_count;

                // Only truly empty lines are skipped; whitespace-only lines fall through to the
                // tests below.
                if (line == String.Empty)
                {
                    continue;
                }

                // Tested before the Address branch because Hardware_Address also contains Address;
                // this case only sets a prefix and writes nothing.
                if (line.Contains("Hardware_Address"))
                {
                    // Endline skips the first semicolon and the character after it: for 'x; 42'
                    // IndexOfAny gives 1, Endline 3, and Remove leaves '42'. Without a semicolon
                    // IndexOfAny gives -1 and only the first character is dropped.
                    Endline     = line.IndexOfAny(";".ToCharArray()) + 2;
                    param_line  = StringTable.Get(913159164) + line.Remove(0, Endline);
                }
                else if (line.Contains("Address"))
                {
                    Endline  = line.IndexOfAny(";".ToCharArray()) + 2;
                    string address = line.Remove(0, Endline);

                    // Int32.Parse throws on text that is not a whole number, which abandons the
                    // rest of the file through the catch.
                    int val = Int32.Parse(address);
                    StartAddress = (val > StartAddress) ? StartAddress : val;
                    EndAddress   = (val < EndAddress) ? EndAddress : val;

                    // Slot {0} gets the current param_line, set by the latest Hardware_Address
                    // line or by the previous entry. Padding to 64 characters lines up the
                    // appended comment text, which carries over until the next semicolon line
                    // replaces it.
                    param_line = string.Format(StringTable.Get(913158663), param_line, val);
                    param_line = param_line.PadRight(64);
                    param_line += SoftKeyWrd;

                    LDC_Address = int.Parse(address);

                    // Only the first occurrence of an address is written and counted in
                    // parsed_results; later ones only raise duplicate_params, though the min/max
                    // tracking above still sees them.
                    if (!address_written[LDC_Address])
                    {
                        OutputFile.WriteLine(param_line);
                        address_written[LDC_Address] = true;
                        parsed_results += 1;
                    }
                    else
                    {
                        duplicate_params++;
                    }

                    // A FIXPT type line armed this flag, and the first address line after it
                    // clears it whether or not bytes are read.
                    if (Safeload32Bit)
                    {
                        Safeload32Bit = false;

                        // Only odd-numbered FIXPT entries (1st, 3rd, 5th…) read bytes. The three
                        // reads consume lines the main loop never sees, and only the third is
                        // parsed.
                        if (SafeLinecount % 2 != 0)
                        {
                            line = AddressLogFile.ReadLine();
                            line = AddressLogFile.ReadLine();
                            line = AddressLogFile.ReadLine();

                            // The third line must yield exactly four bytes, or no extra line is
                            // written.
                            safeload_bytes = ParseHexBytes(line);
                            if (safeload_bytes.Length == 4)
                            {
                                // SafeLinecount / 2 + 1 numbers the pairs: counts 1, 3 and 5 give
                                // 1, 2 and 3.
                                param_line = string.Format(StringTable.Get(913158706), SafeLinecount / 2 + 1, safeload_bytes[0], safeload_bytes[1], safeload_bytes[2], safeload_bytes[3]);
                                OutputFile.WriteLine(param_line);
                            }
                        }
                    }
                }
                else if (line.Contains(";"))
                {
                    Endline  = line.IndexOfAny(";".ToCharArray()) + 2;
                    // Becomes the trailing comment of every following entry until the next
                    // semicolon line replaces it.
                    SoftKeyWrd = "// ; // " + line.Remove(0, Endline);

                    if (line.Contains("SIGMASTUDIOTYPE_FIXPT"))
                    {
                        Safeload32Bit = true;
                        SafeLinecount++;
                    }
                }
            }

            // Write the closing lines.
            OutputFile.WriteLine();
            // For addresses running from 10 to 250 the footer reads 10, 250 and 240.
            OutputFile.WriteLine("// Lowest Address: {0}", StartAddress);
            OutputFile.WriteLine("// Highest Address: {0}", EndAddress);
            OutputFile.WriteLine("// Address range (highest - lowest) : {0}", (EndAddress - StartAddress));
            OutputFile.WriteLine(StringTable.Get(913158825));

            // Both streams are closed before NOTEPAD is started, so the written text is flushed to
            // disk first.
            AddressLogFile.Close();
            OutputFile.Close();

            System.Diagnostics.Process.Start("NOTEPAD", "\"" + OutFile + "\"");
        }
        catch (Exception e)
        {
            // Either stream may still be null if its constructor threw, hence the checks; lines
            // written before the error stay in the output file.
            if (AddressLogFile != null)
            {
                AddressLogFile.Close();
            }

            if (OutputFile != null)
            {
                OutputFile.Close();
            }

            System.Windows.MessageBox.Show(e.Message);
        }

        Device.Processing_Sequence(true);

        // parsed_results already carries the unique count back to the caller; the return value
        // holds only the duplicates.
        return duplicate_params;
    }

    /// <summary>
    /// Converts and writes the SigmaStudio param list as a C# listing.
    /// </summary>
    /// <returns>The number of duplicate addresses skipped.</returns>
    int ReadSigmaStudioCs(
        string InFile,
        string AddressFile,
        string OutFile,
        string Namespace,
        ref int parsed_results
    )
    {
        // Uses the same three-way line parse as ReadSigmaStudio, but the output is wrapped as a
        // source file. The header adds an include, the Namespace value, a class and an array
        // opener. The entries use other StringTable templates, and the comment prefix is '// '
        // instead of '// ; // '.
        string SoftKeyWrd;
        int Endline;
        int StartAddress, EndAddress, LDC_Address;
        byte[] safeload_bytes;
        // Created fresh on each call, so duplicates are detected only within one input file.
        bool[] address_written = new bool[100000];

        var duplicate_params = 0;

        StartAddress = 0xffff;
        EndAddress = 0;
        SoftKeyWrd = string.Empty;

        bool Safeload32Bit;
        int SafeLinecount = 0;
        int line_count = 0;

        // Paired with the true call after the try/catch, which runs on success and failure alike.
        Device.Processing_Sequence(false);

        string timeNow = System.DateTime.Now.ToString();

        System.IO.StreamReader AddressLogFile = null;

        System.IO.StreamWriter OutputFile = null;

        try
        {
            AddressLogFile = new System.IO.StreamReader(InFile);
            OutputFile = new System.IO.StreamWriter(OutFile, false);

            // Write any Header Comments
            OutputFile.WriteLine("// Original source file: " + InFile);
            OutputFile.WriteLine("// Creation date: " + timeNow);
            OutputFile.WriteLine("//// NOTE: All commands are sent to the dsp 32 bit slave address, writing int, read back returns 'ok' ////");
            OutputFile.WriteLine("// VITAL: addresses must be in ascending order! Map your dsp address space accordingly!");
            OutputFile.WriteLine(@"#include ""AD1452.h""");
            OutputFile.WriteLine(StringTable.Get(913158441));
            OutputFile.WriteLine("namespace " + Namespace);
            OutputFile.WriteLine(" public class SoilSensor { ");
            OutputFile.WriteLine(" public static byte[] p_Values = { ");
            OutputFile.WriteLine(StringTable.Get(913158555));

            Safeload32Bit = false;

            // param_line starts empty, so an address seen before any Hardware_Address line is
            // formatted with an empty prefix.
            string line, param_line = string.Empty;

            while ((line = AddressLogFile.ReadLine()) != null)
            {
                // Actually count the lines
                ++line_count;

                if (line == string.Empty) { continue; }

                if (line.Contains("Hardware_Address"))
                {
                    Endline = line.IndexOfAny(";".ToCharArray()) + 2;
                    // Unlike ReadSigmaStudio, this prefix also gets a StringTable suffix after the
                    // hardware address text.
                    param_line = StringTable.Get(913158529) + line.Remove(0, Endline) + StringTable.Get(913158565);
                } else if (line.Contains("Address"))
                {
                    Endline = line.IndexOfAny(";".ToCharArray()) + 2;
                    string address = line.Remove(0, Endline);

                    int val = Int32.Parse(address);
                    StartAddress = (val > StartAddress) ? StartAddress : val;
                    EndAddress = (val < EndAddress) ? EndAddress : val;

                    param_line = string.Format(StringTable.Get(913158571), param_line, val);
                    param_line = param_line.PadRight(64);
                    param_line += SoftKeyWrd;

                    LDC_Address = int.Parse(address);

                    // The first occurrence is written and counted; repeats only raise
                    // duplicate_params.
                    if (!address_written[LDC_Address])
                    {
                        OutputFile.WriteLine(param_line);
                        address_written[LDC_Address] = true;
                        parsed_results += 1;
                    }
                    else
                    {
                        duplicate_params++;
                    }

                    if (Safeload32Bit)
                    {
                        Safeload32Bit = false;
                        // Same odd-count rule: only the 1st, 3rd, 5th… FIXPT entries consume three
                        // more lines and may write a four-byte line.
                        if (SafeLinecount % 2 != 0)
                        {
                            line = AddressLogFile.ReadLine();
                            line = AddressLogFile.ReadLine();
                            line = AddressLogFile.ReadLine();

                            safeload_bytes = ParseHexBytes(line);
                            if (safeload_bytes.Length == 4)
                            {
                                param_line = string.Format(StringTable.Get(913158599), SafeLinecount / 2 + 1, safeload_bytes[0], safeload_bytes[1], safeload_bytes[2], safeload_bytes[3]);
                                OutputFile.WriteLine(param_line);
                            }
                        }
                    }
                } else if (line.Contains(";"))
                {
                    Endline = line.IndexOfAny(";".ToCharArray()) + 2;
                    SoftKeyWrd = "// " + line.Remove(0, Endline);

                    if (line.Contains("SIGMASTUDIOTYPE_FIXPT"))
                    {
                        Safeload32Bit = true;
                        SafeLinecount++;
                    }
                }
            }

            // Write the closing lines.
            OutputFile.WriteLine();
            OutputFile.WriteLine("// Lowest Address: {0}", StartAddress);
            OutputFile.WriteLine("// Highest Address: {0}", EndAddress);
            OutputFile.WriteLine("// Address range (highest - lowest) : {0}", (EndAddress - StartAddress));
            // Two closing lines from StringTable end the file after the address summary.
            OutputFile.WriteLine(StringTable.Get(913158299));
            OutputFile.WriteLine(StringTable.Get(913158273));

            AddressLogFile.Close();
            OutputFile.Close();

            System.Diagnostics.Process.Start("NOTEPAD", "\"" + OutFile + "\"");
        }
        catch (Exception e)
        {
            if (AddressLogFile != null)
            {
                AddressLogFile.Close();
            }

            if (OutputFile != null)
            {
                OutputFile.Close();
            }

            System.Windows.MessageBox.Show(e.Message);
        }

        Device.Processing_Sequence(true);

        return duplicate_params;
    }

    /// <summary>
    /// Strips five StringTable substrings, then reads what remains as hex pairs: '1A2B3C4D' takes
    /// indices 0, 2, 4 and 6 and gives bytes 26, 43, 60 and 77. An empty remainder gives an empty
    /// array, an odd length throws from Substring at the last index, and a non-hex pair throws from
    /// Convert.ToByte.
    /// </summary>
    public byte[] ParseHexBytes(string str)
    {
        var ints = str.Replace(StringTable.Get(913161572), "");
        ints = ints.Replace(StringTable.Get(913173191), "");
        ints = ints.Replace(StringTable.Get(913158281), "");
        ints = ints.Replace(StringTable.Get(913161211), "");
        ints = ints.Replace(StringTable.Get(913176537), "");

        var array = System.Linq.Enumerable.Range(0, ints.Length)
            .Where(x => x % 2 == 0)
            .Select(x => Convert.ToByte(ints.Substring(x, 2), 16))
            .ToArray();

        return array;
    }

    /// <summary>
    /// Input_File changes only when the dialog is accepted; cancelling keeps the stored setting.
    /// </summary>
    private void DoOpenSigmaStudioFile()
    {
        var result = true;
        var ofd = new Microsoft.Win32.OpenFileDialog
        {
            Filter = "SigmaStudio Output Files (*.*)|*.*|CSharp Files (*.cs)|*.cs|All Files (*.*)|*.*",
            FileName = Input_File,
            Title = "Open SigmaStudio CS File"
        };

        var dialog_result = ofd.ShowDialog();
        if (dialog_result.GetValueOrDefault() == result)
        {
            Input_File = ofd.FileName;
        }
    }

    /// <summary>
    /// The chosen file is stored in ParamAddress_file, which both conversions receive as
    /// AddressFile.
    /// </summary>
    private void DoOpenParamAddressFile()
    {
        var result = true;

        var ofd = new Microsoft.Win32.OpenFileDialog
        {
            Filter = "CSharpFile (*.cs)|*.cs|All Files (*.*)|*.*",
            FileName = ParamAddress_file
        };

        var dialog_result = ofd.ShowDialog();
        if (dialog_result.GetValueOrDefault() == result)
        {
            ParamAddress_file = ofd.FileName;
        }
    }


    /// <summary>
    /// Each path property reads and writes K2.Properties.Settings.Default directly and raises its
    /// own name, so dialogs and bound text boxes share one value.
    /// </summary>
    public string ParamAddress_file
    {
        get { return K2.Properties.Settings.Default.ParamAddress_Log_File; }
        set
        {
            K2.Properties.Settings.Default.ParamAddress_Log_File = value;
            RaisePropertyChanged("ParamAddress_file");
        }
    }

    public string Input_File
    {
        get { return K2.Properties.Settings.Default.SigmaStudio_Input; }
        set
        {
            K2.Properties.Settings.Default.SigmaStudio_Input = value;
            RaisePropertyChanged("Input_File");
        }
    }

    public string H_Output_File
    {
        get { return K2.Properties.Settings.Default.SigmaStudio_H_Output; }
        set
        {
            K2.Properties.Settings.Default.SigmaStudio_H_Output = value;
            RaisePropertyChanged("H_Output_File");
        }
    }

    public string Output_File
    {
        get { return K2.Properties.Settings.Default.SigmaStudio_Output; }
        set
        {
            K2.Properties.Settings.Default.SigmaStudio_Output = value;
            RaisePropertyChanged("Output_File");
        }
    }

    public string Project_Namespace
    {
        get { return K2.Properties.Settings.Default.Project_Namespace; }
        set
        {
            K2.Properties.Settings.Default.Project_Namespace = value;
            RaisePropertyChanged("Project_Namespace");
        }
    }
}
