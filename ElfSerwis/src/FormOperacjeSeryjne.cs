/*
 * Loads a semicolon-separated file into the grid, checks each row, and then on Start walks the
 * grid on a background thread. For each row it calls the native library once and writes a result
 * text and colour back through Invoke. Two modes share one grid: serial number plus hex network
 * address, or hex network address plus four input values, each split into integer and fraction
 * parts. The browse handler picks the mode from the radio buttons, relabels the columns and
 * enables Start only when every row passed its check. The start-values worker passes the values
 * stored by ustawParametryPolaczenia to the port setup call, and Stop only sets a flag that the
 * worker checks before each row.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace ElfSerwis{
    public partial class FormOperacjeSeryjne : Form{
        /// <summary>
        /// Sends a network address to the device with the given serial number; the worker treats a
        /// return of 0 as success and anything else as failure.
        /// </summary>
        [DllImport("libelfik.dll")]
        static extern int libElfNetworkNrSend(int nrFabr, byte nrSiec);
        /// <summary>
        /// The resource manager is cached here because the load handler, the browse handler and
        /// both workers read their texts from it.
        /// </summary>
        public FormOperacjeSeryjne(){
            InitializeComponent();
            progressBar1.Minimum = 0;
            resource = Program.ResMgr;
            FormClosing += (s, e) => { if (buttonStop.Enabled) { bStop = true; e.Cancel = true; } };
        }
        /// <summary>
        /// text, row, i and j are scratch fields shared by the loader and the workers; i is the
        /// current row index, and the Invoke lambdas read it when they run.
        /// </summary>
        private string text;
        private string[] row;
        private int i, j;
        /// <summary>
        /// bStop is set by the Stop button and polled by the worker before each row; bBlad records
        /// that at least one loaded row failed its check, which keeps Start disabled.
        /// </summary>
        private bool bStop, bBlad;
        /// <summary>
        /// iInterwal is the pause in milliseconds that the serial-number worker sleeps after each
        /// row; iParity is turned into a parity character by the start-values worker.
        /// </summary>
        private int iPort, iSpeed,iParity,iWakeUp,iChannel,iSzyfrowanie,iElroTec, iTimeOut, iInterwal;
        private ResourceManager resource;
        /// <summary>
        /// Only stores the values; nothing reaches the library until a start-values run calls
        /// libElfPortSet with them.
        /// </summary>
        internal void ustawParametryPolaczenia(int iPort, int iSpeed, int iParity, int iWakeUp, int iChanel, int iSzyfrowanie, int iElroTec, int iTimeOut, int interwal) {
            this.iPort = iPort;
            this.iSpeed = iSpeed;
            this.iParity = iParity;
            this.iWakeUp = iWakeUp;
            this.iChannel = iChanel;
            this.iSzyfrowanie = iSzyfrowanie;
            this.iElroTec = iElroTec;
            this.iTimeOut = iTimeOut;
            this.iInterwal = interwal;
        }

        private void buttonPrzegladaj_Click(object sender, EventArgs e){
            if (openFileDialog1.ShowDialog() == DialogResult.OK){
                textBoxPlik.Text = openFileDialog1.FileName;
                // Progress and Start are reset before the file is read, so a load that fails or
                // finds no rows leaves Start disabled.
                progressBar1.Value = 0;
                labelPostep.Text = "";
                buttonStart.Enabled = false;
                try{
                    using (System.IO.StreamReader file = new System.IO.StreamReader(textBoxPlik.Text)){
                        // The grid is cleared only after the file has opened, so if the file
                        // cannot be opened the previous rows stay visible but Start stays off.
                        dataGridView1.Rows.Clear();
                        // i numbers the rows from 1 for the Lp column; bBlad starts false and
                        // becomes true on the first invalid row.
                        i = 1;
                        bBlad = false;
                        if (radioButtonNrFabryczny.Checked){
                            dataGridNrfabryczny();
                            while ((text = file.ReadLine()) != null){
                                row = text.Split(';');
                                // Lines with fewer than two fields are skipped silently, and any
                                // fields after the second are ignored.
                                if (row.GetLength(0) >= 2){
                                    dataGridView1.Rows.Add(i++, row[0], row[1], "---");
                                    // A row is invalid if the serial number is longer than 8
                                    // characters, or if the address is not hex or exceeds 250; for
                                    // example "FA" gives 250 and passes, while "FB" gives 251 and
                                    // fails.
                                    if (row[0].Length > 8 || !Int32.TryParse(row[1],System.Globalization.NumberStyles.AllowHexSpecifier,null,out j) || j > 250){
                                        bBlad = true;
                                        // An invalid row is still added, in red with an error text
                                        // in the result column, so the whole file stays visible.
                                        dataGridView1.Rows[dataGridView1.RowCount - 1].Cells[3].Value = resource.GetString("fOperacjeSeryjneWynik10");
                                        dataGridView1.Rows[dataGridView1.RowCount - 1].DefaultCellStyle.ForeColor = Color.Red;
                                    }
                                    else
                                        dataGridView1.Rows[dataGridView1.RowCount - 1].DefaultCellStyle.ForeColor = SystemColors.ControlText;
                                }
                            }
                        }
                        else if (radioButtonStanyPoczatkowe.Checked){
                            dataGridStanyPoczatkowe();
                            while ((text = file.ReadLine()) != null){
                                row = text.Split(';');
                                // This mode needs five fields (address and four inputs); shorter
                                // lines are skipped.
                                if (row.GetLength(0) >= 5){
                                    dataGridView1.Rows.Add(i++, row[0], row[1], row[2], row[3], row[4], "---");
                                    // The address must be hex and no more than 250, and each input
                                    // must parse as an Int32; j is only a throwaway target for
                                    // these checks.
                                    if (!Int32.TryParse(row[0], System.Globalization.NumberStyles.AllowHexSpecifier, null, out j) || j > 250 ||
                                        !Int32.TryParse(row[1], out j) || !Int32.TryParse(row[2], out j) || !Int32.TryParse(row[3], out j) || !Int32.TryParse(row[4], out j)){
                                        bBlad = true;
                                        dataGridView1.Rows[dataGridView1.RowCount - 1].Cells[6].Value = resource.GetString("fOperacjeSeryjneWynik10");
                                        dataGridView1.Rows[dataGridView1.RowCount - 1].DefaultCellStyle.ForeColor = Color.Red;
                                    }
                                    else
                                        dataGridView1.Rows[dataGridView1.RowCount - 1].DefaultCellStyle.ForeColor = SystemColors.ControlText;
                                }
                            }
                        }
                        // Start is enabled only if at least one row was loaded and none failed.
                        // When no line had enough fields, a warning is shown instead.
                        if (dataGridView1.RowCount > 0)
                            buttonStart.Enabled = !bBlad;
                        else
                            MessageBox.Show(resource.GetString("fOperacjeSeryjneWynik11"), resource.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                catch (Exception exc) {
                    // Any exception from opening or reading the file is shown as its message, and
                    // Start stays disabled.
                    MessageBox.Show(exc.Message);
                }
            }
        }
        /// <summary>
        /// Serial-number layout: Column2 holds the serial, Column3 the hex address and Column4 the
        /// result, filling the width. Columns 5 to 7 are hidden, and Column7's fill mode is reset.
        /// </summary>
        private void dataGridNrfabryczny() {
            Column2.HeaderText = resource.GetString("fOperacjeSeryjneNrFabr");
            Column2.Width = 100;
            Column3.HeaderText = resource.GetString("fOperacjeSeryjneNrSiec");
            Column3.Width = 110;
            Column4.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Column4.HeaderText = resource.GetString("fOperacjeSeryjneRezultat");
            Column5.Visible = false;
            Column6.Visible = false;
            Column7.Visible = false;
            Column7.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
        }
        /// <summary>
        /// Start-values layout: Column2 holds the address, Columns 3 to 6 hold inputs 1 to 4 and
        /// Column7 holds the result, which fills the rest of the width. That is why the worker
        /// writes its result to cell 6.
        /// </summary>
        private void dataGridStanyPoczatkowe() {
            Column2.HeaderText = resource.GetString("fOperacjeSeryjneNrSiec");
            Column2.Width = 115;
            Column3.HeaderText = resource.GetString("fOperacjeSeryjneWejscie1");
            Column3.Width = 60;
            Column4.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
            Column4.HeaderText = resource.GetString("fOperacjeSeryjneWejscie2");
            Column4.Width = 60;
            Column5.Visible = true;
            Column5.Width = 60;
            Column6.Visible = true;
            Column6.Width = 60;
            Column7.Visible = true;
            Column7.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        /// <summary>
        /// Clears the result column of the active mode to "---", resets the stop flag and starts
        /// the matching worker on a new thread, so the form stays responsive during the run.
        /// </summary>
        private void button1_Click(object sender, EventArgs e){
            bStop=false;
            buttonStop.Enabled = true;
            buttonStart.Enabled = false;
            buttonPrzegladaj.Enabled = false;
            labelPostep.Text = "";
            pictureBoxPostep.Visible = true;
            Thread t;
            if (!Column7.Visible){
                foreach (DataGridViewRow row in dataGridView1.Rows){
                    row.Cells[3].Value = "---";
                }
                t = new Thread(ThreadOperacjaSeryjnaNrFabryczny);
            }
            else{
                foreach (DataGridViewRow row in dataGridView1.Rows){
                    row.Cells[6].Value = "---";
                }
                t = new Thread(ThreadOperacjaSeryjnaStanyPoczatkowe);
            }
            // ResourceManager.GetString without a culture argument uses the calling thread's
            // CurrentUICulture, so copying it keeps the worker's messages in the same language as
            // the form.
            t.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            t.Start();
        }
        /// <summary>
        /// Sets the progress maximum to the row count, then sends one address per row. Rows show
        /// blue with a success text when the call returns 0, and red otherwise.
        /// </summary>
        private void ThreadOperacjaSeryjnaNrFabryczny(){
            resource = Program.ResMgr;
            progressBar1.Invoke(new MethodInvoker(() => { 
                progressBar1.Maximum = dataGridView1.Rows.Count;
                progressBar1.Value = 0;
            }));
            // The stop flag is checked only at the top of each row, so a native call that is
            // already running always completes and the progress bar stops short.
            for (i = 0; i < dataGridView1.RowCount; i++) {
                if (bStop)
                    break;
                labelPostep.Invoke(new MethodInvoker(() => { labelPostep.Text = string.Format("{0} {1} {2}", i + 1, resource.GetString("fOperacjeSeryjnePostep"), dataGridView1.RowCount); }));
                try {
                    // The serial number is converted as decimal and the address as hex into a
                    // byte, for example "00012345" gives 12345 and "1A" gives 26. A conversion
                    // failure throws and lands in the catch below.
                    if (libElfNetworkNrSend(Convert.ToInt32(dataGridView1.Rows[i].Cells[1].Value), Convert.ToByte(dataGridView1.Rows[i].Cells[2].Value.ToString(), 16)) == 0)
                        dataGridView1.Invoke(new MethodInvoker(() => { dataGridView1.Rows[i].DefaultCellStyle.ForeColor = Color.Blue; dataGridView1.Rows[i].Cells[3].Value = resource.GetString("fOperacjeSeryjneWynik1"); }));
                    else
                        dataGridView1.Invoke(new MethodInvoker(() => { dataGridView1.Rows[i].DefaultCellStyle.ForeColor = Color.Red; dataGridView1.Rows[i].Cells[3].Value = resource.GetString("fOperacjeSeryjneWynik2"); }));
                    // The pause runs only after a call that did not throw, so rows that raise an
                    // exception are not followed by the interval.
                    System.Threading.Thread.Sleep(iInterwal);
                }
                catch (Exception exc) {
                    // An exception hides the busy picture, marks the row red with the failure text
                    // plus the exception message, and the loop goes on to the next row.
                    pictureBoxPostep.Invoke(new MethodInvoker(() => { 
                        pictureBoxPostep.Visible = false;
                        dataGridView1.Rows[i].Cells[3].Value = resource.GetString("fOperacjeSeryjneWynik2")+" " + exc.Message;
                        dataGridView1.Rows[i].DefaultCellStyle.ForeColor = Color.Red;
                    }));
                }
                // The bar advances once per attempted row, whatever the outcome.
                progressBar1.Invoke(new MethodInvoker(() => { progressBar1.Value += 1; }));
            }
            // Runs after the last row or after a stop, hiding the busy picture and disabling Stop.
            pictureBoxPostep.Invoke(new MethodInvoker(() => { pictureBoxPostep.Visible = false; buttonStop.Enabled = false; buttonStart.Enabled = true; buttonPrzegladaj.Enabled = true; }));
        }

        /// <summary>
        /// Takes the buffer of 16 ints built by the start-values worker; the worker reads its
        /// return value as 0 for success or as a set of bit flags.
        /// </summary>
        [DllImport("libelfik.dll")]
        static extern int libElfStartValueSend(int[] iValues);
        [DllImport("libelfik.dll")]
        static extern int libElfPortSet(int iPort, int iSpeed, char cParity, int iWakeUp, int iChannel, int iSzyfrowanie, int iElroTec, int timeout);
        
        /// <summary>
        /// For each row, splits the four inputs into a shared int buffer, configures the port with
        /// the row's address as the channel, sends the buffer and turns the returned flags into a
        /// result text.
        /// </summary>
        private void ThreadOperacjaSeryjnaStanyPoczatkowe() {
            string sTemp;
            // Slots 2 to 13 hold three ints per input, and slots 0, 1, 14 and 15 are never written
            // and stay -1. The array is created once and each row overwrites the same slots.
            int[] values = { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
            int iChannel;
            char cParity;
            progressBar1.Invoke(new MethodInvoker(() => {
                progressBar1.Maximum = dataGridView1.Rows.Count;
                progressBar1.Value = 0;
            }));
            for (i = 0; i < dataGridView1.RowCount; i++) {
                if (bStop)
                    break;
                labelPostep.Invoke(new MethodInvoker(() => { labelPostep.Text = string.Format("{0} {1} {2}", i + 1, resource.GetString("fOperacjeSeryjnePostep"), dataGridView1.RowCount); }));
                try {
                    #region Przygotowanie bufora wejsc
                    // Input 1 goes into values[2..4]. With a comma, the digits after it become the
                    // fraction and the part before it the integer; without one, the fraction is 0
                    // and a non-negative integer is cut to its first 10 characters. For example,
                    // "1234567890,5" gives j=10 and fraction 5.
                    text=dataGridView1.Rows[i].Cells[2].Value.ToString();
                    j = text.IndexOf(',');
                    if (j > -1){    // Dziesietna czesc plywajacoprzecinkowej
                        values[2] = Int32.Parse(text.Substring(j + 1));
                    }
                    else{
                        j = text.Length > 10 && text[0] != '-' ? 10 : text.Length;
                        values[2] = 0;
                    }
                    text = text.Substring(0, j);
                    // Integers longer than nine digits are split: the last nine go to values[3]
                    // and the leading digits to values[4]. For example, "1234567890" gives 1 and
                    // 234567890, while "42" gives 0 and 42.
                    if (text.TrimStart('-').Length > 9){
                        values[4] = Int32.Parse(text.Substring(0, text.Length - 9));
                        values[3] = Int32.Parse(text.Substring(text.Length - 9));
                    }
                    else{
                        values[4] = 0;
                        values[3] = Int32.Parse(text);
                    }

                    // Input 2 follows the same scheme into values[5] (fraction), values[6] (low
                    // nine digits) and values[7] (high digits).
                    text = dataGridView1.Rows[i].Cells[3].Value.ToString();
                    j = text.IndexOf(',');
                    if (j > -1){    // Dziesietna czesc plywajacoprzecinkowej
                        values[5] = Int32.Parse(text.Substring(j + 1));
                    }
                    else{
                        j = text.Length > 10 && text[0] != '-' ? 10 : text.Length;
                        values[5] = 0;
                    }
                    text = text.Substring(0, j);
                    if (text.TrimStart('-').Length > 9){
                        values[7] = Int32.Parse(text.Substring(0, text.Length - 9));
                        values[6] = Int32.Parse(text.Substring(text.Length - 9));
                    }
                    else{
                        values[7] = 0;
                        values[6] = Int32.Parse(text);
                    }

                    // Input 3 follows the same scheme into values[8], values[9] and values[10].
                    text = dataGridView1.Rows[i].Cells[4].Value.ToString();
                    j = text.IndexOf(',');
                    if (j > -1){    // Dziesietna czesc plywajacoprzecinkowej
                        values[8] = Int32.Parse(text.Substring(j + 1));
                    }
                    else{
                        j = text.Length > 10 && text[0] != '-' ? 10 : text.Length;
                        values[8] = 0;
                    }
                    text = text.Substring(0, j);
                    if (text.TrimStart('-').Length > 9){
                        values[10] = Int32.Parse(text.Substring(0, text.Length - 9));
                        values[9] = Int32.Parse(text.Substring(text.Length - 9));
                    }
                    else{
                        values[10] = 0;
                        values[9] = Int32.Parse(text);
                    }

                    // Input 4 follows the same scheme into values[11], values[12] and values[13].
                    text = dataGridView1.Rows[i].Cells[5].Value.ToString();
                    j = text.IndexOf(',');
                    if (j > -1){    // Dziesietna czesc plywajacoprzecinkowej
                        values[11] = Int32.Parse(text.Substring(j + 1));
                    }
                    else{
                        j = text.Length > 10 && text[0] != '-' ? 10 : text.Length;
                        values[11] = 0;
                    }
                    text = text.Substring(0, j);
                    if (text.TrimStart('-').Length > 9){
                        values[13] = Int32.Parse(text.Substring(0, text.Length - 9));
                        values[12] = Int32.Parse(text.Substring(text.Length - 9));
                    }
                    else{
                        values[13] = 0;
                        values[12] = Int32.Parse(text);
                    }
                    #endregion

                    // The row's hex address becomes the channel, for example "0A" gives 10. This
                    // local iChannel hides the field of the same name, so the stored channel
                    // setting is not used in this mode.
                    iChannel = Convert.ToInt32(dataGridView1.Rows[i].Cells[1].Value.ToString(), 16);
                    #region parity Char
                    // iParity 0 maps to 'E', 1 to 'N' and 2 to 'O'; any other value falls back to
                    // 'E'.
                    switch (iParity){
                        case 0:
                            cParity = 'E'; break;
                        case 1:
                            cParity = 'N'; break;
                        case 2:
                            cParity = 'O'; break;
                        default:
                            cParity = 'E'; break;
                    }
                    #endregion
                    // The port is configured again before every row because the channel changes
                    // per row.
                    libElfPortSet(iPort, iSpeed, cParity, iWakeUp, iChannel, iSzyfrowanie, iElroTec, iTimeOut);
                    // j now holds the library result. Each tested bit appends its own resource
                    // message followed by a comma; for example, j=5 appends the Wynik3 and Wynik4
                    // texts after the failure prefix.
                    j = libElfStartValueSend(values);
                    if (j != 0){
                        sTemp = resource.GetString("fOperacjeSeryjneWynik2") + ": ";
                        if((j & 1) != 0)
                            sTemp += resource.GetString("fOperacjeSeryjneWynik3") + ", ";
                        if((j & 2) != 0)
                            sTemp += resource.GetString("fOperacjeSeryjneWynik8") + ", ";
                        if((j & 4) != 0)
                            sTemp += resource.GetString("fOperacjeSeryjneWynik4") + ", ";
                        if((j & 8) != 0)
                            sTemp += resource.GetString("fOperacjeSeryjneWynik5") + ", ";
                        if((j & 16) != 0)
                            sTemp += resource.GetString("fOperacjeSeryjneWynik6") + ", ";
                        if((j & 32) != 0)
                            sTemp += resource.GetString("fOperacjeSeryjneWynik7") + ", ";
                        if((j & 128) != 0)
                            sTemp += resource.GetString("fOperacjeSeryjneWynik9");
                        // Invoke blocks until the UI thread has written sTemp, so the row text is
                        // set before the next iteration changes i.
                        dataGridView1.Invoke(new MethodInvoker(() => { dataGridView1.Rows[i].Cells[6].Value = sTemp; dataGridView1.Rows[i].DefaultCellStyle.ForeColor = Color.Red; }));
                    }
                    else
                        dataGridView1.Invoke(new MethodInvoker(() => { dataGridView1.Rows[i].DefaultCellStyle.ForeColor = Color.Blue; dataGridView1.Rows[i].Cells[6].Value = resource.GetString("fOperacjeSeryjneWynik1"); }));
                }
                catch (Exception exc) {
                    // A parse or native exception marks the row red with its message and hides the
                    // busy picture, and the loop continues with the next row.
                    dataGridView1.Invoke(new MethodInvoker(() => { 
                        dataGridView1.Rows[i].DefaultCellStyle.ForeColor = Color.Red;
                        dataGridView1.Rows[i].Cells[6].Value = resource.GetString("fOperacjeSeryjneWynik2") + ": " + exc.Message;
                        pictureBoxPostep.Visible = false;
                    }));
                }
                progressBar1.Invoke(new MethodInvoker(() => { progressBar1.Value += 1; }));
            }
            // Runs after the last row or after a stop, disabling Stop and hiding the busy picture.
            buttonStop.Invoke(new MethodInvoker(() => { buttonStop.Enabled = false; pictureBoxPostep.Visible = false; buttonStart.Enabled = true; buttonPrzegladaj.Enabled = true; }));
        }
        /// <summary>
        /// Only sets the flag; the worker finishes its current row before it sees it and exits.
        /// </summary>
        private void button2_Click(object sender, EventArgs e){
            bStop = true;
        }
        /// <summary>
        /// Localizes the title, tooltips and headers according to the mode currently selected,
        /// enables Start only when a file path and rows already exist, and keeps Stop off until a
        /// run begins.
        /// </summary>
        private void FormOperacjeSeryjne_Load(object sender, EventArgs e){
            this.Text = resource.GetString("fOperacjeSeryjne");
            groupBox1.Text = resource.GetString("fOperacjeSeryjneWybierz");
            radioButtonNrFabryczny.Text = resource.GetString("fOperacjeSeryjneRadioNrFabr");
            radioButtonStanyPoczatkowe.Text = resource.GetString("fOperacjeSeryjneRadioStanyPocz");
            label1.Text = resource.GetString("fOperacjeSeryjnePlik");
            toolTip1.SetToolTip(buttonPrzegladaj, resource.GetString("fOperacjeSeryjnePrzegladaj"));
            toolTip1.SetToolTip(buttonStart, resource.GetString("fOperacjeSeryjneStart"));
            toolTip1.SetToolTip(buttonStop, resource.GetString("fOperacjeSeryjneStop"));
            lp.HeaderText = resource.GetString("fOperacjeSeryjneLp");
            if (radioButtonStanyPoczatkowe.Checked){
                Column2.HeaderText = resource.GetString("fOperacjeSeryjneNrSiec");
                Column3.HeaderText = resource.GetString("fOperacjeSeryjneWejscie1");
                Column4.HeaderText = resource.GetString("fOperacjeSeryjneWejscie2");
            }
            else{
                Column2.HeaderText = resource.GetString("fOperacjeSeryjneNrFabr");
                Column3.HeaderText = resource.GetString("fOperacjeSeryjneNrSiec");
                Column4.HeaderText = resource.GetString("fOperacjeSeryjneRezultat");
            }
            // Column5 to Column7 are labelled in both modes; in serial-number mode they are hidden
            // by the designer or by dataGridNrfabryczny.
            Column5.HeaderText = resource.GetString("fOperacjeSeryjneWejscie3");
            Column6.HeaderText = resource.GetString("fOperacjeSeryjneWejscie4");
            Column7.HeaderText = resource.GetString("fOperacjeSeryjneRezultat");
            if (textBoxPlik.TextLength > 0 && dataGridView1.RowCount > 0)
                buttonStart.Enabled = true;
            else
                buttonStart.Enabled = false;
            buttonStop.Enabled = false;
        }
    }
}
