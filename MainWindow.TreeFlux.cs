/*
 * Handles the TreeFlux controls of the main window. Editing a setting's text zeroes its progress
 * bar, and the sample-bag count is written to EEPROM position 244. Pump speeds are set or
 * requested on module 3, at the address chosen in the advanced address combo box. The three
 * address combo boxes are kept on the same index. Reads request registers 0x3E and 0x40, the same
 * registers the chamber and sample pump setters write.
 */
using System.Windows;
using System.Windows.Controls;

namespace SmartConfig_WPF
{
    public partial class MainWindow : Window
    {

        private void tbSettingsBasicTreeFluxMaxRelease_TextChanged(object sender, TextChangedEventArgs e)
        {
            pBarBasicTreeFluxMaxRelease.Value = 0;
        }

        private void tbSettingsBasicTreeFluxFlushTime_TextChanged(object sender, TextChangedEventArgs e)
        {
            pBarBasicTreeFluxFlushTime.Value = 0;
        }

        private void tbSettingsBasicTreeFluxSampleBags_TextChanged(object sender, TextChangedEventArgs e)
        {
            pBarBasicTreeFluxSampleBags.Value = 0;
        }

        private void btnSettingsBasicTreeFluxSampleBags_Click(object sender, RoutedEventArgs e)
        {
            // The bar is zeroed before the write is started.
            pBarBasicTreeFluxSampleBags.Value = 0;
            WriteEEprom(244, tbSettingsBasicTreeFluxSampleBags.Text);
        }

        private void btnModuleTreeFluxSetChamberPumpSpeed_Click(object sender, RoutedEventArgs e)
        {
            int moduleID = 3;
            // The combo box index is used directly as the address; with nothing selected it is -1,
            // which the unchecked ushort cast below turns into 65535.
            int address = cbTreeFluxAdvancedAddress.SelectedIndex;
            byte register = 0x3E;

            // byte.TryParse rejects non-numeric text and anything outside 0–255, such as "300" or
            // "-1", so nothing is sent in those cases.
            if (!byte.TryParse(tbTreeFluxAdvancedSpeedChamberPump.Text, out byte value))
            {
                MessageBox.Show("Enter a pump speed between 0 and 255.", "Invalid value", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            UsbSendCommand(UsbCommands.AdvancedModuleCommand, (byte)UsbCommands.SetAnalogRegister, (ushort)moduleID, (ushort)address, register, value);
        }

        private void btnModuleTreeFluxSetSamplePumpSpeed_Click(object sender, RoutedEventArgs e)
        {
            int moduleID = 3;
            int address = cbTreeFluxAdvancedAddress.SelectedIndex;
            byte register = 0x40;

            if (!byte.TryParse(tbTreeFluxAdvancedSpeedSamplePump.Text, out byte value))
            {
                MessageBox.Show("Enter a pump speed between 0 and 255.", "Invalid value", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            UsbSendCommand(UsbCommands.AdvancedModuleCommand, (byte)UsbCommands.SetAnalogRegister, (ushort)moduleID, (ushort)address, register, value);
        }

        private void btnModuleTreeFluxGetPumpSpeed_Click(object sender, RoutedEventArgs e)
        {
            // Issues one request per register, in the order chamber pump then sample pump; 3u is
            // the same module ID used by the setters.
            UsbSendCommand(UsbCommands.AdvancedModuleCommand, (byte)UsbCommands.UpdateAnalogRegister, 3u, (ushort)cbTreeFluxAdvancedAddress.SelectedIndex, 0x3Eu);
            UsbSendCommand(UsbCommands.AdvancedModuleCommand, (byte)UsbCommands.UpdateAnalogRegister, 3u, (ushort)cbTreeFluxAdvancedAddress.SelectedIndex, 0x40u);
        }

        private void treeFluxAdresses_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The calibration-variable box shares this handler but is not an address selector, so
            // its changes are ignored.
            if (sender == cbModuleTreeFluxCalibrationVariable) return;
            // Setting SelectedIndex on the other boxes raises this handler again; the flag makes
            // those nested calls return at once.
            if (_treeFluxAdressSynced) return;

            _treeFluxAdressSynced = true;

            int selected = (sender as ComboBox).SelectedIndex;

            cbTreeFluxManualAddress.SelectedIndex = selected;
            cbTreeFluxDataRequestAddress.SelectedIndex = selected;
            cbTreeFluxAdvancedAddress.SelectedIndex = selected;

            // Cleared only after all three boxes are set, so the next user selection syncs again.
            _treeFluxAdressSynced = false;
        }

    }
}
