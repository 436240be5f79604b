/*
 * Packs UI selections into 16-bit settings values, switches parts of the window on or off by
 * license, routes menu buttons to tabs, drives SD card file transfers over USB, and sets up and
 * saves the basic settings page. Toggle lists, nibble combo boxes and byte pairs are turned into
 * ushort values that the save handlers pass to WriteEEprom or MasterWriteEEprom. SD actions go
 * through UsbSendCommand with a state byte and, mostly, the selected list index. A download opens
 * globalFile in showSaveDialog before ReadSDFile asks for the data, so WriteToFile has a stream to
 * append each arriving packet to. Several actions share the path, fileName, globalFile,
 * receivedFileSize and _writtenSdFile fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Reflection.Metadata.Ecma335;
using System.Windows;
using System.Windows.Controls;
using static System.Net.Mime.MediaTypeNames;
using System.Windows.Media;
using ScottPlot;
using MQTTnet;
using System.Text;
using System.IO;
using Microsoft.Win32;
using SkiaSharp;
using System.Windows.Threading;
using MQTTnet.Protocol;
using ToggleSwitch;
using System.Reflection;
using System.Data;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Windows.Controls.Primitives;
using Image = System.Windows.Controls.Image;
using TextBox = System.Windows.Controls.TextBox;
using Panel = System.Windows.Controls.Panel;
using Color = System.Windows.Media.Color;



namespace SmartConfig_WPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        #region Convertors

        /// <summary>
        /// Returns decimal digit i of n, counting from the least significant digit. For example, n
        /// = 4721 and i = 2 give 4721 / 100 = 47.21, which truncates to 47, and 47 % 10 = 7. A
        /// negative n gives a negative digit.
        /// </summary>
        private int int_digit(int n, int i)
        {
            return (int)(n / Math.Pow(10, i)) % 10;
        }

        #endregion

        #region Toggle Buttons

        /// <summary>
        /// Sets checkbox i from bit i of value. On a little-endian machine, BitArray index 0 is the
        /// lowest bit of the uint. For example, value 5 checks boxes 0 and 2 and clears 1 and 3. At
        /// most 32 boxes are touched, and any beyond that keep their state.
        /// </summary>
        public static void SetTogglesFromValue(List<CheckBox> checkBoxes, uint value)
        {
            // Convert value into a bit array
            byte[] bytes = BitConverter.GetBytes(value);
            BitArray bits = new BitArray(bytes);
            // Set checkboxes
            for (int i = 0; i < checkBoxes.Count && i < bits.Length; i++)
            {
                checkBoxes[i].IsChecked = bits[i];
            }
        }
        /// <summary>
        /// Same bit-to-control mapping as the CheckBox overload, applied to toggle switches.
        /// </summary>
        public static void SetTogglesFromValue(List<HorizontalToggleSwitch> switches, uint value)
        {
            // Convert value into a bit array
            byte[] bytes = BitConverter.GetBytes(value);
            BitArray bits = new BitArray(bytes);
            // Set checkboxes
            for (int i = 0; i < switches.Count && i < bits.Length; i++)
            {
                switches[i].IsChecked = bits[i];
            }
        }
        /// <summary>
        /// Inverse of SetTogglesFromValue, but the result holds only 16 bits. A box that is
        /// unchecked or indeterminate (IsChecked null) leaves its bit clear. For example, boxes 0
        /// and 2 checked give 5.
        /// </summary>
        public static ushort GetValueFromToggles(List<CheckBox> checkBoxes)
        {
            ushort value = 0;
            for (int i = 0; i < checkBoxes.Count; i++)
            {
                if (checkBoxes[i].IsChecked == true)
                {
                    value |= (ushort)(1 << i);
                }
            }
            return value;
        }
        /// <summary>
        /// Same packing as the CheckBox overload, for toggle switches.
        /// </summary>
        public static ushort GetValueFromToggles(List<HorizontalToggleSwitch> switches)
        {
            ushort value = 0;
            for (int i = 0; i < switches.Count; i++)
            {
                if (switches[i].IsChecked == true)
                {
                    value |= (ushort)(1 << i);
                }
            }
            return value;
        }
        #endregion

        #region License
        /// <summary>
        /// Maps a license position onto the SystemLicense enum and applies the state to the UI.
        /// Only the power and cellular positions change anything; any other value falls to the
        /// default case and does nothing.
        /// </summary>
        private void SwitchLicense(int _place, bool _state)
        {
            switch ((SystemLicense)_place)
            {
                case SystemLicense.SYS_LIC_POWER:
                    // Without the power license, the output settings tab is disabled and
                    // lblControlMain is shown in its place.
                    tcSettingsOutput.IsEnabled = _state;
                    if (!_state)
                    {
                        lblControlMain.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        lblControlMain.Visibility = Visibility.Hidden;
                    }
                    break;
                // Without the cellular license, the telemetry group is disabled and the headers
                // and the state label are recoloured amber to show the module is not installed.
                case SystemLicense.SYS_LIC_CELL:
                    gbHomeCellular.IsEnabled = _state;
                    if (_state)
                    {
                        gbHomeCellular.Header = "Telemetry";
                        gbTlemetryInfo.Header = "Telemetry Module";
                    }
                    else
                    {
                        gbHomeCellular.Header = "Telemetry not installed";
                        gbTlemetryInfo.Header = "Telemetry Module not installed";
                        gbTlemetryInfo.Foreground = new SolidColorBrush(Color.FromRgb(242, 184, 75));
                        lblHomeCellularState.Foreground = new SolidColorBrush(Color.FromRgb(242, 184, 75));
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Spreads a ushort over up to four combo boxes, one nibble (0..15) each, from the most
        /// significant nibble down. For example, 0x1A3F selects 1, 10, 3 and 15. With only two
        /// boxes, they get 1 and 10 and the low byte is not shown anywhere. Null entries are
        /// skipped.
        /// </summary>
        private void ApplyUShortToComboBoxes(ushort value, ComboBox[] comboBoxes)
        {
            if (comboBoxes == null)
                throw new ArgumentNullException(nameof(comboBoxes));

            if (comboBoxes.Length < 1 || comboBoxes.Length > 4)
                throw new ArgumentException("Provide between 1 and 4 ComboBoxes.", nameof(comboBoxes));

            for (int i = 0; i < comboBoxes.Length; i++)
            {
                var cb = comboBoxes[i];
                if (cb == null) continue;

                // Bits 15-12 first ComboBox, 11-8 second, 7-4 third, 3-0 fourth
                int nibble = (value >> (4 * (3 - i))) & 0x0F;
                cb.SelectedIndex = nibble;
            }
        }
        /// <summary>
        /// Inverse of ApplyUShortToComboBoxes. Positions with no box, a null box or no selection
        /// (-1) contribute 0, so two boxes selecting 1 and 10 give 0x1A00.
        /// </summary>
        private ushort ConvertComboBoxesToUShort(ComboBox[] comboBoxes)
        {
            if (comboBoxes == null)
                throw new ArgumentNullException(nameof(comboBoxes));

            // Size Check
            if (comboBoxes.Length < 1 || comboBoxes.Length > 4)
                throw new ArgumentException("Array must have between 1 and 4 ComboBoxes.");

            ushort value = 0;

            // 4 Nibbles
            for (int i = 0; i < 4; i++)
            {
                int nibble = 0;

                // ComboBox Available
                if (i < comboBoxes.Length && comboBoxes[i] != null)
                {
                    int sel = comboBoxes[i].SelectedIndex;
                    if (sel < 0) sel = 0;
                    if (sel > 15)
                        throw new ArgumentOutOfRangeException($"ComboBox at index {i} has an invalid selection (0..15 allowed).");

                    nibble = sel;
                }

                // Box i fills bits 15-12 for i = 0, down to bits 3-0 for i = 3, matching the shift
                // used in ApplyUShortToComboBoxes.
                value |= (ushort)((nibble & 0x0F) << (4 * (3 - i)));
            }

            return value;
        }

        /// <summary>
        /// Combines two bytes with first as the high byte. The pair is reversed to {second, first},
        /// and BitConverter reads that little-endian, giving second + first * 256. For example,
        /// first = 2 and second = 1 give 0x0201 = 513.
        /// </summary>
        private ushort ConvertTwoUint8ToUint16(byte first, byte second)
        {

            byte[] result = new byte[2];

            byte[] bytes1 = new byte[] { first, second };
            Array.Reverse(bytes1);

            result[0] = bytes1[0];
            result[1] = bytes1[1];


            ushort result1 = BitConverter.ToUInt16(result, 0);

            return result1;
        }
        #endregion

        //=======Menu Buttons=====================================
        #region Menu
        private void btnLoggedData_Click(object sender, RoutedEventArgs e)
        {
            tcMain.SelectedItem = tiData;
        }

        private void btnSaveDOP_Click(object sender, RoutedEventArgs e)
        {
            // The encoded date is written with MasterWriteEEprom at the fixed address 4092 rather
            // than through a QueenAdresses entry.
            ushort dopValue = EncodeDateToUInt16(tbYear.Text, tbMonth.Text, tbDay.Text);
            MasterWriteEEprom(4092, dopValue);
        }
        private void btnBasicSettings_Click(object sender, RoutedEventArgs e)
        {
            tcMain.SelectedItem = tiSettingsBasics;
        }
        private void btnSensorSettings_Click(object sender, RoutedEventArgs e)
        {
            tcMain.SelectedItem = tiSettingsSensor;
        }

        private void btnOutputSettings_Click(object sender, RoutedEventArgs e)
        {
            tcMain.SelectedItem = tiSettingsOutput;
        }
        private void btnTelemtrySettings_Click(object sender, RoutedEventArgs e)
        {
            tcMain.SelectedItem = tiSettingsTelemetry;
        }
        private void btnAdvancedSettings_Click(object sender, RoutedEventArgs e)
        {
            tcMain.SelectedItem = tiSettingsAdvanced;
        }

        #endregion Menu
        // ==================SD Card=================

        #region SD

        private void StartUpSd()
        {
            // Empties the SD response text and zeroes the download progress bar.
            ClearSdResponse();
            pbDownloadProgress.Value = 0;
        }
        private void btnSdInfo_Click(object sender, RoutedEventArgs e)
        {
            ClearSdResponse();
            if (tsAdvancedOptions.IsChecked == true)
            {
                // Same command and state byte in both branches; only the last argument differs, 1
                // when the advanced options switch is on and 0 otherwise.
                UsbSendCommand(UsbCommands.FC_RESET_AND_RETURN, (byte)REG_state.STATE_CELLULAR, 1);
            }
            else
            {
                UsbSendCommand(UsbCommands.FC_RESET_AND_RETURN, (byte)REG_state.STATE_CELLULAR, 0);
            }
        }

        /// <summary>
        /// Clears the response box through Dispatcher.BeginInvoke so it can be called from any
        /// thread. Because the work is queued, a later AddToSdInfo queued at the same priority runs
        /// after the clear, not before.
        /// </summary>
        private void ClearSdResponse()
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                tbSdResponse.Text = "";
            }));
        }

        private void btnUpload_Click(object sender, RoutedEventArgs e)
        {
            // With no list entry selected there is no file to overwrite.
            if (lbDataStorage.SelectedIndex < 0)
                return;
            // Only an explicit Yes continues; No, Cancel or closing the box leaves the file
            // untouched.
            MessageBoxResult result = MessageBox.Show("This operation will overwrite the selected file.\n\n⚠️ This process is irreversible.\n\nAre you sure you want to continue?", "Confirm Delete", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);

            if (result == MessageBoxResult.Yes)
            {
                showUploadDialog();
            }
        }
        private void showUploadDialog()
        {
            // File dialog to save the the file
            OpenFileDialog openFileDialog1 = new OpenFileDialog();

            openFileDialog1.FileName = "";
            openFileDialog1.Title = "Open file";
            openFileDialog1.Filter = "BIN files|*.bin";

            if (openFileDialog1.ShowDialog() == true)
            {
                // Stores the chosen file in the shared path field, which showSaveDialog also
                // overwrites.
                path = openFileDialog1.FileName;

                string confirmText = "" + openFileDialog1.FileName.ToString() + "";
                string confirmCaption = "File upload";
                MessageBoxButton confirmButton = MessageBoxButton.OKCancel;
                MessageBoxImage confirmImage = MessageBoxImage.Question;

                if (MessageBox.Show(confirmText, confirmCaption, confirmButton, confirmImage) == MessageBoxResult.OK)
                {
                    // Checked again after the confirmation box, since the file can disappear while
                    // the box is open. The whole file is read into memory and sent in one command.
                    if (File.Exists(path))
                    {
                        // Open the file
                        byte[] fileContent = File.ReadAllBytes(path);

                        int index = lbDataStorage.SelectedIndex;
                        // Recorded before sending so the write reply, which carries only a count,
                        // can be matched to this storage list entry.
                        _writtenSdFile = index;

                        ClearSdResponse();
                        UsbSendCommand(UsbCommands.FC_RESET_AND_RETURN, (byte)REG_state.STATE_FILE_WRITE, (uint)index, fileContent);
                    }
                }
            }
        }

        private void btnDownload_Click(object sender, RoutedEventArgs e)
        {
            // With no list entry selected there is no file to download.
            if (lbDataStorage.SelectedItem == null)
                return;
            ClearSdResponse();

            // The saved file name is built as timestamp_serial_entry. The timestamp uses the
            // yyyy_MM_dd_HH_mm_ss format, and the serial comes from the footer label.
            string _serial = lblFooterSerialNumber.Content.ToString();

            string _date = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");

            fileName = lbDataStorage.SelectedItem.ToString().TrimEnd();

            fileName = fileName.Replace(" ", "_");
            // The selected entry's text, after trimming and replacing spaces with underscores,
            // must be at least 37 characters long, otherwise Substring throws. Only the part from
            // character 37 onward goes into the name.
            fileName = fileName.Substring(37);
            string FileName = _date + "_" + _serial + "_" + fileName;

            showSaveDialog(FileName);

        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            ClearSdResponse();

            // The byte cast means that no selection (-1) becomes 255. DeleteSDFile asks for
            // confirmation before anything is sent.
            DeleteSDFile((byte)lbDataStorage.SelectedIndex);
        }

        private void btnDeleteLogFiles_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("This operation will delete the log files.\n\n⚠️ This process is irreversible.\n\nAre you sure you want to continue?", "Confirm Delete", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);

            if (result == MessageBoxResult.Yes)
            {
                ClearSdResponse();

                // The clear-log state is sent with the fixed argument 25.
                UsbSendCommand(UsbCommands.FC_RESET_AND_RETURN, (byte)StateSDCommands.SD_STATE_CLEAR_LOG, 25);
            }

        }

        private void btnFormatSD_Click(object sender, RoutedEventArgs e)
        {

            MessageBoxResult result = MessageBox.Show("This operation will format the entire SD card.\n\n⚠️ This process is irreversible.\n\nAre you sure you want to continue?", "Confirm Format", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);

            if (result == MessageBoxResult.Yes)
            {
                // Unlike the other SD commands, this one does not clear the response box first.
                UsbSendCommand(UsbCommands.FC_RESET_AND_RETURN, (byte)StateSDCommands.SD_STATE_FORMAT);
            }

        }
        /// <summary>
        /// Asks where to save a download and opens the stream that WriteToFile fills.
        /// </summary>
        private void showSaveDialog(string _fileName)
        {
            // File dialog to save the the file
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();

            saveFileDialog1.FileName = _fileName;
            saveFileDialog1.Title = "Save file";
            saveFileDialog1.Filter = "TXT files|*.txt" + "|CSV files|*.csv";
            bool? result1 = saveFileDialog1.ShowDialog();
            
            // Any earlier download stream is closed even if the user cancels. In that case
            // globalFile stays null, and WriteToFile then discards incoming packets.
            globalFile?.Close(); // Close previous file if any
            globalFile = null;

            if (result1 == true)
            {
                path = saveFileDialog1.FileName;
                // FileMode.Create truncates an existing file. FileShare.None locks the file for
                // the whole transfer, and the 25000-byte buffer with the async flag set applies to
                // every WriteToFile call. The read request is sent only after the stream exists,
                // so no packet arrives without a target.
                globalFile = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None, 25000, true);
                ReadSDFile((byte)lbDataStorage.SelectedIndex);
            }
        }
        /// <summary>
        /// Appends one received packet to the open download file and updates the progress display.
        /// </summary>
        private void WriteToFile(byte[] data)
        {
            // The first 4 bytes of every packet are skipped as a header. A 68-byte packet writes
            // 64 bytes, and packets of 4 bytes or fewer are ignored.
            int contentLength = data.Length - 4;

            if (globalFile == null || contentLength <= 0)
                return;

            globalFile.Write(data, 4, contentLength);
            receivedFileSize += (uint)contentLength;
            // The total is copied into a local so the queued UI update shows the value from this
            // call, not one changed by a later packet.
            uint _recieved = receivedFileSize;

            Dispatcher.BeginInvoke((Action)(() =>
            {
                pbDownloadProgress.Value = _recieved;

                // Percentage of Maximum reached. For example, Maximum 2000 and Value 500 give 25,
                // shown as "25 %" after F0 rounding.
                double download = 100.0 / pbDownloadProgress.Maximum * pbDownloadProgress.Value;
                lblDownloadProgress.Content = download.ToString("F0") + " %";
            }));
        }

        /// <summary>
        /// Replaces the response text when _new is true and appends otherwise. The change is
        /// marshalled onto the UI thread, like ClearSdResponse.
        /// </summary>
        private void AddToSdInfo(string _message, bool _new)
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                if (_new)
                {
                    tbSdResponse.Text = _message;
                }
                else
                {
                    tbSdResponse.Text += _message;
                }
            }));
        }

        private void ShowHideSD(Visibility _visibility)
        {
            // Entries from index 3 onward are affected, so the first three always stay visible.
            // Only items that are ListBoxItem containers change; plain data items are skipped.
            for (int i = 3; i < lbDataStorage.Items.Count; i++)
            {
                if (lbDataStorage.Items.Count > i)
                {
                    ListBoxItem listboxitem = lbDataStorage.Items[i] as ListBoxItem;
                    if (listboxitem != null)
                    {
                        listboxitem.Visibility = _visibility;
                    }
                }
            }

            // The upload and format buttons follow the same visibility as those entries.
            btnUpload.Visibility = _visibility;
            btnFormatSD.Visibility = _visibility;

        }
        private void ReadSDFile(byte _file)
        {

            // Asks the device to stream a file back; the packets are then written by WriteToFile
            // into the stream opened in showSaveDialog.
            UsbSendCommand(UsbCommands.FC_RESET_AND_RETURN, (byte)StateSDCommands.SD_STATE_FILE_READ, _file);

        }
        private void LoadSDFile(byte _file)
        {

            // Same pattern as ReadSDFile, but with the file-load state instead of the file-read
            // state.
            UsbSendCommand(UsbCommands.FC_RESET_AND_RETURN, (byte)StateSDCommands.SD_FILE_LOAD, _file);

        }
        /// <summary>
        /// The file number of the last SD write; its reply carries only the write count, so it
        /// names this entry of the storage list (which is in SdFiles order).
        /// </summary>
        private int _writtenSdFile;
        private void WriteSDFile(byte _file, string _content)
        {

            // Stored before the command goes out so the reply can name this list entry.
            _writtenSdFile = _file;
            UsbSendCommand(UsbCommands.FC_RESET_AND_RETURN, (byte)StateSDCommands.SD_STATE_FILE_WRITE, _file, _content);

        }
        private void DeleteSDFile(byte _file)
        {
            MessageBoxResult result = MessageBox.Show("This operation will delete the selected file.\n\n⚠️ This process is irreversible.\n\nAre you sure you want to continue?", "Confirm Delete", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);

            if (result == MessageBoxResult.Yes)
            {
                ClearSdResponse();

                // Sent only after an explicit Yes; the file number is the storage list index.
                UsbSendCommand(UsbCommands.FC_RESET_AND_RETURN, (byte)StateSDCommands.SD_STATE_DONE_ERASE, _file);
            }
        }

        private void lbDataStorage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Upload is disabled for entries 1 to 4 and enabled for all others, including entry 0
            // and no selection. With no selection, btnUpload_Click returns early anyway.
            if (lbDataStorage.SelectedIndex == 1 || lbDataStorage.SelectedIndex == 2 || lbDataStorage.SelectedIndex == 3 || lbDataStorage.SelectedIndex == 4)
            {
                btnUpload.IsEnabled = false;
            }
            else
            {
                btnUpload.IsEnabled = true;
            }
        }
        #endregion SD


        #region Load
        private void LoadSettings()
        {
            // Telemetry devices are loaded first. The advanced, admin serial and relay module
            // pages are then hidden before each settings page builds its controls.
            LoadTelemtryDevices();

            ShowHideAdvanced(Visibility.Collapsed);
            tiAdminSerial.Visibility = Visibility.Collapsed;
            // The relay module page, like the admin tab, opens only with the admin password.
            tiModuleRelay.Visibility = Visibility.Collapsed;

            // Each page's load method is called once, in this order.
            this.LoadSettingsBasic();
            this.LoadSettingsBasicUserDef();

            this.LoadSettingsSensor();

            this.LoadSettingsOutput();

            this.LoadSettingsTelemetry();

            this.LoadSettingsAdvanced();
        }

        private void ResetSettings()
        {
            // Resets every settings page and then the module page, so the UI goes back to its
            // unloaded state.
            ResetBasics();
            ResetUserDef();
            ResetSensor();
            ResetOutput();
            ResetTelemetry();
            ResetAdvanced();

            ResetModule();
        }
        #endregion Load


        #region Basic Settings

        private void LoadSettingsBasic()
        {
            // The groups are listed first: selecting a mode below shows its group and hides the
            // others.
            gbBasicSettings = new[] { gbSettingsBasicUserDef, gbSettingsBasicAquaMate, gbSettingsBasicTreeFlux };

            // Populate ComboBox with options
            cbSamplerMode.Items.Add("User defined");
            // Items are appended, so running this method twice would list each mode twice. The
            // order must match the SamplerMode values that cbSamplerMode_SelectionChanged casts
            // SelectedIndex to, and the index is also what the sampler mode save writes.
            cbSamplerMode.Items.Add("AquaMate");
            cbSamplerMode.Items.Add("TreeFlux");

            // Choosing index 0 here shows the user-defined group. This relies on gbBasicSettings
            // already being assigned, because HideBasicSettings walks that array.
            cbSamplerMode.SelectedIndex = 0;


            // Both trigger selectors share one option list, whose order must follow the
            // TriggerCondition values cast in cbTriggerInitial_SelectionChanged. The two indices
            // are packed by btnTrigger_Click.
            cbTrigger = new[] { cbTriggerInitial, cbTriggerRepeating };
            cbTriggerSensorCondition = new[] { cbTriggerInitialSensorCondition, cbTriggerRepeatingSensorCondition };

            string[] options = { "Instant",
                                 "Time based",
                                 "Sensor based",
                                 "Time and/or Sensor based"
                               };
            PopulateComboBoxes(cbTrigger, options);

            string[] optionsSensor = { "Less than",
                                 "Greater than",
                                 "Between inclusive",
                                 "Not between inclusive",
                                 "Varys from last trigger"
                               };
            PopulateComboBoxes(cbTriggerSensorCondition, optionsSensor);

            // Set initial visibility of combo boxes 
            gTriggerInitialTime.Visibility = Visibility.Collapsed;
            // The time and sensor grids start hidden and are shown by the trigger selection
            // handler.
            gTriggerRepeatingTime.Visibility = Visibility.Collapsed;

            gTriggerRepeatingSensor.Visibility = Visibility.Collapsed;
            gTriggerInitialSensor.Visibility = Visibility.Collapsed;

            tiSettingsBasicUserDef.Visibility = Visibility.Visible;
        }

        private void ResetBasics()
        {
            // Zeroes every basic-page progress bar and then clears the data array.
            pBarBasicTimeFour.Value = 0;
            pBarBasicTimeFive.Value = 0;
            pbSettingsBasicSensorReadTime.Value = 0;

            pBarBasicReadInterval.Value = 0;
            pBarBasicSampleInterval.Value = 0;
            pBarBasicSamplerMode.Value = 0;
            pBarBasicSaveInterval.Value = 0;
            pBarBasicWarmUp.Value = 0;
            pBarBasicTelemetryUpdateFrequency.Value = 0;
            pbSettingsTimeOffset.Value = 0;
            pbTriggerInitial.Value = 0;
            pbTriggerInitialSensor.Value = 0;
            pbTriggerInitialSensorLowValue.Value = 0;
            pbTriggerInitialSensorHighValue.Value = 0;
            pbTriggerInitialSensorValue.Value = 0;
            pbTriggerRepeating.Value = 0;
            pbTriggerRepeatingSensor.Value = 0;
            pbTriggerRepeatingSensorLowValue.Value = 0;
            pbTriggerRepeatingSensorHighValue.Value = 0;
            pbTriggerRepeatingSensorValue.Value = 0;

            ClearDataArray();
        }
        private void cbSamplerMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Every group and module tab is hidden first, so only the chosen mode's parts end up
            // visible. No selection (-1) reaches the default case and leaves everything hidden.
            pBarBasicSamplerMode.Value = 0;
            HideBasicSettings();
            HideModules();

            switch ((SamplerMode)cbSamplerMode.SelectedIndex)
            {
                case SamplerMode.SM_USER_DEF:
                    tiSettingsBasicUserDef.Visibility = Visibility.Visible;
                    gbSettingsBasicUserDef.Visibility = Visibility.Visible;

                    // Modules
                    tiSettingsBasicModule.Visibility = Visibility.Visible;
                    tiModuleAquaMate.Visibility = Visibility.Visible;
                    tiModuleAutoSampler8.Visibility = Visibility.Visible;

                    SetImageSource(PreviewImage, "Pics/FC_UserDefined.png");
                    SetImageSource(ZoomImage, "Pics/FC_UserDefined.png");

                    break;

                case SamplerMode.SM_AQUA_MATE:
                    gSensorReadTime.Visibility = Visibility.Visible;

                    // Basics
                    tiSettingsBasicModule.Visibility = Visibility.Visible;
                    gbSettingsBasicAquaMate.Visibility = Visibility.Visible;

                    // Modules
                    tiModuleAquaMate.Visibility = Visibility.Visible;
                    tiModuleAquaMate.IsSelected = true;

                    SetImageSource(PreviewImage, "Pics/FC_AquaMate.png");
                    SetImageSource(ZoomImage, "Pics/FC_AquaMate.png");

                    break;

                case SamplerMode.SM_TREE_FLUX:
                    gSensorReadTime.Visibility = Visibility.Visible;

                    // Basics
                    tiSettingsBasicModule.Visibility = Visibility.Visible;
                    gbSettingsBasicTreeFlux.Visibility = Visibility.Visible;

                    // Modules
                    tiModuleAutoSampler8.Visibility = Visibility.Visible;
                    tiModuleAutoSampler8.IsSelected = true;

                    SetImageSource(PreviewImage, "Pics/FC_TreeFlux.png");
                    SetImageSource(ZoomImage, "Pics/FC_TreeFlux.png");

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Requires gbBasicSettings to have been set by LoadSettingsBasic, otherwise the loop would
        /// hit a null array.
        /// </summary>
        private void HideBasicSettings()
        {
            tiSettingsBasicUserDef.Visibility = Visibility.Collapsed;

            tiSettingsBasicModule.Visibility = Visibility.Collapsed;
            gSensorReadTime.Visibility = Visibility.Collapsed;

            for (int i = 0; i < gbBasicSettings.Count(); i++)
            {
                gbBasicSettings[i].Visibility = Visibility.Collapsed;
            }
        }

        private void tbSettingsBasicSamplerInterval_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Editing a field zeroes the same bar that its save button zeroes before writing; the
            // handlers below follow the same pattern.
            pBarBasicSampleInterval.Value = 0;
        }
        private void tbBasicWarmUp_TextChanged(object sender, TextChangedEventArgs e)
        {
            pBarBasicWarmUp.Value = 0;
        }
        private void tbBasicTimeFour_TextChanged(object sender, TextChangedEventArgs e)
        {
            pBarBasicTimeFour.Value = 0;
        }
        private void tbSettingsBasicTimeFive_TextChanged(object sender, TextChangedEventArgs e)
        {
            pBarBasicTimeFive.Value = 0;
        }
        private void tbBasicReadInterval_TextChanged(object sender, TextChangedEventArgs e)
        {
            pBarBasicReadInterval.Value = 0;
        }
        private void tbBasicSaveInterval_TextChanged(object sender, TextChangedEventArgs e)
        {
            pBarBasicSaveInterval.Value = 0;
        }
        private void btnSettingsBasicSamplerModeSave_Click(object sender, RoutedEventArgs e)
        {
            pBarBasicSamplerMode.Value = 0;
            // The combo index itself is stored as the sampler mode value.
            WriteEEprom((ushort)QueenAdresses.EEPROM_SETTINGS_SAMPLER_MODE, (ushort)cbSamplerMode.SelectedIndex);
        }

        private void btnSettingsBasicSampleIntervalSave_Click(object sender, RoutedEventArgs e)
        {
            pBarBasicSampleInterval.Value = 0;

            // Unparsable text counts as 0, so an empty minute field saves whole hours only.
            int.TryParse(tbSettingsBasicHour.Text, out int hour);
            int.TryParse(tbSettingsBasicMinute.Text, out int minute);

            // For example, 2 hours 30 minutes gives 150. Totals above 65535 wrap when cast to
            // ushort.
            int totalMinutes = (hour * 60) + minute;

            WriteEEprom((ushort)QueenAdresses.EEPROM_SETTINGS_SAMPLE_INTERVALL, (ushort)totalMinutes);
        }
        private void btnSettingsBasicWarmUpSave_Click(object sender, RoutedEventArgs e)
        {
            pBarBasicWarmUp.Value = 0;
            // The raw text goes to the string overload of WriteEEprom; this save and the ones
            // below do no parsing here.
            WriteEEprom((ushort)QueenAdresses.EEPROM_SETTINGS_WARM_UP, tbBasicWarmUp.Text);
        }
        private void btnSettingsBasicSaveInterval_Click(object sender, RoutedEventArgs e)
        {
            pBarBasicSaveInterval.Value = 0;
            WriteEEprom((ushort)QueenAdresses.EEPROM_SETTINGS_SAVE_INTERVAL, tbBasicSaveInterval.Text);
        }
        private void btnSettingsBasicReadInterval_Click(object sender, RoutedEventArgs e)
        {
            pBarBasicReadInterval.Value = 0;
            WriteEEprom((ushort)QueenAdresses.EEPROM_READ_INVERTAL, tbBasicReadInterval.Text);
        }

        private void btnSettingsBasicTimeFour_Click(object sender, RoutedEventArgs e)
        {
            pBarBasicTimeFour.Value = 0;
            WriteEEprom((ushort)QueenAdresses.EEPROM_SETTINGS_TIME_FOR_HIGHRES, tbBasicTimeFour.Text);
        }

        private void btnSettingsBasicTimeFive_Click(object sender, RoutedEventArgs e)
        {
            pBarBasicTimeFive.Value = 0;
            WriteEEprom((ushort)QueenAdresses.EEPROM_SETTINGS_TIME_FOR_LOWRES, tbSettingsBasicTimeFive.Text);
        }

        private void btnSettingsBasicLoad_Click(object sender, RoutedEventArgs e)
        {
            ReadAllSettings();
        }
        private void ReadAllSettings()
        {
            // The UI is reset before the settings file is requested, so stale values are cleared
            // before the device's replies arrive.
            ResetSmartConfig();
            UsbSendCommand(UsbCommands.FC_LOAD_SETTINGS, (byte)StateSDCommands.SD_READ_SETTINGS_FILE);
        }

        private void tbSettingsTimeOffset_TextChanged(object sender, TextChangedEventArgs e)
        {
            pbSettingsTimeOffset.Value = 0;
        }

        private void btnSettingsTimeOffset_Click(object sender, RoutedEventArgs e)
        {
            pbSettingsTimeOffset.Value = 0;

            // Parse the input values
            short.TryParse(tbSettingsTimeOffset.Text, out var hourInput);

            // Convert to unsigned value.
            ushort result = (ushort)(hourInput + 32768);

            WriteEEprom((ushort)QueenAdresses.EEPROM_TIME_ZONE, result);
        }

        private void tbSettingsBasicSensorReadTime_TextChanged(object sender, TextChangedEventArgs e)
        {
            pbSettingsBasicSensorReadTime.Value = 0;
        }

        private void btnSettingsBasicSensorReadTime_Click(object sender, RoutedEventArgs e)
        {
            pbSettingsBasicSensorReadTime.Value = 0;

            WriteEEprom((ushort)QueenAdresses.EEPROM_SETTINGS_SENSOR_READ_TIME, tbSettingsBasicSensorReadTime.Text);
        }

        private void btnTrigger_Click(object sender, RoutedEventArgs e)
        {
            pbTriggerInitial.Value = 0;
            pbTriggerRepeating.Value = 0;

            // The initial trigger index goes in the high byte and the repeating index in the low
            // byte. For example, Time based (1) and Sensor based (2) give 0x0102 = 258, saved at
            // the initial trigger address.
            ushort selection = ConvertTwoUint8ToUint16((byte)cbTriggerInitial.SelectedIndex, (byte)cbTriggerRepeating.SelectedIndex);

            WriteEEprom((ushort)QueenAdresses.EEPROM_SETTINGS_TRIGGER_INITIAL, selection);
        }

        private void cbTriggerInitial_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            pbTriggerInitial.Value = 0;
            // Shows the time grid, the sensor grid or both, according to the chosen condition. No
            // selection (-1) falls to the default case and hides both. Only the initial trigger's
            // grids are handled here.
            switch ((TriggerCondition)cbTriggerInitial.SelectedIndex)
            {
                case TriggerCondition.INSTANT:
                    gTriggerInitialTime.Visibility = Visibility.Collapsed;
                    gTriggerInitialSensor.Visibility = Visibility.Collapsed;
                    break;

                case TriggerCondition.TIME_BASED:
                    gTriggerInitialTime.Visibility = Visibility.Visible;
                    gTriggerInitialSensor.Visibility = Visibility.Collapsed;
                    break;

                case TriggerCondition.SENSOR_BASED:
                    gTriggerInitialTime.Visibility = Visibility.Collapsed;
                    gTriggerInitialSensor.Visibility = Visibility.Visible;
                    break;
                case TriggerCondition.TIME_AND_SENSOR:
                    gTriggerInitialTime.Visibility = Visibility.Visible;
                    gTriggerInitialSensor.Visibility = Visibility.Visible;
                    break;
                default:
                    gTriggerInitialTime.Visibility = Visibility.Collapsed;
                    gTriggerInitialSensor.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        #endregion
    }
}
