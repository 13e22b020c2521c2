/*
 * Exposes BIOS settings through PowerShell as a drive whose folders are categories and whose
 * leaves are attributes, backed by a native wrapper held by each TorritixSmbiosDriveInfo. NewDrive
 * initializes the wrapper and deserializes its metadata XML into ConfigData. It records
 * token-support flags and, on PLDM-capable platforms, rewrites config items with BIOS-reported
 * names and values, listing them in AttributeUsingPLDM. Get, Set and Dir requests split the path
 * with PathIsCategory or PathIsAttribute and find the config item in the drive's cfgdata. Readers
 * build output through ConstructAttributeObject; SetItem validates input, then calls
 * SetCurrentValue or SetBootOrder and turns return codes into errors. Helpers pass error text back
 * through the shared errorMessage field, so it must be set before the caller's WriteCustomError.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Management.Automation;
using System.Management.Automation.Provider;
using System.Text;
using System.Xml;
using System.Security;
using EnumerationOptions = System.Management.EnumerationOptions;

namespace Torritix.Smbios.PowerShell.Providers
{
    /// <summary>
    /// Defines a provider for Torritix SMBIOS.
    /// <para />Inherits from System.Management.Automation.Provider.NavigationCmdletProvider base class.
    /// </summary>
    [CmdletProvider("TorritixSmbiosProv", ProviderCapabilities.None)]
    public class TorritixSmbiosProv : NavigationCmdletProvider, IPropertyCmdletProvider, ICmdletProviderSupportsHelp
    {
        /// <summary>
        /// customized properties by provider-----START
        /// </summary>
        private const string CHASSISINTRUSIONSTATUS = "chassis intrusion status";
        /// <summary>
        /// These lowercase constants are matched against displayname.ToLower() in SetItem and its
        /// validators, so they must stay lowercase or they will never match.
        /// </summary>
        private const string SECUREBOOT = "secure boot enable";
        private const string BIOSDOWNGRADE = "allow bios downgrade";
        private const string MASTERPWDLOCKOUT = "master password lockout";
        private const string PEAKSHIFTDAYCONFIGURATION = "peak shift day configuration";
        private const string KEYBOARDBACKLIGHTENABLEDCOLORS = "keyboard backlight enabled colors";
        private const string KEYBOARDBACKLIGHTCUSTOM1COLOR = "keyboard backlight custom1 color";
        private const string KEYBOARDBACKLIGHTCUSTOM2COLOR = "keyboard backlight custom2 color";
        private const string CUSTOMCHARGESTART = "custom charge start";
        private const string CUSTOMCHARGESTOP = "custom charge stop";
        private const string SLICEBATTCUSTOMCHARGESTART = "slice battery custom charge start";
        private const string SLICEBATTCUSTOMCHARGESTOP = "slice battery custom charge stop";
        private const string BOOTLISTOPTION = "boot list option";
        /// <summary>
        /// These two keep mixed case because IsNewPasswordinRange and the admin-password check in
        /// SetItem compare them to the display name with exact-case string.Equals, not after
        /// lowering.
        /// </summary>
        private const string ADMINPASSWORD = "Admin Password";
        private const string SYSTEMPASSWORD = "System Password";
        private const string HDDPASSWORD = "hdd password";
        private const string ADVANCEDBATTERYCHARGECONFIGURATION = "advanced battery charge configuration";
        private const string HDDINFO = "hdd info";
        /// <summary>
        /// SYSTEMINFORMATION and SVCTAG are passed as category and attribute to GetCurrentValue
        /// when the express service code is computed. EXPRESSSERVICECODE is compared with the
        /// lowered attribute name.
        /// </summary>
        private const string SVCTAG = "SvcTag";
        private const string EXPRESSSERVICECODE = "expressservicecode";
        private const string SYSTEMINFORMATION = "SystemInformation";
        /// <summary>
        /// The member names are the accepted keyboard color words. IsKeyboardColorsNameValid and
        /// AreColorsDuplicateInKeyboardEnableColors read them through Enum.GetNames, while
        /// IsKeyboardColorsCombinationValid lists six of them explicitly. Adding a member changes
        /// only the Enum.GetNames-based checks.
        /// </summary>
        private enum keyboardcolors { White, Red, Green, Blue, Custom1, Custom2, NoColor };
        /// <summary>
        /// In NewDrive, any item of the "PreEnabled" form whose name is not in this set is added to
        /// AttributeUsingPLDM without a BIOS query. Names in the set go on to the normal PLDM
        /// branch instead. HashSet uses its default comparer here, so matching is case-sensitive.
        /// </summary>
        private HashSet<string> ExistingPreEnabledFeaturesInXml = new HashSet<string> { "FOTA", "TelemetryAccessLvl", "ExpansionBay1", "ExpansionBay2", "ExpansionBay3", "AmdSmartShift", "PcieBusAllocation", "ReportLogoType", "DashSupport", "RuggedDeskDockNicPxe", "GpsWwan", "DisGpuExtDisplay", "MemPerMonitor", "RecoveryTool", "ServiceOsClear", "UsbWakeS4En", "BiosConnectActivation" };
        /// <summary>
        /// customized properties by provider-----END
        /// </summary>

        private string customMessage = string.Empty;
        /// <summary>
        /// Shared scratch text for error records. Lookup and validation helpers write it, and the
        /// caller then passes it as the replacement message to WriteCustomError. GetItem, SetItem,
        /// GetChildItems and GetChildNames clear it first, and HasBIOSIntfReturnedError overwrites
        /// it on every call, even on success.
        /// </summary>
        private string errorMessage = string.Empty;
        private string currentCategory = string.Empty;
        private string currentAttribute = string.Empty;
        /// <summary>
        /// Incoming paths have '/' turned into this backslash before they are split, so both
        /// separators are accepted.
        /// </summary>
        private string pathSeparator = "\\";

        /// <summary>
        ///To get AcRcvry and WakeOnAc 
        /// </summary>
        private const string ACRECOVERY = "acpwrrcvry";
        /// <summary>
        /// NewDrive stores IsTokenSupported(ACRECOVERY_LAST) in Acrcvry_Wakeonac_Flag.
        /// AcRcvry_MultiCore_Handler then hides acpwrrcvry when the flag is false and wakeonac when
        /// it is true, so exactly one of the two names is visible on any drive.
        /// </summary>
        private const string WAKEONAC = "wakeonac";
        private const ushort ACRECOVERY_LAST = 162;

        /// <summary>
        ///To handle Enablemulticoresupport and multicoresupport which was replaced by cpucore 
        /// </summary>
        private const string ENABLEMULTICORESUPPORT = "enablemulticoresupport";
        /// <summary>
        /// NewDrive checks these two tokens once per drive. With CPUCORE_TOKEN supported,
        /// enablemulticoresupport and multicoresupport are both hidden. With only
        /// MULTICORESUPPORT_CORES1_TOKEN supported, enablemulticoresupport alone is hidden.
        /// </summary>
        private const string CPUCORE = "cpucore";
        private const ushort CPUCORE_TOKEN = 958;
        private const string MULTICORESUPPORT = "multicoresupport";
        private const ushort MULTICORESUPPORT_CORES1_TOKEN = 563;

        /// <summary>
        /// SecureBootSettings
        /// </summary>
        private const string ABSOLUTE = "absolute";
        /// <summary>
        /// SetItem refuses any change to an attribute whose display name is "absolute" while its
        /// current value reads PermanentlyDisabled; the comparison ignores case.
        /// </summary>
        private const string PERMANENTLYDISABLED = "PermanentlyDisabled";

        /// <summary>
        /// Boot list settings
        /// </summary>
        private const string BOOTLIST = "bootlist";
        /// <summary>
        /// If IsTokenSupported(LEGACY_BOOTLIST_TOKEN) is false, GetItem moves "legacy" out of the
        /// bootlist possible values and into the unsupported ones. SetItem then treats that value
        /// as not found.
        /// </summary>
        private const string LEGACY_BOOTLIST_OPTION = "legacy";
        private const string LEGACY = "Legacy";
        private const ushort LEGACY_BOOTLIST_TOKEN = 558;

        /// <summary>
        /// Legacy option rom settings
        /// </summary>
        private const string ENABLED = "Enabled";
        /// <summary>
        /// These name the category and attributes read before a legacy boot list is accepted. The
        /// current SecureBoot value must not read Enabled, and the LegacyOrom value under
        /// AdvancedBootOptions must read Enabled.
        /// </summary>
        private const string SECUREBOOT_STR = "SecureBoot";
        private const string ADVANCEDSECUREBOOTOPTIONS = "AdvancedBootOptions";
        private const string LEGACYOROM = "LegacyOrom";

        /// <summary>
        /// AttributeType
        /// </summary>
        private enum AttributeType {
          /// <summary>
          /// These numbers are cast to uint and handed to GetAttributeDetails as the attribute
          /// kind, so they must match what the wrapper expects. Only these three kinds are queried.
          /// </summary>
          Enumeration = 0,
          String = 1,
          Integer = 3,
        };

        /// <summary>
        ///   Ownership Tag limits
        /// </summary>
        const int OwnershipTag_Portable_Limit = 48;
        
        /// <summary>
        ///    Chasis type for Laptop
        /// </summary>
        const int Laptop_Chassis_Type = 9;

        /// <summary>
        /// Creates a PSObject carrying the given note properties.
        /// </summary>       
        public static System.Management.Automation.PSObject newObjectFast(Hashtable noteproperties)
        {
            // Builds a PSObject with one note property per hashtable entry. A null hashtable
            // yields an empty object, and a non-string key throws InvalidCastException. Hashtable
            // enumeration order is unspecified, so property order is not predictable.
            System.Management.Automation.PSObject tempPsObject = new System.Management.Automation.PSObject();
            if (noteproperties != null)
            {
                foreach (DictionaryEntry pair in noteproperties)
                {

                    PSNoteProperty curProperty = new PSNoteProperty((string)pair.Key, pair.Value);
                    tempPsObject.Properties.Add(curProperty);
                }
            }
            return tempPsObject;
        }
        /// <summary>
        /// The Start method is called when the provider is imported.
        /// The providerInfo argument contains information about the provider.
        /// This method should 
        /// * do any initialization needed by the provider and 
        /// * return a ProviderInfo object.
        /// </summary>  
        protected override ProviderInfo Start(ProviderInfo providerInfo)
        {
            // Adds only a description and verbose output; the same ProviderInfo instance is
            // returned to the engine.
            WriteVerbose("Starting PS provider " + providerInfo.Name);
            providerInfo.Description =
                "This is Powershell provider for Torritix Smbios data.";
            // The runtime version is logged as a diagnostic aid.
            string dotNetVersion = ".NET Version: " + Environment.Version.ToString();
            WriteVerbose(dotNetVersion);
            return providerInfo;
        }

        /// <summary>
        /// This method is called when the PowerShell runtime needs to stop the provider.
        /// It is called after providerInfo.Handle is assigned to null. 
        /// </summary>  
        protected override void Stop()
        {
            // Stop only logs. The per-drive native wrapper is released in RemoveDrive, not here.
            WriteVerbose("Stopping the PS provider " + ProviderInfo.Name);
        }

        /// <summary>
        /// This method is called when the PowerShell runtime needs the default virtual drives of the 
        /// provider
        /// <return> 
        /// Returns a collection of PSDriveInfo objects that represent the default virtual drives of 
        /// the provider. 
        /// </return>  
        /// </summary>     
        protected override Collection<PSDriveInfo> 
            InitializeDefaultDrives()
        {
            
            #region DebugInfo
            // InitializeDefaultDrives creates the single default drive that PowerShell mounts when
            // the provider loads.
            WriteVerbose("Performing InitializeDefaultDrives operation on the '"
                + ProviderInfo.Name + "'provider.");
          
            #endregion

            // The default drive's name matches the one NewDrive accepts. PowerShell passes this
            // plain PSDriveInfo to NewDrive, which replaces it with an initialized
            // TorritixSmbiosDriveInfo.
            Collection<PSDriveInfo> drives =
                new Collection<PSDriveInfo>();
            PSDriveInfo tempdrive = new PSDriveInfo("TorritixSmbios",
                                        ProviderInfo, @"TorritixSmbios:\",
                                       "Torritix SMBIOS drive", Credential);
            drives.Add(tempdrive);
            return drives;
        }

        /// <summary>
        /// Helper function to return offset of itemelementname type
        /// </summary>
        /// <param name="itemelementnames"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private int GetItemOffset(ItemsChoiceType[] itemelementnames, ItemsChoiceType type)
        {
            // Returns the first index whose choice tag equals type, or -1. The serializer keeps
            // element kinds in ItemsElementName and values in the parallel Items array, so that
            // index selects the matching value. For example, [Name, AliasName, DisplayName] with
            // DisplayName gives 2.
            int i = -1;
            foreach (ItemsChoiceType t in itemelementnames)
            {
                i++;
                if (t == type)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Get drive info.
        /// </summary>
        /// <returns></returns>
        private TorritixSmbiosDriveInfo GetRequiredDriveInfo()
        {
            // Every operation that needs the wrapper or cfgdata goes through here. If the current
            // drive was not produced by NewDrive, an error record is written and
            // InvalidOperationException is thrown, so callers can assume a non-null result.
            TorritixSmbiosDriveInfo driveInfo = this.PSDriveInfo as TorritixSmbiosDriveInfo;

            if (driveInfo == null)
            {
                InvalidOperationException exception = new InvalidOperationException("The TorritixSmbios drive is required for this operation.");
                // The error is written as a record and then thrown, so the user sees the message
                // even when the exception is caught higher up.
                WriteCustomError(exception, "IxveVexDriveExpected", ErrorCategory.InvalidOperation);
                throw exception;
            }

            return driveInfo;
        }
        /// <summary>
        /// Helper function to get offset of itemelementname type
        /// </summary>
        /// <param name="itemelementnames"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private int GetItemOffset(ItemsChoiceType1[] itemelementnames, ItemsChoiceType1 type)
        {
            // Same scan as the other overload, but over config-item tags (ItemsChoiceType1) rather
            // than value-struct tags (ItemsChoiceType).
            int i = -1;
            foreach (ItemsChoiceType1 t in itemelementnames)
            {
	        i++;
            if (t == type)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>    
        /// The NewDrive method is called in the following scenarios: 
        /// 1. For each default drive that is returned by the InitializeDefaultDrives method.
        /// 2. When the New-PSDrive cmdlet is called and the provider is 
        /// specified to the -PSProvider parameter. 
        /// 
        /// If the provider supports drives (as specified by the capabilities bitmask), 
        /// then any NewDrive initialization should occur here.
        /// 
        /// If there is no initialization necessary, the provider can just return the 
        /// drive instance passed in with no validation or modification.
        /// This method should return a PSDriveInfo or PSDriveInfo-derived object that represents the drive.<param name="drive"> 
        /// drive contains information about the new drive object to create.</param>
        /// </summary>
        /// <returns>
        /// Returns a PSDriveInfo or PSDriveInfo-derived object that represents the drive.
        /// If the drive information needs to be persisted for future sessions, the 
        /// provider can take care of persisting the information.
        /// </returns>
        protected override PSDriveInfo NewDrive(PSDriveInfo drive)
        {
            // Collects the attribute names that end up in AttributeUsingPLDM. GetItem, SetItem and
            // ConstructAttributeObject use that list to decide which interface reports or sets a
            // value.
            List<string> attributeusingpldm = new List<string>();
            #region  DebugInfo
            WriteVerbose("Performing operation New-PSDrive for the provider "
                + drive.Provider.Name + ".");
            
            #endregion

            // A drive that is already initialized is returned as is, so the wrapper is never
            // initialized twice for the same drive.
            if (drive is TorritixSmbiosDriveInfo)
            {
                return drive;
            }

            if (drive == null)
            {
                WriteCustomError(new ArgumentNullException("drive"), "NullDrive", ErrorCategory.InvalidArgument);
                return null;
            }

            // Only a drive named "TorritixSmbios" is accepted. Any other New-PSDrive call gets an
            // error record and a null result, so no drive is created.
            if (drive.Name != "TorritixSmbios")
            {
                WriteCustomError(new NotSupportedException("New drives are not supported."), "NewDriveNotSupported",
                    ErrorCategory.InvalidOperation, drive);
                return null;
            }

            // A drive without a root cannot be built, because path parsing strips PSDriveInfo.Root
            // from every path.
            if (string.IsNullOrEmpty(drive.Root))
            {
                WriteCustomError(new ArgumentException("drive.Root"), "NoRoot", ErrorCategory.InvalidArgument, drive);
                return null;
            }

            // The new drive object owns the ManagedWrapper used by every later call on this drive.
            TorritixSmbiosDriveInfo newdrive = new TorritixSmbiosDriveInfo(drive);

            ConfigData xmlBIOS;
            int ret = 0;
            #region  DebugInfo
            try
            {
                // An exception from Initialize is logged and turned into FUNC_NOT_SUPPORTED. A
                // thrown failure and a failure status then both go through the same
                // HasBIOSIntfReturnedError check below.
                ret = newdrive.ManagedWrapper.Initialize();
            }
            catch (Exception e)
            {
                ret = BiosIntfStatus.FUNC_NOT_SUPPORTED;
                LogFile.AddtoLogFile(string.Format("[{0}] NewDrive initialization failed: {1}", DateTime.Now, e));
            }
            
            // Any status other than SUCCESS or XML_SUCCESS stops drive creation. The status text
            // becomes a warning and a separate OpenError record names the drive.
            if (HasBIOSIntfReturnedError(ret))
            {
                errorMessage = BiosIntfStatus.ToString(ret);
                WriteWarning(errorMessage);
                customMessage = "PS drive " + drive.Name + " could not be created.";
                WriteCustomError(new System.InvalidOperationException(), "DefaultDriveInitFailed",
                    ErrorCategory.OpenError, drive, customMessage);
                return null;
            }
            #endregion
            
            // GetXMLBuffer fills this string by reference, and its content is deserialized into
            // ConfigData. A failure in either step is logged, reported as MetaDataError, and no
            // drive is created.
            string xmlbufferspath = string.Empty;

            try
            {
                newdrive.ManagedWrapper.GetXMLBuffer(ref xmlbufferspath);
                xmlBIOS = xmlTest.DeserializeFromString(xmlbufferspath);
            }
            catch (Exception e)
            {
                LogFile.AddtoLogFile(string.Format("[{0}] Unable to load BIOS metadata XML: {1}", DateTime.Now, e));
                WriteCustomError(e, "MetaDataError", ErrorCategory.InvalidData, drive, "Failed to load BIOS metadata XML.");
                return null;
            }

            // Token support is sampled once here. Visibility checks later read these flags rather
            // than querying the wrapper again.
            newdrive.Acrcvry_Wakeonac_Flag = newdrive.ManagedWrapper.IsTokenSupported(ACRECOVERY_LAST);
            newdrive.CpuCore_TokenSupported_Flag = newdrive.ManagedWrapper.IsTokenSupported(CPUCORE_TOKEN);
            newdrive.MultiCoreSupport_Cores1_Token_Flag = newdrive.ManagedWrapper.IsTokenSupported(MULTICORESUPPORT_CORES1_TOKEN);


            // The asset tag limit is read once and kept on the drive for DoLengthValidation.
            newdrive.AssetTag_MaxLength = newdrive.ManagedWrapper.GetAssetMaxValue();
            
            // Refreshed by IsBIOSPlatformPLDMCapable for each config item inside the loop. The
            // else-if branch below reads the value from the current iteration.
            bool isSystemPLDMCapable = false;
            // Walks every form and config item. Each item is either registered for PLDM directly,
            // rewritten with BIOS-supplied values and registered, or left as the XML describes it.
            foreach (var form in xmlBIOS.ConfigDataEntry.FormSet.Form)
            {
                if (form.ConfigItem != null)
                {
                    foreach (var cfgitem in form.ConfigItem)
                    {
                        // Name's offset indexes Items directly, so every config item is expected
                        // to carry a Name element. AliasName is optional and checked against -1.
                        int i_name = GetItemOffset(cfgitem.ItemsElementName, ItemsChoiceType1.Name);
                        int i_aliasname = GetItemOffset(cfgitem.ItemsElementName, ItemsChoiceType1.AliasName);
                        string attname = cfgitem.Items[i_name].ToString();
                        string attaliasname = string.Empty;
                        if (i_aliasname != -1)
                        {
                            attaliasname = cfgitem.Items[i_aliasname].ToString();
                        }

                        newdrive.ManagedWrapper.IsBIOSPlatformPLDMCapable(ref isSystemPLDMCapable);
                        // PreEnabled entries not in ExistingPreEnabledFeaturesInXml are registered
                        // without a query. Because this is an if/else-if, such items skip the
                        // rewrite even on PLDM-capable platforms.
                        if (form.Title == "PreEnabled" && !ExistingPreEnabledFeaturesInXml.Contains(attname))
                        {
                            attributeusingpldm.Add(attname);
                        }
                        else if (isSystemPLDMCapable)
                        {
                            /// <summary>
                            ///PLDM Interface : Map only -
                            ///ENUMERATION,INTEGER,Non CT string(here string which has predefined values) attribute
                            /// </summary>                     
                            /// <summary>
                            ///Excluding Non CT string for now which are BootList and Asset
                            /// </summary>
                            if (cfgitem.Type.ToUpper() == "ENUMERATION" ||
                                cfgitem.Type.ToUpper() == "INTEGER" ||
                                (cfgitem.Type.ToUpper() == "STRING" && attname != "BootList" && attname != "Asset")
                                )
                            {

                                // Only enumerations, integers and strings other than BootList and
                                // Asset are rewritten; ToUpper makes the type test
                                // case-insensitive. attrType tells GetAttributeDetails which kind
                                // of attribute to report.
                                AttributeType attrType = AttributeType.Enumeration;
                                /// <summary>
                                /// //To handle different types
                                /// </summary>     
                                if (cfgitem.Type.ToUpper() == "INTEGER")
                                {
                                    attrType = AttributeType.Integer;
                                }
                                else if (cfgitem.Type.ToUpper() == "STRING")
                                {
                                    attrType = AttributeType.String;
                                }
                                /// <summary>
                                /// Calculated offsets
                                /// </summary>
                                int i_biosmapping = GetItemOffset(cfgitem.ItemsElementName, ItemsChoiceType1.BiosMapping);
                                // The BiosMapping and Help offsets index Items below without a -1
                                // check, so rewritten items are expected to have both.
                                // Dependencies is optional.
                                int i_help = GetItemOffset(cfgitem.ItemsElementName, ItemsChoiceType1.Help);
                                int i_dependencies = GetItemOffset(cfgitem.ItemsElementName, ItemsChoiceType1.Dependencies);
                                // Counts the fixed leading slots of the rebuilt Items array: Name,
                                // DisplayName, BiosMapping and Help give 4, plus one each if
                                // Dependencies or AliasName is present. An item with both gets 6,
                                // so its possible values start at index 6.
                                int staticspcount = 4;
                                if (i_dependencies != -1)
                                {
                                    staticspcount++;
                                }
                                if (i_aliasname != -1)
                                {
                                    staticspcount++;
                                }

                                string attribute_cursetting = string.Empty,
                                       attribute_displayname = string.Empty,
                                       attribute_displayname2 = string.Empty;
                                // GetAttributeDetails fills this list. If the BIOS supplies no
                                // possible values it stays null, and the item keeps its original
                                // XML content.
                                List<string> attribute_possiblevalues = null;

                                List<string> unsupportedvalues = new List<string>();

                                List<string> Internalvalues = new List<string>();

                                // For enumerations, the XML's own internal values are captured
                                // before Items is replaced, so the values the BIOS no longer
                                // offers can be worked out afterwards.
                                if (cfgitem.Type.ToUpper() == "ENUMERATION")
                                {
                                    GetPossibleInternalValues(cfgitem, Internalvalues);
                                    
                                }

                                bool isBootlistOption = false;
                                // The BIOS is asked about the Name first. If that fails and an
                                // alias exists, the alias is tried, and isBootlistOption records
                                // that the alias was the recognised name.
                                int retAttr = newdrive.ManagedWrapper.GetAttributeDetails(attname, (uint)attrType
                                    , ref attribute_displayname, ref attribute_cursetting, ref attribute_displayname2, ref attribute_possiblevalues);
                                if (retAttr != BiosIntfStatus.SUCCESS && i_aliasname != -1)
                                {
                                    /// <summary>
                                    ///If attname is not getting recognized, we'll move to AliasName
                                    /// </summary>
                                    isBootlistOption = true;
                                    retAttr = newdrive.ManagedWrapper.GetAttributeDetails(attaliasname, (uint)attrType
                                    , ref attribute_displayname, ref attribute_cursetting, ref attribute_displayname2, ref attribute_possiblevalues);
                                }

                                if (retAttr == BiosIntfStatus.SUCCESS)
                                {
                                    /// <summary>
                                    /// Only if call succeds and there are possiblevalues from BIOS Side
                                    /// </summary>
                                    if (attribute_possiblevalues != null)
                                    {
                                        int newsetsize ;
                                        // newsetsize is the fixed slots plus one ValueStruct per
                                        // BIOS value plus one trailing slot for the
                                        // unsupported-values list. For example, 5 fixed slots and
                                        // 3 values give 9: indices 0–4 fixed, 5–7 value structs, 8
                                        // the list.
                                        newsetsize = staticspcount + attribute_possiblevalues.Count() + 1;
                                        object[] itemsnew = new object[newsetsize];

                                        int idx = 0;
                                        // When the alias was the name the BIOS recognised, its
                                        // value goes in slot 0 and the Name in slot 1. The tags
                                        // below always label slot 0 Name and slot 1 AliasName, so
                                        // after this swap the recognised name becomes the item's
                                        // Name.
                                        if (isBootlistOption)
                                        {
                                            itemsnew[idx++] = cfgitem.Items[i_aliasname];
                                            itemsnew[idx++] = cfgitem.Items[i_name];
                                        }
                                        else
                                        {
                                            itemsnew[idx++] = cfgitem.Items[i_name];
                                            if (i_aliasname != -1)
                                            {
                                                itemsnew[idx++] = cfgitem.Items[i_aliasname];
                                            }
                                        }

                                        // The display name is replaced with the one the BIOS
                                        // reported, tagged en-US.
                                        var displayname = new ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName();

                                        displayname.Lang = "en-US";
                                        displayname.Value = attribute_displayname;

                                        itemsnew[idx++] = displayname;
                                        // BiosMapping and Help are carried over unchanged from the
                                        // original item, in the same order the tag array below
                                        // assumes.
                                        itemsnew[idx++] = cfgitem.Items[i_biosmapping];
                                        itemsnew[idx++] = cfgitem.Items[i_help];

                                        if (i_dependencies != -1)
                                        {
                                            itemsnew[idx++] = cfgitem.Items[i_dependencies];
                                        }

                                        // idx restarts so the tag array is filled in exactly the
                                        // order the values were placed. Every lookup pairs index i
                                        // of Items with index i of ItemsElementName, so the two
                                        // arrays must stay aligned.
                                        idx = 0;
                                        ItemsChoiceType1[] elementnames = new ItemsChoiceType1[newsetsize];
                                        elementnames[idx++] = ItemsChoiceType1.Name;
                                        
                                        if (i_aliasname != -1)
                                        {
                                            elementnames[idx++] = ItemsChoiceType1.AliasName;
                                        }
                                        elementnames[idx++] = ItemsChoiceType1.DisplayName;
                                        elementnames[idx++] = ItemsChoiceType1.BiosMapping;
                                        elementnames[idx++] = ItemsChoiceType1.Help;
                                        if (i_dependencies != -1)
                                        {
                                            elementnames[idx++] = ItemsChoiceType1.Dependencies;
                                        }
                                        // Writes one ValueStruct tag for each slot from
                                        // staticspcount up to newsetsize - 2, which is one per
                                        // BIOS possible value.
                                        for (int slot = staticspcount; slot < newsetsize - 1; slot++)
                                        {
                                            elementnames[idx++] = ItemsChoiceType1.ValueStruct;

                                        }
                                        // The final tag marks the trailing slot, which holds a
                                        // List<string> of unsupported values rather than a
                                        // serializer type.
                                        elementnames[idx++] = ItemsChoiceType1.UnsupportedPossibleValue;
                                        
                                        // One ValueStruct is built per BIOS value, each pairing an
                                        // internal Value with an en-US DisplayValue.
                                        ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct[] valstruct;
                                        /// <summary>
                                        ///Replacing the bufferpath(RebootRequired), plain text(File system file names) and token values to contain displayvalue
                                        /// </summary>
                                        valstruct = new ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct[
                                            attribute_possiblevalues.Count()];
                                        int itemindx = staticspcount;
                                        // This single tag array is shared by every value struct,
                                        // since each one holds exactly a Value followed by a
                                        // DisplayValue.
                                        ItemsChoiceType[] valueelementnames = new ItemsChoiceType[]
                                        {ItemsChoiceType.Value,ItemsChoiceType.DisplayValue};
                                        // itemindx - staticspcount always equals y, so value y
                                        // goes into Items slot staticspcount + y. Internal and
                                        // display text are the same string, so for rewritten items
                                        // the internal and display lists are identical.
                                        for (int y = 0; y < attribute_possiblevalues.Count; y++)
                                        {
                                            Object[] valueitems = new object[2];
                                            valueitems[0] = attribute_possiblevalues[itemindx - staticspcount];
                                            var displayvalue =
                                                 new ConfigDataConfigDataEntryFormSetFormConfigItemValueStructDisplayValue();
                                            displayvalue.Lang = "en-US";
                                            displayvalue.Value = attribute_possiblevalues[itemindx - staticspcount];

                                            valueitems[1] = displayvalue;

                                            /// <summary>
                                            /// Added to onlyupdate typed names,not the reference names 
                                            /// </summary>
                                            valstruct[y] = new ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct();
                                            valstruct[y].Items = valueitems;
                                            valstruct[y].ItemsElementName = valueelementnames;
                                            itemsnew[itemindx++] = valstruct[y];

                                        }
                                        // For enumerations, unsupported values are the XML
                                        // internal values missing from the BIOS list;
                                        // List.Contains is case-sensitive. If the XML has
                                        // Disabled, Enabled and Auto and the BIOS returns Disabled
                                        // and Enabled, the list becomes ["Auto"].
                                        if (cfgitem.Type.ToUpper() == "ENUMERATION")
                                        {
                                            /// <summary>
                                            /// Extracting unsupportedpossible values
                                            /// </summary>

                                            foreach (string internalvalue in Internalvalues)
                                            {
                                                if (!attribute_possiblevalues.Contains(internalvalue))
                                                {
                                                    unsupportedvalues.Add(internalvalue);
                                                }
                                            }


                                        }
                                        // The slot is filled even for integers and strings, where
                                        // the list stays empty, so the array never has a null
                                        // hole.
                                        itemsnew[itemindx++] = unsupportedvalues;
                                        // Items and ItemsElementName are replaced together.
                                        // Replacing only one would misalign every later offset
                                        // lookup.
                                        cfgitem.Items = itemsnew;
                                        cfgitem.ItemsElementName = elementnames;
                                        
                                        /// <summary>
                                        /// Register these attribute into the attributeusingpldm attribute
                                        /// </summary>
                                        
                                        attributeusingpldm.Add(attname);
                                        // The alias is registered as well, so SetItem and GetItem
                                        // find the attribute in AttributeUsingPLDM under either
                                        // name.
                                        if (isBootlistOption)
                                        {
                                            attributeusingpldm.Add(attaliasname);
                                        }
                                    }
                                }
                            }
                        }
                        // Runs after every config item. Once the list has any entry, the drive
                        // keeps a reference to it and later additions show through; a drive with
                        // no registrations keeps null, which callers read as no PLDM support.
                        if (attributeusingpldm.Count > 0)
                        {
                            newdrive.AttributeUsingPLDM = attributeusingpldm;
                        }
                        else
                        {
                            newdrive.AttributeUsingPLDM = null;
                        }
                    }
                }
            }
            // From here on, all path resolution reads this possibly rewritten ConfigData from the
            // drive.
            newdrive.cfgdata = xmlBIOS;
            // This pass only logs categories without config items; those categories stay in
            // cfgdata and are skipped or warned about when listed.
            foreach (ConfigDataConfigDataEntryFormSetForm form in xmlBIOS.ConfigDataEntry.FormSet.Form)
            {
                string category = form.DisplayTitle.Value;
                if (form.ConfigItem == null)
                {
                    string message = "Category '" + form.DisplayTitle.Value + "' does not contain any supported attributes.";
                    WriteVerbose(message);
                    continue;
                }
            }

            // The final verbose line points the user at Get-Help for this module.
            string message2 = string.Format("To get more help about the Torritix Command PowerShell provider, type Get-Help {0}.",
                this.ProviderInfo.ModuleName);
            WriteVerbose(message2);
            return newdrive;
        }

        /// <summary>
        /// The RemoveDrive method is called when the Remove-PSDrive cmdlet is called and the provider
        /// is specified to the -PSProvider parameter. 
        /// This method should clean up any resources or data created by the drive.<param name="drive"> 
        /// drive contains information about the drive object to remove.</param>
        /// </summary> 
        /// <returns>
        /// The drive that was removed.
        /// </returns> 
        protected override PSDriveInfo RemoveDrive(PSDriveInfo drive)
        {
            #region  DebugInfo
            // RemoveDrive tears down a drive created by NewDrive; only TorritixSmbiosDriveInfo
            // drives are accepted.
            WriteVerbose("Removing PS drive " + drive.Name);
            
            #endregion

            if (drive == null)
            {
                WriteCustomError(new ArgumentNullException("drive"), "NullDrive", ErrorCategory.InvalidArgument, drive);
                return null;
            }


            // A drive not created by NewDrive has no wrapper to release, so it is rejected with an
            // error record.
            TorritixSmbiosDriveInfo sdrive = drive as TorritixSmbiosDriveInfo;

            if (sdrive == null)
            {
                WriteCustomError(new InvalidOperationException("Drive is not a TorritixSmbiosDriveInfo."),
                    "IxveVexDriveExpected", ErrorCategory.InvalidOperation, drive);
                return null;
            }

            // An exception from UnInitialize is only logged. The drive's objects are still
            // released and the drive is still returned, so Remove-PSDrive completes.
            try
            {
                sdrive.ManagedWrapper.UnInitialize();
            }
            catch (Exception e)
            {
                LogFile.AddtoLogFile(string.Format("[{0}] RemoveDrive UnInitialize failed: {1}", DateTime.Now, e));
            }
            // Release_TorritixSmbiosDriveInfo_Objects runs after UnInitialize, so the drive's
            // objects are released only once the wrapper has been told to shut down.
            sdrive.Release_TorritixSmbiosDriveInfo_Objects();
            return sdrive;
        }

        /// <summary>
        /// Removing items is not supported by this provider.
        /// <param name="path">path of the item to delete </param> 
        /// <param name="recurse">If true, child items should be removed recursively</param> 
        /// </summary>
        protected override void RemoveItem(string path, bool recurse)
        {
            
            // The drive's item set is fixed by the BIOS metadata, so remove, create and rename all
            // throw PSNotSupportedException.
            WriteVerbose("Unsupported operation.\n");
            throw new PSNotSupportedException();
        }

        /// <summary>
        /// Items cannot be created; only existing attributes can be read or set.
        /// </summary>
        protected override void NewItem(string path, string type, object newItem)
        {
            throw new PSNotSupportedException();
        }

        protected override void RenameItem(string name, string newName)
        {
            throw new PSNotSupportedException();
        }

        /// <summary>
        /// Get the item at target path on the BIOS drive.
        /// <param name="path">path to the item.</param>
        /// </summary>          
        protected override void GetItem(string path)
        {
            // Cleared because GetAttributeConfigItem leaves its failure text here for the
            // not-found error below.
            errorMessage = string.Empty ;
            // Called first so that a request against the wrong kind of drive throws before any
            // path parsing.
            TorritixSmbiosDriveInfo di = GetRequiredDriveInfo();
            WriteVerbose("Performing operation Get-Item on target " + path);
            #region DebugInfo
            /// <summary>
            /// path is drive
            /// </summary>
            #endregion
            if (PathIsDrive(path))
            {
                // The drive root itself is returned as a container.
                WriteItemObject(this.PSDriveInfo, path, true);
            }
            else
            {
                #region DebugInfo
                /// <summary>
                /// path is category
                /// </summary>
                #endregion
                string category;
                // A one-segment path, or one with a trailing separator, is a category. It is
                // resolved by display title among main and sub categories and output as a
                // container.
                if (PathIsCategory(path, out category))
                {
                    SmbiosCategory smbioscategory = ConstructSmbiosCategory(category);
                    WriteItemObject(smbioscategory.Format(), path, true);
                }
                else
                {
                    #region DebugInfo
                    /// <summary>
                    /// path is attribute
                    /// </summary>
                    #endregion
                    string attributename;
                    // Exactly two segments make an attribute path: category then attribute.
                    if (PathIsAttribute(path, out category, out attributename))
                    {
                        bool aliasNameFound = false;
                        // Matches the attribute by Name, DisplayName or AliasName, ignoring case
                        // and spaces, so "Admin Password" and "adminpassword" resolve to the same
                        // item.
                        ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem = GetAttributeConfigItem(category, attributename, out aliasNameFound);
                        
                        // The error carries the lookup's errorMessage, which says whether the
                        // category or the attribute was missing.
                        if (cfgitem == null)
                        {
                            string recommendedaction = "Check the supported attributes using 'Dir Dellsmbios:\\<Category>'.";
                           
                            WriteCustomError(new System.Management.Automation.ItemNotFoundException(), "TorritixSmbiosPathNotFound",
                                ErrorCategory.ObjectNotFound, path, errorMessage, recommendedaction);
                                         

                        }
                        else
                        {
                            /// <summary>
                            ///smbiosattribute or passwordattribute or orderedlist is retrieved 
                            /// </summary>
                            /// 

                            object expando = ConstructAttributeObject(category, cfgitem);
                            // A null result means the attribute is hidden (token flags or an unmet
                            // ReadonlyIfNot dependency) or a BootSequence read on a non-UEFI
                            // platform. A warning or verbose line was already written, so nothing
                            // is output.
                            if (expando == null)
                            {
                                return;
                            }
                            // Password values are never read back; ConstructAttributeObject leaves
                            // them empty, and only this note is added.
                            if (cfgitem.Type.Equals("Password", StringComparison.OrdinalIgnoreCase))
                            {
                                WriteVerbose("Password can not be reported.");
                            }
                            // Ordered lists come back as one of four wrapper types. The cast here
                            // must agree with the type ConstructAttributeObject picked from the
                            // item's lowered Name.
                            if (cfgitem.Type.Equals("OrderedList", StringComparison.OrdinalIgnoreCase))
                            {

                                #region DebugInfo
                                /// <summary>
                                ///bootsequence or boot time streams
                                /// </summary>
                                #endregion
                                if (attributename.ToLower() == "peakshiftdayconfiguration")
                                {
                                    // Peak shift output holds one entry per weekday, as built by
                                    // GetPeakShiftDays.
                                    PeakShiftConfiguration pcfg = (PeakShiftConfiguration)expando;
                                    WriteItemObject(pcfg.Format(), path, false);
                                }
                                else if (attributename.ToLower() == "advancedbatterychargeconfiguration")
                                {
                                    AdvancedBatteryConfiguration acfg = (AdvancedBatteryConfiguration)expando;
                                    WriteItemObject(acfg.Format(), path, false);
                                }
                                else if (attributename.ToLower() == "hddinfo")
                                {
                                    HDDsInfo acfg = (HDDsInfo)expando;
                                    WriteItemObject(acfg.Format(), path, false);
                                }
                                else
                                {
                                    // Every other ordered list is treated as a boot sequence,
                                    // ordered by each device's number.
                                    WriteVerbose("Boot order is sequenced as per the device number of each boot device in the bootsequence.");
                                    BootDeviceSequence bootdevicesequence = (BootDeviceSequence)expando;
                                    WriteItemObject(bootdevicesequence.Format(), path, false);
                                }
                            }
                            else
                            {

                                // Scalar attributes may have CurrentValue transformed below before
                                // output.
                                SmbiosAttribute attribute = (SmbiosAttribute)expando;
                                // The service tag is read as a base-36 number and shown in
                                // decimal. For example, "1Z" gives 1×36 + 35 = 71.
                                if (attribute.Attribute.ToLower() == EXPRESSSERVICECODE)
                                {
                                    string tmpsvctag = string.Empty;
                                    di.ManagedWrapper.GetCurrentValue(SYSTEMINFORMATION, SVCTAG, out tmpsvctag);
                                    attribute.CurrentValue = NumberToDecimalBase(tmpsvctag, 36);
                                    WriteItemObject(attribute.Format(), path, false);
                                }
                                else if (attribute.Attribute.ToLower() == "memoryavailable")
                                {
                                    // Starts as "Unknown" and is replaced only if WMI returns
                                    // FreePhysicalMemory, which Win32_OperatingSystem gives in
                                    // kilobytes.
                                    attribute.CurrentValue = "Unknown";

                                    // The WMI enumeration gets a 30-second timeout, so a slow or
                                    // stuck query cannot block Get-Item indefinitely.
                                    var timeoutInSeconds = TimeSpan.FromSeconds(30); //Timeout for WMI query
                                    ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT FreePhysicalMemory FROM Win32_OperatingSystem");
                                    query.Options = new EnumerationOptions { Timeout = timeoutInSeconds };

                                    using (var searcher = query)
                                    {
                                        if (searcher != null)
                                        {
                                            using ManagementObjectCollection freeMemData = searcher.Get();
                                            /// <summary>
                                            /// If query was successful, calculate memory size string
                                            /// </summary>
                                            if (freeMemData.Count > 0)
                                            {
                                                using ManagementObject entry = freeMemData.Cast<ManagementObject>().FirstOrDefault();
                                                if (entry != null && entry["FreePhysicalMemory"] != null)
                                                {
                                                    // Kilobytes divided by 1024×1024 gives gigabytes,
                                                    // shown with one decimal: 8388608 KB becomes "8.0
                                                    // GB".
                                                    double free = Convert.ToInt64(entry["FreePhysicalMemory"].ToString(), 10);
                                                    attribute.CurrentValue = String.Format("{0:F1}", free / (1024.0 * 1024.0));
                                                    attribute.CurrentValue = attribute.CurrentValue + " GB";
                                                }
                                            }

                                            // The attribute is written even when the query returns
                                            // no rows, in which case it shows "Unknown".
                                            WriteItemObject(attribute.Format(), path, false);
                                        }
                                    }
                                }
                                else if (category.ToLower() == "processorinformation")
                                {
                                    // Every processor the wrapper reports is scanned. Each
                                    // processor whose pairs contain this attribute name (ignoring
                                    // case) produces its own output, so one Get-Item on a
                                    // two-socket system can write two objects.
                                    uint countProc = 0;
                                    di.ManagedWrapper.GetProcessorCount(ref countProc);
                                    for (int i = 0; i < countProc; i++)
                                    {
                                        List<KeyValuePair<string, string>> namevalues = new List<KeyValuePair<string, string>>();
                                        di.ManagedWrapper.GetProcessorValues(i, namevalues);
                                        foreach (var p in namevalues)
                                        {
                                            if (p.Key.ToLower() == attribute.Attribute.ToLower())
                                            {
                                            // The wrapper gives the processor ID as decimal text,
                                            // which is shown as uppercase hex: "255" becomes "FF".
                                            // Text that does not parse as UInt64 is shown as is.
                                            if (attribute.Attribute.ToLower() == "processorid")
                                                {
                                                    UInt64 res = 0;
                                                    if (UInt64.TryParse(p.Value, out res))
                                                        attribute.CurrentValue = res.ToString("X");
                                                    else
                                                        attribute.CurrentValue = p.Value;
                                                }
                                                else
                                                    attribute.CurrentValue = p.Value;

                                                WriteItemObject(attribute.Format(), path, false);
                                            }
                                        }
                                    }
                                }
                                else if (category.ToLower() == "batteryinformation")
                                {
                                    // The loop bound is the larger of the wrapper's physical
                                    // battery count and the number of Win32_Battery instances,
                                    // with 1-based indices. WMI 1 and wrapper 2 means batteries 1
                                    // and 2 are queried.
                                    UInt32 maxBatteryCount = 0;
                                    UInt32 physicalBatteryCount = 0;
                                    di.ManagedWrapper.GetBatteryCount(ref physicalBatteryCount);
                                    using (ManagementClass mc = new ManagementClass("Win32_Battery"))
                                    {
                                        foreach (ManagementObject mObj in mc.GetInstances())
                                        {
                                            maxBatteryCount++;
                                        }
                                    }

                                    // The warning depends only on WMI. The loop still runs over
                                    // the wrapper's count, so batteries WMI does not see can still
                                    // be listed.
                                    if (maxBatteryCount == 0)
                                    {
                                        WriteWarning("This machine has no supported battery(ies)");
                                    }

                                    for (int i = 1; i <= (maxBatteryCount > physicalBatteryCount ? maxBatteryCount : physicalBatteryCount); i++)
                                    {
                                        List<KeyValuePair<string, string>> namevalues = new List<KeyValuePair<string, string>>();
                                        di.ManagedWrapper.GetBatteryInformation(i, namevalues);
                                        foreach (var p in namevalues)
                                        {                                            
                                            // Only pairs whose key matches the attribute and whose
                                            // value is non-empty are written, once per battery.
                                            if (p.Key.ToLower() == attribute.Attribute.ToLower() && !string.IsNullOrEmpty(p.Value))
                                            {
                                                attribute.CurrentValue = p.Value;
                                                WriteItemObject(attribute.Format(), path, false);
                                            }
                                        }
                                    }
                                    
                                }
                                else if ((attribute.Attribute.ToLower() == "ownershipdate" ||
                                          attribute.Attribute.ToLower() == "manufacturedate") &&
                                          attribute.CurrentValue != string.Empty)
                                {
                                    DateTime datevalue;
                                    // An eight-digit year-month-day value is reordered to
                                    // month/day/year with the invariant culture. A value that does
                                    // not parse in that exact form is shown unchanged.
                                    if (DateTime.TryParseExact(attribute.CurrentValue,
                                                            "yyyyMMdd",
                                                            CultureInfo.InvariantCulture,
                                                            DateTimeStyles.None,
                                                            out datevalue))
                                    {
                                        attribute.CurrentValue = datevalue.ToString("MM/dd/yyyy",
                                                CultureInfo.InvariantCulture);
                                    }
                                    WriteItemObject(attribute.Format(), path, false);
                                }
                                else if (attribute.Attribute.ToLower() == "dimmasize"
                                          || attribute.Attribute.ToLower() == "dimmbsize"
                                          || attribute.Attribute.ToLower() == "dimmcsize"
                                          || attribute.Attribute.ToLower() == "dimmdsize")
                                {
                                    // A DIMM slot reporting "0MB" (in any case) is shown as "Empty
                                    // Slot".
                                    if (attribute.CurrentValue.ToLower() == "0mb")
                                    {
                                        attribute.CurrentValue = "Empty Slot";
                                    }
                                    WriteItemObject(attribute.Format(), path, false);
                                }
                                else
                                {
                                    // This branch is reached only when the drive has a PLDM list.
                                    // PLDM-registered names just get a verbose note, and the
                                    // uefivariables category reads the forced network flag
                                    // directly.
                                    if (di.AttributeUsingPLDM != null)
                                    {
                                        if (di.AttributeUsingPLDM.FindIndex(x => x.Equals(attribute.Attribute, System.StringComparison.OrdinalIgnoreCase)) != -1)
                                        {
                                            WriteVerbose("Attribute value being obtained Using PLDM Interface");

                                        }
                                        else if (category.ToLower() == "uefivariables")
                                        {
                                            // getForcedNetworkFlag returns Int32.MaxValue when the
                                            // variable cannot be read. That case writes an
                                            // ObjectNotFound error, but the attribute object is
                                            // still output below with its original value.
                                            int forcedNetworkFlag = di.ManagedWrapper.getForcedNetworkFlag();
                                            if(forcedNetworkFlag == Int32.MaxValue)
                                            {
                                                WriteVerbose("unable to fetch forced_network_flag");
                                                errorMessage = "UEFI variable FORCED_NETWORK_FLAG may not be supported on this platform or not defined yet, try to define by set command. try \"set-item .\\ForcedNetworkFlag 0\"";
                                                string recommendedaction = "try \"set-item .\\ForcedNetworkFlag 0\"";
                                                WriteCustomError(new System.Management.Automation.ItemNotFoundException(), "uefi variable to able to fetch",
                                                    ErrorCategory.ObjectNotFound, path, errorMessage, recommendedaction);
                                            }
                                            else
                                            {
                                                attribute.CurrentValue = forcedNetworkFlag.ToString();
                                            }
                                        }
                                        else
                                        {
                                            WriteVerbose("Attribute value being obtained Using Token Interface");
                                        }

                                    }

                                    #region handleLegacyBootListOption

                                    // When the legacy boot list token is missing, "legacy" is
                                    // taken out of the offered values (ignoring case) and "Legacy"
                                    // is added to the unsupported list before output.
                                    if ((attribute.Attribute.ToLower() == BOOTLIST) && (!di.ManagedWrapper.IsTokenSupported(LEGACY_BOOTLIST_TOKEN)))
                                    {
                                        for (int i = 0; i < attribute.PossibleValues.Count; i++)
                                        {
                                            if (attribute.PossibleValues[i].ToLower() == LEGACY_BOOTLIST_OPTION)
                                            {
                                                attribute.PossibleValues.RemoveAt(i);
                                                attribute.UnsupportedPossibleValues.Add(LEGACY);
                                            }

                                        }

                                    }

                                    #endregion

                                    WriteItemObject(attribute.Format(), path, false);
                                }
                            }
                        }
                    }
                    else
                    {
                        // A path with more than two segments is neither category nor attribute,
                        // and ends the command with an ArgumentException.
                        ThrowTerminatingInvalidPathException(path);
                    }
                }
            }
        }

        /// <summary>
        /// The dynamic parameter class is chosen by a substring of the lowered path. Any path that
        /// is not peak shift, advanced battery or HDD password gets PasswordParameter, so -Password
        /// and -PasswordSecure exist on every other Set-Item.
        /// </summary>
        protected override object SetItemDynamicParameters(string path, object value)
        {
            // The initial empty object is always replaced by one of the branches below.
            object p = new object();
            if (path.ToLower().Contains("peakshiftdayconfiguration"))
            {
                p = new PeakShiftParameters();
            }
            else if (path.ToLower().Contains("advancedbatterychargeconfiguration"))
            {
                p = new AdvancedBatteryChargeParameters();
            }
            else if (path.ToLower().Contains("hddpassword"))
            {
                p = new HDDPasswordParameters();
            }
            else
            {
                p = new PasswordParameter();
            }

            return p;
        }
        /// <summary>
        /// Accepts only the seven English day names, ignoring case; abbreviations such as "mon"
        /// fail.
        /// </summary>
        private bool CheckIfCorrectWeekDay(string valueToSet)
        {
            if (valueToSet.ToLower() != "sunday" && valueToSet.ToLower() != "monday" &&
                valueToSet.ToLower() != "tuesday" && valueToSet.ToLower() != "wednesday" &&
                valueToSet.ToLower() != "thursday" && valueToSet.ToLower() != "friday" &&
                valueToSet.ToLower() != "saturday")
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// GetNameValues returns all days as a flat list, four entries per day: day, start, end and
        /// charge start. The day matching valueToSet is found, empty parameters take that day's
        /// stored times, and the result is valid only if start ≤ end ≤ charge start.
        /// </summary>
        private bool PeakShiftTimeCompare(string categoryname, string displayname, string valueToSet, string dynamicParamStartTime,
            string dynamicParamEndTime, string dynamicParamChargeStartTime)
        {
            /// <summary>
            ///Query existing day
            /// </summary>
            List<KeyValuePair<string, string>> setparams2 = new List<KeyValuePair<string, string>>();
            // The drive check runs before the wrapper is used, so a foreign drive throws here.
            TorritixSmbiosDriveInfo di = GetRequiredDriveInfo();
            di.ManagedWrapper.GetNameValues(categoryname, displayname, setparams2);
            int displayday = 0;
            // The scan steps by 4 over seven days, visiting indices 0, 4, …, 24. Stopping at 28
            // means no stored day matched.
            for (displayday = 0; displayday < (7 * 4); displayday += 4)
            {
                if (setparams2[displayday].Value.ToLower() == valueToSet.ToLower())
                {
                    break;
                }
            }

            // The day must already exist in the stored list; otherwise the times are reported
            // invalid.
            if (displayday >= 28)
            {
                return false;
            }
            bool validTime = false;
            try
            {
                // Convert.ToDateTime reads "HH:mm" text as that time on the current date, so only
                // the time part affects the comparison. For example, stored Monday
                // 08:00/12:00/13:00 with only EndTime 14:00 supplied gives end later than charge
                // start, so false.
                DateTime startTime = dynamicParamStartTime == string.Empty
                                        ? Convert.ToDateTime(setparams2[displayday + 1].Value.ToString())
                                        : Convert.ToDateTime(dynamicParamStartTime);

                DateTime endTime = dynamicParamEndTime == string.Empty
                                       ? Convert.ToDateTime(setparams2[displayday + 2].Value.ToString())
                                       : Convert.ToDateTime(dynamicParamEndTime);

                DateTime chargeStartTime = dynamicParamChargeStartTime == string.Empty
                                               ? Convert.ToDateTime(setparams2[displayday + 3].Value.ToString())
                                               : Convert.ToDateTime(dynamicParamChargeStartTime);

                // "Equal or less" is written as two Compare calls; together they express start ≤
                // end and end ≤ charge start.
                if (DateTime.Compare(startTime, endTime) == 0 || DateTime.Compare(startTime, endTime) < 0)
                {
                    if (DateTime.Compare(endTime, chargeStartTime) == 0 || DateTime.Compare(endTime, chargeStartTime) < 0)
                    {
                        validTime = true;
                    }
                }

            }
            catch (FormatException)
            {
                // Unparseable time text gives false; other exception types propagate to SetItem.
                return false;
            }
            return validTime;
        }
        /// <summary>
        /// Adds AdminPassword and ATAMaximumSecurityMode to the parameters sent to the wrapper,
        /// using an empty string for any switch that was not supplied.
        /// </summary>
        private void ProcessDynParamsforHDDPassword(List<KeyValuePair<string, string>> setparams)
        {
            // If the dynamic parameters are not HDDPasswordParameters, nothing is added, and a
            // later Find for "adminpassword" returns a pair whose Value is null.
            HDDPasswordParameters tmp = DynamicParameters as HDDPasswordParameters;

            string dynamicParamAdminpwd = string.Empty;
            string dynamicParamATAMaximumSecurityMode = string.Empty;  

            if (tmp != null)
            {
                /// <summary>
                ///Ok since null checks have been cleared -now extract values of dynamic parameters
                /// </summary>

                if (tmp.AdminPassword != null)
                {
                    dynamicParamAdminpwd = tmp.AdminPassword;
                }
                if (tmp.ATAMaximumSecurityMode != null)
                {
                    dynamicParamATAMaximumSecurityMode = tmp.ATAMaximumSecurityMode;
                }
                // Both pairs are always appended when the parameter object exists, so the wrapper
                // sees the keys even when their values are empty.
                KeyValuePair<string, string> AdminPassword = new KeyValuePair<string, string>("AdminPassword", dynamicParamAdminpwd);
                KeyValuePair<string, string> ATAMaximumSecurityMode = new KeyValuePair<string, string>("ATAMaximumSecurityMode", dynamicParamATAMaximumSecurityMode);
                setparams.Add(AdminPassword);
                setparams.Add(ATAMaximumSecurityMode);
            }
        }
        /// <summary>
        /// Adds StartTime, EndTime and ChargeStartTime pairs, with empty strings for missing
        /// switches. Empty means "keep the stored time" to PeakShiftTimeCompare and passes
        /// ValidateHour and ValidateMin.
        /// </summary>
        private void ProcessDynParamsforPeakShift(List<KeyValuePair<string, string>> setparams)
        {
            // Without PeakShiftParameters no pairs are added, and the Find calls in SetItem return
            // pairs with null values.
            PeakShiftParameters tmp = DynamicParameters as PeakShiftParameters;

            string dynamicParamStartTime = string.Empty;
            string dynamicParamEndTime = string.Empty;
            string dynamicParamChargeStartTime = string.Empty;

            if (tmp != null)
            {
                
                if (tmp.StartTime != null)
                {
                    dynamicParamStartTime = tmp.StartTime;
                }
                if (tmp.EndTime != null)
                {
                    dynamicParamEndTime = tmp.EndTime;
                }
                if (tmp.ChargeStartTime != null)
                {
                    dynamicParamChargeStartTime = tmp.ChargeStartTime;
                }
                // Key names here must match the lowercased keys SetItem searches for: starttime,
                // endtime, chargestarttime.
                KeyValuePair<string, string> starttimedyndata = new KeyValuePair<string, string>("StartTime",
                                                                 dynamicParamStartTime);
                KeyValuePair<string, string> endtimedyndata = new KeyValuePair<string, string>("EndTime",
                                                                 dynamicParamEndTime);
                KeyValuePair<string, string> chargestarttimedyndata = new KeyValuePair<string, string>("ChargeStartTime",
                                                                 dynamicParamChargeStartTime);

                setparams.Add(starttimedyndata);
                setparams.Add(endtimedyndata);
                setparams.Add(chargestarttimedyndata);

            }
        }
        /// <summary>
        /// Adds the advanced battery charge dynamic parameters to the list.
        /// </summary>
        /// <param name="setparams"></param>
        private void ProcessDynParamsforAdvBattery(List<KeyValuePair<string, string>> setparams)
        {
            // Adds BeginningOfDay and WorkPeriod pairs, with empty strings when a switch was not
            // given. SetItem looks them up as "beginningofday" and "workperiod".
            AdvancedBatteryChargeParameters tmp = DynamicParameters as AdvancedBatteryChargeParameters;

            string dynamicParamBeginningOfDay = string.Empty;
            string dynamicParamWorkPeriod = string.Empty;

            if (tmp != null)
            {
                
                if (tmp.BeginningOfDay != null)
                {
                    dynamicParamBeginningOfDay = tmp.BeginningOfDay;
                }
                if (tmp.WorkPeriod != null)
                {
                    dynamicParamWorkPeriod = tmp.WorkPeriod;
                }

                // Both pairs are always appended when the parameter object is present, so the
                // wrapper receives both keys.
                KeyValuePair<string, string> beginningofdaydyndata = new KeyValuePair<string, string>("BeginningOfDay",
                                                                 dynamicParamBeginningOfDay);
                KeyValuePair<string, string> workperioddyndata = new KeyValuePair<string, string>("WorkPeriod",
                                                                 dynamicParamWorkPeriod);
                setparams.Add(beginningofdaydyndata);
                setparams.Add(workperioddyndata);

            }

        }
        /// <summary>
        /// Reports laptop only when the wrapper's chassis type equals Laptop_Chassis_Type exactly;
        /// any other value, including the initial 0 if the call sets nothing, gives false.
        /// </summary>
        private bool IsMachineLaptop()
        {
            TorritixSmbiosDriveInfo di = GetRequiredDriveInfo();
            int ChassisType = 0;

            di.ManagedWrapper.GetChassisType(ref ChassisType);

            if (ChassisType == Laptop_Chassis_Type)
            {
                return true;
            }

            return false ;
        }

        /// <summary>        
        /// Set the item named by path to value.
        /// <param name="path"> value at the path to set.</param>
        /// <param name="value"> value to update.</param>  
        /// </summary> 
        protected override void SetItem(string path, object values)
        {
            // Cleared because the validators below leave their reason here for the error record.
            errorMessage = string.Empty;
            // These start values are what the final IsPreHapiError and HasBIOSIntfReturnedError
            // checks see if no write call updates them by reference.
            int cbRes1 = -1 ;
            int tgbRes = -3;

            // The drive check comes first, so a foreign drive throws before the value is examined.
            TorritixSmbiosDriveInfo di = GetRequiredDriveInfo();
            string category;
            string attributename;
            // A null value stops Set-Item at once; everything below works on values.ToString().
            if (values == null)
            {
                throw new ArgumentNullException("value");
            }

            WriteVerbose(string.Format("Performing the operation Set-Item on target \"Name: {0} Value: {1}\".",
                path, values.ToString()));
            // The drive root cannot be assigned, so a non-terminating error is written and nothing
            // changes.
            if (PathIsDrive(path))
            {
                WriteVerbose(string.Format("Correct the specified path ’{0}’.", path));

                string recommendedaction = "Specify the category and attribute name in the path.";
                WriteCustomError(new System.ArgumentException(), "InvalidPath",
                ErrorCategory.InvalidArgument, path, recommendedaction);
                return;
                
                
            }
            else if (PathIsCategory(path, out category))
            {

                bool iscategoryvalid;
                string categorydisplayname;

                // Whether the category exists only changes the wording of the error. A category
                // path is never settable.
                iscategoryvalid = IsCategoryValid(category, out categorydisplayname);

                WriteVerbose(string.Format("Correct the specified path ’{0}’.", path));


                if (iscategoryvalid)
                {
                    errorMessage = "Specify the attribute name in the path.";
                }
                else
                {
                    errorMessage = "Specify the attribute path in the format: 'TorritixSmbios:\\<Category>\\<Attribute>'.";
                }
                string recommendedaction = "Specify the path in the format: 'Dellsmbios:\\<Category>\\<Attribute>'.";
                WriteCustomError(new System.ArgumentException(), "InvalidPath",
                    ErrorCategory.InvalidArgument, path, errorMessage, recommendedaction);
                return;

            }

            else if (PathIsAttribute(path, out category, out attributename))
            {
                // For an attribute path, aliasNameFound tells whether the match came through
                // AliasName; the name is then swapped to the config Name further down.
                var aliasNameFound = false;
                ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem =
                    GetAttributeConfigItem(category, attributename, out aliasNameFound);


                /// <summary>
                ///PLDM intf: set values,raise warnings if any attribute may not take effect
                /// </summary>
                
                if (di.AttributeUsingPLDM != null)
                {
                    // If the attribute is registered for PLDM, attributename is replaced by the
                    // spelling stored in the list. That spelling is what SetCurrentValue receives
                    // for enumerations and integers.
                    if (di.AttributeUsingPLDM.FindIndex(x => x.Equals(attributename, System.StringComparison.OrdinalIgnoreCase)) != -1)
                    {

                        attributename = di.AttributeUsingPLDM[di.AttributeUsingPLDM.FindIndex(x => x.Equals(attributename, System.StringComparison.OrdinalIgnoreCase))];
                        WriteVerbose("Value being set using PLDM Interface");
                    }
                    else if (category.ToLower() == "uefivariables")
                    {
                        // The uefivariables category is handled entirely here, and only on drives
                        // with a PLDM list. The value must parse as an Int32; a return of 1 from
                        // setForcedNetworkFlag counts as success.
                        string val = values.ToString();
                        int valint;

                        if (!Int32.TryParse(val, out valint))
                        {
                            errorMessage = string.Format("Invalid possible value! Enter an integer for the UEFI forced network flag.");

                            WriteCustomError(new ArgumentException(), "NotValidNumber",
                                ErrorCategory.InvalidData, val, errorMessage);
                            return;
                        }

                        // Only a verbose line reports the outcome. The method returns without the
                        // read-only, password or BIOS error checks that apply further down.
                        int ret = di.ManagedWrapper.setForcedNetworkFlag(valint);

                        if(ret == 1)
                        {
                            WriteVerbose("value successfully set");
                        }
                        else
                        {
                            WriteVerbose("value set unsuccessfull");
                        }

                        return;
                    }
                    else
                    {
                        WriteVerbose("Value being set using Token Interface");

                    }
                }


                // An unknown attribute gets ObjectNotFound with the lookup's errorMessage; the
                // wrapper is never called.
                if (cfgitem == null)
                {
                    string recommendedaction = "Check the supported attributes using 'Dir Dellsmbios:\\<Category>'.";
                    WriteCustomError(new ItemNotFoundException(),
                        "TorritixSmbiosPathNotFound", ErrorCategory.ObjectNotFound, path, errorMessage, recommendedaction);
                    return;
                }
                else if (category.Equals("BootSequence", StringComparison.OrdinalIgnoreCase) )
                {
                    // The platform is treated as UEFI-capable unless the wrapper clears the flag.
                    // Any BootSequence write on a non-UEFI platform stops with a warning.
                    bool isUefiCapable = true;
                    di.ManagedWrapper.IsPlatformUefiCapable(ref isUefiCapable);
                    if (!isUefiCapable)
                    {
                        string warnmsg = "This platform is not UEFI capable, hence UEFI boot lists are not supported.";
                        WriteWarning(warnmsg);
                        return;
                    }                    
                }

                string attributeType = cfgitem.Type;
                string value = values.ToString();
                /// <summary>
                /// If attributes are required at different places
                /// </summary>
                bool foundInPossibleValues = false;
                // Attribute gives access to Name, DisplayName, possible values and BiosMapping.
                // DriveInfo is assigned before ExtractFields is called.
                Attribute attrcfgitem = new Attribute(cfgitem);

                attrcfgitem.DriveInfo = di;

                /// <summary>
                /// Extracts fields
                /// </summary>
                attrcfgitem.ExtractFields();
                // displayname is the human name the validations below compare against; tokenName
                // is the config Name used in messages and for string writes.
                var displayname = attrcfgitem.DisplayName;
                var tokenName = attrcfgitem.Name;
                // A path that matched through the alias is rewritten to the config Name, so later
                // writes use the primary name.
                if (aliasNameFound)
                {
                    attributename = attrcfgitem.Name;
                }
                

                /// <summary>
                /// Check for readonly
                /// </summary>
                if (cfgitem.ReadOnly)
                {
                                        
                        // ReadOnly items are refused before any value checks or password prompts.
                        errorMessage = "Modifying the read-only attribute: '"
                            + tokenName + "' is not allowed.";
                        WriteCustomError(new System.Management.Automation.ItemNotFoundException()
                            , "SetItemForReadOnlyError", ErrorCategory.InvalidOperation, path, errorMessage);
                    return;
                }

                /// <summary>
                /// If value to set is in possible values ,with "Possible Answer, where "Possible" = {Enumerated, Ordered list}.
                /// </summary>

                if (attributeType == "Enumeration" || (attributeType == "String" && attributename.ToLower() == BOOTLIST))
                {
                    // An enumeration, or the bootlist string, with no possible values cannot be
                    // validated, so a warning is written and nothing is set.
                    if (attrcfgitem.PossibleValuesInternal.Count == 0)
                    {
                        customMessage = "Attribute " + tokenName + " does not have any pre-defined possible values.";
                        WriteWarning(customMessage);
                        return;
                    }

                    // A value matches if it equals an internal or a display value, ignoring case,
                    // so either form can be typed.
                    if (attrcfgitem.PossibleValuesInternal.Contains(value, StringComparer.OrdinalIgnoreCase) ||
                        attrcfgitem.PossibleValuesDisplay.Contains(value, StringComparer.OrdinalIgnoreCase))
                    {
                        foundInPossibleValues = true;
                    }
                    // A "legacy" bootlist value needs more checks. Without the token it is marked
                    // not found and rejected below; with the token, the current SecureBoot and
                    // LegacyOrom values must allow it.
                    if (attributename.ToLower() == BOOTLIST && value.ToLower() == LEGACY_BOOTLIST_OPTION)
                    {
                        if (!di.ManagedWrapper.IsTokenSupported(LEGACY_BOOTLIST_TOKEN))
                        {
                            foundInPossibleValues = false;
                        }
                        else
                        {
                            string tmpVal = string.Empty;
                            // GetCurrentValue is called with the category name and the lowered
                            // name, and the result is compared with "enabled" ignoring case.
                            di.ManagedWrapper.GetCurrentValue(SECUREBOOT_STR, SECUREBOOT_STR.ToLower(), out tmpVal);
                            if (tmpVal.ToLower() == ENABLED.ToLower())
                            {
                                errorMessage = string.Format("To set this Option Legacy Option rom(LegacyOrom) should be enable and SecureBoot should be disable.");

                                WriteCustomError(new ArgumentException(), "SecureBootEnabledOrLegacyOromDisabled",
                                     ErrorCategory.SecurityError, value, errorMessage);
                                return;
                            }

                            tmpVal = string.Empty;
                            // LegacyOrom must read exactly "enabled" (ignoring case); any other
                            // value, including empty, blocks the legacy boot list.
                            di.ManagedWrapper.GetCurrentValue(ADVANCEDSECUREBOOTOPTIONS, LEGACYOROM.ToLower(), out tmpVal);
                            if (tmpVal.ToLower() != ENABLED.ToLower())
                            {
                                errorMessage = string.Format("To set this Option Legacy Option rom(LegacyOrom) should be enable and SecureBoot should be disable.");

                                WriteCustomError(new ArgumentException(), "SecureBootEnabledOrLegacyOromDisabled",
                                     ErrorCategory.SecurityError, value, errorMessage);
                                return;
                            }

                        }
                    }

                    #region  CHASSISINTRUSIONSTATUS

                    // The chassis intrusion states that the BIOS reports (door open, door closed,
                    // tripped, with or without the space) cannot be written back; other values
                    // pass on to the normal checks.
                    if (displayname.ToLower() == CHASSISINTRUSIONSTATUS)
                    {
                        // The comparison runs on the lowered value, so "Door Open" and "DOOROPEN"
                        // are both refused.
                        if (value.ToLower() == "door open" || value.ToLower() == "dooropen" || value.ToLower() == "door closed" || value.ToLower() == "doorclosed" || value.ToLower() == "tripped")
                        {
                            errorMessage = "Modifying the read-only value: '" + value + "' for attribute: '" + tokenName + "' is not allowed.";
                            WriteCustomError(new ArgumentException(), "ReadOnlyValue",
                                ErrorCategory.InvalidData, value, errorMessage);
                            return;
                        }
                    }

                    #endregion

                    #region SETTINGS RESTRICTED BY PROVIDER

                    // These three value-and-attribute pairs are refused by the provider whatever
                    // the BIOS would accept; the opposite values pass.
                    if ((displayname.ToLower() == SECUREBOOT && value.ToLower() == "disabled") ||
                         (displayname.ToLower() == BIOSDOWNGRADE && value.ToLower() == "enabled") ||
                         (displayname.ToLower() == MASTERPWDLOCKOUT && value.ToLower() == "disabled"))
                    {
                        errorMessage = "Possible value: '" + value + "'" + " for attribute: '" +
                            tokenName + "'" + " is not allowed to be configured using Torritix Command | PowerShell Provider.";

                        WriteCustomError(new ArgumentException(), "SetNotAllowed",
                                ErrorCategory.InvalidData, value, errorMessage);
                        return;
                    }
                    #endregion
                    #region SPECIAL CASE

                    // Once the "absolute" attribute reads PermanentlyDisabled, every new value is
                    // refused.
                    if (displayname.ToLower() == ABSOLUTE)
                    {
                        string PermanentlyDisabledchk = string.Empty;
                        // The current value is fetched by category and lowered display name, then
                        // compared with PERMANENTLYDISABLED ignoring case.
                        di.ManagedWrapper.GetCurrentValue(category, displayname.ToLower(), out PermanentlyDisabledchk);
                        if (PermanentlyDisabledchk.ToLower() == PERMANENTLYDISABLED.ToLower())
                        {
                            errorMessage = tokenName + "' cannot be modified when the current value is set to PermanentlyDisabled";
                            WriteCustomError(new ArgumentException(), "SetNotAllowed",
                                ErrorCategory.InvalidData, value, errorMessage);
                            return;
                        }
                    }
                    #endregion
                }

                // Integers other than the three keyboard color attributes must parse as uint and
                // lie within [Min, Max]. Text or negatives give NotValidNumber; out-of-range
                // numbers give NumberNotInRange. With Min 50 and Max 100, "40" gives
                // NumberNotInRange.
                if (attributeType == "Integer")
                {
                    // Keyboard color values are text, not plain integers, so they skip the range
                    // check and are validated later by ValidateKeyboardbacklightColorAttributes.
                    if (displayname.ToLower() != KEYBOARDBACKLIGHTENABLEDCOLORS && displayname.ToLower() != KEYBOARDBACKLIGHTCUSTOM1COLOR && displayname.ToLower() != KEYBOARDBACKLIGHTCUSTOM2COLOR)
                    {
                        uint valuetoset = 0;
                        // isUintVal is reused below for the partner charge value, so its first
                        // meaning is only valid up to the range check.
                        var isUintVal = uint.TryParse(value, out valuetoset);
                        /// <summary>
                        /// Range check against Min and Max
                        /// </summary>
                        if (!isUintVal || valuetoset < cfgitem.Min || valuetoset > cfgitem.Max)
                        {
                            // The message shows the config item's own limits.
                            errorMessage = string.Format("Invalid possible value! Enter the integer ranging from ({0} to {1}).", cfgitem.Min, cfgitem.Max);

                            // The error id depends on whether parsing failed or only the range
                            // check did.
                            WriteCustomError(new ArgumentException(), !isUintVal
                                ? "NotValidNumber"
                                : "NumberNotInRange",
                                ErrorCategory.InvalidData, value, errorMessage);
                            return;
                        }

                        /// <summary>
                        /// Validate custom charge start percentage and custom charge stop percentage for minimum percentage 5
                        /// </summary>
                        if (displayname.ToLower() == CUSTOMCHARGESTART || displayname.ToLower() == CUSTOMCHARGESTOP)
                        {
                            string tmpVal = string.Empty;
                            // Setting the start value reads the current stop value, and setting
                            // stop reads start. If the partner value does not parse, it is taken
                            // as 0.
                            di.ManagedWrapper.GetCurrentValue(category, displayname.ToLower() == CUSTOMCHARGESTART ? "customchargestop" : "customchargestart", out tmpVal);

                            uint tmpChargeStopStartVal = 0;
                            isUintVal = uint.TryParse(tmpVal, out tmpChargeStopStartVal);
                            /// <summary>
                            /// Validate custom charge start should be less than custom charge stop
                            /// </summary>
                            int remainingChargeValue = displayname.ToLower() == CUSTOMCHARGESTART ? (int)(tmpChargeStopStartVal - valuetoset) : (int)(valuetoset - tmpChargeStopStartVal);

                            // The pair needs a gap of at least 5 and start below stop. Start 80
                            // with stop 83 fails (gap 3); start 60 with stop 90 passes. The uint
                            // subtraction wraps and the int cast restores the sign: stop 55
                            // against start 60 gives -5 and is refused.
                            if ((Math.Abs((long)tmpChargeStopStartVal - valuetoset) < 5) || (Math.Sign(remainingChargeValue) == -1))
                            {
                                errorMessage = string.Format("Primary Battery Custom Charge Start percentage must be less than Primary Battery Custom Charge End percentage and the minimum difference between the two must be 5 percentage.");

                                WriteCustomError(new ArgumentException(), "InvalidPrimaryBatteryCustomChargeDifference",
                                ErrorCategory.InvalidData, value, errorMessage);
                                return;
                            }
                        }

                        /// <summary>
                        /// Validate slice custom charge start percentage and slice custom charge stop percentage for minimum percentage 5
                        /// </summary>
                        if (displayname.ToLower() == SLICEBATTCUSTOMCHARGESTART || displayname.ToLower() == SLICEBATTCUSTOMCHARGESTOP)
                        {
                            string tmpVal = string.Empty;
                            // The slice battery start/stop pair follows the same rule, with the
                            // partner read through the "slicebattcustomchargestart" or
                            // "slicebattcustomchargestop" name.
                            di.ManagedWrapper.GetCurrentValue(category, displayname.ToLower() == SLICEBATTCUSTOMCHARGESTART ? "slicebattcustomchargestop" : "slicebattcustomchargestart", out tmpVal);
                            ushort tmpChargeStopStartVal = 0;

                            // The partner is parsed as ushort here; unparseable text leaves 0.
                            isUintVal = ushort.TryParse(tmpVal, out tmpChargeStopStartVal);
                            /// <summary>
                            /// Validate slice custom charge start should be less than slice custom charge stop
                            /// </summary>
                            int remainingChargeValue = displayname.ToLower() == SLICEBATTCUSTOMCHARGESTART ? (int)(tmpChargeStopStartVal - valuetoset) : (int)(valuetoset - tmpChargeStopStartVal);

                            // The long cast makes the absolute gap correct for any order. A
                            // negative signed difference means start would not be below stop.
                            if ((Math.Abs((long)tmpChargeStopStartVal - valuetoset) < 5) || (Math.Sign(remainingChargeValue) == -1))
                            {
                                errorMessage = string.Format("Slice Battery Custom Charge Start percentage must be less than Slice Battery Custom Charge End percentage and the minimum difference between the two must be 5 percentage.");

                                WriteCustomError(new ArgumentException(), "InvalidSliceBatteryCustomChargeDifference",
                                ErrorCategory.InvalidData, value, errorMessage);
                                return;
                            }
                        }

                    }
                }

                // A value not found among the possible values is rejected for any enumeration, and
                // for the string whose display name is "boot list option". This includes "legacy"
                // after the token check above.
                if ((!foundInPossibleValues && attributeType == "Enumeration") || (!foundInPossibleValues && attributeType == "String" && displayname.Equals(BOOTLISTOPTION, StringComparison.OrdinalIgnoreCase)))
                {
                    string recommendedaction =
                            "Check the valid possible values using Dir command on this path.";
                    string message = string.Format("Invalid possible value '{0}' for the attribute '{1}'.",
                        value, tokenName);

                    WriteCustomError(new ArgumentException(), "InvalidPossibleValue",
        ErrorCategory.InvalidData, value, message, recommendedaction);
                     return;
                }
                // The password comes from the dynamic parameters chosen by
                // SetItemDynamicParameters, read through PasswordParameter.
                var d = DynamicParameters as PasswordParameter;
                // PasswordSecure and Password are alternatives; both may be null, meaning no
                // password was supplied.
                SecureString password = d.PasswordSecure;
                string passwordPlain = d.Password;

                /// <summary>
                /// Check if both are supplied.If true ,throw error.
                /// </summary>
                if (password != null && passwordPlain != null)
                {
                    // Supplying both forms is refused rather than picking one.
                    string recommendedaction2 = "Check -Password and -PasswordSecure parameters. Both should not be provided together.";
                    errorMessage = "Only provide either plain-text or secure-text string, not both.";
                    WriteVerbose(recommendedaction2);
                    WriteCustomError(new ArgumentException(), "PasswordProvidedIncorrectly",
ErrorCategory.InvalidArgument, path, errorMessage, null);
                    return;
                }
                #region DebugInfo
                /// <summary>
                /// If password is not set, set-item with non-empty password parameter should be denied. 
                /// </summary>
                #endregion
                string pwd = null;
                // A SecureString is converted to plain text for the wrapper; BIOSPwd.ClearString
                // is called on it after the write attempt.
                if (password != null)
                {
                    pwd = BIOSPwd.ToUnsecureString(password);
                }
                else if (passwordPlain != null)
                {
                    pwd = passwordPlain;
                }
                // A missing password becomes an empty string, which the checks below read as "not
                // provided".
                pwd = (pwd == null) ? string.Empty : pwd;

                // The list always begins with the "Password" pair. The HDD, peak shift and battery
                // helpers append to it, and the whole list goes to the wrapper with the write.
                List<KeyValuePair<string, string>> passparams = new List<KeyValuePair<string, string>>();
                KeyValuePair<string, string> secData = new KeyValuePair<string, string>("Password", pwd);

                passparams.Add(secData);

                // IsBIOSPasswordSet fills this with the raw password-state code, which is cast to
                // PWDTYPE.
                uint existingPwd = 0;
                #region DebugInfo
                /// <summary>
                /// Check the existing Password type
                /// </summary>
                #endregion

                di.ManagedWrapper.IsBIOSPasswordSet(ref existingPwd);
                // The switch only writes verbose notes and picks the name used in messages; a
                // value outside the listed cases leaves the name empty.
                PWDTYPE existingpwdtype = (PWDTYPE)existingPwd;
                string existingpwdtypeName = string.Empty;
                switch (existingpwdtype)
                {
                    case PWDTYPE.ADMIN:
                        WriteVerbose("Password type 'Admin' (Setup) is set.");
                        existingpwdtypeName = "Admin";

                        break;
                    case PWDTYPE.USER:
                        WriteVerbose("Password type 'System' (User) is set.");
                        existingpwdtypeName = "System";

                        break;
                    case PWDTYPE.BOTH:
                        WriteVerbose("Password type 'Admin' and 'User' are set.");
                        existingpwdtypeName = "'Admin' and 'System'";

                        break;
                    // With no password set, a supplied password is ignored, with only a verbose
                    // note.
                    case PWDTYPE.NONE:
                        if (!string.IsNullOrEmpty(pwd))
                        {
                            string message = "No Password is set. Password Parameter will be ignored.";
                            WriteVerbose(message);
                        }
                        break;
                    case PWDTYPE.HDD:
                        WriteVerbose("Password type 'HDD' (Hard disk drive) is set.");
                        existingpwdtypeName = "HDD";
                        break;
                    case PWDTYPE.HDDandADMIN:
                        WriteVerbose("Password type 'Admin' and 'HDD' are set.");
                        existingpwdtypeName = "'Admin' and 'HDD'";
                        break;
                    case PWDTYPE.HDDandUSER:
                        WriteVerbose("Password type 'User' and 'HDD' are set.");

                        existingpwdtypeName = "'System' and 'HDD'";
                        break;
                    case PWDTYPE.TRIPLE:
                        WriteVerbose("Password type 'Admin', 'User' and 'HDD' is set.");
                        existingpwdtypeName = "'Admin', 'System' and 'HDD'";
                        break;
                }

                // The Admin Password cannot be set while a System or HDD password exists without
                // an admin one; Admin Password is compared exactly as "Admin Password".
                if ((existingpwdtype == PWDTYPE.USER || existingpwdtype == PWDTYPE.HDD || 
                    existingpwdtype == PWDTYPE.HDDandUSER) && displayname.Equals(ADMINPASSWORD))
                {
                    errorMessage = "Admin password cannot be set because System password and/or HDD password is set.";
                    WriteCustomError(new System.Management.Automation.PSSecurityException(),
                       "FailedToSetAdminPassword", ErrorCategory.SecurityError, path, errorMessage);
                    return;
                }
                // Changing the HDD password while any HDD password exists needs the current one
                // through -Password or -PasswordSecure.
                if (string.IsNullOrEmpty(pwd) &&
                    (existingpwdtype == PWDTYPE.HDD ||
                    existingpwdtype == PWDTYPE.HDDandUSER ||
                    existingpwdtype == PWDTYPE.HDDandADMIN ||
                    existingpwdtype == PWDTYPE.TRIPLE) &&
                    displayname.ToLower().Equals(HDDPASSWORD))
                {
                    errorMessage = string.Format("Password type HDD set presently. Provide password using –Password or –PasswordSecure parameter to validate.");
                    WriteCustomError(new System.Management.Automation.PSSecurityException(),
                       "PasswordSetButNotProvided", ErrorCategory.SecurityError, path, errorMessage);
                    return;
                }
                // Any other write while an Admin or System password is set needs that password. A
                // machine with only an HDD password can change ordinary settings without one. With
                // an admin password set, an enumeration write without -Password gives
                // PasswordSetButNotProvided.
                if (string.IsNullOrEmpty(pwd) &&
                    (existingpwdtype != PWDTYPE.NONE) && (existingpwdtype != PWDTYPE.HDD) && ! displayname.ToLower().Equals(HDDPASSWORD))
                {
                    errorMessage = string.Format("Password type {0} set presently. Provide password using –Password or –PasswordSecure parameter to validate.", existingpwdtypeName);
                    WriteCustomError(new System.Management.Automation.PSSecurityException(),
                       "PasswordSetButNotProvided", ErrorCategory.SecurityError, path, errorMessage);
                    return;
                }



                // Password attributes go through length and character checks, then the HDD rules
                // or a plain write.
                if (attributeType.Equals("Password", StringComparison.OrdinalIgnoreCase))
                {
                    #region DebugInfo
                    /// <summary>
                    /// password can be cleared-system or admin only; not hdd
                    /// </summary>               
                    #endregion
                    bool isClearingPassword = false;
                    // When a password exists, an empty value means clear it, and the length and
                    // character checks are skipped. With no password set, an empty value is still
                    // length-checked.
                    if (existingpwdtype != PWDTYPE.NONE)
                    {
                        // customMessage only records whether this is a clear or a change; only the
                        // clear case is logged.
                        if (value.Length == 0)
                        {
                            isClearingPassword = true;
                            customMessage = "Password type'" + displayname + "' is being attempted to be cleared.";
                            WriteVerbose(customMessage);
                        }
                        else
                        {
                            customMessage = "Password type'" + displayname + "' is being attempted to be changed.";
                        }
                    }

                    /// <summary>
                    /// Check if password length is in min. and max range
                    /// </summary>
                    /// 
                    if (!isClearingPassword)
                    {
                        /// <summary>
                        /// Check if new password is in the minLength,MaxLength
                        /// </summary>
                        if (!IsNewPasswordinRange(displayname, value))
                        {
                            // IsNewPasswordinRange has already put the range or "not supported"
                            // text in errorMessage.
                            WriteCustomError(new ArgumentOutOfRangeException(),
                            "NewPasswordNotInRange", ErrorCategory.InvalidData, value, errorMessage);
                            return;
                        }

                        /// <summary>
                        /// Check for non-print chars 
                        /// </summary>
                        if (IsUnprintableChar(displayname, value))
                        {
                            // IsUnprintableChar has already put the reason in errorMessage.
                            WriteCustomError(new ArgumentException(),
                            "NonPrintableCharacter", ErrorCategory.InvalidData, value, errorMessage);
                            return;
                        }
                    }
                    
                    // HDD password changes need at least one drive, an admin password when one is
                    // set, and no pending restart from an earlier change.
                    if (displayname.ToLower() == HDDPASSWORD)
                    {
                        // GetHDDHandles fills both lists; both empty means the BIOS reported no
                        // drives.
                        List<KeyValuePair<uint, string>> Handledata = new List<KeyValuePair<uint, string>>();
                        List<KeyValuePair<uint, string>> HDDLockStates = new List<KeyValuePair<uint, string>>();
                        di.ManagedWrapper.GetHDDHandles(Handledata, HDDLockStates);

                        if (Handledata.Count == 0 && HDDLockStates.Count == 0)
                        {
                            WriteWarning("No HDD found. Exiting.");
                            return;
                        }

                        // The HDD-specific switches are appended to passparams before the admin
                        // check reads them.
                        ProcessDynParamsforHDDPassword(passparams);

                        if (existingpwdtype == PWDTYPE.ADMIN || existingpwdtype == PWDTYPE.BOTH 
                            || existingpwdtype == PWDTYPE.HDDandADMIN ||existingpwdtype == PWDTYPE.TRIPLE)
                        {
                            // With an admin password set, -AdminPassword must be given; an empty
                            // value stops the change.
                            if (passparams.Find(x => x.Key.ToLower() == "adminpassword").Value == "")
                            {
                                errorMessage = string.Format("Changes to the password can be made only by an administrator.Please provide admin password with -AdminPassword switch");
                                WriteCustomError(new ArgumentException(), "AdminOnlyChangeHDD",
                                ErrorCategory.InvalidData, value, errorMessage);
                                return;
                            }
                        }
                        // Only the first drive's PendingRestart is checked, and only when at least
                        // one drive is listed.
                        var hdds = GetHDDs("Security", "HDDInfo");

                        if (hdds.Length != 0 && hdds[0].PendingRestart == "Yes")
                        {
                            errorMessage = string.Format("The HDD password cannot be set as system reboot is pending for the previous password change.");
                            WriteCustomError(new ArgumentException(), "RebootPendingForHDD",
                                ErrorCategory.InvalidData, value, errorMessage);
                            return;

                        }
                        // The HDD write uses the display name and sends the full parameter list,
                        // including AdminPassword and ATAMaximumSecurityMode.
                        di.ManagedWrapper.SetCurrentValue(category, displayname, value, passparams, ref cbRes1, ref tgbRes);

                    }
                    else
                    {
                        // Admin and System password writes go to the wrapper under their display
                        // name along with the current password.
                        di.ManagedWrapper.SetCurrentValue(category, displayname, value, passparams, ref cbRes1, ref tgbRes);

                    }
                }

                else if (attributeType.Equals("OrderedList", StringComparison.OrdinalIgnoreCase))
                {

                    // Peak shift runs in order: gather switches, check the weekday, check time
                    // formats, check time ordering, and only then write.
                    if (displayname.ToLower() == PEAKSHIFTDAYCONFIGURATION)
                    {
                        ProcessDynParamsforPeakShift(passparams);

                        // The value itself must be the weekday being configured; the times come
                        // from the switches.
                        if (!CheckIfCorrectWeekDay(value))
                        {
                            errorMessage = string.Format("Invalid possible value: '{0}'. Enter valid day of the week. ", value);

                            WriteCustomError(new ArgumentException(), "InvalidDayOfWeek",
                                ErrorCategory.InvalidData, value, errorMessage);
                            return;
                        }

                        // Every supplied time must be H:MM with minutes 0, 15, 30 or 45; empty
                        // times pass.
                        if (!IsTimeFormatCorrectPeakShift(passparams.Find(x => x.Key.ToLower() == "starttime").Value,
                            passparams.Find(x => x.Key.ToLower() == "endtime").Value,
                            passparams.Find(x => x.Key.ToLower() == "chargestarttime").Value))
                        {
                            errorMessage = string.Format("Invalid time format! The value of hour must be in the range 0–23 and minute must be 0,15, 30, or 45. To set 12 a.m., provide the hour value as 00.");

                            WriteCustomError(new ArgumentException(), "InvalidTimeFormat",
                                     ErrorCategory.InvalidData, value, errorMessage);
                            return;
                        }

                        // Missing times take the stored values for that day, so one changed time
                        // is still checked against the others.
                        if (!PeakShiftTimeCompare(category, displayname, value,
                            passparams.Find(x => x.Key.ToLower() == "starttime").Value,
                            passparams.Find(x => x.Key.ToLower() == "endtime").Value,
                            passparams.Find(x => x.Key.ToLower() == "chargestarttime").Value))
                        {

                            errorMessage = string.Format("Peak Shift Start time <= Peak Shift End time <= Peak Shift Charge start time.");

                            WriteCustomError(new ArgumentException(), "InvalidPeakShiftTimes",
                                     ErrorCategory.InvalidData, value, errorMessage);

                            return;
                        }
                        // The weekday and the times travel to the wrapper together in passparams.
                        di.ManagedWrapper.SetCurrentValue(category, displayname, value, passparams, ref cbRes1, ref tgbRes);

                    }
                    else if (displayname.ToLower() == ADVANCEDBATTERYCHARGECONFIGURATION)
                    {
                        // Advanced battery charge follows the same pattern with BeginningOfDay and
                        // WorkPeriod, but has no ordering check.
                        ProcessDynParamsforAdvBattery(passparams);

                        if (!CheckIfCorrectWeekDay(value))
                        {
                            errorMessage = string.Format("Invalid possible value: '{0}'. Enter valid day of the week. ", value);

                            WriteCustomError(new ArgumentException(), "InvalidDayOfWeek",
                                ErrorCategory.InvalidData, value, errorMessage);
                            return;
                        }


                        // Both times must pass ValidateHour and ValidateMin; empty values pass.
                        if (!IsTimeFormatCorrectAdvBat(passparams.Find(x => x.Key.ToLower() == "beginningofday").Value,
                            passparams.Find(x => x.Key.ToLower() == "workperiod").Value))
                        {
                            errorMessage = string.Format("Invalid time format! The value of hour must be in the range 0–23 and minute must be 0,15, 30, or 45. To set 12 a.m., provide the hour value as 00.");

                            WriteCustomError(new ArgumentException(), "InvalidTimeFormat",
                                     ErrorCategory.InvalidData, value, errorMessage);
                            return;
                        }
                        di.ManagedWrapper.SetCurrentValue(category, displayname, value, passparams, ref cbRes1, ref tgbRes);

                    }
                    else
                    {
                        #region DebugInfo
                        /// <summary>
                        /// Smbios take the input list as comma separated
                        /// </summary>               
                        #endregion
                        string[] split = value.Split(',');
                        // Any other ordered list is a boot order. Each comma-separated entry is
                        // either a device number or a short form mapped to one by
                        // MapBootItemToIndex.
                        WriteVerbose(string.Format("Value to set: {0}", value));

                        // iValueToSend is not reset between entries. A parsed number or mapped
                        // short form always replaces it before it is used.
                        ushort iValueToSend = 0;
                        // 65535 is what MapBootItemToIndex returns for a device that is not
                        // present. Such entries get a warning and are left out rather than failing
                        // the command.
                        ushort noDeviceValue = 65535;
                        List<ushort> listToSend = new List<ushort>();
                        // Entries are checked in input order, and the first error stops the whole
                        // write.
                        for (int i = 0; i < split.Length; i++)
                        {
                            errorMessage = string.Empty;

                            // Numeric entries are used as device numbers without a presence check;
                            // only text entries go through short-form validation.
                            if (!ushort.TryParse(split[i], out iValueToSend))
                            {
                                // Text that is not a known short form fails the whole command as a
                                // typo.
                                if (!di.ManagedWrapper.IsValidShortForm(split[i].ToLower()))
                                {

                                    errorMessage = "Typo found in the input list.";

                                    WriteCustomError(new ArgumentException(), "InCorrectBootOrder",
                                    ErrorCategory.InvalidData, value, errorMessage);
                                    return;
                                }

                                iValueToSend = di.ManagedWrapper.MapBootItemToIndex(split[i].ToLower());
                                // A mapped short form for an absent device gets a warning only.
                                if (iValueToSend == noDeviceValue)
                                {
                                    customMessage = split[i] + " boot device is not present in this system.";
                                    WriteWarning(customMessage);
                                }
                            }

                            // Entries equal to 65535 are skipped here, including a typed "65535".
                            // Each kept number must be unique: "3,5,3" fails on the second 3.
                            if (iValueToSend != noDeviceValue)
                            {
                                if (listToSend.Contains(iValueToSend))
                                {
                                    errorMessage = "Duplicate entry found in the boot order input.";

                                    WriteCustomError(new ArgumentException(), "InCorrectBootOrder",
                                    ErrorCategory.InvalidData, value, errorMessage);
                                    return;
                                }

                                listToSend.Add(iValueToSend);
                            }
                        }



                        // The cleaned list is sent in the user's order, with absent devices left
                        // out.
                        di.ManagedWrapper.SetBootOrder(category, displayname, listToSend, passparams, ref cbRes1, ref tgbRes);
                        
                    }
                }
                else if (attributeType.Equals("String", StringComparison.OrdinalIgnoreCase))
                {
                    // Strings are checked for length (asset, ownership, then Min/Max), then for
                    // printable ASCII, and written under the config Name.
                    if (!DoLengthValidation(displayname, value, cfgitem.Min, cfgitem.Max, di))
                    {
                        WriteCustomError(new System.ArgumentException(), "StringLengthNotInRange",
                                       ErrorCategory.InvalidData, value, errorMessage);
                        return;
                    }
                    /// <summary>
                    /// Check for printable ASCII chars
                    /// </summary>
                    if (IsUnprintableChar(displayname, value))
                    {
                        // IsUnprintableChar has already filled errorMessage for this record.
                        WriteCustomError(new ArgumentException(),
                        "NonPrintableCharacter", ErrorCategory.InvalidData, value, errorMessage);
                        return;
                    }
                    // tokenName is the config Name, so a string set through an alias or display
                    // name still writes under the primary name.
                    di.ManagedWrapper.SetCurrentValue(category, tokenName, value, passparams, ref cbRes1, ref tgbRes);

                }
                else if (attributeType.Equals("Enumeration", StringComparison.OrdinalIgnoreCase))
                {
                    // Enumerations are written under attributename, which is the PLDM-stored
                    // spelling or the config Name. The value is passed as typed, either display or
                    // internal form.
                    di.ManagedWrapper.SetCurrentValue(category, attributename, value, passparams, ref cbRes1, ref tgbRes);

                }
                else if (attributeType.Equals("Integer", StringComparison.OrdinalIgnoreCase))
                {
                    // The three keyboard color integers are validated as text by
                    // ValidateKeyboardbacklightColorAttributes before being written under the
                    // display name.
                    if (displayname.ToLower() == KEYBOARDBACKLIGHTENABLEDCOLORS || displayname.ToLower() == KEYBOARDBACKLIGHTCUSTOM1COLOR || displayname.ToLower() == KEYBOARDBACKLIGHTCUSTOM2COLOR)
                    {
                        // The validator writes its own error record, so returning is enough here.
                        if (!ValidateKeyboardbacklightColorAttributes(displayname, value))
                        {
                            return;
                        }

                        di.ManagedWrapper.SetCurrentValue(category, displayname, value, passparams, ref cbRes1, ref tgbRes);

                    }
                    else
                    {
                        // Other integers, already range-checked, are written under attributename.
                        di.ManagedWrapper.SetCurrentValue(category, attributename, value, passparams, ref cbRes1, ref tgbRes);

                    }
                }

                // The plain-text password is cleared after the write attempt.
                BIOSPwd.ClearString(pwd);

                // Handle HAPI errors first
                if (IsPreHapiError(tgbRes))
                {
                    // tgbRes at or above the DSMB error base means the call failed before reaching
                    // the BIOS; IsPreHapiError has set errorMessage from DSMBErrorCodes.
                    WriteCustomError(new System.InvalidOperationException(), "MetaDataError",
                    ErrorCategory.InvalidData, path, errorMessage);
                    return;
                }

                // Any cbRes1 other than SUCCESS or XML_SUCCESS is a failed write, and errorMessage
                // already holds the status text.
                if (HasBIOSIntfReturnedError(cbRes1))
                {
                    // The write call's class and select from BiosMapping decide which detailed
                    // message ProcessResponseNumbers gives for tgbRes.
                    CallingInterfaceFunction ci = attrcfgitem.BiosMappingCI.ciWrite;

                    // Most handlers only add warnings. The HDD password handler replaces
                    // errorMessage, so its text becomes the WriteError message below.
                    ProcessResponseNumbers(ci.cbClass, ci.cbSelect, tgbRes);
                    WriteCustomError(new System.InvalidOperationException(), "SMBIOSWriteFailed",
                        ErrorCategory.WriteError, path, errorMessage);
                    return;
                }

                // A write counts as successful only if neither check fired.
                WriteVerbose("SUCCESS.");
            }
            else
            {
                // Paths with more than two segments end the command with a terminating
                // ArgumentException.
                WriteVerbose(string.Format("Invalid path '’{0}’.", path));
                ThrowTerminatingInvalidPathException(path); 
            }

        }
        /// <summary>
        /// Any character outside 32–126 counts as unprintable: tab (9), newline and all non-ASCII
        /// letters fail. The first such character sets errorMessage and returns true; an empty
        /// string returns false.
        /// </summary>
        private bool IsUnprintableChar(string attrrName,string strValue)
        {
            for (int i = 0; i < strValue.Length; i++)
            {

                char charValue = strValue[i];
                // The check is by UTF-16 code unit, so one character outside the Basic
                // Multilingual Plane is tested as two units.
                if (!(charValue >= 32 && charValue <= 126))
                {

                    errorMessage = string.Format("{0} can have only printable ASCII characters", attrrName);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Checks run in a fixed order: a "boot list option" name always passes, then the asset tag
        /// cap, the laptop ownership tag cap, and finally Min/Max. The first failure sets
        /// errorMessage and returns false.
        /// </summary>
        private bool DoLengthValidation(string att_name, string valueToSet, int min, int max, TorritixSmbiosDriveInfo di)
        {
            bool validLength = false;

            // Contains matches any display name that includes "boot list option", which skips
            // every length check.
            if (att_name.ToLower().Contains(BOOTLISTOPTION))
            {
                return true;
            }

            // The asset tag cap comes from the wrapper at drive creation. Both "asset" and "asset
            // tag" are recognised, and the generic Min/Max check still runs after it.
            if ((att_name.ToLower() == "asset") || (att_name.ToLower() == "asset tag"))
            {
                if (valueToSet.Length > di.AssetTag_MaxLength)
                {
                    errorMessage = string.Format("Asset tag for system must contain maximum " + di.AssetTag_MaxLength + " characters.");
                    return validLength;
                }
            }

            if ((att_name.ToLower() == "ownershiptag") || (att_name.ToLower() == "ownership tag"))
            {
                // The 48-character ownership limit applies only when IsMachineLaptop is true. A
                // 50-character tag on a laptop with Max 64 fails here, before the generic check.
                if ((IsMachineLaptop() && valueToSet.Length > OwnershipTag_Portable_Limit))
                {
                    errorMessage = string.Format("Ownership tag for laptop must contain maximum 48 characters.");
                    return validLength;
                }
            }

            // Min and Max come from the config item and bound the character count inclusively.
            if (valueToSet.Length < min || valueToSet.Length > max)
            {
                errorMessage = string.Format("Invalid possible value! Provide minimum " + min + ", and maximum " + max + " characters.");
                return validLength;
            }

            return true;
        }

        /// <summary>
        /// Returns false after writing its own error record. Callers must not write another.
        /// </summary>
        private bool ValidateKeyboardbacklightColorAttributes(string displayname, string valueToSet)
        {

            // Enabled colors are a comma list checked three ways: every name known, NoColor not
            // mixed with colors, and no repeats.
            if (displayname.ToLower() == KEYBOARDBACKLIGHTENABLEDCOLORS)
            {
                string invalidcolor = string.Empty;

                // An unknown name fails first, and the message lists every supported color.
                if (!IsKeyboardColorsNameValid(valueToSet, out invalidcolor))
                {
                    errorMessage = string.Format("The color '{0}' is not supported. Supported Colors are \"{1}\", \"{2}\", \"{3}\", \"{4}\", \"{5}\", \"{6}\" and \"{7}\".",
                            invalidcolor, keyboardcolors.White, keyboardcolors.Red, keyboardcolors.Green,
                            keyboardcolors.Blue, keyboardcolors.Custom1, keyboardcolors.Custom2,
                            keyboardcolors.NoColor);

                    WriteCustomError(new ArgumentException(), "UnsupportedColorName",
                                         ErrorCategory.InvalidData, valueToSet, errorMessage);
                    return false;

                }

                // The helper returns true for the forbidden mix, so true means error here.
                if (IsKeyboardColorsCombinationValid(valueToSet))
                {
                    errorMessage = string.Format("The value \"" + keyboardcolors.NoColor + "\" cannot be combined with any other color.");

                    WriteCustomError(new ArgumentException(), "InvalidCombinationOfNoColorAndSupportedColors",
                                         ErrorCategory.InvalidData, valueToSet, errorMessage);
                    return false;

                }

                string duplicateColorName = string.Empty;

                // Repeats are detected ignoring case; the message shows the repeated entry as
                // typed.
                if (AreColorsDuplicateInKeyboardEnableColors(valueToSet, out duplicateColorName))
                {
                    errorMessage = string.Format("Duplicate color '{0}' entry found!", duplicateColorName);

                    WriteCustomError(new ArgumentException(), "DuplicateColorName",
                                         ErrorCategory.InvalidData, valueToSet, errorMessage);
                    return false;
                }

            }
            else if (displayname.ToLower() == KEYBOARDBACKLIGHTCUSTOM1COLOR || displayname.ToLower() == KEYBOARDBACKLIGHTCUSTOM2COLOR)
            {
                // Custom colors must be "R:G:B" with three integers from 0 to 255.
                int valuetoset;
                string[] split = valueToSet.Split(':');
                // Exactly three parts are required: "255:128" fails here and "255:128:0" passes.
                if (split.Length != 3)
                {
                    errorMessage = string.Format("Invalid Possible Value! Provide the value in R:G:B format.");

                    WriteCustomError(new ArgumentException(), "InvalidRGBFormat",
                                         ErrorCategory.InvalidData, valueToSet, errorMessage);
                    return false;
                }
                foreach (string split1 in split)
                {
                    var isIntVal = false;
                    isIntVal = int.TryParse(split1, out valuetoset);

                    // Each part must parse and be between 0 and 255: "256:0:0" gives
                    // NumberNotInRangeOfRGB and "a:0:0" gives NotValidNumberForRGB.
                    if (!isIntVal || valuetoset < 0 || valuetoset > 255)
                    {
                        errorMessage = string.Format("Invalid possible value! Provide the integers ranging from 0 to 255 for each of R, G and B components.");

                        WriteCustomError(new ArgumentException(), !isIntVal
                            ? "NotValidNumberForRGB"
                            : "NumberNotInRangeOfRGB",
                            ErrorCategory.InvalidData, valueToSet, errorMessage);
                        return false;
                    }
                }

            }

            return true;
        }

        /// <summary>
        /// Accepts text whose part before the first ':' is digits from 0 to 23: "07:30" passes and
        /// "24:00" fails. With no colon, Substring(0, -1) throws and the result is false; the empty
        /// string is accepted afterwards.
        /// </summary>
        private bool ValidateHour(string hr)
        {
            bool flag = true;
            try
            {
                // The regex allows digits only, so "+7:00" or " 7:00" fail before any parsing.
                if (System.Text.RegularExpressions.Regex.IsMatch(hr.Substring(0, hr.IndexOf(":")), "^[0-9]+$"))
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                }

                if (flag)
                {
                    int hour = 0;
                    // The TryParse result is ignored because the regex has already guaranteed
                    // digits. Very long digit strings fail to parse, leave 0, and are accepted as
                    // hour 0.
                    Int32.TryParse(hr.Substring(0, hr.IndexOf(":")), out hour);

                    // The range check accepts hours 0 through 23.
                    if (hour >= 0 && hour <= 23)
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                }
            }
            catch
            {
                flag = false;
            }
            /// <summary>
            /// To ignore empty time value
            /// </summary>
            if (hr == string.Empty)
            {
                // Empty means the switch was not supplied, which callers treat as valid.
                flag = true;
            }
            return flag;

        }

        /// <summary>
        /// Reads the part after the first ':' and accepts only 0, 15, 30 or 45: "08:45" passes,
        /// "08:20" fails. Without a colon the whole string is read as minutes, but ValidateHour
        /// rejects such input, and callers require both checks.
        /// </summary>
        private bool ValidateMin(string min)
        {
            bool flag = true;
            try
            {
                // Digits only, so "08:4 5" or "08:" fail.
                if (System.Text.RegularExpressions.Regex.IsMatch(min.Substring(min.IndexOf(":") + 1), "^[0-9]+$"))
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                }

                if (flag)
                {
                    int minutes = 0;
                    Int32.TryParse(min.Substring(min.IndexOf(":") + 1), out minutes);

                    // Numeric equality means "08:00" and "08:000" are both minute 0.
                    switch (minutes)
                    {
                        case 0:
                        case 15:
                        case 30:
                        case 45:
                            flag = true;
                            break;
                        default:
                            flag = false;
                            break;
                    }
                }

            }
            catch
            {
                flag = false;
            }
            /// <summary>
            /// To ignore null time through set command
            /// </summary>
            if (min == string.Empty)
            {
                // An empty time is treated as "not supplied" and accepted.
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// All three times must pass both the hour and minute checks.
        /// </summary>
        private bool IsTimeFormatCorrectPeakShift(string startTime, string endTime, string chargeStartTime)
        {
            bool isCorrect = true;
            if (ValidateHour(startTime) && ValidateMin(startTime) &&
                ValidateHour(endTime) && ValidateMin(endTime) &&
                ValidateHour(chargeStartTime) && ValidateMin(chargeStartTime))
            {
                isCorrect = true;
            }
            else
            {
                isCorrect = false;
            }
            return isCorrect;
        }

        /// <summary>
        /// Both times must pass both the hour and minute checks.
        /// </summary>
        private bool IsTimeFormatCorrectAdvBat(string beginningOfDay, string workPeriod)
        {
            bool isCorrect = true;
            if (ValidateHour(beginningOfDay) && ValidateMin(beginningOfDay) &&
                ValidateHour(workPeriod) && ValidateMin(workPeriod) )
            {
                isCorrect = true;
            }
            else
            {
                isCorrect = false;
            }
            return isCorrect;
        }



        /// <summary>        
        /// Returns true if an item at the specified path exists, 
        /// and false otherwise.             
        /// <param name="path">path to the item</param>  
        /// </summary> 
        /// <returns> true if item exists,      
        /// false otherwise </returns>
        protected override bool ItemExists(string path)
        {
 

            #region DebugInfo
            /// <summary>
            /// path is drive
            /// </summary>
            #endregion
            if (PathIsDrive(path))
            {
                // ItemExists reports whether a path names the root, a category or an attribute;
                // the drive root always exists.
                return true;
            }
            // Checks run from shortest path shape to longest, matching the order used by GetItem.
            string category;
            if (PathIsCategory(path, out category))
            {
                #region DebugInfo
                /// <summary>
                /// path is category
                /// </summary>
                #endregion
                
                string categorydisplayname;

                // A category exists if its display title matches a main or a sub category,
                // ignoring case.
                return IsCategoryValid(category, out categorydisplayname);

            }
            string attributename;
            if (PathIsAttribute(path, out category, out attributename))
            {
                #region DebugInfo
                /// <summary>
                /// path is attribute
                /// </summary>
                #endregion

                /// <summary>
                /// Every attribute will only have a category in its path. hence 
                /// it is safe to remove item from the smbios bios string
                /// </summary>
                string categorydisplayname;

                // Only the category part is looked up here; the attribute segment is accepted
                // whatever it says.
                if (!IsCategoryValid(category, out categorydisplayname))
                {
                    return false;
                }
                return true;
            }
            WriteVerbose(string.Format("Path {0} does not exist.", path));
            // Paths with three or more segments are reported as missing.
            return false;
        }

        /// <summary>        
        /// Returns true if given path is a valid path.           
        /// <param name="path"> path to be validated </param>  
        /// </summary> 
        /// <returns>true if valid path,   
        /// false otherwise</returns>
        protected override bool IsValidPath(string path)
        {
            // A path is invalid if it is empty or, after normalization, contains an empty segment.
            // "Security\\\\X" fails, and a trailing separator fails unless NormalizePath trimmed
            // it because the path is a valid category.
            bool result = true;

            if (string.IsNullOrEmpty(path))
            {
                result = false;
            }
            /// <summary>
            /// Remove TorritixSmbios: :from the incoming path befor processing the same
            /// </summary>
            path = NormalizePath(path);

            /// <summary>
            /// Will not be the case for this provider,NewDrive will be an explicit drive and
            /// shall have always the categories by default.Will always have a parent.
            /// </summary>
            char[] delimiters = pathSeparator.ToCharArray();
            // Splitting on the backslash means any doubled separator yields an empty chunk.
            string[] pathChunks = path.Split(delimiters);
            foreach (string pathChunk in pathChunks)
            {
                if (pathChunk.Length == 0)
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Finds the config item whose first Items slot (the Name slot) equals tokenName ignoring
        /// case, and returns its DisplayName. The target is left unchanged if nothing matches.
        /// </summary>
        private void FnHelperFetchDisplayName(ConfigDataConfigDataEntryFormSetForm form, ref string _displayname, string tokenName)
        {
            foreach (var cfgitem in form.ConfigItem)
            {
                // Items[0] is where NewDrive's rewrite and the XML keep Name, so this lookup
                // relies on Name coming first.
                if (cfgitem.Items[0].ToString().ToLower() == tokenName.ToLower())
                {
                    int tempoffset1 = 0;
                    foreach (ItemsChoiceType1 t in cfgitem.ItemsElementName)
                    {
                        if (t == ItemsChoiceType1.DisplayName)
                        {
                            _displayname = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)cfgitem.Items[tempoffset1]).Value;
                            break;
                        }
                        else
                        {
                            tempoffset1++;
                        }
                    }
                    // Stops at the first matching item that gave a non-empty display name; a match
                    // without DisplayName lets the search continue.
                    if (!string.IsNullOrEmpty(_displayname))
                        break;
                }

            }
        }
        /// <summary>        
        /// Returns the children of a path. This method calls 
        /// GetNames helper method to get the relative paths.<param name="path"> 
        /// path represents the item to get the children from</param>
        /// <param name="recurse">
        /// If true, this method recurses all the containers 
        /// in the subtree of container defined by path and returns the items</param> 
        /// </summary>
        /// <returns>None. This method writes the retrieved child items 
        /// out to the pipeline.
        /// </returns>
        protected override void GetChildItems(string path, bool recurse)
        {
            // Cleared because helpers called below may leave failure text here.
            errorMessage = string.Empty;

            WriteVerbose("Performing operation Get-ChildItems on target " + path);

            // The PLDM note only reports whether the drive has an AttributeUsingPLDM list.
            TorritixSmbiosDriveInfo di = GetRequiredDriveInfo();
            if (di.AttributeUsingPLDM != null)
            {
                WriteVerbose("Platform is supporting PLDM Interface");
            }
            else
            {
                WriteVerbose("Platform is not supporting PLDM Interface");
            }
            #region DebugInfo
            /// <summary>
            /// path is drive
            /// </summary>
            #endregion
            if (PathIsDrive(path))
            {
                // The root lists the config items of the SysBiosSettingsForm form first, then
                // every FormReference item from the other forms, each as a container.
                ConfigDataConfigDataEntryFormSetFormConfigItem[] cfgitems = GetMainCategoriesfromXML();
                ConfigDataConfigDataEntryFormSetFormConfigItem[] cfgitems1 = GetSubCategoriesfromXML();
                // Each category object carries the item's display name and help text.
                foreach (ConfigDataConfigDataEntryFormSetFormConfigItem item in cfgitems)
                {
                    SmbiosCategory smbioscategory = ConstructSmbiosCategoryfromConfigItem(item);
                    WriteItemObject(smbioscategory.Format(), path, true);
                }
                foreach (ConfigDataConfigDataEntryFormSetFormConfigItem item in cfgitems1)
                {
                    SmbiosCategory smbioscategory = ConstructSmbiosCategoryfromConfigItem(item);
                    WriteItemObject(smbioscategory.Format(), path, true);
                }

            }
            else
            {
                #region DebugInfo
                /// <summary>
                /// path is category
                /// </summary>
                #endregion

                string category = string.Empty;
                string attributename = string.Empty;

                // Forms are matched by DisplayTitle ignoring case. A matching form without items
                // only produces a warning.
                if (PathIsCategory(path, out category))
                {
                    foreach (
                            ConfigDataConfigDataEntryFormSetForm form in
                                di.cfgdata.ConfigDataEntry.FormSet.Form)
                    {
                        string tempcategory = form.DisplayTitle.Value;
                        if (string.Equals(category, tempcategory, StringComparison.OrdinalIgnoreCase))
                        {

                            if (form.ConfigItem == null)
                            {
                                string customMsg = "Category: '" + form.DisplayTitle.Value + "' does not contain any supported attributes.";
                                WriteWarning(customMsg);
                                continue;
                            }

                            /// <summary>
                            /// for ProcessorInformation and battery information,we have different logic
                            /// since these categories given tabular output.
                            /// </summary>
                            if (category.ToLower() == "processorinformation")
                            {
                                // Every name/value pair of every processor becomes its own row,
                                // labelled with the XML display name for that key.
                                uint countProc = 0;
                                di.ManagedWrapper.GetProcessorCount(ref countProc);
                                for (int i = 0; i < countProc; i++)
                                {
                                    List<KeyValuePair<string, string>> namevalues = new List<KeyValuePair<string, string>>();
                                    di.ManagedWrapper.GetProcessorValues(i, namevalues);
                                    foreach (var p in namevalues)
                                    {
                                        string dspName=string.Empty;
                                        // If the XML has no item for the key, the display name
                                        // stays empty.
                                        FnHelperFetchDisplayName(form, ref dspName, p.Key);

                                        // The PLDM column reads "No" when the drive has a PLDM
                                        // list and "NA" otherwise.
                                        SmbiosAttribute cpuidattribute = new SmbiosAttribute(
                                            "processorinformation",
                                            p.Value,
                                            dspName,
                                            (di.AttributeUsingPLDM != null)?"No":"NA",
                                            new List<string>(),
                                            new List<string>(),
                                            string.Empty);
                                        cpuidattribute.Attribute = p.Key;
                                        // Processor IDs are shown as uppercase hex when they parse
                                        // as UInt64; otherwise as is.
                                        if (cpuidattribute.Attribute.ToLower() == "processorid")
                                        {
                                            UInt64 res = 0;
                                            if (UInt64.TryParse(p.Value, out res))
                                                cpuidattribute.CurrentValue = res.ToString("X");
                                            else
                                                cpuidattribute.CurrentValue = p.Value;
                                        }
                                        else
                                            cpuidattribute.CurrentValue = p.Value;

                                        
                                        WriteItemObject(cpuidattribute.Format(), path,
                                                false);
                                    }
                                }
                            

                            /// <summary>
                                /// battery info reading
                            /// </summary>
                            }
                            else if (category.ToLower() == "batteryinformation")
                            {
                                // The battery count uses the same rule as GetItem: the larger of
                                // the wrapper's physical count and the WMI instance count.
                                UInt32 maxBatteryCount = 0;
                                UInt32 physicalBatteryCount = 0;
                                di.ManagedWrapper.GetBatteryCount(ref physicalBatteryCount);
                                using (ManagementClass mc = new ManagementClass("Win32_Battery"))
                                {
                                    foreach (ManagementObject mObj in mc.GetInstances())
                                    {
                                        maxBatteryCount++;
                                    }
                                }

                                if (maxBatteryCount == 0)
                                {
                                    WriteWarning("This machine has no supported battery(ies)");
                                }

                                // Battery indices start at 1 and run up to that larger count.
                                for (int i = 1; i <= (maxBatteryCount > physicalBatteryCount ? maxBatteryCount : physicalBatteryCount); i++)
                                {
                                    List<KeyValuePair<string, string>> namevalues = new List<KeyValuePair<string, string>>();
                                    di.ManagedWrapper.GetBatteryInformation(i, namevalues);
                                    foreach (var p in namevalues)
                                    {
                                        // Empty values are skipped, so batteries missing a field
                                        // just have fewer rows.
                                        if (!string.IsNullOrEmpty(p.Value))
                                        {
                                            string dspName=string.Empty;
                                            FnHelperFetchDisplayName(form, ref dspName, p.Key);
                                            SmbiosAttribute batteryattribute = new SmbiosAttribute("batteryinformation", p.Value,
                                                                                                    dspName,
                                                                                                    (di.AttributeUsingPLDM != null) ? "No" : "NA",
                                                                                                      new List<string>(),
                                                                                                       new List<string>(),
                                                                                                       string.Empty);

                                            batteryattribute.Attribute = p.Key;
                                            batteryattribute.CurrentValue = p.Value;
                                            WriteItemObject(batteryattribute.Format(), path, false);
                                        }
                                    }
                                }
                                
                            }
                            /// <summary>
                            /// all other categories
                            /// </summary>
                            else
                            {
                                #region DebugInfo
                                /// <summary>
                                /// for describing properties and attributes properties
                                /// </summary>
                                #endregion
                                string cat_title = string.Empty;

                                // Every config item becomes one output object unless
                                // ConstructAttributeObject hides it.
                                foreach (
                                        ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem in
                                            form.ConfigItem)
                                {

                                    string attributeType = cfgitem.Type;

                                    // cat_title takes the item's DisplayName. An item without one
                                    // keeps the previous item's title, which then decides the
                                    // ordered-list type below.
                                    for (int i = 0; i < cfgitem.Items.Length; i++)
                                    {
                                        if (cfgitem.ItemsElementName[i] == ItemsChoiceType1.DisplayName)
                                        {
                                            cat_title = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)cfgitem.Items[i]).Value;
                                        }
                                    }

                                    // Returns null for hidden attributes, which are then silently
                                    // skipped.
                                    object expando = ConstructAttributeObject(category, cfgitem);
                                    if (expando != null)
                                    {
                                        if (attributeType.Equals("OrderedList", StringComparison.OrdinalIgnoreCase))
                                        {
                                            #region DebugInfo
                                            /// <summary>
                                            /// ordered lists
                                            /// </summary>
                                            #endregion
                                            if (cat_title.ToLower() == PEAKSHIFTDAYCONFIGURATION)
                                            {                                               
                                                // The ordered-list type is chosen from the display
                                                // title here, while ConstructAttributeObject chooses
                                                // it from Name.
                                                PeakShiftConfiguration pcfg = (PeakShiftConfiguration)expando;
                                                WriteItemObject(pcfg.Format(), path, false);
                                            }
                                            else if (cat_title.ToLower() == ADVANCEDBATTERYCHARGECONFIGURATION)
                                            {                                                
                                                AdvancedBatteryConfiguration acfg = (AdvancedBatteryConfiguration)expando;
                                                WriteItemObject(acfg.Format(), path, false);
                                            }
                                            else if (cat_title.ToLower() == HDDINFO)
                                            {                                                
                                                HDDsInfo acfg = (HDDsInfo)expando;
                                                WriteItemObject(acfg.Format(), path, false);
                                            }
                                            else
                                            {
                                                BootDeviceSequence bootdevicesequence = (BootDeviceSequence)expando;
                                                WriteItemObject(bootdevicesequence.Format(), path, false);
                                            }

                                        }
                                        else
                                        {
                                            // Scalar attributes get the same special transforms as
                                            // in GetItem, and all of them are written once, after
                                            // the chain.
                                            SmbiosAttribute attribute = (SmbiosAttribute)expando;

                                            // The express service code is computed from the
                                            // service tag, as in GetItem.
                                            if (attribute.Attribute.ToLower() == EXPRESSSERVICECODE)
                                            {
                                                string tmpsvctag = string.Empty;
                                                di.ManagedWrapper.GetCurrentValue(SYSTEMINFORMATION, SVCTAG, out tmpsvctag);
                                                attribute.CurrentValue = NumberToDecimalBase(tmpsvctag, 36);
                                            }                                            
                                            else if (attribute.Attribute.ToLower() == "memoryavailable")
                                            {
                                                // Free memory uses the same 30-second WMI query as
                                                // GetItem and stays "Unknown" if no row comes back.
                                                attribute.CurrentValue = "Unknown";

                                                var timeoutInSeconds = TimeSpan.FromSeconds(30); //Timeout for WMI query
                                                ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT FreePhysicalMemory FROM Win32_OperatingSystem");
                                                query.Options = new EnumerationOptions { Timeout = timeoutInSeconds };

                                                using (var searcher = query)
                                                {
                                                    if (searcher != null)
                                                    {
                                                        using ManagementObjectCollection freeMemData = searcher.Get();
                                                        /// <summary>
                                                        /// If query was successful, calculate memory size string
                                                        /// </summary>
                                                        if (freeMemData.Count > 0)
                                                        {
                                                            using ManagementObject entry = freeMemData.Cast<ManagementObject>().FirstOrDefault();
                                                            if (entry != null && entry["FreePhysicalMemory"] != null)
                                                            {
                                                                double free = Convert.ToInt64(entry["FreePhysicalMemory"].ToString(), 10);
                                                                attribute.CurrentValue = String.Format("{0:F1}", free / (1024.0 * 1024.0));
                                                                attribute.CurrentValue = attribute.CurrentValue + " GB";
                                                            }
                                                        }      
                                                    }
                                                }
                                            }
                                            else if (attribute.Attribute.ToLower() == "ownershipdate" ||
                                                        attribute.Attribute.ToLower() == "manufacturedate")
                                            {
                                                // Empty dates are left alone, and unparseable ones
                                                // are shown unchanged.
                                                if (attribute.CurrentValue != string.Empty)
                                                {
                                                    DateTime datevalue;
                                                    if (DateTime.TryParseExact(attribute.CurrentValue,
                                                                            "yyyyMMdd",
                                                                            CultureInfo.InvariantCulture,
                                                                            DateTimeStyles.None,
                                                                            out datevalue))
                                                    {
                                                        attribute.CurrentValue = datevalue.ToString("MM/dd/yyyy",
                                                                CultureInfo.InvariantCulture);
                                                    }
                                                }
                                            }
                                            else if (attribute.Attribute.ToLower() == "dimmasize"
                                                        || attribute.Attribute.ToLower() == "dimmbsize"
                                                        || attribute.Attribute.ToLower() == "dimmcsize"
                                                        || attribute.Attribute.ToLower() == "dimmdsize")
                                            {
                                                // Zero-size DIMM slots read "Empty Slot".
                                                if (attribute.CurrentValue.ToLower() == "0mb")
                                                {
                                                    attribute.CurrentValue = "Empty Slot";
                                                }
                                            }
                                            else if(attribute.Attribute.ToLower() == "forcednetworkflag")
                                            {
                                                // Int32.MaxValue from getForcedNetworkFlag means the
                                                // variable could not be read. An ObjectNotFound
                                                // error is written, but the row is still output
                                                // below.
                                                if(di.ManagedWrapper.getForcedNetworkFlag()==Int32.MaxValue)
                                                {
                                                    WriteVerbose("unable to fetch ForcedNetworkFlag");
                                                    errorMessage = "UEFI variable FORCED_NETWORK_FLAG may not be supported on this platform or not defined yet, try to define by set command. try \"set-item .\\ForcedNetworkFlag 0\"";
                                                    string recommendedaction = "try \"set-item .\\ForcedNetworkFlag 0\"";
                                                    WriteCustomError(new System.Management.Automation.ItemNotFoundException(), "uefi variable to able to fetch",
                                                        ErrorCategory.ObjectNotFound, path, errorMessage, recommendedaction);
                                                }
                                                else
                                                {
                                                    // The flag is read a second time to fill the value
                                                    // shown.
                                                    attribute.CurrentValue = di.ManagedWrapper.getForcedNetworkFlag().ToString();
                                                }
                                            }
                                            WriteItemObject(attribute.Format(), path,
                                                false);
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
                else if (PathIsAttribute(path, out category, out attributename))
                {
                    /// <summary>
                    /// path is attribute hence its a leaf node. Should ne reached for -recurse 
                    /// </summary>
                    PSObject attribute = new PSObject();
                    // A two-segment path lists the attribute itself with its raw current value,
                    // bypassing ConstructAttributeObject.
                    attribute.Properties.Add(new PSNoteProperty("Attribute", attributename));
                    string value = string.Empty;

                    // The raw category and attribute text from the path go straight to
                    // GetCurrentValue, with no config lookup.
                    di.ManagedWrapper.GetCurrentValue(category, attributename, out value);

                    attribute.Properties.Add(new PSNoteProperty("CurrentValue", value));
                    #region DebugInfo
                    /// <summary>
                    /// Apend these into the children.Since its leaf path is empty hence calling
                    /// function GetItem which are sent with the path parameter.
                    /// </summary>
                    #endregion
                    if (!string.IsNullOrEmpty(value))
                    {
                        // Nothing is written when the wrapper returns an empty value.
                        WriteItemObject(attribute, path, false);
                    }
                }
            }
        }

        /// <summary>
        /// Converts a number written in the given radix (2 to 36) to its decimal string form.
        /// Returns an empty string for invalid input.
        /// </summary>
        /// <param name="number"></param>
        /// <param name="radix"></param>
        /// <returns></returns>
        public static string NumberToDecimalBase(string number, int radix)
        {
            // Each character is looked up in this 36-character table; uppercasing first makes "1z"
            // and "1Z" equal.
            const string digitChars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

            // A radix outside 2–36, or empty input, gives "" rather than an exception.
            if (radix < 2 || radix > digitChars.Length || string.IsNullOrEmpty(number))
            {
                return "";
            }

            number = number.ToUpperInvariant();
            long decimalValue = 0;
            long placeValue = 1;

            // Digits are read right to left, each multiplied by the growing place value. "1Z" in
            // base 36 gives 35×1 + 1×36 = 71. long arithmetic is unchecked here, so very long
            // input wraps silently.
            for (int pos = number.Length - 1; pos >= 0; pos--)
            {
                char digitChar = number[pos];
                // A '-' counts only as the first character, and negates the result; elsewhere it
                // is not in the table and gives "".
                if (pos == 0 && digitChar == '-')
                {
                    decimalValue = -decimalValue;
                    break;
                }

                // Any character outside the table returns "".
                int digit = digitChars.IndexOf(digitChar);
                if (digit == -1)
                {
                    return "";
                }

                decimalValue += digit * placeValue;
                placeValue *= radix;
            }

            // The result is formatted with the current culture's integer formatting.
            return decimalValue.ToString();
        }

        /// <summary>
        /// Checks that every comma separated color name is a supported keyboard color.
        /// </summary>
        /// <param name="valuetoset"></param>
        /// <param name="invalidcolor">First unsupported color name found</param>
        /// <returns></returns>
        public static bool IsKeyboardColorsNameValid(string valuetoset, out string invalidcolor)
        {
            // Splits on commas, trims each part, and compares it to the enum names ignoring case.
            // The first unknown name is returned: "White,Pink" gives "Pink", and an empty string
            // gives invalid "".
            invalidcolor = string.Empty;
            string[] supportedColors = Enum.GetNames(typeof(keyboardcolors));

            foreach (string color in valuetoset.Split(','))
            {
                string colorName = color.Trim();
                if (!supportedColors.Any(name => name.ToLower() == colorName.ToLower()))
                {
                    invalidcolor = colorName;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when NoColor is combined with any other color.
        /// </summary>
        /// <param name="valuetoset"></param>
        /// <returns></returns>
        public static bool IsKeyboardColorsCombinationValid(string valuetoset)
        {
            // Returns true only when NoColor is listed together with at least one real color:
            // "NoColor,Red" gives true, "NoColor" alone gives false. Unknown names are ignored.
            bool hasColor = false;
            bool hasNoColor = false;
            // Names are lowered on both sides, so the check ignores case.
            string noColorName = keyboardcolors.NoColor.ToString().ToLower();

            foreach (string color in valuetoset.Split(','))
            {
                string colorName = color.Trim().ToLower();
                if (colorName == noColorName)
                {
                    hasNoColor = true;
                }
                else if (colorName == keyboardcolors.White.ToString().ToLower() ||
                         colorName == keyboardcolors.Red.ToString().ToLower() ||
                         colorName == keyboardcolors.Green.ToString().ToLower() ||
                         colorName == keyboardcolors.Blue.ToString().ToLower() ||
                         colorName == keyboardcolors.Custom1.ToString().ToLower() ||
                         colorName == keyboardcolors.Custom2.ToString().ToLower())
                {
                    hasColor = true;
                }
            }
            return hasColor && hasNoColor;
        }

        /// <summary>
        /// Returns true when a supported color name is given more than once.
        /// </summary>
        /// <param name="valuetoset"></param>
        /// <param name="duplicateColorName">The repeated color name as entered</param>
        /// <returns></returns>
        public static bool AreColorsDuplicateInKeyboardEnableColors(string valuetoset, out string duplicateColorName)
        {
            // Detects a color listed twice, ignoring case, and reports the second occurrence as
            // typed: "Red,Blue,red" gives "red". Unknown names are skipped, so "Pink,Pink" is not
            // reported here.
            duplicateColorName = string.Empty;
            string[] supportedColors = Enum.GetNames(typeof(keyboardcolors)).Select(name => name.ToLower()).ToArray();
            HashSet<string> seenColors = new HashSet<string>();

            foreach (string color in valuetoset.Split(','))
            {
                string colorName = color.Trim();
                string lowerName = colorName.ToLower();
                if (!supportedColors.Contains(lowerName))
                {
                    continue;
                }
                // HashSet.Add returns false for a name already seen, which marks the duplicate.
                if (!seenColors.Add(lowerName))
                {
                    duplicateColorName = colorName;
                    return true;
                }
            }
            return false;
        }

        /// <summary>        
        /// Returns the children including their child-descendants of a path.  
        /// <param name="path"> 
        /// path represents the item to get the children from</param>
        /// <param name="returnContainers">Determines the type of object that 
        /// is returned. ReturnContainers."CONTAINERS" specifies that objects 
        /// concerning containers should be returned. ReturnContainers.depth 
        /// specifies that all child nodes are to be returned. This method 
        /// writes the retrieved names out to the pipeline.</param>
        /// </summary>
        protected override void GetChildNames(string path, ReturnContainers returnContainers)
        {
            // Cleared because helpers may leave failure text here.
            errorMessage = string.Empty;

            #region DebugInfo
            /// <summary>
            /// path is drive
            /// </summary>
            #endregion

            WriteVerbose("GetChildNames(path=’" + path + "’)");
            // The drive check runs first, so tab completion on a foreign drive throws.
            TorritixSmbiosDriveInfo di = GetRequiredDriveInfo();
            if (PathIsDrive(path))
            {

                // The root returns category display names only, in the same order as
                // GetChildItems.
                ConfigDataConfigDataEntryFormSetFormConfigItem[] cfgitems = GetMainCategoriesfromXML();
                ConfigDataConfigDataEntryFormSetFormConfigItem[] cfgitems1 = GetSubCategoriesfromXML();
                string title = string.Empty;
                foreach (ConfigDataConfigDataEntryFormSetFormConfigItem item in cfgitems)
                {
                    // An item without a DisplayName keeps the previous item's title, so that title
                    // may be written twice.
                    for (int i = 0; i < item.Items.Length; i++)
                    {
                        if (item.ItemsElementName[i] == ItemsChoiceType1.DisplayName)
                        {
                            title = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)item.Items[i]).Value;
                        }
                    }
                    WriteItemObject(title, path, true);
                }
                foreach (ConfigDataConfigDataEntryFormSetFormConfigItem item in cfgitems1)
                {
                    for (int i = 0; i < item.Items.Length; i++)
                    {
                        if (item.ItemsElementName[i] == ItemsChoiceType1.DisplayName)
                        {
                            title = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)item.Items[i]).Value;
                        }
                    }
                    WriteItemObject(title, path, true);
                }
            }
            else
            {
                #region DebugInfo
                /// <summary>
                /// path is category
                /// </summary>
                #endregion
                string category;

                // A category returns the Name of each of its items, filtered by
                // CheckTabAutoCompletionOfAttribute.
                if (PathIsCategory(path, out category))
                {
                    foreach (ConfigDataConfigDataEntryFormSetForm form in di.cfgdata.ConfigDataEntry.FormSet.Form)
                    {
                        string tempcategory = form.DisplayTitle.Value;
                        if (string.Equals(category, tempcategory, StringComparison.OrdinalIgnoreCase))
                        {
                            // Forms without items are skipped without a warning, unlike
                            // GetChildItems.
                            if (form.ConfigItem == null)
                            {
                                continue;
                            }

                            foreach (
                                    ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem in
                                        form.ConfigItem)
                            {
                                string configItemName = string.Empty;
                                // Items[0] is the Name slot, so completion offers internal names
                                // rather than display names.
                                configItemName = cfgitem.Items[0].ToString();

                                if (CheckTabAutoCompletionOfAttribute(category, cfgitem))
                                {
                                    WriteItemObject(configItemName, path, true);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for names that the token flags hide; every other name returns true.
        /// </summary>
        private bool AcRcvry_MultiCore_Handler(string Name)
        {
            TorritixSmbiosDriveInfo di = GetRequiredDriveInfo();

            // Exactly one of acpwrrcvry and wakeonac is hidden, depending on
            // Acrcvry_Wakeonac_Flag.
            if ((Name.ToLower() == ACRECOVERY) && (!di.Acrcvry_Wakeonac_Flag)
                || (Name.ToLower() == WAKEONAC) && (di.Acrcvry_Wakeonac_Flag))
            {
                /// <summary>
                ///aCRECOVERY was then changed to WakeOnAc and hence blocks one of these by 
                ///block all Variable of type WakeOnAc or AcRecovery if their token is not supported
                ///At one time,only one is available
                /// </summary>
                return false;
            }
            // enablemulticoresupport is hidden if either the cpucore token or the single-core
            // multicore token is supported.
            if (Name.ToLower() == ENABLEMULTICORESUPPORT)
            {
                if (di.CpuCore_TokenSupported_Flag || di.MultiCoreSupport_Cores1_Token_Flag)
                {
                    return false;
                }
            }

            // multicoresupport is hidden only when the cpucore token is supported.
            if (Name.ToLower() == MULTICORESUPPORT)
            {
                if (di.CpuCore_TokenSupported_Flag)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Applies the same visibility rules as ConstructAttributeObject (token flags, then the
        /// ReadonlyIfNot dependency) without building the output object.
        /// </summary>
        protected bool CheckTabAutoCompletionOfAttribute(string categoryName, ConfigDataConfigDataEntryFormSetFormConfigItem
            cfgitem)
        {
            TorritixSmbiosDriveInfo di = GetRequiredDriveInfo();

            // ExtractFields runs after DriveInfo is assigned, as in SetItem.
            Attribute attr = new Attribute(cfgitem);
            attr.DriveInfo = di;
            attr.ExtractFields();
            string displayname = attr.DisplayName;
            string tokenName = attr.Name;
            if (!AcRcvry_MultiCore_Handler(tokenName))
            {
                return false;
            }

            // With a ReadonlyIfNot dependency, the attribute is offered only while the named
            // attribute holds the required value.
            Dependency depnotfit = attr.DependencyReadOnlyIfNot;

            if (depnotfit.deptype == DependencyType.ReadonlyIfNot)
            {
                string srequiredAttName = depnotfit.attname;
                string srequiredAttValue = depnotfit.attvalue;

                string tempVal = string.Empty;
                di.ManagedWrapper.GetCurrentValue(
                     categoryName, srequiredAttName, out tempVal);
                // Spaces are removed from the current value before the case-insensitive
                // comparison: "Always On" matches a required "AlwaysOn".
                tempVal = tempVal.Replace(" ", "");
                if (tempVal.Equals(srequiredAttValue, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                else
                {
                    // Hidden entries are explained only in verbose output.
                    string customMessage = string.Format("Attribute {0, -15} is not shown in tabcompletion list because its dependecy criteria {1}={2} is not met.", displayname, srequiredAttName, srequiredAttValue);
                    WriteVerbose(customMessage);
                    return false;
                }
                     
            }
            return true;
        }
        /// <summary>        
        ///Check that item at target path has child items.
        /// <param name="path"> path of the item check for child </param>  
        /// </summary> 
        /// <returns>
        /// Returns true if item at the path has children, false otherwise.
        /// </returns>    
        /// 
        protected override bool HasChildItems(string path)
        {
            // The root and any one-segment path report children, even an unknown category;
            // attributes never do.
            if (PathIsDrive(path))
            {
                return true;
            }

            string categoryname;
            string attributename;
            if (PathIsCategory(path, out categoryname))
            {
                return true;
            }
            if (PathIsAttribute(path, out categoryname, out attributename))
            {
                return false;
            }
            return false;
        }
        protected override bool IsItemContainer(string path)
        {

            // Same shape rules as HasChildItems: root and categories are containers, attributes
            // are not.
            WriteDebug("IsItemContainer(path=’" + path + "’)");
            if (PathIsDrive(path))
            {
                return true;
            }
            string categoryname;
            string attributename;
            if (PathIsCategory(path, out categoryname))
            {
                return true;
            }
            if (PathIsAttribute(path, out categoryname, out attributename))
            {
                return false;
            }
            return false;
        }
        /// <summary>        
        ///  Returns the relative path by converting a path that is
        ///  relative to a second path passed in as a string.  
        ///  This may simply concatenate the paths if these paths are 
        ///  not mounted on a provider that supports hierarchy. 
        ///  <param name="path"> 
        /// path to be normalized</param>
        /// <param name="basepath">basepath to normalize the child path</param>
        /// </summary>
        /// <returns>The relative path</returns>
        protected override string NormalizeRelativePath(
            string path, string basepath)
        {
            // Both paths are normalized and have the drive root removed before being compared.
            string tempPath = NormalizePath(path);
            tempPath = RemoveDriveFromPath(tempPath);
            string qualifiedbasePath = NormalizePath(basepath);
            qualifiedbasePath = RemoveDriveFromPath(qualifiedbasePath);

            // A path equal to its base is relative to it as the empty path.
            if (tempPath == qualifiedbasePath)
            {
                return string.Empty;
            }
            // With no base path, or the drive root plus one separator, the full drive-relative
            // path is returned.
            if (string.IsNullOrEmpty(qualifiedbasePath) || qualifiedbasePath == pathSeparator)
            {
                return tempPath;
            }
            // The path must lie under the base followed by a separator, compared with exact case;
            // anything else gives null.
            if (!tempPath.StartsWith(qualifiedbasePath + pathSeparator, StringComparison.Ordinal))
            {
                return null;
            }
            // Returns what follows the base and its separator: "Security\\AdminPassword" under
            // base "Security" gives "AdminPassword".
            return tempPath.Substring(
                       qualifiedbasePath.Length + pathSeparator.Length);
        }


        /// <summary>
        /// Retrieves custom help information in XML format from the help XML document.
        /// </summary>
        /// <param name="helpItemName">
        /// The help information item to retrieve. This may be a cmdlet name or other help item in the help document.
        /// </param>
        /// <param name="path">
        /// The path to the item for which help is being requested.
        /// </param>
        /// <returns>
        /// A string in XML format that represents the help item.
        /// The string should conform to the command help schema.
        /// </returns>
        public string GetHelpMaml(string helpItemName, string path)
        {
            // An empty help item name or path gives "", and the engine falls back to its other
            // help sources.
            if (String.IsNullOrEmpty(helpItemName) || String.IsNullOrEmpty(path))
            {
                return String.Empty;
            }

            // Parse the proper name from the help item name. Assumes the convention
            // of helpItemName taking the form <verb>-<noun>.

            string[] parts = helpItemName.Split(new char[] { '-' });
            // The item name must split on '-' into exactly two parts, verb and noun.
            if (parts.Length != 2)
            {
                return String.Empty;
            }
            string categoryName = String.Empty;
            string attributeName = String.Empty;

            string actualtokenName = String.Empty;
            string actualDisplayName = String.Empty;
            
            // For an attribute path, IsAttributeValid replaces attributeName with the config Name
            // or alias, and that name is used for the help lookup.
            if (PathIsAttribute(path, out categoryName, out attributeName))
            {
                // The attribute is looked up only when the category exists; otherwise
                // attributeName keeps the raw text from the path.
                if (IsCategoryValid(categoryName, out actualtokenName))
                {
                    IsAttributeValid(categoryName, ref attributeName, out actualDisplayName);
                }
            }
            else if (PathIsCategory(path, out categoryName))
            {
                // For a category path, actualtokenName receives the stored display title used for
                // the help lookup.
                IsCategoryValid(categoryName, out actualtokenName);
            }
            
            // Create an XmlDocument and load the help XML document.

            XmlDocument helpXmlDocument = new XmlDocument();
            // With no resolver, external resources referenced inside the help file are not
            // fetched.
            helpXmlDocument.XmlResolver = null;

            // The file name comes from the culture fallback search; a missing file makes the
            // method return "".
            string helpXmlFilename = GetExistingHelpDocumentFilename();

            // If no help XML document could be found, just return an empty string.

            if (String.IsNullOrEmpty(helpXmlFilename) || !File.Exists(helpXmlFilename))
            {
                return String.Empty;
            }

            // Try to load the help XML document. If there is a problem loading the file, return the error message.

            try
            {
                // A load failure becomes a ParserError record, and "" is returned.
                helpXmlDocument.Load(helpXmlFilename);
            }
            catch (Exception e)
            {
                // The record names the help file as its target.
                WriteError(new ErrorRecord(e, "GetHelp.CustomMamlError", ErrorCategory.ParserError, helpXmlFilename));
                return String.Empty;
            }

            // Parse the parts of the help item name and try to locate the help information.
           

            string verb = parts[0];
            string noun = parts[1];
            string maml = null;
            // Category paths, and attribute paths that did not resolve, fall back to the category
            // title as the ID; attribute paths use the attribute's name.
            if (string.IsNullOrEmpty(attributeName))
            {
                maml = GetHelpMaml(helpXmlDocument, actualtokenName, verb, noun);
            }
            else
            {
                maml = GetHelpMaml(helpXmlDocument, attributeName, verb, noun);
              }

            // Return the XML serialization to the caller.
            return maml != null ? maml : String.Empty;
        }

        #region helperFunction

        /// <summary>
        /// Internal function for GetHelpMaml
        /// Added "null" return to everything so that 
        /// the engine will call the next provider
        /// </summary>
        /// <returns>string of existing document name, if not exist "null" returned </returns>
        private string GetExistingHelpDocumentFilename()
        {
            // The caller passes in a help item name and path for which the provider should
            // return the help. As an example, provider help could be provided for an item
            // name such as QueuePathProvider-help. In this case, the help provider should
            // find the help information associated with the provider help item.

            var currentCulture = this.Host.CurrentUICulture;
            // The help file is searched under the module's base folder.
            string providerAssemblyPath = this.ProviderInfo.Module.ModuleBase;
            string existingXmlDocument = null;

            // Use a culture fallback to find an existing help document.

            while (currentCulture != null && !object.ReferenceEquals(currentCulture, currentCulture.Parent))
            {
                // Walks from the UI culture toward its neutral parent (for example fr-CA, then
                // fr). The loop stops at the invariant culture, whose Parent is itself; the first
                // existing file wins.
                string candidateXmlDocument = GetHelpPathForCultureUI(currentCulture.Name, providerAssemblyPath);

                if (File.Exists(candidateXmlDocument))
                {
                    existingXmlDocument = candidateXmlDocument;
                    break;
                }

                // Each step moves to the parent culture until the invariant culture is reached.
                currentCulture = currentCulture.Parent;
            }

            // If an existing XML document was not found, try the en-US culture as a last attempt.
            // The en-US culture is the default that help doucments are authored in.

            if (String.IsNullOrEmpty(existingXmlDocument))
            {
                // If nothing was found, en-US is tried last. The method returns null when even
                // that file is missing.
                string candidateXmlDocument = GetHelpPathForCultureUI("en-US", providerAssemblyPath);

                if (File.Exists(candidateXmlDocument))
                {
                    existingXmlDocument = candidateXmlDocument;
                }
            }

            // The chosen file, or nothing, is logged before returning.
            string message = string.Format("Existing custom help document filename: {0}", existingXmlDocument);
            WriteVerbose(message);
            return existingXmlDocument;
        }

        /// <summary>
        /// Helper function for GetHelpMaml.
        /// </summary>
        /// <param name="cultureName"></param>
        /// <param name="moduleLocation"></param>
        /// <returns></returns>
        private string GetHelpPathForCultureUI(string cultureName, string moduleLocation)
        {
            // The path is module folder, then culture folder, then the provider's HelpFile name.
            return Path.Combine(Path.Combine(moduleLocation, cultureName), this.ProviderInfo.HelpFile);
        }

        /// <summary>
        /// Helper function for GetHelpMaml.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="categoryname"></param>
        /// <param name="verb"></param>
        /// <param name="noun"></param>
        /// <returns></returns>
        private string GetHelpMaml(
            XmlDocument document, string categoryname, string verb, string noun)
        {
            // There is only one node for multiple namespaces. Do not need to worry about
            // which node just grab the first one that exists from either author's document
            // image or developer document image.

            XmlNamespaceManager nsMgr = new XmlNamespaceManager(document.NameTable);
            // The MAML command namespace must be registered so the command: prefix in the query
            // resolves.
            nsMgr.AddNamespace("command", "http://schemas.microsoft.com/maml/dev/command/2004/10");

            // Select the node from either authoring style of help or the developer style of help.

            string xpathQuery =
                String.Format(@"/helpItems/providerHelp/CmdletHelpPaths/CmdletHelpPath[@ID='{0}']/command:command[ ./command:details[ (command:verb='{1}') and (command:noun='{2}') ] ]",
                categoryname, verb, noun);

            XmlNode commandNode = null;

            try
            {
                // The name is inserted into the XPath text without escaping. A name containing an
                // apostrophe gives an invalid expression, which the catch turns into "".
                commandNode = document.SelectSingleNode(xpathQuery, nsMgr);
            }
            catch (System.Xml.XPath.XPathException)
            {
                // Not a valid XML node. Return empty string.
                return String.Empty;
            }

            // No matching CmdletHelpPath/command pair also gives "".
            if (commandNode == null)
            {
                return String.Empty;
            }

            // Return the cmdlet help information.
            return commandNode.OuterXml;
        }

        /// <summary>
        /// Check values using SMI return to display meaningful errors.
        /// </summary>
        /// <param name="cbRes1"></param>

        private void ShowSMIResponse4ChangePassword(int cbRes1)
        {
            // Maps the password-change result codes 2 and 3 to specific warnings; every other code
            // gets a generic one.
            switch (cbRes1)
            {
                case 2:
                    WriteWarning("Old password is not correct.");
                    break;
                case 3:
                    WriteWarning("Password not changed, new password does not meet criteria.");
                    break;
                default:
                    WriteWarning("Unknown error occured with Password operation.");
                    break;
            }
        }

        private void ShowSMIResponse4ChangeHDDPassword(int cbRes1)
        {
            // Unlike the other handlers, this one puts the text in errorMessage, so SetItem's
            // following WriteError shows the HDD-specific reason.
            string displayerror = string.Empty;
            switch (cbRes1)
            {
                case 1:
                    displayerror = "Invalid HDD Handle.";
                    break;
                case 2:
                    displayerror = "Interface unavailable.";
                    break;
                case 3:
                    displayerror = "Old password is not correct.";
                    break;
                case 4:
                    displayerror = "Admin password is not correct.";
                    break;
                case 5:
                    displayerror = "New password is malformed.";
                    break;
                case 6:
                    displayerror = "Password cannot be deleted.";
                    break;
                case 7:
                    displayerror = "HDD not present.";
                    break;
                case 8:
                    displayerror = "Unable to set password; Maximum Security Mode (Secure Erase) unavailable.";
                    break;
                default:
                    displayerror = "Unknown error occured with Password operation.";
                    break;
            }
            // This replaces the status text that HasBIOSIntfReturnedError stored earlier.
            errorMessage = displayerror;
        }

        private void ShowSMIResponse4GetUEFIBootPaths(int cbRes1)
        {
            // Code 1 has its own warning; every other code gets a generic one.
            switch (cbRes1)
            {
                case 1:
                    WriteWarning("Non-existent boot list requestred.");
                    break;
                default:
                    WriteWarning("Unknown error occured with Password operation.");
                    break;
            }
        }
        private void ShowSMIResponse4BootSequence(int cbRes1)
        {
            // Codes 1 and 2 have specific warnings; other codes get a generic one.
            switch (cbRes1)
            {
                case 1:
                    WriteWarning("Non-existent boot list requested\n.");
                    break;
                case 2:
                    WriteWarning("Index in the array not recognized\n.");
                    break;
                default:
                    WriteWarning("Unknown error occured with Bootsequence operation\n.");
                    break;
            }
        }


        /// <summary>
        /// Process response numbers.
        /// </summary>
        /// <param name="cbClass"></param>
        /// <param name="cbSelect"></param>
        /// <param name="cbRes1"></param>
        private void ProcessResponseNumbers(ushort cbClass, ushort cbSelect, int cbRes1)
        {
            /// <summary>
            /// Common querry format - all HAPI error send that number back
            /// </summary>
            if (cbRes1 == 0 || cbRes1 == -1 || 
                cbRes1 == -2 || cbRes1 == -3 || 
                cbRes1 == -5 || cbRes1 == -6 
                || cbRes1 == -7)
            {
                // Common codes are only logged verbosely by ShowSMIResponseCommon, without looking
                // at class and select.
                ShowSMIResponseCommon(cbRes1);
                return;
            }
            // && binds tighter than ||, so this matches class 9 or 10 with select 5. Pairs not
            // listed below get no extra message.
            if (cbClass == 9 && cbSelect == 5 || (cbClass == 10 && cbSelect == 5))
            {
                ShowSMIResponse4ChangePassword(cbRes1);
            }
            else if (cbClass == 3 && cbSelect == 12)
            {
                ShowSMIResponse4BootSequence(cbRes1);
            }
            else if (cbClass == 3 && cbSelect == 11)
            {
                ShowSMIResponse4GetUEFIBootPaths(cbRes1);
            }
            else if (cbClass == 10 && cbSelect == 14)
            {
                ShowSMIResponse4ChangeHDDPassword(cbRes1);
            }
        }
        ///
        /// <summary>
        /// Return bool if pre-HAPI error.
        /// </summary>
        /// <param name="cbRes1"></param>
        private bool IsPreHapiError(int cbRes1)
        {
            // Codes at or above DSMB_Warning_Error_base put their DSMBErrorCodes text in
            // errorMessage and count as an error.
            if (cbRes1 >= DSMBErrorCodes.DSMB_Warning_Error_base)
            {
                errorMessage = DSMBErrorCodes.ToString(cbRes1);
                return true;
            }
            else
                return false;
        }
        private bool HasBIOSIntfReturnedError(int status)
        {
            // errorMessage is overwritten even on success, so callers must read it right after a
            // failing call.
            errorMessage = BiosIntfStatus.ToString(status);

            // Only SUCCESS and XML_SUCCESS count as success; every other status, including unknown
            // ones, is an error.
            switch (status)
            {            
                case BiosIntfStatus.SUCCESS:
                case BiosIntfStatus.XML_SUCCESS:
                    return false;
                default:
                   return true;
            }
        }
        /// <summary>
        /// Check if new password is in range.
        /// </summary>
        /// <param name="displayname"></param>
        /// <param name="valueToSet"></param>

        private bool IsNewPasswordinRange(string displayname, string valueToSet)
        {
            // Admin and System limits come from the wrapper; 0/0 means the password type is not
            // supported. HDD limits are fixed at 1–32.
            uint MinUserPwdLength = 0,
                MaxUserPwdLength = 0,
                MinAdminPwdLength = 0,
                MaxAdminPwdLength = 0;

            // HDD passwords are bounded by these fixed numbers, not by a wrapper query.
            uint MinHDDPwdLength = 1;
            uint MaxHDDPwdLength = 32;

            bool validLength = true;
            // The drive check runs before the wrapper is queried.
            TorritixSmbiosDriveInfo di = GetRequiredDriveInfo();
            if (string.Equals(displayname, ADMINPASSWORD))
            {
                di.ManagedWrapper.GetAdminPwdLengthRange(ref MinAdminPwdLength, ref MaxAdminPwdLength);
                // Both limits at zero means the platform does not support this password type.
                if (MaxAdminPwdLength == 0 && MinAdminPwdLength == 0)
                {
                    errorMessage = string.Format("Admin Password Not Supported on the Platform.");
                    return false;
                }
                // Bounds are inclusive: with an admin range of 4–32, "abc" fails and "abcd"
                // passes.
                if (valueToSet.Length < MinAdminPwdLength || valueToSet.Length > MaxAdminPwdLength)
                {
                    errorMessage = string.Format("Admin Password must contain minimum " + MinAdminPwdLength + ", and maximum " + MaxAdminPwdLength + " characters.");
                    validLength = false;
                }

            }
            else if (string.Equals(displayname, SYSTEMPASSWORD))
            {
                di.ManagedWrapper.GetUserPwdLengthRange(ref MinUserPwdLength, ref MaxUserPwdLength);
                if (MaxUserPwdLength == 0 && MinUserPwdLength == 0)
                {
                    errorMessage = string.Format("System Password Not Supported on the Platform.");
                    return false;
                }
                if (valueToSet.Length < MinUserPwdLength || valueToSet.Length > MaxUserPwdLength)
                {

                    errorMessage = string.Format("System Password must contain minimum " + MinUserPwdLength + ", and maximum " + MaxUserPwdLength + " characters.");
                    validLength = false;
                }
            }

            else if (string.Equals(displayname.ToLower(), HDDPASSWORD))
            {
                // The HDD name is compared after lowering, unlike the exact-case Admin and System
                // comparisons.
                if (valueToSet.Length < MinHDDPwdLength || valueToSet.Length > MaxHDDPwdLength)
                {

                    errorMessage = string.Format("HDD Password must contain minimum " + MinHDDPwdLength + ", and maximum " + MaxHDDPwdLength + " characters.");
                    validLength = false;
                }
            }

            else
            {
                // An unrecognised display name sets this message but still returns true, so
                // SetItem goes on to the printable-character check.
                errorMessage = "Unknown password name";
            }
            return validLength;
        }

        private void ShowSMIResponseCommon(int returnCode)
        {
            // Each known code is logged verbosely; msg is not passed to the caller.
            string msg = "";
            switch (returnCode)
            {
                // ProcessResponseNumbers forwards only 0, -1, -2, -3, -5, -6 and -7, so the
                // int.MinValue case is not reached from that path.
                case int.MinValue:
                    msg = "BIOS is busy and cannot perform the requested task. Retry the call a minimum of 5 ms later.";
                    WriteVerbose(msg);
                    break;
                case -1:
                    msg = "The SMI call to BIOS ended in error.";
                    WriteVerbose(msg);
                    break;
                case -2:
                    msg = "The SMI call is not supported by the BIOS on the system!";
                    WriteVerbose(msg);
                    break;
                case -3:
                    msg = "The SMI call did not initiate.";
                    // For -3, the verbose line uses different text from msg.
                    WriteVerbose("The function (SMI) did not execute!");
                    break;
                case -5:
                    msg = "The output buffer used by the SMI was not properly formatted!";
                    WriteVerbose(msg);
                    break;
                case -6:
                    msg = "The output buffer used by the SMI was not large enough!";
                    WriteVerbose(msg);
                    break;
                case -7:
                    msg = "Invalid security key!";
                    WriteVerbose(msg);
                    break;
            }
        }

        /// <summary>
        /// Internal function for GetProviderAssemblyPath
        /// </summary>
        /// <param name="providerInfo"></param>
        /// <returns></returns>
        private static string GetProviderAssemblyPath(ProviderInfo providerInfo)
        {
            // Returns the directory of the assembly that implements the provider, or null if the
            // info or its type is missing.
            if (providerInfo == null)
            {
                return null;
            }

            if (providerInfo.ImplementingType == null)
            {
                return null;
            }

            // GetDirectoryName gives the folder, not the file path.
            string assemblyLocation = System.IO.Path.GetDirectoryName(providerInfo.ImplementingType.Assembly.Location);

            return assemblyLocation;
        }
        /// <summary>
        /// Internal function helper for PathIsDrive
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool PathIsDrive(string path)
        {
            // The drive check runs first; a foreign drive throws.
            TorritixSmbiosDriveInfo di = GetRequiredDriveInfo();
            // '/' is turned into the backslash before the root is stripped.
            path = path.Replace("/", pathSeparator);
            // A path that is empty after removing the root, or the root plus a separator, is the
            // drive root. "TorritixSmbios:\" and the empty string both count. Replace removes
            // every occurrence, not just a prefix.
            if (string.IsNullOrEmpty(path.Replace(di.Root, "")) ||
                string.IsNullOrEmpty(path.Replace(di.Root + pathSeparator, "")))
            {

                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        ///  Checks whether the category exists among main or sub categories.
        /// </summary>
        /// <param name="categoryName"></param>
        /// <returns></returns>
        private bool IsCategoryValid(string categoryName, out string categorydisplayname)
        {
            // Main categories are searched first, then sub categories, both by display title
            // ignoring case. The stored spelling is returned in categorydisplayname.
            ConfigDataConfigDataEntryFormSetFormConfigItem[] catHeaders = GetMainCategoriesfromXML();
            bool found = false;
            categorydisplayname = string.Empty;

            string title = string.Empty;

            foreach (ConfigDataConfigDataEntryFormSetFormConfigItem item in catHeaders)
            {
                for (int i = 0; i < item.Items.Length; i++)
                {
                    if (item.ItemsElementName[i] == ItemsChoiceType1.DisplayName)
                    {
                        title = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)item.Items[i]).Value;
                        if (title.Equals(categoryName, StringComparison.OrdinalIgnoreCase))
                        {
                            categorydisplayname = title;
                            found = true;
                            return found;
                        }
                    }
                }
            }

            /// <summary>
            /// Cover sub categories also-this is needed for Pin type categories,
            /// whose category would be "HostBasedVerificationSetup" but must be
            /// callable from "TBTPinSetup"
            /// </summary>
            ConfigDataConfigDataEntryFormSetFormConfigItem[] subCategories = GetSubCategoriesfromXML();
            // Sub categories are FormReference items in the non-main forms, found by
            // GetSubCategoriesfromXML.
            foreach (ConfigDataConfigDataEntryFormSetFormConfigItem item in subCategories)
            {
                for (int i = 0; i < item.Items.Length; i++)
                {
                    if (item.ItemsElementName[i] == ItemsChoiceType1.DisplayName)
                    {
                        title = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)item.Items[i]).Value;
                        if (title.Equals(categoryName, StringComparison.OrdinalIgnoreCase))
                        {
                            categorydisplayname = title;
                            found = true;
                            return found;
                        }
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// Check if attribute is valid.
        /// </summary>
        /// <param name="categoryName"></param>
        /// <param name="attributeName"></param>
        /// <param name="attributedisplayName"></param>
        /// <returns>True if matched otherwise false</returns>
        private bool IsAttributeValid(string categoryName, ref string attributeName, out string attributedisplayName)
        {
            // Matches an attribute in its category by Name, AliasName or DisplayName, with or
            // without spaces. On a match, attributeName is replaced by the Name or alias that was
            // read before DisplayName.
            ConfigDataConfigDataEntryFormSetForm form = GetCategoryForm(categoryName);
            bool found = false;
            attributedisplayName = string.Empty;
            if (form == null)
            {
                return found;
            }

            if (form.ConfigItem == null)
            {
                return found;
            }

            // The comparison runs only when the DisplayName element is reached, so Name or
            // AliasName must come earlier in the item to be compared.
            foreach (var cfgitem in form.ConfigItem)
            {

                string _displayName = string.Empty;
                string _aliasName = string.Empty;
                for (int i = 0; i < cfgitem.Items.Length; i++)
                {
                    // Name and AliasName both write _aliasName, so whichever appears later before
                    // DisplayName is the one compared and returned.
                    if (cfgitem.ItemsElementName[i] == ItemsChoiceType1.Name)
                    {
                        _aliasName = (string)cfgitem.Items[i];
                    }
                    else if (cfgitem.ItemsElementName[i] == ItemsChoiceType1.AliasName)
                    {
                        _aliasName = (string)cfgitem.Items[i];
                    }
                    else if (cfgitem.ItemsElementName[i] == ItemsChoiceType1.DisplayName)
                    {
                        _displayName = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)cfgitem.Items[i]).Value;
                        // Space-free forms let "adminpassword" match "Admin Password".
                        string aliasName2 = _aliasName.Replace(" ", "");
                        string displayName2 = _displayName.Replace(" ", "");
                        if (string.Equals(attributeName, _aliasName, StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(attributeName, aliasName2, StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(attributeName, _displayName, StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(attributeName, displayName2, StringComparison.OrdinalIgnoreCase))
                        {
                            attributeName = _aliasName;
                            attributedisplayName = _displayName;
                            found = true;
                            return found;
                        }
                    }
                }
            }
            return found;

        }

        /// <summary>
        /// Get string,PossibleValues objects for Peak Shift Days
        /// </summary>
        /// <param name="categoryname"></param>
        /// <param name="displayname"></param>
        /// <returns></returns>
        /// 

        private PeakShiftDayConfig[] GetPeakShiftDays(string categoryname, string displayname)
        {
            // The wrapper returns seven days of four values each, read by position in the order
            // day, start, end, charge start. Fewer than 28 entries throws
            // ArgumentOutOfRangeException.
            List<KeyValuePair<string, string>> namevalues = new List<KeyValuePair<string, string>>();
            TorritixSmbiosDriveInfo di = GetRequiredDriveInfo();
            di.ManagedWrapper.GetNameValues(categoryname, displayname, namevalues);

            List<PeakShiftDayConfig> _days = new List<PeakShiftDayConfig>();

            int parserindx = 0;

            // Seven days are always built, whatever the keys say.
            for (int day = 0; day < 7; day++)
            {
                PeakShiftDayConfig curdayconfig = new PeakShiftDayConfig();

                curdayconfig.Day = namevalues[parserindx].Value;
                parserindx++;

                curdayconfig.StartTime = namevalues[parserindx].Value;
                parserindx++;

                curdayconfig.EndTime = namevalues[parserindx].Value;
                parserindx++;

                curdayconfig.ChargeStartTime = namevalues[parserindx].Value;
                parserindx++;


                _days.Add(curdayconfig);

            }

            return _days.ToArray();
        }

        /// <summary>
        /// Get string,PossibleValues objects for Advanced Battery
        /// </summary>
        /// <param name="categoryname"></param>
        /// <param name="displayname"></param>
        /// <returns></returns>
        /// 

        private AdvBatteryDayConfig[] GetAdvancedBatteryDays(string categoryname, string displayname)
        {
            // The same positional layout as peak shift, with three values per day (day, beginning,
            // work period), so 21 entries are expected.
            List<KeyValuePair<string, string>> namevalues = new List<KeyValuePair<string, string>>();
            TorritixSmbiosDriveInfo di = GetRequiredDriveInfo();
            di.ManagedWrapper.GetNameValues(categoryname, displayname, namevalues);

            List<AdvBatteryDayConfig> _days = new List<AdvBatteryDayConfig>();

            int parserindx = 0;

            // Seven days are always built.
            for (int day = 0; day < 7; day++)
            {
                AdvBatteryDayConfig curdayconfig = new AdvBatteryDayConfig();

                curdayconfig.Day = namevalues[parserindx].Value;
                parserindx++;

                curdayconfig.BeginningOfDay = namevalues[parserindx].Value;
                parserindx++;

                curdayconfig.WorkPeriod = namevalues[parserindx].Value;
                parserindx++;

                _days.Add(curdayconfig);

            }

            return _days.ToArray();
        }

        /// <summary>
        /// Get string,PossibleValues objects for HDDsInfo
        /// </summary>
        /// <param name="categoryname"></param>
        /// <param name="displayname"></param>
        /// <returns></returns>
        /// 

        private HDDInfo[] GetHDDs(string categoryname, string displayname)
        {
            // Returns an empty array with a warning if the wrapper reports no drives; otherwise
            // builds one HDDInfo per drive from blocks of eight name/value pairs.
            List<HDDInfo> hddinfo = new List<HDDInfo>();
            TorritixSmbiosDriveInfo di = GetRequiredDriveInfo();
            List<KeyValuePair<uint, string>> Handledata = new List<KeyValuePair<uint, string>>();
            List<KeyValuePair<uint, string>> HDDLockStates = new List<KeyValuePair<uint, string>>();
            // Both lists are filled by the wrapper; their combined count sets how many blocks are
            // read.
            di.ManagedWrapper.GetHDDHandles(Handledata, HDDLockStates);

            if (Handledata.Count == 0 && HDDLockStates.Count == 0)
            {
                WriteDebug("HDD functions not supported by the BIOS interface.");
                WriteWarning("No HDD found.");
                return hddinfo.ToArray();
            }

            List<KeyValuePair<string, string>> namevalues = new List<KeyValuePair<string, string>>();
            // namevalues must hold eight entries per block for the positional reads below.
            di.ManagedWrapper.GetNameValues(categoryname, displayname, namevalues);
            string hddName = string.Empty;
            string present = string.Empty;
            string pwdProtected = string.Empty;
            string pendingRestart = string.Empty;
            string adminOnlychange = string.Empty;
            string SecureEraseSupported = "";
            string SecureEraseEnabled = "";


            // n is the sum of both list counts, and p is the fixed block size. Two drives means
            // entries 0–7 and 8–15.
            int n = Handledata.Count + HDDLockStates.Count;
            int p = 8;
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < p; j++)
                {
                    // Keys are matched by name within a block, so their order inside the block
                    // does not matter.
                    KeyValuePair<string, string> pair = namevalues[j + (i * p)];
                    
                    // Field variables are not reset between blocks, so a key missing from one
                    // block keeps the previous drive's value.
                    if (pair.Key.Equals("HDDName", StringComparison.OrdinalIgnoreCase))
                    {
                        hddName = pair.Value;

                    }
                    else if (pair.Key.Equals("Present", StringComparison.OrdinalIgnoreCase))
                    {
                        present = pair.Value;
                    }
                    else if (pair.Key.Equals("PwdProtected", StringComparison.OrdinalIgnoreCase))
                    {
                        pwdProtected = pair.Value;
                    }
                    else if (pair.Key.Equals("PendingRestart", StringComparison.OrdinalIgnoreCase))
                    {
                        pendingRestart = pair.Value;
                    }
                    else if (pair.Key.Equals("AdminOnlychange", StringComparison.OrdinalIgnoreCase))
                    {
                        adminOnlychange = pair.Value;
                    }
                    else if (pair.Key.Equals("SecureEraseSupported", StringComparison.OrdinalIgnoreCase))
                    {
                        SecureEraseSupported = pair.Value;
                    }
                    else if (pair.Key.Equals("SecureEraseEnabled", StringComparison.OrdinalIgnoreCase))
                    {
                        SecureEraseEnabled = pair.Value;
                    }
                    // The last entry of each block creates that drive's record with its block
                    // index as identifier.
                    if (j == 7)
                    {
                        HDDInfo temphddinfo =
                            new HDDInfo(i, hddName, present, pwdProtected, pendingRestart, adminOnlychange, SecureEraseSupported, SecureEraseEnabled);

                        hddinfo.Add(temphddinfo);
                    }

                }
            }
            return hddinfo.ToArray();
        }

        private BootDevice[] GetBootSequence(string categoryname, string displayname)
        {
            // Each line from GetBootOrder is tab-separated: device name, active flag, device
            // number, short form. Missing trailing fields default to "NA" and 255.
            List<string> lines = new List<string>();
            TorritixSmbiosDriveInfo di = GetRequiredDriveInfo();

            // GetBootOrder fills the list from the category and display name.
            di.ManagedWrapper.GetBootOrder(categoryname, displayname, lines);

            // Tabs separate fields within each line returned by the wrapper.
            char delimiter = '\t';
            List<BootDevice> _boots = new List<BootDevice>();

            /// <summary>
            ///arr[0] is the Device name
            ///arr[1] is Bootsequence
            ///arr[2] is Active OR Bootoption
            ///arr[3] is ShortForm
            /// </summary>
            string customDevicename = "some boot device";
            string isActive = "NA";
            string activeBootListOption = "NA";
            byte destDeviceindx = 255;

            // Each line becomes one BootDevice, in the order returned.
            foreach (string data in lines)
            {
                string[] arr = data.Split(delimiter);
                if (arr.Length != 0)
                {
                    // Defaults are reset on every line so that a short line does not inherit the
                    // previous one's fields.
                    destDeviceindx = 0xFF;
                    isActive = "NA";
                    activeBootListOption = "NA";
                    customDevicename = "some boot device";

                    // A line with more than four fields matches no case and keeps all defaults.
                    switch (arr.Length)
                    {
                        case 1:
                            customDevicename = arr[0];
                            break;
                        case 2:
                            customDevicename = arr[0];
                            isActive = arr[1];
                            break;
                        case 3:
                            customDevicename = arr[0];
                            isActive = arr[1];

                            // A device number that does not fit in a byte becomes 255 and produces
                            // a warning.
                            if (!byte.TryParse(arr[2], out destDeviceindx))
                            {
                                destDeviceindx = 0xFF;
                                string customMessage = string.Format("Error: bootdevice {0} for device {1} received from BIOS is invalid.", destDeviceindx, arr[0]);
                                WriteWarning(customMessage);
                            }
                            break;
                        case 4:
                            customDevicename = arr[0];
                            isActive = arr[1];

                            if (!byte.TryParse(arr[2], out destDeviceindx))
                            {
                                destDeviceindx = 0xFF;
                                string customMessage = string.Format("Error: bootdevice {0} for device {1} received from BIOS is invalid.", destDeviceindx, arr[0]);
                                WriteWarning(customMessage);
                            }
                            activeBootListOption = arr[3];
                            break;
                    }
                    // Each BootDevice combines the parsed or default values.
                    BootDevice curbootdevice = new BootDevice()
                    {
                        DeviceNumber = destDeviceindx,
                        IsActive = isActive,
                        DeviceName = customDevicename,
                        ShortForm = activeBootListOption

                    };
                    _boots.Add(curbootdevice);
                }
            }
            // An empty boot list only produces a verbose note.
            if (_boots.Count == 0)
            {
                string Message =
                    "Current bootlist does not have any boot path.";
                WriteVerbose(Message);
            }

            return _boots.ToArray();
        }

        /// <summary>        
        ///Gets the category discovered from the XML file.
        /// <param name="categoryName"> 
        /// categoryName to be fetched from XML</param>
        /// </summary>
        /// <returns>Configdata data of type Form</returns>
        private ConfigDataConfigDataEntryFormSetForm GetCategoryfromXML(
            string categoryName)
        {
            // Matches by the form's internal Title, unlike GetCategoryForm, which matches
            // DisplayTitle.
            TorritixSmbiosDriveInfo di = GetRequiredDriveInfo();
            foreach (
                    ConfigDataConfigDataEntryFormSetForm form in
                        di.cfgdata.ConfigDataEntry.FormSet.Form)
            {
                if (string.Equals(categoryName, form.Title, StringComparison.OrdinalIgnoreCase))
                {
                    return form;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets a SmbiosCategory instance from the ConfigitemXML configItem.
        /// </summary>
        /// <param name="cfgitem"></param>
        /// <returns> SmbiosCategory,title,help</returns>
        private SmbiosCategory ConstructSmbiosCategoryfromConfigItem(ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem)
        {
            // Builds a category from the DisplayName and Help elements; a missing element leaves
            // its field empty.
            string title = string.Empty;
            string help = string.Empty;
            for (int i = 0; i < cfgitem.Items.Length; i++)
            {
                if (cfgitem.ItemsElementName[i] == ItemsChoiceType1.DisplayName)
                {
                    title = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)cfgitem.Items[i]).Value;
                }
                else if (cfgitem.ItemsElementName[i] == ItemsChoiceType1.Help)
                {
                    help = ((ConfigDataConfigDataEntryFormSetFormConfigItemHelp)cfgitem.Items[i]).Value;
                }
            }
            return new SmbiosCategory(title, help);
        }


        private object ConstructAttributeObject(string categoryName, ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem)
        {
            // Central builder for one attribute. It applies the UEFI, token and dependency rules,
            // then returns an ordered-list wrapper or a SmbiosAttribute, or null when the
            // attribute should not be shown.
            TorritixSmbiosDriveInfo di = GetRequiredDriveInfo();

            // BootSequence on a non-UEFI platform gets a warning and null, and callers skip the
            // output.
            if (categoryName.Equals("BootSequence", StringComparison.OrdinalIgnoreCase))
            {
                bool isUefiCapable = true;
                di.ManagedWrapper.IsPlatformUefiCapable(ref isUefiCapable);
                if (!isUefiCapable)
                {
                    string warnmsg = "This platform is not UEFI capable, hence UEFI boot lists are not supported.";
                    WriteWarning(warnmsg);
                    return null;
                }                
            }

            List<string> pv = new List<string>();
            List<string> unsupportedpv = new List<string>();
            string attributeType = cfgitem.Type;

            // ExtractFields reads the config item after DriveInfo is set.
            Attribute curattribute = new Attribute(cfgitem);

            curattribute.DriveInfo = di;

            curattribute.ExtractFields();

            // Although named displayname, this holds the config Name. It is used for wrapper calls
            // and to choose the ordered-list type.
            string displayname = curattribute.Name;

            // Names hidden by the token flags return null without a message.
            if (!AcRcvry_MultiCore_Handler(displayname))
            {

                return null;
            }

            string help = curattribute.Help;
           

            // The output shows the internal possible values, and their unsupported counterparts.
            pv = curattribute.PossibleValuesInternal;
            unsupportedpv = curattribute.UnsupportedPossibleValuesInternal;

            #region Additional Feature-If dependency mentioned in the attribute then read the value

            // A ReadonlyIfNot dependency hides the attribute unless the named attribute holds the
            // required value.
            Dependency depnotfit = curattribute.DependencyReadOnlyIfNot;

            if (depnotfit.deptype == DependencyType.ReadonlyIfNot)
            {
                string srequiredAttName = depnotfit.attname;
                string srequiredAttValue = depnotfit.attvalue;

                string tempVal = string.Empty;
                di.ManagedWrapper.GetCurrentValue(
                     categoryName, srequiredAttName, out tempVal);
                // Spaces are removed from the current value before comparing, ignoring case.
                tempVal = tempVal.Replace(" ", "");
                if (!tempVal.Equals(srequiredAttValue, StringComparison.OrdinalIgnoreCase))
                {
                    string customMessage = string.Format("Attribute {0, -15} is not shown because its dependecy criteria {1}={2} is not met.", displayname, srequiredAttName, srequiredAttValue);
                    WriteVerbose(customMessage);
                    return null;
                }
            }
            #endregion

            string value = string.Empty;
            // Ordered lists are built by lowered Name: peak shift, advanced battery and HDD info
            // each have their own builder, and every other name is a boot sequence.
            if (attributeType.Equals("OrderedList", StringComparison.OrdinalIgnoreCase))
            {

                /// <summary>
                /// ordered lists
                /// </summary>

                if (displayname.ToLower() == "peakshiftdayconfiguration")
                {
                    #region DebugInfo
                    /// <summary>
                    /// peakshiftdayconfiguration
                    /// </summary>
                    #endregion
                    PeakShiftDayConfig[] days;
                    // Reads seven days from the wrapper; the PLDM column says "No" or "NA".
                    days = GetPeakShiftDays(categoryName, displayname);


                    // The wrapper object holds the name, help, display name and PLDM marker.
                    PeakShiftConfiguration pcfg = new PeakShiftConfiguration(
                        displayname, help, curattribute.DisplayName, (di.AttributeUsingPLDM != null) ? "No" : "NA");
                    pcfg.CurrentValue = days;
                    return pcfg;
                }

                else if (displayname.ToLower() == "advancedbatterychargeconfiguration")
                {
                    #region DebugInfo
                    /// <summary>
                    ///Advancedbatterychargeconfiguration
                    /// </summary>
                    #endregion
                    AdvBatteryDayConfig[] cfgdays;
                    cfgdays = GetAdvancedBatteryDays(categoryName, displayname);


                    AdvancedBatteryConfiguration pcfg = new AdvancedBatteryConfiguration(
                        displayname, help, curattribute.DisplayName, (di.AttributeUsingPLDM != null) ? "No" : "NA");
                    pcfg.CurrentValue = cfgdays;
                    return pcfg;
                }
                else if (displayname.ToLower() == "hddinfo")
                {                    

                    // Drive information comes from GetHDDs, which may return an empty array with a
                    // warning.
                    HDDInfo[] hinfo = GetHDDs(categoryName, displayname);

                    HDDsInfo cfgHDDInfo = new HDDsInfo(displayname, help, curattribute.DisplayName,
                        (di.AttributeUsingPLDM != null) ? "No" : "NA");
                    cfgHDDInfo.CurrentValue = hinfo;
                    return cfgHDDInfo;
                }
                else
                {
                    #region DebugInfo
                    /// <summary>
                    /// Get Activebootlist/postenabledlist/preenabledlist/configtag/HDDInfo/restorationcomplete
                    /// </summary>  
                    #endregion
                    BootDevice[] bootdevseq;
                    // The boot list is read through GetBootSequence.
                    bootdevseq = GetBootSequence(categoryName, displayname);


                    BootDeviceSequence bootdevicesequence = new BootDeviceSequence(displayname, help, curattribute.DisplayName,
                        (di.AttributeUsingPLDM != null) ? "No" : "NA");
                    bootdevicesequence.CurrentValue = bootdevseq;
                    return bootdevicesequence;
                }
            }
            else
            {
                
                // Passwords are never read back; the value is always empty.
                if (attributeType.Equals("Password", StringComparison.OrdinalIgnoreCase))
                {
                    value = string.Empty;
                }
                else
                {
                    // Other scalars are read through GetCurrentValue with the category and the
                    // Name.
                    di.ManagedWrapper.GetCurrentValue(categoryName, displayname, out value);
                }
                // "NA" means the drive has no PLDM list, "Yes" that the Name is in the list (exact
                // case), and "No" otherwise.
                string setbyPLDM = "NA";
                if (di.AttributeUsingPLDM != null)
                {
                    if (di.AttributeUsingPLDM.Find(x => x.Equals(displayname)) == displayname)
                    {
                        setbyPLDM = "Yes";
                    }
                    else
                    {
                        setbyPLDM = "No";
                    }
                }

                /// Swap Possible value:Displaysetting with Internaltokenvalue:Displaysetting
                if (setbyPLDM=="No" || (setbyPLDM=="NA"))
                {
                    // Outside PLDM, a current value equal to a display value (ignoring case) is
                    // replaced by the internal value at the same index. Display [A, B] with
                    // internal [x, y] and current "b" gives "y", so both lists must share order
                    // and length.
                    if (value != string.Empty)
                    {
                        // i tracks the position in the display list to pick the matching internal
                        // value.
                        int i = 0;
                        foreach (string strtemp in curattribute.PossibleValuesDisplay)
                        {
                            if (strtemp.Equals(value, StringComparison.OrdinalIgnoreCase))
                            {
                                value = curattribute.PossibleValuesInternal[i];
                                break;
                            }
                            i++;
                        }
                    }
                }
                // The help text and both possible-value lists travel with the object.
                return new SmbiosAttribute(displayname, value, curattribute.DisplayName,
                    setbyPLDM, pv, unsupportedpv, help);
            }
        }

        /// <summary>        
        ///Gets the MainCategories
        /// </summary>
        /// <returns>Configdata data of type string</returns>
        private ConfigDataConfigDataEntryFormSetFormConfigItem[] GetMainCategoriesfromXML()
        {
            // Main categories are the config items of the form titled SysBiosSettingsForm; null if
            // that form is absent.
            TorritixSmbiosDriveInfo di = GetRequiredDriveInfo();
            foreach (
                    ConfigDataConfigDataEntryFormSetForm form in
                        di.cfgdata.ConfigDataEntry.FormSet.Form)
            {
                // The Title comparison ignores case.
                if (string.Equals(form.Title, "SysBiosSettingsForm", StringComparison.OrdinalIgnoreCase)) 
                {
                    return form.ConfigItem;
                }
            }
            return null;
        }
        
        /// <summary>        
        ///Gets the SubCategories
        /// </summary>
        /// <returns>Configdata data of type string</returns>
        private ConfigDataConfigDataEntryFormSetFormConfigItem[] GetSubCategoriesfromXML()
        {
            // Every FormReference item from a form other than SysBiosSettingsForm is a sub
            // category; forms without items are skipped.
            TorritixSmbiosDriveInfo di = GetRequiredDriveInfo();
            List<ConfigDataConfigDataEntryFormSetFormConfigItem> categories =
                new List<ConfigDataConfigDataEntryFormSetFormConfigItem>();
            foreach (
                    ConfigDataConfigDataEntryFormSetForm form in
                        di.cfgdata.ConfigDataEntry.FormSet.Form)
            {
                // Forms with a null ConfigItem are skipped, so the result is never null, only
                // empty.
                if (!string.Equals(form.Title, "SysBiosSettingsForm", StringComparison.OrdinalIgnoreCase) && form.ConfigItem != null)
                {
                    foreach (var cfgitem in form.ConfigItem)
                    {
                        // Type matching ignores case.
                        if (cfgitem.Type.Equals("FormReference", StringComparison.OrdinalIgnoreCase))
                        {
                            categories.Add(cfgitem);
                        }
                    }
                }
            }
            return categories.ToArray();
        }

        /// <summary>
        /// Collects the Value entries of every ValueStruct in order. These are the internal
        /// possible values, which NewDrive compares with the BIOS list.
        /// </summary>
        private void GetPossibleInternalValues(ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem, List<string> pv)
        {
            // ItemsElementName and Items are parallel arrays, so the tag at index i describes the
            // value at i.
            for (int i = 0; i < cfgitem.Items.Length; i++)
            {
                if (cfgitem.ItemsElementName[i] == ItemsChoiceType1.ValueStruct)
                {
                    ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct iv = (ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct)cfgitem.Items[i];
                    for (int j = 0; j < iv.Items.Length; j++)
                    {
                        // Only Value entries are taken; DisplayValue entries are ignored here.
                        if (iv.ItemsElementName[j] == ItemsChoiceType.Value)
                        {
                            string ivs = iv.Items[j].ToString();
                            pv.Add(ivs);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same walk as GetPossibleInternalValues, but it collects the DisplayValue text instead.
        /// </summary>
        private void GetPossibleValues(ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem, List<string> pv)
        {
            for (int i = 0; i < cfgitem.Items.Length; i++)
            {
                if (cfgitem.ItemsElementName[i] == ItemsChoiceType1.ValueStruct)
                {
                    ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct iv = (ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct)cfgitem.Items[i];
                    for (int j = 0; j < iv.Items.Length; j++)
                    {
                        // The DisplayValue object's Value field holds the shown text.
                        if (iv.ItemsElementName[j] == ItemsChoiceType.DisplayValue)
                        {
                            string ivs1 = ((ConfigDataConfigDataEntryFormSetFormConfigItemValueStructDisplayValue)iv.Items[j]).Value;
                            pv.Add(ivs1);
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Finds the form whose DisplayTitle matches, ignoring case; null if none.
        /// </summary>
        private ConfigDataConfigDataEntryFormSetForm GetCategoryForm(
                string categoryName)
        {
            // The drive check throws on a foreign drive before forms are read.
            TorritixSmbiosDriveInfo di = GetRequiredDriveInfo();
            foreach (
                ConfigDataConfigDataEntryFormSetForm form in
                    di.cfgdata.ConfigDataEntry.FormSet.Form)
            {
                // DisplayTitle is what users type in paths.
                string title = form.DisplayTitle.Value;
                if (
                    string.Equals(
                        categoryName, title, StringComparison.OrdinalIgnoreCase))
                {
                    return form;
                }
            }
            return null;
        }
        /// <summary>
        /// Finds the config item by DisplayName or Name (with or without spaces), or by AliasName
        /// with aliasNameFound set. errorMessage is set when the category or attribute is missing.
        /// </summary>
        private ConfigDataConfigDataEntryFormSetFormConfigItem GetAttributeConfigItem(
                string categoryName, string attributeName, out bool aliasNameFound)
        {
            // The category must exist and have items; otherwise errorMessage explains which step
            // failed.
            ConfigDataConfigDataEntryFormSetForm form = GetCategoryForm(
                        categoryName);
            // Called only for its check, so a foreign drive throws here too.
            GetRequiredDriveInfo();
            // Reset so that every return path leaves a defined value.
            aliasNameFound = false;
            if (form == null)
            {
                errorMessage = "Category: '" + categoryName + "' does not exist!";
                return null;
            }

            if (form.ConfigItem == null)
            {
                errorMessage = "Category: '" + form.DisplayTitle.Value + "' does not have any supported attributes. ";
                return null;
            }

            foreach (
                    ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem in
                        form.ConfigItem)
            {
                string displayName = string.Empty;
                string titleName = string.Empty;
                string altName = string.Empty;

                for (int j = 0; j < cfgitem.Items.Length; j++)
                {
                    // Stops if the tag array is shorter than Items, so the tag index never goes
                    // out of range.
                    if (j == cfgitem.ItemsElementName.Count())
                        break;


                    // Items hidden by the token flags end their element scan here. DisplayName is
                    // then never reached, so the item can never match.
                    if (cfgitem.ItemsElementName[j] == ItemsChoiceType1.Name)
                    {
                        titleName = (string)cfgitem.Items[j];
                        if (!AcRcvry_MultiCore_Handler(titleName))
                        {
                            break;
                        }
                    }
                    else if (cfgitem.ItemsElementName[j] == ItemsChoiceType1.AliasName)
                    {
                        // The alias is kept so it can be compared when DisplayName is reached.
                        altName = (string)cfgitem.Items[j];
                    }
                    else if (cfgitem.ItemsElementName[j] == ItemsChoiceType1.DisplayName)
                    {
                        // Comparisons run only at DisplayName, so Name and AliasName elements must
                        // come before it.
                        displayName = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)cfgitem.Items[j]).Value;

                        string titleName2 = string.Empty;
                        string displayName2 = string.Empty;
                        string altName2 = string.Empty;
                        // Space-stripped copies are made only for non-empty names, so empty fields
                        // never match a non-empty path segment.
                        if (!string.IsNullOrEmpty(titleName))
                        {
                            titleName2 = titleName.Replace(" ", "");
                        }
                        if (!string.IsNullOrEmpty(displayName))
                        {
                            displayName2 = displayName.Replace(" ", "");
                        }
                        if (!string.IsNullOrEmpty(altName))
                        {
                            altName2 = altName.Replace(" ", "");
                        }

                        // Display and Name matches win over alias matches, and return without
                        // setting aliasNameFound.
                        if (
                        string.Equals(
                            attributeName, displayName, StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(
                            attributeName, displayName2, StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(
                            attributeName, titleName, StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(
                            attributeName, titleName2, StringComparison.OrdinalIgnoreCase)
                        )
                        {
                            #region DebugInfo
                            /// <summary>
                            ///Display name lookup
                            /// </summary>
                            #endregion
                            return cfgitem;
                        }
                        else if (
                       string.Equals(
                            attributeName, altName, StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(
                            attributeName, altName2, StringComparison.OrdinalIgnoreCase)
                        )
                        {
                            #region DebugInfo
                            /// <summary>
                            ///altName lookup
                            /// </summary>
                            #endregion
                            aliasNameFound = true;
                            // An alias match sets aliasNameFound, which makes SetItem swap in the
                            // config Name.
                            return cfgitem;
                        }


                    }
                }
            }
            // No match in the category leaves this message for the caller's error record.
            errorMessage = "Attribute: '" + attributeName + "' does not exist!";
            return null;
        }

        /// <summary>
        /// Builds the SmbiosCategory for Get-Item and Get-ItemProperty; returns null when the title
        /// matches no category.
        /// </summary>
        private SmbiosCategory ConstructSmbiosCategory(string categoryName)
        {
            // Main categories are searched first, sub categories only if no main one matches.
            ConfigDataConfigDataEntryFormSetFormConfigItem[] catHeaders = GetMainCategoriesfromXML();
            bool found = false;

            string title = string.Empty;
            string help = string.Empty;

            foreach (ConfigDataConfigDataEntryFormSetFormConfigItem item in catHeaders)
            {
                // Help is taken from the first Help element after the matching DisplayName in the
                // same item; a Help that comes earlier is not read.
                for (int i = 0; i < item.Items.Length; i++)
                {
                    if (item.ItemsElementName[i] == ItemsChoiceType1.DisplayName)
                    {
                        title = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)item.Items[i]).Value;
                        // The title comparison ignores case, and title keeps the stored spelling
                        // for the result.
                        if (title.Equals(categoryName, StringComparison.OrdinalIgnoreCase))
                        {
                            found = true;
                        }
                    }
                    // Once found, the scan continues only to pick up the Help element.
                    if (found)
                    {
                        if (item.ItemsElementName[i] == ItemsChoiceType1.Help)
                        {
                            help = ((ConfigDataConfigDataEntryFormSetFormConfigItemHelp)item.Items[i]).Value;
                            break;
                        }
                    }
                }
                // The first matching category ends the search.
                if (found)
                {
                    break;
                }
            }

            /// <summary>
            /// Cover sub categories also-this is needed for Pin type categories,
            /// whose category would be "HostBasedVerificationSetup" but must be
            /// callable from "TBTPinSetup"
            /// </summary>

            if (!found)
            {
                // The same search runs over sub categories, with the same Help-after-DisplayName
                // rule.
                ConfigDataConfigDataEntryFormSetFormConfigItem[] subCategories = GetSubCategoriesfromXML();

                foreach (ConfigDataConfigDataEntryFormSetFormConfigItem item in subCategories)
                {
                    for (int i = 0; i < item.Items.Length; i++)
                    {
                        if (item.ItemsElementName[i] == ItemsChoiceType1.DisplayName)
                        {
                            title = ((ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName)item.Items[i]).Value;
                            if (title.Equals(categoryName, StringComparison.OrdinalIgnoreCase))
                            {
                                found = true;
                            }
                        }

                        if (found)
                        {
                            if (item.ItemsElementName[i] == ItemsChoiceType1.Help)
                            {
                                help = ((ConfigDataConfigDataEntryFormSetFormConfigItemHelp)item.Items[i]).Value;
                                break;
                            }
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                }
            }

            // The category object uses the stored spelling and the help text, which may be empty.
            if (found)
            {
                return new SmbiosCategory(title, help);
            }
            else
            {
                return null;
            }
        }



        /// <summary>
        /// Checks path is a category
        /// </summary>
        /// <param name="path"></param>
        /// <param name="categorytitle"></param>
        /// <returns></returns>
        private bool PathIsCategory(string path, out string categorytitle)
        {
            /// <summary>
            /// Extracts category by removin drive:
            /// </summary>            
            path = path.Replace("/", pathSeparator);
            // Everything up to and including the first backslash (the drive part) is dropped, then
            // the rest is chunked. "TorritixSmbios:\\Security" leaves "Security", one chunk, so it
            // is a category.
            path = path.Substring(path.IndexOf("\\") + 1);
            // ChunkPath also strips the root, so relative and qualified paths split the same way.
            string[] pathElements = ChunkPath(path);
            // One chunk is a category. The second Substring changes nothing when the remainder has
            // no backslash.
            if (pathElements.Length == 1)
            {
                path = path.Substring(path.IndexOf("\\") + 1);
                categorytitle = path;
                return true;
            }
            else if (pathElements.Length == 2 && pathElements[1] == "")
            {
                // A trailing separator gives ["Security", ""], which also counts as a category.
                categorytitle = pathElements[0];
                return true;
            }
            // For longer paths the first chunk is still returned, but the path is not a category.
            categorytitle = pathElements[0];
            return false;
        }
        /// <summary>
        /// Determines whether path is an attribute
        /// </summary>
        /// <param name="path"></param>
        /// <param name="categorytitle"></param>
        /// <param name="attributename"></param>
        /// <returns></returns>
        private bool PathIsAttribute(string path, out string categorytitle, out string attributename)
        {
            // Splits the whole path after removing the root; exactly two chunks make category and
            // attribute.
            string[] pathElements = ChunkPath(path);
            // "Security\\" also gives two chunks with an empty attribute, which is why callers
            // test PathIsCategory first.
            if (pathElements.Length == 2)
            {
                categorytitle = pathElements[0];
                attributename = pathElements[pathElements.Length - 1];
                return true;
            }
            else
            {
                categorytitle = string.Empty;
                attributename = string.Empty;
                return false;
            }
        }

        /// <summary>
        /// Removes the drive root from the path and splits it into its parts.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private string[] ChunkPath(string path)
        {
            // '/' is turned into the backslash so both separators work.
            path = path.Replace("/", pathSeparator);
            // Every occurrence of the root is removed (so the second Replace has nothing left to
            // find), and the remainder is split on the backslash.
            return path.Replace(this.PSDriveInfo.Root, "").Replace(this.PSDriveInfo.Root+pathSeparator, "").Split(pathSeparator.ToCharArray());
        }

        /// <summary>        
        ///  Normalizes the path that was passed in.
        ///  Converts / into the path separator.
        /// </summary> 
        /// <param name="path">path to be normalized</param>
        /// <returns>Normalized path</returns>
        private string NormalizePath(string path)
        {
            // Null or empty input is returned unchanged.
            string rawpath = path;
            // For non-empty input, valid category paths lose their trailing backslash and '/'
            // becomes the separator.
            if (!string.IsNullOrEmpty(path))
            {
                string categorytitle = "";
                string categorydisplayname ;
                /// <summary>
                /// Needed for passts-through 
                /// </summary>
                if (PathIsCategory(path, out categorytitle)
                    && IsCategoryValid(categorytitle, out categorydisplayname))
                {
                    // Trimming only valid categories keeps "Security\\" from being seen as having
                    // an empty segment.
                    path = path.TrimEnd('\\');
                }
                // Separator conversion runs after the trim.
                rawpath = path.Replace("/", pathSeparator);
            }
           return (rawpath);
        }

        /// <summary>
        /// To remove drive name from path.
        /// </summary>
        /// <param name="path"></param>
        /// <returns>path if not remove else updated path</returns>
        private string RemoveDriveFromPath(string path)
        {
            // Strips everything up to and including the first occurrence of the drive root.
            string temPath = path;
            // Without a drive the search text is empty; Contains and IndexOf both match at 0, so
            // the path comes back unchanged.
            string lookfor = (PSDriveInfo == null) ? string.Empty : PSDriveInfo.Root;
            if (temPath == null)
                temPath = string.Empty;

            // Contains is case-sensitive while IndexOf below ignores case, so only a root written
            // with the stored casing is removed.
            if (temPath.Contains(lookfor))
            {
                // Everything before and including the root is cut away.
                temPath = temPath.Substring(temPath.IndexOf(lookfor, StringComparison.OrdinalIgnoreCase) + lookfor.Length);
            }

            return temPath;
        }

        /// <summary>
        /// Write Errors produced by provider
        /// </summary>
        /// <param name="exception">The exception to be encapsulated in the error record</param>
        /// <param name="errorId">A string unique to this error</param>
        /// <param name="category">An enumeration that categorizes the error</param>
        /// <param name="target">Associates the error with the object on which the error occurred when the erroris non-terminating</param>
        /// <param name="replacementMsg">Replacement message in place of the exception message</param>
        /// <param name="recommendedAction">Action recommended to correct the error</param>
        private void WriteCustomError(System.Exception exception, string errorId,
                                                ErrorCategory category, object target = null, string replacementMsg = null, string recommendedAction = null)
        {
            // Always writes a non-terminating record; the exception is only carried, never thrown.
            ErrorRecord errRecord = new ErrorRecord(exception, errorId, category, target);

            // A replacement message becomes ErrorDetails and replaces the exception text shown to
            // the user.
            if (!string.IsNullOrEmpty(replacementMsg))
            {
                errRecord.ErrorDetails = new ErrorDetails(replacementMsg);
                // A recommended action is attached only together with a replacement message;
                // without one it is dropped.
                if (!string.IsNullOrEmpty(recommendedAction))
                {
                    errRecord.ErrorDetails.RecommendedAction = recommendedAction;
                }
            }

            // WriteError lets the pipeline continue, so callers return on their own after calling
            // this.
            WriteError(errRecord);
        }

        private void ThrowTerminatingInvalidPathException(string path)
        {
            // The path is appended directly after the fixed sentence, with no separator in
            // between.
            StringBuilder message = new StringBuilder("Path must represent either a category or an atribute in BIOS.");

            // The path is added so the message shows which input failed.
            message.Append(path);

            throw new System.ArgumentException(message.ToString());
        }

        #endregion
        /// <summary>
        /// Of the property operations, only Get-ItemProperty is supported; clearing throws.
        /// </summary>
        void IPropertyCmdletProvider.ClearProperty(string path, Collection<string> propertyToClear)
        {
            throw new PSNotSupportedException();
        }

        object IPropertyCmdletProvider.ClearPropertyDynamicParameters(string path, Collection<string> propertyToClear)
        {
            throw new PSNotSupportedException();
        }

        /// <summary>
        /// Get-ItemProperty returns the same category or attribute objects as Get-Item, written as
        /// property objects.
        /// </summary>
        void IPropertyCmdletProvider.GetProperty(string path, Collection<string> providerSpecificPickList)
        {
            WriteVerbose("Performing operation Get-ItemProperty on path " + path);
            string category;
            string attributename;
            // A category path returns its SmbiosCategory.
            if (PathIsCategory(path, out category))
            {
                SmbiosCategory smbioscategory = ConstructSmbiosCategory(category);
                WriteItemObject(smbioscategory.Format(), path, true);
            }
            else if (PathIsAttribute(path, out category, out attributename))
            {
                bool aliasNameFound=false;
                // The lookup accepts the same name forms as GetItem.
                ConfigDataConfigDataEntryFormSetFormConfigItem cfgitem = GetAttributeConfigItem(category, attributename, out aliasNameFound);
                List<string> pv = new List<string>();
                GetPossibleValues(cfgitem, pv);
                // Hidden attributes return null and produce no output.
                object attribute = ConstructAttributeObject(category, cfgitem);
                if (attribute != null)
                {
                    // WritePropertyObject is used instead of WriteItemObject because this serves
                    // Get-ItemProperty.
                    WritePropertyObject(attribute, path);
                }
            }
        }

        /// <summary>
        /// No dynamic parameters are offered for Get-ItemProperty.
        /// </summary>
        object IPropertyCmdletProvider.GetPropertyDynamicParameters(string path, Collection<string> providerSpecificPickList)
        {
            return null;
        }

        /// <summary>
        /// Properties cannot be set here; Set-Item is the only write path.
        /// </summary>
        void IPropertyCmdletProvider.SetProperty(string path, PSObject propertyValue)
        {
            throw new PSNotSupportedException();
        }

        object IPropertyCmdletProvider.SetPropertyDynamicParameters(string path, PSObject propertyValue)
        {
            throw new PSNotSupportedException();
        }


    }
}
