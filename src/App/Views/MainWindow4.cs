#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;

namespace App.Views {
    
    
    /// <summary>
    /// MainWindow4
    /// </summary>
    public sealed class MainWindow4 : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        public Device Controller;
        private readonly bool isDuplicateInstance;
        public bool IsClosing;
        private object chartOptionsFocus;
        private object chartSubTabFocus;
        private object bandFocus;
        private object toolsFocus;
        private object gridFocus;
        private int savedFilterTabIndex;
        private int savedMainTabIndex;
        private string savedStatusLabel = string.Empty;
        private System.Windows.Media.Brush savedStatusBrush = System.Windows.Media.Brushes.LightGreen;
        private bool quickNavReturned = true;
        
        internal System.Windows.Controls.Grid RootGrid;
        internal System.Windows.Controls.DockPanel MainDockPanel;
        internal System.Windows.Controls.MenuItem FileMenuItem;
        internal System.Windows.Controls.MenuItem ViewMenuItem;
        internal System.Windows.Controls.DockPanel StatusDockPanel;
        internal System.Windows.Controls.TabControl MainTabControl;
        internal System.Windows.Controls.TabItem MeasureTab;
        internal System.Windows.Controls.TabItem SetupTab;
        internal System.Windows.Controls.Label HeaderLabel01;
        internal System.Windows.Controls.Label HeaderLabel02;
        internal System.Windows.Controls.Label HeaderLabel03;
        internal System.Windows.Controls.Label HeaderLabel04;
        internal System.Windows.Controls.Label HeaderLabel05;
        internal System.Windows.Controls.Label HeaderLabel06;
        internal System.Windows.Controls.Label HeaderLabel07;
        internal System.Windows.Controls.Label HeaderLabel08;
        internal System.Windows.Controls.Slider BandSlider01;
        internal System.Windows.Controls.Slider BandSlider02;
        internal System.Windows.Controls.Slider BandSlider03;
        internal System.Windows.Controls.Slider BandSlider04;
        internal System.Windows.Controls.Slider BandSlider05;
        internal System.Windows.Controls.Slider BandSlider06;
        internal System.Windows.Controls.Slider BandSlider07;
        internal System.Windows.Controls.Slider BandSlider08;
        internal System.Windows.Controls.Slider BandSlider09;
        internal System.Windows.Controls.Slider BandSlider10;
        internal System.Windows.Controls.Slider BandSlider11;
        internal System.Windows.Controls.Slider BandSlider12;
        internal System.Windows.Controls.Slider BandSlider13;
        internal System.Windows.Controls.Slider BandSlider14;
        internal System.Windows.Controls.Slider BandSlider15;
        internal System.Windows.Controls.Slider BandSlider16;
        internal System.Windows.Controls.TabItem MeasurementTab;
        internal System.Windows.Controls.Grid MeasurementGrid;
        internal System.Windows.Controls.StackPanel MeasurementPanel;
        internal System.Windows.Controls.ComboBox MeasurementSourceCombo;
        internal System.Windows.Controls.Grid MeasurementDetailGrid;
        internal System.Windows.Controls.Grid MeasurementOptionsGrid;
        internal System.Windows.Controls.ComboBox MeasurementCombo01;
        internal System.Windows.Controls.ComboBox MeasurementCombo02;
        internal System.Windows.Controls.ComboBox MeasurementCombo03;
        internal System.Windows.Controls.ComboBox MeasurementCombo04;
        internal System.Windows.Controls.ComboBox MeasurementCombo05;
        internal System.Windows.Controls.ComboBox MeasurementCombo06;
        internal System.Windows.Controls.ComboBox MeasurementCombo07;
        internal System.Windows.Controls.Slider MeasurementSlider01;
        internal System.Windows.Controls.Slider MeasurementSlider02;
        internal System.Windows.Controls.Slider MeasurementSlider03;
        internal System.Windows.Controls.Slider MeasurementSlider04;
        internal System.Windows.Controls.Slider MeasurementSlider05;
        internal System.Windows.Controls.Slider MeasurementSlider06;
        internal System.Windows.Controls.Slider MeasurementSlider07;
        internal System.Windows.Controls.Slider MeasurementSlider08;
        internal System.Windows.Controls.TextBox MeasurementText01;
        internal System.Windows.Controls.TextBox MeasurementText02;
        internal System.Windows.Controls.TextBox MeasurementText03;
        internal System.Windows.Controls.TextBox MeasurementText04;
        internal System.Windows.Controls.TextBox MeasurementText05;
        internal System.Windows.Controls.TextBox MeasurementText06;
        internal System.Windows.Controls.TextBox MeasurementText07;
        internal System.Windows.Controls.TextBox MeasurementText08;
        internal System.Windows.Controls.TabItem ToolsTab;
        internal System.Windows.Controls.StackPanel ToolsPanel;
        internal System.Windows.Controls.Grid ToolsGrid01;
        internal System.Windows.Controls.Grid ToolsGrid02;
        internal System.Windows.Controls.Button ToolsApplyButton;
        internal System.Windows.Controls.Grid ToolsGrid03;
        internal System.Windows.Controls.Grid ToolsGrid04;
        internal System.Windows.Controls.Grid ToolsGrid05;
        internal System.Windows.Controls.CheckBox ToolsEnableCheck;
        internal System.Windows.Controls.TextBox ToolsText01;
        internal System.Windows.Controls.Grid ToolsGrid06;
        internal System.Windows.Controls.Grid ToolsGrid07;
        internal System.Windows.Controls.Slider ToolsSlider01;
        internal System.Windows.Controls.Grid ToolsGrid08;
        internal System.Windows.Controls.Grid ToolsGrid09;
        internal System.Windows.Controls.Grid ToolsGrid10;
        internal System.Windows.Controls.Grid ToolsGrid11;
        internal System.Windows.Controls.Grid ToolsGrid12;
        internal System.Windows.Controls.Grid ToolsGrid13;
        internal System.Windows.Controls.Slider ToolsSlider02;
        internal System.Windows.Controls.Grid ToolsGrid14;
        internal System.Windows.Controls.TabItem FilterTab;
        internal System.Windows.Controls.TabControl FilterTabControl;
        internal System.Windows.Controls.TabItem FilterSubTab01;
        internal System.Windows.Controls.StackPanel FilterPanel01;
        internal System.Windows.Controls.Grid FilterGrid01;
        internal System.Windows.Controls.Grid FilterGrid02;
        internal System.Windows.Controls.Grid FilterGrid03;
        internal System.Windows.Controls.Grid FilterGrid04;
        internal System.Windows.Controls.Grid FilterGrid05;
        internal System.Windows.Controls.Grid FilterGrid06;
        internal System.Windows.Controls.Grid FilterGrid07;
        internal System.Windows.Controls.Grid FilterGrid08;
        internal System.Windows.Controls.Grid FilterGrid09;
        internal System.Windows.Controls.Grid FilterGrid10;
        internal System.Windows.Controls.TabItem FilterSubTab02;
        internal System.Windows.Controls.TabControl FilterSubTabControl;
        internal System.Windows.Controls.StackPanel FilterPanel02;
        internal System.Windows.Controls.StackPanel FilterPanel03;
        internal System.Windows.Controls.StackPanel FilterPanel04;
        internal System.Windows.Controls.StackPanel FilterPanel05;
        internal System.Windows.Controls.TabItem FilterSubTab03;
        internal System.Windows.Controls.Grid FilterGrid11;
        internal System.Windows.Controls.StackPanel FilterPanel06;
        internal System.Windows.Controls.ComboBox FilterCombo01;
        internal System.Windows.Controls.Grid FilterGrid12;
        internal System.Windows.Controls.Grid FilterGrid13;
        internal System.Windows.Controls.ComboBox FilterCombo02;
        internal System.Windows.Controls.ComboBox FilterCombo03;
        internal System.Windows.Controls.ComboBox FilterCombo04;
        internal System.Windows.Controls.ComboBox FilterCombo05;
        internal System.Windows.Controls.ComboBox FilterCombo06;
        internal System.Windows.Controls.ComboBox FilterCombo07;
        internal System.Windows.Controls.ComboBox FilterCombo08;
        internal System.Windows.Controls.ComboBox FilterCombo09;
        internal System.Windows.Controls.Slider FilterSlider01;
        internal System.Windows.Controls.Slider FilterSlider02;
        internal System.Windows.Controls.Slider FilterSlider03;
        internal System.Windows.Controls.Slider FilterSlider04;
        internal System.Windows.Controls.Slider FilterSlider05;
        internal System.Windows.Controls.Slider FilterSlider06;
        internal System.Windows.Controls.Slider FilterSlider07;
        internal System.Windows.Controls.Slider FilterSlider08;
        internal System.Windows.Controls.TextBox FilterText01;
        internal System.Windows.Controls.TextBox FilterText02;
        internal System.Windows.Controls.TextBox FilterText03;
        internal System.Windows.Controls.TextBox FilterText04;
        internal System.Windows.Controls.TextBox FilterText05;
        internal System.Windows.Controls.TextBox FilterText06;
        internal System.Windows.Controls.TextBox FilterText07;
        internal System.Windows.Controls.TextBox FilterText08;
        internal System.Windows.Controls.TabItem LevelsTab;
        internal System.Windows.Controls.Label LevelsLabel01;
        internal System.Windows.Controls.Label LevelsLabel02;
        internal System.Windows.Controls.Label LevelsLabel03;
        internal System.Windows.Controls.Label LevelsLabel04;
        internal System.Windows.Controls.Label LevelsLabel05;
        internal System.Windows.Controls.Label LevelsLabel06;
        internal System.Windows.Controls.Label LevelsLabel07;
        internal System.Windows.Controls.Label LevelsLabel08;
        internal System.Windows.Controls.Slider LevelsSlider01;
        internal System.Windows.Controls.Slider LevelsSlider02;
        internal System.Windows.Controls.Slider LevelsSlider03;
        internal System.Windows.Controls.Slider LevelsSlider04;
        internal System.Windows.Controls.ScrollViewer LevelsScrollViewer;
        internal System.Windows.Controls.Grid LevelsGrid;
        internal System.Windows.Controls.Slider LevelsSlider05;
        internal System.Windows.Controls.Slider LevelsSlider06;
        internal System.Windows.Controls.TabItem DisplayTab;
        internal System.Windows.Controls.Grid DisplayGrid;
        internal System.Windows.Controls.GroupBox DisplayGroupBox;
        internal System.Windows.Controls.Label DisplayLabel01;
        internal System.Windows.Controls.Label DisplayLabel02;
        internal System.Windows.Controls.Label DisplayLabel03;
        internal System.Windows.Controls.Label DisplayLabel04;
        internal System.Windows.Controls.Label DisplayLabel05;
        internal System.Windows.Controls.Label DisplayLabel06;
        internal System.Windows.Controls.Label DisplayLabel07;
        internal System.Windows.Controls.Label DisplayLabel08;
        internal SciChart.Charting.Visuals.SciChartSurface ChartSurface;
        internal SciChart.Charting.Visuals.Axes.NumericAxis ChartNumericAxis;
        internal SciChart.Charting.Visuals.Axes.LogarithmicAxis.LogarithmicNumericAxis ChartLogAxis;
        internal SciChart.Charting.ChartModifiers.RolloverModifier ChartRolloverModifier;
        internal System.Windows.Controls.TabItem ChartTab;
        internal System.Windows.Controls.Grid ChartGrid;
        internal System.Windows.Controls.ComboBox ChartCombo01;
        internal System.Windows.Controls.ComboBox ChartCombo02;
        internal System.Windows.Controls.Slider ChartSlider01;
        internal System.Windows.Controls.TextBox ChartText01;
        internal System.Windows.Controls.ComboBox ChartCombo03;
        internal System.Windows.Controls.ComboBox ChartCombo04;
        internal System.Windows.Controls.ComboBox ChartCombo05;
        internal System.Windows.Controls.ComboBox ChartCombo06;
        internal System.Windows.Controls.ComboBox ChartCombo07;
        internal System.Windows.Controls.ComboBox ChartCombo08;
        internal System.Windows.Controls.ComboBox ChartCombo09;
        internal System.Windows.Controls.ComboBox ChartCombo10;
        internal System.Windows.Controls.ComboBox ChartCombo11;
        internal System.Windows.Controls.ComboBox ChartCombo12;
        internal System.Windows.Controls.ComboBox ChartCombo13;
        internal System.Windows.Controls.ComboBox ChartCombo14;
        internal System.Windows.Controls.ComboBox ChartCombo15;
        internal System.Windows.Controls.ComboBox ChartCombo16;
        internal System.Windows.Controls.Slider ChartSlider02;
        internal System.Windows.Controls.TextBox ChartText02;
        internal System.Windows.Controls.Slider ChartSlider03;
        internal System.Windows.Controls.Slider ChartSlider04;
        internal System.Windows.Controls.Slider ChartSlider05;
        internal System.Windows.Controls.Slider ChartSlider06;
        internal System.Windows.Controls.GroupBox ChartGroupBox;
        internal System.Windows.Controls.TabItem ChartSubTab;
        internal System.Windows.Controls.Slider ChartSlider07;
        internal System.Windows.Controls.Slider ChartSlider08;
        internal System.Windows.Controls.TabItem AboutTab;
        internal System.Windows.Controls.Grid AboutGrid01;
        internal System.Windows.Controls.Grid AboutGrid02;
        internal System.Windows.Controls.Grid AboutGrid03;
        internal System.Windows.Controls.TabItem HelpTab;
        internal System.Windows.Controls.Grid HelpGrid;
        internal System.Windows.Controls.TabItem LogTab;
        internal System.Windows.Controls.GroupBox LogGroupBox;
        internal System.Windows.Controls.StackPanel LogPanel01;
        internal System.Windows.Controls.StackPanel LogPanel02;
        internal System.Windows.Controls.StackPanel LogPanel03;
        internal System.Windows.Controls.GroupBox LogGroupBox02;
        internal System.Windows.Controls.GroupBox LogGroupBox03;
        internal System.Windows.Controls.StackPanel LogPanel04;
        internal System.Windows.Controls.GroupBox LogGroupBox04;
        internal System.Windows.Controls.GroupBox LogGroupBox05;
        internal System.Windows.Controls.ComboBox LogCombo;
        internal System.Windows.Controls.StackPanel LogPanel05;
        internal System.Windows.Controls.StackPanel LogPanel06;
        internal System.Windows.Controls.GroupBox LogGroupBox06;
        internal System.Windows.Controls.GroupBox LogGroupBox07;
        internal System.Windows.Controls.TabItem LogSubTab;
        internal System.Windows.Controls.Grid LogGrid;
        internal System.Windows.Controls.Image LogImage;
        internal System.Windows.Controls.TabItem ProfileTab01;
        internal System.Windows.Controls.TabItem ProfileTab02;
        internal System.Windows.Controls.ScrollViewer ProfileScrollViewer;
        internal System.Windows.Controls.TabItem ProfileTab03;
        internal System.Windows.Controls.TextBox ProfileText;
        internal System.Windows.Controls.TabItem ProfileTab04;
        internal System.Windows.Controls.TabItem ProfileTab05;
        internal System.Windows.Controls.TabItem ProfileTab06;
        internal System.Windows.Controls.StackPanel ProfilePanel01;
        internal System.Windows.Controls.Button ProfileSaveButton;
        internal System.Windows.Controls.StackPanel ProfilePanel02;
        internal System.Windows.Controls.Button ProfileLoadButton;
        internal System.Windows.Controls.StackPanel ProfilePanel03;
        internal System.Windows.Controls.StackPanel ProfilePanel04;
        internal System.Windows.Controls.StackPanel ProfilePanel05;
        internal System.Windows.Controls.StackPanel ProfilePanel06;
        internal System.Windows.Controls.GroupBox ProfileGroupBox01;
        internal System.Windows.Controls.TabItem AccountTab;
        internal System.Windows.Controls.StackPanel AccountPanel;
        internal System.Windows.Controls.TabItem SecurityTab;
        internal System.Windows.Controls.PasswordBox AccessPasswordBox;
        internal System.Windows.Controls.Grid SecurityGrid;
        internal System.Windows.Controls.CheckBox SecurityCheck01;
        internal System.Windows.Controls.CheckBox SecurityCheck02;
        internal System.Windows.Controls.GroupBox SecurityGroupBox;
        internal System.Windows.Controls.Grid SecurityGrid02;
        internal System.Windows.Controls.StackPanel SecurityPanel;
        internal System.Windows.Controls.CheckBox SecurityCheck03;
        internal System.Windows.Controls.GroupBox SecurityGroupBox02;
        internal System.Windows.Controls.ComboBox SecurityCombo;
        internal System.Windows.Controls.Grid SecurityGrid03;
        internal System.Windows.Controls.StackPanel SecurityPanel02;
        
