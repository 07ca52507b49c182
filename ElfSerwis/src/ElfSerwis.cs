/*
 * Main service window for a device reached through the native libelfik.dll library. Its menus,
 * buttons and dialogs lead to library calls that return an int status, and this class reads 0 as
 * success. The calibration and regulating-segment transfers share two file dialogs: the menu
 * handler stores a Tag, and the FileOk handler uses that Tag to pick the library call. The read
 * and write buttons wrap their blocking work in UstawGuiPolaczono and UstawGuiNiepolaczono and
 * move a progress bar along a 0 to 20 scale. The class fields i, x and s are shared scratch values
 * that several handlers overwrite.
 */
using System;
using System.Text;
using ElfSerwis;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Resources;

namespace ElfSerwis
{
    public partial class ElfSerwis : Form
    {


        //Formy z menu
        FormTransmisja formTransmisja;
        /// <summary>
        /// These child forms are held for the life of the window. transmisjaToolStripMenuItem_Click
        /// reads formTransmisja's settings after its dialog closes, so that form must be created
        /// before the menu is used.
        /// </summary>
        FormNrSieciowy formNumerSiec;
        FormNrWersji formNumerWersji;
        FormDataGodzina formDataGodzina;
        FormKomunikacja formKomunikacja;
        formWartosciPocz formWartosciPoczatkowe;
        FormAboutProgram formAboutElfSerwis;
        FormCewkiTest formCewkiTest;
        FormOperacjeSeryjne formOperacjeSeryjne;
        FormTrybTestCieplaObjetosc formTrybTestCieplaObj;
        FormRegTempUsred formRegTempUsr;
        FormKonfiguracjaMbus formKonfMbus;
        FormSegmentA formSegA;
        FormTrybMagazynowania formTrybMag;

        //Dane z ELF'a
        internal ElfData ElfDane = new ElfData();
        /// <summary>
        /// This instance is created once with the window and kept for its whole lifetime.
        /// </summary>
        TypyKorpusu typyKorpusu = new TypyKorpusu();

        //Formatki liczby
        TextBox stalaImp;
        TextBox wartoscImp;
        TextBox rWartoscImp;

        ComboBox typImp;

        /// <summary>
        /// This integer sits beside the stalaImp, wartoscImp, rWartoscImp and typImp references
        /// declared above it.
        /// </summary>
        int iTypImp;

        //Operacje na liczbach
        int i;
        /// <summary>
        /// The fields i and j, together with x, s and iTab, are scratch storage shared by every
        /// handler. For example, sprawdzZapisA leaves its last parsed integer in i, and
        /// button_zapisA_Click then puts zapisA's result into the same field. A handler must not
        /// expect these fields to keep a value across another call.
        /// </summary>
        int j;
        double x;
        string s;
        int[] iTab;


        //Kursor
        Cursor cur;

        /// <summary>
        /// This is set in the constructor from Program.ResMgr. Every title and message in this
        /// class is looked up through it by key, so the shown text follows the resource culture.
        /// </summary>
        public ResourceManager resManag;
        internal KonfiguracjaElfSerwis konfiguracja;

