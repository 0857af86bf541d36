using System;
using System.Diagnostics;
using System.IO;

namespace AzureToken
{
    /// <summary>
    /// Represents straight forward way to log our items
    /// </summary>
    public static class LogHelper
    {
        /// <summary>
        /// The logger itself.
        /// </summary>
        private static LogBase logger;

        /// <summary>
        /// Use this method to log a line of text to the selected target
        /// </summary>
        /// <param name="target">Select which target you want to log to</param>
        /// <param name="message">The message to to be logged</param>
        public static void Log(LogTarget target, string message)
        {
            // The timestamp is local time with milliseconds, followed by the process id, e.g.
            // "2024-01-05 09:03:07.042[1234] message".
            var logLine = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff}[{1}] {2}",DateTime.Now,Process.GetCurrentProcess().Id, message);
            switch (target)
            {
                case LogTarget.File:
                    // A new FileLogger is built on every call, so each message recomputes the path
                    // and writes a debug string.
                    logger = new FileLogger();
                    logger.Log(logLine);
                    break;
                // Any other target value logs nothing.
                default:
                    return;
            }
        }
    }

    public enum LogTarget
    {
        File
    }
}
