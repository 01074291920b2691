/*
 * Window bound to an OutputTextBox instance. Closing it clears the shared
 * DeviceLink.Context.shellWindow reference.
 */
using System.Windows;

namespace App.Views {
    public sealed partial class ShellWindow : Window {
        public ShellWindow()
        {
            // Field initializers run first, so Data is already set here.
            DataContext = Data;
            InitializeComponent();
        }
        public OutputTextBox Data = new OutputTextBox();

        private void Window_Closed(object sender, System.EventArgs e)
        {
            // null out the reference when the window closes
            DeviceLink.Context.shellWindow = null;
        }
    }
}
