/*
 * Shows what the program is, its authors, and the versions of the program and of libelfik.
 */
namespace ElfSerwis
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// A modal dialog that shows the program's description, authors and version texts, taken from
    /// the shared resource manager.
    /// </summary>
    public class FormAboutProgram : Form
    {
        private IContainer components;
        private Label lOpis;
        private Label lAutorzy;
        private Label lWersja;
        private Button buttonOk;

        public FormAboutProgram()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Reads Program.ResMgr, so the main window's constructor must have set it. The version
        /// label adds the libelfik version on a second line.
        /// </summary>
        private void FormAboutProgram_Load(object sender, EventArgs e)
        {
            System.Resources.ResourceManager res = Program.ResMgr;
            this.Text = res.GetString("program") + " - " + res.GetString("formOprogramie");
            this.lOpis.Text = res.GetString("formOprogramieOpis");
            this.lAutorzy.Text = res.GetString("formOprogramieAutorzy");
            this.lWersja.Text = res.GetString("formOprogramieWersja") + " " + Application.ProductVersion + "\r\nlibelfik " + ElfVirtual.WersjaBiblioteki;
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
        /// buttonOk is both the AcceptButton and the CancelButton and returns DialogResult.OK, so
        /// Enter and Esc both close the dialog. The Text set here is replaced by the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.lOpis = new System.Windows.Forms.Label();
            this.lAutorzy = new System.Windows.Forms.Label();
            this.lWersja = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lOpis
            // 
            this.lOpis.Location = new System.Drawing.Point(12, 12);
            this.lOpis.Name = "lOpis";
            this.lOpis.Size = new System.Drawing.Size(300, 40);
            // 
            // lAutorzy
            // 
            this.lAutorzy.Location = new System.Drawing.Point(12, 56);
            this.lAutorzy.Name = "lAutorzy";
            this.lAutorzy.Size = new System.Drawing.Size(300, 20);
            // 
            // lWersja
            // 
            this.lWersja.Location = new System.Drawing.Point(12, 80);
            this.lWersja.Name = "lWersja";
            this.lWersja.Size = new System.Drawing.Size(300, 32);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Image = global::ElfSerwis.ElfSerwisRes.ok16;
            this.buttonOk.Location = new System.Drawing.Point(127, 120);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(70, 24);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // FormAboutProgram
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonOk;
            this.ClientSize = new System.Drawing.Size(324, 156);
            this.Controls.Add(this.lOpis);
            this.Controls.Add(this.lAutorzy);
            this.Controls.Add(this.lWersja);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAboutProgram";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ElfSerwis - o programie";
            this.Load += new System.EventHandler(this.FormAboutProgram_Load);
            this.ResumeLayout(false);
        }
    }
}
