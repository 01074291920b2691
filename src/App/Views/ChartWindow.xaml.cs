/*
 * Opens a chart window for one Device by wrapping it in a ChartViewModel and binding that model to
 * the ChartGrid.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using SciChart.Charting.Visuals.RenderableSeries;
using SciChart.Data.Model;

namespace App.Views
{
/// <summary>
	/// ChartWindow.xaml 的交互逻辑
	/// </summary>
	public sealed partial class ChartWindow : System.Windows.Window, IComponentConnector
	{
        ChartViewModel viewModel;
        public ChartWindow(Device chartData)
        {
            viewModel = new ChartViewModel(chartData);
            InitializeComponent();
            // ChartGrid exists only after InitializeComponent runs, so the binding must come after
            // it.
            this.ChartGrid.DataContext = viewModel;
        }
	}
}
