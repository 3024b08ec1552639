namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Reads the next chunk of a long column of the current row. Body: short column (1-based),
    /// short program data type. Reply body: ushort length and that many bytes; 0 ends the value.
    /// </summary>
    class MessageLongReadExecute : DatabaseMessage
    {
        private MessageSender _sender;

        public MessageLongReadExecute(MessageSender sender)
        {
            _sender = sender;
        }

        public MessageLongReadOut Send(MessageLongReadIn inputParams)
        {
            SQLBaseResponseMessage rm = MessageExchange.Send(_sender, inputParams, SQLBaseFunctionCodes.LONG_READ, 1, mos =>
            {
                mos.writeShort(inputParams.column);
                mos.writeShort(inputParams.programDataType);
            }, out SQLBaseMessageInputStream mis);
            MessageLongReadOut output = new MessageLongReadOut { errorCode = rm.ErrorCode, data = new byte[0] };
            if (rm.ErrorCode == 0)
            {
                output.data = new byte[mis.readUnsignedShort()];
                mis.readBytes(output.data, output.data.Length, 0);
            }
            output.longEnded = output.data.Length == 0;
            return output;
        }
    }
}
