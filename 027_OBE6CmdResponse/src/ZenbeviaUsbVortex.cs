/*
 * Wraps a native USB communication layer behind one device handle, with an optional test mode that
 * skips every native call and returns fixed data. A caller enumerates devices, opens one by path
 * (or lets OpenFirstAvailable pick one), then sends framed commands and reads replies until Close
 * or Dispose releases the handle. Outgoing frames carry a 2-byte id and a 4-byte length before the
 * payload. Replies carry the id, four further bytes and a 4-byte completion code before theirs.
 * WriteAndRead pairs one write with one read and turns a mismatched id or a nonzero completion
 * code into an exception. The handle, connection flag, test flag and last command id are shared by
 * all these methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

/// This file contains the ZENBEVIA library and high level function accessible from a C# Dll
namespace OBE6_CmdResponse
{
    /// <summary>
    /// ZENBEVIA API  Calls - This class contains the high level public call the dll users can access
    /// </summary>
    public class ZenbeviaUsbVortex : ZenbeviaUsb, IDisposable
    {
        #region Device Connection Status Events

        public delegate void OpenEventHandler(object sender, EventArgs e);
        public delegate void CloseEventHandler(object sender, EventArgs e);
        /// <summary>
        /// DeviceOpened fires only after a native open succeeds. DeviceClosed fires whenever Close
        /// releases a handle, in test mode too.
        /// </summary>
        public event OpenEventHandler DeviceOpened;
        public event OpenEventHandler DeviceClosed;

        #endregion

        /// <summary>
        /// When true, Open, Close, WriteMessage, Read, ReadRaw and EnumDevices make no native calls
        /// and use fixed values instead.
        /// </summary>
        private bool testMode = false;
        /// <summary>
        /// ConstructCommand records each id here. In test mode Read returns it as the reply id, so
        /// a reply matches the last command built that way.
        /// </summary>
        private UInt16 lastCommandId = 1;
        private bool isConnected = false;

        /// <summary>
        /// IntPtr.Zero means no device is open; Open and Close both test against it.
        /// </summary>
        protected IntPtr hDevice = IntPtr.Zero;
        protected bool disposed = false;

        private const int gatewarePacketSize = 4096;

        protected virtual void OnDeviceOpen()
        {
            EventArgs e = new EventArgs();

            // The null check avoids invoking an event that has no subscribers.
            if (DeviceOpened != null)
            {
                DeviceOpened(this, e);
            }
        }

        protected virtual void OnDeviceClosed()
        {
            EventArgs e = new EventArgs();

            if (DeviceClosed != null)
            {
                DeviceClosed(this, e);
            }
        }
        /// <summary>
        /// Returns false when no device is found or when anything throws, instead of passing the
        /// exception on. Enumeration is capped at 20 devices.
        /// </summary>
        public bool OpenFirstAvailable()
        {
            Boolean retVal = false;
            
            try
            {
                Dictionary<string, ZenbeviaUsb.DeviceInfo> devices;



                // Enumerate all the devices on the USB bus
                devices = this.EnumDevices(20);

                if (devices.Count == 0)
                {
                   retVal = false;
                }
                else
                {
                    
                    // Open up the first device discovered
                    List<string> keys = new List<string>();
                    foreach (KeyValuePair<string, ZenbeviaUsb.DeviceInfo> item in devices)
                    {
                        keys.Add(item.Key);
                    }
                    
                    // Picks whichever key the dictionary yields first. The dictionary is keyed by
                    // serial number, so this is not a choice by path or bus position.
                    ZenbeviaUsb.DeviceInfo tempDevice = devices[keys[0]];

                    this.Open(tempDevice.DevicePath);

                    // Open sets this flag only outside test mode, so this line is what marks a
                    // test-mode connection as connected.
                    this.isConnected = true;

                    retVal = true;
                    
                }
            }
            catch (Exception e)
            {
                // Debug.Assert(false) reports the failure only in debug builds; release builds
                // just return false.
                System.Diagnostics.Debug.Assert(false, String.Format("OpenFirstAvailable() failed: {0}", e.Message));
                retVal = false;
            }

            return retVal;
        }
        /// <summary>
        /// Determines if a device is still connected
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return isConnected;
            }
        }

        public bool TestMode
        {
            get
            {
                return testMode;
            }

            set
            {
                testMode = value;
            }
        }

        /// <summary>
        /// Retrieves the devices currently connected to the USB bus
        /// </summary>
        /// <param name="maxDevices">Sets the maximum number of devices that will be returned</param>
        /// <returns>A list of devices</returns>
        public Dictionary<string, ZenbeviaUsb.DeviceInfo> EnumDevices(int maxDevices)
        {
            ZenbeviaUsb.DeviceInfo[] tempDevices = new DeviceInfo[maxDevices];
            UInt32 actualNumDevices;
            UInt32 retVal = 0;
            Dictionary<string, ZenbeviaUsb.DeviceInfo> retDevices = new Dictionary<string, ZenbeviaUsb.DeviceInfo>();

            // retVal stays 0 here, so the single fabricated entry always passes the status check
            // below.
            if (testMode)
            {
                actualNumDevices = 1;
                tempDevices[0].DevicePath = "DummyDevicePath0123456789";
                tempDevices[0].Manufacture.Characters = "Us. We did it. Right?";
                tempDevices[0].Name = "Ashhhhhhhh!";
                tempDevices[0].ProductID = 8;
                tempDevices[0].ProductName.Characters = "Trash";
                tempDevices[0].Revision = 42;
                tempDevices[0].SerialNumber.Characters = "8675309";
                tempDevices[0].VendorID = 123;

            }
            else
            {

                retVal = ZenbeviaUsb.CommEnumDevices(tempDevices, (uint)maxDevices, out actualNumDevices);
            }

            if (retVal != 0)
            {
                Console.WriteLine("Failed to Enum Devices..");
                throw new Exception("Unable to enum devices. Error code: " + retVal);
            }
            
            for (int i = 0; i < actualNumDevices; i++)
            {
                retDevices.Add(tempDevices[i].SerialNumber.Characters, tempDevices[i]);
            }

            return retDevices;
        }

        /// <summary>
        /// 2-byte id plus 4-byte length gives 6. The reply header adds a 4-byte completion code,
        /// giving 10.
        /// </summary>
        public static uint MessageHeaderSize { get { return sizeof(UInt16) + sizeof(UInt32); } }
        public static uint ReplyMessageHeaderSize { get { return MessageHeaderSize + sizeof(UInt32); } }
        
        /// <summary>
        /// The message must already be framed, because its first two bytes are read back as the
        /// expected reply id. Only the reply payload is returned; the completion code is checked
        /// and dropped.
        /// </summary>
        public Byte[] WriteAndRead(Byte[] message)
        {
            WriteMessage(message);
            UInt16 commandID = BitConverter.ToUInt16(message, 0);
            UInt16 replyCommandID;
            UInt32 completionCode;
            Byte[] replyPayload;

            replyPayload = Read(out replyCommandID, out completionCode);

            // The id check comes first, so an id mismatch is reported with whatever completion
            // code arrived.
            if (replyCommandID != commandID)
                throw new Exception(String.Format("Reply ID doesn't match sent ID: {0} {1}. Error code: {2} ", commandID, replyCommandID, completionCode));

            if (completionCode != 0)
                throw new Exception(String.Format("Operation failed. Error code: {0} Command: {1}", completionCode, commandID));

            return replyPayload;
        }

        /// <summary>
        /// The buffer is Length + 6 bytes, and the length field holds Length exactly as passed.
        /// With id 7, Length 4 and payload {1,2,3,4}, a little-endian machine gives 07 00 04 00 00
        /// 00 01 02 03 04. A payload longer than Length makes CopyTo throw, and a shorter one
        /// leaves trailing zeros.
        /// </summary>
        public Byte[] ConstructCommand(UInt16 commandID, UInt32 Length, Byte[] payload)
        {
            lastCommandId = commandID;

            UInt32 totalLength = Length + MessageHeaderSize;
            Byte[] message = new Byte[totalLength];

            BitConverter.GetBytes(commandID).CopyTo(message, 0);
            BitConverter.GetBytes(Length).CopyTo(message, 2);
            payload.CopyTo(message, (int)MessageHeaderSize);

            return message;
        }
        
        public void WriteMessage(Byte[] messageFragmant)
        {
            if (disposed)
                throw new ObjectDisposedException(ToString());

            if (!testMode)
            {
                uint bytesWritten;
                // The native write gets a 10-second timeout; any nonzero status becomes an
                // exception.
                uint retVal = ZenbeviaUsb.CommWrite(hDevice, messageFragmant, (uint)messageFragmant.Length, out bytesWritten, 10 * 1000); // 10s Timeout
                if (retVal != 0)
                {
                    throw new Exception(String.Format("Unable to write {0}. Error code: {1}. Message length: {2}", hDevice, retVal, messageFragmant.Length));
                }
            }
        }

        /// <summary>
        /// Returns the framed bytes that were sent, so a caller can inspect or log them.
        /// </summary>
        public Byte[] Write(UInt16 commandID, UInt32 Length, Byte[] payload)
        {
            Byte[] data = ConstructCommand(commandID, Length, payload);

            WriteMessage(data);
            return data;
        }

        /// <summary>
        /// Performs one native read into a 1,000,000-byte buffer and splits it as a reply. The id
        /// comes from offset 0 and the completion code from offset 6; the payload is everything
        /// from offset 10 up to bytesRead. For example, 14 bytes read give a 4-byte payload.
        /// </summary>
        public Byte[] Read(out UInt16 commandID, out UInt32 completionCode)
        {
            if (disposed)
                throw new ObjectDisposedException(ToString());

            Byte[] payload = null;

            if(testMode)
            {
                // The test reply always has a zero completion code and echoes lastCommandId, so
                // WriteAndRead succeeds for a command built by ConstructCommand.
                payload = new Byte[] { 99, 98, 97, 96 };
                commandID = lastCommandId;
                completionCode = 0;
            }
            else
            {
                Byte[] buffer = new Byte[1000000];
                commandID = 0xffff;
                completionCode = 0;
                UInt32 bytesRead;

                UInt32 retVal = ZenbeviaUsb.CommRead(hDevice, buffer, (uint)buffer.Length, out bytesRead, 10 * 1000); // 10s Timeout
                if (retVal != 0)
                {
                    throw new Exception(String.Format("Unable to read from device handle {0}. Error code: {1} ", hDevice, retVal));
                }

                commandID = BitConverter.ToUInt16(buffer, 0);
                completionCode = BitConverter.ToUInt32(buffer, (int)MessageHeaderSize);
                payload = new Byte[bytesRead - ReplyMessageHeaderSize];


                Array.Copy(buffer, (int)ReplyMessageHeaderSize, payload, 0, payload.Length);
            }
            
            return payload;
        }
        /// <summary>
        /// Returns the received bytes unparsed, header included. In test mode it returns six zero
        /// bytes.
        /// </summary>
        public Byte[] ReadRaw()
        {
            if (disposed)
                throw new ObjectDisposedException(ToString());

            Byte[] payload = null;
            if (testMode)
            {
                Byte[] buffer = new Byte[6];
               payload= buffer;
            }
            else
            {
                
                Byte[] buffer = new Byte[1000000];
                UInt32 bytesRead;

                UInt32 retVal = ZenbeviaUsb.CommRead(hDevice, buffer, (uint)buffer.Length, out bytesRead, 10 * 1000); // 10s Timeout
                if (retVal != 0)
                {
                    throw new Exception(String.Format("Unable to read from device handle {0}. Error code: {1} ", hDevice, retVal));
                }
               
                payload = new Byte[bytesRead];
                Array.Copy(buffer, 0, payload, 0, bytesRead);
            }

            return payload;
        }
        /// <summary>
        /// Opens a serial port on the specified device if it has one
        /// </summary>
        /// <param name="devicePath">The device path of the serial port to open</param>
        public void Open(string devicePath)
        {
            if (disposed)
                throw new ObjectDisposedException(ToString());

            if (!testMode)
            {
                // Opening while a handle is held closes the old device first, which raises
                // DeviceClosed before the new open.
                if (hDevice != IntPtr.Zero)
                {
                    Close();
                    isConnected = false;
                }

                uint retVal = ZenbeviaUsb.CommOpenDevice(devicePath, out hDevice);
                if (retVal != 0)
                {
                    // The handle is reset so a failed open leaves the object in the no-device
                    // state that Close and Open expect.
                    hDevice = IntPtr.Zero;

                    throw new Exception(String.Format("Unable to open device [{0}]. Error code: {1} ", devicePath, retVal));
                }

                // If we successfully connected, fire the  DeviceOpened event
                isConnected = true;
                OnDeviceOpen();
            }
            else
            {
                // Any nonzero value makes Close treat the device as open. Test mode neither sets
                // isConnected nor raises DeviceOpened here.
                hDevice = (IntPtr)42; // Nobody will be using this anyways
            }
        }

        /// <summary>
        /// Closes the handle of the open device.
        /// </summary>
        public virtual void Close()
        {
            // Closing with no handle does nothing and raises no event, so repeated Close calls are
            // harmless.
            if (hDevice != IntPtr.Zero)
            {
                if (!testMode)
                {
                    UInt32 retVal = ZenbeviaUsb.CommCloseDevice(hDevice);

                    if (retVal != 0)
                    {
                        // Throwing here skips the reset below, so the handle and the connected
                        // flag stay as they were.
                        throw new Exception(String.Format("Unable to close device handle {0}. Error code: {1} ", hDevice, retVal));
                    }
                }

                hDevice = IntPtr.Zero;
                isConnected = false;
            
                OnDeviceClosed();
            }
        }

        #region IDisposable implementation

        // Public implementation of Dispose pattern callable by consumers. 
        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already closed the handle, so the finalizer is suppressed.
            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern. 
        private void Dispose(bool disposing)
        {
            if (disposed == false)
            {
                if (disposing == true)
                {
                    // Dispose of the managed objects here because they may have references to other existing objects
                }

                // Close runs on both the Dispose and finalizer paths, because the native handle is
                // the only resource held.
                this.Close();
            }

            // If Close throws, this line is never reached, so a later Dispose tries to close
            // again.
            disposed = true;
        }

        // This finalizer will run only if the Dispose method
        // does not get called.
        // It gives your base class the opportunity to finalize.
        // Do not provide finalize methods in types derived from this class.
        ~ZenbeviaUsbVortex()
        {
            // Runs on the finalizer thread, so any DeviceClosed handlers raised by Close run there
            // as well.
            Dispose(false);
        }
       

        #endregion

    }
}
