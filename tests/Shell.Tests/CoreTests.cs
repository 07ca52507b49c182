/*
 * Tests core helpers against shared static state: MD5 hashing, reading licence data, writing
 * plug-in logs to files, looking up localized strings, and persisting settings. The logger, UI
 * culture and settings are process-wide singletons. Tests that change the culture or settings save
 * the old values and restore them in a finally block.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using At.Application.Core.Helpers;
using At.Application.Core.Languages;
using At.Application.Core.Manager;
using At.Application.Model.Logs;
using Xunit;

namespace Shell.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// Minimal log that carries its own target directory and fragmentation type. Content is
        /// built from the key, so each file's single line can be checked as "entry " plus that key.
        /// </summary>
        private class FileLog : Log, IDefinitionFileLog
        {
            public FileLog(string key, string directory, LogFragmentationType type)
            {
                LogKey = key;
                LogDirectoryPath = directory;
                LogFragmentationType = type;
            }

            public override string LogKey { get; }
            public override string Content => "entry " + LogKey;
            public string LogDirectoryPath { get; }
            public LogFragmentationType LogFragmentationType { get; }
        }

        /// <summary>
        /// Writes two lowercase hex digits per byte, so 0x0A becomes "0a" and a 16-byte hash
        /// becomes 32 characters.
        /// </summary>
        private static string Hex(byte[] bytes) => string.Concat(bytes.Select(b => b.ToString("x2")));

        [Fact]
        public void Crc_of_session_and_of_login_with_password()
        {
            Assert.Equal("0344dc30de1931d13c3081897120dd62", Hex(Md5Converter.CalculateCrc("6f1c0a52-8d3e-4b7a-9c2e-1a2b3c4d5e6f")));
            Assert.Equal("bf95bf303d0fbc8bdef7db73cf4f7e5e", Hex(Md5Converter.GetHash("admin", "secret")));
            // A null password throws instead of being hashed as empty.
            Assert.Throws<ArgumentNullException>(() => Md5Converter.GetHash("admin", null));
        }

        [Fact]
        public void Without_the_licence_dongle_no_licence_data_is_read()
        {
            Assert.Null(At.Application.Core.HaspInfo.GetData());
        }

        [Fact]
        public void Plugin_logs_go_to_files_named_by_their_fragmentation()
        {
            // A fresh directory per run keeps leftover files out of the exact file-list check
            // below.
            var dir = Path.Combine(Path.GetTempPath(), "shell-logs-" + Guid.NewGuid().ToString("N"));
            var sender = new LogerSender();
            // The sender is registered with the shared logger manager before any log is sent
            // through it.
            LoggerManager.Current.HandleLogerSender(sender);
            // The time is captured once and all expected names are built from it. For day 6 of
            // month 5, the day file is "<year>.05.6_Dev.txt" (month padded, day not) and the month
            // file is "<year>.5_Mon.txt".
            var now = DateTime.Now;
            sender.OnLogSend(new FileLog("Dev", dir, LogFragmentationType.Day));
            sender.OnLogSend(new FileLog("Mon", dir, LogFragmentationType.Monthly));
            sender.OnLogSend(new FileLog("Year", dir, LogFragmentationType.ByYear));
            sender.OnLogSend(new FileLog("All", dir, LogFragmentationType.NoFragmentation));

            var expected = new[]
            {
                $"{now:yyyy.MM}.{now.Day}_Dev.txt",
                $"{now:yyyy}.{now.Month}_Mon.txt",
                $"{now:yyyy}_Year.txt",
                "All.txt"
            };
            // Polls up to 50 times at 100 ms, about 5 seconds, until every file exists and holds
            // exactly one line. The log files are checked only after this wait.
            for (int i = 0; i < 50 && !expected.All(f => File.Exists(Path.Combine(dir, f)) && File.ReadAllLines(Path.Combine(dir, f)).Length == 1); i++)
            {
                Thread.Sleep(100);
            }

            // The directory must hold exactly these four files and no others; both lists are
            // sorted so their order does not matter.
            Assert.Equal(expected.OrderBy(f => f), Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Equal(new[] { "entry Dev" }, File.ReadAllLines(Path.Combine(dir, expected[0])));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Shell_strings_follow_the_culture_and_fall_back_to_the_key()
        {
            var manager = LanguageManager.Current;
            // The culture is static, so it is saved here and put back in finally for later tests.
            var culture = LanguageManager.UiCulture;
            try
            {
                LanguageManager.UiCulture = new CultureInfo("pl-PL");
                // The same key is read through three entry points: the instance GetString, the
                // static String and the indexer.
                Assert.Equal("Błąd krytyczny", manager.GetString("FatalError"));
                LanguageManager.UiCulture = new CultureInfo("en-US");
                Assert.Equal("Fatal error", LanguageManager.String("FatalError"));
                LanguageManager.UiCulture = new CultureInfo("ru-RU");
                Assert.Equal("Критическая ошибка", manager["FatalError"]);

                // A missing key returns the key itself; passing true as the second argument makes
                // the lookup throw a plain Exception instead.
                Assert.Equal("NoSuchKey", manager.GetString("NoSuchKey"));
                Assert.Throws<Exception>(() => manager.GetString("NoSuchKey", true));
            }
            finally
            {
                LanguageManager.UiCulture = culture;
            }
        }

        [Fact]
        public void Settings_are_kept_between_loads()
        {
            var settings = ApplicationSettings.Current;
            // Keeps the three original values so finally can restore them whether or not the
            // asserts pass.
            var old = (settings.LogTrace, settings.UiCulture, settings.Domain);
            try
            {
                settings.LogTrace = !old.LogTrace;
                settings.UiCulture = "ru-RU";
                settings.Domain = "localhost:8443";
                // Reload rereads the stored settings, so the asserts below show the setters
                // persisted the values rather than only holding them in memory.
                At.Application.Core.Properties.Settings.Default.Reload();

                Assert.Equal(!old.LogTrace, settings.LogTrace);
                Assert.Equal("ru-RU", settings.UiCulture);
                Assert.Equal("localhost:8443", settings.Domain);
                // The web service connector must see the same domain as the settings object.
                Assert.Equal("localhost:8443", At.Application.Core.Services.WebServiceConnector.GetDomainAddress());
            }
            finally
            {
                settings.LogTrace = old.LogTrace;
                settings.UiCulture = old.UiCulture;
                settings.Domain = old.Domain;
            }
        }
    }
}
