/*
 * Shows an about window bound to an AboutModel, and opens any clicked hyperlink outside the app.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace App.Views {
    /// <summary>
    /// Interaction logic for SettingsMenu.xaml
    /// </summary>
    public sealed partial class AboutWindow2 : Window {
        public AboutWindow2() {
            AboutModel model = new AboutModel();
            InitializeComponent();
            DataContext = model;
            
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e) {
            // Hands the absolute URI string to the shell. Marking the event handled stops the
            // window from trying to navigate itself.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }
    }
}
