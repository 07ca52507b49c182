/*
 * Reads an M-Bus interface's version, network number, configuration byte and ID through native
 * calls, shows them, and writes an edited network number and ID back. The constructor fills the
 * labels and tooltips from the shared resource manager. A successful read fills the fields,
 * including the version number a later write sends back, and enables the write button. The write
 * button starts disabled, so a read must come before any write. Native failures return non-zero,
 * and their message is fetched into the shared string and shown as a warning.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ElfSerwis
{
    public class FormKonfiguracjaMbus : Form
    {
        /// <summary>
        /// Set by a successful read and passed unchanged to every later write.
        /// </summary>
        private byte nrWersjiProgramu;
        private byte nrSiec;
        private byte bajtKonf;
        private int nrId;
        /// <summary>
        /// Receives the native library's last error text before it is shown.
        /// </summary>
        private string s;

        ResourceManager resMgr;

        private IContainer components;
		private Label lNrSieciowy;
		private Label lNrId;
		private Label lNrWersjiProgramu;
		private TextBox textBoxNrWersjiProgramu;
		private Label lBajtKonf;
		private TextBox textBoxBajtKonf;
		private Button buttonOdczyt;
		private Button buttonZapis;
		private Button buttonAnuluj;
		private MaskedTextBox maskedTextBoxNrId;
		private TextBox textBoxNrSiec;
		private Label label1;
		private ToolTip toolTip1;
		
        [DllImport("libelfik.dll")]
        private static extern int libElfMbusInterfaceRecv(out byte nrWersjiProgramu, out byte nrSiec, out byte bajtKonf, out int nrId);

        [DllImport("libelfik.dll")]
        private static extern int libElfMbusInterfaceSend(byte nrSiec, int nrId, byte nrWersjiProgramu, byte bajtKonf);

        [DllImport("libelfik.dll")]
        private static extern int libElfGetLastError(out string error);

        /// <summary>
        /// InitializeComponent must run first, because odswiezGUI writes to the controls it
        /// creates.
        /// </summary>
        public FormKonfiguracjaMbus()
        {
            InitializeComponent();

            resMgr = Program.ResMgr;

            odswiezGUI();
        }
        
        /// <summary>
        /// Replaces the designer's fixed captions with localized strings from the resource manager.
        /// </summary>
        private void odswiezGUI()
        {
            toolTip1.SetToolTip(buttonAnuluj, resMgr.GetString("btnAnuluj"));
            toolTip1.SetToolTip(buttonOdczyt, resMgr.GetString("formMbusBtnOdczyt"));
            toolTip1.SetToolTip(buttonZapis, resMgr.GetString("formMbusBtnZapis"));

            this.lNrSieciowy.Text = resMgr.GetString("formMbusNrSiec");
            this.lNrId.Text = resMgr.GetString("formMbusNrID");
            this.lNrWersjiProgramu.Text = resMgr.GetString("formMbusNrWersji");
            this.lBajtKonf.Text = resMgr.GetString("formMbusBajtKonf");
            this.Text = resMgr.GetString("formMbus");
        }

        private void buttonAnuluj_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonOdczyt_Click(object sender, EventArgs e)
        {
            if (libElfMbusInterfaceRecv(out nrWersjiProgramu, out nrSiec, out bajtKonf, out nrId) != 0)
            {
                libElfGetLastError(out s);
                MessageBox.Show(s, resMgr.GetString("program"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                textBoxNrWersjiProgramu.Text = nrWersjiProgramu.ToString();
                // Network number is shown as hex, matching the hex parse in buttonZapis_Click.
                textBoxNrSiec.Text = nrSiec.ToString("x");
                textBoxBajtKonf.Text = bajtKonf.ToString();
                // ID is shown as eight hex digits, e.g. 0x1234 becomes "00001234".
                maskedTextBoxNrId.Text = nrId.ToString("x").PadLeft(8, '0');
                MessageBox.Show(resMgr.GetString("formMbusOdczytOK"), resMgr.GetString("program"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Enabling write only after a good read makes sure the version byte has been read
                // before it is sent back.
                if (buttonZapis.Enabled == false)
                {
                    buttonZapis.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Parse errors from either field are caught below and shown as an error message.
        /// </summary>
        private void buttonZapis_Click(object sender, EventArgs e)
        {
            try
            {
                // The field holds at most two hex digits, e.g. "fc" parses to 252.
                nrSiec = Convert.ToByte(textBoxNrSiec.Text, 16);

                // Accepts 1..252 (01..fc hex), so "fd" (253) or "00" is rejected before anything
                // is sent.
                if (nrSiec < 1 || nrSiec > 252)
                {
                    MessageBox.Show(resMgr.GetString("formMbusPoprawNrSiec"), resMgr.GetString("program"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The mask allows only decimal digits, but the text is parsed as hex, e.g.
                // "12345678" becomes 0x12345678.
                nrId = Convert.ToInt32(maskedTextBoxNrId.Text, 16);

                if (nrId > 2576980377)
                {
                    MessageBox.Show(resMgr.GetString("formMbusPoprawNrID"), resMgr.GetString("program"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Sends the new network number and ID, the version from the last read and a fixed
                // configuration value of 61.
                if (libElfMbusInterfaceSend(nrSiec, nrId, nrWersjiProgramu, 61) != 0)
                {
                    libElfGetLastError(out s);
                    MessageBox.Show(s, resMgr.GetString("program"),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(resMgr.GetString("formMbusZapisOK"), resMgr.GetString("program"),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception excp)
            {
                MessageBox.Show(excp.Message, resMgr.GetString("program"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
				
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		
        /// <summary>
        /// Enter triggers read (AcceptButton), Escape triggers cancel (CancelButton), and the write
        /// button starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.lNrSieciowy = new System.Windows.Forms.Label();
			this.lNrId = new System.Windows.Forms.Label();
			this.lNrWersjiProgramu = new System.Windows.Forms.Label();
			this.textBoxNrWersjiProgramu = new System.Windows.Forms.TextBox();
			this.lBajtKonf = new System.Windows.Forms.Label();
			this.textBoxBajtKonf = new System.Windows.Forms.TextBox();
			this.buttonOdczyt = new System.Windows.Forms.Button();
			this.buttonZapis = new System.Windows.Forms.Button();
			this.buttonAnuluj = new System.Windows.Forms.Button();
			this.maskedTextBoxNrId = new System.Windows.Forms.MaskedTextBox();
			this.textBoxNrSiec = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			
			this.lNrSieciowy.Location = new System.Drawing.Point(15, 15);
			this.lNrSieciowy.Name = "lNrSieciowy";
			this.lNrSieciowy.Size = new System.Drawing.Size(169, 13);
			this.lNrSieciowy.TabIndex = 0;
			this.lNrSieciowy.Text = "Nr sieciowy (01 - fc)";
			this.lNrSieciowy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			
			this.lNrId.Location = new System.Drawing.Point(12, 41);
			this.lNrId.Name = "lNrId";
			this.lNrId.Size = new System.Drawing.Size(172, 13);
			this.lNrId.TabIndex = 2;
			this.lNrId.Text = "Nr identyfikacyjny (0 - 99999999)";
			this.lNrId.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			
			this.lNrWersjiProgramu.Location = new System.Drawing.Point(12, 83);
			this.lNrWersjiProgramu.Name = "lNrWersjiProgramu";
			this.lNrWersjiProgramu.Size = new System.Drawing.Size(172, 13);
			this.lNrWersjiProgramu.TabIndex = 4;
			this.lNrWersjiProgramu.Text = "Nr wersji programu";
			this.lNrWersjiProgramu.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			
			this.textBoxNrWersjiProgramu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxNrWersjiProgramu.Location = new System.Drawing.Point(190, 80);
			this.textBoxNrWersjiProgramu.MaxLength = 2;
			this.textBoxNrWersjiProgramu.Name = "textBoxNrWersjiProgramu";
			this.textBoxNrWersjiProgramu.ReadOnly = true;
			this.textBoxNrWersjiProgramu.Size = new System.Drawing.Size(100, 20);
			this.textBoxNrWersjiProgramu.TabIndex = 5;
			
			this.lBajtKonf.Location = new System.Drawing.Point(18, 109);
			this.lBajtKonf.Name = "lBajtKonf";
			this.lBajtKonf.Size = new System.Drawing.Size(166, 13);
			this.lBajtKonf.TabIndex = 6;
			this.lBajtKonf.Text = "Bajt konfiguracyjny";
			this.lBajtKonf.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			
			this.textBoxBajtKonf.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxBajtKonf.Location = new System.Drawing.Point(190, 106);
			this.textBoxBajtKonf.MaxLength = 2;
			this.textBoxBajtKonf.Name = "textBoxBajtKonf";
			this.textBoxBajtKonf.ReadOnly = true;
			this.textBoxBajtKonf.Size = new System.Drawing.Size(100, 20);
			this.textBoxBajtKonf.TabIndex = 7;
			
			this.buttonOdczyt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonOdczyt.Image = global::ElfSerwis.ElfSerwisRes.odczyt16;
			this.buttonOdczyt.Location = new System.Drawing.Point(250, 171);
			this.buttonOdczyt.Name = "buttonOdczyt";
			this.buttonOdczyt.Size = new System.Drawing.Size(70, 24);
			this.buttonOdczyt.TabIndex = 8;
			this.buttonOdczyt.UseVisualStyleBackColor = true;
			this.buttonOdczyt.Click += new System.EventHandler(this.buttonOdczyt_Click);
			
			this.buttonZapis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonZapis.Enabled = false;
			this.buttonZapis.Image = global::ElfSerwis.ElfSerwisRes.zapis16;
			this.buttonZapis.Location = new System.Drawing.Point(174, 171);
			this.buttonZapis.Name = "buttonZapis";
			this.buttonZapis.Size = new System.Drawing.Size(70, 24);
			this.buttonZapis.TabIndex = 9;
			this.buttonZapis.UseVisualStyleBackColor = true;
			this.buttonZapis.Click += new System.EventHandler(this.buttonZapis_Click);
			
			this.buttonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonAnuluj.Image = global::ElfSerwis.ElfSerwisRes.cancel16;
			this.buttonAnuluj.Location = new System.Drawing.Point(21, 171);
			this.buttonAnuluj.Name = "buttonAnuluj";
			this.buttonAnuluj.Size = new System.Drawing.Size(70, 24);
			this.buttonAnuluj.TabIndex = 10;
			this.buttonAnuluj.UseVisualStyleBackColor = true;
			this.buttonAnuluj.Click += new System.EventHandler(this.buttonAnuluj_Click);
			
			this.maskedTextBoxNrId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.maskedTextBoxNrId.Location = new System.Drawing.Point(190, 38);
			this.maskedTextBoxNrId.Mask = "00000000";
			this.maskedTextBoxNrId.Name = "maskedTextBoxNrId";
			this.maskedTextBoxNrId.Size = new System.Drawing.Size(100, 20);
			this.maskedTextBoxNrId.TabIndex = 11;
			
			this.textBoxNrSiec.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxNrSiec.Location = new System.Drawing.Point(190, 12);
			this.textBoxNrSiec.MaxLength = 2;
			this.textBoxNrSiec.Name = "textBoxNrSiec";
			this.textBoxNrSiec.Size = new System.Drawing.Size(100, 20);
			this.textBoxNrSiec.TabIndex = 12;
			
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(296, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(24, 13);
			this.label1.TabIndex = 13;
			this.label1.Text = "hex";
			
			this.AcceptButton = this.buttonOdczyt;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonAnuluj;
			this.ClientSize = new System.Drawing.Size(342, 207);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBoxNrSiec);
			this.Controls.Add(this.maskedTextBoxNrId);
			this.Controls.Add(this.buttonAnuluj);
			this.Controls.Add(this.buttonZapis);
			this.Controls.Add(this.buttonOdczyt);
			this.Controls.Add(this.textBoxBajtKonf);
			this.Controls.Add(this.lBajtKonf);
			this.Controls.Add(this.textBoxNrWersjiProgramu);
			this.Controls.Add(this.lNrWersjiProgramu);
			this.Controls.Add(this.lNrId);
			this.Controls.Add(this.lNrSieciowy);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "FormKonfiguracjaMbus";
			this.Text = "Konfiguracja interfejsu M-Bus";
			this.ResumeLayout(false);
			this.PerformLayout();

        }
	
    }
}
