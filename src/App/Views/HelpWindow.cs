using System.Windows;

namespace App.Views
{
	/// <summary>A help window: its title and the help text it shows (Model.Content_Text).</summary>
	public sealed partial class HelpWindow : Window
	{
		public HelpWindow(string title)
		{
			this.InitializeComponent();
			base.Title = title;
			base.DataContext = this.Model;
		}

		public HelpContent Model = new HelpContent();
	}
}
