using System.Management.Automation;
using System.Management.Automation.Provider;
using System.Security;
using System;
using System.Collections.Generic;
using Torritix.CommandConfigure.Wrapper;

namespace Torritix.Smbios.PowerShell.Providers
{
    /// <summary>
    /// This enumeration represents the type of items that exist in the provider.
    /// </summary>
    public enum PathType
    {
        // This represents the top of the provider
        Drive = 0,

        Category,

        Subcategory,

        Attribute,

        Invalid

    }

    /// <summary>
    /// Invalid is the last member, so a new dependency kind added after it would take a value past
    /// it.
    /// </summary>
    public enum DependencyType
    {
        ReadonlyIf,
        ReadonlyIfNot,
        SuppressIf,
        Invalid
    }

    /// <summary>
    /// The TorritixSmbios drive: the BIOS interface it talks to, the metadata read from it in
    /// NewDrive and the token flags that decide which attributes are shown.
    /// </summary>
    public class TorritixSmbiosDriveInfo : PSDriveInfo
    {
        public ManagedWrapper ManagedWrapper;

        public ConfigData cfgdata;

        /// <summary>
        /// Names of the attributes read and set through PLDM; null when there are none.
        /// </summary>
        public List<string> AttributeUsingPLDM;

        public bool Acrcvry_Wakeonac_Flag;

        public bool CpuCore_TokenSupported_Flag;

        public bool MultiCoreSupport_Cores1_Token_Flag;

        public int AssetTag_MaxLength;

        public TorritixSmbiosDriveInfo(PSDriveInfo drive)
            : base(drive)
        {
            ManagedWrapper = new ManagedWrapper();
        }

        /// <summary>
        /// Lets go of the BIOS interface, the metadata and the PLDM list once the drive is removed.
        /// </summary>
        public void Release_TorritixSmbiosDriveInfo_Objects()
        {
            ManagedWrapper = null;
            cfgdata = null;
            AttributeUsingPLDM = null;
        }
    }

}
