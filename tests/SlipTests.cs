using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LorriLix.Tests
{
    /// <summary>
    /// Slips that gave wrong results on normal input, each checked where it was.
    /// </summary>
    public class SlipTests
    {
        [Fact]
        public void FlagsIO6AndIO7AreTheirOwnFlags()
        {
            byte[] p = Compiler.Compile("IO_6 = 1\r\nIO_7 = 1\r\n");
            // Code starts at byte 32 and its length is the short at byte 6; each flag assignment
            // takes 6 bytes, ending in PopFlag and its flag number, at bytes 4–5 and 10–11.
            byte[] code = p.Skip(32).Take(BitConverter.ToInt16(p, 6)).ToArray();
            Assert.Equal(new byte[] { (byte)Compiler.IMC.PopFlag, 6 }, code.Skip(4).Take(2));
            Assert.Equal(new byte[] { (byte)Compiler.IMC.PopFlag, 7 }, code.Skip(10).Take(2));
            string[] names; short[] ids;
            Compiler.GetVarList(out names, out ids, Compiler.GVL_FLAGS, 0);
            // A flag's id is 2000 plus its number, and the list stops before IO_8.
            Assert.Equal(2006, ids[Array.IndexOf(names, "IO_6")]);
            Assert.DoesNotContain("IO_8", names);
        }

        [Theory]
        [InlineData("V1 = 1-(2-3)\r\n")]
        [InlineData("V2 = 8/(4/2)\r\n")]
        public void DecompiledRightOperandKeepsItsBrackets(string source)
        {
            // Dropping the brackets would change the value: 1-(2-3) = 2 but 1-2-3 = -4, and
            // 8/(4/2) = 4 but 8/4/2 = 1.
            Assert.Equal(source, Decompiler.Decompile(Compiler.Compile(source), 1));
        }

        [Fact]
        public void IfWithoutElseEndingOnLine109()
        {
            string source = string.Concat(Enumerable.Repeat("V1 = 1\r\n", 106)) + "if V1>0\r\n   V2 = 1\r\nend\r\nV3 = 2\r\n";
            Assert.Equal(source, Decompiler.Decompile(Compiler.Compile(source), 1));
        }

        [Fact]
        public void DecompiledConstantsCompileBackUnderACommaCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                string source = "V1 = 2.5\r\nV2 = 16777215\r\n";
                Assert.Equal(source, Decompiler.Decompile(Compiler.Compile(source), 1));
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void OpenLoopShowsUhr()
        {
            Gui.Connect();
            Form1.Comm.WriteVar(72, 3.5f);
            using (var s = new Gui.Opened<FormOpenLoop>("buttonOpenLoop"))
            {
                s.Screen.StatusChanged(null);
                s.Screen.StatusChanged(new uint[2]);
                Assert.Equal("3.5", Gui.Field<DataGridView>(s.Screen, "dgvConfig")[1, 10].Value);
            }
        }

        [Theory]
        [InlineData(typeof(FormPositionLoop), "buttonPositionLoop")]
        [InlineData(typeof(FormServoTuning), "buttonServoTuning")]
        public void KeysOneAndTwoMoveTheAxis(Type screen, string button)
        {
            Gui.Connect();
            using (var s = new Gui.Opened<Form>(button))
            {
                // KeyPreview lets the form see the number keys before its focused control does.
                Assert.True(s.Screen.KeyPreview);
                Gui.Field<TextBox>(s.Screen, "txtPos1").Text = "3";
                Gui.Field<TextBox>(s.Screen, "txtPos2").Text = "4";
                // Both screen types have a handler of this name, looked up on the given type.
                var keyDown = screen.GetMethod("FormPositionLoop_KeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                keyDown.Invoke(s.Screen, new object[] { s.Screen, new KeyEventArgs(Keys.D1) });
                Assert.Equal(3f, Form1.Comm.ReadVar(9));
                keyDown.Invoke(s.Screen, new object[] { s.Screen, new KeyEventArgs(Keys.D2) });
                Assert.Equal(4f, Form1.Comm.ReadVar(9));
            }
        }

        [Fact]
        public void SettingsGridValueByColumnAndListRowFromText()
        {
            using (var f = new Form())
            {
                var g = SettingsGridTests.Built(f);
                // Column indices reach both values of the Count row: 0 holds the built 7, and 1
                // holds the new 9.
                g.SetValueByTag(4, 1, 9);
                Assert.Equal(9, g.ValueByTag(4, 1));
                Assert.Equal(7, g.ValueByTag(4, 0));

                g.FromText(g.ToText());
                Assert.Equal("Low-Pass", g.ValueByTag(2));
            }
        }

        [Theory]
        [InlineData("buttonXCDsSave_Click", "1.2.3.456", "255.0.0.0", "Error|Invalid IP Address")]
        [InlineData("buttonXCDsSave_Click", "127.0.0.1", "255.0.0.999", "Error|Invalid Net Mask")]
        [InlineData("buttonLimitsSelectSave_Click", "1.2.3.456", "255.0.0.0", "Error|Invalid IP Address")]
        [InlineData("buttonLimitsSelectSave_Click", "127.0.0.1", "255.0.0.999", "Error|Invalid Net Mask")]
        public void ConfigurationErrorsShowTheirMessage(string handler, string ip, string mask, string dialog)
        {
            Gui.Connect();
            using (var s = new Gui.Opened<FormNdtrm>("buttonTestPanel"))
            {
                Gui.Field<TextBox>(s.Screen, "textIpAddress").Text = ip;
                Gui.Field<TextBox>(s.Screen, "textIpMask").Text = mask;
                // Answering clicks OK on each message box and returns "caption|text", so exactly
                // one error box is expected; 456 and 999 are both above 255.
                Assert.Equal(new[] { dialog }, Gui.Answering(DialogResult.OK, () => Gui.Click(s.Screen, handler)));
            }
        }

        [Fact]
        public void HexFileStartingAtAddressZero()
        {
            string file = Path.Combine(Path.GetTempPath(), "lorrilix-zero.hex");
            // Two 16-byte data records at addresses 0 and 0x10 with the bytes 0 to 31, then the
            // end-of-file record.
            File.WriteAllLines(file, new[] { ":10000000000102030405060708090A0B0C0D0E0F78", ":10001000101112131415161718191A1B1C1D1E1F68", ":00000001FF" });
            using (var f = new FormNdtrm())
            {
                byte[] o = (byte[])typeof(FormNdtrm).GetMethod("ReadHexFile", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(f, new object[] { file, false });
                // The output is 40 bytes: an 8-byte head whose first word equals that length and
                // whose second is 0, the records' first address, then the 32 data bytes.
                Assert.Equal(40u, BitConverter.ToUInt32(o, 0));
                Assert.Equal(0u, BitConverter.ToUInt32(o, 4));
                Assert.Equal(Enumerable.Range(0, 32).Select(i => (byte)i), o.Skip(8));
            }
        }
    }
}
