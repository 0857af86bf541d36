/*
 * Drives the PelvoVo token and password-change dialogs and its result channel within the test
 * process. Each form test shows a form, reads its private controls by reflection, sets their text
 * and checks the enabled states and messages that follow. It then stops the countdown and disposes
 * the form rather than closing it. Program keeps static state (Timeout, Receiver, ReceiverHandle,
 * PasswordDaysToExpire) that the tests set directly. The WriteResult test backs a named mapping
 * with a file in /dev/shm and decrypts what lands there.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using PelvoVo;
using Xunit;

namespace Security.Tests
{
    public class PelvoVoTests
    {
        public PelvoVoTests()
        {
            // The countdowns must not run out while a test pumps messages.
            Program.Timeout = int.MaxValue;
        }

        /// <summary>
        /// Reads a private instance field. A wrong name gives a null FieldInfo and so an exception,
        /// and a field of another type makes the cast throw.
        /// </summary>
        static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Stops the form's countdown and throws the form away without closing it, which would end the process.
        /// </summary>
        static void Discard(Form form)
        {
            Field<Timer>(form, "CountdownTimer").Dispose();
            form.Dispose();
        }

        [Fact]
        public void TokenConnectIsEnabledOnlyWithToken()
        {
            var form = new FormTokenAuth();
            form.Show();
            var token = Field<Toolbox.ButtonTextBox>(form, "textBoxToken");
            var connect = Field<Button>(form, "buttonOk");
            Assert.False(connect.Enabled);

            // Connect starts disabled with the box empty, any text enables it, and clearing the
            // text disables it again.
            token.Text = "123456";
            Assert.True(connect.Enabled);
            token.Text = "";
            Assert.False(connect.Enabled);
            Discard(form);
        }

        [Fact]
        public void WriteResultLeavesEncryptedTextInReceiver()
        {
            string receiver = "pelvovo-test-" + Guid.NewGuid().ToString("N");
            // OpenFileMapping below opens the mapping by this name. The 4096 zero bytes of this
            // file hold the written text, and the trailing zeros are trimmed when it is read back.
            string path = Path.Combine("/dev/shm", receiver);
            File.WriteAllBytes(path, new byte[4096]);
            try
            {
                Program.Receiver = receiver;
                Program.ReceiverHandle = PelvoVo.Win.Api.OpenFileMapping(Program.FILE_MAP_WRITE, false, receiver);
                Assert.Equal(Program.TORNETOR_AUTH_SUCCEED, Program.WriteResult("n3w pässword"));

                // The receiver holds Base64 text. Its first 16 decoded bytes are the IV and the
                // rest is the ciphertext.
                byte[] data = Convert.FromBase64String(Encoding.UTF8.GetString(File.ReadAllBytes(path)).TrimEnd('\0'));
                using (Aes aes = Aes.Create())
                using (SHA256 sha256 = SHA256.Create())
                {
                    // The key is the SHA-256 hash of the receiver name, 32 bytes long, used with
                    // the default AES mode (CBC) and padding (PKCS7).
                    aes.Key = sha256.ComputeHash(Encoding.UTF8.GetBytes(receiver));
                    byte[] iv = new byte[16];
                    Array.Copy(data, iv, 16);
                    aes.IV = iv;
                    byte[] plain = aes.CreateDecryptor().TransformFinalBlock(data, 16, data.Length - 16);
                    Assert.Equal("n3w pässword", Encoding.UTF8.GetString(plain));
                }

                // Without an open handle, WriteResult reports the channel as not ready instead of
                // writing.
                Program.ReceiverHandle = IntPtr.Zero;
                Assert.Equal(Program.TORNETOR_AUTH_CHANNEL_NOTREADY, Program.WriteResult("lost"));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ChangePassOkNeedsTwoMatchingPasswords()
        {
            var form = new FormChangePass();
            form.Show();
            var password1 = Field<Toolbox.ButtonTextBox>(form, "textBoxPassword1");
            var password2 = Field<Toolbox.ButtonTextBox>(form, "textBoxPassword2");
            var error = Field<Label>(form, "labelPasswordError");
            var ok = Field<Button>(form, "buttonOk");
            // Empty fields already count as an error before any typing, so OK starts disabled.
            Assert.Equal("The password should not be empty.", error.Text);
            Assert.False(ok.Enabled);

            password1.Text = "s3cret";
            password2.Text = "s3cre";
            Assert.Equal("The password fields do not match.", error.Text);
            Assert.False(ok.Enabled);

            // Only two equal, non-empty passwords clear the message and enable OK.
            password2.Text = "s3cret";
            Assert.Equal("", error.Text);
            Assert.True(ok.Enabled);
            Discard(form);
        }

        /// <summary>
        /// A null notice means the label must be hidden and Skip disabled; one day takes the
        /// singular "day" wording.
        /// </summary>
        [Theory]
        [InlineData(0, null)]
        [InlineData(1, "Your password will expire in 1 day. Please provide a new one")]
        [InlineData(5, "Your password will expire in 5 days. Please provide a new one.")]
        public void ExpiryNoticeAndSkipFollowDaysToExpire(int days, string notice)
        {
            // The value is set before the form is built, since the form uses it by the time it is
            // shown.
            Program.PasswordDaysToExpire = days;
            var form = new FormChangePass();
            form.Show();
            var expireInfo = Field<Label>(form, "labelExpireInfo");
            Assert.Equal(notice != null, expireInfo.Visible);
            Assert.Equal(notice != null, Field<Button>(form, "buttonSkip").Enabled);
            if (notice != null)
                Assert.Equal(notice, expireInfo.Text);
            Discard(form);
        }

        [Fact]
        public void StockIconsComeInSmallAndLargeSizes()
        {
            using (Icon small = ShellIcons.GetStockIcon(ShellIcons.SHSTOCKICONID.SIID_LOCK))
            using (Icon large = ShellIcons.GetStockIcon(ShellIcons.SHSTOCKICONID.SIID_LOCK, false))
            {
                Assert.Equal(new Size(16, 16), small.Size);
                Assert.Equal(new Size(32, 32), large.Size);
            }
        }
    }
}
