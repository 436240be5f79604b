using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ToggleSwitch;

namespace SmartConfig_WPF
{
    public partial class MainWindow : Window
    {
        #region LAYOUT ELEMENTS WITHOUT NAME IN MARKUP

        /// <summary>
        /// Each field is built by its initializer, so it holds its element before
        /// ConnectLayoutEvents subscribes through it.
        /// </summary>
        internal MenuItem miMainMenu = new();
        internal MenuItem miHome = new();
        internal MenuItem miStorage = new();
        internal MenuItem miDeploy = new();
        internal MenuItem miSettings = new();
        internal MenuItem miUploader = new();
        internal Button btnSubMenuStart = new();
        internal Button btnSubMenuStop = new();
        internal Button btnSubMenuDeployment = new();
        internal Button btnSubMenuSettings = new();
        internal Button btnSubMenuLoggedData = new();
        internal Button btnSubMenuUploader = new();
        internal Button btnSubMenuBasicSettings = new();
        internal Button btnSubMenuSensorSettings = new();
        internal Button btnSubMenuOutputSettings = new();
        internal Button btnSubMenuModuleSettings = new();
        internal Button btnSubMenuTelemtrySettings = new();
        internal Button btnSubMenuAdvancedSettings = new();
        internal Expander eSubMenu = new();
        internal TabControl tcSubMenu = new();
        internal TabItem tiMenuHome = new();
        internal TabItem tiMenuDeploy = new();
        internal TabItem tiMenuSettings = new();
        internal TabItem tiMenuDevice = new();
        internal Label lblSubMenuFirmware = new();
        internal Label lblSubMenuSerialNumber = new();
        internal Button btnSettingsSensorAnalog1Save = new();
        internal Button btnSettingsSensorAnalog1Load = new();
        internal Button btnSettingsSensorAnalog2Save = new();
        internal Button btnSettingsSensorAnalog2Load = new();
        internal Button btnSettingsUart1BaudRateSave = new();
        internal Button btnSettingsUart1BaudRateLoad = new();
        internal ProgressBar pbSettingsUart1BaudRate = new();
        internal Button btnSettingsUart2BaudRateSave = new();
        internal Button btnSettingsUart2BaudRateLoad = new();
        internal ProgressBar pbSettingsUart2BaudRate = new();

        #endregion

        #region LAYOUT EVENTS

        /// <summary>
        /// Subscribes every handler with +=, so it must run exactly once, after all elements exist.
        /// A second call would attach each handler again, and every click or change would then run
        /// its handler twice. No control event here gets more than one handler, so the order of the
        /// calls below does not change behaviour.
        /// </summary>
        public void ConnectLayoutEvents()
        {
            ConnectWindowAndHeaderEvents();
            ConnectHomeAndDataEvents();
            ConnectBasicSettingsEvents();
            ConnectSensorEvents();
            ConnectAnalogEvents();
            ConnectUartAndRS485Events();
            ConnectOutputAndTelemetryEvents();
            ConnectAdvancedEvents();
            ConnectFooterAndCellularEvents();
        }

        /// <summary>
        /// Both Checked and Unchecked go to the same handler, so the handler has to read the
        /// toggle's current state instead of assuming which way it flipped.
        /// </summary>
        private static void HookToggle(ToggleSwitchBase toggle, RoutedEventHandler handler)
        {
            toggle.Checked += handler;
            toggle.Unchecked += handler;
        }

        /// <summary>
        /// Takes ToggleButton so that CheckBox, which derives from it, fits. As with HookToggle,
        /// one handler serves both states and must read IsChecked itself.
        /// </summary>
        private static void HookCheckBox(ToggleButton checkBox, RoutedEventHandler handler)
        {
            checkBox.Checked += handler;
            checkBox.Unchecked += handler;
        }

        /// <summary>
        /// PreviewTextInput filters typed characters before they reach the text. Text set from
        /// code, and pasted text, does not pass through that filter. The TextChanged handler can
        /// therefore still see text that is not a number, or an empty string.
        /// </summary>
        private void HookNumberBox(TextBox textBox, TextChangedEventHandler textChanged)
        {
            textBox.PreviewTextInput += NumberValidationTextBox;
            textBox.TextChanged += textChanged;
        }

        /// <summary>
        /// Same input filter as HookNumberBox, but the handler runs on key presses instead of on
        /// every text change. Text that changes without a key press does not reach it.
        /// </summary>
        private void HookNumberKeyBox(TextBox textBox, KeyEventHandler keyDown)
        {
            textBox.PreviewTextInput += NumberValidationTextBox;
            textBox.KeyDown += keyDown;
        }

