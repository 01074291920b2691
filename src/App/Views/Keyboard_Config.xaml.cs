/*
 * User control whose constructor mode selects the LedViewModel it binds to; clicking an LED
 * toggles that LED's link for the same mode in DeviceLink.Context.EquEditor.
 */
using NLog;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Views
{
    /// <summary>
    /// Interaction logic for Keyboard_Config.xaml
    /// </summary>
    public sealed partial class LedBankView : UserControl
    {
        int Mode = 0;
        public LedViewModel viewModel;

        public LedBankView(int mode)
        {
            Mode = mode;
            viewModel = new LedViewModel(mode);
            // DataContext is set before InitializeComponent, so bindings created while the XAML
            // loads already find the view model.
            this.DataContext = viewModel;
            InitializeComponent();
        }

        private void Led0_MouseDown(object sender, MouseButtonEventArgs e)
        {
            LedControl.Led L = (LedControl.Led)sender;
            DeviceLink.Context.EquEditor.ToggleLinked(Mode, L.Uid);
        }
    }
}
