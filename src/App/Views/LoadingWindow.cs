/*
 * Plain loading window that only loads its XAML layout.
 */
using System.Windows;

namespace App.Views
{
	public sealed partial class LoadingWindow : Window
	{
		public LoadingWindow()
		{
			this.InitializeComponent();
		}
	}
}
