/*
 * Window that shows a title and a message from its two constructor strings and closes itself when
 * its button is clicked.
 */
using NLog;
using System.Windows;
using System.Windows.Controls;

namespace App.Views
{
    /// <summary>
    /// Interaction logic for Message_Window.xaml
    /// </summary>
    public sealed partial class MessageDialog : Window
    {
        public MessageDialog(string L1, string L2)
        {            
            InitializeComponent();
            // The labels are filled after InitializeComponent, which creates them.
            this.titleLabel.Content = L1;
            this.messageLabel.Content = L2;
        }

        private void B1_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
