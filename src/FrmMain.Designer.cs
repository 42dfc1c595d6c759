namespace GenericHid
{
    partial class FrmMain
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gbxConnection = new System.Windows.Forms.GroupBox();
            this.lblConn = new System.Windows.Forms.Label();
            this.lblAppVer = new System.Windows.Forms.Label();
            this.lblDBRev = new System.Windows.Forms.Label();
            this.gbxDevice = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cbxFamily = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.cbxPkg = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbxDeviceType = new System.Windows.Forms.ComboBox();
            this.lblAdapter = new System.Windows.Forms.Label();
            this.gbxOutScale = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbxMaxP = new System.Windows.Forms.TextBox();
            this.lblMaxUnits = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tbxMinP = new System.Windows.Forms.TextBox();
            this.lblMinUnits = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cbxPUnits = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tbxMaxcounts = new System.Windows.Forms.TextBox();
            this.lblScaleDevMaxUnits = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.tbxMincounts = new System.Windows.Forms.TextBox();
            this.lblScaleDevMinUnits = new System.Windows.Forms.Label();
            this.pnlScale = new System.Windows.Forms.Panel();
            this.label16 = new System.Windows.Forms.Label();
            this.rbnDevCounts = new System.Windows.Forms.RadioButton();
            this.rbnDevpct = new System.Windows.Forms.RadioButton();
            this.gbxPower = new System.Windows.Forms.GroupBox();
            this.rbn3v3 = new System.Windows.Forms.RadioButton();
            this.rbn5v = new System.Windows.Forms.RadioButton();
            this.btnOnOff = new System.Windows.Forms.Button();
            this.lblLED = new System.Windows.Forms.Label();
            this.lblBrdPart = new System.Windows.Forms.Label();
            this.lblLot = new System.Windows.Forms.Label();
            this.gbxI2Ccfg = new System.Windows.Forms.GroupBox();
            this.lblI2Cadr = new System.Windows.Forms.Label();
            this.btnChangeAdr = new System.Windows.Forms.Button();
            this.nudAddress = new System.Windows.Forms.NumericUpDown();
            this.cbxIF = new System.Windows.Forms.CheckBox();
            this.btnDLLR = new System.Windows.Forms.Button();
            this.lstResults = new System.Windows.Forms.ListBox();
            this.gbxReadings = new System.Windows.Forms.GroupBox();
            this.pnlReading = new System.Windows.Forms.Panel();
            this.pnlPrsReading = new System.Windows.Forms.Panel();
            this.lblPcaption = new System.Windows.Forms.Label();
            this.lblP = new System.Windows.Forms.Label();
            this.lblPunits = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblTcaption = new System.Windows.Forms.Label();
            this.lblT = new System.Windows.Forms.Label();
            this.lblTunits = new System.Windows.Forms.Label();
            this.lblUpdate = new System.Windows.Forms.Label();
            this.lblReadStatus = new System.Windows.Forms.Label();
            this.gbxPunits = new System.Windows.Forms.GroupBox();
            this.rbnPpsi = new System.Windows.Forms.RadioButton();
            this.rbnPBar = new System.Windows.Forms.RadioButton();
            this.rbnPmbar = new System.Windows.Forms.RadioButton();
            this.rbnPAtm = new System.Windows.Forms.RadioButton();
            this.rbnPKPa = new System.Windows.Forms.RadioButton();
            this.rbnPPa = new System.Windows.Forms.RadioButton();
            this.rbnPinHg = new System.Windows.Forms.RadioButton();
            this.rbnPcmHg = new System.Windows.Forms.RadioButton();
            this.rbnPmmHg = new System.Windows.Forms.RadioButton();
            this.rbnPinH2O = new System.Windows.Forms.RadioButton();
            this.rbnPcmH2O = new System.Windows.Forms.RadioButton();
            this.rbnPpct = new System.Windows.Forms.RadioButton();
            this.rbnPcounts = new System.Windows.Forms.RadioButton();
            this.rbnVs = new System.Windows.Forms.RadioButton();
            this.gbxTunits = new System.Windows.Forms.GroupBox();
            this.rbnTdegc = new System.Windows.Forms.RadioButton();
            this.rbnTcounts = new System.Windows.Forms.RadioButton();
            this.gbxConversion = new System.Windows.Forms.GroupBox();
            this.rbnTimed = new System.Windows.Forms.RadioButton();
            this.rbnSync = new System.Windows.Forms.RadioButton();
            this.rbnSleep = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.nudIntvMin = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.nudIntvSec = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.nudIntvMsec = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.lblSleep = new System.Windows.Forms.Label();
            this.gbxOversampling = new System.Windows.Forms.GroupBox();
            this.rbnSingle = new System.Windows.Forms.RadioButton();
            this.rbn2x = new System.Windows.Forms.RadioButton();
            this.rbn4x = new System.Windows.Forms.RadioButton();
            this.rbn8x = new System.Windows.Forms.RadioButton();
            this.rbn16x = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.nudAvgNum = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.lblLinActive = new System.Windows.Forms.Label();
            this.btnStartStopReading = new System.Windows.Forms.Button();
            this.btnSetFilename = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lblLogFile = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.cbxSavedPoints = new System.Windows.Forms.ComboBox();
            this.btnSaveData = new System.Windows.Forms.Button();
            this.lblSavedCount = new System.Windows.Forms.Label();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.gbxConnection.SuspendLayout();
            this.gbxDevice.SuspendLayout();
            this.gbxOutScale.SuspendLayout();
            this.pnlScale.SuspendLayout();
            this.gbxPower.SuspendLayout();
            this.gbxI2Ccfg.SuspendLayout();
            this.gbxReadings.SuspendLayout();
            this.pnlReading.SuspendLayout();
            this.pnlPrsReading.SuspendLayout();
            this.panel2.SuspendLayout();
            this.gbxPunits.SuspendLayout();
            this.gbxTunits.SuspendLayout();
            this.gbxConversion.SuspendLayout();
            this.gbxOversampling.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxConnection
            // 
            this.gbxConnection.Controls.Add(this.lblConn);
            this.gbxConnection.Controls.Add(this.lblAppVer);
            this.gbxConnection.Controls.Add(this.lblDBRev);
            this.gbxConnection.Location = new System.Drawing.Point(10, 5);
            this.gbxConnection.Size = new System.Drawing.Size(480, 70);
            this.gbxConnection.Text = "USB CONNECTION";
            // 
            // lblConn
            // 
            this.lblConn.Location = new System.Drawing.Point(10, 25);
            this.lblConn.Size = new System.Drawing.Size(150, 24);
            this.lblConn.Text = "Not Connected";
            this.lblConn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblConn.ForeColor = System.Drawing.Color.Maroon;
            this.lblConn.Click += new System.EventHandler(this.lblConn_Click);
            // 
            // lblAppVer
            // 
            this.lblAppVer.Location = new System.Drawing.Point(170, 20);
            this.lblAppVer.Size = new System.Drawing.Size(300, 18);
            this.lblAppVer.Text = "Version";
            // 
            // lblDBRev
            // 
            this.lblDBRev.Location = new System.Drawing.Point(170, 42);
            this.lblDBRev.Size = new System.Drawing.Size(300, 18);
            this.lblDBRev.Text = "Device table not loaded";
            // 
            // gbxDevice
            // 
            this.gbxDevice.Controls.Add(this.label11);
            this.gbxDevice.Controls.Add(this.cbxFamily);
            this.gbxDevice.Controls.Add(this.label17);
            this.gbxDevice.Controls.Add(this.cbxPkg);
            this.gbxDevice.Controls.Add(this.label6);
            this.gbxDevice.Controls.Add(this.cbxDeviceType);
            this.gbxDevice.Controls.Add(this.lblAdapter);
            this.gbxDevice.Location = new System.Drawing.Point(10, 80);
            this.gbxDevice.Size = new System.Drawing.Size(480, 115);
            this.gbxDevice.Text = "SENSOR SELECTION";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(10, 25);
            this.label11.Size = new System.Drawing.Size(75, 18);
            this.label11.Text = "Family:";
            // 
            // cbxFamily
            // 
            this.cbxFamily.Location = new System.Drawing.Point(90, 22);
            this.cbxFamily.Size = new System.Drawing.Size(150, 21);
            this.cbxFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFamily.SelectedIndexChanged += new System.EventHandler(this.cbxFamily_SelectedIndexChanged);
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(10, 53);
            this.label17.Size = new System.Drawing.Size(75, 18);
            this.label17.Text = "Interface:";
            // 
            // cbxPkg
            // 
            this.cbxPkg.Location = new System.Drawing.Point(90, 50);
            this.cbxPkg.Size = new System.Drawing.Size(150, 21);
            this.cbxPkg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPkg.SelectedIndexChanged += new System.EventHandler(this.cbxPkg_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(10, 81);
            this.label6.Size = new System.Drawing.Size(75, 18);
            this.label6.Text = "Device:";
            // 
            // cbxDeviceType
            // 
            this.cbxDeviceType.Location = new System.Drawing.Point(90, 78);
            this.cbxDeviceType.Size = new System.Drawing.Size(230, 21);
            this.cbxDeviceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDeviceType.SelectedIndexChanged += new System.EventHandler(this.cbxDeviceType_SelectedIndexChanged);
            // 
            // lblAdapter
            // 
            this.lblAdapter.Location = new System.Drawing.Point(330, 22);
            this.lblAdapter.Size = new System.Drawing.Size(140, 50);
            this.lblAdapter.Text = "";
            this.lblAdapter.ForeColor = System.Drawing.Color.DarkBlue;
            // 
            // gbxOutScale
            // 
            this.gbxOutScale.Controls.Add(this.label9);
            this.gbxOutScale.Controls.Add(this.tbxMaxP);
            this.gbxOutScale.Controls.Add(this.lblMaxUnits);
            this.gbxOutScale.Controls.Add(this.label8);
            this.gbxOutScale.Controls.Add(this.tbxMinP);
            this.gbxOutScale.Controls.Add(this.lblMinUnits);
            this.gbxOutScale.Controls.Add(this.label7);
            this.gbxOutScale.Controls.Add(this.cbxPUnits);
            this.gbxOutScale.Controls.Add(this.label14);
            this.gbxOutScale.Controls.Add(this.tbxMaxcounts);
            this.gbxOutScale.Controls.Add(this.lblScaleDevMaxUnits);
            this.gbxOutScale.Controls.Add(this.label13);
            this.gbxOutScale.Controls.Add(this.tbxMincounts);
            this.gbxOutScale.Controls.Add(this.lblScaleDevMinUnits);
            this.gbxOutScale.Controls.Add(this.pnlScale);
            this.gbxOutScale.Location = new System.Drawing.Point(10, 200);
            this.gbxOutScale.Size = new System.Drawing.Size(480, 120);
            this.gbxOutScale.Text = "OUTPUT SCALING";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(10, 25);
            this.label9.Size = new System.Drawing.Size(55, 18);
            this.label9.Text = "Max P:";
            // 
            // tbxMaxP
            // 
            this.tbxMaxP.Location = new System.Drawing.Point(70, 22);
            this.tbxMaxP.Size = new System.Drawing.Size(90, 20);
            this.tbxMaxP.TextChanged += new System.EventHandler(this.tbxP_TextChanged);
            this.tbxMaxP.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbxMaxP_MouseDown);
            // 
            // lblMaxUnits
            // 
            this.lblMaxUnits.Location = new System.Drawing.Point(165, 25);
            this.lblMaxUnits.Size = new System.Drawing.Size(60, 18);
            this.lblMaxUnits.Text = "";
            this.lblMaxUnits.Click += new System.EventHandler(this.lblMaxUnits_Click);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(10, 53);
            this.label8.Size = new System.Drawing.Size(55, 18);
            this.label8.Text = "Min P:";
            this.label8.Click += new System.EventHandler(this.label8_Click);
            // 
            // tbxMinP
            // 
            this.tbxMinP.Location = new System.Drawing.Point(70, 50);
            this.tbxMinP.Size = new System.Drawing.Size(90, 20);
            this.tbxMinP.TextChanged += new System.EventHandler(this.tbxP_TextChanged);
            this.tbxMinP.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbxMinP_MouseDown);
            // 
            // lblMinUnits
            // 
            this.lblMinUnits.Location = new System.Drawing.Point(165, 53);
            this.lblMinUnits.Size = new System.Drawing.Size(60, 18);
            this.lblMinUnits.Text = "";
            this.lblMinUnits.Click += new System.EventHandler(this.lblMinUnits_Click);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(10, 81);
            this.label7.Size = new System.Drawing.Size(55, 18);
            this.label7.Text = "Units:";
            // 
            // cbxPUnits
            // 
            this.cbxPUnits.Location = new System.Drawing.Point(70, 78);
            this.cbxPUnits.Size = new System.Drawing.Size(90, 21);
            this.cbxPUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPUnits.Enabled = false;
            this.cbxPUnits.SelectedIndexChanged += new System.EventHandler(this.cbxPUnits_SelectedIndexChanged);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(240, 25);
            this.label14.Size = new System.Drawing.Size(40, 18);
            this.label14.Text = "Max:";
            // 
            // tbxMaxcounts
            // 
            this.tbxMaxcounts.Location = new System.Drawing.Point(285, 22);
            this.tbxMaxcounts.Size = new System.Drawing.Size(90, 20);
            this.tbxMaxcounts.TextChanged += new System.EventHandler(this.tbxCounts_TextChanged);
            // 
            // lblScaleDevMaxUnits
            // 
            this.lblScaleDevMaxUnits.Location = new System.Drawing.Point(380, 25);
            this.lblScaleDevMaxUnits.Size = new System.Drawing.Size(90, 18);
            this.lblScaleDevMaxUnits.Text = "Counts";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(240, 53);
            this.label13.Size = new System.Drawing.Size(40, 18);
            this.label13.Text = "Min:";
            // 
            // tbxMincounts
            // 
            this.tbxMincounts.Location = new System.Drawing.Point(285, 50);
            this.tbxMincounts.Size = new System.Drawing.Size(90, 20);
            this.tbxMincounts.TextChanged += new System.EventHandler(this.tbxCounts_TextChanged);
            // 
            // lblScaleDevMinUnits
            // 
            this.lblScaleDevMinUnits.Location = new System.Drawing.Point(380, 53);
            this.lblScaleDevMinUnits.Size = new System.Drawing.Size(90, 18);
            this.lblScaleDevMinUnits.Text = "Counts";
            this.lblScaleDevMinUnits.Click += new System.EventHandler(this.lblScaleDevMinUnits_Click);
            // 
            // pnlScale
            // 
            this.pnlScale.Controls.Add(this.label16);
            this.pnlScale.Controls.Add(this.rbnDevCounts);
            this.pnlScale.Controls.Add(this.rbnDevpct);
            this.pnlScale.Location = new System.Drawing.Point(240, 76);
            this.pnlScale.Size = new System.Drawing.Size(235, 28);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(0, 6);
            this.label16.Size = new System.Drawing.Size(45, 18);
            this.label16.Text = "Scale:";
            // 
            // rbnDevCounts
            // 
            this.rbnDevCounts.Location = new System.Drawing.Point(50, 3);
            this.rbnDevCounts.Size = new System.Drawing.Size(75, 22);
            this.rbnDevCounts.Text = "Counts";
            this.rbnDevCounts.Checked = true;
            // 
            // rbnDevpct
            // 
            this.rbnDevpct.Location = new System.Drawing.Point(130, 3);
            this.rbnDevpct.Size = new System.Drawing.Size(100, 22);
            this.rbnDevpct.Text = "% Dev FS";
            this.rbnDevpct.CheckedChanged += new System.EventHandler(this.rbnDevpct_CheckedChanged);
            // 
            // gbxPower
            // 
            this.gbxPower.Controls.Add(this.rbn3v3);
            this.gbxPower.Controls.Add(this.rbn5v);
            this.gbxPower.Controls.Add(this.btnOnOff);
            this.gbxPower.Controls.Add(this.lblLED);
            this.gbxPower.Controls.Add(this.lblBrdPart);
            this.gbxPower.Controls.Add(this.lblLot);
            this.gbxPower.Location = new System.Drawing.Point(10, 325);
            this.gbxPower.Size = new System.Drawing.Size(480, 85);
            this.gbxPower.Text = "SENSOR POWER";
            // 
            // rbn3v3
            // 
            this.rbn3v3.Location = new System.Drawing.Point(10, 22);
            this.rbn3v3.Size = new System.Drawing.Size(80, 22);
            this.rbn3v3.Text = "3.3 V";
            this.rbn3v3.Checked = true;
            // 
            // rbn5v
            // 
            this.rbn5v.Location = new System.Drawing.Point(10, 50);
            this.rbn5v.Size = new System.Drawing.Size(80, 22);
            this.rbn5v.Text = "5.0 V";
            // 
            // btnOnOff
            // 
            this.btnOnOff.Location = new System.Drawing.Point(100, 25);
            this.btnOnOff.Size = new System.Drawing.Size(100, 40);
            this.btnOnOff.Text = "Turn On";
            this.btnOnOff.Click += new System.EventHandler(this.btnOnOff_Click);
            // 
            // lblLED
            // 
            this.lblLED.Location = new System.Drawing.Point(210, 30);
            this.lblLED.Size = new System.Drawing.Size(30, 30);
            this.lblLED.Text = "";
            this.lblLED.DoubleClick += new System.EventHandler(this.lblLED_DoubleClick);
            // 
            // lblBrdPart
            // 
            this.lblBrdPart.Location = new System.Drawing.Point(250, 25);
            this.lblBrdPart.Size = new System.Drawing.Size(220, 18);
            this.lblBrdPart.Text = "";
            this.lblBrdPart.Visible = false;
            // 
            // lblLot
            // 
            this.lblLot.Location = new System.Drawing.Point(250, 50);
            this.lblLot.Size = new System.Drawing.Size(220, 18);
            this.lblLot.Text = "";
            this.lblLot.Visible = false;
            // 
            // gbxI2Ccfg
            // 
            this.gbxI2Ccfg.Controls.Add(this.lblI2Cadr);
            this.gbxI2Ccfg.Controls.Add(this.btnChangeAdr);
            this.gbxI2Ccfg.Controls.Add(this.nudAddress);
            this.gbxI2Ccfg.Controls.Add(this.cbxIF);
            this.gbxI2Ccfg.Controls.Add(this.btnDLLR);
            this.gbxI2Ccfg.Location = new System.Drawing.Point(10, 415);
            this.gbxI2Ccfg.Size = new System.Drawing.Size(480, 85);
            this.gbxI2Ccfg.Text = "I2C ADDRESS";
            // 
            // lblI2Cadr
            // 
            this.lblI2Cadr.Location = new System.Drawing.Point(10, 22);
            this.lblI2Cadr.Size = new System.Drawing.Size(460, 18);
            this.lblI2Cadr.Text = " ";
            // 
            // btnChangeAdr
            // 
            this.btnChangeAdr.Location = new System.Drawing.Point(10, 46);
            this.btnChangeAdr.Size = new System.Drawing.Size(130, 28);
            this.btnChangeAdr.Text = "Change To:";
            this.btnChangeAdr.Click += new System.EventHandler(this.btnChangeAdr_Click);
            // 
            // nudAddress
            // 
            this.nudAddress.Location = new System.Drawing.Point(150, 50);
            this.nudAddress.Size = new System.Drawing.Size(60, 20);
            this.nudAddress.Maximum = new decimal(new int[] { 127, 0, 0, 0 });
            // 
            // cbxIF
            // 
            this.cbxIF.Location = new System.Drawing.Point(220, 50);
            this.cbxIF.Size = new System.Drawing.Size(110, 22);
            this.cbxIF.Text = "Swap IF";
            this.cbxIF.Visible = false;
            // 
            // btnDLLR
            // 
            this.btnDLLR.Location = new System.Drawing.Point(340, 46);
            this.btnDLLR.Size = new System.Drawing.Size(130, 28);
            this.btnDLLR.Text = "EEPROM...";
            this.btnDLLR.Click += new System.EventHandler(this.BtnDLLR_Click);
            // 
            // lstResults
            // 
            this.lstResults.Location = new System.Drawing.Point(10, 505);
            this.lstResults.Size = new System.Drawing.Size(480, 160);
            // 
            // gbxReadings
            // 
            this.gbxReadings.Controls.Add(this.pnlReading);
            this.gbxReadings.Location = new System.Drawing.Point(500, 5);
            this.gbxReadings.Size = new System.Drawing.Size(490, 660);
            this.gbxReadings.Text = "READINGS";
            // 
            // pnlReading
            // 
            this.pnlReading.Controls.Add(this.pnlPrsReading);
            this.pnlReading.Controls.Add(this.panel2);
            this.pnlReading.Controls.Add(this.gbxPunits);
            this.pnlReading.Controls.Add(this.gbxTunits);
            this.pnlReading.Controls.Add(this.gbxConversion);
            this.pnlReading.Controls.Add(this.gbxOversampling);
            this.pnlReading.Controls.Add(this.label5);
            this.pnlReading.Controls.Add(this.nudAvgNum);
            this.pnlReading.Controls.Add(this.label4);
            this.pnlReading.Controls.Add(this.lblLinActive);
            this.pnlReading.Controls.Add(this.btnStartStopReading);
            this.pnlReading.Controls.Add(this.btnSetFilename);
            this.pnlReading.Controls.Add(this.label2);
            this.pnlReading.Controls.Add(this.lblLogFile);
            this.pnlReading.Controls.Add(this.label15);
            this.pnlReading.Controls.Add(this.cbxSavedPoints);
            this.pnlReading.Controls.Add(this.btnSaveData);
            this.pnlReading.Controls.Add(this.lblSavedCount);
            this.pnlReading.Location = new System.Drawing.Point(5, 18);
            this.pnlReading.Size = new System.Drawing.Size(480, 635);
            this.pnlReading.Visible = false;
            this.pnlReading.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlReading_Paint);
            // 
            // pnlPrsReading
            // 
            this.pnlPrsReading.Controls.Add(this.lblPcaption);
            this.pnlPrsReading.Controls.Add(this.lblP);
            this.pnlPrsReading.Controls.Add(this.lblPunits);
            this.pnlPrsReading.Location = new System.Drawing.Point(0, 0);
            this.pnlPrsReading.Size = new System.Drawing.Size(480, 120);
            // 
            // lblPcaption
            // 
            this.lblPcaption.Location = new System.Drawing.Point(5, 5);
            this.lblPcaption.Size = new System.Drawing.Size(150, 18);
            this.lblPcaption.Text = "PRESSURE";
            this.lblPcaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            // 
            // lblP
            // 
            this.lblP.Location = new System.Drawing.Point(5, 25);
            this.lblP.Size = new System.Drawing.Size(380, 90);
            this.lblP.Text = " --- ";
            this.lblP.Font = new System.Drawing.Font("Microsoft Sans Serif", 45F);
            this.lblP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblP.ForeColor = System.Drawing.Color.Gray;
            // 
            // lblPunits
            // 
            this.lblPunits.Location = new System.Drawing.Point(390, 60);
            this.lblPunits.Size = new System.Drawing.Size(85, 24);
            this.lblPunits.Text = " --- ";
            this.lblPunits.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblPunits.ForeColor = System.Drawing.Color.Gray;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblTcaption);
            this.panel2.Controls.Add(this.lblT);
            this.panel2.Controls.Add(this.lblTunits);
            this.panel2.Controls.Add(this.lblUpdate);
            this.panel2.Controls.Add(this.lblReadStatus);
            this.panel2.Location = new System.Drawing.Point(0, 125);
            this.panel2.Size = new System.Drawing.Size(480, 80);
            // 
            // lblTcaption
            // 
            this.lblTcaption.Location = new System.Drawing.Point(5, 5);
            this.lblTcaption.Size = new System.Drawing.Size(150, 18);
            this.lblTcaption.Text = "TEMPERATURE";
            this.lblTcaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            // 
            // lblT
            // 
            this.lblT.Location = new System.Drawing.Point(5, 22);
            this.lblT.Size = new System.Drawing.Size(300, 50);
            this.lblT.Text = " --- ";
            this.lblT.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F);
            this.lblT.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblT.ForeColor = System.Drawing.Color.Gray;
            // 
            // lblTunits
            // 
            this.lblTunits.Location = new System.Drawing.Point(310, 40);
            this.lblTunits.Size = new System.Drawing.Size(80, 24);
            this.lblTunits.Text = "deg C";
            this.lblTunits.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTunits.ForeColor = System.Drawing.Color.Gray;
            this.lblTunits.Click += new System.EventHandler(this.lblTunits_Click);
            // 
            // lblUpdate
            // 
            this.lblUpdate.Location = new System.Drawing.Point(420, 10);
            this.lblUpdate.Size = new System.Drawing.Size(40, 20);
            this.lblUpdate.Text = "";
            this.lblUpdate.BackColor = System.Drawing.SystemColors.ControlDark;
            // 
            // lblReadStatus
            // 
            this.lblReadStatus.Location = new System.Drawing.Point(310, 5);
            this.lblReadStatus.Size = new System.Drawing.Size(100, 18);
            this.lblReadStatus.Text = "Read Error";
            this.lblReadStatus.ForeColor = System.Drawing.Color.Red;
            this.lblReadStatus.Visible = false;
            // 
            // gbxPunits
            // 
            this.gbxPunits.Controls.Add(this.rbnPpsi);
            this.gbxPunits.Controls.Add(this.rbnPBar);
            this.gbxPunits.Controls.Add(this.rbnPmbar);
            this.gbxPunits.Controls.Add(this.rbnPAtm);
            this.gbxPunits.Controls.Add(this.rbnPKPa);
            this.gbxPunits.Controls.Add(this.rbnPPa);
            this.gbxPunits.Controls.Add(this.rbnPinHg);
            this.gbxPunits.Controls.Add(this.rbnPcmHg);
            this.gbxPunits.Controls.Add(this.rbnPmmHg);
            this.gbxPunits.Controls.Add(this.rbnPinH2O);
            this.gbxPunits.Controls.Add(this.rbnPcmH2O);
            this.gbxPunits.Controls.Add(this.rbnPpct);
            this.gbxPunits.Controls.Add(this.rbnPcounts);
            this.gbxPunits.Controls.Add(this.rbnVs);
            this.gbxPunits.Location = new System.Drawing.Point(0, 210);
            this.gbxPunits.Size = new System.Drawing.Size(300, 130);
            this.gbxPunits.Text = "PRESSURE UNITS:";
            // 
            // rbnPpsi
            // 
            this.rbnPpsi.Location = new System.Drawing.Point(10, 18);
            this.rbnPpsi.Size = new System.Drawing.Size(90, 22);
            this.rbnPpsi.Text = "PSI";
            this.rbnPpsi.CheckedChanged += new System.EventHandler(this.rbnPUnitsChanged);
            // 
            // rbnPBar
            // 
            this.rbnPBar.Location = new System.Drawing.Point(10, 40);
            this.rbnPBar.Size = new System.Drawing.Size(90, 22);
            this.rbnPBar.Text = "bar";
            this.rbnPBar.CheckedChanged += new System.EventHandler(this.rbnPUnitsChanged);
            // 
            // rbnPmbar
            // 
            this.rbnPmbar.Location = new System.Drawing.Point(10, 62);
            this.rbnPmbar.Size = new System.Drawing.Size(90, 22);
            this.rbnPmbar.Text = "mbar";
            this.rbnPmbar.CheckedChanged += new System.EventHandler(this.rbnPUnitsChanged);
            // 
            // rbnPAtm
            // 
            this.rbnPAtm.Location = new System.Drawing.Point(10, 84);
            this.rbnPAtm.Size = new System.Drawing.Size(90, 22);
            this.rbnPAtm.Text = "Atm";
            this.rbnPAtm.CheckedChanged += new System.EventHandler(this.rbnPUnitsChanged);
            // 
            // rbnPKPa
            // 
            this.rbnPKPa.Location = new System.Drawing.Point(10, 106);
            this.rbnPKPa.Size = new System.Drawing.Size(90, 22);
            this.rbnPKPa.Text = "KPa";
            this.rbnPKPa.CheckedChanged += new System.EventHandler(this.rbnPUnitsChanged);
            // 
            // rbnPPa
            // 
            this.rbnPPa.Location = new System.Drawing.Point(105, 18);
            this.rbnPPa.Size = new System.Drawing.Size(90, 22);
            this.rbnPPa.Text = "Pa";
            this.rbnPPa.CheckedChanged += new System.EventHandler(this.rbnPUnitsChanged);
            // 
            // rbnPinHg
            // 
            this.rbnPinHg.Location = new System.Drawing.Point(105, 40);
            this.rbnPinHg.Size = new System.Drawing.Size(90, 22);
            this.rbnPinHg.Text = "inHg";
            this.rbnPinHg.CheckedChanged += new System.EventHandler(this.rbnPUnitsChanged);
            // 
            // rbnPcmHg
            // 
            this.rbnPcmHg.Location = new System.Drawing.Point(105, 62);
            this.rbnPcmHg.Size = new System.Drawing.Size(90, 22);
            this.rbnPcmHg.Text = "cmHg";
            this.rbnPcmHg.CheckedChanged += new System.EventHandler(this.rbnPUnitsChanged);
            // 
            // rbnPmmHg
            // 
            this.rbnPmmHg.Location = new System.Drawing.Point(105, 84);
            this.rbnPmmHg.Size = new System.Drawing.Size(90, 22);
            this.rbnPmmHg.Text = "mmHg";
            this.rbnPmmHg.CheckedChanged += new System.EventHandler(this.rbnPUnitsChanged);
            // 
            // rbnPinH2O
            // 
            this.rbnPinH2O.Location = new System.Drawing.Point(105, 106);
            this.rbnPinH2O.Size = new System.Drawing.Size(90, 22);
            this.rbnPinH2O.Text = "inH2O";
            this.rbnPinH2O.CheckedChanged += new System.EventHandler(this.rbnPUnitsChanged);
            this.rbnPinH2O.CheckedChanged += new System.EventHandler(this.rbnPinH2O_CheckedChanged);
            // 
            // rbnPcmH2O
            // 
            this.rbnPcmH2O.Location = new System.Drawing.Point(200, 18);
            this.rbnPcmH2O.Size = new System.Drawing.Size(90, 22);
            this.rbnPcmH2O.Text = "cmH2O";
            this.rbnPcmH2O.CheckedChanged += new System.EventHandler(this.rbnPUnitsChanged);
            // 
            // rbnPpct
            // 
            this.rbnPpct.Location = new System.Drawing.Point(200, 40);
            this.rbnPpct.Size = new System.Drawing.Size(90, 22);
            this.rbnPpct.Text = "%FSS";
            this.rbnPpct.CheckedChanged += new System.EventHandler(this.rbnPUnitsChanged);
            // 
            // rbnPcounts
            // 
            this.rbnPcounts.Location = new System.Drawing.Point(200, 62);
            this.rbnPcounts.Size = new System.Drawing.Size(90, 22);
            this.rbnPcounts.Text = "Counts";
            this.rbnPcounts.CheckedChanged += new System.EventHandler(this.rbnPUnitsChanged);
            // 
            // rbnVs
            // 
            this.rbnVs.Location = new System.Drawing.Point(200, 84);
            this.rbnVs.Size = new System.Drawing.Size(90, 22);
            this.rbnVs.Text = "%Vs";
            this.rbnVs.Visible = false;
            this.rbnVs.CheckedChanged += new System.EventHandler(this.rbnPUnitsChanged);
            // 
            // gbxTunits
            // 
            this.gbxTunits.Controls.Add(this.rbnTdegc);
            this.gbxTunits.Controls.Add(this.rbnTcounts);
            this.gbxTunits.Location = new System.Drawing.Point(305, 210);
            this.gbxTunits.Size = new System.Drawing.Size(175, 80);
            this.gbxTunits.Text = "TEMPERATURE UNITS:";
            // 
            // rbnTdegc
            // 
            this.rbnTdegc.Location = new System.Drawing.Point(10, 20);
            this.rbnTdegc.Size = new System.Drawing.Size(150, 22);
            this.rbnTdegc.Text = "deg C";
            this.rbnTdegc.Checked = true;
            this.rbnTdegc.CheckedChanged += new System.EventHandler(this.rbnTunits_Changed);
            // 
            // rbnTcounts
            // 
            this.rbnTcounts.Location = new System.Drawing.Point(10, 46);
            this.rbnTcounts.Size = new System.Drawing.Size(150, 22);
            this.rbnTcounts.Text = "Counts";
            this.rbnTcounts.CheckedChanged += new System.EventHandler(this.rbnTunits_Changed);
            // 
            // gbxConversion
            // 
            this.gbxConversion.Controls.Add(this.rbnTimed);
            this.gbxConversion.Controls.Add(this.rbnSync);
            this.gbxConversion.Controls.Add(this.rbnSleep);
            this.gbxConversion.Controls.Add(this.label3);
            this.gbxConversion.Controls.Add(this.nudIntvMin);
            this.gbxConversion.Controls.Add(this.label1);
            this.gbxConversion.Controls.Add(this.nudIntvSec);
            this.gbxConversion.Controls.Add(this.label10);
            this.gbxConversion.Controls.Add(this.nudIntvMsec);
            this.gbxConversion.Controls.Add(this.label12);
            this.gbxConversion.Controls.Add(this.lblSleep);
            this.gbxConversion.Location = new System.Drawing.Point(0, 345);
            this.gbxConversion.Size = new System.Drawing.Size(300, 110);
            this.gbxConversion.Text = "READ MODE";
            // 
            // rbnTimed
            // 
            this.rbnTimed.Location = new System.Drawing.Point(10, 20);
            this.rbnTimed.Size = new System.Drawing.Size(75, 22);
            this.rbnTimed.Text = "Timed";
            this.rbnTimed.Checked = true;
            this.rbnTimed.CheckedChanged += new System.EventHandler(this.rbnSyncSleep_CheckedChanged);
            // 
            // rbnSync
            // 
            this.rbnSync.Location = new System.Drawing.Point(90, 20);
            this.rbnSync.Size = new System.Drawing.Size(75, 22);
            this.rbnSync.Text = "Sync";
            this.rbnSync.CheckedChanged += new System.EventHandler(this.rbnSyncSleep_CheckedChanged);
            // 
            // rbnSleep
            // 
            this.rbnSleep.Location = new System.Drawing.Point(170, 20);
            this.rbnSleep.Size = new System.Drawing.Size(75, 22);
            this.rbnSleep.Text = "Sleep";
            this.rbnSleep.CheckedChanged += new System.EventHandler(this.rbnSyncSleep_CheckedChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(10, 52);
            this.label3.Size = new System.Drawing.Size(60, 18);
            this.label3.Text = "Interval:";
            // 
            // nudIntvMin
            // 
            this.nudIntvMin.Location = new System.Drawing.Point(70, 50);
            this.nudIntvMin.Size = new System.Drawing.Size(45, 20);
            this.nudIntvMin.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.nudIntvMin.ValueChanged += new System.EventHandler(this.nudInterval_ValueChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(117, 52);
            this.label1.Size = new System.Drawing.Size(30, 18);
            this.label1.Text = "min";
            // 
            // nudIntvSec
            // 
            this.nudIntvSec.Location = new System.Drawing.Point(150, 50);
            this.nudIntvSec.Size = new System.Drawing.Size(45, 20);
            this.nudIntvSec.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.nudIntvSec.ValueChanged += new System.EventHandler(this.nudInterval_ValueChanged);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(197, 52);
            this.label10.Size = new System.Drawing.Size(15, 18);
            this.label10.Text = "s";
            // 
            // nudIntvMsec
            // 
            this.nudIntvMsec.Location = new System.Drawing.Point(215, 50);
            this.nudIntvMsec.Size = new System.Drawing.Size(55, 20);
            this.nudIntvMsec.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.nudIntvMsec.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.nudIntvMsec.ValueChanged += new System.EventHandler(this.nudInterval_ValueChanged);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(272, 52);
            this.label12.Size = new System.Drawing.Size(25, 18);
            this.label12.Text = "ms";
            // 
            // lblSleep
            // 
            this.lblSleep.Location = new System.Drawing.Point(10, 80);
            this.lblSleep.Size = new System.Drawing.Size(280, 18);
            this.lblSleep.Text = "";
            this.lblSleep.ForeColor = System.Drawing.Color.DarkBlue;
            // 
            // gbxOversampling
            // 
            this.gbxOversampling.Controls.Add(this.rbnSingle);
            this.gbxOversampling.Controls.Add(this.rbn2x);
            this.gbxOversampling.Controls.Add(this.rbn4x);
            this.gbxOversampling.Controls.Add(this.rbn8x);
            this.gbxOversampling.Controls.Add(this.rbn16x);
            this.gbxOversampling.Location = new System.Drawing.Point(305, 295);
            this.gbxOversampling.Size = new System.Drawing.Size(175, 160);
            this.gbxOversampling.Text = "OVERSAMPLING";
            // 
            // rbnSingle
            // 
            this.rbnSingle.Location = new System.Drawing.Point(10, 20);
            this.rbnSingle.Size = new System.Drawing.Size(150, 22);
            this.rbnSingle.Text = "Single";
            this.rbnSingle.Checked = true;
            // 
            // rbn2x
            // 
            this.rbn2x.Location = new System.Drawing.Point(10, 46);
            this.rbn2x.Size = new System.Drawing.Size(150, 22);
            this.rbn2x.Text = "2x";
            // 
            // rbn4x
            // 
            this.rbn4x.Location = new System.Drawing.Point(10, 72);
            this.rbn4x.Size = new System.Drawing.Size(150, 22);
            this.rbn4x.Text = "4x";
            // 
            // rbn8x
            // 
            this.rbn8x.Location = new System.Drawing.Point(10, 98);
            this.rbn8x.Size = new System.Drawing.Size(150, 22);
            this.rbn8x.Text = "8x";
            // 
            // rbn16x
            // 
            this.rbn16x.Location = new System.Drawing.Point(10, 124);
            this.rbn16x.Size = new System.Drawing.Size(150, 22);
            this.rbn16x.Text = "16x";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(0, 465);
            this.label5.Size = new System.Drawing.Size(80, 18);
            this.label5.Text = "Average of:";
            // 
            // nudAvgNum
            // 
            this.nudAvgNum.Location = new System.Drawing.Point(85, 463);
            this.nudAvgNum.Size = new System.Drawing.Size(55, 20);
            this.nudAvgNum.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudAvgNum.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.nudAvgNum.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(145, 465);
            this.label4.Size = new System.Drawing.Size(60, 18);
            this.label4.Text = "samples";
            // 
            // lblLinActive
            // 
            this.lblLinActive.Location = new System.Drawing.Point(305, 465);
            this.lblLinActive.Size = new System.Drawing.Size(175, 18);
            this.lblLinActive.Text = "Linearization active";
            this.lblLinActive.Visible = false;
            // 
            // btnStartStopReading
            // 
            this.btnStartStopReading.Location = new System.Drawing.Point(0, 495);
            this.btnStartStopReading.Size = new System.Drawing.Size(150, 40);
            this.btnStartStopReading.Text = "Start Reading";
            this.btnStartStopReading.Click += new System.EventHandler(this.btnStartStopReading_click);
            // 
            // btnSetFilename
            // 
            this.btnSetFilename.Location = new System.Drawing.Point(0, 545);
            this.btnSetFilename.Size = new System.Drawing.Size(100, 28);
            this.btnSetFilename.Text = "Set File";
            this.btnSetFilename.Click += new System.EventHandler(this.btnSetFilename_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(110, 551);
            this.label2.Size = new System.Drawing.Size(60, 18);
            this.label2.Text = "Log file:";
            // 
            // lblLogFile
            // 
            this.lblLogFile.Location = new System.Drawing.Point(170, 551);
            this.lblLogFile.Size = new System.Drawing.Size(305, 18);
            this.lblLogFile.Text = "<not set>";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(0, 588);
            this.label15.Size = new System.Drawing.Size(45, 18);
            this.label15.Text = "Save:";
            // 
            // cbxSavedPoints
            // 
            this.cbxSavedPoints.Location = new System.Drawing.Point(45, 585);
            this.cbxSavedPoints.Size = new System.Drawing.Size(110, 21);
            this.cbxSavedPoints.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // btnSaveData
            // 
            this.btnSaveData.Location = new System.Drawing.Point(165, 582);
            this.btnSaveData.Size = new System.Drawing.Size(110, 28);
            this.btnSaveData.Text = "Save Data";
            this.btnSaveData.Enabled = false;
            this.btnSaveData.Click += new System.EventHandler(this.btnSaveData_Click);
            // 
            // lblSavedCount
            // 
            this.lblSavedCount.Location = new System.Drawing.Point(285, 588);
            this.lblSavedCount.Size = new System.Drawing.Size(190, 18);
            this.lblSavedCount.Text = "";
            //
            // cbxPUnits, cbxSavedPoints
            //
            this.cbxPUnits.Items.AddRange(new object[] {
            "PSI", "bar", "mbar", "Pa", "KPa", "Atm", "inHg", "cmHg", "mmHg", "inH2O", "cmH2O"});
            this.cbxSavedPoints.Items.AddRange(new object[] {
            "10 points", "100 points", "1000 points", "10000 points", "Continuous"});
            this.cbxSavedPoints.SelectedIndex = 1;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "txt";
            this.saveFileDialog1.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 675);
            this.Controls.Add(this.gbxConnection);
            this.Controls.Add(this.gbxDevice);
            this.Controls.Add(this.gbxOutScale);
            this.Controls.Add(this.gbxPower);
            this.Controls.Add(this.gbxI2Ccfg);
            this.Controls.Add(this.lstResults);
            this.Controls.Add(this.gbxReadings);
            this.Name = "FrmMain";
            this.Text = "Pressure Sensor Evaluation";
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.gbxOversampling.ResumeLayout(false);
            this.gbxConversion.ResumeLayout(false);
            this.gbxTunits.ResumeLayout(false);
            this.gbxPunits.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.pnlPrsReading.ResumeLayout(false);
            this.pnlReading.ResumeLayout(false);
            this.gbxReadings.ResumeLayout(false);
            this.gbxI2Ccfg.ResumeLayout(false);
            this.gbxPower.ResumeLayout(false);
            this.pnlScale.ResumeLayout(false);
            this.gbxOutScale.ResumeLayout(false);
            this.gbxDevice.ResumeLayout(false);
            this.gbxConnection.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
