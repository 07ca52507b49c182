/*
 * Lets a user enter starting register values for a meter and writes them through the native
 * libelfik.dll. Values are heat energy, cooling energy, main volume, cooling volume and four extra
 * volumes. The constructor and the Load handler disable fields that the configuration or the
 * device does not support. Key-press and text-changed handlers limit what can be typed and check
 * that values fit in an int. button1_Click packs the ticked fields into a 16-slot array, sends it,
 * and re-ticks the checkbox of every field whose bit is set in the returned mask. Fields i and
 * liczba are scratch values shared by several handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace ElfSerwis
{
	public class formWartosciPocz : System.Windows.Forms.Form
	{
		/// <summary>
		/// Sixteen slots sent to libElfStartValueSend. 0 is heat energy, 1 main volume, 2-4, 5-7,
		/// 8-10 and 11-13 are extra volumes 1-4 (fraction, low nine digits, high digits), 14 is
		/// cooling volume and 15 cooling energy. Slots of unticked fields keep -1.
		/// </summary>
		int[] iVal;
		/// <summary>
		/// Scratch comma position or length, written by both key-press filters and by
		/// button1_Click; every user sets it before reading it.
		/// </summary>
		int i;
		/// <summary>
		/// Cursor saved by button1_Click while the wait cursor is shown.
		/// </summary>
		Cursor cur;
		/// <summary>
		/// Last value times 1000 from the two TextChanged checks, compared with the int limit.
		/// </summary>
		long liczba;
		/// <summary>
		/// Heat unit text set by the caller before the form is shown; Load copies it into both unit
		/// labels, which steer the energy scaling.
		/// </summary>
		internal string jednCieplaStr = "";
		/// <summary>
		/// Stays null until formWartosciPocz_Load, so nothing that reads it may run earlier.
		/// </summary>
		private ResourceManager _res = null;
		/// <summary>
		/// Set by formWartosciPocz_Load from czyObslugujeChlod.
		/// </summary>
		private bool obslugaChlodu = false;

		#region Deklaracje Dll

		/// <summary>
		/// Returns 0 on success, otherwise a mask of rejected fields, decoded at the end of
		/// button1_Click.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("libelfik.dll")]
		private static extern int libElfStartValueSend(int[] iValues);
		/// <summary>
		/// Only the first array is used here; element 7 of it is read as the heat unit code.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("libelfik.dll")]
		private static extern int libElfSegmentRecv(int[] iSegA, int[] iSegB1, int[] iSegB2, int[] iSegB3);
		/// <summary>
		/// Fills one byte into each array; a nonzero return is treated as failure.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("libelfik.dll")]
		private static extern int libElfVersionNrRecv(Byte[] calkowita, Byte[] reszta);

		#endregion

		#region KontrolkiWindowsa
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxEnergia;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox textBoxObjetoscGlowna;
		private System.Windows.Forms.TextBox textBoxObj1;
		private System.Windows.Forms.TextBox textBoxObj2;
		private System.Windows.Forms.TextBox textBoxObj3;
		private System.Windows.Forms.TextBox textBoxObj4;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.CheckBox checkBoxEnergia;
		private System.Windows.Forms.CheckBox checkBoxObjGl;
		private System.Windows.Forms.CheckBox checkBoxObj1;
		private System.Windows.Forms.CheckBox checkBoxObj2;
		private System.Windows.Forms.CheckBox checkBoxObj3;
		private System.Windows.Forms.CheckBox checkBoxObj4;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label lJednCiepla;
		private System.Windows.Forms.CheckBox checkBoxZerujWszystkie;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox textBoxObjetoscChlod;
		private System.Windows.Forms.TextBox textBoxEnergiaChlod;
		private System.Windows.Forms.Label labelJednostkaChlodu;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.CheckBox checkBoxEnergiaChlodu;
		private System.Windows.Forms.CheckBox checkBoxObjetoscChlodu;
		private System.Windows.Forms.Label label15;
		private System.ComponentModel.IContainer components;
		#endregion

		#region Konstruktory

		public formWartosciPocz()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		internal formWartosciPocz(KonfiguracjaElfSerwis.WartosciPoczatkowe wartosci)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Zero-all writes every slot, so it is offered only when no value is inactive; each
			// inactive value also gets its text box and checkbox disabled.
			if (wartosci.EnergiaCieplna == KonfiguracjaElfSerwis.nieaktywne ||
				wartosci.EnergiaChlodu == KonfiguracjaElfSerwis.nieaktywne ||
				wartosci.ObjetoscGlowna == KonfiguracjaElfSerwis.nieaktywne ||
				wartosci.ObjetoscDodatkowa1 == KonfiguracjaElfSerwis.nieaktywne ||
				wartosci.ObjetoscDodatkowa2 == KonfiguracjaElfSerwis.nieaktywne ||
				wartosci.ObjetoscDodatkowa3 == KonfiguracjaElfSerwis.nieaktywne ||
				wartosci.ObjetoscDodatkowa4 == KonfiguracjaElfSerwis.nieaktywne ||
				wartosci.ObjetoscChlodu == KonfiguracjaElfSerwis.nieaktywne)
			{
				checkBoxZerujWszystkie.Enabled = false;
				if (wartosci.EnergiaCieplna == KonfiguracjaElfSerwis.nieaktywne)
				{
					textBoxEnergia.Enabled = false;
					checkBoxEnergia.Enabled = false;
				}
				if (wartosci.EnergiaChlodu == KonfiguracjaElfSerwis.nieaktywne)
				{
					textBoxEnergiaChlod.Enabled = false;
					checkBoxEnergiaChlodu.Enabled = false;
				}
				if (wartosci.ObjetoscGlowna == KonfiguracjaElfSerwis.nieaktywne)
				{
					textBoxObjetoscGlowna.Enabled = false;
					checkBoxObjGl.Enabled = false;
				}
				if (wartosci.ObjetoscDodatkowa1 == KonfiguracjaElfSerwis.nieaktywne)
				{
					textBoxObj1.Enabled = false;
					checkBoxObj1.Enabled = false;
				}
				if (wartosci.ObjetoscDodatkowa2 == KonfiguracjaElfSerwis.nieaktywne)
				{
					textBoxObj2.Enabled = false;
					checkBoxObj2.Enabled = false;
				}
				if (wartosci.ObjetoscDodatkowa3 == KonfiguracjaElfSerwis.nieaktywne)
				{
					textBoxObj3.Enabled = false;
					checkBoxObj3.Enabled = false;
				}
				if (wartosci.ObjetoscDodatkowa4 == KonfiguracjaElfSerwis.nieaktywne)
				{
					textBoxObj4.Enabled = false;
					checkBoxObj4.Enabled = false;
				}
				if (wartosci.ObjetoscChlodu == KonfiguracjaElfSerwis.nieaktywne)
				{
					textBoxObjetoscChlod.Enabled = false;
					checkBoxObjetoscChlodu.Enabled = false;
				}
			}
		}
		#endregion

		#region Metody

		/// <summary>
		/// Budowa sprzętu obsługuje energię i objętość chłodu
		/// </summary>
		private bool czyObslugujeChlod()
		{
			// The library writes one byte into each array.
			byte [] vM = new byte[1];
			byte [] vm = new byte[1];

			// On failure the error is shown and cooling is treated as unsupported; this reads
			// _res, so it must run after Load assigns it.
			if (libElfVersionNrRecv(vM, vm) != 0)
			{
				MessageBox.Show(_res.GetString("msgOdczytBlad") + "\n" + ElfVirtual.OstatniBladBiblioteki,
					_res.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			// Cooling is supported from 1.16 or any first byte above 1: 1.15 gives false, 1.16
			// true, 2.0 true.
			if (vM[0] > 1 || vm[0] >= 16)
				return true;

			return false;
		}

		/// <summary>
		/// Disposes the designer container that holds toolTip1 before the base form cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout. Both energy boxes share the energy handlers, and cooling labels start
		/// disabled. button1 is the AcceptButton and button2 the CancelButton with DialogResult
		/// Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxEnergia = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.textBoxObjetoscGlowna = new System.Windows.Forms.TextBox();
			this.textBoxObj1 = new System.Windows.Forms.TextBox();
			this.textBoxObj2 = new System.Windows.Forms.TextBox();
			this.textBoxObj3 = new System.Windows.Forms.TextBox();
			this.textBoxObj4 = new System.Windows.Forms.TextBox();
			this.checkBoxEnergia = new System.Windows.Forms.CheckBox();
			this.checkBoxObjGl = new System.Windows.Forms.CheckBox();
			this.checkBoxObj1 = new System.Windows.Forms.CheckBox();
			this.checkBoxObj2 = new System.Windows.Forms.CheckBox();
			this.checkBoxObj3 = new System.Windows.Forms.CheckBox();
			this.checkBoxObj4 = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.textBoxObjetoscChlod = new System.Windows.Forms.TextBox();
			this.textBoxEnergiaChlod = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.checkBoxZerujWszystkie = new System.Windows.Forms.CheckBox();
			this.labelJednostkaChlodu = new System.Windows.Forms.Label();
			this.lJednCiepla = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.checkBoxObjetoscChlodu = new System.Windows.Forms.CheckBox();
			this.checkBoxEnergiaChlodu = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(15, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(114, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Energia cieplna*:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxEnergia
			// 
			this.textBoxEnergia.Location = new System.Drawing.Point(135, 13);
			this.textBoxEnergia.Name = "textBoxEnergia";
			this.textBoxEnergia.Size = new System.Drawing.Size(100, 20);
			this.textBoxEnergia.TabIndex = 1;
			this.textBoxEnergia.TextChanged += new System.EventHandler(this.textBoxEnergia_TextChanged);
			this.textBoxEnergia.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxEnergia_KeyPress);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(15, 38);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(114, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Objętość główna:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(12, 107);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(117, 13);
			this.label3.TabIndex = 3;
			this.label3.Text = "Objętośc dodatkowa 1:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(12, 129);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(117, 13);
			this.label4.TabIndex = 4;
			this.label4.Text = "Objętość dodatkowa 2:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(12, 151);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(117, 13);
			this.label5.TabIndex = 5;
			this.label5.Text = "Objętość dodatkowa 3:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(12, 174);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(117, 13);
			this.label6.TabIndex = 6;
			this.label6.Text = "Objętość dodatkowa 4:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxObjetoscGlowna
			// 
			this.textBoxObjetoscGlowna.Location = new System.Drawing.Point(135, 35);
			this.textBoxObjetoscGlowna.Name = "textBoxObjetoscGlowna";
			this.textBoxObjetoscGlowna.Size = new System.Drawing.Size(100, 20);
			this.textBoxObjetoscGlowna.TabIndex = 7;
			this.textBoxObjetoscGlowna.TextChanged += new System.EventHandler(this.textBoxObjetoscGlowna_TextChanged);
			this.textBoxObjetoscGlowna.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxObjetoscGlowna_KeyPress);
			// 
			// textBoxObj1
			// 
			this.textBoxObj1.Location = new System.Drawing.Point(135, 104);
			this.textBoxObj1.Name = "textBoxObj1";
			this.textBoxObj1.Size = new System.Drawing.Size(100, 20);
			this.textBoxObj1.TabIndex = 8;
			this.textBoxObj1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxObj1_KeyPress);
			// 
			// textBoxObj2
			// 
			this.textBoxObj2.Location = new System.Drawing.Point(135, 126);
			this.textBoxObj2.Name = "textBoxObj2";
			this.textBoxObj2.Size = new System.Drawing.Size(100, 20);
			this.textBoxObj2.TabIndex = 9;
			this.textBoxObj2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxObj2_KeyPress);
			// 
			// textBoxObj3
			// 
			this.textBoxObj3.Location = new System.Drawing.Point(135, 148);
			this.textBoxObj3.Name = "textBoxObj3";
			this.textBoxObj3.Size = new System.Drawing.Size(100, 20);
			this.textBoxObj3.TabIndex = 10;
			this.textBoxObj3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxObj3_KeyPress);
			// 
			// textBoxObj4
			// 
			this.textBoxObj4.Location = new System.Drawing.Point(135, 171);
			this.textBoxObj4.Name = "textBoxObj4";
			this.textBoxObj4.Size = new System.Drawing.Size(100, 20);
			this.textBoxObj4.TabIndex = 11;
			this.textBoxObj4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxObj4_KeyPress);
			// 
			// checkBoxEnergia
			// 
			this.checkBoxEnergia.AutoSize = true;
			this.checkBoxEnergia.Location = new System.Drawing.Point(302, 16);
			this.checkBoxEnergia.Name = "checkBoxEnergia";
			this.checkBoxEnergia.Size = new System.Drawing.Size(15, 14);
			this.checkBoxEnergia.TabIndex = 14;
			this.checkBoxEnergia.UseVisualStyleBackColor = true;
			// 
			// checkBoxObjGl
			// 
			this.checkBoxObjGl.AutoSize = true;
			this.checkBoxObjGl.Location = new System.Drawing.Point(302, 38);
			this.checkBoxObjGl.Name = "checkBoxObjGl";
			this.checkBoxObjGl.Size = new System.Drawing.Size(15, 14);
			this.checkBoxObjGl.TabIndex = 15;
			this.checkBoxObjGl.UseVisualStyleBackColor = true;
			// 
			// checkBoxObj1
			// 
			this.checkBoxObj1.AutoSize = true;
			this.checkBoxObj1.Location = new System.Drawing.Point(302, 107);
			this.checkBoxObj1.Name = "checkBoxObj1";
			this.checkBoxObj1.Size = new System.Drawing.Size(15, 14);
			this.checkBoxObj1.TabIndex = 16;
			this.checkBoxObj1.UseVisualStyleBackColor = true;
			// 
			// checkBoxObj2
			// 
			this.checkBoxObj2.AutoSize = true;
			this.checkBoxObj2.Location = new System.Drawing.Point(302, 129);
			this.checkBoxObj2.Name = "checkBoxObj2";
			this.checkBoxObj2.Size = new System.Drawing.Size(15, 14);
			this.checkBoxObj2.TabIndex = 17;
			this.checkBoxObj2.UseVisualStyleBackColor = true;
			// 
			// checkBoxObj3
			// 
			this.checkBoxObj3.AutoSize = true;
			this.checkBoxObj3.Location = new System.Drawing.Point(302, 151);
			this.checkBoxObj3.Name = "checkBoxObj3";
			this.checkBoxObj3.Size = new System.Drawing.Size(15, 14);
			this.checkBoxObj3.TabIndex = 18;
			this.checkBoxObj3.UseVisualStyleBackColor = true;
			// 
			// checkBoxObj4
			// 
			this.checkBoxObj4.AutoSize = true;
			this.checkBoxObj4.Location = new System.Drawing.Point(302, 174);
			this.checkBoxObj4.Name = "checkBoxObj4";
			this.checkBoxObj4.Size = new System.Drawing.Size(15, 14);
			this.checkBoxObj4.TabIndex = 19;
			this.checkBoxObj4.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.textBoxObjetoscChlod);
			this.groupBox1.Controls.Add(this.textBoxEnergiaChlod);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.checkBoxZerujWszystkie);
			this.groupBox1.Controls.Add(this.labelJednostkaChlodu);
			this.groupBox1.Controls.Add(this.lJednCiepla);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.label15);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.textBoxEnergia);
			this.groupBox1.Controls.Add(this.checkBoxObj4);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.checkBoxObj3);
			this.groupBox1.Controls.Add(this.label14);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.checkBoxObj2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.checkBoxObj1);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.checkBoxObjGl);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.checkBoxObjetoscChlodu);
			this.groupBox1.Controls.Add(this.checkBoxEnergiaChlodu);
			this.groupBox1.Controls.Add(this.checkBoxEnergia);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.textBoxObjetoscGlowna);
			this.groupBox1.Controls.Add(this.textBoxObj1);
			this.groupBox1.Controls.Add(this.textBoxObj4);
			this.groupBox1.Controls.Add(this.textBoxObj2);
			this.groupBox1.Controls.Add(this.textBoxObj3);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(329, 237);
			this.groupBox1.TabIndex = 20;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Ustaw wartości początkowe:";
			this.toolTip1.SetToolTip(this.groupBox1, "Ustaw wartości początkowe dla licznika");
			// 
			// textBoxObjetoscChlod
			// 
			this.textBoxObjetoscChlod.Enabled = true;
			this.textBoxObjetoscChlod.Location = new System.Drawing.Point(135, 81);
			this.textBoxObjetoscChlod.Name = "textBoxObjetoscChlod";
			this.textBoxObjetoscChlod.Size = new System.Drawing.Size(100, 20);
			this.textBoxObjetoscChlod.TabIndex = 30;
			this.textBoxObjetoscChlod.TextChanged += new System.EventHandler(this.textBoxObjetoscChlod_TextChanged);
			this.textBoxObjetoscChlod.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxObjetoscChlod_KeyPress);
			// 
			// textBoxEnergiaChlod
			// 
			this.textBoxEnergiaChlod.Enabled = true;
			this.textBoxEnergiaChlod.Location = new System.Drawing.Point(135, 58);
			this.textBoxEnergiaChlod.Name = "textBoxEnergiaChlod";
			this.textBoxEnergiaChlod.Size = new System.Drawing.Size(100, 20);
			this.textBoxEnergiaChlod.TabIndex = 29;
			this.textBoxEnergiaChlod.TextChanged += new System.EventHandler(this.textBoxEnergia_TextChanged);
			this.textBoxEnergiaChlod.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxEnergia_KeyPress);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(12, 216);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(263, 13);
			this.label7.TabIndex = 28;
			this.label7.Text = "* Zapis wymaga zworki";
			// 
			// checkBoxZerujWszystkie
			// 
			this.checkBoxZerujWszystkie.Location = new System.Drawing.Point(45, 193);
			this.checkBoxZerujWszystkie.Name = "checkBoxZerujWszystkie";
			this.checkBoxZerujWszystkie.Size = new System.Drawing.Size(248, 20);
			this.checkBoxZerujWszystkie.TabIndex = 27;
			this.checkBoxZerujWszystkie.Text = "Zeruj wszystkie wartości początkowe*";
			this.checkBoxZerujWszystkie.UseVisualStyleBackColor = true;
			this.checkBoxZerujWszystkie.CheckedChanged += new System.EventHandler(this.checkBoxZerujWszystkie_CheckedChanged);
			// 
			// labelJednostkaChlodu
			// 
			this.labelJednostkaChlodu.Enabled = false;
			this.labelJednostkaChlodu.Location = new System.Drawing.Point(239, 61);
			this.labelJednostkaChlodu.Name = "labelJednostkaChlodu";
			this.labelJednostkaChlodu.Size = new System.Drawing.Size(57, 13);
			this.labelJednostkaChlodu.TabIndex = 26;
			this.labelJednostkaChlodu.Text = "kWh";
			// 
			// lJednCiepla
			// 
			this.lJednCiepla.Location = new System.Drawing.Point(239, 16);
			this.lJednCiepla.Name = "lJednCiepla";
			this.lJednCiepla.Size = new System.Drawing.Size(57, 13);
			this.lJednCiepla.TabIndex = 26;
			this.lJednCiepla.Text = "kWh";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(239, 174);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(9, 13);
			this.label12.TabIndex = 25;
			this.label12.Text = "l";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(239, 151);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(9, 13);
			this.label11.TabIndex = 24;
			this.label11.Text = "l";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(239, 129);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(9, 13);
			this.label10.TabIndex = 23;
			this.label10.Text = "l";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(239, 107);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(9, 13);
			this.label9.TabIndex = 22;
			this.label9.Text = "l";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Enabled = false;
			this.label15.Location = new System.Drawing.Point(239, 84);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(21, 13);
			this.label15.TabIndex = 21;
			this.label15.Text = "m3";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(239, 38);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(21, 13);
			this.label8.TabIndex = 21;
			this.label8.Text = "m3";
			// 
			// label14
			// 
			this.label14.Enabled = false;
			this.label14.Location = new System.Drawing.Point(15, 84);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(114, 13);
			this.label14.TabIndex = 2;
			this.label14.Text = "Objętość chłodu*";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label13
			// 
			this.label13.Enabled = false;
			this.label13.Location = new System.Drawing.Point(15, 61);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(114, 13);
			this.label13.TabIndex = 2;
			this.label13.Text = "Energia chłodu*";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// checkBoxObjetoscChlodu
			// 
			this.checkBoxObjetoscChlodu.AutoSize = true;
			this.checkBoxObjetoscChlodu.Enabled = true;
			this.checkBoxObjetoscChlodu.Location = new System.Drawing.Point(302, 84);
			this.checkBoxObjetoscChlodu.Name = "checkBoxObjetoscChlodu";
			this.checkBoxObjetoscChlodu.Size = new System.Drawing.Size(15, 14);
			this.checkBoxObjetoscChlodu.TabIndex = 14;
			this.checkBoxObjetoscChlodu.UseVisualStyleBackColor = true;
			// 
			// checkBoxEnergiaChlodu
			// 
			this.checkBoxEnergiaChlodu.AutoSize = true;
			this.checkBoxEnergiaChlodu.Enabled = true;
			this.checkBoxEnergiaChlodu.Location = new System.Drawing.Point(302, 61);
			this.checkBoxEnergiaChlodu.Name = "checkBoxEnergiaChlodu";
			this.checkBoxEnergiaChlodu.Size = new System.Drawing.Size(15, 14);
			this.checkBoxEnergiaChlodu.TabIndex = 14;
			this.checkBoxEnergiaChlodu.UseVisualStyleBackColor = true;
			// 
			// button1
			// 
			this.button1.Image = ElfSerwisRes.zapis16;
			this.button1.Location = new System.Drawing.Point(100, 255);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(70, 24);
			this.button1.TabIndex = 12;
			this.toolTip1.SetToolTip(this.button1, "Zapisz podane wartości początkowe do licznika");
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Image = ElfSerwisRes.cancel16;
			this.button2.Location = new System.Drawing.Point(174, 255);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(70, 24);
			this.button2.TabIndex = 13;
			this.toolTip1.SetToolTip(this.button2, "Anuluj");
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// formWartosciPocz
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(353, 287);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "formWartosciPocz";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ElfSerwis - Wartości początkowe";
			this.Load += new System.EventHandler(this.formWartosciPocz_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		#region Zdarzenia

		private void button1_Click(object sender, System.EventArgs e)
		{
			int ret;
			string bladBib;
			bool bCzyCos = false;

			// Receives segment data when a heat unit has to be asked from the meter; only element
			// 7 is read.
			int [] segments = new int[9];
			
			iVal = new int[] 
				{
					-1, //energia cieplna
					-1, //objetosc glowna
					-1, //objetosc dodatkowa 1
					-1,
					-1,
					-1, //dodatkowa 2
					-1,
					-1,
					-1, //dodatkowa 3
					-1,
					-1,
					-1, //dodatkowa 4
					-1,
					-1,
					-1, //objetosc chlodu
					-1 //energia chlodu
				};

			// Wait cursor for the device calls; it is restored after the send or in the catch.
			cur = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				// Zero-all ignores the checkboxes: every slot becomes 0 and the boxes show "0".
				if (checkBoxZerujWszystkie.Checked)
				{
					for (int j = 0; j < iVal.Length; j++)
					{
						iVal[j] = 0;
					}
					textBoxEnergia.Text = "0";
					textBoxEnergiaChlod.Text = "0";
					textBoxObjetoscChlod.Text = "0";
					textBoxObjetoscGlowna.Text = "0";
					textBoxObj1.Text = "0";
					textBoxObj2.Text = "0";
					textBoxObj3.Text = "0";
					textBoxObj4.Text = "0";
				}
				else
				{
					// Each ticked field is converted and then unticked, so after the send only
					// fields the meter rejected get ticked again.
					if (checkBoxEnergia.Checked)
					{
						//non-EU values - GJ i Gcal
						if (lJednCiepla.Text.Equals("GJ") || lJednCiepla.Text.Equals("Gcal"))
							iVal[0] = (int)(Convert.ToDecimal(textBoxEnergia.Text) * 1000);
						//EU values - kWh
						else if (lJednCiepla.Text.Equals("kWh"))
							iVal[0] = (int)(Convert.ToDecimal(textBoxEnergia.Text) * 10);
						//Pytamy licznik o jednostke
						else
						{
							// The unit label holds none of the known units, so the meter is asked;
							// any failure stops the click before anything is sent.
							if (libElfSegmentRecv(segments, null, null, null) != 0)
							{
								string komunikat = ElfVirtual.OstatniBladBiblioteki;

								MessageBox.Show(_res.GetString("formWartosciPoczJednCiepla") + "\r\n" + komunikat, _res.GetString("formWartosciPocz"));
								return;
							}
							// Code 0 means kWh scaled by 10, 1 GJ and 2 Gcal scaled by 1000: 12,3
							// kWh gives 123 and 1,234 GJ gives 1234. The label is updated so later
							// clicks skip the query.
							if (segments[7] == 0)
							{
								iVal[0] = (int)(Convert.ToDecimal(textBoxEnergia.Text) * 10);
								lJednCiepla.Text = "kWh";
							}
							//1 - GJ, 2 - Gcal
							else if (segments[7] == 1 || segments[7] == 2)
							{
								iVal[0] = (int)(Convert.ToDecimal(textBoxEnergia.Text) * 1000);
								lJednCiepla.Text = segments[7] == 1 ? "GJ" : "Gcal";
							}
							else
							{
								// Any other unit code stops the click before anything is sent.
								MessageBox.Show(_res.GetString("formwartosciPoczJednCieplaBlad"), _res.GetString("formWartosciPocz"));
								return;
							}
						}

						checkBoxEnergia.Checked = false;
						bCzyCos = true;
					}
					// Same unit logic as heat energy, into slot 15, using the cooling unit label.
					if (checkBoxEnergiaChlodu.Checked)
					{
						//non-EU values - GJ i Gcal
						if (labelJednostkaChlodu.Text.Equals("GJ") || labelJednostkaChlodu.Text.Equals("Gcal"))
							iVal[15] = (int)(Convert.ToDecimal(textBoxEnergiaChlod.Text) * 1000);
						//EU values - kWh
						else if (labelJednostkaChlodu.Text.Equals("kWh"))
							iVal[15] = (int)(Convert.ToDecimal(textBoxEnergiaChlod.Text) * 10);
						//Pytamy licznik o jednostke
						else
						{
							if (libElfSegmentRecv(segments, null, null, null) != 0)
							{
								string komunikat = ElfVirtual.OstatniBladBiblioteki;

								MessageBox.Show(_res.GetString("formWartosciPoczJednCiepla") + "\r\n" + komunikat, _res.GetString("formWartosciPocz"));
								return;
							}
							if (segments[7] == 0)
							{
								iVal[15] = (int)(Convert.ToDecimal(textBoxEnergiaChlod.Text) * 10);
								labelJednostkaChlodu.Text = "kWh";
							}
							//1 - GJ, 2 - Gcal
							else if (segments[7] == 1 || segments[7] == 2)
							{
								iVal[15] = (int)(Convert.ToDecimal(textBoxEnergiaChlod.Text) * 1000);
								labelJednostkaChlodu.Text = segments[7] == 1 ? "GJ" : "Gcal";
							}
							else
							{
								MessageBox.Show(_res.GetString("formwartosciPoczJednCieplaBlad"), _res.GetString("formWartosciPocz"));
								return;
							}
						}

						checkBoxEnergiaChlodu.Checked = false;
						bCzyCos = true;
					}

					if (checkBoxObjGl.Checked)
					{
						// Main volume times 1000, truncated by the cast: 1,5 gives 1500.
						iVal[1] = checked((int)(Convert.ToDouble(textBoxObjetoscGlowna.Text) * 1000));
						checkBoxObjGl.Checked = false;
						bCzyCos = true;
					}

					// Splits the text at the comma. The digits after it go to slot 2 as typed ("5"
					// gives 5). The integer part is cut to its last nine digits for slot 3, with
					// any leading digits in slot 4. "12345678901,5" gives 5, 345678901 and 12.
					if (checkBoxObj1.Checked)
					{
						i = textBoxObj1.Text.IndexOf(',');
						if (i > -1)
						{
							iVal[2] = int.Parse(textBoxObj1.Text.Substring(i + 1));
						}
						else
						{
							// Without a comma at most the first 11 characters are used as the
							// integer part and the fraction slot is 0.
							i = (textBoxObj1.TextLength > 11) ? 11 : textBoxObj1.TextLength;
							iVal[2] = 0;
						}
						bladBib = textBoxObj1.Text.Substring(0, i);
						if (bladBib.Length > 9)
						{
							iVal[4] = int.Parse(bladBib.Substring(0, bladBib.Length - 9));
							iVal[3] = int.Parse(bladBib.Substring(bladBib.Length - 9));
						}
						else
						{
							iVal[4] = 0;
							iVal[3] = int.Parse(bladBib);
						}
						checkBoxObj1.Checked = false;
						bCzyCos = true;
					}
					// Same split as extra volume 1, into slots 5 (fraction), 6 (low) and 7 (high).
					if (checkBoxObj2.Checked)
					{
						i = textBoxObj2.Text.IndexOf(',');
						if (i > -1)
						{
							iVal[5] = int.Parse(textBoxObj2.Text.Substring(i + 1));
						}
						else
						{
							i = (textBoxObj2.TextLength > 11) ? 11 : textBoxObj2.TextLength;
							iVal[5] = 0;
						}
						bladBib = textBoxObj2.Text.Substring(0, i);
						if (bladBib.Length > 9)
						{
							iVal[7] = int.Parse(bladBib.Substring(0, bladBib.Length - 9));
							iVal[6] = int.Parse(bladBib.Substring(bladBib.Length - 9));
						}
						else
						{
							iVal[7] = 0;
							iVal[6] = int.Parse(bladBib);
						}
						checkBoxObj2.Checked = false;
						bCzyCos = true;
					}
					// Same split, into slots 8, 9 and 10.
					if (checkBoxObj3.Checked)
					{
						i = textBoxObj3.Text.IndexOf(',');
						if (i > -1)
						{
							iVal[8] = int.Parse(textBoxObj3.Text.Substring(i + 1));
						}
						else
						{
							i = (textBoxObj3.TextLength > 11) ? 11 : textBoxObj3.TextLength;
							iVal[8] = 0;
						}
						bladBib = textBoxObj3.Text.Substring(0, i);
						if (bladBib.Length > 9)
						{
							iVal[10] = int.Parse(bladBib.Substring(0, bladBib.Length - 9));
							iVal[9] = int.Parse(bladBib.Substring(bladBib.Length - 9));
						}
						else
						{
							iVal[10] = 0;
							iVal[9] = int.Parse(bladBib);
						}
						checkBoxObj3.Checked = false;
						bCzyCos = true;
					}
					// Same split, into slots 11, 12 and 13.
					if (checkBoxObj4.Checked)
					{
						i = textBoxObj4.Text.IndexOf(',');
						if (i > -1)
						{
							iVal[11] = int.Parse(textBoxObj4.Text.Substring(i + 1));
						}
						else
						{
							i = (textBoxObj4.TextLength > 11) ? 11 : textBoxObj4.TextLength;
							iVal[11] = 0;
						}
						bladBib = textBoxObj4.Text.Substring(0, i);
						if (bladBib.Length > 9)
						{
							iVal[13] = int.Parse(bladBib.Substring(0, bladBib.Length - 9));
							iVal[12] = int.Parse(bladBib.Substring(bladBib.Length - 9));
						}
						else
						{
							iVal[13] = 0;
							iVal[12] = int.Parse(bladBib);
						}
						checkBoxObj4.Checked = false;
						bCzyCos = true;
					}

					if (checkBoxObjetoscChlodu.Checked)
					{
						// Cooling volume times 1000 into slot 14, like the main volume.
						iVal[14] = checked((int)(Convert.ToDouble(textBoxObjetoscChlod.Text) * 1000));
						checkBoxObjetoscChlodu.Checked = false;
						bCzyCos = true;
					}


					// With nothing ticked, a message is shown and nothing is sent.
					if (!bCzyCos)
					{
						MessageBox.Show(_res.GetString("formWartosciPoczBrak"), _res.GetString("formWartosciPocz"));
						return;
					}
				}

				// All parsing happens before this call, so a parse exception sends nothing.
				ret = libElfStartValueSend(iVal);
				Cursor.Current = cur;
				if (ret != 0)
				{
					// Mask bits do not follow slot order: 0x01 heat energy, 0x02 main volume,
					// 0x04-0x20 extra volumes 1-4, 0x40 cooling volume, 0x80 cooling energy. For
					// example 0x05 re-ticks heat energy and extra volume 1.
					if ((ret & 0x01) != 0) 
						checkBoxEnergia.Checked = true;
					if ((ret & 0x02) != 0) 
						checkBoxObjGl.Checked = true;
					if ((ret & 0x04) != 0) 
						checkBoxObj1.Checked = true;
					if ((ret & 0x08) != 0) 
						checkBoxObj2.Checked = true;
					if ((ret & 0x10) != 0) 
						checkBoxObj3.Checked = true;
					if ((ret & 0x20) != 0) 
						checkBoxObj4.Checked = true;
					if ((ret & 0x40) != 0) 
						checkBoxObjetoscChlodu.Checked = true;
					if ((ret & 0x80) != 0)
						checkBoxEnergiaChlodu.Checked = true;

					bladBib = ElfVirtual.OstatniBladBiblioteki;
					MessageBox.Show(bladBib, _res.GetString("formWartosciPocz"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
					MessageBox.Show(_res.GetString("msgZapisSukces"), _res.GetString("formWartosciPocz"));
			}
			catch(Exception ex)
			{
				// FormatException or OverflowException from the conversions lands here with the
				// cursor restored.
				Cursor.Current = cur;
				MessageBox.Show(ex.Message, _res.GetString("formWartosciPocz"));
			}
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void textBoxEnergia_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Shared by both energy boxes, so the box is taken from sender.
			textBox_KeyPress_Control4B((TextBox)sender, e);
		}

		/// <summary>
		/// Filter for extra volumes. Accepts digits, control keys and one comma, with at most 11
		/// integer digits and 9 after the comma. Typing over a selection skips the length limits.
		/// </summary>
		private void textBox_KeyPress_Control9B(TextBox textBox, System.Windows.Forms.KeyPressEventArgs e)
		{
			//Keypress tylko na cyfry oraz przecinek
			if (!Char.IsDigit(e.KeyChar))
				if (!Char.IsControl(e.KeyChar))
					if (e.KeyChar != ',' || textBox.Text.IndexOf(',') != -1)
						e.Handled = true;

			//jezeli przecinek jest na miejscu 11-ym lub dalej, a kursor przed nim,
			//lub wpisano 11 znakow bez przecinka, to mozna wpisac TYLKO przecinek lub cofanie
			i = textBox.Text.IndexOf(',');
			// With 11 or more integer digits only a comma or a control key passes: "12345678901"
			// blocks further digits but allows a comma.
			if ((i >= 11 && textBox.SelectionStart <= i) || 
				(i == -1 && textBox.TextLength >= 11))
				if (e.KeyChar != ',' && textBox.SelectionLength <= 0 && !Char.IsControl(e.KeyChar))
					e.Handled = true;

			//jezeli kursor jest za przecinkiem i po przecinku jest juz 9 cyfr,
			//nie mozna wpisac wiecej
			if (i > -1)
				if (textBox.SelectionStart > i && textBox.Text.Substring(i).Length > 9 &&
					textBox.SelectionLength <= 0 &&
					!Char.IsControl(e.KeyChar))
					e.Handled = true;
			
			// Blocks a comma typed past position 11, which would leave more than 11 digits before
			// it.
			if (i == -1)
				if (textBox.TextLength >= 11 && textBox.SelectionStart > 11 &&
					e.KeyChar == ',')
					e.Handled = true;
		}

		/// <summary>
		/// Filter for energy and main or cooling volume. Accepts digits, control keys and one
		/// comma, with at most 7 characters before the comma; the fraction has no length limit
		/// here.
		/// </summary>
		private void textBox_KeyPress_Control4B(TextBox textBox, System.Windows.Forms.KeyPressEventArgs e)
		{
			//Keypress tylko na cyfry oraz przecinek
			i = textBox.Text.IndexOf(',');
			if (!Char.IsDigit(e.KeyChar))
				if (!Char.IsControl(e.KeyChar))
					if (e.KeyChar != ',' || i != -1)
						e.Handled = true;

			//bez przecinka mozna wpisac najwyzej 7 znakow, potem tylko przecinek lub cofanie
			if (i == -1)
				if (textBox.TextLength >= 7)
					if (!(e.KeyChar == ',') && textBox.SelectionLength <= 0 && !Char.IsControl(e.KeyChar))
						e.Handled = true;

			//jezeli przecinek jest na miejscu 7-ym lub dalej, a kursor przed nim,
			//to mozna wpisac TYLKO cofanie
			if (i >= 7 && textBox.SelectionStart <= 7)
				if (!Char.IsControl(e.KeyChar) && textBox.SelectionLength <= 0)
					e.Handled = true;
			
			// A comma typed after position 7 is refused, so the integer part never exceeds 7
			// characters.
			if (e.KeyChar.Equals(','))
				if (textBox.SelectionStart > 7)
					e.Handled = true;
		}


		private void textBoxObj1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			textBox_KeyPress_Control9B(textBoxObj1, e);
		}

		private void textBoxObj2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			textBox_KeyPress_Control9B(textBoxObj2, e);
		}

		private void textBoxObj3_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			textBox_KeyPress_Control9B(textBoxObj3, e);
		}

		private void textBoxObj4_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			textBox_KeyPress_Control9B(textBoxObj4, e);
		}

		private void textBoxObjetoscGlowna_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			textBox_KeyPress_Control4B(textBoxObjetoscGlowna, e);
		}

		private void textBoxObjetoscGlowna_TextChanged(object sender, System.EventArgs e)
		{
			SprawdzObjetosc(textBoxObjetoscGlowna, e);
		}

		/// <summary>
		/// Empty text returns without touching button1. Otherwise the value times 1000 must fit in
		/// an int, since 7 integer digits allow up to 9999999000. 2147483,648 gives 2147483648 and
		/// disables button1.
		/// </summary>
		private void SprawdzObjetosc(TextBox textBox, System.EventArgs e)
		{
			if (textBox.TextLength == 0)
				return;
			try
			{
				liczba = (long)((double.Parse(textBox.Text)) * 1000.00);
			}
			catch (Exception eiek)
			{
				MessageBox.Show(eiek.Message, _res.GetString("formWartosciPocz"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			if (liczba > 0x7FFFFFFF)
			{
				MessageBox.Show(_res.GetString("formWartosciPoczObjZakres"), _res.GetString("formWartosciPocz"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				button1.Enabled = false;
				return;
			}
			button1.Enabled = true;
		}

		/// <summary>
		/// Same int check as SprawdzObjetosc for either energy box. It always scales by 1000, also
		/// when the unit is kWh and the send scales by 10.
		/// </summary>
		private void textBoxEnergia_TextChanged(object sender, System.EventArgs e)
		{
			TextBox textbox = (TextBox)sender;

			if (textbox.TextLength == 0)
				return;
			try
			{
				liczba = (long)((double.Parse(textbox.Text)) * 1000.00);
			}
			catch (Exception eiek)
			{
				MessageBox.Show(eiek.Message, _res.GetString("formWartosciPocz"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			if (liczba > 0x7FFFFFFF)
			{
				MessageBox.Show(_res.GetString("formWartosciPoczEnergZakres"), _res.GetString("formWartosciPocz"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				button1.Enabled = false;
				return;
			}
			button1.Enabled = true;
		}

		private void formWartosciPocz_Load(object sender, System.EventArgs e)
		{
			// Both unit labels start from the caller's text. If it is none of kWh, GJ or Gcal,
			// button1_Click asks the meter instead.
			lJednCiepla.Text = jednCieplaStr;
			labelJednostkaChlodu.Text = jednCieplaStr;
			// Assigned before czyObslugujeChlod runs, since that method shows messages through
			// _res on failure.
			_res = Program.ResMgr;
			Text = _res.GetString("program") + " - " + _res.GetString("formWartosciPocz");
			groupBox1.Text = _res.GetString("formWartosciPoczOpis");
			label1.Text = _res.GetString("formWartosciPoczEnerg");
			label2.Text = _res.GetString("formWartosciPoczObj");
			label3.Text = _res.GetString("formWartosciPoczObj1");
			label4.Text = _res.GetString("formWartosciPoczObj2");
			label5.Text = _res.GetString("formWartosciPoczObj3");
			label6.Text = _res.GetString("formWartosciPoczObj4");
			checkBoxZerujWszystkie.Text = _res.GetString("formWartosciPoczZerujWszystkie");
			label7.Text = _res.GetString("formWartosciPoczGwiazdka");
			label13.Text = _res.GetString("formWartosciPoczEnergChlod");
			label14.Text = _res.GetString("formWartosciPoczObjChlod");
			toolTip1.SetToolTip(button1, _res.GetString("formWartosciPoczZapis"));
			toolTip1.SetToolTip(button2, _res.GetString("btnAnuluj"));

			// On devices without cooling support, or when the version read fails, both cooling
			// inputs are disabled.
			obslugaChlodu = czyObslugujeChlod();
			if (!obslugaChlodu)
			{
				textBoxEnergiaChlod.Enabled = false;
				checkBoxEnergiaChlodu.Enabled = false;
				textBoxObjetoscChlod.Enabled = false;
				checkBoxObjetoscChlodu.Enabled = false;
			}
		}

		/// <summary>
		/// While zero-all is ticked every input is disabled, since button1_Click ignores them in
		/// that mode; unticking enables all of them, the cooling ones only when the device
		/// supports cooling.
		/// </summary>
		private void checkBoxZerujWszystkie_CheckedChanged(object sender, System.EventArgs e)
		{
			checkBoxObjetoscChlodu.Enabled = obslugaChlodu && !checkBoxZerujWszystkie.Checked;
			checkBoxEnergiaChlodu.Enabled = obslugaChlodu && !checkBoxZerujWszystkie.Checked;
			checkBoxEnergia.Enabled = !checkBoxZerujWszystkie.Checked;
			checkBoxObjGl.Enabled = !checkBoxZerujWszystkie.Checked;
			checkBoxObj1.Enabled = !checkBoxZerujWszystkie.Checked;
			checkBoxObj2.Enabled = !checkBoxZerujWszystkie.Checked;
			checkBoxObj3.Enabled = !checkBoxZerujWszystkie.Checked;
			checkBoxObj4.Enabled = !checkBoxZerujWszystkie.Checked;
			textBoxEnergia.Enabled = !checkBoxZerujWszystkie.Checked;
			textBoxObjetoscGlowna.Enabled = !checkBoxZerujWszystkie.Checked;
			textBoxObj1.Enabled = !checkBoxZerujWszystkie.Checked;
			textBoxObj2.Enabled = !checkBoxZerujWszystkie.Checked;
			textBoxObj3.Enabled = !checkBoxZerujWszystkie.Checked;
			textBoxObj4.Enabled = !checkBoxZerujWszystkie.Checked;
			textBoxEnergiaChlod.Enabled = obslugaChlodu && !checkBoxZerujWszystkie.Checked;
			textBoxObjetoscChlod.Enabled = obslugaChlodu && !checkBoxZerujWszystkie.Checked;
		}

		private void textBoxObjetoscChlod_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Cooling volume uses the same 7-digit filter as the main volume.
			textBox_KeyPress_Control4B(textBoxObjetoscChlod, e);
		}

		private void textBoxObjetoscChlod_TextChanged(object sender, System.EventArgs e)
		{
			// Cooling volume uses the same int range check as the main volume.
			SprawdzObjetosc(textBoxObjetoscChlod, e);
		}
		#endregion
	}
}
