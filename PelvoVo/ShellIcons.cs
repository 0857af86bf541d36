/*
 * Fetches a Windows shell stock icon by its numeric id through shell32 and returns it as a managed
 * Icon, or null on failure. The native handle the shell hands out is always destroyed before
 * returning, so callers own only the cloned Icon.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

public static class ShellIcons
{
    private const uint SHGSI_ICON = 0x100;
    private const uint SHGSI_SMALLICON = 0x000000001;
    private const uint SHGSI_LARGEICON = 0x000000000;
    private const uint SHGSI_USEFILEATTRIBUTES = 0x00000010;

    public enum SHSTOCKICONID : uint
    {
        SIID_FOLDER = 3,
        SIID_FOLDEROPEN = 4,

        SIID_LOCK = 47,
        SIID_SHIELD = 77,
        SIID_KEY = 81,

        SIID_DESKTOPPC = 94,

        SIID_USER = 96
    }

    [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
    private static extern int SHGetStockIconInfo(SHSTOCKICONID siid, uint uFlags, ref SHSTOCKICONINFO psii);

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct SHSTOCKICONINFO
    {
        public uint cbSize;
        public IntPtr hIcon;
        public int iSysImageIndex;
        public int iIcon;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szPath;
    }

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool DestroyIcon(IntPtr hIcon);

    public static Icon GetStockIcon(SHSTOCKICONID stockId, bool smallIcon = true)
    {
        var sii = new SHSTOCKICONINFO();
        // The shell reads cbSize to learn which structure layout it was given, so it must be
        // filled in before the call.
        sii.cbSize = (uint)Marshal.SizeOf(typeof(SHSTOCKICONINFO));

        uint flags = SHGSI_ICON | (smallIcon ? SHGSI_SMALLICON : SHGSI_LARGEICON);
        // A nonzero HRESULT means the lookup failed; callers receive null and must handle it.
        int hr = SHGetStockIconInfo(stockId, flags, ref sii);
        if (hr != 0)
            return null;

        // Clone so we can safely destroy the handle
        Icon icon = null;
        try
        {
            // Icon.FromHandle does not take ownership of the handle, so only the clone may outlive
            // the DestroyIcon call below.
            icon = System.Drawing.Icon.FromHandle(sii.hIcon).Clone() as Icon;
        }
        catch
        {
            icon = null;
        }
        finally
        {
            DestroyIcon(sii.hIcon);
        }
        return icon;
    }
}
