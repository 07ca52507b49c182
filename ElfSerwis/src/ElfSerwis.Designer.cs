namespace ElfSerwis
{

    public partial class ElfSerwis : System.Windows.Forms.Form
    {

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElfSerwis));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            label50 = new System.Windows.Forms.Label();
            label49 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label39 = new System.Windows.Forms.Label();
            textBoxCzas42h = new System.Windows.Forms.TextBox();
            textBoxErr42h10C = new System.Windows.Forms.TextBox();
            textBoxNrUzytkownika = new System.Windows.Forms.TextBox();
            lMinimalnaRoznicaBlad2 = new System.Windows.Forms.Label();
            lNrUzytkownika = new System.Windows.Forms.Label();
            labelStalaImp3J = new System.Windows.Forms.Label();
            textBoxJednImp3 = new System.Windows.Forms.TextBox();
            lStalaImp3 = new System.Windows.Forms.Label();
            lWartoscImp3 = new System.Windows.Forms.Label();
            comboBoxTypImp3 = new System.Windows.Forms.ComboBox();
            lTypImp3 = new System.Windows.Forms.Label();
            textBoxWartoscImp3 = new System.Windows.Forms.TextBox();
            textBoxStalaImp3 = new System.Windows.Forms.TextBox();
            textBoxRWartoscImp3 = new System.Windows.Forms.TextBox();
            labelWyjscieImp = new System.Windows.Forms.Label();
            comboBoxWyjscieImp = new System.Windows.Forms.ComboBox();
            openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            menuStrip1 = new System.Windows.Forms.MenuStrip();
            kalibracjaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            RecvCalibToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            segmentKalibracyjnyWyślijToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            wyślijStandardoweToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            sprawdzToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemRegTempAverStart = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemRegTempAverRead = new System.Windows.Forms.ToolStripMenuItem();
            segmentRegulacyjnyPobierzToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            segmentRegulacyjnyZapiszToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            wprowadzenieDoTrybuTestuCiepłaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            trybTestuCieplaObjetoscToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            narzędziaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            odczytZapisNrSieciowegoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            odczytZapisNrKlientaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            numerWersjiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            dataIGodzinaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            komunikacjaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            wartościPoczątkoweToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            zerowanieCzasuPracyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            statystykaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            sumaCRCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            cewkiTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemSerialNrRestore = new System.Windows.Forms.ToolStripMenuItem();
            konfiguracjaInterfejsuMBusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            miejsceMontażuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            trybMagazynowaniaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            generujRaportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            czasPrzekroczeniaPrzepływuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            operacjeSeryjneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            opcjeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            transmisjaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            jezykToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            polskiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            angielskiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            rosyjskiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            pomocToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            oProgramieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            pomocToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            labelSumaOpis = new System.Windows.Forms.Label();
            labelSuma = new System.Windows.Forms.Label();
            trackBarCycle4 = new System.Windows.Forms.TrackBar();
            trackBarCycle3 = new System.Windows.Forms.TrackBar();
            trackBarCycle2 = new System.Windows.Forms.TrackBar();
            trackBarCycle1 = new System.Windows.Forms.TrackBar();
            label11 = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            labelCykl4Max = new System.Windows.Forms.Label();
            labelCykl3Max = new System.Windows.Forms.Label();
            labelCykl2Max = new System.Windows.Forms.Label();
            labelCykl1Max = new System.Windows.Forms.Label();
            lRoczIlosc = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            lMiesIlosc = new System.Windows.Forms.Label();
            lCykl2Ilosc = new System.Windows.Forms.Label();
            lCykl1Ilosc = new System.Windows.Forms.Label();
            comboBoxDzienZapisM = new System.Windows.Forms.ComboBox();
            comboBoxMiesiacZapisR = new System.Windows.Forms.ComboBox();
            comboBoxGodzZapisDM = new System.Windows.Forms.ComboBox();
            lZapisRoczMies = new System.Windows.Forms.Label();
            lZapisMiesRoczDzien = new System.Windows.Forms.Label();
            lZapisMiesRoczGodz = new System.Windows.Forms.Label();
            textBoxOkresCykl2 = new System.Windows.Forms.TextBox();
            textBoxOkresCykl1 = new System.Windows.Forms.TextBox();
            lCykl2Okres = new System.Windows.Forms.Label();
            lCykl1Okres = new System.Windows.Forms.Label();
            comboBoxTypImp4 = new System.Windows.Forms.ComboBox();
            comboBoxTypImp2 = new System.Windows.Forms.ComboBox();
            comboBoxTypImp1 = new System.Windows.Forms.ComboBox();
            textBoxRWartoscImp4 = new System.Windows.Forms.TextBox();
            textBoxWartoscImp4 = new System.Windows.Forms.TextBox();
            textBoxStalaImp4 = new System.Windows.Forms.TextBox();
            textBoxRWartoscImp2 = new System.Windows.Forms.TextBox();
            textBoxWartoscImp2 = new System.Windows.Forms.TextBox();
            textBoxStalaImp2 = new System.Windows.Forms.TextBox();
            textBoxRWartoscImp1 = new System.Windows.Forms.TextBox();
            textBoxWartoscImp1 = new System.Windows.Forms.TextBox();
            textBoxStalaImp1 = new System.Windows.Forms.TextBox();
            lWartoscImp4 = new System.Windows.Forms.Label();
            lStalaImp4 = new System.Windows.Forms.Label();
            lTypImp2 = new System.Windows.Forms.Label();
            lWartoscImp2 = new System.Windows.Forms.Label();
            lStalaImp2 = new System.Windows.Forms.Label();
            lTypImp1 = new System.Windows.Forms.Label();
            lWartoscImp1 = new System.Windows.Forms.Label();
            lStalaImp1 = new System.Windows.Forms.Label();
            tabControl1 = new System.Windows.Forms.TabControl();
            tabPage1 = new System.Windows.Forms.TabPage();
            gbKorpus = new System.Windows.Forms.GroupBox();
            buttonOdswiezKorpus = new System.Windows.Forms.Button();
            dataGridViewKorpusInfo = new System.Windows.Forms.DataGridView();
            column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            comboBoxTypKorpusu = new System.Windows.Forms.ComboBox();
            gbParametry = new System.Windows.Forms.GroupBox();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            label43 = new System.Windows.Forms.Label();
            lTypII = new System.Windows.Forms.Label();
            comboBoxTypII = new System.Windows.Forms.ComboBox();
            textBoxNieczuloscDT = new System.Windows.Forms.TextBox();
            label8 = new System.Windows.Forms.Label();
            comboBoxJednCiepla = new System.Windows.Forms.ComboBox();
            lJednCiepla = new System.Windows.Forms.Label();
            lNieczuloscDT = new System.Windows.Forms.Label();
            lNrFabr = new System.Windows.Forms.Label();
            textBoxNrFabr = new System.Windows.Forms.TextBox();
            lPrzepMaks = new System.Windows.Forms.Label();
            lZalecanyPrzepMaks = new System.Windows.Forms.Label();
            textBoxFlow1MaxStand = new System.Windows.Forms.TextBox();
            textBoxFlow1Max = new System.Windows.Forms.TextBox();
            label41 = new System.Windows.Forms.Label();
            label51 = new System.Windows.Forms.Label();
            button_zapisA = new System.Windows.Forms.Button();
            button_odczytA = new System.Windows.Forms.Button();
            gbParametryBeZworki = new System.Windows.Forms.GroupBox();
            lWyjscieImp = new System.Windows.Forms.Label();
            tabPage2 = new System.Windows.Forms.TabPage();
            gbWejscieImp3 = new System.Windows.Forms.GroupBox();
            gbWejscieImp4 = new System.Windows.Forms.GroupBox();
            lTypImp4 = new System.Windows.Forms.Label();
            labelStalaImp4J = new System.Windows.Forms.Label();
            textBoxJednImp4 = new System.Windows.Forms.TextBox();
            gbWejscieImp1 = new System.Windows.Forms.GroupBox();
            labelStalaImp1J = new System.Windows.Forms.Label();
            textBoxJednImp1 = new System.Windows.Forms.TextBox();
            gbWejscieImp2 = new System.Windows.Forms.GroupBox();
            labelStalaImp2J = new System.Windows.Forms.Label();
            textBoxJednImp2 = new System.Windows.Forms.TextBox();
            buttonZapisB1 = new System.Windows.Forms.Button();
            buttonOdczytB1 = new System.Windows.Forms.Button();
            tabPage3 = new System.Windows.Forms.TabPage();
            buttonZapisB2 = new System.Windows.Forms.Button();
            buttonOdczytB2 = new System.Windows.Forms.Button();
            tabPage4 = new System.Windows.Forms.TabPage();
            groupBoxChlod = new System.Windows.Forms.GroupBox();
            buttonZapisChlod = new System.Windows.Forms.Button();
            buttonOdczytChlod = new System.Windows.Forms.Button();
            checkBoxAktywnyRejestrChlodu = new System.Windows.Forms.CheckBox();
            numericUpDownProgChlodu = new System.Windows.Forms.NumericUpDown();
            label12 = new System.Windows.Forms.Label();
            lProgChlodu = new System.Windows.Forms.Label();
            gbPozostale = new System.Windows.Forms.GroupBox();
            lMinCzasBlad2 = new System.Windows.Forms.Label();
            buttonZapisPozostale = new System.Windows.Forms.Button();
            buttonOdczytPozostale = new System.Windows.Forms.Button();
            statusStrip1 = new System.Windows.Forms.StatusStrip();
            toolStripStatusLabelPort = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabelConnection = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(trackBarCycle4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(trackBarCycle3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(trackBarCycle2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(trackBarCycle1)).BeginInit();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            gbKorpus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dataGridViewKorpusInfo)).BeginInit();
            gbParametry.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            gbParametryBeZworki.SuspendLayout();
            tabPage2.SuspendLayout();
            gbWejscieImp3.SuspendLayout();
            gbWejscieImp4.SuspendLayout();
            gbWejscieImp1.SuspendLayout();
            gbWejscieImp2.SuspendLayout();
            tabPage3.SuspendLayout();
            tabPage4.SuspendLayout();
            groupBoxChlod.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDownProgChlodu)).BeginInit();
            gbPozostale.SuspendLayout();
            statusStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // label50
            // 
            label50.AutoSize = true;
            label50.Location = new System.Drawing.Point(300, 70);
            label50.Name = "label50";
            label50.Size = new System.Drawing.Size(76, 13);
            label50.TabIndex = 34;
            label50.Text = "(0 - FFFFFFFF)";
            // 
            // label49
            // 
            label49.AutoSize = true;
            label49.Location = new System.Drawing.Point(300, 44);
            label49.Name = "label49";
            label49.Size = new System.Drawing.Size(58, 13);
            label49.TabIndex = 33;
            label49.Text = "(0 - 65535)";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(300, 22);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(40, 13);
            label1.TabIndex = 32;
            label1.Text = "(0 - 20)";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(282, 23);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(14, 13);
            label4.TabIndex = 7;
            label4.Text = "C";
            // 
            // label39
            // 
            label39.AutoSize = true;
            label39.Location = new System.Drawing.Point(282, 45);
            label39.Name = "label39";
            label39.Size = new System.Drawing.Size(13, 13);
            label39.TabIndex = 6;
            label39.Text = "h";
            // 
            // textBoxCzas42h
            // 
            textBoxCzas42h.Location = new System.Drawing.Point(219, 41);
            textBoxCzas42h.Name = "textBoxCzas42h";
            textBoxCzas42h.Size = new System.Drawing.Size(60, 20);
            textBoxCzas42h.TabIndex = 4;
            textBoxCzas42h.KeyPress += new System.Windows.Forms.KeyPressEventHandler(textBoxCzas42h_KeyPress);
            // 
            // textBoxErr42h10C
            // 
            textBoxErr42h10C.Location = new System.Drawing.Point(219, 19);
            textBoxErr42h10C.Name = "textBoxErr42h10C";
            textBoxErr42h10C.Size = new System.Drawing.Size(60, 20);
            textBoxErr42h10C.TabIndex = 3;
            textBoxErr42h10C.KeyPress += new System.Windows.Forms.KeyPressEventHandler(textBoxErr42h10C_KeyPress);
            // 
            // textBoxNrUzytkownika
            // 
            textBoxNrUzytkownika.Location = new System.Drawing.Point(219, 67);
            textBoxNrUzytkownika.Name = "textBoxNrUzytkownika";
            textBoxNrUzytkownika.Size = new System.Drawing.Size(60, 20);
            textBoxNrUzytkownika.TabIndex = 5;
            textBoxNrUzytkownika.KeyPress += new System.Windows.Forms.KeyPressEventHandler(textBoxNrUzytkownika_KeyPress);
            // 
            // lMinimalnaRoznicaBlad2
            // 
            lMinimalnaRoznicaBlad2.Location = new System.Drawing.Point(19, 22);
            lMinimalnaRoznicaBlad2.Name = "lMinimalnaRoznicaBlad2";
            lMinimalnaRoznicaBlad2.Size = new System.Drawing.Size(198, 13);
            lMinimalnaRoznicaBlad2.TabIndex = 0;
            lMinimalnaRoznicaBlad2.Text = "Minimalna różnica temp. do błędu 2:";
            lMinimalnaRoznicaBlad2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lNrUzytkownika
            // 
            lNrUzytkownika.Location = new System.Drawing.Point(0, 70);
            lNrUzytkownika.Name = "lNrUzytkownika";
            lNrUzytkownika.Size = new System.Drawing.Size(217, 13);
            lNrUzytkownika.TabIndex = 2;
            lNrUzytkownika.Text = "Numer użytkownika:";
            lNrUzytkownika.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelStalaImp3J
            // 
            labelStalaImp3J.Location = new System.Drawing.Point(158, 86);
            labelStalaImp3J.Name = "labelStalaImp3J";
            labelStalaImp3J.Size = new System.Drawing.Size(48, 13);
            labelStalaImp3J.TabIndex = 45;
            labelStalaImp3J.Text = "jedn";
            // 
            // textBoxJednImp3
            // 
            textBoxJednImp3.Location = new System.Drawing.Point(89, 53);
            textBoxJednImp3.Name = "textBoxJednImp3";
            textBoxJednImp3.ReadOnly = true;
            textBoxJednImp3.Size = new System.Drawing.Size(107, 20);
            textBoxJednImp3.TabIndex = 42;
            // 
            // lStalaImp3
            // 
            lStalaImp3.Location = new System.Drawing.Point(-9, 85);
            lStalaImp3.Name = "lStalaImp3";
            lStalaImp3.Size = new System.Drawing.Size(94, 13);
            lStalaImp3.TabIndex = 12;
            lStalaImp3.Text = "stała imp.:";
            lStalaImp3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lWartoscImp3
            // 
            lWartoscImp3.Location = new System.Drawing.Point(6, 106);
            lWartoscImp3.Name = "lWartoscImp3";
            lWartoscImp3.Size = new System.Drawing.Size(79, 13);
            lWartoscImp3.TabIndex = 13;
            lWartoscImp3.Text = "wartość imp.:";
            lWartoscImp3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            lWartoscImp3.Visible = false;
            // 
            // comboBoxTypImp3
            // 
            comboBoxTypImp3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxTypImp3.FormattingEnabled = true;
            comboBoxTypImp3.Location = new System.Drawing.Point(89, 26);
            comboBoxTypImp3.Name = "comboBoxTypImp3";
            comboBoxTypImp3.Size = new System.Drawing.Size(107, 21);
            comboBoxTypImp3.TabIndex = 39;
            this.toolTip1.SetToolTip(this.comboBoxTypImp3, "Wybierz typ impulsowania wejścia 3.");
            comboBoxTypImp3.SelectedIndexChanged += new System.EventHandler(comboBoxTypImp3_SelectedIndexChanged);
            // 
            // lTypImp3
            // 
            lTypImp3.Location = new System.Drawing.Point(9, 29);
            lTypImp3.Name = "lTypImp3";
            lTypImp3.Size = new System.Drawing.Size(76, 13);
            lTypImp3.TabIndex = 14;
            lTypImp3.Text = "typ imp.:";
            lTypImp3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxWartoscImp3
            // 
            textBoxWartoscImp3.Location = new System.Drawing.Point(89, 103);
            textBoxWartoscImp3.Name = "textBoxWartoscImp3";
            textBoxWartoscImp3.ReadOnly = true;
            textBoxWartoscImp3.Size = new System.Drawing.Size(107, 20);
            textBoxWartoscImp3.TabIndex = 29;
            textBoxWartoscImp3.Visible = false;
            // 
            // textBoxStalaImp3
            // 
            textBoxStalaImp3.Location = new System.Drawing.Point(89, 82);
            textBoxStalaImp3.MaxLength = 9;
            textBoxStalaImp3.Name = "textBoxStalaImp3";
            textBoxStalaImp3.Size = new System.Drawing.Size(66, 20);
            textBoxStalaImp3.TabIndex = 28;
            textBoxStalaImp3.TextChanged += new System.EventHandler(textBoxStalaImp3_TextChanged);
            textBoxStalaImp3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(textBoxStalaImp3_KeyPress);
            // 
            // textBoxRWartoscImp3
            // 
            textBoxRWartoscImp3.Location = new System.Drawing.Point(89, 124);
            textBoxRWartoscImp3.Name = "textBoxRWartoscImp3";
            textBoxRWartoscImp3.ReadOnly = true;
            textBoxRWartoscImp3.Size = new System.Drawing.Size(107, 20);
            textBoxRWartoscImp3.TabIndex = 30;
            textBoxRWartoscImp3.Visible = false;
            // 
            // labelWyjscieImp
            // 
            labelWyjscieImp.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelWyjscieImp.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            labelWyjscieImp.Location = new System.Drawing.Point(358, 28);
            labelWyjscieImp.Name = "labelWyjscieImp";
            labelWyjscieImp.Size = new System.Drawing.Size(63, 21);
            labelWyjscieImp.TabIndex = 12;
            labelWyjscieImp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxWyjscieImp
            // 
            comboBoxWyjscieImp.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxWyjscieImp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxWyjscieImp.FormattingEnabled = true;
            comboBoxWyjscieImp.Location = new System.Drawing.Point(172, 28);
            comboBoxWyjscieImp.Name = "comboBoxWyjscieImp";
            comboBoxWyjscieImp.Size = new System.Drawing.Size(180, 21);
            comboBoxWyjscieImp.TabIndex = 11;
            this.toolTip1.SetToolTip(this.comboBoxWyjscieImp, "Wybierz wyjście impulsowe");
            comboBoxWyjscieImp.SelectedIndexChanged += new System.EventHandler(comboBoxWyjscieImp_SelectedIndexChanged);
            // 
            // openFileDialog1
            // 
            openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(openFileDialog1_FileOk);
            // 
            // menuStrip1
            // 
            menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { kalibracjaToolStripMenuItem, narzędziaToolStripMenuItem, opcjeToolStripMenuItem, pomocToolStripMenuItem });
            menuStrip1.Location = new System.Drawing.Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new System.Drawing.Size(477, 24);
            menuStrip1.TabIndex = 21;
            menuStrip1.Text = "menuStrip1";
            // 
            // kalibracjaToolStripMenuItem
            // 
            kalibracjaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { RecvCalibToolStripMenuItem, segmentKalibracyjnyWyślijToolStripMenuItem, wyślijStandardoweToolStripMenuItem, sprawdzToolStripMenuItem, toolStripSeparator1, toolStripMenuItemRegTempAverStart, toolStripMenuItemRegTempAverRead, segmentRegulacyjnyPobierzToolStripMenuItem, segmentRegulacyjnyZapiszToolStripMenuItem, toolStripSeparator2, wprowadzenieDoTrybuTestuCiepłaToolStripMenuItem, trybTestuCieplaObjetoscToolStripMenuItem });
            kalibracjaToolStripMenuItem.Name = "kalibracjaToolStripMenuItem";
            kalibracjaToolStripMenuItem.Size = new System.Drawing.Size(70, 20);
            kalibracjaToolStripMenuItem.Text = "Kalibracja";
            // 
            // RecvCalibToolStripMenuItem
            // 
            RecvCalibToolStripMenuItem.Image = global::ElfSerwis.ElfSerwisRes.pobierz_16;
            RecvCalibToolStripMenuItem.Name = "RecvCalibToolStripMenuItem";
            RecvCalibToolStripMenuItem.Size = new System.Drawing.Size(322, 22);
            RecvCalibToolStripMenuItem.Text = "Dane kalibracyjne pobierz...";
            RecvCalibToolStripMenuItem.Click += new System.EventHandler(RecvCalibToolStripMenuItem_Click);
            // 
            // segmentKalibracyjnyWyślijToolStripMenuItem
            // 
            segmentKalibracyjnyWyślijToolStripMenuItem.Image = global::ElfSerwis.ElfSerwisRes.wyslij_16;
            segmentKalibracyjnyWyślijToolStripMenuItem.Name = "segmentKalibracyjnyWyślijToolStripMenuItem";
            segmentKalibracyjnyWyślijToolStripMenuItem.Size = new System.Drawing.Size(322, 22);
            segmentKalibracyjnyWyślijToolStripMenuItem.Text = "Dane kalibracyjne wyślij...";
            segmentKalibracyjnyWyślijToolStripMenuItem.Click += new System.EventHandler(SendCalibToolStripMenuItem_Click);
            // 
            // wyślijStandardoweToolStripMenuItem
            // 
            wyślijStandardoweToolStripMenuItem.Image = global::ElfSerwis.ElfSerwisRes.wyslij_16;
            wyślijStandardoweToolStripMenuItem.Name = "wyślijStandardoweToolStripMenuItem";
            wyślijStandardoweToolStripMenuItem.Size = new System.Drawing.Size(322, 22);
            wyślijStandardoweToolStripMenuItem.Text = "Dane kalibracyjne wyślij standardowe...";
            wyślijStandardoweToolStripMenuItem.Click += new System.EventHandler(wyślijStandardoweToolStripMenuItem_Click);
            // 
            // sprawdzToolStripMenuItem
            // 
            sprawdzToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("sprawdzToolStripMenuItem.Image")));
            sprawdzToolStripMenuItem.Name = "sprawdzToolStripMenuItem";
            sprawdzToolStripMenuItem.Size = new System.Drawing.Size(322, 22);
            sprawdzToolStripMenuItem.Text = "Sprawdź kalibrację";
            sprawdzToolStripMenuItem.Click += new System.EventHandler(sprawdźToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(319, 6);
            // 
            // toolStripMenuItemRegTempAverStart
            // 
            toolStripMenuItemRegTempAverStart.Name = "toolStripMenuItemRegTempAverStart";
            toolStripMenuItemRegTempAverStart.Size = new System.Drawing.Size(322, 22);
            toolStripMenuItemRegTempAverStart.Text = "Wprowadzenie do trybu reg. temp. uśrednionej";
            toolStripMenuItemRegTempAverStart.Click += new System.EventHandler(toolStripMenuItemRegTempAverStart_Click);
            // 
            // toolStripMenuItemRegTempAverRead
            // 
            toolStripMenuItemRegTempAverRead.Image = global::ElfSerwis.ElfSerwisRes.pobierz_16;
            toolStripMenuItemRegTempAverRead.Name = "toolStripMenuItemRegTempAverRead";
            toolStripMenuItemRegTempAverRead.Size = new System.Drawing.Size(322, 22);
            toolStripMenuItemRegTempAverRead.Text = "Odczyt uśrednionych wsp. regulacji";
            toolStripMenuItemRegTempAverRead.Click += new System.EventHandler(toolStripMenuItemRegTempAverRead_Click);
            // 
            // segmentRegulacyjnyPobierzToolStripMenuItem
            // 
            segmentRegulacyjnyPobierzToolStripMenuItem.Image = global::ElfSerwis.ElfSerwisRes.pobierz_16;
            segmentRegulacyjnyPobierzToolStripMenuItem.Name = "segmentRegulacyjnyPobierzToolStripMenuItem";
            segmentRegulacyjnyPobierzToolStripMenuItem.Size = new System.Drawing.Size(322, 22);
            segmentRegulacyjnyPobierzToolStripMenuItem.Text = "Segment regulacyjny pobierz...";
            segmentRegulacyjnyPobierzToolStripMenuItem.Click += new System.EventHandler(segmentRegulacyjnyPobierzToolStripMenuItem_Click);
            // 
            // segmentRegulacyjnyZapiszToolStripMenuItem
            // 
            segmentRegulacyjnyZapiszToolStripMenuItem.Image = global::ElfSerwis.ElfSerwisRes.wyslij_16;
            segmentRegulacyjnyZapiszToolStripMenuItem.Name = "segmentRegulacyjnyZapiszToolStripMenuItem";
            segmentRegulacyjnyZapiszToolStripMenuItem.Size = new System.Drawing.Size(322, 22);
            segmentRegulacyjnyZapiszToolStripMenuItem.Text = "Segment regulacyjny wyślij...";
            segmentRegulacyjnyZapiszToolStripMenuItem.Click += new System.EventHandler(segmentRegulacyjnyZapiszToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(319, 6);
            // 
            // wprowadzenieDoTrybuTestuCiepłaToolStripMenuItem
            // 
            wprowadzenieDoTrybuTestuCiepłaToolStripMenuItem.Name = "wprowadzenieDoTrybuTestuCiepłaToolStripMenuItem";
            wprowadzenieDoTrybuTestuCiepłaToolStripMenuItem.Size = new System.Drawing.Size(322, 22);
            wprowadzenieDoTrybuTestuCiepłaToolStripMenuItem.Text = "Tryb testu ciepła";
            wprowadzenieDoTrybuTestuCiepłaToolStripMenuItem.Click += new System.EventHandler(wprowadzenieDoTrybuTestuCiepłaToolStripMenuItem_Click);
            // 
            // trybTestuCieplaObjetoscToolStripMenuItem
            // 
            trybTestuCieplaObjetoscToolStripMenuItem.Name = "trybTestuCieplaObjetoscToolStripMenuItem";
            trybTestuCieplaObjetoscToolStripMenuItem.Size = new System.Drawing.Size(322, 22);
            trybTestuCieplaObjetoscToolStripMenuItem.Text = "Tryb testu ciepła z objętością";
            trybTestuCieplaObjetoscToolStripMenuItem.Click += new System.EventHandler(trybTestuCieplaObjetoscToolStripMenuItem_Click);
            // 
            // narzędziaToolStripMenuItem
            // 
            narzędziaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { odczytZapisNrSieciowegoToolStripMenuItem, odczytZapisNrKlientaToolStripMenuItem, numerWersjiToolStripMenuItem, dataIGodzinaToolStripMenuItem, komunikacjaToolStripMenuItem, wartościPoczątkoweToolStripMenuItem, zerowanieCzasuPracyToolStripMenuItem, statystykaToolStripMenuItem, sumaCRCToolStripMenuItem, cewkiTestToolStripMenuItem, toolStripMenuItemSerialNrRestore, konfiguracjaInterfejsuMBusToolStripMenuItem, miejsceMontażuToolStripMenuItem, trybMagazynowaniaToolStripMenuItem, generujRaportToolStripMenuItem, czasPrzekroczeniaPrzepływuToolStripMenuItem, toolStripSeparator3, operacjeSeryjneToolStripMenuItem });
            narzędziaToolStripMenuItem.Name = "narzędziaToolStripMenuItem";
            narzędziaToolStripMenuItem.Size = new System.Drawing.Size(70, 20);
            narzędziaToolStripMenuItem.Text = "Narzędzia";
            // 
            // odczytZapisNrSieciowegoToolStripMenuItem
            // 
            odczytZapisNrSieciowegoToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("odczytZapisNrSieciowegoToolStripMenuItem.Image")));
            odczytZapisNrSieciowegoToolStripMenuItem.Name = "odczytZapisNrSieciowegoToolStripMenuItem";
            odczytZapisNrSieciowegoToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            odczytZapisNrSieciowegoToolStripMenuItem.Text = "Odczyt / Zapis nr sieciowego ...";
            odczytZapisNrSieciowegoToolStripMenuItem.Click += new System.EventHandler(odczytZapisNrSieciowegoToolStripMenuItem_Click);
            // 
            // odczytZapisNrKlientaToolStripMenuItem
            // 
            odczytZapisNrKlientaToolStripMenuItem.Name = "odczytZapisNrKlientaToolStripMenuItem";
            odczytZapisNrKlientaToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            odczytZapisNrKlientaToolStripMenuItem.Text = "Odczyt / Zapis nr klienta ...";
            odczytZapisNrKlientaToolStripMenuItem.Click += new System.EventHandler(odczytZapisNrKlientaToolStripMenuItem_Click);
            // 
            // numerWersjiToolStripMenuItem
            // 
            numerWersjiToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("numerWersjiToolStripMenuItem.Image")));
            numerWersjiToolStripMenuItem.Name = "numerWersjiToolStripMenuItem";
            numerWersjiToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            numerWersjiToolStripMenuItem.Text = "Numer wersji ...";
            numerWersjiToolStripMenuItem.Click += new System.EventHandler(numerWersjiToolStripMenuItem_Click);
            // 
            // dataIGodzinaToolStripMenuItem
            // 
            dataIGodzinaToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("dataIGodzinaToolStripMenuItem.Image")));
            dataIGodzinaToolStripMenuItem.Name = "dataIGodzinaToolStripMenuItem";
            dataIGodzinaToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            dataIGodzinaToolStripMenuItem.Text = "Data i godzina ...";
            dataIGodzinaToolStripMenuItem.Click += new System.EventHandler(dataIGodzinaToolStripMenuItem_Click);
            // 
            // komunikacjaToolStripMenuItem
            // 
            komunikacjaToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("komunikacjaToolStripMenuItem.Image")));
            komunikacjaToolStripMenuItem.Name = "komunikacjaToolStripMenuItem";
            komunikacjaToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            komunikacjaToolStripMenuItem.Text = "Komunikacja ...";
            komunikacjaToolStripMenuItem.Click += new System.EventHandler(komunikacjaToolStripMenuItem_Click);
            // 
            // wartościPoczątkoweToolStripMenuItem
            // 
            wartościPoczątkoweToolStripMenuItem.Name = "wartościPoczątkoweToolStripMenuItem";
            wartościPoczątkoweToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            wartościPoczątkoweToolStripMenuItem.Text = "Wartości początkowe ...";
            wartościPoczątkoweToolStripMenuItem.Click += new System.EventHandler(wartościPoczątkoweToolStripMenuItem_Click);
            // 
            // zerowanieCzasuPracyToolStripMenuItem
            // 
            zerowanieCzasuPracyToolStripMenuItem.Name = "zerowanieCzasuPracyToolStripMenuItem";
            zerowanieCzasuPracyToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            zerowanieCzasuPracyToolStripMenuItem.Text = "Zerowanie czasów pracy";
            zerowanieCzasuPracyToolStripMenuItem.Click += new System.EventHandler(zerowanieCzasuPracyToolStripMenuItem_Click);
            // 
            // statystykaToolStripMenuItem
            // 
            statystykaToolStripMenuItem.Name = "statystykaToolStripMenuItem";
            statystykaToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            statystykaToolStripMenuItem.Text = "Ilość bajtów transmisji UART";
            statystykaToolStripMenuItem.Click += new System.EventHandler(statystykaToolStripMenuItem_Click);
            // 
            // sumaCRCToolStripMenuItem
            // 
            sumaCRCToolStripMenuItem.Name = "sumaCRCToolStripMenuItem";
            sumaCRCToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            sumaCRCToolStripMenuItem.Text = "Suma  CRC";
            sumaCRCToolStripMenuItem.Click += new System.EventHandler(sumaCRCToolStripMenuItem_Click);
            // 
            // cewkiTestToolStripMenuItem
            // 
            cewkiTestToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("cewkiTestToolStripMenuItem.Image")));
            cewkiTestToolStripMenuItem.Name = "cewkiTestToolStripMenuItem";
            cewkiTestToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            cewkiTestToolStripMenuItem.Text = "Cewki test";
            cewkiTestToolStripMenuItem.Click += new System.EventHandler(cewkiTestToolStripMenuItem_Click);
            // 
            // toolStripMenuItemSerialNrRestore
            // 
            toolStripMenuItemSerialNrRestore.Name = "toolStripMenuItemSerialNrRestore";
            toolStripMenuItemSerialNrRestore.Size = new System.Drawing.Size(243, 22);
            toolStripMenuItemSerialNrRestore.Text = "Nr fabyczny przywróc domyślny";
            toolStripMenuItemSerialNrRestore.Click += new System.EventHandler(toolStripMenuItemSerialNrRestore_Click);
            // 
            // konfiguracjaInterfejsuMBusToolStripMenuItem
            // 
            konfiguracjaInterfejsuMBusToolStripMenuItem.Image = global::ElfSerwis.ElfSerwisRes.transmisja_16;
            konfiguracjaInterfejsuMBusToolStripMenuItem.Name = "konfiguracjaInterfejsuMBusToolStripMenuItem";
            konfiguracjaInterfejsuMBusToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            konfiguracjaInterfejsuMBusToolStripMenuItem.Text = "Konfiguracja interfejsu M-Bus ...";
            konfiguracjaInterfejsuMBusToolStripMenuItem.Click += new System.EventHandler(konfiguracjaInterfejsuMBusToolStripMenuItem_Click);
            // 
            // miejsceMontażuToolStripMenuItem
            // 
            miejsceMontażuToolStripMenuItem.Name = "miejsceMontażuToolStripMenuItem";
            miejsceMontażuToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            miejsceMontażuToolStripMenuItem.Text = "Miejsce montażu ...";
            miejsceMontażuToolStripMenuItem.Click += new System.EventHandler(miejsceMontażuToolStripMenuItem_Click);
            // 
            // trybMagazynowaniaToolStripMenuItem
            // 
            trybMagazynowaniaToolStripMenuItem.Name = "trybMagazynowaniaToolStripMenuItem";
            trybMagazynowaniaToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            trybMagazynowaniaToolStripMenuItem.Text = "Tryb magazynownia ...";
            trybMagazynowaniaToolStripMenuItem.Click += new System.EventHandler(trybMagazynowaniaToolStripMenuItem_Click);
            // 
            // generujRaportToolStripMenuItem
            // 
            generujRaportToolStripMenuItem.Name = "generujRaportToolStripMenuItem";
            generujRaportToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            generujRaportToolStripMenuItem.Text = "Generuj raport";
            generujRaportToolStripMenuItem.Click += new System.EventHandler(generujRaportToolStripMenuItem_Click);
            // 
            // czasPrzekroczeniaPrzepływuToolStripMenuItem
            // 
            czasPrzekroczeniaPrzepływuToolStripMenuItem.Name = "czasPrzekroczeniaPrzepływuToolStripMenuItem";
            czasPrzekroczeniaPrzepływuToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            czasPrzekroczeniaPrzepływuToolStripMenuItem.Text = "Czas przekroczenia przepływu";
            czasPrzekroczeniaPrzepływuToolStripMenuItem.Click += new System.EventHandler(czasPrzekroczeniaPrzepływuToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(240, 6);
            // 
            // operacjeSeryjneToolStripMenuItem
            // 
            operacjeSeryjneToolStripMenuItem.Name = "operacjeSeryjneToolStripMenuItem";
            operacjeSeryjneToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            operacjeSeryjneToolStripMenuItem.Text = "Operacje seryjne ...";
            operacjeSeryjneToolStripMenuItem.Click += new System.EventHandler(operacjeSeryjneToolStripMenuItem_Click);
            // 
            // opcjeToolStripMenuItem
            // 
            opcjeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { transmisjaToolStripMenuItem, jezykToolStripMenuItem });
            opcjeToolStripMenuItem.Name = "opcjeToolStripMenuItem";
            opcjeToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            opcjeToolStripMenuItem.Text = "Opcje";
            // 
            // transmisjaToolStripMenuItem
            // 
            transmisjaToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("transmisjaToolStripMenuItem.Image")));
            transmisjaToolStripMenuItem.Name = "transmisjaToolStripMenuItem";
            transmisjaToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            transmisjaToolStripMenuItem.Text = "Transmisja...";
            transmisjaToolStripMenuItem.Click += new System.EventHandler(transmisjaToolStripMenuItem_Click);
            // 
            // jezykToolStripMenuItem
            // 
            jezykToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { polskiToolStripMenuItem, angielskiToolStripMenuItem, rosyjskiToolStripMenuItem });
            jezykToolStripMenuItem.Name = "jezykToolStripMenuItem";
            jezykToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            jezykToolStripMenuItem.Text = "Język";
            // 
            // polskiToolStripMenuItem
            // 
            polskiToolStripMenuItem.CheckOnClick = true;
            polskiToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            polskiToolStripMenuItem.Name = "polskiToolStripMenuItem";
            polskiToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            polskiToolStripMenuItem.Text = "polski";
            polskiToolStripMenuItem.Click += new System.EventHandler(polskiToolStripMenuItem_Click);
            // 
            // angielskiToolStripMenuItem
            // 
            angielskiToolStripMenuItem.CheckOnClick = true;
            angielskiToolStripMenuItem.Name = "angielskiToolStripMenuItem";
            angielskiToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            angielskiToolStripMenuItem.Text = "angielski";
            angielskiToolStripMenuItem.Click += new System.EventHandler(angielskiToolStripMenuItem_Click);
            // 
            // rosyjskiToolStripMenuItem
            // 
            rosyjskiToolStripMenuItem.CheckOnClick = true;
            rosyjskiToolStripMenuItem.Name = "rosyjskiToolStripMenuItem";
            rosyjskiToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            rosyjskiToolStripMenuItem.Text = "rosyjski";
            rosyjskiToolStripMenuItem.Click += new System.EventHandler(rosyjskiToolStripMenuItem_Click);
            // 
            // pomocToolStripMenuItem
            // 
            pomocToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { oProgramieToolStripMenuItem, pomocToolStripMenuItem1 });
            pomocToolStripMenuItem.Name = "pomocToolStripMenuItem";
            pomocToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            pomocToolStripMenuItem.Text = "Pomoc";
            // 
            // oProgramieToolStripMenuItem
            // 
            oProgramieToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("oProgramieToolStripMenuItem.Image")));
            oProgramieToolStripMenuItem.Name = "oProgramieToolStripMenuItem";
            oProgramieToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            oProgramieToolStripMenuItem.Text = "O programie...";
            oProgramieToolStripMenuItem.Click += new System.EventHandler(oProgramieToolStripMenuItem_Click);
            // 
            // pomocToolStripMenuItem1
            // 
            pomocToolStripMenuItem1.Name = "pomocToolStripMenuItem1";
            pomocToolStripMenuItem1.Size = new System.Drawing.Size(150, 22);
            pomocToolStripMenuItem1.Text = "Pomoc";
            pomocToolStripMenuItem1.Click += new System.EventHandler(pomocToolStripMenuItem1_Click);
            // 
            // saveFileDialog1
            // 
            saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(saveFileDialog1_FileOk);
            // 
            // labelSumaOpis
            // 
            labelSumaOpis.Enabled = false;
            labelSumaOpis.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            labelSumaOpis.Location = new System.Drawing.Point(9, 218);
            labelSumaOpis.Name = "labelSumaOpis";
            labelSumaOpis.Size = new System.Drawing.Size(264, 22);
            labelSumaOpis.TabIndex = 52;
            labelSumaOpis.Text = "Całkowita pojemność archiwum";
            labelSumaOpis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSuma
            // 
            labelSuma.Enabled = false;
            labelSuma.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            labelSuma.Location = new System.Drawing.Point(345, 218);
            labelSuma.Name = "labelSuma";
            labelSuma.Size = new System.Drawing.Size(82, 22);
            labelSuma.TabIndex = 51;
            labelSuma.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // trackBarCycle4
            // 
            trackBarCycle4.AutoSize = false;
            trackBarCycle4.LargeChange = 1;
            trackBarCycle4.Location = new System.Drawing.Point(6, 179);
            trackBarCycle4.Maximum = 0;
            trackBarCycle4.Name = "trackBarCycle4";
            trackBarCycle4.Size = new System.Drawing.Size(421, 16);
            trackBarCycle4.TabIndex = 49;
            trackBarCycle4.Scroll += new System.EventHandler(trackBarCykl4_Scroll);
            // 
            // trackBarCycle3
            // 
            trackBarCycle3.AutoSize = false;
            trackBarCycle3.LargeChange = 1;
            trackBarCycle3.Location = new System.Drawing.Point(6, 137);
            trackBarCycle3.Maximum = 0;
            trackBarCycle3.Name = "trackBarCycle3";
            trackBarCycle3.Size = new System.Drawing.Size(421, 16);
            trackBarCycle3.TabIndex = 48;
            trackBarCycle3.Scroll += new System.EventHandler(trackBarCykl3_Scroll);
            // 
            // trackBarCycle2
            // 
            trackBarCycle2.AutoSize = false;
            trackBarCycle2.LargeChange = 1;
            trackBarCycle2.Location = new System.Drawing.Point(12, 95);
            trackBarCycle2.Maximum = 0;
            trackBarCycle2.Name = "trackBarCycle2";
            trackBarCycle2.Size = new System.Drawing.Size(415, 16);
            trackBarCycle2.TabIndex = 47;
            trackBarCycle2.Scroll += new System.EventHandler(trackBarCykl2_Scroll);
            // 
            // trackBarCycle1
            // 
            trackBarCycle1.AutoSize = false;
            trackBarCycle1.LargeChange = 1;
            trackBarCycle1.Location = new System.Drawing.Point(12, 53);
            trackBarCycle1.Maximum = 0;
            trackBarCycle1.Name = "trackBarCycle1";
            trackBarCycle1.Size = new System.Drawing.Size(415, 16);
            trackBarCycle1.TabIndex = 46;
            trackBarCycle1.Scroll += new System.EventHandler(trackBarCykl1_Scroll);
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(285, 319);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(58, 13);
            label11.TabIndex = 45;
            label11.Text = "(60 - 1440)";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(285, 298);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(58, 13);
            label10.TabIndex = 44;
            label10.Text = "(15 - 1440)";
            // 
            // labelCykl4Max
            // 
            labelCykl4Max.Location = new System.Drawing.Point(279, 163);
            labelCykl4Max.Name = "labelCykl4Max";
            labelCykl4Max.Size = new System.Drawing.Size(148, 13);
            labelCykl4Max.TabIndex = 43;
            labelCykl4Max.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelCykl3Max
            // 
            labelCykl3Max.Location = new System.Drawing.Point(279, 121);
            labelCykl3Max.Name = "labelCykl3Max";
            labelCykl3Max.Size = new System.Drawing.Size(148, 13);
            labelCykl3Max.TabIndex = 42;
            labelCykl3Max.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelCykl2Max
            // 
            labelCykl2Max.Location = new System.Drawing.Point(279, 79);
            labelCykl2Max.Name = "labelCykl2Max";
            labelCykl2Max.Size = new System.Drawing.Size(148, 13);
            labelCykl2Max.TabIndex = 41;
            labelCykl2Max.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelCykl1Max
            // 
            labelCykl1Max.Location = new System.Drawing.Point(276, 37);
            labelCykl1Max.Name = "labelCykl1Max";
            labelCykl1Max.Size = new System.Drawing.Size(151, 13);
            labelCykl1Max.TabIndex = 40;
            labelCykl1Max.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lRoczIlosc
            // 
            lRoczIlosc.Location = new System.Drawing.Point(9, 163);
            lRoczIlosc.Name = "lRoczIlosc";
            lRoczIlosc.Size = new System.Drawing.Size(264, 13);
            lRoczIlosc.TabIndex = 39;
            lRoczIlosc.Text = "Ilość danych rocznych:";
            lRoczIlosc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(253, 320);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(26, 13);
            label3.TabIndex = 38;
            label3.Text = "min.";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(253, 298);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(26, 13);
            label2.TabIndex = 37;
            label2.Text = "min.";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lMiesIlosc
            // 
            lMiesIlosc.Location = new System.Drawing.Point(9, 121);
            lMiesIlosc.Name = "lMiesIlosc";
            lMiesIlosc.Size = new System.Drawing.Size(288, 13);
            lMiesIlosc.TabIndex = 23;
            lMiesIlosc.Text = "Ilość danych miesięcznych:";
            lMiesIlosc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lCykl2Ilosc
            // 
            lCykl2Ilosc.Location = new System.Drawing.Point(9, 79);
            lCykl2Ilosc.Name = "lCykl2Ilosc";
            lCykl2Ilosc.Size = new System.Drawing.Size(264, 13);
            lCykl2Ilosc.TabIndex = 21;
            lCykl2Ilosc.Text = "Ilość danych cyklu 2. (dobowych):";
            lCykl2Ilosc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lCykl1Ilosc
            // 
            lCykl1Ilosc.Location = new System.Drawing.Point(9, 37);
            lCykl1Ilosc.Name = "lCykl1Ilosc";
            lCykl1Ilosc.Size = new System.Drawing.Size(247, 13);
            lCykl1Ilosc.TabIndex = 20;
            lCykl1Ilosc.Text = "Ilość danych cyklu 1. (godzinowych):";
            lCykl1Ilosc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxDzienZapisM
            // 
            comboBoxDzienZapisM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxDzienZapisM.FormattingEnabled = true;
            comboBoxDzienZapisM.Location = new System.Drawing.Point(322, 362);
            comboBoxDzienZapisM.Name = "comboBoxDzienZapisM";
            comboBoxDzienZapisM.Size = new System.Drawing.Size(64, 21);
            comboBoxDzienZapisM.TabIndex = 18;
            this.toolTip1.SetToolTip(this.comboBoxDzienZapisM, "Wybierz dzień zapisu");
            // 
            // comboBoxMiesiacZapisR
            // 
            comboBoxMiesiacZapisR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxMiesiacZapisR.FormattingEnabled = true;
            comboBoxMiesiacZapisR.Location = new System.Drawing.Point(322, 384);
            comboBoxMiesiacZapisR.Name = "comboBoxMiesiacZapisR";
            comboBoxMiesiacZapisR.Size = new System.Drawing.Size(64, 21);
            comboBoxMiesiacZapisR.TabIndex = 17;
            this.toolTip1.SetToolTip(this.comboBoxMiesiacZapisR, "Wybierz miesiąc zapisu");
            // 
            // comboBoxGodzZapisDM
            // 
            comboBoxGodzZapisDM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxGodzZapisDM.FormattingEnabled = true;
            comboBoxGodzZapisDM.Location = new System.Drawing.Point(322, 340);
            comboBoxGodzZapisDM.Name = "comboBoxGodzZapisDM";
            comboBoxGodzZapisDM.Size = new System.Drawing.Size(64, 21);
            comboBoxGodzZapisDM.TabIndex = 15;
            this.toolTip1.SetToolTip(this.comboBoxGodzZapisDM, "Wybierz godzinę zapisu");
            // 
            // lZapisRoczMies
            // 
            lZapisRoczMies.Location = new System.Drawing.Point(23, 387);
            lZapisRoczMies.Name = "lZapisRoczMies";
            lZapisRoczMies.Size = new System.Drawing.Size(296, 13);
            lZapisRoczMies.TabIndex = 14;
            lZapisRoczMies.Text = "miesiąc zapisu danych rocznych (cykl 4):";
            lZapisRoczMies.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lZapisMiesRoczDzien
            // 
            lZapisMiesRoczDzien.Location = new System.Drawing.Point(23, 365);
            lZapisMiesRoczDzien.Name = "lZapisMiesRoczDzien";
            lZapisMiesRoczDzien.Size = new System.Drawing.Size(296, 13);
            lZapisMiesRoczDzien.TabIndex = 13;
            lZapisMiesRoczDzien.Text = "dzień zapisu danych miesięcznych i rocznych (cykle 3 i 4):";
            lZapisMiesRoczDzien.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lZapisMiesRoczGodz
            // 
            lZapisMiesRoczGodz.Location = new System.Drawing.Point(20, 343);
            lZapisMiesRoczGodz.Name = "lZapisMiesRoczGodz";
            lZapisMiesRoczGodz.Size = new System.Drawing.Size(299, 13);
            lZapisMiesRoczGodz.TabIndex = 12;
            lZapisMiesRoczGodz.Text = "godzina zapisu danych miesięcznych i rocznych (cykle 3 i 4):";
            lZapisMiesRoczGodz.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOkresCykl2
            // 
            textBoxOkresCykl2.Location = new System.Drawing.Point(190, 316);
            textBoxOkresCykl2.Name = "textBoxOkresCykl2";
            textBoxOkresCykl2.Size = new System.Drawing.Size(60, 20);
            textBoxOkresCykl2.TabIndex = 11;
            textBoxOkresCykl2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(textBoxOkresCykl2_KeyPress);
            // 
            // textBoxOkresCykl1
            // 
            textBoxOkresCykl1.Location = new System.Drawing.Point(190, 295);
            textBoxOkresCykl1.Name = "textBoxOkresCykl1";
            textBoxOkresCykl1.Size = new System.Drawing.Size(60, 20);
            textBoxOkresCykl1.TabIndex = 10;
            textBoxOkresCykl1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(textBoxOkresCykl1_KeyPress);
            // 
            // lCykl2Okres
            // 
            lCykl2Okres.Location = new System.Drawing.Point(15, 319);
            lCykl2Okres.Name = "lCykl2Okres";
            lCykl2Okres.Size = new System.Drawing.Size(174, 13);
            lCykl2Okres.TabIndex = 9;
            lCykl2Okres.Text = "okres cyklu 2:";
            lCykl2Okres.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lCykl1Okres
            // 
            lCykl1Okres.Location = new System.Drawing.Point(12, 298);
            lCykl1Okres.Name = "lCykl1Okres";
            lCykl1Okres.Size = new System.Drawing.Size(177, 13);
            lCykl1Okres.TabIndex = 8;
            lCykl1Okres.Text = "okres cyklu 1:";
            lCykl1Okres.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxTypImp4
            // 
            comboBoxTypImp4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxTypImp4.FormattingEnabled = true;
            comboBoxTypImp4.Location = new System.Drawing.Point(94, 26);
            comboBoxTypImp4.Name = "comboBoxTypImp4";
            comboBoxTypImp4.Size = new System.Drawing.Size(104, 21);
            comboBoxTypImp4.TabIndex = 40;
            this.toolTip1.SetToolTip(this.comboBoxTypImp4, "Wybierz typ impulsowania wejścia 4.");
            comboBoxTypImp4.SelectedIndexChanged += new System.EventHandler(comboBoxTypImp4_SelectedIndexChanged);
            // 
            // comboBoxTypImp2
            // 
            comboBoxTypImp2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxTypImp2.FormattingEnabled = true;
            comboBoxTypImp2.Location = new System.Drawing.Point(91, 24);
            comboBoxTypImp2.Name = "comboBoxTypImp2";
            comboBoxTypImp2.Size = new System.Drawing.Size(104, 21);
            comboBoxTypImp2.TabIndex = 38;
            this.toolTip1.SetToolTip(this.comboBoxTypImp2, "Wybierz typ impulsowania wejścia 2.");
            comboBoxTypImp2.SelectedIndexChanged += new System.EventHandler(comboBoxTypImp2_SelectedIndexChanged);
            // 
            // comboBoxTypImp1
            // 
            comboBoxTypImp1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxTypImp1.FormattingEnabled = true;
            comboBoxTypImp1.Location = new System.Drawing.Point(89, 24);
            comboBoxTypImp1.Name = "comboBoxTypImp1";
            comboBoxTypImp1.Size = new System.Drawing.Size(107, 21);
            comboBoxTypImp1.TabIndex = 30;
            this.toolTip1.SetToolTip(this.comboBoxTypImp1, "Wybierz typ impulsowania wejścia 1.");
            comboBoxTypImp1.SelectedIndexChanged += new System.EventHandler(comboBoxTypImp1_SelectedIndexChanged);
            // 
            // textBoxRWartoscImp4
            // 
            textBoxRWartoscImp4.Location = new System.Drawing.Point(94, 127);
            textBoxRWartoscImp4.Name = "textBoxRWartoscImp4";
            textBoxRWartoscImp4.ReadOnly = true;
            textBoxRWartoscImp4.Size = new System.Drawing.Size(104, 20);
            textBoxRWartoscImp4.TabIndex = 34;
            textBoxRWartoscImp4.Visible = false;
            // 
            // textBoxWartoscImp4
            // 
            textBoxWartoscImp4.Location = new System.Drawing.Point(94, 106);
            textBoxWartoscImp4.Name = "textBoxWartoscImp4";
            textBoxWartoscImp4.ReadOnly = true;
            textBoxWartoscImp4.Size = new System.Drawing.Size(104, 20);
            textBoxWartoscImp4.TabIndex = 33;
            textBoxWartoscImp4.Visible = false;
            // 
            // textBoxStalaImp4
            // 
            textBoxStalaImp4.Location = new System.Drawing.Point(94, 85);
            textBoxStalaImp4.MaxLength = 9;
            textBoxStalaImp4.Name = "textBoxStalaImp4";
            textBoxStalaImp4.Size = new System.Drawing.Size(66, 20);
            textBoxStalaImp4.TabIndex = 32;
            textBoxStalaImp4.TextChanged += new System.EventHandler(textBoxStalaImp4_TextChanged);
            textBoxStalaImp4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(textBoxStalaImp4_KeyPress);
            // 
            // textBoxRWartoscImp2
            // 
            textBoxRWartoscImp2.Location = new System.Drawing.Point(91, 115);
            textBoxRWartoscImp2.Name = "textBoxRWartoscImp2";
            textBoxRWartoscImp2.ReadOnly = true;
            textBoxRWartoscImp2.Size = new System.Drawing.Size(104, 20);
            textBoxRWartoscImp2.TabIndex = 26;
            textBoxRWartoscImp2.Visible = false;
            // 
            // textBoxWartoscImp2
            // 
            textBoxWartoscImp2.Location = new System.Drawing.Point(91, 94);
            textBoxWartoscImp2.Name = "textBoxWartoscImp2";
            textBoxWartoscImp2.ReadOnly = true;
            textBoxWartoscImp2.Size = new System.Drawing.Size(104, 20);
            textBoxWartoscImp2.TabIndex = 25;
            textBoxWartoscImp2.Visible = false;
            // 
            // textBoxStalaImp2
            // 
            textBoxStalaImp2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            textBoxStalaImp2.Location = new System.Drawing.Point(91, 73);
            textBoxStalaImp2.MaxLength = 9;
            textBoxStalaImp2.Name = "textBoxStalaImp2";
            textBoxStalaImp2.Size = new System.Drawing.Size(66, 20);
            textBoxStalaImp2.TabIndex = 24;
            textBoxStalaImp2.TextChanged += new System.EventHandler(textBoxStalaImp2_TextChanged);
            textBoxStalaImp2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(textBoxStalaImp2_KeyPress);
            // 
            // textBoxRWartoscImp1
            // 
            textBoxRWartoscImp1.Location = new System.Drawing.Point(89, 114);
            textBoxRWartoscImp1.Name = "textBoxRWartoscImp1";
            textBoxRWartoscImp1.ReadOnly = true;
            textBoxRWartoscImp1.Size = new System.Drawing.Size(107, 20);
            textBoxRWartoscImp1.TabIndex = 22;
            textBoxRWartoscImp1.Visible = false;
            // 
            // textBoxWartoscImp1
            // 
            textBoxWartoscImp1.Location = new System.Drawing.Point(89, 93);
            textBoxWartoscImp1.Name = "textBoxWartoscImp1";
            textBoxWartoscImp1.ReadOnly = true;
            textBoxWartoscImp1.Size = new System.Drawing.Size(107, 20);
            textBoxWartoscImp1.TabIndex = 21;
            textBoxWartoscImp1.Visible = false;
            // 
            // textBoxStalaImp1
            // 
            textBoxStalaImp1.Location = new System.Drawing.Point(89, 72);
            textBoxStalaImp1.MaxLength = 9;
            textBoxStalaImp1.Name = "textBoxStalaImp1";
            textBoxStalaImp1.Size = new System.Drawing.Size(66, 20);
            textBoxStalaImp1.TabIndex = 20;
            textBoxStalaImp1.TextChanged += new System.EventHandler(textBoxStalaImp1_TextChanged);
            textBoxStalaImp1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(textBoxStalaImp1_KeyPress);
            // 
            // lWartoscImp4
            // 
            lWartoscImp4.Location = new System.Drawing.Point(7, 109);
            lWartoscImp4.Name = "lWartoscImp4";
            lWartoscImp4.Size = new System.Drawing.Size(84, 13);
            lWartoscImp4.TabIndex = 17;
            lWartoscImp4.Text = "wartość imp.:";
            lWartoscImp4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            lWartoscImp4.Visible = false;
            // 
            // lStalaImp4
            // 
            lStalaImp4.Location = new System.Drawing.Point(7, 88);
            lStalaImp4.Name = "lStalaImp4";
            lStalaImp4.Size = new System.Drawing.Size(84, 13);
            lStalaImp4.TabIndex = 16;
            lStalaImp4.Text = "stała imp.:";
            lStalaImp4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lTypImp2
            // 
            lTypImp2.Location = new System.Drawing.Point(11, 27);
            lTypImp2.Name = "lTypImp2";
            lTypImp2.Size = new System.Drawing.Size(76, 13);
            lTypImp2.TabIndex = 10;
            lTypImp2.Text = "typ imp.:";
            lTypImp2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lWartoscImp2
            // 
            lWartoscImp2.Location = new System.Drawing.Point(7, 97);
            lWartoscImp2.Name = "lWartoscImp2";
            lWartoscImp2.Size = new System.Drawing.Size(80, 13);
            lWartoscImp2.TabIndex = 9;
            lWartoscImp2.Text = "wartość imp.:";
            lWartoscImp2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            lWartoscImp2.Visible = false;
            // 
            // lStalaImp2
            // 
            lStalaImp2.Location = new System.Drawing.Point(7, 78);
            lStalaImp2.Name = "lStalaImp2";
            lStalaImp2.Size = new System.Drawing.Size(80, 13);
            lStalaImp2.TabIndex = 8;
            lStalaImp2.Text = "stała imp.:";
            lStalaImp2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lTypImp1
            // 
            lTypImp1.Location = new System.Drawing.Point(6, 27);
            lTypImp1.Name = "lTypImp1";
            lTypImp1.Size = new System.Drawing.Size(80, 13);
            lTypImp1.TabIndex = 6;
            lTypImp1.Text = "typ imp.:";
            lTypImp1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lWartoscImp1
            // 
            lWartoscImp1.Location = new System.Drawing.Point(9, 96);
            lWartoscImp1.Name = "lWartoscImp1";
            lWartoscImp1.Size = new System.Drawing.Size(77, 13);
            lWartoscImp1.TabIndex = 5;
            lWartoscImp1.Text = "wartość imp.:";
            lWartoscImp1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            lWartoscImp1.Visible = false;
            // 
            // lStalaImp1
            // 
            lStalaImp1.Location = new System.Drawing.Point(9, 75);
            lStalaImp1.Name = "lStalaImp1";
            lStalaImp1.Size = new System.Drawing.Size(77, 13);
            lStalaImp1.TabIndex = 4;
            lStalaImp1.Text = "stała imp.:";
            lStalaImp1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Controls.Add(tabPage3);
            tabControl1.Controls.Add(tabPage4);
            tabControl1.ItemSize = new System.Drawing.Size(64, 23);
            tabControl1.Location = new System.Drawing.Point(14, 39);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(451, 517);
            tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(gbKorpus);
            tabPage1.Controls.Add(gbParametry);
            tabPage1.Controls.Add(button_zapisA);
            tabPage1.Controls.Add(button_odczytA);
            tabPage1.Controls.Add(gbParametryBeZworki);
            tabPage1.Location = new System.Drawing.Point(4, 27);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new System.Windows.Forms.Padding(3);
            tabPage1.Size = new System.Drawing.Size(443, 486);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Korpus";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // gbKorpus
            // 
            gbKorpus.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            gbKorpus.Controls.Add(buttonOdswiezKorpus);
            gbKorpus.Controls.Add(dataGridViewKorpusInfo);
            gbKorpus.Controls.Add(comboBoxTypKorpusu);
            gbKorpus.Location = new System.Drawing.Point(6, 13);
            gbKorpus.Name = "gbKorpus";
            gbKorpus.Size = new System.Drawing.Size(431, 142);
            gbKorpus.TabIndex = 24;
            gbKorpus.TabStop = false;
            gbKorpus.Text = "Typy korpusu (odczyt i zapis wymaga zworki):";
            // 
            // buttonOdswiezKorpus
            // 
            buttonOdswiezKorpus.FlatAppearance.BorderSize = 0;
            buttonOdswiezKorpus.Image = ElfSerwisRes.odswiez_32;
            buttonOdswiezKorpus.Location = new System.Drawing.Point(323, 92);
            buttonOdswiezKorpus.Margin = new System.Windows.Forms.Padding(0);
            buttonOdswiezKorpus.Name = "buttonOdswiezKorpus";
            buttonOdswiezKorpus.Size = new System.Drawing.Size(55, 44);
            buttonOdswiezKorpus.TabIndex = 31;
            buttonOdswiezKorpus.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.buttonOdswiezKorpus, "Odśwież typy korpusów");
            buttonOdswiezKorpus.UseVisualStyleBackColor = true;
            buttonOdswiezKorpus.Click += new System.EventHandler(buttonOdswiezKorpus_Click);
            // 
            // dataGridViewKorpusInfo
            // 
            dataGridViewKorpusInfo.AllowUserToAddRows = false;
            dataGridViewKorpusInfo.AllowUserToDeleteRows = false;
            dataGridViewKorpusInfo.AllowUserToResizeColumns = false;
            dataGridViewKorpusInfo.AllowUserToResizeRows = false;
            dataGridViewKorpusInfo.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewKorpusInfo.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewKorpusInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewKorpusInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewKorpusInfo.ColumnHeadersVisible = false;
            dataGridViewKorpusInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { column1, Column2 });
            dataGridViewKorpusInfo.Cursor = System.Windows.Forms.Cursors.Arrow;
            dataGridViewKorpusInfo.Location = new System.Drawing.Point(58, 48);
            dataGridViewKorpusInfo.Name = "dataGridViewKorpusInfo";
            dataGridViewKorpusInfo.RowHeadersVisible = false;
            dataGridViewKorpusInfo.RowTemplate.Height = 17;
            dataGridViewKorpusInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dataGridViewKorpusInfo.Size = new System.Drawing.Size(262, 88);
            dataGridViewKorpusInfo.TabIndex = 30;
            // 
            // column1
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            column1.DefaultCellStyle = dataGridViewCellStyle1;
            column1.HeaderText = "zmienna";
            column1.Name = "column1";
            column1.ReadOnly = true;
            // 
            // Column2
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            Column2.DefaultCellStyle = dataGridViewCellStyle2;
            Column2.HeaderText = "wartość";
            Column2.Name = "Column2";
            Column2.ReadOnly = true;
            // 
            // comboBoxTypKorpusu
            // 
            comboBoxTypKorpusu.Cursor = System.Windows.Forms.Cursors.Arrow;
            comboBoxTypKorpusu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxTypKorpusu.Enabled = false;
            comboBoxTypKorpusu.FormattingEnabled = true;
            comboBoxTypKorpusu.Location = new System.Drawing.Point(58, 26);
            comboBoxTypKorpusu.Name = "comboBoxTypKorpusu";
            comboBoxTypKorpusu.Size = new System.Drawing.Size(262, 21);
            comboBoxTypKorpusu.TabIndex = 23;
            this.toolTip1.SetToolTip(this.comboBoxTypKorpusu, "Wybierz typ korpusu");
            comboBoxTypKorpusu.SelectedIndexChanged += new System.EventHandler(comboBoxTypKorpusu_SelectedIndexChanged);
            // 
            // gbParametry
            // 
            gbParametry.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            gbParametry.Controls.Add(tableLayoutPanel1);
            gbParametry.Location = new System.Drawing.Point(6, 161);
            gbParametry.Name = "gbParametry";
            gbParametry.Size = new System.Drawing.Size(431, 189);
            gbParametry.TabIndex = 23;
            gbParametry.TabStop = false;
            gbParametry.Text = "Parametry (zapis wymaga zworki):";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.Controls.Add(label43, 2, 1);
            tableLayoutPanel1.Controls.Add(lTypII, 0, 2);
            tableLayoutPanel1.Controls.Add(comboBoxTypII, 1, 2);
            tableLayoutPanel1.Controls.Add(textBoxNieczuloscDT, 1, 5);
            tableLayoutPanel1.Controls.Add(label8, 2, 0);
            tableLayoutPanel1.Controls.Add(comboBoxJednCiepla, 1, 3);
            tableLayoutPanel1.Controls.Add(lJednCiepla, 0, 3);
            tableLayoutPanel1.Controls.Add(lNieczuloscDT, 0, 5);
            tableLayoutPanel1.Controls.Add(lNrFabr, 0, 4);
            tableLayoutPanel1.Controls.Add(textBoxNrFabr, 1, 4);
            tableLayoutPanel1.Controls.Add(lPrzepMaks, 0, 0);
            tableLayoutPanel1.Controls.Add(lZalecanyPrzepMaks, 0, 1);
            tableLayoutPanel1.Controls.Add(textBoxFlow1MaxStand, 1, 1);
            tableLayoutPanel1.Controls.Add(textBoxFlow1Max, 1, 0);
            tableLayoutPanel1.Controls.Add(label41, 2, 5);
            tableLayoutPanel1.Controls.Add(label51, 2, 4);
            tableLayoutPanel1.Location = new System.Drawing.Point(31, 20);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 6;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new System.Drawing.Size(359, 158);
            tableLayoutPanel1.TabIndex = 22;
            // 
            // label43
            // 
            label43.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            label43.AutoSize = true;
            label43.Location = new System.Drawing.Point(272, 26);
            label43.Name = "label43";
            label43.Size = new System.Drawing.Size(20, 26);
            label43.TabIndex = 33;
            label43.Text = "l/h";
            label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lTypII
            // 
            lTypII.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            lTypII.Location = new System.Drawing.Point(34, 52);
            lTypII.Name = "lTypII";
            lTypII.Size = new System.Drawing.Size(104, 27);
            lTypII.TabIndex = 27;
            lTypII.Text = "typ II:";
            lTypII.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxTypII
            // 
            comboBoxTypII.Anchor = System.Windows.Forms.AnchorStyles.Left;
            tableLayoutPanel1.SetColumnSpan(comboBoxTypII, 2);
            comboBoxTypII.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxTypII.Enabled = false;
            comboBoxTypII.FormattingEnabled = true;
            comboBoxTypII.Location = new System.Drawing.Point(144, 55);
            comboBoxTypII.Name = "comboBoxTypII";
            comboBoxTypII.Size = new System.Drawing.Size(200, 21);
            comboBoxTypII.TabIndex = 24;
            this.toolTip1.SetToolTip(this.comboBoxTypII, "Wybierz odpowiedni typ");
            // 
            // textBoxNieczuloscDT
            // 
            textBoxNieczuloscDT.Anchor = System.Windows.Forms.AnchorStyles.Left;
            textBoxNieczuloscDT.Location = new System.Drawing.Point(144, 135);
            textBoxNieczuloscDT.Name = "textBoxNieczuloscDT";
            textBoxNieczuloscDT.ReadOnly = true;
            textBoxNieczuloscDT.Size = new System.Drawing.Size(122, 20);
            textBoxNieczuloscDT.TabIndex = 32;
            textBoxNieczuloscDT.KeyPress += new System.Windows.Forms.KeyPressEventHandler(textBoxNieczuloscDT_KeyPress);
            // 
            // label8
            // 
            label8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            label8.Location = new System.Drawing.Point(272, 0);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(72, 26);
            label8.TabIndex = 16;
            label8.Text = "l/h  (0 - 5500)";
            label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxJednCiepla
            // 
            comboBoxJednCiepla.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxJednCiepla.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxJednCiepla.Enabled = false;
            comboBoxJednCiepla.FormattingEnabled = true;
            comboBoxJednCiepla.Location = new System.Drawing.Point(144, 82);
            comboBoxJednCiepla.Name = "comboBoxJednCiepla";
            comboBoxJednCiepla.Size = new System.Drawing.Size(122, 21);
            comboBoxJednCiepla.TabIndex = 25;
            this.toolTip1.SetToolTip(this.comboBoxJednCiepla, "Wybierz jednostkę ciepła");
            comboBoxJednCiepla.SelectedIndexChanged += new System.EventHandler(comboBoxJednCiepla_SelectedIndexChanged);
            // 
            // lJednCiepla
            // 
            lJednCiepla.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            lJednCiepla.Location = new System.Drawing.Point(15, 79);
            lJednCiepla.Name = "lJednCiepla";
            lJednCiepla.Size = new System.Drawing.Size(123, 27);
            lJednCiepla.TabIndex = 28;
            lJednCiepla.Text = "jedn. ciepła:";
            lJednCiepla.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lNieczuloscDT
            // 
            lNieczuloscDT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            lNieczuloscDT.Location = new System.Drawing.Point(4, 132);
            lNieczuloscDT.Name = "lNieczuloscDT";
            lNieczuloscDT.Size = new System.Drawing.Size(134, 26);
            lNieczuloscDT.TabIndex = 31;
            lNieczuloscDT.Text = "nieczułość DT:";
            lNieczuloscDT.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lNrFabr
            // 
            lNrFabr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            lNrFabr.Location = new System.Drawing.Point(3, 106);
            lNrFabr.Name = "lNrFabr";
            lNrFabr.Size = new System.Drawing.Size(135, 26);
            lNrFabr.TabIndex = 29;
            lNrFabr.Text = "Numer fabryczny:";
            lNrFabr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxNrFabr
            // 
            textBoxNrFabr.Anchor = System.Windows.Forms.AnchorStyles.Left;
            textBoxNrFabr.Location = new System.Drawing.Point(144, 109);
            textBoxNrFabr.Name = "textBoxNrFabr";
            textBoxNrFabr.ReadOnly = true;
            textBoxNrFabr.Size = new System.Drawing.Size(122, 20);
            textBoxNrFabr.TabIndex = 30;
            textBoxNrFabr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(textBoxNrFabr_KeyPress);
            // 
            // lPrzepMaks
            // 
            lPrzepMaks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            lPrzepMaks.Location = new System.Drawing.Point(12, 0);
            lPrzepMaks.Name = "lPrzepMaks";
            lPrzepMaks.Size = new System.Drawing.Size(126, 26);
            lPrzepMaks.TabIndex = 14;
            lPrzepMaks.Text = "przepływ maks:";
            lPrzepMaks.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lZalecanyPrzepMaks
            // 
            lZalecanyPrzepMaks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            lZalecanyPrzepMaks.Location = new System.Drawing.Point(6, 26);
            lZalecanyPrzepMaks.Name = "lZalecanyPrzepMaks";
            lZalecanyPrzepMaks.Size = new System.Drawing.Size(132, 26);
            lZalecanyPrzepMaks.TabIndex = 31;
            lZalecanyPrzepMaks.Text = "zalecany przepływ maks:";
            lZalecanyPrzepMaks.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxFlow1MaxStand
            // 
            textBoxFlow1MaxStand.Anchor = System.Windows.Forms.AnchorStyles.Left;
            textBoxFlow1MaxStand.Location = new System.Drawing.Point(144, 29);
            textBoxFlow1MaxStand.Name = "textBoxFlow1MaxStand";
            textBoxFlow1MaxStand.ReadOnly = true;
            textBoxFlow1MaxStand.Size = new System.Drawing.Size(122, 20);
            textBoxFlow1MaxStand.TabIndex = 32;
            // 
            // textBoxFlow1Max
            // 
            textBoxFlow1Max.Anchor = System.Windows.Forms.AnchorStyles.Left;
            textBoxFlow1Max.Location = new System.Drawing.Point(144, 3);
            textBoxFlow1Max.Name = "textBoxFlow1Max";
            textBoxFlow1Max.ReadOnly = true;
            textBoxFlow1Max.Size = new System.Drawing.Size(122, 20);
            textBoxFlow1Max.TabIndex = 15;
            textBoxFlow1Max.KeyPress += new System.Windows.Forms.KeyPressEventHandler(textBoxFlow1Max_KeyPress);
            // 
            // label41
            // 
            label41.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            label41.Location = new System.Drawing.Point(272, 132);
            label41.Name = "label41";
            label41.Size = new System.Drawing.Size(72, 26);
            label41.TabIndex = 34;
            label41.Text = "C  (0 - 3,0)";
            label41.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label51
            // 
            label51.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            label51.Location = new System.Drawing.Point(272, 106);
            label51.Name = "label51";
            label51.Size = new System.Drawing.Size(72, 26);
            label51.TabIndex = 36;
            label51.Text = "(0 - 9999999)";
            label51.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button_zapisA
            // 
            button_zapisA.Image = ElfSerwisRes.zapis_32;
            button_zapisA.Location = new System.Drawing.Point(222, 433);
            button_zapisA.Name = "button_zapisA";
            button_zapisA.Size = new System.Drawing.Size(85, 44);
            button_zapisA.TabIndex = 15;
            this.toolTip1.SetToolTip(this.button_zapisA, "Zapis parametrów");
            button_zapisA.UseVisualStyleBackColor = true;
            button_zapisA.Click += new System.EventHandler(button_zapisA_Click);
            // 
            // button_odczytA
            // 
            button_odczytA.Image = ElfSerwisRes.odczyt_32;
            button_odczytA.Location = new System.Drawing.Point(131, 433);
            button_odczytA.Name = "button_odczytA";
            button_odczytA.Size = new System.Drawing.Size(85, 44);
            button_odczytA.TabIndex = 14;
            this.toolTip1.SetToolTip(this.button_odczytA, "Odczyt parametrów");
            button_odczytA.UseVisualStyleBackColor = true;
            button_odczytA.Click += new System.EventHandler(button_odczytA_Click);
            // 
            // gbParametryBeZworki
            // 
            gbParametryBeZworki.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            gbParametryBeZworki.Controls.Add(labelWyjscieImp);
            gbParametryBeZworki.Controls.Add(lWyjscieImp);
            gbParametryBeZworki.Controls.Add(comboBoxWyjscieImp);
            gbParametryBeZworki.Location = new System.Drawing.Point(6, 356);
            gbParametryBeZworki.Name = "gbParametryBeZworki";
            gbParametryBeZworki.Size = new System.Drawing.Size(431, 61);
            gbParametryBeZworki.TabIndex = 36;
            gbParametryBeZworki.TabStop = false;
            gbParametryBeZworki.Text = "Parametry (odczyt i zapis bez zworki)";
            // 
            // lWyjscieImp
            // 
            lWyjscieImp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            lWyjscieImp.Location = new System.Drawing.Point(32, 21);
            lWyjscieImp.Name = "lWyjscieImp";
            lWyjscieImp.Size = new System.Drawing.Size(135, 34);
            lWyjscieImp.TabIndex = 35;
            lWyjscieImp.Text = "Wyjście impulsowe:";
            lWyjscieImp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(gbWejscieImp3);
            tabPage2.Controls.Add(gbWejscieImp4);
            tabPage2.Controls.Add(gbWejscieImp1);
            tabPage2.Controls.Add(gbWejscieImp2);
            tabPage2.Controls.Add(buttonZapisB1);
            tabPage2.Controls.Add(buttonOdczytB1);
            tabPage2.Location = new System.Drawing.Point(4, 27);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new System.Windows.Forms.Padding(3);
            tabPage2.Size = new System.Drawing.Size(443, 486);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "Wejścia dodatkowe ";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // gbWejscieImp3
            // 
            gbWejscieImp3.Controls.Add(comboBoxTypImp3);
            gbWejscieImp3.Controls.Add(lTypImp3);
            gbWejscieImp3.Controls.Add(textBoxRWartoscImp3);
            gbWejscieImp3.Controls.Add(labelStalaImp3J);
            gbWejscieImp3.Controls.Add(lWartoscImp3);
            gbWejscieImp3.Controls.Add(textBoxWartoscImp3);
            gbWejscieImp3.Controls.Add(textBoxJednImp3);
            gbWejscieImp3.Controls.Add(textBoxStalaImp3);
            gbWejscieImp3.Controls.Add(lStalaImp3);
            gbWejscieImp3.Location = new System.Drawing.Point(3, 208);
            gbWejscieImp3.Name = "gbWejscieImp3";
            gbWejscieImp3.Size = new System.Drawing.Size(212, 165);
            gbWejscieImp3.TabIndex = 45;
            gbWejscieImp3.TabStop = false;
            gbWejscieImp3.Text = "Wejście impulsowe 3:";
            // 
            // gbWejscieImp4
            // 
            gbWejscieImp4.Controls.Add(lTypImp4);
            gbWejscieImp4.Controls.Add(labelStalaImp4J);
            gbWejscieImp4.Controls.Add(textBoxJednImp4);
            gbWejscieImp4.Controls.Add(textBoxStalaImp4);
            gbWejscieImp4.Controls.Add(comboBoxTypImp4);
            gbWejscieImp4.Controls.Add(textBoxRWartoscImp4);
            gbWejscieImp4.Controls.Add(lWartoscImp4);
            gbWejscieImp4.Controls.Add(textBoxWartoscImp4);
            gbWejscieImp4.Controls.Add(lStalaImp4);
            gbWejscieImp4.Location = new System.Drawing.Point(224, 208);
            gbWejscieImp4.Name = "gbWejscieImp4";
            gbWejscieImp4.Size = new System.Drawing.Size(212, 165);
            gbWejscieImp4.TabIndex = 44;
            gbWejscieImp4.TabStop = false;
            gbWejscieImp4.Text = "Wejście impulsowe 4";
            // 
            // lTypImp4
            // 
            lTypImp4.Location = new System.Drawing.Point(10, 29);
            lTypImp4.Name = "lTypImp4";
            lTypImp4.Size = new System.Drawing.Size(81, 13);
            lTypImp4.TabIndex = 44;
            lTypImp4.Text = "Typ imp:";
            lTypImp4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelStalaImp4J
            // 
            labelStalaImp4J.Location = new System.Drawing.Point(162, 88);
            labelStalaImp4J.Name = "labelStalaImp4J";
            labelStalaImp4J.Size = new System.Drawing.Size(48, 13);
            labelStalaImp4J.TabIndex = 42;
            labelStalaImp4J.Text = "jedn";
            // 
            // textBoxJednImp4
            // 
            textBoxJednImp4.Location = new System.Drawing.Point(94, 53);
            textBoxJednImp4.Name = "textBoxJednImp4";
            textBoxJednImp4.ReadOnly = true;
            textBoxJednImp4.Size = new System.Drawing.Size(104, 20);
            textBoxJednImp4.TabIndex = 41;
            // 
            // gbWejscieImp1
            // 
            gbWejscieImp1.Controls.Add(labelStalaImp1J);
            gbWejscieImp1.Controls.Add(textBoxJednImp1);
            gbWejscieImp1.Controls.Add(lWartoscImp1);
            gbWejscieImp1.Controls.Add(textBoxStalaImp1);
            gbWejscieImp1.Controls.Add(lStalaImp1);
            gbWejscieImp1.Controls.Add(comboBoxTypImp1);
            gbWejscieImp1.Controls.Add(textBoxWartoscImp1);
            gbWejscieImp1.Controls.Add(lTypImp1);
            gbWejscieImp1.Controls.Add(textBoxRWartoscImp1);
            gbWejscieImp1.Location = new System.Drawing.Point(3, 20);
            gbWejscieImp1.Name = "gbWejscieImp1";
            gbWejscieImp1.Size = new System.Drawing.Size(212, 153);
            gbWejscieImp1.TabIndex = 41;
            gbWejscieImp1.TabStop = false;
            gbWejscieImp1.Text = "Wejście impulsowe 1";
            // 
            // labelStalaImp1J
            // 
            labelStalaImp1J.Location = new System.Drawing.Point(157, 74);
            labelStalaImp1J.Name = "labelStalaImp1J";
            labelStalaImp1J.Size = new System.Drawing.Size(49, 16);
            labelStalaImp1J.TabIndex = 33;
            labelStalaImp1J.Text = "jedn";
            // 
            // textBoxJednImp1
            // 
            textBoxJednImp1.Location = new System.Drawing.Point(89, 46);
            textBoxJednImp1.Name = "textBoxJednImp1";
            textBoxJednImp1.ReadOnly = true;
            textBoxJednImp1.Size = new System.Drawing.Size(107, 20);
            textBoxJednImp1.TabIndex = 32;
            // 
            // gbWejscieImp2
            // 
            gbWejscieImp2.Controls.Add(labelStalaImp2J);
            gbWejscieImp2.Controls.Add(textBoxJednImp2);
            gbWejscieImp2.Controls.Add(textBoxWartoscImp2);
            gbWejscieImp2.Controls.Add(textBoxStalaImp2);
            gbWejscieImp2.Controls.Add(lWartoscImp2);
            gbWejscieImp2.Controls.Add(lStalaImp2);
            gbWejscieImp2.Controls.Add(lTypImp2);
            gbWejscieImp2.Controls.Add(textBoxRWartoscImp2);
            gbWejscieImp2.Controls.Add(comboBoxTypImp2);
            gbWejscieImp2.Location = new System.Drawing.Point(224, 20);
            gbWejscieImp2.Name = "gbWejscieImp2";
            gbWejscieImp2.Size = new System.Drawing.Size(212, 153);
            gbWejscieImp2.TabIndex = 42;
            gbWejscieImp2.TabStop = false;
            gbWejscieImp2.Text = "Wejście impulsowe 2";
            // 
            // labelStalaImp2J
            // 
            labelStalaImp2J.Location = new System.Drawing.Point(159, 75);
            labelStalaImp2J.Name = "labelStalaImp2J";
            labelStalaImp2J.Size = new System.Drawing.Size(48, 16);
            labelStalaImp2J.TabIndex = 42;
            labelStalaImp2J.Text = "jedn";
            // 
            // textBoxJednImp2
            // 
            textBoxJednImp2.Location = new System.Drawing.Point(91, 46);
            textBoxJednImp2.Name = "textBoxJednImp2";
            textBoxJednImp2.ReadOnly = true;
            textBoxJednImp2.Size = new System.Drawing.Size(104, 20);
            textBoxJednImp2.TabIndex = 41;
            // 
            // buttonZapisB1
            // 
            buttonZapisB1.Image = ElfSerwisRes.zapis_32;
            buttonZapisB1.Location = new System.Drawing.Point(222, 433);
            buttonZapisB1.Name = "buttonZapisB1";
            buttonZapisB1.Size = new System.Drawing.Size(85, 44);
            buttonZapisB1.TabIndex = 37;
            this.toolTip1.SetToolTip(this.buttonZapisB1, "Zapis parametrów");
            buttonZapisB1.UseVisualStyleBackColor = true;
            buttonZapisB1.Click += new System.EventHandler(buttonZapisB1_Click);
            // 
            // buttonOdczytB1
            // 
            buttonOdczytB1.Image = ElfSerwisRes.odczyt_32;
            buttonOdczytB1.Location = new System.Drawing.Point(131, 433);
            buttonOdczytB1.Name = "buttonOdczytB1";
            buttonOdczytB1.Size = new System.Drawing.Size(85, 44);
            buttonOdczytB1.TabIndex = 36;
            this.toolTip1.SetToolTip(this.buttonOdczytB1, "Odczyt parametrów");
            buttonOdczytB1.UseVisualStyleBackColor = true;
            buttonOdczytB1.Click += new System.EventHandler(buttonOdczytB1_Click);
            // 
            // tabPage3
            // 
            tabPage3.Controls.Add(trackBarCycle1);
            tabPage3.Controls.Add(trackBarCycle2);
            tabPage3.Controls.Add(labelCykl1Max);
            tabPage3.Controls.Add(trackBarCycle3);
            tabPage3.Controls.Add(lCykl1Ilosc);
            tabPage3.Controls.Add(trackBarCycle4);
            tabPage3.Controls.Add(labelCykl2Max);
            tabPage3.Controls.Add(labelSumaOpis);
            tabPage3.Controls.Add(labelSuma);
            tabPage3.Controls.Add(lCykl2Ilosc);
            tabPage3.Controls.Add(labelCykl3Max);
            tabPage3.Controls.Add(buttonZapisB2);
            tabPage3.Controls.Add(labelCykl4Max);
            tabPage3.Controls.Add(lMiesIlosc);
            tabPage3.Controls.Add(buttonOdczytB2);
            tabPage3.Controls.Add(lZapisMiesRoczGodz);
            tabPage3.Controls.Add(lZapisMiesRoczDzien);
            tabPage3.Controls.Add(lRoczIlosc);
            tabPage3.Controls.Add(lZapisRoczMies);
            tabPage3.Controls.Add(comboBoxGodzZapisDM);
            tabPage3.Controls.Add(label11);
            tabPage3.Controls.Add(comboBoxMiesiacZapisR);
            tabPage3.Controls.Add(label10);
            tabPage3.Controls.Add(comboBoxDzienZapisM);
            tabPage3.Controls.Add(textBoxOkresCykl1);
            tabPage3.Controls.Add(lCykl1Okres);
            tabPage3.Controls.Add(lCykl2Okres);
            tabPage3.Controls.Add(textBoxOkresCykl2);
            tabPage3.Controls.Add(label2);
            tabPage3.Controls.Add(label3);
            tabPage3.Location = new System.Drawing.Point(4, 27);
            tabPage3.Name = "tabPage3";
            tabPage3.Size = new System.Drawing.Size(443, 486);
            tabPage3.TabIndex = 2;
            tabPage3.Text = "Archiwa";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // buttonZapisB2
            // 
            buttonZapisB2.Image = ElfSerwisRes.zapis_32;
            buttonZapisB2.Location = new System.Drawing.Point(222, 433);
            buttonZapisB2.Name = "buttonZapisB2";
            buttonZapisB2.Size = new System.Drawing.Size(85, 44);
            buttonZapisB2.TabIndex = 30;
            this.toolTip1.SetToolTip(this.buttonZapisB2, "Zapis parametrów");
            buttonZapisB2.UseVisualStyleBackColor = true;
            buttonZapisB2.Click += new System.EventHandler(buttonZapisB2_Click);
            // 
            // buttonOdczytB2
            // 
            buttonOdczytB2.Image = ElfSerwisRes.odczyt_32;
            buttonOdczytB2.Location = new System.Drawing.Point(131, 433);
            buttonOdczytB2.Name = "buttonOdczytB2";
            buttonOdczytB2.Size = new System.Drawing.Size(85, 44);
            buttonOdczytB2.TabIndex = 27;
            this.toolTip1.SetToolTip(this.buttonOdczytB2, "Odczyt paramertów");
            buttonOdczytB2.UseVisualStyleBackColor = true;
            buttonOdczytB2.Click += new System.EventHandler(buttonOdczytB2_Click);
            // 
            // tabPage4
            // 
            tabPage4.Controls.Add(groupBoxChlod);
            tabPage4.Controls.Add(gbPozostale);
            tabPage4.Location = new System.Drawing.Point(4, 27);
            tabPage4.Name = "tabPage4";
            tabPage4.Size = new System.Drawing.Size(443, 486);
            tabPage4.TabIndex = 3;
            tabPage4.Text = "Pozostałe";
            tabPage4.UseVisualStyleBackColor = true;
            // 
            // groupBoxChlod
            // 
            groupBoxChlod.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            groupBoxChlod.Controls.Add(buttonZapisChlod);
            groupBoxChlod.Controls.Add(buttonOdczytChlod);
            groupBoxChlod.Controls.Add(checkBoxAktywnyRejestrChlodu);
            groupBoxChlod.Controls.Add(numericUpDownProgChlodu);
            groupBoxChlod.Controls.Add(label12);
            groupBoxChlod.Controls.Add(lProgChlodu);
            groupBoxChlod.Enabled = false;
            groupBoxChlod.Location = new System.Drawing.Point(14, 162);
            groupBoxChlod.Name = "groupBoxChlod";
            groupBoxChlod.Size = new System.Drawing.Size(415, 122);
            groupBoxChlod.TabIndex = 37;
            groupBoxChlod.TabStop = false;
            groupBoxChlod.Text = "Rejestr chłodu";
            // 
            // buttonZapisChlod
            // 
            buttonZapisChlod.Image = ElfSerwisRes.zapis_32;
            buttonZapisChlod.Location = new System.Drawing.Point(210, 72);
            buttonZapisChlod.Name = "buttonZapisChlod";
            buttonZapisChlod.Size = new System.Drawing.Size(85, 44);
            buttonZapisChlod.TabIndex = 37;
            this.toolTip1.SetToolTip(this.buttonZapisChlod, "Zapis parametrów");
            buttonZapisChlod.UseVisualStyleBackColor = true;
            buttonZapisChlod.Click += new System.EventHandler(buttonZapisChlod_Click);
            // 
            // buttonOdczytChlod
            // 
            buttonOdczytChlod.Image = ElfSerwisRes.odczyt_32;
            buttonOdczytChlod.Location = new System.Drawing.Point(119, 72);
            buttonOdczytChlod.Name = "buttonOdczytChlod";
            buttonOdczytChlod.Size = new System.Drawing.Size(85, 44);
            buttonOdczytChlod.TabIndex = 36;
            this.toolTip1.SetToolTip(this.buttonOdczytChlod, "Odczyt parametrów");
            buttonOdczytChlod.UseVisualStyleBackColor = true;
            buttonOdczytChlod.Click += new System.EventHandler(buttonOdczytChlod_Click);
            // 
            // checkBoxAktywnyRejestrChlodu
            // 
            checkBoxAktywnyRejestrChlodu.AutoSize = true;
            checkBoxAktywnyRejestrChlodu.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            checkBoxAktywnyRejestrChlodu.Location = new System.Drawing.Point(146, 19);
            checkBoxAktywnyRejestrChlodu.Name = "checkBoxAktywnyRejestrChlodu";
            checkBoxAktywnyRejestrChlodu.Size = new System.Drawing.Size(134, 17);
            checkBoxAktywnyRejestrChlodu.TabIndex = 1;
            checkBoxAktywnyRejestrChlodu.Text = "Aktywny rejestr chłodu";
            checkBoxAktywnyRejestrChlodu.UseVisualStyleBackColor = true;
            // 
            // numericUpDownProgChlodu
            // 
            numericUpDownProgChlodu.DecimalPlaces = 1;
            numericUpDownProgChlodu.Location = new System.Drawing.Point(219, 42);
            numericUpDownProgChlodu.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            numericUpDownProgChlodu.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownProgChlodu.Name = "numericUpDownProgChlodu";
            numericUpDownProgChlodu.Size = new System.Drawing.Size(60, 20);
            numericUpDownProgChlodu.TabIndex = 0;
            numericUpDownProgChlodu.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new System.Drawing.Point(285, 44);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(14, 13);
            label12.TabIndex = 7;
            label12.Text = "C";
            // 
            // lProgChlodu
            // 
            lProgChlodu.Location = new System.Drawing.Point(33, 44);
            lProgChlodu.Name = "lProgChlodu";
            lProgChlodu.Size = new System.Drawing.Size(180, 13);
            lProgChlodu.TabIndex = 2;
            lProgChlodu.Text = "Próg pomiaru chłodu:";
            lProgChlodu.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gbPozostale
            // 
            gbPozostale.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            gbPozostale.Controls.Add(textBoxErr42h10C);
            gbPozostale.Controls.Add(lMinCzasBlad2);
            gbPozostale.Controls.Add(buttonZapisPozostale);
            gbPozostale.Controls.Add(buttonOdczytPozostale);
            gbPozostale.Controls.Add(textBoxCzas42h);
            gbPozostale.Controls.Add(label39);
            gbPozostale.Controls.Add(label50);
            gbPozostale.Controls.Add(textBoxNrUzytkownika);
            gbPozostale.Controls.Add(label49);
            gbPozostale.Controls.Add(lMinimalnaRoznicaBlad2);
            gbPozostale.Controls.Add(label1);
            gbPozostale.Controls.Add(label4);
            gbPozostale.Controls.Add(lNrUzytkownika);
            gbPozostale.Location = new System.Drawing.Point(14, 12);
            gbPozostale.Name = "gbPozostale";
            gbPozostale.Size = new System.Drawing.Size(415, 144);
            gbPozostale.TabIndex = 36;
            gbPozostale.TabStop = false;
            gbPozostale.Text = "Pozostale";
            // 
            // lMinCzasBlad2
            // 
            lMinCzasBlad2.Location = new System.Drawing.Point(37, 45);
            lMinCzasBlad2.Name = "lMinCzasBlad2";
            lMinCzasBlad2.Size = new System.Drawing.Size(180, 13);
            lMinCzasBlad2.TabIndex = 35;
            lMinCzasBlad2.Text = "Minimalny czas do błędu 2:";
            lMinCzasBlad2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonZapisPozostale
            // 
            buttonZapisPozostale.Image = ElfSerwisRes.zapis_32;
            buttonZapisPozostale.Location = new System.Drawing.Point(211, 93);
            buttonZapisPozostale.Name = "buttonZapisPozostale";
            buttonZapisPozostale.Size = new System.Drawing.Size(85, 44);
            buttonZapisPozostale.TabIndex = 31;
            this.toolTip1.SetToolTip(this.buttonZapisPozostale, "Zapis parametrów");
            buttonZapisPozostale.UseVisualStyleBackColor = true;
            buttonZapisPozostale.Click += new System.EventHandler(buttonZapisPozostale_Click);
            // 
            // buttonOdczytPozostale
            // 
            buttonOdczytPozostale.Image = ElfSerwisRes.odczyt_32;
            buttonOdczytPozostale.Location = new System.Drawing.Point(120, 93);
            buttonOdczytPozostale.Name = "buttonOdczytPozostale";
            buttonOdczytPozostale.Size = new System.Drawing.Size(85, 44);
            buttonOdczytPozostale.TabIndex = 30;
            this.toolTip1.SetToolTip(this.buttonOdczytPozostale, "Odczyt parametrów");
            buttonOdczytPozostale.UseVisualStyleBackColor = true;
            buttonOdczytPozostale.Click += new System.EventHandler(buttonOdczytPozostale_Click);
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripStatusLabelPort, toolStripStatusLabelConnection, toolStripProgressBar1 });
            statusStrip1.Location = new System.Drawing.Point(0, 585);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            statusStrip1.Size = new System.Drawing.Size(477, 22);
            statusStrip1.SizingGrip = false;
            statusStrip1.TabIndex = 22;
            statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabelPort
            // 
            toolStripStatusLabelPort.Image = ElfSerwisRes.rozlacz_16;
            toolStripStatusLabelPort.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            toolStripStatusLabelPort.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolStripStatusLabelPort.ImageTransparentColor = System.Drawing.Color.Transparent;
            toolStripStatusLabelPort.Margin = new System.Windows.Forms.Padding(3, 3, 0, 2);
            toolStripStatusLabelPort.Name = "toolStripStatusLabelPort";
            toolStripStatusLabelPort.Size = new System.Drawing.Size(105, 17);
            toolStripStatusLabelPort.Text = "COM1 2400 8E1";
            toolStripStatusLabelPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelConnection
            // 
            toolStripStatusLabelConnection.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            toolStripStatusLabelConnection.ImageTransparentColor = System.Drawing.Color.Transparent;
            toolStripStatusLabelConnection.Name = "toolStripStatusLabelConnection";
            toolStripStatusLabelConnection.Size = new System.Drawing.Size(354, 17);
            toolStripStatusLabelConnection.Spring = true;
            toolStripStatusLabelConnection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripProgressBar1
            // 
            toolStripProgressBar1.Name = "toolStripProgressBar1";
            toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
            toolStripProgressBar1.Visible = false;
            // 
            // ElfSerwis
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(477, 607);
            Controls.Add(statusStrip1);
            Controls.Add(tabControl1);
            Controls.Add(menuStrip1);
            Cursor = System.Windows.Forms.Cursors.Arrow;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MainMenuStrip = menuStrip1;
            MaximizeBox = false;
            Name = "ElfSerwis";
            RightToLeft = System.Windows.Forms.RightToLeft.No;
            Text = "ElfSerwis";
            this.toolTip1.SetToolTip(this, "ElfSerwis");
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(ElfSerwis_FormClosing);
            Load += new System.EventHandler(Elfik_Load);
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(trackBarCycle4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(trackBarCycle3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(trackBarCycle2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(trackBarCycle1)).EndInit();
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            gbKorpus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(dataGridViewKorpusInfo)).EndInit();
            gbParametry.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            gbParametryBeZworki.ResumeLayout(false);
            tabPage2.ResumeLayout(false);
            gbWejscieImp3.ResumeLayout(false);
            gbWejscieImp3.PerformLayout();
            gbWejscieImp4.ResumeLayout(false);
            gbWejscieImp4.PerformLayout();
            gbWejscieImp1.ResumeLayout(false);
            gbWejscieImp1.PerformLayout();
            gbWejscieImp2.ResumeLayout(false);
            gbWejscieImp2.PerformLayout();
            tabPage3.ResumeLayout(false);
            tabPage3.PerformLayout();
            tabPage4.ResumeLayout(false);
            groupBoxChlod.ResumeLayout(false);
            groupBoxChlod.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDownProgChlodu)).EndInit();
            gbPozostale.ResumeLayout(false);
            gbPozostale.PerformLayout();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

    }

}
