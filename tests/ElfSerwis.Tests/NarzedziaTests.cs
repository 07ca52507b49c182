using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ElfSerwis.Tests.Pomoc;

namespace ElfSerwis.Tests
{
    /// <summary>Menu Narzędzia: the dialogs and commands that read or change the meter.</summary>
    public class NarzedziaTests
    {
        /// <summary>The meter's factory number as the Korpus tab shows it; its digits are the decimal number FormNrSieciowy takes.</summary>
        static string NrFabryczny(ElfSerwis f)
        {
            Kliknij(f, "button_odczytA_Click");
            return Tekst(f, "textBoxNrFabr");
        }

        static FormNrSieciowy NrSieciowy(string typ, string nrFabr)
        {
            var okno = Nowy<FormNrSieciowy>("Aktywne", "Aktywne");
            Ustaw(okno, "typ", typ);
            Pole<TextBox>(okno, "textBoxNrFabr").Text = nrFabr;
            return okno;
        }

        [Fact]
        public void NetworkNumberByFactoryNumber()
        {
            using (var f = OtworzZUprawnieniami())
            {
                var nr = NrFabryczny(f);
                var okno = NrSieciowy("nrSieciowy", nr);
                Pole<TextBox>(okno, "textBoxNrSiec").Text = "7";
                try
                {
                    Assert.Equal(new[] { Res("formNrSiecowyNowySukces") }, Kliknij(okno, "buttonZapis_Click"));
                    Assert.Equal(DialogResult.OK, okno.DialogResult);
                    okno = NrSieciowy("nrSieciowy", nr);
                    Assert.Equal(new[] { Res("formNrSieciowyOdczytSukces") }, Kliknij(okno, "buttonOdczyt_Click"));
                    Assert.Equal("7", Tekst(okno, "textBoxNrSiec"));
                    Assert.StartsWith(Res("formNrSieciowyOdpBrak"), Kliknij(NrSieciowy("nrSieciowy", "87654321"), "buttonOdczyt_Click").Single());
                }
                finally
                {
                    okno = NrSieciowy("nrSieciowy", nr);
                    Pole<TextBox>(okno, "textBoxNrSiec").Text = "1";
                    Kliknij(okno, "buttonZapis_Click");
                }
            }
        }

        [Fact]
        public void CustomerNumberByFactoryNumber()
        {
            using (var f = OtworzZUprawnieniami())
            {
                var nr = NrFabryczny(f);
                var okno = NrSieciowy("nrKlienta", nr);
                Pole<TextBox>(okno, "textBox1").Text = "12AB0005";
                Assert.Equal(new[] { Res("formNrSiecowyNowySukces") }, Kliknij(okno, "buttonZapis_Click"));
                okno = NrSieciowy("nrKlienta", nr);
                Kliknij(okno, "buttonOdczyt_Click");
                Assert.Equal("12AB0005", Tekst(okno, "textBox1"));
                Assert.Equal("1", Tekst(okno, "textBoxNrSiec"));
            }
        }

        [Fact]
        public void CustomerNumberThatIsNotHexIsRefused()
        {
            using (var f = OtworzZUprawnieniami())
            {
                var okno = NrSieciowy("nrKlienta", NrFabryczny(f));
                Pole<TextBox>(okno, "textBox1").Text = "12AB00G5";
                Assert.Equal(new[] { Res("formNrSieciowyNowyBlad") }, Kliknij(okno, "buttonZapis_Click"));
                Assert.NotEqual(DialogResult.OK, okno.DialogResult);
            }
        }

        [Fact]
        public void VersionNumber()
        {
            using (var f = Otworz())
            {
                var okno = new FormNrWersji();
                Assert.Equal(new[] { Res("formNrWersjiOdczytSukces") }, Kliknij(okno, "buttonOdczytNrWersji_Click"));
                Assert.Equal("2.10", Tekst(okno, "textBoxNrWersji"));
            }
        }

        [Fact]
        public void DateAndTimeWithSummerWinterSwitch()
        {
            using (var f = Otworz())
            {
                var okno = Pokaz(Nowy<FormDataGodzina>("Aktywne"));
                Pole<DateTimePicker>(okno, "dateTimePicker1").Value = new DateTime(2025, 3, 4, 10, 20, 0);
                var auto = Pole<CheckBox>(okno, "checkBoxAutoSetTimeSummerWinter");
                bool byloAuto = auto.Checked;
                auto.Checked = !byloAuto;
                Assert.Equal(new[] { Res("formDataGodzZapisSukces") }, Kliknij(okno, "buttonZapisz_Click"));
                okno.Close();

                okno = Pokaz(Nowy<FormDataGodzina>("Aktywne"));
                Assert.Equal(new[] { Res("msgOdczytSukces") }, Kliknij(okno, "buttonOdczyt_Click"));
                Assert.InRange(Pole<DateTimePicker>(okno, "dateTimePicker1").Value, new DateTime(2025, 3, 4, 10, 20, 0), new DateTime(2025, 3, 4, 10, 22, 0));
                Assert.Equal(!byloAuto, Pole<CheckBox>(okno, "checkBoxAutoSetTimeSummerWinter").Checked);
                okno.Close();
            }
        }

