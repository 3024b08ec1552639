/*
 * Reads one server parameter by number. Send writes the header, the ushort parameter number and,
 * when set, an internal cursor number, then returns the error code and the raw value bytes from
 * the reply. The default function code is 85. If the server answers 85 with error 1304, or 75 with
 * error 1305, the request is repeated once with the other code.
 */
using System.IO;

// for functionprotocol NrpMessageType.FUNCTIONS.CALL.FC_GETPARAMETER
// valid parameters	0 - 899

namespace Vallara.SQLBase.Data.MessageLayer
{
    class MessageGetParameterIn :  MessageInput
    {
        public ushort parameterToGet;
        /// <summary>
        /// When this is null no cursor field is written, and the request body is just the parameter
        /// number.
        /// </summary>
        public ushort? internalCursor;
//Example
//	get decimal_separator			send is 1602337120093320 <- 5542		<0064000001320001000000002f0101000d00290037000100d484450000000000000001000000000000>
//	get date_separator				send is 1602337120093320 <- 5542		<006400000138000100000000030101000d00290037000100d484450000000000000002000000000000>
//	get null_value_char				send is 1602337120093320 <- 5542		<0064000001500001000000000d0101000d00290037000100d484450000000000000012000000000000>
//	get null_char					send is 1602337120093320 <- 5542		<0064000001510001000000000e0101000d00290037000100d484450000000000000013000000000000>
       
    }

    class MessageCommandGetParameter : DatabaseMessage
    {        
        private MessageSender _sender;
        public MessageCommandGetParameter(MessageSender sender)
        {
            _sender = sender;
        }

        public MessageGetParameterOut Send(MessageGetParameterIn inputParams)
        {
            // Function code 85 is the default; the private overload may switch to 75 depending on
            // the reply.
            return Send(inputParams, 85);
        }
        public MessageGetParameterOut Send(MessageGetParameterIn inputParams, byte functionCode)
        {
            return Send(inputParams, functionCode, true);
        }
        private MessageGetParameterOut Send(MessageGetParameterIn inputParams, byte functionCode, bool retry)
        {
           
            // The header is built before the lock is taken; only the write, the send and the
            // response read run under it.
            MessageHeader header = new MessageHeader();
            header.Flag = 0;
            header.FuncCode = functionCode;
            inputParams.SetupHeader(header);
            header.CheckSum = 0;
           
            MessageGetParameterOut outputParams;
            try
            {
                _sender.getLock();
                SQLBaseMessageOutputStream mos = new SQLBaseMessageOutputStream(_sender);
                mos.writeObject(header); 
                mos.writeUShort(inputParams.parameterToGet);
                if (inputParams.internalCursor.HasValue) {
                    mos.writeUShort(inputParams.internalCursor.Value);
                }
                mos.sendToServer();
                outputParams = GetResponse();
            }
            catch (IOException ex)
            {
                throw new SQLBaseException("set Database Parameter command: " + ex.Message);
            }
            finally
            {
                _sender.releaseLock();
            }

            // when the server rejects one of the two function codes, retry with the other one
            if (retry && functionCode == 75 && outputParams.errorCode == 1305)
            {
                return Send(inputParams, 85, false);
            }
            if (retry && functionCode == 85 && outputParams.errorCode == 1304)
            {
                return Send(inputParams, 75, false);
            }
            return outputParams;
        }

        private MessageGetParameterOut GetResponse()
        {
            MessageGetParameterOut outputParams = new MessageGetParameterOut();
            byte[] result			= _sender.ReadResponse();

            SQLBaseResponseMessage rm = new SQLBaseResponseMessage();
            SQLBaseMessageInputStream mis = new SQLBaseMessageInputStream(result);
            mis.readObject(rm);
            outputParams.errorCode = rm.ErrorCode;

            if (outputParams.errorCode == 0)
            {
                // The reply has a fixed 26-byte prefix, then a two-byte length at offset 26, then
                // the value starting at offset 28.
                int offset = 28;
                if (result.Length < offset)
                {
                    throw new SQLBaseException("get Database Parameter command: response too short");
                }
                short len =  new SQLBaseByteStreamWithOffsets().readShort(result, 26);
                // For a 35-byte reply, a length of 5 copies bytes 28 to 32. A length of 8 exceeds
                // the 7 bytes available and throws, and so does any negative length.
                if (len < 0 || len > result.Length - offset)
                {
                    throw new SQLBaseException("get Database Parameter command: invalid parameter value length " + len);
                }
                outputParams.paramValue = new byte[len];
                for (int i = 0; i < len; i++)
                {
                    outputParams.paramValue[i] = result[offset + i];
                }
            }
            return outputParams;
        }
    } 
}
