namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Ends the long read or write on a cursor. No body.
    /// </summary>
    class MessageEndLong
    {
        /// <summary>Returns the server's error code, 0 on success.</summary>
        public int Send(MessageSender sender, byte session, ushort cursor)
        {
            MessageInput input = new MessageInput();
            input.SetConnectInfo(session, cursor);
            return MessageExchange.Send(sender, input, SQLBaseFunctionCodes.END_LONG, 1, null, out _).ErrorCode;
        }
    }
}
