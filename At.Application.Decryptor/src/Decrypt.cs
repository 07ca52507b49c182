/*
 * Reads a whole .dat file into memory and decrypts it with DES into a UTF-8 string. FileDecrypt
 * checks the path with ValidateHashPath, reads the file into a buffer sized to its length, and
 * passes that buffer to GenerateXmlText, which runs it through a DES decryptor.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using Microsoft.VisualBasic;
using System.Security.Cryptography;

namespace At.Application.Decryptor
{
    public static class Decrypt
    {
        public static string FileDecrypt(string inputHashFile)
        {
            string resultXmlDocument = null;

            // Called before the try block, so its exceptions reach the caller with their own types
            // rather than being rewrapped.
            ValidateHashPath(inputHashFile);

            FileStream mainStream = null;

            try
            {
                using (mainStream = new FileStream(inputHashFile, FileMode.Open, FileAccess.Read))
                {
                    byte[] buffer = new byte[mainStream.Length];

                    int num = (int)mainStream.Length;
                    int streamDataIndex = 0;

                    // Read may return fewer bytes than requested, so the loop advances the offset
                    // until the buffer is full; a zero return means the stream ended early and
                    // stops the loop.
                    while (num > 0)
                    {
                        int bytesRead = mainStream.Read(buffer, streamDataIndex, num);

                        if (bytesRead == 0) break;

                        streamDataIndex += bytesRead;
                        num -= bytesRead;
                    }

                    resultXmlDocument = GenerateXmlText(buffer);
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(String.Concat(ex.Message));
            }
            finally
            {
                if (mainStream != null) mainStream.Close(); mainStream = null;
            }

            return resultXmlDocument;

        }

        private static string GenerateXmlText(byte[] buffer)
        {
            string resultXmlDocument = "";

            byte[] byteValues = new byte[] { 18, 52, 86, 120, 144, 171, 205, 239 };

            try
            {
                // DES needs an 8-byte key and an 8-byte IV; Left caps the key text at eight
                // characters.
                byte[] byteKeys = Encoding.UTF8.GetBytes(Strings.Left("CHANGEME", 8));

                DESCryptoServiceProvider des = new DESCryptoServiceProvider();

                MemoryStream ms = new MemoryStream();

                CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(byteKeys, byteValues), CryptoStreamMode.Write);

                cs.Write(buffer, 0, buffer.Length);
                // Decrypts the last block and strips its padding; a wrong key or corrupt input
                // fails here and is wrapped by the catch below. A 16-byte input of two blocks
                // yields at most 15 plaintext bytes.
                cs.FlushFinalBlock();

                resultXmlDocument = Encoding.UTF8.GetString(ms.ToArray());

            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message, ex);
            }

            return resultXmlDocument;
        }

        /// <summary>
        /// Sprawdzenie czy scieżla pliku jest prawidłowa
        /// </summary>
        /// <param name="path"></param>
        private static void ValidateHashPath(string path)
        {
            if (String.IsNullOrWhiteSpace(path))
                throw new ArgumentNullException("Path empty!");

            // The match ignores case, so "DATA.DAT" passes.
            if (!path.EndsWith(@".dat", StringComparison.CurrentCultureIgnoreCase))
                throw new ArgumentException("Bad file extension");

            // Resolves relative paths against the current directory, so the not-found message
            // shows the absolute path.
            string filePath = Path.GetFullPath(path);

            if (!File.Exists(filePath))
                throw new FileNotFoundException(String.Concat("File: \"", filePath, "\" not found"));
        }

    }
}
