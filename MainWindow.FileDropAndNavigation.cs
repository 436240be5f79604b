using System;
using System.IO;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using ScottPlot.Plottables;
using MQTTnet;

namespace SmartConfig_WPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        // assiged variables
        readonly DataLogger Logger3;
        readonly DataLogger Logger4;
        byte fastRead;                   // set to 1 to display small data chunks of Serial data for debugging / control purpose
        int dataStorageIndex;
        double rt;

        # region MainWindow 
        #endregion

        #region File drop

        /// <summary>
        /// Handles a file drop by recording the file's name and size and switching the serial
        /// state; the file's bytes are not sent from this handler.
        /// </summary>
        private void StackPanel_Drop(object sender, DragEventArgs e)
        {

            /* Note that you can have more than one file.*/
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Only the first dropped file is used; any further files in the same drop are
                // ignored.
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                fileName = System.IO.Path.GetFileName(files[0]);

                /* Assuming you have one file that you care about, pass it off to whatever
                    * handling code you have defined.
                    * Read the contents of the file into a stream
                    */
                using Stream inputStream = File.OpenRead(files[0]);
                var newFileStorage = new byte[inputStream.Length];

                // The stream length is a long and is narrowed to uint here, so sizes above
                // uint.MaxValue bytes do not fit.
                fileSize = (uint)inputStream.Length;
                // Resets the received count so each new drop starts counting from zero, not from a
                // previous transfer.
                receivedFileSize = 0;
                tbSerialMonitor.AppendText("SAMPLER RESPONSE: Storage Size: " + (int)inputStream.Length + '\n');
                // Set last, after fileSize and receivedFileSize hold the new file's values, so
                // state 7 always starts with a fresh size and a zero count.
                serialState = 7;
            }

        }

        private void StackPanel_DragLeave(object sender, DragEventArgs e)
        {
        }

        private void StackPanel_DragEnter(object sender, DragEventArgs e)
        {
        }
        #endregion

        #region Menu navigation
        // Event functions for buttons

        // menu navigation
        private void btnHomeActive(object sender, RoutedEventArgs e) { gMainContent.Background = System.Windows.Media.Brushes.LightGray; tcSubMenu.SelectedIndex = 0; tcMain.SelectedIndex = 0; eSerialMonitor.IsExpanded = true; SetSubMenuConnectionState(); }
        /// <summary>
        /// The Storage page keeps the serial monitor expanded, like Home; Deploy and Settings
        /// collapse it.
        /// </summary>
        private void btnStorageSelect(object sender, RoutedEventArgs e) { gMainContent.Background = System.Windows.Media.Brushes.LightGray; tcSubMenu.SelectedIndex = 0; tcMain.SelectedIndex = 2; eSerialMonitor.IsExpanded = true; SetSubMenuConnectionState(); }
        private void btnDeploySelect(object sender, RoutedEventArgs e) { gMainContent.Background = System.Windows.Media.Brushes.LightGray; tcSubMenu.SelectedIndex = 0; tcMain.SelectedIndex = 3; eSerialMonitor.IsExpanded = false; SetSubMenuConnectionState(); }
        private void btnSettingsActive(object sender, RoutedEventArgs e) { gMainContent.Background = System.Windows.Media.Brushes.LightGray; tcSubMenu.SelectedIndex = 0; tcMain.SelectedIndex = 4; eSerialMonitor.IsExpanded = false; SetSubMenuConnectionState(); SerialSpecialBasicSettings_LoadSelected(); setMainUntActiveItems("tiSettings"); }
        /// <summary>
        /// Settings sub-pages switch only tcSettings, leaving tcMain on the settings page chosen by
        /// btnSettingsActive.
        /// </summary>
        private void btnSettingsBasics(object sender, RoutedEventArgs e) { gMainContent.Background = System.Windows.Media.Brushes.LightGray; tcSettings.SelectedIndex = 1; eSerialMonitor.IsExpanded = false; setMainUntActiveItems("tiSettingsBasics"); }
        private void btnSettingsSensor(object sender, RoutedEventArgs e) { gMainContent.Background = System.Windows.Media.Brushes.LightGray; tcSettings.SelectedIndex = 2; eSerialMonitor.IsExpanded = false; setMainUntActiveItems("tiSettingsSensor"); }
        /// <summary>
        /// Opening the output page asks the device for its output configuration on every visit.
        /// </summary>
        private void btnSettingsOutput(object sender, RoutedEventArgs e) { gMainContent.Background = System.Windows.Media.Brushes.LightGray; tcSettings.SelectedIndex = 3; eSerialMonitor.IsExpanded = false; setMainUntActiveItems("tiSettingsOutput"); SerialRequestConfigureOutputs(); }
        private void btnSettingsTelemetry(object sender, RoutedEventArgs e) { gMainContent.Background = System.Windows.Media.Brushes.LightGray; tcSettings.SelectedIndex = 4; eSerialMonitor.IsExpanded = false; setMainUntActiveItems("tiSettingsTelemetry"); }
        private void btnSettingsAdvanced(object sender, RoutedEventArgs e) { gMainContent.Background = System.Windows.Media.Brushes.LightGray; tcSettings.SelectedIndex = 5; eSerialMonitor.IsExpanded = false; setMainUntActiveItems("tiSettingsAdvanced"); }

        #endregion

    }
}
