/*
 * Asks the server for a log number with function code 83, using a header-only request. It returns
 * the server's error code plus the int read from the reply. Send holds the sender's lock across
 * the write and the response read and releases it in a finally. The response body is decoded only
 * when the error code is zero.
 */
using Vallara.SQLBase.Data;
// MessageFunction.CALL.FC_GETNEXTLOG
namespace Vallara.SQLBase.Data.MessageLayer
{
    class MessageGetNextLogIn :  MessageInput
    {
        public MessageGetNextLogIn()
        {
        }
    }

    /// <summary>
    /// Send reads _sender, so callers that send must use the constructor taking a MessageSender
    /// rather than the parameterless one.
    /// </summary>
    class MessageCommandGetNextLog : DatabaseMessage
    {
        internal MessageGetNextLogIn _inputParams;
        internal MessageGetNextLogOut _outputParams;
        private MessageSender _sender;

        public MessageCommandGetNextLog()
        {
        }

        public MessageCommandGetNextLog(MessageSender sender)
        {
            _sender = sender;
        }

        public MessageGetNextLogOut Send(MessageGetNextLogIn inputParams)
        {
            _inputParams = inputParams;
            _outputParams = new MessageGetNextLogOut();

            try
            {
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
            // Input header setup comes first, so the checksum, flag and function code assigned
            // after it are the ones actually sent.
            _inputParams.SetupHeader(header);
            header.CheckSum = 0;
            header.Flag = 0;
            header.FuncCode = 83;
            return header;
        }
        private int GetResponse()
        {
            //out	GETNEXTLOG	, NXTLOGNO	,nxtLOGNO	DDEtype:signed_within_4	,	,l:4	,LOGNUM	, "Current log number.",null,true
            SQLBaseResponseMessage rm = new SQLBaseResponseMessage();
            MessageGetNextLogResponse response = new MessageGetNextLogResponse();
            byte[] result = _sender.ReadResponse();
            SQLBaseMessageInputStream mis = new SQLBaseMessageInputStream(result);
            mis.readObject(rm);
            _outputParams.errorCode = rm.ErrorCode;
            if (rm.ErrorCode == 0)
            {
                mis.readObject(response); 
            }
            // When the server reports an error the reply body is skipped, and LogNumber comes
            // through as 0, the int default.
            _outputParams.LogNumber = response.LogNumber;

            return _outputParams.errorCode;
        }
            
    }

    class MessageGetNextLog : SQLBaseMessageWritable
    {
        public virtual void writeThis(SQLBaseMessageOutputStream mos)
        {
        }
    }

    class MessageGetNextLogResponse : SQLBaseMessageReadable
    {
        public int LogNumber; 
        public virtual void readThis(SQLBaseMessageInputStream mis)
        {
            // The whole payload is one int following the response header.
            LogNumber = mis.readInt();
        }
    }   
}
