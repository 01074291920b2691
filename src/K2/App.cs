using System;
using System.Windows;

namespace K2;

/// <summary>The program: runs the main window (which creates the Device).</summary>
public sealed class App : Application
{
	[STAThread]
	public static void Main()
	{
		App app = new();
		global::App.Views.MainWindow4 window = new();
		// a second instance brings the first to the front and closes itself in the window's constructor
		if (window.Controller == null)
			return;
		app.Run(window);
	}
}
