/*
 * Drives main-menu navigation, the basic settings page and the editor for the user-defined sampler
 * program. The menu buttons switch several tab controls together. Each basic-settings button
 * builds a write command in the shared dataOUT field from the Program.EEPROMwrite prefix, a fixed
 * field number and the raw text box content, then hands it to SendToSampler. The program editor
 * saves to and reloads from the SD program file, and rebuilds a line-number column and a comment
 * column that AddLineNumbers fills and ScrollUserDefChanged keeps scrolled level with the code.
 */
using System.Windows;
using System.Windows.Controls;
using System.IO.Ports;
using ScottPlot;
using ScottPlot.Statistics;
using Microsoft.Win32;
using System.Linq;
using System.Security.Cryptography;
using System.IO;
using System.Windows.Input;
using System;
using System.Diagnostics;
using MQTTnet;
using System.Security.Cryptography.X509Certificates;
using System.Security;
using static System.Net.Mime.MediaTypeNames;

using System.Windows.Media.Media3D;
using static System.Formats.Asn1.AsnWriter;
using System.Security.Authentication;
using System.Windows.Markup;

namespace SmartConfig_WPF
{
    public partial class MainWindow : Window
    {
        #pragma warning restore CS8604 // Mögliches Nullverweisargument.

        // ########################################################################################################
        // ##  Clickevents - MainMenu ############################################################################
        // ########################################################################################################

        private void btnDeployment_Click(object sender, RoutedEventArgs e)
        {
            // The sub-menu tab and the main tab are selected as a pair, so the menu strip and the
            // content area always show the same section.
            tcSubMenu.SelectedItem = tiMenuDeploy;
            tcMain.SelectedItem = tiDeploy;
        }
        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            // The settings section also resets its inner tab control, so each visit opens on the
            // settings home page instead of the page last viewed.
            tcSubMenu.SelectedItem = tiMenuSettings;
            tcMain.SelectedItem = tiSettings;
            tcSettings.SelectedItem = tiSettingsHome;
        }

        // ########################################################################################################
        // ##  Refresh - Data ####################################################################################
        // ########################################################################################################
        private void showSaveDialog(string SendToSerial, string _fileName)
        {
            // The SendToSerial argument takes no part in the dialog or the request; the default
            // file name and the TXT/CSV filter come from the other argument and fixed text.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = _fileName;
            saveFileDialog.Title = "Save file";
            saveFileDialog.Filter = "TXT files|*.txt|CSV files|*.csv";

            // Show save file dialog box
            Nullable<bool> result = saveFileDialog.ShowDialog();
            // Process save file dialog box results
            if (result == true)
            {
                // The chosen file name is stored only in the shared path field, because the export
                // request below carries nothing but the command bytes. If the dialog is cancelled
                // (result false or null), nothing is sent and path keeps its previous value.
                path = saveFileDialog.FileName;
                // Both enum values are cast to byte because UsbSendCommand takes the command and
                // its subcommand as raw bytes.
                UsbSendCommand(UsbCommands.USB_CMD_EEPROM, (byte)EepromSubCommand.EEPROM_CMD_EXPORT);
            }
        }
        private void ClearProgressBarSettings()
        {
            // Delegates to one helper per settings page, so a new settings page needs its own
            // clear helper added to this list.
            ClearProgressBarSettingsBasic();
            ClearProgressBarSettingsUserDef();
            ClearProgressBarSettingsSensor();
            ClearProgressBarSettingsOutput();
            ClearProgressBarSettingsTelemetry();
            ClearProgressBarSettingsAdavanced();
        }

