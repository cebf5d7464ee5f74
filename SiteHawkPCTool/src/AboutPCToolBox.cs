/*
 * Shows the executing assembly's name and version in a fixed dialog that OK closes.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace SiteHawkPCTool
{
	/// <summary>
	/// Help > About: the program's name and version, and OK.
	/// </summary>
	internal class AboutPCToolBox : Form
	{
		private Label nameLabel;
		private Label versionLabel;
		private Button okButton;

		public AboutPCToolBox()
		{
			InitializeComponent();

			AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
			nameLabel.Text = assemblyName.Name;
			versionLabel.Text = "Version " + assemblyName.Version;
		}

		private void InitializeComponent()
		{
			this.nameLabel = new System.Windows.Forms.Label();
			this.versionLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.nameLabel.AutoSize = true;
			this.nameLabel.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily, 12F, FontStyle.Bold);
			this.nameLabel.Location = new System.Drawing.Point(12, 12);
			this.nameLabel.Name = "nameLabel";

			this.versionLabel.AutoSize = true;
			this.versionLabel.Location = new System.Drawing.Point(12, 44);
			this.versionLabel.Name = "versionLabel";

			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(197, 76);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.Text = "OK";

			this.AcceptButton = this.okButton;
			this.ClientSize = new System.Drawing.Size(284, 111);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.versionLabel);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutPCToolBox";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
