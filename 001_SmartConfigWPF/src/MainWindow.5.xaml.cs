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
using libTeensySharp;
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
        /// Each calibration slot owns six consecutive addresses, two apart, in the order low, mid
        /// and high volume, then low, mid and high value. A slot's base address is 32 + (folder -
        /// 1) * 36 + (slot - 1) * 12. Folder 1, slot 1 therefore spans 32 to 42, and folder 3, slot
        /// 3 ends at 138. Changing any one literal address shifts that field onto a neighbour's
        /// storage, so keep the series in step with this layout.
        /// </summary>
        private void tbSettingsAnalogCalLowVol1_1_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyDown runs before the pressed key reaches the text, so Text still holds what was
            // typed before this key. Only Enter sends. Every other key, including Tab, arrows and
            // Shift, goes to the else branch.
            if (e.Key == Key.Enter)
            {
                // Write low volume to folder 1 addr 32
                dataOUT = Program.EEPROMwrite;
                // The assignment above replaces whatever an earlier handler left in the shared
                // dataOUT. If it were removed, the previous command would be sent ahead of this
                // one. The address goes out as decimal text, and the comma separates it from the
                // value that follows.
                dataOUT += "32,";
                // The text is appended exactly as typed, with no parsing or trimming here. An
                // empty field sends the message ending at the comma after the address.
                dataOUT += tbSettingsAnalogCalLowVol1_1.Text;
                // Each Enter press sends again, so pressing it twice writes the same address
                // twice. The field keeps its text after sending.
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalLowVol1_1.Value = 0;

        }

        /// <summary>
        /// Mid volume sits at offset 2 from the slot base, so this is 32 + 2 = 34.
        /// </summary>
        private void tbSettingsAnalogCalMidVol1_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write mid volume to folder 1 addr 34
                dataOUT = Program.EEPROMwrite;
                dataOUT += "34,";
                dataOUT += tbSettingsAnalogCalMidVol1_1.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalMidVol1_1.Value = 0;
        }

        /// <summary>
        /// High volume sits at offset 4: 32 + 4 = 36. This is the last volume field of folder 1,
        /// slot 1.
        /// </summary>
        private void tbSettingsAnalogCalHighVol1_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high volume to folder 1 addr 36
                dataOUT = Program.EEPROMwrite;
                dataOUT += "36,";
                dataOUT += tbSettingsAnalogCalHighVol1_1.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalHighVol1_1.Value = 0;

        }

        /// <summary>
        /// The value fields start at offset 6, right after the three volumes: 32 + 6 = 38.
        /// </summary>
        private void tbSettingsAnalogCalLowVal1_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write low value to folder 1 addr 38
                dataOUT = Program.EEPROMwrite;
                dataOUT += "38,";
                dataOUT += tbSettingsAnalogCalLowVal1_1.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalLowVal1_1.Value = 0;
        }

        /// <summary>
        /// Mid value sits at offset 8: 32 + 8 = 40.
        /// </summary>
        private void tbSettingsAnalogCalMidVal1_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write mid value to folder 1 addr 40
                dataOUT = Program.EEPROMwrite;
                dataOUT += "40,";
                dataOUT += tbSettingsAnalogCalMidVal1_1.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalMidVal1_1.Value = 0;
        }

        /// <summary>
        /// High value sits at offset 10: 32 + 10 = 42. This closes folder 1, slot 1, and the next
        /// slot starts one stride later at 44.
        /// </summary>
        private void tbSettingsAnalogCalHighVal1_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high value to folder 1 addr 42
                dataOUT = Program.EEPROMwrite;
                dataOUT += "42,";
                dataOUT += tbSettingsAnalogCalHighVal1_1.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalHighVal1_1.Value = 0;
        }

        /// <summary>
        /// Slot 2 of folder 1 starts at base 32 + 12 = 44. Its six fields run from 44 to 54 with
        /// the same offsets as slot 1.
        /// </summary>
        private void tbSettingsAnalogCalLowVol1_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write low volume to folder 1 addr 44
                dataOUT = Program.EEPROMwrite;
                dataOUT += "44,";
                dataOUT += tbSettingsAnalogCalLowVol1_2.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalLowVol1_2.Value = 0;
        }

        /// <summary>
        /// Slot base 44 plus mid volume offset 2 gives 46.
        /// </summary>
        private void tbSettingsAnalogCalMidVol1_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write mid volume to folder 1 addr 46
                dataOUT = Program.EEPROMwrite;
                dataOUT += "46,";
                dataOUT += tbSettingsAnalogCalMidVol1_2.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalMidVol1_2.Value = 0;
        }

        /// <summary>
        /// Slot base 44 plus high volume offset 4 gives 48.
        /// </summary>
        private void tbSettingsAnalogCalHighVol1_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high volume to folder 1 addr 48
                dataOUT = Program.EEPROMwrite;
                dataOUT += "48,";
                dataOUT += tbSettingsAnalogCalHighVol1_2.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalHighVol1_2.Value = 0;
        }

        /// <summary>
        /// Slot base 44 plus low value offset 6 gives 50.
        /// </summary>
        private void tbSettingsAnalogCalLowVal1_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write low value to folder 1 addr 50
                dataOUT = Program.EEPROMwrite;
                dataOUT += "50,";
                dataOUT += tbSettingsAnalogCalLowVal1_2.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalLowVal1_2.Value = 0;
        }

        /// <summary>
        /// Slot base 44 plus mid value offset 8 gives 52.
        /// </summary>
        private void tbSettingsAnalogCalMidVal1_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write mid value to folder 1 addr 52
                dataOUT = Program.EEPROMwrite;
                dataOUT += "52,";
                dataOUT += tbSettingsAnalogCalMidVal1_2.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalMidVal1_2.Value = 0;
        }

        /// <summary>
        /// Slot base 44 plus high value offset 10 gives 54.
        /// </summary>
        private void tbSettingsAnalogCalHighVal1_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high value to folder 1 addr 54
                dataOUT = Program.EEPROMwrite;
                dataOUT += "54,";
                dataOUT += tbSettingsAnalogCalHighVal1_2.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalHighVal1_2.Value = 0;
        }

        /// <summary>
        /// Slot 3 of folder 1 starts at base 32 + 2 * 12 = 56 and runs to 66.
        /// </summary>
        private void tbSettingsAnalogCalLowVol1_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write low volume to folder 1 addr 56
                dataOUT = Program.EEPROMwrite;
                dataOUT += "56,";
                dataOUT += tbSettingsAnalogCalLowVol1_3.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalLowVol1_3.Value = 0;
        }

        private void tbSettingsAnalogCalMidVol1_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write mid volume to folder 1 addr 58
                dataOUT = Program.EEPROMwrite;
                dataOUT += "58,";
                dataOUT += tbSettingsAnalogCalMidVol1_3.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalMidVol1_3.Value = 0;
        }

        private void tbSettingsAnalogCalHighVol1_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high volume to folder 1 addr 60
                dataOUT = Program.EEPROMwrite;
                dataOUT += "60,";
                dataOUT += tbSettingsAnalogCalHighVol1_3.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalHighVol1_3.Value = 0;
        }

        /// <summary>
        /// Slot base 56 plus low value offset 6 gives 62.
        /// </summary>
        private void tbSettingsAnalogCalLowVal1_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write low value to folder 1 addr 62
                dataOUT = Program.EEPROMwrite;
                dataOUT += "62,";
                dataOUT += tbSettingsAnalogCalLowVal1_3.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalLowVal1_3.Value = 0;
        }

        private void tbSettingsAnalogCalMidVal1_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write mid value to folder 1 addr 64
                dataOUT = Program.EEPROMwrite;
                dataOUT += "64,";
                dataOUT += tbSettingsAnalogCalMidVal1_3.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalMidVal1_3.Value = 0;
        }

        /// <summary>
        /// The last field of folder 1 is 56 + 10 = 66. Folder 2 begins at the next stride, 68.
        /// </summary>
        private void tbSettingsAnalogCalHighVal1_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high value to folder 1 addr 66
                dataOUT = Program.EEPROMwrite;
                dataOUT += "66,";
                dataOUT += tbSettingsAnalogCalHighVal1_3.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalHighVal1_3.Value = 0;
        }

        /// <summary>
        /// Folder 2 starts 36 addresses after folder 1, one stride for each of its three slots of
        /// twelve: 32 + 36 = 68.
        /// </summary>
        private void tbSettingsAnalogCalLowVol2_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write low volume to folder 2 addr 68
                dataOUT = Program.EEPROMwrite;
                dataOUT += "68,";
                dataOUT += tbSettingsAnalogCalLowVol2_1.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalLowVol2_1.Value = 0;
        }

        private void tbSettingsAnalogCalMidVol2_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write mid volume to folder 2 addr 70
                dataOUT = Program.EEPROMwrite;
                dataOUT += "70,";
                dataOUT += tbSettingsAnalogCalMidVol2_1.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalMidVol2_1.Value = 0;
        }

        private void tbSettingsAnalogCalHighVol2_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high volume to folder 2 addr 72
                dataOUT = Program.EEPROMwrite;
                dataOUT += "72,";
                dataOUT += tbSettingsAnalogCalHighVol2_1.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalHighVol2_1.Value = 0;
        }

        private void tbSettingsAnalogCalLowVal2_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write low value to folder 2 addr 74
                dataOUT = Program.EEPROMwrite;
                dataOUT += "74,";
                dataOUT += tbSettingsAnalogCalLowVal2_1.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalLowVal2_1.Value = 0;
        }

        private void tbSettingsAnalogCalMidVal2_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write mid value to folder 2 addr 76
                dataOUT = Program.EEPROMwrite;
                dataOUT += "76,";
                dataOUT += tbSettingsAnalogCalMidVal2_1.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalMidVal2_1.Value = 0;
        }

        private void tbSettingsAnalogCalHighVal2_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high value to folder 2 addr 78
                dataOUT = Program.EEPROMwrite;
                dataOUT += "78,";
                dataOUT += tbSettingsAnalogCalHighVal2_1.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalHighVal2_1.Value = 0;
        }

        /// <summary>
        /// Folder 2, slot 2 has base 68 + 12 = 80.
        /// </summary>
        private void tbSettingsAnalogCalLowVol2_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write low volume to folder 2 addr 80
                dataOUT = Program.EEPROMwrite;
                dataOUT += "80,";
                dataOUT += tbSettingsAnalogCalLowVol2_2.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalLowVol2_2.Value = 0;
        }

        private void tbSettingsAnalogCalMidVol2_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write mid volume to folder 2 addr 82
                dataOUT = Program.EEPROMwrite;
                dataOUT += "82,";
                dataOUT += tbSettingsAnalogCalMidVol2_2.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalMidVol2_2.Value = 0;
        }

        private void tbSettingsAnalogCalHighVol2_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high volume to folder 2 addr 84
                dataOUT = Program.EEPROMwrite;
                dataOUT += "84,";
                dataOUT += tbSettingsAnalogCalHighVol2_2.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalHighVol2_2.Value = 0;
        }

        private void tbSettingsAnalogCalLowVal2_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write low value to folder 2 addr 86
                dataOUT = Program.EEPROMwrite;
                dataOUT += "86,";
                dataOUT += tbSettingsAnalogCalLowVal2_2.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalLowVal2_2.Value = 0;
        }

        private void tbSettingsAnalogCalMidVal2_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write mid value to folder 2 addr 88
                dataOUT = Program.EEPROMwrite;
                dataOUT += "88,";
                dataOUT += tbSettingsAnalogCalMidVal2_2.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalMidVal2_2.Value = 0;
        }

        private void tbSettingsAnalogCalHighVal2_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high value to folder 2 addr 90
                dataOUT = Program.EEPROMwrite;
                dataOUT += "90,";
                dataOUT += tbSettingsAnalogCalHighVal2_2.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalHighVal2_2.Value = 0;
        }

        /// <summary>
        /// Folder 2, slot 3 has base 68 + 24 = 92 and runs to 102.
        /// </summary>
        private void tbSettingsAnalogCalLowVol2_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write low volume to folder 2 addr 92
                dataOUT = Program.EEPROMwrite;
                dataOUT += "92,";
                dataOUT += tbSettingsAnalogCalLowVol2_3.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalLowVol2_3.Value = 0;
        }

        private void tbSettingsAnalogCalMidVol2_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write mid volume to folder 2 addr 94
                dataOUT = Program.EEPROMwrite;
                dataOUT += "94,";
                dataOUT += tbSettingsAnalogCalMidVol2_3.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalMidVol2_3.Value = 0;
        }

        private void tbSettingsAnalogCalHighVol2_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high volume to folder 2 addr 96
                dataOUT = Program.EEPROMwrite;
                dataOUT += "96,";
                dataOUT += tbSettingsAnalogCalHighVol2_3.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalHighVol2_3.Value = 0;
        }

        private void tbSettingsAnalogCalLowVal2_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write low value to folder 2 addr 98
                dataOUT = Program.EEPROMwrite;
                dataOUT += "98,";
                dataOUT += tbSettingsAnalogCalLowVal2_3.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalLowVal2_3.Value = 0;
        }

        /// <summary>
        /// The address passes 99 here, so the literal grows to three digits. The message has no
        /// fixed width, and the comma alone marks where the address ends.
        /// </summary>
        private void tbSettingsAnalogCalMidVal2_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write mid value to folder 2 addr 100
                dataOUT = Program.EEPROMwrite;
                dataOUT += "100,";
                dataOUT += tbSettingsAnalogCalMidVal2_3.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalMidVal2_3.Value = 0;
        }

        /// <summary>
        /// The last field of folder 2 is 92 + 10 = 102.
        /// </summary>
        private void tbSettingsAnalogCalHighVal2_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write high value to folder 2 addr 102
                dataOUT = Program.EEPROMwrite;
                dataOUT += "102,";
                dataOUT += tbSettingsAnalogCalHighVal2_3.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalHighVal2_3.Value = 0;
        }

        /// <summary>
        /// Folder 3 starts at 32 + 2 * 36 = 104.
        /// </summary>
        private void tbSettingsAnalogCalLowVol3_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write low volume to folder 3 addr 104
                dataOUT = Program.EEPROMwrite;
                dataOUT += "104,";
                dataOUT += tbSettingsAnalogCalLowVol3_1.Text;
                SendToSampler(dataOUT);
            }
            else
                pbSettingsAnalogCalLowVol3_1.Value = 0;
        }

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
        /// Folder 3, slot 2 has base 104 + 12 = 116.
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
        /// Folder 3, slot 3 has base 104 + 24 = 128.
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
        /// 128 + 10 = 138 is the highest address written by this series. A fourth folder would
        /// start at 140.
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
        /// Voltage fields use a separate command and carry no memory address. The port number
        /// counts slots across folders as (folder - 1) * 3 + slot, so folder 1, slot 1 is port 1.
        /// </summary>
        private void tbSettingsAnalogVoltage1_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write voltage
                dataOUT = "calibrate,analogPort1,";
                // Unlike the memory writes, this message starts from its own literal prefix rather
                // than Program.EEPROMwrite. The field text again follows the last comma unchanged.
                // An empty field sends the prefix alone.
                dataOUT += tbSettingsAnalogVoltage1_1.Text;
                // As with the memory writes, every Enter press sends the voltage again.
                SendToSampler(dataOUT);
            }
            else
            {
                // Only non-Enter keys clear the bar, and that includes keys that leave the text
                // unchanged, such as arrows. Enter leaves the bar as it was.
                pbSettingsAnalogVoltage1_1.Value = 0;
            }
        }

        private void tbSettingsAnalogVoltage1_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write voltage
                dataOUT = "calibrate,analogPort2,";
                dataOUT += tbSettingsAnalogVoltage1_2.Text;
                SendToSampler(dataOUT);
            }
            else
            {
                pbSettingsAnalogVoltage1_2.Value = 0;
            }
        }

        private void tbSettingsAnalogVoltage1_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write voltage
                dataOUT = "calibrate,analogPort3,";
                dataOUT += tbSettingsAnalogVoltage1_3.Text;
                SendToSampler(dataOUT);
            }
            else
            {
                pbSettingsAnalogVoltage1_3.Value = 0;
            }
        }

        /// <summary>
        /// Folder 2, slot 1 continues the port count after folder 1's three slots: (2 - 1) * 3 + 1
        /// = 4.
        /// </summary>
        private void tbSettingsAnalogVoltage2_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write voltage
                dataOUT = "calibrate,analogPort4,";
                dataOUT += tbSettingsAnalogVoltage2_1.Text;
                SendToSampler(dataOUT);
            }
            else
            {
                pbSettingsAnalogVoltage2_1.Value = 0;
            }
        }

        private void tbSettingsAnalogVoltage2_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write voltage
                dataOUT = "calibrate,analogPort5,";
                dataOUT += tbSettingsAnalogVoltage2_2.Text;
                SendToSampler(dataOUT);
            }
            else
            {
                pbSettingsAnalogVoltage2_2.Value = 0;
            }
        }

        /// <summary>
        /// (2 - 1) * 3 + 3 = 6, which is the last port of folder 2.
        /// </summary>
        private void tbSettingsAnalogVoltage2_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write voltage
                dataOUT = "calibrate,analogPort6,";
                dataOUT += tbSettingsAnalogVoltage2_3.Text;
                SendToSampler(dataOUT);
            }
            else
            {
                pbSettingsAnalogVoltage2_3.Value = 0;
            }
        }

        /// <summary>
        /// Folder 3, slot 1 maps to (3 - 1) * 3 + 1 = 7.
        /// </summary>
        private void tbSettingsAnalogVoltage3_1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Write voltage
                dataOUT = "calibrate,analogPort7,";
                dataOUT += tbSettingsAnalogVoltage3_1.Text;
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
