/*
 * Handles the RS-485 settings page. It clears and fills the sixteen RS-485 value labels from
 * replies held in the shared dataIN field, sends live-read, wipe and pass-through commands over
 * the RS-485 USB command, and saves or requests two EEPROM settings as text messages to the
 * sampler. Both settings use the same message shape: Program.EEPROMwrite followed by the setting
 * number, a comma and a value, or Program.EEPROMread followed by the number alone. The sensor
 * selection uses number 176, and the variable selection uses 156, whose value is a 16-bit mask
 * with one bit per checkbox. Each load clears its checkboxes before the read request goes out.
 */
using System;
using ToggleSwitch;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;


namespace SmartConfig_WPF
{
    public partial class MainWindow : Window
    {
        //* RS485 VARIABLE HEADER *//
        private void LoadSettingsSensorRS485()
        {
            // Marshals the clear onto the UI thread through the Dispatcher, so this can be called
            // from a thread that does not own the labels.
            this.Dispatcher.Invoke(() =>
            {
                ClearRS485Labels();
            });

        }//* LoadSettingsSensorRS485 *//



        // SAMPLER CLASS DATA HANDLING
        private void ClearProgressBarSettingsSensorRS485(){ 
              // Resets all three RS-485 bars and unchecks every sensor-selection and variable box.
              // This does not use the Dispatcher, so it must run on the UI thread.
              pbSettingsRS485BaudRate.Value = 0; //Clear Progress Bar
              pbSettingsRS485Variables.Value = 0; //Clear Progress Bar
              pbSettingsRS485SensorSelection.Value = 0; //Clear Progress Bar
              ClearSettingsRS485SensorSelection();
              ClearSettingsRS485Variables();
              }

    /// <summary>
    /// Sets all sixteen value labels to "". It touches controls directly, which is why
    /// LoadSettingsSensorRS485 runs it through the Dispatcher.
    /// </summary>
    private void ClearRS485Labels()
    {
                lblSettingsSensorRS485Value_1.Content = "";
                lblSettingsSensorRS485Value_2.Content = "";
                lblSettingsSensorRS485Value_3.Content = "";
                lblSettingsSensorRS485Value_4.Content = "";
                lblSettingsSensorRS485Value_5.Content = "";
                lblSettingsSensorRS485Value_6.Content = "";
                lblSettingsSensorRS485Value_7.Content = "";
                lblSettingsSensorRS485Value_8.Content = "";
                lblSettingsSensorRS485Value_9.Content = "";
                lblSettingsSensorRS485Value_10.Content = "";
                lblSettingsSensorRS485Value_11.Content = "";
                lblSettingsSensorRS485Value_12.Content = "";
                lblSettingsSensorRS485Value_13.Content = "";
                lblSettingsSensorRS485Value_14.Content = "";
                lblSettingsSensorRS485Value_15.Content = "";
                lblSettingsSensorRS485Value_16.Content = "";
    }


