namespace SmartConfig_WPF
{
    public partial class MainWindow : Window
    {
        #region UART

        /// <summary>
        /// UART 1 to 3 share the methods below. The number picks the controls, the EEPROM words and
        /// the SD file of that port; index 0 of each list is UART 1.
        /// </summary>
        private void UartConfigChanged(int _uart)
        {
            ProgressBar[] bars = { pbSettingsUart1Config, pbSettingsUart2Config, pbSettingsUart3Config };
            bars[_uart - 1].Value = 0;
        }

        private void SaveUartConfig(int _uart)
        {
            ComboBox[][] boxes = { cbUart1Config, cbUart2Config, cbUart3Config };
            EEPROM_TABLE[] addresses = { EEPROM_TABLE.EEPROM_UART1_CONFIG, EEPROM_TABLE.EEPROM_UART2_CONFIG, EEPROM_TABLE.EEPROM_UART3_CONFIG };

            UartConfigChanged(_uart);
            // Baud rate, config and terminator go into one word, one nibble each from the top, the
            // way HandleEEPROM spreads it back over the same boxes.
            WriteEEprom((ushort)addresses[_uart - 1], ConvertComboBoxesToUShort(boxes[_uart - 1]));
        }

        private void UartStringConfigChanged(int _uart)
        {
            ProgressBar[] bars = { pbSettingsSensorUart1StringConfig, pbSettingsSensorUart2StringConfig, pbSettingsSensorUart3StringConfig };
            bars[_uart - 1].Value = 0;
        }

        private void SaveUartStringConfig(int _uart)
        {
            ComboBox[][] boxes = { cbUart1StringConfig, cbUart2StringConfig, cbUart3StringConfig };
            EEPROM_TABLE[] addresses = { EEPROM_TABLE.EEPROM_UART1_SETTING, EEPROM_TABLE.EEPROM_UART2_SETTING, EEPROM_TABLE.EEPROM_UART3_SETTING };

            UartStringConfigChanged(_uart);
            WriteEEprom((ushort)addresses[_uart - 1], ConvertComboBoxesToUShort(boxes[_uart - 1]));
        }

        private void UartVariablesChanged(int _uart)
        {
            ProgressBar[] bars = { pbSettingsUart1Variables, pbSettingsUart2Variables, pbSettingsUart3Variables };
            bars[_uart - 1].Value = 0;
        }

        private void SaveUartVariables(int _uart)
        {
            TextBox[][] boxes =
            {
                new[] { tbUart1VariableHeader, tbUart1Data, tbUart1Wipe, tbUart1Exclude },
                new[] { tbUart2VariableHeader, tbUart2Data, tbUart2Wipe, tbUart2Exclude },
                new[] { tbUart3VariableHeader, tbUart3Data, tbUart3Wipe, tbUart3Exclude },
            };

            UartVariablesChanged(_uart);
            SaveVariablesFile(UartFile(_uart), boxes[_uart - 1]);
        }

        private void LoadUartVariables(int _uart)
        {
            UartVariablesChanged(_uart);
            LoadSDFile(UartFile(_uart));
        }

        /// <summary>
        /// The UART files follow each other: SD_FILE_UART_1 to SD_FILE_UART_3.
        /// </summary>
        private byte UartFile(int _uart)
        {
            SdFiles[] files = { SdFiles.SD_FILE_UART_1, SdFiles.SD_FILE_UART_2, SdFiles.SD_FILE_UART_3 };
            return (byte)files[_uart - 1];
        }

        /// <summary>
        /// The manual command and the continuous read go to the UART chosen in
        /// cbSelectionTestUart. With nothing selected, UART 1 is used, the port the continuous
        /// read switch is named for.
        /// </summary>
        private UsbCommands SelectedTestUart()
        {
            UsbCommands[] commands = { UsbCommands.USB_CMD_UART_1, UsbCommands.USB_CMD_UART_2, UsbCommands.USB_CMD_UART_3 };
            return commands[Math.Max(0, cbSelectionTestUart.SelectedIndex)];
        }