        //Kontrolki
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The Tag string set just before ShowDialog ("kalib" or "reg") is the only thing that
        /// tells openFileDialog1_FileOk which transfer to run.
        /// </summary>
        private OpenFileDialog openFileDialog1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem kalibracjaToolStripMenuItem;
        private ToolStripMenuItem RecvCalibToolStripMenuItem;
        private ToolStripMenuItem opcjeToolStripMenuItem;
        private ToolStripMenuItem transmisjaToolStripMenuItem;
        private ToolStripMenuItem pomocToolStripMenuItem;
        private ToolStripMenuItem oProgramieToolStripMenuItem;
        /// <summary>
        /// Tag works here the same way as on openFileDialog1: "kalib" or "reg" decides what
        /// saveFileDialog1_FileOk receives from the device.
        /// </summary>
        private SaveFileDialog saveFileDialog1;
        private Label lCykl2Okres;
        private Label lCykl1Okres;
        private TextBox textBoxOkresCykl2;
        private TextBox textBoxOkresCykl1;
        private Button buttonOdczytB2;
        private Label lZapisMiesRoczGodz;
        private ComboBox comboBoxMiesiacZapisR;
        private ComboBox comboBoxGodzZapisDM;
        private Label lZapisRoczMies;
        private Label lZapisMiesRoczDzien;
        private ComboBox comboBoxDzienZapisM;
        private Label lNrUzytkownika;
        private Label lMinimalnaRoznicaBlad2;
        private TextBox textBoxNrUzytkownika;
        private TextBox textBoxCzas42h;
        private TextBox textBoxErr42h10C;
        private Label lTypImp1;
        private Label lWartoscImp1;
        private Label lStalaImp1;
        private TextBox textBoxStalaImp1;
        private Label lWartoscImp4;
        private Label lStalaImp4;
        private Label lTypImp3;
        private Label lWartoscImp3;
        private Label lStalaImp3;
        private Label lTypImp2;
        private Label lWartoscImp2;
        private Label lStalaImp2;
        private TextBox textBoxRWartoscImp1;
        private TextBox textBoxWartoscImp1;
        private TextBox textBoxRWartoscImp3;
        private TextBox textBoxWartoscImp3;
        private TextBox textBoxStalaImp3;
        private TextBox textBoxRWartoscImp2;
        private TextBox textBoxWartoscImp2;
        private TextBox textBoxStalaImp2;
        private TextBox textBoxRWartoscImp4;
        private TextBox textBoxWartoscImp4;
        private TextBox textBoxStalaImp4;
        private Button buttonZapisB1;
        private Button buttonOdczytB1;
        private ComboBox comboBoxTypImp1;
        private ComboBox comboBoxTypImp4;
        private ComboBox comboBoxTypImp3;
        private ComboBox comboBoxTypImp2;
        private Label labelWyjscieImp;
        private ComboBox comboBoxWyjscieImp;
        private Label label39;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private Button button_zapisA;
        private Button button_odczytA;
        private GroupBox gbWejscieImp1;
        private GroupBox gbWejscieImp2;
        private GroupBox gbWejscieImp4;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label43;
        private Label lTypII;
        private ComboBox comboBoxTypII;
        private TextBox textBoxNieczuloscDT;
        private ComboBox comboBoxJednCiepla;
        private Label lJednCiepla;
        private Label lNieczuloscDT;
        private Label lNrFabr;
        private TextBox textBoxNrFabr;
        private Label lZalecanyPrzepMaks;
        private TextBox textBoxFlow1MaxStand;
        private Label label41;
        private GroupBox gbParametry;
        private TextBox textBoxJednImp2;
        private TextBox textBoxJednImp1;
        private Label labelStalaImp1J;
        private Label labelStalaImp2J;
        private Label labelStalaImp4J;
        private TextBox textBoxJednImp4;
        private Label labelStalaImp3J;
        private TextBox textBoxJednImp3;
        private Label lMiesIlosc;
        private Label lCykl2Ilosc;
        private Label lCykl1Ilosc;
        private Button buttonZapisB2;
        private Label label3;
        private Label label2;
        private Label label4;
        private Label lWyjscieImp;
        private ToolStripMenuItem wyślijStandardoweToolStripMenuItem;
        private ToolStripMenuItem sprawdzToolStripMenuItem;
        private Button buttonZapisPozostale;
        private Button buttonOdczytPozostale;
        private ToolStripMenuItem narzędziaToolStripMenuItem;
        private ToolStripMenuItem odczytZapisNrSieciowegoToolStripMenuItem;
        private ToolStripMenuItem numerWersjiToolStripMenuItem;
        private ToolStripMenuItem dataIGodzinaToolStripMenuItem;
        private ToolStripMenuItem komunikacjaToolStripMenuItem;
        private ToolStripMenuItem wartościPoczątkoweToolStripMenuItem;
        private ToolStripMenuItem zerowanieCzasuPracyToolStripMenuItem;
        private StatusStrip statusStrip1;
        /// <summary>
        /// UstawGuiPolaczono gives this bar a range of 0 to 20. The read and write handlers then
        /// set absolute values on that scale (3, 8, 10, 18, 20) and never step it.
        /// </summary>
        private ToolStripProgressBar toolStripProgressBar1;
        private ToolStripStatusLabel toolStripStatusLabelPort;
        private ToolTip toolTip1;
        private ToolStripStatusLabel toolStripStatusLabelConnection;
        private Label label1;
        private Label label49;
        private Label label50;
        private Label label51;
        private GroupBox gbKorpus;
        private Button buttonOdswiezKorpus;
        private DataGridView dataGridViewKorpusInfo;
        private DataGridViewTextBoxColumn column1;
        private DataGridViewTextBoxColumn Column2;
        private ComboBox comboBoxTypKorpusu;
        private GroupBox gbWejscieImp3;
        private Label lTypImp4;
        private Label lRoczIlosc;
        private Label lMinCzasBlad2;
        private GroupBox gbPozostale;
        private Label labelCykl1Max;
        private Label labelCykl2Max;
        private Label labelCykl3Max;
        private Label labelCykl4Max;
        private ToolStripMenuItem statystykaToolStripMenuItem;
        private ToolStripMenuItem sumaCRCToolStripMenuItem;
        private ToolStripMenuItem cewkiTestToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem segmentRegulacyjnyPobierzToolStripMenuItem;
        private ToolStripMenuItem segmentRegulacyjnyZapiszToolStripMenuItem;
        private ToolStripMenuItem segmentKalibracyjnyWyślijToolStripMenuItem;
        private ToolStripMenuItem jezykToolStripMenuItem;
        private ToolStripMenuItem polskiToolStripMenuItem;
        private ToolStripMenuItem angielskiToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem wprowadzenieDoTrybuTestuCiepłaToolStripMenuItem;
        private ToolStripMenuItem rosyjskiToolStripMenuItem;
        private ToolStripMenuItem pomocToolStripMenuItem1;
        private ToolStripMenuItem odczytZapisNrKlientaToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem operacjeSeryjneToolStripMenuItem;
        private GroupBox gbParametryBeZworki;
        private ToolStripMenuItem trybTestuCieplaObjetoscToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItemRegTempAverStart;
        private ToolStripMenuItem toolStripMenuItemRegTempAverRead;
        private ToolStripMenuItem toolStripMenuItemSerialNrRestore;
        private Label label10;
        private Label label11;
        private ToolStripMenuItem konfiguracjaInterfejsuMBusToolStripMenuItem;
        private ToolStripMenuItem generujRaportToolStripMenuItem;
        private ToolStripMenuItem miejsceMontażuToolStripMenuItem;
        private ToolStripMenuItem trybMagazynowaniaToolStripMenuItem;
        private GroupBox groupBoxChlod;
        private CheckBox checkBoxAktywnyRejestrChlodu;
        private NumericUpDown numericUpDownProgChlodu;
        private Label label12;
        private Button buttonZapisChlod;
        private Button buttonOdczytChlod;
        private Label lProgChlodu;
        private TrackBar trackBarCycle1;
        private TrackBar trackBarCycle2;
        private TrackBar trackBarCycle3;
        private TrackBar trackBarCycle4;
        private Label labelSuma;
        private Label labelSumaOpis;
        private ToolStripMenuItem czasPrzekroczeniaPrzepływuToolStripMenuItem;
        private Label label8;
        private Label lPrzepMaks;
        private TextBox textBoxFlow1Max;

