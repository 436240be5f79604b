using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using lunOptics.libTeensySharp;
using ScottPlot;
using ScottPlot.AxisPanels;

namespace SmartConfig_WPF
{
    public partial class MainWindow : Window
    {
        private double[] dataX = new double[100];
        private DispatcherTimer expanderTimer = new DispatcherTimer();
        private DispatcherTimer serialMonitorTimer = new DispatcherTimer();
        private DispatcherTimer licenseTimer = new DispatcherTimer();
        String preMessageConnection = "connection,";

        CancellationTokenSource cts = new();

        public MainWindow()
        {
            InitializeComponent();

            lblVersion.Content = "0.0.0";

            AppTheme.ChangeTheme(new Uri(SmartConfig_WPF.Properties.Settings.Default.Mode, UriKind.Relative));
            // The icon set is chosen by whether the theme path contains "Dark", matched
            // case-sensitively. The Dark path loads the plain icons, and every other path loads
            // the _bk icons.
            if (SmartConfig_WPF.Properties.Settings.Default.Mode.IndexOf("Dark") >= 0)
            {
                ChangePics();
            }
            else
            {
                ChangePicsBk();
            }
            AddClockTimer();            
            InitialMenuBar();

            LoadSettings();
            
            spAnalogLiveView.UserInputProcessor.Disable();
            // The four loggers must exist before InitializeGraph, which assigns their axes and
            // colors.
            Logger1 = spAnalogLiveView.Plot.Add.DataLogger();
            Logger2 = spAnalogLiveView.Plot.Add.DataLogger();
            Logger3 = spAnalogLiveView.Plot.Add.DataLogger();
            Logger4 = spAnalogLiveView.Plot.Add.DataLogger();
            InitializeGraph();
            CollapseExpander();
            AddSerialTimer();
            lbDataStorage.SelectedIndex = 0;            

            Program.RequestToken();
            // The check runs from a timer tick rather than here, so its modal dialog opens after
            // the constructor returns and the dispatcher loop is running.
            AddLicenseTimer();
        }

