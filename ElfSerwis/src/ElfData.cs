/*
 * Keeps, in one object, the meter settings read from its internal flash and converts between the
 * forms they take: the six-slot clock array and named date fields, archive sizes as record counts
 * versus segments, pages or memory addresses, a packed speed/parity byte, a heat-unit code and a
 * start-threshold text. Callers fill fields from the device, then call the conversion methods.
 * Those methods depend on state set earlier, chiefly wersjaC[0], which picks the archive layout,
 * and the per-segment and record-size fields. czysc returns the clock, address and input fields to
 * zero after a failed exchange.
 */
namespace ElfSerwis {
	using System;

	//В этом классе храним результат чтения внутренней флешки
	internal class ElfData {
		/// <summary>
		/// Text form built by ustawCzas(y, m, d, dw, h, min) without zero padding, so hour 9 and
		/// minute 5 appear as "9:5".
		/// </summary>
		public string sTime;

		/// <summary>
		/// Slot order: [0] year, [1] month, [2] day, [3] day of week (0 = Sunday … 6 = Saturday),
		/// [4] hour, [5] minute.
		/// </summary>
		public int[] iTime = new int[6];
		public int year;
		public int mon;
		public int day;
		public int dayW;
		public int hour;
		public int min;

		internal int predkosc;       //silnik
		internal int parzystosc;     //silnik
		public int nrSieciowy;       //сетевой номер прибора
		internal int adresCykl1;     //silnik
		internal int adresCykl2;     //silnik
		internal int adresCykl3;     //silnik
		internal int adresCykl4;     //silnik
		internal short ileSegmentowMaks = 41;

		private readonly short _segment = 512;
		/// <summary>
		/// 57 segments of 512 bytes; obliczIleArch takes it as the end of the fourth archive.
		/// </summary>
		private readonly int adresKoniec = 29184;
		
		internal int ileCykl1;       //silnik. количество ЧАСОВЫХ архивов, пересчитанное в количество ЗАПИСЕЙ
		internal int ileCykl2;       //silnik. количество СУТОЧНЫХ архивов, пересчитанное в количество ЗАПИСЕЙ
		internal int ileCykl3;       //silnik. количество МЕСЯЧНЫХ архивов, пересчитанное в количество ЗАПИСЕЙ
		internal int ileCykl4;       //silnik. количество РО архивов, пересчитанное в количество ЗАПИСЕЙ

		/// <summary>
		/// These maximums, per-segment counts, page size and record sizes are overwritten when the
		/// archive configuration is read from the device.
		/// </summary>
		internal short ileCykl2Maks = 287;                                //silnik
		internal short ileCykl1Maks = 246;                                //silnik

		internal short ileCykl2SegmentRekordow = 6;                    //silnik
		internal short ileCykl1SegmentRekordow = 6;                    //silnik

		internal short ileCykl3Maks = 164;                                //silnik
		internal short ileCykl4Maks = 164;                                //silnik

		internal short ileCykl4SegmentRekordow = 4;                    //silnik
		internal short ileCykl3SegmentRekordow = 4;                    //silnik

		internal short wielkoscStronyPamieci;                               //silnik
		internal byte wielkoscRekorduCykl1 = 0;                             //silnik
		internal byte wielkoscRekorduCykl2 = 0;                             //silnik
		internal byte wielkoscRekorduCykl3 = 0;                             //silnik
		internal byte wielkoscRekorduCykl4 = 0;                             //silnik
		/// <summary>
		/// Pages per trackbar step in the page-based layout, set to ileSegmentowMaks / 20 (41 gives
		/// 2.05).
		/// </summary>
		internal double skokCykl1Cykl2;                             //silnik

		public int okresCykl1;

		public int okresCykl2;

		public int godzZapisDM;

		public int dzienZapisM;

		public int miesiacZapisR;

		public int err42h10C;

		public int czas42h;

		public int nrUzytkownika;

