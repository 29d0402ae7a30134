/*
 * Shows a controller's network settings for editing and sends the edited values back through
 * MercuryComms. The constructor stores the MAC address and the comms object, then fills the radio
 * buttons and the four address boxes, turning each stored int into dotted text. The radio handlers
 * enable or disable the boxes to match the chosen mode. Apply parses all four boxes, turns them
 * back into ints with PrepareIntAddress and sends two command lines; the form closes only when
 * sending succeeds.
 */
using System;
using System.Windows.Forms;

namespace JalleTor
{
    public class NetworkSettings : Form
    {
        private System.Windows.Forms.Panel pnlIPAddress;
        private System.Windows.Forms.TextBox tbGateway;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbSubnet;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbIPAddress;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbStatic;
        private System.Windows.Forms.RadioButton rbDHCP;
        private System.Windows.Forms.TextBox tbDNSAddress;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel pnlDNS;
        private System.Windows.Forms.RadioButton rbDNSStatic;
        private System.Windows.Forms.RadioButton rbDNSAuto;
        private System.Windows.Forms.Button bttnApplyNetworkSettings;
        private System.Windows.Forms.Button bttnCancel;

        /// <summary>
        /// Set once by the constructor and used only by Apply to send the commands; this form
        /// neither creates nor disposes it.
        /// </summary>
        private MercuryComms mercuryComms;
        /// <summary>
        /// Copied from the NetworkValues passed in and sent back unchanged, in quotes, in the first
        /// command line; the form has no box for editing it.
        /// </summary>
        private string macAddress;
        /// <summary>
        /// Cleared at the start of each Apply and then set to the first failing check or send
        /// error; the form stays open while it shows text.
        /// </summary>
        private System.Windows.Forms.Label lblWarning;
        private System.ComponentModel.IContainer components = null;

        public NetworkSettings(NetworkValues networkValues, MercuryComms mc)
        {
            mercuryComms = mc;
            macAddress = networkValues.MacAddress;
            this.InitializeComponent();
            // Any IPConfigurationMethod other than 1, including 0, is shown as static. Setting
            // Checked after InitializeComponent fires rbDHCP_CheckedChanged, so when DHCP is
            // chosen the address boxes start out disabled.
            if (networkValues.IPConfigurationMethod == 1)
            {
                this.rbDHCP.Checked = true;
                this.rbStatic.Checked = false;
            }
            else
            {
                this.rbDHCP.Checked = false;
                this.rbStatic.Checked = true;
            }

            byte[] ip = BitConverter.GetBytes(networkValues.IPAddress);
            this.tbIPAddress.Text = String.Format("{0}.{1}.{2}.{3}", ip[3], ip[2], ip[1], ip[0]);

            ip = BitConverter.GetBytes(networkValues.SubnetMask);
            this.tbSubnet.Text = String.Format("{0}.{1}.{2}.{3}", ip[3], ip[2], ip[1], ip[0]);

            ip = BitConverter.GetBytes(networkValues.Gateway);
            this.tbGateway.Text = String.Format("{0}.{1}.{2}.{3}", ip[3], ip[2], ip[1], ip[0]);

            if (networkValues.DNSType == 1)
            {
                this.rbDNSAuto.Checked = true;
                this.rbDNSStatic.Checked = false;
            }
            else
            {
                this.rbDNSAuto.Checked = false;
                this.rbDNSStatic.Checked = true;
            }

            ip = BitConverter.GetBytes(networkValues.DNSAddress);
            this.tbDNSAddress.Text = String.Format("{0}.{1}.{2}.{3}", ip[3], ip[2], ip[1], ip[0]);

        }

