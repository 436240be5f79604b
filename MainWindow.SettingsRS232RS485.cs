/*
 * Fills the RS-232 value labels and variable-name boxes from comma-separated replies, saves and
 * reloads the RS-232 SD file, and stores and reads back the baud-rate configuration of the RS-485,
 * RS-232 and two UART ports. AddRS232 reads the shared dataIN field and rewrites it in place, so
 * afterwards dataIN holds only the fields after the name. The RS-232 save builds its header from
 * the sixteen name boxes, writes the file and then asks for it again, so every save is followed by
 * a load. Every baud-rate handler first zeroes the four baud-rate progress bars.
 */
using System;
using ToggleSwitch;
using System.IO.Ports;
using System.Windows;
using scottplot = ScottPlot;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Data.SqlTypes;




namespace SmartConfig_WPF
{
    public partial class MainWindow : Window
    {




        /// <summary>
        /// Splits dataIN at its first comma into a name and a list of fields. The text must hold a
        /// comma, because IndexOf returns -1 otherwise and Substring(0, -1) throws. Names starting
        /// with "data" go to the value labels and names starting with "header" go to the variable
        /// boxes. Any other name changes nothing. Controls are set directly, so this must run on
        /// the UI thread.
        /// </summary>
        private void AddRS232()
        {
      
              string variableName = dataIN.Substring(0, dataIN.IndexOf(",")); // Variable Name
              dataIN = dataIN.Substring(dataIN.IndexOf(",") + 1);
              // Split always yields at least one element, so dataLength is never 0 here and case 0
              // is reached only through goto.
              string[] d = dataIN.Split(',');
              int dataLength = d.Length;
              // Thirty empty slots mean that reading one past the last copied field gives ""
              // instead of going out of range.
              string[] data = new String[30];
              for(int i = 0; i < 30; i++){
                     data[i] = "";
              }
              // Capping at 29 keeps the copy loop inside the 30-slot array. Any count of 15 or
              // more lands in the default case anyway.
              if (dataLength > 29)
              {
                dataLength = 29;
              }
              for (int i = 0; i < dataLength; i++)
              {
                  data[i] = d[i];
              }



                    if (variableName.StartsWith("data"))
                    {
                      // Each case writes the label one past the field count, then falls down
                      // through goto to label 1. For "data,1.5,2.0,3.1" the count is 3: label 4
                      // gets data[3], which is "", then labels 3, 2 and 1 get 3.1, 2.0 and 1.5.
                      // Labels 5 to 16 keep their old text. A count of 15 or more starts at label
                      // 16, and fields past the sixteenth are not shown.
                      switch (dataLength)
                      {
                        case 0: lblSettingsSensorRS232Value_1.Content = data[0]; break;
                        case 1: lblSettingsSensorRS232Value_2.Content = data[1]; goto case 0;
                        case 2: lblSettingsSensorRS232Value_3.Content = data[2]; goto case 1;
                        case 3: lblSettingsSensorRS232Value_4.Content = data[3]; goto case 2;
                        case 4: lblSettingsSensorRS232Value_5.Content = data[4]; goto case 3;
                        case 5: lblSettingsSensorRS232Value_6.Content = data[5]; goto case 4;
                        case 6: lblSettingsSensorRS232Value_7.Content = data[6]; goto case 5;
                        case 7: lblSettingsSensorRS232Value_8.Content = data[7]; goto case 6;
                        case 8: lblSettingsSensorRS232Value_9.Content = data[8]; goto case 7;
                        case 9: lblSettingsSensorRS232Value_10.Content = data[9]; goto case 8;
                        case 10: lblSettingsSensorRS232Value_11.Content = data[10]; goto case 9;
                        case 11: lblSettingsSensorRS232Value_12.Content = data[11]; goto case 10;
                        case 12: lblSettingsSensorRS232Value_13.Content = data[12]; goto case 11;
                        case 13: lblSettingsSensorRS232Value_14.Content = data[13]; goto case 12;
                        case 14: lblSettingsSensorRS232Value_15.Content = data[14]; goto case 13;
                        default: lblSettingsSensorRS232Value_16.Content = data[15]; goto case 14;
                      }
                    }
                    else if (variableName.StartsWith("header"))
                    {
                      // Same cascade as the labels above. When fewer than sixteen fields arrive,
                      // the box one past the last field is set to "" and the boxes below it take
                      // the fields in order.
                      switch (dataLength)
                      {

                        case 0: tbSettingsSensorRS232Variable_1.Text = data[0];  break;
                        case 1: tbSettingsSensorRS232Variable_2.Text = data[1];  goto case 0;
                        case 2: tbSettingsSensorRS232Variable_3.Text = data[2];  goto case 1;
                        case 3: tbSettingsSensorRS232Variable_4.Text = data[3];  goto case 2;
                        case 4: tbSettingsSensorRS232Variable_5.Text = data[4];  goto case 3;
                        case 5: tbSettingsSensorRS232Variable_6.Text = data[5];  goto case 4;
                        case 6: tbSettingsSensorRS232Variable_7.Text = data[6];  goto case 5;
                        case 7: tbSettingsSensorRS232Variable_8.Text = data[7];  goto case 6;
                        case 8: tbSettingsSensorRS232Variable_9.Text = data[8];  goto case 7;
                        case 9: tbSettingsSensorRS232Variable_10.Text = data[9];  goto case 8;
                        case 10: tbSettingsSensorRS232Variable_11.Text = data[10];  goto case 9;
                        case 11: tbSettingsSensorRS232Variable_12.Text = data[11];  goto case 10;
                        case 12: tbSettingsSensorRS232Variable_13.Text = data[12];  goto case 11;
                        case 13: tbSettingsSensorRS232Variable_14.Text = data[13];  goto case 12;
                        case 14: tbSettingsSensorRS232Variable_15.Text = data[14];  goto case 13;
                        default: tbSettingsSensorRS232Variable_16.Text = data[15];  goto case 14;

                      }
                    }
                  
              
            
        }

