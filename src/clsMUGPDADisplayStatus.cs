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
		/// <summary>
		/// Shown without taking the focus from the busy form, whose keys must still work after.
		/// </summary>
		private class frmStatus : Form
		{
			protected override bool ShowWithoutActivation
			{
				get { return true; }
			}
		}

		private Form m_oForm;
		private Label m_oTitle;
		private Label m_oMessage;

		/// <summary>
		/// Shows the title and message, painted at once, since the caller keeps the UI thread
		/// busy right after.
		/// </summary>
		public void DisplayStatus(string sTitle, string sMessage)
		{
			if (m_oForm == null || m_oForm.IsDisposed)
			{
				m_oForm = new frmStatus();
				m_oForm.FormBorderStyle = FormBorderStyle.FixedSingle;
				m_oForm.ControlBox = false;
				m_oForm.ShowInTaskbar = false;
				m_oForm.StartPosition = FormStartPosition.CenterScreen;
				m_oForm.ClientSize = new Size(200, 60);
				m_oMessage = new Label();
				m_oMessage.Dock = DockStyle.Fill;
				m_oMessage.TextAlign = ContentAlignment.MiddleCenter;
				m_oTitle = new Label();
				m_oTitle.Dock = DockStyle.Top;
				m_oTitle.TextAlign = ContentAlignment.MiddleCenter;
				m_oTitle.Font = new Font(m_oTitle.Font, FontStyle.Bold);
				m_oForm.Controls.Add(m_oMessage);
				m_oForm.Controls.Add(m_oTitle);
			}
			m_oTitle.Text = sTitle;
			m_oMessage.Text = sMessage;
			m_oForm.Show();
			m_oForm.BringToFront();
			// The window is mapped and painted by the message loop, which the caller does not
			// reach again until its work is done.
			Application.DoEvents();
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
