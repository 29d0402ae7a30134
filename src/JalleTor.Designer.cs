namespace JalleTor
{
    partial class JalleTor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JalleTor));
            this.label1 = new System.Windows.Forms.Label();
            this.tbIP1 = new System.Windows.Forms.TextBox();
            this.tbIP2 = new System.Windows.Forms.TextBox();
            this.tbIP3 = new System.Windows.Forms.TextBox();
            this.tbIP4 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbPort = new System.Windows.Forms.TextBox();
            this.cbModel = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.bttnConnect = new System.Windows.Forms.Button();
            this.bttnUpgradeFirmware = new System.Windows.Forms.Button();
            this.bttnConfigure = new System.Windows.Forms.Button();
            this.tbCallaRexPort = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.callaRexLoginToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lanriBexWebsiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bttnClear = new System.Windows.Forms.Button();
            this.lvOutput = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.bttnReset = new System.Windows.Forms.Button();
            this.bttnInfo = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bttnOEMCode = new System.Windows.Forms.Button();
            this.bttnNetworkSettings = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbSecurity = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(183, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "IP Address";
            // 
            // tbIP1
            // 
            this.tbIP1.Location = new System.Drawing.Point(245, 39);
            this.tbIP1.MaxLength = 3;
            this.tbIP1.Name = "tbIP1";
            this.tbIP1.Size = new System.Drawing.Size(29, 20);
            this.tbIP1.TabIndex = 2;
            this.tbIP1.Text = "192";
            this.tbIP1.TextChanged += new System.EventHandler(this.tbIP1_TextChanged);
            // 
            // tbIP2
            // 
            this.tbIP2.Location = new System.Drawing.Point(280, 39);
            this.tbIP2.MaxLength = 3;
            this.tbIP2.Name = "tbIP2";
            this.tbIP2.Size = new System.Drawing.Size(29, 20);
            this.tbIP2.TabIndex = 3;
            this.tbIP2.Text = "168";
            this.tbIP2.TextChanged += new System.EventHandler(this.tbIP2_TextChanged);
            // 
            // tbIP3
            // 
            this.tbIP3.Location = new System.Drawing.Point(315, 39);
            this.tbIP3.MaxLength = 3;
            this.tbIP3.Name = "tbIP3";
            this.tbIP3.Size = new System.Drawing.Size(29, 20);
            this.tbIP3.TabIndex = 4;
            this.tbIP3.Text = "0";
            this.tbIP3.TextChanged += new System.EventHandler(this.tbIP3_TextChanged);
            // 
            // tbIP4
            // 
            this.tbIP4.Location = new System.Drawing.Point(350, 39);
            this.tbIP4.MaxLength = 3;
            this.tbIP4.Name = "tbIP4";
            this.tbIP4.Size = new System.Drawing.Size(29, 20);
            this.tbIP4.TabIndex = 5;
            this.tbIP4.Text = "251";
            this.tbIP4.TextChanged += new System.EventHandler(this.tbIP4_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(272, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(10, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = ".";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(342, 47);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(10, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = ".";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(307, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(10, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = ".";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(384, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(26, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Port";
            // 
            // tbPort
            // 
            this.tbPort.Location = new System.Drawing.Point(416, 39);
            this.tbPort.MaxLength = 5;
            this.tbPort.Name = "tbPort";
            this.tbPort.Size = new System.Drawing.Size(43, 20);
            this.tbPort.TabIndex = 6;
            this.tbPort.Text = "3001";
            this.tbPort.TextChanged += new System.EventHandler(this.tbPort_TextChanged);
            // 
            // cbModel
            // 
            this.cbModel.FormattingEnabled = true;
            this.cbModel.Items.AddRange(new object[] {
            "EP1501",
            "EP1502",
            "EP2500",
            "EP4502",
            "LP1501",
            "LP1502",
            "LP2500",
            "LP4502",
            "M5IC",
            "PW6K1IC"});
            this.cbModel.Location = new System.Drawing.Point(56, 39);
            this.cbModel.Name = "cbModel";
            this.cbModel.Size = new System.Drawing.Size(121, 21);
            this.cbModel.TabIndex = 1;
            this.cbModel.Text = "EP 1502";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(17, 42);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(36, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "Model";
            // 
            // bttnConnect
            // 
            this.bttnConnect.Location = new System.Drawing.Point(17, 70);
            this.bttnConnect.Name = "bttnConnect";
            this.bttnConnect.Size = new System.Drawing.Size(85, 23);
            this.bttnConnect.TabIndex = 7;
            this.bttnConnect.Text = "Connect";
            this.bttnConnect.UseVisualStyleBackColor = true;
            this.bttnConnect.Click += new System.EventHandler(this.bttnConnect_Click);
            // 
            // bttnUpgradeFirmware
            // 
            this.bttnUpgradeFirmware.Location = new System.Drawing.Point(272, 70);
            this.bttnUpgradeFirmware.Name = "bttnUpgradeFirmware";
            this.bttnUpgradeFirmware.Size = new System.Drawing.Size(85, 23);
            this.bttnUpgradeFirmware.TabIndex = 8;
            this.bttnUpgradeFirmware.Text = "Upgrade ";
            this.bttnUpgradeFirmware.UseVisualStyleBackColor = true;
            this.bttnUpgradeFirmware.Click += new System.EventHandler(this.bttnUpgradeFirmware_Click);
            // 
            // bttnConfigure
            // 
            this.bttnConfigure.Location = new System.Drawing.Point(511, 39);
            this.bttnConfigure.Name = "bttnConfigure";
            this.bttnConfigure.Size = new System.Drawing.Size(118, 23);
            this.bttnConfigure.TabIndex = 10;
            this.bttnConfigure.Text = "Configure for CallaRex";
            this.bttnConfigure.UseVisualStyleBackColor = true;
            this.bttnConfigure.Click += new System.EventHandler(this.bttnConfigure_Click);
            // 
            // tbCallaRexPort
            // 
            this.tbCallaRexPort.Location = new System.Drawing.Point(592, 72);
            this.tbCallaRexPort.MaxLength = 5;
            this.tbCallaRexPort.Name = "tbCallaRexPort";
            this.tbCallaRexPort.Size = new System.Drawing.Size(43, 20);
            this.tbCallaRexPort.TabIndex = 9;
            this.tbCallaRexPort.Text = "3001";
            this.tbCallaRexPort.TextChanged += new System.EventHandler(this.tbCallaRexPort_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(498, 76);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(62, 13);
            this.label7.TabIndex = 18;
            this.label7.Text = "CallaRex Port";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(667, 24);
            this.menuStrip1.TabIndex = 19;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.callaRexLoginToolStripMenuItem,
            this.lanriBexWebsiteToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(82, 20);
            this.toolStripMenuItem1.Text = "Information";
            // 
            // callaRexLoginToolStripMenuItem
            // 
            this.callaRexLoginToolStripMenuItem.Name = "callaRexLoginToolStripMenuItem";
            this.callaRexLoginToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.callaRexLoginToolStripMenuItem.Text = "CallaRex Login";
            this.callaRexLoginToolStripMenuItem.Click += new System.EventHandler(this.callaRexLoginToolStripMenuItem_Click);
            // 
            // lanriBexWebsiteToolStripMenuItem
            // 
            this.lanriBexWebsiteToolStripMenuItem.Name = "lanriBexWebsiteToolStripMenuItem";
            this.lanriBexWebsiteToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.lanriBexWebsiteToolStripMenuItem.Text = "LanriBex Website";
            this.lanriBexWebsiteToolStripMenuItem.Click += new System.EventHandler(this.lanriBexWebsiteToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // bttnClear
            // 
            this.bttnClear.Location = new System.Drawing.Point(501, 142);
            this.bttnClear.Name = "bttnClear";
            this.bttnClear.Size = new System.Drawing.Size(125, 23);
            this.bttnClear.TabIndex = 21;
            this.bttnClear.Text = "Clear Screen";
            this.bttnClear.UseVisualStyleBackColor = true;
            this.bttnClear.Click += new System.EventHandler(this.bttnClear_Click);
            // 
            // lvOutput
            // 
            this.lvOutput.AllowColumnReorder = true;
            this.lvOutput.AutoArrange = false;
            this.lvOutput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvOutput.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lvOutput.Location = new System.Drawing.Point(12, 175);
            this.lvOutput.Name = "lvOutput";
            this.lvOutput.Size = new System.Drawing.Size(637, 328);
            this.lvOutput.TabIndex = 22;
            this.lvOutput.UseCompatibleStateImageBehavior = false;
            this.lvOutput.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Commands to controller and replies from controller.";
            this.columnHeader1.Width = 635;
            // 
            // bttnReset
            // 
            this.bttnReset.Location = new System.Drawing.Point(187, 70);
            this.bttnReset.Name = "bttnReset";
            this.bttnReset.Size = new System.Drawing.Size(85, 23);
            this.bttnReset.TabIndex = 23;
            this.bttnReset.Text = "Reset";
            this.bttnReset.UseVisualStyleBackColor = true;
            this.bttnReset.Click += new System.EventHandler(this.bttnReset_Click);
            // 
            // bttnInfo
            // 
            this.bttnInfo.Location = new System.Drawing.Point(102, 70);
            this.bttnInfo.Name = "bttnInfo";
            this.bttnInfo.Size = new System.Drawing.Size(85, 23);
            this.bttnInfo.TabIndex = 24;
            this.bttnInfo.Text = "Info";
            this.bttnInfo.UseVisualStyleBackColor = true;
            this.bttnInfo.Click += new System.EventHandler(this.bttnInfo_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.bttnOEMCode);
            this.panel1.Controls.Add(this.bttnNetworkSettings);
            this.panel1.Location = new System.Drawing.Point(12, 27);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(459, 109);
            this.panel1.TabIndex = 25;
            // 
            // bttnOEMCode
            // 
            this.bttnOEMCode.Location = new System.Drawing.Point(174, 75);
            this.bttnOEMCode.Name = "bttnOEMCode";
            this.bttnOEMCode.Size = new System.Drawing.Size(85, 23);
            this.bttnOEMCode.TabIndex = 1;
            this.bttnOEMCode.Text = "LanriBex OEM";
            this.bttnOEMCode.UseVisualStyleBackColor = true;
            this.bttnOEMCode.Click += new System.EventHandler(this.bttnOEMCode_Click);
            // 
            // bttnNetworkSettings
            // 
            this.bttnNetworkSettings.Location = new System.Drawing.Point(346, 42);
            this.bttnNetworkSettings.Name = "bttnNetworkSettings";
            this.bttnNetworkSettings.Size = new System.Drawing.Size(85, 23);
            this.bttnNetworkSettings.TabIndex = 0;
            this.bttnNetworkSettings.Text = "Network Settings";
            this.bttnNetworkSettings.UseVisualStyleBackColor = true;
            this.bttnNetworkSettings.Click += new System.EventHandler(this.bttnNetworkSettings_Click);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.cbSecurity);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Location = new System.Drawing.Point(479, 27);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(170, 109);
            this.panel2.TabIndex = 26;
            // 
            // cbSecurity
            // 
            this.cbSecurity.FormattingEnabled = true;
            this.cbSecurity.Items.AddRange(new object[] {
            "None",
            "TLS IF Available",
            "TLS Required"});
            this.cbSecurity.Location = new System.Drawing.Point(72, 77);
            this.cbSecurity.Name = "cbSecurity";
            this.cbSecurity.Size = new System.Drawing.Size(85, 21);
            this.cbSecurity.TabIndex = 27;
            this.cbSecurity.Text = "None";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(18, 80);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(45, 13);
            this.label8.TabIndex = 27;
            this.label8.Text = "Security";
            // 
            // JalleTor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(667, 540);
            this.Controls.Add(this.bttnInfo);
            this.Controls.Add(this.bttnReset);
            this.Controls.Add(this.bttnClear);
            this.Controls.Add(this.tbCallaRexPort);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.bttnConfigure);
            this.Controls.Add(this.bttnUpgradeFirmware);
            this.Controls.Add(this.bttnConnect);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cbModel);
            this.Controls.Add(this.tbPort);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbIP4);
            this.Controls.Add(this.tbIP3);
            this.Controls.Add(this.tbIP2);
            this.Controls.Add(this.tbIP1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lvOutput);
            this.Controls.Add(this.panel2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "JalleTor";
            this.Text = "CallaRex Connect";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.JalleTor_FormClosing);
            this.Load += new System.EventHandler(this.JalleTor_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox tbIP1;
        public System.Windows.Forms.TextBox tbIP2;
        public System.Windows.Forms.TextBox tbIP3;
        public System.Windows.Forms.TextBox tbIP4;
        public System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox tbPort;
        public System.Windows.Forms.ComboBox cbModel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button bttnConnect;
        private System.Windows.Forms.Button bttnUpgradeFirmware;
        private System.Windows.Forms.Button bttnConfigure;
        public System.Windows.Forms.TextBox tbCallaRexPort;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem callaRexLoginToolStripMenuItem;
        private System.Windows.Forms.Button bttnClear;
        public System.Windows.Forms.ListView lvOutput;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Button bttnReset;
        private System.Windows.Forms.ToolStripMenuItem lanriBexWebsiteToolStripMenuItem;
        private System.Windows.Forms.Button bttnInfo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ComboBox cbSecurity;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button bttnNetworkSettings;
        private System.Windows.Forms.Button bttnOEMCode;
    }
}
