/*
 * String identifiers for the provider's error cases, running from drive and path errors through
 * password, boot order, metadata, time, number and length range, color, HDD and write-permission
 * errors. Each is a const string, so the text after the equals sign is the ID any consumer sees,
 * not the member name.
 */
namespace Torritix.Smbios.PowerShell.Providers
{
    /// <summary>
    /// Internal and static, so only code in this assembly can name these IDs, and there is nothing
    /// to instantiate.
    /// </summary>
    internal static class ErrorIDs
    {
        // Drive error IDs
        public const string NullDrive = "NullDrive";
        public const string DefaultDriveInitFailed = "DefaultDriveInitFailed";
        public const string NoRoot = "NoRoot";
        public const string NewDriveNotSupported = "NewDriveNotSupported";
        public const string InvalidRootDirectory = "InvalidRootDirectory";
        public const string TorritixSmbiosProvDriveExpected = "IxveVexDriveExpected";
        /// <summary>
        /// The ID text carries a prefix that the member name lacks, so code that matches on the
        /// text must use TorritixSmbiosPathNotFound.
        /// </summary>
        public const string PathNotFound = "TorritixSmbiosPathNotFound";
        public const string InvalidPath = "InvalidPath";
        public const string SetItemForReadOnlyError = "SetItemForReadOnlyError";
        public const string InvalidPossibleValue = "InvalidPossibleValue";

        public const string FailedToSetAdminPassword = "FailedToSetAdminPassword";
        public const string PasswordSetButNotProvided = "PasswordSetButNotProvided";
        public const string NewPasswordNotInRange = "NewPasswordNotInRange";
        public const string InCorrectBootOrder = "InCorrectBootOrder";
        public const string MetaDataError = "MetaDataError";
        public const string SMBIOSWriteFailed = "SMBIOSWriteFailed";
        public const string InvalidDayOfWeek = "InvalidDayOfWeek";
        public const string InvalidTimeFormat = "InvalidTimeFormat";
        public const string InvalidPeakShiftTimes = "InvalidPeakShiftTimes";
        /// <summary>
        /// Numeric range, unparsable numbers and string length each get their own ID, so a new
        /// check should reuse the matching one rather than share a single range ID.
        /// </summary>
        public const string NumberNotInRange = "NumberNotInRange";
        public const string NotValidNumber = "NotValidNumber";
        public const string StringLengthNotInRange = "StringLengthNotInRange";
        public const string InvalidPrimaryBatteryCustomChargeDifference = "InvalidPrimaryBatteryCustomChargeDifference";
        public const string InvalidSliceBatteryCustomChargeDifference = "InvalidSliceBatteryCustomChargeDifference";
        public const string PasswordProvidedIncorrectly = "PasswordProvidedIncorrectly";
        /// <summary>
        /// The color IDs cover a name that isn't supported, a name given twice, a no-color choice
        /// mixed with colors, more than one active color, and RGB text that is malformed, not a
        /// number or out of range.
        /// </summary>
        public const string UnsupportedColorName = "UnsupportedColorName";
        public const string InvalidCombinationOfNoColorAndSupportedColors = "InvalidCombinationOfNoColorAndSupportedColors";
        public const string DuplicateColorName = "DuplicateColorName";
        public const string OnlyOneColorAllowedForActiveColor = "OnlyOneColorAllowedForActiveColor";
        public const string InvalidRGBFormat = "InvalidRGBFormat";
        public const string NotValidNumberForRGB = "NotValidNumberForRGB";
        public const string NumberNotInRangeOfRGB = "NumberNotInRangeOfRGB";
        public const string RebootPendingForHDD = "RebootPendingForHDD";
        public const string AdminOnlyChangeHDD = "AdminOnlyChangeHDD";
        public const string ReadOnlyValue = "ReadOnlyValue";
        public const string SetNotAllowed = "SetNotAllowed";
        /// <summary>
        /// Here the member name and the ID text differ as well: the text is NonPrintableCharacter.
        /// </summary>
        public const string NotPrintableChar = "NonPrintableCharacter";
        public const string SecureBootEnabledOrLegacyOromDisabled = "SecureBootEnabledOrLegacyOromDisabled";
        public const string UEFIvariableNotAbleToFetch = "uefi variable to able to fetch";


    }
}
