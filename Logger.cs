/*
 * Appends timestamped lines to Debug.log under local application data, creating the folder on each
 * call and swallowing any failure so logging never throws to its caller.
 */
using System;
using System.IO;

namespace SmartConfig_WPF
{
    public static class Logger
    {
        private static readonly string logDirectory =
            Path.Combine(
                Environment.GetFolderPath(
                    Environment.SpecialFolder.LocalApplicationData),
                "PelvoFen/SmartConfig2_1");

        private static readonly string logFile =
            Path.Combine(logDirectory, "Debug.log");

        public static void Log(string message)
        {
            try
            {
                // Does nothing when the folder exists, so calling it every time recreates a folder
                // deleted while running.
                Directory.CreateDirectory(logDirectory);

                string line =
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                    + " | " +
                    message +
                    "\n";

                File.AppendAllText(logFile, line);
            }
            catch
            {
                // never crash for logging
            }
        }

        public static void Log(Exception ex)
        {
            Log("EXCEPTION: " + ex.ToString());
        }
    }
}
