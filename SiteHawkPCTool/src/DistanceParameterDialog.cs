/*
 * Lets the user edit distance-to-fault parameters for a list of traces, either one trace at a time
 * or as one shared set. Setting DTFParameterList loads the first entry through the private
 * DTFParameters setter, which fills the text boxes. Every text change re-parses all boxes into
 * nullable fields, where null marks invalid input shown in red, and UpdateOKStatus then enables
 * OK, Prev, Next and the share box. Prev, Next and OK write the current fields back into the list
 * before moving or closing. Every conversion uses distanceUnit, so DistanceUnit needs setting
 * before the list.
 */
using SiteHawkPCTool;
using SiteHawkPCTool.Data;
using static SiteHawkPCTool.Data.Units;
using SiteHawkPCTool.Properties;
using System;
using System.Linq;
using System.Windows.Forms;

namespace SiteHawkPCTool
{
	internal partial class DistanceParameterDialog : Form
	{
		/// <summary>
		/// Designer text of traceLabel, kept as a format string that receives the 1-based trace
		/// number.
		/// </summary>
		readonly string traceLabelFormat;
		/// <summary>
		/// Parallel to smoothingValues: combo index i names smoothingValues[i], so both arrays must
		/// keep the same order.
		/// </summary>
		readonly string[] smoothingNames = new string[] {
			Resources.SmoothingNone,
			Resources.SmoothingMinimum,
			Resources.SmoothingNormal,
			Resources.SmoothingMaximum
		};

		readonly DataSetMetadata.DTFParameterData.SmoothingSettings[] smoothingValues = new DataSetMetadata.DTFParameterData.SmoothingSettings[]
		{
			DataSetMetadata.DTFParameterData.SmoothingSettings.None,
			DataSetMetadata.DTFParameterData.SmoothingSettings.Minimum,
			DataSetMetadata.DTFParameterData.SmoothingSettings.Normal,
			DataSetMetadata.DTFParameterData.SmoothingSettings.Maximum
		};

		UnitInfo distanceUnit;
		DTFParametersWithRanges[] dtfParameterList;
		int dtfParameterIndex;

		/// <summary>
		/// Last parsed values, with distances and loss in display units; null means the box failed
		/// to parse or validate, and the DTFParameters getter needs all five non-null.
		/// </summary>
		double? velocityOfPropagation;
		double? startDistance;
		double? stopDistance;
		double? lossPerMeter;
		DataSetMetadata.DTFParameterData.SmoothingSettings? smoothingSettings;

		/// <summary>
		/// Largest allowed stop distance in source units; roundedMaximumDistance is the same limit
		/// in display units, rounded to two decimals as the label shows it.
		/// </summary>
		double maximumDistance;
		double roundedMaximumDistance;

		public DistanceParameterDialog()
		{
			InitializeComponent();

			traceLabelFormat = traceLabel.Text;

			smoothingComboBox.Items.AddRange(smoothingNames);
		}

		public UnitInfo DistanceUnit
		{
			get
			{
				return distanceUnit;
			}
			set
			{
				distanceUnit = value;

				startDistanceUnitLabel.Text = distanceUnit.ShortName;
				stopDistanceUnitLabel.Text = distanceUnit.ShortName;

				lossPerMeterLabel.Text = string.Format(Resources.LossPerDistanceUnit, distanceUnit.LongName, distanceUnit.ShortName);
			}
		}

		public DTFParametersWithRanges[] DTFParameterList
		{
			set
			{
				dtfParameterList = value;
				// Always shows the first trace; an empty list leads to the cleared, disabled
				// state.
				LoadParametersAtIndex(0);
			}
		}

		void LoadParametersAtIndex(int index)
		{
			// Set before DTFParameters so the TextChanged handlers fired by the setter validate
			// against the new trace.
			dtfParameterIndex = index;

			if (dtfParameterIndex < dtfParameterList.Length)
			{
				var dtfParameterWithRange = dtfParameterList[dtfParameterIndex];

				DTFParameters = dtfParameterWithRange.DTFParameters;

				traceLabel.Text = string.Format(traceLabelFormat, index + 1);
			}
			else
			{
				DTFParameters = null;
			}
		}

		void SaveCurrentParameters()
		{
			if (this.ShareParameters)
			{
				// Each entry receives its own object, since the getter builds a new
				// DTFParameterData on every call.
				foreach (var dtfParameterWithRange in dtfParameterList)
				{
					dtfParameterWithRange.DTFParameters = this.DTFParameters;
				}
			}
			else
			{
				dtfParameterList[dtfParameterIndex].DTFParameters = this.DTFParameters;
			}
		}

