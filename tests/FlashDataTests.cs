/*
 * Round-trips bytes through S19 text and records through flash validation, and checks that damaged
 * input is refused.
 */
using System;
using System.Linq;
using Xunit;

namespace LorriLix.Tests
{
    public class FlashDataTests
    {
        /// <summary>
        /// Splits on either line ending and drops empty entries, so a trailing newline adds no
        /// line.
        /// </summary>
        static string[] Lines(string s) { return s.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries); }

        [Fact]
        public void S19RoundTripAndDamagedRecordRefused()
        {
            byte[] bin = Enumerable.Range(0, 40).Select(i => (byte)(i * 7)).ToArray();
            string[] s19 = Lines(FlashData.EncodeS19(bin, FlashData.targetPiccoloFlash, 0x3F4000));
            Assert.Equal(5, s19.Length);
            uint target, start;
            Assert.Equal(bin, FlashData.DecodeS19(s19, out target, out start));
            Assert.Equal(FlashData.targetPiccoloFlash, target);
            Assert.Equal(0x3F4000u, start);

            // Sets one hex digit of the third line to 1 if it was 0, else to 0; the decode then
            // throws instead of returning altered bytes.
            s19[2] = s19[2].Substring(0, 14) + (s19[2][14] == '0' ? '1' : '0') + s19[2].Substring(15);
            Assert.Equal("Wrong file format", Assert.Throws<Exception>(() => FlashData.DecodeS19(s19, out target, out start)).Message);
        }

        [Fact]
        public void EncodedRecordsValidateAndADamagedOneIsRefused()
        {
            byte[] r1 = FlashData.EncodeRecord(new byte[] { 1, 2, 3, 4, 5 }, FlashData.VarStoreSignature);
            byte[] r2 = FlashData.EncodeRecord(new byte[] { 9, 8, 7 }, FlashData.ProgStoreSignature);
            Assert.Equal(16, r1.Length);
            // Sixteen 0xFF bytes follow the two records as erased flash.
            byte[] flash = r1.Concat(r2).Concat(Enumerable.Repeat((byte)0xFF, 16)).ToArray();
            Assert.True(FlashData.ValidateFlash(flash));
            // Flips one bit inside the second record, so the whole area fails.
            flash[r1.Length + 9] ^= 1;
            Assert.False(FlashData.ValidateFlash(flash));

            // A header cut short, or a length past the end, is refused, not read past the end.
            Assert.False(FlashData.ValidateFlash(r1.Concat(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }).ToArray()));
            r1[6] = 40;
            Assert.False(FlashData.ValidateFlash(r1));
        }
    }
}
