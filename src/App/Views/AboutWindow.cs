/*
 * Shows an about dialog bound to the given view model and opens clicked links outside the app.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;

namespace App.Views
{
	public sealed partial class AboutWindow : Window
	{
		public AboutWindow(EqualizerViewModel model)
		{
			this.InitializeComponent();
			base.DataContext = model;
		}

		private void OnRequestNavigate(object sender, RequestNavigateEventArgs e)
		{
			Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
			// Marking it handled stops WPF from navigating in place.
			e.Handled = true;
		}
	}
}