        /// <summary>
        /// Uses the same parsing and cascade as AddRS232, for RS-485. Only names starting with
        /// "data" are shown, filling labels from the field count down to label 1; any other name,
        /// "header" included, changes nothing. dataIN is left holding the fields after the name.
        /// For example, "data,7,8" sets label 3 to "", label 2 to 8 and label 1 to 7.
        /// </summary>
        private void AddRS485()
        {
      
              // The reply must contain a comma, or Substring(0, -1) throws before anything is
              // shown.
              string variableName = dataIN.Substring(0, dataIN.IndexOf(",")); // Variable Name
              dataIN = dataIN.Substring(dataIN.IndexOf(",") + 1);
              string[] d = dataIN.Split(',');
              int dataLength = d.Length;
              string[] data = new String[30];
              for(int i = 0; i < 30; i++){
                     data[i] = "";
              }
              // Capping at 29 keeps the copy inside the 30-slot array. Counts of 15 and up all
              // take the default branch.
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
                      switch (dataLength)
                      {
                        case 0: lblSettingsSensorRS485Value_1.Content = data[0]; break;
                        case 1: lblSettingsSensorRS485Value_2.Content = data[1]; goto case 0;
                        case 2: lblSettingsSensorRS485Value_3.Content = data[2]; goto case 1;
                        case 3: lblSettingsSensorRS485Value_4.Content = data[3]; goto case 2;
                        case 4: lblSettingsSensorRS485Value_5.Content = data[4]; goto case 3;
                        case 5: lblSettingsSensorRS485Value_6.Content = data[5]; goto case 4;
                        case 6: lblSettingsSensorRS485Value_7.Content = data[6]; goto case 5;
                        case 7: lblSettingsSensorRS485Value_8.Content = data[7]; goto case 6;
                        case 8: lblSettingsSensorRS485Value_9.Content = data[8]; goto case 7;
                        case 9: lblSettingsSensorRS485Value_10.Content = data[9]; goto case 8;
                        case 10: lblSettingsSensorRS485Value_11.Content = data[10]; goto case 9;
                        case 11: lblSettingsSensorRS485Value_12.Content = data[11]; goto case 10;
                        case 12: lblSettingsSensorRS485Value_13.Content = data[12]; goto case 11;
                        case 13: lblSettingsSensorRS485Value_14.Content = data[13]; goto case 12;
                        case 14: lblSettingsSensorRS485Value_15.Content = data[14]; goto case 13;
                        default: lblSettingsSensorRS485Value_16.Content = data[15]; goto case 14;
                      }
                    }
        }

        /// <summary>
        /// Fires for both switch directions, so every toggle sends exactly one live command.
        /// </summary>
        private void tsSettingsSensorRS485ContRead_Changed(object sender, RoutedEventArgs e)
        {
            if (tsSettingsSensorRS485ContRead.IsChecked == true)
            {
                // 1 starts the continuous read, as for the UART; data replies fill the Modbus tiles.
                UsbSendCommand(UsbCommands.USB_CMD_RS_485, (byte)SensorSubCommand.SENSOR_CMD_LIVE, 1);
            }
            else
            {
                // 0 stops it, as on the SDI-12 continuous-read toggle.
                UsbSendCommand(UsbCommands.USB_CMD_RS_485, (byte)SensorSubCommand.SENSOR_CMD_LIVE, 0);
            }
        }

        private void btnSettingsSensorRS485Wipe_Click(object sender, RoutedEventArgs e)        { 
              // The address text goes out as a number; text that is not one sends 0.
              UsbSendCommand(UsbCommands.USB_CMD_RS_485, (byte)SensorSubCommand.SENSOR_CMD_CLEAN, ParseStringNumber(tbSettingsSensorRS485Address.Text));
        }

        /// <summary>
        /// Sends the pass-through sub-command with no value, unlike the live and wipe commands.
        /// </summary>
        private void btnSettingsSensorRS485PassThrough_Click(object sender, RoutedEventArgs e)
        {
             UsbSendCommand(UsbCommands.USB_CMD_RS_485, (byte)SensorSubCommand.SENSOR_CMD_PASSTHROUGH);
        }


    //---------------------------------
    //   * RS485 SETTINGS FUNCTIONS *
    //---------------------------------

