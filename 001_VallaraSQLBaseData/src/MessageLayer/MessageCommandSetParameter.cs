using System;

namespace Vallara.SQLBase.Data.MessageLayer
{
    class MessageSetParameterIn : MessageInput
    {
        public ushort parameterToSet;
        public object parameterValue;
    }

    /// <summary>
    /// Sets a server (function code 0x4A) or cursor parameter (0x52). Body: ushort parameter,
    /// ushort value length, the value bytes in the form a get-parameter reply returns them
    /// (bool one byte, Int16 and Int32 little-endian, text in the default encoding).
    /// </summary>
    class MessageCommandSetParameter : DatabaseMessage
    {
        private MessageSender _sender;

        public MessageCommandSetParameter(MessageSender sender)
        {
            _sender = sender;
        }

        public MessageSetParameterOut Send(MessageSetParameterIn inputParams, byte functionCode)
        {
            byte[] value = ToBytes(inputParams.parameterValue);
            SQLBaseResponseMessage rm = MessageExchange.Send(_sender, inputParams, (SQLBaseFunctionCodes)functionCode, 0, mos =>
            {
                mos.writeUShort(inputParams.parameterToSet);
                mos.writeUShort((ushort)value.Length);
                mos.writeBytes(value);
            }, out _);
            return new MessageSetParameterOut { errorCode = rm.ErrorCode };
        }

        private static byte[] ToBytes(object value)
        {
            switch (value)
            {
                case null: return new byte[0];
                case byte[] bytes: return bytes;
                case bool flag: return new[] { (byte)(flag ? 1 : 0) };
                case short number: return BitConverter.GetBytes(number);
                case ushort number: return BitConverter.GetBytes(number);
                case string text: return DataConverter.Encoding.Default.GetBytes(text);
                default: return BitConverter.GetBytes(Convert.ToInt32(value));
            }
        }
    }
}
