/*
 * Drives ten chart meters and exposes their labels, label brushes, label opacity and font size to
 * bindings. ApplySeriesData clamps a reading to -60..6, turns it into a row of unit-height points
 * whose count sets the bar length, and swaps that series into the matching surface with a tooltip
 * of the raw value. Construction empties every meter and fills in default labels and white
 * brushes. Refresh replays values held in SerialNumbers, and resizing rescales the label font.
 */
using App.Views;
using Apex.MVVM;
using K2.Properties;
using SciChart.Charting.Model.DataSeries;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

public sealed class MeterPanelViewModel : ObservableBase
{
	
	/// <summary>
	/// The command is created executable, and settings changes to Meter_Label_Opacity are relayed
	/// as Label_Opacity notifications so that bound opacity follows edits made elsewhere.
	/// </summary>
	public MeterPanelViewModel(MeterChartHost host)
	{
		this.meterChartHost = host;
		this.meterOptionsCommand = new Command(new Action(this.ToggleOptionsWindow), true);
		this.InitializeMeters();
		Settings.Default.PropertyChanged += (sender, e) => { if (e.PropertyName == "Meter_Label_Opacity") this.RaisePropertyChanged("Label_Opacity"); };
	}

	
	public ICommand MeterOptions
	{
		get
		{
			return this.meterOptionsCommand;
		}
	}

	
	/// <summary>
	/// Each Meter_Label_N property reads and writes slot N of meterLabels and notifies under its
	/// own name.
	/// </summary>
	public string Meter_Label_0
	{
		get
		{
			return this.meterLabels[0];
		}
		set
		{
			this.meterLabels[0] = value;
			this.RaisePropertyChanged(nameof(Meter_Label_0));
		}
	}

	
	public string Meter_Label_1
	{
		get
		{
			return this.meterLabels[1];
		}
		set
		{
			this.meterLabels[1] = value;
			this.RaisePropertyChanged(nameof(Meter_Label_1));
		}
	}

	
	public string Meter_Label_2
	{
		get
		{
			return this.meterLabels[2];
		}
		set
		{
			this.meterLabels[2] = value;
			this.RaisePropertyChanged(nameof(Meter_Label_2));
		}
	}

	
	public string Meter_Label_3
	{
		get
		{
			return this.meterLabels[3];
		}
		set
		{
			this.meterLabels[3] = value;
			this.RaisePropertyChanged(nameof(Meter_Label_3));
		}
	}

	
	public string Meter_Label_4
	{
		get
		{
			return this.meterLabels[4];
		}
		set
		{
			this.meterLabels[4] = value;
			this.RaisePropertyChanged(nameof(Meter_Label_4));
		}
	}

	
	public string Meter_Label_5
	{
		get
		{
			return this.meterLabels[5];
		}
		set
		{
			this.meterLabels[5] = value;
			this.RaisePropertyChanged(nameof(Meter_Label_5));
		}
	}

	
	public string Meter_Label_6
	{
		get
		{
			return this.meterLabels[6];
		}
		set
		{
			this.meterLabels[6] = value;
			this.RaisePropertyChanged(nameof(Meter_Label_6));
		}
	}

	
	public string Meter_Label_7
	{
		get
		{
			return this.meterLabels[7];
		}
		set
		{
			this.meterLabels[7] = value;
			this.RaisePropertyChanged(nameof(Meter_Label_7));
		}
	}

	
	public string Meter_Label_8
	{
		get
		{
			return this.meterLabels[8];
		}
		set
		{
			this.meterLabels[8] = value;
			this.RaisePropertyChanged(nameof(Meter_Label_8));
		}
	}

	
	public string Meter_Label_9
	{
		get
		{
			return this.meterLabels[9];
		}
		set
		{
			this.meterLabels[9] = value;
			this.RaisePropertyChanged(nameof(Meter_Label_9));
		}
	}

	
	/// <summary>
	/// Brush properties are read-only, so set meterLabelBrushes directly and then call
	/// RefreshLabels, since array writes raise no notification.
	/// </summary>
	public Brush Meter_Label_Brush_0
	{
		get
		{
			return this.meterLabelBrushes[0];
		}
	}

	
	public Brush Meter_Label_Brush_1
	{
		get
		{
			return this.meterLabelBrushes[1];
		}
	}

	
	public Brush Meter_Label_Brush_2
	{
		get
		{
			return this.meterLabelBrushes[2];
		}
	}

	
	public Brush Meter_Label_Brush_3
	{
		get
		{
			return this.meterLabelBrushes[3];
		}
	}

	
	public Brush Meter_Label_Brush_4
	{
		get
		{
			return this.meterLabelBrushes[4];
		}
	}

	
	public Brush Meter_Label_Brush_5
	{
		get
		{
			return this.meterLabelBrushes[5];
		}
	}

	
	public Brush Meter_Label_Brush_6
	{
		get
		{
			return this.meterLabelBrushes[6];
		}
	}

	
	public Brush Meter_Label_Brush_7
	{
		get
		{
			return this.meterLabelBrushes[7];
		}
	}

	
	public Brush Meter_Label_Brush_8
	{
		get
		{
			return this.meterLabelBrushes[8];
		}
	}

	
	public Brush Meter_Label_Brush_9
	{
		get
		{
			return this.meterLabelBrushes[9];
		}
	}

	
	/// <summary>
	/// Opens a new OptionsWindow bound to this view model when none is tracked; otherwise closes
	/// the tracked one and forgets it.
	/// </summary>
	public void ToggleOptionsWindow()
	{
		if (this.optionsWindow == null)
		{
			this.optionsWindow = new OptionsWindow(this);
			this.optionsWindow.Show();
			return;
		}
		this.optionsWindow.Close();
		this.optionsWindow = null;
	}

	
	public void RefreshLabels()
	{
		// The built names match the Meter_Label_N and Meter_Label_Brush_N properties for N from 0
		// to 9.
		for (int b = 0; b != 10; b++)
		{
			this.RaisePropertyChanged("Meter_Label_" + b.ToString());
			this.RaisePropertyChanged("Meter_Label_Brush_" + b.ToString());
		}
	}

	
	/// <summary>
	/// Backed by the application settings; the setter notifies, and the constructor's handler
	/// notifies again when the setting changes.
	/// </summary>
	public double Label_Opacity
	{
		get
		{
			return Settings.Default.Meter_Label_Opacity;
		}
		set
		{
			Settings.Default.Meter_Label_Opacity = value;
			this.RaisePropertyChanged(nameof(Label_Opacity));
		}
	}

	
	public void ApplySeriesData(int meter, double value)
	{
		// The text is formatted before clamping, so the tooltip shows the raw value; for example,
		// -72.456 becomes -72.46.
		string text = string.Format("{0:#####0.00}", value);
		value = ((value < -60.0) ? -60.0 : value);
		value = ((value > 6.0) ? 6.0 : value);
		// The point count sets the bar length: -60 gives 0.5, so 0; 6 gives 33.5, so 33; -10 gives
		// 25.5, so 25.
		int num = (int)(value / 2.0 + 30.5);
		// A count of 1, from readings between -59 and just under -57, drops to 0, so these show no
		// bar.
		num = ((num == 1) ? 0 : num);
		// Points run from x = 0 to num-1, all at y = 1.
		XyDataSeries<int, int> xyDataSeries = new XyDataSeries<int, int>();
		int[] array = new int[num];
		int[] array2 = new int[num];
		for (int i = 0; i != num; i++)
		{
			array[i] = i;
			array2[i] = 1;
		}
		xyDataSeries.Append(array, array2);
		// The series and tooltip change inside SuspendUpdates, so the surface redraws once when
		// the block ends; for meters outside 0..9 the built series is discarded.
		switch (meter)
		{
		case 0:
			using (this.meterChartHost.Meter0Surface.SuspendUpdates())
			{
				this.meterChartHost.Meter0Series.DataSeries = xyDataSeries;
				this.meterChartHost.Meter0Surface.ToolTip = text;
			}
			break;
		case 1:
			using (this.meterChartHost.Meter1Surface.SuspendUpdates())
			{
				this.meterChartHost.Meter1Series.DataSeries = xyDataSeries;
				this.meterChartHost.Meter1Surface.ToolTip = text;
			}
			break;
		case 2:
			using (this.meterChartHost.Meter2Surface.SuspendUpdates())
			{
				this.meterChartHost.Meter2Series.DataSeries = xyDataSeries;
				this.meterChartHost.Meter2Surface.ToolTip = text;
			}
			break;
		case 3:
			using (this.meterChartHost.Meter3Surface.SuspendUpdates())
			{
				this.meterChartHost.Meter3Series.DataSeries = xyDataSeries;
				this.meterChartHost.Meter3Surface.ToolTip = text;
			}
			break;
		case 4:
			using (this.meterChartHost.Meter4Surface.SuspendUpdates())
			{
				this.meterChartHost.Meter4Series.DataSeries = xyDataSeries;
				this.meterChartHost.Meter4Surface.ToolTip = text;
			}
			break;
		case 5:
			using (this.meterChartHost.Meter5Surface.SuspendUpdates())
			{
				this.meterChartHost.Meter5Series.DataSeries = xyDataSeries;
				this.meterChartHost.Meter5Surface.ToolTip = text;
			}
			break;
		case 6:
			using (this.meterChartHost.Meter6Surface.SuspendUpdates())
			{
				this.meterChartHost.Meter6Series.DataSeries = xyDataSeries;
				this.meterChartHost.Meter6Surface.ToolTip = text;
			}
			break;
		case 7:
			using (this.meterChartHost.Meter7Surface.SuspendUpdates())
			{
				this.meterChartHost.Meter7Series.DataSeries = xyDataSeries;
				this.meterChartHost.Meter7Surface.ToolTip = text;
			}
			break;
		case 8:
			using (this.meterChartHost.Meter8Surface.SuspendUpdates())
			{
				this.meterChartHost.Meter8Series.DataSeries = xyDataSeries;
				this.meterChartHost.Meter8Surface.ToolTip = text;
			}
			break;
		case 9:
			using (this.meterChartHost.Meter9Surface.SuspendUpdates())
			{
				this.meterChartHost.Meter9Series.DataSeries = xyDataSeries;
				this.meterChartHost.Meter9Surface.ToolTip = text;
			}
			break;
		default:
			return;
		}
	}

	
	public void ResetMeters()
	{
		// A reading of -60 gives zero points, which empties every bar and sets each tooltip to
		// -60.00.
		for (int meter = 0; meter != 10; meter++)
		{
			this.ApplySeriesData(meter, -60.0);
		}
	}

	
	public void InitializeMeters()
	{
		for (int meter = 0; meter != 10; meter++)
		{
			this.ApplySeriesData(meter, -60.0);
			// Labels are numbered from 1, so meter 0 shows the Meter resource text followed by 1.
			this.meterLabels[meter] = Resources.Meter + (meter + 1).ToString();
			this.meterLabelBrushes[meter] = Brushes.White;
		}
	}

	
	/// <summary>Shows the summary values last copied into SerialNumbers.</summary>
	public void Refresh()
	{
		// Stored entries are clamped the same way as live readings; unset entries are 0, which
		// draws 30 points.
		for (int meter = 0; meter != 10; meter++)
		{
			this.ApplySeriesData(meter, this.SerialNumbers[meter]);
		}
	}

	
	public void OnMeterResized(SizeChangedEventArgs e)
	{
		// The font scales with width; for example, a meter 250 wide gets size 20, and every label
		// binding is then notified again.
		this.Meter_Font_Size = e.NewSize.Width / 12.5;
		this.RefreshLabels();
	}

	
	public double Meter_Font_Size
	{
		get
		{
			return this.meterFontSize;
		}
		set
		{
			base.SetField<double>(ref this.meterFontSize, value, nameof(Meter_Font_Size));
		}
	}

	
	private MeterChartHost meterChartHost;

	
	/// <summary>
	/// Indexed by meter number and read here only by Refresh; fill the entries before calling it.
	/// </summary>
	public double[] SerialNumbers { get; } = new double[10];

	
	public Window DetailWindow;

	
	private readonly ICommand meterOptionsCommand;

	
	public OptionsWindow optionsWindow;

	
	/// <summary>
	/// Writing an element directly raises no notification, so call RefreshLabels afterwards.
	/// </summary>
	public string[] meterLabels = new string[10];

	
	public Brush[] meterLabelBrushes = new Brush[10];

	
	/// <summary>
	/// Used until OnMeterResized first runs.
	/// </summary>
	private double meterFontSize = 16.0;
}
