using System;
using System.Reflection;
using Xunit;
using static ElfSerwis.Tests.Pomoc;

namespace ElfSerwis.Tests
{
    /// <summary>ElfData's conversions between the meter's registers and the form's values.</summary>
    public class ElfDataTests
    {
        static object Dane()
        {
            Otworz().Dispose();
            return Activator.CreateInstance(typeof(ElfSerwis).Assembly.GetType("ElfSerwis.ElfData"), true);
        }

        [Fact]
        public void SpeedAndParityByte()
        {
            var d = Dane();
            Wywolaj(d, "pobierzPredkoscParzystosc", (byte)0x1A);
            Assert.Equal(5, Pole<int>(d, "predkosc"));
            Assert.Equal(1, Pole<int>(d, "parzystosc"));
            Assert.Equal(0x1A, Wywolaj(d, "ustawPredkoscParzystosc", 5, 1));
        }

        /// <summary>The start threshold in samples of segment A[9] against l/h, for a given impulse constant; a set threshold marks a version 2 meter, none a version 1.</summary>
        [Fact]
        public void StartThresholdSamples()
        {
            var d = Dane();
            var probka = d.GetType().GetProperty("ProgRozruchuProbka", BindingFlags.Instance | BindingFlags.NonPublic);
            Ustaw(d, "stalaImp", 50.0);
            probka.SetValue(d, 2048);
            Assert.Equal("4,5", Pole<string>(d, "progRozruchu"));
            Assert.Equal(2048, probka.GetValue(d));
            Assert.Equal(2, Pole<byte[]>(d, "wersjaC")[0]);
            probka.SetValue(d, -1);
            Assert.Equal("", Pole<string>(d, "progRozruchu"));
            Assert.Equal(0, probka.GetValue(d));
            Assert.Equal(1, Pole<byte[]>(d, "wersjaC")[0]);
        }

        /// <summary>Archive sizes from the trackbars: segments of 512 bytes for version 1, memory pages for version 2.</summary>
        [Fact]
        public void ArchiveSizesFromTrackBars()
        {
            var d = Dane();
            Pole<byte[]>(d, "wersjaC")[0] = 1;
            Wywolaj(d, "obliczAdresyArch", 2, 3, 4, 5);
            Assert.Equal(new[] { 12, 18, 16, 20 }, new[] { Pole<int>(d, "ileCykl1"), Pole<int>(d, "ileCykl2"), Pole<int>(d, "ileCykl3"), Pole<int>(d, "ileCykl4") });
            Assert.Equal(2 * 512 + 3 * 512, Pole<int>(d, "adresCykl3"));

            Pole<byte[]>(d, "wersjaC")[0] = 2;
            Ustaw(d, "skokCykl1Cykl2", 20.0);
            Ustaw(d, "wielkoscStronyPamieci", (short)256);
            foreach (var n in new[] { "wielkoscRekorduCykl1", "wielkoscRekorduCykl2", "wielkoscRekorduCykl3", "wielkoscRekorduCykl4" })
                Ustaw(d, n, (byte)32);
            Wywolaj(d, "obliczAdresyArch", 8, 3, 15, 2);
            Assert.Equal(new[] { 1280, 480, 120, 16 }, new[] { Pole<int>(d, "ileCykl1"), Pole<int>(d, "ileCykl2"), Pole<int>(d, "ileCykl3"), Pole<int>(d, "ileCykl4") });

            var godz = d.GetType().GetProperty("IleGodz");
            godz.SetValue(d, 7);
            Assert.Equal(12, godz.GetValue(d));
            godz.SetValue(d, 13);
            Assert.Equal(18, godz.GetValue(d));
        }
    }
}
