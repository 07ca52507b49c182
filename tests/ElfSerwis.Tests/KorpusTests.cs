using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ElfSerwis.Tests.Pomoc;

namespace ElfSerwis.Tests
{
    /// <summary>Tab Korpus: segment A and the pulse output B2[14], matched against korpusy.xml.</summary>
    public class KorpusTests
    {
        [Fact]
        public void ReadShowsWhatTheMeterHolds()
        {
            using (var f = OtworzZUprawnieniami())
            {
                var segment = Pokaz(new FormSegmentA());
                Kliknij(segment, "Button1Click");
                Pole<ComboBox>(segment, "comboBox1").SelectedIndex = 1;
                Pole<ComboBox>(segment, "comboBoxJednCiepla").SelectedIndex = 1;
                Pole<TextBox>(segment, "textBoxNieczuloscDT").Text = "1,250";
                Kliknij(segment, "Button2Click");

                var m = Kliknij(f, "button_odczytA_Click");
                Assert.Equal(new[] { Res("msgOdczytSukces") }, m);
                Assert.Equal(1, Pole<ComboBox>(f, "comboBoxTypII").SelectedIndex);
                Assert.Equal("GJ", Pole<ComboBox>(f, "comboBoxJednCiepla").SelectedItem);
                Assert.Equal("1,250", Tekst(f, "textBoxNieczuloscDT"));
                Assert.True(Pole<ComboBox>(f, "comboBoxTypKorpusu").SelectedIndex >= 0);
            }
        }

        [Fact]
        public void WriteSetsBodyTypeAndFactoryNumber()
        {
            using (var f = OtworzZUprawnieniami())
            {
                Kliknij(f, "button_odczytA_Click");
                Pole<ComboBox>(f, "comboBoxTypKorpusu").SelectedIndex = 2;
                Pole<TextBox>(f, "textBoxNrFabr").Text = "00054321";
                Assert.Contains(Res("msgZapisSukces"), Kliknij(f, "button_zapisA_Click"));
            }
            using (var f = OtworzZUprawnieniami())
            {
                Assert.Equal(new[] { Res("msgOdczytSukces") }, Kliknij(f, "button_odczytA_Click"));
                Assert.Equal("JS90-2,5-NI", Pole<ComboBox>(f, "comboBoxTypKorpusu").SelectedItem);
                Assert.Equal("00054321", Tekst(f, "textBoxNrFabr"));
                Assert.Equal("7,5", Pole<DataGridView>(f, "dataGridViewKorpusInfo").Rows[4].Cells[1].Value);
            }
        }

        /// <summary>The dead band goes to the meter in whole thousandths as shown, from the installation-place dialog and from the tab.</summary>
        [Fact]
        public void DeadBandIsWrittenAsShown()
        {
            using (var f = OtworzZUprawnieniami())
            {
                var segment = Pokaz(new FormSegmentA());
                Kliknij(segment, "Button1Click");
                Pole<TextBox>(segment, "textBoxNieczuloscDT").Text = "1,001";
                Kliknij(segment, "Button2Click");
                segment.Close();
                Kliknij(f, "button_odczytA_Click");
                Assert.Equal("1,001", Tekst(f, "textBoxNieczuloscDT"));

                Pole<TextBox>(f, "textBoxNieczuloscDT").Text = "1,005";
                Assert.Contains(Res("msgZapisSukces"), Kliknij(f, "button_zapisA_Click"));
                Kliknij(f, "button_odczytA_Click");
                Assert.Equal("1,005", Tekst(f, "textBoxNieczuloscDT"));
            }
        }

        [Fact]
        public void BodyTypesReloadAndChoiceFillsTheirValues()
        {
            using (var f = Otworz())
            {
                var typy = Pole<ComboBox>(f, "comboBoxTypKorpusu");
                Assert.Empty(typy.Items);
                Kliknij(f, "buttonOdswiezKorpus_Click");
                Assert.Equal(new object[] { "JS90-0,6-NI", "JS90-1,5-NI", "JS90-2,5-NI", "nieznany" }, typy.Items.Cast<object>());
                typy.SelectedIndex = 0;
                var info = Pole<DataGridView>(f, "dataGridViewKorpusInfo");
                Assert.Equal("390629", info.Rows[0].Cells[1].Value);
                Assert.Equal("100,000", info.Rows[1].Cells[1].Value);
                Assert.Equal("1200", Tekst(f, "textBoxFlow1MaxStand"));
            }
        }

        /// <summary>zapiszTypy writes the five default body types, each time, and leaves the loaded list as it was.</summary>
        [Fact]
        public void SavingBodyTypesLeavesTheLoadedList()
        {
            using (var f = Otworz())
            {
                var typy = Pole<TypyKorpusu>(f, "typyKorpusu");
                typy.wczytajTypy("korpusy.xml");
                var plik = Plik("korpusy-zapis.xml");
                typy.zapiszTypy(plik);
                typy.zapiszTypy(plik);
                Assert.Equal(4, Pole<System.Collections.IList>(typy, "typy").Count);
                typy.wczytajTypy(plik);
                Assert.Equal(6, Pole<System.Collections.IList>(typy, "typy").Count);
            }
        }

        /// <summary>data2boxA: a version 1 meter matches by 1-litre value and constant, version 2 also by start threshold; no match takes the last entry.</summary>
        [Fact]
        public void BodyTypeMatching()
        {
            using (var f = OtworzZUprawnieniami())
            {
                var dane = Pole<object>(f, "ElfDane");
                var typy = Pole<ComboBox>(f, "comboBoxTypKorpusu");
                Ustaw(dane, "wartosc1Litr", 390645);
                Ustaw(dane, "stalaImp", 50.0);
                Ustaw(dane, "progRozruchu", "9,9");
                Ustaw(dane, "TypII", 17);
                Pole<byte[]>(dane, "wersjaC")[0] = 1;
                Komunikaty(() => Wywolaj(f, "data2boxA", 0));
                Assert.Equal(1, typy.SelectedIndex);

                Pole<byte[]>(dane, "wersjaC")[0] = 2;
                Assert.Equal(new[] { Res("msgKorpusTyp") }, Komunikaty(() => Wywolaj(f, "data2boxA", 0)));
                Assert.Equal(3, typy.SelectedIndex);

                Ustaw(dane, "progRozruchu", "4,5");
                Komunikaty(() => Wywolaj(f, "data2boxA", 0));
                Assert.Equal(1, typy.SelectedIndex);
            }
        }
    }
}
