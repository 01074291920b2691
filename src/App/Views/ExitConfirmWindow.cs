/*
 * Exit confirmation dialog bound to its own ExitModel; closing it clears the shared context's
 * prompt flag, raises a property change and restarts the context's update timer.
 */
using System.ComponentModel;
using System.Windows;

namespace App.Views
{
	public sealed partial class ExitConfirmWindow : Window
	{
		public ExitConfirmWindow()
		{
			this.Model = new ExitModel();
			base.DataContext = this.Model;
			this.InitializeComponent();
		}

		private void OnClosing(object sender, CancelEventArgs e)
		{
			DeviceLink.Context.IsExitPromptOpen = false;
			DeviceLink.Context.RaisePropertyChanged("Hide Buttons Through Connection Page");
			DeviceLink.Context.UpdateTimer.Start();
		}

		public ExitModel Model;
	}
}