        private void ConnectWindowAndHeaderEvents()
        {
            MouseLeftButtonDown += Window_MouseLeftButtonDown;
            MouseRightButtonDown += Window_MouseRightButtonDown;
            SizeChanged += Window_SizeChanged;

            // Several menu items reuse handlers that the home and sub-menu buttons also use. Those
            // shared handlers receive a MenuItem or a Button as sender, so they must not assume a
            // single sender type.
            miMainMenu.MouseEnter += MenuItem_MouseEnter;
            miHome.Click += miHome_Click;
            miHome.MouseEnter += miHome_MouseEnter;
            miStorage.Click += btnLoggedData_Click;
            // miStorage, miUploader and miTheme all use the same MouseEnter handler.
            miStorage.MouseEnter += miBlank_MouseEnter;
            miDeploy.Click += btnDeployment_Click;
            miDeploy.MouseEnter += miDeploy_MouseEnter;
            miSettings.Click += btnSettings_Click;
            miSettings.MouseEnter += miSettings_MouseEnter;
            miUploader.Click += miUploader_Click;
            miUploader.MouseEnter += miBlank_MouseEnter;
            miTheme.MouseEnter += miBlank_MouseEnter;
            miThmeDark.Click += miThmeDark_Click;
            miThmebright.Click += miThmebright_Click;
            btnAdmin.MouseDoubleClick += btnAdmin_MouseDoubleClick;

            eSubMenu.Expanded += eSubMenu_Expanded;
            eSubMenu.Collapsed += eSubMenu_Collapsed;
            eSubMenu.MouseLeave += eSubMenu_MouseLeave;
            eSubMenu.MouseEnter += eSubMenu_MouseEnter;

            cbSubMenuComport.MouseEnter += cbComport_MouseEnter;
            btnsubMenuConnect.Click += btnConnect_Click;
            btnSubMenuStart.Click += btnStart_Click;
            btnSubMenuStop.Click += btnStop_Click;
            btnSelectDevice.Click += btnSelectDevice_Click;
            btnTelemtryConnect.Click += btnTelemtryConnect_Click;
            btnTelemtryRequestState.Click += btnTelemtryRequestState_Click;
            btnTelemtryLiveData.Click += btnTelemtryLiveData_Click;
            // The sub-menu buttons call the same handlers as the home-page buttons and menu items.
            // A change to one of those handlers affects every path that reaches it.
            btnSubMenuDeployment.Click += btnDeployment_Click;
            btnSubMenuSettings.Click += btnSettings_Click;
            btnSubMenuLoggedData.Click += btnLoggedData_Click;
            btnSubMenuUploader.Click += miUploader_Click;
            btnSubMenuBasicSettings.Click += btnBasicSettings_Click;
            btnSubMenuSensorSettings.Click += btnSensorSettings_Click;
            btnSubMenuOutputSettings.Click += btnOutputSettings_Click;
            btnSubMenuModuleSettings.Click += btnModuleSettings_Click;
            btnSubMenuTelemtrySettings.Click += btnTelemtrySettings_Click;
            btnSubMenuAdvancedSettings.Click += btnAdvancedSettings_Click;
        }

        private void ConnectHomeAndDataEvents()
        {
            btnDeployment.Click += btnDeployment_Click;
            btnSettings.Click += btnSettings_Click;
            btnLoggedData.Click += btnLoggedData_Click;
            btnUploader.Click += miUploader_Click;
            btnStop.Click += btnStop_Click;
            btnStart.Click += btnStart_Click;

            lbDataStorage.SelectionChanged += lbDataStorage_SelectionChanged;
            btnDelete.Click += btnDelete_Click;
            btnDownload.Click += btnDownload_Click;
            btnUpload.Click += btnUpload_Click;
            btnSdInfo.Click += btnSdInfo_Click;

            btnBasicSettings.Click += btnBasicSettings_Click;
            btnSensorSettings.Click += btnSensorSettings_Click;
            btnOutputSettings.Click += btnOutputSettings_Click;
            btnModuleSettings.Click += btnModuleSettings_Click;
            btnTelemtrySettings.Click += btnTelemtrySettings_Click;
            btnAdvancedSettings.Click += btnAdvancedSettings_Click;
        }

