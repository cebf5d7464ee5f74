using System.ComponentModel;
using System.Windows.Forms;
namespace SiteHawkPCTool
{
	partial class TraceMetadataEditor
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// 
		/// </summary>
		private IContainer components = null;
		private Label dateLabel;
		private TextBox dateTextBox;
		private TextBox timeTextBox;
		private Label timeLabel;
		private TextBox serialNumberTextBox;
		private Label serialNumberLabel;
		private TextBox deviceModelTextBox;
		private Label deviceModelLabel;
		private Button cancelButton;
		private Button okButton;

		/// <summary>
		/// Clean up any resources being used.
		/// 
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// 
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(TraceMetadataEditor));
			this.dateLabel = new System.Windows.Forms.Label();
			this.dateTextBox = new System.Windows.Forms.TextBox();
			this.timeTextBox = new System.Windows.Forms.TextBox();
			this.timeLabel = new System.Windows.Forms.Label();
			this.serialNumberTextBox = new System.Windows.Forms.TextBox();
			this.serialNumberLabel = new System.Windows.Forms.Label();
			this.deviceModelTextBox = new System.Windows.Forms.TextBox();
			this.deviceModelLabel = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();

			this.SuspendLayout();
			// 
			// dateLabel
			// 
			resources.ApplyResources(this.dateLabel, "dateLabel");
			this.dateLabel.Name = "dateLabel";
			// 
			// dateTextBox
			// 
			resources.ApplyResources(this.dateTextBox, "dateTextBox");
			this.dateTextBox.Name = "dateTextBox";
			// 
			// timeTextBox
			// 
			resources.ApplyResources(this.timeTextBox, "timeTextBox");
			this.timeTextBox.Name = "timeTextBox";
			// 
			// timeLabel
			// 
			resources.ApplyResources(this.timeLabel, "timeLabel");
			this.timeLabel.Name = "timeLabel";
			// 
			// serialNumberTextBox
			// 
			resources.ApplyResources(this.serialNumberTextBox, "serialNumberTextBox");
			this.serialNumberTextBox.Name = "serialNumberTextBox";
			// 
			// serialNumberLabel
			// 
			resources.ApplyResources(this.serialNumberLabel, "serialNumberLabel");
			this.serialNumberLabel.Name = "serialNumberLabel";
			// 
			// deviceModelTextBox
			// 
			resources.ApplyResources(this.deviceModelTextBox, "deviceModelTextBox");
			this.deviceModelTextBox.Name = "deviceModelTextBox";
			// 
			// deviceModelLabel
			// 
			resources.ApplyResources(this.deviceModelLabel, "deviceModelLabel");
			this.deviceModelLabel.Name = "deviceModelLabel";
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// TraceMetadataEditor
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.deviceModelTextBox);
			this.Controls.Add(this.deviceModelLabel);
			this.Controls.Add(this.serialNumberTextBox);
			this.Controls.Add(this.serialNumberLabel);
			this.Controls.Add(this.timeTextBox);
			this.Controls.Add(this.timeLabel);
			this.Controls.Add(this.dateTextBox);
			this.Controls.Add(this.dateLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TraceMetadataEditor";
			this.ShowIcon = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
