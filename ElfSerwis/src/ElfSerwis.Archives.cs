/*
 * Part of the main form. It refreshes localised captions from resManag and runs two device
 * exchanges. The archive-configuration exchange reads into the shared int array iSegB2, copies the
 * slots into ElfDane and lays them out on trackbars, labels and combo boxes. Writing goes the
 * other way: validate the controls, convert them through ElfDane.obliczAdresyArch into record
 * counts, put those back into iSegB2 and send. The auxiliary impulse inputs are read through
 * iSegB1. Each click handler switches the GUI to its connected state, advances
 * toolStripProgressBar1, and switches back on every exit path. Scratch form fields i, s and x
 * carry values between steps.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Text;
using System.Net.NetworkInformation;

namespace ElfSerwis
{
    public partial class ElfSerwis : System.Windows.Forms.Form
    {        
        private void odswiezGUIkorpus()
        {
            tabPage1.Text = resManag.GetString("zakladkaKorpus");
            gbKorpus.Text = resManag.GetString("gbKorpus");
            gbParametry.Text = resManag.GetString("gbParametry");
            gbParametryBeZworki.Text = resManag.GetString("gbParametryBeZworki");
                        
            lPrzepMaks.Text = resManag.GetString("paramPrzeplywMaks");
            lZalecanyPrzepMaks.Text = resManag.GetString("paramZalecanyPrzeplywMaks");
            lTypII.Text = resManag.GetString("paramTypII");
            lJednCiepla.Text = resManag.GetString("paramJednCiepla");
            lNrFabr.Text = resManag.GetString("paramNrFabr");
            lNieczuloscDT.Text = resManag.GetString("paramNieczuloscDT");
            lWyjscieImp.Text = resManag.GetString("paramWyjscieImp");
            
            toolTip1.SetToolTip(buttonOdswiezKorpus, resManag.GetString("btnOdswiezKorpus"));
            toolTip1.SetToolTip(button_odczytA, resManag.GetString("btnOdczyt"));
            toolTip1.SetToolTip(button_zapisA, resManag.GetString("btnZapis"));

            dataGridViewKorpusInfo.Rows.Clear();
            dataGridViewKorpusInfo.Rows.Add(new string[] { resManag.GetString("korpus1litr"), "" });
            dataGridViewKorpusInfo.Rows.Add(new string[] { resManag.GetString("korpusStalaImp"), "" });
            dataGridViewKorpusInfo.Rows.Add(new string[] { resManag.GetString("korpusWartoscImp"), "" });
            dataGridViewKorpusInfo.Rows.Add(new string[] { resManag.GetString("korpusObr"), "" });
            dataGridViewKorpusInfo.Rows.Add(new string[] { resManag.GetString("progRozruchu"), "" });
            
            // Walks from the last entry down to index 1; index 0 is never checked. At the first
            // type whose TypNazwa contains "nieznany", it replaces the combo item at the same
            // index with localised text. The combo items must stay parallel to typyKorpusu.typy.
            for (i = typyKorpusu.typy.Count - 1; i > 0; --i)
            {
                if (typyKorpusu.typy[i].TypNazwa.IndexOf("nieznany") > -1)
                {
                    comboBoxTypKorpusu.Items.RemoveAt(i);
                    comboBoxTypKorpusu.Items.Insert(i, resManag.GetString("korpusNieznanyTyp"));
                    break;
                }
            }

            // Rebuilt in a fixed order, so the selected index maps to the same option in every
            // language.
            comboBoxTypII.Items.Clear();
            comboBoxTypII.Items.Add(resManag.GetString("paramTypIICP"));
            comboBoxTypII.Items.Add(resManag.GetString("paramTypIICZ"));
            comboBoxTypII.Items.Add(resManag.GetString("paramTypIIZP"));
            comboBoxTypII.Items.Add(resManag.GetString("paramTypIIZZ"));
                  
            // Runs last, after the labels and combo lists above have been reset.
            OdswiezImpulsowe();
        }

        private void odswiezGUIwejsciaDodat()
        {
            tabPage2.Text = resManag.GetString("zakladkaWejsciaDodat");

            gbWejscieImp1.Text = resManag.GetString("gbWejscieImp") + " 1:";
            lTypImp1.Text = resManag.GetString("lTypImp");
            lStalaImp1.Text = resManag.GetString("lStalaImp");
            lWartoscImp1.Text = resManag.GetString("lWartoscImp");
            labelStalaImp1J.Text = "";

            gbWejscieImp2.Text = resManag.GetString("gbWejscieImp") + " 2:";
            lTypImp2.Text = resManag.GetString("lTypImp");
            lStalaImp2.Text = resManag.GetString("lStalaImp");
            lWartoscImp2.Text = resManag.GetString("lWartoscImp");
            labelStalaImp2J.Text = "";

            gbWejscieImp3.Text = resManag.GetString("gbWejscieImp") + " 3:";
            lTypImp3.Text = resManag.GetString("lTypImp");
            lStalaImp3.Text = resManag.GetString("lStalaImp");
            lWartoscImp3.Text = resManag.GetString("lWartoscImp");
            labelStalaImp3J.Text = "";

            gbWejscieImp4.Text = resManag.GetString("gbWejscieImp") + " 4:";
            lTypImp4.Text = resManag.GetString("lTypImp");
            lStalaImp4.Text = resManag.GetString("lStalaImp");
            lWartoscImp4.Text = resManag.GetString("lWartoscImp");
            labelStalaImp4J.Text = "";

            toolTip1.SetToolTip(buttonOdczytB1, resManag.GetString("btnOdczyt"));
            toolTip1.SetToolTip(buttonZapisB1, resManag.GetString("btnZapis"));
        }

        /// <summary>
        /// Captions only. Values in the archive controls are set by data2boxArchiveConfiguration.
        /// </summary>
        private void odswiezGUIarchiwa()
        {
            tabPage3.Text = resManag.GetString("zakladkaArchiwa");
            
            lCykl1Ilosc.Text = resManag.GetString("paramIloscCykl1");
            lCykl2Ilosc.Text = resManag.GetString("paramIloscCykl2");
            lMiesIlosc.Text = resManag.GetString("paramIloscMies");
            lRoczIlosc.Text = resManag.GetString("paramIloscRocz");
            lCykl1Okres.Text = resManag.GetString("paramCykl1Okres");
            lCykl2Okres.Text = resManag.GetString("paramCykl2Okres");
            lZapisMiesRoczGodz.Text = resManag.GetString("paramZapisMiesRoczGodz");
            lZapisMiesRoczDzien.Text = resManag.GetString("paramZapisMiesRoczDzien");
            lZapisRoczMies.Text = resManag.GetString("paramZapisRoczMies");  
            
            toolTip1.SetToolTip(buttonOdczytB2, resManag.GetString("btnOdczyt"));
            toolTip1.SetToolTip(buttonZapisB2, resManag.GetString("btnZapis"));
            labelSumaOpis.Text = resManag.GetString("paramIloscSuma");
        }

        private void odswiezGUIpozostale()
        {
            tabPage4.Text = resManag.GetString("zakladkaPozostale");
            gbPozostale.Text = resManag.GetString("zakladkaPozostale");
            lMinimalnaRoznicaBlad2.Text = resManag.GetString("paramMinRozBlad2");
            lMinCzasBlad2.Text = resManag.GetString("paramMinCzasBlad2");
            lNrUzytkownika.Text = resManag.GetString("paramNrUzytk");

            toolTip1.SetToolTip(buttonOdczytPozostale, resManag.GetString("btnOdczyt"));
            toolTip1.SetToolTip(buttonZapisPozostale, resManag.GetString("btnZapis"));
            

            groupBoxChlod.Text = resManag.GetString("boxChlod"); 
            checkBoxAktywnyRejestrChlodu.Text = resManag.GetString("checkBoxAktywnyChlod"); 
            lProgChlodu.Text = resManag.GetString("lProgChlodu");
            toolTip1.SetToolTip(buttonOdczytChlod, resManag.GetString("btnOdczyt"));
            toolTip1.SetToolTip(buttonZapisChlod, resManag.GetString("btnZapis"));
        }

        /// <summary>
        /// Renames the menu items on a language change; the items' structure and handlers are
        /// untouched.
        /// </summary>
        private void odswiezGUImenu()
        {
            kalibracjaToolStripMenuItem.Text = resManag.GetString("mnuKalib");
            RecvCalibToolStripMenuItem.Text = resManag.GetString("mnuKalibPobierz");
            segmentKalibracyjnyWyślijToolStripMenuItem.Text = resManag.GetString("mnuKalibWyslij");
            wyślijStandardoweToolStripMenuItem.Text = resManag.GetString("mnuKalibWyslijStand");
            sprawdzToolStripMenuItem.Text = resManag.GetString("mnuKalibSpr");
            segmentRegulacyjnyPobierzToolStripMenuItem.Text = resManag.GetString("mnuKalibSegRegPobierz");
            segmentRegulacyjnyZapiszToolStripMenuItem.Text = resManag.GetString("mnuKalibSegRegWyslij");
            wprowadzenieDoTrybuTestuCiepłaToolStripMenuItem.Text = resManag.GetString("mnuKalibTestCiepla");
            
            trybTestuCieplaObjetoscToolStripMenuItem.Text = resManag.GetString("mnuKalibTestCieplaObj");


            toolStripMenuItemRegTempAverStart.Text = resManag.GetString("mnuKalibRegTempUsredStart");
            toolStripMenuItemRegTempAverRead.Text = resManag.GetString("mnuKalibRegTempUsredRead");

            narzędziaToolStripMenuItem.Text = resManag.GetString("mnuNarz");
            odczytZapisNrSieciowegoToolStripMenuItem.Text = resManag.GetString("mnuNarzNrSiec");
            odczytZapisNrKlientaToolStripMenuItem.Text = resManag.GetString("mnuNarzNrKlienta");
            numerWersjiToolStripMenuItem.Text = resManag.GetString("mnuNarzNrWersji");
            
            dataIGodzinaToolStripMenuItem.Text = resManag.GetString("mnuNarzDataGodz");
            komunikacjaToolStripMenuItem.Text = resManag.GetString("mnuNarzKom");
            wartościPoczątkoweToolStripMenuItem.Text = resManag.GetString("mnuNarzWartPocz");
            zerowanieCzasuPracyToolStripMenuItem.Text = resManag.GetString("mnuNarzZerCzas");
            statystykaToolStripMenuItem.Text = resManag.GetString("mnuNarzStat");
            sumaCRCToolStripMenuItem.Text = resManag.GetString("mnuNarzCRC");
            cewkiTestToolStripMenuItem.Text = resManag.GetString("mnuNarzCewkiTest");
            toolStripMenuItemSerialNrRestore.Text = resManag.GetString("mnuNarzSerialNrRestore");
            konfiguracjaInterfejsuMBusToolStripMenuItem.Text = resManag.GetString("formMbus") + " ...";
            operacjeSeryjneToolStripMenuItem.Text = resManag.GetString("mnuNarzOperacjeSeryjne");
            miejsceMontażuToolStripMenuItem.Text = resManag.GetString("miejsceMontazu") + " ...";
            trybMagazynowaniaToolStripMenuItem.Text = resManag.GetString("trybMagazynowania") + " ...";

            generujRaportToolStripMenuItem.Text = resManag.GetString("mnuGenerujRaport");

            czasPrzekroczeniaPrzepływuToolStripMenuItem.Text = resManag.GetString("mnuCzasPrzekroczeniaPrzepływu");
            
            opcjeToolStripMenuItem.Text = resManag.GetString("mnuOpcje");
            transmisjaToolStripMenuItem.Text = resManag.GetString("mnuOpcjeTrans");
            jezykToolStripMenuItem.Text = resManag.GetString("mnuOpcjeJezyk");
            
            polskiToolStripMenuItem.Text = resManag.GetString("mnuOpcjeJezykPl");
            angielskiToolStripMenuItem.Text = resManag.GetString("mnuOpcjeJezykEn");
            rosyjskiToolStripMenuItem.Text = resManag.GetString("mnuOpcjeJezykRu");
            pomocToolStripMenuItem.Text = resManag.GetString("mnuPomoc");
            oProgramieToolStripMenuItem.Text = resManag.GetString("mnuPomocProgram");
            pomocToolStripMenuItem1.Text = resManag.GetString("mnuPomocPomoc");
        }

        /// <summary>
        /// Doubles 300 once per step, so p = 0 gives 300 and p = 3 gives 2400. Only p ≥ 0 reaches
        /// the base case.
        /// </summary>
        private int predkoscKonwertuj(int p)
        {
            if(p == 0)
                return 300;
            return predkoscKonwertuj(p-1)*2;
        }


        /// <summary>
        /// The progress bar moves to 8 after the device read and to 20 after display. Either step
        /// failing resets the GUI and skips the success message.
        /// </summary>
        private void buttonOdczytB2_Click(object sender, EventArgs e)
        {
            UstawGuiPolaczono();
            if(odczytKonfiguracjiArchiwum() != 0) { UstawGuiNiepolaczono(); return; }
            toolStripProgressBar1.Value = 8;
            if(data2boxArchiveConfiguration() != 0) { UstawGuiNiepolaczono(); return; }
            toolStripProgressBar1.Value = 20;
            UstawGuiNiepolaczono();
            MessageBox.Show(resManag.GetString("msgOdczytSukces"), resManag.GetString("program"));
        }

        private int odczytKonfiguracjiArchiwum()
        {
            // ElfDane.wersjaC goes to the library together with the receive array. On failure, the
            // library's last error text is appended to the message and nothing in ElfDane changes.
            if(libElfArchiveConfigurationRecv(iSegB2, ElfDane.wersjaC) != 0)
            {                
                s = ElfVirtual.OstatniBladBiblioteki;
                MessageBox.Show(resManag.GetString("msgOdczytBlad2") + "\r\n" + s, resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 1;
            }
            // Slot layout of iSegB2: 0–3 record counts; 4–7 records per segment; 8 and 14–16
            // maximum counts; 9–11 write hour, day and month; 12–13 cycle periods; 17 page size;
            // 18 segment maximum; 19–22 record sizes.
            ElfDane.ileCykl1 = iSegB2[0];
            ElfDane.ileCykl2 = iSegB2[1];
            ElfDane.ileCykl3 = iSegB2[2];
            ElfDane.ileCykl4 = iSegB2[3];

            ElfDane.ileCykl1SegmentRekordow = (short)iSegB2[4];
            ElfDane.ileCykl2SegmentRekordow = (short)iSegB2[5];
            ElfDane.ileCykl3SegmentRekordow = (short)iSegB2[6];
            ElfDane.ileCykl4SegmentRekordow = (short)iSegB2[7];
            ElfDane.ileCykl1Maks = (short)iSegB2[8];
            ElfDane.ileCykl2Maks = (short)iSegB2[14];
            ElfDane.ileCykl3Maks = (short)iSegB2[15];
            ElfDane.ileCykl4Maks = (short)iSegB2[16];
            ElfDane.wielkoscStronyPamieci = (short)iSegB2[17];
            ElfDane.ileSegmentowMaks = (short)iSegB2[18];

            // Spreads the segment total over 20 trackbar steps, e.g. 41 gives 2.05 pages per step.
            ElfDane.skokCykl1Cykl2 = ((double)ElfDane.ileSegmentowMaks) / 20.0;

            ElfDane.okresCykl1 = iSegB2[12];
            ElfDane.okresCykl2 = iSegB2[13];
            ElfDane.godzZapisDM = iSegB2[9];
            ElfDane.dzienZapisM = iSegB2[10];
            ElfDane.miesiacZapisR = iSegB2[11];
            ElfDane.wielkoscRekorduCykl1 = (byte)iSegB2[19];
            ElfDane.wielkoscRekorduCykl2 = (byte)iSegB2[20];
            ElfDane.wielkoscRekorduCykl3 = (byte)iSegB2[21];
            ElfDane.wielkoscRekorduCykl4 = (byte)iSegB2[22];            

            return 0;
        }

        private int data2boxArchiveConfiguration()
        {
            try
            {
                // Below version 2, each trackbar counts segments of ileSegmentowMaks, and labels
                // show records plus a share of that total. Example: 60 records at 6 per segment is
                // 10 of 41, or 24.4%. The fourth trackbar is disabled in this layout.
                if(ElfDane.wersjaC[0] < 2)
                {
                    trackBarCycle1.Maximum = (int)ElfDane.ileSegmentowMaks;
                    trackBarCycle2.Maximum = (int)ElfDane.ileSegmentowMaks;
                    trackBarCycle3.Maximum = (int)ElfDane.ileSegmentowMaks;
                    trackBarCycle4.Maximum = (int)ElfDane.ileSegmentowMaks;
                    trackBarCycle1.Value = ElfDane.ileCykl1 / ElfDane.ileCykl1SegmentRekordow;
                    trackBarCycle2.Value = ElfDane.ileCykl2 / ElfDane.ileCykl2SegmentRekordow;
                    trackBarCycle3.Value = ElfDane.ileCykl3 / ElfDane.ileCykl3SegmentRekordow;
                    trackBarCycle4.Value = ElfDane.ileCykl4 / ElfDane.ileCykl4SegmentRekordow;
                    labelCykl1Max.Text = ElfDane.ileCykl1.ToString() + "   (" + System.Math.Round((float)trackBarCycle1.Value / ElfDane.ileSegmentowMaks * 100f, 1) + "%)";
                    labelCykl2Max.Text = ElfDane.ileCykl2.ToString() + "   (" + System.Math.Round((float)trackBarCycle2.Value / ElfDane.ileSegmentowMaks * 100f, 1) + "%)";
                    labelCykl3Max.Text = ElfDane.ileCykl3.ToString() + "   (" + System.Math.Round((float)trackBarCycle3.Value / ElfDane.ileSegmentowMaks * 100f, 1) + "%)";
                    labelCykl4Max.Text = ElfDane.ileCykl4.ToString() + "   (" + System.Math.Round((float)trackBarCycle4.Value / ElfDane.ileSegmentowMaks * 100f, 1) + "%)";
                    trackBarCycle4.Enabled = false;
                    labelCykl4Max.Enabled = false;
                    lRoczIlosc.Enabled = false;
                    labelSuma.Text = "100%";
                }
                else
                {
                    trackBarCycle1.Maximum = 20;
                    trackBarCycle2.Maximum = 20;
                    // Pages needed for 240 monthly records, rounded up; e.g. record 32 and page
                    // 256 give 30. The fourth line does the same for 20 records.
                    trackBarCycle3.Maximum = (int)System.Math.Ceiling((decimal)(240 * ElfDane.wielkoscRekorduCykl3) / ElfDane.wielkoscStronyPamieci);
                    trackBarCycle4.Maximum = (int)System.Math.Ceiling((decimal)(20 * ElfDane.wielkoscRekorduCykl4) / ElfDane.wielkoscStronyPamieci);

                    // Records → pages (rounded up) → steps of skokCykl1Cykl2 (rounded up).
                    // Example: 320 records of 16 on 256-byte pages is 20 pages, and 20 / 2.05
                    // gives 10. obliczAdresyArch turns 10 back into 320.
                    x = System.Math.Ceiling((double)(ElfDane.ileCykl1 * ElfDane.wielkoscRekorduCykl1) / ElfDane.wielkoscStronyPamieci);
                    trackBarCycle1.Value = (int)System.Math.Ceiling(x / ElfDane.skokCykl1Cykl2);
                    x = System.Math.Ceiling((double)(ElfDane.ileCykl2 * ElfDane.wielkoscRekorduCykl2) / ElfDane.wielkoscStronyPamieci);
                    trackBarCycle2.Value = (int)System.Math.Ceiling(x / ElfDane.skokCykl1Cykl2);
                    trackBarCycle3.Value = (int)System.Math.Ceiling((decimal)(ElfDane.ileCykl3 * ElfDane.wielkoscRekorduCykl3) / ElfDane.wielkoscStronyPamieci);
                    // Setting a trackbar value outside its Minimum–Maximum range throws
                    // ArgumentOutOfRangeException. The catch below reports it and returns 1.
                    trackBarCycle4.Value = (int)System.Math.Ceiling((decimal)(ElfDane.ileCykl4 * ElfDane.wielkoscRekorduCykl4) / ElfDane.wielkoscStronyPamieci);

                    // Calls the scroll handlers directly so the labels update from the new values,
                    // since setting Value in code is not treated as a user scroll.
                    trackBarCykl1_Scroll(null, null);
                    trackBarCykl2_Scroll(null, null);
                    trackBarCykl3_Scroll(null, null);
                    trackBarCykl4_Scroll(null, null);

                    trackBarCycle4.Enabled = true;
                    labelCykl4Max.Enabled = true;
                    lRoczIlosc.Enabled = true;
                }
                // An out-of-range value shows a warning and blanks its control, but loading
                // continues and the method still returns 0. The write path later rejects the blank
                // field. Hour 0–23 maps directly to the combo index; day and month are stored from
                // 1 and shift down by one.
                if(ElfDane.okresCykl1 < 15 || ElfDane.okresCykl1 > 1440) { MessageBox.Show(resManag.GetString("msgArchiwumCykl1Blad"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning); textBoxOkresCykl1.Text="";}
                else { textBoxOkresCykl1.Text = ElfDane.okresCykl1.ToString(); }

                if(ElfDane.okresCykl2 < 60 || ElfDane.okresCykl2 > 1440) { MessageBox.Show(resManag.GetString("msgArchiwumCykl2Blad"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning); textBoxOkresCykl2.Text = ""; }
                else { textBoxOkresCykl2.Text = ElfDane.okresCykl2.ToString(); }

                if(ElfDane.godzZapisDM < 0 || ElfDane.godzZapisDM > 23) { MessageBox.Show(resManag.GetString("msgArchiwumGodzBlad"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning); comboBoxGodzZapisDM.SelectedIndex = -1; }
                else { comboBoxGodzZapisDM.SelectedIndex = ElfDane.godzZapisDM; }

                if(ElfDane.dzienZapisM < 1 || ElfDane.dzienZapisM > 31) { MessageBox.Show(resManag.GetString("msgArchiwumDzienBlad"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning); comboBoxDzienZapisM.SelectedIndex = -1; }
                else { comboBoxDzienZapisM.SelectedIndex = ElfDane.dzienZapisM - 1; }

                if(ElfDane.miesiacZapisR < 1 || ElfDane.miesiacZapisR > 12) { MessageBox.Show(resManag.GetString("msgArchiwumMiesiacBlad"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning); comboBoxMiesiacZapisR.SelectedIndex = -1; }
                else { comboBoxMiesiacZapisR.SelectedIndex = ElfDane.miesiacZapisR - 1; }
            }
            catch(Exception ex) { MessageBox.Show(ex.Message, resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning); return 1; }
            return 0;
        }

        private void data2boxPozostale()
        {
            try
            {
                // Stored in hundredths: 250 is shown as 2.50, with the culture's decimal
                // separator.
                textBoxErr42h10C.Text = Convert.ToDecimal(ElfDane.err42h10C / 100.0).ToString("f2");
                textBoxCzas42h.Text = ElfDane.czas42h.ToString();
                // Shown as lowercase hex, e.g. 255 as "ff".
                textBoxNrUzytkownika.Text = ElfDane.nrUzytkownika.ToString("x");
                
            }
            catch(Exception ex) { MessageBox.Show(ex.Message, resManag.GetString("program")); }
        }

        private void data2boxChlod()
        {
            // TypII above 32 disables writing the cold-register settings, though they are still
            // displayed.
            if (ElfDane.TypII > 32)
            {
                buttonZapisChlod.Enabled = false;
            }
            else
            {
                buttonZapisChlod.Enabled = true;
            }
            try
            {
                // A threshold outside the NumericUpDown limits throws before the checkbox is
                // updated, so the checkbox keeps its old state.
                numericUpDownProgChlodu.Value = ElfDane.progPomiaruChlodu;
                checkBoxAktywnyRejestrChlodu.Checked = ElfDane.czyRejestrChloduAktywny;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, resManag.GetString("program")); }
        }

        private void buttonZapisB2_Click(object sender, EventArgs e)
        {
            // Validation runs before the GUI switches to connected, so a rejected input needs no
            // reset.
            if(sprawdzZapisKonfiguracjiArchiwum() > 0) return;
            UstawGuiPolaczono();
            toolStripProgressBar1.Value = 12;
            if(box2dataKonfiguracjaArchiw() != 0) { UstawGuiNiepolaczono(); return; }
            toolStripProgressBar1.Value = 16;
            if(zapisKonfiguracjaArchiw() != 0) { UstawGuiNiepolaczono(); return; }            
            toolStripProgressBar1.Value = 20;
            UstawGuiNiepolaczono();
            MessageBox.Show(resManag.GetString("msgZapisSukces"), resManag.GetString("program"));
        }

        /// <summary>
        /// Each failing check shows a message and returns its own nonzero code. The parsed value
        /// goes into the shared field i.
        /// </summary>
        private int sprawdzZapisKonfiguracjiArchiwum()
        {
            //sprawdzam poprawnosc
            if(!int.TryParse(textBoxOkresCykl1.Text, out i)) { MessageBox.Show(string.Format(resManag.GetString("msgParametrZly"), resManag.GetString("paramOkresCykl1")), resManag.GetString("program")); return 1; }
            if(i < 15 || i > 1440) { MessageBox.Show(string.Format(resManag.GetString("msgParametrZakres"), resManag.GetString("paramOkresCykl1"), "(15 - 1440)"), resManag.GetString("program")); return 2; }
            if(!int.TryParse(textBoxOkresCykl2.Text, out i)) { MessageBox.Show(string.Format(resManag.GetString("msgParametrZly"), resManag.GetString("paramOkresCykl2")), resManag.GetString("program")); return 3; }
            if(i < 60 || i > 1440) { MessageBox.Show(string.Format(resManag.GetString("msgParametrZakres"), resManag.GetString("paramOkresCykl2"), "(60 - 1440)"), resManag.GetString("program")); return 4; }

            // Trackbar steps times records per segment, checked against the maximum count from the
            // last read. This holds in both layouts.
            i = trackBarCycle1.Value * ElfDane.ileCykl1SegmentRekordow;
            if(i < 0 || i > ElfDane.ileCykl1Maks) { s = string.Format("(0 - {0})", ElfDane.ileCykl1Maks); MessageBox.Show(string.Format(resManag.GetString("msgParametrZakres"), resManag.GetString("paramIloscCykl1"), s), resManag.GetString("program")); return 6; }
            i = trackBarCycle2.Value * ElfDane.ileCykl2SegmentRekordow;
            if(i < 0 || i > ElfDane.ileCykl2Maks) { s = string.Format("(0 - {0})", ElfDane.ileCykl2Maks); MessageBox.Show(string.Format(resManag.GetString("msgParametrZakres"), resManag.GetString("paramIloscCykl2"), s), resManag.GetString("program")); return 8; }
            i = trackBarCycle3.Value * ElfDane.ileCykl3SegmentRekordow;
            if(i < 0 || i > ElfDane.ileCykl3Maks) { s = string.Format("(0 - {0})", ElfDane.ileCykl3Maks); MessageBox.Show(string.Format(resManag.GetString("msgParametrZakres"), resManag.GetString("paramIloscMies"), s), resManag.GetString("program")); return 10; }
            i = trackBarCycle4.Value * ElfDane.ileCykl4SegmentRekordow;
            if(i < 0 || i > ElfDane.ileCykl4Maks) { s = string.Format("(0 - {0})", ElfDane.ileCykl4Maks); MessageBox.Show(string.Format(resManag.GetString("msgParametrZakres"), resManag.GetString("paramIloscRocz"), s), resManag.GetString("program")); return 12; }
            // An index of −1 is what data2boxArchiveConfiguration leaves when the device value was
            // out of range.
            if(comboBoxGodzZapisDM.SelectedIndex < 0) { MessageBox.Show(resManag.GetString("msgArchiwumGodzBlad"), resManag.GetString("program")); return 13; }
            if(comboBoxDzienZapisM.SelectedIndex < 0) { MessageBox.Show(resManag.GetString("msgArchiwumDzienBlad"), resManag.GetString("program")); return 14; }
            if(comboBoxMiesiacZapisR.SelectedIndex < 0) { MessageBox.Show(resManag.GetString("msgArchiwumMiesiacBlad"), resManag.GetString("program")); return 15; }

            return 0;
        }

        /// <summary>
        /// Must follow a successful sprawdzZapisKonfiguracjiArchiwum, which guarantees the period
        /// text parses for Convert.ToInt32. obliczAdresyArch picks its layout from wersjaC[0].
        /// </summary>
        private int box2dataKonfiguracjaArchiw()
        {
            ElfDane.obliczAdresyArch(trackBarCycle1.Value, trackBarCycle2.Value, trackBarCycle3.Value, trackBarCycle4.Value);
            ElfDane.okresCykl1 = Convert.ToInt32(textBoxOkresCykl1.Text);
            ElfDane.okresCykl2 = Convert.ToInt32(textBoxOkresCykl2.Text);
            // Reverses the display mapping: the hour is the index itself, while the day and month
            // are the index + 1.
            ElfDane.godzZapisDM = comboBoxGodzZapisDM.SelectedIndex;
            ElfDane.dzienZapisM = comboBoxDzienZapisM.SelectedIndex + 1;
            ElfDane.miesiacZapisR = comboBoxMiesiacZapisR.SelectedIndex + 1;
            return 0;
        }

        private int zapisKonfiguracjaArchiw()
        {
            // Only slots 0–3 and 9–13 are refreshed. The others are sent as they stand in iSegB2,
            // holding whatever the last configuration read stored there.
            iSegB2[0] = ElfDane.ileCykl1;
            iSegB2[1] = ElfDane.ileCykl2;
            iSegB2[2] = ElfDane.ileCykl3;
            iSegB2[3] = ElfDane.ileCykl4;
            iSegB2[12] = ElfDane.okresCykl1;
            iSegB2[13] = ElfDane.okresCykl2;
            iSegB2[9] = ElfDane.godzZapisDM;
            iSegB2[10] = ElfDane.dzienZapisM;
            iSegB2[11] = ElfDane.miesiacZapisR;
            if(libElfArchiveConfigurationSend(iSegB2) != 0)
            {
                s = ElfVirtual.OstatniBladBiblioteki;
                MessageBox.Show(resManag.GetString("msgZapisBlad") + "\r\n" + s, resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Any exception from the read or display steps lands in the catch, which resets the GUI
        /// before reporting.
        /// </summary>
        private void buttonOdczytB1_Click(object sender, EventArgs e)
        {
            try
            {
                UstawGuiPolaczono();
                if(odczytB1() != 0) { UstawGuiNiepolaczono(); return; }
                toolStripProgressBar1.Value = 8;
                if(data2boxB1() != 0) { UstawGuiNiepolaczono(); return; }
                toolStripProgressBar1.Value = 10;
                UstawGuiNiepolaczono();
                MessageBox.Show(resManag.GetString("msgOdczytSukces"), resManag.GetString("program"));
            }
            catch(Exception ex) { UstawGuiNiepolaczono(); MessageBox.Show(ex.Message + "\n\r" + ex.Source, resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning); }
        }

        private int odczytB1()
        {
            // Only iSegB1 is supplied; the other three arguments are null.
            if(libElfSegmentRecv(null, iSegB1, null, null) != 0)
            {
                s = ElfVirtual.OstatniBladBiblioteki;
                MessageBox.Show(resManag.GetString("msgOdczytBlad2") + "\r\n" + s, resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 1;
            }
            // Slot layout of iSegB1: 0–3 constants, 4–7 values, 8–11 R values, 12–15 types, for
            // inputs 1–4 in order.
            ElfDane.stalaImp1 = iSegB1[0];
            ElfDane.stalaImp2 = iSegB1[1];
            ElfDane.stalaImp3 = iSegB1[2];
            ElfDane.stalaImp4 = iSegB1[3];
            ElfDane.wartosciImp1 = iSegB1[4];
            ElfDane.wartosciImp2 = iSegB1[5];
            ElfDane.wartosciImp3 = iSegB1[6];
            ElfDane.wartosciImp4 = iSegB1[7];
            ElfDane.RWartoscImp1 = iSegB1[8];
            ElfDane.RWartoscImp2 = iSegB1[9];
            ElfDane.RWartoscImp3 = iSegB1[10];
            ElfDane.RWartoscImp4 = iSegB1[11];
            ElfDane.typImp1 = iSegB1[12];
            ElfDane.typImp2 = iSegB1[13];
            ElfDane.typImp3 = iSegB1[14];
            ElfDane.typImp4 = iSegB1[15];

            return 0;
        }

        /// <summary>
        /// Always returns 0; each ustawDodatkoweWejscie call fills the controls of one input from
        /// ElfDane.
        /// </summary>
        private int data2boxB1()
        {            
            ustawDodatkoweWejscie(1);
            ustawDodatkoweWejscie(2);
            ustawDodatkoweWejscie(3);
            ustawDodatkoweWejscie(4);
            return 0;
        }
    }
}