        /// <summary>
        /// Both IP radio buttons sit on pnlIPAddress, so checking either one unchecks the other and
        /// fires this handler; that is why rbStatic_CheckedChanged can stay empty.
        /// </summary>
        private void rbDHCP_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbDHCP.Checked)
            {
                this.tbIPAddress.Enabled = false;
                this.tbSubnet.Enabled = false;
                this.tbGateway.Enabled = false;
            }
            else
            {
                this.tbIPAddress.Enabled = true;
                this.tbSubnet.Enabled = true;
                this.tbGateway.Enabled = true;
            }
        }

        private void rbStatic_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The DNS panel follows the same pattern: this handler alone keeps tbDNSAddress in step
        /// with both DNS radio buttons.
        /// </summary>
        private void rbDNSAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbDNSAuto.Checked)
            {
                this.tbDNSAddress.Enabled = false;
            }
            else
                this.tbDNSAddress.Enabled = true;
        }

        private void rbDNSStatic_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void bttnApplyNetworkSettings_Click(object sender, EventArgs e)
        {
            lblWarning.Text = "";
            byte ipConfigurationMethod = 0x2; //Manual IP
            if (this.rbDHCP.Checked)
                ipConfigurationMethod = 0x1; //DHCP

            byte dnsType = 0x2; // Manual DNS
            if (this.rbDNSAuto.Checked)
                dnsType = 0x1; //Auto DNS

            // All four boxes are checked in order, even when they are disabled, so every box must
            // hold valid dotted IPv4 text. The first failure shows its message and leaves the form
            // open with nothing sent.
            System.Net.IPAddress ip;
            if (!TryParseIPv4(tbIPAddress.Text, out ip))
            {
                lblWarning.Text = "Illegal format of controller IP Address.";
                return;
            }

            System.Net.IPAddress subnetMask;
            if (!TryParseIPv4(this.tbSubnet.Text, out subnetMask))
            {
                lblWarning.Text = "Illegal format of controller subnet mask.";
                return;
            }

            System.Net.IPAddress gateway;
            if (!TryParseIPv4(this.tbGateway.Text, out gateway))
            {
                lblWarning.Text = "Illegoal format of controller gateway address";
                return;
            }

            System.Net.IPAddress dnsAddress;
            if (!TryParseIPv4(this.tbDNSAddress.Text, out dnsAddress))
            {
                lblWarning.Text = "Illegal address of DNS IP Address";
                return;
            }

            int intIPAddress = PrepareIntAddress(ip);
            int intSubnetMask = PrepareIntAddress(subnetMask);
            int intGateway = PrepareIntAddress(gateway);
            int intDNSAddress = PrepareIntAddress(dnsAddress);

            string[] lines = new string[2];
            // The fields go in a fixed order: method byte, IP, mask, gateway, quoted MAC, DNS
            // type, DNS address, then a literal 0, each written as decimal text.
            lines[0] = String.Format("902 1 {0} {1} {2} {3} \"{4}\" {5} {6} 0 ", ipConfigurationMethod, intIPAddress, intSubnetMask, intGateway, macAddress, dnsType, intDNSAddress);
            lines[1] = "913 1";

            try
            {
                // If this throws, the form stays open and shows the message; Close is reached only
                // when SendCommands returns.
                mercuryComms.SendCommands(lines, false);
            }
            catch (Exception ex)
            {
                lblWarning.Text = String.Format("Can't send network command to the controller. {0}", ex.Message);
                return;
            }
            Close();
        }

        /// <summary>
        /// IPAddress.TryParse also accepts IPv6 text and short forms such as "10.1", so the text
        /// must also be IPv4 and written in four parts.
        /// </summary>
        private static bool TryParseIPv4(string text, out System.Net.IPAddress ip)
        {
            return System.Net.IPAddress.TryParse(text, out ip) && ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && text.Split('.').Length == 4;
        }

        public int PrepareIntAddress(System.Net.IPAddress ip)
        {
            byte[] b = ip.GetAddressBytes();
            Array.Reverse(b, 0, b.Length);
            return BitConverter.ToInt32(b, 0);
        }

        private void bttnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkSettings));
            this.pnlIPAddress = new System.Windows.Forms.Panel();
            this.tbGateway = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbSubnet = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbIPAddress = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.rbStatic = new System.Windows.Forms.RadioButton();
            this.rbDHCP = new System.Windows.Forms.RadioButton();
            this.tbDNSAddress = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.pnlDNS = new System.Windows.Forms.Panel();
            this.rbDNSStatic = new System.Windows.Forms.RadioButton();
            this.rbDNSAuto = new System.Windows.Forms.RadioButton();
            this.bttnApplyNetworkSettings = new System.Windows.Forms.Button();
            this.bttnCancel = new System.Windows.Forms.Button();
            this.lblWarning = new System.Windows.Forms.Label();
            this.pnlIPAddress.SuspendLayout();
            this.pnlDNS.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlIPAddress
            // 
            this.pnlIPAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlIPAddress.Controls.Add(this.tbGateway);
            this.pnlIPAddress.Controls.Add(this.label3);
            this.pnlIPAddress.Controls.Add(this.tbSubnet);
            this.pnlIPAddress.Controls.Add(this.label2);
            this.pnlIPAddress.Controls.Add(this.tbIPAddress);
            this.pnlIPAddress.Controls.Add(this.label1);
            this.pnlIPAddress.Controls.Add(this.rbStatic);
            this.pnlIPAddress.Controls.Add(this.rbDHCP);
            this.pnlIPAddress.Location = new System.Drawing.Point(12, 32);
            this.pnlIPAddress.Name = "pnlIPAddress";
            this.pnlIPAddress.Size = new System.Drawing.Size(361, 161);
            this.pnlIPAddress.TabIndex = 0;
            // 
            // tbGateway
            // 
            this.tbGateway.Location = new System.Drawing.Point(138, 123);
            this.tbGateway.Name = "tbGateway";
            this.tbGateway.Size = new System.Drawing.Size(109, 20);
            this.tbGateway.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(38, 128);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(86, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Default Gateway";
            // 
            // tbSubnet
            // 
            this.tbSubnet.Location = new System.Drawing.Point(138, 97);
            this.tbSubnet.Name = "tbSubnet";
            this.tbSubnet.Size = new System.Drawing.Size(109, 20);
            this.tbSubnet.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(38, 102);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Subnet Mask";
            // 
            // tbIPAddress
            // 
            this.tbIPAddress.Location = new System.Drawing.Point(138, 71);
            this.tbIPAddress.Name = "tbIPAddress";
            this.tbIPAddress.Size = new System.Drawing.Size(109, 20);
            this.tbIPAddress.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(38, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "IP Address";
            // 
            // rbStatic
            // 
            this.rbStatic.AutoSize = true;
            this.rbStatic.Location = new System.Drawing.Point(18, 38);
            this.rbStatic.Name = "rbStatic";
            this.rbStatic.Size = new System.Drawing.Size(127, 17);
            this.rbStatic.TabIndex = 1;
            this.rbStatic.TabStop = true;
            this.rbStatic.Text = "Use Static IP address";
            this.rbStatic.UseVisualStyleBackColor = true;
            this.rbStatic.CheckedChanged += new System.EventHandler(this.rbStatic_CheckedChanged);
            // 
            // rbDHCP
            // 
            this.rbDHCP.AutoSize = true;
            this.rbDHCP.Location = new System.Drawing.Point(18, 14);
            this.rbDHCP.Name = "rbDHCP";
            this.rbDHCP.Size = new System.Drawing.Size(77, 17);
            this.rbDHCP.TabIndex = 0;
            this.rbDHCP.TabStop = true;
            this.rbDHCP.Text = "Use DHCP";
            this.rbDHCP.UseVisualStyleBackColor = true;
            this.rbDHCP.CheckedChanged += new System.EventHandler(this.rbDHCP_CheckedChanged);
            // 
            // tbDNSAddress
            // 
            this.tbDNSAddress.Location = new System.Drawing.Point(138, 65);
            this.tbDNSAddress.Name = "tbDNSAddress";
            this.tbDNSAddress.Size = new System.Drawing.Size(109, 20);
            this.tbDNSAddress.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(38, 68);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "DNS Server";
            // 
            // pnlDNS
            // 
            this.pnlDNS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlDNS.Controls.Add(this.tbDNSAddress);
            this.pnlDNS.Controls.Add(this.label4);
            this.pnlDNS.Controls.Add(this.rbDNSStatic);
            this.pnlDNS.Controls.Add(this.rbDNSAuto);
            this.pnlDNS.Location = new System.Drawing.Point(12, 205);
            this.pnlDNS.Name = "pnlDNS";
            this.pnlDNS.Size = new System.Drawing.Size(361, 100);
            this.pnlDNS.TabIndex = 1;
            // 
            // rbDNSStatic
            // 
            this.rbDNSStatic.AutoSize = true;
            this.rbDNSStatic.Location = new System.Drawing.Point(18, 42);
            this.rbDNSStatic.Name = "rbDNSStatic";
            this.rbDNSStatic.Size = new System.Drawing.Size(157, 17);
            this.rbDNSStatic.TabIndex = 11;
            this.rbDNSStatic.TabStop = true;
            this.rbDNSStatic.Text = "Use DNS Server IP address";
            this.rbDNSStatic.UseVisualStyleBackColor = true;
            this.rbDNSStatic.CheckedChanged += new System.EventHandler(this.rbDNSStatic_CheckedChanged);
            // 
            // rbDNSAuto
            // 
            this.rbDNSAuto.AutoSize = true;
            this.rbDNSAuto.Location = new System.Drawing.Point(18, 15);
            this.rbDNSAuto.Name = "rbDNSAuto";
            this.rbDNSAuto.Size = new System.Drawing.Size(220, 17);
            this.rbDNSAuto.TabIndex = 10;
            this.rbDNSAuto.TabStop = true;
            this.rbDNSAuto.Text = "Obtain DNS Server address automatically";
            this.rbDNSAuto.UseVisualStyleBackColor = true;
            this.rbDNSAuto.CheckedChanged += new System.EventHandler(this.rbDNSAuto_CheckedChanged);
            // 
            // bttnApplyNetworkSettings
            // 
            this.bttnApplyNetworkSettings.Location = new System.Drawing.Point(113, 321);
            this.bttnApplyNetworkSettings.Name = "bttnApplyNetworkSettings";
            this.bttnApplyNetworkSettings.Size = new System.Drawing.Size(75, 23);
            this.bttnApplyNetworkSettings.TabIndex = 2;
            this.bttnApplyNetworkSettings.Text = "Apply";
            this.bttnApplyNetworkSettings.UseVisualStyleBackColor = true;
            this.bttnApplyNetworkSettings.Click += new System.EventHandler(this.bttnApplyNetworkSettings_Click);
            // 
            // bttnCancel
            // 
            this.bttnCancel.Location = new System.Drawing.Point(207, 321);
            this.bttnCancel.Name = "bttnCancel";
            this.bttnCancel.Size = new System.Drawing.Size(75, 23);
            this.bttnCancel.TabIndex = 3;
            this.bttnCancel.Text = "Cancel";
            this.bttnCancel.UseVisualStyleBackColor = true;
            this.bttnCancel.Click += new System.EventHandler(this.bttnCancel_Click);
            // 
            // lblWarning
            // 
            this.lblWarning.AutoSize = true;
            this.lblWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWarning.ForeColor = System.Drawing.Color.Red;
            this.lblWarning.Location = new System.Drawing.Point(12, 9);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(0, 15);
            this.lblWarning.TabIndex = 4;
            // 
            // NetworkSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(487, 358);
            this.Controls.Add(this.lblWarning);
            this.Controls.Add(this.bttnCancel);
            this.Controls.Add(this.bttnApplyNetworkSettings);
            this.Controls.Add(this.pnlDNS);
            this.Controls.Add(this.pnlIPAddress);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "NetworkSettings";
            this.Text = "Network Settings";
            this.pnlIPAddress.ResumeLayout(false);
            this.pnlIPAddress.PerformLayout();
            this.pnlDNS.ResumeLayout(false);
            this.pnlDNS.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

    /// <summary>
    /// Carries one controller's network settings into the form. Each address is an int whose most
    /// significant byte is the first dotted part. For IPConfigurationMethod and DNSType, the form
    /// reads 1 as DHCP and automatic DNS, and any other value as static.
    /// </summary>
    public class NetworkValues
    {
        public string MacAddress;
        public byte IPConfigurationMethod;
        public int IPAddress;
        public int SubnetMask;
        public int Gateway;
        public byte DNSType;
        public int DNSAddress;
    }
}
