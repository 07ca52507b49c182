/*
 * Encrypts and decrypts byte arrays with AES using a 256-bit key, 128-bit blocks and CBC mode.
 * Both methods derive the same 32-byte key from a fixed password and salt through PBKDF2 with 1000
 * iterations, and both set one static IV, so only AES_Decrypt reverses AES_Encrypt. When
 * checkSettings is true and the FileEncryption application setting is off, either method returns
 * its input unchanged, so data must be read back with the same flag and setting that wrote it.
 */
using At.Application.Core.Manager;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace At.Application.Core.Helpers
{
    /// <summary>
    /// Klasa służąca szyfrowaniu i odszyfrowaywaniu danych.
    /// </summary>
    internal class Encryption
    {
        /// <summary>
        /// Hasło służące szyfrowaniu.
        /// </summary>
        private const string Password = "PLACEHOLDER_PASSWORD";

        /// <summary>
        /// Sól szyfrowania.
        /// </summary>
        private const string Salt = "PLACEHOLDER_SALT";

        /// <summary>
        /// Inicalizacja szyfrowania (initialization vector).
        /// </summary>
        private static readonly byte[] Iv = { 252, 36, 10, 30, 164, 105, 127, 22, 17, 7, 198, 225, 54, 208, 99, 242 };

        /// <summary>
        /// Funkcja służąca szyfrowaniu. 
        /// </summary>
        /// <param name="bytesToBeEncrypted">Dane binarne do zaszyfrowania.</param>
        /// <param name="checkSettings">Sprawdzenie czy szyfrowanie jest włączone w ustawieniach.</param>
        public static byte[] AES_Encrypt(byte[] bytesToBeEncrypted, bool checkSettings)
        {
            // The check short-circuits, so with checkSettings false the setting is never read and
            // encryption always runs; the bypass returns the caller's own array instance.
            if (checkSettings && ApplicationSettings.Current.FileEncryption == false)
                return bytesToBeEncrypted;

            byte[] encryptedBytes;

            var saltBytes = Encoding.UTF8.GetBytes(Salt);
            var passwordBytes = Encoding.UTF8.GetBytes(Password);

            using (MemoryStream ms = new MemoryStream())
            {
                using (var aes = new RijndaelManaged())
                {
                    // KeySize / 8 below gives 32 key bytes; the 128-bit block also fixes the IV
                    // length at 16 bytes.
                    aes.KeySize = 256;
                    aes.BlockSize = 128;
                    // These iteration, salt and password values are repeated exactly in
                    // AES_Decrypt; changing any of them on one side only makes earlier output
                    // undecryptable.
                    var key = new Rfc2898DeriveBytes(passwordBytes, saltBytes, 1000);
                    aes.Key = key.GetBytes(aes.KeySize / 8);
                    // The same static IV is set in both methods.
                    aes.IV = Iv;
                    aes.Mode = CipherMode.CBC;

                    using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
                        // Close flushes the final padded block (PKCS7 by default) into ms; reading
                        // ms before this would miss the last block.
                        cs.Close();
                    }
                    // ToArray still works on the closed MemoryStream; output is rounded up to the
                    // next full block, e.g. 20 input bytes give 32, exactly 32 give 48, an empty
                    // array gives 16.
                    encryptedBytes = ms.ToArray();
                }
            }

            return encryptedBytes;
        }

        /// <summary>
        /// Funkcja służąca odszyfrowaniu.
        /// </summary>
        /// <param name="bytesToBeDecrypted">Dane binarne do odszyfrowania.</param>
        /// <param name="checkSettings">Sprawdzenie czy szyfrowanie jest włączone w ustawieniach.</param>
        public static byte[] AES_Decrypt(byte[] bytesToBeDecrypted, bool checkSettings)
        {
            if (checkSettings && ApplicationSettings.Current.FileEncryption == false)
                return bytesToBeDecrypted;

            byte[] decryptedBytes;

            var saltBytes = Encoding.UTF8.GetBytes(Salt);
            var passwordBytes = Encoding.UTF8.GetBytes(Password);

            using (MemoryStream ms = new MemoryStream())
            {
                using (var aes = new RijndaelManaged())
                {
                    aes.KeySize = 256;
                    aes.BlockSize = 128;
                    var key = new Rfc2898DeriveBytes(passwordBytes, saltBytes, 1000);
                    aes.Key = key.GetBytes(aes.KeySize / 8);
                    aes.IV = Iv;
                    aes.Mode = CipherMode.CBC;

                    // Decryption also uses write mode: ciphertext is pushed through the decryptor
                    // and plaintext collects in ms.
                    using (var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        try
                        {
                            cs.Write(bytesToBeDecrypted, 0, bytesToBeDecrypted.Length);
                            // Close checks and strips the padding; a wrong key, altered bytes or a
                            // length that is not a multiple of 16 throws CryptographicException
                            // here.
                            cs.Close();
                        }
                        finally
                        {
                            // Clear runs even when Write or Close throws, releasing the stream
                            // before the exception leaves the method.
                            cs.Clear();
                        }
                    }
                    // The result is the ciphertext length minus the padding, e.g. 32 bytes back to
                    // the original 20.
                    decryptedBytes = ms.ToArray();
                }
            }

            return decryptedBytes;
        }
    }
}
