/*
 * Event handlers and helpers for the main service form of a heat-meter tool. Write buttons for the
 * B2 parameter segment and the cooling register follow the same path: validate the text, read the
 * meter, copy the controls into the shared ElfDane fields, build the integer arrays iSegB2 or
 * iSegment, and send them with libElfSegmentSend. During that path UstawGuiPolaczono and
 * UstawGuiNiepolaczono bracket the work, and toolStripProgressBar1 steps forward. KeyPress filters
 * hold numeric boxes under fixed limits while typing. The trackbar logic shares a memory budget of
 * ElfDane.ileSegmentowMaks segments among four report cycles. Menu items open dialogs, start meter
 * modes, change the UI culture or pass serial-port settings to formTransmisja and then call
 * set_port.
 */
using System;

using System.Text;
using System.Windows.Forms;

using System.Globalization;
using System.Threading;

namespace ElfSerwis
{
    public partial class ElfSerwis : System.Windows.Forms.Form
    {

  
        /// <summary>
        /// Validates first, so a bad value stops before UstawGuiPolaczono is called. After that
        /// comes the read, then the copy from boxes, then the write. Every failure after the GUI is
        /// set to connected calls UstawGuiNiepolaczono before returning, and the progress bar moves
        /// 12, 16, 20 only as each step succeeds.
        /// </summary>
        private void buttonZapisPozostale_Click(object sender, System.EventArgs e)
        {
            if (sprawdzZapisPozostale() > 0)
                return;

            UstawGuiPolaczono();

            if (odczytPozostale() != 0)
            {
                UstawGuiNiepolaczono();
                return;
            }

            // Reached only after odczytPozostale returned 0, so a failed read stops before any
            // value is sent.
            toolStripProgressBar1.Value = 12;

            if(box2dataPozostale() != 0)
            {
                UstawGuiNiepolaczono();
                MessageBox.Show(resManag.GetString("msgZapisBlad"), resManag.GetString("program"));
                return;
            }

            toolStripProgressBar1.Value = 16;

            if (zapisPozostale() != 0)
            {
                UstawGuiNiepolaczono();
                return;
            }

            toolStripProgressBar1.Value = 20;
            UstawGuiNiepolaczono();
            MessageBox.Show(resManag.GetString("msgZapisSukces"), resManag.GetString("program"));
        }

        #region Sprawdzanie poprawności danych ustawień segment B2

        /// <summary>
        /// Checks the three B2 text boxes in order and stops at the first problem, showing one
        /// message. It returns 1–6 to mark which check failed and 0 when all pass. The parsed
        /// values go into the shared fields x and i, not into ElfDane; box2dataPozostale parses the
        /// text again later.
        /// </summary>
        private int sprawdzZapisPozostale()
        {
            // double.TryParse uses the current culture. An empty box fails here, not in the range
            // check.
            if (!double.TryParse(textBoxErr42h10C.Text, out x))
            {
                MessageBox.Show(string.Format(resManag.GetString("msgParametrZly"), resManag.GetString("paramMinRozBlad2")), resManag.GetString("program"));
                return 1;
            }

            if (x < 0 || x > 20)
            {
                MessageBox.Show(string.Format(resManag.GetString("msgParametrZakres"),
                    resManag.GetString("paramMinRozBlad2"), "(0 - 20)"), resManag.GetString("program"));
                return 2;
            }


            if (!int.TryParse(textBoxCzas42h.Text, out  i))
            {
                MessageBox.Show(string.Format(resManag.GetString("msgParametrZly"), resManag.GetString("paramMinCzasBlad2")), resManag.GetString("program"));
                return 3;
            }


            // The upper bound 65535 is the largest value that fits the 16-bit word this value is
            // stored in by zapisPozostale.
            if (i < 0 || i > 65535)
            {
                MessageBox.Show(string.Format(resManag.GetString("msgParametrZakres"),
                    resManag.GetString("paramMinCzasBlad2"), "(0 - 65535)"), resManag.GetString("program"));
                return 4;
            }

            if (!int.TryParse(textBoxNrUzytkownika.Text, NumberStyles.HexNumber, null, out  i))
            {
                MessageBox.Show(string.Format(resManag.GetString("msgParametrZly"), resManag.GetString("paramNrUzytk")), resManag.GetString("program"));
                return 5;
            }


            if (textBoxNrUzytkownika.TextLength > 8)
            {
                MessageBox.Show(string.Format(resManag.GetString("msgParametrZakres"),
                    resManag.GetString("paramNrUzytk"), "(0 - FFFFFFFF)"), resManag.GetString("program"));
                return 6;
            }

            return 0;

        }

