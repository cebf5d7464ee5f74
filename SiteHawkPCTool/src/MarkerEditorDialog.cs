/*
 * Edits one number beside a unit label, keeping OK enabled only while the text parses as a double.
 */
using SiteHawkPCTool;
using System;
using System.Windows.Forms;

namespace SiteHawkPCTool
{
	public partial class MarkerEditorDialog : Form
	{
		private double value;
		/// <summary>
		/// Set while Value writes the text so the handler does not re-parse the F-formatted,
		/// possibly rounded text over the exact value; finally clears it even if the write throws.
		/// </summary>
		private bool ignoreTextChangedEvent;
		private bool valueParsed = true;

		public string Unit
		{
			set
			{
				unitLabel.Text = value;
			}
		}

		public double Value
		{
			get
			{
				return value;
			}
			set
			{
				// The text is also refilled when it does not show the value, as on a fresh dialog or
				// after a failed parse.
				if (this.value != value || valueTextBox.Text != value.ToString("F"))
				{
					this.value = value;
					this.valueParsed = true;
					this.ignoreTextChangedEvent = true;
					try
					{
						valueTextBox.Text = value.ToString("F");
					}
					finally
					{
						this.ignoreTextChangedEvent = false;
					}
					ValidateValue();
				}
			}

		}

		public MarkerEditorDialog()
		{
			InitializeComponent();
		}

		private void valueTextBox_TextChanged(object sender, EventArgs e)
		{
			if (this.ignoreTextChangedEvent)
			{
				return;
			}
			
			// On failure TryParse stores 0 in value, so Value reads 0 while OK is disabled.
			valueParsed = double.TryParse(valueTextBox.Text, out value);
			ValidateValue();
		}

		private void ValidateValue()
		{
			okButton.Enabled = valueParsed;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
