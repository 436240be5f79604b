/*
 * Holds the state that the other parts of MainWindow share: flags for sampling and MQTT, arrays
 * behind two ScottPlot scatter plots, an MQTTnet client and factory, counters for a byte-based
 * file transfer, and arrays and lists of WPF controls grouped by configuration area. Only
 * declarations and constants are here, and reference-typed fields start as null until they are
 * assigned.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ToggleSwitch;

namespace SmartConfig_WPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private bool _samplerRunning = false;
        private bool connectedMqtt = false;


        /// <summary>
        /// The three double arrays start null and currentIndex starts at 0; nothing here sizes the
        /// arrays, so they must be allocated before any element is read or written.
        /// </summary>
        private double[] dataX;
        private double[] dataY1;
        private double[] dataY2;
        private int currentIndex;


        /// <summary>
        /// ScottPlot scatter plottables, null until created, so member access before then throws a
        /// NullReferenceException.
        /// </summary>
        ScottPlot.Plottables.Scatter Logger1;
        ScottPlot.Plottables.Scatter Logger2;

        MQTTnet.MqttClientFactory mqttFactory;
        MQTTnet.IMqttClient mqttClient;

        string dataOUT;
        string dataIN;
        string path;

        List<Label> lblAnalytics;
        ProgressBar[] pbOutput;
        List<CheckBox> cbLicense;
        GroupBox[] gbData;
        const double DataBoxMinimumWidth = 170;
        const double DataBoxMinimumHeight = 60;

        private DispatcherTimer _closeTimer;
        private bool _debug = false;

        /// <summary>
        /// These are compile-time byte constants. serialState, fileSize and receivedFileSize begin
        /// at zero, and because the two sizes are uint they cannot go negative and hold up to
        /// 4,294,967,295.
        /// </summary>
        const byte USB_START_BYTE = 0xAA;
        const byte USB_MIN_PAYLOAD = 6;
        byte serialState = 0;
        string fileName = "";
        uint fileSize = 0;
        uint receivedFileSize = 0;
        string moduleData1 = "";
        const double ModbusDataBoxMinimumWidth = 160;
        const double ModbusDataBoxMinimumHeight = 75;

        /// <summary>
        /// Static, so a single FileStream is shared by every MainWindow instance and is reachable
        /// from outside the class as MainWindow.globalFile.
        /// </summary>
        public static FileStream globalFile;
        private bool _isSyncingScroll = false;
        private bool _suppressComboChange = false;

        List<HorizontalToggleSwitch> tsInputs;
        /// <summary>
        /// Each name in this declaration is a separate field, and all of them stay null until
        /// assigned.
        /// </summary>
        List<HorizontalToggleSwitch> tsAnalog_Config, tsPulse_Config, tsI2C_Config;
        List<CheckBox> cbI2CSensorSelection;
        List<Grid> _sensorReadingGrids;
        List<Label> _sensorReadingVarLabels, _sensorReadingValLabels;
        List<Label> _rs232Variable, _rs232Values;
        ComboBox[] cbRS232Config, cbRS232StringConfig, cbRS485Config;
        ComboBox[] cbUart1Config, cbUart1StringConfig;
        ComboBox[] cbUart2Config, cbUart2StringConfig;
        ComboBox[] cbUart3Config, cbUart3StringConfig;
        List<Label> _uartVariable, _uartValues;
        ComboBox[] cbPwmStrength;
        ProgressBar[] _pbTelemtry;
        List<CheckBox> cbCellularConfig;

        private bool _mqttLiveEnabled = false;



        List<CheckBox> cbSystemConfig, cbSensorPowerDownConfig;

        ProgressBar[] pbModuleEnable,pbModuleAmount;
        List<HorizontalToggleSwitch> tsModuleEnable;
        ComboBox[] cbModuleAmount;
        ProgressBar[] pbModuleMultiPlexerPos;
        List<HorizontalToggleSwitch> tsAquaMateValve;
        ProgressBar[] pbModuleRelayPos;
        ProgressBar[] pbModuleTreeFluxPos;

        private bool _treeFluxAdressSynced = false;

        bool _treeFluxSwitchInverted = false;
    }
}