        private void cbUart1Config_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UartConfigChanged(1);
        }
        private void cbUart2Config_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UartConfigChanged(2);
        }
        private void cbUart3Config_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UartConfigChanged(3);
        }

        private void btnSaveUart1Config_Click(object sender, RoutedEventArgs e)
        {
            SaveUartConfig(1);
        }
        private void btnSaveUart2Config_Click(object sender, RoutedEventArgs e)
        {
            SaveUartConfig(2);
        }
        private void btnSaveUart3Config_Click(object sender, RoutedEventArgs e)
        {
            SaveUartConfig(3);
        }

        private void cbUart1StringConfig_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UartStringConfigChanged(1);
        }
        private void cbUart2StringConfig_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UartStringConfigChanged(2);
        }
        private void cbUart3StringConfig_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UartStringConfigChanged(3);
        }

        private void btnSettingsSensorUart3StringConfigSave_Click(object sender, RoutedEventArgs e)
        {
            SaveUartStringConfig(3);
        }

        private void tbUart1VariableHeader_TextChanged(object sender, TextChangedEventArgs e)
        {
            UartVariablesChanged(1);
        }
        private void tbUart2VariableHeader_TextChanged(object sender, TextChangedEventArgs e)
        {
            UartVariablesChanged(2);
        }
        private void tbUart3VariableHeader_TextChanged(object sender, TextChangedEventArgs e)
        {
            UartVariablesChanged(3);
        }

        private void btnSettingsUart1VariablesSave_Click(object sender, RoutedEventArgs e)
        {
            SaveUartVariables(1);
        }
        private void btnSettingsUart2VariablesSave_Click(object sender, RoutedEventArgs e)
        {
            SaveUartVariables(2);
        }
        private void btnSettingsUart3VariablesSave_Click(object sender, RoutedEventArgs e)
        {
            SaveUartVariables(3);
        }

        private void btnSettingsUart1VariablesLoad_Click(object sender, RoutedEventArgs e)
        {
            LoadUartVariables(1);
        }
        private void btnSettingsUart2VariablesLoad_Click(object sender, RoutedEventArgs e)
        {
            LoadUartVariables(2);
        }
        private void btnSettingsUart3VariablesLoad_Click(object sender, RoutedEventArgs e)
        {
            LoadUartVariables(3);
        }

        private void tsSettingsSensorUartContRead_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // 1 starts the continuous read and 0 stops it. Header and data replies fill the UART
            // table.
            if (tsSettingsSensorUART1ContRead.IsChecked == true)
            {
                UsbSendCommand(SelectedTestUart(), (byte)SensorSubCommand.SENSOR_CMD_LIVE, 1);
            }
            else
            {
                UsbSendCommand(SelectedTestUart(), (byte)SensorSubCommand.SENSOR_CMD_LIVE, 0);
            }
        }

        private void btnSendManualCommandUart_Click(object sender, RoutedEventArgs e)
        {
            // The sensor's answer comes back as a response and is shown in the UART monitor.
            if (tbSendManualCommandUART.Text.Length > 0)
            {
                UsbSendCommand(SelectedTestUart(), (byte)SensorSubCommand.SENSOR_CMD_CUSTOM, tbSendManualCommandUART.Text);
            }
        }

        private void btnSettingsSensorUARTMonitorClear_Click(object sender, RoutedEventArgs e)
        {
            tbSettingsSensorUARTMonitor.Text = "";
        }

        private void tsSensor_UART3_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // UART 3 shares channel 3 with analog and pulse: checking it unchecks both.
            if (tsSensorUART3.IsChecked == true)
            {
                tsSettingsSensorAnalog3.IsChecked = false;
                tsSettingsSensorPulse3.IsChecked = false;
            }
            AnalogConfigChanged();
            EnableSensorConfig();
        }

        #endregion UART

        #region Variables files

        /// <summary>
        /// Writes header, data, wipe and exclude as four lines of one SD file, the layout the SD
        /// read splits back into the four boxes. The file is loaded again afterwards, so the boxes
        /// show what the sampler stored and its progress bar fills.
        /// </summary>
        private void SaveVariablesFile(byte _file, TextBox[] _boxes)
        {
            string content = string.Join("\n", _boxes.Select(box => box.Text));
            WriteSDFile(_file, content);
            LoadSDFile(_file);
        }

        #endregion Variables files

        #region RS232

        private void cbSettingsRS232Config_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            pbSettingsRS232Config.Value = 0;
        }

        private void btnSettingsRS232ConfigSave_Click(object sender, RoutedEventArgs e)
        {
            pbSettingsRS232Config.Value = 0;
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_RS232_CONFIG, ConvertComboBoxesToUShort(cbRS232Config));
        }

        private void cbRS232StringConfig_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            pbSettingsR232StringConfig.Value = 0;
        }

        /// <summary>
        /// The string combos go into one word, one nibble each from the top, the way HandleEEPROM
        /// spreads EEPROM_RS232_SETTING back over the same combos.
        /// </summary>
        private void SaveRS232StringConfig()
        {
            pbSettingsR232StringConfig.Value = 0;
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_RS232_SETTING, ConvertComboBoxesToUShort(cbRS232StringConfig));
        }

        private void tbRS232Filter_TextChanged(object sender, TextChangedEventArgs e)
        {
            pbSettingsRS232Variables.Value = 0;
        }

        private void btnSettingsRS232VariablesSave_Click(object sender, RoutedEventArgs e)
        {
            pbSettingsRS232Variables.Value = 0;
            SaveVariablesFile((byte)SdFiles.SD_FILE_RS_232, new[] { tbRS232VariableHeader, tbRS232Data, tbRS232Wipe, tbRS232Exclude });
        }

        private void btnSettingsRS232VariablesLoad_Click(object sender, RoutedEventArgs e)
        {
            pbSettingsRS232Variables.Value = 0;
            LoadSDFile((byte)SdFiles.SD_FILE_RS_232);
        }

        private void btnSendManualCommandRS232_Click(object sender, RoutedEventArgs e)
        {
            // The sensor's answer comes back as a response and is shown in the RS232 monitor.
            if (tbSendManualCommandRS232.Text.Length > 0)
            {
                UsbSendCommand(UsbCommands.USB_CMD_RS_232, (byte)SensorSubCommand.SENSOR_CMD_CUSTOM, tbSendManualCommandRS232.Text);
            }
        }

        private void btnSettingsSensorRS232MonitorClear_Click(object sender, RoutedEventArgs e)
        {
            tbSettingsSensorRS232Monitor.Text = "";
        }

        #endregion RS232

        #region RS485 / Modbus

        private void cbSettingsRS485Config_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            pbSettingsRS485Config.Value = 0;
        }

        private void btnSettingsRS485ConfigSave_Click(object sender, RoutedEventArgs e)
        {
            pbSettingsRS485Config.Value = 0;
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_RS485_CONFIG, ConvertComboBoxesToUShort(cbRS485Config));
        }

        private void tbModbusConfig_TextChanged(object sender, TextChangedEventArgs e)
        {
            pbModbusConfig.Value = 0;
        }

        private void btnModbusConfigSave_Click(object sender, RoutedEventArgs e)
        {
            pbModbusConfig.Value = 0;
            // The whole box is the file. It is loaded again afterwards, as with the variables, so
            // the box shows what the sampler stored.
            WriteSDFile((byte)SdFiles.SD_FILE_RS_485, tbModbusConfig.Text);
            LoadSDFile((byte)SdFiles.SD_FILE_RS_485);
        }

        private void btnModbusConfigLoad_Click(object sender, RoutedEventArgs e)
        {
            pbModbusConfig.Value = 0;
            LoadSDFile((byte)SdFiles.SD_FILE_RS_485);
        }

        private void btnModbusSingleRequest_Click(object sender, RoutedEventArgs e)
        {
            // The answer comes back as a response and is added to both response boxes.
            if (tbModbusSingleRequest.Text.Length > 0)
            {
                UsbSendCommand(UsbCommands.USB_CMD_RS_485, (byte)SensorSubCommand.SENSOR_CMD_CUSTOM, tbModbusSingleRequest.Text);
            }
        }

        private void btnClearModbusLiveData_Click(object sender, RoutedEventArgs e)
        {
            tbModbusLiveData.Text = "";
        }

        private void btnClearModbusResponse_Click(object sender, RoutedEventArgs e)
        {
            // Responses are written to both boxes, so both are cleared.
            tbModbusResponse.Text = "";
            tbModbusResponse2.Text = "";
        }

        #endregion RS485 / Modbus

        #region I2C

        private void tsSettingsSensorI2C_Changed(object sender, RoutedEventArgs e)
        {
            // I2C shares its two lines with pulse inputs 8 and 9: checking I2C unchecks both.
            if (tsSettingsSensorI2C.IsChecked == true)
            {
                tsSettingsSensorPulse8.IsChecked = false;
                tsSettingsSensorPulse9.IsChecked = false;
            }
            pbSettingsSensorI2C.Value = 0;
        }

        private void tsSettingsSensorPulse_Changed(object sender, RoutedEventArgs e)
        {
            // Pulse inputs 7 and 10 share no line with I2C.
            pbSettingsSensorI2C.Value = 0;
        }

        private void tsSettingsSensorPulse8_Changed(object sender, RoutedEventArgs e)
        {
            if (tsSettingsSensorPulse8.IsChecked == true)
            {
                tsSettingsSensorI2C.IsChecked = false;
            }
            pbSettingsSensorI2C.Value = 0;
        }

        private void tsSettingsSensorPulse9_Changed(object sender, RoutedEventArgs e)
        {
            if (tsSettingsSensorPulse9.IsChecked == true)
            {
                tsSettingsSensorI2C.IsChecked = false;
            }
            pbSettingsSensorI2C.Value = 0;
        }

        private void btnSettingsI2CConfigSave_Click(object sender, RoutedEventArgs e)
        {
            pbSettingsSensorI2C.Value = 0;
            // Switch i of tsI2C_Config is bit i of the word.
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_I2C_CONFIG, GetValueFromToggles(tsI2C_Config));
        }

        private void cbSensorI2cSelection0_Changed(object sender, RoutedEventArgs e)
        {
            pbSensorI2cSelection.Value = 0;
        }

        private void btnSensorI2cSelection_Click(object sender, RoutedEventArgs e)
        {
            pbSensorI2cSelection.Value = 0;
            // Box i is bit i, as HandleEEPROM sets the boxes from the word.
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_CONNECTED_I2C, GetValueFromToggles(cbI2CSensorSelection));
        }

        private void btnI2CInitialize_Click(object sender, RoutedEventArgs e)
        {
            UsbSendCommand(UsbCommands.USB_CMD_I2C, (byte)SensorSubCommand.SENSOR_CMD_INIT);
        }

        private void cbSensorI2cLiveDataSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A new sensor is only sent while the live data is on.
            if (tsSensorI2cLiveDataSelection.IsChecked == true)
            {
                I2CLiveData();
            }
        }

        private void tsSensorI2cLiveDataSelection_Changed(object sender, RoutedEventArgs e)
        {
            I2CLiveData();
        }

        /// <summary>
        /// As with the analog live view, the selection is sent 1-based because 0 means off. With
        /// the switch off or nothing selected, 0 is sent and the live data stops.
        /// </summary>
        private void I2CLiveData()
        {
            if (tsSensorI2cLiveDataSelection.IsChecked == true)
            {
                UsbSendCommand(UsbCommands.USB_CMD_I2C, (byte)SensorSubCommand.SENSOR_CMD_LIVE, (uint)(cbSensorI2cLiveDataSelection.SelectedIndex + 1));
            }
            else
            {
                UsbSendCommand(UsbCommands.USB_CMD_I2C, (byte)SensorSubCommand.SENSOR_CMD_LIVE, 0);
            }
        }

        #endregion I2C

        #region Analog and pulse

        private void tsSensorAnalog4_Changed(object sender, RoutedEventArgs e)
        {
            // Channels 4 to 6 have no UART, so analog and pulse only exclude each other.
            if (tsSettingsSensorAnalog4.IsChecked == true)
            {
                tsSettingsSensorPulse4.IsChecked = false;
            }
            AnalogConfigChanged();
        }
        private void tsSensorAnalog5_Changed(object sender, RoutedEventArgs e)
        {
            if (tsSettingsSensorAnalog5.IsChecked == true)
            {
                tsSettingsSensorPulse5.IsChecked = false;
            }
            AnalogConfigChanged();
        }
        private void tsSensorAnalog6_Changed(object sender, RoutedEventArgs e)
        {
            if (tsSettingsSensorAnalog6.IsChecked == true)
            {
                tsSettingsSensorPulse6.IsChecked = false;
            }
            AnalogConfigChanged();
        }
        private void tsSensorPulse3_Changed(object sender, RoutedEventArgs e)
        {
            if (tsSettingsSensorPulse3.IsChecked == true)
            {
                tsSensorUART3.IsChecked = false;
                tsSettingsSensorAnalog3.IsChecked = false;
            }
            AnalogConfigChanged();
        }
        private void tsSensorPulse4_Changed(object sender, RoutedEventArgs e)
        {
            if (tsSettingsSensorPulse4.IsChecked == true)
            {
                tsSettingsSensorAnalog4.IsChecked = false;
            }
            AnalogConfigChanged();
        }
        private void tsSensorPulse5_Changed(object sender, RoutedEventArgs e)
        {
            if (tsSettingsSensorPulse5.IsChecked == true)
            {
                tsSettingsSensorAnalog5.IsChecked = false;
            }
            AnalogConfigChanged();
        }
        private void tsSensorPulse6_Changed(object sender, RoutedEventArgs e)
        {
            if (tsSettingsSensorPulse6.IsChecked == true)
            {
                tsSettingsSensorAnalog6.IsChecked = false;
            }
            AnalogConfigChanged();
        }

        private void btnSettingsAnalogConfigSave_Click(object sender, RoutedEventArgs e)
        {
            pbSettingsSensorAnalog1.Value = 0;
            // Switch i of tsAnalog_Config is bit i, as HandleEEPROM sets the switches from the
            // word.
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_ANALOG_CONFIG, GetValueFromToggles(tsAnalog_Config));
        }

        private void tsPulseConfigAnalog_CheckedChanged(object sender, RoutedEventArgs e)
        {
            pbPulseConfigAnalog.Value = 0;
        }

        private void btnSavePulseConfig_Click(object sender, RoutedEventArgs e)
        {
            pbPulseConfigAnalog.Value = 0;
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_PULSE_CONFIG, GetValueFromToggles(tsPulse_Config));
        }

        private void cbSettingsPulseChannelSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A new channel is only sent while the pulse live view is on.
            if (tsSettingsSensorsLiveViewPulse.IsChecked == true)
            {
                PulseLiveView();
            }
        }

        private void tsSettingsSensorsLiveViewPulse_CheckedChanged(object sender, RoutedEventArgs e)
        {
            PulseLiveView();
        }

        /// <summary>
        /// AnalogSensorLiveViewPulse adds the 0-based channel to 0x18, CH_PULSE_1, so the first
        /// entry shows pulse 1. With the switch off or nothing selected, state 0 turns the live
        /// view off, as for the analog live view.
        /// </summary>
        private void PulseLiveView()
        {
            if (tsSettingsSensorsLiveViewPulse.IsChecked == true && cbSettingsPulseChannelSelection.SelectedIndex >= 0)
            {
                AnalogSensorLiveViewPulse((byte)cbSettingsPulseChannelSelection.SelectedIndex);
            }
            else
            {
                AnalogSensorLiveView(0);
            }
        }

        private void btnResetCounter_Click(object sender, RoutedEventArgs e)
        {
            // Resets the counter of the selected channel, CH_PULSE_1 for the first entry. Nothing
            // is sent while no channel is selected.
            if (cbSettingsPulseChannelSelection.SelectedIndex >= 0)
            {
                uint channel = (uint)SensorChannel.CH_PULSE_1 + (uint)cbSettingsPulseChannelSelection.SelectedIndex;
                UsbSendCommand(UsbCommands.USB_CMD_PULSE, (byte)SensorSubCommand.SENSOR_CMD_RESET, channel);
            }
        }

        #endregion Analog and pulse
    }
}
