/*
 * Window bound to a new WindowModel; closing it clears the shared context's reference to it.
 */
using System.ComponentModel;
using System.Windows;

namespace App.Views
{
	public sealed partial class ModelWindow : Window
	{
		public ModelWindow()
		{
			this.InitializeComponent();
			this.Model = new WindowModel();
			base.DataContext = this.Model;
		}

		private void OnClosing(object sender, CancelEventArgs e)
		{
			DeviceLink.Context.ModelWindow = null;
		}

		public WindowModel Model;
	}
}
