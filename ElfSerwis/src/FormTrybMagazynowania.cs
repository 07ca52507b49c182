/*
 * Sends a storage-mode command with a delay, in minutes, typed by the user. The number from the
 * five-digit masked box is passed to the native call, and a non-zero result shows the library's
 * last error. The controls are disabled during the call and enabled again on every path, including
 * after an exception.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Resources;

namespace ElfSerwis
{
    public partial class FormTrybMagazynowania : Form
    {
        private System.Resources.ResourceManager rm;

        public FormTrybMagazynowania()
        {
            InitializeComponent();
            rm = Program.ResMgr;
            OdswiezGUI();
        }

        private void kontrolki(bool aktywne)
        {
            label1.Enabled = aktywne;
            maskedTextBox1.Enabled = aktywne;
            button1.Enabled = aktywne;
        }


        internal void OdswiezGUI()
        {
            this.Text = rm.GetString("trybMagazynowania");
            label1.Text = rm.GetString("trybMagazynowaniaWpr");
        }

        [DllImport("libelfik.dll")]
        static extern int libElfSleepMode(int czasAktywacji, byte verC, byte verR);
        [DllImport("libelfik.dll")]
        static extern int libElfGetLastError(out string strError);
        string s;

        void Button1Click(object sender, EventArgs e)
        {
            try
            {
                kontrolki(false);
                // An empty or partly filled mask makes int.Parse throw, and the catch below
                // reports the error. Both version bytes are passed as 255.
                if (0 != libElfSleepMode(int.Parse(maskedTextBox1.Text), 255, 255))
                {
                    libElfGetLastError(out s);
                    MessageBox.Show(s, rm.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                kontrolki(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, rm.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                kontrolki(true);
            }
        }
    }
}