        private void ConnectBasicSettingsEvents()
        {
            btnSettingsBasicLoad.Click += btnSettingsBasicLoad_Click;
            cbSamplerMode.SelectionChanged += cbSamplerMode_SelectionChanged;
            btnSettingsBasicSamplerModeSave.Click += btnSettingsBasicSamplerModeSave_Click;

            // Hour and minute share one TextChanged handler, so that handler must read both boxes
            // to build the interval.
            HookNumberBox(tbSettingsBasicHour, tbSettingsBasicSamplerInterval_TextChanged);
            HookNumberBox(tbSettingsBasicMinute, tbSettingsBasicSamplerInterval_TextChanged);
            btnSettingsBasicSampleIntervalSave.Click += btnSettingsBasicSampleIntervalSave_Click;

            HookNumberBox(tbBasicWarmUp, tbBasicWarmUp_TextChanged);
            btnSettingsBasicWarmUpSave.Click += btnSettingsBasicWarmUpSave_Click;

            HookNumberBox(tbBasicReadInterval, tbBasicReadInterval_TextChanged);
            btnSettingsBasicReadInterval.Click += btnSettingsBasicReadInterval_Click;

            HookNumberBox(tbBasicSaveInterval, tbBasicSaveInterval_TextChanged);
            btnSettingsBasicSaveInterval.Click += btnSettingsBasicSaveInterval_Click;

            HookNumberBox(tbSettingsBasicAveraging, tbSettingsBasicAveraging_TextChanged);
            btnSettingsBasicAveraging.Click += btnSettingsBasicAveraging_Click;

            btnSettingsTimeSync.Click += btnSettingsTimeSync_Click;
            HookNumberBox(tbSettingsTimeOffset, tbSettingsTimeOffset_TextChanged);
            btnSettingsTimeOffset.Click += btnSettingsTimeOffset_Click;

            HookNumberBox(tbBasicTimeOne, tbBasicTimeOne_TextChanged);
            btnSettingsBasicTimeOne.Click += btnSettingsBasicTimeOne_Click;
            HookNumberBox(tbBasicTimeTwo, tbBasicTimeTwo_TextChanged);
            btnSettingsBasicTimeTwo.Click += btnSettingsBasicTimeTwo_Click;
            HookNumberBox(tbBasicTimeThree, tbBasicTimeThree_TextChanged);
            btnSettingsBasicTimeThree.Click += btnSettingsBasicTimeThree_Click;
            HookNumberBox(tbBasicTimeFour, tbBasicTimeFour_TextChanged);
            btnSettingsBasicTimeFour.Click += btnSettingsBasicTimeFour_Click;
            HookNumberBox(tbSettingsBasicTimeFive, tbSettingsBasicTimeFive_TextChanged);
            btnSettingsBasicTimeFive.Click += btnSettingsBasicTimeFive_Click;

            svUserDefCode.ScrollChanged += svUserDefCode_ScrollChanged;
            tbUserDefCode.KeyUp += tbUserDefCode_KeyUp;
            cbUserDefFunction.SelectionChanged += cbUserDefFunction_SelectionChanged;
            // These three boxes are only filtered and have no change handler of their own.
            tbUserDefTime.PreviewTextInput += NumberValidationTextBox;
            tbUserDefOutput.PreviewTextInput += NumberValidationTextBox;
            tbUserDefTrigger.PreviewTextInput += NumberValidationTextBox;
            btnUserDefAdd.Click += btnUserDefAdd_Click;
            btnUserDefSave.Click += btnUserDefSave_Click;
            btnUserDefLoad.Click += btnUserDefLoad_Click;
        }

