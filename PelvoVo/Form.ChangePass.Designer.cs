using System.Drawing;

namespace PelvoVo
{
    partial class FormChangePass
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonSkip = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.labelInfo = new System.Windows.Forms.Label();
            this.labelUsername = new System.Windows.Forms.Label();
            this.labelExpireInfo = new System.Windows.Forms.Label();
            this.labelPasswordError = new System.Windows.Forms.Label();
            this.textBoxPassword2 = new Toolbox.ButtonTextBox();
            this.textBoxPassword1 = new Toolbox.ButtonTextBox();
            this.labelPassword2 = new Toolbox.TextIconLabel();
            this.labelPassword1 = new Toolbox.TextIconLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(478, 613);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(217, 55);
            this.buttonOk.TabIndex = 11;
            this.buttonOk.Text = "&Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonSkip
            // 
            this.buttonSkip.Location = new System.Drawing.Point(251, 613);
            this.buttonSkip.Name = "buttonSkip";
            this.buttonSkip.Size = new System.Drawing.Size(217, 55);
            this.buttonSkip.TabIndex = 10;
            this.buttonSkip.Text = "&Skip";
            this.buttonSkip.UseVisualStyleBackColor = true;
            this.buttonSkip.Click += new System.EventHandler(this.buttonSkip_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(24, 613);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(217, 55);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Image = global::PelvoVo.Properties.Resources.logo96;
            this.pictureBoxLogo.Location = new System.Drawing.Point(24, 28);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(96, 96);
            this.pictureBoxLogo.TabIndex = 8;
            this.pictureBoxLogo.TabStop = false;
            // 
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.Location = new System.Drawing.Point(136, 28);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(118, 25);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "Information";
            // 
            // labelUsername
            // 
            this.labelUsername.AutoSize = true;
            this.labelUsername.Location = new System.Drawing.Point(19, 148);
            this.labelUsername.Name = "labelUsername";
            this.labelUsername.Size = new System.Drawing.Size(118, 25);
            this.labelUsername.TabIndex = 1;
            this.labelUsername.Text = "VPN Username:";
            // 
            // labelExpireInfo
            // 
            this.labelExpireInfo.AutoSize = true;
            this.labelExpireInfo.Location = new System.Drawing.Point(19, 393);
            this.labelExpireInfo.Name = "labelExpireInfo";
            this.labelExpireInfo.Size = new System.Drawing.Size(671, 50);
            this.labelExpireInfo.TabIndex = 6;
            this.labelExpireInfo.Text = "";
            // 
            // labelPasswordError
            // 
            this.labelPasswordError.AutoSize = true;
            this.labelPasswordError.Location = new System.Drawing.Point(19, 463);
            this.labelPasswordError.Name = "labelPasswordError";
            this.labelPasswordError.Size = new System.Drawing.Size(671, 50);
            this.labelPasswordError.TabIndex = 7;
            this.labelPasswordError.Text = "";
            this.labelPasswordError.ForeColor = Color.DarkRed;
            // 
            // textBoxPassword2
            // 
            this.textBoxPassword2.BackColor = System.Drawing.Color.White;
            this.textBoxPassword2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.textBoxPassword2.BorderColor = System.Drawing.Color.Gray;
            this.textBoxPassword2.ButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBoxPassword2.ButtonImage = null;
            this.textBoxPassword2.ButtonText = "";
            this.textBoxPassword2.Location = new System.Drawing.Point(24, 324);
            this.textBoxPassword2.Name = "textBoxPassword2";
            this.textBoxPassword2.PasswordChar = '*';
            this.textBoxPassword2.ReadOnly = false;
            this.textBoxPassword2.Size = new System.Drawing.Size(671, 31);
            this.textBoxPassword2.TabIndex = 5;
            this.textBoxPassword2.TabStop = false;
            this.textBoxPassword2.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
            // 
            // textBoxPassword1
            // 
            this.textBoxPassword1.BackColor = System.Drawing.Color.White;
            this.textBoxPassword1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.textBoxPassword1.BorderColor = System.Drawing.Color.Gray;
            this.textBoxPassword1.ButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBoxPassword1.ButtonImage = null;
            this.textBoxPassword1.ButtonText = "";
            this.textBoxPassword1.Location = new System.Drawing.Point(24, 224);
            this.textBoxPassword1.Name = "textBoxPassword1";
            this.textBoxPassword1.PasswordChar = '*';
            this.textBoxPassword1.ReadOnly = false;
            this.textBoxPassword1.Size = new System.Drawing.Size(671, 31);
            this.textBoxPassword1.TabIndex = 3;
            this.textBoxPassword1.TabStop = false;
            this.textBoxPassword1.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
            // 
            // labelPassword2
            // 
            this.labelPassword2.Icon = "";
            this.labelPassword2.IconSize = 7.875F;
            this.labelPassword2.Location = new System.Drawing.Point(19, 288);
            this.labelPassword2.Name = "labelPassword2";
            this.labelPassword2.Size = new System.Drawing.Size(671, 25);
            this.labelPassword2.TabIndex = 4;
            this.labelPassword2.TabStop = false;
            this.labelPassword2.Text = "Confirm password:";
            // 
            // labelPassword1
            // 
            this.labelPassword1.Icon = "";
            this.labelPassword1.IconSize = 7.875F;
            this.labelPassword1.Location = new System.Drawing.Point(19, 188);
            this.labelPassword1.Name = "labelPassword1";
            this.labelPassword1.Size = new System.Drawing.Size(671, 25);
            this.labelPassword1.TabIndex = 2;
            this.labelPassword1.TabStop = false;
            this.labelPassword1.Text = "New password:";
            // 
            // FormChangePass
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(720, 692);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.labelUsername);
            this.Controls.Add(this.labelExpireInfo);
            this.Controls.Add(this.labelPasswordError);
            this.Controls.Add(this.pictureBoxLogo);
            this.Controls.Add(this.textBoxPassword2);
            this.Controls.Add(this.textBoxPassword1);
            this.Controls.Add(this.labelPassword2);
            this.Controls.Add(this.labelPassword1);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonSkip);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormChangePass";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Change User Password";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormChangePass_FormClosing);
            this.Load += new System.EventHandler(this.FormChangePass_Load);
            this.Shown += new System.EventHandler(this.FormChangePass_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonSkip;
        private System.Windows.Forms.Button buttonCancel;
        private Toolbox.TextIconLabel labelPassword1;
        private Toolbox.TextIconLabel labelPassword2;
        private Toolbox.ButtonTextBox textBoxPassword1;
        private Toolbox.ButtonTextBox textBoxPassword2;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.Label labelUsername;
        private System.Windows.Forms.Label labelExpireInfo;
        private System.Windows.Forms.Label labelPasswordError;
    }
}
