namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// The header that starts every request to the server. This comment is the one description of
    /// the request framing; the stand-in server reads requests by it.
    /// </summary>
    /// <remarks>
    /// Request, all values little-endian:
    /// <code>
    /// offset  0  int    length of the whole request, this header included (set by the sender)
    /// offset  4  ushort cursor
    /// offset  6  byte   session
    /// offset  7  byte   function code (SQLBaseFunctionCodes)
    /// offset  8  byte   flag
    /// offset  9  byte   filler, 0
    /// offset 10  short  checksum
    /// offset 12         body of the command
    /// </code>
    /// A reply starts with a short holding the length of the whole reply, those 2 bytes included,
    /// read as unsigned; the 26-byte SQLBaseResponseMessage follows from offset 0.
    /// </remarks>
    internal class MessageHeader : SQLBaseMessageWritable
    {
        /// <summary>Size of the header in bytes.</summary>
        public const int Size = 12;

        public ushort Cursor;
        public byte Session;
        public short CheckSum;
        public byte Flag;
        public byte FuncCode;

        public void writeThis(SQLBaseMessageOutputStream mos)
        {
            // The length is patched in by MessageSender.sendToServer once the body is written.
            mos.writeInt(0);
            mos.writeUShort(Cursor);
            mos.writeByte(Session);
            mos.writeByte(FuncCode);
            mos.writeByte(Flag);
            mos.writeByte(0);
            mos.writeShort(CheckSum);
        }
    }
}
