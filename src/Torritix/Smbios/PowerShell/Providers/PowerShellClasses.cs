/*
 * Supporting types for the SMBIOS provider: cmdlet parameter holders, tables that turn numeric
 * status codes into messages, a dated log writer, the loader for the metadata XML, and the objects
 * the drive shows to the user. Metadata flows from xmlTest.DeserializeFromString into a ConfigData
 * tree, and each config item is wrapped in an Attribute whose ExtractFields sorts its values into
 * supported and unsupported lists. That sorting asks the drive's ManagedWrapper about tokens, so
 * the Attribute's DriveInfo has to be set first. Passwords given as SecureString go through
 * BIOSPwd.ToUnsecureString, and the same string instance must later be passed to
 * BIOSPwd.ClearString to be wiped. The category, attribute and list classes each build their
 * output through Format, whose property names are the Hashtable keys.
 */
using System.Xml.Serialization;
using Torritix.CommandConfigure.Wrapper;
using System.Management.Automation;
using System;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Security;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Torritix.Smbios.PowerShell.Providers
{
    /// <summary>
    /// PowerShell binds these properties from the command line. Both are optional, and
    /// ValidateNotNullOrEmpty rejects an explicit empty value, so a property is null only when its
    /// option is left out.
    /// </summary>
    public class PasswordParameter
    {
        private const string Plain = "Plain";
        private const string Secret = "Secret";

        [Parameter(Mandatory = false, HelpMessage = "Provide the current BIOS password to validate.")]
        [Alias("pwd", "pw")]
        [ValidateNotNullOrEmpty]
        public string Password { get; set; }

        /// <summary>
        /// Holds the password as a SecureString; BIOSPwd.ToUnsecureString produces the plain text
        /// that the BIOS interface takes.
        /// </summary>
        [Parameter(Mandatory = false, HelpMessage = "Provide the current BIOS password (secure) to validate.")]
        [Alias("pwds", "pws")]
        [ValidateNotNullOrEmpty]
        public SecureString PasswordSecure { get; set; }
    }

    /// <summary>
    /// Like the other parameter classes below, this inherits Password and PasswordSecure, so a
    /// command using it accepts those options alongside its own.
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
    /// The three times stay raw strings here: only the non-empty check runs in this class, and
    /// nothing here checks the hh:mm form.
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
    /// Both times are unparsed strings; the short aliases bod and wp bind to the same properties.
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
    public class ProviderErrorCodes
    {
        public const int ERROR_NO_CATEGORY_ = 1000;
        public const int ERROR_NO_ATTRIBUTE = 1001;
        public const int ERROR_NO_POSSIBLEVALUE = 1002;

        /// <summary>
        /// Instance method that builds the text from itemtype and name, for example ("Attribute",
        /// "Foo") gives "Attribute Foo does not exist.".
        /// </summary>
        public string ToString(int errorcode, string itemtype, string name)
        {
            return itemtype + " " + name + " does not exist.";
        }
    }
    public class DSMBErrorCodes
    {
        /// <summary>
        /// The base equals the first code, so the codes here run from 10000 through 10011.
        /// </summary>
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
        /// Only six codes have their own text. The others, such as 10003 or 10010, fall to the
        /// default message.
        /// </summary>
        public static string ToString(int iCode)
        {
            switch (iCode)
            {
                case DSMB_Inv_Attr_Val:
                    return "Unsupported possible value on the system.";
                case DSMB_Sys_Pwd_Reqd:
                    return "System password is required to change the setting. Use -Password to provide the password.";
                case DSMB_Admin_Pwd_Reqd:
                    return "Admin password is required to change the setting. Use -Password to provide the password.";
                case DSMB_Invalid_Boot_No:
                    return "Input order contains invalid device number. Aborting the operation.";
                case DSMB_Sys_Admin_Err:
                    return "In some machines if System password is set, you can't set Admin password.";
                case DSMB_No_DA_Tokens:
                    return "NO token found in DA structures in SMBIOS.";
                default:
                    return "Unknown error occured before BIOS interface could be invoked.";
            }
        }
    }
    public class BiosIntfStatus
    {
        /// <summary>
        /// BASE_ERROR and SUCCESS share 0, and XML_Error_base and XML_SUCCESS share 100, so code
        /// can compare against either name.
        /// </summary>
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
        /// C# forbids two case labels with the same value, so only SUCCESS can stand for 0. Codes
        /// with no case, such as FUNCTION_ERROR (2) or XML_SUCCESS (100), return the default text.
        /// </summary>
        public static string ToString(int statuscode)
        {
            switch (statuscode)
            {
                case SUCCESS:
                    return "SUCCESS.";
                case FAILURE:
                    return "FAILURE.";
                case COM_FAILURE:
                    return "COM Initialization failure!!";
                case ACPI_DATA_ERR:
                    return "Couldn't get ACPI Buffer Size!!";
                case NO_BIOS_TABLES:
                    return "Unable to get BIOS tables!!";
                case AUTHENTICATION_ERROR:
                    return "Incorrect password provided!";
                case PRIVILEGE_ERROR:
                    return "Please execute this program with \"Administrator\" privileges.";
                case LOAD_LIB_ERROR:
                    return "Dependent driver libraries for BIOS interface are missing.";
                case FUNC_NOT_SUPPORTED:
                    return "Unsupported BIOS function!";
                case BIOS_COMM_ERROR:
                    return "PLDM Initialization failure.";
                case ACPI_NOT_SUPPORTED:
                    return "WMI-ACPI interface is unsupported on this platform.";
                case NOT_PROCESSED:
                    return "PLDM request not processed by BIOS.";
                case ACCESS_DENIED:
                    return "PLDM returning access denial, unable to modify attribute.";
                case INVALID_PARAM:
                    return "PLDM invalid parameter for Set operation";
                case BUFFER_TOO_SMALL:
                    return "PLDM Buffers are too small during set operation.";
                case ACCESS_FAILURE:
                    return "PLDM attributes could not be set.";
                #region XML Errors
                case LOAD_ERROR:
                    return "Meta data file for SMBIOS could not be loaded.\n";
                case PARSE_ERROR:
                    return "Meta data file for SMBIOS could not be successfully parsed.";
                case XML_FAILURE:
                    return "Error with SMBIOS Meta data file.";
                #endregion
                default:
                    return "Unknown error occured during BIOS interface invocation.";
            }
        }
    }
    public class LogFile
    {
        /// <summary>
        /// Serializes log writes between threads of this process only; other processes writing the
        /// same file aren't covered.
        /// </summary>
        private static readonly object LogSyncRoot = new object();
        /// <summary>
        /// This creates and at once deletes a temporary file in the folder. Only
        /// UnauthorizedAccessException is treated as a refusal here.
        /// </summary>
        private static bool hasWriteAccessToFolder(string folderPath)
        {
            try
            {
                // CreateNew with a random name never overwrites an existing file, and
                // DeleteOnClose removes the probe when Dispose closes it.
                new FileStream(Path.Combine(folderPath, Path.GetRandomFileName()), FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose).Dispose();
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
        /// <summary>
        /// Appends Message to a per-day log file beside the executing assembly. The name holds the
        /// local date as day-month-year, so a new file starts each day.
        /// </summary>
        public static void AddtoLogFile(string Message)
        {
            // CodeBase is a URI, so it goes through Uri, and LocalPath turns it into a file system
            // path before the directory is taken.
            Uri codeBase =
                new Uri(Assembly.GetExecutingAssembly().CodeBase);
            string AppDomain = Path.GetDirectoryName(codeBase.LocalPath);

            // When the folder can't be written to, the message is dropped without any error.
            if (!hasWriteAccessToFolder(AppDomain))
            {
                return;
            }

            string logFileName = "TorritixSMBProvider_Log_" + DateTime.Now.ToString("dd-MM-yyyy") + ".txt";
            string logFilePath = Path.Combine(AppDomain, logFileName);

            // The existence check and the create happen under one lock, so two threads of this
            // process can't both create the file and both write the START header.
            lock (LogSyncRoot)
            {
                if (File.Exists(logFilePath))
                {
                    // Opens in append mode. Errors here reach the caller, since only the create
                    // branch below catches IOException.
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
                        using (StreamWriter sw = File.CreateText(logFilePath))
                        {
                            // The START header with a timestamp is written only when this call
                            // creates the file.
                            sw.WriteLine("-------------------START-------------" + DateTime.Now.ToString());
                            sw.WriteLine(Message);
                            sw.Close();
                        }
                        return;
                    }
                    catch (IOException exception)
                    {
                        // A failed create goes to console output, and the message is lost.
                        Console.WriteLine(exception.ToString());
                        return;
                    }
                }
            }
        }

    }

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
    /// <summary>
    /// Filled by Attribute.ToFunction from a BiosMapping Read or Write element. When that element
    /// is missing it stays at its default: zeros and a null function.
    /// </summary>
    public struct CallingInterfaceFunction
    {
        public ushort cbClass;

        public ushort cbSelect;

        public string function;
    }
    /// <summary>
    /// The write and read functions for one attribute. Being a struct, it is copied whenever it is
    /// assigned.
    /// </summary>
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
        /// A new XmlSerializer is built on every call, and the text must hold a ConfigData root
        /// with an empty namespace.
        /// </summary>
        public static ConfigData DeserializeFromString(string xmlbuffer)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ConfigData));
            XmlReaderSettings settings = new XmlReaderSettings();
            // With DTD processing prohibited, a DOCTYPE in the buffer makes reading fail, and with
            // no resolver nothing outside the buffer is fetched.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            using (TextReader tr = new StringReader(xmlbuffer))
            {
                using (XmlReader reader = XmlReader.Create(tr, settings))
                {
                    // Malformed XML or a DOCTYPE surfaces from Deserialize as an
                    // InvalidOperationException, which is not caught here.
                    return (ConfigData)serializer.Deserialize(reader);
                }
            }
        }
    }

    /// <summary>
    /// A dependency of an attribute on the value of another attribute, read from the metadata
    /// XML.
    /// </summary>
    public struct Dependency
    {
        /// <summary>
        /// Attribute.ExtractFields only ever sets ReadonlyIfNot, and it uses Invalid to mean there
        /// is no dependency.
        /// </summary>
        public DependencyType deptype;

        public string attname;

        public string attvalue;
    }

    /// <summary>
    /// The fields of one metadata config item. DriveInfo must be set before ExtractFields, which
    /// asks the drive's BIOS interface whether each value's token is supported.
    /// </summary>
    public class Attribute
    {
        /// <summary>
        /// The deserialized config item that ExtractFields reads. Until that call runs, the public
        /// fields keep their defaults.
        /// </summary>
        private ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem;

        /// <summary>
        /// Only a ValueStruct carrying a TokenID reads this, so metadata without tokens works even
        /// if it was never set.
        /// </summary>
        public TorritixSmbiosDriveInfo DriveInfo;

        /// <summary>
        /// Name, DisplayName and Help stay empty when their elements are absent. If an element
        /// repeats, the last one wins.
        /// </summary>
        public string Name = string.Empty;

        public string DisplayName = string.Empty;

        public string Help = string.Empty;

        /// <summary>
        /// Internal and display forms of the supported values, index-aligned.
        /// </summary>
        public List<string> PossibleValuesInternal = new List<string>();

        /// <summary>
        /// Each supported value adds one entry here and one to PossibleValuesInternal, so both
        /// lists keep the same length and index.
        /// </summary>
        public List<string> PossibleValuesDisplay = new List<string>();

        /// <summary>
        /// Gathers UnsupportedPossibleValue elements and any value whose token the BIOS rejects, in
        /// the order they are met.
        /// </summary>
        public List<string> UnsupportedPossibleValuesInternal = new List<string>();

        /// <summary>
        /// Starts as Invalid so that an attribute without a ReadonlyIfNot dependency can be
        /// recognized.
        /// </summary>
        public Dependency DependencyReadOnlyIfNot = new Dependency { deptype = DependencyType.Invalid };

        /// <summary>
        /// Left zeroed when the item has no BiosMapping element.
        /// </summary>
        public BiosMappingDynamic BiosMappingCI;

        public Attribute(ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem)
        {
            this.cfgitem = cfgitem;
        }

        /// <summary>
        /// Items and ItemsElementName are parallel arrays: element i has the kind
        /// ItemsElementName[i], and elements are handled in XML order. The kinds AliasName,
        /// DisplayIndex and Modifier match no case and are skipped.
        /// </summary>
        public void ExtractFields()
        {
            for (int i = 0; i < cfgitem.Items.Length; i++)
            {
                object item = cfgitem.Items[i];
                switch (cfgitem.ItemsElementName[i])
                {
                    case ItemsChoiceType1.Name:
                        Name = (string)item;
                        break;
                    case ItemsChoiceType1.DisplayName:
                        DisplayName = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)item).Value;
                        break;
                    case ItemsChoiceType1.Help:
                        Help = ((ConfigDataConfigDataEntryFormSetFormConfigItemHelp)item).Value;
                        break;
                    case ItemsChoiceType1.ValueStruct:
                        ExtractValueStruct((ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct)item);
                        break;
                    case ItemsChoiceType1.UnsupportedPossibleValue:
                        // The XML holds one value per element; the PLDM rebuild in NewDrive puts a
                        // list in this slot.
                        if (item is string)
                        {
                            UnsupportedPossibleValuesInternal.Add((string)item);
                        }
                        else
                        {
                            UnsupportedPossibleValuesInternal.AddRange((IEnumerable<string>)item);
                        }
                        break;
                    case ItemsChoiceType1.Dependencies:
                        var dependencies = ((ConfigDataConfigDataEntryFormSetFormConfigItemDependencies)item).Dependency;
                        // A Dependencies element with no Dependency children leaves the array
                        // null, and that case is treated as empty.
                        foreach (var dependency in dependencies ?? new ConfigDataConfigDataEntryFormSetFormConfigItemDependenciesDependency[0])
                        {
                            // The match is exact and case-sensitive against the text
                            // "ReadonlyIfNot". Other types are ignored, and when several match,
                            // the last one is kept.
                            if (dependency.Type == DependencyType.ReadonlyIfNot.ToString())
                            {
                                DependencyReadOnlyIfNot = new Dependency { deptype = DependencyType.ReadonlyIfNot, attname = dependency.Attribute, attvalue = dependency.Value };
                            }
                        }
                        break;
                    case ItemsChoiceType1.BiosMapping:
                        var mapping = (ConfigDataConfigDataEntryFormSetFormConfigItemBiosMapping)item;
                        // A missing Read or Write gives a zeroed function through ToFunction
                        // rather than an exception.
                        BiosMappingCI.ciRead = ToFunction(mapping.Read);
                        BiosMappingCI.ciWrite = ToFunction(mapping.Write);
                        break;
                }
            }
        }

        /// <summary>
        /// A null function yields the default struct, with Class and Select at 0 and Function null.
        /// </summary>
        private static CallingInterfaceFunction ToFunction(ConfigDataConfigDataEntryFormSetFormConfigItemBiosMappingFunction function)
        {
            CallingInterfaceFunction ci = new CallingInterfaceFunction();
            if (function != null)
            {
                ci.cbClass = function.Class;
                ci.cbSelect = function.Select;
                ci.function = function.Function;
            }
            return ci;
        }

        /// <summary>
        /// A value whose token the BIOS does not support goes to the unsupported values.
        /// </summary>
        private void ExtractValueStruct(ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct valuestruct)
        {
            // When a kind repeats, the last occurrence wins. BIOSValue, DefaultId, BiosMapping and
            // Dependencies inside a value are ignored.
            string value = null, display = null, token = null;
            for (int j = 0; j < valuestruct.Items.Length; j++)
            {
                switch (valuestruct.ItemsElementName[j])
                {
                    case ItemsChoiceType.Value:
                        value = (string)valuestruct.Items[j];
                        break;
                    case ItemsChoiceType.DisplayValue:
                        display = ((ConfigDataConfigDataEntryFormSetFormConfigItemValueStructDisplayValue)valuestruct.Items[j]).Value;
                        break;
                    case ItemsChoiceType.TokenID:
                        token = (string)valuestruct.Items[j];
                        break;
                }
            }
            // A struct with no Value is dropped entirely, even if it has a DisplayValue or a
            // TokenID.
            if (value == null)
            {
                return;
            }
            // The token is parsed as decimal ushort, so text such as "70000" throws
            // OverflowException and non-digits throw FormatException, both out of ExtractFields. A
            // value with no TokenID always counts as supported.
            if (token != null && !DriveInfo.ManagedWrapper.IsTokenSupported(ushort.Parse(token)))
            {
                UnsupportedPossibleValuesInternal.Add(value);
                return;
            }
            PossibleValuesInternal.Add(value);
            // When DisplayValue is absent, the internal value doubles as the display form, so
            // "Enabled" alone appears as "Enabled" in both lists.
            PossibleValuesDisplay.Add(display ?? value);
        }
    }

    /// <summary>
    /// Turns a SecureString password into the plain text the BIOS interface takes, and wipes
    /// that plain copy once the write is done.
    /// </summary>
    public static class BIOSPwd
    {
        /// <summary>
        /// ConditionalWeakTable matches keys by reference, so only the exact string instances
        /// handed out by ToUnsecureString are recognized, and the table doesn't keep them alive.
        /// </summary>
        private static readonly ConditionalWeakTable<string, object> unsecured = new ConditionalWeakTable<string, object>();

        public static string ToUnsecureString(SecureString securePassword)
        {
            // The SecureString is copied into unmanaged memory; a null argument throws
            // ArgumentNullException.
            IntPtr ptr = Marshal.SecureStringToGlobalAllocUnicode(securePassword);
            try
            {
                // Makes the managed copy that is returned; the unmanaged buffer is zeroed and
                // freed in the finally block, even if this line throws.
                string plain = Marshal.PtrToStringUni(ptr);
                // Registers this instance so that ClearString will agree to wipe it. AddOrUpdate
                // doesn't throw if the same instance is already present.
                unsecured.AddOrUpdate(plain, null);
                return plain;
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(ptr);
            }
        }

        /// <summary>
        /// Overwrites in place a string that ToUnsecureString returned; any other string, such
        /// as the caller's own -Password value, is left alone.
        /// </summary>
        public static void ClearString(string plain)
        {
            object unused;
            // The lookup is by identity, so a different string with the same characters is not
            // cleared.
            if (plain != null && unsecured.TryGetValue(plain, out unused))
            {
                // Zeroes the characters in place. The string keeps its length but now holds only
                // NUL characters, so no one may use it after this call.
                MemoryMarshal.AsMemory(plain.AsMemory()).Span.Clear();
                // Dropping the entry means a second ClearString on the same instance does nothing.
                unsecured.Remove(plain);
            }
        }
    }

    /// <summary>
    /// A category of the drive, as Get-ChildItem and Get-Item show it.
    /// </summary>
    public class SmbiosCategory
    {
        public string Category;

        public string Description;

        public SmbiosCategory(string title, string help)
        {
            Category = title;
            Description = help;
        }

        /// <summary>
        /// Output has two properties, Category and Description, named by the Hashtable keys.
        /// </summary>
        public PSObject Format()
        {
            return TorritixSmbiosProv.newObjectFast(new Hashtable { { "Category", Category }, { "Description", Description } });
        }
    }

    /// <summary>
    /// An attribute with its current, possible and unsupported values.
    /// </summary>
    public class SmbiosAttribute
    {
        public string Attribute { get; set; }

        public string CurrentValue { get; set; }

        public List<string> PossibleValues { get; set; }

        public List<string> UnsupportedPossibleValues { get; set; }

        /// <summary>
        /// The private fields below reach the user only through Format, not as properties of this
        /// object.
        /// </summary>
        private string displayName;

        private string setByPLDM;

        private string help;

        public SmbiosAttribute(string attribute, string currentValue, string displayName, string setByPLDM,
            List<string> possibleValues, List<string> unsupportedPossibleValues, string help)
        {
            Attribute = attribute;
            CurrentValue = currentValue;
            this.displayName = displayName;
            this.setByPLDM = setByPLDM;
            PossibleValues = possibleValues;
            UnsupportedPossibleValues = unsupportedPossibleValues;
            this.help = help;
        }

        /// <summary>
        /// Builds seven properties; DisplayName, Description and SetByPLDM come from the private
        /// fields.
        /// </summary>
        public PSObject Format()
        {
            return TorritixSmbiosProv.newObjectFast(new Hashtable
            {
                { "Attribute", Attribute }, { "DisplayName", displayName }, { "CurrentValue", CurrentValue },
                { "PossibleValues", PossibleValues }, { "UnsupportedPossibleValues", UnsupportedPossibleValues },
                { "Description", help }, { "SetByPLDM", setByPLDM }
            });
        }
    }

    /// <summary>
    /// An attribute whose current value is a list of records: the peak shift days, the advanced
    /// battery charge days, the HDDs or the boot devices.
    /// </summary>
    public class SmbiosOrderedList<T>
    {
        /// <summary>
        /// The constructor doesn't set this, so it stays null until the caller assigns the records.
        /// </summary>
        public T[] CurrentValue { get; set; }

        private string attribute;

        private string help;

        private string displayName;

        private string setByPLDM;

        /// <summary>
        /// The argument order differs from SmbiosAttribute, where displayName comes before
        /// setByPLDM and help comes last, so match arguments by position with care.
        /// </summary>
        public SmbiosOrderedList(string attribute, string help, string displayName, string setByPLDM)
        {
            this.attribute = attribute;
            this.help = help;
            this.displayName = displayName;
            this.setByPLDM = setByPLDM;
        }

        /// <summary>
        /// Unlike SmbiosAttribute, the output has no possible-value properties, only the records in
        /// CurrentValue.
        /// </summary>
        public PSObject Format()
        {
            return TorritixSmbiosProv.newObjectFast(new Hashtable
            {
                { "Attribute", attribute }, { "DisplayName", displayName }, { "CurrentValue", CurrentValue },
                { "Description", help }, { "SetByPLDM", setByPLDM }
            });
        }
    }

    /// <summary>
    /// This and the three classes below only fix the record type and pass their arguments straight
    /// to the base constructor.
    /// </summary>
    public class PeakShiftConfiguration : SmbiosOrderedList<PeakShiftDayConfig>
    {
        public PeakShiftConfiguration(string attribute, string help, string displayName, string setByPLDM)
            : base(attribute, help, displayName, setByPLDM)
        {
        }
    }

    public class AdvancedBatteryConfiguration : SmbiosOrderedList<AdvBatteryDayConfig>
    {
        public AdvancedBatteryConfiguration(string attribute, string help, string displayName, string setByPLDM)
            : base(attribute, help, displayName, setByPLDM)
        {
        }
    }

    public class HDDsInfo : SmbiosOrderedList<HDDInfo>
    {
        public HDDsInfo(string attribute, string help, string displayName, string setByPLDM)
            : base(attribute, help, displayName, setByPLDM)
        {
        }
    }

    public class BootDeviceSequence : SmbiosOrderedList<BootDevice>
    {
        public BootDeviceSequence(string attribute, string help, string displayName, string setByPLDM)
            : base(attribute, help, displayName, setByPLDM)
        {
        }
    }

    /// <summary>
    /// The day and all three times are kept as text exactly as supplied, with no parsing.
    /// </summary>
    public class PeakShiftDayConfig
    {
        public string Day { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public string ChargeStartTime { get; set; }
    }

    public class AdvBatteryDayConfig
    {
        public string Day { get; set; }

        public string BeginningOfDay { get; set; }

        public string WorkPeriod { get; set; }
    }

    /// <summary>
    /// Every property has a private setter and is set once in the constructor. Apart from Index,
    /// the flags are strings, not booleans.
    /// </summary>
    public class HDDInfo
    {
        public int Index { get; private set; }

        public string HDDName { get; private set; }

        public string Present { get; private set; }

        public string PwdProtected { get; private set; }

        public string PendingRestart { get; private set; }

        public string AdminOnlyChange { get; private set; }

        public string SecureEraseSupported { get; private set; }

        public string SecureEraseEnabled { get; private set; }

        public HDDInfo(int index, string hddName, string present, string pwdProtected, string pendingRestart,
            string adminOnlyChange, string secureEraseSupported, string secureEraseEnabled)
        {
            Index = index;
            HDDName = hddName;
            Present = present;
            PwdProtected = pwdProtected;
            PendingRestart = pendingRestart;
            AdminOnlyChange = adminOnlyChange;
            SecureEraseSupported = secureEraseSupported;
            SecureEraseEnabled = secureEraseEnabled;
        }
    }

    public class BootDevice
    {
        /// <summary>
        /// A byte, so device numbers range from 0 to 255.
        /// </summary>
        public byte DeviceNumber { get; set; }

        public string IsActive { get; set; }

        public string DeviceName { get; set; }

        public string ShortForm { get; set; }
    }

}
