/*
 * Fetches a single length-prefixed string, stored as Filename, from the server with function code
 * 78. Send takes the sender's lock, writes a header-only request, reads the reply and releases the
 * lock in a finally. GetResponse stores the server's error code and, only when it is zero, decodes
 * the string. MessageGetLogName is an empty body writer.
 */
using System;
using Vallara.SQLBase.Data;

namespace Vallara.SQLBase.Data.MessageLayer
{
    class MessageGetLogNameIn :  MessageInput
    {   
        public MessageGetLogNameIn()
        {
        }
    }

    class MessageCommandGetLogName : DatabaseMessage
    {
        internal MessageGetLogNameIn _inputParams;
        internal MessageGetLogNameOut _outputParams;
        private MessageSender _sender;

        public MessageCommandGetLogName()
        {
        }

        public MessageCommandGetLogName(MessageSender sender)
        {
            _sender = sender;
        }

        public MessageGetLogNameOut Send(MessageGetLogNameIn inputParams)
        {
            _inputParams = inputParams;
            _outputParams = new MessageGetLogNameOut();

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
            // The input's SetupHeader runs first and CheckSum, Flag and FuncCode are overwritten
            // afterwards, so those three fields always carry the values set here.
            _inputParams.SetupHeader(header);
            header.CheckSum = 0;
            header.Flag = 0;
            header.FuncCode = 78;
            return header;
        }
        private int GetResponse()
        {
            SQLBaseResponseMessage rm = new SQLBaseResponseMessage();
            MessageGetLogNameResponse response = new MessageGetLogNameResponse();
            byte[] result = _sender.ReadResponse();
            SQLBaseMessageInputStream mis = new SQLBaseMessageInputStream(result);
            mis.readObject(rm);
            _outputParams.errorCode = rm.ErrorCode;
            if (rm.ErrorCode == 0)
            {
                mis.readObject(response); 
            }
            // On a nonzero error code the response body is never read, so the Filename copied here
            // is the field's default, null.
            _outputParams.Filename = response.Filename;

            return _outputParams.errorCode;
        }

    }

    class MessageGetLogName : SQLBaseMessageWritable
    {
        public virtual void writeThis(SQLBaseMessageOutputStream mos)
        {
        }
    }

    class MessageGetLogNameResponse : SQLBaseMessageReadable
    {
        public String Filename; //only one string
		  //		011	*	*	x	path/filename of the journal file
		  
        public virtual void readThis(SQLBaseMessageInputStream mis)
		{
            // For a length of 12, the next 12 bytes are read and passed, with that same length, to
            // util.toString.
            ushort len = mis.readUnsignedShort();
            byte[] fileRead = new Byte[len];
            mis.readBytes(fileRead, len, 0);
            Filename = util.toString(fileRead,len);
        }
    }   
}
