/*
 * Checks two small numbers typed by the technician and passes them to the native driver routine
 * that starts the heat/volume test, then reports the outcome. buttonOk_Click parses the volume box
 * and then the cycle box, filling an empty cycle box with "1". It calls the driver, and on a
 * non-zero return it fetches the driver's last error text. Load replaces the designer texts with
 * strings from Program.ResMgr, so that manager must be set before the form is shown.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Runtime.InteropServices;

namespace ElfSerwis
{
	public partial class FormTrybTestCieplaObjetosc : System.Windows.Forms.Form
	{
		private int i;
		private byte b;
		private byte ilosCykli;
		private string s;
		private ResourceManager _res;

		[DllImport("libelfik.dll")]
		private static extern int libElfTestCieploZobjetoscia(byte objetosc, byte ilosCykli);

		[DllImport("libelfik.dll")]
		private static extern int libElfGetLastError(out string error);

		public FormTrybTestCieplaObjetosc()
		{
			InitializeComponent();
			_res = Program.ResMgr;
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			try {
				// Parse throws on an empty box or on values above 255, such as 300, which the
				// three-digit mask allows.
				b = byte.Parse(maskedTextBoxPrzysrostObjCykl.Text);
				if ((b < 1) || (b > 255))
				{
					MessageBox.Show(_res.GetString("fTrybTestCieplaObjBlad"), _res.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				if (maskedTextBoxObjetosc.Text.Length == 0)
				{
					// An empty cycle count means one cycle.
					maskedTextBoxObjetosc.Text = "1";
				}
				ilosCykli = byte.Parse(maskedTextBoxObjetosc.Text);
				if ((ilosCykli < 1) || (ilosCykli > 255))
				{
					MessageBox.Show(_res.GetString("fTrybTestCieplaObjBlad"), _res.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				i = libElfTestCieploZobjetoscia(b, ilosCykli);
				// Any non-zero return counts as failure.
				if (i != 0)
				{
					libElfGetLastError(out s);
					MessageBox.Show(s, _res.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				else
				{
					MessageBox.Show(_res.GetString("fTrybTestCieplaObjOk"), _res.GetString("program"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				// Exceptions skip Close, so the dialog stays open for correction.
				return;
			}

			// This is reached after either driver outcome, so a failed call also closes the
			// dialog.
			Close();
		}

		private void buttonAnuluj_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void FormTrybTestCieplaObjetosc_Load(object sender, EventArgs e)
		{
			Text = _res.GetString("fTrybTestCieplaObj");
			labelIloscCykli.Text = _res.GetString("fTrybTestCieplaObjIlosCykli"); // Ilość cykli
			labelPrzyrostObj.Text = _res.GetString("fTrybTestCieplaObjPrzyrostObj"); // Przyrost objętości na cykl
			toolTip1.SetToolTip(buttonOk, _res.GetString("fTrybTestCieplaObjBtnOK")); // 'włącza' tryb test ciepła/objętości
			toolTip1.SetToolTip(buttonAnuluj, _res.GetString("btnAnuluj"));
		}
	}
}
