namespace SiteHawkPCTool
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.traceMetadataTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.dateLabel = new System.Windows.Forms.Label();
            this.deviceModelLabel = new System.Windows.Forms.Label();
            this.timeLabel = new System.Windows.Forms.Label();
            this.serialNumberLabel = new System.Windows.Forms.Label();
            this.dateValueLabel = new System.Windows.Forms.Label();
            this.timeValueLabel = new System.Windows.Forms.Label();
            this.serialNumberValueLabel = new System.Windows.Forms.Label();
            this.deviceModelValueLabel = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.frequencyDataTabPage = new System.Windows.Forms.TabPage();
            this.frequencyGraphPage = new SiteHawkPCTool.GraphPageFrequency();
            this.distanceTabPage = new System.Windows.Forms.TabPage();
            this.distanceGraphPage = new SiteHawkPCTool.GraphPageDistance();
            this.cableLossTabPage = new System.Windows.Forms.TabPage();
            this.cableLossGraphPage = new SiteHawkPCTool.GraphPageCableLoss();
            this.traceListTabPage = new System.Windows.Forms.TabPage();
            this.traceList = new SiteHawkPCTool.TraceList();
            this.projectInfoTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.projectNameLabel = new System.Windows.Forms.Label();
            this.rfSystemInfoLabel = new System.Windows.Forms.Label();
            this.locationLabel = new System.Windows.Forms.Label();
            this.projectNameTextBox = new System.Windows.Forms.TextBox();
            this.locationTextBox = new System.Windows.Forms.TextBox();
            this.rfSystemInfoTextBox = new System.Windows.Forms.TextBox();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveScreenshotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generateReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.xAxisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.yAxisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dtfParametersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.globalSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.traceMetadataTableLayoutPanel.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.frequencyDataTabPage.SuspendLayout();
            this.distanceTabPage.SuspendLayout();
            this.cableLossTabPage.SuspendLayout();
            this.traceListTabPage.SuspendLayout();
            this.projectInfoTableLayoutPanel.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer
            // 
            resources.ApplyResources(this.toolStripContainer.ContentPanel, "toolStripContainer.ContentPanel");
            this.toolStripContainer.ContentPanel.Controls.Add(this.tableLayoutPanel3);
            resources.ApplyResources(this.toolStripContainer, "toolStripContainer");
            this.toolStripContainer.Name = "toolStripContainer";
            // 
            // toolStripContainer.TopToolStripPanel
            // 
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.menuStrip);
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.traceMetadataTableLayoutPanel, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.tabControl1, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.projectInfoTableLayoutPanel, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // traceMetadataTableLayoutPanel
            // 
            resources.ApplyResources(this.traceMetadataTableLayoutPanel, "traceMetadataTableLayoutPanel");
            this.traceMetadataTableLayoutPanel.Controls.Add(this.dateLabel, 0, 0);
            this.traceMetadataTableLayoutPanel.Controls.Add(this.deviceModelLabel, 2, 1);
            this.traceMetadataTableLayoutPanel.Controls.Add(this.timeLabel, 0, 1);
            this.traceMetadataTableLayoutPanel.Controls.Add(this.serialNumberLabel, 2, 0);
            this.traceMetadataTableLayoutPanel.Controls.Add(this.dateValueLabel, 1, 0);
            this.traceMetadataTableLayoutPanel.Controls.Add(this.timeValueLabel, 1, 1);
            this.traceMetadataTableLayoutPanel.Controls.Add(this.serialNumberValueLabel, 3, 0);
            this.traceMetadataTableLayoutPanel.Controls.Add(this.deviceModelValueLabel, 3, 1);
            this.traceMetadataTableLayoutPanel.Name = "traceMetadataTableLayoutPanel";
            // 
            // dateLabel
            // 
            resources.ApplyResources(this.dateLabel, "dateLabel");
            this.dateLabel.Name = "dateLabel";
            // 
            // deviceModelLabel
            // 
            resources.ApplyResources(this.deviceModelLabel, "deviceModelLabel");
            this.deviceModelLabel.Name = "deviceModelLabel";
            // 
            // timeLabel
            // 
            resources.ApplyResources(this.timeLabel, "timeLabel");
            this.timeLabel.Name = "timeLabel";
            // 
            // serialNumberLabel
            // 
            resources.ApplyResources(this.serialNumberLabel, "serialNumberLabel");
            this.serialNumberLabel.Name = "serialNumberLabel";
            // 
            // dateValueLabel
            // 
            resources.ApplyResources(this.dateValueLabel, "dateValueLabel");
            this.dateValueLabel.Name = "dateValueLabel";
            // 
            // timeValueLabel
            // 
            resources.ApplyResources(this.timeValueLabel, "timeValueLabel");
            this.timeValueLabel.Name = "timeValueLabel";
            // 
            // serialNumberValueLabel
            // 
            resources.ApplyResources(this.serialNumberValueLabel, "serialNumberValueLabel");
            this.serialNumberValueLabel.Name = "serialNumberValueLabel";
            // 
            // deviceModelValueLabel
            // 
            resources.ApplyResources(this.deviceModelValueLabel, "deviceModelValueLabel");
            this.deviceModelValueLabel.Name = "deviceModelValueLabel";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.frequencyDataTabPage);
            this.tabControl1.Controls.Add(this.distanceTabPage);
            this.tabControl1.Controls.Add(this.cableLossTabPage);
            this.tabControl1.Controls.Add(this.traceListTabPage);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // frequencyDataTabPage
            // 
            this.frequencyDataTabPage.Controls.Add(this.frequencyGraphPage);
            resources.ApplyResources(this.frequencyDataTabPage, "frequencyDataTabPage");
            this.frequencyDataTabPage.Name = "frequencyDataTabPage";
            this.frequencyDataTabPage.UseVisualStyleBackColor = true;
            // 
            // frequencyGraphPage
            // 
            resources.ApplyResources(this.frequencyGraphPage, "frequencyGraphPage");
            this.frequencyGraphPage.Name = "frequencyGraphPage";
            this.frequencyGraphPage.XUnitChanged += new System.Action<SiteHawkPCTool.Data.Units.UnitInfo>(this.graphs_XUnitChanged);
            this.frequencyGraphPage.YUnitChanged += new System.Action<SiteHawkPCTool.Data.Units.UnitInfo>(this.graphs_YUnitChanged);
            this.frequencyGraphPage.DataUpdated += new System.Action<SiteHawkPCTool.Data.DataFormat>(this.LoadDataFormat);
            this.frequencyGraphPage.DragTraceStarted += new System.Action(this.OnDragTraceStarted);
            this.frequencyGraphPage.DragTraceFinished += new System.Action(this.OnDragTraceFinished);
            this.frequencyGraphPage.FileChanged += new System.EventHandler(this.OnFileChanged);
            // 
            // distanceTabPage
            // 
            this.distanceTabPage.Controls.Add(this.distanceGraphPage);
            resources.ApplyResources(this.distanceTabPage, "distanceTabPage");
            this.distanceTabPage.Name = "distanceTabPage";
            this.distanceTabPage.UseVisualStyleBackColor = true;
            // 
            // distanceGraphPage
            // 
            resources.ApplyResources(this.distanceGraphPage, "distanceGraphPage");
            this.distanceGraphPage.Name = "distanceGraphPage";
            this.distanceGraphPage.XUnitChanged += new System.Action<SiteHawkPCTool.Data.Units.UnitInfo>(this.graphs_XUnitChanged);
            this.distanceGraphPage.YUnitChanged += new System.Action<SiteHawkPCTool.Data.Units.UnitInfo>(this.graphs_YUnitChanged);
            this.distanceGraphPage.DataUpdated += new System.Action<SiteHawkPCTool.Data.DataFormat>(this.LoadDataFormat);
            this.distanceGraphPage.DragTraceStarted += new System.Action(this.OnDragTraceStarted);
            this.distanceGraphPage.DragTraceFinished += new System.Action(this.OnDragTraceFinished);
            this.distanceGraphPage.FileChanged += new System.EventHandler(this.OnFileChanged);
            // 
            // cableLossTabPage
            // 
            this.cableLossTabPage.Controls.Add(this.cableLossGraphPage);
            resources.ApplyResources(this.cableLossTabPage, "cableLossTabPage");
            this.cableLossTabPage.Name = "cableLossTabPage";
            this.cableLossTabPage.UseVisualStyleBackColor = true;
            // 
            // cableLossGraphPage
            // 
            resources.ApplyResources(this.cableLossGraphPage, "cableLossGraphPage");
            this.cableLossGraphPage.Name = "cableLossGraphPage";
            this.cableLossGraphPage.XUnitChanged += new System.Action<SiteHawkPCTool.Data.Units.UnitInfo>(this.graphs_XUnitChanged);
            this.cableLossGraphPage.YUnitChanged += new System.Action<SiteHawkPCTool.Data.Units.UnitInfo>(this.graphs_YUnitChanged);
            this.cableLossGraphPage.DataUpdated += new System.Action<SiteHawkPCTool.Data.DataFormat>(this.LoadDataFormat);
            this.cableLossGraphPage.DragTraceStarted += new System.Action(this.OnDragTraceStarted);
            this.cableLossGraphPage.DragTraceFinished += new System.Action(this.OnDragTraceFinished);
            this.cableLossGraphPage.FileChanged += new System.EventHandler(this.OnFileChanged);
            // 
            // traceListTabPage
            // 
            this.traceListTabPage.Controls.Add(this.traceList);
            resources.ApplyResources(this.traceListTabPage, "traceListTabPage");
            this.traceListTabPage.Name = "traceListTabPage";
            this.traceListTabPage.UseVisualStyleBackColor = true;
            // 
            // traceList
            // 
            resources.ApplyResources(this.traceList, "traceList");
            this.traceList.Name = "traceList";
            this.traceList.DataUpdated += new System.Action<SiteHawkPCTool.Data.DataFormat>(this.LoadDataFormat);
            this.traceList.MetadataUpdated += new System.Action(this.traceList_MetadataUpdated);
            this.traceList.FileChanged += new System.EventHandler(this.OnFileChanged);
            // 
            // projectInfoTableLayoutPanel
            // 
            resources.ApplyResources(this.projectInfoTableLayoutPanel, "projectInfoTableLayoutPanel");
            this.projectInfoTableLayoutPanel.Controls.Add(this.projectNameLabel, 0, 0);
            this.projectInfoTableLayoutPanel.Controls.Add(this.rfSystemInfoLabel, 0, 2);
            this.projectInfoTableLayoutPanel.Controls.Add(this.locationLabel, 0, 1);
            this.projectInfoTableLayoutPanel.Controls.Add(this.projectNameTextBox, 1, 0);
            this.projectInfoTableLayoutPanel.Controls.Add(this.locationTextBox, 1, 1);
            this.projectInfoTableLayoutPanel.Controls.Add(this.rfSystemInfoTextBox, 1, 2);
            this.projectInfoTableLayoutPanel.Name = "projectInfoTableLayoutPanel";
            // 
            // projectNameLabel
            // 
            resources.ApplyResources(this.projectNameLabel, "projectNameLabel");
            this.projectNameLabel.Name = "projectNameLabel";
            // 
            // rfSystemInfoLabel
            // 
            resources.ApplyResources(this.rfSystemInfoLabel, "rfSystemInfoLabel");
            this.rfSystemInfoLabel.Name = "rfSystemInfoLabel";
            // 
            // locationLabel
            // 
            resources.ApplyResources(this.locationLabel, "locationLabel");
            this.locationLabel.Name = "locationLabel";
            // 
            // projectNameTextBox
            // 
            resources.ApplyResources(this.projectNameTextBox, "projectNameTextBox");
            this.projectNameTextBox.Name = "projectNameTextBox";
            this.projectNameTextBox.TextChanged += new System.EventHandler(this.projectNameTextBox_TextChanged);
            // 
            // locationTextBox
            // 
            resources.ApplyResources(this.locationTextBox, "locationTextBox");
            this.locationTextBox.Name = "locationTextBox";
            this.locationTextBox.TextChanged += new System.EventHandler(this.locationTextBox_TextChanged);
            // 
            // rfSystemInfoTextBox
            // 
            resources.ApplyResources(this.rfSystemInfoTextBox, "rfSystemInfoTextBox");
            this.rfSystemInfoTextBox.Name = "rfSystemInfoTextBox";
            this.rfSystemInfoTextBox.TextChanged += new System.EventHandler(this.rfSystemInfoTextBox_TextChanged);
            // 
            // menuStrip
            // 
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Name = "menuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.toolStripSeparator,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator3,
            this.printToolStripMenuItem,
            this.saveScreenshotToolStripMenuItem,
            this.generateReportToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            resources.ApplyResources(this.saveAsToolStripMenuItem, "saveAsToolStripMenuItem");
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            resources.ApplyResources(this.printToolStripMenuItem, "printToolStripMenuItem");
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // saveScreenshotToolStripMenuItem
            // 
            this.saveScreenshotToolStripMenuItem.Name = "saveScreenshotToolStripMenuItem";
            resources.ApplyResources(this.saveScreenshotToolStripMenuItem, "saveScreenshotToolStripMenuItem");
            this.saveScreenshotToolStripMenuItem.Click += new System.EventHandler(this.saveScreenshotToolStripMenuItem_Click);
            // 
            // generateReportToolStripMenuItem
            // 
            this.generateReportToolStripMenuItem.Name = "generateReportToolStripMenuItem";
            resources.ApplyResources(this.generateReportToolStripMenuItem, "generateReportToolStripMenuItem");
            this.generateReportToolStripMenuItem.Click += new System.EventHandler(this.generateReportToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.xAxisToolStripMenuItem,
            this.yAxisToolStripMenuItem,
            this.dtfParametersToolStripMenuItem,
            this.globalSettingsToolStripMenuItem});
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            resources.ApplyResources(this.settingsToolStripMenuItem, "settingsToolStripMenuItem");
            // 
            // xAxisToolStripMenuItem
            // 
            this.xAxisToolStripMenuItem.Name = "xAxisToolStripMenuItem";
            resources.ApplyResources(this.xAxisToolStripMenuItem, "xAxisToolStripMenuItem");
            this.xAxisToolStripMenuItem.Click += new System.EventHandler(this.xAxisToolStripMenuItem_Click);
            // 
            // yAxisToolStripMenuItem
            // 
            this.yAxisToolStripMenuItem.Name = "yAxisToolStripMenuItem";
            resources.ApplyResources(this.yAxisToolStripMenuItem, "yAxisToolStripMenuItem");
            this.yAxisToolStripMenuItem.Click += new System.EventHandler(this.yAxisToolStripMenuItem_Click);
            // 
            // dtfParametersToolStripMenuItem
            // 
            this.dtfParametersToolStripMenuItem.Name = "dtfParametersToolStripMenuItem";
            resources.ApplyResources(this.dtfParametersToolStripMenuItem, "dtfParametersToolStripMenuItem");
            this.dtfParametersToolStripMenuItem.Click += new System.EventHandler(this.DTFParametersToolStripMenuItem_Click);
            // 
            // globalSettingsToolStripMenuItem
            // 
            this.globalSettingsToolStripMenuItem.Name = "globalSettingsToolStripMenuItem";
            resources.ApplyResources(this.globalSettingsToolStripMenuItem, "globalSettingsToolStripMenuItem");
            this.globalSettingsToolStripMenuItem.Click += new System.EventHandler(this.globalSettingsToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // contentsToolStripMenuItem
            // 
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            resources.ApplyResources(this.contentsToolStripMenuItem, "contentsToolStripMenuItem");
            this.contentsToolStripMenuItem.Click += new System.EventHandler(this.contentsToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.toolStripContainer);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.PerformLayout();
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.traceMetadataTableLayoutPanel.ResumeLayout(false);
            this.traceMetadataTableLayoutPanel.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.frequencyDataTabPage.ResumeLayout(false);
            this.distanceTabPage.ResumeLayout(false);
            this.cableLossTabPage.ResumeLayout(false);
            this.traceListTabPage.ResumeLayout(false);
            this.projectInfoTableLayoutPanel.ResumeLayout(false);
            this.projectInfoTableLayoutPanel.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripContainer toolStripContainer;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem xAxisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem yAxisToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveScreenshotToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage frequencyDataTabPage;
        private System.Windows.Forms.TabPage distanceTabPage;
        private GraphPageFrequency frequencyGraphPage;
        private GraphPageDistance distanceGraphPage;
        private System.Windows.Forms.ToolStripMenuItem dtfParametersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generateReportToolStripMenuItem;
        private System.Windows.Forms.TabPage cableLossTabPage;
        private GraphPageCableLoss cableLossGraphPage;
        private System.Windows.Forms.TabPage traceListTabPage;
        private TraceList traceList;
        private System.Windows.Forms.TableLayoutPanel traceMetadataTableLayoutPanel;
        private System.Windows.Forms.Label dateLabel;
        private System.Windows.Forms.Label deviceModelLabel;
        private System.Windows.Forms.Label timeLabel;
        private System.Windows.Forms.Label serialNumberLabel;
        private System.Windows.Forms.Label dateValueLabel;
        private System.Windows.Forms.Label timeValueLabel;
        private System.Windows.Forms.Label serialNumberValueLabel;
        private System.Windows.Forms.Label deviceModelValueLabel;
        private System.Windows.Forms.ToolStripMenuItem globalSettingsToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel projectInfoTableLayoutPanel;
        private System.Windows.Forms.Label projectNameLabel;
        private System.Windows.Forms.Label rfSystemInfoLabel;
        private System.Windows.Forms.Label locationLabel;
        private System.Windows.Forms.TextBox projectNameTextBox;
        private System.Windows.Forms.TextBox locationTextBox;
        private System.Windows.Forms.TextBox rfSystemInfoTextBox;
    }
}
