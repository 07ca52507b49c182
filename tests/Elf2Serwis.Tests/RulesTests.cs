/*
 * Checks rules that need no meter: PID text conversion, XSD errors with line numbers, trunk
 * equality used to recognize a standard calibration, UTC and local display conversion, error-code
 * texts, the shipped battery and time-zone files, and the serial-operations CSV reader. The
 * assembly attribute turns off parallel runs for every test class in this assembly. The tests
 * share singletons such as CommunicationManager.Current and PermissionManager.Current, and use
 * fixed temp file names.
 */
using System;
using System.IO;
using System.Linq;
using At.Application.Elf2Serwis.Enums;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.Panel.SerialOperations.DataAccess;
using At.Application.Elf2Serwis.Panel.SerialOperations.Model;
using At.Application.Elf2Serwis.Utility;
using AT.Protocols.Pt012018;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Elf2Serwis.Tests
{
    public class RulesTests
    {
        [Fact]
        public void A_pid_with_a_letter_keeps_the_letter_in_its_top_bits()
        {
            var pid = PidConverter.Convert("B00000042");
            // The letter B is stored as 2 from bit 27 up, and the digits stay in the low bits: (2
            // << 27) | 42 = 268435456 + 42 = 268435498. Converting that number back gives the same
            // text.
            Assert.Equal((2u << 27) | 42u, pid);
            Assert.Equal("B00000042", PidConverter.Convert(pid));
            // A PID of digits only round-trips to the same text.
            Assert.Equal("12345", PidConverter.Convert(PidConverter.Convert("12345")));
            // Nine digits are too many and give null, and so does text starting with '#'.
            Assert.Null(PidConverter.Convert("100000000"));
            Assert.Null(PidConverter.Convert("#1234"));
            Assert.Null(PidConverter.Convert(""));
        }

        [Fact]
        public void The_xsd_check_reports_each_error_with_its_line()
        {
            const string xsd = "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='Points'><xs:complexType><xs:sequence>" +
                               "<xs:element name='Rev' type='xs:decimal' maxOccurs='unbounded'/></xs:sequence></xs:complexType></xs:element></xs:schema>";
            Assert.Empty(At.Application.Elf2Serwis.XsdValidator.XsdValidator.Current.Validate("<Points><Rev>1.5</Rev></Points>", xsd).Errors);

            var errors = At.Application.Elf2Serwis.XsdValidator.XsdValidator.Current.Validate("<Points>\n<Rev>x</Rev>\n<Volume/></Points>", xsd).Errors.ToList();
            Assert.Equal(2, errors.Count);
            Assert.Equal(new[] { 2, 3 }, errors.Select(e => e.LineNumber));
            // Unclosed XML is also reported in the error list rather than thrown.
            Assert.NotEmpty(At.Application.Elf2Serwis.XsdValidator.XsdValidator.Current.Validate("<Points>", xsd).Errors);
        }

        /// <summary>
        /// Builds the same trunk each time except for the volume of the single point in the first
        /// characteristic. The other three characteristics have no points.
        /// </summary>
        private static Trunk Trunk(float volume) => new Trunk
        {
            TrunkId = 3, Dn = 15, Qp = 1500, Qs = 3000, Qstart = 4, TrunkName = "standard",
            FlowTransducerCharacteristicOne = new FlowTransducerCharacteristicElement(0, 0, 10, 90, new[] { new CharacteristicPoint(1f, volume) }),
            FlowTransducerCharacteristicTwo = new FlowTransducerCharacteristicElement(0, 1, 10, 90, new CharacteristicPoint[0]),
            FlowTransducerCharacteristicThree = new FlowTransducerCharacteristicElement(0, 2, 10, 90, new CharacteristicPoint[0]),
            FlowTransducerCharacteristicBack = new FlowTransducerCharacteristicElement(0, 3, 10, 90, new CharacteristicPoint[0]),
        };

        [Fact]
        public void A_calibration_is_standard_only_when_a_trunk_matches_it_point_for_point()
        {
            var standard = new[] { Trunk(2.5f) };
            var read = Trunk(2.5f);
            // Trunk equality ignores TrunkName and the first characteristic's ClientId. With both
            // changed the trunk still matches the standard, while a volume of 2.6 instead of 2.5
            // does not.
            read.TrunkName = null;
            read.FlowTransducerCharacteristicOne.ClientId = 77;
            Assert.Contains(read, standard);
            Assert.DoesNotContain(Trunk(2.6f), standard);
            // Clone copies the points too. Changing the clone's volume to 9 leaves the original at
            // 2.5.
            var clone = (FlowTransducerCharacteristicElement)read.FlowTransducerCharacteristicOne.Clone();
            clone.Points[0].Volume = 9;
            Assert.Equal(2.5f, read.FlowTransducerCharacteristicOne.Points[0].Volume);
        }

        [Fact]
        public void Device_times_are_shown_in_utc_or_shifted_to_local_time()
        {
            var display = DateTimeDisplayManager.Current;
            // With a +2 h shift and Local selected, local = UTC + 2 h, so 10:00 shows as 12:00 and
            // ConvertToUTC takes 12:00 back to 10:00. With UTC selected both directions return the
            // input.
            display.TimeShift = TimeSpan.FromHours(2);
            var utc = new DateTime(2026, 3, 1, 10, 0, 0);

            display.SelectedReadTimeFormat = ReadTimeFormat.UTC;
            Assert.Equal(utc, display.ConvertToLocal(utc));
            display.SelectedReadTimeFormat = ReadTimeFormat.Local;
            Assert.Equal(utc.AddHours(2), display.ConvertToLocal(utc));
            Assert.Equal(utc, display.ConvertToUTC(utc.AddHours(2)));
            // The TimeSpan overloads round-trip too: 10 h goes to local and back to 10 h.
            Assert.Equal(TimeSpan.FromHours(10), display.ConvertToUTC(display.ConvertToLocal(TimeSpan.FromHours(10))));
            // Text that is not a date converts to null.
            Assert.Null(display.ConvertToLocal("not a date"));
            display.SelectedReadTimeFormat = ReadTimeFormat.UTC;
            Assert.Equal(utc, display.ConvertToUTC(utc));
        }

        [Fact]
        public void An_error_code_without_a_text_of_its_own_is_shown_as_an_unknown_error()
        {
            // InvalidPassword has its own ErrorCodes_ text. CommandReturnWrongResponseFatalError
            // has none and falls back to the ErrorCodes_UnknowError string.
            Assert.Equal(LanguageManager.String("ErrorCodes_InvalidPassword"), LanguageManager.String(ErrorCodes.InvalidPassword));
            Assert.Equal(LanguageManager.String("ErrorCodes_UnknowError"), LanguageManager.String(ErrorCodes.CommandReturnWrongResponseFatalError));
        }

        [Fact]
        public void Battery_types_and_time_zones_come_from_the_shipped_files()
        {
            // The content path is pointed at the built plug-in folder and restored in the finally
            // block, since ApplicationManager.Current is shared by other tests.
            var content = ApplicationManager.Current.ApplicatioContentPath;
            ApplicationManager.Current.ApplicatioContentPath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..",
                "At.Application.Elf2Serwis", "bin", "Debug", "Application", "At.Application.Elf2Serwis"));
            try
            {
                var batteries = At.Application.Elf2Serwis.Panel.BatteryType.DataAccess.BateryReposytory.LoadBaterys().ToList();
                // The shipped battery file yields two entries, and each must be valid.
                Assert.Equal(2, batteries.Count);
                Assert.All(batteries, b => Assert.True(b.IsValid));

                // The date and time frame offers the zones of Utc.xml.
                var zones = ((System.Collections.Generic.IEnumerable<At.Application.Elf2Serwis.Panel.DataTime.MyZone>)typeof(At.Application.Elf2Serwis.Panel.DataTime.DateTimeViewModel)
                    .GetMethod("FilterAvailableZones", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null)).ToList();
                Assert.Equal(27, zones.Count);
                Assert.Contains(zones, z => z.UtcTime == TimeSpan.FromHours(-5) && z.Show);
            }
            finally
            {
                ApplicationManager.Current.ApplicatioContentPath = content;
            }
        }

        [Fact]
        public void A_serial_operations_file_is_read_row_by_row_after_its_header()
        {
            var path = Path.Combine(Path.GetTempPath(), "elf2-serial.csv");
            var header = LanguageManager.String("Valid_SerialNumber") + ";" + LanguageManager.String("Valid_NetworkNumber");
            // The space after the ';' is trimmed, so ' 12' reads as "12". Values stay text, and
            // 250 is accepted as a network number.
            File.WriteAllText(path, header + "\n21000017; 12\n21000018;250\n");
            var rows = new SerialOperationsRepositoryGeneric<NetworkChangeItem>().ReadData(path).ToList();
            Assert.Equal(new[] { "12", "250" }, rows.Select(r => r.NetworkNumber));
            Assert.Equal("21000018", rows[1].SerialNumber);

            File.WriteAllText(path, header + "\n21000017;251\n");
            // 251 is refused, so 250 is the highest accepted network number.
            Assert.Throws<ArgumentException>(() => new SerialOperationsRepositoryGeneric<NetworkChangeItem>().ReadData(path).ToList());
            File.WriteAllText(path, "serial;other\n21000017;1\n");
            // A header that does not match the localized column names is refused, and so is a .txt
            // path the test never writes.
            Assert.Throws<ArgumentException>(() => new SerialOperationsRepositoryGeneric<NetworkChangeItem>().ReadData(path).ToList());
            Assert.Throws<ArgumentException>(() => new SerialOperationsRepositoryGeneric<NetworkChangeItem>().ReadData(path + ".txt").ToList());
            // Removes the fixed temp file; MeterTests writes the same name.
            File.Delete(path);
        }
    }
}
