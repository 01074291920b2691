using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace App.Views {
    /// <summary>
    /// Interaction logic for PowerShedOverlay.xaml
    /// </summary>
    public sealed partial class OptionsWindow : Window {
        MeterPanelViewModel owner;
        public OptionsWindow(MeterPanelViewModel meterPanel)
        {
            owner = meterPanel;
            InitializeComponent();
            PrimaryPanel.DataContext = DeviceLink.Context.Settings;
            SecondaryPanel.DataContext = DeviceLink.Context.ColorPalette;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // null out the reference when the window closes
            owner.optionsWindow = null;
        }
    }
}
