/*
 * Reads, edits and writes the meter's A segment, held as a ten-element int array. Button1Click
 * receives the segment from the native library, records the device version and copies three fields
 * into the controls through data2box. Button2Click copies the controls back through box2data and
 * sends the whole array, so fields the form does not show go back as they were read. Writing works
 * only after a successful read, because button2 stays disabled until then and segmentA is created
 * by the read. kontrolki enables the editors according to the version captured at the last read.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Resources;

namespace ElfSerwis
{
    public partial class FormSegmentA : Form
    {
        private System.Resources.ResourceManager rm;

        public FormSegmentA()
        {
            InitializeComponent();
            rm = Program.ResMgr;
            // The list position is the value stored in segmentA[7] by both data2box and box2data,
            // so reordering these entries changes what is written to the device.
            comboBoxJednCiepla.Items.Clear();
            comboBoxJednCiepla.Items.Add("kWh");
            comboBoxJednCiepla.Items.Add("GJ");
            comboBoxJednCiepla.Items.Add("Gcal");
        }

        /// <summary>
        /// The type list is rebuilt in the fixed order that data2box and box2data map to codes 17,
        /// 18, 33 and 34, so the four entries must stay in this order.
        /// </summary>
        internal void OdswiezGUI()
        {
            this.Text = rm.GetString("miejsceMontazu");
            label1.Text = rm.GetString("paramTypII");

            labelJednCiepla.Text = rm.GetString("paramJednCiepla");
            labelNieczuloscDT.Text = rm.GetString("paramNieczuloscDT");

            comboBox1.Items.Clear();
            comboBox1.Items.Add(rm.GetString("paramTypIICP"));
            comboBox1.Items.Add(rm.GetString("paramTypIICZ"));
            comboBox1.Items.Add(rm.GetString("paramTypIIZP"));
            comboBox1.Items.Add(rm.GetString("paramTypIIZZ"));

        }

        [DllImport("libelfik.dll")]
        static extern int libElfSegmentRecv(int[] iSegA, int[] iSegB1, int[] iSegB2, int[] iSegB3);
        [DllImport("libelfik.dll")]
        static extern int libElfSegmentASend(int[] iSegA);
        [DllImport("libelfik.dll")]
        static extern int libElfGetLastError(out string error);
        [DllImport("libelfik.dll")]
        static extern void libElfGetLastVersionElf(out byte total, out byte rest);

        int[] segmentA;
        string s;
        byte elfVersionTotal, elfVersionRest;

        void Button1Click(object sender, EventArgs e)
        {
            kontrolki(false);
            // The array is created on the first read and reused. Only segment A is requested; the
            // three B buffers are passed as null.
            if (null == segmentA) segmentA = new int[10];
            comboBox1.SelectedIndex = -1;
            comboBoxJednCiepla.SelectedIndex = -1;
            textBoxNieczuloscDT.Text = "";
            if (0 != libElfSegmentRecv(segmentA, null, null, null))
            {
                libElfGetLastError(out s);
                MessageBox.Show(s, rm.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                kontrolki(true);
                button2.Enabled = false;
                return;
            }
            // The version is fetched only after a successful receive; kontrolki uses it to decide
            // which editors to enable.
            libElfGetLastVersionElf(out elfVersionTotal, out elfVersionRest);
            data2box();
            button2.Enabled = true;
            kontrolki(true);
        }

        private void data2box()
        {
            // Codes 17, 18, 33 and 34 map to positions 0 to 3, so 33 selects the third entry. Any
            // other code shows a warning and leaves nothing selected.
            if (17 == segmentA[8])
                comboBox1.SelectedIndex = 0;
            else
                if (18 == segmentA[8])
                    comboBox1.SelectedIndex = 1;
                else
                    if (33 == segmentA[8])
                        comboBox1.SelectedIndex = 2;
                    else
                        if (34 == segmentA[8])
                            comboBox1.SelectedIndex = 3;
                        else
                        {
                            MessageBox.Show(rm.GetString("msgKorpusTypII"), rm.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            comboBox1.SelectedIndex = -1;
                        }

            // An out-of-range unit index only shows a warning; the combo keeps the -1 set in
            // Button1Click.
            if (segmentA[7] < comboBoxJednCiepla.Items.Count && segmentA[7] >= 0)
            {
                comboBoxJednCiepla.SelectedIndex = segmentA[7];
            }
            else
            {
                MessageBox.Show(rm.GetString("msgKorpusJednostkaCieplaBlad"), rm.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // The dead band is stored in thousandths, so 1250 is shown as 1.250, using the current
            // culture's decimal separator.
            textBoxNieczuloscDT.Text = (((double)segmentA[5]) / 1000d).ToString("f3");

        }

        void FormSegmentALoad(object sender, EventArgs e)
        {
            // All editors start empty and disabled; they become usable only when kontrolki runs
            // after a read.
            comboBox1.SelectedIndex = -1;
            button2.Enabled = false;

            comboBoxJednCiepla.SelectedIndex = -1;
            textBoxNieczuloscDT.Text = "";

            OdswiezGUI();

            comboBox1.Enabled = false;
            comboBoxJednCiepla.Enabled = false;
            textBoxNieczuloscDT.Enabled = false;

        }

        void Button2Click(object sender, EventArgs e)
        {
            kontrolki(false);
            // box2data returns -1 for an out-of-range dead band and -2 for any exception. In both
            // cases nothing is sent and the controls are enabled again.
            if (0 != box2data())
            {
                kontrolki(true);
                return;
            }
            if (0 != libElfSegmentASend(segmentA))
            {
                libElfGetLastError(out s);
                MessageBox.Show(s, rm.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            kontrolki(true);
        }

        private int box2data()
        {
            try
            {
                // With no selection, no case matches and segmentA[8] keeps the code that was read.
                switch (comboBox1.SelectedIndex)
                {
                    case 0:
                        segmentA[8] = 17;
                        break;
                    case 1:
                        segmentA[8] = 18;
                        break;
                    case 2:
                        segmentA[8] = 33;
                        break;
                    case 3:
                        segmentA[8] = 34;
                        break;
                }
                
                // Parsing uses the current culture, so the decimal separator must match it. Text
                // that fails to parse throws and ends as -2.
                double nieczulosc = double.Parse(textBoxNieczuloscDT.Text);
                if (nieczulosc < 0d || nieczulosc > 3d)
                {
                    MessageBox.Show(rm.GetString("nieczuloscDtPozaZakresem"), rm.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return -1;
                }
                // The range check above allows 0 to 3 inclusive. The value is rounded to whole
                // thousandths: 2.5 becomes 2500.
                segmentA[5] = (int)Math.Round(nieczulosc * 1000d);
                // With no unit selected, segmentA[7] keeps the value that was read.
                if (comboBoxJednCiepla.SelectedIndex >= 0)
                    segmentA[7] = comboBoxJednCiepla.SelectedIndex;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, rm.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return -2;
            }
            return 0;
        }

        void kontrolki(bool aktywne)
        {
            label1.Enabled = aktywne;
            labelJednCiepla.Enabled = aktywne;
            labelNieczuloscDT.Enabled = aktywne;
            labelZakresDT.Enabled = aktywne;
            button1.Enabled = aktywne;
            button2.Enabled = aktywne;
            if (aktywne)
            {
                // The type list needs device version 1.9 or later; the unit and dead band need 2.1
                // or later. For example, version 2.0 enables only comboBox1. Both version bytes
                // stay zero until a successful read, so before that these editors stay disabled.
                if ((1 == elfVersionTotal && elfVersionRest >= 9) || 1 < elfVersionTotal)
                {
                    comboBox1.Enabled = true;
                }
                if ((2 == elfVersionTotal && elfVersionRest >= 1) || 2 < elfVersionTotal)
                {
                    comboBoxJednCiepla.Enabled = true;
                    textBoxNieczuloscDT.Enabled = true;
                }
            }
            else
            {
                comboBox1.Enabled = aktywne;
                comboBoxJednCiepla.Enabled = aktywne;
                textBoxNieczuloscDT.Enabled = aktywne;
            }
        }
    }
}
