/*
 * Links the app to a sampler device over USB serial or MQTT, with one binary frame format used
 * both ways. Outgoing commands are packed into big-endian payloads by the UsbSendCommand
 * overloads. SendFramedMessage wraps each payload as start byte 0xAA, a two-byte length, the
 * payload and an XOR checksum. It writes the frame to the serial port under _serialWriteLock, or
 * publishes it base64-encoded over MQTT. Incoming serial bytes collect in _inputBuffer under
 * _inputBufferLock. ParseIncomingFrames pulls out complete frames for HandleFramedPayload, which
 * posts most of them to the UI thread by command byte, and passes any bytes outside frames to
 * GatherTextLines as text. Connect, EnableConnect and a one-second timer keep the port, the event
 * handler and the UI state in step, and the remaining helpers decode big-endian numbers, packed
 * dates and Modbus live data.
 */
using Microsoft.Win32;
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using ToggleSwitch;

namespace SmartConfig_WPF
{
    public partial class MainWindow : Window
    {

        //utility function to convert bytes to printable ascii characters, control characters are dropped
        private string BytesToAsciiString(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data)
            {
                // Only printable ASCII from 32 to 126 is kept, so CR, LF, tab and every byte above
                // 127 vanish; for example {0x48, 0x0D, 0x69} becomes "Hi".
                if (b >= 32 && b <= 126)
                {
                    sb.Append((char)b);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Being async void, callers return before an MQTT publish finishes and never see its
        /// exceptions, which is why both branches catch what they can here.
        /// </summary>
        private async void SendFramedMessage(byte[] payload)
        {
            int payloadLength = payload.Length;
            // A frame is one start byte, two length bytes, the payload and one checksum byte,
            // hence four extra bytes; payload {0x05, 0x00} becomes AA 00 02 05 00 07.
            byte[] framedMessage = new byte[payloadLength + 4];

            framedMessage[0] = 0xAA;
            // The length is written high byte first, matching the (_inputBuffer[1] << 8) |
            // _inputBuffer[2] read in ParseIncomingFrames.
            framedMessage[1] = (byte)(payloadLength >> 8);
            framedMessage[2] = (byte)payloadLength;

            Array.Copy(payload, 0, framedMessage, 3, payloadLength);
            // The checksum covers the two length bytes and the payload but not the start byte, the
            // same range the receive loop XORs from index 1; for the example above 00^02^05^00 =
            // 07.
            framedMessage[3 + payloadLength] = CalculateChecksum(framedMessage, 1, payloadLength + 2);

            // Serial wins when both links are flagged as up; when neither is, the frame is dropped
            // without notice.
            if (Program.connected && (Program.SerialPortCommunicator.SerialPort?.IsOpen ?? false))
            {
                try
                {
                    // HandleFramedPayload sends ACK frames from the serial receive thread while
                    // the UI sends commands, so this lock keeps the bytes of two frames from
                    // interleaving on the wire.
                    lock (_serialWriteLock)
                    {
                        Program.SerialPortCommunicator.SerialPort.Write(framedMessage, 0, framedMessage.Length);
                    }
                }
                catch (InvalidOperationException)
                {
                    //port disposed or not open, ignore
                }
                catch (IOException)
                {
                    //port removed, ignore
                }
            }
            else if (connectedMqtt)
            {
                // MQTT carries exactly the same framed bytes, including start byte and checksum,
                // as base64 text.
                string encodedValue = Convert.ToBase64String(framedMessage);

                try
                {
                    // Because the publish is awaited here, its failures land in the catch below
                    // and are shown in a message box instead of being lost.
                    await PublishMqttValueAsync("cmd", "cmd", encodedValue, true);
                    AddRemoteDebug($"MQTT message sent:\n" +
                               $"Topic: {GetMqttTopic("cmd")}\n" +
                               $"Payload: {encodedValue}\n" +
                               $"Retained: true");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error sending MQTT message: " + ex.Message, "MQTT error",
                        MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        //usb command methods

        //usb cmd type --> sub cmd (usually 0 to start) --> params (dependend on usb cmd type)
        public void UsbSendCommand(UsbCommands command, byte subCommand)
        {
            // The shortest payload form: command byte and sub-command byte only, with no
            // parameters.
            byte[] payload = new byte[] { (byte)command, subCommand };
            SendFramedMessage(payload);
        }

        public void UsbSendCommand(UsbCommands command, byte subCommand, uint param1)
        {
            // Only the low 16 bits of param1 are sent, high byte first; 0x12345 is sent as 0x23
            // 0x45.
            byte[] payload = new byte[4];
            payload[0] = (byte)command;
            payload[1] = subCommand;
            payload[2] = (byte)(param1 >> 8);
            payload[3] = (byte)(param1);
            SendFramedMessage(payload);
        }

        public void UsbSendCommand32(UsbCommands command, byte subCommand, uint param1)
        {
            // All 32 bits of param1 go out, most significant byte first: 0x01020304 becomes 01 02
            // 03 04.
            byte[] payload = new byte[6];
            payload[0] = (byte)command;
            payload[1] = subCommand;
            payload[2] = (byte)(param1 >> 24);
            payload[3] = (byte)(param1 >> 16);
            payload[4] = (byte)(param1 >> 8);
            payload[5] = (byte)(param1);
            SendFramedMessage(payload);
        }

        public void UsbSendCommand(UsbCommands command, byte subCommand, uint param1, uint param2)
        {
            // Two 16-bit parameters, each high byte first, after the command and sub-command
            // bytes.
            byte[] payload = new byte[6];
            payload[0] = (byte)command;
            payload[1] = subCommand;
            payload[2] = (byte)(param1 >> 8);
            payload[3] = (byte)(param1);
            payload[4] = (byte)(param2 >> 8);
            payload[5] = (byte)(param2);
            SendFramedMessage(payload);
        }

        public void UsbSendCommand(UsbCommands command, byte subCommand, uint param1, uint param2, uint param3)
        {
            // Three 16-bit parameters in order, each truncated to its low 16 bits and written high
            // byte first.
            byte[] payload = new byte[8];
            payload[0] = (byte)command;
            payload[1] = subCommand;
            payload[2] = (byte)(param1 >> 8);
            payload[3] = (byte)param1;
            payload[4] = (byte)(param2 >> 8);
            payload[5] = (byte)(param2);
            payload[6] = (byte)(param3 >> 8);
            payload[7] = (byte)(param3);
            SendFramedMessage(payload);
        }

        public void UsbSendCommand(UsbCommands command, byte subCommand, uint param1, uint param2, byte param3, byte param4)
        {
            // Two 16-bit parameters followed by two single raw bytes, giving an 8-byte payload.
            byte[] payload = new byte[8];
            payload[0] = (byte)command;
            payload[1] = subCommand;
            payload[2] = (byte)(param1 >> 8);
            payload[3] = (byte)(param1);
            payload[4] = (byte)(param2 >> 8);
            payload[5] = (byte)(param2);
            payload[6] = param3;
            payload[7] = param4;
            SendFramedMessage(payload);
        }

        /// <summary>
        /// The first two parameters take 16 bits each and param3 takes all 32 bits, giving a
        /// 10-byte payload.
        /// </summary>
        public void UsbSendCommand(UsbCommands command, byte subCommand, uint param1, uint param2, uint param3, bool is32Bit)
        {
            byte[] payload = new byte[10];
            payload[0] = (byte)command;
            payload[1] = subCommand;
            payload[2] = (byte)(param1 >> 8);
            payload[3] = (byte)(param1);
            payload[4] = (byte)(param2 >> 8);
            payload[5] = (byte)(param2);
            payload[6] = (byte)(param3 >> 24);
            payload[7] = (byte)(param3 >> 16);
            payload[8] = (byte)(param3 >> 8);
            payload[9] = (byte)(param3);
            SendFramedMessage(payload);
        }

        public void UsbSendCommand(UsbCommands command, byte subCommand, string param1)
        {
            // The text is sent as UTF-8 with no length prefix or terminator; the receiver knows
            // where it ends only from the frame length.
            byte[] dataBytes = Encoding.UTF8.GetBytes(param1);

            byte[] payload = new byte[2 + dataBytes.Length];
            payload[0] = (byte)command;
            payload[1] = subCommand;
            Array.Copy(dataBytes, 0, payload, 2, dataBytes.Length);
            SendFramedMessage(payload);
        }

        public void UsbSendCommand(UsbCommands command, byte subCommand, byte[] param1)
        {
            // The bytes follow the two header bytes unchanged, so the payload is always two bytes
            // longer than param1.
            byte[] payload = new byte[2 + param1.Length];
            payload[0] = (byte)command;
            payload[1] = subCommand;
            Array.Copy(param1, 0, payload, 2, param1.Length);
            SendFramedMessage(payload);
        }

        /// <summary>
        /// Sends the bytes of param2 unchanged, so a file that is not text keeps its content.
        /// </summary>
        public void UsbSendCommand(UsbCommands command, byte subCommand, uint param1, byte[] param2)
        {
            byte[] payload = new byte[4 + param2.Length];
            payload[0] = (byte)command;
            payload[1] = subCommand;
            payload[2] = (byte)(param1 >> 8);
            payload[3] = (byte)(param1);
            Array.Copy(param2, 0, payload, 4, param2.Length);
            SendFramedMessage(payload);
        }

        public void UsbSendCommand(UsbCommands command, byte subCommand, uint param1, string param2)
        {
            // Same layout as the byte-array overload above, with a 16-bit parameter ahead of the
            // UTF-8 text, so data starts at payload index 4.
            byte[] dataBytes = Encoding.UTF8.GetBytes(param2);

            byte[] payload = new byte[4 + dataBytes.Length];
            payload[0] = (byte)command;
            payload[1] = subCommand;
            payload[2] = (byte)(param1 >> 8);
            payload[3] = (byte)(param1);
            Array.Copy(dataBytes, 0, payload, 4, dataBytes.Length);
            SendFramedMessage(payload);
        }

        //eeprom utilities

        private void WriteEEprom(ushort _addressValue, string _valueString)
        {
            // ushort.Parse throws on non-numeric text or values above 65535, and nothing here
            // catches it, so the caller gets the exception.
            ushort value = ushort.Parse(_valueString);
            WriteEEprom(_addressValue, value);
        }

        private void WriteEEprom(ushort _addressValue, ushort _value)
        {
            // Address and value each travel as 16-bit big-endian parameters after the WRITE
            // sub-command.
            UsbSendCommand(UsbCommands.USB_CMD_EEPROM, (byte)EepromSubCommand.EEPROM_CMD_WRITE, _addressValue, _value);
        }

        private void MasterWriteEEprom(ushort _addressValue, ushort _value)
        {
            // Same layout as WriteEEprom, differing only in the MASTER_WRITE sub-command byte.
            UsbSendCommand(UsbCommands.USB_CMD_EEPROM, (byte)EepromSubCommand.EEPROM_CMD_MASTER_WRITE, _addressValue, _value);
        }

        private void ReadEEprom(ushort _addressValue)
        {
            // Only the address is sent; any EEPROM frame coming back is routed by
            // HandleFramedPayload to HandleEEpromMessage.
            UsbSendCommand(UsbCommands.USB_CMD_EEPROM, (byte)EepromSubCommand.EEPROM_CMD_READ, _addressValue);
        }

        //receive data utilitaties
        private byte CalculateChecksum(byte[] data, int start, int length)
        {
            // XOR over the given range; for bytes 00 02 05 00 the result is 07, and a zero length
            // returns 0.
            byte checksum = 0;
            for (int i = start; i < start + length; i++)
            {
                checksum ^= data[i];
            }
            return checksum;
        }

        public uint ParseStringNumber(string input)
        {
            uint value = 0;
            // A failed parse leaves 0, so "", "abc", "-1" and "0" all give the same result.
            uint.TryParse(input, out value);
            return value;
        }

        public static string ExtractStringFromPayload(byte[] payload, int startIndex = 2)
        {
            // The default start of 2 skips the command and sub-command bytes of a payload.
            if (payload == null || payload.Length <= startIndex)
                return string.Empty; // Safeguard against invalid input

            int length = payload.Length - startIndex;
            // ASCII decoding turns bytes above 127 into '?'; only trailing NULs are trimmed, and
            // NULs inside the text remain.
            string result = Encoding.ASCII.GetString(payload, startIndex, length);

            return result.TrimEnd('\0');
        }

        private ushort ExtractUShort(byte[] data, int highByteIndex)
        {
            // Needs both highByteIndex and the byte after it; bytes {0x01, 0x2C} give 300.
            if (data.Length <= highByteIndex + 1)
                throw new ArgumentException("Not enough bytes to extract ushort");

            return (ushort)((data[highByteIndex] << 8) | data[highByteIndex + 1]);
        }

        private bool[] ExtractBoolArrayFromUInt16(byte[] data, int startIndex)
        {
            // The same two bytes as ExtractUInt16 are read, high byte first, before being split
            // into bits.
            if (data.Length <= startIndex + 1)
                throw new ArgumentException("Not enough bytes to extract uint16");

            // Combine two bytes into a single 16-bit unsigned integer (big-endian)
            ushort combinedValue = (ushort)((data[startIndex] << 8) | data[startIndex + 1]);

            // Convert each of the 16 bits into a boolean (0 or 1)
            bool[] result = new bool[16];
            for (int i = 0; i < 16; i++)
            {
                // result[i] is bit i counted from the least significant bit, so 0x0001 sets only
                // result[0] and 0x8000 sets only result[15]; result[0] therefore comes from the
                // second byte.
                result[i] = (combinedValue & (1 << i)) != 0;
            }

            return result;
        }

        private ushort ExtractUInt16(byte[] data, int startIndex)
        {
            if (data.Length <= startIndex + 1)
                throw new ArgumentException("Not enough bytes to extract uint16");

            // Same big-endian read as ExtractUShort with the same length check.
            return (ushort)(data[startIndex] << 8 | data[startIndex + 1]);
        }

        private byte ExtractByteFromUInt32(uint value, int byteIndex)
        {
            if (byteIndex < 0 || byteIndex > 3)
                throw new ArgumentOutOfRangeException("byteIndex must be between 0 and 3");

            // Index 0 is the most significant byte: for 0x12345678, index 0 gives 0x12 and index 3
            // gives 0x78.
            return (byte)((value >> (8 * (3 - byteIndex))) & 0xFF);
        }

        private uint ExtractUInt32(byte[] data, int startIndex)
        {
            if (data.Length <= startIndex + 3)
                throw new ArgumentException("Not enough bytes to extract uint32");

            // Big-endian like the 16-bit helpers; a first byte of 0x80 or more makes the int shift
            // negative, but the cast back to uint keeps the bits, so 80 00 00 01 gives 0x80000001.
            return (uint)(data[startIndex] << 24 |
                         data[startIndex + 1] << 16 |
                         data[startIndex + 2] << 8 |
                         data[startIndex + 3]);
        }

        private float ExtractFloat(byte[] data, int startIndex)
        {
            if (data.Length <= startIndex + 3)
                throw new ArgumentException("Not enough bytes to extract float");

            // Unlike the integer helpers, BitConverter reads in the machine's byte order, which is
            // little-endian on usual Windows hardware, so these four bytes are taken low byte
            // first.
            return BitConverter.ToSingle(data, startIndex);
        }

        private ushort EncodeDateToUInt16(string yearStr, string monthStr, string dayStr)
        {
            // Any non-numeric part rejects the whole date before the range checks run.
            if (!int.TryParse(yearStr, out int year) ||
                !int.TryParse(monthStr, out int month) ||
                !int.TryParse(dayStr, out int day))
            {
                throw new ArgumentException("Year, month, or day input is not a valid number.");
            }

            // Validate year, month, and day
            if (year < 2000 || year > 2099) // Limit year to 2000-2099
                throw new ArgumentOutOfRangeException("Year must be between 2000 and 2099.");

            // The packed value keeps 7 bits of year offset, 4 bits of month and 5 bits of day;
            // 2024-03-15 packs to (24<<9)|(3<<5)|15 = 12399 = 0x306F.
            int yearOffset = year - 2000; // Store year as an offset (2000 as base)
            // Only ranges are checked, not the calendar, so 2024-02-31 encodes fine and decodes as
            // "Invalid date" in ExtractDateFromPayload.
            if (month < 1 || month > 12 || day < 1 || day > 31)
                throw new ArgumentOutOfRangeException("Invalid month or day.");

            // Combine the year, month, and day into a 16-bit value
            return (ushort)((yearOffset << 9) | (month << 5) | day);
        }

        public static string ExtractDateFromPayload(byte[] payload, int startIndex = 2)
        {
            if (payload == null || payload.Length < startIndex + 2)
                return string.Empty;

            // Reverses EncodeDateToUInt16: 0x306F splits into offset 24, month 3 and day 15,
            // giving 2024/03/15.
            ushort storedValue = (ushort)((payload[startIndex] << 8) | payload[startIndex + 1]);
            int year = ((storedValue >> 9) & 0x7F) + 2000;
            int month = (storedValue >> 5) & 0x0F;
            int day = storedValue & 0x1F;

            // A month of 0 or 13 to 15, a day of 0, or a day past the month's end makes the
            // DateTime constructor throw, which is reported as "Invalid date".
            try
            {
                var date = new DateTime(year, month, day);
                // In a .NET custom format '/' is the current culture's date separator, so the
                // output can show dots or dashes instead of slashes.
                return date.ToString("yyyy/MM/dd");
            }
            catch
            {
                return "Invalid date";
            }
        }

        //window initialization
        private void InitialMenuBar()
        {
            // Clears device info and footer labels before any device is connected.
            UpdateFirmware("");
            UpdateSerialNumber("");
            lblfooterComPort.Content = "";
            lblFooterSerialMessage.Text = "";
            // The watcher gets the current SynchronizationContext; ConnectedTeensiesChanged then
            // rebuilds the port list whenever boards appear or disappear.
            Program.watcher = new lunOptics.libTeensySharp.TeensyWatcher(SynchronizationContext.Current);
            Program.watcher.ConnectedTeensies.CollectionChanged += ConnectedTeensiesChanged;

            tbPlaceHolderCustom.Text = "Custom Parameter: A,B,C,D,E,G,H,J,K,L,M,N\nTemporary Storage:\n                 U --> 1    |   V --> 2\n                 W --> 3    |   X --> 4\n                 Y --> 5    |   Z --> 6\nResult of calculation: R or r";
        }

        private void cbComport_MouseEnter(object sender, MouseEventArgs e)
        {
            // Refreshing on mouse-over keeps the list current before the user opens it.
            UpdateComPorts();
        }

        private void ConnectedTeensiesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateComPorts();
        }
        private void UpdateComPorts()
        {
            cbSubMenuComport.Items.Clear();
            foreach (lunOptics.libTeensySharp.ITeensy item in Program.watcher.ConnectedTeensies)
            {
                // Each entry starts with the board's serial number, and every port of that board
                // is appended to the same entry; serial 12345 on COM5 as a Teensy 4.1 gives "12345
                // V2 (COM5)".
                string v = item.Serialnumber.ToString();
                foreach (string p in item.Ports)
                {
                    if (item.BoardType == lunOptics.libTeensySharp.PJRC_Board.PJRC_Teensy_4_1)
                    {
                        v = v + " V2 (" + p + ")";
                    }
                    else
                    {
                        v = v + " V1 (" + p + ")";
                    }
                }

                cbSubMenuComport.Items.Add(v);
            }

            if (cbSubMenuComport.Items.Count > 0)
            {
                // btnConnect_Click passes the combo box text, this whole display string, to
                // Connect.
                cbSubMenuComport.SelectedIndex = 0;
            }
            else
            {
                cbSubMenuComport.Text = "";
            }
        }

        private void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            Connect(cbSubMenuComport.Text);
        }

        /// <summary>
        /// With Conditional("DEBUG"), calls to this method, including evaluation of their
        /// arguments, are removed from non-DEBUG builds.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private void DebugLog(string message, bool _debugMode)
        {
            if (_debugMode)
            {
                Console.WriteLine(message); //write debug messages to terminal, can turn on and off from debug toggle switch
            }
        }

        //usb connection methods 
        private void Connect(string _comPort)
        {
            // Settings are reset before every attempt, so a failed attempt also leaves them
            // cleared.
            ResetSmartConfig();
            // On failure, the handler is detached and the port closed, and any exception on the
            // way is ignored so the UI can still fall back to the disconnected state.
            if (!Program.Connect(_comPort, false))
            {
                btnsubMenuConnect.Content = "Connect";
                try
                {
                    if (Program.SerialPortCommunicator.SerialPort != null)
                    {
                        //prevent restarting when usb is pulled out
                        Program.SerialPortCommunicator.SerialPort.DataReceived -= DataReceivedHandler;
                        if (Program.SerialPortCommunicator.SerialPort.IsOpen)
                            Program.SerialPortCommunicator.SerialPort.Close();
                    }
                }
                catch (Exception)
                {
                }
                // The port list is rebuilt and EnableConnect(0) shows the disconnected layout.
                UpdateComPorts();
                EnableConnect(0);
                return;
            }
            try
            {
                Program.SerialPortCommunicator.SerialPort.NewLine = "\n";
                EnableConnect(1);
                // Anything already waiting in the port is thrown away before the handler attaches,
                // so parsing starts fresh rather than mid-frame.
                Program.SerialPortCommunicator.SerialPort.ReadExisting();
                lblfooterComPort.Content = Program.SerialPortCommunicator.SerialPort.PortName;
                // Removing before adding keeps exactly one DataReceivedHandler subscription, even
                // when Connect runs again on the same port object.
                Program.SerialPortCommunicator.SerialPort.DataReceived -= DataReceivedHandler;
                Program.SerialPortCommunicator.SerialPort.DataReceived += DataReceivedHandler;
                tbModuleResponse.Clear();
                // The settings request goes out only after the handler is attached, so the
                // device's replies are not missed.
                LoadAllSettings();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }



        /// <summary>
        /// _state 0 means disconnected, 1 USB connected and 2 remote connected; any other value
        /// only runs ShowStart and the debug log.
        /// </summary>
        private void EnableConnect(byte _state)
        {
            ShowStart(true);
            DebugLog(_state.ToString(), _debug);
            switch (_state)
            {
                //disconnect
                case 0:

                    // Disconnecting re-enables both connection tabs and turns the custom cellular
                    // mode toggle off.
                    tsCellularCustomMode.IsChecked = false;
                    lblfooterComPort.Content = "";
                    lblFooterStatus.Content = "Disconnected";
                    btnStop.Visibility = Visibility.Collapsed;
                    ShowUSBConnect(true);
                    ShowRemoteConnect(true);
                    tiRemoteConnect.IsEnabled = true;
                    tiUsbConnect.IsEnabled = true;
                    break;
                //usb connect    
                case 1:
                    ShowUSBConnect(false);
                    lblFooterStatus.Content = "Connected";
                    // While USB is connected the remote tab is disabled, so only one link can be
                    // opened from the UI.
                    tiRemoteConnect.IsEnabled = false;
                    tiUsbConnect.IsEnabled = true;
                    break;
                    //remote connect
                case 2:
                    // Remote mode locks the USB tab and shows the Stop button and the green
                    // "online" label.
                    tiRemoteConnect.IsEnabled = true;
                    tiUsbConnect.IsEnabled = false;
                    btnStop.Visibility = Visibility.Visible;
                    ShowRemoteConnect(false);
                    lblUIonline.Content = "online";
                    lblUIonline.Foreground = (Brush)Brushes.SpringGreen;
                    break;
            }
        }

        private void ShowUSBConnect(bool show)
        {
            // Hidden rather than Collapsed keeps the button's space in the layout, so swapping
            // Connect and Disconnect does not shift other controls.
            if (show)
            {
                btnsubMenuConnect.Visibility = Visibility.Visible;
                btnsubMenuDisconnect.Visibility = Visibility.Hidden;
            }
            else
            {
                btnsubMenuDisconnect.Visibility = Visibility.Visible;
                btnsubMenuConnect.Visibility = Visibility.Hidden;
            }
        }
        private void ShowRemoteConnect(bool show)
        {
            if (show)
            {
                btnsubMenuRemoteConnect.Visibility = Visibility.Visible;
                btnsubMenuRemoteDisconnect.Visibility = Visibility.Hidden;
            }
            else
            {
                btnsubMenuRemoteConnect.Visibility = Visibility.Hidden;
                btnsubMenuRemoteDisconnect.Visibility = Visibility.Visible;
            }
        }

        // Buffers for incomplete frames
        public void DataReceivedHandler(object sender, SerialDataReceivedEventArgs e)
        {
            // SerialPort raises DataReceived on a worker thread, so this method and the frame
            // parsing it starts run off the UI thread.
            try
            {
                int bytesToRead = Program.SerialPortCommunicator.SerialPort.BytesToRead;
                if (bytesToRead <= 0)
                    return;

                byte[] buffer = new byte[bytesToRead];
                // Read can return fewer bytes than asked for, so only bytesRead bytes are
                // appended.
                int bytesRead = Program.SerialPortCommunicator.SerialPort.Read(buffer, 0, bytesToRead);

                // Parsing runs inside the same lock as the append, so HandleFramedPayload and
                // everything it calls synchronously hold the lock too.
                lock (_inputBufferLock)
                {
                    for (int i = 0; i < bytesRead; i++)
                    {
                        _inputBuffer.Add(buffer[i]);
                    }

                    ParseIncomingFrames();
                }
            }
            catch (Exception)
            {
                // After any exception the partial buffer is dropped; the parser then resyncs on
                // the next 0xAA it sees.
                lock (_inputBufferLock)
                {
                    _inputBuffer.Clear();
                }
            }
        }

        private void ParseIncomingFrames()
        {
            while (true)
            {
                // At least the start byte and both length bytes are needed before the length can
                // be read.
                if (_inputBuffer.Count < 3)
                    return;

                // find the start byte
                int startIndex = _inputBuffer.IndexOf((byte)0xAA);
                // No start byte at all means the whole buffer is text, which goes to
                // GatherTextLines before being cleared.
                if (startIndex == -1)
                {
                    GatherTextLines(_inputBuffer.Count);
                    _inputBuffer.Clear();
                    return;
                }

                // discard everything before the start byte
                if (startIndex > 0)
                {
                    // Bytes ahead of the start byte are handed over as text first, since
                    // GatherTextLines reads them from the buffer before they are removed.
                    GatherTextLines(startIndex);
                    _inputBuffer.RemoveRange(0, startIndex);
                    if (_inputBuffer.Count < 3)
                        return;
                }

                // parse and validate the payload length so we can make sure we wait for a full frame
                int length = (_inputBuffer[1] << 8) | _inputBuffer[2];
                // Only lengths from 1 to 65531 are accepted; otherwise just this 0xAA is dropped
                // and the search restarts, so a stray 0xAA inside text cannot stall the parser.
                if (length <= 0 || length > 65531)
                {
                    _inputBuffer.RemoveAt(0);
                    continue;
                }

                // Start byte, two length bytes, payload and checksum; a 2-byte payload needs 6
                // buffered bytes, and fewer means waiting for the next read.
                int totalRequired = 3 + length + 1;
                if (_inputBuffer.Count < totalRequired)
                    return;

                int checksumIndex = 3 + length;
                byte expectedChecksum = _inputBuffer[checksumIndex];
                byte calculatedChecksum = 0;
                // XOR runs from the first length byte through the last payload byte, the same
                // range CalculateChecksum covers when sending.
                for (int i = 1; i < 3 + length; i++)
                {
                    calculatedChecksum ^= _inputBuffer[i];
                }

                if (expectedChecksum != calculatedChecksum)
                {
                    // Only the start byte is dropped on a mismatch, so a real frame starting
                    // inside these bytes can still be found; bytes before the next 0xAA then pass
                    // to GatherTextLines on the next pass.
                    _inputBuffer.RemoveAt(0);
                    continue;
                }

                byte[] payload = new byte[length];
                _inputBuffer.CopyTo(3, payload, 0, length);
                // The whole frame is removed only after its payload is copied out, and the loop
                // then looks for another frame in the same buffer.
                _inputBuffer.RemoveRange(0, totalRequired);

                // The handler gets its own payload array, so actions it posts to the UI thread
                // keep the bytes while the buffer moves on.
                HandleFramedPayload(payload);
            }
        }

        /// <summary>
        /// The bytes before a start byte are the sampler's text lines. They are gathered until a
        /// line ends, and the finished lines go to HandleData as one chunk in dataIN, as each read
        /// of the port did before frames were used. A line cut by the end of a read waits for its
        /// rest.
        /// </summary>
        private void GatherTextLines(int _count)
        {
            // Reads the first _count bytes of _inputBuffer, so callers must call this before
            // removing those bytes, as both call sites do.
            _textLines.Append(Encoding.ASCII.GetString(_inputBuffer.GetRange(0, _count).ToArray()));
            string text = _textLines.ToString();
            // Every complete line goes out as one chunk and the rest waits; "a\nb\nc" sends
            // "a\nb\n" and keeps "c".
            int end = text.LastIndexOf('\n');
            if (end < 0)
                return;

            _textLines.Remove(0, end + 1);
            // dataIN is a shared field that HandleData reads, so it has to be set before the call.
            dataIN = text.Substring(0, end + 1);
            HandleData();
        }

        private void HandleFramedPayload(byte[] data)
        {
            // A one-byte payload makes this index throw; DataReceivedHandler catches it and clears
            // the input buffer.
            byte cmd = data[0];
            byte _subCmd = data[1];

            // Most commands are posted with BeginInvoke, so the serial thread returns to parsing
            // at once and their handlers run later on the UI thread.
            switch (cmd)
            {
                case (byte)UsbCommands.USB_CMD_SAMPLER:
                    Dispatcher.BeginInvoke(async () => await HandleSamplerMessage(data));
                    break;
                case (byte)UsbCommands.USB_CMD_EEPROM:
                    Dispatcher.BeginInvoke(async () => await HandleEEpromMessage(data));
                    break;
                case (byte)UsbCommands.USB_CMD_CLOCK:
                    Dispatcher.BeginInvoke(async () => await HandleClockMessage(data));
                    break;
                case (byte)UsbCommands.USB_CMD_SD:
                    SdSubCommand subCommand = (SdSubCommand)_subCmd;
                    uint fileBits;
                    SdFiles file;

                    // The SD file id is the low byte of the 16-bit field at payload bytes 2 and 3.
                    fileBits = ExtractUInt16(data, 2);
                    file = (SdFiles)(byte)fileBits;

                    switch (subCommand)
                    {
                        case SdSubCommand.SD_CMD_UPLOAD:
                            break;

                        case SdSubCommand.SD_CMD_DOWNLOAD:
                            if (file != SdFiles.SD_FILE_IOT) //don't show iot.txt file for security reasons, the private keys will be exposed
                            {
                                // Each written download chunk is answered with an ACK frame
                                // (sub-command 0x10); chunks of the IOT file are neither written
                                // nor acknowledged.
                                WriteToFile(data);
                                byte[] payload = new byte[2] { (byte)UsbCommands.USB_CMD_ACK, (byte)0x10 };
                                SendFramedMessage(payload);
                            }
                            break;

                        case SdSubCommand.SD_CMD_DOWNLOAD_END:
                            // No file is open when the save dialog was cancelled during the download.
                            if (globalFile != null)
                                globalFile.Flush();
                            // The file is closed and cleared here so the next download starts with
                            // no file open.
                            globalFile?.Close();
                            globalFile = null;
                            Dispatcher.BeginInvoke(async () => await ShowDownloadedFilePreview(data));
                            break;

                        case SdSubCommand.SD_CMD_SIZE:
                            // Invoke blocks the serial thread, with the input lock still held,
                            // until GetFileSize has run on the UI thread, so the ACK below follows
                            // it.
                            Dispatcher.Invoke(() => GetFileSize(data));
                            byte[] payload3 = new byte[2] { (byte)UsbCommands.USB_CMD_ACK, (byte)0x10 };
                            SendFramedMessage(payload3);
                            break;

                        case SdSubCommand.SD_CMD_WRITE:
                            // The list box is read on the UI thread, like the other cases' controls;
                            // the entry is the file the last write named.
                            Dispatcher.BeginInvoke(() =>
                            {
                                fileName = lbDataStorage.Items[_writtenSdFile].ToString();
                                fileName = fileName.Replace(' ', '_');
                                // Keeps the entry text from character 37 on; a shorter entry makes
                                // Substring throw inside this posted action.
                                fileName = fileName.Substring(37);
                                if (ExtractUInt16(data, 2) == 0) //0 means no writes
                                {
                                    AddToSdInfo("Unable to write to: " + fileName, true);
                                }
                                else
                                {
                                    AddToSdInfo("Uploaded file content to file: " + fileName, true);
                                }
                            });
                            break;

                        case SdSubCommand.SD_CMD_LIST:
                            // The file list text starts after the command and sub-command bytes,
                            // with trailing NULs trimmed.
                            string sdList = ExtractStringFromPayload(data);
                            AddToSdInfo(sdList, true);
                            break;
                        case SdSubCommand.SD_CMD_ERROR:
                            AddToSdInfo("SD unhandled error", true);
                            break;
                        case SdSubCommand.SD_CMD_FILE_ERROR:
                            AddToSdInfo("Couldn't open Sd file", true);
                            break;
                        case SdSubCommand.SD_CMD_FORMAT:
                            Dispatcher.BeginInvoke(async () => await HandleFormat(data));
                            break;
                        case SdSubCommand.SD_CMD_LOAD:
                            Dispatcher.BeginInvoke(() => HandleSdLoad(data));
                            break;
                        default:
                            break;
                    }
                    break;
                case (byte)UsbCommands.USB_CMD_OUTPUT:
                    Dispatcher.BeginInvoke(async () => await HandleFeedbackMessage(data));
                    break;
                case (byte)UsbCommands.USB_CMD_CELLULAR:
                    Dispatcher.BeginInvoke(async () => await HandleCellularMessage(data));
                    break;
                case (byte)UsbCommands.USB_CMD_MODULE:
                    Dispatcher.BeginInvoke(async () => await HandleModuleMessage(data));
                    break;
                case (byte)UsbCommands.USB_CMD_RS_485:
                    Dispatcher.BeginInvoke(async () => await HandleRS485Message(data));
                    break;
                case (byte)UsbCommands.USB_CMD_ANALOG:
                    Dispatcher.BeginInvoke(async () => await HandleAnalogMessage(data));
                    break;
                case (byte)UsbCommands.USB_CMD_PULSE:
                    Dispatcher.BeginInvoke(async () => await HandleInputCounterMessage(data));
                    break;
                case (byte)UsbCommands.USB_CMD_UART_1:
                case (byte)UsbCommands.USB_CMD_UART_2:
                case (byte)UsbCommands.USB_CMD_UART_3:
                    Dispatcher.BeginInvoke(async () => await HandleUartMessage(data));
                    break;
                case (byte)UsbCommands.USB_CMD_SDI_12:
                    Dispatcher.BeginInvoke(async () => await HandleSdi12Message(data));
                    break;
                case (byte)UsbCommands.USB_CMD_RS_232:
                    Dispatcher.BeginInvoke(async () => await HandleRS232Message(data));
                    break;
                case (byte)UsbCommands.USB_CMD_I2C:
                    Dispatcher.BeginInvoke(async () => await HandleI2cMessage(data));
                    break;
                case (byte)UsbCommands.USB_CMD_LOGGING:
                    Dispatcher.BeginInvoke(async () => await HandleLoggingMessage(data));
                    break;
                case (byte)UsbCommands.USB_CMD_FORMULA:
                    Dispatcher.BeginInvoke(async () => await HandleFormula(data));
                    break;
                case (byte)UsbCommands.USB_CMD_ANALYTICS:
                    Dispatcher.BeginInvoke(async () => await HandleAnalytics(data));
                    break;
                default:
                    // Unknown commands are shown as printable text of the whole payload, command
                    // byte included.
                    dataIN = BytesToAsciiString(data);
                    AddToSerial(dataIN);  //add this for serial message box
                    break;
            }
        }

        private void UpdateProgressBar()
        {
            uint percentage = 0;
            try
            {
                // Both sizes are scaled down by 1000 before the ratio; 2000 received of 8000 gives
                // 100*2/8 = 25, and any failure in the computation is shown as 100 %.
                percentage = (uint)((100 * (receivedFileSize / 1000)) / (fileSize / 1000));
            }
            catch
            {
                percentage = 100;
            }
            // The labels are updated through the dispatcher, so this method can be called from any
            // thread.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                lblDownloadProgress.Content = percentage.ToString() + " %";
                pbDownloadProgress.Value = (int)percentage;
            }));
        }

        //utilities for modifying number of channels based on device
        private void UpdateSerialNumber(string _value)
        {
            // The same value is mirrored to the footer, device info and sub-menu labels, posted so
            // non-UI threads can call it.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                lblFooterSerialNumber.Content = _value;
                lblDeviceInfoSerialNumber.Content = _value;
                lblSubMenuSerialNumber.Content = _value;
            }));
        }
        private void UpdateFirmware(string _value)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                lblFooterFirmware.Content = _value;
                lblDeviceInfoFirmware.Content = _value;
                lblSubMenuFirmware.Content = _value;
            }));
        }
        private void AddToSerial(string _message)
        {
            // The footer always shows the latest message, and the monitor scrolls only when
            // auto-scroll is on.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                tbSerialMonitor.AppendText(_message + "\r\n");
                if (tsAutoScrollSerial.IsChecked == true)
                    tbSerialMonitor.ScrollToEnd();
                lblFooterSerialMessage.Text = _message;
            }));
        }
        private void AddToCellularSerial(string _message)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // Messages containing "idle" still reach the cellular monitor but do not replace
                // the feedback box text.
                if (!_message.Contains("idle"))
                    tbSettingsTelemetryFeedback.Text = _message.Trim();
                tbSerialMonitorCellular.AppendText(_message + "\r\n");
                if (tsAutoScrollCellular.IsChecked == true)
                    tbSerialMonitorCellular.ScrollToEnd();
            }));
        }
        //settings utilities
        private void LoadAllSettings()
        {
            // Nothing is sent while the port is closed; otherwise the monitor is reset to a banner
            // and one READ_SETTINGS ACK frame requests all settings.
            if (Program.SerialPortCommunicator.SerialPort.IsOpen)
            {
                const string smartLine = "\n*****************************************************************************************\n";
                var data = smartLine + "                                 Fetching data from Sampler" + smartLine + "\n";
                Dispatcher.Invoke(() =>
                {
                    tbSerialMonitor.Text = data + "\r\n";
                    tbSerialMonitorCellular.Clear();
                });

                //load everything at once like on teensy
                UsbSendCommand(UsbCommands.USB_CMD_ACK, (byte)UsbAck.USB_ACK_READ_SETTINGS);
            }
        }

        private void AddSerialTimer()
        {
            // A DispatcherTimer ticks on the UI thread once a second, and each call to
            // AddSerialTimer starts another timer.
            DispatcherTimer dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += serialTimer_tick;
            dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
            dispatcherTimer.Start();
        }

        private void serialTimer_tick(object sender, EventArgs e)
        {
            // Progress updates only during a transfer (serialState 1) once both sizes are known
            // and nonzero.
            if (serialState == 1 && fileSize != 0 && receivedFileSize != 0)
            {
                UpdateProgressBar();
            }
            // A connected flag with a closed port means the port went away; both branches call
            // Connect with an empty name, and only the second also reports the lost connection.
            if (Program.connected && !Program.SerialPortCommunicator.SerialPort.IsOpen)
            {
                if (Program.callDisconnect)
                {
                    Connect("");
                }
                else
                {
                    Connect("");
                    MessageBox.Show("Lost serial connection", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        //resize the modbus data boxes based on the max size of the window
        private void svModbusLiveData_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Stops here when the grid has not been created yet.
            if (ugModbusLiveData == null)
                return;
            double usableWidth = Math.Max(0, e.NewSize.Width - 20);
            // Columns are the usable width divided by the minimum box width, at least 1; if that
            // minimum were 150, a 620-wide viewer would get (620 - 20) / 150 = 4 columns.
            int columns = Math.Max(1, (int)(usableWidth / ModbusDataBoxMinimumWidth));
            ugModbusLiveData.Columns = columns;
        }

        //take data we recieved and parse.
        private void ProcessModbusLiveData(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
                return;

            // Besides whitespace, NULs, byte-order marks and zero-width spaces are stripped, so
            // they do not spoil numeric parsing or header text.
            string[] fields = data.Split(',')
                .Select(field => field.Trim().Trim('\0', '\uFEFF', '\u200B'))
                .ToArray();
            if (fields.Length == 0)
                return;

            int numericCount = 0;
            foreach (string field in fields)
            {
                if (double.TryParse(field, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                    numericCount++;
            }

            // A line counts as headers when fewer than half its fields, rounded up, are numbers;
            // with 4 fields, 1 number means headers and 2 mean values, and with 5 fields 3 numbers
            // are needed.
            bool looksLikeHeader = numericCount < Math.Max(1, (fields.Length + 1) / 2);
            if (looksLikeHeader)
                UpdateModbusHeaders(fields);
            else
                UpdateModbusValues(fields);
        }

        private void UpdateModbusHeaders(string[] headers)
        {
            // The indexing below relies on EnsureModbusDataBoxes providing at least one box for
            // every header.
            modbusDataHeaders = headers;
            EnsureModbusDataBoxes(headers.Length);

            for (int i = 0; i < headers.Length; i++)
            {
                modbusDataBoxes[i].Header = headers[i];
            }
        }
    }
}
