/*
 * Powers a sensor on and checks the reading panel: identity labels, power-on errors, pressure and
 * temperature in each unit, interval limits, synchronous reading and a 100-point log file. Inputs
 * are set through the board's static Pressure, FittedAdapter and Sensor fields before power-on or
 * reading starts, and expected values are worked out from each part's count range. Most tests also
 * expect no messages, so a stray error fails them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MouseApplication1.SetInterfacesDemo;
using Xunit;

namespace HIDEval.Tests
{
    public class ReadingTests
    {
        [Fact]
        public void PowerOnShowsBoardPartLotAndAddressAndPowerOffReturnsToTurnOn()
        {
            using (Ui ui = new Ui())
            {
                ui.Part("DLL", "I2C", "DLL 10 inH2O D");
                ui.PowerOn();
                // 41 matches the 0x0029 held in EEPROM word 20.
                Assert.Equal("Device has I2C adddress: 41", ui.Text("lblI2Cadr"));
                Assert.Equal("Board 2,Part 23", ui.Text("lblBrdPart"));
                Assert.Equal("Lot 1A2B3C4D   (258)", ui.Text("lblLot"));
                Assert.True(ui.Get<Panel>("pnlReading").Visible);
                // The lot line stays hidden until the LED label is double-clicked.
                Assert.False(ui.Get<Label>("lblLot").Visible);
                ui.Raise("lblLED", "OnDoubleClick");
                Assert.True(ui.Get<Label>("lblLot").Visible);

                ui.Click("btnOnOff");
                // The caption is waited for rather than read at once, and the reading panel hides
                // once power is off.
                Assert.True(ui.WaitFor(() => ui.Text("btnOnOff") == "Turn On"));
                Assert.False(ui.Get<Panel>("pnlReading").Visible);
                Assert.Empty(ui.Boxes);
            }
        }

        [Fact]
        public void PowerOnErrorsFromTheBoardAreShownAndLeaveTheSensorOff()
        {
            using (Ui ui = new Ui())
            {
                ui.Part("DLL", "I2C", "DLL 10 inH2O D");
                // FittedAdapter and Sensor are changed between clicks so each attempt meets a
                // different board fault.
                EvalBoard.FittedAdapter = 2;
                ui.Click("btnOnOff");
                EvalBoard.FittedAdapter = 8;
                ui.Click("btnOnOff");
                EvalBoard.FittedAdapter = 0;
                EvalBoard.Sensor = "none";
                ui.Click("btnOnOff");
                EvalBoard.Sensor = "vsfault";
                ui.Click("btnOnOff");
                // Four failed power-ons give three messages naming the adapter or sensor problem,
                // and the button still offers Turn On afterwards.
                Assert.Equal(new[] {
                    "Sensor Init Error:: Incorrect adapter installed:\nFound DIG-02, DIG-03 I2C required.",
                    "Sensor Init Error:: Incorrect adapter installed:\nFound Analog adapter; adapterDIG-03 I2C required.",
                    "Sensor Init Error:: DUT not identified: \nVerify that DUT is installed correctly." }, ui.Boxes);
                Assert.Equal("Turn On", ui.Text("btnOnOff"));
                Assert.True(ui.Get<Button>("btnOnOff").Enabled);
            }
        }

        [Fact]
        public void ReadingShowsPressureInTheChosenUnit()
        {
            using (Ui ui = new Ui())
            {
                EvalBoard.Pressure = 0.75;
                ui.Part("DLL", "I2C", "DLL 10 inH2O D");
                ui.PowerOn();
                ui.Click("btnStartStopReading");
                Assert.Equal("Stop Reading", ui.Text("btnStartStopReading"));

                // The board sends 70 % of 24-bit full scale; the row maps 1677722..15099494 counts
                // to -10..10 inH2O.
                int counts = (int)Math.Round(16777215 * 0.7);
                // With counts near 11744050, (counts − 1677722) / 13421772 ≈ 0.75, so 0.75 × 20 −
                // 10 gives about 5 inH2O.
                double inH2O = (counts - 1677722) / 13421772.0 * 20 - 10;
                Func<double, bool> shows = value =>
                {
                    double shown;
                    // Parsing the label and allowing a 1e-5 difference absorbs the rounding of the
                    // displayed value.
                    return double.TryParse(ui.Text("lblP"), out shown) && Math.Abs(shown - value) < 1e-5;
                };
                Assert.True(ui.WaitFor(() => shows(inH2O)), ui.Text("lblP"));
                Assert.Equal("inH2O", ui.Text("lblPunits"));
                Assert.Equal("25.00", ui.Text("lblT"));
                ui.Get<RadioButton>("rbnTcounts").Checked = true;
                Assert.True(ui.WaitFor(() => ui.Text("lblT") == "28399"), ui.Text("lblT"));

                ui.Get<RadioButton>("rbnPpsi").Checked = true;
                // Switching to PSI scales the same reading by 0.03612728, about 0.1806 PSI here.
                Assert.True(ui.WaitFor(() => shows(inH2O * 0.03612728)), ui.Text("lblP"));
                ui.Get<RadioButton>("rbnPcounts").Checked = true;
                Assert.True(ui.WaitFor(() => ui.Text("lblP") == counts.ToString()), ui.Text("lblP"));
                ui.Get<RadioButton>("rbnPpct").Checked = true;
                // Percent is of the part's count span, not of full scale: the ≈0.75 fraction
                // worked out above shows as 75.0000.
                Assert.True(ui.WaitFor(() => ui.Text("lblP") == "75.0000"), ui.Text("lblP"));

                ui.Click("btnStartStopReading");
                Assert.True(ui.WaitFor(() => ui.Text("btnStartStopReading") == "Start Reading"));
                Assert.Empty(ui.Boxes);
            }
        }

        [Fact]
        public void IntervalAndModeRulesAndSyncReading()
        {
            using (Ui ui = new Ui())
            {
                EvalBoard.Pressure = 0.5;
                ui.Part("DLV", "I2C", "DLV 15 PSI G");
                ui.PowerOn();
                NumericUpDown ms = ui.Get<NumericUpDown>("nudIntvMsec");
                ms.Value = 0;
                // Zero milliseconds is raised to 1 while the seconds box is 0, so the interval
                // can't be zero; once seconds is 1, 0 ms is kept.
                Assert.Equal(1, ms.Value);
                ui.Get<NumericUpDown>("nudIntvSec").Value = 1;
                ms.Value = 0;
                Assert.Equal(0, ms.Value);

                ui.Get<RadioButton>("rbnSync").Checked = true;
                // Sync mode disables the interval boxes.
                Assert.False(ui.Get<NumericUpDown>("nudIntvSec").Enabled);
                // The expected sync pressure is (8192 − 1638) / 13107 × 15 = 6554 / 13107 × 15 ≈
                // 7.500572, formatted to six decimals.
                ui.Click("btnStartStopReading");
                // 50 % of 14-bit full scale is 8192 counts; the row maps 1638..14745 to 0..15 PSI.
                Assert.True(ui.WaitFor(() => ui.Text("lblP") == ((8192 - 1638) / 13107.0 * 15).ToString("#0.000000")), ui.Text("lblP"));
                Assert.Equal("25.04", ui.Text("lblT"));
                ui.Click("btnStartStopReading");
                Assert.Empty(ui.Boxes);
            }
        }

        [Fact]
        public void HundredPointLogHoldsTheHeaderAndClosesItself()
        {
            // A GUID in the name keeps runs from sharing a log, and the finally block deletes it
            // even when an assertion fails.
            string log = Path.Combine(Path.GetTempPath(), "hideval-test-" + Guid.NewGuid() + ".txt");
            try
            {
                using (Ui ui = new Ui())
                {
                    ui.Part("DLV", "I2C", "DLV 15 PSI G");
                    ui.PowerOn();
                    // A 20 ms interval keeps the 100-point capture short.
                    ui.Get<NumericUpDown>("nudIntvMsec").Value = 20;
                    SaveFileDialog dialog = ui.Get<SaveFileDialog>("saveFileDialog1");
                    ui.OnDialog(form =>
                    {
                        ui.Get<ComboBox>("fileNameComboBox", dialog).Text = log;
                        // The callback fills the save dialog's file name and confirms it while the
                        // dialog is open.
                        ui.Get<Button>("openSaveButton", dialog).PerformClick();
                    });
                    ui.Click("btnSetFilename");
                    ui.ThrowDialogFailure();
                    Assert.Equal(log, ui.Text("lblLogFile"));

                    ui.Choose("cbxSavedPoints", "100 points");
                    ui.Click("btnSaveData");
                    Assert.Equal("Stop Saving...", ui.Text("btnSaveData"));
                    Assert.Equal("Stop Reading", ui.Text("btnStartStopReading"));
                    // The button reverts with no click, so the capture ends by itself after 100
                    // points.
                    Assert.True(ui.WaitFor(() => ui.Text("btnSaveData") == "Save Data", 20000));
                    // The FileShare.None stream locks the log, so starting another save is refused
                    // and the button keeps its Save Data caption.
                    using (new FileStream(log, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                        ui.Click("btnSaveData");
                    Assert.Equal("Can't start saving:: File is open in another program!", Assert.Single(ui.Boxes));
                    Assert.Equal("Save Data", ui.Text("btnSaveData"));
                    ui.Click("btnStartStopReading");
                }
                string[] lines = File.ReadAllLines(log);
                Assert.StartsWith("------> Starting capture:", lines[0]);
                Assert.Equal("P Units: PSI, T Units: deg C; Average of 1 points", lines[1]);
                Assert.Equal("Status: 0 = No Error, 2 = Stale data, 3 = Fault", lines[2]);
                Assert.Equal("Sample interval: 20 msec", lines[3]);
                Assert.Equal("Time (s); Sample #;  Pressure; Temperature; Points in Report; Status", lines[4]);
                Assert.Equal(100, lines.Count(line => char.IsDigit(line[0])));
                Assert.Equal("100", lines[104].Split(';')[1].Trim());
                Assert.StartsWith("======= Ending Capture:", lines[105]);
                // Five header lines, 100 sample lines with the last one numbered 100, and one
                // closing line make 106.
                Assert.Equal(106, lines.Length);
            }
            finally
            {
                File.Delete(log);
            }
        }
    }
}
