using Microsoft.Win32;
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SmartConfig_WPF
{
    public partial class MainWindow : Window
    {
        //receive side utilities, called from the Handle* methods of the replies

        /// <summary>
        /// Reads a 4-byte float sent most significant byte first, the order the integer helpers
        /// read. ExtractFloat reads the machine's byte order instead.
        /// </summary>
        private float ConvertToFloatBE(byte[] data, int startIndex)
        {
            return BinaryPrimitives.ReadSingleBigEndian(data.AsSpan(startIndex, 4));
        }

        //RS-232 and UART test tables

        /// <summary>
        /// A header line names the variables and a data line fills their values. Fields map to
        /// the labels by position, as in AddToDataArray.
        /// </summary>
        private void AddRS232(bool _header, string _message)
        {
            FillTableLabels(_header ? _rs232Variable : _rs232Values, _message);
        }

        private void AddUart(bool _header, string _message)
        {
            FillTableLabels(_header ? _uartVariable : _uartValues, _message);
        }

        private void FillTableLabels(List<Label> _labels, string _message)
        {
            string[] values = _message.Split(',');
            for (int i = 0; i < _labels.Count; i++)
            {
                // A label without a matching field is blanked, and fields beyond the last label
                // are not shown.
                _labels[i].Content = i < values.Length ? values[i].Trim() : "";
            }
        }

        private void ClearTableLabels(List<Label> _labels)
        {
            foreach (Label label in _labels)
            {
                label.Content = "";
            }
        }

        private void ClearRS232Table()
        {
            ClearTableLabels(_rs232Variable);
            ClearTableLabels(_rs232Values);
        }

        private void ClearRS232Value()
        {
            ClearTableLabels(_rs232Values);
        }

        private void ClearUartTable()
        {
            ClearTableLabels(_uartVariable);
            ClearTableLabels(_uartValues);
        }

        private void ClearUartValue()
        {
            ClearTableLabels(_uartValues);
        }

        //monitors and response boxes of the pages
        private void AppendToRS232Monitor(string _message)
        {
            tbSettingsSensorRS232Monitor.AppendText(_message + "\n");
            tbSettingsSensorRS232Monitor.ScrollToEnd();
        }

        private void AppendToUartMonitor(string _message)
        {
            tbSettingsSensorUARTMonitor.AppendText(_message + "\n");
            tbSettingsSensorUARTMonitor.ScrollToEnd();
        }

        private void AddToSDI12Response(string _message)
        {
            tbSettingsSensorSDI12Response.AppendText(_message + "\r\n");
            tbSettingsSensorSDI12Response.ScrollToEnd();
        }

        private void AddModuleResponse(string _message)
        {
            tbModuleResponse.AppendText(_message + "\r\n");
            tbModuleResponse.ScrollToEnd();
        }

        /// <summary>
        /// Replies to the cellular commands go where AddToCellularSerial shows the cellular
        /// messages: the cellular monitor and the telemetry feedback box.
        /// </summary>
        private void AddCellularResponse(string _message)
        {
            AddToCellularSerial(_message);
        }

        /// <summary>
        /// Shows the result of a device function that takes minutes, such as the network search,
        /// once it arrives.
        /// </summary>
        private void AnalyticsFunctionResult(string _result)
        {
            MessageBox.Show(_result, "Result", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// _state: 0 switched off, 1 module ready, 2 connected to the network, 3 connected to the
        /// server. Each state fills its own bar on the telemetry page and the bars before it.
        /// </summary>
        private void SwitchCellularState(byte _state)
        {
            pbarSettingsTelemetryConnectedSampler.Value = _state >= 1 ? 100 : 0;
            pbarSettingsTelemetryConnectedNetwork.Value = _state >= 2 ? 100 : 0;
            pbarSettingsTelemetryConnectedServer.Value = _state >= 3 ? 100 : 0;
        }

        /// <summary>
        /// A changed analog, pulse or UART switch no longer matches the stored analog
        /// configuration, so its bar is cleared until the EEPROM reply fills it again.
        /// </summary>
        private void AnalogConfigChanged()
        {
            pbSettingsSensorAnalog1.Value = 0;
        }

        //sd and settings files

        /// <summary>
        /// Saves the settings export that the device sends after EEPROM_CMD_EXPORT. The payload
        /// after the two header bytes is written unchanged to the file the user picked in
        /// showSaveDialog before the request went out.
        /// </summary>
        private void WriteExportFile(byte[] data)
        {
            File.WriteAllBytes(path, data.Skip(2).ToArray());
        }
    }
}
