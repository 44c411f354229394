/*
 * Tests the program end to end: each test points WMI_REPOSITORY at an XML repository, runs the
 * GetPhysicalMedia entry point with no arguments and compares the captured console text exactly.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace GetPhysicalMedia.Tests
{
    public class ProgramTests
    {
        // runs the program's own Main on a WMI repository and returns what it prints
        static string Run(string repository)
        {
            // Set before the entry point runs, because ManagementObjectSearcher.Get reads the
            // repository path from this variable on each call.
            Environment.SetEnvironmentVariable("WMI_REPOSITORY", repository);
            var output = new StringWriter();
            Console.SetOut(output);
            // The entry point gets one argument, an empty string array, matching a Main that takes
            // args.
            Assembly.Load("GetPhysicalMedia").EntryPoint.Invoke(null, new object[] { new string[0] });
            return output.ToString();
        }

        [Fact]
        public void ListsEachUsbDiskWithItsSerialAndDriveLetter()
        {
            Assert.Equal("<physicalMedia>\n"
                + "\t<physicalMedium name='SanDisk &apos;Cruzer&apos; Blade USB Device' serial='4C530001131120117084' driveLetter='F:' />\n"
                + "\t<physicalMedium name='' serial='' driveLetter='' />\n"
                + "\t<physicalMedium name='Card Reader' serial='058F63626420' driveLetter='' />\n"
                + "</physicalMedia>\n\n", Run(AppContext.BaseDirectory + "../../../../stubs/wmi.xml"));
        }

        [Fact]
        public void PrintsAnEmptyBlockWithoutUsbDisks()
        {
            var repository = Path.GetTempFileName();
            // The only drive has InterfaceType IDE, so nothing is listed and just the wrapper
            // lines are expected.
            File.WriteAllText(repository, "<wmi><Win32_DiskDrive InterfaceType='IDE' Model='x' /></wmi>");
            Assert.Equal("<physicalMedia>\n</physicalMedia>\n\n", Run(repository));
        }
    }
}
