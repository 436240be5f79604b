using System;
using System.Windows;
using System.Windows.Controls;
using TextBox = System.Windows.Controls.TextBox;

namespace SmartConfig_WPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Basic Settings User Defined

        /// <summary>
        /// EEPROM address of each user-defined parameter, index 0 for parameter 1. Parameters 1 to
        /// 6 and 7 to 12 sit in two separate runs of the table.
        /// </summary>
        private static readonly EEPROM_TABLE[] userDefParamAddresses =
        {
            EEPROM_TABLE.EEPROM_UD_PARAMETER_1,  EEPROM_TABLE.EEPROM_UD_PARAMETER_2,  EEPROM_TABLE.EEPROM_UD_PARAMETER_3,
            EEPROM_TABLE.EEPROM_UD_PARAMETER_4,  EEPROM_TABLE.EEPROM_UD_PARAMETER_5,  EEPROM_TABLE.EEPROM_UD_PARAMETER_6,
            EEPROM_TABLE.EEPROM_UD_PARAMETER_7,  EEPROM_TABLE.EEPROM_UD_PARAMETER_8,  EEPROM_TABLE.EEPROM_UD_PARAMETER_9,
            EEPROM_TABLE.EEPROM_UD_PARAMETER_10, EEPROM_TABLE.EEPROM_UD_PARAMETER_11, EEPROM_TABLE.EEPROM_UD_PARAMETER_12
        };

        private TextBox[] UserDefParamBoxes()
        {
            return new[] { tbBasicUserDefParam1, tbBasicUserDefParam2, tbBasicUserDefParam3, tbBasicUserDefParam4,
                           tbBasicUserDefParam5, tbBasicUserDefParam6, tbBasicUserDefParam7, tbBasicUserDefParam8,
                           tbBasicUserDefParam9, tbBasicUserDefParam10, tbBasicUserDefParam11, tbBasicUserDefParam12 };
        }

        private ProgressBar[] UserDefParamBars()
        {
            return new[] { pBarBasicUserDefParam1, pBarBasicUserDefParam2, pBarBasicUserDefParam3, pBarBasicUserDefParam4,
                           pBarBasicUserDefParam5, pBarBasicUserDefParam6, pBarBasicUserDefParam7, pBarBasicUserDefParam8,
                           pBarBasicUserDefParam9, pBarBasicUserDefParam10, pBarBasicUserDefParam11, pBarBasicUserDefParam12 };
        }

        /// <summary>
        /// Editing parameter _number (1 to 12) clears its progress bar until it is saved again.
        /// </summary>
        private void UserDefParamChanged(int _number)
        {
            UserDefParamBars()[_number - 1].Value = 0;
        }

        /// <summary>
        /// Writes parameter _number (1 to 12) to its EEPROM address. The text goes through
        /// WriteEEprom, so an empty or non-numeric box throws there and nothing is sent.
        /// </summary>
        private void SaveUserDefParam(int _number)
        {
            UserDefParamBars()[_number - 1].Value = 0;
            WriteEEprom((ushort)userDefParamAddresses[_number - 1], UserDefParamBoxes()[_number - 1].Text);
        }

        private void tbBasicUserDefParam1_TextChanged(object sender, TextChangedEventArgs e) { UserDefParamChanged(1); }
        private void tbBasicUserDefParam2_TextChanged(object sender, TextChangedEventArgs e) { UserDefParamChanged(2); }
        private void tbBasicUserDefParam3_TextChanged(object sender, TextChangedEventArgs e) { UserDefParamChanged(3); }
        private void tbBasicUserDefParam4_TextChanged(object sender, TextChangedEventArgs e) { UserDefParamChanged(4); }
        private void tbBasicUserDefParam5_TextChanged(object sender, TextChangedEventArgs e) { UserDefParamChanged(5); }
        private void tbBasicUserDefParam6_TextChanged(object sender, TextChangedEventArgs e) { UserDefParamChanged(6); }
        private void tbBasicUserDefParam7_TextChanged(object sender, TextChangedEventArgs e) { UserDefParamChanged(7); }
        private void tbBasicUserDefParam8_TextChanged(object sender, TextChangedEventArgs e) { UserDefParamChanged(8); }
        private void tbBasicUserDefParam9_TextChanged(object sender, TextChangedEventArgs e) { UserDefParamChanged(9); }
        private void tbBasicUserDefParam10_TextChanged(object sender, TextChangedEventArgs e) { UserDefParamChanged(10); }
        private void tbBasicUserDefParam11_TextChanged(object sender, TextChangedEventArgs e) { UserDefParamChanged(11); }
        private void tbBasicUserDefParam12_TextChanged(object sender, TextChangedEventArgs e) { UserDefParamChanged(12); }

        private void btnSettingsBasicUserDefParam1_Click(object sender, RoutedEventArgs e) { SaveUserDefParam(1); }
        private void btnSettingsBasicUserDefParam2_Click(object sender, RoutedEventArgs e) { SaveUserDefParam(2); }
        private void btnSettingsBasicUserDefParam3_Click(object sender, RoutedEventArgs e) { SaveUserDefParam(3); }
        private void btnSettingsBasicUserDefParam4_Click(object sender, RoutedEventArgs e) { SaveUserDefParam(4); }
        private void btnSettingsBasicUserDefParam5_Click(object sender, RoutedEventArgs e) { SaveUserDefParam(5); }
        private void btnSettingsBasicUserDefParam6_Click(object sender, RoutedEventArgs e) { SaveUserDefParam(6); }
        private void btnSettingsBasicUserDefParam7_Click(object sender, RoutedEventArgs e) { SaveUserDefParam(7); }
        private void btnSettingsBasicUserDefParam8_Click(object sender, RoutedEventArgs e) { SaveUserDefParam(8); }
        private void btnSettingsBasicUserDefParam9_Click(object sender, RoutedEventArgs e) { SaveUserDefParam(9); }
        private void btnSettingsBasicUserDefParam10_Click(object sender, RoutedEventArgs e) { SaveUserDefParam(10); }
        private void btnSettingsBasicUserDefParam11_Click(object sender, RoutedEventArgs e) { SaveUserDefParam(11); }
        private void btnSettingsBasicUserDefParam12_Click(object sender, RoutedEventArgs e) { SaveUserDefParam(12); }

        #endregion

        #region Basic Settings AquaMate

        private void tbSettingsBasicSampleNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            pbAquaMateSampleNumber.Value = 0;
        }

        private void tbSettingsBasicSampleNumber1_TextChanged(object sender, TextChangedEventArgs e)
        {
            pbAquaMateSampleNumber1.Value = 0;
        }

        private void btnSettingsBasicSamplerNumber_Click(object sender, RoutedEventArgs e)
        {
            SaveSampleNumbers();
        }

        private void btnSettingsBasicSamplerNumber1_Click(object sender, RoutedEventArgs e)
        {
            SaveSampleNumbers();
        }

        /// <summary>
        /// Both sample numbers share one word, so either save button writes both: the first box
        /// goes in the high byte and the second in the low byte, as HandleEEPROM reads them back.
        /// For example, 3 and 5 give 0x0305. byte.Parse throws on an empty or non-numeric box and
        /// on values above 255, and nothing is sent then.
        /// </summary>
        private void SaveSampleNumbers()
        {
            pbAquaMateSampleNumber.Value = 0;
            pbAquaMateSampleNumber1.Value = 0;

            ushort numbers = ConvertTwoUint8ToUint16(byte.Parse(tbSettingsBasicSampleNumber.Text), byte.Parse(tbSettingsBasicSampleNumber1.Text));

            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_SAMPLE_NUMBERS, numbers);
        }

        private void tbBasicAquaMatePumpDelay_TextChanged(object sender, TextChangedEventArgs e)
        {
            pbBasicAquaMatePumpDelay.Value = 0;
        }

        private void btnBasicAquaMatePumpDelay_Click(object sender, RoutedEventArgs e)
        {
            pbBasicAquaMatePumpDelay.Value = 0;
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_PUMP_DELAY, tbBasicAquaMatePumpDelay.Text);
        }

        #endregion

        #region Basic Settings TreeFlux

        private void tbSettingsBasicTreeFluxPurgeTime_TextChanged(object sender, TextChangedEventArgs e)
        {
            pBarBasicTreeFluxPurgeTime.Value = 0;
        }

        private void tbSettingsBasicTreeFluxEquilibrationTime_TextChanged(object sender, TextChangedEventArgs e)
        {
            pBarBasicTreeFluxEquilibrationTime.Value = 0;
        }

        private void tbSettingsBasicTreeFluxFlushBag_TextChanged(object sender, TextChangedEventArgs e)
        {
            pBarBasicTreeFluxFlushBag.Value = 0;
        }

        private void btnSettingsBasicTreeFluxPurgeTime_Click(object sender, RoutedEventArgs e)
        {
            pBarBasicTreeFluxPurgeTime.Value = 0;
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_TF_PURGE_TIME, tbSettingsBasicTreeFluxPurgeTime.Text);
        }

        private void btnSettingsBasicTreeFluxFlushTime_Click(object sender, RoutedEventArgs e)
        {
            pBarBasicTreeFluxFlushTime.Value = 0;
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_TF_FLUSH_TIME, tbSettingsBasicTreeFluxFlushTime.Text);
        }

        private void btnSettingsBasicTreeFluxFlushBag_Click(object sender, RoutedEventArgs e)
        {
            pBarBasicTreeFluxFlushBag.Value = 0;
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_TF_FLUSH_BAG, tbSettingsBasicTreeFluxFlushBag.Text);
        }

        private void btnSettingsBasicTreeFluxEquilibrationTime_Click(object sender, RoutedEventArgs e)
        {
            pBarBasicTreeFluxEquilibrationTime.Value = 0;
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_TF_EQUILIBRATION_TIME, tbSettingsBasicTreeFluxEquilibrationTime.Text);
        }

        /// <summary>
        /// The maximum release time is stored as the TreeFlux sample time, the address HandleEEPROM
        /// shows in this box.
        /// </summary>
        private void btnSettingsBasicTreeFluxMaxRelease_Click(object sender, RoutedEventArgs e)
        {
            pBarBasicTreeFluxMaxRelease.Value = 0;
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_TF_SAMPLE_TIME, tbSettingsBasicTreeFluxMaxRelease.Text);
        }

        #endregion

        #region Basic Settings Telemetry

        private void tbBasicTelemetryUpdateFrequency_TextChanged(object sender, TextChangedEventArgs e)
        {
            pBarBasicTelemetryUpdateFrequency.Value = 0;
        }

        private void btnSettingsBasicTelemetryUpdateFrequency_Click(object sender, RoutedEventArgs e)
        {
            pBarBasicTelemetryUpdateFrequency.Value = 0;
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_UPDATE_FREQUENCY, tbBasicTelemetryUpdateFrequency.Text);
        }

        #endregion

        #region Triggers

        private void cbTriggerRepeating_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            pbTriggerRepeating.Value = 0;
            switch ((TriggerCondition)cbTriggerRepeating.SelectedIndex)
            {
                case TriggerCondition.INSTANT:
                    gTriggerRepeatingTime.Visibility = Visibility.Collapsed;
                    gTriggerRepeatingSensor.Visibility = Visibility.Collapsed;
                    break;

                case TriggerCondition.TIME_BASED:
                    gTriggerRepeatingTime.Visibility = Visibility.Visible;
                    gTriggerRepeatingSensor.Visibility = Visibility.Collapsed;
                    break;

                case TriggerCondition.SENSOR_BASED:
                    gTriggerRepeatingTime.Visibility = Visibility.Collapsed;
                    gTriggerRepeatingSensor.Visibility = Visibility.Visible;
                    break;
                case TriggerCondition.TIME_AND_SENSOR:
                    gTriggerRepeatingTime.Visibility = Visibility.Visible;
                    gTriggerRepeatingSensor.Visibility = Visibility.Visible;
                    break;
                // No selection (-1) or an unknown value hides both the time and the sensor groups.
                default:
                    gTriggerRepeatingTime.Visibility = Visibility.Collapsed;
                    gTriggerRepeatingSensor.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// The start date and time are sent as seconds since 1970 of the local wall-clock time, the
        /// way the time sync sets the device clock. For example, 2025-01-01 at 06:30 gives
        /// 1735713000. Hour and minute text that fails to parse counts as 0. The device confirms
        /// with CLOCK_CMD_SET_START, which fills the bar.
        /// </summary>
        private void btnTriggerInitialTime_Click(object sender, RoutedEventArgs e)
        {
            pbTriggerInitialTime.Value = 0;

            if (dpTriggerInitialTimeDate.SelectedDate == null)
            {
                MessageBox.Show("Select a start date.", "Invalid value", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            int.TryParse(tbTriggerInitialTimeHour.Text, out int hour);
            int.TryParse(tbTriggerInitialTimeMinute.Text, out int minute);

            DateTime start = dpTriggerInitialTimeDate.SelectedDate.Value.Date.AddHours(hour).AddMinutes(minute);
            long unixSeconds = (long)(start - DateTime.UnixEpoch).TotalSeconds;

            UsbSendCommand32(UsbCommands.USB_CMD_CLOCK, (byte)ClockSubCommand.CLOCK_CMD_SET_START, (uint)unixSeconds);
        }

        private void cbTriggerInitialSensorCondition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            pbTriggerInitialSensor.Value = 0;
        }

        private void cbTriggerRepeatingSensorCondition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            pbTriggerRepeatingSensor.Value = 0;
        }

        /// <summary>
        /// Shared by the initial and the repeating condition buttons. Both conditions are packed
        /// into one word, the initial one in the high byte and the repeating one in the low byte,
        /// as with btnTrigger_Click.
        /// </summary>
        private void btnTriggerSensor_Click(object sender, RoutedEventArgs e)
        {
            pbTriggerInitialSensor.Value = 0;
            pbTriggerRepeatingSensor.Value = 0;

            ushort condition = ConvertTwoUint8ToUint16((byte)cbTriggerInitialSensorCondition.SelectedIndex, (byte)cbTriggerRepeatingSensorCondition.SelectedIndex);

            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_TRIGGER_CONDITION, condition);
        }

        private void tbTriggerInitialSensorValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            pbTriggerInitialSensorValue.Value = 0;
        }

        private void tbTriggerRepeatingSensorValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            pbTriggerRepeatingSensorValue.Value = 0;
        }

        /// <summary>
        /// Shared by the initial and the repeating sensor value buttons. Both sensor positions are
        /// packed into one word, the initial one in the high byte and the repeating one in the low
        /// byte. byte.Parse throws on an empty or non-numeric box and on values above 255, and
        /// nothing is sent then.
        /// </summary>
        private void btnTriggerSensorValue_Click(object sender, RoutedEventArgs e)
        {
            pbTriggerInitialSensorValue.Value = 0;
            pbTriggerRepeatingSensorValue.Value = 0;

            ushort position = ConvertTwoUint8ToUint16(byte.Parse(tbTriggerInitialSensorValue.Text), byte.Parse(tbTriggerRepeatingSensorValue.Text));

            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_TRIGGER_POSITION, position);
        }

        private void tbTriggerInitialSensorLowValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            pbTriggerInitialSensorLowValue.Value = 0;
        }

        private void tbTriggerInitialSensorHighValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            pbTriggerInitialSensorHighValue.Value = 0;
        }

        private void tbTriggerRepeatingSensorLowValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            pbTriggerRepeatingSensorLowValue.Value = 0;
        }

        private void tbTriggerRepeatingSensorHighValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            pbTriggerRepeatingSensorHighValue.Value = 0;
        }

        /// <summary>
        /// Index 0 of the low and high trigger values belongs to the initial trigger, and index 1
        /// to the repeating trigger.
        /// </summary>
        private void btnTriggerSensorLowValue_Click(object sender, RoutedEventArgs e)
        {
            pbTriggerInitialSensorLowValue.Value = 0;
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_TRIGGER_VALUE_LOW0, tbTriggerInitialSensorLowValue.Text);
        }

        private void btnTriggerSensorHighValue_Click(object sender, RoutedEventArgs e)
        {
            pbTriggerInitialSensorHighValue.Value = 0;
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_TRIGGER_VALUE_HIGH0, tbTriggerInitialSensorHighValue.Text);
        }

        private void btnTriggerRepeatingSensorLowValue_Click(object sender, RoutedEventArgs e)
        {
            pbTriggerRepeatingSensorLowValue.Value = 0;
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_TRIGGER_VALUE_LOW1, tbTriggerRepeatingSensorLowValue.Text);
        }

        private void btnTriggerRepeatingSensorHighValue_Click(object sender, RoutedEventArgs e)
        {
            pbTriggerRepeatingSensorHighValue.Value = 0;
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_TRIGGER_VALUE_HIGH1, tbTriggerRepeatingSensorHighValue.Text);
        }

        #endregion

        #region User Defined Function

        /// <summary>
        /// No visual programmer ships with this program, so the button only says so.
        /// </summary>
        private void btnOpenVisualProgrammer_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("The visual programmer is not available in this version.", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        private void btnCopyFormula(object sender, RoutedEventArgs e)
        {
            CopyToClipboard(tbBasicFormula);
        }

        /// <summary>
        /// Sends the formula, the test values of parameters A to D and the sensor string, one per
        /// line and as entered. The result box is cleared first; the device's answer is appended
        /// to it.
        /// </summary>
        private void btnTestFormula_Click(object sender, RoutedEventArgs e)
        {
            tbFormulaResult.Text = "";

            string formulaTest = string.Join("\n", tbBasicFormula.Text,
                                                   tbBasicFormulaParameterA.Text,
                                                   tbBasicFormulaParameterB.Text,
                                                   tbBasicFormulaParameterC.Text,
                                                   tbBasicFormulaParameterD.Text,
                                                   tbFormulaSensorString.Text);

            UsbSendCommand(UsbCommands.USB_CMD_FORMULA, (byte)FormulaSubCommand.FORMULA_CMD_TEST, formulaTest);
        }

        #endregion

        #region Output

        /// <summary>
        /// Outputs are numbered 1 to 4. The device's OFF reply carries the same number and clears
        /// pbOutput of that output.
        /// </summary>
        private void SwitchOutputOff(int _output)
        {
            UsbSendCommand(UsbCommands.USB_CMD_OUTPUT, (byte)OutputSubCommand.OUTPUT_CMD_SWITCH_OFF, (uint)_output);
        }

        /// <summary>
        /// The ON reply carries the same number and fills pbOutput of that output.
        /// </summary>
        private void SwitchOutputOn(int _output)
        {
            UsbSendCommand(UsbCommands.USB_CMD_OUTPUT, (byte)OutputSubCommand.OUTPUT_CMD_SWITCH_ON, (uint)_output);
        }

        private void btnSettingsOutputSwitch1Off_Click(object sender, RoutedEventArgs e) { SwitchOutputOff(1); }
        private void btnSettingsOutputSwitch2Off_Click(object sender, RoutedEventArgs e) { SwitchOutputOff(2); }
        private void btnSettingsOutputSwitch3Off_Click(object sender, RoutedEventArgs e) { SwitchOutputOff(3); }
        private void btnSettingsOutputSwitch4Off_Click(object sender, RoutedEventArgs e) { SwitchOutputOff(4); }

        private void cbSettingsOutputConifgPWM_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            pbSettingsOutputConifgPWM.Value = 0;
        }

        #endregion

        #region Telemetry

        /// <summary>
        /// Loads the telemetry configuration file from the SD card; the reply fills the provider,
        /// APN, token, user, password and server boxes and the bar.
        /// </summary>
        private void btnSettingsTelemetryLoadConf_Click(object sender, RoutedEventArgs e)
        {
            pbarSettingsTelemetry.Value = 0;
            LoadSDFile((byte)SdFiles.SD_FILE_IOT);
        }

        private void btnCellularSearchNetwork_Click(object sender, RoutedEventArgs e)
        {
            // Only Yes starts the network scan. No and Cancel send nothing.
            MessageBoxResult _ret = MessageBox.Show($"This operation usually takes between 2 to 5 minutes,\nSwitching the device off during this operation can cause damage.", "Please confirm!", MessageBoxButton.YesNoCancel, MessageBoxImage.Information);
            if (_ret == MessageBoxResult.Yes)
            {
                UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_SEARCH_PROVIDER);
            }
        }

        #endregion

        #region Advanced

        private void tsAdvanced_Checked_Changed(object sender, RoutedEventArgs e)
        {
            if (tsAdvancedOptions.IsChecked)
                ShowHideAdvanced(Visibility.Visible);
            else
                ShowHideAdvanced(Visibility.Collapsed);
        }

        private void tsAdvancedPlotter_Checked_Changed(object sender, RoutedEventArgs e)
        {
            if (tsAdvancedPlotter.IsChecked == false)
                UsbSendCommand(UsbCommands.USB_CMD_LOGGING, (byte)LoggingSubCommand.LOGGING_CMD_PLOTTER_OFF);
            else
                UsbSendCommand(UsbCommands.USB_CMD_LOGGING, (byte)LoggingSubCommand.LOGGING_CMD_PLOTTER_ON);
        }

        #endregion
    }
}
