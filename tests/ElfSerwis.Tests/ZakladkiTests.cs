/*
 * Each write-then-read test writes values in one main window, disposes it and reads them back in a
 * fresh window, so the values must survive outside the form's own state. Kliknij runs a handler
 * and returns the texts of the message boxes it showed, which the tests compare with the success
 * and error resources. Values use the comma decimal separator of the pl-PL culture that Otworz
 * sets.
 */
using System.Windows.Forms;
using Xunit;
using static ElfSerwis.Tests.Pomoc;

namespace ElfSerwis.Tests
{
    /// <summary>Tabs Wejścia dodatkowe (B1), Archiwa (archive configuration) and Pozostałe (B2, cooling register B3).</summary>
    public class ZakladkiTests
    {
        [Fact]
        public void ExtraPulseInputsWriteThenRead()
        {
            using (var f = OtworzZUprawnieniami())
            {
                Kliknij(f, "buttonOdczytB1_Click");
                // Index 1 is "m3 [imp/l]" in the list that OtworzZUprawnieniami fills.
                Pole<ComboBox>(f, "comboBoxTypImp3").SelectedIndex = 1;
                Pole<TextBox>(f, "textBoxStalaImp3").Text = "2,500";
                // These two fields are asserted before any write, so the form updates them when
                // the constant or unit changes.
                Assert.Equal("0", Tekst(f, "textBoxWartoscImp3"));
                Assert.Equal("40000000", Tekst(f, "textBoxRWartoscImp3"));
                // Contains rather than Equal lets the write show other message boxes as well.
                Assert.Contains(Res("msgZapisSukces"), Kliknij(f, "buttonZapisB1_Click"));
            }
            using (var f = OtworzZUprawnieniami())
            {
                Assert.Equal(new[] { Res("msgOdczytSukces") }, Kliknij(f, "buttonOdczytB1_Click"));
                Assert.Equal(1, Pole<ComboBox>(f, "comboBoxTypImp3").SelectedIndex);
                Assert.Equal("2,500", Tekst(f, "textBoxStalaImp3"));
            }
        }

        [Fact]
        public void ArchiveConfigurationWriteThenRead()
        {
            using (var f = OtworzZUprawnieniami())
            {
                Assert.Equal(new[] { Res("msgOdczytSukces") }, Kliknij(f, "buttonOdczytB2_Click"));
                var cykl3 = Pole<TrackBar>(f, "trackBarCycle3");
                cykl3.Value = 20;
                // Setting Value does not raise Scroll, so the handler that recomputes the labels
                // is called directly.
                Kliknij(f, "trackBarCykl3_Scroll");
                Assert.StartsWith("160 ", Tekst(f, "labelCykl3Max"));
                Pole<TextBox>(f, "textBoxOkresCykl1").Text = "30";
                // Index 5 is the item "5" from the 0..23 list.
                Pole<ComboBox>(f, "comboBoxGodzZapisDM").SelectedIndex = 5;
                Assert.Equal(new[] { Res("msgZapisSukces") }, Kliknij(f, "buttonZapisB2_Click"));
            }
            using (var f = OtworzZUprawnieniami())
            {
                Kliknij(f, "buttonOdczytB2_Click");
                Assert.Equal(20, Pole<TrackBar>(f, "trackBarCycle3").Value);
                Assert.Equal("30", Tekst(f, "textBoxOkresCykl1"));
                Assert.Equal(5, Pole<ComboBox>(f, "comboBoxGodzZapisDM").SelectedIndex);
            }
        }

