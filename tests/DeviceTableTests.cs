/*
 * Drives the part-selection combo boxes and checks what choosing a family, interface and part does
 * to the scaling fields, pressure units, adapter note and supply voltage buttons. A custom part is
 * checked for range validation, which gates the interface box, and for how the output-scale fields
 * convert between counts and percent.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace HIDEval.Tests
{
    public class DeviceTableTests
    {
        [Fact]
        public void FamiliesComeFromTheTableAndThePromptSnapsBack()
        {
            using (Ui ui = new Ui())
            {
                ComboBox families = ui.Get<ComboBox>("cbxFamily");
                Assert.Equal(new[] { "<Select Family>", "DLH", "DLL", "DLC", "DLV", "ELVX", "AABP", "ILH" },
                    families.Items.Cast<object>().Select(item => item.ToString()));

                ui.Choose("cbxFamily", "DLV");
                // Going back to the prompt entry is undone: the family stays DLV and its interface
                // list, read as data rows, still offers I2C and SPI after its own prompt.
                families.SelectedIndex = 0;
                Assert.Equal("DLV", families.Text);
                Assert.Equal(new[] { "<Select>", "I2C", "SPI" }, ui.Get<ComboBox>("cbxPkg").Items.Cast<System.Data.DataRowView>().Select(row => row["Interface"].ToString()));
            }
        }

        [Fact]
        public void ChoosingAPartFillsScalingUnitsAdapterAndSupply()
        {
            using (Ui ui = new Ui())
            {
                ui.Part("DLC", "I2C", "DLC 1 PSI D");
                Assert.Equal("1", ui.Text("tbxMaxP"));
                Assert.Equal("-1", ui.Text("tbxMinP"));
                // The asserted limits equal 90 % and 10 % of 24-bit full scale, 16777215 × 0.9 =
                // 15099493.5 and 16777215 × 0.1 = 1677721.5 rounded, which is why percent mode
                // later shows them as 90.00 and 10.00.
                Assert.Equal("15099494", ui.Text("tbxMaxcounts"));
                Assert.Equal("1677722", ui.Text("tbxMincounts"));
                Assert.Equal("PSI", ui.Text("cbxPUnits"));
                Assert.Equal("Use Adapter:\nEK-02-ADPT03", ui.Text("lblAdapter"));
                Assert.True(ui.Get<Label>("lblAdapter").Visible);
                Assert.True(ui.Get<RadioButton>("rbn3v3").Checked);
                Assert.False(ui.Get<RadioButton>("rbn5v").Enabled);
                Assert.True(ui.Get<GroupBox>("gbxPower").Enabled);

                ui.Part("ELVX", "Analog", "ELVX 30 PSI A");
                Assert.Equal("Use Adapter:\nEK-02-ADPT02", ui.Text("lblAdapter"));
                // An analog part forces percent output, hides the counts option and moves the
                // supply to 5 V.
                Assert.True(ui.Get<RadioButton>("rbnDevpct").Checked);
                Assert.False(ui.Get<RadioButton>("rbnDevCounts").Visible);
                Assert.True(ui.Get<RadioButton>("rbn5v").Checked);
            }
        }

        [Fact]
        public void CustomPartIsValidatedBeforeItCanBeUsed()
        {
            using (Ui ui = new Ui())
            {
                ui.Part("DLH", "I2C", "Custom...");
                TextBox max = ui.Get<TextBox>("tbxMaxP"), min = ui.Get<TextBox>("tbxMinP");
                Assert.Equal("<Value>", max.Text);
                Assert.True(ui.Get<GroupBox>("gbxOutScale").Enabled);
                Assert.False(ui.Get<ComboBox>("cbxPkg").Enabled);

                min.Text = "0";
                max.Text = "abc";
                // A non-numeric maximum is marked red at once.
                Assert.Equal(Color.Red, max.BackColor);
                max.Text = "0";
                Assert.Equal(Color.Red, min.BackColor);
                // With both limits at 0 the range is empty, so both boxes turn red and the
                // interface box stays locked.
                Assert.Equal(Color.Red, max.BackColor);
                Assert.False(ui.Get<ComboBox>("cbxPkg").Enabled);

                max.Text = "15";
                Assert.Equal(SystemColors.Window, max.BackColor);
                Assert.True(ui.Get<ComboBox>("cbxPkg").Enabled);

                ui.Get<RadioButton>("rbnDevpct").Checked = true;
                Assert.Equal("90.00", ui.Text("tbxMaxcounts"));
                Assert.Equal("10.00", ui.Text("tbxMincounts"));
                ui.Get<RadioButton>("rbnDevCounts").Checked = true;
                Assert.Equal("15099494", ui.Text("tbxMaxcounts"));

                ui.Get<TextBox>("tbxMincounts").Text = "";
                ui.Get<RadioButton>("rbnDevpct").Checked = true;
                // Switching mode with an empty minimum leaves it empty instead of converting it.
                Assert.Equal("", ui.Text("tbxMincounts"));
            }
        }
    }
}
