/*
 * Handles two parts of the main window: building user-defined command lines, and configuring
 * sensor interfaces and analog calibration. The add handler reads the function, time, state,
 * output, polarity and trigger fields, validates them per function, and appends one
 * comma-separated line to the code text box. The sensor handlers fill the baud-rate lists, enable
 * each interface's settings tab from its toggle switch, and start EEPROM reads and writes for the
 * active sensor port and the two UART string settings. The UART settings travel as one 16-bit
 * word, which EncodeSettings packs from four controls and DecodeSettings unpacks into them. The
 * analog handlers keep exactly one calibration toggle and group box visible, matching the
 * calibration list selection.
 */
using Microsoft.Win32;
using ScottPlot.WPF;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using static System.Collections.Specialized.BitVector32;
using static System.Net.Mime.MediaTypeNames;
using Color = System.Windows.Media.Color;
using RadioButton = System.Windows.Controls.RadioButton;
using TextBox = System.Windows.Controls.TextBox;

namespace SmartConfig_WPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        #region UserDefFunction

        /// <summary>
        /// Sets both the caption and the visibility, so each function can give the shared time
        /// field its own label.
        /// </summary>
        private void ShowUserDefTime(string _Name, Visibility _enable)
        {
            lblUserDefTime.Content = _Name;
            lblUserDefTime.Visibility = _enable;
            tbUserDefTime.Visibility = _enable;
        }

        /// <summary>
        /// Shows or hides the state combo box together with its label, so the two never get out of
        /// step; the three methods below do the same for the output, trigger and polarity pairs.
        /// </summary>
        private void ShowUserParameter1(Visibility _enable)
        {
            lblUserDefState.Visibility = _enable;
            cbUserDefState.Visibility = _enable;
        }

        private void ShowUserParameter2(Visibility _enable)
        {
            lblUserDefOutput.Visibility = _enable;
            tbUserDefOutput.Visibility = _enable;
        }

        private void ShowUserParameter3(Visibility _enable)
        {
            lblUserDefTrigger.Visibility = _enable;
            tbUserDefTrigger.Visibility = _enable;
        }

        private void ShowUserParameter4(Visibility _enable)
        {
            lblUserDefPolarity.Visibility = _enable;
            cbUserDefPolarity.Visibility = _enable;
        }

        /// <summary>
        /// Builds a line of the form keyword followed by optional ",T", ",S", ",O", ",I" and ",P"
        /// parts and a CRLF. The line is built even when a check fails, but it is only appended if
        /// every check passed.
        /// </summary>
        private void btnUserDefAdd_Click(object sender, RoutedEventArgs e)
        {
            bool IsOK = true;
            // Rejects both the first list entry (index 0) and no selection at all (index -1).
            if (cbUserDefFunction.SelectedIndex < 1)
            {
                IsOK = false;
            }

            //func
            string selStr = cbUserDefFunction.Text;
            // With a space appended, the word before the first space becomes the
            // command keyword at the start of the line.
            // An entry without a space, or no entry at all, is then taken whole.
            selStr += " ";
            // For example, "X Y" becomes "X Y ", IndexOf finds 1, and the keyword is "X".
            selStr = selStr.Substring(0, selStr.IndexOf(" "));
            string addStrDef = selStr;

            //time
            int val = 0;
            // On empty or non-numeric text TryParse leaves val at 0, so the field counts as "no
            // time" in the cases below.
            int.TryParse(tbUserDefTime.Text, out val);

            //trigger
            int trigVal = 0;
            // Same as above: an unparseable trigger becomes 0, which means no ",P" part and, for
            // FSK, a rejected entry.
            int.TryParse(tbUserDefTrigger.Text, out trigVal);

            // Case numbers are 1-based list positions, so case 3 is the entry at SelectedIndex 2.
            // Positions without a case here get only the keyword and the optional trigger.
            switch (cbUserDefFunction.SelectedIndex + 1)
            {
                case 3: //sample 
                    // Sampling requires a time of at least 1; ",T" is always written for it, even
                    // when the check fails.
                    if (val < 1)   { IsOK = false; }
                    //time
                    addStrDef += ",T" + val.ToString();
                    break;
                case 4: // out pin high 
                case 9: // goto 0
                case 10: //remote off 
                case 11: // remote on 
                case 12: // AUTO
                    // The time is optional for these functions: ",T" is added only for a positive
                    // value, so 0 or an empty field leaves it off.
                    if (val > 0) //optional LIVEview with 0
                        addStrDef += ",T" + val.ToString();
                    break;
                case 6: //out toggle
                case 7: //int toggle
                    // A state must be chosen. ",S" carries the 0-based combo index, so the second
                    // entry gives ",S1".
                    if (cbUserDefState.SelectedIndex == -1) { IsOK = false; }
                    if (val > 0) addStrDef += ",T" + val.ToString();
                    addStrDef += ",S" + cbUserDefState.SelectedIndex.ToString();
                    break;
                // The trigger test always writes all four parts in the order T, S, O, I, with
                // ",T0" when no time was entered. The output text is copied as typed, not parsed.
                case 8: //trigger test
                    if (cbUserDefState.SelectedIndex == -1) { IsOK = false; }
                    addStrDef += ",T" + val.ToString();
                    addStrDef += ",S" + cbUserDefState.SelectedIndex.ToString();
                    addStrDef += ",O" + tbUserDefOutput.Text;
                    addStrDef += ",I" + cbUserDefPolarity.SelectedIndex.ToString();
                    break;
                case 14: //FSK
                    // The time is optional here, as in the group above, but FSK needs a non-zero
                    // trigger value.
                    if (val > 0) addStrDef += ",T" + val.ToString(); //FSK can take optional deadtime
                    if (trigVal == 0) { IsOK = false; }
                    break;
            }

            // The trigger is checked after the switch for every function, so ",P" always comes
            // last. For example, the sampling entry with time 5 and trigger 2 gives
            // "<keyword>,T5,P2" followed by CRLF.
            if (trigVal > 0)
                addStrDef += ",P" + trigVal.ToString();

            // CRLF ends each entry, so the next add starts on its own line in the code box.
            addStrDef += "\r\n";

            if (IsOK)
            {
                AddUserDef(addStrDef);
            }
            else
            {
                // On failure nothing is appended, and the built line is discarded.
                MessageBox.Show("unvalid Configuration", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Dispatcher.Invoke is synchronous, so the text is already appended when AddLineNumbers
        /// runs. The method works from any thread.
        /// </summary>
        private void AddUserDef(string _message)
        {
            Dispatcher.Invoke(() => { tbUserDefCode.AppendText(_message); });
            AddLineNumbers();
        }

        #endregion UserDefFunctio

        #region sensorSettings

        /// <summary>
        /// Each call appends the nine rates again to all four baud-rate combo boxes, so it must run
        /// only once per window. Afterwards it fills the analog lists and runs the two serial-port
        /// loaders.
        /// </summary>
        private void LoadSettingsSensor()
        {
            string[] array = { "2400", "4800", "9600", "19200",
                        "38400", "57600", "115200", "128000",
                        "256000" };

            foreach (var item in array)
            {
                cbSettingsRS232BaudRate.Items.Add(item);
                cbSettingsRS485BaudRate.Items.Add(item);
                cbSettingsUart1BaudRate.Items.Add(item);
                cbSettingsUart2BaudRate.Items.Add(item);
            }

            LoadSettingsSensorAnalog();
            LoadSettingsSensorRS232();
            LoadSettingsSensorRS485();
        }

        private void btnSettingsSensorConfigSave_Click(object sender, RoutedEventArgs e)
        {
            // The progress bars are zeroed before the write, so the bars show only the outcome of
            // this save.
            pbarSettingsSensorConfig.Value = 0;
            pbSettingsSensorAnalog1.Value = 0;
            pbSettingsSensorAnalog2.Value = 0;

            // Switch i of tsInputs is bit i of the interface word, as HandleEEPROM sets the
            // switches from it. Load reads the same address, and both must stay in step.
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_ACTIVE_SENSOR_PORT, GetValueFromToggles(tsInputs));
        }

        /// <summary>
        /// Returns a bit mask with one bit per interface, bits 0 to 12, built by adding powers of
        /// two. Bits 0 and 3 are set when either of their two toggles is on. For example, Analog 1
        /// plus RS485 gives 1 + 64 = 65, and adding UART 2 gives 4161.
        /// </summary>
        private int UpdateSettingsSensorConfig()
        {
            int sensorConfig = 0;

            //Bit0 Analog 4-20mA Modem 1-1
            if ((bool)tsSensorAnalog1.IsChecked || (bool)tsSettingsSensorAnalog1_1.IsChecked)
            {
                sensorConfig += 1;
            }

            //Bit1 Analog 4-20mA Modem 1-2
            if ((bool)tsSettingsSensorAnalog1_2.IsChecked)
            {
                sensorConfig += 2;
            }

            //Bit2: Analog 4-20mA Modem 1-3
            if ((bool)tsSettingsSensorAnalog1_3.IsChecked)
            {
                sensorConfig += 4;
            }

            //Bit3 Analog 4-20mA Modem 2-1
            if ((bool)tsSensorAnalog2.IsChecked || (bool)tsSettingsSensorAnalog2_1.IsChecked)
            {
                sensorConfig += 8;
            }

            //Bit4: Analog 4-20mA Modem 2-2
            if ((bool)tsSettingsSensorAnalog2_2.IsChecked)
            {
                sensorConfig += 16;
            }

            //Bit5: Analog 4-20mA Modem 2-3
            if ((bool)tsSettingsSensorAnalog2_3.IsChecked)
            {
                sensorConfig += 32;
            }

            //Bit6: RS485 Modem
            if ((bool)tsSensorRS485.IsChecked)
            {
                sensorConfig += 64;
            }

            //Bit7: RS232 Modem
            if ((bool)tsSensorRS232.IsChecked)
            {
                sensorConfig += 128;
            }

            //Bit8: I2C Modem
            if ((bool)tsSensorI2C.IsChecked)
            {
                sensorConfig += 256;
            }

            //Bit9: Interface/Fast SDI-12  Modem
            if ((bool)tsSensorSDI12.IsChecked)
            {
                sensorConfig += 512;
            }

            //Bit10: External Telit Modem-9basic
            if ((bool)tsSensorModule.IsChecked)
            {
                sensorConfig += 1024;
            }

            //Bit11: UART 1
            if ((bool)tsSensorUART1.IsChecked)
            {
                sensorConfig += 2048;
            }

            //Bit12: UART 2
            if ((bool)tsSensorUART2.IsChecked)
            {
                sensorConfig += 4096;
            }

            return sensorConfig;
        }

        /// <summary>
        /// Only requests the EEPROM read of the same address the save writes; the toggles are not
        /// updated here.
        /// </summary>
        private void btnSettingsSensorConfigLoad_Click(object sender, RoutedEventArgs e)
        {
            pbarSettingsSensorConfig.Value = 0;
            pbSettingsSensorAnalog1.Value = 0;
            pbSettingsSensorAnalog2.Value = 0;

            ReadEEprom((ushort)EEPROM_TABLE.EEPROM_ACTIVE_SENSOR_PORT);
        }

        /// <summary>
        /// Zeroes the overall bar, then delegates to each interface's own clearing method.
        /// </summary>
        private void ClearProgressBarSettingsSensor()
        {
            pbarSettingsSensorConfig.Value = 0;
            ClearProgressBarSettingsSensorAnalog();
            ClearProgressBarSettingsSensorRS232();
            ClearProgressBarSettingsSensorRS485();
            ClearProgressBarSettingsSensorSDI12();
        }

        /// <summary>
        /// Every sensor toggle change re-evaluates which settings tabs are enabled.
        /// </summary>
        private void tsSensor_CheckedChanged(object sender, RoutedEventArgs e)
        {
            EnableSensorConfig();
        }

        /// <summary>
        /// UART 1 shares channel 1 with analog and pulse: checking it unchecks both, as UART 3 does
        /// on channel 3.
        /// </summary>
        private void tsSensor_UART1_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // Unchecking UART 1 leaves the analog and pulse toggles as they are; only checking it
            // clears them.
            if (tsSensorUART1.IsChecked)
            {
                tsSettingsSensorAnalog1.IsChecked = false;
                tsSettingsSensorPulse1.IsChecked = false;
            }
            EnableSensorConfig();
        }

        private void tsSensor_UART2_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (tsSensorUART2.IsChecked)
            {
                // Channel 2 follows the same rule as channel 1: UART 2 on turns its analog and
                // pulse toggles off.
                tsSettingsSensorAnalog2.IsChecked = false;
                tsSettingsSensorPulse2.IsChecked = false;
            }
            EnableSensorConfig();
        }

        /// <summary>
        /// Zeroes the progress bars, then sets each settings tab's IsEnabled from its toggle
        /// switch.
        /// </summary>
        private void EnableSensorConfig()
        {
            pbarSettingsSensorConfig.Value = 0;
            pbSettingsSensorAnalog1.Value = 0;
            pbSettingsSensorAnalog2.Value = 0;

            // The Analog / UART interface is the one a settings load sets (EEPROM_ACTIVE_SENSOR_PORT).
            if (tsSensorAnalog1.IsChecked || tsSensorAnalog2.IsChecked || tsSensorAnalogUart.IsChecked)
            {
                // The analog tab stays enabled while any of its three toggles is on.
                tiSettingsSensorAnalog.IsEnabled = true;
            }
            else
            {
                tiSettingsSensorAnalog.IsEnabled = false;
            }

            if ((bool)tsSensorRS485.IsChecked)
            {
                tiSettingsSensorRS485.IsEnabled = true;
            }
            else
            {
                tiSettingsSensorRS485.IsEnabled = false;
            }

            if ((bool)tsSensorRS232.IsChecked)
            {
                tiSettingsSensorRS232.IsEnabled = true;
            }
            else
            {
                tiSettingsSensorRS232.IsEnabled = false;
            }

            if ((bool)tsSensorSDI12.IsChecked)
            {
                tiSettingsSensorSDI12.IsEnabled = true;
            }
            else
            {
                tiSettingsSensorSDI12.IsEnabled = false;
            }

            if ((bool)tsSensorI2C.IsChecked)
            {
                tiSettingsSensorI2C.IsEnabled = true;
            }
            else
            {
                tiSettingsSensorI2C.IsEnabled = false;
            }

            // A single UART tab serves all three UART toggles and is enabled if any one of them is
            // on.
            if (tsSensorUART1.IsChecked || tsSensorUART2.IsChecked || tsSensorUART3.IsChecked)
            {
                tiSettingsSensorUart.IsEnabled = true;
            }
            else
            {
                tiSettingsSensorUart.IsEnabled = false;
            }

            //Module
            if ((bool)tsSensorModule.IsChecked)
            {
                tiSettingsSensorModule.IsEnabled = true;
            }
            else
            {
                tiSettingsSensorModule.IsEnabled = false;
            }
        }

        /// <summary>
        /// Clears the settings progress bars before sending the USB load command, with the SD-card
        /// read-settings-file state as its argument.
        /// </summary>
        private void btnSettingsSensorLoadSensor_Click(object sender, RoutedEventArgs e)
        {
            ClearProgressBarSettings();
            UsbSendCommand(UsbCommands.FC_LOAD_SETTINGS, (byte)StateSDCommands.SD_READ_SETTINGS_FILE);
        }
        #endregion sensorSettigs

        #region analog

        /// <summary>
        /// Hides the admin tab, fills the calibration selection list, selects its first entry, and
        /// shows the controls for calibration 1. Like the baud-rate loader, each call appends the
        /// entries again.
        /// </summary>
        private void LoadSettingsSensorAnalog()
        {
            // Calibration
            tiSettingsAnalogAdmin.Visibility = Visibility.Hidden;

            // List order fixes the mapping: index i selects calibration i + 1 in the two Show
            // methods. So "Out 4-1" at index 6 shows the controls suffixed 3_1.
            string[] array = {  "Analog 1-1", "Analog 1-2", "Analog 1-3",
                                "Analog 2-1", "Analog 2-2", "Analog 2-3",
                                "Out 4-1", "Out 4-2", "Out 4-3"
                             };

            foreach (var item in array)
            {
                cbSettingsAnalogCalibrationSelection.Items.Add(item);
            }

            cbSettingsAnalogCalibrationSelection.SelectedIndex = 0;

            ShowToggleSwitchCalibration(1);
            ShowGroupBoxCalibration(1);
        }

        #endregion analog

        #region UART

        /// <summary>
        /// Any edit to UART 1's delimiter or value text zeroes its progress bar, so the bar
        /// reflects nothing older than the last edit.
        /// </summary>
        private void cbSettingsSensorUart1Delimiter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            pbSettingsSensorUart1StringConfig.Value = 0;
        }

        private void tbSettingsSensorUart1Values_TextChanged(object sender, TextChangedEventArgs e)
        {
            pbSettingsSensorUart1StringConfig.Value = 0;
        }

        /// <summary>
        /// Zeroes the bar after SaveUartStringConfig returns; the load handler below does the same
        /// after its read request.
        /// </summary>
        private void btnSettingsSensorUart1StringConfigSave_Click(object sender, RoutedEventArgs e)
        {
            SaveUartStringConfig(1);
            pbSettingsSensorUart1StringConfig.Value = 0;
        }

        private void btnSettingsSensorUart1StringConfigLoad_Click(object sender, RoutedEventArgs e)
        {
            ReadEEprom((ushort)EEPROM_TABLE.EEPROM_UART1_SETTING);
            pbSettingsSensorUart1StringConfig.Value = 0;
        }

        /// <summary>
        /// UART 2's four handlers mirror UART 1's, using their own bar, save index 2 and EEPROM
        /// address.
        /// </summary>
        private void cbSettingsSensorUart2Delimiter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            pbSettingsSensorUart2StringConfig.Value = 0;
        }

        private void tbSettingsSensorUart2Values_TextChanged(object sender, TextChangedEventArgs e)
        {
            pbSettingsSensorUart2StringConfig.Value = 0;
        }

        private void btnSettingsSensorUart2StringConfigSave_Click(object sender, RoutedEventArgs e)
        {
            SaveUartStringConfig(2);
            pbSettingsSensorUart2StringConfig.Value = 0;
        }

        private void btnSettingsSensorUart2StringConfigLoad_Click(object sender, RoutedEventArgs e)
        {
            ReadEEprom((ushort)EEPROM_TABLE.EEPROM_UART2_SETTING);
            pbSettingsSensorUart2StringConfig.Value = 0;
        }

        // SEE Sample_Util.cpp

        // Note: Delimiter and X must be 0-7, ToSave/Start must be 0-31.
        private ushort EncodeSettings(
        ComboBox cbSettingsSensorUartDelimiter,
        TextBox tbSettingsSensorUartValuesToSave,
        TextBox tbSettingsSensorUartStart,
        TextBox tbSettingsSensorUartXValues)
        {
            // Packs the four fields into one word: bits 15–13 hold the delimiter index, 12–8
            // values to save, 7–3 start, and 2–0 X. For example, delimiter 2, to-save 10, start 4
            // and X 3 give 16384 + 2560 + 32 + 3 = 18979 (0x4A23).
            byte[] bytes = new byte[4];

            bytes[0] = (byte)(cbSettingsSensorUartDelimiter.SelectedIndex);
            // Byte.Parse throws FormatException on empty or non-numeric text and OverflowException
            // outside 0 to 255, so a bad field aborts the encode.
            bytes[1] = Byte.Parse(tbSettingsSensorUartValuesToSave.Text);
            bytes[2] = Byte.Parse(tbSettingsSensorUartStart.Text);
            bytes[3] = Byte.Parse(tbSettingsSensorUartXValues.Text);


            // The masks keep each field from spilling into its neighbours but drop high bits: a
            // start of 33 is stored as 1. With no delimiter selected, -1 becomes byte 255 and is
            // stored as 7.
            return (ushort)(((bytes[0] & 0x07) << 13) |
                            ((bytes[1] & 0x1F) << 8) |
                            ((bytes[2] & 0x1F) << 3) |
                            (bytes[3] & 0x07));
        }

        // Convert a (packed ushort) into a byte[4]
        private void DecodeSettings(
            UInt16 packed,
            ComboBox cbSettingsSensorUartDelimiter,
            TextBox tbSettingsSensorUartValuesToSave,
            TextBox tbSettingsSensorUartStart,
            TextBox tbSettingsSensorUartXValues)
        {
            // Reverses EncodeSettings using the same shifts and masks, then writes the four fields
            // into the controls. For example, 18979 yields delimiter index 2 and the texts "10",
            // "4" and "3". Values above a field's range cannot round-trip, because encoding masked
            // them.
            byte[] bytes = new byte[4];

            bytes[0] = (byte)((packed >> 13) & 0x07);
            bytes[1] = (byte)((packed >> 8) & 0x1F);
            bytes[2] = (byte)((packed >> 3) & 0x1F);
            bytes[3] = (byte)(packed & 0x07);

            cbSettingsSensorUartDelimiter.SelectedIndex = bytes[0];
            tbSettingsSensorUartValuesToSave.Text = bytes[1].ToString();
            tbSettingsSensorUartStart.Text = bytes[2].ToString();
            tbSettingsSensorUartXValues.Text = bytes[3].ToString();
        }

        #endregion UART

        #region Analog
        /// <summary>
        /// Zeroes the two analog sensor bars, then the six calibration bars for each of the nine
        /// calibration groups, 1_1 through 3_3.
        /// </summary>
        private void ClearProgressBarSettingsSensorAnalog()
        {
            pbSettingsSensorAnalog1.Value = 0;
            pbSettingsSensorAnalog2.Value = 0;

            pbSettingsAnalogCalLowVol1_1.Value = 0;
            pbSettingsAnalogCalLowVal1_1.Value = 0;
            pbSettingsAnalogCalMidVol1_1.Value = 0;
            pbSettingsAnalogCalMidVal1_1.Value = 0;
            pbSettingsAnalogCalHighVol1_1.Value = 0;
            pbSettingsAnalogCalHighVal1_1.Value = 0;

            pbSettingsAnalogCalLowVol1_2.Value = 0;
            pbSettingsAnalogCalLowVal1_2.Value = 0;
            pbSettingsAnalogCalMidVol1_2.Value = 0;
            pbSettingsAnalogCalMidVal1_2.Value = 0;
            pbSettingsAnalogCalHighVol1_2.Value = 0;
            pbSettingsAnalogCalHighVal1_2.Value = 0;

            pbSettingsAnalogCalLowVol1_3.Value = 0;
            pbSettingsAnalogCalLowVal1_3.Value = 0;
            pbSettingsAnalogCalMidVol1_3.Value = 0;
            pbSettingsAnalogCalMidVal1_3.Value = 0;
            pbSettingsAnalogCalHighVol1_3.Value = 0;
            pbSettingsAnalogCalHighVal1_3.Value = 0;

            pbSettingsAnalogCalLowVol2_1.Value = 0;
            pbSettingsAnalogCalLowVal2_1.Value = 0;
            pbSettingsAnalogCalMidVol2_1.Value = 0;
            pbSettingsAnalogCalMidVal2_1.Value = 0;
            pbSettingsAnalogCalHighVol2_1.Value = 0;
            pbSettingsAnalogCalHighVal2_1.Value = 0;

            pbSettingsAnalogCalLowVol2_2.Value = 0;
            pbSettingsAnalogCalLowVal2_2.Value = 0;
            pbSettingsAnalogCalMidVol2_2.Value = 0;
            pbSettingsAnalogCalMidVal2_2.Value = 0;
            pbSettingsAnalogCalHighVol2_2.Value = 0;
            pbSettingsAnalogCalHighVal2_2.Value = 0;

            pbSettingsAnalogCalLowVol2_3.Value = 0;
            pbSettingsAnalogCalLowVal2_3.Value = 0;
            pbSettingsAnalogCalMidVol2_3.Value = 0;
            pbSettingsAnalogCalMidVal2_3.Value = 0;
            pbSettingsAnalogCalHighVol2_3.Value = 0;
            pbSettingsAnalogCalHighVal2_3.Value = 0;

            pbSettingsAnalogCalLowVol3_1.Value = 0;
            pbSettingsAnalogCalLowVal3_1.Value = 0;
            pbSettingsAnalogCalMidVol3_1.Value = 0;
            pbSettingsAnalogCalMidVal3_1.Value = 0;
            pbSettingsAnalogCalHighVol3_1.Value = 0;
            pbSettingsAnalogCalHighVal3_1.Value = 0;

            pbSettingsAnalogCalLowVol3_2.Value = 0;
            pbSettingsAnalogCalLowVal3_2.Value = 0;
            pbSettingsAnalogCalMidVol3_2.Value = 0;
            pbSettingsAnalogCalMidVal3_2.Value = 0;
            pbSettingsAnalogCalHighVol3_2.Value = 0;
            pbSettingsAnalogCalHighVal3_2.Value = 0;

            pbSettingsAnalogCalLowVol3_3.Value = 0;
            pbSettingsAnalogCalLowVal3_3.Value = 0;
            pbSettingsAnalogCalMidVol3_3.Value = 0;
            pbSettingsAnalogCalMidVal3_3.Value = 0;
            pbSettingsAnalogCalHighVol3_3.Value = 0;
            pbSettingsAnalogCalHighVal3_3.Value = 0;

        }

        /// <summary>
        /// All nine toggles are hidden first, so at most one is visible after the switch. Values 1
        /// to 9 show one toggle, and anything else leaves all hidden. The numbering must match
        /// ShowGroupBoxCalibration.
        /// </summary>
        private void ShowToggleSwitchCalibration(int _whichOne)
        {
            tsSettingsSensorsLiveViewAnalog1_1.Visibility = Visibility.Hidden;
            tsSettingsSensorsLiveViewAnalog1_2.Visibility = Visibility.Hidden;
            tsSettingsSensorsLiveViewAnalog1_3.Visibility = Visibility.Hidden;

            tsSettingsSensorsLiveViewAnalog2_1.Visibility = Visibility.Hidden;
            tsSettingsSensorsLiveViewAnalog2_2.Visibility = Visibility.Hidden;
            tsSettingsSensorsLiveViewAnalog2_3.Visibility = Visibility.Hidden;

            tsSettingsSensorsLiveViewAnalog3_1.Visibility = Visibility.Hidden;
            tsSettingsSensorsLiveViewAnalog3_2.Visibility = Visibility.Hidden;
            tsSettingsSensorsLiveViewAnalog3_3.Visibility = Visibility.Hidden;

            switch (_whichOne)
            {
                case 1:
                    tsSettingsSensorsLiveViewAnalog1_1.Visibility = Visibility.Visible;
                    break;
                case 2:
                    tsSettingsSensorsLiveViewAnalog1_2.Visibility = Visibility.Visible;
                    break;
                case 3:
                    tsSettingsSensorsLiveViewAnalog1_3.Visibility = Visibility.Visible;
                    break;
                case 4:
                    tsSettingsSensorsLiveViewAnalog2_1.Visibility = Visibility.Visible;
                    break;
                case 5:
                    tsSettingsSensorsLiveViewAnalog2_2.Visibility = Visibility.Visible;
                    break;
                case 6:
                    tsSettingsSensorsLiveViewAnalog2_3.Visibility = Visibility.Visible;
                    break;
                case 7:
                    tsSettingsSensorsLiveViewAnalog3_1.Visibility = Visibility.Visible;
                    break;
                case 8:
                    tsSettingsSensorsLiveViewAnalog3_2.Visibility = Visibility.Visible;
                    break;
                case 9:
                    tsSettingsSensorsLiveViewAnalog3_3.Visibility = Visibility.Visible;
                    break;
                default:
                    //no calibration here
                    break;
            }
        }

        /// <summary>
        /// Uses the same hide-then-show pattern and the same 1 to 9 numbering as
        /// ShowToggleSwitchCalibration, so the visible group box matches the visible toggle.
        /// </summary>
        private void ShowGroupBoxCalibration(int _whichOne)
        {
            gbSettingsAnalogCalibration1_1.Visibility = Visibility.Hidden;
            gbSettingsAnalogCalibration1_2.Visibility = Visibility.Hidden;
            gbSettingsAnalogCalibration1_3.Visibility = Visibility.Hidden;

            gbSettingsAnalogCalibration2_1.Visibility = Visibility.Hidden;
            gbSettingsAnalogCalibration2_2.Visibility = Visibility.Hidden;
            gbSettingsAnalogCalibration2_3.Visibility = Visibility.Hidden;

            gbSettingsAnalogCalibration3_1.Visibility = Visibility.Hidden;
            gbSettingsAnalogCalibration3_2.Visibility = Visibility.Hidden;
            gbSettingsAnalogCalibration3_3.Visibility = Visibility.Hidden;


            switch (_whichOne)
            {
                case 1:
                    gbSettingsAnalogCalibration1_1.Visibility = Visibility.Visible;
                    break;
                case 2:
                    gbSettingsAnalogCalibration1_2.Visibility = Visibility.Visible;
                    break;
                case 3:
                    gbSettingsAnalogCalibration1_3.Visibility = Visibility.Visible;
                    break;
                case 4:
                    gbSettingsAnalogCalibration2_1.Visibility = Visibility.Visible;
                    break;
                case 5:
                    gbSettingsAnalogCalibration2_2.Visibility = Visibility.Visible;
                    break;
                case 6:
                    gbSettingsAnalogCalibration2_3.Visibility = Visibility.Visible;
                    break;
                case 7:
                    gbSettingsAnalogCalibration3_1.Visibility = Visibility.Visible;
                    break;
                case 8:
                    gbSettingsAnalogCalibration3_2.Visibility = Visibility.Visible;
                    break;
                case 9:
                    gbSettingsAnalogCalibration3_3.Visibility = Visibility.Visible;
                    break;
                default:
                    //no calibration here
                    break;
            }
        }
        private void cbSettingsAnalogCalibrationSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With no selection SelectedIndex is -1, giving 0, so both methods fall to their
            // default case and hide everything.
            int tmpWhichCal = cbSettingsAnalogCalibrationSelection.SelectedIndex + 1;

            ShowToggleSwitchCalibration(tmpWhichCal);
            ShowGroupBoxCalibration(tmpWhichCal);
        }
        #endregion Analog

    }

}