        private void CheckIfAlreadyActivated()
        {
            String license = Properties.Settings.Default.license;

            // The interface is disabled first, so every path that does not find a valid key leaves
            // it disabled.
            EnableGUI(false);

            if (Program.ValidKeys.Contains(license))
            {
                EnableGUI(true);
                return; // nothing to do
            }

            _902_LicenseManager license_dlg = new();
            license_dlg.ShowDialog();

            // The setting is read again because the dialog may have stored a new key while it was
            // open.
            license = Properties.Settings.Default.license;

            if (Program.ValidKeys.Contains(license))
            {
                System.Windows.MessageBox.Show("Software activated.", "Activation", MessageBoxButton.OK, MessageBoxImage.Information);
                EnableGUI(true);
                return;
            }
            else
            {
                System.Windows.MessageBox.Show("No valid license found.", "Activation", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
        }

        private void EnableGUI(bool enable)
        {
            gMainContent.IsEnabled = enable;
            eSubMenu.IsEnabled = enable;
            eSerialMonitor.IsEnabled = enable;
        }

        private void InitializeGraph()
        {
            // custom series
            // define right axis series
            RightAxis rightAxis = spAnalogLiveView.Plot.Axes.Right;
            // Series 1 and 2 share the right axis and one color, and series 3 and 4 share the left
            // axis and another. The dashed pattern is what tells the two members of each pair
            // apart.
            Logger1.Axes.YAxis = rightAxis;
            Logger2.Axes.YAxis = rightAxis;

            Logger2.LinePattern = ScottPlot.LinePattern.DenselyDashed;

            Logger1.Color = CollorSeries1;
            Logger2.Color = CollorSeries1;

            // The axis takes its series' color, so each axis can be matched to its lines.
            rightAxis.Color(Logger1.Color);

            // define left axis series
            LeftAxis leftAxis = spAnalogLiveView.Plot.Axes.Left;
            Logger3.Axes.YAxis = leftAxis;
            Logger4.Axes.YAxis = leftAxis;

            Logger4.LinePattern = ScottPlot.LinePattern.DenselyDashed;

            Logger3.Color = CollorSeries3;
            Logger4.Color = CollorSeries3;

            leftAxis.Color(Logger3.Color);

            spAnalogLiveView.Plot.Axes.Left.Label.Text = "mV";
            spAnalogLiveView.Plot.Axes.Right.Label.Text = "unit";

            Logger1.LegendText = "Series 1";
            Logger2.LegendText = "Series 2";
            Logger3.LegendText = "Series 3";
            Logger4.LegendText = "Series 4";

            tsSettingsSensorsLiveViewSerie1.IsChecked = true;
            tsSettingsSensorsLiveViewSerie2.IsChecked = true;
            tsSettingsSensorsLiveViewSerie3.IsChecked = true;
            tsSettingsSensorsLiveViewSerie4.IsChecked = true;

            spAnalogLiveView.Plot.Legend.Alignment = Alignment.LowerRight;
            spAnalogLiveView.Plot.Legend.FontSize = 10;
            spAnalogLiveView.Plot.Legend.BackgroundColor = CollorSeriesTransparent;
            spAnalogLiveView.Plot.Legend.ShadowColor = CollorSeriesTransparent;
            spAnalogLiveView.Plot.Legend.Orientation = ScottPlot.Orientation.Horizontal;
        }
        #region initializations
        #region GUI_Behavior
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {            
            eSubMenu.IsExpanded = false;

            // The serial monitor collapses on a window click only when autocollapse is on. The
            // submenu always collapses.
            if (tsAutocollapseSerialMonitor.IsChecked == true)
            {
                eSerialMonitor.IsExpanded = false;
            }
            RemoveSerialMonitorTimer();
            RemoveExpanderTimer();
            // DragMove runs until the left button is released and must be called while it is down.
            // The menus are collapsed and the timers removed before the drag starts.
            DragMove();
        }

        private void Window_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A right double-click maximizes. A single right-click restores the window.
            if(e.ClickCount >= 2)
            {
                WindowState = WindowState.Maximized;
                return;
            }

            if (WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Normal;
                // While maximized the window sits at the screen origin, so window coordinates
                // stand in for screen ones. Example: cursor at x = 800 with Width 600 gives Left =
                // 500, centering the window under the cursor, 50 px below its top edge.
                var mousePos = e.GetPosition(null);
                Top = mousePos.Y - 50;
                Left = mousePos.X - this.Width / 2;
            }

            WindowState = WindowState.Normal;
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (WindowState == WindowState.Maximized)
            {
                // bug: stops windows taking the whole screen
                WindowStyle = WindowStyle.SingleBorderWindow;
                BorderThickness = new Thickness(10);
                WindowStyle = WindowStyle.None;

            }
            else
            {
                BorderThickness = new Thickness(0);
                WindowStyle = WindowStyle.None;
            }

        }
        private void miUploader_Click(object sender, RoutedEventArgs e)
        {
            var dataDlg = new _900_Uploader();
            dataDlg.ShowDialog();
        }

        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            SendToSampler("sampler,start");
        }

        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            SendToSampler("sampler,stop");
        }

        private void SendToSampler(string _message)
        {
            // A serial connection takes precedence over MQTT. With the port closed, or with
            // neither link up, the message is dropped without notice.
            if (Program.connected)
            {
                if (Program.SerialPortCommunicator.SerialPort.IsOpen)
                {
                    Program.SerialPortCommunicator.SerialPort.WriteLine(_message);
                }
            } 
            else if (connectedMqtt)
            {
                PushMqtt("cmd", AssembleJsonMessage("cmd", _message));
            }
        }

