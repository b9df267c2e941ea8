using System;
using System.IO;
using System.Linq;
using Xunit;

namespace LorriLix.Tests
{
    public class CompilerTests
    {
        public const string Program =
            "V1 = 2.5\r\n" +
            "if V1>1\r\n" +
            "   V2 = V1*2\r\n" +
            "else\r\n" +
            "   V2 = 0\r\n" +
            "end\r\n" +
            "for V3 = 1 to 10 step 2\r\n" +
            "   move V3\r\n" +
            "end\r\n" +
            "while V1<5\r\n" +
            "   V1 = V1+1\r\n" +
            "end\r\n" +
            "set FPOS = 0\r\n" +
            "IO_1 = abs(V1-7)\r\n";

        [Fact]
        public void CompileWritesHeaderChecksumJumpAndConstantTables()
        {
            byte[] p = Compiler.Compile(Program);
            // Fourteen header shorts follow the 4-byte checksum: h[0] is the code's start, h[1]
            // its length, h[2] and h[3] the jump table's offset and byte size, h[4] and h[5] the
            // constants' offset and byte size.
            short[] h = new short[14];
            Buffer.BlockCopy(p, 4, h, 0, 28);
            Assert.Equal(32, h[0]);
            // Sections are padded: the jump table starts on an even byte and the constants on a
            // multiple of 4; for example, code at 32 with length 51 would put the table at
            // (32+51+1) & ~1 = 84.
            Assert.Equal(h[0] + h[1] + 1 & ~1, h[2]);
            Assert.Equal(12, h[3]);                    // if/else, for and while: two labels each
            Assert.Equal(h[2] + h[3] + 3 & ~3, h[4]);
            Assert.Equal(p.Length, h[4] + h[5]);
            Assert.Equal(p.Length, h[6]);
            Assert.Equal(p.Length, h[7]);
            Assert.Equal(1, h[12]);
            Assert.Equal(Compiler.Adler32(p, 4, p.Length - 4), BitConverter.ToUInt32(p, 0));
            // Each jump entry is a code offset from 0 up to the code length.
            for (int i = 0; i < h[3] / 2; i++)
                Assert.InRange(BitConverter.ToInt16(p, h[2] + 2 * i), 0, h[1]);
            float[] consts = new float[h[5] / 4];
            Buffer.BlockCopy(p, h[4], consts, 0, h[5]);
            // Each distinct constant is stored once, in order of first use: the 1 from V1>1 is
            // reused by the for loop and by V1+1, and 0 and 2 likewise.
            Assert.Equal(new float[] { 2.5f, 1, 2, 0, 10, 5, 7 }, consts);
        }

        [Fact]
        public void CompileErrorNamesItsLine()
        {
            // A compile error is a plain Exception whose Data["Line"] holds the 1-based line
            // number.
            var e = Assert.Throws<Exception>(() => Compiler.Compile("V1 = 1\r\nfoo 3\r\n"));
            Assert.Equal("Illegal command in line 2", e.Message);
            Assert.Equal(2, e.Data["Line"]);
        }

        [Fact]
        public void DecompileGivesTheSourceBackAndWritesItsFile()
        {
            string s = Decompiler.Decompile(Compiler.Compile(Program), 7);
            Assert.Equal(s, File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "Decompile7.dcp"));
            Assert.Equal(Program, s);

            // A command whose arguments are all optional may be written without any.
            byte[] p = Compiler.Compile("ppi\r\n");
            Assert.Equal(p, Compiler.Compile(Decompiler.Decompile(p, 7)));
        }

        [Fact]
        public void GetVarListOptions()
        {
            string[] names; short[] ids;
            Compiler.GetVarList(out names, out ids, 0x1007, 0);
            Assert.Equal("none", names[0]);
            Assert.Equal(-1, ids[0]);
            // Entry 0 is the "none" choice with id -1; the rest are sorted by the current culture.
            Assert.Equal(names.Skip(1).OrderBy(n => n, StringComparer.CurrentCulture), names.Skip(1));
            // V0 has id 1000 and IO_1 has 2001.
            Assert.Equal(1000, ids[Array.IndexOf(names, "V0")]);
            Assert.Equal(2001, ids[Array.IndexOf(names, "IO_1")]);
            Assert.Equal(13, ids[Array.IndexOf(names, "KP")]);

            Compiler.GetVarList(out names, out ids, 0, Compiler.VT_FLASH);
            Assert.Contains("KP", names);
            Assert.DoesNotContain("TPOS", names);
            Assert.DoesNotContain("none", names);
            Assert.DoesNotContain("V0", names);
            Assert.DoesNotContain("IO_1", names);
        }
    }
}
