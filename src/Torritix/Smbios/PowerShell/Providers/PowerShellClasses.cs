using System.Xml.Serialization;
using Torritix.CommandConfigure.Wrapper;
using System.Management.Automation;
using System;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Security;

namespace Torritix.Smbios.PowerShell.Providers
{
    /// <summary>
    /// Shared password inputs for the parameter classes below; a caller may pass the password as
    /// plain text or as a SecureString. Both are optional, but ValidateNotNullOrEmpty rejects an
    /// empty value when one is given.
    /// </summary>
    public class PasswordParameter
    {
        /// <summary>
        /// Neither constant is read by the members of this class.
        /// </summary>
        private const string Plain = "Plain";
        private const string Secret = "Secret";

        [Parameter(Mandatory = false, HelpMessage = "Provide the current BIOS password to validate.")]
        [Alias("pwd", "pw")]
        [ValidateNotNullOrEmpty]
        public string Password { get; set; }

        [Parameter(Mandatory = false, HelpMessage = "Provide the current BIOS password (secure) to validate.")]
        [Alias("pwds", "pws")]
        [ValidateNotNullOrEmpty]
        public SecureString PasswordSecure { get; set; }
    }

    /// <summary>
    /// HDD password changes need the administrator password on top of the current one, so it is
    /// taken as a separate parameter.
    /// </summary>
    public class HDDPasswordParameters : PasswordParameter
    {
        [Parameter(Mandatory = false, HelpMessage = "Only administrator can change HDD password.Provide Administrator password.")]
        [Alias("apwd", "apw")]
        [ValidateNotNullOrEmpty]
        public string AdminPassword { get; set; }

        [Parameter(Mandatory = false, HelpMessage = "ATA Maximum Security mode.")]
        [Alias("atms", "atm")]
        [ValidateNotNullOrEmpty]
        public string ATAMaximumSecurityMode { get; set; }
    }

    /// <summary>
    /// All three times are plain strings in hh:mm form, for example "08:30"; nothing here parses or
    /// range-checks them.
    /// </summary>
    public class PeakShiftParameters : PasswordParameter
    {
        [Parameter(Mandatory = false, HelpMessage = "Provide the timings as hh:mm for PeakShift configuration.")]
        [ValidateNotNullOrEmpty]
        public string StartTime { get; set; }

        [Parameter(Mandatory = false, HelpMessage = "Provide the timings as hh:mm for PeakShift configuration.")]
        [ValidateNotNullOrEmpty]
        public string EndTime { get; set; }

        [Parameter(Mandatory = false, HelpMessage = "Provide the timings as hh:mm for PeakShift configuration.")]
        [ValidateNotNullOrEmpty]
        public string ChargeStartTime { get; set; }
    }

    /// <summary>
    /// Same hh:mm string convention as the peak-shift times, and also not validated in this class.
    /// </summary>
    public class AdvancedBatteryChargeParameters : PasswordParameter
    {
        [Parameter(Mandatory = false, HelpMessage = "Provide the timings as hh:mm for Advanced Battery Charge configuration.")]
        [Alias("bod")]
        [ValidateNotNullOrEmpty]
        public string BeginningOfDay { get; set; }

        [Parameter(Mandatory = false, HelpMessage = "Provide the timings as hh:mm for Advanced Battery Charge configuration.")]
        [Alias("wp")]
        [ValidateNotNullOrEmpty]
        public string WorkPeriod { get; set; }
   }
    /// <summary>
    /// Provider-level lookup failures, kept at 1000 and up so they stay apart from the 10000-range
    /// DSMB codes and the 0–103 interface status codes.
    /// </summary>
    public class ProviderErrorCodes
    {
        public const int ERROR_NO_CATEGORY_ = 1000;
        public const int ERROR_NO_ATTRIBUTE = 1001;
        public const int ERROR_NO_POSSIBLEVALUE = 1002;