        private void miThmeDark_Click(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default.Mode = "Themes/Dark.xaml";
            Properties.Settings.Default.Save();
            AppTheme.ChangeTheme(new Uri(SmartConfig_WPF.Properties.Settings.Default.Mode, UriKind.Relative));
            ChangePics();
        }
        private void ChangePics()
        {
            String iconAll;
            Uri iconUri;
            // Paths resolve against the process's current directory, which can differ from the
            // executable's folder.
            iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/actors.png";
            // The existence of actors.png alone gates the whole set. If it is missing, no icon
            // changes at all.
            if (System.IO.File.Exists(iconAll) == true)
            {
                iconUri = new Uri(iconAll); imgActors.Source = new BitmapImage(iconUri); imgActors1.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/apply.png";     iconUri = new Uri(iconAll); imgApply.Source = new BitmapImage(iconUri); imgApply1.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/modules.png";   iconUri = new Uri(iconAll); imgModules.Source = new BitmapImage(iconUri); imgModules1.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/funk.png";      iconUri = new Uri(iconAll); imgFunk.Source = new BitmapImage(iconUri); imgFunk1.Source = new BitmapImage(iconUri); imgFunk2.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/install.png";   iconUri = new Uri(iconAll); imgInstall.Source = new BitmapImage(iconUri); imgInstall1.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/plan.png";      iconUri = new Uri(iconAll); imgPlan.Source = new BitmapImage(iconUri); imgPlan1.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/records.png";   iconUri = new Uri(iconAll); imgRecords.Source = new BitmapImage(iconUri); imgRecords1.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/sensoren.png";  iconUri = new Uri(iconAll); imgSensors.Source = new BitmapImage(iconUri); imgSensors1.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/setting.png";   iconUri = new Uri(iconAll); imgSettings.Source = new BitmapImage(iconUri); imgSettings1.Source = new BitmapImage(iconUri); imgSettings2.Source = new BitmapImage(iconUri); imgSettings3.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/settings.png";  iconUri = new Uri(iconAll); imgSettingsAdv.Source = new BitmapImage(iconUri); imgSettingsAdv1.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/update.png";    iconUri = new Uri(iconAll); imgUpdate.Source = new BitmapImage(iconUri); imgUpdate1.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/Logo.png";      iconUri = new Uri(iconAll); imgLogo.Source = new BitmapImage(iconUri);
            }
        }

        private void miThmebright_Click(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default.Mode = "Themes/Bright.xaml";
            Properties.Settings.Default.Save();
            AppTheme.ChangeTheme(new Uri(SmartConfig_WPF.Properties.Settings.Default.Mode, UriKind.Relative));
            ChangePicsBk();
        }
        private void ChangePicsBk()
        {
            String iconAll;
            Uri iconUri;
            iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/actors_bk.png";
            // Same rule as ChangePics: actors_bk.png alone decides whether any icon is replaced.
            if (System.IO.File.Exists(iconAll) == true)
            {
                iconUri = new Uri(iconAll); imgActors.Source = new BitmapImage(iconUri); imgActors1.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/apply_bk.png"; iconUri = new Uri(iconAll); imgApply.Source = new BitmapImage(iconUri); imgApply1.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/modules_bk.png"; iconUri = new Uri(iconAll); imgModules.Source = new BitmapImage(iconUri); imgModules1.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/funk_bk.png"; iconUri = new Uri(iconAll); imgFunk.Source = new BitmapImage(iconUri); imgFunk1.Source = new BitmapImage(iconUri); imgFunk2.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/install_bk.png"; iconUri = new Uri(iconAll); imgInstall.Source = new BitmapImage(iconUri); imgInstall1.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/plan_bk.png"; iconUri = new Uri(iconAll); imgPlan.Source = new BitmapImage(iconUri); imgPlan1.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/records_bk.png"; iconUri = new Uri(iconAll); imgRecords.Source = new BitmapImage(iconUri); imgRecords1.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/sensoren_bk.png"; iconUri = new Uri(iconAll); imgSensors.Source = new BitmapImage(iconUri); imgSensors1.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/setting_bk.png"; iconUri = new Uri(iconAll); imgSettings.Source = new BitmapImage(iconUri); imgSettings1.Source = new BitmapImage(iconUri); imgSettings2.Source = new BitmapImage(iconUri); imgSettings3.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/settings_bk.png"; iconUri = new Uri(iconAll); imgSettingsAdv.Source = new BitmapImage(iconUri); imgSettingsAdv1.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/update_bk.png"; iconUri = new Uri(iconAll); imgUpdate.Source = new BitmapImage(iconUri); imgUpdate1.Source = new BitmapImage(iconUri);
                iconAll = System.IO.Directory.GetCurrentDirectory() + $@"/resources/Logo_bk.png"; iconUri = new Uri(iconAll); imgLogo.Source = new BitmapImage(iconUri);
            }
        }

