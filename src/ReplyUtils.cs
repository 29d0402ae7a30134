/*
 * Wraps driver calls and turns numeric codes from controller replies into readable text.
 * enSCPReplyType gives names to the reply type codes. ReplyUtils keeps no state: the SCPDLL
 * wrappers pass a controller id through and return the driver's answer, and the name functions map
 * a code to a fixed label, with a formatted fallback for unknown codes. The remaining helpers join
 * two bytes into a 16-bit value and turn seconds since 1970 into a DateTime.
 */
using System;
using System.Text;
using Mercury.ScpdNet.Wrapper;

namespace JalleTor
{
    /// <summary>
    /// The values are set explicitly and are not contiguous. A number with no member here, such as
    /// 25, can still be cast to this type, but it has no name, so ToString gives the bare number.
    /// </summary>
    public enum enSCPReplyType
    {
        /// <summary>
        /// Zero is the value of any field of this type that is never set.
        /// </summary>
        enSCPReplyUnknown = 0,
        enSCPReplyACK = 0x1,
        enSCPReplyCommStatus = 2,
        enSCPReplyNAK = 3,
        enSCPReplyIDReport = 4,
        enSCPReplyUTAGReport = 5,
        enSCPReplyTranStatus = 6,
        enSCPReplyTransaction = 7,
        enSCPReplySrMsp1Drvr = 8,
        enSCPReplySrSio = 9,
        enSCPReplySrMp = 10,
        enSCPReplySrCp = 11,
        enSCPReplySrAcr = 12,
        enSCPReplySrTz = 13,
        enSCPReplySrTv = 14,
        enSCPReplyCmndStatus = 15,
        enSCPReplySrMpg = 16,
        enSCPReplySrArea = 17,
        enSCPReplyDualPort = 18,
        enSCPReplyBioAddResult = 19,
        enSCPReplyStrStatus = 20,
        enSCPReplySrIps = 21,
        enSCPReplySrIpsPts = 22,
        enSCPReplyCmndStatusExt = 23,
        enSCPReplyLoginInfo = 24,
        //Extended Web Commands
        enSCPReplyWebConfigNetwork = 27,
        // Event Extensions
        enSCPReplyMP = 113,
        enSCPReplyCP = 114,
        enSCPReplyACR = 115,
        enSCPReplyAlvl = 116,
        enSCPReplyTrgr = 117,
        enCcSioReply = 601,

        // v1.22 Additional Replies
        enSCPReplyTimezone = 1103,
        enSCPReplyHoliday = 1104,
        enSCPReplyAdbs = 1105,
        enSCPReplyTrgr128 = 1117,

        // Access Exception Unlock Reasons
        enSCPReplyAccException = 1220,
        enSCPReplyMemRead = 1851,
        enSCPReplyCard = 5304,
    }

    /// <summary>
    /// All members are static and keep nothing between calls, so they can be called in any order.
    /// </summary>
    public static class ReplyUtils
    {
        /*---------------------------------------------
         *	get_scpd_state
         *-------------------------------------------*/
        public static int GetSCPDriverState(Int16 ScpId)
        {
            // Each wrapper returns the driver's value unchanged, with no check of ScpId or of the
            // result.
            return SCPDLL.scpGetDriverState(ScpId);
        }

        public static int GetSCPTagLastPosted(Int16 ScpId)
        {
            return SCPDLL.scpGetTagLastPosted(ScpId);
        }

        public static int GetSCPTagLastSent(Int16 ScpId)
        {
            return SCPDLL.scpGetTagLastSent(ScpId);
        }
        /// <summary>
        /// Unlike the other wrappers, this one takes no controller id.
        /// </summary>
        public static int GetSCPPostError()
        {
            return SCPDLL.scpGetPostError();
        }