        [Fact]
        public void Communication()
        {
            using (var f = Otworz())
            {
                var okno = Pokaz(Nowy<FormKomunikacja>("Aktywne"));
                Kliknij(okno, "buttonOdczyt_Click");
                Assert.Equal("1", Tekst(okno, "textBoxNrSiec"));
                Pole<ComboBox>(okno, "comboBoxPredkosc").SelectedIndex = 5;
                Pole<ComboBox>(okno, "comboBoxParzystosc").SelectedIndex = 1;
                Assert.Equal(new[] { Res("msgZapisSukces") }, Kliknij(okno, "buttonZapis_Click"));
                Assert.Equal(DialogResult.OK, okno.DialogResult);
                okno.Close();

                okno = Pokaz(Nowy<FormKomunikacja>("Aktywne"));
                Kliknij(okno, "buttonOdczyt_Click");
                Assert.Equal(5, Pole<ComboBox>(okno, "comboBoxPredkosc").SelectedIndex);
                Assert.Equal(1, Pole<ComboBox>(okno, "comboBoxParzystosc").SelectedIndex);
                okno.Close();
            }
        }

        [Fact]
        public void ReportFileFromTheMetersState()
        {
            using (var f = OtworzZUprawnieniami())
            {
                var nr = NrFabryczny(f);
                var raport = Raport(f);
                Assert.Contains("Nr fabryczny: " + nr, raport);
                Assert.Contains("Korpus: " + Pole<ComboBox>(f, "comboBoxTypKorpusu").SelectedItem, raport);
            }
        }

        static formWartosciPocz WartosciPoczatkowe()
        {
            var okno = Nowy<formWartosciPocz>(new KonfiguracjaElfSerwis().wartosciPoczatkowe);
            Ustaw(okno, "jednCieplaStr", "kWh");
            return Pokaz(okno);
        }

        [Fact]
        public void InitialValues()
        {
            using (var f = OtworzZUprawnieniami())
            {
                var okno = WartosciPoczatkowe();
                Pole<TextBox>(okno, "textBoxObjetoscGlowna").Text = "12,5";
                Pole<CheckBox>(okno, "checkBoxObjGl").Checked = true;
                Pole<TextBox>(okno, "textBoxObj2").Text = "12345678901,5";
                Pole<CheckBox>(okno, "checkBoxObj2").Checked = true;
                Assert.Equal(new[] { Res("msgZapisSukces") }, Kliknij(okno, "button1_Click"));
                okno.Close();
                var linia = Raport(f).Split('\n').Single(l => l.StartsWith("Wartosci poczatkowe: "));
                var wartosci = linia.Substring(21).Split(' ').Select(int.Parse).ToArray();
                Assert.Equal(new[] { 12500, 5, 345678901, 12 }, new[] { wartosci[1], wartosci[5], wartosci[6], wartosci[7] });
            }
        }

        /// <summary>A meter that keeps cooling takes the cooling volume; an extra volume of eleven digits without a comma is sent whole.</summary>
        [Fact]
        public void InitialValuesCoolingAndElevenDigits()
        {
            using (var f = OtworzZUprawnieniami())
            {
                var okno = WartosciPoczatkowe();
                Assert.True(Pole<TextBox>(okno, "textBoxObjetoscChlod").Enabled);
                Pole<TextBox>(okno, "textBoxObjetoscChlod").Text = "3,5";
                Pole<CheckBox>(okno, "checkBoxObjetoscChlodu").Checked = true;
                Pole<TextBox>(okno, "textBoxObj4").Text = "12345678901";
                Pole<CheckBox>(okno, "checkBoxObj4").Checked = true;
                Assert.Equal(new[] { Res("msgZapisSukces") }, Kliknij(okno, "button1_Click"));
                okno.Close();
                var linia = Raport(f).Split('\n').Single(l => l.StartsWith("Wartosci poczatkowe: "));
                var wartosci = linia.Substring(21).Split(' ').Select(int.Parse).ToArray();
                Assert.Equal(new[] { 0, 345678901, 12, 3500 }, new[] { wartosci[11], wartosci[12], wartosci[13], wartosci[14] });
            }
        }

        /// <summary>libElfStartValueSend returns the mask of the fields it did not write; the form ticks exactly those again.</summary>
        [Fact]
        public void InitialValuesRejectedAreTickedAgain()
        {
            using (var f = Otworz())
            {
                var okno = WartosciPoczatkowe();
                Pole<TextBox>(okno, "textBoxObj1").Text = "-3";
                Pole<CheckBox>(okno, "checkBoxObj1").Checked = true;
                Pole<TextBox>(okno, "textBoxObj3").Text = "7";
                Pole<CheckBox>(okno, "checkBoxObj3").Checked = true;
                Assert.Single(Kliknij(okno, "button1_Click"));
                Assert.True(Pole<CheckBox>(okno, "checkBoxObj1").Checked);
                Assert.False(Pole<CheckBox>(okno, "checkBoxObj3").Checked);
                okno.Close();
            }
        }

