using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ElfSerwis.Tests.Pomoc;

namespace ElfSerwis.Tests
{
    /// <summary>Menus Opcje and Pomoc.</summary>
    public class OpcjeTests
    {
        [Fact]
        public void TransmissionSettingsAreSavedAndApplied()
        {
            var zapisane = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ElfSerwis.config"));
            try
            {
                using (var f = Otworz())
                {
                    var transmisja = Pokaz(Pole<FormTransmisja>(f, "formTransmisja"));
                    Pole<TextBox>(transmisja, "textBoxAddress").Text = "2";
                    Kliknij(transmisja, "button1_Click");
                    Wywolaj(f, "set_port");
                    Assert.Contains("<AdresSiec>2</AdresSiec>", File.ReadAllText("ElfSerwis.config"));
                    var blad = Kliknij(f, "buttonOdczytPozostale_Click").Single();
                    Assert.StartsWith(Res("msgOdczytBlad2") + "\r\n", blad);
                    Assert.True(blad.Length > Res("msgOdczytBlad2").Length + 2);
                }
            }
            finally
            {
                File.WriteAllBytes("ElfSerwis.config", zapisane);
            }
        }

        [Fact]
        public void LanguageSwitchesTheMenus()
        {
            using (var f = Otworz())
            {
                var kalibracja = Pole<ToolStripMenuItem>(f, "kalibracjaToolStripMenuItem");
                var polski = kalibracja.Text;
                foreach (var jezyk in new[] { "angielski", "rosyjski" })
                {
                    Kliknij(f, jezyk + "ToolStripMenuItem_Click");
                    Assert.Equal(Res("mnuKalib"), kalibracja.Text);
                    Assert.NotEqual(polski, kalibracja.Text);
                }
                Kliknij(f, "polskiToolStripMenuItem_Click");
                Assert.Equal(polski, kalibracja.Text);
            }
        }

        [Fact]
        public void AboutShowsTheLibraryAndTheHelpFileShips()
        {
            using (var f = Otworz())
            {
                var okno = Pokaz(new FormAboutProgram());
                Assert.Contains("libelfik", Tekst(okno, "lWersja"));
                okno.Close();
                Assert.True(File.Exists(Res("pomocPlik")));
            }
        }
    }
}
