/*
 * Handles the display side of the main form. It turns the scale text boxes into count and pressure
 * spans, re-expresses them in the chosen display unit, decodes and averages incoming reading
 * reports into display and log strings, and moves the controls between connection states.
 * InitConversionUnits stores the spans both in the entry unit and in psi (gSpanCounts, gMinCounts,
 * gSpanPSI, gMinPSI). rbnPUnitsChanged converts the psi values into gSpanP and gMinP for the
 * selected unit, and ProcessReport maps averaged counts through those fields. Every UITo method
 * except UIToReconnect records a new gAppState, which the handlers here check to see whether a
 * reading is running.
 */
using System;
using System.Collections.Generic;      //List
using System.Windows.Forms;
using System.IO.Ports;
using System.Runtime.InteropServices;  //[DllImport...
using System.Text.RegularExpressions;  //Match, Regex
using System.Data;  //DataTable
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

namespace GenericHid
{
    partial class FrmMain : Form
    {
        /// <summary>
        /// Validates the four scale boxes, turning each bad one red, and returns false if any is
        /// bad or either span is zero; nothing global is changed in that case. On success it stores
        /// the count offset and span, the pressure offset and span in the entry unit, and both
        /// pressure values converted to psi.
        /// </summary>
        private bool InitConversionUnits ()
        {
            int i32MaxCounts;
            int i32MinCounts;
            double dmax;
            double dmin;
            double dscale = 1;
            double dMaxPct, dMinPct;
            bool blValidScale = false;
            bool blErrScale = false;

            // device counts

            blValidScale = Int32.TryParse(tbxMaxcounts.Text, out i32MaxCounts);
            if (blValidScale)
            {
                tbxMaxcounts.BackColor = System.Drawing.SystemColors.Window;
            }
            else
            {
                // An entry that is not a whole number is accepted only in percent mode, as a
                // percent of FSCounts rounded to the nearest count, e.g. "50.5" with FSCounts
                // 16383 gives 0.505 × 16383 = 8273.4, stored as 8273. A whole number such as "90"
                // passes Int32.TryParse and is taken as raw counts even in percent mode;
                // rbnDevpct_CheckedChanged writes percents with two decimals, so they fall through
                // to this branch.
                if (rbnDevpct.Checked == true)
                {
                    blValidScale = Double.TryParse(tbxMaxcounts.Text, out dMaxPct);
                    if (blValidScale)
                    {
                        i32MaxCounts = Convert.ToInt32((dMaxPct / 100.0) * Convert.ToDouble(DeviceRec["FSCounts"]));
                    }                 
                }
                else
                {
                    blValidScale = false;
                }

                if (blValidScale == false)
                {
                    tbxMaxcounts.BackColor = System.Drawing.Color.Red;
                    blErrScale = true;
                }
            }

            // The minimum count box follows the same rules as the maximum, including the percent
            // fallback.
            blValidScale = Int32.TryParse(tbxMincounts.Text, out i32MinCounts);
            if (blValidScale)
            {   
                tbxMincounts.BackColor = System.Drawing.SystemColors.Window;
            }
            else
            {
                if (rbnDevpct.Checked == true)
                {
                    blValidScale = Double.TryParse(tbxMincounts.Text, out dMinPct);
                    if (blValidScale)
                    {
                        i32MinCounts = Convert.ToInt32((dMinPct / 100.0) * Convert.ToDouble(DeviceRec["FSCounts"]));
                    }                    
                }
                else
                {
                    blValidScale = false;
                }

                if (blValidScale == false)
                {
                    tbxMincounts.BackColor = System.Drawing.Color.Red;
                    blErrScale = true;
                }
            }

            // P units

            blValidScale = Double.TryParse(tbxMinP.Text, out dmin);
            if (blValidScale == true)
            {
                tbxMinP.BackColor = System.Drawing.SystemColors.Window;
            }
            else
            {
                tbxMinP.BackColor = System.Drawing.Color.Red;
                blErrScale = true;
            }


            blValidScale = Double.TryParse(tbxMaxP.Text, out dmax);
            if (blValidScale)
            {
                tbxMaxP.BackColor = System.Drawing.SystemColors.Window;
            }
            else
            {
                tbxMaxP.BackColor = System.Drawing.Color.Red;
                blErrScale = true;
            }

            // check differences

            if (i32MaxCounts == i32MinCounts)
            {
                // Equal count limits would set gSpanCounts to zero, and ProcessReport divides by
                // it when mapping counts to pressure or %FSS.
                tbxMincounts.BackColor = System.Drawing.Color.Red;
                tbxMaxcounts.BackColor = System.Drawing.Color.Red;
                blErrScale = true;
            }

            if (dmax == dmin)
            {
                tbxMinP.BackColor = System.Drawing.Color.Red;
                tbxMaxP.BackColor = System.Drawing.Color.Red;
                blErrScale = true;
            }

            // Returning here, before the assignments below, keeps the spans from the last good
            // call in force.
            if (blErrScale == true)
            {
                return false;
            }

            // A maximum below the minimum is only marked red, not rejected; the negative span is
            // still stored and gives a falling count-to-pressure line.
            if (i32MaxCounts > i32MinCounts)
            {
                tbxMincounts.BackColor = System.Drawing.SystemColors.Window;
            }
            else
            {
                tbxMincounts.BackColor = System.Drawing.Color.Red;
            }         


            // The span and offset pair (gSpanCounts, gMinCounts) defines the count side of the
            // linear map used by ProcessReport: value = (counts − gMinCounts) / gSpanCounts ×
            // gSpanP + gMinP.
            gSpanCounts = i32MaxCounts - i32MinCounts;
            gMinCounts = i32MinCounts;
            gSpanP = dmax - dmin;
            gMinP = dmin;

            // Factors multiply a value in the entry unit to give psi, e.g. a 0 to 2 bar range
            // gives gSpanPSI = 2 × 14.50377 = 29.00754. An unlisted unit text is treated as psi.
            switch (cbxPUnits.Text)
            {
                case sPSI:
                    dscale = 1;
                    break;
                case sBar:
                    dscale = 14.50377;
                    break;
                case smBar:
                    dscale = .01450377;
                    break;
                case sPa:
                    dscale = .0001450377;
                    break;
                case sKPa:
                    dscale = .1450377;
                    break;
                case sAtm:
                    dscale = 14.69595;
                    break;
                case sInHg:
                    dscale = .491154;
                    break;
                case scmHg:
                    dscale = .1933677;
                    break;
                case smmHg:
                    dscale = .01933677;
                    break;
                case sInH2O:
                    dscale = .03612728;
                    break;
                case scmH2O:
                    dscale = .01422334;
                    break;
                default:
                    dscale = 1;
                    break;
            }

            // The psi copies are the reference that rbnPUnitsChanged converts from; gSpanP and
            // gMinP are overwritten there with values in the display unit.
            gSpanPSI = gSpanP * dscale;
            gMinPSI = gMinP * dscale;

            return true;
        }

