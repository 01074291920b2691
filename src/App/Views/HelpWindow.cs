using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace App.Views
{
	/// <summary>Shows a help text (its model's Content_Text) in a window of its own.</summary>
	public sealed class HelpWindow : Window
	{
		public HelpText ebg { get; } = new HelpText();

		public HelpWindow(string title)
		{
			Title = title;
			Width = 500;
			Height = 400;
			DataContext = ebg;
			TextBox text = new TextBox { IsReadOnly = true, TextWrapping = TextWrapping.Wrap, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
			text.SetBinding(TextBox.TextProperty, new Binding(nameof(HelpText.Content_Text)) { Mode = BindingMode.OneWay });
			Content = text;
		}
	}

	public sealed class HelpText : ObservableBase
	{
		private string contentText = string.Empty;

		public string Content_Text
		{
			get { return contentText; }
			set { SetField(ref contentText, value, nameof(Content_Text)); }
		}
	}
}
