// Stand-in for LedControl.Led (the LedControl assembly, not served by any registry): a plain WPF control.
// K2 places it in XAML (Keyboard_Config.xaml, MainWindow4) and uses only what every UIElement has
// (Uid, MouseDown, MouseLeftButtonDown).
using System.Windows.Controls;

namespace LedControl
{
	public class Led : Control
	{
	}
}