        /// <summary>
        /// Runs when a display-unit radio button changes. It converts the stored psi span and
        /// offset into the chosen unit, picks a number format and label font sized to the span, and
        /// shows the unit name.
        /// </summary>
        private void rbnPUnitsChanged(object sender, EventArgs e)
        {
            double dscale = 1;
            System.Windows.Forms.RadioButton rbn_tmp;
            rbn_tmp = (System.Windows.Forms.RadioButton)sender;

            // Both the button being unchecked and the one being checked raise this event; only the
            // checked one may set the unit.
            if (rbn_tmp.Checked == false)
                return; // exit

            gsUnits = rbn_tmp.Text;

            // These factors are the inverse of those in InitConversionUnits (psi to unit), e.g.
            // 29.00754 psi × 6.894757 gives about 200 kPa. Counts and psi leave the values
            // unchanged.
            switch (gsUnits)
            {
                case sCounts:
                    dscale = 1;
                    break;
                case sPSI:
                    dscale = 1;
                    break;
                case sBar:
                    dscale = .06894757;
                    break;
                case smBar:
                    dscale = 68.94757;
                    break;
                case sPa:
                    dscale = 6894.757;
                    break;
                case sKPa:
                    dscale = 6.894757;
                    break;
                case sAtm:
                    dscale = .06804596;
                    break;
                case sInHg:
                    dscale = 2.036021;
                    break;
                case scmHg:
                    dscale = 5.171507;
                    break;
                case smmHg:
                    dscale = 51.71507;
                    break;
                case sInH2O:
                    dscale = 27.67991;
                    break;
                case scmH2O:
                    dscale = 70.30696;
                    break;
                default:
                    dscale = 1;
                    break;
            }

            gSpanP = gSpanPSI * dscale;
            gMinP = gMinPSI * dscale;


            int igaps;
            // For counts the digit count comes from the truncated log10 of the count span, e.g.
            // span 13107 gives log10 4.12, truncated to 4, so the format is "#####0". That string
            // is 6 characters, so the font is Font60.
            if (gsUnits == sCounts)
            {
                igaps = (int)(Math.Log10(Math.Abs(gSpanCounts)));
                if (igaps > 5)
                    sPFormat = "########0";
                else
                    if (igaps > 3)
                    sPFormat = "#####0";
                else
                        sPFormat = "####0";

                if (sPFormat.Length > 8)
                    lblP.Font = Font40;
                else
                    if (sPFormat.Length > 5)
                    lblP.Font = Font60;
                else
                    lblP.Font = Font80;
            }
            else
                if (gsUnits == sPctFSS)
            {
                sPFormat = "###0.0000";
                lblP.Font = Font60;
            }
            else
                    if (gsUnits == sPctVs)
            {
                sPFormat = "###0.00";
                lblP.Font = Font60;
            }
            else
            {
                // The decimals shrink as the span grows. For example, 200 kPa gives log10 2.3,
                // truncated to 2, so the format is "##0.00000". A span of 0.5 gives −0.3, which
                // truncates to 0 and takes "#0.000000". A span of 0.05 gives −1.3, which truncates
                // to −1 and takes "0.00000000".
                igaps = (int)(Math.Log10(Math.Abs(gSpanP)));
                if (igaps > 5)
                    sPFormat = "#######0.0";
                else
                    if (igaps > 3)
                    sPFormat = "####0.000";
                else
                        if (igaps > 1)
                    sPFormat = "##0.00000";
                else
                            if (igaps > -1)
                    sPFormat = "#0.000000";
                else
                                if (igaps > -3)
                    sPFormat = "0.00000000";
                else
                                    sPFormat = "0.0000000000";

                // Font size follows the length of the format string, e.g. the 9-character
                // "##0.00000" is above 6 but not above 9, so Font60 is used.
                if (sPFormat.Length > 9)
                    lblP.Font = Font40;
                else
                    if (sPFormat.Length > 6)
                    lblP.Font = Font60;
                else
                    lblP.Font = Font80;
            }


            lblPunits.Text = gsUnits;
            // While not reading, the shown value is reset so that a number in the old unit does
            // not stay next to the new unit name.
            if (gAppState != teAppState.esReading)
            {
                lblP.Text = sInitVal;
            }
        }
        /// <summary>
        /// Sets the temperature unit label and bTdeg, which ProcessReport uses to choose degrees
        /// over raw counts. It does not check Checked, so it also runs for the button being
        /// unchecked.
        /// </summary>
        private void rbnTunits_Changed(object sender, EventArgs e)
        {
            System.Windows.Forms.RadioButton rbn_tmp;
            rbn_tmp = (System.Windows.Forms.RadioButton)sender;

            if (rbn_tmp.Text == sCounts)
                lblTunits.Text = rbnTcounts.Text;
            else
                lblTunits.Text = rbnTdegc.Text;

            // bTdeg is true only when the sender's text equals sDegC.
            bTdeg = (rbn_tmp.Text == sDegC);

            if (gAppState != teAppState.esReading)
            {
                lblT.Text = sInitVal;
            }
        }
        private void rbnSyncSleep_CheckedChanged(object sender, EventArgs e)
        {
            // The interval spinners are only editable in timed mode; in the other mode they are
            // disabled and grayed.
            if (rbnTimed.Checked == true)
            {
                nudIntvMin.Enabled = true;
                 nudIntvMin.BackColor = System.Drawing.SystemColors.Window;
                nudIntvSec.Enabled = true;
                 nudIntvSec.BackColor = System.Drawing.SystemColors.Window;
                nudIntvMsec.Enabled = true;
                 nudIntvMsec.BackColor = System.Drawing.SystemColors.Window;
            }
            else
            {
                nudIntvMin.Enabled = false;
                nudIntvMin.BackColor = System.Drawing.Color.Gray;
                nudIntvSec.Enabled = false;
                nudIntvSec.BackColor = System.Drawing.Color.Gray;                
                nudIntvMsec.Enabled = false;
                nudIntvMsec.BackColor = System.Drawing.Color.Gray;                              
            }
        }

