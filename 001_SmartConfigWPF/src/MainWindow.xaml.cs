using System;
using System.IO;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using ScottPlot.Plottables;
using MQTTnet;
using MQTTnet.Client;

namespace SmartConfig_WPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        // assiged variables
        bool connectedMqtt;
        readonly DataLogger Logger1;
        readonly DataLogger Logger2;
        readonly DataLogger Logger3;
        readonly DataLogger Logger4;
        MqttFactory mqttFactory;
        IMqttClient mqttClient;
        string dataOUT;
        string dataIN;
        string path;
        byte serialState;
        string fileName;
        int fileSize;
        int receivedFileSize;
        byte fastRead;                   // set to 1 to display small data chunks of Serial data for debugging / control purpose
        int dataStorageIndex;
        double rt;

        # region MainWindow 
        public MainWindow()
        {
            InitializeComponent();

            // sets footer with port, serial number, compatibility, version
            lblFooterFirmware.Content = "Firmware: na";
            lblFooterSerialNumber.Content = "Serial Number: na";

            dataIN = "";
            dataOUT = "";
            serialState = 0;

            // clears serial buffers
            SerialPort.DiscardInBuffer();
            SerialPort.DiscardOutBuffer();

            // Started after dataIN, dataOUT and serialState are initialised and the port buffers
            // are cleared.
            worker.RunWorkerAsync();

            // Finds internal paths for storing data locally and change path accordingly
            path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // Ends with a backslash so a file name can be appended directly, e.g.
            // LocalApplicationData + "\SmartConfig\" + name.
            path = path + @"\SmartConfig\";

            // Clears all non important buffers and text boxes
            tbSerialMonitor.Clear();
            tbSerialMonitorData.Clear();

            // Event handler to clear serial buffer if port is changed
            cbSubMenuComport.SelectionChanged += OnSelection;

            // Initalize for Datalogger
            rt = 0;

            // The four loggers share one plot, and legend entries follow the order they are added
            // here.
            Logger1 = spAnalogLiveView.Plot.Add.DataLogger();
            Logger1.LegendText = "Analog 1";
            Logger1.Color = ScottPlot.Colors.Blue;
            Logger1.LineWidth = 2;

            Logger2 = spAnalogLiveView.Plot.Add.DataLogger();
            Logger2.LegendText = "Analog 2";
            Logger2.Color = ScottPlot.Colors.Green;
            Logger2.LineWidth = 2;

            Logger3 = spAnalogLiveView.Plot.Add.DataLogger();
            Logger3.LegendText = "Power [mV]";
            Logger3.Color = ScottPlot.Colors.Red;
            Logger3.LineWidth = 2;

            Logger4 =  spAnalogLiveView.Plot.Add.DataLogger();
            Logger4.LegendText = "AVG Power [mV]";
            Logger4.Color = ScottPlot.Colors.DarkRed;
            Logger4.LineWidth = 2;

            // Initalize for Mqtt connection
            mqttFactory = new MqttFactory();
            connectedMqtt = false;
            mqttClient = mqttFactory.CreateMqttClient();

            // Initalize for Mqtt connection
            mqttFactory = new MqttFactory();
            connectedMqtt = false;
        }
        #endregion

        #region File drop

        /// <summary>
        /// Handles a file drop by recording the file's name and size and switching the serial
        /// state; the file's bytes are not sent from this handler.
        /// </summary>
        private void StackPanel_Drop(object sender, DragEventArgs e)
        {

            /* Note that you can have more than one file.*/
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Only the first dropped file is used; any further files in the same drop are
                // ignored.
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                fileName = System.IO.Path.GetFileName(files[0]);

                /* Assuming you have one file that you care about, pass it off to whatever
                    * handling code you have defined.
                    * Read the contents of the file into a stream
                    */
                using Stream inputStream = File.OpenRead(files[0]);
                var newFileStorage = new byte[inputStream.Length];

                // The stream length is a long and is narrowed to int here, so sizes above
                // int.MaxValue bytes do not fit.
                fileSize = (int)inputStream.Length;
                // Resets the received count so each new drop starts counting from zero, not from a
                // previous transfer.
                receivedFileSize = 0;
                tbSerialMonitor.AppendText("SAMPLER RESPONSE: Storage Size: " + (int)inputStream.Length + '\n');
                // Set last, after fileSize and receivedFileSize hold the new file's values, so
                // state 7 always starts with a fresh size and a zero count.
                serialState = 7;
            }

        }

        private void StackPanel_DragLeave(object sender, DragEventArgs e)
        {
        }

        private void StackPanel_DragEnter(object sender, DragEventArgs e)
        {
        }
        #endregion

        #region Menu navigation
        // Event functions for buttons

        // menu navigation
        private void btnHomeActive(object sender, RoutedEventArgs e) { gMainContent.Background = System.Windows.Media.Brushes.LightGray; tcSubMenu.SelectedIndex = 0; tcMain.SelectedIndex = 0; eSerialMonitor.IsExpanded = true; SetSubMenuConnectionState(); }
        /// <summary>
        /// The Storage page keeps the serial monitor expanded, like Home; Deploy and Settings
        /// collapse it.
        /// </summary>
        private void btnStorageSelect(object sender, RoutedEventArgs e) { gMainContent.Background = System.Windows.Media.Brushes.LightGray; tcSubMenu.SelectedIndex = 0; tcMain.SelectedIndex = 2; eSerialMonitor.IsExpanded = true; SetSubMenuConnectionState(); }
        private void btnDeploySelect(object sender, RoutedEventArgs e) { gMainContent.Background = System.Windows.Media.Brushes.LightGray; tcSubMenu.SelectedIndex = 0; tcMain.SelectedIndex = 3; eSerialMonitor.IsExpanded = false; SetSubMenuConnectionState(); }
        private void btnSettingsActive(object sender, RoutedEventArgs e) { gMainContent.Background = System.Windows.Media.Brushes.LightGray; tcSubMenu.SelectedIndex = 0; tcMain.SelectedIndex = 4; eSerialMonitor.IsExpanded = false; SetSubMenuConnectionState(); SerialSpecialBasicSettings_LoadSelected(); setMainUntActiveItems("tiSettings"); }
        /// <summary>
        /// Settings sub-pages switch only tcSettings, leaving tcMain on the settings page chosen by
        /// btnSettingsActive.
        /// </summary>
        private void btnSettingsBasics(object sender, RoutedEventArgs e) { gMainContent.Background = System.Windows.Media.Brushes.LightGray; tcSettings.SelectedIndex = 1; eSerialMonitor.IsExpanded = false; setMainUntActiveItems("tiSettingsBasics"); }
        private void btnSettingsSensor(object sender, RoutedEventArgs e) { gMainContent.Background = System.Windows.Media.Brushes.LightGray; tcSettings.SelectedIndex = 2; eSerialMonitor.IsExpanded = false; setMainUntActiveItems("tiSettingsSensor"); }
        /// <summary>
        /// Opening the output page asks the device for its output configuration on every visit.
        /// </summary>
        private void btnSettingsOutput(object sender, RoutedEventArgs e) { gMainContent.Background = System.Windows.Media.Brushes.LightGray; tcSettings.SelectedIndex = 3; eSerialMonitor.IsExpanded = false; setMainUntActiveItems("tiSettingsOutput"); SerialRequestConfigureOutputs(); }
        private void btnSettingsTelemetry(object sender, RoutedEventArgs e) { gMainContent.Background = System.Windows.Media.Brushes.LightGray; tcSettings.SelectedIndex = 4; eSerialMonitor.IsExpanded = false; setMainUntActiveItems("tiSettingsTelemetry"); }
        private void btnSettingsAdvanced(object sender, RoutedEventArgs e) { gMainContent.Background = System.Windows.Media.Brushes.LightGray; tcSettings.SelectedIndex = 5; eSerialMonitor.IsExpanded = false; setMainUntActiveItems("tiSettingsAdvanced"); }

        #endregion

    }
}
