/*
 * Sends one of two message-size requests that differ only in function code. A nonzero reply error
 * code becomes an SQLBaseException rather than a return value.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Tells the server the size of the messages the client reads (input) or writes (output).
    /// Body: ushort size.
    /// </summary>
    class MessageSetMessageSize
    {
        public void SetInputMessageSize(MessageSender sender, int connectionHandle, ushort cursor, byte session, ushort size)
        {
            // Input and output share the one private Send; only the function code tells them
            // apart.
            Send(sender, SQLBaseFunctionCodes.SET_INPUT_MESSAGE_SIZE, cursor, session, size);
        }

        public void SetOutputMessageSize(MessageSender sender, int connectionHandle, ushort cursor, byte session, ushort size)
        {
            Send(sender, SQLBaseFunctionCodes.SET_OUTPUT_MESSAGE_SIZE, cursor, session, size);
        }

        private static void Send(MessageSender sender, SQLBaseFunctionCodes functionCode, ushort cursor, byte session, ushort size)
        {
            MessageInput input = new MessageInput();
            input.SetConnectInfo(session, cursor);
            // The header flag is 1, and the reply body is not read.
            SQLBaseResponseMessage rm = MessageExchange.Send(sender, input, functionCode, 1, mos => mos.writeUShort(size), out _);
            if (rm.ErrorCode != 0)
            {
                // Success returns nothing, so callers need no error check. Failure always throws
                // with the server's error code.
                throw new SQLBaseException(rm.ErrorCode, -1, null, null, sender);
            }
        }
    }
}