        /// <summary>
        /// The message ignores errorcode and only joins itemtype and name. For example
        /// ("Attribute", "Foo") gives "Attribute Foo does not exist."
        /// </summary>
        public string ToString(int errorcode, string itemtype, string name)
        {
            string ret;

            ret = itemtype + " " + name + " does not exist.";
            return ret;
        }
    }
    /// <summary>
    /// Codes raised before the BIOS interface is called. The base and the first code share the
    /// value 10000, so the base is not a separate code.
    /// </summary>
    public class DSMBErrorCodes
    {
        public const int DSMB_Warning_Error_base = 10000;
        public const int DSMB_Sys_Pwd_Reqd = 10000;
        public const int DSMB_Admin_Pwd_Reqd = 10001;
        public const int DSMB_Invalid_Boot_No = 10002;
        public const int DSMB_Attr_Not_Exist = 10003;
        public const int DSMB_Inv_Attr_Val = 10004;
        public const int DSMB_No_DA_Tokens = 10005;
        public const int DSMB_Sys_Admin_Err = 10006;
        public const int DSMB_Admin_Rights = 10007;
        public const int DSMB_Dep_HAPI = 10008;
        public const int DSMB_Mismatch_Lib = 10009;
        public const int DSMB_XML_Notload = 10010;
        public const int DSMB_XML_Parse_Er = 10011;

