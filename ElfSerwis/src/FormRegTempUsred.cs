/*
 * Shows the averaged converter readings for the supply and return sides in a small dialog. On
 * load, the title, labels and tooltips are replaced with strings from the shared resource manager.
 * The read button calls the native library, which fills two one-element int buffers that are
 * allocated once in the constructor. The return code then picks one of three outcomes: zero shows
 * both values; a positive code shows the values with some replaced by "-" and warns with the
 * library's last error; a negative code clears both boxes and shows that error.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Resources;
using System.Data;

namespace ElfSerwis
{
    public class FormRegTempUsred : Form
    {
        private System.Resources.ResourceManager _res;
        private System.Windows.Forms.Label labelZasilanie;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button buttonAnuluj;
        private System.Windows.Forms.Button buttonOdczyt;
        private System.Windows.Forms.TextBox textBoxPowrot;
        private System.Windows.Forms.Label labelPowrot;
        private System.Windows.Forms.TextBox textBoxZasilanie;
        private IContainer components;

        public FormRegTempUsred()
        {
            InitializeComponent();
            _res = Program.ResMgr;
            // The native read writes element 0 of each array, so both must exist before
            // ButtonOdczytClick runs; the same arrays are reused on every read.
            p = new int[1];
            b = new int[1];
        }

        [DllImport("libelfik.dll")]
        static extern int libElfGetLastError(out string error);

        [DllImport("libelfik.dll")]
        static extern int libElfRegTempAverRead(int[] power, int[] back);

        void FormRegTempUsredLoad(object sender, EventArgs e)
        {
            this.Text = _res.GetString("fRegTempUsred");
            labelZasilanie.Text = _res.GetString("fRegTempUsredZasilanie");
            labelPowrot.Text = _res.GetString("fRegTempUsredPowrot");
            toolTip1.SetToolTip(buttonOdczyt, _res.GetString("fRegTempUsredBtnOdczyt"));
            toolTip1.SetToolTip(buttonAnuluj, _res.GetString("btnAnuluj"));
        }

        private int[] p;
        private int[] b;

        int i;
        string s;

        void ButtonOdczytClick(object sender, EventArgs e)
        {
            i = libElfRegTempAverRead(p, b);
            if (0 == i)
            {
                textBoxZasilanie.Text = p[0].ToString();
                textBoxPowrot.Text = b[0].ToString();
                MessageBox.Show(_res.GetString("msgOdczytSukces"), _res.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (i > 0)
            {
                // A side is shown as "-" when it holds 65533, 65534 or 0. For example, p[0]=0 and
                // b[0]=412 shows "-" and 412. If neither side matches, both boxes keep their
                // previous text.
                if ((p[0] == 65533 || p[0] == 65534 || p[0] == 0) && (b[0] == 65533 || b[0] == 65534 || b[0] == 0))
                {
                    textBoxZasilanie.Text = "-";
                    textBoxPowrot.Text = "-";
                }
                else
                    if (p[0] == 65533 || p[0] == 65534 || p[0] == 0)
                    {
                        textBoxZasilanie.Text = "-";
                        textBoxPowrot.Text = b[0].ToString();
                    }
                    else
                        if (b[0] == 65533 || b[0] == 65534 || b[0] == 0)
                        {
                            textBoxZasilanie.Text = p[0].ToString();
                            textBoxPowrot.Text = "-";
                        }
                // The resource message stores line breaks as the literal characters \r\n, so
                // Replace turns them into real newlines before the library's error text is
                // appended.
                libElfGetLastError(out s);
                MessageBox.Show(_res.GetString("fRegTempUsredSpecjalneMsg").Replace("\\r\\n", "\r\n") + s, _res.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return;
            }
            // On a negative result both boxes are cleared, so no earlier reading stays on screen
            // next to the error.
            textBoxZasilanie.Text = "";
            textBoxPowrot.Text = "";
            libElfGetLastError(out s);
            MessageBox.Show(s, _res.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

        }

        void ButtonAnulujClick(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Odczyt is the AcceptButton and Anuluj the CancelButton, so Enter reads and Esc closes.
        /// The label and form texts set here are overwritten by FormRegTempUsredLoad.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            labelZasilanie = new Label();
            textBoxZasilanie = new TextBox();
            labelPowrot = new Label();
            textBoxPowrot = new TextBox();
            buttonOdczyt = new Button();
            buttonAnuluj = new Button();
            toolTip1 = new ToolTip(components);
            SuspendLayout();

            labelZasilanie.Location = new Point(12, 35);
            labelZasilanie.Name = "labelZasilanie";
            labelZasilanie.Size = new Size(260, 13);
            labelZasilanie.TabIndex = 0;
            labelZasilanie.Text = "Średnia wartość z przetwornika dla zasilania";
            labelZasilanie.TextAlign = ContentAlignment.MiddleRight;
            textBoxZasilanie.Location = new Point(278, 32);
            textBoxZasilanie.Name = "textBoxZasilanie";
            textBoxZasilanie.ReadOnly = true;
            textBoxZasilanie.Size = new Size(100, 20);
            textBoxZasilanie.TabIndex = 1;
            labelPowrot.Location = new Point(15, 61);
            labelPowrot.Name = "labelPowrot";
            labelPowrot.Size = new Size(257, 13);
            labelPowrot.TabIndex = 2;
            labelPowrot.Text = "Średnia wartość z przetwornika dla powrotu";
            labelPowrot.TextAlign = ContentAlignment.MiddleRight;
            textBoxPowrot.Location = new Point(278, 58);
            textBoxPowrot.Name = "textBoxPowrot";
            textBoxPowrot.ReadOnly = true;
            textBoxPowrot.Size = new Size(100, 20);
            textBoxPowrot.TabIndex = 3;
            buttonOdczyt.Image = global::ElfSerwis.ElfSerwisRes.odczyt16;
            buttonOdczyt.Location = new Point(161, 104);
            buttonOdczyt.Name = "buttonOdczyt";
            buttonOdczyt.Size = new Size(70, 26);
            buttonOdczyt.TabIndex = 4;
            buttonOdczyt.UseVisualStyleBackColor = true;
            buttonOdczyt.Click += new EventHandler(ButtonOdczytClick);
            buttonAnuluj.DialogResult = DialogResult.Cancel;
            buttonAnuluj.Image = global::ElfSerwis.ElfSerwisRes.cancel16;
            buttonAnuluj.Location = new Point(237, 104);
            buttonAnuluj.Name = "buttonAnuluj";
            buttonAnuluj.Size = new Size(70, 26);
            buttonAnuluj.TabIndex = 5;
            buttonAnuluj.UseVisualStyleBackColor = true;
            buttonAnuluj.Click += new EventHandler(ButtonAnulujClick);

            AcceptButton = buttonOdczyt;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonAnuluj;
            ClientSize = new Size(469, 137);
            Controls.Add(buttonAnuluj);
            Controls.Add(buttonOdczyt);
            Controls.Add(textBoxPowrot);
            Controls.Add(labelPowrot);
            Controls.Add(textBoxZasilanie);
            Controls.Add(labelZasilanie);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "FormRegTempUsred";
            Text = "FormRegTempUsred";
            Load += new EventHandler(FormRegTempUsredLoad);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
