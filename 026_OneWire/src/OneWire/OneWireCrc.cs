/*
 * Computes a one-byte CRC over a byte array, processing each byte bit by bit with its least
 * significant bit first.
 */
namespace OneWire
{
    public class OneWireCRC
    {
        /// <returns>checksum byte</returns>
        public byte GenerateOneWireCRC(byte[] p, uint count)
        {
            byte NewCrc = 255;

            // The loop starts at index 1, so p[0] is excluded; a count of 0 or 1 leaves the
            // register at 255, which the final inversion turns into 0.
            for (int i = 1; i < count; i++)
            {
                byte Data = p[i];
                for (int j = 0; j < 8; j++)
                {
                    if (((Data ^ NewCrc) & 0x01) > 0)
                    {
                        NewCrc >>= 1;
                        NewCrc ^= 140;
                    }
                    else
                        NewCrc >>= 1;

                    Data >>= 1;
                }
            }
            NewCrc ^= 255;

            return NewCrc;
        }        
    }
}
