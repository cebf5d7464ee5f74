using System.ComponentModel;
using System.Windows.Forms;
namespace SiteHawkPCTool
{
	partial class MarkerEditorDialog
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// 
		/// </summary>
		private IContainer components = null;
		private TextBox valueTextBox;
		private Button okButton;
		private Label unitLabel;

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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MarkerEditorDialog));
			this.valueTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.unitLabel = new System.Windows.Forms.Label();

			this.SuspendLayout();
			// 
			// valueTextBox
			// 
			resources.ApplyResources(this.valueTextBox, "valueTextBox");
			this.valueTextBox.Name = "valueTextBox";
			this.valueTextBox.TextChanged += new System.EventHandler(this.valueTextBox_TextChanged);
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// unitLabel
			// 
			resources.ApplyResources(this.unitLabel, "unitLabel");
			this.unitLabel.Name = "unitLabel";
			// 
			// MarkerEditorDialog
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.unitLabel);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.valueTextBox);
			this.Name = "MarkerEditorDialog";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
