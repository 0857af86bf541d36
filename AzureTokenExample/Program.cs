using System;
using System.IO;
using AzureToken;

namespace AzureTokenExample
{
    static class Program
    {
        /// <summary>
        /// Logs each argument as one line of the AzureToken trace log, then prints the log file's path.
        /// </summary>
        static void Main(string[] args)
        {
            foreach (string arg in args)
            {
                LogHelper.Log(LogTarget.File, arg);
            }
            Console.WriteLine(new FileLogger().filePath.Replace('\\', Path.DirectorySeparatorChar));
        }
    }
}
