using System;
using System.Runtime.InteropServices;

namespace PelvoVo.Win
{
    /// <summary>
    /// kernel32 calls for the receiver's named file mapping.
    /// </summary>
    static class Api
    {
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr OpenFileMapping(uint dwDesiredAccess, bool bInheritHandle, string lpName);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr MapViewOfFile(IntPtr hFileMappingObject, uint dwDesiredAccess, uint dwFileOffsetHigh, uint dwFileOffsetLow, IntPtr dwNumberOfBytesToMap);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool UnmapViewOfFile(IntPtr lpBaseAddress);
    }
}

namespace PelvoVo.UtilsDll
{
    /// <summary>
    /// Calls into the GaldaviaClient's utilsdll.
    /// </summary>
    static class Api
    {
        /// <summary>
        /// Lists the certificates the tunnel may use, as JSON with the arrays user, computer and smartcard.
        /// </summary>
        [DllImport("utilsdll.dll", CharSet = CharSet.Auto)]
        public static extern string Certificates_EnumTunnelCerts(string tunnelName, int isSslvpn, int maxCount, int flags);
    }
}
