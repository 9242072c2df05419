using System;

namespace OBE6_CmdResponse
{
    /// <summary>
    /// Generic Representation of OBE devices Response Messages
    /// </summary>
    public class OBEResponse : OBEMessage, IOBEResponse
    {
        #region Constants
        /// <summary>
        /// Index of Id field
        /// </summary>
        static readonly int idIdx = 0;

        /// <summary>
        /// Index of length field
        /// </summary>
        static readonly int lengthIdx = 2;

        /// <summary>
        /// Index of completion code field
        /// </summary>
        static readonly int completionCodeIdx = 6;

        /// <summary>
        /// Index of payload
        /// </summary>
        static readonly int payloadIdx = 10;
        #endregion

        #region Instance Variables
        /// <summary>
        /// Completion code return by OBE response 
        /// </summary>
        private uint completionCode;
        #endregion

        #region Properties
        /// <summary>
        /// Size of Header
        /// </summary>
        protected static uint HeaderSize
        {
            get
            {
                // Ten bytes: a 2-byte command id at offset 0, a 4-byte length at offset 2 and a
                // 4-byte completion code at offset 6. The payload starts at offset 10, so the
                // field indexes above must stay in step with this value.
                return 10;  // List here in Bytes
            }
        }

        /// <summary>
        /// Total Length of Response
        /// </summary>
        protected uint TotalLength
        {
            get
            {
                // Header plus payload, so a 4-byte payload gives 14.
                return (uint)(HeaderSize + this.payloadByteList.Count);
            }
        }

        /// <summary>
        /// Completion code of response
        /// </summary>
        public uint CompletionCode
        {
            get { return completionCode; }
            set { completionCode = value; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Creates an OBE response message from given command Id and finish code
        /// </summary>
        /// <param name="commandId">command Id of OBE Response</param>
        /// <param name="completionCode">Completion code of message</param>
        public OBEResponse(ushort commandId, uint completionCode)
        {
            // Base class variables
            this.CommandId = commandId;

            // Local variables
            this.CompletionCode = completionCode;

            // Rest of the members (length and payload member) are not set
        }


        /// <summary>
        /// Creates an OBE response message from given command Id and finish code
        /// </summary>
        /// <param name="commandId">command Id of OBE Response</param>
        /// <param name="completionCode">Completion code of message</param>
        /// <param name="payload">command response Payload</param>
        public OBEResponse(ushort commandId, uint completionCode, byte[] payload)
        {
            // Base class variables
            this.CommandId = commandId;

            // Local variables
            this.CompletionCode = completionCode;

            // Header fields are set before the payload bytes are appended.
            this.payloadByteList.AddRange(payload);
        }

        /// <summary>
        /// Creates an OBE response message from given bytes received from OBE 
        /// hardware
        /// </summary>
        /// <param name="rawResponseData">Array of byte which is response from OBE Device</param>
        /// <exception cref="ArgumentException">If rawResponseData is null or not 
        /// length conformant, an argument exception is thrown</exception>
        public OBEResponse(byte[] rawResponseData)
        {
            // Check for length
            // Thus cannot be a valid message
            if ((rawResponseData == null) || (rawResponseData.Length < HeaderSize))
            {
                // The header-size check above guarantees that every read below, up to offset 9,
                // stays inside the array.
                string exceptionMessage = 
                    String.Format("Cannot create an OBEResponse object from given raw data: {0}", rawResponseData);
                throw new ArgumentException(exceptionMessage);
            }

            // No Checks for CommandId
            this.CommandId = BitConverter.ToUInt16(rawResponseData, idIdx);

            // BitConverter uses the host byte order, which is little-endian on x86 Windows, and
            // GetBytes writes the fields back the same way.
            uint length = BitConverter.ToUInt32(rawResponseData, lengthIdx);

            // Check if length checks out
            if (length != rawResponseData.Length - HeaderSize)
            {
                // The length field must equal the payload size only, not the header. A 14-byte
                // message must carry 4 here. This throws a plain Exception, so callers catching
                // only ArgumentException will miss it.
                throw new Exception("OBE response length mismatch");
            }

            // No Checks here
            this.CompletionCode = BitConverter.ToUInt32(rawResponseData, completionCodeIdx);

            // Get the payload
            int payloadLength = rawResponseData.Length - (int)HeaderSize;

            // Extract payload only if its length is positive
            if (payloadLength > 0)
            {
                // A header-only message gets no payload bytes. A 14-byte message copies bytes 10
                // to 13.
                byte[] responsePayload = new byte[payloadLength];
                Array.Copy(rawResponseData, payloadIdx, responsePayload, 0, payloadLength);
                this.payloadByteList.AddRange(responsePayload);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Get bytes, ready to be transmitted to OBE device
        /// </summary>
        /// <returns></returns>
        override public byte[] GetBytes()
        {
            // The buffer holds the header plus every payload byte, for example 14 bytes for a
            // 4-byte payload.
            byte[] responseBytes = new byte[this.TotalLength];
            // Copy command Id
            BitConverter.GetBytes(this.commandId).CopyTo(responseBytes, idIdx);

            // Copy Length
            BitConverter.GetBytes(this.TotalLength - HeaderSize).CopyTo(responseBytes, lengthIdx);

            // Copy Completion code
            BitConverter.GetBytes(this.completionCode).CopyTo(responseBytes, completionCodeIdx);

            // Copy Payload
            this.payloadByteList.CopyTo(responseBytes, payloadIdx);

            // Return all bytes
            return responseBytes;
        }

        /// <summary>
        /// Used to print the object for logging purposes or debugging
        /// </summary>
        /// <returns>String representation of object</returns>
        override public string ToString()
        {
            return (String.Format("[{0}, {1}, {2}]",
                    this.CommandId, this.CompletionCode,
                    FormatHexDumpUInt32(this.Payload)));
        }


        /// <summary>
        /// Check for OBE response for equality
        /// </summary>
        /// <param name="obj">Object to test for equality with</param>
        /// <returns>true if object is of equal type and has equal value,
        /// false if not</returns>
        override public bool Equals(object obj)
        {
            bool result = false;

            // Null is never equal to an existing instance.
            if (obj == null)
            {
                result =  false;
            }
            else
            {
                // Convert to OBEResponse
                OBEResponse b = obj as OBEResponse;

                // Now compare
                if ((b != null) &&
                    (this.CommandId == b.CommandId) &&
                    (this.CompletionCode == b.CompletionCode) &&
                    AreByteArraysEqual(this.Payload, b.Payload))
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Implementation of hash code
        /// </summary>
        override public int GetHashCode()
        {
            return CommandId.GetHashCode() ^ CompletionCode.GetHashCode() ^ this.payloadByteList.Count.GetHashCode();
        }


        /// <summary>
        /// Equal to operator override
        /// </summary>
        /// <param name="a">First Object for comparison</param>
        /// <param name="b">Second Object For comparison</param>
        /// <returns>true if the two objects are equal</returns>
        public static bool operator ==(OBEResponse a, OBEResponse b)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b))
            {
                // This also covers both operands being null.
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                // The casts to object stop this check from calling this operator again and
                // recursing.
                return false;
            }

            // Return true if the fields match:
            return a.Equals(b);
        }


        /// <summary>
        /// Not equal to operator override
        /// </summary>
        /// <param name="a">First Object for comparison</param>
        /// <param name="b">Second Object For comparison</param>
        /// <returns>true if the two objects are not equal</returns>
        public static bool operator !=(OBEResponse a, OBEResponse b)
        {
            // Defined through == so the two operators can never disagree.
            return !(a == b);
        }

        #endregion
    }
}
