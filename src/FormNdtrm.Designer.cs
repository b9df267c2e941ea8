namespace LorriLix
{
    partial class FormNdtrm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNdtrm));
            this.tbData = new System.Windows.Forms.TextBox();
            this.numericVecCount = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.comboRasterPrimAxis = new System.Windows.Forms.ComboBox();
            this.textRasterSpeed = new System.Windows.Forms.TextBox();
            this.textRasterInitY = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textRasterInitX = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.label53 = new System.Windows.Forms.Label();
            this.textMaskData = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.textMACaddress = new System.Windows.Forms.TextBox();
            this.textIPData = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.textFailCnt = new System.Windows.Forms.TextBox();
            this.label49 = new System.Windows.Forms.Label();
            this.buttonGpoTest = new System.Windows.Forms.Button();
            this.checkBoxGPI4 = new System.Windows.Forms.CheckBox();
            this.checkBoxGPI3 = new System.Windows.Forms.CheckBox();
            this.checkBoxGPI2 = new System.Windows.Forms.CheckBox();
            this.checkBoxGPI1 = new System.Windows.Forms.CheckBox();
            this.checkBoxGPI0 = new System.Windows.Forms.CheckBox();
            this.label47 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.checkBoxGPO4 = new System.Windows.Forms.CheckBox();
            this.checkBoxGPO3 = new System.Windows.Forms.CheckBox();
            this.checkBoxGPO2 = new System.Windows.Forms.CheckBox();
            this.checkBoxGPO1 = new System.Windows.Forms.CheckBox();
            this.checkBoxGPO0 = new System.Windows.Forms.CheckBox();
            this.radioButtonSetGpo = new System.Windows.Forms.RadioButton();
            this.label44 = new System.Windows.Forms.Label();
            this.comboBoxGpioPort = new System.Windows.Forms.ComboBox();
            this.label43 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.comboBoxReadParam = new System.Windows.Forms.ComboBox();
            this.textBoxReadW = new System.Windows.Forms.TextBox();
            this.textBoxReadT = new System.Windows.Forms.TextBox();
            this.textBoxReadZ = new System.Windows.Forms.TextBox();
            this.textBoxReadY = new System.Windows.Forms.TextBox();
            this.textBoxReadX = new System.Windows.Forms.TextBox();
            this.comboBoxSetParam = new System.Windows.Forms.ComboBox();
            this.textWparam = new System.Windows.Forms.TextBox();
            this.textTparam = new System.Windows.Forms.TextBox();
            this.textZparam = new System.Windows.Forms.TextBox();
            this.textYparam = new System.Windows.Forms.TextBox();
            this.textXparam = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.textGpioTestRead = new System.Windows.Forms.TextBox();
            this.textGpioTestWrite = new System.Windows.Forms.TextBox();
            this.radioGetMac = new System.Windows.Forms.RadioButton();
            this.radioGetIp = new System.Windows.Forms.RadioButton();
            this.radioGpioTest = new System.Windows.Forms.RadioButton();
            this.textLedTest = new System.Windows.Forms.TextBox();
            this.radioUpdateLoop = new System.Windows.Forms.RadioButton();
            this.checkXcd5 = new System.Windows.Forms.CheckBox();
            this.checkXcd4 = new System.Windows.Forms.CheckBox();
            this.checkXcd3 = new System.Windows.Forms.CheckBox();
            this.checkXcd2 = new System.Windows.Forms.CheckBox();
            this.checkXcd1 = new System.Windows.Forms.CheckBox();
            this.radioSetPS = new System.Windows.Forms.RadioButton();
            this.textPosW = new System.Windows.Forms.TextBox();
            this.textPosT = new System.Windows.Forms.TextBox();
            this.textPosZ = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.textPosY = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.textPosX = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.radioSetPos = new System.Windows.Forms.RadioButton();
            this.radioInitJoystick = new System.Windows.Forms.RadioButton();
            this.comboJoystick = new System.Windows.Forms.ComboBox();
            this.radioJoystick = new System.Windows.Forms.RadioButton();
            this.comboTrigPol = new System.Windows.Forms.ComboBox();
            this.radioSetTrigPol = new System.Windows.Forms.RadioButton();
            this.radioKill = new System.Windows.Forms.RadioButton();
            this.radioSetStageZero = new System.Windows.Forms.RadioButton();
            this.radioGetStageInit = new System.Windows.Forms.RadioButton();
            this.buttonSendInit = new System.Windows.Forms.Button();
            this.comboHoming = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.radioUserSetParams = new System.Windows.Forms.RadioButton();
            this.radioSetStageInit = new System.Windows.Forms.RadioButton();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.textPulseWidth = new System.Windows.Forms.TextBox();
            this.textRasterInitSpeed = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.radioRasterData = new System.Windows.Forms.RadioButton();
            this.radioRasterMode = new System.Windows.Forms.RadioButton();
            this.comboRasterMode = new System.Windows.Forms.ComboBox();
            this.comboRasterShape = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.sendRaster = new System.Windows.Forms.Button();
            this.numericRasterDwell = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.textRasterTrigRes = new System.Windows.Forms.TextBox();
            this.textRasterInitialSpeed = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.radioStressAll = new System.Windows.Forms.RadioButton();
            this.label24 = new System.Windows.Forms.Label();
            this.radioStressMb = new System.Windows.Forms.RadioButton();
            this.label23 = new System.Windows.Forms.Label();
            this.numericPackInAPack = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.numericCount = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.buttonSendStress = new System.Windows.Forms.Button();
            this.numericInterval = new System.Windows.Forms.NumericUpDown();
            this.labelReceived = new System.Windows.Forms.Label();
            this.labelSent = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.radioCmd26Float = new System.Windows.Forms.RadioButton();
            this.radioCmd26Binary = new System.Windows.Forms.RadioButton();
            this.radioCmd26Hex = new System.Windows.Forms.RadioButton();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.bClear = new System.Windows.Forms.Button();
            this.tabJoystick = new System.Windows.Forms.TabPage();
            this.checkButton2 = new System.Windows.Forms.CheckBox();
            this.checkButton1 = new System.Windows.Forms.CheckBox();
            this.label34 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.tbJoyT = new System.Windows.Forms.TextBox();
            this.tbJoyZ = new System.Windows.Forms.TextBox();
            this.tbJoyY = new System.Windows.Forms.TextBox();
            this.tbJoyX = new System.Windows.Forms.TextBox();
            this.tabFlash = new System.Windows.Forms.TabPage();
            this.checkBoxInsert5 = new System.Windows.Forms.CheckBox();
            this.checkBoxInsert4 = new System.Windows.Forms.CheckBox();
            this.checkBoxInsert3 = new System.Windows.Forms.CheckBox();
            this.checkBoxInsert2 = new System.Windows.Forms.CheckBox();
            this.checkBoxInsert1 = new System.Windows.Forms.CheckBox();
            this.label52 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.checkBoxXCD5Limit = new System.Windows.Forms.CheckBox();
            this.checkBoxXCD4Limit = new System.Windows.Forms.CheckBox();
            this.checkBoxXCD3Limit = new System.Windows.Forms.CheckBox();
            this.checkBoxXCD2Limit = new System.Windows.Forms.CheckBox();
            this.checkBoxXCD1Limit = new System.Windows.Forms.CheckBox();
            this.label50 = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.serialNumBox = new System.Windows.Forms.TextBox();
            this.buttonXCDXSave = new System.Windows.Forms.Button();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textLicense = new System.Windows.Forms.TextBox();
            this.textIpMask = new System.Windows.Forms.TextBox();
            this.textIpAddress = new System.Windows.Forms.TextBox();
            this.tabParameters = new System.Windows.Forms.TabPage();
            this.btWrite = new System.Windows.Forms.Button();
            this.dgvFlashVars = new System.Windows.Forms.DataGridView();
            this.tabUpgrade = new System.Windows.Forms.TabPage();
            this.buttonUpgrade = new System.Windows.Forms.Button();
            this.buttonUpgradeBrowse = new System.Windows.Forms.Button();
            this.texUpgradeScript = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.tabUserFlash = new System.Windows.Forms.TabPage();
            this.label36 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.tbUfData = new System.Windows.Forms.TextBox();
            this.tbUfLength = new System.Windows.Forms.TextBox();
            this.tbUfOffset = new System.Windows.Forms.TextBox();
            this.btUfRead = new System.Windows.Forms.Button();
            this.btUfWrite = new System.Windows.Forms.Button();
            this.btUfErase = new System.Windows.Forms.Button();
            this.timerStress = new System.Windows.Forms.Timer(this.components);
            this.timerUpdate = new System.Windows.Forms.Timer(this.components);
            this.timerReadVars = new System.Windows.Forms.Timer(this.components);
            this.openFileDialogUpgradeScript = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.numericVecCount)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericRasterDwell)).BeginInit();
            this.tabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericPackInAPack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericInterval)).BeginInit();
            this.tabPage6.SuspendLayout();
            this.tabJoystick.SuspendLayout();
            this.tabFlash.SuspendLayout();
            this.tabParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFlashVars)).BeginInit();
            this.tabUpgrade.SuspendLayout();
            this.tabUserFlash.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbData
            // 
            this.tbData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbData.Location = new System.Drawing.Point(18, 693);
            this.tbData.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.tbData.Multiline = true;
            this.tbData.Name = "tbData";
            this.tbData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbData.Size = new System.Drawing.Size(643, 153);
            this.tbData.TabIndex = 13;
            // 
            // numericVecCount
            // 
            this.numericVecCount.Location = new System.Drawing.Point(208, 96);
            this.numericVecCount.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericVecCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericVecCount.Name = "numericVecCount";
            this.numericVecCount.Size = new System.Drawing.Size(141, 23);
            this.numericVecCount.TabIndex = 5;
            this.numericVecCount.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(39, 98);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 15);
            this.label1.TabIndex = 6;
            this.label1.Text = "Vector Count:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(39, 126);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 15);
            this.label3.TabIndex = 9;
            this.label3.Text = "Speed:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(39, 264);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(75, 15);
            this.label4.TabIndex = 11;
            this.label4.Text = "Primary Axis:";
            // 
            // comboRasterPrimAxis
            // 
            this.comboRasterPrimAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboRasterPrimAxis.FormattingEnabled = true;
            this.comboRasterPrimAxis.Items.AddRange(new object[] { "X", "Y" });
            this.comboRasterPrimAxis.Location = new System.Drawing.Point(208, 261);
            this.comboRasterPrimAxis.Name = "comboRasterPrimAxis";
            this.comboRasterPrimAxis.Size = new System.Drawing.Size(141, 23);
            this.comboRasterPrimAxis.TabIndex = 12;
            // 
            // textRasterSpeed
            // 
            this.textRasterSpeed.Location = new System.Drawing.Point(208, 123);
            this.textRasterSpeed.Name = "textRasterSpeed";
            this.textRasterSpeed.Size = new System.Drawing.Size(141, 23);
            this.textRasterSpeed.TabIndex = 13;
            this.textRasterSpeed.Text = "5";
            // 
            // textRasterInitY
            // 
            this.textRasterInitY.Location = new System.Drawing.Point(208, 207);
            this.textRasterInitY.Name = "textRasterInitY";
            this.textRasterInitY.Size = new System.Drawing.Size(141, 23);
            this.textRasterInitY.TabIndex = 15;
            this.textRasterInitY.Text = "1";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(39, 183);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 15);
            this.label5.TabIndex = 14;
            this.label5.Text = "Initial 1:";
            // 
            // textRasterInitX
            // 
            this.textRasterInitX.Location = new System.Drawing.Point(208, 180);
            this.textRasterInitX.Name = "textRasterInitX";
            this.textRasterInitX.Size = new System.Drawing.Size(141, 23);
            this.textRasterInitX.TabIndex = 17;
            this.textRasterInitX.Text = "1";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(39, 210);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(48, 15);
            this.label6.TabIndex = 16;
            this.label6.Text = "Initial 2:";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabJoystick);
            this.tabControl1.Controls.Add(this.tabFlash);
            this.tabControl1.Controls.Add(this.tabParameters);
            this.tabControl1.Controls.Add(this.tabUpgrade);
            this.tabControl1.Controls.Add(this.tabUserFlash);
            this.tabControl1.Location = new System.Drawing.Point(16, 16);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(645, 660);
            this.tabControl1.TabIndex = 15;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.label53);
            this.tabPage4.Controls.Add(this.textMaskData);
            this.tabPage4.Controls.Add(this.label37);
            this.tabPage4.Controls.Add(this.textMACaddress);
            this.tabPage4.Controls.Add(this.textIPData);
            this.tabPage4.Controls.Add(this.label48);
            this.tabPage4.Controls.Add(this.textFailCnt);
            this.tabPage4.Controls.Add(this.label49);
            this.tabPage4.Controls.Add(this.buttonGpoTest);
            this.tabPage4.Controls.Add(this.checkBoxGPI4);
            this.tabPage4.Controls.Add(this.checkBoxGPI3);
            this.tabPage4.Controls.Add(this.checkBoxGPI2);
            this.tabPage4.Controls.Add(this.checkBoxGPI1);
            this.tabPage4.Controls.Add(this.checkBoxGPI0);
            this.tabPage4.Controls.Add(this.label47);
            this.tabPage4.Controls.Add(this.label46);
            this.tabPage4.Controls.Add(this.checkBoxGPO4);
            this.tabPage4.Controls.Add(this.checkBoxGPO3);
            this.tabPage4.Controls.Add(this.checkBoxGPO2);
            this.tabPage4.Controls.Add(this.checkBoxGPO1);
            this.tabPage4.Controls.Add(this.checkBoxGPO0);
            this.tabPage4.Controls.Add(this.radioButtonSetGpo);
            this.tabPage4.Controls.Add(this.label44);
            this.tabPage4.Controls.Add(this.comboBoxGpioPort);
            this.tabPage4.Controls.Add(this.label43);
            this.tabPage4.Controls.Add(this.label42);
            this.tabPage4.Controls.Add(this.label41);
            this.tabPage4.Controls.Add(this.label40);
            this.tabPage4.Controls.Add(this.label39);
            this.tabPage4.Controls.Add(this.comboBoxReadParam);
            this.tabPage4.Controls.Add(this.textBoxReadW);
            this.tabPage4.Controls.Add(this.textBoxReadT);
            this.tabPage4.Controls.Add(this.textBoxReadZ);
            this.tabPage4.Controls.Add(this.textBoxReadY);
            this.tabPage4.Controls.Add(this.textBoxReadX);
            this.tabPage4.Controls.Add(this.comboBoxSetParam);
            this.tabPage4.Controls.Add(this.textWparam);
            this.tabPage4.Controls.Add(this.textTparam);
            this.tabPage4.Controls.Add(this.textZparam);
            this.tabPage4.Controls.Add(this.textYparam);
            this.tabPage4.Controls.Add(this.textXparam);
            this.tabPage4.Controls.Add(this.label38);
            this.tabPage4.Controls.Add(this.textGpioTestRead);
            this.tabPage4.Controls.Add(this.textGpioTestWrite);
            this.tabPage4.Controls.Add(this.radioGetMac);
            this.tabPage4.Controls.Add(this.radioGetIp);
            this.tabPage4.Controls.Add(this.radioGpioTest);
            this.tabPage4.Controls.Add(this.textLedTest);
            this.tabPage4.Controls.Add(this.radioUpdateLoop);
            this.tabPage4.Controls.Add(this.checkXcd5);
            this.tabPage4.Controls.Add(this.checkXcd4);
            this.tabPage4.Controls.Add(this.checkXcd3);
            this.tabPage4.Controls.Add(this.checkXcd2);
            this.tabPage4.Controls.Add(this.checkXcd1);
            this.tabPage4.Controls.Add(this.radioSetPS);
            this.tabPage4.Controls.Add(this.textPosW);
            this.tabPage4.Controls.Add(this.textPosT);
            this.tabPage4.Controls.Add(this.textPosZ);
            this.tabPage4.Controls.Add(this.label31);
            this.tabPage4.Controls.Add(this.textPosY);
            this.tabPage4.Controls.Add(this.label28);
            this.tabPage4.Controls.Add(this.label14);
            this.tabPage4.Controls.Add(this.label33);
            this.tabPage4.Controls.Add(this.textPosX);
            this.tabPage4.Controls.Add(this.label32);
            this.tabPage4.Controls.Add(this.label13);
            this.tabPage4.Controls.Add(this.radioSetPos);
            this.tabPage4.Controls.Add(this.radioInitJoystick);
            this.tabPage4.Controls.Add(this.comboJoystick);
            this.tabPage4.Controls.Add(this.radioJoystick);
            this.tabPage4.Controls.Add(this.comboTrigPol);
            this.tabPage4.Controls.Add(this.radioSetTrigPol);
            this.tabPage4.Controls.Add(this.radioKill);
            this.tabPage4.Controls.Add(this.radioSetStageZero);
            this.tabPage4.Controls.Add(this.radioGetStageInit);
            this.tabPage4.Controls.Add(this.buttonSendInit);
            this.tabPage4.Controls.Add(this.comboHoming);
            this.tabPage4.Controls.Add(this.label11);
            this.tabPage4.Controls.Add(this.radioUserSetParams);
            this.tabPage4.Controls.Add(this.radioSetStageInit);
            this.tabPage4.Location = new System.Drawing.Point(4, 24);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(12);
            this.tabPage4.Size = new System.Drawing.Size(637, 632);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Commands";
            this.tabPage4.UseVisualStyleBackColor = true;
            this.tabPage4.Click += new System.EventHandler(this.tabPage4_Click);
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.label53.Location = new System.Drawing.Point(362, 408);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(47, 21);
            this.label53.TabIndex = 123;
            this.label53.Text = "Mask";
            // 
            // textMaskData
            // 
            this.textMaskData.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.textMaskData.Location = new System.Drawing.Point(415, 404);
            this.textMaskData.Name = "textMaskData";
            this.textMaskData.ReadOnly = true;
            this.textMaskData.Size = new System.Drawing.Size(128, 29);
            this.textMaskData.TabIndex = 122;
            this.textMaskData.Text = "0";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.label37.Location = new System.Drawing.Point(179, 408);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(23, 21);
            this.label37.TabIndex = 121;
            this.label37.Text = "IP";
            // 
            // textMACaddress
            // 
            this.textMACaddress.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.textMACaddress.Location = new System.Drawing.Point(205, 431);
            this.textMACaddress.Name = "textMACaddress";
            this.textMACaddress.ReadOnly = true;
            this.textMACaddress.Size = new System.Drawing.Size(199, 29);
            this.textMACaddress.TabIndex = 120;
            this.textMACaddress.Text = "0";
            // 
            // textIPData
            // 
            this.textIPData.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.textIPData.Location = new System.Drawing.Point(205, 404);
            this.textIPData.Name = "textIPData";
            this.textIPData.ReadOnly = true;
            this.textIPData.Size = new System.Drawing.Size(128, 29);
            this.textIPData.TabIndex = 119;
            this.textIPData.Text = "0";
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label48.Location = new System.Drawing.Point(562, 474);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(50, 17);
            this.label48.TabIndex = 118;
            this.label48.Text = "Fail Cnt";
            // 
            // textFailCnt
            // 
            this.textFailCnt.Location = new System.Drawing.Point(570, 500);
            this.textFailCnt.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textFailCnt.Name = "textFailCnt";
            this.textFailCnt.Size = new System.Drawing.Size(39, 23);
            this.textFailCnt.TabIndex = 117;
            this.textFailCnt.Text = "0";
            this.textFailCnt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label49.Location = new System.Drawing.Point(494, 474);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(62, 17);
            this.label49.TabIndex = 116;
            this.label49.Text = "Auto Test";
            // 
            // buttonGpoTest
            // 
            this.buttonGpoTest.Location = new System.Drawing.Point(501, 500);
            this.buttonGpoTest.Name = "buttonGpoTest";
            this.buttonGpoTest.Size = new System.Drawing.Size(55, 25);
            this.buttonGpoTest.TabIndex = 115;
            this.buttonGpoTest.Text = "Start";
            this.buttonGpoTest.UseVisualStyleBackColor = true;
            this.buttonGpoTest.Click += new System.EventHandler(this.buttonGpoTest_Click);
            // 
            // checkBoxGPI4
            // 
            this.checkBoxGPI4.AutoCheck = false;
            this.checkBoxGPI4.AutoSize = true;
            this.checkBoxGPI4.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxGPI4.Location = new System.Drawing.Point(402, 543);
            this.checkBoxGPI4.Name = "checkBoxGPI4";
            this.checkBoxGPI4.Size = new System.Drawing.Size(42, 19);
            this.checkBoxGPI4.TabIndex = 112;
            this.checkBoxGPI4.Text = "In4";
            this.checkBoxGPI4.UseVisualStyleBackColor = true;
            // 
            // checkBoxGPI3
            // 
            this.checkBoxGPI3.AutoCheck = false;
            this.checkBoxGPI3.AutoSize = true;
            this.checkBoxGPI3.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxGPI3.Location = new System.Drawing.Point(346, 543);
            this.checkBoxGPI3.Name = "checkBoxGPI3";
            this.checkBoxGPI3.Size = new System.Drawing.Size(42, 19);
            this.checkBoxGPI3.TabIndex = 113;
            this.checkBoxGPI3.Text = "In3";
            this.checkBoxGPI3.UseVisualStyleBackColor = true;
            // 
            // checkBoxGPI2
            // 
            this.checkBoxGPI2.AutoCheck = false;
            this.checkBoxGPI2.AutoSize = true;
            this.checkBoxGPI2.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxGPI2.Location = new System.Drawing.Point(290, 543);
            this.checkBoxGPI2.Name = "checkBoxGPI2";
            this.checkBoxGPI2.Size = new System.Drawing.Size(42, 19);
            this.checkBoxGPI2.TabIndex = 111;
            this.checkBoxGPI2.Text = "In2";
            this.checkBoxGPI2.UseVisualStyleBackColor = true;
            // 
            // checkBoxGPI1
            // 
            this.checkBoxGPI1.AutoCheck = false;
            this.checkBoxGPI1.AutoSize = true;
            this.checkBoxGPI1.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxGPI1.Location = new System.Drawing.Point(234, 543);
            this.checkBoxGPI1.Name = "checkBoxGPI1";
            this.checkBoxGPI1.Size = new System.Drawing.Size(42, 19);
            this.checkBoxGPI1.TabIndex = 110;
            this.checkBoxGPI1.Text = "In1";
            this.checkBoxGPI1.UseVisualStyleBackColor = true;
            // 
            // checkBoxGPI0
            // 
            this.checkBoxGPI0.AutoCheck = false;
            this.checkBoxGPI0.AutoSize = true;
            this.checkBoxGPI0.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxGPI0.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxGPI0.Location = new System.Drawing.Point(177, 543);
            this.checkBoxGPI0.Name = "checkBoxGPI0";
            this.checkBoxGPI0.Size = new System.Drawing.Size(42, 19);
            this.checkBoxGPI0.TabIndex = 109;
            this.checkBoxGPI0.Text = "In0";
            this.checkBoxGPI0.UseVisualStyleBackColor = true;
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.label47.Location = new System.Drawing.Point(9, 597);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(40, 21);
            this.label47.TabIndex = 108;
            this.label47.Text = "Vars";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            this.label46.Location = new System.Drawing.Point(141, 13);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(49, 25);
            this.label46.TabIndex = 107;
            this.label46.Text = "Axis";
            // 
            // checkBoxGPO4
            // 
            this.checkBoxGPO4.AutoSize = true;
            this.checkBoxGPO4.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxGPO4.Location = new System.Drawing.Point(392, 506);
            this.checkBoxGPO4.Name = "checkBoxGPO4";
            this.checkBoxGPO4.Size = new System.Drawing.Size(52, 19);
            this.checkBoxGPO4.TabIndex = 105;
            this.checkBoxGPO4.Text = "Out4";
            this.checkBoxGPO4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxGPO4.UseVisualStyleBackColor = true;
            // 
            // checkBoxGPO3
            // 
            this.checkBoxGPO3.AutoSize = true;
            this.checkBoxGPO3.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxGPO3.Location = new System.Drawing.Point(336, 506);
            this.checkBoxGPO3.Name = "checkBoxGPO3";
            this.checkBoxGPO3.Size = new System.Drawing.Size(52, 19);
            this.checkBoxGPO3.TabIndex = 106;
            this.checkBoxGPO3.Text = "Out3";
            this.checkBoxGPO3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxGPO3.UseVisualStyleBackColor = true;
            // 
            // checkBoxGPO2
            // 
            this.checkBoxGPO2.AutoSize = true;
            this.checkBoxGPO2.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxGPO2.Location = new System.Drawing.Point(280, 506);
            this.checkBoxGPO2.Name = "checkBoxGPO2";
            this.checkBoxGPO2.Size = new System.Drawing.Size(52, 19);
            this.checkBoxGPO2.TabIndex = 104;
            this.checkBoxGPO2.Text = "Out2";
            this.checkBoxGPO2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxGPO2.UseVisualStyleBackColor = true;
            // 
            // checkBoxGPO1
            // 
            this.checkBoxGPO1.AutoSize = true;
            this.checkBoxGPO1.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxGPO1.Location = new System.Drawing.Point(224, 506);
            this.checkBoxGPO1.Name = "checkBoxGPO1";
            this.checkBoxGPO1.Size = new System.Drawing.Size(52, 19);
            this.checkBoxGPO1.TabIndex = 103;
            this.checkBoxGPO1.Text = "Out1";
            this.checkBoxGPO1.UseVisualStyleBackColor = true;
            // 
            // checkBoxGPO0
            // 
            this.checkBoxGPO0.AutoSize = true;
            this.checkBoxGPO0.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxGPO0.Location = new System.Drawing.Point(168, 506);
            this.checkBoxGPO0.Name = "checkBoxGPO0";
            this.checkBoxGPO0.Size = new System.Drawing.Size(52, 19);
            this.checkBoxGPO0.TabIndex = 102;
            this.checkBoxGPO0.Text = "Out0";
            this.checkBoxGPO0.UseVisualStyleBackColor = true;
            // 
            // radioButtonSetGpo
            // 
            this.radioButtonSetGpo.AutoSize = true;
            this.radioButtonSetGpo.Location = new System.Drawing.Point(13, 506);
            this.radioButtonSetGpo.Name = "radioButtonSetGpo";
            this.radioButtonSetGpo.Size = new System.Drawing.Size(117, 19);
            this.radioButtonSetGpo.TabIndex = 101;
            this.radioButtonSetGpo.Text = "Set Isolation Outs";
            this.radioButtonSetGpo.UseVisualStyleBackColor = true;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.label44.Location = new System.Drawing.Point(164, 470);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(38, 21);
            this.label44.TabIndex = 100;
            this.label44.Text = "Port";
            // 
            // comboBoxGpioPort
            // 
            this.comboBoxGpioPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGpioPort.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.comboBoxGpioPort.FormattingEnabled = true;
            this.comboBoxGpioPort.Items.AddRange(new object[] { "A", "B", "C", "D", "E", "F", "G", "H", "I" });
            this.comboBoxGpioPort.Location = new System.Drawing.Point(202, 466);
            this.comboBoxGpioPort.Name = "comboBoxGpioPort";
            this.comboBoxGpioPort.Size = new System.Drawing.Size(44, 29);
            this.comboBoxGpioPort.TabIndex = 99;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(495, 580);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(13, 15);
            this.label43.TabIndex = 98;
            this.label43.Text = "5";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(416, 580);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(13, 15);
            this.label42.TabIndex = 97;
            this.label42.Text = "4";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(334, 580);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(13, 15);
            this.label41.TabIndex = 96;
            this.label41.Text = "3";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(242, 580);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(13, 15);
            this.label40.TabIndex = 95;
            this.label40.Text = "2";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(157, 580);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(13, 15);
            this.label39.TabIndex = 94;
            this.label39.Text = "1";
            // 
            // comboBoxReadParam
            // 
            this.comboBoxReadParam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxReadParam.FormattingEnabled = true;
            this.comboBoxReadParam.Items.AddRange(new object[] { "V0", "V1", "V2", "V3", "V4", "V5", "V6", "V7", "V8", "V9", "V10", "V11", "V12", "V13", "V14", "V15", "v16", "V17", "V18", "V19" });
            this.comboBoxReadParam.Location = new System.Drawing.Point(53, 597);
            this.comboBoxReadParam.Name = "comboBoxReadParam";
            this.comboBoxReadParam.Size = new System.Drawing.Size(64, 23);
            this.comboBoxReadParam.TabIndex = 93;
            // 
            // textBoxReadW
            // 
            this.textBoxReadW.BackColor = System.Drawing.SystemColors.HighlightText;
            this.textBoxReadW.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxReadW.Location = new System.Drawing.Point(467, 597);
            this.textBoxReadW.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxReadW.Name = "textBoxReadW";
            this.textBoxReadW.ReadOnly = true;
            this.textBoxReadW.Size = new System.Drawing.Size(80, 23);
            this.textBoxReadW.TabIndex = 92;
            // 
            // textBoxReadT
            // 
            this.textBoxReadT.BackColor = System.Drawing.SystemColors.HighlightText;
            this.textBoxReadT.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxReadT.Location = new System.Drawing.Point(381, 597);
            this.textBoxReadT.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxReadT.Name = "textBoxReadT";
            this.textBoxReadT.ReadOnly = true;
            this.textBoxReadT.Size = new System.Drawing.Size(80, 23);
            this.textBoxReadT.TabIndex = 91;
            // 
            // textBoxReadZ
            // 
            this.textBoxReadZ.BackColor = System.Drawing.SystemColors.HighlightText;
            this.textBoxReadZ.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxReadZ.Location = new System.Drawing.Point(295, 597);
            this.textBoxReadZ.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxReadZ.Name = "textBoxReadZ";
            this.textBoxReadZ.ReadOnly = true;
            this.textBoxReadZ.Size = new System.Drawing.Size(80, 23);
            this.textBoxReadZ.TabIndex = 90;
            // 
            // textBoxReadY
            // 
            this.textBoxReadY.BackColor = System.Drawing.SystemColors.HighlightText;
            this.textBoxReadY.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxReadY.Location = new System.Drawing.Point(209, 597);
            this.textBoxReadY.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxReadY.Name = "textBoxReadY";
            this.textBoxReadY.ReadOnly = true;
            this.textBoxReadY.Size = new System.Drawing.Size(80, 23);
            this.textBoxReadY.TabIndex = 89;
            // 
            // textBoxReadX
            // 
            this.textBoxReadX.BackColor = System.Drawing.SystemColors.HighlightText;
            this.textBoxReadX.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxReadX.Location = new System.Drawing.Point(123, 597);
            this.textBoxReadX.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxReadX.Name = "textBoxReadX";
            this.textBoxReadX.ReadOnly = true;
            this.textBoxReadX.Size = new System.Drawing.Size(80, 23);
            this.textBoxReadX.TabIndex = 88;
            // 
            // comboBoxSetParam
            // 
            this.comboBoxSetParam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetParam.FormattingEnabled = true;
            this.comboBoxSetParam.Items.AddRange(new object[] { "V0", "V1", "V2", "V3", "V4", "V5", "V6", "V7", "V8", "V9", "V10", "V11", "V12", "V13", "V14", "V15", "v16", "V17", "V18", "V19" });
            this.comboBoxSetParam.Location = new System.Drawing.Point(137, 56);
            this.comboBoxSetParam.Name = "comboBoxSetParam";
            this.comboBoxSetParam.Size = new System.Drawing.Size(64, 23);
            this.comboBoxSetParam.TabIndex = 87;
            // 
            // textWparam
            // 
            this.textWparam.Location = new System.Drawing.Point(390, 56);
            this.textWparam.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textWparam.Name = "textWparam";
            this.textWparam.Size = new System.Drawing.Size(39, 23);
            this.textWparam.TabIndex = 86;
            this.textWparam.Text = "1";
            // 
            // textTparam
            // 
            this.textTparam.Location = new System.Drawing.Point(345, 56);
            this.textTparam.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textTparam.Name = "textTparam";
            this.textTparam.Size = new System.Drawing.Size(39, 23);
            this.textTparam.TabIndex = 85;
            this.textTparam.Text = "1";
            // 
            // textZparam
            // 
            this.textZparam.Location = new System.Drawing.Point(300, 56);
            this.textZparam.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textZparam.Name = "textZparam";
            this.textZparam.Size = new System.Drawing.Size(39, 23);
            this.textZparam.TabIndex = 84;
            this.textZparam.Text = "1";
            // 
            // textYparam
            // 
            this.textYparam.Location = new System.Drawing.Point(255, 56);
            this.textYparam.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textYparam.Name = "textYparam";
            this.textYparam.Size = new System.Drawing.Size(39, 23);
            this.textYparam.TabIndex = 83;
            this.textYparam.Text = "1";
            // 
            // textXparam
            // 
            this.textXparam.Location = new System.Drawing.Point(210, 56);
            this.textXparam.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textXparam.Name = "textXparam";
            this.textXparam.Size = new System.Drawing.Size(39, 23);
            this.textXparam.TabIndex = 82;
            this.textXparam.Text = "1";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(477, 322);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(16, 15);
            this.label38.TabIndex = 58;
            this.label38.Text = "5:";
            // 
            // textGpioTestRead
            // 
            this.textGpioTestRead.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.textGpioTestRead.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.textGpioTestRead.Location = new System.Drawing.Point(404, 466);
            this.textGpioTestRead.Name = "textGpioTestRead";
            this.textGpioTestRead.ReadOnly = true;
            this.textGpioTestRead.Size = new System.Drawing.Size(50, 29);
            this.textGpioTestRead.TabIndex = 56;
            this.textGpioTestRead.Text = "0000";
            this.textGpioTestRead.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textGpioTestWrite
            // 
            this.textGpioTestWrite.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.textGpioTestWrite.Location = new System.Drawing.Point(297, 466);
            this.textGpioTestWrite.MaxLength = 4;
            this.textGpioTestWrite.Name = "textGpioTestWrite";
            this.textGpioTestWrite.Size = new System.Drawing.Size(50, 29);
            this.textGpioTestWrite.TabIndex = 56;
            this.textGpioTestWrite.Text = "0000";
            this.textGpioTestWrite.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // radioGetMac
            // 
            this.radioGetMac.AutoSize = true;
            this.radioGetMac.Location = new System.Drawing.Point(13, 440);
            this.radioGetMac.Name = "radioGetMac";
            this.radioGetMac.Size = new System.Drawing.Size(118, 19);
            this.radioGetMac.TabIndex = 55;
            this.radioGetMac.Text = "Get MAC Address";
            this.radioGetMac.UseVisualStyleBackColor = true;
            // 
            // radioGetIp
            // 
            this.radioGetIp.AutoSize = true;
            this.radioGetIp.Location = new System.Drawing.Point(13, 410);
            this.radioGetIp.Name = "radioGetIp";
            this.radioGetIp.Size = new System.Drawing.Size(83, 19);
            this.radioGetIp.TabIndex = 55;
            this.radioGetIp.Text = "Get IP Data";
            this.radioGetIp.UseVisualStyleBackColor = true;
            // 
            // radioGpioTest
            // 
            this.radioGpioTest.AutoSize = true;
            this.radioGpioTest.Location = new System.Drawing.Point(13, 470);
            this.radioGpioTest.Name = "radioGpioTest";
            this.radioGpioTest.Size = new System.Drawing.Size(82, 19);
            this.radioGpioTest.TabIndex = 55;
            this.radioGpioTest.Text = "MCU Ports";
            this.radioGpioTest.UseVisualStyleBackColor = true;
            // 
            // textLedTest
            // 
            this.textLedTest.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.textLedTest.Location = new System.Drawing.Point(205, 375);
            this.textLedTest.Name = "textLedTest";
            this.textLedTest.Size = new System.Drawing.Size(49, 29);
            this.textLedTest.TabIndex = 56;
            this.textLedTest.Text = "0000";
            // 
            // radioUpdateLoop
            // 
            this.radioUpdateLoop.AutoSize = true;
            this.radioUpdateLoop.Location = new System.Drawing.Point(13, 380);
            this.radioUpdateLoop.Name = "radioUpdateLoop";
            this.radioUpdateLoop.Size = new System.Drawing.Size(69, 19);
            this.radioUpdateLoop.TabIndex = 55;
            this.radioUpdateLoop.Text = "LED Test";
            this.radioUpdateLoop.UseVisualStyleBackColor = true;
            // 
            // checkXcd5
            // 
            this.checkXcd5.AutoCheck = true;
            this.checkXcd5.AutoSize = true;
            this.checkXcd5.Location = new System.Drawing.Point(390, 20);
            this.checkXcd5.Name = "checkXcd5";
            this.checkXcd5.Size = new System.Drawing.Size(32, 19);
            this.checkXcd5.TabIndex = 54;
            this.checkXcd5.Text = "5";
            this.checkXcd5.UseVisualStyleBackColor = true;
            // 
            // checkXcd4
            // 
            this.checkXcd4.AutoCheck = true;
            this.checkXcd4.AutoSize = true;
            this.checkXcd4.Location = new System.Drawing.Point(346, 19);
            this.checkXcd4.Name = "checkXcd4";
            this.checkXcd4.Size = new System.Drawing.Size(32, 19);
            this.checkXcd4.TabIndex = 54;
            this.checkXcd4.Text = "4";
            this.checkXcd4.UseVisualStyleBackColor = true;
            // 
            // checkXcd3
            // 
            this.checkXcd3.AutoCheck = true;
            this.checkXcd3.AutoSize = true;
            this.checkXcd3.Location = new System.Drawing.Point(300, 19);
            this.checkXcd3.Name = "checkXcd3";
            this.checkXcd3.Size = new System.Drawing.Size(32, 19);
            this.checkXcd3.TabIndex = 53;
            this.checkXcd3.Text = "3";
            this.checkXcd3.UseVisualStyleBackColor = true;
            // 
            // checkXcd2
            // 
            this.checkXcd2.AutoCheck = true;
            this.checkXcd2.AutoSize = true;
            this.checkXcd2.Location = new System.Drawing.Point(255, 20);
            this.checkXcd2.Name = "checkXcd2";
            this.checkXcd2.Size = new System.Drawing.Size(32, 19);
            this.checkXcd2.TabIndex = 52;
            this.checkXcd2.Text = "2";
            this.checkXcd2.UseVisualStyleBackColor = true;
            // 
            // checkXcd1
            // 
            this.checkXcd1.AutoCheck = true;
            this.checkXcd1.AutoSize = true;
            this.checkXcd1.Location = new System.Drawing.Point(210, 19);
            this.checkXcd1.Name = "checkXcd1";
            this.checkXcd1.Size = new System.Drawing.Size(32, 19);
            this.checkXcd1.TabIndex = 51;
            this.checkXcd1.Text = "1";
            this.checkXcd1.UseVisualStyleBackColor = true;
            // 
            // radioSetPS
            // 
            this.radioSetPS.AutoSize = true;
            this.radioSetPS.Location = new System.Drawing.Point(13, 350);
            this.radioSetPS.Name = "radioSetPS";
            this.radioSetPS.Size = new System.Drawing.Size(121, 19);
            this.radioSetPS.TabIndex = 50;
            this.radioSetPS.Text = "Set Joystick Power";
            this.radioSetPS.UseVisualStyleBackColor = true;
            // 
            // textPosW
            // 
            this.textPosW.Location = new System.Drawing.Point(493, 319);
            this.textPosW.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textPosW.Name = "textPosW";
            this.textPosW.Size = new System.Drawing.Size(50, 23);
            this.textPosW.TabIndex = 48;
            this.textPosW.Text = "10";
            // 
            // textPosT
            // 
            this.textPosT.Location = new System.Drawing.Point(421, 319);
            this.textPosT.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textPosT.Name = "textPosT";
            this.textPosT.Size = new System.Drawing.Size(50, 23);
            this.textPosT.TabIndex = 48;
            this.textPosT.Text = "10";
            // 
            // textPosZ
            // 
            this.textPosZ.Location = new System.Drawing.Point(349, 319);
            this.textPosZ.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textPosZ.Name = "textPosZ";
            this.textPosZ.Size = new System.Drawing.Size(50, 23);
            this.textPosZ.TabIndex = 48;
            this.textPosZ.Text = "15";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(406, 322);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(16, 15);
            this.label31.TabIndex = 45;
            this.label31.Text = "4:";
            // 
            // textPosY
            // 
            this.textPosY.Location = new System.Drawing.Point(277, 319);
            this.textPosY.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textPosY.Name = "textPosY";
            this.textPosY.Size = new System.Drawing.Size(50, 23);
            this.textPosY.TabIndex = 46;
            this.textPosY.Text = "15";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(334, 322);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(16, 15);
            this.label28.TabIndex = 45;
            this.label28.Text = "3:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(262, 322);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(16, 15);
            this.label14.TabIndex = 45;
            this.label14.Text = "2:";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.label33.Location = new System.Drawing.Point(359, 470);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(45, 21);
            this.label33.TabIndex = 43;
            this.label33.Text = "Read";
            // 
            // textPosX
            // 
            this.textPosX.Location = new System.Drawing.Point(205, 319);
            this.textPosX.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textPosX.Name = "textPosX";
            this.textPosX.Size = new System.Drawing.Size(50, 23);
            this.textPosX.TabIndex = 44;
            this.textPosX.Text = "10";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.label32.Location = new System.Drawing.Point(254, 470);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(48, 21);
            this.label32.TabIndex = 43;
            this.label32.Text = "Write";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(189, 322);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(16, 15);
            this.label13.TabIndex = 43;
            this.label13.Text = "1:";
            // 
            // radioSetPos
            // 
            this.radioSetPos.AutoSize = true;
            this.radioSetPos.Location = new System.Drawing.Point(13, 320);
            this.radioSetPos.Name = "radioSetPos";
            this.radioSetPos.Size = new System.Drawing.Size(71, 19);
            this.radioSetPos.TabIndex = 42;
            this.radioSetPos.Text = "Move To";
            this.radioSetPos.UseVisualStyleBackColor = true;
            // 
            // radioInitJoystick
            // 
            this.radioInitJoystick.AutoSize = true;
            this.radioInitJoystick.Location = new System.Drawing.Point(13, 290);
            this.radioInitJoystick.Name = "radioInitJoystick";
            this.radioInitJoystick.Size = new System.Drawing.Size(112, 19);
            this.radioInitJoystick.TabIndex = 41;
            this.radioInitJoystick.Text = "Set Joystick Zero";
            this.radioInitJoystick.UseVisualStyleBackColor = true;
            // 
            // comboJoystick
            // 
            this.comboJoystick.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboJoystick.FormattingEnabled = true;
            this.comboJoystick.Items.AddRange(new object[] { "Disable", "Enable" });
            this.comboJoystick.Location = new System.Drawing.Point(207, 258);
            this.comboJoystick.Name = "comboJoystick";
            this.comboJoystick.Size = new System.Drawing.Size(219, 23);
            this.comboJoystick.TabIndex = 40;
            // 
            // radioJoystick
            // 
            this.radioJoystick.AutoSize = true;
            this.radioJoystick.Location = new System.Drawing.Point(13, 260);
            this.radioJoystick.Name = "radioJoystick";
            this.radioJoystick.Size = new System.Drawing.Size(104, 19);
            this.radioJoystick.TabIndex = 39;
            this.radioJoystick.Text = "Joystick Enable";
            this.radioJoystick.UseVisualStyleBackColor = true;
            // 
            // comboTrigPol
            // 
            this.comboTrigPol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboTrigPol.FormattingEnabled = true;
            this.comboTrigPol.Items.AddRange(new object[] { "Active Low", "Active High" });
            this.comboTrigPol.Location = new System.Drawing.Point(207, 230);
            this.comboTrigPol.Name = "comboTrigPol";
            this.comboTrigPol.Size = new System.Drawing.Size(219, 23);
            this.comboTrigPol.TabIndex = 38;
            // 
            // radioSetTrigPol
            // 
            this.radioSetTrigPol.AutoSize = true;
            this.radioSetTrigPol.Location = new System.Drawing.Point(13, 230);
            this.radioSetTrigPol.Name = "radioSetTrigPol";
            this.radioSetTrigPol.Size = new System.Drawing.Size(124, 19);
            this.radioSetTrigPol.TabIndex = 37;
            this.radioSetTrigPol.Text = "Set Trigger Polarity";
            this.radioSetTrigPol.UseVisualStyleBackColor = true;
            // 
            // radioKill
            // 
            this.radioKill.AutoSize = true;
            this.radioKill.Location = new System.Drawing.Point(13, 200);
            this.radioKill.Name = "radioKill";
            this.radioKill.Size = new System.Drawing.Size(41, 19);
            this.radioKill.TabIndex = 36;
            this.radioKill.Text = "Kill";
            this.radioKill.UseVisualStyleBackColor = true;
            // 
            // radioSetStageZero
            // 
            this.radioSetStageZero.AutoSize = true;
            this.radioSetStageZero.Location = new System.Drawing.Point(13, 170);
            this.radioSetStageZero.Name = "radioSetStageZero";
            this.radioSetStageZero.Size = new System.Drawing.Size(136, 19);
            this.radioSetStageZero.TabIndex = 34;
            this.radioSetStageZero.Text = "Set Stage Zero Origin";
            this.radioSetStageZero.UseVisualStyleBackColor = true;
            // 
            // radioGetStageInit
            // 
            this.radioGetStageInit.AutoSize = true;
            this.radioGetStageInit.Location = new System.Drawing.Point(13, 140);
            this.radioGetStageInit.Name = "radioGetStageInit";
            this.radioGetStageInit.Size = new System.Drawing.Size(78, 19);
            this.radioGetStageInit.TabIndex = 33;
            this.radioGetStageInit.Text = "Get Status";
            this.radioGetStageInit.UseVisualStyleBackColor = true;
            // 
            // buttonSendInit
            // 
            this.buttonSendInit.Location = new System.Drawing.Point(538, 22);
            this.buttonSendInit.Name = "buttonSendInit";
            this.buttonSendInit.Size = new System.Drawing.Size(84, 34);
            this.buttonSendInit.TabIndex = 32;
            this.buttonSendInit.Text = "Send";
            this.buttonSendInit.UseVisualStyleBackColor = true;
            this.buttonSendInit.Click += new System.EventHandler(this.buttonSendInit_Click);
            // 
            // comboHoming
            // 
            this.comboHoming.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboHoming.FormattingEnabled = true;
            this.comboHoming.Items.AddRange(new object[] { "Negative hard stop", "Positive hard stop", "Negative hard stop and index pulse", "Positive hard stop and index pulse" });
            this.comboHoming.Location = new System.Drawing.Point(207, 106);
            this.comboHoming.Name = "comboHoming";
            this.comboHoming.Size = new System.Drawing.Size(219, 23);
            this.comboHoming.TabIndex = 30;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(65, 109);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(88, 15);
            this.label11.TabIndex = 31;
            this.label11.Text = "Homing Mode:";
            // 
            // radioUserSetParams
            // 
            this.radioUserSetParams.AutoSize = true;
            this.radioUserSetParams.Checked = true;
            this.radioUserSetParams.Location = new System.Drawing.Point(13, 57);
            this.radioUserSetParams.Name = "radioUserSetParams";
            this.radioUserSetParams.Size = new System.Drawing.Size(104, 19);
            this.radioUserSetParams.TabIndex = 80;
            this.radioUserSetParams.TabStop = true;
            this.radioUserSetParams.Text = "User Set Param";
            this.radioUserSetParams.UseVisualStyleBackColor = true;
            // 
            // radioSetStageInit
            // 
            this.radioSetStageInit.AutoSize = true;
            this.radioSetStageInit.Location = new System.Drawing.Point(13, 87);
            this.radioSetStageInit.Name = "radioSetStageInit";
            this.radioSetStageInit.Size = new System.Drawing.Size(140, 19);
            this.radioSetStageInit.TabIndex = 29;
            this.radioSetStageInit.TabStop = true;
            this.radioSetStageInit.Text = "Set Stage Initialization";
            this.radioSetStageInit.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.textPulseWidth);
            this.tabPage2.Controls.Add(this.textRasterInitSpeed);
            this.tabPage2.Controls.Add(this.label19);
            this.tabPage2.Controls.Add(this.label22);
            this.tabPage2.Controls.Add(this.radioRasterData);
            this.tabPage2.Controls.Add(this.radioRasterMode);
            this.tabPage2.Controls.Add(this.comboRasterMode);
            this.tabPage2.Controls.Add(this.comboRasterShape);
            this.tabPage2.Controls.Add(this.label9);
            this.tabPage2.Controls.Add(this.sendRaster);
            this.tabPage2.Controls.Add(this.numericRasterDwell);
            this.tabPage2.Controls.Add(this.label8);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.textRasterTrigRes);
            this.tabPage2.Controls.Add(this.comboRasterPrimAxis);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.textRasterInitX);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.numericVecCount);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.textRasterInitY);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.textRasterInitialSpeed);
            this.tabPage2.Controls.Add(this.label29);
            this.tabPage2.Controls.Add(this.textRasterSpeed);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Location = new System.Drawing.Point(4, 24);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(12);
            this.tabPage2.Size = new System.Drawing.Size(637, 632);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Raster";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // textPulseWidth
            // 
            this.textPulseWidth.Location = new System.Drawing.Point(208, 342);
            this.textPulseWidth.Name = "textPulseWidth";
            this.textPulseWidth.Size = new System.Drawing.Size(141, 23);
            this.textPulseWidth.TabIndex = 31;
            this.textPulseWidth.Text = "0.1";
            // 
            // textRasterInitSpeed
            // 
            this.textRasterInitSpeed.Location = new System.Drawing.Point(208, 234);
            this.textRasterInitSpeed.Name = "textRasterInitSpeed";
            this.textRasterInitSpeed.Size = new System.Drawing.Size(141, 23);
            this.textRasterInitSpeed.TabIndex = 31;
            this.textRasterInitSpeed.Text = "50";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(39, 345);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(70, 15);
            this.label19.TabIndex = 30;
            this.label19.Text = "Pulse Width";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(39, 237);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(76, 15);
            this.label22.TabIndex = 30;
            this.label22.Text = "Acceleration:";
            // 
            // radioRasterData
            // 
            this.radioRasterData.AutoSize = true;
            this.radioRasterData.Checked = true;
            this.radioRasterData.Location = new System.Drawing.Point(15, 57);
            this.radioRasterData.Name = "radioRasterData";
            this.radioRasterData.Size = new System.Drawing.Size(84, 19);
            this.radioRasterData.TabIndex = 29;
            this.radioRasterData.TabStop = true;
            this.radioRasterData.Text = "Raster Data";
            this.radioRasterData.UseVisualStyleBackColor = true;
            // 
            // radioRasterMode
            // 
            this.radioRasterMode.AutoSize = true;
            this.radioRasterMode.Location = new System.Drawing.Point(15, 19);
            this.radioRasterMode.Name = "radioRasterMode";
            this.radioRasterMode.Size = new System.Drawing.Size(91, 19);
            this.radioRasterMode.TabIndex = 28;
            this.radioRasterMode.Text = "Raster Mode";
            this.radioRasterMode.UseVisualStyleBackColor = true;
            // 
            // comboRasterMode
            // 
            this.comboRasterMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboRasterMode.FormattingEnabled = true;
            this.comboRasterMode.Items.AddRange(new object[] { "Start", "Pause", "Resume", "Abort", "Single Vector", "Step/Repeat" });
            this.comboRasterMode.Location = new System.Drawing.Point(208, 18);
            this.comboRasterMode.Name = "comboRasterMode";
            this.comboRasterMode.Size = new System.Drawing.Size(141, 23);
            this.comboRasterMode.TabIndex = 26;
            // 
            // comboRasterShape
            // 
            this.comboRasterShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboRasterShape.FormattingEnabled = true;
            this.comboRasterShape.Items.AddRange(new object[] { "Horizontal Line", "Vertical Line", "Triangle", "Rectangle" });
            this.comboRasterShape.Location = new System.Drawing.Point(208, 369);
            this.comboRasterShape.Name = "comboRasterShape";
            this.comboRasterShape.Size = new System.Drawing.Size(141, 23);
            this.comboRasterShape.TabIndex = 24;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(39, 370);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(42, 15);
            this.label9.TabIndex = 23;
            this.label9.Text = "Shape:";
            // 
            // sendRaster
            // 
            this.sendRaster.Location = new System.Drawing.Point(421, 14);
            this.sendRaster.Name = "sendRaster";
            this.sendRaster.Size = new System.Drawing.Size(103, 34);
            this.sendRaster.TabIndex = 22;
            this.sendRaster.Text = "Send";
            this.sendRaster.UseVisualStyleBackColor = true;
            this.sendRaster.Click += new System.EventHandler(this.sendRaster_Click);
            // 
            // numericRasterDwell
            // 
            this.numericRasterDwell.Location = new System.Drawing.Point(208, 315);
            this.numericRasterDwell.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numericRasterDwell.Name = "numericRasterDwell";
            this.numericRasterDwell.Size = new System.Drawing.Size(141, 23);
            this.numericRasterDwell.TabIndex = 20;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(39, 317);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(39, 15);
            this.label8.TabIndex = 21;
            this.label8.Text = "Dwell:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(39, 291);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(106, 15);
            this.label7.TabIndex = 19;
            this.label7.Text = "Trigger Resolution:";
            // 
            // textRasterTrigRes
            // 
            this.textRasterTrigRes.Location = new System.Drawing.Point(208, 288);
            this.textRasterTrigRes.Name = "textRasterTrigRes";
            this.textRasterTrigRes.Size = new System.Drawing.Size(141, 23);
            this.textRasterTrigRes.TabIndex = 18;
            this.textRasterTrigRes.Text = "1";
            // 
            // textRasterInitialSpeed
            // 
            this.textRasterInitialSpeed.Location = new System.Drawing.Point(208, 151);
            this.textRasterInitialSpeed.Name = "textRasterInitialSpeed";
            this.textRasterInitialSpeed.Size = new System.Drawing.Size(141, 23);
            this.textRasterInitialSpeed.TabIndex = 13;
            this.textRasterInitialSpeed.Text = "20";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(39, 154);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(71, 15);
            this.label29.TabIndex = 9;
            this.label29.Text = "Initial Speed";
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.radioStressAll);
            this.tabPage5.Controls.Add(this.label24);
            this.tabPage5.Controls.Add(this.radioStressMb);
            this.tabPage5.Controls.Add(this.label23);
            this.tabPage5.Controls.Add(this.numericPackInAPack);
            this.tabPage5.Controls.Add(this.label16);
            this.tabPage5.Controls.Add(this.numericCount);
            this.tabPage5.Controls.Add(this.label15);
            this.tabPage5.Controls.Add(this.buttonSendStress);
            this.tabPage5.Controls.Add(this.numericInterval);
            this.tabPage5.Controls.Add(this.labelReceived);
            this.tabPage5.Controls.Add(this.labelSent);
            this.tabPage5.Controls.Add(this.label12);
            this.tabPage5.Controls.Add(this.label10);
            this.tabPage5.Location = new System.Drawing.Point(4, 24);
            this.tabPage5.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(12);
            this.tabPage5.Size = new System.Drawing.Size(637, 632);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Stress Test";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // radioStressAll
            // 
            this.radioStressAll.AutoSize = true;
            this.radioStressAll.Checked = true;
            this.radioStressAll.Location = new System.Drawing.Point(189, 187);
            this.radioStressAll.Name = "radioStressAll";
            this.radioStressAll.Size = new System.Drawing.Size(39, 19);
            this.radioStressAll.TabIndex = 41;
            this.radioStressAll.TabStop = true;
            this.radioStressAll.Text = "All";
            this.radioStressAll.UseVisualStyleBackColor = true;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(17, 189);
            this.label24.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(50, 15);
            this.label24.TabIndex = 40;
            this.label24.Text = "Send to:";
            // 
            // radioStressMb
            // 
            this.radioStressMb.AutoSize = true;
            this.radioStressMb.Location = new System.Drawing.Point(243, 187);
            this.radioStressMb.Name = "radioStressMb";
            this.radioStressMb.Size = new System.Drawing.Size(43, 19);
            this.radioStressMb.TabIndex = 39;
            this.radioStressMb.Text = "MB";
            this.radioStressMb.UseVisualStyleBackColor = true;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(17, 54);
            this.label23.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(100, 15);
            this.label23.TabIndex = 38;
            this.label23.Text = "Packets in a Pack:";
            // 
            // numericPackInAPack
            // 
            this.numericPackInAPack.Location = new System.Drawing.Point(189, 52);
            this.numericPackInAPack.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.numericPackInAPack.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericPackInAPack.Minimum = new decimal(new int[] { 4, 0, 0, 0 });
            this.numericPackInAPack.Name = "numericPackInAPack";
            this.numericPackInAPack.Size = new System.Drawing.Size(89, 23);
            this.numericPackInAPack.TabIndex = 37;
            this.numericPackInAPack.Value = new decimal(new int[] { 4, 0, 0, 0 });
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(17, 87);
            this.label16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(71, 15);
            this.label16.TabIndex = 36;
            this.label16.Text = "Pack Count:";
            // 
            // numericCount
            // 
            this.numericCount.Location = new System.Drawing.Point(189, 85);
            this.numericCount.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.numericCount.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericCount.Name = "numericCount";
            this.numericCount.Size = new System.Drawing.Size(89, 23);
            this.numericCount.TabIndex = 35;
            this.numericCount.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(17, 21);
            this.label15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(49, 15);
            this.label15.TabIndex = 34;
            this.label15.Text = "Interval:";
            // 
            // buttonSendStress
            // 
            this.buttonSendStress.Location = new System.Drawing.Point(421, 15);
            this.buttonSendStress.Name = "buttonSendStress";
            this.buttonSendStress.Size = new System.Drawing.Size(103, 34);
            this.buttonSendStress.TabIndex = 33;
            this.buttonSendStress.Text = "Send";
            this.buttonSendStress.UseVisualStyleBackColor = true;
            this.buttonSendStress.Click += new System.EventHandler(this.buttonSendStress_Click);
            // 
            // numericInterval
            // 
            this.numericInterval.Location = new System.Drawing.Point(189, 19);
            this.numericInterval.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.numericInterval.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numericInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericInterval.Name = "numericInterval";
            this.numericInterval.Size = new System.Drawing.Size(89, 23);
            this.numericInterval.TabIndex = 16;
            this.numericInterval.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // labelReceived
            // 
            this.labelReceived.AutoSize = true;
            this.labelReceived.Location = new System.Drawing.Point(189, 157);
            this.labelReceived.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.labelReceived.Name = "labelReceived";
            this.labelReceived.Size = new System.Drawing.Size(13, 15);
            this.labelReceived.TabIndex = 15;
            this.labelReceived.Text = "0";
            // 
            // labelSent
            // 
            this.labelSent.AutoSize = true;
            this.labelSent.Location = new System.Drawing.Point(189, 122);
            this.labelSent.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.labelSent.Name = "labelSent";
            this.labelSent.Size = new System.Drawing.Size(13, 15);
            this.labelSent.TabIndex = 14;
            this.labelSent.Text = "0";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(17, 157);
            this.label12.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(57, 15);
            this.label12.TabIndex = 13;
            this.label12.Text = "Received:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(17, 122);
            this.label10.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(33, 15);
            this.label10.TabIndex = 12;
            this.label10.Text = "Sent:";
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.radioCmd26Float);
            this.tabPage6.Controls.Add(this.radioCmd26Binary);
            this.tabPage6.Controls.Add(this.radioCmd26Hex);
            this.tabPage6.Controls.Add(this.label21);
            this.tabPage6.Controls.Add(this.label20);
            this.tabPage6.Controls.Add(this.bClear);
            this.tabPage6.Location = new System.Drawing.Point(4, 24);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(10);
            this.tabPage6.Size = new System.Drawing.Size(637, 632);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "Log Settings";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // radioCmd26Float
            // 
            this.radioCmd26Float.AutoSize = true;
            this.radioCmd26Float.Location = new System.Drawing.Point(344, 52);
            this.radioCmd26Float.Name = "radioCmd26Float";
            this.radioCmd26Float.Size = new System.Drawing.Size(51, 19);
            this.radioCmd26Float.TabIndex = 39;
            this.radioCmd26Float.Text = "Float";
            this.radioCmd26Float.UseVisualStyleBackColor = true;
            // 
            // radioCmd26Binary
            // 
            this.radioCmd26Binary.AutoSize = true;
            this.radioCmd26Binary.Location = new System.Drawing.Point(267, 52);
            this.radioCmd26Binary.Name = "radioCmd26Binary";
            this.radioCmd26Binary.Size = new System.Drawing.Size(58, 19);
            this.radioCmd26Binary.TabIndex = 38;
            this.radioCmd26Binary.Text = "Binary";
            this.radioCmd26Binary.UseVisualStyleBackColor = true;
            // 
            // radioCmd26Hex
            // 
            this.radioCmd26Hex.AutoSize = true;
            this.radioCmd26Hex.Checked = true;
            this.radioCmd26Hex.Location = new System.Drawing.Point(205, 52);
            this.radioCmd26Hex.Name = "radioCmd26Hex";
            this.radioCmd26Hex.Size = new System.Drawing.Size(45, 19);
            this.radioCmd26Hex.TabIndex = 37;
            this.radioCmd26Hex.TabStop = true;
            this.radioCmd26Hex.Text = "Hex";
            this.radioCmd26Hex.UseVisualStyleBackColor = true;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(14, 54);
            this.label21.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(114, 15);
            this.label21.TabIndex = 36;
            this.label21.Text = "Command 26 Reply:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(14, 19);
            this.label20.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(107, 15);
            this.label20.TabIndex = 35;
            this.label20.Text = "Clear Log Window:";
            // 
            // bClear
            // 
            this.bClear.Location = new System.Drawing.Point(205, 13);
            this.bClear.Name = "bClear";
            this.bClear.Size = new System.Drawing.Size(57, 33);
            this.bClear.TabIndex = 33;
            this.bClear.Text = "Clear";
            this.bClear.UseVisualStyleBackColor = true;
            this.bClear.Click += new System.EventHandler(this.button1_Click);
            // 
            // tabJoystick
            // 
            this.tabJoystick.Controls.Add(this.checkButton2);
            this.tabJoystick.Controls.Add(this.checkButton1);
            this.tabJoystick.Controls.Add(this.label34);
            this.tabJoystick.Controls.Add(this.label27);
            this.tabJoystick.Controls.Add(this.label26);
            this.tabJoystick.Controls.Add(this.label25);
            this.tabJoystick.Controls.Add(this.tbJoyT);
            this.tabJoystick.Controls.Add(this.tbJoyZ);
            this.tabJoystick.Controls.Add(this.tbJoyY);
            this.tabJoystick.Controls.Add(this.tbJoyX);
            this.tabJoystick.Location = new System.Drawing.Point(4, 24);
            this.tabJoystick.Name = "tabJoystick";
            this.tabJoystick.Padding = new System.Windows.Forms.Padding(3);
            this.tabJoystick.Size = new System.Drawing.Size(637, 632);
            this.tabJoystick.TabIndex = 6;
            this.tabJoystick.Text = "Joystick";
            this.tabJoystick.UseVisualStyleBackColor = true;
            // 
            // checkButton2
            // 
            this.checkButton2.AutoSize = true;
            this.checkButton2.Location = new System.Drawing.Point(251, 77);
            this.checkButton2.Name = "checkButton2";
            this.checkButton2.Size = new System.Drawing.Size(71, 19);
            this.checkButton2.TabIndex = 2;
            this.checkButton2.Text = "Button 2";
            this.checkButton2.UseVisualStyleBackColor = true;
            // 
            // checkButton1
            // 
            this.checkButton1.AutoSize = true;
            this.checkButton1.Location = new System.Drawing.Point(251, 40);
            this.checkButton1.Name = "checkButton1";
            this.checkButton1.Size = new System.Drawing.Size(71, 19);
            this.checkButton1.TabIndex = 2;
            this.checkButton1.Text = "Button 1";
            this.checkButton1.UseVisualStyleBackColor = true;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(57, 152);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(13, 15);
            this.label34.TabIndex = 1;
            this.label34.Text = "4";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(57, 115);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(13, 15);
            this.label27.TabIndex = 1;
            this.label27.Text = "3";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(57, 78);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(13, 15);
            this.label26.TabIndex = 1;
            this.label26.Text = "2";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(57, 41);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(13, 15);
            this.label25.TabIndex = 1;
            this.label25.Text = "1";
            // 
            // tbJoyT
            // 
            this.tbJoyT.Location = new System.Drawing.Point(83, 149);
            this.tbJoyT.Name = "tbJoyT";
            this.tbJoyT.Size = new System.Drawing.Size(100, 23);
            this.tbJoyT.TabIndex = 0;
            // 
            // tbJoyZ
            // 
            this.tbJoyZ.Location = new System.Drawing.Point(83, 112);
            this.tbJoyZ.Name = "tbJoyZ";
            this.tbJoyZ.Size = new System.Drawing.Size(100, 23);
            this.tbJoyZ.TabIndex = 0;
            // 
            // tbJoyY
            // 
            this.tbJoyY.Location = new System.Drawing.Point(83, 75);
            this.tbJoyY.Name = "tbJoyY";
            this.tbJoyY.Size = new System.Drawing.Size(100, 23);
            this.tbJoyY.TabIndex = 0;
            // 
            // tbJoyX
            // 
            this.tbJoyX.Location = new System.Drawing.Point(83, 38);
            this.tbJoyX.Name = "tbJoyX";
            this.tbJoyX.Size = new System.Drawing.Size(100, 23);
            this.tbJoyX.TabIndex = 0;
            // 
            // tabFlash
            // 
            this.tabFlash.Controls.Add(this.checkBoxInsert5);
            this.tabFlash.Controls.Add(this.checkBoxInsert4);
            this.tabFlash.Controls.Add(this.checkBoxInsert3);
            this.tabFlash.Controls.Add(this.checkBoxInsert2);
            this.tabFlash.Controls.Add(this.checkBoxInsert1);
            this.tabFlash.Controls.Add(this.label52);
            this.tabFlash.Controls.Add(this.label51);
            this.tabFlash.Controls.Add(this.checkBoxXCD5Limit);
            this.tabFlash.Controls.Add(this.checkBoxXCD4Limit);
            this.tabFlash.Controls.Add(this.checkBoxXCD3Limit);
            this.tabFlash.Controls.Add(this.checkBoxXCD2Limit);
            this.tabFlash.Controls.Add(this.checkBoxXCD1Limit);
            this.tabFlash.Controls.Add(this.label50);
            this.tabFlash.Controls.Add(this.label45);
            this.tabFlash.Controls.Add(this.serialNumBox);
            this.tabFlash.Controls.Add(this.buttonXCDXSave);
            this.tabFlash.Controls.Add(this.label18);
            this.tabFlash.Controls.Add(this.label17);
            this.tabFlash.Controls.Add(this.label2);
            this.tabFlash.Controls.Add(this.textLicense);
            this.tabFlash.Controls.Add(this.textIpMask);
            this.tabFlash.Controls.Add(this.textIpAddress);
            this.tabFlash.Location = new System.Drawing.Point(4, 24);
            this.tabFlash.Name = "tabFlash";
            this.tabFlash.Padding = new System.Windows.Forms.Padding(3);
            this.tabFlash.Size = new System.Drawing.Size(637, 632);
            this.tabFlash.TabIndex = 8;
            this.tabFlash.Text = "Configuration";
            this.tabFlash.UseVisualStyleBackColor = true;
            // 
            // checkBoxInsert5
            // 
            this.checkBoxInsert5.AutoSize = true;
            this.checkBoxInsert5.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxInsert5.Location = new System.Drawing.Point(428, 31);
            this.checkBoxInsert5.Name = "checkBoxInsert5";
            this.checkBoxInsert5.Size = new System.Drawing.Size(53, 19);
            this.checkBoxInsert5.TabIndex = 122;
            this.checkBoxInsert5.Text = "Axis5";
            this.checkBoxInsert5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxInsert5.UseVisualStyleBackColor = true;
            // 
            // checkBoxInsert4
            // 
            this.checkBoxInsert4.AutoSize = true;
            this.checkBoxInsert4.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxInsert4.Location = new System.Drawing.Point(363, 31);
            this.checkBoxInsert4.Name = "checkBoxInsert4";
            this.checkBoxInsert4.Size = new System.Drawing.Size(53, 19);
            this.checkBoxInsert4.TabIndex = 123;
            this.checkBoxInsert4.Text = "Axis4";
            this.checkBoxInsert4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxInsert4.UseVisualStyleBackColor = true;
            // 
            // checkBoxInsert3
            // 
            this.checkBoxInsert3.AutoSize = true;
            this.checkBoxInsert3.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxInsert3.Location = new System.Drawing.Point(298, 31);
            this.checkBoxInsert3.Name = "checkBoxInsert3";
            this.checkBoxInsert3.Size = new System.Drawing.Size(53, 19);
            this.checkBoxInsert3.TabIndex = 121;
            this.checkBoxInsert3.Text = "Axis3";
            this.checkBoxInsert3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxInsert3.UseVisualStyleBackColor = true;
            // 
            // checkBoxInsert2
            // 
            this.checkBoxInsert2.AutoSize = true;
            this.checkBoxInsert2.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxInsert2.Location = new System.Drawing.Point(233, 31);
            this.checkBoxInsert2.Name = "checkBoxInsert2";
            this.checkBoxInsert2.Size = new System.Drawing.Size(53, 19);
            this.checkBoxInsert2.TabIndex = 120;
            this.checkBoxInsert2.Text = "Axis2";
            this.checkBoxInsert2.UseVisualStyleBackColor = true;
            // 
            // checkBoxInsert1
            // 
            this.checkBoxInsert1.AutoSize = true;
            this.checkBoxInsert1.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxInsert1.Location = new System.Drawing.Point(168, 31);
            this.checkBoxInsert1.Name = "checkBoxInsert1";
            this.checkBoxInsert1.Size = new System.Drawing.Size(53, 19);
            this.checkBoxInsert1.TabIndex = 119;
            this.checkBoxInsert1.Text = "Axis1";
            this.checkBoxInsert1.UseVisualStyleBackColor = true;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            this.label52.Location = new System.Drawing.Point(17, 25);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(108, 25);
            this.label52.TabIndex = 118;
            this.label52.Text = "Active Axis";
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(164, 162);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(291, 15);
            this.label51.TabIndex = 112;
            this.label51.Text = "(Check/UnCheck  -  Input connector /  I/O connector)";
            // 
            // checkBoxXCD5Limit
            // 
            this.checkBoxXCD5Limit.AutoSize = true;
            this.checkBoxXCD5Limit.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxXCD5Limit.Location = new System.Drawing.Point(427, 140);
            this.checkBoxXCD5Limit.Name = "checkBoxXCD5Limit";
            this.checkBoxXCD5Limit.Size = new System.Drawing.Size(53, 19);
            this.checkBoxXCD5Limit.TabIndex = 110;
            this.checkBoxXCD5Limit.Text = "Axis5";
            this.checkBoxXCD5Limit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxXCD5Limit.UseVisualStyleBackColor = true;
            // 
            // checkBoxXCD4Limit
            // 
            this.checkBoxXCD4Limit.AutoSize = true;
            this.checkBoxXCD4Limit.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxXCD4Limit.Location = new System.Drawing.Point(362, 140);
            this.checkBoxXCD4Limit.Name = "checkBoxXCD4Limit";
            this.checkBoxXCD4Limit.Size = new System.Drawing.Size(53, 19);
            this.checkBoxXCD4Limit.TabIndex = 111;
            this.checkBoxXCD4Limit.Text = "Axis4";
            this.checkBoxXCD4Limit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxXCD4Limit.UseVisualStyleBackColor = true;
            // 
            // checkBoxXCD3Limit
            // 
            this.checkBoxXCD3Limit.AutoSize = true;
            this.checkBoxXCD3Limit.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxXCD3Limit.Location = new System.Drawing.Point(297, 140);
            this.checkBoxXCD3Limit.Name = "checkBoxXCD3Limit";
            this.checkBoxXCD3Limit.Size = new System.Drawing.Size(53, 19);
            this.checkBoxXCD3Limit.TabIndex = 109;
            this.checkBoxXCD3Limit.Text = "Axis3";
            this.checkBoxXCD3Limit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxXCD3Limit.UseVisualStyleBackColor = true;
            // 
            // checkBoxXCD2Limit
            // 
            this.checkBoxXCD2Limit.AutoSize = true;
            this.checkBoxXCD2Limit.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxXCD2Limit.Location = new System.Drawing.Point(232, 140);
            this.checkBoxXCD2Limit.Name = "checkBoxXCD2Limit";
            this.checkBoxXCD2Limit.Size = new System.Drawing.Size(53, 19);
            this.checkBoxXCD2Limit.TabIndex = 108;
            this.checkBoxXCD2Limit.Text = "Axis2";
            this.checkBoxXCD2Limit.UseVisualStyleBackColor = true;
            // 
            // checkBoxXCD1Limit
            // 
            this.checkBoxXCD1Limit.AutoSize = true;
            this.checkBoxXCD1Limit.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxXCD1Limit.Location = new System.Drawing.Point(167, 140);
            this.checkBoxXCD1Limit.Name = "checkBoxXCD1Limit";
            this.checkBoxXCD1Limit.Size = new System.Drawing.Size(53, 19);
            this.checkBoxXCD1Limit.TabIndex = 107;
            this.checkBoxXCD1Limit.Text = "Axis1";
            this.checkBoxXCD1Limit.UseVisualStyleBackColor = true;
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(28, 144);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(73, 15);
            this.label50.TabIndex = 8;
            this.label50.Text = "Limits Select";
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(26, 298);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(104, 15);
            this.label45.TabIndex = 7;
            this.label45.Text = "Box Serial Number";
            // 
            // serialNumBox
            // 
            this.serialNumBox.Location = new System.Drawing.Point(167, 295);
            this.serialNumBox.Name = "serialNumBox";
            this.serialNumBox.Size = new System.Drawing.Size(54, 23);
            this.serialNumBox.TabIndex = 5;
            // 
            // buttonXCDXSave
            // 
            this.buttonXCDXSave.Location = new System.Drawing.Point(157, 502);
            this.buttonXCDXSave.Name = "buttonXCDXSave";
            this.buttonXCDXSave.Size = new System.Drawing.Size(113, 43);
            this.buttonXCDXSave.TabIndex = 4;
            this.buttonXCDXSave.Text = "Save to Flash";
            this.buttonXCDXSave.UseVisualStyleBackColor = true;
            this.buttonXCDXSave.Click += new System.EventHandler(this.buttonXCDsSave_Click);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(28, 353);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(46, 15);
            this.label18.TabIndex = 3;
            this.label18.Text = "License";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(31, 236);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(57, 15);
            this.label17.TabIndex = 3;
            this.label17.Text = "Net Mask";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(31, 207);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 15);
            this.label2.TabIndex = 3;
            this.label2.Text = "IP Address";
            // 
            // textLicense
            // 
            this.textLicense.Location = new System.Drawing.Point(167, 353);
            this.textLicense.Multiline = true;
            this.textLicense.Name = "textLicense";
            this.textLicense.Size = new System.Drawing.Size(225, 90);
            this.textLicense.TabIndex = 2;
            // 
            // textIpMask
            // 
            this.textIpMask.Location = new System.Drawing.Point(167, 233);
            this.textIpMask.Name = "textIpMask";
            this.textIpMask.Size = new System.Drawing.Size(144, 23);
            this.textIpMask.TabIndex = 2;
            // 
            // textIpAddress
            // 
            this.textIpAddress.Location = new System.Drawing.Point(167, 204);
            this.textIpAddress.Name = "textIpAddress";
            this.textIpAddress.Size = new System.Drawing.Size(144, 23);
            this.textIpAddress.TabIndex = 2;
            // 
            // tabParameters
            // 
            this.tabParameters.Controls.Add(this.btWrite);
            this.tabParameters.Controls.Add(this.dgvFlashVars);
            this.tabParameters.Location = new System.Drawing.Point(4, 24);
            this.tabParameters.Name = "tabParameters";
            this.tabParameters.Padding = new System.Windows.Forms.Padding(3);
            this.tabParameters.Size = new System.Drawing.Size(637, 632);
            this.tabParameters.TabIndex = 7;
            this.tabParameters.Text = "Parameters";
            this.tabParameters.UseVisualStyleBackColor = true;
            // 
            // btWrite
            // 
            this.btWrite.Location = new System.Drawing.Point(432, 22);
            this.btWrite.Name = "btWrite";
            this.btWrite.Size = new System.Drawing.Size(75, 23);
            this.btWrite.TabIndex = 1;
            this.btWrite.Text = "Write";
            this.btWrite.UseVisualStyleBackColor = true;
            this.btWrite.Click += new System.EventHandler(this.btWrite_Click);
            // 
            // dgvFlashVars
            // 
            this.dgvFlashVars.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFlashVars.Location = new System.Drawing.Point(30, 22);
            this.dgvFlashVars.Name = "dgvFlashVars";
            this.dgvFlashVars.RowHeadersVisible = false;
            this.dgvFlashVars.Size = new System.Drawing.Size(366, 381);
            this.dgvFlashVars.TabIndex = 0;
            this.dgvFlashVars.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvFlashVars_CellFormatting);
            this.dgvFlashVars.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dgvFlashVars_CellParsing);
            // 
            // tabUpgrade
            // 
            this.tabUpgrade.Controls.Add(this.buttonUpgrade);
            this.tabUpgrade.Controls.Add(this.buttonUpgradeBrowse);
            this.tabUpgrade.Controls.Add(this.texUpgradeScript);
            this.tabUpgrade.Controls.Add(this.label30);
            this.tabUpgrade.Location = new System.Drawing.Point(4, 24);
            this.tabUpgrade.Name = "tabUpgrade";
            this.tabUpgrade.Padding = new System.Windows.Forms.Padding(3);
            this.tabUpgrade.Size = new System.Drawing.Size(637, 632);
            this.tabUpgrade.TabIndex = 9;
            this.tabUpgrade.Text = "Upgrade";
            this.tabUpgrade.UseVisualStyleBackColor = true;
            // 
            // buttonUpgrade
            // 
            this.buttonUpgrade.Location = new System.Drawing.Point(34, 105);
            this.buttonUpgrade.Name = "buttonUpgrade";
            this.buttonUpgrade.Size = new System.Drawing.Size(75, 23);
            this.buttonUpgrade.TabIndex = 2;
            this.buttonUpgrade.Text = "Upgrade";
            this.buttonUpgrade.UseVisualStyleBackColor = true;
            this.buttonUpgrade.Click += new System.EventHandler(this.buttonUpgrade_Click);
            // 
            // buttonUpgradeBrowse
            // 
            this.buttonUpgradeBrowse.Location = new System.Drawing.Point(436, 48);
            this.buttonUpgradeBrowse.Name = "buttonUpgradeBrowse";
            this.buttonUpgradeBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonUpgradeBrowse.TabIndex = 2;
            this.buttonUpgradeBrowse.Text = "Browse";
            this.buttonUpgradeBrowse.UseVisualStyleBackColor = true;
            this.buttonUpgradeBrowse.Click += new System.EventHandler(this.buttonUpgradeBrowse_Click);
            // 
            // texUpgradeScript
            // 
            this.texUpgradeScript.Location = new System.Drawing.Point(86, 49);
            this.texUpgradeScript.Name = "texUpgradeScript";
            this.texUpgradeScript.Size = new System.Drawing.Size(344, 23);
            this.texUpgradeScript.TabIndex = 1;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(31, 52);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(37, 15);
            this.label30.TabIndex = 0;
            this.label30.Text = "Script";
            // 
            // tabUserFlash
            // 
            this.tabUserFlash.Controls.Add(this.label36);
            this.tabUserFlash.Controls.Add(this.label35);
            this.tabUserFlash.Controls.Add(this.tbUfData);
            this.tabUserFlash.Controls.Add(this.tbUfLength);
            this.tabUserFlash.Controls.Add(this.tbUfOffset);
            this.tabUserFlash.Controls.Add(this.btUfRead);
            this.tabUserFlash.Controls.Add(this.btUfWrite);
            this.tabUserFlash.Controls.Add(this.btUfErase);
            this.tabUserFlash.Location = new System.Drawing.Point(4, 24);
            this.tabUserFlash.Name = "tabUserFlash";
            this.tabUserFlash.Size = new System.Drawing.Size(637, 632);
            this.tabUserFlash.TabIndex = 10;
            this.tabUserFlash.Text = "User Flash";
            this.tabUserFlash.UseVisualStyleBackColor = true;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(164, 132);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(44, 15);
            this.label36.TabIndex = 2;
            this.label36.Text = "Length";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(164, 90);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(39, 15);
            this.label35.TabIndex = 2;
            this.label35.Text = "Offset";
            // 
            // tbUfData
            // 
            this.tbUfData.Location = new System.Drawing.Point(32, 194);
            this.tbUfData.Multiline = true;
            this.tbUfData.Name = "tbUfData";
            this.tbUfData.Size = new System.Drawing.Size(371, 248);
            this.tbUfData.TabIndex = 1;
            // 
            // tbUfLength
            // 
            this.tbUfLength.Location = new System.Drawing.Point(265, 129);
            this.tbUfLength.Name = "tbUfLength";
            this.tbUfLength.Size = new System.Drawing.Size(138, 23);
            this.tbUfLength.TabIndex = 1;
            this.tbUfLength.Text = "32";
            // 
            // tbUfOffset
            // 
            this.tbUfOffset.Location = new System.Drawing.Point(265, 87);
            this.tbUfOffset.Name = "tbUfOffset";
            this.tbUfOffset.Size = new System.Drawing.Size(138, 23);
            this.tbUfOffset.TabIndex = 1;
            this.tbUfOffset.Text = "0";
            // 
            // btUfRead
            // 
            this.btUfRead.Location = new System.Drawing.Point(32, 126);
            this.btUfRead.Name = "btUfRead";
            this.btUfRead.Size = new System.Drawing.Size(77, 36);
            this.btUfRead.TabIndex = 0;
            this.btUfRead.Text = "Read";
            this.btUfRead.UseVisualStyleBackColor = true;
            this.btUfRead.Click += new System.EventHandler(this.btUfRead_Click);
            // 
            // btUfWrite
            // 
            this.btUfWrite.Location = new System.Drawing.Point(32, 84);
            this.btUfWrite.Name = "btUfWrite";
            this.btUfWrite.Size = new System.Drawing.Size(77, 36);
            this.btUfWrite.TabIndex = 0;
            this.btUfWrite.Text = "Write";
            this.btUfWrite.UseVisualStyleBackColor = true;
            this.btUfWrite.Click += new System.EventHandler(this.btUfWrite_Click);
            // 
            // btUfErase
            // 
            this.btUfErase.Location = new System.Drawing.Point(32, 42);
            this.btUfErase.Name = "btUfErase";
            this.btUfErase.Size = new System.Drawing.Size(77, 36);
            this.btUfErase.TabIndex = 0;
            this.btUfErase.Text = "Erase";
            this.btUfErase.UseVisualStyleBackColor = true;
            this.btUfErase.Click += new System.EventHandler(this.btUfErase_Click);
            // 
            // timerStress
            // 
            this.timerStress.Tick += new System.EventHandler(this.timerStress_Tick);
            // 
            // timerUpdate
            // 
            this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
            // 
            // timerReadVars
            // 
            this.timerReadVars.Interval = 300;
            this.timerReadVars.Tick += new System.EventHandler(this.timerReadVars_Tick);
            // 
            // openFileDialogUpgradeScript
            // 
            this.openFileDialogUpgradeScript.DefaultExt = "sf";
            this.openFileDialogUpgradeScript.Filter = "SF files (*.sf)|*.sf";
            this.openFileDialogUpgradeScript.FilterIndex = 0;
            this.openFileDialogUpgradeScript.Title = "Select Script File";
            // 
            // FormNdtrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(674, 859);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.tbData);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.Name = "FormNdtrm";
            this.Text = "XCDX Test Panel - v1.4.0";
            this.Load += new System.EventHandler(this.FormNdtrm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericVecCount)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericRasterDwell)).EndInit();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericPackInAPack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericInterval)).EndInit();
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            this.tabJoystick.ResumeLayout(false);
            this.tabJoystick.PerformLayout();
            this.tabFlash.ResumeLayout(false);
            this.tabFlash.PerformLayout();
            this.tabParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFlashVars)).EndInit();
            this.tabUpgrade.ResumeLayout(false);
            this.tabUpgrade.PerformLayout();
            this.tabUserFlash.ResumeLayout(false);
            this.tabUserFlash.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox tbData;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericVecCount;
        private System.Windows.Forms.ComboBox comboRasterPrimAxis;
        private System.Windows.Forms.TextBox textRasterSpeed;
        private System.Windows.Forms.TextBox textRasterInitY;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textRasterInitX;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button sendRaster;
        private System.Windows.Forms.NumericUpDown numericRasterDwell;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textRasterTrigRes;
        private System.Windows.Forms.ComboBox comboRasterShape;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.RadioButton radioRasterMode;
        private System.Windows.Forms.ComboBox comboRasterMode;
        private System.Windows.Forms.RadioButton radioRasterData;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.ComboBox comboHoming;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.RadioButton radioUserSetParams;
        private System.Windows.Forms.RadioButton radioSetStageInit;
        private System.Windows.Forms.Button buttonSendInit;
        private System.Windows.Forms.ComboBox comboTrigPol;
        private System.Windows.Forms.RadioButton radioSetTrigPol;
        private System.Windows.Forms.RadioButton radioKill;
        private System.Windows.Forms.RadioButton radioSetStageZero;
        private System.Windows.Forms.RadioButton radioGetStageInit;
        private System.Windows.Forms.ComboBox comboJoystick;
        private System.Windows.Forms.RadioButton radioJoystick;
        private System.Windows.Forms.RadioButton radioInitJoystick;
        private System.Windows.Forms.Button bClear;
        private System.Windows.Forms.RadioButton radioSetPos;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.Label labelReceived;
        private System.Windows.Forms.Label labelSent;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textPosY;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textPosX;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.NumericUpDown numericInterval;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button buttonSendStress;
        private System.Windows.Forms.Timer timerStress;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.NumericUpDown numericCount;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.RadioButton radioCmd26Float;
        private System.Windows.Forms.RadioButton radioCmd26Binary;
        private System.Windows.Forms.RadioButton radioCmd26Hex;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox textRasterInitSpeed;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox textPosZ;
        private System.Windows.Forms.RadioButton radioSetPS;
        private System.Windows.Forms.CheckBox checkXcd5;
        private System.Windows.Forms.CheckBox checkXcd4;
        private System.Windows.Forms.CheckBox checkXcd3;
        private System.Windows.Forms.CheckBox checkXcd2;
        private System.Windows.Forms.CheckBox checkXcd1;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.NumericUpDown numericPackInAPack;
        private System.Windows.Forms.RadioButton radioStressAll;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.RadioButton radioStressMb;
        private System.Windows.Forms.RadioButton radioUpdateLoop;
        private System.Windows.Forms.TabPage tabJoystick;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox tbJoyZ;
        private System.Windows.Forms.TextBox tbJoyY;
        private System.Windows.Forms.TextBox tbJoyX;
        private System.Windows.Forms.Timer timerUpdate;
        private System.Windows.Forms.Timer timerReadVars;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox textLedTest;
        private System.Windows.Forms.DataGridView dgvFlashVars;
        private System.Windows.Forms.Button btWrite;
        private System.Windows.Forms.TabPage tabFlash;
        private System.Windows.Forms.Button buttonXCDXSave;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textLicense;
        private System.Windows.Forms.TextBox textIpMask;
        private System.Windows.Forms.TextBox textIpAddress;
        private System.Windows.Forms.TextBox textPulseWidth;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox textRasterInitialSpeed;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.CheckBox checkButton2;
        private System.Windows.Forms.CheckBox checkButton1;
        private System.Windows.Forms.TabPage tabUpgrade;
        private System.Windows.Forms.Button buttonUpgrade;
        private System.Windows.Forms.Button buttonUpgradeBrowse;
        private System.Windows.Forms.TextBox texUpgradeScript;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.OpenFileDialog openFileDialogUpgradeScript;
        private System.Windows.Forms.TextBox textGpioTestWrite;
        private System.Windows.Forms.RadioButton radioGpioTest;
        private System.Windows.Forms.TextBox textPosT;
        private System.Windows.Forms.TextBox textPosW;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.TextBox textGpioTestRead;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox tbJoyT;
        private System.Windows.Forms.RadioButton radioGetMac;
        private System.Windows.Forms.RadioButton radioGetIp;
        private System.Windows.Forms.TabPage tabUserFlash;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox tbUfData;
        private System.Windows.Forms.TextBox tbUfLength;
        private System.Windows.Forms.TextBox tbUfOffset;
        private System.Windows.Forms.Button btUfRead;
        private System.Windows.Forms.Button btUfWrite;
        private System.Windows.Forms.Button btUfErase;
        public System.Windows.Forms.TabPage tabParameters;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox textWparam;
        private System.Windows.Forms.TextBox textTparam;
        private System.Windows.Forms.TextBox textZparam;
        private System.Windows.Forms.TextBox textYparam;
        private System.Windows.Forms.TextBox textXparam;
        private System.Windows.Forms.ComboBox comboBoxSetParam;
        private System.Windows.Forms.ComboBox comboBoxReadParam;
        private System.Windows.Forms.TextBox textBoxReadW;
        private System.Windows.Forms.TextBox textBoxReadT;
        private System.Windows.Forms.TextBox textBoxReadZ;
        private System.Windows.Forms.TextBox textBoxReadY;
        private System.Windows.Forms.TextBox textBoxReadX;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.ComboBox comboBoxGpioPort;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.TextBox serialNumBox;
        private System.Windows.Forms.CheckBox checkBoxGPI4;
        private System.Windows.Forms.CheckBox checkBoxGPI3;
        private System.Windows.Forms.CheckBox checkBoxGPI2;
        private System.Windows.Forms.CheckBox checkBoxGPI1;
        private System.Windows.Forms.CheckBox checkBoxGPI0;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.CheckBox checkBoxGPO4;
        private System.Windows.Forms.CheckBox checkBoxGPO3;
        private System.Windows.Forms.CheckBox checkBoxGPO2;
        private System.Windows.Forms.CheckBox checkBoxGPO1;
        private System.Windows.Forms.CheckBox checkBoxGPO0;
        private System.Windows.Forms.RadioButton radioButtonSetGpo;
        private System.Windows.Forms.Button buttonGpoTest;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.TextBox textFailCnt;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.CheckBox checkBoxXCD5Limit;
        private System.Windows.Forms.CheckBox checkBoxXCD4Limit;
        private System.Windows.Forms.CheckBox checkBoxXCD3Limit;
        private System.Windows.Forms.CheckBox checkBoxXCD2Limit;
        private System.Windows.Forms.CheckBox checkBoxXCD1Limit;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.CheckBox checkBoxInsert5;
        private System.Windows.Forms.CheckBox checkBoxInsert4;
        private System.Windows.Forms.CheckBox checkBoxInsert3;
        private System.Windows.Forms.CheckBox checkBoxInsert2;
        private System.Windows.Forms.CheckBox checkBoxInsert1;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.TextBox textMACaddress;
        private System.Windows.Forms.TextBox textIPData;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.TextBox textMaskData;
        private System.Windows.Forms.Label label37;
    }
}
