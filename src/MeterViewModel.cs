/*
 * Drives eight bar meters and their labels on a MeterView. UpdateMeterSeries clamps a level to
 * -60..+6, turns it into a bar count and replaces one surface's data series. Refresh does this for
 * all eight values in Levels, while ResetMeters and InitializeMeters draw every meter at the
 * floor. Label text and brushes sit in two eight-slot arrays behind indexed properties.
 * RaiseLabelChanges re-notifies all of them, and OnSizeChanged calls it after recomputing the font
 * size.
 */
using SciChart.Charting;
using System.Windows;
using System.Windows.Media;
using SciChart.Core.Framework;
using SciChart.Charting.Model.DataSeries;
using App.Views;

public sealed class MeterViewModel : ObservableBase
{
    private MeterView mw;

    /// <summary>
    /// These public arrays back the Meter_Label_* and Meter_Label_Brush_* properties; writing them
    /// directly raises nothing, so call RaiseLabelChanges afterwards.
    /// </summary>
    public string[] labels = new string[8];
    public Brush[] labelBrushes = new Brush[8];
    /// <summary>
    /// Starts at 16 and is replaced by a tenth of the view width on each resize.
    /// </summary>
    double fontmultiplier = 16;


    public MeterViewModel(MeterView mw)
    {
        this.mw = mw;

        // Fills labels, brushes and floor-level meters before any binding reads them, without
        // raising notifications.
        InitializeMeters();
        // Forwards a change of the stored Meter_Label_Opacity setting as Label_Opacity, so bound
        // views follow edits made elsewhere.
        K2.Properties.Settings.Default.PropertyChanged += (sender, e) => { if (e.PropertyName == "Meter_Label_Opacity") RaisePropertyChanged("Label_Opacity"); };
    }

    public string Meter_Label_0
    {
        get { return labels[0]; }
        set { labels[0] = value; RaisePropertyChanged("Meter_Label_0"); }
    }

    public string Meter_Label_1
    {
        get { return labels[1]; }
        set { labels[1] = value; RaisePropertyChanged("Meter_Label_1"); }
    }

    public string Meter_Label_2
    {
        get { return labels[2]; }
        set { labels[2] = value; RaisePropertyChanged("Meter_Label_2"); }
    }

    public string Meter_Label_3
    {
        get { return labels[3]; }
        set { labels[3] = value; RaisePropertyChanged("Meter_Label_3"); }
    }

    public string Meter_Label_4
    {
        get { return labels[4]; }
        set { labels[4] = value; RaisePropertyChanged("Meter_Label_4"); }
    }

    public string Meter_Label_5
    {
        get { return labels[5]; }
        set { labels[5] = value; RaisePropertyChanged("Meter_Label_5"); }
    }

    public string Meter_Label_6
    {
        get { return labels[6]; }
        set { labels[6] = value; RaisePropertyChanged("Meter_Label_6"); }
    }

    public string Meter_Label_7
    {
        get { return labels[7]; }
        set { labels[7] = value; RaisePropertyChanged("Meter_Label_7"); }
    }
    /// <summary>
    /// The brush properties are read-only; to change one, replace its entry in labelBrushes and
    /// call RaiseLabelChanges.
    /// </summary>
    public Brush Meter_Label_Brush_0
    {
        get { return labelBrushes[0]; }
    }
    public Brush Meter_Label_Brush_1
    {
        get { return labelBrushes[1]; }
    }
    public Brush Meter_Label_Brush_2
    {
        get { return labelBrushes[2]; }
    }
    public Brush Meter_Label_Brush_3
    {
        get { return labelBrushes[3]; }
    }
    public Brush Meter_Label_Brush_4
    {
        get { return labelBrushes[4]; }
    }
    public Brush Meter_Label_Brush_5
    {
        get { return labelBrushes[5]; }
    }
    public Brush Meter_Label_Brush_6
    {
        get { return labelBrushes[6]; }
    }
    public Brush Meter_Label_Brush_7
    {
        get { return labelBrushes[7]; }
    }

    public void RaiseLabelChanges()
    {
        for (int ch = 0; ch != 8; ++ch)
        {
            RaisePropertyChanged("Meter_Label_Brush_" + ch.ToString());
            RaisePropertyChanged("Meter_Label_" + ch.ToString());
        }
    }


    public double Label_Opacity
    {
        get { return K2.Properties.Settings.Default.Meter_Label_Opacity; }
        set { K2.Properties.Settings.Default.Meter_Label_Opacity = value; RaisePropertyChanged("Label_Opacity"); }
    }