        private void label8_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Selecting all text on mouse down lets a new value replace the old one in a single entry.
        /// </summary>
        private void tbxMinP_MouseDown(object sender, MouseEventArgs e)
        {
            tbxMinP.SelectAll();
        }
        private void tbxMaxP_MouseDown(object sender, MouseEventArgs e)
        {
            tbxMaxP.SelectAll();
        }

        /// <summary>
        /// Rewrites both count boxes so they keep the same point when switching between counts and
        /// percent of FSCounts. Example: FSCounts 16383 and 14745 counts give "90.00". If either box
        /// is not a number, both are left as they are.
        /// </summary>
        private void rbnDevpct_CheckedChanged(object sender, EventArgs e)
        {
            if (rbnDevpct.Checked == true)
            {
                lblScaleDevMaxUnits.Text = sDevPctFS;
                lblScaleDevMinUnits.Text = sDevPctFS;

                // FSCounts is read from the device record; the conversion below divides by it.
                double tmpFSC = Convert.ToDouble(DeviceRec["FSCounts"].ToString());
                double tmpMax, tmpMin;
                if (!Double.TryParse(tbxMaxcounts.Text, out tmpMax) || !Double.TryParse(tbxMincounts.Text, out tmpMin))
                    return;

                // The divisor has a floor of 255, and counts above full scale are clipped, so a
                // percent never exceeds 100.00.
                if (tmpFSC < 255)
                    tmpFSC = 255;
                if (tmpMax > tmpFSC)
                    tmpMax = tmpFSC;
                if (tmpMin > tmpFSC)
                    tmpMin = tmpFSC;

                tbxMaxcounts.Text = (100.0 * tmpMax / tmpFSC).ToString("F2");
                tbxMincounts.Text = (100.0 * tmpMin / tmpFSC).ToString("F2");

            }
            else
            {
                // Going back to counts uses the raw FSCounts without the 255 floor and rounds to
                // the nearest count, e.g. 90.00% of 16383 = 14744.7 becomes 14745.
                lblScaleDevMaxUnits.Text = sCounts;
                lblScaleDevMinUnits.Text = sCounts;

                double tmpPct, tmpMin;
                if (!Double.TryParse(tbxMaxcounts.Text, out tmpPct) || !Double.TryParse(tbxMincounts.Text, out tmpMin))
                    return;

                tbxMincounts.Text = (Convert.ToInt32(tmpMin / 100.0 * Convert.ToDouble(DeviceRec["FSCounts"]))).ToString();
                tbxMaxcounts.Text = (Convert.ToInt32(tmpPct / 100.0 * Convert.ToDouble(DeviceRec["FSCounts"]))).ToString();
            }

        }

