namespace SiteHawkPCTool
{
    partial class EditDeltaDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditDeltaDialog));
            this.position1Label = new System.Windows.Forms.Label();
            this.position1MarkerComboBox = new System.Windows.Forms.ComboBox();
            this.position1MarkerLabel = new System.Windows.Forms.Label();
            this.position1TraceLabel = new System.Windows.Forms.Label();
            this.position1TraceComboBox = new System.Windows.Forms.ComboBox();
            this.position2Label = new System.Windows.Forms.Label();
            this.position2MarkerChoice = new System.Windows.Forms.RadioButton();
            this.position2MarkerComboBox = new System.Windows.Forms.ComboBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.position2LimitLineChoice = new System.Windows.Forms.RadioButton();
            this.position2TraceChoice = new System.Windows.Forms.RadioButton();
            this.position2TraceComboBox = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // position1Label
            // 
            resources.ApplyResources(this.position1Label, "position1Label");
            this.position1Label.Name = "position1Label";
            // 
            // position1MarkerComboBox
            // 
            this.position1MarkerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.position1MarkerComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.position1MarkerComboBox, "position1MarkerComboBox");
            this.position1MarkerComboBox.Name = "position1MarkerComboBox";
            this.position1MarkerComboBox.SelectedIndexChanged += new System.EventHandler(this.userInputChanged);
            // 
            // position1MarkerLabel
            // 
            resources.ApplyResources(this.position1MarkerLabel, "position1MarkerLabel");
            this.position1MarkerLabel.Name = "position1MarkerLabel";
            // 
            // position1TraceLabel
            // 
            resources.ApplyResources(this.position1TraceLabel, "position1TraceLabel");
            this.position1TraceLabel.Name = "position1TraceLabel";
            // 
            // position1TraceComboBox
            // 
            this.position1TraceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.position1TraceComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.position1TraceComboBox, "position1TraceComboBox");
            this.position1TraceComboBox.Name = "position1TraceComboBox";
            this.position1TraceComboBox.SelectedIndexChanged += new System.EventHandler(this.userInputChanged);
            // 
            // position2Label
            // 
            resources.ApplyResources(this.position2Label, "position2Label");
            this.position2Label.Name = "position2Label";
            // 
            // position2MarkerChoice
            // 
            resources.ApplyResources(this.position2MarkerChoice, "position2MarkerChoice");
            this.position2MarkerChoice.Name = "position2MarkerChoice";
            this.position2MarkerChoice.TabStop = true;
            this.position2MarkerChoice.UseVisualStyleBackColor = true;
            this.position2MarkerChoice.CheckedChanged += new System.EventHandler(this.userInputChanged);
            // 
            // position2MarkerComboBox
            // 
            this.position2MarkerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.position2MarkerComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.position2MarkerComboBox, "position2MarkerComboBox");
            this.position2MarkerComboBox.Name = "position2MarkerComboBox";
            this.position2MarkerComboBox.SelectedIndexChanged += new System.EventHandler(this.userInputChanged);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.position2MarkerChoice, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.position2MarkerComboBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.position2LimitLineChoice, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.position2TraceChoice, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.position2TraceComboBox, 1, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // position2LimitLineChoice
            // 
            resources.ApplyResources(this.position2LimitLineChoice, "position2LimitLineChoice");
            this.position2LimitLineChoice.Name = "position2LimitLineChoice";
            this.position2LimitLineChoice.TabStop = true;
            this.position2LimitLineChoice.UseVisualStyleBackColor = true;
            this.position2LimitLineChoice.CheckedChanged += new System.EventHandler(this.userInputChanged);
            // 
            // position2TraceChoice
            // 
            resources.ApplyResources(this.position2TraceChoice, "position2TraceChoice");
            this.position2TraceChoice.Name = "position2TraceChoice";
            this.position2TraceChoice.TabStop = true;
            this.position2TraceChoice.UseVisualStyleBackColor = true;
            this.position2TraceChoice.CheckedChanged += new System.EventHandler(this.userInputChanged);
            // 
            // position2TraceComboBox
            // 
            this.position2TraceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.position2TraceComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.position2TraceComboBox, "position2TraceComboBox");
            this.position2TraceComboBox.Name = "position2TraceComboBox";
            this.position2TraceComboBox.SelectedIndexChanged += new System.EventHandler(this.userInputChanged);
            // 
            // EditDeltaDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.position2Label);
            this.Controls.Add(this.position1TraceComboBox);
            this.Controls.Add(this.position1TraceLabel);
            this.Controls.Add(this.position1MarkerLabel);
            this.Controls.Add(this.position1MarkerComboBox);
            this.Controls.Add(this.position1Label);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "EditDeltaDialog";
            this.ShowIcon = false;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label position1Label;
        private System.Windows.Forms.ComboBox position1MarkerComboBox;
        private System.Windows.Forms.Label position1MarkerLabel;
        private System.Windows.Forms.Label position1TraceLabel;
        private System.Windows.Forms.ComboBox position1TraceComboBox;
        private System.Windows.Forms.Label position2Label;
        private System.Windows.Forms.RadioButton position2MarkerChoice;
        private System.Windows.Forms.ComboBox position2MarkerComboBox;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.RadioButton position2LimitLineChoice;
        private System.Windows.Forms.RadioButton position2TraceChoice;
        private System.Windows.Forms.ComboBox position2TraceComboBox;
    }
}
