using System.Buffers;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet;

namespace SmartConfig_WPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Control arrays

        /// <summary>
        /// List order is index order: for the toggle and check box lists, entry i is bit i of the
        /// stored word, and for the combo box arrays the first box takes the highest nibble.
        /// </summary>
        private void GenerateArraySensor()
        {
            tsInputs = new List<HorizontalToggleSwitch> { tsSensorI2C, tsSensorRS232, tsSensorSDI12, tsSensorAnalogUart, tsSensorRS485, tsSensorModule };
            // Analog 1 to 6, then pulse 1 to 6, then UART 1 to 3, by the number in the name.
            tsAnalog_Config = new List<HorizontalToggleSwitch> { tsSettingsSensorAnalog1, tsSettingsSensorAnalog2, tsSettingsSensorAnalog3, tsSettingsSensorAnalog4, tsSettingsSensorAnalog5, tsSettingsSensorAnalog6,
                                                                 tsSettingsSensorPulse1, tsSettingsSensorPulse2, tsSettingsSensorPulse3, tsSettingsSensorPulse4, tsSettingsSensorPulse5, tsSettingsSensorPulse6,
                                                                 tsSensorUART1, tsSensorUART2, tsSensorUART3 };
            tsPulse_Config = new List<HorizontalToggleSwitch> { tsPulseConfigAnalog1, tsPulseConfigAnalog2, tsPulseConfigAnalog3, tsPulseConfigAnalog4, tsPulseConfigAnalog5, tsPulseConfigAnalog6 };
            tsI2C_Config = new List<HorizontalToggleSwitch> { tsSettingsSensorPulse7, tsSettingsSensorPulse8, tsSettingsSensorPulse9, tsSettingsSensorPulse10, tsSettingsSensorI2C };
            cbI2CSensorSelection = new List<CheckBox> { cbSensorI2cSelection0, cbSensorI2cSelection1 };

            // Row i of the I2C live reading shows float i of a sensor data report.
            _sensorReadingVarLabels = new List<Label> { lblSensorI2cLiveReadingVar0, lblSensorI2cLiveReadingVar1, lblSensorI2cLiveReadingVar2, lblSensorI2cLiveReadingVar3, lblSensorI2cLiveReadingVar4, lblSensorI2cLiveReadingVar5, lblSensorI2cLiveReadingVar6 };
            _sensorReadingValLabels = new List<Label> { lblSensorI2cLiveReadingVal0, lblSensorI2cLiveReadingVal1, lblSensorI2cLiveReadingVal2, lblSensorI2cLiveReadingVal3, lblSensorI2cLiveReadingVal4, lblSensorI2cLiveReadingVal5, lblSensorI2cLiveReadingVal6 };

            _rs232Variable = new List<Label> { lblSettingsSensorRS232Variable_1, lblSettingsSensorRS232Variable_2, lblSettingsSensorRS232Variable_3, lblSettingsSensorRS232Variable_4,
                                               lblSettingsSensorRS232Variable_5, lblSettingsSensorRS232Variable_6, lblSettingsSensorRS232Variable_7, lblSettingsSensorRS232Variable_8,
                                               lblSettingsSensorRS232Variable_9, lblSettingsSensorRS232Variable_10, lblSettingsSensorRS232Variable_11, lblSettingsSensorRS232Variable_12,
                                               lblSettingsSensorRS232Variable_13, lblSettingsSensorRS232Variable_14, lblSettingsSensorRS232Variable_15, lblSettingsSensorRS232Variable_16 };
            _rs232Values = new List<Label> { lblSettingsSensorRS232Value_1, lblSettingsSensorRS232Value_2, lblSettingsSensorRS232Value_3, lblSettingsSensorRS232Value_4,
                                             lblSettingsSensorRS232Value_5, lblSettingsSensorRS232Value_6, lblSettingsSensorRS232Value_7, lblSettingsSensorRS232Value_8,
                                             lblSettingsSensorRS232Value_9, lblSettingsSensorRS232Value_10, lblSettingsSensorRS232Value_11, lblSettingsSensorRS232Value_12,
                                             lblSettingsSensorRS232Value_13, lblSettingsSensorRS232Value_14, lblSettingsSensorRS232Value_15, lblSettingsSensorRS232Value_16 };

            // Port settings: baud rate, configuration, then terminator where the port has one.
            cbRS232Config = new ComboBox[] { cbSettingsRS232BaudRate, cbSettingsRS232Config, cbSettingsRS232Terminator };
            cbRS232StringConfig = new ComboBox[] { cbSettingsSensorRS232_0, cbSettingsSensorRS232_1, cbSettingsSensorRS232_2, cbSettingsSensorRS232_3 };
            cbRS485Config = new ComboBox[] { cbSettingsRS485BaudRate, cbSettingsRS485Config };
            cbUart1Config = new ComboBox[] { cbSettingsUart1BaudRate, cbSettingsUart1Config, cbSettingsUART1Terminator };
            cbUart2Config = new ComboBox[] { cbSettingsUart2BaudRate, cbSettingsUart2Config, cbSettingsUART2Terminator };
            cbUart3Config = new ComboBox[] { cbSettingsUart3BaudRate, cbSettingsUart3Config, cbSettingsUART3Terminator };
            cbUart1StringConfig = new ComboBox[] { cbSettingsSensorUart1_0, cbSettingsSensorUart1_1, cbSettingsSensorUart1_2, cbSettingsSensorUart1_3 };
            cbUart2StringConfig = new ComboBox[] { cbSettingsSensorUart2_0, cbSettingsSensorUart2_1, cbSettingsSensorUart2_2, cbSettingsSensorUart2_3 };
            cbUart3StringConfig = new ComboBox[] { cbSettingsSensorUart3_0, cbSettingsSensorUart3_1, cbSettingsSensorUart3_2, cbSettingsSensorUart3_3 };

            // The three UART pages share one variable table.
            _uartVariable = new List<Label> { lblSettingsSensorUART1Variable_1, lblSettingsSensorUART1Variable_2, lblSettingsSensorUART1Variable_3, lblSettingsSensorUART1Variable_4,
                                              lblSettingsSensorUART1Variable_5, lblSettingsSensorUART1Variable_6, lblSettingsSensorUART1Variable_7, lblSettingsSensorUART1Variable_8,
                                              lblSettingsSensorUART1Variable_9, lblSettingsSensorUART1Variable_10, lblSettingsSensorUART1Variable_11, lblSettingsSensorUART1Variable_12,
                                              lblSettingsSensorUART1Variable_13, lblSettingsSensorUART1Variable_14, lblSettingsSensorUART1Variable_15, lblSettingsSensorUART1Variable_16 };
            _uartValues = new List<Label> { lblSettingsSensorUART1Value_1, lblSettingsSensorUART1Value_2, lblSettingsSensorUART1Value_3, lblSettingsSensorUART1Value_4,
                                            lblSettingsSensorUART1Value_5, lblSettingsSensorUART1Value_6, lblSettingsSensorUART1Value_7, lblSettingsSensorUART1Value_8,
                                            lblSettingsSensorUART1Value_9, lblSettingsSensorUART1Value_10, lblSettingsSensorUART1Value_11, lblSettingsSensorUART1Value_12,
                                            lblSettingsSensorUART1Value_13, lblSettingsSensorUART1Value_14, lblSettingsSensorUART1Value_15, lblSettingsSensorUART1Value_16 };
        }
        private void GeneratArrayAdvanced()
        {
            // The number in each name is the bit it stands for.
            cbSystemConfig = new List<CheckBox> { cbSystemConfig_0, cbSystemConfig_1, cbSystemConfig_2, cbSystemConfig_3, cbSystemConfig_4, cbSystemConfig_5 };
            cbSensorPowerDownConfig = new List<CheckBox> { cbDisablePowerDown_0, cbDisablePowerDown_1, cbDisablePowerDown_2, cbDisablePowerDown_3, cbDisablePowerDown_4 };
            // Output 1 takes the highest nibble of the PWM strength word.
            cbPwmStrength = new ComboBox[] { cbSettingsOutputConifgPWM1, cbSettingsOutputConifgPWM2, cbSettingsOutputConifgPWM3, cbSettingsOutputConifgPWM4 };
        }
        private void GenerateArrayTelementry()
        {
            // Connection steps in order: sampler, network, server.
            _pbTelemtry = new ProgressBar[] { pbarSettingsTelemetryConnectedSampler, pbarSettingsTelemetryConnectedNetwork, pbarSettingsTelemetryConnectedServer };
            cbCellularConfig = new List<CheckBox> { cbCellularConfig_0, cbCellularConfig_1, cbCellularConfig_2, cbCellularConfig_3, cbCellularConfig_4, cbCellularConfig_5,
                                                    cbCellularConfig_6, cbCellularConfig_7, cbCellularConfig_8, cbCellularConfig_9, cbCellularConfig_10 };
        }

        #endregion Control arrays

        #region Init

        private void InitModule()
        {
            // The four module types in the same order in every list: bit i of EEPROM_MODULE and
            // nibble i of EEPROM_MODULE_AMOUNT (highest first) belong to entry i.
            tsModuleEnable = new List<HorizontalToggleSwitch> { tsModuleEnableAquaMate, tsModuleEnableMultiRelay, tsModuleEnableAutoSampler, tsModuleEnableMultiPlexer };
            pbModuleEnable = new ProgressBar[] { pbModuleEnableAquaMate, pbModuleEnableMultiRelay, pbModuleEnableAutoSampler, pbModuleEnableMultiPlexer };
            cbModuleAmount = new ComboBox[] { cbModuleAmountAquaMate, cbModuleAmountMultiRelay, cbModuleAmountAutoSampler, cbModuleAmountMultiPlexer };
            pbModuleAmount = new ProgressBar[] { pbModuleAmountAquaMate, pbModuleAmountMultiRelay, pbModuleAmountAutoSampler, pbModuleAmountMultiPlexer };

            // Index is the valve or position number.
            tsAquaMateValve = new List<HorizontalToggleSwitch> { tsAquaMateValve0, tsAquaMateValve1, tsAquaMateValve2, tsAquaMateValve3, tsAquaMateValve4, tsAquaMateValve5, tsAquaMateValve6,
                                                                 tsAquaMateValve7, tsAquaMateValve8, tsAquaMateValve9, tsAquaMateValve10, tsAquaMateValve11, tsAquaMateValve12 };
            pbModuleRelayPos = new ProgressBar[] { pbModuleRelayPos0, pbModuleRelayPos1, pbModuleRelayPos2, pbModuleRelayPos3, pbModuleRelayPos4, pbModuleRelayPos5, pbModuleRelayPos6, pbModuleRelayPos7,
                                                   pbModuleRelayPos8, pbModuleRelayPos9, pbModuleRelayPos10, pbModuleRelayPos11, pbModuleRelayPos12, pbModuleRelayPos13, pbModuleRelayPos14, pbModuleRelayPos15 };
            // Positions 0 to 12. A position past the end is the switch shown by the Pos8/Pos9 pair.
            pbModuleTreeFluxPos = new ProgressBar[] { pbModuleTreeFluxPos0, pbModuleTreeFluxPos1, pbModuleTreeFluxPos2, pbModuleTreeFluxPos3, pbModuleTreeFluxPos4, pbModuleTreeFluxPos5, pbModuleTreeFluxPos6,
                                                      pbModuleTreeFluxPos7, pbModuleTreeFluxPos8, pbModuleTreeFluxPos9, pbModuleTreeFluxPos10, pbModuleTreeFluxPos11, pbModuleTreeFluxPos12 };
            // Positions 1 to 6 at indices 0 to 5, and their inverted twins six slots further on.
            pbModuleMultiPlexerPos = new ProgressBar[] { pbModuleMultiPlexerPos1, pbModuleMultiPlexerPos2, pbModuleMultiPlexerPos3, pbModuleMultiPlexerPos4, pbModuleMultiPlexerPos5, pbModuleMultiPlexerPos6,
                                                         pbModuleMultiPlexerPos1Inv, pbModuleMultiPlexerPos2Inv, pbModuleMultiPlexerPos3Inv, pbModuleMultiPlexerPos4Inv, pbModuleMultiPlexerPos5Inv, pbModuleMultiPlexerPos6Inv };

            // An amount and a module address each fit one nibble, so the item index is the value
            // from 0 to 15.
            ComboBox[] addressBoxes = { cbModuleHomeChangeAddressNew, cbRelayModuleManualAddress, cbTreeFluxDataRequestAddress, cbTreeFluxAdvancedAddress, cbTreeFluxManualAddress, cbModuleMultiPlexerManualAddress };
            for (int i = 0; i < 16; i++)
            {
                foreach (ComboBox comboBox in cbModuleAmount.Concat(addressBoxes))
                {
                    comboBox.Items.Add(i.ToString());
                }
            }

            // Calibration variables 1 to 4, each with a low, mid and high point, as in the
            // MODULE_CMD_CALIBRATE_n_LOW/MID/HIG sub-commands.
            PopulateComboBoxes(new[] { cbModuleTreeFluxCalibrationVariable }, new[] { "1", "2", "3", "4" });
            PopulateComboBoxes(new[] { cbModuleTreeFluxCalibrationPoint }, new[] { "Low", "Mid", "High" });
            // The manual switches send the selected address, so they start on the first one. (The
            // calibration variable above already moved the TreeFlux addresses to it.)
            cbRelayModuleManualAddress.SelectedIndex = 0;
            cbModuleMultiPlexerManualAddress.SelectedIndex = 0;
        }

        /// <summary>
        /// The live reading rows are named "Value 1" and up until a sensor names them, as the
        /// Modbus tiles are.
        /// </summary>
        private void InitI2C()
        {
            for (int i = 0; i < _sensorReadingVarLabels.Count; i++)
            {
                _sensorReadingVarLabels[i].Content = $"Value {i + 1}";
                _sensorReadingValLabels[i].Content = "";
            }

            // One live data entry per selectable sensor, in the same order.
            cbSensorI2cLiveDataSelection.Items.Clear();
            foreach (CheckBox sensor in cbI2CSensorSelection)
            {
                cbSensorI2cLiveDataSelection.Items.Add(sensor.Content);
            }
        }

        /// <summary>
        /// Every box gets the same options and starts on the first one.
        /// </summary>
        private void PopulateComboBoxes(ComboBox[] comboBoxes, string[] options)
        {
            foreach (ComboBox comboBox in comboBoxes)
            {
                comboBox.Items.Clear();
                foreach (string option in options)
                {
                    comboBox.Items.Add(option);
                }
                comboBox.SelectedIndex = 0;
            }
        }

        #endregion Init

        #region Reset

        /// <summary>
        /// The Reset methods empty the progress bars of their page, so a full bar only ever shows a
        /// value received from the connected device.
        /// </summary>
        private void ResetUserDef()
        {
            pbUserDef.Value = 0;

            pBarBasicUserDefParam1.Value = 0;
            pBarBasicUserDefParam2.Value = 0;
            pBarBasicUserDefParam3.Value = 0;
            pBarBasicUserDefParam4.Value = 0;
            pBarBasicUserDefParam5.Value = 0;
            pBarBasicUserDefParam6.Value = 0;
            pBarBasicUserDefParam7.Value = 0;
            pBarBasicUserDefParam8.Value = 0;
            pBarBasicUserDefParam9.Value = 0;
            pBarBasicUserDefParam10.Value = 0;
            pBarBasicUserDefParam11.Value = 0;
            pBarBasicUserDefParam12.Value = 0;
        }
        private void ResetSensor()
        {
            pbarSettingsSensorConfig.Value = 0;
            pbSettingsSensorAnalog1.Value = 0;
            pbPulseConfigAnalog.Value = 0;

            pbSettingsSensorI2C.Value = 0;
            pbSensorI2cSelection.Value = 0;

            pbSettingsRS232Config.Value = 0;
            pbSettingsR232StringConfig.Value = 0;
            pbSettingsRS232Variables.Value = 0;

            pbSettingsSensorSDI12Commands.Value = 0;

            pbSettingsUart1Config.Value = 0;
            pbSettingsUart2Config.Value = 0;
            pbSettingsUart3Config.Value = 0;
            pbSettingsSensorUart1StringConfig.Value = 0;
            pbSettingsSensorUart2StringConfig.Value = 0;
            pbSettingsSensorUart3StringConfig.Value = 0;
            pbSettingsUart1Variables.Value = 0;
            pbSettingsUart2Variables.Value = 0;
            pbSettingsUart3Variables.Value = 0;

            pbSettingsRS485Config.Value = 0;
            pbModbusConfig.Value = 0;

            pbSettingsAnalogVoltage1_1.Value = 0;
            pbSettingsAnalogVoltage1_2.Value = 0;
            pbSettingsAnalogVoltage1_3.Value = 0;
            pbSettingsAnalogVoltage2_1.Value = 0;
            pbSettingsAnalogVoltage2_2.Value = 0;
            pbSettingsAnalogVoltage2_3.Value = 0;
            pbSettingsAnalogVoltageAnalytics1.Value = 0;
            pbSettingsAnalogVoltageAnalytics2.Value = 0;
            pbSettingsAnalogVoltageAnalytics3.Value = 0;
            pbSettingsAnalogVoltageAnalytics4.Value = 0;
            pbSettingsAnalogVoltageAnalytics5.Value = 0;

            ClearCalibration();
        }
        private void ResetOutput()
        {
            for (int i = 0; i < pbOutput.Length; i++)
            {
                pbOutput[i].Value = 0;
            }
            pbSettingsOutputConifgPWM.Value = 0;
        }
        private void ResetTelemetry()
        {
            for (int i = 0; i < _pbTelemtry.Length; i++)
            {
                _pbTelemtry[i].Value = 0;
            }
            pbarSettingsTelemetry.Value = 0;
            pbCellularConfig.Value = 0;
        }
        private void ResetAdvanced()
        {
            pbSystemConfig.Value = 0;
            pbDisablePowerDown.Value = 0;
            pbLowVoltage.Value = 0;
        }
        private void ResetModule()
        {
            foreach (ProgressBar bar in pbModuleEnable.Concat(pbModuleAmount).Concat(pbModuleRelayPos).Concat(pbModuleTreeFluxPos).Concat(pbModuleMultiPlexerPos))
            {
                bar.Value = 0;
            }

            // The AquaMate and TreeFlux settings of the basic page
            pbAquaMateSampleNumber.Value = 0;
            pbAquaMateSampleNumber1.Value = 0;
            pbBasicAquaMatePumpDelay.Value = 0;
            pBarBasicTreeFluxSampleBags.Value = 0;
            pBarBasicTreeFluxFlushTime.Value = 0;
            pBarBasicTreeFluxEquilibrationTime.Value = 0;
            pBarBasicTreeFluxFlushBag.Value = 0;
            pBarBasicTreeFluxPurgeTime.Value = 0;
            pBarBasicTreeFluxMaxRelease.Value = 0;
        }

        #endregion Reset

        #region Show and hide

        /// <summary>
        /// The advanced items: the SD files past the first three with upload and format, the
        /// module advanced page and the telemetry debug page.
        /// </summary>
        private void ShowHideAdvanced(Visibility _visibility)
        {
            ShowHideSD(_visibility);
            tiModuleAdvanced.Visibility = _visibility;
            tiSettingsTelemetryDebug.Visibility = _visibility;
        }

        /// <summary>
        /// Hides the module pages that a sampler mode shows; the admin relay page is left as it
        /// is.
        /// </summary>
        private void HideModules()
        {
            tiModuleAquaMate.Visibility = Visibility.Collapsed;
            tiModuleAutoSampler8.Visibility = Visibility.Collapsed;
        }

        #endregion Show and hide

        #region Menu

        /// <summary>
        /// Connect is offered where no connection is open, and disconnect where one is.
        /// </summary>
        private void SetSubMenuConnectionState()
        {
            ShowUSBConnect(!Program.connected);
            ShowRemoteConnect(!connectedMqtt);
        }

        /// <summary>
        /// Highlights the main menu button of the page named tabItemName and clears the others. A
        /// name without a button, such as the settings home "tiSettings", clears them all.
        /// </summary>
        private void setMainUntActiveItems(string tabItemName)
        {
            (string page, Button button)[] menuItems =
            {
                (nameof(tiSettingsBasics), btnBasicSettings),
                (nameof(tiSettingsSensor), btnSensorSettings),
                (nameof(tiSettingsOutput), btnOutputSettings),
                (nameof(tiSettingsTelemetry), btnTelemtrySettings),
                (nameof(tiSettingsAdvanced), btnAdvancedSettings)
            };

            foreach ((string page, Button button) in menuItems)
            {
                // Same highlight as a selected data tile, so it follows theme switches.
                if (page == tabItemName)
                    button.SetResourceReference(Control.ForegroundProperty, "BrightBlueBELLERO");
                else
                    button.ClearValue(Control.ForegroundProperty);
            }
        }

        /// <summary>
        /// Asks for the switch state of the outputs and their PWM strength; the replies fill the
        /// output page.
        /// </summary>
        private void SerialRequestConfigureOutputs()
        {
            UsbSendCommand(UsbCommands.USB_CMD_OUTPUT, (byte)OutputSubCommand.OUTPUT_CMD_STATUS);
            ReadEEprom((ushort)EEPROM_TABLE.EEPROM_PWM_STRENGTH);
        }

        /// <summary>
        /// Reads the settings that the selected sampler mode shows on the basic page; each reply
        /// fills its box through HandleEEPROM.
        /// </summary>
        private void SerialSpecialBasicSettings_LoadSelected()
        {
            EEPROM_TABLE[] addresses;
            switch ((SamplerMode)cbSamplerMode.SelectedIndex)
            {
                case SamplerMode.SM_USER_DEF:
                    addresses = new[] { EEPROM_TABLE.EEPROM_UD_PARAMETER_1, EEPROM_TABLE.EEPROM_UD_PARAMETER_2, EEPROM_TABLE.EEPROM_UD_PARAMETER_3,
                                        EEPROM_TABLE.EEPROM_UD_PARAMETER_4, EEPROM_TABLE.EEPROM_UD_PARAMETER_5, EEPROM_TABLE.EEPROM_UD_PARAMETER_6,
                                        EEPROM_TABLE.EEPROM_UD_PARAMETER_7, EEPROM_TABLE.EEPROM_UD_PARAMETER_8, EEPROM_TABLE.EEPROM_UD_PARAMETER_9,
                                        EEPROM_TABLE.EEPROM_UD_PARAMETER_10, EEPROM_TABLE.EEPROM_UD_PARAMETER_11, EEPROM_TABLE.EEPROM_UD_PARAMETER_12 };
                    break;
                case SamplerMode.SM_AQUA_MATE:
                    addresses = new[] { EEPROM_TABLE.EEPROM_SENSOR_READ_TIME, EEPROM_TABLE.EEPROM_MAX_FILL_TIME_AM, EEPROM_TABLE.EEPROM_PURGE_TIME_AM,
                                        EEPROM_TABLE.EEPROM_SAMPLE_NUMBERS, EEPROM_TABLE.EEPROM_PUMP_DELAY };
                    break;
                case SamplerMode.SM_TREE_FLUX:
                    addresses = new[] { EEPROM_TABLE.EEPROM_SENSOR_READ_TIME, EEPROM_TABLE.EEPROM_TF_SAMPLE_BAGS, EEPROM_TABLE.EEPROM_TF_FLUSH_TIME,
                                        EEPROM_TABLE.EEPROM_TF_EQUILIBRATION_TIME, EEPROM_TABLE.EEPROM_TF_FLUSH_BAG, EEPROM_TABLE.EEPROM_TF_PURGE_TIME,
                                        EEPROM_TABLE.EEPROM_TF_SAMPLE_TIME };
                    break;
                // No selection (-1) reads nothing.
                default:
                    return;
            }

            foreach (EEPROM_TABLE address in addresses)
            {
                ReadEEprom((ushort)address);
            }
        }

        #endregion Menu

        #region Remote

        /// <summary>
        /// Topics are "device id/name", the device id being the token of the selected device, so
        /// commands go to "id/cmd" and the replies come from "id/data".
        /// </summary>
        private string GetMqttTopic(string _topic)
        {
            return Program.MqttToken[_remoteDevice] + "/" + _topic;
        }

        /// <summary>
        /// The device the remote session connected to. It stays fixed until the session ends, even
        /// when another device is chosen meanwhile.
        /// </summary>
        private int _remoteDevice = -1;

        /// <summary>
        /// Publishes one value as the JSON message the device reads, {"variable": ..., "value":
        /// ...}, to the device's topic _topic.
        /// </summary>
        private async Task PublishMqttValueAsync(string _topic, string _variable, string _value, bool _retain)
        {
            var applicationMessage = new MqttApplicationMessageBuilder()
                .WithTopic(GetMqttTopic(_topic))
                .WithPayload(AssembleJsonMessage(_variable, _value))
                .WithRetainFlag(_retain)
                .Build();
            await mqttClient.PublishAsync(applicationMessage, cts.Token);
        }

        private void AddRemoteDebug(string _message)
        {
            Logger.Log(_message);
            // Sends can come from the receive thread (the ACKs), so the monitor is written on the
            // UI thread.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                tbSerialMonitor.AppendText(_message + "\r\n");
                if (tsAutoScrollSerial.IsChecked == true)
                    tbSerialMonitor.ScrollToEnd();
            }));
        }

        /// <summary>
        /// Connects to the server of the device chosen in cbSubMenuRemote with its user name and
        /// password, or disconnects when connected. With "Add new" chosen, the button reads "Add"
        /// and opens the device list instead.
        /// </summary>
        private async void btnsubMenuRemoteConnect_Click(object sender, RoutedEventArgs e)
        {
            if (connectedMqtt)
            {
                // The handler is removed before cancelling so no message is parsed after the
                // disconnect.
                mqttClient.ApplicationMessageReceivedAsync -= MqttClient_RemoteMessageReceivedAsync;
                cts.Cancel();       //cancel mqtt connection
                connectedMqtt = false;
                cbSubMenuRemote.IsEnabled = true;
                EnableConnect(0);
                lblUIonline.Content = "offline";
                lblUIonline.Foreground = System.Windows.Media.Brushes.Black;
                AddRemoteDebug("MQTT disconnected");
                return;
            }

            if (btnsubMenuRemoteConnect.Content?.ToString() == "Add")
            {
                DeviceSelector deviceSelector = new DeviceSelector();
                deviceSelector.ShowDialog();
                LoadTelemtryDevices();
                // -1 means the selector closed without a choice.
                if (Program.selectedDevices != -1)
                    btnsubMenuRemoteConnect.Content = "Connect";
                return;
            }

            int device = Program.selectedDevices;
            if (device < 0 || device >= Program.MqttToken.Count)
            {
                MessageBox.Show("Select a device first.", "Remote connect", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // This clears the previous device's values before a new connection is tried.
            ResetSmartConfig();

            cts = new CancellationTokenSource();
            CancellationToken token = cts.Token;

            mqttFactory = new MqttClientFactory();
            mqttClient = mqttFactory.CreateMqttClient();
            // Cancelling cts disposes the client; the disconnect branch above relies on this to
            // close the session.
            IMqttClient client = mqttClient;
            token.Register(delegate
            {
                client.Dispose();
            });
            mqttClient.ApplicationMessageReceivedAsync += MqttClient_RemoteMessageReceivedAsync;

            try
            {
                // A blank server takes the default host that DeviceSelector gives such a device.
                string server = string.IsNullOrWhiteSpace(Program.MqttServer[device]) ? "mqtt.devicehub.example" : Program.MqttServer[device];
                // TLS on port 8883 with the device's own user name and password.
                var mqttClientOptions = new MqttClientOptionsBuilder()
                    .WithTcpServer(server, 8883)
                    .WithCredentials(Program.MqttUserName[device], Program.MqttPassword[device])
                    .WithTlsOptions(o => o.UseTls())
                    .Build();
                _remoteDevice = device;
                await mqttClient.ConnectAsync(mqttClientOptions, token);
                await mqttClient.SubscribeAsync(new MqttTopicFilterBuilder().WithTopic(GetMqttTopic("data")).Build(), token);

                connectedMqtt = true;
                // The device stays fixed while connected, since the topics are built from it.
                cbSubMenuRemote.IsEnabled = false;
                EnableConnect(2);
                AddRemoteDebug($"MQTT connected:\n" +
                               $"Server: {server}\n" +
                               $"Topic: {GetMqttTopic("data")}");
            }
            catch (Exception)
            {
                mqttClient.ApplicationMessageReceivedAsync -= MqttClient_RemoteMessageReceivedAsync;
                cts.Cancel();
                MessageBox.Show("No internet access or it has been blocked by the firewall.\nCouldn't connect to the service", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Replies carry the same frames as the serial link and go through the same parser. They
        /// arrive the way SendFramedMessage publishes: the frame as Base64 text in the "value" of
        /// the JSON message. This runs on the MQTT client's thread, like DataReceivedHandler on
        /// the serial thread.
        /// </summary>
        private Task MqttClient_RemoteMessageReceivedAsync(MqttApplicationMessageReceivedEventArgs e)
        {
            byte[] payload;
            try
            {
                using JsonDocument message = JsonDocument.Parse(e.ApplicationMessage.Payload);
                payload = Convert.FromBase64String(message.RootElement.GetProperty("value").GetString());
            }
            catch (Exception)
            {
                // A message that holds no frame is ignored.
                return Task.CompletedTask;
            }

            // A retained reply is delivered again on every subscribe; it is parsed only the first
            // time.
            if (e.ApplicationMessage.Retain)
            {
                string key = e.ApplicationMessage.Topic + ":" + Convert.ToBase64String(payload);
                lock (_processedMqttMessagesLock)
                {
                    if (!_processedMqttMessages.Add(key))
                        return Task.CompletedTask;
                }
            }

            try
            {
                lock (_inputBufferLock)
                {
                    _inputBuffer.AddRange(payload);

                    ParseIncomingFrames();
                }
            }
            catch (Exception)
            {
                // As on the serial link, a failure drops every partial frame and parsing resyncs
                // on the next 0xAA.
                lock (_inputBufferLock)
                {
                    _inputBuffer.Clear();
                }
            }

            return Task.CompletedTask;
        }

        #endregion Remote
    }
}