        private void ConnectSensorEvents()
        {
            btnSettingsSensorLoadSensor.Click += btnSettingsSensorLoadSensor_Click;
            // UART1, UART2 and both analog toggles each have their own handler. Module, I2C,
            // RS232, SDI-12 and RS485 share tsSensor_CheckedChanged, which must tell them apart by
            // sender or read all of their states.
            HookToggle(tsSensorUART1, tsSensor_UART1_CheckedChanged);
            HookToggle(tsSensorUART2, tsSensor_UART2_CheckedChanged);
            HookToggle(tsSensorModule, tsSensor_CheckedChanged);
            btnSettingsSensorConfigLoad.Click += btnSettingsSensorConfigLoad_Click;
            btnSettingsSensorConfigSave.Click += btnSettingsSensorConfigSave_Click;
            HookToggle(tsSensorI2C, tsSensor_CheckedChanged);
            HookToggle(tsSensorRS232, tsSensor_CheckedChanged);
            HookToggle(tsSensorSDI12, tsSensor_CheckedChanged);
            HookToggle(tsSensorAnalog2, tsSensorAnalog2_Changed);
            HookToggle(tsSensorAnalog1, tsSensorAnalog1_Changed);
            HookToggle(tsSensorRS485, tsSensor_CheckedChanged);

            // RS232
            cbSettingsRS232BaudRate.SelectionChanged += cbSettingsBaudRate_SelectionChanged;
            btnSettingsRS232BaudRateSave.Click += btnSettingsBaudRateSave_Click;
            btnSettingsRS232BaudRateLoad.Click += btnSettingsBaudRateLoad_Click;
            cbSettingsSensorRS232Delimiter.SelectionChanged += cbSettingsSensorRS232Delimiter_SelectionChanged;
            HookNumberBox(tbSettingsSensorRS232ValuesToSave, tbSettingsSensorRS232ValuesToSave_TextChanged);
            btnSettingsSensorRS232DelimiterSave.Click += btnSettingsSensorRS232DelimiterSave_Click;
            btnSettingsSensorRS232DelimiterLoad.Click += btnSettingsSensorRS232DelimiterLoad_Click;
            HookNumberBox(tbSettingsSensorRS232ValuesStart, tbSettingsSensorRS232ValuesStart_TextChanged);
            // The X-values box reuses the start box's handler, while values-to-save has its own.
            // That handler therefore runs for edits to either of the two boxes.
            HookNumberBox(tbSettingsSensorRS232ValuesXValues, tbSettingsSensorRS232ValuesStart_TextChanged);
            btnSettingsSensorRS232StringConfigSave.Click += btnSettingsSensorRS232StringConfigSave_Click;
            btnSettingsSensorRS232StringConfigLoad.Click += btnSettingsSensorRS232StringConfigLoad_Click;
            btnSettingsSensorRS232ExoWipe.Click += btnSettingsSensorRS232ExoWipe_Click;
            btnSettingsSensorRS232ExoRequestData.Click += btnSettingsSensorRS232ExoRequestData_Click;
            btnSettingsRS232ExoVariablesSave.Click += btnSettingsRS232ExoVariablesSave_Click;
            btnSettingsRS232ExoVariablesLoad.Click += btnSettingsRS232ExoVariablesLoad_Click;
            HookToggle(tsSettingsSensorRS232ContRead, tsSettingsSensorRS232ContRead_CheckedChanged);
            HookToggle(tsSettingsSensorRS232Test, tsSettingsSensorRS232Test_CheckedChanged);

            // SDI-12
            tbSettingsSDI12Commands.TextChanged += tbSettingsSDI12Commands_TextChanged;
            btnSettingsSensorSDI12CommandsSave.Click += btnSettingsSensorSDI12CommandsSave_Click;
            btnSettingsSensorSDI12CommandsLoad.Click += btnSettingsSensorSDI12CommandsLoad_Click;
            btnSettingsSensorSDI12SendRequest.Click += btnSettingsSensorSDI12SendRequest_Click;
            btnSettingsSensorSDI12ChangeAddress.Click += btnSettingsSensorSDI12ChangeAddress_Click;
            btnSettingsSensorSDI12CheckConnected.Click += btnSettingsSensorSDI12CheckConnected_Click;
            HookToggle(tsSettingsSensorSDI12ContRead, tsSettingsSensorSDI12ContRead_CheckedChanged);
            btnSettingsSensorSDI12ClearFeedback.Click += btnSettingsSensorSDI12ClearFeedback_Click;
            tbSettingsSensorSDI12OldAddress.PreviewTextInput += NumberValidationTextBox;
            tbSettingsSensorSDI12NewAddress.PreviewTextInput += NumberValidationTextBox;
        }

