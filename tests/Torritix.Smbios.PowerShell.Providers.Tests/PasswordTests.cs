/*
 * Tests how the admin, system and HDD passwords are set, changed and cleared, and how a set
 * password guards other writes. Protected builds a session whose device description holds the
 * given passwords; the empty-string default stands for a password that is not set. Each check
 * sends Set-Item through the session and compares the errors it returns. Where the error alone
 * cannot tell causes apart, the test also checks the warning or error message.
 */
using System.Text.Json.Nodes;
using Xunit;

namespace Torritix.Smbios.PowerShell.Providers.Tests
{
    /// <summary>
    /// The BIOS passwords, and writes on a password-protected machine.
    /// </summary>
    public class PasswordTests
    {
        private const string Admin = "TorritixSmbios:\\Security\\AdminPassword";
        private const string SystemPassword = "TorritixSmbios:\\Security\\SystemPassword";
        private const string Hdd = "TorritixSmbios:\\Security\\HDDPassword";
        private const string AutoOn = "TorritixSmbios:\\PowerManagement\\AutoOnHr";

        /// <summary>
        /// The callback overwrites all three password fields of the description node d, so any
        /// password not passed in is stored as empty.
        /// </summary>
        private static Session Protected(string admin = "", string system = "", string hdd = "")
        {
            return new Session(d =>
            {
                d["AdminPassword"] = admin;
                d["SystemPassword"] = system;
                d["HddPassword"] = hdd;
            });
        }

        [Fact]
        public void AdminPasswordIsSetChangedAndCleared()
        {
            using var s = new Session();
            // At first no password is set, so the admin password is set without an old one. From
            // then on, the AutoOnHr write needs it.
            Assert.Empty(s.Set(Admin, "first1"));
            Assert.Equal(new[] { "PasswordSetButNotProvided" }, s.Set(AutoOn, "5"));
            // Changing the admin password takes the old one, and the next write takes the new one.
            Assert.Empty(s.Set(Admin, "second2", "-Password first1"));
            Assert.Empty(s.Set(AutoOn, "5", "-Password second2"));
            // An empty value clears the password, after which a write with no password passes
            // again.
            Assert.Empty(s.Set(Admin, "", "-Password second2"));
            Assert.Empty(s.Set(AutoOn, "6"));
            Assert.Equal("6", s.Value(AutoOn));
        }

        [Fact]
        public void PasswordSecureWorksLikePasswordAndAPasswordVariableServesTwice()
        {
            using var s = Protected(system: "user1234");
            // A SecureString holding the same text is accepted in place of -Password.
            s.Run("$secure = ConvertTo-SecureString user1234 -AsPlainText -Force; Set-Item " + AutoOn + " 7 -PasswordSecure $secure");
            Assert.Empty(s.Errors);
            Assert.Equal("7", s.Value(AutoOn));
            // The same variable passed to two writes must work both times and still hold its text
            // afterwards; the throw checks this.
            s.Run("$pw = 'user1234'; Set-Item " + AutoOn + " 8 -Password $pw; Set-Item " + AutoOn + " 9 -Password $pw; if ($pw -ne 'user1234') { throw 'changed' }");
            Assert.Empty(s.Errors);
            Assert.Equal("9", s.Value(AutoOn));
            // Giving both -Password and -PasswordSecure is refused, even when both hold the right
            // password.
            s.Run("Set-Item " + AutoOn + " 10 -Password user1234 -PasswordSecure $secure");
            Assert.Equal("PasswordProvidedIncorrectly", Assert.Single(s.Errors));
        }

