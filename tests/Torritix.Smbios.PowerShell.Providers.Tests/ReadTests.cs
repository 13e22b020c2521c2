/*
 * Exercises the read side of the TorritixSmbios provider by running PowerShell commands in a
 * Session. Each test opens a fresh runspace over the sample device, sometimes after editing the
 * device description through a lambda. It then checks listings and the output of Get-Item,
 * Get-ItemProperty and Get-Help. Results are read as PSObjects through Property, or through
 * Session helpers such as Value, Names and Attributes. Session clears its streams on every Run, so
 * Errors, Warnings and Verbose reflect only the command run just before them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Text.Json.Nodes;
using Xunit;

namespace Torritix.Smbios.PowerShell.Providers.Tests
{
    /// <summary>
    /// Listing categories, Get-Item, Get-ItemProperty, PLDM attributes, UEFI variables and help.
    /// </summary>
    public class ReadTests
    {
        /// <summary>
        /// Reads one named property of an item as the provider emitted it, leaving the caller to
        /// cast it to the expected type.
        /// </summary>
        private static object Property(PSObject o, string name)
        {
            return o.Properties[name].Value;
        }

        /// <summary>
        /// Lists the whole category and keeps the row whose Attribute property equals name with
        /// case-sensitive string equality. Single throws when no row or more than one row matches,
        /// which fails the test.
        /// </summary>
        private static PSObject Attribute(Session s, string category, string name)
        {
            return s.Run("Get-ChildItem TorritixSmbios:\\" + category).Single(o => (string)Property(o, "Attribute") == name);
        }

        /// <summary>
        /// Day configuration arrays are indexed from Sunday as 0, so index 1 is Monday and index 6
        /// is Saturday; SetTests relies on the same order with Sunday at 0 and Friday at 5.
        /// </summary>
        [Fact]
        public void CategoryListsAttributesWithTheirValues()
        {
            using var s = new Session();
            PSObject thermal = Attribute(s, "PowerManagement", "ThermalManagement");
            Assert.Equal("Optimized", Property(thermal, "CurrentValue"));
            Assert.Equal(new[] { "Optimized", "Cool" }, (List<string>)Property(thermal, "PossibleValues"));
            // UltraPerformance is listed as unsupported here, and SetTests expects setting it to
            // fail with InvalidPossibleValue.
            Assert.Equal(new[] { "UltraPerformance", "Quiet" }, (List<string>)Property(thermal, "UnsupportedPossibleValues"));
            Assert.Equal("Thermal Management", Property(thermal, "DisplayName"));
            Assert.Equal("Fan and performance balance.", Property(thermal, "Description"));
            var days = (PeakShiftDayConfig[])Property(Attribute(s, "PowerManagement", "PeakShiftDayConfiguration"), "CurrentValue");
            Assert.Equal(new[] { "Monday", "16:00", "20:00", "22:00" }, new[] { days[1].Day, days[1].StartTime, days[1].EndTime, days[1].ChargeStartTime });
            var charge = (AdvBatteryDayConfig[])Property(Attribute(s, "PowerManagement", "AdvancedBatteryChargeConfiguration"), "CurrentValue");
            Assert.Equal(new[] { "Saturday", "00:00", "00:00" }, new[] { charge[6].Day, charge[6].BeginningOfDay, charge[6].WorkPeriod });
            // Single asserts that the sample reports exactly one drive.
            var hdd = ((HDDInfo[])Property(Attribute(s, "Security", "HDDInfo"), "CurrentValue")).Single();
            Assert.Equal(new[] { "M.2 PCIe SSD-0", "Yes", "No" }, new[] { hdd.HDDName, hdd.Present, hdd.PendingRestart });
            var boot = (BootDevice[])Property(Attribute(s, "BootSequence", "BootSequence"), "CurrentValue");
            // DeviceNumber is a byte, so the expectation is a byte array; device 2 carries the
            // short form embnic, which SetTests uses when it reorders by name.
            Assert.Equal(new byte[] { 1, 2, 3 }, boot.Select(b => b.DeviceNumber));
            Assert.Equal("embnic", boot[1].ShortForm);
        }

        /// <summary>
        /// The expected code is the service tag read as a base-36 number: each step multiplies the
        /// total so far by 36 and adds the digit's index in the alphabet string, so "1Z" would give
        /// 1*36+35 = 71. The decimal text of that number must appear both in the category listing
        /// and through Get-Item.
        /// </summary>
        [Fact]
        public void ExpressServiceCodeIsTheServiceTagInBase36()
        {
            using var s = new Session();
            long code = "7X2KQ93".Aggregate(0L, (n, c) => n * 36 + "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ".IndexOf(c));
            Assert.Equal(code.ToString(), Property(Attribute(s, "SystemInformation", "ExpressServiceCode"), "CurrentValue"));
            Assert.Equal(code.ToString(), s.Value("TorritixSmbios:\\SystemInformation\\ExpressServiceCode"));
        }

        [Fact]
        public void DatesAreShownAsMonthDayYearAndEmptyDimmSlotsAsEmptySlot()
        {
            // OwnershipDate is overwritten with ISO text. It must come back unchanged, while
            // ManufactureDate is expected as MM/dd/yyyy, so the reformatting applies to
            // ManufactureDate and not to every date-like value.
            using var s = new Session(d => d["Values"]["OwnershipDate"] = "2025-01-02");
            Assert.Equal("03/15/2024", Property(Attribute(s, "SystemInformation", "ManufactureDate"), "CurrentValue"));
            Assert.Equal("03/15/2024", s.Value("TorritixSmbios:\\SystemInformation\\ManufactureDate"));
            Assert.Equal("2025-01-02", s.Value("TorritixSmbios:\\SystemInformation\\OwnershipDate"));
            // An unpopulated DIMM shows the text Empty Slot, while a populated one shows its size
            // with an MB suffix.
            Assert.Equal("Empty Slot", Property(Attribute(s, "SystemInformation", "DimmBSize"), "CurrentValue"));
            Assert.Equal("Empty Slot", s.Value("TorritixSmbios:\\SystemInformation\\DimmBSize"));
            Assert.Equal("8192MB", s.Value("TorritixSmbios:\\SystemInformation\\DimmASize"));
        }

        [Fact]
        public void MemoryAvailableMatchesTheSystem()
        {
            using var s = new Session();
            // Reads the live Linux /proc/meminfo, so this test only runs where that file exists.
            string line = File.ReadLines("/proc/meminfo").First(l => l.StartsWith("MemAvailable:"));
            // A line such as "MemAvailable:   8388608 kB" splits into the label, the number and
            // the unit, and the number in kB divided by 1024*1024 gives 8.0 GB.
            double gigabytes = double.Parse(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)[1]) / (1024.0 * 1024.0);
            string shown = (string)s.Value("TorritixSmbios:\\SystemInformation\\MemoryAvailable");
            Assert.EndsWith(" GB", shown);
            // The shown value loses its " GB" suffix before parsing, and the ±0.1 GB window leaves
            // room for available memory to change between the two reads.
            Assert.InRange(double.Parse(shown.Replace(" GB", "")), gigabytes - 0.1, gigabytes + 0.1);
        }

        /// <summary>
        /// With the sample's tokens, AcPwrRcvry is offered and WakeOnAc is hidden from full
        /// listings, from -Name listings and from Get-Item. The second session replaces the token
        /// list with one holding only 958; this swaps the two attributes and also drops
        /// MultiCoreSupport.
        /// </summary>
        [Fact]
        public void TokensChooseBetweenAcRecoveryAndWakeOnAcAndTheMultiCoreAttributes()
        {
            using var s = new Session();
            Assert.Contains("AcPwrRcvry", s.Attributes("TorritixSmbios:\\PowerManagement"));
            Assert.DoesNotContain("WakeOnAc", s.Attributes("TorritixSmbios:\\PowerManagement"));
            Assert.DoesNotContain("WakeOnAc", s.Names("TorritixSmbios:\\PowerManagement"));
            // Assert.Equal on sequences also pins the order, with MultiCoreSupport ahead of
            // CpuCore.
            Assert.Equal(new[] { "MultiCoreSupport", "CpuCore" }, s.Attributes("TorritixSmbios:\\Performance"));
            Assert.Equal(new[] { "MultiCoreSupport", "CpuCore" }, s.Names("TorritixSmbios:\\Performance"));
            s.Run("Get-Item TorritixSmbios:\\PowerManagement\\WakeOnAc");
            Assert.Equal("TorritixSmbiosPathNotFound", Assert.Single(s.Errors));

            // new JsonArray(958) builds a one-element array through the implicit int-to-JsonNode
            // conversion, replacing every token the sample supports.
            using var other = new Session(d => d["SupportedTokens"] = new JsonArray(958));
            Assert.Contains("WakeOnAc", other.Attributes("TorritixSmbios:\\PowerManagement"));
            Assert.DoesNotContain("AcPwrRcvry", other.Names("TorritixSmbios:\\PowerManagement"));
            Assert.Equal(new[] { "CpuCore" }, other.Attributes("TorritixSmbios:\\Performance"));
        }

        /// <summary>
        /// Setting PrimaryBattChargeCfg to Standard hides CustomChargeStart from both kinds of
        /// listing and from Get-Item, and -Verbose reports the hidden entry. Setting it back with
        /// the lower-case value custom brings the attribute back and stops the message.
        /// </summary>
        [Fact]
        public void UnmetReadonlyIfNotDependencyHidesTheAttribute()
        {
            using var s = new Session();
            s.Set("TorritixSmbios:\\PowerManagement\\PrimaryBattChargeCfg", "Standard");
            Assert.DoesNotContain("CustomChargeStart", s.Attributes("TorritixSmbios:\\PowerManagement"));
            Assert.DoesNotContain("CustomChargeStart", s.Names("TorritixSmbios:\\PowerManagement"));
            s.Run("Get-ChildItem TorritixSmbios:\\PowerManagement -Name -Verbose");
            Assert.Contains(s.Verbose, v => v.StartsWith("Attribute Custom Charge Stop is not shown in tabcompletion list"));
            // A hidden attribute yields no output from Get-Item; this line asserts only the empty
            // result and does not check for an error.
            Assert.Empty(s.Run("Get-Item TorritixSmbios:\\PowerManagement\\CustomChargeStart"));
            s.Set("TorritixSmbios:\\PowerManagement\\PrimaryBattChargeCfg", "custom");
            Assert.Contains("CustomChargeStart", s.Attributes("TorritixSmbios:\\PowerManagement"));
            Assert.Contains("CustomChargeStart", s.Names("TorritixSmbios:\\PowerManagement"));
            s.Run("Get-ChildItem TorritixSmbios:\\PowerManagement -Name -Verbose");
            // Run cleared the streams, so Verbose holds only this second listing's messages.
            Assert.DoesNotContain(s.Verbose, v => v.Contains("tabcompletion"));
        }

        [Fact]
        public void ProcessorAndBatteryCategoriesAreTablesFromTheFirmware()
        {
            // A second processor is appended with ProcessorId given as the decimal text 255;
            // Get-Item later returns it as FF, its hexadecimal form.
            using var s = new Session(d => d["Processors"].AsArray().Add(JsonNode.Parse("{\"ProcessorId\":\"255\",\"ProcessorName\":\"Second\"}")));
            var processors = s.Run("Get-ChildItem TorritixSmbios:\\ProcessorInformation");
            // Five rows in total are expected for the two processors, with the row at index 1
            // being the Processor ID.
            Assert.Equal(5, processors.Count);
            Assert.Equal("Processor ID", Property(processors[1], "DisplayName"));
            Assert.Equal("906EA", Property(processors[1], "CurrentValue"));
            // Get-Item on a table attribute yields one value per processor, in firmware order.
            Assert.Equal(new object[] { "906EA", "FF" }, s.Run("(Get-Item TorritixSmbios:\\ProcessorInformation\\ProcessorId).CurrentValue").Select(o => o.BaseObject));
            var batteries = s.Run("Get-ChildItem TorritixSmbios:\\BatteryInformation");
            Assert.Equal(new object[] { "Torritix Cells", "LiPo", "Good" }, batteries.Select(b => Property(b, "CurrentValue")));
            // The battery table is still listed while exactly one warning with this text is
            // raised, and the assertion runs before any later Run clears it.
            Assert.Equal("This machine has no supported battery(ies)", Assert.Single(s.Warnings));
            Assert.Equal("LiPo", s.Value("TorritixSmbios:\\BatteryInformation\\BatteryChemistry"));
        }

        /// <summary>
        /// An attribute can be addressed by its display name in any case, with spaces, as well as
        /// by its internal name. An unknown name gives the TorritixSmbiosPathNotFound error id.
        /// </summary>
        [Fact]
        public void GetItemShowsTheDriveACategoryOrAnAttribute()
        {
            using var s = new Session();
            Assert.Equal("TorritixSmbios", Property(s.Item("TorritixSmbios:\\"), "Name"));
            Assert.Equal("Passwords, drives and intrusion settings.", Property(s.Item("TorritixSmbios:\\Security"), "Description"));
            Assert.Equal("Trusted Platform Module settings.", Property(s.Item("TorritixSmbios:\\TPMSecurity"), "Description"));
            PSObject absolute = s.Item("TorritixSmbios:\\Security\\Absolute");
            Assert.Equal("Enabled", Property(absolute, "CurrentValue"));
            Assert.Equal("No", Property(absolute, "SetByPLDM"));
            Assert.Equal("Disabled", s.Value("TorritixSmbios:\\AdvancedBootOptions\\enable legacy option roms"));
            Assert.Equal("Disabled", s.Value("TorritixSmbios:\\AdvancedBootOptions\\EnableLegacyOptionROMs"));
            s.Run("Get-Item TorritixSmbios:\\Security\\NoSuchAttribute");
            Assert.Equal("TorritixSmbiosPathNotFound", Assert.Single(s.Errors));
        }

        /// <summary>
        /// On a category, Get-ItemProperty returns one object with a Description. On an attribute,
        /// its base object is the SmbiosAttribute itself, whose Format() produces the PSObject
        /// carrying DisplayName.
        /// </summary>
        [Fact]
        public void GetItemPropertyShowsACategoryOrAnAttribute()
        {
            using var s = new Session();
            Assert.Equal("Secure Boot settings.", Property(s.Run("Get-ItemProperty TorritixSmbios:\\SecureBoot").Single(), "Description"));
            var attribute = s.Run("Get-ItemProperty TorritixSmbios:\\SecureBoot\\SecureBoot").Single();
            Assert.Equal("Secure Boot Enable", ((SmbiosAttribute)attribute.BaseObject).Format().Properties["DisplayName"].Value);
            Assert.Equal("Enabled", ((SmbiosAttribute)attribute.BaseObject).CurrentValue);
        }

        /// <summary>
        /// With the sample's default settings, UsbPowerShare is rebuilt from firmware data. It gets
        /// a (PLDM) suffix, only Enabled and Disabled as possible values, Auto as unsupported, and
        /// case-insensitive paths and values. The session with PldmCapable false shows the same
        /// attribute from the metadata instead, without the suffix and with Auto allowed.
        /// </summary>
        [Fact]
        public void PldmAttributesAreRebuiltFromTheFirmwareAndSetThroughIt()
        {
            using var s = new Session();
            PSObject share = s.Item("TorritixSmbios:\\PowerManagement\\UsbPowerShare");
            Assert.Equal("USB PowerShare (PLDM)", Property(share, "DisplayName"));
            Assert.Equal(new[] { "Enabled", "Disabled" }, (List<string>)Property(share, "PossibleValues"));
            Assert.Equal(new[] { "Auto" }, (List<string>)Property(share, "UnsupportedPossibleValues"));
            Assert.Equal("Yes", Property(share, "SetByPLDM"));
            Assert.Empty(s.Set("TorritixSmbios:\\PowerManagement\\usbpowershare", "disabled"));
            Assert.Equal("Disabled", s.Value("TorritixSmbios:\\PowerManagement\\UsbPowerShare"));
            Assert.Equal(new[] { "InvalidPossibleValue" }, s.Set("TorritixSmbios:\\PowerManagement\\UsbPowerShare", "Auto"));
            // The path name UsbWakeSupport resolves to the attribute UsbWake, and a value written
            // under one name is read back under the other.
            PSObject wake = s.Item("TorritixSmbios:\\SystemConfiguration\\UsbWakeSupport");
            Assert.Equal(new object[] { "UsbWake", "USB Wake Support (PLDM)", "Yes" }, new[] { "Attribute", "DisplayName", "SetByPLDM" }.Select(p => Property(wake, p)));
            Assert.Empty(s.Set("TorritixSmbios:\\SystemConfiguration\\UsbWakeSupport", "Enabled"));
            Assert.Equal("Enabled", s.Value("TorritixSmbios:\\SystemConfiguration\\UsbWake"));
            Assert.Equal("Yes", Property(s.Item("TorritixSmbios:\\PreEnabled\\BatteryHealthPrediction"), "SetByPLDM"));
            Assert.Equal("No", Property(s.Item("TorritixSmbios:\\PreEnabled\\FOTA"), "SetByPLDM"));

            using var plain = new Session(d => d["PldmCapable"] = false);
            PSObject xml = plain.Item("TorritixSmbios:\\PowerManagement\\UsbPowerShare");
            Assert.Equal("USB PowerShare", Property(xml, "DisplayName"));
            Assert.Equal(new[] { "Enabled", "Disabled", "Auto" }, (List<string>)Property(xml, "PossibleValues"));
        }

        /// <summary>
        /// Before ForcedNetworkFlag holds a value, both Get-Item and the category listing produce
        /// exactly one error whose id is this text. A non-numeric value is refused, and after 1 is
        /// stored the listing has a single row.
        /// </summary>
        [Fact]
        public void ForcedNetworkFlagIsNotDefinedUntilSet()
        {
            using var s = new Session();
            s.Run("Get-Item TorritixSmbios:\\UEFIVariables\\ForcedNetworkFlag");
            Assert.Equal("uefi variable to able to fetch", Assert.Single(s.Errors));
            s.Run("Get-ChildItem TorritixSmbios:\\UEFIVariables");
            Assert.Equal("uefi variable to able to fetch", Assert.Single(s.Errors));
            Assert.Equal(new[] { "NotValidNumber" }, s.Set("TorritixSmbios:\\UEFIVariables\\ForcedNetworkFlag", "yes"));
            Assert.Empty(s.Set("TorritixSmbios:\\UEFIVariables\\ForcedNetworkFlag", "1"));
            Assert.Equal("1", s.Value("TorritixSmbios:\\UEFIVariables\\ForcedNetworkFlag"));
            Assert.Equal("1", Property(s.Run("Get-ChildItem TorritixSmbios:\\UEFIVariables").Single(), "CurrentValue"));
        }

        /// <summary>
        /// Installs the management module's help XML into the per-user PowerShell help folder,
        /// found under XDG_DATA_HOME or ~/.local/share when that variable is unset or empty.
        /// Get-Help then returns provider-specific text for a category or attribute path.
        /// </summary>
        [Fact]
        public void GetHelpWithAPathShowsTheProviderHelpOfThatCategoryOrAttribute()
        {
            string home = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            string folder = Path.Combine(string.IsNullOrEmpty(home) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share") : home,
                "powershell", "Help", "Microsoft.PowerShell.Management", "en-US");
            Directory.CreateDirectory(folder);
            // Overwrite is true so a rerun over an existing copy does not throw.
            File.Copy(Path.Combine(Session.Folder, "Microsoft.PowerShell.Commands.Management.dll-Help.xml"),
                Path.Combine(folder, "Microsoft.PowerShell.Commands.Management.dll-Help.xml"), true);
            using var s = new Session();
            // Out-String folds the help object into one string so Contains can search its text.
            string category = s.Run("Get-Help Get-Item -Path TorritixSmbios:\\PowerManagement | Out-String").Single().ToString();
            Assert.Contains("Gets the category PowerManagement: Power and battery charging settings.", category);
            // The attribute path is given in lower case, so this also checks that help lookup
            // resolves names regardless of case.
            string attribute = s.Run("Get-Help Set-Item -Path TorritixSmbios:\\PowerManagement\\customchargestart | Out-String").Single().ToString();
            Assert.Contains("Sets Custom Charge Start; add -Password when a BIOS password is set.", attribute);
        }
    }
}
