using lunOptics.libTeensySharp;
using Microsoft.Win32;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SmartConfig_WPF;

/// <summary>
/// Interaction logic for _900_Uploader.xaml
/// </summary>
public partial class _900_Uploader : Window
{
    /// <summary>
    /// The UI thread's synchronization context is captured here, since the constructor runs on that
    /// thread, and handed to the watcher.
    /// </summary>
    public _900_Uploader()
    {
        InitializeComponent();

        // The hidden list holds the ITeensy objects in the same order as the visible labels.
        lbTeensiesHidden.Visibility = System.Windows.Visibility.Hidden;

        Program.watcher = new TeensyWatcher(System.Threading.SynchronizationContext.Current);
        Program.watcher.ConnectedTeensies.CollectionChanged += ConnectedTeensiesChanged;

        UpdateComPort();
    }

    /// <summary>
    /// Both lists are rebuilt together so index i in lbTeensies always names the board at index i
    /// in lbTeensiesHidden.
    /// </summary>
    private void UpdateComPort()
    {
        lbTeensies.Items.Clear();
        lbTeensiesHidden.Items.Clear();
        foreach (var teensy in Program.watcher.ConnectedTeensies)
        {
            string temp = teensy.Serialnumber.ToString();
            foreach( var serial in  teensy.Ports)
            {
                // Serial 12345 on port COM3 gives "SmartSampler - 12345 (COM3)".
                temp = temp + " (" + serial + ")";
            }
            temp = "SmartSampler - " + temp;

            lbTeensies.Items.Add(temp);
            lbTeensiesHidden.Items.Add(teensy);
        }

        // With no boards nothing is selected, and the board buttons then do nothing.
        if (lbTeensiesHidden.Items.Count > 0)
        {
            lbTeensiesHidden.SelectedIndex = 0;
        }
        if (lbTeensies.Items.Count > 0)
        {
            lbTeensies.SelectedIndex = 0;
        }
    }

    private void ConnectedTeensiesChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        UpdateComPort();
    }

    private async void btnBootloader_Click(object sender, RoutedEventArgs e)
    {
        // Close has no effect on a port that is not open.
        Program.SerialPortCommunicator.SerialPort.Close();
        var holdme = lbTeensiesHidden.SelectedItem;
        if (holdme is ITeensy teensy)
        {
            await teensy.RebootAsync();
        }
    }

    private async void btnRefresh_Click(object sender, RoutedEventArgs e)
    {
        var holdme = lbTeensiesHidden.SelectedItem;
        if (holdme is ITeensy teensy)
        {
            await teensy.ResetAsync();
        }
    }

    private async void btnUpload_Click(object sender, RoutedEventArgs e)
    {
        Program.callDisconnect = true;
        Program.SerialPortCommunicator.SerialPort.Close();
        var holdme = lbTeensiesHidden.SelectedItem;
        if (holdme is ITeensy teensy)
        {
            string path = tbHexfile.Text;
            if (System.IO.File.Exists(path))
            {
                TeensyFirmware firmware = new TeensyFirmware(path);
                // Boards match on two characters: the start of the firmware board type and the two
                // after "Teensy ". For example, "Teensy 41" gives "41".
                string firmwareBoardType = firmware.boardType.ToString().Substring(0, 2);
                string teensyTestString = teensy.ToString();
                teensyTestString = teensyTestString.Substring(teensyTestString.IndexOf("Teensy") + 7, 2);
                if (firmwareBoardType == teensyTestString)
                {
                    System.Progress<int> progress = new System.Progress<int>(v =>
                    {
                        // This lambda is executed in context of UI thread
                        pbUpload.Value = v;
                    });
                    try
                    {
                        // Success is judged only by the bar reaching 100. Anything less is
                        // reported as a board left in bootloader mode, and exceptions are
                        // swallowed.
                        await teensy.UploadAsync(path, progress, true);

                        // Check if upload has succeesfuly ended
                        if (pbUpload.Value == 100)
                        {
                            MessageBox.Show("New firmware uploaded successfully!", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                            pbUpload.Value = 0;
                        }
                        else
                        {
                            MessageBox.Show("Sampler in Bootloader mode!\nPlease press \"Upload\" again!", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                    // Try block to ignore exception 
                    catch
                    {

                    }

                }
                else
                {
                    MessageBox.Show("Firmware missmatch", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show("File does not exist", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        // Both flags are set on every path, including mismatch, missing file and no board
        // selected.
        Program.callDisconnect = false;
        Program.uploadFinished = true;
    }

    private void btnBrowse_Click(object sender, RoutedEventArgs e)
    {
        // Configure open file dialog box
        var dialog = new OpenFileDialog();
        dialog.Filter = "hex files (*.hex)|*.hex|All files (*.*)|*.*";
        dialog.FilterIndex = 0;

        // Show open file dialog box
        bool? result = dialog.ShowDialog();

        // Process open file dialog box results
        if (result == true)
        {
            tbHexfile.Text = dialog.FileName;
        }
    }

    private void lbTeensies_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Keeps the hidden list pointing at the board behind the chosen label.
        lbTeensiesHidden.SelectedIndex = lbTeensies.SelectedIndex;
    }

    private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        this.DragMove();
    }

    private void Window_Closing(object sender, CancelEventArgs e)
    {
        foreach (var teensy in Program.watcher.ConnectedTeensies)
        {
            lbTeensiesHidden.Items.Remove(teensy);
        }
    }
}