        private bool _contentLoaded;
        
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindow(IntPtr windowHandle);
        
        public MainWindow4() {
            InitializeComponent();
            string configPath, backupPath;
            try {
                configPath = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
                if (!File.Exists(configPath)) {
                    K2.Properties.Settings.Default.WindowIsShrunk = false;
                } else {
                    backupPath = configPath + StringTable.Get(913149949);
                    try {
                        K2.Properties.Settings.Default.WindowIsShrunk = false;
                        if (File.Exists(backupPath)) {
                            File.Delete(backupPath);
                        }
                        File.Copy(configPath, backupPath);
                    } catch (Exception ex) {
                        Console.WriteLine(ex.Message);
                        if (File.Exists(backupPath)) {
                            File.Replace(backupPath, configPath, configPath);
                        } else {
                            File.Delete(configPath);
                        }
                    }
                }
            } catch (ConfigurationErrorsException ex) {
                Console.WriteLine(ex);
                File.Delete(ex.Filename);
                if (File.Exists(ex.Filename)) {
                    File.Delete(ex.Filename);
                }
                if (File.Exists(ex.Filename + StringTable.Get(913149949))) {
                    File.Copy(ex.Filename + StringTable.Get(913149949), ex.Filename);
                }
            }
            string processName = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
            if (Process.GetProcessesByName(processName).Count() > 1) {
                Process current = Process.GetCurrentProcess();
                foreach (Process other in Process.GetProcessesByName(processName)) {
                    if (other.Id != current.Id) {
                        SetForegroundWindow(other.MainWindowHandle);
                        break;
                    }
                }
                isDuplicateInstance = true;
                Close();
                return;
            }
            Controller = new Device(this);
            BitmapImage image = new BitmapImage();
            Uri imageSource = new Uri(StringTable.Get(913149920), UriKind.RelativeOrAbsolute);
            image.BeginInit();
            image.UriSource = imageSource;
            image.EndInit();
            LogImage.Source = image;
        }
        
