// Part of the stand-in for the SQLBase database server (see Program.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Vallara.SQLBase.Data.Enums;

namespace SQLBaseServer
{
    /// <summary>
    /// The server-information reply (function 56), from the server's real state: a ushort
    /// length and a reserved ushort, then for each kind asked for a block header (ushort kind,
    /// total, count, element size) and its elements in their base layout (no extended parts).
    /// </summary>
    internal static class ServerInformation
    {
        public static void Write(Server server, ushort request, Reply reply)
        {
            var kinds = (Vallara.SQLBase.Data.Enums.ServerInformation)(request & 0x00FE);
            var blocks = new MemoryStream();
            var writer = new BinaryWriter(blocks);
            List<Session> sessions = server.Sessions().ToList();
            List<Cursor> cursors = sessions.SelectMany(s => s.Cursors).ToList();

            if (kinds.HasFlag(Vallara.SQLBase.Data.Enums.ServerInformation.Processes))
                Block(writer, 0x0020, sessions, 12, (w, s) =>
                {
                    w.Write((ushort)s.Cursors.Count());
                    w.Write(s.InputSize);
                    w.Write(s.InputSize);
                    w.Write(s.OutputSize);
                    w.Write(s.OutputSize);
                    w.Write((byte)s.ProcessNumber);
                    w.Write((byte)1);
                });
            if (kinds.HasFlag(Vallara.SQLBase.Data.Enums.ServerInformation.Cursors))
                Block(writer, 0x0002, cursors, 60, (w, c) =>
                {
                    w.Write((uint)c.RowsFetched);
                    w.Write(c.Owner.InputSize);
                    w.Write(c.Owner.OutputSize);
                    w.Write(new byte[8]);
                    w.Write(c.CommandType);
                    w.Write((byte)c.Owner.ProcessNumber);
                    Fixed(w, c.Owner.Isolation, 3);
                    Fixed(w, c.Owner.User, 19);
                    Fixed(w, c.Owner.Database, 17);
                    w.Write((byte)(c.Owner.ProcessNumber >> 8));
                    w.Write(new byte[2]);
                });
            if (kinds.HasFlag(Vallara.SQLBase.Data.Enums.ServerInformation.Databases))
                Block(writer, 0x0004, server.Databases().ToList(), 64, (w, name) =>
                {
                    long size = new FileInfo(server.DatabaseFile(name)).Length;
                    w.Write(0u);
                    w.Write(0u);
                    w.Write((uint)Math.Min(size / 4096, uint.MaxValue));    // file size in pages
                    w.Write(new byte[32]);
                    w.Write((byte)sessions.Count(s => s.Database == name));
                    w.Write((byte)sessions.Count(s => s.Database == name && s.InTransaction));
                    w.Write((byte)0);
                    Fixed(w, name, 17);
                });
            if (kinds.HasFlag(Vallara.SQLBase.Data.Enums.ServerInformation.Configuration))
                Block(writer, 0x0008, new[] { server }, 24, (w, s) =>
                {
                    w.Write(0u);
                    w.Write(0u);
                    w.Write((ushort)0);
                    w.Write((ushort)0);
                    w.Write((ushort)sessions.Count);
                    Fixed(w, s.Name, 9);
                    w.Write((byte)0);
                });
            if (kinds.HasFlag(Vallara.SQLBase.Data.Enums.ServerInformation.Statistics))
                Block(writer, 0x0010, new[] { server }, 20, (w, s) =>
                {
                    // Most statistics fields are fixed zeros in this stub, and only the request
                    // and process counts come from live session state, unlike the real server,
                    // which reports measured figures.
                    w.Write(0u);
                    w.Write(0u);
                    w.Write((uint)sessions.Sum(x => x.Requests));
                    w.Write(0u);
                    w.Write((uint)sessions.Count);
                });
            if (kinds.HasFlag(Vallara.SQLBase.Data.Enums.ServerInformation.Locks))
                Block(writer, 0x0040, sessions.Where(s => s.InTransaction).ToList(), 28, (w, s) =>
                {
                    Fixed(w, s.Database, 17);
                    w.Write((byte)s.ProcessNumber);
                    w.Write((ushort)0);
                    w.Write((ushort)0);
                    w.Write(0u);
                    w.Write((byte)1);
                    w.Write((byte)1);
                });
            if (kinds.HasFlag(Vallara.SQLBase.Data.Enums.ServerInformation.OSStatistics))
                Block(writer, 0x0080, new[] { server }, 68, (w, s) =>
                {
                    w.Write(new byte[2]);
                    w.Write((byte)Math.Min(Environment.ProcessorCount, 255));
                    w.Write(new byte[2]);
                    w.Write((uint)(GC.GetTotalMemory(false) / 1024));
                    w.Write(new byte[13 * 4]);
                    w.Write((uint)sessions.Count);
                    w.Write(new byte[3]);
                });

            byte[] body = blocks.ToArray();
            reply.Body.Write((ushort)(body.Length + 4));
            reply.Body.Write((ushort)0);
            reply.Body.Write(body);
        }

        private static void Block<T>(BinaryWriter writer, ushort kind, IList<T> elements, ushort size, Action<BinaryWriter, T> write)
        {
            writer.Write(kind);
            writer.Write((ushort)elements.Count);
            writer.Write((ushort)elements.Count);
            writer.Write(size);
            foreach (T element in elements)
                write(writer, element);
        }

        private static void Fixed(BinaryWriter writer, string text, int length)
        {
            byte[] bytes = new byte[length];
            byte[] value = Vallara.SQLBase.Data.MessageLayer.DataConverter.Encoding.Default.GetBytes(text ?? string.Empty);
            Array.Copy(value, bytes, Math.Min(value.Length, length - 1));
            writer.Write(bytes);
        }
    }
}