        /// <summary>
        /// Shows the board revision text; the firmware version is added only when the USB link is
        /// up with the sensor off. While the sensor is on or reading, a click shows nothing.
        /// </summary>
        private void lblConn_Click(object sender, EventArgs e)
        {
            string sMB = lblDBRev.Text;
            if (gAppState == teAppState.esDiscon)
            {
                MessageBox.Show(sMB, "Evaluation Board Info:", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else
                if ((gAppState == teAppState.esUSBCon) || (gAppState == teAppState.esDUTOff))
            {
                MessageBox.Show(sMB + " \nFirmware version: " + gsEVMver, "Evaluation Board Info:", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
        }
        /// <summary>
        /// The board, part and lot labels filled in by UIToDUTOn appear only for these sensor types
        /// and only while the sensor is on; UIToDUTOff hides them again.
        /// </summary>
        private void lblLED_DoubleClick(object sender, EventArgs e)
        {
            if (gAppState == teAppState.esDUTOn)
            {
                if ((GetASIC() == "3224") || (GetASIC() == "3018") || (GetASIC() == "3240D") || (GetASIC() == "31014"))
                {
                    lblBrdPart.Visible = true;
                    lblLot.Visible = true;
                }
            }
        }
        private void lblMaxUnits_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Decodes each point of a reading report according to the sensor type and collects good
        /// points in tPTSamples. After every nudAvgNum good points it averages them into one
        /// pressure and one temperature string, optionally logs them, and leaves them in gLastP and
        /// gLastT. Faulty points skip averaging and are logged with an ERR mark.
        /// </summary>
        public void ProcessReport(cEvalInReport inrep)
        {
            double f;   // scaled value
            double tmpAouf = 0;
            double tmpVsf = 0;          
            UInt16 ui16t = 0;
            int pk = 0;
            int i;
            int k;
            int sum = 0;
            string ssPT = "";
            

            // Reports in any other state, or with no points, are ignored.
            if (inrep.evalState == teCmdState.esNOM_READING)
            {
                if (inrep.Npoints > 0)
                {
                    // gReadingIdx advances by every point received, faulty ones included.
                    gReadingIdx += inrep.Npoints;
                    f = 0;

                    for (k = 0; k < inrep.Npoints; k++)
                    {
                        
                        // f and gErrValue start at zero for each point; sensor types that never
                        // set gErrValue below always take the good path.
                        f = 0;
                        gErrValue = 0;
                        // These sensor types carry a status byte, and only status 64 counts as a
                        // good sample. A bad status restarts gErrCount at 60; each good sample
                        // lowers it by one. This method only writes that countdown.
                        if ((GetASIC() == "3018") || (GetASIC() == "3224") || (GetASIC() == "3240D"))
                        {
                            ui16t = inrep.aP24T(k).T;
                            pk = inrep.aP24T(k).P;
                            gErrValue = inrep.aP24T(k).Status;
                            if (gErrValue != 64)
                            {
                                gErrCount = 60;
                            }
                            else
                            {
                                gErrValue = 0;                                
                                if (gErrCount > 0)
                                    gErrCount--;

                                // This temperature value in f is replaced by the averaged pressure
                                // once a window completes, or written as-is on the error path of a
                                // later point.
                                f = ((ui16t / 65535.0) * 125.0 - 40.0); // TEMP
                            }
                        }
                        else
                            if (GetASIC() == "31014")
                        {
                            ui16t = inrep.aPT(k).T;
                            pk = inrep.aPT(k).P;
                            // This sensor type gives a 14-bit pressure, so any value above 16383
                            // means the top bits flag a fault. Those two bits go to gErrValue.
                            if ((pk & 0xffff) > 16383)
                            {
                                gErrCount = 60;
                                gErrValue = 3 & (pk >> 14); //bridge_fault<<1 | clock_fault
                            }
                            else if (gErrCount > 0)
                                gErrCount--;
                        }
                        else
                            if (GetASIC() == "31050")
                        {
                            // For this ratiometric type the T slot holds the output-to-supply
                            // ratio scaled to 2047. If the supply is 1 V or less, or the output is
                            // not below it, the ratio is not updated and the previous T value is
                            // kept.
                            pk = inrep.aPAVs(k).P;
                            tmpAouf = inrep.aPAVs(k).Aout;
                            tmpVsf = inrep.aPAVs(k).Vs;
                            if ((tmpVsf > 1.0) && (tmpAouf < tmpVsf))
                                ui16t = (UInt16)((2047.0 * (tmpAouf / tmpVsf)));
                        }
                        else
                            if ((GetASIC() == "3240A") || (GetASIC() == "31050A"))
                        {
                            // For these types pressure is the output-to-supply ratio scaled to
                            // 4095; it is 0 when the supply check fails.
                            pk = 0;
                            tmpAouf = inrep.aPAVs(k).Aout;
                            tmpVsf = inrep.aPAVs(k).Vs;
                            if ((tmpVsf > 1.0) && (tmpAouf < tmpVsf))
                                pk = (int)(4095.0 * (tmpAouf / tmpVsf));
                        }
                        else
                        {
                            // Other sensor types send pressure as a 16-bit two's-complement value,
                            // so 65535 becomes −1.
                            ui16t = inrep.aPT(k).T;
                            pk = inrep.aPT(k).P;
                            if (pk > 32767)
                                pk = pk - 65536;
                        }

                        // Only fault-free points enter the sample buffer and count toward the
                        // averaging window.
                        if (gErrValue == 0)
                        {

                            tPTSamples[iSampleIdx].P = pk;
                            tPTSamples[iSampleIdx].T = ui16t;

                            // On the first good point after a reset flag, slots 1 to 99 are seeded
                            // with the same sample so that no slot holds stale data. This assumes
                            // tPTSamples has at least 100 entries.
                            if (blFirstRead == true)
                            {
                                for (i = 1; i < 100; i++)
                                {
                                    tPTSamples[i].P = pk;
                                    tPTSamples[i].T = ui16t;
                                }
                                blFirstRead = false;
                            }

                            // This is a block average, not a running one: one result per nudAvgNum
                            // good points, after which the index restarts at slot 0.
                            iSampleIdx++;
                            if (iSampleIdx >= nudAvgNum.Value)
                            {
                                iSampleIdx = 0;

                                if (bShowTemp)
                                {
                                    sum = 0;
                                    for (i = 0; i < nudAvgNum.Value; i++)
                                    {
                                        sum += tPTSamples[i].T;
                                    }
                                    // When the loop ends, i equals nudAvgNum, so this is an
                                    // integer mean that truncates, e.g. 10, 11, 11, 11 sums to 43
                                    // and gives 10.
                                    ui16t = (UInt16)(sum / i);

                                    if (bTdeg == false)
                                    {
                                        // For this ratiometric type the raw value is shown as a
                                        // percent of 2047 rather than as counts.
                                        if (GetASIC() == "31050")
                                            ssPT = ((ui16t / 2047.0) * 100.0).ToString("0.00");
                                        else
                                            ssPT = ui16t.ToString();
                                    }
                                    else
                                    {
                                        // Degree formulas per sensor type, e.g. 3018 raw 32768
                                        // gives 0.5 × 125 − 40 = 22.5 °C. Any type not named, 3240
                                        // among them, uses 1023 → 1023/2047 × 200 − 50 ≈ 49.95 °C.
                                        if (GetASIC() == "3018")
                                            f = (ui16t / 65536.0 * 125.0 - 40.0);
                                        else if (GetASIC() == "3224")
                                            f = (ui16t / 65536.0 * 150.0 - 40.0);
                                        else // 3240
                                            f = ((ui16t / 2047.0) * 200.0 - 50.0);

                                        ssPT = f.ToString("0.00");  // set for LOG file below
                                    }
                                }
                                else
                                    ssPT = "--";

                                sum = 0;
                                for (i = 0; i < nudAvgNum.Value; i++)
                                {
                                    sum += tPTSamples[i].P;
                                }

                                // Pressure gets the same truncating mean as temperature.
                                pk = sum / i;
                                f = pk;

                                // Conversion paths: %FSS maps onto the count span, e.g. min 1638,
                                // span 13107 and 8192 counts give 50.00. %Vs divides by
                                // gFSOCounts. Pressure units use the linear map with gSpanP and
                                // gMinP, so with 0 to 200 kPa the same 8192 counts give about
                                // 100.0 kPa. Counts stay as they are.
                                if (gsUnits == sPctFSS)
                                    // convert to %FSS counts
                                    f = (f - gMinCounts) / gSpanCounts * 100.0;
                                else
                                    if (gsUnits == sPctVs)
                                    // convert to %Vs
                                    f = f / gFSOCounts * 100.0;
                                else
                                        if (gsUnits != sCounts)
                                    // convert to psi
                                    f = ((f - gMinCounts) / gSpanCounts) * gSpanP + gMinP;

                                // Each logged line holds seconds since StartTime, a running line
                                // number, pressure, temperature, points in this report and the
                                // error value, separated by "; ".
                                if (bSaving)
                                {
                                    TimeSpan diff;
                                    diff = DateTime.Now.Subtract(StartTime);

                                    if ((swLogData != null) && (gi32SaveIdx < gi32SaveNum))
                                    {

                                        swLogData.WriteLine("{0}; {1}; {2}; {3}; {4}; {5}"
                                                , diff.TotalSeconds
                                                , ++gi32SaveIdx
                                                , f.ToString(sPFormat)
                                                , ssPT
                                                , inrep.Npoints
                                                , gErrValue);
                                    }
                                    else
                                    {
                                        // Once gi32SaveNum lines are written, no more are written;
                                        // instead the form is asked through MyMarshalToForm to
                                        // close the data file.
                                        if ((swLogData != null) && (gi32SaveIdx == gi32SaveNum))
                                        {
                                            MyMarshalToForm("CloseDataFile", "ProcessReport");
                                        }

                                    }
                                }

                                gLastP = f.ToString(sPFormat);
                                gLastT = ssPT;
                            }

                        }
                        else
                        {
                            // On a faulty point f is still 0, or the 3018-style temperature was
                            // never set, so the logged and displayed pressure is the zero value.
                            // ssPT is the string from an earlier window in this same report, or
                            // empty.
                            if (bSaving)
                            {
                                TimeSpan diff;
                                diff = DateTime.Now.Subtract(StartTime);

                                if ((swLogData != null) && (gi32SaveIdx < gi32SaveNum))
                                {
                                    swLogData.WriteLine("{0}; {1}; {2}; {3}; {4}; {5} - ERR"
                                                , diff.TotalSeconds
                                                , ++gi32SaveIdx
                                                , f.ToString(sPFormat)
                                                , ssPT
                                                , inrep.Npoints
                                                , gErrValue);
                                }
                                else
                                {
                                    if ((swLogData != null) && (gi32SaveIdx == gi32SaveNum))
                                    {
                                        MyMarshalToForm("CloseDataFile", "ProcessReport");
                                    }

                                }
                            }

                            // gLastP and gLastT also receive these values on the error path, so
                            // the latest outputs follow fault points as well.
                            gLastP = f.ToString(sPFormat);
                            gLastT = ssPT;
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Disables reading controls but leaves gAppState unchanged.
        /// </summary>
        public void UIToReconnect()
        {
            lblConn.Text = "RECONNECT";
            lblConn.ForeColor = System.Drawing.Color.Crimson;

            gbxReadings.Enabled = false;
            btnOnOff.Enabled = false;
            btnStartStopReading.Enabled = false;

        }       

        /// <summary>
        /// Resets the display through InitializeDisplay and then marks the state as disconnected.
        /// Calling it again while already disconnected does nothing.
        /// </summary>
        public void UIToDiscon()
        {
            if (gAppState == teAppState.esDiscon)
                return;

            InitializeDisplay();

            gAppState = teAppState.esDiscon;
        }

        /// <summary>
        /// Puts the form in the USB-connected, sensor-off-and-unselected state. The device
        /// selection is opened, while scaling, power and the adapter label are cleared or locked.
        /// </summary>
        public void UIToConnected()
        {
            gAppState = teAppState.esUSBCon;

            lblConn.Text = "Connected";
            lblConn.ForeColor = System.Drawing.Color.DarkGreen;

            // The scale boxes get the control color so that any red marks from InitConversionUnits
            // disappear while scaling is locked.
            gbxOutScale.Enabled = false;
            tbxMaxP.BackColor = System.Drawing.SystemColors.Control;
            tbxMinP.BackColor = System.Drawing.SystemColors.Control;
            tbxMaxcounts.BackColor = System.Drawing.SystemColors.Control;
            tbxMincounts.BackColor = System.Drawing.SystemColors.Control;

            gbxDevice.Enabled = true;
            gbxDevice.BackColor = System.Drawing.Color.Wheat;
            cbxDeviceType.Enabled = true;
            cbxFamily.Enabled = true;
            cbxPkg.Enabled = true;

            gbxPower.Enabled = false;
            gbxPower.BackColor = System.Drawing.SystemColors.Control;
            btnOnOff.BackColor = System.Drawing.SystemColors.Control;

            gbxConnection.BackColor = System.Drawing.SystemColors.Control;
            gbxReadings.Enabled = true;
            lblAdapter.Text = "";
            lblAdapter.Visible = true;
        }

        /// <summary>
        /// Moves the form to the sensor-off state from sensor-on, or from any state while the USB
        /// link is up (state esUSBCon or connection label "Connected"). From other states it
        /// returns without changes.
        /// </summary>
        public void UIToDUTOff()
        {
            if (gAppState == teAppState.esDUTOn)
            {
                gbxDevice.Enabled = true;
                gbxDevice.BackColor = System.Drawing.Color.Wheat;
                btnStartStopReading.BackColor = System.Drawing.SystemColors.Control;
                if (cbxDeviceType.Text == sCustomName)
                    gbxOutScale.Enabled = true;
                btnSaveData.BackColor = System.Drawing.SystemColors.Control;
                btnSetFilename.BackColor = System.Drawing.SystemColors.Control;

                // Restores the power-rail choices that UIToDUTOn saved before disabling them.
                rbn3v3.Enabled = blLast3v3state;
                rbn5v.Enabled = blLast5vstate;
            }
            else
                if (gAppState == teAppState.esUSBCon || lblConn.Text == "Connected")
            { 
            }
            else
                return;

            // Clears everything that was shown while the sensor was on: LED, board and lot labels,
            // address text, sleep and linearization marks, and the readings panel.
            lblLED.Image = LEDOff;
            lblLot.Visible = false;
            lblBrdPart.Visible = false;

            gbxPower.Enabled = true;
            gbxPower.BackColor = System.Drawing.Color.Wheat;
            btnOnOff.BackColor = System.Drawing.Color.Wheat;

            gbxConversion.Enabled = false;
            gbxOversampling.Enabled = false;
            btnOnOff.Text = "Turn On";

            btnChangeAdr.Enabled = false;
            gbxI2Ccfg.Enabled = false;
            lblI2Cadr.Text = " ";

            lblSleep.Text = "";
            rbnSleep.Visible = false;
            lblLinActive.Visible = false;

            pnlReading.Enabled = false;
            pnlReading.Visible = false;
            lblP.Text = sInitVal;
            lblT.Text = sInitVal;
            lblPunits.Text = sInitVal;
            gbxPunits.Enabled = false;
            gbxTunits.Enabled = false;
            rbnVs.Visible = false;

            gAppState = teAppState.esDUTOff;
        }

        /// <summary>
        /// Two entry paths. Coming from reading, it only re-enables the controls locked by
        /// UIToReading and grays the values. Coming from sensor-off, it checks the device, then
        /// fills in the board, part, lot and interface details per sensor type and sets the default
        /// units. Both paths, and any other starting state, then run the common tail that enables
        /// power-off, reading and saving, and record esDUTOn.
        /// </summary>
        public void UIToDUTOn()
        {
            if (gAppState == teAppState.esReading)
            { 
                btnStartStopReading.Text = sStartReading;
                btnOnOff.Enabled = true;
                lblP.ForeColor = System.Drawing.Color.Gray;
                lblT.ForeColor = System.Drawing.Color.Gray;
                lblPunits.ForeColor = System.Drawing.Color.Gray;
                lblTunits.ForeColor = System.Drawing.Color.Gray;

                btnSetFilename.Enabled = true;

                nudIntvMin.Enabled = rbnTimed.Checked;
                nudIntvSec.Enabled = rbnTimed.Checked;
                nudIntvMsec.Enabled = rbnTimed.Checked;

                if ((GetASIC() == "3224") || (GetASIC() == "3018") || (GetASIC() == "3240D"))
                    gbxOversampling.Enabled = true;
                        
                lblReadStatus.Visible = false;
                gbxConversion.Enabled = true;

            }
            else
                if (gAppState == teAppState.esDUTOff)
            {

            // The report must show the evaluation board as idle and an adapter present. Otherwise
            // the method stops after the message, leaving gAppState unchanged.
            if (gInReport.evalState != teCmdState.esIdle)
            {
                MessageBox.Show("Wrong device state. Disconnect USB, and reconnect.",
                        "Device Init Error:", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }


            if (gInReport.I2Cadr == BAD_ADP_VAL)
            {
                MessageBox.Show("Device Adapter not found. Check installation.",
                    "Adapter Error:", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }


            rbnSleep.Enabled = false;
            rbnSleep.Visible = false;
            // For this sensor type, EEPROM word 19 supplies the board and part. A high byte below
            // 16 reads as "Board", otherwise "MFG: B", followed by its low nibble.
            if (GetASIC() == "31014")
            {                
                gbxConversion.Enabled = true;
                gbxI2Ccfg.Enabled = true;
                nudAddress.Enabled = true;
                btnChangeAdr.Enabled = true;
                rbnSync.Enabled = false;
                tReg treg;
                byte ucI2Cadr;
                treg = gInReport.EEPROM(19);
                byte ucBrd = treg.ui8EH;

                if (ucBrd < 16)
                    lblBrdPart.Text = "Board ";
                else
                    lblBrdPart.Text = "MFG: B ";

                ucBrd = (byte)(ucBrd & 0x0f);
                lblBrdPart.Text += ucBrd.ToString("0") + ",Part ";

                int tmpPinout = Convert.ToInt32(PkgRec["PinoutID"].ToString());
                // A part byte above 9 is printed as two nibble digits, e.g. 0x23 gives "23";
                // otherwise only the low nibble is printed.
                if (treg.ui8EL > 9)
                {
                    lblBrdPart.Text += ((treg.ui8EL >> 4) & 0x0f).ToString("0") +
                                    ( treg.ui8EL       & 0x0f).ToString("0");
                }
                else
                    lblBrdPart.Text += (treg.ui8EL & 0x0f).ToString("0");

                lblLot.Text = DLzz_LotID(0, 14);
                

                if (HIDEval.Properties.Settings.Default.ShowDLVR_IFSwap)
                    cbxIF.Visible = true;
                else
                    cbxIF.Visible = false;

                ucI2Cadr = gInReport.EEPROM(20).ui8EL;  // NVM_I2C_ADDR

                // SPI_ADR_VAL in the report's address marks an SPI device. In that case the
                // interface-swap button is offered only when the ShowDLVR_IFSwap setting is on,
                // and the spinner shows the stored I2C address.
                if (gInReport.I2Cadr == SPI_ADR_VAL)
                {
                    lblI2Cadr.Text = "Device has SPI interface.";
                    if (HIDEval.Properties.Settings.Default.ShowDLVR_IFSwap)
                        btnChangeAdr.Enabled = true;
                    else
                        btnChangeAdr.Enabled = false;
                    btnChangeAdr.Text = "Change IF to I2C";
                    btnChangeAdr.BackColor = System.Drawing.SystemColors.Control;

                    nudAddress.Enabled = false;
                    nudAddress.Value = ucI2Cadr;
                }
                else
                {
                    lblI2Cadr.Text = "Device is I2C, adddress: " + gInReport.I2Cadr.ToString();
                    // Sync mode is offered only for I2C devices with pinout 2.
                    if (tmpPinout == 2)
                        rbnSync.Enabled = true;
                }

                rbnSleep.Visible = true;
                lblSleep.Text = "";

                // In sleep configuration the sleep button is checked and enabled only for an I2C
                // device with pinout 2. Otherwise it is disabled, and it is hidden when pinout is
                // 1.
                if (gInReport.ComCfg == SLEEP_CFG)
                {
                    lblSleep.Text = "SLEEP MODE";

                    rbnSync.Enabled = false;
                    rbnSleep.Enabled = false;

                    if (gInReport.I2Cadr == SPI_ADR_VAL)
                    {
                        rbnSleep.Enabled = false;
                        rbnSleep.Checked = false;
                    }
                    else
                    {
                        if (tmpPinout == 2)
                        {
                            rbnSleep.Enabled = true;
                            rbnSleep.Checked = true;
                        }
                    }
                }
                else
                {
                    rbnSleep.Enabled = false;
                    if (tmpPinout == 1)
                    {
                        rbnSleep.Visible = false;
                    }
                }
 
            }

            // For these sensor types, EEPROM word 12 gives board and part, with the "MFG: B"
            // prefix when the high nibble is all ones.
            if ((GetASIC() == "3224") || (GetASIC() == "3018") || (GetASIC() == "3240D"))
            {
                gbxConversion.Enabled = true;
                gbxI2Ccfg.Enabled = true;
                nudAddress.Enabled = true;
                btnChangeAdr.Enabled = true;
                tReg treg;
                treg = gInReport.EEPROM(12);

                byte ucBrd = treg.ui8EH;

                if ((ucBrd & 0xf0) == 0xf0)
                    lblBrdPart.Text = "MFG: B ";
                else
                    lblBrdPart.Text = "Board ";

                ucBrd = (byte)(ucBrd & 0x0f);
                lblBrdPart.Text += ucBrd.ToString("0") + ",Part ";

                if (treg.ui8EL > 9)
                {
                    lblBrdPart.Text += ((treg.ui8EL >> 4) & 0x0f).ToString("0") +
                                    ( treg.ui8EL       & 0x0f).ToString("0");
                }
                else
                    lblBrdPart.Text += (treg.ui8EL & 0x0f).ToString("0");

                lblLot.Text = DLzz_LotID(10, 11);

                byte ucI2Cadr;
                ucI2Cadr = gInReport.EEPROM(20).ui8EL;  // NVM_I2C_ADDR

                treg = gInReport.EEPROM(13);
                // EEPROM word 13 is appended as a 16-bit number, e.g. high byte 0x01 and low byte
                // 0x2C give "(300)".
                lblLot.Text += "   (" + (((treg.ui8EH << 8) + treg.ui8EL).ToString()) + ")";
                // The linearization mark appears only when the low bytes of EEPROM words 0 and 3
                // are both nonzero.
                if ((gInReport.EEPROM(0).ui8EL != 0) && (gInReport.EEPROM(3).ui8EL != 0))
                    lblLinActive.Visible = true;

                if (gbVarOS == true)
                    gbxOversampling.Enabled = true;

                if (gInReport.I2Cadr == SPI_ADR_VAL)
                {
                    lblI2Cadr.Text = "Using SPI; I2C Adr= " + ucI2Cadr.ToString();
                    btnChangeAdr.Text = "Change I2C Adr To:";
                    nudAddress.Value = ucI2Cadr;
                }
                else
                {
                    lblI2Cadr.Text = "Device has I2C adddress: " + gInReport.I2Cadr.ToString();
                }         
            }

            // For 3224 this block runs after the one above and rewrites the lot, board and part
            // text. It also sets the address text to the I2C form, even for an SPI device.
            if (GetASIC() == "3224")
            {
                if (gbVarOS == true)
                    gbxOversampling.Enabled = true;

                gbxConversion.Enabled = true;

                tReg treg;
                lblLot.Text = DLzz_LotID(10, 11);
                treg = gInReport.EEPROM(12);
                byte ucBrd = treg.ui8EH;

                if ((ucBrd & 0xf0) == 0xf0)
                    lblBrdPart.Text = "MFG: B ";
                else
                    lblBrdPart.Text = "Board ";

                ucBrd = (byte)(ucBrd & 0x0f);
                lblBrdPart.Text += ucBrd.ToString("0") + ",Part ";

                if (treg.ui8EL > 9)
                {
                    lblBrdPart.Text += ((treg.ui8EL >> 4) & 0x0f).ToString("0") +
                                    ( treg.ui8EL       & 0x0f).ToString("0");
                }
                else
                    lblBrdPart.Text += (treg.ui8EL & 0x0f).ToString("0");

                treg = gInReport.EEPROM(13);
                lblLot.Text += "   (" + (((treg.ui8EH << 8) + treg.ui8EL).ToString()) + ")";
                gbxI2Ccfg.Enabled = true;
                nudAddress.Enabled = true;
                btnChangeAdr.Enabled = true;

                lblI2Cadr.Text = "Device has I2C adddress: " + gInReport.I2Cadr.ToString();
            
            }

            rbnTimed.Enabled = true;
            rbnTimed.Checked = true;

            cbxIF.Checked = false;
            btnChangeAdr.Text = "Change To:";

            // Selects the display-unit button matching the entry unit. foreach casts each child to
            // RadioButton, so gbxPunits must hold only radio buttons.
            foreach (System.Windows.Forms.RadioButton rbn_tmp in gbxPunits.Controls)
                if (rbn_tmp.Text == cbxPUnits.Text)
                    rbn_tmp.Checked = true;

            rbnPcounts.Visible = true;

            // Ratiometric types without temperature hide the temperature units. The A variants
            // also show %Vs and hide counts.
            if (GetASIC() == "31050")  // ratiometric pressure output without temp
            {
                rbnTdegc.Enabled = false;
                gbxTunits.Visible = false;
            }
            else
                if ((GetASIC() == "31050A") || (GetASIC() == "3240A")) // ratiometric pressure output without temp
            {
                rbnVs.Visible = true;
                rbnPcounts.Visible = false;
                gbxTunits.Visible = false;
            }
            else  // not ratiometric
            {
                rbnTdegc.Enabled = true;
                rbnTdegc.Checked = true;
            }
            lblPunits.Text = cbxPUnits.Text;

                nudIntvMin.Enabled = rbnTimed.Checked;
                nudIntvSec.Enabled = rbnTimed.Checked;
                nudIntvMsec.Enabled = rbnTimed.Checked;

            // The power-rail enable states are saved before the rails are locked, so UIToDUTOff
            // can restore them.
            blLast3v3state = rbn3v3.Enabled;
            rbn3v3.Enabled = false;
            blLast5vstate = rbn5v.Enabled;
            rbn5v.Enabled = false;
        }

            // Common tail, reached from every path that did not return above.
            gbxPower.Enabled = true;
            btnOnOff.Text = "Turn Off";
            btnOnOff.BackColor = System.Drawing.Color.Wheat;
            gbxPower.BackColor = System.Drawing.SystemColors.Control;
            lblUpdate.BackColor = System.Drawing.SystemColors.ControlDark;

            lblLED.Image = LEDOn;

            btnStartStopReading.Enabled = true;
            btnStartStopReading.BackColor = System.Drawing.Color.Wheat; 
            btnSetFilename.Enabled = true;
            btnSetFilename.BackColor = System.Drawing.Color.Wheat;
            // Saving is offered only once a log file name has replaced the "<not set>" text.
            if (!lblLogFile.Text.Contains("<not set>"))
            {
                btnSaveData.Enabled = true;
                btnSaveData.BackColor = System.Drawing.Color.Wheat;

            }
            else
            {
                btnSaveData.Enabled = false;
                btnSaveData.BackColor = System.Drawing.SystemColors.Control;
            }
            pnlReading.Enabled = true;
            pnlReading.Visible = true;
            gbxOutScale.Enabled = false;
            gbxDevice.Enabled = false;
            gbxDevice.BackColor = System.Drawing.SystemColors.Control;
            gbxPunits.Enabled = true;
            // Temperature controls are hidden first and shown again only when bShowTemp is set.
            // This includes gbxTunits, which may have been hidden above for ratiometric types.
            lblT.Visible = false;
            lblTunits.Visible = false;
            gbxTunits.Visible = false;
            lblTcaption.Visible = false;

            if (bShowTemp)
            {
                lblT.Visible = true;
                lblTunits.Visible = true;
                gbxTunits.Visible = true;
                lblTcaption.Visible = true;
                gbxTunits.Enabled = true;
            }

            gAppState = teAppState.esDUTOn;
        }

        /// <summary>
        /// Locks conversion, oversampling, address, power and interval controls while a reading
        /// runs, switches the button to stop, and colors the live values. It then records
        /// esReading, which UIToDUTOn checks to undo these changes.
        /// </summary>
        public void UIToReading()
        {      
            gbxConversion.Enabled = false;
            gbxOversampling.Enabled = false;
            gbxI2Ccfg.Enabled = false;
            btnStartStopReading.Text = sStopReading;
            btnStartStopReading.BackColor = System.Drawing.Color.Wheat;
            btnOnOff.Enabled = false;
            btnOnOff.BackColor = System.Drawing.SystemColors.Control;
            lblT.ForeColor = System.Drawing.Color.RoyalBlue;
            lblTunits.ForeColor = System.Drawing.Color.RoyalBlue;
            lblP.ForeColor = System.Drawing.Color.Green;
            lblPunits.ForeColor =System.Drawing.Color.Green;

            nudIntvMin.Enabled = false;
                nudIntvMsec.Enabled = false;
                nudIntvSec.Enabled = false;


            gAppState = teAppState.esReading;
        }
    }
}
