/*
 * Sends a request made of only a message header carrying a caller-chosen function code, then reads
 * back the status. Send holds the sender's lock from the header write through the response read,
 * and records the server's error code in the output. The payload reader runs only when that code
 * is zero. MessageFunctionCode and MessageFunctionCodeResponse are the empty body writer and
 * reader.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    class MessageFunctionCodeIn :  MessageInput
    {
        public byte FunctionCode;        
    }

    class MessageCommandFunctionCode : DatabaseMessage
    {
        internal MessageFunctionCodeIn _inputParams;
        internal MessageFunctionCodeOut _outputParams;
        private MessageSender _sender;

        public MessageCommandFunctionCode()
        {
        }

        /// <summary>
        /// Send uses _sender, so any instance that will send must be built with this constructor.
        /// </summary>
        public MessageCommandFunctionCode(MessageSender sender)
        {
            _sender = sender;
        }

        public MessageFunctionCodeOut Send(MessageFunctionCodeIn inputParams)
        {
            _inputParams = inputParams;
            _outputParams = new MessageFunctionCodeOut();

            try
            {
                // The lock is held across the write and the response read so that no other request
                // on the same sender can interleave. The finally releases it even when sending or
                // reading throws.
                _sender.getLock();
                MessageHeader header = SetupHeader();
                SQLBaseMessageOutputStream mos = new SQLBaseMessageOutputStream(_sender);
                mos.writeObject(header);
                mos.sendToServer();
                GetResponse();
            }
            finally
            {
                _sender.releaseLock();
            }
            return _outputParams;
        }

        private MessageHeader SetupHeader()
        {
            MessageHeader header = new MessageHeader();
            // CheckSum, Flag and FuncCode are assigned after the input's own SetupHeader, so these
            // values take precedence over anything it wrote to the same fields.
            _inputParams.SetupHeader(header);
            header.CheckSum = 0;
            header.Flag = 0;
            header.FuncCode =  _inputParams.FunctionCode;
            return header;
        }

        private int GetResponse()
        {
            SQLBaseResponseMessage rm = new SQLBaseResponseMessage();
            MessageFunctionCodeResponse response = new MessageFunctionCodeResponse();
            byte[] result = _sender.ReadResponse();
            SQLBaseMessageInputStream mis = new SQLBaseMessageInputStream(result);
            mis.readObject(rm);
            _outputParams.errorCode = rm.ErrorCode;
            if (rm.ErrorCode == 0)
            {
                mis.readObject(response); 
            }
            return _outputParams.errorCode;
        }
    }

    class MessageFunctionCode : SQLBaseMessageWritable
    {
        public virtual void writeThis(SQLBaseMessageOutputStream mos)
        {
        }
    }

    class MessageFunctionCodeResponse :  SQLBaseMessageReadable
    {
        public virtual void readThis(SQLBaseMessageInputStream mis)
        {
            // no payload
        }
    }
}
