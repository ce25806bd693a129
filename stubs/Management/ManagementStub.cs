// Stand-in for Windows WMI (System.Management), used when building off Windows (Mono throws NotImplementedException there).
// Holds only what SydaLia's SerialDevice calls; answers "Select * From Win32_PnPEntity" from the serial devices in /sys/class/tty.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementBaseObject : IDisposable
    {
        internal readonly Dictionary<string, object> Properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string propertyName] { get { return GetPropertyValue(propertyName); } }

        public object GetPropertyValue(string propertyName)
        {
            object v;
            if (!Properties.TryGetValue(propertyName, out v))
            {
                throw new ManagementException("Not found: " + propertyName);
            }
            return v;
        }

        /// <summary>
        /// This does nothing here, whereas the real ManagementBaseObject releases its underlying
        /// WMI object on Dispose.
        /// </summary>
        public void Dispose() { }
    }

    public class ManagementObject : ManagementBaseObject
    {
    }

    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ManagementObjectCollection : ICollection, IDisposable
    {
        readonly List<ManagementBaseObject> items;

        internal ManagementObjectCollection(List<ManagementBaseObject> items) { this.items = items; }

        public int Count { get { return items.Count; } }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return this; } }
        public void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public void Dispose() { }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        const string TtyDir = "/sys/class/tty";
        readonly string query;

        public ManagementObjectSearcher(string queryString) { query = queryString ?? ""; }

        public ManagementObjectCollection Get()
        {
            List<ManagementBaseObject> list = new List<ManagementBaseObject>();
            // Only the class name after "from" is read, and any where clause or property list is
            // ignored. A class other than Win32_PnPEntity yields an empty collection, whereas the
            // real searcher runs the whole WQL query through WMI.
            Match m = Regex.Match(query, @"\bfrom\s+(\w+)", RegexOptions.IgnoreCase);
            if (!m.Success || !m.Groups[1].Value.Equals("Win32_PnPEntity", StringComparison.OrdinalIgnoreCase) || !Directory.Exists(TtyDir))
            {
                return new ManagementObjectCollection(list);
            }
            string[] ttys = Directory.GetFileSystemEntries(TtyDir);
            Array.Sort(ttys, StringComparer.Ordinal);
            foreach (string tty in ttys)
            {
                string dev = RealPath(Path.Combine(tty, "device"));
                if (dev == null)
                {
                    continue; // virtual terminal, no hardware behind it
                }
                string name = Path.GetFileName(tty);
                string driver = RealPath(Path.Combine(dev, "driver"));
                driver = driver == null ? "" : Path.GetFileName(driver);
                string manufacturer = Up(dev, "manufacturer"), product = Up(dev, "product");
                string vid = Up(dev, "idVendor"), pid = Up(dev, "idProduct"), serial = Up(dev, "serial");
                ManagementObject o = new ManagementObject();
                o.Properties["Name"] = (product ?? (driver != "" ? driver : "Serial port")) + " (" + name + ")";
                o.Properties["DeviceID"] = vid != null && pid != null
                    ? "USB\\VID_" + vid.ToUpperInvariant() + "&PID_" + pid.ToUpperInvariant() + "\\" + (serial ?? name)
                    : dev;
                o.Properties["Manufacturer"] = manufacturer ?? "";
                o.Properties["Service"] = driver;
                // This is always "OK" here, while WMI reports each device's actual status.
                o.Properties["Status"] = "OK";
                list.Add(o);
            }
            return new ManagementObjectCollection(list);
        }

        public void Dispose() { }

        // First file of that name in dev or one of its parents (USB attributes sit two or three levels up).
        static string Up(string dev, string file)
        {
            for (string d = dev; d != null && d.Length > "/sys/devices".Length; d = Path.GetDirectoryName(d))
            {
                string p = Path.Combine(d, file);
                if (File.Exists(p))
                {
                    try { return File.ReadAllText(p).Trim(); } catch (Exception) { return null; }
                }
            }
            return null;
        }

        [DllImport("libc", SetLastError = true)]
        static extern IntPtr realpath(string path, IntPtr resolved);

        [DllImport("libc")]
        static extern void free(IntPtr p);

        // Resolves symlinks the way the kernel does (Mono's path handling would fold "..", which is wrong in sysfs).
        static string RealPath(string path)
        {
            try
            {
                IntPtr p = realpath(path, IntPtr.Zero);
                if (p == IntPtr.Zero)
                {
                    return null;
                }
                string s = Marshal.PtrToStringAnsi(p);
                free(p);
                return s;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
