/*
 * Code-behind for a user control that only loads its XAML; it keeps no state and handles no
 * events.
 */
using System.Windows;
using System.Windows.Controls;
using NLog;
using Logger = NLog.Logger;

namespace App.Views
{
    /// <summary>
    /// Interaction logic for DSP_EQ_Setting.xaml
    /// </summary>
    public sealed partial class GridPanelView : UserControl
    {
        public GridPanelView()
        {
            InitializeComponent();
        }
    }
}