		public int wyjscieImp;
		public int stalaImp1;
		public int wartosciImp1;
		public int RWartoscImp1;
		public int typImp1;	
		public int stalaImp2;
		public int wartosciImp2;
		public int RWartoscImp2;
		public int typImp2; 		
		public int stalaImp3;
		public int wartosciImp3;
		public int RWartoscImp3;
		public int typImp3; 
		public int stalaImp4;
		public int wartosciImp4;
		public int RWartoscImp4;
		public int typImp4;
		public int wartosc1Litr;
		public int wartosc001Litr;
		public double stalaImp;
		public int wartoscImp;
		
		public int nrFabr;
		public double nieczuloscDT;
		public int flow1Max;
		public int flowTable;
		private int _jednCiepla;
		internal string jednCieplaStr="kWh / GJ";
		public int TypII;

		internal string progRozruchu;

		internal bool zworka;

		public byte[] wersjaC = new byte[1];

		public byte[] wersjaR = new byte[1];

		#region reczne sterowanie klapkami

		public bool czyRejestrChloduAktywny;
		public decimal progPomiaruChlodu;

		#endregion

		#region konstruktor i metody

		internal ElfData() {
			ileSegmentowMaks = 41;
		}

		//Врачаем(фиксируем) параметры в исходное положение после сбоя или зависания
		internal void czysc() {
			sTime = "";
			min = 0;
			while (min < iTime.Length) {
				iTime[min] = 0;
				min++;
			}
			year = 0;
			mon = 0;
			day = 0;
			dayW = 0;
			hour = 0;
			min = 0;
			adresCykl1 = 0;
			adresCykl2 = 0;
			adresCykl3 = 0;
			adresCykl4 = 0;
			okresCykl1 = 0;
			okresCykl2 = 0;

			dzienZapisM = 0;
			err42h10C = 0;
			flow1Max = 0;
			godzZapisDM = 0;
			miesiacZapisR = 0;
			nrSieciowy = 0;
			nrUzytkownika = 0;
			predkosc = 0;
			RWartoscImp1 = 0;
			RWartoscImp2 = 0;
			RWartoscImp3 = 0;
			RWartoscImp4 = 0;
			stalaImp1 = 0;
			stalaImp2 = 0;
			stalaImp3 = 0;
			stalaImp4 = 0;
			typImp1 = 0;
			typImp2 = 0;
			typImp3 = 0;
			typImp4 = 0;
			wartosciImp1 = 0;
			wartosciImp2 = 0;
			wartosciImp3 = 0;
			wartosciImp4 = 0;
			wersjaC[0] = 0;
			wersjaR[0] = 0; //возвращаемая прибором на запрашиваемую команду версия
			wyjscieImp = 0;
		}

		//устанавливаем время для записи в прибор
		public void ustawCzas(int y, int m, int d, int dw, int h, int min) {
			year = y;
			iTime[0] = year;
			mon = m;
			iTime[1] = mon;
			day = d;
			iTime[2] = day;
			hour = h;
			iTime[4] = hour;
			this.min = min;
			iTime[5] = this.min;
			dayW = dw;
			iTime[3] = dayW;
			this.sTime = y.ToString() + "-" + m.ToString() + "-" + d.ToString() + ", "
						+ dw.ToString() + " " + h.ToString() + ":" + min.ToString();
		}

		/// <summary>
		/// Copies iTime back into the named fields after the array has been filled directly. sTime
		/// is left unchanged.
		/// </summary>
		public void ustawCzas() {
			year = this.iTime[0];
			mon = this.iTime[1];
			day = this.iTime[2];
			dayW = this.iTime[3];
			hour = this.iTime[4];
			min = this.iTime[5];
		}

