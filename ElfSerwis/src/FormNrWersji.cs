/*
 * Reads the connected device's version through one native call that fills two one-byte arrays. The
 * read runs once without messages when the form loads, and again when the user presses the read
 * button or Enter. The bytes are shown as major.minor in lowercase hex and remain available
 * through WersjaCalkowita and WersjaReszta after the form closes.
 */
namespace ElfSerwis
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Resources;
    using System.Windows.Forms;

    public class FormNrWersji : Form
    {
        // Fields
        private Button buttonOdczytNrWersji;
        private Button buttonWyjscie;
        private IContainer components;
        private Label lNrWersji;
        private TextBox textBoxNrWersji;
        private ToolTip toolTip1;
        private Cursor cur;
        private byte[] _wersjaCalkowita;
        private byte[] _wersjaReszta;
        private ResourceManager _resource;

        // Methods
        public FormNrWersji()
        {
            this.InitializeComponent();
            // One-byte arrays serve as output buffers for libElfVersionNrRecv; both hold zero
            // until a read fills them.
            this._wersjaCalkowita = new byte[1];
            this._wersjaReszta = new byte[1];
            this._resource = Program.ResMgr;
        }

        [DllImport("libelfik.dll")]
        private static extern int libElfVersionNrRecv(byte[] calkowita, byte[] reszta);
        private void buttonOdczytNrWersji_Click(object sender, EventArgs e)
        {
            this.cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            if (libElfVersionNrRecv(this._wersjaCalkowita, this._wersjaReszta) != 0)
            {
                Cursor.Current = this.cur;
                MessageBox.Show(this._resource.GetString("formNrWersjiOdczytBlad"), this._resource.GetString("program"));
                return;
            }
            else
            {
                MessageBox.Show(this._resource.GetString("formNrWersjiOdczytSukces"), this._resource.GetString("program"));
                // Both bytes print in hex, with the minor part padded to two digits: 0x01 and 0x05
                // give "1.05", and 0x12 and 0x3A give "12.3a". The message box is modal, so the
                // text changes only after it is dismissed.
                this.textBoxNrWersji.Text = this._wersjaCalkowita[0].ToString("x") + "." + this._wersjaReszta[0].ToString("x").PadLeft(2, '0');
            }
            Cursor.Current = this.cur;
        }

        private void buttonWyjscie_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void FormNrWersji_Load(object sender, EventArgs e)
        {
            this.cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            // A failed read at load shows no message; the box stays empty until the button is
            // used.
            if (libElfVersionNrRecv(this._wersjaCalkowita, this._wersjaReszta) == 0)
            {
                this.textBoxNrWersji.Text = this._wersjaCalkowita[0].ToString("x") + "." + this._wersjaReszta[0].ToString("x").PadLeft(2, '0');
            }
            // Focus goes to the read button, which is also the AcceptButton, so pressing Enter
            // repeats the read.
            this.buttonOdczytNrWersji.Select();
            Cursor.Current = this.cur;
            this.Text = this._resource.GetString("program") + " - " + this._resource.GetString("formNrWersji");
            this.lNrWersji.Text = this._resource.GetString("formNrWersji");
            this.toolTip1.SetToolTip(this.buttonOdczytNrWersji, this._resource.GetString("fNrWersjiBtnOdczyt"));
            this.toolTip1.SetToolTip(this.buttonWyjscie, this._resource.GetString("btnAnuluj"));
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBoxNrWersji = new System.Windows.Forms.TextBox();
            this.buttonOdczytNrWersji = new System.Windows.Forms.Button();
            this.buttonWyjscie = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lNrWersji = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBoxNrWersji
            // 
            this.textBoxNrWersji.Location = new System.Drawing.Point(63, 35);
            this.textBoxNrWersji.Name = "textBoxNrWersji";
            this.textBoxNrWersji.ReadOnly = true;
            this.textBoxNrWersji.Size = new System.Drawing.Size(156, 20);
            this.textBoxNrWersji.TabIndex = 0;
            this.textBoxNrWersji.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // buttonOdczytNrWersji
            // 
            this.buttonOdczytNrWersji.Image = global::ElfSerwis.ElfSerwisRes.odczyt16;
            this.buttonOdczytNrWersji.Location = new System.Drawing.Point(68, 78);
            this.buttonOdczytNrWersji.Name = "buttonOdczytNrWersji";
            this.buttonOdczytNrWersji.Size = new System.Drawing.Size(70, 24);
            this.buttonOdczytNrWersji.TabIndex = 1;
            this.toolTip1.SetToolTip(this.buttonOdczytNrWersji, "Odczyt numeru wersji z licznika");
            this.buttonOdczytNrWersji.UseVisualStyleBackColor = true;
            this.buttonOdczytNrWersji.Click += new System.EventHandler(this.buttonOdczytNrWersji_Click);
            // 
            // buttonWyjscie
            // 
            this.buttonWyjscie.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonWyjscie.Image = global::ElfSerwis.ElfSerwisRes.cancel16;
            this.buttonWyjscie.Location = new System.Drawing.Point(144, 78);
            this.buttonWyjscie.Name = "buttonWyjscie";
            this.buttonWyjscie.Size = new System.Drawing.Size(70, 24);
            this.buttonWyjscie.TabIndex = 2;
            this.toolTip1.SetToolTip(this.buttonWyjscie, "Anuluj");
            this.buttonWyjscie.UseVisualStyleBackColor = true;
            this.buttonWyjscie.Click += new System.EventHandler(this.buttonWyjscie_Click);
            // 
            // lNrWersji
            // 
            this.lNrWersji.Location = new System.Drawing.Point(65, 19);
            this.lNrWersji.Name = "lNrWersji";
            this.lNrWersji.Size = new System.Drawing.Size(133, 13);
            this.lNrWersji.TabIndex = 3;
            this.lNrWersji.Text = "Numer wersji";
            this.lNrWersji.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FormNrWersji
            // 
            this.AcceptButton = this.buttonOdczytNrWersji;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonWyjscie;
            this.ClientSize = new System.Drawing.Size(283, 110);
            this.Controls.Add(this.lNrWersji);
            this.Controls.Add(this.buttonWyjscie);
            this.Controls.Add(this.buttonOdczytNrWersji);
            this.Controls.Add(this.textBoxNrWersji);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNrWersji";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ElfSerwis - numer wersji";
            this.Load += new System.EventHandler(this.FormNrWersji_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        // Properties
        public byte WersjaCalkowita
        {
            get
            {
                // Returns the major byte from the last read, or 0 before any read has filled the
                // buffer.
                return this._wersjaCalkowita[0];
            }
        }

        public byte WersjaReszta
        {
            get
            {
                return this._wersjaReszta[0];
            }
        }
    }
}