        private void OnHyperlinkRequestNavigate(object sender, RequestNavigateEventArgs e) {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }
        
        private void OnWindowClosing(object sender, CancelEventArgs e) {
            try {
                Device.Processing_Sequence(false);
                IsClosing = true;
                FirmwarePanel.ClearUndo();
                try {
                    if (DeviceLink.Connection == null) {
                        MessageBox.Show(StringTable.Get(913149484));
                        return;
                    }
                    K2.Properties.Settings.Default.WindowMaximized = DeviceLink.Connection.WindowState == WindowState.Maximized;
                } catch {
                    return;
                }
                Controller.ShellController.Close();
                Device.Logger.Info(StringTable.Get(913149541));
                if (isDuplicateInstance) {
                    return;
                }
                if (!K2.Properties.Settings.Default.WindowIsShrunk) {
                    K2.Properties.Settings.Default.Application_Location = new Point(Left, Top);
                    K2.Properties.Settings.Default.Application_Size = new Size(this.Width, this.Height);
                }
                Controller.supportRequestWindow?.Close();
                Controller.StopTimers();
                Controller.CloseHelpWindows();
                Controller.Disconnect();
                Controller.ccp?.Close();
                Controller.ccq?.Close();
                Controller.summedPlotWindow?.Close();
                Controller.cec?.Close();
                Controller.cdi?.Close();
                Controller.verticalMetersWindow?.Close();
                Controller.multipleMetersWindow?.Close();
                if (K2.Properties.Settings.Default.ShowDevices) {
                    Controller.Communications.DevicesWindow?.Close();
                    K2.Properties.Settings.Default.ShowDevices = true;
                }
                Controller.SaveHistory(true);
                K2.Properties.Settings.Default.Save();
                if (Controller.factoryHelpWindow != null) {
                    Controller.factoryHelpWindow.Close();
                    Controller.Factory_Help_Checked = false;
                }
                Controller.mixerAssistWindow?.Close();
                if (Controller.bzq.Window != null && Controller.bzq.Window.IsLoaded) {
                    Controller.bzq.Window.Close();
                }
                Controller.byz?.Close();
            } catch {
            }
        }
        
