/*
 * Appends timestamped lines to a log file whose path defaults to the local application data folder
 * and can be reassigned.
 */
using System.IO;

namespace AlroVel.Revit.SmartBrowser.LoggerUtilities
{
    public static class LoggingUtilities
    {
        /// <summary>
        /// The add-in's log file, in the local application data folder.
        /// </summary>
        public static string LogFilePath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AlroVel", "SmartBrowser", "SmartBrowser.log");

        public static void WriteToLogFile(string text)
        {
            // The folder is created on every write, so a reassigned path or a deleted folder still
            // works.
            Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath));
            // The "s" format writes sortable local time without a zone.
            File.AppendAllText(LogFilePath, DateTime.Now.ToString("s") + " " + text + Environment.NewLine);
        }
    }
}
