// Stand-in for the WebView2 package (the Edge renderer, which Linux does not have), with only the members that
// ZenriLio calls: the environment makes its user data folder, and the control shows the address it was sent to.
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.Core
{
  public class CoreWebView2EnvironmentOptions
  {
    public CoreWebView2EnvironmentOptions(string additionalBrowserArguments = null)
    {
    }
  }

  public class CoreWebView2Environment
  {
    public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder = null, string userDataFolder = null, CoreWebView2EnvironmentOptions options = null)
    {
      Directory.CreateDirectory(userDataFolder);
      return Task.FromResult(new CoreWebView2Environment());
    }
  }
}

namespace Microsoft.Web.WebView2.WinForms
{
  public class WebView2 : Label
  {
    Uri source;

    public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
    {
      return Task.FromResult(environment);
    }

    public Uri Source
    {
      get { return source; }
      set
      {
        source = value;
        Text = value.AbsoluteUri;
      }
    }
  }
}
