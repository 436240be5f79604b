/*
 * Code-behind handlers for two settings pages of the main window: a cellular modem page and an
 * advanced page that reads and writes device EEPROM entries and imports, exports or resets
 * settings. Cellular buttons go through UsbSendCommand with the cellular command, mostly passing a
 * literal or user-built AT command string. Advanced buttons pass an EEPROM_TABLE key to ReadEEprom
 * or WriteEEprom, with checkbox groups packed into bitmasks and combo indexes packed into a word.
 * Each progress bar is set to zero when its inputs change or before a load or save.
 */
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;

namespace SmartConfig_WPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

              

        #region "Cellular Config"

      

       

        private void btnCellularSearchProvider_Click(object sender, RoutedEventArgs e)
        {
            // Only Yes sends the search; No and Cancel both close the dialog without sending
            // anything.
            MessageBoxResult _ret = MessageBox.Show($"This operation usually takes between 2 to 5 minutes,\nSwitching the device off during this operation can cause damage.", "Please confirm!", MessageBoxButton.YesNoCancel, MessageBoxImage.Information);
            if (_ret == MessageBoxResult.Yes)
            {
                UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_SEARCH_PROVIDER);
            }
        }

        private void btnCellularChooseProvider_Click(object sender, RoutedEventArgs e)
        {
            // The only check is that the box is not empty; the text goes into the command
            // unchanged, so "26201" becomes "AT+COPS=1,2,26201". In the standard AT set, mode 1
            // selects an operator by hand and format 2 gives it as a numeric ID.
            if (tbCellularProviderID.Text.Length> 0)
            {
                MessageBoxResult _ret = MessageBox.Show($"Applies operator ID {tbCellularProviderID.Text} to the module", "Please confirm!", MessageBoxButton.YesNoCancel);
                if(_ret == MessageBoxResult.Yes)
                {
                    UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_COMMAND, $"AT+COPS=1,2,{tbCellularProviderID.Text}");
                }
            }
            else
            {
                MessageBox.Show($"Please provide an operator ID\nUsually a 5 to 6 digit number", "Information!", MessageBoxButton.OK, MessageBoxImage.Information);
            }
         }

        private void btnCellularChooseProviderAutomaitc_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult _ret = MessageBox.Show($"Set operator selection to automatic ", "Please confirm!", MessageBoxButton.YesNoCancel);
            if (_ret == MessageBoxResult.Yes)
            {
                // AT+COPS=0 hands operator selection back to the module; it needs no ID, only a
                // Yes.
                UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_COMMAND, "AT+COPS=0");
            }
        }

           private void btnCheckConnectedProvider_Click(object sender, RoutedEventArgs e)
        {
                // A query with no confirmation; the module's answer is not read in this method.
                UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_COMMAND, "AT+COPS?");
        }

        private void btnCellularApplyAPN_Click(object sender, RoutedEventArgs e)
        {
            // Uses PDP context 1 with type IP and appends the APN text with no check or quoting,
            // so "internet" becomes "AT+CGDCONT=1,IP,internet".
            UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_COMMAND, $"AT+CGDCONT=1,IP,{tbTempAPN.Text}");
        }

        private void btnCellularSetFlightMode_Click(object sender, RoutedEventArgs e)
        {
            // CFUN=4 turns the radio off while the module stays powered; the full-function button
            // below sends CFUN=1 to turn it back on.
            UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_COMMAND, "AT+CFUN=4");
        }

        private void btnCellularSetFullFunctionallity_Click(object sender, RoutedEventArgs e)
        {
            UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_COMMAND, "AT+CFUN=1");
        }

        private void btnCellularCheckConnection_Click(object sender, RoutedEventArgs e)
        {
            // CEREG? asks for the network registration status and CSQ in the next handler asks for
            // signal quality; both are plain queries sent without a prompt.
            UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_COMMAND, "AT+CEREG?");
        }

        private void btnCellularCheckSignal_Click(object sender, RoutedEventArgs e)
        {
            UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_COMMAND, "AT+CSQ");
        }

        /// <summary>
        /// Zeroing the bar on any box change keeps a filled bar from standing for a state the user
        /// has since edited.
        /// </summary>
        private void cbCellulaConfig_Changed(object sender, RoutedEventArgs e)
        {
            pbCellularConfig.Value = 0.0;
        }

    
        private void btnCellularConfigLoad_Click(object sender, RoutedEventArgs e)
        {
            ReadEEprom((ushort)EEPROM_TABLE.EEPROM_CELLULAR_SETTINGS);
            pbCellularConfig.Value = 0.0;
        }


        private void btnCellularConfigSave_Click(object sender, RoutedEventArgs e)
        {
            // Box i is bit i of the word, as HandleEEPROM ticks the boxes from it.
            pbCellularConfig.Value = 0.0;
            // Save sends the bitmask of the cbCellularConfig boxes as one word under
            // EEPROM_CELLULAR_SETTINGS.
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_CELLULAR_SETTINGS, GetValueFromToggles(cbCellularConfig));
        }



        #endregion


        #region "Config Advanced"

        /// <summary>
        /// Each combo gets one entry and index 0 is selected, so the start type save writes index 0
        /// for both fields. Each call appends another entry, so this runs once per window.
        /// </summary>
        private void LoadSettingsAdvanced()
        {
            cbStartType.Items.Add("Instant start");
            cbStartType.SelectedIndex = 0;

            cbStartTrigger.Items.Add("Time triggered");
            cbStartTrigger.SelectedIndex = 0;

        }
        /// <summary>
        /// Resets all five advanced progress bars and unticks the system config boxes.
        /// </summary>
        private void ClearProgressBarSettingsAdavanced()
        {
            pbLowVoltage.Value = 0;
            pbDisablePowerDown.Value = 0;
            pbSystemConfig.Value = 0;
            pbTrigger.Value = 0;
            pbStartType.Value = 0;
            ClearSystemConfig();
        }
        private void btnLowVoltageSave_Click(object sender, RoutedEventArgs e)
        {
            pbLowVoltage.Value = 0;
            // The threshold is passed as raw text; no parsing or range check happens here.
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_LOW_VOLTAGE_THRESHOLD, tbLowVoltage.Text);
        }

        private void btnLowVoltageLoad_Click(object sender, RoutedEventArgs e)
        {
            pbLowVoltage.Value = 0;
            ReadEEprom((ushort)EEPROM_TABLE.EEPROM_LOW_VOLTAGE_THRESHOLD);
        }

        private void tbLowVoltage_TextChanged(object sender, TextChangedEventArgs e)
        {
            pbLowVoltage.Value = 0;     
        }

        private void btnDisablePowerDownSave_Click(object sender, RoutedEventArgs e)
        {
            pbDisablePowerDown.Value = 0;
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_DISABLE_SENSOR_POWERDOWN, (ushort)UpdateDisablePowerDown());
        }
        /// <summary>
        /// Box n adds bit n, so boxes 0 and 3 ticked give 1 + 8 = 9. The result is at most 0x1F
        /// (31), so the ushort cast in the save handler never cuts bits.
        /// </summary>
        private int UpdateDisablePowerDown()
        {
            int _value = 0;
            if (cbDisablePowerDown_0.IsChecked == true)
                _value += 0x00000001;
            if (cbDisablePowerDown_1.IsChecked == true)
                _value += 0x00000002;
            if (cbDisablePowerDown_2.IsChecked == true)
                _value += 0x00000004;
            if (cbDisablePowerDown_3.IsChecked == true)
                _value += 0x00000008;
            if (cbDisablePowerDown_4.IsChecked == true)
                _value += 0x00000010;
            return _value;
        }
        private void btnDisablePowerDownLoad_Click(object sender, RoutedEventArgs e)
        {
            pbDisablePowerDown.Value = 0;
            ReadEEprom((ushort)EEPROM_TABLE.EEPROM_DISABLE_SENSOR_POWERDOWN);
        }

        private void btnSystemConfigLoad_Click(object sender, RoutedEventArgs e)
        {
            pbSystemConfig.Value = 0;
            // The boxes are unticked before the read is requested, so no tick from an earlier
            // state is left showing while the new value is pending.
            ClearSystemConfig();
            ReadEEprom((ushort)EEPROM_TABLE.EEPROM_SYSTEM_CONFIG);
        }

        private void btnSystemConfigSave_Click(object sender, RoutedEventArgs e)
        {
            pbSystemConfig.Value = 0;
            // Box i is bit i, as HandleEEPROM ticks the boxes from the word. The bitmask is taken
            // before the boxes are cleared; taking it after the clear would always send 0.
            ushort _value = GetValueFromToggles(cbSystemConfig);
            // After the save the boxes stay unticked until the user loads the entry again.
            ClearSystemConfig();
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_SYSTEM_CONFIG, _value);
        }

        /// <summary>
        /// Same mapping as the power-down mask: box n adds bit n, so boxes 1 and 4 give 2 + 16 =
        /// 18, at most 31.
        /// </summary>
        private int UpdateSystemConfig()
        {
            int _value = 0;
            if (cbSystemConfig_0.IsChecked == true)
                _value += 0x00000001;
            if (cbSystemConfig_1.IsChecked == true)
                _value += 0x00000002;
            if (cbSystemConfig_2.IsChecked == true)
                _value += 0x00000004;
            if (cbSystemConfig_3.IsChecked == true)
                _value += 0x00000008;
            if (cbSystemConfig_4.IsChecked == true)
                _value += 0x00000010;
            return _value;
        }

        private void ClearSystemConfig()
        {
            cbSystemConfig_0.IsChecked = false;
            cbSystemConfig_1.IsChecked = false;
            cbSystemConfig_2.IsChecked = false;
            cbSystemConfig_3.IsChecked = false;
            cbSystemConfig_4.IsChecked = false;
        }

        private void cbSystemConfig_Changed(object sender, RoutedEventArgs e)
        {
            pbSystemConfig.Value = 0;
        }

        private void cbDisablePowerDown_Changed(object sender, RoutedEventArgs e)
        {
            pbDisablePowerDown.Value = 0;
        }

        private void cbStartType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            pbStartType.Value = 0;
        }

        private void btnStartTypeLoad_Click(object sender, RoutedEventArgs e)
        {
            pbStartType.Value = 0;
            pbTrigger.Value = 0;
            // Start type and trigger share the single EEPROM_TRIGGER word, so both bars are
            // cleared for one read.
            ReadEEprom((ushort)EEPROM_TABLE.EEPROM_TRIGGER);
        }

        private void btnStartTypeSave_Click(object sender, RoutedEventArgs e)
        {
            pbStartType.Value = 0;
            pbTrigger.Value = 0;
            // The trigger index goes in the high byte and the start type index in the low byte,
            // the way HandleEEPROM reads EEPROM_TRIGGER back.
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_TRIGGER, ConvertTwoUint8ToUint16((byte)cbStartTrigger.SelectedIndex, (byte)cbStartType.SelectedIndex));
        }

        /// <summary>
        /// Changing the trigger only clears its own bar; the start type combo clears pbStartType in
        /// its own handler.
        /// </summary>
        private void cbTrigger_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            pbTrigger.Value = 0;
        }

        private void btnSettingsImport_Click(object sender, RoutedEventArgs e)
        {
            // dataOUT is a shared field; its value here is handed to the dialog.
            dataOUT = "settings,import,";
            string _serial = lblFooterSerialNumber.Content.ToString();
            // The default name is the current date as yyyy_MM_dd, the serial number shown in the
            // footer, then "_settings".
            string _filename = DateTime.Now.ToString("yyyy_MM_dd") + "_" + _serial + "_settings";
            showImportDialog(dataOUT, _filename);
        }
        private void showImportDialog(string SendToSerial, string _fileName)
        {
            OpenFileDialog _dlg = new OpenFileDialog();
            _dlg.FileName = _fileName; // Default file name
            _dlg.Title = "Open file";
            _dlg.Filter = "TXT files|*.txt|CSV files|*.csv";

            if (_dlg.ShowDialog() == true)
            {
                // The shared path field is set as soon as a file is picked, even if the user then
                // cancels the confirmation.
                path = _dlg.FileName;
                MessageBoxResult _ret = MessageBox.Show($"{_dlg.FileName.ToString()}", "Import", MessageBoxButton.OKCancel, MessageBoxImage.Question);
                // Both OK and an existing file are needed; Cancel or a missing file ends the
                // import without sending anything.
                if ((_ret == MessageBoxResult.OK) && File.Exists(path))
                {
                    // Only the first line of the file is sent, as one import command. Skip(0)
                    // leaves the sequence unchanged. An empty file gives null and nothing is sent.
                    var _dataX = File.ReadAllLines(path).Skip(0).Take(1).FirstOrDefault();
                    if (_dataX != null)
                        UsbSendCommand(UsbCommands.USB_CMD_EEPROM, (byte)EepromSubCommand.EEPROM_CMD_IMPORT, _dataX);
                }
            }
          }

        private void btnSettingsExport_Click(object sender, RoutedEventArgs e)
        {
            // The export command text and a default file name built the same way as for import are
            // passed to showSaveDialog.
            dataOUT = "settings,export";
            string _serial = lblFooterSerialNumber.Content.ToString();
            string _filename = DateTime.Now.ToString("yyyy_MM_dd") + "_" + _serial + "_settings";
            showSaveDialog(dataOUT, _filename);
        }

       private void btnSettingsReset_Click(object sender, RoutedEventArgs e)
        {
            // Reset is offered only while the serial port is open; otherwise the click does
            // nothing and shows no message.
            if (Program.SerialPortCommunicator.SerialPort.IsOpen)
            {
                MessageBoxResult _ret = MessageBox.Show($"Do you realy like to reset the sampler?", "Warning", MessageBoxButton.OKCancel, MessageBoxImage.Warning);
                if (_ret == MessageBoxResult.OK)
                {
                    // OK sends the EEPROM reset subcommand with no further data; Cancel sends
                    // nothing.
                    UsbSendCommand(UsbCommands.USB_CMD_EEPROM, (byte)EepromSubCommand.EEPROM_CMD_RESET);
                }
            }
        }

        private void btnModuleSettings_Click(object sender, RoutedEventArgs e)
        {
            // The outer tab is switched first, then the module page inside the basic settings tab
            // control.
            tcMain.SelectedItem = tiSettingsBasics;
            tcSettingsBasic.SelectedItem = tiSettingsBasicModule;
        }

        #endregion


    }
}
