/*
 * Event handlers for the module pages of the main window turn switches, buttons and combo boxes
 * into module commands sent with UsbSendCommand, and into configuration values stored with
 * WriteEEprom. Most handlers read a combo box's SelectedIndex as the target module's sub address,
 * set the matching progress bar to 0, and then send. The reply sets that bar again, so a bar at 0
 * means no confirmation has come yet. The TreeFlux switch-on stores its direction in
 * _treeFluxSwitchInverted before sending, because the command itself does not carry it and the
 * reply needs it to pick a bar.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using ToggleSwitch;

namespace SmartConfig_WPF
{
    public partial class MainWindow : Window
    {

        #region Module Home

        /// <summary>
        /// Changes the address of whichever single module is connected, with no type or current
        /// address needed.
        /// </summary>
        private void btnModuleHomeChangeAddress_Click(object sender, RoutedEventArgs e)
        {
            // The list position is the new address itself, so the items must run in address order
            // from 0: picking the third entry sends address 2.
            int address = cbModuleHomeChangeAddressNew.SelectedIndex;

            // Without a selection the index is -1, and nothing is sent then.
            if (address < 0)
            {
                // Warns and returns before anything goes out on the USB link.
                MessageBox.Show("Select the new module address.", "Invalid value", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // The wild card reaches the one module that is connected, whatever its type. The reply
            // shows "Changed Address".
            UsbSendCommand(UsbCommands.USB_CMD_MODULE, (byte)ModuleSubCommand.MODULE_CMD_CHANGE_ADDR, (uint)ModuleAddress.ADDR_WILD_CARD, (ushort)address);
        }

        /// <summary>
        /// An info request with only the wild-card module ID and no sub address or value.
        /// </summary>
        private void btnModuleAdvancedInfo_Click(object sender, RoutedEventArgs e)
        {
            // The reply fills tbModuleInfo with the ID, type, sub address and firmware of the
            // connected module.
            UsbSendCommand(UsbCommands.USB_CMD_MODULE, (byte)ModuleSubCommand.MODULE_CMD_INFO, (uint)ModuleAddress.ADDR_WILD_CARD);
        }

        #endregion

        #region Module Enable and Amount

        /// <summary>
        /// Each enable switch clears only its own bar, which shows that the switch now differs from
        /// what the module has confirmed, until the next write.
        /// </summary>
        private void tsModuleEnable_Changed(object sender, RoutedEventArgs e)
        {
            // The switch's index in tsModuleEnable is also the index of its bar in pbModuleEnable.
            int index = tsModuleEnable.IndexOf(sender as HorizontalToggleSwitch);
            // A sender that is not in tsModuleEnable gives -1, and then no bar is touched.
            if (index >= 0)
                pbModuleEnable[index].Value = 0;
        }

        /// <summary>
        /// Writes the states of all enable switches at once, not just the ones that changed.
        /// </summary>
        private void btnModuleEnable_Click(object sender, RoutedEventArgs e)
        {
            // All module types share one bit field, so every enable bar is cleared and the reply
            // sets them all.
            foreach (ProgressBar pb in pbModuleEnable)
                pb.Value = 0;
            // GetValueFromToggles folds the switch states into one value, so one EEPROM write
            // stores the enable state of every module type.
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_MODULE, GetValueFromToggles(tsModuleEnable));
        }

        /// <summary>
        /// Same pattern as the enable switches: a changed amount clears only the bar for that
        /// module type.
        /// </summary>
        private void cbModuleAmount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The combo's index in cbModuleAmount is also the index of its bar in pbModuleAmount.
            int index = Array.IndexOf(cbModuleAmount, sender as ComboBox);
            // A sender that is not in cbModuleAmount gives -1, and then no bar is touched.
            if (index >= 0)
                pbModuleAmount[index].Value = 0;
        }

        /// <summary>
        /// Writes every amount combo at once, not just the changed one.
        /// </summary>
        private void btnModuleAmount_Click(object sender, RoutedEventArgs e)
        {
            // One nibble per module type in one word, so every amount bar is cleared and the reply
            // sets them all.
            foreach (ProgressBar pb in pbModuleAmount)
                pb.Value = 0;
            // All amount combos become one 16-bit value and go to the EEPROM_MODULE_AMOUNT entry
            // in a single write.
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_MODULE_AMOUNT, ConvertComboBoxesToUShort(cbModuleAmount));
        }

        #endregion

        #region AquaMate

        /// <summary>
        /// Thirteen handlers, one for each valve switch, each passing its own fixed valve number to
        /// the shared method.
        /// </summary>
        private void tsAquaMateValve0_Checked(object sender, RoutedEventArgs e) { SwitchAquaMateValve(0); }
        private void tsAquaMateValve1_Checked(object sender, RoutedEventArgs e) { SwitchAquaMateValve(1); }
        private void tsAquaMateValve2_Checked(object sender, RoutedEventArgs e) { SwitchAquaMateValve(2); }
        private void tsAquaMateValve3_Checked(object sender, RoutedEventArgs e) { SwitchAquaMateValve(3); }
        private void tsAquaMateValve4_Checked(object sender, RoutedEventArgs e) { SwitchAquaMateValve(4); }
        private void tsAquaMateValve5_Checked(object sender, RoutedEventArgs e) { SwitchAquaMateValve(5); }
        private void tsAquaMateValve6_Checked(object sender, RoutedEventArgs e) { SwitchAquaMateValve(6); }
        private void tsAquaMateValve7_Checked(object sender, RoutedEventArgs e) { SwitchAquaMateValve(7); }
        private void tsAquaMateValve8_Checked(object sender, RoutedEventArgs e) { SwitchAquaMateValve(8); }
        private void tsAquaMateValve9_Checked(object sender, RoutedEventArgs e) { SwitchAquaMateValve(9); }
        private void tsAquaMateValve10_Checked(object sender, RoutedEventArgs e) { SwitchAquaMateValve(10); }
        private void tsAquaMateValve11_Checked(object sender, RoutedEventArgs e) { SwitchAquaMateValve(11); }
        private void tsAquaMateValve12_Checked(object sender, RoutedEventArgs e) { SwitchAquaMateValve(12); }

        /// <summary>
        /// Runs for Checked and Unchecked, so the switch state picks on or off. tsAquaMateValve
        /// holds the switches in valve order, 0 to 12. The AquaMate page has no address picker,
        /// so the module at sub address 0 is switched.
        /// </summary>
        private void SwitchAquaMateValve(int valve)
        {
            // The switch state at the moment of the event, not the event kind, picks the command,
            // so a handler wired to both events sends on after Checked and off after Unchecked.
            ModuleSubCommand subCommand = tsAquaMateValve[valve].IsChecked
                ? ModuleSubCommand.MODULE_CMD_SWITCH_ON
                : ModuleSubCommand.MODULE_CMD_SWITCH_OFF;

            // Sends module ID ADDR_AQUA_MATE, sub address 0 and the valve number as the value. For
            // valve 7 switched on, that is MODULE_CMD_SWITCH_ON, ADDR_AQUA_MATE, 0, 7. No progress
            // bar is cleared here, unlike the relay and TreeFlux switches.
            UsbSendCommand(UsbCommands.USB_CMD_MODULE, (byte)subCommand, (uint)ModuleAddress.ADDR_AQUA_MATE, 0u, (uint)valve);
        }

        /// <summary>
        /// Purge starts sampler run 1 through the sampler start channel, not the module channel.
        /// </summary>
        private void btnModuleAquaMateStartPurge_Click(object sender, RoutedEventArgs e)
        {
            // Purge and clean are sampler runs of their own; their stop buttons send the sampler
            // stop, as btnStop does.
            UsbSendCommand(UsbCommands.USB_CMD_START, (byte)SamplerSubCommand.SAMPLER_CMD_START1);
        }

        /// <summary>
        /// Clean starts sampler run 2 through the same start command as purge.
        /// </summary>
        private void btnModuleAquaMateStartClean_Click(object sender, RoutedEventArgs e)
        {
            UsbSendCommand(UsbCommands.USB_CMD_START, (byte)SamplerSubCommand.SAMPLER_CMD_START2);
        }

        #endregion

        #region Multi Relay

        /// <summary>
        /// One on handler and one off handler for each relay position from 0 to 15, each passing
        /// its position and direction to SwitchRelay.
        /// </summary>
        private void btnModuleRelaySwitchOnPos0_Click(object sender, RoutedEventArgs e) { SwitchRelay(0, true); }
        private void btnModuleRelaySwitchOffPos0_Click(object sender, RoutedEventArgs e) { SwitchRelay(0, false); }
        private void btnModuleRelaySwitchOnPos1_Click(object sender, RoutedEventArgs e) { SwitchRelay(1, true); }
        private void btnModuleRelaySwitchOffPos1_Click(object sender, RoutedEventArgs e) { SwitchRelay(1, false); }
        private void btnModuleRelaySwitchOnPos2_Click(object sender, RoutedEventArgs e) { SwitchRelay(2, true); }
        private void btnModuleRelaySwitchOffPos2_Click(object sender, RoutedEventArgs e) { SwitchRelay(2, false); }
        private void btnModuleRelaySwitchOnPos3_Click(object sender, RoutedEventArgs e) { SwitchRelay(3, true); }
        private void btnModuleRelaySwitchOffPos3_Click(object sender, RoutedEventArgs e) { SwitchRelay(3, false); }
        private void btnModuleRelaySwitchOnPos4_Click(object sender, RoutedEventArgs e) { SwitchRelay(4, true); }
        private void btnModuleRelaySwitchOffPos4_Click(object sender, RoutedEventArgs e) { SwitchRelay(4, false); }
        private void btnModuleRelaySwitchOnPos5_Click(object sender, RoutedEventArgs e) { SwitchRelay(5, true); }
        private void btnModuleRelaySwitchOffPos5_Click(object sender, RoutedEventArgs e) { SwitchRelay(5, false); }
        private void btnModuleRelaySwitchOnPos6_Click(object sender, RoutedEventArgs e) { SwitchRelay(6, true); }
        private void btnModuleRelaySwitchOffPos6_Click(object sender, RoutedEventArgs e) { SwitchRelay(6, false); }
        private void btnModuleRelaySwitchOnPos7_Click(object sender, RoutedEventArgs e) { SwitchRelay(7, true); }
        private void btnModuleRelaySwitchOffPos7_Click(object sender, RoutedEventArgs e) { SwitchRelay(7, false); }
        private void btnModuleRelaySwitchOnPos8_Click(object sender, RoutedEventArgs e) { SwitchRelay(8, true); }
        private void btnModuleRelaySwitchOffPos8_Click(object sender, RoutedEventArgs e) { SwitchRelay(8, false); }
        private void btnModuleRelaySwitchOnPos9_Click(object sender, RoutedEventArgs e) { SwitchRelay(9, true); }
        private void btnModuleRelaySwitchOffPos9_Click(object sender, RoutedEventArgs e) { SwitchRelay(9, false); }
        private void btnModuleRelaySwitchOnPos10_Click(object sender, RoutedEventArgs e) { SwitchRelay(10, true); }
        private void btnModuleRelaySwitchOffPos10_Click(object sender, RoutedEventArgs e) { SwitchRelay(10, false); }
        private void btnModuleRelaySwitchOnPos11_Click(object sender, RoutedEventArgs e) { SwitchRelay(11, true); }
        private void btnModuleRelaySwitchOffPos11_Click(object sender, RoutedEventArgs e) { SwitchRelay(11, false); }
        private void btnModuleRelaySwitchOnPos12_Click(object sender, RoutedEventArgs e) { SwitchRelay(12, true); }
        private void btnModuleRelaySwitchOffPos12_Click(object sender, RoutedEventArgs e) { SwitchRelay(12, false); }
        private void btnModuleRelaySwitchOnPos13_Click(object sender, RoutedEventArgs e) { SwitchRelay(13, true); }
        private void btnModuleRelaySwitchOffPos13_Click(object sender, RoutedEventArgs e) { SwitchRelay(13, false); }
        private void btnModuleRelaySwitchOnPos14_Click(object sender, RoutedEventArgs e) { SwitchRelay(14, true); }
        private void btnModuleRelaySwitchOffPos14_Click(object sender, RoutedEventArgs e) { SwitchRelay(14, false); }
        private void btnModuleRelaySwitchOnPos15_Click(object sender, RoutedEventArgs e) { SwitchRelay(15, true); }
        private void btnModuleRelaySwitchOffPos15_Click(object sender, RoutedEventArgs e) { SwitchRelay(15, false); }

        /// <summary>
        /// The relay board answers as the multiplexer module type, and the reply sets
        /// pbModuleRelayPos[position] to 100 for on and 0 for off.
        /// </summary>
        private void SwitchRelay(int position, bool on)
        {
            // The selected index in the manual address combo is the relay module's sub address, so
            // the items must be in sub address order.
            int address = cbRelayModuleManualAddress.SelectedIndex;
            // Only two commands are used here, since a relay has no inverted direction.
            ModuleSubCommand subCommand = on ? ModuleSubCommand.MODULE_CMD_SWITCH_ON : ModuleSubCommand.MODULE_CMD_SWITCH_OFF;

            // Clearing the bar first means it shows the new state only after the reply confirms
            // it.
            pbModuleRelayPos[position].Value = 0;
            // The position goes out unchanged as the value, under the multiplexer module ID, with
            // the chosen sub address.
            UsbSendCommand(UsbCommands.USB_CMD_MODULE, (byte)subCommand, (uint)ModuleAddress.ADDR_MULTI_PLEXER_MODULE, (ushort)address, (uint)position);
        }

        #endregion

        #region TreeFlux

        /// <summary>
        /// The handlers cover positions 0 to 7 and 10 to 13. Only position 13 has a second,
        /// inverted on/off pair.
        /// </summary>
        private void btnModuleTreeFluxSwitchOnPos0_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(0, true, false); }
        private void btnModuleTreeFluxSwitchOffPos0_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(0, false, false); }
        private void btnModuleTreeFluxSwitchOnPos1_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(1, true, false); }
        private void btnModuleTreeFluxSwitchOffPos1_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(1, false, false); }
        private void btnModuleTreeFluxSwitchOnPos2_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(2, true, false); }
        private void btnModuleTreeFluxSwitchOffPos2_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(2, false, false); }
        private void btnModuleTreeFluxSwitchOnPos3_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(3, true, false); }
        private void btnModuleTreeFluxSwitchOffPos3_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(3, false, false); }
        private void btnModuleTreeFluxSwitchOnPos4_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(4, true, false); }
        private void btnModuleTreeFluxSwitchOffPos4_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(4, false, false); }
        private void btnModuleTreeFluxSwitchOnPos5_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(5, true, false); }
        private void btnModuleTreeFluxSwitchOffPos5_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(5, false, false); }
        private void btnModuleTreeFluxSwitchOnPos6_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(6, true, false); }
        private void btnModuleTreeFluxSwitchOffPos6_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(6, false, false); }
        private void btnModuleTreeFluxSwitchOnPos7_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(7, true, false); }
        private void btnModuleTreeFluxSwitchOffPos7_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(7, false, false); }
        private void btnModuleTreeFluxSwitchOnPos10_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(10, true, false); }
        private void btnModuleTreeFluxSwitchOffPos10_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(10, false, false); }
        private void btnModuleTreeFluxSwitchOnPos11_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(11, true, false); }
        private void btnModuleTreeFluxSwitchOffPos11_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(11, false, false); }
        private void btnModuleTreeFluxSwitchOnPos12_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(12, true, false); }
        private void btnModuleTreeFluxSwitchOffPos12_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(12, false, false); }
        private void btnModuleTreeFluxSwitchOnPos13_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(13, true, false); }
        private void btnModuleTreeFluxSwitchOffPos13_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(13, false, false); }
        private void btnModuleTreeFluxSwitchOnPos13Inv_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(13, true, true); }
        private void btnModuleTreeFluxSwitchOffPos13Inv_Click(object sender, RoutedEventArgs e) { SwitchTreeFlux(13, false, true); }

        /// <summary>
        /// Positions inside pbModuleTreeFluxPos (0 to 12) have a bar of their own. Position 13 is
        /// shown on the pbModuleTreeFluxPos8/9 pair, and the switch-on reply picks bar 8 or 9 by
        /// _treeFluxSwitchInverted, so an on, inverted or not, sets the flag and sends
        /// MODULE_CMD_SWITCH_ON, the reply that handles this module. Switching off is the same for
        /// both directions.
        /// </summary>
        private void SwitchTreeFlux(int position, bool on, bool inverted)
        {
            // The manual address combo gives the TreeFlux sub address, in list order from 0.
            int address = cbTreeFluxManualAddress.SelectedIndex;
            // Off is the default, and an off leaves _treeFluxSwitchInverted as the last switch-on
            // set it.
            ModuleSubCommand subCommand = ModuleSubCommand.MODULE_CMD_SWITCH_OFF;

            if (on)
            {
                // The flag must be set before the send, because the reply reads it to choose
                // between bar 8 and bar 9.
                _treeFluxSwitchInverted = inverted;
                subCommand = ModuleSubCommand.MODULE_CMD_SWITCH_ON;
            }

            // pbModuleTreeFluxPos holds bars for positions 0 to 12. Position 13 falls past its end
            // and clears both the 8 and 9 bars, since either one may be lit by an earlier on.
            if (position < pbModuleTreeFluxPos.Length)
                pbModuleTreeFluxPos[position].Value = 0;
            else
            {
                pbModuleTreeFluxPos8.Value = 0;
                pbModuleTreeFluxPos9.Value = 0;
            }

            // Sends the same command for both directions of position 13. The direction lives only
            // in the flag, so the module gets MODULE_CMD_SWITCH_ON with value 13 in either case.
            UsbSendCommand(UsbCommands.USB_CMD_MODULE, (byte)subCommand, (uint)ModuleAddress.ADDR_AUTO_SAMPLER8, (ushort)address, (uint)position);
        }

        /// <summary>
        /// Asks the TreeFlux module at the data-request address for one reading.
        /// </summary>
        private void btnModuleTreeFluxRequestData_Click(object sender, RoutedEventArgs e)
        {
            // Same address combo as the live-reading switch, so a single reading and the live
            // reading target the same module.
            int address = cbTreeFluxDataRequestAddress.SelectedIndex;

            // The reply shows the raw and converted pressure and adds them to the module monitor.
            UsbSendCommand(UsbCommands.USB_CMD_MODULE, (byte)ModuleSubCommand.MODULE_CMD_REQUEST_DATA_1, (uint)ModuleAddress.ADDR_AUTO_SAMPLER8, (ushort)address);
        }

        /// <summary>
        /// Starts or stops live readings from the TreeFlux module at the data-request address.
        /// </summary>
        private void tsModuleTreeFluxLiveReading_Changed(object sender, RoutedEventArgs e)
        {
            // The address is read again on every toggle, so changing the combo while live is on
            // does not redirect a running reading until the switch is toggled.
            int address = cbTreeFluxDataRequestAddress.SelectedIndex;

            // Runs for Checked and Unchecked: 1 starts the live reading, 0 stops it.
            uint state = tsModuleTreeFluxLiveReading.IsChecked ? 1u : 0u;
            UsbSendCommand(UsbCommands.USB_CMD_MODULE, (byte)ModuleSubCommand.MODULE_CMD_LIVE, (uint)ModuleAddress.ADDR_AUTO_SAMPLER8, (ushort)address, state);
        }

        /// <summary>
        /// Sends one calibration point. The variable (0 to 3) and the point (0 low, 1 mid, 2 high)
        /// pick the sub-command from MODULE_CMD_CALIBRATE_1_LOW on, three points a variable. The
        /// value goes as a 32-bit float after the module ID and address.
        /// </summary>
        private void btnModuleCalibrationTreeFluxSave_Click(object sender, RoutedEventArgs e)
        {
            // Calibration uses its own address combo, separate from the manual and data-request
            // ones.
            int address = cbTreeFluxAdvancedAddress.SelectedIndex;
            int variable = cbModuleTreeFluxCalibrationVariable.SelectedIndex;
            int point = cbModuleTreeFluxCalibrationPoint.SelectedIndex;

            // Rejects a missing selection (-1) or an index past the command table, since either
            // would compute a sub-command outside the twelve calibration point commands.
            if (variable < 0 || variable > 3 || point < 0 || point > 2)
            {
                MessageBox.Show("Select a calibration variable and point.", "Invalid value", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Parsed the way FloatNumberValidationTextBox checks the box; empty text is refused.
            if (!float.TryParse(tbModuleTreeFluxCalibrationValue.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            {
                MessageBox.Show("Enter a calibration value.", "Invalid value", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Three points per variable: variable 0, point 0 is MODULE_CMD_CALIBRATE_1_LOW itself;
            // variable 2, point 1 is LOW + 7; the largest is variable 3, point 2 at LOW + 11.
            byte subCommand = (byte)((int)ModuleSubCommand.MODULE_CMD_CALIBRATE_1_LOW + variable * 3 + point);
            // SingleToUInt32Bits sends the float's raw IEEE 754 bits, not a rounded integer. For
            // example, 1.5 goes as 0x3FC00000 and the module must read it back as a float.
            UsbSendCommand(UsbCommands.USB_CMD_MODULE, subCommand, (uint)ModuleAddress.ADDR_AUTO_SAMPLER8, (ushort)address, BitConverter.SingleToUInt32Bits(value), true);
        }

        /// <summary>
        /// Stores the points sent so far for the selected variable on the module, with
        /// MODULE_CMD_CALIBRATE_1_APL to _4_APL.
        /// </summary>
        private void btnModuleCalibrationTreeFluxApply_Click(object sender, RoutedEventArgs e)
        {
            // Same calibration address combo as the save button, so apply reaches the module that
            // received the points.
            int address = cbTreeFluxAdvancedAddress.SelectedIndex;
            int variable = cbModuleTreeFluxCalibrationVariable.SelectedIndex;

            // Only the variable is needed here, since apply covers every point sent for that
            // variable.
            if (variable < 0 || variable > 3)
            {
                MessageBox.Show("Select a calibration variable.", "Invalid value", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // One apply command per variable: variable 0 is MODULE_CMD_CALIBRATE_1_APL and
            // variable 3 is APL + 3, so these four commands must be consecutive.
            byte subCommand = (byte)((int)ModuleSubCommand.MODULE_CMD_CALIBRATE_1_APL + variable);
            UsbSendCommand(UsbCommands.USB_CMD_MODULE, subCommand, (uint)ModuleAddress.ADDR_AUTO_SAMPLER8, (ushort)address);
        }

        #endregion

        #region Multiplexer

        /// <summary>
        /// Positions 1 to 6, each with a normal on/off pair and an inverted on/off pair.
        /// </summary>
        private void btnModuleMultiPlexerSwitchOnPos1_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(1, true, false); }
        private void btnModuleMultiPlexerSwitchOffPos1_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(1, false, false); }
        private void btnModuleMultiPlexerSwitchOnPos1_Inv_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(1, true, true); }
        private void btnModuleMultiPlexerSwitchOffPos1_Inv_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(1, false, true); }
        private void btnModuleMultiPlexerSwitchOnPos2_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(2, true, false); }
        private void btnModuleMultiPlexerSwitchOffPos2_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(2, false, false); }
        private void btnModuleMultiPlexerSwitchOnPos2_Inv_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(2, true, true); }
        private void btnModuleMultiPlexerSwitchOffPos2_Inv_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(2, false, true); }
        private void btnModuleMultiPlexerSwitchOnPos3_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(3, true, false); }
        private void btnModuleMultiPlexerSwitchOffPos3_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(3, false, false); }
        private void btnModuleMultiPlexerSwitchOnPos3_Inv_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(3, true, true); }
        private void btnModuleMultiPlexerSwitchOffPos3_Inv_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(3, false, true); }
        private void btnModuleMultiPlexerSwitchOnPos4_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(4, true, false); }
        private void btnModuleMultiPlexerSwitchOffPos4_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(4, false, false); }
        private void btnModuleMultiPlexerSwitchOnPos4_Inv_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(4, true, true); }
        private void btnModuleMultiPlexerSwitchOffPos4_Inv_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(4, false, true); }
        private void btnModuleMultiPlexerSwitchOnPos5_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(5, true, false); }
        private void btnModuleMultiPlexerSwitchOffPos5_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(5, false, false); }
        private void btnModuleMultiPlexerSwitchOnPos5_Inv_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(5, true, true); }
        private void btnModuleMultiPlexerSwitchOffPos5_Inv_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(5, false, true); }
        private void btnModuleMultiPlexerSwitchOnPos6_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(6, true, false); }
        private void btnModuleMultiPlexerSwitchOffPos6_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(6, false, false); }
        private void btnModuleMultiPlexerSwitchOnPos6_Inv_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(6, true, true); }
        private void btnModuleMultiPlexerSwitchOffPos6_Inv_Click(object sender, RoutedEventArgs e) { SwitchMultiPlexer(6, false, true); }

        /// <summary>
        /// Positions 1 to 6 go out as 0 to 5, the index of their bar in pbModuleMultiPlexerPos;
        /// the Inv bars sit six slots further on, as the replies expect. Switching on inverted
        /// sends MODULE_CMD_SWITCH_INVERT. Switching off is the same for both directions, and its
        /// reply clears both bars.
        /// </summary>
        private void SwitchMultiPlexer(int position, bool on, bool inverted)
        {
            // The manual address combo gives the multiplexer sub address, in list order from 0.
            int address = cbModuleMultiPlexerManualAddress.SelectedIndex;
            // The buttons count positions from 1 and the wire counts from 0: position 1 goes out
            // as 0 and position 6 as 5.
            int index = position - 1;
            ModuleSubCommand subCommand = ModuleSubCommand.MODULE_CMD_SWITCH_OFF;

            // Only switch-on tells the directions apart, by sub-command. Off is
            // MODULE_CMD_SWITCH_OFF for both.
            if (on)
                subCommand = inverted ? ModuleSubCommand.MODULE_CMD_SWITCH_INVERT : ModuleSubCommand.MODULE_CMD_SWITCH_ON;

            // Inverted bars take indices 6 to 11, so pbModuleMultiPlexerPos needs twelve entries.
            // Position 4 inverted clears bar 9, and position 4 normal clears bar 3.
            pbModuleMultiPlexerPos[inverted ? index + 6 : index].Value = 0;
            // The value sent is the 0-based index, and its bar is cleared first so that only the
            // reply lights it again.
            UsbSendCommand(UsbCommands.USB_CMD_MODULE, (byte)subCommand, (uint)ModuleAddress.ADDR_MULTI_PLEXER_MODULE, (ushort)address, (uint)index);
        }

        #endregion

        #region Module Debug

        /// <summary>
        /// Runs for both switch states, sending SAMPLER_CMD_DEBUG through the start command and
        /// picking the output by the value that follows.
        /// </summary>
        private void tsDebugModule_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // Like the cellular debug switch: the sampler debug sub-command with 0 turns the
            // output off, and the module channel turns the module output on.
            if (tsDebugModule.IsChecked == false)
                UsbSendCommand(UsbCommands.USB_CMD_START, (byte)SamplerSubCommand.SAMPLER_CMD_DEBUG, 0);
            else
                UsbSendCommand(UsbCommands.USB_CMD_START, (byte)SamplerSubCommand.SAMPLER_CMD_DEBUG, (uint)SensorChannel.CH_MODULE);
        }

        #endregion

    }
}
