/*
 * Holds one settings record in which nearly every option is a string state taken from listaNA,
 * plus two nested groups: WartosciPoczatkowe with eight options and OpcjeTransmisja with five. An
 * object comes either from the public constructor, which runs CzyscDomyslne, or from the
 * deserialization constructor, which reads each field by key from a SerializationInfo.
 * CzyscDomyslne moves the options to their default state and czyscNieaktywne to the inactive one,
 * and each nested group resets itself in place through its own domyslne or nieaktywne method. The
 * static lists and the two shared state strings are used by the outer class and both nested
 * classes.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;


namespace ElfSerwis
{
    /// <summary>
    /// Implementing ISerializable means a formatter rebuilds the object through the protected
    /// (SerializationInfo, StreamingContext) constructor rather than by filling fields directly, so
    /// that constructor must set every field itself.
    /// </summary>
    [Serializable]
    public class KonfiguracjaElfSerwis : ISerializable
    {

        /// <summary>
        /// Two states, index 0 inactive and index 1 active; domyslna and nieaktywne below are taken
        /// from it, and OpcjeTransmisja.domyslne also indexes it directly.
        /// </summary>
        internal static string[] listaNA = new string[2] { "Nieaktywne", "Aktywne" };
        /// <summary>
        /// Four states whose first and last entries are the same strings as the two entries of
        /// listaNA, so either listaNA value is also a member of this list.
        /// </summary>
        internal static string[] listaNOZA = new string[4] { "Nieaktywne", "Odczyt", "Zapis", "Aktywne" };
        
        /// <summary>
        /// Static initializers run in textual order, so this line must stay below listaNA; moved
        /// above it, listaNA would still be null and the type initializer would throw.
        /// </summary>
        internal static string domyslna = listaNA[1];
        /// <summary>
        /// Shared by the outer class and both nested classes; inside the nested classes this name
        /// is hidden by their own nieaktywne methods, which is why they qualify it.
        /// </summary>
        internal static string nieaktywne = listaNA[0];

        /// <summary>
        /// Each string option holds one listaNA entry after CzyscDomyslne or czyscNieaktywne,
        /// although the property setters and the deserialization constructor accept any string.
        /// </summary>
        protected string _daneKalPobierz;
        protected string _daneKalWyslij;
        protected string _daneKalWyslijStandard;
        protected string _sprawdzKal;
        protected string _wprowadzenieTrybRegTemp;
        protected string _wyjscieTrybRegTemp;
        protected string _wprowadzenieTrybRegTempUsr;
        protected string _odczytUsrWspRegulacji;
        protected string _segRegTempPobierz;
        protected string _segRegTempWyslij;
        protected string _trybTestCiepla;
        protected string _trybTestCieplaObj;
        protected string _nrSieciowy;
        protected string _nrKlienta;
        protected string _nrWersji;
        protected string _dataGodzina;
        protected string _komunikacja;
        /// <summary>
        /// Not null after either constructor; CzyscDomyslne creates it when it is missing.
        /// </summary>
        protected WartosciPoczatkowe _wartosciPoczatkowe;
        protected string _zerowanieCzasowPracy;
        protected string _iloscBajtowUart;
        protected string _crc;
        protected string _cewkiTest;
        protected string _nrFabrDomyslny;
        protected string _konfMbus;
        protected string _miejsceMontazu;
        protected string _trybMagazynowania;
        protected string _generujRaport;
        protected string _czasPrzekroczeniaPrzeplywu;
        protected string _operacjeSeryjne;
        /// <summary>
        /// Same rule as _wartosciPoczatkowe: both constructors leave it set.
        /// </summary>
        protected OpcjeTransmisja _transmisja;
        protected string _jezyk;
        protected string _pomoc;
        protected string _korpus;
        protected string _wejsciaDodatkowe;
        protected string _archiwa;
        protected string _pozostale;



        /// <summary>
        /// Eight options treated as one group; a new instance starts them all at domyslna, and the
        /// outer class resets an existing instance in place rather than replacing it.
        /// </summary>
        [Serializable]
        public class WartosciPoczatkowe
        {
            private string _energiaCieplna;
            private string _energiaChlodu;
            private string _objetoscGlowna;
            private string _objetoscDodatkowa1;
            private string _objetoscDodatkowa2;
            private string _objetoscDodatkowa3;
            private string _objetoscDodatkowa4;
            private string _objetoscChlodu;
            
            public string EnergiaCieplna
            {
                get { return _energiaCieplna; }
                set { _energiaCieplna = value; }
            }

            public string EnergiaChlodu
            {
                get { return _energiaChlodu; }
                set { _energiaChlodu = value; }
            }

            public string ObjetoscGlowna
            {
                get { return _objetoscGlowna; }
                set { _objetoscGlowna = value; }
            }
            public string ObjetoscDodatkowa1
            {
                get { return _objetoscDodatkowa1; }
                set { _objetoscDodatkowa1 = value; }
            }
            public string ObjetoscDodatkowa2
            {
                get { return _objetoscDodatkowa2; }
                set { _objetoscDodatkowa2 = value; }
            }
            public string ObjetoscDodatkowa3
            {
                get { return _objetoscDodatkowa3; }
                set { _objetoscDodatkowa3 = value; }
            }
            public string ObjetoscDodatkowa4
            {
                get { return _objetoscDodatkowa4; }
                set { _objetoscDodatkowa4 = value; }
            }


            public string ObjetoscChlodu
            {
                get { return _objetoscChlodu; }
                set { _objetoscChlodu = value; }
            }
            public WartosciPoczatkowe()
            {
                domyslne();
            }
            /// <summary>
            /// The chained assignment is evaluated right to left, so all eight fields end up
            /// referring to the same domyslna string.
            /// </summary>
            internal void domyslne()
            {
                _energiaCieplna =
                _energiaChlodu =
                _objetoscGlowna =
                _objetoscDodatkowa1 =
                _objetoscDodatkowa2 =
                _objetoscDodatkowa3 =
                _objetoscDodatkowa4 =
                _objetoscChlodu = domyslna;
            }
            /// <summary>
            /// The outer field must be written as KonfiguracjaElfSerwis.nieaktywne here, because
            /// the bare name nieaktywne inside this class means this method, and assigning a method
            /// group to a string would not compile.
            /// </summary>
            internal void nieaktywne()
            {
                _energiaCieplna =
                _energiaChlodu =
                _objetoscGlowna =
                _objetoscDodatkowa1 =
                _objetoscDodatkowa2 =
                _objetoscDodatkowa3 =
                _objetoscDodatkowa4 =
                _objetoscChlodu = KonfiguracjaElfSerwis.nieaktywne;
            }
        }//WartosciPoczatkowe


        /// <summary>
        /// Five options that travel together; the constructor gives them their default states, and
        /// only four of them can be changed through properties.
        /// </summary>
        [Serializable]
        public class OpcjeTransmisja
        {
            private string _transmisja;
            private string _szyfrowanie;
            private string _elrotec;
            private string _optoElf;
            private string _weryfikacja;
  
            public OpcjeTransmisja()
            {
                domyslne();
            }//Konstruktor
            /// <summary>
            /// Unlike the other options, _elrotec and _weryfikacja start inactive (listaNA[0]), so
            /// after a reset to defaults three of the five options are active.
            /// </summary>
            internal void domyslne()
            {
                _transmisja = domyslna;
                _szyfrowanie = domyslna;
                _elrotec = listaNA[0];
                _optoElf = domyslna;
                _weryfikacja = listaNA[0];
            }
            /// <summary>
            /// Qualified for the same reason as in WartosciPoczatkowe.nieaktywne: the bare name
            /// would refer to this method.
            /// </summary>
            internal void nieaktywne()
            {
                _transmisja = KonfiguracjaElfSerwis.nieaktywne;
                _szyfrowanie = KonfiguracjaElfSerwis.nieaktywne;
                _elrotec = KonfiguracjaElfSerwis.nieaktywne;
                _optoElf = KonfiguracjaElfSerwis.nieaktywne;
                _weryfikacja = KonfiguracjaElfSerwis.nieaktywne;
            }
            public string Transmisja
            {
                get { return _transmisja; }
                set { _transmisja = value; }
            }
            public string Szyfrowanie
            {
                get { return _szyfrowanie; }
                set { _szyfrowanie = value; }
            }
            public string ElroTec
            {
                get { return _elrotec; }
                set { _elrotec = value; }
            }
            public string OptoElf
            {
                get { return _optoElf; }
                set { _optoElf = value; }
            }

            /// <summary>
            /// Read-only, so its value comes only from domyslne or nieaktywne; the deserialization
            /// constructor does not read it either, leaving it at listaNA[0].
            /// </summary>
            public string Weryfikacja
            {
                get { return _weryfikacja; }
            }
        }//OpcjeTransmisja
       
        /// <summary>
        /// Both nested references are still null when CzyscDomyslne runs here, so it creates fresh
        /// nested objects instead of resetting existing ones.
        /// </summary>
        public KonfiguracjaElfSerwis()
        {
            CzyscDomyslne();
        }//Konstruktor


        //konstruktor potrzebny do deserializacji
        protected KonfiguracjaElfSerwis(SerializationInfo info, StreamingContext context)
        {
            // Each key is the name under which a value is stored in the stream, and several differ
            // from their field names (for example _nrSieciowy comes from OdczytZapisNrSieciowego);
            // GetString throws SerializationException for an absent key, so renaming a key stops
            // stored data from loading.
            _archiwa = info.GetString("Archiwa");
            _cewkiTest = info.GetString("CewkiTest");
            _crc = info.GetString("Crc");
            _daneKalPobierz = info.GetString("DaneKalibracyjnePobierz");
            _daneKalWyslij = info.GetString("DaneKalibracyjneWyslij");
            _dataGodzina = info.GetString("DataGodzina");
            _iloscBajtowUart = info.GetString("IloscBajtowUart");
            _jezyk = info.GetString("Jezyk");

            _komunikacja = info.GetString("Komunikacja");
            _korpus = info.GetString("Korpus");
            _nrWersji = info.GetString("NrWersji");
            _nrSieciowy = info.GetString("OdczytZapisNrSieciowego");
            _nrKlienta = info.GetString("OdczytZapisNrKlienta");
            _operacjeSeryjne = info.GetString("OperacjeSeryjne");
            _pozostale = info.GetString("Pozostale");
            _daneKalWyslijStandard = info.GetString("SegmentKalibracyjnyWyslijStandard");
            _segRegTempPobierz = info.GetString("SegRegTempPobierz");
            _segRegTempWyslij = info.GetString("SegRegTempWyslij");
            _sprawdzKal = info.GetString("SprawdzKalibracje");
            // The new object starts with its defaults and only three of its options are read from
            // the stream, so Transmisja stays at domyslna and Weryfikacja at listaNA[0].
            _transmisja = new OpcjeTransmisja();
            _transmisja.OptoElf= info.GetString("TransmisjaOptoElf");
            _transmisja.ElroTec= info.GetString("TransmisjaElroTec");
            _transmisja.Szyfrowanie= info.GetString("TransmisjaSzyfrowanie");
            // Created with defaults first, then all eight options are overwritten from the stream.
            _wartosciPoczatkowe = new WartosciPoczatkowe();
            _wartosciPoczatkowe.EnergiaCieplna = info.GetString("EnergiaCieplna");
            _wartosciPoczatkowe.ObjetoscGlowna = info.GetString("ObjetoscGlowna");
            _wartosciPoczatkowe.EnergiaChlodu = info.GetString("EnergiaChlodu");
            _wartosciPoczatkowe.ObjetoscChlodu = info.GetString("ObjetoscChlodu");
            
            _wartosciPoczatkowe.ObjetoscDodatkowa1 = info.GetString("ObjetoscDodatkowa1");
            _wartosciPoczatkowe.ObjetoscDodatkowa2 = info.GetString("ObjetoscDodatkowa2");
            _wartosciPoczatkowe.ObjetoscDodatkowa3 = info.GetString("ObjetoscDodatkowa3");
            _wartosciPoczatkowe.ObjetoscDodatkowa4 = info.GetString("ObjetoscDodatkowa4");
            _wejsciaDodatkowe = info.GetString("WejsciaDodatkowe");
            _wprowadzenieTrybRegTemp = info.GetString("WprowadzenieTrybRegTemp");
            _trybTestCiepla = info.GetString("WprowadzenieTrybTestCiepla");
            _wyjscieTrybRegTemp = info.GetString("WyjscieTrybRegTemp");
            _zerowanieCzasowPracy = info.GetString("ZerowanieCzasowPracy");
            _pomoc = info.GetString("Pomoc");
            _wprowadzenieTrybRegTempUsr = info.GetString("TrybRegTempUsr");
            _odczytUsrWspRegulacji = info.GetString("OdczytUsrWspReg");
            _trybTestCieplaObj = info.GetString("TrybTestCieplaObj");
            _nrFabrDomyslny = info.GetString("NrFabrycznyDomyslny");
            _konfMbus = info.GetString("KonfiguracjaMbus");
            _miejsceMontazu = info.GetString("MiejsceMontazu");
            _trybMagazynowania = info.GetString("TrybMagazynowania");    
            _generujRaport = info.GetString("GenerujRaport");
            _czasPrzekroczeniaPrzeplywu = info.GetString("CzasPrzekroczeniaPrzeplywu");
        }// ---DESERIALIZACJA---


        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }




        public string DaneKalibracyjnePobierz
        {
            get { return _daneKalPobierz; }
            set { _daneKalPobierz = value; }
        }
        public string DaneKalibracyjneWyslij
        {
            get { return _daneKalWyslij; }
            set { _daneKalWyslij = value; }
        }
        public string SegmentKalibracyjnyWyslijStandardowy
        {
            get { return _daneKalWyslijStandard; }
            set { _daneKalWyslijStandard = value; }
        }
        public string SprawdzKalibracje
        {
            get { return _sprawdzKal; }
            set { _sprawdzKal = value; }
        }
        public string WprowadzenieTrybRegTemp
        {
            get { return _wprowadzenieTrybRegTemp; }
            set { _wprowadzenieTrybRegTemp = value; }
        }
        public string WyjscieTrybRegTemp
        {
            get { return _wyjscieTrybRegTemp; }
            set { _wyjscieTrybRegTemp = value; }
        }
        public string TrybRegTempUsr
        {
            get { return _wprowadzenieTrybRegTempUsr; }
            set { _wprowadzenieTrybRegTempUsr = value; }
        }

        public string OdczytUsrWspReg
        {
            get { return _odczytUsrWspRegulacji; }
            set { _odczytUsrWspRegulacji = value; }
        }


        public string SegRegTempPobierz
        {
            get { return _segRegTempPobierz; }
            set { _segRegTempPobierz = value; }
        }
        public string SegRegTempWyslij
        {
            get { return _segRegTempWyslij; }
            set { _segRegTempWyslij = value; }
        }
        public string WprowadzenieTrybTestCiepla
        {
            get { return _trybTestCiepla; }
            set { _trybTestCiepla = value; }
        }
        public string TrybTestCieplaObj
        {
            get { return _trybTestCieplaObj; }
            set { _trybTestCieplaObj = value; }
        }
        public string OdczytZapisNrSieciowego
        {
            get { return _nrSieciowy; }
            set { _nrSieciowy = value; }
        }
        public string OdczytZapisNrKlienta
        {
            get { return _nrKlienta; }
            set { _nrKlienta = value; }
        }
        public string NrWersji
        {
            get { return _nrWersji; }
            set { _nrWersji = value; }
        }
        public string DataGodzina
        {
            get { return _dataGodzina; }
            set { _dataGodzina = value; }
        }
        public string Komunikacja
        {
            get { return _komunikacja; }
            set { _komunikacja = value; }
        }
        /// <summary>
        /// The setter accepts any object, including null; CzyscDomyslne copes with null by creating
        /// a new group, but czyscNieaktywne does not.
        /// </summary>
        public WartosciPoczatkowe wartosciPoczatkowe
        {
            get { return _wartosciPoczatkowe; }
            set { _wartosciPoczatkowe = value; }
        }
        public string ZerowanieCzasowPracy
        {
            get { return _zerowanieCzasowPracy; }
            set { _zerowanieCzasowPracy = value; }
        }
        public string IloscBajtowUart
        {
            get { return _iloscBajtowUart; }
            set { _iloscBajtowUart = value; }
        }
        public string Crc
        {
            get { return _crc; }
            set { _crc = value; }
        }
        public string CewkiTest
        {
            get { return _cewkiTest; }
            set { _cewkiTest = value; }
        }

        public string NrFabrycznyDomyslny
        {
            get { return _nrFabrDomyslny; }
            set { _nrFabrDomyslny = value; }
        }


        public string KonfiguracjaMbus
        {
            get { return _konfMbus; }
            set { _konfMbus = value; }
        }

        public string MiejsceMontazu
        {
            get { return _miejsceMontazu; }
            set { _miejsceMontazu = value; }
        }

        public string TrybMagazynowania
        {
            get { return _trybMagazynowania; }
            set { _trybMagazynowania = value; }
        }

        public string GenerujRaport
        {
            get { return _generujRaport; }
            set { _generujRaport = value; }
        }

        public string CzasPrzekroczeniaPrzeplywu
        {
            get { return _czasPrzekroczeniaPrzeplywu; }
            set { _czasPrzekroczeniaPrzeplywu = value; }
        }

        public string OperacjeSeryjne
        {
            get { return _operacjeSeryjne; }
            set { _operacjeSeryjne = value; }
        }
        public OpcjeTransmisja Transmisja
        {
            get { return _transmisja; }
            set { _transmisja = value; }
        }
        public string Jezyk
        {
            get { return _jezyk; }
            set { _jezyk = value; }
        }
        public string Pomoc
        {
            get { return _pomoc; }
            set { _pomoc = value; }
        }
        public string Korpus
        {
            get { return _korpus; }
            set { _korpus = value; }
        }
        public string WejsciaDodatkowe
        {
            get { return _wejsciaDodatkowe; }
            set { _wejsciaDodatkowe = value; }
        }
        public string Archiwa
        {
            get { return _archiwa; }
            set { _archiwa = value; }
        }
        public string Pozostałe
        {
            get { return _pozostale; }
            set { _pozostale = value; }
        }
        
        /// <summary>
        /// Sets the options to domyslna and resets both nested groups; _trybTestCieplaObj is not
        /// among the assigned fields, so it keeps its previous value, which is null on an object
        /// built by the public constructor.
        /// </summary>
        internal void CzyscDomyslne()
        {
            _daneKalPobierz =
            _daneKalWyslij =
            _daneKalWyslijStandard =
            _segRegTempPobierz =
            _segRegTempWyslij =
            _sprawdzKal =
            _wprowadzenieTrybRegTemp =
            _trybTestCiepla =
            _wyjscieTrybRegTemp = 
            _wprowadzenieTrybRegTempUsr =
            _odczytUsrWspRegulacji =
            _nrSieciowy =
            _nrWersji =
            _nrKlienta =
            _dataGodzina =
            _komunikacja = domyslna; 
            // Resetting the existing instance, rather than replacing it, means any code holding a
            // reference to it sees the new values.
            if (_wartosciPoczatkowe != null)
            {
                _wartosciPoczatkowe.domyslne();
            }
            else
            {
                _wartosciPoczatkowe = new WartosciPoczatkowe();
            }

            _zerowanieCzasowPracy =
            _iloscBajtowUart =
            _crc =
            _cewkiTest =
            _nrFabrDomyslny =
            _konfMbus =
            _miejsceMontazu =
            _trybMagazynowania =
            _generujRaport =
            _czasPrzekroczeniaPrzeplywu =
            _operacjeSeryjne = domyslna;
            // Same pattern as above; after domyslne two of its five options are inactive, not
            // active.
            if (_transmisja != null)
            {
                _transmisja.domyslne();
            }
            else
            {
                _transmisja = new OpcjeTransmisja();
            }
            _jezyk =
            _pomoc =
            _korpus =
            _wejsciaDodatkowe =
            _archiwa =
            _pozostale = domyslna;
        }
        /// <summary>
        /// Mirror of CzyscDomyslne that writes nieaktywne instead of domyslna; it too leaves
        /// _trybTestCieplaObj untouched.
        /// </summary>
        internal void czyscNieaktywne()
        {
            _daneKalPobierz =            
            _daneKalWyslij =
            _daneKalWyslijStandard =
            _segRegTempPobierz =
            _segRegTempWyslij =
            _sprawdzKal =
            _wprowadzenieTrybRegTemp =
            _trybTestCiepla =
            _wyjscieTrybRegTemp =
            _wprowadzenieTrybRegTempUsr =
            _odczytUsrWspRegulacji =
            _nrSieciowy =
            _nrKlienta =
            _nrWersji =
            _dataGodzina =
            _komunikacja 
                   = nieaktywne;
            // Requires _wartosciPoczatkowe to be non-null, which both constructors ensure; a null
            // set through the wartosciPoczatkowe property would make this call throw
            // NullReferenceException.
            _wartosciPoczatkowe.nieaktywne();
            _zerowanieCzasowPracy =
            _iloscBajtowUart =
            _crc =
            _cewkiTest =
            _nrFabrDomyslny =
            _konfMbus =
            _miejsceMontazu =
            _trybMagazynowania =
            _generujRaport =
            _czasPrzekroczeniaPrzeplywu = 
            _operacjeSeryjne = nieaktywne;
            // Same requirement for _transmisja, which can be set to null through the Transmisja
            // property.
            _transmisja.nieaktywne();
            _jezyk =
            _pomoc =
            _korpus =
            _wejsciaDodatkowe =
            _archiwa =
            _pozostale = nieaktywne;
        }
    }
}
