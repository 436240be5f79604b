/*
 * Builds the main window's whole visual tree in code from its control fields. BuildLayout fills
 * the index-based option lists, gives the main grid four rows for header, sub-menu, page tabs and
 * footer, and calls one Build step per page. It then docks the serial monitor beside that grid as
 * the window's Content. Each Build step only arranges controls, nesting them in rows, stacks, wrap
 * panels, tables, group boxes and tab items through static helpers that all end in Fill, which
 * chooses by container type whether a child joins a panel's children, an items control's items, a
 * content control's content or a popup's child. Caption works the same way for headers, content
 * and text, and every child that enters a panel passes through Sized for a default size and
 * margin. A WPF element has one parent, so a control may be placed only once across all steps.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using ToggleSwitch;

namespace SmartConfig_WPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        // Layout panels
        /// <summary>
        /// InitializeLayout builds some buttons without a field of their own. It puts each of them
        /// into one of these panels (the help item into miMainMenu), and BuildLayout places the
        /// panels.
        /// </summary>
        internal Menu menuMain = new();
        /// <summary>
        /// Each of these panels keeps StackPanel's default vertical orientation, so several buttons
        /// added to one of them stack top to bottom even where the panel itself sits inside a
        /// horizontal Row. BuildUserDefinedFunction puts this one last in the function helper box,
        /// below the result row.
        /// </summary>
        internal StackPanel spFormulaButtons = new();
        /// <summary>
        /// Sits at the end of the I2C group's row, right of pbSettingsSensorI2C (BuildI2C).
        /// </summary>
        internal StackPanel spSettingsI2CConfig = new();
        internal StackPanel spSensorI2cInitialize = new();
        internal StackPanel spSettingsRS232Config = new();
        internal StackPanel spSettingsRS232Monitor = new();
        internal StackPanel spSettingsSensorAnalogConfig = new();
        internal StackPanel spSensorAnalogLiveView = new();
        internal StackPanel spSettingsPulseCounter = new();
        internal StackPanel spSettingsUart1Config = new();
        internal StackPanel spSettingsUart2Config = new();
        internal StackPanel spSettingsUart3Config = new();
        internal StackPanel spSettingsUartMonitor = new();
        internal StackPanel spSettingsRS485Config = new();
        /// <summary>
        /// spModbusLiveData, spModbusResponse2 and spModbusResponse sit in three groups of the
        /// RS485 page: beside the continuous read switch, under the second response box, and under
        /// the single request response box.
        /// </summary>
        internal StackPanel spModbusLiveData = new();
        internal StackPanel spModbusResponse2 = new();
        internal StackPanel spModbusResponse = new();
        internal StackPanel spModuleAdvanced = new();
        internal StackPanel spModuleAquaMateEnable = new();
        internal StackPanel spModuleAquaMateAmount = new();
        internal StackPanel spModuleAquaMateCommands = new();
        internal StackPanel spModuleRelayEnable = new();
        internal StackPanel spModuleRelayAmount = new();
        /// <summary>
        /// A Grid rather than a panel because its content is addressed by cell: PositionRows fills
        /// columns 0 and 3 of rows 0 to 15 in BuildModules, and Cell creates the columns 1 and 2 in
        /// between as auto-sized, empty columns.
        /// </summary>
        internal Grid gModuleRelayPositions = new();
        internal StackPanel spModuleAutoSamplerEnable = new();
        internal StackPanel spModuleAutoSamplerAmount = new();
        /// <summary>
        /// Two rows of three cells, built with Cell in BuildModules: caption, speed label and speed
        /// input box, for the chamber pump in row 0 and the sample pump in row 1.
        /// </summary>
        internal Grid gTreeFluxPumpSpeed = new();
        internal StackPanel spModuleTreeFluxCalibration = new();
        /// <summary>
        /// Gets thirteen rows from PositionRows, one per caption and bar pair passed in
        /// BuildModules, so row 11 holds the Position 13 caption with pbModuleTreeFluxPos8 and row
        /// 12 the inverted one with pbModuleTreeFluxPos9.
        /// </summary>
        internal Grid gModuleTreeFluxPositions = new();
        internal StackPanel spModuleMultiPlexerEnable = new();
        internal StackPanel spModuleMultiPlexerAmount = new();
        /// <summary>
        /// Ends with six rows and seven columns: PositionRows fills columns 0 and 3, the inverted
        /// bars go to column 6, and Cell creates columns 1, 2, 4 and 5 empty on the way.
        /// </summary>
        internal Grid gModuleMultiPlexerPositions = new();
        internal StackPanel spDeviceInformationUpdate = new();
        internal StackPanel spSettingsAdvancedFile = new();
        /// <summary>
        /// Sits beside the serial tab's auto scroll switch; spModuleMonitorButtons sits beside the
        /// module tab's debug switch (BuildSerialMonitor).
        /// </summary>
        internal StackPanel spSerialMonitorButtons = new();
        internal StackPanel spModuleMonitorButtons = new();

        /// <summary>
        /// Builds the window's content from the control fields. Call it once, after
        /// InitializeLayout: a WPF element has one parent, so a second call would throw when it
        /// adds a control again. Captions come from the control names; where the code changes a
        /// caption itself, the layout starts from the code's own text.
        /// </summary>
        private void BuildLayout()
        {
            // Runs before any page is built; it only adds entries, so the boxes keep their lists
            // wherever they are placed later. Like the placements it must run once: Items.Add
            // would list every baud rate, nibble and file a second time.
            FillListItems();

            // Main grid: menu row, sub-menu row (its height follows eSubMenu), pages, footer
            rdMenuRow.Height = GridLength.Auto;
            // Row 1, which holds the sub-menu, starts at a fixed 50 px, while row 0 sizes to the
            // header.
            rowHeader.Height = new GridLength(50);
            gMainContent.RowDefinitions.Add(rdMenuRow);
            gMainContent.RowDefinitions.Add(rowHeader);
            // Row 2 takes all the height the three other rows leave, so the page tab control fills
            // the window and long pages scroll inside their own Scroll viewers.
            gMainContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            gMainContent.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The four rows exist by now, so Cell adds none; it adds one auto-sized column 0 only
            // if gMainContent has no column yet.
            Cell(gMainContent, BuildHeader(), 0, 0);
            Cell(gMainContent, BuildSubMenu(), 1, 0);
            Cell(gMainContent, tcMain, 2, 0);
            Cell(gMainContent, BuildFooter(), 3, 0);

            // Several steps fill tab items that BuildHomePages, BuildBasicSettings or
            // BuildSensorSettings caption and place, such as tiSettingsBasicUserDef or
            // tiSettingsSensorUart1. Caption sets only the header of a tab item and Fill only its
            // content, so it does not matter which of the two calls reaches a tab item first.
            BuildHomePages();
            BuildBasicSettings();
            BuildUserDefinedFunction();
            BuildSensorSettings();
            BuildI2C();
            BuildRS232();
            BuildSDI12();
            BuildAnalog();
            BuildUart();
            BuildRS485();
            BuildModules();
            BuildOutputs();
            BuildLoggedData();
            BuildTelemetry();
            BuildAdvanced();
            BuildAdmin();
            // The last step; it fills the eSerialMonitor expander that the window's Content then
            // docks on the right of gMainContent.
            BuildSerialMonitor();

            // The serial monitor sits right of the main grid; EnableGUI enables the two separately.
            Content = Docked(Dock.Right, eSerialMonitor, gMainContent);
        }

        #region Header and connection
        /// <summary>
        /// Sets the fixed sizes of the header's images and indicator, builds the menu and the USB
        /// and remote connection tabs, and returns all header parts in one wrap panel that
        /// BuildLayout puts into row 0 of the main grid.
        /// </summary>
        private UIElement BuildHeader()
        {
            imgLogo.Width = 48;
            imgLogo.Height = 48;
            BusyIndicator.Width = 12;
            BusyIndicator.Height = 12;
            BusyIndicator.Fill = Brushes.Gray;
            // The cellular signal replies run from 0 to 31.
            pbHomeCellularSignal.Maximum = 31;

            // menuMain is an items control, so each captioned menu item becomes a top-level entry
            // in this order. Caption gives miTheme its header and Fill then adds Dark and Bright
            // to its items, so they open under Theme rather than sitting in the main menu.
            Fill(menuMain,
                Caption(miMainMenu, "Menu"),
                Caption(miHome, "Home"),
                Caption(miStorage, "Storage"),
                Caption(miDeploy, "Deploy"),
                Caption(miSettings, "Settings"),
                Caption(miUploader, "Uploader"),
                Fill(Caption(miTheme, "Theme"), Caption(miThmeDark, "Dark"), Caption(miThmebright, "Bright")));

            // USB and remote connection; connect and disconnect share a cell and are shown in turn.
            Box(gbMainUSB, "USB",
                Row(cbSubMenuComport,
                    Overlay(Caption(btnsubMenuConnect, "Connect"), Caption(btnsubMenuDisconnect, "Disconnect"))));
            // The remote box gets two rows, connection and device selection, so Fill stacks them
            // in a new StackPanel; the USB box above gets its single row as content directly.
            Box(gbMainRemote, "Remote",
                Row(cbSubMenuRemote,
                    Overlay(Caption(btnsubMenuRemoteConnect, "Connect"), Caption(btnsubMenuRemoteDisconnect, "Disconnect"))),
                Row(Caption(btnSelectDevice, "Select device"), btnSelectorLabel));
            // Box has already put the rows into each group box, so Page only sets the tab's header
            // and makes the group box its content; the two tab items then become the items of a
            // new tab control.
            var connection = Tabs(
                Page(tiUsbConnect, "USB", gbMainUSB),
                Page(tiRemoteConnect, "Remote", gbMainRemote));

            // With a single row, the row itself becomes the box's content and gets no margin from
            // Sized, which only sees children added to panels.
            Box(gbHomeCellular, "Telemetry", Row(lblHomeCellularState, pbHomeCellularSignal));

            // Every header part passes through Sized on entering the wrap panel, so each gets a 2
            // px margin unless it already has one; the command bar is a new instance and no field
            // refers to it.
            return Wrap(
                imgLogo,
                menuMain,
                connection,
                Row(Caption(btnStart, "Start"), Caption(btnStop, "Stop"), BusyIndicator),
                Stack(lblHomeSamplerMode, lblHomeSamplerState),
                gbHomeCellular,
                Stack(lblComputerTime, lblSamplerTime),
                Stack(lblVersion, Caption(btnAdmin, "Admin")),
                // The window is borderless (Window_SizeChanged), so the bar minimises, maximises and
                // closes it.
                new UserControls.CommandBar());
        }

        /// <summary>
        /// Returns eSubMenu holding the sub-menu tab control, one tab per main area; BuildLayout
        /// puts it in row 1.
        /// </summary>
        private UIElement BuildSubMenu()
        {
            Fill(tcSubMenu,
                Page(tiMenuHome, "Home",
                    Row(Caption(btnSubMenuStart, "Start"), Caption(btnSubMenuStop, "Stop"),
                        Caption(btnSubMenuLoggedData, "Logged data"), Caption(btnSubMenuUploader, "Uploader"))),
                Page(tiMenuDeploy, "Deploy", Row(Caption(btnSubMenuDeployment, "Deployment"))),
                Page(tiMenuSettings, "Settings",
                    Row(Caption(btnSubMenuSettings, "Settings"), Caption(btnSubMenuBasicSettings, "Basic"),
                        Caption(btnSubMenuSensorSettings, "Sensors"), Caption(btnSubMenuOutputSettings, "Outputs"),
                        Caption(btnSubMenuModuleSettings, "Modules"), Caption(btnSubMenuTelemtrySettings, "Telemetry"),
                        Caption(btnSubMenuAdvancedSettings, "Advanced"))),
                Page(tiMenuDevice, "Device", Row(lblSubMenuSerialNumber, lblSubMenuFirmware)));
            // When eSubMenu is a headered control, Caption sets its header and Fill its content; a
            // plain content control would show only the tab control, since Fill replaces what
            // Caption set.
            return Fill(Caption(eSubMenu, "Sub menu"), tcSubMenu);
        }
        #endregion

        #region Home, deploy and the settings menu
        /// <summary>
        /// Fills the main tab control with its pages, the Home page's shortcut buttons and the
        /// Settings page's menu of picture buttons.
        /// </summary>
        private void BuildHomePages()
        {
            // tcMain is an items control, so the captioned tab items join its Items in this order
            // and get no Sized margin; their content comes from the later Build steps.
            Fill(tcMain,
                Caption(tiHome, "Home"),
                Caption(tiData, "Logged data"),
                Caption(tiDeploy, "Deploy"),
                Caption(tiSettings, "Settings"),
                Caption(tiSettingsBasics, "Basic settings"),
                Caption(tiSettingsSensor, "Sensors"),
                Caption(tiSettingsOutput, "Outputs"),
                Caption(tiSettingsTelemetry, "Telemetry"),
                Caption(tiSettingsAdvanced, "Advanced"),
                Caption(tiAdminSerial, "Admin"));

            Fill(tiHome, Wrap(Caption(btnDeployment, "Deployment"), Caption(btnSettings, "Settings"), Caption(btnUploader, "Uploader")));

            // Main menu: one button per page, each with its picture.
            Fill(btnBasicSettings, Stack(Picture(imgSettings), Note("Basic settings")));
            // Each menu button's content is a stack of its 32 px picture over a caption, so
            // Caption must not be called on these buttons afterwards: on a content control it
            // would replace the picture stack with plain text.
            Fill(btnSensorSettings, Stack(Picture(imgSensors), Note("Sensors")));
            Fill(btnOutputSettings, Stack(Picture(imgActors), Note("Outputs")));
            Fill(btnTelemtrySettings, Stack(Picture(imgFunk), Note("Telemetry")));
            Fill(btnAdvancedSettings, Stack(Picture(imgSettingsAdv), Note("Advanced")));
            Fill(btnLoggedData, Stack(Picture(imgRecords), Note("Logged data")));
            // Only btnModuleSettings gets plain text, since Caption on a button sets its content;
            // the other six carry the picture stacks built above.
            Fill(tcSettings,
                Page(tiSettingsHome, "Settings",
                    Wrap(btnBasicSettings, btnSensorSettings, btnOutputSettings, Caption(btnModuleSettings, "Modules"),
                        btnTelemtrySettings, btnAdvancedSettings, btnLoggedData)));
            // The settings menu's tab control becomes tiSettings' content, one level below tcMain.
            Fill(tiSettings, tcSettings);
        }
        #endregion

        #region Basic settings
        /// <summary>
        /// Lays out the Basic tab: sampler mode with its flow chart preview, warm-up, the interval
        /// rows, the user parameters, the AquaMate and TreeFlux groups, the triggers and time, with
        /// the user defined function and module tabs captioned beside it.
        /// </summary>
        private void BuildBasicSettings()
        {
            // The preview shows the sampler mode's flow chart; the popup shows it enlarged.
            PreviewImage.Width = 200;
            ZoomImage.Width = 600;
            // The popup opens relative to the preview image, and ZoomImage becomes its only child;
            // Fill uses only the first child given to a popup.
            ZoomPopup.PlacementTarget = PreviewImage;
            Fill(ZoomPopup, ZoomImage);

            // gSensorReadTime receives one save row; it is then the third entry of the Sensor box
            // below, after the two interval rows.
            Fill(gSensorReadTime,
                Setting("Sensor read time", tbSettingsBasicSensorReadTime, pbSettingsBasicSensorReadTime, btnSettingsBasicAveraging));
            Box(gbBasicSettingsSesnor, "Sensor",
                Setting("Read interval", tbBasicReadInterval, pBarBasicReadInterval, btnSettingsBasicReadInterval),
                Setting("Save interval", tbBasicSaveInterval, pBarBasicSaveInterval, btnSettingsBasicSaveInterval),
                gSensorReadTime);

            // Setting gives each parameter row a 180 px caption, so the twelve inputs line up in
            // one column; Fill stacks the rows in parameter order.
            Box(gbSettingsBasicUserDef, "User defined parameters",
                Setting("Parameter 1", tbBasicUserDefParam1, pBarBasicUserDefParam1, btnSettingsBasicUserDefParam1),
                Setting("Parameter 2", tbBasicUserDefParam2, pBarBasicUserDefParam2, btnSettingsBasicUserDefParam2),
                Setting("Parameter 3", tbBasicUserDefParam3, pBarBasicUserDefParam3, btnSettingsBasicUserDefParam3),
                Setting("Parameter 4", tbBasicUserDefParam4, pBarBasicUserDefParam4, btnSettingsBasicUserDefParam4),
                Setting("Parameter 5", tbBasicUserDefParam5, pBarBasicUserDefParam5, btnSettingsBasicUserDefParam5),
                Setting("Parameter 6", tbBasicUserDefParam6, pBarBasicUserDefParam6, btnSettingsBasicUserDefParam6),
                Setting("Parameter 7", tbBasicUserDefParam7, pBarBasicUserDefParam7, btnSettingsBasicUserDefParam7),
                Setting("Parameter 8", tbBasicUserDefParam8, pBarBasicUserDefParam8, btnSettingsBasicUserDefParam8),
                Setting("Parameter 9", tbBasicUserDefParam9, pBarBasicUserDefParam9, btnSettingsBasicUserDefParam9),
                Setting("Parameter 10", tbBasicUserDefParam10, pBarBasicUserDefParam10, btnSettingsBasicUserDefParam10),
                Setting("Parameter 11", tbBasicUserDefParam11, pBarBasicUserDefParam11, btnSettingsBasicUserDefParam11),
                Setting("Parameter 12", tbBasicUserDefParam12, pBarBasicUserDefParam12, btnSettingsBasicUserDefParam12));

            // Of the five basic timing rows only four and five have an AquaMate word: the maximum fill
            // time and the purge time (EEPROM_SETTINGS_TIME_FOR_HIGHRES / _LOWRES).
            Fill(gbSettingsBasicSampleNumber,
                Setting("Sample number", tbSettingsBasicSampleNumber, pbAquaMateSampleNumber, btnSettingsBasicSamplerNumber));
            Fill(gbSettingsBasicSampleNumber1,
                Setting("Sample number 1", tbSettingsBasicSampleNumber1, pbAquaMateSampleNumber1, btnSettingsBasicSamplerNumber1));
            Fill(gbBasicAquaMatePumpDelay,
                Setting("Pump delay", tbBasicAquaMatePumpDelay, pbBasicAquaMatePumpDelay, btnBasicAquaMatePumpDelay));
            // The three wrappers filled above join the AquaMate box after its two timing rows, so
            // the box stacks five entries.
            Box(gbSettingsBasicAquaMate, "AquaMate",
                Setting("Max fill time", tbBasicTimeFour, pBarBasicTimeFour, btnSettingsBasicTimeFour),
                Setting("Purge time", tbSettingsBasicTimeFive, pBarBasicTimeFive, btnSettingsBasicTimeFive),
                gbSettingsBasicSampleNumber,
                gbSettingsBasicSampleNumber1,
                gbBasicAquaMatePumpDelay);

            Box(gbSettingsBasicTreeFlux, "TreeFlux",
                Setting("Sample bags", tbSettingsBasicTreeFluxSampleBags, pBarBasicTreeFluxSampleBags, btnSettingsBasicTreeFluxSampleBags),
                Setting("Flush time", tbSettingsBasicTreeFluxFlushTime, pBarBasicTreeFluxFlushTime, btnSettingsBasicTreeFluxFlushTime),
                Setting("Equilibration time", tbSettingsBasicTreeFluxEquilibrationTime, pBarBasicTreeFluxEquilibrationTime, btnSettingsBasicTreeFluxEquilibrationTime),
                Setting("Flush bag", tbSettingsBasicTreeFluxFlushBag, pBarBasicTreeFluxFlushBag, btnSettingsBasicTreeFluxFlushBag),
                Setting("Purge time", tbSettingsBasicTreeFluxPurgeTime, pBarBasicTreeFluxPurgeTime, btnSettingsBasicTreeFluxPurgeTime),
                Setting("Max release", tbSettingsBasicTreeFluxMaxRelease, pBarBasicTreeFluxMaxRelease, btnSettingsBasicTreeFluxMaxRelease));

            // The Basic tab scrolls as a whole; its Time group pairs the sampler time label and
            // Sync button with a save row for the offset. The other two tab items only get their
            // headers here: BuildUserDefinedFunction and BuildModules set their content.
            Fill(tcSettingsBasic,
                Tab("Basic", Scroll(Stack(
                    Setting("Sampler mode", cbSamplerMode, pBarBasicSamplerMode, btnSettingsBasicSamplerModeSave),
                    Row(PreviewImage, ZoomPopup),
                    Setting("Warm up", tbBasicWarmUp, pBarBasicWarmUp, btnSettingsBasicWarmUpSave),
                    gbBasicSettingsSesnor,
                    gbSettingsBasicUserDef,
                    gbSettingsBasicAquaMate,
                    gbSettingsBasicTreeFlux,
                    BuildTriggers(),
                    Group("Time",
                        Row(Note("Sampler time", 180), lblBasicsSamplerTime, Caption(btnSettingsTimeSync, "Sync time")),
                        Setting("Time offset", tbSettingsTimeOffset, pbSettingsTimeOffset, btnSettingsTimeOffset))))),
                Caption(tiSettingsBasicUserDef, "User defined function"),
                Caption(tiSettingsBasicModule, "Modules"));
            // The Load button sits above the tab control rather than inside a tab, so it stays
            // visible on all three basic tabs.
            Fill(tiSettingsBasics, Stack(Row(Caption(btnSettingsBasicLoad, "Load")), tcSettingsBasic));
        }
        #endregion

        #region Triggers
        /// <summary>
        /// The sensor trigger grids also hold the save buttons that InitializeLayout puts in
        /// column 3 of each row.
        /// </summary>
        private UIElement BuildTriggers()
        {
            // Initial time trigger: date picker, hour and minute boxes separated by a colon, bar
            // and save button in one row, which becomes the first child of gTriggerInitialTime.
            Fill(gTriggerInitialTime,
                Row(Note("Start at", 180), dpTriggerInitialTimeDate, tbTriggerInitialTimeHour, Note(":"), tbTriggerInitialTimeMinute,
                    pbTriggerInitialTime, Caption(btnTriggerInitialTime, "Save")));
            // The sensor condition grid is built cell by cell so captions, inputs and bars form
            // columns: four rows of caption (column 0), input (column 1) and bar (column 2); Cell
            // adds each row and column the first time one is used.
            Cell(gTriggerInitialSensor, Note("Condition", 180), 0, 0);
            Cell(gTriggerInitialSensor, cbTriggerInitialSensorCondition, 0, 1);
            Cell(gTriggerInitialSensor, pbTriggerInitialSensor, 0, 2);
            Cell(gTriggerInitialSensor, Note("Low value", 180), 1, 0);
            Cell(gTriggerInitialSensor, tbTriggerInitialSensorLowValue, 1, 1);
            Cell(gTriggerInitialSensor, pbTriggerInitialSensorLowValue, 1, 2);
            Cell(gTriggerInitialSensor, Note("High value", 180), 2, 0);
            Cell(gTriggerInitialSensor, tbTriggerInitialSensorHighValue, 2, 1);
            Cell(gTriggerInitialSensor, pbTriggerInitialSensorHighValue, 2, 2);
            Cell(gTriggerInitialSensor, Note("Sensor position", 180), 3, 0);
            Cell(gTriggerInitialSensor, tbTriggerInitialSensorValue, 3, 1);
            Cell(gTriggerInitialSensor, pbTriggerInitialSensorValue, 3, 2);

            Fill(gTriggerRepeatingTime,
                Row(Note("Interval (h, min)", 180), tbSettingsBasicHour, tbSettingsBasicMinute,
                    pBarBasicSampleInterval, Caption(btnSettingsBasicSampleIntervalSave, "Save")));
            // Same four-row layout as the initial sensor grid, for the repeating trigger.
            Cell(gTriggerRepeatingSensor, Note("Condition", 180), 0, 0);
            Cell(gTriggerRepeatingSensor, cbTriggerRepeatingSensorCondition, 0, 1);
            Cell(gTriggerRepeatingSensor, pbTriggerRepeatingSensor, 0, 2);
            Cell(gTriggerRepeatingSensor, Note("Low value", 180), 1, 0);
            Cell(gTriggerRepeatingSensor, tbTriggerRepeatingSensorLowValue, 1, 1);
            Cell(gTriggerRepeatingSensor, pbTriggerRepeatingSensorLowValue, 1, 2);
            Cell(gTriggerRepeatingSensor, Note("High value", 180), 2, 0);
            Cell(gTriggerRepeatingSensor, tbTriggerRepeatingSensorHighValue, 2, 1);
            Cell(gTriggerRepeatingSensor, pbTriggerRepeatingSensorHighValue, 2, 2);
            Cell(gTriggerRepeatingSensor, Note("Sensor position", 180), 3, 0);
            Cell(gTriggerRepeatingSensor, tbTriggerRepeatingSensorValue, 3, 1);
            Cell(gTriggerRepeatingSensor, pbTriggerRepeatingSensorValue, 3, 2);

            // Each trigger's selector row is followed by its time grid and then its sensor grid;
            // the group stacks all six in that order.
            return Group("Triggers",
                Setting("Initial trigger", cbTriggerInitial, pbTriggerInitial, btnTriggerInitial),
                gTriggerInitialTime,
                gTriggerInitialSensor,
                Setting("Repeating trigger", cbTriggerRepeating, pbTriggerRepeating, btnTriggerRepeating),
                gTriggerRepeatingTime,
                gTriggerRepeatingSensor);
        }
        #endregion

        #region User defined function
        /// <summary>
        /// Builds the user defined function page: the three side-by-side editor columns, the
        /// function box and the formula helper.
        /// </summary>
        private void BuildUserDefinedFunction()
        {
            // Line numbers, code and comments scroll together (svUserDefCode_ScrollChanged).
            tbUserDefCode.AcceptsReturn = true;
            // Each box enters its scroll viewer through Fill's content branch, so Sized gives it
            // neither a minimum width nor a margin; the widths are set on the viewers instead.
            Fill(svUserDefLine, tbUserDefLine);
            Fill(svUserDefCode, tbUserDefCode);
            Fill(svUserDefComment, tbUserDefComment);
            // The chained assignment gives all three viewers the same 300 px height, which keeps
            // their lines level when they scroll together.
            svUserDefLine.Height = svUserDefCode.Height = svUserDefComment.Height = 300;
            svUserDefCode.MinWidth = 300;
            svUserDefComment.MinWidth = 200;

            // tbUserDefTime, tbUserDefOutput and tbUserDefTrigger are the _T, _O and _P boxes.
            Box(gbUserDefFuntion, "Function",
                cbUserDefFunction,
                Row(lblUserDefTime, tbUserDef_T),
                Row(Caption(lblUserDefState, "State"), cbUserDefState),
                Row(Caption(lblUserDefOutput, "Output"), tbUserDef_O),
                Row(Caption(lblUserDefTrigger, "Trigger"), tbUserDef_P),
                Row(Caption(lblUserDefPolarity, "Polarity"), cbUserDefPolarity),
                Caption(btnUserDefAdd, "Add"));

            // The four parameter boxes A to D share one row, each after its one-letter caption.
            Box(gbFunctionHelper, "Function helper",
                Caption(tbCheatSheetFunction, "Function cheat sheet"),
                tbPlaceHolderCustom,
                Row(Note("Formula", 120), tbBasicFormula),
                Row(Note("A"), tbBasicFormulaParameterA, Note("B"), tbBasicFormulaParameterB,
                    Note("C"), tbBasicFormulaParameterC, Note("D"), tbBasicFormulaParameterD),
                Row(Note("Sensor string", 120), tbFormulaSensorString),
                Row(Note("Result", 120), tbFormulaResult),
                spFormulaButtons);

            // Load, Save, bar and visual programmer button on top, then the editor columns, then
            // the function and helper boxes side by side, all in one vertical scroll viewer.
            Fill(tiSettingsBasicUserDef, Scroll(Stack(
                Row(Caption(btnUserDefLoad, "Load"), Caption(btnUserDefSave, "Save"), pbUserDef,
                    Caption(btnOpenVisualProgrammer, "Visual programmer")),
                Row(svUserDefLine, svUserDefCode, svUserDefComment),
                Row(gbUserDefFuntion, gbFunctionHelper))));
        }
        #endregion

        #region Sensor settings
        /// <summary>
        /// Builds the Sensors page: a group of interface switches with load and save buttons, above
        /// a tab control with one tab per interface whose content the following Build steps set.
        /// </summary>
        private void BuildSensorSettings()
        {
            // The UART tab holds its own tab control, so the three UART pages sit one level deeper
            // than the other interface tabs.
            Fill(tiSettingsSensorUart, Tabs(
                Caption(tiSettingsSensorUart1, "UART 1"),
                Caption(tiSettingsSensorUart2, "UART 2"),
                Caption(tiSettingsSensorUart3, "UART 3")));

            Fill(tiSettingsSensor, Stack(
                Group("Interfaces",
                    Wrap(Switch("I2C", tsSensorI2C), Switch("RS232", tsSensorRS232), Switch("SDI-12", tsSensorSDI12),
                        Switch("Analog / UART", tsSensorAnalogUart), Switch("RS485", tsSensorRS485), Switch("Module", tsSensorModule),
                        Switch("Analog 1", tsSensorAnalog1), Switch("Analog 2", tsSensorAnalog2)),
                    Row(pbarSettingsSensorConfig, Caption(btnSettingsSensorConfigLoad, "Load"), Caption(btnSettingsSensorConfigSave, "Save"),
                        Caption(btnSettingsSensorLoadSensor, "Load sensor"))),
                Tabs(
                    Caption(tiSettingsSensorI2C, "I2C"),
                    Caption(tiSettingsSensorRS232, "RS232"),
                    Caption(tiSettingsSensorSDI12, "SDI-12"),
                    Caption(tiSettingsSensorAnalog, "Analog and pulse"),
                    Caption(tiSettingsSensorUart, "UART"),
                    Caption(tiSettingsSensorRS485, "RS485 / Modbus"),
                    Caption(tiSettingsSensorModule, "Module"))));
        }
        #endregion

        #region I2C
        private void BuildI2C()
        {
            // Each live reading grid holds its variable name and its value.
            Fill(gSensorI2cLiveReading0, Row(lblSensorI2cLiveReadingVar0, lblSensorI2cLiveReadingVal0));
            // Seven reading grids, 0 to 6, each holding one name and value row; they are stacked
            // under the live data selector in index order.
            Fill(gSensorI2cLiveReading1, Row(lblSensorI2cLiveReadingVar1, lblSensorI2cLiveReadingVal1));
            Fill(gSensorI2cLiveReading2, Row(lblSensorI2cLiveReadingVar2, lblSensorI2cLiveReadingVal2));
            Fill(gSensorI2cLiveReading3, Row(lblSensorI2cLiveReadingVar3, lblSensorI2cLiveReadingVal3));
            Fill(gSensorI2cLiveReading4, Row(lblSensorI2cLiveReadingVar4, lblSensorI2cLiveReadingVal4));
            Fill(gSensorI2cLiveReading5, Row(lblSensorI2cLiveReadingVar5, lblSensorI2cLiveReadingVal5));
            Fill(gSensorI2cLiveReading6, Row(lblSensorI2cLiveReadingVar6, lblSensorI2cLiveReadingVal6));

            // Each group is a separate entry of one stack inside one scroll viewer, so the page
            // scrolls as a whole.
            Fill(tiSettingsSensorI2C, Scroll(Stack(
                Group("I2C",
                    Wrap(Switch("I2C", tsSettingsSensorI2C), Switch("Pulse 7", tsSettingsSensorPulse7), Switch("Pulse 8", tsSettingsSensorPulse8),
                        Switch("Pulse 9", tsSettingsSensorPulse9), Switch("Pulse 10", tsSettingsSensorPulse10)),
                    Row(pbSettingsSensorI2C, spSettingsI2CConfig)),
                Group("Sensors",
                    Row(Caption(cbSensorI2cSelection0, "Sensor 0"), Caption(cbSensorI2cSelection1, "Sensor 1"),
                        pbSensorI2cSelection, Caption(btnSensorI2cSelection, "Save"), spSensorI2cInitialize)),
                Group("Live data",
                    Row(cbSensorI2cLiveDataSelection, Switch("Live data", tsSensorI2cLiveDataSelection)),
                    gSensorI2cLiveReading0, gSensorI2cLiveReading1, gSensorI2cLiveReading2, gSensorI2cLiveReading3,
                    gSensorI2cLiveReading4, gSensorI2cLiveReading5, gSensorI2cLiveReading6))));
        }
        #endregion

        #region RS232
        private void BuildRS232()
        {
            // The variable table has three columns per variable, name label, value label and text
            // box, so its 48 cells form 16 rows; cell 47, tbSettingsSensorRS232Variable_16, is row
            // 15, column 2.
            Fill(tiSettingsSensorRS232, Scroll(Stack(
                Group("Port",
                    Row(Note("Baud rate", 120), cbSettingsRS232BaudRate, pbSettingsRS232BaudRate,
                        Caption(btnSettingsRS232BaudRateLoad, "Load"), Caption(btnSettingsRS232BaudRateSave, "Save")),
                    Row(Note("Configuration", 120), cbSettingsRS232Config, Note("Terminator"), cbSettingsRS232Terminator,
                        pbSettingsRS232Config, spSettingsRS232Config)),
                Group("String",
                    StringConfigRow(cbSettingsSensorRS232_0, cbSettingsSensorRS232_1, cbSettingsSensorRS232_2, cbSettingsSensorRS232_3,
                        pbSettingsR232StringConfig, Caption(btnSettingsSensorRS232DelimiterSave, "Save"),
                        Caption(btnSettingsSensorRS232DelimiterLoad, "Load"))),
                Group("Variables",
                    Row(Note("Header", 120), tbRS232VariableHeader),
                    Row(Note("Data", 120), tbRS232Data),
                    Row(Note("Wipe", 120), tbRS232Wipe),
                    Row(Note("Exclude", 120), tbRS232Exclude),
                    Row(pbSettingsRS232Variables, Caption(btnSettingsRS232VariablesLoad, "Load"), Caption(btnSettingsRS232VariablesSave, "Save")),
                    Table(3,
                        lblSettingsSensorRS232Variable_1, lblSettingsSensorRS232Value_1, tbSettingsSensorRS232Variable_1,
                        lblSettingsSensorRS232Variable_2, lblSettingsSensorRS232Value_2, tbSettingsSensorRS232Variable_2,
                        lblSettingsSensorRS232Variable_3, lblSettingsSensorRS232Value_3, tbSettingsSensorRS232Variable_3,
                        lblSettingsSensorRS232Variable_4, lblSettingsSensorRS232Value_4, tbSettingsSensorRS232Variable_4,
                        lblSettingsSensorRS232Variable_5, lblSettingsSensorRS232Value_5, tbSettingsSensorRS232Variable_5,
                        lblSettingsSensorRS232Variable_6, lblSettingsSensorRS232Value_6, tbSettingsSensorRS232Variable_6,
                        lblSettingsSensorRS232Variable_7, lblSettingsSensorRS232Value_7, tbSettingsSensorRS232Variable_7,
                        lblSettingsSensorRS232Variable_8, lblSettingsSensorRS232Value_8, tbSettingsSensorRS232Variable_8,
                        lblSettingsSensorRS232Variable_9, lblSettingsSensorRS232Value_9, tbSettingsSensorRS232Variable_9,
                        lblSettingsSensorRS232Variable_10, lblSettingsSensorRS232Value_10, tbSettingsSensorRS232Variable_10,
                        lblSettingsSensorRS232Variable_11, lblSettingsSensorRS232Value_11, tbSettingsSensorRS232Variable_11,
                        lblSettingsSensorRS232Variable_12, lblSettingsSensorRS232Value_12, tbSettingsSensorRS232Variable_12,
                        lblSettingsSensorRS232Variable_13, lblSettingsSensorRS232Value_13, tbSettingsSensorRS232Variable_13,
                        lblSettingsSensorRS232Variable_14, lblSettingsSensorRS232Value_14, tbSettingsSensorRS232Variable_14,
                        lblSettingsSensorRS232Variable_15, lblSettingsSensorRS232Value_15, tbSettingsSensorRS232Variable_15,
                        lblSettingsSensorRS232Variable_16, lblSettingsSensorRS232Value_16, tbSettingsSensorRS232Variable_16),
                    Row(Note("EXO"), pbSettingsRS232ExoVariables, Caption(btnSettingsRS232ExoVariablesLoad, "Load"),
                        Caption(btnSettingsRS232ExoVariablesSave, "Save"), Caption(btnSettingsSensorRS232ExoRequestData, "Request data"),
                        Caption(btnSettingsSensorRS232ExoWipe, "Wipe"))),
                Group("Monitor",
                    Row(Switch("Continuous read", tsSettingsSensorRS232ContRead), Switch("Test", tsSettingsSensorRS232Test)),
                    Row(tbSendManualCommandRS232, Caption(btnSendManualCommandRS232, "Send"), spSettingsRS232Monitor),
                    Monitor(tbSettingsSensorRS232Monitor, 200)))));
        }
        #endregion

        #region SDI-12
        private void BuildSDI12()
        {
            // AcceptsReturn lets Enter start a new line in the command box, which Monitor then
            // gives a 120 px height with wrapping.
            tbSettingsSDI12Commands.AcceptsReturn = true;
            Fill(tiSettingsSensorSDI12, Scroll(Stack(
                Group("Commands",
                    Monitor(tbSettingsSDI12Commands, 120),
                    Row(pbSettingsSensorSDI12Commands, Caption(btnSettingsSensorSDI12CommandsLoad, "Load"),
                        Caption(btnSettingsSensorSDI12CommandsSave, "Save"))),
                Group("Sensor",
                    Row(Note("Request", 120), tbSettingsSensorSDI12SendRequest, Caption(btnSettingsSensorSDI12SendRequest, "Send request")),
                    Row(Note("Old address", 120), tbSettingsSensorSDI12OldAddress, Note("New address"), tbSettingsSensorSDI12NewAddress,
                        Caption(btnSettingsSensorSDI12ChangeAddress, "Change address")),
                    Row(Caption(btnSettingsSensorSDI12CheckConnected, "Check connected"), Switch("Continuous read", tsSettingsSensorSDI12ContRead))),
                Group("Response",
                    Monitor(tbSettingsSensorSDI12Response, 200),
                    Caption(btnSettingsSensorSDI12ClearFeedback, "Clear feedback")))));
        }
        #endregion

        #region Analog and pulse
        /// <summary>
        /// Builds the analog and pulse page: the channel switch table, a tab control with
        /// calibration and admin multipliers, and the pulse group. In the channel table, cell 18
        /// lands at row 4, column 2 (18 / 4 and 18 % 4), the UART column of channel 4, which stays
        /// empty because that cell is null.
        /// </summary>
        private void BuildAnalog()
        {
            // Channels 1 to 6 each take one sensor type; only channels 1 to 3 have a UART.
            var channels = Table(4,
                Note("Channel"), Note("Analog"), Note("UART"), Note("Pulse"),
                Note("1"), tsSettingsSensorAnalog1, tsSensorUART1, tsSettingsSensorPulse1,
                Note("2"), tsSettingsSensorAnalog2, tsSensorUART2, tsSettingsSensorPulse2,
                Note("3"), tsSettingsSensorAnalog3, tsSensorUART3, tsSettingsSensorPulse3,
                Note("4"), tsSettingsSensorAnalog4, null, tsSettingsSensorPulse4,
                Note("5"), tsSettingsSensorAnalog5, null, tsSettingsSensorPulse5,
                Note("6"), tsSettingsSensorAnalog6, null, tsSettingsSensorPulse6);

            // Only the calibration panel and live view switch of the selected entry are visible,
            // so each set shares one cell.
            CalibrationGroup(gbSettingsAnalogCalibration1_1, "Analog 1-1",
                tbSettingsAnalogCalLowVol1_1, pbSettingsAnalogCalLowVol1_1, tbSettingsAnalogCalLowVal1_1, pbSettingsAnalogCalLowVal1_1,
                tbSettingsAnalogCalMidVol1_1, pbSettingsAnalogCalMidVol1_1, tbSettingsAnalogCalMidVal1_1, pbSettingsAnalogCalMidVal1_1,
                tbSettingsAnalogCalHighVol1_1, pbSettingsAnalogCalHighVol1_1, tbSettingsAnalogCalHighVal1_1, pbSettingsAnalogCalHighVal1_1);
            // Nine calibration panels of the same shape; only the group box, its header and its
            // six boxes and six bars differ.
            CalibrationGroup(gbSettingsAnalogCalibration1_2, "Analog 1-2",
                tbSettingsAnalogCalLowVol1_2, pbSettingsAnalogCalLowVol1_2, tbSettingsAnalogCalLowVal1_2, pbSettingsAnalogCalLowVal1_2,
                tbSettingsAnalogCalMidVol1_2, pbSettingsAnalogCalMidVol1_2, tbSettingsAnalogCalMidVal1_2, pbSettingsAnalogCalMidVal1_2,
                tbSettingsAnalogCalHighVol1_2, pbSettingsAnalogCalHighVol1_2, tbSettingsAnalogCalHighVal1_2, pbSettingsAnalogCalHighVal1_2);
            CalibrationGroup(gbSettingsAnalogCalibration1_3, "Analog 1-3",
                tbSettingsAnalogCalLowVol1_3, pbSettingsAnalogCalLowVol1_3, tbSettingsAnalogCalLowVal1_3, pbSettingsAnalogCalLowVal1_3,
                tbSettingsAnalogCalMidVol1_3, pbSettingsAnalogCalMidVol1_3, tbSettingsAnalogCalMidVal1_3, pbSettingsAnalogCalMidVal1_3,
                tbSettingsAnalogCalHighVol1_3, pbSettingsAnalogCalHighVol1_3, tbSettingsAnalogCalHighVal1_3, pbSettingsAnalogCalHighVal1_3);
            CalibrationGroup(gbSettingsAnalogCalibration2_1, "Analog 2-1",
                tbSettingsAnalogCalLowVol2_1, pbSettingsAnalogCalLowVol2_1, tbSettingsAnalogCalLowVal2_1, pbSettingsAnalogCalLowVal2_1,
                tbSettingsAnalogCalMidVol2_1, pbSettingsAnalogCalMidVol2_1, tbSettingsAnalogCalMidVal2_1, pbSettingsAnalogCalMidVal2_1,
                tbSettingsAnalogCalHighVol2_1, pbSettingsAnalogCalHighVol2_1, tbSettingsAnalogCalHighVal2_1, pbSettingsAnalogCalHighVal2_1);
            CalibrationGroup(gbSettingsAnalogCalibration2_2, "Analog 2-2",
                tbSettingsAnalogCalLowVol2_2, pbSettingsAnalogCalLowVol2_2, tbSettingsAnalogCalLowVal2_2, pbSettingsAnalogCalLowVal2_2,
                tbSettingsAnalogCalMidVol2_2, pbSettingsAnalogCalMidVol2_2, tbSettingsAnalogCalMidVal2_2, pbSettingsAnalogCalMidVal2_2,
                tbSettingsAnalogCalHighVol2_2, pbSettingsAnalogCalHighVol2_2, tbSettingsAnalogCalHighVal2_2, pbSettingsAnalogCalHighVal2_2);
            CalibrationGroup(gbSettingsAnalogCalibration2_3, "Analog 2-3",
                tbSettingsAnalogCalLowVol2_3, pbSettingsAnalogCalLowVol2_3, tbSettingsAnalogCalLowVal2_3, pbSettingsAnalogCalLowVal2_3,
                tbSettingsAnalogCalMidVol2_3, pbSettingsAnalogCalMidVol2_3, tbSettingsAnalogCalMidVal2_3, pbSettingsAnalogCalMidVal2_3,
                tbSettingsAnalogCalHighVol2_3, pbSettingsAnalogCalHighVol2_3, tbSettingsAnalogCalHighVal2_3, pbSettingsAnalogCalHighVal2_3);
            CalibrationGroup(gbSettingsAnalogCalibration3_1, "Out 4-1",
                tbSettingsAnalogCalLowVol3_1, pbSettingsAnalogCalLowVol3_1, tbSettingsAnalogCalLowVal3_1, pbSettingsAnalogCalLowVal3_1,
                tbSettingsAnalogCalMidVol3_1, pbSettingsAnalogCalMidVol3_1, tbSettingsAnalogCalMidVal3_1, pbSettingsAnalogCalMidVal3_1,
                tbSettingsAnalogCalHighVol3_1, pbSettingsAnalogCalHighVol3_1, tbSettingsAnalogCalHighVal3_1, pbSettingsAnalogCalHighVal3_1);
            CalibrationGroup(gbSettingsAnalogCalibration3_2, "Out 4-2",
                tbSettingsAnalogCalLowVol3_2, pbSettingsAnalogCalLowVol3_2, tbSettingsAnalogCalLowVal3_2, pbSettingsAnalogCalLowVal3_2,
                tbSettingsAnalogCalMidVol3_2, pbSettingsAnalogCalMidVol3_2, tbSettingsAnalogCalMidVal3_2, pbSettingsAnalogCalMidVal3_2,
                tbSettingsAnalogCalHighVol3_2, pbSettingsAnalogCalHighVol3_2, tbSettingsAnalogCalHighVal3_2, pbSettingsAnalogCalHighVal3_2);
            CalibrationGroup(gbSettingsAnalogCalibration3_3, "Out 4-3",
                tbSettingsAnalogCalLowVol3_3, pbSettingsAnalogCalLowVol3_3, tbSettingsAnalogCalLowVal3_3, pbSettingsAnalogCalLowVal3_3,
                tbSettingsAnalogCalMidVol3_3, pbSettingsAnalogCalMidVol3_3, tbSettingsAnalogCalMidVal3_3, pbSettingsAnalogCalMidVal3_3,
                tbSettingsAnalogCalHighVol3_3, pbSettingsAnalogCalHighVol3_3, tbSettingsAnalogCalHighVal3_3, pbSettingsAnalogCalHighVal3_3);

            spAnalogLiveView.Height = 250;
            // In the live view table, series 3 and 4 get only their switch in column 0, and the
            // other cells of those rows stay empty; the null at index 9, for example, falls at row
            // 2, column 1.
            var calibration = Stack(
                Row(cbSettingsAnalogCalibrationSelection, Caption(btnSettingsAnalogCalibrationLoad, "Load")),
                Overlay(gbSettingsAnalogCalibration1_1, gbSettingsAnalogCalibration1_2, gbSettingsAnalogCalibration1_3,
                    gbSettingsAnalogCalibration2_1, gbSettingsAnalogCalibration2_2, gbSettingsAnalogCalibration2_3,
                    gbSettingsAnalogCalibration3_1, gbSettingsAnalogCalibration3_2, gbSettingsAnalogCalibration3_3),
                Row(Switch("Live view", tsSettingsSensorsLiveViewAnalog),
                    Overlay(tsSettingsSensorsLiveViewAnalog1_1, tsSettingsSensorsLiveViewAnalog1_2, tsSettingsSensorsLiveViewAnalog1_3,
                        tsSettingsSensorsLiveViewAnalog2_1, tsSettingsSensorsLiveViewAnalog2_2, tsSettingsSensorsLiveViewAnalog2_3,
                        tsSettingsSensorsLiveViewAnalog3_1, tsSettingsSensorsLiveViewAnalog3_2, tsSettingsSensorsLiveViewAnalog3_3),
                    lblSettingsAnalogCalibrationReadingPort),
                // A live data line holds a mV and a unit value for series 1 and 2
                // (HandleLiveViewData); no reply holds the averages or series 3 and 4.
                Table(4,
                    Switch("Series 1", tsSettingsSensorsLiveViewSerie1), lblSettingsAnalogCalibrationSeries1, lblSensorAnalogLiveView1, lblSensorAnalogLiveViewMv,
                    Switch("Series 2", tsSettingsSensorsLiveViewSerie2), lblSettingsAnalogCalibrationSeries2, lblSensorAnalogLiveView2, lblSensorAnalogLiveViewUnit,
                    Switch("Series 3", tsSettingsSensorsLiveViewSerie3), null, null, null,
                    Switch("Series 4", tsSettingsSensorsLiveViewSerie4), null, null, null),
                spAnalogLiveView,
                Row(Caption(btnSettingsAnalogCalibrationClear, "Clear"), spSensorAnalogLiveView));

            // Admin: the multiplier of each channel; Analytics 1 to 5 are the main supply, main
            // fuse, 5V, 3V3 and USB.
            var multipliers = Table(4,
                Note("Analog 1-1"), tbSettingsAnalogVoltage1_1, lblSettingsAnalogMultiplier1_1, pbSettingsAnalogVoltage1_1,
                Note("Analog 1-2"), tbSettingsAnalogVoltage1_2, lblSettingsAnalogMultiplier1_2, pbSettingsAnalogVoltage1_2,
                Note("Analog 1-3"), tbSettingsAnalogVoltage1_3, lblSettingsAnalogMultiplier1_3, pbSettingsAnalogVoltage1_3,
                Note("Analog 2-1"), tbSettingsAnalogVoltage2_1, lblSettingsAnalogMultiplier2_1, pbSettingsAnalogVoltage2_1,
                Note("Analog 2-2"), tbSettingsAnalogVoltage2_2, lblSettingsAnalogMultiplier2_2, pbSettingsAnalogVoltage2_2,
                Note("Analog 2-3"), tbSettingsAnalogVoltage2_3, lblSettingsAnalogMultiplier2_3, pbSettingsAnalogVoltage2_3,
                Note("Out 4-1"), tbSettingsAnalogVoltage3_1, null, pbSettingsAnalogVoltage3_1,
                Note("Out 4-2"), tbSettingsAnalogVoltage3_2, null, pbSettingsAnalogVoltage3_2,
                Note("Out 4-3"), tbSettingsAnalogVoltage3_3, null, pbSettingsAnalogVoltage3_3,
                Note("Main supply"), tbSettingsAnalogVoltageAnalytics1, lblSettingsAnalogMultiplierAnalytics1, pbSettingsAnalogVoltageAnalytics1,
                Note("Main fuse"), tbSettingsAnalogVoltageAnalytics2, lblSettingsAnalogMultiplierAnalytics2, pbSettingsAnalogVoltageAnalytics2,
                Note("5V"), tbSettingsAnalogVoltageAnalytics3, lblSettingsAnalogMultiplierAnalytics3, pbSettingsAnalogVoltageAnalytics3,
                Note("3V3"), tbSettingsAnalogVoltageAnalytics4, lblSettingsAnalogMultiplierAnalytics4, pbSettingsAnalogVoltageAnalytics4,
                Note("USB"), tbSettingsAnalogVoltageAnalytics5, lblSettingsAnalogMultiplierAnalytics5, pbSettingsAnalogVoltageAnalytics5);
            // The calibration tab item is created here, while the admin tab reuses the
            // tiSettingsAnalogAdmin field.
            Fill(tcAnalogCalibration,
                Tab("Calibration", calibration),
                // A TabItem's content is not its visual child, so the group (which holds no button)
                // is where Enter's button search stops and the boxes' own KeyDown saves.
                Page(tiSettingsAnalogAdmin, "Admin", Group("Multipliers", multipliers)));

            // Pulse group: channel selection with its live view switch and count label, six analog
            // switches in a wrap panel, then the bar and save button.
            var pulse = Stack(
                Row(cbSettingsPulseChannelSelection, Switch("Live view", tsSettingsSensorsLiveViewPulse), lblCounts, spSettingsPulseCounter),
                Wrap(Switch("Analog 1", tsPulseConfigAnalog1), Switch("Analog 2", tsPulseConfigAnalog2), Switch("Analog 3", tsPulseConfigAnalog3),
                    Switch("Analog 4", tsPulseConfigAnalog4), Switch("Analog 5", tsPulseConfigAnalog5), Switch("Analog 6", tsPulseConfigAnalog6)),
                Row(pbPulseConfigAnalog, Caption(btnSavePulseConfig, "Save")));

            Fill(tiSettingsSensorAnalog, Scroll(Stack(
                Group("Channels", channels, Row(pbSettingsSensorAnalog1, spSettingsSensorAnalogConfig)),
                tcAnalogCalibration,
                Group("Pulse", pulse))));
        }
        #endregion

        #region UART 1 to 3
        /// <summary>
        /// Builds the three UART tabs. UART 1 has the full layout with a 16-row variable table and
        /// a monitor; UART 2 and 3 end after the variable rows, and UART 3 puts baud rate,
        /// configuration and terminator in a single row.
        /// </summary>
        private void BuildUart()
        {
            Fill(tiSettingsSensorUart1, Scroll(Stack(
                Group("Port",
                    Row(Note("Baud rate", 120), cbSettingsUart1BaudRate, pbSettingsUart1BaudRate,
                        Caption(btnSettingsUart1BaudRateLoad, "Load"), Caption(btnSettingsUart1BaudRateSave, "Save")),
                    Row(Note("Configuration", 120), cbSettingsUart1Config, Note("Terminator"), cbSettingsUART1Terminator,
                        pbSettingsUart1Config, spSettingsUart1Config)),
                Group("String",
                    StringConfigRow(cbSettingsSensorUart1_0, cbSettingsSensorUart1_1, cbSettingsSensorUart1_2, cbSettingsSensorUart1_3,
                        pbSettingsSensorUart1StringConfig, Caption(btnSettingsSensorUart1StringConfigSave, "Save"),
                        Caption(btnSettingsSensorUart1StringConfigLoad, "Load"))),
                Group("Variables",
                    Row(Note("Header", 120), tbUart1VariableHeader),
                    Row(Note("Data", 120), tbUart1Data),
                    Row(Note("Wipe", 120), tbUart1Wipe),
                    Row(Note("Exclude", 120), tbUart1Exclude),
                    Row(pbSettingsUart1Variables, Caption(btnSettingsUart1VariablesLoad, "Load"), Caption(btnSettingsUart1VariablesSave, "Save")),
                    Table(2,
                        lblSettingsSensorUART1Variable_1, lblSettingsSensorUART1Value_1,
                        lblSettingsSensorUART1Variable_2, lblSettingsSensorUART1Value_2,
                        lblSettingsSensorUART1Variable_3, lblSettingsSensorUART1Value_3,
                        lblSettingsSensorUART1Variable_4, lblSettingsSensorUART1Value_4,
                        lblSettingsSensorUART1Variable_5, lblSettingsSensorUART1Value_5,
                        lblSettingsSensorUART1Variable_6, lblSettingsSensorUART1Value_6,
                        lblSettingsSensorUART1Variable_7, lblSettingsSensorUART1Value_7,
                        lblSettingsSensorUART1Variable_8, lblSettingsSensorUART1Value_8,
                        lblSettingsSensorUART1Variable_9, lblSettingsSensorUART1Value_9,
                        lblSettingsSensorUART1Variable_10, lblSettingsSensorUART1Value_10,
                        lblSettingsSensorUART1Variable_11, lblSettingsSensorUART1Value_11,
                        lblSettingsSensorUART1Variable_12, lblSettingsSensorUART1Value_12,
                        lblSettingsSensorUART1Variable_13, lblSettingsSensorUART1Value_13,
                        lblSettingsSensorUART1Variable_14, lblSettingsSensorUART1Value_14,
                        lblSettingsSensorUART1Variable_15, lblSettingsSensorUART1Value_15,
                        lblSettingsSensorUART1Variable_16, lblSettingsSensorUART1Value_16)),
                Group("Monitor",
                    Row(Switch("Continuous read", tsSettingsSensorUART1ContRead), cbSelectionTestUart),
                    Row(tbSendManualCommandUART, spSettingsUartMonitor),
                    Monitor(tbSettingsSensorUARTMonitor, 200)))));

            Fill(tiSettingsSensorUart2, Scroll(Stack(
                Group("Port",
                    Row(Note("Baud rate", 120), cbSettingsUart2BaudRate, pbSettingsUart2BaudRate,
                        Caption(btnSettingsUart2BaudRateLoad, "Load"), Caption(btnSettingsUart2BaudRateSave, "Save")),
                    Row(Note("Configuration", 120), cbSettingsUart2Config, Note("Terminator"), cbSettingsUART2Terminator,
                        pbSettingsUart2Config, spSettingsUart2Config)),
                Group("String",
                    StringConfigRow(cbSettingsSensorUart2_0, cbSettingsSensorUart2_1, cbSettingsSensorUart2_2, cbSettingsSensorUart2_3,
                        pbSettingsSensorUart2StringConfig, Caption(btnSettingsSensorUart2StringConfigSave, "Save"),
                        Caption(btnSettingsSensorUart2StringConfigLoad, "Load"))),
                Group("Variables",
                    Row(Note("Header", 120), tbUart2VariableHeader),
                    Row(Note("Data", 120), tbUart2Data),
                    Row(Note("Wipe", 120), tbUart2Wipe),
                    Row(Note("Exclude", 120), tbUart2Exclude),
                    Row(pbSettingsUart2Variables, Caption(btnSettingsUart2VariablesLoad, "Load"), Caption(btnSettingsUart2VariablesSave, "Save"))))));

            // StringConfigRow receives only the bar and save button for UART 3, so its row ends
            // after Save.
            Fill(tiSettingsSensorUart3, Scroll(Stack(
                Group("Port",
                    Row(Note("Baud rate", 120), cbSettingsUart3BaudRate, Note("Configuration"), cbSettingsUart3Config,
                        Note("Terminator"), cbSettingsUART3Terminator, pbSettingsUart3Config, spSettingsUart3Config)),
                Group("String",
                    StringConfigRow(cbSettingsSensorUart3_0, cbSettingsSensorUart3_1, cbSettingsSensorUart3_2, cbSettingsSensorUart3_3,
                        pbSettingsSensorUart3StringConfig, Caption(btnSettingsSensorUart3StringConfigSave, "Save"))),
                Group("Variables",
                    Row(Note("Header", 120), tbUart3VariableHeader),
                    Row(Note("Data", 120), tbUart3Data),
                    Row(Note("Wipe", 120), tbUart3Wipe),
                    Row(Note("Exclude", 120), tbUart3Exclude),
                    Row(pbSettingsUart3Variables, Caption(btnSettingsUart3VariablesLoad, "Load"), Caption(btnSettingsUart3VariablesSave, "Save"))))));
        }
        #endregion

        #region RS485 / Modbus
        private void BuildRS485()
        {
            // Enter adds lines to the Modbus configuration box instead of being passed on.
            tbModbusConfig.AcceptsReturn = true;
            // The live data grid scrolls inside its own 200 px viewer, nested in the page's scroll
            // viewer; it enters through Fill's content branch, so Sized does not touch it.
            Fill(svModbusLiveData, ugModbusLiveData);
            svModbusLiveData.Height = 200;

            // The sensor table pairs each captioned variable selector with its value label, two
            // cells per row, so its 32 cells form 16 rows.
            Fill(tiSettingsSensorRS485, Scroll(Stack(
                Group("Port",
                    Row(Note("Baud rate", 120), cbSettingsRS485BaudRate, pbSettingsRS485BaudRate,
                        Caption(btnSettingsRS485BaudRateLoad, "Load"), Caption(btnSettingsRS485BaudRateSave, "Save")),
                    Row(Note("Configuration", 120), cbSettingsRS485Config, pbSettingsRS485Config, spSettingsRS485Config),
                    Row(Note("Address", 120), tbSettingsSensorRS485Address)),
                Group("Sensor",
                    Row(Caption(cbSettingsRS485SensorSelection_1, "Sensor 1"), pbSettingsRS485SensorSelection,
                        Caption(btnSettingsRS485SensorSelectionLoad, "Load"), Caption(btnSettingsRS485SensorSelectionSave, "Save")),
                    Table(2,
                        Caption(cbSettingsSensorRS485Variable_1, "Variable 1"), lblSettingsSensorRS485Value_1,
                        Caption(cbSettingsSensorRS485Variable_2, "Variable 2"), lblSettingsSensorRS485Value_2,
                        Caption(cbSettingsSensorRS485Variable_3, "Variable 3"), lblSettingsSensorRS485Value_3,
                        Caption(cbSettingsSensorRS485Variable_4, "Variable 4"), lblSettingsSensorRS485Value_4,
                        Caption(cbSettingsSensorRS485Variable_5, "Variable 5"), lblSettingsSensorRS485Value_5,
                        Caption(cbSettingsSensorRS485Variable_6, "Variable 6"), lblSettingsSensorRS485Value_6,
                        Caption(cbSettingsSensorRS485Variable_7, "Variable 7"), lblSettingsSensorRS485Value_7,
                        Caption(cbSettingsSensorRS485Variable_8, "Variable 8"), lblSettingsSensorRS485Value_8,
                        Caption(cbSettingsSensorRS485Variable_9, "Variable 9"), lblSettingsSensorRS485Value_9,
                        Caption(cbSettingsSensorRS485Variable_10, "Variable 10"), lblSettingsSensorRS485Value_10,
                        Caption(cbSettingsSensorRS485Variable_11, "Variable 11"), lblSettingsSensorRS485Value_11,
                        Caption(cbSettingsSensorRS485Variable_12, "Variable 12"), lblSettingsSensorRS485Value_12,
                        Caption(cbSettingsSensorRS485Variable_13, "Variable 13"), lblSettingsSensorRS485Value_13,
                        Caption(cbSettingsSensorRS485Variable_14, "Variable 14"), lblSettingsSensorRS485Value_14,
                        Caption(cbSettingsSensorRS485Variable_15, "Variable 15"), lblSettingsSensorRS485Value_15,
                        Caption(cbSettingsSensorRS485Variable_16, "Variable 16"), lblSettingsSensorRS485Value_16),
                    Row(pbSettingsRS485Variables, Caption(btnSettingsRS485VariablesLoad, "Load"), Caption(btnSettingsRS485VariablesSave, "Save"))),
                Group("Modbus configuration",
                    Monitor(tbModbusConfig, 150),
                    Row(pbModbusConfig, Caption(btnModbusConfigLoad, "Load"), Caption(btnModbusConfigSave, "Save"))),
                Group("Live data",
                    Row(Switch("Continuous read", tsSettingsSensorRS485ContRead), spModbusLiveData),
                    Monitor(tbModbusLiveData, 100),
                    svModbusLiveData,
                    Monitor(tbModbusResponse2, 100),
                    spModbusResponse2),
                Group("Single request",
                    Row(tbModbusSingleRequest, Caption(btnModbusSingleRequest, "Send"),
                        Caption(btnSettingsSensorRS485PassThrough, "Pass through"), Caption(btnSettingsSensorRS485Wipe, "Wipe")),
                    Monitor(tbModbusResponse, 150),
                    spModbusResponse))));
        }
        #endregion

        #region Modules
        /// <summary>
        /// Builds the module tabs: module address, AquaMate, relay and TreeFlux, the last also
        /// holding the multiplexer positions.
        /// </summary>
        private void BuildModules()
        {
            Fill(tiModuleAdvanced, Stack(
                Row(Note("New address", 120), cbModuleHomeChangeAddressNew, Caption(btnModuleHomeChangeAddress, "Change address")),
                spModuleAdvanced,
                tbModuleInfo));

            // Thirteen valve switches in one wrap panel, each a caption and toggle row.
            Fill(tiModuleAquaMate, Scroll(Stack(
                Row(Switch("Enable", tsModuleEnableAquaMate), pbModuleEnableAquaMate, spModuleAquaMateEnable),
                Row(Note("Amount", 120), cbModuleAmountAquaMate, pbModuleAmountAquaMate, spModuleAquaMateAmount),
                spModuleAquaMateCommands,
                Group("Valves",
                    Wrap(Switch("Valve 0", tsAquaMateValve0), Switch("Valve 1", tsAquaMateValve1), Switch("Valve 2", tsAquaMateValve2),
                        Switch("Valve 3", tsAquaMateValve3), Switch("Valve 4", tsAquaMateValve4), Switch("Valve 5", tsAquaMateValve5),
                        Switch("Valve 6", tsAquaMateValve6), Switch("Valve 7", tsAquaMateValve7), Switch("Valve 8", tsAquaMateValve8),
                        Switch("Valve 9", tsAquaMateValve9), Switch("Valve 10", tsAquaMateValve10), Switch("Valve 11", tsAquaMateValve11),
                        Switch("Valve 12", tsAquaMateValve12))))));

            // Relay positions: caption in column 0, the on and off buttons that InitializeLayout
            // places in columns 1 and 2, the state bar in column 3.
            PositionRows(gModuleRelayPositions,
                "Position 0", pbModuleRelayPos0, "Position 1", pbModuleRelayPos1, "Position 2", pbModuleRelayPos2,
                "Position 3", pbModuleRelayPos3, "Position 4", pbModuleRelayPos4, "Position 5", pbModuleRelayPos5,
                "Position 6", pbModuleRelayPos6, "Position 7", pbModuleRelayPos7, "Position 8", pbModuleRelayPos8,
                "Position 9", pbModuleRelayPos9, "Position 10", pbModuleRelayPos10, "Position 11", pbModuleRelayPos11,
                "Position 12", pbModuleRelayPos12, "Position 13", pbModuleRelayPos13, "Position 14", pbModuleRelayPos14,
                "Position 15", pbModuleRelayPos15);
            // The relay page stacks the enable, amount and manual address rows above the positions
            // grid.
            Fill(tiModuleRelay, Scroll(Stack(
                Row(Switch("Enable", tsModuleEnableMultiRelay), pbModuleEnableMultiRelay, spModuleRelayEnable),
                Row(Note("Amount", 120), cbModuleAmountMultiRelay, pbModuleAmountMultiRelay, spModuleRelayAmount),
                Row(Note("Manual address", 120), cbRelayModuleManualAddress),
                gModuleRelayPositions)));

            // TreeFlux positions 0 to 7 and 10 to 12 show their own bar; position 13 and its
            // inverted switch share the bars 8 and 9.
            PositionRows(gModuleTreeFluxPositions,
                "Position 0", pbModuleTreeFluxPos0, "Position 1", pbModuleTreeFluxPos1, "Position 2", pbModuleTreeFluxPos2,
                "Position 3", pbModuleTreeFluxPos3, "Position 4", pbModuleTreeFluxPos4, "Position 5", pbModuleTreeFluxPos5,
                "Position 6", pbModuleTreeFluxPos6, "Position 7", pbModuleTreeFluxPos7, "Position 10", pbModuleTreeFluxPos10,
                "Position 11", pbModuleTreeFluxPos11, "Position 12", pbModuleTreeFluxPos12, "Position 13", pbModuleTreeFluxPos8,
                "Position 13 inverted", pbModuleTreeFluxPos9);
            // Cell fills the pump speed grid row by row: column 0 has the 120 px caption, column 1
            // the speed label and column 2 the input box.
            Cell(gTreeFluxPumpSpeed, Note("Chamber pump", 120), 0, 0);
            Cell(gTreeFluxPumpSpeed, lblTreeFluxAdvancedSpeedChamberPump, 0, 1);
            Cell(gTreeFluxPumpSpeed, tbTreeFluxAdvancedSpeedChamberPump, 0, 2);
            Cell(gTreeFluxPumpSpeed, Note("Sample pump", 120), 1, 0);
            Cell(gTreeFluxPumpSpeed, lblTreeFluxAdvancedSpeedSamplePump, 1, 1);
            Cell(gTreeFluxPumpSpeed, tbTreeFluxAdvancedSpeedSamplePump, 1, 2);

            // Multiplexer positions: on and off in columns 1 and 2 with the bar in 3, the inverted
            // on and off in columns 4 and 5 with the bar in 6.
            PositionRows(gModuleMultiPlexerPositions,
                "Position 1", pbModuleMultiPlexerPos1, "Position 2", pbModuleMultiPlexerPos2, "Position 3", pbModuleMultiPlexerPos3,
                "Position 4", pbModuleMultiPlexerPos4, "Position 5", pbModuleMultiPlexerPos5, "Position 6", pbModuleMultiPlexerPos6);
            // The inverted bars go to column 6 of the rows PositionRows created, so Cell adds no
            // rows here; the first call adds columns 4 to 6.
            Cell(gModuleMultiPlexerPositions, pbModuleMultiPlexerPos1Inv, 0, 6);
            Cell(gModuleMultiPlexerPositions, pbModuleMultiPlexerPos2Inv, 1, 6);
            Cell(gModuleMultiPlexerPositions, pbModuleMultiPlexerPos3Inv, 2, 6);
            Cell(gModuleMultiPlexerPositions, pbModuleMultiPlexerPos4Inv, 3, 6);
            Cell(gModuleMultiPlexerPositions, pbModuleMultiPlexerPos5Inv, 4, 6);
            Cell(gModuleMultiPlexerPositions, pbModuleMultiPlexerPos6Inv, 5, 6);

            // The TreeFlux tab stacks enable and amount rows, then data, pump speed, calibration,
            // positions and multiplexer groups in one scroll viewer.
            Fill(tiModuleAutoSampler8, Scroll(Stack(
                Row(Switch("Enable", tsModuleEnableAutoSampler), pbModuleEnableAutoSampler, spModuleAutoSamplerEnable),
                Row(Note("Amount", 120), cbModuleAmountAutoSampler, pbModuleAmountAutoSampler, spModuleAutoSamplerAmount),
                Group("Data",
                    Row(cbTreeFluxDataRequestAddress, Caption(btnModuleTreeFluxRequestData, "Request data"),
                        Switch("Live reading", tsModuleTreeFluxLiveReading)),
                    Row(Note("Pressure raw"), lblModuleTreeFluxPressureRaw, Note("Pressure"), lblModuleTreeFluxPressureConverted,
                        Caption(lblModuleTreeFlux5VRaw, "5V raw"))),
                Group("Pump speed", Row(Note("Address", 120), cbTreeFluxAdvancedAddress), gTreeFluxPumpSpeed),
                Group("Calibration",
                    Row(cbModuleTreeFluxCalibrationVariable, cbModuleTreeFluxCalibrationPoint, tbModuleTreeFluxCalibrationValue,
                        spModuleTreeFluxCalibration)),
                Group("Positions", Row(Note("Manual address", 120), cbTreeFluxManualAddress), gModuleTreeFluxPositions),
                Group("Multiplexer",
                    Row(Switch("Enable", tsModuleEnableMultiPlexer), pbModuleEnableMultiPlexer, spModuleMultiPlexerEnable),
                    Row(Note("Amount", 120), cbModuleAmountMultiPlexer, pbModuleAmountMultiPlexer, spModuleMultiPlexerAmount),
                    Row(Note("Manual address", 120), cbModuleMultiPlexerManualAddress),
                    gModuleMultiPlexerPositions))));

            // The four module tab items are captioned here and get their content from the Fill
            // calls above.
            Fill(tiSettingsBasicModule, Tabs(
                Caption(tiModuleAdvanced, "Module"),
                Caption(tiModuleAquaMate, "AquaMate"),
                Caption(tiModuleRelay, "Relay"),
                Caption(tiModuleAutoSampler8, "TreeFlux")));
        }
        #endregion

        #region Outputs
        /// <summary>
        /// Builds the outputs page: a switch tab with On and Off per output, a PWM tab and a
        /// configuration tab.
        /// </summary>
        private void BuildOutputs()
        {
            // The switch table has four columns per output, caption, On, Off and bar, so its 16
            // cells give four rows.
            Fill(tcSettingsOutput,
                Tab("Switch", Table(4,
                    Note("Output 1"), Caption(btnSettingsOutputSwitch1, "On"), Caption(btnSettingsOutputSwitch1Off, "Off"), pbarSettingsOutputSwitch1,
                    Note("Output 2"), Caption(btnSettingsOutputSwitch2, "On"), Caption(btnSettingsOutputSwitch2Off, "Off"), pbarSettingsOutputSwitch2,
                    Note("Output 3"), Caption(btnSettingsOutputSwitch3, "On"), Caption(btnSettingsOutputSwitch3Off, "Off"), pbarSettingsOutputSwitch3,
                    Note("Output 4"), Caption(btnSettingsOutputSwitch4, "On"), Caption(btnSettingsOutputSwitch4Off, "Off"), pbarSettingsOutputSwitch4)),
                Tab("PWM", Stack(
                    Row(Note("PWM 1"), cbSettingsOutputConifgPWM1, Note("PWM 2"), cbSettingsOutputConifgPWM2,
                        Note("PWM 3"), cbSettingsOutputConifgPWM3, Note("PWM 4"), cbSettingsOutputConifgPWM4),
                    Row(pbSettingsOutputConifgPWM, Caption(btnSettingsOutputConifgPWMLoad, "Load"), Caption(btnSettingsOutputConifgPWMSave, "Save")))),
                Tab("Configuration", Stack(
                    Row(Note("Device", 120), cbSettingsOutputDevices),
                    Row(Note("Outputs 1 to 3", 120), cbSettingsOutput1, cbSettingsOutput2, cbSettingsOutput3),
                    Row(pbarSettingsOutputConfig, Caption(btnSettingsOutputConfigLoad, "Load"), Caption(btnSettingsOutputConfigSend, "Send")))));
            // lblControlMain's caption is set here; it sits above the output tabs.
            Fill(tiSettingsOutput, Stack(Caption(lblControlMain, "Control main"), tcSettingsOutput));
        }
        #endregion

        #region Logged data
        private void BuildLoggedData()
        {
            // The file list gets a fixed 300 px height and at least 250 px width; as a list box it
            // gets only Sized's margin, since Sized sizes only bars, text boxes and combo boxes.
            lbDataStorage.Height = 300;
            lbDataStorage.MinWidth = 250;
            Fill(tiData, Stack(
                Row(lbDataStorage,
                    Stack(Caption(btnSdInfo, "SD info"), Caption(btnDownload, "Download"), Caption(btnUpload, "Upload"),
                        Caption(btnDelete, "Delete"), Caption(btnDeleteLogFiles, "Delete log files"), Caption(btnFormatSD, "Format SD"))),
                Row(pbDownloadProgress, lblDownloadProgress),
                Monitor(tbSdResponse, 150)));
        }
        #endregion

        #region Telemetry
        /// <summary>
        /// Builds the telemetry tabs: cellular, wireless and debug.
        /// </summary>
        private void BuildTelemetry()
        {
            // The shield panels are filled by index (see their declaration).
            Fill(lblShieldInfo, new TextBlock(), new TextBlock(), new TextBlock());
            // lblShieldState's children by index: 0 a 12 px square panel, 1 and 2 text blocks, 3 a
            // new progress bar that Sized makes 60 by 12 because its width is unset.
            Fill(lblShieldState, new StackPanel { Width = 12, Height = 12 }, new TextBlock(), new TextBlock(), new ProgressBar());
            lblShieldState.Orientation = Orientation.Horizontal;

            // The info box stacks the two shield panels above three caption and label rows.
            Box(gbTlemetryInfo, "Telemetry Module",
                lblShieldInfo,
                lblShieldState,
                Row(Note("Serial number", 120), lblSettingsTelemetryCellularSN),
                Row(Note("ID", 120), lblSettingsTelemetryCellularID),
                Row(Note("Firmware", 120), lblSettingsTelemetryCellularFW));
            Box(gbGPS, "GPS",
                Row(Note("Latitude, longitude", 120), lblSettingsTelemetryGpsLatLong),
                Row(Note("NMEA", 120), lblSettingsTelemetryGpsLatLongNMEA),
                Row(Note("Altitude", 120), lblSettingsTelemetryGpsAlt),
                Row(Note("Time", 120), lblSettingsTelemetryGpsTime));

            // The cellular tab is a scroll viewer with the connection bars, the info and GPS boxes
            // side by side, then message, configuration, provider and token groups.
            var cellular = Scroll(Stack(
                Group("Connection",
                    Row(Note("Sampler"), pbarSettingsTelemetryConnectedSampler, Note("Network"), pbarSettingsTelemetryConnectedNetwork,
                        Note("Server"), pbarSettingsTelemetryConnectedServer, Caption(btnSettingsTelemetryCheck, "Check"))),
                Row(gbTlemetryInfo, gbGPS),
                Group("Message",
                    Row(tbSettingsTelemetrySendMessage, Caption(btnSettingsTelemetrySendMessage, "Send")),
                    Monitor(tbSettingsTelemetryFeedback, 100),
                    Caption(btnSettingsTelemetryCopyResponse, "Copy response")),
                Group("Cellular configuration",
                    Wrap(Caption(cbCellularConfig_0, "Config 0"), Caption(cbCellularConfig_1, "Config 1"), Caption(cbCellularConfig_2, "Config 2"),
                        Caption(cbCellularConfig_3, "Config 3"), Caption(cbCellularConfig_4, "Config 4"), Caption(cbCellularConfig_5, "Config 5"),
                        Caption(cbCellularConfig_6, "Config 6"), Caption(cbCellularConfig_7, "Config 7"), Caption(cbCellularConfig_8, "Config 8"),
                        Caption(cbCellularConfig_9, "Config 9"), Caption(cbCellularConfig_10, "Config 10")),
                    Row(pbCellularConfig, Caption(btnCellularConfigLoad, "Load"), Caption(btnCellularConfigSave, "Save")),
                    Row(Caption(btnSettingsTelemetryDeleteCertificates, "Delete certificates"))),
                Group("Provider",
                    Row(Note("Provider", 120), cbTelemtryProvider),
                    Row(Note("APN", 120), tbTelemetryAPN),
                    Row(Caption(lblTelemetryTokenID, "Token ID"), tbTelemetryTokenID),
                    Row(Caption(lblTelemetryUser, "User"), tbTelemetryUser),
                    Row(Caption(lblTelemetryPasswort, "Password"), tbTelemetryPasswort),
                    Row(Caption(lblTelemetryServer, "Server"), tbTelemetryServer),
                    Row(pbarSettingsTelemetry, Caption(btnSettingsTelemetryLoadConf, "Load"), Caption(btnSettingsTelemetrySend, "Send"))),
                Group("Token",
                    Row(Note("Alias", 120), tbTelemetryAlias),
                    Row(Note("Token", 120), tbTelemetryToken),
                    Row(Note("ID", 120), tbTelemetryID),
                    Row(Note("Topic", 120), tbTelemetryTopic),
                    Row(Caption(btnSettingsTelemetryLoad, "Load"), Caption(btnSettingsTelemetryAdd, "Add")))));

            // The remote update button's content is a row: its 32 px picture followed by the
            // caption.
            Fill(btnRemoteUpdate, Row(Picture(imgUpdate2), Note("Remote update")));
            // The live data button's caption is its state: "enable" until the live view runs.
            Page(tiSettingsTelemetryWireless, "Wireless", Stack(
                Row(Caption(btnTelemtryConnect, "Connect"), Caption(btnTelemtryRequestState, "Request state"), lblUIonline, lblSamplerStateOnline),
                Row(Caption(btnTelemtryLiveData, "enable"), btnRemoteUpdate)));

            // The returned tab item is dropped; tiSettingsTelemetryDebug keeps it, and Tabs below
            // takes it together with the wireless tab.
            Page(tiSettingsTelemetryDebug, "Debug", Scroll(Stack(
                Row(Switch("Debug", tsDebugCellular), Switch("Auto scroll", tsAutoScrollCellular), Switch("Custom mode", tsCellularCustomMode)),
                Monitor(tbSerialMonitorCellular, 200),
                Row(tbSerialCellularCommand, Caption(btnSerialCellularSend, "Send"), Caption(btnSerialMonitorCellularCopy, "Copy"),
                    Caption(btnSerialMonitorCellularClear, "Clear")),
                Wrap(Caption(btnCellularPowerUp, "Power up"), Caption(btnCellularPowerDown, "Power down"),
                    Caption(btnCellularSoftRestart, "Soft restart"), Caption(btnCellularCheckResponse, "Check response"),
                    Caption(btnCellularCheckConnection, "Check connection"), Caption(btnCellularCheckSignal, "Check signal"),
                    Caption(btnCellularSetFlightMode, "Flight mode"), Caption(btnCellularSetFullFunctionallity, "Full functionality"),
                    Caption(btnCellularSearchNetwork, "Search network")),
                Row(Note("MNO profile", 120), tbMnoProfile, Caption(btnSetMnoProfile, "Set")),
                Row(Note("APN", 120), tbTempAPN, Caption(btnCellularApplyAPN, "Apply APN")),
                Row(Caption(btnDeregisterProvider, "Deregister provider"), Caption(btnCheckConnectedProvider, "Connected provider"),
                    Caption(btnCellularSearchProvider, "Search provider")),
                Row(Note("Provider ID", 120), tbCellularProviderID, Caption(btnCellularChooseProvider, "Choose provider"),
                    Caption(btnCellularChooseProviderAutomaitc, "Automatic")),
                Monitor(tbTelemetryAdvancedResponse, 150))));

            // Tabs adds the new Cellular tab first and then the two tab items filled above, so
            // Cellular is item 0.
            Fill(tiSettingsTelemetry, Tabs(Tab("Cellular", cellular), tiSettingsTelemetryWireless, tiSettingsTelemetryDebug));
        }
        #endregion

        #region Advanced settings and device information
        /// <summary>
        /// Builds the advanced settings tab and the device information tab.
        /// </summary>
        private void BuildAdvanced()
        {
            // System configuration, power down and settings file groups plus the update frequency,
            // low voltage and option rows, all in one scroll viewer.
            var settings = Scroll(Stack(
                Group("System configuration",
                    Wrap(Caption(cbSystemConfig_0, "Config 0"), Caption(cbSystemConfig_1, "Config 1"), Caption(cbSystemConfig_2, "Config 2"),
                        Caption(cbSystemConfig_3, "Config 3"), Caption(cbSystemConfig_4, "Config 4"), Caption(cbSystemConfig_5, "Config 5")),
                    Row(pbSystemConfig, Caption(btnSystemConfigLoad, "Load"), Caption(btnSystemConfigSave, "Save"))),
                Group("Disable sensor power down",
                    Wrap(Caption(cbDisablePowerDown_0, "Sensor 0"), Caption(cbDisablePowerDown_1, "Sensor 1"), Caption(cbDisablePowerDown_2, "Sensor 2"),
                        Caption(cbDisablePowerDown_3, "Sensor 3"), Caption(cbDisablePowerDown_4, "Sensor 4")),
                    Row(pbDisablePowerDown, Caption(btnDisablePowerDownLoad, "Load"), Caption(btnDisablePowerDownSave, "Save"))),
                Setting("Telemetry update frequency", tbBasicTelemetryUpdateFrequency, pBarBasicTelemetryUpdateFrequency,
                    btnSettingsBasicTelemetryUpdateFrequency),
                Row(Note("Low voltage", 180), tbLowVoltage, pbLowVoltage, Caption(btnLowVoltageSave, "Save"), Caption(btnLowVoltageLoad, "Load")),
                Group("Settings file",
                    Row(Caption(btnSettingsImport, "Import"), Caption(btnSettingsExport, "Export"), Caption(btnSettingsReset, "Reset"),
                        spSettingsAdvancedFile)),
                Row(Switch("Advanced options", tsAdvancedOptions), Switch("Plotter", tsAdvancedPlotter))));

            // The licence boxes follow SystemLicense, the order in which cbLicense reads them.
            Page(tiDeviceInformation, "Device information", Scroll(Stack(
                Table(2,
                    Note("Serial number"), lblDeviceInfoSerialNumber,
                    Note("Version"), lblDeviceInfoVersion,
                    Note("Firmware"), lblDeviceInfoFirmware,
                    Note("Firmware date"), lblDeviceInfoFirmwareDOP,
                    Note("Production date"), lblDeviceInfoDOP,
                    Note("Temperature"), lblDeviceInfoTemperature,
                    Note("Main supply"), lblDeviceInfoVoltageMain,
                    Note("USB"), lblDeviceInfoVoltageUSB,
                    Note("3V3"), lblDeviceInfoVoltage3V3,
                    Note("5V"), lblDeviceInfoVoltage5V,
                    Note("Coin cell"), lblDeviceInfoVoltageCoin),
                Group("Licences",
                    Wrap(Caption(cbMenuLic0, "Power"), Caption(cbMenuLic1, "Module"), Caption(cbMenuLic2, "RS485"), Caption(cbMenuLic3, "Analog"),
                        Caption(cbMenuLic4, "SDI-12"), Caption(cbMenuLic5, "RS232"), Caption(cbMenuLic6, "I2C"), Caption(cbMenuLic7, "Cellular"))),
                Row(Picture(imgUpdate), spDeviceInformationUpdate))));

            Fill(tiSettingsAdvanced, Tabs(Tab("Settings", settings), tiDeviceInformation));
        }
        #endregion

        #region Admin
        /// <summary>
        /// Builds the admin page: EEPROM address and value, production date boxes and the serial
        /// monitor collapse switch.
        /// </summary>
        private void BuildAdmin()
        {
            Fill(tiAdminSerial, Stack(
                Row(Note("EEPROM address", 120), tbAdminEepromAddress, Note("Value"), tbAdminEepromValue,
                    Caption(btnAdminEepromSave, "Save"), Caption(btnAdminEepromLoad, "Load")),
                Row(Note("Production date", 120), tbYear, tbMonth, tbDay, Caption(btnSaveDOP, "Save")),
                Switch("Collapse serial monitor", tsAutocollapseSerialMonitor)));
        }
        #endregion

        #region Footer and serial monitor
        /// <summary>
        /// Returns the footer row of five status labels; BuildLayout puts it in the last,
        /// auto-sized row.
        /// </summary>
        private UIElement BuildFooter()
        {
            return Row(lblfooterComPort, lblFooterStatus, lblFooterSerialNumber, lblFooterFirmware, lblFooterSerialMessage);
        }

        private void BuildSerialMonitor()
        {
            // Dragging the thumb left widens the monitor (thumbSerialMonitorResize_DragDelta), so
            // the panel starts at the 500 px the handler keeps as its minimum.
            thumbSerialMonitorResize.Width = 5;
            thumbSerialMonitorResize.Cursor = Cursors.SizeWE;
            gridSerialMonitorContent.Width = 500;

            // Clear is appended after any button InitializeLayout has put into
            // spSerialMonitorButtons, since BuildLayout runs later.
            Fill(spSerialMonitorButtons, Caption(btnSerialMonitorClear, "Clear"));
            // The monitor area holds four tabs: live data, serial with a command line, received
            // data and module responses; each monitor box is 300 px high.
            Fill(gridSerialMonitorContent, Tabs(
                Tab("Live data", ugLiveData),
                Tab("Serial", Stack(
                    Row(Switch("Auto scroll", tsAutoScrollSerial), spSerialMonitorButtons),
                    Monitor(tbSerialMonitor, 300),
                    Row(tbSerialMonitorCommand, Caption(btnSerialMonitorSend, "Send")))),
                Tab("Data", Stack(
                    Row(Switch("Auto scroll", tsAutoScrollData), Caption(btnSerialMonitorDataClear, "Clear")),
                    Monitor(tbSerialMonitorData, 300))),
                Tab("Module", Stack(
                    Row(Switch("Debug", tsDebugModule), spModuleMonitorButtons),
                    Monitor(tbModuleResponse, 300)))));

            // The expander opens to its left, towards the main grid, since it is docked on the
            // window's right edge.
            eSerialMonitor.ExpandDirection = ExpandDirection.Left;
            // Docked puts the thumb on the left edge of the content, so the drag handle sits
            // between the main grid and the monitor.
            Fill(Caption(eSerialMonitor, "Serial monitor"), Docked(Dock.Left, thumbSerialMonitorResize, gridSerialMonitorContent));
        }
        #endregion

        #region List items
        /// <summary>
        /// Fills the lists that the code reads by index and that no other code fills.
        /// </summary>
        private void FillListItems()
        {
            // UART 3 takes the baud rates of the other ports (LoadSettingsSensor), so an index
            // means the same rate on every port.
            string[] baudRates = { "2400", "4800", "9600", "19200", "38400", "57600", "115200", "128000", "256000" };
            // An item's index is its position in baudRates: index 2 is 9600 and index 8 is 256000.
            foreach (string rate in baudRates)
                cbSettingsUart3BaudRate.Items.Add(rate);

            // One entry per pulse channel: the index is added to CH_PULSE_1 for the live view and
            // the counter reset.
            PopulateComboBoxes(new[] { cbSettingsPulseChannelSelection }, new[] { "Pulse 1", "Pulse 2", "Pulse 3", "Pulse 4", "Pulse 5", "Pulse 6" });
            // The UART test goes to USB_CMD_UART_1 to _3 by index (SelectedTestUart).
            PopulateComboBoxes(new[] { cbSelectionTestUart }, new[] { "UART 1", "UART 2", "UART 3" });

            // These boxes each take one nibble of their word (ConvertComboBoxesToUShort and
            // ApplyUShortToComboBoxes), so each lists the values 0 to 15, which the code names
            // nowhere: PWM strength, port configuration and terminator, and the values to save,
            // start and X values of the string settings (EncodeSettings' fields after the
            // delimiter).
            string[] nibbles = Enumerable.Range(0, 16).Select(i => i.ToString()).ToArray();
            // Every box here lists "0" to "15" in order, so an entry's index equals its number:
            // choosing "11" selects index 11, the nibble 0xB.
            PopulateComboBoxes(new[] {
                cbSettingsOutputConifgPWM1, cbSettingsOutputConifgPWM2, cbSettingsOutputConifgPWM3, cbSettingsOutputConifgPWM4,
                cbSettingsRS232Config, cbSettingsRS232Terminator, cbSettingsRS485Config,
                cbSettingsUart1Config, cbSettingsUART1Terminator, cbSettingsUart2Config, cbSettingsUART2Terminator,
                cbSettingsUart3Config, cbSettingsUART3Terminator,
                cbSettingsSensorRS232_1, cbSettingsSensorRS232_2, cbSettingsSensorRS232_3,
                cbSettingsSensorUart1_1, cbSettingsSensorUart1_2, cbSettingsSensorUart1_3,
                cbSettingsSensorUart2_1, cbSettingsSensorUart2_2, cbSettingsSensorUart2_3,
                cbSettingsSensorUart3_1, cbSettingsSensorUart3_2, cbSettingsSensorUart3_3 }, nibbles);
            // The first string box is the delimiter: the codes AddDelimiter names, then the rest of
            // its nibble.
            foreach (ComboBox delimiter in new[] { cbSettingsSensorRS232_0, cbSettingsSensorUart1_0, cbSettingsSensorUart2_0, cbSettingsSensorUart3_0 })
            {
                // AddDelimiter's codes come first, so they take the lowest indexes.
                AddDelimiter(delimiter);
                // Items.Count is read once and the loop pads up to 16 entries whose text is their
                // index: if AddDelimiter added, say, 4 entries, the loop adds "4" to "15"; if it
                // added 16 or more, it adds none.
                for (int i = delimiter.Items.Count; i < 16; i++)
                    delimiter.Items.Add(i.ToString());
            }

            // The module amount and address boxes are filled by InitModule.

            // One entry per SD card file in SdFiles order: the index is the file number the SD
            // commands send, and ShowHideSD hides the entries from the fourth on.
            foreach (SdFiles file in Enum.GetValues(typeof(SdFiles)))
                lbDataStorage.Items.Add(new ListBoxItem { Content = file.ToString().Substring("SD_FILE_".Length) });
        }
        #endregion

        #region Layout helpers
        /// <summary>
        /// Puts a control that InitializeLayout creates without a field into a panel or menu of
        /// BuildLayout, with its caption. In a Grid it goes to the given row and column.
        /// </summary>
        private static void Place(FrameworkElement container, FrameworkElement control, string caption, int row = -1, int column = 0)
        {
            // The caption is set before placement: for a headered control it is the header, for a
            // button or label its content.
            Caption(control, caption);
            // A row below 0 means no cell, and the control is appended to the container. Row 0 or
            // more casts the container to Grid, which throws InvalidCastException for a panel or
            // menu; row 2, column 1 puts the control in the third row and second column, adding
            // rows and columns as needed.
            if (row >= 0)
                Cell((Grid)container, control, row, column);
            else
                Fill(container, control);
        }

        /// <summary>
        /// Adds children to a panel or an items control, or sets them as the content of a content
        /// control or popup (several children then stack vertically).
        /// </summary>
        private static T Fill<T>(T container, params UIElement[] children) where T : FrameworkElement
        {
            // Only the first matching case runs; a container of any other type, such as an Image,
            // is returned unchanged and the children are dropped.
            switch (container)
            {
                // Panel children pass through Sized on the way in, so grids, stacks and wrap
                // panels built by the helpers give their content default sizes and margins.
                case Panel panel:
                    foreach (UIElement child in children)
                        panel.Children.Add(Sized(child));
                    break;
                // Items controls such as tab controls and menus take the children as items without
                // Sized, so tab items and menu items keep their own margins.
                case ItemsControl items:
                    foreach (UIElement child in children)
                        items.Items.Add(child);
                    break;
                // Setting Content replaces any earlier content, so a second Fill on the same
                // content control keeps only the last children.
                case ContentControl content:
                    // One child becomes the content as it is; two or more go into a new vertical
                    // StackPanel, which passes each through Sized. An empty array gives an empty
                    // StackPanel.
                    content.Content = children.Length == 1 ? children[0] : Stack(children);
                    break;
                case Popup popup:
                    // A popup holds one child: only the first is used, and an empty array throws
                    // IndexOutOfRangeException.
                    popup.Child = children[0];
                    break;
            }
            return container;
        }

        /// <summary>
        /// Sets the header of a headered control, the content of a content control or the text of
        /// a TextBlock.
        /// </summary>
        private static T Caption<T>(T control, string caption) where T : FrameworkElement
        {
            // The headered types are tested before ContentControl, from which
            // HeaderedContentControl derives, so a GroupBox, TabItem or Expander gets the text as
            // its header and keeps its content free for Fill.
            switch (control)
            {
                case HeaderedContentControl headered:
                    headered.Header = caption;
                    break;
                // Menu items are headered items controls, so their caption is the header and Fill
                // adds their sub-items.
                case HeaderedItemsControl headeredItems:
                    headeredItems.Header = caption;
                    break;
                // Buttons, labels and check boxes show the caption as their content, replacing
                // whatever content they had.
                case ContentControl content:
                    content.Content = caption;
                    break;
                // A TextBlock takes the text; any other type, such as a TextBox or ComboBox, is
                // returned without a caption.
                case TextBlock text:
                    text.Text = caption;
                    break;
            }
            return control;
        }

        /// <summary>
        /// Gives input boxes, lists and bars a usable size unless one is set.
        /// </summary>
        private static UIElement Sized(UIElement element)
        {
            // Only children added to a panel come through here, by way of Fill.
            switch (element)
            {
                // A bar whose width is still NaN, WPF's unset value, becomes 60 by 12; a bar with
                // any explicit width keeps both its width and its height.
                case ProgressBar bar when double.IsNaN(bar.Width):
                    bar.Width = 60;
                    bar.Height = 12;
                    break;
                // Text and combo boxes only get a minimum width, so they can still grow with their
                // content; any non-zero MinWidth set earlier is kept.
                case TextBox box when box.MinWidth == 0:
                    box.MinWidth = 100;
                    break;
                case ComboBox combo when combo.MinWidth == 0:
                    combo.MinWidth = 120;
                    break;
            }
            // Thickness compares all four sides, so only an element with no margin at all gets 2
            // px on each side; one with a margin on any side keeps it.
            if (element is FrameworkElement framework && framework.Margin == new Thickness(0))
                framework.Margin = new Thickness(2);
            return element;
        }

        /// <summary>
        /// Lays the children left to right and centres each vertically, so captions line up with
        /// taller controls in the same row.
        /// </summary>
        private static StackPanel Row(params UIElement[] children)
        {
            // Fill runs first, so every child is sized and given its margin before the alignment
            // is set.
            var row = Fill(new StackPanel { Orientation = Orientation.Horizontal }, children);
            // The alignment is set on every FrameworkElement child, replacing any vertical
            // alignment it had, nested rows and group boxes included.
            foreach (UIElement child in children)
                if (child is FrameworkElement framework)
                    framework.VerticalAlignment = VerticalAlignment.Center;
            return row;
        }

        /// <summary>
        /// A vertical StackPanel: each child gets its own line, with Sized's defaults applied
        /// through Fill.
        /// </summary>
        private static StackPanel Stack(params UIElement[] children)
        {
            return Fill(new StackPanel(), children);
        }

        /// <summary>
        /// Children run left to right and continue on a new line when the available width runs out.
        /// </summary>
        private static WrapPanel Wrap(params UIElement[] children)
        {
            return Fill(new WrapPanel(), children);
        }

        /// <summary>
        /// Puts all children into one cell, for controls of which the code shows one at a time.
        /// </summary>
        private static Grid Overlay(params UIElement[] children)
        {
            // No child gets a row or column, so all sit in row 0, column 0 on top of each other;
            // later children are drawn over earlier ones where both are visible.
            return Fill(new Grid(), children);
        }

        private static DockPanel Docked(Dock side, UIElement edge, UIElement fill)
        {
            // The edge is added first and fill last because a DockPanel by default stretches its
            // last child over the remaining space; in the other order, fill would be docked to the
            // left and edge would take the rest.
            DockPanel.SetDock(edge, side);
            return Fill(new DockPanel(), edge, fill);
        }

        /// <summary>
        /// Lays the cells out row by row in the given number of columns; a null cell stays empty.
        /// </summary>
        private static Grid Table(int columns, params UIElement[] cells)
        {
            // Rows and columns come from Cell, so the grid gets auto-sized rows and columns only
            // as far as its non-null cells reach; trailing nulls add nothing.
            var table = new Grid();
            // Cell i goes to row i / columns and column i % columns: with 4 columns, cell 9 is row
            // 2, column 1. Columns must be positive once any cell is given, or the division
            // throws.
            for (int i = 0; i < cells.Length; i++)
                if (cells[i] != null)
                    Cell(table, cells[i], i / columns, i % columns);
            return table;
        }

        /// <summary>
        /// Puts an element into a grid cell, adding rows and columns of automatic size as needed.
        /// </summary>
        private static Grid Cell(Grid grid, UIElement element, int row, int column)
        {
            // Definitions are added auto-sized up to the requested index and never removed: row 3,
            // column 2 on an empty grid adds rows 0 to 3 and columns 0 to 2.
            while (grid.RowDefinitions.Count <= row)
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            while (grid.ColumnDefinitions.Count <= column)
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // The attached row and column are set before Fill adds the element, so the grid lays
            // it out in its cell from the start; Fill also runs Sized on it.
            Grid.SetRow(element, row);
            Grid.SetColumn(element, column);
            return Fill(grid, element);
        }

        /// <summary>
        /// Fills a position grid: row by row a caption in column 0 and the state bar in column 3.
        /// The arguments alternate between caption and bar.
        /// </summary>
        private static void PositionRows(Grid grid, params object[] captionsAndBars)
        {
            // Integer division pairs the arguments, so an odd trailing caption is ignored; 26
            // arguments give rows 0 to 12.
            for (int i = 0; i < captionsAndBars.Length / 2; i++)
            {
                // Captions are 140 px wide; the casts throw InvalidCastException when the
                // arguments do not alternate caption, bar.
                Cell(grid, Note((string)captionsAndBars[2 * i], 140), i, 0);
                // Column 3 makes Cell create columns 1 and 2 auto-sized, and they stay at zero
                // width until something is placed in them.
                Cell(grid, (ProgressBar)captionsAndBars[2 * i + 1], i, 3);
            }
        }

        /// <summary>
        /// A NaN width, WPF's auto value, lets the text set its own width; the fixed widths of 120,
        /// 140 and 180 px used across the builders make captions in stacked rows line up.
        /// </summary>
        private static TextBlock Note(string text, double width = double.NaN)
        {
            return new TextBlock { Text = text, Width = width, VerticalAlignment = VerticalAlignment.Center };
        }

        /// <summary>
        /// A save row: caption, input, progress bar and save button.
        /// </summary>
        private static StackPanel Setting(string caption, Control input, ProgressBar bar, Button save)
        {
            // The 180 px caption puts every Setting input at the same horizontal position, so
            // stacked settings form a column; the save button's caption is always Save.
            return Row(Note(caption, 180), input, bar, Caption(save, "Save"));
        }

        /// <summary>
        /// The four string combos of a port, captioned in the order FillListItems fills them,
        /// then the bar and buttons.
        /// </summary>
        private static StackPanel StringConfigRow(ComboBox delimiter, ComboBox valuesToSave, ComboBox start, ComboBox xValues,
            params UIElement[] barAndButtons)
        {
            // Captions alternate with the boxes: the _0 box is the delimiter that FillListItems
            // fills through AddDelimiter, the _1 to _3 boxes hold the nibble values.
            UIElement[] captioned = { Note("Delimiter"), delimiter, Note("Values to save"), valuesToSave, Note("Start"), start, Note("X values"), xValues };
            // The caller's bar and buttons follow the eight captioned cells in the same row, so a
            // port can pass only a bar and Save, as UART 3 does.
            return Row(captioned.Concat(barAndButtons).ToArray());
        }

        /// <summary>
        /// A caption followed by its toggle, both centred in one row.
        /// </summary>
        private static StackPanel Switch(string caption, HorizontalToggleSwitch toggle)
        {
            return Row(Note(caption), toggle);
        }

        private static GroupBox Group(string header, params UIElement[] rows)
        {
            // Group creates a new group box; Box fills one held in a field.
            return Box(new GroupBox(), header, rows);
        }

        private static GroupBox Box(GroupBox box, string header, params UIElement[] rows)
        {
            // Caption sets the header first, then Fill sets the content: one row as it is, several
            // stacked vertically.
            return Fill(Caption(box, header), rows);
        }

        private static TabItem Tab(string header, UIElement content)
        {
            // Tab creates a tab item that no field keeps; Page is for tab items held in fields.
            return Page(new TabItem(), header, content);
        }

        private static TabItem Page(TabItem tab, string header, UIElement content)
        {
            // The content goes through Fill's content branch, so a single content element is not
            // passed through Sized.
            return Fill(Caption(tab, header), content);
        }

        private static TabControl Tabs(params TabItem[] tabs)
        {
            return Fill(new TabControl(), tabs);
        }

        private static ScrollViewer Scroll(UIElement content)
        {
            // The vertical scroll bar appears only when needed; the horizontal bar keeps
            // ScrollViewer's default, Disabled, so the content is given the viewer's width.
            return Fill(new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto }, content);
        }

        /// <summary>
        /// Gives a monitor or editor box a fixed height with a scroll bar.
        /// </summary>
        private static TextBox Monitor(TextBox box, double height)
        {
            // A fixed height with wrapping keeps long replies inside the box, and the scroll bar
            // appears only when the text overflows. Width comes from Sized's 100 px minimum once
            // the box is placed in a panel.
            box.Height = height;
            box.TextWrapping = TextWrapping.Wrap;
            box.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            return box;
        }

        private static Image Picture(Image image)
        {
            // 32 px square, the size of the menu button pictures; the header logo is set to 48 px
            // separately.
            image.Width = 32;
            image.Height = 32;
            return image;
        }

        /// <summary>
        /// One calibration panel: the voltage and value of the low, mid and high points.
        /// </summary>
        private static GroupBox CalibrationGroup(GroupBox box, string header,
            TextBox lowVol, ProgressBar lowVolBar, TextBox lowVal, ProgressBar lowValBar,
            TextBox midVol, ProgressBar midVolBar, TextBox midVal, ProgressBar midValBar,
            TextBox highVol, ProgressBar highVolBar, TextBox highVal, ProgressBar highValBar)
        {
            // Five columns: caption, voltage box, its bar, value box, its bar. The header row's
            // nulls leave columns 0, 2 and 4 empty, so Voltage sits over the voltage boxes and
            // Value over the value boxes; cell 6, lowVol, is row 1, column 1.
            return Box(box, header, Table(5,
                null, Note("Voltage"), null, Note("Value"), null,
                Note("Low"), lowVol, lowVolBar, lowVal, lowValBar,
                Note("Mid"), midVol, midVolBar, midVal, midValBar,
                Note("High"), highVol, highVolBar, highVal, highValBar));
        }
        #endregion
    }
}