        private void eSubMenu_Expanded(object sender, RoutedEventArgs e)
        {
            var converter = new System.Windows.GridLengthConverter();
            // The header row is 180 px while the submenu is open and 50 px when collapsed (see
            // CollapseExpander).
            rowHeader.Height = (GridLength)converter.ConvertFromString("180");
        }

        private void eSubMenu_Collapsed(object sender, RoutedEventArgs e)
        {
            CollapseExpander();            
        }

        private void CollapseExpander()
        {
            eSubMenu.IsExpanded = false;
            var converter = new System.Windows.GridLengthConverter();
            rowHeader.Height = (GridLength)converter.ConvertFromString("50");
        }
        //SerialPort
        private void tbSerialMonitorCommand_KeyDown(object sender, KeyEventArgs e)
        {            
            // Only Return sends. The box keeps its text afterwards, so the same command can be
            // sent again.
            if (e.Key == Key.Return)
            {
                SendToSampler(tbSerialMonitorCommand.Text);
            }
        }



        // helpers
        private int getIntFromBitArray(BitArray bitArray)
        {
            int value = 0;

            for (int i = 0; i < bitArray.Count; i++)
            {
                if (bitArray[i])
                    value += Convert.ToInt16(Math.Pow(2, i));
            }

            return value;
        }

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // Any character other than a digit or '-' cancels the input. '-' is accepted anywhere
            // and any number of times, so "1-2" passes.
            Regex regex = new Regex("[^0-9-]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void tsSettingsSensorRS232ContRead_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (tsSettingsSensorRS232ContRead.IsChecked == true)
            {
                dataOUT = "calibrate,output,16";
            }
            else
            {
                dataOUT = "calibrate,output,0";
            }
            SendToSampler(dataOUT);
        }
        private void tsSettingsSensorRS232Test_CheckedChanged(object sender, RoutedEventArgs e)
        {
            dataOUT = "RS232,test,";
            if (tsSettingsSensorRS232Test.IsChecked == true)
            {
                dataOUT += "on";
            }
            else
            {
                dataOUT += "off";
            }
            SendToSampler(dataOUT);
        }

        private void AddClockTimer()
        {
            DispatcherTimer clockTimer = new DispatcherTimer();
            clockTimer.Tick += new EventHandler(clockTimer_tick);
            clockTimer.Interval = new TimeSpan(0, 0, 1);
            clockTimer.Start();
        }

        private void clockTimer_tick(object? sender, EventArgs e)
        {
            // "zz" prints the UTC offset in hours with a sign and two digits, such as +02.
            lblComputerTime.Content = DateTimeOffset.Now.ToString("yyyy/MM/dd HH:mm:ss zz");
        }

        private void btnSettingsTimeSync_Click(object sender, RoutedEventArgs e)
        {
            DateTime dd = DateTime.Now;
            // The half second is added before the format drops the milliseconds, so a clock
            // reading of 12:00:00.700 is sent as 12:00:01.
            dd = dd.AddMilliseconds(500);
            // In a custom format, '/' and ':' are replaced by the current culture's date and time
            // separators, so the exact text sent depends on the machine's culture settings.
            string timeSync = "setRTC," + dd.ToString("yyyy/MM/dd HH:mm:ss");         
            SendToSampler(timeSync);
        }

