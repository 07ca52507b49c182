namespace ElfSerwis
{
    /// <summary>
    ///   Klasa zasobu wymagająca silnego typu do wyszukiwania zlokalizowanych ciągów itp.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ElfSerwisRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ElfSerwisRes() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie klasy ResourceManager używanej przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ElfSerwis.ElfSerwisRes", typeof(ElfSerwisRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesłania bieżącą właściwość CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków przeszukiwania zasobów za pomocą tej klasy zasobu wymagającego silnego typu.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string boxChlod {
            get {
                return ResourceManager.GetString("boxChlod", resourceCulture);
            }
        }
        
        internal static string btnAnuluj {
            get {
                return ResourceManager.GetString("btnAnuluj", resourceCulture);
            }
        }
        
        internal static string btnOdczyt {
            get {
                return ResourceManager.GetString("btnOdczyt", resourceCulture);
            }
        }
        
        internal static string btnOdswiezKorpus {
            get {
                return ResourceManager.GetString("btnOdswiezKorpus", resourceCulture);
            }
        }
        
        internal static string btnZapis {
            get {
                return ResourceManager.GetString("btnZapis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cancel16 {
            get {
                object obj = ResourceManager.GetObject("cancel16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cancel32 {
            get {
                object obj = ResourceManager.GetObject("cancel32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string checkBoxAktywnyChlod {
            get {
                return ResourceManager.GetString("checkBoxAktywnyChlod", resourceCulture);
            }
        }
        
        internal static string fNrSiecBtnOdczyt {
            get {
                return ResourceManager.GetString("fNrSiecBtnOdczyt", resourceCulture);
            }
        }
        
        internal static string fNrSiecBtnOdczyt2 {
            get {
                return ResourceManager.GetString("fNrSiecBtnOdczyt2", resourceCulture);
            }
        }
        
        internal static string fNrSiecBtnZapis {
            get {
                return ResourceManager.GetString("fNrSiecBtnZapis", resourceCulture);
            }
        }
        
        internal static string fNrSiecBtnZapis2 {
            get {
                return ResourceManager.GetString("fNrSiecBtnZapis2", resourceCulture);
            }
        }
        
        internal static string fNrSiecGbNrKlienta {
            get {
                return ResourceManager.GetString("fNrSiecGbNrKlienta", resourceCulture);
            }
        }
        
        internal static string fNrSiecGbNrSiec {
            get {
                return ResourceManager.GetString("fNrSiecGbNrSiec", resourceCulture);
            }
        }
        
        internal static string fNrSieclNrFabr {
            get {
                return ResourceManager.GetString("fNrSieclNrFabr", resourceCulture);
            }
        }
        
        internal static string fNrSieclNrKlienta {
            get {
                return ResourceManager.GetString("fNrSieclNrKlienta", resourceCulture);
            }
        }
        
        internal static string fNrSieclNrSiec {
            get {
                return ResourceManager.GetString("fNrSieclNrSiec", resourceCulture);
            }
        }
        
        internal static string fNrWersjiBtnOdczyt {
            get {
                return ResourceManager.GetString("fNrWersjiBtnOdczyt", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjne {
            get {
                return ResourceManager.GetString("fOperacjeSeryjne", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneLp {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneLp", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneNrFabr {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneNrFabr", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneNrSiec {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneNrSiec", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjnePlik {
            get {
                return ResourceManager.GetString("fOperacjeSeryjnePlik", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjnePostep {
            get {
                return ResourceManager.GetString("fOperacjeSeryjnePostep", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjnePrzegladaj {
            get {
                return ResourceManager.GetString("fOperacjeSeryjnePrzegladaj", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneRadioNrFabr {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneRadioNrFabr", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneRadioStanyPocz {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneRadioStanyPocz", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneRezultat {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneRezultat", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneStart {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneStart", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneStop {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneStop", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneWejscie1 {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneWejscie1", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneWejscie2 {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneWejscie2", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneWejscie3 {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneWejscie3", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneWejscie4 {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneWejscie4", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneWybierz {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneWybierz", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneWynik1 {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneWynik1", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneWynik10 {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneWynik10", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneWynik11 {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneWynik11", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneWynik2 {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneWynik2", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneWynik3 {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneWynik3", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneWynik4 {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneWynik4", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneWynik5 {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneWynik5", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneWynik6 {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneWynik6", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneWynik7 {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneWynik7", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneWynik8 {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneWynik8", resourceCulture);
            }
        }
        
        internal static string fOperacjeSeryjneWynik9 {
            get {
                return ResourceManager.GetString("fOperacjeSeryjneWynik9", resourceCulture);
            }
        }
        
        internal static string formCewkiTestBlad {
            get {
                return ResourceManager.GetString("formCewkiTestBlad", resourceCulture);
            }
        }
        
        internal static string formCewkiTestBtn1 {
            get {
                return ResourceManager.GetString("formCewkiTestBtn1", resourceCulture);
            }
        }
        
        internal static string formCewkiTestLabelC1 {
            get {
                return ResourceManager.GetString("formCewkiTestLabelC1", resourceCulture);
            }
        }
        
        internal static string formCewkiTestLabelC2 {
            get {
                return ResourceManager.GetString("formCewkiTestLabelC2", resourceCulture);
            }
        }
        
        internal static string formCewkiTestPrzeplyw {
            get {
                return ResourceManager.GetString("formCewkiTestPrzeplyw", resourceCulture);
            }
        }
        
        internal static string formCzasPrzekroczeniaDoba {
            get {
                return ResourceManager.GetString("formCzasPrzekroczeniaDoba", resourceCulture);
            }
        }
        
        internal static string formCzasPrzekroczeniaRok {
            get {
                return ResourceManager.GetString("formCzasPrzekroczeniaRok", resourceCulture);
            }
        }
        
        internal static string formDataGodz {
            get {
                return ResourceManager.GetString("formDataGodz", resourceCulture);
            }
        }
        
        internal static string formDataGodzLicznik {
            get {
                return ResourceManager.GetString("formDataGodzLicznik", resourceCulture);
            }
        }
        
        internal static string formDataGodzOdczyt {
            get {
                return ResourceManager.GetString("formDataGodzOdczyt", resourceCulture);
            }
        }
        
        internal static string formDataGodzOdczytBlad {
            get {
                return ResourceManager.GetString("formDataGodzOdczytBlad", resourceCulture);
            }
        }
        
        internal static string formDataGodzOdczytSukces {
            get {
                return ResourceManager.GetString("formDataGodzOdczytSukces", resourceCulture);
            }
        }
        
        internal static string formDataGodzSys {
            get {
                return ResourceManager.GetString("formDataGodzSys", resourceCulture);
            }
        }
        
        internal static string formDataGodzZapis {
            get {
                return ResourceManager.GetString("formDataGodzZapis", resourceCulture);
            }
        }
        
        internal static string formDataGodzZapisBlad {
            get {
                return ResourceManager.GetString("formDataGodzZapisBlad", resourceCulture);
            }
        }
        
        internal static string formDataGodzZapisGodzAutoUstBlad {
            get {
                return ResourceManager.GetString("formDataGodzZapisGodzAutoUstBlad", resourceCulture);
            }
        }
        
        internal static string formDataGodzZapisSukces {
            get {
                return ResourceManager.GetString("formDataGodzZapisSukces", resourceCulture);
            }
        }
        
        internal static string formKomunikacja {
            get {
                return ResourceManager.GetString("formKomunikacja", resourceCulture);
            }
        }
        
        internal static string formKomunikacjaNrSiec {
            get {
                return ResourceManager.GetString("formKomunikacjaNrSiec", resourceCulture);
            }
        }
        
        internal static string formKomunikacjaOdczyt {
            get {
                return ResourceManager.GetString("formKomunikacjaOdczyt", resourceCulture);
            }
        }
        
        internal static string formKomunikacjaParzystosc {
            get {
                return ResourceManager.GetString("formKomunikacjaParzystosc", resourceCulture);
            }
        }
        
        internal static string formKomunikacjaPredkosc {
            get {
                return ResourceManager.GetString("formKomunikacjaPredkosc", resourceCulture);
            }
        }
        
        internal static string formKomunikacjaZapis {
            get {
                return ResourceManager.GetString("formKomunikacjaZapis", resourceCulture);
            }
        }
        
        internal static string formMbus {
            get {
                return ResourceManager.GetString("formMbus", resourceCulture);
            }
        }
        
        internal static string formMbusBajtKonf {
            get {
                return ResourceManager.GetString("formMbusBajtKonf", resourceCulture);
            }
        }
        
        internal static string formMbusBtnOdczyt {
            get {
                return ResourceManager.GetString("formMbusBtnOdczyt", resourceCulture);
            }
        }
        
        internal static string formMbusBtnZapis {
            get {
                return ResourceManager.GetString("formMbusBtnZapis", resourceCulture);
            }
        }
        
        internal static string formMbusNrID {
            get {
                return ResourceManager.GetString("formMbusNrID", resourceCulture);
            }
        }
        
        internal static string formMbusNrSiec {
            get {
                return ResourceManager.GetString("formMbusNrSiec", resourceCulture);
            }
        }
        
        internal static string formMbusNrWersji {
            get {
                return ResourceManager.GetString("formMbusNrWersji", resourceCulture);
            }
        }
        
        internal static string formMbusOdczytOK {
            get {
                return ResourceManager.GetString("formMbusOdczytOK", resourceCulture);
            }
        }
        
        internal static string formMbusPoprawNrID {
            get {
                return ResourceManager.GetString("formMbusPoprawNrID", resourceCulture);
            }
        }
        
        internal static string formMbusPoprawNrSiec {
            get {
                return ResourceManager.GetString("formMbusPoprawNrSiec", resourceCulture);
            }
        }
        
        internal static string formMbusZapisOK {
            get {
                return ResourceManager.GetString("formMbusZapisOK", resourceCulture);
            }
        }
        
        internal static string formNrSiec {
            get {
                return ResourceManager.GetString("formNrSiec", resourceCulture);
            }
        }
        
        internal static string formNrSieciowyNowyBlad {
            get {
                return ResourceManager.GetString("formNrSieciowyNowyBlad", resourceCulture);
            }
        }
        
        internal static string formNrSieciowyOdczytSukces {
            get {
                return ResourceManager.GetString("formNrSieciowyOdczytSukces", resourceCulture);
            }
        }
        
        internal static string formNrSieciowyOdpBrak {
            get {
                return ResourceManager.GetString("formNrSieciowyOdpBrak", resourceCulture);
            }
        }
        
        internal static string formNrSiecowyNowySukces {
            get {
                return ResourceManager.GetString("formNrSiecowyNowySukces", resourceCulture);
            }
        }
        
        internal static string formNrWersji {
            get {
                return ResourceManager.GetString("formNrWersji", resourceCulture);
            }
        }
        
        internal static string formNrWersjiOdczytBlad {
            get {
                return ResourceManager.GetString("formNrWersjiOdczytBlad", resourceCulture);
            }
        }
        
        internal static string formNrWersjiOdczytSukces {
            get {
                return ResourceManager.GetString("formNrWersjiOdczytSukces", resourceCulture);
            }
        }
        
        internal static string formOprogramie {
            get {
                return ResourceManager.GetString("formOprogramie", resourceCulture);
            }
        }
        
        internal static string formOprogramieAutorzy {
            get {
                return ResourceManager.GetString("formOprogramieAutorzy", resourceCulture);
            }
        }
        
        internal static string formOprogramieOpis {
            get {
                return ResourceManager.GetString("formOprogramieOpis", resourceCulture);
            }
        }
        
        internal static string formOprogramieWersja {
            get {
                return ResourceManager.GetString("formOprogramieWersja", resourceCulture);
            }
        }
        
        internal static string formTransmisja {
            get {
                return ResourceManager.GetString("formTransmisja", resourceCulture);
            }
        }
        
        internal static string formTransmisjaAdresUrzadzenia {
            get {
                return ResourceManager.GetString("formTransmisjaAdresUrzadzenia", resourceCulture);
            }
        }
        
        internal static string formTransmisjaBudzenieOpto {
            get {
                return ResourceManager.GetString("formTransmisjaBudzenieOpto", resourceCulture);
            }
        }
        
        internal static string formTransmisjaInterwal {
            get {
                return ResourceManager.GetString("formTransmisjaInterwal", resourceCulture);
            }
        }
        
        internal static string formTransmisjaParzystosc {
            get {
                return ResourceManager.GetString("formTransmisjaParzystosc", resourceCulture);
            }
        }
        
        internal static string formTransmisjaPort {
            get {
                return ResourceManager.GetString("formTransmisjaPort", resourceCulture);
            }
        }
        
        internal static string formTransmisjaElrotec {
            get {
                return ResourceManager.GetString("formTransmisjaElrotec", resourceCulture);
            }
        }
        
        internal static string formTransmisjaPredkosc {
            get {
                return ResourceManager.GetString("formTransmisjaPredkosc", resourceCulture);
            }
        }
        
        internal static string formTransmisjaSzyfrowanie {
            get {
                return ResourceManager.GetString("formTransmisjaSzyfrowanie", resourceCulture);
            }
        }
        
        internal static string formTransmisjaTimeOut {
            get {
                return ResourceManager.GetString("formTransmisjaTimeOut", resourceCulture);
            }
        }
        
        internal static string formTransmisjaTyp {
            get {
                return ResourceManager.GetString("formTransmisjaTyp", resourceCulture);
            }
        }
        
        internal static string formTransmisjaWeryfikacja {
            get {
                return ResourceManager.GetString("formTransmisjaWeryfikacja", resourceCulture);
            }
        }
        
        internal static string formTransmisjaZapis {
            get {
                return ResourceManager.GetString("formTransmisjaZapis", resourceCulture);
            }
        }
        
        internal static string formWartosciPocz {
            get {
                return ResourceManager.GetString("formWartosciPocz", resourceCulture);
            }
        }
        
        internal static string formWartosciPoczBrak {
            get {
                return ResourceManager.GetString("formWartosciPoczBrak", resourceCulture);
            }
        }
        
        internal static string formWartosciPoczEnerg {
            get {
                return ResourceManager.GetString("formWartosciPoczEnerg", resourceCulture);
            }
        }
        
        internal static string formWartosciPoczEnergChlod {
            get {
                return ResourceManager.GetString("formWartosciPoczEnergChlod", resourceCulture);
            }
        }
        
        internal static string formWartosciPoczEnergZakres {
            get {
                return ResourceManager.GetString("formWartosciPoczEnergZakres", resourceCulture);
            }
        }
        
        internal static string formWartosciPoczGwiazdka {
            get {
                return ResourceManager.GetString("formWartosciPoczGwiazdka", resourceCulture);
            }
        }
        
        internal static string formWartosciPoczJednCiepla {
            get {
                return ResourceManager.GetString("formWartosciPoczJednCiepla", resourceCulture);
            }
        }
        
        internal static string formwartosciPoczJednCieplaBlad {
            get {
                return ResourceManager.GetString("formwartosciPoczJednCieplaBlad", resourceCulture);
            }
        }
        
        internal static string formWartosciPoczObj {
            get {
                return ResourceManager.GetString("formWartosciPoczObj", resourceCulture);
            }
        }
        
        internal static string formWartosciPoczObj1 {
            get {
                return ResourceManager.GetString("formWartosciPoczObj1", resourceCulture);
            }
        }
        
        internal static string formWartosciPoczObj2 {
            get {
                return ResourceManager.GetString("formWartosciPoczObj2", resourceCulture);
            }
        }
        
        internal static string formWartosciPoczObj3 {
            get {
                return ResourceManager.GetString("formWartosciPoczObj3", resourceCulture);
            }
        }
        
        internal static string formWartosciPoczObj4 {
            get {
                return ResourceManager.GetString("formWartosciPoczObj4", resourceCulture);
            }
        }
        
        internal static string formWartosciPoczObjChlod {
            get {
                return ResourceManager.GetString("formWartosciPoczObjChlod", resourceCulture);
            }
        }
        
        internal static string formWartosciPoczObjZakres {
            get {
                return ResourceManager.GetString("formWartosciPoczObjZakres", resourceCulture);
            }
        }
        
        internal static string formWartosciPoczOpis {
            get {
                return ResourceManager.GetString("formWartosciPoczOpis", resourceCulture);
            }
        }
        
        internal static string formWartosciPoczZapis {
            get {
                return ResourceManager.GetString("formWartosciPoczZapis", resourceCulture);
            }
        }
        
        internal static string formWartosciPoczZerujWszystkie {
            get {
                return ResourceManager.GetString("formWartosciPoczZerujWszystkie", resourceCulture);
            }
        }
        
        internal static string formZerowanieCzasow {
            get {
                return ResourceManager.GetString("formZerowanieCzasow", resourceCulture);
            }
        }
        
        internal static string formZerowanieCzasowPorazka {
            get {
                return ResourceManager.GetString("formZerowanieCzasowPorazka", resourceCulture);
            }
        }
        
        internal static string formZerowanieCzasowPowodzenie {
            get {
                return ResourceManager.GetString("formZerowanieCzasowPowodzenie", resourceCulture);
            }
        }
        
        internal static string formZerowanieCzasowPytanie {
            get {
                return ResourceManager.GetString("formZerowanieCzasowPytanie", resourceCulture);
            }
        }
        
        internal static string fRegTempUsred {
            get {
                return ResourceManager.GetString("fRegTempUsred", resourceCulture);
            }
        }
        
        internal static string fRegTempUsredBtnOdczyt {
            get {
                return ResourceManager.GetString("fRegTempUsredBtnOdczyt", resourceCulture);
            }
        }
        
        internal static string fRegTempUsredPowrot {
            get {
                return ResourceManager.GetString("fRegTempUsredPowrot", resourceCulture);
            }
        }
        
        internal static string fRegTempUsredSpecjalneMsg {
            get {
                return ResourceManager.GetString("fRegTempUsredSpecjalneMsg", resourceCulture);
            }
        }
        
        internal static string fRegTempUsredZasilanie {
            get {
                return ResourceManager.GetString("fRegTempUsredZasilanie", resourceCulture);
            }
        }
        
        internal static string fTrybTestCieplaObj {
            get {
                return ResourceManager.GetString("fTrybTestCieplaObj", resourceCulture);
            }
        }
        
        internal static string fTrybTestCieplaObjBlad {
            get {
                return ResourceManager.GetString("fTrybTestCieplaObjBlad", resourceCulture);
            }
        }
        
        internal static string fTrybTestCieplaObjBladIlosCykli {
            get {
                return ResourceManager.GetString("fTrybTestCieplaObjBladIlosCykli", resourceCulture);
            }
        }
        
        internal static string fTrybTestCieplaObjBtnOK {
            get {
                return ResourceManager.GetString("fTrybTestCieplaObjBtnOK", resourceCulture);
            }
        }
        
        internal static string fTrybTestCieplaObjIlosCykli {
            get {
                return ResourceManager.GetString("fTrybTestCieplaObjIlosCykli", resourceCulture);
            }
        }
        
        internal static string fTrybTestCieplaObjOk {
            get {
                return ResourceManager.GetString("fTrybTestCieplaObjOk", resourceCulture);
            }
        }
        
        internal static string fTrybTestCieplaObjPrzyrostObj {
            get {
                return ResourceManager.GetString("fTrybTestCieplaObjPrzyrostObj", resourceCulture);
            }
        }
        
        internal static string gbKorpus {
            get {
                return ResourceManager.GetString("gbKorpus", resourceCulture);
            }
        }
        
        internal static string gbKorpusOdczytZworka {
            get {
                return ResourceManager.GetString("gbKorpusOdczytZworka", resourceCulture);
            }
        }
        
        internal static string gbParametry {
            get {
                return ResourceManager.GetString("gbParametry", resourceCulture);
            }
        }
        
        internal static string gbParametryBeZworki {
            get {
                return ResourceManager.GetString("gbParametryBeZworki", resourceCulture);
            }
        }
        
        internal static string gbWejscieImp {
            get {
                return ResourceManager.GetString("gbWejscieImp", resourceCulture);
            }
        }
        
        internal static string kalibPobierz {
            get {
                return ResourceManager.GetString("kalibPobierz", resourceCulture);
            }
        }
        
        internal static string kalibRegPobierz {
            get {
                return ResourceManager.GetString("kalibRegPobierz", resourceCulture);
            }
        }
        
        internal static string kalibRegWyslij {
            get {
                return ResourceManager.GetString("kalibRegWyslij", resourceCulture);
            }
        }
        
        internal static string kalibWyslij {
            get {
                return ResourceManager.GetString("kalibWyslij", resourceCulture);
            }
        }
        
        internal static string korpus1litr {
            get {
                return ResourceManager.GetString("korpus1litr", resourceCulture);
            }
        }
        
        internal static string korpusNieznanyTyp {
            get {
                return ResourceManager.GetString("korpusNieznanyTyp", resourceCulture);
            }
        }
        
        internal static string korpusObr {
            get {
                return ResourceManager.GetString("korpusObr", resourceCulture);
            }
        }
        
        internal static string korpusStalaImp {
            get {
                return ResourceManager.GetString("korpusStalaImp", resourceCulture);
            }
        }
        
        internal static string korpusTabelaPrzep {
            get {
                return ResourceManager.GetString("korpusTabelaPrzep", resourceCulture);
            }
        }
        
        internal static string korpusWartoscImp {
            get {
                return ResourceManager.GetString("korpusWartoscImp", resourceCulture);
            }
        }
        
        internal static string korpusyZapis {
            get {
                return ResourceManager.GetString("korpusyZapis", resourceCulture);
            }
        }
        
        internal static string lAutoDst {
            get {
                return ResourceManager.GetString("lAutoDst", resourceCulture);
            }
        }
        
        internal static string lJednImp {
            get {
                return ResourceManager.GetString("lJednImp", resourceCulture);
            }
        }
        
        internal static string lProgChlodu {
            get {
                return ResourceManager.GetString("lProgChlodu", resourceCulture);
            }
        }
        
        internal static string lRWartoscImp {
            get {
                return ResourceManager.GetString("lRWartoscImp", resourceCulture);
            }
        }
        
        internal static string lStalaImp {
            get {
                return ResourceManager.GetString("lStalaImp", resourceCulture);
            }
        }
        
        internal static string lTypImp {
            get {
                return ResourceManager.GetString("lTypImp", resourceCulture);
            }
        }
        
        internal static string lWartoscImp {
            get {
                return ResourceManager.GetString("lWartoscImp", resourceCulture);
            }
        }
        
        internal static string miejsceMontazu {
            get {
                return ResourceManager.GetString("miejsceMontazu", resourceCulture);
            }
        }
        
        internal static string mnuCzasPrzekroczeniaPrzepływu {
            get {
                return ResourceManager.GetString("mnuCzasPrzekroczeniaPrzepływu", resourceCulture);
            }
        }
        
        internal static string mnuGenerujRaport {
            get {
                return ResourceManager.GetString("mnuGenerujRaport", resourceCulture);
            }
        }
        
        internal static string mnuKalib {
            get {
                return ResourceManager.GetString("mnuKalib", resourceCulture);
            }
        }
        
        internal static string mnuKalibPobierz {
            get {
                return ResourceManager.GetString("mnuKalibPobierz", resourceCulture);
            }
        }
        
        internal static string mnuKalibRegStart {
            get {
                return ResourceManager.GetString("mnuKalibRegStart", resourceCulture);
            }
        }
        
        internal static string mnuKalibRegStop {
            get {
                return ResourceManager.GetString("mnuKalibRegStop", resourceCulture);
            }
        }
        
        internal static string mnuKalibRegTempUsredRead {
            get {
                return ResourceManager.GetString("mnuKalibRegTempUsredRead", resourceCulture);
            }
        }
        
        internal static string mnuKalibRegTempUsredStart {
            get {
                return ResourceManager.GetString("mnuKalibRegTempUsredStart", resourceCulture);
            }
        }
        
        internal static string mnuKalibSegRegPobierz {
            get {
                return ResourceManager.GetString("mnuKalibSegRegPobierz", resourceCulture);
            }
        }
        
        internal static string mnuKalibSegRegWyslij {
            get {
                return ResourceManager.GetString("mnuKalibSegRegWyslij", resourceCulture);
            }
        }
        
        internal static string mnuKalibSpr {
            get {
                return ResourceManager.GetString("mnuKalibSpr", resourceCulture);
            }
        }
        
        internal static string mnuKalibTestCiepla {
            get {
                return ResourceManager.GetString("mnuKalibTestCiepla", resourceCulture);
            }
        }
        
        internal static string mnuKalibTestCieplaObj {
            get {
                return ResourceManager.GetString("mnuKalibTestCieplaObj", resourceCulture);
            }
        }
        
        internal static string mnuKalibWyslij {
            get {
                return ResourceManager.GetString("mnuKalibWyslij", resourceCulture);
            }
        }
        
        internal static string mnuKalibWyslijStand {
            get {
                return ResourceManager.GetString("mnuKalibWyslijStand", resourceCulture);
            }
        }
        
        internal static string mnuNarz {
            get {
                return ResourceManager.GetString("mnuNarz", resourceCulture);
            }
        }
        
        internal static string mnuNarzCewkiTest {
            get {
                return ResourceManager.GetString("mnuNarzCewkiTest", resourceCulture);
            }
        }
        
        internal static string mnuNarzCRC {
            get {
                return ResourceManager.GetString("mnuNarzCRC", resourceCulture);
            }
        }
        
        internal static string mnuNarzCRCkomunikat {
            get {
                return ResourceManager.GetString("mnuNarzCRCkomunikat", resourceCulture);
            }
        }
        
        internal static string mnuNarzCRCkomunikatBlad {
            get {
                return ResourceManager.GetString("mnuNarzCRCkomunikatBlad", resourceCulture);
            }
        }
        
        internal static string mnuNarzDataGodz {
            get {
                return ResourceManager.GetString("mnuNarzDataGodz", resourceCulture);
            }
        }
        
        internal static string mnuNarzKom {
            get {
                return ResourceManager.GetString("mnuNarzKom", resourceCulture);
            }
        }
        
        internal static string mnuNarzNrKlienta {
            get {
                return ResourceManager.GetString("mnuNarzNrKlienta", resourceCulture);
            }
        }
        
        internal static string mnuNarzNrSiec {
            get {
                return ResourceManager.GetString("mnuNarzNrSiec", resourceCulture);
            }
        }
        
        internal static string mnuNarzNrWersji {
            get {
                return ResourceManager.GetString("mnuNarzNrWersji", resourceCulture);
            }
        }
        
        internal static string mnuNarzOperacjeSeryjne {
            get {
                return ResourceManager.GetString("mnuNarzOperacjeSeryjne", resourceCulture);
            }
        }
        
        internal static string mnuNarzSerialNrRestore {
            get {
                return ResourceManager.GetString("mnuNarzSerialNrRestore", resourceCulture);
            }
        }
        
        internal static string mnuNarzStat {
            get {
                return ResourceManager.GetString("mnuNarzStat", resourceCulture);
            }
        }
        
        internal static string mnuNarzStatKomunikat {
            get {
                return ResourceManager.GetString("mnuNarzStatKomunikat", resourceCulture);
            }
        }
        
        internal static string mnuNarzWartPocz {
            get {
                return ResourceManager.GetString("mnuNarzWartPocz", resourceCulture);
            }
        }
        
        internal static string mnuNarzZerCzas {
            get {
                return ResourceManager.GetString("mnuNarzZerCzas", resourceCulture);
            }
        }
        
        internal static string mnuOpcje {
            get {
                return ResourceManager.GetString("mnuOpcje", resourceCulture);
            }
        }
        
        internal static string mnuOpcjeJezyk {
            get {
                return ResourceManager.GetString("mnuOpcjeJezyk", resourceCulture);
            }
        }
        
        internal static string mnuOpcjeJezykEn {
            get {
                return ResourceManager.GetString("mnuOpcjeJezykEn", resourceCulture);
            }
        }
        
        internal static string mnuOpcjeJezykPl {
            get {
                return ResourceManager.GetString("mnuOpcjeJezykPl", resourceCulture);
            }
        }
        
        internal static string mnuOpcjeJezykRu {
            get {
                return ResourceManager.GetString("mnuOpcjeJezykRu", resourceCulture);
            }
        }
        
        internal static string mnuOpcjeTrans {
            get {
                return ResourceManager.GetString("mnuOpcjeTrans", resourceCulture);
            }
        }
        
        internal static string mnuPomoc {
            get {
                return ResourceManager.GetString("mnuPomoc", resourceCulture);
            }
        }
        
        internal static string mnuPomocPomoc {
            get {
                return ResourceManager.GetString("mnuPomocPomoc", resourceCulture);
            }
        }
        
        internal static string mnuPomocProgram {
            get {
                return ResourceManager.GetString("mnuPomocProgram", resourceCulture);
            }
        }
        
        internal static string msgArchiwumCykl1Blad {
            get {
                return ResourceManager.GetString("msgArchiwumCykl1Blad", resourceCulture);
            }
        }
        
        internal static string msgArchiwumCykl2Blad {
            get {
                return ResourceManager.GetString("msgArchiwumCykl2Blad", resourceCulture);
            }
        }
        
        internal static string msgArchiwumDzienBlad {
            get {
                return ResourceManager.GetString("msgArchiwumDzienBlad", resourceCulture);
            }
        }
        
        internal static string msgArchiwumGodzBlad {
            get {
                return ResourceManager.GetString("msgArchiwumGodzBlad", resourceCulture);
            }
        }
        
        internal static string msgArchiwumMiesiacBlad {
            get {
                return ResourceManager.GetString("msgArchiwumMiesiacBlad", resourceCulture);
            }
        }
        
        internal static string msgArchMinDolne {
            get {
                return ResourceManager.GetString("msgArchMinDolne", resourceCulture);
            }
        }
        
        internal static string msgArchZakres {
            get {
                return ResourceManager.GetString("msgArchZakres", resourceCulture);
            }
        }
        
        internal static string msgDezaktywujWyjscieImpChlod {
            get {
                return ResourceManager.GetString("msgDezaktywujWyjscieImpChlod", resourceCulture);
            }
        }
        
        internal static string msgDodatkWejscieBlad {
            get {
                return ResourceManager.GetString("msgDodatkWejscieBlad", resourceCulture);
            }
        }
        
        internal static string msgKalibracjaBlad {
            get {
                return ResourceManager.GetString("msgKalibracjaBlad", resourceCulture);
            }
        }
        
        internal static string msgKalibracjaBladDlugi {
            get {
                return ResourceManager.GetString("msgKalibracjaBladDlugi", resourceCulture);
            }
        }
        
        internal static string msgKalibracjaBladKrotki {
            get {
                return ResourceManager.GetString("msgKalibracjaBladKrotki", resourceCulture);
            }
        }
        
        internal static string msgKalibracjaBladPlik {
            get {
                return ResourceManager.GetString("msgKalibracjaBladPlik", resourceCulture);
            }
        }
        
        internal static string msgKalibracjaLicznik {
            get {
                return ResourceManager.GetString("msgKalibracjaLicznik", resourceCulture);
            }
        }
        
        internal static string msgKalibracjaLicznikNie {
            get {
                return ResourceManager.GetString("msgKalibracjaLicznikNie", resourceCulture);
            }
        }
        
        internal static string msgKalibracjaNastawy {
            get {
                return ResourceManager.GetString("msgKalibracjaNastawy", resourceCulture);
            }
        }
        
        internal static string msgKalibracjaOdczytBlad {
            get {
                return ResourceManager.GetString("msgKalibracjaOdczytBlad", resourceCulture);
            }
        }
        
        internal static string msgKalibracjaOdczytSukces {
            get {
                return ResourceManager.GetString("msgKalibracjaOdczytSukces", resourceCulture);
            }
        }
        
        internal static string msgKalibracjaSukces {
            get {
                return ResourceManager.GetString("msgKalibracjaSukces", resourceCulture);
            }
        }
        
        internal static string msgKalibracjaWybierz {
            get {
                return ResourceManager.GetString("msgKalibracjaWybierz", resourceCulture);
            }
        }
        
        internal static string msgKalibracjaZapisSukces {
            get {
                return ResourceManager.GetString("msgKalibracjaZapisSukces", resourceCulture);
            }
        }
        
        internal static string msgKalibSegRegBlad {
            get {
                return ResourceManager.GetString("msgKalibSegRegBlad", resourceCulture);
            }
        }
        
        internal static string msgKalibSegRegSukces {
            get {
                return ResourceManager.GetString("msgKalibSegRegSukces", resourceCulture);
            }
        }
        
        internal static string msgKalibSegRegWyslijBlad {
            get {
                return ResourceManager.GetString("msgKalibSegRegWyslijBlad", resourceCulture);
            }
        }
        
        internal static string msgKalibSegRegWyslijSukces {
            get {
                return ResourceManager.GetString("msgKalibSegRegWyslijSukces", resourceCulture);
            }
        }
        
        internal static string msgKomunikacjaNrSiecBlad {
            get {
                return ResourceManager.GetString("msgKomunikacjaNrSiecBlad", resourceCulture);
            }
        }
        
        internal static string msgKorpusJednCiepla {
            get {
                return ResourceManager.GetString("msgKorpusJednCiepla", resourceCulture);
            }
        }
        
        internal static string msgKorpusJednostkaCieplaBlad {
            get {
                return ResourceManager.GetString("msgKorpusJednostkaCieplaBlad", resourceCulture);
            }
        }
        
        internal static string msgKorpusTyp {
            get {
                return ResourceManager.GetString("msgKorpusTyp", resourceCulture);
            }
        }
        
        internal static string msgKorpusTypII {
            get {
                return ResourceManager.GetString("msgKorpusTypII", resourceCulture);
            }
        }
        
        internal static string msgKorpusTypIIWybor {
            get {
                return ResourceManager.GetString("msgKorpusTypIIWybor", resourceCulture);
            }
        }
        
        internal static string msgKorpusWyjscieImp {
            get {
                return ResourceManager.GetString("msgKorpusWyjscieImp", resourceCulture);
            }
        }
        
        internal static string msgKorpusZapisBlad {
            get {
                return ResourceManager.GetString("msgKorpusZapisBlad", resourceCulture);
            }
        }
        
        internal static string msgKorpusZapisBlad2 {
            get {
                return ResourceManager.GetString("msgKorpusZapisBlad2", resourceCulture);
            }
        }
        
        internal static string msgKorpusZworka {
            get {
                return ResourceManager.GetString("msgKorpusZworka", resourceCulture);
            }
        }
        
        internal static string msgMbusSzyfrowanie {
            get {
                return ResourceManager.GetString("msgMbusSzyfrowanie", resourceCulture);
            }
        }
        
        internal static string msgOdczytBlad {
            get {
                return ResourceManager.GetString("msgOdczytBlad", resourceCulture);
            }
        }
        
        internal static string msgOdczytBlad2 {
            get {
                return ResourceManager.GetString("msgOdczytBlad2", resourceCulture);
            }
        }
        
        internal static string msgOdczytSukces {
            get {
                return ResourceManager.GetString("msgOdczytSukces", resourceCulture);
            }
        }
        
        internal static string msgOperacjaSukces {
            get {
                return ResourceManager.GetString("msgOperacjaSukces", resourceCulture);
            }
        }
        
        internal static string msgParametrZakres {
            get {
                return ResourceManager.GetString("msgParametrZakres", resourceCulture);
            }
        }
        
        internal static string msgParametrZly {
            get {
                return ResourceManager.GetString("msgParametrZly", resourceCulture);
            }
        }
        
        internal static string msgRegulacjaTempBlad {
            get {
                return ResourceManager.GetString("msgRegulacjaTempBlad", resourceCulture);
            }
        }
        
        internal static string msgRegulacjaTempOk {
            get {
                return ResourceManager.GetString("msgRegulacjaTempOk", resourceCulture);
            }
        }
        
        internal static string msgRejestrChloduBlad {
            get {
                return ResourceManager.GetString("msgRejestrChloduBlad", resourceCulture);
            }
        }
        
        internal static string msgRejestrChloduNieakt {
            get {
                return ResourceManager.GetString("msgRejestrChloduNieakt", resourceCulture);
            }
        }
        
        internal static string msgRejestrChloduNieobslugiwany {
            get {
                return ResourceManager.GetString("msgRejestrChloduNieobslugiwany", resourceCulture);
            }
        }
        
        internal static string msgRejestrChloduZimnomierz {
            get {
                return ResourceManager.GetString("msgRejestrChloduZimnomierz", resourceCulture);
            }
        }
        
        internal static string msgWyjscieImpChlodBlad {
            get {
                return ResourceManager.GetString("msgWyjscieImpChlodBlad", resourceCulture);
            }
        }
        
        internal static string msgZapisBlad {
            get {
                return ResourceManager.GetString("msgZapisBlad", resourceCulture);
            }
        }
        
        internal static string msgZapisSukces {
            get {
                return ResourceManager.GetString("msgZapisSukces", resourceCulture);
            }
        }
        
        internal static string nieczuloscDtPozaZakresem {
            get {
                return ResourceManager.GetString("nieczuloscDtPozaZakresem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap odczyt_32 {
            get {
                object obj = ResourceManager.GetObject("odczyt_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap odczyt16 {
            get {
                object obj = ResourceManager.GetObject("odczyt16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap odswiez_32 {
            get {
                object obj = ResourceManager.GetObject("odswiez_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ok16 {
            get {
                object obj = ResourceManager.GetObject("ok16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ok32 {
            get {
                object obj = ResourceManager.GetObject("ok32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string paramChlod {
            get {
                return ResourceManager.GetString("paramChlod", resourceCulture);
            }
        }
        
        internal static string paramCieplo {
            get {
                return ResourceManager.GetString("paramCieplo", resourceCulture);
            }
        }
        
        internal static string paramCykl1Okres {
            get {
                return ResourceManager.GetString("paramCykl1Okres", resourceCulture);
            }
        }
        
        internal static string paramCykl2Okres {
            get {
                return ResourceManager.GetString("paramCykl2Okres", resourceCulture);
            }
        }
        
        internal static string paramIloscCykl1 {
            get {
                return ResourceManager.GetString("paramIloscCykl1", resourceCulture);
            }
        }
        
        internal static string paramIloscCykl2 {
            get {
                return ResourceManager.GetString("paramIloscCykl2", resourceCulture);
            }
        }
        
        internal static string paramIloscMies {
            get {
                return ResourceManager.GetString("paramIloscMies", resourceCulture);
            }
        }
        
        internal static string paramIloscRocz {
            get {
                return ResourceManager.GetString("paramIloscRocz", resourceCulture);
            }
        }
        
        internal static string paramIloscSuma {
            get {
                return ResourceManager.GetString("paramIloscSuma", resourceCulture);
            }
        }
        
        internal static string paramJednCiepla {
            get {
                return ResourceManager.GetString("paramJednCiepla", resourceCulture);
            }
        }
        
        internal static string paramMinCzasBlad2 {
            get {
                return ResourceManager.GetString("paramMinCzasBlad2", resourceCulture);
            }
        }
        
        internal static string paramMinRozBlad2 {
            get {
                return ResourceManager.GetString("paramMinRozBlad2", resourceCulture);
            }
        }
        
        internal static string paramNieczuloscDT {
            get {
                return ResourceManager.GetString("paramNieczuloscDT", resourceCulture);
            }
        }
        
        internal static string paramNrFabr {
            get {
                return ResourceManager.GetString("paramNrFabr", resourceCulture);
            }
        }
        
        internal static string paramNrUzytk {
            get {
                return ResourceManager.GetString("paramNrUzytk", resourceCulture);
            }
        }
        
        internal static string paramOkresCykl1 {
            get {
                return ResourceManager.GetString("paramOkresCykl1", resourceCulture);
            }
        }
        
        internal static string paramOkresCykl2 {
            get {
                return ResourceManager.GetString("paramOkresCykl2", resourceCulture);
            }
        }
        
        internal static string paramPrzeplywMaks {
            get {
                return ResourceManager.GetString("paramPrzeplywMaks", resourceCulture);
            }
        }
        
        internal static string paramPrzeplywNominalny {
            get {
                return ResourceManager.GetString("paramPrzeplywNominalny", resourceCulture);
            }
        }
        
        internal static string paramTypII {
            get {
                return ResourceManager.GetString("paramTypII", resourceCulture);
            }
        }
        
        internal static string paramTypIICP {
            get {
                return ResourceManager.GetString("paramTypIICP", resourceCulture);
            }
        }
        
        internal static string paramTypIICZ {
            get {
                return ResourceManager.GetString("paramTypIICZ", resourceCulture);
            }
        }
        
        internal static string paramTypIIZP {
            get {
                return ResourceManager.GetString("paramTypIIZP", resourceCulture);
            }
        }
        
        internal static string paramTypIIZZ {
            get {
                return ResourceManager.GetString("paramTypIIZZ", resourceCulture);
            }
        }
        
        internal static string paramWyjscieImp {
            get {
                return ResourceManager.GetString("paramWyjscieImp", resourceCulture);
            }
        }
        
        internal static string paramWyjscieImpImpObr {
            get {
                return ResourceManager.GetString("paramWyjscieImpImpObr", resourceCulture);
            }
        }
        
        internal static string paramWyjscieImpNieAkt {
            get {
                return ResourceManager.GetString("paramWyjscieImpNieAkt", resourceCulture);
            }
        }
        
        internal static string paramWyjscieImpSzybkie {
            get {
                return ResourceManager.GetString("paramWyjscieImpSzybkie", resourceCulture);
            }
        }
        
        internal static string paramZalecanyPrzeplywMaks {
            get {
                return ResourceManager.GetString("paramZalecanyPrzeplywMaks", resourceCulture);
            }
        }
        
        internal static string paramZapisMiesRoczDzien {
            get {
                return ResourceManager.GetString("paramZapisMiesRoczDzien", resourceCulture);
            }
        }
        
        internal static string paramZapisMiesRoczGodz {
            get {
                return ResourceManager.GetString("paramZapisMiesRoczGodz", resourceCulture);
            }
        }
        
        internal static string paramZapisRoczMies {
            get {
                return ResourceManager.GetString("paramZapisRoczMies", resourceCulture);
            }
        }
        
        internal static string parzystoscBrak {
            get {
                return ResourceManager.GetString("parzystoscBrak", resourceCulture);
            }
        }
        
        internal static string parzystoscNieparzyste {
            get {
                return ResourceManager.GetString("parzystoscNieparzyste", resourceCulture);
            }
        }
        
        internal static string parzystoscParzyste {
            get {
                return ResourceManager.GetString("parzystoscParzyste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap pobierz_16 {
            get {
                object obj = ResourceManager.GetObject("pobierz_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap polacz_16 {
            get {
                object obj = ResourceManager.GetObject("polacz_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string pomocPlik {
            get {
                return ResourceManager.GetString("pomocPlik", resourceCulture);
            }
        }
        
        internal static string poprawAdresIP {
            get {
                return ResourceManager.GetString("poprawAdresIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap postep {
            get {
                object obj = ResourceManager.GetObject("postep", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string program {
            get {
                return ResourceManager.GetString("program", resourceCulture);
            }
        }
        
        internal static string progRozruchu {
            get {
                return ResourceManager.GetString("progRozruchu", resourceCulture);
            }
        }
        
        internal static string regStartBlad {
            get {
                return ResourceManager.GetString("regStartBlad", resourceCulture);
            }
        }
        
        internal static string regStartOk {
            get {
                return ResourceManager.GetString("regStartOk", resourceCulture);
            }
        }
        
        internal static string regStopBlad {
            get {
                return ResourceManager.GetString("regStopBlad", resourceCulture);
            }
        }
        
        internal static string regStopOk {
            get {
                return ResourceManager.GetString("regStopOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap rozlacz_16 {
            get {
                object obj = ResourceManager.GetObject("rozlacz_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap start32 {
            get {
                object obj = ResourceManager.GetObject("start32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap stop32 {
            get {
                object obj = ResourceManager.GetObject("stop32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string testCieplaBlad {
            get {
                return ResourceManager.GetString("testCieplaBlad", resourceCulture);
            }
        }
        
        internal static string testCieplaOk {
            get {
                return ResourceManager.GetString("testCieplaOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap transmisja_16 {
            get {
                object obj = ResourceManager.GetObject("transmisja_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string trybMagazynowania {
            get {
                return ResourceManager.GetString("trybMagazynowania", resourceCulture);
            }
        }
        
        internal static string trybMagazynowaniaWpr {
            get {
                return ResourceManager.GetString("trybMagazynowaniaWpr", resourceCulture);
            }
        }
        
        internal static string uprawnieniaBlad {
            get {
                return ResourceManager.GetString("uprawnieniaBlad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap wyslij_16 {
            get {
                object obj = ResourceManager.GetObject("wyslij_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string zakladkaArchiwa {
            get {
                return ResourceManager.GetString("zakladkaArchiwa", resourceCulture);
            }
        }
        
        internal static string zakladkaKorpus {
            get {
                return ResourceManager.GetString("zakladkaKorpus", resourceCulture);
            }
        }
        
        internal static string zakladkaPozostale {
            get {
                return ResourceManager.GetString("zakladkaPozostale", resourceCulture);
            }
        }
        
        internal static string zakladkaWejsciaDodat {
            get {
                return ResourceManager.GetString("zakladkaWejsciaDodat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap zapis_32 {
            get {
                object obj = ResourceManager.GetObject("zapis_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap zapis16 {
            get {
                object obj = ResourceManager.GetObject("zapis16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
