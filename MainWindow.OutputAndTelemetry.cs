/*
 * Drives the output and telemetry settings pages of the main window. Output settings go to the
 * sampler as EEPROM read and write strings through SendToSampler, and the switch helpers turn the
 * output modes and PWM text boxes into numbers. HandleCellular parses cellular-module replies held
 * in dataIN into text fields, progress bars and the cellular monitor. ConnectMqtt builds a fresh
 * MQTT client and cancellation source on each connect, and
 * MqttClient_ApplicationMessageReceivedAsync routes incoming payloads to the UI through
 * Dispatcher.Invoke. The connectedMqtt flag is shared by connect, disconnect, PushMqtt and
 * EnableButton, so PushMqtt sends nothing until ConnectMqtt has succeeded.
 */
using ScottPlot;
using ScottPlot.Plottables;
using System;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using MQTTnet;
using MQTTnet.Protocol;
using MQTTnet.Formatter;
using ComboBox = System.Windows.Controls.ComboBox;
using ToggleSwitch;

namespace SmartConfig_WPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private void LoadSettingsOutput()
        {
            // Items are the integers 0 to 18 in order, so SelectedIndex equals the shown device
            // count, and the send handler uses the index directly.
            for(int i=0; i<19; i++)
            {
                cbSettingsOutputDevices.Items.Add(i);
            }
            cbSettingsOutputDevices.SelectedIndex = 0;

            // One array backs all three mode combos, so index 2 means "Multiplexer" in each;
            // ValidateSwitch relies on that index.
            var _list = new[] { "On/Off", "Polarity switch", "Multiplexer"};
            cbSettingsOutput1.ItemsSource = _list;
            cbSettingsOutput1.SelectedIndex = 0;

            cbSettingsOutput2.ItemsSource = _list;
            cbSettingsOutput2.SelectedIndex = 0;

            cbSettingsOutput3.ItemsSource = _list;
            cbSettingsOutput3.SelectedIndex = 0;
        }
        private void ClearProgressBarSettingsOutput()
        {
            pbarSettingsOutputConfig.Value = 0;
            pbSettingsOutputConifgPWM.Value = 0;
        }
        /// <summary>
        /// Builds the EEPROM write request for block 166: the prefix, "166,", then the device index
        /// and the three mode indices with nothing between them. For example, 3 devices with modes
        /// 0, 2, 1 gives the prefix followed by "166,3021".
        /// </summary>
        private void btnSettingsOutputConfigSend_Click(object sender, RoutedEventArgs e)
        {
            pbarSettingsOutputConfig.Value = 0;
            dataOUT = Program.EEPROMwrite;
            dataOUT = dataOUT + "166,";
            dataOUT = dataOUT + cbSettingsOutputDevices.SelectedIndex.ToString();
            dataOUT = dataOUT + cbSettingsOutput1.SelectedIndex.ToString();
            dataOUT = dataOUT + cbSettingsOutput2.SelectedIndex.ToString();
            dataOUT = dataOUT + cbSettingsOutput3.SelectedIndex.ToString();
            SendToSampler(dataOUT);
        }
        /// <summary>
        /// Reading uses the same block number as the write but without a trailing comma; the bar is
        /// cleared first so it starts empty while the reply is awaited.
        /// </summary>
        private void btnSettingsOutputConfigLoad_Click(object sender, RoutedEventArgs e)
        {
            pbarSettingsOutputConfig.Value = 0;
            dataOUT = Program.EEPROMread;
            dataOUT = dataOUT + "166";
            SendToSampler(dataOUT);
        }
        /// <summary>
        /// Clears the PWM bar before asking for the output configuration again.
        /// </summary>
        private void btnSettingsOutputConifgPWMLoad_Click(object sender, RoutedEventArgs e)
        {
            pbSettingsOutputConifgPWM.Value = 0;
            SerialRequestConfigureOutputs();
        }
        private void btnSettingsOutputConifgPWMSave_Click(object sender, RoutedEventArgs e)
        {
            pbSettingsOutputConifgPWM.Value = 0;
            // Output i's strength is nibble i of the word from the top, the way HandleEEPROM sets
            // the PWM combos from EEPROM_PWM_STRENGTH.
            WriteEEprom((ushort)EEPROM_TABLE.EEPROM_PWM_STRENGTH, ConvertComboBoxesToUShort(cbPwmStrength));
        }
        /// <summary>
        /// Any edit to a PWM field empties the bar, so a full bar is cleared as soon as the user
        /// changes a value.
        /// </summary>
        private void tbSettingsOutputConifgPWM_TextChanged(object sender, TextChangedEventArgs e)
        {
            pbSettingsOutputConifgPWM.Value = 0;
        }
        private void btnSettingsOutputSwitch1_Click(object sender, RoutedEventArgs e)
        {
            SwitchOutputOn(1);
        }
        private void btnSettingsOutputSwitch2_Click(object sender, RoutedEventArgs e)
        {
            SwitchOutputOn(2);
        }
        private void btnSettingsOutputSwitch3_Click(object sender, RoutedEventArgs e)
        {
            SwitchOutputOn(3);
        }
        private void btnSettingsOutputSwitch4_Click(object sender, RoutedEventArgs e)
        {
            SwitchOutputOn(4);
        }
        /// <summary>
        /// Maps an output position to a switch number. It starts at 1, and each earlier output adds
        /// 6 if its mode is Multiplexer (index 2) or 1 otherwise. For example, position 3 with
        /// output 1 as Multiplexer and output 2 as On/Off gives 1 + 6 + 1 = 8. Position 4, or any
        /// value above 3, returns the sum over all three outputs.
        /// </summary>
        private int ValidateSwitch(byte _outputPos)
        {
            int _sendOutput = 1;
            // dataOUT is set to the connection prefix before any early return, so every call
            // leaves it holding that prefix whatever position is asked for.
            dataOUT = preMessageConnection;
            if (_outputPos == 1)
            {
                return _sendOutput;
            }
            if ( cbSettingsOutput1.SelectedIndex == 2)
            {
                _sendOutput = _sendOutput + 6;
            }
            else
            {
                _sendOutput++;
            }

            if(_outputPos == 2)
            {
                return _sendOutput;
            }
            if (cbSettingsOutput2.SelectedIndex == 2)
            {
                _sendOutput = _sendOutput + 6;
            }
            else
            {
                _sendOutput++;
            }

            if (_outputPos == 3)
            {
                return _sendOutput;
            }
            if (cbSettingsOutput3.SelectedIndex == 2)
            {
                _sendOutput = _sendOutput + 6;
            }
            else
            {
                _sendOutput++;
            }

            return _sendOutput;
        }
        /// <summary>
        /// Reads one status character at offset _outputPos after the first comma of dataIN, e.g.
        /// "x,1010" gives 1 for position 1 and 0 for position 2. dataIN must hold that many
        /// characters after the comma or Substring throws. A non-digit parses to 0.
        /// </summary>
        private int ValidateSwitchMessage(byte _outputPos)
        {
            int.TryParse(dataIN.Substring(dataIN.IndexOf(",") + _outputPos, 1), out int _switchStatus);
            int _powerSavingDelay = 0;
            // Positions outside 1 to 4 match no case and keep the delay at 0, so the result is 0.
            switch (_outputPos)
            {
                case 1:
                    int.TryParse(tbSettingsOutputConifgPWM1.Text, out _powerSavingDelay);
                    break;
                case 2:
                    int.TryParse(tbSettingsOutputConifgPWM2.Text, out _powerSavingDelay);
                    break;
                case 3:
                    int.TryParse(tbSettingsOutputConifgPWM3.Text, out _powerSavingDelay);
                    break;
                case 4:
                    int.TryParse(tbSettingsOutputConifgPWM4.Text, out _powerSavingDelay);
                    break;
            }
            // The status acts as a multiplier: 0 turns the delay off, 1 keeps the text box value,
            // e.g. status 1 with "25" gives 25.
            _powerSavingDelay = _switchStatus * _powerSavingDelay;
            // Positive results from 1 to 10 are raised to 10, e.g. status 1 with "5" returns 10.
            // Zero stays zero.
            if (_powerSavingDelay > 0 & _powerSavingDelay <= 10)
            {
                _powerSavingDelay = 10;
            }
            return _powerSavingDelay;
        }
        /// <summary>
        /// Custom-mode buttons start disabled, and the provider combo holds a single entry, so
        /// index 0 is the only selectable provider.
        /// </summary>
        private void LoadSettingsTelemetry()
        {
            EnableCustomMode(false);
            cbTelemtryProvider.Items.Add("Tago");
            cbTelemtryProvider.SelectedIndex = 0;
        }
        private void ClearProgressBarSettingsTelemetry()
        {
            pbarSettingsTelemetry.Value = 0;
            pbarSettingsTelemetryConnectedSampler.Value = 0;
            pbarSettingsTelemetryConnectedNetwork.Value = 0;
            pbarSettingsTelemetryConnectedServer.Value = 0;
        }
        /// <summary>
        /// Drops everything up to the first comma of dataIN, then picks one branch by keyword. The
        /// keywords are searched anywhere in the text, so the first test in this order that matches
        /// wins. For example, a line holding both "connected" and "gps" takes the connected branch.
        /// </summary>
        private void HandleCellular()
        {
            // The trimmed copy is taken before Dispatcher.Invoke, and the lambda works on that
            // local copy.
            string _dataIN = dataIN.Substring(dataIN.IndexOf(",") + 1);
            Dispatcher.Invoke(() =>
            {
                if (_dataIN.IndexOf("settings,") >= 0)
                {
                    // Reads the settings fields in this order: provider index, APN, token, ID,
                    // password, and a topic that takes the rest of the line, so only the topic may
                    // hold commas. With fewer than six commas, IndexOf returns -1 and Substring(0,
                    // -1) throws inside the dispatched call.
                    _dataIN = _dataIN.Substring(_dataIN.IndexOf(",") + 1);
                    int.TryParse(_dataIN.Substring(0, _dataIN.IndexOf(",")), out int _num);
                    cbTelemtryProvider.SelectedIndex = _num;
                    _dataIN = _dataIN.Substring(_dataIN.IndexOf(",") + 1);
                    tbTelemetryAPN.Text = _dataIN.Substring(0, _dataIN.IndexOf(","));
                    _dataIN = _dataIN.Substring(_dataIN.IndexOf(",") + 1);
                    tbTelemetryToken.Text = _dataIN.Substring(0, _dataIN.IndexOf(","));
                    _dataIN = _dataIN.Substring(_dataIN.IndexOf(",") + 1);
                    tbTelemetryID.Text = _dataIN.Substring(0, _dataIN.IndexOf(","));
                    _dataIN = _dataIN.Substring(_dataIN.IndexOf(",") + 1);
                    tbTelemetryPasswort.Text = _dataIN.Substring(0, _dataIN.IndexOf(","));
                    _dataIN = _dataIN.Substring(_dataIN.IndexOf(",") + 1);
                    tbTelemetryTopic.Text = _dataIN;
                    pbarSettingsTelemetry.Value = 100;
                }
                else
                if (_dataIN.IndexOf("connected") >= 0)
                {
                    // Only the first matching stage bar is filled per line; the other bars keep
                    // their values until ClearProgressBarSettingsTelemetry or the check button
                    // resets them.
                    if (_dataIN.IndexOf("sampler") >= 0)
                    {
                        pbarSettingsTelemetryConnectedSampler.Value = 100;
                    }
                    else if (_dataIN.IndexOf("network") >= 0)
                    {
                        pbarSettingsTelemetryConnectedNetwork.Value = 100;
                    }
                    else if (_dataIN.IndexOf("server") >= 0)
                    {
                        pbarSettingsTelemetryConnectedServer.Value = 100;
                    }
                }
                else if (_dataIN.IndexOf("t_sn,") >= 0)
                {
                    _dataIN = _dataIN.Substring(_dataIN.IndexOf(",") + 1);
                    lblSettingsTelemetryCellularSN.Text = _dataIN;
                }
                else if (_dataIN.IndexOf("t_fw,") >= 0)
                {
                    _dataIN = _dataIN.Substring(_dataIN.IndexOf(",") + 1);
                    lblSettingsTelemetryCellularFW.Text = _dataIN;
                }
                else if (_dataIN.IndexOf("t_id,") >= 0)
                {
                    _dataIN = _dataIN.Substring(_dataIN.IndexOf(",") + 1);
                    lblSettingsTelemetryCellularID.Text = _dataIN;
                }
                else
                if (_dataIN.IndexOf("gps") >= 0)
                {
                    // The GPS value is everything after the first comma of the line.
                    string _val = _dataIN.Substring(_dataIN.IndexOf(",") + 1);
                    // "LatLongNMEA" is tested before "LatLong" because the shorter key is
                    // contained in the longer one; in the other order NMEA lines would land in the
                    // plain label.
                    if (_dataIN.IndexOf("LatLongNMEA") >= 0)
                    {
                        lblSettingsTelemetryGpsLatLongNMEA.Text = _val;
                    }
                    else if (_dataIN.IndexOf("LatLong") >= 0)
                    {
                        lblSettingsTelemetryGpsLatLong.Text = _val;
                    }
                    else if (_dataIN.IndexOf("Alt") >= 0)
                    {
                        lblSettingsTelemetryGpsAlt.Text = _val;
                    }
                    else if (_dataIN.IndexOf("Time") >= 0)
                    {
                        lblSettingsTelemetryGpsTime.Text = _val;
                    }
                }
                else
                if (_dataIN.IndexOf("+COPS: (") >= 0)
                {
                    // Logs the raw reply and a header, then prints each parenthesised operator
                    // group on its own line. A group ends at its ')' and the +1 skip steps over
                    // the comma before the next '('.
                    if(_dataIN.IndexOf(')') >= 0)
                    {
                        AddToCellularSerial(_dataIN);
                        AddToCellularSerial("\n\nReceived list of available operators!\n");
                        AddToCellularSerial("(stat,long oper,short oper,numeric oper,AcT)");
                        // After this cut _dataIN starts at '(', so the IndexOf('(') below is 0 and
                        // the first message runs from the '(' through the first ')'.
                        int _num = _dataIN.IndexOf('(');
                        _dataIN = _dataIN.Substring(_num);
                        _num = _dataIN.IndexOf(')') + 1;
                        string _msg = _dataIN.Substring(_dataIN.IndexOf('('), _num);
                        _dataIN = _dataIN.Substring(_num+1);
                        AddToCellularSerial(_msg);
                        // Stops at the first group holding "0,1,2" or "(0-4)" and drops the rest.
                        // For example, in
                        // "(2,"A","A","1",7),(1,"B","B","2",7),,(0,1,2,3,4),(0,1,2)" two operators
                        // are printed, and the piece ",(0,1,2,3,4)" ends the loop.
                        while (_dataIN.IndexOf(')') >= 0)
                        {
                            _num = _dataIN.IndexOf(')') + 1;
                            _msg = _dataIN.Substring(0, _num);
                            if (_msg.IndexOf("0,1,2") >= 0 | _msg.IndexOf("(0-4)") >= 0)
                            {
                                _dataIN = "";
                            }
                            else
                            {
                                AddToCellularSerial(_msg);
                                try
                                {
                                    // When the ')' is the last character, _num + 1 passes the end
                                    // and Substring throws; the catch then empties the text to end
                                    // the loop.
                                    _dataIN = _dataIN.Substring(_num + 1);
                                }
                                catch
                                {
                                    _dataIN = "";
                                }
                            }
                        }
                    }
                }
                else
                {
                    AddToCellularSerial(_dataIN);
                }
                // Runs for every branch with whatever _dataIN holds at this point; after the
                // operator list it is what the loop left, often empty.
                tbSettingsTelemetryFeedback.Text = _dataIN;
            });
        }
        /// <summary>
        /// Connects only if MQTT is not already connected and Program.connected is false. Each
        /// attempt makes a new token source and client, and registers disposal of the client on
        /// that token. As a result, cancelling cts, on failure or on disconnect, disposes that
        /// client.
        /// </summary>
        private async Task ConnectMqtt()
        {
            if ((connectedMqtt == false) & (Program.connected == false))
            {
                cts = new CancellationTokenSource();
                CancellationToken token = cts.Token;

                mqttFactory = new MqttClientFactory();
                mqttClient = mqttFactory.CreateMqttClient();
                token.Register(delegate
                {
                    mqttClient.Dispose();
                });
                mqttClient.ApplicationMessageReceivedAsync += MqttClient_ApplicationMessageReceivedAsync;
                string mqttServer = string.Empty; string mqttToken = string.Empty;
                // Only provider 0 yields a server and token. Case 1 leaves both empty, so the
                // length check below fails and the method returns without a message.
                switch (cbTelemtryProvider.SelectedIndex)
                {
                    case 0:
                        mqttServer = "mqtt.tago.io";
                        mqttToken = tbTelemetryToken.Text;
                        break;

                    case 1:
                        mqttServer = "";
                        mqttToken = "";
                        break;
                }
                // Needs a server name longer than 8 characters and a non-empty token; otherwise
                // nothing is attempted and no message is shown.
                if ((mqttServer.Length > 8) & (mqttToken.Length > 0))
                {
                    // Connects over TLS on port 8883 with a fixed client ID, an empty user name
                    // and the token as the password.
                    var mqttClientOptions = new MqttClientOptionsBuilder().WithTcpServer(mqttServer, 8883).WithTlsOptions(o => o.UseTls()).WithClientId("SmartConfig2.0").WithCredentials("", mqttToken).Build();
                    try
                    {
                        await mqttClient.ConnectAsync(mqttClientOptions, token);

                        // Subscribe to a topic
                        await mqttClient.SubscribeAsync(new MqttTopicFilterBuilder().WithTopic("data").Build(), token);
                        // All four subscriptions use the same token, so a cancel during setup
                        // aborts them and disposes the client.
                        await mqttClient.SubscribeAsync(new MqttTopicFilterBuilder().WithTopic("live").Build(), token);
                        await mqttClient.SubscribeAsync(new MqttTopicFilterBuilder().WithTopic("liveData").Build(), token);
                        await mqttClient.SubscribeAsync(new MqttTopicFilterBuilder().WithTopic("heart beat").Build(), token);

                        // The connected state is set only after the connect and all subscriptions
                        // succeed. EnableButton then disables the buttons that stay off while MQTT
                        // is connected.
                        connectedMqtt = true;
                        btnTelemtryConnect.Content = "Disconnect";
                        lblUIonline.Content = "online";
                        lblUIonline.Foreground = System.Windows.Media.Brushes.SpringGreen;
                        EnableButton();
                    }
                    catch (Exception)
                    {
                        // Cancelling disposes the client that did not connect; a retry makes new ones.
                        cts.Cancel();
                        cts.Dispose();
                        MessageBox.Show("No internet access or it has been blocked by the firewall.\nCouldn't connect to the service", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }
        }
        /// <summary>
        /// Runs on the MQTT client's thread, so every UI change goes through Dispatcher.Invoke. Any
        /// message at all first marks the sampler as online.
        /// </summary>
        private Task MqttClient_ApplicationMessageReceivedAsync(MqttApplicationMessageReceivedEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                lblSamplerStateOnline.Content = "online";
                lblSamplerStateOnline.Foreground = System.Windows.Media.Brushes.SpringGreen;
            });
            var _topic =  e.ApplicationMessage.Topic;
            string _expression = e.ApplicationMessage.ConvertPayloadToString();
            // Parsing is by fixed offsets, not a JSON parser. The offsets assume no space after
            // the colons, as in {"variable":"live","value":"abc"}. Here "variable" plus 11 lands
            // on the "l" of live, and "value" plus 7 lands on the opening quote.
            string _variable = _expression.Substring(_expression.IndexOf("variable") + 11);
            _variable = _variable.Substring(0, _variable.IndexOf("\""));
            string _value = _expression.Substring(_expression.IndexOf("value") + 7);
            if (_value.IndexOf("\"") == 0)
            {
                // A quoted value runs to the last quote in the whole payload. For "abc"} that
                // gives abc, but with later quoted fields it also takes them in, which the live
                // branches then trim at the first inner quote.
                _value = _value.Substring(1, _value.LastIndexOf("\"")-1);
            }
            else
            {
                // An unquoted value ends at the next comma, or at the closing brace when it is
                // the last field.
                _value = _value.Replace("}", ",");
                _value = _value.Substring(0, _value.IndexOf(","));
            }
            // "liveData" is tested before "live" because the shorter name is contained in the
            // longer one.
            if (_variable.IndexOf("liveData") >= 0)
            {
                if(_value.IndexOf("\"") >= 0)
                {
                    _value = _value.Substring(0, _value.IndexOf("\""));
                }
                AddToDataSerial((string)_value);
            }
            else if (_variable.IndexOf("live") >= 0)
            {
                if (_value.IndexOf("\"") >= 0)
                {
                    _value = _value.Substring(0, _value.IndexOf("\""));
                }
                AddToSerial((string)_value);
            }
            else if (_variable.IndexOf("EEPROM") >= 0)
            {
                // The address is the text after the first "M", e.g. "EEPROM12" gives 12. The value
                // is the text after the first ':', or the whole value when there is none, since
                // IndexOf gives -1 and +1 gives 0. Text that does not parse becomes 0.
                int.TryParse(_variable.Substring(_variable.IndexOf("M") + 1), out int EEPROMaddress);
                int.TryParse(_value.Substring(_value.IndexOf(":") + 1), out int AddressValue);
                Dispatcher.Invoke(() =>
                {
                    HandleEEPROM(EEPROMaddress, AddressValue);
                });
            }
            else if (_variable.IndexOf("FirmwareVersion") >= 0)
            {
                Dispatcher.Invoke(() =>
                {
                    lblFooterFirmware.Content = _value;
                    lblSubMenuFirmware.Content = (object)_value;
                });
            }
            else if (_variable.IndexOf("SerialNumber") >= 0)
            {
                Dispatcher.Invoke(() =>
                {
                    lblFooterSerialNumber.Content = _value;
                    lblSubMenuSerialNumber.Content = (object)_value;
                });
            }
            else if (_variable.IndexOf("t_") >= 0)
            {
                Dispatcher.Invoke(() =>
                {
                    if (_variable.IndexOf("t_sn") >= 0)
                    {
                        lblSettingsTelemetryCellularSN.Text = _value;
                    }
                    else if (_variable.IndexOf("t_fw") >= 0)
                    {
                        lblSettingsTelemetryCellularFW.Text = _value;
                    }
                    else if (_variable.IndexOf("t_id") >= 0)
                    {
                        lblSettingsTelemetryCellularID.Text = _value;
                    }
                });
            }
            else if (_variable.IndexOf("state") >= 0)
            {
                Dispatcher.Invoke(() =>
                {
                    // Any "1" in the value counts as online, so "10" also shows online; everything
                    // else shows offline.
                    if (_value.IndexOf("1") >= 0)
                    {
                        lblSamplerStateOnline.Content = "online";
                        lblSamplerStateOnline.Foreground = System.Windows.Media.Brushes.SpringGreen;
                    }
                    else
                    {
                        lblSamplerStateOnline.Content = "offline";
                        lblSamplerStateOnline.Foreground = System.Windows.Media.Brushes.Black;
                    }
                });
            }

            // All work is done synchronously above, so a completed task is returned.
            return Task.CompletedTask;
        }
        private void btnTelemtryLiveData_Click(object sender, RoutedEventArgs e)
        {
            // The button's own caption holds the state: "enable" starts the live view and flips
            // the caption to "disable", and any other caption ends the live view.
            if (btnTelemtryLiveData.Content.ToString().IndexOf("enable") >= 0)
            {
                PushMqtt("cmd", AssembleJsonMessage("cmd", "liveView,start"));
                btnTelemtryLiveData.Content = "disable";
                return;
            }
            PushMqtt("cmd", AssembleJsonMessage("cmd", "liveView,end"));
            btnTelemtryLiveData.Content = "enable";
        }
        /// <summary>
        /// The string overload quotes the value, e.g. ("cmd", "liveView,start") gives {"variable":
        /// "cmd", "value": "liveView,start"}. The int overload below writes the number unquoted.
        /// </summary>
        private string AssembleJsonMessage(string _variable, string _value)
        {
            return "{\"variable\": \"" + _variable + "\", \"value\": \"" + _value + "\"}";
        }
        private string AssembleJsonMessage(string _variable, int _value)
        {
            return "{\"variable\": \"" + _variable + "\", \"value\": " + _value.ToString() + "}";
        }
        /// <summary>
        /// Publishes only while connectedMqtt is true; otherwise the message is dropped silently.
        /// The retain flag makes the broker keep this message as the last one on the topic for
        /// later subscribers.
        /// </summary>
        private void PushMqtt(string _topic, string _message)
        {
            if (connectedMqtt == true)
            {
                var applicationMessage = new MqttApplicationMessageBuilder()
                    .WithTopic(_topic)
                    .WithPayload(_message)
                    .WithRetainFlag()
                    .Build();
                // PublishAsync is not awaited, so the method returns before the publish completes.
                mqttClient.PublishAsync(applicationMessage, CancellationToken.None);
            }
        }
        /// <summary>
        /// Disconnect first removes the message handler so no payload updates the UI during
        /// teardown. Cancelling cts then disposes the client through the registration made in
        /// ConnectMqtt. The labels and live-data caption are reset to the offline state.
        /// </summary>
        private async void btnTelemtryConnect_Click(object sender, RoutedEventArgs e)
        {
            if (connectedMqtt == true)
            {
                mqttClient.ApplicationMessageReceivedAsync -= MqttClient_ApplicationMessageReceivedAsync;
                cts.Cancel();       //cancel mqtt connection
                connectedMqtt = false;
                btnTelemtryConnect.Content = "Connect";
                lblUIonline.Content = "offline";
                lblUIonline.Foreground = System.Windows.Media.Brushes.Black;
                lblSamplerStateOnline.Content = "offline";
                lblSamplerStateOnline.Foreground = System.Windows.Media.Brushes.Black;
                btnTelemtryLiveData.Content = "enable";
                EnableButton();
            }
            else
            {
                await ConnectMqtt();
            }
        }
        /// <summary>
        /// The listed buttons are enabled only while MQTT is not connected.
        /// </summary>
        private void EnableButton()
        {
            bool _buttonState = false;
            if (!connectedMqtt)
            {
                _buttonState = true;
            }
            tsSettingsSensorSDI12ContRead.IsEnabled = _buttonState;
            btnSettingsSensorSDI12CheckConnected.IsEnabled = _buttonState;
            btnSettingsSensorSDI12SendRequest.IsEnabled = _buttonState;
            btnSettingsSensorSDI12ChangeAddress.IsEnabled = _buttonState;
            tsSettingsSensorRS485ContRead.IsEnabled = _buttonState;
            btnSettingsSensorRS485Wipe.IsEnabled = _buttonState;
            btnSettingsSensorRS485PassThrough.IsEnabled = _buttonState;
            btnUserDefLoad.IsEnabled = _buttonState;
            btnUserDefSave.IsEnabled = _buttonState;
            btnDownload.IsEnabled = _buttonState;
            btnSettingsExport.IsEnabled = _buttonState;
            btnSettingsImport.IsEnabled = _buttonState;
            btnSettingsReset.IsEnabled = _buttonState;
            btnSettingsTelemetryCheck.IsEnabled = _buttonState;
            btnSettingsTelemetrySendMessage.IsEnabled = _buttonState;
            btnSettingsSensorRS232ExoWipe.IsEnabled = _buttonState;
            btnSettingsSensorRS232ExoRequestData.IsEnabled = _buttonState;
            tsSettingsSensorRS232ContRead.IsEnabled = _buttonState;
            tsSettingsSensorRS232Test.IsEnabled = _buttonState;
            btnDownload.IsEnabled = _buttonState;
            btnUpload.IsEnabled = _buttonState;
            btnSdInfo.IsEnabled = _buttonState;
            btnsubMenuConnect.IsEnabled = _buttonState;
        }
        private void btnTelemtryRequestState_Click(object sender, RoutedEventArgs e)
        {
            // Asks the sampler for its state over USB.
            UsbSendCommand(UsbCommands.USB_CMD_SAMPLER, (byte)SamplerSubCommand.SAMPLER_CMD_STATE);
        }
        private void btnSettingsTelemetryLoad_Click(object sender, RoutedEventArgs e)
        {
            ClearProgressBarSettingsTelemetry();
            // Clears all telemetry bars, then asks the device for the IOT settings file.
            LoadSDFile((byte)SdFiles.SD_FILE_IOT);
        }
        /// <summary>
        /// Joins provider index, APN, token ID, user, password and server with commas, e.g.
        /// "0,apn,tok,user,pw,server". The file is reloaded right after writing so the fields are
        /// refreshed from what the device holds.
        /// </summary>
        private void btnSettingsTelemetrySend_Click(object sender, RoutedEventArgs e)
        {
            pbarSettingsTelemetry.Value = 0;
            dataOUT = "";

            // Field order must match what HandleSdLoad reads from the IOT file.
            dataOUT += cbTelemtryProvider.SelectedIndex.ToString();
            dataOUT += ",";
            
            dataOUT += tbTelemetryAPN.Text;
            dataOUT += ",";

            dataOUT += tbTelemetryTokenID.Text;
            dataOUT += ",";

            dataOUT += tbTelemetryUser.Text;
            dataOUT += ",";

            dataOUT += tbTelemetryPasswort.Text;
            dataOUT += ",";

            dataOUT += tbTelemetryServer.Text;
            WriteSDFile((byte)SdFiles.SD_FILE_IOT, dataOUT);
            LoadSDFile((byte)SdFiles.SD_FILE_IOT);
        }
        private void cbTelemtryProvider_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            pbarSettingsTelemetry.Value = 0;
        }
        private void tbTelemetryConfig_TextChanged(object sender, TextChangedEventArgs e)
        {
            pbarSettingsTelemetry.Value = 0;
        }
        private void btnSettingsTelemetryCheck_Click(object sender, RoutedEventArgs e)
        {
            pbarSettingsTelemetryConnectedSampler.Value = 0;
            pbarSettingsTelemetryConnectedNetwork.Value = 0;
            pbarSettingsTelemetryConnectedServer.Value = 0;
            // The state reply sets the three bars through SwitchCellularState.
            UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_STATE);
        }
        private void btnSettingsTelemetrySendMessage_Click(object sender, RoutedEventArgs e)
        {
            UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_SEND, tbSettingsTelemetrySendMessage.Text);
        }
        private void btnSettingsTelemetryCopyResponse_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(tbSettingsTelemetryFeedback.Text);
        }
        /// <summary>
        /// Certificate removal is requested as a cellular state change.
        /// </summary>
        private void btnSettingsTelemetryDeleteCertificates_Click(object sender, RoutedEventArgs e)
        {
            UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_STATE, (uint)CellularState.CELLULAR_REMOVE_CERTIFICATES);
        }
        private void btnSerialCellularSend_Click(object sender, RoutedEventArgs e)
        {
            SendCellular();
        }
        /// <summary>
        /// Turning the switch on asks for confirmation, then puts the module in custom mode and
        /// enables the custom buttons. Turning it off restarts the module with its initial settings
        /// and disables those buttons.
        /// </summary>
        private void tsCellularCustomMode_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (tsCellularCustomMode.IsChecked)
            {
                MessageBoxResult messageBoxResult = MessageBox.Show("This operation will force the device cellular module in custome mode.\nAll ongoing operations will terminate.", "Please confirm!", System.Windows.MessageBoxButton.YesNo);
                if (messageBoxResult == MessageBoxResult.Yes)
                {
                    UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_STATE, (uint)CellularState.CELLULAR_CUSTOM_MODE);
                    EnableCustomMode(true);
                }
                else
                {
                    // The switch goes back off without sending the exit of a mode never entered.
                    tsCellularCustomMode.Unchecked -= tsCellularCustomMode_CheckedChanged;
                    tsCellularCustomMode.IsChecked = false;
                    tsCellularCustomMode.Unchecked += tsCellularCustomMode_CheckedChanged;
                    return;
                }
            }
            else
            {
                UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_STATE, (uint)CellularState.CELLULAR_RESTART_WITH_INITIAL);
                EnableCustomMode(false);
            }
        }
        private void EnableCustomMode(bool _state)
        {
            btnCellularApplyAPN.IsEnabled = _state;
            btnCellularCheckConnection.IsEnabled = _state;
            btnCellularChooseProvider.IsEnabled = _state;
            btnCellularPowerDown.IsEnabled = _state;
            btnCellularPowerUp.IsEnabled = _state;
            btnCellularSearchProvider.IsEnabled = _state;
            btnCellularSetFlightMode.IsEnabled = _state;
            btnCellularSetFullFunctionallity.IsEnabled = _state;
            btnCellularSoftRestart.IsEnabled = _state;
            btnCellularChooseProviderAutomaitc.IsEnabled = _state;
            btnCheckConnectedProvider.IsEnabled = _state;
            btnSetMnoProfile.IsEnabled = _state;
            btnDeregisterProvider.IsEnabled = _state;
            btnCellularCheckResponse.IsEnabled = _state;
            btnCellularCheckSignal.IsEnabled = _state;
        }
        /// <summary>
        /// Enter in the command box sends it, just like the send button.
        /// </summary>
        private void tbSerialCellularCommand_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                SendCellular();
            }   
        }
        /// <summary>
        /// The text is sent to the module as a raw command, without checks.
        /// </summary>
        private void SendCellular()
        {
            UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_COMMAND, tbSerialCellularCommand.Text);
        }
        private void btnSerialMonitorCellularCopy_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(tbSerialMonitorCellular.Text);
        }
        /// <summary>
        /// Power value 1 switches the module on; the power-down handler sends 0.
        /// </summary>
        private void btnCellularPowerUp_Click(object sender, RoutedEventArgs e)
        {
            UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_POWER, 1);
        }
        private void btnCellularPowerDown_Click(object sender, RoutedEventArgs e)
        {
            UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_POWER, 0);
        }
        private void btnCellularSoftRestart_Click(object sender, RoutedEventArgs e)
        {
            UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_STATE, (uint)CellularState.CELLULAR_RESTART);
        }
        private void btnDeregisterProvider_Click(object sender, RoutedEventArgs e)
        {
            // AT+COPS=2 asks the module to deregister from the network.
            UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_COMMAND, "AT+COPS=2");
        }
        private void btnSetMnoProfile_Click(object sender, RoutedEventArgs e)
        {
            // An empty profile field shows a hint. Otherwise the text is appended to AT+UMNOPROF=
            // after confirmation, without further checks.
            if (tbMnoProfile.Text.Length > 0)
            {
                MessageBoxResult messageBoxResult = MessageBox.Show("Applies MNO profile " + tbMnoProfile.Text + " to the module", "Please confirm!", System.Windows.MessageBoxButton.YesNo);
                if (messageBoxResult == MessageBoxResult.Yes)
                {
                    string _command = "AT+UMNOPROF=";
                    _command += tbMnoProfile.Text;
                    UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_COMMAND, _command);
                }
            }
            else
            {
                MessageBox.Show("Please provide a MNO profile", "Information!", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        private void btnCellularCheckResponse_Click(object sender, RoutedEventArgs e)
        {
            // A bare "AT" only checks that the module answers.
            UsbSendCommand(UsbCommands.USB_CMD_CELLULAR, (byte)CellSubCommand.CELL_CMD_COMMAND, "AT");
        }
    }
}
