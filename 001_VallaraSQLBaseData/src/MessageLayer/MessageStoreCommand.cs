/*
 * Sends a STORE request for the command compiled on a cursor and returns the error code, error
 * position and tokens taken from the reply's response message, with no body read.
 */
using System.Collections.Generic;

namespace Vallara.SQLBase.Data.MessageLayer
{
    class MessageStoreIn : MessageInput
    {
        public string commandText;
        public int serverMessageVersion;
    }

    /// <summary>
    /// Stores the command compiled on the cursor under a name. Body: the STORE text,
    /// writeStringWithLength.
    /// </summary>
    class MessageStoreCommand : DatabaseMessage
    {
        private MessageSender _sender;

        public MessageStoreCommand(MessageSender sender)
        {
            _sender = sender;
        }

        public MessageStoreOut Send(MessageStoreIn inputParams)
        {
            // The session and cursor in the header come from inputParams, the same object that
            // holds the text.
            SQLBaseResponseMessage rm = MessageExchange.Send(_sender, inputParams, SQLBaseFunctionCodes.STORE, 1,
                mos => mos.writeStringWithLength(inputParams.commandText), out _);
            // The error position is read from the response message as an unsigned value.
            return new MessageStoreOut
            {
                errorCode = rm.ErrorCode,
                errorPosition = rm.UnsignedErrorPosition,
                errorTokens = rm.ResponseBufferTokens
            };
        }
    }
}
