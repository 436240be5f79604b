/*
 * Turns each chunk of serial text in the shared dataIN field into file writes, UI updates or
 * monitor lines, steered by the serialState field. State 0 reads a chunk's header and does one of
 * three things: it starts an SD file download, starts loading a user definition, or splits the
 * chunk into lines for SerialHandling to route by prefix. States 1 and 2 pass later chunks to the
 * download file or to AddUserDef until a "finished" marker arrives, then return to state 0. The
 * download state (path, fileName, fileSize, receivedFileSize, fastRead) is shared between
 * HandleData, WriteToFile and FinishSD. Controls are only touched through synchronous
 * Dispatcher.Invoke calls, so dataIN still holds the current line while they run.
 */
using System.Windows;
using System;
using System.IO.Ports;
using System.Linq;
using System.IO;
using ScottPlot;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;
using System.Drawing.Drawing2D;
using System.Windows.Threading;
using System.Xml.Serialization;

namespace SmartConfig_WPF
{
    public partial class MainWindow : Window
    {

        #region Connection

        #endregion Kytkentä
        #region Serial

        private void HandleData()
        {

            // serialState decides how the chunk now in dataIN is read: 0 reads headers, 1 appends
            // to the SD download file and 2 feeds user definition data; only this method and
            // FinishSD change it here.
            switch (serialState)
            {
                case 0:
                    //---------------------: Load data from SD :---------------------
                    if (dataIN.IndexOf("opening") >= 0)
                    {
                        ResetProgressBar();

                        // File.CreateText creates or truncates the file at path, so chunks
                        // appended later start from an empty file.
                        using (StreamWriter sw = File.CreateText(path)) // intialize the file
                        {
                            sw.Flush();
                        }

                        // get the size of the file
                        try
                        {
                            // The length runs one character past the semicolon gap, so the newline
                            // is included; uint.TryParse allows trailing white space. For
                            // "opening;1234\n" the semicolon is at 7 and the newline at 12, so
                            // Substring(8, 5) gives "1234\n" and fileSize becomes 1234. A header
                            // with no newline makes Substring throw, the catch swallows it, and
                            // fileSize keeps its earlier value.
                            uint.TryParse(dataIN.Substring(dataIN.IndexOf(";") + 1, dataIN.IndexOf("\n") - dataIN.IndexOf(";")), out fileSize);
                            receivedFileSize = 0;
                        }
                        catch { }

                        // Drops the header line so only file content remains; with no newline,
                        // IndexOf gives -1 and Substring(0) keeps the whole chunk.
                        dataIN = dataIN.Substring(dataIN.IndexOf("\n") + 1);
                        // The end marker of a short file can arrive in this chunk too. It and
                        // anything after it are dropped, as in state 1.
                        bool _finished = dataIN.Contains("finished");
                        if (_finished) dataIN = dataIN.Substring(0, dataIN.IndexOf("finished"));
                        // Starts the count from this first piece of content, replacing the reset
                        // above.
                        receivedFileSize = (uint)dataIN.Length;
                        WriteToFile(dataIN);

                        // Used as bytes per second in the time estimate below: 990000 when
                        // fastRead is 0 or any value other than 1 to 3.
                        int readSpeed = 990000;
                        switch (fastRead)
                        {
                            case 1:
                                readSpeed = 295000;
                                break;
                            case 2:
                                readSpeed = 240000;
                                break;
                            case 3:
                                readSpeed = 200000;
                                break;
                        }

                        Dispatcher.Invoke(() =>
                        {
                            tbSdResponse.Text = "Download of file: " + fileName + " started\n\n";
                            tbSdResponse.Text += "Expected file size: " + fileSize.ToString("#,0") + " bytes\n";
                            // fileSize / readSpeed is integer division, so 2,000,000 bytes at
                            // 240000 shows 8 seconds, and a file smaller than readSpeed shows 0.
                            tbSdResponse.Text += "Expected download time: " + (fileSize / readSpeed).ToString() + " seconds\n\n";
                        });

                        if (fastRead == 0)
                        {
                            // The handler is detached so the port event does not re-enter
                            // HandleData while this loop polls the port itself on the event
                            // thread. It is reattached only after the expected size has been
                            // reached, or once nothing has arrived for five seconds.
                            Program.SerialPortCommunicator.SerialPort.DataReceived -= DataReceivedHandler;
                            // The end of the read that is not yet a whole line waits in _textLines;
                            // it is file content too, so it goes to the file before the rest.
                            File.AppendAllText(path, _textLines.ToString());
                            receivedFileSize += (uint)_textLines.Length;
                            _textLines.Clear();
                            // Holds the time of the last read that returned data; the timeout
                            // below is measured from it.
                            DateTime _lastInput = DateTime.Now;
                            do
                            {
                                // ReadExisting returns whatever is buffered right now, often an
                                // empty string, so the loop polls the port repeatedly instead of
                                // blocking.
                                string _input = Program.SerialPortCommunicator.SerialPort.ReadExisting();
                                File.AppendAllText(path, _input);

                                // Counts characters, not bytes. The loop ends only once this count
                                // reaches fileSize or the link stalls; FinishSD reports what is missing.
                                receivedFileSize += (uint)_input.Length;
                                if (_input.Length != 0)
                                    _lastInput = DateTime.Now;
                                else if (DateTime.Now - _lastInput > TimeSpan.FromSeconds(5))
                                    break;

                            } while (receivedFileSize < fileSize);
                            // FinishSD puts serialState back to 0 and reports the counts, so it
                            // must run before the handler is reattached.
                            FinishSD();
                            // fastRead goes back to 0 after a polled download, so the next
                            // download is polled again unless fastRead is set anew.
                            fastRead = 0;
                            Program.SerialPortCommunicator.SerialPort.DataReceived += DataReceivedHandler;
                        }
                        else
                        {
                            // Later chunks arrive through the event and are appended in state 1
                            // until "finished" is seen.
                            serialState = 1;
                            // When the marker was already in the first chunk, FinishSD ends the
                            // download at once and sets serialState back to 0.
                            if (_finished)
                            {
                                FinishSD();
                            }

                            // Clears the chunk so the text already written is not handled again.
                            dataIN = "";
                        }
                    }

                    //---------------------: Load USER DEF :---------------------
                    else if (dataIN.IndexOf("loadConfig") >= 0)
                    {
                        // 11 is the length of "loadConfig,", so "loadConfig,abc" leaves "abc".
                        dataIN = dataIN.Substring(dataIN.IndexOf("loadConfig,") + 11);
                        serialState = 2;
                        // Definition data that followed the header in this chunk is handled in
                        // state 2 like any later chunk.
                        HandleData();
                    }
                    
                    //---------------------: Add to serial monitor :---------------------
                    else
                    {
                        SerialHandling();
                    }

                    break;
                case 1:
                    // An empty chunk is skipped, so the state stays at 1 until a chunk with the
                    // marker arrives.
                    if (dataIN.Length != 0)
                    {
                        if (dataIN.Contains("finished"))
                        {
                            // Only the text before "finished" belongs to the file; the marker and
                            // anything after it are dropped.
                            dataIN = dataIN.Substring(0, dataIN.IndexOf("finished"));
                            receivedFileSize += (uint)dataIN.Length;
                            WriteToFile(dataIN);

                            FinishSD();
                            dataIN = "";
                        }
                        else
                        {
                            WriteToFile(dataIN);
                            // The count is in characters, the same unit the polled path uses, so
                            // FinishSD compares like with like.
                            receivedFileSize += (uint)dataIN.Length;
                        }
                    }
                    break;
                case 2:
                    //---------------------: Load user def file :---------------------
                    if (dataIN.Length != 0)
                    {
                        if (dataIN.Contains("finished"))
                        {
                            // As in state 1, the marker and anything after it are cut off before
                            // the last piece goes to AddUserDef.
                            dataIN = dataIN.Substring(0, dataIN.IndexOf("finished"));
                            AddUserDef(dataIN);

                            Dispatcher.Invoke(() =>
                            {
                                // The user definition progress bar is only set here, to full, once
                                // the marker is seen.
                                pbUserDef.Value = 100;
                            });

                            serialState = 0;
                            dataIN = "";
                        }
                        else
                        {
                            AddUserDef(dataIN);
                        }
                    }
                    break;
            }
        }

