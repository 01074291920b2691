/*
 * A WPF window that loads its XAML-defined layout when constructed.
 */
namespace App.Views
{
    public sealed partial class MainWindow3 : global::System.Windows.Window
    {
        public MainWindow3()
        {
            // Named elements from the XAML are only usable after this call.
            InitializeComponent();
        }

        private void OnClosed(object sender, global::System.EventArgs e)
        {
        }
    }
}
