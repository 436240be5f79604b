/*
 * Logs crashes once the app starts: background-thread, UI-dispatcher and unobserved-task
 * exceptions all go to LogCrash, which appends a timestamped entry to Debug.log under the local
 * application data folder. UI-thread errors are also shown in a message box and marked handled, so
 * the app keeps running.
 */
using System;
using System.Windows;
using System.IO;

namespace SmartConfig_WPF
{
    public partial class App : Application
    {
        private static void LogCrash(string tag, Exception ex)
        {
            // Any failure while logging is swallowed, so no exception escapes this method into a
            // handler.
            try
            {
                // %LOCALAPPDATA%\PelvoFen\SmartConfig2_1\Debug.log
                var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PelvoFen/SmartConfig2_1");
                // CreateDirectory does nothing if the folder already exists, so calling it on
                // every crash is harmless.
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
                // ExceptionObject need not be an Exception; such objects are written through
                // ToString to a Debug.log relative to the current working directory instead.
                if (ex != null) LogCrash("AppDomain.UnhandledException", ex);
                else
                {
                    try
                    {
                        System.IO.File.AppendAllText("Debug.log",
                            DateTime.Now.ToString("s") + " AppDomain.UnhandledException: " + ev.ExceptionObject + "\n\n");
                    }
                    catch { }
                }
            };

            // unhandled exceptions on the UI thread
            DispatcherUnhandledException += (s, ev) =>
            {
                LogCrash("DispatcherUnhandledException", ev.Exception);
                MessageBox.Show(ev.Exception.Message, "Unexpected error", MessageBoxButton.OK, MessageBoxImage.Error);
                ev.Handled = true; // keep app alive so you can read the message
            };

            // unobserved task exceptions
            System.Threading.Tasks.TaskScheduler.UnobservedTaskException += (s, ev) =>
            {
                LogCrash("TaskScheduler.UnobservedTaskException", ev.Exception);
                // SetObserved stops the runtime's unobserved-exception policy from acting on this
                // exception.
                ev.SetObserved();
            };
        }
    }
}
