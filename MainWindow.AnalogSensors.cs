/*
 * Handles the analog and pulse sensor parts of the main window's settings. Calibration boxes are
 * written with WriteEEprom when Enter is pressed, and voltage boxes are sent to the device as a
 * cfgcmd. Any other key resets the box's paired pb control. The live view switch sends a start or
 * stop state. Comma-separated readings pass through HandleLiveViewData into labels and AddToChart,
 * which shares a rolling buffer with the plot through currentIndex, dataX, dataY1 and dataY2.
 * Series switches hide lines by recoloring them, ClearCalibration blanks every calibration box,
 * and the sensor type switches keep analog, UART and pulse exclusive per channel before calling
 * AnalogConfigChanged.
 */
#region global usings
global using System;
global using System.Collections.Generic;
global using System.ComponentModel;
global using System.Data;
global using System.Diagnostics;
global using System.Diagnostics.Eventing.Reader;
global using System.IO;
global using System.IO.Ports;
global using System.Linq;
global using System.Runtime.InteropServices;
global using System.Text;
global using System.Text.Json;
global using System.Timers;
global using System.Windows;
global using System.Windows.Controls;
global using System.Windows.Documents;
global using System.Windows.Input;
global using System.Windows.Media;
global using System.Windows.Media.Imaging;
global using System.Windows.Navigation;
global using System.Xml.Linq;
global using ToggleSwitch;
#endregion

using Color = System.Windows.Media.Color;
using ColorConverter = System.Windows.Media.ColorConverter;

using ScottPlot;
using SkiaSharp;

namespace SmartConfig_WPF
{
    public partial class MainWindow : Window
    {

        /****************************************************************************
        /* Channel 1 Events
        *****************************************************************************/

        private void tbSettingsAnalogCalLowVal1_2_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter commits the field. Any other key takes the else branch, including arrows
            // and Backspace, so the paired pb control is zeroed on every edit until Enter is
            // pressed again.
            if (e.Key == Key.Enter)
            {
                // The first WriteEEprom argument rises by 2 for each field, from 50 here to 102
                // for HighVal2_3, and no two boxes share an offset. The text goes over as typed,
                // with no trimming or check here.
                WriteEEprom(50, tbSettingsAnalogCalLowVal1_2.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalLowVal1_2.Value = 0;
            }
        }
        /// <summary>
        /// MidVal1_2 follows the LowVal1_2 pattern at offset 52, one step of 2 after its neighbour.
        /// </summary>
        private void tbSettingsAnalogCalMidVal1_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(52, tbSettingsAnalogCalMidVal1_2.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalMidVal1_2.Value = 0;
            }
        }

