/*
 * Edits the four additional pulse inputs and the body-type, pulse-output and calibration settings
 * on the ElfSerwis form, moving values between form controls, the static ElfDane fields and device
 * segments exchanged through libElfSegmentSend, libElfSegmentRecv and the calibration table calls.
 * Each per-input helper first points the shared fields stalaImp, wartoscImp, rWartoscImp and
 * typImp at the controls of input 1 to 4, with any other number falling back to input 2, so later
 * steps and nested event handlers work on that input. A pulse constant is stored as an integer
 * whose hex digits spell the decimal digits of the value times 10 or 1000, depending on the unit
 * type. Writing runs odczytB1, box2dataB1 and zapisB1 in that order, and reading the other
 * registers runs odczytPozostale then data2boxPozostale. The class fields i, j, x and s are
 * scratch values shared by several methods.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using Microsoft.Win32;

namespace ElfSerwis
{
	public partial class ElfSerwis : Form
	{
		// <summary>
		// Obsluga dodatkowych wejsc (im. stalej i progu)
		// parametr ktore okresla ktorego wejscia dotyczy procedura (1-4)
		// </summary>
		private void ustawDodatkoweWejscie(int ktore)
		{
			try
			{
				double d;
				switch (ktore)
				{
					case 1:
						this.stalaImp = this.textBoxStalaImp1;
						this.wartoscImp = this.textBoxWartoscImp1;
						this.rWartoscImp = this.textBoxRWartoscImp1;
						this.typImp = this.comboBoxTypImp1;
						this.iTypImp = ElfDane.typImp1;
						d = Convert.ToDouble(ElfDane.stalaImp1.ToString("x"));
						break;
					case 2:
						this.stalaImp = this.textBoxStalaImp2;
						this.wartoscImp = this.textBoxWartoscImp2;
						this.rWartoscImp = this.textBoxRWartoscImp2;
						this.typImp = this.comboBoxTypImp2;
						this.iTypImp = ElfDane.typImp2;
						d = Convert.ToDouble(ElfDane.stalaImp2.ToString("x"));
						break;
					case 3:
						this.stalaImp = this.textBoxStalaImp3;
						this.wartoscImp = this.textBoxWartoscImp3;
						this.rWartoscImp = this.textBoxRWartoscImp3;
						this.typImp = this.comboBoxTypImp3;
						this.iTypImp = ElfDane.typImp3;
						d = Convert.ToDouble(ElfDane.stalaImp3.ToString("x"));
						break;
					case 4:
						this.stalaImp = this.textBoxStalaImp4;
						this.wartoscImp = this.textBoxWartoscImp4;
						this.rWartoscImp = this.textBoxRWartoscImp4;
						this.typImp = this.comboBoxTypImp4;
						this.iTypImp = ElfDane.typImp4;
						d = Convert.ToDouble(ElfDane.stalaImp4.ToString("x"));
						break;
					default:
						this.stalaImp = this.textBoxStalaImp2;
						this.wartoscImp = this.textBoxWartoscImp2;
						this.rWartoscImp = this.textBoxRWartoscImp2;
						this.typImp = this.comboBoxTypImp2;
						this.iTypImp = ElfDane.typImp2;
						d = Convert.ToDouble(ElfDane.stalaImp2.ToString("x"));
						break;
				}
				// wybor odpowiedniego wpisu w polu combo box
				if (this.iTypImp == 0)
				{
					// Type 0 keeps one decimal place, so d = 125 becomes 12.5 and is shown with
					// F1. The pulse value and remainder boxes are not written here.
					// zmienDodatkoweWejscia, called from the TextChanged handlers below, derives
					// them from the constant text.
					this.typImp.SelectedIndex = 0;
					// wartosc stalej, odczytanej z liczby w formacie hex "reverse", dzielona przez 10
					if (d != 0)
					{
						d = d / 10;
						this.stalaImp.Text = d.ToString("F1");
					}
					else
					{
						this.stalaImp.Text = "0";
					}
				}
				else if (this.iTypImp == 1)
				{
					// Type 1 keeps three decimal places, so a stored 0x12345 is shown as 12.345.
					this.typImp.SelectedIndex = 1;
					// wartosc stalej, odczytanej z liczby w formacie hex "reverse", dzielona przez 1000
					if (d != 0)
					{
						d = d / 1000;
						this.stalaImp.Text = d.ToString("F3");
					}
					else
					{
						this.stalaImp.Text = "0";
					}
				}
				else if (this.iTypImp == 2)
				{
					this.typImp.SelectedIndex = 2;
					// wartosc stalej, odczytanej z liczby w formacie hex "reverse", dzielona przez 10
					if (d != 0)
					{
						d = d / 10;
						this.stalaImp.Text = d.ToString("F1");
					}
					else
					{
						this.stalaImp.Text = "0";
					}
				}
				else
				{
					// Any other type code is reported together with the input number, and the
					// selection is cleared while the constant text stays as it was.
					this.s = string.Format(this.resManag.GetString("msgDodatkWejscieBlad"), ktore);
					MessageBox.Show(this.s, this.resManag.GetString("program"));
					this.typImp.SelectedIndex = -1;
				}

			}
			catch (Exception ex)
			{
					// Only a warning is shown; fields assigned before the failure keep their new
					// values.
					MessageBox.Show(ex.Message, this.resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}		// nalezy zapisac w buforze wszystkie segmenty, ktore ulegly zmianie
		/// <summary>
		/// Reads segment B1 first, then overwrites it from the form and sends it back. The progress
		/// bar marks each step, and every failure returns the GUI to the disconnected state before
		/// leaving. The read matters because box2dataB1 only updates inputs that have a selected
		/// type, while zapisB1 sends all 16 entries, so untouched inputs go out with whatever
		/// ElfDane holds after the read.
		/// </summary>
		private void buttonZapisB1_Click(object sender, EventArgs e)
		{
			 	this.UstawGuiPolaczono(); 
				if (this.odczytB1() != 0)
				{
					this.UstawGuiNiepolaczono();
					return;
				}
				
this.toolStripProgressBar1.Value = 12;
				
// odczytal wartosci
				if (this.box2dataB1() != 0)
				{
					this.UstawGuiNiepolaczono();
					return ;
				}
				
this.toolStripProgressBar1.Value = 16;
				
if (this.zapisB1() != 0)
				{
					this.UstawGuiNiepolaczono();
					return ;
				}
				
this.toolStripProgressBar1.Value = 20;
				
// informacja o zapisie do liczydla
				 
this.UstawGuiNiepolaczono(); 
				MessageBox.Show(this.resManag.GetString("msgZapisSukces"), this.resManag.GetString("program"));
		}
		
		// zapisuje dane z formatki do struktury przeznaczonej dla dodatkowych wejsc
		private  int box2dataB1()
		{
			try
			{
				double d;
				
				// An input without a selected type is skipped and keeps its current ElfDane
				// values.
				if (this.comboBoxTypImp1.SelectedIndex > -1)
				{
					// Reverses the encoding used by ustawDodatkoweWejscie: 12.5 with type 0
					// becomes 125, and its text "125" is read as hex and stored as 0x125. A value
					// with more decimals than the type allows leaves a fractional part, so the hex
					// parse throws and the method returns 1.
					if (this.comboBoxTypImp1.SelectedIndex == 0 || this.comboBoxTypImp1.SelectedIndex == 2)
					{
						d = Convert.ToDouble(this.textBoxStalaImp1.Text) * 10;
					}
					else
					{
						d = Convert.ToDouble(this.textBoxStalaImp1.Text) * 1000;
					}
					ElfDane.stalaImp1 = Convert.ToInt32(d.ToString(), 16);
					ElfDane.wartosciImp1 = Convert.ToInt32(this.textBoxWartoscImp1.Text);
					ElfDane.RWartoscImp1 = Convert.ToInt32(this.textBoxRWartoscImp1.Text);
					ElfDane.typImp1 = this.comboBoxTypImp1.SelectedIndex;
				}
				if (this.comboBoxTypImp2.SelectedIndex > -1)
				{
					if (this.comboBoxTypImp2.SelectedIndex == 0 || this.comboBoxTypImp2.SelectedIndex == 2)
					{
						d = Convert.ToDouble(this.textBoxStalaImp2.Text) * 10;
					}
					else
					{
						d = Convert.ToDouble(this.textBoxStalaImp2.Text) * 1000;
					}
					ElfDane.stalaImp2 = Convert.ToInt32(d.ToString(), 16);
					ElfDane.wartosciImp2 = Convert.ToInt32(this.textBoxWartoscImp2.Text);
					ElfDane.RWartoscImp2 = Convert.ToInt32(this.textBoxRWartoscImp2.Text);
					ElfDane.typImp2 = this.comboBoxTypImp2.SelectedIndex;
				}
				if (this.comboBoxTypImp3.SelectedIndex > -1)
				{
					if (this.comboBoxTypImp3.SelectedIndex == 0 || this.comboBoxTypImp3.SelectedIndex == 2)
					{
						d = Convert.ToDouble(this.textBoxStalaImp3.Text) * 10;
					}
					else
					{
						d = Convert.ToDouble(this.textBoxStalaImp3.Text) * 1000;
					}
					ElfDane.stalaImp3 = Convert.ToInt32(d.ToString(), 16);
					ElfDane.wartosciImp3 = Convert.ToInt32(this.textBoxWartoscImp3.Text);
					ElfDane.RWartoscImp3 = Convert.ToInt32(this.textBoxRWartoscImp3.Text);
					ElfDane.typImp3 = this.comboBoxTypImp3.SelectedIndex;
				}
				if (this.comboBoxTypImp4.SelectedIndex > -1)
				{
					if (this.comboBoxTypImp4.SelectedIndex == 0 || this.comboBoxTypImp4.SelectedIndex == 2)
					{
						d = Convert.ToDouble(this.textBoxStalaImp4.Text) * 10;
					}
					else
					{
						d = Convert.ToDouble(this.textBoxStalaImp4.Text) * 1000;
					}
					ElfDane.stalaImp4 = Convert.ToInt32(d.ToString(), 16);
					ElfDane.wartosciImp4 = Convert.ToInt32(this.textBoxWartoscImp4.Text);
					ElfDane.RWartoscImp4 = Convert.ToInt32(this.textBoxRWartoscImp4.Text);
					ElfDane.typImp4 = this.comboBoxTypImp4.SelectedIndex;
				}
			}catch (Exception ex)
			{
					// Inputs handled before the failing one are already updated in ElfDane. The
					// caller treats 1 as failure and stops before sending.
					MessageBox.Show(ex.ToString(), this.resManag.GetString("program"));
					return 1;
			}
			return 0;		
		}
		
		private int  zapisB1()
		{
			// Segment layout: entries 0-3 hold the four constants, 4-7 the pulse values, 8-11 the
			// remainders and 12-15 the unit types, each group in input order.
			iSegB1[0] = ElfDane.stalaImp1;
			iSegB1[1] = ElfDane.stalaImp2;
			iSegB1[2] = ElfDane.stalaImp3;
			iSegB1[3] = ElfDane.stalaImp4;
			iSegB1[4] = ElfDane.wartosciImp1;
			iSegB1[5] = ElfDane.wartosciImp2;
			iSegB1[6] = ElfDane.wartosciImp3;
			iSegB1[7] = ElfDane.wartosciImp4;
			iSegB1[8] = ElfDane.RWartoscImp1;
			iSegB1[9] = ElfDane.RWartoscImp2;
			iSegB1[10] = ElfDane.RWartoscImp3;
			iSegB1[11] = ElfDane.RWartoscImp4;
			iSegB1[12] = ElfDane.typImp1;
			iSegB1[13] = ElfDane.typImp2;
			iSegB1[14] = ElfDane.typImp3;
			iSegB1[15] = ElfDane.typImp4;
			
			// Only the B1 buffer is passed and the other segment arguments are null. On failure
			// the library's last error text is appended to the message.
			if (libElfSegmentSend(null, iSegB1, null, null) != 0)
			{
				s = ElfVirtual.OstatniBladBiblioteki;
				MessageBox.Show(this.resManag.GetString("msgZapisBlad") + "\r\n" + s, this.resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return 1;
			}
			return 0;
		}
		
		// przy zmianie typu korpusu - wyswietla jego parametry - dane informacyjne
		private void comboBoxTypKorpusu_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The combo items are filled from typyKorpusu.typy in the same order by
			// buttonOdswiezKorpus_Click, so this index addresses the matching entry. The shared
			// field i holds it.
			i = this.comboBoxTypKorpusu.SelectedIndex;
			if (i > -1)
			{
				// Rows 0-4 of the info grid show the body's parameters. A numeric value of -1 is
				// shown blank, and an empty text is shown as "0".
				this.dataGridViewKorpusInfo.Rows[0].Cells[1].Value = typyKorpusu.typy[i].Wartosc1Litr > -1 ? typyKorpusu.typy[i].Wartosc1Litr.ToString() : "";
				this.dataGridViewKorpusInfo.Rows[1].Cells[1].Value = typyKorpusu.typy[i].StalaImp.Length == 0 ? "0" : typyKorpusu.typy[i].StalaImp;
				this.dataGridViewKorpusInfo.Rows[2].Cells[1].Value = typyKorpusu.typy[i].WartoscImp > -1 ? typyKorpusu.typy[i].WartoscImp.ToString() : "";
				this.dataGridViewKorpusInfo.Rows[3].Cells[1].Value = typyKorpusu.typy[i].WyjscieImpImpObr.Length == 0 ? "0" : typyKorpusu.typy[i].WyjscieImpImpObr;
				this.dataGridViewKorpusInfo.Rows[4].Cells[1].Value = typyKorpusu.typy[i].ProgRozruchu;
								
				// The editable maximum flow box is filled only when ElfDane.wersjaC[0] is above 1.
				// The standard maximum flow box is always filled.
				if (ElfDane.wersjaC[0] > 1)
				{
					this.textBoxFlow1Max.Text = typyKorpusu.typy[i].PrzeplywMaks;
				}
				
				this.textBoxFlow1MaxStand.Text = typyKorpusu.typy[i].PrzeplywMaks;
				
				// The label follows the pulse output choice: option 0 shows the body's
				// WyjscieImpImpObr, option 1 its StalaImp, and anything else shows nothing.
				// comboBoxWyjscieImp_SelectedIndexChanged applies the same rule when the output
				// choice changes.
				if (this.comboBoxWyjscieImp.SelectedIndex == 0)
				{
					this.labelWyjscieImp.Text = typyKorpusu.typy[i].WyjscieImpImpObr;
				}
				else if (this.comboBoxWyjscieImp.SelectedIndex == 1)
				{
					this.labelWyjscieImp.Text = typyKorpusu.typy[i].StalaImp;
				}
				else
				{
					this.labelWyjscieImp.Text = "";
				}
			}
			else
			{
				// With no body selected every derived field is cleared, again touching
				// textBoxFlow1Max only when ElfDane.wersjaC[0] is above 1.
				this.dataGridViewKorpusInfo.Rows[0].Cells[1].Value = "";
				this.dataGridViewKorpusInfo.Rows[1].Cells[1].Value = "";
				this.dataGridViewKorpusInfo.Rows[2].Cells[1].Value = "";
				this.dataGridViewKorpusInfo.Rows[3].Cells[1].Value = "";
				this.dataGridViewKorpusInfo.Rows[4].Cells[1].Value = "";
				
				if (ElfDane.wersjaC[0] > 1)
				{
					this.textBoxFlow1Max.Text = "";
				}
				
				this.textBoxFlow1MaxStand.Text = "";
				this.labelWyjscieImp.Text = "";
			}
		}
		
		// przy zmianie sposobu wyboru wyjscia impulsowego - zmiana informacji o korpusie
		private void comboBoxWyjscieImp_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.comboBoxWyjscieImp.SelectedIndex == 0)
			{
				if (this.comboBoxTypKorpusu.SelectedIndex > -1)
				{
					this.labelWyjscieImp.Text = typyKorpusu.typy[this.comboBoxTypKorpusu.SelectedIndex].WyjscieImpImpObr;
				}
				else
				{
					this.labelWyjscieImp.Text = "";
				}
			}
			else if (this.comboBoxWyjscieImp.SelectedIndex == 1)
			{
				if (this.comboBoxTypKorpusu.SelectedIndex > -1)
				{
					this.labelWyjscieImp.Text = typyKorpusu.typy[this.comboBoxTypKorpusu.SelectedIndex].StalaImp;
				}
				else
				{
					this.labelWyjscieImp.Text = "";
				}
			}
			else
			{
				this.labelWyjscieImp.Text = "";
			}
		}
		/// <summary>
		/// Keystroke filter for the second constant. Types 0 and 2 allow values up to 10000000,
		/// with seven integer digits and one decimal; type 1 allows up to 100000, with five integer
		/// digits and three decimals. The handlers for inputs 1, 3 and 4 further down do the same
		/// for their boxes.
		/// </summary>
		private void textBoxStalaImp2_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (this.comboBoxTypImp2.SelectedIndex == 0 || this.comboBoxTypImp2.SelectedIndex == 2)
			{
				this.kontrolaStalaImp(2, 10000000, e);
			}
			else
			{
				this.kontrolaStalaImp(2, 100000, e);
			}
		}

		/// <summary>
		/// Decides for one keystroke whether the constant box of input ktora accepts it, rejecting
		/// the key by setting e.Handled. Only digits, control keys and a single ',' pass. The
		/// decimal part is capped at one digit for types 0 and 2 and three for type 1, and a digit
		/// is refused if the resulting number would exceed limit.
		/// </summary>
		private void kontrolaStalaImp(int ktora, int limit, KeyPressEventArgs e)
		{
			int przecinek;
			switch (ktora)
			{
				case 1:
					this.typImp = this.comboBoxTypImp1;
					this.stalaImp = this.textBoxStalaImp1;
					break;
				case 2:
					this.typImp = this.comboBoxTypImp2;
					this.stalaImp = this.textBoxStalaImp2;
					break;
				case 3:
					this.typImp = this.comboBoxTypImp3;
					this.stalaImp = this.textBoxStalaImp3;
					break;
				case 4:
					this.typImp = this.comboBoxTypImp4;
					this.stalaImp = this.textBoxStalaImp4;
					break;
				default:
					this.typImp = this.comboBoxTypImp2;
					this.stalaImp = this.textBoxStalaImp2;
					break;
			}
			// obsluga cyfr i przecinka dla pol numerycznych
			// patrzymy czy juz wystepuje w polu wartosci liczbowej przecinek
			przecinek = this.stalaImp.Text.IndexOf(',');

			// The caret position is kept in the shared field i, because the checks below depend on
			// where the key would be inserted.
			i = this.stalaImp.SelectionStart;
			// sprawdzenie czy to nie przecinek,
			// jak nie przecinek to kontrola czy cyfra lub klawisze kontrolne: cofij,del
			// jak przecinek to sprawdzenie czy w stalaImp juz przecinka nie bylo
			if (e.KeyChar == ',')
			{
				if (przecinek != -1)
				{
					e.Handled = true;
					return;
				}
				// A comma is refused when more than 7 characters (types 0 and 2) or more than 5
				// (type 1) precede the caret, keeping the integer part within the allowed digits.
				if (((this.typImp.SelectedIndex == 0 || this.typImp.SelectedIndex == 2) && i > 7) || (this.typImp.SelectedIndex == 1 && i > 5))
				{
					e.Handled = true;
				}
				return;
			}
			
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
			{
				e.Handled = true;
				return;
			}
			
			// sprawdzenie czy nie numer liczby po przecinku nie jest wiekszy
			// niz 9
			if (przecinek != -1)
			{
				// Only keys typed after the comma count here. With "12,5", type 0 and the caret
				// past the comma, another digit is blocked, while a digit typed before the comma
				// still passes this check. Control keys such as backspace always stay allowed.
				if ((this.typImp.SelectedIndex == 0 && this.stalaImp.Text.Substring(przecinek + 1).Length >= 1 && i > przecinek) ||
				    	(this.typImp.SelectedIndex == 1 && this.stalaImp.Text.Substring(przecinek + 1).Length >= 3 && i > przecinek) ||
				    	(this.typImp.SelectedIndex == 2 && this.stalaImp.Text.Substring(przecinek + 1).Length >= 1 && i > przecinek))
				{
					// blokuje wprowadzenie
					if (char.IsControl(e.KeyChar))
					{
						return;
					}
					e.Handled = true;
				}
			}
			
			// zdefiniowanie limitu wartosci
			// dodawanie do aktualnego tekstu, bo ten nie jest aktualny to klawisza
			// po jego kliknieciu
			if (char.IsDigit(e.KeyChar))
			{
				// KeyPress runs before the text changes, so the digit is inserted at the caret to
				// test the would-be value. For example, "9999999" plus a trailing 9 gives
				// 99999999, which is above 10000000 and is refused.
				s = this.stalaImp.Text;
				s = s.Insert(this.stalaImp.SelectionStart, e.KeyChar.ToString());
				// When text is selected the typed digit replaces the selection, so the inserted
				// string would not match the result and the limit check is skipped.
				if (double.Parse(s) > limit && this.stalaImp.SelectionLength == 0)
				{
					e.Handled = true;
				}
			}
		}
		
		// po zmianie wartosci pola stalej impulsowej dla drugiego wejscia dodatkowego
		private void textBoxStalaImp2_TextChanged(object sender, EventArgs e)
		{
			// Nothing is recomputed until a unit type is chosen, because the formula depends on
			// it.
			if (this.comboBoxTypImp2.SelectedIndex != -1)
			{
				this.zmienDodatkoweWejscia(2);
			}
		}
		
		// oblicza wartosc impuls./litr i jej reszte
		// i zapisuje w odpowiednim miejscu formatki
		// procedura dynamiczna - reaguje na zmianu pola stalaImp i pola emnu typImp
		// parametr ktore okresla ktorego wejscia dotyczy procedura (1-4)
		private void zmienDodatkoweWejscia(int ktore)
		{
			switch (ktore)
			{
				case 1:
					this.stalaImp = this.textBoxStalaImp1;
					this.wartoscImp = this.textBoxWartoscImp1;
					this.rWartoscImp = this.textBoxRWartoscImp1;
					this.typImp = this.comboBoxTypImp1;
					break;
				case 2:
					this.stalaImp = this.textBoxStalaImp2;
					this.wartoscImp = this.textBoxWartoscImp2;
					this.rWartoscImp = this.textBoxRWartoscImp2;
					this.typImp = this.comboBoxTypImp2;
					break;
				case 3:
					this.stalaImp = this.textBoxStalaImp3;
					this.wartoscImp = this.textBoxWartoscImp3;
					this.rWartoscImp = this.textBoxRWartoscImp3;
					this.typImp = this.comboBoxTypImp3;
					break;
				case 4:
					this.stalaImp = this.textBoxStalaImp4;
					this.wartoscImp = this.textBoxWartoscImp4;
					this.rWartoscImp = this.textBoxRWartoscImp4;
					this.typImp = this.comboBoxTypImp4;
					break;
				default:
					this.stalaImp = this.textBoxStalaImp2;
					this.wartoscImp = this.textBoxWartoscImp2;
					this.rWartoscImp = this.textBoxRWartoscImp2;
					this.typImp = this.comboBoxTypImp2;
					break;
			}
			
			// sprawdzenie, czy cos wpisano w polu stalej impulsowej
			if (this.stalaImp.TextLength == 0 || this.stalaImp.Text.Equals(","))
			{
				// An empty box or a lone comma cannot be parsed, so the derived fields are cleared
				// instead of raising an error.
				this.wartoscImp.Text = "";
				this.rWartoscImp.Text = "";
				return;
			}
			
			try
			{
				// The constant is parsed with the current culture, and the key filter admits only
				// ',' as separator. Type 0 uses the constant as it is, type 1 its reciprocal, and
				// type 2 1000 divided by it, and j takes the integer part. For example, type 1
				// with 8 gives x = 0.125 and j = 0. A zero constant yields 0 instead of a division
				// by zero.
				x = Convert.ToDouble(this.stalaImp.Text);
				// wybor wzoru do wyliczenia wartosci impulsow
				if (x == 0)
				{
					j = 0;
				}
				else if (this.typImp.SelectedIndex == 0)
				{
					j = (int)x;
				}
				else if (this.typImp.SelectedIndex == 1)
				{
					x = 1 / x;
					j = (int)x;
				}
				else if (this.typImp.SelectedIndex == 2)
				{
					x = 1 / x;
					x = x * 1000;
					j = (int)x;
				}
				
				// formatowanie wyjscia - wartosc liczbowa i czesc ulamkowa przedstawiana
				// jako liczba calkowita 32 bit
				this.wartoscImp.Text = j.ToString();
				// The fractional part is turned into digits. With f8, 0.125 formats as
				// "0,12500000"; dropping the first two characters leaves "12500000". Leading zeros
				// are then stripped, so 0.05 gives "5000000", and an exact integer gives "0".
				x = x - j;
				if (x == 0)
				{
					s = "0";
				}
				else
				{
					s = x.ToString("f8").Substring(2).TrimStart('0');
				}
				this.rWartoscImp.Text = s;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, this.resManag.GetString("program"));
			}
		}
		
		// przy wyborze jednostki wartosci stalej impulsowej dla drugiego
		// wejscia dodatkowego
		private void comboBoxTypImp2_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.zmienTypImpDodatWejscia(2);
		}
		
		/// <summary>
		/// Runs when an input's unit type changes. It sets the unit texts, divides the constant by
		/// 10 until it fits the type's range, and rewrites it with that type's decimals. If the
		/// rewritten text equals the current one, setting Text would not change the box, so
		/// zmienDodatkoweWejscia is called directly to recompute with the new type. Otherwise the
		/// text change itself triggers the recompute through the box's TextChanged handler.
		/// </summary>
		private void zmienTypImpDodatWejscia(int ktore)
		{
			Label labelTyp;
			TextBox jednImp;
			switch (ktore)
			{
				case 1:
					this.stalaImp = this.textBoxStalaImp1;
					this.wartoscImp = this.textBoxWartoscImp1;
					this.rWartoscImp = this.textBoxRWartoscImp1;
					this.typImp = this.comboBoxTypImp1;
					labelTyp = this.labelStalaImp1J;
					jednImp = this.textBoxJednImp1;
					break;
				case 2:
					this.stalaImp = this.textBoxStalaImp2;
					this.wartoscImp = this.textBoxWartoscImp2;
					this.rWartoscImp = this.textBoxRWartoscImp2;
					this.typImp = this.comboBoxTypImp2;
					labelTyp = this.labelStalaImp2J;
					jednImp = this.textBoxJednImp2;
					break;
				case 3:
					this.stalaImp = this.textBoxStalaImp3;
					this.wartoscImp = this.textBoxWartoscImp3;
					this.rWartoscImp = this.textBoxRWartoscImp3;
					this.typImp = this.comboBoxTypImp3;
					labelTyp = this.labelStalaImp3J;
					jednImp = this.textBoxJednImp3;
					break;
				case 4:
					this.stalaImp = this.textBoxStalaImp4;
					this.wartoscImp = this.textBoxWartoscImp4;
					this.rWartoscImp = this.textBoxRWartoscImp4;
					this.typImp = this.comboBoxTypImp4;
					labelTyp = this.labelStalaImp4J;
					jednImp = this.textBoxJednImp4;
					break;
				default:
					this.stalaImp = this.textBoxStalaImp2;
					this.wartoscImp = this.textBoxWartoscImp2;
					this.rWartoscImp = this.textBoxRWartoscImp2;
					this.typImp = this.comboBoxTypImp2;
					labelTyp = this.labelStalaImp2J;
					jednImp = this.textBoxJednImp2;
					break;
			}
			
			// jezeli <> wartosc stala impulsowa z typu licznika bez zmieniania wartosci liczbowej
			// zmiana na to co wybraliswmy jest na stala impulsowa
			if (this.typImp.SelectedIndex == 0)
			{    // l / imp
				jednImp.Text = "l/imp [xxxxxxx.y]";
				labelTyp.Text = "l/imp";
				if (this.stalaImp.TextLength != 0 && this.stalaImp.Text.CompareTo(",") != 0)
				{
					try
					{
						x = Convert.ToDouble(this.stalaImp.Text);
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message, this.resManag.GetString("program"));
						return;
					}
					// For example, 123456789 becomes 12345678.9 and then 1234567.89, and is shown
					// as "1234567,9".
					while (x > 9999999.9)
					{
						x = x / 10;
					}
					
					if (x.ToString("F1") == this.stalaImp.Text)
					{
						// wartosc jest dopuszczalna - ale nie wpisana
						// wpisuje wartosc dopuszczalna
						this.zmienDodatkoweWejscia(ktore);
						return;
					}
					this.stalaImp.Text = x.ToString("F1");
					return;
				}
			}
			else if (this.typImp.SelectedIndex == 1)
			{ // imp / l
				jednImp.Text = "imp/l [xxxxx.yyy]";
				labelTyp.Text = "imp/l";
				if (this.stalaImp.TextLength != 0 && this.stalaImp.Text.CompareTo(",") != 0)
				{
					try
					{
						x = Convert.ToDouble(this.stalaImp.Text);
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message, this.resManag.GetString("program"));
						return;
					}
					// Type 1 allows five integer digits, so 1234567.8 is divided twice to
					// 12345.678 and shown as "12345,678".
					while (x > 99999.999)
					{
						x = x / 10;
					}
					if (x.ToString("F3") == this.stalaImp.Text)
					{
						// wartosc jest dopuszczalna - ale nie wpisana
						// wpisuje wartosc dopuszczalna
						this.zmienDodatkoweWejscia(ktore);
						return;
					}
					this.stalaImp.Text = x.ToString("F3");
					return;
				}
			}
			else
			{  // imp / kWh
				jednImp.Text = "imp/kWh [xxxxxxx.y]";
				labelTyp.Text = "imp/kWh";
				if (this.stalaImp.TextLength != 0 && this.stalaImp.Text.CompareTo(",") != 0)
				{
					try
					{
						x = Convert.ToDouble(this.stalaImp.Text);
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message, this.resManag.GetString("program"));
						return;
					}
					while (x > 9999999.9)
					{
						x = x / 10;
					}
					if (x != 0)
					{
						if (x.ToString("F1") == this.stalaImp.Text)
						{
							// wartosc jest dopuszczalna - ale nie wpisana
							// wpisuje wartosc dopuszczalna
							this.zmienDodatkoweWejscia(ktore);
							return;
						}
						this.stalaImp.Text = x.ToString("F1");
						return;
					}
					// A zero constant with type 2 is written as "0,0".
					this.stalaImp.Text = "0,0";
				}
			}
		}
		
		// przy wyborze jednostki wartosci stalej impulsowej dla pierwszego
		// wejscia dodatkowego
		private void comboBoxTypImp1_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.zmienTypImpDodatWejscia(1);
		}
		
		// po zmianie wartosci pola stalej impulsowej dla pierwszego wejscia dodatkowego
		private void textBoxStalaImp1_TextChanged(object sender, EventArgs e)
		{
			if (this.comboBoxTypImp1.SelectedIndex != -1)
			{
				this.zmienDodatkoweWejscia(1);
			}
		}
		
		// przy wyborze jednostki wartosci stalej impulsowej dla trzeciego
		// wejscia dodatkowego
		private void comboBoxTypImp3_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.zmienTypImpDodatWejscia(3);
		}
		
		// po zmianie wartosci pola stalej impulsowej dla trzeciego wejscia dodatkowego
		private void textBoxStalaImp3_TextChanged(object sender, EventArgs e)
		{
			if (this.comboBoxTypImp3.SelectedIndex != -1)
			{
				this.zmienDodatkoweWejscia(3);
			}
		}
		
		// przy wyborze jednostki wartosci stalej impulsowej dla czwartego
		// wejscia dodatkowego
		private void comboBoxTypImp4_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.zmienTypImpDodatWejscia(4);
		}
		
		// po zmianie wartosci pola stalej impulsowej dla czwartego wejscia dodatkowego
		private void textBoxStalaImp4_TextChanged(object sender, EventArgs e)
		{
			if (this.comboBoxTypImp4.SelectedIndex != -1)
			{
				this.zmienDodatkoweWejscia(4);
			}
		}
		
		private void textBoxStalaImp1_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (this.comboBoxTypImp1.SelectedIndex == 0 || this.comboBoxTypImp1.SelectedIndex == 2)
			{
				this.kontrolaStalaImp(1, 10000000, e);
			}
			else
			{
				this.kontrolaStalaImp(1, 100000, e);
			}
		}

		private void textBoxStalaImp3_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (this.comboBoxTypImp3.SelectedIndex == 0 || this.comboBoxTypImp3.SelectedIndex == 2)
			{
				this.kontrolaStalaImp(3, 10000000, e);
			}
			else
			{
				this.kontrolaStalaImp(3, 100000, e);
			}
		}
		
		private void textBoxStalaImp4_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (this.comboBoxTypImp4.SelectedIndex == 0 || this.comboBoxTypImp4.SelectedIndex == 2)
			{
				this.kontrolaStalaImp(4, 10000000, e);
			}
			else
			{
				this.kontrolaStalaImp(4, 100000, e);
			}
		}

		/// <summary>
		/// Reloads body types from korpusy.xml and refills the combo in the list's order. The
		/// previous selection index is kept only if it still exists. Setting SelectedIndex raises
		/// SelectedIndexChanged, so the info grid follows the reloaded data.
		/// </summary>
		private void buttonOdswiezKorpus_Click(object sender, EventArgs e)
		{
			typyKorpusu.wczytajTypy("korpusy.xml");
			j = this.comboBoxTypKorpusu.SelectedIndex;
			this.comboBoxTypKorpusu.Items.Clear();
			for (i = 0; i < typyKorpusu.typy.Count; i++)
			{
				this.comboBoxTypKorpusu.Items.Add(typyKorpusu.typy[i].TypNazwa);
			}
			this.comboBoxTypKorpusu.SelectedIndex = j < this.comboBoxTypKorpusu.Items.Count ? j : -1;
		}
		
		/// <summary>
		/// Rebuilds the pulse output list for the new heat unit while keeping the user's choice.
		/// The inactive entry is always last, so its index is 5 or 8 depending on the cooling
		/// entries, and it is restored by value. Any other choice is restored by index, because
		/// positions 0-7 hold the same slot for every unit. A local i is used here, leaving the
		/// shared field untouched.
		/// </summary>
		private void comboBoxJednCiepla_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((string)this.comboBoxWyjscieImp.SelectedItem == "nieaktywne")
			{   // nie aktywne
				object o = this.comboBoxWyjscieImp.SelectedItem;
				this.OdswiezImpulsowe();
				this.comboBoxWyjscieImp.SelectedItem = o;
			}
			else
			{  // gdy cokolwiek jest zaznaczone
				int i = this.comboBoxWyjscieImp.SelectedIndex;
				this.OdswiezImpulsowe();
				this.comboBoxWyjscieImp.SelectedIndex = i;
			}
		}
		
		// odswieza combo box zawierajacy wybory dla wyjscia impulsowego
		private void OdswiezImpulsowe()
		{
			// The list has a fixed order. Entries 0 and 1 come from resources, and 2-4 are the
			// three heat pulse weights. Entries 5-7 repeat the weights for cooling, only when the
			// cooling register is active and the comboBoxTypII index is at most 1. The inactive
			// entry is appended last.
			this.comboBoxWyjscieImp.Items.Clear();
			this.comboBoxWyjscieImp.Items.Add(this.resManag.GetString("paramWyjscieImpImpObr"));
			this.comboBoxWyjscieImp.Items.Add(this.resManag.GetString("paramWyjscieImpSzybkie"));
			if (this.comboBoxJednCiepla.SelectedIndex == 0)
			{           // ee = "kWh"
				this.comboBoxWyjscieImp.Items.Insert(2, "0,1 kWh/imp" + " (" + this.resManag.GetString("paramCieplo") + ")");
				this.comboBoxWyjscieImp.Items.Insert(3, "0,01 kWh/imp" + " (" + this.resManag.GetString("paramCieplo") + ")");
				this.comboBoxWyjscieImp.Items.Insert(4, "1,0 kWh/imp" + " (" + this.resManag.GetString("paramCieplo") + ")" );
				// jezeli istnieje rejestr chlodu dopisuje jego pozycje - na koncu
				// nie zmianiac wczesniejszych ustawien
				if (ElfDane.czyRejestrChloduAktywny && this.comboBoxTypII.SelectedIndex <= 1)
				{
					this.comboBoxWyjscieImp.Items.Insert(5, "0,1 kWh/imp" + " (" + this.resManag.GetString("paramChlod") + ")");
					this.comboBoxWyjscieImp.Items.Insert(6, "0,01 kWh/imp" + " (" + this.resManag.GetString("paramChlod") + ")");
					this.comboBoxWyjscieImp.Items.Insert(7, "1,0 kWh/imp" + " (" + this.resManag.GetString("paramChlod") + ")");
				}
			}
			else
			{ // skrocona nazwa jednostki, wyswietlana na GUI
				// Heat unit index 1 means GJ and any other non-zero index means Gcal. Both get
				// smaller weights than kWh.
				this.s = this.comboBoxJednCiepla.SelectedIndex == 1 ? "GJ" : "Gcal";
				this.comboBoxWyjscieImp.Items.Insert(2, "0,001 " + this.s + "/imp (" + this.resManag.GetString("paramCieplo") + ")");
				this.comboBoxWyjscieImp.Items.Insert(3, "0,0001 " + this.s + "/imp (" + this.resManag.GetString("paramCieplo") + ")");
				this.comboBoxWyjscieImp.Items.Insert(4, "0,01 " + this.s + "/imp (" + this.resManag.GetString("paramCieplo") + ")");
				// jezeli istnieje rejestr chlodu dopisuje jego pozycje - na koncu
				// nie zmianiac wczesniejszych ustawien
				if (ElfDane.czyRejestrChloduAktywny && this.comboBoxTypII.SelectedIndex <= 1)
				{
					this.comboBoxWyjscieImp.Items.Insert(5, "0,001 " + this.s + "/imp (" + this.resManag.GetString("paramChlod") + ")");
					this.comboBoxWyjscieImp.Items.Insert(6, "0,0001 " + this.s + "/imp (" + this.resManag.GetString("paramChlod") + ")");
					this.comboBoxWyjscieImp.Items.Insert(7, "0,01 "+ this.s + "/imp (" + this.resManag.GetString("paramChlod") + ")");
				}
			}
			this.comboBoxWyjscieImp.Items.Add(	this.resManag.GetString("paramWyjscieImpNieAkt"));
		}
		/// <summary>
		/// Sends the selected body's standard flow table to the device as calibration.
		/// ElfDane.flowTable is set before the send, so it holds that table even when the send
		/// fails.
		/// </summary>
		private void wyślijStandardoweToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.comboBoxTypKorpusu.SelectedIndex == -1)
			{
				MessageBox.Show(this.resManag.GetString("msgKalibracjaWybierz"), this.resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			else
			{
				ElfDane.flowTable = typyKorpusu.typy[this.comboBoxTypKorpusu.SelectedIndex].PrzeplywTab;
				if (libElfCalibSendTab(ElfDane.flowTable) != 0)
				{
					MessageBox.Show(this.resManag.GetString("msgKalibracjaNastawy"), this.resManag.GetString("program"));
					return;
				}
				MessageBox.Show(this.resManag.GetString("msgKalibracjaZapisSukces"), this.resManag.GetString("program"));
			}

		}

		/// <summary>
		/// Reads the device calibration table into a fresh 416-entry buffer, and h receives the
		/// number of entries to inspect. One message is shown when any of the first h entries
		/// differs from the first. The other is shown when all are equal, which includes h of 0 or
		/// 1.
		/// </summary>
		private void sprawdźToolStripMenuItem_Click(object sender, EventArgs e)
		{
			short h;
			iTab = new int[416];
			if (libElfCalibRecvTab(iTab, out h) != 0){
                MessageBox.Show(this.resManag.GetString("msgKalibracjaOdczytBlad"), this.resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
			j = iTab[0];
			
			for (i = 1; i < h; i++)
			{
                if (j != iTab[i]){
                    MessageBox.Show(this.resManag.GetString("msgKalibracjaLicznik"), this.resManag.GetString("program"));
                    return;
                }
            }
			
			MessageBox.Show(this.resManag.GetString("msgKalibracjaLicznikNie"), this.resManag.GetString("program"));
		}

		/// <summary>
		/// Follows the same connect, read, display and disconnect sequence as writing B1, with
		/// progress steps 8 and 10.
		/// </summary>
		private void buttonOdczytPozostale_Click(object sender, EventArgs e)
		{
			 	 this.UstawGuiPolaczono(); 
				if (this.odczytPozostale() != 0)
				{ 
					this.UstawGuiNiepolaczono();
					return ;
				}
				
this.toolStripProgressBar1.Value = 8;
				this.data2boxPozostale();
				
this.toolStripProgressBar1.Value = 10;
				
this.UstawGuiNiepolaczono();
				MessageBox.Show(this.resManag.GetString("msgOdczytSukces"), this.resManag.GetString("program"));
		}
		// odczyt rejestrow odnosnie parametrow pozostalych
		// jak: predkosc transmisji, parzystosc, nr siecioway
		private int odczytPozostale()
		{
			// Only the third segment buffer is requested; on failure ElfDane is left unchanged.
			if (libElfSegmentRecv(null, null, iSegB2, null) != 0)
			{
				s = ElfVirtual.OstatniBladBiblioteki;
				MessageBox.Show(this.resManag.GetString("msgOdczytBlad2") + "\r\n" + s, this.resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return 1;
			}
			// The low byte of entry 7 carries the speed and parity settings, decoded by
			// ElfDane.pobierzPredkoscParzystosc.
			ElfDane.pobierzPredkoscParzystosc((byte)iSegB2[7]);
			ElfDane.nrSieciowy = iSegB2[8];
			ElfDane.err42h10C = iSegB2[0];
			ElfDane.czas42h = iSegB2[1];
			// The user number spans two entries: entry 2 gives the low part and the low 16 bits of
			// entry 15 the high part. For example, 0x1234 and 1 give 0x11234 = 70196.
			ElfDane.nrUzytkownika = iSegB2[2] + (((int)iSegB2[15] & 0x0000FFFF) << 16);
			if (iSegB2[14] < 0 || iSegB2[14] > 10)
			{
				// Pulse output codes outside 0-10 are replaced by 10.
				ElfDane.wyjscieImp = 10;
			}
			else
			{
				ElfDane.wyjscieImp = iSegB2[14];
			}
			
			return 0;
		}
		
		// odczyta podstawowe parametry rejestru chlodu
		// zwraca int = 0 - success, 1 - blad segmentrecv, 2 - blad req_ver 43h
		// jezeli zwróci 3 to sprzęt nie obsługuje rejestrów chłodu !!!!
		private  int odczytChlod()
		{
			// The version is read first; if that fails, neither the capability check nor the
			// segment read runs. Result 3 is returned without showing any message.
			if (this.ustawWersje() != 0)
			{
				s = ElfVirtual.OstatniBladBiblioteki;
				MessageBox.Show(this.resManag.GetString("msgOdczytBlad") + "\r\n" + s, this.resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return 2;
			}
			if (!this.czyObslugujeRejestrChlodu())
			{
				return 3;
			}
			// Only the fourth segment buffer is requested.
			if (libElfSegmentRecv(null, null, null, this.iSegment) != 0)
			{
				s = ElfVirtual.OstatniBladBiblioteki;
				MessageBox.Show(this.resManag.GetString("msgOdczytBlad2") + "\r\n" + s, this.resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return 1;
			}
			// test ustawien dla zaznaczania rejestru chlodu
			if (this.iSegment[1] == 0)
			{
				ElfDane.czyRejestrChloduAktywny = false;
			}
			else
			{
				ElfDane.czyRejestrChloduAktywny = true;
			}
			// Entry 2 holds the threshold in tenths, so 25 becomes 2.5. Entry 0 is stored as
			// TypII.
			ElfDane.progPomiaruChlodu = (decimal)this.iSegment[2] / 10;
			ElfDane.TypII = this.iSegment[0];

			return 0;
		}
	}
}
