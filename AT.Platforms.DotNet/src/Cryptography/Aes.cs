using AT.Cryptograhy;
using System;
using System.IO;
using System.Security.Cryptography;
using ACryptography = System.Security.Cryptography;

namespace AT.Platforms.DotNet.Cryptography
{
    /// <summary>
    /// Represents the standard AES-128 bit algorithm without any encryption mode nor padding. 
    /// </summary>
    public class Aes : CryptoEngineBase
    {
        #region Overriden members

        /// <summary>
        /// Decrypts the specified encrypted data using the specified initiation vector and key.
        /// </summary>
        /// <param name="encyptedData">The data to be decrypted.</param>
        /// <param name="key">The key to be used in the decryption process.</param>
        /// <param name="initVector">The initialization vector to be used in the decryption process.</param>
        /// <returns>The decrypted data</returns>
        protected override byte[] OnDecrypt(byte[] encyptedData, byte[] key, byte[] initVector)
        {
            if (encyptedData == null)
            {
                throw new ArgumentNullException("encyptedData");
            }

            byte[] result = new byte[encyptedData.Length];

            using (ACryptography.Aes aesProvider = ACryptography.Aes.Create())
            {
                aesProvider.Key = key;
                aesProvider.IV = initVector;
                aesProvider.Padding = PaddingMode.None;
                aesProvider.KeySize = 128;

                using (MemoryStream reader = new MemoryStream(encyptedData))
                {
                    ICryptoTransform crypto = aesProvider.CreateDecryptor(key, initVector);

                    using (var cryptoStream = new CryptoStream(reader, crypto, CryptoStreamMode.Read))
                    using (var streamReader = new StreamReader(cryptoStream))
                    {
                        int offset = 0;
                        int read;
                        while (offset < encyptedData.Length && (read = streamReader.BaseStream.Read(result, offset, encyptedData.Length - offset)) > 0)
                        {
                            offset += read;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Encrypts the specified data using the specified initiation vector and key.
        /// </summary>
        /// <param name="decryptedData">The data to encrypt</param>
        /// <param name="key">The key to use in the encryption process.</param>
        /// <param name="initVector">The initialization vector to be used in the encryption process.</param>
        /// <returns>The encrypted data</returns>
        protected override byte[] OnEncrypt(byte[] decryptedData, byte[] key, byte[] initVector)
        {
            if (decryptedData == null)
            {
                throw new ArgumentNullException("decryptedData");
            }

            using (ACryptography.Aes aesProvider = ACryptography.Aes.Create())
            {
                aesProvider.Key = key;
                aesProvider.IV = initVector;
                aesProvider.Padding = PaddingMode.None;
                aesProvider.KeySize = 128;

                using (MemoryStream writer = new MemoryStream())
                {
                    ICryptoTransform crypto = aesProvider.CreateEncryptor(key, initVector);

                    using (var cryptoStream = new CryptoStream(writer, crypto, CryptoStreamMode.Write))
                    {
                        using (var streamWriter = new StreamWriter(cryptoStream))
                        {
                            streamWriter.BaseStream.Write(decryptedData, 0, decryptedData.Length);
                        }

                        return writer.ToArray();
                    }
                }
            }
        }

        #endregion
    }
}