    public void UpdateMeterSeries(
        int Meter_No,
        double meter_value
    )
    {
        // Built before clamping, so the tooltip shows the value as passed in.
        string tooltip = string.Format("--Metering calcs--\n20 * log10({0:F3} / (1 / 40.93)) = {0:F3}", meter_value);

        // keep in range of -60 to +6
        meter_value = (meter_value < -60) ? -60 : meter_value;
        meter_value = (meter_value > 6) ? 6 : meter_value;

        int i;
        // Half a bar per dB, offset by 30.5: -60 gives 0.5, cast to 0; 0 gives 30; +6 gives 33.5,
        // cast to 33. Clamping keeps the sum positive, so the cast acts as a floor.
        int bars_count = (int)((meter_value / 2) + 30.5);
        // A single bar (levels from -59 up to just under -57) is shown as none, so the first
        // visible step is two bars at -57.
        bars_count = bars_count == 1 ? 0 : bars_count;

        #region Create CAR DataSeries
        var Scale_ABL = new XyDataSeries<int, int>();

        int[] meter_No = new int[bars_count];
        int[] meter_value_i = new int[bars_count];

        // Each bar is a point at x = index with height 1, so the series length alone encodes the
        // level.
        for (i = 0; i != bars_count; i++)
        {
            meter_No[i] = i;
            meter_value_i[i] = 1;
        }

        Scale_ABL.Append(meter_No, meter_value_i);

        // Meter numbers 0 to 7 map to surfaces ML22 to ML29, and any other number matches no case,
        // so its series is dropped. SuspendUpdates holds redraws until both the series and the
        // tooltip are set.
        switch (Meter_No)
        {
            case 0:
                using (mw.ML22_Surface.SuspendUpdates())
                {
                    mw.ML22_Renderable_Series.DataSeries = Scale_ABL;
                    mw.ML22_Surface.ToolTip = tooltip;
                } break;

            case 1:
                using (mw.ML23_Surface.SuspendUpdates())
                {
                    mw.ML23_Renderable_Series.DataSeries = Scale_ABL;
                    mw.ML23_Surface.ToolTip = tooltip;
                } break;

            case 2:
                using (mw.ML24_Surface.SuspendUpdates())
                {
                    mw.ML24_Renderable_Series.DataSeries = Scale_ABL;
                    mw.ML24_Surface.ToolTip = tooltip;
                } break;

            case 3:
                using (mw.ML25_Surface.SuspendUpdates())
                {
                    mw.ML25_Renderable_Series.DataSeries = Scale_ABL;
                    mw.ML25_Surface.ToolTip = tooltip;
                } break;

            case 4:
                using (mw.ML26_Surface.SuspendUpdates())
                {
                    mw.ML26_Renderable_Series.DataSeries = Scale_ABL;
                    mw.ML26_Surface.ToolTip = tooltip;
                } break;

            case 5:
                using (mw.ML27_Surface.SuspendUpdates())
                {
                    mw.ML27_Renderable_Series.DataSeries = Scale_ABL;
                    mw.ML27_Surface.ToolTip = tooltip;
                } break;

            case 6:
                using (mw.ML28_Surface.SuspendUpdates())
                {
                    mw.ML28_Renderable_Series.DataSeries = Scale_ABL;
                    mw.ML28_Surface.ToolTip = tooltip;
                } break;

            case 7:
                using (mw.ML29_Surface.SuspendUpdates())
                {
                    mw.ML29_Renderable_Series.DataSeries = Scale_ABL;
                    mw.ML29_Surface.ToolTip = tooltip;
                } break;

        }

        #endregion
    }

    /// <summary>
    /// Fixed eight-slot arrays that callers fill in place; Refresh draws from Levels, while Peaks
    /// is only re-notified, not drawn here.
    /// </summary>
    public double[] Levels { get; } = new double[8];

    public double[] Peaks { get; } = new double[8];

    /// <summary>Shows the levels and held peaks last copied into Levels and Peaks.</summary>
    public void Refresh()
    {
        // Redraws each channel from its current Levels entry, then raises Peaks so bindings
        // re-read the array.
        for (int ch = 0; ch != 8; ++ch)
        {
            UpdateMeterSeries(ch, Levels[ch]);
        }
        RaisePropertyChanged("Peaks");
    }

    public void ResetMeters()
    {
        for (int ch = 0; ch != 8; ++ch)
        {
            // Draws every meter at the -60 floor, which gives zero bars; labels are left
            // unchanged.
            UpdateMeterSeries(ch, -60);
        }
    }

    public void InitializeMeters()
    {
        for (int ch = 0; ch != 8; ++ch)
        {
            UpdateMeterSeries(ch, -60);

            // Labels read 'Amp 1' to 'Amp 8' after leading spaces, since ch + 1 makes them
            // one-based.
            labels[ch] = "   Amp " + (ch + 1).ToString();
            labelBrushes[ch] = Brushes.White;
        }
    }

    public void OnSizeChanged(SizeChangedEventArgs e)
    {
        // For a 320-wide view this gives 32; the label notifications follow so bindings re-read
        // text and brushes.
        fontmultiplier = e.NewSize.Width / 10;
        RaisePropertyChanged("Meter_Font_Size");
        RaiseLabelChanges();
    }

    public double Meter_Font_Size
    {
        get { return fontmultiplier; }
    }
}
