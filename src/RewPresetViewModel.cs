/*
 * Imports a text list of filters into equalizer bands for any of eight output channels. Channel
 * selections, the start band and the unused-filter option are mirrored in application settings,
 * and the constructor reloads the channel flags from there. LoadPresetFile reads the chosen file,
 * counts the entries that need a band, and works out how many bands are available from the start
 * band onward, stopping with a message if there are too few. Otherwise it writes values into the
 * shared EqualizerViewModel3.Bands for each selected channel and sends each changed band, then
 * refreshes and resends all bands. Notes about skipped or clamped values accumulate in
 * RewMessages.
 */
using System;
using System.Windows.Input;
using Apex.MVVM;
using K2.Properties;

public sealed class RewPresetViewModel : ObservableBase
{
	/// <summary>
	/// One flag per channel 0–7. Each RewChannelSelect_n property writes its own slot and the
	/// matching setting.
	/// </summary>
	private bool[] channelSelected = new bool[8];

	private bool presetLoaded;

	private readonly ICommand openRewCommand;

	private string rewMessages = string.Empty;

	public ICommand OpenRewButton => openRewCommand;

	public bool ApplyToUnusedFilters
	{
		get
		{
			return Settings.Default.ApplyToUnusedFilters;
		}
		set
		{
			Settings.Default.ApplyToUnusedFilters = value;
			RaisePropertyChanged(StringTable.Get(913127243));
		}
	}

	public string RewMessages
	{
		get
		{
			return rewMessages;
		}
		set
		{
			SetField(ref rewMessages, value, StringTable.Get(913111918));
		}
	}

	public bool RewChannelSelect_0
	{
		get
		{
			return channelSelected[0];
		}
		set
		{
			SetField(ref channelSelected[0], value, StringTable.Get(913111964));
			Settings.Default.RewChan0 = value;
		}
	}

	public bool RewChannelSelect_1
	{
		get
		{
			return channelSelected[1];
		}
		set
		{
			SetField(ref channelSelected[1], value, StringTable.Get(913111989));
			Settings.Default.RewChan1 = value;
		}
	}

	public bool RewChannelSelect_2
	{
		get
		{
			return channelSelected[2];
		}
		set
		{
			SetField(ref channelSelected[2], value, StringTable.Get(913111978));
			Settings.Default.RewChan2 = value;
		}
	}

	public bool RewChannelSelect_3
	{
		get
		{
			return channelSelected[3];
		}
		set
		{
			SetField(ref channelSelected[3], value, StringTable.Get(913112003));
			Settings.Default.RewChan3 = value;
		}
	}

	public bool RewChannelSelect_4
	{
		get
		{
			return channelSelected[4];
		}
		set
		{
			SetField(ref channelSelected[4], value, StringTable.Get(913112056));
			Settings.Default.RewChan4 = value;
		}
	}

	public bool RewChannelSelect_5
	{
		get
		{
			return channelSelected[5];
		}
		set
		{
			SetField(ref channelSelected[5], value, StringTable.Get(913111569));
			Settings.Default.RewChan5 = value;
		}
	}

	public bool RewChannelSelect_6
	{
		get
		{
			return channelSelected[6];
		}
		set
		{
			SetField(ref channelSelected[6], value, StringTable.Get(913111606));
			Settings.Default.RewChan6 = value;
		}
	}

	public bool RewChannelSelect_7
	{
		get
		{
			return channelSelected[7];
		}
		set
		{
			SetField(ref channelSelected[7], value, StringTable.Get(913111599));
			Settings.Default.RewChan7 = value;
		}
	}

	public int StartBand
	{
		get
		{
			return Settings.Default.StartBand;
		}
		set
		{
			// Bands are numbered 1 to 37 here and indexed 0 to 36 below, so 0 becomes 1 and 40
			// becomes 37.
			value = ((value < 1) ? 1 : value);
			value = ((value > 37) ? 37 : value);
			Settings.Default.StartBand = value;
			RaisePropertyChanged(StringTable.Get(913127278));
		}
	}

