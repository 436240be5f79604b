/*
 * Defines the window's code-built menu, sub-menu and settings elements and wires the window's
 * controls to their event handlers. ConnectLayoutEvents is the single entry point: it runs nine
 * grouped Connect methods in a fixed order, each adding handlers for one area of the window. Four
 * small Hook helpers bundle the subscriptions that repeat, such as one handler for both toggle
 * states or a numeric input filter placed ahead of a change or key handler. Many controls share
 * one handler, so editing a shared handler changes the behaviour of every control routed to it.
 */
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
        /// <summary>
        /// The sub-menu expander gets four handlers (expand, collapse, mouse enter and mouse
        /// leave), all attached in ConnectWindowAndHeaderEvents.
        /// </summary>
        internal Expander eSubMenu = new();
        internal TabControl tcSubMenu = new();
        internal TabItem tiMenuHome = new();
        internal TabItem tiMenuDeploy = new();
        internal TabItem tiMenuSettings = new();
        internal TabItem tiMenuDevice = new();
        /// <summary>
        /// ConnectLayoutEvents attaches no handler to the two labels or the two progress bars
        /// below; they hold state for other code to read or set.
        /// </summary>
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
        /// Runs the nine groups one after another, and each subscription is an event +=. Calling
        /// this a second time adds every handler again, so each event would then run its handler
        /// twice; call it once per window. Every element it touches must already be non-null. A
        /// null field throws NullReferenceException at its +=, and the groups after that point are
        /// never wired.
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
        /// Attaches the same handler to both Checked and Unchecked, so one method is told of every
        /// change of the switch in either direction. The handler itself must read the switch to
        /// learn which way it moved.
        /// </summary>
        private static void HookToggle(ToggleSwitchBase toggle, RoutedEventHandler handler)
        {
            toggle.Checked += handler;
            toggle.Unchecked += handler;
        }

        /// <summary>
        /// Same pairing as HookToggle, but for WPF toggle buttons. It takes ToggleButton, so any
        /// CheckBox can be passed, since CheckBox derives from ToggleButton.
        /// </summary>
        private static void HookCheckBox(ToggleButton checkBox, RoutedEventHandler handler)
        {
            checkBox.Checked += handler;
            checkBox.Unchecked += handler;
        }

        /// <summary>
        /// PreviewTextInput is a tunnelling event raised before typed text reaches the box, so
        /// NumberValidationTextBox sees each input before TextChanged reports the new content. Both
        /// handlers are added to the box, and the filter is added first.
        /// </summary>
        private void HookNumberBox(TextBox textBox, TextChangedEventHandler textChanged)
        {
            textBox.PreviewTextInput += NumberValidationTextBox;
            textBox.TextChanged += textChanged;
        }

        /// <summary>
        /// Same numeric filter as HookNumberBox, but paired with KeyDown instead of TextChanged.
        /// These boxes react to key presses rather than to every edit of their text.
        /// </summary>
        private void HookNumberKeyBox(TextBox textBox, KeyEventHandler keyDown)
        {
            textBox.PreviewTextInput += NumberValidationTextBox;
            textBox.KeyDown += keyDown;
        }

        /// <summary>
        /// Wires the top menu, the sub-menu expander and the sub-menu buttons. Several entry points
        /// share one handler: miDeploy, btnSubMenuDeployment and btnDeployment all run
        /// btnDeployment_Click.
        /// </summary>
        private void ConnectWindowAndHeaderEvents()
        {
            miMainMenu.MouseEnter += MenuItem_MouseEnter;
            miHome.Click += miHome_Click;
            miHome.MouseEnter += miHome_MouseEnter;
            // The storage menu item reuses the logged-data button handler, and its hover handler
            // is miBlank_MouseEnter, which miUploader and miTheme share as well.
            miStorage.Click += btnLoggedData_Click;
            miStorage.MouseEnter += miBlank_MouseEnter;
            miDeploy.Click += btnDeployment_Click;
            miDeploy.MouseEnter += miDeploy_MouseEnter;
            miSettings.Click += btnSettings_Click;
            miSettings.MouseEnter += miSettings_MouseEnter;
            miUploader.Click += miUploader_Click;
            miUploader.MouseEnter += miBlank_MouseEnter;
            miTheme.MouseEnter += miBlank_MouseEnter;

            eSubMenu.Expanded += eSubMenu_Expanded;
            eSubMenu.Collapsed += eSubMenu_Collapsed;
            eSubMenu.MouseLeave += eSubMenu_MouseLeave;
            eSubMenu.MouseEnter += eSubMenu_MouseEnter;

            // Each sub-menu button reuses the handler of its matching menu item or page button.
            // For example, btnSubMenuUploader and btnUploader both run miUploader_Click, so their
            // behaviour cannot differ unless that handler changes.
            btnSubMenuStart.Click += btnStart_Click;
            btnSubMenuStop.Click += btnStop_Click;
            btnSelectDevice.Click += btnSelectDevice_Click;
            btnTelemtryConnect.Click += btnTelemtryConnect_Click;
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

        /// <summary>
        /// The home page buttons reuse the handlers of the menu and sub-menu, giving a third route
        /// to the deployment, settings, uploader and module-settings views.
        /// </summary>
        private void ConnectHomeAndDataEvents()
        {
            btnDeployment.Click += btnDeployment_Click;
            btnSettings.Click += btnSettings_Click;
            btnUploader.Click += miUploader_Click;
            btnModuleSettings.Click += btnModuleSettings_Click;
        }

        /// <summary>
        /// The averaging box has only the numeric filter and a change handler. Each of the three
        /// time boxes is paired with its own button, and box and button have separate handlers.
        /// </summary>
        private void ConnectBasicSettingsEvents()
        {
            btnSettingsBasicLoad.Click += btnSettingsBasicLoad_Click;

            HookNumberBox(tbSettingsBasicAveraging, tbSettingsBasicAveraging_TextChanged);

            HookNumberBox(tbBasicTimeOne, tbBasicTimeOne_TextChanged);
            btnSettingsBasicTimeOne.Click += btnSettingsBasicTimeOne_Click;
            HookNumberBox(tbBasicTimeTwo, tbBasicTimeTwo_TextChanged);
            btnSettingsBasicTimeTwo.Click += btnSettingsBasicTimeTwo_Click;
            HookNumberBox(tbBasicTimeThree, tbBasicTimeThree_TextChanged);
            btnSettingsBasicTimeThree.Click += btnSettingsBasicTimeThree_Click;
        }

        /// <summary>
        /// Wires the sensor page: sensor and config load, the interface toggles, and the RS232
        /// group with its baud rate, delimiter, value-range, string-config, wipe, request and
        /// variables controls.
        /// </summary>
        private void ConnectSensorEvents()
        {
            btnSettingsSensorLoadSensor.Click += btnSettingsSensorLoadSensor_Click;
            btnSettingsSensorConfigLoad.Click += btnSettingsSensorConfigLoad_Click;
            // The analog toggles of the interface row enable the analog page, as the other
            // interface toggles do.
            HookToggle(tsSensorAnalog2, tsSensor_CheckedChanged);
            HookToggle(tsSensorAnalog1, tsSensor_CheckedChanged);

            // RS232
            cbSettingsRS232BaudRate.SelectionChanged += cbSettingsBaudRate_SelectionChanged;
            btnSettingsRS232BaudRateSave.Click += btnSettingsBaudRateSave_Click;
            btnSettingsRS232BaudRateLoad.Click += btnSettingsBaudRateLoad_Click;
            cbSettingsSensorRS232Delimiter.SelectionChanged += cbSettingsSensorRS232Delimiter_SelectionChanged;
            HookNumberBox(tbSettingsSensorRS232ValuesToSave, tbSettingsSensorRS232ValuesToSave_TextChanged);
            btnSettingsSensorRS232DelimiterLoad.Click += btnSettingsSensorRS232DelimiterLoad_Click;
            HookNumberBox(tbSettingsSensorRS232ValuesStart, tbSettingsSensorRS232ValuesStart_TextChanged);
            HookNumberBox(tbSettingsSensorRS232ValuesXValues, tbSettingsSensorRS232ValuesStart_TextChanged);
            btnSettingsSensorRS232StringConfigSave.Click += btnSettingsSensorRS232StringConfigSave_Click;
            btnSettingsSensorRS232StringConfigLoad.Click += btnSettingsSensorRS232StringConfigLoad_Click;
            btnSettingsSensorRS232ExoWipe.Click += btnSettingsSensorRS232ExoWipe_Click;
            btnSettingsSensorRS232ExoRequestData.Click += btnSettingsSensorRS232ExoRequestData_Click;
            btnSettingsRS232ExoVariablesSave.Click += btnSettingsRS232ExoVariablesSave_Click;
            btnSettingsRS232ExoVariablesLoad.Click += btnSettingsRS232ExoVariablesLoad_Click;
            // The RS232 test switch gets one handler for both on and off through HookToggle.
            HookToggle(tsSettingsSensorRS232Test, tsSettingsSensorRS232Test_CheckedChanged);
        }

        /// <summary>
        /// Wires the analog channel toggles, their save and load buttons, the live-view switches,
        /// the calibration boxes and the admin voltage boxes.
        /// </summary>
        private void ConnectAnalogEvents()
        {
            HookToggle(tsSettingsSensorAnalog1_1, tsSensor_CheckedChanged);
            HookToggle(tsSettingsSensorAnalog1_2, tsSensor_CheckedChanged);
            HookToggle(tsSettingsSensorAnalog1_3, tsSensor_CheckedChanged);
            // The two analog save buttons share btnSettingsSensorConfigSave_Click. The two analog
            // load buttons share btnSettingsSensorConfigLoad_Click with
            // btnSettingsSensorConfigLoad on the sensor page.
            btnSettingsSensorAnalog1Save.Click += btnSettingsSensorConfigSave_Click;
            btnSettingsSensorAnalog1Load.Click += btnSettingsSensorConfigLoad_Click;
            HookToggle(tsSettingsSensorAnalog2_1, tsSensor_CheckedChanged);
            HookToggle(tsSettingsSensorAnalog2_2, tsSensor_CheckedChanged);
            HookToggle(tsSettingsSensorAnalog2_3, tsSensor_CheckedChanged);
            btnSettingsSensorAnalog2Save.Click += btnSettingsSensorConfigSave_Click;
            btnSettingsSensorAnalog2Load.Click += btnSettingsSensorConfigLoad_Click;

            // Live view
            HookToggle(tsSettingsSensorsLiveViewSerie3, tsSettingsSensorsLiveViewSerie3_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewSerie4, tsSettingsSensorsLiveViewSerie4_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewAnalog1_1, tsSettingsSensorsLiveViewAnalog1_1_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewAnalog1_2, tsSettingsSensorsLiveViewAnalog1_2_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewAnalog1_3, tsSettingsSensorsLiveViewAnalog1_3_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewAnalog2_1, tsSettingsSensorsLiveViewAnalog2_1_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewAnalog2_2, tsSettingsSensorsLiveViewAnalog2_2_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewAnalog2_3, tsSettingsSensorsLiveViewAnalog2_3_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewAnalog3_1, tsSettingsSensorsLiveViewAnalog3_1_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewAnalog3_2, tsSettingsSensorsLiveViewAnalog3_2_CheckedChanged);
            HookToggle(tsSettingsSensorsLiveViewAnalog3_3, tsSettingsSensorsLiveViewAnalog3_3_CheckedChanged);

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
            HookNumberKeyBox(tbSettingsAnalogVoltage3_1, tbSettingsAnalogVoltage3_1_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogVoltage3_2, tbSettingsAnalogVoltage3_2_KeyDown);
            HookNumberKeyBox(tbSettingsAnalogVoltage3_3, tbSettingsAnalogVoltage3_3_KeyDown);
        }

        /// <summary>
        /// UART 1 and UART 2 are wired the same way: baud-rate combo, save and load buttons, a
        /// delimiter combo, three numeric boxes and a string-config load button.
        /// </summary>
        private void ConnectUartAndRS485Events()
        {
            // UART 1
            cbSettingsUart1BaudRate.SelectionChanged += cbSettingsBaudRate_SelectionChanged;
            btnSettingsUart1BaudRateSave.Click += btnSettingsBaudRateSave_Click;
            btnSettingsUart1BaudRateLoad.Click += btnSettingsBaudRateLoad_Click;
            cbSettingsSensorUart1Delimiter.SelectionChanged += cbSettingsSensorUart1Delimiter_SelectionChanged;
            // All three value boxes of a UART share one TextChanged handler, so that handler runs
            // after an edit to any of the three.
            HookNumberBox(tbSettingsSensorUart1ValuesToSave, tbSettingsSensorUart1Values_TextChanged);
            HookNumberBox(tbSettingsSensorUart1ValuesStart, tbSettingsSensorUart1Values_TextChanged);
            HookNumberBox(tbSettingsSensorUart1ValuesXValues, tbSettingsSensorUart1Values_TextChanged);
            btnSettingsSensorUart1StringConfigLoad.Click += btnSettingsSensorUart1StringConfigLoad_Click;

            // UART 2
            cbSettingsUart2BaudRate.SelectionChanged += cbSettingsBaudRate_SelectionChanged;
            btnSettingsUart2BaudRateSave.Click += btnSettingsBaudRateSave_Click;
            btnSettingsUart2BaudRateLoad.Click += btnSettingsBaudRateLoad_Click;
            cbSettingsSensorUart2Delimiter.SelectionChanged += cbSettingsSensorUart2Delimiter_SelectionChanged;
            HookNumberBox(tbSettingsSensorUart2ValuesToSave, tbSettingsSensorUart2Values_TextChanged);
            HookNumberBox(tbSettingsSensorUart2ValuesStart, tbSettingsSensorUart2Values_TextChanged);
            HookNumberBox(tbSettingsSensorUart2ValuesXValues, tbSettingsSensorUart2Values_TextChanged);
            btnSettingsSensorUart2StringConfigLoad.Click += btnSettingsSensorUart2StringConfigLoad_Click;

            // RS485
            cbSettingsRS485BaudRate.SelectionChanged += cbSettingsBaudRate_SelectionChanged;
            btnSettingsRS485BaudRateSave.Click += btnSettingsBaudRateSave_Click;
            btnSettingsRS485BaudRateLoad.Click += btnSettingsBaudRateLoad_Click;
            HookCheckBox(cbSettingsRS485SensorSelection_1, cbSettingsRS485SensorSelection_Changed);
            btnSettingsRS485SensorSelectionSave.Click += btnSettingsRS485SensorSelectionSave_Click;
            btnSettingsRS485SensorSelectionLoad.Click += btnSettingsRS485SensorSelectionLoad_Click;
            // The address box gets the numeric filter alone, with no change or key handler of its
            // own.
            tbSettingsSensorRS485Address.PreviewTextInput += NumberValidationTextBox;
            btnSettingsRS485VariablesSave.Click += btnSettingsRS485VariablesSave_Click;
            btnSettingsRS485VariablesLoad.Click += btnSettingsRS485VariablesLoad_Click;

            // A local array lets one loop wire all sixteen variable boxes. A new variable box is
            // wired only if it is added to this array.
            CheckBox[] rs485Variables =
            {
                cbSettingsSensorRS485Variable_1, cbSettingsSensorRS485Variable_2, cbSettingsSensorRS485Variable_3, cbSettingsSensorRS485Variable_4,
                cbSettingsSensorRS485Variable_5, cbSettingsSensorRS485Variable_6, cbSettingsSensorRS485Variable_7, cbSettingsSensorRS485Variable_8,
                cbSettingsSensorRS485Variable_9, cbSettingsSensorRS485Variable_10, cbSettingsSensorRS485Variable_11, cbSettingsSensorRS485Variable_12,
                cbSettingsSensorRS485Variable_13, cbSettingsSensorRS485Variable_14, cbSettingsSensorRS485Variable_15, cbSettingsSensorRS485Variable_16
            };
            // Each box gets cbSettingsSensorRS485Variable_Changed for both Checked and Unchecked,
            // so ticking or clearing any of the sixteen runs the same method.
            foreach (CheckBox variable in rs485Variables)
                HookCheckBox(variable, cbSettingsSensorRS485Variable_Changed);
        }

        /// <summary>
        /// Wires the output page, with config send and load and PWM load and four PWM boxes, then
        /// the telemetry page, the cellular config load and the copy-response button.
        /// </summary>
        private void ConnectOutputAndTelemetryEvents()
        {
            // Output
            btnSettingsOutputConfigSend.Click += btnSettingsOutputConfigSend_Click;
            btnSettingsOutputConfigLoad.Click += btnSettingsOutputConfigLoad_Click;
            btnSettingsOutputConifgPWMLoad.Click += btnSettingsOutputConifgPWMLoad_Click;
            // The four PWM boxes share one TextChanged handler after the numeric filter, so an
            // edit in any of them runs the same method.
            HookNumberBox(tbSettingsOutputConifgPWM1, tbSettingsOutputConifgPWM_TextChanged);
            HookNumberBox(tbSettingsOutputConifgPWM2, tbSettingsOutputConifgPWM_TextChanged);
            HookNumberBox(tbSettingsOutputConifgPWM3, tbSettingsOutputConifgPWM_TextChanged);
            HookNumberBox(tbSettingsOutputConifgPWM4, tbSettingsOutputConifgPWM_TextChanged);

            // Telemetry
            btnSettingsTelemetryLoad.Click += btnSettingsTelemetryLoad_Click;
            btnSettingsTelemetryDeleteCertificates.Click += btnSettingsTelemetryDeleteCertificates_Click;
            // Token, ID and topic are free text, so they get no numeric filter and share one
            // change handler.
            tbTelemetryToken.TextChanged += tbTelemetryConfig_TextChanged;
            tbTelemetryID.TextChanged += tbTelemetryConfig_TextChanged;
            tbTelemetryTopic.TextChanged += tbTelemetryConfig_TextChanged;
            btnSettingsTelemetryAdd.Click += btnSettingsTelemetryAdd_Click;

            // The cellular config load button is wired in this telemetry group, next to the
            // copy-response button.
            btnCellularConfigLoad.Click += btnCellularConfigLoad_Click;
            btnSettingsTelemetryCopyResponse.Click += btnSettingsTelemetryCopyResponse_Click;
        }

        /// <summary>
        /// Wires the start-type and trigger combos and the low-voltage, system-config and
        /// power-down load buttons.
        /// </summary>
        private void ConnectAdvancedEvents()
        {
            cbStartType.SelectionChanged += cbStartType_SelectionChanged;
            btnStartTypeLoad.Click += btnStartTypeLoad_Click;
            btnStartTypeSave.Click += btnStartTypeSave_Click;
            // The trigger combo has its own selection handler. btnTriggerLoad and btnTriggerSave
            // run the same start-type load and save handlers as btnStartTypeLoad and
            // btnStartTypeSave.
            cbStartTrigger.SelectionChanged += cbTrigger_SelectionChanged;
            btnTriggerLoad.Click += btnStartTypeLoad_Click;
            btnTriggerSave.Click += btnStartTypeSave_Click;
            btnLowVoltageLoad.Click += btnLowVoltageLoad_Click;
            btnSystemConfigLoad.Click += btnSystemConfigLoad_Click;
            btnDisablePowerDownLoad.Click += btnDisablePowerDownLoad_Click;
        }

        /// <summary>
        /// Wires the serial monitor in the footer: the command box, the send button and the clear
        /// button.
        /// </summary>
        private void ConnectFooterAndCellularEvents()
        {
            // The command box gets KeyDown without the numeric filter, so any text can be typed
            // into it.
            tbSerialMonitorCommand.KeyDown += tbSerialMonitorCommand_KeyDown;
            btnSerialMonitorSend.Click += btnSerialMonitorSend_Click;
            btnSerialMonitorDataClear.Click += btnSerialMonitorDataClear_Click;
        }

        #endregion
    }
}
