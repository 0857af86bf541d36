using System.Diagnostics;

namespace Logger
{
  /// <summary>
  /// Writes through Logger under the current process's name.
  /// </summary>
  public static class Log
  {
    public static void Info(string format, params object[] args)
    {
      Logger.Write(Process.GetCurrentProcess().ProcessName, LogLevel.Info, format, args);
    }

    public static void Error(string format, params object[] args)
    {
      Logger.Write(Process.GetCurrentProcess().ProcessName, LogLevel.Error, format, args);
    }
  }
}