        private void ClearProgressBarSettingsBasic()
        {
            // Zeroes every progress bar on the basic page, including the averaging and time offset
            // bars, which do not follow the pBarBasic naming.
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
        private void ChangeBasicSpecificSettings()
        {
            // Only sampler modes 1 and 3 relabel the fields; any other index leaves the labels as
            // they are. For example, switching from mode 3 to mode 1 rewrites labels one to three
            // and the header, while labels four and five keep "Warm up gas" and "Max open time".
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
                        // This mode relabels all five time fields, while mode 1 touches only the
                        // first three.
                        this.gbSettingsBasicOutput.Header = "Basic BubbleCatcher settings";
                        this.lblBasicTimeOne.Content = "Sensor read time";
                        this.lblBasicTimeTwo.Content = "Close volume ";
                        this.lblBasicTimeThree.Content = "Open volume";
                        this.lblBasicTimeFour.Content = "Warm up gas";
                        this.lblBasicTimeFive.Content = "Max open time";
                        this.lblBasicTimeOneUnit.Content = "second(s)";
                        // The two volume fields use "unit(s)" rather than seconds, so their values
                        // are not durations.
                        this.lblBasicTimeTwoUnit.Content = "unit(s)";
                        this.lblBasicTimeThreeUnit.Content = "unit(s)";
                        this.lblBasicTimeFourUnit.Content = "second(s)";
                        this.lblBasicTimeFiveUnit.Content = "second(s)";
                        break;
                    }
            }
        }

        private void tbBasicTimeOne_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Editing the value zeroes its bar, so a full bar never stands for text that has not
            // been sent yet.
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

        private void btnSettingsBasicTimeThree_Click(object sender, RoutedEventArgs e)
        {
            this.pBarBasicTimeThree.Value = 0;
            // The command is the EEPROMwrite prefix, the field number 164 and a comma, followed by
            // the text as typed. For example, "30" gives the prefix plus "164,30". No trimming or
            // checking is done here, so an empty box sends the prefix plus "164,".
            dataOUT = Program.EEPROMwrite + "164,";
            dataOUT += tbBasicTimeThree.Text;
            {
                // The braces form a plain block with no condition, so the send always runs.
                SendToSampler(dataOUT);
            }
        }

        private void btnSettingsBasicTimeTwo_Click(object sender, RoutedEventArgs e)
        {
            this.pBarBasicTimeTwo.Value = 0;
            // Same pattern as the previous button, with field number 174 for the second time
            // value.
            dataOUT = Program.EEPROMwrite + "174,";
            dataOUT += tbBasicTimeTwo.Text;

            {
                SendToSampler(dataOUT);
            }
        }

        private void btnSettingsBasicTimeOne_Click(object sender, RoutedEventArgs e)
        {
            this.pBarBasicTimeOne.Value = 0;
            // Field number 162 carries the first time value; dataOUT is overwritten on every
            // click, so only the latest command is held.
            dataOUT = Program.EEPROMwrite + "162,";
            dataOUT += tbBasicTimeOne.Text;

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
            // The averaging value is sent under field number 140, in the same prefix, number,
            // comma, text format.
            dataOUT = Program.EEPROMwrite + "140,";
            dataOUT += tbSettingsBasicAveraging.Text;

            {
                SendToSampler(dataOUT);
            }
        }
        private void LoadSettingsBasicUserDef()
        {
            // Index 0 is an empty entry, so selection 0 means no function, and entries 1 to 13
            // line up with the F-number that cbUserDefFunction_SelectionChanged switches on. Items
            // are appended, so calling this method twice would list every entry twice.
            string[] functions = { "", "F1    End program", "F2    Got to Line", "F3    Delay", "F4    Wait till next alarm",
                "F5    Switch module", "F6    Switch sensor", "F7    Switch output", "F8    Read sensor", "F9    Send data",
                "F10  Send basic telemetry", "F11  Send clean command", "F12  Check trigger / Set sub program", "F13  End sub program"};
            foreach (string fct in functions)
            {
                this.cbUserDefFunction.Items.Add(fct);
            }
            this.cbUserDefFunction.SelectedIndex = 0;
            // Index 0 of each list ("normal", "off") is the default selection.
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

            // The order matters. The program file is written with one line per program line, then
            // it is reloaded, so the editor shows what the sampler stored.
            // If the text uses "\r\n" line breaks, every line except the last still ends in '\r'
            // and is sent that way. A blank line is then a lone '\r', which the length check
            // drops.
            string[] lines = (tbUserDefCode.Text).Split('\n');
            // The length check also drops a one-character line such as a lone "F", not only blank
            // lines.
            WriteSDFile((byte)SdFiles.SD_FILE_PRG, string.Join("\n", lines.Where(line => line.Length > 1)));
            tbUserDefCode.Clear();
            LoadSDFile((byte)SdFiles.SD_FILE_PRG);
        }

        private void btnUserDefLoad_Click(object sender, RoutedEventArgs e)
        {
            pbUserDef.Value = 0;
            // Uses the same SD file identifier as the save button, so load and save always act on
            // the same program file.
            LoadSDFile((byte)SdFiles.SD_FILE_PRG);
        }

        private void tbUserDefCode_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            pbUserDef.Value = 0;
            // Only Enter rebuilds the side columns. Typing inside a line, or deleting lines with
            // Backspace, leaves the numbers and comments unchanged until the next Enter.
            if (e.Key == Key.Enter) { AddLineNumbers(); }
        }
        public void AddLineNumbers()
        {
            // Invoke runs the rebuild on the UI thread and waits for it, so this public method can
            // also be called from other threads.
            base.Dispatcher.Invoke(() =>
            {
                pbUserDef.Value = 0;
                // Splitting on '\n' gives an extra empty entry when the text ends in a line break.
                // For example, "F3,5\n" yields "F3,5" and "", and the number column shows 1 and 2.
                string[] lines = tbUserDefCode.Text.Split('\n');
                // Both columns are cleared and rebuilt from scratch on every call, so they always
                // reflect the whole current text.
                this.tbUserDefLine.Text = "";
                this.tbUserDefComment.Text = "";
                int i = 0;
                string s_help = null;
                foreach (string line in lines)
                {
                    this.tbUserDefLine.Text += (i + 1).ToString() + "\n";
                    i++;
                    // The first comma-separated field is the function code. For example, "F3,10"
                    // gives split[0] = "F3", Substring(1) = "3", which parses to 3 and produces
                    // "delay".
                    string[] split = line.Split(new Char[] { ',', '\n' });
                    int ret = 0;
                    if (split[0].Length > 1)
                    {
                        // Contains finds an "F" anywhere in the field, but Substring(1) always
                        // drops the first character. For example, "XF3" passes this test, and then
                        // "F3" fails to parse, giving "unknown".
                        if (split[0].Contains("F"))
                        {
                            if (int.TryParse(split[0].Substring(1), out ret))
                            {
                                // Codes 1 to 13 match the function list; any other number falls to
                                // "unknown". Each text ends in '\n', so the comment column
                                // advances one line per code line.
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
                // After the columns are rebuilt, their scroll positions are realigned with the
                // code editor.
                ScrollUserDefChanged();
            });
        }

        private void svUserDefCode_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollUserDefChanged();
        }
        private void ScrollUserDefChanged()
        {
            // The code viewer's vertical offset is copied to both side viewers, so line numbers
            // and comments stay level with the code as it scrolls.
            svUserDefLine.ScrollToVerticalOffset(double.Parse(svUserDefCode.VerticalOffset.ToString()));
            svUserDefComment.ScrollToVerticalOffset(double.Parse(svUserDefCode.VerticalOffset.ToString()));
        }

        private void cbUserDefFunction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected index is the F-number from the function list; default covers index 0,
            // the empty entry, and -1 when nothing is selected.
            switch (cbUserDefFunction.SelectedIndex)
            {
                // The arguments are the header name, the time label, the time field's visibility,
                // and then the visibility of parameters 1 to 4.
                case 1: { SwitchUserDefFunction("End program", "Time [s]", Visibility.Visible, Visibility.Hidden, Visibility.Hidden, Visibility.Visible, Visibility.Hidden); break; }
                case 2:
                    { SwitchUserDefFunction("Go to line", "Line", Visibility.Visible, Visibility.Hidden, Visibility.Hidden, Visibility.Visible, Visibility.Hidden); break; }
                case 3: { SwitchUserDefFunction("Delay", "Time [s]", Visibility.Visible, Visibility.Hidden, Visibility.Hidden, Visibility.Visible, Visibility.Hidden); break; }
                // "Wait till next alarm" and "Check trigger" hide the time field and pass an empty
                // time label; only parameter 3 stays visible.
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
                        // With no function selected, the time field and all four parameters are
                        // hidden.
                        SwitchUserDefFunction("None", "", Visibility.Hidden, Visibility.Hidden, Visibility.Hidden, Visibility.Hidden, Visibility.Hidden);
                        break;
                    }
            }
        }

        private void SwitchUserDefFunction(string _function, string _time, Visibility _state, Visibility _state1, Visibility _state2,
             Visibility _state3, Visibility _state4)
        {
            // The group box header shows the function name, so it always names the current
            // selection.
            this.gbUserDefFuntion.Header = "Function: " + _function;
            // The time label and its visibility are passed together, so a hidden time field still
            // receives a label, empty or not.
            ShowUserDefTime(_time, _state);
            ShowUserParameter1(_state1);
            ShowUserParameter2(_state2);
            ShowUserParameter3(_state3);
            ShowUserParameter4(_state4);
        }
    }
}
