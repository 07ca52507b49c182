/*
 * Tests saving and loading objects as JSON files with an MD5 check, using credentials as the
 * payload. A round trip must keep every user field. A file with a changed first byte, or one cut
 * to 16 bytes, must be refused with FormatException. xUnit creates a new instance for each test,
 * so each test gets its own temporary directory, and Dispose removes it afterwards.
 */
using System;
using System.IO;
using System.Linq;
using At.Application.Core.Helpers;
using At.Application.Core.Users;
using At.Application.Model;
using Xunit;

namespace Shell.Tests
{
    public class FilesTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "shell-tests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Dispose also runs after a failed test, so the directory may not exist yet.
            if (Directory.Exists(_dir))
            {
                Directory.Delete(_dir, true);
            }
        }

        [Fact]
        public void Credentials_file_round_trip_keeps_the_user()
        {
            Directory.CreateDirectory(_dir);
            var path = Path.Combine(_dir, "credits.txt");
            // PermissionsProfile includes 250, a byte above 127, to check that high byte values
            // survive the round trip.
            var user = new LoginUser("Jan Kowalski", "7", Guid.NewGuid().ToString(), null, true, "tajne", 24)
            {
                PermissionsProfile = new byte[] { 1, 2, 3, 250 }
            };
            // LoginTime carries seconds so the comparison after reading shows the full time was
            // kept.
            var credentials = new Credentials("jank", user, autoLogin: true) { LoginTime = new DateTime(2024, 5, 6, 7, 8, 9) };

            FileHelper.SaveObjectToJsonFile(credentials, path, checkSettings: false, checkMd5: true);
            // The login name must not appear as plain text in the saved file.
            Assert.DoesNotContain("jank", File.ReadAllText(path));
            var read = (Credentials)FileHelper.GetJsonObjectFromFile<Credentials>(checkSettings: false, path, checkMd5: true);

            Assert.Equal("jank", read.LoginName);
            Assert.True(read.AutoLogin);
            Assert.Equal(credentials.LoginTime, read.LoginTime);
            Assert.Equal(user.Name, read.UserBase.Name);
            Assert.Equal(user.UserId, read.UserBase.UserId);
            Assert.Equal(user.LoginSessionId, read.UserBase.LoginSessionId);
            Assert.Equal("tajne", read.UserBase.Password);
            Assert.True(read.UserBase.IsNormalUser);
            Assert.Equal(24, read.UserBase.MaxSessionLenght);
            Assert.Equal(user.PermissionsProfile, read.UserBase.PermissionsProfile);
        }

        [Fact]
        public void A_damaged_or_short_file_is_refused()
        {
            Directory.CreateDirectory(_dir);
            var path = Path.Combine(_dir, "credits.txt");
            FileHelper.SaveObjectToJsonFile(new Credentials("jank", new LoginUser("J", "1", "s", null, false, 1), false), path, false, true);
            var bytes = File.ReadAllBytes(path);
            // Flipping every bit of the first byte damages the file without changing its length.
            bytes[0] ^= 0xFF;
            File.WriteAllBytes(path, bytes);

            Assert.Throws<FormatException>(() => FileHelper.GetJsonObjectFromFile<Credentials>(false, path, true));

            // Keeping only the first 16 bytes gives a file too short to read, which must also fail
            // with FormatException.
            File.WriteAllBytes(path, bytes.Take(16).ToArray());
            Assert.Throws<FormatException>(() => FileHelper.GetJsonObjectFromFile<Credentials>(false, path, true));
        }
    }
}