        public static Int16 CheckAttachedSCP(Int16 ScpId)
        {
            // The driver's Int16 is passed back as is; this wrapper gives the value no meaning of
            // its own.
            return SCPDLL.scpCheckAttached(ScpId);
        }
        /*---------------------------------------------
         *	Check if the SCP is physically connected
         -------------------------------------------*/
        public static Int16 CheckOnlineSCP(Int16 ScpId)
        {
            return SCPDLL.scpCheckOnline(ScpId);
        }
        /*---------------------------------------------
         *	get_tran_src_name
         *-------------------------------------------*/
        public static string GetTranSrcName(int nTranSrcType)
        {
            // Each call makes a new builder and appends exactly one label to it, so the result is
            // always a single label.
            StringBuilder sb = new StringBuilder();

            // Codes 0 to 22 have fixed labels. Any other value, negative ones included, falls to
            // default; for example, 30 gives "TranSource_30".
            switch (nTranSrcType)
            {
                case 0:
                    sb = sb.Append("SCP DIAGNOSTICS");
                    break;
                case 1:
                    sb = sb.Append("SCP/HOST COMM");
                    break;
                case 2:
                    sb = sb.Append("SCP LOCAL MONITOR");
                    break;
                case 3:
                    sb = sb.Append("SIO DIAGNOSTICS");
                    break;
                case 4:
                    sb = sb.Append("SIO COMM");
                    break;
                case 5:
                    sb = sb.Append("SIO CABINET TAMPER");
                    break;
                case 6:
                    sb = sb.Append("SIO POWER MONITOR");
                    break;
                case 7:
                    sb = sb.Append("MONITOR POINT");
                    break;
                case 8:
                    sb = sb.Append("CONTROL POINT");
                    break;
                case 9:
                    sb = sb.Append("ACCESS READER");
                    break;
                case 10:
                    sb = sb.Append("READER TAMPER");
                    break;
                case 11:
                    sb = sb.Append("DOOR SENSOR");
                    break;
                case 12:
                    sb = sb.Append("BOLT SENSOR");
                    break;
                case 13:
                    sb = sb.Append("REX-0");
                    break;
                case 14:
                    sb = sb.Append("REX-1");
                    break;
                case 15:
                    sb = sb.Append("TIMEZONE");
                    break;
                case 16:
                    sb = sb.Append("PROCEDURE");
                    break;
                case 17:
                    sb = sb.Append("TRIGGER");
                    break;
                case 18:
                    sb = sb.Append("TRIGGER VARIABLE");
                    break;
                case 19:
                    sb = sb.Append("MP GROUP");
                    break;
                case 20:
                    sb = sb.Append("ACCESS AREA");
                    break;
                case 21:
                    sb = sb.Append("ALT-READER TAMPER");
                    break;
                case 22:
                    sb = sb.Append("IPS GROUP");
                    break;
                default:
                    sb.AppendFormat("TranSource_{0}", nTranSrcType);
                    break;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the StringBuilder itself rather than a string, so a caller may append to it.
        /// Each call makes a new builder, so callers never share one.
        /// </summary>
        public static StringBuilder CommFailReason(int reason)
        {
            StringBuilder rc = new StringBuilder();

            // Codes 0 to 8 have labels. Any other reason gives "Fail_" plus the number; for
            // example, 12 gives "Fail_12".
            switch (reason)
            {
                case 0x00: //no error ?
                    rc = rc.Append("No error");
                    break;
                case 0x01: //timeout ?
                    rc = rc.Append("Timeout");
                    break;
                case 0x02: // reply long ?
                    rc = rc.Append("Reply too long");
                    break;
                case 0x03: // cmd long?
                    rc.Append("Command too tong");
                    break;
                case 0x04: // crc err?
                    rc.Append("CRC Error");
                    break;
                case 0x05: // seq #?
                    rc.Append("Sequence number");
                    break;
                case 0x06: // detached?
                    rc.Append("Detached");
                    break;
                case 0x07: //deleted?
                    rc.Append("Deleted");
                    break;
                case 0x08: //invalid / missing encryption
                    rc.Append("Cipher Error");
                    break;
                default:
                    rc.AppendFormat("Fail_{0}", reason);
                    break;
            }
            return rc;
        }

        public static string g_nakReason(int nNakCode)
        {
            StringBuilder msg = new StringBuilder();  
            // Codes 0 to 6 have labels. Any other code gives "NAK_d reason:" plus the number; for
            // example, 9 gives "NAK_d reason:9".
            switch (nNakCode)
            {
                case 0x00:
                    msg = msg.Append("invalid header");
                    break;
                case 0x01:
                    msg = msg.Append("invalid command type");
                    break;
                case 0x02:
                    msg = msg.Append("invalid command extension");
                    break;
                case 0x03:
                    msg = msg.Append("invalid spec block or record size");
                    break;
                case 0x04:
                    msg = msg.Append("invalid data");
                    break;
                case 0x05:
                    msg = msg.Append("command requires LOG-ON");
                    break;
                case 0x06:
                    msg = msg.Append("not accepted on STANDBY channel");
                    break;
                default:
                    msg = msg.AppendFormat("NAK_d reason:{0}", nNakCode);
                    break;
            }
            return msg.ToString();
        }

        /// <summary>
        /// Joins two bytes with the first as the high byte, so (0x12, 0x34) gives 0x1234 = 4660.
        /// The bytes are promoted to int before the shift, so no bits are lost, and the largest
        /// result, 0xFFFF, fits in UInt16.
        /// </summary>
        public static UInt16 get_int_be(byte pData, byte pData1)
        {
            return (UInt16)((pData << 8) + pData1);
        }

        /// <summary>
        /// Works like get_int_be with the byte roles swapped: the second argument is the high byte,
        /// so (0x34, 0x12) gives 0x1234.
        /// </summary>
        public static UInt16 get_int_le(byte pData, byte pData1)
        {
            return (UInt16)((pData1 << 8) + pData);
        }

        /// <summary>
        /// Converts seconds since 1970-01-01 into a DateTime. The result has Kind Unspecified, and
        /// no time zone conversion is done. For example, 86400 gives 1970-01-02.
        /// </summary>
        public static DateTime MyLongToDTS(long e_sec)
        {
            // A negative e_sec gives a time before 1970; for example, -60 gives 1969-12-31
            // 23:59:00.
            DateTime dt_1970 = new DateTime(1970, 1, 1);

            // One second is 10,000,000 ticks. The DateTime constructor throws
            // ArgumentOutOfRangeException when the sum falls outside the range from year 1 to year
            // 9999. That happens for e_sec below -62,135,596,800 or above 253,402,300,799.
            long tick = (e_sec * TimeSpan.TicksPerSecond) + dt_1970.Ticks;
            return new DateTime(tick);
        }

    }
}
