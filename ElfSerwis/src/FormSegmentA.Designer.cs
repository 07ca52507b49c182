using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElfSerwis
{
    public partial class FormSegmentA : Form
    {
        private System.ComponentModel.IContainer components;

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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.labelJednCiepla = new System.Windows.Forms.Label();
            this.comboBoxJednCiepla = new System.Windows.Forms.ComboBox();
            this.labelNieczuloscDT = new System.Windows.Forms.Label();
            this.textBoxNieczuloscDT = new System.Windows.Forms.TextBox();
            this.labelZakresDT = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.button1.Image = global::ElfSerwis.ElfSerwisRes.odczyt16;
            this.button1.Location = new System.Drawing.Point(125, 146);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(65, 25);
            this.button1.TabIndex = 0;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.Button1Click);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.button2.Image = global::ElfSerwis.ElfSerwisRes.zapis16;
            this.button2.Location = new System.Drawing.Point(196, 146);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(65, 25);
            this.button2.TabIndex = 1;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.Button2Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(177, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Miejsce montażu i typ  przelicznika";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Enabled = false;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(198, 27);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(144, 21);
            this.comboBox1.TabIndex = 3;
            // 
            // labelJednCiepla
            // 
            this.labelJednCiepla.Location = new System.Drawing.Point(25, 57);
            this.labelJednCiepla.Name = "labelJednCiepla";
            this.labelJednCiepla.Size = new System.Drawing.Size(164, 13);
            this.labelJednCiepla.TabIndex = 4;
            this.labelJednCiepla.Text = "Jednostka ciepła";
            this.labelJednCiepla.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxJednCiepla
            // 
            this.comboBoxJednCiepla.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxJednCiepla.Enabled = false;
            this.comboBoxJednCiepla.FormattingEnabled = true;
            this.comboBoxJednCiepla.Location = new System.Drawing.Point(198, 54);
            this.comboBoxJednCiepla.Name = "comboBoxJednCiepla";
            this.comboBoxJednCiepla.Size = new System.Drawing.Size(144, 21);
            this.comboBoxJednCiepla.TabIndex = 5;
            // 
            // labelNieczuloscDT
            // 
            this.labelNieczuloscDT.Location = new System.Drawing.Point(15, 83);
            this.labelNieczuloscDT.Name = "labelNieczuloscDT";
            this.labelNieczuloscDT.Size = new System.Drawing.Size(174, 13);
            this.labelNieczuloscDT.TabIndex = 6;
            this.labelNieczuloscDT.Text = "Nieczułość DT";
            this.labelNieczuloscDT.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxNieczuloscDT
            // 
            this.textBoxNieczuloscDT.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxNieczuloscDT.Enabled = false;
            this.textBoxNieczuloscDT.Location = new System.Drawing.Point(198, 81);
            this.textBoxNieczuloscDT.Name = "textBoxNieczuloscDT";
            this.textBoxNieczuloscDT.Size = new System.Drawing.Size(72, 20);
            this.textBoxNieczuloscDT.TabIndex = 7;
            // 
            // labelZakresDT
            // 
            this.labelZakresDT.Location = new System.Drawing.Point(276, 83);
            this.labelZakresDT.Name = "labelZakresDT";
            this.labelZakresDT.Size = new System.Drawing.Size(66, 14);
            this.labelZakresDT.TabIndex = 8;
            this.labelZakresDT.Text = "C (0 - 3,0)";
            // 
            // FormSegmentA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(387, 183);
            this.Controls.Add(this.labelZakresDT);
            this.Controls.Add(this.textBoxNieczuloscDT);
            this.Controls.Add(this.labelNieczuloscDT);
            this.Controls.Add(this.comboBoxJednCiepla);
            this.Controls.Add(this.labelJednCiepla);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormSegmentA";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Miejsce montażu";
            this.Load += new System.EventHandler(this.FormSegmentALoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label labelJednCiepla;
        private System.Windows.Forms.ComboBox comboBoxJednCiepla;
        private System.Windows.Forms.Label labelNieczuloscDT;
        private System.Windows.Forms.TextBox textBoxNieczuloscDT;
        private System.Windows.Forms.Label labelZakresDT;
        #endregion
    }
}
