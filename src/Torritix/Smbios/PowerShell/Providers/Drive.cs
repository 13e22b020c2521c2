using System.Management.Automation;
using System.Management.Automation.Provider;
using System.Security;
using System;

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

}