		public void ustawCzas(DateTime czas) {
			year = czas.Year;
			iTime[0] = year;
			mon = czas.Month;
			iTime[1] = mon;
			day = czas.Day;
			iTime[2] = day;
			// The resulting numbers match the DayOfWeek enum values, Sunday = 0 through Saturday =
			// 6.
			if (czas.DayOfWeek == DayOfWeek.Sunday)
				dayW = 0;
			else
				if (czas.DayOfWeek == DayOfWeek.Monday)
					dayW = 1;
				else
					if (czas.DayOfWeek == DayOfWeek.Tuesday)
						dayW = 2;
					else
						if (czas.DayOfWeek == DayOfWeek.Wednesday)
							dayW = 3;
						else
							if (czas.DayOfWeek == DayOfWeek.Thursday)
								dayW = 4;
							else
								if (czas.DayOfWeek == DayOfWeek.Friday)
									dayW = 5;
								else
									if (czas.DayOfWeek == DayOfWeek.Saturday)
										dayW = 6;
			iTime[3] = dayW;
			hour = czas.Hour;
			iTime[4] = hour;
			min = czas.Minute;
			iTime[5] = min;
		}

		//вычисляем размер архивов для разных типов архивов по адресам ячеек памяти
		public int obliczIleArch(int arch1, int arch2, int arch3, int arch4) {
			adresCykl1 = arch1;
			adresCykl2 = arch2;
			adresCykl3 = arch3;
			adresCykl4 = arch4;
			// Whole 512-byte segments between two start addresses, times records per segment.
			// Example: 0 and 5120 give 10 segments, so 60 records. Integer division drops any
			// partial segment.
			ileCykl1 = ((adresCykl2 - adresCykl1) / 512) * ileCykl1SegmentRekordow;
			ileCykl2 = ((adresCykl3 - adresCykl2) / 512) * ileCykl2SegmentRekordow;
			ileCykl3 = ((adresCykl4 - adresCykl3) / 512) * ileCykl3SegmentRekordow;
			ileCykl4 = ((adresKoniec - adresCykl4) / 512) * ileCykl4SegmentRekordow;
			return 0;
		}

		//вычисляем адреса ячеек памяти для архивов по типу версии
		public int obliczAdresyArch(int ig, int id, int im, int ir) {
			// Below version 2, sizes count in segments: ig segments hold ig × records-per-segment
			// records. Each start address is the previous one plus ig × 512 bytes, chained from
			// adresCykl1.
			if (wersjaC[0] < 2) {
				ileCykl1 = ig * ileCykl1SegmentRekordow;
				ileCykl2 = id * ileCykl2SegmentRekordow;
				ileCykl3 = im * ileCykl3SegmentRekordow;
				ileCykl4 = ir * ileCykl4SegmentRekordow;
				adresCykl2 = adresCykl1 + (ileCykl1 / ileCykl1SegmentRekordow * _segment);
				adresCykl3 = adresCykl2 + (ileCykl2 / ileCykl2SegmentRekordow * _segment);
				adresCykl4 = adresCykl3 + (ileCykl3 / ileCykl3SegmentRekordow * _segment);
			}
			else {
				// Page layout: trackbar steps × skokCykl1Cykl2, truncated to whole pages, times
				// page size / record size. Example: ig 10, skok 2.05 gives 20 pages; page 256 and
				// record 16 give 320 records. Record sizes must be nonzero, or the division
				// throws.
				ileCykl1 = (int)(ig * skokCykl1Cykl2) * wielkoscStronyPamieci / wielkoscRekorduCykl1;
				ileCykl2 = (int)(id * skokCykl1Cykl2) * wielkoscStronyPamieci / wielkoscRekorduCykl2;
				ileCykl3 = im * wielkoscStronyPamieci / wielkoscRekorduCykl3;
				ileCykl4 = ir * wielkoscStronyPamieci / wielkoscRekorduCykl4;
			}
			return 0;
		}

		public int IleArchRocz {
			get {
				// Recomputes and stores the fourth count from the segments left after the first
				// three archives, so reading this property changes ileCykl4.
				ileCykl4 = (ileSegmentowMaks - ((ileCykl1 / ileCykl1SegmentRekordow) + (ileCykl2 / ileCykl2SegmentRekordow) + (ileCykl3 / ileCykl4SegmentRekordow))) * ileCykl4SegmentRekordow;
				return ileCykl4;
			}
		}

