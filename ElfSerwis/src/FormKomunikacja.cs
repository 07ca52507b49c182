/*
 * Reads and writes the meter's communication settings: the speed/parity byte B2[7] and the network
 * number B2[8]. The status from the permission file leaves only reading (Odczyt) or only writing
 * (Zapis). After a successful write the dialog closes with OK and the caller takes elfDane's
 * network number, parity and speed for its own link.
 */
namespace ElfSerwis
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Resources;
    using System.Windows.Forms;

    public class FormKomunikacja : Form
    {
        private IContainer components;
        private Label lNrSiec;
        private Label lPredkosc;
        private Label lParzystosc;
        private TextBox textBoxNrSiec;
        private ComboBox comboBoxPredkosc;
        private ComboBox comboBoxParzystosc;
        private Button buttonOdczyt;
        private Button buttonZapis;
        private Button buttonAnuluj;
        private ToolTip toolTip1;
        private ResourceManager _res;
        /// <summary>
        /// Buffer for segment B2, filled by libElfSegmentRecv. It is kept between calls because a
        /// write sends back every other value in it unchanged.
        /// </summary>
        private int[] iSegB2 = new int[23];
        /// <summary>
        /// Holds the error text from libElfGetLastError for the next message box.
        /// </summary>
        private string s;

        /// <summary>
        /// Speed and parity are the list indexes used by the transmission settings (FormTransmisja).
        /// </summary>
        internal ElfData elfDane = new ElfData();

        /// <summary>
        /// This form passes only the B2 buffer, with null for segments A, B1 and B3.
        /// </summary>
        [DllImport("libelfik.dll")]
        static extern int libElfSegmentRecv(int[] iSegA, int[] iSegB1, int[] iSegB2, int[] iSegB3);
        [DllImport("libelfik.dll")]
        static extern int libElfSegmentSend(int[] iSegA, int[] iSegB1, int[] iSegB2, int[] iSegB3);
        [DllImport("libelfik.dll")]
        static extern int libElfGetLastError(out string error);

        /// <summary>
        /// The speed list's indexes 0..5 (300..9600) are the values stored in elfDane.predkosc. A
        /// status equal to listaNOZA[1] disables writing, one equal to listaNOZA[2] disables
        /// reading, and any other status leaves both buttons enabled.
        /// </summary>
        internal FormKomunikacja(string status)
        {
            this.InitializeComponent();
            this.comboBoxPredkosc.Items.AddRange(new object[] { "300", "600", "1200", "2400", "4800", "9600" });
            if (status == KonfiguracjaElfSerwis.listaNOZA[1])
            {
                this.buttonZapis.Enabled = false;
            }
            else if (status == KonfiguracjaElfSerwis.listaNOZA[2])
            {
                this.buttonOdczyt.Enabled = false;
            }
        }

        private void FormKomunikacja_Load(object sender, EventArgs e)
        {
            // _res is assigned here rather than in the constructor, so every handler that uses it
            // relies on Load having run first.
            this._res = Program.ResMgr;
            this.Text = _res.GetString("program") + " - " + _res.GetString("formKomunikacja");
            this.lNrSiec.Text = _res.GetString("formKomunikacjaNrSiec");
            this.lPredkosc.Text = _res.GetString("formKomunikacjaPredkosc");
            this.lParzystosc.Text = _res.GetString("formKomunikacjaParzystosc");
            this.toolTip1.SetToolTip(this.buttonOdczyt, _res.GetString("formKomunikacjaOdczyt"));
            this.toolTip1.SetToolTip(this.buttonZapis, _res.GetString("formKomunikacjaZapis"));
            this.toolTip1.SetToolTip(this.buttonAnuluj, _res.GetString("btnAnuluj"));
            // The parity list is refilled with localized texts, and its selected index is saved
            // and restored around the refill. Index 0, 1 and 2 follow the order of the three Add
            // calls.
            int parzystosc = this.comboBoxParzystosc.SelectedIndex;
            this.comboBoxParzystosc.Items.Clear();
            this.comboBoxParzystosc.Items.Add(_res.GetString("parzystoscParzyste"));
            this.comboBoxParzystosc.Items.Add(_res.GetString("parzystoscBrak"));
            this.comboBoxParzystosc.Items.Add(_res.GetString("parzystoscNieparzyste"));
            this.comboBoxParzystosc.SelectedIndex = parzystosc;
        }

        private void buttonOdczyt_Click(object sender, EventArgs e)
        {
            if (libElfSegmentRecv(null, null, iSegB2, null) != 0)
            {
                libElfGetLastError(out s);
                MessageBox.Show(_res.GetString("msgOdczytBlad") + "\r\n" + s, _res.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The byte cast keeps the low 8 bits of B2[7]. The speed and parity indexes decoded
            // from it are then read back from elfDane.
            elfDane.pobierzPredkoscParzystosc((byte)iSegB2[(int)IndexB2.PredkoscUART]);
            elfDane.nrSieciowy = iSegB2[(int)IndexB2.NrSieciowy];
            textBoxNrSiec.Text = elfDane.nrSieciowy.ToString();
            // An index past the end of a list becomes -1 (no selection). For example, a speed
            // index of 7 with six items gives -1, and writing is refused until the user picks a
            // speed.
            comboBoxPredkosc.SelectedIndex = elfDane.predkosc < comboBoxPredkosc.Items.Count ? elfDane.predkosc : -1;
            comboBoxParzystosc.SelectedIndex = elfDane.parzystosc < comboBoxParzystosc.Items.Count ? elfDane.parzystosc : -1;
        }

        private void buttonZapis_Click(object sender, EventArgs e)
        {
            int nrSiec;
            // The network number must parse and lie in 1..250, so "0", "251" or "abc" are
            // rejected. MaxLength 3 limits the input to three characters.
            if (!int.TryParse(textBoxNrSiec.Text, out nrSiec) || nrSiec < 1 || nrSiec > 250)
            {
                MessageBox.Show(_res.GetString("msgKomunikacjaNrSiecBlad"), _res.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // A list can be left without a selection by a read that gave an out-of-range index.
            if (comboBoxPredkosc.SelectedIndex < 0 || comboBoxParzystosc.SelectedIndex < 0)
            {
                MessageBox.Show(_res.GetString("msgZapisBlad"), _res.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The other B2 values are sent back as the meter holds them.
            if (libElfSegmentRecv(null, null, iSegB2, null) != 0 ||
                libElfSegmentSend(null, null, SegmentB2(nrSiec), null) != 0)
            {
                // This branch is reached when the fresh read fails, in which case || skips the
                // send, or when the send itself fails. Either way, elfDane keeps its earlier
                // values.
                libElfGetLastError(out s);
                MessageBox.Show(_res.GetString("msgZapisBlad") + "\r\n" + s, _res.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // elfDane is updated only after the send succeeds, so a caller that receives OK sees
            // exactly the values that were written.
            elfDane.nrSieciowy = nrSiec;
            elfDane.predkosc = comboBoxPredkosc.SelectedIndex;
            elfDane.parzystosc = comboBoxParzystosc.SelectedIndex;
            MessageBox.Show(_res.GetString("msgZapisSukces"), _res.GetString("program"));
            // Setting DialogResult on the modal dialog closes it with OK.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// SegmentB2 overwrites only B2[7] and B2[8] in the shared buffer and returns that same
        /// array. It must run after the fresh read, or stale values from an earlier read would be
        /// sent back. ustawPredkoscParzystosc combines the two list indexes into the single B2[7]
        /// value.
        /// </summary>
        private int[] SegmentB2(int nrSiec)
        {
            iSegB2[(int)IndexB2.PredkoscUART] = elfDane.ustawPredkoscParzystosc(comboBoxPredkosc.SelectedIndex, comboBoxParzystosc.SelectedIndex);
            iSegB2[(int)IndexB2.NrSieciowy] = nrSiec;
            return iSegB2;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The components container is created here, so Dispose also frees toolTip1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lNrSiec = new System.Windows.Forms.Label();
            this.lPredkosc = new System.Windows.Forms.Label();
            this.lParzystosc = new System.Windows.Forms.Label();
            this.textBoxNrSiec = new System.Windows.Forms.TextBox();
            this.comboBoxPredkosc = new System.Windows.Forms.ComboBox();
            this.comboBoxParzystosc = new System.Windows.Forms.ComboBox();
            this.buttonOdczyt = new System.Windows.Forms.Button();
            this.buttonZapis = new System.Windows.Forms.Button();
            this.buttonAnuluj = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // lNrSiec
            // 
            this.lNrSiec.Location = new System.Drawing.Point(12, 15);
            this.lNrSiec.Name = "lNrSiec";
            this.lNrSiec.Size = new System.Drawing.Size(130, 13);
            this.lNrSiec.Text = "Numer sieciowy";
            // 
            // lPredkosc
            // 
            this.lPredkosc.Location = new System.Drawing.Point(12, 42);
            this.lPredkosc.Name = "lPredkosc";
            this.lPredkosc.Size = new System.Drawing.Size(130, 13);
            this.lPredkosc.Text = "Prędkość";
            // 
            // lParzystosc
            // 
            this.lParzystosc.Location = new System.Drawing.Point(12, 69);
            this.lParzystosc.Name = "lParzystosc";
            this.lParzystosc.Size = new System.Drawing.Size(130, 13);
            this.lParzystosc.Text = "Parzystość";
            // 
            // textBoxNrSiec
            // 
            this.textBoxNrSiec.Location = new System.Drawing.Point(148, 12);
            this.textBoxNrSiec.MaxLength = 3;
            this.textBoxNrSiec.Name = "textBoxNrSiec";
            this.textBoxNrSiec.Size = new System.Drawing.Size(110, 20);
            this.textBoxNrSiec.TabIndex = 0;
            // 
            // comboBoxPredkosc
            // 
            this.comboBoxPredkosc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPredkosc.Location = new System.Drawing.Point(148, 39);
            this.comboBoxPredkosc.Name = "comboBoxPredkosc";
            this.comboBoxPredkosc.Size = new System.Drawing.Size(110, 21);
            this.comboBoxPredkosc.TabIndex = 1;
            // 
            // comboBoxParzystosc
            // 
            this.comboBoxParzystosc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxParzystosc.Location = new System.Drawing.Point(148, 66);
            this.comboBoxParzystosc.Name = "comboBoxParzystosc";
            this.comboBoxParzystosc.Size = new System.Drawing.Size(110, 21);
            this.comboBoxParzystosc.TabIndex = 2;
            // 
            // buttonOdczyt
            // 
            this.buttonOdczyt.Image = global::ElfSerwis.ElfSerwisRes.odczyt16;
            this.buttonOdczyt.Location = new System.Drawing.Point(40, 100);
            this.buttonOdczyt.Name = "buttonOdczyt";
            this.buttonOdczyt.Size = new System.Drawing.Size(70, 24);
            this.buttonOdczyt.TabIndex = 3;
            this.buttonOdczyt.UseVisualStyleBackColor = true;
            this.buttonOdczyt.Click += new System.EventHandler(this.buttonOdczyt_Click);
            // 
            // buttonZapis
            // 
            this.buttonZapis.Image = global::ElfSerwis.ElfSerwisRes.zapis16;
            this.buttonZapis.Location = new System.Drawing.Point(116, 100);
            this.buttonZapis.Name = "buttonZapis";
            this.buttonZapis.Size = new System.Drawing.Size(70, 24);
            this.buttonZapis.TabIndex = 4;
            this.buttonZapis.UseVisualStyleBackColor = true;
            this.buttonZapis.Click += new System.EventHandler(this.buttonZapis_Click);
            // 
            // buttonAnuluj
            // 
            this.buttonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAnuluj.Image = global::ElfSerwis.ElfSerwisRes.cancel16;
            this.buttonAnuluj.Location = new System.Drawing.Point(192, 100);
            this.buttonAnuluj.Name = "buttonAnuluj";
            this.buttonAnuluj.Size = new System.Drawing.Size(70, 24);
            this.buttonAnuluj.TabIndex = 5;
            this.buttonAnuluj.UseVisualStyleBackColor = true;
            // 
            // FormKomunikacja
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonAnuluj;
            this.ClientSize = new System.Drawing.Size(280, 136);
            this.Controls.Add(this.lNrSiec);
            this.Controls.Add(this.lPredkosc);
            this.Controls.Add(this.lParzystosc);
            this.Controls.Add(this.textBoxNrSiec);
            this.Controls.Add(this.comboBoxPredkosc);
            this.Controls.Add(this.comboBoxParzystosc);
            this.Controls.Add(this.buttonOdczyt);
            this.Controls.Add(this.buttonZapis);
            this.Controls.Add(this.buttonAnuluj);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormKomunikacja";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ElfSerwis - komunikacja";
            this.Load += new System.EventHandler(this.FormKomunikacja_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