        private void OnWindowLoaded(object sender, RoutedEventArgs e) {
            int minBottom = 1000000;
            int minLeft = 1000000;
            foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens) {
                System.Drawing.Rectangle bounds = screen.Bounds;
                minBottom = Math.Min(minBottom, bounds.Bottom);
                minLeft = Math.Min(minLeft, bounds.Left);
            }
            Point location = K2.Properties.Settings.Default.Application_Location;
            if (location.X < minLeft) {
                K2.Properties.Settings.Default.Application_Location = new Point((double)minLeft, 0d);
            } else {
                location = K2.Properties.Settings.Default.Application_Location;
                if (location.Y > minBottom) {
                    K2.Properties.Settings.Default.Application_Location = new Point((double)minLeft, 0d);
                }
            }
            location = K2.Properties.Settings.Default.Application_Location;
            Left = location.X;
            Top = location.Y;
            this.Height = K2.Properties.Settings.Default.Application_Size.Height;
            this.Width = K2.Properties.Settings.Default.Application_Size.Width;
            Application.Current.MainWindow = this;
            if (K2.Properties.Settings.Default.WindowMaximized) {
                DeviceLink.Connection.WindowState = WindowState.Maximized;
            }
        }
        
        private void OnWindowSizeChanged(object sender, SizeChangedEventArgs e) {
            this.Height = this.Height < 340d ? 340d : this.Height;
            this.Width = this.Width < 380d ? 380d : this.Width;
            Controller.StatusBar?.RaisePropertyChanged(StringTable.Get(913149595));
            Controller.StatusBar?.RaisePropertyChanged(StringTable.Get(913149623));
        }
        
        private void OnChartOptionsPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            chartOptionsFocus = e.NewFocus;
        }
        
        private void OnChartOptionsPreviewKeyDown(object sender, KeyEventArgs e) {
            if (chartOptionsFocus.GetType().ToString() != StringTable.Get(913165223)) {
                return;
            }
            Slider slider = (Slider)chartOptionsFocus;
            string uid;
            if (e.Key == Key.Left) {
                e.Handled = true;
                uid = slider.Uid;
                if (uid == StringTable.Get(913149659)) {
                    ChartSlider05.Focus();
                } else if (uid == StringTable.Get(913149651)) {
                    ChartSlider04.Focus();
                } else if (uid == StringTable.Get(913149611)) {
                    ChartSlider03.Focus();
                }
            } else if (e.Key == Key.Right) {
                e.Handled = true;
                uid = slider.Uid;
                if (uid == StringTable.Get(913149603)) {
                    ChartSlider04.Focus();
                } else if (uid == StringTable.Get(913149611)) {
                    ChartSlider05.Focus();
                } else if (uid == StringTable.Get(913149651)) {
                    ChartSlider06.Focus();
                }
            }
        }
        
        private void OnChartSubTabPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            chartSubTabFocus = e.NewFocus;
        }
        
        private void OnChartSubTabPreviewKeyDown(object sender, KeyEventArgs e) {
            if (chartSubTabFocus.GetType() != typeof(Slider)) {
                return;
            }
            Slider slider;
            try {
                slider = (Slider)chartSubTabFocus;
            } catch {
                return;
            }
            if (e.Key == Key.Up) {
                e.Handled = true;
                if (object.Equals(slider, ChartSlider07)) {
                    return;
                }
                slider.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up));
            } else if (e.Key == Key.Down) {
                e.Handled = true;
                if (object.Equals(slider, ChartSlider08)) {
                    return;
                }
                slider.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
            }
        }
        
        public void ApplyLastThirdOctaveBand() {
            DeviceLink.Context.EquEditor.SelectBand(K2.Properties.Settings.Default.LastThirdOctaveBand, true);
        }
        
        private void OnButtonBandChanged(object sender, RoutedEventArgs e) {
            int band;
            int.TryParse(((Button)sender).Uid, out band);
            Controller.ParametricEq.SelectBand(band);
        }
        
        public void OnTextBandChanged(object sender, RoutedEventArgs e) {
            int band;
            int.TryParse(((TextBox)sender).Uid, out band);
            Controller.ParametricEq.SelectBand(band);
        }
        
        private void OnComboBandChanged(object sender, RoutedEventArgs e) {
            int band;
            int.TryParse(((ComboBox)sender).Uid, out band);
            Controller.ParametricEq.SelectBand(band);
        }
        
        private void OnSliderBandChanged(object sender, RoutedEventArgs e) {
            int band;
            int.TryParse(((Slider)sender).Uid, out band);
            Controller.ParametricEq.SelectBand(band);
        }
        
        private void OnButtonBandSelected(object sender, RoutedEventArgs e) {
            int band;
            int.TryParse(((Button)sender).Uid, out band);
            Controller.EquEditor.SelectBand(band, true);
            K2.Properties.Settings.Default.LastThirdOctaveBand = band;
        }
        
        public void OnTextBandSelected(object sender, RoutedEventArgs e) {
            int band;
            int.TryParse(((TextBox)sender).Uid, out band);
            Controller.EquEditor.SelectBand(band, true);
            K2.Properties.Settings.Default.LastThirdOctaveBand = band;
        }
        
        private void OnComboBandSelected(object sender, RoutedEventArgs e) {
            int band;
            int.TryParse(((ComboBox)sender).Uid, out band);
            Controller.EquEditor.SelectBand(band, true);
            K2.Properties.Settings.Default.LastThirdOctaveBand = band;
        }
        
        private void OnSliderBandSelected(object sender, RoutedEventArgs e) {
            int band;
            int.TryParse(((Slider)sender).Uid, out band);
            Controller.EquEditor.SelectBand(band, true);
            K2.Properties.Settings.Default.LastThirdOctaveBand = band;
        }
        
        private void OnLevelsTabLostFocus(object sender, RoutedEventArgs e) {
            savedStatusLabel = Controller.StatusBar.Status_Label;
            savedStatusBrush = Controller.StatusBar.Status_Label_Brush;
            Controller.StatusBar.Status_Label = string.Empty;
        }
        
        private void OnLevelsTabGotFocus(object sender, RoutedEventArgs e) {
            Controller.EquEditor.RefreshAll();
        }
        
        private void OnLevelsTabPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            bandFocus = e.NewFocus;
            if (bandFocus.GetType().ToString() != StringTable.Get(913165223)) {
                return;
            }
            int band = int.Parse(((Slider)bandFocus).Uid);
            if (band < 0) {
                return;
            }
            Controller.EquEditor.RaisePropertyChanged(StringTable.Get(913149635) + band.ToString());
            Controller.EquEditor.RaisePropertyChanged(StringTable.Get(913149686) + band.ToString());
            Controller.EquEditor.RaisePropertyChanged(StringTable.Get(913149688) + band.ToString());
        }
        
        private void OnLevelsTabPreviewKeyDown(object sender, KeyEventArgs e) {
            if (bandFocus.GetType() != typeof(Slider)) {
                return;
            }
            Slider slider;
            try {
                slider = (Slider)bandFocus;
            } catch {
                return;
            }
            if (object.Equals(slider, LevelsSlider01) || object.Equals(slider, LevelsSlider02) || object.Equals(slider, LevelsSlider03) || object.Equals(slider, LevelsSlider04)) {
                switch (e.Key) {
                case Key.Up:
                    if (object.Equals(slider, LevelsSlider01)) {
                        e.Handled = true;
                        return;
                    }
                    slider.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up));
                    e.Handled = true;
                    return;
                case Key.Down:
                    if (object.Equals(slider, LevelsSlider04)) {
                        e.Handled = true;
                        return;
                    }
                    slider.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
                    e.Handled = true;
                    return;
                }
                return;
            }
            if (e.Key == Key.Left) {
                e.Handled = true;
                if (object.Equals(slider, LevelsSlider05)) {
                    return;
                }
                slider.MoveFocus(new TraversalRequest(FocusNavigationDirection.Left));
            } else if (e.Key == Key.Right) {
                e.Handled = true;
                if (object.Equals(slider, LevelsSlider06)) {
                    return;
                }
                slider.MoveFocus(new TraversalRequest(FocusNavigationDirection.Right));
            }
        }
        
        private void OnToolsPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            toolsFocus = e.NewFocus;
        }
        
        private void OnToolsPreviewKeyDown(object sender, KeyEventArgs e) {
            if (toolsFocus.GetType() != typeof(Slider)) {
                return;
            }
            Slider slider;
            try {
                slider = (Slider)toolsFocus;
            } catch {
                return;
            }
            if (e.Key == Key.Right) {
                e.Handled = true;
                if (object.Equals(slider, ToolsSlider02)) {
                    return;
                }
                slider.MoveFocus(new TraversalRequest(FocusNavigationDirection.Right));
            }
            if (e.Key == Key.Left || (e.Key == Key.Tab && Keyboard.Modifiers == ModifierKeys.Shift)) {
                e.Handled = true;
                if (object.Equals(slider, ToolsSlider01)) {
                    return;
                }
                slider.MoveFocus(new TraversalRequest(FocusNavigationDirection.Left));
            }
        }
        
        private void OnChartGridPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            gridFocus = e.NewFocus;
        }
        
        private void OnChartGridPreviewKeyDown(object sender, KeyEventArgs e) {
            Type focusType = gridFocus.GetType();
            if (focusType == typeof(Slider)) {
                Slider slider = (Slider)gridFocus;
                bool moveDown = (e.Key == Key.Down || e.Key == Key.Tab) && Keyboard.Modifiers == ModifierKeys.None;
                bool moveUp = (e.Key == Key.Up && Keyboard.Modifiers == ModifierKeys.None) || (e.Key == Key.Tab && Keyboard.Modifiers == ModifierKeys.Shift);
                if (moveDown) {
                    e.Handled = true;
                    if (object.Equals(slider, ChartSlider02)) {
                        return;
                    }
                    slider.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
                    return;
                }
                if (moveUp) {
                    e.Handled = true;
                    if (object.Equals(slider, ChartSlider01)) {
                        return;
                    }
                    slider.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up));
                    return;
                }
            }
            if (focusType != typeof(TextBox)) {
                return;
            }
            TextBox textBox = (TextBox)gridFocus;
            if (e.Key == Key.Tab) {
                if ((Keyboard.Modifiers & ModifierKeys.Control) == 0) {
                    e.Handled = true;
                    if (object.Equals(textBox, ChartText02)) {
                        return;
                    }
                    textBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
                    return;
                }
                if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) == (ModifierKeys.Control | ModifierKeys.Shift)) {
                    e.Handled = true;
                    if (object.Equals(textBox, ChartText01)) {
                        return;
                    }
                    textBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up));
                }
            }
        }
        
        private void OnFilterTabPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            gridFocus = e.NewFocus;
        }
        
        private void OnFilterTabPreviewKeyDown(object sender, KeyEventArgs e) {
            Type focusType = gridFocus.GetType();
            if (focusType == typeof(Slider)) {
                Slider[] sliders = { FilterSlider01, FilterSlider02, FilterSlider03, FilterSlider04, FilterSlider05, FilterSlider06, FilterSlider07, FilterSlider08 };
                MoveFocusInColumn(sliders, (Slider)gridFocus, e);
            }
            if (focusType != typeof(TextBox)) {
                return;
            }
            TextBox[] textBoxes = { FilterText01, FilterText02, FilterText03, FilterText04, FilterText05, FilterText06, FilterText07, FilterText08 };
            MoveFocusInColumn(textBoxes, (TextBox)gridFocus, e);
        }
        
        private void OnMeasurementTabPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            gridFocus = e.NewFocus;
        }
        
        private void OnMeasurementTabPreviewKeyDown(object sender, KeyEventArgs e) {
            Type focusType = gridFocus.GetType();
            if (focusType == typeof(Slider)) {
                Slider[] sliders = { MeasurementSlider01, MeasurementSlider02, MeasurementSlider03, MeasurementSlider04, MeasurementSlider05, MeasurementSlider06, MeasurementSlider07, MeasurementSlider08 };
                MoveFocusInColumn(sliders, (Slider)gridFocus, e);
            }
            if (focusType != typeof(TextBox)) {
                return;
            }
            TextBox[] textBoxes = { MeasurementText01, MeasurementText02, MeasurementText03, MeasurementText04, MeasurementText05, MeasurementText06, MeasurementText07, MeasurementText08 };
            MoveFocusInColumn(textBoxes, (TextBox)gridFocus, e);
        }
        
        private static void MoveFocusInColumn(Control[] column, Control current, KeyEventArgs e) {
            int index = Array.IndexOf(column, current);
            if (e.Key == Key.Down) {
                e.Handled = true;
                if (index >= 0 && index < column.Length - 1) {
                    column[index + 1].Focus();
                }
            }
            if (e.Key == Key.Up) {
                e.Handled = true;
                if (index > 0) {
                    column[index - 1].Focus();
                }
            }
        }
        
        private void OnRootGridPreviewKeyDown(object sender, KeyEventArgs e) {
            if (Keyboard.Modifiers != ModifierKeys.Control) {
                return;
            }
            if (e.Key == Key.Y) {
                e.Handled = true;
                Controller.FirmwarePanel.Redo();
            } else if (e.Key == Key.Z) {
                e.Handled = true;
                Controller.FirmwarePanel.Undo();
            }
        }
        
        private void OnWindowStateChanged(object sender, EventArgs e) {
            Window window = sender as Window;
            if (window == null) {
                return;
            }
            WindowState state = window.WindowState;
            state = state == WindowState.Maximized ? WindowState.Normal : state;
            if (Controller.plotWindow != null) {
                Controller.plotWindow.WindowState = state;
            }
            if (Controller.signalGeneratorWindow != null) {
                Controller.signalGeneratorWindow.WindowState = state;
            }
            if (Controller.fastMetersWindow != null) {
                Controller.fastMetersWindow.WindowState = state;
            }
            if (Controller.verticalMetersWindow != null) {
                Controller.verticalMetersWindow.WindowState = state;
            }
            if (Controller.summedPlotWindow != null) {
                Controller.summedPlotWindow.WindowState = state;
            }
            if (Controller.multipleMetersWindow != null) {
                Controller.multipleMetersWindow.WindowState = state;
            }
            if (Controller.mixerAssistWindow != null) {
                Controller.mixerAssistWindow.WindowState = state;
            }
            if (Controller.ccp != null) {
                Controller.ccp.WindowState = state;
            }
            if (Controller.ccq != null) {
                Controller.ccq.WindowState = state;
            }
        }
        
        private void OnVersionLabelMouseDoubleClick(object sender, MouseButtonEventArgs e) {
            Controller.versionClicks++;
            if (Controller.versionClicks < 2) {
                return;
            }
            K2.Properties.Settings.Default.FactoryVisibility = !K2.Properties.Settings.Default.FactoryVisibility;
            K2.Properties.Settings.Default.Save();
            Controller.RefreshFactoryVisibility();
            Controller.versionClicks = 0;
            Controller.Last_Top_Tabitem = K2.Properties.Settings.Default.FactoryVisibility ? 6 : 0;
        }
        
        private void OnWindowPreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.O) {
                if (Keyboard.Modifiers == ModifierKeys.Control) {
                    e.Handled = true;
                    Controller.FileMenu.LoadFile((string)null);
                }
            } else if (e.Key == Key.S && Keyboard.Modifiers == ModifierKeys.Control) {
                e.Handled = true;
                Controller.FileMenu.SaveWithWaitCursor();
            }
        }
        
        private void OnChartMouseDoubleClick(object sender, MouseButtonEventArgs e) {
            if (e.RightButton == MouseButtonState.Pressed) {
                return;
            }
            Point position = e.GetPosition(ChartSurface);
            double x = (double)((SciChart.Charting.Visuals.Axes.AxisCore)ChartLogAxis).GetDataValue(position.X);
            double y = (double)((SciChart.Charting.Visuals.Axes.AxisCore)ChartNumericAxis).GetDataValue(position.Y);
            Controller.GraphEditor.AddBand(x, y, 4.310344);
        }
        
        private void OnChartKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Delete) {
                Controller.GraphEditor.DeleteBand();
            }
        }
        
        private void OnChartPreviewMouseUp(object sender, MouseButtonEventArgs e) {
            Controller.GraphEditor.SendSelectedBand();
        }
        
        private void OnDisplayTabGotFocus(object sender, RoutedEventArgs e) {
            Controller.GraphEditor.SetActive(true);
        }
        
        private void OnDisplayTabLostFocus(object sender, RoutedEventArgs e) {
            Controller.GraphEditor.SetActive(false);
        }
        
        private void OnNoiseGateLedClick(object sender, MouseButtonEventArgs e) {
            Controller.NoiseGate.Enable_NoiseGate = !Controller.NoiseGate.Enable_NoiseGate;
        }
        
        private void OnWindowMouseDoubleClick(object sender, MouseButtonEventArgs e) {
            if (e.RightButton != MouseButtonState.Pressed) {
                return;
            }
            if (!quickNavReturned) {
                quickNavReturned = true;
                MainTabControl.SelectedIndex = savedMainTabIndex;
                FilterTabControl.SelectedIndex = savedFilterTabIndex;
                return;
            }
            quickNavReturned = false;
            savedFilterTabIndex = FilterTabControl.SelectedIndex;
            savedMainTabIndex = MainTabControl.SelectedIndex;
            string quickNav = K2.Properties.Settings.Default.Quick_Nav;
            if (quickNav == StringTable.Get(913149678)) {
                MeasureTab.IsSelected = true;
                ToolsTab.IsSelected = true;
            } else if (quickNav == StringTable.Get(913149190)) {
                FilterTab.IsSelected = true;
                FilterSubTab01.IsSelected = true;
            } else if (quickNav == StringTable.Get(913149235)) {
                LogTab.IsSelected = true;
            } else if (quickNav == StringTable.Get(913149218)) {
                LogSubTab.IsSelected = true;
            } else if (quickNav == StringTable.Get(913149269)) {
                FilterTab.IsSelected = true;
                FilterSubTab02.IsSelected = true;
            } else if (quickNav == StringTable.Get(913149250)) {
                FilterTab.IsSelected = true;
                FilterSubTab03.IsSelected = true;
            } else if (quickNav == StringTable.Get(913149296)) {
                FilterTab.IsSelected = true;
                LevelsTab.IsSelected = true;
            } else if (quickNav == StringTable.Get(913149291)) {
                FilterTab.IsSelected = true;
                ChartSubTab.IsSelected = true;
            } else if (quickNav == StringTable.Get(913149342)) {
                FilterTab.IsSelected = true;
                ChartTab.IsSelected = true;
            } else if (quickNav == StringTable.Get(913149312)) {
                FilterTab.IsSelected = true;
                AboutTab.IsSelected = true;
            } else if (quickNav == StringTable.Get(913149365)) {
                FilterTab.IsSelected = true;
                DisplayTab.IsSelected = true;
            }
        }
        
        private void OnSetupTabPreviewKeyDown(object sender, KeyEventArgs e) {
            if (bandFocus.GetType() != typeof(Slider)) {
                return;
            }
            Slider slider;
            try {
                slider = (Slider)bandFocus;
            } catch {
                return;
            }
            if (object.Equals(slider, BandSlider01) || object.Equals(slider, BandSlider02) || object.Equals(slider, BandSlider03) || object.Equals(slider, BandSlider04)) {
                switch (e.Key) {
                case Key.Up:
                    if (object.Equals(slider, BandSlider01)) {
                        e.Handled = true;
                        return;
                    }
                    slider.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up));
                    e.Handled = true;
                    return;
                case Key.Down:
                    if (object.Equals(slider, BandSlider04)) {
                        e.Handled = true;
                        return;
                    }
                    slider.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
                    e.Handled = true;
                    return;
                }
                return;
            }
            string[] bandUids = {
                StringTable.Get(913149603), StringTable.Get(913149611), StringTable.Get(913149651), StringTable.Get(913149659),
                StringTable.Get(913149369), StringTable.Get(913149345), StringTable.Get(913149353), StringTable.Get(913149393),
                StringTable.Get(913149401), StringTable.Get(913149377), StringTable.Get(913149385), StringTable.Get(913149438)
            };
            int target;
            if (e.Key == Key.Left) {
                e.Handled = true;
                int index = Array.IndexOf(bandUids, slider.Uid);
                if (index < 1) {
                    return;
                }
                target = index - 1;
            } else if (e.Key == Key.Right) {
                e.Handled = true;
                int index = Array.IndexOf(bandUids, slider.Uid);
                if (index < 0 || index > bandUids.Length - 2) {
                    return;
                }
                target = index + 1;
            } else {
                return;
            }
            MainWindow4 main = DeviceLink.Connection;
            Slider[] bandSliders = {
                main.BandSlider05, main.BandSlider06, main.BandSlider07, main.BandSlider08,
                main.BandSlider09, main.BandSlider10, main.BandSlider11, main.BandSlider12,
                main.BandSlider13, main.BandSlider14, main.BandSlider15, main.BandSlider16
            };
            bandSliders[target].Focus();
        }
        
        private void OnSetupTabPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            bandFocus = e.NewFocus;
            if (bandFocus.GetType().ToString() != StringTable.Get(913165223)) {
                return;
            }
            int band = int.Parse(((Slider)bandFocus).Uid);
            if (band < 0) {
                return;
            }
            Controller.ParametricEq.RaisePropertyChanged(StringTable.Get(913149635) + band.ToString());
            Controller.ParametricEq.RaisePropertyChanged(StringTable.Get(913149686) + band.ToString());
            Controller.ParametricEq.RaisePropertyChanged(StringTable.Get(913149688) + band.ToString());
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/K2;component/app/views/mainwindow4.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateEventDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            ((MainWindow4)target).Closing += new System.ComponentModel.CancelEventHandler(this.OnWindowClosing);
            ((MainWindow4)target).Loaded += new System.Windows.RoutedEventHandler(this.OnWindowLoaded);
            ((MainWindow4)target).SizeChanged += new System.Windows.SizeChangedEventHandler(this.OnWindowSizeChanged);
            ((MainWindow4)target).StateChanged += new System.EventHandler(this.OnWindowStateChanged);
            ((MainWindow4)target).PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnWindowPreviewKeyDown);
            ((MainWindow4)target).MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.OnWindowMouseDoubleClick);
            return;
            case 2:
            this.RootGrid = ((System.Windows.Controls.Grid)(target));
            this.RootGrid.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnRootGridPreviewKeyDown);
            return;
            case 3:
            this.MainDockPanel = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 4:
            this.FileMenuItem = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 5:
            this.ViewMenuItem = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 6:
            this.StatusDockPanel = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 7:
            ((System.Windows.Controls.Label)(target)).MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.OnVersionLabelMouseDoubleClick);
            return;
            case 8:
            this.MainTabControl = ((System.Windows.Controls.TabControl)(target));
            return;
            case 9:
            this.MeasureTab = ((System.Windows.Controls.TabItem)(target));
            return;
            case 10:
            this.SetupTab = ((System.Windows.Controls.TabItem)(target));
            this.SetupTab.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnSetupTabPreviewKeyDown);
            this.SetupTab.PreviewGotKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(this.OnSetupTabPreviewGotKeyboardFocus);
            return;
            case 11:
            this.HeaderLabel01 = ((System.Windows.Controls.Label)(target));
            return;
            case 12:
            this.HeaderLabel02 = ((System.Windows.Controls.Label)(target));
            return;
            case 13:
            this.HeaderLabel03 = ((System.Windows.Controls.Label)(target));
            return;
            case 14:
            this.HeaderLabel04 = ((System.Windows.Controls.Label)(target));
            return;
            case 15:
            this.HeaderLabel05 = ((System.Windows.Controls.Label)(target));
            return;
            case 16:
            this.HeaderLabel06 = ((System.Windows.Controls.Label)(target));
            return;
            case 17:
            this.HeaderLabel07 = ((System.Windows.Controls.Label)(target));
            return;
            case 18:
            this.HeaderLabel08 = ((System.Windows.Controls.Label)(target));
            return;
            case 19:
            this.BandSlider01 = ((System.Windows.Controls.Slider)(target));
            return;
            case 20:
            this.BandSlider02 = ((System.Windows.Controls.Slider)(target));
            return;
            case 21:
            this.BandSlider03 = ((System.Windows.Controls.Slider)(target));
            return;
            case 22:
            this.BandSlider04 = ((System.Windows.Controls.Slider)(target));
            return;
            case 23:
            this.BandSlider05 = ((System.Windows.Controls.Slider)(target));
            this.BandSlider05.GotFocus += new System.Windows.RoutedEventHandler(this.OnSliderBandChanged);
            return;
            case 24:
            this.BandSlider06 = ((System.Windows.Controls.Slider)(target));
            this.BandSlider06.GotFocus += new System.Windows.RoutedEventHandler(this.OnSliderBandChanged);
            return;
            case 25:
            this.BandSlider07 = ((System.Windows.Controls.Slider)(target));
            this.BandSlider07.GotFocus += new System.Windows.RoutedEventHandler(this.OnSliderBandChanged);
            return;
            case 26:
            this.BandSlider08 = ((System.Windows.Controls.Slider)(target));
            this.BandSlider08.GotFocus += new System.Windows.RoutedEventHandler(this.OnSliderBandChanged);
            return;
            case 27:
            this.BandSlider09 = ((System.Windows.Controls.Slider)(target));
            this.BandSlider09.GotFocus += new System.Windows.RoutedEventHandler(this.OnSliderBandChanged);
            return;
            case 28:
            this.BandSlider10 = ((System.Windows.Controls.Slider)(target));
            this.BandSlider10.GotFocus += new System.Windows.RoutedEventHandler(this.OnSliderBandChanged);
            return;
            case 29:
            this.BandSlider11 = ((System.Windows.Controls.Slider)(target));
            this.BandSlider11.GotFocus += new System.Windows.RoutedEventHandler(this.OnSliderBandChanged);
            return;
            case 30:
            this.BandSlider12 = ((System.Windows.Controls.Slider)(target));
            this.BandSlider12.GotFocus += new System.Windows.RoutedEventHandler(this.OnSliderBandChanged);
            return;
            case 31:
            this.BandSlider13 = ((System.Windows.Controls.Slider)(target));
            this.BandSlider13.GotFocus += new System.Windows.RoutedEventHandler(this.OnSliderBandChanged);
            return;
            case 32:
            this.BandSlider14 = ((System.Windows.Controls.Slider)(target));
            this.BandSlider14.GotFocus += new System.Windows.RoutedEventHandler(this.OnSliderBandChanged);
            return;
            case 33:
            this.BandSlider15 = ((System.Windows.Controls.Slider)(target));
            this.BandSlider15.GotFocus += new System.Windows.RoutedEventHandler(this.OnSliderBandChanged);
            return;
            case 34:
            this.BandSlider16 = ((System.Windows.Controls.Slider)(target));
            this.BandSlider16.GotFocus += new System.Windows.RoutedEventHandler(this.OnSliderBandChanged);
            return;
            case 35: case 36: case 37: case 38: case 39: case 40:
            case 41: case 42: case 43: case 44: case 45: case 46:
            ((System.Windows.Controls.ComboBox)(target)).GotFocus += new System.Windows.RoutedEventHandler(this.OnComboBandChanged);
            return;
            case 47: case 48: case 49: case 50: case 51: case 52: case 53: case 54: case 55:
            case 56: case 57: case 58: case 59: case 60: case 61: case 62: case 63: case 64:
            case 65: case 66: case 67: case 68: case 69: case 70: case 71: case 72: case 73:
            case 74: case 75: case 76: case 77: case 78: case 79: case 80: case 81: case 82:
            ((System.Windows.Controls.TextBox)(target)).GotFocus += new System.Windows.RoutedEventHandler(this.OnTextBandChanged);
            return;
            case 83: case 84: case 85: case 86: case 87: case 88:
            case 89: case 90: case 91: case 92: case 93: case 94:
            ((System.Windows.Controls.Button)(target)).GotFocus += new System.Windows.RoutedEventHandler(this.OnButtonBandChanged);
            return;
            case 95:
            this.MeasurementTab = ((System.Windows.Controls.TabItem)(target));
            this.MeasurementTab.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnMeasurementTabPreviewKeyDown);
            this.MeasurementTab.PreviewGotKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(this.OnMeasurementTabPreviewGotKeyboardFocus);
            return;
            case 96:
            this.MeasurementGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 97:
            this.MeasurementPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 98:
            this.MeasurementSourceCombo = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 99:
            this.MeasurementDetailGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 100:
            this.MeasurementOptionsGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 101:
            this.MeasurementCombo01 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 102:
            this.MeasurementCombo02 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 103:
            this.MeasurementCombo03 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 104:
            this.MeasurementCombo04 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 105:
            this.MeasurementCombo05 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 106:
            this.MeasurementCombo06 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 107:
            this.MeasurementCombo07 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 108:
            this.MeasurementSlider01 = ((System.Windows.Controls.Slider)(target));
            return;
            case 109:
            this.MeasurementSlider02 = ((System.Windows.Controls.Slider)(target));
            return;
            case 110:
            this.MeasurementSlider03 = ((System.Windows.Controls.Slider)(target));
            return;
            case 111:
            this.MeasurementSlider04 = ((System.Windows.Controls.Slider)(target));
            return;
            case 112:
            this.MeasurementSlider05 = ((System.Windows.Controls.Slider)(target));
            return;
            case 113:
            this.MeasurementSlider06 = ((System.Windows.Controls.Slider)(target));
            return;
            case 114:
            this.MeasurementSlider07 = ((System.Windows.Controls.Slider)(target));
            return;
            case 115:
            this.MeasurementSlider08 = ((System.Windows.Controls.Slider)(target));
            return;
            case 116:
            this.MeasurementText01 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 117:
            this.MeasurementText02 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 118:
            this.MeasurementText03 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 119:
            this.MeasurementText04 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 120:
            this.MeasurementText05 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 121:
            this.MeasurementText06 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 122:
            this.MeasurementText07 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 123:
            this.MeasurementText08 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 124:
            this.ToolsTab = ((System.Windows.Controls.TabItem)(target));
            return;
            case 125:
            this.ToolsPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 126:
            this.ToolsGrid01 = ((System.Windows.Controls.Grid)(target));
            return;
            case 127:
            this.ToolsGrid02 = ((System.Windows.Controls.Grid)(target));
            return;
            case 128:
            this.ToolsApplyButton = ((System.Windows.Controls.Button)(target));
            return;
            case 129:
            this.ToolsGrid03 = ((System.Windows.Controls.Grid)(target));
            return;
            case 130:
            this.ToolsGrid04 = ((System.Windows.Controls.Grid)(target));
            return;
            case 131:
            this.ToolsGrid05 = ((System.Windows.Controls.Grid)(target));
            return;
            case 132:
            this.ToolsEnableCheck = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 133:
            this.ToolsText01 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 134:
            this.ToolsGrid06 = ((System.Windows.Controls.Grid)(target));
            return;
            case 135:
            this.ToolsGrid07 = ((System.Windows.Controls.Grid)(target));
            return;
            case 136:
            this.ToolsSlider01 = ((System.Windows.Controls.Slider)(target));
            return;
            case 137:
            this.ToolsGrid08 = ((System.Windows.Controls.Grid)(target));
            return;
            case 138:
            this.ToolsGrid09 = ((System.Windows.Controls.Grid)(target));
            return;
            case 139:
            this.ToolsGrid10 = ((System.Windows.Controls.Grid)(target));
            return;
            case 140:
            this.ToolsGrid11 = ((System.Windows.Controls.Grid)(target));
            return;
            case 141:
            this.ToolsGrid12 = ((System.Windows.Controls.Grid)(target));
            return;
            case 142:
            this.ToolsGrid13 = ((System.Windows.Controls.Grid)(target));
            return;
            case 143:
            this.ToolsSlider02 = ((System.Windows.Controls.Slider)(target));
            return;
            case 144:
            this.ToolsGrid14 = ((System.Windows.Controls.Grid)(target));
            return;
            case 145:
            this.FilterTab = ((System.Windows.Controls.TabItem)(target));
            return;
            case 146:
            this.FilterTabControl = ((System.Windows.Controls.TabControl)(target));
            return;
            case 147:
            this.FilterSubTab01 = ((System.Windows.Controls.TabItem)(target));
            return;
            case 148:
            this.FilterPanel01 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 149:
            this.FilterGrid01 = ((System.Windows.Controls.Grid)(target));
            return;
            case 150:
            this.FilterGrid02 = ((System.Windows.Controls.Grid)(target));
            return;
            case 151:
            this.FilterGrid03 = ((System.Windows.Controls.Grid)(target));
            return;
            case 152:
            this.FilterGrid04 = ((System.Windows.Controls.Grid)(target));
            return;
            case 153:
            this.FilterGrid05 = ((System.Windows.Controls.Grid)(target));
            return;
            case 154:
            this.FilterGrid06 = ((System.Windows.Controls.Grid)(target));
            return;
            case 155:
            this.FilterGrid07 = ((System.Windows.Controls.Grid)(target));
            return;
            case 156:
            this.FilterGrid08 = ((System.Windows.Controls.Grid)(target));
            return;
            case 157:
            this.FilterGrid09 = ((System.Windows.Controls.Grid)(target));
            return;
            case 158:
            this.FilterGrid10 = ((System.Windows.Controls.Grid)(target));
            return;
            case 159:
            this.FilterSubTab02 = ((System.Windows.Controls.TabItem)(target));
            return;
            case 160:
            this.FilterSubTabControl = ((System.Windows.Controls.TabControl)(target));
            return;
            case 161:
            this.FilterPanel02 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 162:
            this.FilterPanel03 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 163:
            this.FilterPanel04 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 164:
            this.FilterPanel05 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 165:
            this.FilterSubTab03 = ((System.Windows.Controls.TabItem)(target));
            this.FilterSubTab03.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnFilterTabPreviewKeyDown);
            this.FilterSubTab03.PreviewGotKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(this.OnFilterTabPreviewGotKeyboardFocus);
            return;
            case 166:
            this.FilterGrid11 = ((System.Windows.Controls.Grid)(target));
            return;
            case 167:
            this.FilterPanel06 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 168:
            this.FilterCombo01 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 169:
            this.FilterGrid12 = ((System.Windows.Controls.Grid)(target));
            return;
            case 170:
            this.FilterGrid13 = ((System.Windows.Controls.Grid)(target));
            return;
            case 171:
            this.FilterCombo02 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 172:
            this.FilterCombo03 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 173:
            this.FilterCombo04 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 174:
            this.FilterCombo05 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 175:
            this.FilterCombo06 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 176:
            this.FilterCombo07 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 177:
            this.FilterCombo08 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 178:
            this.FilterCombo09 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 179:
            this.FilterSlider01 = ((System.Windows.Controls.Slider)(target));
            return;
            case 180:
            this.FilterSlider02 = ((System.Windows.Controls.Slider)(target));
            return;
            case 181:
            this.FilterSlider03 = ((System.Windows.Controls.Slider)(target));
            return;
            case 182:
            this.FilterSlider04 = ((System.Windows.Controls.Slider)(target));
            return;
            case 183:
            this.FilterSlider05 = ((System.Windows.Controls.Slider)(target));
            return;
            case 184:
            this.FilterSlider06 = ((System.Windows.Controls.Slider)(target));
            return;
            case 185:
            this.FilterSlider07 = ((System.Windows.Controls.Slider)(target));
            return;
            case 186:
            this.FilterSlider08 = ((System.Windows.Controls.Slider)(target));
            return;
            case 187:
            this.FilterText01 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 188:
            this.FilterText02 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 189:
            this.FilterText03 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 190:
            this.FilterText04 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 191:
            this.FilterText05 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 192:
            this.FilterText06 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 193:
            this.FilterText07 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 194:
            this.FilterText08 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 195:
            this.LevelsTab = ((System.Windows.Controls.TabItem)(target));
            this.LevelsTab.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnLevelsTabPreviewKeyDown);
            this.LevelsTab.PreviewGotKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(this.OnLevelsTabPreviewGotKeyboardFocus);
            this.LevelsTab.LostFocus += new System.Windows.RoutedEventHandler(this.OnLevelsTabLostFocus);
            this.LevelsTab.GotFocus += new System.Windows.RoutedEventHandler(this.OnLevelsTabGotFocus);
            return;
            case 196:
            this.LevelsLabel01 = ((System.Windows.Controls.Label)(target));
            return;
            case 197:
            this.LevelsLabel02 = ((System.Windows.Controls.Label)(target));
            return;
            case 198:
            this.LevelsLabel03 = ((System.Windows.Controls.Label)(target));
            return;
            case 199:
            this.LevelsLabel04 = ((System.Windows.Controls.Label)(target));
            return;
            case 200:
            this.LevelsLabel05 = ((System.Windows.Controls.Label)(target));
            return;
            case 201:
            this.LevelsLabel06 = ((System.Windows.Controls.Label)(target));
            return;
            case 202:
            this.LevelsLabel07 = ((System.Windows.Controls.Label)(target));
            return;
            case 203:
            this.LevelsLabel08 = ((System.Windows.Controls.Label)(target));
            return;
            case 204:
            this.LevelsSlider01 = ((System.Windows.Controls.Slider)(target));
            return;
            case 205:
            this.LevelsSlider02 = ((System.Windows.Controls.Slider)(target));
            return;
            case 206:
            this.LevelsSlider03 = ((System.Windows.Controls.Slider)(target));
            return;
            case 207:
            this.LevelsSlider04 = ((System.Windows.Controls.Slider)(target));
            return;
            case 208:
            this.LevelsScrollViewer = ((System.Windows.Controls.ScrollViewer)(target));
            return;
            case 209:
            this.LevelsGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 210:
            this.LevelsSlider05 = ((System.Windows.Controls.Slider)(target));
            this.LevelsSlider05.GotFocus += new System.Windows.RoutedEventHandler(this.OnSliderBandSelected);
            return;
            case 211: case 212: case 213: case 214: case 215: case 216: case 217:
            case 218: case 219: case 220: case 221: case 222: case 223: case 224:
            case 225: case 226: case 227: case 228: case 229: case 230: case 231:
            case 232: case 233: case 234: case 235: case 236: case 237: case 238:
            case 239: case 240: case 241: case 242: case 243: case 244: case 245:
            ((System.Windows.Controls.Slider)(target)).GotFocus += new System.Windows.RoutedEventHandler(this.OnSliderBandSelected);
            return;
            case 246:
            this.LevelsSlider06 = ((System.Windows.Controls.Slider)(target));
            this.LevelsSlider06.GotFocus += new System.Windows.RoutedEventHandler(this.OnSliderBandSelected);
            return;
            case 247: case 248: case 249: case 250: case 251: case 252: case 253:
            case 254: case 255: case 256: case 257: case 258: case 259: case 260:
            case 261: case 262: case 263: case 264: case 265: case 266: case 267:
            case 268: case 269: case 270: case 271: case 272: case 273: case 274:
            case 275: case 276: case 277: case 278: case 279: case 280: case 281:
            case 282: case 283:
            ((System.Windows.Controls.ComboBox)(target)).GotFocus += new System.Windows.RoutedEventHandler(this.OnComboBandSelected);
            return;
            case 284: case 285: case 286: case 287: case 288: case 289: case 290:
            case 291: case 292: case 293: case 294: case 295: case 296: case 297:
            case 298: case 299: case 300: case 301: case 302: case 303: case 304:
            case 305: case 306: case 307: case 308: case 309: case 310: case 311:
            case 312: case 313: case 314: case 315: case 316: case 317: case 318:
            case 319: case 320:
            ((System.Windows.Controls.Label)(target)).GotFocus += new System.Windows.RoutedEventHandler(this.OnTextBandSelected);
            return;
            case 321: case 322: case 323: case 324: case 325: case 326: case 327:
            case 328: case 329: case 330: case 331: case 332: case 333: case 334:
            case 335: case 336: case 337: case 338: case 339: case 340: case 341:
            case 342: case 343: case 344: case 345: case 346: case 347: case 348:
            case 349: case 350: case 351: case 352: case 353: case 354: case 355:
            case 356: case 357: case 358: case 359: case 360: case 361: case 362:
            case 363: case 364: case 365: case 366: case 367: case 368: case 369:
            case 370: case 371: case 372: case 373: case 374: case 375: case 376:
            case 377: case 378: case 379: case 380: case 381: case 382: case 383:
            case 384: case 385: case 386: case 387: case 388: case 389: case 390:
            case 391: case 392: case 393: case 394: case 395: case 396: case 397:
            case 398: case 399: case 400: case 401: case 402: case 403: case 404:
            case 405: case 406: case 407: case 408: case 409: case 410: case 411:
            case 412: case 413: case 414: case 415: case 416: case 417: case 418:
            case 419: case 420: case 421: case 422: case 423: case 424: case 425:
            case 426: case 427: case 428: case 429: case 430: case 431:
            ((System.Windows.Controls.TextBox)(target)).GotFocus += new System.Windows.RoutedEventHandler(this.OnTextBandSelected);
            return;
            case 432: case 433: case 434: case 435: case 436: case 437: case 438:
            case 439: case 440: case 441: case 442: case 443: case 444: case 445:
            case 446: case 447: case 448: case 449: case 450: case 451: case 452:
            case 453: case 454: case 455: case 456: case 457: case 458: case 459:
            case 460: case 461: case 462: case 463: case 464: case 465: case 466:
            case 467: case 468:
            ((System.Windows.Controls.Button)(target)).GotFocus += new System.Windows.RoutedEventHandler(this.OnButtonBandSelected);
            return;
            case 469:
            this.DisplayTab = ((System.Windows.Controls.TabItem)(target));
            this.DisplayTab.GotFocus += new System.Windows.RoutedEventHandler(this.OnDisplayTabGotFocus);
            this.DisplayTab.LostFocus += new System.Windows.RoutedEventHandler(this.OnDisplayTabLostFocus);
            return;
            case 470:
            this.DisplayGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 471:
            this.DisplayGroupBox = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 472:
            this.DisplayLabel01 = ((System.Windows.Controls.Label)(target));
            return;
            case 473:
            this.DisplayLabel02 = ((System.Windows.Controls.Label)(target));
            return;
            case 474:
            this.DisplayLabel03 = ((System.Windows.Controls.Label)(target));
            return;
            case 475:
            this.DisplayLabel04 = ((System.Windows.Controls.Label)(target));
            return;
            case 476:
            this.DisplayLabel05 = ((System.Windows.Controls.Label)(target));
            return;
            case 477:
            this.DisplayLabel06 = ((System.Windows.Controls.Label)(target));
            return;
            case 478:
            this.DisplayLabel07 = ((System.Windows.Controls.Label)(target));
            return;
            case 479:
            this.DisplayLabel08 = ((System.Windows.Controls.Label)(target));
            return;
            case 480:
            this.ChartSurface = ((SciChart.Charting.Visuals.SciChartSurface)(target));
            this.ChartSurface.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.OnChartMouseDoubleClick);
            this.ChartSurface.KeyDown += new System.Windows.Input.KeyEventHandler(this.OnChartKeyDown);
            this.ChartSurface.PreviewMouseUp += new System.Windows.Input.MouseButtonEventHandler(this.OnChartPreviewMouseUp);
            return;
            case 481:
            this.ChartNumericAxis = ((SciChart.Charting.Visuals.Axes.NumericAxis)(target));
            return;
            case 482:
            this.ChartLogAxis = ((SciChart.Charting.Visuals.Axes.LogarithmicAxis.LogarithmicNumericAxis)(target));
            return;
            case 483:
            this.ChartRolloverModifier = ((SciChart.Charting.ChartModifiers.RolloverModifier)(target));
            return;
            case 484:
            this.ChartTab = ((System.Windows.Controls.TabItem)(target));
            return;
            case 485:
            ((System.Windows.Controls.GroupBox)(target)).PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnChartGridPreviewKeyDown);
            ((System.Windows.Controls.GroupBox)(target)).PreviewGotKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(this.OnChartGridPreviewGotKeyboardFocus);
            return;
            case 486:
            this.ChartGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 487:
            this.ChartCombo01 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 488:
            this.ChartCombo02 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 489:
            this.ChartSlider01 = ((System.Windows.Controls.Slider)(target));
            return;
            case 490:
            this.ChartText01 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 491:
            this.ChartCombo03 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 492:
            this.ChartCombo04 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 493:
            this.ChartCombo05 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 494:
            this.ChartCombo06 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 495:
            this.ChartCombo07 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 496:
            this.ChartCombo08 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 497:
            this.ChartCombo09 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 498:
            this.ChartCombo10 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 499:
            this.ChartCombo11 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 500:
            this.ChartCombo12 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 501:
            this.ChartCombo13 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 502:
            this.ChartCombo14 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 503:
            this.ChartCombo15 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 504:
            this.ChartCombo16 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 505:
            this.ChartSlider02 = ((System.Windows.Controls.Slider)(target));
            return;
            case 506:
            this.ChartText02 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 507:
            ((System.Windows.Controls.GroupBox)(target)).PreviewGotKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(this.OnChartOptionsPreviewGotKeyboardFocus);
            ((System.Windows.Controls.GroupBox)(target)).PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnChartOptionsPreviewKeyDown);
            return;
            case 508:
            this.ChartSlider03 = ((System.Windows.Controls.Slider)(target));
            return;
            case 509:
            this.ChartSlider04 = ((System.Windows.Controls.Slider)(target));
            return;
            case 510:
            this.ChartSlider05 = ((System.Windows.Controls.Slider)(target));
            return;
            case 511:
            this.ChartSlider06 = ((System.Windows.Controls.Slider)(target));
            return;
            case 512:
            this.ChartGroupBox = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 513:
            this.ChartSubTab = ((System.Windows.Controls.TabItem)(target));
            this.ChartSubTab.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnChartSubTabPreviewKeyDown);
            this.ChartSubTab.PreviewGotKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(this.OnChartSubTabPreviewGotKeyboardFocus);
            return;
            case 514:
            this.ChartSlider07 = ((System.Windows.Controls.Slider)(target));
            return;
            case 515:
            this.ChartSlider08 = ((System.Windows.Controls.Slider)(target));
            return;
            case 516:
            this.AboutTab = ((System.Windows.Controls.TabItem)(target));
            return;
            case 517:
            this.AboutGrid01 = ((System.Windows.Controls.Grid)(target));
            return;
            case 518:
            this.AboutGrid02 = ((System.Windows.Controls.Grid)(target));
            return;
            case 519:
            this.AboutGrid03 = ((System.Windows.Controls.Grid)(target));
            return;
            case 520:
            this.HelpTab = ((System.Windows.Controls.TabItem)(target));
            return;
            case 521:
            this.HelpGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 522:
            this.LogTab = ((System.Windows.Controls.TabItem)(target));
            return;
            case 523:
            this.LogGroupBox = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 524:
            this.LogPanel01 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 525:
            this.LogPanel02 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 526:
            this.LogPanel03 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 527:
            this.LogGroupBox02 = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 528:
            this.LogGroupBox03 = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 529:
            this.LogPanel04 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 530:
            this.LogGroupBox04 = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 531:
            this.LogGroupBox05 = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 532:
            this.LogCombo = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 533:
            this.LogPanel05 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 534:
            this.LogPanel06 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 535:
            this.LogGroupBox06 = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 536:
            this.LogGroupBox07 = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 537:
            this.LogSubTab = ((System.Windows.Controls.TabItem)(target));
            return;
            case 538:
            this.LogGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 539:
            this.LogImage = ((System.Windows.Controls.Image)(target));
            return;
            case 540:
            this.ProfileTab01 = ((System.Windows.Controls.TabItem)(target));
            return;
            case 541:
            this.ProfileTab02 = ((System.Windows.Controls.TabItem)(target));
            return;
            case 542:
            this.ProfileScrollViewer = ((System.Windows.Controls.ScrollViewer)(target));
            return;
            case 543:
            this.ProfileTab03 = ((System.Windows.Controls.TabItem)(target));
            return;
            case 544:
            this.ProfileText = ((System.Windows.Controls.TextBox)(target));
            return;
            case 545:
            this.ProfileTab04 = ((System.Windows.Controls.TabItem)(target));
            return;
            case 546:
            this.ProfileTab05 = ((System.Windows.Controls.TabItem)(target));
            return;
            case 547:
            this.ProfileTab06 = ((System.Windows.Controls.TabItem)(target));
            return;
            case 548:
            this.ProfilePanel01 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 549:
            this.ProfileSaveButton = ((System.Windows.Controls.Button)(target));
            return;
            case 550:
            this.ProfilePanel02 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 551:
            this.ProfileLoadButton = ((System.Windows.Controls.Button)(target));
            return;
            case 552:
            this.ProfilePanel03 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 553:
            this.ProfilePanel04 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 554:
            this.ProfilePanel05 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 555:
            this.ProfilePanel06 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 556:
            this.ProfileGroupBox01 = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 557:
            this.AccountTab = ((System.Windows.Controls.TabItem)(target));
            return;
            case 558:
            this.AccountPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 559:
            this.SecurityTab = ((System.Windows.Controls.TabItem)(target));
            return;
            case 560:
            this.AccessPasswordBox = ((System.Windows.Controls.PasswordBox)(target));
            return;
            case 561:
            this.SecurityGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 562:
            this.SecurityCheck01 = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 563:
            this.SecurityCheck02 = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 564:
            this.SecurityGroupBox = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 565:
            this.SecurityGrid02 = ((System.Windows.Controls.Grid)(target));
            return;
            case 566:
            this.SecurityPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 567:
            this.SecurityCheck03 = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 568:
            this.SecurityGroupBox02 = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 569:
            this.SecurityCombo = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 570:
            this.SecurityGrid03 = ((System.Windows.Controls.Grid)(target));
            return;
            case 571:
            this.SecurityPanel02 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 572:
            ((LedControl.Led)(target)).MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.OnNoiseGateLedClick);
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
