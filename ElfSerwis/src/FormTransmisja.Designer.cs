namespace ElfSerwis
{
    partial class FormTransmisja
    {
        private System.ComponentModel.IContainer components;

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
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxWakeUp = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonUstaw = new System.Windows.Forms.Button();
            this.checkBoxPoWoGaz = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxParzystosc = new System.Windows.Forms.ComboBox();
            this.buttonAnuluj = new System.Windows.Forms.Button();
            this.comboBoxPredkosc = new System.Windows.Forms.ComboBox();
            this.textBoxAddress = new System.Windows.Forms.TextBox();
            this.textBoxPortCom = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label5 = new System.Windows.Forms.Label();
            this.maskedTextBoxTimeOut = new System.Windows.Forms.MaskedTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.maskedTextBoxInterwal = new System.Windows.Forms.MaskedTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.radioButtonPortCom = new System.Windows.Forms.RadioButton();
            this.radioButtonTcpip = new System.Windows.Forms.RadioButton();
            this.labelAdresIP = new System.Windows.Forms.Label();
            this.labelPort = new System.Windows.Forms.Label();
            this.maskedTextBoxPortIP = new System.Windows.Forms.MaskedTextBox();
            this.groupBoxKomunikacja = new System.Windows.Forms.GroupBox();
            this.checkBoxSzyfrowanie = new System.Windows.Forms.CheckBox();
            this.checkBoxWeryfikacja = new System.Windows.Forms.CheckBox();
            this.textBoxAdresIP = new System.Windows.Forms.TextBox();
            this.groupBoxKomunikacja.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(27, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(129, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Port szeregowy:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // checkBoxWakeUp
            // 
            this.checkBoxWakeUp.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxWakeUp.Location = new System.Drawing.Point(60, 384);
            this.checkBoxWakeUp.Name = "checkBoxWakeUp";
            this.checkBoxWakeUp.Size = new System.Drawing.Size(149, 17);
            this.checkBoxWakeUp.TabIndex = 2;
            this.checkBoxWakeUp.Text = "Budzenie urządzenia";
            this.checkBoxWakeUp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxWakeUp.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(27, 239);
            this.label2.Name = "label2";
            this.label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label2.Size = new System.Drawing.Size(129, 17);
            this.label2.TabIndex = 4;
            this.label2.Text = "Nr sieciowy:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonUstaw
            // 
            this.buttonUstaw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonUstaw.Image = ElfSerwisRes.zapis16;
            this.buttonUstaw.Location = new System.Drawing.Point(77, 467);
            this.buttonUstaw.Name = "buttonUstaw";
            this.buttonUstaw.Size = new System.Drawing.Size(70, 24);
            this.buttonUstaw.TabIndex = 5;
            this.toolTip1.SetToolTip(this.buttonUstaw, "Zapisz ustawienia programu");
            this.buttonUstaw.UseVisualStyleBackColor = true;
            this.buttonUstaw.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkBoxPoWoGaz
            // 
            this.checkBoxPoWoGaz.AutoSize = true;
            this.checkBoxPoWoGaz.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxPoWoGaz.Location = new System.Drawing.Point(134, 361);
            this.checkBoxPoWoGaz.Name = "checkBoxPoWoGaz";
            this.checkBoxPoWoGaz.Size = new System.Drawing.Size(75, 17);
            this.checkBoxPoWoGaz.TabIndex = 7;
            this.checkBoxPoWoGaz.Text = "PoWoGaz";
            this.checkBoxPoWoGaz.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxPoWoGaz.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(18, 68);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(126, 20);
            this.label3.TabIndex = 8;
            this.label3.Text = "Prędkość UART:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(21, 92);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(123, 17);
            this.label4.TabIndex = 10;
            this.label4.Text = "Parzystość:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxParzystosc
            // 
            this.comboBoxParzystosc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxParzystosc.Enabled = false;
            this.comboBoxParzystosc.FormattingEnabled = true;
            this.comboBoxParzystosc.Location = new System.Drawing.Point(146, 91);
            this.comboBoxParzystosc.Name = "comboBoxParzystosc";
            this.comboBoxParzystosc.Size = new System.Drawing.Size(88, 21);
            this.comboBoxParzystosc.TabIndex = 11;
            this.toolTip1.SetToolTip(this.comboBoxParzystosc, "Wybierz parzystość portu szeregowego");
            // 
            // buttonAnuluj
            // 
            this.buttonAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAnuluj.Image = ElfSerwisRes.cancel16;
            this.buttonAnuluj.Location = new System.Drawing.Point(153, 467);
            this.buttonAnuluj.Name = "buttonAnuluj";
            this.buttonAnuluj.Size = new System.Drawing.Size(70, 24);
            this.buttonAnuluj.TabIndex = 12;
            this.toolTip1.SetToolTip(this.buttonAnuluj, "Anuluj");
            this.buttonAnuluj.UseVisualStyleBackColor = true;
            this.buttonAnuluj.Click += new System.EventHandler(this.buttonAnuluj_Click);
            // 
            // comboBoxPredkosc
            // 
            this.comboBoxPredkosc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPredkosc.FormattingEnabled = true;
            this.comboBoxPredkosc.Location = new System.Drawing.Point(146, 68);
            this.comboBoxPredkosc.Name = "comboBoxPredkosc";
            this.comboBoxPredkosc.Size = new System.Drawing.Size(88, 21);
            this.comboBoxPredkosc.TabIndex = 9;
            this.toolTip1.SetToolTip(this.comboBoxPredkosc, "Wybierz prędkość portu szeregowego");
            // 
            // textBoxAddress
            // 
            this.textBoxAddress.Location = new System.Drawing.Point(158, 238);
            this.textBoxAddress.MaxLength = 3;
            this.textBoxAddress.Name = "textBoxAddress";
            this.textBoxAddress.Size = new System.Drawing.Size(51, 20);
            this.textBoxAddress.TabIndex = 3;
            this.textBoxAddress.Text = "1";
            this.textBoxAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxAddress_KeyPress);
            // 
            // textBoxPortCom
            // 
            this.textBoxPortCom.Location = new System.Drawing.Point(158, 54);
            this.textBoxPortCom.MaxLength = 10;
            this.textBoxPortCom.Name = "textBoxPortCom";
            this.textBoxPortCom.Size = new System.Drawing.Size(51, 20);
            this.textBoxPortCom.TabIndex = 1;
            this.textBoxPortCom.Text = "1";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(19, 267);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(137, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Maks. czas na  odpowiedź";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // maskedTextBoxTimeOut
            // 
            this.maskedTextBoxTimeOut.Location = new System.Drawing.Point(158, 264);
            this.maskedTextBoxTimeOut.Mask = "00000";
            this.maskedTextBoxTimeOut.Name = "maskedTextBoxTimeOut";
            this.maskedTextBoxTimeOut.Size = new System.Drawing.Size(51, 20);
            this.maskedTextBoxTimeOut.TabIndex = 14;
            this.maskedTextBoxTimeOut.ValidatingType = typeof(int);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(212, 267);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(20, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "ms";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(212, 241);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(46, 13);
            this.label7.TabIndex = 16;
            this.label7.Text = "(1 - 250)";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(22, 290);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(134, 13);
            this.label8.TabIndex = 17;
            this.label8.Text = "Czas pomiędzy pytaniami";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // maskedTextBoxInterwal
            // 
            this.maskedTextBoxInterwal.Location = new System.Drawing.Point(158, 287);
            this.maskedTextBoxInterwal.Mask = "00000";
            this.maskedTextBoxInterwal.Name = "maskedTextBoxInterwal";
            this.maskedTextBoxInterwal.Size = new System.Drawing.Size(51, 20);
            this.maskedTextBoxInterwal.TabIndex = 18;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(212, 290);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(20, 13);
            this.label9.TabIndex = 19;
            this.label9.Text = "ms";
            // 
            // radioButtonPortCom
            // 
            this.radioButtonPortCom.AutoSize = true;
            this.radioButtonPortCom.Checked = true;
            this.radioButtonPortCom.Location = new System.Drawing.Point(24, 24);
            this.radioButtonPortCom.Name = "radioButtonPortCom";
            this.radioButtonPortCom.Size = new System.Drawing.Size(71, 17);
            this.radioButtonPortCom.TabIndex = 21;
            this.radioButtonPortCom.TabStop = true;
            this.radioButtonPortCom.Text = "Port COM";
            this.radioButtonPortCom.UseVisualStyleBackColor = true;
            this.radioButtonPortCom.CheckedChanged += new System.EventHandler(this.radioButtonPortCom_CheckedChanged);
            // 
            // radioButtonTcpip
            // 
            this.radioButtonTcpip.AutoSize = true;
            this.radioButtonTcpip.Location = new System.Drawing.Point(24, 131);
            this.radioButtonTcpip.Name = "radioButtonTcpip";
            this.radioButtonTcpip.Size = new System.Drawing.Size(106, 17);
            this.radioButtonTcpip.TabIndex = 22;
            this.radioButtonTcpip.Text = "Internet (TCP/IP)";
            this.radioButtonTcpip.UseVisualStyleBackColor = true;
            this.radioButtonTcpip.CheckedChanged += new System.EventHandler(this.radioButtonTcpip_CheckedChanged);
            // 
            // labelAdresIP
            // 
            this.labelAdresIP.Location = new System.Drawing.Point(84, 161);
            this.labelAdresIP.Name = "labelAdresIP";
            this.labelAdresIP.Size = new System.Drawing.Size(56, 13);
            this.labelAdresIP.TabIndex = 24;
            this.labelAdresIP.Text = "Adres IP";
            this.labelAdresIP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(114, 187);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(26, 13);
            this.labelPort.TabIndex = 25;
            this.labelPort.Text = "Port";
            this.labelPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // maskedTextBoxPortIP
            // 
            this.maskedTextBoxPortIP.Location = new System.Drawing.Point(146, 184);
            this.maskedTextBoxPortIP.Mask = "00000";
            this.maskedTextBoxPortIP.Name = "maskedTextBoxPortIP";
            this.maskedTextBoxPortIP.Size = new System.Drawing.Size(51, 20);
            this.maskedTextBoxPortIP.TabIndex = 26;
            this.maskedTextBoxPortIP.ValidatingType = typeof(int);
            // 
            // groupBoxKomunikacja
            // 
            this.groupBoxKomunikacja.Controls.Add(this.textBoxAdresIP);
            this.groupBoxKomunikacja.Controls.Add(this.maskedTextBoxPortIP);
            this.groupBoxKomunikacja.Controls.Add(this.radioButtonPortCom);
            this.groupBoxKomunikacja.Controls.Add(this.labelPort);
            this.groupBoxKomunikacja.Controls.Add(this.comboBoxPredkosc);
            this.groupBoxKomunikacja.Controls.Add(this.labelAdresIP);
            this.groupBoxKomunikacja.Controls.Add(this.label3);
            this.groupBoxKomunikacja.Controls.Add(this.radioButtonTcpip);
            this.groupBoxKomunikacja.Controls.Add(this.label4);
            this.groupBoxKomunikacja.Controls.Add(this.comboBoxParzystosc);
            this.groupBoxKomunikacja.Location = new System.Drawing.Point(12, 12);
            this.groupBoxKomunikacja.Name = "groupBoxKomunikacja";
            this.groupBoxKomunikacja.Size = new System.Drawing.Size(276, 211);
            this.groupBoxKomunikacja.TabIndex = 27;
            this.groupBoxKomunikacja.TabStop = false;
            this.groupBoxKomunikacja.Text = "Typ komunikacji";
            // 
            // checkBoxSzyfrowanie
            // 
            this.checkBoxSzyfrowanie.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxSzyfrowanie.Checked = true;
            this.checkBoxSzyfrowanie.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSzyfrowanie.Enabled = false;
            this.checkBoxSzyfrowanie.Location = new System.Drawing.Point(60, 338);
            this.checkBoxSzyfrowanie.Name = "checkBoxSzyfrowanie";
            this.checkBoxSzyfrowanie.Size = new System.Drawing.Size(149, 17);
            this.checkBoxSzyfrowanie.TabIndex = 28;
            this.checkBoxSzyfrowanie.Text = "Szyfrowanie";
            this.checkBoxSzyfrowanie.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxSzyfrowanie.UseVisualStyleBackColor = true;
            // 
            // checkBoxWeryfikacja
            // 
            this.checkBoxWeryfikacja.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxWeryfikacja.Location = new System.Drawing.Point(60, 407);
            this.checkBoxWeryfikacja.Name = "checkBoxWeryfikacja";
            this.checkBoxWeryfikacja.Size = new System.Drawing.Size(149, 17);
            this.checkBoxWeryfikacja.TabIndex = 29;
            this.checkBoxWeryfikacja.Text = "Weryfikacja danych";
            this.checkBoxWeryfikacja.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxWeryfikacja.UseVisualStyleBackColor = true;
            // 
            // textBoxAdresIP
            // 
            this.textBoxAdresIP.Location = new System.Drawing.Point(146, 158);
            this.textBoxAdresIP.MaxLength = 15;
            this.textBoxAdresIP.Name = "textBoxAdresIP";
            this.textBoxAdresIP.Size = new System.Drawing.Size(88, 20);
            this.textBoxAdresIP.TabIndex = 27;
            // 
            // FormTransmisja
            // 
            this.AcceptButton = this.buttonUstaw;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonAnuluj;
            this.ClientSize = new System.Drawing.Size(300, 503);
            this.Controls.Add(this.checkBoxWeryfikacja);
            this.Controls.Add(this.checkBoxSzyfrowanie);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.maskedTextBoxInterwal);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.maskedTextBoxTimeOut);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.buttonAnuluj);
            this.Controls.Add(this.checkBoxPoWoGaz);
            this.Controls.Add(this.buttonUstaw);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxAddress);
            this.Controls.Add(this.checkBoxWakeUp);
            this.Controls.Add(this.textBoxPortCom);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBoxKomunikacja);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormTransmisja";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Transmisja";
            this.Load += new System.EventHandler(this.FormTransmisja_Load);
            this.groupBoxKomunikacja.ResumeLayout(false);
            this.groupBoxKomunikacja.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxPortCom;
        private System.Windows.Forms.CheckBox checkBoxWakeUp;
        private System.Windows.Forms.TextBox textBoxAddress;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonUstaw;
        private System.Windows.Forms.CheckBox checkBoxPoWoGaz;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxPredkosc;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxParzystosc;
        private System.Windows.Forms.Button buttonAnuluj;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxTimeOut;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxInterwal;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.RadioButton radioButtonPortCom;
        private System.Windows.Forms.RadioButton radioButtonTcpip;
        private System.Windows.Forms.Label labelAdresIP;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxPortIP;
        private System.Windows.Forms.GroupBox groupBoxKomunikacja;
        private System.Windows.Forms.CheckBox checkBoxSzyfrowanie;
        private System.Windows.Forms.CheckBox checkBoxWeryfikacja;
        private System.Windows.Forms.TextBox textBoxAdresIP;
    }
}
