using System.Windows;

namespace App.Views
{
	/// <summary>The signal generator window (SignalGenViewModel): sweep, sine, pink noise and the test filters.</summary>
	public sealed partial class MainWindow2 : Window
	{
		public MainWindow2()
		{
			this.InitializeComponent();
			base.DataContext = new SignalGenViewModel(this);
		}
	}
}
