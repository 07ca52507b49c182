/*
 * Moves device parameters between the form's controls, the ElfDane model and the integer register
 * arrays iSegA and iSegB2 that the libElf calls exchange, and sets the form up at load. Reading
 * runs odczytA, which unpacks the arrays into ElfDane, then data2boxA, which shows ElfDane in the
 * controls; writing runs box2dataA, which copies the controls into ElfDane, then zapisA, which
 * packs and sends the arrays. The fields s, i, j and x are shared scratch values across methods,
 * and ElfDane.wersjaC and wersjaR (passed to libElfVersionNrRecv by ustawWersje) choose between
 * version-dependent branches. Elfik_Load reads the configuration, enables or disables tabs,
 * buttons and menu items from it, builds option lists, configures the port and refreshes every GUI
 * section.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace ElfSerwis
{
	public partial class ElfSerwis : Form
	{
		/// <summary>
		/// Limits what Elfik_Load's deserializer may create to types from the assembly holding
		/// KonfiguracjaElfSerwis or from "mscorlib"; any other assembly throws, which Elfik_Load
		/// catches and answers with a fresh configuration.
		/// </summary>
		private sealed class KonfiguracjaBinder : System.Runtime.Serialization.SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// AssemblyName parses the full display name, so version, culture and key parts do
				// not affect the comparison; "mscorlib, Version=..., Culture=neutral" yields
				// "mscorlib".
				string nazwaZestawu = new AssemblyName(assemblyName).Name;
				if (nazwaZestawu != typeof(KonfiguracjaElfSerwis).Assembly.GetName().Name && nazwaZestawu != "mscorlib")
				{
					throw new System.Runtime.Serialization.SerializationException(typeName);
				}
				// throwOnError is true, so a type that cannot be resolved throws instead of
				// returning null.
				return Type.GetType(typeName + ", " + assemblyName, true);
			}
		}

		/// <summary>
		/// Copies the controls into ElfDane ahead of zapisA; returns 1 after a message when the
		/// heat unit or TypII is not selected, else 0. An early return leaves ElfDane partly
		/// updated (JednCiepla is already set when the TypII check fails), and number parsing has
		/// no catch, so bad text throws to the caller.
		/// </summary>
		private int box2dataA()
		{
			if (comboBoxJednCiepla.SelectedIndex > -1)
			{
				ElfDane.JednCiepla = comboBoxJednCiepla.SelectedIndex;
			}
			else
			{
				MessageBox.Show(resManag.GetString("msgKorpusJednCiepla"), resManag.GetString("program"));
				return 1;
			}

			// Combo indexes 0 to 3 map to the codes 17, 18, 33 and 34; data2boxA maps them back
			// with the inverse switch, so both tables must change together.
			if (comboBoxTypII.SelectedIndex == 0)
			{
				ElfDane.TypII = 17;
			}
			else if (comboBoxTypII.SelectedIndex == 1)
			{
				ElfDane.TypII = 18;
			}
			else if (comboBoxTypII.SelectedIndex == 2)
			{
				ElfDane.TypII = 33;
			}
			else if (comboBoxTypII.SelectedIndex == 3)
			{
				ElfDane.TypII = 34;
			}
			else
			{
				MessageBox.Show(resManag.GetString("msgKorpusTypIIWybor"), resManag.GetString("program"));
				return 1;
			}

			// With no type selected these fields keep their earlier values; zapisA likewise skips
			// iSegA[0..3] when the index is -1.
			if (comboBoxTypKorpusu.SelectedIndex > -1)
			{
				ElfDane.wartosc1Litr = typyKorpusu.typy[comboBoxTypKorpusu.SelectedIndex].Wartosc1Litr;
				// Integer division drops the remainder, e.g. 12345 becomes 123.
				ElfDane.wartosc001Litr = ElfDane.wartosc1Litr / 100;
				// An empty StalaImp string is stored as 0; otherwise it is parsed under the
				// current culture.
				if (typyKorpusu.typy[comboBoxTypKorpusu.SelectedIndex].StalaImp.Length == 0)
				{
					ElfDane.stalaImp = 0;
				}
				else
				{
					ElfDane.stalaImp = Convert.ToDouble(typyKorpusu.typy[comboBoxTypKorpusu.SelectedIndex].StalaImp);
				}
				ElfDane.wartoscImp = typyKorpusu.typy[comboBoxTypKorpusu.SelectedIndex].WartoscImp;
				// ProgRozruchu is taken from the table only when wersjaC[0] > 1; older versions
				// keep the previous value.
				if (ElfDane.wersjaC[0] > 1)
				{
					ElfDane.progRozruchu = typyKorpusu.typy[comboBoxTypKorpusu.SelectedIndex].ProgRozruchu;
				}
			}

			ElfDane.flow1Max = Convert.ToInt32(textBoxFlow1Max.Text);

			// The factory number is typed as hex, e.g. "0000001A" gives 26; data2boxA writes it
			// back padded to eight hex digits.
			ElfDane.nrFabr = Convert.ToInt32(textBoxNrFabr.Text, 16);

			// The box shows the value divided by 1000, so "1.250" is stored as 1250; zapisA rounds
			// it to an integer.
			ElfDane.nieczuloscDT = Convert.ToDouble(textBoxNieczuloscDT.Text) * 1000;

			if (comboBoxWyjscieImp.SelectedItem == null)
			{
				// pozostaje wartosc odczytana z urzadzenia
			}
			else if (comboBoxWyjscieImp.SelectedItem.ToString() == "nieaktywne")
			{
				// "nieaktywne" is stored as 10, the value data2boxA turns back into that item;
				// every other item stores its index.
				ElfDane.wyjscieImp = 10;
			}
			else
			{
				ElfDane.wyjscieImp = comboBoxWyjscieImp.SelectedIndex;
			}

			return 0;
		}

		/// <summary>
		/// Unlocks editing of the parameters when zworka is true; data2boxA also passes true when
		/// nrFabr is 0. The recommended maximum flow label and box are shown only when wersjaC[0]
		/// &lt;= 1.
		/// </summary>
		private void kontrolkiParametryZapisKorpusuZworka(bool zworka)
		{
			comboBoxTypKorpusu.Enabled = zworka;
			textBoxFlow1Max.ReadOnly = !zworka;
			comboBoxTypII.Enabled = zworka;
			comboBoxJednCiepla.Enabled = zworka;
			textBoxNrFabr.ReadOnly = !zworka;
			textBoxNieczuloscDT.ReadOnly = !zworka;

			if (ElfDane.wersjaC[0] > 1)
			{
				lZalecanyPrzepMaks.Visible = false;
				textBoxFlow1MaxStand.Visible = false;
				label43.Visible = false;
			}
			else
			{
				lZalecanyPrzepMaks.Visible = true;
				textBoxFlow1MaxStand.Visible = true;
				label43.Visible = true;
			}
		}

		/// <summary>
		/// coZapisac selects what to show: 2 skips the impulse output part, 1 skips the parameter
		/// part, any other value shows both. Returns 1 when all four values tested below are -1,
		/// leaving no type selected, else 0.
		/// </summary>
		private int data2boxA(int coZapisac)
		{
			if (coZapisac != 2) // nie I segment magnetyczny
			{
				OdswiezImpulsowe();
				// Values below 8 are used directly as the index and 10 selects "nieaktywne";
				// others give a warning and clear the selection.
				if (ElfDane.wyjscieImp < 8)
				{
					comboBoxWyjscieImp.SelectedIndex = ElfDane.wyjscieImp;
				}
				else if (ElfDane.wyjscieImp == 10)
				{
					comboBoxWyjscieImp.SelectedItem = "nieaktywne";
				}
				else
				{
					MessageBox.Show(resManag.GetString("msgKorpusWyjscieImp"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					comboBoxWyjscieImp.SelectedIndex = -1;
				}
			} // koniec: if (coZapisac != 2) // nie I segment magnetyczny
			if (coZapisac != 1) // nie II segment magnetyczny
			{

				// An out-of-range JednCiepla only warns and keeps whatever was selected before.
				if ((ElfDane.JednCiepla >= comboBoxJednCiepla.Items.Count) || (ElfDane.JednCiepla < 0))
				{
					MessageBox.Show(resManag.GetString("msgKorpusJednostkaCieplaBlad"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					comboBoxJednCiepla.SelectedIndex = ElfDane.JednCiepla;
				}
				textBoxFlow1Max.Text = Convert.ToString(ElfDane.flow1Max);

				if (ElfDane.wersjaC[0] > 1)
				{
					lPrzepMaks.Text = resManag.GetString("paramPrzeplywNominalny");
					label8.Text = "l/h";
				}
				else
				{
					lPrzepMaks.Text = resManag.GetString("paramPrzeplywMaks");
					label8.Text = "l/h (0 - 5500)";
				}

				switch (ElfDane.TypII)
				{
					case 17:
						comboBoxTypII.SelectedIndex = 0;
						break;
					case 18:
						comboBoxTypII.SelectedIndex = 1;
						break;
					case 33:
						comboBoxTypII.SelectedIndex = 2;
						break;
					case 34:
						comboBoxTypII.SelectedIndex = 3;
						break;
					default:
						MessageBox.Show(resManag.GetString("msgKorpusTypII"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						comboBoxTypII.SelectedIndex = -1;
						break;
				}

				// Convert.ToString with base 16 gives lowercase digits, so 26 shows as "0000001a".
				textBoxNrFabr.Text = Convert.ToString(ElfDane.nrFabr, 16).PadLeft(8, '0');
				// Editing is unlocked for nrFabr 0, matching odczytA, which sets zworka true in
				// that case.
				kontrolkiParametryZapisKorpusuZworka((ElfDane.nrFabr == 0) || ElfDane.zworka);
				textBoxNieczuloscDT.Text = (ElfDane.nieczuloscDT / 1000).ToString("f3");

				if ((ElfDane.wersjaC[0] <= 1) && (ElfDane.wersjaR[0] <= 9))
				{
					gbKorpus.Text = resManag.GetString("gbKorpusOdczytZworka");
				}
				else
				{
					gbKorpus.Text = resManag.GetString("gbKorpus");
				}

				// The all -1 case is produced by odczytA when the arrays hold -1, with stalaImp
				// set to -1 when iSegA[2] is -1.
				if ((ElfDane.wartosc1Litr == -1) && (ElfDane.wartosc001Litr == -1) && (ElfDane.stalaImp == -1) && (ElfDane.wartoscImp == -1))
				{
					comboBoxTypKorpusu.SelectedIndex = -1;
					return 1;
				}

				// stalaImp is compared as "f3" text with the table's StalaImp strings, so an entry
				// matches only when written in that three-decimal form under the current culture,
				// e.g. 2.5 as "2.500". The field i keeps its value after the loop to signal no
				// match.
				s = ElfDane.stalaImp.ToString("f3");
				i = 0;
				for (; i < typyKorpusu.typy.Count; i++)
				{
					// Before version 2 a type matches on wartosc1Litr and stalaImp; later versions
					// also need an equal progRozruchu. The first match wins.
					if (ElfDane.wersjaC[0] < 2)
					{
						if ((ElfDane.wartosc1Litr == typyKorpusu.typy[i].Wartosc1Litr) && (s == typyKorpusu.typy[i].StalaImp))
						{
							comboBoxTypKorpusu.SelectedIndex = i;
							textBoxFlow1MaxStand.Text = typyKorpusu.typy[i].PrzeplywMaks;
							break;
						}
					}
					else
					{
						if ((ElfDane.wartosc1Litr == typyKorpusu.typy[i].Wartosc1Litr) && (s == typyKorpusu.typy[i].StalaImp) && (ElfDane.progRozruchu == typyKorpusu.typy[i].ProgRozruchu))
						{
							comboBoxTypKorpusu.SelectedIndex = i;
							textBoxFlow1MaxStand.Text = typyKorpusu.typy[i].PrzeplywMaks;
							break;
						}
					}
				} // koniec: for (; i < typyKorpusu.typy.Count; i++)

				// With no match the last combo entry is selected and that table entry is
				// overwritten with the device's values before the warning. This needs combo items
				// and typy to share count and order, as Elfik_Load builds them.
				if (i == typyKorpusu.typy.Count)
				{
					comboBoxTypKorpusu.SelectedIndex = comboBoxTypKorpusu.Items.Count - 1;
					typyKorpusu.typy[comboBoxTypKorpusu.SelectedIndex].Wartosc1Litr = ElfDane.wartosc1Litr;
					typyKorpusu.typy[comboBoxTypKorpusu.SelectedIndex].StalaImp = s;
					typyKorpusu.typy[comboBoxTypKorpusu.SelectedIndex].WartoscImp = ElfDane.wartoscImp;
					typyKorpusu.typy[comboBoxTypKorpusu.SelectedIndex].ProgRozruchu = ElfDane.progRozruchu;
					MessageBox.Show(resManag.GetString("msgKorpusTyp"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				// Rows 0 to 4 of dataGridViewKorpusInfo must already exist; row 4 is shown only
				// when wersjaC[0] > 1.
				dataGridViewKorpusInfo.Rows[0].Cells[1].Value = ElfDane.wartosc1Litr.ToString();
				dataGridViewKorpusInfo.Rows[1].Cells[1].Value = s;
				dataGridViewKorpusInfo.Rows[2].Cells[1].Value = ElfDane.wartoscImp.ToString();
				// An empty WyjscieImpImpObr is displayed as "0".
				dataGridViewKorpusInfo.Rows[3].Cells[1].Value = (typyKorpusu.typy[comboBoxTypKorpusu.SelectedIndex].WyjscieImpImpObr.Length == 0) ? "0" : typyKorpusu.typy[comboBoxTypKorpusu.SelectedIndex].WyjscieImpImpObr;

				if (ElfDane.wersjaC[0] > 1)
				{
					dataGridViewKorpusInfo.Rows[4].Cells[1].Value = typyKorpusu.typy[comboBoxTypKorpusu.SelectedIndex].ProgRozruchu;
					dataGridViewKorpusInfo.Rows[4].Visible = true;
				}
				else
				{
					dataGridViewKorpusInfo.Rows[4].Visible = false;
				}
			} // koniec: if (coZapisac != 1) // nie II segment magnetyczny

			return 0;
		}

		/// <summary>
		/// Passes the FormTransmisja settings to the library. For COM, iParity 0, 1, 2 become 'E',
		/// 'N', 'O' (other values 'E') and iSpeed 0 to 5 become 300 to 9600 baud, doubling per
		/// step; an iSpeed outside 0 to 5 makes no call. For IP, address and port joined by ':' go
		/// as a char array. Exceptions are shown and swallowed.
		/// </summary>
		private void set_port()
		{
			try
			{
				if (formTransmisja.typPolaczenia == TypKomunikacji.COM)
				{
					char p;
					switch (formTransmisja.iParity)
					{
						case 0: p = 'E'; break;
						case 1: p = 'N'; break;
						case 2: p = 'O'; break;
						default: p = 'E'; break;
					}
					switch (formTransmisja.iSpeed)
					{
						case 0: libElfPortSet(formTransmisja.iPort, 300, p, formTransmisja.iWakeUp, formTransmisja.iChannel, formTransmisja.iSzyfrowanie, formTransmisja.iPoWoGaz, formTransmisja.iTimeOut); break;
						case 1: libElfPortSet(formTransmisja.iPort, 600, p, formTransmisja.iWakeUp, formTransmisja.iChannel, formTransmisja.iSzyfrowanie, formTransmisja.iPoWoGaz, formTransmisja.iTimeOut); break;
						case 2: libElfPortSet(formTransmisja.iPort, 1200, p, formTransmisja.iWakeUp, formTransmisja.iChannel, formTransmisja.iSzyfrowanie, formTransmisja.iPoWoGaz, formTransmisja.iTimeOut); break;
						case 3: libElfPortSet(formTransmisja.iPort, 2400, p, formTransmisja.iWakeUp, formTransmisja.iChannel, formTransmisja.iSzyfrowanie, formTransmisja.iPoWoGaz, formTransmisja.iTimeOut); break;
						case 4: libElfPortSet(formTransmisja.iPort, 4800, p, formTransmisja.iWakeUp, formTransmisja.iChannel, formTransmisja.iSzyfrowanie, formTransmisja.iPoWoGaz, formTransmisja.iTimeOut); break;
						case 5: libElfPortSet(formTransmisja.iPort, 9600, p, formTransmisja.iWakeUp, formTransmisja.iChannel, formTransmisja.iSzyfrowanie, formTransmisja.iPoWoGaz, formTransmisja.iTimeOut); break;
					}
				}
				else if (formTransmisja.typPolaczenia == TypKomunikacji.IP)
				{
					s = formTransmisja.sAdresIP + ":" + formTransmisja.sPortIP;
					libElfTcpipSet(s.ToCharArray(), formTransmisja.iChannel, formTransmisja.iSzyfrowanie, formTransmisja.iWakeUp, formTransmisja.iPoWoGaz, formTransmisja.iTimeOut);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Returns 1 when libElfVersionNrRecv reports non-zero, else 0.
		/// </summary>
		private int ustawWersje()
		{
			if (libElfVersionNrRecv(ElfDane.wersjaC, ElfDane.wersjaR) != 0)
			{
				return 1;
			}

			return 0; // sukces
		}

		/// <summary>
		/// Returns false only when wersjaC[0] &lt;= 1 and wersjaR[0] &lt; 16: C=1, R=15 gives
		/// false, C=1, R=16 gives true, and C=2 gives true for any R.
		/// </summary>
		private bool czyObslugujeRejestrChlodu()
		{
			if ((ElfDane.wersjaC[0] <= 1) && (ElfDane.wersjaR[0] < 16))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Fetches iSegA and iSegB2 in one libElfSegmentRecv call and unpacks them into ElfDane; a
		/// library failure shows OstatniBladBiblioteki and returns 1, as does an exception while
		/// unpacking.
		/// </summary>
		private int odczytA()
		{
			iSegA[9] = -1; // LibElf nie czyta tego rejestru i musi go umiescic na wlasc miejscu
			if (libElfSegmentRecv(iSegA, null, iSegB2, null) != 0)
			{
				s = ElfVirtual.OstatniBladBiblioteki;
				MessageBox.Show(resManag.GetString("msgOdczytBlad") + "\r\n" + s, resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return 1;
			}

			try
			{
				ElfDane.wartosc1Litr = iSegA[0];
				ElfDane.wartosc001Litr = iSegA[1];
				if (iSegA[2] == -1)
				{
					ElfDane.stalaImp = -1;
				}
				else
				{
					ElfDane.stalaImp = Convert.ToDouble(iSegA[2].ToString("x")) / 1000;
				}
				ElfDane.wartoscImp = iSegA[3];
				ElfDane.nrFabr = iSegA[4];
				ElfDane.nieczuloscDT = Convert.ToDouble(iSegA[5]);
				ElfDane.flow1Max = iSegA[6];
				ElfDane.JednCiepla = iSegA[7];
				ElfDane.TypII = iSegA[8];
				ElfDane.ProgRozruchuProbka = iSegA[9];
				// nrFabr 0 forces zworka true whatever iSegA[10] holds.
				if (ElfDane.nrFabr == 0)
				{
					ElfDane.zworka = true;
				}
				else
				{
					ElfDane.zworka = iSegA[10] == 1;
				}

				// The impulse output setting sits in element 14 of iSegB2.
				ElfDane.wyjscieImp = iSegB2[14];
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, resManag.GetString("program"));
				return 1;
			}

			return 0; // sukces
		}

		/// <summary>
		/// Returns 0 on success, 1 when the iSegA send fails, 2 when the iSegB2 send fails, 3 when
		/// both fail or an exception occurs. iSegA goes out only when zworka is true; iSegB2 always
		/// goes out with element 14 updated and other elements as the array already holds them.
		/// </summary>
		private int zapisA()
		{
			try
			{
				j = 0;
				if (ElfDane.zworka)
				{
					// Elements 0 to 3 come from the type selection and are left unchanged when
					// none is selected.
					if (comboBoxTypKorpusu.SelectedIndex > -1)
					{
						iSegA[0] = ElfDane.wartosc1Litr;
						iSegA[1] = ElfDane.wartosc001Litr;
						// Reverse of odczytA: stalaImp 2.5 gives x 2500, text "2500" and register
						// 0x2500. A fractional x such as 2500.5 yields text that Convert.ToInt32
						// with base 16 rejects, ending in j = 3.
						x = ElfDane.stalaImp * 1000;
						s = x.ToString();
						iSegA[2] = Convert.ToInt32(s, 16);
						iSegA[3] = ElfDane.wartoscImp;
					}
					iSegA[4] = ElfDane.nrFabr;
					iSegA[5] = (int)Math.Round(ElfDane.nieczuloscDT);
					iSegA[6] = ElfDane.flow1Max;
					iSegA[7] = ElfDane.JednCiepla;
					iSegA[8] = ElfDane.TypII;
					iSegA[9] = ElfDane.ProgRozruchuProbka;

					if (libElfSegmentSend(iSegA, null, null, null) != 0)
					{
						s = ElfVirtual.OstatniBladBiblioteki;
						MessageBox.Show(resManag.GetString("msgKorpusZapisBlad") + "\r\n" + s, resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						j = 1;
					}
				}

				iSegB2[14] = ElfDane.wyjscieImp;

				if (libElfSegmentSend(null, null, iSegB2, null) != 0)
				{
					s = ElfVirtual.OstatniBladBiblioteki;
					MessageBox.Show(resManag.GetString("msgKorpusZapisBlad2")+ "\r\n" + s, resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					j += 2;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, resManag.GetString("program"));
				j = 3;
			}
			return j;
		}

		private void Elfik_Load(object sender, EventArgs e)
		{
			try
			{
				// The relative path resolves against the working directory. Any failure, whether
				// missing file, access or a type refused by the binder, shows the message and
				// falls back to a new configuration after czyscNieaktywne.
				using (System.IO.Stream istrm = System.IO.File.OpenRead("konfiguracja.bin"))
				{
					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter des = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					des.Binder = new KonfiguracjaBinder();
					konfiguracja = (KonfiguracjaElfSerwis)des.Deserialize(istrm);
				}
			}
			catch (Exception)
			{
				MessageBox.Show(resManag.GetString("uprawnieniaBlad"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				konfiguracja = new KonfiguracjaElfSerwis();
				konfiguracja.czyscNieaktywne();
			}

			// Each section follows one pattern: listaNOZA[0] disables its tab page, listaNOZA[1]
			// its write button and listaNOZA[2] its read button. Tab 2 belongs to Archiwa, 1 to
			// WejsciaDodatkowe, 0 to Korpus and 3 to Pozostałe.
			if (konfiguracja.Archiwa == KonfiguracjaElfSerwis.listaNOZA[0])
			{
				tabControl1.Controls[2].Enabled = false;
			}
			else
			{
				comboBoxGodzZapisDM.Items.Clear();
				// Hours 0 to 23, days 1 to 28 and months 1 to 12 are added as strings.
				for (i = 0; i < 24; i++)
				{
					comboBoxGodzZapisDM.Items.Add(i.ToString());
				}

				comboBoxDzienZapisM.Items.Clear();
				for (i = 1; i < 29; i++)
				{
					comboBoxDzienZapisM.Items.Add(i.ToString());
				}

				comboBoxMiesiacZapisR.Items.Clear();
				for (i = 1; i < 13; i++)
				{
					comboBoxMiesiacZapisR.Items.Add(i.ToString());
				}

				if (konfiguracja.Archiwa == KonfiguracjaElfSerwis.listaNOZA[1])
				{
					buttonZapisB2.Enabled = false;
				}
				else if (konfiguracja.Archiwa == KonfiguracjaElfSerwis.listaNOZA[2])
				{
					buttonOdczytB2.Enabled = false;
				}
			}

			if (konfiguracja.WejsciaDodatkowe == KonfiguracjaElfSerwis.listaNOZA[0])
			{
				tabControl1.Controls[1].Enabled = false;
			}
			else
			{
				comboBoxTypImp1.Items.Clear();
				comboBoxTypImp1.Items.Add("m3 [l/imp]");
				comboBoxTypImp1.Items.Add("m3 [imp/l]");
				comboBoxTypImp1.Items.Add("kWh [imp/kWh]");
				comboBoxTypImp2.Items.Clear();
				comboBoxTypImp2.Items.Add("m3 [l/imp]");
				comboBoxTypImp2.Items.Add("m3 [imp/l]");
				comboBoxTypImp2.Items.Add("kWh [imp/kWh]");
				comboBoxTypImp3.Items.Clear();
				comboBoxTypImp3.Items.Add("m3 [l/imp]");
				comboBoxTypImp3.Items.Add("m3 [imp/l]");
				comboBoxTypImp3.Items.Add("kWh [imp/kWh]");
				comboBoxTypImp4.Items.Clear();
				comboBoxTypImp4.Items.Add("m3 [l/imp]");
				comboBoxTypImp4.Items.Add("m3 [imp/l]");
				comboBoxTypImp4.Items.Add("kWh [imp/kWh]");

				if (konfiguracja.WejsciaDodatkowe == KonfiguracjaElfSerwis.listaNOZA[1])
				{
					buttonZapisB1.Enabled = false;
				}
				else if (konfiguracja.WejsciaDodatkowe == KonfiguracjaElfSerwis.listaNOZA[2])
				{
					buttonOdczytB1.Enabled = false;
				}
			}

			if (konfiguracja.Korpus == KonfiguracjaElfSerwis.listaNOZA[0])
			{
				tabControl1.Controls[0].Enabled = false;
			}
			else
			{
				// One combo item is added per entry in typy order, so a combo index equals a list
				// index, which box2dataA and data2boxA rely on; entries whose name contains
				// "nieznany" get a localized label.
				typyKorpusu.wczytajTypy("korpusy.xml");
				comboBoxTypKorpusu.Items.Clear();
				for (i = 0; i < typyKorpusu.typy.Count; i++)
				{
					if (typyKorpusu.typy[i].TypNazwa.IndexOf("nieznany") > -1)
					{
						comboBoxTypKorpusu.Items.Add(resManag.GetString("korpusNieznanyTyp"));
					}
					else
					{
						comboBoxTypKorpusu.Items.Add(typyKorpusu.typy[i].TypNazwa);
					}
				}
				comboBoxJednCiepla.Items.Clear();
				comboBoxJednCiepla.Items.Add("kWh");
				comboBoxJednCiepla.Items.Add("GJ");
				comboBoxJednCiepla.Items.Add("Gcal");

				if (konfiguracja.Korpus == KonfiguracjaElfSerwis.listaNOZA[1])
				{
					button_zapisA.Enabled = false;
				}
				else if (konfiguracja.Korpus == KonfiguracjaElfSerwis.listaNOZA[2])
				{
					button_odczytA.Enabled = false;
				}
			}

			if (konfiguracja.Pozostałe == KonfiguracjaElfSerwis.listaNOZA[0])
			{
				tabControl1.Controls[3].Enabled = false;
			}
			else if (konfiguracja.Pozostałe == KonfiguracjaElfSerwis.listaNOZA[1])
			{
				buttonZapisPozostale.Enabled = false;
			}
			else if (konfiguracja.Pozostałe == KonfiguracjaElfSerwis.listaNOZA[2])
			{
				buttonOdczytPozostale.Enabled = false;
			}

			// formTransmisja must exist before set_port, which reads all its settings.
			formTransmisja = new FormTransmisja(konfiguracja.Transmisja);
			set_port();

			// Same parity mapping as in set_port, here only for the status bar text.
			switch (formTransmisja.iParity)
			{
				case 0: s = "E"; break;
				case 1: s = "N"; break;
				case 2: s = "O"; break;
				default: s = "E"; break;
			}
			if (formTransmisja.typPolaczenia == TypKomunikacji.COM)
			{
				toolStripStatusLabelPort.Text = "COM" + formTransmisja.iPort + " " + predkoscKonwertuj(formTransmisja.iSpeed) + " " + s;
			}
			else
			{
				toolStripStatusLabelPort.Text = "IP " + formTransmisja.sAdresIP + ":" + formTransmisja.sPortIP;
			}

			// Any UI language other than pl, en or ru falls back to the polski item.
			if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("pl"))
			{
				polskiToolStripMenuItem.Checked = true;
			}
			else if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("en"))
			{
				angielskiToolStripMenuItem.Checked = true;
			}
			else if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("ru"))
			{
				rosyjskiToolStripMenuItem.Checked = true;
			}
			else
			{
				polskiToolStripMenuItem.Checked = true;
			}

			odswiezGUIkorpus();
			// The heat unit defaults to its first item only when tab 0 is enabled, since its items
			// are added above only in that case.
			if (tabControl1.Controls[0].Enabled)
			{
				comboBoxJednCiepla.SelectedIndex = 0;
			}

			odswiezGUIwejsciaDodat();
			odswiezGUIarchiwa();
			odswiezGUIpozostale();
			odswiezGUImenu();

			s = ElfVirtual.WersjaBiblioteki;
			Text = "ElfSerwis " + Application.ProductVersion + " + " + s;

			// From here each listaNA[0] value disables a single menu item.
			if (konfiguracja.DaneKalibracyjnePobierz == KonfiguracjaElfSerwis.listaNA[0])
			{
				RecvCalibToolStripMenuItem.Enabled = false;
			}
			if (konfiguracja.DaneKalibracyjneWyslij == KonfiguracjaElfSerwis.listaNA[0])
			{
				segmentKalibracyjnyWyślijToolStripMenuItem.Enabled = false;
			}
			if (konfiguracja.SegmentKalibracyjnyWyslijStandardowy == KonfiguracjaElfSerwis.listaNA[0])
			{
				wyślijStandardoweToolStripMenuItem.Enabled = false;
			}
			if (konfiguracja.SegRegTempPobierz == KonfiguracjaElfSerwis.listaNA[0])
			{
				segmentRegulacyjnyPobierzToolStripMenuItem.Enabled = false;
			}
			if (konfiguracja.SegRegTempWyslij == KonfiguracjaElfSerwis.listaNA[0])
			{
				segmentRegulacyjnyZapiszToolStripMenuItem.Enabled = false;
			}
			if (konfiguracja.SprawdzKalibracje == KonfiguracjaElfSerwis.listaNA[0])
			{
				sprawdzToolStripMenuItem.Enabled = false;
			}
			if (konfiguracja.WprowadzenieTrybTestCiepla == KonfiguracjaElfSerwis.listaNA[0])
			{
				wprowadzenieDoTrybuTestuCiepłaToolStripMenuItem.Enabled = false;
			}
			if (konfiguracja.TrybRegTempUsr == KonfiguracjaElfSerwis.listaNA[0])
			{
				toolStripMenuItemRegTempAverStart.Enabled = false;
			}
			if (konfiguracja.OdczytUsrWspReg == KonfiguracjaElfSerwis.listaNA[0])
			{
				toolStripMenuItemRegTempAverRead.Enabled = false;
			}
			if (konfiguracja.TrybTestCieplaObj == KonfiguracjaElfSerwis.listaNA[0])
			{
				trybTestuCieplaObjetoscToolStripMenuItem.Enabled = false;
			}
			// One FormNrSieciowy serves both numbers: it is created by whichever option is enabled
			// first, and when both are, the client status is set on the existing instance.
			if (konfiguracja.OdczytZapisNrSieciowego == KonfiguracjaElfSerwis.listaNOZA[0])
			{
				odczytZapisNrSieciowegoToolStripMenuItem.Enabled = false;
			}
			else
			{
				formNumerSiec = new FormNrSieciowy(konfiguracja.OdczytZapisNrSieciowego, null);
			}
			if (konfiguracja.OdczytZapisNrKlienta == KonfiguracjaElfSerwis.listaNOZA[0])
			{
				odczytZapisNrKlientaToolStripMenuItem.Enabled = false;
			}
			else
			{
				if (formNumerSiec == null)
				{
					formNumerSiec = new FormNrSieciowy(null, konfiguracja.OdczytZapisNrKlienta);
				}
				else
				{
					formNumerSiec.StatusNrKlienta = konfiguracja.OdczytZapisNrKlienta;
				}
			}
			if (konfiguracja.NrWersji == KonfiguracjaElfSerwis.listaNOZA[0])
			{
				numerWersjiToolStripMenuItem.Enabled = false;
			}
			if (konfiguracja.DataGodzina == KonfiguracjaElfSerwis.listaNOZA[0])
			{
				dataIGodzinaToolStripMenuItem.Enabled = false;
			}
			else
			{
				formDataGodzina = new FormDataGodzina(konfiguracja.DataGodzina);
			}
			if (konfiguracja.Komunikacja == KonfiguracjaElfSerwis.listaNOZA[0])
			{
				komunikacjaToolStripMenuItem.Enabled = false;
			}
			else
			{
				formKomunikacja = new FormKomunikacja(konfiguracja.Komunikacja);
			}
			// The menu item is disabled only when all six initial values are listaNA[0].
			if ((konfiguracja.wartosciPoczatkowe.EnergiaCieplna == KonfiguracjaElfSerwis.listaNA[0]) &&
				(konfiguracja.wartosciPoczatkowe.ObjetoscGlowna == KonfiguracjaElfSerwis.listaNA[0]) &&
				(konfiguracja.wartosciPoczatkowe.ObjetoscDodatkowa1 == KonfiguracjaElfSerwis.listaNA[0]) &&
				(konfiguracja.wartosciPoczatkowe.ObjetoscDodatkowa2 == KonfiguracjaElfSerwis.listaNA[0]) &&
				(konfiguracja.wartosciPoczatkowe.ObjetoscDodatkowa3 == KonfiguracjaElfSerwis.listaNA[0]) &&
				(konfiguracja.wartosciPoczatkowe.ObjetoscDodatkowa4 == KonfiguracjaElfSerwis.listaNA[0]))
			{
				wartościPoczątkoweToolStripMenuItem.Enabled = false;
			}
			else
			{
				formWartosciPoczatkowe = new formWartosciPocz(konfiguracja.wartosciPoczatkowe);
			}
			if (konfiguracja.ZerowanieCzasowPracy == KonfiguracjaElfSerwis.listaNA[0])
			{
				zerowanieCzasuPracyToolStripMenuItem.Enabled = false;
			}
			if (konfiguracja.IloscBajtowUart == KonfiguracjaElfSerwis.listaNA[0])
			{
				statystykaToolStripMenuItem.Enabled = false;
			}
			if (konfiguracja.Crc == KonfiguracjaElfSerwis.listaNA[0])
			{
				sumaCRCToolStripMenuItem.Enabled = false;
			}
			if (konfiguracja.CewkiTest == KonfiguracjaElfSerwis.listaNA[0])
			{
				cewkiTestToolStripMenuItem.Enabled = false;
			}
			if (konfiguracja.NrFabrycznyDomyslny == KonfiguracjaElfSerwis.listaNA[0])
			{
				toolStripMenuItemSerialNrRestore.Enabled = false;
			}
			if (konfiguracja.KonfiguracjaMbus == KonfiguracjaElfSerwis.listaNA[0])
			{
				konfiguracjaInterfejsuMBusToolStripMenuItem.Enabled = false;
			}
			if (konfiguracja.MiejsceMontazu == KonfiguracjaElfSerwis.listaNA[0])
			{
				miejsceMontażuToolStripMenuItem.Enabled = false;
			}
			if (konfiguracja.TrybMagazynowania == KonfiguracjaElfSerwis.listaNA[0])
			{
				trybMagazynowaniaToolStripMenuItem.Enabled = false;
			}
			if (konfiguracja.GenerujRaport == KonfiguracjaElfSerwis.listaNA[0])
			{
				generujRaportToolStripMenuItem.Enabled = false;
			}
			if (konfiguracja.CzasPrzekroczeniaPrzeplywu == KonfiguracjaElfSerwis.listaNA[0])
			{
				czasPrzekroczeniaPrzepływuToolStripMenuItem.Enabled = false;
			}
			if (konfiguracja.OperacjeSeryjne == KonfiguracjaElfSerwis.listaNA[0])
			{
				operacjeSeryjneToolStripMenuItem.Enabled = false;
			}
			else
			{
				formOperacjeSeryjne = new FormOperacjeSeryjne();
			}
			if (konfiguracja.Jezyk == KonfiguracjaElfSerwis.listaNA[0])
			{
				jezykToolStripMenuItem.Enabled = false;
			}
			if (konfiguracja.Pomoc == KonfiguracjaElfSerwis.listaNA[0])
			{
				pomocToolStripMenuItem1.Enabled = false;
			}
		}

		/// <summary>
		/// Calls all five refresh methods, in a different order from Elfik_Load.
		/// </summary>
		private void odswiez()
		{
			odswiezGUIarchiwa();
			odswiezGUIkorpus();
			odswiezGUImenu();
			odswiezGUIpozostale();
			odswiezGUIwejsciaDodat();
		}
	}
}
