using At.Application.Core.Languages;
using At.Application.Core.Manager;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace At.Application.Core.Helpers
{
    /// <summary>
    /// Klasa służąca szyfrowaniu, zapisywaniu i odczytywaniu plików.
    /// </summary>
    internal class FileHelper
    {
        /// <summary>
        /// Domyślny format kodowania.
        /// </summary>
        private static readonly Encoding DefaultEncoding = Encoding.GetEncoding("windows-1250");

        private static byte[] AddMd5Hash(byte[] bytes)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(bytes);

                return bytes.Concat(hash).ToArray();
            }
        }

        private static byte[] GetMd5CheckedBytes(byte[] bytes)
        {
            if (bytes.Length < 17)
            {
                throw new FormatException(LanguageProvider.GetString("File_Err1"));
            }

            var readBytes = bytes.Take(bytes.Length - 16).ToArray();

            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(readBytes);

                var hashFromFile = bytes.Skip(bytes.Length - 16).ToArray();

                for (int i = 0; i < 16; i++)
                {
                    if (hash[i] != hashFromFile[i])
                    {
                        throw new FormatException(LanguageProvider.GetString("File_Err4"));
                    }
                }
            }

            return readBytes;
        }

        /// <summary>
        /// Funkcja służąca zapisywaniu obiektu xml do pliku zaszyfrowanego. 
        /// Na koniec pliku opcjonalnie zapisywana jest suma kontrolna md5 co raczej nie zabezpiecza danych, ale odrzuca
        /// pliki rozmiarowo i nazwowo podobne.
        /// </summary>
        /// <param name="o">Obiekt do zapisu.</param>
        /// <param name="path">Ścieżka zapisu.</param>
        /// <param name="checkSettings">Sprawdzenie czy szyfrowanie jest włączone w ustawieniach.</param>
        public static bool SaveObjectToJsonFile(object o, string path, bool checkSettings, bool checkMd5 = false)
        {
            try
            {
                using (var ms = new MemoryStream())
                {
                    using (var sw = new StreamWriter(ms, DefaultEncoding))
                    using (var writer = XmlWriter.Create(sw))
                    {
                        var serializer = new XmlSerializer(o.GetType());
                        serializer.Serialize(writer, o);
                    }

                    var textClear = ms.ToArray();
                    var encryptedData = Encryption.AES_Encrypt(textClear, checkSettings);
                    var bytes = checkMd5 ? AddMd5Hash(encryptedData) : encryptedData;
                    using (var file = File.Open(path, FileMode.Create))
                    {
                        file.Write(bytes, 0, bytes.Length);
                    }
                }
            }
            catch (Exception exception)
            {
                throw new IOException(LanguageProvider.GetString("File_Err"), exception);
            }

            return true;
        }

        /// <summary>
        /// Funkcja służąca odczytywaniu obiektu xml szyfrowanego w pliku.
        /// </summary>
        /// <param name="checkSettings">Sprawdzenie czy szyfrowanie jest włączone w ustawieniach.</param>
        /// <param name="path">Ścieżka do pliku.</param>
        public static object GetJsonObjectFromFile<T>(bool checkSettings, string path, bool checkMd5 = false)
        {
            var allBytes = File.ReadAllBytes(path);
            var bytes = checkMd5 ? GetMd5CheckedBytes(allBytes) : allBytes;

            var data = Encryption.AES_Decrypt(bytes, checkSettings);

            using (var ms = new StringReader(DefaultEncoding.GetString(data)))
            {
                var deserializer = new XmlSerializer(typeof(T));
                return deserializer.Deserialize(ms);
            }
        }
    }
}
