/*
 * Builds, parses and serializes one framed command: a 2-byte command id, a 4-byte total length and
 * then the payload bytes, all in the machine's byte order through BitConverter. A command is
 * either built from an id and optional payload or parsed from raw bytes, whose length field must
 * equal the array length. GetBytes writes the same layout back, so parsing its output gives an
 * equal command. Equality, hashing and the operators compare by id and payload content, not by
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OBE6_CmdResponse
{
    public class OBECommand : OBEMessage
    {
        // ---- Private field definitions ----
        private static readonly int idIdx = 0;
        /// <summary>
        /// The length field starts right after the 2-byte id; the payload starts at offset 6, which
        /// is also the header size.
        /// </summary>
        private static readonly int lengthIdx = sizeof(ushort);
        private static readonly int payloadIdx = sizeof(ushort) + sizeof(uint);

        public static uint HeaderSize { get { return (uint)payloadIdx; } }
        /// <summary>
        /// A 3-byte payload gives 6 + 3 = 9, which is the value GetBytes stores in the length
        /// field.
        /// </summary>
        public uint TotalLength { get { return (uint)(HeaderSize + payloadByteList.Count); } }

        // Constructors
        public OBECommand(ushort commandId)
        {
            CommandId = commandId;
        }

        public OBECommand(ushort commandId, byte[] data)
        {
            CommandId = commandId;
            payloadByteList.AddRange(data);
        }

        public OBECommand(byte[] rawCommandData)
        {
            // Anything under 6 bytes has no complete header, so the id and length reads below
            // would fail.
            if (rawCommandData == null || rawCommandData.Length < HeaderSize)
            {
                throw new ArgumentException();
            }

            CommandId = BitConverter.ToUInt16(rawCommandData, idIdx);
            uint reportedTotalLength = BitConverter.ToUInt32(rawCommandData, lengthIdx);
            int calculatedPayloadLength = (int)(rawCommandData.Length - HeaderSize);

            // The length field counts the header too, so a 9-byte array must carry 9 there; a
            // header-only array of 6 passes and leaves the payload empty.
            if (reportedTotalLength != rawCommandData.Length)
            {
                throw new Exception("OBE command length mismatch");
            }
            else if (calculatedPayloadLength > 0)
            {
                byte[] payloadData = new byte[calculatedPayloadLength];
                Array.Copy(rawCommandData, payloadIdx, payloadData, 0, calculatedPayloadLength);

                payloadByteList.AddRange(payloadData);
            }
        }

        public override byte[] GetBytes()
        {
            byte[] data = new byte[TotalLength];

            BitConverter.GetBytes(commandId).CopyTo(data, idIdx);
            // The length field is recomputed from the current payload, not taken from any parsed
            // value.
            BitConverter.GetBytes(TotalLength).CopyTo(data, lengthIdx);

            payloadByteList.CopyTo(data, payloadIdx);

            return data;
        }

        public override bool Equals(object obj)
        {
            bool areEqual = false;

            if (obj == null)
            {
                areEqual = false;
            }
            else
            {
                OBECommand otherObj = obj as OBECommand;

                // The object cast tests for null without calling the overloaded == operator, which
                // would call Equals again.
                if ((object)otherObj != null &&
                    CommandId == otherObj.CommandId &&
                    AreByteArraysEqual(this.Payload, otherObj.Payload))
                {
                    areEqual = true;
                }
                else
                {
                    areEqual = false;
                }
            }

            return areEqual;
        }

        public override int GetHashCode()
        {
            int hash = CommandId.GetHashCode();
            foreach (byte b in Payload)
            {
                // Each byte is folded in with multiplier 31, and overflow wraps because of
                // unchecked. With id 5 and payload {1, 2}, hash goes 5, then 156, then 4838.
                hash = unchecked(hash * 31 + b);
            }
            return hash;
        }

        public static bool operator ==(OBECommand a, OBECommand b)
        {
            // This also covers both sides being null.
            if (Object.ReferenceEquals(a, b))
            {
                return true;
            }

            if ((object)a == null || (object)b == null)
            {
                return false;
            }

            return a.Equals(b);
        }

        public static bool operator !=(OBECommand a, OBECommand b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return string.Format("[{0}, {1}]", CommandId, FormatHexDumpUInt32(Payload));
        }
    }
}
