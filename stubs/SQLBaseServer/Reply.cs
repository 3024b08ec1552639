// Part of the stand-in for the SQLBase database server (see Program.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Vallara.SQLBase.Data.MessageLayer;

namespace SQLBaseServer
{
    /// <summary>
    /// One reply as the provider's SQLBaseResponseMessage reads it: a 26-byte header (its own
    /// length first, the error code at offset 6, the error position at 8, the token length at
    /// 16), the error tokens separated by zero bytes, then the body.
    /// </summary>
    internal sealed class Reply
    {
        public readonly BinaryWriter Body = new BinaryWriter(new MemoryStream(), Encoding.ASCII);
        public short Error;
        public short ErrorPosition;
        public readonly List<string> Tokens = new List<string>();

        public static Reply Failure(short error, params string[] tokens)
        {
            var reply = new Reply { Error = error };
            reply.Tokens.AddRange(tokens);
            return reply;
        }

        public long BodyLength => Body.BaseStream.Length;

        public void WriteText(string text, int fixedLength)
        {
            byte[] bytes = new byte[fixedLength];
            byte[] value = DataConverter.Encoding.Default.GetBytes(text ?? string.Empty);
            Array.Copy(value, bytes, Math.Min(value.Length, fixedLength));
            Body.Write(bytes);
        }

        public byte[] ToBytes()
        {
            byte[] tokens = Tokens.Count == 0 ? new byte[0] : DataConverter.Encoding.Default.GetBytes(string.Join("\0", Tokens) + "\0");
            byte[] body = ((MemoryStream)Body.BaseStream).ToArray();
            int length = 26 + tokens.Length + body.Length;
            var output = new MemoryStream(length);
            var writer = new BinaryWriter(output);
            writer.Write((ushort)length);
            writer.Write(0);               // rsmbak
            writer.Write(Error);           // rsmerr
            writer.Write(ErrorPosition);   // rsmepo
            writer.Write((short)0);        // statistics
            writer.Write((short)0);
            writer.Write((short)0);
            writer.Write((short)tokens.Length);
            writer.Write((short)0);        // rsmsum
            writer.Write((byte)0);         // rsmflg
            writer.Write((byte)2);         // rsmab2, rsmab4: little-endian
            writer.Write((byte)4);
            writer.Write((byte)0);         // rsmxfl
            writer.Write((short)0);        // filler
            writer.Write(tokens);
            writer.Write(body);
            return output.ToArray();
        }
    }
}
