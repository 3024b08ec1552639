/*
 * Sends the isolation-level request through MessageExchange and wraps the reply's error code and
 * tokens in a MessageIsolationLevelOut.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Sets the isolation level of the session. Body: the level's two-letter name,
    /// writeStringWithLength. Reply body: MessageIsolationLevelResponse.
    /// </summary>
    class MessageCommandIsolationLevel : DatabaseMessage
    {
        private MessageSender _sender;

        public MessageCommandIsolationLevel(MessageSender sender)
        {
            _sender = sender;
        }

        public MessageIsolationLevelOut Send(MessageIsolationLevelIn inputParams)
        {
            SQLBaseResponseMessage rm = MessageExchange.Send(_sender, inputParams, SQLBaseFunctionCodes.ISOLATION_LEVEL, 1,
                mos => mos.writeStringWithLength(inputParams.isolationLevel), out SQLBaseMessageInputStream mis);
            if (rm.ErrorCode == 0)
            {
                // The reply body is read only when the error code is 0. Nothing from it is copied
                // into the result, which carries just the error code and tokens.
                mis.readObject(new MessageIsolationLevelResponse());
            }
            return new MessageIsolationLevelOut { errorCode = rm.ErrorCode, errorTokens = rm.ResponseBufferTokens };
        }
    }
}
