using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Mercury.ScpdNet.Wrapper;

namespace JalleTor
{
    /// <summary>
    /// Sends the form's commands to the controller through the driver, and shows the controller's
    /// replies in the form's output list.
    /// </summary>
    public class MercuryComms
    {
        /// <summary>
        /// LanriBex's OEM code, which the conversion writes into the upper 12 bits of the serial number.
        /// </summary>
        public const int LanriBexOEMCode = 0x2A7;

        private JalleTor form;
        private Thread replyThread;
        private volatile bool stopping = false;

        public MercuryComms(JalleTor jalleTor)
        {
            form = jalleTor;
        }

        /// <summary>
        /// Starts the thread that reads the driver's replies.
        /// </summary>
        public void Start()
        {
            stopping = false;
            replyThread = new Thread(ReadReplies);
            replyThread.IsBackground = true;
            replyThread.Start();
        }

        public void Stop()
        {
            stopping = true;
        }

        public void StartDebugging()
        {
            SCPDLL.scpDebugSet(1);
        }

        public void StopDebugging()
        {
            SCPDLL.scpDebugSet(0);
        }

        /// <summary>
        /// Shows and sends each non-empty line in order. setup is true only for the lines of a
        /// command file: the form's address and port then go into the line that carries {IP} and
        /// {PORT}, and the form counts as connected when the driver takes every line.
        /// </summary>
        public void SendCommands(string[] lines, bool setup)
        {
            bool allAccepted = true;

            foreach (string line in lines)
            {
                if (line.Trim().Length == 0)
                    continue;

                string command = line;
                if (setup)
                {
                    string ip = String.Format("{0}.{1}.{2}.{3}", form.tbIP1.Text, form.tbIP2.Text, form.tbIP3.Text, form.tbIP4.Text);
                    command = line.Replace("{IP}", ip).Replace("{PORT}", form.tbPort.Text);
                }

                form.AddListViewItem(new ListViewItem(command));

                if (!SCPDLL.scpConfigCommand(command))
                {
                    allAccepted = false;
                    ShowLine(String.Format("Command refused by the driver, error {0}", ReplyUtils.GetSCPPostError()), Color.Red);
                }
            }

            if (setup && allAccepted)
                form.connectedToController = true;
        }

        private void ShowLine(string text, Color color)
        {
            ListViewItem LvItem = new ListViewItem(text);
            LvItem.ForeColor = color;
            form.AddListViewItem(LvItem);
        }

        /// <summary>
        /// Runs on its own thread until Stop is called or the form is closing.
        /// </summary>
        private void ReadReplies()
        {
            while (!stopping && !form.FormIsClosing)
            {
                SCPReply reply = SCPDLL.scpGetReply();
                if (reply == null)
                {
                    Thread.Sleep(50);
                    continue;
                }

                try
                {
                    ShowReply(reply);
                }
                catch (InvalidOperationException)
                {
                    // The form went away while the reply was being shown.
                    return;
                }
            }
        }

        private void ShowReply(SCPReply reply)
        {
            switch ((enSCPReplyType)reply.ReplyType)
            {
                case enSCPReplyType.enSCPReplyCommStatus:
                    if (reply.CommStatus == 1)
                        ShowLine(String.Format("SCP {0} on-line", reply.ScpNumber), Color.Green);
                    else
                        ShowLine(String.Format("SCP {0} off-line: {1}", reply.ScpNumber, ReplyUtils.CommFailReason(reply.ErrorCode)), Color.Red);
                    break;
                case enSCPReplyType.enSCPReplyNAK:
                    ShowLine(String.Format("SCP {0} NAK: {1}", reply.ScpNumber, ReplyUtils.g_nakReason(reply.NakReason)), Color.Red);
                    break;
                case enSCPReplyType.enSCPReplyTransaction:
                    ShowLine(String.Format("SCP {0} transaction {1} {2} code {3}", reply.ScpNumber, ReplyUtils.MyLongToDTS(reply.TranTime), ReplyUtils.GetTranSrcName(reply.TranSourceType), reply.TranCode), Color.Black);
                    break;
                case enSCPReplyType.enSCPReplyIDReport:
                    ShowIDReport(reply);
                    break;
                case enSCPReplyType.enSCPReplyWebConfigNetwork:
                    NetworkValues networkValues = new NetworkValues();
                    networkValues.MacAddress = reply.MacAddress;
                    networkValues.IPConfigurationMethod = reply.IPConfigurationMethod;
                    networkValues.IPAddress = reply.IPAddress;
                    networkValues.SubnetMask = reply.SubnetMask;
                    networkValues.Gateway = reply.Gateway;
                    networkValues.DNSType = reply.DNSType;
                    networkValues.DNSAddress = reply.DNSAddress;
                    // The dialog belongs to the UI thread, and replies keep coming while it is open.
                    form.BeginInvoke(new Action<NetworkValues>(form.StartNetworkSettingsDialog), networkValues);
                    break;
                default:
                    ShowLine(String.Format("SCP {0} reply {1}", reply.ScpNumber, (enSCPReplyType)reply.ReplyType), Color.Black);
                    break;
            }
        }

        /// <summary>
        /// The answer to "401 1", which Configure, LanriBex OEM and Info all send.
        /// </summary>
        private void ShowIDReport(SCPReply reply)
        {
            form.ReportedVersion = String.Format("{0}.{1}", reply.FirmwareMajor, reply.FirmwareMinor);
            form.SerialNumber = reply.SerialNumber;

            if (form.CheckingVersion)
            {
                form.CheckingVersion = false;
                form.ProceedWithConfiguration(reply.FirmwareMajor > 1 || (reply.FirmwareMajor == 1 && reply.FirmwareMinor >= 229));
            }
            else if (form.OEMCodeSteps == 1)
            {
                // Write the OEM code, then read the serial number back.
                form.OEMCodeSteps = 2;
                SendCommands(new string[] { String.Format("316 1 {0}", LanriBexOEMCode), "401 1" }, false);
            }
            else if (form.OEMCodeSteps != 0)
            {
                form.OEMCodeSteps = 0;
                if (((form.SerialNumber >> 20) & 0xFFF) == LanriBexOEMCode)
                    ShowLine("LanriBex OEM code conversion succeeded", Color.Green);
                else
                    ShowLine("LanriBex OEM code conversion failed", Color.Red);
            }
            else
            {
                ShowLine(String.Format("Model: {0}", form.GetModelText()), Color.Black);
                ShowLine(String.Format("Firmware version: {0}", form.ReportedVersion), Color.Black);
                ShowLine(String.Format("Serial number: {0}", form.SerialNumber), Color.Black);
                ShowLine(String.Format("MAC address: {0}", reply.MacAddress), Color.Black);
            }
        }
    }
}
