/*
 * Turns reply packets from the connected device into updates of this window's WPF controls. Each
 * handler takes the raw packet, reads the subcommand from data[1] and decodes its payload from
 * offset 2 or 4 with shared helpers such as ExtractStringFromPayload, ExtractUInt16 and
 * ExtractFloat. The decoded text or numbers go into text boxes, labels and progress bars, or to
 * helpers that maintain tables, monitors and live views. The handlers share window state, such as
 * the position progress-bar lists, moduleData1, _samplerRunning and _treeFluxSwitchInverted. Every
 * handler except HandleSdLoad returns an already completed Task, so all of its work happens
 * synchronously on the calling thread.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.IO.Ports;
using System.Windows;
using System.Collections.Concurrent;
using SkiaSharp;
using System.Windows.Media.Animation;
using System.Drawing;
using System.Reflection;
using Point = System.Windows.Point;
using MessageBox = System.Windows.MessageBox;
using Label = System.Windows.Controls.Label;
using ScottPlot;
using ScottPlot.Plottables;
using System.Text.Json;
using Microsoft.Win32;
using MQTTnet;
using static SmartConfig_WPF.MainWindow;
using System.Windows.Controls.Primitives;
using System.Security.Policy;
using System.Windows.Threading;
using System.CodeDom;
using System.Text.Encodings.Web;
using ToggleSwitch;

namespace SmartConfig_WPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Members take implicit values from 0 upward, so CELL_CMD_STATE is 0 and CELL_CMD_GPS_SAT
        /// is 17; inserting or reordering a member shifts the value of every member after it.
        /// </summary>
        public enum CellSubCommand : byte
        {
            CELL_CMD_STATE,
            CELL_CMD_IMEI,
            CELL_CMD_FW,
            CELL_CMD_ID,
            CELL_CMD_SEND,
            CELL_CMD_ADVANCED,
            CELL_CMD_COMMAND,
            CELL_CMD_POWER,
            CELL_CMD_INFO,
            CELL_CMD_SIGNAL,
            CELL_CMD_GPS_FIX,
            CELL_CMD_LIVE,
            CELL_CMD_SEARCH_PROVIDER,
            CELL_CMD_GPS_POS,
            CELL_CMD_GPS_POS_NMEA,
            CELL_CMD_GPS_ALT,
            CELL_CMD_GPS_TIME,
            CELL_CMD_GPS_SAT,
        }
        /// <summary>
        /// Values run from PORT_V_COIN = 0 to PORT_TEMP = 6; HandleAnalytics casts data[1] to this
        /// type and uses values 0 to 4 directly as indices into lblAnalytics, so the order of the
        /// first five members must match that list.
        /// </summary>
        public enum ANALYTIC_PORT : byte
        {
            PORT_V_COIN,
            PORT_MAIN,
            PORT_5V,
            PORT_3V3,
            PORT_USB,
            PORT_STATE,
            PORT_TEMP,
        };

        /////////////////////////////
        // Sensor receive commands //
        /////////////////////////////
        /// <summary>
        /// Handles one sensor reply from the device. data[0] selects the command and data[1]
        /// the subcommand. Payloads start at offset 2 or offset 4, depending on the subcommand, so
        /// the report must hold at least these header bytes. Every branch writes WPF controls
        /// directly, so this must run on the UI dispatcher thread; WPF throws when a control is
        /// touched from another thread.
        /// </summary>
        private Task HandleRS485Message(byte[] data)
        {
            switch ((SensorSubCommand)data[1])
            {
                case SensorSubCommand.SENSOR_CMD_DATA:
                    // Trim removes surrounding whitespace, including a trailing line break, and
                    // TrimEnd(',') then strips every trailing comma, so " 1.2,3.4,,\r\n" becomes
                    // "1.2,3.4" before it is parsed and displayed.
                    string strModbusLiveData = ExtractStringFromPayload(data, 2);
                    strModbusLiveData = strModbusLiveData.Trim().TrimEnd(',');
                    ProcessModbusLiveData(strModbusLiveData);
                    tbModbusLiveData.AppendText(strModbusLiveData + "\n");
                    tbModbusLiveData.ScrollToEnd();
                    break;

                case SensorSubCommand.SENSOR_CMD_RESPONSE:
                        // The response is shown unmodified in two text boxes, and each one is
                        // scrolled to its end so the newest line stays visible.
                        string strModbusResponse = ExtractStringFromPayload(data, 2);
                        tbModbusResponse.AppendText(strModbusResponse + "\n");
                        tbModbusResponse2.AppendText(strModbusResponse + "\n");
                        tbModbusResponse.ScrollToEnd();
                        tbModbusResponse2.ScrollToEnd();
                    break;
            }
            return Task.CompletedTask;
        }

        /////////////////////////////
        // Logging receive commands //
        /////////////////////////////
        private Task HandleLoggingMessage(byte[] data)
        {
            // The payload is extracted before the subcommand is checked, so a header and a data
            // line travel through the same decoding; any other subcommand is decoded and then
            // ignored.
            string strData = ExtractStringFromPayload(data, 2);

            // The true flag marks the string as the header row for AddToDataArray, and false marks
            // it as a data row.
            if (((LoggingSubCommand)data[1]) == LoggingSubCommand.LOGGING_CMD_HEADER)
                AddToDataArray(strData, true);
            if (((LoggingSubCommand)data[1]) == LoggingSubCommand.LOGGING_CMD_DATA)
                AddToDataArray(strData, false);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Decodes replies from attached modules; several subcommands read a 16-bit value at offset
        /// 2 and cast it to byte, which keeps only the low 8 bits, so 260 becomes 4.
        /// </summary>
        private Task HandleModuleMessage(byte[] data)
        {
            switch ((ModuleSubCommand)data[1])
            {
                case ModuleSubCommand.MODULE_CMD_INFO:
                    // The info layout is 8 ID bytes at offsets 2 to 9, followed by the type at 10,
                    // the subaddress at 11 and the firmware version at 12, so the packet needs at
                    // least 13 bytes.
                    int a = 2;
                    byte[] modAdd = new byte[8];
                    for(int i = 0; i < 8; i++)
                    {
                        modAdd[i] = data[a++];
                    }
                    
                    // The ID bytes are shown as comma-separated decimal numbers, for example
                    // "Module ID:  0,0,0,0,0,0,1,42".
                    tbModuleInfo.Text = "Module ID:  " + String.Join(",", modAdd);

                    byte mod_type = data[a++];
                    byte mod_sub = data[a++];
                    byte mod_version = data[a++];

                    tbModuleInfo.Text += "\nModule Type: ";
                    // An unrecognised type byte still produces a complete info text, with
                    // "Unknown" in place of the type name.
                    switch ((ModuleAddress)mod_type)
                    {
                        case ModuleAddress.ADDR_AQUA_MATE:
                            tbModuleInfo.Text += "AquaMate";
                            break;
                        case ModuleAddress.ADDR_BUBBLE_CATCHER:
                            tbModuleInfo.Text += "BubbleCatcher";
                            break;
                        case ModuleAddress.ADDR_AUTO_SAMPLER8:
                            tbModuleInfo.Text += "AutoSampler8";
                            break;
                        case ModuleAddress.ADDR_MULTI_PLEXER_MODULE:
                            tbModuleInfo.Text += "MultiPlexer";
                            break;
                        default:
                            tbModuleInfo.Text += "Unknown";
                            break;
                    }

                    tbModuleInfo.Text += "\nModule SubAddress: " + mod_sub;
                    tbModuleInfo.Text += "\nFirmware Version: " + mod_version;

                    break;

                case ModuleSubCommand.MODULE_CMD_BUBBLE_CATCHER_INFO:
                    // The Bubble Catcher info text goes to the shared module response output
                    // through AddModuleResponse instead of a dedicated control.
                    string info = ExtractStringFromPayload(data, 2);

                    AddModuleResponse(info);
                    break;

                case ModuleSubCommand.MODULE_CMD_CALIBRATE_1_LOW:
                case ModuleSubCommand.MODULE_CMD_CALIBRATE_1_MID:
                case ModuleSubCommand.MODULE_CMD_CALIBRATE_1_HIG:
                case ModuleSubCommand.MODULE_CMD_CALIBRATE_2_LOW:
                case ModuleSubCommand.MODULE_CMD_CALIBRATE_2_MID:
                case ModuleSubCommand.MODULE_CMD_CALIBRATE_2_HIG:
                case ModuleSubCommand.MODULE_CMD_CALIBRATE_3_LOW:
                case ModuleSubCommand.MODULE_CMD_CALIBRATE_3_MID:
                case ModuleSubCommand.MODULE_CMD_CALIBRATE_3_HIG:
                case ModuleSubCommand.MODULE_CMD_CALIBRATE_4_LOW:
                case ModuleSubCommand.MODULE_CMD_CALIBRATE_4_MID:
                case ModuleSubCommand.MODULE_CMD_CALIBRATE_4_HIG:
                    // Every low, mid and high calibration reply for channels 1 to 4 shows the same
                    // message; the point only becomes permanent after one of the apply replies
                    // below.
                    MessageBox.Show("Received calibration point.\nApply calibration if finished " +
                        "to save it permanently onto device.",
                        "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                    break;

                case ModuleSubCommand.MODULE_CMD_CALIBRATE_1_APL:
                case ModuleSubCommand.MODULE_CMD_CALIBRATE_2_APL:
                case ModuleSubCommand.MODULE_CMD_CALIBRATE_3_APL:
                case ModuleSubCommand.MODULE_CMD_CALIBRATE_4_APL:
                    MessageBox.Show("Applied calibration.",
                        "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                    break;

                case ModuleSubCommand.MODULE_CMD_REQUEST_DATA_1:
                    // Only a reply whose low byte at offset 2 equals 3 is decoded; any other value
                    // produces no change for this subcommand.
                    if ((byte)ExtractUInt16(data, 2) == 3)
                    {
                        // Two floats follow, the raw reading at offset 4 and the converted value
                        // at offset 8, so the packet needs at least 12 bytes.
                        float resultTreeFluxPressureRaw = ExtractFloat(data, 4);
                        float resultTreeFluxPressureActual = ExtractFloat(data, 8);

                        lblModuleTreeFluxPressureRaw.Content = resultTreeFluxPressureRaw;
                        lblModuleTreeFluxPressureConverted.Content = resultTreeFluxPressureActual.ToString("0.00");
                        // moduleData1 keeps the last reading as "raw,converted", where the
                        // converted part has two decimals; for example, raw 1023 and converted
                        // 3.456 give "1023,3.46".
                        moduleData1 = resultTreeFluxPressureRaw + "," + resultTreeFluxPressureActual.ToString("0.00");
                        AddModuleResponse(moduleData1);
                    }
                    break;

                case ModuleSubCommand.MODULE_CMD_REQUEST_DATA_2:
                    byte sub_address = (byte)ExtractUInt16(data, 2);
                    break;

                case ModuleSubCommand.MODULE_CMD_REQUEST_DATA_3:
                    break;

                case ModuleSubCommand.MODULE_CMD_LIVE:
                    // For live replies, the module address sits at data[2]; only the auto sampler
                    // case changes any controls.
                    switch ((ModuleAddress)data[2])
                    {
                        case ModuleAddress.ADDR_AQUA_MATE:
                            break;
                        case ModuleAddress.ADDR_BUBBLE_CATCHER:
                            break;
                        case ModuleAddress.ADDR_AUTO_SAMPLER8:
                            // data[3] chooses which pump label receives the value and data[4] is
                            // the value shown there; a selector other than 62 or 64 changes
                            // nothing.
                            byte sampleSpeedChamber = data[3],
                            sampleSpeedSample = data[4];

                            switch(sampleSpeedChamber)
                            {
                                case 62:
                                    lblTreeFluxAdvancedSpeedChamberPump.Content = sampleSpeedSample.ToString();
                                    break;

                                case 64:
                                    lblTreeFluxAdvancedSpeedSamplePump.Content = sampleSpeedSample.ToString();
                                    break;
                            }
                            
                            break;

                    }
                    break;


                case ModuleSubCommand.MODULE_CMD_SWITCH_INVERT:
                    // The module at offset 2 and the position at offset 4 are both read as 16-bit
                    // values; the position then has 6 added, so position 0 lights index 6 of the
                    // multiplexer bars.
                    byte act_module = (byte)ExtractUInt16(data, 2);
                    int act_position = ExtractUInt16(data, 4);
                    act_position += 6;

                    // The bar is lit only for module 4 and only when the shifted index falls
                    // inside the list, so out-of-range positions are ignored rather than throwing.
                    if (act_module == 4 && act_position < pbModuleMultiPlexerPos.Count())
                        pbModuleMultiPlexerPos[act_position].Value = 100;
                    break;

                case ModuleSubCommand.MODULE_CMD_SWITCH_ON:
                    byte module = (byte)ExtractUInt16(data, 2);
                    int position = ExtractUInt16(data, 4);

                    switch ((ModuleAddress)module)
                    {
                        case ModuleAddress.ADDR_AQUA_MATE:
                            break;

                        case ModuleAddress.ADDR_BUBBLE_CATCHER:
                            break;

                        case ModuleAddress.ADDR_AUTO_SAMPLER8:
                            // Positions inside pbModuleTreeFluxPos each light their own bar; any
                            // higher position drives the separate pair of bars 8 and 9.
                            if (position < pbModuleTreeFluxPos.Count())
                                pbModuleTreeFluxPos[position].Value = 100;
                            else
                            {
                                // While the sampler is running, the pair is left unchanged;
                                // otherwise exactly one of bars 8 and 9 is set to 100, chosen by
                                // _treeFluxSwitchInverted.
                                if (!_samplerRunning)
                                {
                                    if (!_treeFluxSwitchInverted)
                                    {
                                        pbModuleTreeFluxPos8.Value = 100;
                                        pbModuleTreeFluxPos9.Value = 0;
                                    }
                                    else
                                    {
                                        pbModuleTreeFluxPos8.Value = 0;
                                        pbModuleTreeFluxPos9.Value = 100;
                                    }
                                }
                            }
                            break;

                        case ModuleAddress.ADDR_MULTI_PLEXER_MODULE:
                            // The relay and multiplexer lists are checked separately, so one
                            // position can light a bar in both lists when it falls inside both.
                            if (position < pbModuleRelayPos.Count())
                                pbModuleRelayPos[position].Value = 100;

                            if (position < pbModuleMultiPlexerPos.Count())
                                pbModuleMultiPlexerPos[position].Value = 100;
                            break;
                    }
                    break;

                case ModuleSubCommand.MODULE_CMD_SWITCH_OFF:
                    byte smodule = (byte)ExtractUInt16(data, 2);
                    int sposition = ExtractUInt16(data, 4);

                    switch ((ModuleAddress)smodule)
                    {
                        case ModuleAddress.ADDR_AQUA_MATE:
                            break;

                        case ModuleAddress.ADDR_BUBBLE_CATCHER:
                            break;

                        case ModuleAddress.ADDR_AUTO_SAMPLER8:
                            // Unlike switching on, an out-of-range position clears both bars 8 and
                            // 9 whether or not the sampler is running.
                            if (sposition < pbModuleTreeFluxPos.Count())
                                pbModuleTreeFluxPos[sposition].Value = 0;
                            else
                            {
                                pbModuleTreeFluxPos8.Value = 0;
                                pbModuleTreeFluxPos9.Value = 0;
                            }
                            break;

                        case ModuleAddress.ADDR_MULTI_PLEXER_MODULE:
                            if (sposition < pbModuleRelayPos.Count())
                                pbModuleRelayPos[sposition].Value = 0;

                            if (sposition < pbModuleMultiPlexerPos.Count())
                            {
                                pbModuleMultiPlexerPos[sposition].Value = 0;
                                // Switching off also clears the bar 6 places higher, the one that
                                // the invert reply lights; for example, position 1 clears indices
                                // 1 and 7 when the list holds more than 7 bars.
                                if (sposition + 6 < pbModuleMultiPlexerPos.Count())
                                    pbModuleMultiPlexerPos[sposition + 6].Value = 0;
                            }
                            break;
                    }
                    break;


                case ModuleSubCommand.MODULE_CMD_CHANGE_ADDR:
                    MessageBox.Show("Changed Address");
                    break;

                case ModuleSubCommand.MODULE_CMD_READ_EEPROM:
                    break;

                case ModuleSubCommand.MODULE_CMD_WRITE_EEPROM:
                    break;

                case ModuleSubCommand.MODULE_CMD_AQUAMATE_INFO:
                    break;

                case ModuleSubCommand.MODULE_CMD_REQUEST_STATE:
                    break;

                default:
                    break;
            }
            return Task.CompletedTask;
        }

        /////////////////////////////
        // Custom receive commands //
        /////////////////////////////
        private Task HandleFormula(byte[] data)
        {
            switch ((FormulaSubCommand)data[1])
            {
                case FormulaSubCommand.FORMULA_CMD_TEST:
                    string formulaResult = ExtractStringFromPayload(data, 2);
                    // A non-empty result is appended on its own line, while an empty one replaces
                    // the whole box with "Error" and removes earlier results.
                    if (formulaResult.Length > 0)
                    {
                        tbFormulaResult.Text += formulaResult;
                        tbFormulaResult.Text += "\n";
                    }
                    else
                    {
                        tbFormulaResult.Text = "Error";
                    }

                    
                    break;

            }
            return Task.CompletedTask;
        }

        private Task HandleUartMessage(byte[] data)
        {
            switch ((SensorSubCommand)data[1])
            {
                case SensorSubCommand.SENSOR_CMD_HEADER:
                    // A new header rebuilds the UART table, so it is cleared before the header row
                    // is added; a data reply clears only the value before it adds the new one.
                    ClearUartTable();
                    string header = ExtractStringFromPayload(data, 2);

                    AddUart(true, header);
                    break;

                case SensorSubCommand.SENSOR_CMD_DATA:
                    ClearUartValue();
                    string value = ExtractStringFromPayload(data, 2);

                    AddUart(false, value);
                    break;

                case SensorSubCommand.SENSOR_CMD_RESPONSE:
                    string uart_response = ExtractStringFromPayload(data, 2);
                    // Free-form responses are appended to the UART monitor and do not change the
                    // table.
                    AppendToUartMonitor(uart_response);
                    break;

                default:
                    break;
            }
            return Task.CompletedTask;
        }

        private Task HandleRS232Message(byte[] data)
        {
            switch ((SensorSubCommand)data[1])
            {
                case SensorSubCommand.SENSOR_CMD_HEADER:
                    // Mirrors the UART handler: a header resets the RS232 table, a data reply
                    // replaces its value, and a response goes to the RS232 monitor.
                    ClearRS232Table();
                    string header = ExtractStringFromPayload(data, 2);

                    AddRS232(true, header);
                    break;

                case SensorSubCommand.SENSOR_CMD_DATA:
                    ClearRS232Value();
                    string value = ExtractStringFromPayload(data, 2);

                    AddRS232(false, value);
                    break;

                case SensorSubCommand.SENSOR_CMD_RESPONSE:
                    string rs_response = ExtractStringFromPayload(data, 2);
                    AppendToRS232Monitor(rs_response);
                    break;

                default:
                    break;
            }
            return Task.CompletedTask;
        }

        private Task HandleSdi12Message(byte[] data)
        {
            switch((SensorSubCommand)data[1])
            {
                case SensorSubCommand.SENSOR_CMD_DATA:
                    // Data replies carry their text from offset 4, while custom and response
                    // replies carry it from offset 2; all of them end up in the same SDI-12
                    // response output.
                    string resultSDI12 = ExtractStringFromPayload(data, 4);
                    AddToSDI12Response(resultSDI12);
                    break;

                case SensorSubCommand.SENSOR_CMD_CUSTOM:
                case SensorSubCommand.SENSOR_CMD_RESPONSE:
                    string resultSDI12_2 = ExtractStringFromPayload(data, 2);
                    AddToSDI12Response(resultSDI12_2);
                    break;

                default:
                    break;
            }
            return Task.CompletedTask;
        }

        private Task HandleAnalogMessage(byte[] data)
        {
            switch ((SensorSubCommand)data[1])
            {
                case SensorSubCommand.SENSOR_CMD_DATA:
                    // Analog data text starts at offset 4, whereas input counter data below starts
                    // at offset 2.
                    HandleLiveViewData(ExtractStringFromPayload(data, 4));
                    break;

                default:
                    break;
            }
            return Task.CompletedTask;
        }

        private Task HandleInputCounterMessage(byte[] data)
        {
            switch ((SensorSubCommand)data[1])
            {
                case SensorSubCommand.SENSOR_CMD_DATA:
                    HandlePulseLiveViewData(ExtractStringFromPayload(data, 2));
                    break;

                default:
                    break;
            }
            return Task.CompletedTask;
        }

        private Task HandleI2cMessage(byte[] data)
        {
            switch ((SensorSubCommand)data[1])
            {
                case SensorSubCommand.SENSOR_CMD_DATA:
                    // Floats begin after the first 4 bytes, and integer division drops any
                    // trailing partial float; for example, 17 bytes leave 13, which gives 3
                    // floats.
                    var dataWithoutFirst4Bytes = data.Skip(4).ToArray();
                    int numberOfFloats = dataWithoutFirst4Bytes.Length / 4;

                    // The loop stops at whichever is smaller, the number of floats or the number
                    // of value labels, so extra floats are ignored and extra labels keep their
                    // previous content.
                    for(int i = 0; i < numberOfFloats && i < _sensorReadingValLabels.Count; i++)
                    {
                        float resultingFloat = ConvertToFloatBE(dataWithoutFirst4Bytes, i * 4);
                        _sensorReadingValLabels[i].Content = resultingFloat.ToString("0.00");
                    }
                    break;

                default:
                    break;
            }
            return Task.CompletedTask;
        }

        private Task HandleAnalytics(byte[] data)
        {
            switch((ANALYTIC_PORT)data[1])
            {
                case ANALYTIC_PORT.PORT_V_COIN:
                case ANALYTIC_PORT.PORT_MAIN:
                case ANALYTIC_PORT.PORT_5V:
                case ANALYTIC_PORT.PORT_3V3:
                case ANALYTIC_PORT.PORT_USB:
                    // The five voltage and USB ports share one path, in which the port value
                    // itself picks the matching label in lblAnalytics.
                    UInt32 variRes = ExtractUInt16(data, 2);
                    ((Label)lblAnalytics[(byte)data[1]]).Content = variRes;
                    break;

                case ANALYTIC_PORT.PORT_STATE:
                    ExtractBoolArrayFromUInt16(data, 2);
                    break;

                case ANALYTIC_PORT.PORT_TEMP:
                    UInt32 temp = ExtractUInt16(data, 2);
                    // The raw value is shown divided by 10, so 253 is displayed as 25.3.
                    lblDeviceInfoTemperature.Content = temp / 10.0;
                    break;

                default:
                    break;
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Fills settings controls from a file loaded from the SD card; the file kind is the low
        /// byte of the 16-bit value at offset 2 and the file text starts at offset 4.
        /// </summary>
        private void HandleSdLoad(byte[] data)
        {
            switch((SdSubCommand)data[1])
            {
                case SdSubCommand.SD_CMD_LOAD:
                    string resultStrg = ExtractStringFromPayload(data, 4);

                    int resultInt = (byte)ExtractUInt16(data, 2);
                    switch (resultInt)
                    {
                        case (byte)(SdFiles.SD_FILE_PRG):
                            tbUserDefCode.Text = resultStrg;
                            AddLineNumbers();
                            // Each successful load sets its progress bar to 100 to show that the
                            // section has been filled from the device.
                            pbUserDef.Value = 100;
                            break;
                        case (byte)SdFiles.SD_FILE_RS_232:
                            // The RS232 file text must have at least four lines separated by "\n",
                            // read in the order header, data, wipe and exclude; a shorter text
                            // makes the index access throw.
                            string[] arr3 = resultStrg.Split("\n");

                            tbRS232VariableHeader.Text = arr3[0];
                            // The header is also passed to AddRS232 as a header row, so the RS232
                            // table is rebuilt from the loaded file.
                            AddRS232(true, arr3[0]);
                            tbRS232Data.Text = arr3[1];
                            tbRS232Wipe.Text = arr3[2];
                            tbRS232Exclude.Text = arr3[3];
                            // The header's fields are the 16 Exo variable names that the Exo Save
                            // writes back; boxes past the last field are emptied.
                            string[] exoNames = arr3[0].Split(',');
                            TextBox[] exoBoxes = { tbSettingsSensorRS232Variable_1, tbSettingsSensorRS232Variable_2, tbSettingsSensorRS232Variable_3, tbSettingsSensorRS232Variable_4,
                                                   tbSettingsSensorRS232Variable_5, tbSettingsSensorRS232Variable_6, tbSettingsSensorRS232Variable_7, tbSettingsSensorRS232Variable_8,
                                                   tbSettingsSensorRS232Variable_9, tbSettingsSensorRS232Variable_10, tbSettingsSensorRS232Variable_11, tbSettingsSensorRS232Variable_12,
                                                   tbSettingsSensorRS232Variable_13, tbSettingsSensorRS232Variable_14, tbSettingsSensorRS232Variable_15, tbSettingsSensorRS232Variable_16 };
                            for (int i = 0; i < exoBoxes.Length; i++)
                                exoBoxes[i].Text = i < exoNames.Length ? exoNames[i] : "";
                            pbSettingsRS232Variables.Value = 100;
                            pbSettingsRS232ExoVariables.Value = 100;
                            break;
                        case (byte)SdFiles.SD_FILE_SDI_12:
                            tbSettingsSDI12Commands.Text = resultStrg;

                            pbSettingsSensorSDI12Commands.Value = 100;
                            break;
                        case (byte)SdFiles.SD_FILE_UART_1:
                            // The three UART files share the RS232 layout of header, data, wipe
                            // and exclude lines, and each one fills its own set of boxes and its
                            // progress bar.
                            string[] arr = resultStrg.Split("\n");

                            tbUart1VariableHeader.Text = arr[0];
                            AddUart(true, arr[0]);
                            tbUart1Data.Text = arr[1];
                            tbUart1Wipe.Text = arr[2];
                            tbUart1Exclude.Text = arr[3];
                            pbSettingsUart1Variables.Value = 100;
                            break;
                        case (byte)SdFiles.SD_FILE_UART_2:
                            string[] arr2 = resultStrg.Split("\n");

                            tbUart2VariableHeader.Text = arr2[0];
                            AddUart(true, arr2[0]);
                            tbUart2Data.Text = arr2[1];
                            tbUart2Wipe.Text = arr2[2];
                            tbUart2Exclude.Text = arr2[3];
                            pbSettingsUart2Variables.Value = 100;
                            break;
                        case (byte)SdFiles.SD_FILE_UART_3:
                            string[] arr4 = resultStrg.Split("\n");

                            tbUart3VariableHeader.Text = arr4[0];
                            AddUart(true, arr4[0]);
                            tbUart3Data.Text = arr4[1];
                            tbUart3Wipe.Text = arr4[2];
                            tbUart3Exclude.Text = arr4[3];
                            pbSettingsUart3Variables.Value = 100;
                            break;
                        case (byte)SdFiles.SD_FILE_RS_485:
                            tbModbusConfig.Text = resultStrg;
                            pbModbusConfig.Value = 100;
                            break;
                        case (byte)SdFiles.SD_FILE_STG:
                            break;
                        case (byte)SdFiles.SD_FILE_DAT:
                            break;
                        case (byte)SdFiles.SD_FILE_AVG:
                            break;
                        case (byte)SdFiles.SD_FILE_HIS:
                            break;
                        case (byte)SdFiles.SD_FILE_IOT:
                            // The IoT file is one comma-separated line with provider index, APN,
                            // token ID, user, password and server in that order; it needs at least
                            // six fields for all of them to be read.
                            string[] split_iot = resultStrg.Split(",");

                            int ii = 0;
                            // If the first field does not parse, TryParse leaves found_index at 0,
                            // so the first provider in the list is selected.
                            int.TryParse(split_iot[ii++], out int found_index);
                            cbTelemtryProvider.SelectedIndex = found_index;
                            tbTelemetryAPN.Text = split_iot[ii++];
                            tbTelemetryTokenID.Text = split_iot[ii++];
                            tbTelemetryUser.Text = split_iot[ii++];
                            tbTelemetryPasswort.Text = split_iot[ii++];
                            tbTelemetryServer.Text = split_iot[ii++];

                            pbarSettingsTelemetry.Value = 100;
                            break;
                        default:
                            break;
                    }
                    break;
            }
        }
    }
}
