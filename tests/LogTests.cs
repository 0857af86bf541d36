/*
 * Tests two file loggers: the one reached through LogHelper, which writes under the local
 * application data folder, and Logger.Logger, which writes in a logs/trace folder beside its
 * assembly. Each test first moves or deletes the target folder, so it proves the logger creates
 * the folder and that the file holds only the new lines. Parallel runs are off for the whole
 * assembly because these tests share an environment variable and log folders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using AzureToken;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    public class LogTests
    {
        /// <summary>
        /// Matches a year-first date and a time down to milliseconds, as both loggers write it.
        /// </summary>
        const string Stamp = @"\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}";

        /// <summary>
        /// Points LocalApplicationData (XDG_DATA_HOME under Mono) at a new folder and returns the log's path in it.
        /// </summary>
        static string NewLocalAppData()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", root);
            // Backslashes become slashes so the EndsWith check below also holds for Windows-style
            // paths.
            return new FileLogger().filePath.Replace('\\', '/');
        }

        [Fact]
        public void AzureTokenLogCreatesItsFolderAndAppendsStampedLines()
        {
            string log = NewLocalAppData();

            LogHelper.Log(LogTarget.File, "first");
            LogHelper.Log(LogTarget.File, "second");

            string[] lines = File.ReadAllLines(log);
            Assert.EndsWith("/logs/trace/AzureToken_log.txt", log);
            int pid = Process.GetCurrentProcess().Id;
            Assert.Equal(2, lines.Length);
            // Each line is the stamp directly followed by the bracketed process id, then a space
            // and the message, with nothing after it.
            Assert.Matches("^" + Stamp + @"\[" + pid + @"\] first$", lines[0]);
            Assert.Matches("^" + Stamp + @"\[" + pid + @"\] second$", lines[1]);
        }

        [Fact]
        public void LoggerCreatesItsFolderAndWritesLevelLines()
        {
            // Deleting the trace folder makes the logger create it again, so the one file read
            // below holds only this call's line.
            string trace = Path.Combine(Path.GetDirectoryName(typeof(Logger.Logger).Assembly.Location), "logs", "trace");
            if (Directory.Exists(trace))
                Directory.Delete(trace, true);

            Logger.Logger.Write("Tests", Logger.LogLevel.Warning, "disk {0} full", 7);

            string line = File.ReadAllText(Directory.GetFiles(trace)[0]);
            // The format arguments are applied, so 7 fills {0}, and the line ends with a single
            // \n.
            Assert.Matches(@"^\[" + Stamp + @"\] \[Tests\] \[Warning\] disk 7 full\n$", line);
        }
    }
}
