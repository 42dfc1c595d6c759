/*
 * Checks the connection label through the board's life: found at start with its firmware info on a
 * label click, then absent, attached, lost and attached again, with the device controls and
 * reading panel following each state.
 */
using System.IO;
using Xunit;

namespace HIDEval.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void StartFindsTheBoardAndShowsItsFirmware()
        {
            using (Ui ui = new Ui())
            {
                Assert.Equal("Connected", ui.Text("lblConn"));
                ui.Raise("lblConn", "OnClick");
                Assert.Equal("Evaluation Board Info:: DevDefs2.csv: 50 rows \nFirmware version: 6", Assert.Single(ui.Boxes));
            }
        }

        [Fact]
        public void BoardPluggedInLaterIsFoundAndItsLossIsShown()
        {
            // The temporary file exists from creation, so the first assertions see the board as
            // unplugged; deleting it attaches the board and writing it again removes it.
            string unplugged = Path.GetTempFileName();
            try
            {
                using (Ui ui = new Ui(unplugged))
                {
                    Assert.Equal("Not Connected", ui.Text("lblConn"));
                    Assert.False(ui.Get<System.Windows.Forms.GroupBox>("gbxDevice").Enabled);

                    File.Delete(unplugged);
                    Assert.True(ui.WaitFor(() => ui.Text("lblConn") == "Connected"));
                    ui.Part("DLL", "I2C", "DLL 10 inH2O D");
                    ui.PowerOn();

                    File.WriteAllText(unplugged, "");
                    Assert.True(ui.WaitFor(() => ui.Text("lblConn") == "RECONNECT"));
                    Assert.False(ui.Get<System.Windows.Forms.Panel>("pnlReading").Visible);

                    File.Delete(unplugged);
                    Assert.True(ui.WaitFor(() => ui.Text("lblConn") == "Connected"));
                    ui.Part("DLH", "I2C", "DLH 5 inH2O G");
                    ui.PowerOn();
                    // No message is expected after the second attach, so powering a different part
                    // must work without restarting the form.
                    Assert.Empty(ui.Boxes);
                }
            }
            finally
            {
                File.Delete(unplugged);
            }
        }
    }
}
