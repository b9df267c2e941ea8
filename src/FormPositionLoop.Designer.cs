namespace LorriLix
{
    partial class FormPositionLoop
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPositionLoop));
            this.txtPos1 = new System.Windows.Forms.TextBox();
            this.txtPos2 = new System.Windows.Forms.TextBox();
            this.txtFPos = new System.Windows.Forms.TextBox();
            this.buttonMoveTo1 = new System.Windows.Forms.Button();
            this.buttonBackAndForce = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.bgPositionReader = new System.ComponentModel.BackgroundWorker();
            this.bgBackAndForce = new System.ComponentModel.BackgroundWorker();
            this.txtDelay = new System.Windows.Forms.TextBox();
            this.buttonMoveTo2 = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dgvMonitor = new SettingsGrid();
            this.Monitor = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.MScale = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dgvMotionPars = new SettingsGrid();
            this.Var = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Val = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.dgvTuning = new SettingsGrid();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.dgvConfig = new SettingsGrid();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMonitor)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMotionPars)).BeginInit();
            this.tabControl2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTuning)).BeginInit();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConfig)).BeginInit();
            this.SuspendLayout();
            // 
            // txtPos1
            // 
            this.txtPos1.Location = new System.Drawing.Point(166, 302);
            this.txtPos1.Name = "txtPos1";
            this.txtPos1.Size = new System.Drawing.Size(100, 20);
            this.txtPos1.TabIndex = 3;
            // 
            // txtPos2
            // 
            this.txtPos2.Location = new System.Drawing.Point(166, 328);
            this.txtPos2.Name = "txtPos2";
            this.txtPos2.Size = new System.Drawing.Size(100, 20);
            this.txtPos2.TabIndex = 5;
            // 
            // txtFPos
            // 
            this.txtFPos.Location = new System.Drawing.Point(166, 391);
            this.txtFPos.Name = "txtFPos";
            this.txtFPos.Size = new System.Drawing.Size(100, 20);
            this.txtFPos.TabIndex = 8;
            // 
            // buttonMoveTo1
            // 
            this.buttonMoveTo1.Location = new System.Drawing.Point(12, 300);
            this.buttonMoveTo1.Name = "buttonMoveTo1";
            this.buttonMoveTo1.Size = new System.Drawing.Size(136, 23);
            this.buttonMoveTo1.TabIndex = 2;
            this.buttonMoveTo1.Text = "Move to Position &1";
            this.buttonMoveTo1.UseVisualStyleBackColor = true;
            this.buttonMoveTo1.Click += new System.EventHandler(this.buttonMoveTo1_Click);
            // 
            // buttonBackAndForce
            // 
            this.buttonBackAndForce.Location = new System.Drawing.Point(12, 352);
            this.buttonBackAndForce.Name = "buttonBackAndForce";
            this.buttonBackAndForce.Size = new System.Drawing.Size(136, 23);
            this.buttonBackAndForce.TabIndex = 6;
            this.buttonBackAndForce.Text = "&Back-Force with Delay";
            this.buttonBackAndForce.UseVisualStyleBackColor = true;
            this.buttonBackAndForce.Click += new System.EventHandler(this.buttonBackAndForce_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(67, 394);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Current Position";
            // 
            // bgPositionReader
            // 
            this.bgPositionReader.WorkerReportsProgress = true;
            this.bgPositionReader.WorkerSupportsCancellation = true;
            this.bgPositionReader.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgPositionReader_DoWork);
            this.bgPositionReader.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgPositionReader_ProgressChanged);
            // 
            // bgBackAndForce
            // 
            this.bgBackAndForce.WorkerSupportsCancellation = true;
            this.bgBackAndForce.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgBackAndForce_DoWork);
            this.bgBackAndForce.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgBackAndForce_RunWorkerCompleted);
            // 
            // txtDelay
            // 
            this.txtDelay.Location = new System.Drawing.Point(166, 354);
            this.txtDelay.Name = "txtDelay";
            this.txtDelay.Size = new System.Drawing.Size(100, 20);
            this.txtDelay.TabIndex = 7;
            // 
            // buttonMoveTo2
            // 
            this.buttonMoveTo2.Location = new System.Drawing.Point(12, 326);
            this.buttonMoveTo2.Name = "buttonMoveTo2";
            this.buttonMoveTo2.Size = new System.Drawing.Size(136, 23);
            this.buttonMoveTo2.TabIndex = 4;
            this.buttonMoveTo2.Text = "Move to Position &2";
            this.buttonMoveTo2.UseVisualStyleBackColor = true;
            this.buttonMoveTo2.Click += new System.EventHandler(this.buttonMoveTo2_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(12, 216);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(254, 80);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dgvMonitor);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(246, 54);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Monitor Variables";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dgvMonitor
            // 
            this.dgvMonitor.AllowUserToAddRows = false;
            this.dgvMonitor.AllowUserToDeleteRows = false;
            this.dgvMonitor.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvMonitor.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMonitor.ColumnHeadersVisible = false;
            this.dgvMonitor.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Monitor,
            this.MScale});
            this.dgvMonitor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvMonitor.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvMonitor.Location = new System.Drawing.Point(3, 3);
            this.dgvMonitor.Name = "dgvMonitor";
            this.dgvMonitor.RowHeadersVisible = false;
            this.dgvMonitor.Size = new System.Drawing.Size(240, 48);
            this.dgvMonitor.TabIndex = 0;
            this.dgvMonitor.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvMonitor_CellValueChanged);
            this.dgvMonitor.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvMonitor_CellFormatting);
            this.dgvMonitor.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvMonitor_EditingControlShowing);
            this.dgvMonitor.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvMonitor_CurrentCellDirtyStateChanged);
            this.dgvMonitor.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvMonitor_DataError);
            // 
            // Monitor
            // 
            this.Monitor.AutoComplete = false;
            this.Monitor.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.Monitor.HeaderText = "Monitor";
            this.Monitor.Name = "Monitor";
            this.Monitor.Width = 115;
            // 
            // MScale
            // 
            this.MScale.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.MScale.HeaderText = "x Scale";
            this.MScale.Name = "MScale";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dgvMotionPars);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(246, 54);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Motion Parameters";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dgvMotionPars
            // 
            this.dgvMotionPars.AllowUserToAddRows = false;
            this.dgvMotionPars.AllowUserToDeleteRows = false;
            this.dgvMotionPars.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMotionPars.ColumnHeadersVisible = false;
            this.dgvMotionPars.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Var,
            this.Val});
            this.dgvMotionPars.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvMotionPars.Location = new System.Drawing.Point(3, 3);
            this.dgvMotionPars.Name = "dgvMotionPars";
            this.dgvMotionPars.RowHeadersVisible = false;
            this.dgvMotionPars.Size = new System.Drawing.Size(240, 48);
            this.dgvMotionPars.TabIndex = 3;
            // 
            // Var
            // 
            this.Var.HeaderText = "Var";
            this.Var.Name = "Var";
            this.Var.ReadOnly = true;
            this.Var.Width = 115;
            // 
            // Val
            // 
            this.Val.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Val.HeaderText = "Val";
            this.Val.Name = "Val";
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage3);
            this.tabControl2.Controls.Add(this.tabPage4);
            this.tabControl2.Location = new System.Drawing.Point(12, 3);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(254, 210);
            this.tabControl2.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.dgvTuning);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(246, 184);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "Servo Loop Parameters";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // dgvTuning
            // 
            this.dgvTuning.AllowUserToAddRows = false;
            this.dgvTuning.AllowUserToDeleteRows = false;
            this.dgvTuning.AllowUserToResizeRows = false;
            this.dgvTuning.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTuning.ColumnHeadersVisible = false;
            this.dgvTuning.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
            this.dgvTuning.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvTuning.Location = new System.Drawing.Point(0, 1);
            this.dgvTuning.Name = "dgvTuning";
            this.dgvTuning.RowHeadersVisible = false;
            this.dgvTuning.Size = new System.Drawing.Size(246, 183);
            this.dgvTuning.TabIndex = 0;
            this.dgvTuning.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvTuning_EditingControlShowing);
            this.dgvTuning.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvTuning_CurrentCellDirtyStateChanged);
            this.dgvTuning.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvTuning_DataError);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 115;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.HeaderText = "";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.dgvConfig);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(246, 184);
            this.tabPage4.TabIndex = 1;
            this.tabPage4.Text = "Configuration";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // dgvConfig
            // 
            this.dgvConfig.AllowUserToAddRows = false;
            this.dgvConfig.AllowUserToDeleteRows = false;
            this.dgvConfig.AllowUserToResizeRows = false;
            this.dgvConfig.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvConfig.ColumnHeadersVisible = false;
            this.dgvConfig.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            this.dgvConfig.Location = new System.Drawing.Point(-4, 1);
            this.dgvConfig.Name = "dgvConfig";
            this.dgvConfig.RowHeadersVisible = false;
            this.dgvConfig.Size = new System.Drawing.Size(254, 183);
            this.dgvConfig.TabIndex = 1;
            this.dgvConfig.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvConfig_CurrentCellDirtyStateChanged);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 115;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column2.HeaderText = "Column2";
            this.Column2.Name = "Column2";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 10000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FormPositionLoop
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(278, 421);
            this.Controls.Add(this.tabControl2);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonBackAndForce);
            this.Controls.Add(this.buttonMoveTo2);
            this.Controls.Add(this.buttonMoveTo1);
            this.Controls.Add(this.txtFPos);
            this.Controls.Add(this.txtDelay);
            this.Controls.Add(this.txtPos2);
            this.Controls.Add(this.txtPos1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormPositionLoop";
            this.Text = "Tune Servo Loop";
            this.Load += new System.EventHandler(this.FormPositionLoop_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormPositionLoop_FormClosed);
            this.KeyPreview = true;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPositionLoop_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMonitor)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMotionPars)).EndInit();
            this.tabControl2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTuning)).EndInit();
            this.tabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvConfig)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.TextBox txtPos1;
        private System.Windows.Forms.TextBox txtPos2;
        private System.Windows.Forms.TextBox txtFPos;
        private System.Windows.Forms.Button buttonMoveTo1;
        private System.Windows.Forms.Button buttonBackAndForce;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.BackgroundWorker bgPositionReader;
        private System.ComponentModel.BackgroundWorker bgBackAndForce;
        private System.Windows.Forms.TextBox txtDelay;
        private SettingsGrid dgvMotionPars;
        private System.Windows.Forms.Button buttonMoveTo2;
        private SettingsGrid dgvTuning;
        private SettingsGrid dgvMonitor;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Var;
        private System.Windows.Forms.DataGridViewTextBoxColumn Val;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewComboBoxColumn Monitor;
        private System.Windows.Forms.DataGridViewTextBoxColumn MScale;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private SettingsGrid dgvConfig;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.Timer timer1;
    }
}
