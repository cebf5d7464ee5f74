/*
 * Shows four free-text fields that the caller sets and reads back as plain strings, with no
 * parsing or checking. OK and Cancel each set the matching DialogResult and close the form.
 */
using SiteHawkPCTool;
using System;
using System.Windows.Forms;

namespace SiteHawkPCTool
{
	public partial class TraceMetadataEditor : Form
	{
		public string Date
		{
			get
			{
				return dateTextBox.Text;
			}
			set
			{
				dateTextBox.Text = value;
			}
		}

		public string Time
		{
			get
			{
				return timeTextBox.Text;
			}
			set
			{
				timeTextBox.Text = value;
			}
		}

		public string SerialNumber
		{
			get
			{
				return serialNumberTextBox.Text;
			}
			set
			{
				serialNumberTextBox.Text = value;
			}
		}

		public string DeviceModel
		{
			get
			{
				return deviceModelTextBox.Text;
			}
			set
			{
				deviceModelTextBox.Text = value;
			}
		}

		public TraceMetadataEditor()
		{
			InitializeComponent();
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}
}