        private void tsDebugCellular_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (tsDebugCellular.IsChecked == false)
            {
                string cmd = "debug,0";
                SendToSampler(cmd);
            } else
            {
                string cmd = "debug,9";
                SendToSampler(cmd);
            }
        }

        private void btnSerialMonitorSend_Click(object sender, RoutedEventArgs e)
        {
            SendToSampler(tbSerialMonitorCommand.Text);
        }

        private void btnSerialMonitorClear_Click(object sender, RoutedEventArgs e)
        {
            tbSerialMonitor.Clear();
        }

        private void btnSerialMonitorDataClear_Click(object sender, RoutedEventArgs e)
        {
            tbSerialMonitorData.Clear();
        }

        private void btnSerialMonitorCellularClear_Click(object sender, RoutedEventArgs e)
        {
            tbSerialMonitorCellular.Clear();
        }

        private void btnSettingsTelemetryAdd_Click(object sender, RoutedEventArgs e)
        {

            // Both alias and token must be non-empty before the confirmation is offered.
            if (tbTelemetryToken.Text.Length > 0 && tbTelemetryAlias.Text.Length > 0)
            {
                    if (System.Windows.MessageBox.Show("Do you want to add this token?", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // Alias and Token are parallel lists and must stay index-aligned.
                        // btnSelectDevice_Click reads both at the same index.
                        Program.Alias.Add(tbTelemetryAlias.Text);
                        Program.Token.Add(tbTelemetryToken.Text);
                        // Each entry is stored as one "alias,token" line. A comma inside the alias
                        // would add a field to that line.
                        File.AppendAllText(Program.filePath, tbTelemetryAlias.Text + "," + tbTelemetryToken.Text + "\n");
                    }                
            }
            
        }

        private void btnSelectDevice_Click(object sender, RoutedEventArgs e)
        {
            DeviceSelector d = new DeviceSelector();
            d.ShowDialog();
            // -1 means the selector closed without a choice.
            if (Program.selectedDevices != -1)
            {
                // Invoke from the UI thread runs the delegate at once, so the fields are filled
                // before this method returns.
                Dispatcher.Invoke(() =>
                {
                    tbTelemetryAlias.Text = Program.Alias[Program.selectedDevices].ToString();
                    tbTelemetryToken.Text = Program.Token[Program.selectedDevices].ToString();
                    btnSelectorLabel.Content = tbTelemetryAlias.Text;
                });
            }
        }

        private void eSubMenu_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Leaving the submenu starts a one-second collapse, and entering it again cancels that
            // collapse.
            AddExpanderTimer();
        }

        private void eSubMenu_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            RemoveExpanderTimer();
        }

        private void AddExpanderTimer()
        {
            // Every call subscribes one more handler. A second Add without a Remove in between
            // makes the tick run CollapseExpander twice per interval.
            expanderTimer.Tick += new EventHandler(expanderTimer_tick);
            expanderTimer.Interval = new TimeSpan(0, 0, 1);
            expanderTimer.Start();
        }

        private void RemoveExpanderTimer()
        {
            if (expanderTimer.IsEnabled)
            {
                // Detaching happens only while IsEnabled is true. A fresh delegate instance still
                // removes the earlier subscription, because delegate equality compares target and
                // method.
                expanderTimer.Tick -= new EventHandler(expanderTimer_tick);
            }

        }

        private void expanderTimer_tick(object? sender, EventArgs e)
        {
            CollapseExpander();
            RemoveExpanderTimer();
        }

        private void AddLicenseTimer()
        {
            licenseTimer.Tick += new EventHandler(licenseTimer_tick);
            licenseTimer.Interval = new TimeSpan(0, 0, 2);
            licenseTimer.Start();
        }

        private void licenseTimer_tick(object? sender, EventArgs e)
        {
            CheckIfAlreadyActivated();

            if (licenseTimer.IsEnabled)
            {
                // The handler removes itself after the first check, so the licence check runs once
                // per subscription. The removal comes only after CheckIfAlreadyActivated returns,
                // which includes its modal dialog.
                licenseTimer.Tick -= new EventHandler(licenseTimer_tick);
            }

        }

        // SerialMonitor Timer

        private void AddSerialMonitorTimer()
        {
            // Like the expander timer, each call adds another handler, so calls must alternate
            // with RemoveSerialMonitorTimer.
            serialMonitorTimer.Tick += new EventHandler(serialMonitorTimer_tick);
            serialMonitorTimer.Interval = new TimeSpan(0, 0, 1);
            serialMonitorTimer.Start();
        } 

        private void RemoveSerialMonitorTimer()
        {
            if (serialMonitorTimer.IsEnabled)
            {
                serialMonitorTimer.Tick -= new EventHandler(serialMonitorTimer_tick);
            }

        }

        private void serialMonitorTimer_tick(object? sender, EventArgs e)
        {
            eSerialMonitor.IsExpanded = false;
            RemoveSerialMonitorTimer();
        }

        private void eSerialMonitor_MouseEnter(object sender, MouseEventArgs e)
        {
            RemoveSerialMonitorTimer();
        }

        private void eSerialMonitor_MouseLeave(object sender, MouseEventArgs e)
        {
            // The one-second collapse timer starts only with autocollapse on. Entering the monitor
            // again removes it.
            if (tsAutocollapseSerialMonitor.IsChecked == true)
            {
                AddSerialMonitorTimer();
            }            
        }

        private void btnAdmin_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            _901_Admin admin = new();
            admin.ShowDialog();
            if (Program.Password == "ADMIN_PASSWORD_PLACEHOLDER")
            {
                tiSettingsAnalogAdmin.Visibility = Visibility.Visible;
            }
            else
            {
                System.Windows.MessageBox.Show("Wrong password", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnSettingsAnalogCalibrationClear_Click(object sender, RoutedEventArgs e)
        {
            Logger1.Clear();
            Logger2.Clear();
            Logger3.Clear();
            Logger4.Clear();
            rt = 0;

            // After clearing, both axes reset to 0..10 until new data arrives.
            ScottPlot.CoordinateRange rangeX = new ScottPlot.CoordinateRange(0, 10);
            ScottPlot.CoordinateRange rangeY = new ScottPlot.CoordinateRange(0, 10);
            spAnalogLiveView.Plot.Axes.SetLimits(rangeX, rangeY);

            spAnalogLiveView.Refresh();
        }

        private void InitialMenuBar()
        {
            // The footer fields start empty until a device reports its data.
            UpdateFirmware("");
            UpdateSerialNumber("");
            lblfooterComPort.Content = "";
            lblFooterSerialMessage.Text = "";

            // SynchronizationContext.Current is the UI thread's context here because the
            // constructor runs on that thread. UpdateComPorts touches controls and needs that
            // thread.
            Program.watcher = new TeensyWatcher(SynchronizationContext.Current);
            Program.watcher.ConnectedTeensies.CollectionChanged += new NotifyCollectionChangedEventHandler(ConnectedTeensiesChanged);

        }

        private void cbComport_MouseEnter(object sender, MouseEventArgs e)
        {
            UpdateComPorts();
        }

        private void ConnectedTeensiesChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateComPorts();
        }

        private void UpdateComPorts()
        {
            cbSubMenuComport.Items.Clear();
            foreach (lunOptics.libTeensySharp.ITeensy device in Program.watcher.ConnectedTeensies)
            {
                String text = device.Serialnumber.ToString();
                // All ports of a device are appended to one entry. A device with two ports shows
                // as "<serial> V2 (COM3) V2 (COM4)".
                foreach (String port in device.Ports)
                {
                    if (device.BoardType == PJRC_Board.TB_V2)
                    {
                        text += " V2 (" + port + ")";
                    }
                    else
                    {
                        text += " V1 (" + port + ")";
                    }
                }
                cbSubMenuComport.Items.Add(text);
            }

            // With no devices the selection text is cleared, so Connect then receives an empty
            // string.
            if (cbSubMenuComport.Items.Count > 0)
            {
                cbSubMenuComport.SelectedIndex = 0;
            }
            else
            {
                cbSubMenuComport.Text = "";
            }
        }

        private void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            // The whole combo text, including serial number, board label and ports, is what
            // Connect receives.
            Connect(cbSubMenuComport.Text);
        }

        #endregion
        #endregion

        private void miBlank_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            CollapseExpander();
        }

        private void miHome_Click(object sender, RoutedEventArgs e)
        {
            tcMain.SelectedItem = tiHome;
            tcSubMenu.SelectedItem = tiMenuHome;
        }
        private void miHome_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            eSubMenu.IsExpanded = true;
            tcSubMenu.SelectedItem = tiMenuHome;
        }

        private void miDeploy_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            eSubMenu.IsExpanded = true;
            tcSubMenu.SelectedItem = tiMenuDeploy;
        }
        
        private void miSettings_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            eSubMenu.IsExpanded = true;
            tcSubMenu.SelectedItem = tiMenuSettings;
        }

        private void MenuItem_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            eSubMenu.IsExpanded = true;
            tcSubMenu.SelectedItem = tiMenuDevice;
        }

        private void ClearProgressBar()
        {
            ClearProgressBarSettings();

        }
    }
}
