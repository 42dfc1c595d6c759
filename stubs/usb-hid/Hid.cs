// Stand-in for the outside USB HID library (Hid, DeviceManagement, Debugging) that the program
// names with `using MouseApplication1.SetInterfacesDemo;`. It is not that library: it holds only
// the members the program calls, and finds, opens and talks to the EvalBoard stand-in.
using System;
using System.IO;
using Microsoft.Win32.SafeHandles;

namespace MouseApplication1.SetInterfacesDemo
{
    /// <summary>Report sizes of an opened device.</summary>
    public struct HidCapabilities
    {
        public Int16 InputReportByteLength;
        public Int16 OutputReportByteLength;
    }

    public class Hid
    {
        public HidCapabilities Capabilities;

        // Keeps the opened stream, and so its handle, alive while the program uses the handle.
        private FileStream deviceStream;

        /// <summary>
        /// Opens the device for reading its input reports. Returns an invalid handle when the
        /// device is not there.
        /// </summary>
        public SafeFileHandle OpenDevice(string devicePathName)
        {
            string reportPath = EvalBoard.Connect(devicePathName);
            if (reportPath == null)
                return new SafeFileHandle(new IntPtr(-1), true);
            deviceStream = new FileStream(reportPath, FileMode.Open, FileAccess.Read);
            Capabilities.InputReportByteLength = EvalBoard.ReportLength;
            Capabilities.OutputReportByteLength = EvalBoard.ReportLength;
            return deviceStream.SafeFileHandle;
        }

        /// <summary>Sends one output report; false when the device did not take it.</summary>
        public bool SendOutputReportViaControlTransfer(SafeFileHandle hidHandle, byte[] outputReportBuffer)
        {
            return !hidHandle.IsClosed && EvalBoard.Receive(outputReportBuffer);
        }

        /// <summary>Drops the input reports that are waiting to be read.</summary>
        public bool FlushQueue(SafeFileHandle hidHandle)
        {
            EvalBoard.Flush();
            return true;
        }
    }

    public class DeviceManagement
    {
        /// <summary>Paths of the attached devices with this vendor and product ID (hex).</summary>
        public string[] FindDevices(string vendorID, string productID)
        {
            if (EvalBoard.IsAttached(vendorID, productID))
                return new[] { EvalBoard.DevicePath };
            return new string[0];
        }
    }

    public class Debugging
    {
    }
}
