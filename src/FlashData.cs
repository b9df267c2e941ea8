/*
 * Converts binary images to and from Motorola S-record text, and frames flash records with the
 * Compiler.Adler32 checksum. EncodeS19 writes an S0 header holding a 32-bit target code, then S3
 * data records of up to 16 bytes, then an S5 record count, and DecodeS19 reverses this with strict
 * checks. For targets 1, 2 and 4, the bytes within each 16-bit word are swapped in the text, and
 * addresses count 16-bit words. EncodeRecord builds 4-byte-aligned records that ValidateFlash
 * walks in sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LorriLix
{
    class FlashData
    {
        public const ushort targetPiccoloFlash = 1;
        public const ushort targetPiccoloOTP = 2;
        public const ushort targetPiccoloFactory = 4;

        public const ushort VarStoreSignature = 0xAA01;
        public const ushort ProgStoreSignature = 0xAA51;

        public const ushort ModeAndSafetySignature = 0xA51A;
        public const ushort IoConfigSignature = 0xA501;
        public const ushort EncCompSignature = 0xA353;
        public const ushort RevisionSignature = 0xAA55;
        public const ushort ConfigSignature = 0xA5AA;
        public const ushort SafetySignature = 0xA53A;
        public const ushort AnalogConfigSignature = 0xA10A;
        public const ushort ExtAnalogConfigSignature = 0xA105;


        public static string EncodeS19(byte[] Binary, uint Target, uint StartAddress)
        {
            var sb = new StringBuilder(20 * 1024);
            int index = 0;
            ushort cnt = 0;
            // Target codes 1, 2 and 4 select the byte-swapped, word-addressed form.
            bool LittleEndian = (Target == targetPiccoloFlash || Target == targetPiccoloOTP || Target == targetPiccoloFactory);
            uint addr = StartAddress;

            // S0,05,<Target>,CC
            byte[] bTarget = BitConverter.GetBytes(Target);
            // The S0 count of 5 covers four target bytes plus the checksum byte. For target 1 the
            // line is S00500000001F9, since ~(5+1)&0xFF is 0xF9.
            int checksum = 5;                       // Length
            sb.Append("S005");
            // Target bytes are emitted most significant first.
            for (int n = 3; n >= 0; n--)
            {
                checksum += bTarget[n];
                sb.Append(bTarget[n].ToString("X2"));
            }
            sb.Append(((~checksum) & 0xFF).ToString("X2"));
            sb.AppendLine();

            while (index < Binary.Length)
            {
                // Write S3 records
                int c = Binary.Length - index;
                // The last record takes whatever is left, so it may be shorter than 16 bytes.
                if (c > 16) c = 16;

                sb.Append("S3");
                // The count field is the data bytes plus four address bytes plus one checksum
                // byte.
                checksum = 5 + c;
                sb.Append((c + 5).ToString("X2"));
                byte[] addr_be = BitConverter.GetBytes(addr);
                for (int n = 3; n >= 0; n--)
                {
                    checksum += addr_be[n];
                    sb.Append(addr_be[n].ToString("X2"));
                }

                for (int n = 0; n < c; n++)
                {
                    var i = index + n;
                    // XOR 1 pairs index 0 with 1 and 2 with 3, so each 16-bit word is written high
                    // byte first.
                    if (LittleEndian) i ^= 1;
                    checksum += Binary[i];
                    sb.Append(Binary[i].ToString("X2"));
                }

                sb.Append(((~checksum) & 0xFF).ToString("X2"));
                sb.AppendLine();

                index += c;
                // Addresses advance in 16-bit words, so a full 16-byte record moves the address by
                // 8.
                addr += (uint)c / 2;
                cnt++;
            }

            // S5,2,NNNN, CC
            byte[] bcnt = BitConverter.GetBytes(cnt);
            // The S5 record holds the S3 count high byte first, and its checksum is ~(3+high+low).
            sb.Append("S503");
            sb.Append(bcnt[1].ToString("X2"));
            sb.Append(bcnt[0].ToString("X2"));
            sb.Append(((~(3 + bcnt[1] + bcnt[0])) & 0xFF).ToString("X2"));
            sb.AppendLine();

            return sb.ToString();
        }

        /// <summary>
        /// Expects exactly one S0 line first, one S5 line last and only S3 lines between them. Any
        /// mismatch or parse failure surfaces as the single "Wrong file format" exception.
        /// </summary>
        public static byte[] DecodeS19(string[] S19, out uint Target, out uint StartAddr)
        {
            try
            {
                var ret = new List<byte>();
                byte cc;
                int startaddr = -1;
                int addr = -1;

                // Should be a S0 record
                if (S19[0].Substring(0, 4) != "S005") throw new Exception();

                int checksum = 5;                       // Length
                uint target = 0;
                for (int i = 0; i < 4; i++)
                {
                    cc = Convert.ToByte(S19[0].Substring(4 + 2 * i, 2), 16);
                    checksum += cc;
                    // Rebuilds the target big-endian, as EncodeS19 wrote it.
                    target = 256 * target + cc;
                }
                cc = Convert.ToByte(S19[0].Substring(12, 2), 16);
                if (((~checksum) & 0xFF) != cc) throw new Exception();

                bool LittleEndian = (target == targetPiccoloFlash || target == targetPiccoloOTP || target == targetPiccoloFactory);

                // Should be a S5 record in the end
                if (S19[S19.Length - 1].Substring(0, 4) != "S503") throw new Exception();
                var cnt = (Convert.ToByte(S19[S19.Length - 1].Substring(4, 2), 16) << 8) + Convert.ToByte(S19[S19.Length - 1].Substring(6, 2), 16);

                // The count must equal the number of lines between the header and the trailer.
                if (cnt != S19.Length - 2) throw new Exception();
                if (((~(3 + (cnt >> 8) + cnt)) & 0xFF) != Convert.ToByte(S19[S19.Length - 1].Substring(8, 2), 16)) throw new Exception();

                for (int n = 1; n < S19.Length - 1; n++)
                {
                    // Should be a S3 record
                    if (S19[n].Substring(0, 2) != "S3") throw new Exception();

                    var count = Convert.ToByte(S19[n].Substring(2, 2), 16);
                    // The line must be exactly 4 + 2*count characters long, so the checksum sits
                    // in its last two characters.
                    if (2 * count != S19[n].Length - 4) throw new Exception();

                    checksum = count;                       // Count of data and address bytes
                    int a = 0;

                    for (int i = 0; i < 4; i++)
                    {
                        cc = Convert.ToByte(S19[n].Substring(4 + 2 * i, 2), 16);
                        checksum += cc;
                        a = a * 256 + cc;
                    }

                    // The first record fixes the start address. Every later record must continue
                    // exactly where the previous one ended.
                    if (startaddr == -1) startaddr = addr = a;
                    else if (addr != a) throw new Exception();

                    for (int i = 0; i < count - 5; i++)
                    {
                        int offset = 12 + 2 * i;
                        // Data starts at character 12, a multiple of 4, so XOR 2 swaps the two hex
                        // pairs of each word and undoes the encoder's swap.
                        if (LittleEndian) offset ^= 2;
                        cc = Convert.ToByte(S19[n].Substring(offset, 2), 16);
                        checksum += cc;
                        ret.Add(cc);
                    }

                    cc = Convert.ToByte(S19[n].Substring(2 + 2 * count, 2), 16);
                    if (((~checksum) & 0xFF) != cc) throw new Exception();
                    // Mirrors the encoder's word-based address step.
                    addr += (count - 5) / 2;
                }

                Target = target;
                StartAddr = (uint)startaddr;
                return ret.ToArray();
            }
            catch (Exception)
            {
                throw new Exception("Wrong file format");            
            }
        }

        /// <summary>
        /// The layout is the checksum at 0, the signature at 4 and the unpadded length at 6, then
        /// the content, zero-padded to a multiple of four. Five content bytes give len 13 and a
        /// 16-byte array.
        /// </summary>
        public static byte[] EncodeRecord(byte[] Content, ushort Signature)
        {
            // Signature, Length
            ushort len = (ushort)(Content.Length + 8);

            // Align
            ushort align = (ushort)((len + 3) & 0xFFFFFFFC);

            // Destination
            byte[] dest = new byte[align];

            System.Buffer.BlockCopy(BitConverter.GetBytes(Signature), 0, dest, 4, 2);
            System.Buffer.BlockCopy(BitConverter.GetBytes(len), 0, dest, 6, 2);
            System.Buffer.BlockCopy(Content, 0, dest, 8, Content.Length);

            // The checksum covers the signature, the length and the content, but not itself or the
            // padding.
            var CRC = Compiler.Adler32(dest, 4, len - 4);
            System.Buffer.BlockCopy(BitConverter.GetBytes(CRC), 0, dest, 0, 4);

            return dest;
        }


        /// <summary>
        /// Returns true when the records chain exactly to the buffer end or reach an erased
        /// 0xFFFF/0xFFFF header, and false on any bad checksum or length.
        /// </summary>
        public static bool ValidateFlash(byte[] Flash)
        {
            var t = Flash.Length;
            int i = 0;

            while (i < t)
            {
                // A header cut short is no record.
                if (t - i < 8) return false;
                // Get CRC & Length
                uint crc = BitConverter.ToUInt32(Flash, i);
                ushort signature = BitConverter.ToUInt16(Flash, i + 4);
                ushort len = BitConverter.ToUInt16(Flash, i + 6);

                // End of space ?
                if (signature == 0xFFFF && len == 0xFFFF)
                    return true;
                // Nor is a length shorter than the header or past the end of the buffer.
                if (len < 8 || len > t - i) return false;

                // Uses the same span EncodeRecord checksummed.
                uint crc2 = Compiler.Adler32(Flash, i + 4, len - 4);

                if (crc != crc2) return false;
                // Steps over the padding the same way EncodeRecord aligned the record.
                i += (len + 3) & 0xFFFC;
            }

            // A final record whose padding overruns the buffer leaves i past t and fails here.
            return (i == t);
        }

    }
}