        /// <summary>
        /// Only 10000, 10001, 10002, 10004, 10005 and 10006 have their own text; every other code,
        /// including 10003 and 10007 to 10011, falls to the generic default message.
        /// </summary>
        public static string ToString(int iCode)
        {
            switch (iCode)
            {
                case 10004:
                    return "Unsupported possible value on the system.";
                case 10000:
                    return "System password is required to change the setting. Use -Password to provide the password.";
                case 10001:
                    return "Admin password is required to change the setting. Use -Password to provide the password.";
                case 10002:
                    return "Input order contains invalid device number. Aborting the operation.";
                case 10006:
                    return "In some machines if System password is set, you can't set Admin password.";
                case 10005:
                    return "NO token found in DA structures in SMBIOS.";
                default:
                    return "Unknown error occured before BIOS interface could be invoked.";
            }
        }
    }
    /// <summary>
    /// SUCCESS and BASE_ERROR are both 0, and XML_SUCCESS and XML_Error_base are both 100. Any
    /// switch on these values can hold only one case per number.
    /// </summary>
    public class BiosIntfStatus
    {
        public const int BASE_ERROR = 0;
        public const int SUCCESS = 0;
        public const int FAILURE = 1;
        public const int FUNCTION_ERROR = 2;
        public const int FUNC_NOT_SUPPORTED = 3;
        public const int FUNC_NOT_EXECUTED = 4;
        public const int OUTPUT_BUFF_FORMAT_ERR = 5;
        public const int BUFFER_TOO_SMALL = 6;
        public const int INVALID_SECURITY_KEY = 7;
        public const int SYSTEM_BUSY = 8;
        public const int COM_FAILURE = 9;
        public const int ACPI_DATA_ERR = 10;
        public const int NO_BIOS_TABLES = 11;
        public const int AUTHENTICATION_ERROR = 12;
        public const int PRIVILEGE_ERROR = 13;
        public const int LOAD_LIB_ERROR = 14;
        public const int BIOS_COMM_ERROR = 15;
        public const int ACPI_NOT_SUPPORTED = 16;
        public const int NOT_PROCESSED = 17;
        public const int ACCESS_DENIED = 18;
        public const int INVALID_PARAM = 19;
        public const int ACCESS_FAILURE = 20;
        public const int XML_Error_base = 100;
        public const int XML_SUCCESS = 100;
        public const int LOAD_ERROR = 101;
        public const int PARSE_ERROR = 102;
        public const int XML_FAILURE = 103;
        /// <summary>
        /// Codes 2, 4, 5, 7, 8 and 100 have no case and return the generic default text, so
        /// XML_SUCCESS reads as an unknown error.
        /// </summary>
        public static string ToString(int statuscode)
        {
            switch (statuscode)
            {
                case 0:
                    return "SUCCESS.";
                case 1:
                    return "FAILURE.";
                case 9:
                    return "COM Initialization failure!!";
                case 10:
                    return "Couldn't get ACPI Buffer Size!!";
                case 11:
                    return "Unable to get BIOS tables!!";
                case 12:
                    return "Incorrect password provided!";
                case 13:
                    return "Please execute this program with \"Administrator\" privileges.";
                case 14:
                    return "Dependent driver libraries for BIOS interface are missing.";
                case 3:
                    return "Unsupported BIOS function!";
                case 15:
                    return "PLDM Initialization failure.";
                case 16:
                    return "WMI-ACPI interface is unsupported on this platform.";
                case 17:
                    return "PLDM request not processed by BIOS.";
                case 18:
                    return "PLDM returning access denial, unable to modify attribute.";
                case 19:
                    return "PLDM invalid parameter for Set operation";
                case 6:
                    return "PLDM Buffers are too small during set operation.";
                case 20:
                    return "PLDM attributes could not be set.";
                #region XML Errors
                case 101:
                    return "Meta data file for SMBIOS could not be loaded.\n";
                case 102:
                    return "Meta data file for SMBIOS could not be successfully parsed.";
                case 103:
                    return "Error with SMBIOS Meta data file.";
                #endregion
                default:
                    return "Unknown error occured during BIOS interface invocation.";
            }
        }
    }
    /// <summary>
    /// Daily log written to the folder that holds this assembly. One file per calendar day, named
    /// with the date in dd-MM-yyyy form.
    /// </summary>
    public class LogFile
    {
        private static readonly object LogSyncRoot = new object();
        /// <summary>
        /// This only checks that the folder's ACL can be read. A write can still fail, and only
        /// UnauthorizedAccessException is treated as a refusal here.
        /// </summary>
        private static bool hasWriteAccessToFolder(string folderPath)
        {
            try
            {
                Directory.GetAccessControl(folderPath);
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
        public static void AddtoLogFile(string Message)
        {
            // CodeBase is a URI, so it goes through Uri.LocalPath to get a file-system path before
            // the folder is taken from it.
            Uri codeBase =
                new Uri(Assembly.GetExecutingAssembly().CodeBase);
            string AppDomain = Path.GetDirectoryName(codeBase.LocalPath);

            // Logging is best-effort: when the check fails, the message is dropped silently
            // instead of throwing.
            if (!hasWriteAccessToFolder(AppDomain))
            {
                return;
            }

            string logFileName = "TorritixSMBProvider_Log_" + DateTime.Now.ToString("dd-MM-yyyy") + ".txt";
            string logFilePath = AppDomain + "\\" + logFileName;

            // The lock serialises the exists-then-create check and the writes across threads in
            // this process only.
            lock (LogSyncRoot)
            {
                if (File.Exists(logFilePath))
                {
                    // This append branch has no catch, so an IOException here reaches the caller;
                    // only the create branch below handles it.
                    using (StreamWriter sw = new StreamWriter(logFilePath, true))
                    {
                        sw.WriteLine(Message);
                        return;
                    }
                }
                else
                {
                    try
                    {
                        // CreateText overwrites any existing file, which is why it only runs after
                        // File.Exists is false. A new day's file starts with a START banner line.
                        using (StreamWriter sw = File.CreateText(logFilePath))
                        {
                            sw.WriteLine("-------------------START-------------" + DateTime.Now.ToString());
                            sw.WriteLine(Message);
                            sw.Close();
                        }
                        return;
                    }
                    catch (IOException exception)
                    {
                        // A failed create is written to the console and the message is lost.
                        Console.WriteLine(exception.ToString());
                        return;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Password combinations, counting up from NONE = 0, so the numeric values depend on
    /// declaration order.
    /// </summary>
    public enum PWDTYPE
    {
       NONE = 0,
       USER,
       ADMIN,
       BOTH,
       HDD,
       HDDandUSER,
       HDDandADMIN,
       TRIPLE
    }
    public struct CallingInterfaceFunction
    {
        public ushort cbClass;

        public ushort cbSelect;

        public string function;
    }
    public struct BiosMappingDynamic
    {
        public CallingInterfaceFunction ciWrite;

        public CallingInterfaceFunction ciRead;

    }

    public struct BiosMappingStatic
    {
        public int smbiosTableNumber;
    }
    public class xmlTest
    {
        /// <summary>
        /// DTD processing is prohibited and the resolver is null, so the metadata XML can pull in
        /// no DTD or external entity while it is deserialised.
        /// </summary>
        public static ConfigData DeserializeFromString(string xmlbuffer)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ConfigData));
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            using (TextReader tr = new StringReader(xmlbuffer))
            {
                using (XmlReader reader = XmlReader.Create(tr, settings))
                {
                    return (ConfigData)serializer.Deserialize(reader);
                }
            }
        }
    }

}
