using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Threading;
using System.IO;

namespace SmartConfig_WPF
{
    //Admin Window Controls
    public partial class _901_Admin : Window
    {
        public _901_Admin()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Enter and OK do the same thing. Closing any other way leaves Program.Password
            // unchanged.
            Program.Password = input.Password;
            this.Close();
        }

        private void input_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                Program.Password = input.Password;
                this.Close();
            }
        }
    }

    //902_LicenseManager Controls
    public partial class _902_LicenseManager : Window
    {
        public _902_LicenseManager()
        {
            InitializeComponent();
        }

        private void Activate_Click(object sender, RoutedEventArgs e)
        {
            // Trimmed and upper-cased before lookup, so " abcd " matches "ABCD". ValidKeys entries
            // must be upper-case to match. The window closes only on a match.
            string key = LicenseKeyBox.Text.Trim().ToUpper();

            if (Program.ValidKeys.Contains(key))
            {
                Properties.Settings.Default.license = key;
                Properties.Settings.Default.Save();
                this.Close();
            }
            else
            {
                StatusText.Content = "Invalid License Key.";
            }
        }
    }

    //903_StartUp Controls
    public partial class _903_StartUp : Window
    {
        public _903_StartUp()
        {
            InitializeComponent();
        }

        private void btnContinue_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so an indeterminate state counts as unchecked.
            // Unticking the box turns the help back on.
            if (chkDontShowAgain.IsChecked == true)
            {
                Properties.Settings.Default.ShowStartupHelp = false;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default.ShowStartupHelp = true;
                Properties.Settings.Default.Save();
            }
            this.Close();
        }

        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // This allows you to drag the window around
            this.DragMove();
        }
    }

    public partial class App : Application
    {
        /// <summary>
        /// Appends one entry per call as a sortable "s" timestamp, the tag, then the full exception
        /// text. CreateDirectory does nothing if the folder already exists.
        /// </summary>
        private static void LogCrash(string tag, Exception ex)
        {
            try
            {
                // %LOCALAPPDATA%\PelvoFen\SmartConfig2_1\Debug.log
                var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PelvoFen/SmartConfig2_1");
                Directory.CreateDirectory(path);
                File.AppendAllText(Path.Combine(path, "Debug.log"),
                    DateTime.Now.ToString("s") + " " + tag + "\n" + ex + "\n\n");
            }
            catch { /* don't crash while crashing */ }
        }


        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // unhandled exceptions on background threads / tasks
            AppDomain.CurrentDomain.UnhandledException += (s, ev) =>
            {
                var ex = ev.ExceptionObject as Exception;
                if (ex != null) LogCrash("AppDomain.UnhandledException", ex);
                else
                {
                    try
                    {
                        // Fallback for a non-Exception payload: this writes "Debug.log" relative
                        // to the current working directory, not to the per-user folder that
                        // LogCrash uses.
                        System.IO.File.AppendAllText("Debug.log",
                            DateTime.Now.ToString("s") + " AppDomain.UnhandledException: " + ev.ExceptionObject + "\n\n");
                    }
                    catch { }
                }
            };

            // unhandled exceptions on the UI thread
            DispatcherUnhandledException += (s, ev) =>
            {
                // The log entry is written before the dialog blocks, so the details are kept even
                // if the process ends while the message is open.
                LogCrash("DispatcherUnhandledException", ev.Exception);
                MessageBox.Show(ev.Exception.Message, "Unexpected error", MessageBoxButton.OK, MessageBoxImage.Error);
                ev.Handled = true; // keep app alive so you can read the message
            };

            // unobserved task exceptions
            System.Threading.Tasks.TaskScheduler.UnobservedTaskException += (s, ev) =>
            {
                LogCrash("TaskScheduler.UnobservedTaskException", ev.Exception);
                // Marks the exception as observed so the runtime's unobserved-task policy does not
                // escalate it.
                ev.SetObserved();
            };
        }
    }
}
