/*
 * Supplies check, append, remove and insert operations for a four-byte checksum computed by the
 * subclass's CalculateChecksum. The checksum is stored at the end of the region with the most
 * significant byte first, so 0x12345678 becomes 12 34 56 78.
 */
namespace AT.Utils.Checksum
{
    using System;

    public abstract class Crc32Base : ICrc
    {
        public abstract int CalculateChecksum(byte[] data, int index, int length);

        public int CrcLength
        {
            get 
            {
                return 4;
            }
        }

        public byte[] AppendCrc(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            var checksum = this.CalculateChecksum(data, 0, data.Length);
            // Array.Resize gives the local parameter a new, longer array. The caller's array is
            // unchanged, and the returned array holds the data plus the checksum.
            Array.Resize(ref data, data.Length + this.CrcLength);
            for (var i = 0; i < this.CrcLength; i++)
            {
                // For i from 0 to 3 the shift is 24, 16, 8 and 0, taking bytes from the most
                // significant down.
                data[data.Length + i - this.CrcLength] = (byte)(checksum >> (24 - (i * 8)));
            }

            return data;
        }
        
        public byte[] RemoveCrc(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            if (data.Length < this.CrcLength)
            {
                throw new ArgumentOutOfRangeException("data");
            }

            // Returns a new shorter array without the last four bytes and leaves the input array
            // unchanged.
            Array.Resize(ref data, data.Length - this.CrcLength);
            return data;
        }

        public bool CheckCrc(byte[] data)
        {
            return this.CheckCrc(data, 0);
        }

        public bool CheckCrc(byte[] data, int index)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            // The region runs from index to the end of the array, and index is checked in the
            // three-argument overload.
            return this.CheckCrc(data, index, data.Length - index);
        }

        public bool CheckCrc(byte[] data, int index, int length)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            if ((index < 0) || (length < this.CrcLength) || ((index + length) > data.Length))
            {
                throw new ArgumentOutOfRangeException("data");
            }

            // The checksum covers the region minus its last four bytes, which are then compared
            // one by one, and the first mismatch returns false.
            var checksum = this.CalculateChecksum(data, index, length - this.CrcLength);
            for (var i = 0; i < this.CrcLength; i++)
            {
                if ((byte)(checksum >> (24 - (i * 8))) != data[index + length + i - this.CrcLength])
                {
                    return false;
                }
            }

            return true;
        }

        public void InsertCrc(byte[] data)
        {
            this.InsertCrc(data, 0);
        }

        public void InsertCrc(byte[] data, int index)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            this.InsertCrc(data, index, data.Length - index);
        }

        public void InsertCrc(byte[] data, int index, int length)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            if ((index < 0) || (length < this.CrcLength) || ((index + length) > data.Length))
            {
                throw new ArgumentOutOfRangeException("data");
            }

            var checksum = this.CalculateChecksum(data, index, length - this.CrcLength);

            for (var i = 0; i < this.CrcLength; i++)
            {
                // Overwrites the last four bytes of the region in place.
                data[index + length + i - this.CrcLength] = (byte)(checksum >> (24 - (i * 8)));
            }
        }
    }
}