        private void WriteToFile(string _dataIN)
        {
            // The file is opened and closed on every call, so each chunk is on disk before the
            // next one comes in.
            using (StreamWriter sw = File.AppendText(path))
            {
                sw.Write(_dataIN);
            }
        }

        #endregion

        #region SD & Config.csv
        // ---------------------: SD & Progress Bar :---------------------
        private void ResetProgressBar()
        {
            Dispatcher.Invoke(() =>
            {
                lblDownloadProgress.Content = "0 %";
                pbDownloadProgress.Value = 0;
            });
        }

        // ---------------------: SD - Finish download of file :---------------------
        private void FinishSD()
        {
            // Setting serialState to 0 first ends either download path, so the next chunk is read
            // as a header again.
            serialState = 0;
       
            UpdateProgressBar();
            Dispatcher.Invoke(() =>
            {
                // The counts are divided by 1000 for display; for example, 4800 of 5000 shows
                // "4.80 kb from 5.00 kb".
                tbSdResponse.Text += "Downloaded : " + ((float)receivedFileSize / 1000d).ToString("#,##0.00") + " kb from " + ((float)fileSize / 1000d).ToString("#,##0.00") + " kb\n\n";
                // With 4800 received of 5000 expected this branch is taken and reports 200
                // missing. A larger count takes the branch below, and equal counts report nothing
                // missing.
                if (receivedFileSize < fileSize)
                {
                    tbSdResponse.Text += "Download of file: " + fileName + " failed\n";
                    tbSdResponse.Text += "The file might miss a total of " + (fileSize - receivedFileSize).ToString() + " bytes\n";
                }
                else if (receivedFileSize > fileSize)
                {
                    tbSdResponse.Text += "Download of file: " + fileName + " finished\n";
                    tbSdResponse.Text += "There has been additional " + (receivedFileSize - fileSize).ToString() + " bytes added to the file\n";
                }
                else
                {
                    tbSdResponse.Text += "Download of file: " + fileName + " finished\n";
                    tbSdResponse.Text += "No bytes are missing\n";
                }
            });
        }
        #endregion
        #region SerialMonitor


