using System.Runtime.InteropServices;

namespace AzureToken
{
    /// <summary>
    /// Windows API calls of the logger.
    /// </summary>
    public static class Helper
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern void OutputDebugString(string lpOutputString);
    }
}
