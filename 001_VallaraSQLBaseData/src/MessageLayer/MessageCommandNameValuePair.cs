namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Sends a name-value command (<c>CMD=...;name=value</c>) and returns the server's answer in
    /// the same form. Body: writeStringWithLength; reply body: ushort length and the text.
    /// </summary>
    class MessageCommandNameValuePair : DatabaseMessage
    {
        private MessageSender _sender;

        public MessageCommandNameValuePair(MessageSender sender)
        {
            _sender = sender;
        }

        public MessageNameValuePairOut Send(MessageNameValuePairIn inputParams)
        {
            SQLBaseResponseMessage rm = MessageExchange.Send(_sender, inputParams, SQLBaseFunctionCodes.NAME_VALUE_PAIR, 1,
                mos => mos.writeStringWithLength(inputParams.nameValuePairInput), out SQLBaseMessageInputStream mis);
            MessageNameValuePairOut output = new MessageNameValuePairOut { errorCode = rm.ErrorCode };
            if (rm.ErrorCode == 0)
            {
                ushort length = mis.readUnsignedShort();
                byte[] text = new byte[length];
                mis.readBytes(text, length, 0);
                output.nameValuePairResponse = DataConverter.Encoding.Default.GetString(text);
            }
            return output;
        }
    }
}
