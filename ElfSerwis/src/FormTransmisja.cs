/*
 * Edits the link settings kept in ElfSerwis.config. The constructor loads them into the internal
 * fields at the end of the class, falling back to defaults when loading fails, and then builds the
 * controls. FormTransmisja_Load fetches the localized texts and copies the fields into the controls. The OK
 * handler copies the controls back into the fields, saves them and closes the dialog. Because the
 * fields are the shared state, the order is fixed: load before Load, and save only after the
 * controls are read. Loading can also switch the thread's UI culture, which the later resource
 * lookups follow. Cancel closes without saving.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;//dla działania z plikami xml

using System.Threading;

namespace ElfSerwis
{
    /// <summary>
    /// Klasa FormTransmisja dziedziczy po klasie Windows Form.
    /// Dostarcza interfejs do ustawiania parametrów sieci elf
    /// Na okno składają się:
    ///     * pole tekstowe portCOM odpowiedzialne za ustawianie portu szeregowego  
    ///     * pole tekstowe adres siecowy do ustawiania adresu urzadzen wchodzących w skład sieci Elf
    ///     * lista z predkością portu
    ///     * lista z parzystoscia portu
    ///     * przycisk Ustaw ktory umożliwia zapisanie ustawień do pliku konfiguracyjnego
    ///     * przycisk Anuluj który anuluje wszelkie zmiany   
    /// </summary>
    /// <remarks>
    /// Klasa:  FormTransmisja
    /// 
    /// Program: ElfSerwis 
    /// 
    /// Zależności:  
    ///     * ElfSerwis.cs
    /// 
    /// </remarks>    
    /// 
    public partial class FormTransmisja : System.Windows.Forms.Form
    {
        /// <remarks>
        /// _res - obkiekt klasy ResourceManager służący do lokalizacji programu
        /// </remarks>
        private System.Resources.ResourceManager _res;
        /// <summary>
        /// funkcja służąca do inicjalizacji okna dialogowego
        /// </summary>
        /// <param name="opcje">opcje akywności w oknie dialogowym</param>
        public FormTransmisja(KonfiguracjaElfSerwis.OpcjeTransmisja opcje)
        {
            // Runs before InitializeComponent, so only the fields are filled here and FormTransmisja_Load
            // later moves them into the controls. A missing file or any parse error makes the
            // loader return 1. All these fields are then overwritten with defaults, even those
            // read before the error. bWeryfikacja is not in the list, so it keeps whatever was
            // read, or false.
            if (wczytajUstawienia("ElfSerwis.config") != 0)
            {
                //ustawia domyślne wartości
                iPort = 1;
                iWakeUp = 1;
                iChannel = 1;
                // The speed is stored as a list index, not as a baud rate: index 3 selects the
                // fourth entry added below, "2400".
                iSpeed = 3;
                iParity = 0;
                iSzyfrowanie = 0;
                iPoWoGaz = 0;
                // Both values are in milliseconds, matching the "ms" labels beside their boxes: a
                // 1000 ms reply timeout and 5000 ms between queries.
                iTimeOut = 1000;
                iInterwal = 5000;
				sAdresIP="192.168.5.130";
				// This is the same port the loader falls back to when the PortIP element is empty.
				sPortIP="10001";
				typPolaczenia=TypKomunikacji.COM;
            }  
            //inicjalizuj formularz          
			this.InitializeComponent();
            //dodaj elementy do listy Combo
            comboBoxPredkosc.Items.Clear();
            // The position of each entry is what gets saved, so reordering or inserting items
            // changes the meaning of existing Predkosc values in the file (0 = 300, 1 = 600, …, 5
            // = 9600).
            comboBoxPredkosc.Items.Add("300");
            comboBoxPredkosc.Items.Add("600");
            comboBoxPredkosc.Items.Add("1200");
            comboBoxPredkosc.Items.Add("2400");
            comboBoxPredkosc.Items.Add("4800");
            comboBoxPredkosc.Items.Add("9600");
            //włącz odpowiednie opcje
            if (opcje.OptoElf == KonfiguracjaElfSerwis.nieaktywne)
            {
                // Options the caller marks nieaktywne are only greyed out. Their Checked state is
                // still set from the file in FormTransmisja_Load and still saved by the OK handler.
                this.checkBoxWakeUp.Enabled = false;
            }
            if (opcje.ElroTec == KonfiguracjaElfSerwis.nieaktywne)
            {
                this.checkBoxPoWoGaz.Enabled = false;
            }
            if (opcje.Szyfrowanie == KonfiguracjaElfSerwis.nieaktywne)
            {
                this.checkBoxSzyfrowanie.Enabled = false;
            }
            if (opcje.Weryfikacja == KonfiguracjaElfSerwis.nieaktywne)
            {
                this.checkBoxWeryfikacja.Enabled = false;
            }            
        }
        
        /// <summary>
        /// IpSprawdzPoprawnosc - metoda służąca do sprawdzania poprawności ciągu adresu IP
        /// </summary>
        /// <param name="ip">string do przezkazania adresu IP</param>
        /// <return>
        /// zwraca: * true - adres IP jest poprawny
        ///         * false - adres IP jest nie poprawny
        /// </return>
        /// <remarks>
        /// sprawdza czy każda z czterech części adresu jest liczbą 0-255
        /// </remarks>
		private bool IpSprawdzPoprawnosc(string ip)
		{
            //rozdziela IP na odrębne adresy
			string[] list = ip.Split('.');
            //sprawdza czy jest dokładnie 4 liczby
			if (list.Length != 4)
				return false;
			else
            {  
                // Only the success of the parse matters; the parsed byte itself is thrown away.
                byte b;
                for (int i = 0; i < 4; i++)
			{
    				if(! byte.TryParse (list[i], out b))
                        //jeżeli parsowanie nie wykona się poprawnie
                        return false;
			    }
			}            
			return true;
		}
        /// <summary>
        /// metoda odpowiedzialna za akcję przycisku OK umieszczonego na oknie FormTransmisja
        /// </summary>
        /// <param name="sender">obiekt wywołujący</param>
        /// <param name="e">klasa argumentów zdarzenia</param>
        private void button1_Click(object sender, EventArgs e)
        {           
            // Fields are assigned in sequence. If a parse throws, the fields set before it keep
            // their new values and the message is shown. Control then returns without saving or
            // closing, as it also does for an invalid IP address.
            try
            {                
                //sprawdza czy zaznaczona jest opcja Port Com
                if (radioButtonPortCom.Checked)
                {
                    // The connection type is taken before any parsing, so it is updated even when
                    // a later field fails to parse.
                    typPolaczenia = TypKomunikacji.COM;
                }
                else
                {
                    typPolaczenia = TypKomunikacji.IP;
                }
				
			    //pobierz ustawienia komunikacji
                this.iPort = int.Parse(this.textBoxPortCom.Text);
                //pobierz adres sieciowy urządzenia
                this.iChannel = Convert.ToInt32(textBoxAddress.Text);
                //ustawienia predkosci i parzystości
                this.iSpeed = comboBoxPredkosc.SelectedIndex;
                // SelectedIndex is -1 when nothing is selected, and that -1 is what would be
                // saved.
                this.iParity = comboBoxParzystosc.SelectedIndex;
				//pobierz wartość Timeout'u (Maks czas na odpowiedź)
                iTimeOut = int.Parse(maskedTextBoxTimeOut.Text);
                //pobierz wartość interwału (czas pomiędzy pytaniami)
                iInterwal = int.Parse(maskedTextBoxInterwal.Text);
                //pobierz adres IP
                if (IpSprawdzPoprawnosc(this.textBoxAdresIP.Text))
                    sAdresIP = this.textBoxAdresIP.Text;
                else
                {
                    // Returning here leaves the dialog open with nothing written, so the user can
                    // correct the address.
                    System.Windows.Forms.MessageBox.Show(_res.GetString("poprawAdresIP"), _res.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Error); //Uwaga, niepoprawny Adres IP
                    return;//wyjście z funkcji
                }
                //pobierz port adresu IP                
                sPortIP = maskedTextBoxPortIP.Text;                
                //pobierz informację o budzeniu urządzenia
                if (checkBoxWakeUp.Checked)
                {
                    iWakeUp = 1;
                }
                else
                {
                    iWakeUp = 0;
                }
                //pobierz informację o szyfrowaniu
                if (checkBoxSzyfrowanie.Checked)
                {
                    iSzyfrowanie = 1;
                }
                else
                {
                    iSzyfrowanie = 0;
                }
                //pobierz informację o PoWoGaz
                if (checkBoxPoWoGaz.Checked)
                {
                    iPoWoGaz = 1;
                }
                else
                {
                    iPoWoGaz = 0;
                }
                // Stored as a bool, unlike the other options, which are kept as 0/1 ints.
                bWeryfikacja = checkBoxWeryfikacja.Checked;
            }
            catch (Exception err)
            {
                // The error is reported and the dialog stays open, so nothing is saved.
                MessageBox.Show(err.Message);
                return;
            }
            //zapisz ustawienia do pliku konfiguracyjnego
            zapiszUstawienia("ElfSerwis.config");
            //zamknij okno
            this.Close();
        }
        /// <summary>
        /// metoda wywołująca wszystkie operacje związane z inicjalizacja formularza
        /// </summary>
        /// <param name="sender">obiekt wywołujący</param>
        /// <param name="e">klasa argumentów zdarzenia</param>
        private void FormTransmisja_Load(object sender, EventArgs e)
        {
            //inicjalizacja CultureInfo i ResourceManager do obsługi
            //języków 
            _res = Program.ResMgr;
            // _res is first assigned in this method, which is why the loader called from the
            // constructor must check it for null before using it.
            this.Text = _res.GetString("program")+ " - " + _res.GetString("formTransmisja");
            this.label1.Text = _res.GetString("formTransmisjaPort");
            this.label2.Text = _res.GetString("formTransmisjaAdresUrzadzenia");
            this.label3.Text = _res.GetString("formTransmisjaPredkosc");
            this.label4.Text = _res.GetString("formTransmisjaParzystosc");
            this.label5.Text = _res.GetString("formTransmisjaTimeOut");
            this.label8.Text = _res.GetString("formTransmisjaInterwal");

            this.checkBoxSzyfrowanie.Text = _res.GetString("formTransmisjaSzyfrowanie");
            this.checkBoxPoWoGaz.Text = _res.GetString("formTransmisjaElrotec");
            this.checkBoxWakeUp.Text = _res.GetString("formTransmisjaBudzenieOpto");
            this.toolTip1.SetToolTip(this.buttonUstaw, _res.GetString("formTransmisjaZapis"));
            this.toolTip1.SetToolTip(this.buttonAnuluj, _res.GetString("btnAnuluj"));
            this.checkBoxWeryfikacja.Text = _res.GetString("formTransmisjaWeryfikacja");
            this.groupBoxKomunikacja.Text = _res.GetString("formTransmisjaTyp");
            //dodaj elementy do listy Combo
            comboBoxParzystosc.Items.Clear();
            // These are localized strings, so they are filled in here after _res exists rather
            // than in the constructor. Their order defines what a saved Parzystosc index means;
            // for example, the default 0 selects the first entry.
            comboBoxParzystosc.Items.Add(_res.GetString("parzystoscParzyste"));
            comboBoxParzystosc.Items.Add(_res.GetString("parzystoscBrak"));
            comboBoxParzystosc.Items.Add(_res.GetString("parzystoscNieparzyste"));
            
            // Any nonzero value, including the -1 the loader stores for an empty element, shows as
            // checked.
            this.checkBoxWakeUp.Checked = (iWakeUp == 0) ? false : true;
            this.checkBoxSzyfrowanie.Checked = (iSzyfrowanie == 0) ? false : true;
            this.checkBoxPoWoGaz.Checked = (iPoWoGaz == 0) ? false : true;
            this.checkBoxWeryfikacja.Checked = bWeryfikacja;
            //zaladuj zapisane ustawienia
            this.textBoxAddress.Text = this.iChannel.ToString();
            this.textBoxPortCom.Text = this.iPort.ToString();
            this.maskedTextBoxTimeOut.Text = this.iTimeOut.ToString();
            this.maskedTextBoxInterwal.Text = this.iInterwal.ToString();
            //ustaw prędkość i parzystość            
            try
            {
                // An index past the end of the list, such as 6 for speed, throws
                // ArgumentOutOfRangeException and is reported as a warning. If the speed throws,
                // the parity line is skipped and its combo box keeps no selection.
                this.comboBoxPredkosc.SelectedIndex = this.iSpeed;
                this.comboBoxParzystosc.SelectedIndex = this.iParity;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, _res.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }  
			//wstaw ostatni ustawiony adres IP
			this.textBoxAdresIP.Text=sAdresIP;
			//wstaw ostatni ustawiony port IP
			this.maskedTextBoxPortIP.Text=sPortIP;
			//ustaw odpowiedni przycisk we właściwy stan (COM/IP)
			if (typPolaczenia == TypKomunikacji.COM)
				radioButtonPortCom.Checked=true;
			else if (typPolaczenia == TypKomunikacji.IP)
				radioButtonTcpip.Checked=true;
            
        }
        /// <summary>
        /// metoda służąca do anulowania ustawień okna
        /// </summary>
        /// <param name="sender">obiekt wywołujący</param>
        /// <param name="e">klasa argumentów zdarzenia</param>
        private void buttonAnuluj_Click(object sender, EventArgs e)
        {
            //zamknij okno i nie zapisuj ustawień
            this.Close();
        }
          
        /// <summary>
        /// Metoda do wczytania ustawień z pliku konfiguracyjnego
        /// </summary>
        /// <param name="file">nazwa pliku </param>
        /// <return>
        /// int: 0 - jeżeli wczytwanie przebiegło poprawnie
        /// </return>
        internal int wczytajUstawienia(string file)
        {
            //ustaw poziom konformacji
            XmlReaderSettings set = new XmlReaderSettings();
            // Whitespace nodes are skipped, so the Read after each element's start tag lands
            // directly on its text, or on the next tag when the element is empty.
            set.ConformanceLevel = ConformanceLevel.Document;
            set.IgnoreWhitespace = true;
            StreamReader st = null;
            XmlReader xr = null;
            try
            {
                // The file is decoded with code page 1250. Any exception from here on, such as a
                // missing file, bad XML or an int.Parse failure, is caught below and turns into
                // return value 1.
                st = new StreamReader(file ?? "ElfSerwis.config", Encoding.GetEncoding(1250));
                xr = XmlReader.Create(st, set);
                //wczytuje elementy
                while (xr.Read())
                {
                    //sprawdza czy typ wezła to element oraz czy jest to konfiguracja
                    if (xr.NodeType == XmlNodeType.Element && xr.Name.Equals("Ustawienia"))
                    {
                        //wczytaj dane
                        while (xr.Read())
                        {
                            //poprawne rozpoznawanie tagu
                            if (xr.NodeType == XmlNodeType.EndElement && xr.Name.Equals("Ustawienia"))
                            {
                                // Stops at the closing tag of the settings block. The outer loop
                                // then keeps scanning, so a second Ustawienia block would be read
                                // over the first.
                                break;
                            }
                            if (xr.NodeType == XmlNodeType.Element)
                            {                                
                                // Elements are matched by name, so their order in the file does
                                // not matter, and unknown names fall to default and are ignored.
                                // For example, reading <Predkosc>3</Predkosc> moves onto the text
                                // node "3" and sets iSpeed to 3.
                                switch (xr.Name)
                                {
                                    case "PortCOM":
                                        xr.Read();
                                        if (xr.NodeType == XmlNodeType.Text)
                                        {
                                            iPort = int.Parse(xr.Value);
                                        }
                                        else
                                        {
                                            // -1 marks an element that was present but empty. It
                                            // is kept as is and would be written back by the next
                                            // save.
                                            iPort = -1;//brak nazwy -> bardzo zły plik konfiguracyjny
                                        }
                                        break;
                                    case "Parzystosc":
                                        xr.Read();
                                        if (xr.NodeType == XmlNodeType.Text)
                                        {
                                            iParity = int.Parse(xr.Value);
                                        }
                                        else
                                        {
                                            iParity = -1;//brak nazwy -> bardzo zły plik konfiguracyjny
                                        }
                                        break;
                                    case "Predkosc":
                                        xr.Read();
                                        if (xr.NodeType == XmlNodeType.Text)
                                        {
                                            iSpeed = int.Parse(xr.Value);
                                        }
                                        else
                                        {
                                            iSpeed = -1;//brak nazwy -> bardzo zły plik konfiguracyjny
                                        }
                                        break;
                                    case "AdresSiec":
                                        xr.Read();
                                        if (xr.NodeType == XmlNodeType.Text)
                                        {
                                            // The network address is stored in hex, and the saver
                                            // writes it with ToString("X"). For example, 250 is
                                            // saved as "FA" and read back as 250. HexNumber
                                            // accepts both upper and lower case digits.
                                            iChannel = int.Parse(xr.Value, System.Globalization.NumberStyles.HexNumber);
                                        }
                                        else
                                        {
                                            iChannel = -1;//brak nazwy -> bardzo zły plik konfiguracyjny
                                        }
                                        break;
                                    case "BudzenieOpto":
                                        xr.Read();
                                        if (xr.NodeType == XmlNodeType.Text)
                                        {
                                            iWakeUp = int.Parse(xr.Value);
                                        }
                                        else
                                        {
                                            iWakeUp = -1;//brak nazwy -> bardzo zły plik konfiguracyjny
                                        }
                                        break;
                                    case "Szyfrowanie":
                                        xr.Read();
                                        if (xr.NodeType == XmlNodeType.Text)
                                        {
                                            iSzyfrowanie = int.Parse(xr.Value);
                                        }
                                        else
                                        {
                                            iSzyfrowanie = -1;//brak nazwy -> bardzo zły plik konfiguracyjny
                                        }
                                        break;
                                    case "PoWoGaz":
                                        xr.Read();
                                        if (xr.NodeType == XmlNodeType.Text)
                                        {
                                            iPoWoGaz = int.Parse(xr.Value);
                                        }
                                        else
                                        {
                                            iPoWoGaz = -1;//brak nazwy -> bardzo zły plik konfiguracyjny
                                        }
                                        break;
                                    case "timeout":
                                        xr.Read();
                                        if (xr.NodeType == XmlNodeType.Text)
                                        {
                                            iTimeOut = int.Parse(xr.Value);
                                        }
                                        else
                                        {
                                            iTimeOut = -1;//brak nazwy -> bardzo zły plik konfiguracyjny
                                        }
                                        break;
                                    case "interwal":
                                        xr.Read();
                                        if (xr.NodeType == XmlNodeType.Text)
                                        {
                                            iInterwal = int.Parse(xr.Value);
                                        }
                                        else
                                        {
                                            iInterwal = -1;//brak nazwy -> bardzo zły plik konfiguracyjny
                                        }
                                        break;
                                    case "jezyk":
                                        xr.Read();
                                        if (xr.NodeType == XmlNodeType.Text)
                                        {
                                            if (xr.Value.Equals("pl"))
                                            {
                                                // Changing CurrentUICulture here affects the whole
                                                // thread. Because this runs from the constructor,
                                                // the ResourceManager lookups in FormTransmisja_Load then
                                                // return texts in this language.
                                                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("pl");
                                            }
                                            else if (xr.Value.Equals("en"))
                                            {
                                                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");
                                            }
                                            else if (xr.Value.Equals("ru"))
                                            {
                                                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ru");
                                            }
                                        }
                                        else
                                        {
                                            // An unrecognized value leaves the culture as it was;
                                            // only an empty element forces "pl".
                                            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("pl");
                                        }
                                        break;
                                    case "weryfikacja":
                                        xr.Read();
                                        if (xr.NodeType == XmlNodeType.Text)
                                        {
                                            // bool.Parse ignores case, so it accepts the
                                            // "true"/"false" that XmlWriter.WriteValue(bool)
                                            // produces.
                                            bWeryfikacja = bool.Parse(xr.Value);
                                        }
                                        else
                                        {
                                            bWeryfikacja = false;
                                        }
                                        break;
                                    case "TypKomunikacji":
	                                      xr.Read();
	                                      if (xr.NodeType == XmlNodeType.Text)
	                                      {
		                                      // These strings match the enum names that the saver
		                                      // writes with ToString(). Anything else, or an empty
		                                      // element, falls back to COM.
		                                      if (xr.Value == "COM")
			                                      typPolaczenia=TypKomunikacji.COM;
		                                      else if (xr.Value == "IP")
			                                      typPolaczenia=TypKomunikacji.IP;
		                                      else
			                                      typPolaczenia=TypKomunikacji.COM;
	                                      }
	                                      else
		                                      typPolaczenia = TypKomunikacji.COM;
				                          break;
	                                case "AdresIP":
                                          xr.Read();
                                          if (xr.NodeType == XmlNodeType.Text)
                                          {
			                                  // The stored address is not validated here; only the
			                                  // OK handler checks it with IpSprawdzPoprawnosc.
			                                  sAdresIP=xr.Value;
                                          }
                                          else
			                                  sAdresIP="0.0.0.0";
		                                  break;
	                                case "PortIP":
                                          xr.Read();
                                          if (xr.NodeType == XmlNodeType.Text)
                                          {
			                                  sPortIP=xr.Value;
                                          }
                                          else
			                                  sPortIP="10001";
		                                  break;
                                    default:                                        
                                        break;
                                }
                            }                            
                        }//while()
                    }//if()
                }//while()
                // These lines run only on success. If the file has no Ustawienia element at all,
                // the method still returns 0 and the fields keep their type defaults: 0, false and
                // null.
                xr.Close();
                st.Close();
            }
            catch (Exception err)
            {
                if (xr != null) xr.Close();
                if (st != null) st.Close();
                // When this runs from the constructor, _res has not been assigned yet, so the
                // caption is left empty instead of dereferencing null.
                MessageBox.Show(err.Message, _res != null ? _res.GetString("program") : String.Empty);
                // A nonzero result is the constructor's cue to apply its defaults.
                return (1);
            }
            return (0);
        }
        /// <summary>
        /// metoda do zapisu ustawień do pliku konfiguracyjnego
        /// </summary>
        /// <param name="file">nazwa pliku</param>
        /// <return>
        /// 0 - zapis się udał
        /// </return>
        internal int zapiszUstawienia(string file)
        {
            XmlWriterSettings ustawienia = new XmlWriterSettings();
            ustawienia.Indent = true;
            ustawienia.IndentChars = "   ";
            ustawienia.ConformanceLevel = ConformanceLevel.Document;
            ustawienia.CloseOutput = false;
            ustawienia.OmitXmlDeclaration = false;
            // A null file name falls back to the same file the loader reads. The file is created
            // inside the try, so a failure to open it is handled by the catch below.
            XmlWriter tekst = null;
            try
            {
                tekst = XmlWriter.Create(file ?? "ElfSerwis.config", ustawienia);
                tekst.WriteStartDocument();
                tekst.WriteComment("Ustawienia programu ElfSerwis");
                // The elements are written in a fixed order, but the loader matches them by name,
                // so order is not a contract between the two.
                tekst.WriteStartElement("Ustawienia");
                    tekst.WriteStartElement("PortCOM");
                    tekst.WriteValue(iPort);
                    tekst.WriteEndElement();
                    tekst.WriteStartElement("Parzystosc");
                    tekst.WriteValue(iParity);
                    tekst.WriteEndElement();
                    tekst.WriteStartElement("Predkosc");
                    tekst.WriteValue(iSpeed);
                    tekst.WriteEndElement();
                    tekst.WriteStartElement("AdresSiec");
                    // "X" gives uppercase hex without a prefix. For example, 10 is written as "A",
                    // which the loader parses back with HexNumber.
                    tekst.WriteValue(iChannel.ToString("X"));
                    tekst.WriteEndElement();
                    tekst.WriteStartElement("BudzenieOpto");
                    tekst.WriteValue(iWakeUp);
                    tekst.WriteEndElement();
                    tekst.WriteStartElement("Szyfrowanie");
                    tekst.WriteValue(iSzyfrowanie);
                    tekst.WriteEndElement();
                    tekst.WriteStartElement("PoWoGaz");
                    tekst.WriteValue(iPoWoGaz);
                    tekst.WriteEndElement();
                    tekst.WriteStartElement("timeout");
                    tekst.WriteValue(iTimeOut);
                    tekst.WriteEndElement();
                    tekst.WriteStartElement("interwal");
                    tekst.WriteValue(iInterwal);
                    tekst.WriteEndElement();
                    tekst.WriteStartElement("jezyk");
                        // The language part of the culture is compared, so a specific culture
                        // such as "pl-PL" is saved as "pl"; unknown languages fall through to
                        // "en".
                        if(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("pl"))
                        {
                            tekst.WriteValue("pl");
                        }
                        else if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("en"))
                        {
                            tekst.WriteValue("en");
                        }
                        else if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("ru"))
                        {
                            tekst.WriteValue("ru");
                        }
                        else
                        {
                            tekst.WriteValue("en");
                        }
                    tekst.WriteEndElement();
                    tekst.WriteStartElement("weryfikacja");
                        // WriteValue(bool) writes lowercase "true"/"false", which bool.Parse in
                        // the loader reads back.
                        tekst.WriteValue(bWeryfikacja);
                    tekst.WriteEndElement();
					tekst.WriteStartElement("TypKomunikacji");
						// The enum name, "COM" or "IP", is exactly what the loader compares
						// against.
						tekst.WriteValue(typPolaczenia.ToString());
					tekst.WriteEndElement();
					tekst.WriteStartElement("AdresIP");
						tekst.WriteValue(sAdresIP);
					tekst.WriteEndElement();
					tekst.WriteStartElement("PortIP");
						tekst.WriteValue(sPortIP);
					tekst.WriteEndElement();
                tekst.WriteEndElement();
                tekst.Flush();
                tekst.Close();
            }
            catch (Exception err)
            {
                // The writer is closed on error as well, so the file is released before the
                // message appears. _res is set by this time, because saving happens only from the
                // OK handler, after FormTransmisja_Load.
                if (tekst != null) tekst.Close();
                MessageBox.Show(err.Message, _res.GetString("program"));
                return (1);
            }
            return (0);
        }

        /// <summary>
        /// metoda sprawdza tekst wprowadzony w polu adres sieciowy (textBoxAddress)
        /// </summary>
        /// <param name="sender">obiekt wywołujący</param>
        /// <param name="e">klasa argumentów zdarzenia</param>
        private void textBoxAddress_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled to true drops the keystroke. Control characters such as Backspace
            // always pass the first check, so editing keys keep working.
            try
            {
                //eliminuj znak niewłaściwy oraz sprawdź czy 
                //litera nie jest wstawiana w złym miejscu
                if ((!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar)))
                {
                    e.Handled = true;
                    return;
                }
                // Once three characters are present, further letters and digits are refused, which
                // is the same limit as the box's MaxLength of 3.
                if (textBoxAddress.TextLength > 2)
                {
                    if (Char.IsLetterOrDigit(e.KeyChar))
                    {
                        e.Handled = true;
                        return;
                    }
                }
                if (Char.IsDigit(e.KeyChar))
                {
                    // The key replaces the selection at the caret, and the result is tested
                    // against the 1–250 range shown next to the box. For example, "25" + '0' gives
                    // 250 and is allowed, while "25" + '1' gives 251 and is blocked. Text that
                    // does not parse, such as pasted letters, throws, and the catch drops the key.
                    if (int.Parse(this.textBoxAddress.Text.Remove(this.textBoxAddress.SelectionStart, this.textBoxAddress.SelectionLength).Insert(this.textBoxAddress.SelectionStart, e.KeyChar.ToString())) > 250)
                    {
                        e.Handled = true;
                        return;
                    }
                }
                //ucpitalizuj znak
                e.KeyChar = e.KeyChar.ToString().ToUpperInvariant()[0];
            }
            catch (Exception)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The two radio buttons share a group box, so checking either one changes the COM button
        /// and raises this event. That makes this single handler enough to switch both sets of
        /// controls.
        /// </summary>
        private void radioButtonPortCom_CheckedChanged(object sender, EventArgs e)
        {
			//włącz lub wyłącz dostęp do adresów i portów szeregowych
            this.labelAdresIP.Enabled = !radioButtonPortCom.Checked;
            // The IP fields are enabled exactly when COM is not selected.
            this.labelPort.Enabled = !radioButtonPortCom.Checked;
            this.textBoxAdresIP.Enabled = !radioButtonPortCom.Checked;
            this.maskedTextBoxPortIP.Enabled = !radioButtonPortCom.Checked;

            this.label1.Enabled = radioButtonPortCom.Checked;
            this.label3.Enabled = radioButtonPortCom.Checked;
            this.label4.Enabled = radioButtonPortCom.Checked;
            // The COM port box sits outside the group box, so it has to be toggled here explicitly
            // along with the serial fields inside it.
            this.textBoxPortCom.Enabled = radioButtonPortCom.Checked;
            this.comboBoxPredkosc.Enabled = radioButtonPortCom.Checked;
        }

        /// <summary>
        /// Left empty because switching to TCP/IP already unchecks the COM button, and the handler
        /// above does all the enabling.
        /// </summary>
        private void radioButtonTcpip_CheckedChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// These fields are the state shared by the loader, the saver, FormTransmisja_Load and the OK
        /// handler. They are internal, so code elsewhere in the assembly can read them.
        /// </summary>
        internal int iPort;
        /// <summary>
        /// 0 or 1 for off or on, like iSzyfrowanie and iPoWoGaz; the loader stores -1 when the
        /// element is empty.
        /// </summary>
        internal int iWakeUp;
        /// <summary>
        /// The device network address, saved to the file in hex.
        /// </summary>
        internal int iChannel;
        /// <summary>
        /// An index into comboBoxPredkosc, not a baud rate; iParity is likewise an index into
        /// comboBoxParzystosc.
        /// </summary>
        internal int iSpeed;
        internal int iParity;
        internal int iSzyfrowanie;
        internal int iPoWoGaz;
        /// <summary>
        /// In milliseconds, like iInterwal.
        /// </summary>
        internal int iTimeOut;
        internal int iInterwal;
        internal bool bWeryfikacja ;
        internal string sAdresIP;
        /// <summary>
        /// Kept as text exactly as typed or read; it is never parsed.
        /// </summary>
        internal string sPortIP;
        internal TypKomunikacji typPolaczenia;
        
    }
}