        /// <summary>
        /// HighVal1_2 closes the 1_2 group at offset 54, and the 1_3 group starts right after at
        /// 56.
        /// </summary>
        private void tbSettingsAnalogCalHighVal1_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(54, tbSettingsAnalogCalHighVal1_2.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalHighVal1_2.Value = 0;
            }
        }

        /// <summary>
        /// The 1_3 group stores its three Vol fields first (56, 58, 60), then its three Val fields
        /// (62, 64, 66). Every channel 2 group keeps the same Vol-then-Val order.
        /// </summary>
        private void tbSettingsAnalogCalLowVol1_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(56, tbSettingsAnalogCalLowVol1_3.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalLowVol1_3.Value = 0;
            }
        }
        /// <summary>
        /// MidVol1_3 sits at offset 58, between LowVol1_3 at 56 and HighVol1_3 at 60.
        /// </summary>
        private void tbSettingsAnalogCalMidVol1_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(58, tbSettingsAnalogCalMidVol1_3.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalMidVol1_3.Value = 0;
            }
        }
        /// <summary>
        /// HighVol1_3 at offset 60 is the last Vol field before the 1_3 Val fields.
        /// </summary>
        private void tbSettingsAnalogCalHighVol1_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(60, tbSettingsAnalogCalHighVol1_3.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalHighVol1_3.Value = 0;
            }
        }

        /// <summary>
        /// LowVal1_3 at offset 62 is the first Val field of the 1_3 group.
        /// </summary>
        private void tbSettingsAnalogCalLowVal1_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(62, tbSettingsAnalogCalLowVal1_3.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalLowVal1_3.Value = 0;
            }
        }
        /// <summary>
        /// MidVal1_3 uses offset 64.
        /// </summary>
        private void tbSettingsAnalogCalMidVal1_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(64, tbSettingsAnalogCalMidVal1_3.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalMidVal1_3.Value = 0;
            }
        }

        /// <summary>
        /// HighVal1_3 at offset 66 is the last channel 1 field with a handler here, and channel 2
        /// continues at 68.
        /// </summary>
        private void tbSettingsAnalogCalHighVal1_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(66, tbSettingsAnalogCalHighVal1_3.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalHighVal1_3.Value = 0;
            }
        }


        /***************************************/
        /* Channel 2                           */
        /***************************************/
        private void tbSettingsAnalogCalLowVol2_1_KeyDown(object sender, KeyEventArgs e)
        {
            // Channel 2 uses the same Enter-to-write pattern. Each of its three groups spans six
            // fields of 2 units: 2_1 covers 68 to 78, 2_2 covers 80 to 90 and 2_3 covers 92 to
            // 102.
            if (e.Key == Key.Enter)
            {
                WriteEEprom(68, tbSettingsAnalogCalLowVol2_1.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalLowVol2_1.Value = 0;
            }
        }
        /// <summary>
        /// MidVol2_1 uses offset 70.
        /// </summary>
        private void tbSettingsAnalogCalMidVol2_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(70, tbSettingsAnalogCalMidVol2_1.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalMidVol2_1.Value = 0;
            }
        }
        /// <summary>
        /// HighVol2_1 uses offset 72.
        /// </summary>
        private void tbSettingsAnalogCalHighVol2_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(72, tbSettingsAnalogCalHighVol2_1.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalHighVol2_1.Value = 0;
            }
        }

        /// <summary>
        /// LowVal2_1 at offset 74 follows the three 2_1 Vol fields.
        /// </summary>
        private void tbSettingsAnalogCalLowVal2_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(74, tbSettingsAnalogCalLowVal2_1.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalLowVal2_1.Value = 0;
            }
        }
        /// <summary>
        /// MidVal2_1 uses offset 76.
        /// </summary>
        private void tbSettingsAnalogCalMidVal2_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(76, tbSettingsAnalogCalMidVal2_1.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalMidVal2_1.Value = 0;
            }
        }

        /// <summary>
        /// HighVal2_1 at offset 78 ends the 2_1 group.
        /// </summary>
        private void tbSettingsAnalogCalHighVal2_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(78, tbSettingsAnalogCalHighVal2_1.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalHighVal2_1.Value = 0;
            }
        }

        /// <summary>
        /// LowVol2_2 at offset 80 starts the 2_2 group, and 80 + 12 = 92 is where 2_3 begins.
        /// </summary>
        private void tbSettingsAnalogCalLowVol2_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(80, tbSettingsAnalogCalLowVol2_2.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalLowVol2_2.Value = 0;
            }
        }
        /// <summary>
        /// MidVol2_2 uses offset 82.
        /// </summary>
        private void tbSettingsAnalogCalMidVol2_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(82, tbSettingsAnalogCalMidVol2_2.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalMidVol2_2.Value = 0;
            }
        }
        /// <summary>
        /// HighVol2_2 uses offset 84.
        /// </summary>
        private void tbSettingsAnalogCalHighVol2_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(84, tbSettingsAnalogCalHighVol2_2.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalHighVol2_2.Value = 0;
            }
        }

        /// <summary>
        /// LowVal2_2 uses offset 86.
        /// </summary>
        private void tbSettingsAnalogCalLowVal2_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(86, tbSettingsAnalogCalLowVal2_2.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalLowVal2_2.Value = 0;
            }
        }
        /// <summary>
        /// MidVal2_2 uses offset 88.
        /// </summary>
        private void tbSettingsAnalogCalMidVal2_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(88, tbSettingsAnalogCalMidVal2_2.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalMidVal2_2.Value = 0;
            }
        }

        /// <summary>
        /// HighVal2_2 at offset 90 ends the 2_2 group.
        /// </summary>
        private void tbSettingsAnalogCalHighVal2_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(90, tbSettingsAnalogCalHighVal2_2.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalHighVal2_2.Value = 0;
            }
        }

        /// <summary>
        /// LowVol2_3 at offset 92 is the first of the last six fields.
        /// </summary>
        private void tbSettingsAnalogCalLowVol2_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(92, tbSettingsAnalogCalLowVol2_3.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalLowVol2_3.Value = 0;
            }
        }
        /// <summary>
        /// MidVol2_3 uses offset 94.
        /// </summary>
        private void tbSettingsAnalogCalMidVol2_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(94, tbSettingsAnalogCalMidVol2_3.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalMidVol2_3.Value = 0;
            }
        }
        /// <summary>
        /// HighVol2_3 uses offset 96.
        /// </summary>
        private void tbSettingsAnalogCalHighVol2_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(96, tbSettingsAnalogCalHighVol2_3.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalHighVol2_3.Value = 0;
            }
        }

        /// <summary>
        /// LowVal2_3 uses offset 98.
        /// </summary>
        private void tbSettingsAnalogCalLowVal2_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(98, tbSettingsAnalogCalLowVal2_3.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalLowVal2_3.Value = 0;
            }
        }
        /// <summary>
        /// MidVal2_3 uses offset 100.
        /// </summary>
        private void tbSettingsAnalogCalMidVal2_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(100, tbSettingsAnalogCalMidVal2_3.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalMidVal2_3.Value = 0;
            }
        }
        /// <summary>
        /// HighVal2_3 at offset 102 is the highest offset written by any handler shown.
        /// </summary>
        private void tbSettingsAnalogCalHighVal2_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteEEprom(102, tbSettingsAnalogCalHighVal2_3.Text);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogCalHighVal2_3.Value = 0;
            }
        }

        /// <summary>
        /// Voltage boxes do not use WriteEEprom. They send a cfgcmd of type
        /// cfg_sensor_analog_config, so the value goes out as a number rather than as text.
        /// </summary>
        private void tbSettingsAnalogVoltage1_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // ParseStringNumber turns the text into a uint before sending. The third
                // UsbSendCommand argument picks the slot, 1 here. The slots used are 1 to 6 and 10
                // to 14, each by exactly one box.
                uint v = ParseStringNumber(tbSettingsAnalogVoltage1_1.Text);
                /* Send a command to the device */
                UsbSendCommand(UsbCommands.cfgcmd, (byte)typecfgcmd.cfg_sensor_analog_config, 1, v);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogVoltage1_1.Value = 0;
            }
        }

        /// <summary>
        /// Voltage1_2 sends to slot 2.
        /// </summary>
        private void tbSettingsAnalogVoltage1_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                uint v = ParseStringNumber(tbSettingsAnalogVoltage1_2.Text);
                /* Send a command to the device */
                UsbSendCommand(UsbCommands.cfgcmd, (byte)typecfgcmd.cfg_sensor_analog_config, 2, v);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogVoltage1_2.Value = 0;
            }
        }

        /// <summary>
        /// Voltage1_3 sends to slot 3, the last of the 1_x voltage slots.
        /// </summary>
        private void tbSettingsAnalogVoltage1_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                uint v = ParseStringNumber(tbSettingsAnalogVoltage1_3.Text);
                /* Send a command to the device */
                UsbSendCommand(UsbCommands.cfgcmd, (byte)typecfgcmd.cfg_sensor_analog_config, 3, v);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogVoltage1_3.Value = 0;
            }
        }

        /***************************************/
        /* Channel 2                           */
        /***************************************/

        private void tbSettingsAnalogVoltage2_1_KeyDown(object sender, KeyEventArgs e)
        {
            // Voltage2_1 continues the numbering at slot 4, so a 2_x box uses slot 3 + its
            // trailing digit (2_3 gives 6).
            if (e.Key == Key.Enter)
            {
                uint v = ParseStringNumber(tbSettingsAnalogVoltage2_1.Text);
                /* Send a command to the device */
                UsbSendCommand(UsbCommands.cfgcmd, (byte)typecfgcmd.cfg_sensor_analog_config, 4, v);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogVoltage2_1.Value = 0;
            }
        }

        /// <summary>
        /// Voltage2_2 sends to slot 5.
        /// </summary>
        private void tbSettingsAnalogVoltage2_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                uint v = ParseStringNumber(tbSettingsAnalogVoltage2_2.Text);
                /* Send a command to the device */
                UsbSendCommand(UsbCommands.cfgcmd, (byte)typecfgcmd.cfg_sensor_analog_config, 5, v);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogVoltage2_2.Value = 0;
            }
        }

        /// <summary>
        /// Voltage2_3 sends to slot 6, and the analytics boxes below jump to slot 10.
        /// </summary>
        private void tbSettingsAnalogVoltage2_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                uint v = ParseStringNumber(tbSettingsAnalogVoltage2_3.Text);
                /* Send a command to the device */
                UsbSendCommand(UsbCommands.cfgcmd, (byte)typecfgcmd.cfg_sensor_analog_config, 6, v);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogVoltage2_3.Value = 0;
            }
        }



        /***************************************/
        /* Upper 3 voltages for analytical     */
        /* calculation                         */
        /***************************************/
        private void tbSettingsAnalogVoltageAnalytics1_KeyDown(object sender, KeyEventArgs e)
        {
            // The five analytics boxes use slots 10 to 14, so slot = 9 + the box number:
            // Analytics1 maps to 10 and Analytics5 to 14.
            if (e.Key == Key.Enter)
            {
                uint v = ParseStringNumber(tbSettingsAnalogVoltageAnalytics1.Text);
                /* Send a command to the device */
                UsbSendCommand(UsbCommands.cfgcmd, (byte)typecfgcmd.cfg_sensor_analog_config, 10, v);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogVoltageAnalytics1.Value = 0;
            }
        }


        /// <summary>
        /// Analytics2 sends to slot 11.
        /// </summary>
        private void tbSettingsAnalogVoltageAnalytics2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                uint v = ParseStringNumber(tbSettingsAnalogVoltageAnalytics2.Text);
                /* Send a command to the device */
                UsbSendCommand(UsbCommands.cfgcmd, (byte)typecfgcmd.cfg_sensor_analog_config, 11, v);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogVoltageAnalytics2.Value = 0;
            }
        }

        /// <summary>
        /// Analytics3 sends to slot 12.
        /// </summary>
        private void tbSettingsAnalogVoltageAnalytics3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                uint v = ParseStringNumber(tbSettingsAnalogVoltageAnalytics3.Text);
                /* Send a command to the device */
                UsbSendCommand(UsbCommands.cfgcmd, (byte)typecfgcmd.cfg_sensor_analog_config, 12, v);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogVoltageAnalytics3.Value = 0;
            }
        }

        /// <summary>
        /// Analytics4 sends to slot 13.
        /// </summary>
        private void tbSettingsAnalogVoltageAnalytics4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                uint v = ParseStringNumber(tbSettingsAnalogVoltageAnalytics4.Text);
                /* Send a command to the device */
                UsbSendCommand(UsbCommands.cfgcmd, (byte)typecfgcmd.cfg_sensor_analog_config, 13, v);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogVoltageAnalytics4.Value = 0;
            }
        }

        /// <summary>
        /// Analytics5 sends to slot 14, the highest slot sent by these handlers.
        /// </summary>
        private void tbSettingsAnalogVoltageAnalytics5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                uint v = ParseStringNumber(tbSettingsAnalogVoltageAnalytics5.Text);
                /* Send a command to the device */
                UsbSendCommand(UsbCommands.cfgcmd, (byte)typecfgcmd.cfg_sensor_analog_config, 14, v);
            }
            else
            {
                //Not the enter key, clear the new values
                pbSettingsAnalogVoltageAnalytics5.Value = 0;
            }
        }

        /// <summary>
        /// Turning the switch on sends SelectedIndex + 1 for the chosen calibration entry, so the
        /// first entry becomes state 1. Turning it off sends 0.
        /// </summary>
        private void tsSettingsSensorsLiveViewAnalog_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (tsSettingsSensorsLiveViewAnalog.IsChecked == true)
            {
                // With nothing selected, SelectedIndex is -1 and the cast yields 0, the same state
                // the off branch sends.
                AnalogSensorLiveView((byte)(cbSettingsAnalogCalibrationSelection.SelectedIndex + 1));
            }
            else
            {
                AnalogSensorLiveView(0);
            }
        }

        /// <summary>
        /// Sends the state as the last argument of a cfgcmd whose second argument is 0. The live
        /// view switch passes 0 to stop or the entry number to start.
        /// </summary>
        private void AnalogSensorLiveView(byte _state)
        {
            /* Send a command to the device */
            UsbSendCommand(UsbCommands.cfgcmd, 0, _state);
        }
        /// <summary>
        /// Adds 0x18 to the state before sending, so state 0 goes out as 0x18 and state 1 as 0x19.
        /// A sum above 255 wraps when cast to byte.
        /// </summary>
        private void AnalogSensorLiveViewPulse(byte _state)
        {
            /* Send a command to the device */
            UsbSendCommand(UsbCommands.cfgcmd, 0, (byte)(0x18 + _state));
        }

        /// <summary>
        /// Parses one comma-separated reading. Field 0 names the port and labels both series, field
        /// 1 fills the first live label and field 2 the second. Only lines with 2 or 3 fields are
        /// used, and anything else is dropped.
        /// </summary>
        private void HandleLiveViewData(string _data)
        {
            // An empty string would split into a single field and fail the count check below
            // anyway. This test just skips the split.
            if (_data.Length > 0)
            {
                string[] NewVal = _data.Split(',');
                int vals = NewVal.Length;
                // "A1,1234,56.7" has 3 fields and updates the labels and the chart. "A1,1234"
                // updates only the first series labels. "A1,1,2,3" has 4 fields and changes
                // nothing.
                if (vals > 1 && vals < 4)
                {
                    lblSettingsAnalogCalibrationReadingPort.Content = NewVal[0];
                    // The loop starts at 1 because field 0 is the port label, and it stops before
                    // vals, so with 2 fields only case 1 runs.
                    for (byte i = 1; i < vals; i++)
                    {
                        String Legend = "";
                        switch (i)
                        {
                            case 1:
                                {
                                    // Both legends are built from the port field, not from the
                                    // reading, so they stay the same while the port text stays the
                                    // same.
                                    Legend = NewVal[0] + " mv";
                                    Logger1.LegendText = Legend;
                                    lblSettingsAnalogCalibrationSeries1.Content = Legend;
                                    lblSensorAnalogLiveViewMv.Content = NewVal[i];
                                    break;
                                }
                            case 2:
                                {
                                    Legend = NewVal[0] + " uint";
                                    Logger2.LegendText = Legend;
                                    lblSettingsAnalogCalibrationSeries2.Content = Legend;
                                    lblSensorAnalogLiveViewUnit.Content = NewVal[i];
                                    break;
                                }
                        }
                    }

                    // The chart is fed only when both reading fields parse as doubles with
                    // InvariantCulture, which expects a dot as decimal separator. If either field
                    // is not numeric, the chart is skipped, but the labels above still show the
                    // raw text.
                    if (vals > 2 && double.TryParse(NewVal[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double y_val_1) && double.TryParse(NewVal[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double y_val_2))
                    {
                        AddToChart(y_val_1, y_val_2);
                    }
                }
            }
        }

        private void HandlePulseLiveViewData(string _data)
        {

            // Shows the received string as it is, with no parsing or check for empty input.
            lblCounts.Content = _data;
        }
        /// <summary>
        /// Appends one sample pair to a ring buffer of maxHistory slots shared with the plot, shows
        /// both values, then rescales the axes and redraws.
        /// </summary>
        private void AddToChart(double y1, double y2)
        {
            // The counter keeps growing and serves as the x value, while the modulo picks the
            // slot. With maxHistory 100, sample 250 lands in slot 50 and overwrites sample 150.
            currentIndex++;
            int i = currentIndex % maxHistory;
            dataX[i] = currentIndex;
            dataY1[i] = y1;
            dataY2[i] = y2;

            lblSensorAnalogLiveView1.Content = y1;
            lblSensorAnalogLiveView2.Content = y2;

            // The x window covers the last windowSize samples and is clamped at 0 early on. With
            // windowSize 100, index 250 shows 150 to 250, and index 40 shows 0 to 40.
            int xMin = Math.Max(0, currentIndex - windowSize);
            int xMax = currentIndex;


            // This locks the X axis. It does not change. The vertival axes are repeatedly reset to match
            // the data that is visible.
            spAnalogLiveView.Plot.Axes.SetLimitsX(xMin, xMax);

            // Get Vertical axis boundaries from the data points themselves.

            double miny1 = dataY1.Min();
            // Min and Max run over every slot of dataY1 and dataY2, and each series gets its own
            // limits.
            double maxy1 = dataY1.Max();
            double miny2 = dataY2.Min();
            double maxy2 = dataY2.Max();
            double marginRatio = 0.1; // 10%
            // A 10% margin of each range is added on both sides: min 2 and max 12 give range 10
            // and limits 1 to 13. If every sample is equal, the range is 0 and both limits are
            // that value.
            double range1 = maxy1 - miny1;
            double range2 = maxy2 - miny2;

            miny1 -= range1 * marginRatio;
            maxy1 += range1 * marginRatio;
            miny2 -= range2 * marginRatio;
            maxy2 += range2 * marginRatio;


            // Set the Right Axis
            spAnalogLiveView.Plot.Axes.Right.Min = miny1;
            // Series 1 is scaled on the right axis and series 2 on the left, so each curve keeps
            // its own vertical scale.
            spAnalogLiveView.Plot.Axes.Right.Max = maxy1;
            // Set the left Axis
            // Update the Y axis limits
            spAnalogLiveView.Plot.Axes.Left.Min = miny2;
            spAnalogLiveView.Plot.Axes.Left.Max = maxy2;

            // Refresh redraws the control so the new limits and data appear.
            spAnalogLiveView.Refresh();
        }



        /// <summary>
        /// Delegates entirely to ReadAllSettings; nothing here is specific to the calibration
        /// boxes.
        /// </summary>
        private void btnSettingsAnalogCalibrationLoad_Click(object sender, RoutedEventArgs e)
        {
            ReadAllSettings();
        }

        /// <summary>
        /// Hiding a series swaps its color to CollorSeriesTransparent instead of removing it.
        /// AddToChart keeps filling its data, so turning it back on shows the retained samples
        /// again.
        /// </summary>
        private void tsSettingsSensorsLiveViewSerie1_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (tsSettingsSensorsLiveViewSerie1.IsChecked == true)
            {
                Logger1.Color = CollorSeries1;
            }
            else
            {
                Logger1.Color = CollorSeriesTransparent;
            }
            // Refresh makes the color change appear at once instead of with the next sample.
            spAnalogLiveView.Refresh();
        }
        /// <summary>
        /// Same rule as the series 1 switch, applied to Logger2 with CollorSeries2.
        /// </summary>
        private void tsSettingsSensorsLiveViewSerie2_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (tsSettingsSensorsLiveViewSerie2.IsChecked == true)
            {
                Logger2.Color = CollorSeries2;
            }
            else
            {
                Logger2.Color = CollorSeriesTransparent;
            }
            spAnalogLiveView.Refresh();
        }
        /// <summary>
        /// Zeroes all 36 paired pb controls and empties all 36 text boxes for groups 1_1 to 2_3.
        /// Nothing is sent or written, so only the window is reset.
        /// </summary>
        private void ClearCalibration()
        {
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

            // Setting Text in code does not raise KeyDown, so clearing these boxes writes nothing
            // to EEPROM.
            tbSettingsAnalogCalLowVol1_1.Text = "";
            tbSettingsAnalogCalLowVal1_1.Text = "";
            tbSettingsAnalogCalMidVol1_1.Text = "";
            tbSettingsAnalogCalMidVal1_1.Text = "";
            tbSettingsAnalogCalHighVol1_1.Text = "";
            tbSettingsAnalogCalHighVal1_1.Text = "";
            tbSettingsAnalogCalLowVol1_2.Text = "";
            tbSettingsAnalogCalLowVal1_2.Text = "";
            tbSettingsAnalogCalMidVol1_2.Text = "";
            tbSettingsAnalogCalMidVal1_2.Text = "";
            tbSettingsAnalogCalHighVol1_2.Text = "";
            tbSettingsAnalogCalHighVal1_2.Text = "";
            tbSettingsAnalogCalLowVol1_3.Text = "";
            tbSettingsAnalogCalLowVal1_3.Text = "";
            tbSettingsAnalogCalMidVol1_3.Text = "";
            tbSettingsAnalogCalMidVal1_3.Text = "";
            tbSettingsAnalogCalHighVol1_3.Text = "";
            tbSettingsAnalogCalHighVal1_3.Text = "";

            tbSettingsAnalogCalLowVol2_1.Text = "";
            tbSettingsAnalogCalLowVal2_1.Text = "";
            tbSettingsAnalogCalMidVol2_1.Text = "";
            tbSettingsAnalogCalMidVal2_1.Text = "";
            tbSettingsAnalogCalHighVol2_1.Text = "";
            tbSettingsAnalogCalHighVal2_1.Text = "";
            tbSettingsAnalogCalLowVol2_2.Text = "";
            tbSettingsAnalogCalLowVal2_2.Text = "";
            tbSettingsAnalogCalMidVol2_2.Text = "";
            tbSettingsAnalogCalMidVal2_2.Text = "";
            tbSettingsAnalogCalHighVol2_2.Text = "";
            tbSettingsAnalogCalHighVal2_2.Text = "";
            tbSettingsAnalogCalLowVol2_3.Text = "";
            tbSettingsAnalogCalLowVal2_3.Text = "";
            tbSettingsAnalogCalMidVol2_3.Text = "";
            tbSettingsAnalogCalMidVal2_3.Text = "";
            tbSettingsAnalogCalHighVol2_3.Text = "";
            tbSettingsAnalogCalHighVal2_3.Text = "";
        }

        /// <summary>
        /// Each channel allows one sensor type, so switching analog on clears that channel's UART
        /// and pulse switches. AnalogConfigChanged runs on every change, whether the switch went on
        /// or off.
        /// </summary>
        private void tsSensorAnalog1_Changed(object sender, RoutedEventArgs e)
        {
            if (tsSettingsSensorAnalog1.IsChecked == true)
            {
                tsSensorUART1.IsChecked = false;
                tsSettingsSensorPulse1.IsChecked = false;
            }
            AnalogConfigChanged();
        }
        /// <summary>
        /// Channel 2 version of the analog rule above, clearing tsSensorUART2 and
        /// tsSettingsSensorPulse2.
        /// </summary>
        private void tsSensorAnalog2_Changed(object sender, RoutedEventArgs e)
        {
            if (tsSettingsSensorAnalog2.IsChecked == true)
            {
                tsSensorUART2.IsChecked = false;
                tsSettingsSensorPulse2.IsChecked = false;
            }
            AnalogConfigChanged();
        }
        /// <summary>
        /// Switching pulse on clears UART and analog for channel 1, the mirror of the analog rule.
        /// </summary>
        private void tsSensorPulse1_Changed(object sender, RoutedEventArgs e)
        {
            if (tsSettingsSensorPulse1.IsChecked == true)
            {
                tsSensorUART1.IsChecked = false;
                tsSettingsSensorAnalog1.IsChecked = false;
            }
            AnalogConfigChanged();
        }
        /// <summary>
        /// Pulse rule for channel 2, clearing tsSensorUART2 and tsSettingsSensorAnalog2.
        /// </summary>
        private void tsSensorPulse2_Changed(object sender, RoutedEventArgs e)
        {
            if (tsSettingsSensorPulse2.IsChecked == true)
            {
                tsSensorUART2.IsChecked = false;
                tsSettingsSensorAnalog2.IsChecked = false;
            }
            AnalogConfigChanged();
        }
        /// <summary>
        /// Channel 3 analog switch, which clears tsSensorUART3 and tsSettingsSensorPulse3 when
        /// turned on and then calls AnalogConfigChanged like the others.
        /// </summary>
        private void tsSensorAnalog3_Changed(object sender, RoutedEventArgs e)
        {
            if (tsSettingsSensorAnalog3.IsChecked == true)
            {
                tsSensorUART3.IsChecked = false;
                tsSettingsSensorPulse3.IsChecked = false;
            }
            AnalogConfigChanged();
        }
    }
}
