/*
 * Appends timestamped, level-tagged lines to one log file shared by all callers. The path is
 * worked out on the first Write and cached in LogPath, so SetFile only takes effect if it is
 * called before that first Write. Failures to create the directory or append the file are
 * swallowed, so a failed log line is silently lost.
 */
using System;
using System.IO;
using System.Reflection;

namespace Logger
{
  public static class Logger
  {

    /// <summary>
    /// Serialises appends so that concurrent writers in this process do not interleave their lines.
    /// </summary>
    private static readonly object Lock = new object();
    private static string LogPath = String.Empty;
    private static string LogFile = "other.log";

    public static void SetFile(string logFile)
    {
      LogFile = logFile;
    }

    public static void Write(string processName, LogLevel level, string format, params object[] args)
    {

      var date = DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss.fff]");
      string msg = string.Format("{0} [{1}] [{2}] {3}\n", date, processName, level.ToString(), String.Format(format, args));

      // A session 0 process logs beside its assembly, while interactive sessions log under the
      // user's local app data. Example: LogFile ZenriLio.log gives <root>\logs\trace\ZenriLio.log.
      if (String.IsNullOrEmpty(LogPath))
      {
        string zenrilio_root = String.Empty;

        if (System.Diagnostics.Process.GetCurrentProcess().SessionId == 0)
        {
          zenrilio_root = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }
        else
        {
          zenrilio_root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
          zenrilio_root = Path.Combine(zenrilio_root, "Forticlient");
        }

        LogPath = Path.Combine(zenrilio_root, "logs\\trace", LogFile);
      }

      string logDir = Path.GetDirectoryName(LogPath);

      try
      {
        if (!Directory.Exists(logDir))
        {
          Directory.CreateDirectory(logDir);
        }
      }
      catch (Exception)
      {
        /* Ignore */
      }

      lock (Lock)
      {
        try
        {
          File.AppendAllText(LogPath, msg);
        }
        catch (Exception)
        {
          /* Ignore */
        }
      }
    }
  }

  public enum LogLevel
  {
    Error,
    Warning,
    Info
  }
}
