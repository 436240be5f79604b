using System;
using System.Collections;
using System.Data;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using ToggleSwitch;

namespace SmartConfig_WPF
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Applies one stored setting read from device memory. The address picks the field, the
        /// value is decoded into it, and the matching progress bar is set to 100 to show that field
        /// has been loaded. An exception inside a case stops that case where it is: assignments
        /// already made stay, the progress bar is not set, and the caller sees no exception.
        /// </summary>
        private void HandleEEPROM(int _address, int _value)
        {
            // Every WPF control assignment below needs the UI thread. A call from a serial or
            // network thread would throw, and this try would swallow the exception, leaving the
            // field and its progress bar untouched with no sign that anything failed.
            try
            {
                switch (_address)
                {
                    // Sampler Mode
                    case EEPROM_Map.AddressSamplerMode:
                        // The stored value is used directly as the combo index, so the item order
                        // in cbSamplerMode must match the device's numbering.
                        cbSamplerMode.SelectedIndex = _value;
                        // A value of 100 marks this field as loaded from the device.
                        pBarBasicSamplerMode.Value = 100;
                        break;

                    // Basic Read Interval
                    case EEPROM_Map.AddressBasicReadInterval:
                        tbBasicReadInterval.Text = _value.ToString();
                        pBarBasicReadInterval.Value = 100;
                        break;

                    // Sampling Interval
                    case EEPROM_Map.AddressSamplingInterval:
                        // The interval is stored in minutes and shown as hours plus minutes.
                        // Example: 135 gives 2 h and 15 min. Integer division truncates toward
                        // zero, so -75 shows -1 h and -15 min.
                        var dataHour = _value / 60;
                        // This is the remainder, equal to _value % 60 for these operands.
                        var dataMinute = _value - (dataHour * 60);
                        tbSettingsBasicHour.Text = dataHour.ToString();
                        tbSettingsBasicMinute.Text = dataMinute.ToString();
                        pBarBasicSampleInterval.Value = 100;
                        break;

                    // Basic Save Interval
                    case EEPROM_Map.AddressBasicSaveInterval:
                        tbBasicSaveInterval.Text = _value.ToString();
                        pBarBasicSaveInterval.Value = 100;
                        break;

                    // Basic Time One
                    case EEPROM_Map.AddressBasicTimeOne:
                        tbBasicTimeOne.Text = _value.ToString();
                        pBarBasicTimeOne.Value = 100;
                        break;

                    // Basic Time Two
                    case EEPROM_Map.AddressBasicTimeTwo:
                        tbBasicTimeTwo.Text = _value.ToString();
                        pBarBasicTimeTwo.Value = 100;
                        break;

                    // Basic Time Three
                    case EEPROM_Map.AddressBasicTimeThree:
                        tbBasicTimeThree.Text = _value.ToString();
                        pBarBasicTimeThree.Value = 100;
                        break;

                    // Basic Time Four
                    case EEPROM_Map.AddressBasicTimeFour:
                        tbBasicTimeFour.Text = _value.ToString();
                        pBarBasicTimeFour.Value = 100;
                        break;

                    // Basic Time Five
                    case EEPROM_Map.AddressBasicTimeFive:
                        tbSettingsBasicTimeFive.Text = _value.ToString();
                        pBarBasicTimeFive.Value = 100;
                        break;

                    // Basic Warm Up
                    case EEPROM_Map.AddressBasicWarmUp:
                        tbBasicWarmUp.Text = _value.ToString();
                        pBarBasicWarmUp.Value = 100;
                        break;

                    // Basic Averaging
                    case EEPROM_Map.AddressBasicAveraging:
                        tbSettingsBasicAveraging.Text = _value.ToString();
                        pbSettingsBasicAveraging.Value = 100;
                        break;

                    // Settings Analog Analytic Multiplier 1
                    case EEPROM_Map.AddressSettingsAnalyticMultiplier1:
                        // The label receives the int itself as Content, not a formatted string, so
                        // WPF renders it with the int's own ToString.
                        lblSettingsAnalogMultiplierAnalytics1.Content = _value;
                        pbSettingsAnalogVoltageAnalytics1.Value = 100;
                        break;
                    // Settings Analog Analytic Multiplier 2
                    case EEPROM_Map.AddressSettingsAnalyticMultiplier2:
                        lblSettingsAnalogMultiplierAnalytics2.Content = _value;
                        pbSettingsAnalogVoltageAnalytics2.Value = 100;
                        break;

                    // Settings Analog Analytic Multiplier 3
                    case EEPROM_Map.AddressSettingsAnalyticMultiplier3:
                        lblSettingsAnalogMultiplierAnalytics3.Content = _value;
                        pbSettingsAnalogVoltageAnalytics3.Value = 100;
                        break;

                    // Settings Analog Analytic Multiplier 4
                    case EEPROM_Map.AddressSettingsAnalyticMultiplier4:
                        lblSettingsAnalogMultiplierAnalytics4.Content = _value;
                        pbSettingsAnalogVoltageAnalytics4.Value = 100;
                        break;

                    // Settings Analog Analytic Multiplier 5
                    case EEPROM_Map.AddressSettingsAnalyticMultiplier5:
                        lblSettingsAnalogMultiplierAnalytics5.Content = _value;
                        pbSettingsAnalogVoltageAnalytics5.Value = 100;
                        break;

                    // Settings Analog Multiplier 1_1
                    case EEPROM_Map.AddressSettingsAnalogMultiplier1_1:
                        lblSettingsAnalogMultiplier1_1.Content = _value;
                        pbSettingsAnalogVoltage1_1.Value = 100;
                        break;
                    // Settings Analog Multiplier 1_2
                    case EEPROM_Map.AddressSettingsAnalogMultiplier1_2:
                        lblSettingsAnalogMultiplier1_2.Content = _value;
                        pbSettingsAnalogVoltage1_2.Value = 100;
                        break;
                    // Settings Analog Multiplier 1_3
                    case EEPROM_Map.AddressSettingsAnalogMultiplier1_3:
                        lblSettingsAnalogMultiplier1_3.Content = _value;
                        pbSettingsAnalogVoltage1_3.Value = 100;
                        break;

                    // Settings Analog Multiplier 2_1
                    case EEPROM_Map.AddressSettingsAnalogMultiplier2_1:
                        lblSettingsAnalogMultiplier2_1.Content = _value;
                        pbSettingsAnalogVoltage2_1.Value = 100;
                        break;
                    // Settings Analog Multiplier 2_2
                    case EEPROM_Map.AddressSettingsAnalogMultiplier2_2:
                        lblSettingsAnalogMultiplier2_2.Content = _value;
                        pbSettingsAnalogVoltage2_2.Value = 100;
                        break;
                    // Settings Analog Multiplier 2_3
                    case EEPROM_Map.AddressSettingsAnalogMultiplier2_3:
                        lblSettingsAnalogMultiplier2_3.Content = _value;
                        pbSettingsAnalogVoltage2_3.Value = 100;
                        break;

                    // Settings Analog Multiplier 3_1
                    case EEPROM_Map.AddressSettingsAnalogMultiplier3_1:
                        lblSettingsAnalogMultiplier3_1.Content = _value;
                        pbSettingsAnalogVoltage3_1.Value = 100;
                        break;
                    // Settings Analog Multiplier 3_2
                    case EEPROM_Map.AddressSettingsAnalogMultiplier3_2:
                        lblSettingsAnalogMultiplier3_2.Content = _value;
                        pbSettingsAnalogVoltage3_2.Value = 100;
                        break;
                    // Settings Analog Multiplier 3_3
                    case EEPROM_Map.AddressSettingsAnalogMultiplier3_3:
                        lblSettingsAnalogMultiplier3_3.Content = _value;
                        pbSettingsAnalogVoltage3_3.Value = 100;
                        break;

                    // Settings Analog Cal 1 Low Vol 
                    case EEPROM_Map.AddressSettingsAnalogCal1_LowVol:
                        // Calibration slots 1 to 9 fill the X_Y controls in row order: slot n goes
                        // to X = (n-1)/3+1 and Y = (n-1)%3+1. So Cal 4 fills the 2_1 fields and
                        // Cal 9 fills 3_3. Each slot has a low, mid and high Vol and Val.
                        tbSettingsAnalogCalLowVol1_1.Text = _value.ToString();
                        pbSettingsAnalogCalLowVol1_1.Value = 100;
                        break;
                    // Settings Analog Cal 1 Mid Vol
                    case EEPROM_Map.AddressSettingsAnalogCal1_MidVol:
                        tbSettingsAnalogCalMidVol1_1.Text = _value.ToString();
                        pbSettingsAnalogCalMidVol1_1.Value = 100;
                        break;

                    // Settings Analog Cal 1 High Vol
                    case EEPROM_Map.AddressSettingsAnalogCal1_HighVol:
                        tbSettingsAnalogCalHighVol1_1.Text = _value.ToString();
                        pbSettingsAnalogCalHighVol1_1.Value = 100;
                        break;

                    // Settings Analog Cal 1 Low Val
                    case EEPROM_Map.AddressSettingsAnalogCal1_LowVal:
                        tbSettingsAnalogCalLowVal1_1.Text = _value.ToString();
                        pbSettingsAnalogCalLowVal1_1.Value = 100;
                        break;

                    // Settings Analog Cal 1 Mid Val
                    case EEPROM_Map.AddressSettingsAnalogCal1_MidVal:
                        tbSettingsAnalogCalMidVal1_1.Text = _value.ToString();
                        pbSettingsAnalogCalMidVal1_1.Value = 100;
                        break;

                    // Settings Analog Cal 1 High Val
                    case EEPROM_Map.AddressSettingsAnalogCal1_HighVal:
                        tbSettingsAnalogCalHighVal1_1.Text = _value.ToString();
                        pbSettingsAnalogCalHighVal1_1.Value = 100;
                        break;

                    // Settings Analog Cal 2 Low Vol
                    case EEPROM_Map.AddressSettingsAnalogCal2_LowVol:
                        tbSettingsAnalogCalLowVol1_2.Text = _value.ToString();
                        pbSettingsAnalogCalLowVol1_2.Value = 100;
                        break;

                    // Settings Analog Cal 2 Mid Vol
                    case EEPROM_Map.AddressSettingsAnalogCal2_MidVol:
                        tbSettingsAnalogCalMidVol1_2.Text = _value.ToString();
                        pbSettingsAnalogCalMidVol1_2.Value = 100;
                        break;

                    // Settings Analog Cal 2 High Vol
                    case EEPROM_Map.AddressSettingsAnalogCal2_HighVol:
                        tbSettingsAnalogCalHighVol1_2.Text = _value.ToString();
                        pbSettingsAnalogCalHighVol1_2.Value = 100;
                        break;

                    // Settings Analog Cal 2 Low Val
                    case EEPROM_Map.AddressSettingsAnalogCal2_LowVal:
                        tbSettingsAnalogCalLowVal1_2.Text = _value.ToString();
                        pbSettingsAnalogCalLowVal1_2.Value = 100;
                        break;

                    // Settings Analog Cal 2 Mid Val
                    case EEPROM_Map.AddressSettingsAnalogCal2_MidVal:
                        tbSettingsAnalogCalMidVal1_2.Text = _value.ToString();
                        pbSettingsAnalogCalMidVal1_2.Value = 100;
                        break;

                    // Settings Analog Cal 2 High Val
                    case EEPROM_Map.AddressSettingsAnalogCal2_HighVal:
                        tbSettingsAnalogCalHighVal1_2.Text = _value.ToString();
                        pbSettingsAnalogCalHighVal1_2.Value = 100;
                        break;

                    // Settings Analog Cal 3 Low Vol
                    case EEPROM_Map.AddressSettingsAnalogCal3_LowVol:
                        tbSettingsAnalogCalLowVol1_3.Text = _value.ToString();
                        pbSettingsAnalogCalLowVol1_3.Value = 100;
                        break;

                    // Settings Analog Cal 3 Mid Vol
                    case EEPROM_Map.AddressSettingsAnalogCal3_MidVol:
                        tbSettingsAnalogCalMidVol1_3.Text = _value.ToString();
                        pbSettingsAnalogCalMidVol1_3.Value = 100;
                        break;

                    // Settings Analog Cal 3 High Vol
                    case EEPROM_Map.AddressSettingsAnalogCal3_HighVol:
                        tbSettingsAnalogCalHighVol1_3.Text = _value.ToString();
                        pbSettingsAnalogCalHighVol1_3.Value = 100;
                        break;

                    // Settings Analog Cal 3 Low Val
                    case EEPROM_Map.AddressSettingsAnalogCal3_LowVal:
                        tbSettingsAnalogCalLowVal1_3.Text = _value.ToString();
                        pbSettingsAnalogCalLowVal1_3.Value = 100;
                        break;

                    // Settings Analog Cal 3 Mid Val
                    case EEPROM_Map.AddressSettingsAnalogCal3_MidVal:
                        tbSettingsAnalogCalMidVal1_3.Text = _value.ToString();
                        pbSettingsAnalogCalMidVal1_3.Value = 100;
                        break;

                    // Settings Analog Cal 3 High Val
                    case EEPROM_Map.AddressSettingsAnalogCal3_HighVal:
                        tbSettingsAnalogCalHighVal1_3.Text = _value.ToString();
                        pbSettingsAnalogCalHighVal1_3.Value = 100;
                        break;

                    // Settings Analog Cal 4 Low Vol
                    case EEPROM_Map.AddressSettingsAnalogCal4_LowVol:
                        tbSettingsAnalogCalLowVol2_1.Text = _value.ToString();
                        pbSettingsAnalogCalLowVol2_1.Value = 100;
                        break;

                    // Settings Analog Cal 4 Mid Vol
                    case EEPROM_Map.AddressSettingsAnalogCal4_MidVol:
                        tbSettingsAnalogCalMidVol2_1.Text = _value.ToString();
                        pbSettingsAnalogCalMidVol2_1.Value = 100;
                        break;

                    // Settings Analog Cal 4 High Vol
                    case EEPROM_Map.AddressSettingsAnalogCal4_HighVol:
                        tbSettingsAnalogCalHighVol2_1.Text = _value.ToString();
                        pbSettingsAnalogCalHighVol2_1.Value = 100;
                        break;

                    // Settings Analog Cal 4 Low Val
                    case EEPROM_Map.AddressSettingsAnalogCal4_LowVal:
                        tbSettingsAnalogCalLowVal2_1.Text = _value.ToString();
                        pbSettingsAnalogCalLowVal2_1.Value = 100;
                        break;

                    // Settings Analog Cal 4 Mid Val
                    case EEPROM_Map.AddressSettingsAnalogCal4_MidVal:
                        tbSettingsAnalogCalMidVal2_1.Text = _value.ToString();
                        pbSettingsAnalogCalMidVal2_1.Value = 100;
                        break;

                    // Settings Analog Cal 4 High Val
                    case EEPROM_Map.AddressSettingsAnalogCal4_HighVal:
                        tbSettingsAnalogCalHighVal2_1.Text = _value.ToString();
                        pbSettingsAnalogCalHighVal2_1.Value = 100;
                        break;

                    // Settings Analog Cal 5 Low Vol
                    case EEPROM_Map.AddressSettingsAnalogCal5_LowVol:
                        tbSettingsAnalogCalLowVol2_2.Text = _value.ToString();
                        pbSettingsAnalogCalLowVol2_2.Value = 100;
                        break;

                    // Settings Analog Cal 5 Mid Vol
                    case EEPROM_Map.AddressSettingsAnalogCal5_MidVol:
                        tbSettingsAnalogCalMidVol2_2.Text = _value.ToString();
                        pbSettingsAnalogCalMidVol2_2.Value = 100;
                        break;

                    // Settings Analog Cal 5 High Vol
                    case EEPROM_Map.AddressSettingsAnalogCal5_HighVol:
                        tbSettingsAnalogCalHighVol2_2.Text = _value.ToString();
                        pbSettingsAnalogCalHighVol2_2.Value = 100;
                        break;

                    // Settings Analog Cal 5 Low Val
                    case EEPROM_Map.AddressSettingsAnalogCal5_LowVal:
                        tbSettingsAnalogCalLowVal2_2.Text = _value.ToString();
                        pbSettingsAnalogCalLowVal2_2.Value = 100;
                        break;

                    // Settings Analog Cal 5 Mid Val
                    case EEPROM_Map.AddressSettingsAnalogCal5_MidVal:
                        tbSettingsAnalogCalMidVal2_2.Text = _value.ToString();
                        pbSettingsAnalogCalMidVal2_2.Value = 100;
                        break;

                    // Settings Analog Cal 5 High Val
                    case EEPROM_Map.AddressSettingsAnalogCal5_HighVal:
                        tbSettingsAnalogCalHighVal2_2.Text = _value.ToString();
                        pbSettingsAnalogCalHighVal2_2.Value = 100;
                        break;

                    // Settings Analog Cal 6 Low Vol
                    case EEPROM_Map.AddressSettingsAnalogCal6_LowVol:
                        tbSettingsAnalogCalLowVol2_3.Text = _value.ToString();
                        pbSettingsAnalogCalLowVol2_3.Value = 100;
                        break;

                    // Settings Analog Cal 6 Mid Vol
                    case EEPROM_Map.AddressSettingsAnalogCal6_MidVol:
                        tbSettingsAnalogCalMidVol2_3.Text = _value.ToString();
                        pbSettingsAnalogCalMidVol2_3.Value = 100;
                        break;

                    // Settings Analog Cal 6 High Vol
                    case EEPROM_Map.AddressSettingsAnalogCal6_HighVol:
                        tbSettingsAnalogCalHighVol2_3.Text = _value.ToString();
                        pbSettingsAnalogCalHighVol2_3.Value = 100;
                        break;

                    // Settings Analog Cal 6 Low Val
                    case EEPROM_Map.AddressSettingsAnalogCal6_LowVal:
                        tbSettingsAnalogCalLowVal2_3.Text = _value.ToString();
                        pbSettingsAnalogCalLowVal2_3.Value = 100;
                        break;

                    // Settings Analog Cal 6 Mid Val
                    case EEPROM_Map.AddressSettingsAnalogCal6_MidVal:
                        tbSettingsAnalogCalMidVal2_3.Text = _value.ToString();
                        pbSettingsAnalogCalMidVal2_3.Value = 100;
                        break;

                    // Settings Analog Cal 6 High Val
                    case EEPROM_Map.AddressSettingsAnalogCal6_HighVal:
                        tbSettingsAnalogCalHighVal2_3.Text = _value.ToString();
                        pbSettingsAnalogCalHighVal2_3.Value = 100;
                        break;

                    // Settings Analog Cal 7 Low Vol
                    case EEPROM_Map.AddressSettingsAnalogCal7_LowVol:
                        tbSettingsAnalogCalLowVol3_1.Text = _value.ToString();
                        pbSettingsAnalogCalLowVol3_1.Value = 100;
                        break;

                    // Settings Analog Cal 7 Mid Vol
                    case EEPROM_Map.AddressSettingsAnalogCal7_MidVol:
                        tbSettingsAnalogCalMidVol3_1.Text = _value.ToString();
                        pbSettingsAnalogCalMidVol3_1.Value = 100;
                        break;

                    // Settings Analog Cal 7 High Vol
                    case EEPROM_Map.AddressSettingsAnalogCal7_HighVol:
                        tbSettingsAnalogCalHighVol3_1.Text = _value.ToString();
                        pbSettingsAnalogCalHighVol3_1.Value = 100;
                        break;

                    // Settings Analog Cal 7 Low Val
                    case EEPROM_Map.AddressSettingsAnalogCal7_LowVal:
                        tbSettingsAnalogCalLowVal3_1.Text = _value.ToString();
                        pbSettingsAnalogCalLowVal3_1.Value = 100;
                        break;

                    // Settings Analog Cal 7 Mid Val
                    case EEPROM_Map.AddressSettingsAnalogCal7_MidVal:
                        tbSettingsAnalogCalMidVal3_1.Text = _value.ToString();
                        pbSettingsAnalogCalMidVal3_1.Value = 100;
                        break;

                    // Settings Analog Cal 7 High Val
                    case EEPROM_Map.AddressSettingsAnalogCal7_HighVal:
                        tbSettingsAnalogCalHighVal3_1.Text = _value.ToString();
                        pbSettingsAnalogCalHighVal3_1.Value = 100;
                        break;

                    // Settings Analog Cal 8 Low Vol
                    case EEPROM_Map.AddressSettingsAnalogCal8_LowVol:
                        tbSettingsAnalogCalLowVol3_2.Text = _value.ToString();
                        pbSettingsAnalogCalLowVol3_2.Value = 100;
                        break;

                    // Settings Analog Cal 8 Mid Vol
                    case EEPROM_Map.AddressSettingsAnalogCal8_MidVol:
                        tbSettingsAnalogCalMidVol3_2.Text = _value.ToString();
                        pbSettingsAnalogCalMidVol3_2.Value = 100;
                        break;

                    // Settings Analog Cal 8 High Vol
                    case EEPROM_Map.AddressSettingsAnalogCal8_HighVol:
                        tbSettingsAnalogCalHighVol3_2.Text = _value.ToString();
                        pbSettingsAnalogCalHighVol3_2.Value = 100;
                        break;

                    // Settings Analog Cal 8 Low Val
                    case EEPROM_Map.AddressSettingsAnalogCal8_LowVal:
                        tbSettingsAnalogCalLowVal3_2.Text = _value.ToString();
                        pbSettingsAnalogCalLowVal3_2.Value = 100;
                        break;

                    // Settings Analog Cal 8 Mid Val
                    case EEPROM_Map.AddressSettingsAnalogCal8_MidVal:
                        tbSettingsAnalogCalMidVal3_2.Text = _value.ToString();
                        pbSettingsAnalogCalMidVal3_2.Value = 100;
                        break;

                    // Settings Analog Cal 8 High Val
                    case EEPROM_Map.AddressSettingsAnalogCal8_HighVal:
                        tbSettingsAnalogCalHighVal3_2.Text = _value.ToString();
                        pbSettingsAnalogCalHighVal3_2.Value = 100;
                        break;

                    // Settings Analog Cal 9 Low Vol
                    case EEPROM_Map.AddressSettingsAnalogCal9_LowVol:
                        tbSettingsAnalogCalLowVol3_3.Text = _value.ToString();
                        pbSettingsAnalogCalLowVol3_3.Value = 100;
                        break;

                    // Settings Analog Cal 9 Mid Vol
                    case EEPROM_Map.AddressSettingsAnalogCal9_MidVol:
                        tbSettingsAnalogCalMidVol3_3.Text = _value.ToString();
                        pbSettingsAnalogCalMidVol3_3.Value = 100;
                        break;

                    // Settings Analog Cal 9 High Vol
                    case EEPROM_Map.AddressSettingsAnalogCal9_HighVol:
                        tbSettingsAnalogCalHighVol3_3.Text = _value.ToString();
                        pbSettingsAnalogCalHighVol3_3.Value = 100;
                        break;

                    // Settings Analog Cal 9 Low Val
                    case EEPROM_Map.AddressSettingsAnalogCal9_LowVal:
                        tbSettingsAnalogCalLowVal3_3.Text = _value.ToString();
                        pbSettingsAnalogCalLowVal3_3.Value = 100;
                        break;

                    // Settings Analog Cal 9 Mid Val
                    case EEPROM_Map.AddressSettingsAnalogCal9_MidVal:
                        tbSettingsAnalogCalMidVal3_3.Text = _value.ToString();
                        pbSettingsAnalogCalMidVal3_3.Value = 100;
                        break;

                    // Settings Analog Cal 9 High Val
                    case EEPROM_Map.AddressSettingsAnalogCal9_HighVal:
                        tbSettingsAnalogCalHighVal3_3.Text = _value.ToString();
                        pbSettingsAnalogCalHighVal3_3.Value = 100;
                        break;

                    // Settings Sensor  
                    case EEPROM_Map.AddressSettingsSensorConfig:
                        // BitConverter.GetBytes returns the int's four bytes in machine byte
                        // order, and BitArray numbers bits from the least significant bit of byte
                        // 0. On a little-endian machine, index i is therefore bit i of the value.
                        // Example: 5 (binary 101) turns on analog 1_1 and 1_3 and turns every
                        // other switch off. Bits 13 to 31 are not read.
                        var dataSetting = new BitArray(BitConverter.GetBytes(_value));
                        tsSettingsSensorAnalog1_1.IsChecked = dataSetting[0];
                        tsSettingsSensorAnalog1_2.IsChecked = dataSetting[1];
                        tsSettingsSensorAnalog1_3.IsChecked = dataSetting[2];
                        tsSettingsSensorAnalog2_1.IsChecked = dataSetting[3];
                        tsSettingsSensorAnalog2_2.IsChecked = dataSetting[4];
                        tsSettingsSensorAnalog2_3.IsChecked = dataSetting[5];
                        tsSensorRS485.IsChecked = dataSetting[6];
                        tsSensorRS232.IsChecked = dataSetting[7];
                        tsSensorI2C.IsChecked = dataSetting[8];
                        tsSensorSDI12.IsChecked = dataSetting[9];
                        tsSensorModule.IsChecked = dataSetting[10];
                        tsSensorUART1.IsChecked = dataSetting[11];
                        tsSensorUART2.IsChecked = dataSetting[12];

                        // All three progress bars are marked together because one word carries the
                        // analog, serial and module switches. They are set even when every switch
                        // is off.
                        pbSettingsSensorAnalog1.Value = 100;
                        pbSettingsSensorAnalog2.Value = 100;
                        pbarSettingsSensorConfig.Value = 100;
                        break;

                    // Settings Output  
                    case EEPROM_Map.AddressSettingsOutput:
                        // The output setting is packed as decimal digits, not bits: two digits for
                        // the device choice, then one digit each for outputs 1, 2 and 3. A leading
                        // zero of the device choice is lost in the int, so a four-digit value is
                        // padded back to five. Example: 1210 becomes "01210", giving device index
                        // 1 and outputs 2, 1 and 0.
                        var dataOutput = _value.ToString();
                        if (dataOutput.Length == 4)
                        {
                            dataOutput = "0" + dataOutput;
                        }

                        // With three digits or fewer, a Substring below throws partway through.
                        // Only the combo boxes set before it change, and the progress bar stays
                        // unset. With six or more digits, only the first five are read.
                        cbSettingsOutputDevices.SelectedIndex = short.Parse(dataOutput.Substring(0, 2));
                        cbSettingsOutput1.SelectedIndex = short.Parse(dataOutput.Substring(2, 1));
                        cbSettingsOutput2.SelectedIndex = short.Parse(dataOutput.Substring(3, 1));
                        cbSettingsOutput3.SelectedIndex = short.Parse(dataOutput.Substring(4, 1));
                        pbarSettingsOutputConfig.Value = 100;
                        break;

                    // Settings Output Config PWM 
                    case EEPROM_Map.AddressSettingsOutputConifgPWM:
                        // Two byte-sized PWM settings share one word. The cast keeps the low 16
                        // bits; the high byte goes to PWM1 and the low byte to PWM2. Example: 7730
                        // (0x1E32) gives 30 and 50.
                        var dataPWM = (short)_value;
                        // Shift binds tighter than &, so this is (dataPWM >> 8) & 0xff. The short
                        // is sign-extended when promoted for the shift, and the mask brings the
                        // result back into 0 to 255 even when bit 15 is set.
                        var dataPWM1 = dataPWM >> 8 & 0xff;
                        var dataPWM2 = dataPWM & 0xff;
                        tbSettingsOutputConifgPWM1.Text = dataPWM1.ToString();
                        // No progress bar is set for this address. pbSettingsOutputConifgPWM is
                        // marked only when the second PWM word arrives.
                        tbSettingsOutputConifgPWM2.Text = dataPWM2.ToString();
                        break;

                    // Settings Output Config PWM  
                    case EEPROM_Map.AddressSettingsOutputConifgPWM2:
                        // Same layout as the first PWM word: high byte to PWM3, low byte to PWM4.
                        var dataPWM11 = (short)_value;
                        var dataPWM12 = dataPWM11 >> 8 & 0xff;
                        var dataPWM13 = dataPWM11 & 0xff;
                        tbSettingsOutputConifgPWM3.Text = dataPWM12.ToString();
                        tbSettingsOutputConifgPWM4.Text = dataPWM13.ToString();
                        pbSettingsOutputConifgPWM.Value = 100;
                        break;

                    // System Config  
                    case EEPROM_Map.AddressSystemConfig:
                        var dataConfig = new BitArray(BitConverter.GetBytes(_value));
                        // The loop visits bits 0 to 8, but only bits 0 to 4 have a checkbox, so
                        // higher bits are not shown.
                        for (int i = 0; i <= 8; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    cbSystemConfig_0.IsChecked = dataConfig[i];
                                    break;
                                case 1:
                                    cbSystemConfig_1.IsChecked = dataConfig[i];
                                    break;
                                case 2:
                                    cbSystemConfig_2.IsChecked = dataConfig[i];
                                    break;
                                case 3:
                                    cbSystemConfig_3.IsChecked = dataConfig[i];
                                    break;
                                case 4:
                                    cbSystemConfig_4.IsChecked = dataConfig[i];
                                    break;
                            }
                        }
                        pbSystemConfig.Value = 100;
                        break;

                    // State Type
                    case EEPROM_Map.AddressStateTypeTrigger:
                        // Start type comes from position 0 and trigger from position 1 of the
                        // value as returned by int_digit. Both are used directly as zero-based
                        // combo indexes.
                        cbStartType.SelectedIndex = int_digit(_value, 0);
                        cbTrigger.SelectedIndex = int_digit(_value, 1);
                        pbStartType.Value = 100;
                        pbTrigger.Value = 100;
                        break;

                    // Low Voltage
                    case EEPROM_Map.AddressLowVoltage:
                        tbLowVoltage.Text = _value.ToString();
                        pbLowVoltage.Value = 100;
                        break;

                    // Points USB
                    case EEPROM_Map.AddressPointsUSB:
                        // Bits 0 to 4 drive the five power-down checkboxes, using the same
                        // BitArray bit order as the sensor word. Higher bits are not read.
                        var dataUSB = new BitArray(BitConverter.GetBytes(_value));
                        cbDisablePowerDown_0.IsChecked = dataUSB[0];
                        cbDisablePowerDown_1.IsChecked = dataUSB[1];
                        cbDisablePowerDown_2.IsChecked = dataUSB[2];
                        cbDisablePowerDown_3.IsChecked = dataUSB[3];
                        cbDisablePowerDown_4.IsChecked = dataUSB[4];

                        pbDisablePowerDown.Value = 100;
                        break;

                    // RS485 Sensor Selection
                    case EEPROM_Map.AddressSettingsRS485SensorSelection:
                        var dataRS485SensorSelection = new BitArray(BitConverter.GetBytes(_value));
                        // Only bit 0 is applied, to the first RS485 sensor checkbox. The progress
                        // bar is marked regardless of the other bits.
                        for (int i = 0; i <= 1; i++)
                        {
                            if (i == 0)
                            {
                                cbSettingsRS485SensorSelection_1.IsChecked = dataRS485SensorSelection[i];
                            }
                        }
                        pbSettingsRS485SensorSelection.Value = 100;
                        break;

                    // RS232 Value Delimiter / Values to Save
                    case EEPROM_Map.AddressSettingsSensorRS232Delimiter:
                        // The high byte is the number of values to save and the low byte is the
                        // delimiter combo index. Example: 770 (0x0302) gives 3 values to save and
                        // delimiter index 2.
                        var dataRS232ValueDelimiterValuesToSave = (short)_value;
                        var dataRS232ValuesToSave = (dataRS232ValueDelimiterValuesToSave >> 8) & 0xff;
                        var dataRS232Delimiter = dataRS232ValueDelimiterValuesToSave & 0xff;
                        // The delimiter is a zero-based combo index, so the combo's item order
                        // must match the device's coding.
                        cbSettingsSensorRS232Delimiter.SelectedIndex = dataRS232Delimiter;
                        tbSettingsSensorRS232ValuesToSave.Text = dataRS232ValuesToSave.ToString();
                        pbSettingsSensorRS232Delimiter.Value = 100;
                        break;

                    // RS232 Start/End Delimiter / X Values
                    case EEPROM_Map.AddressSettingsSensorRS232ValuesStart:
                        // The high byte goes to tbSettingsSensorRS232ValuesStart and the low byte
                        // to tbSettingsSensorRS232ValuesXValues. Example: 2565 (0x0A05) gives 10
                        // and 5.
                        var dataRS232ValueStartEndValueXValues = (short)_value;
                        var dataRS232ValuesStart = (dataRS232ValueStartEndValueXValues >> 8) & 0xff;
                        var dataRS232ValuesXValues = dataRS232ValueStartEndValueXValues & 0xff;
                        tbSettingsSensorRS232ValuesStart.Text = dataRS232ValuesStart.ToString();
                        tbSettingsSensorRS232ValuesXValues.Text = dataRS232ValuesXValues.ToString();
                        pbSettingsSensorRS232StringConfig.Value = 100;
                        break;

                    // UART 1 Value Delimiter / Values to Save
                    case EEPROM_Map.AddressSettingsSensorUART1:
                        // The UART words are cast to ushort rather than short, so the low 16 bits
                        // arrive unsigned. The split into delimiter, values to save, start and X
                        // values happens in DecodeSettings. Both UART addresses share that
                        // decoder, differing only in the target controls.
                        var dataUart1ValueDelimiterValuesToSave = (ushort)_value;
                        DecodeSettings(dataUart1ValueDelimiterValuesToSave, cbSettingsSensorUart1Delimiter, tbSettingsSensorUart1ValuesToSave, tbSettingsSensorUart1ValuesStart, tbSettingsSensorUart1ValuesXValues);
                        pbSettingsSensorUart1StringConfig.Value = 100;
                        break;

                    // UART 2 Value Delimiter / Values to Save
                    case EEPROM_Map.AddressSettingsSensorUART2:
                        var dataUart2ValueDelimiterValuesToSave = (ushort)_value;
                        DecodeSettings(dataUart2ValueDelimiterValuesToSave, cbSettingsSensorUart2Delimiter, tbSettingsSensorUart2ValuesToSave, tbSettingsSensorUart2ValuesStart, tbSettingsSensorUart2ValuesXValues);
                        pbSettingsSensorUart2StringConfig.Value = 100;
                        break;

                    // License
                    case EEPROM_Map.AddressLicense:
                        // Bits 0 to 6 map in order to cbMenuLic0 through cbMenuLic6. No progress
                        // bar is set for the licence.
                        var dataLicense = new BitArray(BitConverter.GetBytes(_value));
                        for (int i = 0; i <= 6; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    cbMenuLic0.IsChecked = dataLicense[i];
                                    break;
                                case 1:
                                    cbMenuLic1.IsChecked = dataLicense[i];
                                    break;
                                case 2:
                                    cbMenuLic2.IsChecked = dataLicense[i];
                                    break;
                                case 3:
                                    cbMenuLic3.IsChecked = dataLicense[i];
                                    break;
                                case 4:
                                    cbMenuLic4.IsChecked = dataLicense[i];
                                    break;
                                case 5:
                                    cbMenuLic5.IsChecked = dataLicense[i];
                                    break;
                                case 6:
                                    cbMenuLic6.IsChecked = dataLicense[i];
                                    break;
                            }
                        }
                        break;
                    case EEPROM_Map.AddressSettingsRS485Variables:
                        var dataSettingsRS485Variables = new BitArray(BitConverter.GetBytes(_value));
                        // Bit i sets variable i+1, so bit 0 is variable 1 and bit 15 is variable
                        // 16. Bits 16 to 31 are not read.
                        for (int i = 0; i < 16; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    cbSettingsSensorRS485Variable_1.IsChecked = dataSettingsRS485Variables[i];
                                    break;
                                case 1:
                                    cbSettingsSensorRS485Variable_2.IsChecked = dataSettingsRS485Variables[i];
                                    break;
                                case 2:
                                    cbSettingsSensorRS485Variable_3.IsChecked = dataSettingsRS485Variables[i];
                                    break;
                                case 3:
                                    cbSettingsSensorRS485Variable_4.IsChecked = dataSettingsRS485Variables[i];
                                    break;
                                case 4:
                                    cbSettingsSensorRS485Variable_5.IsChecked = dataSettingsRS485Variables[i];
                                    break;
                                case 5:
                                    cbSettingsSensorRS485Variable_6.IsChecked = dataSettingsRS485Variables[i];
                                    break;
                                case 6:
                                    cbSettingsSensorRS485Variable_7.IsChecked = dataSettingsRS485Variables[i];
                                    break;
                                case 7:
                                    cbSettingsSensorRS485Variable_8.IsChecked = dataSettingsRS485Variables[i];
                                    break;
                                case 8:
                                    cbSettingsSensorRS485Variable_9.IsChecked = dataSettingsRS485Variables[i];
                                    break;
                                case 9:
                                    cbSettingsSensorRS485Variable_10.IsChecked = dataSettingsRS485Variables[i];
                                    break;
                                case 10:
                                    cbSettingsSensorRS485Variable_11.IsChecked = dataSettingsRS485Variables[i];
                                    break;
                                case 11:
                                    cbSettingsSensorRS485Variable_12.IsChecked = dataSettingsRS485Variables[i];
                                    break;
                                case 12:
                                    cbSettingsSensorRS485Variable_13.IsChecked = dataSettingsRS485Variables[i];
                                    break;
                                case 13:
                                    cbSettingsSensorRS485Variable_14.IsChecked = dataSettingsRS485Variables[i];
                                    break;
                                case 14:
                                    cbSettingsSensorRS485Variable_15.IsChecked = dataSettingsRS485Variables[i];
                                    break;
                                case 15:
                                    cbSettingsSensorRS485Variable_16.IsChecked = dataSettingsRS485Variables[i];
                                    break;
                            }
                        }
                        pbSettingsRS485Variables.Value = 100;
                        break;
                    case EEPROM_Map.AddressSettingsTimeOffset:
                        // The offset is shown as a signed integer, so a negative offset appears
                        // with a minus sign.
                        tbSettingsTimeOffset.Text = _value.ToString();
                        pbSettingsTimeOffset.Value = 100;
                        break;
                    case EEPROM_Map.AddressSettingsBaudRate:
                        // Each baud rate is one position of the value as returned by int_digit,
                        // stored one-based. A result of 1 selects the first list entry, while 0
                        // gives index -1, which clears the selection. Positions 0 to 3 are RS232,
                        // RS485, UART 1 and UART 2, in that order.
                        cbSettingsRS232BaudRate.SelectedIndex = int_digit(_value, 0) - 1;
                        cbSettingsRS485BaudRate.SelectedIndex = int_digit(_value, 1) - 1;
                        cbSettingsUart1BaudRate.SelectedIndex = int_digit(_value, 2) - 1;
                        cbSettingsUart2BaudRate.SelectedIndex = int_digit(_value, 3) - 1;
                        pbSettingsRS232BaudRate.Value = 100;
                        pbSettingsRS485BaudRate.Value = 100;
                        pbSettingsUart1BaudRate.Value = 100;
                        pbSettingsUart2BaudRate.Value = 100;
                        break;
                    // Addresses with no case are dropped without any message, and no progress bar
                    // changes.
                    default:
                        break;
                }
            }
            catch
            {
            }
        }
    }
}
