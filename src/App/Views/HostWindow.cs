/*
 * Main window whose data context is the Model field, already created by its initializer before the
 * XAML loads.
 */
using System.Windows;

namespace App.Views
{
	public sealed partial class HostWindow : Window
	{
		public HostWindow()
		{
			base.DataContext = this.Model;
			this.InitializeComponent();
		}

		public MainModel Model = new MainModel();
	}
}
