using System;
using System.Runtime.InteropServices;

namespace OBE6_CmdResponse
{
    /// <summary>
    /// Field order and packing in these structures must match the native library layout exactly,
    /// because the marshaller copies them field by field.
    /// </summary>
    public class ZenbeviaUsb
    {//These are defined in AgilentSpectroscopyUSB.h and must be user managed

        /// <summary>
        /// Fixed length of every string buffer in the native structures; a change here shifts every
        /// field that follows in DeviceInfo.
        /// </summary>
        public const int MAX_COMM_STR_LEN = 256;

        /// <summary>
        /// Unmanaged device structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Unicode)]
        public struct UnicodeString256
        {
            /// <summary>
            /// CharSet.Unicode makes each of these 256 characters two bytes wide.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_COMM_STR_LEN)]
            public string Characters;
        }
        /// <summary>
        /// Unmanaged device structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        public struct DeviceInfo
        {
            /// <summary>
            /// DeviceInfo has no CharSet, so its ByValTStr fields marshal as ANSI, one byte per
            /// character, unlike UnicodeString256.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_COMM_STR_LEN)]
            public string Name;                 /* Device name, sometimes null */
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_COMM_STR_LEN)]
            public string DevicePath;           /* Needed for actual connection */
            public UInt16 ProductID;           /* Connect on specific model */
            public UInt16 VendorID;
            public UInt16 Revision;            /* Not always available! */
            /// <summary>
            /// These three are embedded structs, not references, so each takes a fixed 256 wide
            /// character block inline.
            /// </summary>
            public ZenbeviaUsb.UnicodeString256 SerialNumber;
            public ZenbeviaUsb.UnicodeString256 ProductName;
            public ZenbeviaUsb.UnicodeString256 Manufacture;
            //Don't change the order here.
            
        }
        /// <summary>
        /// Enumerate System USB devices.
        /// </summary>
        /// <param name="aDeviceInfo">User Allocated Array of DeviceInfo structures.</param>
        [DllImport("AgilentSpectroscopyUSB.dll", CallingConvention=CallingConvention.Cdecl)]
        public static extern uint CommEnumDevices([Out] DeviceInfo[] aDeviceInfo,
            uint dwMaxNumDevices, out uint pdwNumDevices);
        /// <summary>
        /// Open a USB device.
        /// </summary>
        /// <param name="lpDevicePath">DevicePath of device. Member of the DeviceInfo structure.</param>
        /// <param name="phDevice">A pointer to an open hardware object.</param>
        /// <returns>0 when successful, non-zero otherwise.</returns>
        [DllImport("AgilentSpectroscopyUSB.dll", CallingConvention = CallingConvention.Cdecl, CharSet=CharSet.Ansi)]
        protected static extern uint CommOpenDevice(string lpDevicePath, out IntPtr phDevice);
        /// <summary>
        /// Close a USB device
        /// </summary>
        /// <param name="hDevice">An open hardware object.</param>
        /// <returns>0 when successful, non-zero otherwise.</returns>
        [DllImport("AgilentSpectroscopyUSB.dll", CallingConvention = CallingConvention.Cdecl)]
        protected static extern uint CommCloseDevice(IntPtr hDevice);
        /// <summary>
        /// Write byte to a given device.
        /// </summary>
        /// <param name="hDevice">An open hardware object.</param>
        /// <param name="Buffer">The data buffer.</param>
        /// <param name="cbBuffer">The number of bytes to be written from the buffer.</param>
        /// <param name="pcbWritten">The number of bytes actually written to the device.</param>
        /// <param name="dwTimeout">The number of milliseconds the function waits before returning (zero to return immediately, INFINITE to wait forever).</param>
        /// <returns>0 when successful, non-zero otherwise.</returns>
        [DllImport("AgilentSpectroscopyUSB.dll", CallingConvention = CallingConvention.Cdecl)]
        protected static extern uint CommWrite(IntPtr hDevice, [In] byte[] Buffer, uint cbBuffer, out uint pcbWritten, uint dwTimeout);
        /// <summary>
        /// Read bytes from a device.
        /// </summary>
        /// <param name="hDevice">An open hardware object.</param>
        /// <param name="pBuffer">The data buffer.</param>
        /// <param name="cbBuffer">The number of bytes to be written from the buffer.</param>
        /// <param name="pcbRead">The number of bytes actually read from the device.</param>
        /// <param name="dwTimeout">The number of milliseconds the function waits before returning (zero to return immediately, INFINITE to wait forever).</param>
        /// <returns>0 when successful, non-zero otherwise.</returns>
        [DllImport("AgilentSpectroscopyUSB.dll", CallingConvention = CallingConvention.Cdecl)]
        protected static extern uint CommRead(IntPtr hDevice, [Out] byte[] pBuffer, uint cbBuffer, out uint pcbRead, uint dwTimeout);

    }
}
