/*
 * Turns frames, exceptions and raw bytes into timestamped text lines and appends them to a log
 * file from a background task. Each Log overload enqueues lines and calls StartLogging, which
 * starts ProcessQueue only when the static _isLogging flag moves from 0 to 1. ProcessQueue drains
 * the queue into the file, resets the flag, and starts again if lines arrived in the meantime.
 * Frame payloads pass through Decrypt before they are written. Dispose waits a bounded time for a
 * running writer and then makes later Log calls do nothing.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using AT.Protocols.Command;
using AT.Protocols.Pt012018;
using AT.Utils;
using AT.Utils.Conversions;

namespace Elf2.Core.Managers
{
    /// <summary>
    /// Zarządza logowaniem
    /// </summary>
    internal class LogManager : IDisposable
    {
        public static string Company { get; }
        public static string ProductName { get; }
        public static string LogFolderName { get; }
        public static string LogFileName { get; }

        static LogManager()
        {
            //-- Odczyt firmy i produktu z atrybutów Assembly
            Company = (Assembly.GetEntryAssembly()?.GetCustomAttributes(typeof(AssemblyCompanyAttribute), true)
                .FirstOrDefault() as AssemblyCompanyAttribute)?.Company;

            ProductName = "Elf2.Core";

            _isLogging = 0;

            // ProductName is always non-empty, so this return is never taken and both paths are
            // always set.
            if (string.IsNullOrEmpty(Company)
                && string.IsNullOrEmpty(ProductName)) return;

            // Gives LocalApplicationData\<Company>\Elf2.Core\Logs; Path.Combine skips the segment
            // when Company is null or empty.
            LogFolderName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                Company ?? "",
                ProductName  + "\\Logs");
            // The date is fixed when the type is first initialised, not per write.
            LogFileName = Path.Combine(LogFolderName, $"_serial {DateTime.Today.ToString("yyyy-MM-dd")}.txt");
        }

        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Static, so one flag is shared by all instances: 1 while a writer task is running, 0
        /// otherwise.
        /// </summary>
        static int _isLogging;

        /// <summary>
        /// Concurrent, because Log is called from receive and send tasks while ProcessQueue drains
        /// it on another thread.
        /// </summary>
        static ConcurrentQueue<string> _stringsToWrite = new ConcurrentQueue<string>();

        internal void Log(string message, DateTime? time = null)
        {
            if (_disposedValue) return;

            _stringsToWrite.Enqueue($"{(time ?? DateTime.Now).ToString(DateFormat)} {message}{" (0)"}");
            StartLogging();
        }

        internal void Log(Frame frame, DateTime? time = null)
        {
            if (_disposedValue) return;

            try
            {
                // A frame with no decoded value is written only when it carries an exception.
                if (frame.Value == null)
                {
                    if (frame.Exception != null)
                        Log(frame, frame.Exception, time);
                    return;
                }
                if (frame.Value.HasError)
                {
                    Log(frame, frame.Value.Exception, time);
                    return;
                }

                var dateTime = (time ?? DateTime.Now).ToString(DateFormat);

                if (frame.Value.CommandType == CommandType.Request)
                {
                    // The payload starting at index 1 is decoded in place and logged, followed by
                    // the raw encrypted bytes on two lines.
                    var data = frame.RawBytes.GetSubArray(1, frame.RawBytes.Length - 2);
                    Decrypt(data);

                    _stringsToWrite.Enqueue($"{dateTime} wyslano bez szyfrowania >> ({data.Length})  {ArrayExtensions.ToString(data)}");

                    _stringsToWrite.Enqueue(
                        $"{dateTime} wyslano z szyfrowaniem>> ({frame.RawBytes.Length})  {ArrayExtensions.ToString(frame.RawBytes)}");
                    _stringsToWrite.Enqueue($"{dateTime} serial.send ({frame.RawBytes.Length})  {ArrayExtensions.ToString(frame.RawBytes)}");
                }
                else
                {
                    var data = frame.RawBytes.GetSubArray(1, frame.RawBytes.Length - 2);
                    Decrypt(data);
                    _stringsToWrite.Enqueue($"{dateTime} odebrano bez szyfrowania >> ({data.Length})  {ArrayExtensions.ToString(data)}");
                }

                StartLogging();
            }
            catch (Exception)
            {
            }
        }

        internal void Log(Frame frame, Exception exception, DateTime? time = null)
        {
            if (_disposedValue) return;

            try
            {
                var dateTime = (time ?? DateTime.Now).ToString(DateFormat);
                // A frame without raw bytes logs an empty payload of length 0.
                var data = frame.RawBytes != null ? frame.RawBytes.GetSubArray(1, frame.RawBytes.Length - 2) : new byte[0];
                Decrypt(data);
                _stringsToWrite.Enqueue($"{dateTime} Exception ---------------------------------------------------- (0) ");
                _stringsToWrite.Enqueue($"{dateTime} ({data.Length})  {ArrayExtensions.ToString(data)}");

                Log(exception);

                StartLogging();
            }
            catch (Exception)
            {
            }
        }

        internal void Log(Exception exception, DateTime? time = null)
        {
            if (exception == null) return;
            if (_disposedValue) return;

            try
            {
                var dateTime = (time ?? DateTime.Now).ToString(DateFormat);
                _stringsToWrite.Enqueue($"{dateTime} Exception ---------------------------------------------------- (0) ");
                _stringsToWrite.Enqueue($"{dateTime} {exception.Message} (0) ");
                _stringsToWrite.Enqueue($"{dateTime} {exception.StackTrace} (0) ");

                // Recurses through inner exceptions until null; inner levels are stamped with the
                // current time, not the time passed in.
                Log(exception.InnerException);
                StartLogging();
            }
            catch (Exception)
            {
            }
        }

        internal void Log(byte[] rawData, DateTime? time)
        {
            if (_disposedValue) return;
            if (rawData == null) return;

            try
            {
                // Raw received bytes are logged as they came, without Decrypt.
                _stringsToWrite.Enqueue($"{(time ?? DateTime.Now).ToString(DateFormat)} odebrano z szyfrowaniem >> ({rawData.Length}) {ArrayExtensions.ToString(rawData)}");
                StartLogging();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each byte is complemented, then rotated left by two bits, changing the list in place.
        /// For example, 0x01 becomes 0xFE, which rotates to 0xFB.
        /// </summary>
        private static void Decrypt(System.Collections.Generic.IList<byte> data)
        {
            //--Rozszyfrowywanie danych
            for (var i = 0; i < data.Count; i++)
            {
                data[i] = (byte) ((~data[i] << 2) | ((~data[i] & 0xff) >> 6));
            }
        }

        void StartLogging()
        {
            if (string.IsNullOrEmpty(LogFolderName)
                || string.IsNullOrEmpty(LogFileName))
            {
                // With no usable path, pending lines are discarded so the queue cannot grow.
                _stringsToWrite = new ConcurrentQueue<string>();
                return;
            }

            // Sets the flag only if it was 0; if it was already 1, the running writer will pick up
            // the new line.
            if (Interlocked.CompareExchange(ref _isLogging, 1, 0).Equals(1)) return;
            Task.Factory.StartNew(ProcessQueue);
        }

        void ProcessQueue()
        {
            var completed = false;
            try
            {
                if (!Directory.Exists(LogFolderName))
                {
                    Directory.CreateDirectory(LogFolderName);
                }

                using (var sw = File.Exists(LogFileName)
                    ? File.AppendText(LogFileName)
                    : new StreamWriter(File.Create(LogFileName)))
                {
                    while (true)
                    {
                        string stringToWrite;
                        if (!_stringsToWrite.TryDequeue(out stringToWrite)) break;

                        sw.WriteLine(stringToWrite);
                    }
                }
                completed = true;
            }
            finally
            {
                // Runs even when file I/O throws. After a completed pass, the recount catches lines
                // enqueued after the last failed TryDequeue but before the flag was reset.
                Interlocked.Exchange(ref _isLogging, 0);
                if (completed && _stringsToWrite.Count > 0) StartLogging();
            }
        }

        #region IDisposable

        bool _disposedValue = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    //-- Wait for the log to be written.
                    for (int x = 0; x < 10; x++)
                    {
                        if (_isLogging == 0) break;
                        Thread.Sleep(500);
                    }
                }

                _disposedValue = true;
            }
        }

        #endregion //-- IDisposable
    }
}
