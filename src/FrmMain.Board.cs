/*
 * Sets up the main form and keeps its link to the USB HID board. At load it builds the timers,
 * pixel fonts, LED images and the sensor family list, tries once to open the board, and then
 * starts a one-second poll. The poll opens a board that has appeared. When the open device path
 * drops out of the device list, the poll closes the streams and resets the display. Timer handlers
 * run on the form's thread, and MyMarshalToForm posts named actions to that thread.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace GenericHid
{
    partial class FrmMain
    {
        private void FrmMain_Load(object sender, EventArgs e)
        {
            FrmMy = this;
            // One-shot watchdog: with AutoReset false it fires once, five seconds after each
            // StartReadTimer, unless StopReadTimer cancels it first.
            tmrReadTimeout = NewTimer(5000, ReadTimeout);
            tmrReadTimeout.AutoReset = false;
            // Every 200 ms while running; CloseCommunications stops it.
            tmrContinuousDataCollect = NewTimer(200, ReadNOMOnce);
            tmrCheckUSBConn = NewTimer(1000, CheckUSBConn);
            acbk = new AsyncCallback(GetInputReportData);

            // Pixel units fix these at 40, 60 and 80 pixels, independent of the label font's point
            // size.
            Font40 = new Font(lblP.Font.FontFamily, 40, GraphicsUnit.Pixel);
            Font60 = new Font(lblP.Font.FontFamily, 60, GraphicsUnit.Pixel);
            Font80 = new Font(lblP.Font.FontFamily, 80, GraphicsUnit.Pixel);
            // The streams stay in fields because Image.FromStream needs its stream open for as
            // long as the image is used.
            LEDonStream = GetType().Assembly.GetManifestResourceStream("HIDEval.LEDOn.png");
            LEDoffStream = GetType().Assembly.GetManifestResourceStream("HIDEval.LEDOff.png");
            LEDOn = Image.FromStream(LEDonStream);
            LEDOff = Image.FromStream(LEDoffStream);
            DLLRform = new ProgForm(this);

            lblAppVer.Text = "Version " + Application.ProductVersion + SVNver;
            // The placeholder sits at index 0, so family names start at index 1.
            cbxFamily.Items.Add("<Select Family>");
            // If no table named csv comes back, dtMaster stays unset and the list keeps only the
            // placeholder.
            DataSet ds = LoadCSV("SELECT * FROM ", "");
            if (ds.Tables.Contains("csv"))
            {
                dtMaster = ds.Tables["csv"];
                // ToTable(true, ...) keeps distinct Family values in first-seen order: rows A, B,
                // A give A, B.
                foreach (DataRow row in dtMaster.DefaultView.ToTable(true, "Family").Rows)
                    cbxFamily.Items.Add(row["Family"].ToString());
                lblDBRev.Text = "DevDefs2.csv: " + dtMaster.Rows.Count + " rows";
            }
            // Moving from -1 to 0 raises SelectedIndexChanged, so the family handler runs once
            // here.
            cbxFamily.SelectedIndex = 0;

            // The display is reset before FindTheHid, so a board found now can switch the UI to
            // connected.
            InitializeDisplay();
            FindTheHid();
            tmrCheckUSBConn.Start();
        }

        /// <summary>A timer that runs its handler on this form's thread and goes with the form.</summary>
        private System.Timers.Timer NewTimer(double interval, System.Timers.ElapsedEventHandler handler)
        {
            // A new timer is created stopped. SynchronizingObject marshals Elapsed onto the form's
            // thread, and adding it to components disposes it with the form.
            System.Timers.Timer timer = new System.Timers.Timer(interval);
            timer.SynchronizingObject = this;
            timer.Elapsed += handler;
            components.Add(timer);
            return timer;
        }

        /// <summary>
        /// Finds the board by csVID/csPID, opens it, reads its firmware version and shows it as
        /// connected. Returns false when no board is found.
        /// </summary>
        private bool FindTheHid()
        {
            // Only the first matching path is opened; any other boards are ignored.
            string[] devicePathNames = MyDeviceManagement.FindDevices(csVID, csPID);
            if (devicePathNames.Length == 0)
                return false;

            myDevicePathName = devicePathNames[0];
            hidHandle = MyHid.OpenDevice(myDevicePathName);
            // myDeviceDetected stays false, so the next poll tries again.
            if (hidHandle.IsInvalid)
                return false;
            // Opened asynchronous, with the buffer sized to one input report.
            fileStreamDeviceData = new FileStream(hidHandle, FileAccess.Read, MyHid.Capabilities.InputReportByteLength, true);
            myDeviceDetected = true;

            // Flushing first means the read below gets the reply to this command, not a report
            // already waiting in the queue.
            MyHid.FlushQueue(hidHandle);
            gInReport.Clear();
            gOutReport.tCmdCommand = tCOMMANDS.CMD_GET_STATE;
            SendCommand(gOutReport.RawBuf);
            ReadResponse(gInReport.RawBuf);
            Thread.Sleep(100);
            gsEVMver = gInReport.EVMver.ToString();
            // A version mismatch only warns; the connection continues.
            if (gInReport.EVMver != USB_EVM_VER)
                MessageBox.Show("Evaluation board firmware version " + gsEVMver + "; this program expects version "
                    + USB_EVM_VER + ".", "Firmware Version:", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            UIToConnected();
            btnOnOff.Enabled = true;
            return true;
        }

        /// <summary>Finds a board that was plugged in, or notices that the open one is gone.</summary>
        private void CheckUSBConn(object sender, EventArgs e)
        {
            if (!myDeviceDetected)
                FindTheHid();
            else if (Array.IndexOf(MyDeviceManagement.FindDevices(csVID, csPID), myDevicePathName) < 0)
            {
                CloseCommunications();
                UIToDiscon();
                UIToReconnect();
            }
        }

        private void CloseCommunications()
        {
            // Reads and the collect timer stop first; the stream is then closed before the handle
            // it was built on.
            gDoReads = false;
            tmrContinuousDataCollect.Stop();
            if (fileStreamDeviceData != null)
                fileStreamDeviceData.Close();
            if (hidHandle != null)
                hidHandle.Close();
            myDeviceDetected = false;
        }

        /// <summary>Shows the board as not connected: only the connection group is live.</summary>
        private void InitializeDisplay()
        {
            lblConn.Text = "Not Connected";
            lblConn.ForeColor = Color.Maroon;
            gbxDevice.Enabled = false;
            gbxOutScale.Enabled = false;
            gbxPower.Enabled = false;
            gbxI2Ccfg.Enabled = false;
            pnlReading.Visible = false;
            lblLED.Image = LEDOff;
            btnOnOff.Text = "Turn On";
            btnStartStopReading.Text = sStartReading;
            lblP.Text = sInitVal;
            lblT.Text = sInitVal;
        }

        private void btnOnOff_Click(object sender, EventArgs e)
        {
            btnOnOff.Enabled = false;
            OnOffBtn_Processing();
            // If the first pass leaves the state at esVSFault, the same processing runs once more.
            if (gAppState == teAppState.esVSFault)
                OnOffBtn_Processing();
        }

        /// <summary>
        /// Runs a form action for the read thread. It only posts the action, so the read thread
        /// never waits for the form's thread, which may be sleeping in a polling loop.
        /// </summary>
        private void MyMarshalToForm(string action, string textToDisplay)
        {
            // BeginInvoke needs a window handle, so requests made before the handle exists or
            // after it is gone are dropped.
            if (IsHandleCreated)
                BeginInvoke(new Action<string, string>(AccessForm), action, textToDisplay);
        }

        private void AccessForm(string action, string formText)
        {
            // An unknown action string does nothing; formText is used only by AddItemToListBox.
            switch (action)
            {
                case "StartReadTimer":
                    tmrReadTimeout.Start();
                    break;
                case "StopReadTimer":
                    tmrReadTimeout.Stop();
                    break;
                case "AddItemToListBox":
                    lstResults.Items.Add(formText);
                    ScrollToBottomOfListBox();
                    break;
                case "CloseDataFile":
                    CloseDataFile();
                    break;
            }
        }

        private void ReadTimeout(object sender, EventArgs e)
        {
            // Called directly rather than posted, because this timer already runs on the form's
            // thread.
            AccessForm("AddItemToListBox", "The attempt to read a report timed out.");
        }

        private void ScrollToBottomOfListBox()
        {
            // On an empty list, Count - 1 would be -1, so the scroll is skipped.
            if (lstResults.Items.Count > 0)
                lstResults.TopIndex = lstResults.Items.Count - 1;
        }

        /// <summary>Ends the capture and closes the log file, as Stop Saving does.</summary>
        private void CloseDataFile()
        {
            // Runs only while the button shows sSaving, and reuses its click handler to end the
            // capture.
            if (btnSaveData.Text == sSaving)
                btnSaveData_Click(btnSaveData, EventArgs.Empty);
        }

        private void DisplayException(string moduleName, Exception e)
        {
            MessageBox.Show(e.Message, "Error in " + moduleName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>Lot text from two EEPROM registers of the last report, in hex.</summary>
        private string DLzz_LotID(int iFirstReg, int iSecondReg)
        {
            // X4 pads each register to four hex digits: 0x12 and 0xAB give "Lot 001200AB".
            return "Lot " + gInReport.EEPROM(iFirstReg).ui16.ToString("X4") + gInReport.EEPROM(iSecondReg).ui16.ToString("X4");
        }
    }
}
