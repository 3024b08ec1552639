/*
 * Holds a session number and cursor and copies them into a message header.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    class MessageInput
    {
        public ushort _cursor;
        public byte _serverProcessNumber;

        public void SetConnectInfo(int serverProcessNumber, ushort cursor)
        {
            this._cursor = cursor;
            // The cast keeps the low eight bits, so 257 is stored as 1.
            this._serverProcessNumber = (byte)serverProcessNumber;
        }

        public void SetupHeader(MessageHeader mhd)
        {
            mhd.Cursor = this._cursor;
            mhd.Session = (byte)this._serverProcessNumber;
        }

    }
}
