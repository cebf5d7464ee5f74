using SiteHawkPCTool;
using System;

namespace SiteHawkPCTool
{
	partial class DistanceParameterDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label startDistanceLabel;
		private System.Windows.Forms.TextBox startDistanceTextBox;
		private System.Windows.Forms.Label stopDistanceLabel;
		private System.Windows.Forms.TextBox stopDistanceTextBox;
		private System.Windows.Forms.Label lossPerMeterLabel;
		private System.Windows.Forms.TextBox lossPerMeterTextBox;
		private System.Windows.Forms.Label velocityOfPropagationLabel;
		private System.Windows.Forms.TextBox velocityOfPropagationTextBox;
		private System.Windows.Forms.ComboBox smoothingComboBox;
		private System.Windows.Forms.Label smootingLabel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Label stopDistanceUnitLabel;
		private System.Windows.Forms.Label startDistanceUnitLabel;
		private System.Windows.Forms.Button prevButton;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Label maxDistanceLabel;
		private System.Windows.Forms.CheckBox shareParametersCheckBox;
		private System.Windows.Forms.Label traceLabel;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DistanceParameterDialog));
			this.startDistanceLabel = new System.Windows.Forms.Label();
			this.startDistanceTextBox = new System.Windows.Forms.TextBox();
			this.stopDistanceLabel = new System.Windows.Forms.Label();
			this.stopDistanceTextBox = new System.Windows.Forms.TextBox();
			this.lossPerMeterLabel = new System.Windows.Forms.Label();
			this.lossPerMeterTextBox = new System.Windows.Forms.TextBox();
			this.velocityOfPropagationLabel = new System.Windows.Forms.Label();
			this.velocityOfPropagationTextBox = new System.Windows.Forms.TextBox();
			this.smoothingComboBox = new System.Windows.Forms.ComboBox();
			this.smootingLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.stopDistanceUnitLabel = new System.Windows.Forms.Label();
			this.startDistanceUnitLabel = new System.Windows.Forms.Label();
			this.prevButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.maxDistanceLabel = new System.Windows.Forms.Label();
			this.shareParametersCheckBox = new System.Windows.Forms.CheckBox();
			this.traceLabel = new System.Windows.Forms.Label();

			this.SuspendLayout();
			// 
			// startDistanceLabel
			// 
			resources.ApplyResources(this.startDistanceLabel, "startDistanceLabel");
			this.startDistanceLabel.Name = "startDistanceLabel";
			// 
			// startDistanceTextBox
			// 
			resources.ApplyResources(this.startDistanceTextBox, "startDistanceTextBox");
			this.startDistanceTextBox.Name = "startDistanceTextBox";
			this.startDistanceTextBox.TextChanged += new System.EventHandler(this.startDistanceTextBox_TextChanged);
			// 
			// stopDistanceLabel
			// 
			resources.ApplyResources(this.stopDistanceLabel, "stopDistanceLabel");
			this.stopDistanceLabel.Name = "stopDistanceLabel";
			// 
			// stopDistanceTextBox
			// 
			resources.ApplyResources(this.stopDistanceTextBox, "stopDistanceTextBox");
			this.stopDistanceTextBox.Name = "stopDistanceTextBox";
			this.stopDistanceTextBox.TextChanged += new System.EventHandler(this.stopDistanceTextBox_TextChanged);
			// 
			// lossPerMeterLabel
			// 
			resources.ApplyResources(this.lossPerMeterLabel, "lossPerMeterLabel");
			this.lossPerMeterLabel.Name = "lossPerMeterLabel";
			// 
			// lossPerMeterTextBox
			// 
			resources.ApplyResources(this.lossPerMeterTextBox, "lossPerMeterTextBox");
			this.lossPerMeterTextBox.Name = "lossPerMeterTextBox";
			this.lossPerMeterTextBox.TextChanged += new System.EventHandler(this.lossPerMeterTextBox_TextChanged);
			// 
			// velocityOfPropagationLabel
			// 
			resources.ApplyResources(this.velocityOfPropagationLabel, "velocityOfPropagationLabel");
			this.velocityOfPropagationLabel.Name = "velocityOfPropagationLabel";
			// 
			// velocityOfPropagationTextBox
			// 
			resources.ApplyResources(this.velocityOfPropagationTextBox, "velocityOfPropagationTextBox");
			this.velocityOfPropagationTextBox.Name = "velocityOfPropagationTextBox";
			this.velocityOfPropagationTextBox.TextChanged += new System.EventHandler(this.velocityOfPropagationTextBox_TextChanged);
			// 
			// smoothingComboBox
			// 
			this.smoothingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.smoothingComboBox.FormattingEnabled = true;
			resources.ApplyResources(this.smoothingComboBox, "smoothingComboBox");
			this.smoothingComboBox.Name = "smoothingComboBox";
			this.smoothingComboBox.SelectedIndexChanged += new System.EventHandler(this.smoothingComboBox_SelectedIndexChanged);
			// 
			// smootingLabel
			// 
			resources.ApplyResources(this.smootingLabel, "smootingLabel");
			this.smootingLabel.Name = "smootingLabel";
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// stopDistanceUnitLabel
			// 
			resources.ApplyResources(this.stopDistanceUnitLabel, "stopDistanceUnitLabel");
			this.stopDistanceUnitLabel.Name = "stopDistanceUnitLabel";
			// 
			// startDistanceUnitLabel
			// 
			resources.ApplyResources(this.startDistanceUnitLabel, "startDistanceUnitLabel");
			this.startDistanceUnitLabel.Name = "startDistanceUnitLabel";
			// 
			// prevButton
			// 
			resources.ApplyResources(this.prevButton, "prevButton");
			this.prevButton.Name = "prevButton";
			this.prevButton.UseVisualStyleBackColor = true;
			this.prevButton.Click += new System.EventHandler(this.prevButton_Click);
			// 
			// nextButton
			// 
			resources.ApplyResources(this.nextButton, "nextButton");
			this.nextButton.Name = "nextButton";
			this.nextButton.UseVisualStyleBackColor = true;
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// maxDistanceLabel
			// 
			resources.ApplyResources(this.maxDistanceLabel, "maxDistanceLabel");
			this.maxDistanceLabel.Name = "maxDistanceLabel";
			// 
			// shareParametersCheckBox
			// 
			resources.ApplyResources(this.shareParametersCheckBox, "shareParametersCheckBox");
			this.shareParametersCheckBox.Name = "shareParametersCheckBox";
			this.shareParametersCheckBox.UseVisualStyleBackColor = true;
			this.shareParametersCheckBox.CheckedChanged += new System.EventHandler(this.shareParametersCheckBox_CheckedChanged);
			// 
			// traceLabel
			// 
			resources.ApplyResources(this.traceLabel, "traceLabel");
			this.traceLabel.Name = "traceLabel";
			// 
			// DistanceParameterDialog
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.traceLabel);
			this.Controls.Add(this.shareParametersCheckBox);
			this.Controls.Add(this.maxDistanceLabel);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.prevButton);
			this.Controls.Add(this.startDistanceUnitLabel);
			this.Controls.Add(this.stopDistanceUnitLabel);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.smootingLabel);
			this.Controls.Add(this.smoothingComboBox);
			this.Controls.Add(this.velocityOfPropagationTextBox);
			this.Controls.Add(this.velocityOfPropagationLabel);
			this.Controls.Add(this.lossPerMeterTextBox);
			this.Controls.Add(this.lossPerMeterLabel);
			this.Controls.Add(this.stopDistanceTextBox);
			this.Controls.Add(this.stopDistanceLabel);
			this.Controls.Add(this.startDistanceTextBox);
			this.Controls.Add(this.startDistanceLabel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DistanceParameterDialog";
			this.ShowIcon = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
