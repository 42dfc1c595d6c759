/*
 * Covers writes to the sensor's memory through the main form and through the memory dialog,
 * checking results directly in the board's static EEPROM array. Because that array is shared by
 * every test, each test here that changes it puts the old words back in a finally block. The
 * address test also shows that a successful change cuts power and that the next power-on reports
 * the new address.
 */
using System.Drawing;
using System.Windows.Forms;
using MouseApplication1.SetInterfacesDemo;
using Xunit;

namespace HIDEval.Tests
{
    public class EepromTests
    {
        [Fact]
        public void AddressChangeRefusesReservedAddressesAndShowsTheNewOneAtPowerOn()
        {
            using (Ui ui = new Ui())
            {
                try
                {
                    ui.Part("DLL", "I2C", "DLL 10 inH2O D");
                    ui.PowerOn();
                    ui.Get<NumericUpDown>("nudAddress").Value = 5;
                    ui.Click("btnChangeAdr");
                    // 5 falls in the reserved range, so the change is refused, power stays on and
                    // word 20 keeps 0x0029, which is 41, the default address.
                    Assert.Equal("Note:: I2C Addresses 4, 5, 6, 7 are reserved.", Assert.Single(ui.Boxes));
                    Assert.Equal("Turn Off", ui.Text("btnOnOff"));
                    Assert.Equal(0x0029, EvalBoard.Eeprom[20]);

                    ui.Get<NumericUpDown>("nudAddress").Value = 40;
                    ui.Click("btnChangeAdr");
                    Assert.Equal("Change Complete:: Address Change succeeded.\n Power has been turned off.", ui.Boxes[2]);
                    Assert.Equal("Turn On", ui.Text("btnOnOff"));
                    ui.PowerOn();
                    Assert.Equal("Device has I2C adddress: 40", ui.Text("lblI2Cadr"));

                    ui.Click("btnOnOff");
                    // Switching to an AABP part shows the address change works for that family
                    // too, with power cycled the same way.
                    ui.Part("AABP", "I2C", "AABP 60 KPa G");
                    ui.PowerOn();
                    Assert.True(ui.Get<Button>("btnChangeAdr").Enabled);
                    ui.Get<NumericUpDown>("nudAddress").Value = 42;
                    ui.Click("btnChangeAdr");
                    Assert.Equal("Change Complete:: Address Change succeeded.\n Power has been turned off.", ui.Boxes[4]);
                    ui.PowerOn();
                    Assert.Equal("Device has I2C adddress: 42", ui.Text("lblI2Cadr"));
                }
                finally
                {
                    EvalBoard.Eeprom[20] = 0x0029;
                }
            }
        }

        [Fact]
        public void EepromDialogReadsAndWritesTheSensor()
        {
            // The whole array is copied because the dialog writes several words, not just one.
            ushort[] saved = (ushort[])EvalBoard.Eeprom.Clone();
            using (Ui ui = new Ui())
            {
                try
                {
                    ui.Part("DLL", "I2C", "DLL 10 inH2O D");
                    ui.PowerOn();
                    ui.OnDialog(dialog =>
                    {
                        Control.ControlCollection table1 = ui.Get<TableLayoutPanel>("tlpEEPROM1", dialog).Controls;
                        Control.ControlCollection table4 = ui.Get<TableLayoutPanel>("tlpEEPROM4", dialog).Controls;
                        ui.Get<Button>("btnRead", dialog).PerformClick();
                        // Cell 21 of the first table shows word 5 and cell 25 of the fourth shows
                        // word 57, each as four hex digits with a 0x prefix.
                        Assert.Equal("0x" + EvalBoard.Eeprom[5].ToString("X4"), table1[21].Text);
                        Assert.Equal("0x" + EvalBoard.Eeprom[57].ToString("X4"), table4[25].Text);

                        table1[21].Text = "0x1234";
                        ui.Get<Button>("btnWriteAll", dialog).PerformClick();
                        Assert.Equal(0x1234, EvalBoard.Eeprom[5]);
                        // The cell is blanked before reading so the value seen afterwards can only
                        // come from the board.
                        table1[21].Text = " -- ";
                        ui.Get<Button>("btnRead", dialog).PerformClick();
                        Assert.Equal("0x1234", table1[21].Text);

                        table4[23].Text = "0xABCD";
                        table4[24].Text = "0x56EF";
                        ui.Get<Button>("btnProgDLLR", dialog).PerformClick();
                        Assert.Equal(0xABCD, EvalBoard.Eeprom[55]);
                        // The DLLR program button keeps only the high byte of the second word:
                        // 0x56EF is stored as 0x5600, while 0xABCD goes in whole.
                        Assert.Equal(0x5600, EvalBoard.Eeprom[56]);
                        Assert.Equal(Color.LightGreen, table4[24].BackColor);

                        table1[21].Text = "0x12G4";
                        ui.Get<Button>("btnWriteAll", dialog).PerformClick();
                        Assert.Equal(Color.Red, table1[21].BackColor);
                        // G is not a hex digit, so the cell turns red and word 5 keeps 0x1234; the
                        // valid write that follows shows a bad entry blocks nothing afterwards.
                        Assert.Equal(0x1234, EvalBoard.Eeprom[5]);
                        Assert.Equal("Ready.", ui.Get<Label>("lblStatus", dialog).Text);
                        table1[21].Text = "0x4321";
                        ui.Get<Button>("btnWriteAll", dialog).PerformClick();
                        Assert.Equal(0x4321, EvalBoard.Eeprom[5]);
                    });
                    ui.Click("btnDLLR");
                    ui.ThrowDialogFailure();
                    // No message and an enabled power button mean closing the dialog leaves the
                    // form usable.
                    Assert.Empty(ui.Boxes);
                    Assert.True(ui.Get<Button>("btnOnOff").Enabled);
                }
                finally
                {
                    saved.CopyTo(EvalBoard.Eeprom, 0);
                }
            }
        }

        [Fact]
        public void EepromDialogRefusesOtherFamilies()
        {
            using (Ui ui = new Ui())
            {
                ui.Part("DLV", "I2C", "DLV 15 PSI G");
                ui.PowerOn();
                ui.OnDialog(dialog =>
                {
                    ui.Get<Button>("btnRead", dialog).PerformClick();
                    // DLV is outside the readable families, so Read only adds a note and Write All
                    // stays disabled.
                    Assert.False(ui.Get<Button>("btnWriteAll", dialog).Enabled);
                });
                ui.Click("btnDLLR");
                ui.ThrowDialogFailure();
                Assert.Equal("Note:: Only DLH/R, DLL/R, and DLC can be read.", Assert.Single(ui.Boxes));
            }
        }
    }
}
