/*
 * Opens one mixer channel's on/off and gain controls, bound by property name to the MixerChannels
 * object. The slider's range is the mixer's gain limits.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace App.Views
{
	/// <summary>The settings of one mixer channel (MixerChannelViewModel.Mix): on/off and gain.</summary>
	public sealed partial class ChannelSettingsWindow : Window
	{
		public ChannelSettingsWindow(MixerChannelViewModel owner, ref MixerChannels mixer, DataContextView.DataOptions option, int channel, int panelIndex)
		{
			this.InitializeComponent();
			base.Title = mixer.Name + " " + (channel + 1).ToString();
			base.DataContext = mixer;
			this.GainSlider.Minimum = mixer.MinGain;
			this.GainSlider.Maximum = mixer.MaxGain;
			// Paths use the zero-based channel index, while the title adds one. For channel 2, the
			// binding paths are Enable_CH2 and Gain_In_CH2 and the title ends in "3". The slider
			// and the text box share one gain path.
			this.EnableCheck.SetBinding(ToggleButton.IsCheckedProperty, "Enable_CH" + channel.ToString());
			this.GainSlider.SetBinding(RangeBase.ValueProperty, "Gain_In_CH" + channel.ToString());
			this.GainText.SetBinding(TextBox.TextProperty, "Gain_In_CH" + channel.ToString());
		}
	}
}