        //Importy dll'ki libelfik.dll
        //Nawiązywanie połączenia z przyrządem
        [DllImport("libelfik.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int libElfTcpipSet(char[] adresIP, int iChannel, int iSzyfrowanie, int iWakeUp, int iElroTec, int timeout);

        /// <summary>
        /// The library returns status codes as int. In this class, 0 means success and any other
        /// value leads to reading ElfVirtual.OstatniBladBiblioteki for the error text.
        /// </summary>
        [DllImport("libelfik.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int libElfPortSet(int iPort, int iSpeed, char cParity, int iWakeUp, int iChannel, int iSzyfrowanie, int iElroTec, int timeout);

        /// <summary>
        /// Arrays such as these are marshalled as bare pointers, and no length is passed. The
        /// caller's buffer must therefore be at least as large as what the library writes.
        /// </summary>
        [DllImport("libelfik.dll", CallingConvention=CallingConvention.StdCall) ]
        private static extern int libElfArchiveConfigurationRecv(int[] archiveConfiguration, byte[] versionTotal);

        [DllImport("libelfik.dll", CallingConvention=CallingConvention.StdCall) ]
        private static extern int libElfArchiveConfigurationSend(int[] archiveConfiguration );

        /// <summary>
        /// The four segment buffers are filled or read in place. Their sizes are fixed by the
        /// fields declared further down.
        /// </summary>
        [DllImport("libelfik.dll", CallingConvention=CallingConvention.StdCall) ]
        private static extern int libElfSegmentRecv(int[] iSegA, int[] iSegB1, int[] iSegB2, int[] iSegB3);

        [DllImport("libelfik.dll", CallingConvention=CallingConvention.StdCall) ]
        private static extern int libElfSegmentSend(int[] iSegA, int[] iSegB1, int[] iSegB2, int[] iSegB3);

        /// <summary>
        /// File names reach the library as char arrays made with ToCharArray. This overload
        /// receives calibration data from the device and writes it into the named file.
        /// </summary>
        [DllImport("libelfik.dll", CallingConvention=CallingConvention.StdCall) ]
        private static extern int libElfCalibRecv(char[] cFileName);

        /// <summary>
        /// calTabSize comes back through an out parameter, so the number of valid entries in
        /// iCalTab is known only after the call.
        /// </summary>
        [DllImport("libelfik.dll", CallingConvention=CallingConvention.StdCall) ]
        private static extern int libElfCalibRecvTab(int[] iCalTab, out short calTabSize);

        /// <summary>
        /// openFileDialog1_FileOk treats results 5, 6 and 7 from this call as distinct file errors.
        /// Every other nonzero result is a generic failure.
        /// </summary>
        [DllImport("libelfik.dll", CallingConvention=CallingConvention.StdCall) ]
        private static extern int libElfCalibSend(char[] cFileName);

        [DllImport("libelfik.dll", CallingConvention=CallingConvention.StdCall) ]
        private static extern int libElfCalibSendTab(int iCalTab);

        [DllImport("libelfik.dll", CallingConvention=CallingConvention.StdCall) ]
        private static extern int libElfDateTimeSend(int[] time );

        [DllImport("libelfik.dll", CallingConvention=CallingConvention.StdCall) ]
        private static extern int libElfWorkTimeZeroSend();

        [DllImport("libelfik.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int libElfGetRecvByteCount(int[] recvByteCount);

        /// <summary>
        /// The checksum comes back as an unsigned 16-bit value through the out parameter. The int
        /// result is the status.
        /// </summary>
        [DllImport("libelfik.dll", CallingConvention=CallingConvention.StdCall) ]
        private static extern int libElfGetCRC(out ushort crc);

        [DllImport("libelfik.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int libElfRegSegmentRecv(char[] plik);

        [DllImport("libelfik.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int libElfRegSegmentSend(char[] plik);

        /// <summary>
        /// EntryPoint binds to the export named libElfRegStart, even though the managed name spells
        /// it differently. The export must exist under exactly that name.
        /// </summary>
        [DllImport("libelfik.dll", EntryPoint = "libElfRegStart", CallingConvention = CallingConvention.StdCall)]
        private static extern int libElfregStart();

        /// <summary>
        /// This import uses the same EntryPoint mapping as the one above, here for libElfRegStop.
        /// </summary>
        [DllImport("libelfik.dll", EntryPoint = "libElfRegStop", CallingConvention = CallingConvention.StdCall)]
        private static extern int libElfregStop();

        [DllImport("libelfik.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int libElfTestCieplo();

        [DllImport("libelfik.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int libElfStartValueSend(int[]iValues);

        [DllImport("libelfik.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int libElfRegTempAverStart();

        [DllImport("libelfik.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int libElfSerialNrRestore();

        /// <summary>
        /// Two file names are passed: the report file and a second file that the parameter name
        /// ties to body types (korpusy).
        /// </summary>
        [DllImport("libelfik.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int libElfRaport(char[] fileName, char[] fileNameKorpusy);

        /// <summary>
        /// The two byte arrays are filled by the library. Their sizes are set by the caller.
        /// </summary>
        [DllImport("libelfik.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int libElfVersionNrRecv(byte[] calkowita, byte[] reszta);
 
        /// <summary>
        /// The bool parameter uses the default bool marshalling of P/Invoke, which is a 4-byte
        /// Win32 BOOL.
        /// </summary>
        [DllImport("libelfik.dll", CallingConvention=CallingConvention.StdCall)]
        static extern int ElfSetPortCom(int p, int s, char pa, byte networkNr, int w, int t, bool we);

        [DllImport("libelfik.dll", CallingConvention = CallingConvention.StdCall)]
        static extern int ElfReadNetworkNrSerialNr(int s);

        [DllImport("libelfik.dll", CallingConvention = CallingConvention.StdCall)]
        static extern int ElfReadPulseInput(int[] p);

        [DllImport("libelfik.dll", CallingConvention = CallingConvention.StdCall)]
        static extern int ElfWriteNetworkNr(byte n);

        [DllImport("libelfik.dll", CallingConvention = CallingConvention.StdCall)]
        static extern int ElfWriteNetworkNrSerialNr(int serial, byte network);

        [DllImport("libelfik.dll", CallingConvention = CallingConvention.StdCall)]
        static extern int ElfWritePulseInput(int[] p);
                
        [DllImport("libelfik.dll", CallingConvention = CallingConvention.StdCall)]
        static extern int ElfReadPulseOutput(byte[] p);

        /// <summary>
        /// These fixed-size buffers are handed to the native segment calls. The library receives no
        /// length, so the sizes 11, 64 and 23 must match what it reads and writes.
        /// </summary>
        int[] iSegA = new int[11];
        int[] iSegB1 = new int[64];
        int[] iSegB2 = new int[23];
        /// <summary>
        /// This four-element array is separate from the three segment buffers above.
        /// </summary>
        int[] iSegment = new int[4];

        /// <summary>
        /// InitializeComponent runs first, so all controls exist before the resource manager is
        /// created.
        /// </summary>
        public ElfSerwis()
        {
            InitializeComponent();

            // The manager is stored in Program.ResMgr, not only in this form, because other forms
            // read it from there. FormAboutProgram_Load, for example, depends on this constructor
            // having run.
            Program.ResMgr = new ResourceManager("ElfSerwis.ElfSerwisRes", System.Reflection.Assembly.GetExecutingAssembly());
            resManag = Program.ResMgr;
            
            
        }
        #region menu kalibracji
        /// <summary>
        /// Only the dialog is prepared here. The transfer runs in saveFileDialog1_FileOk, which
        /// checks the Tag "kalib". If the user cancels the dialog, FileOk does not fire and nothing
        /// is sent.
        /// </summary>
        private void RecvCalibToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveFileDialog1.Title = resManag.GetString("kalibPobierz");
            saveFileDialog1.Tag = "kalib";
            saveFileDialog1.ShowDialog();
        }

        /// <summary>
        /// This mirrors the receive menu: the Tag "kalib" makes openFileDialog1_FileOk send the
        /// chosen file with libElfCalibSend.
        /// </summary>
        private void SendCalibToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openFileDialog1.Title = resManag.GetString("kalibWyslij");
            openFileDialog1.Tag = "kalib";
            openFileDialog1.ShowDialog();
        }
        #endregion
        #region menu opcje
        /// <summary>
        /// Shows the transmission settings, reconfigures the port, and then rebuilds the status-bar
        /// text from the dialog's values.
        /// </summary>
        private void transmisjaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            formTransmisja.ShowDialog();

            // set_port runs after every close of the dialog, whether or not the user changed
            // anything.
            set_port();

            // iParity maps as 0 to E, 1 to N and 2 to O. Any other value falls back to E. The
            // letter goes into the shared field s.
            switch (formTransmisja.iParity)
            {
                case 0:
                    s = "E";
                    break;

                case 1:
                    s = "N";
                    break;

                case 2:
                    s = "O";
                    break;

                default:
                    s = "E";
                    break;
            }
            // For example, a COM link with iPort 3 and iParity 1 gives "COM3 <converted speed> N".
            // Any non-COM type shows "IP address:port" instead.
            if (formTransmisja.typPolaczenia == TypKomunikacji.COM) toolStripStatusLabelPort.Text = "COM" + formTransmisja.iPort + " " + predkoscKonwertuj(formTransmisja.iSpeed) + " " + s;
            else toolStripStatusLabelPort.Text = "IP " + formTransmisja.sAdresIP + ":" + formTransmisja.sPortIP;
        }

        #endregion
        #region pomoc
        /// <summary>
        /// A new instance is created on every click, so its Load handler rebuilds its texts each
        /// time.
        /// </summary>
        private void oProgramieToolStripMenuItem_Click(object sender, EventArgs e)
        {
            formAboutElfSerwis = new FormAboutProgram();
            formAboutElfSerwis.ShowDialog();
        }
        #endregion
        #region dialogi odczyt zapis pliku calib
        /// <summary>
        /// Runs only after the user confirms a file. Because e.Cancel is never set, the dialog
        /// closes whatever the library returns.
        /// </summary>
        private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if ((string)openFileDialog1.Tag == "kalib")
            {
                // Results 0, 5, 6 and 7 each show their own message. Only the default branch
                // appends the library's last-error text.
                switch (libElfCalibSend(openFileDialog1.FileName.ToCharArray()))
                {
                    case  0:
                        MessageBox.Show(resManag.GetString("msgKalibracjaSukces"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;

                    case 5:
                        MessageBox.Show(resManag.GetString("msgKalibracjaBladPlik"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;

                    case 6:
                        MessageBox.Show(resManag.GetString("msgKalibracjaBladKrotki"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;

                    case 7:
                        MessageBox.Show(resManag.GetString("msgKalibracjaBladDlugi"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;

                    default:
                        s = ElfVirtual.OstatniBladBiblioteki;
                        MessageBox.Show(resManag.GetString("msgKalibracjaBlad") + "\r\n" + s, resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;

                }
            }
            else if ((string)openFileDialog1.Tag == "reg")
            {
                // The regulating segment has no per-code messages: any nonzero status is a
                // failure.
                if (libElfRegSegmentSend(openFileDialog1.FileName.ToCharArray()) != 0)
                {

                    s = ElfVirtual.OstatniBladBiblioteki;
                    MessageBox.Show(resManag.GetString("msgKalibSegRegWyslijBlad") + "\r\n" + s, resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(resManag.GetString("msgKalibSegRegWyslijSukces"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }

        }

        /// <summary>
        /// This is the receive side of the file transfers. The Tag picks between calibration data
        /// and the regulating segment, and any other Tag does nothing.
        /// </summary>
        private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if ((string)saveFileDialog1.Tag == "kalib")
            {
                int iErr;
                // A status of 0 means the file was written. Otherwise, the warning adds
                // ElfVirtual.OstatniBladBiblioteki on a new line.
                iErr = libElfCalibRecv(saveFileDialog1.FileName.ToCharArray());
                if (iErr == 0)
                {
                    MessageBox.Show(resManag.GetString("msgKalibracjaOdczytSukces"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    s = ElfVirtual.OstatniBladBiblioteki;
                    MessageBox.Show(resManag.GetString("msgKalibracjaOdczytBlad") + "\r\n" + s, resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else if ((string)saveFileDialog1.Tag == "reg")
            {
                // This handles the Tag "reg" case: the regulating segment is received into the
                // chosen file, and any nonzero status is a failure.
                if (libElfRegSegmentRecv(saveFileDialog1.FileName.ToCharArray()) != 0)
                {
                    s = ElfVirtual.OstatniBladBiblioteki;
                    MessageBox.Show(resManag.GetString("msgKalibSegRegBlad") + "\r\n" + s, resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(resManag.GetString("msgKalibSegRegSukces"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }


        }
        #endregion
        #region gui
        /// <summary>
        /// Undoes UstawGuiPolaczono. It restores the cursor saved in cur, hides the progress bar
        /// and shows the disconnected icon. Every exit path of the read and write handlers calls
        /// it.
        /// </summary>
        private void UstawGuiNiepolaczono()
        {
            // cur is only filled by UstawGuiPolaczono, so this method must follow a call to it.
            Cursor.Current = cur;
            toolStripProgressBar1.Visible = false;
            toolStripStatusLabelPort.Image = global::ElfSerwis.ElfSerwisRes.rozlacz_16;
            statusStrip1.Refresh();
        }

        /// <summary>
        /// Prepares the window for a blocking device exchange on the UI thread.
        /// </summary>
        private void UstawGuiPolaczono()
        {
            toolStripStatusLabelPort.Image = global::ElfSerwis.ElfSerwisRes.polacz_16;
            // The status strip is repainted at once so that the connected icon appears before the
            // UI thread blocks.
            statusStrip1.Refresh();
            // The current cursor is saved first so that UstawGuiNiepolaczono can restore it after
            // the wait cursor.
            cur = Cursor.Current;     
            Cursor.Current = Cursors.WaitCursor;
            toolStripProgressBar1.Visible = true;
            toolStripProgressBar1.Minimum = 0;
            // The 0 to 20 scale starts at 3, so the bar shows progress as soon as it appears.
            toolStripProgressBar1.Maximum = 20;
            toolStripProgressBar1.Value = 3;
        }
        #endregion
        #region odczyt zapis
        /// <summary>
        /// Reads the section through odczytA and shows it with data2boxA(0). The progress bar goes
        /// 3 → 8 → 20. A nonzero odczytA result stops the handler without any message from here.
        /// </summary>
        private void button_odczytA_Click(object sender, EventArgs e)
        {
            UstawGuiPolaczono();
            if (odczytA() != 0)
            {
                UstawGuiNiepolaczono();
                return;
            };
            toolStripProgressBar1.Value = 8;
            // The success message appears only when data2boxA returns 0. In both cases the GUI is
            // reset below.
            if(data2boxA(0) == 0)
            {
                toolStripProgressBar1.Value = 20;
                MessageBox.Show(resManag.GetString("msgOdczytSukces"), resManag.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            };
            UstawGuiNiepolaczono();

        }

        /// <summary>
        /// The write proceeds in this order: validate, read, copy fields into data, optionally
        /// write the cold register, write, then show the result. Any failing step resets the GUI
        /// and returns.
        /// </summary>
        private void button_zapisA_Click(object sender, EventArgs e)
        {
            // Validation runs before UstawGuiPolaczono, so a rejected input never changes the
            // cursor or the status bar.
            if (sprawdzZapisA() > 0)
            {
                return;
            }

            UstawGuiPolaczono();
            // The section is read before the fields are copied with box2dataA, so ElfDane is
            // refreshed from the device before the write.
            if (odczytA() != 0)
            {
                UstawGuiNiepolaczono();
                return;
            };

            toolStripProgressBar1.Value = 8;
            if (box2dataA() != 0)
            {
                UstawGuiNiepolaczono();
                return;
            };

            // When TypII exceeds 32, the register flag is cleared and zapisChlod runs before
            // zapisA. A failure there aborts the whole write.
            if (ElfDane.TypII > 32)
            {
                ElfDane.czyRejestrChloduAktywny = false;
                if (zapisChlod() != 0)
                {
                    UstawGuiNiepolaczono();
                    return;
                }
            }
            toolStripProgressBar1.Value = 10;
            // zapisA's result goes into the shared field i. Only 3 aborts; any other value is
            // passed to data2boxA to fill the boxes again.
            i = zapisA();
            if (i == 3)
            {
                UstawGuiNiepolaczono();
                return;
            }
            toolStripProgressBar1.Value = 18;
            // After the write, the boxes are filled again from data. A nonzero result aborts
            // before the success message.
            if(data2boxA(i) != 0)
            {
                UstawGuiNiepolaczono();
                return;
            };
            toolStripProgressBar1.Value = 20;
            UstawGuiNiepolaczono();
            // This success message carries no icon, unlike the read success message.
            MessageBox.Show(resManag.GetString("msgZapisSukces"), resManag.GetString("program"));
        }

        /// <summary>
        /// Returns 0 when every check passes. Otherwise it returns the code of the first failing
        /// check, from 1 to 8 in order. The caller tests only for a result greater than 0.
        /// </summary>
        private int sprawdzZapisA()
        {
            // The integer checks parse into the shared field i, and the later check overwrites the
            // earlier value.
            if (!int.TryParse(textBoxFlow1Max.Text, out i))
            {
                MessageBox.Show(string.Format(resManag.GetString("msgParametrZly"), resManag.GetString("paramPrzeplywMaks")), resManag.GetString("program"));

                return 1;
            }
            if (i < 0 || i > 5500)
            {
                MessageBox.Show(string.Format(resManag.GetString("msgParametrZakres"), resManag.GetString("paramPrzeplywMaks"), "(0 - 5500)"), resManag.GetString("program"));
                return 2;
            }
            if (!int.TryParse(textBoxNrFabr.Text, out i))
            {
                MessageBox.Show(string.Format(resManag.GetString("msgParametrZly"), resManag.GetString("paramNrFabr")), resManag.GetString("program"));
                return 3;
            }
            if (i < 0 || i > 99999999)
            {
                MessageBox.Show(string.Format(resManag.GetString("msgParametrZakres"), resManag.GetString("paramNrFabr"), "(0 - 9999999)"), resManag.GetString("program"));
                return 4;
            }
            // double.TryParse uses the current culture, so the decimal separator follows system
            // settings. The allowed range is 0 to 65.5.
            if (!double.TryParse(textBoxNieczuloscDT.Text, out x))
            {
                MessageBox.Show(string.Format(resManag.GetString("msgParametrZly"), resManag.GetString("paramNieczuloscDT")), resManag.GetString("program"));
                return 5;
            }
            if (x < 0 || x > 65.5)
            {
                MessageBox.Show(string.Format(resManag.GetString("msgParametrZakres"), resManag.GetString("paramNieczuloscDT"), "(0 - 65,5)"), resManag.GetString("program"));
                return 6;
            }
            // This check and the next one change state, not only validate. Answering Yes here
            // clears the register flag at once, before anything is written.
            if (comboBoxTypII.SelectedIndex > 1 && ElfDane.czyRejestrChloduAktywny == true)
            {
                DialogResult result1;
                result1 = MessageBox.Show(string.Format(resManag.GetString("msgRejestrChloduBlad"), new object[] { }),
                resManag.GetString("program"), MessageBoxButtons.YesNo);

                if (result1 == DialogResult.No)
                {
                    return 7;
                }
                // Clearing the flag here affects the next check. For example, with TypII index 2
                // and the register active, answering Yes leaves the flag false. A pulse output at
                // index 6 then raises the second question.
                ElfDane.czyRejestrChloduAktywny = false;
            }


            // Only pulse-output indexes 5 to 7 are checked, and only while the register flag is
            // false and the selected text is not "nieaktywne".
            if (comboBoxWyjscieImp.SelectedIndex >= 5 && comboBoxWyjscieImp.SelectedIndex < 8 && ElfDane.czyRejestrChloduAktywny == false && comboBoxWyjscieImp.SelectedItem.ToString() != "nieaktywne")
            {
                DialogResult result2;
                result2 = MessageBox.Show(string.Format(resManag.GetString("msgWyjscieImpChlodBlad"), new object[] {}),
                resManag.GetString("program"), MessageBoxButtons.YesNo);

                if (result2 == DialogResult.No)
                {
                    return 8;
                }
                // Answering Yes changes the selection before any write, so data2boxA shows the
                // altered output afterwards.
                comboBoxWyjscieImp.SelectedItem = "nieaktywne";
            }


            // A result of 0 lets button_zapisA_Click start the device exchange.
            return 0;

        }
        #endregion
    }
}
