/*
 * Shows how long the flow was exceeded in the current day and in the current year, in minutes,
 * as the meter reports them; read when the form loads and again with the read button.
 */
namespace ElfSerwis
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Resources;
    using System.Windows.Forms;

    public class FormCzasPrzekroczenia : Form
    {
        private IContainer components;
        private Label lDoba;
        private Label lRok;
        private TextBox textBoxDoba;
        private TextBox textBoxRok;
        private Button buttonOdczyt;
        private Button buttonWyjscie;
        private ResourceManager _res;
        /// <summary>
        /// Two-slot buffer that the native call fills in place: [0] holds the day total and [1] the
        /// year total.
        /// </summary>
        private int[] czas = new int[2];

        [DllImport("libelfik.dll")]
        static extern int libElfQpOverflowTimeRecv(int[] czas);
        [DllImport("libelfik.dll")]
        static extern int libElfGetLastError(out string error);

        public FormCzasPrzekroczenia()
        {
            this.InitializeComponent();
            this._res = Program.ResMgr;
        }

        private void FormCzasPrzekroczenia_Load(object sender, EventArgs e)
        {
            this.Text = _res.GetString("program") + " - " + _res.GetString("mnuCzasPrzekroczeniaPrzepływu");
            this.lDoba.Text = _res.GetString("formCzasPrzekroczeniaDoba");
            this.lRok.Text = _res.GetString("formCzasPrzekroczeniaRok");
            // The click handler is called directly, so the values are read as soon as the form
            // opens. A failure on open shows the warning and leaves both boxes empty.
            buttonOdczyt_Click(sender, e);
        }

        private void buttonOdczyt_Click(object sender, EventArgs e)
        {
            // On a nonzero return the boxes keep their earlier text, and the user can retry with
            // the read button.
            if (libElfQpOverflowTimeRecv(czas) != 0)
            {
                string s;
                libElfGetLastError(out s);
                MessageBox.Show(_res.GetString("msgOdczytBlad") + "\r\n" + s, _res.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The values are shown unconverted with a " min" suffix, so 125 becomes "125 min".
            textBoxDoba.Text = czas[0] + " min";
            textBoxRok.Text = czas[1] + " min";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lDoba = new System.Windows.Forms.Label();
            this.lRok = new System.Windows.Forms.Label();
            this.textBoxDoba = new System.Windows.Forms.TextBox();
            this.textBoxRok = new System.Windows.Forms.TextBox();
            this.buttonOdczyt = new System.Windows.Forms.Button();
            this.buttonWyjscie = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lDoba
            // 
            this.lDoba.Location = new System.Drawing.Point(12, 15);
            this.lDoba.Name = "lDoba";
            this.lDoba.Size = new System.Drawing.Size(180, 13);
            // 
            // lRok
            // 
            this.lRok.Location = new System.Drawing.Point(12, 42);
            this.lRok.Name = "lRok";
            this.lRok.Size = new System.Drawing.Size(180, 13);
            // 
            // textBoxDoba
            // 
            this.textBoxDoba.Location = new System.Drawing.Point(198, 12);
            this.textBoxDoba.Name = "textBoxDoba";
            this.textBoxDoba.ReadOnly = true;
            this.textBoxDoba.Size = new System.Drawing.Size(90, 20);
            this.textBoxDoba.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxRok
            // 
            this.textBoxRok.Location = new System.Drawing.Point(198, 39);
            this.textBoxRok.Name = "textBoxRok";
            this.textBoxRok.ReadOnly = true;
            this.textBoxRok.Size = new System.Drawing.Size(90, 20);
            this.textBoxRok.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // buttonOdczyt
            // 
            this.buttonOdczyt.Image = global::ElfSerwis.ElfSerwisRes.odczyt16;
            this.buttonOdczyt.Location = new System.Drawing.Point(80, 72);
            this.buttonOdczyt.Name = "buttonOdczyt";
            this.buttonOdczyt.Size = new System.Drawing.Size(70, 24);
            this.buttonOdczyt.TabIndex = 0;
            this.buttonOdczyt.UseVisualStyleBackColor = true;
            this.buttonOdczyt.Click += new System.EventHandler(this.buttonOdczyt_Click);
            // 
            // buttonWyjscie
            // 
            this.buttonWyjscie.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonWyjscie.Image = global::ElfSerwis.ElfSerwisRes.cancel16;
            this.buttonWyjscie.Location = new System.Drawing.Point(156, 72);
            this.buttonWyjscie.Name = "buttonWyjscie";
            this.buttonWyjscie.Size = new System.Drawing.Size(70, 24);
            this.buttonWyjscie.TabIndex = 1;
            this.buttonWyjscie.UseVisualStyleBackColor = true;
            // 
            // FormCzasPrzekroczenia
            // 
            this.AcceptButton = this.buttonOdczyt;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonWyjscie;
            this.ClientSize = new System.Drawing.Size(304, 108);
            this.Controls.Add(this.lDoba);
            this.Controls.Add(this.lRok);
            this.Controls.Add(this.textBoxDoba);
            this.Controls.Add(this.textBoxRok);
            this.Controls.Add(this.buttonOdczyt);
            this.Controls.Add(this.buttonWyjscie);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCzasPrzekroczenia";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ElfSerwis - czas przekroczenia przepływu";
            this.Load += new System.EventHandler(this.FormCzasPrzekroczenia_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
