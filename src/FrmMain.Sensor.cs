/*
 * Drives a USB HID evaluation board from the main form by building output reports, sending them,
 * reading input reports and turning the reply state into UI changes or message boxes.
 * OnOffBtn_Processing powers the selected sensor on or off. Its settings come from the DeviceRec
 * and PkgRec rows and the supply radio buttons, and it then loops on replies until the board
 * reports the expected state. The DLxR methods read or write sensor EEPROM, either in four
 * 16-register blocks or one register at a time, using the same send, sleep and read pattern.
 * LoadCSV queries the part-definition CSV through ODBC, while GetASIC and GetAdapter turn
 * DeviceRec fields into display strings. All of these methods use gInReport as the reply buffer
 * and do their waiting on the calling thread with Thread.Sleep.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices; // For DllImport and StructLayout
using Microsoft.Win32.SafeHandles; // For SafeFileHandle
using System.IO;	// For FileStream
using System.Data.Odbc;

using MouseApplication1.SetInterfacesDemo;


namespace GenericHid
{
    partial class FrmMain : System.Windows.Forms.Form
    {

        #region "Members"

        // Use interrupt transfers to communicate with the device.
        private bool transferInProgress = false;

        // declare instances of the classes used by this demo
        private Debugging MyDebugging = new Debugging();
        private DeviceManagement MyDeviceManagement = new DeviceManagement();
        /// <summary>
        /// Its Capabilities.InputReportByteLength gates every read in this file. When it is zero,
        /// the DLxR methods send nothing, and OnOffBtn_Processing sends its command but never reads
        /// a reply or changes the UI.
        /// </summary>
        private Hid MyHid = new Hid();

        private int gReadingIdx = 0;
        private int gLastReadingIdx = 0;

        /// <summary>
        /// These timers are static, so they are shared by every FrmMain instance rather than owned
        /// by one form.
        /// </summary>
        private static System.Timers.Timer tmrReadTimeout;
        private static System.Timers.Timer tmrContinuousDataCollect;
        private static System.Timers.Timer tmrCheckUSBConn;
        private bool gDoReads = false;
        private bool bSaving = false;
        private bool bTdeg = true;
        private bool bShowTemp = true;
        private bool bUsesZSC = false;
        private bool blFirstRead = true;
        /// <summary>
        /// Chooses how OnOffBtn_Processing encodes ui8VsSelect. When true, the value is derived
        /// from the checked button's label; when false, it is a 0 or 1 flag.
        /// </summary>
        private bool bUseVarVs = false;
        private bool gbVarOS = false;

        private int gErrValue = 0;
        private int gErrCount = 0;
        public int EKInstanceID = 0;

        // Class constants

        // VID and PID
        private const string csVID = "0CCA";
        private const string	csPID = "0064";
        private const Int32 USB_EVM_VER = 6;                    // EVM firmware version expected
        /// <summary>
        /// Put in ui8I2CAdr when the package interface is SPI, in place of an I2C address.
        /// </summary>
        private const byte SPI_ADR_VAL = 240;
        /// <summary>
        /// An esERROR reply whose I2Cadr equals this value is treated as a wrong adapter, and its
        /// ComCfg then tells which adapter was found.
        /// </summary>
        private const byte BAD_ADP_VAL = 208;
        /// <summary>
        /// An esERROR reply whose I2Cadr equals this value is reported as no sensor identified,
        /// after the retry limit of 10 counted retries.
        /// </summary>
        private const byte I2C_ADRFAIL_VAL = 251;
        private const byte SLEEP_CFG = 0x63;
        private const double COUNTS_UNITS = 999.9;
        private const Byte DLVX_IF_SWAP = 3;
        private const string sSaveData = "Save Data";
        private const string sSaving = "Stop Saving...";
        private const string sStartReading = "Start Reading";
        private const string sStopReading = "Stop Reading";
        /// <summary>
        /// Compared with the reply's ComCfg when the adapter check fails.
        /// </summary>
        private const int ANALOGID = 8;

        /// <summary>
        /// Placeholder text that GetAdapter returns when no adapter rule matches.
        /// </summary>
        private const string sInitVal = " --- ";
        private const string sDegC = "deg C";
        private const string sCustomName = "Custom...";
        private const string sCustomval = "<Value>";
        private const string sCounts = "Counts";
        private const string sPSI = "PSI";
        private const string sBar = "bar";
        private const string smBar = "mbar";
        private const string sPa = "Pa";
        private const string sKPa = "KPa";
        private const string sAtm = "Atm";
        private const string sInHg = "inHg";
        private const string scmHg = "cmHg";
        private const string smmHg = "mmHg";
        private const string sInH2O = "inH2O";
        private const string scmH2O = "cmH2O";
        private const string sPctFSS = "%FSS";
        private const string sPctVs = "%Vs";

        private const string sTemp = "TEMPERATURE";
        private const string sVolts = "ANALOG OUT";
        private const string sDevPctFS = "% Dev FS";
        public System.Data.DataTable dtMaster;
        public System.Data.DataTable dtFamily;
        public System.Data.DataTable dtDevices;
        public System.Data.DataTable dtPkg;
        /// <summary>
        /// The current part-definition row. OnOffBtn_Processing, the DLxR methods, GetASIC and
        /// GetAdapter index it by column name (PinoutID, Family, Pinout), so it must be set before
        /// any of them runs. PkgRec likewise must supply the Interface column before a power
        /// command.
        /// </summary>
        public DataRow DeviceRec;
        public DataRow PkgRec;
        public System.Data.DataRow[] drDevices;
        public System.Data.DataRow[] drFamilies;
        public System.Data.DataRow[] drPkg;
        public int iLastFamSelected;
        public int iLastDevSelected;
        public int iLastPkgSelected;

        private IContainer components;
        public ToolTip ToolTip1;
        public ListBox lstResults;
        private SaveFileDialog saveFileDialog1;
        private Label lblConn;
        public Button btnOnOff;
        public Button btnStartStopReading;
        private GroupBox gbxConnection;
        private GroupBox gbxPower;
        private RadioButton rbn5v;
        private RadioButton rbn3v3;
        private Button btnSetFilename;
        private Label label2;
        private Label lblLogFile;
        private NumericUpDown nudIntvMin;
        private Label lblLED;
        private GroupBox gbxI2Ccfg;
        private Label lblI2Cadr;
        private Button btnChangeAdr;
        private NumericUpDown nudAddress;
        private Label label5;
        private NumericUpDown nudAvgNum;
        private GroupBox gbxDevice;
        private ComboBox cbxDeviceType;
        private ComboBox cbxPUnits;
        private TextBox tbxMinP;
        private TextBox tbxMaxP;
        private Label label9;
        private Label label8;
        private Label label7;
        private Panel pnlReading;
        private GroupBox gbxTunits;
        private RadioButton rbnTdegc;
        private RadioButton rbnTcounts;
        private GroupBox gbxPunits;
        private RadioButton rbnPpsi;
        private RadioButton rbnPBar;
        private RadioButton rbnPmbar;
        private RadioButton rbnPAtm;
        private RadioButton rbnPKPa;
        private RadioButton rbnPPa;
        private RadioButton rbnPinHg;
        private RadioButton rbnPcmH2O;
        private RadioButton rbnPinH2O;
        private RadioButton rbnPmmHg;
        private RadioButton rbnPcmHg;
        private RadioButton rbnPpct;
        private RadioButton rbnPcounts;
        private GroupBox gbxReadings;
        private Label lblTunits;
        private Label lblT;
        private Label lblPunits;
        private Label lblP;
        private Label lblTcaption;
        private Label lblPcaption;
        private Panel panel2;
        private BackgroundWorker backgroundWorker1;
        private Label label11;
        private ComboBox cbxFamily;
        private GroupBox gbxOutScale;
        private Label lblMinUnits;
        private Label lblMaxUnits;
        private Label lblScaleDevMaxUnits;
        private Label lblScaleDevMinUnits;
        private Label label14;
        private Label label13;
        private TextBox tbxMaxcounts;
        private TextBox tbxMincounts;
        private Button btnSaveData;
        private ComboBox cbxSavedPoints;
        private Label label15;
        private RadioButton rbnDevpct;
        private RadioButton rbnDevCounts;
        private Label label16;
        private Panel pnlScale;
        private Label lblReadStatus;
        private Label lblUpdate;
        private Label lblAdapter;
        private Label lblLot;
        private Label lblBrdPart;
        private Label label3;
        private Label label10;
        private Label label1;
        private NumericUpDown nudIntvSec;
        private Label label12;
        private NumericUpDown nudIntvMsec;
        private Label lblDBRev;
        private Panel pnlPrsReading;
        private Label lblAppVer;
        private GroupBox gbxOversampling;
        private RadioButton rbn16x;
        private RadioButton rbn8x;
        private RadioButton rbnSingle;
        private RadioButton rbn2x;
        private RadioButton rbn4x;
        private GroupBox gbxConversion;
        private RadioButton rbnSync;
        private RadioButton rbnTimed;
        private RadioButton rbnSleep;
        private Label lblLinActive;
        private Label lblSleep;
        private Label label4;
        private Button btnDLLR;
        private CheckBox cbxIF;
        private ComboBox cbxPkg;
        private Label label17;
        private Label label6;
        private RadioButton rbnVs;
        private Label lblSavedCount;

// Instance Variables    

        // holders for accessing Temprature and Pressure unit type when other forms handle the radio buttons
        private cEvalInReport gInReport = new cEvalInReport();
        /// <summary>
        /// The shared output report. OnOffBtn_Processing assigns its fields one by one and never
        /// resets it, so a field not assigned on a given path keeps its earlier value.
        /// </summary>
        public cEvalOutReport gOutReport = new cEvalOutReport();

        /// <summary>
        /// Set from gInReport.evalState once a power command's confirm loop has ended.
        /// </summary>
        public teCmdState gLastEKState = 0;

        private IntPtr deviceNotificationHandle;
        private Boolean exclusiveAccess;


        // Files
        private FileStream fileStreamDeviceData;
        private StreamWriter swLogData;

        private int gi32SaveIdx = 0;
        private int gi32SaveNum = 0;

        /// <summary>
        /// The HID handle passed to MyHid.FlushQueue after a power command.
        /// </summary>
        private SafeFileHandle hidHandle;
        private String hidUsage;

        private Boolean myDeviceDetected = false;
        private String myDevicePathName;

        /// <summary>
        /// Fixed capacity of 2000 samples, indexed by iSampleIdx.
        /// </summary>
        private tPT[] tPTSamples = new tPT[2000];
        private int iSampleIdx = 0;

        #endregion

        #region "Instance Variables"

        // ------ Instance Variables -----------*****************

        internal FrmMain FrmMy;
        public FrmMain pubform1;
        public System.IntPtr FormHandle;
        public System.AsyncCallback acbk;
        public System.IO.Stream LEDonStream;
        public System.IO.Stream LEDoffStream;

        /// <summary> Image of the round LED.  In the On state, it is Green </summary>
        private Image LEDOn;
        /// <summary> Image of the round LED.  In the Off state, it is Dark Gray  </summary>
        private Image LEDOff;
        private Image LEDY;
        private Image LEDR;
 
        public int gSpanCounts;
        public int gMinCounts;
        public int gFSOCounts;
        public double gSpanP;
        public double gMinP;
        public double gSpanPSI;
        public double gMinPSI;

        public string gsUnits;
        public string gLastP;
        public string gLastT;
        public string gsEVMver;

        private byte LastRID;
        private byte MaxRIDdiff;

        private DateTime StartTime;
        private DateTime StopTime;
        private DateTime LastWakeup;

        private Font Font60;
        private Font Font40;
        private Font Font80;

        private string sPFormat;
        private string sCountsFormat;

        #endregion

        // ------ Subs and Functions -------------*****************

        public ProgForm DLLRform;


        // application states

        private teAppState gAppState;
        private bool blLast3v3state;
        private bool blLast5vstate;

        public const string SVNver = " 772:821   ";

        public FrmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Follows the usual Dispose pattern: the designer components container is disposed only
        /// when Disposing is true, and the base form always gets its call afterwards.
        /// </summary>
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }
 
        /// <summary>
        /// Powers the sensor on when gAppState is esDUTOff and off otherwise, then waits for the
        /// board to confirm. Returns true only when a confirm loop ends normally and the UI has
        /// been switched. Every other path returns false, and most of them re-enable btnOnOff and
        /// move the UI to the off or disconnected view first.
        /// </summary>
        private bool OnOffBtn_Processing()
        {
            bool success = false;
            byte adapterID = 0;
            // A retry counter shared by every branch of the confirm loops. It is never reset
            // between branches, so mixed error replies all count against the same limit.
            int idlecount = 0;

            try
            {
                // turn DUT on, or off 

                gOutReport.ui8ReportID = 0;
                // Cleared so that the loops below cannot act on a state left over from an earlier
                // command.
                gInReport.Clear();
                if (gAppState == teAppState.esDUTOff)
                {
                    gOutReport.tCmdCommand = tCOMMANDS.CMD_SET_IDLE;
                    // With variable supply, the value follows the label of the checked button: 3.3
                    // gives 33, 3.0 gives 30, and anything else, including rbn3v3 being unchecked,
                    // gives 50.
                    if (bUseVarVs)
                    {
                        if (rbn3v3.Checked && rbn3v3.Text.Contains("3.3"))
                            gOutReport.ui8VsSelect = 33;
                        else if (rbn3v3.Checked && rbn3v3.Text.Contains("3.0"))
                            gOutReport.ui8VsSelect = 30;
                        else
                            gOutReport.ui8VsSelect = 50;
                    }
                    else
                    {
                        // Fixed-supply encoding: 0 when rbn3v3 is checked, 1 otherwise.
                        if (rbn3v3.Checked)
                            gOutReport.ui8VsSelect = 0;
                        else
                            gOutReport.ui8VsSelect = 1;
                    }
                }
                else
                {
                    // Powering off always sends supply select 0.
                    gOutReport.tCmdCommand = tCOMMANDS.CMD_PWR_OFF;
                    gOutReport.ui8VsSelect = 0;
                }
                // PinoutID must parse as a byte from 0 to 255. An empty or non-numeric cell, or a
                // value such as 300, aborts with a warning and disconnects the UI before anything
                // is sent.
                if (byte.TryParse(DeviceRec["PinoutID"].ToString(), out adapterID))
                { 
                    gOutReport.ui8AdapterID = adapterID;
                }
                else
                {
                    MessageBox.Show(this.FrmMy, "Problem getting Adapter ID from database.\nDisconnect, check file, and retry.", "Part Definition table error:", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    btnOnOff.Enabled = true;
                    UIToDiscon();
                    return false;
                }
                // Maps the family to a parameter: ILH gives 1, ILC 2, DLC 3 and any other family
                // 0. The match is exact and case-sensitive, unlike the Contains checks in the DLxR
                // methods.
                if (DeviceRec["Family"].ToString() == @"ILH")
                    gOutReport.ui8Param = 1;
                else
                if (DeviceRec["Family"].ToString() == @"ILC")
                    gOutReport.ui8Param = 2;
                else
                if (DeviceRec["Family"].ToString() == @"DLC")
                    gOutReport.ui8Param = 3;
                else
                    gOutReport.ui8Param = 0;

                // Only the exact text I2C or SPI sets the address field. Any other Interface value
                // leaves ui8I2CAdr as it was in the shared report.
                if (PkgRec["Interface"].ToString() == "I2C")
                    gOutReport.ui8I2CAdr = 0;
                else if (PkgRec["Interface"].ToString() == "SPI")
                    gOutReport.ui8I2CAdr = SPI_ADR_VAL;
  
                SendCommand(gOutReport.RawBuf);
                // Gives the board 200 ms to act before the first reply is read.
                System.Threading.Thread.Sleep(200);

                // When input reports have zero length, nothing is read, the UI is not changed and
                // the method returns false.
                if (MyHid.Capabilities.InputReportByteLength > 0)
                {

                    // The first reply read. Its evalState decides whether the confirm loop below
                    // runs at all, so a board that answers with the expected state at once skips
                    // the loop.
                    ReadResponse(gInReport.RawBuf);
                    System.Threading.Thread.Sleep(100);

                    // StartTime and StopTime bracket the confirm loop.
                    StartTime = System.DateTime.Now;

                    //  ILC init can take a long time
                    if (gOutReport.tCmdCommand == tCOMMANDS.CMD_PWR_OFF)
                    {
                        // Power-off loop. It resends the command every 50 ms, reads the reply, and
                        // gives up when idlecount passes 36, about 1.85 s of retries. It also stops
                        // if gAppState becomes esDiscon.
                        while ((gInReport.evalState != teCmdState.esPwrOff && gAppState != teAppState.esDiscon))
                        {
                            SendCommand(gOutReport.RawBuf);
                            System.Threading.Thread.Sleep(50);
                            ReadResponse(gInReport.RawBuf);
                            idlecount = idlecount + 1;
                            if (idlecount > 36)
                            {
                                // A failed power-off leaves the UI in the disconnected view,
                                // whereas the power-on failures below move it to the off view
                                // instead.
                                MessageBox.Show(this.FrmMy, "Problem sending command.\nDisconnect, and retry.", "Sensor Init Error:", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                btnOnOff.Enabled = true;
                                UIToDiscon();
                                 return false;
                            }
                        }
                    }
                    else
                    {
                        // Power-on loop. It waits for esIdle and ends early if gAppState becomes
                        // esDiscon, which is set outside this method. esNOM_READING replies are
                        // re-read without advancing idlecount.
                        while ((gInReport.evalState != teCmdState.esIdle && gAppState != teAppState.esDiscon))
                        {
                            // Because idlecount does not change here, a steady stream of
                            // esNOM_READING replies has no retry limit. Only another state, or
                            // gAppState becoming esDiscon, ends it.
                            if (gInReport.evalState == teCmdState.esNOM_READING)
                            {
                                // return of some status value
                                ReadResponse(gInReport.RawBuf);
                            }
                            else if (gInReport.evalState == teCmdState.esERROR)
                            {
                                // error return, see what it is.
                                if (gInReport.I2Cadr == BAD_ADP_VAL)
                                {
                                    // message about bad adapter
                                    if (gInReport.ComCfg == 0)
                                    {
                                        // A bad-adapter reply with ComCfg 0 is reported as a part
                                        // that differs from the selection, not as a wrong adapter.
                                        MessageBox.Show(this.FrmMy, "Part does not match selection: Please check part type.", "Sensor Init Error:", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    else
                                    {
                                        // Any ComCfg other than ANALOGID names a digital adapter,
                                        // e.g. ComCfg 3 gives "DIG-03".
                                        if (ANALOGID == gInReport.ComCfg)
                                        { 
                                            MessageBox.Show(this.FrmMy, "Incorrect adapter installed:\nFound Analog adapter; adapter" + DeviceRec["Pinout"].ToString() + " required.", "Sensor Init Error:", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                        else
                                        {
                                            MessageBox.Show(this.FrmMy, "Incorrect adapter installed:\nFound DIG-0" + gInReport.ComCfg.ToString() + ", " + DeviceRec["Pinout"].ToString() + " required.", "Sensor Init Error:", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                    }
                                    btnOnOff.Enabled = true;
                                    UIToDUTOff();
                                    return false;
                                }
                                else if (gInReport.I2Cadr == I2C_ADRFAIL_VAL)
                                {
                                    // The limit is checked before the retry, so the warning shows
                                    // once idlecount has reached 11. If every counted retry came
                                    // through this branch, that means 11 re-reads, each after a 10
                                    // ms pause.
                                    if (idlecount > 10)
                                    {
                                        // message about no DUT installed
                                        MessageBox.Show(this.FrmMy, "DUT not identified: \nVerify that DUT is installed correctly.", "Sensor Init Error:", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        btnOnOff.Enabled = true;
                                        UIToDUTOff();
                                        return false;
                                    }
                                    // The power-on loop only re-reads and never resends the
                                    // command.
                                    System.Threading.Thread.Sleep(10);
                                    ReadResponse(gInReport.RawBuf);
                                    idlecount = idlecount + 1;
                                }
                                else
                                {
                                    // Other error codes share the same limit of 10 counted
                                    // retries.
                                    if (idlecount > 10)
                                    {
                                        MessageBox.Show(this.FrmMy, "DUT Init Error: \nVerify that DUT is installed correctly.", "Init Error:", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        btnOnOff.Enabled = true;
                                        UIToDUTOff();
                                        return false;
                                    }
                                    idlecount = idlecount + 1;
                                    System.Threading.Thread.Sleep(10);
                                    ReadResponse(gInReport.RawBuf);
                                }
                            }
                            else
                            {
                                // A supply fault returns with no message and without re-enabling
                                // btnOnOff. gAppState is set to esVSFault so the caller can retry.
                                if (gInReport.evalState == teCmdState.esVS_FAULT)
                                {
                                    // pass this up to start reading, to try again.
                                    gAppState = teAppState.esVSFault;
                                    return false;
                                }
                                // Any state not handled above is re-read after 10 ms with a larger
                                // budget.
                                System.Threading.Thread.Sleep(10);
                                ReadResponse(gInReport.RawBuf);
                                idlecount = idlecount + 1;
                                // The loop gives up once idlecount passes 36. If every retry came
                                // through here, that is 37 re-reads and at least 370 ms of pauses.
                                // Retries already counted in the error branches use up part of
                                // this budget.
                                if (idlecount > 36)
                                {
                                    MessageBox.Show(this.FrmMy, "Problem identifying sensor.\nCheck adapter used, and part selection.", "Sensor Init Error:", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    btnOnOff.Enabled = true;
                                    UIToDUTOff();
                                    return false;
                                }
                            }

                        }

                    }
                    // Reached only when a loop exits normally, whether because the expected state
                    // arrived or because gAppState became esDiscon.
                    MyHid.FlushQueue(hidHandle);
                    gLastEKState = gInReport.evalState;

                    StopTime = System.DateTime.Now;

                    // gAppState still holds the state from before the command. esDUTOff here
                    // therefore means the sensor was just powered on.
                    if (gAppState == teAppState.esDUTOff)
                        UIToDUTOn();
                    else
                        UIToDUTOff();
                 
                    System.Threading.Thread.Sleep(100);
                      btnOnOff.Enabled = true;
                    success = true;
  
                }

            }
            catch (ObjectDisposedException)
            {
                // An ObjectDisposedException from any call above is treated as a lost board.
                // Communications are closed, the connection label is reset and false is returned
                // without rethrowing.
                MessageBox.Show("Communication with Eval board failed. \nUnplug board, reconnect, and try again.", " Communication Error:");
                CloseCommunications();
                lblConn.Text = "Not Connected";
                lblConn.ForeColor = System.Drawing.Color.Maroon;
            }
            catch (Exception exc)
            {
                // Any other exception is shown to the user and then rethrown, so the caller must
                // handle it.
                DisplayException(this.Name, exc);
                throw;
            }


 
            return success;
        }
        /// <summary>
        /// Reads four EEPROM blocks of 16 registers into ReadEEPROM, which therefore needs at least
        /// 64 entries. Block i (1 to 4) fills indexes (i-1)*16 to (i-1)*16+15; for example, block
        /// 3, register 5 lands at index 37. Returns false if any block's reply is not esRD_DONE or
        /// the board is lost, but the remaining blocks are still attempted after a failed one.
        /// </summary>
        public bool DLxR_Read(tReg[] ReadEEPROM)
        {
            // The family must contain DLH, DLL or DLC as a substring. The early return happens
            // only when the warning dialog returns OK.
            if (!DeviceRec["Family"].ToString().Contains(@"DLH") &&
                !DeviceRec["Family"].ToString().Contains(@"DLL")&&
                !DeviceRec["Family"].ToString().Contains(@"DLC")
                )
                {
                if (DialogResult.OK == MessageBox.Show("Only DLH/R, DLL/R, and DLC can be read.", "Note:", MessageBoxButtons.OK, MessageBoxIcon.Warning))
                {
                    return false;
                }
            }

            // Both buttons are disabled while the method runs, and btnOnOff is enabled again after
            // each block that gets a reply attempt.
            btnOnOff.Enabled = false;
            btnStartStopReading.Enabled = false;
            bool bAllRead = true;
 
            try
            {
                // A fresh local report for each call, so the EEPROM commands never touch the
                // shared gOutReport used by the power command.
                cEvalOutReport OutReport = new cEvalOutReport();
               // Set the reportID to zero. This code doesn't use numbered reports. 
                OutReport.ui8ReportID = 0;

                for (int i = 1; i < 5; i++)
                {
                    // Clear the report buffer.
                    gInReport.Clear();
                    //Send the report. 
                    OutReport.tCmdCommand = tCOMMANDS.CMD_RD_EEPROM;
                    // ui8Param carries the block number, from 1 to 4.
                    OutReport.ui8Param = (byte)i;

                    //Get an input report, if available.
                    if (MyHid.Capabilities.InputReportByteLength > 0)
                    {

                        StartTime = System.DateTime.Now;
                        SendCommand(OutReport.RawBuf);
                        // Waits 1.5 s per block before reading the reply, so a full read takes at
                        // least 6.2 s: 4 blocks times 1550 ms.
                        System.Threading.Thread.Sleep(1500);
                        ReadResponse(gInReport.RawBuf);
                        System.Threading.Thread.Sleep(50);

                        if (gInReport.evalState == teCmdState.esRD_DONE)
                        {
                            // Each reply carries 16 registers, copied in order from EEPROM(0) to
                            // EEPROM(15).
                            for (int n = 0; n < 16; n++)
                                ReadEEPROM[((i-1) * 16) + n] = gInReport.EEPROM(n);
                        }
                        else
                        {
                            bAllRead = false;
                            MessageBox.Show("EEPROM Read FAILED.\n", "Error:", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                        btnOnOff.Enabled = true;
                    }
                }

            }
            catch (ObjectDisposedException)
            {
                bAllRead = false;
                MessageBox.Show("Communication with Eval board failed. \nUnplug board, reconnect, and try again.", " Communication Error:");
                CloseCommunications();
                lblConn.Text = "Not Connected";
                lblConn.ForeColor = System.Drawing.Color.Maroon;
            }
            catch (Exception exc)
            {
                DisplayException(this.Name, exc);
                throw;
            }

                    // Clear the report buffer.
                    gInReport.Clear();

            // True only when every block was read.
            return bAllRead;
        }

        /// <summary>
        /// Writes ReadEEPROM back in the same four 16-register blocks, with the same indexing as
        /// DLxR_Read, so an array that has been read can be edited and written straight back. Each
        /// block's outcome is judged only by an esWR_DONE reply and reported by message box. The
        /// method returns true whenever it finishes without rethrowing, including after the board
        /// is lost.
        /// </summary>
        public bool DLxR_Write(tReg[] ReadEEPROM)
        {
            if (!DeviceRec["Family"].ToString().Contains(@"DLH") &&
                !DeviceRec["Family"].ToString().Contains(@"DLL") &&
                !DeviceRec["Family"].ToString().Contains(@"DLC")
                )
            {
                if (DialogResult.OK == MessageBox.Show("Only DLH/R, DLL/R, and DLC can be read.", "Note:", MessageBoxButtons.OK, MessageBoxIcon.Warning))
                {
                    return false;
                }
            }

            btnOnOff.Enabled = false;
            btnStartStopReading.Enabled = false;

            try
            {
                cEvalOutReport OutReport = new cEvalOutReport();
                // Set the reportID to zero. This code doesn't use numbered reports. 
                OutReport.ui8ReportID = 0;

                for (int i = 1; i < 5; i++)
                {
                    // Clear the report buffer.
                    gInReport.Clear();
                    //Send the report. 
                    OutReport.tCmdCommand = tCOMMANDS.CMD_WR_EEPROM;
                    OutReport.ui8Param = (byte)i;
                    for (int n = 0; n < 16; n++)
                    {
                        // Each register takes two bytes in the report, high byte first. Register n
                        // sits at EEPROMoffset + 2n and EEPROMoffset + 2n + 1, so register 3 fills
                        // offsets EEPROMoffset+6 and EEPROMoffset+7.
                        OutReport.RawBuf[OutReport.EEPROMoffset + n * 2] = ReadEEPROM[((i-1) * 16) + n].ui8EH;
                        OutReport.RawBuf[OutReport.EEPROMoffset + n * 2 + 1] = ReadEEPROM[((i-1) * 16) + n].ui8EL;
                    }
                    //Get an input report, if available.
                    if (MyHid.Capabilities.InputReportByteLength > 0)
                    {
                        StartTime = System.DateTime.Now;
                        SendCommand(OutReport.RawBuf);
                        // Allows 600 ms for the board to report the write before the first check.
                        System.Threading.Thread.Sleep(600);
                        ReadResponse(gInReport.RawBuf);
                        System.Threading.Thread.Sleep(50);


                        if (teCmdState.esWR_DONE == gInReport.evalState)
                        {
                            // GOOD!
                        }
                        else
                        {
                            // If the first reply is not esWR_DONE, the state is queried once more
                            // with CMD_GET_STATE and read 500 ms later. That second reply alone
                            // decides whether the failure message appears. The next block sets
                            // CMD_WR_EEPROM again, so the changed command does not carry over.
                            OutReport.tCmdCommand = tCOMMANDS.CMD_GET_STATE;
                            OutReport.ui8Param = (byte)i;
                            SendCommand(OutReport.RawBuf);
                            System.Threading.Thread.Sleep(500);
                            ReadResponse(gInReport.RawBuf);
                            System.Threading.Thread.Sleep(50);
                        }
                        if (!(teCmdState.esWR_DONE == gInReport.evalState))
                        {
                            MessageBox.Show("EEPROM Write FAILED.\n", "Error:", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                        btnOnOff.Enabled = true;
                    }
                }

            }
            catch (ObjectDisposedException)
            {
                MessageBox.Show("Communication with Eval board failed. \nUnplug board, reconnect, and try again.", " Communication Error:");
                CloseCommunications();
                lblConn.Text = "Not Connected";
                lblConn.ForeColor = System.Drawing.Color.Maroon;
            }
            catch (Exception exc)
            {
                DisplayException(this.Name, exc);
                throw;
            }

            // Clear the report buffer.
            gInReport.Clear();

            return true;
        }
        /// <summary>
        /// Writes a single register: adr selects it, and regH and regL are its high and low bytes,
        /// sent with CMD_WR_SINGLE and the unlock parameter. One reply, read 500 ms later, decides
        /// whether the failure message appears; unlike DLxR_Write, there is no follow-up state
        /// query. The method returns true unless the family check stops it first or an exception is
        /// rethrown.
        /// </summary>
        public bool DLxR_1Write(byte adr, byte regH, byte regL)
        {
            if (!DeviceRec["Family"].ToString().Contains(@"DLH") &&
                !DeviceRec["Family"].ToString().Contains(@"DLL") &&
                !DeviceRec["Family"].ToString().Contains(@"DLC")
                )
            {
                if (DialogResult.OK == MessageBox.Show("Only DLH/R, DLL/R, and DLC can be written.", "Note:", MessageBoxButtons.OK, MessageBoxIcon.Warning))
                {
                    return false;
                }
            }

            btnOnOff.Enabled = false;
            btnStartStopReading.Enabled = false;

            try
            {
                cEvalOutReport OutReport = new cEvalOutReport();
                // Set the reportID to zero. This code doesn't use numbered reports. 
                OutReport.ui8ReportID = 0;

                    // Clear the report buffer.
                    gInReport.Clear();
                    //Send the report. 
                    OutReport.ui8Param = 0x2A;  // Magic unlock code..
                    OutReport.tCmdCommand = tCOMMANDS.CMD_WR_SINGLE;
                    OutReport.ui8EE_WrAdr = adr;
                    OutReport.ui8EE_WrLSB = regL;
                    OutReport.ui8EE_WrMSB = regH;
                    //Get an input report, if available.
                    if (MyHid.Capabilities.InputReportByteLength > 0)
                    {
                        StartTime = System.DateTime.Now;
                        SendCommand(OutReport.RawBuf);
                        System.Threading.Thread.Sleep(500);
                        ReadResponse(gInReport.RawBuf);
                        System.Threading.Thread.Sleep(50);
                        if (!(gInReport.evalState == teCmdState.esWR_DONE))
                            MessageBox.Show("EEPROM Write FAILED.\n", "Error:", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        btnOnOff.Enabled = true;
                    }

            }
            catch (ObjectDisposedException)
            {
                MessageBox.Show("Communication with Eval board failed. \nUnplug board, reconnect, and try again.", " Communication Error:");
                CloseCommunications();
                lblConn.Text = "Not Connected";
                lblConn.ForeColor = System.Drawing.Color.Maroon;
            }
            catch (Exception exc)
            {
                DisplayException(this.Name, exc);
                throw;
            }

            // Clear the report buffer.
            gInReport.Clear();

            return true;
        }



    /// <summary>
    /// Runs a query against DevDefs2.csv in the application folder through the ODBC text driver and
    /// puts the rows in a table named csv. The caller supplies the text before and after the
    /// bracketed file name: sql_select "SELECT * FROM " with filter " WHERE Family='DLC'" gives
    /// SELECT * FROM [DevDefs2.csv] WHERE Family='DLC'. If either DevDefs2.csv or schema.ini is
    /// missing, the DataSet comes back with no tables and no message is shown.
    /// </summary>
    public DataSet LoadCSV(string sql_select, string filter)
        {
            DataSet ds = new DataSet();
            string PathStr = Application.StartupPath;
            // schema.ini is only checked for existence here. The text driver reads it from the
            // same Dbq folder.
            if ((File.Exists(PathStr + "\\DevDefs2.csv")))
            {
                if ((File.Exists(PathStr + "\\schema.ini")))
                {
                    try
                    {
                        string MyConString = "Driver={Microsoft Text Driver (*.txt; *.csv)};Dbq="
                            + PathStr
                                        + ";Extensions=asc,csv,tab,txt;Persist Security Info=False";
                        // The using block closes the connection even when Fill throws, and the
                        // caught error is then shown in a message box.
                        using (OdbcConnection con = new OdbcConnection(MyConString.Trim()))
                        {
                            con.Open();
                        // The brackets keep the dotted file name together as one table name.
                        sql_select = sql_select + @"[DevDefs2.csv]" + filter;
                        OdbcDataAdapter da = new OdbcDataAdapter(sql_select, con);
                        da.Fill(ds, "csv");
                        con.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Error - LoadCSV", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            return ds;
        }
        /// <summary>
        /// Maps the trimmed PinoutID of DeviceRec to a label string; for example, " 8 " trims to
        /// "8" and gives "31050D". Values outside "1" to "20", such as "08" or an empty cell, give
        /// the text "null" rather than a null reference, so callers must compare against that
        /// string.
        /// </summary>
        public string GetASIC()
        {
 
            string asic;
            asic = "null";
            string PinoutID = DeviceRec["PinoutID"].ToString().Trim();

            switch (PinoutID)
            {
                case "1":
                    asic = "31014";
                    break;
                case "2":
                    asic = "31014";
                    break;
                case "3":
                    asic = "31014";
                    break;
                case "4":
                    asic = "3224";
                    break;
                case "5":
                    asic = "3224";
                    break;
                case "6":
                    asic = "31050A";
                    break;
                case "7":
                    asic = "31050A";
                    break;
                case "8":
                    asic = "31050D";
                    break;
                case "9":
                    asic = "31050D";
                    break;
                case "10":
                    asic = "31050D";
                    break;
                case "11":
                    asic = "31050";
                    break;
                case "12":
                    asic = "31050";
                    break;
                case "13":
                    asic = "3018";
                    break;
                case "14":
                    asic = "3018";
                    break;
                case "15":
                    asic = "3018";
                    break;
                case "16":
                    asic = "3240D";
                    break;
                case "17":
                    asic = "3240D";
                    break;
                case "18":
                    asic = "3240A";
                    break;
                case "19":
                    asic = "31014";
                    break;
                case "20":
                    asic = "31014";
                    break;
                default:
                    asic = "null";
                    break;
            }
            // PinoutID 15 has one override: with the LD2-LD4-I2C pinout it returns 3224 instead of
            // 3018.
            if ("15" == PinoutID)
                if ("LD2-LD4-I2C" == DeviceRec["Pinout"].ToString().Trim())
                    asic = "3224";

            return asic;
        }

        /// <summary>
        /// Chooses an adapter string from the trimmed Family and Pinout using exact, case-sensitive
        /// comparisons. Families other than ELVX, AABP and DLC, and DLC with any pinout other than
        /// LD2-LD4-I2C, return sInitVal, so callers see the --- placeholder rather than an empty
        /// string.
        /// </summary>
        public string GetAdapter()
        {
 
            string adapter;
            adapter = sInitVal;
            string Family = DeviceRec["Family"].ToString().Trim();
            string Pinout = DeviceRec["Pinout"].ToString().Trim();

            if (@"ELVX" == Family)
                adapter = "EK-02-ADPT02";
            else if (@"AABP" == Family)
                adapter = "EK-02-ADPT01";
            else if (@"DLC" == Family)
                {
                if ("LD2-LD4-I2C" == Pinout)
                    adapter = "EK-02-ADPT03";
            }
   
            return adapter;
        }
       
    }
}
