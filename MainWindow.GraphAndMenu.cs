/*
 * Sets up the live-view plot and handles the header menu, the serial monitor, the telemetry token
 * list and the RS232 settings switches. Text commands go through SendToSampler, which writes to
 * the serial port when connected and otherwise sends them over MQTT; the RS232 continuous-read
 * switch uses UsbSendCommand instead. The sub-menu expander resizes the header row, and the shared
 * expanderTimer collapses it one second after the mouse leaves unless the mouse comes back first.
 * A separate one-second timer shows the computer clock, and added tokens go into five parallel
 * Program lists and a file.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using lunOptics.libTeensySharp;
using ScottPlot;
using ScottPlot.AxisPanels;

namespace SmartConfig_WPF
{
    public partial class MainWindow : Window
    {
        String preMessageConnection = "connection,";

        /// <summary>
        /// Pairs the four loggers on two axes: 1 and 2 on the right, 3 and 4 on the left. Within
        /// each pair both lines share one color and the second is dashed, so the pattern tells them
        /// apart and each axis takes its pair's color.
        /// </summary>
        private void InitializeGraph()
        {
            // custom series
            // define right axis series
            RightAxis rightAxis = (RightAxis)spAnalogLiveView.Plot.Axes.Right;
            Logger1.Axes.YAxis = rightAxis;
            Logger2.Axes.YAxis = rightAxis;

            Logger2.LinePattern = ScottPlot.LinePattern.DenselyDashed;

            Logger1.Color = CollorSeries1;
            Logger2.Color = CollorSeries1;

            rightAxis.Color(Logger1.Color);

            // define left axis series
            LeftAxis leftAxis = (LeftAxis)spAnalogLiveView.Plot.Axes.Left;
            Logger3.Axes.YAxis = leftAxis;
            Logger4.Axes.YAxis = leftAxis;

            Logger4.LinePattern = ScottPlot.LinePattern.DenselyDashed;

            Logger3.Color = CollorSeries3;
            Logger4.Color = CollorSeries3;

            leftAxis.Color(Logger3.Color);

            spAnalogLiveView.Plot.Axes.Left.Label.Text = "mV";
            spAnalogLiveView.Plot.Axes.Right.Label.Text = "unit";

            Logger1.LegendText = "Series 1";
            Logger2.LegendText = "Series 2";
            Logger3.LegendText = "Series 3";
            Logger4.LegendText = "Series 4";

            // All four series start switched on in the settings.
            tsSettingsSensorsLiveViewSerie1.IsChecked = true;
            tsSettingsSensorsLiveViewSerie2.IsChecked = true;
            tsSettingsSensorsLiveViewSerie3.IsChecked = true;
            tsSettingsSensorsLiveViewSerie4.IsChecked = true;

            // The legend sits lower right in one horizontal row, with a transparent background and
            // shadow so it does not hide the lines.
            spAnalogLiveView.Plot.Legend.Alignment = Alignment.LowerRight;
            spAnalogLiveView.Plot.Legend.FontSize = 10;
            spAnalogLiveView.Plot.Legend.BackgroundColor = CollorSeriesTransparent;
            spAnalogLiveView.Plot.Legend.ShadowColor = CollorSeriesTransparent;
            spAnalogLiveView.Plot.Legend.Orientation = ScottPlot.Orientation.Horizontal;
        }
        #region initializations
        #region GUI_Behavior

        /// <summary>
        /// The serial port takes precedence. If Program.connected is set but the port is closed,
        /// the message is dropped and MQTT is not tried. With neither link up, nothing is sent.
        /// </summary>
        private void SendToSampler(string _message)
        {
            if (Program.connected)
            {
                if (Program.SerialPortCommunicator.SerialPort.IsOpen)
                {
                    // WriteLine appends the port's newline, which ends the command on the device
                    // side.
                    Program.SerialPortCommunicator.SerialPort.WriteLine(_message);
                }
            } 
            else if (connectedMqtt)
            {
                // Over MQTT the raw text is wrapped as a "cmd" JSON message and published under
                // "cmd".
                PushMqtt("cmd", AssembleJsonMessage("cmd", _message));
            }
        }

        private void eSubMenu_Expanded(object sender, RoutedEventArgs e)
        {
            var converter = new System.Windows.GridLengthConverter();
            // Expanded, the header row is 180 high; CollapseExpander puts it back to 50.
            rowHeader.Height = (GridLength)converter.ConvertFromString("180");
        }

        private void eSubMenu_Collapsed(object sender, RoutedEventArgs e)
        {
            CollapseExpander();            
        }

        private void CollapseExpander()
        {
            // Setting IsExpanded raises the Collapsed handler, which calls this again. The second
            // call changes nothing, so the nesting stops there.
            eSubMenu.IsExpanded = false;
            var converter = new System.Windows.GridLengthConverter();
            rowHeader.Height = (GridLength)converter.ConvertFromString("50");
        }
        //SerialPort
        private void tbSerialMonitorCommand_KeyDown(object sender, KeyEventArgs e)
        {            
            // Only Return sends. The text box is not cleared, so the same command can be sent
            // again.
            if (e.Key == Key.Return)
            {
                SendToSampler(tbSerialMonitorCommand.Text);
            }
        }



        // helpers
        private int getIntFromBitArray(BitArray bitArray)
        {
            // Bit i adds 2^i, with index 0 least significant. For example, bits {true, false,
            // true} give 1 + 4 = 5. An empty array gives 0. A set bit at index 15 or higher makes
            // Convert.ToInt16 throw OverflowException.
            int value = 0;

            for (int i = 0; i < bitArray.Count; i++)
            {
                if (bitArray[i])
                    value += Convert.ToInt16(Math.Pow(2, i));
            }

            return value;
        }

        private void tsSettingsSensorRS232ContRead_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // 1 starts the continuous read and 0 stops it, as for the UART. Header and data replies
            // fill the RS232 table.
            if (tsSettingsSensorRS232ContRead.IsChecked == true)
            {
                UsbSendCommand(UsbCommands.USB_CMD_RS_232, (byte)SensorSubCommand.SENSOR_CMD_LIVE, 1);
            }
            else
            {
                UsbSendCommand(UsbCommands.USB_CMD_RS_232, (byte)SensorSubCommand.SENSOR_CMD_LIVE, 0);
            }
        }
        private void tsSettingsSensorRS232Test_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // Builds "RS232,test,on" or "RS232,test,off" in the shared dataOUT field before
            // sending it.
            dataOUT = "RS232,test,";
            if (tsSettingsSensorRS232Test.IsChecked == true)
            {
                dataOUT += "on";
            }
            else
            {
                dataOUT += "off";
            }
            SendToSampler(dataOUT);
        }

        private void AddClockTimer()
        {
            DispatcherTimer clockTimer = new DispatcherTimer();
            clockTimer.Tick += new EventHandler(clockTimer_tick);
            clockTimer.Interval = new TimeSpan(0, 0, 1);
            clockTimer.Start();
        }

        private void clockTimer_tick(object? sender, EventArgs e)
        {
            // The "zz" specifier adds the signed UTC offset in hours as two digits.
            lblComputerTime.Content = DateTimeOffset.Now.ToString("yyyy/MM/dd HH:mm:ss zz");
        }

        private void btnSerialMonitorSend_Click(object sender, RoutedEventArgs e)
        {
            SendToSampler(tbSerialMonitorCommand.Text);
        }

        private void btnSerialMonitorDataClear_Click(object sender, RoutedEventArgs e)
        {
            tbSerialMonitorData.Clear();
        }

        private void btnSettingsTelemetryAdd_Click(object sender, RoutedEventArgs e)
        {

            // Both alias and token must be non-empty, and the user must confirm, before anything
            // is stored.
            if (tbTelemetryToken.Text.Length > 0 && tbTelemetryAlias.Text.Length > 0)
            {
                    if (System.Windows.MessageBox.Show("Do you want to add this token?", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // The five lists are indexed in parallel, so DeviceSelector's index picks
                        // matching entries from each.
                        Program.Alias.Add(tbTelemetryAlias.Text);
                        Program.Token.Add(tbTelemetryToken.Text);
                        // The other three device lists stay in step; a two-field line reads back
                        // with them empty.
                        Program.MqttUserName.Add("");
                        Program.MqttPassword.Add("");
                        Program.MqttServer.Add("");
                        // Only the alias and token are written to the file, as one "alias,token"
                        // line.
                        File.AppendAllText(Program.filePath, tbTelemetryAlias.Text + "," + tbTelemetryToken.Text + "\n");
                    }                
            }
            
        }

        private void btnSelectDevice_Click(object sender, RoutedEventArgs e)
        {
            DeviceSelector d = new DeviceSelector();
            d.ShowDialog();
            // ShowDialog blocks until the selector closes, so the index read here is the final
            // choice. -1 means no device was chosen.
            if (Program.selectedDevices != -1)
            {
                Dispatcher.Invoke(() =>
                {
                    tbTelemetryAlias.Text = Program.Alias[Program.selectedDevices].ToString();
                    tbTelemetryToken.Text = Program.Token[Program.selectedDevices].ToString();
                    btnSelectorLabel.Content = tbTelemetryAlias.Text;
                });
            }
        }

        private void eSubMenu_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            AddExpanderTimer();
        }

        private void eSubMenu_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            RemoveExpanderTimer();
        }

        private void AddExpanderTimer()
        {
            // The tick fires one second after the mouse leaves the expander.
            expanderTimer.Tick += new EventHandler(expanderTimer_tick);
            expanderTimer.Interval = new TimeSpan(0, 0, 1);
            expanderTimer.Start();
        }

        private void RemoveExpanderTimer()
        {
            // Entering the menu detaches the tick handler while the timer is running, so the
            // pending collapse does not happen. The timer itself is not stopped here.
            if (expanderTimer.IsEnabled)
            {
                expanderTimer.Tick -= new EventHandler(expanderTimer_tick);
            }

        }

        private void expanderTimer_tick(object? sender, EventArgs e)
        {
            // The handler collapses the menu and then detaches itself, so one leave produces at
            // most one collapse.
            CollapseExpander();
            RemoveExpanderTimer();
        }

        #endregion
        #endregion

        /// <summary>
        /// Moving onto the blank menu area collapses the sub-menu at once, without waiting for the
        /// timer.
        /// </summary>
        private void miBlank_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            CollapseExpander();
        }

        private void miHome_Click(object sender, RoutedEventArgs e)
        {
            // A click switches the main page; hovering only changes which sub-menu page shows.
            tcMain.SelectedItem = tiHome;
            tcSubMenu.SelectedItem = tiMenuHome;
        }
        private void miHome_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Hovering a menu item opens the expander, whose Expanded handler raises the header to
            // 180, and shows the matching sub-menu page.
            eSubMenu.IsExpanded = true;
            tcSubMenu.SelectedItem = tiMenuHome;
        }

        private void miDeploy_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            eSubMenu.IsExpanded = true;
            tcSubMenu.SelectedItem = tiMenuDeploy;
        }
        
        private void miSettings_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            eSubMenu.IsExpanded = true;
            tcSubMenu.SelectedItem = tiMenuSettings;
        }

        private void MenuItem_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            eSubMenu.IsExpanded = true;
            // This handler serves the device menu entry.
            tcSubMenu.SelectedItem = tiMenuDevice;
        }

        private void ClearProgressBar()
        {
            // Only the settings progress bar is cleared.
            ClearProgressBarSettings();

        }
    }
}
