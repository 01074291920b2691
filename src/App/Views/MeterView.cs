using System.Windows.Controls;

namespace App.Views
{
	/// <summary>Eight output level bars with their labels and held peaks (MeterViewModel), in the meter windows.</summary>
	public sealed partial class MeterView : UserControl
	{
		public MeterView()
		{
			this.InitializeComponent();
			this.Model = new MeterViewModel(this);
		}

		public MeterViewModel Model { get; private set; }
	}
}
