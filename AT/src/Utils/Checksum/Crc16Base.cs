/*
 * Supplies the check, append, remove and insert operations shared by 16-bit CRCs, while each
 * subclass's CalculateCrc computes the CRC itself. The CRC occupies the last two bytes of the
 * region being handled. The constructor reads the subclass's InitialValueType and Polynomial and
 * fetches a shared lookup table for that polynomial, which subclasses may use.
 */
namespace AT.Utils.Checksum
{
    using System;

    public abstract class Crc16Base : ICrc
    {
        protected ushort[] PolynomialTable;
        protected ushort InitialValue;

        public abstract InitialValue InitialValueType { get; }
        public abstract ushort Polynomial { get; }

        public abstract byte[] CalculateCrc(byte[] data, int index, int length);

        public int CrcLength
        {
            get 
            {
                return 2;
            }
        }

        protected Crc16Base()
        {
            // These abstract properties are read during base construction, before derived
            // constructor bodies run, so overrides must return values that do not depend on
            // derived instance fields.
            this.InitialValue = (ushort)this.InitialValueType;
            // The table comes from a shared cache, so every instance with the same polynomial
            // holds the same array.
            this.PolynomialTable = global::AT.Utils.Checksum.PolynomialTable.GetTable(this.Polynomial);
        }

        public bool CheckCrc(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            return this.CheckCrc(data, 0, data.Length);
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
            // The region runs from index to the end of the array.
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

            // The CRC covers all but the last two bytes. For index 0 and length 10, bytes 0 to 7
            // are hashed and the result is compared with bytes 8 and 9.
            var crc = this.CalculateCrc(data, index, length - this.CrcLength);
            if ((crc == null) || (crc.Length != this.CrcLength))
            {
                throw new Exception("Calculated crc is invalid");
            }
            return (crc[0] == data[index + length - 2]) && (crc[1] == data[index + length - 1]);
        }

        public byte[] AppendCrc(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // Returns a new array two bytes longer with the CRC of the whole input at its end, and
            // the input array is not modified.
            var newData = new byte[data.Length + this.CrcLength];
            var crc = this.CalculateCrc(data, 0, data.Length);
            if ((crc == null) || (crc.Length != this.CrcLength))
            {
                throw new Exception("Calculated crc is invalid");
            }

            data.CopyTo(newData, 0);
            crc.CopyTo(newData, newData.Length - this.CrcLength);
            
            return newData;
        }
        
        public byte[] RemoveCrc(byte[] data)
        {
            // Copies everything except the trailing two bytes into a new array and leaves the
            // input as it is.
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

            if ((index < 0) || (length < this.CrcLength) || ((index + length) > data.Length))
            {
                throw new ArgumentOutOfRangeException("data");
            }

            // Overwrites the last two bytes of the region in place with the CRC of the bytes
            // before them.
            var crc = this.CalculateCrc(data, index, length - this.CrcLength);

            for (var i = 0; i < this.CrcLength; i++)
            {
                data[index + length + i - this.CrcLength] = crc[i];
            }
        }

    }
}
