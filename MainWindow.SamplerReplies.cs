/*
 * Decodes reply frames from the sampler device and shows their contents in the WPF window. Most
 * handlers read a subcommand from byte 1 of the frame and the payload fields from byte 2 onward,
 * then write to labels, progress bars, text boxes or message boxes. Sampler, EEPROM, clock, SD
 * card, output and cellular replies each have their own handler. An SD download takes two steps in
 * a fixed order: GetFileSize sets the expected size and resets the received count, and
 * ShowDownloadedFilePreview later compares the two. State shared with the rest of the window lives
 * in fields such as _samplerRunning, fileSize, receivedFileSize, fileName and path.
 */
using System;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SmartConfig_WPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        /// <summary>
        /// Plot series for the pressure charts. Because they are static, every MainWindow instance
        /// shares them. The SignalXY fields start out null and need a series assigned before use.
        /// The LinePlot fields already hold empty plottables when the type is loaded.
        /// </summary>
        private static ScottPlot.Plottables.SignalXY plotPressureSeries;

        private static ScottPlot.Plottables.SignalXY plotPressureExtSeries;

        private static ScottPlot.Plottables.LinePlot plotPressureLineStatic = new ScottPlot.Plottables.LinePlot();
        private static ScottPlot.Plottables.LinePlot plotPressureExtLineStatic = new ScottPlot.Plottables.LinePlot();
        private static ScottPlot.Plottables.LinePlot plotPressureLineTrigger = new ScottPlot.Plottables.LinePlot();
        private static ScottPlot.Plottables.LinePlot plotPressureExtLineTrigger = new ScottPlot.Plottables.LinePlot();

        private static ScottPlot.Plottables.LinePlot plotPressurePmpActiveSeries = new ScottPlot.Plottables.LinePlot();


        /// <summary>
        /// The DPS scatter series and its index are static, like the pressure series, so one
        /// counter serves every window instance; the index starts at zero.
        /// </summary>
        private static ScottPlot.Plottables.Scatter plotDPSSeries;
        private static int plotDPSIndex = 0;

        private static ScottPlot.Plottables.SignalXY plotPressureDiffSeries;
        
        /// <summary>
        /// Holds one result row. All four properties are strings, so any time or numeric value is
        /// kept as text and needs parsing before it can be compared or used in arithmetic.
        /// </summary>
        public class ResultItem
        {
            public string id { get; set; }
            public string time { get; set; }
            public string value { get; set; }
            public string variable { get; set; }
        }

        /// <summary>
        /// ScottPlot colours take red, green, blue and alpha. The two series colours are fully
        /// opaque, and the transparent colour has alpha 0, so anything drawn with it is invisible.
        /// </summary>
        private static ScottPlot.Color CollorSeries1 = new ScottPlot.Color(0, 0, 255, 255);
        private static ScottPlot.Color CollorSeries2 = new ScottPlot.Color(255, 128, 0, 255);
        private static ScottPlot.Color CollorSeriesTransparent = new ScottPlot.Color(0, 0, 0, 0);

        /// <summary>
        /// Handles one decoded sampler reply. The subcommand is always read from data[1],
        /// and payload fields start at offset 2. So data must hold at least two bytes, or the
        /// indexing throws. It updates WPF controls directly, so it has to run on the UI thread.
        /// </summary>
        private Task HandleSamplerMessage(byte[] data)
        {
            // A byte with no matching SamplerSubCommand member still casts without error and falls
            // to the default case, which does nothing.
            SamplerSubCommand subCmd = (SamplerSubCommand)data[1];
            switch (subCmd)
            {
                case SamplerSubCommand.SAMPLER_CMD_STOP:     
                    // STOP and START set the shared _samplerRunning flag together with the home
                    // label, so the flag and the label text agree after either reply.
                    _samplerRunning = false;
                    lblHomeSamplerState.Content = "Stopped";
                    lblHomeSamplerState.Foreground = new SolidColorBrush(Color.FromRgb(111, 207, 151));
                    break;
                case SamplerSubCommand.SAMPLER_CMD_START:
                    _samplerRunning = true;
                    lblHomeSamplerState.Content = "Running";
                    lblHomeSamplerState.Foreground = new SolidColorBrush(Color.FromRgb(242, 184, 75));
                    break;
                case SamplerSubCommand.SAMPLER_CMD_SERIAL:
                    // SERIAL and FIRMWARE pass their text on to helper methods. FIRMWARE_DATE and
                    // DATE_OF_PRODUTCION write straight to labels, and the production date is read
                    // with ExtractDateFromPayload rather than the plain string reader.
                    string SerialNumber = ExtractStringFromPayload(data, 2);
                    UpdateSerialNumber(SerialNumber);
                    break;
                case SamplerSubCommand.SAMPLER_CMD_FIRMWARE:
                    string Firmware = ExtractStringFromPayload(data, 2);
                    UpdateFirmware(Firmware);
                    break;
                case SamplerSubCommand.SAMPLER_CMD_FIRMWARE_DATE:
                    string FirmwareDate = ExtractStringFromPayload(data, 2);
                    lblDeviceInfoFirmwareDOP.Content = FirmwareDate;
                    break;
                case SamplerSubCommand.SAMPLER_CMD_DATE_OF_PRODUTCION:
                    string ProducttionDate = ExtractDateFromPayload(data, 2);
                    lblDeviceInfoDOP.Content = ProducttionDate;
                    break;
                case SamplerSubCommand.SAMPLER_CMD_PRODUCT_VERSION:
                    UInt16 ProducttionVersion = ExtractUInt16(data, 2);
                    // A version number with no matching DeviceVersion member still casts and lands
                    // in the default branch, so the label reads unknown instead of failing.
                    DeviceVersion DeviceVersion = (DeviceVersion)ProducttionVersion;
                    switch (DeviceVersion)
                    {
                        case DeviceVersion.SmartSamplerV1:
                            lblDeviceInfoVersion.Content = "SmartSampler1";
                            break;
                        case DeviceVersion.SmartSamplerV2:
                            lblDeviceInfoVersion.Content = "SmartSampler2";
                            break;
                        default:
                            lblDeviceInfoVersion.Content = "unknown";
                            break;
                    }
                    break;
                case SamplerSubCommand.SAMPLER_CMD_LICENSE:
                    // The 16-bit option value goes to HandleEEPROM as if it had been read from
                    // address 4088, so the license is handled by the same path as a stored EEPROM
                    // word.
                    int UnlockOption = ExtractUInt16(data, 2);
                    HandleEEPROM(4088, UnlockOption);
                    break;
                case SamplerSubCommand.SAMPLER_CMD_INFO:
                    // Unlike the other cases, the whole frame, header bytes included, goes to
                    // BytesToAsciiString. The text is kept in the dataIN field and then appended
                    // to the serial log.
                    dataIN = BytesToAsciiString(data);
                    AddToSerial(dataIN);
                    break;
                case SamplerSubCommand.SAMPLER_CMD_MODE:
                    uint ModeID = ExtractUInt16(data, 2);
                    // ModeID is used as an index into cbSamplerMode's items, so it must be below
                    // the item count. The label shows that item's ToString text, not the number
                    // itself.
                    lblHomeSamplerMode.Content = cbSamplerMode.Items[(int)ModeID].ToString();
                    break;
                case SamplerSubCommand.SAMPLER_CMD_STATE:
                    samplerSequence State = (samplerSequence)ExtractUInt16(data, 2);

                    // reset collor
                    ShowStart(false);
                    // ShowStart(false) has already run for every state, so only SS_USB_MODE turns
                    // it back on. A state value not listed below leaves the label text as it was,
                    // but ShowStart(false) still applies to it.
                    switch (State)
                    {
                        case samplerSequence.SS_USB_MODE:
                            _samplerRunning = false;
                            ShowStart(true);
                            lblHomeSamplerState.Content = "Ready";
                            lblHomeSamplerState.Foreground = new SolidColorBrush(Color.FromRgb(111, 207, 151));
                            break;
                        // Warm-up and the three trigger waits change only the label, not
                        // _samplerRunning, so the flag keeps whatever value an earlier reply set.
                        case samplerSequence.SS_WARM_UP:
                            lblHomeSamplerState.Content = "Running: Warming up";
                            lblHomeSamplerState.Foreground = new SolidColorBrush(Color.FromRgb(242, 184, 75));
                            break;
                        case samplerSequence.SS_TIME_TRIGGER:
                            lblHomeSamplerState.Content = "Running: Waiting for next interval";
                            lblHomeSamplerState.Foreground = new SolidColorBrush(Color.FromRgb(242, 184, 75));
                            break;
                        case samplerSequence.SS_SENSOR_TRIGGER:
                            lblHomeSamplerState.Content = "Running: Waiting for sensor trigger";
                            lblHomeSamplerState.Foreground = new SolidColorBrush(Color.FromRgb(242, 184, 75));
                            break;
                        case samplerSequence.SS_SENSOR_TIME_TRIGGER:
                            lblHomeSamplerState.Content = "Running: Waiting for sensor or time trigger";
                            lblHomeSamplerState.Foreground = new SolidColorBrush(Color.FromRgb(242, 184, 75));
                            break;
                        // All six running variants show the same text and set the flag, so the
                        // window does not tell which running step the device is in.
                        case samplerSequence.SS_RUNNING:
                        case samplerSequence.SS_RUNNING_1:
                        case samplerSequence.SS_RUNNING_2:
                        case samplerSequence.SS_RUNNING_3:
                        case samplerSequence.SS_RUNNING_4:
                        case samplerSequence.SS_RUNNING_5:
                            _samplerRunning = true;
                            lblHomeSamplerState.Content = "Running";
                            lblHomeSamplerState.Foreground = new SolidColorBrush(Color.FromRgb(242, 184, 75));
                            break;
                        case samplerSequence.SS_ERROR:
                            _samplerRunning = false;
                            lblHomeSamplerState.Content = "Error";
                            lblHomeSamplerState.Foreground = new SolidColorBrush(Colors.Red);
                            break;
                    }
                    break;
                default:break;
            }
            return Task.CompletedTask;
        }

        private Task HandleEEpromMessage(byte[] data)
        {
            // There is no default case. An unknown subcommand skips the switch, and the method
            // completes without touching the UI.
            EepromSubCommand eepromSubCmd = (EepromSubCommand)data[1];
            switch (eepromSubCmd)
            {
                case EepromSubCommand.EEPROM_CMD_READ_ALL:

                    // Each EEPROM word takes two bytes after the two header bytes. For a 10-byte
                    // frame, eepromSize is 4, and the words at offsets 2, 4, 6 and 8 are handed
                    // over as addresses 0, 2, 4 and 6. An odd trailing byte is dropped by the
                    // integer division.
                    int eepromSize = (data.Length - 2) / 2;
                    for (int i = 0; i < eepromSize; i++)
                    {
                        int address = i * 2;
                        int arrayPos = 2 + address; 
                        int Value = ExtractUShort(data, arrayPos);
                        HandleEEPROM(address, Value);
                    }
                    break;
                case EepromSubCommand.EEPROM_CMD_READ:
                case EepromSubCommand.EEPROM_CMD_WRITE:
                case EepromSubCommand.EEPROM_CMD_MASTER_WRITE:
                    // READ, WRITE and MASTER_WRITE replies share one layout: the address at
                    // offset 2 and the value at offset 4.
                    int Address = ExtractUShort(data, 2);
                    int Read = ExtractUShort(data, 4);
                    HandleEEPROM(Address, Read);
                    // The admin page's Load asked for this address.
                    if (eepromSubCmd == EepromSubCommand.EEPROM_CMD_READ && Address == _adminEepromReadAddress)
                        tbAdminEepromValue.Text = Read.ToString();
                    break;
                case EepromSubCommand.EEPROM_CMD_EXPORT:
                    // The whole frame, header bytes included, is passed on; no offset is applied
                    // here.
                    WriteExportFile(data);  
                    break;
                case EepromSubCommand.EEPROM_CMD_IMPORT:
                    // Result codes 0, 1 and 2 each show a message box, and any other value is
                    // ignored. The boxes offer OK and Cancel, but the button chosen is not read.
                    uint importResult = ExtractUInt16(data, 2);
                    switch (importResult)
                    {
                        case 0: // failed
                            MessageBox.Show("Settings import failed.", "Information", MessageBoxButton.OKCancel, MessageBoxImage.Information);
                            break;
                        case 1: // success
                            MessageBox.Show("Settings imported successfully.", "Information", MessageBoxButton.OKCancel, MessageBoxImage.Information);
                            break;
                        case 2: // firmware check fail
                            MessageBox.Show("Settings imported successfully!\n\nNote: The settings file appears to be from a different firmware version.  \r\nPlease review all configurations thoroughly before deployment!", "Warning", MessageBoxButton.OKCancel, MessageBoxImage.Information);
                            break;
                        default:
                            break;
                    }
                    break;
            }
            return Task.CompletedTask;
        }

        private Task HandleClockMessage(byte[] data)
        {
            ClockSubCommand clockSubCmd = (ClockSubCommand)data[1];
            switch (clockSubCmd)
            {
                case ClockSubCommand.CLOCK_CMD_CURRENT:
                    uint time = ExtractUInt32(data, 2);
                    // The payload is seconds since the Unix epoch and is shown as UTC, not local
                    // time. In the custom format, '/' is replaced by the current culture's date
                    // separator. The same string goes to both labels so they always match.
                    DateTime dateTime = DateTimeOffset.FromUnixTimeSeconds(time).UtcDateTime;
                    string formattedDateTime = dateTime.ToString("yyyy/MM/dd HH:mm:ss");
                    lblBasicsSamplerTime.Content = formattedDateTime;
                    lblSamplerTime.Content = formattedDateTime;
                    break;
                case ClockSubCommand.CLOCK_CMD_SET_START:
                    // No payload is read for SET_START; the reply alone fills the trigger progress
                    // bar to 100.
                    pbTriggerInitialTime.Value = 100;
                    break;
                default:
                    break;
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs when the device ends a download: the received byte count is checked against the
        /// size SD_CMD_SIZE announced, then the start of the saved file is shown below the SD
        /// info.
        /// </summary>
        private async Task ShowDownloadedFilePreview(byte[] data)
        {
            // The data argument is not read. Both counts come from the fileSize and
            // receivedFileSize fields, which GetFileSize set and reset at the start of the
            // download.
            AddToSdInfo($"\nReceived bytes: {receivedFileSize} of {fileSize}", false);
            if (receivedFileSize == fileSize)
            {
                AddToSdInfo($"\n\nFile size verification successful.", false);
                // MessageBox.Show takes the text before the caption, so the box body reads Success
                // and its title reads SD file saved.
                MessageBox.Show("Success", "SD file saved", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                AddToSdInfo($"\n\n⚠\uFE0F Warning: Received file size does not match expected file size!", false);
                MessageBox.Show("Warning: Received file size does not match expected file size!", "SD file saved with warnings", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            // The file is read back from path, where showSaveDialog saved it. Only the first
            // characters are shown, so a large file does not fill the text box.
            char[] preview = new char[2000];
            int previewLength;
            // StreamReader picks the text encoding itself, so the preview is counted in
            // characters, not bytes. It opens whatever file path currently names.
            using (StreamReader reader = new StreamReader(path))
            {
                // ReadBlockAsync returns fewer than 2000 characters only when the file ends first;
                // a 500-character file gives previewLength 500. When called on the UI thread, the
                // await resumes on the dispatcher, so the AddToSdInfo call below runs there again.
                previewLength = await reader.ReadBlockAsync(preview, 0, preview.Length);
            }
            // Only the filled part of the buffer becomes the string, so empty slots after
            // previewLength add nothing to the text box.
            AddToSdInfo("\n\nPreview:\n" + new string(preview, 0, previewLength), false);
        }

        private void GetFileSize(byte[] data)
        {
            // This reply has to arrive before the file data. It sets the expected
            // size and resets the received counter that SD_CMD_DOWNLOAD_END later compares
            // against.
            fileSize = ExtractUInt32(data, 2);
            // The progress bar's Maximum is the size in bytes, so its Value is measured on that
            // same byte scale.
            pbDownloadProgress.Value = 0;
            pbDownloadProgress.Maximum = fileSize;
            // A list entry must be selected, and its text must have at least 37 characters.
            // Substring(37) keeps everything from index 37 on as the file name, so a shorter entry
            // makes the call throw.
            fileName = lbDataStorage.SelectedItem.ToString();
            fileName = fileName.Substring(37);
            // Dividing by 1024.0 keeps the fraction: 1536 bytes gives 1.5, which F2 shows as 1.50.
            double fileSizeInKB = fileSize / 1024.0;
            string fileSizeInKBStr = fileSizeInKB.ToString("F2");
            receivedFileSize = 0;
            AddToSdInfo($"Download of file {fileName} started!\nFile size: {fileSizeInKBStr} KB", true);
        }

        private Task HandleFormat(byte[] data)
        {
            // Only the 16-bit result at offset 2 decides the message. The subcommand byte at
            // data[1] is not checked here.
            UInt16 result = ExtractUInt16(data, 2);
            switch (result)
            {
                case 0:
                    AddToSdInfo("SD card formated failed\n SmartSampler will reboot now.\nPlease reconnect", true);
                    break;
                case 1:
                    AddToSdInfo("SD card formated successfully", true);
                    break;
                default:
                    AddToSdInfo("Unhandled SD formating command", true);
                    break;
            }
            return Task.CompletedTask;
        }

        private Task HandleFeedbackMessage(byte[] data)
        {
            OutputSubCommand outputSubCmd = (OutputSubCommand)data[1];
            switch (outputSubCmd)
            {
                case OutputSubCommand.OUTPUT_CMD_SWITCH_ON:
                    // ON and OFF carry a 1-based channel number, so channel 1 drives pbOutput[0]
                    // and channel 4 drives pbOutput[3]. A bar value of 100 marks a channel as on
                    // and 0 marks it as off.
                    UInt32 pwmChannel = ExtractUInt16(data, 2);
                    pbOutput[pwmChannel-1].Value = 100;
                    break;
                case OutputSubCommand.OUTPUT_CMD_SWITCH_OFF:
                    UInt32 deactivatePWMChannel = ExtractUInt16(data, 2);
                    pbOutput[deactivatePWMChannel-1].Value = 0;
                    break;
                case OutputSubCommand.OUTPUT_CMD_STATUS:
                    // STATUS sets all four bars at once from the first four flags. This overwrites
                    // any bar set by earlier ON, OFF or toggle replies.
                    bool[] activePWMs = ExtractBoolArrayFromUInt16(data, 2);
                    for (int i = 0; i < 4; i++)
                    {
                        if (activePWMs[i])
                        {
                            pbOutput[i].Value = 100;
                        }
                        else
                        {
                            pbOutput[i].Value = 0;
                        }
                    }
                    break;
                case OutputSubCommand.OUTPUT_CMD_SWITCH_TOGGLE:
                    // Toggle replies carry the 1-based channel like ON and OFF, and flip
                    // its bar.
                    UInt32 toggleChannel = ExtractUInt16(data, 2);
                    // Any value other than 100 counts as off, so a bar at 0, or at any value in
                    // between, flips to 100.
                    pbOutput[toggleChannel-1].Value = pbOutput[toggleChannel-1].Value == 100 ? 0 : 100;
                    break;
                case OutputSubCommand.OUTPUT_CMD_CHANGE_PWM:
                    // The device confirms the new PWM strength by this reply alone, so
                    // the bar jumps straight to full.
                    pbSettingsOutputConifgPWM.Value = 100;
                    break;
            }
            return Task.CompletedTask;
        }

        private Task HandleCellularMessage(byte[] data)
        {
            CellSubCommand cellSubCmd = (CellSubCommand)data[1];
            switch (cellSubCmd)
            {
                case CellSubCommand.CELL_CMD_STATE:
                    // Each group of states updates the home label. Most groups also call
                    // SwitchCellularState with a level from 0 to 3, but the power-up, connecting,
                    // certificate, GPS and restart states change only the label. A state not
                    // listed changes nothing.
                    CellularState CellState = (CellularState)ExtractUInt16(data, 2);
                    switch (CellState)
                    {
                        case CellularState.CELLULAR_WAIT_FOR_POWER_UP:
                        case CellularState.CELLULAR_SHUTDOWN:
                            lblHomeCellularState.Content = "Switched off";
                            lblHomeCellularState.Foreground = new SolidColorBrush(Color.FromRgb(242, 184, 75));
                            SwitchCellularState(0);
                            break;
                        // READY and CONNECTED_TO_NETWORK show the same Warm up text but pass
                        // different levels, 1 and 2.
                        case CellularState.CELLULAR_READY:
                            SwitchCellularState(1);
                            lblHomeCellularState.Content = "Warm up";
                            lblHomeCellularState.Foreground = new SolidColorBrush(Color.FromRgb(242, 184, 75));
                            break;
                        case CellularState.CELLULAR_CONNECTED_TO_NETWORK:
                        case CellularState.CELLULAR_CLOSE_SOCKET:
                            SwitchCellularState(2);
                            lblHomeCellularState.Content = "Warm up";
                            lblHomeCellularState.Foreground = new SolidColorBrush(Color.FromRgb(242, 184, 75));
                            break;
                        case CellularState.CELLULAR_POWER_UP:
                        case CellularState.CELLULAR_CONNECTING_TO_NETWORK:
                        case CellularState.CELLULAR_LOAD_CERTIFICATES:
                        case CellularState.CELLULAR_REMOVE_CERTIFICATES:
                        case CellularState.CELLULAR_CONNECTING_TO_SERVER:
                        case CellularState.CELLULAR_SWITCH_GPS_ON:
                        case CellularState.CELLULAR_RESTART:
                        case CellularState.CELLULAR_RESTART_WITH_INITIAL:
                            lblHomeCellularState.Content = "Warm up";
                            lblHomeCellularState.Foreground = new SolidColorBrush(Color.FromRgb(242, 184, 75));
                            break;
                        case CellularState.CELLULAR_CONNECTED_TO_SERVER:
                        case CellularState.CELLULAR_REQUEST_BASICS:
                        case CellularState.CELLULAR_REQUEST_SETTINGS:
                        case CellularState.CELLULAR_FINISH_SETTINGS:
                        case CellularState.CELLULAR_IDLE:
                        case CellularState.CELLULAR_VERIRFY_CELLULAR_CONNECTION:
                        case CellularState.CELLULAR_KEEP_MQTT_CONNETION_ALLIVE:
                        case CellularState.CELLULAR_VERIRFY_SOCKET_CONNECTION:
                        case CellularState.CELLULAR_CHECK_MQTT_MESSAGE:
                        case CellularState.CELLULAR_SEND_DATA:
                        case CellularState.CELLULAR_DOWNLOAD_FIRMWARE:
                        case CellularState.CELLULAR_UPDATE_TIME:
                        case CellularState.CELLULAR_GET_GPS:
                        case CellularState.CELLULAR_Reserve3:
                            // The connected group also marks the sampler as online. No case in
                            // this handler sets that label back to any other text.
                            SwitchCellularState(3);
                            lblSamplerStateOnline.Content = "online";
                            lblSamplerStateOnline.Foreground = System.Windows.Media.Brushes.SpringGreen;
                            lblHomeCellularState.Content = "Connected";
                            lblHomeCellularState.Foreground = new SolidColorBrush(Color.FromRgb(111, 207, 151));
                            break;
                        case CellularState.CELLULAR_SELECT_PROVIDER:
                        case CellularState.CELLULAR_CUSTOM_MODE:
                            // Provider selection and custom mode pass level 1, like READY, but
                            // show their own label text.
                            SwitchCellularState(1);
                            lblHomeCellularState.Content = "Custom Mode";
                            lblHomeCellularState.Foreground = new SolidColorBrush(Color.FromRgb(242, 184, 75));
                            break;
                    }
                    break;
                case CellSubCommand.CELL_CMD_IMEI:
                    string Serial = ExtractStringFromPayload(data, 2);
                    lblSettingsTelemetryCellularSN.Text = Serial;
                    break;
                case CellSubCommand.CELL_CMD_FW:
                    string Firmware = ExtractStringFromPayload(data, 2);
                    lblSettingsTelemetryCellularFW.Text = Firmware;
                    break;
                case CellSubCommand.CELL_CMD_ID:
                    string ID = ExtractStringFromPayload(data, 2);
                    lblSettingsTelemetryCellularID.Text = ID;
                    break;
                case CellSubCommand.CELL_CMD_INFO:
                    string info = ExtractStringFromPayload(data, 2);
                    AddToCellularSerial(info);
                    break;
                case CellSubCommand.CELL_CMD_SIGNAL:
                    // Two 16-bit values are read: strength at offset 2 and quality at offset 4. A
                    // strength of 20 sets the bar to 20, while any value above 31 leaves the bar
                    // at its last value.
                    uint signal_strength = ExtractUInt16(data, 2);
                    uint signal_quality = ExtractUInt16(data, 4);
                    if (signal_strength <= 31)
                    {
                        pbHomeCellularSignal.Value = signal_strength;
                    }                                                        
                    break;
                case CellSubCommand.CELL_CMD_GPS_FIX:
                    uint GPS_Fix = ExtractUInt16(data, 2);
                    // The satellite count at offset 4 is read only when the fix code is 1, giving
                    // a header such as GPS Fix, 7. Codes other than 0, 1 and 2 leave the header
                    // and its colour unchanged.
                    switch (GPS_Fix)
                    {
                        case 0:
                            gbGPS.Header = "GPS no fix";
                            gbGPS.Foreground = new SolidColorBrush(Color.FromRgb(242, 184, 75));
                            break;
                        case 1:
                            uint SatCount = ExtractUInt16(data, 4);
                            gbGPS.Header = "GPS Fix, " + SatCount;
                            gbGPS.Foreground = new SolidColorBrush(Colors.Green);
                            gbGPS.Foreground = new SolidColorBrush(Color.FromRgb(111, 207, 151));
                            break;
                        case 2:
                            gbGPS.Header = "GPS disabled";
                            gbGPS.Foreground = new SolidColorBrush(Color.FromRgb(242, 184, 75));
                            break;
                    }
                    break;
                case CellSubCommand.CELL_CMD_GPS_ALT:
                    // Altitude is read as a float starting at offset 4, the same starting offset
                    // as the first position value below.
                    float GPSAlt = ExtractFloat(data, 4);
                    lblSettingsTelemetryGpsAlt.Text = GPSAlt.ToString("0.00") + " m";
                    break;
                case CellSubCommand.CELL_CMD_GPS_POS_NMEA:
                    string LongLatNMEA = ExtractStringFromPayload(data, 2);
                    lblSettingsTelemetryGpsLatLongNMEA.Text = LongLatNMEA;
                    break;
                case CellSubCommand.CELL_CMD_GPS_POS:
                    // The first float, at offset 4, is labelled Lat and the second, at offset 8,
                    // is labelled Long. Both are shown with five decimals using the current
                    // culture's decimal separator.
                    float LongLat1 = ExtractFloat(data, 4);
                    float LongLat2 = ExtractFloat(data, 8);
                    lblSettingsTelemetryGpsLatLong.Text = "Lat: " + LongLat1.ToString("0.00000") + ", Long: " + LongLat2.ToString("0.00000");
                    break;
                case CellSubCommand.CELL_CMD_GPS_TIME:
                    string GPSTime = ExtractStringFromPayload(data, 2);
                    lblSettingsTelemetryGpsTime.Text = GPSTime;
                    break;

                case CellSubCommand.CELL_CMD_SEND:
                    string terminal = ExtractStringFromPayload(data, 2);
                    AddCellularResponse(terminal);
                    break;

                case CellSubCommand.CELL_CMD_ADVANCED:
                    string resultAdv = ExtractStringFromPayload(data, 2);
                    // Each ADVANCED reply adds its text plus a newline to the text box, so
                    // responses pile up in the order they arrive.
                    tbTelemetryAdvancedResponse.Text += resultAdv;
                    tbTelemetryAdvancedResponse.Text += "\n";
                    break;

                case CellSubCommand.CELL_CMD_COMMAND:
                    string coms = ExtractStringFromPayload(data, 2);
                    AddCellularResponse(coms);
                    break;

                case CellSubCommand.CELL_CMD_POWER:
                    string powerstate = ExtractStringFromPayload(data, 2);
                    // The same payload bytes are read both as text for the response log
                    // and as a number for the state colour.
                    if ((byte)ExtractUInt16(data, 2) == 0x00)
                        ((StackPanel)lblShieldState.Children[0]).Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 0));
                    else
                        ((StackPanel)lblShieldState.Children[0]).Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 0, 0));
                    ((TextBlock)lblShieldState.Children[1]).Text = "State: " + ExtractUInt16(data, 2);

                    AddCellularResponse(powerstate);
                    break;

                case CellSubCommand.CELL_CMD_LIVE:
                    // LIVE replies are accepted and ignored.
                    break;

                case CellSubCommand.CELL_CMD_SEARCH_PROVIDER:
                    string searchProvider = ExtractStringFromPayload(data, 2);
                    // A provider search result goes first to AnalyticsFunctionResult and then to
                    // the response log, in that order.
                    AnalyticsFunctionResult(searchProvider);
                    AddCellularResponse(searchProvider);
                    break;

                case CellSubCommand.CELL_CMD_GPS_SAT:
                    AddCellularResponse(ExtractStringFromPayload(data, 2));
                    break;
                default:
                    break;
            }
            return Task.CompletedTask;
        }
    }
}
