using System;
using System.Windows.Forms;

namespace PelvoVo
{
    partial class FormTokenAuth 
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
            this.buttonCancel = new System.Windows.Forms.Button();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.labelInfo = new System.Windows.Forms.Label();
            this.textBoxToken = new Toolbox.ButtonTextBox();
            this.labelToken = new Toolbox.TextIconLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(369, 613);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(326, 55);
            this.buttonOk.TabIndex = 10;
            this.buttonOk.Text = "C&onnect";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(24, 613);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(326, 55);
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
            this.labelInfo.Size = new System.Drawing.Size(118, 50);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "Information";
            // 
            // textBoxToken
            // 
            this.textBoxToken.BackColor = System.Drawing.Color.White;
            this.textBoxToken.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.textBoxToken.BorderColor = System.Drawing.Color.Gray;
            this.textBoxToken.ButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBoxToken.ButtonImage = null;
            this.textBoxToken.ButtonText = "";
            this.textBoxToken.Location = new System.Drawing.Point(24, 214);
            this.textBoxToken.Name = "textBoxToken";
            this.textBoxToken.PasswordChar = '\0';
            this.textBoxToken.ReadOnly = false;
            this.textBoxToken.Size = new System.Drawing.Size(671, 31);
            this.textBoxToken.TabIndex = 2;
            this.textBoxToken.TabStop = false;
            this.textBoxToken.TextChanged += new System.EventHandler(this.textBoxToken_TextChanged);
            // 
            // labelToken
            // 
            this.labelToken.Icon = "";
            this.labelToken.IconSize = 7.875F;
            this.labelToken.Location = new System.Drawing.Point(19, 178);
            this.labelToken.Name = "labelToken";
            this.labelToken.Size = new System.Drawing.Size(72, 25);
            this.labelToken.TabIndex = 1;
            this.labelToken.TabStop = false;
            this.labelToken.Text = "Token";
            // 
            // FormTokenAuth
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(720, 692);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.pictureBoxLogo);
            this.Controls.Add(this.textBoxToken);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelToken);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormBasicAuth";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Basic Auth";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormTokenAuth_FormClosing);
            this.Load += new System.EventHandler(this.FormTokenAuth_Load);
            this.Shown += new System.EventHandler(this.FormTokenAuth_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private Toolbox.TextIconLabel labelToken;
        private Toolbox.ButtonTextBox textBoxToken;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.Label labelInfo;

    }
}
