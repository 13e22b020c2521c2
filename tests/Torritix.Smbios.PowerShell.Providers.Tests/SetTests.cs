/*
 * Checks how Set-Item validates and stores values through the provider, each test opening its own
 * Session and reading results back with Value. Session.Set returns the error ids of the last
 * Set-Item, so an empty list means the write was accepted and a single id names the refusal. Reads
 * after a refusal confirm the earlier value is still in place. Extra Set-Item parameters such as
 * -StartTime go in Set's third argument. Some tests open further sessions over edited descriptions
 * to change tokens, chassis type, Secure Boot or UEFI capability.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Torritix.Smbios.PowerShell.Providers.Tests
{
    /// <summary>
    /// Set-Item on enumerations, integers, strings, the day configurations and the boot order.
    /// </summary>
    public class SetTests
    {
        private const string Security = "TorritixSmbios:\\Security\\";
        private const string Power = "TorritixSmbios:\\PowerManagement\\";
        /// <summary>
        /// Named for the keyboard attributes it is used with, but the path is the
        /// SystemConfiguration category.
        /// </summary>
        private const string Keyboard = "TorritixSmbios:\\SystemConfiguration\\";
        private const string Boot = "TorritixSmbios:\\BootSequence\\";

        /// <summary>
        /// Both the attribute and its value can be given by display text in any case. AC Recovery
        /// finds AcPwrRcvry, last power state is stored as Last, and Off for NumLock is stored as
        /// Disabled under NumLockLed.
        /// </summary>
        [Fact]
        public void EnumerationTakesTheDisplayOrInternalValueInAnyCase()
        {
            using var s = new Session();
            Assert.Empty(s.Set(Power + "AcPwrRcvry", "last power state"));
            Assert.Equal("Last", s.Value(Power + "AcPwrRcvry"));
            Assert.Empty(s.Set(Power + "AC Recovery", "ON"));
            Assert.Equal("On", s.Value(Power + "AcPwrRcvry"));
            Assert.Empty(s.Set(Keyboard + "NumLock", "Off"));
            Assert.Equal("Disabled", s.Value(Keyboard + "NumLockLed"));
        }

        /// <summary>
        /// Each kind of refusal has its own id: a value not offered at all, a value listed as
        /// unsupported, a read-only attribute, an attribute whose set is not allowed, and a
        /// read-only value. The final reads show that refused writes left ThermalManagement
        /// unchanged.
        /// </summary>
        [Fact]
        public void EnumerationRefusesValuesItDoesNotOffer()
        {
            using var s = new Session();
            Assert.Equal(new[] { "InvalidPossibleValue" }, s.Set(Power + "AcPwrRcvry", "Sometimes"));
            Assert.Equal(new[] { "InvalidPossibleValue" }, s.Set(Power + "ThermalManagement", "UltraPerformance"));
            Assert.Equal(new[] { "SetItemForReadOnlyError" }, s.Set("TorritixSmbios:\\SystemInformation\\SvcTag", "ABC"));
            Assert.Equal(new[] { "SetNotAllowed" }, s.Set("TorritixSmbios:\\SecureBoot\\SecureBoot", "Disabled"));
            Assert.Equal(new[] { "SetNotAllowed" }, s.Set(Security + "AllowBiosDowngrade", "Enabled"));
            Assert.Equal(new[] { "SetNotAllowed" }, s.Set(Security + "MasterPasswordLockout", "Disabled"));
            // ChassisIntrusionStatus refuses status values such as Door Open or tripped but
            // accepts the display text Trip Reset, which is stored as TripReset.
            Assert.Equal(new[] { "ReadOnlyValue" }, s.Set(Security + "ChassisIntrusionStatus", "Door Open"));
            Assert.Equal(new[] { "ReadOnlyValue" }, s.Set(Security + "ChassisIntrusionStatus", "tripped"));
            Assert.Empty(s.Set(Security + "ChassisIntrusionStatus", "Trip Reset"));
            Assert.Equal("TripReset", s.Value(Security + "ChassisIntrusionStatus"));
            Assert.Equal("Optimized", s.Value(Power + "ThermalManagement"));
        }

        /// <summary>
        /// Once Absolute holds PermanentlyDisabled, a write back to Enabled fails with
        /// SetNotAllowed and the value stays.
        /// </summary>
        [Fact]
        public void AbsoluteCannotChangeOncePermanentlyDisabled()
        {
            using var s = new Session();
            Assert.Empty(s.Set(Security + "Absolute", "PermanentlyDisabled"));
            Assert.Equal(new[] { "SetNotAllowed" }, s.Set(Security + "Absolute", "Enabled"));
            Assert.Equal("PermanentlyDisabled", s.Value(Security + "Absolute"));
        }

        /// <summary>
        /// Each session starts from the sample. Without token 558, Legacy is only listed as
        /// unsupported. Adding 558 turns the refusal into SecureBootEnabledOrLegacyOromDisabled.
        /// Turning Secure Boot off still leaves the refusal until LegacyOrom is Enabled; after
        /// that, lower-case legacy is accepted and stored as Legacy.
        /// </summary>
        [Fact]
        public void LegacyBootListNeedsItsTokenSecureBootOffAndLegacyOromOn()
        {
            using var s = new Session();
            var list = s.Item(Boot + "BootList");
            Assert.Equal(new[] { "Legacy" }, (System.Collections.Generic.List<string>)list.Properties["UnsupportedPossibleValues"].Value);
            Assert.Equal(new[] { "InvalidPossibleValue" }, s.Set(Boot + "BootList", "Legacy"));

            using var secureBoot = new Session(d => d["SupportedTokens"].AsArray().Add(558));
            Assert.Equal(new[] { "SecureBootEnabledOrLegacyOromDisabled" }, secureBoot.Set(Boot + "BootList", "Legacy"));

            using var ready = new Session(d =>
            {
                d["SupportedTokens"].AsArray().Add(558);
                d["Values"]["SecureBoot"] = "Disabled";
            });
            Assert.Equal(new[] { "SecureBootEnabledOrLegacyOromDisabled" }, ready.Set(Boot + "BootList", "Legacy"));
            ready.Set("TorritixSmbios:\\AdvancedBootOptions\\LegacyOrom", "Enabled");
            Assert.Empty(ready.Set(Boot + "BootList", "legacy"));
            Assert.Equal("Legacy", ready.Value(Boot + "BootList"));
        }

        /// <summary>
        /// The range ends at 23: 24 gives NumberNotInRange, while -1 gives NotValidNumber like the
        /// non-number noon. After these refusals the value is still 23.
        /// </summary>
        [Fact]
        public void IntegerMustBeANumberInItsRange()
        {
            using var s = new Session();
            Assert.Empty(s.Set(Power + "AutoOnHr", "23"));
            Assert.Equal("23", s.Value(Power + "AutoOnHr"));
            Assert.Equal(new[] { "NumberNotInRange" }, s.Set(Power + "AutoOnHr", "24"));
            Assert.Equal(new[] { "NotValidNumber" }, s.Set(Power + "AutoOnHr", "-1"));
            Assert.Equal(new[] { "NotValidNumber" }, s.Set(Power + "AutoOnHr", "noon"));
            Assert.Equal("23", s.Value(Power + "AutoOnHr"));
        }

        /// <summary>
        /// The sample's stop of 90 makes a start of 86 fail, since 90-86 = 4, while 85 passes with
        /// a gap of exactly 5. A later stop of 89 fails for the same reason, and 54 reports the
        /// range error instead of the difference error. The slice battery keeps the same gap with
        /// its own error id.
        /// </summary>
        [Fact]
        public void CustomChargeStartStaysFivePointsBelowStop()
        {
            using var s = new Session();
            Assert.Equal(new[] { "InvalidPrimaryBatteryCustomChargeDifference" }, s.Set(Power + "CustomChargeStart", "86"));
            Assert.Empty(s.Set(Power + "CustomChargeStart", "85"));
            Assert.Equal(new[] { "InvalidPrimaryBatteryCustomChargeDifference" }, s.Set(Power + "CustomChargeStop", "89"));
            Assert.Equal(new[] { "NumberNotInRange" }, s.Set(Power + "CustomChargeStop", "54"));
            Assert.Empty(s.Set(Power + "customchargestop", "90"));
            Assert.Equal(new[] { "InvalidSliceBatteryCustomChargeDifference" }, s.Set(Power + "SliceBattCustomChargeStart", "90"));
            Assert.Empty(s.Set(Power + "SliceBattCustomChargeStart", "85"));
            Assert.Equal(new[] { "InvalidSliceBatteryCustomChargeDifference" }, s.Set(Power + "SliceBattCustomChargeStop", "89"));
            Assert.Equal("85", s.Value(Power + "CustomChargeStart"));
            Assert.Equal("85", s.Value(Power + "SliceBattCustomChargeStart"));
        }

        /// <summary>
        /// The enabled-colour list is split on commas with optional spaces and matched by name in
        /// any case, and it is stored exactly as typed. Pink is refused as unknown, NoColor cannot
        /// be combined with a colour, and White and white count as a duplicate. Custom colours must
        /// be three numbers from 0 to 255 separated by colons.
        /// </summary>
        [Fact]
        public void KeyboardBacklightColoursAreCheckedByName()
        {
            using var s = new Session();
            Assert.Empty(s.Set(Keyboard + "KeyboardBacklightEnabledColors", "Red, blue,Custom1"));
            Assert.Equal("Red, blue,Custom1", s.Value(Keyboard + "KeyboardBacklightEnabledColors"));
            Assert.Equal(new[] { "UnsupportedColorName" }, s.Set(Keyboard + "KeyboardBacklightEnabledColors", "Red,Pink"));
            Assert.Equal(new[] { "InvalidCombinationOfNoColorAndSupportedColors" }, s.Set(Keyboard + "KeyboardBacklightEnabledColors", "NoColor,White"));
            Assert.Equal(new[] { "DuplicateColorName" }, s.Set(Keyboard + "KeyboardBacklightEnabledColors", "White,Red,white"));
            Assert.Empty(s.Set(Keyboard + "KeyboardBacklightCustom1Color", "255:128:0"));
            Assert.Equal("255:128:0", s.Value(Keyboard + "KeyboardBacklightCustom1Color"));
            Assert.Equal(new[] { "InvalidRGBFormat" }, s.Set(Keyboard + "KeyboardBacklightCustom2Color", "255:128"));
            Assert.Equal(new[] { "NumberNotInRangeOfRGB" }, s.Set(Keyboard + "KeyboardBacklightCustom2Color", "256:0:0"));
            Assert.Equal(new[] { "NotValidNumberForRGB" }, s.Set(Keyboard + "KeyboardBacklightCustom2Color", "red:0:0"));
        }

        /// <summary>
        /// TX-0000042 has 10 characters and passes, while the 11-character TX-00000042 is refused.
        /// The accented é is refused as non-printable. OwnershipTag allows 48 characters on the
        /// sample but 80 when ChassisType is 3, so its limit depends on the chassis type.
        /// </summary>
        [Fact]
        public void StringLengthAndCharactersAreChecked()
        {
            using var s = new Session();
            Assert.Empty(s.Set("TorritixSmbios:\\SystemInformation\\Asset", "TX-0000042"));
            Assert.Equal("TX-0000042", s.Value("TorritixSmbios:\\SystemInformation\\Asset"));
            Assert.Equal(new[] { "StringLengthNotInRange" }, s.Set("TorritixSmbios:\\SystemInformation\\Asset", "TX-00000042"));
            Assert.Equal(new[] { "NonPrintableCharacter" }, s.Set("TorritixSmbios:\\SystemInformation\\Asset", "Caf\u00e9"));
            Assert.Empty(s.Set("TorritixSmbios:\\SystemInformation\\OwnershipTag", new string('o', 48)));
            Assert.Equal(new[] { "StringLengthNotInRange" }, s.Set("TorritixSmbios:\\SystemInformation\\OwnershipTag", new string('o', 49)));

            using var desktop = new Session(d => d["ChassisType"] = 3);
            Assert.Empty(desktop.Set("TorritixSmbios:\\SystemInformation\\OwnershipTag", new string('o', 80)));
            Assert.Equal(new[] { "StringLengthNotInRange" }, desktop.Set("TorritixSmbios:\\SystemInformation\\OwnershipTag", new string('o', 81)));
        }

        [Fact]
        public void PeakShiftDayTakesItsTimesInOrder()
        {
            using var s = new Session();
            // The day is matched in any case and stored as Sunday, while the times are stored as
            // typed, keeping 9:30 without a leading zero.
            Assert.Empty(s.Set(Power + "PeakShiftDayConfiguration", "sunday", "-StartTime 08:00 -EndTime 9:30 -ChargeStartTime 10:45"));
            var sunday = ((PeakShiftDayConfig[])s.Value(Power + "PeakShiftDayConfiguration"))[0];
            Assert.Equal(new[] { "Sunday", "08:00", "9:30", "10:45" }, new[] { sunday.Day, sunday.StartTime, sunday.EndTime, sunday.ChargeStartTime });
            // With Sunday starting at 08:00, an end of 07:00 is refused. Monday ends at 20:00, so
            // a charge start of 19:45 is refused too; both show the times must keep their order.
            Assert.Equal(new[] { "InvalidPeakShiftTimes" }, s.Set(Power + "PeakShiftDayConfiguration", "Sunday", "-EndTime 07:00"));
            Assert.Equal(new[] { "InvalidPeakShiftTimes" }, s.Set(Power + "PeakShiftDayConfiguration", "Monday", "-ChargeStartTime 19:45"));
            Assert.Equal(new[] { "InvalidTimeFormat" }, s.Set(Power + "PeakShiftDayConfiguration", "Monday", "-StartTime 24:00"));
            // 16:10 is a valid clock time yet fails as InvalidTimeFormat, while every accepted
            // time in these tests falls on a quarter hour.
            Assert.Equal(new[] { "InvalidTimeFormat" }, s.Set(Power + "PeakShiftDayConfiguration", "Monday", "-StartTime 16:10"));
            Assert.Equal(new[] { "InvalidDayOfWeek" }, s.Set(Power + "PeakShiftDayConfiguration", "Someday", "-StartTime 16:00"));
            // None of the refused Monday writes changed its 16:00 start.
            Assert.Equal("16:00", ((PeakShiftDayConfig[])s.Value(Power + "PeakShiftDayConfiguration"))[1].StartTime);
        }

        [Fact]
        public void AdvancedBatteryChargeDayTakesItsTimes()
        {
            using var s = new Session();
            Assert.Empty(s.Set(Power + "AdvancedBatteryChargeConfiguration", "Friday", "-BeginningOfDay 07:15 -WorkPeriod 10:00"));
            // Index 5 is Friday in an array that starts with Sunday.
            var friday = ((AdvBatteryDayConfig[])s.Value(Power + "AdvancedBatteryChargeConfiguration"))[5];
            Assert.Equal(new[] { "Friday", "07:15", "10:00" }, new[] { friday.Day, friday.BeginningOfDay, friday.WorkPeriod });
            // Times need the hh:mm colon form, and day names must be written in full.
            Assert.Equal(new[] { "InvalidTimeFormat" }, s.Set(Power + "AdvancedBatteryChargeConfiguration", "Friday", "-WorkPeriod 1000"));
            Assert.Equal(new[] { "InvalidDayOfWeek" }, s.Set(Power + "AdvancedBatteryChargeConfiguration", "Fri", "-WorkPeriod 10:00"));
        }

        [Fact]
        public void BootSequenceTakesDeviceNumbersOrShortForms()
        {
            using var s = new Session();
            // The listed devices move to the front in the given order and the rest keep their
            // order: 1,2,3 with 3,1 becomes 3,1,2.
            Assert.Empty(s.Set(Boot + "BootSequence", "3,1"));
            Assert.Equal(new byte[] { 3, 1, 2 }, ((BootDevice[])s.Value(Boot + "BootSequence")).Select(d => d.DeviceNumber));
            // Short forms are matched in any case: embnic is device 2 and hdd is device 1, and the
            // absent cdrom is skipped with a warning. Device 3 is left over, so the order becomes
            // 2,1,3.
            Assert.Empty(s.Set(Boot + "BootSequence", "EMBNIC,cdrom,hdd"));
            Assert.Equal("cdrom boot device is not present in this system.", Assert.Single(s.Warnings));
            Assert.Equal(new byte[] { 2, 1, 3 }, ((BootDevice[])s.Value(Boot + "BootSequence")).Select(d => d.DeviceNumber));
            // Mixing a short form with a number, or giving a misspelled short form, is refused as
            // InCorrectBootOrder.
            Assert.Equal(new[] { "InCorrectBootOrder" }, s.Set(Boot + "BootSequence", "usb,3"));
            Assert.Equal(new[] { "InCorrectBootOrder" }, s.Set(Boot + "BootSequence", "usb,hddd"));
            // An unknown device number reaches the write and fails as SMBIOSWriteFailed, with one
            // warning carrying the text shown.
            Assert.Equal(new[] { "SMBIOSWriteFailed" }, s.Set(Boot + "BootSequence", "9"));
            Assert.Equal("Index in the array not recognized\n.", Assert.Single(s.Warnings));
        }

        /// <summary>
        /// With UefiCapable false, setting the boot sequence reports no error but one warning.
        /// Get-Item returns nothing and raises the same warning.
        /// </summary>
        [Fact]
        public void PlatformThatIsNotUefiCapableRefusesBootLists()
        {
            using var s = new Session(d => d["UefiCapable"] = false);
            string warning = "This platform is not UEFI capable, hence UEFI boot lists are not supported.";
            Assert.Empty(s.Set(Boot + "BootSequence", "3,1"));
            Assert.Equal(warning, Assert.Single(s.Warnings));
            Assert.Empty(s.Run("Get-Item " + Boot + "BootSequence"));
            Assert.Equal(warning, Assert.Single(s.Warnings));
        }
    }
}
