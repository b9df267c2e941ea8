// A stand-in for the motion controller, a device that is not rebuilt here. It answers the
// program's UDP commands on 127.0.0.1:5957 and its discovery probe on 127.0.0.1:7719, as
// ../../../shared/device.md lists from the program's own code. It keeps the state below and
// computes every reply from what it was sent; it simulates no motor, and calls none of the
// program's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Device
{
    public class Controller
    {
        class Drive
        {
            public Dictionary<short, uint> Vars = Fresh();
            public Dictionary<short, uint> Saved = null;
            public byte[] Program = new byte[65536];
            public Dictionary<byte, byte[]> Flash = new Dictionary<byte, byte[]>();
            public uint Serial = 10000000;
        }

        const byte ChunkSize = 40;
        static readonly byte[] Probe = { (byte)'X', (byte)'C', (byte)'D', (byte)'d', 0x35, 0x0f, 0xd6, 0x8f };

        Drive[] Drives = new Drive[6];
        byte[] Config = new byte[80];
        byte[] UserFlash = Filled(65536);
        byte[] Ram = new byte[65536 * ChunkSize];
        Dictionary<byte, ushort> Ports = new Dictionary<byte, ushort>();
        byte Outputs = 0;
        byte[] Mac = { 0x02, 0x00, 0x00, 0x00, 0x12, 0x34 };
        UdpClient Commands, Discovery;

        public Controller()
        {
            for (int i = 0; i < Drives.Length; i++) Drives[i] = new Drive();
            Config = Filled(80);
            new byte[] { 127, 0, 0, 1, 255, 0, 0, 0, 0x1F, 0, 0, 0 }.CopyTo(Config, 0);
            BitConverter.GetBytes(12345678u).CopyTo(Config, 12);
        }

        public static void Main()
        {
            new Controller().Start();
            Console.WriteLine("Controller stand-in on 127.0.0.1:5957 (discovery 7719); Ctrl+C ends it.");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            Commands = new UdpClient(new IPEndPoint(IPAddress.Loopback, 5957));
            Discovery = new UdpClient(new IPEndPoint(IPAddress.Loopback, 7719));
            new Thread(() => Serve(Commands, Answer)) { IsBackground = true }.Start();
            new Thread(() => Serve(Discovery, d => d.SequenceEqual(Probe) ? d : null)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            Commands.Close();
            Discovery.Close();
        }

        static void Serve(UdpClient Socket, Func<byte[], byte[]> Reply)
        {
            try
            {
                while (true)
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] d = Socket.Receive(ref from);
                    byte[] r;
                    lock (Socket) r = Reply(d);
                    if (r != null) Socket.Send(r, r.Length, from);
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        static Dictionary<short, uint> Fresh()
        {
            // All variables are 0 but the servo period, variable 24, fixed at 0.1 ms.
            return new Dictionary<short, uint> { { 24, Bits(0.1f) } };
        }

        static byte[] Filled(int n)
        {
            byte[] b = new byte[n];
            for (int i = 0; i < n; i++) b[i] = 0xFF;
            return b;
        }

        /// <summary>
        /// The bit words 900-999 come as numbers and are kept as that unsigned integer.
        /// </summary>
        static void Store(Drive x, short id, float v)
        {
            x.Vars[id] = (id >= 900 && id <= 999) ? (uint)v : Bits(v);
        }

        static uint Bits(float f) { return BitConverter.ToUInt32(BitConverter.GetBytes(f), 0); }

        static uint Adler32(byte[] b, int Offset, int Count)
        {
            uint a = 1, s = 0;
            for (int i = Offset; i < Offset + Count; i++)
            {
                a = (a + b[i]) % 65521;
                s = (s + a) % 65521;
            }
            return (s << 16) | a;
        }

        static byte[] Reply(byte Command, bool Done, params byte[] Data)
        {
            byte[] r = new byte[2 + Data.Length];
            r[0] = Command;
            r[1] = (byte)(Done ? 1 : 2);
            Data.CopyTo(r, 2);
            return r;
        }

        static byte[] Part(byte[] b, int Offset, int Count)
        {
            byte[] r = new byte[Count];
            Buffer.BlockCopy(b, Offset, r, 0, Count);
            return r;
        }

        /// <summary>
        /// A datagram holds one command (address, n, payload) or a block of them. A single command
        /// gets the 10-byte header before its reply; a block gets the 8-byte header with the
        /// error count at offset 6, then every reply back to back.
        /// </summary>
        byte[] Answer(byte[] d)
        {
            if (d.Length < 10 || d[0] != 0xFC || d[1] != 0x18 || BitConverter.ToUInt16(d, 2) != d.Length) return null;
            List<byte> body = new List<byte>();
            int errors = 0, count = 0;
            byte[] last = null;
            for (int o = 8; o + 2 <= d.Length && o + 2 + d[o + 1] <= d.Length; o += 2 + d[o + 1], count++)
            {
                last = Execute(d[o], Part(d, o + 2, d[o + 1]));
                if (last[1] != 1) errors++;
                body.AddRange(last);
            }
            bool single = count == 1 && d.Length == d[9] + 10;
            if (single) body.InsertRange(0, new byte[] { d[8], (byte)last.Length });
            List<byte> r = new List<byte> { 0xFC, 0x18 };
            r.AddRange(BitConverter.GetBytes((ushort)(8 + body.Count)));
            r.Add(d[4]); r.Add(d[5]);
            r.AddRange(BitConverter.GetBytes((ushort)errors));
            r.AddRange(body);
            return r.ToArray();
        }

        byte[] Execute(byte Address, byte[] p)
        {
            if (p.Length == 0) return Reply(0, false);
            if (Address == 128) return Box(p);
            if (Address < Drives.Length) return Axis(Drives[Address], p);
            return Reply(p[0], true);
        }

        byte[] Axis(Drive x, byte[] p)
        {
            switch (p[0])
            {
                case 1:     // move: the position takes the target
                    x.Vars[9] = Bits(BitConverter.ToSingle(p, 1));
                    break;
                case 3:     // assign: id, value pairs
                    for (int o = 1; o + 6 <= p.Length; o += 6)
                        Store(x, BitConverter.ToInt16(p, o), BitConverter.ToSingle(p, o + 2));
                    break;
                case 32:    // config: an id, then values for it and the ids after it
                    for (int o = 3; o + 4 <= p.Length; o += 4)
                        Store(x, (short)(BitConverter.ToInt16(p, 1) + (o - 3) / 4), BitConverter.ToSingle(p, o));
                    break;
                case 26:    // report
                    List<byte> vals = new List<byte>();
                    for (int o = 1; o + 2 <= p.Length; o += 2)
                    {
                        uint v;
                        x.Vars.TryGetValue(BitConverter.ToInt16(p, o), out v);
                        vals.AddRange(BitConverter.GetBytes(v));
                    }
                    return Reply(26, true, vals.ToArray());
                case 7:     // open loop: bit 0x100 of word 900 is set while the command is not 0
                    x.Vars[7] = Bits(BitConverter.ToSingle(p, 1));
                    uint s;
                    x.Vars.TryGetValue(900, out s);
                    x.Vars[900] = BitConverter.ToSingle(p, 1) != 0 ? s | 0x100 : s & ~0x100u;
                    break;
                case 19:    // info: version, serial, application
                    List<byte> info = new List<byte> { 1, 0, 2, 0 };
                    info.AddRange(BitConverter.GetBytes(x.Serial));
                    info.Add(0x10); info.Add(0x01);
                    return Reply(19, true, info.ToArray());
                case 13:    // save
                case 63:    // resave
                    x.Saved = new Dictionary<short, uint>(x.Vars);
                    break;
                case 14:    // restore
                    x.Vars = x.Saved == null ? Fresh() : new Dictionary<short, uint>(x.Saved);
                    break;
                case 15:    // set serial
                    x.Serial = BitConverter.ToUInt32(p, 3);
                    break;
                case 42:    // write program chunk
                    Buffer.BlockCopy(p, 2, x.Program, p[1] * ChunkSize, p.Length - 2);
                    break;
                case 43:    // read program chunk
                    return Reply(43, true, Part(x.Program, p[1] * ChunkSize, ChunkSize));
                case 44:    // validate program: Adler-32 of bytes 4 to its length against bytes 0-3
                    int len = BitConverter.ToUInt16(x.Program, 16);
                    return Reply(44, len >= 4 && Adler32(x.Program, 4, len - 4) == BitConverter.ToUInt32(x.Program, 0));
                case 51:    // erase flash area
                    x.Flash[p[3]] = Filled(8192);
                    break;
                case 52:    // write flash chunk
                    if (!x.Flash.ContainsKey(p[3])) x.Flash[p[3]] = Filled(8192);
                    Buffer.BlockCopy(p, 5, x.Flash[p[3]], p[4] * ChunkSize, p.Length - 5);
                    break;
                case 53:    // read flash chunk
                    if (!x.Flash.ContainsKey(p[1])) x.Flash[p[1]] = Filled(8192);
                    return Reply(53, true, Part(x.Flash[p[1]], p[2] * ChunkSize, ChunkSize));
                case 54:    // validate flash area
                    return Reply(54, x.Flash.ContainsKey(p[1]) && ValidRecords(x.Flash[p[1]]));
            }
            return Reply(p[0], true);
        }

        /// <summary>
        /// Records are Adler-32, signature, length and content, each padded to 4 bytes, up to an
        /// erased signature and length.
        /// </summary>
        static bool ValidRecords(byte[] f)
        {
            int i = 0;
            while (i + 8 <= f.Length)
            {
                ushort signature = BitConverter.ToUInt16(f, i + 4);
                ushort len = BitConverter.ToUInt16(f, i + 6);
                if (signature == 0xFFFF && len == 0xFFFF) return true;
                if (len < 8 || i + len > f.Length || Adler32(f, i + 4, len - 4) != BitConverter.ToUInt32(f, i)) return false;
                i += (len + 3) & 0xFFFC;
            }
            return i == f.Length;
        }

        byte[] Box(byte[] p)
        {
            switch (p[0])
            {
                case 220:   // serial of the box, from the configuration block
                    return Reply(220, true, Part(Config, 12, 4));
                case 0x4F:  // read configuration block
                    return Reply(0x4F, true, Config);
                case 0x50:  // erase configuration block
                    Config = Filled(80);
                    break;
                case 0x4E:  // write configuration block
                    Buffer.BlockCopy(p, 4, Config, 0, Math.Min(80, p.Length - 4));
                    break;
                case 175:   // write limits
                    Config[10] = p[1];
                    Config[11] = 0;
                    break;
                case 74:    // IP and mask
                    return Reply(74, true, Part(Config, 0, 8));
                case 75:
                    return Reply(75, true, Mac);
                case 72:    // set a port
                    Ports[p[1]] = BitConverter.ToUInt16(p, 2);
                    break;
                case 73:    // read a port
                    ushort v;
                    Ports.TryGetValue(p[1], out v);
                    return Reply(73, true, p[1], 0, (byte)v, (byte)(v >> 8));
                case 172:   // isolated outputs
                    Outputs = p[1];
                    break;
                case 173:   // isolated inputs: active low, wired back to the outputs
                    return Reply(173, true, (byte)(~Outputs & 0x1F), 0);
                case 122:   // joystick: status and four axes, all at rest
                    return Reply(122, true, new byte[20]);
                case 0x74:  // RAM download chunk
                    Buffer.BlockCopy(p, 4, Ram, BitConverter.ToUInt16(p, 2) * ChunkSize, p.Length - 4);
                    break;
                case 0x76:  // RAM checksum
                    int len = (int)BitConverter.ToUInt32(p, 2);
                    return Reply(0x76, len <= Ram.Length && Adler32(Ram, 0, len) == BitConverter.ToUInt32(p, 6));
                case 0x8E:  // erase user flash
                    UserFlash = Filled(UserFlash.Length);
                    break;
                case 0x8D:  // write user flash
                    Buffer.BlockCopy(p, 10, UserFlash, (int)BitConverter.ToUInt32(p, 2), (int)BitConverter.ToUInt32(p, 6));
                    break;
                case 0x8C:  // read user flash
                    return Reply(0x8C, true, Part(UserFlash, (int)BitConverter.ToUInt32(p, 2), (int)BitConverter.ToUInt32(p, 6)));
            }
            return Reply(p[0], true);
        }
    }
}
