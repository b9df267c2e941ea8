/*
 * These xUnit tests drive the Test Panel form through the Gui helper: they open it with a named
 * button, set its controls, call its handlers by name, and check the results on screen and in the
 * block read back through Form1.Comm. The constructor runs Gui.Connect before each test.
 * ConfigurationShownAndSaved also checks that the saved values are shown again after the form is
 * reopened.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LorriLix.Tests
{
    /// <summary>
    /// The Test Panel (FormNdtrm) against the controller's stand-in.
    /// </summary>
    public class TestPanelTests
    {
        public TestPanelTests() { Gui.Connect(); }

        /// <summary>
        /// Sends one fixed command and drops the first two reply bytes, so index 0 of the result is
        /// reply byte 2, and the offsets used below count from there.
        /// </summary>
        static byte[] Block()
        {
            return Form1.Comm.ExecuteCommand(new byte[] { 0x4F, 2, 0, 0 }, 4, 128).Skip(2).ToArray();
        }

        [Fact]
        public void ConfigurationShownAndSaved()
        {
            using (var s = new Gui.Opened<FormNdtrm>("buttonTestPanel"))
            {
                var f = s.Screen;
                Assert.Equal("12345678", Gui.Field<TextBox>(f, "serialNumBox").Text);
                Assert.Equal("127.0.0.1", Gui.Field<TextBox>(f, "textIpAddress").Text);
                Assert.Equal("255.0.0.0", Gui.Field<TextBox>(f, "textIpMask").Text);
                Assert.True(Gui.Field<CheckBox>(f, "checkBoxInsert5").Checked);
                Assert.False(Gui.Field<CheckBox>(f, "checkBoxXCD2Limit").Checked);

                Gui.Field<TextBox>(f, "textLicense").Text = "LIC-42";
                Gui.Field<CheckBox>(f, "checkBoxInsert3").Checked = false;
                Gui.Field<CheckBox>(f, "checkBoxXCD2Limit").Checked = true;
                Gui.Answering(DialogResult.Yes, () => Gui.Click(f, "buttonXCDsSave_Click"));
                // The first save goes through, so the block holds the license at offset 20 and the
                // changed flags at offsets 8 and 10.
                byte[] saved = Block();
                Assert.Equal("LIC-42", System.Text.Encoding.ASCII.GetString(saved, 20, 6));
                Assert.Equal(0x1B, saved[8]);
                Assert.Equal(2, saved[10]);

                // 456 is out of range for an IP octet, so the save should show exactly one message
                // and leave the block unchanged.
                Gui.Field<TextBox>(f, "textIpAddress").Text = "1.2.3.456";
                var seen = Gui.Answering(DialogResult.OK, () => Gui.Click(f, "buttonXCDsSave_Click"));
                Assert.Single(seen);
                Assert.Equal(saved, Block());

                // The limits alone: the rest of the block stays.
                Gui.Field<TextBox>(f, "textIpAddress").Text = "127.0.0.1";
                Gui.Field<CheckBox>(f, "checkBoxXCD4Limit").Checked = true;
                Gui.Answering(DialogResult.Yes, () => Gui.Click(f, "buttonLimitsSelectSave_Click"));
                // With XCD4Limit also checked, byte 10 goes from 2 to 0x0A, which is 0x02 plus
                // 0x08. Nothing else in the block changes.
                saved[10] = 0x0A;
                Assert.Equal(saved, Block());

                // With no controller, both saves say that they failed.
                Assert.ThrowsAny<Exception>(() => Form1.Comm.OpenPort("/dev/ttyS0"));
                foreach (var save in new[] { "buttonXCDsSave_Click", "buttonLimitsSelectSave_Click" })
                    Assert.Contains("Error|Cannot write to Flash 2", Gui.Answering(DialogResult.Yes, () => Gui.Click(f, save)));
                // Reconnecting before the form closes lets the second opening read the saved
                // values back.
                Gui.Connect();
            }

            // Reopening shows the values read from the controller, not ones kept by the earlier
            // form.
            using (var s = new Gui.Opened<FormNdtrm>("buttonTestPanel"))
            {
                var f = s.Screen;
                Assert.Equal("LIC-42", Gui.Field<TextBox>(f, "textLicense").Text);
                Assert.False(Gui.Field<CheckBox>(f, "checkBoxInsert3").Checked);
                Assert.True(Gui.Field<CheckBox>(f, "checkBoxXCD2Limit").Checked);
            }
        }

        [Fact]
        public void UserFlashAndOutputTest()
        {
            using (var s = new Gui.Opened<FormNdtrm>("buttonTestPanel"))
            {
                var f = s.Screen;
                Gui.Field<TextBox>(f, "tbUfOffset").Text = "16";
                Gui.Field<TextBox>(f, "tbUfLength").Text = "3";
                Gui.Field<TextBox>(f, "tbUfData").Text = "0A 1B 2C";
                Gui.Click(f, "btUfWrite_Click");
                Gui.Field<TextBox>(f, "tbUfData").Text = "";
                // Clearing the box first shows that the read fills it in again. Each byte comes
                // back as two hex digits and a space, which is why the text ends in a space.
                Gui.Click(f, "btUfRead_Click");
                Assert.Equal("0A 1B 2C ", Gui.Field<TextBox>(f, "tbUfData").Text);

                Gui.Field<TabControl>(f, "tabControl1").SelectedTab = Gui.Field<TabPage>(f, "tabPage4");
                Gui.Click(f, "buttonGpoTest_Click");
                // Pumps messages for up to 3000 until gpiRead turns nonzero. The extra pump lets
                // the test keep running before the second click, after which no failures may have
                // been counted.
                Assert.True(Gui.PumpUntil(() => Gui.Field<byte>(f, "gpiRead") != 0, 3000));
                Gui.Pump(1000);
                Gui.Click(f, "buttonGpoTest_Click");
                Assert.Equal(0, Gui.Field<ushort>(f, "gpioFailCnt"));
            }
        }

        [Fact]
        public void UpgradeScriptDownloads()
        {
            string dir = Path.Combine(Path.GetTempPath(), "lorrilix-upgrade");
            Directory.CreateDirectory(dir);
            byte[] data = Enumerable.Range(0, 16).Select(i => (byte)(i + 1)).ToArray();
            // This is the Intel HEX checksum: byte count 0x10, address bytes 0x10 and 0x00, type 0
            // and data 1..16, for a sum of 0xA8, so the checksum byte is 0x100 - 0xA8 = 0x58.
            // ":00000001FF" is the end-of-file record.
            int sum = 0x10 + 0x10 + data.Sum(b => b);
            File.WriteAllLines(Path.Combine(dir, "cpu.hex"), new[] {
                ":10100000" + string.Concat(data.Select(b => b.ToString("X2"))) + ((byte)(0x100 - (sum & 0xFF))).ToString("X2"),
                ":00000001FF" });
            File.WriteAllText(Path.Combine(dir, "xcd.s19"), FlashData.EncodeS19(Enumerable.Range(0, 100).Select(i => (byte)i).ToArray(), FlashData.targetPiccoloFlash, 0x3F0000));
            File.WriteAllBytes(Path.Combine(dir, "SBOOT_28035.B00"), Enumerable.Range(0, 70).Select(i => (byte)(3 * i)).ToArray());
            // The script has a comment line and then one line for each target, naming files in the
            // same folder.
            File.WriteAllLines(Path.Combine(dir, "upgrade.txt"), new[] { "// test script", ":CPU cpu.hex", ":XCD1 xcd.s19" });

            using (var s = new Gui.Opened<FormNdtrm>("buttonTestPanel"))
            {
                var f = s.Screen;
                Gui.Field<TextBox>(f, "texUpgradeScript").Text = Path.Combine(dir, "upgrade.txt");
                // A successful upgrade shows exactly one message, and the log box must report that
                // the upgrade finished.
                var seen = Gui.Answering(DialogResult.OK, () => Gui.Click(f, "buttonUpgrade_Click"));
                Assert.Single(seen);
                Assert.Contains("Upgrade finished succesfully", Gui.Field<TextBox>(f, "tbData").Text);
            }
        }
    }
}