		public int IleGodz {
			get {
				return ileCykl1;
			}
			set {
				// Values 1–11 become 12, which is two segments of 6. Other values round up to a
				// multiple of 6, e.g. 13 becomes 18. Zero and exact multiples stay as they are.
				if (value > 0 && value < 2 * ileCykl1SegmentRekordow) ileCykl1 = 2 * ileCykl1SegmentRekordow;
				else ileCykl1 = (value % ileCykl1SegmentRekordow != 0) ? (ileCykl1SegmentRekordow * (value / ileCykl1SegmentRekordow + 1)) : value;
			}
		}

		public int IleDob {
			get {
				return ileCykl2;
			}
			set {
				if (value > 0 && value < 2 * ileCykl2SegmentRekordow) ileCykl2 = 2 * ileCykl2SegmentRekordow;
				else ileCykl2 = (value % ileCykl2SegmentRekordow != 0) ? (ileCykl2SegmentRekordow * (value / ileCykl2SegmentRekordow + 1)) : value;
			}
		}

		public int IleMies {
			get {
				return ileCykl3;
			}
			set {
				if (value > 0 && value < 2 * ileCykl3SegmentRekordow) ileCykl3 = 2 * ileCykl3SegmentRekordow;
				else ileCykl3 = (value % ileCykl3SegmentRekordow != 0) ? (ileCykl3SegmentRekordow * (value / ileCykl3SegmentRekordow + 1)) : value;
			}
		}

		internal int pobierzPredkoscParzystosc(byte p) {
			// Bits 1–3 give predkosc (bit 0 is dropped), and the high nibble gives parzystosc.
			// Example: 0x36 gives 3 and 3.
			predkosc = (p & 0x0F) >> 1;
			parzystosc = (p & 0xF0) >> 4;
			return 0;
		}

		internal int ustawPredkoscParzystosc(int pred, int parz) {
			int zwrot = 0;
			// Reverse packing: 3 and 3 give 6 + 48 = 54 (0x36).
			zwrot = pred * 2;
			zwrot += parz << 4;
			return zwrot;
		}

		internal int ustawPredkoscParzystosc() {
			// Packs in place, so afterwards predkosc holds the combined byte instead of the speed
			// value.
			predkosc = predkosc * 2;
			predkosc += parzystosc << 4;
			return 0;
		}

		internal int JednCiepla {
			get {
				return this._jednCiepla;
			}
			set {
				_jednCiepla = value;
				// 0 means kWh, 1 means GJ, and any other code means Gcal. Until this is first set,
				// the text stays at the combined default.
				if (value == 0) jednCieplaStr = "kWh";
				else {
					if (value == 1) jednCieplaStr = "GJ";
					else jednCieplaStr = "Gcal";
				}
			}
		}

		internal int ProgRozruchuProbka {
			get {
				// An empty string reads as 0. progRozruchu starts out null, so it must be assigned
				// before this is read. Example: "128.0" with stalaImp 10 gives 3600 / (128 × 10 ×
				// 0.0078125) = 360.
				return (progRozruchu=="") ? 0 : (int)((3600 / ((double.Parse(progRozruchu) * stalaImp) * 0.0078125)));
			}
			set {
				if (value > 0) {
					// Inverse of the getter: 360 with stalaImp 10 gives "128.0". Parse and "f1"
					// both use the current culture. Setting the threshold also sets wersjaC[0],
					// which switches obliczAdresyArch between its two layouts.
					progRozruchu = (3600 / ((double)value * 0.0078125 * this.stalaImp)).ToString("f1");
					wersjaC[0] = 2;
				}
				else {
					progRozruchu = "";
					wersjaC[0] = 1;
				}
			}
		}

		#endregion


	}
}