    // SENSOR SELECTION
    private void cbSettingsRS485SensorSelection_Changed(object sender, RoutedEventArgs e) { pbSettingsRS485SensorSelection.Value = 0; }//* Clear Progress Bar *//
    /// <summary>
    /// Builds Program.EEPROMwrite + "176," + the selection value and sends it as one text message.
    /// With box 1 checked the value is 1 and the message ends in "176,1"; with it unchecked the
    /// message ends in "176,0".
    /// </summary>
    private void btnSettingsRS485SensorSelectionSave_Click(object sender, RoutedEventArgs e)
    {


      pbSettingsRS485SensorSelection.Value = 0;//* Clear Progress Bar *//
      dataOUT = Program.EEPROMwrite;
      dataOUT += "176,";
      dataOUT += UpdateRS485SensorSelection().ToString();
      SendToSampler(dataOUT);
    }
    /// <summary>
    /// Only the first checkbox is read, so the result is 0 or 1. It is summed as an Int32 and
    /// widened to Double on return, and ToString prints these whole values without a decimal point.
    /// </summary>
    private Double UpdateRS485SensorSelection()
    {
        Int32 returnVal = 0;
        if (cbSettingsRS485SensorSelection_1.IsChecked == true) { returnVal += 1; }	 	//###1=Pig detector  2=Confirmivity Meter  4= Dielectric   8=Turbidity   16=Multi-Parameter 32=Humidity (AtlasAtlas)

        return returnVal;
    }
    /// <summary>
    /// Unchecks the box before sending Program.EEPROMread + "176", so the box stays clear until
    /// something checks it again.
    /// </summary>
    private void btnSettingsRS485SensorSelectionLoad_Click(object sender, RoutedEventArgs e)
    {
        pbSettingsRS485SensorSelection.Value = 0;//* Clear Progress Bar *//
        ClearSettingsRS485SensorSelection();
        dataOUT = Program.EEPROMread;
        dataOUT += "176";
        SendToSampler(dataOUT);
    }
    private void ClearSettingsRS485SensorSelection()
    {
        cbSettingsRS485SensorSelection_1.IsChecked = false;//###1=Pig detector
    }




    // VARIABLE SELECTION
    private void btnSettingsRS485VariablesSave_Click(object sender, RoutedEventArgs e)
    {
        pbSettingsRS485Variables.Value = 0;//* Clear Progress Bar *//
        dataOUT = Program.EEPROMwrite;
        dataOUT += "156,";
        dataOUT += UpdateRS485VariableSelection().ToString();
        SendToSampler(dataOUT);
    }
    /// <summary>
    /// Variable n adds 2 to the power n-1, so the mask uses bits 0 to 15. All sixteen checked gives
    /// 65535, which still fits a 16-bit word, and none checked gives 0.
    /// </summary>
    private int UpdateRS485VariableSelection()
    {// return sum of checkbox variables

        Int32 returnVal = 0;
        if (cbSettingsSensorRS485Variable_1.IsChecked == true) { returnVal += 1; }
        if (cbSettingsSensorRS485Variable_2.IsChecked == true) { returnVal += 2; }
        if (cbSettingsSensorRS485Variable_3.IsChecked == true) { returnVal += 4; }
        if (cbSettingsSensorRS485Variable_4.IsChecked == true) { returnVal += 8; }
        if (cbSettingsSensorRS485Variable_5.IsChecked == true) { returnVal += 16; }
        if (cbSettingsSensorRS485Variable_6.IsChecked == true) { returnVal += 32; }
        if (cbSettingsSensorRS485Variable_7.IsChecked == true) { returnVal += 64; }
        if (cbSettingsSensorRS485Variable_8.IsChecked == true) { returnVal += 128; }
        if (cbSettingsSensorRS485Variable_9.IsChecked == true) { returnVal += 256; }
        if (cbSettingsSensorRS485Variable_10.IsChecked == true) { returnVal += 512; }
        if (cbSettingsSensorRS485Variable_11.IsChecked == true) { returnVal += 1024; }
        if (cbSettingsSensorRS485Variable_12.IsChecked == true) { returnVal += 2048; }
        if (cbSettingsSensorRS485Variable_13.IsChecked == true) { returnVal += 4096; }
        if (cbSettingsSensorRS485Variable_14.IsChecked == true) { returnVal += 8192; }
        if (cbSettingsSensorRS485Variable_15.IsChecked == true) { returnVal += 16384; }
        if (cbSettingsSensorRS485Variable_16.IsChecked == true) { returnVal += 32768; }

        return returnVal;
    }
    /// <summary>
    /// Clears the sixteen boxes first, then sends Program.EEPROMread + "156" with no value.
    /// </summary>
    private void btnSettingsRS485VariablesLoad_Click(object sender, RoutedEventArgs e)
    {
        pbSettingsRS485Variables.Value = 0;//* Clear Progress Bar *//
        ClearSettingsRS485Variables();
        dataOUT = Program.EEPROMread;
        dataOUT += "156";
        SendToSampler(dataOUT);
    }
    private void ClearSettingsRS485Variables()
    {
        cbSettingsSensorRS485Variable_1.IsChecked = false;
        cbSettingsSensorRS485Variable_2.IsChecked = false;
        cbSettingsSensorRS485Variable_3.IsChecked = false;
        cbSettingsSensorRS485Variable_4.IsChecked = false;
        cbSettingsSensorRS485Variable_5.IsChecked = false;
        cbSettingsSensorRS485Variable_6.IsChecked = false;
        cbSettingsSensorRS485Variable_7.IsChecked = false;
        cbSettingsSensorRS485Variable_8.IsChecked = false;
        cbSettingsSensorRS485Variable_9.IsChecked = false;
        cbSettingsSensorRS485Variable_10.IsChecked = false;
        cbSettingsSensorRS485Variable_11.IsChecked = false;
        cbSettingsSensorRS485Variable_12.IsChecked = false;
        cbSettingsSensorRS485Variable_13.IsChecked = false;
        cbSettingsSensorRS485Variable_14.IsChecked = false;
        cbSettingsSensorRS485Variable_15.IsChecked = false;
        cbSettingsSensorRS485Variable_16.IsChecked = false;
    }
    private void cbSettingsSensorRS485Variable_Changed(object sender, RoutedEventArgs e) { pbSettingsRS485Variables.Value = 0; }//* Clear Progress Bar *//



