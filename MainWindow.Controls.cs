/*
 * Holds the main window's controls that code reaches by name, as internal fields that each build
 * their own control, and connects them to their event handlers in InitializeLayout. The
 * initializers run when the window object is created, so InitializeLayout can subscribe to any
 * field without a null check, before or after layout code puts the controls on screen.
 * InitializeLayout also creates buttons that have no field. It gives each one a handler and passes
 * it, with a caption, to Place. Many handlers serve several controls, so the subscriptions here
 * decide which senders each handler must expect. A few read-only properties give second names to
 * controls that already exist.
 */
using MQTTnet;
using MQTTnet.Formatter;
using ScottPlot.Plottables;
using SmartConfig_WPF.UserControls;
using System.Buffers.Binary;
using System.IO.Ports;
using System.Numerics;
using System.Reflection.PortableExecutable;
using System.Text.Json;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using ToggleSwitch;

namespace SmartConfig_WPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        // Header and connection
        internal Grid gMainContent = new();
        /// <summary>
        /// Every field below gets its control from a target-typed new() initializer. Field
        /// initializers run before any constructor body, so none of these fields is null when
        /// InitializeLayout or an event handler uses it. A field only holds the control. It appears
        /// on screen once layout code adds it to a panel. A WPF element can have only one logical
        /// parent, so adding the same field to a second panel throws instead of showing a copy.
        /// </summary>
        internal RowDefinition rdMenuRow = new();
        internal RowDefinition rowHeader = new();
        internal Image imgLogo = new();
        internal MenuItem miTheme = new();
        /// <summary>
        /// The dark and bright entries each get their own Click handler in InitializeLayout. The
        /// miTheme item above them gets no subscription of its own. Changing how one theme is
        /// applied means editing one of these two handlers, not a handler shared between them.
        /// </summary>
        internal MenuItem miThmeDark = new();
        internal MenuItem miThmebright = new();
        internal Label lblVersion = new();
        internal Label lblComputerTime = new();
        internal Label lblSamplerTime = new();
        /// <summary>
        /// InitializeLayout subscribes only MouseDoubleClick on this button, not Click. A single
        /// click starts nothing from the wiring here, and the admin handler runs only when two
        /// clicks come fast enough to count as a double click.
        /// </summary>
        internal Button btnAdmin = new();
        internal TabItem tiUsbConnect = new();
        internal GroupBox gbMainUSB = new();
        /// <summary>
        /// Only MouseEnter is subscribed for this box. Its handler runs every time the pointer
        /// moves onto the box, before the user opens the drop-down, and again on each later hover.
        /// Selecting a port raises no handler from here.
        /// </summary>
        internal ComboBox cbSubMenuComport = new();
        /// <summary>
        /// The disconnect button and the connect button below both call btnConnect_Click. That one
        /// handler has to work out from its sender, or from state it keeps, whether to connect or
        /// disconnect. Changing it changes what both buttons do.
        /// </summary>
        internal Button btnsubMenuDisconnect = new();
        internal Button btnsubMenuConnect = new();
        internal TabItem tiRemoteConnect = new();
        internal GroupBox gbMainRemote = new();
        /// <summary>
        /// The drop-down of this box has a handler for opening and one for closing. Code that fills
        /// the list or acts on the choice runs at those two moments rather than on
        /// SelectionChanged, which nothing subscribes here.
        /// </summary>
        internal ComboBox cbSubMenuRemote = new();
        /// <summary>
        /// Like the USB pair above, remote disconnect and remote connect share
        /// btnsubMenuRemoteConnect_Click. The handler gets the clicked button as sender and has to
        /// pick the action itself.
        /// </summary>
        internal Button btnsubMenuRemoteDisconnect = new();
        internal Button btnsubMenuRemoteConnect = new();
        internal Button btnSelectDevice = new();
        internal Button btnSelectorLabel = new();
        internal Button btnTelemtryConnect = new();
        internal Button btnStart = new();
        /// <summary>
        /// btnStop_Click also handles the Stop purge and Stop clean buttons that InitializeLayout
        /// places among the AquaMate module commands. A click on either of those runs exactly what
        /// this header Stop button runs.
        /// </summary>
        internal Button btnStop = new();
        internal Label lblHomeSamplerMode = new();
        internal Label lblHomeSamplerState = new();
        internal GroupBox gbHomeCellular = new();
        internal Label lblHomeCellularState = new();
        internal System.Windows.Shapes.Ellipse BusyIndicator = new();
        internal ProgressBar pbHomeCellularSignal = new();
        internal TabControl tcMain = new();
        internal TabItem tiHome = new();
        internal TabItem tiDeploy = new();
        internal TabItem tiSettings = new();
        internal TabControl tcSettings = new();
        internal TabItem tiSettingsHome = new();

        // Main menu
        internal Button btnBasicSettings = new();
        /// <summary>
        /// In the main menu each settings button is followed by the Image field it shows.
        /// InitializeLayout subscribes Click on the buttons only, so the images carry no handler of
        /// their own.
        /// </summary>
        internal Image imgSettings = new();
        internal Button btnSensorSettings = new();
        internal Image imgSensors = new();
        internal Button btnOutputSettings = new();
        internal Image imgActors = new();
        internal Button btnTelemtrySettings = new();
        internal Image imgFunk = new();
        internal Button btnAdvancedSettings = new();
        internal Image imgSettingsAdv = new();
        /// <summary>
        /// InitializeLayout subscribes this button through a local variable named loggedDataButton.
        /// That variable holds the same object, so the handler sits on this field's button.
        /// </summary>
        internal Button btnLoggedData = new();
        internal Image imgRecords = new();
        internal Button btnModuleSettings = new();
        internal Button btnDeployment = new();
        internal Button btnSettings = new();
        internal Button btnUploader = new();

        // Basic settings
        internal TabItem tiSettingsBasics = new();
        internal TabControl tcSettingsBasic = new();
        /// <summary>
        /// The Load settings button in the advanced file panel is a separate Button with no field,
        /// and it also calls btnSettingsBasicLoad_Click. If this field's Click were subscribed too,
        /// both buttons would run that handler.
        /// </summary>
        internal Button btnSettingsBasicLoad = new();
        /// <summary>
        /// SelectionChanged on a ComboBox is raised both when the user picks an item and when code
        /// sets SelectedIndex or SelectedItem. cbSamplerMode_SelectionChanged therefore also runs
        /// when values are written into the box by code.
        /// </summary>
        internal ComboBox cbSamplerMode = new();
        /// <summary>
        /// Most settings here come as a text or combo box, a ProgressBar and a save Button.
        /// InitializeLayout wires the box and the button but attaches no event to the bar.
        /// </summary>
        internal ProgressBar pBarBasicSamplerMode = new();
        internal Button btnSettingsBasicSamplerModeSave = new();
        /// <summary>
        /// Typed characters first go through NumberValidationTextBox on PreviewTextInput, which can
        /// still reject them. A change that gets through then raises tbBasicWarmUp_TextChanged.
        /// Text assigned in code skips the filter but still raises TextChanged.
        /// </summary>
        internal TextBox tbBasicWarmUp = new();
        internal ProgressBar pBarBasicWarmUp = new();
        internal Button btnSettingsBasicWarmUpSave = new();
        internal Image PreviewImage = new();
        /// <summary>
        /// Popup, like the UniformGrid and Thumb fields further down, lives in
        /// System.Windows.Controls.Primitives. That namespace has no using directive, so these
        /// types are written with their full names.
        /// </summary>
        internal System.Windows.Controls.Primitives.Popup ZoomPopup = new();
        internal Image ZoomImage = new();
        internal GroupBox gbBasicSettingsSesnor = new();
        /// <summary>
        /// The read and save interval boxes follow the same pattern as the warm-up box: number
        /// filter on typed input, a TextChanged handler named after the box, and a Click handler
        /// for the save button beside it.
        /// </summary>
        internal TextBox tbBasicReadInterval = new();
        internal ProgressBar pBarBasicReadInterval = new();
        internal Button btnSettingsBasicReadInterval = new();
        internal TextBox tbBasicSaveInterval = new();
        internal ProgressBar pBarBasicSaveInterval = new();
        internal Button btnSettingsBasicSaveInterval = new();
        internal Grid gSensorReadTime = new();
        internal TextBox tbSettingsBasicSensorReadTime = new();
        internal ProgressBar pbSettingsBasicSensorReadTime = new();
        internal Button btnSettingsBasicAveraging = new();
        internal TextBox tbSettingsBasicAveraging = new();
        internal ProgressBar pbSettingsBasicAveraging = new();
        internal GroupBox gbSettingsBasicUserDef = new();
        /// <summary>
        /// There are twelve user parameter rows, numbered 1 to 12. In each row the box, the
        /// TextChanged handler and the Click handler carry the row's number, and no handler is
        /// shared between rows. A change to one row's handler affects only that row.
        /// </summary>
        internal TextBox tbBasicUserDefParam1 = new();
        internal ProgressBar pBarBasicUserDefParam1 = new();
        internal Button btnSettingsBasicUserDefParam1 = new();
        internal TextBox tbBasicUserDefParam2 = new();
        internal ProgressBar pBarBasicUserDefParam2 = new();
        internal Button btnSettingsBasicUserDefParam2 = new();
        internal TextBox tbBasicUserDefParam3 = new();
        internal ProgressBar pBarBasicUserDefParam3 = new();
        internal Button btnSettingsBasicUserDefParam3 = new();
        internal TextBox tbBasicUserDefParam4 = new();
        internal ProgressBar pBarBasicUserDefParam4 = new();
        internal Button btnSettingsBasicUserDefParam4 = new();
        internal TextBox tbBasicUserDefParam5 = new();
        internal ProgressBar pBarBasicUserDefParam5 = new();
        internal Button btnSettingsBasicUserDefParam5 = new();
        internal TextBox tbBasicUserDefParam6 = new();
        internal ProgressBar pBarBasicUserDefParam6 = new();
        internal Button btnSettingsBasicUserDefParam6 = new();
        internal TextBox tbBasicUserDefParam7 = new();
        internal ProgressBar pBarBasicUserDefParam7 = new();
        internal Button btnSettingsBasicUserDefParam7 = new();
        internal TextBox tbBasicUserDefParam8 = new();
        internal ProgressBar pBarBasicUserDefParam8 = new();
        internal Button btnSettingsBasicUserDefParam8 = new();
        internal TextBox tbBasicUserDefParam9 = new();
        internal ProgressBar pBarBasicUserDefParam9 = new();
        internal Button btnSettingsBasicUserDefParam9 = new();
        internal TextBox tbBasicUserDefParam10 = new();
        internal ProgressBar pBarBasicUserDefParam10 = new();
        internal Button btnSettingsBasicUserDefParam10 = new();
        internal TextBox tbBasicUserDefParam11 = new();
        internal ProgressBar pBarBasicUserDefParam11 = new();
        internal Button btnSettingsBasicUserDefParam11 = new();
        internal TextBox tbBasicUserDefParam12 = new();
        internal ProgressBar pBarBasicUserDefParam12 = new();
        internal Button btnSettingsBasicUserDefParam12 = new();
        internal GroupBox gbSettingsBasicAquaMate = new();
        /// <summary>
        /// The output settings group of the older code is the AquaMate group: it holds the five
        /// timing values of that mode.
        /// </summary>
        internal GroupBox gbSettingsBasicOutput => gbSettingsBasicAquaMate;
        /// <summary>
        /// There are five timing rows, One to Five, each with a caption label, a unit label, a box,
        /// a bar and a save button. The row's word number appears in every name except the box of
        /// row five.
        /// </summary>
        internal Label lblBasicTimeOne = new();
        internal Label lblBasicTimeOneUnit = new();
        internal TextBox tbBasicTimeOne = new();
        internal ProgressBar pBarBasicTimeOne = new();
        internal Button btnSettingsBasicTimeOne = new();
        internal Label lblBasicTimeTwo = new();
        internal Label lblBasicTimeTwoUnit = new();
        internal TextBox tbBasicTimeTwo = new();
        internal ProgressBar pBarBasicTimeTwo = new();
        internal Button btnSettingsBasicTimeTwo = new();
        internal Label lblBasicTimeThree = new();
        internal Label lblBasicTimeThreeUnit = new();
        internal TextBox tbBasicTimeThree = new();
        internal ProgressBar pBarBasicTimeThree = new();
        internal Button btnSettingsBasicTimeThree = new();
        internal Label lblBasicTimeFour = new();
        internal Label lblBasicTimeFourUnit = new();
        internal TextBox tbBasicTimeFour = new();
        internal ProgressBar pBarBasicTimeFour = new();
        internal Button btnSettingsBasicTimeFour = new();
        internal Label lblBasicTimeFive = new();
        internal Label lblBasicTimeFiveUnit = new();
        /// <summary>
        /// This box carries the tbSettings prefix, unlike tbBasicTimeOne to tbBasicTimeFour. Its
        /// TextChanged handler, tbSettingsBasicTimeFive_TextChanged, is named after it, so searches
        /// for row five must use this spelling.
        /// </summary>
        internal TextBox tbSettingsBasicTimeFive = new();
        internal ProgressBar pBarBasicTimeFive = new();
        internal Button btnSettingsBasicTimeFive = new();
        /// <summary>
        /// This field is declared as a Grid even though its name starts with gb, so only Grid
        /// members can be used on it. The same holds for gbSettingsBasicSampleNumber1 and
        /// gbBasicAquaMatePumpDelay below.
        /// </summary>
        internal Grid gbSettingsBasicSampleNumber = new();
        internal TextBox tbSettingsBasicSampleNumber = new();
        /// <summary>
        /// The bar for this sample number row is named pbAquaMateSampleNumber, not after its text
        /// box. The bar of the second row, pbAquaMateSampleNumber1, follows the same scheme.
        /// </summary>
        internal ProgressBar pbAquaMateSampleNumber = new();
        internal Button btnSettingsBasicSamplerNumber = new();
        internal Grid gbSettingsBasicSampleNumber1 = new();
        internal TextBox tbSettingsBasicSampleNumber1 = new();
        internal ProgressBar pbAquaMateSampleNumber1 = new();
        internal Button btnSettingsBasicSamplerNumber1 = new();
        /// <summary>
        /// Pump delay follows the box, bar and button pattern. Its box has the number filter and
        /// tbBasicAquaMatePumpDelay_TextChanged, and the button calls
        /// btnBasicAquaMatePumpDelay_Click.
        /// </summary>
        internal Grid gbBasicAquaMatePumpDelay = new();
        internal TextBox tbBasicAquaMatePumpDelay = new();
        internal ProgressBar pbBasicAquaMatePumpDelay = new();
        internal Button btnBasicAquaMatePumpDelay = new();
        /// <summary>
        /// There are six settings in this group: sample bags, flush time, equilibration time, flush
        /// bag, purge time and max release. InitializeLayout gives each box the number filter and
        /// its own TextChanged handler, and each save button its own Click handler.
        /// </summary>
        internal GroupBox gbSettingsBasicTreeFlux = new();
        internal TextBox tbSettingsBasicTreeFluxSampleBags = new();
        internal ProgressBar pBarBasicTreeFluxSampleBags = new();
        internal Button btnSettingsBasicTreeFluxSampleBags = new();
        internal TextBox tbSettingsBasicTreeFluxFlushTime = new();
        internal ProgressBar pBarBasicTreeFluxFlushTime = new();
        internal Button btnSettingsBasicTreeFluxFlushTime = new();
        internal TextBox tbSettingsBasicTreeFluxEquilibrationTime = new();
        internal ProgressBar pBarBasicTreeFluxEquilibrationTime = new();
        internal Button btnSettingsBasicTreeFluxEquilibrationTime = new();
        internal TextBox tbSettingsBasicTreeFluxFlushBag = new();
        internal ProgressBar pBarBasicTreeFluxFlushBag = new();
        internal Button btnSettingsBasicTreeFluxFlushBag = new();
        internal TextBox tbSettingsBasicTreeFluxPurgeTime = new();
        internal ProgressBar pBarBasicTreeFluxPurgeTime = new();
        internal Button btnSettingsBasicTreeFluxPurgeTime = new();
        internal TextBox tbSettingsBasicTreeFluxMaxRelease = new();
        internal ProgressBar pBarBasicTreeFluxMaxRelease = new();
        internal Button btnSettingsBasicTreeFluxMaxRelease = new();
        internal Label lblBasicsSamplerTime = new();
        /// <summary>
        /// Time sync has only a button, and its Click handler is the sole link. The time offset
        /// beneath it uses the box, bar and button pattern with the number filter on typed input.
        /// </summary>
        internal Button btnSettingsTimeSync = new();
        internal TextBox tbSettingsTimeOffset = new();
        internal ProgressBar pbSettingsTimeOffset = new();
        internal Button btnSettingsTimeOffset = new();

        // Triggers
        internal ComboBox cbTriggerInitial = new();
        internal ProgressBar pbTriggerInitial = new();
        /// <summary>
        /// btnTriggerInitial and btnTriggerRepeating both call btnTrigger_Click. The handler
        /// receives the clicked button as sender and must use it to tell the initial trigger from
        /// the repeating one.
        /// </summary>
        internal Button btnTriggerInitial = new();
        internal Grid gTriggerInitialTime = new();
        internal DatePicker dpTriggerInitialTimeDate = new();
        internal TextBox tbTriggerInitialTimeHour = new();
        internal TextBox tbTriggerInitialTimeMinute = new();
        internal ProgressBar pbTriggerInitialTime = new();
        internal Button btnTriggerInitialTime = new();
        /// <summary>
        /// Besides the controls declared here, this Grid receives four unnamed Save buttons from
        /// InitializeLayout. Their Place calls use first numbers 0 to 3 and the same second number,
        /// 3. They call, in order, btnTriggerSensor_Click, btnTriggerSensorLowValue_Click,
        /// btnTriggerSensorHighValue_Click and btnTriggerSensorValue_Click.
        /// </summary>
        internal Grid gTriggerInitialSensor = new();
        internal ComboBox cbTriggerInitialSensorCondition = new();
        /// <summary>
        /// The low and high value boxes each have the number filter on typed input and their own
        /// TextChanged handler. The plain value box further down is wired the same way.
        /// </summary>
        internal TextBox tbTriggerInitialSensorLowValue = new();
        internal TextBox tbTriggerInitialSensorHighValue = new();
        internal ProgressBar pbTriggerInitialSensor = new();
        internal ProgressBar pbTriggerInitialSensorLowValue = new();
        internal ProgressBar pbTriggerInitialSensorHighValue = new();
        internal TextBox tbTriggerInitialSensorValue = new();
        internal ProgressBar pbTriggerInitialSensorValue = new();
        internal ComboBox cbTriggerRepeating = new();
        internal ProgressBar pbTriggerRepeating = new();
        internal Button btnTriggerRepeating = new();
        internal Grid gTriggerRepeatingTime = new();
        /// <summary>
        /// The hour box and the minute box both raise tbSettingsBasicSamplerInterval_TextChanged.
        /// That handler runs after a change in either box and gets the changed box as sender.
        /// </summary>
        internal TextBox tbSettingsBasicHour = new();
        internal TextBox tbSettingsBasicMinute = new();
        internal ProgressBar pBarBasicSampleInterval = new();
        internal Button btnSettingsBasicSampleIntervalSave = new();
        /// <summary>
        /// This Grid also receives four unnamed Save buttons, with the same first numbers 0 to 3
        /// and second number 3 as the initial sensor grid. The first and fourth share
        /// btnTriggerSensor_Click and btnTriggerSensorValue_Click with the initial grid, while low
        /// and high have their own repeating handlers.
        /// </summary>
        internal Grid gTriggerRepeatingSensor = new();
        internal ComboBox cbTriggerRepeatingSensorCondition = new();
        internal TextBox tbTriggerRepeatingSensorLowValue = new();
        internal TextBox tbTriggerRepeatingSensorHighValue = new();
        internal ProgressBar pbTriggerRepeatingSensor = new();
        internal ProgressBar pbTriggerRepeatingSensorLowValue = new();
        internal ProgressBar pbTriggerRepeatingSensorHighValue = new();
        internal TextBox tbTriggerRepeatingSensorValue = new();
        internal ProgressBar pbTriggerRepeatingSensorValue = new();

        // User defined function
        internal TabItem tiSettingsBasicUserDef = new();
        /// <summary>
        /// Save and load of the user function each have their own Click handler. The load button is
        /// subscribed here, unlike several load buttons in other areas.
        /// </summary>
        internal Button btnUserDefSave = new();
        internal ProgressBar pbUserDef = new();
        internal Button btnUserDefLoad = new();
        internal Button btnOpenVisualProgrammer = new();
        /// <summary>
        /// svUserDefLine and svUserDefCode both raise svUserDefCode_ScrollChanged. The handler is
        /// called with whichever viewer scrolled as sender and has to tell the two apart.
        /// </summary>
        internal ScrollViewer svUserDefLine = new();
        internal TextBox tbUserDefLine = new();
        internal ScrollViewer svUserDefCode = new();
        /// <summary>
        /// Only KeyUp is subscribed on the code box. KeyUp comes after the key has changed the
        /// text, so the handler sees the edited text. Changes made without a key, such as a context
        /// menu paste or text set from code, do not raise it.
        /// </summary>
        internal TextBox tbUserDefCode = new();
        internal ScrollViewer svUserDefComment = new();
        internal TextBox tbUserDefComment = new();
        internal GroupBox gbUserDefFuntion = new();
        internal Label lblUserDefTime = new();
        internal Label lblUserDefState = new();
        internal Label lblUserDefOutput = new();
        internal Label lblUserDefTrigger = new();
        internal Label lblUserDefPolarity = new();
        /// <summary>
        /// Picking a function in this list runs cbUserDefFunction_SelectionChanged. Nothing in
        /// InitializeLayout subscribes the state and polarity combo boxes declared further down.
        /// </summary>
        internal ComboBox cbUserDefFunction = new();
        /// <summary>
        /// Of the five boxes tbUserDef_T, _S, _O, _P and _I, InitializeLayout puts the number
        /// filter on _T, _O and _P only. _S and _I accept any typed text.
        /// </summary>
        internal TextBox tbUserDef_T = new();
        internal TextBox tbUserDef_S = new();
        internal TextBox tbUserDef_O = new();
        internal TextBox tbUserDef_P = new();
        internal TextBox tbUserDef_I = new();
        /// <summary>
        /// The time, output and trigger boxes of the older code are the _T, _O and _P boxes.
        /// State and polarity are picked from a list there, so they stay ComboBoxes of their own.
        /// </summary>
        internal TextBox tbUserDefTime => tbUserDef_T;
        /// <summary>
        /// Reading or writing through these property names acts on the _O and _P boxes themselves.
        /// The number filter attached to those boxes therefore also guards text typed into what
        /// code calls tbUserDefOutput and tbUserDefTrigger.
        /// </summary>
        internal TextBox tbUserDefOutput => tbUserDef_O;
        internal TextBox tbUserDefTrigger => tbUserDef_P;
        internal ComboBox cbUserDefState = new();
        internal ComboBox cbUserDefPolarity = new();
        /// <summary>
        /// btnUserDefAdd_Click is the only handler in the helper area. The cheat sheet and
        /// placeholder TextBlocks get no events.
        /// </summary>
        internal Button btnUserDefAdd = new();
        internal GroupBox gbFunctionHelper = new();
        internal TextBlock tbCheatSheetFunction = new();
        internal TextBlock tbPlaceHolderCustom = new();
        /// <summary>
        /// The formula box itself takes free text. The four parameter boxes A to D get the number
        /// filter. The copy and test buttons for the formula are unnamed buttons placed in
        /// spFormulaButtons.
        /// </summary>
        internal TextBox tbBasicFormula = new();
        internal TextBox tbBasicFormulaParameterA = new();
        internal TextBox tbBasicFormulaParameterB = new();
        internal TextBox tbBasicFormulaParameterC = new();
        internal TextBox tbBasicFormulaParameterD = new();
        internal TextBox tbFormulaSensorString = new();
        internal TextBox tbFormulaResult = new();

        // Sensor settings
        internal TabItem tiSettingsSensor = new();
        internal ProgressBar pbarSettingsSensorConfig = new();
        internal Button btnSettingsSensorConfigSave = new();
        internal Button btnSettingsSensorConfigLoad = new();
        internal Button btnSettingsSensorLoadSensor = new();
        /// <summary>
        /// The six interface switches I2C, RS232, SDI12, AnalogUart, RS485 and Module send both
        /// Checked and Unchecked to tsSensor_CheckedChanged. That handler runs on every flip of any
        /// of them and must read the sender and its state to know what changed. The Analog1 and
        /// Analog2 switches beneath get no subscription in InitializeLayout.
        /// </summary>
        internal HorizontalToggleSwitch tsSensorI2C = new();
        internal HorizontalToggleSwitch tsSensorRS232 = new();
        internal HorizontalToggleSwitch tsSensorSDI12 = new();
        internal HorizontalToggleSwitch tsSensorAnalogUart = new();
        internal HorizontalToggleSwitch tsSensorRS485 = new();
        internal HorizontalToggleSwitch tsSensorModule = new();
        internal HorizontalToggleSwitch tsSensorAnalog1 = new();
        internal HorizontalToggleSwitch tsSensorAnalog2 = new();
        internal TabItem tiSettingsSensorUart = new();
        internal TabItem tiSettingsSensorModule = new();

        // I2C
        internal TabItem tiSettingsSensorI2C = new();
        /// <summary>
        /// Pulse switches 7 and 10 share tsSettingsSensorPulse_Changed, while 8 and 9 have handlers
        /// of their own. A change to the shared handler affects both 7 and 10.
        /// </summary>
        internal HorizontalToggleSwitch tsSettingsSensorPulse7 = new();
        internal HorizontalToggleSwitch tsSettingsSensorPulse8 = new();
        internal HorizontalToggleSwitch tsSettingsSensorPulse9 = new();
        internal HorizontalToggleSwitch tsSettingsSensorPulse10 = new();
        internal HorizontalToggleSwitch tsSettingsSensorI2C = new();
        /// <summary>
        /// The I2C settings use an unnamed Save button placed in spSettingsI2CConfig, which calls
        /// btnSettingsI2CConfigSave_Click. That button's only link to the code is its handler.
        /// </summary>
        internal ProgressBar pbSettingsSensorI2C = new();
        /// <summary>
        /// Both selection check boxes raise cbSensorI2cSelection0_Changed for checking and
        /// unchecking. Despite its name, the handler has to handle selection 1 as well. Setting
        /// IsChecked in code on a CheckBox also raises these events.
        /// </summary>
        internal CheckBox cbSensorI2cSelection0 = new();
        internal CheckBox cbSensorI2cSelection1 = new();
        internal ProgressBar pbSensorI2cSelection = new();
        internal Button btnSensorI2cSelection = new();
        /// <summary>
        /// The live data list and the live data switch each have their own handler. An unnamed
        /// Initialize button in spSensorI2cInitialize calls btnI2CInitialize_Click.
        /// </summary>
        internal ComboBox cbSensorI2cLiveDataSelection = new();
        internal HorizontalToggleSwitch tsSensorI2cLiveDataSelection = new();
        /// <summary>
        /// There are seven live reading rows, numbered 0 to 6. Each is a Grid holding a variable
        /// label and a value label, and none of them gets an event here.
        /// </summary>
        internal Grid gSensorI2cLiveReading0 = new();
        internal Label lblSensorI2cLiveReadingVar0 = new();
        internal Label lblSensorI2cLiveReadingVal0 = new();
        internal Grid gSensorI2cLiveReading1 = new();
        internal Label lblSensorI2cLiveReadingVar1 = new();
        internal Label lblSensorI2cLiveReadingVal1 = new();
        internal Grid gSensorI2cLiveReading2 = new();
        internal Label lblSensorI2cLiveReadingVar2 = new();
        internal Label lblSensorI2cLiveReadingVal2 = new();
        internal Grid gSensorI2cLiveReading3 = new();
        internal Label lblSensorI2cLiveReadingVar3 = new();
        internal Label lblSensorI2cLiveReadingVal3 = new();
        internal Grid gSensorI2cLiveReading4 = new();
        internal Label lblSensorI2cLiveReadingVar4 = new();
        internal Label lblSensorI2cLiveReadingVal4 = new();
        internal Grid gSensorI2cLiveReading5 = new();
        internal Label lblSensorI2cLiveReadingVar5 = new();
        internal Label lblSensorI2cLiveReadingVal5 = new();
        internal Grid gSensorI2cLiveReading6 = new();
        internal Label lblSensorI2cLiveReadingVar6 = new();
        internal Label lblSensorI2cLiveReadingVal6 = new();

        // RS232
        internal TabItem tiSettingsSensorRS232 = new();
        /// <summary>
        /// Baud rate, serial config and terminator all raise
        /// cbSettingsRS232Config_SelectionChanged, which gets the changed box as sender. The save
        /// used by InitializeLayout is an unnamed button in spSettingsRS232Config that calls
        /// btnSettingsRS232ConfigSave_Click.
        /// </summary>
        internal ComboBox cbSettingsRS232BaudRate = new();
        internal ComboBox cbSettingsRS232Config = new();
        internal ComboBox cbSettingsRS232Terminator = new();
        internal ProgressBar pbSettingsRS232BaudRate = new();
        internal Button btnSettingsRS232BaudRateSave = new();
        internal Button btnSettingsRS232BaudRateLoad = new();
        internal ProgressBar pbSettingsRS232Config = new();
        /// <summary>
        /// The four string config combo boxes, _0 to _3, share
        /// cbRS232StringConfig_SelectionChanged. A selection change in any one of them runs the
        /// same handler.
        /// </summary>
        internal ComboBox cbSettingsSensorRS232_0 = new();
        internal ComboBox cbSettingsSensorRS232_1 = new();
        internal ComboBox cbSettingsSensorRS232_2 = new();
        internal ComboBox cbSettingsSensorRS232_3 = new();
        internal Button btnSettingsSensorRS232DelimiterSave = new();
        internal ProgressBar pbSettingsR232StringConfig = new();
        internal ComboBox cbSettingsSensorRS232Delimiter = new();
        internal ProgressBar pbSettingsSensorRS232Delimiter = new();
        internal Button btnSettingsSensorRS232DelimiterLoad = new();
        internal TextBox tbSettingsSensorRS232ValuesToSave = new();
        internal TextBox tbSettingsSensorRS232ValuesStart = new();
        internal TextBox tbSettingsSensorRS232ValuesXValues = new();
        internal ProgressBar pbSettingsSensorRS232StringConfig = new();
        internal Button btnSettingsSensorRS232StringConfigSave = new();
        internal Button btnSettingsSensorRS232StringConfigLoad = new();
        /// <summary>
        /// The header, data, wipe and exclude boxes each send PreviewTextInput and PreviewKeyDown
        /// to ForbiddenCharactersTextBox. One name serves both event types, so it binds either to
        /// overloads or to a method whose argument type both event argument types share.
        /// PreviewKeyDown lets the check see keys that produce no text input. All four boxes then
        /// raise tbRS232Filter_TextChanged.
        /// </summary>
        internal TextBox tbRS232VariableHeader = new();
        internal TextBox tbRS232Data = new();
        internal TextBox tbRS232Wipe = new();
        internal TextBox tbRS232Exclude = new();
        /// <summary>
        /// Variables save and load have their own handlers. The bar between them,
        /// pbSettingsRS232Variables, has none.
        /// </summary>
        internal Button btnSettingsRS232VariablesSave = new();
        internal ProgressBar pbSettingsRS232Variables = new();
        internal Button btnSettingsRS232VariablesLoad = new();
        /// <summary>
        /// The variable labels, value labels and variable boxes below are numbered 1 to 16, unlike
        /// the I2C live rows, which count from 0. None of these 48 controls gets an event in
        /// InitializeLayout.
        /// </summary>
        internal Label lblSettingsSensorRS232Variable_1 = new();
        internal Label lblSettingsSensorRS232Variable_2 = new();
        internal Label lblSettingsSensorRS232Variable_3 = new();
        internal Label lblSettingsSensorRS232Variable_4 = new();
        internal Label lblSettingsSensorRS232Variable_5 = new();
        internal Label lblSettingsSensorRS232Variable_6 = new();
        internal Label lblSettingsSensorRS232Variable_7 = new();
        internal Label lblSettingsSensorRS232Variable_8 = new();
        internal Label lblSettingsSensorRS232Variable_9 = new();
        internal Label lblSettingsSensorRS232Variable_10 = new();
        internal Label lblSettingsSensorRS232Variable_11 = new();
        internal Label lblSettingsSensorRS232Variable_12 = new();
        internal Label lblSettingsSensorRS232Variable_13 = new();
        internal Label lblSettingsSensorRS232Variable_14 = new();
        internal Label lblSettingsSensorRS232Variable_15 = new();
        internal Label lblSettingsSensorRS232Variable_16 = new();
        internal Label lblSettingsSensorRS232Value_1 = new();
        internal Label lblSettingsSensorRS232Value_2 = new();
        internal Label lblSettingsSensorRS232Value_3 = new();
        internal Label lblSettingsSensorRS232Value_4 = new();
        internal Label lblSettingsSensorRS232Value_5 = new();
        internal Label lblSettingsSensorRS232Value_6 = new();
        internal Label lblSettingsSensorRS232Value_7 = new();
        internal Label lblSettingsSensorRS232Value_8 = new();
        internal Label lblSettingsSensorRS232Value_9 = new();
        internal Label lblSettingsSensorRS232Value_10 = new();
        internal Label lblSettingsSensorRS232Value_11 = new();
        internal Label lblSettingsSensorRS232Value_12 = new();
        internal Label lblSettingsSensorRS232Value_13 = new();
        internal Label lblSettingsSensorRS232Value_14 = new();
        internal Label lblSettingsSensorRS232Value_15 = new();
        internal Label lblSettingsSensorRS232Value_16 = new();
        internal TextBox tbSettingsSensorRS232Variable_1 = new();
        internal TextBox tbSettingsSensorRS232Variable_2 = new();
        internal TextBox tbSettingsSensorRS232Variable_3 = new();
        internal TextBox tbSettingsSensorRS232Variable_4 = new();
        internal TextBox tbSettingsSensorRS232Variable_5 = new();
        internal TextBox tbSettingsSensorRS232Variable_6 = new();
        internal TextBox tbSettingsSensorRS232Variable_7 = new();
        internal TextBox tbSettingsSensorRS232Variable_8 = new();
        internal TextBox tbSettingsSensorRS232Variable_9 = new();
        internal TextBox tbSettingsSensorRS232Variable_10 = new();
        internal TextBox tbSettingsSensorRS232Variable_11 = new();
        internal TextBox tbSettingsSensorRS232Variable_12 = new();
        internal TextBox tbSettingsSensorRS232Variable_13 = new();
        internal TextBox tbSettingsSensorRS232Variable_14 = new();
        internal TextBox tbSettingsSensorRS232Variable_15 = new();
        internal TextBox tbSettingsSensorRS232Variable_16 = new();
        internal ProgressBar pbSettingsRS232ExoVariables = new();
        internal Button btnSettingsRS232ExoVariablesSave = new();
        internal Button btnSettingsRS232ExoVariablesLoad = new();
        internal Button btnSettingsSensorRS232ExoRequestData = new();
        internal Button btnSettingsSensorRS232ExoWipe = new();
        /// <summary>
        /// The continuous read switch sends both Unchecked and Checked to
        /// tsSettingsSensorRS232ContRead_CheckedChanged. The order of the two subscriptions does
        /// not matter, since each event has its own list. The test switch beneath gets no handler.
        /// </summary>
        internal HorizontalToggleSwitch tsSettingsSensorRS232ContRead = new();
        internal HorizontalToggleSwitch tsSettingsSensorRS232Test = new();
        /// <summary>
        /// The manual command box has no filter or handler. The send button calls
        /// btnSendManualCommandRS232_Click, and an unnamed Clear button in spSettingsRS232Monitor
        /// calls btnSettingsSensorRS232MonitorClear_Click.
        /// </summary>
        internal TextBox tbSendManualCommandRS232 = new();
        internal Button btnSendManualCommandRS232 = new();
        internal TextBox tbSettingsSensorRS232Monitor = new();

        // SDI-12
        internal TabItem tiSettingsSensorSDI12 = new();
        /// <summary>
        /// Editing the SDI-12 command text runs tbSettingsSDI12Commands_TextChanged, both for
        /// typing and for text set by code. Save and load each have their own handler.
        /// </summary>
        internal TextBox tbSettingsSDI12Commands = new();
        internal Button btnSettingsSensorSDI12CommandsSave = new();
        internal ProgressBar pbSettingsSensorSDI12Commands = new();
        internal Button btnSettingsSensorSDI12CommandsLoad = new();
        internal TextBox tbSettingsSensorSDI12Response = new();
        /// <summary>
        /// Clear feedback, send request, change address and check connected each call a handler
        /// named after the button. None of them shares a handler.
        /// </summary>
        internal Button btnSettingsSensorSDI12ClearFeedback = new();
        internal Button btnSettingsSensorSDI12SendRequest = new();
        internal Button btnSettingsSensorSDI12ChangeAddress = new();
        internal Button btnSettingsSensorSDI12CheckConnected = new();
        /// <summary>
        /// The SDI-12 continuous read switch routes both its events to one handler, like the RS232
        /// switch. The request box beneath it takes free text.
        /// </summary>
        internal HorizontalToggleSwitch tsSettingsSensorSDI12ContRead = new();
        internal TextBox tbSettingsSensorSDI12SendRequest = new();
        /// <summary>
        /// The old and new address boxes both use NumberValidationTextBox, the same typed-input
        /// filter as the numeric settings boxes.
        /// </summary>
        internal TextBox tbSettingsSensorSDI12OldAddress = new();
        internal TextBox tbSettingsSensorSDI12NewAddress = new();

        // Analog and pulse
        internal TabItem tiSettingsSensorAnalog = new();
        /// <summary>
        /// Analog switches 1 to 6 are declared in the order 1, 6, 2, 3, 4, 5, and InitializeLayout
        /// subscribes them in that order. Each switch's handler drops the word Settings from the
        /// field name, so tsSettingsSensorAnalog1 calls tsSensorAnalog1_Changed. The handlers for
        /// Checked and Unchecked are the same.
        /// </summary>
        internal HorizontalToggleSwitch tsSettingsSensorAnalog1 = new();
        internal HorizontalToggleSwitch tsSettingsSensorAnalog6 = new();
        internal HorizontalToggleSwitch tsSettingsSensorAnalog2 = new();
        internal HorizontalToggleSwitch tsSettingsSensorAnalog3 = new();
        internal HorizontalToggleSwitch tsSettingsSensorAnalog4 = new();
        internal HorizontalToggleSwitch tsSettingsSensorAnalog5 = new();
        /// <summary>
        /// The channel switches Analog1_1 to Analog2_3 get no events in InitializeLayout.
        /// </summary>
        internal HorizontalToggleSwitch tsSettingsSensorAnalog1_1 = new();
        internal HorizontalToggleSwitch tsSettingsSensorAnalog1_2 = new();
        internal HorizontalToggleSwitch tsSettingsSensorAnalog1_3 = new();
        internal HorizontalToggleSwitch tsSettingsSensorAnalog2_1 = new();
        internal HorizontalToggleSwitch tsSettingsSensorAnalog2_2 = new();
        internal HorizontalToggleSwitch tsSettingsSensorAnalog2_3 = new();
        /// <summary>
        /// Pulse switches 1 to 6 follow the same naming as the analog switches:
        /// tsSettingsSensorPulseN calls tsSensorPulseN_Changed for both events. UART switches 1 to
        /// 3 call tsSensor_UARTn_CheckedChanged.
        /// </summary>
        internal HorizontalToggleSwitch tsSettingsSensorPulse1 = new();
        internal HorizontalToggleSwitch tsSettingsSensorPulse6 = new();
        internal HorizontalToggleSwitch tsSettingsSensorPulse2 = new();
        internal HorizontalToggleSwitch tsSettingsSensorPulse3 = new();
        internal HorizontalToggleSwitch tsSettingsSensorPulse4 = new();
        internal HorizontalToggleSwitch tsSettingsSensorPulse5 = new();
        internal HorizontalToggleSwitch tsSensorUART1 = new();
        internal HorizontalToggleSwitch tsSensorUART2 = new();
        internal HorizontalToggleSwitch tsSensorUART3 = new();
        /// <summary>
        /// The analog settings save through an unnamed button in spSettingsSensorAnalogConfig that
        /// calls btnSettingsAnalogConfigSave_Click. These two bars get no events.
        /// </summary>
        internal ProgressBar pbSettingsSensorAnalog1 = new();
        internal ProgressBar pbSettingsSensorAnalog2 = new();
        /// <summary>
        /// InitializeLayout subscribes this button through a local variable holding the same
        /// object, so the clear handler belongs to this field's button.
        /// </summary>
        internal Button btnSettingsAnalogCalibrationClear = new();
        internal TabControl tcAnalogCalibration = new();
        internal Button btnSettingsAnalogCalibrationLoad = new();
        /// <summary>
        /// There are nine calibration groups, 1_1 to 3_3. Each has low, mid and high voltage boxes,
        /// low, mid and high value boxes, and a bar for each box. InitializeLayout gives the 36
        /// boxes of groups 1_1 to 2_3 the number filter and a KeyDown handler named after the box.
        /// </summary>
        internal GroupBox gbSettingsAnalogCalibration1_1 = new();
        internal TextBox tbSettingsAnalogCalLowVol1_1 = new();
        internal TextBox tbSettingsAnalogCalMidVol1_1 = new();
        internal TextBox tbSettingsAnalogCalHighVol1_1 = new();
        internal TextBox tbSettingsAnalogCalLowVal1_1 = new();
        internal TextBox tbSettingsAnalogCalMidVal1_1 = new();
        internal TextBox tbSettingsAnalogCalHighVal1_1 = new();
        internal ProgressBar pbSettingsAnalogCalLowVol1_1 = new();
        internal ProgressBar pbSettingsAnalogCalMidVol1_1 = new();
        internal ProgressBar pbSettingsAnalogCalHighVol1_1 = new();
        internal ProgressBar pbSettingsAnalogCalLowVal1_1 = new();
        internal ProgressBar pbSettingsAnalogCalMidVal1_1 = new();
        internal ProgressBar pbSettingsAnalogCalHighVal1_1 = new();
        internal GroupBox gbSettingsAnalogCalibration1_2 = new();
        internal TextBox tbSettingsAnalogCalLowVol1_2 = new();
        internal TextBox tbSettingsAnalogCalMidVol1_2 = new();
        internal TextBox tbSettingsAnalogCalHighVol1_2 = new();
        internal TextBox tbSettingsAnalogCalLowVal1_2 = new();
        internal TextBox tbSettingsAnalogCalMidVal1_2 = new();
        internal TextBox tbSettingsAnalogCalHighVal1_2 = new();
        internal ProgressBar pbSettingsAnalogCalLowVol1_2 = new();
        internal ProgressBar pbSettingsAnalogCalMidVol1_2 = new();
        internal ProgressBar pbSettingsAnalogCalHighVol1_2 = new();
        internal ProgressBar pbSettingsAnalogCalLowVal1_2 = new();
        internal ProgressBar pbSettingsAnalogCalMidVal1_2 = new();
        internal ProgressBar pbSettingsAnalogCalHighVal1_2 = new();
        internal GroupBox gbSettingsAnalogCalibration1_3 = new();
        internal TextBox tbSettingsAnalogCalLowVol1_3 = new();
        internal TextBox tbSettingsAnalogCalMidVol1_3 = new();
        internal TextBox tbSettingsAnalogCalHighVol1_3 = new();
        internal TextBox tbSettingsAnalogCalLowVal1_3 = new();
        internal TextBox tbSettingsAnalogCalMidVal1_3 = new();
        internal TextBox tbSettingsAnalogCalHighVal1_3 = new();
        internal ProgressBar pbSettingsAnalogCalLowVol1_3 = new();
        internal ProgressBar pbSettingsAnalogCalMidVol1_3 = new();
        internal ProgressBar pbSettingsAnalogCalHighVol1_3 = new();
        internal ProgressBar pbSettingsAnalogCalLowVal1_3 = new();
        internal ProgressBar pbSettingsAnalogCalMidVal1_3 = new();
        internal ProgressBar pbSettingsAnalogCalHighVal1_3 = new();
        /// <summary>
        /// Group 2_1 starts the second row of calibration groups. Its boxes are wired like those of
        /// group 1_1, each to its own KeyDown handler.
        /// </summary>
        internal GroupBox gbSettingsAnalogCalibration2_1 = new();
        internal TextBox tbSettingsAnalogCalLowVol2_1 = new();
        internal TextBox tbSettingsAnalogCalMidVol2_1 = new();
        internal TextBox tbSettingsAnalogCalHighVol2_1 = new();
        internal TextBox tbSettingsAnalogCalLowVal2_1 = new();
        internal TextBox tbSettingsAnalogCalMidVal2_1 = new();
        internal TextBox tbSettingsAnalogCalHighVal2_1 = new();
        internal ProgressBar pbSettingsAnalogCalLowVol2_1 = new();
        internal ProgressBar pbSettingsAnalogCalMidVol2_1 = new();
        internal ProgressBar pbSettingsAnalogCalHighVol2_1 = new();
        internal ProgressBar pbSettingsAnalogCalLowVal2_1 = new();
        internal ProgressBar pbSettingsAnalogCalMidVal2_1 = new();
        internal ProgressBar pbSettingsAnalogCalHighVal2_1 = new();
        internal GroupBox gbSettingsAnalogCalibration2_2 = new();
        internal TextBox tbSettingsAnalogCalLowVol2_2 = new();
        internal TextBox tbSettingsAnalogCalMidVol2_2 = new();
        internal TextBox tbSettingsAnalogCalHighVol2_2 = new();
        internal TextBox tbSettingsAnalogCalLowVal2_2 = new();
        internal TextBox tbSettingsAnalogCalMidVal2_2 = new();
        internal TextBox tbSettingsAnalogCalHighVal2_2 = new();
        internal ProgressBar pbSettingsAnalogCalLowVol2_2 = new();
        internal ProgressBar pbSettingsAnalogCalMidVol2_2 = new();
        internal ProgressBar pbSettingsAnalogCalHighVol2_2 = new();
        internal ProgressBar pbSettingsAnalogCalLowVal2_2 = new();
        internal ProgressBar pbSettingsAnalogCalMidVal2_2 = new();
        internal ProgressBar pbSettingsAnalogCalHighVal2_2 = new();
        internal GroupBox gbSettingsAnalogCalibration2_3 = new();
        internal TextBox tbSettingsAnalogCalLowVol2_3 = new();
        internal TextBox tbSettingsAnalogCalMidVol2_3 = new();
        internal TextBox tbSettingsAnalogCalHighVol2_3 = new();
        internal TextBox tbSettingsAnalogCalLowVal2_3 = new();
        internal TextBox tbSettingsAnalogCalMidVal2_3 = new();
        internal TextBox tbSettingsAnalogCalHighVal2_3 = new();
        internal ProgressBar pbSettingsAnalogCalLowVol2_3 = new();
        internal ProgressBar pbSettingsAnalogCalMidVol2_3 = new();
        internal ProgressBar pbSettingsAnalogCalHighVol2_3 = new();
        internal ProgressBar pbSettingsAnalogCalLowVal2_3 = new();
        internal ProgressBar pbSettingsAnalogCalMidVal2_3 = new();
        internal ProgressBar pbSettingsAnalogCalHighVal2_3 = new();
        /// <summary>
        /// Groups 3_1 to 3_3 repeat the same six boxes and six bars. InitializeLayout attaches no
        /// handler to any of them.
        /// </summary>
        internal GroupBox gbSettingsAnalogCalibration3_1 = new();
        internal TextBox tbSettingsAnalogCalLowVol3_1 = new();
        internal TextBox tbSettingsAnalogCalMidVol3_1 = new();
        internal TextBox tbSettingsAnalogCalHighVol3_1 = new();
        internal TextBox tbSettingsAnalogCalLowVal3_1 = new();
        internal TextBox tbSettingsAnalogCalMidVal3_1 = new();
        internal TextBox tbSettingsAnalogCalHighVal3_1 = new();
        internal ProgressBar pbSettingsAnalogCalLowVol3_1 = new();
        internal ProgressBar pbSettingsAnalogCalMidVol3_1 = new();
        internal ProgressBar pbSettingsAnalogCalHighVol3_1 = new();
        internal ProgressBar pbSettingsAnalogCalLowVal3_1 = new();
        internal ProgressBar pbSettingsAnalogCalMidVal3_1 = new();
        internal ProgressBar pbSettingsAnalogCalHighVal3_1 = new();
        internal GroupBox gbSettingsAnalogCalibration3_2 = new();
        internal TextBox tbSettingsAnalogCalLowVol3_2 = new();
        internal TextBox tbSettingsAnalogCalMidVol3_2 = new();
        internal TextBox tbSettingsAnalogCalHighVol3_2 = new();
        internal TextBox tbSettingsAnalogCalLowVal3_2 = new();
        internal TextBox tbSettingsAnalogCalMidVal3_2 = new();
        internal TextBox tbSettingsAnalogCalHighVal3_2 = new();
        internal ProgressBar pbSettingsAnalogCalLowVol3_2 = new();
        internal ProgressBar pbSettingsAnalogCalMidVol3_2 = new();
        internal ProgressBar pbSettingsAnalogCalHighVol3_2 = new();
        internal ProgressBar pbSettingsAnalogCalLowVal3_2 = new();
        internal ProgressBar pbSettingsAnalogCalMidVal3_2 = new();
        internal ProgressBar pbSettingsAnalogCalHighVal3_2 = new();
        internal GroupBox gbSettingsAnalogCalibration3_3 = new();
        internal TextBox tbSettingsAnalogCalLowVol3_3 = new();
        internal TextBox tbSettingsAnalogCalMidVol3_3 = new();
        internal TextBox tbSettingsAnalogCalHighVol3_3 = new();
        internal TextBox tbSettingsAnalogCalLowVal3_3 = new();
        internal TextBox tbSettingsAnalogCalMidVal3_3 = new();
        internal TextBox tbSettingsAnalogCalHighVal3_3 = new();
        internal ProgressBar pbSettingsAnalogCalLowVol3_3 = new();
        internal ProgressBar pbSettingsAnalogCalMidVol3_3 = new();
        internal ProgressBar pbSettingsAnalogCalHighVol3_3 = new();
        internal ProgressBar pbSettingsAnalogCalLowVal3_3 = new();
        internal ProgressBar pbSettingsAnalogCalMidVal3_3 = new();
        internal ProgressBar pbSettingsAnalogCalHighVal3_3 = new();
        /// <summary>
        /// Changing the calibration channel runs
        /// cbSettingsAnalogCalibrationSelection_SelectionChanged. The per-channel live view
        /// switches declared after the main live view switch get no events.
        /// </summary>
        internal ComboBox cbSettingsAnalogCalibrationSelection = new();
        /// <summary>
        /// The main live view switch sends both events to one handler. Of the four series switches
        /// below, only Serie1 and Serie2 are subscribed.
        /// </summary>
        internal HorizontalToggleSwitch tsSettingsSensorsLiveViewAnalog = new();
        internal HorizontalToggleSwitch tsSettingsSensorsLiveViewAnalog1_1 = new();
        internal HorizontalToggleSwitch tsSettingsSensorsLiveViewAnalog1_2 = new();
        internal HorizontalToggleSwitch tsSettingsSensorsLiveViewAnalog1_3 = new();
        internal HorizontalToggleSwitch tsSettingsSensorsLiveViewAnalog2_1 = new();
        internal HorizontalToggleSwitch tsSettingsSensorsLiveViewAnalog2_2 = new();
        internal HorizontalToggleSwitch tsSettingsSensorsLiveViewAnalog2_3 = new();
        internal HorizontalToggleSwitch tsSettingsSensorsLiveViewAnalog3_1 = new();
        internal HorizontalToggleSwitch tsSettingsSensorsLiveViewAnalog3_2 = new();
        internal HorizontalToggleSwitch tsSettingsSensorsLiveViewAnalog3_3 = new();
        internal Label lblSettingsAnalogCalibrationReadingPort = new();
        internal Label lblSensorAnalogLiveViewMv = new();
        internal Label lblSensorAnalogLiveViewMvAvg = new();
        internal Label lblSensorAnalogLiveViewUnit = new();
        internal Label lblSensorAnalogLiveViewUnitAvg = new();
        internal Label lblSensorAnalogLiveView1 = new();
        internal HorizontalToggleSwitch tsSettingsSensorsLiveViewSerie1 = new();
        internal Label lblSensorAnalogLiveView2 = new();
        internal HorizontalToggleSwitch tsSettingsSensorsLiveViewSerie2 = new();
        internal HorizontalToggleSwitch tsSettingsSensorsLiveViewSerie3 = new();
        internal HorizontalToggleSwitch tsSettingsSensorsLiveViewSerie4 = new();
        internal Label lblSettingsAnalogCalibrationSeries1 = new();
        internal Label lblSettingsAnalogCalibrationSeries2 = new();
        internal Label lblSettingsAnalogCalibrationSeries3 = new();
        internal Label lblSettingsAnalogCalibrationSeries4 = new();
        /// <summary>
        /// The plot control is written with its full ScottPlot.WPF name because its namespace has
        /// no using directive. An unnamed Export button in spSensorAnalogLiveView calls
        /// btnSettingsAnalogCalibrationExport_Click.
        /// </summary>
        internal ScottPlot.WPF.WpfPlot spAnalogLiveView = new();
        internal TabItem tiSettingsAnalogAdmin = new();
        /// <summary>
        /// Voltage boxes 1_1 to 2_3 each get the number filter and a KeyDown handler named after
        /// the box. Boxes 3_1 to 3_3 get neither in InitializeLayout.
        /// </summary>
        internal ProgressBar pbSettingsAnalogVoltage1_1 = new();
        internal ProgressBar pbSettingsAnalogVoltage1_2 = new();
        internal ProgressBar pbSettingsAnalogVoltage1_3 = new();
        internal Label lblSettingsAnalogMultiplier1_1 = new();
        internal Label lblSettingsAnalogMultiplier1_2 = new();
        internal Label lblSettingsAnalogMultiplier1_3 = new();
        /// <summary>
        /// In WPF, KeyDown comes before the text input of the same key, so a KeyDown handler on
        /// these boxes sees the text as it stood before that key was applied.
        /// </summary>
        internal TextBox tbSettingsAnalogVoltage1_1 = new();
        internal TextBox tbSettingsAnalogVoltage1_2 = new();
        internal TextBox tbSettingsAnalogVoltage1_3 = new();
        internal ProgressBar pbSettingsAnalogVoltage2_1 = new();
        internal ProgressBar pbSettingsAnalogVoltage2_2 = new();
        internal ProgressBar pbSettingsAnalogVoltage2_3 = new();
        internal Label lblSettingsAnalogMultiplier2_1 = new();
        internal Label lblSettingsAnalogMultiplier2_2 = new();
        internal Label lblSettingsAnalogMultiplier2_3 = new();
        internal TextBox tbSettingsAnalogVoltage2_1 = new();
        internal TextBox tbSettingsAnalogVoltage2_2 = new();
        internal TextBox tbSettingsAnalogVoltage2_3 = new();
        internal ProgressBar pbSettingsAnalogVoltage3_1 = new();
        internal ProgressBar pbSettingsAnalogVoltage3_2 = new();
        internal ProgressBar pbSettingsAnalogVoltage3_3 = new();
        internal TextBox tbSettingsAnalogVoltage3_1 = new();
        internal TextBox tbSettingsAnalogVoltage3_2 = new();
        internal TextBox tbSettingsAnalogVoltage3_3 = new();
        /// <summary>
        /// The five analytics boxes are subscribed in the order 3, 4, 5, 1, 2, the order of their
        /// declaration. Each box gets the number filter and its own KeyDown handler.
        /// </summary>
        internal ProgressBar pbSettingsAnalogVoltageAnalytics3 = new();
        internal ProgressBar pbSettingsAnalogVoltageAnalytics4 = new();
        internal ProgressBar pbSettingsAnalogVoltageAnalytics5 = new();
        internal Label lblSettingsAnalogMultiplierAnalytics3 = new();
        internal Label lblSettingsAnalogMultiplierAnalytics4 = new();
        internal Label lblSettingsAnalogMultiplierAnalytics5 = new();
        internal TextBox tbSettingsAnalogVoltageAnalytics3 = new();
        internal TextBox tbSettingsAnalogVoltageAnalytics4 = new();
        internal TextBox tbSettingsAnalogVoltageAnalytics5 = new();
        internal ProgressBar pbSettingsAnalogVoltageAnalytics1 = new();
        internal ProgressBar pbSettingsAnalogVoltageAnalytics2 = new();
        internal Label lblSettingsAnalogMultiplierAnalytics1 = new();
        internal Label lblSettingsAnalogMultiplierAnalytics2 = new();
        internal TextBox tbSettingsAnalogVoltageAnalytics1 = new();
        internal TextBox tbSettingsAnalogVoltageAnalytics2 = new();
        /// <summary>
        /// The pulse channel list and the pulse live view switch have their own handlers. An
        /// unnamed Reset counter button in spSettingsPulseCounter calls btnResetCounter_Click.
        /// </summary>
        internal ComboBox cbSettingsPulseChannelSelection = new();
        internal HorizontalToggleSwitch tsSettingsSensorsLiveViewPulse = new();
        internal Label lblCounts = new();
        /// <summary>
        /// The six pulse config switches share tsPulseConfigAnalog_CheckedChanged for both events.
        /// The handler has to find out from its sender which of the six changed. The save button
        /// calls btnSavePulseConfig_Click.
        /// </summary>
        internal HorizontalToggleSwitch tsPulseConfigAnalog1 = new();
        internal HorizontalToggleSwitch tsPulseConfigAnalog2 = new();
        internal HorizontalToggleSwitch tsPulseConfigAnalog3 = new();
        internal HorizontalToggleSwitch tsPulseConfigAnalog4 = new();
        internal HorizontalToggleSwitch tsPulseConfigAnalog5 = new();
        internal HorizontalToggleSwitch tsPulseConfigAnalog6 = new();
        internal ProgressBar pbPulseConfigAnalog = new();
        internal Button btnSavePulseConfig = new();

        // UART 1 to 3
        internal TabItem tiSettingsSensorUart1 = new();
        /// <summary>
        /// Each UART block is wired the same way. Its baud rate, config and terminator boxes share
        /// cbUartNConfig_SelectionChanged, and an unnamed Save button in spSettingsUartNConfig
        /// calls btnSaveUartNConfig_Click. Its four string config boxes share
        /// cbUartNStringConfig_SelectionChanged.
        /// </summary>
        internal ComboBox cbSettingsUart1BaudRate = new();
        internal ComboBox cbSettingsUart1Config = new();
        internal ComboBox cbSettingsUART1Terminator = new();
        internal ProgressBar pbSettingsUart1Config = new();
        internal ComboBox cbSettingsSensorUart1_0 = new();
        internal ComboBox cbSettingsSensorUart1_1 = new();
        internal ComboBox cbSettingsSensorUart1_2 = new();
        internal ComboBox cbSettingsSensorUart1_3 = new();
        internal Button btnSettingsSensorUart1StringConfigSave = new();
        internal ProgressBar pbSettingsSensorUart1StringConfig = new();
        internal ComboBox cbSettingsSensorUart1Delimiter = new();
        internal TextBox tbSettingsSensorUart1ValuesToSave = new();
        internal TextBox tbSettingsSensorUart1ValuesStart = new();
        internal TextBox tbSettingsSensorUart1ValuesXValues = new();
        internal Button btnSettingsSensorUart1StringConfigLoad = new();
        /// <summary>
        /// All four filter boxes of UART 1 raise tbUart1VariableHeader_TextChanged, not only the
        /// header box. Each one also passes its typed input and key presses through
        /// ForbiddenCharactersTextBox, as on RS232.
        /// </summary>
        internal TextBox tbUart1VariableHeader = new();
        internal TextBox tbUart1Data = new();
        internal TextBox tbUart1Wipe = new();
        internal TextBox tbUart1Exclude = new();
        internal Button btnSettingsUart1VariablesSave = new();
        internal ProgressBar pbSettingsUart1Variables = new();
        internal Button btnSettingsUart1VariablesLoad = new();
        internal TabItem tiSettingsSensorUart2 = new();
        /// <summary>
        /// UART 2 repeats the UART 1 wiring with 2 in every name, including
        /// tbUart2VariableHeader_TextChanged for all four of its filter boxes.
        /// </summary>
        internal ComboBox cbSettingsUart2BaudRate = new();
        internal ComboBox cbSettingsUart2Config = new();
        internal ComboBox cbSettingsUART2Terminator = new();
        internal ProgressBar pbSettingsUart2Config = new();
        internal ComboBox cbSettingsSensorUart2_0 = new();
        internal ComboBox cbSettingsSensorUart2_1 = new();
        internal ComboBox cbSettingsSensorUart2_2 = new();
        internal ComboBox cbSettingsSensorUart2_3 = new();
        internal Button btnSettingsSensorUart2StringConfigSave = new();
        internal ProgressBar pbSettingsSensorUart2StringConfig = new();
        internal ComboBox cbSettingsSensorUart2Delimiter = new();
        internal TextBox tbSettingsSensorUart2ValuesToSave = new();
        internal TextBox tbSettingsSensorUart2ValuesStart = new();
        internal TextBox tbSettingsSensorUart2ValuesXValues = new();
        internal Button btnSettingsSensorUart2StringConfigLoad = new();
        internal TextBox tbUart2VariableHeader = new();
        internal TextBox tbUart2Data = new();
        internal TextBox tbUart2Wipe = new();
        internal TextBox tbUart2Exclude = new();
        internal Button btnSettingsUart2VariablesSave = new();
        internal ProgressBar pbSettingsUart2Variables = new();
        internal Button btnSettingsUart2VariablesLoad = new();
        internal TabItem tiSettingsSensorUart3 = new();
        /// <summary>
        /// UART 3 repeats the same wiring with 3 in every name. Its block declares no delimiter box
        /// and no ValuesToSave, ValuesStart or ValuesXValues boxes.
        /// </summary>
        internal ComboBox cbSettingsUart3BaudRate = new();
        internal ComboBox cbSettingsUart3Config = new();
        internal ComboBox cbSettingsUART3Terminator = new();
        internal ProgressBar pbSettingsUart3Config = new();
        internal ComboBox cbSettingsSensorUart3_0 = new();
        internal ComboBox cbSettingsSensorUart3_1 = new();
        internal ComboBox cbSettingsSensorUart3_2 = new();
        internal ComboBox cbSettingsSensorUart3_3 = new();
        internal Button btnSettingsSensorUart3StringConfigSave = new();
        internal ProgressBar pbSettingsSensorUart3StringConfig = new();
        internal TextBox tbUart3VariableHeader = new();
        internal TextBox tbUart3Data = new();
        internal TextBox tbUart3Wipe = new();
        internal TextBox tbUart3Exclude = new();
        internal Button btnSettingsUart3VariablesSave = new();
        internal ProgressBar pbSettingsUart3Variables = new();
        internal Button btnSettingsUart3VariablesLoad = new();
        /// <summary>
        /// The test UART list gets no event. The variable and value labels that follow are numbered
        /// 1 to 16 and get none either.
        /// </summary>
        internal ComboBox cbSelectionTestUart = new();
        internal Label lblSettingsSensorUART1Variable_1 = new();
        internal Label lblSettingsSensorUART1Variable_2 = new();
        internal Label lblSettingsSensorUART1Variable_3 = new();
        internal Label lblSettingsSensorUART1Variable_4 = new();
        internal Label lblSettingsSensorUART1Variable_5 = new();
        internal Label lblSettingsSensorUART1Variable_6 = new();
        internal Label lblSettingsSensorUART1Variable_7 = new();
        internal Label lblSettingsSensorUART1Variable_8 = new();
        internal Label lblSettingsSensorUART1Variable_9 = new();
        internal Label lblSettingsSensorUART1Variable_10 = new();
        internal Label lblSettingsSensorUART1Variable_11 = new();
        internal Label lblSettingsSensorUART1Variable_12 = new();
        internal Label lblSettingsSensorUART1Variable_13 = new();
        internal Label lblSettingsSensorUART1Variable_14 = new();
        internal Label lblSettingsSensorUART1Variable_15 = new();
        internal Label lblSettingsSensorUART1Variable_16 = new();
        internal Label lblSettingsSensorUART1Value_1 = new();
        internal Label lblSettingsSensorUART1Value_2 = new();
        internal Label lblSettingsSensorUART1Value_3 = new();
        internal Label lblSettingsSensorUART1Value_4 = new();
        internal Label lblSettingsSensorUART1Value_5 = new();
        internal Label lblSettingsSensorUART1Value_6 = new();
        internal Label lblSettingsSensorUART1Value_7 = new();
        internal Label lblSettingsSensorUART1Value_8 = new();
        internal Label lblSettingsSensorUART1Value_9 = new();
        internal Label lblSettingsSensorUART1Value_10 = new();
        internal Label lblSettingsSensorUART1Value_11 = new();
        internal Label lblSettingsSensorUART1Value_12 = new();
        internal Label lblSettingsSensorUART1Value_13 = new();
        internal Label lblSettingsSensorUART1Value_14 = new();
        internal Label lblSettingsSensorUART1Value_15 = new();
        internal Label lblSettingsSensorUART1Value_16 = new();
        /// <summary>
        /// This switch calls tsSettingsSensorUartContRead_CheckedChanged, which has no UART number
        /// in its name. Unnamed Send and Clear buttons in spSettingsUartMonitor call
        /// btnSendManualCommandUart_Click and btnSettingsSensorUARTMonitorClear_Click.
        /// </summary>
        internal HorizontalToggleSwitch tsSettingsSensorUART1ContRead = new();
        internal TextBox tbSendManualCommandUART = new();
        internal TextBox tbSettingsSensorUARTMonitor = new();

        // RS485 / Modbus
        internal TabItem tiSettingsSensorRS485 = new();
        /// <summary>
        /// Baud rate and config share cbSettingsRS485Config_SelectionChanged. The RS485 save in use
        /// is an unnamed button in spSettingsRS485Config that calls
        /// btnSettingsRS485ConfigSave_Click.
        /// </summary>
        internal ComboBox cbSettingsRS485BaudRate = new();
        internal ComboBox cbSettingsRS485Config = new();
        internal ProgressBar pbSettingsRS485Config = new();
        internal ProgressBar pbSettingsRS485BaudRate = new();
        internal Button btnSettingsRS485BaudRateSave = new();
        internal Button btnSettingsRS485BaudRateLoad = new();
        internal CheckBox cbSettingsRS485SensorSelection_1 = new();
        internal ProgressBar pbSettingsRS485SensorSelection = new();
        internal Button btnSettingsRS485SensorSelectionSave = new();
        internal Button btnSettingsRS485SensorSelectionLoad = new();
        internal TextBox tbSettingsSensorRS485Address = new();
        /// <summary>
        /// Text in the Modbus config box raises tbModbusConfig_TextChanged, also when the box is
        /// filled by code. Save and load each have their own handler.
        /// </summary>
        internal TextBox tbModbusConfig = new();
        internal Button btnModbusConfigSave = new();
        internal ProgressBar pbModbusConfig = new();
        internal Button btnModbusConfigLoad = new();
        internal TextBox tbModbusLiveData = new();
        /// <summary>
        /// SizeChanged fires after layout whenever the actual width or height changes, including
        /// the first layout, when the size grows from zero. The handler therefore runs at least
        /// once without the user resizing anything.
        /// </summary>
        internal ScrollViewer svModbusLiveData = new();
        internal System.Windows.Controls.Primitives.UniformGrid ugModbusLiveData = new();
        /// <summary>
        /// The RS485 continuous read switch sends both events to
        /// tsSettingsSensorRS485ContRead_Changed. An unnamed Clear button in spModbusLiveData calls
        /// btnClearModbusLiveData_Click.
        /// </summary>
        internal HorizontalToggleSwitch tsSettingsSensorRS485ContRead = new();
        /// <summary>
        /// Both Modbus response areas get an unnamed Clear button, one in spModbusResponse2 and one
        /// in spModbusResponse, and both call btnClearModbusResponse_Click. The handler is called
        /// with either button as sender and cannot compare it with a field.
        /// </summary>
        internal TextBox tbModbusResponse2 = new();
        internal TextBox tbModbusSingleRequest = new();
        /// <summary>
        /// Single request, pass-through and wipe each call a handler named after their button.
        /// </summary>
        internal Button btnModbusSingleRequest = new();
        internal Button btnSettingsSensorRS485PassThrough = new();
        internal Button btnSettingsSensorRS485Wipe = new();
        internal TextBox tbModbusResponse = new();
        /// <summary>
        /// The sixteen variable check boxes and the sixteen value labels, numbered 1 to 16, get no
        /// events in InitializeLayout.
        /// </summary>
        internal CheckBox cbSettingsSensorRS485Variable_1 = new();
        internal CheckBox cbSettingsSensorRS485Variable_2 = new();
        internal CheckBox cbSettingsSensorRS485Variable_3 = new();
        internal CheckBox cbSettingsSensorRS485Variable_4 = new();
        internal CheckBox cbSettingsSensorRS485Variable_5 = new();
        internal CheckBox cbSettingsSensorRS485Variable_6 = new();
        internal CheckBox cbSettingsSensorRS485Variable_7 = new();
        internal CheckBox cbSettingsSensorRS485Variable_8 = new();
        internal CheckBox cbSettingsSensorRS485Variable_9 = new();
        internal CheckBox cbSettingsSensorRS485Variable_10 = new();
        internal CheckBox cbSettingsSensorRS485Variable_11 = new();
        internal CheckBox cbSettingsSensorRS485Variable_12 = new();
        internal CheckBox cbSettingsSensorRS485Variable_13 = new();
        internal CheckBox cbSettingsSensorRS485Variable_14 = new();
        internal CheckBox cbSettingsSensorRS485Variable_15 = new();
        internal CheckBox cbSettingsSensorRS485Variable_16 = new();
        internal Label lblSettingsSensorRS485Value_1 = new();
        internal Label lblSettingsSensorRS485Value_2 = new();
        internal Label lblSettingsSensorRS485Value_3 = new();
        internal Label lblSettingsSensorRS485Value_4 = new();
        internal Label lblSettingsSensorRS485Value_5 = new();
        internal Label lblSettingsSensorRS485Value_6 = new();
        internal Label lblSettingsSensorRS485Value_7 = new();
        internal Label lblSettingsSensorRS485Value_8 = new();
        internal Label lblSettingsSensorRS485Value_9 = new();
        internal Label lblSettingsSensorRS485Value_10 = new();
        internal Label lblSettingsSensorRS485Value_11 = new();
        internal Label lblSettingsSensorRS485Value_12 = new();
        internal Label lblSettingsSensorRS485Value_13 = new();
        internal Label lblSettingsSensorRS485Value_14 = new();
        internal Label lblSettingsSensorRS485Value_15 = new();
        internal Label lblSettingsSensorRS485Value_16 = new();
        internal ProgressBar pbSettingsRS485Variables = new();
        internal Button btnSettingsRS485VariablesSave = new();
        internal Button btnSettingsRS485VariablesLoad = new();

        // Modules
        internal TabItem tiSettingsBasicModule = new();
        internal TabItem tiModuleAdvanced = new();
        /// <summary>
        /// Changing a module address goes through btnModuleHomeChangeAddress_Click only. An unnamed
        /// Module info button in spModuleAdvanced calls btnModuleAdvancedInfo_Click.
        /// </summary>
        internal ComboBox cbModuleHomeChangeAddressNew = new();
        internal Button btnModuleHomeChangeAddress = new();
        internal TextBlock tbModuleInfo = new();
        internal TabItem tiModuleAquaMate = new();
        /// <summary>
        /// The AquaMate, MultiRelay, AutoSampler and MultiPlexer modules share four handlers. They
        /// are tsModuleEnable_Changed for the enable switch, btnModuleEnable_Click and
        /// btnModuleAmount_Click for the unnamed Save buttons, and cbModuleAmount_SelectionChanged
        /// for the amount box. The Save buttons have no fields, so the handlers must identify the
        /// module through the sender itself, for example through the panel it was placed in.
        /// </summary>
        internal HorizontalToggleSwitch tsModuleEnableAquaMate = new();
        internal ProgressBar pbModuleEnableAquaMate = new();
        internal ComboBox cbModuleAmountAquaMate = new();
        internal ProgressBar pbModuleAmountAquaMate = new();
        /// <summary>
        /// There are thirteen valve switches, 0 to 12, declared 1 to 12 first and 0 last. Each has
        /// its own handler named tsAquaMateValveN_Checked, which InitializeLayout subscribes to
        /// Unchecked as well, so it runs on both flips.
        /// </summary>
        internal HorizontalToggleSwitch tsAquaMateValve1 = new();
        internal HorizontalToggleSwitch tsAquaMateValve2 = new();
        internal HorizontalToggleSwitch tsAquaMateValve3 = new();
        internal HorizontalToggleSwitch tsAquaMateValve4 = new();
        internal HorizontalToggleSwitch tsAquaMateValve5 = new();
        internal HorizontalToggleSwitch tsAquaMateValve6 = new();
        internal HorizontalToggleSwitch tsAquaMateValve7 = new();
        internal HorizontalToggleSwitch tsAquaMateValve8 = new();
        internal HorizontalToggleSwitch tsAquaMateValve9 = new();
        internal HorizontalToggleSwitch tsAquaMateValve10 = new();
        internal HorizontalToggleSwitch tsAquaMateValve11 = new();
        internal HorizontalToggleSwitch tsAquaMateValve12 = new();
        internal HorizontalToggleSwitch tsAquaMateValve0 = new();
        /// <summary>
        /// The relay module gets an unnamed On and Off button for each position 0 to 15. In Place,
        /// the first number equals the position and the second is 1 for On and 2 for Off, so
        /// position 7 Off goes to (7, 2). The manual address box gets no event.
        /// </summary>
        internal TabItem tiModuleRelay = new();
        internal HorizontalToggleSwitch tsModuleEnableMultiRelay = new();
        internal ProgressBar pbModuleEnableMultiRelay = new();
        internal ComboBox cbModuleAmountMultiRelay = new();
        internal ProgressBar pbModuleAmountMultiRelay = new();
        internal ComboBox cbRelayModuleManualAddress = new();
        /// <summary>
        /// The sixteen position bars, 0 to 15, match the sixteen pairs of On and Off buttons that
        /// InitializeLayout places in gModuleRelayPositions. The bars themselves get no events.
        /// </summary>
        internal ProgressBar pbModuleRelayPos0 = new();
        internal ProgressBar pbModuleRelayPos1 = new();
        internal ProgressBar pbModuleRelayPos2 = new();
        internal ProgressBar pbModuleRelayPos3 = new();
        internal ProgressBar pbModuleRelayPos4 = new();
        internal ProgressBar pbModuleRelayPos5 = new();
        internal ProgressBar pbModuleRelayPos6 = new();
        internal ProgressBar pbModuleRelayPos7 = new();
        internal ProgressBar pbModuleRelayPos8 = new();
        internal ProgressBar pbModuleRelayPos9 = new();
        internal ProgressBar pbModuleRelayPos10 = new();
        internal ProgressBar pbModuleRelayPos11 = new();
        internal ProgressBar pbModuleRelayPos12 = new();
        internal ProgressBar pbModuleRelayPos13 = new();
        internal ProgressBar pbModuleRelayPos14 = new();
        internal ProgressBar pbModuleRelayPos15 = new();
        internal TabItem tiModuleAutoSampler8 = new();
        internal HorizontalToggleSwitch tsModuleEnableAutoSampler = new();
        internal ProgressBar pbModuleEnableAutoSampler = new();
        internal ComboBox cbModuleAmountAutoSampler = new();
        internal ProgressBar pbModuleAmountAutoSampler = new();
        /// <summary>
        /// The request address, calibration variable and manual address boxes all call
        /// treeFluxAdresses_SelectionChanged. That handler runs for three unrelated lists and must
        /// tell them apart by sender.
        /// </summary>
        internal ComboBox cbTreeFluxDataRequestAddress = new();
        internal Button btnModuleTreeFluxRequestData = new();
        internal HorizontalToggleSwitch tsModuleTreeFluxLiveReading = new();
        internal Label lblModuleTreeFluxPressureRaw = new();
        internal Label lblModuleTreeFluxPressureConverted = new();
        internal Label lblModuleTreeFlux5VRaw = new();
        internal ComboBox cbTreeFluxAdvancedAddress = new();
        /// <summary>
        /// The chamber pump and sample pump speed boxes use the number filter. Three unnamed
        /// buttons in gTreeFluxPumpSpeed, at first numbers 0, 1, 2 and second number 3, set the
        /// chamber speed, set the sample speed and read both.
        /// </summary>
        internal Label lblTreeFluxAdvancedSpeedChamberPump = new();
        internal Label lblTreeFluxAdvancedSpeedSamplePump = new();
        internal TextBox tbTreeFluxAdvancedSpeedChamberPump = new();
        internal TextBox tbTreeFluxAdvancedSpeedSamplePump = new();
        internal ComboBox cbModuleTreeFluxCalibrationVariable = new();
        internal ComboBox cbModuleTreeFluxCalibrationPoint = new();
        /// <summary>
        /// This is the only box here filtered with FloatNumberValidationTextBox instead of
        /// NumberValidationTextBox. Unnamed Save and Apply buttons in spModuleTreeFluxCalibration
        /// call btnModuleCalibrationTreeFluxSave_Click and btnModuleCalibrationTreeFluxApply_Click.
        /// </summary>
        internal TextBox tbModuleTreeFluxCalibrationValue = new();
        /// <summary>
        /// Positions 0 to 7 get On and Off buttons at first numbers 0 to 7. The remaining handlers
        /// are named after other numbers than their Place numbers: Pos10 goes to 8, Pos11 to 9,
        /// Pos12 to 10, Pos13 to 11 and Pos13Inv to 12. The second number is 1 for On and 2 for Off
        /// throughout.
        /// </summary>
        internal ProgressBar pbModuleTreeFluxPos0 = new();
        internal ProgressBar pbModuleTreeFluxPos1 = new();
        internal ProgressBar pbModuleTreeFluxPos2 = new();
        internal ProgressBar pbModuleTreeFluxPos3 = new();
        internal ProgressBar pbModuleTreeFluxPos4 = new();
        internal ProgressBar pbModuleTreeFluxPos5 = new();
        internal ProgressBar pbModuleTreeFluxPos6 = new();
        internal ProgressBar pbModuleTreeFluxPos7 = new();
        internal ComboBox cbTreeFluxManualAddress = new();
        internal ProgressBar pbModuleTreeFluxPos10 = new();
        internal ProgressBar pbModuleTreeFluxPos11 = new();
        internal ProgressBar pbModuleTreeFluxPos8 = new();
        internal ProgressBar pbModuleTreeFluxPos9 = new();
        internal ProgressBar pbModuleTreeFluxPos12 = new();
        /// <summary>
        /// The multiplexer enable switch, amount box and their two Save buttons use the same four
        /// handlers shared by all modules. The manual address box gets no event.
        /// </summary>
        internal HorizontalToggleSwitch tsModuleEnableMultiPlexer = new();
        internal ProgressBar pbModuleEnableMultiPlexer = new();
        internal ComboBox cbModuleAmountMultiPlexer = new();
        internal ProgressBar pbModuleAmountMultiPlexer = new();
        internal ComboBox cbModuleMultiPlexerManualAddress = new();
        /// <summary>
        /// Multiplexer positions 1 to 6 each have a normal and an inverted bar. Their buttons go to
        /// first number N minus 1, with On at 1, Off at 2, On inverted at 4 and Off inverted at 5.
        /// Position 4 inverted On is therefore placed at (3, 4).
        /// </summary>
        internal ProgressBar pbModuleMultiPlexerPos1 = new();
        internal ProgressBar pbModuleMultiPlexerPos1Inv = new();
        internal ProgressBar pbModuleMultiPlexerPos2 = new();
        internal ProgressBar pbModuleMultiPlexerPos2Inv = new();
        internal ProgressBar pbModuleMultiPlexerPos3 = new();
        internal ProgressBar pbModuleMultiPlexerPos3Inv = new();
        internal ProgressBar pbModuleMultiPlexerPos4 = new();
        internal ProgressBar pbModuleMultiPlexerPos4Inv = new();
        internal ProgressBar pbModuleMultiPlexerPos5 = new();
        internal ProgressBar pbModuleMultiPlexerPos5Inv = new();
        internal ProgressBar pbModuleMultiPlexerPos6 = new();
        internal ProgressBar pbModuleMultiPlexerPos6Inv = new();

        // Outputs
        internal TabItem tiSettingsOutput = new();
        internal TabControl tcSettingsOutput = new();
        internal TextBlock lblControlMain = new();
        /// <summary>
        /// The four output switches each have an On and an Off button, and every one of the eight
        /// buttons calls its own handler. The bars beneath them get no events.
        /// </summary>
        internal Button btnSettingsOutputSwitch1 = new();
        internal Button btnSettingsOutputSwitch1Off = new();
        internal Button btnSettingsOutputSwitch2 = new();
        internal Button btnSettingsOutputSwitch2Off = new();
        internal Button btnSettingsOutputSwitch3 = new();
        internal Button btnSettingsOutputSwitch3Off = new();
        internal Button btnSettingsOutputSwitch4 = new();
        internal Button btnSettingsOutputSwitch4Off = new();
        internal ProgressBar pbarSettingsOutputSwitch1 = new();
        internal ProgressBar pbarSettingsOutputSwitch2 = new();
        internal ProgressBar pbarSettingsOutputSwitch3 = new();
        internal ProgressBar pbarSettingsOutputSwitch4 = new();
        /// <summary>
        /// The four PWM config boxes share cbSettingsOutputConifgPWM_SelectionChanged, so the
        /// handler needs the sender to know which output changed. The save button has its own
        /// handler, while the PWM text boxes and the load button get none here.
        /// </summary>
        internal ComboBox cbSettingsOutputConifgPWM1 = new();
        internal ComboBox cbSettingsOutputConifgPWM2 = new();
        internal ComboBox cbSettingsOutputConifgPWM3 = new();
        internal ComboBox cbSettingsOutputConifgPWM4 = new();
        internal ProgressBar pbSettingsOutputConifgPWM = new();
        internal Button btnSettingsOutputConifgPWMSave = new();
        internal TextBox tbSettingsOutputConifgPWM1 = new();
        internal TextBox tbSettingsOutputConifgPWM2 = new();
        internal TextBox tbSettingsOutputConifgPWM3 = new();
        internal TextBox tbSettingsOutputConifgPWM4 = new();
        internal Button btnSettingsOutputConifgPWMLoad = new();
        internal ComboBox cbSettingsOutputDevices = new();
        internal ComboBox cbSettingsOutput1 = new();
        internal ComboBox cbSettingsOutput2 = new();
        internal ComboBox cbSettingsOutput3 = new();
        internal ProgressBar pbarSettingsOutputConfig = new();
        internal Button btnSettingsOutputConfigSend = new();
        internal Button btnSettingsOutputConfigLoad = new();

        // Logged data
        internal TabItem tiData = new();
        /// <summary>
        /// Selecting a stored file runs lbDataStorage_SelectionChanged. ListBox also raises this
        /// event when the selection is changed in code or when the selected item leaves the list.
        /// </summary>
        internal ListBox lbDataStorage = new();
        /// <summary>
        /// Download, SD info, delete, delete log files, upload and format SD each call their own
        /// handler. None of these buttons shares a handler.
        /// </summary>
        internal Button btnDownload = new();
        internal Button btnSdInfo = new();
        internal Button btnDelete = new();
        internal Button btnDeleteLogFiles = new();
        internal Button btnUpload = new();
        internal Button btnFormatSD = new();
        internal TextBox tbSdResponse = new();
        internal Label lblDownloadProgress = new();
        internal ProgressBar pbDownloadProgress = new();

        // Telemetry
        internal TabItem tiSettingsTelemetry = new();
        /// <summary>
        /// The three connection bars get no events. The check button calls
        /// btnSettingsTelemetryCheck_Click.
        /// </summary>
        internal ProgressBar pbarSettingsTelemetryConnectedSampler = new();
        internal ProgressBar pbarSettingsTelemetryConnectedNetwork = new();
        internal ProgressBar pbarSettingsTelemetryConnectedServer = new();
        internal Button btnSettingsTelemetryCheck = new();
        internal GroupBox gbTlemetryInfo = new();
        /// <summary>
        /// The shield panels are filled by index: lblShieldInfo holds the ID, firmware and IMEI
        /// texts, lblShieldState a coloured state panel, the state and RSSI texts and the signal
        /// bar, in that order.
        /// </summary>
        internal StackPanel lblShieldInfo = new();
        /// <summary>
        /// Because both panels are read by child index, adding or moving a child before an existing
        /// one shifts the index of every later child, and code that reads them by position then
        /// reads the wrong element.
        /// </summary>
        internal StackPanel lblShieldState = new();
        /// <summary>
        /// These cellular and GPS fields are TextBoxes despite their lbl prefix, so they have
        /// TextBox members such as Text instead of Label's Content.
        /// </summary>
        internal TextBox lblSettingsTelemetryCellularSN = new();
        internal TextBox lblSettingsTelemetryCellularID = new();
        internal TextBox lblSettingsTelemetryCellularFW = new();
        internal GroupBox gbGPS = new();
        internal TextBox lblSettingsTelemetryGpsLatLong = new();
        internal TextBox lblSettingsTelemetryGpsLatLongNMEA = new();
        internal TextBox lblSettingsTelemetryGpsAlt = new();
        internal TextBox lblSettingsTelemetryGpsTime = new();
        /// <summary>
        /// The message box has no filter. The send button calls
        /// btnSettingsTelemetrySendMessage_Click.
        /// </summary>
        internal TextBox tbSettingsTelemetrySendMessage = new();
        internal TextBox tbSettingsTelemetryFeedback = new();
        internal Button btnSettingsTelemetrySendMessage = new();
        /// <summary>
        /// The eleven cellular config check boxes, 0 to 10, send Checked and Unchecked to
        /// cbCellulaConfig_Changed. The handler name is spelled Cellula. The save button has its
        /// own handler, and the load button gets none here.
        /// </summary>
        internal CheckBox cbCellularConfig_0 = new();
        internal CheckBox cbCellularConfig_1 = new();
        internal CheckBox cbCellularConfig_2 = new();
        internal CheckBox cbCellularConfig_3 = new();
        internal CheckBox cbCellularConfig_4 = new();
        internal CheckBox cbCellularConfig_5 = new();
        internal CheckBox cbCellularConfig_6 = new();
        internal CheckBox cbCellularConfig_7 = new();
        internal CheckBox cbCellularConfig_8 = new();
        internal CheckBox cbCellularConfig_9 = new();
        internal CheckBox cbCellularConfig_10 = new();
        internal ProgressBar pbCellularConfig = new();
        internal Button btnCellularConfigLoad = new();
        internal Button btnCellularConfigSave = new();
        /// <summary>
        /// Changing the provider runs cbTelemtryProvider_SelectionChanged. APN, token ID, user,
        /// password and server all raise tbTelemetryConfig_TextChanged, while alias, token, ID and
        /// topic get no handler.
        /// </summary>
        internal ComboBox cbTelemtryProvider = new();
        internal TextBox tbTelemetryAPN = new();
        internal Label lblTelemetryTokenID = new();
        internal TextBox tbTelemetryTokenID = new();
        internal TextBox tbTelemetryAlias = new();
        internal TextBox tbTelemetryToken = new();
        internal TextBox tbTelemetryID = new();
        internal TextBox tbTelemetryTopic = new();
        /// <summary>
        /// Of these buttons, InitializeLayout subscribes btnSettingsTelemetryLoadConf and
        /// btnSettingsTelemetrySend.
        /// </summary>
        internal Button btnSettingsTelemetryLoad = new();
        internal Button btnSettingsTelemetryAdd = new();
        internal Button btnSettingsTelemetryDeleteCertificates = new();
        internal Button btnSettingsTelemetryCopyResponse = new();
        internal Button btnSettingsTelemetryLoadConf = new();
        internal ProgressBar pbarSettingsTelemetry = new();
        internal Button btnSettingsTelemetrySend = new();
        internal Label lblTelemetryUser = new();
        internal TextBox tbTelemetryUser = new();
        internal Label lblTelemetryPasswort = new();
        internal TextBox tbTelemetryPasswort = new();
        internal Label lblTelemetryServer = new();
        internal TextBox tbTelemetryServer = new();
        internal TabItem tiSettingsTelemetryWireless = new();
        /// <summary>
        /// Request state and live data each call their own handler. btnRemoteUpdate calls
        /// btnRemoteTrigger_Click, a handler named differently from its button.
        /// </summary>
        internal Button btnTelemtryRequestState = new();
        internal Label lblUIonline = new();
        internal Label lblSamplerStateOnline = new();
        internal Button btnTelemtryLiveData = new();
        internal Button btnRemoteUpdate = new();
        internal Image imgUpdate2 = new();
        internal TabItem tiSettingsTelemetryDebug = new();
        internal TextBox tbTelemetryAdvancedResponse = new();
        /// <summary>
        /// The debug tab's network search, copy, clear and power buttons each call a handler named
        /// after the button. The debug switch sends both events to tsDebugCellular_CheckedChanged,
        /// while the auto-scroll switch gets no event.
        /// </summary>
        internal Button btnCellularSearchNetwork = new();
        internal TextBox tbSerialMonitorCellular = new();
        internal HorizontalToggleSwitch tsAutoScrollCellular = new();
        internal HorizontalToggleSwitch tsDebugCellular = new();
        internal Button btnSerialMonitorCellularCopy = new();
        internal Button btnSerialMonitorCellularClear = new();
        internal Button btnCellularPowerUp = new();
        internal Button btnCellularPowerDown = new();
        internal Button btnCellularSoftRestart = new();
        internal Button btnCellularCheckResponse = new();
        internal Button btnCellularCheckConnection = new();
        internal Button btnCellularCheckSignal = new();
        internal Button btnCellularSetFlightMode = new();
        internal Button btnCellularSetFullFunctionallity = new();
        /// <summary>
        /// The MNO profile box and the provider ID box use the number filter. The temporary APN box
        /// accepts any typed text.
        /// </summary>
        internal TextBox tbMnoProfile = new();
        internal Button btnSetMnoProfile = new();
        internal TextBox tbTempAPN = new();
        internal Button btnCellularApplyAPN = new();
        internal Button btnDeregisterProvider = new();
        internal Button btnCheckConnectedProvider = new();
        internal Button btnCellularSearchProvider = new();
        internal TextBox tbCellularProviderID = new();
        internal Button btnCellularChooseProvider = new();
        internal Button btnCellularChooseProviderAutomaitc = new();
        /// <summary>
        /// Only KeyDown is subscribed on the command box, so its handler sees each key before that
        /// key's text is inserted. The send button calls btnSerialCellularSend_Click.
        /// </summary>
        internal TextBox tbSerialCellularCommand = new();
        internal Button btnSerialCellularSend = new();
        /// <summary>
        /// The custom mode switch sends both Checked and Unchecked to
        /// tsCellularCustomMode_CheckedChanged.
        /// </summary>
        internal HorizontalToggleSwitch tsCellularCustomMode = new();

        // Advanced settings and device information
        internal TabItem tiSettingsAdvanced = new();
        internal TabItem tiDeviceInformation = new();
        /// <summary>
        /// The eight check boxes cbMenuLic0 to cbMenuLic7 and the device info labels below get no
        /// events in InitializeLayout.
        /// </summary>
        internal CheckBox cbMenuLic0 = new();
        internal CheckBox cbMenuLic1 = new();
        internal CheckBox cbMenuLic2 = new();
        internal CheckBox cbMenuLic3 = new();
        internal CheckBox cbMenuLic4 = new();
        internal CheckBox cbMenuLic5 = new();
        internal CheckBox cbMenuLic6 = new();
        internal CheckBox cbMenuLic7 = new();
        internal Label lblDeviceInfoDOP = new();
        internal Label lblDeviceInfoVersion = new();
        internal Label lblDeviceInfoSerialNumber = new();
        internal Label lblDeviceInfoFirmware = new();
        internal Label lblDeviceInfoFirmwareDOP = new();
        internal Label lblDeviceInfoTemperature = new();
        internal Label lblDeviceInfoVoltageMain = new();
        internal Label lblDeviceInfoVoltageUSB = new();
        internal Label lblDeviceInfoVoltage3V3 = new();
        internal Label lblDeviceInfoVoltage5V = new();
        internal Label lblDeviceInfoVoltageCoin = new();
        /// <summary>
        /// An unnamed Uploader button in spDeviceInformationUpdate calls miUploader_Click, a
        /// handler whose name has the mi prefix of the menu items.
        /// </summary>
        internal Image imgUpdate = new();
        /// <summary>
        /// The six system config check boxes, 0 to 5, share cbSystemConfig_Changed for both events.
        /// The save button has a handler, and the load button gets none here.
        /// </summary>
        internal CheckBox cbSystemConfig_0 = new();
        internal CheckBox cbSystemConfig_1 = new();
        internal CheckBox cbSystemConfig_2 = new();
        internal CheckBox cbSystemConfig_3 = new();
        internal CheckBox cbSystemConfig_4 = new();
        internal CheckBox cbSystemConfig_5 = new();
        internal ProgressBar pbSystemConfig = new();
        internal Button btnSystemConfigSave = new();
        internal Button btnSystemConfigLoad = new();
        /// <summary>
        /// The five power-down check boxes are declared in the order 1, 2, 4, 0, 3 and subscribed
        /// in that order. The order has no effect, because all five share
        /// cbDisablePowerDown_Changed.
        /// </summary>
        internal CheckBox cbDisablePowerDown_1 = new();
        internal CheckBox cbDisablePowerDown_2 = new();
        internal CheckBox cbDisablePowerDown_4 = new();
        internal CheckBox cbDisablePowerDown_0 = new();
        internal CheckBox cbDisablePowerDown_3 = new();
        internal ProgressBar pbDisablePowerDown = new();
        internal Button btnDisablePowerDownSave = new();
        internal Button btnDisablePowerDownLoad = new();
        /// <summary>
        /// The telemetry update frequency follows the box, bar and button pattern with the number
        /// filter.
        /// </summary>
        internal TextBox tbBasicTelemetryUpdateFrequency = new();
        internal ProgressBar pBarBasicTelemetryUpdateFrequency = new();
        internal Button btnSettingsBasicTelemetryUpdateFrequency = new();
        /// <summary>
        /// Import, export and reset each call their own handler.
        /// </summary>
        internal Button btnSettingsImport = new();
        internal Button btnSettingsExport = new();
        internal Button btnSettingsReset = new();
        /// <summary>
        /// The low voltage box has the number filter and a TextChanged handler. Its save button is
        /// subscribed, and its load button gets nothing here.
        /// </summary>
        internal TextBox tbLowVoltage = new();
        internal ProgressBar pbLowVoltage = new();
        internal Button btnLowVoltageSave = new();
        internal Button btnLowVoltageLoad = new();
        /// <summary>
        /// The start type box, its bar and its two buttons, and the trigger save and load buttons
        /// further down, get no events in InitializeLayout.
        /// </summary>
        internal ComboBox cbStartType = new();
        internal ProgressBar pbStartType = new();
        internal Button btnStartTypeSave = new();
        internal Button btnStartTypeLoad = new();
        /// <summary>
        /// The start trigger picked beside the start type; both are saved together at address 172.
        /// </summary>
        internal ComboBox cbStartTrigger = new();
        internal ProgressBar pbTrigger = new();
        internal Button btnTriggerSave = new();
        internal Button btnTriggerLoad = new();
        /// <summary>
        /// The advanced options switch and the plotter switch each route both events to one
        /// handler, tsAdvanced_Checked_Changed and tsAdvancedPlotter_Checked_Changed.
        /// </summary>
        internal HorizontalToggleSwitch tsAdvancedOptions = new();
        internal HorizontalToggleSwitch tsAdvancedPlotter = new();

        // Footer and serial monitor
        internal Label lblfooterComPort = new();
        internal Label lblFooterStatus = new();
        internal Label lblFooterSerialNumber = new();
        internal Label lblFooterFirmware = new();
        internal TextBlock lblFooterSerialMessage = new();
        /// <summary>
        /// MouseEnter and MouseLeave fire when the pointer crosses the Expander's own bounds.
        /// Moving between its child controls raises neither, so the pair runs once per entry into
        /// and exit from the whole area.
        /// </summary>
        internal Expander eSerialMonitor = new();
        internal Grid gridSerialMonitorContent = new();
        /// <summary>
        /// DragDelta is raised repeatedly while the thumb is dragged, so its handler runs many
        /// times during a single resize of the serial monitor.
        /// </summary>
        internal System.Windows.Controls.Primitives.Thumb thumbSerialMonitorResize = new();
        /// <summary>
        /// The live data grid's SizeChanged handler runs on the first layout and after every change
        /// in the grid's actual size.
        /// </summary>
        internal System.Windows.Controls.Primitives.UniformGrid ugLiveData = new();
        /// <summary>
        /// The older code names the first sixteen live data tiles gbData1 to gbData16. The tiles
        /// are built in UpdateDataGridLayout, which names them the same way.
        /// </summary>
        internal GroupBox gbData1 => gbData[0];
        /// <summary>
        /// Like gbData1, these properties read gbData each time they are used and return the tile
        /// stored there at that moment. gbDataN maps to index N minus 1, so gbData16 is gbData[15].
        /// gbData must hold at least sixteen entries before any of them is read.
        /// </summary>
        internal GroupBox gbData2 => gbData[1];
        internal GroupBox gbData3 => gbData[2];
        internal GroupBox gbData4 => gbData[3];
        internal GroupBox gbData5 => gbData[4];
        internal GroupBox gbData6 => gbData[5];
        internal GroupBox gbData7 => gbData[6];
        internal GroupBox gbData8 => gbData[7];
        internal GroupBox gbData9 => gbData[8];
        internal GroupBox gbData10 => gbData[9];
        internal GroupBox gbData11 => gbData[10];
        internal GroupBox gbData12 => gbData[11];
        internal GroupBox gbData13 => gbData[12];
        internal GroupBox gbData14 => gbData[13];
        internal GroupBox gbData15 => gbData[14];
        internal GroupBox gbData16 => gbData[15];
        /// <summary>
        /// An unnamed Copy button in spSerialMonitorButtons calls btnSerialMonitorCopy_Click. The
        /// clear button is subscribed through a local variable that holds this same
        /// btnSerialMonitorClear object.
        /// </summary>
        internal TextBox tbSerialMonitor = new();
        internal HorizontalToggleSwitch tsAutoScrollSerial = new();
        internal TextBox tbSerialMonitorCommand = new();
        internal Button btnSerialMonitorSend = new();
        internal Button btnSerialMonitorClear = new();
        /// <summary>
        /// The data monitor box, its auto-scroll switch and its clear button get no events in
        /// InitializeLayout.
        /// </summary>
        internal TextBox tbSerialMonitorData = new();
        internal HorizontalToggleSwitch tsAutoScrollData = new();
        internal Button btnSerialMonitorDataClear = new();
        /// <summary>
        /// The module debug switch sends both events to tsDebugModule_CheckedChanged. Unnamed Copy
        /// and Clear buttons in spModuleMonitorButtons act on the module monitor.
        /// </summary>
        internal TextBox tbModuleResponse = new();
        internal HorizontalToggleSwitch tsDebugModule = new();

        // Admin
        internal TabItem tiAdminSerial = new();
        /// <summary>
        /// The EEPROM address and value boxes both use the number filter. Save and load each have
        /// their own handler.
        /// </summary>
        internal TextBox tbAdminEepromAddress = new();
        internal TextBox tbAdminEepromValue = new();
        internal Button btnAdminEepromSave = new();
        internal Button btnAdminEepromLoad = new();
        /// <summary>
        /// The year, month and day boxes take any typed text. The DOP save button calls
        /// btnSaveDOP_Click.
        /// </summary>
        internal TextBox tbYear = new();
        internal TextBox tbMonth = new();
        internal TextBox tbDay = new();
        internal Button btnSaveDOP = new();
        /// <summary>
        /// The auto-collapse switch gets no event in InitializeLayout.
        /// </summary>
        internal HorizontalToggleSwitch tsAutocollapseSerialMonitor = new();

        /// <summary>
        /// Wires every event handler to the controls declared above. Call it exactly once per
        /// window. C# events are multicast, so a second call would subscribe each handler again,
        /// and every click, key or text change would then run its handler twice. Several handlers
        /// below serve more than one control. Such a handler has to tell its controls apart by the
        /// sender argument, and changing it affects all of them.
        /// Each button made here without a field is put into its panel of BuildLayout (Place).
        /// </summary>
        private void InitializeLayout()
        {
            // MouseLeftButtonDown bubbles from the clicked element up to the window. Elements that
            // mark the event handled, as buttons do, stop it, so this handler runs for presses on
            // the window and on children that leave the event unhandled.
            MouseLeftButtonDown += Window_MouseLeftButtonDown;
            // The right button press reaches the window by the same bubbling route as the left
            // one.
            MouseRightButtonDown += Window_MouseRightButtonDown;
            // SizeChanged on the window is raised after the first layout and after every resize.
            SizeChanged += Window_SizeChanged;

            // Header and connection
            imgLogo.MouseDown += imgLogo_MouseDown;
            miThmeDark.Click += miThmeDark_Click;
            miThmebright.Click += miThmebright_Click;
            btnAdmin.MouseDoubleClick += btnAdmin_MouseDoubleClick;
            // The help entry has no field. Once Place has put it into miMainMenu, it is reachable
            // only through that menu, and its handler miHelp is its only link to the code.
            var helpMenuItem = new MenuItem();
            helpMenuItem.Click += miHelp;
            Place(miMainMenu, helpMenuItem, "Help");
            // Hovering over the port list is the only trigger wired for it.
            cbSubMenuComport.MouseEnter += cbComport_MouseEnter;
            // Both buttons subscribe the same method, so the connect logic lives in one place and
            // reacts to whichever button was clicked.
            btnsubMenuDisconnect.Click += btnConnect_Click;
            btnsubMenuConnect.Click += btnConnect_Click;
            // Opening and closing the remote list each call a handler, one for each moment.
            cbSubMenuRemote.DropDownOpened += cbSubMenuRemote_DropDownOpened;
            cbSubMenuRemote.DropDownClosed += cbSubMenuRemote_DropDownClosed;
            btnsubMenuRemoteDisconnect.Click += btnsubMenuRemoteConnect_Click;
            btnsubMenuRemoteConnect.Click += btnsubMenuRemoteConnect_Click;
            btnStart.Click += btnStart_Click;
            btnStop.Click += btnStop_Click;

            // Main menu
            btnBasicSettings.Click += btnBasicSettings_Click;
            btnSensorSettings.Click += btnSensorSettings_Click;
            btnOutputSettings.Click += btnOutputSettings_Click;
            btnTelemtrySettings.Click += btnTelemtrySettings_Click;
            btnAdvancedSettings.Click += btnAdvancedSettings_Click;
            // The local variable holds the same object as btnLoggedData, so this subscribes the
            // field's button.
            var loggedDataButton = btnLoggedData;
            loggedDataButton.Click += btnLoggedData_Click;

            // Basic settings
            cbSamplerMode.SelectionChanged += cbSamplerMode_SelectionChanged;
            btnSettingsBasicSamplerModeSave.Click += btnSettingsBasicSamplerModeSave_Click;
            // The warm-up box is the first of many rows wired in the same three steps: TextChanged
            // handler, number filter on PreviewTextInput, and Click on its save button.
            tbBasicWarmUp.TextChanged += tbBasicWarmUp_TextChanged;
            tbBasicWarmUp.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicWarmUpSave.Click += btnSettingsBasicWarmUpSave_Click;
            tbBasicReadInterval.TextChanged += tbBasicReadInterval_TextChanged;
            tbBasicReadInterval.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicReadInterval.Click += btnSettingsBasicReadInterval_Click;
            tbBasicSaveInterval.TextChanged += tbBasicSaveInterval_TextChanged;
            tbBasicSaveInterval.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicSaveInterval.Click += btnSettingsBasicSaveInterval_Click;
            tbSettingsBasicSensorReadTime.TextChanged += tbSettingsBasicSensorReadTime_TextChanged;
            tbSettingsBasicSensorReadTime.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicAveraging.Click += btnSettingsBasicSensorReadTime_Click;
            // The twelve parameter rows are wired one after the other in numeric order, and each
            // line names the row it belongs to.
            tbBasicUserDefParam1.TextChanged += tbBasicUserDefParam1_TextChanged;
            tbBasicUserDefParam1.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicUserDefParam1.Click += btnSettingsBasicUserDefParam1_Click;
            tbBasicUserDefParam2.TextChanged += tbBasicUserDefParam2_TextChanged;
            tbBasicUserDefParam2.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicUserDefParam2.Click += btnSettingsBasicUserDefParam2_Click;
            tbBasicUserDefParam3.TextChanged += tbBasicUserDefParam3_TextChanged;
            tbBasicUserDefParam3.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicUserDefParam3.Click += btnSettingsBasicUserDefParam3_Click;
            tbBasicUserDefParam4.TextChanged += tbBasicUserDefParam4_TextChanged;
            tbBasicUserDefParam4.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicUserDefParam4.Click += btnSettingsBasicUserDefParam4_Click;
            tbBasicUserDefParam5.TextChanged += tbBasicUserDefParam5_TextChanged;
            tbBasicUserDefParam5.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicUserDefParam5.Click += btnSettingsBasicUserDefParam5_Click;
            tbBasicUserDefParam6.TextChanged += tbBasicUserDefParam6_TextChanged;
            tbBasicUserDefParam6.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicUserDefParam6.Click += btnSettingsBasicUserDefParam6_Click;
            tbBasicUserDefParam7.TextChanged += tbBasicUserDefParam7_TextChanged;
            tbBasicUserDefParam7.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicUserDefParam7.Click += btnSettingsBasicUserDefParam7_Click;
            tbBasicUserDefParam8.TextChanged += tbBasicUserDefParam8_TextChanged;
            tbBasicUserDefParam8.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicUserDefParam8.Click += btnSettingsBasicUserDefParam8_Click;
            tbBasicUserDefParam9.TextChanged += tbBasicUserDefParam9_TextChanged;
            tbBasicUserDefParam9.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicUserDefParam9.Click += btnSettingsBasicUserDefParam9_Click;
            tbBasicUserDefParam10.TextChanged += tbBasicUserDefParam10_TextChanged;
            tbBasicUserDefParam10.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicUserDefParam10.Click += btnSettingsBasicUserDefParam10_Click;
            tbBasicUserDefParam11.TextChanged += tbBasicUserDefParam11_TextChanged;
            tbBasicUserDefParam11.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicUserDefParam11.Click += btnSettingsBasicUserDefParam11_Click;
            tbBasicUserDefParam12.TextChanged += tbBasicUserDefParam12_TextChanged;
            tbBasicUserDefParam12.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicUserDefParam12.Click += btnSettingsBasicUserDefParam12_Click;
            // Only the fourth and fifth timing rows are subscribed in this block.
            tbBasicTimeFour.TextChanged += tbBasicTimeFour_TextChanged;
            tbBasicTimeFour.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicTimeFour.Click += btnSettingsBasicTimeFour_Click;
            // For row five the filter is subscribed before TextChanged, the reverse of the other
            // rows. The order has no effect, since the two are different events.
            tbSettingsBasicTimeFive.PreviewTextInput += NumberValidationTextBox;
            tbSettingsBasicTimeFive.TextChanged += tbSettingsBasicTimeFive_TextChanged;
            btnSettingsBasicTimeFive.Click += btnSettingsBasicTimeFive_Click;
            // Both sample number rows and the pump delay row follow the box, filter and button
            // pattern.
            tbSettingsBasicSampleNumber.TextChanged += tbSettingsBasicSampleNumber_TextChanged;
            tbSettingsBasicSampleNumber.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicSamplerNumber.Click += btnSettingsBasicSamplerNumber_Click;
            tbSettingsBasicSampleNumber1.TextChanged += tbSettingsBasicSampleNumber1_TextChanged;
            tbSettingsBasicSampleNumber1.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicSamplerNumber1.Click += btnSettingsBasicSamplerNumber1_Click;
            tbBasicAquaMatePumpDelay.TextChanged += tbBasicAquaMatePumpDelay_TextChanged;
            tbBasicAquaMatePumpDelay.PreviewTextInput += NumberValidationTextBox;
            btnBasicAquaMatePumpDelay.Click += btnBasicAquaMatePumpDelay_Click;
            // The six TreeFlux settings are wired one after another in the same three steps.
            tbSettingsBasicTreeFluxSampleBags.TextChanged += tbSettingsBasicTreeFluxSampleBags_TextChanged;
            tbSettingsBasicTreeFluxSampleBags.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicTreeFluxSampleBags.Click += btnSettingsBasicTreeFluxSampleBags_Click;
            tbSettingsBasicTreeFluxFlushTime.TextChanged += tbSettingsBasicTreeFluxFlushTime_TextChanged;
            tbSettingsBasicTreeFluxFlushTime.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicTreeFluxFlushTime.Click += btnSettingsBasicTreeFluxFlushTime_Click;
            tbSettingsBasicTreeFluxEquilibrationTime.TextChanged += tbSettingsBasicTreeFluxEquilibrationTime_TextChanged;
            tbSettingsBasicTreeFluxEquilibrationTime.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicTreeFluxEquilibrationTime.Click += btnSettingsBasicTreeFluxEquilibrationTime_Click;
            tbSettingsBasicTreeFluxFlushBag.TextChanged += tbSettingsBasicTreeFluxFlushBag_TextChanged;
            tbSettingsBasicTreeFluxFlushBag.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicTreeFluxFlushBag.Click += btnSettingsBasicTreeFluxFlushBag_Click;
            tbSettingsBasicTreeFluxPurgeTime.TextChanged += tbSettingsBasicTreeFluxPurgeTime_TextChanged;
            tbSettingsBasicTreeFluxPurgeTime.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicTreeFluxPurgeTime.Click += btnSettingsBasicTreeFluxPurgeTime_Click;
            tbSettingsBasicTreeFluxMaxRelease.TextChanged += tbSettingsBasicTreeFluxMaxRelease_TextChanged;
            tbSettingsBasicTreeFluxMaxRelease.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicTreeFluxMaxRelease.Click += btnSettingsBasicTreeFluxMaxRelease_Click;
            // Time sync gets only a Click. Time offset gets the full box, filter and button
            // wiring.
            btnSettingsTimeSync.Click += btnSettingsTimeSync_Click;
            tbSettingsTimeOffset.TextChanged += tbSettingsTimeOffset_TextChanged;
            tbSettingsTimeOffset.PreviewTextInput += NumberValidationTextBox;
            btnSettingsTimeOffset.Click += btnSettingsTimeOffset_Click;

            // Triggers
            cbTriggerInitial.SelectionChanged += cbTriggerInitial_SelectionChanged;
            // The initial trigger's save button calls btnTrigger_Click, which the repeating
            // trigger's button also calls.
            btnTriggerInitial.Click += btnTrigger_Click;
            btnTriggerInitialTime.Click += btnTriggerInitialTime_Click;
            cbTriggerInitialSensorCondition.SelectionChanged += cbTriggerInitialSensorCondition_SelectionChanged;
            tbTriggerInitialSensorLowValue.PreviewTextInput += NumberValidationTextBox;
            tbTriggerInitialSensorLowValue.TextChanged += tbTriggerInitialSensorLowValue_TextChanged;
            tbTriggerInitialSensorHighValue.PreviewTextInput += NumberValidationTextBox;
            tbTriggerInitialSensorHighValue.TextChanged += tbTriggerInitialSensorHighValue_TextChanged;
            // These four buttons have no fields. Each one exists only in the grid it is placed
            // into and in the handler it carries.
            var initialSensorButton = new Button();
            initialSensorButton.Click += btnTriggerSensor_Click;
            // The Place calls for this grid pass first numbers 0 to 3 and the same second number,
            // 3.
            Place(gTriggerInitialSensor, initialSensorButton, "Save", 0, 3);
            var initialSensorLowValueButton = new Button();
            initialSensorLowValueButton.Click += btnTriggerSensorLowValue_Click;
            Place(gTriggerInitialSensor, initialSensorLowValueButton, "Save", 1, 3);
            var initialSensorHighValueButton = new Button();
            initialSensorHighValueButton.Click += btnTriggerSensorHighValue_Click;
            Place(gTriggerInitialSensor, initialSensorHighValueButton, "Save", 2, 3);
            tbTriggerInitialSensorValue.PreviewTextInput += NumberValidationTextBox;
            tbTriggerInitialSensorValue.TextChanged += tbTriggerInitialSensorValue_TextChanged;
            var initialSensorValueButton = new Button();
            initialSensorValueButton.Click += btnTriggerSensorValue_Click;
            Place(gTriggerInitialSensor, initialSensorValueButton, "Save", 3, 3);
            // The repeating trigger selection has its own SelectionChanged handler, while its save
            // button shares btnTrigger_Click with the initial trigger.
            cbTriggerRepeating.SelectionChanged += cbTriggerRepeating_SelectionChanged;
            btnTriggerRepeating.Click += btnTrigger_Click;
            // Hour and minute subscribe the same TextChanged handler, so a change in either box
            // runs it.
            tbSettingsBasicHour.TextChanged += tbSettingsBasicSamplerInterval_TextChanged;
            tbSettingsBasicHour.PreviewTextInput += NumberValidationTextBox;
            tbSettingsBasicMinute.TextChanged += tbSettingsBasicSamplerInterval_TextChanged;
            tbSettingsBasicMinute.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicSampleIntervalSave.Click += btnSettingsBasicSampleIntervalSave_Click;
            cbTriggerRepeatingSensorCondition.SelectionChanged += cbTriggerRepeatingSensorCondition_SelectionChanged;
            tbTriggerRepeatingSensorLowValue.PreviewTextInput += NumberValidationTextBox;
            tbTriggerRepeatingSensorLowValue.TextChanged += tbTriggerRepeatingSensorLowValue_TextChanged;
            tbTriggerRepeatingSensorHighValue.PreviewTextInput += NumberValidationTextBox;
            tbTriggerRepeatingSensorHighValue.TextChanged += tbTriggerRepeatingSensorHighValue_TextChanged;
            // These buttons have no fields, so the shared handlers btnTriggerSensor_Click and
            // btnTriggerSensorValue_Click can tell a repeating button from an initial one only
            // through the button itself, such as the grid it sits in.
            var repeatingSensorButton = new Button();
            repeatingSensorButton.Click += btnTriggerSensor_Click;
            Place(gTriggerRepeatingSensor, repeatingSensorButton, "Save", 0, 3);
            var repeatingSensorLowValueButton = new Button();
            // Low and high values of the repeating trigger call handlers of their own, unlike the
            // first and fourth buttons of this grid.
            repeatingSensorLowValueButton.Click += btnTriggerRepeatingSensorLowValue_Click;
            Place(gTriggerRepeatingSensor, repeatingSensorLowValueButton, "Save", 1, 3);
            var repeatingSensorHighValueButton = new Button();
            repeatingSensorHighValueButton.Click += btnTriggerRepeatingSensorHighValue_Click;
            Place(gTriggerRepeatingSensor, repeatingSensorHighValueButton, "Save", 2, 3);
            tbTriggerRepeatingSensorValue.PreviewTextInput += NumberValidationTextBox;
            tbTriggerRepeatingSensorValue.TextChanged += tbTriggerRepeatingSensorValue_TextChanged;
            var repeatingSensorValueButton = new Button();
            repeatingSensorValueButton.Click += btnTriggerSensorValue_Click;
            Place(gTriggerRepeatingSensor, repeatingSensorValueButton, "Save", 3, 3);

            // User defined function
            btnUserDefSave.Click += btnUserDefSave_Click;
            btnUserDefLoad.Click += btnUserDefLoad_Click;
            btnOpenVisualProgrammer.Click += btnOpenVisualProgrammer_Click;
            // Both scroll viewers go to one handler, so scrolling either one runs it.
            svUserDefLine.ScrollChanged += svUserDefCode_ScrollChanged;
            svUserDefCode.ScrollChanged += svUserDefCode_ScrollChanged;
            // KeyUp fires after the key has already changed the code text.
            tbUserDefCode.KeyUp += tbUserDefCode_KeyUp;
            cbUserDefFunction.SelectionChanged += cbUserDefFunction_SelectionChanged;
            // The number filter guards only the _T, _O and _P boxes of the user function.
            tbUserDef_T.PreviewTextInput += NumberValidationTextBox;
            tbUserDef_O.PreviewTextInput += NumberValidationTextBox;
            tbUserDef_P.PreviewTextInput += NumberValidationTextBox;
            btnUserDefAdd.Click += btnUserDefAdd_Click;
            tbBasicFormulaParameterA.PreviewTextInput += NumberValidationTextBox;
            tbBasicFormulaParameterB.PreviewTextInput += NumberValidationTextBox;
            tbBasicFormulaParameterC.PreviewTextInput += NumberValidationTextBox;
            tbBasicFormulaParameterD.PreviewTextInput += NumberValidationTextBox;
            // The copy and test buttons exist only in spFormulaButtons and in the handlers they
            // carry.
            var copyFormulaButton = new Button();
            copyFormulaButton.Click += btnCopyFormula;
            Place(spFormulaButtons, copyFormulaButton, "Copy formula");
            var testFormulaButton = new Button();
            testFormulaButton.Click += btnTestFormula_Click;
            Place(spFormulaButtons, testFormulaButton, "Test formula");

            // Sensor settings
            btnSettingsSensorConfigSave.Click += btnSettingsSensorConfigSave_Click;
            // Each of the six interface switches subscribes the shared handler twice, once for
            // Checked and once for Unchecked.
            tsSensorI2C.Checked += tsSensor_CheckedChanged;
            tsSensorI2C.Unchecked += tsSensor_CheckedChanged;
            tsSensorRS232.Checked += tsSensor_CheckedChanged;
            tsSensorRS232.Unchecked += tsSensor_CheckedChanged;
            tsSensorSDI12.Checked += tsSensor_CheckedChanged;
            tsSensorSDI12.Unchecked += tsSensor_CheckedChanged;
            tsSensorAnalogUart.Checked += tsSensor_CheckedChanged;
            tsSensorAnalogUart.Unchecked += tsSensor_CheckedChanged;
            tsSensorRS485.Checked += tsSensor_CheckedChanged;
            tsSensorRS485.Unchecked += tsSensor_CheckedChanged;
            tsSensorModule.Checked += tsSensor_CheckedChanged;
            tsSensorModule.Unchecked += tsSensor_CheckedChanged;

            // I2C
            tsSettingsSensorPulse7.Checked += tsSettingsSensorPulse_Changed;
            tsSettingsSensorPulse7.Unchecked += tsSettingsSensorPulse_Changed;
            tsSettingsSensorPulse8.Checked += tsSettingsSensorPulse8_Changed;
            tsSettingsSensorPulse8.Unchecked += tsSettingsSensorPulse8_Changed;
            tsSettingsSensorPulse9.Checked += tsSettingsSensorPulse9_Changed;
            tsSettingsSensorPulse9.Unchecked += tsSettingsSensorPulse9_Changed;
            tsSettingsSensorPulse10.Checked += tsSettingsSensorPulse_Changed;
            tsSettingsSensorPulse10.Unchecked += tsSettingsSensorPulse_Changed;
            tsSettingsSensorI2C.Checked += tsSettingsSensorI2C_Changed;
            tsSettingsSensorI2C.Unchecked += tsSettingsSensorI2C_Changed;
            // This Save button exists only in spSettingsI2CConfig and in its handler.
            var i2cConfigSaveButton = new Button();
            i2cConfigSaveButton.Click += btnSettingsI2CConfigSave_Click;
            Place(spSettingsI2CConfig, i2cConfigSaveButton, "Save");
            // Both selection boxes subscribe the same handler for both events.
            cbSensorI2cSelection0.Checked += cbSensorI2cSelection0_Changed;
            cbSensorI2cSelection0.Unchecked += cbSensorI2cSelection0_Changed;
            cbSensorI2cSelection1.Checked += cbSensorI2cSelection0_Changed;
            cbSensorI2cSelection1.Unchecked += cbSensorI2cSelection0_Changed;
            btnSensorI2cSelection.Click += btnSensorI2cSelection_Click;
            var i2cInitializeButton = new Button();
            i2cInitializeButton.Click += btnI2CInitialize_Click;
            Place(spSensorI2cInitialize, i2cInitializeButton, "Initialize");
            cbSensorI2cLiveDataSelection.SelectionChanged += cbSensorI2cLiveDataSelection_SelectionChanged;
            tsSensorI2cLiveDataSelection.Checked += tsSensorI2cLiveDataSelection_Changed;
            tsSensorI2cLiveDataSelection.Unchecked += tsSensorI2cLiveDataSelection_Changed;

            // RS232
            cbSettingsRS232BaudRate.SelectionChanged += cbSettingsRS232Config_SelectionChanged;
            cbSettingsRS232Config.SelectionChanged += cbSettingsRS232Config_SelectionChanged;
            cbSettingsRS232Terminator.SelectionChanged += cbSettingsRS232Config_SelectionChanged;
            var rs232ConfigSaveButton = new Button();
            rs232ConfigSaveButton.Click += btnSettingsRS232ConfigSave_Click;
            Place(spSettingsRS232Config, rs232ConfigSaveButton, "Save");
            // The four string config boxes share one handler.
            cbSettingsSensorRS232_0.SelectionChanged += cbRS232StringConfig_SelectionChanged;
            cbSettingsSensorRS232_1.SelectionChanged += cbRS232StringConfig_SelectionChanged;
            cbSettingsSensorRS232_2.SelectionChanged += cbRS232StringConfig_SelectionChanged;
            cbSettingsSensorRS232_3.SelectionChanged += cbRS232StringConfig_SelectionChanged;
            btnSettingsSensorRS232DelimiterSave.Click += btnSettingsSensorRS232DelimiterSave_Click;
            // Each filter box subscribes ForbiddenCharactersTextBox twice, for typed text and for
            // key presses, and then the shared TextChanged handler.
            tbRS232VariableHeader.PreviewTextInput += ForbiddenCharactersTextBox;
            tbRS232VariableHeader.PreviewKeyDown += ForbiddenCharactersTextBox;
            tbRS232VariableHeader.TextChanged += tbRS232Filter_TextChanged;
            tbRS232Data.PreviewTextInput += ForbiddenCharactersTextBox;
            tbRS232Data.PreviewKeyDown += ForbiddenCharactersTextBox;
            tbRS232Data.TextChanged += tbRS232Filter_TextChanged;
            tbRS232Wipe.PreviewTextInput += ForbiddenCharactersTextBox;
            tbRS232Wipe.PreviewKeyDown += ForbiddenCharactersTextBox;
            tbRS232Wipe.TextChanged += tbRS232Filter_TextChanged;
            tbRS232Exclude.PreviewTextInput += ForbiddenCharactersTextBox;
            tbRS232Exclude.PreviewKeyDown += ForbiddenCharactersTextBox;
            tbRS232Exclude.TextChanged += tbRS232Filter_TextChanged;
            btnSettingsRS232VariablesSave.Click += btnSettingsRS232VariablesSave_Click;
            btnSettingsRS232VariablesLoad.Click += btnSettingsRS232VariablesLoad_Click;
            // The continuous read switch has one handler for both states.
            tsSettingsSensorRS232ContRead.Unchecked += tsSettingsSensorRS232ContRead_CheckedChanged;
            tsSettingsSensorRS232ContRead.Checked += tsSettingsSensorRS232ContRead_CheckedChanged;
            btnSendManualCommandRS232.Click += btnSendManualCommandRS232_Click;
            var rs232MonitorClearButton = new Button();
            rs232MonitorClearButton.Click += btnSettingsSensorRS232MonitorClear_Click;
            Place(spSettingsRS232Monitor, rs232MonitorClearButton, "Clear");

            // SDI-12
            tbSettingsSDI12Commands.TextChanged += tbSettingsSDI12Commands_TextChanged;
            btnSettingsSensorSDI12CommandsSave.Click += btnSettingsSensorSDI12CommandsSave_Click;
            btnSettingsSensorSDI12CommandsLoad.Click += btnSettingsSensorSDI12CommandsLoad_Click;
            btnSettingsSensorSDI12ClearFeedback.Click += btnSettingsSensorSDI12ClearFeedback_Click;
            btnSettingsSensorSDI12SendRequest.Click += btnSettingsSensorSDI12SendRequest_Click;
            btnSettingsSensorSDI12ChangeAddress.Click += btnSettingsSensorSDI12ChangeAddress_Click;
            btnSettingsSensorSDI12CheckConnected.Click += btnSettingsSensorSDI12CheckConnected_Click;
            tsSettingsSensorSDI12ContRead.Checked += tsSettingsSensorSDI12ContRead_CheckedChanged;
            tsSettingsSensorSDI12ContRead.Unchecked += tsSettingsSensorSDI12ContRead_CheckedChanged;
            tbSettingsSensorSDI12OldAddress.PreviewTextInput += NumberValidationTextBox;
            tbSettingsSensorSDI12NewAddress.PreviewTextInput += NumberValidationTextBox;

            // Analog and pulse
            tsSettingsSensorAnalog1.Checked += tsSensorAnalog1_Changed;
            tsSettingsSensorAnalog1.Unchecked += tsSensorAnalog1_Changed;
            tsSettingsSensorAnalog6.Checked += tsSensorAnalog6_Changed;
            tsSettingsSensorAnalog6.Unchecked += tsSensorAnalog6_Changed;
            tsSettingsSensorAnalog2.Checked += tsSensorAnalog2_Changed;
            tsSettingsSensorAnalog2.Unchecked += tsSensorAnalog2_Changed;
            tsSettingsSensorAnalog3.Checked += tsSensorAnalog3_Changed;
            tsSettingsSensorAnalog3.Unchecked += tsSensorAnalog3_Changed;
            tsSettingsSensorAnalog4.Checked += tsSensorAnalog4_Changed;
            tsSettingsSensorAnalog4.Unchecked += tsSensorAnalog4_Changed;
            tsSettingsSensorAnalog5.Checked += tsSensorAnalog5_Changed;
            tsSettingsSensorAnalog5.Unchecked += tsSensorAnalog5_Changed;
            tsSettingsSensorPulse1.Checked += tsSensorPulse1_Changed;
            tsSettingsSensorPulse1.Unchecked += tsSensorPulse1_Changed;
            tsSettingsSensorPulse6.Checked += tsSensorPulse6_Changed;
            tsSettingsSensorPulse6.Unchecked += tsSensorPulse6_Changed;
            tsSettingsSensorPulse2.Checked += tsSensorPulse2_Changed;
            tsSettingsSensorPulse2.Unchecked += tsSensorPulse2_Changed;
            tsSettingsSensorPulse3.Checked += tsSensorPulse3_Changed;
            tsSettingsSensorPulse3.Unchecked += tsSensorPulse3_Changed;
            tsSettingsSensorPulse4.Checked += tsSensorPulse4_Changed;
            tsSettingsSensorPulse4.Unchecked += tsSensorPulse4_Changed;
            tsSettingsSensorPulse5.Checked += tsSensorPulse5_Changed;
            tsSettingsSensorPulse5.Unchecked += tsSensorPulse5_Changed;
            // The UART switch handlers put an underscore between Sensor and the UART number.
            tsSensorUART1.Checked += tsSensor_UART1_CheckedChanged;
            tsSensorUART1.Unchecked += tsSensor_UART1_CheckedChanged;
            tsSensorUART2.Checked += tsSensor_UART2_CheckedChanged;
            tsSensorUART2.Unchecked += tsSensor_UART2_CheckedChanged;
            tsSensorUART3.Checked += tsSensor_UART3_CheckedChanged;
            tsSensorUART3.Unchecked += tsSensor_UART3_CheckedChanged;
            var analogConfigSaveButton = new Button();
            analogConfigSaveButton.Click += btnSettingsAnalogConfigSave_Click;
            Place(spSettingsSensorAnalogConfig, analogConfigSaveButton, "Save");
            btnSettingsAnalogCalibrationLoad.Click += btnSettingsAnalogCalibrationLoad_Click;
            // For each calibration box, the number filter comes first and then the KeyDown handler
            // named after the box.
            tbSettingsAnalogCalLowVol1_1.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalLowVol1_1.KeyDown += tbSettingsAnalogCalLowVol1_1_KeyDown;
            tbSettingsAnalogCalMidVol1_1.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalMidVol1_1.KeyDown += tbSettingsAnalogCalMidVol1_1_KeyDown;
            tbSettingsAnalogCalHighVol1_1.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalHighVol1_1.KeyDown += tbSettingsAnalogCalHighVol1_1_KeyDown;
            tbSettingsAnalogCalLowVal1_1.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalLowVal1_1.KeyDown += tbSettingsAnalogCalLowVal1_1_KeyDown;
            tbSettingsAnalogCalMidVal1_1.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalMidVal1_1.KeyDown += tbSettingsAnalogCalMidVal1_1_KeyDown;
            tbSettingsAnalogCalHighVal1_1.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalHighVal1_1.KeyDown += tbSettingsAnalogCalHighVal1_1_KeyDown;
            tbSettingsAnalogCalLowVol1_2.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalLowVol1_2.KeyDown += tbSettingsAnalogCalLowVol1_2_KeyDown;
            tbSettingsAnalogCalMidVol1_2.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalMidVol1_2.KeyDown += tbSettingsAnalogCalMidVol1_2_KeyDown;
            tbSettingsAnalogCalHighVol1_2.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalHighVol1_2.KeyDown += tbSettingsAnalogCalHighVol1_2_KeyDown;
            tbSettingsAnalogCalLowVal1_2.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalLowVal1_2.KeyDown += tbSettingsAnalogCalLowVal1_2_KeyDown;
            tbSettingsAnalogCalMidVal1_2.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalMidVal1_2.KeyDown += tbSettingsAnalogCalMidVal1_2_KeyDown;
            tbSettingsAnalogCalHighVal1_2.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalHighVal1_2.KeyDown += tbSettingsAnalogCalHighVal1_2_KeyDown;
            tbSettingsAnalogCalLowVol1_3.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalLowVol1_3.KeyDown += tbSettingsAnalogCalLowVol1_3_KeyDown;
            tbSettingsAnalogCalMidVol1_3.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalMidVol1_3.KeyDown += tbSettingsAnalogCalMidVol1_3_KeyDown;
            tbSettingsAnalogCalHighVol1_3.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalHighVol1_3.KeyDown += tbSettingsAnalogCalHighVol1_3_KeyDown;
            tbSettingsAnalogCalLowVal1_3.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalLowVal1_3.KeyDown += tbSettingsAnalogCalLowVal1_3_KeyDown;
            tbSettingsAnalogCalMidVal1_3.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalMidVal1_3.KeyDown += tbSettingsAnalogCalMidVal1_3_KeyDown;
            tbSettingsAnalogCalHighVal1_3.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalHighVal1_3.KeyDown += tbSettingsAnalogCalHighVal1_3_KeyDown;
            // Calibration group 2 is wired box for box like group 1.
            tbSettingsAnalogCalLowVol2_1.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalLowVol2_1.KeyDown += tbSettingsAnalogCalLowVol2_1_KeyDown;
            tbSettingsAnalogCalMidVol2_1.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalMidVol2_1.KeyDown += tbSettingsAnalogCalMidVol2_1_KeyDown;
            tbSettingsAnalogCalHighVol2_1.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalHighVol2_1.KeyDown += tbSettingsAnalogCalHighVol2_1_KeyDown;
            tbSettingsAnalogCalLowVal2_1.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalLowVal2_1.KeyDown += tbSettingsAnalogCalLowVal2_1_KeyDown;
            tbSettingsAnalogCalMidVal2_1.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalMidVal2_1.KeyDown += tbSettingsAnalogCalMidVal2_1_KeyDown;
            tbSettingsAnalogCalHighVal2_1.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalHighVal2_1.KeyDown += tbSettingsAnalogCalHighVal2_1_KeyDown;
            tbSettingsAnalogCalLowVol2_2.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalLowVol2_2.KeyDown += tbSettingsAnalogCalLowVol2_2_KeyDown;
            tbSettingsAnalogCalMidVol2_2.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalMidVol2_2.KeyDown += tbSettingsAnalogCalMidVol2_2_KeyDown;
            tbSettingsAnalogCalHighVol2_2.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalHighVol2_2.KeyDown += tbSettingsAnalogCalHighVol2_2_KeyDown;
            tbSettingsAnalogCalLowVal2_2.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalLowVal2_2.KeyDown += tbSettingsAnalogCalLowVal2_2_KeyDown;
            tbSettingsAnalogCalMidVal2_2.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalMidVal2_2.KeyDown += tbSettingsAnalogCalMidVal2_2_KeyDown;
            tbSettingsAnalogCalHighVal2_2.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalHighVal2_2.KeyDown += tbSettingsAnalogCalHighVal2_2_KeyDown;
            tbSettingsAnalogCalLowVol2_3.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalLowVol2_3.KeyDown += tbSettingsAnalogCalLowVol2_3_KeyDown;
            tbSettingsAnalogCalMidVol2_3.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalMidVol2_3.KeyDown += tbSettingsAnalogCalMidVol2_3_KeyDown;
            tbSettingsAnalogCalHighVol2_3.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalHighVol2_3.KeyDown += tbSettingsAnalogCalHighVol2_3_KeyDown;
            tbSettingsAnalogCalLowVal2_3.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalLowVal2_3.KeyDown += tbSettingsAnalogCalLowVal2_3_KeyDown;
            tbSettingsAnalogCalMidVal2_3.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalMidVal2_3.KeyDown += tbSettingsAnalogCalMidVal2_3_KeyDown;
            tbSettingsAnalogCalHighVal2_3.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogCalHighVal2_3.KeyDown += tbSettingsAnalogCalHighVal2_3_KeyDown;
            // Changing the calibration channel runs one handler.
            cbSettingsAnalogCalibrationSelection.SelectionChanged += cbSettingsAnalogCalibrationSelection_SelectionChanged;
            tsSettingsSensorsLiveViewAnalog.Checked += tsSettingsSensorsLiveViewAnalog_CheckedChanged;
            tsSettingsSensorsLiveViewAnalog.Unchecked += tsSettingsSensorsLiveViewAnalog_CheckedChanged;
            tsSettingsSensorsLiveViewSerie1.Checked += tsSettingsSensorsLiveViewSerie1_CheckedChanged;
            tsSettingsSensorsLiveViewSerie1.Unchecked += tsSettingsSensorsLiveViewSerie1_CheckedChanged;
            tsSettingsSensorsLiveViewSerie2.Checked += tsSettingsSensorsLiveViewSerie2_CheckedChanged;
            tsSettingsSensorsLiveViewSerie2.Unchecked += tsSettingsSensorsLiveViewSerie2_CheckedChanged;
            // The local variable is the same object as btnSettingsAnalogCalibrationClear.
            var analogCalibrationClearButton = btnSettingsAnalogCalibrationClear;
            analogCalibrationClearButton.Click += btnSettingsAnalogCalibrationClear_Click;
            var analogCalibrationExportButton = new Button();
            analogCalibrationExportButton.Click += btnSettingsAnalogCalibrationExport_Click;
            Place(spSensorAnalogLiveView, analogCalibrationExportButton, "Export");
            // Each voltage box gets the number filter and its own KeyDown handler.
            tbSettingsAnalogVoltage1_1.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogVoltage1_1.KeyDown += tbSettingsAnalogVoltage1_1_KeyDown;
            tbSettingsAnalogVoltage1_2.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogVoltage1_2.KeyDown += tbSettingsAnalogVoltage1_2_KeyDown;
            tbSettingsAnalogVoltage1_3.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogVoltage1_3.KeyDown += tbSettingsAnalogVoltage1_3_KeyDown;
            tbSettingsAnalogVoltage2_1.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogVoltage2_1.KeyDown += tbSettingsAnalogVoltage2_1_KeyDown;
            tbSettingsAnalogVoltage2_2.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogVoltage2_2.KeyDown += tbSettingsAnalogVoltage2_2_KeyDown;
            tbSettingsAnalogVoltage2_3.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogVoltage2_3.KeyDown += tbSettingsAnalogVoltage2_3_KeyDown;
            // The analytics boxes are wired in the order 3, 4, 5, 1, 2.
            tbSettingsAnalogVoltageAnalytics3.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogVoltageAnalytics3.KeyDown += tbSettingsAnalogVoltageAnalytics3_KeyDown;
            tbSettingsAnalogVoltageAnalytics4.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogVoltageAnalytics4.KeyDown += tbSettingsAnalogVoltageAnalytics4_KeyDown;
            tbSettingsAnalogVoltageAnalytics5.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogVoltageAnalytics5.KeyDown += tbSettingsAnalogVoltageAnalytics5_KeyDown;
            tbSettingsAnalogVoltageAnalytics1.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogVoltageAnalytics1.KeyDown += tbSettingsAnalogVoltageAnalytics1_KeyDown;
            tbSettingsAnalogVoltageAnalytics2.PreviewTextInput += NumberValidationTextBox;
            tbSettingsAnalogVoltageAnalytics2.KeyDown += tbSettingsAnalogVoltageAnalytics2_KeyDown;
            cbSettingsPulseChannelSelection.SelectionChanged += cbSettingsPulseChannelSelection_SelectionChanged;
            tsSettingsSensorsLiveViewPulse.Checked += tsSettingsSensorsLiveViewPulse_CheckedChanged;
            tsSettingsSensorsLiveViewPulse.Unchecked += tsSettingsSensorsLiveViewPulse_CheckedChanged;
            var resetCounterButton = new Button();
            resetCounterButton.Click += btnResetCounter_Click;
            Place(spSettingsPulseCounter, resetCounterButton, "Reset counter");
            // The six pulse config switches subscribe one shared handler for both events.
            tsPulseConfigAnalog1.Checked += tsPulseConfigAnalog_CheckedChanged;
            tsPulseConfigAnalog1.Unchecked += tsPulseConfigAnalog_CheckedChanged;
            tsPulseConfigAnalog2.Checked += tsPulseConfigAnalog_CheckedChanged;
            tsPulseConfigAnalog2.Unchecked += tsPulseConfigAnalog_CheckedChanged;
            tsPulseConfigAnalog3.Checked += tsPulseConfigAnalog_CheckedChanged;
            tsPulseConfigAnalog3.Unchecked += tsPulseConfigAnalog_CheckedChanged;
            tsPulseConfigAnalog4.Checked += tsPulseConfigAnalog_CheckedChanged;
            tsPulseConfigAnalog4.Unchecked += tsPulseConfigAnalog_CheckedChanged;
            tsPulseConfigAnalog5.Checked += tsPulseConfigAnalog_CheckedChanged;
            tsPulseConfigAnalog5.Unchecked += tsPulseConfigAnalog_CheckedChanged;
            tsPulseConfigAnalog6.Checked += tsPulseConfigAnalog_CheckedChanged;
            tsPulseConfigAnalog6.Unchecked += tsPulseConfigAnalog_CheckedChanged;
            btnSavePulseConfig.Click += btnSavePulseConfig_Click;

            // UART 1
            cbSettingsUart1BaudRate.SelectionChanged += cbUart1Config_SelectionChanged;
            cbSettingsUart1Config.SelectionChanged += cbUart1Config_SelectionChanged;
            cbSettingsUART1Terminator.SelectionChanged += cbUart1Config_SelectionChanged;
            var uart1ConfigSaveButton = new Button();
            uart1ConfigSaveButton.Click += btnSaveUart1Config_Click;
            Place(spSettingsUart1Config, uart1ConfigSaveButton, "Save");
            cbSettingsSensorUart1_0.SelectionChanged += cbUart1StringConfig_SelectionChanged;
            cbSettingsSensorUart1_1.SelectionChanged += cbUart1StringConfig_SelectionChanged;
            cbSettingsSensorUart1_2.SelectionChanged += cbUart1StringConfig_SelectionChanged;
            cbSettingsSensorUart1_3.SelectionChanged += cbUart1StringConfig_SelectionChanged;
            btnSettingsSensorUart1StringConfigSave.Click += btnSettingsSensorUart1StringConfigSave_Click;
            // All four UART 1 filter boxes end in the same header-named TextChanged handler.
            tbUart1VariableHeader.PreviewTextInput += ForbiddenCharactersTextBox;
            tbUart1VariableHeader.PreviewKeyDown += ForbiddenCharactersTextBox;
            tbUart1VariableHeader.TextChanged += tbUart1VariableHeader_TextChanged;
            tbUart1Data.PreviewTextInput += ForbiddenCharactersTextBox;
            tbUart1Data.PreviewKeyDown += ForbiddenCharactersTextBox;
            tbUart1Data.TextChanged += tbUart1VariableHeader_TextChanged;
            tbUart1Wipe.PreviewTextInput += ForbiddenCharactersTextBox;
            tbUart1Wipe.PreviewKeyDown += ForbiddenCharactersTextBox;
            tbUart1Wipe.TextChanged += tbUart1VariableHeader_TextChanged;
            tbUart1Exclude.PreviewTextInput += ForbiddenCharactersTextBox;
            tbUart1Exclude.PreviewKeyDown += ForbiddenCharactersTextBox;
            tbUart1Exclude.TextChanged += tbUart1VariableHeader_TextChanged;
            btnSettingsUart1VariablesSave.Click += btnSettingsUart1VariablesSave_Click;
            btnSettingsUart1VariablesLoad.Click += btnSettingsUart1VariablesLoad_Click;

            // UART 2
            cbSettingsUart2BaudRate.SelectionChanged += cbUart2Config_SelectionChanged;
            cbSettingsUart2Config.SelectionChanged += cbUart2Config_SelectionChanged;
            cbSettingsUART2Terminator.SelectionChanged += cbUart2Config_SelectionChanged;
            var uart2ConfigSaveButton = new Button();
            uart2ConfigSaveButton.Click += btnSaveUart2Config_Click;
            Place(spSettingsUart2Config, uart2ConfigSaveButton, "Save");
            cbSettingsSensorUart2_0.SelectionChanged += cbUart2StringConfig_SelectionChanged;
            cbSettingsSensorUart2_1.SelectionChanged += cbUart2StringConfig_SelectionChanged;
            cbSettingsSensorUart2_2.SelectionChanged += cbUart2StringConfig_SelectionChanged;
            cbSettingsSensorUart2_3.SelectionChanged += cbUart2StringConfig_SelectionChanged;
            btnSettingsSensorUart2StringConfigSave.Click += btnSettingsSensorUart2StringConfigSave_Click;
            tbUart2VariableHeader.PreviewTextInput += ForbiddenCharactersTextBox;
            tbUart2VariableHeader.PreviewKeyDown += ForbiddenCharactersTextBox;
            tbUart2VariableHeader.TextChanged += tbUart2VariableHeader_TextChanged;
            tbUart2Data.PreviewTextInput += ForbiddenCharactersTextBox;
            tbUart2Data.PreviewKeyDown += ForbiddenCharactersTextBox;
            tbUart2Data.TextChanged += tbUart2VariableHeader_TextChanged;
            tbUart2Wipe.PreviewTextInput += ForbiddenCharactersTextBox;
            tbUart2Wipe.PreviewKeyDown += ForbiddenCharactersTextBox;
            tbUart2Wipe.TextChanged += tbUart2VariableHeader_TextChanged;
            tbUart2Exclude.PreviewTextInput += ForbiddenCharactersTextBox;
            tbUart2Exclude.PreviewKeyDown += ForbiddenCharactersTextBox;
            tbUart2Exclude.TextChanged += tbUart2VariableHeader_TextChanged;
            btnSettingsUart2VariablesSave.Click += btnSettingsUart2VariablesSave_Click;
            btnSettingsUart2VariablesLoad.Click += btnSettingsUart2VariablesLoad_Click;

            // UART 3
            cbSettingsUart3BaudRate.SelectionChanged += cbUart3Config_SelectionChanged;
            cbSettingsUart3Config.SelectionChanged += cbUart3Config_SelectionChanged;
            cbSettingsUART3Terminator.SelectionChanged += cbUart3Config_SelectionChanged;
            var uart3ConfigSaveButton = new Button();
            uart3ConfigSaveButton.Click += btnSaveUart3Config_Click;
            Place(spSettingsUart3Config, uart3ConfigSaveButton, "Save");
            cbSettingsSensorUart3_0.SelectionChanged += cbUart3StringConfig_SelectionChanged;
            cbSettingsSensorUart3_1.SelectionChanged += cbUart3StringConfig_SelectionChanged;
            cbSettingsSensorUart3_2.SelectionChanged += cbUart3StringConfig_SelectionChanged;
            cbSettingsSensorUart3_3.SelectionChanged += cbUart3StringConfig_SelectionChanged;
            btnSettingsSensorUart3StringConfigSave.Click += btnSettingsSensorUart3StringConfigSave_Click;
            tbUart3VariableHeader.PreviewTextInput += ForbiddenCharactersTextBox;
            tbUart3VariableHeader.PreviewKeyDown += ForbiddenCharactersTextBox;
            tbUart3VariableHeader.TextChanged += tbUart3VariableHeader_TextChanged;
            tbUart3Data.PreviewTextInput += ForbiddenCharactersTextBox;
            tbUart3Data.PreviewKeyDown += ForbiddenCharactersTextBox;
            tbUart3Data.TextChanged += tbUart3VariableHeader_TextChanged;
            tbUart3Wipe.PreviewTextInput += ForbiddenCharactersTextBox;
            tbUart3Wipe.PreviewKeyDown += ForbiddenCharactersTextBox;
            tbUart3Wipe.TextChanged += tbUart3VariableHeader_TextChanged;
            tbUart3Exclude.PreviewTextInput += ForbiddenCharactersTextBox;
            tbUart3Exclude.PreviewKeyDown += ForbiddenCharactersTextBox;
            tbUart3Exclude.TextChanged += tbUart3VariableHeader_TextChanged;
            btnSettingsUart3VariablesSave.Click += btnSettingsUart3VariablesSave_Click;
            btnSettingsUart3VariablesLoad.Click += btnSettingsUart3VariablesLoad_Click;
            // The UART continuous read switch has one handler for both states.
            tsSettingsSensorUART1ContRead.Unchecked += tsSettingsSensorUartContRead_CheckedChanged;
            tsSettingsSensorUART1ContRead.Checked += tsSettingsSensorUartContRead_CheckedChanged;
            // The UART Send and Clear buttons exist only in spSettingsUartMonitor.
            var uartManualCommandButton = new Button();
            uartManualCommandButton.Click += btnSendManualCommandUart_Click;
            Place(spSettingsUartMonitor, uartManualCommandButton, "Send");
            var uartMonitorClearButton = new Button();
            uartMonitorClearButton.Click += btnSettingsSensorUARTMonitorClear_Click;
            Place(spSettingsUartMonitor, uartMonitorClearButton, "Clear");

            // RS485 / Modbus
            cbSettingsRS485BaudRate.SelectionChanged += cbSettingsRS485Config_SelectionChanged;
            cbSettingsRS485Config.SelectionChanged += cbSettingsRS485Config_SelectionChanged;
            var rs485ConfigSaveButton = new Button();
            rs485ConfigSaveButton.Click += btnSettingsRS485ConfigSave_Click;
            Place(spSettingsRS485Config, rs485ConfigSaveButton, "Save");
            tbModbusConfig.TextChanged += tbModbusConfig_TextChanged;
            btnModbusConfigSave.Click += btnModbusConfigSave_Click;
            btnModbusConfigLoad.Click += btnModbusConfigLoad_Click;
            // The scroll viewer's size changes drive the Modbus live data layout handler.
            svModbusLiveData.SizeChanged += svModbusLiveData_SizeChanged;
            tsSettingsSensorRS485ContRead.Checked += tsSettingsSensorRS485ContRead_Changed;
            tsSettingsSensorRS485ContRead.Unchecked += tsSettingsSensorRS485ContRead_Changed;
            var clearModbusLiveDataButton = new Button();
            clearModbusLiveDataButton.Click += btnClearModbusLiveData_Click;
            Place(spModbusLiveData, clearModbusLiveDataButton, "Clear");
            // Both Modbus Clear buttons subscribe btnClearModbusResponse_Click.
            var clearModbusResponse2Button = new Button();
            clearModbusResponse2Button.Click += btnClearModbusResponse_Click;
            Place(spModbusResponse2, clearModbusResponse2Button, "Clear");
            btnModbusSingleRequest.Click += btnModbusSingleRequest_Click;
            btnSettingsSensorRS485PassThrough.Click += btnSettingsSensorRS485PassThrough_Click;
            btnSettingsSensorRS485Wipe.Click += btnSettingsSensorRS485Wipe_Click;
            var clearModbusResponseButton = new Button();
            clearModbusResponseButton.Click += btnClearModbusResponse_Click;
            Place(spModbusResponse, clearModbusResponseButton, "Clear");

            // Modules
            btnModuleHomeChangeAddress.Click += btnModuleHomeChangeAddress_Click;
            var moduleAdvancedInfoButton = new Button();
            moduleAdvancedInfoButton.Click += btnModuleAdvancedInfo_Click;
            Place(spModuleAdvanced, moduleAdvancedInfoButton, "Module info");
            // The AquaMate enable switch uses the enable handler shared by all four modules.
            tsModuleEnableAquaMate.Checked += tsModuleEnable_Changed;
            tsModuleEnableAquaMate.Unchecked += tsModuleEnable_Changed;
            var aquaMateEnableButton = new Button();
            aquaMateEnableButton.Click += btnModuleEnable_Click;
            Place(spModuleAquaMateEnable, aquaMateEnableButton, "Save");
            cbModuleAmountAquaMate.SelectionChanged += cbModuleAmount_SelectionChanged;
            var aquaMateAmountButton = new Button();
            aquaMateAmountButton.Click += btnModuleAmount_Click;
            Place(spModuleAquaMateAmount, aquaMateAmountButton, "Save");
            // Start purge and start clean call their own handlers, while both stop buttons call
            // btnStop_Click.
            var aquaMateStartPurgeButton = new Button();
            aquaMateStartPurgeButton.Click += btnModuleAquaMateStartPurge_Click;
            Place(spModuleAquaMateCommands, aquaMateStartPurgeButton, "Start purge");
            var aquaMateStopPurgeButton = new Button();
            aquaMateStopPurgeButton.Click += btnStop_Click;
            Place(spModuleAquaMateCommands, aquaMateStopPurgeButton, "Stop purge");
            var aquaMateStartCleanButton = new Button();
            aquaMateStartCleanButton.Click += btnModuleAquaMateStartClean_Click;
            Place(spModuleAquaMateCommands, aquaMateStartCleanButton, "Start clean");
            var aquaMateStopCleanButton = new Button();
            aquaMateStopCleanButton.Click += btnStop_Click;
            Place(spModuleAquaMateCommands, aquaMateStopCleanButton, "Stop clean");
            // Each valve switch subscribes one handler for both Checked and Unchecked.
            tsAquaMateValve1.Checked += tsAquaMateValve1_Checked;
            tsAquaMateValve1.Unchecked += tsAquaMateValve1_Checked;
            tsAquaMateValve2.Checked += tsAquaMateValve2_Checked;
            tsAquaMateValve2.Unchecked += tsAquaMateValve2_Checked;
            tsAquaMateValve3.Checked += tsAquaMateValve3_Checked;
            tsAquaMateValve3.Unchecked += tsAquaMateValve3_Checked;
            tsAquaMateValve4.Checked += tsAquaMateValve4_Checked;
            tsAquaMateValve4.Unchecked += tsAquaMateValve4_Checked;
            tsAquaMateValve5.Checked += tsAquaMateValve5_Checked;
            tsAquaMateValve5.Unchecked += tsAquaMateValve5_Checked;
            tsAquaMateValve6.Checked += tsAquaMateValve6_Checked;
            tsAquaMateValve6.Unchecked += tsAquaMateValve6_Checked;
            tsAquaMateValve7.Checked += tsAquaMateValve7_Checked;
            tsAquaMateValve7.Unchecked += tsAquaMateValve7_Checked;
            tsAquaMateValve8.Checked += tsAquaMateValve8_Checked;
            tsAquaMateValve8.Unchecked += tsAquaMateValve8_Checked;
            tsAquaMateValve9.Checked += tsAquaMateValve9_Checked;
            tsAquaMateValve9.Unchecked += tsAquaMateValve9_Checked;
            tsAquaMateValve10.Checked += tsAquaMateValve10_Checked;
            tsAquaMateValve10.Unchecked += tsAquaMateValve10_Checked;
            tsAquaMateValve11.Checked += tsAquaMateValve11_Checked;
            tsAquaMateValve11.Unchecked += tsAquaMateValve11_Checked;
            tsAquaMateValve12.Checked += tsAquaMateValve12_Checked;
            tsAquaMateValve12.Unchecked += tsAquaMateValve12_Checked;
            tsAquaMateValve0.Checked += tsAquaMateValve0_Checked;
            tsAquaMateValve0.Unchecked += tsAquaMateValve0_Checked;

            // MultiRelay enable and amount reuse the shared module handlers.
            tsModuleEnableMultiRelay.Checked += tsModuleEnable_Changed;
            tsModuleEnableMultiRelay.Unchecked += tsModuleEnable_Changed;
            var multiRelayEnableButton = new Button();
            multiRelayEnableButton.Click += btnModuleEnable_Click;
            Place(spModuleRelayEnable, multiRelayEnableButton, "Save");
            cbModuleAmountMultiRelay.SelectionChanged += cbModuleAmount_SelectionChanged;
            var multiRelayAmountButton = new Button();
            multiRelayAmountButton.Click += btnModuleAmount_Click;
            Place(spModuleRelayAmount, multiRelayAmountButton, "Save");
            // Relay position buttons go to first number equal to the position, with On at 1 and
            // Off at 2.
            var relayOnButton0 = new Button();
            relayOnButton0.Click += btnModuleRelaySwitchOnPos0_Click;
            Place(gModuleRelayPositions, relayOnButton0, "On", 0, 1);
            var relayOffButton0 = new Button();
            relayOffButton0.Click += btnModuleRelaySwitchOffPos0_Click;
            Place(gModuleRelayPositions, relayOffButton0, "Off", 0, 2);
            var relayOnButton1 = new Button();
            relayOnButton1.Click += btnModuleRelaySwitchOnPos1_Click;
            Place(gModuleRelayPositions, relayOnButton1, "On", 1, 1);
            var relayOffButton1 = new Button();
            relayOffButton1.Click += btnModuleRelaySwitchOffPos1_Click;
            Place(gModuleRelayPositions, relayOffButton1, "Off", 1, 2);
            var relayOnButton2 = new Button();
            relayOnButton2.Click += btnModuleRelaySwitchOnPos2_Click;
            Place(gModuleRelayPositions, relayOnButton2, "On", 2, 1);
            var relayOffButton2 = new Button();
            relayOffButton2.Click += btnModuleRelaySwitchOffPos2_Click;
            Place(gModuleRelayPositions, relayOffButton2, "Off", 2, 2);
            var relayOnButton3 = new Button();
            relayOnButton3.Click += btnModuleRelaySwitchOnPos3_Click;
            Place(gModuleRelayPositions, relayOnButton3, "On", 3, 1);
            var relayOffButton3 = new Button();
            relayOffButton3.Click += btnModuleRelaySwitchOffPos3_Click;
            Place(gModuleRelayPositions, relayOffButton3, "Off", 3, 2);
            var relayOnButton4 = new Button();
            relayOnButton4.Click += btnModuleRelaySwitchOnPos4_Click;
            Place(gModuleRelayPositions, relayOnButton4, "On", 4, 1);
            var relayOffButton4 = new Button();
            relayOffButton4.Click += btnModuleRelaySwitchOffPos4_Click;
            Place(gModuleRelayPositions, relayOffButton4, "Off", 4, 2);
            var relayOnButton5 = new Button();
            relayOnButton5.Click += btnModuleRelaySwitchOnPos5_Click;
            Place(gModuleRelayPositions, relayOnButton5, "On", 5, 1);
            var relayOffButton5 = new Button();
            relayOffButton5.Click += btnModuleRelaySwitchOffPos5_Click;
            Place(gModuleRelayPositions, relayOffButton5, "Off", 5, 2);
            var relayOnButton6 = new Button();
            relayOnButton6.Click += btnModuleRelaySwitchOnPos6_Click;
            Place(gModuleRelayPositions, relayOnButton6, "On", 6, 1);
            var relayOffButton6 = new Button();
            relayOffButton6.Click += btnModuleRelaySwitchOffPos6_Click;
            Place(gModuleRelayPositions, relayOffButton6, "Off", 6, 2);
            var relayOnButton7 = new Button();
            relayOnButton7.Click += btnModuleRelaySwitchOnPos7_Click;
            Place(gModuleRelayPositions, relayOnButton7, "On", 7, 1);
            var relayOffButton7 = new Button();
            relayOffButton7.Click += btnModuleRelaySwitchOffPos7_Click;
            Place(gModuleRelayPositions, relayOffButton7, "Off", 7, 2);
            var relayOnButton8 = new Button();
            relayOnButton8.Click += btnModuleRelaySwitchOnPos8_Click;
            Place(gModuleRelayPositions, relayOnButton8, "On", 8, 1);
            var relayOffButton8 = new Button();
            relayOffButton8.Click += btnModuleRelaySwitchOffPos8_Click;
            Place(gModuleRelayPositions, relayOffButton8, "Off", 8, 2);
            var relayOnButton9 = new Button();
            relayOnButton9.Click += btnModuleRelaySwitchOnPos9_Click;
            Place(gModuleRelayPositions, relayOnButton9, "On", 9, 1);
            var relayOffButton9 = new Button();
            relayOffButton9.Click += btnModuleRelaySwitchOffPos9_Click;
            Place(gModuleRelayPositions, relayOffButton9, "Off", 9, 2);
            var relayOnButton10 = new Button();
            relayOnButton10.Click += btnModuleRelaySwitchOnPos10_Click;
            Place(gModuleRelayPositions, relayOnButton10, "On", 10, 1);
            var relayOffButton10 = new Button();
            relayOffButton10.Click += btnModuleRelaySwitchOffPos10_Click;
            Place(gModuleRelayPositions, relayOffButton10, "Off", 10, 2);
            var relayOnButton11 = new Button();
            relayOnButton11.Click += btnModuleRelaySwitchOnPos11_Click;
            Place(gModuleRelayPositions, relayOnButton11, "On", 11, 1);
            var relayOffButton11 = new Button();
            relayOffButton11.Click += btnModuleRelaySwitchOffPos11_Click;
            Place(gModuleRelayPositions, relayOffButton11, "Off", 11, 2);
            var relayOnButton12 = new Button();
            relayOnButton12.Click += btnModuleRelaySwitchOnPos12_Click;
            Place(gModuleRelayPositions, relayOnButton12, "On", 12, 1);
            var relayOffButton12 = new Button();
            relayOffButton12.Click += btnModuleRelaySwitchOffPos12_Click;
            Place(gModuleRelayPositions, relayOffButton12, "Off", 12, 2);
            var relayOnButton13 = new Button();
            relayOnButton13.Click += btnModuleRelaySwitchOnPos13_Click;
            Place(gModuleRelayPositions, relayOnButton13, "On", 13, 1);
            var relayOffButton13 = new Button();
            relayOffButton13.Click += btnModuleRelaySwitchOffPos13_Click;
            Place(gModuleRelayPositions, relayOffButton13, "Off", 13, 2);
            var relayOnButton14 = new Button();
            relayOnButton14.Click += btnModuleRelaySwitchOnPos14_Click;
            Place(gModuleRelayPositions, relayOnButton14, "On", 14, 1);
            var relayOffButton14 = new Button();
            relayOffButton14.Click += btnModuleRelaySwitchOffPos14_Click;
            Place(gModuleRelayPositions, relayOffButton14, "Off", 14, 2);
            var relayOnButton15 = new Button();
            relayOnButton15.Click += btnModuleRelaySwitchOnPos15_Click;
            Place(gModuleRelayPositions, relayOnButton15, "On", 15, 1);
            var relayOffButton15 = new Button();
            relayOffButton15.Click += btnModuleRelaySwitchOffPos15_Click;
            Place(gModuleRelayPositions, relayOffButton15, "Off", 15, 2);

            // AutoSampler enable and amount reuse the shared module handlers.
            tsModuleEnableAutoSampler.Checked += tsModuleEnable_Changed;
            tsModuleEnableAutoSampler.Unchecked += tsModuleEnable_Changed;
            var autoSamplerEnableButton = new Button();
            autoSamplerEnableButton.Click += btnModuleEnable_Click;
            Place(spModuleAutoSamplerEnable, autoSamplerEnableButton, "Save");
            cbModuleAmountAutoSampler.SelectionChanged += cbModuleAmount_SelectionChanged;
            var autoSamplerAmountButton = new Button();
            autoSamplerAmountButton.Click += btnModuleAmount_Click;
            Place(spModuleAutoSamplerAmount, autoSamplerAmountButton, "Save");
            // The request address list calls the handler shared by three TreeFlux lists.
            cbTreeFluxDataRequestAddress.SelectionChanged += treeFluxAdresses_SelectionChanged;
            btnModuleTreeFluxRequestData.Click += btnModuleTreeFluxRequestData_Click;
            tsModuleTreeFluxLiveReading.Unchecked += tsModuleTreeFluxLiveReading_Changed;
            tsModuleTreeFluxLiveReading.Checked += tsModuleTreeFluxLiveReading_Changed;
            tbTreeFluxAdvancedSpeedChamberPump.PreviewTextInput += NumberValidationTextBox;
            tbTreeFluxAdvancedSpeedSamplePump.PreviewTextInput += NumberValidationTextBox;
            // The pump speed buttons are placed at first numbers 0, 1 and 2, all with second
            // number 3.
            var setChamberPumpSpeedButton = new Button();
            setChamberPumpSpeedButton.Click += btnModuleTreeFluxSetChamberPumpSpeed_Click;
            Place(gTreeFluxPumpSpeed, setChamberPumpSpeedButton, "Set", 0, 3);
            var setSamplePumpSpeedButton = new Button();
            setSamplePumpSpeedButton.Click += btnModuleTreeFluxSetSamplePumpSpeed_Click;
            Place(gTreeFluxPumpSpeed, setSamplePumpSpeedButton, "Set", 1, 3);
            var getPumpSpeedButton = new Button();
            getPumpSpeedButton.Click += btnModuleTreeFluxGetPumpSpeed_Click;
            Place(gTreeFluxPumpSpeed, getPumpSpeedButton, "Read", 2, 3);
            cbModuleTreeFluxCalibrationVariable.SelectionChanged += treeFluxAdresses_SelectionChanged;
            // This box uses the float filter instead of the number filter.
            tbModuleTreeFluxCalibrationValue.PreviewTextInput += FloatNumberValidationTextBox;
            var treeFluxCalibrationSaveButton = new Button();
            treeFluxCalibrationSaveButton.Click += btnModuleCalibrationTreeFluxSave_Click;
            Place(spModuleTreeFluxCalibration, treeFluxCalibrationSaveButton, "Save");
            var treeFluxCalibrationApplyButton = new Button();
            treeFluxCalibrationApplyButton.Click += btnModuleCalibrationTreeFluxApply_Click;
            Place(spModuleTreeFluxCalibration, treeFluxCalibrationApplyButton, "Apply");
            // TreeFlux positions 0 to 7 go to first numbers 0 to 7.
            var treeFluxOnButton0 = new Button();
            treeFluxOnButton0.Click += btnModuleTreeFluxSwitchOnPos0_Click;
            Place(gModuleTreeFluxPositions, treeFluxOnButton0, "On", 0, 1);
            var treeFluxOffButton0 = new Button();
            treeFluxOffButton0.Click += btnModuleTreeFluxSwitchOffPos0_Click;
            Place(gModuleTreeFluxPositions, treeFluxOffButton0, "Off", 0, 2);
            var treeFluxOnButton1 = new Button();
            treeFluxOnButton1.Click += btnModuleTreeFluxSwitchOnPos1_Click;
            Place(gModuleTreeFluxPositions, treeFluxOnButton1, "On", 1, 1);
            var treeFluxOffButton1 = new Button();
            treeFluxOffButton1.Click += btnModuleTreeFluxSwitchOffPos1_Click;
            Place(gModuleTreeFluxPositions, treeFluxOffButton1, "Off", 1, 2);
            var treeFluxOnButton2 = new Button();
            treeFluxOnButton2.Click += btnModuleTreeFluxSwitchOnPos2_Click;
            Place(gModuleTreeFluxPositions, treeFluxOnButton2, "On", 2, 1);
            var treeFluxOffButton2 = new Button();
            treeFluxOffButton2.Click += btnModuleTreeFluxSwitchOffPos2_Click;
            Place(gModuleTreeFluxPositions, treeFluxOffButton2, "Off", 2, 2);
            var treeFluxOnButton3 = new Button();
            treeFluxOnButton3.Click += btnModuleTreeFluxSwitchOnPos3_Click;
            Place(gModuleTreeFluxPositions, treeFluxOnButton3, "On", 3, 1);
            var treeFluxOffButton3 = new Button();
            treeFluxOffButton3.Click += btnModuleTreeFluxSwitchOffPos3_Click;
            Place(gModuleTreeFluxPositions, treeFluxOffButton3, "Off", 3, 2);
            var treeFluxOnButton4 = new Button();
            treeFluxOnButton4.Click += btnModuleTreeFluxSwitchOnPos4_Click;
            Place(gModuleTreeFluxPositions, treeFluxOnButton4, "On", 4, 1);
            var treeFluxOffButton4 = new Button();
            treeFluxOffButton4.Click += btnModuleTreeFluxSwitchOffPos4_Click;
            Place(gModuleTreeFluxPositions, treeFluxOffButton4, "Off", 4, 2);
            var treeFluxOnButton5 = new Button();
            treeFluxOnButton5.Click += btnModuleTreeFluxSwitchOnPos5_Click;
            Place(gModuleTreeFluxPositions, treeFluxOnButton5, "On", 5, 1);
            var treeFluxOffButton5 = new Button();
            treeFluxOffButton5.Click += btnModuleTreeFluxSwitchOffPos5_Click;
            Place(gModuleTreeFluxPositions, treeFluxOffButton5, "Off", 5, 2);
            var treeFluxOnButton6 = new Button();
            treeFluxOnButton6.Click += btnModuleTreeFluxSwitchOnPos6_Click;
            Place(gModuleTreeFluxPositions, treeFluxOnButton6, "On", 6, 1);
            var treeFluxOffButton6 = new Button();
            treeFluxOffButton6.Click += btnModuleTreeFluxSwitchOffPos6_Click;
            Place(gModuleTreeFluxPositions, treeFluxOffButton6, "Off", 6, 2);
            var treeFluxOnButton7 = new Button();
            treeFluxOnButton7.Click += btnModuleTreeFluxSwitchOnPos7_Click;
            Place(gModuleTreeFluxPositions, treeFluxOnButton7, "On", 7, 1);
            var treeFluxOffButton7 = new Button();
            treeFluxOffButton7.Click += btnModuleTreeFluxSwitchOffPos7_Click;
            Place(gModuleTreeFluxPositions, treeFluxOffButton7, "Off", 7, 2);
            cbTreeFluxManualAddress.SelectionChanged += treeFluxAdresses_SelectionChanged;
            // Position 10 goes to first number 8 and position 11 to 9.
            var treeFluxOnButton10 = new Button();
            treeFluxOnButton10.Click += btnModuleTreeFluxSwitchOnPos10_Click;
            Place(gModuleTreeFluxPositions, treeFluxOnButton10, "On", 8, 1);
            var treeFluxOffButton10 = new Button();
            treeFluxOffButton10.Click += btnModuleTreeFluxSwitchOffPos10_Click;
            Place(gModuleTreeFluxPositions, treeFluxOffButton10, "Off", 8, 2);
            var treeFluxOnButton11 = new Button();
            treeFluxOnButton11.Click += btnModuleTreeFluxSwitchOnPos11_Click;
            Place(gModuleTreeFluxPositions, treeFluxOnButton11, "On", 9, 1);
            var treeFluxOffButton11 = new Button();
            treeFluxOffButton11.Click += btnModuleTreeFluxSwitchOffPos11_Click;
            Place(gModuleTreeFluxPositions, treeFluxOffButton11, "Off", 9, 2);
            // Position 13 goes to first number 11 and its inverted pair to 12.
            var treeFluxOnButton13 = new Button();
            treeFluxOnButton13.Click += btnModuleTreeFluxSwitchOnPos13_Click;
            Place(gModuleTreeFluxPositions, treeFluxOnButton13, "On", 11, 1);
            var treeFluxOffButton13 = new Button();
            treeFluxOffButton13.Click += btnModuleTreeFluxSwitchOffPos13_Click;
            Place(gModuleTreeFluxPositions, treeFluxOffButton13, "Off", 11, 2);
            var treeFluxOnButton13Inv = new Button();
            treeFluxOnButton13Inv.Click += btnModuleTreeFluxSwitchOnPos13Inv_Click;
            Place(gModuleTreeFluxPositions, treeFluxOnButton13Inv, "On", 12, 1);
            var treeFluxOffButton13Inv = new Button();
            treeFluxOffButton13Inv.Click += btnModuleTreeFluxSwitchOffPos13Inv_Click;
            Place(gModuleTreeFluxPositions, treeFluxOffButton13Inv, "Off", 12, 2);
            // Position 12 is placed at first number 10, between 11 and 13.
            var treeFluxOnButton12 = new Button();
            treeFluxOnButton12.Click += btnModuleTreeFluxSwitchOnPos12_Click;
            Place(gModuleTreeFluxPositions, treeFluxOnButton12, "On", 10, 1);
            var treeFluxOffButton12 = new Button();
            treeFluxOffButton12.Click += btnModuleTreeFluxSwitchOffPos12_Click;
            Place(gModuleTreeFluxPositions, treeFluxOffButton12, "Off", 10, 2);

            // MultiPlexer enable and amount reuse the shared module handlers.
            tsModuleEnableMultiPlexer.Checked += tsModuleEnable_Changed;
            tsModuleEnableMultiPlexer.Unchecked += tsModuleEnable_Changed;
            var multiPlexerEnableButton = new Button();
            multiPlexerEnableButton.Click += btnModuleEnable_Click;
            Place(spModuleMultiPlexerEnable, multiPlexerEnableButton, "Save");
            cbModuleAmountMultiPlexer.SelectionChanged += cbModuleAmount_SelectionChanged;
            var multiPlexerAmountButton = new Button();
            multiPlexerAmountButton.Click += btnModuleAmount_Click;
            Place(spModuleMultiPlexerAmount, multiPlexerAmountButton, "Save");
            // Multiplexer position buttons use second numbers 1 and 2 for On and Off, and 4 and 5
            // for their inverted forms.
            var multiPlexerOnButton1 = new Button();
            multiPlexerOnButton1.Click += btnModuleMultiPlexerSwitchOnPos1_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOnButton1, "On", 0, 1);
            var multiPlexerOffButton1 = new Button();
            multiPlexerOffButton1.Click += btnModuleMultiPlexerSwitchOffPos1_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOffButton1, "Off", 0, 2);
            var multiPlexerOnButton1Inv = new Button();
            multiPlexerOnButton1Inv.Click += btnModuleMultiPlexerSwitchOnPos1_Inv_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOnButton1Inv, "On inverted", 0, 4);
            var multiPlexerOffButton1Inv = new Button();
            multiPlexerOffButton1Inv.Click += btnModuleMultiPlexerSwitchOffPos1_Inv_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOffButton1Inv, "Off inverted", 0, 5);
            var multiPlexerOnButton2 = new Button();
            multiPlexerOnButton2.Click += btnModuleMultiPlexerSwitchOnPos2_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOnButton2, "On", 1, 1);
            var multiPlexerOffButton2 = new Button();
            multiPlexerOffButton2.Click += btnModuleMultiPlexerSwitchOffPos2_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOffButton2, "Off", 1, 2);
            var multiPlexerOnButton2Inv = new Button();
            multiPlexerOnButton2Inv.Click += btnModuleMultiPlexerSwitchOnPos2_Inv_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOnButton2Inv, "On inverted", 1, 4);
            var multiPlexerOffButton2Inv = new Button();
            multiPlexerOffButton2Inv.Click += btnModuleMultiPlexerSwitchOffPos2_Inv_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOffButton2Inv, "Off inverted", 1, 5);
            var multiPlexerOnButton3 = new Button();
            multiPlexerOnButton3.Click += btnModuleMultiPlexerSwitchOnPos3_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOnButton3, "On", 2, 1);
            var multiPlexerOffButton3 = new Button();
            multiPlexerOffButton3.Click += btnModuleMultiPlexerSwitchOffPos3_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOffButton3, "Off", 2, 2);
            var multiPlexerOnButton3Inv = new Button();
            multiPlexerOnButton3Inv.Click += btnModuleMultiPlexerSwitchOnPos3_Inv_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOnButton3Inv, "On inverted", 2, 4);
            var multiPlexerOffButton3Inv = new Button();
            multiPlexerOffButton3Inv.Click += btnModuleMultiPlexerSwitchOffPos3_Inv_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOffButton3Inv, "Off inverted", 2, 5);
            var multiPlexerOnButton4 = new Button();
            multiPlexerOnButton4.Click += btnModuleMultiPlexerSwitchOnPos4_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOnButton4, "On", 3, 1);
            var multiPlexerOffButton4 = new Button();
            multiPlexerOffButton4.Click += btnModuleMultiPlexerSwitchOffPos4_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOffButton4, "Off", 3, 2);
            var multiPlexerOnButton4Inv = new Button();
            multiPlexerOnButton4Inv.Click += btnModuleMultiPlexerSwitchOnPos4_Inv_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOnButton4Inv, "On inverted", 3, 4);
            var multiPlexerOffButton4Inv = new Button();
            multiPlexerOffButton4Inv.Click += btnModuleMultiPlexerSwitchOffPos4_Inv_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOffButton4Inv, "Off inverted", 3, 5);
            var multiPlexerOnButton5 = new Button();
            multiPlexerOnButton5.Click += btnModuleMultiPlexerSwitchOnPos5_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOnButton5, "On", 4, 1);
            var multiPlexerOffButton5 = new Button();
            multiPlexerOffButton5.Click += btnModuleMultiPlexerSwitchOffPos5_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOffButton5, "Off", 4, 2);
            var multiPlexerOnButton5Inv = new Button();
            multiPlexerOnButton5Inv.Click += btnModuleMultiPlexerSwitchOnPos5_Inv_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOnButton5Inv, "On inverted", 4, 4);
            var multiPlexerOffButton5Inv = new Button();
            multiPlexerOffButton5Inv.Click += btnModuleMultiPlexerSwitchOffPos5_Inv_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOffButton5Inv, "Off inverted", 4, 5);
            var multiPlexerOnButton6 = new Button();
            multiPlexerOnButton6.Click += btnModuleMultiPlexerSwitchOnPos6_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOnButton6, "On", 5, 1);
            var multiPlexerOffButton6 = new Button();
            multiPlexerOffButton6.Click += btnModuleMultiPlexerSwitchOffPos6_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOffButton6, "Off", 5, 2);
            var multiPlexerOnButton6Inv = new Button();
            multiPlexerOnButton6Inv.Click += btnModuleMultiPlexerSwitchOnPos6_Inv_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOnButton6Inv, "On inverted", 5, 4);
            var multiPlexerOffButton6Inv = new Button();
            multiPlexerOffButton6Inv.Click += btnModuleMultiPlexerSwitchOffPos6_Inv_Click;
            Place(gModuleMultiPlexerPositions, multiPlexerOffButton6Inv, "Off inverted", 5, 5);

            // Outputs
            btnSettingsOutputSwitch1.Click += btnSettingsOutputSwitch1_Click;
            btnSettingsOutputSwitch1Off.Click += btnSettingsOutputSwitch1Off_Click;
            btnSettingsOutputSwitch2.Click += btnSettingsOutputSwitch2_Click;
            btnSettingsOutputSwitch2Off.Click += btnSettingsOutputSwitch2Off_Click;
            btnSettingsOutputSwitch3.Click += btnSettingsOutputSwitch3_Click;
            btnSettingsOutputSwitch3Off.Click += btnSettingsOutputSwitch3Off_Click;
            btnSettingsOutputSwitch4.Click += btnSettingsOutputSwitch4_Click;
            btnSettingsOutputSwitch4Off.Click += btnSettingsOutputSwitch4Off_Click;
            // The four PWM boxes share one handler.
            cbSettingsOutputConifgPWM1.SelectionChanged += cbSettingsOutputConifgPWM_SelectionChanged;
            cbSettingsOutputConifgPWM2.SelectionChanged += cbSettingsOutputConifgPWM_SelectionChanged;
            cbSettingsOutputConifgPWM3.SelectionChanged += cbSettingsOutputConifgPWM_SelectionChanged;
            cbSettingsOutputConifgPWM4.SelectionChanged += cbSettingsOutputConifgPWM_SelectionChanged;
            btnSettingsOutputConifgPWMSave.Click += btnSettingsOutputConifgPWMSave_Click;

            // Logged data
            lbDataStorage.SelectionChanged += lbDataStorage_SelectionChanged;
            btnDownload.Click += btnDownload_Click;
            btnSdInfo.Click += btnSdInfo_Click;
            btnDelete.Click += btnDelete_Click;
            btnDeleteLogFiles.Click += btnDeleteLogFiles_Click;
            btnUpload.Click += btnUpload_Click;
            btnFormatSD.Click += btnFormatSD_Click;

            // Telemetry
            btnSettingsTelemetryCheck.Click += btnSettingsTelemetryCheck_Click;
            btnSettingsTelemetrySendMessage.Click += btnSettingsTelemetrySendMessage_Click;
            // All eleven cellular config boxes subscribe cbCellulaConfig_Changed for both events.
            cbCellularConfig_0.Checked += cbCellulaConfig_Changed;
            cbCellularConfig_0.Unchecked += cbCellulaConfig_Changed;
            cbCellularConfig_1.Checked += cbCellulaConfig_Changed;
            cbCellularConfig_1.Unchecked += cbCellulaConfig_Changed;
            cbCellularConfig_2.Checked += cbCellulaConfig_Changed;
            cbCellularConfig_2.Unchecked += cbCellulaConfig_Changed;
            cbCellularConfig_3.Checked += cbCellulaConfig_Changed;
            cbCellularConfig_3.Unchecked += cbCellulaConfig_Changed;
            cbCellularConfig_4.Checked += cbCellulaConfig_Changed;
            cbCellularConfig_4.Unchecked += cbCellulaConfig_Changed;
            cbCellularConfig_5.Checked += cbCellulaConfig_Changed;
            cbCellularConfig_5.Unchecked += cbCellulaConfig_Changed;
            cbCellularConfig_6.Checked += cbCellulaConfig_Changed;
            cbCellularConfig_6.Unchecked += cbCellulaConfig_Changed;
            cbCellularConfig_7.Checked += cbCellulaConfig_Changed;
            cbCellularConfig_7.Unchecked += cbCellulaConfig_Changed;
            cbCellularConfig_8.Checked += cbCellulaConfig_Changed;
            cbCellularConfig_8.Unchecked += cbCellulaConfig_Changed;
            cbCellularConfig_9.Checked += cbCellulaConfig_Changed;
            cbCellularConfig_9.Unchecked += cbCellulaConfig_Changed;
            cbCellularConfig_10.Checked += cbCellulaConfig_Changed;
            cbCellularConfig_10.Unchecked += cbCellulaConfig_Changed;
            btnCellularConfigSave.Click += btnCellularConfigSave_Click;
            cbTelemtryProvider.SelectionChanged += cbTelemtryProvider_SelectionChanged;
            // Five telemetry config boxes share one TextChanged handler.
            tbTelemetryAPN.TextChanged += tbTelemetryConfig_TextChanged;
            tbTelemetryTokenID.TextChanged += tbTelemetryConfig_TextChanged;
            btnSettingsTelemetryLoadConf.Click += btnSettingsTelemetryLoadConf_Click;
            btnSettingsTelemetrySend.Click += btnSettingsTelemetrySend_Click;
            tbTelemetryUser.TextChanged += tbTelemetryConfig_TextChanged;
            tbTelemetryPasswort.TextChanged += tbTelemetryConfig_TextChanged;
            tbTelemetryServer.TextChanged += tbTelemetryConfig_TextChanged;
            btnTelemtryRequestState.Click += btnTelemtryRequestState_Click;
            btnTelemtryLiveData.Click += btnTelemtryLiveData_Click;
            // btnRemoteUpdate calls btnRemoteTrigger_Click.
            btnRemoteUpdate.Click += btnRemoteTrigger_Click;
            btnCellularSearchNetwork.Click += btnCellularSearchNetwork_Click;
            // The cellular debug switch has one handler for both states.
            tsDebugCellular.Checked += tsDebugCellular_CheckedChanged;
            tsDebugCellular.Unchecked += tsDebugCellular_CheckedChanged;
            btnSerialMonitorCellularCopy.Click += btnSerialMonitorCellularCopy_Click;
            btnSerialMonitorCellularClear.Click += btnSerialMonitorCellularClear_Click;
            btnCellularPowerUp.Click += btnCellularPowerUp_Click;
            btnCellularPowerDown.Click += btnCellularPowerDown_Click;
            btnCellularSoftRestart.Click += btnCellularSoftRestart_Click;
            btnCellularCheckResponse.Click += btnCellularCheckResponse_Click;
            btnCellularCheckConnection.Click += btnCellularCheckConnection_Click;
            btnCellularCheckSignal.Click += btnCellularCheckSignal_Click;
            btnCellularSetFlightMode.Click += btnCellularSetFlightMode_Click;
            btnCellularSetFullFunctionallity.Click += btnCellularSetFullFunctionallity_Click;
            // The MNO profile box uses the number filter.
            tbMnoProfile.PreviewTextInput += NumberValidationTextBox;
            btnSetMnoProfile.Click += btnSetMnoProfile_Click;
            btnCellularApplyAPN.Click += btnCellularApplyAPN_Click;
            btnDeregisterProvider.Click += btnDeregisterProvider_Click;
            btnCheckConnectedProvider.Click += btnCheckConnectedProvider_Click;
            btnCellularSearchProvider.Click += btnCellularSearchProvider_Click;
            tbCellularProviderID.PreviewTextInput += NumberValidationTextBox;
            btnCellularChooseProvider.Click += btnCellularChooseProvider_Click;
            btnCellularChooseProviderAutomaitc.Click += btnCellularChooseProviderAutomaitc_Click;
            // The command box is read on KeyDown.
            tbSerialCellularCommand.KeyDown += tbSerialCellularCommand_KeyDown;
            btnSerialCellularSend.Click += btnSerialCellularSend_Click;
            tsCellularCustomMode.Checked += tsCellularCustomMode_CheckedChanged;
            tsCellularCustomMode.Unchecked += tsCellularCustomMode_CheckedChanged;

            // Advanced settings and device information
            var uploaderButton = new Button();
            uploaderButton.Click += miUploader_Click;
            Place(spDeviceInformationUpdate, uploaderButton, "Uploader");
            // All six system config boxes share one handler.
            cbSystemConfig_0.Checked += cbSystemConfig_Changed;
            cbSystemConfig_0.Unchecked += cbSystemConfig_Changed;
            cbSystemConfig_1.Checked += cbSystemConfig_Changed;
            cbSystemConfig_1.Unchecked += cbSystemConfig_Changed;
            cbSystemConfig_2.Checked += cbSystemConfig_Changed;
            cbSystemConfig_2.Unchecked += cbSystemConfig_Changed;
            cbSystemConfig_3.Checked += cbSystemConfig_Changed;
            cbSystemConfig_3.Unchecked += cbSystemConfig_Changed;
            cbSystemConfig_4.Checked += cbSystemConfig_Changed;
            cbSystemConfig_4.Unchecked += cbSystemConfig_Changed;
            cbSystemConfig_5.Checked += cbSystemConfig_Changed;
            cbSystemConfig_5.Unchecked += cbSystemConfig_Changed;
            btnSystemConfigSave.Click += btnSystemConfigSave_Click;
            // All five power-down boxes share one handler.
            cbDisablePowerDown_1.Checked += cbDisablePowerDown_Changed;
            cbDisablePowerDown_1.Unchecked += cbDisablePowerDown_Changed;
            cbDisablePowerDown_2.Checked += cbDisablePowerDown_Changed;
            cbDisablePowerDown_2.Unchecked += cbDisablePowerDown_Changed;
            cbDisablePowerDown_4.Checked += cbDisablePowerDown_Changed;
            cbDisablePowerDown_4.Unchecked += cbDisablePowerDown_Changed;
            cbDisablePowerDown_0.Checked += cbDisablePowerDown_Changed;
            cbDisablePowerDown_0.Unchecked += cbDisablePowerDown_Changed;
            cbDisablePowerDown_3.Checked += cbDisablePowerDown_Changed;
            cbDisablePowerDown_3.Unchecked += cbDisablePowerDown_Changed;
            btnDisablePowerDownSave.Click += btnDisablePowerDownSave_Click;
            // Telemetry update frequency is wired in the box, filter and button pattern.
            tbBasicTelemetryUpdateFrequency.TextChanged += tbBasicTelemetryUpdateFrequency_TextChanged;
            tbBasicTelemetryUpdateFrequency.PreviewTextInput += NumberValidationTextBox;
            btnSettingsBasicTelemetryUpdateFrequency.Click += btnSettingsBasicTelemetryUpdateFrequency_Click;
            btnSettingsImport.Click += btnSettingsImport_Click;
            btnSettingsExport.Click += btnSettingsExport_Click;
            btnSettingsReset.Click += btnSettingsReset_Click;
            tbLowVoltage.TextChanged += tbLowVoltage_TextChanged;
            tbLowVoltage.PreviewTextInput += NumberValidationTextBox;
            btnLowVoltageSave.Click += btnLowVoltageSave_Click;
            // The advanced options switch has one handler for both states.
            tsAdvancedOptions.Unchecked += tsAdvanced_Checked_Changed;
            tsAdvancedOptions.Checked += tsAdvanced_Checked_Changed;
            tsAdvancedPlotter.Unchecked += tsAdvancedPlotter_Checked_Changed;
            tsAdvancedPlotter.Checked += tsAdvancedPlotter_Checked_Changed;
            // The Load settings button exists only in spSettingsAdvancedFile and calls
            // btnSettingsBasicLoad_Click.
            var basicLoadButton = new Button();
            basicLoadButton.Click += btnSettingsBasicLoad_Click;
            Place(spSettingsAdvancedFile, basicLoadButton, "Load settings");

            // Footer and serial monitor
            eSerialMonitor.MouseEnter += eSerialMonitor_MouseEnter;
            eSerialMonitor.MouseLeave += eSerialMonitor_MouseLeave;
            // Thumb drags drive the serial monitor resize.
            thumbSerialMonitorResize.DragDelta += thumbSerialMonitorResize_DragDelta;
            ugLiveData.SizeChanged += ugLiveData_SizeChanged;
            var serialMonitorCopyButton = new Button();
            serialMonitorCopyButton.Click += btnSerialMonitorCopy_Click;
            Place(spSerialMonitorButtons, serialMonitorCopyButton, "Copy");
            // The local variable is the same object as btnSerialMonitorClear.
            var serialMonitorClearButton = btnSerialMonitorClear;
            serialMonitorClearButton.Click += btnSerialMonitorClear_Click;
            tsDebugModule.Checked += tsDebugModule_CheckedChanged;
            tsDebugModule.Unchecked += tsDebugModule_CheckedChanged;
            // The module monitor Copy and Clear buttons exist only in spModuleMonitorButtons.
            var moduleMonitorCopyButton = new Button();
            moduleMonitorCopyButton.Click += btnModuleMonitorCopy_Click;
            Place(spModuleMonitorButtons, moduleMonitorCopyButton, "Copy");
            var moduleMonitorClearButton = new Button();
            moduleMonitorClearButton.Click += btnModuleMonitorClear_Click;
            Place(spModuleMonitorButtons, moduleMonitorClearButton, "Clear");

            // Admin
            tbAdminEepromAddress.PreviewTextInput += NumberValidationTextBox;
            tbAdminEepromValue.PreviewTextInput += NumberValidationTextBox;
            btnAdminEepromSave.Click += btnAdminEepromSave_Click;
            btnAdminEepromLoad.Click += btnAdminEepromLoad_Click;
            // The DOP save reads the year, month and day boxes through its handler.
            btnSaveDOP.Click += btnSaveDOP_Click;
        }
    }
}