        //**************: SERIAL MONITOR :**************
        private void SerialHandling()
        {
            // Any of CRLF, CR or LF ends a line, so a chunk with several messages is routed
            // message by message.
            string[] _messages = Regex.Split(dataIN, "\r\n|\r|\n");

            foreach (string _message in _messages)
            {
                // Each trimmed line is stored back in dataIN because the called handlers read the
                // field, not a parameter; blank lines are skipped.
                dataIN = _message.Trim();
                if (dataIN.Length != 0)
                {

                    //---------------------: SETTINGS : EEPROM :---------------------
                    if (dataIN.IndexOf("EEPROM;") >= 0)
                    {

                        int EEPROMaddress, AddressValue;
                        // The address lies between the semicolon and the first comma, and the
                        // value follows that comma: "EEPROM;12,255" gives address 12 and value
                        // 255. A part that fails to parse gives 0, and a line with no comma after
                        // the semicolon makes Substring throw.
                        int.TryParse(dataIN.Substring(dataIN.IndexOf(";") + 1, dataIN.IndexOf(",") - (dataIN.IndexOf(";") + 1)), out EEPROMaddress);
                        int.TryParse(dataIN.Substring(dataIN.IndexOf(",") + 1), out AddressValue);
                        Dispatcher.Invoke(() =>
                        {
                            HandleEEPROM(EEPROMaddress, AddressValue);
                        });
                    }
                    //---------------------: Validate if the monitor is in Live view mode :---------------------
                    else if (dataIN.StartsWith("Analog"))
                    {
                        Dispatcher.Invoke(() =>
                        {
                            // Dispatcher.Invoke is synchronous, so the handler still sees this
                            // line in dataIN.
                            HandleLiveViewData();

                        });
                    }
                    //---------------------: Get Sampler Serial number
                    else if (dataIN.StartsWith("SerialNumber,"))
                    {
                        string _serial = dataIN.Substring(dataIN.IndexOf(",") + 1);
                        UpdateSerialNumber(_serial);
                    }
                    //---------------------: Get Sampler Firmware version :---------------------
                    else if (dataIN.StartsWith("FirmwareVersion,"))
                    {
                        string _firmware = dataIN.Substring(dataIN.IndexOf(",") + 1);
                        UpdateFirmware(_firmware);
                    }
                    //---------------------: Cellular message is coming :---------------------
                    else if (dataIN.StartsWith("cel,"))
                    {
                        //----: Run the Cellular.cs :----
                        HandleCellular();
                    }
                    //---------------------: Data & headers :---------------------
                    else if (dataIN.StartsWith("data;") || dataIN.StartsWith("header;"))
                    {
                        // AddToDataArray strips the "data;" or "header;" prefix from dataIN as it
                        // works.
                        AddToDataArray(dataIN);
                        // The argument is the unchanged line, because it was read before
                        // AddToDataArray changed dataIN.
                        AddToData(dataIN);
                    }
                    //---------------------: SD messages :---------------------
                    else if (dataIN.StartsWith("SD;"))
                    {
                        string _sdMessage = dataIN.Substring(dataIN.IndexOf(";") + 1);
                        Dispatcher.Invoke(() =>
                        {
                            tbSdResponse.Text += _sdMessage + "\n";
                        });
                    }
                    //---------------------: RS232 messages :---------------------
                    else if (dataIN.StartsWith("RS232,"))
                    {
                        // The "RS232," prefix is removed before the line is shown and before
                        // "header," or "data," is checked.
                        dataIN = dataIN.Substring(dataIN.IndexOf(",") + 1);
                        Dispatcher.Invoke(() =>
                        {
                            tbSettingsSensorRS232Monitor.Text += dataIN + "\n";

                            if (dataIN.StartsWith("header,"))
                            {
                                // A header reply also fills the RS232 variables progress bar.
                                pbSettingsRS232ExoVariables.Value = 100;
                                AddRS232();
                            }
                            else if (dataIN.StartsWith("data,"))
                            {
                                ClearRS232Labels();
                                AddRS232();
                            }
                        });
                    }
                    //---------------------: Output switches :---------------------
                    else if (dataIN.StartsWith("output"))
                    {
                        // Only "outputStatus" lines update the four switch bars; any other line
                        // starting with "output" is not passed to AddToSerial.
                        if (dataIN.StartsWith("outputStatus"))
                        {

                            Dispatcher.Invoke(() =>
                            {
                                pbarSettingsOutputSwitch1.Value = ValidateSwitchMessage(1);
                                pbarSettingsOutputSwitch2.Value = ValidateSwitchMessage(2);
                                pbarSettingsOutputSwitch3.Value = ValidateSwitchMessage(3);
                                pbarSettingsOutputSwitch4.Value = ValidateSwitchMessage(4);
                            });
                        }
                    }
                    //---------------------: SDI-12 - COMMANDS :---------------------
                    else if (dataIN.StartsWith("SDI"))
                    {
                        // Everything up to the first comma is dropped, so "SDI,load,..." continues
                        // as "load,...". Sub-commands other than load, data and response are
                        // ignored.
                        dataIN = dataIN.Substring(dataIN.IndexOf(",") + 1);
                        if (dataIN.StartsWith("load,"))
                        {
                            Dispatcher.Invoke(() =>
                            {
                                // A "load," reply clears the command box before AddSDI adds to it.
                                tbSettingsSDI12Commands.Clear();
                            });
                            AddSDI();
                        }
                        else if (dataIN.StartsWith("data,") || dataIN.StartsWith("response,"))
                        {
                            AddSDI();
                        } 
                    }
                    //---------------------: Export settings: :---------------------
                    else if (dataIN.StartsWith("settings"))
                    {
                        // The line already starts with "settings", so any "export" found is at an
                        // index above 0.
                        if (dataIN.IndexOf("export") > 0)
                        {
                            // The first "t," in a line such as "settings,export,A;B" ends
                            // "export,", which leaves "A;B".
                            dataIN = dataIN.Substring(dataIN.IndexOf("t,") + 2);
                            // Deleting and then appending replaces the whole file at path, which
                            // is the same path an SD download writes to.
                            File.Delete(path);
                            using (StreamWriter sw = File.AppendText(path))
                            {
                                sw.Write(dataIN);
                            }
                        }
                    }
                    //---------------------: One wire probe :---------------------
                    else if (dataIN.StartsWith("leadMed,"))
                    {
                        dataIN = dataIN.Substring(dataIN.IndexOf(",") + 1);
                        int _index;
                        // After "leadMed," the next field is a probe index. Only index 1 updates
                        // values, with dataIN left holding the fields after the index.
                        if (int.TryParse(dataIN.Substring(0, dataIN.IndexOf(",")), out _index))
                        {
                            dataIN = dataIN.Substring(dataIN.IndexOf(",") + 1);
                            if (_index == 1)
                            {
                                UpdateMultiValues1("multiprobe1");
                            }
                        }
                    }
                    else
                    {
                        // Lines that match no known prefix go to the general serial monitor.
                        AddToSerial(dataIN);
                    }
                }
            }
        }