        private void ConnectAnalogEvents()
        {
            // The analog sub-toggles feed the same tsSensor_CheckedChanged as the bus toggles
            // above.
            HookToggle(tsSettingsSensorAnalog1_1, tsSensor_CheckedChanged);
            HookToggle(tsSettingsSensorAnalog1_2, tsSensor_CheckedChanged);
            HookToggle(tsSettingsSensorAnalog1_3, tsSensor_CheckedChanged);
            // The analog save and load buttons reuse the general sensor config Save and Load
            // handlers.
            btnSettingsSensorAnalog1Save.Click += btnSettingsSensorConfigSave_Click;
            btnSettingsSensorAnalog1Load.Click += btnSettingsSensorConfigLoad_Click;
            HookToggle(tsSettingsSensorAnalog2_1, tsSensor_CheckedChanged);
            HookToggle(tsSettingsSensorAnalog2_2, tsSensor_CheckedChanged);
            HookToggle(tsSettingsSensorAnalog2_3, tsSensor_CheckedChanged);
            btnSettingsSensorAnalog2Save.Click += btnSettingsSensorConfigSave_Click;
            btnSettingsSensorAnalog2Load.Click += btnSettingsSensorConfigLoad_Click;

            // Live view
            HookToggle(tsSettingsSensorsLiveViewSerie1, tsSettingsSensorsLiveViewSerie1_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewSerie2, tsSettingsSensorsLiveViewSerie2_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewSerie3, tsSettingsSensorsLiveViewSerie3_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewSerie4, tsSettingsSensorsLiveViewSerie4_CheckedChanged);
            btnSettingsAnalogCalibrationClear.Click += btnSettingsAnalogCalibrationClear_Click;
            btnSettingsAnalogCalibrationLoad.Click += btnSettingsAnalogCalibrationLoad_Click;
            cbSettingsAnalogCalibrationSelection.SelectionChanged += cbSettingsAnalogCalibrationSelection_SelectionChanged;
            HookToggle(tsSettingsSensorsLiveViewAnalog1_1, tsSettingsSensorsLiveViewAnalog1_1_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewAnalog1_2, tsSettingsSensorsLiveViewAnalog1_2_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewAnalog1_3, tsSettingsSensorsLiveViewAnalog1_3_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewAnalog2_1, tsSettingsSensorsLiveViewAnalog2_1_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewAnalog2_2, tsSettingsSensorsLiveViewAnalog2_2_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewAnalog2_3, tsSettingsSensorsLiveViewAnalog2_3_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewAnalog3_1, tsSettingsSensorsLiveViewAnalog3_1_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewAnalog3_2, tsSettingsSensorsLiveViewAnalog3_2_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewAnalog3_3, tsSettingsSensorsLiveViewAnalog3_3_CheckedChanged);

            // Calibration 1_x
            HookNumberKeyBox(tbSettingsAnalogCalLowVol1_1, tbSettingsAnalogCalLowVol1_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalMidVol1_1, tbSettingsAnalogCalMidVol1_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalHighVol1_1, tbSettingsAnalogCalHighVol1_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalLowVal1_1, tbSettingsAnalogCalLowVal1_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalMidVal1_1, tbSettingsAnalogCalMidVal1_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalHighVal1_1, tbSettingsAnalogCalHighVal1_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalLowVol1_2, tbSettingsAnalogCalLowVol1_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalMidVol1_2, tbSettingsAnalogCalMidVol1_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalHighVol1_2, tbSettingsAnalogCalHighVol1_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalLowVal1_2, tbSettingsAnalogCalLowVal1_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalMidVal1_2, tbSettingsAnalogCalMidVal1_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalHighVal1_2, tbSettingsAnalogCalHighVal1_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalLowVol1_3, tbSettingsAnalogCalLowVol1_3_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalMidVol1_3, tbSettingsAnalogCalMidVol1_3_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalHighVol1_3, tbSettingsAnalogCalHighVol1_3_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalLowVal1_3, tbSettingsAnalogCalLowVal1_3_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalMidVal1_3, tbSettingsAnalogCalMidVal1_3_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalHighVal1_3, tbSettingsAnalogCalHighVal1_3_KeyDown);

            // Calibration 2_x
            HookNumberKeyBox(tbSettingsAnalogCalLowVol2_1, tbSettingsAnalogCalLowVol2_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalMidVol2_1, tbSettingsAnalogCalMidVol2_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalHighVol2_1, tbSettingsAnalogCalHighVol2_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalLowVal2_1, tbSettingsAnalogCalLowVal2_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalMidVal2_1, tbSettingsAnalogCalMidVal2_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalHighVal2_1, tbSettingsAnalogCalHighVal2_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalLowVol2_2, tbSettingsAnalogCalLowVol2_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalMidVol2_2, tbSettingsAnalogCalMidVol2_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalHighVol2_2, tbSettingsAnalogCalHighVol2_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalLowVal2_2, tbSettingsAnalogCalLowVal2_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalMidVal2_2, tbSettingsAnalogCalMidVal2_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalHighVal2_2, tbSettingsAnalogCalHighVal2_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalLowVol2_3, tbSettingsAnalogCalLowVol2_3_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalMidVol2_3, tbSettingsAnalogCalMidVol2_3_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalHighVol2_3, tbSettingsAnalogCalHighVol2_3_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalLowVal2_3, tbSettingsAnalogCalLowVal2_3_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalMidVal2_3, tbSettingsAnalogCalMidVal2_3_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalHighVal2_3, tbSettingsAnalogCalHighVal2_3_KeyDown);

            // Calibration 3_x
            HookNumberKeyBox(tbSettingsAnalogCalLowVol3_1, tbSettingsAnalogCalLowVol3_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalMidVol3_1, tbSettingsAnalogCalMidVol3_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalHighVol3_1, tbSettingsAnalogCalHighVol3_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalLowVal3_1, tbSettingsAnalogCalLowVal3_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalMidVal3_1, tbSettingsAnalogCalMidVal3_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalHighVal3_1, tbSettingsAnalogCalHighVal3_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalLowVol3_2, tbSettingsAnalogCalLowVol3_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalMidVol3_2, tbSettingsAnalogCalMidVol3_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalHighVol3_2, tbSettingsAnalogCalHighVol3_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalLowVal3_2, tbSettingsAnalogCalLowVal3_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalMidVal3_2, tbSettingsAnalogCalMidVal3_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalHighVal3_2, tbSettingsAnalogCalHighVal3_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalLowVol3_3, tbSettingsAnalogCalLowVol3_3_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalMidVol3_3, tbSettingsAnalogCalMidVol3_3_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalHighVol3_3, tbSettingsAnalogCalHighVol3_3_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalLowVal3_3, tbSettingsAnalogCalLowVal3_3_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalMidVal3_3, tbSettingsAnalogCalMidVal3_3_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogCalHighVal3_3, tbSettingsAnalogCalHighVal3_3_KeyDown);

            // Admin voltages
            HookNumberKeyBox(tbSettingsAnalogVoltage1_1, tbSettingsAnalogVoltage1_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogVoltage1_2, tbSettingsAnalogVoltage1_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogVoltage1_3, tbSettingsAnalogVoltage1_3_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogVoltage2_1, tbSettingsAnalogVoltage2_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogVoltage2_2, tbSettingsAnalogVoltage2_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogVoltage2_3, tbSettingsAnalogVoltage2_3_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogVoltage3_1, tbSettingsAnalogVoltage3_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogVoltage3_2, tbSettingsAnalogVoltage3_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogVoltage3_3, tbSettingsAnalogVoltage3_3_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogVoltageAnalytics3, tbSettingsAnalogVoltageAnalytics3_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogVoltageAnalytics4, tbSettingsAnalogVoltageAnalytics4_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogVoltageAnalytics5, tbSettingsAnalogVoltageAnalytics5_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogVoltageAnalytics1, tbSettingsAnalogVoltageAnalytics1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogVoltageAnalytics2, tbSettingsAnalogVoltageAnalytics2_KeyDown);
        }

