/*
 * Lists Windows plug-and-play devices through WMI and derives COM port names from them.
 * GetSerialDevices queries every Win32_PnPEntity and copies five text properties into a new
 * SerialDevice, leaving absent ones as empty strings; it disposes each WMI object as it goes. The
 * two string-returning methods filter that list and cut the port name out of each device's display
 * name.
 */
using SydaLia.Parameters;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;// For ManagementClass-NameSpace
using System.Windows.Forms;

namespace SydaLia.Devices
{
    public class SerialDevice
    {
        /// <summary>
        /// Private, and filled only by GetSerialDevices, so callers see them only through the two
        /// filter methods.
        /// </summary>
        string Name = string.Empty;
        string DeviceID = string.Empty;
        string Manufacturer = string.Empty;
        string Status = string.Empty;
        string Service = string.Empty;

        public static List<SerialDevice> GetSerialDevices()
        {
            string GetQuery = "Select * From Win32_PnPEntity";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(GetQuery);

            List<SerialDevice> dev = new List<SerialDevice>();

            ManagementObjectCollection services = searcher.Get();
            // Every plug-and-play device is returned, not only serial ones; the filtering happens
            // in the callers.
            foreach (ManagementObject service in services)
            {
                SerialDevice SD = new SerialDevice();

                if (service.GetPropertyValue("Name") != null)
                {
                    SD.Name = service.GetPropertyValue("Name").ToString();
                }

                if (service.GetPropertyValue("DeviceID") != null)
                {
                    SD.DeviceID = service.GetPropertyValue("DeviceID").ToString();
                }

                if (service.GetPropertyValue("Manufacturer") != null)
                {
                    SD.Manufacturer = service.GetPropertyValue("Manufacturer").ToString();
                }

                if (service.GetPropertyValue("Service") != null)
                {
                    SD.Service = service.GetPropertyValue("Service").ToString();
                }

                if (service.GetPropertyValue("Status") != null)
                {
                    SD.Status = service.GetPropertyValue("Status").ToString();
                }
                dev.Add(SD);
                service.Dispose();
            }
            services.Dispose();
            searcher.Dispose();



            return dev;
        }

        /// <summary>
        /// Keeps only devices whose upper-cased manufacturer contains a fixed maker string, then
        /// extracts the port name.
        /// </summary>
        public static List<string> GetTelvilorSerialDevices()
        {
            List<string> result = new List<string>();

            List<SerialDevice> b = GetSerialDevices();
            foreach (SerialDevice sd in b)
            {
                if (sd.Manufacturer.ToUpper().Contains("TELVILOR ELECTRONICS"))
                {
                    // Only names containing "(COM" yield a port.
                    int index = sd.Name.ToUpper().IndexOf("(COM");
                    if (index >= 0 && index < sd.Name.Length)
                    {
                        // Takes the text between the parenthesis and the final character: "USB
                        // Serial Port (COM3)" gives index 16 and Substring(17, 4), which is
                        // "COM3". The result is always upper-case.
                        result.Add(sd.Name.ToUpper().Substring(index + 1, sd.Name.Length - index - 2));
                    }
                }
            }

            return result;
        }




        /// <summary>
        /// Same extraction as above, for every device whatever its manufacturer.
        /// </summary>
        public static List<string> GetGeneralSerialDevices()
        {
            List<string> result = new List<string>();

            List<SerialDevice> b = GetSerialDevices();
            foreach (SerialDevice sd in b)
            {
                int index = sd.Name.ToUpper().IndexOf("(COM");
                if (index >= 0 && index < sd.Name.Length)
                {
                    result.Add(sd.Name.ToUpper().Substring(index + 1, sd.Name.Length - index - 2));
                }
            }

            return result;
        }
    }
}
