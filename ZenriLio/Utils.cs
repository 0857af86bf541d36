using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Text;

namespace ZenriLio
{
  static class Utils
  {
    [DllImport("utilsdll.dll", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern bool reg_dec_string_to_bufferW(string szEncString, StringBuilder strRes, int length);

    const int ERROR_INSUFFICIENT_BUFFER = 122;
    const int ERROR_DECRYPTION_FAILED = 6001;

    /* Return the string from registry */
    public static string RegGetString(string key, string value)
    {
      // GetValue returns null for a missing key and the default for a missing value, so both
      // become an empty string.
      return (string)Registry.GetValue(key, value, "") ?? "";
    }

    /* Get a decrypted string from registry */
    public static string RegGetStringEnc(string key, string value)
    {
      /* Get the encrypted string */
      string encValue = (string)Registry.GetValue(key, value, "");

      /* In case the buffer is not enough, we will increase the size by 1024 next time in the loop, the first is 1KB */
      int size = 1024;
      StringBuilder plainText = new StringBuilder(size);

      /* Decrypt */
      while (true != reg_dec_string_to_bufferW(encValue, plainText, size))
      {
        var errorCode = Marshal.GetLastWin32Error();
        if (errorCode == ERROR_INSUFFICIENT_BUFFER)
        {
          size = size + 1024;
          plainText.Capacity = size;
        }
        else if (errorCode == ERROR_DECRYPTION_FAILED)
        {
          Logger.Logger.Write("ZenriLio", Logger.LogLevel.Error, "Failed to decrypt string at {0}\\{1}", key, value);
          return "";
        }
      }

      return plainText.ToString();
    }

    /* Return the integer value from registry, return 0 if error happens */
    public static int RegGetInt(string key, string value)
    {
      // A missing key or a value that is not a 32-bit integer both give 0.
      return Registry.GetValue(key, value, 0) as int? ?? 0;
    }

  }
}
