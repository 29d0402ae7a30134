// Stand-in for the controller maker's driver and its .NET wrapper, which can't be had here, and for
// the controller itself, which is a device. It simulates one controller inside this process: the
// setup lines bring it on-line when they name the address and port in ScpStandIn.ini, and each
// command changes its state and queues the replies that the program reads with scpGetReply.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Mercury.ScpdNet.Wrapper
{
    /// <summary>
    /// One reply from the driver. ReplyType holds the reply type number; the other fields are
    /// filled as that type needs them. Addresses hold their first octet in the high byte.
    /// </summary>
    public class SCPReply
    {
        public int ReplyType;
        public short ScpNumber;
        // Comm status: 1 on-line, 0 off-line with ErrorCode as the reason.
        public int CommStatus;
        public int ErrorCode;
        public int NakReason;
        // ID report.
        public int FirmwareMajor;
        public int FirmwareMinor;
        public int SerialNumber;
        public string MacAddress;
        // Transaction.
        public int TranSourceType;
        public int TranCode;
        public long TranTime;
        // Web config network.
        public byte IPConfigurationMethod;
        public int IPAddress;
        public int SubnetMask;
        public int Gateway;
        public byte DNSType;
        public int DNSAddress;
    }

    public static class SCPDLL
    {
        // Reply types, as the program numbers them.
        const int ReplyCommStatus = 2, ReplyNAK = 3, ReplyIDReport = 4, ReplyTransaction = 7, ReplyWebConfigNetwork = 27;
        // scpGetPostError codes.
        const int ErrorNotSetUp = 1, ErrorUnknownCommand = 2, ErrorNotOnline = 3, ErrorBadArguments = 4;
        // Transaction source 1 (SCP/HOST COMM), code 1: host comm on-line.
        const int TranSourceHostComm = 1, TranCodeOnline = 1;
        // NAK reason: invalid data.
        const int NakInvalidData = 4;

        static readonly object sync = new object();
        static readonly Queue<SCPReply> replies = new Queue<SCPReply>();
        static readonly Dictionary<string, string> settings = ReadSettings();

        static bool systemSet, channelSet, online;
        static short scpNumber = -1;
        static int postError, tagPosted, tagSent, debugLevel;

        static int firmwareMajor = int.Parse(settings["FirmwareMajor"]);
        static int firmwareMinor = int.Parse(settings["FirmwareMinor"]);
        static int serialNumber = int.Parse(settings["SerialNumber"]);
        static SCPReply network = new SCPReply
        {
            IPConfigurationMethod = byte.Parse(settings["IPConfigurationMethod"]),
            IPAddress = Address("IPAddress"),
            SubnetMask = Address("SubnetMask"),
            Gateway = Address("Gateway"),
            DNSType = byte.Parse(settings["DNSType"]),
            DNSAddress = Address("DNSAddress"),
        };
        static SCPReply stagedNetwork;
        static readonly Dictionary<string, string[]> hostComm = new Dictionary<string, string[]>();
        static readonly Dictionary<string, string[]> stagedHostComm = new Dictionary<string, string[]>();

        /// <summary>
        /// Takes one text command. Returns false when the driver refuses it; scpGetPostError then
        /// tells why.
        /// </summary>
        public static bool scpConfigCommand(string command)
        {
            lock (sync)
            {
                Debug("-> " + command);
                try
                {
                    postError = Execute(Tokens(command));
                }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is IndexOutOfRangeException)
                {
                    postError = ErrorBadArguments;
                }
                if (postError != 0)
                    return false;
                tagPosted++;
                return true;
            }
        }

        /// <summary>
        /// The next reply, or null when none is waiting.
        /// </summary>
        public static SCPReply scpGetReply()
        {
            lock (sync)
                return replies.Count > 0 ? replies.Dequeue() : null;
        }

        /// <summary>
        /// Any level above 0 appends each command and reply to ScpDebug.txt in the working folder.
        /// </summary>
        public static void scpDebugSet(int level)
        {
            lock (sync)
                debugLevel = level;
        }

        public static int scpGetPostError()
        {
            lock (sync)
                return postError;
        }

        /// <summary>
        /// 0: no such SCP, 1: created but its channel is not connected, 2: connected.
        /// </summary>
        public static int scpGetDriverState(Int16 scpId)
        {
            lock (sync)
                return scpId != scpNumber ? 0 : online ? 2 : 1;
        }

        /// <summary>
        /// Commands taken for the SCP since it was created.
        /// </summary>
        public static int scpGetTagLastPosted(Int16 scpId)
        {
            lock (sync)
                return scpId == scpNumber ? tagPosted : 0;
        }

        /// <summary>
        /// Commands the SCP has been sent and has answered since it was created.
        /// </summary>
        public static int scpGetTagLastSent(Int16 scpId)
        {
            lock (sync)
                return scpId == scpNumber ? tagSent : 0;
        }

        public static Int16 scpCheckAttached(Int16 scpId)
        {
            lock (sync)
                return (Int16)(scpId == scpNumber ? 1 : 0);
        }

        public static Int16 scpCheckOnline(Int16 scpId)
        {
            lock (sync)
                return (Int16)(scpId == scpNumber && online ? 1 : 0);
        }

        static int Execute(string[] t)
        {
            switch (t[0])
            {
                // System: the driver is set up.
                case "1001":
                    systemSet = true;
                    return 0;
                // Channel: number and type.
                case "1002":
                    if (!systemSet)
                        return ErrorNotSetUp;
                    channelSet = true;
                    return 0;
                // Create SCP: number, channel, model, "address", port.
                case "1003":
                    if (!channelSet)
                        return ErrorNotSetUp;
                    scpNumber = short.Parse(t[1]);
                    tagPosted = tagSent = 0;
                    if (t[4] == settings["Address"] && t[5] == settings["Port"])
                        ComeOnline();
                    else
                        GoOffline(1);
                    return 0;
                case "206":
                case "301":
                case "316":
                case "401":
                case "900":
                case "902":
                case "903":
                case "904":
                case "913":
                    if (short.Parse(t[1]) != scpNumber || !online)
                        return ErrorNotOnline;
                    Controller(t);
                    tagSent++;
                    return 0;
                default:
                    return ErrorUnknownCommand;
            }
        }

        /// <summary>
        /// What the controller does with a command that reached it.
        /// </summary>
        static void Controller(string[] t)
        {
            switch (t[0])
            {
                case "401":
                    SCPReply id = Reply(ReplyIDReport);
                    id.FirmwareMajor = firmwareMajor;
                    id.FirmwareMinor = firmwareMinor;
                    id.SerialNumber = serialNumber;
                    Post(id);
                    break;
                case "301":
                    Reboot();
                    break;
                case "206":
                    // The firmware file's name carries its version, as in EP1502_1.281.crc.
                    Match version = Regex.Match(t[2], @"(\d+)\.(\d+)[^\\/]*$");
                    if (!File.Exists(t[2]) || !version.Success)
                    {
                        Nak(NakInvalidData);
                        break;
                    }
                    firmwareMajor = int.Parse(version.Groups[1].Value);
                    firmwareMinor = int.Parse(version.Groups[2].Value);
                    Reboot();
                    break;
                case "316":
                    // The OEM code is the upper 12 bits of the serial number.
                    int code = int.Parse(t[2]);
                    if (code < 0 || code > 0xFFF)
                        Nak(NakInvalidData);
                    else
                        serialNumber = (code << 20) | (serialNumber & 0xFFFFF);
                    break;
                case "900":
                    if (t[2] != "2")
                    {
                        Nak(NakInvalidData);
                        break;
                    }
                    SCPReply values = Reply(ReplyWebConfigNetwork);
                    values.IPConfigurationMethod = network.IPConfigurationMethod;
                    values.IPAddress = network.IPAddress;
                    values.SubnetMask = network.SubnetMask;
                    values.Gateway = network.Gateway;
                    values.DNSType = network.DNSType;
                    values.DNSAddress = network.DNSAddress;
                    Post(values);
                    break;
                // Network: method, IP, mask, gateway, "MAC", DNS type, DNS address; staged until 913.
                case "902":
                    stagedNetwork = new SCPReply
                    {
                        IPConfigurationMethod = byte.Parse(t[2]),
                        IPAddress = int.Parse(t[3]),
                        SubnetMask = int.Parse(t[4]),
                        Gateway = int.Parse(t[5]),
                        DNSType = byte.Parse(t[7]),
                        DNSAddress = int.Parse(t[8]),
                    };
                    break;
                // Host comm settings, staged until 913.
                case "903":
                case "904":
                    stagedHostComm[t[0]] = t;
                    break;
                case "913":
                    if (stagedNetwork != null)
                        network = stagedNetwork;
                    stagedNetwork = null;
                    foreach (KeyValuePair<string, string[]> staged in stagedHostComm)
                        hostComm[staged.Key] = staged.Value;
                    stagedHostComm.Clear();
                    Reboot();
                    break;
            }
        }

        static void ComeOnline()
        {
            online = true;
            SCPReply status = Reply(ReplyCommStatus);
            status.CommStatus = 1;
            Post(status);
            SCPReply transaction = Reply(ReplyTransaction);
            transaction.TranSourceType = TranSourceHostComm;
            transaction.TranCode = TranCodeOnline;
            transaction.TranTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Post(transaction);
        }

        static void GoOffline(int reason)
        {
            online = false;
            SCPReply status = Reply(ReplyCommStatus);
            status.ErrorCode = reason;
            Post(status);
        }

        /// <summary>
        /// The driver loses the controller while it restarts (a timeout), then finds it again.
        /// </summary>
        static void Reboot()
        {
            GoOffline(1);
            ComeOnline();
        }

        static void Nak(int reason)
        {
            SCPReply nak = Reply(ReplyNAK);
            nak.NakReason = reason;
            Post(nak);
        }

        static SCPReply Reply(int type)
        {
            return new SCPReply { ReplyType = type, ScpNumber = scpNumber, MacAddress = settings["MacAddress"] };
        }

        static void Post(SCPReply reply)
        {
            replies.Enqueue(reply);
            Debug(String.Format("<- reply {0} from SCP {1}", reply.ReplyType, reply.ScpNumber));
        }

        static void Debug(string line)
        {
            if (debugLevel > 0)
                File.AppendAllText(Path.Combine(Directory.GetCurrentDirectory(), "ScpDebug.txt"), line + Environment.NewLine);
        }

        /// <summary>
        /// Splits a command into its words; a quoted word keeps its spaces and loses its quotes.
        /// </summary>
        static string[] Tokens(string command)
        {
            List<string> tokens = new List<string>();
            foreach (Match word in Regex.Matches(command, "\"([^\"]*)\"|(\\S+)"))
                tokens.Add(word.Groups[1].Success ? word.Groups[1].Value : word.Groups[2].Value);
            return tokens.ToArray();
        }

        static Dictionary<string, string> ReadSettings()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(Path.Combine(Path.GetDirectoryName(typeof(SCPDLL).Assembly.Location), "ScpStandIn.ini")))
                if (!line.StartsWith("#") && line.Contains("="))
                    values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
            return values;
        }

        static int Address(string key)
        {
            byte[] b = System.Net.IPAddress.Parse(settings[key]).GetAddressBytes();
            return (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3];
        }
    }
}
