/*
 * Declares, inside the MainWindow partial class, the numeric codes the window's other parts work
 * with: top-level command bytes in UsbCommands, and one sub-command set per command (sampler,
 * EEPROM, clock, SD, output, module, sensor, formula, logging). It also declares the EEPROM
 * address map, the state numbers of the sampler sequence and the cellular link, and enums that
 * give page-specific names to values defined elsewhere in this file. Nothing here runs. Enum
 * members compile to constants in the code that uses them, so renaming a member changes nothing at
 * run time, but changing a number changes every byte or word built or compared with it. Several
 * enums define names by referring to another enum's member, so those pairs must keep the same
 * value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using lunOptics.libTeensySharp;
using System.Reflection;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Windows.Media.Animation;
using ScottPlot;
using ScottPlot.Colormaps;
using ScottPlot.DataSources;
using ScottPlot.DataGenerators;

// Assembly Information........
using System.Reflection;

using System.Security.Cryptography.X509Certificates;
using MQTTnet;
using MQTTnet.Packets;
using System.Text.Json;
using System.Diagnostics.Eventing.Reader;
using System.Text.Json.Serialization;

namespace SmartConfig_WPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>

    public partial class MainWindow : Window
    {
        /// <summary>
        /// If these are used as byte positions, parameter slots sit two apart (2, 4, 6) and float
        /// slots four apart (4 to 16), so a float slot holds two parameter slots. CMD_START_PARAM2
        /// and CMD_START_Float1 share the value 4, so ToString or Enum.GetName on 4 can return
        /// either name.
        /// </summary>
        public enum CommandLevel : byte
        {
            CMD_MAIN    = 0,
            CMD_SUB     = 1,

            CMD_START_PARAM1 = 2,
            CMD_START_PARAM2 = 4,
            CMD_START_PARAM3 = 6,

            CMD_START_Float1 = 4,
            CMD_START_Float2 = 8,
            CMD_START_Float3 = 12,
            CMD_START_Float4 = 16
        };

        /// <summary>
        /// No member has the value 9, so casting a received 9 to this enum gives an unnamed value
        /// whose ToString is "9"; typecfgcmd gives that value its name.
        /// </summary>
        public enum SensorSubCommand : byte
        {
            /// <summary>
            /// Values run from 0 for SENSOR_CMD_LIVE to 8 for SENSOR_CMD_CLEAN with no gaps.
            /// 9 is the analog cfg_sensor_analog_config; RESET and INIT follow at 10 and 11.
            /// </summary>
            SENSOR_CMD_LIVE = 0,  SENSOR_CMD_HEADER = 1,  SENSOR_CMD_DATA = 2, SENSOR_CMD_CALIB = 3, SENSOR_CMD_DEBUG = 4, SENSOR_CMD_CUSTOM = 5, SENSOR_CMD_RESPONSE = 6, SENSOR_CMD_PASSTHROUGH = 7, SENSOR_CMD_CLEAN = 8,
            // Resets the counter of the channel in the parameter.
            SENSOR_CMD_RESET = 10,
            // Initialises the connected sensors of the port.
            SENSOR_CMD_INIT = 11
        };
        /// <summary>
        /// Numbering starts at 1, so default(SensorChannel), which is 0, has no name. Values 7 to 9
        /// are unused. The channels fall into blocks: analog inputs 1–6, analytics 10–14, serial
        /// and bus ports 15–21, then module, pod and six pulse inputs 22–29.
        /// </summary>
        public enum SensorChannel : byte
        {
            CH_ANALOG_1                 = 1,
            CH_ANALOG_2                 = 2,
            CH_ANALOG_3                 = 3,
            CH_ANALOG_4                 = 4,
            CH_ANALOG_5                 = 5,
            CH_ANALOG_6                 = 6,

            CH_ANALOG_ANALYTICS_COIN    = 10,
            CH_ANALOG_ANALYTICS_MAIN    = 11,
            CH_ANALOG_ANALYTICS_5V      = 12,
            CH_ANALOG_ANALYTICS_3V3     = 13,
            CH_ANALOG_ANALYTICS_USB     = 14,

            CH_I2C_PORT                 = 15,
            CH_RS_485_PORT              = 16,
            CH_RS_232_PORT              = 17,
            CH_SDI_12_PORT              = 18,
            CH_UART_1_PORT              = 19,
            CH_UART_2_PORT              = 20,
            CH_UART_3_PORT              = 21,

            CH_MODULE                   = 22,
            CH_POD                      = 23,
            CH_PULSE_1                  = 24,
            CH_PULSE_2                  = 25,
            CH_PULSE_3                  = 26,
            CH_PULSE_4                  = 27,
            CH_PULSE_5                  = 28,
            CH_PULSE_6                  = 29,
        };
        /// <summary>
        /// A ushort enum with no member at 0. Program and control steps run from 0x0001 to 0x0013
        /// without gaps. The module-specific functions start at 0x0032 (50), which leaves 0x0014 to
        /// 0x0031 unnamed.
        /// </summary>
        public enum USER_DEF_FUNCTION : ushort
        {
            UD_END_PROGRAM          = 0x0001,
            UD_LOOP_OVER            = 0x0002,
            UD_DELAY                = 0x0003,
            UD_WAIT_FOR_ALARM       = 0x0004,

            UD_SW_MODULE            = 0x0005,
            UD_SW_SENSOR            = 0x0006,
            UD_SW_OUTPUT            = 0x0007,
            UD_RD_SENSOR            = 0x0008,
            UD_SD_DATA              = 0x0009,
            UD_SD_CUSTOM            = 0x000A,
            UD_SD_CLEAN_COMMAND     = 0x000B,

            UD_SET_SUB_PROGRAM      = 0x000C,
            UD_END_SUB_PROGRAM      = 0x000D,
            UD_FORMULA              = 0x000E,
            UD_TEMP_STORAGE         = 0x000F,
            UD_COMPARE_VALUE        = 0x0010,
            UD_PULSE_COUNTER_SET    = 0x0011,
            UD_PULSE_COUNTER_COMPARE= 0x0012,
            UD_SELECT_FROM_USER_DEF_PARAMETER = 0x0013,

            UD_MODULE_AQUAMATE      = 0x0032,
            UD_MODULE_AUTO_SAMPLER8 = 0x0033,
            UD_MODULE_MULTI_RELAY   = 0x0034
        };

        /// <summary>
        /// Values are implicit and count up from 0. The two reserve members keep SS_RUNNING at 10:
        /// USB_MODE 0, CALIB_MODE 1, …, ERROR 7, RES_8 8, RES_9 9, RUNNING 10, up to RUNNING_5 at
        /// 15. Inserting or reordering a member shifts every later number.
        /// </summary>
        public enum samplerSequence : byte
        {
            SS_USB_MODE,  SS_CALIB_MODE, SS_GLOBAL_STARTUP,
            SS_TIME_TRIGGER,  SS_SENSOR_TRIGGER,  SS_SENSOR_TIME_TRIGGER,  SS_WARM_UP, SS_ERROR, SS_RES_8, SS_RES_9,

            SS_RUNNING,
            SS_RUNNING_1,
            SS_RUNNING_2,
            SS_RUNNING_3,
            SS_RUNNING_4,
            SS_RUNNING_5
        };
        /// <summary>
        /// Implicit numbering from 0 (CELLULAR_WAIT_FOR_POWER_UP) to 28 (CELLULAR_SHUTDOWN). For
        /// example, CELLULAR_IDLE is 13 and CELLULAR_SEND_DATA is 18. CELLULAR_Reserve3 holds 25,
        /// so the three restart and shutdown states stay at 26–28. Reordering changes every value
        /// after the moved member.
        /// </summary>
        public enum CellularState : byte
        {
            CELLULAR_WAIT_FOR_POWER_UP,
            CELLULAR_POWER_UP,
            CELLULAR_READY,
            CELLULAR_CONNECTING_TO_NETWORK,
            CELLULAR_CONNECTED_TO_NETWORK,
            CELLULAR_LOAD_CERTIFICATES,
            CELLULAR_REMOVE_CERTIFICATES,
            CELLULAR_CONNECTING_TO_SERVER,
            CELLULAR_CONNECTED_TO_SERVER,
            CELLULAR_REQUEST_BASICS,
            CELLULAR_REQUEST_SETTINGS,
            CELLULAR_FINISH_SETTINGS,
            CELLULAR_CLOSE_SOCKET,
            CELLULAR_IDLE,
            CELLULAR_VERIRFY_CELLULAR_CONNECTION,
            CELLULAR_KEEP_MQTT_CONNETION_ALLIVE,
            CELLULAR_VERIRFY_SOCKET_CONNECTION,
            CELLULAR_CHECK_MQTT_MESSAGE,
            CELLULAR_SEND_DATA,
            CELLULAR_SELECT_PROVIDER,
            CELLULAR_CUSTOM_MODE,
            CELLULAR_DOWNLOAD_FIRMWARE,
            CELLULAR_UPDATE_TIME,
            CELLULAR_SWITCH_GPS_ON,
            CELLULAR_GET_GPS,
            CELLULAR_Reserve3,
            CELLULAR_RESTART,
            CELLULAR_RESTART_WITH_INITIAL,
            CELLULAR_SHUTDOWN
        };

        /// <summary>
        /// These codes 0–6 follow the EEPROM command byte USB_CMD_EEPROM. EEPROM_CMD_READ_ALL (2)
        /// is also reused under a storage-page name in StateSDCommands.
        /// </summary>
        public enum EepromSubCommand : byte {
            EEPROM_CMD_READ = 0, EEPROM_CMD_WRITE=1, EEPROM_CMD_READ_ALL=2, 
            EEPROM_CMD_EXPORT=3, EEPROM_CMD_IMPORT=4, EEPROM_CMD_RESET=5, EEPROM_CMD_MASTER_WRITE = 6
        };
        /// <summary>
        /// Addresses are spaced two apart, so each slot is a two-byte word. Each analog channel n
        /// owns six slots starting at 32 + 12·(n−1), in the order low/mid/high voltage then
        /// low/mid/high value. For example, channel 3 starts at 32 + 24 = 56 and ends with its high
        /// value at 66.
        /// </summary>
        public enum EEPROM_TABLE:ushort
        {
            EEPROM_SAMPLER_MODE = 0,
            EEPROM_SAMPLING_INTERVAL = 2,
            EEPROM_ANALOG_1_MULTIPLIER = 4,
            /// <summary>
            /// The slots 32 to 102 are six channels of six words each, which accounts for the whole
            /// span.
            /// </summary>
            EEPROM_ANALOG_2_MULTIPLIER = 6,
            EEPROM_ANALOG_3_MULTIPLIER = 8,
            EEPROM_ANALOG_4_MULTIPLIER = 10,
            EEPROM_ANALOG_5_MULTIPLIER = 12,
            EEPROM_ANALOG_6_MULTIPLIER = 14,
            EEPROM_ACTIVE_SENSOR_PORT = 16,
            EEPROM_ANALOG_CONFIG = 18,
            EEPROM_I2C_CONFIG = 20,
            EEPROM_MAIN_SUPPLY = 22,
            EEPROM_MAIN_FUSE = 24,
            EEPROM_5V = 26,
            EEPROM_3V3 = 28,
            EEPROM_USB = 30,
            EEPROM_ANALOG_1_LOW_VOL = 32,
            EEPROM_ANALOG_1_MID_VOL = 34,
            EEPROM_ANALOG_1_HIG_VOL = 36,
            EEPROM_ANALOG_1_LOW_VAL = 38,
            EEPROM_ANALOG_1_MID_VAL = 40,
            EEPROM_ANALOG_1_HIG_VAL = 42,
            EEPROM_ANALOG_2_LOW_VOL = 44,
            EEPROM_ANALOG_2_MID_VOL = 46,
            EEPROM_ANALOG_2_HIG_VOL = 48,
            EEPROM_ANALOG_2_LOW_VAL = 50,
            EEPROM_ANALOG_2_MID_VAL = 52,
            EEPROM_ANALOG_2_HIG_VAL = 54,
            EEPROM_ANALOG_3_LOW_VOL = 56,
            EEPROM_ANALOG_3_MID_VOL = 58,
            EEPROM_ANALOG_3_HIG_VOL = 60,
            EEPROM_ANALOG_3_LOW_VAL = 62,
            EEPROM_ANALOG_3_MID_VAL = 64,
            EEPROM_ANALOG_3_HIG_VAL = 66,
            EEPROM_ANALOG_4_LOW_VOL = 68,
            EEPROM_ANALOG_4_MID_VOL = 70,
            EEPROM_ANALOG_4_HIG_VOL = 72,
            EEPROM_ANALOG_4_LOW_VAL = 74,
            EEPROM_ANALOG_4_MID_VAL = 76,
            EEPROM_ANALOG_4_HIG_VAL = 78,
            EEPROM_ANALOG_5_LOW_VOL = 80,
            EEPROM_ANALOG_5_MID_VOL = 82,
            EEPROM_ANALOG_5_HIG_VOL = 84,
            EEPROM_ANALOG_5_LOW_VAL = 86,
            EEPROM_ANALOG_5_MID_VAL = 88,
            EEPROM_ANALOG_5_HIG_VAL = 90,
            EEPROM_ANALOG_6_LOW_VOL = 92,
            EEPROM_ANALOG_6_MID_VOL = 94,
            EEPROM_ANALOG_6_HIG_VOL = 96,
            EEPROM_ANALOG_6_LOW_VAL = 98,
            EEPROM_ANALOG_6_MID_VAL = 100,
            EEPROM_ANALOG_6_HIG_VAL = 102,
            EEPROM_RESERVE_13 = 104,
            EEPROM_RESERVE_14 = 106,
            EEPROM_RESERVE_15 = 108,
            EEPROM_RESERVE_16 = 110,
            EEPROM_RESERVE_17 = 112,
            EEPROM_RESERVE_18 = 114,
            EEPROM_PULSE_CONFIG = 116,
            EEPROM_TF_FLUSH_BAG = 118,
            EEPROM_RESERVE_03 = 120,
            /// <summary>
            /// User-defined parameters 7–12 occupy 122–132, apart from parameters 1–6 at 246–256,
            /// so the parameter number cannot be turned into an address by one formula.
            /// </summary>
            EEPROM_UD_PARAMETER_7 = 122,
            EEPROM_UD_PARAMETER_8 = 124,
            EEPROM_UD_PARAMETER_9 = 126,
            EEPROM_UD_PARAMETER_10 = 128,
            EEPROM_UD_PARAMETER_11 = 130,
            EEPROM_UD_PARAMETER_12 = 132,
            EEPROM_RESERVE_10 = 134,
            EEPROM_RESERVE_11 = 136,
            EEPROM_RESERVE_12 = 138,
            EEPROM_RS485_CONFIG = 140,
            EEPROM_RESERVE_27 = 142,
            EEPROM_PWM_STRENGTH = 144,
            EEPROM_SENSOR_READ_INTERVAL = 146,
            EEPROM_RESERVE_19 = 148,
            EEPROM_LOW_VOLTAGE_THRESHOLD = 150,
            EEPROM_RS232_CONFIG = 152,
            EEPROM_SAMPLE_NUMBERS = 154,
            EEPROM_RESERVE_29 = 156,
            EEPROM_RS232_SETTING = 158,
            EEPROM_SAVE_INTERVAL = 160,
            EEPROM_UART1_CONFIG = 162,
            EEPROM_UART2_CONFIG = 164,
            EEPROM_UART3_CONFIG = 166,
            EEPROM_MAX_FILL_TIME_AM = 168,
            EEPROM_PURGE_TIME_AM = 170,
            EEPROM_TRIGGER = 172,
            EEPROM_WARMUP_TIME = 174,
            EEPROM_RESERVE_20 = 176,
            EEPROM_CELLULAR_SETTINGS = 178,
            EEPROM_SYSTEM_CONFIG = 180,
            EEPROM_MODULE = 182,
            EEPROM_MODULE_AMOUNT = 184,
            EEPROM_UART1_SETTING = 186,
            EEPROM_UART2_SETTING = 188,
            EEPROM_UART3_SETTING = 190,
            EEPROM_DISABLE_SENSOR_POWERDOWN = 192,
            EEPROM_TIME_OFFSET = 194,
            EEPROM_SENSOR_READ_TIME = 196,
            EEPROM_RESERVE_22 = 198,
            EEPROM_RESERVE_23 = 200,
            EEPROM_RESERVE_24 = 202,
            EEPROM_RESERVE_25 = 204,
            EEPROM_RESERVE_26 = 206,
            EEPROM_CONNECTED_I2C = 208,
            /// <summary>
            /// This is the only wider gap in the table: from 210 to 218 is eight bytes, so any slot
            /// inserted here must fit in that space.
            /// </summary>
            EEPROM_RESERVE_28 = 210,
            EEPROM_RESERVE_21 = 218,
            EEPROM_UPDATE_FREQUENCY = 220,
            EEPROM_PUMP_DELAY = 222,
            EEPROM_TRIGGER_CONDITION = 224,
            EEPROM_TRIGGER_POSITION = 226,
            EEPROM_TRIGGER_VALUE_LOW0 = 228,
            EEPROM_TRIGGER_VALUE_HIGH0 = 230,
            EEPROM_TRIGGER_VALUE_LOW1 = 232,
            EEPROM_TRIGGER_VALUE_HIGH1 = 234,
            EEPROM_TF_PURGE_TIME = 236,
            EEPROM_TF_SAMPLE_TIME = 238,
            EEPROM_TF_FLUSH_TIME = 240,
            EEPROM_TF_EQUILIBRATION_TIME = 242,
            EEPROM_TF_SAMPLE_BAGS = 244,
            EEPROM_UD_PARAMETER_1 = 246,
            EEPROM_UD_PARAMETER_2 = 248,
            EEPROM_UD_PARAMETER_3 = 250,
            EEPROM_UD_PARAMETER_4 = 252,
            EEPROM_UD_PARAMETER_5 = 254,
            EEPROM_UD_PARAMETER_6 = 256,
            /// <summary>
            /// EEPROM_END (258) is one past the last regular word, EEPROM_UD_PARAMETER_6 at
            /// 256–257. The product words below are set apart near address 4088 and lie outside
            /// this range.
            /// </summary>
            EEPROM_END = 258,
            /// <summary>
            /// These four words occupy 4088 to 4095, so the last one ends at byte 4095.
            /// </summary>
            EEPROM_SYSTEM_LICENSE = 4088,
            EEPROM_PRODUCT_VERSION = 4090,
            EEPROM_DATE_OF_PRODUCTION = 4092,
            EEPROM_PRODUCT_CODE = 4094
        };
        /// <summary>
        /// Only one member exists, so 0 is the only named value.
        /// </summary>
        public enum ConnectionType : byte
        {
            CONNECTION_COMPANY   = 0,
        };
        /// <summary>
        /// Clock sub-commands 0–3, which follow the command byte USB_CMD_CLOCK.
        /// </summary>
        public enum ClockSubCommand : byte
        {
            CLOCK_CMD_SET_RTC_UTC = 0,
            CLOCK_CMD_SET_RTC_LOCAL = 1,
            CLOCK_CMD_CURRENT = 2,
            CLOCK_CMD_SET_START = 3
        };
        /// <summary>
        /// Nine license codes numbered 0 to 8 without gaps, one for each licensed feature area.
        /// </summary>
        public enum SystemLicense : byte
        {
            SYS_LIC_POWER       = 0,
            SYS_LIC_MODULE      = 1,
            SYS_LIC_RS485       = 2,
            SYS_LIC_ANALOG      = 3,
            SYS_LIC_SDI12       = 4,
            SYS_LIC_RS232      = 5,
            SYS_LIC_I2C         = 6,
            SYS_LIC_CELL        = 7,
            SYS_LIC_COUNTER     = 8
        };
        /// <summary>
        /// Reserve entries 14–20 keep SD_FILE_IOT at 21 and the firmware, error and log files at
        /// 22–25. File numbers are positional, so removing a reserve entry would renumber every
        /// file after it.
        /// </summary>
        public enum SdFiles : byte
        {
            SD_FILE_PRG         = 0,
            SD_FILE_STG         = 1,
            SD_FILE_DAT         = 2,
            SD_FILE_AVG         = 3,
            SD_FILE_HIS         = 4,
            SD_FILE_RS_485      = 5,
            SD_FILE_ANALOG      = 6,
            SD_FILE_UART_1      = 7,
            SD_FILE_UART_2      = 8,
            SD_FILE_UART_3      = 9,
            SD_FILE_SDI_12      = 10,
            SD_FILE_RS_232      = 11,
            SD_FILE_I2C         = 12,
            SD_FILE_MODULE      = 13,
            SD_FILE_RES_2       = 14,
            SD_FILE_RES_3       = 15,
            SD_FILE_RES_4       = 16,
            SD_FILE_RES_5       = 17,
            SD_FILE_RES_6       = 18,
            SD_FILE_RES_7       = 19,
            SD_FILE_RES_8       = 20,
            SD_FILE_IOT         = 21,
            SD_FILE_FWS         = 22,
            SD_FILE_FWL         = 23,
            SD_FILE_ERR         = 24,
            SD_FILE_LOG         = 25
        };
        /// <summary>
        /// SD sub-commands 0–10 follow USB_CMD_SD. StateSDCommands and REG_state give several of
        /// them second names.
        /// </summary>
        public enum SdSubCommand : byte
        {
            SD_CMD_SIZE         = 0,
            SD_CMD_DOWNLOAD     = 1,
            SD_CMD_DOWNLOAD_END = 2,
            SD_CMD_UPLOAD       = 3,
            SD_CMD_LOAD         = 4,
            SD_CMD_WRITE        = 5,
            SD_CMD_LIST         = 6,
            SD_CMD_DELETE       = 7,
            SD_CMD_ERROR        = 8,
            SD_CMD_FORMAT       = 9,
            SD_CMD_FILE_ERROR   = 10
        };
        /// <summary>
        /// Output sub-commands 0–4. Only OUTPUT_CMD_CHANGE_PWM names a value beyond on, off and
        /// toggle, apart from the status request.
        /// </summary>
        public enum OutputSubCommand : byte
        {
            OUTPUT_CMD_SWITCH_ON        = 0,
            OUTPUT_CMD_SWITCH_OFF       = 1,
            OUTPUT_CMD_SWITCH_TOGGLE    = 2,
            OUTPUT_CMD_CHANGE_PWM       = 3,
            OUTPUT_CMD_STATUS           = 4
        };
        /// <summary>
        /// Private, unlike most enums here, so only MainWindow code can name it. ADDR_END (5) is
        /// one past the last module address, and ADDR_WILD_CARD takes 0.
        /// </summary>
        private enum ModuleAddress : byte
        {
            ADDR_WILD_CARD = 0,
            ADDR_AQUA_MATE = 1,
            ADDR_BUBBLE_CATCHER = 2,
            ADDR_AUTO_SAMPLER8 = 3,
            ADDR_MULTI_PLEXER_MODULE = 4,
            ADDR_END = 5
        };
        /// <summary>
        /// Values 0–29 are contiguous, then the list jumps to MODULE_CMD_UNKNOWN at 54. UsbCommands
        /// places SetAnalogRegister and UpdateAnalogRegister at 30 and 31, inside that jump.
        /// </summary>
        public enum ModuleSubCommand : byte
        {
            MODULE_CMD_REQUEST_STATE = 0,
            MODULE_CMD_CHANGE_ADDR = 1,
            MODULE_CMD_SWITCH_ON = 2,
            MODULE_CMD_SWITCH_OFF = 3,
            MODULE_CMD_REQUEST_DATA_1 = 4,
            MODULE_CMD_REQUEST_DATA_2 = 5,
            MODULE_CMD_REQUEST_DATA_3 = 6,

            /// <summary>
            /// Calibration codes follow 7 + 3·(channel−1) + level, where level is low 0, mid 1 and
            /// high 2. For example, channel 2 mid is 7 + 3 + 1 = 11. The four apply codes then
            /// follow at 19 + (channel−1).
            /// </summary>
            MODULE_CMD_CALIBRATE_1_LOW = 7,
            MODULE_CMD_CALIBRATE_1_MID = 8,
            MODULE_CMD_CALIBRATE_1_HIG = 9,
            MODULE_CMD_CALIBRATE_2_LOW = 10,
            MODULE_CMD_CALIBRATE_2_MID = 11,
            MODULE_CMD_CALIBRATE_2_HIG = 12,
            MODULE_CMD_CALIBRATE_3_LOW = 13,
            MODULE_CMD_CALIBRATE_3_MID = 14,
            MODULE_CMD_CALIBRATE_3_HIG = 15,
            MODULE_CMD_CALIBRATE_4_LOW = 16,
            MODULE_CMD_CALIBRATE_4_MID = 17,
            MODULE_CMD_CALIBRATE_4_HIG = 18,
            MODULE_CMD_CALIBRATE_1_APL = 19,
            MODULE_CMD_CALIBRATE_2_APL = 20,
            MODULE_CMD_CALIBRATE_3_APL = 21,
            MODULE_CMD_CALIBRATE_4_APL = 22,

            MODULE_CMD_LIVE   = 23,
            MODULE_CMD_INFO   = 24,
            MODULE_CMD_AQUAMATE_INFO = 25,
            MODULE_CMD_BUBBLE_CATCHER_INFO = 26,
            MODULE_CMD_WRITE_EEPROM = 27,
            MODULE_CMD_READ_EEPROM = 28,
            MODULE_CMD_SWITCH_INVERT = 29,
            MODULE_CMD_UNKNOWN = 54
        };

        /// <summary>
        /// Private, so only MainWindow code can use it. Formula sub-commands 0–2 follow
        /// USB_CMD_FORMULA.
        /// </summary>
        private enum FormulaSubCommand : byte
        {
            FORMULA_CMD_READ  = 0,
            FORMULA_CMD_WRITE = 1,
            FORMULA_CMD_TEST  = 2
        };

        /// <summary>
        /// No access modifier, so this nested enum is private to MainWindow. TIME_AND_SENSOR (3)
        /// equals TIME_BASED | SENSOR_BASED numerically, but the enum has no [Flags] attribute, so
        /// 3 prints as TIME_AND_SENSOR rather than as a flag list.
        /// </summary>
        enum TriggerCondition : byte
        {
            INSTANT = 0,
            TIME_BASED = 1,
            SENSOR_BASED = 2,
            TIME_AND_SENSOR = 3,
        };

        /// <summary>
        /// Also private by default. Only three sampler modes, 0–2, have names; any other byte cast
        /// to this type has no name.
        /// </summary>
        enum SamplerMode:byte
        {
            SM_USER_DEF = 0,
            SM_AQUA_MATE = 1,
            SM_TREE_FLUX = 2
        };

        /// <summary>
        /// Logging sub-commands 0–3 under USB_CMD_LOGGING. The plotter on and off codes are a pair
        /// at 2 and 3.
        /// </summary>
        public enum LoggingSubCommand : byte
        {
            LOGGING_CMD_HEADER = 0, LOGGING_CMD_DATA = 1,  LOGGING_CMD_PLOTTER_ON = 2,  LOGGING_CMD_PLOTTER_OFF = 3
        };
        /// <summary>
        /// Two hardware generations, 0 and 1. A byte of any other value cast here has no name.
        /// </summary>
        public enum DeviceVersion : byte
        {
            SmartSamplerV1 = 0,
            SmartSamplerV2 = 1,
        };

        /// <summary>
        /// Top-level command bytes run contiguously from 0x80 to 0x93, so none overlaps the
        /// sub-command codes, which are all below 0x80.
        /// </summary>
        public enum UsbCommands : byte
        {
            USB_CMD_SAMPLER = 0x80,
            USB_CMD_EEPROM  = 0x81,
            USB_CMD_CLOCK   = 0x82,
            USB_CMD_SD      = 0x83,
            USB_CMD_OUTPUT  = 0x84,
            USB_CMD_CELLULAR= 0x85,
            USB_CMD_MODULE  = 0x86,
            USB_CMD_RS_485  = 0x87,
            USB_CMD_ANALOG  = 0x88,
            USB_CMD_UART_1  = 0x89,
            USB_CMD_UART_2  = 0x8A,
            USB_CMD_UART_3  = 0x8B,
            USB_CMD_SDI_12  = 0x8C,
            USB_CMD_RS_232  = 0x8D,
            USB_CMD_I2C     = 0x8E,
            USB_CMD_LOGGING = 0x8F,
            USB_CMD_ANALYTICS = 0x90,
            USB_CMD_FORMULA = 0x91,
            USB_CMD_POD     = 0x92,
            USB_CMD_PULSE   = 0x93,

            // Names the send paths use for the commands above: starting, stopping and ACKs are
            // sampler sub-commands, the SD file jobs are SD sub-commands, the analog
            // configuration and live view go to the analog command, and loading the settings
            // reads the whole EEPROM.
            USB_CMD_START   = USB_CMD_SAMPLER,
            /// <summary>
            /// The alias members share values with the commands above. Enum.ToString on a shared
            /// value returns one of the names, and which one is not specified, so compare values
            /// rather than printed names.
            /// </summary>
            USB_CMD_ACK     = USB_CMD_SAMPLER,
            FC_RESET_AND_RETURN = USB_CMD_SD,
            FC_LOAD_SETTINGS = USB_CMD_EEPROM,
            cfgcmd          = USB_CMD_ANALOG,
            AdvancedModuleCommand = USB_CMD_MODULE,
            // Module sub-commands that write and request a register of a module, after
            // MODULE_CMD_SWITCH_INVERT.
            SetAnalogRegister    = 30,
            /// <summary>
            /// 30 and 31 are module sub-command codes kept in this byte enum. They lie below 0x80,
            /// so they cannot be mistaken for a command byte in a range check against
            /// USB_CMD_SAMPLER.
            /// </summary>
            UpdateAnalogRegister = 31,

            /// <summary>
            /// One past the last command byte, 0x93. A range test such as value &gt;= 0x80
            /// &amp;&amp; value &lt; USB_CMD_END covers exactly the twenty commands.
            /// </summary>
            USB_CMD_END     = 0x94
        };

        /// <summary>
        /// Sampler sub-command that asks the device to send all its settings.
        /// </summary>
        public enum UsbAck : byte
        {
            /// <summary>
            /// Resolves to SAMPLER_CMD_CONNECT, that is 0x08. Changing the sampler connect code
            /// changes this acknowledgement value too.
            /// </summary>
            USB_ACK_READ_SETTINGS = SamplerSubCommand.SAMPLER_CMD_CONNECT
        };

        /// <summary>
        /// Analog sub-command that sets one numbered analog configuration parameter, after
        /// SENSOR_CMD_CLEAN.
        /// </summary>
        public enum typecfgcmd : byte
        {
            /// <summary>
            /// Takes the value 9, which SensorSubCommand leaves unnamed, so it does not collide
            /// with any named sensor sub-command.
            /// </summary>
            cfg_sensor_analog_config = 9
        };

        /// <summary>
        /// SD sub-commands under the names of the storage page.
        /// </summary>
        public enum StateSDCommands : byte
        {
            /// <summary>
            /// Resolves to SD_CMD_DOWNLOAD, value 1.
            /// </summary>
            SD_STATE_FILE_READ    = SdSubCommand.SD_CMD_DOWNLOAD,
            SD_FILE_LOAD          = SdSubCommand.SD_CMD_LOAD,
            SD_STATE_FILE_WRITE   = SdSubCommand.SD_CMD_WRITE,
            /// <summary>
            /// SD_STATE_DONE_ERASE and SD_STATE_CLEAR_LOG both resolve to SD_CMD_DELETE (7), so
            /// code switching on this enum cannot tell them apart by value.
            /// </summary>
            SD_STATE_DONE_ERASE   = SdSubCommand.SD_CMD_DELETE,
            SD_STATE_CLEAR_LOG    = SdSubCommand.SD_CMD_DELETE,
            SD_STATE_FORMAT       = SdSubCommand.SD_CMD_FORMAT,
            // Sent with FC_LOAD_SETTINGS, the EEPROM command.
            SD_READ_SETTINGS_FILE = EepromSubCommand.EEPROM_CMD_READ_ALL
        };

        /// <summary>
        /// SD sub-commands of the SD info and upload buttons: the file list and a file write.
        /// </summary>
        public enum REG_state : byte
        {
            /// <summary>
            /// Resolves to SD_CMD_LIST (6), even though the name refers to cellular.
            /// </summary>
            STATE_CELLULAR   = SdSubCommand.SD_CMD_LIST,
            /// <summary>
            /// Resolves to SD_CMD_WRITE (5), the same value as SD_STATE_FILE_WRITE.
            /// </summary>
            STATE_FILE_WRITE = SdSubCommand.SD_CMD_WRITE
        };

        /// <summary>
        /// The EEPROM addresses of the basic settings, under the names their save buttons use.
        /// </summary>
        public enum QueenAdresses : ushort
        {
            /// <summary>
            /// Each member copies an EEPROM_TABLE address, so moving a slot in EEPROM_TABLE moves
            /// these with it. For example, EEPROM_SETTINGS_WARM_UP resolves to 174.
            /// </summary>
            EEPROM_SETTINGS_SAMPLER_MODE      = EEPROM_TABLE.EEPROM_SAMPLER_MODE,
            EEPROM_SETTINGS_SAMPLE_INTERVALL  = EEPROM_TABLE.EEPROM_SAMPLING_INTERVAL,
            EEPROM_SETTINGS_WARM_UP           = EEPROM_TABLE.EEPROM_WARMUP_TIME,
            EEPROM_SETTINGS_SAVE_INTERVAL     = EEPROM_TABLE.EEPROM_SAVE_INTERVAL,
            /// <summary>
            /// The sensor read interval lives at 146, and the sensor read time just below lives at
            /// 196. These are two separate slots.
            /// </summary>
            EEPROM_READ_INVERTAL              = EEPROM_TABLE.EEPROM_SENSOR_READ_INTERVAL,
            EEPROM_SETTINGS_TIME_FOR_HIGHRES  = EEPROM_TABLE.EEPROM_MAX_FILL_TIME_AM,
            EEPROM_SETTINGS_TIME_FOR_LOWRES   = EEPROM_TABLE.EEPROM_PURGE_TIME_AM,
            EEPROM_TIME_ZONE                  = EEPROM_TABLE.EEPROM_TIME_OFFSET,
            EEPROM_SETTINGS_SENSOR_READ_TIME  = EEPROM_TABLE.EEPROM_SENSOR_READ_TIME,
            EEPROM_SETTINGS_TRIGGER_INITIAL   = EEPROM_TABLE.EEPROM_TRIGGER
        };

        /// <summary>
        /// Sampler sub-commands 0x00–0x15 are contiguous. The five start variants take 0x01 to
        /// 0x05, and UsbAck depends on SAMPLER_CMD_CONNECT keeping 0x08.
        /// </summary>
        public enum SamplerSubCommand : byte
        {
            SAMPLER_CMD_STOP    = 0x00,
            SAMPLER_CMD_START   = 0x01,
            SAMPLER_CMD_START1  = 0x02,
            SAMPLER_CMD_START2  = 0x03,
            SAMPLER_CMD_START3  = 0x04,
            SAMPLER_CMD_START4  = 0x05,
            SAMPLER_CMD_START_UPDATE    = 0x06,
            SAMPLER_CMD_DEBUG   = 0x07,
            SAMPLER_CMD_CONNECT = 0x08,
            SAMPLER_CMD_SERIAL  = 0x09,
            SAMPLER_CMD_FIRMWARE= 0x0A,
            SAMPLER_CMD_INFO    = 0x0B,
            SAMPLER_CMD_CUSTOM  = 0x0C,
            SAMPLER_CMD_ERR_LIC = 0x0D,
            SAMPLER_CMD_MODE    = 0x0E,
            SAMPLER_CMD_STATE   = 0x0F,
            /// <summary>
            /// SAMPLER_CMD_ACK (0x10) and SAMPLER_CMD_NACK (0x11) are sub-command codes.
            /// USB_CMD_ACK names the command byte 0x80 they follow.
            /// </summary>
            SAMPLER_CMD_ACK     = 0x10,
            SAMPLER_CMD_NACK    = 0x11,
            SAMPLER_CMD_FIRMWARE_DATE = 0x12,
            SAMPLER_CMD_PRODUCT_VERSION    = 0x13,
            SAMPLER_CMD_DATE_OF_PRODUTCION = 0x14,
            /// <summary>
            /// The last sampler sub-command, 0x15. A new code added after it would be 0x16.
            /// </summary>
            SAMPLER_CMD_LICENSE = 0x15
        }
    }
}
