/*
 * Code-behind for a chart user control. The constructor only loads the XAML layout, so the series,
 * axes and modifiers are all defined in the markup.
 */
using System.Windows;
using System.Windows.Controls;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Visuals;
using SciChart.Data.Model;
using SciChart.Charting.Visuals.Axes;
using SciChart.Charting.ChartModifiers;
using System.Windows.Markup;
using SciChart.Charting.Visuals.RenderableSeries;
using SciChart.Core.Framework;
using SciChart.Charting.Visuals.Axes.LogarithmicAxis;

namespace App.Views {
    /// <summary>
    /// Interaction logic for HangPlot.xaml
    /// </summary>
    public sealed partial class LogarithmicChartView : UserControl {
        public LogarithmicChartView()
        {
            // Must run first so that the named XAML elements exist.
            InitializeComponent();
        }
    }
}
