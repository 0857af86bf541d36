/*
 * Shows a dialog that asks for a token and hands it to another process through a shared memory
 * mapping, ending the whole process with an exit code for every outcome. The constructor
 * translates the designer strings, and Load enlarges fonts, lays out the header from the object
 * name and PIN hint, and starts a one-second countdown on the shared Program.Timeout. Each tick
 * also ends the process when the network is unavailable. Connect encrypts the token, writes it
 * into the mapped view and exits with a success or channel-not-ready code, while Cancel and a user
 * close exit with the cancel code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace PelvoVo
{
    public partial class FormTokenAuth : Form
    {
        /// <summary>
        /// Win32 access flag asking MapViewOfFile for a writable view.
        /// </summary>
        private const uint FILE_MAP_WRITE = 0x0002;

        /// <summary>
        /// Created and started at the end of Load, so the countdown begins when the form loads.
        /// </summary>
        System.Windows.Forms.Timer CountdownTimer;
        private bool SegoeMDL2Assets;

        /// <summary>
        /// Used by both Load and UpdateWindowText, so the title always starts with the translated
        /// description.
        /// </summary>
        private string GenerateFormText()
        {
            return Program.Translate(Program.Description);
        }

        private static bool FontExists(string fontName)
        {
            using (System.Drawing.Text.InstalledFontCollection fonts = new System.Drawing.Text.InstalledFontCollection())
                return fonts.Families.Any(f => f.Name == fontName);
        }

        private void AdjustControlFont()
        {
            labelInfo.Font = new System.Drawing.Font(labelInfo.Font.FontFamily, labelInfo.Font.Size * 1.25F, labelInfo.Font.Style);
            textBoxToken.Font = new System.Drawing.Font(textBoxToken.Font.FontFamily, textBoxToken.Font.Size * 1.125F, textBoxToken.Font.Style);
        }

        /// <summary>
        /// Runs right after InitializeComponent, so the designer texts are the keys passed to
        /// Program.Translate; labelInfo's text is replaced again in Load.
        /// </summary>
        private void TranslateStrings()
        {
            buttonOk.Text = Program.Translate(buttonOk.Text);
            buttonCancel.Text = Program.Translate(buttonCancel.Text);
            labelInfo.Text = Program.Translate(labelInfo.Text);
            labelToken.Text = Program.Translate(labelToken.Text);
        }

        public FormTokenAuth()
        {
            InitializeComponent();

            TranslateStrings();

            // Sets the label's icon glyph and size and lets the label size itself to its content.
            labelToken.Icon = "\uE75F";
            labelToken.IconSize = 10F;
            labelToken.AutoSize = true;
        }

        private void FormTokenAuth_Load(object sender, EventArgs e)
        {
            // Fonts are enlarged before the header is measured further down.
            AdjustControlFont();

            this.DoubleBuffered = true;

            float dpiX;
            using (System.Drawing.Graphics graphics = this.CreateGraphics())
                dpiX = graphics.DpiX / 96.0F;

            SegoeMDL2Assets = FontExists("Segoe MDL2 Assets");

            pictureBoxLogo.Image = Program.ResizeImage(pictureBoxLogo.Image, pictureBoxLogo.Height, pictureBoxLogo.Height);
            // labelInfo starts right of the logo with a gap equal to labelToken's left margin, a
            // quarter of the logo's height below its top, with a right margin equal to the logo's
            // left margin and three times its height; AutoSize is then turned off so text wraps
            // inside.
            labelInfo.Location = new System.Drawing.Point(pictureBoxLogo.Right + labelToken.Left, pictureBoxLogo.Top + pictureBoxLogo.Height / 4);
            labelInfo.Size = new System.Drawing.Size(ClientSize.Width - labelInfo.Left - pictureBoxLogo.Left, labelInfo.Height * 3);
            labelInfo.AutoSize = false;

            this.Text = GenerateFormText();
            // Puts the object name and the PIN hint on separate lines, dropping either when null
            // or empty; a name without a hint gives one line and neither gives empty text.
            var infoLines = new List<string>{ Program.AuthObjectName, Program.RsaPinHint };
            infoLines.RemoveAll(s => string.IsNullOrEmpty(s));
            labelInfo.Text = String.Join("\n", infoLines);
            System.Drawing.Size preferredSize = System.Windows.Forms.TextRenderer.MeasureText(labelInfo.Text, labelInfo.Font, new System.Drawing.Size(labelInfo.Width, int.MaxValue), TextFormatFlags.NoPrefix | TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
            // If the wrapped text needs more height, the label grows and the token label and box
            // move down by the same amount; the buttons stay put.
            if (preferredSize.Height > labelInfo.Height)
            {
                int delta = preferredSize.Height - labelInfo.Height;
                labelInfo.Height = preferredSize.Height;
                textBoxToken.Top += delta;
                labelToken.Top += delta;
            }

            // Added on top of the designer's TextChanged handler; both events run UpdateButtons.
            textBoxToken.EditboxTextChanged += new Toolbox.ButtonTextBox.EventHandler(this.textBoxToken_TextChanged);

            System.Windows.Forms.Panel separator = new System.Windows.Forms.Panel();
            // With the designer values the separator's top is 613 - 28 = 585; it is one pixel high
            // and as wide as the window.
            separator.Top = buttonOk.Top - pictureBoxLogo.Top;
            separator.Height = 1;
            separator.Width = this.Width;
            separator.BackColor = System.Drawing.Color.LightGray;
            separator.Dock = DockStyle.None;
            this.Controls.Add(separator);

            AcceptButton = buttonOk;

            // Starts disabled because the token box is empty.
            buttonOk.Enabled = false;

            UpdateWindowText();

            CountdownTimer = new System.Windows.Forms.Timer();
            CountdownTimer.Interval = 1000;
            CountdownTimer.Tick += new System.EventHandler(this.CountdownTimer_Tick);
            CountdownTimer.Start();
        }

        private void UpdateWindowText()
        {
            string text = GenerateFormText();
            // The seconds suffix appears only at 30 or fewer, e.g. 2 gives " (2 seconds)" and 1
            // gives " (1 second)".
            if (Program.Timeout <= 30)
            {
                string secondsText = Program.Timeout > 1 ? Program.Translate("seconds") : Program.Translate("second");
                text += String.Format(" ({0} {1})", Program.Timeout, secondsText);
            }
            this.Text = text;
        }

        private void CountdownTimer_Tick(object sender, EventArgs e)
        {
            // The zero check comes before the title update, so the exit happens without a zero
            // countdown being shown; every remaining tick then checks network availability and
            // exits with its own code when it is missing.
            Program.Timeout--;
            if (Program.Timeout == 0)
            {
                Logger.Log.Info("Program.TORNETOR_AUTH_TIMEOUT");
                Environment.Exit(Program.TORNETOR_AUTH_TIMEOUT);
            }
            UpdateWindowText();

            // Check if network exists for connection
            if (!Program.IsNetworkAvailable())
            {
                // if the network doesn't exist then exit app
                Environment.Exit(Program.TORNETOR_AUTH_NETWORK_UNAVAILABLE);
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            int result = Program.TORNETOR_AUTH_SUCCEED;

            // Maps a view of the mapping behind Program.ReceiverHandle; a zero byte count maps it
            // from offset 0 to its end. When mapping fails nothing is written and the exit code
            // becomes the channel-not-ready code.
            IntPtr filePointer = Win.Api.MapViewOfFile(Program.ReceiverHandle, FILE_MAP_WRITE, 0, 0, IntPtr.Zero);
            if (filePointer == IntPtr.Zero)
            {
                Logger.Log.Error("simple auth, Program.TORNETOR_AUTH_RESPOND_FAILED");
                result = Program.TORNETOR_AUTH_CHANNEL_NOTREADY;
            }
            else
            {
                // The token is encrypted with the UTF-8 bytes of Program.Receiver as key, and
                // exactly the UTF-8 bytes of the result are copied to the start of the view before
                // it is unmapped.
                string token = Program.EncryptString(textBoxToken.Text, Encoding.UTF8.GetBytes(Program.Receiver));

                byte[] bytes = Encoding.UTF8.GetBytes(token);
                System.Runtime.InteropServices.Marshal.Copy(bytes, 0, filePointer, bytes.Length);
                Win.Api.UnmapViewOfFile(filePointer);
                Logger.Log.Info("Program.TORNETOR_AUTH_SUCCEED");
            }

            // Both branches end the process here with the chosen code.
            Environment.Exit(result);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Logger.Log.Info("Program.TORNETOR_AUTH_CANCELLED_BY_USER");
            Environment.Exit(Program.TORNETOR_AUTH_CANCELLED_BY_USER);
        }

        private void UpdateButtons()
        {
            // Any non-empty token enables Connect.
            buttonOk.Enabled = textBoxToken.Text.Length > 0;
        }

        private void textBoxToken_TextChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void FormTokenAuth_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user exits with the cancel code; other close reasons continue
            // normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                Logger.Log.Info("Program.TORNETOR_AUTH_CANCELLED_BY_USER");
                Environment.Exit(Program.TORNETOR_AUTH_CANCELLED_BY_USER);
            }
        }

        private void FormTokenAuth_Shown(object sender, EventArgs e)
        {
            // Focus moves to the token box after Program.ShowForm runs.
            Program.ShowForm(this);
            textBoxToken.SetFocus();
        }
    }
}
