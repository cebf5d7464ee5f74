/*
 * Edits an axis unit and range. unit, minValue and maxValue are the dialog's state, and the text
 * boxes mirror it. Setters write the state and the text while ignoreInput keeps the change
 * handlers from reading rounded text back into the values. Typing stores each value that parses,
 * and OK is enabled only while both boxes parse and min is below max. A new unit converts both
 * values through the source unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static SiteHawkPCTool.Data.Units;

namespace SiteHawkPCTool
{
	/// <summary>
	/// Settings > X Axis / Y Axis: the axis unit and its shown range. Minimum and maximum are in
	/// the chosen unit, so choosing another unit converts the values in the boxes. OK needs two
	/// numbers, the minimum below the maximum.
	/// </summary>
	internal class AxisEditorDialog : Form
	{
		private UnitInfo unit;
		private double minValue;
		private double maxValue;
		/// <summary>
		/// While this is true, the handlers treat a control change as programmatic and leave the
		/// stored state alone.
		/// </summary>
		private bool ignoreInput;

		private Label unitLabel;
		private ComboBox unitComboBox;
		private Label minLabel;
		private TextBox minTextBox;
		private Label maxLabel;
		private TextBox maxTextBox;
		private Button okButton;
		private Button cancelButton;

		public AxisEditorDialog()
		{
			InitializeComponent();
			// Only values set after a change to NumberFormat use the new format.
			NumberFormat = "F2";
		}

		public string NumberFormat { get; set; }

		public IReadOnlyList<UnitInfo> AllowedUnits
		{
			set
			{
				ignoreInput = true;
				unitComboBox.Items.Clear();
				unitComboBox.Items.AddRange(value.Cast<object>().ToArray());
				ignoreInput = false;
			}
		}

		/// <summary>
		/// Set after AllowedUnits; the unit is selected in the list when it is one of them.
		/// </summary>
		public UnitInfo Unit
		{
			get
			{
				return unit;
			}
			set
			{
				unit = value;
				ignoreInput = true;
				// A unit not in the list gives IndexOf -1, which leaves nothing selected. The
				// change event that fires meanwhile returns early, so no conversion happens.
				unitComboBox.SelectedIndex = unitComboBox.Items.IndexOf(value);
				ignoreInput = false;
			}
		}

		public double MinValue
		{
			get
			{
				return minValue;
			}
			set
			{
				minValue = value;
				ShowValue(minTextBox, value);
			}
		}

		public double MaxValue
		{
			get
			{
				return maxValue;
			}
			set
			{
				maxValue = value;
				ShowValue(maxTextBox, value);
			}
		}

		/// <summary>
		/// The shown text is rounded to NumberFormat; the value itself is kept unrounded.
		/// </summary>
		private void ShowValue(TextBox textBox, double value)
		{
			ignoreInput = true;
			textBox.Text = value.ToString(NumberFormat);
			ignoreInput = false;
		}

		private void unitComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			UnitInfo newUnit = unitComboBox.SelectedItem as UnitInfo;
			// With no previous unit there is nothing to convert from, so the new selection is not
			// applied to the values.
			if (ignoreInput || newUnit == null || unit == null)
			{
				return;
			}

			// The range stays the same span in the source unit.
			double min = newUnit.ConvertFromSourceUnit(unit.ConvertToSourceUnit(minValue));
			double max = newUnit.ConvertFromSourceUnit(unit.ConvertToSourceUnit(maxValue));
			// unit changes before the setters, so a later unit change converts from the new unit.
			unit = newUnit;
			MinValue = min;
			MaxValue = max;
		}

		private void valueTextBox_TextChanged(object sender, EventArgs e)
		{
			// Both boxes are parsed every time, since OK depends on both.
			bool minParsed = double.TryParse(minTextBox.Text, out double min);
			bool maxParsed = double.TryParse(maxTextBox.Text, out double max);
			// During ShowValue the text is rounded, so it is not stored. For example, 1.234 shows
			// as "1.23" while minValue stays 1.234.
			if (!ignoreInput && minParsed)
			{
				minValue = min;
			}
			if (!ignoreInput && maxParsed)
			{
				maxValue = max;
			}
			// The stored values are compared, so min 5 with max 3 disables OK even though both
			// parse.
			okButton.Enabled = minParsed && maxParsed && minValue < maxValue;
		}

		private void InitializeComponent()
		{
			this.unitLabel = new System.Windows.Forms.Label();
			this.unitComboBox = new System.Windows.Forms.ComboBox();
			this.minLabel = new System.Windows.Forms.Label();
			this.minTextBox = new System.Windows.Forms.TextBox();
			this.maxLabel = new System.Windows.Forms.Label();
			this.maxTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.unitLabel.AutoSize = true;
			this.unitLabel.Location = new System.Drawing.Point(12, 15);
			this.unitLabel.Text = "Unit";

			this.unitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.unitComboBox.Location = new System.Drawing.Point(90, 12);
			this.unitComboBox.Name = "unitComboBox";
			this.unitComboBox.Size = new System.Drawing.Size(180, 21);
			this.unitComboBox.SelectedIndexChanged += new System.EventHandler(this.unitComboBox_SelectedIndexChanged);

			this.minLabel.AutoSize = true;
			this.minLabel.Location = new System.Drawing.Point(12, 45);
			this.minLabel.Text = "Minimum";

			this.minTextBox.Location = new System.Drawing.Point(90, 42);
			this.minTextBox.Name = "minTextBox";
			this.minTextBox.Size = new System.Drawing.Size(180, 20);
			this.minTextBox.TextChanged += new System.EventHandler(this.valueTextBox_TextChanged);

			this.maxLabel.AutoSize = true;
			this.maxLabel.Location = new System.Drawing.Point(12, 75);
			this.maxLabel.Text = "Maximum";

			this.maxTextBox.Location = new System.Drawing.Point(90, 72);
			this.maxTextBox.Name = "maxTextBox";
			this.maxTextBox.Size = new System.Drawing.Size(180, 20);
			this.maxTextBox.TextChanged += new System.EventHandler(this.valueTextBox_TextChanged);

			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(114, 108);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.Text = "OK";

			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(195, 108);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.Text = "Cancel";

			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(284, 143);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.unitLabel, this.unitComboBox, this.minLabel, this.minTextBox,
				this.maxLabel, this.maxTextBox, this.okButton, this.cancelButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AxisEditorDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Axis";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