        [Fact]
        public void ZeroWorkingTimesAndFlowExceededTime()
        {
            using (var f = Otworz())
            {
                var okno = Pokaz(new FormCzasPrzekroczenia());
                Assert.EndsWith(" min", Tekst(okno, "textBoxRok"));
                okno.Close();
                Assert.Equal(new[] { Res("formZerowanieCzasowPytanie"), Res("formZerowanieCzasowPowodzenie") },
                    Kliknij(f, "zerowanieCzasuPracyToolStripMenuItem_Click", DialogResult.Yes));
                okno = Pokaz(new FormCzasPrzekroczenia());
                Assert.Equal("0 min", Tekst(okno, "textBoxDoba"));
                Assert.Equal("0 min", Tekst(okno, "textBoxRok"));
                okno.Close();
            }
        }

        [Fact]
        public void UartByteCountAndCrc()
        {
            using (var f = OtworzZUprawnieniami())
            {
                Assert.Equal(string.Format(Res("mnuNarzStatKomunikat"), 0), Kliknij(f, "statystykaToolStripMenuItem_Click").Single());
                Kliknij(f, "button_odczytA_Click");
                Assert.NotEqual(string.Format(Res("mnuNarzStatKomunikat"), 0), Kliknij(f, "statystykaToolStripMenuItem_Click").Single());
                var crc = Kliknij(f, "sumaCRCToolStripMenuItem_Click").Single();
                Assert.Matches(@"^" + Res("mnuNarzCRC") + @" (\d+) \(0x[0-9A-F]{4}\)$", crc);
                Assert.Equal(crc, Kliknij(f, "sumaCRCToolStripMenuItem_Click").Single());
            }
        }

        [Fact]
        public void CoilTest()
        {
            using (var f = Otworz())
            {
                var okno = new FormCewkiTest();
                Assert.Empty(Kliknij(okno, "buttonTest_Click"));
                Assert.True(int.Parse(Tekst(okno, "textBoxC1")) > 0);
                Assert.True(int.Parse(Tekst(okno, "textBoxC2")) > 0);
                Assert.Equal("0", Tekst(okno, "textBoxBlad"));
            }
        }

        [Fact]
        public void RestoreTheDefaultFactoryNumber()
        {
            using (var f = OtworzZUprawnieniami())
            {
                var fabryczny = Pole<TextBox>(f, "textBoxNrFabr");
                NrFabryczny(f);
                fabryczny.Text = "00000042";
                Kliknij(f, "button_zapisA_Click");
                Assert.Equal("00000042", NrFabryczny(f));
                Assert.Equal(new[] { Res("msgOperacjaSukces") }, Kliknij(f, "toolStripMenuItemSerialNrRestore_Click"));
                Assert.Equal("12345678", NrFabryczny(f));
            }
        }

        [Fact]
        public void MbusInterface()
        {
            using (var f = Otworz())
            {
                var okno = new FormKonfiguracjaMbus();
                Assert.Equal(new[] { Res("formMbusOdczytOK") }, Kliknij(okno, "buttonOdczyt_Click"));
                Pole<TextBox>(okno, "textBoxNrSiec").Text = "2a";
                Pole<MaskedTextBox>(okno, "maskedTextBoxNrId").Text = "00001234";
                Assert.Equal(new[] { Res("formMbusZapisOK") }, Kliknij(okno, "buttonZapis_Click"));
                okno = new FormKonfiguracjaMbus();
                Kliknij(okno, "buttonOdczyt_Click");
                Assert.Equal("2a", Tekst(okno, "textBoxNrSiec"));
                Assert.Equal("00001234", Tekst(okno, "maskedTextBoxNrId"));
            }
        }

        [Fact]
        public void InstallationPlaceSegmentA()
        {
            using (var f = Otworz())
            {
                var okno = Pokaz(new FormSegmentA());
                Kliknij(okno, "Button1Click");
                Assert.True(Pole<ComboBox>(okno, "comboBoxJednCiepla").Enabled);
                Pole<ComboBox>(okno, "comboBox1").SelectedIndex = 0;
                Pole<ComboBox>(okno, "comboBoxJednCiepla").SelectedIndex = 2;
                Pole<TextBox>(okno, "textBoxNieczuloscDT").Text = "0,075";
                Assert.Empty(Kliknij(okno, "Button2Click"));
                okno.Close();

                okno = Pokaz(new FormSegmentA());
                Kliknij(okno, "Button1Click");
                Assert.Equal(0, Pole<ComboBox>(okno, "comboBox1").SelectedIndex);
                Assert.Equal(2, Pole<ComboBox>(okno, "comboBoxJednCiepla").SelectedIndex);
                Assert.Equal("0,075", Tekst(okno, "textBoxNieczuloscDT"));
                okno.Close();
            }
        }

        [Fact]
        public void StorageMode()
        {
            using (var f = Otworz())
            {
                var okno = Pokaz(new FormTrybMagazynowania());
                Pole<MaskedTextBox>(okno, "maskedTextBox1").Text = "24";
                Assert.Empty(Kliknij(okno, "Button1Click"));
                okno.Close();
                Assert.Contains("Tryb magazynowania: 24\n", Raport(f));
            }
        }
    }
}
