using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace PelvoVo
{
    static class Program
    {
        /// <summary>
        /// The process's exit codes, read by the VPN client that started it.
        /// </summary>
        public const int TORNETOR_AUTH_SUCCEED = 0;
        public const int TORNETOR_AUTH_CANCELLED_BY_USER = 1;
        public const int TORNETOR_AUTH_TIMEOUT = 2;
        public const int TORNETOR_AUTH_NETWORK_UNAVAILABLE = 3;
        public const int TORNETOR_AUTH_CHANNEL_NOTREADY = 4;
        public const int TORNETOR_AUTH_SKIPPED = 5;

        /// <summary>
        /// Win32 access flag requesting a writable view of the mapping.
        /// </summary>
        internal const uint FILE_MAP_WRITE = 0x0002;

        public static string Description = "";
        public static string AuthObjectName = "";
        public static string RsaPinHint = "";
        public static string Username = "";
        public static int PasswordDaysToExpire = 0;
        /// <summary>
        /// Seconds left before the dialog gives up; the forms count it down.
        /// </summary>
        public static int Timeout = 60;
        /// <summary>
        /// The name of the file mapping that takes the result, also the encryption key.
        /// </summary>
        public static string Receiver = "";
        public static IntPtr ReceiverHandle = IntPtr.Zero;
        static string objectType = "";

        /// <summary>
        /// The kind of the object signed in to: sslvpn, ipsec or ztna.
        /// </summary>
        public static string GetObjectType()
        {
            return objectType;
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Logger.Logger.SetFile("PelvoVo.log");
            Logger.Log.Info("PelvoVo started with args='{0}'", String.Join(" ", args));

            bool changePass = false;
            int i = 0;
            // Each valued switch takes the argument after it.
            string Value() => ++i < args.Length ? args[i] : "";
            int Number(int fallback) => int.TryParse(Value(), out int number) ? number : fallback;

            for (; i < args.Length; i++)
            {
                string param = args[i];

                // When both dialog switches are given, the last one wins.
                if (param.Equals("--token", StringComparison.OrdinalIgnoreCase))
                    changePass = false;
                else if (param.Equals("--changepass", StringComparison.OrdinalIgnoreCase))
                    changePass = true;
                else if (param.Equals("--receiver", StringComparison.OrdinalIgnoreCase))
                    Receiver = Value();
                else if (param.Equals("--timeout", StringComparison.OrdinalIgnoreCase))
                    Timeout = Number(Timeout);
                else if (param.Equals("--description", StringComparison.OrdinalIgnoreCase))
                    Description = Value();
                else if (param.Equals("--name", StringComparison.OrdinalIgnoreCase))
                    AuthObjectName = Value();
                else if (param.Equals("--type", StringComparison.OrdinalIgnoreCase))
                    objectType = Value();
                else if (param.Equals("--pinhint", StringComparison.OrdinalIgnoreCase))
                    RsaPinHint = Value();
                else if (param.Equals("--username", StringComparison.OrdinalIgnoreCase))
                    Username = Value();
                else if (param.Equals("--days", StringComparison.OrdinalIgnoreCase))
                    PasswordDaysToExpire = Number(PasswordDaysToExpire);
                else
                    Logger.Logger.Write("PelvoVo", Logger.LogLevel.Warning, "Unrecognized parameter {0}", param);
            }

            ReceiverHandle = Win.Api.OpenFileMapping(FILE_MAP_WRITE, false, Receiver);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(changePass ? (Form)new FormChangePass() : new FormTokenAuth());
        }

        /// <summary>
        /// The text's entry in the resources for the current UI culture, else the text itself.
        /// </summary>
        public static string Translate(string text)
        {
            return Properties.Resources.ResourceManager.GetString(text, CultureInfo.CurrentUICulture) ?? text;
        }

        /// <summary>
        /// A high-quality scaled copy of the image.
        /// </summary>
        public static Image ResizeImage(Image image, int width, int height)
        {
            Bitmap result = new Bitmap(width, height);
            result.SetResolution(image.HorizontalResolution, image.VerticalResolution);
            using (Graphics graphics = Graphics.FromImage(result))
            {
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                graphics.DrawImage(image, 0, 0, width, height);
            }
            return result;
        }

        public static bool IsNetworkAvailable()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// AES with the SHA-256 of the key as its key; the random IV goes before the cipher text, all in Base64.
        /// </summary>
        public static string EncryptString(string text, byte[] key)
        {
            using (Aes aes = Aes.Create())
            using (SHA256 sha256 = SHA256.Create())
            {
                aes.Key = sha256.ComputeHash(key);
                aes.GenerateIV();
                using (MemoryStream stream = new MemoryStream())
                {
                    stream.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream crypto = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] plain = Encoding.UTF8.GetBytes(text);
                        crypto.Write(plain, 0, plain.Length);
                    }
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
        }

        /// <summary>
        /// Brings the dialog to the front and activates it.
        /// </summary>
        public static void ShowForm(Form form)
        {
            form.BringToFront();
            form.Activate();
        }

        /// <summary>
        /// Writes the text, encrypted with the receiver's name, into the receiver's mapping, as the token dialog does
        /// with the token.
        /// </summary>
        public static int WriteResult(string text)
        {
            IntPtr filePointer = Win.Api.MapViewOfFile(ReceiverHandle, FILE_MAP_WRITE, 0, 0, IntPtr.Zero);
            if (filePointer == IntPtr.Zero)
            {
                Logger.Log.Error("change password, Program.TORNETOR_AUTH_RESPOND_FAILED");
                return TORNETOR_AUTH_CHANNEL_NOTREADY;
            }

            byte[] bytes = Encoding.UTF8.GetBytes(EncryptString(text, Encoding.UTF8.GetBytes(Receiver)));
            Marshal.Copy(bytes, 0, filePointer, bytes.Length);
            Win.Api.UnmapViewOfFile(filePointer);
            Logger.Log.Info("Program.TORNETOR_AUTH_SUCCEED");
            return TORNETOR_AUTH_SUCCEED;
        }
    }
}