        /// <summary>The cycles share the meter's memory: a bar moved past what is left is pulled back.</summary>
        [Fact]
        public void ArchiveTrackBarsShareTheMemory()
        {
            using (var f = OtworzZUprawnieniami())
            {
                Kliknij(f, "buttonOdczytB2_Click");
                var cykl1 = Pole<TrackBar>(f, "trackBarCycle1");
                var cykl2 = Pole<TrackBar>(f, "trackBarCycle2");
                cykl2.Value = 12;
                Kliknij(f, "trackBarCykl2_Scroll");
                cykl1.Value = 20;
                Kliknij(f, "trackBarCykl1_Scroll");
                // Each step of cycles 1 and 2 counts 20 pages. With cycle 2 at 12, cycle 1 at 20
                // would need (20+12)*20 = 640 pages, which is over 400, so cycle 1 must be pulled
                // back. A floor of 381 shows it stops within one 20-page step of the limit.
                int strony = (cykl1.Value + cykl2.Value) * 20 + Pole<TrackBar>(f, "trackBarCycle3").Value + Pole<TrackBar>(f, "trackBarCycle4").Value;
                Assert.InRange(strony, 381, 400);
            }
        }

        [Fact]
        public void ArchiveWriteWithAnEmptyPeriodIsRefused()
        {
            using (var f = OtworzZUprawnieniami())
            {
                Kliknij(f, "buttonOdczytB2_Click");
                Pole<TextBox>(f, "textBoxOkresCykl2").Text = "";
                var m = Kliknij(f, "buttonZapisB2_Click");
                // Exactly one message, the bad-parameter text naming the cycle 2 period, is shown
                // and no success message follows.
                Assert.Equal(new[] { string.Format(Res("msgParametrZly"), Res("paramOkresCykl2")) }, m);
            }
        }

        [Fact]
        public void OtherParametersWriteThenRead()
        {
            using (var f = OtworzZUprawnieniami())
            {
                Kliknij(f, "buttonOdczytPozostale_Click");
                Pole<TextBox>(f, "textBoxErr42h10C").Text = "12,50";
                Pole<TextBox>(f, "textBoxCzas42h").Text = "100";
                var nr = Pole<TextBox>(f, "textBoxNrUzytkownika");
                nr.Text = "";
                // Typing is replayed through the KeyPress handler, and a character is appended
                // only if the handler leaves it unhandled, as a real keystroke would be.
                foreach (var c in "CAFE0102")
                {
                    var k = new KeyPressEventArgs(c);
                    Wywolaj(f, "textBoxNrUzytkownika_KeyPress", nr, k);
                    if (!k.Handled)
                        nr.AppendText(c.ToString());
                }
                Assert.Equal(new[] { Res("msgZapisSukces") }, Kliknij(f, "buttonZapisPozostale_Click"));
            }
            using (var f = OtworzZUprawnieniami())
            {
                Assert.Equal(new[] { Res("msgOdczytSukces") }, Kliknij(f, "buttonOdczytPozostale_Click"));
                Assert.Equal("12,50", Tekst(f, "textBoxErr42h10C"));
                Assert.Equal("100", Tekst(f, "textBoxCzas42h"));
                // The number typed in upper case reads back in lower case.
                Assert.Equal("cafe0102", Tekst(f, "textBoxNrUzytkownika"));
            }
        }

        [Fact]
        public void CoolingRegisterWriteThenRead()
        {
            using (var f = OtworzZUprawnieniami())
            {
                Kliknij(f, "buttonOdczytChlod_Click");
                Pole<CheckBox>(f, "checkBoxAktywnyRejestrChlodu").Checked = true;
                Pole<NumericUpDown>(f, "numericUpDownProgChlodu").Value = 1.5m;
                Assert.Equal(new[] { Res("msgZapisSukces") }, Kliknij(f, "buttonZapisChlod_Click"));
            }
            using (var f = OtworzZUprawnieniami())
            {
                Assert.Equal(new[] { Res("msgOdczytSukces") }, Kliknij(f, "buttonOdczytChlod_Click"));
                Assert.True(Pole<CheckBox>(f, "checkBoxAktywnyRejestrChlodu").Checked);
                Assert.Equal(1.5m, Pole<NumericUpDown>(f, "numericUpDownProgChlodu").Value);
                // The last write sets the register inactive again.
                Pole<CheckBox>(f, "checkBoxAktywnyRejestrChlodu").Checked = false;
                Kliknij(f, "buttonZapisChlod_Click");
            }
        }
    }
}
