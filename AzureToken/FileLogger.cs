using System;
using System.IO;

namespace AzureToken
{
    /// <summary>
    /// Abstract base class. Needed to create custom loggers.
    /// </summary>
    public abstract class LogBase
    {
        /// <summary>
        /// Used to execute log action.
        /// </summary>
        /// <param name="message">message text</param>
        public abstract void Log(string message);
    }

    /// <summary>
    /// a text file logger
    /// </summary>
    public class FileLogger : LogBase
    {
        /// <summary>
        /// our path for the log
        /// </summary>
        public string filePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\FortiClient\\logs\\trace\\" + "AzureToken_log.txt";


        /// <summary>
        /// Constructor.
        /// </summary>
        public FileLogger()
        {
            //debug
            Helper.OutputDebugString(filePath);
        }
        /// <summary>
        /// Logs a text message to a file in the selected path with the selected name
        /// </summary>
        /// <param name="message">The message to add to the log text file</param>
        public override void Log(string message)
        {
            // The trace folder is created when missing, as on a fresh user profile.
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            if (!File.Exists(filePath))
            {
                // This constructor overwrites, so it only runs when the file is absent. Another
                // process creating the file between the check and here would lose its lines.
                using (StreamWriter streamWriter = new StreamWriter(filePath))
                {
                    streamWriter.WriteLine(message);
                    streamWriter.Close();
                }
                return;
            }
            // AppendText also creates a missing file, so this branch alone would give the same
            // result.
            using (StreamWriter streamWriter = File.AppendText(filePath))
            {
                streamWriter.WriteLine(message);
                streamWriter.Close();
            }
        }
    }
}
