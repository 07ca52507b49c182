using System;
using System.Security.Cryptography;
using System.Text;

namespace At.Application.Core.Helpers
{
    /// <summary>
    /// Klasa z funkcjami do obsługi skrótów.
    /// </summary>
    internal class Md5Converter
    {
        static byte[] EncryptBytes(byte[] inputBytes)
        {
            if (inputBytes == null)
            {
                throw new ArgumentNullException("inputBytes");
            }

            for (var i = 0; i < inputBytes.Length; i++)
            {
                inputBytes[i] = (byte)((inputBytes[i] + 10) % 7);
            }

            return inputBytes;
        }

        /// <summary>
        /// Funkcja służy wyliczaniu skrótu md5. 
        /// </summary>
        /// <param name="inputParameter">Parametr z którego liczony jest skrót.</param>
        /// <returns> Wyliczany skrót.</returns>
        public static byte[] CalculateCrc(string inputParameter)
        {
            if (inputParameter == null)
            {
                throw new ArgumentNullException("inputParameter");
            }
            var encryptedBytes = EncryptBytes(GetBytes(inputParameter, Encoding.UTF8));
            using (var md5 = MD5.Create())
            {
                return md5.ComputeHash(encryptedBytes);
            }
        }

        /// <summary>
        /// Funkcja służy zamianie tablicy znaków na tablicę bajtów. 
        /// </summary>
        /// <param name="str">Tablica znaków do zamiany.</param>
        /// <param name="encoding">Kodowanie.</param>
        public static byte[] GetBytes(string str, Encoding encoding)
        {
            if (str == null)
                throw new ArgumentNullException("str");
            if (encoding == null)
                throw new ArgumentNullException("encoding");
            return encoding.GetBytes(str);
        }

        /// <summary>
        /// Funkcja służy wyliczaniu skrótu dla parametru login + hasło. 
        /// </summary>
        /// <param name="login">Login.</param>
        /// <param name="password">Hasło.</param>
        /// <returns> Wyliczany skrót.</returns>
        public static byte[] GetHash(string login, string password)
        {
            if (login == null)
            {
                throw new ArgumentNullException("login");
            }
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }
            byte[] encryptedBytes = EncryptBytes(GetBytes(login + password, Encoding.UTF8));
            using (var md5 = MD5.Create())
            {
                return md5.ComputeHash(encryptedBytes);
            }
        }
    }
}
