using System;
using System.Drawing;
using System.Windows.Forms;

namespace MUGPDADisplayStatus
{
	/// <summary>
	/// A small status window that tells the user what the busy form is doing.
	/// </summary>
	public class clsMUGPDADisplayStatus
	{
		private Form m_oForm;
		private Label m_oLabel;

		/// <summary>
		/// Shows the title and message, painted at once, since the caller keeps the UI thread
		/// busy right after.
		/// </summary>
		public void DisplayStatus(string sTitle, string sMessage)
		{
			if (m_oForm == null || m_oForm.IsDisposed)
			{
				m_oForm = new Form();
				m_oForm.FormBorderStyle = FormBorderStyle.FixedDialog;
				m_oForm.ControlBox = false;
				m_oForm.ShowInTaskbar = false;
				m_oForm.StartPosition = FormStartPosition.CenterScreen;
				m_oForm.ClientSize = new Size(200, 60);
				m_oLabel = new Label();
				m_oLabel.Dock = DockStyle.Fill;
				m_oLabel.TextAlign = ContentAlignment.MiddleCenter;
				m_oForm.Controls.Add(m_oLabel);
			}
			m_oForm.Text = sTitle;
			m_oLabel.Text = sMessage;
			m_oForm.Show();
			m_oForm.BringToFront();
			m_oForm.Refresh();
		}

		public void HideStatus()
		{
			if (m_oForm != null && !m_oForm.IsDisposed)
			{
				m_oForm.Hide();
			}
		}
	}
}
