/*
 * Turns keystrokes in the analog calibration text boxes into write commands. Boxes in folder 1
 * pass an EEPROM_TABLE entry and the box text to WriteEEprom. Boxes in folder 3 build the command
 * string themselves in the shared dataOUT field, from Program.EEPROMwrite, a literal address with
 * a trailing comma and the box text, and then hand it to SendToSampler. The last handler sends a
 * calibrate command for analogPort7 instead of an EEPROM write. In every handler, any key other
 * than Enter zeroes the progress bar paired with that box, and no handler depends on another
 * having run first.
 */
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.TextFormatting;
using System.Windows.Threading;
using ScottPlot;
using static System.Net.Mime.MediaTypeNames;
using MQTTnet;
using MQTTnet.Protocol;
using System.Text.Json;
using System.Windows.Media.Effects;
using System.Data.Common;
using System.Net.Mail;
using System.Buffers;


namespace SmartConfig_WPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region --- FUNCTIONS ---
        #region --- EVENTS ---
        /// <summary>
        /// Every handler in this file follows the same shape: Enter sends the current text, and
        /// every other key, including arrows, Shift or Backspace, takes the else branch instead.
        /// </summary>
        private void tbSettingsAnalogCalLowVol1_1_KeyDown(object sender, KeyEventArgs e)
        {
            // The else branch zeroes pbSettingsAnalogCalLowVol1_1, and nothing in this file raises
            // it again, so after a send the bar's value depends only on code elsewhere.
            if (e.Key == Key.Enter)
            {
                // Write low volume to folder 1 addr 32
                // Each Enter press sends again, so pressing it twice writes the same address
                // twice. The field keeps its text after sending.
                WriteEEprom((ushort)EEPROM_TABLE.EEPROM_ANALOG_1_LOW_VOL, tbSettingsAnalogCalLowVol1_1.Text);
            }
            else
                pbSettingsAnalogCalLowVol1_1.Value = 0;

        }

        /// <summary>
        /// Works like the low-volume handler and differs only in the EEPROM_TABLE entry and the
        /// text box it reads.
        /// </summary>
        private void tbSettingsAnalogCalMidVol1_1_KeyDown(object sender, KeyEventArgs e)
        {
            // The address handed to WriteEEprom is the enum's numeric value cast to ushort, and
            // the box text is passed through as typed, even when it is empty.
            if (e.Key == Key.Enter)
            {
                // Write mid volume to folder 1 addr 34
                WriteEEprom((ushort)EEPROM_TABLE.EEPROM_ANALOG_1_MID_VOL, tbSettingsAnalogCalMidVol1_1.Text);
            }
            else
                pbSettingsAnalogCalMidVol1_1.Value = 0;
        }

        /// <summary>
        /// Completes the volume triple of the first folder 1 group: low, mid, then high, each with
        /// its own enum entry and progress bar.
        /// </summary>
        private void tbSettingsAnalogCalHighVol1_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high volume to folder 1 addr 36
                WriteEEprom((ushort)EEPROM_TABLE.EEPROM_ANALOG_1_HIG_VOL, tbSettingsAnalogCalHighVol1_1.Text);
            }
            else
                pbSettingsAnalogCalHighVol1_1.Value = 0;

        }

        /// <summary>
        /// The value entries mirror the volume entries, so each group holds six fields: low, mid
        /// and high volume, then low, mid and high value.
        /// </summary>
        private void tbSettingsAnalogCalLowVal1_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write low value to folder 1 addr 38
                WriteEEprom((ushort)EEPROM_TABLE.EEPROM_ANALOG_1_LOW_VAL, tbSettingsAnalogCalLowVal1_1.Text);
            }
            else
                pbSettingsAnalogCalLowVal1_1.Value = 0;
        }

        /// <summary>
        /// Uses the same pattern as the other value boxes, with EEPROM_ANALOG_1_MID_VAL as the
        /// target entry.
        /// </summary>
        private void tbSettingsAnalogCalMidVal1_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write mid value to folder 1 addr 40
                WriteEEprom((ushort)EEPROM_TABLE.EEPROM_ANALOG_1_MID_VAL, tbSettingsAnalogCalMidVal1_1.Text);
            }
            else
                pbSettingsAnalogCalMidVal1_1.Value = 0;
        }

        /// <summary>
        /// This is the last of the six EEPROM_ANALOG_1 entries, and its comment puts it at addr 42.
        /// </summary>
        private void tbSettingsAnalogCalHighVal1_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high value to folder 1 addr 42
                WriteEEprom((ushort)EEPROM_TABLE.EEPROM_ANALOG_1_HIG_VAL, tbSettingsAnalogCalHighVal1_1.Text);
            }
            else
                pbSettingsAnalogCalHighVal1_1.Value = 0;
        }

        /// <summary>
        /// The second group reads the boxes suffixed 1_2 but writes to EEPROM_ANALOG_2 entries, and
        /// its comments continue the addresses after 42 in steps of 2.
        /// </summary>
        private void tbSettingsAnalogCalLowVol1_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write low volume to folder 1 addr 44
                WriteEEprom((ushort)EEPROM_TABLE.EEPROM_ANALOG_2_LOW_VOL, tbSettingsAnalogCalLowVol1_2.Text);
            }
            else
                pbSettingsAnalogCalLowVol1_2.Value = 0;
        }

        /// <summary>
        /// Only the ushort cast of EEPROM_ANALOG_2_MID_VOL decides where this text lands.
        /// </summary>
        private void tbSettingsAnalogCalMidVol1_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write mid volume to folder 1 addr 46
                WriteEEprom((ushort)EEPROM_TABLE.EEPROM_ANALOG_2_MID_VOL, tbSettingsAnalogCalMidVol1_2.Text);
            }
            else
                pbSettingsAnalogCalMidVol1_2.Value = 0;
        }

        /// <summary>
        /// Closes the volume triple of the EEPROM_ANALOG_2 group.
        /// </summary>
        private void tbSettingsAnalogCalHighVol1_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high volume to folder 1 addr 48
                WriteEEprom((ushort)EEPROM_TABLE.EEPROM_ANALOG_2_HIG_VOL, tbSettingsAnalogCalHighVol1_2.Text);
            }
            else
                pbSettingsAnalogCalHighVol1_2.Value = 0;
        }

        /// <summary>
        /// Folder 3 handlers do not use WriteEEprom and compose the command in the dataOUT field.
        /// Each handler overwrites that field, so the assignment from Program.EEPROMwrite has to
        /// come before the appends or text from an earlier send would stay in front.
        /// </summary>
        private void tbSettingsAnalogCalLowVol3_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write low volume to folder 3 addr 104
                dataOUT = Program.EEPROMwrite;
                // The literal address carries its own trailing comma so that the box text follows
                // as the next field; typing 2.5 here builds Program.EEPROMwrite followed by
                // "104,2.5".
                dataOUT += "104,";
                // The text is appended unchanged, so an empty box sends the prefix and "104," with
                // nothing after it.
                dataOUT += tbSettingsAnalogCalLowVol3_1.Text;
                // SendToSampler receives the finished string, and dataOUT keeps it until the next
                // handler replaces it.
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalLowVol3_1.Value = 0;
        }

        /// <summary>
        /// Folder 3 addresses step by 2 across low, mid and high volume and then low, mid and high
        /// value, so the first group runs from 104 to 114.
        /// </summary>
        private void tbSettingsAnalogCalMidVol3_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write mid volume to folder 3 addr 106
                dataOUT = Program.EEPROMwrite;
                dataOUT += "106,";
                dataOUT += tbSettingsAnalogCalMidVol3_1.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalMidVol3_1.Value = 0;
        }

        /// <summary>
        /// The high-volume address 108 is 104 plus 2 times 2, the third field of the group.
        /// </summary>
        private void tbSettingsAnalogCalHighVol3_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high volume to folder 3 addr 108
                dataOUT = Program.EEPROMwrite;
                dataOUT += "108,";
                dataOUT += tbSettingsAnalogCalHighVol3_1.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalHighVol3_1.Value = 0;
        }

        /// <summary>
        /// The value fields begin at 110, right after the three volume fields at 104, 106 and 108.
        /// </summary>
        private void tbSettingsAnalogCalLowVal3_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write low value to folder 3 addr 110
                dataOUT = Program.EEPROMwrite;
                dataOUT += "110,";
                dataOUT += tbSettingsAnalogCalLowVal3_1.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalLowVal3_1.Value = 0;
        }

        /// <summary>
        /// The mid value sits at 112, the fifth field of the first folder 3 group.
        /// </summary>
        private void tbSettingsAnalogCalMidVal3_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write mid value to folder 3 addr 112
                dataOUT = Program.EEPROMwrite;
                dataOUT += "112,";
                dataOUT += tbSettingsAnalogCalMidVal3_1.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalMidVal3_1.Value = 0;
        }

        /// <summary>
        /// The first folder 3 group ends at 114, the sixth field.
        /// </summary>
        private void tbSettingsAnalogCalHighVal3_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high value to folder 3 addr 114
                dataOUT = Program.EEPROMwrite;
                dataOUT += "114,";
                dataOUT += tbSettingsAnalogCalHighVal3_1.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalHighVal3_1.Value = 0;
        }

        /// <summary>
        /// The second folder 3 group starts at 116, directly after 114, and keeps the same order
        /// and 2-step spacing up to 126.
        /// </summary>
        private void tbSettingsAnalogCalLowVol3_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write low volume to folder 3 addr 116
                dataOUT = Program.EEPROMwrite;
                dataOUT += "116,";
                dataOUT += tbSettingsAnalogCalLowVol3_2.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalLowVol3_2.Value = 0;
        }

        /// <summary>
        /// The address 118 is 116 plus 2, the mid volume of the second group.
        /// </summary>
        private void tbSettingsAnalogCalMidVol3_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write mid volume to folder 3 addr 118
                dataOUT = Program.EEPROMwrite;
                dataOUT += "118,";
                dataOUT += tbSettingsAnalogCalMidVol3_2.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalMidVol3_2.Value = 0;
        }

        /// <summary>
        /// The address 120 is 116 plus 2 times 2, the high volume of the second group.
        /// </summary>
        private void tbSettingsAnalogCalHighVol3_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high volume to folder 3 addr 120
                dataOUT = Program.EEPROMwrite;
                dataOUT += "120,";
                dataOUT += tbSettingsAnalogCalHighVol3_2.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalHighVol3_2.Value = 0;
        }

        /// <summary>
        /// The value fields of the second group start at 122.
        /// </summary>
        private void tbSettingsAnalogCalLowVal3_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write low value to folder 3 addr 122
                dataOUT = Program.EEPROMwrite;
                dataOUT += "122,";
                dataOUT += tbSettingsAnalogCalLowVal3_2.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalLowVal3_2.Value = 0;
        }

        /// <summary>
        /// The address 124 is the fifth field of the second group.
        /// </summary>
        private void tbSettingsAnalogCalMidVal3_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write mid value to folder 3 addr 124
                dataOUT = Program.EEPROMwrite;
                dataOUT += "124,";
                dataOUT += tbSettingsAnalogCalMidVal3_2.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalMidVal3_2.Value = 0;
        }

        /// <summary>
        /// The second group ends at 126, its sixth field.
        /// </summary>
        private void tbSettingsAnalogCalHighVal3_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high value to folder 3 addr 126
                dataOUT = Program.EEPROMwrite;
                dataOUT += "126,";
                dataOUT += tbSettingsAnalogCalHighVal3_2.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalHighVal3_2.Value = 0;
        }

        /// <summary>
        /// The third folder 3 group runs from 128 to 138 in the same layout as the others.
        /// </summary>
        private void tbSettingsAnalogCalLowVol3_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write low volume to folder 3 addr 128
                dataOUT = Program.EEPROMwrite;
                dataOUT += "128,";
                dataOUT += tbSettingsAnalogCalLowVol3_3.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalLowVol3_3.Value = 0;
        }

        /// <summary>
        /// The address 130 is 128 plus 2, the mid volume of the third group.
        /// </summary>
        private void tbSettingsAnalogCalMidVol3_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write mid volume to folder 3 addr 130
                dataOUT = Program.EEPROMwrite;
                dataOUT += "130,";
                dataOUT += tbSettingsAnalogCalMidVol3_3.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalMidVol3_3.Value = 0;
        }

        /// <summary>
        /// The address 132 is 128 plus 2 times 2, the high volume of the third group.
        /// </summary>
        private void tbSettingsAnalogCalHighVol3_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high volume to folder 3 addr 132
                dataOUT = Program.EEPROMwrite;
                dataOUT += "132,";
                dataOUT += tbSettingsAnalogCalHighVol3_3.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalHighVol3_3.Value = 0;
        }

        /// <summary>
        /// The value fields of the third group start at 134.
        /// </summary>
        private void tbSettingsAnalogCalLowVal3_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write low value to folder 3 addr 134
                dataOUT = Program.EEPROMwrite;
                dataOUT += "134,";
                dataOUT += tbSettingsAnalogCalLowVal3_3.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalLowVal3_3.Value = 0;
        }

        /// <summary>
        /// The address 136 is 134 plus 2, the mid value of the third group.
        /// </summary>
        private void tbSettingsAnalogCalMidVal3_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write mid value to folder 3 addr 136
                dataOUT = Program.EEPROMwrite;
                dataOUT += "136,";
                dataOUT += tbSettingsAnalogCalMidVal3_3.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalMidVal3_3.Value = 0;
        }

        /// <summary>
        /// This is the eighteenth folder 3 field, and its address is 104 plus 17 times 2, which is
        /// 138.
        /// </summary>
        private void tbSettingsAnalogCalHighVal3_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high value to folder 3 addr 138
                dataOUT = Program.EEPROMwrite;
                dataOUT += "138,";
                dataOUT += tbSettingsAnalogCalHighVal3_3.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalHighVal3_3.Value = 0;
        }

        /// <summary>
        /// Sends a calibration command instead of an EEPROM write, because the prefix is the fixed
        /// literal "calibrate,analogPort7," instead of Program.EEPROMwrite and no address field is
        /// added.
        /// </summary>
        private void tbSettingsAnalogVoltage3_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write voltage
                dataOUT = "calibrate,analogPort7,";
                // The box text follows the trailing comma directly, so typing 3.3 builds
                // "calibrate,analogPort7,3.3".
                dataOUT += tbSettingsAnalogVoltage3_1.Text;
                // This handler reuses the shared dataOUT field and SendToSampler, like the folder
                // 3 handlers.
                SendToSampler(dataOUT);
            }
            else
            {
                pbSettingsAnalogVoltage3_1.Value = 0;
            }
        }
        #endregion --- EVENTS ---
        #endregion --- FUNCTIONS ---
    }
}
