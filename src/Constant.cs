/// <summary>EqualizerViewModel2's property names (for its change notifications) and the plot help page.</summary>
public static class Constant
{
    /// <summary>The plot help page, beside the program (its web address is not known).</summary>
    public const string wikiPlotPage = "PlotHelp.html";
    public const string GainPlot = "Series_Color_";
    public const string GainPlotMethod = "Gain_Plot_Enabled_{0}";
    public const string PhasePlot = "Phase_Plot_Enabled_{0}";
    public const string GainPlot0 = "Gain_Plot_Enabled_0";
    public const string GainPlot1 = "Gain_Plot_Enabled_1";
    public const string GainPlot2 = "Gain_Plot_Enabled_2";
    public const string GainPlot3 = "Gain_Plot_Enabled_3";
    public const string GainPlot4 = "Gain_Plot_Enabled_4";
    public const string GainPlot5 = "Gain_Plot_Enabled_5";
    public const string GainPlot6 = "Gain_Plot_Enabled_6";
    public const string GainPlot7 = "Gain_Plot_Enabled_7";
    public const string PhasePlot0 = "Phase_Plot_Enabled_0";
    public const string PhasePlot1 = "Phase_Plot_Enabled_1";
    public const string PhasePlot2 = "Phase_Plot_Enabled_2";
    public const string PhasePlot3 = "Phase_Plot_Enabled_3";
    public const string PhasePlot4 = "Phase_Plot_Enabled_4";
    public const string PhasePlot5 = "Phase_Plot_Enabled_5";
    public const string PhasePlot6 = "Phase_Plot_Enabled_6";
    public const string PhasePlot7 = "Phase_Plot_Enabled_7";
    public const string DataSeries0 = "DataSeries0";
    public const string DataSeries1 = "DataSeries1";
    public const string DataSeries2 = "DataSeries2";
    public const string DataSeries3 = "DataSeries3";
    public const string DataSeries4 = "DataSeries4";
    public const string DataSeries5 = "DataSeries5";
    public const string DataSeries6 = "DataSeries6";
    public const string DataSeries7 = "DataSeries7";
    public const string PhaseDataSeries0 = "Phase_DataSeries0";
    public const string PhaseDataSeries1 = "Phase_DataSeries1";
    public const string PhaseDataSeries2 = "Phase_DataSeries2";
    public const string PhaseDataSeries3 = "Phase_DataSeries3";
    public const string PhaseDataSeries4 = "Phase_DataSeries4";
    public const string PhaseDataSeries5 = "Phase_DataSeries5";
    public const string PhaseDataSeries6 = "Phase_DataSeries6";
    public const string PhaseDataSeries7 = "Phase_DataSeries7";
    public const string Legend_IsVisible = "Legend_IsVisible";
    public const string LegendWidth = "Legend_Grid_Width";
    public const string PlotMargin = "Plot_Margin";
    public const string LabelWidth = "Label_Width";
    public const string IncludeEqualizer = "Include_Equalizer";
    public const string IncludeSingleBandEnabled = "Single_Band_Checkbox_IsEnabled";
    public const string IncludeSingleBand = "Include_Singled_Band";
    public const string IncludePhase = "Include_Phase";
    public const string IncludeCrossovers = "Include_Crossovers";
    public const string PlotTopmost = "Plot_Topmost";
    public const string IncludeTone = "Include_Tone_Controls";
}
