using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using lunOptics.libTeensySharp;
using Microsoft.Win32;
using System.Threading;

namespace SmartConfig_WPF
{
    /// <summary>
    /// Interaction logic for _900_Uploader.xaml
    /// </summary>
    public partial class _900_Uploader : Window
    {
        public _900_Uploader()
        {
            InitializeComponent();
            // The hidden list sits in the same grid cell as the visible one and only carries the
            // ITeensy objects behind the names.
            this.lbTeensiesHidden.Visibility = Visibility.Hidden;

            // The current SynchronizationContext is handed to the watcher. UpdateComPort changes
            // controls, which must happen on the UI thread. Program.watcher is replaced each time
            // this window is built.
            Program.watcher = new TeensyWatcher(SynchronizationContext.Current);//Make watcher
            Program.watcher.ConnectedTeensies.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.ConnectedTeensiesChanged);
            // A closed window no longer follows the boards, so the watcher does not keep it alive.
            var watcher = Program.watcher;
            Closed += (s, e) => watcher.ConnectedTeensies.CollectionChanged -= this.ConnectedTeensiesChanged;
            UpdateComPort();
        }

        private void UpdateComPort()
        {
            // Both lists are cleared and refilled in the same order. Index N in the visible list
            // of names and index N in the hidden list of ITeensy objects therefore refer to the
            // same board, which lbTeensies_SelectionChanged relies on.
            lbTeensies.Items.Clear();
            lbTeensiesHidden.Items.Clear();
            foreach (ITeensy teensy in Program.watcher.ConnectedTeensies)
            {
                string Teensy_Name = teensy.Serialnumber.ToString();
                foreach (string comport in teensy.Ports)
                {
                    // Each port is appended in turn, so serial 12345 on COM3 gives "SmartSampler -
                    // 12345 (COM3)". A board with no ports shows only its serial number.
                    Teensy_Name = Teensy_Name + " (" + comport + ")";
                }
                Teensy_Name = "SmartSampler - " + Teensy_Name;
                lbTeensies.Items.Add(Teensy_Name);
                lbTeensiesHidden.Items.Add(teensy);
            }
            // The first board is selected whenever any is listed. With an empty list there is no
            // selection, and the buttons then leave every board alone.
            if (lbTeensiesHidden.Items.Count > 0) lbTeensiesHidden.SelectedIndex = 0;
            if (lbTeensies.Items.Count > 0) lbTeensies.SelectedIndex = 0;
        }

        private void ConnectedTeensiesChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateComPort();
        }

        private async void btnBootloader_Click(object sender, RoutedEventArgs e)
        {
            // The shared serial port is closed even when no board is selected and nothing is
            // rebooted.
            Program.SerialPortCommunicator.SerialPort.Close();
            if (lbTeensiesHidden.SelectedItem as ITeensy != null) await (lbTeensiesHidden.SelectedItem as ITeensy).RebootAsync();
        }

        private async void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when no board is selected.
            if (lbTeensiesHidden.SelectedItem as ITeensy != null) await (lbTeensiesHidden.SelectedItem as ITeensy).ResetAsync();
        }

        private async void btnUpload_Click(object sender, RoutedEventArgs e)
        {
            // callDisconnect stays true for the whole upload and is cleared at the end.
            // uploadFinished is set at the end whatever the outcome, including no board selected,
            // a missing file or a board mismatch.
            Program.callDisconnect = true;
            // The shared serial port is closed before any check, even when no board is selected
            // and nothing is uploaded.
            Program.SerialPortCommunicator.SerialPort.Close();

            ITeensy currentTeensy = lbTeensiesHidden.SelectedItem as ITeensy;
            if (currentTeensy != null)
            {
                string file = tbHexfile.Text;
                if (File.Exists(file))
                {
                    TeensyFirmware teensyFirmware = new TeensyFirmware(file);
                    // Only the first two characters of the firmware's board type are compared with
                    // the two taken from the selected board. The upload runs only when both pairs
                    // match exactly.
                    string currFw = teensyFirmware.boardType.ToString().Substring(0, 2);
                    string selTeensy = currentTeensy.ToString();
                    // Takes the two characters that follow "Teensy" plus one more character, so
                    // "...Teensy XY..." gives "XY". If "Teensy" is absent, IndexOf returns -1 and
                    // the cut starts at index 6. A string too short for the cut throws.
                    selTeensy = selTeensy.Substring(selTeensy.IndexOf("Teensy") + 7, 2);

                    if (String.Equals(currFw, selTeensy))
                    {
                        // Progress<int> created here captures the UI context, so each report runs
                        // on the UI thread and may set pbUpload directly. Reported values are read
                        // against the bar's range of 0 to 100.
                        var progress = new Progress<int>(v =>
                        {
                            pbUpload.Value = v;
                        });

                        // Any exception from the upload is swallowed with no message, and the
                        // flags at the end of the method are still set.
                        try
                        {
                            await currentTeensy.UploadAsync(file, progress, true);
                            // Success is judged from the progress bar, not from the call
                            // returning. Only a value of 100 counts as a finished upload. Anything
                            // less shows the bootloader message and asks for a second press.
                            if (pbUpload.Value == 100)
                            {
                                System.Windows.MessageBox.Show("New firmware uploaded successfully!", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                                // Only a full upload resets the bar; after a partial one the last
                                // value stays.
                                pbUpload.Value = 0;
                            }
                            else
                            {
                                System.Windows.MessageBox.Show("Sampler in Bootloader mode!" + "\n" + "Please press \"Upload\" again!", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Firmware missmatch", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show("File does not exist", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

            Program.callDisconnect = false;
            Program.uploadFinished = true;
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog
            {
                Filter = "hex files (*.hex)|*.hex|All files (*.*)|*.*",
                FilterIndex = 0
            };
            if (dialog.ShowDialog() == true)
                tbHexfile.Text = dialog.FileName;
        }

        private void lbTeensies_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Copies the index into the hidden list so the board object matches the name shown. A
            // cleared list gives -1, which clears the hidden selection too.
            lbTeensiesHidden.SelectedIndex = lbTeensies.SelectedIndex;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only board objects still in ConnectedTeensies at closing are removed from the hidden
            // list.
            foreach (ITeensy teensy in Program.watcher.ConnectedTeensies)
            {
                lbTeensiesHidden.Items.Remove(teensy);
            }
        }
    }
}
