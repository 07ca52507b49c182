/*
 * Provides the error handling shared by every reply. A reply whose first byte is the error prefix
 * carries an error code in its second byte, and any other data counts as success. StatusCode holds
 * that result. Subclasses call OnDecode here on short data, and call OnEncode here whenever
 * StatusCode is not success. That way the 2-byte error form is both produced and recognised in one
 * place.
 */
using System;
using AT.Protocols.Command;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Clasa de bază pentru toate răspunsurile.
    /// </summary>
    public abstract class ResponseBase : ResponseBase<object, CommandCodes>
    {
        #region Constants

        /// <summary>
        /// Marks the first byte of the 2-byte error reply, both when decoding and when encoding.
        /// </summary>
        private const Byte ErrorPrefix = 0xEF;

        #endregion Constants

        #region Properties

        /// <summary>
        /// Cod de eroare.
        /// </summary>
        public ErrorCodes StatusCode { get; private set; }

        #endregion Properties

        #region Overridden methods

        /// <summary>
        /// Decodifică comanda.
        /// </summary>
        /// <param name="encodedData">Comandă codificată.</param>
        /// <returns>Se întoarce data decodificată pentru încapsulare.</returns>
        protected override object OnDecode(Byte[] encodedData)
        {
            // Fewer than two bytes cannot hold both the prefix and a code. Such data, like null,
            // is read as success.
            if (encodedData != null &&
                encodedData.Length >= 2 &&
                encodedData[0] == ErrorPrefix)
            {
                // Any byte value is cast to ErrorCodes, including values the enum does not name.
                StatusCode = (ErrorCodes)encodedData[1];
            }
            else
            {
                StatusCode = ErrorCodes.NoError;
            }

            return null;
        }
        /// <summary>
        /// Codifică datele reprezentate de instanța curentă,
        /// într-un șir de octeți reprezentând datele în format binary.
        /// </summary>
        /// <param name="value">Data încapsulată pentru codificare</param>
        protected override byte[] OnEncode(object value)
        {
            // An error reply is always exactly 2 bytes: the prefix, then the code cast to one
            // byte.
            if (StatusCode != ErrorCodes.NoError)
                return new Byte[] { ErrorPrefix, (Byte)StatusCode };

            // A success reply with no data of its own encodes as an empty array. Subclasses that
            // carry data override this.
            return ArrayExtensions.Empty;
        }

        /// <summary>
        /// Reads the 2-byte error form [0xEF, code] into StatusCode and tells whether the data is one;
        /// any other data shorter than the reply's payload length is rejected.
        /// </summary>
        protected bool IsErrorReply(Byte[] encodedData, int length)
        {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            if (encodedData.Length == 2 && encodedData[0] == ErrorPrefix)
            {
                StatusCode = (ErrorCodes)encodedData[1];
                return true;
            }
            if (encodedData.Length < length) throw new ArgumentOutOfRangeException("encodedData");
            return false;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="ResponseBase"/>.
        /// </summary>
        /// <param name="commandCode">Cod de comandă.</param>
        protected ResponseBase(CommandCodes commandCode) : base(commandCode) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="ResponseBase"/>.
        /// </summary>
        /// <param name="data">Date codificate binare.</param>
        /// <param name="commandCode">Cod de comandă.</param>
        protected ResponseBase(byte[] data, CommandCodes commandCode)
            : base(commandCode)
        {
            // Decoding happens inside the base constructor, before any subclass constructor body
            // runs.
            DecodeRawBytes(data);
        }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="ResponseBase"/>.
        /// </summary>
        /// <param name="errorCode">Cod eroare.</param>
        /// <param name="commandCode">Cod de comandă.</param>
        protected ResponseBase(ErrorCodes errorCode, CommandCodes commandCode)
            : base(commandCode)
        {
            // StatusCode must be set before EncodeContent, because OnEncode picks the error form
            // from it.
            StatusCode = errorCode;
            EncodeContent();
        }
        #endregion Constructors
    }
}