        private void CheckTime()
        {
            if (Program.connected)
            {
                // Only a line of at least 19 characters is shown, cut to its first 19. The label
                // is set directly, so this must run on the UI thread.
                if (dataIN.Length > 18)
                {
                    dataIN = dataIN.Substring(0, 19);
                    lblSamplerTime.Content = dataIN;
                }
            }
        }

        private void AddToDataArray(string _message)
        {
            // The text before the first semicolon says whether the values are data or headers. The
            // rest of dataIN is split on commas.
            string _how = dataIN.Substring(0, dataIN.IndexOf(";"));
            dataIN = dataIN.Substring(dataIN.IndexOf(";") + 1);
            string[] _data = dataIN.Split(',');
            int _howMany = _data.Length;

            // Sixteen slots start empty, but at most 15 values are copied, so a sixteenth value is
            // dropped and slot 15 stays empty.
            string[] _value = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
            if (_howMany > 15)
            {
                _howMany = 15;
            }

            for (int i = 0; i < _howMany; i++)
            {
                _value[i] = _data[i];
            }
            // Forcing 15 sends both switches into default, and the fall-through then sets all
            // sixteen group boxes. For "data;1.2,3.4", gbData1 gets "1.2", gbData2 gets "3.4", and
            // gbData3 to gbData16 are cleared.
            _howMany = 15;

            Dispatcher.Invoke(() =>
            {
                if (_how.StartsWith("data"))
                {
                    switch (_howMany)
                    {
                        default: gbData16.Content = _value[15]; goto case 14;
                        case 14: gbData15.Content = _value[14]; goto case 13;
                        case 13: gbData14.Content = _value[13]; goto case 12;
                        case 12: gbData13.Content = _value[12]; goto case 11;
                        case 11: gbData12.Content = _value[11]; goto case 10;
                        case 10: gbData11.Content = _value[10]; goto case 9;
                        case 9: gbData10.Content = _value[9]; goto case 8;
                        case 8: gbData9.Content = _value[8]; goto case 7;
                        case 7: gbData8.Content = _value[7]; goto case 6;
                        case 6: gbData7.Content = _value[6]; goto case 5;
                        case 5: gbData6.Content = _value[5]; goto case 4;
                        case 4: gbData5.Content = _value[4]; goto case 3;
                        case 3: gbData4.Content = _value[3]; goto case 2;
                        case 2: gbData3.Content = _value[2]; goto case 1;
                        case 1: gbData2.Content = _value[1]; goto case 0;
                        case 0: gbData1.Content = _value[0]; break;
                    }
                }
                else if (_how.StartsWith("header"))
                {
                    switch (_howMany)
                    {
                        default: gbData16.Header = _value[15]; goto case 14;
                        case 14: gbData15.Header = _value[14]; goto case 13;
                        case 13: gbData14.Header = _value[13]; goto case 12;
                        case 12: gbData13.Header = _value[12]; goto case 11;
                        case 11: gbData12.Header = _value[11]; goto case 10;
                        case 10: gbData11.Header = _value[10]; goto case 9;
                        case 9: gbData10.Header = _value[9]; goto case 8;
                        case 8: gbData9.Header = _value[8]; goto case 7;
                        case 7: gbData8.Header = _value[7]; goto case 6;
                        case 6: gbData7.Header = _value[6]; goto case 5;
                        case 5: gbData6.Header = _value[5]; goto case 4;
                        case 4: gbData5.Header = _value[4]; goto case 3;
                        case 3: gbData4.Header = _value[3]; goto case 2;
                        case 2: gbData3.Header = _value[2]; goto case 1;
                        case 1: gbData2.Header = _value[1]; goto case 0;
                        case 0: gbData1.Header = _value[0]; break;
                    }
                }
            });
        }

        private void AddToData(string _message)
        {
            Dispatcher.Invoke(() =>
            {
                tbSerialMonitorData.AppendText(_message + "\r\n");
                // The cast needs IsChecked to hold a value; the box scrolls to the end only while
                // auto-scroll is on.
                if ((bool)tsAutoScrollData.IsChecked)
                {
                    tbSerialMonitorData.ScrollToEnd();
                }
            });
        }

        private void AddToDataSerial(string _message)
        {
            // Works like AddToData: the line is appended with CRLF, and the box scrolls to the end
            // only while auto-scroll is checked.
            Dispatcher.Invoke(() =>
            {
                tbSerialMonitorData.AppendText(_message + "\r\n");
                if ((bool)tsAutoScrollData.IsChecked)
                {
                    tbSerialMonitorData.ScrollToEnd();
                }
            });
        }


        #endregion
        #region Loading configuration from Sampler on Connection
        //**************************************************************
        #endregion
        #region Timers

        //--------------: Called every second by serialClockTimer :--------------
        #endregion


    }
}
