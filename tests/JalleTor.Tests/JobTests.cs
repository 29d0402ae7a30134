/*
 * Runs each job the way a user would: the tests type into the main window's boxes, click its
 * buttons and answer its dialogs, then check the lines and colors written to lvOutput and the
 * values kept on the form. The SCPDLL class answers every command as the controller would. Each
 * test calls Start for a fresh window, and xUnit calls Dispose afterwards. Replies arrive on
 * MercuryComms's reader thread, so the tests poll with WaitFor, which also pumps the message loop.
 * SCPDLL keeps its controller state in static fields, so firmware, serial number and network
 * values changed by one test remain for later tests in the same process.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace JalleTor.Tests
{
    /// <summary>
    /// Each job as a user runs it: the main window, its MercuryComms and the controller stand-in.
    /// </summary>
    public class JobTests : IDisposable
    {
        /// <summary>
        /// Null until Start runs, which is why Dispose checks it.
        /// </summary>
        private JalleTor form;

        static JobTests()
        {
            // The tests run inside the test host, whose own config file, already read, has no
            // ConnectTo: point Mono's configuration at the program's App.config and read it anew.
            BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
            // Both members are non-public and are reached by reflection; if either name is absent,
            // GetProperty or GetField returns null and the type initializer throws, which fails
            // every test in the class.
            AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", hidden).GetValue(AppDomain.CurrentDomain);
            setup.ConfigurationFile = typeof(JobTests).Assembly.Location + ".config";
            object configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Runs only after the path above is set, so the next configuration read uses the new
            // file.
            configSystem.GetType().GetField("cfg", hidden).SetValue(configSystem, null);
        }

        private void Start()
        {
            // The build makes MercuryFiles beside the exe only; the tests run in their own folder.
            Directory.CreateDirectory("MercuryFiles");
            form = new JalleTor();
            // Show rather than ShowDialog, so the test thread keeps control; the window's messages
            // are handled only inside WaitFor's DoEvents and inside modal dialogs.
            form.Show();
        }

        public void Dispose()
        {
            // The Exit test has already closed and disposed the window, hence the IsDisposed
            // check.
            if (form != null && !form.IsDisposed)
                form.Close();
        }

        private void WaitFor(Func<bool> done)
        {
            // Allows up to 10 seconds and checks every 20 ms. DoEvents lets work posted to the UI
            // thread run, such as the network dialog started with BeginInvoke, along with
            // OnDialog's timers.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done())
            {
                // On timeout the failure message lists every output line, which shows how far the
                // job got.
                Assert.True(DateTime.Now < end, "timed out; the list holds:\n" + String.Join("\n", form.lvOutput.Items.Cast<ListViewItem>().Select(l => l.Text)));
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// The first line after the last one that holds command (or after none) that holds text.
        /// </summary>
        private ListViewItem LineAfter(string command, string text)
        {
            ListViewItem[] lines = form.lvOutput.Items.Cast<ListViewItem>().ToArray();
            // FindLastIndex gives -1 when no line holds command, and the method then returns null,
            // as it does when text is missing. The search starts at the command line itself.
            // Example: with lines "401 1", "Model: X", "401 1" and command "401 1", from is 2, so
            // "Model" is not found; repeating a command hides the replies to the earlier one.
            int from = command == null ? 0 : Array.FindLastIndex(lines, l => l.Text.Contains(command));
            return from < 0 ? null : lines.Skip(from).FirstOrDefault(l => l.Text.Contains(text));
        }

        private ListViewItem Line(string text)
        {
            // Searches from the first line, so the earliest match wins.
            return LineAfter(null, text);
        }

        /// <summary>
        /// One of the controls that a form keeps in a field of its own.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            // Finds public and private fields alike. A wrong name makes GetField return null, so
            // the call throws NullReferenceException; a field of another type throws
            // InvalidCastException.
            return (T)owner.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private void Click(string button)
        {
            Field<Button>(form, button).PerformClick();
        }

        /// <summary>
        /// Runs answer on the next dialog, from inside the loop that waits for it to close.
        /// </summary>
        private static void OnDialog(Action<Form> answer)
        {
            // A Windows Forms timer ticks on the UI thread, so the answer runs inside the dialog's
            // own modal loop or inside WaitFor's DoEvents. It must be armed before the click that
            // opens the dialog, because that click does not return until the dialog closes.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                // Only a modal form counts, so the main window, opened with Show, is skipped until
                // a dialog appears.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                // Disposed before answering, so the timer fires once; a second dialog needs a
                // second OnDialog call.
                timer.Dispose();
                answer(dialog);
            };
            timer.Start();
        }

        private void ClickAndAnswerYes(string button)
        {
            // Setting DialogResult on a modal form closes it with that result, so the confirmation
            // reads as Yes.
            OnDialog(d => d.DialogResult = DialogResult.Yes);
            Click(button);
        }

        private void Connect(string ip, string reply)
        {
            // The address must have four dot-separated parts, or an index is out of range.
            string[] octets = ip.Split('.');
            form.tbIP1.Text = octets[0];
            form.tbIP2.Text = octets[1];
            form.tbIP3.Text = octets[2];
            form.tbIP4.Text = octets[3];
            form.tbPort.Text = "3001";
            Click("bttnConnect");
            // Waits for the reply after the last line that holds the quoted address and port,
            // which is the create-SCP line of the setup file with {IP} and {PORT} filled in.
            WaitFor(() => LineAfter(String.Format("\"{0}\" 3001", ip), reply) != null);
        }

        private void Upgrade(string version)
        {
            // The driver takes the version from the digits before the extension, so "1.281"
            // becomes major 1 and minor 281. The file exists only so that the driver's File.Exists
            // check passes.
            string file = Path.Combine("MercuryFiles", "EP1502_" + version + ".crc");
            File.WriteAllText(file, "firmware");
            ClickAndAnswerYes("bttnUpgradeFirmware");
            // Waits for the on-line line after 206, because the controller reboots: it goes
            // off-line first, then on-line.
            WaitFor(() => LineAfter("206 1", "SCP 1 on-line") != null);
            // Deleted afterwards so the folder holds no firmware file, the state that
            // UpgradeSendsTheModelsFirmwareFile expects before its own Upgrade call.
            File.Delete(file);
        }

        [Fact]
        public void StartDeletesOldDebugFilesShowsTheVersionAndDebugs()
        {
            File.WriteAllText("ScpDebug_old.txt", "left from an earlier run");
            Start();

            Assert.False(File.Exists("ScpDebug_old.txt"));
            Assert.Equal("CallaRex Connect  Version " + Assembly.GetEntryAssembly().GetName().Version, form.Text);
            Connect("127.0.0.1", "SCP 1 on-line");
            // The log holds the setup line with the address and port filled in, which shows that
            // debugging was on while connecting.
            Assert.Contains("-> 1003 1 1 1 \"127.0.0.1\" 3001", File.ReadAllText("ScpDebug.txt"));
        }

        [Theory]
        [InlineData("tbIP2", "256", "Illegal entry into second octet of the IP Address.")]
        [InlineData("tbPort", "70000", "Illegal entry into controller port.")]
        [InlineData("tbCallaRexPort", "port", "Illegal entry into CallaRexPort.")]
        public void IllegalEntryShowsItsRedWarning(string box, string text, string warning)
        {
            Start();
            // Setting Text alone, with no click, must produce the warning. The theory's values are
            // 256, above the 255 an octet holds, 70000, above the largest TCP port 65535, and a
            // word where a number belongs.
            Field<Control>(form, box).Text = text;

            Assert.Equal(Color.Red, Line(warning).ForeColor);
        }

        [Fact]
        public void ClearScreenEmptiesTheList()
        {
            Start();
            // Any illegal entry puts a line in the list.
            form.tbPort.Text = "x";
            Assert.NotEmpty(form.lvOutput.Items);

            Click("bttnClear");
            Assert.Empty(form.lvOutput.Items);
        }

        [Fact]
        public void ConnectReachesOnlyTheControllersAddressAndOnlyOnce()
        {
            Start();
            Connect("127.0.0.2", "SCP 1 off-line: Timeout");
            Assert.Equal(0, ReplyUtils.CheckOnlineSCP(1));

            // Editing the address allows a new Connect.
            Connect("127.0.0.1", "SCP/HOST COMM");
            Assert.NotNull(LineAfter("\"127.0.0.1\"", "SCP 1 on-line"));
            Assert.True(form.connectedToController);
            Assert.Equal(1, ReplyUtils.CheckOnlineSCP(1));

            Click("bttnConnect");
            Assert.Equal(Color.Red, Line("Already connected to the controller").ForeColor);
        }

        [Fact]
        public void ConnectWithPWModelSendsThePWCommandFile()
        {
            Start();
            // Compared with the create line checked in the first test, the fourth word, the model,
            // changes from 1 to 2.
            form.cbModel.SelectedItem = "PW6K1IC";
            Connect("127.0.0.1", "SCP 1 on-line");

            Assert.NotNull(Line("1003 1 1 2 \"127.0.0.1\" 3001"));
        }

        [Fact]
        public void InfoAsksForConnectionThenShowsTheIDReport()
        {
            Start();
            Click("bttnInfo");
            Assert.NotNull(Line("Please connect to the controller first"));

            Connect("127.0.0.1", "SCP 1 on-line");
            Click("bttnInfo");
            // Waits on the MAC line, because ShowIDReport writes it last of the four.
            WaitFor(() => LineAfter("401 1", "MAC address: 02:00:00:12:34:56") != null);
            Assert.NotNull(LineAfter("401 1", "Model: EP1502"));
            // Compared with the values stored from the same report, because earlier tests may have
            // changed the firmware.
            Assert.NotNull(LineAfter("401 1", "Firmware version: " + form.ReportedVersion));
            Assert.NotNull(LineAfter("401 1", "Serial number: " + form.SerialNumber));
        }

        [Fact]
        public void ResetRebootsTheController()
        {
            Start();
            Connect("127.0.0.1", "SCP 1 on-line");
            ClickAndAnswerYes("bttnReset");

            WaitFor(() => LineAfter("301 1", "SCP 1 on-line") != null);
            // The off-line line comes before the on-line line the wait saw, so it is already in
            // the list.
            Assert.NotNull(LineAfter("301 1", "SCP 1 off-line: Timeout"));
        }

        [Fact]
        public void UpgradeSendsTheModelsFirmwareFile()
        {
            Start();
            Connect("127.0.0.1", "SCP 1 on-line");
            ClickAndAnswerYes("bttnUpgradeFirmware");
            // No firmware file exists yet.
            Assert.Equal(Color.Red, Line("Could not find firmware upgrade file for model EP1502").ForeColor);

            Upgrade("1.281");
            Assert.NotNull(Line("206 1 \""));
            Click("bttnInfo");
            WaitFor(() => LineAfter("401 1", "Firmware version: 1.281") != null);
        }

        [Fact]
        public void ConfigureNeedsFirmware1229ThenSendsTheHubSettings()
        {
            Start();
            Connect("127.0.0.1", "SCP 1 on-line");
            // 1.228 fails ShowIDReport's test (major above 1, or major 1 with minor at least 229),
            // so the configuration does not proceed.
            Upgrade("1.228");
            Click("bttnConfigure");
            WaitFor(() => Line("Current firmware version is 1.228. Upgrade to 1.229 or higher to configure") != null);
            Assert.Equal(Color.Red, Line("Upgrade to 1.229").ForeColor);

            // 1.229 sits exactly on the bound and passes.
            Upgrade("1.229");
            Field<ComboBox>(form, "cbSecurity").SelectedItem = "TLS Required";
            form.tbCallaRexPort.Text = "3002";
            Click("bttnConfigure");
            // 913 commits the staged 903 and 904 settings and reboots, so on-line after 913 marks
            // the end of the job.
            WaitFor(() => LineAfter("913 1", "SCP 1 on-line") != null);
            Assert.NotNull(Line("903 1 0 3 2 0 3002 20 0 \"hub.example\""));
            Assert.NotNull(Line("904 1 0 3 2 0 3002 20 0 \"hub.example\""));
            Assert.Equal(Color.Brown, Line("come online automatically").ForeColor);
        }

        [Fact]
        public void LanriBexOEMWritesTheOEMCodeAndChecksIt()
        {
            Start();
            Connect("127.0.0.1", "SCP 1 on-line");
            ClickAndAnswerYes("bttnOEMCode");

            WaitFor(() => Line("LanriBex OEM code conversion succeeded") != null);
            // The driver keeps the low 20 bits and writes the code above them. Example: serial
            // 0x00012345 becomes 0x2A712345, and shifting right by 20 and masking with 0xFFF gives
            // 0x2A7.
            Assert.Equal(MercuryComms.LanriBexOEMCode, (form.SerialNumber >> 20) & 0xFFF);
            // Back to 0, so the next 401 reply prints the normal report.
            Assert.Equal(0, form.OEMCodeSteps);
        }

        [Fact]
        public void NetworkSettingsShowsAndAppliesTheControllersValues()
        {
            Start();
            Connect("127.0.0.1", "SCP 1 on-line");
            string shownAddress = null;
            var warnings = new System.Collections.Generic.List<string>();
            bool openAfterWarning = true;
            // The dialog opens through BeginInvoke from the reader thread, after the click has
            // returned, so this handler runs during the WaitFor below.
            OnDialog(dialog =>
            {
                Control address = Field<Control>(dialog, "tbIPAddress");
                shownAddress = address.Text;
                // An octet above 255, too few octets, and an IPv6 form.
                foreach (string illegal in new[] { "127.0.0.300", "127.2", "::1" })
                {
                    address.Text = illegal;
                    Field<Button>(dialog, "bttnApplyNetworkSettings").PerformClick();
                    warnings.Add(Field<Control>(dialog, "lblWarning").Text);
                    // Stays true only if the dialog remained open after every warning.
                    openAfterWarning &= dialog.Visible;
                }
                address.Text = "127.0.0.2";
                Field<Button>(dialog, "bttnApplyNetworkSettings").PerformClick();
            });
            Click("bttnNetworkSettings");
            WaitFor(() => LineAfter("913 1", "SCP 1 on-line") != null);

            Assert.Equal("127.0.0.1", shownAddress);
            Assert.All(warnings, warning => Assert.Equal("Illegal format of controller IP Address.", warning));
            Assert.True(openAfterWarning);
            Assert.NotNull(Line("902 1 2 2130706434 -16777216 2130706433 \"02:00:00:12:34:56\" 1 2130706433 0"));

            string readBack = null;
            OnDialog(dialog =>
            {
                readBack = Field<Control>(dialog, "tbIPAddress").Text;
                Field<Button>(dialog, "bttnCancel").PerformClick();
            });
            Click("bttnNetworkSettings");
            WaitFor(() => readBack != null);
            // Reopening the dialog shows the address that 913 committed from the staged 902.
            Assert.Equal("127.0.0.2", readBack);
        }

        [Fact]
        public void AboutShowsTheVersionAndOKClosesIt()
        {
            Start();
            Form about = null;
            string version = null;
            OnDialog(dialog =>
            {
                about = dialog;
                version = Field<Control>(dialog, "lblVersion").Text;
                Field<Button>(dialog, "bttnOK").PerformClick();
            });
            Field<ToolStripItem>(form, "aboutToolStripMenuItem").PerformClick();

            Assert.Equal("Version " + Assembly.GetEntryAssembly().GetName().Version, version);
            // OK's Close hid the modal About box.
            Assert.False(about.Visible);
        }

        [Fact]
        public void ExitEndsTheWindowAndItsComms()
        {
            Start();
            Field<ToolStripItem>(form, "exitToolStripMenuItem").PerformClick();

            Assert.True(form.FormIsClosing);
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void RefusedCommandsAndNAKsShowTheirReasons()
        {
            Start();
            Connect("127.0.0.2", "SCP 1 off-line: Timeout");
            // The controller is off-line, so the driver refuses 900 with error 3 and no dialog
            // opens; this click needs no OnDialog.
            Click("bttnNetworkSettings");
            Assert.Equal(Color.Red, LineAfter("900 1 2", "Command refused by the driver, error 3").ForeColor);

            Connect("127.0.0.1", "SCP 1 on-line");
            // setup is false, so the line is sent as written; the file is missing, so the
            // controller answers with NAK reason invalid data.
            form.comms.SendCommands(new string[] { "206 1 \"MercuryFiles/missing.crc\"" }, false);
            WaitFor(() => LineAfter("206 1", "SCP 1 NAK: invalid data") != null);
        }
    }

    public class ReplyUtilsTests
    {
        [Fact]
        public void DecodersWorkAsTheirCommentsSay()
        {
            // Big-endian: the first byte is high, 0x12 << 8 | 0x34.
            Assert.Equal(0x1234, ReplyUtils.get_int_be(0x12, 0x34));
            Assert.Equal(0x3412, ReplyUtils.get_int_le(0x12, 0x34));
            // Seconds counted from midnight, 1 January 1970; 86400 seconds is one day.
            Assert.Equal(new DateTime(1970, 1, 2), ReplyUtils.MyLongToDTS(86400));
            Assert.Equal("Fail_12", ReplyUtils.CommFailReason(12).ToString());
            Assert.Equal("NAK_d reason:9", ReplyUtils.g_nakReason(9));
            Assert.Equal("TranSource_23", ReplyUtils.GetTranSrcName(23));
        }
    }
}