        #endregion


        #region Sprawdzanie poprawności danych rejestr chłodu

        /// <summary>
        /// Checks the cooling-register settings against values already held in ElfDane, not against
        /// anything typed. It returns 1 if the register is active while TypII is above 32. It
        /// returns 2 if the register is inactive while wyjscieImp is 5, 6 or 7. Otherwise it
        /// returns 0. The caller disables the write button only for result 1.
        /// </summary>
        private int sprawdzZapisChlod()
        {

            if ((ElfDane.TypII > 32) && (checkBoxAktywnyRejestrChlodu.Checked == true))
            {
                MessageBox.Show(String.Format(resManag.GetString("msgRejestrChloduZimnomierz")), resManag.GetString("program"));
                return 1;
            }

            if (((ElfDane.wyjscieImp >= 5) && (ElfDane.wyjscieImp < 8)) && (checkBoxAktywnyRejestrChlodu.Checked == false))
            {
                MessageBox.Show(String.Format(resManag.GetString("msgDezaktywujWyjscieImpChlod")),
                                       resManag.GetString("program"));
                return 2;
            }
            return 0;
        }

        #endregion


        #region Zapisywanie parametrów w obszarze B2

        /// <summary>
        /// Fills only entries 0, 1, 2, 7, 8, 14 and 15 of iSegB2; the other entries are sent with
        /// whatever they already hold. Passing iSegB2 as the third argument and null elsewhere
        /// selects the B2 segment for libElfSegmentSend.
        /// </summary>
        private int zapisPozostale()
        {
            // Called before predkosc is read into the array below.
            ElfDane.ustawPredkoscParzystosc();

            // do wysłania przy zapisie parametrów B2
            iSegB2[0] = ElfDane.err42h10C;
            iSegB2[1] = ElfDane.czas42h;
            // The user number is split into two 16-bit words. For 0x12345678, entry 2 gets the low
            // word 0x5678.
            iSegB2[2] = ElfDane.nrUzytkownika & 65535;
            // The mask keeps the upper 16 bits, and the shift moves them down, so for 0x12345678
            // entry 15 gets 0x1234.
            iSegB2[15] = (int)(ElfDane.nrUzytkownika & 4294901760L) >> 16;
            iSegB2[7] = ElfDane.predkosc;
            iSegB2[8] = ElfDane.nrSieciowy;
            iSegB2[14] = ElfDane.wyjscieImp;

            if (libElfSegmentSend(null, null, iSegB2, null) != 0)
            {
                // On a library failure, the text from ElfVirtual.OstatniBladBiblioteki is added
                // under the generic write-error message.
                s = ElfVirtual.OstatniBladBiblioteki;
                MessageBox.Show(resManag.GetString("msgZapisBlad") + "\r\n" + s,
                    resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Builds the cooling-register segment and sends it as the fourth argument of
        /// libElfSegmentSend, laid out as odczytChlod reads it (IndexB3): entry 0 is TypII, entry 1
        /// the active flag (1 or 0), entry 2 the threshold times ten, truncated, so 1.25 becomes 12.
        /// </summary>
        private int zapisChlod()
        {
            ElfDane.ustawPredkoscParzystosc();

            iSegment[0] = ElfDane.TypII;
            iSegment[1] = 0;
            iSegment[2] = 0;
            // progPomiaruChlodu comes from a NumericUpDown.Value; the cast to int drops any digits
            // beyond one decimal place.
            iSegment[2] = (int)(ElfDane.progPomiaruChlodu * 10); // składowa jednostki
            if (ElfDane.czyRejestrChloduAktywny)
                iSegment[1] = 1;
            else
                iSegment[1] = 0;

            if (libElfSegmentSend(null, null, null, iSegment) != 0)
            {
                s = ElfVirtual.OstatniBladBiblioteki;
                MessageBox.Show(resManag.GetString("msgZapisBlad") + "\r\n" + s,
                    resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return 1;
            }

            return 0;
        }

        #endregion

        #region Przekopiowanie danych z kontrolek do pól związanych z obsługą

        /// <summary>
        /// Copies the B2 text boxes into ElfDane after sprawdzZapisPozostale has passed. err42h10C
        /// is stored in hundredths, so "12,5" becomes 1250 where the culture uses a comma. The user
        /// number is read with base 16 by Convert.ToInt32. Any conversion exception is shown and
        /// gives 1.
        /// </summary>
        private int box2dataPozostale()
        {
            try
            {
                ElfDane.err42h10C = (int)(Convert.ToDouble(textBoxErr42h10C.Text) * 100);
                ElfDane.czas42h = Convert.ToInt32(textBoxCzas42h.Text);
                ElfDane.nrUzytkownika = Convert.ToInt32(textBoxNrUzytkownika.Text, 16);
            }
            catch (Exception ex)
            {
                DialogResult drB2 = MessageBox.Show(ex.Message, resManag.GetString("program"));
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Copies the cooling threshold and active flag into ElfDane for zapisChlod. It returns 1
        /// only if reading the controls throws.
        /// </summary>
        private int box2dataChlod()
        {
            try
            {
                ElfDane.progPomiaruChlodu = numericUpDownProgChlodu.Value;
                ElfDane.czyRejestrChloduAktywny = checkBoxAktywnyRejestrChlodu.Checked;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, resManag.GetString("program"));
                return 1;
            }

            return 0;
        }

        #endregion


        /// <summary>
        /// Opens the shared formNumerSiec dialog in "nrSieciowy" mode and passes the serial number
        /// if one was typed. On OK, the first entry of nrSiec becomes the transmission channel. The
        /// port is then reapplied, and the settings are saved to ElfSerwis.config.
        /// </summary>
        private void odczytZapisNrSieciowegoToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            formNumerSiec.Typ = "nrSieciowy";

            if (textBoxNrFabr.TextLength > 0)
                formNumerSiec.NrFabr = textBoxNrFabr.Text;

            DialogResult drNrSiec = formNumerSiec.ShowDialog();
            if (drNrSiec == DialogResult.OK)
            {
                formTransmisja.iChannel = formNumerSiec.nrSiec[0];
                set_port();
                formTransmisja.zapiszUstawienia("ElfSerwis.config");
            }
        }

        /// <summary>
        /// A new dialog is made each time. Its values are copied into the first entries of wersjaC
        /// and wersjaR whatever the dialog result.
        /// </summary>
        private void numerWersjiToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            formNumerWersji = new FormNrWersji();
            formNumerWersji.ShowDialog();
            ElfDane.wersjaC.SetValue(formNumerWersji.WersjaCalkowita, 0);
            ElfDane.wersjaR.SetValue(formNumerWersji.WersjaReszta, 0);
        }

        private void dataIGodzinaToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            formDataGodzina.ShowDialog();

        }

        /// <summary>
        /// On OK the channel, parity and speed from the dialog's elfDane are copied into
        /// formTransmisja and applied with set_port. Unlike the network-number path, nothing is
        /// saved to the config file here.
        /// </summary>
        private void komunikacjaToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            DialogResult result = formKomunikacja.ShowDialog();
            if (result == DialogResult.OK)
            {
                formTransmisja.iChannel = formKomunikacja.elfDane.nrSieciowy;
                formTransmisja.iParity = formKomunikacja.elfDane.parzystosc;
                formTransmisja.iSpeed = formKomunikacja.elfDane.predkosc;
                set_port();
            }
        }


        /// <summary>
        /// Passes each key to sprawdzKontrolkeDouble, which keeps the typed value at 20.00 or less,
        /// the same bound sprawdzZapisPozostale checks.
        /// </summary>
        private void textBoxErr42h10C_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            sprawdzKontrolkeDouble(textBoxErr42h10C, 20.00, e);
        }

