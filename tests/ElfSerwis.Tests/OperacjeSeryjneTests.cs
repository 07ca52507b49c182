/*
 * Exercises the batch-operations window end to end: Wczytaj builds and shows it, picks the file
 * layout and loads a temporary ;-separated file through the window's own browse handler, and
 * Uruchom presses Start and pumps the message loop until the run ends. Results are read from the
 * grid and compared with the program's own resource strings, so the tests follow the resource text
 * rather than fixed wording. NrFabryczny takes its number from the main window, so the first line
 * in the factory-number test names what that window reads. Each test closes its window itself.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static ElfSerwis.Tests.Pomoc;

namespace ElfSerwis.Tests
{
    /// <summary>Narzędzia - batch operations from a ;-separated file: network numbers by factory number, or start values by network number.</summary>
    public class OperacjeSeryjneTests
    {
        static FormOperacjeSeryjne Wczytaj(bool nrFabryczny, params string[] linie)
        {
            // Opening and disposing the main window runs Otworz's setup (current directory set to
            // the test base directory, Polish cultures) before the batch window is built.
            Otworz().Dispose();
            var okno = Pokaz(new FormOperacjeSeryjne());
            // Wywolaj finds the method by name and by its nine-argument count, so a change to that
            // signature breaks this call at run time.
            Wywolaj(okno, "ustawParametryPolaczenia", 1, 2400, 0, 1, 1, 0, 0, 1000, 0);
            // The mode is chosen before the file is read because the grid layout is fixed when the
            // file loads.
            Pole<RadioButton>(okno, nrFabryczny ? "radioButtonNrFabryczny" : "radioButtonStanyPoczatkowe").Checked = true;
            // Plik writes the lines to seria.txt in the temp folder, and Komunikaty answers
            // openFileDialog1 with that path once the dialog lists its folder.
            Komunikaty(() => Wywolaj(okno, "buttonPrzegladaj_Click", null, EventArgs.Empty),
                dialog: Pole<FileDialog>(okno, "openFileDialog1"), plik: Plik("seria.txt", linie));
            return okno;
        }

        /// <summary>
        /// Asserts that Start is enabled, then calls the Start handler and polls every 10 ms with
        /// DoEvents until buttonStop is disabled or 20 seconds pass; a run that times out still
        /// returns its rows, so it fails at the caller's assertions.
        /// </summary>
        static DataGridViewRowCollection Uruchom(FormOperacjeSeryjne okno)
        {
            Assert.True(Pole<Button>(okno, "buttonStart").Enabled);
            Wywolaj(okno, "button1_Click", null, EventArgs.Empty);
            var stop = Pole<Button>(okno, "buttonStop");
            for (var koniec = DateTime.Now.AddSeconds(20); stop.Enabled && DateTime.Now < koniec; Thread.Sleep(10))
                Application.DoEvents();
            return Pole<DataGridView>(okno, "dataGridView1").Rows;
        }

        static string NrFabryczny()
        {
            using (var f = OtworzZUprawnieniami())
            {
                Kliknij(f, "button_odczytA_Click");
                return Tekst(f, "textBoxNrFabr");
            }
        }

        [Fact]
        public void NetworkNumbersByFactoryNumber()
        {
            // Two layout-1 lines with network numbers 01 and 02; column 3 holds each row's
            // outcome.
            var okno = Wczytaj(true, NrFabryczny() + ";01", "87654321;02");
            var wiersze = Uruchom(okno);
            Assert.Equal(Res("fOperacjeSeryjneWynik1"), wiersze[0].Cells[3].Value);
            Assert.Equal(Res("fOperacjeSeryjneWynik2"), wiersze[1].Cells[3].Value);
            okno.Close();
        }

        [Fact]
        public void StartValuesByNetworkNumber()
        {
            var okno = Wczytaj(false, "01;100;200;0;0", "02;1;2;3;4");
            var wiersze = Uruchom(okno);
            Assert.Equal(Res("fOperacjeSeryjneWynik1"), wiersze[0].Cells[6].Value);
            // The expected text is Wynik2, a colon, then Wynik4 to Wynik7, each followed by ", ",
            // including the last.
            Assert.Equal(Res("fOperacjeSeryjneWynik2") + ": " + Res("fOperacjeSeryjneWynik4") + ", " + Res("fOperacjeSeryjneWynik5") + ", "
                + Res("fOperacjeSeryjneWynik6") + ", " + Res("fOperacjeSeryjneWynik7") + ", ", wiersze[1].Cells[6].Value);
            okno.Close();
        }

        /// <summary>The run follows the layout the file was loaded in, though the mode was switched afterwards.</summary>
        [Fact]
        public void StartValuesAfterTheModeWasSwitched()
        {
            var okno = Wczytaj(false, "01;100;200;0;0");
            Pole<RadioButton>(okno, "radioButtonNrFabryczny").Checked = true;
            var wiersze = Uruchom(okno);
            Assert.Equal(Res("fOperacjeSeryjneWynik1"), wiersze[0].Cells[6].Value);
            // Column 3 holds the second input value from "01;100;200;0;0", which shows that the
            // grid kept the layout-2 columns.
            Assert.Equal("200", wiersze[0].Cells[3].Value);
            okno.Close();
        }

        /// <summary>Layout 1 is factory number;hex network number, layout 2 hex network number;input 1..4; a short line is skipped, a bad one marked and Start stays off.</summary>
        [Fact]
        public void BatchFileLayouts()
        {
            // "bez separatora" has no ';' and is skipped, leaving two rows; the nine-digit factory
            // number on the third line is the one marked.
            var okno = Wczytaj(true, "12345678;FA", "bez separatora", "123456789;01");
            var wiersze = Pole<DataGridView>(okno, "dataGridView1").Rows;
            Assert.Equal(2, wiersze.Count);
            Assert.Equal(Color.Red, wiersze[1].DefaultCellStyle.ForeColor);
            Assert.Equal(Res("fOperacjeSeryjneWynik10"), wiersze[1].Cells[3].Value);
            Assert.False(Pole<Button>(okno, "buttonStart").Enabled);
            okno.Close();

            // "01;1;2" has too few fields and is skipped, so the single valid row keeps Start
            // enabled.
            okno = Wczytaj(false, "0A;1;2;3;4", "01;1;2");
            wiersze = Pole<DataGridView>(okno, "dataGridView1").Rows;
            Assert.Equal(1, wiersze.Count);
            Assert.Equal("2", wiersze[0].Cells[3].Value);
            Assert.True(Pole<Button>(okno, "buttonStart").Enabled);
            okno.Close();

            // "0A" is accepted and "FB" is marked, with the mark in column 6 for this layout.
            okno = Wczytaj(false, "0A;1;2;3;4", "FB;1;2;3;4");
            Assert.Equal(Res("fOperacjeSeryjneWynik10"), Pole<DataGridView>(okno, "dataGridView1").Rows[1].Cells[6].Value);
            Assert.False(Pole<Button>(okno, "buttonStart").Enabled);
            okno.Close();
        }
    }
}
