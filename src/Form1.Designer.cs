namespace LorriLix
{
    partial class Form1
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
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxPort = new System.Windows.Forms.ComboBox();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonTestPanel = new System.Windows.Forms.Button();
            this.buttonOpenLoop = new System.Windows.Forms.Button();
            this.buttonPositionLoop = new System.Windows.Forms.Button();
            this.buttonServoTuning = new System.Windows.Forms.Button();
            this.bgStatusReader = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Port";
            // 
            // comboBoxPort
            // 
            this.comboBoxPort.Location = new System.Drawing.Point(50, 12);
            this.comboBoxPort.Name = "comboBoxPort";
            this.comboBoxPort.Size = new System.Drawing.Size(140, 21);
            this.comboBoxPort.TabIndex = 1;
            // 
            // buttonConnect
            // 
            this.buttonConnect.Location = new System.Drawing.Point(200, 11);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(80, 23);
            this.buttonConnect.TabIndex = 2;
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(12, 42);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(268, 20);
            this.labelStatus.TabIndex = 3;
            this.labelStatus.Text = "Not connected";
            // 
            // buttonTestPanel
            // 
            this.buttonTestPanel.Location = new System.Drawing.Point(12, 70);
            this.buttonTestPanel.Name = "buttonTestPanel";
            this.buttonTestPanel.Size = new System.Drawing.Size(130, 23);
            this.buttonTestPanel.TabIndex = 4;
            this.buttonTestPanel.Text = "Test Panel";
            this.buttonTestPanel.Click += new System.EventHandler(this.buttonTestPanel_Click);
            // 
            // buttonOpenLoop
            // 
            this.buttonOpenLoop.Location = new System.Drawing.Point(150, 70);
            this.buttonOpenLoop.Name = "buttonOpenLoop";
            this.buttonOpenLoop.Size = new System.Drawing.Size(130, 23);
            this.buttonOpenLoop.TabIndex = 5;
            this.buttonOpenLoop.Text = "Open Loop";
            this.buttonOpenLoop.Click += new System.EventHandler(this.buttonOpenLoop_Click);
            // 
            // buttonPositionLoop
            // 
            this.buttonPositionLoop.Location = new System.Drawing.Point(12, 100);
            this.buttonPositionLoop.Name = "buttonPositionLoop";
            this.buttonPositionLoop.Size = new System.Drawing.Size(130, 23);
            this.buttonPositionLoop.TabIndex = 6;
            this.buttonPositionLoop.Text = "Position Loop";
            this.buttonPositionLoop.Click += new System.EventHandler(this.buttonPositionLoop_Click);
            // 
            // buttonServoTuning
            // 
            this.buttonServoTuning.Location = new System.Drawing.Point(150, 100);
            this.buttonServoTuning.Name = "buttonServoTuning";
            this.buttonServoTuning.Size = new System.Drawing.Size(130, 23);
            this.buttonServoTuning.TabIndex = 7;
            this.buttonServoTuning.Text = "Servo Tuning";
            this.buttonServoTuning.Click += new System.EventHandler(this.buttonServoTuning_Click);
            // 
            // bgStatusReader
            // 
            this.bgStatusReader.WorkerReportsProgress = true;
            this.bgStatusReader.WorkerSupportsCancellation = true;
            this.bgStatusReader.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgStatusReader_DoWork);
            this.bgStatusReader.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgStatusReader_ProgressChanged);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 135);
            this.Controls.Add(this.buttonServoTuning);
            this.Controls.Add(this.buttonPositionLoop);
            this.Controls.Add(this.buttonOpenLoop);
            this.Controls.Add(this.buttonTestPanel);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonConnect);
            this.Controls.Add(this.comboBoxPort);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "LorriLix";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxPort;
        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button buttonTestPanel;
        private System.Windows.Forms.Button buttonOpenLoop;
        private System.Windows.Forms.Button buttonPositionLoop;
        private System.Windows.Forms.Button buttonServoTuning;
        private System.ComponentModel.BackgroundWorker bgStatusReader;
    }
}
