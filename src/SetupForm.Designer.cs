namespace TeldeVik
{
    partial class SetupForm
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
            this.pnlHeader = new TeldeVik.UI.GradientPanel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblHeaderVersion = new System.Windows.Forms.Label();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnSystem = new System.Windows.Forms.Button();
            this.btnReadme = new System.Windows.Forms.Button();
            this.btnInfo = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabWizard = new System.Windows.Forms.WizardTabControl();
            this.tpLicense = new System.Windows.Forms.TabPage();
            this.rtbLicense = new System.Windows.Forms.RichTextBox();
            this.chkAccept = new System.Windows.Forms.CheckBox();
            this.tpProducts = new System.Windows.Forms.TabPage();
            this.flpProducts = new System.Windows.Forms.FlowLayoutPanel();
            this.lblSpace = new System.Windows.Forms.Label();
            this.tpPreOptions = new System.Windows.Forms.TabPage();
            this.lblPreOptions = new System.Windows.Forms.Label();
            this.flpPreOptions = new System.Windows.Forms.FlowLayoutPanel();
            this.tpOptions = new System.Windows.Forms.TabPage();
            this.flpOptions = new System.Windows.Forms.FlowLayoutPanel();
            this.tpProgress = new System.Windows.Forms.TabPage();
            this.lblInstalling = new System.Windows.Forms.Label();
            this.pbProgress = new System.Windows.Forms.ProgressBar();
            this.tpResults = new System.Windows.Forms.TabPage();
            this.flpResults = new System.Windows.Forms.FlowLayoutPanel();
            this.chkRunProduct = new System.Windows.Forms.CheckBox();
            this.chkRunMigration = new System.Windows.Forms.CheckBox();
            this.pnlHeader.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.tabWizard.SuspendLayout();
            this.tpLicense.SuspendLayout();
            this.tpProducts.SuspendLayout();
            this.tpPreOptions.SuspendLayout();
            this.tpOptions.SuspendLayout();
            this.tpProgress.SuspendLayout();
            this.tpResults.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.lblHeaderVersion);
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.EndColor = System.Drawing.Color.White;
            this.pnlHeader.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(640, 64);
            this.pnlHeader.StartColor = System.Drawing.Color.SteelBlue;
            this.pnlHeader.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(600, 26);
            this.lblTitle.TabIndex = 0;
            // 
            // lblHeaderVersion
            // 
            this.lblHeaderVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblHeaderVersion.ForeColor = System.Drawing.Color.White;
            this.lblHeaderVersion.Location = new System.Drawing.Point(14, 38);
            this.lblHeaderVersion.Name = "lblHeaderVersion";
            this.lblHeaderVersion.Size = new System.Drawing.Size(600, 18);
            this.lblHeaderVersion.TabIndex = 1;
            // 
            // pnlFooter
            // 
            this.pnlFooter.Controls.Add(this.btnHelp);
            this.pnlFooter.Controls.Add(this.btnSystem);
            this.pnlFooter.Controls.Add(this.btnReadme);
            this.pnlFooter.Controls.Add(this.btnInfo);
            this.pnlFooter.Controls.Add(this.btnNext);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(0, 392);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(640, 48);
            this.pnlFooter.TabIndex = 2;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(12, 12);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 25);
            this.btnHelp.TabIndex = 0;
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Visible = false;
            this.btnHelp.Click += new System.EventHandler(this.btnLink_Click);
            // 
            // btnSystem
            // 
            this.btnSystem.Location = new System.Drawing.Point(93, 12);
            this.btnSystem.Name = "btnSystem";
            this.btnSystem.Size = new System.Drawing.Size(75, 25);
            this.btnSystem.TabIndex = 1;
            this.btnSystem.UseVisualStyleBackColor = true;
            this.btnSystem.Visible = false;
            this.btnSystem.Click += new System.EventHandler(this.btnLink_Click);
            // 
            // btnReadme
            // 
            this.btnReadme.Location = new System.Drawing.Point(174, 12);
            this.btnReadme.Name = "btnReadme";
            this.btnReadme.Size = new System.Drawing.Size(75, 25);
            this.btnReadme.TabIndex = 2;
            this.btnReadme.UseVisualStyleBackColor = true;
            this.btnReadme.Visible = false;
            this.btnReadme.Click += new System.EventHandler(this.btnLink_Click);
            // 
            // btnInfo
            // 
            this.btnInfo.Location = new System.Drawing.Point(255, 12);
            this.btnInfo.Name = "btnInfo";
            this.btnInfo.Size = new System.Drawing.Size(75, 25);
            this.btnInfo.TabIndex = 3;
            this.btnInfo.UseVisualStyleBackColor = true;
            this.btnInfo.Visible = false;
            this.btnInfo.Click += new System.EventHandler(this.btnLink_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(472, 12);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 25);
            this.btnNext.TabIndex = 4;
            this.btnNext.Text = Properties.Resources.IDS_BTN_NEXT;
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(553, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = Properties.Resources.IDS_BTN_CANCEL;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tabWizard
            // 
            this.tabWizard.Controls.Add(this.tpLicense);
            this.tabWizard.Controls.Add(this.tpProducts);
            this.tabWizard.Controls.Add(this.tpPreOptions);
            this.tabWizard.Controls.Add(this.tpOptions);
            this.tabWizard.Controls.Add(this.tpProgress);
            this.tabWizard.Controls.Add(this.tpResults);
            this.tabWizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabWizard.Location = new System.Drawing.Point(0, 64);
            this.tabWizard.Name = "tabWizard";
            this.tabWizard.SelectedIndex = 0;
            this.tabWizard.Size = new System.Drawing.Size(640, 328);
            this.tabWizard.TabIndex = 1;
            this.tabWizard.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabWizard_Selecting);
            // 
            // tpLicense
            // 
            this.tpLicense.Controls.Add(this.rtbLicense);
            this.tpLicense.Controls.Add(this.chkAccept);
            this.tpLicense.Location = new System.Drawing.Point(4, 22);
            this.tpLicense.Name = "tpLicense";
            this.tpLicense.Size = new System.Drawing.Size(632, 302);
            this.tpLicense.TabIndex = 0;
            this.tpLicense.Text = Properties.Resources.IDS_TAB_LICENSE;
            this.tpLicense.UseVisualStyleBackColor = true;
            // 
            // rtbLicense
            // 
            this.rtbLicense.Location = new System.Drawing.Point(8, 8);
            this.rtbLicense.Name = "rtbLicense";
            this.rtbLicense.ReadOnly = true;
            this.rtbLicense.Size = new System.Drawing.Size(616, 258);
            this.rtbLicense.TabIndex = 0;
            this.rtbLicense.Text = "";
            // 
            // chkAccept
            // 
            this.chkAccept.AutoSize = true;
            this.chkAccept.Location = new System.Drawing.Point(8, 274);
            this.chkAccept.Name = "chkAccept";
            this.chkAccept.TabIndex = 1;
            this.chkAccept.Text = Properties.Resources.IDS_CHK_ACCEPT;
            this.chkAccept.UseVisualStyleBackColor = true;
            this.chkAccept.CheckedChanged += new System.EventHandler(this.chkAccept_CheckedChanged);
            // 
            // tpProducts
            // 
            this.tpProducts.Controls.Add(this.flpProducts);
            this.tpProducts.Controls.Add(this.lblSpace);
            this.tpProducts.Location = new System.Drawing.Point(4, 22);
            this.tpProducts.Name = "tpProducts";
            this.tpProducts.Size = new System.Drawing.Size(632, 302);
            this.tpProducts.TabIndex = 1;
            this.tpProducts.Text = Properties.Resources.IDS_TAB_PRODUCTS;
            this.tpProducts.UseVisualStyleBackColor = true;
            // 
            // flpProducts
            // 
            this.flpProducts.AutoScroll = true;
            this.flpProducts.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpProducts.Location = new System.Drawing.Point(8, 8);
            this.flpProducts.Name = "flpProducts";
            this.flpProducts.Size = new System.Drawing.Size(616, 262);
            this.flpProducts.TabIndex = 0;
            this.flpProducts.WrapContents = false;
            // 
            // lblSpace
            // 
            this.lblSpace.Location = new System.Drawing.Point(8, 276);
            this.lblSpace.Name = "lblSpace";
            this.lblSpace.Size = new System.Drawing.Size(616, 20);
            this.lblSpace.TabIndex = 1;
            // 
            // tpPreOptions
            // 
            this.tpPreOptions.Controls.Add(this.lblPreOptions);
            this.tpPreOptions.Controls.Add(this.flpPreOptions);
            this.tpPreOptions.Location = new System.Drawing.Point(4, 22);
            this.tpPreOptions.Name = "tpPreOptions";
            this.tpPreOptions.Size = new System.Drawing.Size(632, 302);
            this.tpPreOptions.TabIndex = 2;
            this.tpPreOptions.Text = Properties.Resources.IDS_TAB_PRE_OPTIONS;
            this.tpPreOptions.UseVisualStyleBackColor = true;
            // 
            // lblPreOptions
            // 
            this.lblPreOptions.Location = new System.Drawing.Point(8, 8);
            this.lblPreOptions.Name = "lblPreOptions";
            this.lblPreOptions.Size = new System.Drawing.Size(616, 20);
            this.lblPreOptions.TabIndex = 0;
            // 
            // flpPreOptions
            // 
            this.flpPreOptions.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpPreOptions.Location = new System.Drawing.Point(8, 32);
            this.flpPreOptions.Name = "flpPreOptions";
            this.flpPreOptions.Size = new System.Drawing.Size(616, 262);
            this.flpPreOptions.TabIndex = 1;
            this.flpPreOptions.WrapContents = false;
            // 
            // tpOptions
            // 
            this.tpOptions.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tpOptions.Controls.Add(this.flpOptions);
            this.tpOptions.Location = new System.Drawing.Point(4, 22);
            this.tpOptions.Name = "tpOptions";
            this.tpOptions.Size = new System.Drawing.Size(632, 302);
            this.tpOptions.TabIndex = 3;
            this.tpOptions.Text = Properties.Resources.IDS_TAB_OPTIONS;
            this.tpOptions.UseVisualStyleBackColor = true;
            // 
            // flpOptions
            // 
            this.flpOptions.AutoScroll = true;
            this.flpOptions.BackColor = System.Drawing.Color.Transparent;
            this.flpOptions.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpOptions.Location = new System.Drawing.Point(8, 8);
            this.flpOptions.Name = "flpOptions";
            this.flpOptions.Size = new System.Drawing.Size(616, 286);
            this.flpOptions.TabIndex = 0;
            this.flpOptions.WrapContents = false;
            // 
            // tpProgress
            // 
            this.tpProgress.Controls.Add(this.lblInstalling);
            this.tpProgress.Controls.Add(this.pbProgress);
            this.tpProgress.Location = new System.Drawing.Point(4, 22);
            this.tpProgress.Name = "tpProgress";
            this.tpProgress.Size = new System.Drawing.Size(632, 302);
            this.tpProgress.TabIndex = 4;
            this.tpProgress.Text = Properties.Resources.IDS_TAB_PROGRESS;
            this.tpProgress.UseVisualStyleBackColor = true;
            // 
            // lblInstalling
            // 
            this.lblInstalling.Location = new System.Drawing.Point(8, 110);
            this.lblInstalling.Name = "lblInstalling";
            this.lblInstalling.Size = new System.Drawing.Size(616, 20);
            this.lblInstalling.TabIndex = 0;
            // 
            // pbProgress
            // 
            this.pbProgress.Location = new System.Drawing.Point(8, 136);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(616, 23);
            this.pbProgress.TabIndex = 1;
            // 
            // tpResults
            // 
            this.tpResults.Controls.Add(this.flpResults);
            this.tpResults.Controls.Add(this.chkRunProduct);
            this.tpResults.Controls.Add(this.chkRunMigration);
            this.tpResults.Location = new System.Drawing.Point(4, 22);
            this.tpResults.Name = "tpResults";
            this.tpResults.Size = new System.Drawing.Size(632, 302);
            this.tpResults.TabIndex = 5;
            this.tpResults.Text = Properties.Resources.IDS_TAB_RESULTS;
            this.tpResults.UseVisualStyleBackColor = true;
            // 
            // flpResults
            // 
            this.flpResults.AutoScroll = true;
            this.flpResults.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpResults.Location = new System.Drawing.Point(8, 8);
            this.flpResults.Name = "flpResults";
            this.flpResults.Size = new System.Drawing.Size(616, 232);
            this.flpResults.TabIndex = 0;
            this.flpResults.WrapContents = false;
            // 
            // chkRunProduct
            // 
            this.chkRunProduct.AutoSize = true;
            this.chkRunProduct.Location = new System.Drawing.Point(8, 248);
            this.chkRunProduct.Name = "chkRunProduct";
            this.chkRunProduct.TabIndex = 1;
            this.chkRunProduct.UseVisualStyleBackColor = true;
            this.chkRunProduct.Visible = false;
            // 
            // chkRunMigration
            // 
            this.chkRunMigration.AutoSize = true;
            this.chkRunMigration.Location = new System.Drawing.Point(8, 272);
            this.chkRunMigration.Name = "chkRunMigration";
            this.chkRunMigration.TabIndex = 2;
            this.chkRunMigration.UseVisualStyleBackColor = true;
            this.chkRunMigration.Visible = false;
            // 
            // SetupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(640, 440);
            this.Controls.Add(this.tabWizard);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.pnlHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "SetupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.SetupForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SetupForm_FormClosing);
            this.pnlHeader.ResumeLayout(false);
            this.pnlFooter.ResumeLayout(false);
            this.tabWizard.ResumeLayout(false);
            this.tpLicense.ResumeLayout(false);
            this.tpLicense.PerformLayout();
            this.tpProducts.ResumeLayout(false);
            this.tpPreOptions.ResumeLayout(false);
            this.tpOptions.ResumeLayout(false);
            this.tpProgress.ResumeLayout(false);
            this.tpResults.ResumeLayout(false);
            this.tpResults.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private TeldeVik.UI.GradientPanel pnlHeader;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblHeaderVersion;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnSystem;
        private System.Windows.Forms.Button btnReadme;
        private System.Windows.Forms.Button btnInfo;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.WizardTabControl tabWizard;
        private System.Windows.Forms.TabPage tpLicense;
        private System.Windows.Forms.RichTextBox rtbLicense;
        private System.Windows.Forms.CheckBox chkAccept;
        private System.Windows.Forms.TabPage tpProducts;
        private System.Windows.Forms.FlowLayoutPanel flpProducts;
        private System.Windows.Forms.Label lblSpace;
        private System.Windows.Forms.TabPage tpPreOptions;
        private System.Windows.Forms.Label lblPreOptions;
        private System.Windows.Forms.FlowLayoutPanel flpPreOptions;
        private System.Windows.Forms.TabPage tpOptions;
        private System.Windows.Forms.FlowLayoutPanel flpOptions;
        private System.Windows.Forms.TabPage tpProgress;
        private System.Windows.Forms.Label lblInstalling;
        private System.Windows.Forms.ProgressBar pbProgress;
        private System.Windows.Forms.TabPage tpResults;
        private System.Windows.Forms.FlowLayoutPanel flpResults;
        private System.Windows.Forms.CheckBox chkRunProduct;
        private System.Windows.Forms.CheckBox chkRunMigration;
    }
}
