/*
 * Tests that the provider's drive is mounted when the module loads, that it is left out, with a
 * logged reason, when the device description or its metadata cannot be used, and that it comes
 * back as freshly started after being removed and created again. They also check that paths
 * resolve with either separator or relative to the current location, and that changes other than
 * Set-Item on an attribute are refused. Each test opens its own Session, runs PowerShell text
 * through it, and checks the returned objects together with the errors, messages and warnings the
 * session exposes.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Torritix.Smbios.PowerShell.Providers.Tests
{
    /// <summary>
    /// Loading, the drive's life, navigation and the refused operations.
    /// </summary>
    public class DriveTests
    {
        [Fact]
        public void ImportModuleMountsTheDriveOverTheDevice()
        {
            using var s = new Session();
            // Single throws unless exactly one drive named TorritixSmbios exists, so this line on
            // its own checks that importing the module mounted it.
            var drive = s.Run("Get-PSDrive TorritixSmbios").Single();
            Assert.Equal("TorritixSmbiosProv", s.Run("(Get-PSDrive TorritixSmbios).Provider.Name").Single().ToString());
            Assert.Contains("PowerManagement", s.Run("Get-ChildItem TorritixSmbios:\\").Select(o => (string)o.Properties["Category"].Value));
        }

        [Fact]
        public void DeviceThatFailsToStartLeavesNoDriveAndLogsWhy()
        {
            // The log name carries today's date as day-month-year. Deleting the file first keeps
            // the final Contains from passing on text left by an earlier run, and File.Delete does
            // not throw when the file is absent.
            string log = Path.Combine(Session.Folder, "TorritixSMBProvider_Log_" + DateTime.Now.ToString("dd-MM-yyyy") + ".txt");
            File.Delete(log);
            // The description path does not exist, so the device cannot start. The test expects
            // exactly one DefaultDriveInitFailed error, one Unsupported BIOS function warning and
            // no drive.
            using var s = new Session(description: "/nonexistent/device.json");
            Assert.Equal(new[] { "DefaultDriveInitFailed" }, s.Errors);
            Assert.Equal(new[] { "Unsupported BIOS function!" }, s.Warnings);
            Assert.Empty(s.Run("Get-PSDrive TorritixSmbios -ErrorAction SilentlyContinue"));
            Assert.Contains("NewDrive initialization failed", File.ReadAllText(log));
        }

        [Fact]
        public void BadMetadataLeavesNoDrive()
        {
            // The metadata's root is not a configuration element, which must give a MetaDataError
            // and leave no drive.
            using var s = new Session(metadata: "<NotConfigData />");
            Assert.Equal(new[] { "MetaDataError" }, s.Errors);
            Assert.Empty(s.Run("Get-PSDrive TorritixSmbios -ErrorAction SilentlyContinue"));
        }

        [Fact]
        public void NewDriveWithAnotherNameIsRefused()
        {
            using var s = new Session();
            s.Run("New-PSDrive Other TorritixSmbiosProv TorritixSmbios:\\");
            Assert.Equal(new[] { "NewDriveNotSupported" }, s.Errors);
        }

        [Fact]
        public void RemoveAndNewDriveStartTheDeviceAgain()
        {
            using var s = new Session();
            // The write comes first so the read after New-PSDrive can show it was dropped: the
            // expected 0 is what a newly started device reports, not the 7 written here.
            s.Set("TorritixSmbios:\\PowerManagement\\AutoOnHr", "7");
            s.Run("Remove-PSDrive TorritixSmbios");
            Assert.Empty(s.Run("Get-PSDrive TorritixSmbios -ErrorAction SilentlyContinue"));
            s.Run("New-PSDrive TorritixSmbios TorritixSmbiosProv TorritixSmbios:\\");
            Assert.Empty(s.Errors);
            Assert.Equal("0", s.Value("TorritixSmbios:\\PowerManagement\\AutoOnHr"));
        }

        [Fact]
        public void ChildItemsOfTheDriveAreMainThenSubCategories()
        {
            using var s = new Session();
            var categories = s.Run("Get-ChildItem TorritixSmbios:\\");
            // There are thirteen categories, from SystemInformation to TPMSecurity. The last
            // assertion requires the names the session lists to come in the same order as the
            // Get-ChildItem objects.
            Assert.Equal(13, categories.Count);
            Assert.Equal("SystemInformation", categories.First().Properties["Category"].Value);
            Assert.Equal("TPMSecurity", categories.Last().Properties["Category"].Value);
            Assert.Equal("Trusted Platform Module settings.", categories.Last().Properties["Description"].Value);
            Assert.Equal(categories.Select(c => c.Properties["Category"].Value.ToString()), s.Names("TorritixSmbios:\\"));
        }

        [Fact]
        public void PathsWorkWithEitherSeparatorAndRelativeToALocation()
        {
            using var s = new Session();
            // A path with forward slashes must resolve like one with backslashes, both for listing
            // and for writing.
            Assert.Contains("AutoOnHr", s.Attributes("TorritixSmbios:/PowerManagement"));
            Assert.Empty(s.Set("TorritixSmbios:/PowerManagement/AutoOnHr", "3"));
            Assert.Equal("3", s.Value("TorritixSmbios:\\PowerManagement\\AutoOnHr"));
            // After Set-Location, a bare attribute name, a path starting with .\ and . itself are
            // all resolved against PowerManagement.
            s.Run("Set-Location TorritixSmbios:\\PowerManagement");
            Assert.Empty(s.Set(".\\AutoOnHr", "4"));
            Assert.Equal("4", s.Value("AutoOnHr"));
            Assert.Contains("AutoOnHr", s.Attributes("."));
            Assert.Contains("AutoOnHr", s.Names("."));
        }

        [Fact]
        public void TestPathKnowsCategoriesButNotUnknownOnes()
        {
            using var s = new Session();
            Assert.True((bool)s.Run("Test-Path TorritixSmbios:\\Security").Single().BaseObject);
            Assert.True((bool)s.Run("Test-Path TorritixSmbios:\\Security\\Absolute").Single().BaseObject);
            // An unknown category gives false both on its own and with Absolute after it, even
            // though Absolute exists under Security.
            Assert.False((bool)s.Run("Test-Path TorritixSmbios:\\NoSuchCategory").Single().BaseObject);
            Assert.False((bool)s.Run("Test-Path TorritixSmbios:\\NoSuchCategory\\Absolute").Single().BaseObject);
        }

        [Fact]
        public void SetItemNeedsAnAttributePath()
        {
            using var s = new Session();
            // The drive root and a category are two separate commands in one run, and each gives
            // its own InvalidPath.
            s.Run("Set-Item TorritixSmbios:\\ 1; Set-Item TorritixSmbios:\\Security 1");
            Assert.Equal(new[] { "InvalidPath", "InvalidPath" }, s.Errors);
            // A path one level below an attribute gives a single error, whose message is matched
            // exactly as written.
            s.Run("Set-Item TorritixSmbios:\\Security\\Absolute\\Extra 1");
            Assert.Contains("Path must represent either a category or an atribute", Assert.Single(s.ErrorMessages));
        }

        [Theory]
        [InlineData("Remove-Item TorritixSmbios:\\Security\\Absolute")]
        [InlineData("New-Item TorritixSmbios:\\Security\\Other")]
        [InlineData("Rename-Item TorritixSmbios:\\Security\\Absolute Other")]
        [InlineData("Clear-ItemProperty TorritixSmbios:\\Security\\Absolute -Name CurrentValue")]
        [InlineData("Set-ItemProperty TorritixSmbios:\\Security\\Absolute -Name CurrentValue -Value Disabled")]
        public void ChangesOtherThanSetItemAreRefused(string command)
        {
            using var s = new Session();
            // Each refused command must give exactly one error mentioning not supported, and
            // Absolute must still read Enabled afterwards.
            s.Run(command);
            Assert.Contains("not supported", Assert.Single(s.ErrorMessages));
            Assert.Equal("Enabled", s.Value("TorritixSmbios:\\Security\\Absolute"));
        }
    }
}