        private void wartościPoczątkoweToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            formWartosciPoczatkowe.jednCieplaStr = ElfDane.jednCieplaStr;
            formWartosciPoczatkowe.ShowDialog();
        }


        /// <summary>
        /// Asks for confirmation first. The wait cursor is shown only for the blocking
        /// libElfWorkTimeZeroSend call, and the previous cursor is put back before the result
        /// message.
        /// </summary>
        private void zerowanieCzasuPracyToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show(resManag.GetString("formZerowanieCzasowPytanie"), resManag.GetString("formZerowanieCzasow"), 
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                cur = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                i = libElfWorkTimeZeroSend();
                Cursor.Current = cur;
                if (i == 0)
                    MessageBox.Show(resManag.GetString("formZerowanieCzasowPowodzenie"), resManag.GetString("formZerowanieCzasow"));
                else
                    MessageBox.Show(resManag.GetString("formZerowanieCzasowPorazka"), resManag.GetString("formZerowanieCzasow"));
            }
        }


        private void textBoxOkresCykl1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            sprawdzKontrolkeInt(textBoxOkresCykl1, 1440, e);
        }

        private void textBoxOkresCykl2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            sprawdzKontrolkeInt(textBoxOkresCykl2, 1440, e);
        }

        /// <summary>
        /// Blocks every key that is neither a digit nor a control key, so Backspace still works.
        /// For a digit, it builds the text as it would look with the digit inserted at the caret
        /// and blocks the key if that number exceeds limit. With "144" and the caret at the end,
        /// pressing '1' gives "1441", above 1440, so the key is dropped. When text is selected, the
        /// limit is not applied, because the preview ignores the selection that the key would
        /// replace.
        /// </summary>
        private void sprawdzKontrolkeInt(TextBox kontrolka, int limit, System.Windows.Forms.KeyPressEventArgs e)
        {

            if (!(Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar)))
                e.Handled = true;


            if (char.IsDigit(e.KeyChar))
            {

                try
                {
                    s = kontrolka.Text;
                    s = s.Insert(kontrolka.SelectionStart, e.KeyChar.ToString());

                    // If int.Parse throws, for example on overflow, the message below is shown and
                    // e.Handled stays false, so the digit is still typed.
                    if (int.Parse(s) > limit)
                        if (kontrolka.SelectionLength == 0)
                            e.Handled = true;

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, resManag.GetString("program"));
                }
            }
        }

        /// <summary>
        /// Allows digits, control keys and a single comma as the decimal separator. A second comma
        /// is blocked. A digit typed over a selection is always blocked. Otherwise the previewed
        /// text is compared with limit: with limit 3.000 and text "2", pressing '5' makes "25" and
        /// is blocked. The comma key itself is never checked against the limit.
        /// </summary>
        private void sprawdzKontrolkeDouble(TextBox kontrolka, double limit, System.Windows.Forms.KeyPressEventArgs e)
        {

            if (!(Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar) || e.KeyChar == ','))
            {
                e.Handled = true;
                return;
            }

            if ((kontrolka.Text.IndexOf(',') > -1) && (e.KeyChar == ','))
            {
                e.Handled = true;
                return;
            }


            if (char.IsDigit(e.KeyChar))
            {
                try
                {
                    s = kontrolka.Text;
                    s = s.Insert(kontrolka.SelectionStart, e.KeyChar.ToString());

                    if (kontrolka.SelectionLength > 0)
                        e.Handled = true;
                    else if (double.Parse(s) > limit)
                        e.Handled = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, resManag.GetString("program"));
                }
            }
        }

        private void textBoxCzas42h_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            sprawdzKontrolkeInt(textBoxCzas42h, 65535, e);
        }

        private void textBoxNrUzytkownika_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // hex, as the tab shows it, at most 8 digits as FormNrSieciowy takes it
            if (textBoxNrUzytkownika.TextLength >= 8 && !char.IsControl(e.KeyChar) && textBoxNrUzytkownika.SelectionLength <= 0)
                e.Handled = true;
            if (!(Uri.IsHexDigit(e.KeyChar) || char.IsControl(e.KeyChar)))
                e.Handled = true;
        }


        private void textBoxFlow1Max_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            sprawdzKontrolkeInt(textBoxFlow1Max, 5500, e);
        }

        /// <summary>
        /// The 8-character cap is checked first, and sprawdzKontrolkeInt can only set e.Handled to
        /// true, never clear it. A key is therefore dropped if either check rejects it.
        /// </summary>
        private void textBoxNrFabr_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // osobna obsługa bo wprowadzać trzeba 8 cyfrowy tekst

            if (textBoxNrFabr.TextLength >= 8 && !char.IsControl(e.KeyChar) && textBoxNrFabr.SelectionLength <= 0)
                e.Handled = true;
            sprawdzKontrolkeInt(textBoxNrFabr, 99999999, e);

        }

        private void textBoxNieczuloscDT_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            sprawdzKontrolkeDouble(textBoxNieczuloscDT, 3.000, e);
        }

        /// <summary>
        /// The one-element array is the output buffer that libElfGetRecvByteCount fills with the
        /// received-byte count.
        /// </summary>
        private void statystykaToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            int[] odebraneBajty = new int[1];

            if (libElfGetRecvByteCount(odebraneBajty) == 0)
            {
                MessageBox.Show(string.Format(resManag.GetString("mnuNarzStatKomunikat"), odebraneBajty[0]),
                    resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            MessageBox.Show(resManag.GetString("msgOdczytBlad"),
                resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Shows the checksum in decimal and as four hex digits; 4660 is shown as "4660 (0x1234)".
        /// </summary>
        private void sumaCRCToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ushort sumaKontrolna;
            if (libElfGetCRC(out sumaKontrolna) == 0)
            {
                MessageBox.Show(resManag.GetString("mnuNarzCRC") + " " + sumaKontrolna
                    + " (0x" + sumaKontrolna.ToString("X4") + ")",
                    resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            MessageBox.Show(resManag.GetString("mnuNarzCRCkomunikatBlad"),
                resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void cewkiTestToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                formCewkiTest = new FormCewkiTest();
                formCewkiTest.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }


        /// <summary>
        /// Only the title and Tag "reg" are set before ShowDialog. The Tag stays set after the
        /// dialog closes, and the dialog result is not checked here.
        /// </summary>
        private void segmentRegulacyjnyPobierzToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            saveFileDialog1.Title = resManag.GetString("kalibRegPobierz");
            saveFileDialog1.Tag = "reg";
            saveFileDialog1.ShowDialog();
        }

        private void segmentRegulacyjnyZapiszToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            openFileDialog1.Title = resManag.GetString("kalibRegWyslij");
            openFileDialog1.Tag = "reg";
            openFileDialog1.ShowDialog();
        }

        /// <summary>
        /// Sets the UI culture of the current thread only, so resManag lookups in odswiez pick the
        /// Polish resources. It then unchecks the other two language items.
        /// </summary>
        private void polskiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pl");
            angielskiToolStripMenuItem.Checked = false;
            rosyjskiToolStripMenuItem.Checked = false;
            odswiez();
        }

        private void angielskiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            polskiToolStripMenuItem.Checked = false;
            rosyjskiToolStripMenuItem.Checked = false;
            odswiez();
        }

        private void ElfSerwis_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// A nonzero result from the library shows an error; zero shows the success message. The
        /// same pattern is used for the stop and heat-test items below.
        /// </summary>
        private void wprowadzenieDoTrybuRegulacjiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (libElfregStart() != 0)
            {
                MessageBox.Show(resManag.GetString("regStartBlad"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            else
                MessageBox.Show(resManag.GetString("regStartOk"), resManag.GetString("program"));
        }

        private void wyjścieZTrybuRegulacjiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (libElfregStop() != 0)
            {
                MessageBox.Show(resManag.GetString("regStopBlad"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            else
                MessageBox.Show(resManag.GetString("regStopOk"), resManag.GetString("program"));
        }

        private void wprowadzenieDoTrybuTestuCiepłaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (libElfTestCieplo() != 0)
            {
                MessageBox.Show(resManag.GetString("testCieplaBlad"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            else
                MessageBox.Show(resManag.GetString("testCieplaOk"), resManag.GetString("program"));
        }

        private void rosyjskiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("ru");
            angielskiToolStripMenuItem.Checked = false;
            polskiToolStripMenuItem.Checked = false;
            odswiez();
        }

        private void pomocToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, resManag.GetString("pomocPlik"));
        }

        /// <summary>
        /// Same dialog as the network-number item but in "nrKlienta" mode; its result is not used,
        /// and nothing is applied to the port.
        /// </summary>
        private void odczytZapisNrKlientaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            formNumerSiec.Typ = "nrKlienta";

            if (textBoxNrFabr.TextLength > 0)
                formNumerSiec.NrFabr = textBoxNrFabr.Text;

            DialogResult drNrSiec = formNumerSiec.ShowDialog();
        }

        /// <summary>
        /// Maps the speed index 0–5 to 300, 600, 1200, 2400, 4800 or 9600 baud and passes it with
        /// the other formTransmisja settings. For any other index no parameters are passed, and the
        /// dialog keeps what it had. set_port runs after the dialog whatever its result.
        /// </summary>
        private void operacjeSeryjneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            switch (formTransmisja.iSpeed)
            {
                case 0:
                    formOperacjeSeryjne.ustawParametryPolaczenia(formTransmisja.iPort, 300, formTransmisja.iParity, formTransmisja.iWakeUp, formTransmisja.iChannel,
                        formTransmisja.iSzyfrowanie, formTransmisja.iPoWoGaz, formTransmisja.iTimeOut, formTransmisja.iInterwal);
                    break;
                case 1:
                    formOperacjeSeryjne.ustawParametryPolaczenia(formTransmisja.iPort, 600, formTransmisja.iParity, formTransmisja.iWakeUp, formTransmisja.iChannel,
                        formTransmisja.iSzyfrowanie, formTransmisja.iPoWoGaz, formTransmisja.iTimeOut, formTransmisja.iInterwal);
                    break;
                case 2:
                    formOperacjeSeryjne.ustawParametryPolaczenia(formTransmisja.iPort, 1200, formTransmisja.iParity, formTransmisja.iWakeUp, formTransmisja.iChannel,
                        formTransmisja.iSzyfrowanie, formTransmisja.iPoWoGaz, formTransmisja.iTimeOut, formTransmisja.iInterwal);
                    break;
                case 3:
                    formOperacjeSeryjne.ustawParametryPolaczenia(formTransmisja.iPort, 2400, formTransmisja.iParity, formTransmisja.iWakeUp, formTransmisja.iChannel,
                        formTransmisja.iSzyfrowanie, formTransmisja.iPoWoGaz, formTransmisja.iTimeOut, formTransmisja.iInterwal);
                    break;
                case 4:
                    formOperacjeSeryjne.ustawParametryPolaczenia(formTransmisja.iPort, 4800, formTransmisja.iParity, formTransmisja.iWakeUp, formTransmisja.iChannel,
                        formTransmisja.iSzyfrowanie, formTransmisja.iPoWoGaz, formTransmisja.iTimeOut, formTransmisja.iInterwal);
                    break;
                case 5:
                    formOperacjeSeryjne.ustawParametryPolaczenia(formTransmisja.iPort, 9600, formTransmisja.iParity, formTransmisja.iWakeUp, formTransmisja.iChannel,
                        formTransmisja.iSzyfrowanie, formTransmisja.iPoWoGaz, formTransmisja.iTimeOut, formTransmisja.iInterwal);
                    break;
            }

            DialogResult drOkTransmisjaSeryjna = formOperacjeSeryjne.ShowDialog();
            set_port();
        }


        private void trybTestuCieplaObjetoscToolStripMenuItem_Click(object sender, EventArgs e)
        {
            formTrybTestCieplaObj = new FormTrybTestCieplaObjetosc();
            formTrybTestCieplaObj.ShowDialog();
        }


        private void toolStripMenuItemRegTempAverStart_Click(object sender, EventArgs e)
        {
            if (libElfRegTempAverStart() != 0)
            {
                MessageBox.Show(resManag.GetString("msgRegulacjaTempBlad"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            else
                MessageBox.Show(resManag.GetString("msgRegulacjaTempOk"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }


        private void toolStripMenuItemRegTempAverRead_Click(object sender, EventArgs e)
        {
            formRegTempUsr = new FormRegTempUsred();
            formRegTempUsr.ShowDialog();
        }

        /// <summary>
        /// On failure the library's last error text is shown as the whole message.
        /// </summary>
        private void toolStripMenuItemSerialNrRestore_Click(object sender, EventArgs e)
        {
            if (libElfSerialNrRestore() != 0)
            {
                s = ElfVirtual.OstatniBladBiblioteki;
                MessageBox.Show(s, resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
                MessageBox.Show(resManag.GetString("msgOperacjaSukces"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The M-Bus dialog is refused while iSzyfrowanie is above zero.
        /// </summary>
        private void konfiguracjaInterfejsuMBusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (formTransmisja.iSzyfrowanie > 0)
            {
                MessageBox.Show(resManag.GetString("msgMbusSzyfrowanie"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            formKonfMbus = new FormKonfiguracjaMbus();
            formKonfMbus.ShowDialog();
        }

        /// <summary>
        /// Builds a relative path "Raporty\&lt;year&gt;-&lt;month&gt; raporty.txt" with the month
        /// not zero-padded. The path and "korpusy.xml" are passed as char arrays to libElfRaport.
        /// Only a failure is reported; success shows nothing.
        /// </summary>
        private void generujRaportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            s = string.Format("Raporty\\{0}-{1} raporty.txt", DateTime.Now.Year, DateTime.Now.Month);
            char[] sErrTab = s.ToCharArray();

            if (libElfRaport(sErrTab, "korpusy.xml".ToCharArray()) != 0)
            {
                s = ElfVirtual.OstatniBladBiblioteki;
                MessageBox.Show(s);
            }
        }

        /// <summary>
        /// This dialog and the storage-mode dialog below are created once and reused, so they keep
        /// their state between openings; most other dialogs here are created anew each time.
        /// </summary>
        private void miejsceMontażuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(formSegA == null)
                formSegA = new FormSegmentA();
            formSegA.ShowDialog();
        }

        private void trybMagazynowaniaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(formTrybMag == null)
                formTrybMag = new FormTrybMagazynowania();
            formTrybMag.ShowDialog();
        }

        /// <summary>
        /// odczytChlod returning 3 means the meter does not support the cooling register. In that
        /// case the group box is disabled and a message is shown. Any other nonzero result returns
        /// silently, and 0 enables the group and fills it through data2boxChlod.
        /// </summary>
        private void buttonOdczytChlod_Click(object sender, EventArgs e)
        {
            UstawGuiPolaczono();

            int czyUstawienieRejestruChlodu = odczytChlod();

            if (czyUstawienieRejestruChlodu == 3)
            {
                MessageBox.Show(resManag.GetString("msgRejestrChloduNieobslugiwany"), resManag.GetString("program"));

                groupBoxChlod.Enabled = false;

                UstawGuiNiepolaczono();
                return;
            }
            else if (czyUstawienieRejestruChlodu != 0)
            {
                UstawGuiNiepolaczono();
                return;
            }
            else
                groupBoxChlod.Enabled = true;


            toolStripProgressBar1.Value = 8;

            data2boxChlod();

            toolStripProgressBar1.Value = 10;

            UstawGuiNiepolaczono();

            MessageBox.Show(resManag.GetString("msgOdczytSukces"), resManag.GetString("program"));

        }

        /// <summary>
        /// Runs odczytA first; any nonzero result ends with a read-error message before any check
        /// or write. Then come sprawdzZapisChlod, the version check, box2dataChlod and zapisChlod,
        /// with each failure restoring the disconnected GUI. Result 1 from the check disables this
        /// button, and result 2 leaves it enabled.
        /// </summary>
        private void buttonZapisChlod_Click(object sender, EventArgs e)
        {
            UstawGuiPolaczono();

            if (odczytA() != 0)
            {
                MessageBox.Show(resManag.GetString("msgOdczytBlad"), resManag.GetString("program"));

                UstawGuiNiepolaczono();
                return;
            }

            int check = sprawdzZapisChlod();
            if (check > 0)
            {
                UstawGuiNiepolaczono();
                if (check == 1)
                    buttonZapisChlod.Enabled = false;
                else
                    buttonZapisChlod.Enabled = true;
                return;
            }

            toolStripProgressBar1.Value = 7;

            // The write is refused only when both wersjaC[0] is not 1 and wersjaR[0] is not 0x10;
            // a match on either one lets it through.
            if ((ElfDane.wersjaC[0] != 1) && (ElfDane.wersjaR[0] != 0x10))
            {
                MessageBox.Show(resManag.GetString("msgRejestrChloduNieobslugiwany"), resManag.GetString("program"));
                UstawGuiNiepolaczono();
                return;
            }

            toolStripProgressBar1.Value = 12;

            if (box2dataChlod() != 0)
            {
                UstawGuiNiepolaczono();
                MessageBox.Show(resManag.GetString("msgZapisBlad"), resManag.GetString("program"));
                return;
            }

            toolStripProgressBar1.Value = 16;

            if (zapisChlod() != 0)
            {
                UstawGuiNiepolaczono();
                return;
            }

            toolStripProgressBar1.Value = 20;

            UstawGuiNiepolaczono();

            MessageBox.Show(resManag.GetString("msgZapisSukces"), resManag.GetString("program"));
        }

        /// <summary>
        /// Each cycle handler passes its own trackbar, label, record size and record multiplier
        /// from ElfDane to TrackBarScroll.
        /// </summary>
        private void trackBarCykl1_Scroll(object sender, EventArgs e)
        {
            TrackBarScroll(trackBarCycle1, labelCykl1Max, ElfDane.wielkoscRekorduCykl1, ElfDane.ileCykl1SegmentRekordow);
        }

        private void trackBarCykl2_Scroll(object sender, EventArgs e)
        {
            TrackBarScroll(trackBarCycle2, labelCykl2Max, ElfDane.wielkoscRekorduCykl2, ElfDane.ileCykl2SegmentRekordow);
        }

        private void trackBarCykl3_Scroll(object sender, EventArgs e)
        {
            TrackBarScroll(trackBarCycle3, labelCykl3Max, ElfDane.wielkoscRekorduCykl3, ElfDane.ileCykl3SegmentRekordow);
        }

        private void trackBarCykl4_Scroll(object sender, EventArgs e)
        {
            TrackBarScroll(trackBarCycle4, labelCykl4Max, ElfDane.wielkoscRekorduCykl4, ElfDane.ileCykl4SegmentRekordow);
        }

        /// <summary>
        /// Keeps the four cycle trackbars within ElfDane.ileSegmentowMaks segments and updates the
        /// moved cycle's label. When wersjaC[0] is below 2, every bar counts segments, and any
        /// spare or excess is moved to cycle 4. When it is 2 or more, bars 1 and 2 count memory
        /// pages worth skokCykl1Cykl2 segments each. i and j are not locals, so the nested cycle-4
        /// call reassigns them. Exceptions such as a Value outside the trackbar's range are caught
        /// and shown.
        /// </summary>
        private void TrackBarScroll(TrackBar control, Label label, int recordSize, int recordsMultiplier)
        {
            try
            {
                if (ElfDane.wersjaC[0] < 2)
                {
                    i = trackBarCycle1.Value + trackBarCycle2.Value + trackBarCycle3.Value + trackBarCycle4.Value;

                    // rezydualne segmenty przypisz do cyklu 4
                    j = ElfDane.ileSegmentowMaks - i;
                    // Spare segments go to cycle 4. Calling its handler runs this method again
                    // with trackBarCycle4, which then finds the total equal to the maximum. For an
                    // excess, cycle 4 drops by one per nested call until the total fits or cycle 4
                    // reaches zero.
                    if (j > 0)
                    {
                        trackBarCycle4.Value += j;
                        trackBarCykl4_Scroll(null, null);
                    }
                    else if ((j < 0) && (trackBarCycle4.Value > 0))
                    {
                        trackBarCycle4.Value -= 1;
                        trackBarCykl4_Scroll(null, null);
                    }
                }
                else
                {
                    // dla stron pamięci trackBar podaje liczbę stron pamięci (nie segementów!)
                    i = (int)(trackBarCycle1.Value * ElfDane.skokCykl1Cykl2) + (int)(trackBarCycle2.Value * ElfDane.skokCykl1Cykl2) + trackBarCycle3.Value + trackBarCycle4.Value;
                }


                // When the total is too large the bar is pulled back, and the labels are not
                // updated for this event.
                if (i > ElfDane.ileSegmentowMaks)
                {
                    if (ElfDane.wersjaC[0] > 1 && (control.Name == "trackBarCycle1" || control.Name == "trackBarCycle2"))
                    // rezydualne strony pamięci usuń z kontrolek podziału pamięci dla raportów typu 1 i 2 cyklu
                    // obsługa kontrolek podziału pamięci dla raportów typu 1  i 2 cyklu w/w wersji produkcyjnych liczników podaje podział pamięci w stronach pamięci
                    {
                        int k;
                        // Starts from a value below the largest one that fits, then steps up until
                        // the total passes the maximum and keeps the last value that fit. With
                        // maximum 100, step 4, bar 2 at 5 and bar 1 moved to 22, i is 108. The
                        // excess of 8 gives ceil(8/4) = 2, so j starts at 20. The first pass gives
                        // j = 21 and k = 84 + 20 = 104, above 100, so the bar is set to 20.
                        j = control.Value - (int)Math.Ceiling((float)(i - ElfDane.ileSegmentowMaks) / ElfDane.skokCykl1Cykl2);
                        do
                        {
                            j += 1;
                            k = (int)(j * ElfDane.skokCykl1Cykl2) + trackBarCycle3.Value + trackBarCycle4.Value;
                            if (control.Name == "trackBarCycle1")
                                k += (int)(trackBarCycle2.Value * ElfDane.skokCykl1Cykl2);
                            else
                                k += (int)(trackBarCycle1.Value * ElfDane.skokCykl1Cykl2);
                        }
                        while (k <= ElfDane.ileSegmentowMaks);
                        control.Value = (int)j - 1;
                    }
                    else
                        control.Value -= i - ElfDane.ileSegmentowMaks;
                }
                else
                {
                    if (ElfDane.wersjaC[0] < 2)
                    {
                        // raporty V1
                        label.Text = (control.Value * recordsMultiplier).ToString() + "   (" +
                            Math.Round((float)control.Value / (float)(ElfDane.ileSegmentowMaks) * 100, 1) + "%)";
                    }
                    else
                    {
                        // raporty V2
                        int d = control.Value;
                        if ((control.Name == "trackBarCycle1" || control.Name == "trackBarCycle2"))
                            d = (int)(d * ElfDane.skokCykl1Cykl2);
                        // The record count is the bar's segments times wielkoscStronyPamieci
                        // divided by recordSize, truncated to an int.
                        label.Text = ((int)(d * ElfDane.wielkoscStronyPamieci / recordSize)).ToString();

                        x = Math.Round((float)d / (float)(ElfDane.ileSegmentowMaks) * 100, 1);
                        label.Text += "   (" + x + "%)";


                        // labelSuma shows the share used by all four cycles together; it is set
                        // only in the V2 path.
                        x = Math.Round((float)i / (float)(ElfDane.ileSegmentowMaks) * 100, 1);
                        labelSuma.Text = x + "%";
                    }
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void czasPrzekroczeniaPrzepływuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new FormCzasPrzekroczenia().ShowDialog();
        }

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose, not during finalization, and
            // the base class runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
    }


}
