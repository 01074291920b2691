/*
 * Moves keyboard focus through fixed vertical chains of sliders and value boxes. Tab or Down steps
 * to the next control, and Shift+Tab or Up steps to the previous one. The preview focus handler
 * records whichever element just gained focus, and the preview key handler reads that record to
 * pick the target. The side sliders and the lead slider have no chain of their own and feed into
 * the main slider column instead.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System;

namespace App.Views {
    /// <summary>
    /// Interaction logic for TuningControl.xaml
    /// </summary>
    public sealed partial class GridNavigationView : UserControl {
        public GridNavigationView() {
            InitializeComponent();
        }
        /// <summary>
        /// Matching uses the exact runtime type, so a class derived from Slider or TextBox gets no
        /// custom navigation.
        /// </summary>
        private void HandlePreviewKeyDown(object sender, KeyEventArgs e) {
            Type focusedType = focusedElement.GetType();

            if (focusedType == typeof(Slider)) {
                Slider slider = (Slider)focusedElement;

                // Modifiers must be exactly none, so Ctrl+Tab falls through to default handling.
                // For example, UpperSlider plus Down focuses MiddleSlider.
                if ((e.Key == Key.Tab && Keyboard.Modifiers == 0) || e.Key == Key.Down) {
                    // Set before the lookup, so a focused slider missing from the table below
                    // swallows the key without moving focus.
                    e.Handled = true;
                    if (Equals(slider, BottomSlider)) { return; }
                    // Each test compares the slider captured before focus moves, so one key press
                    // moves focus only once, even if Focus changes the recorded element.
                    if (Equals(slider, LeadSlider)) { UpperSlider.Focus(); }
                    if (Equals(slider, UpperSlider)) { MiddleSlider.Focus(); }
                    if (Equals(slider, MiddleSlider)) { LowerSlider.Focus(); }
                    if (Equals(slider, LowerSlider)) { BottomSlider.Focus(); }

                    if (Equals(slider, UpperSideSlider)) { MiddleSlider.Focus(); }
                    if (Equals(slider, MiddleSideSlider)) { LowerSlider.Focus(); }
                    if (Equals(slider, LowerSideSlider)) { BottomSlider.Focus(); }
                    return;
                }
                if ((e.Key == Key.Tab && Keyboard.Modifiers == ModifierKeys.Shift) || e.Key == Key.Up) {
                    e.Handled = true;
                    // UpperSlider is the top of the column, so Up stops here. LeadSlider also goes
                    // up to UpperSlider.
                    if (Equals(slider, UpperSlider)) { return; }

                    if (Equals(slider, MiddleSlider)) { UpperSlider.Focus(); }
                    if (Equals(slider, LowerSlider)) { MiddleSlider.Focus(); }
                    if (Equals(slider, BottomSlider)) { LowerSlider.Focus(); }

                    if (Equals(slider, LowerSideSlider)) { LowerSlider.Focus(); }
                    if (Equals(slider, MiddleSideSlider)) { MiddleSlider.Focus(); }

                    if (Equals(slider, UpperSideSlider)) { UpperSlider.Focus(); }
                    if (Equals(slider, LeadSlider)) { UpperSlider.Focus(); }
                }
            }
            if (focusedType == typeof(TextBox)) {
                TextBox textBox = (TextBox)focusedElement;


                if ((e.Key == Key.Tab && Keyboard.Modifiers == 0) || e.Key == Key.Down) {
                    e.Handled = true;
                    if (Equals(textBox, BottomValueBox)) { return; }
                    if (Equals(textBox, UpperValueBox)) { MiddleValueBox.Focus(); }
                    if (Equals(textBox, MiddleValueBox)) { LowerValueBox.Focus(); }
                    if (Equals(textBox, LowerValueBox)) { BottomValueBox.Focus(); }
                    return;
                }
                if ((e.Key == Key.Tab && Keyboard.Modifiers == ModifierKeys.Shift) || e.Key == Key.Up) {
                    e.Handled = true;
                    if (Equals(textBox, UpperValueBox)) { return; }
                    if (Equals(textBox, BottomValueBox)) { LowerValueBox.Focus(); }
                    if (Equals(textBox, LowerValueBox)) { MiddleValueBox.Focus(); }
                    if (Equals(textBox, MiddleValueBox)) { UpperValueBox.Focus(); }
                }
            }
        }
        private object focusedElement;
        private void HandlePreviewGotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) {
            focusedElement = e.NewFocus;
        }
    }
}
