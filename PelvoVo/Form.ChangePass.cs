/*
 * Shows a dialog for entering a new password twice and ends the whole process with an exit code
 * for every outcome instead of returning a dialog result. The constructor adds extra controls,
 * sets the first Ok state and the expiry text, and starts a one-second countdown that decrements
 * the shared Program.Timeout and exits when it reaches zero. Load then enlarges the fonts and lays
 * out the header before measuring it, so the measurement uses the final font. Every edit in either
 * password box runs UpdateButtonOk, and Ok, Skip, Cancel and a user close each call
 * Environment.Exit with their own code.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace PelvoVo
{
    public partial class FormChangePass : Form
    {
        /// <summary>
        /// Created and started in the constructor, so the countdown runs from construction rather
        /// than from when the form appears.
        /// </summary>
        private System.Windows.Forms.Timer CountdownTimer;
        /// <summary>
        /// Set in Load to whether the Segoe MDL2 Assets font is installed.
        /// </summary>
        private bool SegoeMDL2Assets;

        public FormChangePass()
        {
            InitializeComponent();

            Icon = Properties.Resources.logo;

            // With AutoSize the icon box takes the image's size, so its Right and Height decide
            // where the label goes: just right of the icon and centred on it vertically, e.g. a
            // 31-pixel icon and a 25-pixel label give an offset of (31 - 25) / 2 = 3.
            PictureBox passwordIcon1 = new PictureBox();
            this.Controls.Add(passwordIcon1);
            passwordIcon1.SizeMode = PictureBoxSizeMode.AutoSize;
            passwordIcon1.Image = Properties.Resources.password;
            passwordIcon1.Location = new System.Drawing.Point(labelPassword1.Left, labelPassword1.Top);
            labelPassword1.Location = new System.Drawing.Point(passwordIcon1.Right + 1, passwordIcon1.Top + (passwordIcon1.Height - labelPassword1.Height) / 2);

            PictureBox passwordIcon2 = new PictureBox();
            this.Controls.Add(passwordIcon2);
            passwordIcon2.SizeMode = PictureBoxSizeMode.AutoSize;
            passwordIcon2.Image = Properties.Resources.password;
            passwordIcon2.Location = new System.Drawing.Point(labelPassword2.Left, labelPassword2.Top);
            labelPassword2.Location = new System.Drawing.Point(passwordIcon2.Right + 1, passwordIcon2.Top + (passwordIcon2.Height - labelPassword2.Height) / 2);

            // The separator sits above the buttons by the same gap as the buttons' bottom margin:
            // with the designer values 613 - (692 - 668) = 589. It is one pixel high and as wide
            // as the window.
            System.Windows.Forms.Panel separator = new System.Windows.Forms.Panel();
            separator.Top = buttonOk.Top - (this.ClientSize.Height - buttonOk.Bottom);
            separator.Height = 1;
            separator.Width = this.Width;
            separator.BackColor = System.Drawing.Color.LightGray;
            separator.Dock = DockStyle.None;
            this.Controls.Add(separator);

            AcceptButton = buttonOk;

            // Both boxes are still empty here, so UpdateButtonOk starts with Ok disabled and the
            // empty-password message shown.
            UpdateWindowText();
            UpdateButtonOk();

            // These come on top of the TextChanged handlers wired in InitializeComponent; both
            // events lead to UpdateButtonOk, which only recomputes state, so repeated calls give
            // the same result.
            textBoxPassword1.EditboxTextChanged += new Toolbox.ButtonTextBox.EventHandler(this.textBoxPassword_TextChanged);
            textBoxPassword2.EditboxTextChanged += new Toolbox.ButtonTextBox.EventHandler(this.textBoxPassword_TextChanged);

            labelUsername.Text = "VPN Username: " + Program.Username;

            // Zero hides the expiry note and disables Skip, leaving only a new password or
            // cancelling.
            if (Program.PasswordDaysToExpire == 0)
            {
                labelExpireInfo.Visible = false;
                buttonSkip.Enabled = false;
            }
            else
            {
                // Values above 1 use the plural text, e.g. 5 gives "expire in 5 days"; every other
                // nonzero value, including 1, shows the fixed one-day text.
                if(Program.PasswordDaysToExpire > 1)
                {
                    labelExpireInfo.Text = String.Format("Your password will expire in {0} days. Please provide a new one.", Program.PasswordDaysToExpire);
                }
                else
                {
                    labelExpireInfo.Text = "Your password will expire in 1 day. Please provide a new one";
                }
            }

            // A Windows Forms timer raises Tick on the UI thread, so CountdownTimer_Tick can
            // update the title directly.
            CountdownTimer = new System.Windows.Forms.Timer();
            CountdownTimer.Interval = 1000;
            CountdownTimer.Tick += new System.EventHandler(this.CountdownTimer_Tick);
            CountdownTimer.Start();
        }

        private void FormChangePass_Load(object sender, EventArgs e)
        {
            // Fonts are enlarged first because the header text is measured further down with
            // labelInfo's font.
            AdjustControlFont();

            this.DoubleBuffered = true;

            float dpiX;
            using (System.Drawing.Graphics graphics = this.CreateGraphics())
                dpiX = graphics.DpiX / 96.0F;

            // Only the first password box's button font changes when the font is installed.
            SegoeMDL2Assets = FontExists("Segoe MDL2 Assets");
            if (SegoeMDL2Assets)
            {
                textBoxPassword1.ButtonFont = new System.Drawing.Font("Segoe MDL2 Assets", 9.5f);
            }

            pictureBoxLogo.Image = Program.ResizeImage(pictureBoxLogo.Image, pictureBoxLogo.Height, pictureBoxLogo.Height);
            // labelInfo starts right of the logo with a gap equal to labelUsername's left margin
            // and a quarter of the logo's height below its top. Its width leaves a right margin
            // equal to the logo's left margin, and it becomes three times its current height.
            // AutoSize is turned off so the text wraps inside this fixed box.
            labelInfo.Location = new System.Drawing.Point(pictureBoxLogo.Right + labelUsername.Left, pictureBoxLogo.Top + pictureBoxLogo.Height / 4);
            labelInfo.Size = new System.Drawing.Size(ClientSize.Width - labelInfo.Left - pictureBoxLogo.Left, labelInfo.Height * 3);
            labelInfo.AutoSize = false;

            // This replaces the countdown title set in the constructor; the next tick restores the
            // suffix through UpdateWindowText.
            this.Text = Program.Description;

            // With an object name the header is a prefix plus that name, "ZTNA: " when
            // GetObjectType returns "ztna" and "VPN: " for anything else; without one it shows the
            // description.
            if (Program.AuthObjectName.Length > 0)
            {
                labelInfo.Text = Program.GetObjectType() == "ztna" ? "ZTNA: " : "VPN: ";
                labelInfo.Text += Program.AuthObjectName;
            }
            else
            {
                labelInfo.Text = Program.Description;
            }

            System.Drawing.Size preferredSize = System.Windows.Forms.TextRenderer.MeasureText(labelInfo.Text, labelInfo.Font, new System.Drawing.Size(labelInfo.Width, int.MaxValue), TextFormatFlags.NoPrefix | TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);

            // If the wrapped text needs more height, the label grows and labelUsername and both
            // password rows move down by the same amount; the expiry and error labels and the
            // buttons keep their places.
            if (preferredSize.Height > labelInfo.Height)
            {
                int delta = preferredSize.Height - labelInfo.Height;
                labelInfo.Height = preferredSize.Height;
                labelUsername.Top += delta;
                labelPassword1.Top += delta;
                textBoxPassword1.Top += delta;
                labelPassword2.Top += delta;
                textBoxPassword2.Top += delta;
            }
        }

        private void AdjustControlFont()
        {
            // Builds new fonts scaled from the current ones, 1.25 times for the header and 1.125
            // times for both password boxes; each call scales them again.
            labelInfo.Font = new System.Drawing.Font(labelInfo.Font.FontFamily, labelInfo.Font.Size * 1.25F, labelInfo.Font.Style);
            textBoxPassword1.Font = new System.Drawing.Font(textBoxPassword1.Font.FontFamily, textBoxPassword1.Font.Size * 1.125F, textBoxPassword1.Font.Style);
            textBoxPassword2.Font = new System.Drawing.Font(textBoxPassword2.Font.FontFamily, textBoxPassword2.Font.Size * 1.125F, textBoxPassword2.Font.Style);
        }

        private static bool FontExists(string fontName)
        {
            // Family names are compared with exact, case-sensitive string equality.
            using (System.Drawing.Text.InstalledFontCollection fonts = new System.Drawing.Text.InstalledFontCollection())
                return fonts.Families.Any(f => f.Name == fontName);
        }

        private void UpdateWindowText()
        {
            string text = Program.Description;
            // The seconds suffix appears only at 30 or fewer, e.g. 30 gives " (30 seconds)" and 1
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
            // The title is refreshed before the zero check, and the process exits on the tick that
            // brings the count to exactly zero.
            Program.Timeout--;
            UpdateWindowText();
            if (Program.Timeout == 0)
            {
                Logger.Log.Info("Program.TORNETOR_AUTH_TIMEOUT");
                Environment.Exit(Program.TORNETOR_AUTH_TIMEOUT);
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The exit code is whatever Program.WriteResult returns for the new password.
            if (textBoxPassword1.Text == textBoxPassword2.Text)
            {
                Environment.Exit(Program.WriteResult(textBoxPassword1.Text));
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Logger.Log.Info("Program.TORNETOR_AUTH_CANCELLED_BY_USER");
            Environment.Exit(Program.TORNETOR_AUTH_CANCELLED_BY_USER);
        }

        private void UpdateButtonOk()
        {
            // A mismatch is reported before emptiness, e.g. "abc" and "" give the mismatch message
            // while two empty boxes give the empty message. Ok is enabled only when both boxes are
            // non-empty and equal.
            bool password_edit1 = textBoxPassword1.Text.Length > 0;
            bool password_edit2 = textBoxPassword2.Text.Length > 0;
            bool password_match = textBoxPassword1.Text == textBoxPassword2.Text;
            if (!password_match)
            {
                labelPasswordError.Text = "The password fields do not match.";
            }
            else if (!(password_edit1 && password_edit2))
            {
                labelPasswordError.Text = "The password should not be empty.";
            }
            else
            {
                labelPasswordError.Text = "";
            }
            buttonOk.Enabled = (password_edit1 && password_edit2) && password_match;
        }

        private void textBoxPassword_TextChanged(object sender, EventArgs e)
        {
            UpdateButtonOk();
        }

        private void FormChangePass_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user exits with the cancel code; closes for other reasons
            // continue normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                Logger.Log.Info("Program.TORNETOR_AUTH_CANCELLED_BY_USER");
                Environment.Exit(Program.TORNETOR_AUTH_CANCELLED_BY_USER);
            }
        }

        private void FormChangePass_Shown(object sender, EventArgs e)
        {
            // Focus moves to the first password box after Program.ShowForm runs.
            Program.ShowForm(this);
            textBoxPassword1.Focus();
        }

        private void buttonSkip_Click(object sender, EventArgs e)
        {
            Logger.Log.Info("Program.TORNETOR_AUTH_SKIPPED");
            Environment.Exit(Program.TORNETOR_AUTH_SKIPPED);
        }
    }
}