	public RewPresetViewModel()
	{
		channelSelected[0] = Settings.Default.RewChan0;
		channelSelected[1] = Settings.Default.RewChan1;
		channelSelected[2] = Settings.Default.RewChan2;
		channelSelected[3] = Settings.Default.RewChan3;
		channelSelected[4] = Settings.Default.RewChan4;
		channelSelected[5] = Settings.Default.RewChan5;
		channelSelected[6] = Settings.Default.RewChan6;
		channelSelected[7] = Settings.Default.RewChan7;
		openRewCommand = new Command(LoadPresetFile);
	}

	/// <summary>
	/// Keeps a bandwidth between 0.05 and 20, noting each out-of-range value in RewMessages before
	/// replacing it. A NaN fails both tests and passes through unchanged.
	/// </summary>
	private void ClampBandwidth(ref double cutoffFreq)
	{
		if (cutoffFreq < 0.05)
		{
			RewMessages = RewMessages + string.Format(StringTable.Get(913111620), cutoffFreq) + Environment.NewLine;
			cutoffFreq = 0.05;
		}
		if (cutoffFreq > 20.0)
		{
			RewMessages = RewMessages + string.Format(StringTable.Get(913111650), cutoffFreq) + Environment.NewLine;
			cutoffFreq = 20.0;
		}
	}

	/// <summary>
	/// Same pattern for frequency, limited to 10–23000.
	/// </summary>
	private void ClampFrequency(ref double freq)
	{
		if (freq < 10.0)
		{
			RewMessages = RewMessages + string.Format(StringTable.Get(913111683), freq) + Environment.NewLine;
			freq = 10.0;
		}
		if (freq > 23000.0)
		{
			RewMessages = RewMessages + string.Format(StringTable.Get(913111762), freq) + Environment.NewLine;
			freq = 23000.0;
		}
	}

	/// <summary>
	/// Same pattern for gain, limited to -24 to 20.
	/// </summary>
	private void ClampGain(ref double value)
	{
		if (value < -24.0)
		{
			RewMessages = RewMessages + string.Format(StringTable.Get(913111776), value) + Environment.NewLine;
			value = -24.0;
		}
		if (value > 20.0)
		{
			RewMessages = RewMessages + string.Format(StringTable.Get(913111351), value) + Environment.NewLine;
			value = 20.0;
		}
	}

