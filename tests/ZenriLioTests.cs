/*
 * Checks ZenriLio's main window within the test process and its command-line start in a child
 * process. The window test hands the program's custom messages straight to the form's WndProc,
 * then pumps the message loop until the window state changes. The process tests run the assembly
 * under mono. They read only the part of the shared trace log written after the run began, found
 * from the file length measured beforehand.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Xunit;
using ZenriLio;

namespace Security.Tests
{
    public class ZenriLioTests
    {
        static readonly string exe = typeof(ZenriLioMain).Assembly.Location;
        static readonly string log = Path.Combine(Path.GetDirectoryName(exe), "logs", "trace", "ZenriLio.log");

        static void Deliver(Form form, int msg)
        {
            var wndProc = typeof(Form).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
            // Calling WndProc through reflection handles the message at once, without posting it
            // to the queue.
            wndProc.Invoke(form, new object[] { Message.Create(form.Handle, msg, IntPtr.Zero, IntPtr.Zero) });
        }

        static void PumpUntil(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            // Gives up after 10 seconds. The caller's assert then fails instead of the test
            // hanging.
            while (!done() && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void MainWindowShowsMainPageComesBackAndShutsDown()
        {
            var form = new ZenriLioMain();
            form.Show();
            Application.DoEvents();
            // webView is a private field declared on the base WebGuiForm, so it is looked up on
            // that type and not on ZenriLioMain.
            var webView = (WebView2)typeof(WebGuiForm).GetField("webView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Assert.EndsWith("/web/main.html", webView.Source.AbsoluteUri);
            Assert.True(File.Exists(webView.Source.LocalPath));

            form.WindowState = FormWindowState.Minimized;
            PumpUntil(() => form.WindowState == FormWindowState.Minimized);
            Assert.Equal(FormWindowState.Minimized, form.WindowState);
            Deliver(form, Program.showMainGuiMessage);
            PumpUntil(() => form.WindowState == FormWindowState.Normal);
            Assert.Equal(FormWindowState.Normal, form.WindowState);

            Deliver(form, Program.shutDownMessage);
            // The shutdown message disposes the form during the WndProc call, so no pumping is
            // needed before this check.
            Assert.True(form.IsDisposed);
        }

        /// <summary>
        /// Starts ZenriLio.exe under Mono; a registry folder given replaces the install stand-in's.
        /// </summary>
        static Process Start(string arguments, string registry = null)
        {
            // The exe path is quoted so that a folder with spaces stays one argument.
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments) { UseShellExecute = false };
            if (registry != null)
                start.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            return Process.Start(start);
        }

        static string LogSince(long length)
        {
            string text = File.Exists(log) ? File.ReadAllText(log) : "";
            // The start offset is clamped to the text length, so a shorter or missing log yields
            // an empty string instead of throwing.
            return text.Substring((int)Math.Min(length, text.Length));
        }

        static long LogLength()
        {
            return File.Exists(log) ? new FileInfo(log).Length : 0;
        }

        [Fact]
        public void WithoutInstallDirZenriLioExitsOneWithFatalLine()
        {
            // An empty registry folder leaves no installation path to find, so the program must
            // log a fatal line and exit with 1.
            string registry = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(registry);
            long before = LogLength();

            using (Process zenrilio = Start("--main", registry))
            {
                Assert.True(zenrilio.WaitForExit(60000));
                Assert.Equal(1, zenrilio.ExitCode);
            }
            Assert.Contains("[ZenriLio] [Error] FATAL: could not find GaldaviaClient installation path", LogSince(before));
        }

        [Fact]
        public void UnknownSwitchLeavesWarningLine()
        {
            long before = LogLength();
            using (Process zenrilio = Start("--bogus"))
            {
                var watch = Stopwatch.StartNew();
                // The unknown switch is logged before the GUI starts. The wait ends at the GUI
                // line, on exit or after 60 seconds, and a process still running is then killed.
                while (!LogSince(before).Contains("Starting new main GUI") && !zenrilio.HasExited && watch.ElapsedMilliseconds < 60000)
                    System.Threading.Thread.Sleep(100);
                if (!zenrilio.HasExited)
                    zenrilio.Kill();
            }
            Assert.Contains("[ZenriLio] [Warning] Unrecognized parameter --bogus", LogSince(before));
        }
    }
}
