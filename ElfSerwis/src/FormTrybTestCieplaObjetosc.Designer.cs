using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElfSerwis
{
	partial class FormTrybTestCieplaObjetosc
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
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
			this.components = new System.ComponentModel.Container();
			this.labelIloscCykli = new System.Windows.Forms.Label();
			this.maskedTextBoxObjetosc = new System.Windows.Forms.MaskedTextBox();
			this.labelJednostka = new System.Windows.Forms.Label();
			this.buttonOk = new Button();
			this.buttonAnuluj = new Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.labelPrzyrostObj = new System.Windows.Forms.Label();
			this.maskedTextBoxPrzysrostObjCykl = new System.Windows.Forms.MaskedTextBox();
			this.SuspendLayout();
			// 
			// labelObjetosc
			// 
			this.labelIloscCykli.Location = new System.Drawing.Point(12, 29);
			this.labelIloscCykli.Name = "labelObjetosc";
			this.labelIloscCykli.Size = new System.Drawing.Size(124, 23);
			this.labelIloscCykli.TabIndex = 0;
			this.labelIloscCykli.Text = "Ilość cykli";
			this.labelIloscCykli.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// maskedTextBoxObjetosc
			// 
			this.maskedTextBoxObjetosc.Location = new System.Drawing.Point(142, 31);
			this.maskedTextBoxObjetosc.Mask = "000";
			this.maskedTextBoxObjetosc.Name = "maskedTextBoxObjetosc";
			this.maskedTextBoxObjetosc.Size = new System.Drawing.Size(51, 20);
			this.maskedTextBoxObjetosc.TabIndex = 1;
			// 
			// labelJednostka
			// 
			this.labelJednostka.AutoSize = true;
			this.labelJednostka.Location = new System.Drawing.Point(199, 60);
			this.labelJednostka.Name = "labelJednostka";
			this.labelJednostka.Size = new System.Drawing.Size(27, 13);
			this.labelJednostka.TabIndex = 2;
			this.labelJednostka.Text = "dm3";
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonOk.Image = ElfSerwisRes.ok16;
			this.buttonOk.Location = new System.Drawing.Point(70, 125);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(70, 26);
			this.buttonOk.TabIndex = 3;
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonAnuluj
			// 
			this.buttonAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonAnuluj.Image = ElfSerwisRes.cancel16;
			this.buttonAnuluj.Location = new System.Drawing.Point(146, 125);
			this.buttonAnuluj.Name = "buttonAnuluj";
			this.buttonAnuluj.Size = new System.Drawing.Size(70, 26);
			this.buttonAnuluj.TabIndex = 4;
			this.buttonAnuluj.UseVisualStyleBackColor = true;
			this.buttonAnuluj.Click += new System.EventHandler(this.buttonAnuluj_Click);
			// 
			// labelPrzyrostObj
			// 
			this.labelPrzyrostObj.AutoSize = true;
			this.labelPrzyrostObj.Location = new System.Drawing.Point(10, 60);
			this.labelPrzyrostObj.Name = "labelPrzyrostObj";
			this.labelPrzyrostObj.Size = new System.Drawing.Size(126, 13);
			this.labelPrzyrostObj.TabIndex = 5;
			this.labelPrzyrostObj.Text = "Przyrost objętości na cykl";
			// 
			// maskedTextBoxPrzysrostObjCykl
			// 
			this.maskedTextBoxPrzysrostObjCykl.Location = new System.Drawing.Point(142, 57);
			this.maskedTextBoxPrzysrostObjCykl.Mask = "000";
			this.maskedTextBoxPrzysrostObjCykl.Name = "maskedTextBoxPrzysrostObjCykl";
			this.maskedTextBoxPrzysrostObjCykl.Size = new System.Drawing.Size(51, 20);
			this.maskedTextBoxPrzysrostObjCykl.TabIndex = 6;
			// 
			// FormTrybTestCieplaObjetosc
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonAnuluj;
			this.ClientSize = new System.Drawing.Size(286, 163);
			this.Controls.Add(this.maskedTextBoxPrzysrostObjCykl);
			this.Controls.Add(this.labelPrzyrostObj);
			this.Controls.Add(this.buttonAnuluj);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.labelJednostka);
			this.Controls.Add(this.maskedTextBoxObjetosc);
			this.Controls.Add(this.labelIloscCykli);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FormTrybTestCieplaObjetosc";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TrybTestCieplaObjetosc";
			this.Load += new System.EventHandler(this.FormTrybTestCieplaObjetosc_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private System.Windows.Forms.Label labelIloscCykli;
		private MaskedTextBox maskedTextBoxObjetosc;
		private Label labelJednostka;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonAnuluj;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label labelPrzyrostObj;
		private MaskedTextBox maskedTextBoxPrzysrostObjCykl;
	}
}
