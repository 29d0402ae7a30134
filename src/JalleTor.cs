/*
 * Main window of a desktop tool that drives one controller through the `comms` object, which is
 * created and started in the Load handler and stopped on closing. Buttons and menu items build
 * command strings and pass them to `comms.SendCommands`, and most of them first ask `IsOnline` for
 * a connection and an online check. Results and hints go to the `lvOutput` list. The public
 * getters and `AddListViewItem` marshal onto the UI thread, so the configuration step can run from
 * any thread. Flags such as `mercuryActivated`, `connectedToController`, `CheckingVersion` and
 * `OEMCodeSteps` hold state between clicks.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Configuration;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace JalleTor
{
    /// <summary>
    /// Main form.
    /// </summary>
    public partial class JalleTor : Form
    {
        #region fields
        /// <summary>
        /// Define the communications class variable.
        /// </summary>
        public MercuryComms comms;

        /// <summary>
        /// Flag to indicate that Form is actually getting closed.
        /// </summary>
        public bool FormIsClosing = false;

        /// <summary>
        /// Flag to indicate that this is just a version type request and not to alter the configuration.
        /// </summary>
        public bool CheckingVersion = false;

        /// <summary>
        /// Flag to indicate if Mercury is actually connected.
        /// </summary>
        public bool mercuryActivated = false;

        /// <summary>
        /// Flag to indicate if connect step was successful,
        /// i.e. information was registered only if this step was succesful.
        /// </summary>
        public bool connectedToController = false;

        /// <summary>
        /// Actual firmware version reported my controller
        /// </summary>
        public string ReportedVersion;

        /// <summary>
        /// Serial Number reported by controller.
        /// </summary>
        public int SerialNumber;

        /// <summary>
        /// Indicate the next OEM Step to lead to success.
        /// </summary>
        public Byte OEMCodeSteps = 0;
        #endregion
        #region Form Level Methods
        public JalleTor()
        {
            InitializeComponent();
        }

        // delegate to addItem to listview from another thred
        private delegate void AddListViewItemDelegate(ListViewItem oneLine);

        /// <summary>
        /// Adds a line to the output list from any thread. Off the UI thread, Invoke runs this same
        /// method on the UI thread, where InvokeRequired is false and the item is added; the caller
        /// blocks until that finishes.
        /// </summary>
        public void AddListViewItem(System.Windows.Forms.ListViewItem oneLine)
        {
            if (this.lvOutput.InvokeRequired)
            {
                this.Invoke(new AddListViewItemDelegate(AddListViewItem), new object[] { oneLine });
            }
            else
            {
                this.lvOutput.Items.Add(oneLine);
            }
        }


        // delegate to get cbSecurity from another thread
        private delegate string GetSelectedSecurityDelegate();

        /// <summary>
        /// Returns the text of the selected security item, re-entering itself through Invoke when
        /// called off the UI thread, the same way `AddListViewItem` does. The boxed result of
        /// Invoke is cast back to string.
        /// </summary>
        public string GetSelectedSecurity()
        {
            if (this.cbSecurity.InvokeRequired)
            {
                // Delegate to get security.
                return (string) this.Invoke(new GetSelectedSecurityDelegate(GetSelectedSecurity));
            }
            else
                return this.cbSecurity.SelectedItem.ToString();
        }

        // delegate to get CallaRexPortValue from another thread
        private delegate string GetSelectedCallaRexPortValueDelegate();

        /// <summary>
        /// Returns the port box text exactly as typed, with no parsing; the text changed handler
        /// only reports bad entries and does not stop them reaching this value.
        /// </summary>
        public string GetSelectedCallaRexPortValue()
        {
            if (this.tbCallaRexPort.InvokeRequired)
            {
                // Delegate to get CallaRexPort Value.
                return (string) this.Invoke(new GetSelectedCallaRexPortValueDelegate(GetSelectedCallaRexPortValue));
            }
            else
                return this.tbCallaRexPort.Text;
        }

        // delegate to get Model Text from another thread
        private delegate string GetModelTextDelegate();

        /// <summary>
        /// Reads the combo box Text rather than SelectedItem, so a typed model name is returned as
        /// well as a picked one.
        /// </summary>
        public string GetModelText()
        {
            if (this.cbModel.InvokeRequired)
            {
                return (string)this.Invoke(new GetModelTextDelegate(GetModelText));
            }
            else
                return this.cbModel.Text;
        }

        public void StartNetworkSettingsDialog(NetworkValues networkValues)
        {
            // The dialog gets the same `comms` instance, and ShowDialog blocks until the user
            // closes it.
            NetworkSettings networkSettings = new NetworkSettings(networkValues, comms);
            networkSettings.ShowDialog();
        }

        /// <summary>
        /// Builds and sends the three configuration commands when `proceed` is true, or reports
        /// that the firmware is too old when it is false. It uses only the marshalling getters and
        /// `AddListViewItem`, so it works from a non-UI thread.
        /// </summary>
        public void ProceedWithConfiguration(bool proceed)
        {
            if (!proceed)
            {
                ListViewItem LvItem = new ListViewItem(String.Format("Current firmware version is {0}. Upgrade to 1.229 or higher to configure", ReportedVersion));
                LvItem.ForeColor = Color.Red;

                AddListViewItem(LvItem);
            }
            else
            {
                String[] configCommands = new string[3];

                int secSetting = 0;

                // Maps the security choice to the number placed in both commands: "None" gives 0,
                // "TLS IF Available" gives 4, "TLS Required" gives 3; any other text keeps the
                // starting 0.
                switch (GetSelectedSecurity())
                {
                    case "None":
                        secSetting = 0;
                        break;
                    case "TLS IF Available":
                        secSetting = 4;
                        break;
                    case "TLS Required":
                        secSetting = 3;
                        break;
                }

                string connectTo = ConfigurationManager.AppSettings["ConnectTo"];
                // A ConnectTo value starting with "p" or "P", such as "Production", picks the
                // first host name; any other value picks the alternative host. Both commands then
                // use the same security number and port, e.g. "903 1 0 4 2 0 3001 20 0 ..." for
                // TLS IF Available and port 3001.
                if (connectTo.ToLower().StartsWith("p"))
                {
                    configCommands[0] = String.Format("903 1 0 {0} 2 0 {1} 20 0 \"hub.example\"", secSetting, GetSelectedCallaRexPortValue());
                    configCommands[1] = String.Format("904 1 0 {0} 2 0 {1} 20 0 \"hub.example\"", secSetting, GetSelectedCallaRexPortValue());
                }
                else
                {
                    configCommands[0] = String.Format("903 1 0 {0} 2 0 {1} 20 0 \"hub-test.example\"", secSetting, GetSelectedCallaRexPortValue());
                    configCommands[1] = String.Format("904 1 0 {0} 2 0 {1} 20 0 \"hub-test.example\"", secSetting, GetSelectedCallaRexPortValue());
                }

                configCommands[2] = "913 1";

                // All three commands go in one call, with the two host commands before the closing
                // one.
                comms.SendCommands(configCommands, false);

                string[] infoComment = new string[3];
                infoComment[0] = "If all commands are accepted by controller, you will not see any reply back from it.";
                infoComment[1] = "If this controller is properly configured in CallaRex it should come online automatically.";
                infoComment[2] = "If it is not configured, it should be present in the 'Not Configured controllers' in the Mercury Test Tool.";

                foreach (string comment in infoComment)
                {
                    ListViewItem LvItem = new ListViewItem(comment);
                    LvItem.ForeColor = Color.Brown;

                    AddListViewItem(LvItem);
                }
            }
        }

        /// <summary>
        /// Adds straight to the list with no Invoke, so it must only be called on the UI thread;
        /// `AddListViewItem` is the thread-safe route.
        /// </summary>
        public void ShowOutputLine(string command, Color color)
        {
            ListViewItem LvItem = new ListViewItem(command);
            LvItem.ForeColor = color;
            lvOutput.Items.Add(LvItem);
        }

        /// <summary>
        /// Test if controller is online
        /// </summary>
        /// <returns></returns>
        public bool IsOnline()
        {
            // `mercuryActivated` is set by the Connect button, so this catches clicks made before
            // any connect attempt.
            if (!mercuryActivated)
            {
                ShowOutputLine("Please connect to the controller first", Color.Red);
                return false;
            }

            try
            {
                // A result other than 1 from the online check counts as offline.
                if (ReplyUtils.CheckOnlineSCP(1) != 1)
                {
                    ShowOutputLine("Controller is not online. Can't get info.", Color.Red);
                    return false;
                }
            }
            catch (Exception)
            {
                // Any exception from the online check is treated as a missing connection rather
                // than passed on.
                ShowOutputLine("Please connect to the controller first.", Color.Red);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Converting an original "EP" controller to "LanriBex" OEMCODE
        /// </summary>
        private void bttnOEMCode_Click(object sender, EventArgs e)
        {
            if (!IsOnline()) return;

            DialogResult dr = MessageBox.Show("Selecting 'Yes' will convert this controller to LanriBex OEM Code. This conversion is NOT reversable. Do you want to continue?",
                    "IMPORTANT!", MessageBoxButtons.YesNo);

            if (dr == DialogResult.Yes)
            {
                // Marks the first step of the conversion sequence before the command is sent. The
                // command itself is the same one Info sends, so this flag is what sets the two
                // requests apart.
                OEMCodeSteps = 1;
                ListViewItem LvItem = new ListViewItem("STARTED CHANGING THE OEM CODE");
                LvItem.ForeColor = Color.Green;

                AddListViewItem(LvItem);

                string[] command = new string[1] { "401 1" }; 

                comms.SendCommands(command, false);
            }

        }
        #endregion Form Level Methods

        #region TextBoxes

        private void tbIP1_TextChanged(object sender, EventArgs e)
        {
            byte result;
            // byte.TryParse accepts only 0 to 255, so "256", letters or an empty box, for example
            // while retyping, log an error line. The text is still kept as typed.
            if (!byte.TryParse(tbIP1.Text, out result))
            {
                ShowOutputLine("Illegal entry into first octet of the IP Address.", Color.Red);
            }
            // Any change to the address, even an invalid one, clears the connected flag so the
            // next Connect click is not refused as a duplicate.
            connectedToController = false;
        }

        private void tbIP2_TextChanged(object sender, EventArgs e)
        {
            byte result;
            if (!byte.TryParse(tbIP2.Text, out result))
            {
                ShowOutputLine("Illegal entry into second octet of the IP Address.", Color.Red);
            }
            connectedToController = false;
        }

        private void tbIP3_TextChanged(object sender, EventArgs e)
        {
            byte result;
            if (!byte.TryParse(tbIP3.Text, out result))
            {
                ShowOutputLine("Illegal entry into third octet of the IP Address.", Color.Red);
            }
            connectedToController = false;
        }

        private void tbIP4_TextChanged(object sender, EventArgs e)
        {
            byte result;
            if (!byte.TryParse(tbIP4.Text, out result))
            {
                ShowOutputLine("Illegal entry into fourth octet of the IP Address.", Color.Red);
            }
            connectedToController = false;
        }

        private void tbPort_TextChanged(object sender, EventArgs e)
        {
            UInt16 result;
            // UInt16 allows 0 to 65535; the box allows five characters, so "70000" fits but fails
            // here.
            if (!UInt16.TryParse(tbPort.Text,out result))
            {
                ShowOutputLine("Illegal entry into controller port.", Color.Red);
            }
            connectedToController = false;
        }

        #endregion TextBoxes

        #region Textboxes

        private void tbCallaRexPort_TextChanged(object sender, EventArgs e)
        {
            // Unlike the address and port boxes, this does not clear `connectedToController`,
            // since this port is only used when building the configuration commands.
            UInt16 result;
            if (!UInt16.TryParse(tbCallaRexPort.Text, out result))
            {
                ShowOutputLine("Illegal entry into CallaRexPort.", Color.Red);
            }
        }
        #endregion

        #region Load & Close
        private void JalleTor_Load(object sender, EventArgs e)
        {
            // Sets the selection to a list item, replacing the designer's default text, which
            // matches no item.
            cbModel.SelectedItem = "EP1502";

            // Remove debug files left over from a previous run.
            string fileName = string.Empty;
            // Deletes ScpDebug* files in the working directory before communications start. The
            // first file that cannot be deleted ends the loop, and its name is reported.
            string[] debugFiles = Directory.GetFiles(Directory.GetCurrentDirectory(), "ScpDebug*");
            try
            {
                foreach (string debugFile in debugFiles)
                {
                    fileName = debugFile;
                    File.Delete(debugFile);
                }
            }
            catch (Exception ex)
            {
                ShowOutputLine(String.Format("Could not delete file {0}. {1}", fileName, ex.Message), Color.Red);
            }

            Thread.Sleep(100);

            // Display the current version.
            this.Text = String.Format("CallaRex Connect  Version {0}", Assembly.GetEntryAssembly().GetName().Version);

            // Start the communications.
            comms = new MercuryComms(this);
            // The comms object takes this form so it can write output back. It is started before
            // debugging is switched on.
            comms.Start();
            comms.StartDebugging();
        }

        private void JalleTor_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // `comms` stays null if Load failed before creating it, so the check avoids a null
                // call. Shutdown runs in the reverse order of Load: debugging stops, then
                // communications.
                if (comms != null)
                {
                    comms.StopDebugging();
                    comms.Stop();
                }

                Thread.Sleep(100);

                // The flag is raised only after comms has stopped, with short pauses around it,
                // before the form is disposed.
                FormIsClosing = true;

                Thread.Sleep(100);

                this.Dispose();
            }
            catch
            {

            }
        }

        #endregion

        #region Toolstrip
        private void callaRexLoginToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("https://login.example");
        }

        private void lanriBexWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.vendor.example/");
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LanriBexAbout lanriBexAbout = new LanriBexAbout();
            lanriBexAbout.ShowDialog();
        }
        #endregion

        #region Buttons
        private void bttnNetworkSettings_Click(object sender, EventArgs e)
        {
            // Sends without the `IsOnline` check used by Info, Reset, Upgrade and Configure.
            string[] cmd = new string[1] { "900 1 2" };
            comms.SendCommands(cmd, false);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormIsClosing = true;
            Thread.Sleep(100);
            this.Dispose();
        }

        private void bttnConnect_Click(object sender, EventArgs e)
        {
            if (connectedToController)
            {
                ShowOutputLine("Already connected to the controller", Color.Red);
                return;
            }

            String[] commandPack;

            // Models whose text starts with "PW" or "PRO" load the alternate command file; all
            // others, such as "EP1502", load the default. Paths are relative to the working
            // directory.
            if (cbModel.Text.StartsWith("PW") || cbModel.Text.StartsWith("PRO"))
                commandPack = File.ReadAllLines("CommandFiles\\scp_PW.ini");
            else
                commandPack = File.ReadAllLines("CommandFiles\\scp.ini");

            // This is the only call here that passes true as the second argument.
            comms.SendCommands(commandPack, true);

            Thread.Sleep(100);
            // Set after sending, whatever the reply, so later checks depend on `IsOnline`'s online
            // query rather than on this flag alone.
            mercuryActivated = true;
        }

        private void bttnClear_Click(object sender, EventArgs e)
        {
            lvOutput.Items.Clear();
        }

        private void bttnReset_Click(object sender, EventArgs e)
        {
            if (!IsOnline()) return;

            DialogResult dr = MessageBox.Show("Reset erases ALL configuration from the controller. Do you want to continue?",
                "IMPORTANT!", MessageBoxButtons.YesNo);

            if (dr == DialogResult.Yes)
            {
                string[] cmd = new string[1] { "301 1" };
                comms.SendCommands(cmd, false);
            }
        }

        private void bttnUpgradeFirmware_Click(object sender, EventArgs e)
        {
            if (!IsOnline()) return;

            DialogResult dr = MessageBox.Show("It might take up to 10 minutes to upgrade the controller. Do you want to continue?",
                "IMPORTANT!", MessageBoxButtons.YesNo);

            if (dr == DialogResult.Yes)
            {
                string currentFolder = Directory.GetCurrentDirectory();
                string mercuryFolder = string.Format("{0}\\MercuryFiles", currentFolder);
                // Looks for files under MercuryFiles whose names start with the selected model,
                // e.g. "EP1502*". If several match, the first one returned is used.
                string[] fileEntries = Directory.GetFiles(mercuryFolder, cbModel.SelectedItem.ToString() + "*");

                if (fileEntries.Length == 0)
                {
                    ShowOutputLine(string.Format("Could not find firmware upgrade file for model {0}", cbModel.SelectedItem.ToString()), Color.Red);
                }
                else if (fileEntries[0].Length > 0)
                {
                    ShowOutputLine(string.Format("Upgrade File: {0}", fileEntries[0]), Color.Green);

                    // The full path is quoted so that spaces in the folder name stay within one
                    // argument.
                    string cmdAndFileName = String.Format("206 1 \"{0}\"", fileEntries[0]);
                    string[] cmd = new string[1] { cmdAndFileName };
                    comms.SendCommands(cmd, false);

                    ShowOutputLine("Starting upgrade.Please Wait.Upgrade is complete when controller DISCONNECTS", Color.Brown);
                    ShowOutputLine("and AFTER THAT reports back it's status.", Color.Brown);
                }
                else
                {
                    ShowOutputLine(string.Format("Could not find firmware upgrade file for model {0}", cbModel.SelectedItem.ToString()), Color.Red);
                }

            }
        }

        private void bttnInfo_Click(object sender, EventArgs e)
        {
            if (!IsOnline()) return;

            string[] cmd = new string[1] { "401 1" };
            comms.SendCommands(cmd, false);
        }

        private void bttnConfigure_Click(object sender, EventArgs e)
        {
            if (!IsOnline()) return;

            // Sends the same request as Info, but with `CheckingVersion` raised first to mark it
            // as a version check.
            CheckingVersion = true;
            string[] cmd = new string[1] { "401 1" };
            comms.SendCommands(cmd, false);
        }
        #endregion


    }
}
