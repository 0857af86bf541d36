/*
 * Starts one of two single-instance WinForms windows, chosen from the command line. Main logs the
 * start, loads the native dlls from the install folder, begins creating a shared WebView2
 * environment, then parses --main or --vuln and runs that window. Each window kind has its own
 * named mutex. A second launch of the same kind opens no window: it sends a registered window
 * message to the other running processes of this executable and then returns.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading;
using System.Windows.Forms;
using ZenriLio.Properties;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;

namespace ZenriLio
{
  static class Program
  {
    [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
    static extern IntPtr LoadLibraryEx(string lpLibFileName, IntPtr hFile, int dwFlags);

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    static extern int RegisterWindowMessage(string lpString);

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

    [DllImport("user32.dll")]
    static extern bool SetProcessDPIAware();

    [DllImport("user32.dll")]
    static extern int GetDpiForSystem();

    const int LOAD_LIBRARY_SEARCH_DEFAULT_DIRS = 0x00001000;
    const int LOAD_LIBRARY_SAFE_CURRENT_DIRS = 0x00002000;

    const string mainGuiMutexName = @"FC_{0CD5C12B-1480-4F81-B7F9-7AF2188EB631}";
    const string vulnGuiMutexName = @"FC_{E01B2C7F-C9C0-494B-8298-89F3FF2E16B7}";

    enum GuiType
    {
      Main,
      Vuln
    }

    static GuiType guiType;

    /// <summary>
    /// RegisterWindowMessage returns the same id for the same string in every process, so separate
    /// instances agree on these message numbers.
    /// </summary>
    public static readonly int showMainGuiMessage = RegisterWindowMessage(@"WM_SHOW_ZENRILIO_MAIN");
    public static readonly int showVulnGuiMessage = RegisterWindowMessage(@"WM_SHOW_ZENRILIO_VULN");
    public static readonly int shutDownMessage = RegisterWindowMessage(@"WM_SHUTDOWN_ZENRILIO");

    static Mutex mainGuiMutex = null;
    static Mutex vulnGuiMutex = null;

    public static CoreWebView2Environment coreWebView2Environment = null;

    static void LogError(string format, params object[] args)
    {
      Logger.Logger.Write("ZenriLio", Logger.LogLevel.Error, format, args);
    }
    static void LogWarning(string format, params object[] args)
    {
      Logger.Logger.Write("ZenriLio", Logger.LogLevel.Warning, format, args);
    }

    static void LogInfo(string format, params object[] args)
    {
      Logger.Logger.Write("ZenriLio", Logger.LogLevel.Info, format, args);
    }

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
      var commandLine = Environment.GetCommandLineArgs();

      // This must come before the first log write, because Logger caches its path on that first
      // Write.
      Logger.Logger.SetFile("ZenriLio.log");
      LogInfo("ZenriLio started with args='{0}'", String.Join(" ", commandLine));

      /* Load the GaldaviaClient dlls we need */
      LoadDlls();
      // This call is not awaited. Main continues at once, and coreWebView2Environment stays null
      // until CreateAsync completes.
      SetUpCoreWebView2Environment();

      SetProcessDPIAware();

      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);

      /* Prepopulate with default, can be changed by parameter later */
      guiType = GuiType.Main;

      for (int i = 0; i < commandLine.Length; i++)
      {
        string param = commandLine[i];

        // Skips the executable path that GetCommandLineArgs puts first. Any other unknown argument
        // only logs a warning. A later --main or --vuln overrides an earlier one, so --vuln --main
        // runs Main.
        if (param.EndsWith("zenrilio.exe", StringComparison.OrdinalIgnoreCase))
          continue;

        if (param.Equals("--main", StringComparison.OrdinalIgnoreCase))
          guiType = GuiType.Main;

        else if (param.Equals("--vuln", StringComparison.OrdinalIgnoreCase))
          guiType = GuiType.Vuln;

        else
        {
          LogWarning("Unrecognized parameter {0}", param);
        }
      }

      switch (guiType)
      {
        case GuiType.Main:
          RunZenriLioMain();
          break;

        case GuiType.Vuln:
          RunZenriLioVuln();
          break;
      }
    }

    static void LoadDlls()
    {
      // RegGetString reads the registry directly, without the native dll, so it can run before the
      // dlls are loaded. A missing value yields "" and ends the process with exit code 1.
      string installDir = Utils.RegGetString(RegistryPath.FCT_ROOT_LM, RegistryPath.KEY_INSTALL_DIR);
      if (installDir == "")
      {
        LogError("FATAL: could not find GaldaviaClient installation path");
        Environment.Exit(1);
      }

      int flags = LOAD_LIBRARY_SEARCH_DEFAULT_DIRS | LOAD_LIBRARY_SAFE_CURRENT_DIRS;

      foreach (string dll in Constants.Dlls)
      {
        string dllPath = System.IO.Path.Combine(installDir, dll);
        // Any load failure is fatal: the Win32 error from GetLastWin32Error is logged, then the
        // process exits with code 1.
        if (LoadLibraryEx(dllPath, IntPtr.Zero, flags) == IntPtr.Zero)
        {
          LogError("FATAL: could not load {0}, err={1}", dllPath, Marshal.GetLastWin32Error());
          Environment.Exit(1);
        }
      }
    }

    static async void SetUpCoreWebView2Environment()
    {
      string coreWebView2Dir;
      // A session 0 process keeps the WebView2 user data folder beside the assembly, and other
      // sessions keep it under local app data. Either way a ZenriLio subfolder is appended. The
      // browser option lets pages loaded from file URLs read other local files.
      if (Process.GetCurrentProcess().SessionId == 0)
      {
        coreWebView2Dir = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
      }
      else
      {
        coreWebView2Dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        coreWebView2Dir = System.IO.Path.Combine(coreWebView2Dir, "GaldaviaClient");
      }

      coreWebView2Dir = System.IO.Path.Combine(coreWebView2Dir, "ZenriLio");
      
      var options = new CoreWebView2EnvironmentOptions("--allow-file-access-from-files");
      coreWebView2Environment = await CoreWebView2Environment.CreateAsync(null, coreWebView2Dir, options);
    }

    public static void RunZenriLioMain()
    {
      /* Check if there's already an instance running */
      bool isNew;
      // Because initial ownership is requested, isNew is true only for the first holder of the
      // name. That process owns the mutex until ReleaseMutex runs after its window closes. A later
      // launch gets isNew false and does not own the mutex, so it only closes its handle.
      mainGuiMutex = new Mutex(true, mainGuiMutexName, out isNew);

      if (isNew == true)
      {
        LogInfo("Starting new main GUI");
        Application.Run(new ZenriLioMain());

        /* Reset mutexes after closing the window, which means a new instance can be opened */
        mainGuiMutex.ReleaseMutex();
      }
      else
      {
        LogInfo("Main GUI already started, bring it to front");
        NotifyMainInstance(showMainGuiMessage);
      }

      /* close before closing the application */
      mainGuiMutex.Close();
    }

    public static void RunZenriLioVuln()
    {
      /* Check if there's already an instance running */
      bool isNew;
      vulnGuiMutex = new Mutex(true, vulnGuiMutexName, out isNew);

      if (isNew == true)
      {
        LogInfo("Starting new vuln GUI");
        Application.Run(new ZenriLioVuln());

        /* Reset mutexes after closing the window, which means a new instance can be opened */
        vulnGuiMutex.ReleaseMutex();
      }
      else
      {
        LogInfo("Vuln GUI already started, bring it to front");
        NotifyMainInstance(showVulnGuiMessage);
      }

      /* close before closing the application */
      vulnGuiMutex.Close();
    }

    static void NotifyMainInstance(int message)
    {
      /* Sends a command to the main running instance */

      Process thisProcess = Process.GetCurrentProcess();
      string thisExeName = System.IO.Path.GetFileName(thisProcess.MainModule.FileName);

      // Candidates are matched by process name, then confirmed by exe file name, and this process
      // is excluded. The message goes to the main window of every such process, whichever window
      // kind it runs.
      foreach (Process p in Process.GetProcessesByName(thisProcess.ProcessName))
      {
        string findExeName = System.IO.Path.GetFileName(p.MainModule.FileName);

        if (string.Equals(findExeName, thisExeName, StringComparison.OrdinalIgnoreCase) && p.Id != thisProcess.Id)
        {
          SendMessage(p.MainWindowHandle, message, 0, 0);
        }
      }
    }

    /* Allow to get the display scale */
    public static float GetDisplayScale()
    {
      // 96 DPI is the 100% baseline, so 144 DPI returns 1.5.
      return GetDpiForSystem() / 96f;
    }

  }
}
