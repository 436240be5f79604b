using System.Windows;
using System.Windows.Controls;
using System.IO.Ports;
using libTeensySharp;
using ScottPlot;
using ScottPlot.Statistics;
using Microsoft.Win32;
using System.Linq;
using System.Security.Cryptography;
using System.IO;
using Windows.UI.Core;
using System.Windows.Input;
using System;
using System.Diagnostics;
using MQTTnet.Client.Options;
using MQTTnet.Client;
using MQTTnet;
using System.Security.Cryptography.X509Certificates;
using System.Security;
using static System.Net.Mime.MediaTypeNames;
using static libTeensySharp.TeensySharp;

using Windows.UI;
using System.Windows.Media.Media3D;
using static System.Formats.Asn1.AsnWriter;
using System.Security.Authentication;
using System.Windows.Markup;

namespace SmartConfig_WPF
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Returns decimal digit i of n, counting from the units at i = 0. For example, n = 4732
        /// and i = 2 gives 4732 / 100 = 47.32, truncated to 47, and 47 % 10 = 7. A negative n
        /// yields a negative or zero digit.
        /// </summary>
        private int int_digit(int n, int i)
        {
            return (int)(n / Math.Pow(10, i)) % 10;
        }
        #pragma warning restore CS8604 // Mögliches Nullverweisargument.

        // ########################################################################################################
        // ##  Clickevents - MainMenu ############################################################################
        // ########################################################################################################

        private void btnLoggedData_Click(object sender, RoutedEventArgs e)
        {
            tcMain.SelectedItem = tiData;
        }

        private void btnDeployment_Click(object sender, RoutedEventArgs e)
        {
            tcSubMenu.SelectedItem = tiMenuDeploy;
            tcMain.SelectedItem = tiDeploy;
        }
        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            tcSubMenu.SelectedItem = tiMenuSettings;
            tcMain.SelectedItem = tiSettings;
            tcSettings.SelectedItem = tiSettingsHome;
        }

        // ########################################################################################################
        // ##  Refresh - Data ####################################################################################
        // ########################################################################################################
        private void lbDataStorage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When the switch below hits its default branch (including index -1 after the
            // selection is cleared), _idx is never assigned. It stays 0, so the buttons take the
            // case-0 state: delete enabled, download disabled.
            byte _idx = 0;
            dataStorageIndex = lbDataStorage.SelectedIndex;
            switch (lbDataStorage.SelectedIndex)
            {
                case 0:
                    {
                        _idx = 0;
                        lblFileDescription.Text = "The selected options allows to delete all files but the \"User defined Program\" and the \"RS 232 Header\" files ";
                        break;
                    }
                case 1:
                    {
                        _idx = 1;
                        lblFileDescription.Text = "The \"User defined Program\" stores the code for the User defined Mode.";
                        break;
                    }
                case 2:
                    {
                        _idx = 2;
                        lblFileDescription.Text = "Stores all collected data since the last erase! Should be downloaded and eraesed regulary.";
                        break;
                    }
                case 3:
                    {
                        _idx = 2;
                        lblFileDescription.Text = "Stores an average build according to the settings";
                        break;
                    }
                case 4:
                    {
                        _idx = 1;
                        lblFileDescription.Text = "Stores temporarly data till the transmitter establishs a connection";
                        break;
                    }
                case 5:
                    {
                        _idx = 1;
                        lblFileDescription.Text = "A temporary file storing the past data till transmitter is ready to send";
                        break;
                    }
                case 6:
                    {
                        _idx = 1;
                        lblFileDescription.Text = "Stores the variable header for the connected RS 232 sensor";
                        break;
                    }
                case 7:
                    {
                        _idx = 1;
                        lblFileDescription.Text = "Stores the SDI-12 commands for connected sensors";
                        break;
                    }
                default:
                    {
                        lblFileDescription.Text = "No File informations ";
                        break;
                    }
            }
            // Groups 1 and 2 currently set identical button states. Upload is disabled in every
            // branch.
            switch (_idx)
            {
                case 0:
                    {
                        this.btnDelete.IsEnabled = true;
                        this.btnDownload.IsEnabled = false;
                        this.btnUpload.IsEnabled = false;
                        break;
                    }
                case 1:
                    {
                        this.btnDelete.IsEnabled = true;
                        this.btnDownload.IsEnabled = true;
                        this.btnUpload.IsEnabled = false;
                        break;
                    }
                case 2:
                    {
                        this.btnDelete.IsEnabled = true;
                        this.btnDownload.IsEnabled = true;
                        this.btnUpload.IsEnabled = false;
                        break;
                    }
                default:
                    {
                        this.btnDelete.IsEnabled = false;
                        this.btnDownload.IsEnabled = false;
                        this.btnUpload.IsEnabled = false;
                        break;
                    }
            }
        }
        private void btnSdInfo_Click(object sender, RoutedEventArgs e)
        {
            ClearSdResponse();
            SendToSampler("SD,info");
        }
        private void ClearSdResponse()
        {
            // Dispatcher.Invoke runs the clear on the UI thread, so this is also usable from
            // threads that are not the UI thread.
            base.Dispatcher.Invoke((Action)(() =>
            {
                this.tbSdResponse.Text = "";
            }));
        }
        private void btnUpload_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnDownload_Click(object sender, RoutedEventArgs e)
        {
            ClearSdResponse();
            string? set = lblFooterSerialNumber.Content.ToString();
            String _date_time = DateTime.Now.ToString("yyyy_MM_dd");
            fileName = lbDataStorage.SelectedItem.ToString();
            // If the list holds ListBoxItem objects, ToString returns
            // "System.Windows.Controls.ListBoxItem: " followed by the content. That prefix is 37
            // characters, so this keeps only the file name. Text shorter than 37 characters
            // throws, and so does a null SelectedItem.
            fileName = fileName.Substring(37);
            // The default name is the date as yyyy_MM_dd, then the footer serial number, then the
            // file name, joined by underscores.
            string _defaultFilename = _date_time + "_" + set + "_" + fileName;
            
            // The slider value is truncated to a byte. A value of 0 omits the speed argument, so
            // index 2 with speed 3 sends "SD,save 2,3", while speed 0 sends "SD,save 2".
            fastRead = (byte)sDownloadSpeed.Value;
            // dataStorageIndex is the raw list position, not _idx. The device receives the list
            // index directly, so the list order must match the device's file numbering.
            dataOUT = "SD,save " + dataStorageIndex.ToString();
            if (fastRead > 0)
            {
                dataOUT = dataOUT + ",";
                dataOUT = dataOUT + fastRead.ToString();
            }
            showSaveDialog(dataOUT, _defaultFilename);
            
        }
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            ClearSdResponse();
            // Index 0 is the "all files" entry described above. Sending it requests deletion of
            // every file except the user program and the RS 232 header.
            SendToSampler("SD,delete " + dataStorageIndex.ToString());
        }
        private void showSaveDialog(string SendToSerial, string _fileName)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = _fileName;
            saveFileDialog.Title = "Save file";
            saveFileDialog.Filter = "TXT files|*.txt|CSV files|*.csv";

            // Show save file dialog box
            Nullable<bool> result = saveFileDialog.ShowDialog();
            // Process save file dialog box results
            if (result == true)
            {
                // path is set before the request goes out, so it already holds the chosen target
                // when the reply arrives. If the dialog is cancelled, nothing is sent and path is
                // unchanged.
                path = saveFileDialog.FileName;
                SendToSampler(SendToSerial);
            }
        }
        /// <summary>
        /// All the Load* helpers fill combo boxes with Items.Add. This method must run only once,
        /// or every list shows its entries twice.
        /// </summary>
        private void LoadSettings()
        {
            LoadSettingsBasic();
            LoadSettingsBasicUserDef();
            LoadSettingsSensor();
            LoadSettingsOutput();
            LoadSettingsTelemetry();
            LoadSettingsAdvanced();
        }
        private void ClearProgressBarSettings()
        {
            ClearProgressBarSettingsBasic();
            ClearProgressBarSettingsUserDef();
            ClearProgressBarSettingsSensor();
            ClearProgressBarSettingsOutput();
            ClearProgressBarSettingsTelemetry();
            ClearProgressBarSettingsAdavanced();
        }

        private void btnTelemtrySettings_Click(object sender, RoutedEventArgs e)
        {
            tcMain.SelectedItem = tiSettings;
            tcSettings.SelectedItem = tiSettingsTelemetry;
        }

        private void btnBasicSettings_Click(object sender, RoutedEventArgs e)
        {
            tcMain.SelectedItem = tiSettings;
            tcSettings.SelectedItem = tiSettingsBasics;
        }

        private void btnSensorSettings_Click(object sender, RoutedEventArgs e)
        {
            tcMain.SelectedItem = tiSettings;
            tcSettings.SelectedItem = tiSettingsSensor;
        }

        private void btnOutputSettings_Click(object sender, RoutedEventArgs e)
        {
            tcMain.SelectedItem = tiSettings;
            tcSettings.SelectedItem = tiSettingsOutput;
        }

        private void btnAdvancedSettings_Click(object sender, RoutedEventArgs e)
        {
            tcMain.SelectedItem = tiSettings;
            tcSettings.SelectedItem = tiSettingsAdvanced;
        }

        private void LoadSettingsBasic()
        {
            // Each mode's position in this list is the number written to the device by
            // btnSettingsBasicSamplerModeSave. Items.Add appends, so calling this again duplicates
            // every entry.
            cbSamplerMode.Items.Add("User defined");
            cbSamplerMode.Items.Add("MultiSensor");
            cbSamplerMode.Items.Add("AquaMate (V2)");
            cbSamplerMode.Items.Add("BubbleCatcher (V2)");
            // Setting SelectedIndex raises cbSamplerMode_SelectionChanged, so the MultiSensor
            // labels and group visibility are applied at load.
            cbSamplerMode.SelectedIndex = 1;
        }
        private void ClearProgressBarSettingsBasic()
        {
            this.pBarBasicTimeOne.Value = 0;
            this.pBarBasicTimeTwo.Value = 0;
            this.pBarBasicTimeThree.Value = 0;
            this.pBarBasicTimeFour.Value = 0;
            this.pBarBasicTimeFive.Value = 0;
            this.pbSettingsBasicAveraging.Value = 0;
            this.pBarBasicReadInterval.Value = 0;
            this.pBarBasicSampleInterval.Value = 0;
            this.pBarBasicSamplerMode.Value = 0;
            this.pBarBasicSaveInterval.Value = 0;
            this.pBarBasicWarmUp.Value = 0;
            this.pbSettingsTimeOffset.Value = 0;
        }
        private void cbSamplerMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any change of mode resets its progress bar to 0 until the mode is saved again. The
            // text-changed handlers below do the same for their fields.
            this.pBarBasicSamplerMode.Value = 0;
            // Labels change only for modes 1 and 3. Modes 0 and 2 keep whatever labels the
            // previously selected mode set.
            ChangeBasicSpecificSettings();
            switch (cbSamplerMode.SelectedIndex)
            {
                case 0:
                    {
                        // Cases 0 and 2 leave gbSettingsBasicTimeFour as the previous mode set it.
                        this.tiSettingsBasicUserDef.Visibility = Visibility.Visible;
                        this.gbSettingsBasicOutput.Visibility = Visibility.Hidden;
                        this.gbSettingsBasicTimeFive.Visibility = Visibility.Hidden;
                        break;
                    }
                case 1:
                    {
                        this.tiSettingsBasicUserDef.Visibility = Visibility.Hidden;
                        this.gbSettingsBasicOutput.Visibility = Visibility.Visible;
                        this.gbSettingsBasicTimeFour.Visibility= Visibility.Hidden;
                        this.gbSettingsBasicTimeFive.Visibility= Visibility.Hidden;
                        this.gbSettingsBasicTimeFour.Visibility = Visibility.Hidden;
                        break;
                    }
                case 2:
                    {
                        this.tiSettingsBasicUserDef.Visibility= Visibility.Hidden;
                        this.gbSettingsBasicOutput.Visibility = Visibility.Hidden;
                        this.gbSettingsBasicTimeFive.Visibility= Visibility.Visible;
                        break;
                    }
                case 3:
                    {
                        this.tiSettingsBasicUserDef.Visibility = Visibility.Hidden;
                        this.gbSettingsBasicOutput.Visibility= Visibility.Visible;
                        this.gbSettingsBasicTimeFour.Visibility = Visibility.Visible;
                        this.gbSettingsBasicTimeFive.Visibility = Visibility.Visible;
                        break;
                    }
            }
        }
        private void ChangeBasicSpecificSettings()
        {
            switch (cbSamplerMode.SelectedIndex)
            {
                case 1:
                    {
                        this.lblBasicTimeOne.Content = "Pump time";
                        this.lblBasicTimeTwo.Content = "Wipe time";
                        this.lblBasicTimeThree.Content = "Drain time";
                        this.lblBasicTimeOneUnit.Content = "second(s)";
                        this.lblBasicTimeTwoUnit.Content = "second(s)";
                        this.lblBasicTimeThreeUnit.Content = "second(s)";
                        this.gbSettingsBasicOutput.Header = "Basic Output settings";
                        break;
                    }
                case 3:
                    {
                        this.gbSettingsBasicOutput.Header = "Basic BubbleCatcher settings";
                        this.lblBasicTimeOne.Content = "Sensor read time";
                        this.lblBasicTimeTwo.Content = "Close volume ";
                        this.lblBasicTimeThree.Content = "Open volume";
                        this.lblBasicTimeFour.Content = "Warm up gas";
                        this.lblBasicTimeFive.Content = "Max open time";
                        this.lblBasicTimeOneUnit.Content = "second(s)";
                        this.lblBasicTimeTwoUnit.Content = "unit(s)";
                        this.lblBasicTimeThreeUnit.Content = "unit(s)";
                        this.lblBasicTimeFourUnit.Content = "second(s)";
                        this.lblBasicTimeFiveUnit.Content = "second(s)";
                        break;
                    }
            }
        }
        private void tbSettingsBasicSamplerInterval_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.pBarBasicSampleInterval.Value = 0;
        }
        private void tbBasicWarmUp_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.pBarBasicWarmUp.Value = 0;
        }

        private void tbBasicTimeOne_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.pBarBasicTimeOne.Value = 0;
        }

        private void tbBasicTimeTwo_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.pBarBasicTimeTwo.Value = 0;
        }

        private void tbBasicTimeThree_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.pBarBasicTimeThree.Value = 0;
        }
        private void tbBasicTimeFour_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.pBarBasicTimeFour.Value = 0;
        }
        private void tbSettingsBasicTimeFive_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.pBarBasicTimeFive.Value = 0;
        }
        private void tbBasicReadInterval_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.pBarBasicReadInterval.Value = 0;
        }
        private void tbBasicSaveInterval_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.pBarBasicSaveInterval.Value = 0;
        }
        private void btnSettingsBasicSamplerModeSave_Click(object sender, RoutedEventArgs e)
        {
            this.pBarBasicSamplerMode.Value = 0;
            // The command is the EEPROMwrite prefix, the address, a comma, then the value. Here
            // the address is 0 and the value is the mode index, for example prefix + "0,3" for
            // BubbleCatcher.
            dataOUT = libTeensySharp.Program.EEPROMwrite + "0,";
            dataOUT += cbSamplerMode.SelectedIndex.ToString();
            bool modeAllowed = false;
            // Modes 2 and 3 are sent only when the selected port text contains "V2". Otherwise
            // nothing is written. The message box appears only while connected, so an unconnected
            // attempt is dropped silently.
            if (cbSamplerMode.SelectedIndex > 1)
            {
                if (cbSubMenuComport.Text.Contains("V2")) { modeAllowed = true; }
                else
                {
                    if (libTeensySharp.Program.connected && !modeAllowed)
                    { System.Windows.MessageBox.Show("The connected hardware version of the logger does not support this mode!",
                        "Terminated request!", MessageBoxButton.OK, MessageBoxImage.Information); }
                }
            }
            else { modeAllowed = true; }
            if (modeAllowed) { SendToSampler(dataOUT); }
        }
        private void btnSettingsBasicSampleIntervalSave_Click(object sender, RoutedEventArgs e)
        {
            this.pBarBasicSampleInterval.Value = 0;
            dataOUT = libTeensySharp.Program.EEPROMwrite + "2,";
            int.TryParse(tbSettingsBasicHour.Text, out int _hour);
            int.TryParse(tbSettingsBasicMinute.Text, out int _minute);
            // The interval is sent in minutes. For example, 1 h and 30 min gives 90. A field that
            // fails to parse counts as 0, so an empty hour box with 15 minutes sends 15.
            dataOUT += (_hour * 60 + _minute).ToString();
            {
                SendToSampler(dataOUT);
            }
        }

        private void btnSettingsBasicWarmUpSave_Click(object sender, RoutedEventArgs e)
        {
            this.pBarBasicWarmUp.Value = 0;
            dataOUT = libTeensySharp.Program.EEPROMwrite + "168,";
            // The text is sent exactly as typed. An empty box produces a command ending in the
            // comma after the address. The other single-value saves below follow the same rule.
            dataOUT += tbBasicWarmUp.Text;

            {
                SendToSampler(dataOUT);
            }
        }

        private void btnSettingsBasicSaveInterval_Click(object sender, RoutedEventArgs e)
        {
            this.pBarBasicSaveInterval.Value = 0;
            dataOUT = libTeensySharp.Program.EEPROMwrite + "160,";
            dataOUT += tbBasicSaveInterval.Text;
            {
                SendToSampler(dataOUT);
            }
        }

        private void btnSettingsBasicReadInterval_Click(object sender, RoutedEventArgs e)
        {
            this.pBarBasicReadInterval.Value = 0;
            dataOUT = libTeensySharp.Program.EEPROMwrite + "146,";
            dataOUT += tbBasicReadInterval.Text;

            {
                SendToSampler(dataOUT);
            }
        }

        private void btnSettingsBasicTimeThree_Click(object sender, RoutedEventArgs e)
        {
            this.pBarBasicTimeThree.Value = 0;
            dataOUT = libTeensySharp.Program.EEPROMwrite + "164,";
            dataOUT += tbBasicTimeThree.Text;
            {
                SendToSampler(dataOUT);
            }
        }

        private void btnSettingsBasicTimeFour_Click(object sender, RoutedEventArgs e)
        {
            this.pBarBasicTimeFour.Value = 0;
            dataOUT = libTeensySharp.Program.EEPROMwrite + "182,";
            dataOUT += tbBasicTimeFour.Text;

            {
                SendToSampler(dataOUT);
            }
        }
        private void btnSettingsBasicTimeFive_Click(object sender, RoutedEventArgs e)
        {
            this.pBarBasicTimeFive.Value = 0;
            dataOUT = libTeensySharp.Program.EEPROMwrite + "180,";
            dataOUT += tbSettingsBasicTimeFive.Text;
            {
                SendToSampler(dataOUT);
            }
        }

        private void btnSettingsBasicTimeTwo_Click(object sender, RoutedEventArgs e)
        {
            this.pBarBasicTimeTwo.Value = 0;
            dataOUT = libTeensySharp.Program.EEPROMwrite + "174,";
            dataOUT += tbBasicTimeTwo.Text;

            {
                SendToSampler(dataOUT);
            }
        }

        private void btnSettingsBasicTimeOne_Click(object sender, RoutedEventArgs e)
        {
            this.pBarBasicTimeOne.Value = 0;
            dataOUT = libTeensySharp.Program.EEPROMwrite + "162,";
            dataOUT += tbBasicTimeOne.Text;

            {
                SendToSampler(dataOUT);
            }
        }

        private void btnSettingsBasicLoad_Click(object sender, RoutedEventArgs e)
        {
            ClearProgressBarSettingsBasic();
            // The basic settings are requested again with "tryToConnect", after the progress bars
            // are cleared.
            SendToSampler("tryToConnect");
        }

        private void tbSettingsTimeOffset_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.pbSettingsTimeOffset.Value = 0;
        }

        private void btnSettingsTimeOffset_Click(object sender, RoutedEventArgs e)
        {
            this.pbSettingsTimeOffset.Value = 0;
            dataOUT = libTeensySharp.Program.EEPROMwrite + "196,";
            dataOUT += tbSettingsTimeOffset.Text;

            {
                SendToSampler(dataOUT);
            }
        }
        private void tbSettingsBasicAveraging_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.pbSettingsBasicAveraging.Value = 0;
        }
        private void btnSettingsBasicAveraging_Click(object sender, RoutedEventArgs e)
        {
            this.pbSettingsBasicAveraging.Value = 0;
            dataOUT = libTeensySharp.Program.EEPROMwrite + "140,";
            dataOUT += tbSettingsBasicAveraging.Text;

            {
                SendToSampler(dataOUT);
            }
        }
        private void LoadSettingsBasicUserDef()
        {
            // Each entry's position equals its F number, and index 0 is the empty "no function"
            // entry. cbUserDefFunction_SelectionChanged switches on this same index, so inserting
            // or reordering entries shifts every case there.
            string[] functions = { "", "F1    End program", "F2    Got to Line", "F3    Delay", "F4    Wait till next alarm",
                "F5    Switch module", "F6    Switch sensor", "F7    Switch output", "F8    Read sensor", "F9    Send data",
                "F10  Send basic telemetry", "F11  Send clean command", "F12  Check trigger / Set sub program", "F13  End sub program"};
            foreach (string fct in functions)
            {
                this.cbUserDefFunction.Items.Add(fct);
            }
            this.cbUserDefFunction.SelectedIndex = 0;
            this.cbUserDefPolarity.Items.Add("normal");
            this.cbUserDefPolarity.Items.Add("inverted");
            this.cbUserDefPolarity.SelectedIndex = 0;
            this.cbUserDefState.Items.Add("off");
            this.cbUserDefState.Items.Add("on");
            this.cbUserDefState.SelectedIndex = 0;
        }

        private void ClearProgressBarSettingsUserDef()
        {
            pbUserDef.Value = 0;
        }

        private void btnUserDefSave_Click(object sender, RoutedEventArgs e)
        {
            pbUserDef.Value = 0;

            // The order matters. The stored program is deleted first, then each line is appended,
            // then it is reloaded. Every line sent after the delete adds to a fresh program.
            dataOUT = "SD,Config,delete";
            {
                SendToSampler(dataOUT);
            }
            // If the text uses "\r\n" line breaks, every line except the last still ends in '\r'
            // and is sent that way. A blank line is then a lone '\r', which the length check
            // drops.
            string[] lines = (tbUserDefCode.Text).Split('\n');
            foreach (string line in lines)
            {
                if (line.Length > 1)
                {
                    dataOUT = "SD,Config,save,";
                    dataOUT += line;
                    SendToSampler(dataOUT);
                }
            }
            // The editor is cleared before the load request is sent.
            tbUserDefCode.Clear();
            dataOUT = "SD,Config,load";
            {
                SendToSampler(dataOUT);

            }
        }

        private void btnUserDefLoad_Click(object sender, RoutedEventArgs e)
        {
            pbUserDef.Value = 0;
            dataOUT = "SD,Config,load";
            SendToSampler(dataOUT);
        }

        private void tbUserDefCode_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            pbUserDef.Value = 0;
            if (e.Key == Key.Enter) { AddLineNumbers(); }
        }
        public void AddLineNumbers()
        {
            // Runs through the dispatcher so the text boxes are touched only on the UI thread. The
            // method is public and may be called from elsewhere.
            base.Dispatcher.Invoke(() =>
            {
                pbUserDef.Value = 0;
                // The line-number column gets one entry per line, including blank ones. The
                // comment column gets one entry per line, taken from the function number before
                // the first comma.
                string[] lines = tbUserDefCode.Text.Split('\n');
                this.tbUserDefLine.Text = "";
                this.tbUserDefComment.Text = "";
                int i = 0;
                string s_help = null;
                foreach (string line in lines)
                {
                    this.tbUserDefLine.Text += (i + 1).ToString() + "\n";
                    i++;
                    string[] split = line.Split(new Char[] { ',', '\n' });
                    int ret = 0;
                    if (split[0].Length > 1)
                    {
                        if (split[0].Contains("F"))
                        {
                            // Contains("F") is not a prefix test. Substring(1) always drops the
                            // first character, whatever it is. int.TryParse accepts trailing white
                            // space, so "F1\r" with no comma still parses as 1.
                            if (int.TryParse(split[0].Substring(1), out ret))
                            {
                                switch (ret)
                                {
                                    case 1:
                                        { s_help = "end program\n"; break; }
                                        ;
                                    case 2:
                                        { s_help = "loop over\n"; break; }
                                        ;
                                    case 3:
                                        { s_help = "delay\n"; break; }
                                        ;
                                    case 4:
                                        { s_help = "wait for next alarm\n"; break; }
                                        ;
                                    case 5:
                                        { s_help = "switch module\n"; break; }
                                        ;
                                    case 6:
                                        { s_help = "switch sensor\n"; break; }
                                        ;
                                    case 7:
                                        { s_help = "switch output\n"; break; }
                                        ;
                                    case 8:
                                        { s_help = "read sensor\n"; break; }
                                        ;
                                    case 9:
                                        { s_help = "send data\n"; break; }
                                        ;
                                    case 10:
                                        { s_help = "send basic telemetry\n"; break; }
                                        ;
                                    case 11:
                                        { s_help = "clean command\n"; break; }
                                        ;
                                    case 12:
                                        { s_help = "check trigger\n"; break; }
                                        ;
                                    case 13:
                                        { s_help = "end trigger function\n"; break; }
                                        ;
                                    default:
                                        { s_help = "unknown\n"; break; }
                                        ;
                                }
                            }
                            else { s_help = "unknown\n"; }
                        }
                        else { s_help = "unknown\n"; }
                    }
                    else if (split[0].Length > 2) { s_help = "ERROR?\n"; }
                    else { s_help = ""; }

                    this.tbUserDefComment.Text += s_help;
                }
                ScrollUserDefChanged();
            });
        }

        private void svUserDefCode_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollUserDefChanged();
        }
        private void ScrollUserDefChanged()
        {
            // The line-number and comment panes follow the code pane's vertical offset so the
            // three columns scroll together.
            svUserDefLine.ScrollToVerticalOffset(double.Parse(svUserDefCode.VerticalOffset.ToString()));
            svUserDefComment.ScrollToVerticalOffset(double.Parse(svUserDefCode.VerticalOffset.ToString()));
        }

        private void cbUserDefFunction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (cbUserDefFunction.SelectedIndex)
            {
                case 1: { SwitchUserDefFunction("End program", "Time [s]", Visibility.Visible, Visibility.Hidden, Visibility.Hidden, Visibility.Visible, Visibility.Hidden); break; }
                case 2:
                    { SwitchUserDefFunction("Go to line", "Line", Visibility.Visible, Visibility.Hidden, Visibility.Hidden, Visibility.Visible, Visibility.Hidden); break; }
                case 3: { SwitchUserDefFunction("Delay", "Time [s]", Visibility.Visible, Visibility.Hidden, Visibility.Hidden, Visibility.Visible, Visibility.Hidden); break; }
                case 4: { SwitchUserDefFunction("Wait till next alarm", "", Visibility.Hidden, Visibility.Hidden, Visibility.Hidden, Visibility.Visible, Visibility.Hidden); break; }
                case 5:
                    {
                        SwitchUserDefFunction("Switch module", "Time [s]", Visibility.Visible, Visibility.Visible, Visibility.Hidden,
                             Visibility.Visible, Visibility.Hidden);
                        break;
                    }
                case 6:
                    {
                        SwitchUserDefFunction("Switch sensor", "Time [s]", Visibility.Visible, Visibility.Visible, Visibility.Hidden,
                             Visibility.Visible, Visibility.Hidden);
                        break;
                    }
                case 7:
                    { SwitchUserDefFunction("Switch output", "Time [s]", Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible); break; }
                case 8: { SwitchUserDefFunction("Read sensor", "Time [s]", Visibility.Visible, Visibility.Hidden, Visibility.Hidden, Visibility.Visible, Visibility.Hidden); break; }
                case 9: { SwitchUserDefFunction("Send data", "Time [s]", Visibility.Visible, Visibility.Hidden, Visibility.Hidden, Visibility.Visible, Visibility.Hidden); break; }
                case 10:
                    {
                        SwitchUserDefFunction("Send basic telemtry", "Time [s]", Visibility.Visible, Visibility.Hidden, Visibility.Hidden, Visibility.Visible, Visibility.Hidden);
                        break;
                    }
                case 11: { SwitchUserDefFunction("Send clean command", "Time [s]", Visibility.Visible, Visibility.Hidden, Visibility.Hidden, Visibility.Visible, Visibility.Hidden); break; }
                case 12:
                    {
                        SwitchUserDefFunction("Check trigger", "", Visibility.Hidden, Visibility.Hidden, Visibility.Hidden, Visibility.Visible, Visibility.Hidden);
                        break;
                    }
                case 13:
                    {
                        SwitchUserDefFunction("End sub program", "Time [s]", Visibility.Visible, Visibility.Hidden, Visibility.Hidden, Visibility.Visible, Visibility.Hidden);
                        break;
                    }
                default:
                    {
                        // Index 0 is the empty entry, and -1 means no selection. Both hide every
                        // input.
                        SwitchUserDefFunction("None", "", Visibility.Hidden, Visibility.Hidden, Visibility.Hidden, Visibility.Hidden, Visibility.Hidden);
                        break;
                    }
            }
        }

        /// <summary>
        /// _state controls the time field, and _state1 to _state4 control parameters 1 to 4 in that
        /// order. Only "Switch output" shows all four parameters, and only the empty entry hides
        /// parameter 3.
        /// </summary>
        private void SwitchUserDefFunction(string _function, string _time, Visibility _state, Visibility _state1, Visibility _state2,
             Visibility _state3, Visibility _state4)
        {
            this.gbUserDefFuntion.Header = "Function: " + _function;
            ShowUserDefTime(_time, _state);
            ShowUserParameter1(_state1);
            ShowUserParameter2(_state2);
            ShowUserParameter3(_state3);
            ShowUserParameter4(_state4);
        }
    }
}
