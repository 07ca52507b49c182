/*
 * Lets a service user read or write one setting of a meter picked by its 8-character factory
 * number. In "nrSieciowy" mode the setting is a single network-number byte; in "nrKlienta" mode it
 * is a four-byte customer number shown as eight hex digits. The mode string in typ and the two
 * status strings decide, at load and on every text change, whether the read and write buttons are
 * enabled: a status equal to listaNOZA[1] or [3] allows reading, and listaNOZA[2] or [3] allows
 * writing. Both buttons pass the parsed factory number and the shared nrSiec buffer to native
 * calls. A nonzero result is reported with the library's last error text, and a successful write
 * closes the form with DialogResult.OK.
 */
namespace ElfSerwis
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;

    public class FormNrSieciowy : Form
    {
        // Fields
        private Button buttonOdczyt;
        private Button buttonWyjdz;
        private Button buttonZapis;
        private IContainer components;
        private GroupBox gbNrSiec;
        private Label label1;
        private Label label2;
        private Label lNrFabr;
        private Label lNrSiec;
        private string _nrfabr;
        private string _statusNrKlienta;
        private string _statusNrSiec;
        /// <summary>
        /// Shared five-byte buffer for every native call: the network number sits in byte 0, while
        /// in customer mode bytes 0 to 3 carry the customer number and byte 4 holds the network
        /// number after a read.
        /// </summary>
        internal byte[] nrSiec;
        private string s;
        private TextBox textBox1;
        private TextBox textBoxNrFabr;
        private TextBox textBoxNrSiec;
        private ToolTip toolTip1;
        /// <summary>
        /// Mode switch compared against the literals "nrSieciowy" and "nrKlienta" by Load, both
        /// click handlers and textBoxNrFabr_TextChanged.
        /// </summary>
        private string typ;
        /// <summary>
        /// Last native return code, where 0 means success; the customer-number write also holds the
        /// parsed hex value here briefly before the native call overwrites it.
        /// </summary>
        private int wynik;
        private ResourceManager resource;

        // Methods
        public FormNrSieciowy()
        {
            this.InitializeComponent();
            this._nrfabr = "";
            // Five bytes, because the customer-number read takes its network number from index 4.
            this.nrSiec = new byte[5];
            this.resource = Program.ResMgr;
            // The parameterless form defaults to network-number mode; Typ can switch it before the
            // form loads.
            this.typ = "nrSieciowy";
        }

        /// <summary>
        /// Takes the user's status strings for both modes but leaves typ unset, so the caller sets
        /// it through Typ before showing the form, since Load calls typ.Equals.
        /// </summary>
        internal FormNrSieciowy(string statusNrSiec, string statusNrKlienta)
        {
            this.InitializeComponent();
            this._nrfabr = "";
            this.nrSiec = new byte[5];
            this.resource = Program.ResMgr;
            this._statusNrSiec = statusNrSiec;
            this._statusNrKlienta = statusNrKlienta;
        }

        [DllImport("libelfik.dll")]
        private static extern int libElfClientNrRecv(int nrFabr, byte[] nrKlient);
        [DllImport("libelfik.dll")]
        private static extern int libElfClientNrSend(int nrFabr, byte[] nrKlient);
        [DllImport("libelfik.dll")]
        private static extern int libElfGetLastError(out string error);
        [DllImport("libelfik.dll")]
        private static extern int libElfNetworkNrRecv(int nrFabr, byte[] nrSiec);
        /// <summary>
        /// The network number goes out as a single byte by value, while the receive calls fill the
        /// caller's array.
        /// </summary>
        [DllImport("libelfik.dll")]
        private static extern int libElfNetworkNrSend(int nrFabr, byte nrSiec);
        private void buttonOdczyt_Click(object sender, EventArgs e)
        {
            int nrFabr;
            if (!int.TryParse(this.textBoxNrFabr.Text, out nrFabr))
            {
                MessageBox.Show(this.resource.GetString("formNrSieciowyOdpBrak"), this.resource.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            this.wynik = 0;
            if (this.typ.Equals("nrSieciowy"))
            {
                // The factory-number text is parsed as a decimal int; text that is not a number
                // is refused above, before any native call.
                this.wynik = libElfNetworkNrRecv(nrFabr, this.nrSiec);
            }
            else if (this.typ.Equals("nrKlienta"))
            {
                this.wynik = libElfClientNrRecv(nrFabr, this.nrSiec);
            }
            if (this.wynik != 0)
            {
                // Fetches the library's error text into s so it can be appended on its own line
                // below the localized failure message.
                libElfGetLastError(out this.s);
                MessageBox.Show(this.resource.GetString("formNrSieciowyOdpBrak") + "\r\n" + this.s, this.resource.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                if (this.typ.Equals("nrSieciowy"))
                {
                    this.textBoxNrSiec.Text = this.nrSiec[0].ToString();
                }
                else if (this.typ.Equals("nrKlienta"))
                {
                    // In customer mode byte 4 is the network number, shown in the read-only
                    // textBoxNrSiec, and bytes 0 to 3 hold the number low byte first, as the write
                    // splits it; for example {0x05, 0x00, 0xAB, 0x12, 0x07} gives "12AB0005" and "7".
                    this.textBoxNrSiec.Text = this.nrSiec[4].ToString();
                    this.textBox1.Text = this.nrSiec[3].ToString("X2") + this.nrSiec[2].ToString("X2") + this.nrSiec[1].ToString("X2") + this.nrSiec[0].ToString("X2");
                }
                MessageBox.Show(this.resource.GetString("formNrSieciowyOdczytSukces"), this.resource.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void buttonWyjdz_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void buttonZapis_Click(object sender, EventArgs e)
        {
            int nrFabr;
            if (!int.TryParse(this.textBoxNrFabr.Text, out nrFabr))
            {
                MessageBox.Show(this.resource.GetString("formNrSieciowyNowyBlad"), this.resource.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (this.typ.Equals("nrSieciowy"))
            {
                // Convert.ToByte accepts 0 to 255, but only values below 0xfb, at most 250 as
                // label2 shows, are sent to the meter.
                this.nrSiec[0] = Convert.ToByte(this.textBoxNrSiec.Text);
                if (this.nrSiec[0] < 0xfb)
                {
                    this.wynik = libElfNetworkNrSend(nrFabr, this.nrSiec[0]);
                }
                else
                {
                    MessageBox.Show(this.resource.GetString("formNrSieciowyNowyBlad"), this.resource.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            else if (this.typ.Equals("nrKlienta"))
            {
                // The eight hex digits are parsed in base 16 and split low byte first: "12345678"
                // gives nrSiec[0]=0x78, [1]=0x56, [2]=0x34 and [3]=0x12.
                try
                {
                    this.wynik = Convert.ToInt32(this.textBox1.Text, 0x10);
                }
                catch (Exception)
                {
                    MessageBox.Show(this.resource.GetString("formNrSieciowyNowyBlad"), this.resource.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                this.nrSiec[0] = (byte)(this.wynik & 0xff);
                this.nrSiec[1] = (byte)((this.wynik & 0xff00) >> 8);
                this.nrSiec[2] = (byte)((this.wynik & 0xff0000) >> 0x10);
                // The top byte is masked as a long, so input above 7FFFFFFF, which parses to a
                // negative int, still yields a byte from 0x00 to 0xFF.
                this.nrSiec[3] = (byte)((this.wynik & 0xff000000L) >> 0x18);
                this.wynik = libElfClientNrSend(nrFabr, this.nrSiec);
            }
            if (this.wynik != 0)
            {
                libElfGetLastError(out this.s);
                MessageBox.Show(this.resource.GetString("formNrSieciowyNowyBlad") + "\r\n" + this.s, this.resource.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                MessageBox.Show(this.resource.GetString("formNrSiecowyNowySukces"), this.resource.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Setting DialogResult to OK lets the caller tell a successful write from
                // buttonWyjdz, which only closes the form.
                this.DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void FormNrSieciowy_Load(object sender, EventArgs e)
        {
            // _nrfabr comes from the NrFabr setter; assigning it to the box fires
            // textBoxNrFabr_TextChanged, which evaluates the buttons once before the mode checks
            // below.
            if (this._nrfabr.Length > 0)
            {
                this.textBoxNrFabr.Text = this._nrfabr;
            }
            // Read starts disabled and is turned on below only for an 8-character factory number
            // and a status that allows reading.
            this.buttonOdczyt.Enabled = false;
            if (this.typ.Equals("nrSieciowy"))
            {
                if (this.textBoxNrFabr.TextLength == 8)
                {
                    if ((this._statusNrSiec == KonfiguracjaElfSerwis.listaNOZA[1]) || (this._statusNrSiec == KonfiguracjaElfSerwis.listaNOZA[3]))
                    {
                        this.buttonOdczyt.Enabled = true;
                    }
                }
                this.Text = this.resource.GetString("program") + " - " + this.resource.GetString("formNrSiec");
                this.gbNrSiec.Text = this.resource.GetString("fNrSiecGbNrSiec");
                this.toolTip1.SetToolTip(this.buttonOdczyt, this.resource.GetString("fNrSiecBtnOdczyt"));
                this.toolTip1.SetToolTip(this.buttonZapis, this.resource.GetString("fNrSiecBtnZapis"));
                this.label1.Visible = false;
                this.textBox1.Visible = false;
                // In network mode the user types the number, so the box is editable and the
                // customer-number row is hidden.
                this.textBoxNrSiec.ReadOnly = false;
            }
            else if (this.typ.Equals("nrKlienta"))
            {
                if (this.textBoxNrFabr.TextLength == 8)
                {
                    if ((this._statusNrKlienta == KonfiguracjaElfSerwis.listaNOZA[1]) || (this._statusNrKlienta == KonfiguracjaElfSerwis.listaNOZA[3]))
                    {
                        this.buttonOdczyt.Enabled = true;
                    }
                }
                this.Text = this.resource.GetString("program") + " - " + this.resource.GetString("fNrSieclNrKlienta");
                this.gbNrSiec.Text = this.resource.GetString("fNrSiecGbNrKlienta");
                this.toolTip1.SetToolTip(this.buttonOdczyt, this.resource.GetString("fNrSiecBtnOdczyt2"));
                this.toolTip1.SetToolTip(this.buttonZapis, this.resource.GetString("fNrSiecBtnZapis2"));
                this.label1.Visible = true;
                this.label1.Text = this.resource.GetString("fNrSieclNrKlienta");
                this.textBox1.Visible = true;
                // In customer mode the network number only comes back from a read, so the box is
                // read-only and the eight-digit hex field is shown.
                this.textBoxNrSiec.ReadOnly = true;
            }
            this.lNrSiec.Text = this.resource.GetString("fNrSieclNrSiec");
            this.lNrFabr.Text = this.resource.GetString("fNrSieclNrFabr");
            this.toolTip1.SetToolTip(this.buttonWyjdz, this.resource.GetString("btnAnuluj"));
            // Both value fields start empty, which keeps write disabled until the user enters a
            // value.
            this.textBoxNrSiec.Text = "";
            this.textBox1.Text = "";
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lNrFabr = new System.Windows.Forms.Label();
            this.textBoxNrFabr = new System.Windows.Forms.TextBox();
            this.buttonZapis = new System.Windows.Forms.Button();
            this.lNrSiec = new System.Windows.Forms.Label();
            this.buttonOdczyt = new System.Windows.Forms.Button();
            this.textBoxNrSiec = new System.Windows.Forms.TextBox();
            this.buttonWyjdz = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gbNrSiec = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.gbNrSiec.SuspendLayout();
            this.SuspendLayout();
            // 
            // lNrFabr
            // 
            this.lNrFabr.AutoSize = true;
            this.lNrFabr.Location = new System.Drawing.Point(39, 31);
            this.lNrFabr.Name = "lNrFabr";
            this.lNrFabr.Size = new System.Drawing.Size(117, 13);
            this.lNrFabr.TabIndex = 0;
            this.lNrFabr.Text = "Podaj numer fabryczny:";
            // 
            // textBoxNrFabr
            // 
            this.textBoxNrFabr.Location = new System.Drawing.Point(159, 28);
            this.textBoxNrFabr.Name = "textBoxNrFabr";
            this.textBoxNrFabr.Size = new System.Drawing.Size(122, 20);
            this.textBoxNrFabr.TabIndex = 1;
            this.textBoxNrFabr.TextChanged += new System.EventHandler(this.textBoxNrFabr_TextChanged);
            // 
            // buttonZapis
            // 
            this.buttonZapis.Enabled = false;
            this.buttonZapis.Image = global::ElfSerwis.ElfSerwisRes.zapis16;
            this.buttonZapis.Location = new System.Drawing.Point(168, 74);
            this.buttonZapis.Name = "buttonZapis";
            this.buttonZapis.Size = new System.Drawing.Size(70, 24);
            this.buttonZapis.TabIndex = 5;
            this.toolTip1.SetToolTip(this.buttonZapis, "Zapis numeru sieciowego do licznika o podanym numerze fabrycznym");
            this.buttonZapis.UseVisualStyleBackColor = true;
            this.buttonZapis.Click += new System.EventHandler(this.buttonZapis_Click);
            // 
            // lNrSiec
            // 
            this.lNrSiec.Location = new System.Drawing.Point(42, 130);
            this.lNrSiec.Name = "lNrSiec";
            this.lNrSiec.Size = new System.Drawing.Size(114, 13);
            this.lNrSiec.TabIndex = 2;
            this.lNrSiec.Text = "Numer sieciowy:";
            this.lNrSiec.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonOdczyt
            // 
            this.buttonOdczyt.Enabled = false;
            this.buttonOdczyt.Image = global::ElfSerwis.ElfSerwisRes.odczyt16;
            this.buttonOdczyt.Location = new System.Drawing.Point(92, 74);
            this.buttonOdczyt.Name = "buttonOdczyt";
            this.buttonOdczyt.Size = new System.Drawing.Size(70, 24);
            this.buttonOdczyt.TabIndex = 4;
            this.toolTip1.SetToolTip(this.buttonOdczyt, "Odczyt numeru sieciowego z licznika o podanym numerze fabrycznym");
            this.buttonOdczyt.UseVisualStyleBackColor = true;
            this.buttonOdczyt.Click += new System.EventHandler(this.buttonOdczyt_Click);
            // 
            // textBoxNrSiec
            // 
            this.textBoxNrSiec.Location = new System.Drawing.Point(159, 127);
            this.textBoxNrSiec.Name = "textBoxNrSiec";
            this.textBoxNrSiec.Size = new System.Drawing.Size(94, 20);
            this.textBoxNrSiec.TabIndex = 3;
            this.textBoxNrSiec.TextChanged += new System.EventHandler(this.textBoxNrSiec_TextChanged);
            this.textBoxNrSiec.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxNrSiec_KeyPress);
            // 
            // buttonWyjdz
            // 
            this.buttonWyjdz.Image = global::ElfSerwis.ElfSerwisRes.cancel16;
            this.buttonWyjdz.Location = new System.Drawing.Point(142, 200);
            this.buttonWyjdz.Name = "buttonWyjdz";
            this.buttonWyjdz.Size = new System.Drawing.Size(70, 24);
            this.buttonWyjdz.TabIndex = 6;
            this.toolTip1.SetToolTip(this.buttonWyjdz, "Anuluj");
            this.buttonWyjdz.UseVisualStyleBackColor = true;
            this.buttonWyjdz.Click += new System.EventHandler(this.buttonWyjdz_Click);
            // 
            // gbNrSiec
            // 
            this.gbNrSiec.Controls.Add(this.label2);
            this.gbNrSiec.Controls.Add(this.textBox1);
            this.gbNrSiec.Controls.Add(this.label1);
            this.gbNrSiec.Controls.Add(this.textBoxNrFabr);
            this.gbNrSiec.Controls.Add(this.lNrFabr);
            this.gbNrSiec.Controls.Add(this.buttonOdczyt);
            this.gbNrSiec.Controls.Add(this.textBoxNrSiec);
            this.gbNrSiec.Controls.Add(this.buttonZapis);
            this.gbNrSiec.Controls.Add(this.lNrSiec);
            this.gbNrSiec.Location = new System.Drawing.Point(12, 12);
            this.gbNrSiec.Name = "gbNrSiec";
            this.gbNrSiec.Size = new System.Drawing.Size(331, 182);
            this.gbNrSiec.TabIndex = 7;
            this.gbNrSiec.TabStop = false;
            this.gbNrSiec.Text = "Odczyt / Zapis numeru sieciowego";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(159, 155);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(94, 20);
            this.textBox1.TabIndex = 7;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(42, 158);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(114, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(259, 130);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(46, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "(1 - 250)";
            // 
            // FormNrSieciowy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(355, 232);
            this.Controls.Add(this.gbNrSiec);
            this.Controls.Add(this.buttonWyjdz);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNrSieciowy";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ElfSerwis - numer sieciowy";
            this.Load += new System.EventHandler(this.FormNrSieciowy_Load);
            this.gbNrSiec.ResumeLayout(false);
            this.gbNrSiec.PerformLayout();
            this.ResumeLayout(false);

        }

        private void textBox1_KeyPress(object obj, KeyPressEventArgs e)
        {
            // Caps the customer number at eight characters, the width of a 32-bit value in hex,
            // while control keys such as Backspace still pass.
            if ((this.textBox1.TextLength == 8) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Write is enabled with a customer number typed, an 8-character factory number and a
            // status of listaNOZA[2] or [3]. A status that doesn't allow writing leaves the button
            // as it was.
            if ((this.textBox1.TextLength > 0) && (this.textBoxNrFabr.TextLength == 8))
            {
                if ((this._statusNrKlienta == KonfiguracjaElfSerwis.listaNOZA[2]) || (this._statusNrKlienta == KonfiguracjaElfSerwis.listaNOZA[3]))
                {
                    this.buttonZapis.Enabled = true;
                }
            }
            else
            {
                this.buttonZapis.Enabled = false;
            }
        }

        private void textBoxNrFabr_TextChanged(object sender, EventArgs e)
        {
            // Re-evaluates both buttons whenever the factory number changes, using the status
            // string of the active mode. Read depends only on the factory-number length, while
            // write also needs text in the value box of that mode.
            if (this.typ.Equals("nrSieciowy"))
            {
                if ((this.textBoxNrSiec.TextLength > 0) && (this.textBoxNrFabr.TextLength == 8))
                {
                    if ((this._statusNrSiec == KonfiguracjaElfSerwis.listaNOZA[2]) || (this._statusNrSiec == KonfiguracjaElfSerwis.listaNOZA[3]))
                    {
                        this.buttonZapis.Enabled = true;
                    }
                }
                else
                {
                    this.buttonZapis.Enabled = false;
                }
                if (this.textBoxNrFabr.TextLength == 8)
                {
                    if ((this._statusNrSiec == KonfiguracjaElfSerwis.listaNOZA[1]) || (this._statusNrSiec == KonfiguracjaElfSerwis.listaNOZA[3]))
                    {
                        this.buttonOdczyt.Enabled = true;
                    }
                }
                else
                {
                    this.buttonOdczyt.Enabled = false;
                }
            }
            else if (this.typ.Equals("nrKlienta"))
            {
                if ((this.textBox1.TextLength > 0) && (this.textBoxNrFabr.TextLength == 8))
                {
                    if ((this._statusNrKlienta == KonfiguracjaElfSerwis.listaNOZA[2]) || (this._statusNrKlienta == KonfiguracjaElfSerwis.listaNOZA[3]))
                    {
                        this.buttonZapis.Enabled = true;
                    }
                }
                else
                {
                    this.buttonZapis.Enabled = false;
                }
                if (this.textBoxNrFabr.TextLength == 8)
                {
                    if ((this._statusNrKlienta == KonfiguracjaElfSerwis.listaNOZA[1]) || (this._statusNrKlienta == KonfiguracjaElfSerwis.listaNOZA[3]))
                    {
                        this.buttonOdczyt.Enabled = true;
                    }
                }
                else
                {
                    this.buttonOdczyt.Enabled = false;
                }
            }
        }

        private void textBoxNrSiec_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Digits and control keys are accepted. A fourth digit is refused, and so is a
                // digit that would push the text above 250 where it replaces the selection; for
                // example "25" followed by '1' gives 251 and is rejected. Any parse failure also
                // swallows the key.
                if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                {
                    e.Handled = true;
                }
                else if ((this.textBoxNrSiec.TextLength > 2) && char.IsLetterOrDigit(e.KeyChar))
                {
                    e.Handled = true;
                }
                else if (char.IsLetterOrDigit(e.KeyChar) && (int.Parse(this.textBoxNrSiec.Text.Remove(this.textBoxNrSiec.SelectionStart, this.textBoxNrSiec.SelectionLength).Insert(this.textBoxNrSiec.SelectionStart, e.KeyChar.ToString())) > 250))
                {
                    e.Handled = true;
                }
            }
            catch (Exception)
            {
                e.Handled = true;
            }
        }

        private void textBoxNrSiec_TextChanged(object sender, EventArgs e)
        {
            // Write needs a value, an 8-character factory number and a status of listaNOZA[2] or
            // [3], the same rule textBoxNrFabr_TextChanged applies in network mode.
            if ((this.textBoxNrSiec.TextLength > 0) && (this.textBoxNrFabr.TextLength == 8))
            {
                if ((this._statusNrSiec == KonfiguracjaElfSerwis.listaNOZA[2]) || (this._statusNrSiec == KonfiguracjaElfSerwis.listaNOZA[3]))
                {
                    this.buttonZapis.Enabled = true;
                }
            }
            else
            {
                this.buttonZapis.Enabled = false;
            }
        }

        // Properties
        public string NrFabr
        {
            // The value is only stored here; Load copies it into the factory-number box, so it
            // must be set before the form is shown.
            set
            {
                this._nrfabr = value;
            }
        }

        internal string StatusNrKlienta
        {
            set
            {
                // Replaces the customer-mode status given to the constructor; the new value takes
                // effect at the next Load or text change.
                this._statusNrKlienta = value;
            }
        }

        internal string Typ
        {
            set
            {
                // Takes "nrSieciowy" or "nrKlienta" and must be set before the form is shown,
                // because Load chooses the captions and visible fields from it.
                this.typ = value;
            }
        }
    }
}
