/*
 * Supplies WinForms building blocks. Buttons never show focus cues or take tab focus. A label
 * pairs a symbol-font glyph with text, and its layout is recomputed after every property change. A
 * bordered text box has an embedded button, and its single-line editor forwards events through the
 * container. CertHelper asks a native helper for JSON describing the tunnel certificates. It then
 * keeps only the certificates whose thumbprints appear in the requested category.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Windows.Forms;

namespace Toolbox
{
    /// <summary>
    /// Returning false from ShowFocusCues stops the focus rectangle from being drawn, even when
    /// focus arrives by mouse or from code.
    /// </summary>
    public class NoFocusButton : Button
    {
        protected override bool ShowFocusCues { get { return false; } }

        public NoFocusButton() : base()
        {
            TabStop = false;   // prevents TAB selection
        }
    }

    public class FlatButton : NoFocusButton
    {
        public FlatButton() : base()
        {
            TabStop = false;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            // The hover and pressed colours copy BackColor at construction time. If BackColor is
            // changed later, these keep the old colour.
            FlatAppearance.MouseOverBackColor = BackColor;
            FlatAppearance.MouseDownBackColor = BackColor;
        }

        /// <summary>
        /// These overrides do not call base, so the MouseEnter and MouseLeave events are never
        /// raised for this button.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
        }

        protected override void OnMouseLeave(EventArgs e)
        {
        }
    }

    /// <summary>
    /// Places an icon glyph label at the left and a text label to its right, with their bottoms
    /// aligned. Only the icon label is sized from the symbol font.
    /// </summary>
    public class TextIconLabel : Control
    {
        bool autoSize;
        Label icon = new Label();
        Label info = new Label();
        /// <summary>
        /// Checked once in the constructor. When false, the icon is hidden, the Icon setter is
        /// ignored and the text starts at x = 0.
        /// </summary>
        bool SegoeMDL2Assets = false;

        public TextIconLabel() : base()
        {
            TabStop = false;
            using (InstalledFontCollection ifc = new InstalledFontCollection())
                SegoeMDL2Assets = ifc.Families.Any((f) => f.Name == "Segoe MDL2 Assets");

            // The font is assigned even when it is not installed. Relayout then hides the icon
            // rather than showing substitute glyphs.
            icon.Font = new Font("Segoe MDL2 Assets", icon.Font.Size);
            info.Font = this.Font;

            icon.AutoSize = info.AutoSize = true;
            icon.Location = info.Location = new Point(0, 0);

            Controls.Add(icon);
            Controls.Add(info);
            Relayout();
        }

        /// <summary>
        /// For example, an icon of 20x24 and text of 50x17 put the text at (20, 7). With AutoSize
        /// on, the control becomes 70x24. The vertical offset still uses icon.Height when the icon
        /// is hidden.
        /// </summary>
        void Relayout()
        {
            int width = icon.Width;
            int height = icon.Height;
            if (!SegoeMDL2Assets)
            {
                icon.Visible = false;
                width = 0;
            }
            if (autoSize)
                Size = new Size(width + info.Width, Math.Max(icon.Height, info.Height));
            // y = icon.Height - info.Height bottom-aligns the text. This becomes negative when the
            // text is taller than the icon.
            info.Location = new Point(width, icon.Height - info.Height);
        }

        public override string Text
        {
            get
            {
                return info.Text;
            }
            set
            {
                info.Text = value;
                Relayout();
            }
        }
        public string Icon
        {
            get
            {
                return icon.Text;
            }
            set
            {
                // Without the symbol font the value is dropped, so the getter keeps returning the
                // previous icon text.
                if (SegoeMDL2Assets)
                {
                    icon.Text = value;
                    Relayout();
                }
            }
        }
        public float IconSize
        {
            get
            {
                return icon.Font.Size;
            }
            set
            {
                icon.Font = new Font("Segoe MDL2 Assets", value);
                Relayout();
            }
        }
        public override Font Font
        {
            get
            {
                return info.Font;
            }
            set
            {
                info.Font = value;
                // The glyph size follows the text font size, which replaces any earlier IconSize
                // value.
                icon.Font = new Font("Segoe MDL2 Assets", value.Size);
                Relayout();
            }
        }
        /// <summary>
        /// Kept in a private field, so base AutoSize sizing is bypassed and only Relayout applies
        /// it.
        /// </summary>
        public override bool AutoSize
        {
            get
            {
                return this.autoSize;
            }
            set
            {
                this.autoSize = value;
                Relayout();
            }
        }
    }

    /// <summary>
    /// Composes a borderless multiline TextBox and a flat button inside a control that paints its
    /// own one-pixel border. Child events are re-raised with this control as the sender.
    /// </summary>
    public class ButtonTextBox : Control
    {
        /// <summary>
        /// This delegate hides System.EventHandler inside the class, so ButtonClick and
        /// EditboxTextChanged use this type.
        /// </summary>
        public delegate void EventHandler(object sender, EventArgs e);
        public event EventHandler ButtonClick;
        public event MouseEventHandler ButtonMouseDown;
        public event MouseEventHandler ButtonMouseUp;
        public event EventHandler EditboxTextChanged;

        TextBox editbox = new TextBox();
        NoFocusButton button = new NoFocusButton();
        Color borderColor = Color.Gray;

        public ButtonTextBox()
        {
            // Multiline lets the Font setter give the editor an explicit height, which a
            // single-line TextBox does not allow. The newline filter below keeps the content to
            // one line.
            editbox.Multiline = true;
            editbox.BorderStyle = BorderStyle.None;
            Controls.Add(editbox);

            button.Enabled = false;
            button.TabStop= false;
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.Enabled = false;
            Controls.Add(button);

            Paint += ButtonTextBox_Paint;
            SizeChanged += ButtonTextBox_SizeChanged;

            button.Click += button_Click;
            button.MouseDown += button_MouseDown;
            button.MouseUp += button_MouseUp;
            editbox.PreviewKeyDown += Edit_PreviewKeyDown;
            // Handlers run in subscription order. Pasting "abc\r\ndef" therefore raises
            // EditboxTextChanged with the full text first. The filter then cuts it to "abc", which
            // raises TextChanged again. On that second pass no newline is found.
            editbox.TextChanged += Editbox_TextChanged;

            // filter editbox paste cliboard data that contain newlines
            editbox.TextChanged += (s, e) =>
            {
                var t = editbox.Text;
                int idx = t.IndexOfAny(new char[] { '\r', '\n' });
                if (idx >= 0)
                {
                    editbox.Text = t.Substring(0, idx);
                    editbox.SelectionStart = editbox.Text.Length;
                }
            };

            // Focus moving between the children or the container must repaint the border, because
            // its colour depends on focus.
            editbox.Enter += Child_EnterOrLeave;
            editbox.Leave += Child_EnterOrLeave;
            button.Enter += Child_EnterOrLeave;
            button.Leave += Child_EnterOrLeave;
            this.Enter += Child_EnterOrLeave;
            this.Leave += Child_EnterOrLeave;

            SetStyle(ControlStyles.Selectable, true);       // allows parent to set focus via SetFocus/Focus
            this.TabStop = false;                           // but doesnt allow focus via tab
        }

        void Child_EnterOrLeave(object sender, EventArgs e)
        {
            this.Invalidate();
        }
        private void ButtonTextBox_Paint(object sender, PaintEventArgs e)
        {
            // Any of the three having focus draws the border dark blue. Otherwise the BorderColor
            // property is used.
            Color borderColor = (editbox.Focused || button.Focused || Focused) ? Color.DarkBlue : this.borderColor;
            using (Pen pen = new Pen(borderColor, 1.0f))
            {
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }
        /// <summary>
        /// Sizes the button from its image, or makes it square at Height - 2 when it only has text.
        /// It is placed 3 pixels from the right edge and centred vertically. The editor fills the
        /// space from x = 5 up to 5 pixels before the button. For example, Height 26 with text and
        /// Width 200 puts a 24x24 button at (173, 1) and gives the editor a width of 168. With
        /// neither image nor text, a 1x1 button keeps the editor almost full width.
        /// </summary>
        private void RelayoutChildren()
        {
            int buttonWidth = 0;
            int buttonHeight = 0;
            int margin = 3;

            if (this.ButtonImage != null)
            {
                buttonWidth = ButtonImage.Width;
                buttonHeight = ButtonImage.Height;
            }
            else if (button.Text != null && button.Text.Length > 0)
                buttonWidth = buttonHeight = (this.Height - 2);
            else
                buttonWidth = buttonHeight = 1;

            button.Size = new Size(buttonWidth, buttonHeight);
            button.Location = new Point(Width - buttonWidth - margin, (Height - buttonHeight) / 2);
            // The right margin for the button is 3, but the editor uses 5 on both sides.
            margin = 5;
            editbox.Width = button.Left - margin;
            editbox.Location = new Point(margin, (Height - editbox.Height) / 2 + 1);
        }

        private void ButtonTextBox_SizeChanged(object sender, EventArgs e)
        {
            RelayoutChildren();
        }
        private void Edit_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // enter key pressed?
            if (e.KeyCode == Keys.Enter && this.ButtonClick != null)
                this.ButtonClick(this, null);
        }
        private void Editbox_TextChanged(object sender, EventArgs e)
        {
            if (this.EditboxTextChanged != null)
                this.EditboxTextChanged(this, e);
        }
        void button_Click(object sender, EventArgs e)
        {
            // Focus returns to the editor before subscribers run, so they can rely on it being
            // focused.
            editbox.Focus();
            if (this.ButtonClick != null)
                this.ButtonClick(this, null);
        }
        void button_MouseDown(object sender, EventArgs e)
        {
            if (this.ButtonMouseDown != null)
                this.ButtonMouseDown(this, null);
        }
        void button_MouseUp(object sender, EventArgs e)
        {
            if (this.ButtonMouseUp != null)
                this.ButtonMouseUp(this, null);
        }
        public char PasswordChar
        {
            get
            {
                return editbox.PasswordChar;
            }
            set
            {
                editbox.PasswordChar = value;
            }
        }
        public bool ReadOnly
        {
            get
            {
                return editbox.ReadOnly;
            }
            set
            {
                editbox.ReadOnly = value;
            }
        }

        /// <summary>
        /// This is the same condition that RelayoutChildren uses to size the button. The button is
        /// enabled only when it has an image or text.
        /// </summary>
        static bool IsButtonVisible(ButtonTextBox btb)
        {
            return (btb.ButtonImage != null) || (btb.button.Text != null && btb.button.Text.Length > 0);
        }
        public Size ButtonSize
        {
            get
            {
                return this.button.Size;
            }
        }
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                editbox.Font = value;
                // The editor height is the measured height of one line plus 2. The control is made
                // 6 pixels taller than that. The resize raises SizeChanged, which re-runs
                // RelayoutChildren.
                editbox.Height = TextRenderer.MeasureText("A", Font).Height + 2;
                this.Size = new Size(this.Size.Width, editbox.Height + 6);
            }
        }
        public override string Text
        {
            get
            {
                return editbox.Text;
            }
            set
            {
                editbox.Text = value;
            }
        }
        public string ButtonText
        {
            get
            {
                return button.Text;
            }
            set
            {
                button.Text = value;
                button.Enabled = IsButtonVisible(this);
                RelayoutChildren();
            }
        }
        public Font ButtonFont
        {
            get
            {
                return button.Font;
            }
            set
            {
                button.Font = value;
            }
        }
        public Image ButtonImage
        {
            get
            {
                return button.Image;
            }
            set
            {
                button.Image = value;
                button.Enabled = IsButtonVisible(this);
                RelayoutChildren();
            }
        }
        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                // No repaint is requested here, so a new colour appears at the next paint.
                borderColor = value;
            }
        }
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                // Setting every flat-appearance colour to the background hides the button's
                // border, hover and pressed feedback.
                base.BackColor = value;
                editbox.BackColor = value;
                button.FlatAppearance.BorderColor = value;
                button.FlatAppearance.CheckedBackColor = value;
                button.FlatAppearance.MouseDownBackColor = value;
                button.FlatAppearance.MouseOverBackColor = value;
            }
        }
        /// <summary>
        /// Focus() returns false when the container cannot take focus yet. The editor's focus call
        /// is then deferred through BeginInvoke until pending messages are processed.
        /// </summary>
        public void SetFocus()
        {
            // set focus to edit control if control itself cannot get focus
            if (!this.Focus())
                this.BeginInvoke(new Action(() => editbox.Focus()));
            else
                editbox.Focus();
        }
    }
}

namespace PelvoVo
{
    static class CertHelper
    {
        public static List<System.Security.Cryptography.X509Certificates.X509Certificate2> FilterCertificates(List<System.Security.Cryptography.X509Certificates.X509Certificate2> certs, CertType type)
        {
            // The object type picks between 1 and 0 for the second argument. The result is a JSON
            // string with per-category certificate lists.
            bool is_sslvpn = Program.GetObjectType() == "sslvpn";
            string res = UtilsDll.Api.Certificates_EnumTunnelCerts(Program.AuthObjectName, is_sslvpn ? 1 : 0, 65535, 0);
            // Thumbprint matching is an exact string comparison. The filtered result keeps the
            // input order and any duplicates.
            var filteredThumbprints = GetFilteredThumbprints(res, type);

            // Filter the certificates based on the thumbprints
            return certs.Where(cert => filteredThumbprints.Contains(cert.Thumbprint)).ToList();
        }

        /// <summary>
        /// Only the array named by type is read. Combined flag values such as 3 match no case and
        /// yield an empty list.
        /// </summary>
        private static List<string> GetFilteredThumbprints(string certsJson, CertType type)
        {
            // Parse the JSON string into a JsonDocument
            FilteredCerts filteredCerts = JsonSerializer.Deserialize<FilteredCerts>(JsonDocument.Parse(certsJson));

            // Extract thumbprints based on the type
            switch (type)
            {
                case CertType.User:
                    return filteredCerts.user.Select(cert => cert.thumbprint).ToList();
                case CertType.Computer:
                    return filteredCerts.computer.Select(cert => cert.thumbprint).ToList();
                case CertType.Smartcard:
                    return filteredCerts.smartcard.Select(cert => cert.thumbprint).ToList();
                default:
                    return new List<string>();
            }
        }

        // Define a class to represent the structure of the JSON data
        private class FilteredCerts
        {
            /// <summary>
            /// System.Text.Json matches these property names case-sensitively by default, so they
            /// must equal the JSON keys exactly.
            /// </summary>
            public Cert[] user { get; set; }
            public Cert[] computer { get; set; }
            public Cert[] smartcard { get; set; }
        }

        private class Cert
        {
            public int source { get; set; }
            public string provider { get; set; }
            public string container { get; set; }
            public string cn { get; set; }
            public string issuer { get; set; }
            public string start { get; set; }
            public string end { get; set; }
            public string thumbprint { get; set; }
        }

        /// <summary>
        /// The values are powers of two, but GetFilteredThumbprints accepts only single values.
        /// </summary>
        public enum CertType
        {
            User = 1,
            Computer = 2,
            Smartcard = 4
        }
    }
}
