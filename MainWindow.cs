/*
 * Drives the main window of a WPF device-configuration tool. The constructor builds the layout,
 * theme, plots, timers and helper behaviours, then leaves the GUI disabled until a licence check
 * enables it; that check runs two seconds later from a one-shot timer. Parsed device output is
 * kept as a header row and a value row, shown in a grid of generated group-box tiles whose count
 * follows the grid's size on every resize. Buttons and toggles become numbered device commands
 * through UsbSendCommand and UsbSendCommand32. Smaller handlers cover window dragging and
 * maximizing, theme and icon switching, text-box input filters, clipboard export, a hover zoom
 * popup and auto-collapsing the serial monitor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using ToggleSwitch;
using MQTTnet;
using SmartConfig_WPF;
using ScottPlot.WPF;
using ScottPlot;
using ScottPlot.Plottables;
using ScottPlot.PlotStyles;
using System.Windows.Media.Animation;
using static SmartConfig_WPF.Program;
using ScottPlot.AxisPanels;
using System.Windows.Documents;
using System.Text.Json;
using System.Net.NetworkInformation;
using static SmartConfig_WPF.Logger;
using System.Security;

namespace SmartConfig_WPF
{
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private int windowSize = 10;
        /// <summary>
        /// Number of points kept per live-view series; InitializePlots sizes dataX, dataY1 and
        /// dataY2 to it and numbers dataX from 0 to maxHistory - 1.
        /// </summary>
        private int maxHistory = 100;

        private DispatcherTimer expanderTimer = new DispatcherTimer();
        private DispatcherTimer serialMonitorTimer = new DispatcherTimer();
        /// <summary>
        /// One-shot timer that runs the startup help and licence check two seconds after
        /// construction.
        /// </summary>
        private DispatcherTimer licenseTimer = new DispatcherTimer();
        private CancellationTokenSource cts = new CancellationTokenSource();

        /// <summary>
        /// Last header row and last value row, stored apart so a value row keeps the header row
        /// that came before it, and so RefreshDataArray can repaint both after the tile count
        /// changes.
        /// </summary>
        private string[] latestDataHeaders = Array.Empty<string>();
        private string[] latestDataValues = Array.Empty<string>();

        private ToolTip toolTip = new ToolTip();
        private readonly List<byte> _inputBuffer = new List<byte>(65535);
        private readonly object _inputBufferLock = new object();
        // The address the admin page's Load last read; -1 before any.
        private int _adminEepromReadAddress = -1;
        // Text that arrived before a frame's start byte and has no line end yet.
        private readonly StringBuilder _textLines = new StringBuilder();
        private readonly object _serialWriteLock = new object();
        private List<byte> _writeBuffer = new List<byte>();
        private readonly List<GroupBox> modbusDataBoxes = new List<GroupBox>();
        private string[] modbusDataHeaders = Array.Empty<string>();
        private GroupBox[] gbBasicSettings = Array.Empty<GroupBox>();
        private ComboBox[] cbTrigger = Array.Empty<ComboBox>();
        private ComboBox[] cbTriggerSensorCondition = Array.Empty<ComboBox>();
        private string lastCellularMessage = string.Empty;
        private string _lastRemoteErrorKey = string.Empty;
        private readonly HashSet<string> _processedMqttMessages = new HashSet<string>(StringComparer.Ordinal);
        private readonly object _processedMqttMessagesLock = new object();
        /// <summary>
        /// InitializeComponent must run first, since every later step reads or wires controls named
        /// in the XAML. The theme comes from the saved Mode setting: a path containing "Dark" gets
        /// the plain icon set, any other path gets the _bk set.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            InitializeLayout();
            ConnectLayoutEvents();
            BuildLayout();

            EnterToSendBehavior.Attach(this);
            ProgressFeedbackBehavior.Attach(this);

            GenerateArrays();
            InitModule();

            lblVersion.Content = Program.APP_VERSION;

            AppTheme.ChangeTheme(new System.Uri(Properties.Settings.Default.Mode, UriKind.Relative));
            if (Properties.Settings.Default.Mode.IndexOf("Dark") >= 0)
                ChangePics();
            else
                ChangePicsBk();

            AddClockTimer();
            InitialMenuBar();
            LoadSettings();
            ResetSmartConfig();
            InitializePlots();
            CollapseExpander();
            // Series 3 and 4 of the live view are data loggers beside the two scatter series.
            Logger3 = spAnalogLiveView.Plot.Add.DataLogger();
            Logger4 = spAnalogLiveView.Plot.Add.DataLogger();
            // A data logger sets the axis limits on each render; left to that, the empty loggers
            // make the limits NaN and the plot blank, so AddToChart keeps the limits.
            Logger3.ManageAxisLimits = false;
            Logger4.ManageAxisLimits = false;
            // Closes the zoom popup 200 ms after the pointer leaves both the preview image and the
            // popup; the enter handlers stop it, so moving from one to the other keeps the popup
            // open.
            _closeTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(200) };
            _closeTimer.Tick += CloseTimer_Tick;
            PreviewImage.MouseEnter += PreviewImage_MouseEnter;
            PreviewImage.MouseLeave += PreviewImage_MouseLeave;
            ZoomPopup.Child.MouseEnter += ZoomPopup_MouseEnter;
            ZoomPopup.Child.MouseLeave += ZoomPopup_MouseLeave;

            InitI2C();

            AddSerialTimer();

            lbDataStorage.SelectedIndex = 0;

            Program.RequestToken();

            // Before the first connect the buttons show what a disconnect leaves, and the GUI is
            // disabled, as the licence check leaves it, until a valid key enables it.
            EnableConnect(0);
            EnableGUI(false);

            AddLicenseTimer();
            Logger.Log("Application started");
        }
        /// <summary>
        /// Collects named XAML controls into lists and arrays so they can be addressed by index,
        /// for example as UpdateCheckBoxList does when it turns a list of check boxes into a bit
        /// mask.
        /// </summary>
        private void GenerateArrays()
        {
            lblAnalytics = new List<System.Windows.Controls.Label> { lblDeviceInfoVoltageCoin, lblDeviceInfoVoltageMain, lblDeviceInfoVoltage5V, lblDeviceInfoVoltage3V3, lblDeviceInfoVoltageUSB };
            pbOutput = new ProgressBar[] { pbarSettingsOutputSwitch1, pbarSettingsOutputSwitch2, pbarSettingsOutputSwitch3, pbarSettingsOutputSwitch4 };
            cbLicense = new List<CheckBox> { cbMenuLic0, cbMenuLic1, cbMenuLic2, cbMenuLic3, cbMenuLic4, cbMenuLic5, cbMenuLic6, cbMenuLic7 };

            InitializeDataArray();
            GenerateArraySensor();

            //Advanced
            GeneratArrayAdvanced();

            //Telemety
            GenerateArrayTelementry();
        }
        //Dataarray
        private void InitializeDataArray()
        {
            // Starts with no tiles; UpdateDataGridLayout then creates as many as the grid's
            // current size allows.
            gbData = Array.Empty<GroupBox>();
            UpdateDataGridLayout();
        }
        private void ugLiveData_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateDataGridLayout();
        }
        /// <summary>
        /// Sizes the uniform grid of live-data tiles to the space available and adds or removes
        /// GroupBox tiles so the count is exactly columns times rows, then repaints them from the
        /// stored rows. Existing tiles are kept when growing, so a highlight set by clicking
        /// survives; shrinking drops tiles from the end.
        /// </summary>
        private void UpdateDataGridLayout()
        {
            if (ugLiveData == null)
                return;

            double width = ugLiveData.ActualWidth;
            double height = ugLiveData.ActualHeight;

            // Adapt the tile size to the available area: more rows for taller
            // areas (maximum visibility), more columns for wider areas.
            int columns = width > 0
                ? Math.Max(1, (int)(width / DataBoxMinimumWidth))
                : 3;
            // Before layout, ActualWidth and ActualHeight are 0, so the fallback grid is 3 by 7 =
            // 21 tiles. Otherwise a height of 3.5 times DataBoxMinimumHeight truncates to 3 rows,
            // and Math.Max keeps at least one row and one column when the area is smaller than a
            // tile.
            int rows = height > 0
                ? Math.Max(1, (int)(height / DataBoxMinimumHeight))
                : 7;

            int required = columns * rows;
            ugLiveData.Columns = columns;
            ugLiveData.Rows = rows;

            if (gbData == null)
                gbData = Array.Empty<GroupBox>();

            // Same count: columns and rows are already applied and there is nothing to add or
            // remove.
            if (gbData.Length == required)
                return;

            if (gbData.Length < required)
            {
                int oldLength = gbData.Length;

                // Array.Resize keeps the first oldLength tiles in place; the new slots are null
                // until the loop below fills them.
                Array.Resize(ref gbData, required);

                for (int i = oldLength; i < required; i++)
                {
                    GroupBox box = new GroupBox();
                    box.Name = $"gbData{i + 1}";
                    box.Cursor = Cursors.Hand;
                    // Each tile toggles its highlight on click. Style and template are set by
                    // resource reference, so a theme change restyles tiles that already exist.
                    box.PreviewMouseLeftButtonDown += GroupBox_PreviewMouseLeftButtonDown;
                    box.SetResourceReference(FrameworkElement.StyleProperty, "gbData");
                    box.SetResourceReference(Control.TemplateProperty, "CenteredDataGroupBoxTemplate");
                    gbData[i] = box;
                    ugLiveData.Children.Add(box);
                }
            }
            else
            {
                // Tiles are removed from the visual tree before the array is truncated, because
                // after Resize the dropped tiles are no longer reachable.
                for (int i = gbData.Length - 1; i >= required; i--)
                {
                    ugLiveData.Children.Remove(gbData[i]);
                }

                Array.Resize(ref gbData, required);
            }

            RefreshDataArray();
        }
        /// <summary>
        /// Toggles a tile's highlight, using its Tag as the flag. A tile whose Tag is "Highlighted"
        /// goes back to the style's colours; any other tile is highlighted with the
        /// BrightBlueBELLERO brush and a bold value.
        /// </summary>
        private void GroupBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GroupBox clickedBox = sender as GroupBox;

            if (clickedBox == null)
                return;

            bool currentlyHighlighted = true;

            if (clickedBox.Tag != null && clickedBox.Tag.Equals("Highlighted"))
                currentlyHighlighted = false;

            clickedBox.Tag = currentlyHighlighted ? "Highlighted" : null;

            // ValueText is looked up in the tile's template and can be null if the template is not
            // applied or lacks that part; the value styling is then skipped.
            TextBlock valueText =
                clickedBox.Template.FindName("ValueText", clickedBox) as TextBlock;

            if (currentlyHighlighted)
            {
                clickedBox.SetResourceReference(
                    Control.ForegroundProperty,
                    "BrightBlueBELLERO");

                clickedBox.SetResourceReference(
                    Control.BorderBrushProperty,
                    "BrightBlueBELLERO");

                if (valueText != null)
                {
                    valueText.SetResourceReference(
                        TextBlock.ForegroundProperty,
                        "BrightBlueBELLERO");

                    valueText.FontWeight = FontWeights.Bold;
                }
            }
            else
            {
                // ClearValue removes the local values set in the branch above, so the colours fall
                // back to the style and theme.
                clickedBox.ClearValue(Control.ForegroundProperty);
                clickedBox.ClearValue(Control.BorderBrushProperty);

                if (valueText != null)
                {
                    valueText.ClearValue(TextBlock.ForegroundProperty);
                    valueText.ClearValue(TextBlock.FontWeightProperty);
                }
            }
        }
        private void ClearDataArray()
        {
            latestDataHeaders = Array.Empty<string>();
            latestDataValues = Array.Empty<string>();
            RefreshDataArray();
        }
        /// <summary>
        /// Splits a comma-separated row into tile texts; "a,,b" gives three entries with an empty
        /// middle one. A header row replaces only the headers, and a value row replaces only the
        /// values.
        /// </summary>
        private void AddToDataArray(string message, bool header)
        {
            string[] values = message.Split(',');

            if (header)
                latestDataHeaders = values;
            else
                latestDataValues = values;

            RefreshDataArray();
        }
        private void RefreshDataArray()
        {
            if (gbData == null)
                return;

            // Tile i shows header i and value i. Missing entries show blank, and entries beyond
            // the tile count stay hidden until the grid grows.
            for (int i = 0; i < gbData.Length; i++)
            {
                gbData[i].Header =
                    i < latestDataHeaders.Length
                    ? latestDataHeaders[i]
                    : "";

                gbData[i].Content =
                    i < latestDataValues.Length
                    ? latestDataValues[i]
                    : "";
            }
        }
        /// <summary>
        /// Returns the settings and SD views to their startup state and switches off continuous
        /// SDI-12 reading and the debug toggle.
        /// </summary>
        private void ResetSmartConfig()
        {
            ResetSettings();
            StartUpSd();
            tiSettingsTelemetryWireless.Visibility = Visibility.Collapsed;
            tsSettingsSensorSDI12ContRead.IsChecked = false;
            tsDebugModule.IsChecked = false;
        }
        /// <summary>
        /// Disables the GUI, then enables it only if the saved licence key is in Program.ValidKeys.
        /// Otherwise the licence manager opens modally and the setting is read again once it
        /// closes, so a key saved by that dialog takes effect at once; without a valid key the GUI
        /// stays disabled.
        /// </summary>
        private void CheckIfAlreadyActivated()
        {
            string savedLicense = SmartConfig_WPF.Properties.Settings.Default.license;
            EnableGUI(false);
            if (Program.ValidKeys.Contains(savedLicense))
            {
                EnableGUI(true);
            }
            else
            {
                _902_LicenseManager license = new _902_LicenseManager();
                license.ShowDialog();

                savedLicense = SmartConfig_WPF.Properties.Settings.Default.license;
                if (Program.ValidKeys.Contains(savedLicense))
                {
                    MessageBox.Show("Software activated.", "Activation", MessageBoxButton.OK, MessageBoxImage.Information);
                    EnableGUI(true);
                }
                else
                {
                    MessageBox.Show("No valid license found.", "Activation", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }
        /// <summary>
        /// Only gMainContent and eSerialMonitor are toggled; controls outside them stay enabled.
        /// </summary>
        private void EnableGUI(bool enable)
        {
            gMainContent.IsEnabled = enable;
            eSerialMonitor.IsEnabled = enable;
        }
        /// <summary>
        /// Creates two scatter series over shared X positions 0 to maxHistory - 1, with Y arrays
        /// that start at 0. Series 1 draws on the right axis and series 2 on the left, each axis
        /// tinted with its series colour. Plot.Clear drops any earlier plottables, which is why the
        /// constructor adds the two data loggers only after this runs.
        /// </summary>
        private void InitializePlots()
        {
            dataX = new double[maxHistory];
            dataY1 = new double[maxHistory];
            dataY2 = new double[maxHistory];

            for (int i = 0; i < maxHistory; i++)
                dataX[i] = i;

            spAnalogLiveView.Plot.Clear();
            Logger1 = spAnalogLiveView.Plot.Add.Scatter(dataX, dataY1);
            Logger2 = spAnalogLiveView.Plot.Add.Scatter(dataX, dataY2);

            //Series
            var rightAxis = (RightAxis)spAnalogLiveView.Plot.Axes.Right;
            Logger1.Axes.YAxis = rightAxis;
            Logger1.Color = CollorSeries1;
            rightAxis.Color(Logger1.Color);

            var leftAxis = (LeftAxis)spAnalogLiveView.Plot.Axes.Left;
            Logger2.Axes.YAxis = leftAxis;
            Logger2.Color = CollorSeries2;
            leftAxis.Color(Logger2.Color);

            Logger1.LegendText = "Series 1";
            Logger2.LegendText = "Series 2";

            tsSettingsSensorsLiveViewSerie1.IsChecked = true;
            tsSettingsSensorsLiveViewSerie2.IsChecked = true;

            //Legend
            spAnalogLiveView.Plot.Legend.Alignment = ScottPlot.Alignment.LowerCenter; // Positie (bijv. LowerRight)
            spAnalogLiveView.Plot.Legend.FontSize = 10;
            spAnalogLiveView.Plot.Legend.BackgroundColor = CollorSeriesTransparent;
            spAnalogLiveView.Plot.Legend.ShadowColor = CollorSeriesTransparent;
            spAnalogLiveView.Plot.Legend.Orientation = ScottPlot.Orientation.Horizontal;

            spAnalogLiveView.Refresh();
        }
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
        private void Window_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A double right-click maximizes. A single right-click on a maximized window restores
            // it and puts the pointer 50 pixels below the top edge, centred horizontally: a
            // pointer at x 800 with Width 1000 gives Left 300.
            if (e.ClickCount >= 2)
            {
                WindowState = WindowState.Maximized;
                return;
            }
            else if (WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Normal;
                var mouse = e.GetPosition(null);
                Top = mouse.Y - 50;
                Left = mouse.X - (Width / 2);
            }

            // Any other single right-click leaves the window in the normal state.
            WindowState = WindowState.Normal;
        }
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A maximized window gets a 10-pixel border, and its style passes through
            // SingleBorderWindow before returning to None; a normal window has no border.
            if (WindowState == WindowState.Maximized)
            {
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
            _900_Uploader Uploader = new _900_Uploader();
            Uploader.ShowDialog();
        }
        /// <summary>
        /// Clears the tiles and the serial monitor first, so the output of the new run starts on
        /// empty views.
        /// </summary>
        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            ClearDataArray();
            tbSerialMonitor.Text = "";

            //Start device
            UsbSendCommand(UsbCommands.USB_CMD_START, 1);
        }
        private void btnRemoteTrigger_Click(object sender, RoutedEventArgs e)
        {
            // Sends the same start command as btnStart, but with argument 6 and without clearing
            // the views.
            UsbSendCommand(UsbCommands.USB_CMD_START, 6);
        }
        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            UsbSendCommand(UsbCommands.USB_CMD_START, 0);
        }
        /// <summary>
        /// true shows Start and hides Stop, false does the reverse, so exactly one of the two
        /// buttons is visible.
        /// </summary>
        private void ShowStart(bool _state)
        {
            if (_state)
            {
                btnStop.Visibility = Visibility.Collapsed;
                btnStart.Visibility = Visibility.Visible;
            } else
            {
                btnStop.Visibility = Visibility.Visible;
                btnStart.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Saves the theme path before applying it, so the constructor picks the same theme and
        /// icon set at the next launch.
        /// </summary>
        private void miThmeDark_Click(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default.Mode = "Themes/Dark.xaml";
            Properties.Settings.Default.Save();
            AppTheme.ChangeTheme(new System.Uri(Properties.Settings.Default.Mode, UriKind.Relative));

            ChangePics();
        }
        private void ChangePics()
        {
            //MenuListe
            SetImageSource(imgActors, "Pics/actors.png");
            SetImageSource(imgFunk, "Pics/funk.png");
            SetImageSource(imgRecords, "Pics/records.png");
            SetImageSource(imgSensors, "Pics/sensoren.png");
            SetImageSource(imgSettings, "Pics/setting.png");
            SetImageSource(imgSettingsAdv, "Pics/settings.png");
            SetImageSource(imgUpdate, "Pics/update.png");
            SetImageSource(imgLogo, "Pics/Logo.png");
        }
        private void miThmebright_Click(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default.Mode = "Themes/Bright.xaml";
            Properties.Settings.Default.Save();
            AppTheme.ChangeTheme(new System.Uri(Properties.Settings.Default.Mode, UriKind.Relative));

            ChangePicsBk();
        }
        private void ChangePicsBk()
        {
            //MenuListe
            SetImageSource(imgActors, "Pics/actors_bk.png");
            SetImageSource(imgFunk, "Pics/funk_bk.png");
            SetImageSource(imgRecords, "Pics/records_bk.png");
            SetImageSource(imgSensors, "Pics/sensoren_bk.png");
            SetImageSource(imgSettings, "Pics/setting_bk.png");
            SetImageSource(imgSettingsAdv, "Pics/settings_bk.png");
            SetImageSource(imgUpdate, "Pics/update_bk.png");
            SetImageSource(imgLogo, "Pics/Logo_bk.png");
        }
        /// <summary>
        /// Loads an image from the application's resources by pack URI. If that fails, the control
        /// keeps its previous image and a message box names the path.
        /// </summary>
        private void SetImageSource(System.Windows.Controls.Image imageControl, string resourcePath)
        {
            try
            {
                Uri uri = new Uri("pack://application:,,,/" + resourcePath, UriKind.Absolute);
                imageControl.Source = new BitmapImage(uri);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to load image: " + resourcePath + "\n" + ex.Message);
            }
        }
        /// <summary>
        /// Rejects typed text that contains anything but digits and '-'. Only the new characters
        /// are checked, not the resulting text, so a '-' is accepted at any position.
        /// </summary>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9-]+"); //regex that matches disallowed text
            e.Handled = regex.IsMatch(e.Text);
        }
        /// <summary>
        /// Accepts a keystroke only if the text, with the new characters inserted at the caret,
        /// still parses as an invariant-culture float: "1." plus "5" gives "1.5" and passes, while
        /// ',' fails. A lone "-" does not parse, so a minus typed into an empty box is rejected.
        /// Selected text is not removed before the check.
        /// </summary>
        private void FloatNumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            TextBox textbox = sender as TextBox;
            bool parsable = float.TryParse(textbox.Text.Insert(textbox.SelectionStart, e.Text), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float result);
            if (!parsable)
                e.Handled = true;
        }
        /// <summary>
        /// Blocks spaces and semicolons typed as text.
        /// </summary>
        private void ForbiddenCharactersTextBox(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[ ;]"); //regex that matches disallowed text
            e.Handled = regex.IsMatch(e.Text);
        }
        /// <summary>
        /// Key-level overload that blocks the Space key itself, alongside the text-input filter.
        /// </summary>
        private void ForbiddenCharactersTextBox(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                e.Handled = true; // Space-Taste blockieren
            }
        }
        /// <summary>
        /// Sends the clock command with local wall-clock time as Unix seconds. The UTC offset is
        /// added, so at UTC+2 the value is 7200 higher than true Unix time; the cast to uint keeps
        /// the low 32 bits.
        /// </summary>
        private void btnSettingsTimeSyncLocal_Click(object sender, RoutedEventArgs e)
        {
            DateTimeOffset now = DateTimeOffset.Now;
            TimeSpan offset = now.Offset;
            long unixSeconds = now.ToUnixTimeSeconds() + (long)offset.TotalSeconds;

            UsbSendCommand32(UsbCommands.USB_CMD_CLOCK, 1, (uint)unixSeconds);
        }
        /// <summary>
        /// Sends the same local-time clock command as btnSettingsTimeSyncLocal_Click.
        /// </summary>
        private void btnSettingsTimeSync_Click(object sender, RoutedEventArgs e)
        {
            DateTimeOffset now = DateTimeOffset.Now;
            TimeSpan offset = now.Offset;
            long unixSeconds = now.ToUnixTimeSeconds() + (long)offset.TotalSeconds;

            UsbSendCommand32(UsbCommands.USB_CMD_CLOCK, 1, (uint)unixSeconds);
        }
        /// <summary>
        /// Sends start-command argument 7 with 0 when the switch is off and 9 otherwise; a null
        /// IsChecked also sends 9.
        /// </summary>
        private void tsDebugCellular_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (tsDebugCellular.IsChecked == false)
                UsbSendCommand(UsbCommands.USB_CMD_START, 7, 0);
            else
                UsbSendCommand(UsbCommands.USB_CMD_START, 7, 9);
        }
        private void btnSerialMonitorClear_Click(object sender, RoutedEventArgs e)
        {
            tbSerialMonitor.Clear();
        }
        private void btnSerialMonitorCellularClear_Click(object sender, RoutedEventArgs e)
        {
            tbSerialMonitorCellular.Clear();
        }
        /// <summary>
        /// Defers the startup help and licence check by two seconds, so they run from the
        /// dispatcher after construction rather than inside the constructor.
        /// </summary>
        private void AddLicenseTimer()
        {
            licenseTimer.Tick += licenseTimer_tick;
            licenseTimer.Interval = TimeSpan.FromMilliseconds(2000);
            licenseTimer.Start();
        }
        // Event-Handler für den Timer
        private void licenseTimer_tick(object sender, EventArgs e)
        {
            // Stopped first so it fires only once, since the modal dialogs below keep the
            // dispatcher running while this handler waits. The help window appears only while the
            // ShowStartupHelp setting is on.
            licenseTimer.Stop();

            if(Properties.Settings.Default.ShowStartupHelp)
            {
                _903_StartUp startUp = new _903_StartUp();
                startUp.ShowDialog();
            }
            CheckIfAlreadyActivated();

            if (licenseTimer.IsEnabled)
                licenseTimer.Tick -= licenseTimer_tick;
        }

        /// <summary>
        /// Schedules collapsing the serial monitor 1.8 s after the pointer leaves it; called only
        /// while auto-collapse is switched on.
        /// </summary>
        private void AddSerialMonitorTimer()
        {
            serialMonitorTimer.Tick += serialMonitorTimer_tick;
            serialMonitorTimer.Interval = TimeSpan.FromMilliseconds(1800);
            serialMonitorTimer.Start();
        }
        private void RemoveSerialMonitorTimer()
        {
            if (serialMonitorTimer.IsEnabled)
                serialMonitorTimer.Tick -= serialMonitorTimer_tick;
        }
        // Event-Handler für den Timer
        private void serialMonitorTimer_tick(object sender, EventArgs e)
        {
            // Collapses the monitor on the first tick, then detaches the handler.
            eSerialMonitor.IsExpanded = false;

            // Stoppe den Timer nach der einmaligen Ausführung
            RemoveSerialMonitorTimer();
        }
        /// <summary>
        /// Entering the monitor detaches the pending collapse handler, so it stays open while the
        /// pointer is inside.
        /// </summary>
        private void eSerialMonitor_MouseEnter(object sender, MouseEventArgs e)
        {
            RemoveSerialMonitorTimer();
        }
        private void eSerialMonitor_MouseLeave(object sender, MouseEventArgs e)
        {
            if (tsAutocollapseSerialMonitor.IsChecked)
                AddSerialMonitorTimer();
        }

        /// <summary>
        /// Shows the admin dialog modally, then compares Program.Password with a fixed string. A
        /// match reveals the admin, serial-admin and relay tabs and removes the calibration tab
        /// margin; anything else shows an error.
        /// </summary>
        private void btnAdmin_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            _901_Admin password = new _901_Admin();
            password.ShowDialog();

            if (Program.Password == "ADMIN_PASSWORD_PLACEHOLDER")
            {
                tiSettingsAnalogAdmin.Visibility = Visibility.Visible;
                tiAdminSerial.Visibility = Visibility.Visible;
                tcAnalogCalibration.Margin = new Thickness(0);

                tiModuleRelay.Visibility = Visibility.Visible;
            }
            else
            {
                MessageBox.Show("Wrong password", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Fills all three series arrays, X positions included, with NaN, resets currentIndex to 0
        /// and sets both axes to 0 to 10 before redrawing.
        /// </summary>
        private void btnSettingsAnalogCalibrationClear_Click(object sender, RoutedEventArgs e)
        {
            Array.Fill(dataY1, double.NaN);
            Array.Fill(dataY2, double.NaN);
            Array.Fill(dataX, double.NaN);
            currentIndex = 0;
            ScottPlot.CoordinateRange x = new ScottPlot.CoordinateRange(0, 10);
            ScottPlot.CoordinateRange y = new ScottPlot.CoordinateRange(0, 10);
            spAnalogLiveView.Plot.Axes.SetLimits(x, y);
            spAnalogLiveView.Refresh();
        }

        private void btnSettingsAnalogCalibrationExport_Click(object sender, RoutedEventArgs e)
        {
            // Renders the plot at 800 x 600 as BMP bytes. CacheOption OnLoad decodes the image
            // during EndInit, so the bitmap stays valid after the using block disposes the stream.
            using (MemoryStream ms = new MemoryStream(spAnalogLiveView.Plot.GetImage(800, 600).GetImageBytes(ImageFormat.Bmp, 100)))
            {
                BitmapImage bmpImage = new BitmapImage();
                bmpImage.BeginInit();
                bmpImage.StreamSource = ms;
                bmpImage.CacheOption = BitmapCacheOption.OnLoad;
                bmpImage.EndInit();
                Clipboard.SetImage(bmpImage);
                MessageBox.Show("Graph image copied to clipboard.\nInsert it with \"STRG+V\"\nOr right click --> insert", "Export", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        private void btnAdminEepromSave_Click(object sender, RoutedEventArgs e)
        {
            // UInt16.Parse throws on text that is empty, non-numeric or above 65535, so the
            // exception leaves the handler before MasterWriteEEprom is called.
            UInt16 eepromAddress = UInt16.Parse(tbAdminEepromAddress.Text);
            UInt16 eepromValue = UInt16.Parse(tbAdminEepromValue.Text);
            MasterWriteEEprom(eepromAddress, eepromValue);
        }

        private void btnAdminEepromLoad_Click(object sender, RoutedEventArgs e)
        {
            // The READ reply shows the value in tbAdminEepromValue. UInt16.Parse throws as in the
            // Save beside it.
            _adminEepromReadAddress = UInt16.Parse(tbAdminEepromAddress.Text);
            ReadEEprom((ushort)_adminEepromReadAddress);
        }
        /// <summary>
        /// Fills the remote-connect box with the aliases of Program's device list in list order and
        /// "Add new" after them, so an item's index is the device's index in Program's lists.
        /// </summary>
        private void LoadTelemtryDevices()
        {
            cbSubMenuRemote.Items.Clear();
            foreach (string alias in Program.MqttAlias)
            {
                cbSubMenuRemote.Items.Add(alias);
            }
            cbSubMenuRemote.Items.Add("Add new");
            // Refilling clears the selection, so the device chosen before is selected again.
            cbSubMenuRemote.SelectedIndex = Program.selectedDevices < Program.MqttAlias.Count ? Program.selectedDevices : -1;
        }
        private void cbSubMenuRemote_DropDownOpened(object sender, EventArgs e)
        {
            LoadTelemtryDevices();
        }
        /// <summary>
        /// The button reads "Add" when the trailing "Add new" entry is picked and "Connect"
        /// otherwise. The index is stored as is, so "Add new" stores MqttAlias.Count and an empty
        /// selection stores -1; LoadTelemtryDevices then selects nothing for either.
        /// </summary>
        private void cbSubMenuRemote_DropDownClosed(object sender, EventArgs e)
        {
            var selectedItem = cbSubMenuRemote.SelectedItem;
            if (selectedItem?.ToString() == "Add new")
            {
                btnsubMenuRemoteConnect.Content = "Add";
            }
            else
            {
                btnsubMenuRemoteConnect.Content = "Connect";
            }

            Program.selectedDevices = cbSubMenuRemote.SelectedIndex;
        }
        private void miHelp(object sender, RoutedEventArgs e)
        {
            _903_StartUp helpWindow = new _903_StartUp();
            helpWindow.ShowDialog();
        }
        /// <summary>
        /// A double left-click on the logo closes the window.
        /// </summary>
        private void imgLogo_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && e.ClickCount == 2)
            {
                this.Close();
            }
        }

        private void btnModuleMonitorClear_Click(object sender, RoutedEventArgs e)
        {
            tbModuleResponse.Clear();
        }

        private void btnSerialMonitorCopy_Click(object sender, RoutedEventArgs e)
        {
            CopyToClipboard(tbSerialMonitor);
        }
        /// <summary>
        /// Opens the zoom popup and cancels any pending close.
        /// </summary>
        private void PreviewImage_MouseEnter(object sender, MouseEventArgs e)
        {
            _closeTimer.Stop();
            ZoomPopup.IsOpen = true;
        }

        private void PreviewImage_MouseLeave(object sender, MouseEventArgs e)
        {
            StartCloseTimerIfMouseOutside();
        }

        private void ZoomPopup_MouseEnter(object sender, MouseEventArgs e)
        {
            _closeTimer.Stop();
        }

        private void ZoomPopup_MouseLeave(object sender, MouseEventArgs e)
        {
            StartCloseTimerIfMouseOutside();
        }

        /// <summary>
        /// Starts the close timer only when the pointer is over neither the preview nor the popup.
        /// When the pointer has moved from one to the other, any pending close is cancelled
        /// instead.
        /// </summary>
        private void StartCloseTimerIfMouseOutside()
        {
            bool overMain = IsMouseOverTarget(PreviewImage);
            bool overPopup = IsMouseOverTarget(ZoomPopup.Child);

            if (!overMain && !overPopup)
                _closeTimer.Start();
            else
                _closeTimer.Stop();
        }

        private void CloseTimer_Tick(object sender, EventArgs e)
        {
            _closeTimer.Stop();
            ZoomPopup.IsOpen = false;
        }

        /// <summary>
        /// Hit-tests the pointer against the rectangle from 0,0 to RenderSize in the element's own
        /// coordinates, which works for the popup child too; a null element counts as not under the
        /// pointer.
        /// </summary>
        private bool IsMouseOverTarget(UIElement element)
        {
            if (element == null) return false;
            var position = Mouse.GetPosition(element);
            return new Rect(0, 0, element.RenderSize.Width, element.RenderSize.Height).Contains(position);
        }

        private void btnModuleMonitorCopy_Click(object sender, RoutedEventArgs e)
        {
            CopyToClipboard(tbModuleResponse);
        }
        /// <summary>
        /// Copies the text box's contents and shows a tooltip for 2 s. Each copy creates its own
        /// timer, so an earlier timer still running closes the tooltip of a later copy before that
        /// copy's full 2 s have passed.
        /// </summary>
        private void CopyToClipboard(TextBox _textBox)
        {
            Clipboard.SetText(_textBox.Text);
            // Tooltip auf die Maus setzen und anzeigen
            toolTip.Content = "Copied to clipboard";
            toolTip.IsOpen = true;

            // Tooltip nach 2 Sekunden wieder ausblenden
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(2);
            timer.Tick += (s, args) =>
            {
                toolTip.IsOpen = false;
                timer.Stop();
            };
            timer.Start();
        }

        /// <summary>
        /// Packs checked states into a bit mask, bit i for switch i: switches 0 and 2 checked give
        /// 1 + 4 = 5. Unchecked and indeterminate switches both leave their bit at 0.
        /// </summary>
        private int UpdateCheckBoxList(List<CheckBox> switches)
        {
            int value = 0;
            for (int i = 0; i < switches.Count; i++)
            {
                bool? IsOn = switches[i].IsChecked;
                if (IsOn == true)
                {
                    value |= 1 << i;
                }
            }
            return value;
        }

        /// <summary>
        /// Dragging the thumb left (a negative change) widens the monitor: a width of 600 with a
        /// change of -100 gives 700. The width stays between 500 and the window width less 70, and
        /// the upper bound never drops below 500, so Clamp always has min &lt;= max.
        /// </summary>
        private void thumbSerialMonitorResize_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            double newWidth = gridSerialMonitorContent.Width - e.HorizontalChange;

            double maxWidth = Math.Max( 500, ActualWidth - 70);

            gridSerialMonitorContent.Width = Math.Clamp(newWidth, 500, maxWidth);
        }
    }
}