        /// <summary>
        /// Only clears the bar and requests the RS-232 SD file; no other control is touched here.
        /// </summary>
        private void btnSettingsRS232ExoVariablesLoad_Click(object sender, RoutedEventArgs e)
        {

            pbSettingsRS232ExoVariables.Value = 0; //Clear Progress Bar
            LoadSDFile((byte)SdFiles.SD_FILE_RS_232);

        }

        private void btnSettingsRS232ExoVariablesSave_Click(object sender, RoutedEventArgs e)
        {
            pbSettingsRS232ExoVariables.Value = 0; //Clear Progress Bar

            // Always sends 16 comma-separated fields in box order, empty boxes included, so a
            // field's position matches its variable number. A comma typed into a box becomes an
            // extra field.
            // They are the file's header line; data, wipe and exclude follow.
            dataOUT = "";
            dataOUT += tbSettingsSensorRS232Variable_1.Text;
            dataOUT += ",";
            dataOUT += tbSettingsSensorRS232Variable_2.Text;
            dataOUT += ",";
            dataOUT += tbSettingsSensorRS232Variable_3.Text;
            dataOUT += ",";
            dataOUT += tbSettingsSensorRS232Variable_4.Text;
            dataOUT += ",";
            dataOUT += tbSettingsSensorRS232Variable_5.Text;
            dataOUT += ",";
            dataOUT += tbSettingsSensorRS232Variable_6.Text;
            dataOUT += ",";
            dataOUT += tbSettingsSensorRS232Variable_7.Text;
            dataOUT += ",";
            dataOUT += tbSettingsSensorRS232Variable_8.Text;
            dataOUT += ",";
            dataOUT += tbSettingsSensorRS232Variable_9.Text;
            dataOUT += ",";
            dataOUT += tbSettingsSensorRS232Variable_10.Text;
            dataOUT += ",";
            dataOUT += tbSettingsSensorRS232Variable_11.Text;
            dataOUT += ",";
            dataOUT += tbSettingsSensorRS232Variable_12.Text;
            dataOUT += ",";
            dataOUT += tbSettingsSensorRS232Variable_13.Text;
            dataOUT += ",";
            dataOUT += tbSettingsSensorRS232Variable_14.Text;
            dataOUT += ",";
            dataOUT += tbSettingsSensorRS232Variable_15.Text;
            dataOUT += ",";
            dataOUT += tbSettingsSensorRS232Variable_16.Text;
            // The file is four newline-separated lines: the header built above, then the data,
            // wipe and exclude boxes as typed. A line break typed inside one of those boxes
            // therefore adds lines to the file.
            WriteSDFile((byte)SdFiles.SD_FILE_RS_232, string.Join("\n", dataOUT, tbRS232Data.Text, tbRS232Wipe.Text, tbRS232Exclude.Text));
            // Asks for the file straight after writing it, as the SDI-12 save does.
            LoadSDFile((byte)SdFiles.SD_FILE_RS_232);
        }

        /// <summary>
        /// Picking a new rate in any box wired to this handler zeroes all four bars, not just that
        /// box's own bar.
        /// </summary>
        private void cbSettingsBaudRate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearBaudRate();
        }
        private void ClearBaudRate()
        {
            pbSettingsRS232BaudRate.Value = 0;
            pbSettingsRS485BaudRate.Value = 0;
            pbSettingsUart1BaudRate.Value = 0;
            pbSettingsUart2BaudRate.Value = 0;
        }
        private void btnSettingsBaudRateSave_Click(object sender, RoutedEventArgs e)
        {
            ClearBaudRate();
            // Each port's baud rate is the top nibble of its configuration word, so the words of
            // RS485, RS232, UART1 and UART2 are written as HandleEEPROM reads them back.
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_RS485_CONFIG, ConvertComboBoxesToUShort(cbRS485Config));
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_RS232_CONFIG, ConvertComboBoxesToUShort(cbRS232Config));
            // UART1 and UART2 go through SaveUartConfig with their port number rather than a
            // direct WriteEEprom call here.
            SaveUartConfig(1);
            SaveUartConfig(2);
        }

        private void btnSettingsBaudRateLoad_Click(object sender, RoutedEventArgs e)
        {
            ClearBaudRate();
            // Reads back the same words that the save writes.
            ReadEEprom((ushort)EEPROM_TABLE.EEPROM_RS485_CONFIG);
            ReadEEprom((ushort)EEPROM_TABLE.EEPROM_RS232_CONFIG);
            ReadEEprom((ushort)EEPROM_TABLE.EEPROM_UART1_CONFIG);
            ReadEEprom((ushort)EEPROM_TABLE.EEPROM_UART2_CONFIG);

        }
    }
}
