/*
 * Sends a roll-forward request with a mode and an optional stop time through MessageExchange and
 * returns only the server's error code.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    class MessageRollForwardIn : MessageInput
    {
        public Enums.RollForward Mode;
        public System.DateTime? Time;
    }

    /// <summary>
    /// Rolls the database forward. Body: ushort mode, then the time as
    /// writeStringWithLength("yyyy-MM-dd HH.mm.ss"), empty without one.
    /// </summary>
    class MessageCommandRollForward : DatabaseMessage
    {
        private MessageSender _sender;

        public MessageCommandRollForward(MessageSender sender)
        {
            _sender = sender;
        }

        public MessageRollForwardOut Send(MessageRollForwardIn inputParams)
        {
            // The header flag is 0 here, where the isolation-level and store requests use 1.
            SQLBaseResponseMessage rm = MessageExchange.Send(_sender, inputParams, SQLBaseFunctionCodes.ROLL_FORWARD, 0, mos =>
            {
                mos.writeUShort((ushort)inputParams.Mode);
                // The invariant culture keeps the digits and the dot separators of the time fixed,
                // whatever the thread's culture.
                mos.writeStringWithLength(inputParams.Time?.ToString("yyyy-MM-dd HH.mm.ss", System.Globalization.CultureInfo.InvariantCulture));
            }, out _);
            // The reply body is not read; only the error code of the response message is passed
            // back.
            return new MessageRollForwardOut { errorCode = rm.ErrorCode };
        }
    }
}
