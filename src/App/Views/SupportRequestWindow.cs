using System.Windows;

namespace App.Views
{
	/// <summary>The support request form: name, e-mail and message, sent with the logs and settings (SupportRequestViewModel).</summary>
	public sealed partial class SupportRequestWindow : Window
	{
		public SupportRequestWindow()
		{
			this.InitializeComponent();
			base.DataContext = new SupportRequestViewModel(this);
		}
	}
}