        private void ConnectUartAndRS485Events()
        {
            // UART 1
            cbSettingsUart1BaudRate.SelectionChanged += cbSettingsBaudRate_SelectionChanged;
            btnSettingsUart1BaudRateSave.Click += btnSettingsBaudRateSave_Click;
            btnSettingsUart1BaudRateLoad.Click += btnSettingsBaudRateLoad_Click;
            cbSettingsSensorUart1Delimiter.SelectionChanged += cbSettingsSensorUart1Delimiter_SelectionChanged;
            HookNumberBox(tbSettingsSensorUart1ValuesToSave, tbSettingsSensorUart1Values_TextChanged);
            // Unlike RS232, all three UART1 value boxes share one TextChanged handler.
            HookNumberBox(tbSettingsSensorUart1ValuesStart, tbSettingsSensorUart1Values_TextChanged);
            HookNumberBox(tbSettingsSensorUart1ValuesXValues, tbSettingsSensorUart1Values_TextChanged);
            btnSettingsSensorUart1StringConfigSave.Click += btnSettingsSensorUart1StringConfigSave_Click;
            btnSettingsSensorUart1StringConfigLoad.Click += btnSettingsSensorUart1StringConfigLoad_Click;

            // UART 2
            cbSettingsUart2BaudRate.SelectionChanged += cbSettingsBaudRate_SelectionChanged;
            btnSettingsUart2BaudRateSave.Click += btnSettingsBaudRateSave_Click;
            btnSettingsUart2BaudRateLoad.Click += btnSettingsBaudRateLoad_Click;
            cbSettingsSensorUart2Delimiter.SelectionChanged += cbSettingsSensorUart2Delimiter_SelectionChanged;
            HookNumberBox(tbSettingsSensorUart2ValuesToSave, tbSettingsSensorUart2Values_TextChanged);
            // Same layout as UART1, with its own shared handler for the three UART2 boxes.
            HookNumberBox(tbSettingsSensorUart2ValuesStart, tbSettingsSensorUart2Values_TextChanged);
            HookNumberBox(tbSettingsSensorUart2ValuesXValues, tbSettingsSensorUart2Values_TextChanged);
            btnSettingsSensorUart2StringConfigSave.Click += btnSettingsSensorUart2StringConfigSave_Click;
            btnSettingsSensorUart2StringConfigLoad.Click += btnSettingsSensorUart2StringConfigLoad_Click;

            // RS485
            cbSettingsRS485BaudRate.SelectionChanged += cbSettingsBaudRate_SelectionChanged;
            btnSettingsRS485BaudRateSave.Click += btnSettingsBaudRateSave_Click;
            btnSettingsRS485BaudRateLoad.Click += btnSettingsBaudRateLoad_Click;
            HookCheckBox(cbSettingsRS485SensorSelection_1, cbSettingsRS485SensorSelection_Changed);
            btnSettingsRS485SensorSelectionSave.Click += btnSettingsRS485SensorSelectionSave_Click;
            btnSettingsRS485SensorSelectionLoad.Click += btnSettingsRS485SensorSelectionLoad_Click;
            tbSettingsSensorRS485Address.PreviewTextInput += NumberValidationTextBox;
            HookToggle(tsSettingsSensorRS485ContRead, tsSettingsSensorRS485ContRead_Changed);
            btnSettingsSensorRS485PassThrough.Click += btnSettingsSensorRS485PassThrough_Click;
            btnSettingsSensorRS485Wipe.Click += btnSettingsSensorRS485Wipe_Click;
            btnSettingsRS485VariablesSave.Click += btnSettingsRS485VariablesSave_Click;
            btnSettingsRS485VariablesLoad.Click += btnSettingsRS485VariablesLoad_Click;

            // This array exists only to subscribe the sixteen variable check boxes to one shared
            // handler. That handler has to identify the box by sender or read all sixteen.
            CheckBox[] rs485Variables =
            {
                cbSettingsSensorRS485Variable_1, cbSettingsSensorRS485Variable_2, cbSettingsSensorRS485Variable_3, cbSettingsSensorRS485Variable_4,
                cbSettingsSensorRS485Variable_5, cbSettingsSensorRS485Variable_6, cbSettingsSensorRS485Variable_7, cbSettingsSensorRS485Variable_8,
                cbSettingsSensorRS485Variable_9, cbSettingsSensorRS485Variable_10, cbSettingsSensorRS485Variable_11, cbSettingsSensorRS485Variable_12,
                cbSettingsSensorRS485Variable_13, cbSettingsSensorRS485Variable_14, cbSettingsSensorRS485Variable_15, cbSettingsSensorRS485Variable_16
            };
            // One subscription per box, so each check or uncheck runs the handler once.
            foreach (CheckBox variable in rs485Variables)
                HookCheckBox(variable, cbSettingsSensorRS485Variable_Changed);
        }

