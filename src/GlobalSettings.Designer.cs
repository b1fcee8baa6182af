namespace Reticle
{
    partial class GlobalSettings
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbChatEvent = new System.Windows.Forms.ComboBox();
            this.chkConvertURL = new System.Windows.Forms.CheckBox();
            this.lblWhatIsThis = new System.Windows.Forms.LinkLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.grpVerbytes = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtVerbyteSTAR = new System.Windows.Forms.TextBox();
            this.txtVerbyteW2BN = new System.Windows.Forms.TextBox();
            this.txtVerbyteD2DV = new System.Windows.Forms.TextBox();
            this.txtVerbyteWAR3 = new System.Windows.Forms.TextBox();
            this.grpImages = new System.Windows.Forms.GroupBox();
            this.radImageEmbedClicked = new System.Windows.Forms.RadioButton();
            this.radImageEmbedInstant = new System.Windows.Forms.RadioButton();
            this.radImageEmbedNone = new System.Windows.Forms.RadioButton();
            this.grpVideos = new System.Windows.Forms.GroupBox();
            this.radVideoEmbedNone = new System.Windows.Forms.RadioButton();
            this.radVideoEmbedInstant = new System.Windows.Forms.RadioButton();
            this.radVideoEmbedClicked = new System.Windows.Forms.RadioButton();
            this.grpVerbytes.SuspendLayout();
            this.grpImages.SuspendLayout();
            this.grpVideos.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(376, 216);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(103, 33);
            this.btnCancel.TabIndex = 27;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(485, 216);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(103, 33);
            this.btnSave.TabIndex = 26;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(234, 17);
            this.label1.TabIndex = 28;
            this.label1.Text = "These settings will affect all profiles.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 17);
            this.label2.TabIndex = 29;
            this.label2.Text = "Chat Event";
            // 
            // cmbChatEvent
            // 
            this.cmbChatEvent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbChatEvent.FormattingEnabled = true;
            this.cmbChatEvent.Location = new System.Drawing.Point(95, 42);
            this.cmbChatEvent.Name = "cmbChatEvent";
            this.cmbChatEvent.Size = new System.Drawing.Size(202, 24);
            this.cmbChatEvent.Sorted = true;
            this.cmbChatEvent.TabIndex = 30;
            // 
            // chkConvertURL
            // 
            this.chkConvertURL.AutoSize = true;
            this.chkConvertURL.Location = new System.Drawing.Point(95, 72);
            this.chkConvertURL.Name = "chkConvertURL";
            this.chkConvertURL.Size = new System.Drawing.Size(202, 21);
            this.chkConvertURL.TabIndex = 31;
            this.chkConvertURL.Text = "Convert URLs to hyperlinks";
            this.chkConvertURL.UseVisualStyleBackColor = true;
            // 
            // lblWhatIsThis
            // 
            this.lblWhatIsThis.AutoSize = true;
            this.lblWhatIsThis.Location = new System.Drawing.Point(303, 45);
            this.lblWhatIsThis.Name = "lblWhatIsThis";
            this.lblWhatIsThis.Size = new System.Drawing.Size(16, 17);
            this.lblWhatIsThis.TabIndex = 34;
            this.lblWhatIsThis.TabStop = true;
            this.lblWhatIsThis.Text = "?";
            this.toolTip1.SetToolTip(this.lblWhatIsThis, "This is the animation that occurs on each new chat event.\r\nSelect Normal for no animation.");
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 100;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 100;
            this.toolTip1.Tag = "";
            // 
            // grpVerbytes
            // 
            this.grpVerbytes.Controls.Add(this.txtVerbyteWAR3);
            this.grpVerbytes.Controls.Add(this.txtVerbyteD2DV);
            this.grpVerbytes.Controls.Add(this.txtVerbyteW2BN);
            this.grpVerbytes.Controls.Add(this.txtVerbyteSTAR);
            this.grpVerbytes.Controls.Add(this.label6);
            this.grpVerbytes.Controls.Add(this.label5);
            this.grpVerbytes.Controls.Add(this.label4);
            this.grpVerbytes.Controls.Add(this.label3);
            this.grpVerbytes.Location = new System.Drawing.Point(427, 72);
            this.grpVerbytes.Name = "grpVerbytes";
            this.grpVerbytes.Size = new System.Drawing.Size(157, 138);
            this.grpVerbytes.TabIndex = 35;
            this.grpVerbytes.TabStop = false;
            this.grpVerbytes.Text = "Verbytes";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(89, 17);
            this.label3.TabIndex = 0;
            this.label3.Text = "STAR/SEXP:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 17);
            this.label4.TabIndex = 1;
            this.label4.Text = "W2BN:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 87);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 17);
            this.label5.TabIndex = 2;
            this.label5.Text = "D2DV/D2XP:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 114);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(95, 17);
            this.label6.TabIndex = 3;
            this.label6.Text = "WAR3/W3XP:";
            // 
            // txtVerbyteSTAR
            // 
            this.txtVerbyteSTAR.Location = new System.Drawing.Point(98, 27);
            this.txtVerbyteSTAR.Name = "txtVerbyteSTAR";
            this.txtVerbyteSTAR.Size = new System.Drawing.Size(53, 22);
            this.txtVerbyteSTAR.TabIndex = 4;
            // 
            // txtVerbyteW2BN
            // 
            this.txtVerbyteW2BN.Location = new System.Drawing.Point(98, 57);
            this.txtVerbyteW2BN.Name = "txtVerbyteW2BN";
            this.txtVerbyteW2BN.Size = new System.Drawing.Size(53, 22);
            this.txtVerbyteW2BN.TabIndex = 5;
            // 
            // txtVerbyteD2DV
            // 
            this.txtVerbyteD2DV.Location = new System.Drawing.Point(98, 84);
            this.txtVerbyteD2DV.Name = "txtVerbyteD2DV";
            this.txtVerbyteD2DV.Size = new System.Drawing.Size(53, 22);
            this.txtVerbyteD2DV.TabIndex = 6;
            // 
            // txtVerbyteWAR3
            // 
            this.txtVerbyteWAR3.Location = new System.Drawing.Point(98, 112);
            this.txtVerbyteWAR3.Name = "txtVerbyteWAR3";
            this.txtVerbyteWAR3.Size = new System.Drawing.Size(53, 22);
            this.txtVerbyteWAR3.TabIndex = 7;
            // 
            // grpImages
            // 
            this.grpImages.Controls.Add(this.radImageEmbedNone);
            this.grpImages.Controls.Add(this.radImageEmbedInstant);
            this.grpImages.Controls.Add(this.radImageEmbedClicked);
            this.grpImages.Location = new System.Drawing.Point(15, 99);
            this.grpImages.Name = "grpImages";
            this.grpImages.Size = new System.Drawing.Size(200, 111);
            this.grpImages.TabIndex = 36;
            this.grpImages.TabStop = false;
            this.grpImages.Text = "Images";
            // 
            // radImageEmbedClicked
            // 
            this.radImageEmbedClicked.AutoSize = true;
            this.radImageEmbedClicked.Location = new System.Drawing.Point(6, 21);
            this.radImageEmbedClicked.Name = "radImageEmbedClicked";
            this.radImageEmbedClicked.Size = new System.Drawing.Size(159, 21);
            this.radImageEmbedClicked.TabIndex = 37;
            this.radImageEmbedClicked.TabStop = true;
            this.radImageEmbedClicked.Text = "Embed when Clicked";
            this.radImageEmbedClicked.UseVisualStyleBackColor = true;
            // 
            // radImageEmbedInstant
            // 
            this.radImageEmbedInstant.AutoSize = true;
            this.radImageEmbedInstant.Location = new System.Drawing.Point(6, 48);
            this.radImageEmbedInstant.Name = "radImageEmbedInstant";
            this.radImageEmbedInstant.Size = new System.Drawing.Size(151, 21);
            this.radImageEmbedInstant.TabIndex = 37;
            this.radImageEmbedInstant.TabStop = true;
            this.radImageEmbedInstant.Text = "Embed Immediately";
            this.radImageEmbedInstant.UseVisualStyleBackColor = true;
            // 
            // radImageEmbedNone
            // 
            this.radImageEmbedNone.AutoSize = true;
            this.radImageEmbedNone.Location = new System.Drawing.Point(6, 75);
            this.radImageEmbedNone.Name = "radImageEmbedNone";
            this.radImageEmbedNone.Size = new System.Drawing.Size(121, 21);
            this.radImageEmbedNone.TabIndex = 37;
            this.radImageEmbedNone.TabStop = true;
            this.radImageEmbedNone.Text = "Do Not Embed";
            this.radImageEmbedNone.UseVisualStyleBackColor = true;
            // 
            // grpVideos
            // 
            this.grpVideos.Controls.Add(this.radVideoEmbedNone);
            this.grpVideos.Controls.Add(this.radVideoEmbedInstant);
            this.grpVideos.Controls.Add(this.radVideoEmbedClicked);
            this.grpVideos.Location = new System.Drawing.Point(221, 99);
            this.grpVideos.Name = "grpVideos";
            this.grpVideos.Size = new System.Drawing.Size(200, 111);
            this.grpVideos.TabIndex = 37;
            this.grpVideos.TabStop = false;
            this.grpVideos.Text = "Videos";
            // 
            // radVideoEmbedNone
            // 
            this.radVideoEmbedNone.AutoSize = true;
            this.radVideoEmbedNone.Location = new System.Drawing.Point(6, 75);
            this.radVideoEmbedNone.Name = "radVideoEmbedNone";
            this.radVideoEmbedNone.Size = new System.Drawing.Size(121, 21);
            this.radVideoEmbedNone.TabIndex = 37;
            this.radVideoEmbedNone.TabStop = true;
            this.radVideoEmbedNone.Text = "Do Not Embed";
            this.radVideoEmbedNone.UseVisualStyleBackColor = true;
            // 
            // radVideoEmbedInstant
            // 
            this.radVideoEmbedInstant.AutoSize = true;
            this.radVideoEmbedInstant.Location = new System.Drawing.Point(6, 48);
            this.radVideoEmbedInstant.Name = "radVideoEmbedInstant";
            this.radVideoEmbedInstant.Size = new System.Drawing.Size(151, 21);
            this.radVideoEmbedInstant.TabIndex = 37;
            this.radVideoEmbedInstant.TabStop = true;
            this.radVideoEmbedInstant.Text = "Embed Immediately";
            this.radVideoEmbedInstant.UseVisualStyleBackColor = true;
            // 
            // radVideoEmbedClicked
            // 
            this.radVideoEmbedClicked.AutoSize = true;
            this.radVideoEmbedClicked.Location = new System.Drawing.Point(6, 21);
            this.radVideoEmbedClicked.Name = "radVideoEmbedClicked";
            this.radVideoEmbedClicked.Size = new System.Drawing.Size(159, 21);
            this.radVideoEmbedClicked.TabIndex = 37;
            this.radVideoEmbedClicked.TabStop = true;
            this.radVideoEmbedClicked.Text = "Embed when Clicked";
            this.radVideoEmbedClicked.UseVisualStyleBackColor = true;
            // 
            // GlobalSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 260);
            this.Controls.Add(this.grpVideos);
            this.Controls.Add(this.grpImages);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.grpVerbytes);
            this.Controls.Add(this.lblWhatIsThis);
            this.Controls.Add(this.chkConvertURL);
            this.Controls.Add(this.cmbChatEvent);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Name = "GlobalSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Global Settings";
            this.Load += new System.EventHandler(this.GlobalSettings_Load);
            this.grpVerbytes.ResumeLayout(false);
            this.grpVerbytes.PerformLayout();
            this.grpImages.ResumeLayout(false);
            this.grpImages.PerformLayout();
            this.grpVideos.ResumeLayout(false);
            this.grpVideos.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbChatEvent;
        private System.Windows.Forms.CheckBox chkConvertURL;
        private System.Windows.Forms.LinkLabel lblWhatIsThis;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox grpVerbytes;
        private System.Windows.Forms.TextBox txtVerbyteWAR3;
        private System.Windows.Forms.TextBox txtVerbyteD2DV;
        private System.Windows.Forms.TextBox txtVerbyteW2BN;
        private System.Windows.Forms.TextBox txtVerbyteSTAR;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox grpImages;
        private System.Windows.Forms.RadioButton radImageEmbedNone;
        private System.Windows.Forms.RadioButton radImageEmbedInstant;
        private System.Windows.Forms.RadioButton radImageEmbedClicked;
        private System.Windows.Forms.GroupBox grpVideos;
        private System.Windows.Forms.RadioButton radVideoEmbedNone;
        private System.Windows.Forms.RadioButton radVideoEmbedInstant;
        private System.Windows.Forms.RadioButton radVideoEmbedClicked;
    }
}
