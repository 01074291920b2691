/*
 * Hosts a user control whose bindings resolve against a MixerChannelViewModel built from the
 * constructor arguments.
 */
using System.Windows.Controls;
using App.Views;

namespace App.Views {
    /// <summary>
    /// Interaction logic for ShotControl.xaml
    /// </summary>
    public sealed partial class DataContextView : UserControl {
        public MixerChannelViewModel ViewModel;

        public DataContextView(ref MixerChannels channels, DataOptions options, int firstValue, int secondValue) {
            InitializeComponent();
            // set our view model
            ViewModel = new MixerChannelViewModel(channels, options, firstValue, secondValue);
            // Set after InitializeComponent, so the view model becomes the inherited binding
            // source for every element in the control.
            DataContext = ViewModel;
        
        }
    }
}
