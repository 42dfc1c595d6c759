/*
 * Drives a USB HID evaluation board that reads a pressure and temperature sensor, and keeps the
 * form's controls in step with the board's state. Commands go out through SendCommand as output
 * reports. ReadResponse only begins an asynchronous read; GetInputReportData has the AsyncCallback
 * shape, and it ends the read and re-arms the next one while the board is streaming. The handlers
 * share gOutReport, gInReport, gAppState, gDoReads, transferInProgress, swLogData, bSaving and
 * DeviceRec. Each exchange is a fixed send, sleep, read, sleep sequence, and evalState is only
 * trusted after the sleep. The combo-box handlers filter dtMaster in cascade: family, then
 * interface/package, then device.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Data;
using System.Text.RegularExpressions;
using Microsoft.Win32.SafeHandles;
using System.Diagnostics;

namespace GenericHid
{
	internal partial class FrmMain : Form
	{
		/// <summary>
		/// Toggles continuous reading. The board's state is queried first. If gAppState is esDUTOn
		/// and the board is idle, the start path runs. If gAppState is esReading and the board
		/// reports NOM_READING, the stop path runs. Any other gAppState also falls into the stop
		/// path.
		/// </summary>
		private void btnStartStopReading_click(System.Object sender, System.EventArgs e)
		{
			// Counts 20 ms polls in the wait loops below, which also drive the resend and give-up
			// thresholds.
			int retries = 0;

			// Disabled for the whole exchange so a second click cannot interleave commands; the
			// start, stop and timeout paths re-enable it.
			btnStartStopReading.Enabled = false;
			gOutReport.ui8ReportID = 0;
			gInReport.Clear();

			// The reply lands in gInReport.RawBuf asynchronously, so the sleeps that follow give
			// the completion time to update evalState before it is tested.
			gOutReport.tCmdCommand = tCOMMANDS.CMD_GET_STATE;
			SendCommand(gOutReport.RawBuf);
			Thread.Sleep(20);                      // Wait...
			ReadResponse(gInReport.RawBuf);
			Thread.Sleep(100);					   // Wait...

			if (gAppState == teAppState.esDUTOn)
			{
				if (gInReport.evalState == teCmdState.esIdle)
				{
					lblConn.Text = "Connected";
				}
				else
				{
					// A board that is on but not idle is forced idle. The click then ends in the
					// DUTOn UI without starting, so a further click is needed to begin reading.
					gOutReport.tCmdCommand = tCOMMANDS.CMD_SET_IDLE;
					SendCommand(gOutReport.RawBuf);
					Thread.Sleep(20);                      // Wait...
					ReadResponse(gInReport.RawBuf);
					Thread.Sleep(120);					   // Wait...
					if (!(gInReport.evalState == teCmdState.esIdle))
						lblConn.Text = "BAD STATE: Reconnect Board.";
					else
						lblConn.Text = "Connected";

					UIToDUTOn();
					return;
				}
			}
			else if (gAppState == teAppState.esReading)
			{
				// While reading, only NOM_READING lets the click go on to the stop path; any other
				// board state just restores the DUTOn UI.
				switch (gInReport.evalState)
				{
					case teCmdState.esNOM_READING:
						lblConn.Text = "Connected";
						break;

					default:
						UIToDUTOn();
						return;
					}      // switch(evalState)
			}
			
			if (gAppState == teAppState.esDUTOn)
			{
				UInt32 ui32Interval;

				// The header is written here when Save was armed before reading started
				// (btnSaveData.Text was set to sSaving).
				if (btnSaveData.Text == sSaving)
				{
					// Interval in ms from three controls, e.g. 1 min, 2 s, 500 ms gives 60000 +
					// 2000 + 500 = 62500.
					UInt32 i32msInterval = (Convert.ToUInt32(nudIntvMin.Value) * 60000);
					i32msInterval = i32msInterval + (Convert.ToUInt32(nudIntvSec.Value) * 1000);
					i32msInterval = i32msInterval + (Convert.ToUInt32(nudIntvMsec.Value));
					swLogData.WriteLine("------> Starting capture: {0} {1}", DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString());
					swLogData.WriteLine("P Units: {0}, T Units: {1}; Average of {2} points", gsUnits, lblTunits.Text, nudAvgNum.Value.ToString());
					if (bUsesZSC)
						swLogData.WriteLine("Status: 0 = No Error, 2 = Stale data, 3 = Fault");

					if (rbn2x.Checked) swLogData.WriteLine("Data readings are oversampled / averaged 2X in sensor.");
					if (rbn4x.Checked) swLogData.WriteLine("Data readings are oversampled / averaged 4X in sensor.");
					if (rbn8x.Checked) swLogData.WriteLine("Data readings are oversampled / averaged 8X in sensor.");
					if (rbn16x.Checked) swLogData.WriteLine("Data readings are oversampled / averaged 16X in sensor.");

					if (rbnTimed.Checked)
						swLogData.WriteLine("Sample interval: {0} msec", i32msInterval.ToString());
					else
						swLogData.WriteLine("Sampled synchronously to device data update:");

					swLogData.WriteLine("Time (s); Sample #;  Pressure; Temperature; Points in Report; Status");

					// From here on, each processed report may be logged and ReadNOMOnce flushes
					// the writer each tick.
					bSaving = true;
				}
				
				UIToReading();
				
				// The 200 ms timer only refreshes the display; the board paces the actual samples.
				tmrContinuousDataCollect.Interval = 200;
				btnStartStopReading.Enabled = false;
				gOutReport.tCmdCommand = tCOMMANDS.CMD_RD_XNOM;

				// Recomputed for the command itself, because sleep mode and the timed-mode minimum
				// below may change it.
				ui32Interval = (Convert.ToUInt32(nudIntvMin.Value) * 60000);
				ui32Interval = ui32Interval + (Convert.ToUInt32(nudIntvSec.Value) * 1000);
				ui32Interval = ui32Interval + (Convert.ToUInt32(nudIntvMsec.Value));

				// Sleep mode sends 0. Timed mode with a zero interval is raised to 20 ms, and the
				// control is updated so the UI matches what is sent.
				if (rbnSleep.Checked)
					ui32Interval = 0;

				if (rbnTimed.Checked && ui32Interval == 0)
				{
					ui32Interval = 20;
					nudIntvMsec.Value = 20;
				}

				// Split big-endian into four bytes, e.g. 62500 = 0x0000F424 gives MSB 0x00, B3
				// 0x00, B2 0xF4, LSB 0x24.
				gOutReport.ui8IntervalMSB = (Byte)((ui32Interval >> 24) & 0xFF);
				gOutReport.ui8IntervalB3 = (Byte)((ui32Interval >> 16) & 0xFF);
				gOutReport.ui8IntervalB2 = (Byte)((ui32Interval >> 8) & 0xFF);
				gOutReport.ui8IntervalLSB = (Byte)((ui32Interval) & 0xFF);

				gOutReport.ui8OverSampCmd = GetOversampleCmd();
				// Reuses the I2C address the board reported in the last input report.
				gOutReport.ui8I2CAdr = this.gInReport.I2Cadr;

				// ui8Param selects the mode: 1 timed, 4 timed when ComCfg is SLEEP_CFG, 2 sync, 3 sleep.
				// If no mode button is checked, the previous value is kept.
				if (rbnTimed.Checked)
				{
					if(gInReport.ComCfg == SLEEP_CFG)
						gOutReport.ui8Param = 4;
					else
						gOutReport.ui8Param = 1;
				}
				else if (rbnSync.Checked)
					gOutReport.ui8Param = 2;
				 else if (rbnSleep.Checked)
					gOutReport.ui8Param = 3;

				// Number of data bytes the board should read from the device, taken from the
				// selected device row; a non-numeric or over-255 value makes Convert.ToByte throw.
				gOutReport.ui8DeviceBytes = Convert.ToByte(DeviceRec["RdBytes"].ToString());

				// Start time and wake-up time are reset together, and blFirstRead is set, so
				// elapsed-time stamps restart for this capture.
				StartTime = DateTime.Now;
				LastWakeup = StartTime;
				blFirstRead = true;

				// Cleared before sending so a stale NOM_READING cannot satisfy the wait loop
				// below.
				gInReport.Clear();
				SendCommand(gOutReport.RawBuf);                 // Send Start command to eval.
				Thread.Sleep(30);								// Wait for eval to process command.
				// Must be set before the first read so GetInputReportData re-arms the next read
				// once this one completes.
				gDoReads = true;								// Make ISR go.
				ReadResponse(gInReport.RawBuf);					// ISR process will see the result.
				Thread.Sleep(20);
				retries = 0;
				// Polls up to 20 times at 20 ms. Polls 21 to 40 each resend the command, flush and
				// wait 120 ms. At poll 41 it gives up and restores the DUTOn UI.
				while (gInReport.evalState != teCmdState.esNOM_READING)
				{
					Thread.Sleep(20);
					// Starting a second BeginRead while one is pending would compete with it for
					// the reply.
					if (!transferInProgress)					// A read still pending will take the reply.
						ReadResponse(gInReport.RawBuf);
					retries++;
					if (retries > 20 && retries < 41)
					{
						SendCommand(gOutReport.RawBuf);
						MyHid.FlushQueue(hidHandle);
						gInReport.Clear();
						Thread.Sleep(120);		// Wait for eval to process command.
					}
					else if (retries > 40)
					{
						btnStartStopReading.Enabled = true;
						UIToDUTOn();
						return;
					}
				}
				
				btnStartStopReading.Enabled = true;
				// The display timer starts only after the board has confirmed it is streaming.
				tmrContinuousDataCollect.Start();
			}
			else
			{
				btnStartStopReading.Enabled = false;
				// Clearing gDoReads stops the callback from re-arming. The sleep lets any pending
				// completion finish before the queue is flushed.
				tmrContinuousDataCollect.Stop();                // No nore readings due from eval.
				gDoReads = false;								// Stop ISR.
				Thread.Sleep(30);                               // Wait...
				MyHid.FlushQueue(hidHandle);				// Flush old lingering times.
				gInReport.Clear();
				gOutReport.tCmdCommand = tCOMMANDS.CMD_SET_IDLE;
				// The other interval bytes keep whatever the last start command put in gOutReport.
				gOutReport.ui8IntervalLSB = 99;					// Here, lsb used for additional config.
				SendCommand(gOutReport.RawBuf);					// Send Stop command to eval.
				Thread.Sleep(20);
				ReadResponse(gInReport.RawBuf);					// at some point, eval will see Set Idle.
				Thread.Sleep(220);
				retries = 0;
				// Same retry scheme as the start path, except every poll issues a read without
				// checking transferInProgress.
				while (gInReport.evalState != teCmdState.esIdle)
				{
					Thread.Sleep(20);
					ReadResponse(gInReport.RawBuf);
					retries++;
					if (retries > 20 && retries < 41)
					{
						SendCommand(gOutReport.RawBuf);
						MyHid.FlushQueue(hidHandle);
						gInReport.Clear();
						Thread.Sleep(120);		// Wait for eval to process command.
					}
					else if (retries > 40)
					{
						btnStartStopReading.Enabled = true;
						UIToDUTOn();
						return;
					}
				}
				MyHid.FlushQueue(hidHandle);
				Thread.Sleep(50);
				// The log file is closed only if saving was actually under way.
				if (bSaving)
					CloseDataFile();
				btnStartStopReading.Enabled = true;
				UIToDUTOn();
			}
			// Recorded only on paths that reach the end; every early return leaves gLastEKState
			// unchanged.
			gLastEKState = gInReport.evalState;
		}

		// ********************** End poll From Button Click ************************

		private Byte GetOversampleCmd()
		{
			// The oversampling factor itself is the command byte: 1, 2, 4, 8 or 16. If no option
			// is checked, the default is 1.
			if (rbnSingle.Checked) return 1;
			if (rbn2x.Checked) return 2;
			if (rbn4x.Checked) return 4;
			if (rbn8x.Checked) return 8;
			if (rbn16x.Checked) return 16;
			return 1;
		}


		private void btnChangeAdr_Click(object sender, EventArgs e)
		{
			// For these families, an address from 4 to 7 always ends the handler, because the
			// notice's only button is OK.
			if (DeviceRec["Family"].ToString().Contains("DLH") ||
				DeviceRec["Family"].ToString().Contains("DLL") ||
				DeviceRec["Family"].ToString().Contains("DLC"))
			{
				if (nudAddress.Value > 3 && nudAddress.Value < 8)
				{
					if (DialogResult.OK == MessageBox.Show("I2C Addresses 4, 5, 6, 7 are reserved.", "Note:",
						 MessageBoxButtons.OK, MessageBoxIcon.Exclamation))
						return;
				}
			}

			if (DialogResult.Cancel == MessageBox.Show("Are you sure you want to change the device I2C Address?",
					 "Please Confirm:", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
				return;

			btnOnOff.Enabled = false;
			btnStartStopReading.Enabled = false;

			try
			{
				// A separate report object is used so the start/stop settings held in gOutReport
				// are not disturbed.
				cEvalOutReport vOutReport = new cEvalOutReport();
				vOutReport.ui8ReportID = 0;
				gInReport.Clear();

				// The ASIC decides which field carries the new address. 31014 with cbxIF checked
				// overrides ui8Param afterwards.
				string asic = GetASIC();
				vOutReport.tCmdCommand = tCOMMANDS.CMD_SET_ADR;
				// These ASICs take the new address in ui8Param, and the others take it in
				// ui8I2CAdr. For 31014 with cbxIF checked, ui8Param is set to DLVX_IF_SWAP.
				if (( "3018" == asic) || ("3224" == asic) || ("3240D" == asic))
					vOutReport.ui8Param = (Byte)nudAddress.Value;
				else
					vOutReport.ui8I2CAdr = (Byte)nudAddress.Value;
					
				if (("31014" == asic) && (cbxIF.Checked))
					vOutReport.ui8Param = DLVX_IF_SWAP;

				// The long waits below are part of the address write; success is judged only by
				// evalState being esWR_DONE.
				if (MyHid.Capabilities.InputReportByteLength > 0)
				{
					// Get a report from the device.
					StartTime = DateTime.Now;
					SendCommand(vOutReport.RawBuf);
					gInReport.Clear();
					Thread.Sleep(900);       // Wait for eval to process command.
					ReadResponse(gInReport.RawBuf);
					Thread.Sleep(250);
					if (gInReport.evalState == teCmdState.esWR_DONE)
						{
						StopTime = DateTime.Now;
						if ((gInReport.evalState == teCmdState.esPwrOff) || (gInReport.evalState == teCmdState.esWR_DONE))
						{
							MessageBox.Show("Address Change succeeded.\n Power has been turned off.", "Change Complete:", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
							MessageBox.Show("Address Change Power Cycle failed.\n Disconnect and retry.", "Error:", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
						MessageBox.Show("Address Change FAILED.\n Power has been turned off.", "Error:", MessageBoxButtons.OK, MessageBoxIcon.Error);

					btnOnOff.Enabled = true;
					// Whatever the outcome, the UI goes to DUTOff, matching the messages that
					// report power has been turned off.
					UIToDUTOff();

				}     // If (MyHid.Capabilities.InputReportByteLength > 0)...
			}
			catch (ObjectDisposedException)
			{
				// A disposed stream means the board went away, so communications are closed and
				// the connection label is reset.
				MessageBox.Show("Communication with Eval board failed. \nUnplug board, reconnect, and try again.", " Communication Error:");
				CloseCommunications();
				lblConn.Text = "Not Connected";
				lblConn.ForeColor = System.Drawing.Color.Maroon;
			}
			catch (Exception ex)
			{
				DisplayException(Name, ex);
				throw;
			}
		}


		/// <summary>
		/// Timer-driven update of the displayed reading and the saved-point count.
		/// </summary>

		private void ReadNOMOnce(System.Object sender, System.EventArgs e)
		{
			// A tick already queued when the timer is stopped does nothing.
			if (!(tmrContinuousDataCollect.Enabled))
				return;                                             // Check for null calls.

			try
			{
				Color tempC;
				
				// Toggle the Heartbeat color for display
				tempC = Color.BlanchedAlmond;           // Keep original color if maybe missed a cycle...
				// Heartbeat: if gReadingIdx moved since the last tick, the label alternates
				// ControlDark and ActiveCaption; otherwise ControlDark and BlanchedAlmond. The
				// colour shows whether new data arrived.
				if (gReadingIdx != gLastReadingIdx)
					tempC = SystemColors.ActiveCaption;        // Otherwise make different for a bit.
				if (lblUpdate.BackColor == SystemColors.ControlDark) // And toggle the color during 
					lblUpdate.BackColor = tempC;                 // each reading.
				else
					lblUpdate.BackColor = SystemColors.ControlDark;

				gLastReadingIdx = gReadingIdx;                    // Update index for next time.
				lblUpdate.Refresh();

				// In continuous mode the board streams on its own; otherwise a single-read command
				// is sent on every tick.
				if (gOutReport.tCmdCommand != tCOMMANDS.CMD_RD_XNOM)
				{
					gOutReport.tCmdCommand = tCOMMANDS.CMD_RD_1NOM;
					SendCommand(gOutReport.RawBuf);
				}

				
				if (MyHid.Capabilities.InputReportByteLength > 0)
				{
					// Labels are updated only in continuous mode, from gLastP and gLastT, which
					// report processing keeps.
					if (gOutReport.tCmdCommand == tCOMMANDS.CMD_RD_XNOM)
					{
						if (gErrCount > 0)
						{
							lblReadStatus.Visible = true;

						}
						else
							lblReadStatus.Visible = false;

						lblP.Text = gLastP;
						lblT.Text = gLastT;

						if (bSaving)
						{
							// Flushed on every tick so saved data reaches disk roughly every 200
							// ms; this runs only while bSaving is true.
							swLogData.Flush();
							lblSavedCount.Text = "Saved: " + gi32SaveIdx.ToString() + " points";
						}
					}
				}
			}
			catch (Exception ex)
			{
				DisplayException(Name, ex);
				throw;
			}
		}

		//  ******************** The interrupt service routine (ISR)  ***********************

		private void GetInputReportData(IAsyncResult ar)
		{
			int retval = 0;

			try
			{
				// A stream that can no longer read counts as a zero-length result, which the test
				// below treats as a failed read.
				if (fileStreamDeviceData.CanRead)
					retval = fileStreamDeviceData.EndRead(ar);
				else
					retval = 0;
				MyMarshalToForm("StopReadTimer", "GetInputRepData");
				// Only a completed read of exactly 65 bytes is handed to ProcessReport; anything
				// else is reported to the list box through MyMarshalToForm.
				if (ar.IsCompleted && retval == 65)     // Just because the ISR got called doesn't mean we have a valid report. Check.
					ProcessReport(gInReport);
				else
				{
					MyMarshalToForm("AddItemToListBox", "The attempt to read an Input report has failed.");
					Debug.Write("The attempt to read an Input report has failed");
				}
				// Cleared before any re-arm so the start loop's polls know no read is pending.
				transferInProgress = false;
				// Reads chain only while gDoReads is set, no error is recorded and the board still
				// reports NOM_READING. This is what keeps streaming going and what lets the stop
				// path end it.
				if (gDoReads && !(gAppState == teAppState.esError))
				{
					if (gInReport.evalState == teCmdState.esNOM_READING && fileStreamDeviceData.CanRead)
					{
						// next read from device
						MyMarshalToForm("StartReadTimer", "GetInputRepData");
						gInReport.Clear();
						transferInProgress = true;
						// Each new read reuses gInReport.RawBuf, so the buffer is cleared before
						// the device fills it again.
						fileStreamDeviceData.BeginRead(gInReport.RawBuf, 0, gInReport.RawBuf.Length, acbk, gInReport);
					}
				}
			}
			catch (System.IO.IOException)
			{
				// Recording esError blocks any later re-arm; the form thread sees it through
				// gAppState.
				transferInProgress = false;
				MyMarshalToForm("StopReadTimer", "GetInputRepData");
				gAppState = teAppState.esError;
			}
			catch (System.ObjectDisposedException)
			{
				transferInProgress = false;
				MyMarshalToForm("StopReadTimer", "GetInputRepData");
				gAppState = teAppState.esError;
			}
			catch (IndexOutOfRangeException)
			{
			}
			catch (Exception ex)
			{
				DisplayException(this.Name, ex);
				throw;
			}
		}

		private void SendCommand(byte[] outputReport)
		{
			// The result only decides whether communications are closed; callers learn the outcome
			// through later reads.
			bool success = false;

			try
			{
				// An invalid handle disables both action buttons and closes communications instead
				// of sending.
				if (!hidHandle.IsInvalid)
				{
					if (MyHid.Capabilities.OutputReportByteLength > 0)
					{
						// The timeout timer runs only around the control transfer, which returns
						// when the send ends.
						tmrReadTimeout.Start();
						success = MyHid.SendOutputReportViaControlTransfer(hidHandle, outputReport);
						tmrReadTimeout.Stop();

						if (!success)
						{
							CloseCommunications();
						}
					}
					else
					{
						// The message is added only when no log writer exists.
						if (swLogData == null)
							lstResults.Items.Add("The HID doesn't have an Output report.");
					}
				}
				else
				{
					btnStartStopReading.Enabled = false;
					btnOnOff.Enabled = false;
					CloseCommunications();
				}
			}
			catch (System.IO.IOException)
			{
			}
			catch (System.ObjectDisposedException e)
			{
				// A disposed handle is only written to the console, and the caller goes on to its
				// read step.
				Console.WriteLine("Caught: {0}", e.Message);
			}
			catch (Exception ex)
			{
				DisplayException(this.Name, ex);
				throw;
			}
		}   // *** End SendCommand  ***

		//  ************************************** ReadResponse  ***********************************
		//			Receives HID reports from hardware after Output report is sent to it.		   //

		private void ReadResponse(byte[] bReportbuf)
		{
			// Returns as soon as the read is started; the data appears in the buffer later,
			// through the callback acbk.
			try
			{
				if (!hidHandle.IsInvalid)
				{
					if (MyHid.Capabilities.InputReportByteLength > 0)
					{
						// Set before BeginRead so a completion that arrives at once cannot be
						// overtaken by this assignment.
						transferInProgress = true;
						if (fileStreamDeviceData.CanRead)
						{
							fileStreamDeviceData.BeginRead(bReportbuf, 0, bReportbuf.Length, acbk, bReportbuf);
						}
						else
						{
							// A stream that cannot read ends communications instead of starting a
							// read.
							CloseCommunications();
							lstResults.Items.Add("The attempt to read a Cmd Response report has failed.");
						}
					}
					else
					{
						lstResults.Items.Add("The HID doesn't have an Input report.");
					}
				}
				else
				{
					lstResults.Items.Add("Invalid handle. The device is probably a system mouse or keyboard.");
				}
				ScrollToBottomOfListBox();
			}
			catch (Exception ex)
			{
				DisplayException(this.Name, ex);
				throw;
			}
		}

		//  ************************************ End ReadReponse  *********************************

		private void btnSetFilename_Click(object sender, EventArgs e)
		{
			// Choosing a file is what enables the Save button; the path itself is read back from
			// the dialog later.
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				lblLogFile.Text = saveFileDialog1.FileName;
				btnSaveData.Enabled = true;
				btnSaveData.BackColor = System.Drawing.Color.Wheat;
			}
		}

		private void btnSaveData_Click(object sender, EventArgs e)
		{
			// Splits on non-digit runs. "1000 points" gives "1000" first. Text that starts with a
			// non-digit gives an empty first part, so TryParse fails and gi32SaveNum becomes 0.
			string[] sResults = Regex.Split(cbxSavedPoints.Text, @"\D+");

			// The button text holds the toggle state: sSaveData means idle, and sSaving means
			// armed or saving.
			if (btnSaveData.Text == sSaveData)
				{
				btnSaveData.Text = sSaving;
				btnSetFilename.Enabled = false;
				btnSetFilename.BackColor = System.Drawing.SystemColors.Control;
				cbxSavedPoints.Enabled = false;
				gbxPunits.Enabled = false;
				gbxTunits.Enabled = false;

				UInt32 i32msInterval = (Convert.ToUInt32(nudIntvMin.Value) * 60000);
				i32msInterval = i32msInterval + (Convert.ToUInt32(nudIntvSec.Value) * 1000);
				i32msInterval = i32msInterval + (Convert.ToUInt32(nudIntvMsec.Value));

				// Builds the device and package line for the header, with the supply voltage
				// appended.
				string sDevPkg = cbxDeviceType.Text.Trim();
				sDevPkg = sDevPkg + " " + cbxPkg.Text.Trim();
				if (rbn3v3.Checked)
					sDevPkg = sDevPkg + " at " + rbn3v3.Text;
				else
					sDevPkg += " at 5V";

				gi32SaveIdx = 0;
				// Continuous stores a very large count instead of parsing the text.
				if (cbxSavedPoints.Text == "Continuous")
					gi32SaveNum = 999999999;
				else
					Int32.TryParse(sResults[0], out gi32SaveNum);	// ignore the warning

				try
				{
					// AppendText creates the file or adds to it, so earlier captures in the same
					// file are kept.
					swLogData =File.AppendText(saveFileDialog1.FileName);
					// While reading, the header is written now. In DUTOn, clicking Start writes it
					// through the start path's sSaving check. In other states the file is only
					// opened.
					if (gAppState == teAppState.esReading)
					{
						swLogData.WriteLine("------> Starting capture: {0}  {1}", DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString());
						swLogData.WriteLine("Device Type: " + sDevPkg);
						swLogData.WriteLine("P Units: {0}; T Units: {1}; Average of {2} points", gsUnits, lblTunits.Text, nudAvgNum.Value.ToString());
						if (bUsesZSC)
							swLogData.WriteLine("Status: 0 = No Error, 2 = Stale data, 3 = Fault");

						if (rbn2x.Checked) swLogData.WriteLine("Data readings are oversampled / averaged 2X in sensor.");
						if (rbn4x.Checked) swLogData.WriteLine("Data readings are oversampled / averaged 4X in sensor.");
						if (rbn8x.Checked) swLogData.WriteLine("Data readings are oversampled / averaged 8X in sensor.");
						if (rbn16x.Checked) swLogData.WriteLine("Data readings are oversampled / averaged 16X in sensor.");

						if (rbnTimed.Checked)
							swLogData.WriteLine("Sample interval: {0} msec", i32msInterval.ToString());
						else
							swLogData.WriteLine("Sampled synchronously to device data update.");

						swLogData.WriteLine("Time (s); Sample #;  Pressure; Temperature; Points in Report; Status");

						bSaving = true;
					}
					else
						if (gAppState == teAppState.esDUTOn)
					{
						// PerformClick runs the start handler synchronously, so saving begins
						// together with reading.
						btnStartStopReading.PerformClick();
					}
				}
				catch (System.IO.IOException)
				{
					// If a writer is still held open, it is reopened and a restart line is appended.
					// Otherwise (none yet, or closed by an earlier stop) the UI goes back to not-saving.
					if (swLogData != null && swLogData.BaseStream != null)
					{
						swLogData.Close();
						swLogData =File.AppendText(saveFileDialog1.FileName);
						swLogData.WriteLine("------> Restarting capture: {0}", DateTime.Now.ToLongTimeString());
					}
					else
					{
						MessageBox.Show("File is open in another program!", "Can't start saving:",
							  MessageBoxButtons.OK, MessageBoxIcon.Warning);
						btnSaveData.Text = sSaveData;
						btnSetFilename.Enabled = true;
						btnSetFilename.BackColor = System.Drawing.Color.Wheat;
						cbxSavedPoints.Enabled = true;
						gbxTunits.Enabled = true;
						gbxPunits.Enabled = true;

					}
				}
			}
			else
			{
				// Cleared first so ReadNOMOnce stops flushing before the writer is closed.
				bSaving = false;
				btnSaveData.Text = sSaveData;
				btnSaveData.BackColor = System.Drawing.Color.Wheat;

				if (swLogData != null)
				{
					// A closing marker separates captures in an appended file.
					swLogData.WriteLine("======= Ending Capture: {0} {1} =========", DateTime.Now.ToShortDateString(),
																							 DateTime.Now.ToLongTimeString());
					swLogData.Close();

					btnSaveData.Text = sSaveData;
					btnSetFilename.Enabled = true;
					btnSetFilename.BackColor = System.Drawing.Color.Wheat;
					cbxSavedPoints.Enabled = true;
					gbxTunits.Enabled = true;
					gbxPunits.Enabled = true;
				}
			}
		}

		private void rbnPinH2O_CheckedChanged(object sender, EventArgs e)
		{

		}


		private void lblTunits_Click(object sender, EventArgs e)
		{

		}

		private void nudInterval_ValueChanged(object sender, EventArgs e)
		{
			// Keeps the interval at least 1 ms when minutes and seconds are both zero: a value of
			// 0 becomes 1, and 1 stays 1.
			if( (nudIntvMin.Value == 0) && (nudIntvSec.Value == 0))
				if (nudIntvMsec.Value < 2)
					nudIntvMsec.Value = 1;
		}

		private void cbxFamily_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 acts as a placeholder: choosing it puts back the last real family.
			if (cbxFamily.SelectedIndex > 0)
			{
				if (lblConn.Text == "Connected")
					UIToConnected();
				// Both dependent lists are emptied, and their last-selection memory is reset to 0,
				// so nothing is left over from the old family.
				cbxDeviceType.DataSource = null;
				iLastDevSelected = 0;
				cbxDeviceType.Items.Clear();
				lblAdapter.Text = "";
				cbxPkg.DataSource = null;
				iLastPkgSelected = 0;
				cbxPkg.Items.Clear();
				lblAdapter.Text = "";

				DataView dv = dtMaster.DefaultView;
				// Rows named INT are the family's interface/package choices. Single quotes are
				// doubled for the DataView filter. The filter stays on dtMaster.DefaultView until
				// the next handler changes it.
				dv.RowFilter = "Family = '" + cbxFamily.Text.Replace("'", "''") + "' AND Name = 'INT'";
				dv.Sort = "ID ASC";
				dtPkg = dv.ToTable();

				cbxPkg.DataSource = dtPkg;
				cbxPkg.DisplayMember = "Interface";
				// Setting index 0 fires cbxPkg_SelectedIndexChanged, which keeps the placeholder
				// because iLastPkgSelected was just reset.
				cbxPkg.SelectedIndex = 0;
				cbxPkg.Enabled = true;
				iLastFamSelected = cbxFamily.SelectedIndex;
			}
			else if (cbxFamily.SelectedIndex == 0)
				cbxFamily.SelectedIndex = iLastFamSelected;

		}

		private void cbxPkg_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((cbxFamily.SelectedIndex > 0) && (cbxPkg.SelectedIndex > 0))
			{
				if (lblConn.Text == "Connected")
					UIToConnected();

				// Takes the first row with that interface; with no match, indexing the empty
				// result throws. DeviceRec holds this package row until a device is chosen.
				PkgRec = dtPkg.Select("Interface = '" + cbxPkg.Text.Replace("'", "''") + "'")[0];
				DeviceRec = PkgRec;

				int iPinout = Convert.ToInt32(PkgRec["PinoutID"].ToString());
				string sPinout = PkgRec["Pinout"].ToString();

				cbxDeviceType.DataSource = null;
				iLastDevSelected = 0;
				cbxDeviceType.Items.Clear();
				lblAdapter.Text = "";

				DataView dv = dtMaster.DefaultView;
				// Devices are the family's non-INT rows that share the package's Pinout.
				dv.RowFilter = "Family = '" + cbxFamily.Text.Replace("'", "''") + "' AND Name <> 'INT' and Pinout = '" + sPinout.Replace("'", "''") + "'";
				dv.Sort = "ID ASC";
				dtDevices = dv.ToTable();

				cbxDeviceType.DataSource = dtDevices;
				cbxDeviceType.DisplayMember = "Name";
				// Going through -1 forces the change event even when the index was already 0, so
				// the device fields are refreshed.
				cbxDeviceType.SelectedIndex = -1;
				cbxDeviceType.SelectedIndex = 0;
				gbxOutScale.Enabled = false;
				
				// bUsesZSC adds the status-code legend to log headers.
				if ("31014" == GetASIC())
					bUsesZSC = true;
				else
					bUsesZSC = false;

				// Show or hide Sensor Oversampling Options
				gbxOversampling.Hide();
				// Only these ASICs offer oversampling, and selecting the package resets it to
				// single.
				if (("3018" == GetASIC()) || ("3224" == GetASIC()) || ("3240D" == GetASIC()))
				{
					rbnSingle.Checked = true;
					gbxOversampling.Show();
				}

				// Check for Sync reading capability
				rbnSync.Enabled = false;
				// Sync reading is offered only for these pinout IDs.
				if ((iPinout==2) || (iPinout==4) || (iPinout==5) || (iPinout==14) || (iPinout==15))
				{
					rbnSync.Enabled = true;
				}

				// For 31050 the temperature column shows an analog value as a percentage. The
				// false-then-true assignments force CheckedChanged to fire.
				if ("31050" == GetASIC())
				{
					lblTcaption.Text = sVolts;
					gbxTunits.Text = "Analog Pressure Units:";
					rbnTdegc.Text = sPctVs;
					lblTunits.Text = sPctVs;
					rbnTdegc.Checked = false;
					rbnTdegc.Checked = true;
					rbnTcounts.Visible = false;
				}
				else
				{
					lblTcaption.Text = sTemp;
					gbxTunits.Text = "TEMPERATURE UNITS:";
					rbnTdegc.Text = sDegC;
					lblTunits.Text = sDegC;
					rbnTdegc.Checked = false;
					rbnTdegc.Checked = true;
					rbnTcounts.Visible = true;
				}

				iLastPkgSelected = cbxPkg.SelectedIndex;
			}
			else if (cbxPkg.SelectedIndex == 0)
				cbxPkg.SelectedIndex = iLastPkgSelected;

		}


		private void cbxDeviceType_SelectedIndexChanged(object sender, EventArgs e)
		{

			string sAdapter = " -- ";

			if (cbxDeviceType.SelectedIndex > 0)
			{
				// The else binds to the inner if, so UIToDiscon runs only when the state is USBCon
				// or DUTOff and the label is not Connected.
				if ((gAppState == teAppState.esUSBCon) || (gAppState == teAppState.esDUTOff))
					if (lblConn.Text == "Connected")
						UIToConnected();
				else
						UIToDiscon();

				iLastDevSelected = cbxDeviceType.SelectedIndex;
				DeviceRec = dtDevices.Select("Name = '" + cbxDeviceType.Text.Replace("'", "''") + "'")[0];
				// If the units text is not in the list, IndexOf gives -1 and the selection is
				// cleared.
				cbxPUnits.SelectedIndex = cbxPUnits.Items.IndexOf(DeviceRec["Units"]);

				rbnDevCounts.Checked = true;
				lblMaxUnits.Text = DeviceRec["Units"].ToString();
				lblMinUnits.Text = lblMaxUnits.Text;
				tbxMaxcounts.Text = (Convert.ToInt32(DeviceRec["MaxCounts"].ToString())).ToString();
				tbxMincounts.Text = (Convert.ToInt32(DeviceRec["MinCounts"].ToString())).ToString();
				tbxMaxP.Text = DeviceRec["MaxP"].ToString();
				tbxMinP.Text = DeviceRec["MinP"].ToString();

				if (DeviceRec["ShowTemp"].ToString().Trim() == "Y")
					bShowTemp = true;
				else
					bShowTemp = false;

				gFSOCounts = Convert.ToInt32(DeviceRec["FSCounts"]);

				sAdapter = GetAdapter();
				lblAdapter.Text = "Use Adapter:\n" + sAdapter;
				lblAdapter.Visible = false;
				// The adapter note is shown only when GetAdapter returns something other than
				// sInitVal.
				if (sInitVal != sAdapter)
					lblAdapter.Visible = true;

				rbn3v3.Text = "3.0 V";
				rbn3v3.Enabled = false;
				rbn5v.Enabled = false;

				// Checked in order 5.0, 3.3, 3.0, and later matches win the check mark. For
				// example, Vs "3.3/5.0" enables both buttons and checks 3.3 V.
				if (DeviceRec["Vs"].ToString().Contains("5.0"))
				{
					rbn5v.Enabled = true;
					rbn5v.Checked = true;
				}

				if (DeviceRec["Vs"].ToString().Contains("3.3"))
				{
					rbn3v3.Enabled = true;
					rbn3v3.Checked = true;
					rbn3v3.Text = "3.3 V";
				}

				if (DeviceRec["Vs"].ToString().Contains("3.0"))
				{
					rbn3v3.Enabled = true;
					rbn3v3.Checked = true;
					rbn3v3.Text = "3.0 V";
				}

				// Analog devices can only be shown in percent, so the counts option is hidden.
				if("Analog" == DeviceRec["Interface"].ToString().Trim())
				{
					rbnDevpct.Checked = true;
					rbnDevCounts.Visible = false;
				}
				else
				{
					rbnDevCounts.Visible = true;
				}

				// Custom parts open the scaling entry and highlight the pressure limits. The
				// package list stays locked until tbxP_TextChanged accepts valid limits.
				if (DeviceRec["Name"].ToString().ToUpper().Contains("CUSTOM"))
				{
					if (lblConn.Text == "Connected")
						UIToConnected();
					gbxOutScale.Enabled = true;
					tbxMaxP.BackColor = Color.Goldenrod;
					tbxMinP.BackColor = Color.Goldenrod;
					tbxMaxcounts.BackColor = SystemColors.Window;
					tbxMincounts.BackColor = SystemColors.Window;
					
					cbxPUnits.Enabled = true;
					cbxPkg.Enabled = false;
				}
				else
				{
					tbxMaxP.BackColor = SystemColors.Control;
					tbxMinP.BackColor = SystemColors.Control;
					tbxMaxcounts.BackColor = SystemColors.Control;
					tbxMincounts.BackColor = SystemColors.Control;
					gbxOutScale.Enabled = false;
				}

				// Every new device selection leaves the board in the DUTOff UI.
				UIToDUTOff();
			}
			else if (cbxDeviceType.SelectedIndex == 0)
				cbxDeviceType.SelectedIndex = iLastDevSelected;
			
		}

		// --------- End Part Selection Events -----------------

		private void cbxPUnits_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Both limit captions follow the chosen pressure units.
			lblMaxUnits.Text = cbxPUnits.Text;
			lblMinUnits.Text = cbxPUnits.Text;
		}

		private void lblMinUnits_Click(object sender, EventArgs e)
		{

		}

		private void pnlReading_Paint(object sender, PaintEventArgs e)
		{

		}

		private void BtnDLLR_Click(object sender, EventArgs e)
		{
			// The button turns green only when the dialog closes with OK.
			DLLRform.ShowDialog();
			if (DLLRform.DialogResult == DialogResult.OK)
			{
				btnDLLR.BackColor = Color.DarkGreen;
			}
		}

		private void lblScaleDevMinUnits_Click(object sender, EventArgs e)
		{

		}

		private void tbxP_TextChanged(object sender, EventArgs e)
		{
			// Placeholder texts are skipped. Only when InitConversionUnits succeeds are the
			// highlights cleared and the package list unlocked.
			if ((tbxMinP.Text != sCustomval) && (tbxMaxP.Text != sCustomval))
				if ((tbxMinP.Text != sInitVal) && (tbxMaxP.Text != sInitVal))
					if(InitConversionUnits())
					{
						tbxMinP.BackColor = SystemColors.Window;
						tbxMaxP.BackColor = SystemColors.Window;
						cbxPkg.Enabled = true;
					}
		}

		private void tbxCounts_TextChanged(object sender, EventArgs e)
		{
			// The same checks on the pressure boxes decide whether a counts change is applied.
			if ((tbxMinP.Text != sCustomval) && (tbxMaxP.Text != sCustomval))
				if ((tbxMinP.Text != sInitVal) && (tbxMaxP.Text != sInitVal))
					if (InitConversionUnits())
					{
						tbxMinP.BackColor = SystemColors.Window;
						tbxMaxP.BackColor = SystemColors.Window;
						cbxPkg.Enabled = true;
					}
		}

	} // end class frmMain
}  // end  namespace GenericHid
