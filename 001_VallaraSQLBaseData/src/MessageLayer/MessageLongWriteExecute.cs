namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Writes the next chunk of a long bind value. Body: byte 1 and the bind name record for the
    /// first chunk (byte 0 for the others), ushort length, the bytes.
    /// </summary>
    class MessageLongWriteExecute : DatabaseMessage
    {
        private MessageSender _sender;

        public MessageLongWriteExecute(MessageSender sender)
        {
            _sender = sender;
        }

        public MessageLongWriteOut Send(MessageLongWriteIn inputParams)
        {
            MessageInput input = new MessageInput();
            input.SetConnectInfo(inputParams.serverProcessNumber, inputParams.cursor);
            SQLBaseResponseMessage rm = MessageExchange.Send(_sender, input, SQLBaseFunctionCodes.LONG_WRITE, 1, mos =>
            {
                mos.writeByte(inputParams.bindInfo != null ? 1 : 0);
                mos.writeObject(inputParams.bindInfo);
                mos.writeUShort((ushort)inputParams.data.Length);
                mos.writeBytes(inputParams.data);
            }, out _);
            return new MessageLongWriteOut { errorCode = rm.ErrorCode, longEnded = inputParams.data.Length == 0 };
        }
    }
}
