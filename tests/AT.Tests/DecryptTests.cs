/*
 * Tests Decrypt.FileDecrypt on temporary .dat files. A file encrypted here with DES under a fixed
 * key and IV must decrypt back to the original XML text. Five arbitrary bytes must raise a plain
 * Exception. A blank path, a name with another extension and a missing file each give their own
 * exception type.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using At.Application.Decryptor;
using Xunit;

namespace AT.Tests
{
    public class DecryptTests
    {
        [Fact]
        public void DecryptsADesEncryptedDatFile()
        {
            // A fresh GUID name keeps parallel or repeated runs from sharing a file. The finally
            // blocks below delete it even when the assertion fails.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dat");
            var plain = Encoding.UTF8.GetBytes("<Bodies><Body Name=\"DN15\"/></Bodies>");
            using (var des = new DESCryptoServiceProvider())
            using (var encryptor = des.CreateEncryptor(Encoding.UTF8.GetBytes("CHANGEME"), new byte[] { 18, 52, 86, 120, 144, 171, 205, 239 }))
            {
                // TransformFinalBlock pads and encrypts the whole text in one call, so the file
                // holds exactly one ciphertext.
                File.WriteAllBytes(path, encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
            try
            {
                Assert.Equal("<Bodies><Body Name=\"DN15\"/></Bodies>", Decrypt.FileDecrypt(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void RefusesAFileThatDoesNotDecrypt()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dat");
            File.WriteAllBytes(path, new byte[] { 1, 2, 3, 4, 5 });
            try
            {
                // xUnit's Assert.Throws matches the exact type, so a derived exception such as
                // CryptographicException would fail this test.
                Assert.Throws<Exception>(() => Decrypt.FileDecrypt(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void RefusesAnEmptyPathAnotherExtensionAndAMissingFile()
        {
            // A whitespace-only path is expected to count as missing and give
            // ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => Decrypt.FileDecrypt(" "));
            // The .xml extension is refused with ArgumentException without the file needing to
            // exist.
            Assert.Throws<ArgumentException>(() => Decrypt.FileDecrypt("bodies.xml"));
            // The upper-case .DAT passes the extension check, so that check ignores case, and the
            // missing file then gives FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => Decrypt.FileDecrypt(Path.Combine(Path.GetTempPath(), "none-such.DAT")));
        }
    }
}
