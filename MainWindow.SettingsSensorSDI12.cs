/*
 * Drives the SDI-12 settings page. Free-text requests and address changes go out as custom SDI-12
 * commands, and the command list is saved to and loaded from the SDI-12 SD file. AddSDI turns
 * replies in the shared dataIN field into response text or command-list rows, parsing them on the
 * calling thread and updating controls through the Dispatcher. Editing the list or pressing load
 * or save zeroes the command-list progress bar, and a "load" reply fills it.
 */
using System;
using System.IO.Ports;
using System.Windows;


namespace SmartConfig_WPF
{
    public partial class MainWindow : Window
    {
        // SENSOR COMMANDS
        private void LoadSettingsSensorSDI12() { tbSettingsSDI12Commands.Clear(); }
        private void ClearProgressBarSettingsSensorSDI12() { pbSettingsSensorSDI12Commands.Value = 0; } //Clear Progress Bar
        private void tbSettingsSDI12Commands_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            pbSettingsSensorSDI12Commands.Value = 0;//*  Clear Progress Bar *//
        }

        private void btnSettingsSensorSDI12SendRequest_Click(object sender, RoutedEventArgs e)
        {
            SendSDICommand(tbSettingsSensorSDI12SendRequest.Text);
        }

        private void btnSettingsSensorSDI12ChangeAddress_Click(object sender, RoutedEventArgs e)
        {
            // Both boxes must hold text, or nothing is sent. The command follows the SDI-12
            // address-change form: old "0" and new "3" give "0A3!". The text goes out as typed,
            // with no length check.
            if (tbSettingsSensorSDI12OldAddress.Text.Length > 0 && tbSettingsSensorSDI12NewAddress.Text.Length > 0)
            {
                dataOUT = "";
                dataOUT += tbSettingsSensorSDI12OldAddress.Text;
                dataOUT += "A";             //###Change Address of SDI-12 Sensor
                dataOUT += tbSettingsSensorSDI12NewAddress.Text;
                dataOUT += "!";
                SendSDICommand(dataOUT);
            }
        }

        private void btnSettingsSensorSDI12CheckConnected_Click(object sender, RoutedEventArgs e)
        {
            UsbSendCommand(UsbCommands.USB_CMD_SDI_12, (byte)SensorSubCommand.SENSOR_CMD_INIT);
        }

        /// <summary>
        /// Every SDI-12 request goes to the sampler as a custom command of the SDI-12 port.
        /// </summary>
        private void SendSDICommand(string _command) {
              UsbSendCommand(UsbCommands.USB_CMD_SDI_12, (byte)SensorSubCommand.SENSOR_CMD_CUSTOM, _command);
        }

        private void btnSettingsSensorSDI12CommandsLoad_Click(object sender, RoutedEventArgs e)
        {
            pbSettingsSensorSDI12Commands.Value = 0;//* Clear Progress Bar *//
            // Empties the list before requesting the file, so rows appended later by AddSDI start
            // from an empty box.
            tbSettingsSDI12Commands.Clear();
            LoadSDFile((byte)SdFiles.SD_FILE_SDI_12);
        }

        private void btnSettingsSensorSDI12CommandsSave_Click(object sender, RoutedEventArgs e)
        {
            //* Send Update *//
            pbSettingsSensorSDI12Commands.Value = 0;//* Clear Progress Bar *//
            // The list is saved as the SDI-12 file, then reloaded so the box
            // shows what the sampler stored.
            string[] lines = tbSettingsSDI12Commands.Text.Split('\n');
            // Splits on '\n' and keeps only lines longer than two characters, then joins the rest
            // with '\n'. Blank lines, a lone '\r' and short fragments such as "0!" are dropped,
            // while "0M!" is kept.
            WriteSDFile((byte)SdFiles.SD_FILE_SDI_12, string.Join("\n", lines.Where(value => value.Length > 2)));
            LoadSDFile((byte)SdFiles.SD_FILE_SDI_12);
            // The box is emptied after the reload request, whereas the load button empties it
            // before.
            tbSettingsSDI12Commands.Clear();
        }

        /// <summary>
        /// Parses dataIN as AddRS232 does, then switches to the UI thread. Names starting with
        /// "data" or "response" append the remaining text as one line of the response box. Names
        /// starting with "load" add rows to the command list, and any other name is ignored.
        /// </summary>
        private void AddSDI()
            {
              string variableName = dataIN.Substring(0, dataIN.IndexOf(",")); // Variable Name
              dataIN = dataIN.Substring(dataIN.IndexOf(",") + 1);
              string[] d = dataIN.Split(',');
              int dataLength = d.Length;
              string[] data = new String[30];
              for(int i = 0; i < 30; i++){
                     data[i] = "";
              }
              if (dataLength > 29)
              {
                dataLength = 29;
              }

              for (int i = 0; i < dataLength; i++)
              {
                  data[i] = d[i];
              }

             this.Dispatcher.Invoke(() =>
             {
                  if (variableName.StartsWith("data") | variableName.StartsWith("response"))
                  {
                    // Appends the whole remainder of dataIN rather than the capped data array, so
                    // replies with more than 29 fields still show in full.
                    tbSettingsSensorSDI12Response.AppendText(dataIN + "\r\n");
                    tbSettingsSensorSDI12Response.ScrollToEnd();
                  }
                  else if (variableName.StartsWith("load"))
                  {

                    // Each command-list row is three fields, and integer division drops leftovers.
                    // For example, 7 fields give 2 rows from fields 0 to 5, and field 6 is lost.
                    // With the 29-field cap, at most 9 rows appear.
                    int jump = 3;
                    int howManyRows = dataLength / jump;

                    for (int i = 0; i < howManyRows; i++)
                    {
                      int ii = i * jump; // counter to properly address arrays

                      if (i == (howManyRows - 1))
                      {// dont add a line after the itteration
                        tbSettingsSDI12Commands.AppendText(data[ii] + "," + data[1 + ii] + "," + data[2 + ii]);
                      }
                      else
                      {
                        tbSettingsSDI12Commands.AppendText(data[ii] + "," + data[1 + ii] + "," + data[2 + ii] + "\r\n");
                      }
                    }
                    // The bar is filled once the rows are added, even when the reply held fewer
                    // than three fields and no row was written.
                    pbSettingsSensorSDI12Commands.Value = 100;//* Fill Progress Bar *//
                  }
                }); 
            }

            // CONTREAD
            private void tsSettingsSensorSDI12ContRead_CheckedChanged(object sender, RoutedEventArgs e)
            {
                // 1 starts the continuous read and 0 stops it; data replies fill the response box.
                if (tsSettingsSensorSDI12ContRead.IsChecked == true)
                {
                    UsbSendCommand(UsbCommands.USB_CMD_SDI_12, (byte)SensorSubCommand.SENSOR_CMD_LIVE, 1);
                }
                else
                {
                    UsbSendCommand(UsbCommands.USB_CMD_SDI_12, (byte)SensorSubCommand.SENSOR_CMD_LIVE, 0);
                }
            }

            private void btnSettingsSensorSDI12ClearFeedback_Click(object sender, RoutedEventArgs e)
            {
                tbSettingsSensorSDI12Response.Text = "";
            }




        } // Partial Class
}
