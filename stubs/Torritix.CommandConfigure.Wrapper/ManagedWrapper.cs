// Stand-in for the BIOS interface library of a Torritix machine. It answers from a device
// description (SampleDevice.json beside this assembly, or the file that TORRITIX_SMBIOS_DEVICE
// names) and keeps the changes made through it in memory until UnInitialize.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Xml.Linq;

namespace Torritix.CommandConfigure.Wrapper
{
    /// <summary>
    /// The state of the device, as the description file holds it.
    /// </summary>
    internal class Device
    {
        public string Metadata { get; set; }
        public List<ushort> SupportedTokens { get; set; }
        public bool PldmCapable { get; set; }
        public bool UefiCapable { get; set; }
        public int ChassisType { get; set; }
        public int AssetTagMaxLength { get; set; }
        public uint[] AdminPasswordLength { get; set; }
        public uint[] SystemPasswordLength { get; set; }
        public string AdminPassword { get; set; }
        public string SystemPassword { get; set; }
        public string HddPassword { get; set; }
        public Dictionary<string, string> Values { get; set; }
        public List<PldmAttribute> PldmAttributes { get; set; }
        public List<Dictionary<string, string>> Processors { get; set; }
        public List<Dictionary<string, string>> Batteries { get; set; }
        public List<Hdd> Hdds { get; set; }
        public List<BootDevice> BootDevices { get; set; }
        public List<string> ShortForms { get; set; }
        public List<string[]> PeakShiftDays { get; set; }
        public List<string[]> AdvancedBatteryChargeDays { get; set; }
        public int? ForcedNetworkFlag { get; set; }
    }

