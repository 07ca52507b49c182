/*
 * Lets the user read the meter's date and time and its automatic summer/winter switch, and write
 * them back to the meter. Every device call goes through libelfik.dll functions that return 0 on
 * success. On any other result, the handler fetches the error text and shows it in a message box.
 * Load must run first: it sets the resource manager the handlers use, fills the picker and sets
 * the switch checkbox from the device. The buffers iCzas and autoCzas are shared by all handlers
 * and are reused on every read and write.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Resources;

namespace ElfSerwis
{
    public partial class FormDataGodzina : Form
    {
        int i;
        /// <summary>
        /// Set by a handler when any device step fails, which suppresses its final success message.
        /// Each handler clears it first.
        /// </summary>
        Boolean blad;
        string s;
        /// <summary>
        /// One-byte buffer for the switch flag: 1 means on, anything else is shown as off.
        /// </summary>
        byte[] autoCzas;
        Cursor cur;
        /// <summary>
        /// Holds [0] year, [1] month, [2] day, [3] day of week, [4] hour, [5] minute. Seconds are
        /// never sent.
        /// </summary>
        int[] iCzas;
        DateTime systemowy;
        /// <summary>
        /// Assigned only in Load, so the click handlers rely on Load having run.
        /// </summary>
        ResourceManager _res;
        
        /// <summary>
        /// Called right after a nonzero return to get the text shown to the user.
        /// </summary>
        [DllImport("libelfik.dll")]
        static extern int libElfGetLastError(out string error);
        [DllImport("libelfik.dll")]
        static extern int libElfDateTimeSend(Int32[] time);
        [DllImport("libelfik.dll")]
        static extern int libElfDateTimeRecv(Int32[] time);

        [DllImport("libelfik.dll")]
        static extern int libElfTimeSendAutoSetSummerWinter(byte bStan);
        [DllImport("libelfik.dll")]
        static extern int libElfTimeRecvAutoSetSummerWinter(Byte[] bStan);

        public FormDataGodzina()
        {
            this.InitializeComponent();
            this.iCzas = new int[6];
            this.autoCzas = new byte[1];
        }

        internal FormDataGodzina(String status)
        {
            this.InitializeComponent();
            this.iCzas = new int[6];
            this.autoCzas = new byte[1];
            
            // A listaNOZA[1] status leaves only reading; listaNOZA[2] leaves only writing.
            if (status == KonfiguracjaElfSerwis.listaNOZA[1])
            {
                this.buttonZapisz.Enabled = false;
            }
            else if (status == KonfiguracjaElfSerwis.listaNOZA[2])
            {
                this.buttonOdczyt.Enabled = false;
            }
        }

        private void buttonZapisz_Click(object sender, EventArgs e)
        {
            this.blad = false;
            // The wait cursor covers the device calls, and the saved cursor is put back as the
            // last step.
            cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            if (checkBoxCzasSystemowy.Checked == false)
            {
                this.iCzas[0] = this.dateTimePicker1.Value.Year;
                this.iCzas[1] = this.dateTimePicker1.Value.Month;
                this.iCzas[2] = this.dateTimePicker1.Value.Day;
                // DayOfWeek counts from Sunday, so Sunday is 0 and Saturday is 6.
                this.iCzas[3] = (int)this.dateTimePicker1.Value.DayOfWeek;
                this.iCzas[4] = this.dateTimePicker1.Value.Hour;
                this.iCzas[5] = this.dateTimePicker1.Value.Minute;
            }
            else
            {
                // Now is read once so all fields come from one instant; separate reads could
                // straddle a minute change.
                this.systemowy = DateTime.Now;
                this.iCzas[0] = this.systemowy.Year;
                this.iCzas[1] = this.systemowy.Month;
                this.iCzas[2] = this.systemowy.Day;
                this.iCzas[3] = (int)this.systemowy.DayOfWeek;
                this.iCzas[4] = this.systemowy.Hour;
                this.iCzas[5] = this.systemowy.Minute;

            }

            MessageBoxIcon myIcon;

            // The flag is still sent when the time write fails, so both errors can appear.
            i = libElfDateTimeSend(iCzas);
            if (i != 0)
            {
                this.blad = true;
                libElfGetLastError(out s);
                myIcon = MessageBoxIcon.Exclamation;
                MessageBox.Show(_res.GetString("formDataGodzZapisBlad") + "\r\n" + s, _res.GetString("program"), MessageBoxButtons.OK, myIcon);
            }
            // Load disables this checkbox when the device flag cannot be read, and then the flag
            // is not written.
            if (this.checkBoxAutoSetTimeSummerWinter.Enabled == true)
            {
                // Checked sends 1, unchecked sends 0.
                this.autoCzas[0] = (byte)(checkBoxAutoSetTimeSummerWinter.Checked == true ? 1 : 0);
                i = libElfTimeSendAutoSetSummerWinter(autoCzas[0]);
                if (i != 0)
                {
                    libElfGetLastError(out s);
                    this.blad = true;
                    myIcon = MessageBoxIcon.Exclamation;
                    MessageBox.Show(_res.GetString("formDataGodzZapisGodzAutoUstBlad") + "\r\n" + s, _res.GetString("program"), MessageBoxButtons.OK, myIcon);
                }
            }
            if (!this.blad)
            {
                myIcon = MessageBoxIcon.Asterisk;
                MessageBox.Show(_res.GetString("formDataGodzZapisSukces"), _res.GetString("program"), MessageBoxButtons.OK, myIcon);
            }
            Cursor.Current = cur;
        }

        private void buttonOdczyt_Click(object sender, EventArgs e)
        {
            this.blad = false;
            cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            MessageBoxIcon myIcon;

            // Fills iCzas with the device's fields.
            i = libElfDateTimeRecv(iCzas);
            if (i != 0)
            {
                libElfGetLastError(out s);
                myIcon = MessageBoxIcon.Exclamation;
                MessageBox.Show(_res.GetString("formDataGodzOdczytBlad") + "\r\n" + s, _res.GetString("program"), MessageBoxButtons.OK, myIcon);
                this.blad = true;
            }
            else if (i == 0)
            {
                // Day of week (index 3) is not used, and seconds become 0. The fields must form a
                // valid date or the DateTime constructor throws.
                this.dateTimePicker1.Value = new DateTime(iCzas[0], iCzas[1], iCzas[2], iCzas[4], iCzas[5], 0);
            }
            // Read even when the date read failed, so the checkbox is still refreshed. A failure
            // here leaves the checkbox's Enabled state unchanged.
            i = libElfTimeRecvAutoSetSummerWinter(autoCzas);
            if (i == 0)
            {
                this.checkBoxAutoSetTimeSummerWinter.Enabled = true;
                this.checkBoxAutoSetTimeSummerWinter.Checked = autoCzas[0]==1;
            }
            else
            {
                this.blad = true;
                libElfGetLastError(out s);
                myIcon = MessageBoxIcon.Exclamation;
                // Only the library's error text is shown, with no localized prefix.
                MessageBox.Show(s, _res.GetString("program"), MessageBoxButtons.OK, myIcon);
            }

            if (!this.blad)
            {
                myIcon = MessageBoxIcon.Asterisk;
                MessageBox.Show(_res.GetString("msgOdczytSukces"), _res.GetString("program"), MessageBoxButtons.OK, myIcon);
            }
            Cursor.Current = cur;
        }

        private void buttonWyjscie_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FormDataGodzina_Load(object sender, EventArgs e)
        {
            cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            _res = Program.ResMgr;
            this.Text = _res.GetString("program") + " - " + _res.GetString("formDataGodz");
            this.label1.Text = _res.GetString("formDataGodzLicznik");
            this.checkBoxCzasSystemowy.Text = _res.GetString("formDataGodzSys");
            this.checkBoxAutoSetTimeSummerWinter.Text = _res.GetString("lAutoDst");
            this.toolTip1.SetToolTip(this.buttonOdczyt, _res.GetString("formDataGodzOdczyt"));
            this.toolTip1.SetToolTip(this.buttonZapisz, _res.GetString("formDataGodzZapis"));
            this.toolTip1.SetToolTip(this.buttonWyjscie, _res.GetString("btnAnuluj"));

            // A failed read here is silent, and the picker keeps its designer value.
            if (libElfDateTimeRecv(iCzas) == 0)
            {
                this.dateTimePicker1.Value = new DateTime(iCzas[0], iCzas[1], iCzas[2], iCzas[4], iCzas[5], 0);
            }

            i = libElfTimeRecvAutoSetSummerWinter(autoCzas);
            if (i == 0)
            {
                this.checkBoxAutoSetTimeSummerWinter.Enabled = true;
                this.checkBoxAutoSetTimeSummerWinter.Checked = autoCzas[0] == 1;
            }
            else
            {
                libElfGetLastError(out s);
                // Disabling this checkbox stops the save handler from writing the flag.
                this.checkBoxAutoSetTimeSummerWinter.Enabled = false;
                MessageBoxIcon myIcon = MessageBoxIcon.Exclamation;
                MessageBox.Show(s, _res.GetString("program"), MessageBoxButtons.OK, myIcon);
            }
            // The read button is also the AcceptButton, so Enter reads from the device.
            this.buttonOdczyt.Select();
            Cursor.Current = cur;
        }

        private void checkBoxCzasSystemowy_CheckedChanged(object sender, EventArgs e)
        {
            // Disabled while the PC clock is chosen, because the save handler ignores the picker
            // then.
            if (this.checkBoxCzasSystemowy.Checked == true)
            {
                this.dateTimePicker1.Enabled = false;
            }
            else
            {
                this.dateTimePicker1.Enabled = true;
            }
        }
    }
}
