/*
 * Code-behind for the analog live-view page and the RS-232 settings page of the main window.
 * Calibration text boxes and RS-232 save methods build the shared dataOUT string and pass it to
 * SendToSampler. The live-view toggles choose which analog port streams, through
 * uncheckCalibration and AnalogSensorLiveView. HandleLiveViewData splits each reply held in dataIN
 * and feeds every field to AddToChart, which fills labels, the dataY1/dataY2 ring buffers and the
 * Logger3/Logger4 series, using rt as the shared x position. LoadSettingsSensorRS232 must fill the
 * delimiter combos before a save, because the save sends the chosen combo index.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Drawing;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net.Http;

using ScottPlot;
using ScottPlot.Plottables;


namespace SmartConfig_WPF
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// On Enter the typed text is sent as it stands, so "1.5" sends
		/// "calibrate,analogPort8,1.5". Any other key, including each typed digit, zeroes the bar.
		/// </summary>
		private void tbSettingsAnalogVoltage3_2_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Enter)
			{
				dataOUT = "calibrate,analogPort8,";
				dataOUT += tbSettingsAnalogVoltage3_2.Text;                // Set analog voltage to ANALYTICS 3 connector
				SendToSampler(dataOUT);
			}
			else
			{
				pbSettingsAnalogVoltage3_2.Value = 0;
			}
		}

		private void tbSettingsAnalogVoltage3_3_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Enter)
			{
				// Same pattern as analogPort8, but the value goes to analogPort9.
				dataOUT = "calibrate,analogPort9,";
				dataOUT += tbSettingsAnalogVoltage3_3.Text;                // Set analog voltage to 4-20mA 3 connector
				SendToSampler(dataOUT);
			}
			else
			{
				pbSettingsAnalogVoltage3_3.Value = 0;
			}
		}

		/// <summary>
		/// Clears every toggle except the given one, so at most one of the six stays on. Numbers
		/// 7..9 match none of them, so all six are cleared.
		/// While the given one is off nothing is cleared, so the toggle cleared for a newly checked
		/// one does not clear that one in turn.
		/// </summary>
		private void uncheckCalibration(int _whichOne)
		{
			var _toggles = new[] { tsSettingsSensorsLiveViewAnalog1_1, tsSettingsSensorsLiveViewAnalog1_2, tsSettingsSensorsLiveViewAnalog1_3,
				tsSettingsSensorsLiveViewAnalog2_1, tsSettingsSensorsLiveViewAnalog2_2, tsSettingsSensorsLiveViewAnalog2_3 };
			// This indexes _toggles[_whichOne - 1], so a value of 0 or less would throw; the
			// handlers here only pass 1 to 9.
			if (_whichOne <= _toggles.Length && !_toggles[_whichOne - 1].IsChecked)
				return;
			if (_whichOne != 1)
				tsSettingsSensorsLiveViewAnalog1_1.IsChecked = false;
			if (_whichOne != 2)
				tsSettingsSensorsLiveViewAnalog1_2.IsChecked = false;
			if (_whichOne != 3)
				tsSettingsSensorsLiveViewAnalog1_3.IsChecked = false;
			if (_whichOne != 4)
				tsSettingsSensorsLiveViewAnalog2_1.IsChecked = false;
			if (_whichOne != 5)
				tsSettingsSensorsLiveViewAnalog2_2.IsChecked = false;
			if (_whichOne != 6)
				tsSettingsSensorsLiveViewAnalog2_3.IsChecked = false;
		}
		/// <summary>
		/// The others are cleared before AnalogSensorLiveView runs. If clearing a toggle runs its
		/// handler, that handler's AnalogSensorLiveView(0) happens first, and the port chosen here
		/// is the last one requested.
		/// </summary>
		private void tsSettingsSensorsLiveViewAnalog1_1_CheckedChanged(object sender, RoutedEventArgs e)
		{
			uncheckCalibration(1);

			if (tsSettingsSensorsLiveViewAnalog1_1.IsChecked == true)
			{
				AnalogSensorLiveView(1);
			}
			else
			{
				AnalogSensorLiveView(0);
			}
		}

		private void tsSettingsSensorsLiveViewAnalog1_2_CheckedChanged(object sender, RoutedEventArgs e)
		{
			uncheckCalibration(2);
			if (tsSettingsSensorsLiveViewAnalog1_2.IsChecked == true)
			{
				AnalogSensorLiveView(2);
			}
			else
			{
				AnalogSensorLiveView(0);
			}
		}

		private void tsSettingsSensorsLiveViewAnalog1_3_CheckedChanged(object sender, RoutedEventArgs e)
		{
			uncheckCalibration(3);
			if (tsSettingsSensorsLiveViewAnalog1_3.IsChecked == true)
			{
				AnalogSensorLiveView(3);
			}
			else
			{
				AnalogSensorLiveView(0);
			}
		}

		private void tsSettingsSensorsLiveViewAnalog2_1_CheckedChanged(object sender, RoutedEventArgs e)
		{
			uncheckCalibration(4);
			if (tsSettingsSensorsLiveViewAnalog2_1.IsChecked == true)
			{
				AnalogSensorLiveView(4);
			}
			else
			{
				AnalogSensorLiveView(0);
			}
		}
		private void tsSettingsSensorsLiveViewAnalog2_2_CheckedChanged(object sender, RoutedEventArgs e)
		{
			uncheckCalibration(5);
			if (tsSettingsSensorsLiveViewAnalog2_2.IsChecked == true)
			{
				AnalogSensorLiveView(5);
			}
			else
			{
				AnalogSensorLiveView(0);
			}
		}
		private void tsSettingsSensorsLiveViewAnalog2_3_CheckedChanged(object sender, RoutedEventArgs e)
		{
			uncheckCalibration(6);
			if (tsSettingsSensorsLiveViewAnalog2_3.IsChecked == true)
			{
				AnalogSensorLiveView(6);
			}
			else
			{
				AnalogSensorLiveView(0);
			}
		}
		/// <summary>
		/// Numbers 7 to 9 skip the early return in uncheckCalibration. So checking or unchecking
		/// this toggle clears all six analog 1 and 2 toggles. The three analog 3 toggles are not in
		/// that list, so they never clear each other.
		/// </summary>
		private void tsSettingsSensorsLiveViewAnalog3_1_CheckedChanged(object sender, RoutedEventArgs e)
		{
			uncheckCalibration(7);
			if (tsSettingsSensorsLiveViewAnalog3_1.IsChecked == true)
			{
				AnalogSensorLiveView(7);
			}
			else
			{
				AnalogSensorLiveView(0);
			}
		}

		private void tsSettingsSensorsLiveViewAnalog3_2_CheckedChanged(object sender, RoutedEventArgs e)
		{
			uncheckCalibration(8);
			if (tsSettingsSensorsLiveViewAnalog3_2.IsChecked == true)
			{
				AnalogSensorLiveView(8);
			}
			else
			{
				AnalogSensorLiveView(0);
			}
		}

		private void tsSettingsSensorsLiveViewAnalog3_3_CheckedChanged(object sender, RoutedEventArgs e)
		{
			uncheckCalibration(9);
			if (tsSettingsSensorsLiveViewAnalog3_3.IsChecked == true)
			{
				AnalogSensorLiveView(9);
			}
			else
			{
				AnalogSensorLiveView(0);
			}
		}



		/// <summary>
		/// A packet is the port name followed by one to four values. For example,
		/// "P,12.5,12.4,830,829" gives total 5 and four series, with legends "P unit", "P unit
		/// avg", "P mV" and "P mV avg". Packets with fewer than 2 or more than 5 fields are dropped
		/// whole.
		/// </summary>
		void HandleLiveViewData()
		{
			if (dataIN.Length > 0)
			{
				string[] tmp;
				tmp = dataIN.Split(',');
				int total = tmp.Length;

				// Check if received packet is in correct order
				if (total > 1 && total < 6)
				{
					// Field 0 is only a name. It is shown here and prefixed to every legend; it
					// never reaches the chart as a value.
					lblSettingsAnalogCalibrationReadingPort.Content = tmp[0];

					// Field i goes to series i, so a 3-field packet fills only series 1 and 2.
					for (byte i = 1; i < total; i++)
					{
						string legendTextTmp = "";
						switch (i)
						{
							case 1:
								legendTextTmp = tmp[0] + " unit";
								break;
							case 2:
								legendTextTmp = tmp[0] + " unit avg";
								break;
							case 3:
								legendTextTmp = tmp[0] + " mV";
								break;
							case 4:
								legendTextTmp = tmp[0] + " mV avg";
								break;
						}
						AddToChart((byte)i, rt, legendTextTmp, tmp[i]);
					}
					// rt advances once per accepted packet, not per field, so all values of one
					// packet share the same x position in Logger3 and Logger4.
					rt++;

					//Update chart
					// Series 1 and 2 are scatter series over dataY1 and dataY2, which change with every packet.
					if (Logger3.HasNewData || Logger4.HasNewData)
					{
						// Only series 3 and 4 are tested. A packet of 2 or 3 fields, or one whose
						// mV fields fail to parse, updates dataY1/dataY2 but causes no refresh
						// here.
						spAnalogLiveView.Refresh();

						// Update chart axis - right
						AxisLimits xAxis1 = Logger1.GetAxisLimits();
						AxisLimits xAxis2 = Logger2.GetAxisLimits();
						// Bottom and Top are the vertical data range of each logger. The right
						// axis spans the lower bottom and the higher top, so ranges 0..10 and
						// 5..20 give 0..20.
						double xAxisMin = Math.Min(xAxis1.Bottom, xAxis2.Bottom);
						double xAxisMax = Math.Max(xAxis1.Top, xAxis2.Top);
						double maxX = Math.Max(xAxis1.Right, xAxis2.Right);
						spAnalogLiveView.Plot.Axes.Right.Min = xAxisMin;
						spAnalogLiveView.Plot.Axes.Right.Max = xAxisMax;

						// Update chart axis - left
						AxisLimits xAxis3 = Logger3.GetAxisLimits();
						AxisLimits xAxis4 = Logger4.GetAxisLimits();
						// The left axis is set the same way from the two mV loggers. The second
						// Refresh then draws with the new limits.
						xAxisMin = Math.Min(xAxis3.Bottom, xAxis4.Bottom);
						xAxisMax = Math.Max(xAxis3.Top, xAxis4.Top);
						maxX = Math.Max(xAxis3.Right, xAxis4.Right);
						spAnalogLiveView.Plot.Axes.Left.Min = xAxisMin;
						spAnalogLiveView.Plot.Axes.Left.Max = xAxisMax;

						// Refresh
						spAnalogLiveView.Refresh();
					}
				}
			}
		}
		private void AddToChart(byte Axis, double Position, string SeriesName, string value)
		{
			// TryParse overwrites this NaN. On a failed parse it leaves 0, and that 0 is still
			// appended to dataX.
			double IntValue = Double.NaN;
			// The sampler sends a dot as the decimal separator, whatever the PC's regional settings.
			bool parsed = Double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out IntValue);
			// dataX grows by one entry on every call, parsed or not. Concat with ToArray copies
			// the whole array each time.
			dataX = dataX.Concat(new double[] { IntValue }).ToArray();

			// An unparsable value changes no label, buffer or series.
			if (parsed)
			{
				if (Axis == 1)
				{
					lblSensorAnalogLiveViewUnit.Content = value;
					// Series 1 and 2 go into fixed-size ring buffers by slot, not by Position. For
					// example, with maxHistory 100 and currentIndex 250 the value lands in slot
					// 50. currentIndex is not advanced here.
					dataY1[currentIndex % maxHistory] = IntValue;
					Logger1.LegendText = SeriesName;                                                            // Change Serie Name - Touchpanel
					lblSettingsAnalogCalibrationSeries1.Content = SeriesName;
				}
				else if (Axis == 2)
				{
					lblSensorAnalogLiveViewUnitAvg.Content = value;
					dataY2[currentIndex % maxHistory] = IntValue;
					Logger2.LegendText = SeriesName;                                                            // Change Serie Name - Touchpanel
					lblSettingsAnalogCalibrationSeries2.Content = SeriesName;
				}
				else if (Axis == 3)
				{
					lblSensorAnalogLiveViewMv.Content = value;
					// Series 3 and 4 are appended to their loggers at x = Position, which is rt
					// from HandleLiveViewData.
					Logger3.Add(Position, IntValue);
					Logger3.LegendText = SeriesName;                                                            // Change Serie Name - Touchpanel
					lblSettingsAnalogCalibrationSeries3.Content = SeriesName;
				}
				else if (Axis == 4)
				{
					lblSensorAnalogLiveViewMvAvg.Content = value;
					Logger4.Add(Position, IntValue);
					Logger4.LegendText = SeriesName;                                                            // Change Serie Name - Touchpanel
					lblSettingsAnalogCalibrationSeries4.Content = SeriesName;
				}
				else
					return;
			}
		}



		/// <summary>
		/// The series is hidden by giving it a transparent colour, not by removing it, so Logger3
		/// keeps receiving data. Refresh is needed for the change to show.
		/// </summary>
		private void tsSettingsSensorsLiveViewSerie3_CheckedChanged(object sender, RoutedEventArgs e)
		{
			if (tsSettingsSensorsLiveViewSerie3.IsChecked == true)
				Logger3.Color = CollorSeries3;
			else
				Logger3.Color = CollorSeriesTransparent;

			spAnalogLiveView.Refresh();
		}
		private void tsSettingsSensorsLiveViewSerie4_CheckedChanged(object sender, RoutedEventArgs e)
		{
			if (tsSettingsSensorsLiveViewSerie4.IsChecked == true)
				Logger4.Color = CollorSeries3;
			else
				Logger4.Color = CollorSeriesTransparent;

			spAnalogLiveView.Refresh();
		}

		//---------------------//
		//     CALIBRATION     //
		//---------------------//

		//---------------------//
		//          RS232      //
		//---------------------//
		private void LoadSettingsSensorRS232()
		{
			// The three combos get the same list, so an index means the same delimiter on each.
			AddDelimiter(cbSettingsSensorRS232Delimiter);
			AddDelimiter(cbSettingsSensorUart1Delimiter);
			AddDelimiter(cbSettingsSensorUart2Delimiter);

			// Dispatcher.Invoke runs the clearing on the UI thread and waits for it to finish.
			this.Dispatcher.Invoke(() =>
			{
				ClearRS232Labels();
			});
		}
		/// <summary>
		/// Item order is the delimiter code: SaveSensorRS232Delimiter sends SelectedIndex, so
		/// reordering or inserting items changes the codes stored in EEPROM. Each call appends five
		/// items, so a second call on the same combo duplicates them.
		/// </summary>
		private void AddDelimiter(ComboBox _which)
		{
			_which.Items.Add(", (Comma)");
			_which.Items.Add("; (Semicolon)");
			_which.Items.Add("    (Tab)");
			_which.Items.Add("  (Space)");
			_which.Items.Add(". (Dot)");
			_which.SelectedIndex = 0;
		}
		private void ClearProgressBarSettingsSensorRS232()
		{
			pbSettingsRS232BaudRate.Value = 0;
			pbSettingsRS232ExoVariables.Value = 0;
			pbSettingsSensorRS232Delimiter.Value = 0;
			pbSettingsSensorRS232StringConfig.Value = 0;
		}
		private void cbSettingsSensorRS232Delimiter_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			pbSettingsSensorRS232Delimiter.Value = 0;
		}
		private void tbSettingsSensorRS232ValuesToSave_TextChanged(object sender, TextChangedEventArgs e)
		{
			pbSettingsSensorRS232Delimiter.Value = 0;
		}
		/// <summary>
		/// This button runs the same SaveRS232StringConfig as the string-config save button.
		/// </summary>
		private void btnSettingsSensorRS232DelimiterSave_Click(object sender, RoutedEventArgs e)
		{
			SaveRS232StringConfig();
		}
		/// <summary>
		/// Packs the value size and delimiter index into one 16-bit number written at address 184.
		/// </summary>
		private void SaveSensorRS232Delimiter()
		{
			byte[] tmp = new byte[] { 0, 0, 0, 0 };

			pbSettingsSensorRS232Delimiter.Value = 0;
			dataOUT = Program.EEPROMwrite;
			dataOUT += "184" + ",";

			// Convert.ToByte throws for an index below 0 or above 255.
			tmp[1] = Convert.ToByte(cbSettingsSensorRS232Delimiter.SelectedIndex);

			// Check if it is empty
			if (tbSettingsSensorRS232ValuesToSave.Text.Length == 0)
			{
				MessageBox.Show("Please select valid value size", "Info", MessageBoxButton.OKCancel, MessageBoxImage.Question);
				return;
			}

			int ReadComboBoxTmp = 0;
			// Text that does not parse gives 0. A number outside 0..255 makes Convert.ToByte
			// throw.
			Int32.TryParse(tbSettingsSensorRS232ValuesToSave.Text, out ReadComboBoxTmp);
			tmp[0] = Convert.ToByte(ReadComboBoxTmp);

			// {size, delim, 0, 0} becomes {0, 0, delim, size}. On a little-endian PC, ToInt16 then
			// reads size*256 + delim. For example, size 8 with semicolon (index 1) gives 2049.
			// Because the result is signed, sizes 128 to 255 give a negative number, e.g. 200 with
			// comma gives -14336.
			Array.Reverse(tmp);                                                                                     // Array From High To Low Bytes
			int ConvertBytesToInt = BitConverter.ToInt16(tmp, 2);                                                   // Convert Bytes To Int
			dataOUT += ConvertBytesToInt;                                           // Send

			// Check if it is empty
			if (cbSettingsSensorRS232Delimiter.SelectedIndex < 0)
			{
				MessageBox.Show("Please select valid settings", "Info", MessageBoxButton.OKCancel, MessageBoxImage.Question);
				return;
			}

			SendToSampler(dataOUT);
		}
		private void btnSettingsSensorRS232DelimiterLoad_Click(object sender, RoutedEventArgs e)
		{
			pbSettingsSensorRS232Delimiter.Value = 0;
			// Reads the word that SaveRS232StringConfig writes; the reply sets the string combos.
			ReadEEprom((ushort)EEPROM_TABLE.EEPROM_RS232_SETTING);
		}
		private void tbSettingsSensorRS232ValuesStart_TextChanged(object sender, TextChangedEventArgs e)
		{
		}
		private void btnSettingsSensorRS232StringConfigSave_Click(object sender, RoutedEventArgs e)
		{
			pbSettingsSensorRS232StringConfig.Value = 0;
			SaveRS232StringConfig();
		}
		/// <summary>
		/// Packs start and count into one 16-bit number written at address 186.
		/// </summary>
		private void SaveRS232Position()
		{
			if (tbSettingsSensorRS232ValuesStart.Text.Length == 0 || tbSettingsSensorRS232ValuesXValues.Text.Length == 0)
			{
				// Cancel and OK both abort the save.
				MessageBox.Show("Values to save should not be empty", "Info", MessageBoxButton.OKCancel, MessageBoxImage.Question);
				return;
			}

			byte[] tmp = new byte[] { 0, 0, 0, 0 };
			pbSettingsSensorRS232StringConfig.Value = 0;
			dataOUT = Program.EEPROMwrite;
			dataOUT += "186" + ",";

			int ReadComboBoxTmp = 0;
			Int32.TryParse(tbSettingsSensorRS232ValuesStart.Text, out ReadComboBoxTmp);
			int ReadComboBoxTmp1 = 0;
			Int32.TryParse(tbSettingsSensorRS232ValuesXValues.Text, out ReadComboBoxTmp1);
			// The same packing as SaveSensorRS232Delimiter applies. Start is the high byte and
			// count the low byte, so start 3 and count 4 give 3*256 + 4 = 772. Values outside
			// 0..255 throw.
			tmp[0] = Convert.ToByte(ReadComboBoxTmp);
			tmp[1] = Convert.ToByte(ReadComboBoxTmp1);

			Array.Reverse(tmp);                                     // Array From High To Low Bytes
			int ConvertBytesToInt = BitConverter.ToInt16(tmp, 2);   // Convert Bytes To Int
			dataOUT += ConvertBytesToInt;                           // Send

			SendToSampler(dataOUT);
		}
		private void btnSettingsSensorRS232StringConfigLoad_Click(object sender, RoutedEventArgs e)
		{
			pbSettingsSensorRS232StringConfig.Value = 0;
			ReadEEprom((ushort)EEPROM_TABLE.EEPROM_RS232_SETTING);
		}

		private void btnSettingsSensorRS232ExoRequestData_Click(object sender, RoutedEventArgs e)
		{
			// Both RS-232 buttons send the same USB command; the sub-command selects data request
			// or clean.
			UsbSendCommand(UsbCommands.USB_CMD_RS_232, (byte)SensorSubCommand.SENSOR_CMD_DATA);
		}

		private void btnSettingsSensorRS232ExoWipe_Click(object sender, RoutedEventArgs e)
		{
			UsbSendCommand(UsbCommands.USB_CMD_RS_232, (byte)SensorSubCommand.SENSOR_CMD_CLEAN);
		}

		/// <summary>
		/// Blanks all sixteen RS-232 value labels.
		/// </summary>
		private void ClearRS232Labels()
		{
			lblSettingsSensorRS232Value_1.Content = "";
			lblSettingsSensorRS232Value_2.Content = "";
			lblSettingsSensorRS232Value_3.Content = "";
			lblSettingsSensorRS232Value_4.Content = "";
			lblSettingsSensorRS232Value_5.Content = "";
			lblSettingsSensorRS232Value_6.Content = "";
			lblSettingsSensorRS232Value_7.Content = "";
			lblSettingsSensorRS232Value_8.Content = "";
			lblSettingsSensorRS232Value_9.Content = "";
			lblSettingsSensorRS232Value_10.Content = "";
			lblSettingsSensorRS232Value_11.Content = "";
			lblSettingsSensorRS232Value_12.Content = "";
			lblSettingsSensorRS232Value_13.Content = "";
			lblSettingsSensorRS232Value_14.Content = "";
			lblSettingsSensorRS232Value_15.Content = "";
			lblSettingsSensorRS232Value_16.Content = "";
		}
	}
}