        private void ConnectOutputAndTelemetryEvents()
        {
            // Output
            btnSettingsOutputConfigSend.Click += btnSettingsOutputConfigSend_Click;
            btnSettingsOutputConfigLoad.Click += btnSettingsOutputConfigLoad_Click;
            btnSettingsOutputConifgPWMLoad.Click += btnSettingsOutputConifgPWMLoad_Click;
            btnSettingsOutputConifgPWMSave.Click += btnSettingsOutputConifgPWMSave_Click;
            HookNumberBox(tbSettingsOutputConifgPWM1, tbSettingsOutputConifgPWM_TextChanged);
            HookNumberBox(tbSettingsOutputConifgPWM2, tbSettingsOutputConifgPWM_TextChanged);
            HookNumberBox(tbSettingsOutputConifgPWM3, tbSettingsOutputConifgPWM_TextChanged);
            HookNumberBox(tbSettingsOutputConifgPWM4, tbSettingsOutputConifgPWM_TextChanged);
            btnSettingsOutputSwitch1.Click += btnSettingsOutputSwitch1_Click;
            btnSettingsOutputSwitch2.Click += btnSettingsOutputSwitch2_Click;
            btnSettingsOutputSwitch3.Click += btnSettingsOutputSwitch3_Click;
            btnSettingsOutputSwitch4.Click += btnSettingsOutputSwitch4_Click;

            // Telemetry
            btnSettingsTelemetryLoad.Click += btnSettingsTelemetryLoad_Click;
            btnSettingsTelemetryDeleteCertificates.Click += btnSettingsTelemetryDeleteCertificates_Click;
            cbTelemtryProvider.SelectionChanged += cbTelemtryProvider_SelectionChanged;
            // APN, token, ID, topic and password are free text, so they get no numeric filter and
            // share one change handler.
            tbTelemetryAPN.TextChanged += tbTelemetryConfig_TextChanged;
            tbTelemetryToken.TextChanged += tbTelemetryConfig_TextChanged;
            tbTelemetryID.TextChanged += tbTelemetryConfig_TextChanged;
            tbTelemetryTopic.TextChanged += tbTelemetryConfig_TextChanged;
            tbTelemetryPasswort.TextChanged += tbTelemetryConfig_TextChanged;
            btnSettingsTelemetrySend.Click += btnSettingsTelemetrySend_Click;
            btnSettingsTelemetryAdd.Click += btnSettingsTelemetryAdd_Click;
            btnSettingsTelemetryCheck.Click += btnSettingsTelemetryCheck_Click;

            // Boxes 0 to 6 share one handler, which runs on both check and uncheck.
            CheckBox[] cellularConfig =
            {
                cbCellularConfig_0, cbCellularConfig_1, cbCellularConfig_2, cbCellularConfig_3,
                cbCellularConfig_4, cbCellularConfig_5, cbCellularConfig_6
            };
            foreach (CheckBox config in cellularConfig)
                HookCheckBox(config, cbCellulaConfig_Changed);

            btnCellularConfigLoad.Click += btnCellularConfigLoad_Click;
            btnCellularConfigSave.Click += btnCellularConfigSave_Click;
            btnSettingsTelemetrySendMessage.Click += btnSettingsTelemetrySendMessage_Click;
            btnSettingsTelemetryCopyResponse.Click += btnSettingsTelemetryCopyResponse_Click;
        }

