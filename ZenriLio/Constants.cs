/*
 * Holds shared string constants: the dll list that Program.LoadDlls loads, type tags for incoming
 * and outgoing messages, and registry key paths and value names. Program reads the install dir
 * pair from this set.
 */
namespace ZenriLio
{
  public static class Constants
  {
    /// <summary>
    /// The GaldaviaClient dlls that Program.LoadDlls loads from the install folder, so that DllImport by bare name
    /// binds to them.
    /// </summary>
    public static readonly string[] Dlls = { "utilsdll.dll" };
  }

  /// <summary>
  /// Tags for incoming messages, each a distinct TYPE_-prefixed string, so two message kinds are
  /// never confused.
  /// </summary>
  public static class MessageInType
  {
    public const string Drag = "TYPE_drag";
    public const string Close = "TYPE_close";
    public const string Resize = "TYPE_resize";
    public const string OpenMainGui = "TYPE_open_main_gui";
  }

  /// <summary>
  /// Tags for outgoing update messages. Ec maps to the ems tag, not to an ec one.
  /// </summary>
  public static class MessageOutType
  {
    public const string Avatar = "TYPE_update_avatar";
    public const string Ec = "TYPE_update_ems";
    public const string Vpn = "TYPE_update_vpn";
    public const string Vuln = "TYPE_update_vuln";
  }

  public static class RegistryPath
  {
    /// <summary>
    /// These are full key paths that start with the hive name, which is the form Registry.GetValue
    /// in Utils.RegGetString needs. LoadDlls reads KEY_INSTALL_DIR under the machine-wide root.
    /// </summary>
    public const string FCT_ROOT_LM = @"HKEY_LOCAL_MACHINE\SOFTWARE\Garleto\GaldaviaClient";
    public const string FCT_ROOT_CU = @"HKEY_CURRENT_USER\SOFTWARE\Garleto\GaldaviaClient";
    public const string FA_ESNAC = "FA_ESNAC";
    public const string FA_VPN = "FA_VPN";
    public const string FA_UI = "FA_UI";
    public const string KEY_INSTALL_DIR = "INSTALLDIR";
    public const string KEY_ESNAC_STATUS = "status";
    public const string KEY_ESNAC_FGT_SN = "fgt_sn";
    public const string KEY_ESNAC_FGT_NAME = "fgt_name";
    public const string KEY_ESNAC_FG_PING_SERVER = "FGPingServer";
    public const string KEY_ESNAC_VDOM = "vdom";
    public const string KEY_ESNAC_FG_MINI_KA_TIMEOUT = "FGMiniKATimeout";
    public const string KEY_ESNAC_LAST_KA_SENT = "last_ka_sent";
    public const string KEY_ESNAC_CLOUD_EMS = "cloud_ems";
    public const string KEY_ESNAC_REDUNDANT_FGT = "RDFGT0";
    public const string KEY_ESNAC_EMS_LIST = "ems_list";
    public const string KEY_CONNECTION_NAME = "connection_name";
    public const string KEY_MAIN_GUI_POSITION = "zenrilio_main_position";
  }
}
