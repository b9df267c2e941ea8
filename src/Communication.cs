/*
 * Sends numbered commands to a device over either a serial line or UDP and decodes its replies.
 * OpenPort picks the transport from the Id and stores it in a static field shared by every
 * instance. Most command calls end in that transport's ExecuteCommand, which clears stale input,
 * sends one framed command and waits up to ReceiveTimeout for one reply. A command is its code
 * byte followed by parameters encoded by the ComTable row at that code; replies carry a status in
 * byte 1, where 2 marks an error, and data from byte 2. Variable reads and writes, program images
 * and flash images are split into batches of 10 ids, 7 id/value pairs or 40 bytes, sent one after
 * another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;

namespace LorriLix
{
    public class Communication
    {
        /// <summary>
        /// Each value is the byte sent first in a command and also the index of that command's row
        /// in ComTable. Info (19) has an "invalid" row, so the typed wrappers would encode its
        /// parameters with row 0's types; ControllerVersion sends it directly, with no parameters.
        /// </summary>
        public enum Command : byte
        {
            Move =                  1,    //<TARGET>
            AssignInt16 =           2,    //<axis#>  <readvar>  <vel_ff> <acc_ff> <out_ff>  <openloop_frq=0>  <bits=0>
            Assign =                3,    //<axis#>  <feedback_port> <P_gain> <I_gain> <D_gain> ... <open-loop_frq=0>  <bits=0>
            Home =                  4,    //<axis#> <dir> <target> <home_in_mask>         //<MOVE_HOME> <axis#> <direction: +1 or -1> <desired_position_in_counts> <inputfilterbit> 
            VelocityLoop =		    6,	  //<TARGET>                                      //<MOVE_VELOCITYLOOP> <axis#> <desired_velocity_in_counts_per_sec> 
            OpenLoop =			    7,	  //<DIRECT>                                      //<MOVE_SETPWM> <axis#> <desired_pwm_in_percent_of_max> 
		    Nop =                   10,   //                                              // Causes nothing to happen
            SaveFlash =             13,   //                                              // Stores parameters in flash memory so they survive reset
            RestoreFlash =          14,   //                                              // Restores all defaults
            SetSerial =             15,   //                                              // Changes serial number
            SetAddress =            16,   //                                              // Changes address returned as i2c:2 / 
            Enable =                17,   //                                              // Removes torque from all PWM output pairs
            Disable =               18,   //                                              // Restores torque to all PWM output pairs
            Info =                  19,   //                                              // Provides info on the device and returns all registered values
            Monitor =               20,   //                                              // To set monitoring variable to return information on a specified axis
            MonitorAddr =           21,   //                                              // To set monitoring variable to return information on a specified axis
            Mode =			        22,   //                                              // Specifies control mode for a PWM output pair: 0-torque (open loop); 1-velocity (closed loop); 2-position (closed loop) ...
            Kill =                  23,   
            ReportInt16 =		    25,	  // 8bit(16bit)-COM, assign parameters                     // Returns velocity feedforward, new position, position error, new velocity, velocity error, open-loop feedforeward, PID sum, new acceleration, acceleration error, PWM, safety status.
            Report =                26,   // 8bit-COM; Returns velocity feedforward, new position, position error, new velocity, velocity error, open-loop feedforeward, PID sum, new acceleration, acceleration error, PWM, safety status.

            FeedbackDirection =     30,   // 8bit-COM; change direction of the motor feedback counter           
            OutDirection =          31,   // 8bit-COM; change direction of motor outputs                        
            Config =                32,   // 8bit(16bit)-COM, only direction parameter
	
            PwmDatum =              38,   //<axis#> <direction> <timeout_ms> 	            //<TCOMMAND_PWMDATUM> <axis#> <direction: +1 or -1> <timeout_in_ms>
            EnableSafetyInputs =    39,   // 8bit-COM; axis#; def.value; use this to activate/deactivate particular safety input when it is set to the 'switch off' value
            WriteProgram = 42,          // writes program to ram, overwriting what was there, gets wiped out at reset
            ReadProgram = 43,           // reads program from ram, one 40-byte chunk at a time
            ValidateProgram = 44,       // Validates syntax of program
            ExecuteProgram = 45,        // executes program - this frees up interpreter to run the program completely on the module
            StopProgram = 46,           // stops execution of the program
            DebugProgram = 47,          // trace
            PauseProgram = 48,          // debugging
            ResumeProgram = 49,         // debugging
            GetStack = 50,              // debugging

            EraseFlash = 51,            // erases a given user area of the internal flash
            WriteFlash = 52,            // writes a chunk to a given user area of internal flash
            ReadFlash = 53,             // reads a chunk from a given user area of internal flash
            ValidateFlash = 54,         // compares program and flash content (valid CRC) of a given user area

            GetConfigurationRevision =  55,

	        ResaveFlash =           63,  // 8bit-COM; and PARAM
        }


        /// <summary>
        /// One row of the command table. ComTxt is the lowercase command name, and "invalid" marks
        /// unused codes. Timeout is a reply wait in milliseconds, where 0 keeps the port's current
        /// wait. nParams is the declared parameter count and matches the length of ParamType in
        /// every row that has one. ParamType lists each parameter's PT_ code in send order.
        /// </summary>
        public struct ComDesc
        {
            public string ComTxt;
            public int Timeout;
            public short nParams;
            public byte[] ParamType;

            public ComDesc(string aComTxt, int aTimeout, short anParams, byte[] aParamType)
            {
                ComTxt = aComTxt;
                Timeout = aTimeout;
                nParams = anParams;
                ParamType = aParamType;
            }
        }

        /// <summary>
        /// Indexed by command byte, so row n must describe command n; inserting or removing a row
        /// shifts every later lookup. Rows run from 0 to 63. Codes past the end get timeout 0, and
        /// the bool wrappers use row 0's ten float types for such codes and for any "invalid" row.
        /// The 5000 ms rows are save, restore, eraseflash, writeflash and resave.
        /// </summary>
        public ComDesc[] ComTable = { //must be ordered by command number
			new ComDesc("invalid", 0, 10, new byte[]{PT_F32,PT_F32,PT_F32,PT_F32,PT_F32,PT_F32,PT_F32,PT_F32,PT_F32,PT_F32}),
			new ComDesc("move", 0, 1, new byte[]{PT_F32}),
			new ComDesc("assignint16", 0, 20, new byte[]{PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16}),
			new ComDesc("assign", 0, 14, new byte[]{PT_I16,PT_F32,PT_I16,PT_F32,PT_I16,PT_F32,PT_I16,PT_F32,PT_I16,PT_F32,PT_I16,PT_F32,PT_I16,PT_F32}),
			new ComDesc("home", 0, 4, new byte[]{PT_I8,PT_F32,PT_F32,PT_F32}),
			new ComDesc("invalid", 0, 0, null),
			new ComDesc("velocityloop", 0, 1, new byte[]{PT_F32}),
			new ComDesc("openloop", 0, 1, new byte[]{PT_F32}),
			new ComDesc("invalid", 0, 0, null),
			new ComDesc("invalid", 0, 0, null),
			new ComDesc("nop", 0, 0, null),
			new ComDesc("invalid", 0, 0, null),
			new ComDesc("invalid", 0, 0, null),
			new ComDesc("save", 5000, 2, new byte[]{PT_I8,PT_I8}),
			new ComDesc("restore", 5000, 2, new byte[]{PT_I8,PT_I8}),
			new ComDesc("setserial", 0, 3, new byte[]{PT_I8,PT_I8,PT_I32}),
			new ComDesc("setaddress", 0, 3, new byte[]{PT_I8,PT_I8,PT_I8}),
			new ComDesc("enable", 0, 0, null),
			new ComDesc("disable", 0, 0, null),
			new ComDesc("invalid", 0, 0, null),
			new ComDesc("monitor", 0, 3, new byte[]{PT_I8,PT_I16,PT_F32}),
			new ComDesc("monitoraddr", 0, 3, new byte[]{PT_I8,PT_I16,PT_F32}),
			new ComDesc("pwmmode", 0, 3, new byte[]{PT_I8,PT_I8,PT_I8}),
			new ComDesc("kill", 0, 0, null),
			new ComDesc("invalid", 0, 0, null),
			new ComDesc("reportint16", 0, 20, new byte[]{PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16}),
			new ComDesc("report", 0, 10, new byte[]{PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16,PT_I16}),
			new ComDesc("invalid", 0, 0, null),
			new ComDesc("invalid", 0, 0, null),
			new ComDesc("invalid", 0, 0, null),
			new ComDesc("feedbackdirection", 0, 1, new byte[]{PT_I8}),
			new ComDesc("outdirection", 0, 1, new byte[]{PT_I8}),
			new ComDesc("config", 0, 8, new byte[]{PT_I16,PT_F32,PT_F32,PT_F32,PT_F32,PT_F32,PT_F32,PT_F32}),
			new ComDesc("ppi", 0, 3, new byte[]{PT_F32,PT_F32,PT_I32}),
			new ComDesc("invalid", 0, 0, null),
			new ComDesc("invalid", 0, 0, null),
			new ComDesc("invalid", 0, 0, null),
			new ComDesc("invalid", 0, 0, null),
			new ComDesc("pwmdatum", 0, 3, new byte[]{PT_F32,PT_F32,PT_F32}),
			new ComDesc("safetyinvert", 0, 3, new byte[]{PT_I8,PT_I8,PT_I8}),
			new ComDesc("safetydisable", 0, 3, new byte[]{PT_I8,PT_I8,PT_I8}),
			new ComDesc("invalid", 0, 0, null),
			new ComDesc("writeprogram", 0, 0, null),
			new ComDesc("readprogram", 0, 0, null),
			new ComDesc("validateprogram", 0, 0, null),
			new ComDesc("executeprogram", 0, 0, null),
			new ComDesc("stopprogram", 0, 0, null),
			new ComDesc("debugprogram", 0, 1, new byte[]{PT_I8}),
			new ComDesc("pauseprogram", 0, 0, null),
			new ComDesc("resumeprogram", 0, 1, new byte[]{PT_I8}),
			new ComDesc("getstack", 0, 1, new byte[]{PT_I8}),
			new ComDesc("eraseflash", 5000, 3, new byte[]{PT_I8,PT_I8,PT_I8}),
			new ComDesc("writeflash", 5000, 0, null),
			new ComDesc("readflash", 0, 2, new byte[]{PT_I8,PT_I8}),
			new ComDesc("validateflash", 0, 1, new byte[]{PT_I8}),
			new ComDesc("getconfigurationrevision", 0, 0, null),

			new ComDesc("invalid", 0, 0, null),
			new ComDesc("invalid", 0, 0, null),
			new ComDesc("invalid", 0, 0, null),
			new ComDesc("invalid", 0, 0, null),
			new ComDesc("invalid", 0, 0, null),
			new ComDesc("invalid", 0, 0, null),
            new ComDesc("invalid", 0, 0, null),
            new ComDesc("resave", 5000, 2, new byte[]{PT_I8,PT_I8})
            };

        /// <summary>
        /// Parameter type codes held in ParamType. PT_I8 sends one byte, PT_I16 two, PT_I32 and
        /// PT_F32 four each, all in BitConverter's host byte order. Any other code sends nothing
        /// for that parameter.
        /// </summary>
        public const byte    PT_I8 = 0;
        public const byte    PT_I16 = 1;
        public const byte    PT_I32 = 2;
        public const byte    PT_F32 = 3;

        /// <summary>
        /// Two-byte marker that opens every serial frame in both directions; Synchronize skips
        /// input until it has seen the two bytes in sequence.
        /// </summary>
        private const byte RS_SYNC1 = 0xE4;
        private const byte RS_SYNC2 = 0xA5;

        /// <summary>
        /// Chunk sizes of the protocol. The methods below write the same values as literals: 40
        /// bytes per program or flash chunk, 10 ids per read and 7 id/value pairs per write.
        /// Changing a size therefore means changing those literals too.
        /// </summary>
        private const byte PROG_CHUNK = 40;
        private const byte FLASH_CHUNK = 40;
        private const byte VARREAD_CHUNK = 10;
        private const byte VARWRITE_CHUNK = 7;


		/// <summary>
		/// Transport behind Communication. ExecuteCommand sends one addressed command and returns
		/// the reply payload or null, and ExecuteCommandBlock runs a prepared list of commands.
		/// ReceiveTimeout is the reply wait in milliseconds, which Communication raises for the
		/// duration of slow commands.
		/// </summary>
		private abstract class cPort
        {
            public int ReceiveTimeout;
            public abstract void Send(byte[] dgram, int len, byte Addr);
            public abstract byte[] Receive();
            public abstract byte[] ExecuteCommand(byte[] Message, byte Count, byte Addr);
            public abstract byte[] ExecuteCommandBlock(byte[] Message, int len);
            public abstract string GetId();
            public abstract void Close();
        }

        /// <summary>
        /// Serial link that frames each command as sync pair, address, length and payload; replies
        /// are read back in the same shape.
        /// </summary>
        private class cSerial: cPort
        {
            /// <summary>
            /// Static, so all cSerial objects share one SerialPort: constructing a new one replaces
            /// it, and Close sets it to null for all of them.
            /// </summary>
            private static SerialPort port;

            byte cAddr;
            /// <summary>
            /// Opens the port at 115200 baud, 8 data bits, no parity, one stop bit and no
            /// handshake, with 1000 ms read and write timeouts. Input already waiting when the port
            /// opens is discarded. Open throws if the name cannot be opened, and OpenPort catches
            /// that and shows the message.
            /// </summary>
            public cSerial(string Name) 
            {
                port = new SerialPort(Name, 115200);
                port.DataBits = 8;
                port.DiscardNull = false;
                port.DtrEnable = false;
                port.Handshake = Handshake.None;
                port.Parity = Parity.None;
                port.ReceivedBytesThreshold = 1;
                port.StopBits = StopBits.One;
                port.ReadBufferSize = 4096;
                port.WriteBufferSize = 2048;
                port.ReadTimeout = 1000;
                ReceiveTimeout = 1000;
                port.WriteTimeout = 1000;
                port.Open();
                port.DiscardInBuffer();
            }

            public override void Close()
            {
                if (port != null) 
                    port.Close();

                port = null;
            }
            /// <summary>
            /// Changes the speed of the open port; DownloadSecondaryBoot uses it to drop to 38400
            /// and return to 115200.
            /// </summary>
            public void SetBaudRate(int baudRate)
            {
                port.BaudRate = baudRate;
            }

            /// <summary>
            /// Byte-by-byte handshake. Input is cleared so that the next byte read is the answer to
            /// this one, and the call returns true only if that byte equals the byte sent. A read
            /// timeout of 1000 ms or any other failure returns false instead of throwing.
            /// </summary>
            public bool SendWithEcho(Byte c)
            {
                byte[] a = { c };
                try
                {
                    port.DiscardInBuffer();
                    port.Write(a, 0, 1);
                    port.Read(a, 0, 1);

                    return (a[0] == c);
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// Consumes input until it has read RS_SYNC1 directly followed by RS_SYNC2, leaving the
            /// stream at the byte after the marker. Read timeouts are swallowed and the search goes
            /// on until the elapsed time exceeds port.ReadTimeout; after that, the last exception
            /// is rethrown to Receive.
            /// </summary>
            void Synchronize()
            {
                byte b;

                Stopwatch sw = new Stopwatch();
                sw.Start();

                while (true)
                {
                    try
                    {
                        b = (byte)port.ReadByte();

                        // Repeated E4 bytes keep this loop testing, so E4 E4 A5 is still found.
                        // Any other byte drops back to the outer loop, which then looks for a
                        // fresh E4.
                        while (b == RS_SYNC1)
                        {
                            b = (byte)port.ReadByte();

                            if (b == RS_SYNC2)
                            {
                                return;
                            }
                        }
                    }
                    catch (Exception bad) { b = 0; if (sw.ElapsedMilliseconds > port.ReadTimeout) throw bad; }
                }
            }

		    /// <summary>
		    /// Writes a 4-byte header (sync pair, address, payload length) and then the first len
		    /// bytes of dgram. len has to fit the single length byte.
		    /// </summary>
		    public override void Send(byte[] dgram, int len, byte Addr){ 
			    byte[] header = { RS_SYNC1, RS_SYNC2, Addr, (byte)len }; 
																  
			    port.Write(header, 0, 4);
			    port.Write(dgram, 0, len);
		    }

		    /// <summary>
		    /// Waits for the sync marker using ReceiveTimeout, then reads with a 1000 ms per-byte
		    /// timeout. It skips the byte in the address position, reads a length byte, and returns
		    /// that many payload bytes. Any failure, including a timeout partway through a frame,
		    /// returns null. The finally block resets ReadTimeout to 1000 either way.
		    /// </summary>
		    public override byte[] Receive()
            {
                try
                {
                    port.ReadTimeout = ReceiveTimeout;
					Synchronize();
                    port.ReadTimeout = 1000;
					port.ReadByte();

					byte len = (byte)port.ReadByte();
					byte[] ans = new byte[len];
					for(byte i = 0; i < len; i++){
						ans[i] = (byte)port.ReadByte();
					}

                    return ans;
                }
                catch { }
                finally
                {
                    port.ReadTimeout = 1000;
                }

				return null;
		    }

		    /// <summary>
		    /// Locks this object, which is also what DownloadSecondaryBoot locks, so concurrent
		    /// callers exchange whole request/reply pairs. Stale input is discarded first so an old
		    /// reply cannot be taken for this one. There is no retry: if no reply arrives, the
		    /// result is null.
		    /// </summary>
		    public override byte[] ExecuteCommand(byte[] Message, byte Count, byte Addr){
			    lock(this){
				    port.DiscardInBuffer();
					
				    Send(Message, Count, Addr);
				
					Thread.Sleep(3);

                    return Receive();
                }
		    }

            /// <summary>
            /// Runs a block laid out as records of [address][size][size payload bytes], one command
            /// at a time. It builds the same answer shape the UDP device returns: an 8-byte header
            /// (FC 18, total length at bytes 2–3, zeros at 4–5, error count at 6–7) followed by
            /// each reply payload in order. Example: records of sizes 3 and 5 move offset 0 → 5 →
            /// 12, and replies of 4 and 6 bytes give a length of 8 + 10 = 18.
            /// </summary>
            public override byte[] ExecuteCommandBlock(byte[] Message, int length)
            {
                int offset = 0;
                List<byte> cs = new List<byte>();

                cs.Add(0xFC);
                cs.Add(0x18);
                for (int i = 0; i < 6; i++) cs.Add(0);

                int len = 8;
                int errs = 0;
                while (offset < length)
                {
                    byte size = Message[offset + 1];
                    byte[] c = new byte[size];
                    Buffer.BlockCopy(Message, offset + 2, c, 0, size);

                    byte[] r = ExecuteCommand(c, size, Message[offset]);
                    // A command that gets no reply aborts the whole block with null, and later
                    // records are not sent.
                    if (r == null) return null;
                    // A reply shorter than two bytes, or with status 2 in byte 1, counts as an
                    // error, but the remaining records still run.
                    if (r.Length < 2 || r[1] == 2) errs++;
                    cs.AddRange(r);

                    len += r.Length;

                    offset += (size + 2);
                }

                byte[] chunk = cs.ToArray();
                // Only the low two bytes of each int are written, in host byte order.
                Buffer.BlockCopy(BitConverter.GetBytes(len), 0, chunk, 2, 2);
                Buffer.BlockCopy(BitConverter.GetBytes(errs), 0, chunk, 6, 2);

                // Any counted error discards the collected replies, so the caller sees null. The
                // UDP path behaves the same way when its status byte 6 is not zero.
                return (errs == 0) ? chunk : null;
            }

            /// <summary>
            /// Returns the port name, or null once Close has cleared the shared port.
            /// </summary>
            public override string GetId()
            {
                return port?.PortName;
            }

        }

        /// <summary>
        /// UDP link to one device at port 5957. Every datagram starts with an 8-byte header: FC 18,
        /// total packet length in 2 bytes, a 2-byte message id, then 2 and 0. The message id goes
        /// up by one per send and wraps past 65535. Single commands also put address and length
        /// bytes before the payload.
        /// </summary>
        private class cEthernet : cPort
        {
            private UdpClient uc;
            private ushort mId;
            private bool Blocking;

            public cEthernet(string Ip)
            {
                try
                {
                    // Local port 0 lets the system pick a free port. Connect makes the device the
                    // default destination, and Receive compares each reply's source against that
                    // endpoint.
                    uc = new UdpClient(0);
                    uc.Connect(Ip, 5957);
                    ReceiveTimeout = 1000;
                    mId = 0;
                }
                catch
                {
                    // An address that cannot be resolved or connected makes no port; OpenPort's
                    // caller gets the error.
                    throw;
                }
            }

            public override void Close()
            {
                uc?.Close();
            }

		    // Sends an already composed block of commands
		    public void Send(byte[] message, int len){
                ushort packetLen = (ushort)(len + 8);
                byte[] dgram = new byte[packetLen];
                dgram[0] = 0xFC;
                dgram[1] = 0x18;
                Array.Copy(BitConverter.GetBytes(packetLen), 0, dgram, 2, 2);
                Array.Copy(BitConverter.GetBytes(mId), 0, dgram, 4, 2);

                dgram[6] = 2;
                dgram[7] = 0;	//EXT has no meaning

                Buffer.BlockCopy(message, 0, dgram, 8, len);
					
			    uc.Send(dgram, packetLen);
				mId++;
		    }

		    /// <summary>
		    /// Single command: the header, then the address at byte 8 and the payload length at
		    /// byte 9, with the payload from byte 10. Example: a 7-byte payload gives a packetLen
		    /// of 17, which a little-endian host writes as 11 00 at bytes 2–3.
		    /// </summary>
		    public override void Send(byte[] message, int len, byte Addr){
                ushort packetLen = (ushort)(len + 10);
                byte[] dgram = new byte[packetLen];
                dgram[0] = 0xFC;
                dgram[1] = 0x18;
                Array.Copy(BitConverter.GetBytes(packetLen), 0, dgram, 2, 2);
                Array.Copy(BitConverter.GetBytes(mId), 0, dgram, 4, 2);

				dgram[6] = 2;
				dgram[7] = 0;	//EXT has no meaning

				dgram[8] = Addr;
				dgram[9] = (byte)len;
				Array.Copy(message, 0, dgram, 10, len);
					
			    uc.Send(dgram, packetLen);
				mId++;		
		    }

		    // Receives the reply packet from the connected device
            // Strip: set to false if you want the full return packet
            public byte[] Receive(bool Strip)
            {
                IPEndPoint extHost = new IPEndPoint(IPAddress.Any, 0);

                Stopwatch sw = new System.Diagnostics.Stopwatch();

                int timeout;
                sw.Start();
                while ((timeout = this.ReceiveTimeout - (int)sw.ElapsedMilliseconds) > 0)
                {
                    uc.Client.ReceiveTimeout = timeout;
                    byte[] ret;
                    try
                    {
                        ret = uc.Receive(ref extHost);
                    }
                    catch (Exception) // timeout or socket closed -> return null value
                    {
                        return null;
                    }

                    // reply is from the expected device
                    if (extHost.Equals(uc.Client.RemoteEndPoint))
                    {
                        // FC 18 read as a little-endian UInt16 is 0x18FC. A status byte 6 of 0xF0
                        // or above counts as malformed; the exception leaves ExecuteCommand and
                        // reaches the caller.
                        if (BitConverter.ToUInt16(ret, 0) != 0x18fc || ret[6] >= 0xf0) throw new InvalidOperationException("Format error");

                        if (Strip)
                        {
                            // Example: a reply with byte 9 = 6 must have 16 in bytes 2–3, and the
                            // 6 payload bytes are copied out from byte 10.
                            if (BitConverter.ToUInt16(ret, 2) != ret[9] + 10) throw new InvalidOperationException("Format error");
                            
                            byte[] ans = new byte[ret[9]];
                            Buffer.BlockCopy(ret, 10, ans, 0, ret[9]);
                            return ans;
                        }

                        return ret;
                    }
                }

                return null;
            }

            /// <summary>
            /// The cPort form always strips the header, so callers see only the device payload.
            /// </summary>
            public override byte[] Receive(){ return Receive(true); }

            /// <summary>
            /// Drains datagrams already queued on the socket, so a late answer to an earlier
            /// request is not read as the reply to the next one.
            /// </summary>
            public void Discard()
            {
                IPEndPoint extHost = new IPEndPoint(IPAddress.Any, 0);
                while (uc.Available > 0) uc.Receive(ref extHost);
            }

		    /// <summary>
		    /// Under a lock on this object, clears queued datagrams, then tries up to three times.
		    /// Each try uses a new message id and a full ReceiveTimeout wait, so a silent device
		    /// costs up to three timeouts before null is returned.
		    /// </summary>
		    public override byte[] ExecuteCommand(byte[] Message, byte Count, byte Addr){

                lock (this)
                {
                    Discard();

                    int trial = 0;
                    while (trial < 3)
                    {
                        Send(Message, Count, Addr);
                        byte[] Retval = Receive();

                        if (Retval != null) return Retval;
                        trial++;
                    }
                }

                return null;
		    }

		    /// <summary>
		    /// Same three-try pattern for a prepared block, but the reply keeps its header. It is
		    /// returned only when status byte 6 is 0; otherwise the result is null and there is no
		    /// further try.
		    /// </summary>
		    public override byte[] ExecuteCommandBlock(byte[] Message, int len)
            {
                lock (this)
                {
                    Discard();

                    int trial = 0;
                    while (trial < 3)
                    {
                        Send(Message, len);
                        byte[] Retval = Receive(false);

                        if (Retval != null) return (Retval[6] == 0) ? Retval : null;
                        trial++;
                    }
                }

                return null;
            }

            /// <summary>
            /// Host part of the remote endpoint (the text before the first colon), or null when
            /// there is no socket or endpoint.
            /// </summary>
            public override string GetId()
            {
                return uc?.Client?.RemoteEndPoint?.ToString()?.Split(':')?[0];
            }
        }

		/// <summary>
		/// One transport for the whole process: every Communication instance sends through it, and
		/// OpenPort replaces it.
		/// </summary>
		private static cPort port;

        /// <summary>
        /// Static socket on a system-chosen port, kept open across calls; only
        /// DiscoverEthernetClients uses it.
        /// </summary>
        private static UdpClient Discover = new UdpClient(0);
        // The broadcast address, unless App.config's appSettings name another.
        private static IPAddress DiscoverAddress = IPAddress.Parse(System.Configuration.ConfigurationManager.AppSettings["DiscoverAddress"] ?? IPAddress.Broadcast.ToString());
        /// <summary>
        /// Fixed 8-byte probe sent by DiscoverEthernetClients.
        /// </summary>
        private static byte[] DiscoverString = { (byte)'X', (byte)'C', (byte)'D', (byte)'d', 0x35, 0x0f, 0xd6, 0x8f };
        /// <summary>
        /// Device address used by every call that takes no explicit address, including the typed
        /// ExecuteCommand overloads, ReadVars, WriteVars, and the program and flash transfers.
        /// </summary>
        public byte I2cAddr;
        public String comname;

        /// <summary>
        /// Chooses whether a ReadVars failure is shown in a message box (on foreground threads
        /// only) or reported only through NaN or null results.
        /// </summary>
        public enum ErrorOption{
            DisplayMessage,
            NoMessage
        };

        /// <summary>
        /// An Id starting with "COM", in any letter case, opens the serial link; anything else is
        /// taken as a UDP host name or address. Both branches close the previous transport first.
        /// </summary>
        public bool OpenPort(string Id)
        {
            if (String.Compare(Id, 0, "COM", 0, 3, ignoreCase: true) == 0)
            {
                try
                {
                    if (port != null) port.Close();
                    port = new cSerial(Id);
                }
                catch (Exception e)
                {
                    port = null;
                    MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                if (port != null) port.Close();
                port = null;
                port = new cEthernet(Id);
            }

            // Returns true even when opening the serial port failed; IsOpen shows whether a port
            // is actually in place. A network address that cannot be opened throws and leaves no
            // port.
            return true;
        }

        /// <summary>
        /// Only valid while the serial transport is in place; with the UDP link the cast throws
        /// InvalidCastException.
        /// </summary>
        public void SetBaudRate(int baudRate){
        	((cSerial)port).SetBaudRate(baudRate);
        }

		/// <summary>
		/// Serial-only, like SetBaudRate; returns the echo result from cSerial.SendWithEcho.
		/// </summary>
		public bool SendWithEcho(Byte c){
			return ((cSerial)port).SendWithEcho(c);
		}

        /// <summary>
        /// True whenever a transport object exists; ValidatePort gives the same answer.
        /// </summary>
        public bool IsOpen()
        {
            return port != null;
        }

        /// <summary>
        /// Collects answers for a window of 200 ms from the send, with each receive waiting only
        /// for the time left. The first timeout or socket error ends collection and returns what
        /// was gathered. Duplicate addresses are not removed.
        /// </summary>
        public string[] DiscoverEthernetClients()
        {
            // Sends the fixed probe to port 7719 of DiscoverAddress; every device that answers
            // within the window is listed by source IP.
            Discover.Send(DiscoverString, 8, new IPEndPoint(DiscoverAddress, 7719));

            List<string> IPs = new List<string>();

            IPEndPoint RemoteIpEndPoint = new IPEndPoint(IPAddress.Any, 0);
            Stopwatch sw = new System.Diagnostics.Stopwatch();

            sw.Start();
            try
            {
                while (true)
                {
                    // Example: 150 ms into the window, the next wait is 50 ms.
                    Discover.Client.ReceiveTimeout = 200 - (int)sw.ElapsedMilliseconds;
                    byte[] Ret = Discover.Receive(ref RemoteIpEndPoint);
                    String IP = RemoteIpEndPoint.Address.ToString();
                    IPs.Add(IP);
                }
            }
            catch
            {
            }

            return IPs.ToArray();
        }

        public bool ValidatePort() {
            if (port == null) {
                return false;
            } else return true;
        }

        /// <summary>
        /// Sends to I2cAddr without reading a reply; with no port, nothing is sent.
        /// </summary>
        private void WriteCommand(byte[] command, byte count)
        {
            if (ValidatePort())
            {
                port.Send(command, count, I2cAddr);
            }
        }

        /// <summary>
        /// Sends a prepared command to Addr and returns its payload, or null with no port. A
        /// Timeout of 0 or less uses the port's current ReceiveTimeout. A positive value replaces
        /// it and shows the wait cursor for this call only; the finally block restores both even if
        /// the exchange throws.
        /// </summary>
        public byte[] ExecuteCommand(byte[] Message, byte Count, byte Addr, int Timeout = -1)
        {
            if (port == null)
                return null;

            else if (!(Timeout > 0))
            {
                return port.ExecuteCommand(Message, Count, Addr);
            } 
            else
            {
                int tmr = port.ReceiveTimeout;
                Cursor tmp = Cursor.Current;

                port.ReceiveTimeout = Timeout;
                Cursor.Current = Cursors.WaitCursor;

                try
                {
                    return port.ExecuteCommand(Message, Count, Addr);
                }
                finally
                { 
                    port.ReceiveTimeout = tmr;
                    Cursor.Current = tmp;
                }
            }
        }

        /// <summary>
        /// Builds [command][parameters] in a 50-byte buffer, encoding pars[i] by parTypes[i], and
        /// sends offset bytes to the address given by axis rather than I2cAddr. Fewer values than
        /// types is accepted, while more throws. Example: Assign with 5 and 1.5 (types I16, F32)
        /// gives 03 05 00 00 00 C0 3F and offset 7 on a little-endian host. The reply wait comes
        /// from the table row.
        /// </summary>
        public byte[] ExecuteCommandAxis(byte command, byte axis, double[] pars, byte[] parTypes)
        {
            if (port == null) return null;

            byte[] command_block = new byte[50];
            command_block[0] = command;
            int offset = 1;

            if (pars != null)
            {
                for (int i = 0; i < pars.Length; i++)
                {
                    if (parTypes == null || i >= parTypes.Length)
                    {
                        throw new InvalidOperationException("More parameters than required");
                    }

                    if (parTypes[i] == Communication.PT_I8)
                    {
                        // A double is cast to the target type, so a fraction is truncated toward
                        // zero.
                        command_block[offset++] = (byte)pars[i];
                    }
                    else if (parTypes[i] == Communication.PT_I16)
                    {
                        Array.Copy(BitConverter.GetBytes((Int16)pars[i]), 0, command_block, offset, 2);
                        offset += 2;
                    }
                    else if (parTypes[i] == Communication.PT_I32)
                    {
                        Array.Copy(BitConverter.GetBytes((Int32)pars[i]), 0, command_block, offset, 4);
                        offset += 4;
                    }
                    else if (parTypes[i] == Communication.PT_F32)
                    {
                        Array.Copy(BitConverter.GetBytes((float)pars[i]), 0, command_block, offset, 4);
                        offset += 4;
                    }
                }
            }

            return ExecuteCommand(command_block, (byte)(offset), axis, command < ComTable.Length ? ComTable[command].Timeout : 0);
        }

        /// <summary>
        /// Same encoding as ExecuteCommandAxis, but the command goes to I2cAddr and the axis
        /// argument is not used. The largest rows need 41 bytes (twenty I16) and 43 bytes (seven
        /// I16/F32 pairs), both inside the 50-byte buffer.
        /// </summary>
        public byte[] ExecuteCommand(byte command, byte axis, double[] pars, byte[] parTypes)
        {
            if (port == null) return null;

            byte[] command_block = new byte[50];
            command_block[0] = command;
            int offset = 1;

            if (pars != null)
            {
                for (int i = 0; i < pars.Length; i++)
                {
                    if (parTypes == null || i >= parTypes.Length)
                    {
                        throw new InvalidOperationException("More parameters than required");
                    }

                    if (parTypes[i] == Communication.PT_I8)
                    {
                        command_block[offset++] = (byte)pars[i];
                    }
                    else if (parTypes[i] == Communication.PT_I16)
                    {
                        Array.Copy(BitConverter.GetBytes((Int16)pars[i]), 0, command_block, offset, 2);
                        offset += 2;
                    }
                    else if (parTypes[i] == Communication.PT_I32)
                    {
                        Array.Copy(BitConverter.GetBytes((Int32)pars[i]), 0, command_block, offset, 4);
                        offset += 4;
                    }
                    else if (parTypes[i] == Communication.PT_F32)
                    {
                        Array.Copy(BitConverter.GetBytes((float)pars[i]), 0, command_block, offset, 4);
                        offset += 4;
                    }
                }
            }

            return ExecuteCommand(command_block, (byte)(offset), I2cAddr, command < ComTable.Length ? ComTable[command].Timeout : 0);
        }


        /// <summary>
        /// Forwards a prepared multi-command block to the transport and needs OpenPort to have
        /// succeeded.
        /// </summary>
        public byte[] ExecuteCommandBlock(byte[] Message, int len)
        {
            return port.ExecuteCommandBlock(Message, len);
        }

        /// <summary>
        /// Sends Info with no parameters and decodes the reply. Version gets bytes 2–5, Serial is
        /// bytes 6–9 read least significant first, and Application gets bytes 10–11, so Version
        /// must hold 4 bytes and Application 2. No reply, or a reply under 12 bytes, throws. With
        /// no port the method returns null and leaves the refs unchanged.
        /// </summary>
        public byte[] ControllerVersion(ref byte[] Version, ref UInt32 Serial, ref byte[] Application){
            if (port == null) return null;

            byte[] cmd = { (byte)Command.Info };

			byte[] ans = port.ExecuteCommand(cmd, 1, I2cAddr);
			if (ans == null) throw new InvalidOperationException("No response");
			if (ans.Length < 12) throw new InvalidOperationException("Operation failed");

			Serial = 0;
			for (int i = 0; i <= 3; i++){
				Version[i] = ans[2 + i];
				// Shifting in ans[9] first makes it the most significant byte. Example: bytes 6–9
				// of 01 02 03 04 build 04, 0403, 040302 and then 0x04030201.
				Serial = (Serial << 8) + ans[9 - i];
			}

			Application[0] = ans[10];
			Application[1] = ans[11];

			return ans;
        }

		// execution of commands that require additional information
		public byte[] ExecuteCommandAxis(byte command, byte axis, double[] parameters, bool DisplayErrorMessages)
        {
            if (port == null)
                return null;

			try {
                // Example: command 19 (Info) or 70 maps to 0, so up to ten parameters would be
                // encoded as floats. The original command byte is still the one sent.
                byte cmd = command < ComTable.Length && ComTable[command].ComTxt != "invalid" ? command : (byte)0;

				byte[] ans = ExecuteCommandAxis(command, axis, parameters, ComTable[cmd].ParamType);

				if (ans == null)
					return null;
				else if (ans[1] == 2) //Constants.RET_ERR
					throw new InvalidOperationException("Command execution failed");

				return ans;
			}
			catch (Exception e) {
                if (DisplayErrorMessages && !Thread.CurrentThread.IsBackground)
                {
                    MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

				return null;
			}
		}

		/// <summary>
		/// Same lookup and error handling as the ExecuteCommandAxis wrapper, but the command goes
		/// to I2cAddr.
		/// </summary>
		public byte[] ExecuteCommand(byte command, byte axis, double[] parameters, bool DisplayErrorMessages)
        {
            if (port == null)
                return null;

			try {
                byte cmd = command < ComTable.Length && ComTable[command].ComTxt != "invalid" ? command : (byte)0;

                byte[] ans = ExecuteCommand(command, axis, parameters, ComTable[cmd].ParamType);

                if (ans == null)
                    return null;
                else if (ans[1] == 2) //Constants.RET_ERR
                    throw new InvalidOperationException("Command execution failed");

                return ans;
            }
            catch (Exception e)
            {
                if (DisplayErrorMessages && !Thread.CurrentThread.IsBackground)
                {
                    MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return null;
            }
        }

        /// <summary>
        /// Convenience form for commands with one parameter.
        /// </summary>
        public byte[] ExecuteCommand(byte command, byte axis, double parameter, bool DisplayErrorMessages)
        {
            return ExecuteCommand(command, axis, new double[] { parameter }, DisplayErrorMessages);
        }

		/// <summary>
		/// Reads one variable with Report, using the axis value as the address. The id goes as a
		/// 16-bit parameter, and the value is the float at reply bytes 2–5. The wrapper is called
		/// without messages, so a failure there reaches the caller only as this exception.
		/// </summary>
		public float ReadVarAxis(Int16 VarId, byte axis)
        {
            byte[] ans = ExecuteCommandAxis((byte)Command.Report, axis, new double[] { VarId }, false);

            if (ans == null)
                throw new InvalidOperationException("Operation failed");

			if (ans.Length < 6)
				throw new InvalidOperationException("Operation failed");
			
            return BitConverter.ToSingle(ans, 2);
        }

        /// <summary>
        /// Same as ReadVarAxis, but addressed to I2cAddr.
        /// </summary>
        public float ReadVar(Int16 VarId)
        {
            byte[] ans = ExecuteCommand((byte)Command.Report, 0, new double[] { VarId }, false);

            if (ans == null)
                throw new InvalidOperationException("Operation failed");

			if (ans.Length < 6)
				throw new InvalidOperationException("Operation failed");
			
            return BitConverter.ToSingle(ans, 2);
        }

        /// <summary>
        /// Fills Vals[Ind..Ind+Count-1] with the values of VarId[Ind..Ind+Count-1], so both arrays
        /// are indexed alike. Ids go in Report commands of at most 10: the request is 2n+1 bytes
        /// and the reply floats start at byte 2. Example: Ind 0 and Count 23 send batches of 10, 10
        /// and 3, starting at ids 0, 10 and 20. On any failure, all Count entries are set to NaN,
        /// including ones already filled.
        /// </summary>
        public void ReadVars(Int16[] VarId, ref float[] Vals, int Ind, int Count, ErrorOption Mess)
        {
			try {
				int cnt = Count;
				int tmpCnt = 0;															// count of remaining elements
				byte[] cmd = new byte[50];												// up to 10 var ids
				cmd[0] = (byte)Command.Report;
				
				int ContInd = Ind;

				while (cnt > 0) {															// counter of remaining elements
					tmpCnt = cnt < 10 ? cnt : 10;											// maxium of 10 elements per command
					Buffer.BlockCopy(VarId, 2*ContInd, cmd, 1, 2*tmpCnt);
		
                    byte[] ans = port.ExecuteCommand(cmd, (byte)(2 * tmpCnt + 1), I2cAddr);
				    // A null reply, or one shorter than the 2-byte prefix plus 4 bytes per float,
				    // throws and ends in the NaN path.
				    if (ans.Length < (2 + 4 * tmpCnt))
					    throw new InvalidOperationException("Cannot read variables");

				    // Byte offset 4*ContInd puts each value at the same index as its id.
				    Buffer.BlockCopy(ans, 2, Vals, 4 * ContInd, 4 * tmpCnt);

					ContInd += 10; cnt -= tmpCnt;
                }
            }
            catch (Exception e)
            {
                if (!Thread.CurrentThread.IsBackground && Mess == ErrorOption.DisplayMessage)
                {
                    MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                }
                
                for (int i = 0; i < Count; i++) Vals[Ind + i] = float.NaN;
            }
        }



        /// <summary>
        /// Reads every id in VarId into the same positions of Vals.
        /// </summary>
        public void ReadVars(Int16[] VarId, ref float[] Vals, ErrorOption Mess)
        {
            ReadVars(VarId, ref Vals, 0, VarId.Length, Mess);
        }

        /// <summary>
        /// Like the filling form, but the results start at index 0 of a new array of Count floats,
        /// so VarId[Ind + k] lands in ans[k]. Example: Ind 5 and Count 12 read ids 5–14 into
        /// ans[0–9] and ids 15–16 into ans[10–11]. Any failure returns null instead of NaN values.
        /// </summary>
        public float[] ReadVars(Int16[] VarId, int Ind, int Count, ErrorOption Mess)
        {
            try
            {
                int cnt = Count;
                int tmpCnt = 0;															// count of remaining elements

                float[] ans = new float[cnt];

                byte[] cmd = new byte[50];												// up to 10 var ids
                cmd[0] = (byte)Command.Report;

                int ContInd = Ind;

                while (cnt > 0)
                {															// counter of remaining elements
                    tmpCnt = cnt < 10 ? cnt : 10;											// maxium of 10 elements per command

                    Buffer.BlockCopy(VarId, 2 * ContInd, cmd, 1, 2 * tmpCnt);

                    byte[] return1 = port.ExecuteCommand(cmd, (byte)(2 * tmpCnt + 1), I2cAddr);
                    if (return1 == null || return1.Length < (2 + 4 * tmpCnt))
                        throw new InvalidOperationException("Cannot read variables");

                    Buffer.BlockCopy(return1, 2, ans, 4 * (ContInd - Ind), 4 * tmpCnt);

                    ContInd += 10; cnt -= tmpCnt;
                }

                return ans;
            }
            catch (Exception e)
            {
                if (!Thread.CurrentThread.IsBackground && Mess == ErrorOption.DisplayMessage)
                {
                    MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                }

                return null;
                
            }
        }

        /// <summary>
        /// Reads all ids, with a message box on failure when running on a foreground thread.
        /// </summary>
        public float[] ReadVars(Int16[] VarId)
        {
            return ReadVars(VarId, 0, VarId.Length, ErrorOption.DisplayMessage);
        }

        public float[] ReadVars(Int16[] VarId, ErrorOption Mess)
        {
            return ReadVars(VarId, 0, VarId.Length, Mess);
        }

        /// <summary>
        /// Sends one Assign with the id as a 16-bit value and the value as a float, matching the
        /// first pair of the assign row. Errors are shown in a message box, and nothing is
        /// returned.
        /// </summary>
        public void WriteVar(Int16 VarId, float Val)
        {
            ExecuteCommand((byte)Command.Assign, 0, new double[] { VarId, Val }, true);
        }

		/// <summary>
		/// Writes Count id/value pairs starting at VarId[iId] and Vals[iVals], with both indexes
		/// advancing together. Each Assign carries up to 7 pairs of 6 bytes, so a command is 6n+1
		/// bytes and at most 43. Example: Count 16 sends 7, 7 and 2 pairs. Replies are not
		/// examined. An exception stops the remaining batches and is shown only on a foreground
		/// thread.
		/// </summary>
		public void WriteVars(Int16[] VarId, int iId, float[] Vals, int iVals, int Count){
            try
            {
				int cnt = Count;
				int tmpCnt = 0;
				byte[] cmd = new byte[50];											
				cmd[0] = (byte)Command.Assign;
				
				int idIndex = iId;
				int valsIndex = iVals;

				while (cnt > 0) {
					tmpCnt = cnt < 7 ? cnt : 7;										// maximum of 7 elements
					int j=0; int offset=1;
					while(j < tmpCnt){
				        // The 2-byte id goes at offset, and the 4 float bytes follow at offset+2.
				        Buffer.BlockCopy(VarId, 2*(idIndex), cmd, offset, 2);
						Buffer.BlockCopy(Vals, 4*(valsIndex), cmd, offset+2, 4);
						
						j++; idIndex++; valsIndex++;
						offset += 6;
					}
                   

                    byte[] ret = port.ExecuteCommand(cmd, (byte)(tmpCnt * 6 + 1), I2cAddr);

					cnt -= tmpCnt;
				}

            }
            catch (Exception e)
            {
                if (!Thread.CurrentThread.IsBackground)
                {
                    MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                }
            }
		}

        public void WriteVars(Int16[] VarId, float[] Vals)
        {
            WriteVars(VarId, 0, Vals, 0, VarId.Length);
        }

        /// <summary>
        /// Sends Prog to the device in 40-byte chunks numbered from 0, each taken from offset
        /// chunk*40. Example: 95 bytes go as chunks 0, 1 and 2 holding 40, 40 and 15 bytes. The
        /// chunk number is a single byte, and replies are not checked.
        /// </summary>
        public void WriteProgram(byte[] Prog)
        {

            int cnt = Prog.Length;		                
            byte iChunk = 0;
            byte count = 0;
            while (cnt > 0)
            { // counter of remaining elements
                count = (cnt > 40) ? (byte)40: (byte)cnt;
                WriteProgram(Prog, iChunk, iChunk * 40, count);
                iChunk++;
                cnt -= count;
            }
        }

        /// <summary>
        /// Command layout: [WriteProgram][chunk number][Count data bytes].
        /// </summary>
        private void WriteProgram(byte[] Prog, byte Chunk, int Offset, byte Count)
        {
            byte[] cmd = new byte[2 + Count];
            cmd[0] = (byte)Command.WriteProgram;
            cmd[1] = Chunk;
            Buffer.BlockCopy(Prog, Offset, cmd, 2, Count);

            port.ExecuteCommand(cmd, (byte)(Count + 2), I2cAddr);
        }

        /// <summary>
        /// Runs ValidateProgram first and returns null if that gets no reply. The program length is
        /// read from bytes 16–17 of chunk 0 as a 16-bit value in host order. The rest is then read
        /// chunk by chunk straight into the result. Example: a size of 95 keeps 40 bytes of chunk
        /// 0, then reads 40 bytes at offset 40 and 15 at offset 80. Any exception returns null.
        /// </summary>
        public byte[] ReadProgram()
        {
            try {
                byte[] ans = ExecuteCommand((byte)Command.ValidateProgram, 0, null, false);

                if (ans == null) return null;

                byte[] chunk = new byte[40];
                ReadProgram(ref chunk, 0, 0, 40);

                // A program shorter than 40 bytes still has chunk 0 read in full; only its first
                // progSize bytes are kept.
                int progSize = BitConverter.ToInt16(chunk, 16);
                byte[] Prog = new byte[progSize];

                byte count = (progSize > 40) ? (byte)40 : (byte)progSize;
                Buffer.BlockCopy(chunk, 0, Prog, 0, count);
                progSize -= count;

                byte iChunk = 1;
                while (progSize > 0)
                {
                    count = (progSize > 40) ? (byte)40 : (byte)progSize;
                    ReadProgram(ref Prog, iChunk, iChunk*40, count);

                    iChunk++; progSize -= count;
                }

                return Prog;
            }
            catch { return null; }
        }

        /// <summary>
        /// Requests chunk nChunk and copies its data, taken from reply byte 2, into Prog at Offset.
        /// It copies at most Count bytes, and fewer if the reply is shorter. A null reply throws
        /// here, and the public ReadProgram turns that into null.
        /// </summary>
        private void ReadProgram(ref byte[] Prog, byte nChunk, int Offset, byte Count)
        {
            byte[] cmd = { (byte)Command.ReadProgram, nChunk };
            byte[] ans = port.ExecuteCommand(cmd, 2, I2cAddr);
            
            int tmpCount = ans.Length - 2;
            if (tmpCount > Count) // we'll read to more than what the user actually sent, and this count is unreliable
                tmpCount = Count; // so we need to compare it with the size of the program written

            Buffer.BlockCopy(ans, 2, Prog, Offset, tmpCount); // block copy the specified number of bytes
        }

        /// <summary>
        /// Sends RestoreFlash with the two byte parameters 0 and 90 that its table row declares,
        /// with a 5000 ms reply wait. Errors are shown in a message box.
        /// </summary>
        public byte[] RestoreFromFlash(){
            return ExecuteCommand((byte)Command.RestoreFlash, 0, new double[] { 0, 90 }, true);
        }

        /// <summary>
        /// Sends EraseFlash with the byte parameters 0, 90 and the area number, using the row's
        /// 5000 ms wait.
        /// </summary>
        public byte[] EraseFlash(byte FlashArea)
        {
            return ExecuteCommand((byte)Command.EraseFlash, 0, new double[] { 0, 90, FlashArea }, true);
        }

        /// <summary>
        /// Writes Content to a flash area in 40-byte chunks numbered from 0. The table's 5000 ms
        /// wait and the wait cursor apply to the whole transfer and are restored afterwards.
        /// Returns the reply to the last chunk sent, without checking its status. An exception
        /// stops the transfer and is shown on a foreground thread; the last reply received before
        /// it, or null, is returned.
        /// </summary>
        public byte[] WriteFlash(byte FlashArea, byte[] Content)
        {
            byte[] ret = null;

            int ReceiveTimeoutOld = port.ReceiveTimeout;
            Cursor tmp = Cursor.Current;

            // A table timeout of 0 would leave the current wait and cursor unchanged.
            if (ComTable[(int)Command.WriteFlash].Timeout != 0)
            {
                port.ReceiveTimeout = ComTable[(int)Command.WriteFlash].Timeout;
                Cursor.Current = Cursors.WaitCursor;
            }

            try
            {
                int cnt = Content.Length;       // how many bytes are remaining to be written?
                byte chunk = 0;                 // chunk number
                byte toWrite = 0;               // how many bytes do we now write
                
                while (cnt > 0)
                {
                    toWrite = (cnt > 40) ? (byte)40 : (byte)cnt;
                    ret = WriteFlash(FlashArea, chunk, Content, chunk * 40, toWrite);

                    chunk++; cnt -= toWrite;
                }
            }
            catch (Exception e)
            {
                Cursor.Current = tmp;

                if (!Thread.CurrentThread.IsBackground)
                {
                    MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            port.ReceiveTimeout = ReceiveTimeoutOld;
            Cursor.Current = tmp;

            return ret;
        }

        /// <summary>
        /// A full 40-byte chunk makes a 45-byte command, sent to I2cAddr; its reply is returned as
        /// it is.
        /// </summary>
        public byte[] WriteFlash(byte FlashArea, byte Chunk, byte[] Content, int Offset, byte Count)
        {
            byte[] command = new byte[5 + Count];
            command[0] = (byte)Command.WriteFlash;
            command[1] = 0; // reserved, not used
            command[2] = 0x5a; // a constant to avoid accidental calling of this command
            command[3] = FlashArea; // number of user flash area
            command[4] = Chunk; // chunk number

            Buffer.BlockCopy(Content, Offset, command, 5, Count); // block copy the specified number of bytes

            return port.ExecuteCommand(command, (byte)(Count + 5), I2cAddr);
        }

        /// <summary>
        /// Reads chunk 0 and takes the stored length from bytes 6–7 as an unsigned 16-bit value;
        /// lengths above 8192 give null. The remaining bytes follow in 40-byte chunks. Example: a
        /// size of 8192 needs chunks 0–204, the last holding 32 bytes. Errors are shown on a
        /// foreground thread and give null.
        /// </summary>
        public byte[] ReadFlash(byte FlashArea)
        {
            try
            {
                byte[] chunk = new byte[40];
                ReadFlash(FlashArea, 0, ref chunk, 0, 40);

                UInt16 size = BitConverter.ToUInt16(chunk, 6);
                if (size > 8192) return null;
                byte[] Prog = new byte[size];

                byte count = (size > 40) ? (byte)40 : (byte)size;
                Buffer.BlockCopy(chunk, 0, Prog, 0, count);
                size -= count;

                byte iChunk = 1;
                while (size > 0)
                {
                    count = (size > 40) ? (byte)40 : (byte)size;
                    ReadFlash(FlashArea, iChunk, ref Prog, iChunk * 40, count);

                    iChunk++; size -= count;
                }

                return Prog;
            }
            catch (Exception e)
            {
                if (!Thread.CurrentThread.IsBackground)
                {
                    MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return null;
            }
        }

        /// <summary>
        /// Same copy rule as the program chunk reader: reply data from byte 2, capped at Count,
        /// placed at Offset.
        /// </summary>
        public void ReadFlash(byte FlashArea, byte nChunk, ref byte[] Content, int Offset, byte Count)
        {
            byte[] cmd = { (byte)Command.ReadFlash, FlashArea, nChunk };
            byte[] ans = port.ExecuteCommand(cmd, 3, I2cAddr);

            int tmpCount = ans.Length - 2;
            if (tmpCount > Count) // we'll read to more than what the user actually sent, and this count is unreliable
                tmpCount = Count; // so we need to compare it with the size of the program written

            Buffer.BlockCopy(ans, 2, Content, Offset, tmpCount); // block copy the specified number of bytes
        }


        /// <summary>
        /// Returns a chunk's data without the two leading reply bytes and without a length cap. It
        /// throws if no reply arrives or the reply is under two bytes.
        /// </summary>
        public byte[] ReadFlashChunk(byte FlashArea, byte nChunk)
        {
            byte[] cmd = { (byte)Command.ReadFlash, FlashArea, nChunk };
            byte[] ans = port.ExecuteCommand(cmd, 3, I2cAddr);

            byte[] retval = new byte[ans.Length - 2];
            Buffer.BlockCopy(ans, 2, retval, 0, retval.Length);

            return retval;
        }

        /// <summary>
        /// Sends ValidateFlash for one area and returns the raw reply, or null after an error
        /// message.
        /// </summary>
        public byte[] ValidateFlash(byte FlashArea)
        {
            return ExecuteCommand((byte)Command.ValidateFlash, 0, new double[] { FlashArea }, true);
        }

        /// <summary>
        /// Serial-only upload at 38400 baud: the device must echo 0x41 first, then every byte of
        /// sboot, each sent through Form1.Comm.SendWithEcho. The lock is on the same object that
        /// cSerial.ExecuteCommand locks, so commands from other threads wait until the upload ends.
        /// Both failure returns and success set the speed back to 115200.
        /// </summary>
        public bool DownloadSecondaryBoot(byte[] sboot)
        {
            cSerial port = Communication.port as cSerial;

            lock (Communication.port)
            {
                port.SetBaudRate(38400);
                if (!port.SendWithEcho(0x41))
                {
                    port.SetBaudRate(115200);
                    return false;
                }

                for (int idx = 0; idx < sboot.Length; idx++)
                {
                    if (!Form1.Comm.SendWithEcho(sboot[idx]))
                    {
                        port.SetBaudRate(115200);
                        return false;
                    }
                }

                port.SetBaudRate(115200);
                return true;
            }
        }

        /// <summary>
        /// Port name for serial or device host for UDP; null without a port.
        /// </summary>
        public string GetId()
        {
            return port?.GetId();
        }
    }
}
