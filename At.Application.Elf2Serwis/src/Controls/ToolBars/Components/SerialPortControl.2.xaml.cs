/*
 * Refreshes a combo box with the machine's serial port names every time its drop-down opens, so
 * ports added or removed since then appear.
 */
using System;
using System.IO.Ports;
using System.Windows.Controls;

namespace At.Application.Elf2Serwis.Controls.ToolBars.Components
{
	/// <summary>
	/// Interaction logic for SerialPortControl.xaml
	/// </summary>
	public partial class SerialPortControl : UserControl
	{
		public SerialPortControl()
		{
			InitializeComponent();
		}

		private void ComboBox_OnDropDownOpened(object sender, EventArgs e)
		{
			// Senders that are not combo boxes are ignored.
			if (!(sender is ComboBox portList))
			{
				return;
			}

			portList.ItemsSource = SerialPort.GetPortNames();
		}
	}
}
