/*
 * Hosts one local web page per window. The base form binds its browser control to Program's shared
 * environment on Load, then points it at the page file, and its message loop restores or closes
 * the window on request. The two subclasses differ only in the page and the message number they
 * pass up.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;

namespace ZenriLio
{
  /// <summary>
  /// A window showing one page of web/ beside the executable. A second launch's show message brings it
  /// back to the front, and the shut-down message closes it.
  /// </summary>
  public class WebGuiForm : Form
  {
    readonly WebView2 webView = new WebView2();
    readonly string page;
    readonly int showMessage;

    protected WebGuiForm(string page, int showMessage)
    {
      this.page = page;
      this.showMessage = showMessage;
      webView.Dock = DockStyle.Fill;
      Controls.Add(webView);
      Load += WebGuiForm_Load;
    }

    async void WebGuiForm_Load(object sender, EventArgs e)
    {
      // Awaiting here means Source is set only after the control is bound to Program's
      // environment.
      await webView.EnsureCoreWebView2Async(Program.coreWebView2Environment);
      string webDir = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "web");
      webView.Source = new Uri(Path.Combine(webDir, page));
    }

    protected override void WndProc(ref Message m)
    {
      if (m.Msg == showMessage)
      {
        // A minimised window is restored first so that activating it brings it back into view.
        if (WindowState == FormWindowState.Minimized)
          WindowState = FormWindowState.Normal;
        Activate();
      }
      else if (m.Msg == Program.shutDownMessage)
      {
        Close();
      }
      // Every message, including the two handled above, still goes on to the default handling.
      base.WndProc(ref m);
    }
  }

  public class ZenriLioMain : WebGuiForm
  {
    public ZenriLioMain() : base("main.html", Program.showMainGuiMessage)
    {
    }
  }

  public class ZenriLioVuln : WebGuiForm
  {
    public ZenriLioVuln() : base("vuln.html", Program.showVulnGuiMessage)
    {
    }
  }
}
