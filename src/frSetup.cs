/*
 * A settings dialog filled from Helper's registry values; edits stay in the controls until OK
 * writes both back and closes with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using PictureSizer.Helpers;

namespace PictureSizer
{
	public class frSetup : Form
	{
		private NumericUpDown m_MaxSize = new NumericUpDown();
		private CheckBox m_ShowSetup = new CheckBox();

		public frSetup()
		{
			Text = "PictuSizer settings";
			Label label = new Label();
			label.Text = "Longest side (pixels):";
			label.SetBounds(10, 12, 140, 20);
			m_MaxSize.SetBounds(160, 10, 80, 20);
			m_MaxSize.Minimum = 1;
			m_MaxSize.Maximum = 20000;
			// Minimum and Maximum are set first because a Value outside them throws; a stored
			// MaxSize below 1 or above 20000 would still throw here.
			m_MaxSize.Value = Helper.MaxSize;
			m_ShowSetup.Text = "Show this screen before resizing";
			m_ShowSetup.SetBounds(10, 40, 260, 20);
			m_ShowSetup.Checked = Helper.ShowSetup;
			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(160, 70, 80, 25);
			ok.Click += new EventHandler(ok_Click);
			AcceptButton = ok;
			Controls.AddRange(new Control[] { label, m_MaxSize, m_ShowSetup, ok });
		}
		/// <summary>
		/// The only place the dialog saves; closing it any other way discards the edits.
		/// </summary>
		private void ok_Click(object sender, EventArgs e)
		{
			Helper.MaxSize = (int)m_MaxSize.Value;
			Helper.ShowSetup = m_ShowSetup.Checked;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
