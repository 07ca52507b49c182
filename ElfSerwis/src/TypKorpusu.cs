/*
 * Reads a list of TypKorpusu records from an XML file decoded as code page 1250, and writes a
 * fixed set of five records back in the same element layout. TypyKorpusu.wczytajTypy clears and
 * refills its typy list, always appending one trailing record named nieznany, while zapiszTypy
 * writes its own local list and leaves typy unchanged. Most value fields in TypKorpusu have a
 * paired ...Nazwa string that some constructors fill with the matching element name. Both methods
 * show a message box and return 1 when an exception occurs in their guarded part, and return 0
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Windows.Forms;




namespace ElfSerwis
{
    /// <summary>
    /// The ...Nazwa label fields are read-only from outside and set only by constructors, while the
    /// value fields have setters so wczytajTypy can fill a record that was created empty.
    /// </summary>
    public class TypKorpusu
    {
        private String _typIDnazwa;
        private int _typID;
        private String _typNazwaNazwa;
        private String _typNazwa;
        private String _wartosc1LitrNazwa;
        private int _wartosc1Litr;
        private String _stalaImpNazwa;
        private String _stalaImp;
        private String _wartoscImpNazwa;
        private int _wartoscImp;
        private String _wyjscieImpImpObr;
        private int _przeplywTab;
        private String _przeplywMaks;
        /// <summary>
        /// A plain internal field rather than a property; the parameterless and ten-argument
        /// constructors leave it null, and zapiszTypy omits its element when it is null or empty.
        /// </summary>
        internal String ProgRozruchu;
        /// <summary>
        /// All strings become "" and all ints 0, except ProgRozruchu, which stays null; wczytajTypy
        /// creates each record this way and then fills only the elements that appear in the file.
        /// </summary>
        public TypKorpusu()
        {
            _typIDnazwa = "";
            _typID = 0;
            _typNazwaNazwa = "";
            _typNazwa = "";
            _wartosc1LitrNazwa = "";
            _wartosc1Litr = 0;
            _stalaImpNazwa = "";
            _stalaImp = "";
            _wartoscImpNazwa = "";
            _wartoscImp = 0;
            _wyjscieImpImpObr = "";
            _przeplywTab = 0;
            _przeplywMaks = "";
        }//Konstruktor
        /// <summary>
        /// The labels are set to the element names that wczytajTypy and zapiszTypy use;
        /// _wyjscieImpImpObr and _przeplywMaks stay null and _przeplywTab stays 0, so zapiszTypy
        /// skips the first two elements and writes PrzeplywTab as 0.
        /// </summary>
        public TypKorpusu(int id, String nazwaTypu, int wartosc1Litr, String stalaImp, int wartoscImp, String progRozruchu)
        {
            _typIDnazwa = "TypID";
            _typID = id;
            _typNazwaNazwa = "TypNazwa";
            _typNazwa = nazwaTypu;
            _wartosc1LitrNazwa = "Wartosc1Litr";
            _wartosc1Litr = wartosc1Litr;
            _stalaImpNazwa = "StalaImp";
            _stalaImp = stalaImp;
            _wartoscImpNazwa = "WartoscImp";
            _wartoscImp = wartoscImp;
            ProgRozruchu = progRozruchu;
        }//Konstruktor
        /// <summary>
        /// Takes label and value pairs in field order (label, then value); ProgRozruchu,
        /// _wyjscieImpImpObr, _przeplywTab and _przeplywMaks are not assigned and keep null or 0.
        /// </summary>
        public TypKorpusu(String id, int w1, String nazwaTypu, String w2, String wartosc1Litr, int w3,
            String stalaImp, String w4, String wartoscImp, int w5)
        {
            _typIDnazwa = id;
            _typID = w1;
            _typNazwaNazwa = nazwaTypu;
            _typNazwa = w2;
            _wartosc1LitrNazwa = wartosc1Litr;
            _wartosc1Litr = w3;
            _stalaImpNazwa = stalaImp;
            _stalaImp = w4;
            _wartoscImpNazwa = wartoscImp;
            _wartoscImp = w5;
        }//Konstruktor
        public String TypIDnazwa
        {
            get { return _typIDnazwa; }
        }
        public int TypID
        {
            get { return _typID; }
            set { _typID = value; }
        }
        public String TypNazwaNazwa
        {
            get { return _typNazwaNazwa; }
        }
        public String TypNazwa
        {
            get { return _typNazwa; }
            set { _typNazwa = value; }
        }
        public String Wartosc1LitrNazwa
        {
            get { return _wartosc1LitrNazwa; }
        }
        public int Wartosc1Litr
        {
            get { return _wartosc1Litr; }
            set { _wartosc1Litr = value; }
        }
        public String StalaImpNazwa
        {
            get { return _stalaImpNazwa; }
        }
        public String StalaImp
        {
            get { return _stalaImp; }
            set { _stalaImp = value; }
        }
        public String WartoscImpNazwa
        {
            get { return _wartoscImpNazwa; }
        }
        public int WartoscImp
        {
            get { return _wartoscImp; }
            set { _wartoscImp = value; }
        }
        public String WyjscieImpImpObr
        {
            get { return _wyjscieImpImpObr; }
            set { _wyjscieImpImpObr = value; }
        }
        public int PrzeplywTab
        {
            get { return _przeplywTab; }
            set { _przeplywTab = value; }
        }
        public String PrzeplywMaks
        {
            get { return _przeplywMaks; }
            set { _przeplywMaks = value; }
        }
    }


    public class TypyKorpusu
    {
        internal List<TypKorpusu> typy;
        /// <summary>
        /// Kept as fields so the catch block in wczytajTypy can close whichever of the two was
        /// opened; after a call they still refer to the closed objects.
        /// </summary>
        XmlReader rdr;
        System.IO.StreamReader stream;


        public TypyKorpusu()
        {
            // lista jest dynamicznie powiększana w przypadku powiększenia
	        // (dopisana na koncu)
            typy = new List<TypKorpusu>(6);
        }// ---Konsruktor klasy TypyKorpusu---
        
        
        
        /// <summary>
        /// Scans the whole document for TypKorpusu elements, adds an empty record for each one and
        /// copies its known child elements into it, then appends the nieznany record; a file with
        /// no TypKorpusu elements yields a list holding only that record.
        /// </summary>
        public Int32 wczytajTypy(String file)
        {
        	Int32 i;

            XmlReaderSettings typyXMLdef = new XmlReaderSettings();
            typyXMLdef.ConformanceLevel = ConformanceLevel.Document;
            //Ignore insignificant whitespace.
            typyXMLdef.IgnoreWhitespace = true;
            
            try
            {
                // Code page 1250 is fixed here, so the file is decoded with it whatever encoding
                // its XML declaration names.
                stream = new System.IO.StreamReader(@file, System.Text.Encoding.GetEncoding(1250));
                rdr = XmlReader.Create(stream, typyXMLdef);               

                // The list is cleared before parsing, so an exception part-way through leaves only
                // the records added so far, without the trailing nieznany record.
                typy.Clear();
                // During parsing, i is the index of the record being filled, that is typy.Count -
                // 1.
                i = 0;
                
                while (rdr.Read())
                {
                    if (rdr.NodeType == XmlNodeType.Element && rdr.Name.CompareTo("TypKorpusu") == 0)
                    {
                        typy.Add(new TypKorpusu());
                        // Reads the record's children until the matching end tag; elements with
                        // names not listed in the switch are skipped.
                        while (rdr.Read())
                        {
                            if (rdr.NodeType == System.Xml.XmlNodeType.EndElement &&
                                rdr.Name.CompareTo("TypKorpusu") == 0)
                            {
                                break;
                            }
                            if (rdr.NodeType == System.Xml.XmlNodeType.Element)
                            {
                                switch (rdr.Name)
                                {
                                    case "TypID":
                                        // Read moves from the start tag to the element's content:
                                        // text is parsed, and anything else, e.g. the end tag of
                                        // an empty <TypID></TypID>, gives -1; non-numeric text
                                        // makes Convert.ToInt32 throw FormatException, which ends
                                        // the whole load with 1.
                                        rdr.Read();
                                        if (rdr.NodeType == System.Xml.XmlNodeType.Text)
                                        {
                                            typy[i].TypID = Convert.ToInt32(rdr.Value);
                                        }
                                        else
                                        {
                                            typy[i].TypID = -1;
                                        }
                                        break;
                                    case "TypNazwa":
                                        rdr.Read();
                                        if (rdr.NodeType == System.Xml.XmlNodeType.Text)
                                        {
                                            // Only the name is trimmed; the other text values are
                                            // stored exactly as read.
                                            typy[i].TypNazwa = rdr.Value.Trim();
                                        }
                                        else
                                        {
                                            typy[i].TypNazwa = "---";
                                        }
                                        break;
                                    case "Wartosc1Litr":
                                        rdr.Read();
                                        if (rdr.NodeType == System.Xml.XmlNodeType.Text)
                                        {
                                            typy[i].Wartosc1Litr = Convert.ToInt32(rdr.Value);
                                        }
                                        else
                                        {
                                            typy[i].Wartosc1Litr = -1;
                                        }
                                        break;
                                    case "StalaImp":
                                        rdr.Read();
                                        if (rdr.NodeType == System.Xml.XmlNodeType.Text)
                                        {
                                            typy[i].StalaImp = rdr.Value;
                                        }
                                        else
                                        {
                                            typy[i].StalaImp = "";
                                        }
                                        break;
                                    case "WartoscImp":
                                        rdr.Read();
                                        if (rdr.NodeType == System.Xml.XmlNodeType.Text)
                                        {
                                            typy[i].WartoscImp = Convert.ToInt32(rdr.Value);
                                        }
                                        else
                                        {
                                            typy[i].WartoscImp = -1;
                                        }
                                        break;
                                    case "WyjscieImpImpObr":
                                        rdr.Read();
                                        if (rdr.NodeType == System.Xml.XmlNodeType.Text)
                                        {
                                            typy[i].WyjscieImpImpObr = rdr.Value;
                                        }
                                        else
                                        {
                                            typy[i].WyjscieImpImpObr = "";
                                        }
                                        break;
                                    case "PrzeplywTab":
                                        rdr.Read();
                                        if (rdr.NodeType == System.Xml.XmlNodeType.Text)
                                        {
                                            typy[i].PrzeplywTab = Convert.ToInt32(rdr.Value);
                                        }
                                        else
                                        {
                                            typy[i].PrzeplywTab = -1;
                                        }
                                        break;
                                    case "PrzeplywMaks":
                                        rdr.Read();
                                        if (rdr.NodeType == System.Xml.XmlNodeType.Text)
                                        {
                                            typy[i].PrzeplywMaks = rdr.Value;
                                        }
                                        else
                                        {
                                            typy[i].PrzeplywMaks = "";
                                        }
                                        break;
                                    case "ProgRozruchu":
                                        rdr.Read();
                                        if (rdr.NodeType == System.Xml.XmlNodeType.Text)
                                        {
                                            // float.Parse and ToString use the current culture,
                                            // and Math.Round rounds half to even: under a
                                            // comma-decimal culture "2,25" becomes 2.2 and is
                                            // stored as "2,2", while a culture with a period
                                            // decimal separator does not read the comma as a
                                            // decimal point.
                                            typy[i].ProgRozruchu = Math.Round(float.Parse(rdr.Value),1).ToString();
                                        }
                                        else
                                        {
                                            typy[i].ProgRozruchu = "";
                                        }
                                        break;  
                                }
                            }
                        }
                        // Incremented only after the record's end tag, so once parsing finishes i
                        // equals the number of records read.
                        i++; // zwiekszam licznik zarejestrowanych typow korpusow
                    }
                }
                /* dodanie zawsze jednego dodatkowego korpusu nieznanego (istnieje zawsze najmniej 1 typ*/
                typy.Add(new TypKorpusu());  
                // Index i is the record just appended, e.g. five TypKorpusu elements fill indexes
                // 0 to 4 and this one is index 5; it is built by the parameterless constructor, so
                // its ID is 0.
                typy[i].TypNazwa = "nieznany";
                rdr.Close();
                stream.Close();
                 
            }
            catch(Exception e)
            {
                // Either object can still be null when the exception is raised before or while it
                // is created, such as for a missing file.
                if (rdr != null)
                {
                    rdr.Close();
                }
                if (stream != null)
                {
                    stream.Close();
                }
                // The caller only receives 1; the exception message is shown to the user and is
                // not passed on.
                System.Windows.Forms.MessageBox.Show(e.Message);
                return 1;
            }
            return 0;
        }
		
        /// <summary>
        /// Writes five hard-coded records under a TypyKorpusow root in the layout that wczytajTypy
        /// reads, ignoring the contents of the typy field.
        /// </summary>
        public Int32 zapiszTypy(String file)
        {
            List<TypKorpusu> typy = new List<TypKorpusu>(5); // zapisuje typy domyslne; wczytana lista zostaje bez zmian
            // Arguments are ID, name, Wartosc1Litr, StalaImp, WartoscImp and ProgRozruchu; the
            // decimal strings use a comma, which wczytajTypy reads back correctly only under a
            // comma-decimal culture.
            typy.Add(new TypKorpusu(0,"JS90-0,6-NI", 390629,"100,000",3906, "2,5")); //JS90 0,6
            typy.Add(new TypKorpusu(1,"JS90-1-NI", 0, "0", 0, "2,5")); //JS90 1-NI
            typy.Add(new TypKorpusu(2,"JS90-1,5-NI", 390645, "50,000", 7813, "4,5")); //JS90 1,5-NI
            typy.Add(new TypKorpusu(3,"JS90-1,5-G1-NI", 0, "0", 0, "4,5")); //JS90 1,5-G1-NI
            typy.Add(new TypKorpusu(4,"JS90-2,5-NI", 390600, "32,000", 12207, "7,5")); //JS90 2,5-NI

            XmlWriterSettings typyXMLut = new XmlWriterSettings();
            typyXMLut.Indent = true;
            typyXMLut.IndentChars = "   ";
            typyXMLut.ConformanceLevel = ConformanceLevel.Document;
            typyXMLut.CloseOutput = false;
            typyXMLut.OmitXmlDeclaration = false;
            // XmlWriter.Create and the writes outside the loop's try block are not caught here, so
            // their exceptions reach the caller instead of returning 1.
            XmlWriter wtr = XmlWriter.Create(file, typyXMLut);
            wtr.WriteStartDocument();

            // Program.ResMgr must be assigned before this call, because this line reads the
            // comment text from it under the key korpusyZapis.
            wtr.WriteComment(Program.ResMgr.GetString("korpusyZapis"));
            wtr.WriteStartElement("TypyKorpusow");
            foreach (TypKorpusu typ in typy)
            {
                try
                {
                    wtr.WriteStartElement("TypKorpusu");
                    wtr.WriteStartElement("TypID");
                    // WriteValue writes the int in invariant form, which Convert.ToInt32 parses
                    // back on loading.
                    wtr.WriteValue(typ.TypID);
                    wtr.WriteEndElement();
                    wtr.WriteElementString("TypNazwa", typ.TypNazwa);
                    wtr.WriteStartElement("Wartosc1Litr");
                    wtr.WriteValue(typ.Wartosc1Litr);
                    wtr.WriteEndElement();
                    wtr.WriteElementString("StalaImp", typ.StalaImp);
                    wtr.WriteStartElement("WartoscImp");
                    wtr.WriteValue(typ.WartoscImp);
                    wtr.WriteEndElement();
                    // Empty optional values are left out, and on loading an absent element keeps
                    // the value from the parameterless constructor ("" for these two strings).
                    if (!String.IsNullOrEmpty(typ.WyjscieImpImpObr))
                        wtr.WriteElementString("WyjscieImpImpObr", typ.WyjscieImpImpObr);
                    wtr.WriteStartElement("PrzeplywTab");
                    wtr.WriteValue(typ.PrzeplywTab);
                    wtr.WriteEndElement();
                    if (!String.IsNullOrEmpty(typ.PrzeplywMaks))
                        wtr.WriteElementString("PrzeplywMaks", typ.PrzeplywMaks);
                    if (!String.IsNullOrEmpty(typ.ProgRozruchu))
                        wtr.WriteElementString("ProgRozruchu", typ.ProgRozruchu);
                    wtr.WriteEndElement();
                }
                catch (Exception e)
                {
                    // The writer is closed and the method returns at the first failing record, so
                    // the file keeps only the output written before that record.
                    wtr.Close();
                    System.Windows.Forms.MessageBox.Show(e.Message);
                    return 1;
                }
            }
            // Closes the TypyKorpusow root; Flush and Close then write out any output still
            // buffered and release the file.
            wtr.WriteEndElement();
            wtr.Flush();
            wtr.Close();
            return 0;
        }
        
	}
}
