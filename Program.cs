/*
 * Keeps the program's shared state in static members and does two jobs: loading the device list
 * and opening or closing the serial link. RequestToken and AddToken read the tokens file in the
 * roaming application data folder and append each line's fields to five parallel lists, so one
 * device sits at the same index in each. Connect toggles one shared SerialPort. It closes the port
 * when already connected or when asked to disconnect, and otherwise opens the port named between
 * the parentheses of the given text. The connected and isNewTeensy flags record the outcome for
 * other code to read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Windows;
using lunOptics.libTeensySharp;

namespace SmartConfig_WPF;

internal static class Program
{
    /// <summary>
    /// Alias and Token are filled in step with the three Mqtt lists below, so an index taken from
    /// one list is valid in all five.
    /// </summary>
    public static List<string> Alias { get; set; } = new List<string>();
    public static List<string> Token { get; set; } = new List<string>();
    /// <summary>
    /// The device list under the names DeviceSelector uses: MqttAlias and MqttToken are Alias and
    /// Token, and the other three hold the remaining fields of the same lines of the tokens file.
    /// </summary>
    public static List<string> MqttAlias => Alias;
    public static List<string> MqttToken => Token;
    public static List<string> MqttUserName { get; } = new List<string>();
    public static List<string> MqttPassword { get; } = new List<string>();
    public static List<string> MqttServer { get; } = new List<string>();
    /// <summary>
    /// Cleared by every connect attempt in Connect and filled nowhere in this class.
    /// </summary>
    public static List<string> Ports { get; } = new List<string>();
    /// <summary>
    /// Starts at -1, an index no list entry can have.
    /// </summary>
    public static int selectedDevices = -1;
    /// <summary>
    /// The version of this program, shown in the header.
    /// </summary>
    public static readonly string APP_VERSION = "2.1";
    /// <summary>
    /// Empty until RequestToken sets it, and AddToken reads the file through it, so RequestToken
    /// must run first.
    /// </summary>
    public static string filePath = "";
    public static string Password = "";
    public static TeensyWatcher? watcher;
    public static bool callDisconnect = false;
    public static bool uploadFinished = false;
    /// <summary>
    /// Command texts, each a comma-separated pair ending in a semicolon.
    /// </summary>
    public static string EEPROMwrite = "EEPROM,write;";
    public static string EEPROMread = "EEPROM,read;";

    /// <summary>
    /// Exact-match lookup with the default comparer, so case and surrounding spaces must match an
    /// entry.
    /// </summary>
    public static readonly HashSet<string> ValidKeys = new()
    {
        "LICENSE-KEY-PLACEHOLDER-01",
        "LICENSE-KEY-PLACEHOLDER-02",
        "LICENSE-KEY-PLACEHOLDER-03",
        "LICENSE-KEY-PLACEHOLDER-04",
        "LICENSE-KEY-PLACEHOLDER-05",
        "LICENSE-KEY-PLACEHOLDER-06",
        "LICENSE-KEY-PLACEHOLDER-07",
        "LICENSE-KEY-PLACEHOLDER-08",
        "LICENSE-KEY-PLACEHOLDER-09",
        "LICENSE-KEY-PLACEHOLDER-10",
        "LICENSE-KEY-PLACEHOLDER-11",
        "LICENSE-KEY-PLACEHOLDER-12",
        "LICENSE-KEY-PLACEHOLDER-13",
        "LICENSE-KEY-PLACEHOLDER-14",
        "LICENSE-KEY-PLACEHOLDER-15",
        "LICENSE-KEY-PLACEHOLDER-16",
        "LICENSE-KEY-PLACEHOLDER-17",
        "LICENSE-KEY-PLACEHOLDER-18",
        "LICENSE-KEY-PLACEHOLDER-19",
        "LICENSE-KEY-PLACEHOLDER-20",
        "LICENSE-KEY-PLACEHOLDER-21",
        "LICENSE-KEY-PLACEHOLDER-22",
        "LICENSE-KEY-PLACEHOLDER-23",
        "LICENSE-KEY-PLACEHOLDER-24",
        "LICENSE-KEY-PLACEHOLDER-25",
        "LICENSE-KEY-PLACEHOLDER-26",
        "LICENSE-KEY-PLACEHOLDER-27",
        "LICENSE-KEY-PLACEHOLDER-28",
        "LICENSE-KEY-PLACEHOLDER-29",
        "LICENSE-KEY-PLACEHOLDER-30",
        "LICENSE-KEY-PLACEHOLDER-31",
        "LICENSE-KEY-PLACEHOLDER-32",
        "LICENSE-KEY-PLACEHOLDER-33",
        "LICENSE-KEY-PLACEHOLDER-34",
        "LICENSE-KEY-PLACEHOLDER-35",
        "LICENSE-KEY-PLACEHOLDER-36",
        "LICENSE-KEY-PLACEHOLDER-37",
        "LICENSE-KEY-PLACEHOLDER-38",
        "LICENSE-KEY-PLACEHOLDER-39",
        "LICENSE-KEY-PLACEHOLDER-40",
        "LICENSE-KEY-PLACEHOLDER-41",
        "LICENSE-KEY-PLACEHOLDER-42",
        "LICENSE-KEY-PLACEHOLDER-43",
        "LICENSE-KEY-PLACEHOLDER-44",
        "LICENSE-KEY-PLACEHOLDER-45",
        "LICENSE-KEY-PLACEHOLDER-46",
        "LICENSE-KEY-PLACEHOLDER-47",
        "LICENSE-KEY-PLACEHOLDER-48",
        "LICENSE-KEY-PLACEHOLDER-49",
        "LICENSE-KEY-PLACEHOLDER-50",
        "LICENSE-KEY-PLACEHOLDER-51",
        "LICENSE-KEY-PLACEHOLDER-52",
        "LICENSE-KEY-PLACEHOLDER-53",
        "LICENSE-KEY-PLACEHOLDER-54",
        "LICENSE-KEY-PLACEHOLDER-55",
        "LICENSE-KEY-PLACEHOLDER-56",
        "LICENSE-KEY-PLACEHOLDER-57",
        "LICENSE-KEY-PLACEHOLDER-58",
        "LICENSE-KEY-PLACEHOLDER-59",
        "LICENSE-KEY-PLACEHOLDER-60",
        "LICENSE-KEY-PLACEHOLDER-61",
        "LICENSE-KEY-PLACEHOLDER-62",
        "LICENSE-KEY-PLACEHOLDER-63",
        "LICENSE-KEY-PLACEHOLDER-64",
        "LICENSE-KEY-PLACEHOLDER-65",
        "LICENSE-KEY-PLACEHOLDER-66",
        "LICENSE-KEY-PLACEHOLDER-67",
        "LICENSE-KEY-PLACEHOLDER-68",
        "LICENSE-KEY-PLACEHOLDER-69",
        "LICENSE-KEY-PLACEHOLDER-70",
        "LICENSE-KEY-PLACEHOLDER-71",
        "LICENSE-KEY-PLACEHOLDER-72",
        "LICENSE-KEY-PLACEHOLDER-73",
        "LICENSE-KEY-PLACEHOLDER-74",
        "LICENSE-KEY-PLACEHOLDER-75",
        "LICENSE-KEY-PLACEHOLDER-76",
        "LICENSE-KEY-PLACEHOLDER-77",
        "LICENSE-KEY-PLACEHOLDER-78",
        "LICENSE-KEY-PLACEHOLDER-79",
        "LICENSE-KEY-PLACEHOLDER-80",
        "LICENSE-KEY-PLACEHOLDER-81",
        "LICENSE-KEY-PLACEHOLDER-82",
        "LICENSE-KEY-PLACEHOLDER-83",
        "LICENSE-KEY-PLACEHOLDER-84",
        "LICENSE-KEY-PLACEHOLDER-85",
        "LICENSE-KEY-PLACEHOLDER-86",
        "LICENSE-KEY-PLACEHOLDER-87",
        "LICENSE-KEY-PLACEHOLDER-88",
        "LICENSE-KEY-PLACEHOLDER-89",
        "LICENSE-KEY-PLACEHOLDER-90",
        "LICENSE-KEY-PLACEHOLDER-91",
        "LICENSE-KEY-PLACEHOLDER-92",
        "LICENSE-KEY-PLACEHOLDER-93",
        "LICENSE-KEY-PLACEHOLDER-94",
        "LICENSE-KEY-PLACEHOLDER-95",
        "LICENSE-KEY-PLACEHOLDER-96",
        "LICENSE-KEY-PLACEHOLDER-97",
        "LICENSE-KEY-PLACEHOLDER-98",
        "LICENSE-KEY-PLACEHOLDER-99",
    };

    /// <summary>
    /// Appends every line of the tokens file to the device lists without clearing them first, so
    /// callers that reload must clear them.
    /// </summary>
    public static void RequestToken()
    {
        // The folder is built by joining on a backslash, giving a Windows path under the user's
        // roaming application data.
        string dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PelvoFen";

        // The folder must exist before the empty tokens file can be written in the else branch.
        if( !Directory.Exists(dir)) Directory.CreateDirectory(dir);

        filePath = Path.Combine(dir, "tokens.txt");

        if (File.Exists (filePath))
        {
            foreach( string l in File.ReadAllLines(filePath))
            {
                // Each line must contain a comma. "lab,abc123" gives alias "lab" and token
                // "abc123"; user name, password and server follow where DeviceSelector wrote them.
                var li = l.Trim().Split(new[] { ',' } );
                // A line without one, such as an empty line, holds no device and is skipped.
                if (li.Length < 2) continue;
                Alias.Add(li[0]);
                Token.Add(li[1]);
                // Missing trailing fields become empty strings, so all five lists grow by one per
                // accepted line and stay aligned. "lab,abc123,user" adds "user" and two empty
                // strings.
                MqttUserName.Add(li.Length > 2 ? li[2] : "");
                MqttPassword.Add(li.Length > 3 ? li[3] : "");
                MqttServer.Add(li.Length > 4 ? li[4] : "");
            }
        }
        else
        {
            // Creates an empty file on first run, so later reads find it and yield no devices.
            File.WriteAllText (filePath, "");           
        }
    }

    /// <summary>
    /// Reads the file that RequestToken located and parses it the same way. It also appends without
    /// clearing, so calling it after RequestToken without clearing the lists lists every device
    /// twice.
    /// </summary>
    public static void AddToken()
    {
        if (File.Exists(filePath))
        {
            foreach (string l in File.ReadAllLines(filePath))
            {
                var li = l.Trim().Split(new[] { ',' });
                if (li.Length < 2) continue;
                Alias.Add(li[0]);
                Token.Add(li[1]);
                MqttUserName.Add(li.Length > 2 ? li[2] : "");
                MqttPassword.Add(li.Length > 3 ? li[3] : "");
                MqttServer.Add(li.Length > 4 ? li[4] : "");
            }
        }
        else
        {
            File.WriteAllText(filePath, "");
        }
    }

    /// <summary>
    /// Holds the one SerialPort that Connect opens and closes; the field and the property reach the
    /// same instance.
    /// </summary>
    public static class SerialPortCommunicator
    {
        public static SerialPort _serialPort = new SerialPort();
        public static SerialPort SerialPort { get => _serialPort; set => _serialPort = value; }
    }

    public static bool connected = false;
    /// <summary>
    /// Set when the sampler reports its licence.
    /// </summary>
    public static bool receivedLicense = false;
    public static bool isNewTeensy = false;

    /// <summary>
    /// Returns true only when a port was just opened. A false result means either that the port was
    /// closed or that opening failed, and the connected flag tells those cases apart from the
    /// caller's side.
    /// </summary>
    public static bool Connect( string _comPort, bool _disConnect)
    {       
        // The non-short-circuit OR gives the same result as || here, since both operands are plain
        // bools.
        if (connected | _disConnect)
        {
            try
            {
                // clean serial port buffers
                SerialPortCommunicator.SerialPort.ReadExisting();
                // Both buffers are discarded before Close so that no pending bytes carry over to
                // the next connection.
                SerialPortCommunicator.SerialPort.DiscardOutBuffer();
                SerialPortCommunicator.SerialPort.DiscardInBuffer();
                SerialPortCommunicator.SerialPort.Close();
            }
            catch (Exception ex)
            {
                // Whatever step failed above, the port is still closed and the flags are reset
                // below.
                SerialPortCommunicator.SerialPort.Close();
            }

            isNewTeensy = false;
            connected = false;
            return false;
        }
        else
        {
            try
            {
                // Runs on every connect attempt, before the port text is parsed.
                Ports.Clear();
                // Check com port string and parse the com port number

                string temp = _comPort;

                //Parse the text between parentheses
                temp = temp.Substring(temp.IndexOf("(") + 1, temp.IndexOf(")") - 1 - temp.IndexOf("("));

                // A case-sensitive search of the whole given text, not only the part in
                // parentheses.
                if (_comPort.Contains("V1"))
                {
                    isNewTeensy = true;
                }
                else
                {
                    isNewTeensy = false;
                }
                SerialPortCommunicator.SerialPort.PortName = temp;
                SerialPortCommunicator.SerialPort.Close();
                SerialPortCommunicator.SerialPort.Open();
                // Set only after Open succeeds, so a failed Open leaves connected false.
                connected = true;
                return true;
            }
            catch (Exception ex)
            {
                // Reports the failure and leaves connected false, so the next call tries to
                // connect again.
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                isNewTeensy = false;
                return false;
            }
        }
    }
}
