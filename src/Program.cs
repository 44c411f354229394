using System;
using System.Management;

namespace GetPhysicalMedia
{
    class Program
    {
        static void Main(string[] args)
        {
            // build an XML string to contain the data we collect
            string data = "";
            // The root element is always written, so no USB disks gives an empty <physicalMedia>
            // block.
            data += "<physicalMedia>\n";

            // query WMI for USB Win32_DiskDrive objects
            ManagementObjectSearcher diskSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive WHERE InterfaceType='USB'");

            // for each returned object
            foreach (ManagementObject mo in diskSearcher.Get())
            {
                // pull the properties
                foreach (PropertyData pd in mo.Properties)
                {

                }

                // find the associated logical drive letter
                string driveLetter = "";
                foreach (ManagementObject partition in mo.GetRelated("Win32_DiskPartition"))
                {
                    foreach (ManagementBaseObject disk in partition.GetRelated("Win32_LogicalDisk"))
                    {
                        // Overwritten on each match, so a disk with several lettered partitions
                        // reports only the last letter found. It stays empty when no partition has
                        // a logical disk.
                        driveLetter = Convert.ToString(disk["Name"]);
                    }
                }

                // get the serial number
                ManagementObject device = new ManagementObject("Win32_PhysicalMedia.Tag='" + mo["SerialNumber"] + "'");

                // get the serial number on the USB bridge
                ManagementObject usbBridge = new ManagementObject("Win32_PhysicalMedia.Tag='" + mo["PNPDeviceID"] + "'");

                // break up the bridge string so we can grab the serial number
                var bridgeStrings = usbBridge.ToString().Split(new string[] { "\\" }, StringSplitOptions.None);

                // Takes the last backslash-separated segment of the bridge path, then keeps only
                // the text before the first '&'. If that segment has no '&', the whole segment is
                // used as the serial.
                var usbDeviceSerial = bridgeStrings[bridgeStrings.Length - 1].Split(new string[] { "&" }, StringSplitOptions.None);

                // add a new <physicalMedium> tag for each physical device object
                data += "\t<physicalMedium ";
                // The model is escaped for its attribute, a missing one giving an empty name; the path's
                // closing quote is dropped, and a generated id (three '&' parts) gives no serial.
                data += "name='" + System.Security.SecurityElement.Escape(Convert.ToString(mo["Model"])) + "' ";
                data += "serial='" + (usbDeviceSerial.Length > 2 ? "" : usbDeviceSerial[0].TrimEnd('\'')) + "' ";
                data += "driveLetter='" + driveLetter + "' ";
                data += "/>\n";
            }

            // end the XML block
            data += "</physicalMedia>\n";

            // print the xml
            Console.WriteLine(data);
        }
    }
}