        [Fact]
        public void NewPasswordsKeepToTheirRulesAndCombinations()
        {
            using var s = Protected(system: "user1234");
            // With only a system password set, setting an admin password is refused even when the
            // right -Password is given.
            Assert.Equal(new[] { "FailedToSetAdminPassword" }, s.Set(Admin, "admin123", "-Password user1234"));
            // Three characters is outside the allowed length, é is not taken as printable, and a
            // wrong old password gives SMBIOSWriteFailed with its own warning.
            Assert.Equal(new[] { "NewPasswordNotInRange" }, s.Set(SystemPassword, "abc", "-Password user1234"));
            Assert.Equal(new[] { "NonPrintableCharacter" }, s.Set(SystemPassword, "pass\u00e9word", "-Password user1234"));
            Assert.Equal(new[] { "SMBIOSWriteFailed" }, s.Set(SystemPassword, "newpass1", "-Password wrong"));
            Assert.Equal("Old password is not correct.", Assert.Single(s.Warnings));
            // Clearing the system password with the right old one leaves no password set, so the
            // admin password can then be set without one.
            Assert.Empty(s.Set(SystemPassword, "", "-Password user1234"));
            Assert.Empty(s.Set(Admin, "admin123"));
        }

        [Fact]
        public void HddPasswordNeedsTheAdminPasswordWhenOneIsSet()
        {
            using var s = Protected(admin: "admin123");
            // With an admin password set, an HDD write without -AdminPassword is refused outright,
            // and a wrong one fails with the message checked next.
            Assert.Equal(new[] { "AdminOnlyChangeHDD" }, s.Set(Hdd, "disk1", "-Password admin123"));
            Assert.Equal(new[] { "SMBIOSWriteFailed" }, s.Set(Hdd, "disk1", "-Password admin123 -AdminPassword wrong"));
            Assert.Contains("Admin password is not correct.", s.ErrorMessages[0]);
            Assert.Empty(s.Set(Hdd, "disk1", "-Password admin123 -AdminPassword admin123"));
            // Once an HDD password exists, -Password must hold it. Leaving it out, giving a wrong
            // one, and asking for 33 characters each fail in their own way.
            Assert.Equal(new[] { "PasswordSetButNotProvided" }, s.Set(Hdd, "disk2", "-AdminPassword admin123"));
            Assert.Equal(new[] { "SMBIOSWriteFailed" }, s.Set(Hdd, "disk2", "-Password wrong -AdminPassword admin123"));
            Assert.Contains("Old password is not correct.", s.ErrorMessages[0]);
            Assert.Equal(new[] { "NewPasswordNotInRange" }, s.Set(Hdd, new string('d', 33), "-Password disk1 -AdminPassword admin123"));
        }

        [Fact]
        public void HddPasswordNeedsAPresentDriveWithNoRestartPending()
        {
            // An empty Hdds list is not an error: the write returns nothing and warns that no HDD
            // was found.
            using var none = new Session(d => d["Hdds"] = new JsonArray());
            Assert.Empty(none.Set(Hdd, "disk1"));
            Assert.Equal("No HDD found. Exiting.", Assert.Single(none.Warnings));

            // A first HDD marked PendingRestart Yes blocks the write.
            using var pending = new Session(d => d["Hdds"][0]["Info"]["PendingRestart"] = "Yes");
            Assert.Equal(new[] { "RebootPendingForHDD" }, pending.Set(Hdd, "disk1"));
        }

        [Fact]
        public void ProtectedMachineWritesOnlyWithTheRightPassword()
        {
            using var s = Protected(admin: "admin123");
            // The missing and the wrong password must both leave AutoOnHr at 0; only the admin
            // password lets the write through.
            Assert.Equal(new[] { "PasswordSetButNotProvided" }, s.Set(AutoOn, "5"));
            Assert.Equal(new[] { "SMBIOSWriteFailed" }, s.Set(AutoOn, "5", "-Password wrong"));
            Assert.Contains("Incorrect password provided!", s.ErrorMessages[0]);
            Assert.Equal("0", s.Value(AutoOn));
            Assert.Empty(s.Set(AutoOn, "5", "-Password admin123"));
            Assert.Equal("5", s.Value(AutoOn));
        }

        [Fact]
        public void WriteTheInterfaceRefusesBeforeTheBiosIsAMetaDataError()
        {
            using var s = new Session();
            // A PLDM attribute the interface refuses before the BIOS is called must report
            // MetaDataError with this message, not a write failure.
            Assert.Equal(new[] { "MetaDataError" }, s.Set("TorritixSmbios:\\PowerManagement\\USB PowerShare (PLDM)", "Disabled"));
            Assert.Contains("Unknown error occured before BIOS interface could be invoked.", s.ErrorMessages[0]);
        }
    }
}