		DataSetMetadata.DTFParameterData DTFParameters
		{
			get
			{
				// Distances convert from display to source units; loss per unit is inverted to a
				// distance per unit of loss, converted, and inverted back. If ConvertToSourceUnit
				// multiplied by 2, a loss of 0.5 becomes 2, then 4, then 0.25 per source unit.
				return new DataSetMetadata.DTFParameterData(
					velocityOfPropagation.Value,
					distanceUnit.ConvertToSourceUnit(startDistance.Value),
					distanceUnit.ConvertToSourceUnit(stopDistance.Value),
					1 / distanceUnit.ConvertToSourceUnit(1 / lossPerMeter.Value),
					smoothingSettings.Value);
			}
			set
			{
				if (value == null)
				{
					velocityOfPropagation = null;
					startDistance = null;
					stopDistance = null;
					lossPerMeter = null;
					smoothingSettings = null;

					velocityOfPropagationTextBox.Text = "";
					startDistanceTextBox.Text = "";
					stopDistanceTextBox.Text = "";
					lossPerMeterTextBox.Text = "";
					smoothingComboBox.SelectedIndex = -1;

					velocityOfPropagationTextBox.Enabled = false;
					startDistanceTextBox.Enabled = false;
					stopDistanceTextBox.Enabled = false;
					lossPerMeterTextBox.Enabled = false;
					smoothingComboBox.Enabled = false;
				}
				else
				{
					// Each Text assignment fires TextChanged and a full re-parse; velocity goes
					// first so the maximum distance is current when the stop distance is checked.
					velocityOfPropagationTextBox.Text = value.VelocityOfPropagation.ToString("R");
					startDistanceTextBox.Text = distanceUnit.ConvertFromSourceUnit(value.StartDistance).ToString("F2");
					stopDistanceTextBox.Text = distanceUnit.ConvertFromSourceUnit(value.StopDistance).ToString("F2");
					lossPerMeterTextBox.Text = (1 / distanceUnit.ConvertFromSourceUnit(1 / value.LossPerMeter)).ToString("R");
					// A value missing from smoothingValues gives -1, which clears the selection
					// and leaves smoothing unset.
					smoothingComboBox.SelectedIndex = Array.IndexOf(smoothingValues, value.Smoothing);

					velocityOfPropagationTextBox.Enabled = true;
					startDistanceTextBox.Enabled = true;
					stopDistanceTextBox.Enabled = true;
					lossPerMeterTextBox.Enabled = true;
					smoothingComboBox.Enabled = true;
				}
			}
		}

		public bool ShareParameters
		{
			get
			{
				return shareParametersCheckBox.Checked;
			}
			set
			{
				shareParametersCheckBox.Checked = value;
			}
		}

		void UpdateMaximumDistance()
		{
			// Past the end of the list the fields are empty and there is no trace to measure.
			if (dtfParameterIndex >= dtfParameterList.Length)
				return;

			if (ShareParameters)
			{
				// Shared parameters must fit every trace, so the limit is the smallest maximum
				// over all entries, each from its own DeltaF and NumPoints. The early return above
				// also keeps Min off an empty list.
				this.maximumDistance = dtfParameterList.Select(parameterRange =>
					DataSetMetadata.DTFParameterData.CalculateMaximumDistance(velocityOfPropagation ?? double.NaN, parameterRange.DeltaF, parameterRange.NumPoints)).Min();
			}
			else
			{
				var parameterRange = dtfParameterList[this.dtfParameterIndex];

				this.maximumDistance = DataSetMetadata.DTFParameterData.CalculateMaximumDistance(velocityOfPropagation ?? double.NaN, parameterRange.DeltaF, parameterRange.NumPoints);
			}

			// Converted and rounded so the label and the tolerance check in UpdateParsedValues use
			// the same figure.
			roundedMaximumDistance = System.Math.Round(distanceUnit.ConvertFromSourceUnit(maximumDistance), 2);

			maxDistanceLabel.Text = string.Format(Resources.MaximumDistance, roundedMaximumDistance.ToString("F2"));
		}