    internal class PldmAttribute
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string CurrentValue { get; set; }
        public List<string> PossibleValues { get; set; }
    }

    internal class Hdd
    {
        public bool Locked { get; set; }
        public Dictionary<string, string> Info { get; set; }
    }

    internal class BootDevice
    {
        public string Name { get; set; }
        public string Active { get; set; }
        public ushort Number { get; set; }
        public string ShortForm { get; set; }
    }

    /// <summary>
    /// The calls the provider makes into the BIOS interface.
    /// </summary>
    public class ManagedWrapper
    {
        private const int Success = 0, Failure = 1, AuthenticationError = 12, AttributeNotExist = 10003;

        private Device device;
        private string metadata;
        private Dictionary<string, XElement> items;

        public int Initialize()
        {
            string path = Environment.GetEnvironmentVariable("TORRITIX_SMBIOS_DEVICE");
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(Path.GetDirectoryName(typeof(ManagedWrapper).Assembly.Location), "SampleDevice.json");
            }
            device = JsonSerializer.Deserialize<Device>(File.ReadAllText(path),
                new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip });
            metadata = File.ReadAllText(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), device.Metadata));
            items = null;
            return Success;
        }

        public void UnInitialize()
        {
            device = null;
            metadata = null;
            items = null;
        }

        public void GetXMLBuffer(ref string xml)
        {
            xml = metadata;
        }

        public bool IsTokenSupported(ushort token)
        {
            return device.SupportedTokens.Contains(token);
        }

        public void IsBIOSPlatformPLDMCapable(ref bool capable)
        {
            capable = device.PldmCapable;
        }

        public void IsPlatformUefiCapable(ref bool capable)
        {
            capable = device.UefiCapable;
        }

        public void GetChassisType(ref int chassisType)
        {
            chassisType = device.ChassisType;
        }

        public int GetAssetMaxValue()
        {
            return device.AssetTagMaxLength;
        }

        public void GetAdminPwdLengthRange(ref uint min, ref uint max)
        {
            min = device.AdminPasswordLength[0];
            max = device.AdminPasswordLength[1];
        }

        public void GetUserPwdLengthRange(ref uint min, ref uint max)
        {
            min = device.SystemPasswordLength[0];
            max = device.SystemPasswordLength[1];
        }

        /// <summary>
        /// System 1, admin 2 and HDD 4, added.
        /// </summary>
        public void IsBIOSPasswordSet(ref uint passwords)
        {
            passwords = (IsSet(device.SystemPassword) ? 1u : 0) + (IsSet(device.AdminPassword) ? 2u : 0) + (IsSet(device.HddPassword) ? 4u : 0);
        }

        public void GetCurrentValue(string category, string name, out string value)
        {
            XElement item = Find(name);
            PldmAttribute pldm = Pldm(name);
            value = null;
            if (pldm != null)
            {
                value = pldm.CurrentValue;
            }
            else if (item != null)
            {
                device.Values.TryGetValue((string)item.Element("Name"), out value);
            }
            value = value ?? string.Empty;
        }

        public int GetAttributeDetails(string name, uint type, ref string displayName, ref string currentSetting,
            ref string displayName2, ref List<string> possibleValues)
        {
            // The firmware knows a PLDM attribute by one name only.
            PldmAttribute pldm = device.PldmAttributes.Find(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (pldm == null)
            {
                return Failure;
            }
            displayName = displayName2 = pldm.DisplayName;
            currentSetting = pldm.CurrentValue;
            possibleValues = new List<string>(pldm.PossibleValues);
            return Success;
        }

        /// <summary>
        /// Four entries a day for the peak shift days, three for the advanced battery charge days,
        /// eight an HDD for HDDInfo.
        /// </summary>
        public void GetNameValues(string category, string name, List<KeyValuePair<string, string>> namevalues)
        {
            switch (NameOf(name))
            {
                case "PeakShiftDayConfiguration":
                    AddDays(device.PeakShiftDays, namevalues, "Day", "StartTime", "EndTime", "ChargeStartTime");
                    break;
                case "AdvancedBatteryChargeConfiguration":
                    AddDays(device.AdvancedBatteryChargeDays, namevalues, "Day", "BeginningOfDay", "WorkPeriod");
                    break;
                case "HDDInfo":
                    device.Hdds.ForEach(hdd => namevalues.AddRange(hdd.Info));
                    break;
            }
        }

        public void GetProcessorCount(ref uint count)
        {
            count = (uint)device.Processors.Count;
        }

        public void GetProcessorValues(int index, List<KeyValuePair<string, string>> namevalues)
        {
            namevalues.AddRange(device.Processors[index]);
        }

        public void GetBatteryCount(ref uint count)
        {
            count = (uint)device.Batteries.Count;
        }

        /// <summary>
        /// Batteries are counted from 1.
        /// </summary>
        public void GetBatteryInformation(int index, List<KeyValuePair<string, string>> namevalues)
        {
            if (index >= 1 && index <= device.Batteries.Count)
            {
                namevalues.AddRange(device.Batteries[index - 1]);
            }
        }

        public void GetHDDHandles(List<KeyValuePair<uint, string>> handles, List<KeyValuePair<uint, string>> lockStates)
        {
            for (int i = 0; i < device.Hdds.Count; i++)
            {
                (device.Hdds[i].Locked ? lockStates : handles).Add(new KeyValuePair<uint, string>((uint)i, device.Hdds[i].Info["HDDName"]));
            }
        }

        /// <summary>
        /// One tab-separated line a device: name, active, device number, short form.
        /// </summary>
        public void GetBootOrder(string category, string name, List<string> lines)
        {
            lines.AddRange(device.BootDevices.Select(d => string.Join("\t", d.Name, d.Active, d.Number, d.ShortForm)));
        }

        public bool IsValidShortForm(string shortForm)
        {
            return device.ShortForms.Contains(shortForm, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The device number of the present device with that short form, 65535 when none is.
        /// </summary>
        public ushort MapBootItemToIndex(string shortForm)
        {
            BootDevice present = device.BootDevices.Find(d => d.ShortForm.Equals(shortForm, StringComparison.OrdinalIgnoreCase));
            return present == null ? ushort.MaxValue : present.Number;
        }

        public int getForcedNetworkFlag()
        {
            return device.ForcedNetworkFlag ?? int.MaxValue;
        }

        public int setForcedNetworkFlag(int value)
        {
            device.ForcedNetworkFlag = value;
            return 1;
        }

        /// <summary>
        /// Checks the password, applies the value and reports: cbRes1 is the interface status, tgbRes
        /// the call's own result.
        /// </summary>
        public void SetCurrentValue(string category, string name, string value, List<KeyValuePair<string, string>> parameters,
            ref int cbRes1, ref int tgbRes)
        {
            XElement item = Find(name);
            if (item == null)
            {
                cbRes1 = Failure;
                tgbRes = AttributeNotExist;
                return;
            }
            string attribute = (string)item.Element("Name");
            string password = Parameter(parameters, "Password");
            cbRes1 = tgbRes = Success;
            if ((string)item.Attribute("Type") == "Password")
            {
                SetPassword(attribute, value, password, Parameter(parameters, "AdminPassword"), ref cbRes1, ref tgbRes);
                return;
            }
            if (!Authorized(password, ref cbRes1, ref tgbRes))
            {
                return;
            }
            if (attribute == "PeakShiftDayConfiguration")
            {
                SetDay(device.PeakShiftDays, value, parameters, "StartTime", "EndTime", "ChargeStartTime");
            }
            else if (attribute == "AdvancedBatteryChargeConfiguration")
            {
                SetDay(device.AdvancedBatteryChargeDays, value, parameters, "BeginningOfDay", "WorkPeriod");
            }
            else if (Pldm(attribute) != null)
            {
                PldmAttribute pldm = Pldm(attribute);
                pldm.CurrentValue = pldm.PossibleValues.Find(v => v.Equals(value, StringComparison.OrdinalIgnoreCase)) ?? value;
            }
            else
            {
                // An enumeration value given in its display form, or in another case, is stored in
                // its internal form.
                XElement valuestruct = item.Elements("ValueStruct").FirstOrDefault(v =>
                    value.Equals((string)v.Element("Value"), StringComparison.OrdinalIgnoreCase) ||
                    value.Equals((string)v.Element("DisplayValue"), StringComparison.OrdinalIgnoreCase));
                device.Values[attribute] = valuestruct == null ? value : (string)valuestruct.Element("Value");
            }
        }

        /// <summary>
        /// The listed device numbers first, in that order, then the other devices.
        /// </summary>
        public void SetBootOrder(string category, string name, List<ushort> order, List<KeyValuePair<string, string>> parameters,
            ref int cbRes1, ref int tgbRes)
        {
            cbRes1 = tgbRes = Success;
            if (!Authorized(Parameter(parameters, "Password"), ref cbRes1, ref tgbRes))
            {
                return;
            }
            if (order.Any(n => !device.BootDevices.Exists(d => d.Number == n)))
            {
                cbRes1 = Failure;
                tgbRes = 2;
                return;
            }
            device.BootDevices = order.Select(n => device.BootDevices.Find(d => d.Number == n))
                .Concat(device.BootDevices.Where(d => !order.Contains(d.Number))).ToList();
        }

        private static bool IsSet(string password)
        {
            return !string.IsNullOrEmpty(password);
        }

        /// <summary>
        /// A protected write needs the admin password when one is set, else the system password
        /// when one is set.
        /// </summary>
        private bool Authorized(string password, ref int cbRes1, ref int tgbRes)
        {
            string required = IsSet(device.AdminPassword) ? device.AdminPassword : device.SystemPassword;
            if (IsSet(required) && password != required)
            {
                cbRes1 = AuthenticationError;
                tgbRes = -1;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The value is the new password and "" clears it; the old one must be given when set.
        /// </summary>
        private void SetPassword(string attribute, string value, string password, string adminPassword, ref int cbRes1, ref int tgbRes)
        {
            if (attribute == "HDDPassword")
            {
                if (IsSet(device.AdminPassword) && adminPassword != device.AdminPassword)
                {
                    cbRes1 = Failure;
                    tgbRes = 4;
                }
                else if (IsSet(device.HddPassword) && password != device.HddPassword)
                {
                    cbRes1 = Failure;
                    tgbRes = 3;
                }
                else
                {
                    device.HddPassword = value;
                }
                return;
            }
            bool admin = attribute == "AdminPassword";
            string old = admin ? device.AdminPassword : IsSet(device.SystemPassword) ? device.SystemPassword : device.AdminPassword;
            if (IsSet(old) && password != old)
            {
                cbRes1 = Failure;
                tgbRes = 2;
            }
            else if (admin)
            {
                device.AdminPassword = value;
            }
            else
            {
                device.SystemPassword = value;
            }
        }

        private static string Parameter(List<KeyValuePair<string, string>> parameters, string key)
        {
            return parameters.Find(p => p.Key == key).Value ?? string.Empty;
        }

        private static void AddDays(List<string[]> days, List<KeyValuePair<string, string>> namevalues, params string[] keys)
        {
            foreach (string[] day in days)
            {
                namevalues.AddRange(keys.Select((key, i) => new KeyValuePair<string, string>(key, day[i])));
            }
        }

        /// <summary>
        /// The value names the day; an empty time keeps the stored one.
        /// </summary>
        private static void SetDay(List<string[]> days, string value, List<KeyValuePair<string, string>> parameters, params string[] keys)
        {
            string[] day = days.Find(d => d[0].Equals(value, StringComparison.OrdinalIgnoreCase));
            for (int i = 0; day != null && i < keys.Length; i++)
            {
                string time = Parameter(parameters, keys[i]);
                day[i + 1] = time == string.Empty ? day[i + 1] : time;
            }
        }

        /// <summary>
        /// The PLDM attribute known by this name, or by the Name or AliasName of its metadata item.
        /// </summary>
        private PldmAttribute Pldm(string name)
        {
            XElement item = Find(name);
            string[] names = item == null ? new[] { name } : new[] { name, (string)item.Element("Name"), (string)item.Element("AliasName") };
            return device.PldmAttributes.Find(p => names.Contains(p.Name, StringComparer.OrdinalIgnoreCase));
        }

        private string NameOf(string name)
        {
            XElement item = Find(name);
            return item == null ? null : (string)item.Element("Name");
        }

        /// <summary>
        /// The metadata item that has this Name, AliasName or DisplayName, in any case and with or
        /// without spaces.
        /// </summary>
        private XElement Find(string name)
        {
            if (items == null)
            {
                items = new Dictionary<string, XElement>();
                foreach (XElement item in XDocument.Parse(metadata).Descendants("ConfigItem").Where(i => (string)i.Attribute("Type") != "FormReference"))
                {
                    foreach (string key in new[] { "Name", "AliasName", "DisplayName" }.Select(e => (string)item.Element(e)).Where(k => k != null))
                    {
                        items.TryAdd(Key(key), item);
                    }
                }
            }
            XElement found;
            return items.TryGetValue(Key(name), out found) ? found : null;
        }

        private static string Key(string name)
        {
            return name.Replace(" ", string.Empty).ToLowerInvariant();
        }
    }
}
