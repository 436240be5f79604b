/*
 * Takes one EEPROM address and value and copies the value into the matching settings control of
 * the main window. HandleEEPROM narrows the address to 16 bits, maps it onto EEPROM_TABLE and
 * switches on it. Each case writes the value into a text box, label, combo box or toggle group,
 * and most cases then set one or more progress bars to 100 to mark that field as received. Some
 * addresses pack two byte-sized fields into one value, and bit-field addresses are expanded into
 * checked states, either directly or through SetTogglesFromValue and ApplyUShortToComboBoxes.
 * Because it writes to WPF controls it has to run on the window's dispatcher thread, and any
 * exception ends that one update and is discarded.
 */
using System;
using System.Collections;
using System.IO.Compression;
using System.IO.Ports;
using System.Linq;
using System.Net.Http;
using System.Net.Mail;
using System.Net.Sockets;
using System.Reflection.Emit;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using ScottPlot;
using ScottPlot.Plottables;
using MQTTnet;
using System.Text.Json;
using ToggleSwitch;
using Microsoft.Win32;
using static System.Net.Mime.MediaTypeNames;

//setup interface mangeement functions
namespace SmartConfig_WPF
{
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : Window
    {
        //update EEPROM from incoming packets
        private void HandleEEPROM(int _address, int _value)
        {
            // Every step below writes to WPF controls, which throw if touched from a thread other
            // than the one that created them, so the caller must already be on the window's
            // dispatcher. The empty catch at the end discards that and every other exception, so a
            // failure ends this one update silently, and any controls already written in the same
            // case keep their new values.
            try
            {
                // The int is narrowed to ushort first, so in the default unchecked context only
                // its low 16 bits pick the entry: 0x10005 and 5 reach the same case. Casting to an
                // enum never fails, so an address with no matching member simply matches no case
                // below.
                EEPROM_TABLE converted_addr = (EEPROM_TABLE)(ushort)_address;

                // There is no default branch, so addresses not listed here are ignored with no
                // error and no change to the UI. Supporting a new EEPROM field means adding a case
                // here.
                switch (converted_addr)
                {
                    // -- Sampling Setup -- //
                    case EEPROM_TABLE.EEPROM_SAMPLER_MODE:

                        // The stored value is used directly as the list position, so it must match
                        // the item order of cbSamplerMode.
                        cbSamplerMode.SelectedIndex = _value;
                        pBarBasicSamplerMode.Value = 100;
                        // The home label mirrors the text of the item just selected. If no item
                        // ends up selected, SelectedItem is null and ToString throws. The catch
                        // then discards the exception, leaving the home label unchanged while the
                        // progress bar above already reads 100.
                        string tempStr = cbSamplerMode.SelectedItem.ToString();
                        lblHomeSamplerMode.Content = tempStr;
                        break;

                    case EEPROM_TABLE.EEPROM_SAMPLING_INTERVAL:

                        // The interval arrives as a total minute count and is split into whole
                        // hours and leftover minutes: 135 gives 2 hours and 15 minutes. Integer
                        // division truncates toward zero, so a negative value such as -75 shows as
                        // -1 and -15.
                        int tempHour = _value / 60;
                        int tempMin = _value - (tempHour * 60);
                        tbSettingsBasicHour.Text = tempHour.ToString();
                        tbSettingsBasicMinute.Text = tempMin.ToString();
                        pBarBasicSampleInterval.Value = 100;
                        break;

                    // -- Sampling Algorithm -- //
                    case EEPROM_TABLE.EEPROM_ANALOG_1_MULTIPLIER:

                        // Content receives the boxed int itself, which WPF displays as its decimal
                        // text. The bar beside each field reaching 100 marks that field as
                        // received.
                        lblSettingsAnalogMultiplier1_1.Content = _value;
                        pbSettingsAnalogVoltage1_1.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_2_MULTIPLIER:

                        lblSettingsAnalogMultiplier1_2.Content = _value;
                        pbSettingsAnalogVoltage1_2.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_3_MULTIPLIER:

                        lblSettingsAnalogMultiplier1_3.Content = _value;
                        pbSettingsAnalogVoltage1_3.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_4_MULTIPLIER:

                        // Analog channels 4 to 6 use controls suffixed 2_1 to 2_3, after channels
                        // 1 to 3 used 1_1 to 1_3, so the channel number and the control suffix
                        // differ.
                        lblSettingsAnalogMultiplier2_1.Content = _value;
                        pbSettingsAnalogVoltage2_1.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_5_MULTIPLIER:

                        lblSettingsAnalogMultiplier2_2.Content = _value;
                        pbSettingsAnalogVoltage2_2.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_6_MULTIPLIER:

                        lblSettingsAnalogMultiplier2_3.Content = _value;
                        pbSettingsAnalogVoltage2_3.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_MAIN_SUPPLY:

                        // The readings from here down to EEPROM_USB use the Analytics1 to
                        // Analytics5 controls, in the same label-plus-bar form as the analog
                        // multipliers.
                        lblSettingsAnalogMultiplierAnalytics1.Content = _value;
                        pbSettingsAnalogVoltageAnalytics1.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_MAIN_FUSE:

                        lblSettingsAnalogMultiplierAnalytics2.Content = _value;
                        pbSettingsAnalogVoltageAnalytics2.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_5V:

                        lblSettingsAnalogMultiplierAnalytics3.Content = _value;
                        pbSettingsAnalogVoltageAnalytics3.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_3V3:

                        lblSettingsAnalogMultiplierAnalytics4.Content = _value;
                        pbSettingsAnalogVoltageAnalytics4.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_USB:

                        lblSettingsAnalogMultiplierAnalytics5.Content = _value;
                        pbSettingsAnalogVoltageAnalytics5.Value = 100;
                        break;

                    // Each analog channel carries six calibration numbers, low, mid and high for
                    // both the Vol side and the Val side, shown as plain decimal text. The pattern
                    // repeats for channels 2 to 6 with the same control suffixes as the
                    // multipliers above.
                    case EEPROM_TABLE.EEPROM_ANALOG_1_LOW_VOL:

                        tbSettingsAnalogCalLowVol1_1.Text = _value.ToString();
                        pbSettingsAnalogCalLowVol1_1.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_1_MID_VOL:

                        tbSettingsAnalogCalMidVol1_1.Text = _value.ToString();
                        pbSettingsAnalogCalMidVol1_1.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_1_HIG_VOL:

                        tbSettingsAnalogCalHighVol1_1.Text = _value.ToString();
                        pbSettingsAnalogCalHighVol1_1.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_1_LOW_VAL:

                        tbSettingsAnalogCalLowVal1_1.Text = _value.ToString();
                        pbSettingsAnalogCalLowVal1_1.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_1_MID_VAL:

                        tbSettingsAnalogCalMidVal1_1.Text = _value.ToString();
                        pbSettingsAnalogCalMidVal1_1.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_1_HIG_VAL:

                        tbSettingsAnalogCalHighVal1_1.Text = _value.ToString();
                        pbSettingsAnalogCalHighVal1_1.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_2_LOW_VOL:

                        tbSettingsAnalogCalLowVol1_2.Text = _value.ToString();
                        pbSettingsAnalogCalLowVol1_2.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_2_MID_VOL:

                        tbSettingsAnalogCalMidVol1_2.Text = _value.ToString();
                        pbSettingsAnalogCalMidVol1_2.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_2_HIG_VOL:

                        tbSettingsAnalogCalHighVol1_2.Text = _value.ToString();
                        pbSettingsAnalogCalHighVol1_2.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_2_LOW_VAL:

                        tbSettingsAnalogCalLowVal1_2.Text = _value.ToString();
                        pbSettingsAnalogCalLowVal1_2.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_2_MID_VAL:

                        tbSettingsAnalogCalMidVal1_2.Text = _value.ToString();
                        pbSettingsAnalogCalMidVal1_2.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_2_HIG_VAL:

                        tbSettingsAnalogCalHighVal1_2.Text = _value.ToString();
                        pbSettingsAnalogCalHighVal1_2.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_3_LOW_VOL:

                        tbSettingsAnalogCalLowVol1_3.Text = _value.ToString();
                        pbSettingsAnalogCalLowVol1_3.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_3_MID_VOL:

                        tbSettingsAnalogCalMidVol1_3.Text = _value.ToString();
                        pbSettingsAnalogCalMidVol1_3.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_3_HIG_VOL:

                        tbSettingsAnalogCalHighVol1_3.Text = _value.ToString();
                        pbSettingsAnalogCalHighVol1_3.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_3_LOW_VAL:

                        tbSettingsAnalogCalLowVal1_3.Text = _value.ToString();
                        pbSettingsAnalogCalLowVal1_3.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_3_MID_VAL:

                        tbSettingsAnalogCalMidVal1_3.Text = _value.ToString();
                        pbSettingsAnalogCalMidVal1_3.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_3_HIG_VAL:

                        tbSettingsAnalogCalHighVal1_3.Text = _value.ToString();
                        pbSettingsAnalogCalHighVal1_3.Value = 100;
                        break;

                    // From channel 4 on, the calibration controls switch to the 2_x suffixes,
                    // matching the multiplier mapping.
                    case EEPROM_TABLE.EEPROM_ANALOG_4_LOW_VOL:

                        tbSettingsAnalogCalLowVol2_1.Text = _value.ToString();
                        pbSettingsAnalogCalLowVol2_1.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_4_MID_VOL:

                        tbSettingsAnalogCalMidVol2_1.Text = _value.ToString();
                        pbSettingsAnalogCalMidVol2_1.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_4_HIG_VOL:

                        tbSettingsAnalogCalHighVol2_1.Text = _value.ToString();
                        pbSettingsAnalogCalHighVol2_1.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_4_LOW_VAL:

                        tbSettingsAnalogCalLowVal2_1.Text = _value.ToString();
                        pbSettingsAnalogCalLowVal2_1.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_4_MID_VAL:

                        tbSettingsAnalogCalMidVal2_1.Text = _value.ToString();
                        pbSettingsAnalogCalMidVal2_1.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_4_HIG_VAL:

                        tbSettingsAnalogCalHighVal2_1.Text = _value.ToString();
                        pbSettingsAnalogCalHighVal2_1.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_5_LOW_VOL:

                        tbSettingsAnalogCalLowVol2_2.Text = _value.ToString();
                        pbSettingsAnalogCalLowVol2_2.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_5_MID_VOL:

                        tbSettingsAnalogCalMidVol2_2.Text = _value.ToString();
                        pbSettingsAnalogCalMidVol2_2.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_5_HIG_VOL:

                        tbSettingsAnalogCalHighVol2_2.Text = _value.ToString();
                        pbSettingsAnalogCalHighVol2_2.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_5_LOW_VAL:

                        tbSettingsAnalogCalLowVal2_2.Text = _value.ToString();
                        pbSettingsAnalogCalLowVal2_2.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_5_MID_VAL:

                        tbSettingsAnalogCalMidVal2_2.Text = _value.ToString();
                        pbSettingsAnalogCalMidVal2_2.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_5_HIG_VAL:

                        tbSettingsAnalogCalHighVal2_2.Text = _value.ToString();
                        pbSettingsAnalogCalHighVal2_2.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_6_LOW_VOL:

                        tbSettingsAnalogCalLowVol2_3.Text = _value.ToString();
                        pbSettingsAnalogCalLowVol2_3.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_6_MID_VOL:

                        tbSettingsAnalogCalMidVol2_3.Text = _value.ToString();
                        pbSettingsAnalogCalMidVol2_3.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_6_HIG_VOL:

                        tbSettingsAnalogCalHighVol2_3.Text = _value.ToString();
                        pbSettingsAnalogCalHighVol2_3.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_6_LOW_VAL:

                        tbSettingsAnalogCalLowVal2_3.Text = _value.ToString();
                        pbSettingsAnalogCalLowVal2_3.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_6_MID_VAL:

                        tbSettingsAnalogCalMidVal2_3.Text = _value.ToString();
                        pbSettingsAnalogCalMidVal2_3.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_6_HIG_VAL:

                        tbSettingsAnalogCalHighVal2_3.Text = _value.ToString();
                        pbSettingsAnalogCalHighVal2_3.Value = 100;
                        break;

                    // Sensor read time, low-voltage threshold and read interval are plain numeric
                    // fields: the raw value as decimal text, plus its bar.
                    case EEPROM_TABLE.EEPROM_SENSOR_READ_TIME:

                        tbSettingsBasicSensorReadTime.Text = _value.ToString();
                        pbSettingsBasicSensorReadTime.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_PWM_STRENGTH:

                        // The cast keeps only the low 16 bits of the value, which are then passed
                        // to ApplyUShortToComboBoxes along with cbPwmStrength.
                        ApplyUShortToComboBoxes((ushort)_value, cbPwmStrength);
                        pbSettingsOutputConifgPWM.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_LOW_VOLTAGE_THRESHOLD:

                        // The threshold is shown as the raw integer, with no scaling applied here.
                        tbLowVoltage.Text = _value.ToString();
                        pbLowVoltage.Value = 100;
                        break;

                    // -- Sampling Setup -- //
                    case EEPROM_TABLE.EEPROM_SENSOR_READ_INTERVAL:

                        tbBasicReadInterval.Text = _value.ToString();
                        pBarBasicReadInterval.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ACTIVE_SENSOR_PORT:

                        // The value is reinterpreted as unsigned so SetTogglesFromValue can read
                        // it as a bit field. In an unchecked context a negative int such as -1
                        // becomes 0xFFFFFFFF, with every bit set.
                        SetTogglesFromValue(tsInputs, (uint)_value);
                        pbarSettingsSensorConfig.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_ANALOG_CONFIG:

                        SetTogglesFromValue(tsAnalog_Config, (uint)_value);
                        pbSettingsSensorAnalog1.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_I2C_CONFIG:

                        SetTogglesFromValue(tsI2C_Config, (uint)_value);
                        pbSettingsSensorI2C.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_PULSE_CONFIG:

                        SetTogglesFromValue(tsPulse_Config, (uint)_value);
                        pbPulseConfigAnalog.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_TF_FLUSH_BAG:

                        tbSettingsBasicTreeFluxFlushBag.Text = _value.ToString();
                        pBarBasicTreeFluxFlushBag.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_SAMPLE_NUMBERS:

                        // Two byte-sized fields share this address. Bits 8 to 15 go to the first
                        // text box, bits 0 to 7 go to the second, and any higher bits are dropped.
                        // For example, 0x0305 shows 3 and 5.
                        int tempVal = ((_value >> 8) & 0xFF);
                        int tempVal1 = (_value & 0xFF);

                        tbSettingsBasicSampleNumber.Text = tempVal.ToString();
                        tbSettingsBasicSampleNumber1.Text = tempVal1.ToString();
                        pbAquaMateSampleNumber.Value = 100;
                        // Both halves' bars are marked together, even when one of the bytes is
                        // zero.
                        pbAquaMateSampleNumber1.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_SAVE_INTERVAL:

                      tbBasicSaveInterval.Text = _value.ToString();
                      pBarBasicSaveInterval.Value = 100;
                      break;

                   // MAX_FILL_TIME_AM fills tbBasicTimeFour and PURGE_TIME_AM fills
                   // tbSettingsBasicTimeFive, each as the raw integer.
                   case EEPROM_TABLE.EEPROM_MAX_FILL_TIME_AM:

                      tbBasicTimeFour.Text = _value.ToString();
                      pBarBasicTimeFour.Value = 100;
                      break;

                   case EEPROM_TABLE.EEPROM_PURGE_TIME_AM:

                      tbSettingsBasicTimeFive.Text = _value.ToString();
                      pBarBasicTimeFive.Value = 100;
                      break;

                   case EEPROM_TABLE.EEPROM_WARMUP_TIME:

                      tbBasicWarmUp.Text = _value.ToString();
                      pBarBasicWarmUp.Value = 100;
                      break;

                   // -- Advanced -- //
                   case EEPROM_TABLE.EEPROM_SYSTEM_CONFIG:

                     // cbSystemConfig is handed to SetTogglesFromValue, so its entries are set
                     // from the bits of the value, like the sensor toggle groups.
                     SetTogglesFromValue(cbSystemConfig, (uint)_value);
                     pbSystemConfig.Value = 100;
                     break;

                   case EEPROM_TABLE.EEPROM_TRIGGER:

                     // This uses the same byte split as the sample numbers. The high byte is the
                     // list position in cbTriggerInitial and the low byte the position in
                     // cbTriggerRepeating, so 0x0201 selects item 2 and item 1.
                     int tempVal2 = ((_value >> 8) & 0xFF);
                     int tempVal3 = (_value & 0xFF);

                     cbTriggerInitial.SelectedIndex = tempVal2;
                     cbTriggerRepeating.SelectedIndex = tempVal3;
                     pbTriggerInitial.Value = 100;
                     pbTriggerRepeating.Value = 100;
                     break;

                  case EEPROM_TABLE.EEPROM_RS485_CONFIG:

                     // A single 16-bit value is passed with cbRS485Config, and both the config bar
                     // and the baud-rate bar are marked from it.
                     ApplyUShortToComboBoxes((ushort)_value, cbRS485Config);
                     pbSettingsRS485Config.Value = 100;
                     pbSettingsRS485BaudRate.Value = 100;
                     break;

                  // Not used in current Sonde
                  case EEPROM_TABLE.EEPROM_RS232_CONFIG:

                     ApplyUShortToComboBoxes((ushort)_value, cbRS232Config);
                     pbSettingsRS232Config.Value = 100;
                     pbSettingsRS232BaudRate.Value = 100;
                     break;

                  case EEPROM_TABLE.EEPROM_RS232_SETTING:

                     // This one value marks three rows: the string config, the delimiter and the
                     // sensor string config.
                     ApplyUShortToComboBoxes((ushort)_value, cbRS232StringConfig);
                     pbSettingsR232StringConfig.Value = 100;
                     pbSettingsSensorRS232Delimiter.Value = 100;
                     pbSettingsSensorRS232StringConfig.Value = 100;
                     break;

                  case EEPROM_TABLE.EEPROM_UART1_CONFIG:

                     ApplyUShortToComboBoxes((ushort)_value, cbUart1Config);
                     pbSettingsUart1Config.Value = 100;
                     pbSettingsUart1BaudRate.Value = 100;
                     break;

                  case EEPROM_TABLE.EEPROM_UART2_CONFIG:

                     ApplyUShortToComboBoxes((ushort)_value, cbUart2Config);
                     pbSettingsUart2Config.Value = 100;
                     pbSettingsUart2BaudRate.Value = 100;
                     break;

                  case EEPROM_TABLE.EEPROM_UART3_CONFIG:

                     // Unlike UART1 and UART2, UART3 marks only its config bar; no baud-rate bar
                     // is set here.
                     ApplyUShortToComboBoxes((ushort)_value, cbUart3Config);
                     pbSettingsUart3Config.Value = 100;
                     break;

                  case EEPROM_TABLE.EEPROM_UART1_SETTING:

                     // The UART string settings use the same 16-bit narrowing and each marks a
                     // single sensor string bar.
                     ApplyUShortToComboBoxes((ushort)_value, cbUart1StringConfig);
                     pbSettingsSensorUart1StringConfig.Value = 100;
                     break;

                  case EEPROM_TABLE.EEPROM_UART2_SETTING:

                     ApplyUShortToComboBoxes((ushort)_value, cbUart2StringConfig);
                     pbSettingsSensorUart2StringConfig.Value = 100;
                     break;

                  case EEPROM_TABLE.EEPROM_UART3_SETTING:

                     ApplyUShortToComboBoxes((ushort)_value, cbUart3StringConfig);
                     pbSettingsSensorUart3StringConfig.Value = 100;
                     break;

                  case EEPROM_TABLE.EEPROM_CELLULAR_SETTINGS:

                     // Cellular settings are treated as a bit field and go through
                     // SetTogglesFromValue.
                     SetTogglesFromValue(cbCellularConfig, (uint)_value);
                     pbCellularConfig.Value = 100;
                     break;

                  // New for 30M
                  case EEPROM_TABLE.EEPROM_MODULE:

                        // BitConverter.GetBytes turns the int into four bytes in the machine's
                        // byte order, and BitArray numbers bits from bit 0 of the first byte. On
                        // little-endian Windows, temp[i] is therefore bit i of the value: 5 checks
                        // toggles 0 and 2 and clears the rest.
                        BitArray temp = new BitArray(BitConverter.GetBytes(_value));

                        // The loop stops at whichever is shorter, the toggle list or the 32 bits,
                        // so extra toggles keep their previous state and extra bits are ignored.
                        for (int i = 0; i < tsModuleEnable.Count && i < temp.Length; i++)
                        {
                            // IsChecked is given true or false, never null, so every toggle in
                            // range ends in a definite state.
                            tsModuleEnable[i].IsChecked = temp[i];
                        }
                        // Every bar in pbModuleEnable is marked, however many toggles were
                        // actually updated.
                        for(int i = 0; i < pbModuleEnable.Count(); i++)
                        {
                            pbModuleEnable[i].Value = 100;
                        }
                        break;

                    case EEPROM_TABLE.EEPROM_SYSTEM_LICENSE:

                        // Only the low eight bits are read, one per license entry. cbLicense must
                        // hold at least eight items; otherwise the index throws, the catch
                        // discards it, and Program.receivedLicense is not set.
                        BitArray license = new BitArray(BitConverter.GetBytes(_value));

                        for(int i = 0; i < 8; i++)
                        {
                            bool curr = license[i];
                            cbLicense[i].IsChecked = curr;
                            
                            // Granted licenses are drawn in the system highlight colour and
                            // missing ones in grey text, so the state shows beyond the check mark
                            // alone.
                            if(curr)
                                cbLicense[i].Foreground = System.Windows.SystemColors.HighlightBrush;
                            else
                                cbLicense[i].Foreground = System.Windows.SystemColors.GrayTextBrush;
                        
                            // SwitchLicense is called for each of the eight bits, granted or not,
                            // so it receives both true and false calls in a single update.
                            SwitchLicense(i, curr);
                        }
                        // This is set only after all eight bits have been applied. This case sets
                        // no progress bar.
                        Program.receivedLicense = true;
                        break;

                    // New for 30M
                    case EEPROM_TABLE.EEPROM_MODULE_AMOUNT:

                        // Same 16-bit narrowing as the other combo-box fields, after which every
                        // bar in pbModuleAmount is marked.
                        ApplyUShortToComboBoxes((ushort)_value, cbModuleAmount);
                        for(int i = 0; i < pbModuleAmount.Count(); i++)
                        {
                            pbModuleAmount[i].Value = 100;
                        }
                        break;

                    case EEPROM_TABLE.EEPROM_DISABLE_SENSOR_POWERDOWN:

                       // The power-down setting is expanded as a bit field through
                       // SetTogglesFromValue, like the other toggle groups.
                       SetTogglesFromValue(cbSensorPowerDownConfig, (uint)_value);
                       pbDisablePowerDown.Value = 100;
                       break;

                    case EEPROM_TABLE.EEPROM_TIME_OFFSET:

                       // Casting to sbyte keeps the low byte and reads it as signed. In an
                       // unchecked context, 250 shows as -6 and 0xFF as -1, while values from -128
                       // to 127 show as sent.
                       sbyte temp2 = (sbyte)_value;
                       tbSettingsTimeOffset.Text = temp2.ToString();
                       pbSettingsTimeOffset.Value = 100;
                       break;

                     // i2c connected
                     case EEPROM_TABLE.EEPROM_CONNECTED_I2C:

                       // The connected I2C selection is reinterpreted as an unsigned bit mask, the
                       // same as the other toggle groups.
                       SetTogglesFromValue(cbI2CSensorSelection, (uint)_value);
                       pbSensorI2cSelection.Value = 100;
                       break;

                     // sensor interval
                     case EEPROM_TABLE.EEPROM_UPDATE_FREQUENCY:

                       tbBasicTelemetryUpdateFrequency.Text = _value.ToString();
                       pBarBasicTelemetryUpdateFrequency.Value = 1000;
                       break;

                     // pump delay
                     case EEPROM_TABLE.EEPROM_PUMP_DELAY:

                       tbBasicAquaMatePumpDelay.Text = _value.ToString();
                       pbBasicAquaMatePumpDelay.Value = 100;
                       break;

                     case EEPROM_TABLE.EEPROM_TRIGGER_CONDITION:

                       // The high byte selects the initial sensor condition and the low byte the
                       // repeating one, so 0x0102 selects item 1 and item 2.
                       int tempVal8 = ((_value >> 8) & 0xFF);
                       int tempVal9 = (_value & 0xFF);

                       cbTriggerInitialSensorCondition.SelectedIndex = tempVal8;
                       cbTriggerRepeatingSensorCondition.SelectedIndex = tempVal9;
                       pbTriggerInitialSensor.Value = 100;
                       pbTriggerRepeatingSensor.Value = 100;
                       break;

                     case EEPROM_TABLE.EEPROM_TRIGGER_POSITION:

                       // The two positions share one value in the same way, but they are shown as
                       // numbers in text boxes rather than used as list positions. Any byte from 0
                       // to 255 can appear.
                       int temVal10 = ((_value >> 8) & 0xFF);
                       int temVal11 = (_value & 0xFF);

                       tbTriggerInitialSensorValue.Text = temVal10.ToString();
                       tbTriggerRepeatingSensorValue.Text = temVal11.ToString();
                       pbTriggerRepeatingSensorValue.Value = 100;
                       pbTriggerInitialSensorValue.Value = 100;
                       break;

                     // The low and high bounds for the initial trigger (suffix 0) and the
                     // repeating trigger (suffix 1) each take the whole value, not a byte.
                     case EEPROM_TABLE.EEPROM_TRIGGER_VALUE_LOW0:

                       tbTriggerInitialSensorLowValue.Text = _value.ToString();
                       pbTriggerInitialSensorLowValue.Value = 100;
                       break;

                     case EEPROM_TABLE.EEPROM_TRIGGER_VALUE_HIGH0:

                       tbTriggerInitialSensorHighValue.Text = _value.ToString();
                       pbTriggerInitialSensorHighValue.Value = 100;
                       break;

                     case EEPROM_TABLE.EEPROM_TRIGGER_VALUE_LOW1:

                       tbTriggerRepeatingSensorLowValue.Text = _value.ToString();
                       pbTriggerRepeatingSensorLowValue.Value = 100;
                       break;

                     case EEPROM_TABLE.EEPROM_TRIGGER_VALUE_HIGH1:

                       tbTriggerRepeatingSensorHighValue.Text = _value.ToString();
                       pbTriggerRepeatingSensorHighValue.Value = 100;
                       break;

                   case EEPROM_TABLE.EEPROM_TF_PURGE_TIME:

                      tbSettingsBasicTreeFluxPurgeTime.Text = _value.ToString();
                      pBarBasicTreeFluxPurgeTime.Value = 100;
                      break;

                   // The tree-flux timings show the raw value as decimal text.
                   // EEPROM_TF_SAMPLE_TIME fills the control named MaxRelease.
                   case EEPROM_TABLE.EEPROM_TF_SAMPLE_TIME:

                      tbSettingsBasicTreeFluxMaxRelease.Text = _value.ToString();
                      pBarBasicTreeFluxMaxRelease.Value = 100;
                      break;

                    case EEPROM_TABLE.EEPROM_TF_FLUSH_TIME:

                      tbSettingsBasicTreeFluxFlushTime.Text = _value.ToString();
                      pBarBasicTreeFluxFlushTime.Value = 100;
                      break;

                    case EEPROM_TABLE.EEPROM_TF_EQUILIBRATION_TIME:

                      tbSettingsBasicTreeFluxEquilibrationTime.Text = _value.ToString();
                      pBarBasicTreeFluxEquilibrationTime.Value = 100;
                      break;

                   case EEPROM_TABLE.EEPROM_TF_SAMPLE_BAGS:

                      tbSettingsBasicTreeFluxSampleBags.Text = _value.ToString();
                      pBarBasicTreeFluxSampleBags.Value = 100;
                      break;

                    // The twelve user-defined parameters are shown unchanged as decimal text, one
                    // text box and one bar per address.
                    case EEPROM_TABLE.EEPROM_UD_PARAMETER_1:

                        tbBasicUserDefParam1.Text = _value.ToString();
                        pBarBasicUserDefParam1.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_UD_PARAMETER_2:

                        tbBasicUserDefParam2.Text = _value.ToString();
                        pBarBasicUserDefParam2.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_UD_PARAMETER_3:

                        tbBasicUserDefParam3.Text = _value.ToString();
                        pBarBasicUserDefParam3.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_UD_PARAMETER_4:

                        tbBasicUserDefParam4.Text = _value.ToString();
                        pBarBasicUserDefParam4.Value = 100;
                        break;

                    case EEPROM_TABLE.EEPROM_UD_PARAMETER_5:

                        tbBasicUserDefParam5.Text = _value.ToString();
                        pBarBasicUserDefParam5.Value = 100;
                        break;
                    case EEPROM_TABLE.EEPROM_UD_PARAMETER_6:

                        tbBasicUserDefParam6.Text = _value.ToString();
                        pBarBasicUserDefParam6.Value = 100;
                        break;
                    case EEPROM_TABLE.EEPROM_UD_PARAMETER_7:

                        tbBasicUserDefParam7.Text = _value.ToString();
                        pBarBasicUserDefParam7.Value = 100;
                        break;
                    case EEPROM_TABLE.EEPROM_UD_PARAMETER_8:

                        tbBasicUserDefParam8.Text = _value.ToString();
                        pBarBasicUserDefParam8.Value = 100;
                        break;
                    case EEPROM_TABLE.EEPROM_UD_PARAMETER_9:

                        tbBasicUserDefParam9.Text = _value.ToString();
                        pBarBasicUserDefParam9.Value = 100;
                        break;
                    case EEPROM_TABLE.EEPROM_UD_PARAMETER_10:

                        tbBasicUserDefParam10.Text = _value.ToString();
                        pBarBasicUserDefParam10.Value = 100;
                        break;
                    case EEPROM_TABLE.EEPROM_UD_PARAMETER_11:

                        tbBasicUserDefParam11.Text = _value.ToString();
                        pBarBasicUserDefParam11.Value = 100;
                        break;
                    case EEPROM_TABLE.EEPROM_UD_PARAMETER_12:

                        tbBasicUserDefParam12.Text = _value.ToString();
                        pBarBasicUserDefParam12.Value = 100;
                        break;
                }
            }
            catch { }
        }
    }
}
