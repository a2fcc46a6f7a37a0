using System;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;

namespace MiteRio.Hardware
{
    /// <summary>
    /// Reads the ids of this machine that HardwareInfo stores (hh0-hh5) and compares on each check.
    /// An id that cannot be read is the empty string, the same on every call.
    /// </summary>
    public static class FingerPrint
    {
        public static string MotherboardId()
        {
            return wmiValue("Win32_BaseBoard", "SerialNumber");
        }

        public static string CPUId()
        {
            return wmiValue("Win32_Processor", "ProcessorId");
        }

        public static string GraphicId()
        {
            return wmiValue("Win32_VideoController", "PNPDeviceID");
        }

        public static string BIOSId()
        {
            return wmiValue("Win32_BIOS", "SerialNumber");
        }

        public static string DiskId()
        {
            return wmiValue("Win32_DiskDrive", "SerialNumber");
        }

        public static string MACId()
        {
            try
            {
                // The first adapter by id with a hardware address, so the pick stays the same
                // whether the adapter is up or down.
                var address = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .OrderBy(n => n.Id, StringComparer.Ordinal)
                    .Select(n => n.GetPhysicalAddress().ToString())
                    .FirstOrDefault(a => !string.IsNullOrEmpty(a));
                return address ?? string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private static string wmiValue(string wmiClass, string property)
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT " + property + " FROM " + wmiClass))
                {
                    foreach (ManagementBaseObject item in searcher.Get())
                    {
                        var value = item[property];
                        if (value != null && !string.IsNullOrWhiteSpace(value.ToString()))
                            return value.ToString().Trim();
                    }
                }
            }
            catch (Exception)
            {
                // WMI is Windows only; elsewhere the id stays empty.
            }
            return string.Empty;
        }
    }
}
