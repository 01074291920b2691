/*
 * Gathers a support request and sends it with diagnostic files attached. Name and email are stored
 * in application settings through their properties. Send requires a detected device and validates
 * the inputs. It then writes log, settings, device-info, saved-state, about-text and unique-ID
 * files into the application folder and hands the file list and contact fields to
 * ReportMailer.SendReport. Each validation failure and any exception set OkToEmail back to true.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Apex.MVVM;
using App.Views;
using K2.Properties;

public sealed class SupportRequestViewModel : ObservableBase
{
	private readonly ICommand sendCommand;

	private SupportRequestWindow window;

	private string userText = string.Empty;

	public ICommand ButtonSend => sendCommand;

	public string UserText
	{
		get
		{
			return userText;
		}
		set
		{
			userText = value;
			RaisePropertyChanged(StringTable.Get(913106167));
		}
	}

	public string FirstAndLastName
	{
		get
		{
			return Settings.Default.FirstAndLastName;
		}
		set
		{
			Settings.Default.FirstAndLastName = value;
			RaisePropertyChanged(StringTable.Get(913121300));
		}
	}

	public string EmailAddress
	{
		get
		{
			return Settings.Default.EMailAddress;
		}
		set
		{
			Settings.Default.EMailAddress = value;
			RaisePropertyChanged(StringTable.Get(913106150));
		}
	}

	public SupportRequestViewModel(SupportRequestWindow win)
	{
		sendCommand = new Command(Send);
		window = win;
	}

	private void Send()
	{
		if (!DeviceLink.TryDetectDevice())
		{
			MessageBox.Show(StringTable.Get(913167584));
			return;
		}
		int num;
		System.Collections.Generic.IList<string> list = new System.Collections.Generic.List<string>();
		try
		{
			// An empty message gets default text before the length check below.
			if (UserText == string.Empty)
			{
				UserText = StringTable.Get(913106228);
			}
			// Under a debugger, fixed contact values replace the user's and are saved to settings
			// through the setters.
			if (Debugger.IsAttached)
			{
				FirstAndLastName = StringTable.Get(913106267);
				EmailAddress = StringTable.Get(913106249);
			}
			if (FirstAndLastName.Length < 3)
			{
				MessageBox.Show(StringTable.Get(913106277));
				DeviceLink.Context.OkToEmail = true;
				return;
			}
			if (!EmailAddress.Contains(StringTable.Get(913106366)))
			{
				MessageBox.Show(StringTable.Get(913106342));
				DeviceLink.Context.OkToEmail = true;
				return;
			}
			if (UserText.Length < 3)
			{
				MessageBox.Show(StringTable.Get(913106369));
				DeviceLink.Context.OkToEmail = true;
				return;
			}
			string text = DeviceLink.GetAppFolder();
			Directory.CreateDirectory(text);
			string text2 = Path.Combine(text, StringTable.Get(913157700));
			DeviceLink.Context.FileMenu.WriteLogFile(text2);
			list.Add(text2);
			string path = Path.Combine(text, StringTable.Get(913105950));
			FileMenuViewModel.WriteSettingsFile(path);
			list.Add(path);
			string text3 = Path.Combine(text, StringTable.Get(913157738));
			string attachment = DeviceLink.Context.DeviceInfo.Attachment;
			File.WriteAllText(text3, attachment);
			list.Add(text3);
			string text4 = Path.Combine(text, StringTable.Get(913105933));
			DeviceLink.Context.FileMenu.SaveToFile(text4);
			list.Add(text4);
			// The settings are written a second time under another file name.
			string text5 = Path.Combine(text, StringTable.Get(913105957));
			FileMenuViewModel.WriteSettingsFile(text5);
			list.Add(text5);
			string text6 = Path.Combine(text, StringTable.Get(913167937));
			// This file is attached only if it already exists; it is not created here.
			if (File.Exists(text6))
			{
				list.Add(text6);
			}
			string text7 = DeviceLink.ShowAboutDialog(false);
			string text8 = Path.Combine(text, StringTable.Get(913106002));
			File.WriteAllText(text8, text7);
			if (File.Exists(text8))
			{
				list.Add(text8);
			}
			byte[] array = new byte[65];
			// The out call replaces the 65-byte buffer. A null result skips the ID file and leaves
			// path2 empty.
			DeviceLink.Context.UsbPort.ReadUniqueId(out array);
			string path2 = string.Empty;
			if (array != null)
			{
				// After reversing, the first 16 bytes are emitted as four 4-byte groups in the
				// order 12–15, 8–11, 4–7, 0–3. This flips the group order while keeping the byte
				// order inside each group.
				Array.Reverse(array);
				string text9 = string.Empty;
				num = 12;
				for (; num != 16; num++)
				{
					text9 += string.Format(StringTable.Get(913160114), array[num]);
				}
				num = 8;
				for (; num != 12; num++)
				{
					text9 += string.Format(StringTable.Get(913160114), array[num]);
				}
				num = 4;
				for (; num != 8; num++)
				{
					text9 += string.Format(StringTable.Get(913160114), array[num]);
				}
				num = 0;
				for (; num != 4; num++)
				{
					text9 += string.Format(StringTable.Get(913160114), array[num]);
				}
				path2 = Path.Combine(text, StringTable.Get(913105995));
				attachment = StringTable.Get(913106019) + text9 + StringTable.Get(913106076) + DeviceLink.Context.DeviceInfo.K2_Serial_Number + StringTable.Get(913176537);
				File.WriteAllText(path2, attachment);
				list.Add(path2);
			}
			if (ReportMailer.SendReport(list, FirstAndLastName, EmailAddress, UserText))
			{
				MessageBox.Show(StringTable.Get(913106058));
			}
			// Only the ID file is removed, whether or not sending succeeded. File.Exists on an
			// empty path is false, so nothing is deleted when no ID was read.
			if (File.Exists(path2))
			{
				File.Delete(path2);
			}
			// The window closes after any attempt that completes; only an exception keeps it open.
			window.Close();
		}
		catch (Exception ex)
		{
			// Reports the line number of the throwing frame, which is 0 when no file information
			// is available.
			num = new StackTrace(ex, fNeedFileInfo: true).GetFrame(0).GetFileLineNumber();
			MessageBox.Show(string.Format(StringTable.Get(913106092), ex.Message, num));
			DeviceLink.Context.OkToEmail = true;
		}
	}
}
