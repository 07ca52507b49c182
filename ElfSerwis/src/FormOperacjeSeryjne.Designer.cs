namespace ElfSerwis{
    partial class FormOperacjeSeryjne{
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton radioButtonNrFabryczny;
        private System.Windows.Forms.RadioButton radioButtonStanyPoczatkowe;
        private System.Windows.Forms.TextBox textBoxPlik;
        private System.Windows.Forms.Button buttonPrzegladaj;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button buttonStart;
        private System.Windows.Forms.Button buttonStop;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView dataGridView1;
        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing){
            if (disposing && (components != null)){
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta formularzy systemu Windows
        /// <summary>
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent(){
            this.components = new System.ComponentModel.Container();
            this.radioButtonNrFabryczny = new System.Windows.Forms.RadioButton();
            this.radioButtonStanyPoczatkowe = new System.Windows.Forms.RadioButton();
            this.textBoxPlik = new System.Windows.Forms.TextBox();
            this.buttonPrzegladaj = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.buttonStart = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.lp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pictureBoxPostep = new System.Windows.Forms.PictureBox();
            this.labelPostep = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPostep)).BeginInit();
            this.SuspendLayout();
            // 
            // radioButtonNrFabryczny
            // 
            this.radioButtonNrFabryczny.AutoSize = true;
            this.radioButtonNrFabryczny.Location = new System.Drawing.Point(27, 33);
            this.radioButtonNrFabryczny.Name = "radioButtonNrFabryczny";
            this.radioButtonNrFabryczny.Size = new System.Drawing.Size(333, 17);
            this.radioButtonNrFabryczny.TabIndex = 0;
            this.radioButtonNrFabryczny.TabStop = true;
            this.radioButtonNrFabryczny.Text = "Seryjna zmiana adresów sieciowych na podstawie nr fabrycznego";
            this.radioButtonNrFabryczny.UseVisualStyleBackColor = true;
            // 
            // radioButtonStanyPoczatkowe
            // 
            this.radioButtonStanyPoczatkowe.AutoSize = true;
            this.radioButtonStanyPoczatkowe.Location = new System.Drawing.Point(27, 56);
            this.radioButtonStanyPoczatkowe.Name = "radioButtonStanyPoczatkowe";
            this.radioButtonStanyPoczatkowe.Size = new System.Drawing.Size(302, 17);
            this.radioButtonStanyPoczatkowe.TabIndex = 1;
            this.radioButtonStanyPoczatkowe.TabStop = true;
            this.radioButtonStanyPoczatkowe.Text = "Seryjna zmiana stanów początkowych wejść dodatkowych";
            this.radioButtonStanyPoczatkowe.UseVisualStyleBackColor = true;
            // 
            // textBoxPlik
            // 
            this.textBoxPlik.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPlik.Location = new System.Drawing.Point(54, 82);
            this.textBoxPlik.Name = "textBoxPlik";
            this.textBoxPlik.Size = new System.Drawing.Size(359, 20);
            this.textBoxPlik.TabIndex = 2;
            // 
            // buttonPrzegladaj
            // 
            this.buttonPrzegladaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPrzegladaj.Location = new System.Drawing.Point(407, 67);
            this.buttonPrzegladaj.Name = "buttonPrzegladaj";
            this.buttonPrzegladaj.Size = new System.Drawing.Size(30, 23);
            this.buttonPrzegladaj.TabIndex = 3;
            this.buttonPrzegladaj.Text = "...";
            this.buttonPrzegladaj.UseVisualStyleBackColor = true;
            this.buttonPrzegladaj.Click += new System.EventHandler(this.buttonPrzegladaj_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 84);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Plik";
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(12, 459);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(449, 11);
            this.progressBar1.TabIndex = 5;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Wszystkie pliki|*.*";
            // 
            // buttonStart
            // 
            this.buttonStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStart.Image = global::ElfSerwis.ElfSerwisRes.start32;
            this.buttonStart.Location = new System.Drawing.Point(303, 410);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(70, 40);
            this.buttonStart.TabIndex = 8;
            this.buttonStart.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new System.EventHandler(this.button1_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStop.Image = global::ElfSerwis.ElfSerwisRes.stop32;
            this.buttonStop.Location = new System.Drawing.Point(379, 410);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(70, 40);
            this.buttonStop.TabIndex = 9;
            this.buttonStop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new System.EventHandler(this.button2_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.buttonPrzegladaj);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(449, 101);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Wybierz operację";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.lp,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column7});
            this.dataGridView1.Location = new System.Drawing.Point(12, 136);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.Size = new System.Drawing.Size(449, 268);
            this.dataGridView1.TabIndex = 11;
            // 
            // lp
            // 
            this.lp.HeaderText = "Lp";
            this.lp.Name = "lp";
            this.lp.ReadOnly = true;
            this.lp.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.lp.Width = 30;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Nr fabryczny";
            this.Column2.MaxInputLength = 8;
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "Nr sieciowy (hex)";
            this.Column3.MaxInputLength = 10;
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column3.Width = 120;
            // 
            // Column4
            // 
            this.Column4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column4.HeaderText = "Rezultat";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column5
            // 
            this.Column5.HeaderText = "Wejście 3";
            this.Column5.MaxInputLength = 10;
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column5.Visible = false;
            // 
            // Column6
            // 
            this.Column6.HeaderText = "Wejście 4";
            this.Column6.MaxInputLength = 10;
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column6.Visible = false;
            // 
            // Column7
            // 
            this.Column7.HeaderText = "Rezultat";
            this.Column7.MinimumWidth = 60;
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            this.Column7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column7.Visible = false;
            this.Column7.Width = 60;
            // 
            // pictureBoxPostep
            // 
            this.pictureBoxPostep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxPostep.Image = global::ElfSerwis.ElfSerwisRes.postep;
            this.pictureBoxPostep.Location = new System.Drawing.Point(248, 410);
            this.pictureBoxPostep.Name = "pictureBoxPostep";
            this.pictureBoxPostep.Size = new System.Drawing.Size(49, 43);
            this.pictureBoxPostep.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxPostep.TabIndex = 12;
            this.pictureBoxPostep.TabStop = false;
            this.pictureBoxPostep.Visible = false;
            // 
            // labelPostep
            // 
            this.labelPostep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelPostep.Location = new System.Drawing.Point(9, 437);
            this.labelPostep.Name = "labelPostep";
            this.labelPostep.Size = new System.Drawing.Size(98, 13);
            this.labelPostep.TabIndex = 13;
            // 
            // FormOperacjeSeryjne
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(473, 482);
            this.Controls.Add(this.labelPostep);
            this.Controls.Add(this.pictureBoxPostep);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxPlik);
            this.Controls.Add(this.radioButtonStanyPoczatkowe);
            this.Controls.Add(this.radioButtonNrFabryczny);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(397, 359);
            this.Name = "FormOperacjeSeryjne";
            this.Text = "Operacje seryjneee";
            this.Load += new System.EventHandler(this.FormOperacjeSeryjne_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPostep)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridViewTextBoxColumn lp;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column7;
        private System.Windows.Forms.PictureBox pictureBoxPostep;
        private System.Windows.Forms.Label labelPostep;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