   /// <summary>
   /// Splits the whole of dataIN without stripping a name first, and places fields into value
   /// labels by position rather than in order. Fields 0, 2, 5 and 6 go to labels 1, 2, 5 and 6.
   /// Fields 7 to 10 go to labels 11 to 14, fields 11 to 13 to labels 8 to 10, and field 14 to
   /// label 7. Fields 17 and 18 go to labels 3 and 4, and fields 19 and 20 to labels 15 and 16.
   /// Fields 1, 3, 4, 15, 16 and any past 20 are dropped.
   /// </summary>
   private void UpdateMultiValues1(string _name)
    {
      string[] vals = dataIN.Split(',');
      int dataLength = vals.Length;

      if (dataLength > 0)
      {
        // Labels whose field is missing from a short reply keep their old text; nothing is cleared
        // here.
        for (byte i = 0; i < dataLength; i++)
        {
                switch(i)
					{
						case 0:	     lblSettingsSensorRS485Value_1.Content=vals[i]; break;
                        case 2:      lblSettingsSensorRS485Value_2.Content = vals[i]; break;
                        case 5: lblSettingsSensorRS485Value_5.Content = vals[i]; break;
                        case 6: lblSettingsSensorRS485Value_6.Content = vals[i]; break;
                        case 7: lblSettingsSensorRS485Value_11.Content = vals[i]; break;
                        case 8: lblSettingsSensorRS485Value_12.Content = vals[i]; break;
                        case 9: lblSettingsSensorRS485Value_13.Content = vals[i]; break;
                        case 10: lblSettingsSensorRS485Value_14.Content = vals[i]; break;
                        case 11: lblSettingsSensorRS485Value_8.Content = vals[i]; break;
                        case 12: lblSettingsSensorRS485Value_9.Content = vals[i]; break;
                        case 13: lblSettingsSensorRS485Value_10.Content = vals[i]; break;
                        case 14: lblSettingsSensorRS485Value_7.Content = vals[i]; break;
                        case 17: lblSettingsSensorRS485Value_3.Content = vals[i]; break;
                        case 18: lblSettingsSensorRS485Value_4.Content = vals[i]; break;
                        case 19: lblSettingsSensorRS485Value_15.Content = vals[i]; break;
                        case 20: lblSettingsSensorRS485Value_16.Content = vals[i]; break;
					}
      }
        }
    }








}// Partial Class
}
