/*
 * Runs the meter's coil test: one call fills [0] coil C1, [1] coil C2, [2] flow and [3] the
 * meter's error code (0 = none), shown in the four boxes.
 */
namespace ElfSerwis
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Resources;
    using System.Windows.Forms;

    public class FormCewkiTest : Form
    {
        private IContainer components;
        private Button buttonTest;
        private Button buttonWyjscie;
        private Label lC1;
        private Label lC2;
        private Label lPrzeplyw;
        private Label lBlad;
        private TextBox textBoxC1;
        private TextBox textBoxC2;
        private TextBox textBoxPrzeplyw;
        private TextBox textBoxBlad;
        private ResourceManager _res;
        /// <summary>
        /// Four-slot buffer that libElfCoilTest fills in place; the slot order follows the header.
        /// The array is reused on every click, so after a failed call the boxes still show the
        /// previous test's values.
        /// </summary>
        private int[] wyniki = new int[4];

        [DllImport("libelfik.dll")]
        static extern int libElfCoilTest(int[] wyniki);
        [DllImport("libelfik.dll")]
        static extern int libElfGetLastError(out string error);

        public FormCewkiTest()
        {
            this.InitializeComponent();
            // _res is set after InitializeComponent, and the Load handler reads it when the form
            // is shown.
            this._res = Program.ResMgr;
        }

        private void FormCewkiTest_Load(object sender, EventArgs e)
        {
            this.Text = _res.GetString("program") + " - " + _res.GetString("mnuNarzCewkiTest");
            this.buttonTest.Text = _res.GetString("formCewkiTestBtn1");
            this.lC1.Text = _res.GetString("formCewkiTestLabelC1");
            this.lC2.Text = _res.GetString("formCewkiTestLabelC2");
            this.lPrzeplyw.Text = _res.GetString("formCewkiTestPrzeplyw");
            this.lBlad.Text = _res.GetString("formCewkiTestBlad");
        }

        private void buttonTest_Click(object sender, EventArgs e)
        {
            // The native call blocks the UI thread, so the wait cursor shows until it returns. The
            // old cursor is restored before the warning can appear.
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            int i = libElfCoilTest(wyniki);
            Cursor.Current = cur;
            // Any nonzero return counts as failure, and the handler leaves the boxes untouched.
            if (i != 0)
            {
                string s;
                libElfGetLastError(out s);
                MessageBox.Show(_res.GetString("msgOdczytBlad") + "\r\n" + s, _res.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            textBoxC1.Text = wyniki[0].ToString();
            textBoxC2.Text = wyniki[1].ToString();
            textBoxPrzeplyw.Text = wyniki[2].ToString();
            textBoxBlad.Text = wyniki[3].ToString();
        }

        /// <summary>
        /// components is never assigned in this class, so only base.Dispose does any work here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// In the layout loop, row k puts its box at y = 12 + 27k and its label 3 pixels lower. For
        /// example, k = 3 gives a box at 93 and a label at 96, above the buttons at 124.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonTest = new System.Windows.Forms.Button();
            this.buttonWyjscie = new System.Windows.Forms.Button();
            this.lC1 = new System.Windows.Forms.Label();
            this.lC2 = new System.Windows.Forms.Label();
            this.lPrzeplyw = new System.Windows.Forms.Label();
            this.lBlad = new System.Windows.Forms.Label();
            this.textBoxC1 = new System.Windows.Forms.TextBox();
            this.textBoxC2 = new System.Windows.Forms.TextBox();
            this.textBoxPrzeplyw = new System.Windows.Forms.TextBox();
            this.textBoxBlad = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            Label[] etykiety = { lC1, lC2, lPrzeplyw, lBlad };
            TextBox[] pola = { textBoxC1, textBoxC2, textBoxPrzeplyw, textBoxBlad };
            for (int k = 0; k < 4; k++)
            {
                etykiety[k].Location = new System.Drawing.Point(12, 15 + 27 * k);
                etykiety[k].Size = new System.Drawing.Size(130, 13);
                pola[k].Location = new System.Drawing.Point(148, 12 + 27 * k);
                pola[k].ReadOnly = true;
                pola[k].Size = new System.Drawing.Size(100, 20);
                pola[k].TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
                this.Controls.Add(etykiety[k]);
                this.Controls.Add(pola[k]);
            }
            this.lC1.Name = "lC1";
            this.lC2.Name = "lC2";
            this.lPrzeplyw.Name = "lPrzeplyw";
            this.lBlad.Name = "lBlad";
            this.textBoxC1.Name = "textBoxC1";
            this.textBoxC2.Name = "textBoxC2";
            this.textBoxPrzeplyw.Name = "textBoxPrzeplyw";
            this.textBoxBlad.Name = "textBoxBlad";
            // 
            // buttonTest
            // 
            this.buttonTest.Location = new System.Drawing.Point(60, 124);
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new System.Drawing.Size(90, 24);
            this.buttonTest.TabIndex = 0;
            this.buttonTest.Text = "Test";
            this.buttonTest.UseVisualStyleBackColor = true;
            this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
            // 
            // buttonWyjscie
            // 
            this.buttonWyjscie.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonWyjscie.Image = global::ElfSerwis.ElfSerwisRes.cancel16;
            this.buttonWyjscie.Location = new System.Drawing.Point(156, 124);
            this.buttonWyjscie.Name = "buttonWyjscie";
            this.buttonWyjscie.Size = new System.Drawing.Size(70, 24);
            this.buttonWyjscie.TabIndex = 1;
            this.buttonWyjscie.UseVisualStyleBackColor = true;
            // 
            // FormCewkiTest
            // 
            this.AcceptButton = this.buttonTest;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonWyjscie;
            this.ClientSize = new System.Drawing.Size(264, 160);
            this.Controls.Add(this.buttonTest);
            this.Controls.Add(this.buttonWyjscie);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCewkiTest";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ElfSerwis - test cewek";
            this.Load += new System.EventHandler(this.FormCewkiTest_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
