/*
 * Drives Form1.Comm through the protocol against the controller that Gui.Connect starts. It covers
 * identity and discovery, variable reads and writes, the program image and the flash areas. The
 * constructor reconnects before each test, so a test that closes the port does not affect the
 * next.
 */
using System;
using System.Linq;
using System.Threading;
using Xunit;

namespace LorriLix.Tests
{
    /// <summary>
    /// The protocol (Communication) against the controller's stand-in.
    /// </summary>
    public class DeviceTests
    {
        public DeviceTests() { Gui.Connect(); }

        [Fact]
        public void ConnectAndDiscover()
        {
            byte[] version = new byte[4], application = new byte[2];
            uint serial = 0;
            // ControllerVersion fills its ref arguments and gives null when there is no answer.
            Assert.NotNull(Form1.Comm.ControllerVersion(ref version, ref serial, ref application));
            Assert.Equal(new byte[] { 1, 0, 2, 0 }, version);
            Assert.Equal(10000000u, serial);
            Assert.Equal("127.0.0.1", Form1.Comm.GetId());
            Assert.Contains("127.0.0.1", Form1.Comm.DiscoverEthernetClients());

            // A name that does not resolve leaves no port, so commands give null.
            Assert.ThrowsAny<System.Net.Sockets.SocketException>(() => Form1.Comm.OpenPort("/dev/ttyS0"));
            Assert.False(Form1.Comm.IsOpen());
            Assert.Null(Form1.Comm.ControllerVersion(ref version, ref serial, ref application));
            // Reopens the connection that the failed OpenPort left closed.
            Gui.Connect();
        }

        [Fact]
        public void Variables()
        {
            short[] ids = Enumerable.Range(30, 12).Select(i => (short)i).ToArray();
            // Each id gets 1.5 times itself, so id 30 gets 45 and a mixed-up order would show.
            float[] vals = ids.Select(i => i * 1.5f).ToArray();
            Form1.Comm.WriteVars(ids, vals);
            Assert.Equal(vals, Form1.Comm.ReadVars(ids));

            Form1.Comm.WriteVar(13, 4.25f);
            Assert.Equal(4.25f, Form1.Comm.ReadVar(13));

            // I2cAddr routes the next write to axis 3; setting it back to 0 makes ReadVar address
            // axis 0, whose variable 14 differs.
            Form1.Comm.I2cAddr = 3;
            Form1.Comm.WriteVar(14, -2f);
            Form1.Comm.I2cAddr = 0;
            Assert.Equal(-2f, Form1.Comm.ReadVarAxis(14, 3));
            Assert.NotEqual(-2f, Form1.Comm.ReadVar(14));
        }

        [Fact]
        public void ProgramWrittenReadsBackAndADamagedOneFailsValidation()
        {
            byte[] prog = Compiler.Compile(CompilerTests.Program);
            Form1.Comm.WriteProgram(prog);
            Assert.Equal(prog, Form1.Comm.ReadProgram());

            // Byte 40 lies in the code, inside the Adler-32 over all bytes after the first four,
            // so the stored image fails its check and ReadProgram gives null.
            prog[40] ^= 0xFF;
            Form1.Comm.WriteProgram(prog);
            Assert.Null(Form1.Comm.ReadProgram());
        }

        [Fact]
        public void FlashAreasAndRestore()
        {
            byte[] record = FlashData.EncodeRecord(Enumerable.Range(0, 50).Select(i => (byte)i).ToArray(), FlashData.VarStoreSignature);
            Assert.NotNull(Form1.Comm.EraseFlash(2));
            Assert.NotNull(Form1.Comm.WriteFlash(2, record));
            // ReadFlash gives the area's first 58 bytes; chunk 1 starts at byte 40 and reads 0xFF
            // where nothing was written.
            Assert.Equal(record.Take(58), Form1.Comm.ReadFlash(2));
            Assert.Equal(record.Skip(40).Take(40).Concat(Enumerable.Repeat((byte)0xFF, 20)), Form1.Comm.ReadFlashChunk(2, 1));
            Assert.NotNull(Form1.Comm.ValidateFlash(2));
            record[20] ^= 1;
            Form1.Comm.WriteFlash(2, record);
            Thread.CurrentThread.IsBackground = true;   // no message box for the expected failure
            try { Assert.Null(Form1.Comm.ValidateFlash(2)); }
            finally { Thread.CurrentThread.IsBackground = false; }

            Form1.Comm.WriteVar(50, 7f);
            // Variable 50 is saved to flash as 7 and then changed to 8, so only RestoreFromFlash
            // can bring 7 back.
            Form1.Comm.ExecuteCommand((byte)Communication.Command.SaveFlash, 0, new double[] { 0, 90 }, true);
            Form1.Comm.WriteVar(50, 8f);
            Assert.NotNull(Form1.Comm.RestoreFromFlash());
            Assert.Equal(7f, Form1.Comm.ReadVar(50));
        }
    }
}
