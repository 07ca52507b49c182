/*
 * Supplies check, append, remove and insert operations for a one-byte CRC computed by the
 * subclass's CalculateCrc, which sits in the last byte of the region. Check reads the caller's
 * array and insert writes it in place, while append and remove return new arrays.
 */
namespace AT.Utils.Checksum
{
    using System;

    public abstract class Crc8Base : ICrc
    {
        public abstract byte CalculateCrc(byte[] data, int index, int length);

        public int CrcLength
        {
            get 
            {
                return 1;
            }
        }

        public bool CheckCrc(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            return CheckCrc(data, 0, data.Length);
        }

        public bool CheckCrc(byte[] data, int index)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            return this.CheckCrc(data, index, data.Length - index);
        }

        public bool CheckCrc(byte[] data, int index, int length)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            if (length < this.CrcLength)
            {
                throw new ArgumentOutOfRangeException("length");
            }

            // With index 2 and length 5, bytes 2 to 5 are hashed and the result is compared with
            // byte 6.
            return CalculateCrc(data, index, length - this.CrcLength) == data[index + length - 1];
        }

        public byte[] AppendCrc(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // The new array is one byte longer, with the input copied unchanged and the CRC of all
            // of it placed last.
            var newData = new byte[data.Length + this.CrcLength];
            var crc = new byte[] { CalculateCrc(data, 0, data.Length) };

            data.CopyTo(newData, 0);
            crc.CopyTo(newData, newData.Length - this.CrcLength);

            return newData;
        }

        public byte[] RemoveCrc(byte[] data)
        {
            // Copies everything except the last byte into a new array and leaves the input as it
            // is.
            var newData = new byte[data.Length - this.CrcLength];
            Array.Copy(data, 0, newData, 0, newData.Length);
            return newData;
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

            // The region must start at or after 0, hold at least the CRC byte and end within the
            // array.
            if ((index < 0) || (length < this.CrcLength) || ((index + length) > data.Length))
            {
                throw new ArgumentOutOfRangeException("data");
            }

            var checksum = CalculateCrc(data, index, length - this.CrcLength);
            // Only the last byte of the region is written.
            data[index + length - 1] = checksum;
        }
    }
}