		void UpdateParsedValues()
		{
			double value;

			if (double.TryParse(velocityOfPropagationTextBox.Text, out value) && value >= 0 && value <= 1)
			{
				velocityOfPropagation = value;
				velocityOfPropagationTextBox.BackColor = System.Drawing.Color.Empty;
			}
			else
			{
				velocityOfPropagation = null;
				velocityOfPropagationTextBox.BackColor = System.Drawing.Color.Red;
			}

			// Runs before the stop distance check because the limit depends on the velocity just
			// parsed.
			UpdateMaximumDistance();

			if (double.TryParse(startDistanceTextBox.Text, out value) && value >= 0)
			{
				startDistance = value;
				startDistanceTextBox.BackColor = System.Drawing.Color.Empty;
			}
			else
			{
				startDistance = null;
				startDistanceTextBox.BackColor = System.Drawing.Color.Red;
			}

			bool stopDistanceParsed = double.TryParse(stopDistanceTextBox.Text, out value);

			// Example: a limit of 123.456 display units rounds to 123.46; typing 123.46 exceeds
			// the exact limit but passes the branch below and is stored as 123.456. This also
			// accepts the F2 text the setter writes for a stop at the limit.
			if (stopDistanceParsed && distanceUnit.ConvertToSourceUnit(value) <= maximumDistance)
			{
				stopDistance = value;
				stopDistanceTextBox.BackColor = System.Drawing.Color.Empty;
			}
			else
			{
				// Allow almost maximum distance to be automatically corrected to the actual maximum distance.
				if (stopDistanceParsed && value <= roundedMaximumDistance)
				{
					stopDistance = distanceUnit.ConvertFromSourceUnit(maximumDistance);
					stopDistanceTextBox.BackColor = System.Drawing.Color.Empty;
				}
				else
				{
					stopDistance = null;
					stopDistanceTextBox.BackColor = System.Drawing.Color.Red;
				}
			}

			// A stop below the start marks both boxes invalid, since the pair rather than either
			// value is wrong.
			if (stopDistance < startDistance && stopDistance.HasValue && startDistance.HasValue)
			{
				startDistance = null;
				startDistanceTextBox.BackColor = System.Drawing.Color.Red;

				stopDistance = null;
				stopDistanceTextBox.BackColor = System.Drawing.Color.Red;
			}

			if (double.TryParse(lossPerMeterTextBox.Text, out value) && value >= 0)
			{
				lossPerMeter = value;
				lossPerMeterTextBox.BackColor = System.Drawing.Color.Empty;
			}
			else
			{
				lossPerMeter = null;
				lossPerMeterTextBox.BackColor = System.Drawing.Color.Red;
			}
		}

		void velocityOfPropagationTextBox_TextChanged(object sender, EventArgs e)
		{
			// Every box re-parses all fields, because stop distance validity depends on velocity
			// and start distance.
			UpdateParsedValues();
			UpdateOKStatus();
		}

		void startDistanceTextBox_TextChanged(object sender, EventArgs e)
		{
			UpdateParsedValues();
			UpdateOKStatus();
		}

		void stopDistanceTextBox_TextChanged(object sender, EventArgs e)
		{
			UpdateParsedValues();
			UpdateOKStatus();
		}

		void lossPerMeterTextBox_TextChanged(object sender, EventArgs e)
		{
			UpdateParsedValues();
			UpdateOKStatus();
		}

		void smoothingComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (smoothingComboBox.SelectedIndex >= 0)
			{
				smoothingSettings = smoothingValues[smoothingComboBox.SelectedIndex];
			}
			else
			{
				smoothingSettings = null;
			}

			UpdateOKStatus();
		}

		public void UpdateOKStatus()
		{
			bool allValuesParsed = velocityOfPropagation != null &&
				startDistance != null &&
				stopDistance != null &&
				lossPerMeter != null &&
				smoothingSettings != null;
			// Both flags are false for an empty list; with a single entry both are true.
			bool atFirstTrace = dtfParameterIndex == 0 && dtfParameterList.Length != 0;
			bool atLastTrace = dtfParameterIndex == dtfParameterList.Length - 1 && dtfParameterList.Length != 0;
			bool shareParameters = ShareParameters;

			// OK needs the last trace unless one shared set covers all traces, in which case
			// stepping is disabled.
			okButton.Enabled = allValuesParsed && (atLastTrace || shareParameters);
			prevButton.Enabled = allValuesParsed && !atFirstTrace && !shareParameters;
			nextButton.Enabled = allValuesParsed && !atLastTrace && !shareParameters;
			// Sharing can only be toggled on the first trace, and while it is on Prev and Next
			// stay disabled, so the dialog remains there.
			shareParametersCheckBox.Enabled = atFirstTrace;
		}

		void okButton_Click(object sender, EventArgs e)
		{
			// Saves before closing so the caller reads the edited parameters from the list entries
			// it passed in.
			SaveCurrentParameters();

			DialogResult = DialogResult.OK;
			Close();
		}

		void prevButton_Click(object sender, EventArgs e)
		{
			// Saving first keeps edits to the current trace; loading fires the re-parse, and
			// UpdateOKStatus then refreshes the buttons for the new index.
			SaveCurrentParameters();

			LoadParametersAtIndex(dtfParameterIndex - 1);

			UpdateOKStatus();
		}

		void nextButton_Click(object sender, EventArgs e)
		{
			SaveCurrentParameters();

			LoadParametersAtIndex(dtfParameterIndex + 1);

			UpdateOKStatus();
		}

		void shareParametersCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Toggling changes which traces bound the maximum distance, so the stop distance is
			// re-validated.
			UpdateMaximumDistance();
			UpdateParsedValues();
			UpdateOKStatus();
		}
	}
}
