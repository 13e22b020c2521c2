// Stand-in for WMI (System.Management), which is a Windows service: answers the two queries the
// provider makes from /proc/meminfo and /sys/class/power_supply. Its assembly is not named
// System.Management, because PowerShell ships its own System.Management.dll.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    /// <summary>
    /// Options of a query; the stand-in reads local files and does not wait.
    /// </summary>
    public class EnumerationOptions
    {
        public TimeSpan Timeout { get; set; }
    }

    /// <summary>
    /// One WMI instance: its properties by name, null for a property it does not have.
    /// </summary>
    public class ManagementObject : IDisposable
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName]
        {
            get
            {
                object value;
                return properties.TryGetValue(propertyName, out value) ? value : null;
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The instances a query or a class returned.
    /// </summary>
    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public int Count
        {
            get { return objects.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Instances of a WMI class; a class the stand-in does not know has none.
        /// </summary>
        internal static ManagementObjectCollection Of(string className)
        {
            List<ManagementObject> objects = new List<ManagementObject>();
            if (className.Equals("Win32_OperatingSystem", StringComparison.OrdinalIgnoreCase))
            {
                // MemAvailable is given in kB, the unit WMI reports FreePhysicalMemory in.
                string line = File.ReadLines("/proc/meminfo").FirstOrDefault(l => l.StartsWith("MemAvailable:"));
                if (line != null)
                {
                    string kilobytes = line.Split(' ', StringSplitOptions.RemoveEmptyEntries)[1];
                    objects.Add(new ManagementObject(new Dictionary<string, object> { { "FreePhysicalMemory", ulong.Parse(kilobytes) } }));
                }
            }
            else if (className.Equals("Win32_Battery", StringComparison.OrdinalIgnoreCase) && Directory.Exists("/sys/class/power_supply"))
            {
                foreach (string supply in Directory.GetDirectories("/sys/class/power_supply"))
                {
                    string typeFile = Path.Combine(supply, "type");
                    if (File.Exists(typeFile) && File.ReadAllText(typeFile).Trim() == "Battery")
                    {
                        objects.Add(new ManagementObject(new Dictionary<string, object> { { "DeviceID", Path.GetFileName(supply) } }));
                    }
                }
            }
            return new ManagementObjectCollection(objects);
        }
    }

    /// <summary>
    /// A WQL query of the form "SELECT properties FROM class".
    /// </summary>
    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        public EnumerationOptions Options { get; set; }

        public ManagementObjectCollection Get()
        {
            string[] words = query.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int from = Array.FindIndex(words, w => w.Equals("FROM", StringComparison.OrdinalIgnoreCase));
            return ManagementObjectCollection.Of(from >= 0 && from + 1 < words.Length ? words[from + 1] : string.Empty);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A WMI class, whose instances are listed by GetInstances.
    /// </summary>
    public class ManagementClass : IDisposable
    {
        private readonly string className;

        public ManagementClass(string path)
        {
            className = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            return ManagementObjectCollection.Of(className);
        }

        public void Dispose()
        {
        }
    }
}