	public void LoadPresetFile()
	{
		int i = 0;
		int num = 0;
		int num2 = 0;
		// The notice appears on every attempt until this instance has accepted a file once, unless
		// it is turned off in settings.
		if (!Settings.Default.Disable_Preset_Popup && !presetLoaded)
		{
			System.Windows.MessageBox.Show(StringTable.Get(913111389));
		}
		Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog
		{
			Filter = StringTable.Get(913176567),
			Title = StringTable.Get(913176119)
		};
		if (openFileDialog.ShowDialog() != true)
		{
			return;
		}
		try
		{
			presetLoaded = true;
			string[] array = System.IO.File.ReadAllLines(openFileDialog.FileName);
			char[] separator = new char[1] { ' ' };
			// num3 is the zero-based band cursor; StartBand 1 maps to index 0.
			int num3 = StartBand - 1;
			RewMessages = string.Empty;
			string text = StringTable.Get(913111508);
			int num4 = 0;
			bool[] array2 = channelSelected;
			foreach (bool flag in array2)
			{
				if (flag)
				{
					num4++;
				}
			}
			text += ((num4 == 1) ? StringTable.Get(913111521) : StringTable.Get(913111537));
			// With no channel selected nothing is written, and this message replaces any earlier
			// text.
			if (num4 == 0)
			{
				RewMessages = StringTable.Get(913111056);
				return;
			}
			for (i = 0; i != 8; i++)
			{
				if (channelSelected[i])
				{
					// Lists the selected channels 1-based; the trim below strips the trailing
					// separator.
					text += string.Format(StringTable.Get(913111103), i + 1);
				}
			}
			text = text.TrimEnd(',', ' ');
			RewMessages = text + Environment.NewLine + Environment.NewLine;
			int num5 = 0;
			int num6 = 0;
			// Both passes start at index 1, so the file's first line is never read as a filter.
			num2 = 1;
			for (; num2 < array.Length; num2++)
			{
				// The normalized text is stored back into the array because splitting is on single
				// spaces and the second pass reuses these lines. A line with fewer fields than are
				// indexed throws, and the outer catch reports it.
				array[num2] = System.Text.RegularExpressions.Regex.Replace(array[num2], StringTable.Get(913111075), StringTable.Get(913176537));
				array[num2] = array[num2].Replace(StringTable.Get(913111081), string.Empty);
				string[] array3 = array[num2].Split(separator);
				// Counts only the two entry types that the second pass turns into bands, so num5
				// equals the number of slots the cursor will consume.
				if (!(array3[0].ToLower() != StringTable.Get(913111121)) && !(array3[2].ToLower() == StringTable.Get(913176513)))
				{
					string text2 = array3[3].ToLower();
					if (text2 == StringTable.Get(913111106) || text2 == StringTable.Get(913111115))
					{
						num5++;
					}
				}
			}
			// num6 counts the bands from the start band through band 37 that are free on every
			// selected channel.
			if (ApplyToUnusedFilters)
			{
				num3 = StartBand - 1;
				for (; num3 != 37; num3++)
				{
					bool flag2 = true;
					i = 0;
					while (i != 8)
					{
						if (channelSelected[i])
						{
							// A band stays free when each selected channel has a gain-type filter
							// at 0 dB or a type not listed here. Any all-pass, low-pass or
							// high-pass filter, or a nonzero gain, marks it used. The default
							// branch increments and continues so the shared i++ below does not run
							// twice.
							switch (EqualizerViewModel3.Bands[num3].FilterTypes[i])
							{
							default:
								i++;
								continue;
							case FilterType.filter_type_low_shelf:
							case FilterType.filter_type_high_shelf:
							case FilterType.filter_type_parametric:
								if (EqualizerViewModel3.Bands[num3].Gains[i] != 0.0)
								{
									flag2 = false;
								}
								break;
							case FilterType.filter_type_1st_all_pass:
							case FilterType.filter_type_2nd_all_pass:
							case FilterType.filter_type_low_pass:
							case FilterType.filter_type_high_pass:
								flag2 = false;
								break;
							}
						}
						i++;
					}
					num6 = ((!flag2) ? num6 : (num6 + 1));
				}
			}
			else
			{
				// Without the unused-filter option every band from the start onward counts, so
				// StartBand 5 gives 33.
				num6 = 37 - StartBand + 1;
			}
			// Returns before any band is touched, showing the available and needed counts.
			if (num5 > num6)
			{
				System.Windows.MessageBox.Show(string.Format(StringTable.Get(913111152), num6, num5));
				return;
			}
			num3 = StartBand - 1;
			num2 = 1;
			for (; num2 < array.Length; num2++)
			{
				string[] array3 = array[num2].Split(separator);
				if (!(array3[0].ToLower() != StringTable.Get(913111121)))
				{
					if (array3[2].ToLower() == StringTable.Get(913176513))
					{
						RewMessages = RewMessages + StringTable.Get(913111223) + array[num2] + Environment.NewLine;
						continue;
					}
					// A filter number that fails to parse sets num to 0; num is used only in
					// messages.
					int.TryParse(array3[1], out num);
					if (ApplyToUnusedFilters)
					{
						// Moves the cursor to the next band that is free on the selected channels.
						// Without the option, bands are used consecutively.
						num3 = EqualizerViewModel3.FindNextUnusedBand(num3, ref channelSelected);
					}
					// Running out of bands stops the import. Bands already written and sent stay
					// changed, and the final resend is skipped.
					if (num3 == -1 || num3 > 36)
					{
						System.Windows.MessageBox.Show(StringTable.Get(913111207));
						return;
					}
					string text2 = array3[3].ToLower();
					if (text2 == StringTable.Get(913111106))
					{
						// Frequency, gain and bandwidth come from fields 5, 8 and 11
						// independently. A field that fails to parse leaves that value untouched
						// and skips its send, but the band cursor still advances.
						if (double.TryParse(array3[5], out var result3))
						{
							ClampFrequency(ref result3);
							RewMessages = RewMessages + string.Format(StringTable.Get(913111270), array3[3], num, num3 + 1) + Environment.NewLine;
							for (i = 0; i != 8; i++)
							{
								if (channelSelected[i])
								{
									EqualizerViewModel3.Bands[num3].Frequencies[i] = result3;
									EqualizerViewModel3.Bands[num3].FilterTypes[i] = FilterType.filter_type_parametric;
								}
							}
							EqualizerViewModel3.SendFrequencies(num3, false);
						}
						if (double.TryParse(array3[8], out var result4))
						{
							ClampGain(ref result4);
							for (i = 0; i != 8; i++)
							{
								if (channelSelected[i])
								{
									EqualizerViewModel3.Bands[num3].Gains[i] = result4;
								}
							}
							EqualizerViewModel3.SendGains(num3, false);
						}
						if (double.TryParse(array3[11], out var result5))
						{
							ClampBandwidth(ref result5);
							for (i = 0; i != 8; i++)
							{
								if (channelSelected[i])
								{
									EqualizerViewModel3.Bands[num3].Bandwidths[i] = result5;
								}
							}
							EqualizerViewModel3.SendQ(num3, false);
						}
						num3++;
					}
					else if (text2 == StringTable.Get(913111240) || text2 == StringTable.Get(913111281))
					{
						RewMessages = RewMessages + StringTable.Get(913110793) + array3[3] + StringTable.Get(913110829) + Environment.NewLine;
					}
					else if (text2 == StringTable.Get(913111115))
					{
						// This type becomes a second-order all-pass, with frequency from field 5
						// and Q from field 8; no gain is written.
						if (double.TryParse(array3[5], out var result))
						{
							RewMessages = RewMessages + string.Format(StringTable.Get(913111270), array3[3], num, num3 + 1) + Environment.NewLine;
							ClampFrequency(ref result);
							for (i = 0; i != 8; i++)
							{
								if (channelSelected[i])
								{
									EqualizerViewModel3.Bands[num3].Frequencies[i] = result;
									EqualizerViewModel3.Bands[num3].FilterTypes[i] = FilterType.filter_type_2nd_all_pass;
								}
							}
							EqualizerViewModel3.SendFrequencies(num3, false);
						}
						if (double.TryParse(array3[8], out var result2))
						{
							ClampBandwidth(ref result2);
							for (i = 0; i != 8; i++)
							{
								if (channelSelected[i])
								{
									EqualizerViewModel3.Bands[num3].Bandwidths[i] = result2;
								}
							}
							EqualizerViewModel3.SendQ(num3, false);
						}
						num3++;
					}
					else
					{
						RewMessages = RewMessages + StringTable.Get(913111223) + array[num2] + Environment.NewLine;
					}
				}
			}
			// After the per-band sends, refreshes every band view and resends all bands.
			EqualizerViewModel2.UpdateAllBands();
			DeviceLink.Context.Equalizer.SendAllBands();
		}
		catch
		{
			// num2 is zero-based, so +1 gives the file's line number; num is the last filter
			// number parsed.
			System.Windows.MessageBox.Show(string.Format(StringTable.Get(913110879), num2 + 1, num));
		}
	}
}