        private void ConnectAdvancedEvents()
        {
            cbStartType.SelectionChanged += cbStartType_SelectionChanged;
            btnStartTypeLoad.Click += btnStartTypeLoad_Click;
            btnStartTypeSave.Click += btnStartTypeSave_Click;
            cbStartTrigger.SelectionChanged += cbTrigger_SelectionChanged;
            // Trigger load and save reuse the start-type handlers, so one click loads or saves
            // both settings.
            btnTriggerLoad.Click += btnStartTypeLoad_Click;
            btnTriggerSave.Click += btnStartTypeSave_Click;
            HookNumberBox(tbLowVoltage, tbLowVoltage_TextChanged);
            btnLowVoltageLoad.Click += btnLowVoltageLoad_Click;
            btnLowVoltageSave.Click += btnLowVoltageSave_Click;
            btnSettingsImport.Click += btnSettingsImport_Click;
            btnSettingsExport.Click += btnSettingsExport_Click;
            btnSettingsReset.Click += btnSettingsReset_Click;

            // Five system-config boxes, numbered 0 to 4, share one handler.
            CheckBox[] systemConfig = { cbSystemConfig_0, cbSystemConfig_1, cbSystemConfig_2, cbSystemConfig_3, cbSystemConfig_4 };
            foreach (CheckBox config in systemConfig)
                HookCheckBox(config, cbSystemConfig_Changed);
            btnSystemConfigLoad.Click += btnSystemConfigLoad_Click;
            btnSystemConfigSave.Click += btnSystemConfigSave_Click;

            // The order 1, 2, 4, 0, 3 only affects the order of subscription. Each box still gets
            // exactly one handler.
            CheckBox[] disablePowerDown = { cbDisablePowerDown_1, cbDisablePowerDown_2, cbDisablePowerDown_4, cbDisablePowerDown_0, cbDisablePowerDown_3 };
            foreach (CheckBox powerDown in disablePowerDown)
                HookCheckBox(powerDown, cbDisablePowerDown_Changed);
            btnDisablePowerDownLoad.Click += btnDisablePowerDownLoad_Click;
            btnDisablePowerDownSave.Click += btnDisablePowerDownSave_Click;
        }

        private void ConnectFooterAndCellularEvents()
        {
            eSerialMonitor.MouseEnter += eSerialMonitor_MouseEnter;
            eSerialMonitor.MouseLeave += eSerialMonitor_MouseLeave;
            // No input filter here, because serial monitor commands are free text.
            tbSerialMonitorCommand.KeyDown += tbSerialMonitorCommand_KeyDown;
            btnSerialMonitorSend.Click += btnSerialMonitorSend_Click;
            btnSerialMonitorClear.Click += btnSerialMonitorClear_Click;
            btnSerialMonitorDataClear.Click += btnSerialMonitorDataClear_Click;

            // Cellular monitor
            btnCellularPowerUp.Click += btnCellularPowerUp_Click;
            btnCellularPowerDown.Click += btnCellularPowerDown_Click;
            btnCellularSoftRestart.Click += btnCellularSoftRestart_Click;
            btnCellularCheckResponse.Click += btnCellularCheckResponse_Click;
            btnCellularSetFlightMode.Click += btnCellularSetFlightMode_Click;
            btnCellularSetFullFunctionallity.Click += btnCellularSetFullFunctionallity_Click;
            // The MNO profile box is filtered to numbers only and has no change handler.
            tbMnoProfile.PreviewTextInput += NumberValidationTextBox;
            btnSetMnoProfile.Click += btnSetMnoProfile_Click;
            btnCellularApplyAPN.Click += btnCellularApplyAPN_Click;
            HookToggle(tsCellularCustomMode, tsCellularCustomMode_CheckedChanged);
            btnDeregisterProvider.Click += btnDeregisterProvider_Click;
            btnCheckConnectedProvider.Click += btnCheckConnectedProvider_Click;
            btnCellularSearchProvider.Click += btnCellularSearchProvider_Click;
            // The provider ID box is filtered to numbers only. Its value is read when
            // btnCellularChooseProvider is clicked, not when it changes.
            tbCellularProviderID.PreviewTextInput += NumberValidationTextBox;
            btnCellularChooseProvider.Click += btnCellularChooseProvider_Click;
            btnCellularChooseProviderAutomaitc.Click += btnCellularChooseProviderAutomaitc_Click;
            btnCellularCheckConnection.Click += btnCellularCheckConnection_Click;
            btnCellularCheckSignal.Click += btnCellularCheckSignal_Click;
            // Free-text command line for the cellular monitor. Only key presses reach its handler.
            tbSerialCellularCommand.KeyDown += tbSerialCellularCommand_KeyDown;
            btnSerialCellularSend.Click += btnSerialCellularSend_Click;
            HookToggle(tsDebugCellular, tsDebugCellular_CheckedChanged);
            btnSerialMonitorCellularClear.Click += btnSerialMonitorCellularClear_Click;
            btnSerialMonitorCellularCopy.Click += btnSerialMonitorCellularCopy_Click;
        }

        #endregion
    }
}
