namespace ElfSerwis
{
    partial class FormDataGodzina
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.buttonOdczyt = new System.Windows.Forms.Button();
            this.buttonZapisz = new System.Windows.Forms.Button();
            this.buttonWyjscie = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxCzasSystemowy = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxAutoSetTimeSummerWinter = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "dd MMMM yyyy      HH:mm";
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(25, 43);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(194, 20);
            this.dateTimePicker1.TabIndex = 0;
            this.toolTip1.SetToolTip(this.dateTimePicker1, "Wybierz datę i godzinę dla licznika");
            // 
            // buttonOdczyt
            // 
            this.buttonOdczyt.Image = ElfSerwisRes.odczyt16;
            this.buttonOdczyt.Location = new System.Drawing.Point(25, 145);
            this.buttonOdczyt.Name = "buttonOdczyt";
            this.buttonOdczyt.Size = new System.Drawing.Size(70, 24);
            this.buttonOdczyt.TabIndex = 1;
            this.toolTip1.SetToolTip(this.buttonOdczyt, "Odczyt daty i godziny z licznika");
            this.buttonOdczyt.UseVisualStyleBackColor = true;
            this.buttonOdczyt.Click += new System.EventHandler(this.buttonOdczyt_Click);
            // 
            // buttonZapisz
            // 
            this.buttonZapisz.Image = ElfSerwisRes.zapis16;
            this.buttonZapisz.Location = new System.Drawing.Point(101, 145);
            this.buttonZapisz.Name = "buttonZapisz";
            this.buttonZapisz.Size = new System.Drawing.Size(70, 24);
            this.buttonZapisz.TabIndex = 2;
            this.toolTip1.SetToolTip(this.buttonZapisz, "Zapisz wybraną datę i godzinę do licznika");
            this.buttonZapisz.UseVisualStyleBackColor = true;
            this.buttonZapisz.Click += new System.EventHandler(this.buttonZapisz_Click);
            // 
            // buttonWyjscie
            // 
            this.buttonWyjscie.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonWyjscie.Image = ElfSerwisRes.cancel16;
            this.buttonWyjscie.Location = new System.Drawing.Point(190, 145);
            this.buttonWyjscie.Name = "buttonWyjscie";
            this.buttonWyjscie.Size = new System.Drawing.Size(70, 24);
            this.buttonWyjscie.TabIndex = 3;
            this.buttonWyjscie.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.buttonWyjscie, "Anuluj");
            this.buttonWyjscie.UseVisualStyleBackColor = true;
            this.buttonWyjscie.Click += new System.EventHandler(this.buttonWyjscie_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(124, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Data i godzina z licznika:";
            // 
            // checkBoxCzasSystemowy
            // 
            this.checkBoxCzasSystemowy.Location = new System.Drawing.Point(25, 69);
            this.checkBoxCzasSystemowy.Name = "checkBoxCzasSystemowy";
            this.checkBoxCzasSystemowy.Size = new System.Drawing.Size(235, 17);
            this.checkBoxCzasSystemowy.TabIndex = 5;
            this.checkBoxCzasSystemowy.Text = "Zapisz czas systemowy";
            this.checkBoxCzasSystemowy.UseVisualStyleBackColor = true;
            this.checkBoxCzasSystemowy.CheckedChanged += new System.EventHandler(this.checkBoxCzasSystemowy_CheckedChanged);
            // 
            // checkBoxAutoSetTimeSummerWinter
            // 
            this.checkBoxAutoSetTimeSummerWinter.Location = new System.Drawing.Point(25, 106);
            this.checkBoxAutoSetTimeSummerWinter.Name = "checkBoxAutoSetTimeSummerWinter";
            this.checkBoxAutoSetTimeSummerWinter.Size = new System.Drawing.Size(235, 24);
            this.checkBoxAutoSetTimeSummerWinter.TabIndex = 6;
            this.checkBoxAutoSetTimeSummerWinter.Text = "Automatyczna zmiana czasu letni/zimowy";
            this.checkBoxAutoSetTimeSummerWinter.UseVisualStyleBackColor = true;
            // 
            // FormDataGodzina
            // 
            this.AcceptButton = this.buttonOdczyt;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonWyjscie;
            this.ClientSize = new System.Drawing.Size(284, 178);
            this.Controls.Add(this.checkBoxAutoSetTimeSummerWinter);
            this.Controls.Add(this.checkBoxCzasSystemowy);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonWyjscie);
            this.Controls.Add(this.buttonZapisz);
            this.Controls.Add(this.buttonOdczyt);
            this.Controls.Add(this.dateTimePicker1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDataGodzina";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Elfserwis - data i godzina";
            this.Load += new System.EventHandler(this.FormDataGodzina_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Button buttonOdczyt;
        private System.Windows.Forms.Button buttonZapisz;
        private System.Windows.Forms.Button buttonWyjscie;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxCzasSystemowy;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox checkBoxAutoSetTimeSummerWinter;
    }
}
