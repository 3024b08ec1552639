/*
 * Turns a password into a printable string using a 16-round Feistel cipher over 8-byte blocks. A
 * constructor stores a read-only copy of the password, or a fixed default when the input is null
 * or empty, and allocates the key, sp and kn buffers. Reading EncryptedString drives the rest in
 * order: Key generates the 128-character key, desInit rebuilds the sp lookup tables through
 * spinit, desSetKey copies the key into the 16 round subkeys, and desEncrypt encrypts each
 * space-padded block in place. Each resulting byte becomes two letters from A to P. desmode is
 * static, so every instance shares it.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Vallara.SQLBase.Data.Extensions;
using System.Text;

namespace Vallara.SQLBase.Data.MessageLayer
{
    internal class SQLBasePassword
    {
        /// <summary>
        /// Number of key characters Key produces; desSetKey consumes exactly this many (16 subkeys
        /// of 8 characters).
        /// </summary>
        internal static int KEYLEN = 128;

        /// <summary>
        /// Mode that EncryptedString passes to desInit; desInit accepts it alongside 1, and only in
        /// this mode does desSetKey load subkeys.
        /// </summary>
        internal static int DESMODE128BYTE = 2;

        /// <summary>
        /// Eight 64-entry tables built by spinit; each entry is an S-box output already moved to
        /// its final bit positions in a 32-bit word, so f only has to OR eight lookups together.
        /// </summary>
        internal int[][] sp;
        /// <summary>
        /// Sixteen round subkeys of eight characters; f XORs each character with a 6-bit slice of
        /// the half-block and keeps only the low 6 bits.
        /// </summary>
        internal char[][] kn;
        /// <summary>
        /// Written by desInit and read by desSetKey; because it is static, the most recent desInit
        /// call on any instance decides the mode.
        /// </summary>
        internal static int desmode;
        /// <summary>
        /// Key text; the Key getter fills it on first read and detects that first read from the
        /// zero first character left by Init.
        /// </summary>
        internal StringBuilder key;
        internal SecureString passWord;
        internal StringBuilder encryptedString;
        /// <summary>
        /// Password length in characters; stays zero until EncryptedString has been read.
        /// </summary>
        internal int lenOfEncryptedString;

        public virtual string Key
        {
            get
            {
                // Generation runs only while the first character is still zero, so later reads
                // return the cached text unchanged.
                if (key[0] == 0)
                {
                    int i, key1;
                    char ch = 'A';
                    for (i = 0; i < KEYLEN; i++)
                    {
                        key[i] = ch;
                        key1 = ch;

                        // Keeps each step in 0..51, where 0–25 map to A–Z and 26–51 map to a–z (26
                        // + 'G' = 'a'). Starting from 'A' (65) at i = 0: 65*29 = 1885 and 1885 %
                        // 52 = 13, which gives 'N'; then (78*29 + 1) % 52 = 27, which gives 'b'.
                        key1 = (key1 * 29 + i) % 52;
                        if (key1 < 26)
                        {
                            key1 += 'A';
                        }
                        else
                        {
                            key1 += 'G';
                        }
                        ch = (char)key1;
                    }
                }
                // Truncates the buffer to exactly KEYLEN characters, dropping the extra zero
                // padding Init added.
                key.Length = KEYLEN;
                return key.ToString();
            }
        }
        public virtual string EncryptedString
        {
            get
            {
                // Called for its side effect of filling key, which desSetKey reads directly.
                string k = Key;
                int i;
                // desInit rebuilds sp and clears kn on every read. It returns nonzero only for a
                // mode other than 1 or 2, and in that case this getter returns an empty string.
                if ((i = desInit(DESMODE128BYTE)) != 0)
                {
                    return "";
                }
                desSetKey(key);

                encryptedString = new StringBuilder(passWord.GetString());

                // Sets the loop bound: every 8 characters make one block, so a 6-character
                // password gives one block and a 9-character password gives two.
                lenOfEncryptedString = passWord.Length;
                StringBuilder result = new StringBuilder("");
                result.Length = 0;
                // Unmanaged ANSI copy of the password that the loop reads byte by byte; the
                // finally block zeroes and frees it even if encryption throws.
                var securePasswordPtr = Marshal.SecureStringToCoTaskMemAnsi(passWord);
                try
                {

                    for (i = 0; i < lenOfEncryptedString; i = i + 8)
                    {
                        byte[] cptr = new byte[8];
                        for (int j = 0; j < 8; j++)
                        {
                            // Pads the last block with spaces; a 6-character password fills bytes
                            // 0–5 and sets bytes 6 and 7 to ' '.
                            if (i + j < lenOfEncryptedString)
                            {
                                cptr[j] = Marshal.ReadByte(securePasswordPtr, i + j);
                            }
                            else
                            {
                                cptr[j] = (byte)' ';
                            }
                        }
                        // Doubled and then halved, so 8 is passed and all eight cipher bytes are
                        // converted, adding 16 letters per block.
                        int cptrLen = cptr.Length;
                        cptrLen *= 2;
                        // Encrypts in place; cptr holds ciphertext afterwards.
                        desEncrypt(cptr);
                        result.Append(convertToPrintableChar(cptr, (cptrLen / 2)));
                    }
                }

                finally
                {

                    Marshal.ZeroFreeCoTaskMemAnsi(securePasswordPtr);
                }
                desDone();
                var resultStr = result.ToString();

                return resultStr;
            }
        }
        public virtual int LenOfEncryptedString
        {
            get
            {
                return lenOfEncryptedString;
            }
        }

        /// <summary>
        /// Wraps the plain string in a read-only SecureString before the shared initialisation.
        /// </summary>
        public SQLBasePassword(string pwd, int len)
        {
            var s = new SecureString();
            s.SetString(pwd);
            s.MakeReadOnly();
            Init(s, len);
        }

        /// <summary>
        /// Init stores its own copy of pwd, so the caller keeps ownership of the instance it passed
        /// in.
        /// </summary>
        public SQLBasePassword(SecureString pwd, int len)
        {
            Init(pwd, len);
        }

        /// <summary>
        /// Stores a read-only password and allocates the key, sp and kn buffers. Null or empty
        /// input is replaced by a fixed default password.
        /// </summary>
        private void Init(SecureString pwd, int len)
        {
            if ((pwd == null) || (pwd.Length == 0))
            {
                passWord = new SecureString();
                passWord.SetString(@"SYSADM");
                passWord.MakeReadOnly();
            }
            else
            {
                // Copying first means that MakeReadOnly affects only this class's instance, not
                // the caller's.
                passWord = pwd.Copy();
                passWord.MakeReadOnly();
            }
            encryptedString = new StringBuilder();

            key = new StringBuilder();
            // Setting Length fills key with KEYLEN + 2 zero characters, and the loop appends as
            // many again. The zero first character is what the Key getter tests before generating,
            // and that getter later trims the buffer back to KEYLEN.
            key.Length = KEYLEN + 2;
            for (int j = 0; j < KEYLEN + 2; j++)
            {
                key.Append('\0');
            }

            // Zero-filled placeholders; desInit reallocates sp and kn and fills sp before any
            // encryption.
            sp = new int[8][];
            for (int i = 0; i < 8; i++)
            {
                sp[i] = new int[64];
            }

            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 64; j++)
                {
                    sp[i][j] = 0;
                }
            }

            kn = new char[16][];
            for (int i = 0; i < 16; i++)
            {
                kn[i] = new char[8];
            }
            for (int i = 0; i < 16; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    kn[i][j] = '\0';
                }
            }

        }
        /// <summary>
        /// Reallocates sp and fills it through spinit, then clears all 16 subkeys. It returns 0 for
        /// mode 1 or 2 and 1 for any other mode, but builds the tables in every case.
        /// </summary>
        public virtual int desInit(int mode)
        {
            desmode = mode;

            sp = new int[8][];
            for (int i = 0; i < 8; i++)
            {
                sp[i] = new int[64];
            }

            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 64; j++)
                {
                    sp[i][j] = 0;
                }
            }
            spinit();

            kn = new char[16][];
            for (int i = 0; i < 16; i++)
            {
                kn[i] = new char[8];
            }

            for (int i = 0; i < 16; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    kn[i][j] = '\0';
                }
            }
            if ((mode == 1) || (mode == 2))
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
        /// <summary>
        /// Only mode 2 loads anything: the first 128 characters of ky are copied in order, so
        /// kn[i][j] = ky[8*i + j], and kn[0] starts 'A', 'N', 'b'. In any other mode kn stays as
        /// desInit cleared it.
        /// </summary>
        public virtual void desSetKey(StringBuilder ky)
        {
            int i, j, k;

            int c = desmode;
            k = 0;

            if (c == 2)
            {
                for (i = 0; i < 16; i++)
                {
                    for (j = 0; j < 8; j++)
                    {
                        kn[i][j] = ky[k++];
                    }
                }
                return;
            }
        }
        /// <summary>
        /// Encodes each of the first l bytes as two letters, high nibble first, each offset from
        /// 'A', so every output character lies in A..P; for example 0x3C becomes 'D' (3) followed
        /// by 'M' (12).
        /// </summary>
        public virtual StringBuilder convertToPrintableChar(byte[] b, int l)
        {
            StringBuilder result = new StringBuilder();
            // Sets the length first so the indexed writes below stay in range; the result is
            // always 2*l characters.
            result.Length = l * 2;
            int k = 0;
            for (int i = 0; i < l; i++)
            {
                /* top nibble is index of the high byte */
                char p = (char)((((b[i] & 0xFF)) >> 4) + 'A');
                /* bottom nibble is index of the low byte */
                char q = (char)(((b[i]) & 0x0F) + 'A');
                result[k++] = p;
                result[k++] = q;
            }
            return result;
        }
        /// <summary>
        /// Packs the block into two little-endian words and byte-swaps each, so the first input
        /// byte becomes the high byte. It then runs 16 alternating rounds with kn[0] to kn[15],
        /// swaps the halves, reverses the byte swap and unpacks the result back into the same
        /// array.
        /// </summary>
        public virtual void desEncrypt(byte[] block)
        {
            int[] work = new int[2];
            char[] subkey = new char[8];
            permute(block, work);
            work[0] = byteswap(work[0]);
            work[1] = byteswap(work[1]);
            // Each round XORs f of one half into the other half, alternating the target between
            // work[0] and work[1]; round() follows the same pattern for even and odd round
            // numbers.
            work[0] ^= (f(work[1], kn[0]));
            work[1] ^= (f(work[0], kn[1]));
            work[0] ^= (f(work[1], kn[2]));
            work[1] ^= (f(work[0], kn[3]));
            work[0] ^= (f(work[1], kn[4]));
            work[1] ^= (f(work[0], kn[5]));
            work[0] ^= (f(work[1], kn[6]));
            work[1] ^= (f(work[0], kn[7]));
            work[0] ^= (f(work[1], kn[8]));
            work[1] ^= (f(work[0], kn[9]));
            work[0] ^= (f(work[1], kn[10]));
            work[1] ^= (f(work[0], kn[11]));
            work[0] ^= (f(work[1], kn[12]));
            work[1] ^= (f(work[0], kn[13]));
            work[0] ^= (f(work[1], kn[14]));
            work[1] ^= (f(work[0], kn[15]));
            // Final swap of halves; the last round updated work[1], so the output order is
            // (work[1], work[0]).
            int out_Renamed = work[1];
            work[1] = work[0];
            work[0] = out_Renamed;
            work[0] = byteswap(work[0]);
            work[1] = byteswap(work[1]);
            permute(work, block);
        }
        public virtual void desDone()
        {
        }
        /// <summary>
        /// Little-endian packing: bytes 0–3 form word 0 and bytes 4–7 form word 1, with the
        /// lower-indexed byte lowest, so bytes 01 02 03 04 give 0x04030201.
        /// </summary>
        private void permute(byte[] inblock, int[] outblock)
        {
            outblock[0] = ((inblock[3] & 0xFF) << 24) +
                ((inblock[2] & 0xFF) << 16) +
                ((inblock[1] & 0xFF) << 8) +
                ((inblock[0] & 0xFF));
            outblock[1] = ((inblock[7] & 0xFF) << 24) +
                ((inblock[6] & 0xFF) << 16) +
                ((inblock[5] & 0xFF) << 8) +
                ((inblock[4] & 0xFF));
        }

        /// <summary>
        /// Inverse of the other overload: writes each word's bytes lowest first, so a round trip
        /// through both overloads leaves the bytes unchanged.
        /// </summary>
        private void permute(int[] inblock, byte[] outblock)
        {
            outblock[0] = (byte)((inblock[0]) & 0xFF);
            outblock[1] = (byte)(((inblock[0]) >> 8) & 0xFF);
            outblock[2] = (byte)(((inblock[0]) >> 16) & 0xFF);
            outblock[3] = (byte)(((inblock[0]) >> 24) & 0xFF);
            outblock[4] = (byte)((inblock[1]) & 0xFF);
            outblock[5] = (byte)(((inblock[1]) >> 8) & 0xFF);
            outblock[6] = (byte)(((inblock[1]) >> 16) & 0xFF);
            outblock[7] = (byte)(((inblock[1]) >> 24) & 0xFF);
        }
        /// <summary>
        /// Odd round numbers update block[1] from block[0] and even numbers update block[0] from
        /// block[1], matching the unrolled sequence in desEncrypt.
        /// </summary>
        private void round(int num, int[] block)
        {
            if ((num & 1) > 0)
            {
                block[1] ^= f(block[0], kn[num]);
            }
            else
            {
                block[0] ^= f(block[1], kn[num]);
            }
        }
        /// <summary>
        /// Round function. It rotates the half right by one bit, then for boxes 0 to 6 takes the
        /// 6-bit window starting 26, 22, … 2 bits up, XORs it with that subkey character and looks
        /// the result up in sp. Box 7 uses the low six bits of the half rotated left by one.
        /// Adjacent windows overlap by two bits, which gives the 48-bit expansion without a table.
        /// A subkey character 'A' (0x41) contributes only 0x01 after the 0x3F mask.
        /// </summary>
        private int f(int rAsInt, char[] subkey)
        {
            // do expansion of right side S == SHR(1, S) | TRUNC32(SHL(31, S)); 
            uint r = (uint)rAsInt;
            // The shift is unsigned so the sign bit does not spread; combined with bit 0 moving to
            // bit 31, this makes a rotate right by one.
            uint l = (uint)(r >> 1);
            uint l2 = (uint)((r & 1) != 0 ? 0x80000000 : 0);
            int right = (int)(l | l2);
            int result;
            result =
            (
                 0
            | sp[0][(int)((right >> 26 ^ subkey[0]) & 0x3F)]
            | sp[1][(int)((right >> 22 ^ subkey[1]) & 0x3F)]
            | sp[2][(int)((right >> 18 ^ subkey[2]) & 0x3F)]
            | sp[3][(int)((right >> 14 ^ subkey[3]) & 0x3F)]
            | sp[4][(int)((right >> 10 ^ subkey[4]) & 0x3F)]
            | sp[5][(int)((right >> 6 ^ subkey[5]) & 0x3F)]
            | sp[6][(int)((right >> 2 ^ subkey[6]) & 0x3F)]
            );
            uint ll = 0;
            if ((r & 0x80000000) != 0x00000000)
            {
                ll = 1;
            }
            // Rotate left by one: bit 31 of r wraps into bit 0, so box 7 sees r's top bit followed
            // by its low five bits.
            right = (int)(((int)r << 1) | (int)ll);
            return
                result
                | sp[7][((int)(((int)right) ^ subkey[7])) & 0x3F];
        }

        private int fbroke(int r, char[] subkey)
        {
            int right;
            int l2 = (int)((((ulong)r >> 1) & 0xF000000000000000UL) >> 32);
            int l = (int)(r >> 1);
            uint l3 = (uint)((r & 1) != 0 ? 0x80000000L : 0);
            right = (int)(l | l3);
            if ((l3 == 0) && (l2 != 0) && ((int)(right & (long)0xf0000000) != l2))
            {
                right &= (int)l2;
            }
            int result =
            (
                 0
            | sp[0][(int)((right >> 26 ^ subkey[0]) & 0x3F)]
            | sp[1][(int)((right >> 22 ^ subkey[1]) & 0x3F)]
            | sp[2][(int)((right >> 18 ^ subkey[2]) & 0x3F)]
            | sp[3][(int)((right >> 14 ^ subkey[3]) & 0x3F)]
            | sp[4][(int)((right >> 10 ^ subkey[4]) & 0x3F)]
            | sp[5][(int)((right >> 6 ^ subkey[5]) & 0x3F)]
            | sp[6][(int)((right >> 2 ^ subkey[6]) & 0x3F)]
            );
            long ll = 0;
            if ((r & 0x80000000L) != 0x00000000L)
            {
                ll = 1;
            }
            right = (int)(((int)r << 1) | (int)ll);
            return
               result
               | sp[7][((int)(((int)right) ^ subkey[7])) & 0x3F]
               ;
        }

        private int f_good(int r, char[] subkey)
        {
            int l = (int)(r >> 1);
            int right;
            uint l2 = (uint)((r & 1) > 0 ? 0x80000000 : 0);
            right = (int)(l | l2);
            int result =
            (
                 0
            | sp[0][(int)((right >> 26 ^ subkey[0]) & 0x3F)]
            | sp[1][(int)((right >> 22 ^ subkey[1]) & 0x3F)]
            | sp[2][(int)((right >> 18 ^ subkey[2]) & 0x3F)]
            | sp[3][(int)((right >> 14 ^ subkey[3]) & 0x3F)]
            | sp[4][(int)((right >> 10 ^ subkey[4]) & 0x3F)]
            | sp[5][(int)((right >> 6 ^ subkey[5]) & 0x3F)]
            | sp[6][(int)((right >> 2 ^ subkey[6]) & 0x3F)]
            );
            uint ll = 0;
            if ((r & 0x80000000) != 0x00000000)
            {
                ll = 1;
            }
            right = (int)(((int)r << 1) | (int)ll);
            return 0
                | result
                | sp[7][((int)(((int)right) ^ subkey[7])) & 0x3F]
                ;
        }

        /// <summary>
        /// Builds sp in two steps. First it inverts the one-based p32i into pbox, so pbox[i] is the
        /// position j where p32i[j] equals i + 1. Then, for each box s and 6-bit input j, it reads
        /// a 4-bit value from si[s] and sets output bit 31 - pbox[4*s + k1] for each set bit,
        /// taking the most significant bit first.
        /// </summary>
        private void spinit()
        {

            char[] pbox = new char[32];
            int i, j;
            for (i = 0; i < 32; i++)
            {
                j = 0;
                while (j < 32)
                {
                    if ((p32i[j] - 1) == i)
                    {
                        pbox[i] = (char)j;
                        break;
                    }
                    j++;
                }
            }

            for (int s = 0; s < 8; s++)
            {
                j = 0;
                while (j < 64)
                {
                    int k1;
                    int row;
                    int lres = 0;
                    // Index into the 64-entry si row: bits 5 and 0 of j choose a group of 16 and
                    // bits 1–4 choose the entry within it. For example, j = 0x21 gives 0x30 (48)
                    // and j = 0x02 gives 1.
                    row = (j & 0x20) | ((j & 1) > 0 ? 0x10 : 0) | (j >> 1 & 0xf);
                    for (k1 = 0; k1 < 4; k1++)
                    {
                        // With k1 = 0 the test reads bit 3 of the S-box value, which goes to the
                        // bit named by pbox[4*s]; bit 0 goes to the bit named by pbox[4*s + 3].
                        if ((si[s][row] & (1 << (3 - k1))) > 0)
                        {
                            lres = lres | (1 << (int)(31 - pbox[4 * s + k1]));
                        }
                    }
                    sp[s][j] = (int)lres;
                    j = j + 1;
                }
            }
        }

        /// <summary>
        /// Reverses byte order by masking each byte to 8 bits and reassembling them in the opposite
        /// order, so 0x11223344 becomes 0x44332211.
        /// </summary>
        private int byteswap(int v)
        {
            char c1 = (char)((SupportClass.URShift(v, 24)) & 0xFF);
            char c2 = (char)((SupportClass.URShift(v, 16)) & 0xFF);
            char c3 = (char)((SupportClass.URShift(v, 8)) & 0xFF);
            char c4 = (char)((SupportClass.URShift(v, 0)) & 0xFF);
            return ((c4 << 24) | (c3 << 16) | (c2 << 8) | (c1));
        }
        public virtual void Display()
        {
            sbyte[] b = new sbyte[8 * 64 * 4];
            int j = 0;
            for (int s = 0; s < 8; s++)
            {
                for (int i = 0; i < 64; i++)
                {
                    b[j++] = (sbyte)(sp[s][i] & 0xFF);
                    b[j++] = (sbyte)((SupportClass.URShift(sp[s][i], 8)) & 0xFF);
                    b[j++] = (sbyte)((SupportClass.URShift(sp[s][i], 16)) & 0xFF);
                    b[j++] = (sbyte)((SupportClass.URShift(sp[s][i], 24)) & 0xFF);
                    int d = sp[s][i];
                }
            }
        }

        [STAThread]
        public static void Main(string[] argv)
        {
            var p1 = new SQLBasePassword("sysadm", 6);
            var p2 = new SQLBasePassword("EXAMPLE", 7);
            var p3 = new SQLBasePassword("", 0);
        }

        internal static char[] ip = new char[64] {
        ':', '2', '*', '"', '\u001a', '\u0012', '\n', '\u0002', '<', '4', ',',
		'$', '\u001c', '\u0014', '\f', '\u0004', '>', '6', '.', '&', '\u001e', '\u0016',
		'\u000e', '\u0006', '@', '8', '0', '(', ' ', '\u0018', '\u0010', '\b', '9', '1',
		')', '!', '\u0019', '\u0011', '\t', '\u0001', ';', '3', '+', '#', '\u001b',
		'\u0013', '\u000b', '\u0003', '=', '5', '-', '%', '\u001d', '\u0015', '\r',
		'\u0005', '?', '7', '/', '\'', '\u001f', '\u0017', '\u000f', '\u0007'};
        internal static char[] fp = new char[]
    {'(', '\b', '0', '\u0010', '8', '\u0018', '@', ' ', '\'', '\u0007', '/', '\u000f', '7', '\u0017', '?',
		'\u001f', '&', '\u0006', '.', '\u000e', '6', '\u0016', '>', '\u001e', '%',
		'\u0005', '-', '\r', '5', '\u0015', '=', '\u001d', '$', '\u0004', ',', '\f',
		'4', '\u0014', '<', '\u001c', '#', '\u0003', '+', '\u000b', '3', '\u0013',
		';', '\u001b', '"', '\u0002', '*', '\n', '2', '\u0012', ':', '\u001a', '!',
        '\u0001', ')', '\t', '1', '\u0011', '9', '\u0019'};
        internal static char[] ei = new char[] {' ', '\u0001', '\u0002', '\u0003', '\u0004', '\u0005', '\u0004', '\u0005', '\u0006',
		'\u0007', '\b', '\t', '\b', '\t', '\n', '\u000b', '\f', '\r', '\f', '\r', '\u000e',
		'\u000f', '\u0010', '\u0011', '\u0010', '\u0011', '\u0012', '\u0013', '\u0014',
		'\u0015', '\u0014', '\u0015', '\u0016', '\u0017', '\u0018', '\u0019', '\u0018', '\u0019',
		'\u001a', '\u001b', '\u001c', '\u001d', '\u001c', '\u001d', '\u001e', '\u001f', ' ', '\u0001'};

        internal static char[] pc1 = new char[56] {'9', '1', ')', '!', '\u0019', '\u0011', '\t', '\u0001', ':', '2', '*', '"',
		'\u001a', '\u0012', '\n', '\u0002', ';', '3', '+', '#', '\u001b', '\u0013', '\u000b',
		'\u0003', '<', '4', ',', '$', '?', '7', '/', '\'', '\u001f', '\u0017', '\u000f',
		'\u0007', '>', '6', '.', '&', '\u001e', '\u0016', '\u000e', '\u0006', '=', '5',
		'-', '%', '\u001d', '\u0015', '\r', '\u0005', '\u001c', '\u0014', '\f', '\u0004'};

        internal static char[] totrot = new char[16] {'\u0001', '\u0002', '\u0004', '\u0006', '\b', '\n', '\f', '\u000e', '\u000f', '\u0011', '\u0013',
		'\u0015', '\u0017', '\u0019', '\u001b', '\u001c'};

        internal static char[] pc2 = new char[48] {'\u000e', '\u0011', '\u000b', '\u0018', '\u0001', '\u0005', '\u0003', '\u001c', '\u000f', '\u0006', '\u0015',
		'\n', '\u0017', '\u0013', '\f', '\u0004', '\u001a', '\b', '\u0010', '\u0007', '\u001b', '\u0014',
		'\r', '\u0002', ')', '4', '\u001f', '%', '/', '7', '\u001e', '(', '3', '-', '!',
		'0', ',', '1', '\'', '8', '"', '5', '.', '*', '2', '$', '\u001d', ' '};

        /// <summary>
        /// Eight S-boxes of 64 four-bit values each, indexed by spinit as described there.
        /// </summary>
        internal static char[][] si =
    {
    new char[] {
        '\u000e', '\u0004', '\r', '\u0001', '\u0002', '\u000f', '\u000b', '\b', '\u0003', '\n', '\u0006',
        '\f', '\u0005', '\t', '\u0000', '\u0007', '\u0000', '\u000f', '\u0007', '\u0004', '\u000e', '\u0002',
        '\r', '\u0001', '\n', '\u0006', '\f', '\u000b', '\t', '\u0005', '\u0003', '\b', '\u0004', '\u0001',
        '\u000e', '\b', '\r', '\u0006', '\u0002', '\u000b', '\u000f', '\f', '\t', '\u0007', '\u0003',
        '\n', '\u0005', '\u0000', '\u000f', '\f', '\b', '\u0002', '\u0004', '\t', '\u0001', '\u0007',
        '\u0005', '\u000b', '\u0003', '\u000e', '\n', '\u0000', '\u0006', '\r'},

    new char[] {
        '\u000f', '\u0001', '\b', '\u000e', '\u0006', '\u000b', '\u0003', '\u0004', '\t', '\u0007',
        '\u0002', '\r', '\f', '\u0000', '\u0005', '\n', '\u0003', '\r', '\u0004', '\u0007', '\u000f',
        '\u0002', '\b', '\u000e', '\f', '\u0000', '\u0001', '\n', '\u0006', '\t', '\u000b', '\u0005',
        '\u0000', '\u000e', '\u0007', '\u000b', '\n', '\u0004', '\r', '\u0001', '\u0005', '\b', '\f',
        '\u0006', '\t', '\u0003', '\u0002', '\u000f', '\r', '\b', '\n', '\u0001', '\u0003', '\u000f',
        '\u0004', '\u0002', '\u000b', '\u0006', '\u0007', '\f', '\u0000', '\u0005', '\u000e', '\t'},

    new char[] {
        '\n', '\u0000', '\t', '\u000e', '\u0006', '\u0003', '\u000f', '\u0005', '\u0001', '\r',
        '\f', '\u0007', '\u000b', '\u0004', '\u0002', '\b', '\r', '\u0007', '\u0000', '\t', '\u0003',
        '\u0004', '\u0006', '\n', '\u0002', '\b', '\u0005', '\u000e', '\f', '\u000b', '\u000f', '\u0001',
        '\r', '\u0006', '\u0004', '\t', '\b', '\u000f', '\u0003', '\u0000', '\u000b', '\u0001', '\u0002',
        '\f', '\u0005', '\n', '\u000e', '\u0007', '\u0001', '\n', '\r', '\u0000', '\u0006', '\t',
        '\b', '\u0007', '\u0004', '\u000f', '\u000e', '\u0003', '\u000b', '\u0005', '\u0002', '\f'},

    new char[] {
        '\u0007', '\r', '\u000e', '\u0003', '\u0000', '\u0006', '\t', '\n', '\u0001', '\u0002', '\b',
        '\u0005', '\u000b', '\f', '\u0004', '\u000f', '\r', '\b', '\u000b', '\u0005', '\u0006', '\u000f',
        '\u0000', '\u0003', '\u0004', '\u0007', '\u0002', '\f', '\u0001', '\n', '\u000e', '\t', '\n',
        '\u0006', '\t', '\u0000', '\f', '\u000b', '\u0007', '\r', '\u000f', '\u0001', '\u0003', '\u000e',
        '\u0005', '\u0002', '\b', '\u0004', '\u0003', '\u000f', '\u0000', '\u0006', '\n', '\u0001', '\r',
        '\b', '\t', '\u0004', '\u0005', '\u000b', '\f', '\u0007', '\u0002', '\u000e'},

    new char[] {
        '\u0002', '\f', '\u0004', '\u0001', '\u0007', '\n', '\u000b', '\u0006', '\b', '\u0005', '\u0003',
        '\u000f', '\r', '\u0000', '\u000e', '\t', '\u000e', '\u000b', '\u0002', '\f', '\u0004', '\u0007',
        '\r', '\u0001', '\u0005', '\u0000', '\u000f', '\n', '\u0003', '\t', '\b', '\u0006', '\u0004',
        '\u0002', '\u0001', '\u000b', '\n', '\r', '\u0007', '\b', '\u000f', '\t', '\f', '\u0005', '\u0006',
        '\u0003', '\u0000', '\u000e', '\u000b', '\b', '\f', '\u0007', '\u0001', '\u000e', '\u0002', '\r',
        '\u0006', '\u000f', '\u0000', '\t', '\n', '\u0004', '\u0005', '\u0003'},

    new char[] {
        '\f', '\u0001', '\n', '\u000f', '\t', '\u0002', '\u0006', '\b', '\u0000', '\r', '\u0003', '\u0004',
        '\u000e', '\u0007', '\u0005', '\u000b', '\n', '\u000f', '\u0004', '\u0002', '\u0007', '\f', '\t',
        '\u0005', '\u0006', '\u0001', '\r', '\u000e', '\u0000', '\u000b', '\u0003', '\b', '\t', '\u000e',
        '\u000f', '\u0005', '\u0002', '\b', '\f', '\u0003', '\u0007', '\u0000', '\u0004', '\n', '\u0001',
        '\r', '\u000b', '\u0006', '\u0004', '\u0003', '\u0002', '\f', '\t', '\u0005', '\u000f', '\n', '\u000b',
        '\u000e', '\u0001', '\u0007', '\u0006', '\u0000', '\b', '\r'},

    new char[] {
        '\u0004', '\u000b', '\u0002', '\u000e', '\u000f', '\u0000', '\b', '\r', '\u0003', '\f', '\t',
        '\u0007', '\u0005', '\n', '\u0006', '\u0001', '\r', '\u0000', '\u000b', '\u0007', '\u0004', '\t',
        '\u0001', '\n', '\u000e', '\u0003', '\u0005', '\f', '\u0002', '\u000f', '\b', '\u0006', '\u0001',
        '\u0004', '\u000b', '\r', '\f', '\u0003', '\u0007', '\u000e', '\n', '\u000f', '\u0006', '\b',
        '\u0000', '\u0005', '\t', '\u0002', '\u0006', '\u000b', '\r', '\b', '\u0001', '\u0004', '\n',
        '\u0007', '\t', '\u0005', '\u0000', '\u000f', '\u000e', '\u0002', '\u0003', '\f'},

    new char[] {
        '\r', '\u0002', '\b', '\u0004', '\u0006', '\u000f', '\u000b', '\u0001', '\n', '\t', '\u0003',
        '\u000e', '\u0005', '\u0000', '\f', '\u0007', '\u0001', '\u000f', '\r', '\b', '\n', '\u0003',
        '\u0007', '\u0004', '\f', '\u0005', '\u0006', '\u000b', '\u0000', '\u000e', '\t', '\u0002', '\u0007',
        '\u000b', '\u0004', '\u0001', '\t', '\f', '\u000e', '\u0002', '\u0000', '\u0006', '\n', '\r',
        '\u000f', '\u0003', '\u0005', '\b', '\u0002', '\u0001', '\u000e', '\u0007', '\u0004', '\n', '\b',
        '\r', '\u000f', '\f', '\t', '\u0000', '\u0003', '\u0005', '\u0006', '\u000b'}};


        /// <summary>
        /// 32 one-based bit positions, which spinit inverts into pbox.
        /// </summary>
        internal static char[] p32i = new char[]{'\u0010', '\u0007', '\u0014', '\u0015', '\u001d',
		'\f', '\u001c', '\u0011', '\u0001', '\u000f', '\u0017', '\u001a', '\u0005', '\u0012', '\u001f',
		'\n', '\u0002', '\b', '\u0018', '\u000e', ' ', '\u001b', '\u0003', '\t', '\u0013', '\r', '\u001e',
		'\u0006', '\u0016', '\u000b', '\u0004', '\u0019'};
    }
}
