/*
 * Asks the server for the next rows and returns their raw bytes. Send holds the sender's lock
 * while it sends a header with function code 5 and no body. GetResponse then reads the response
 * header and a description and copies everything after them, up to the header's byte count, into
 * fetchedRows.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    internal class MessageFetchIn : MessageInput 
    {
    }

    internal class MessageCommandFetch : DatabaseMessage
    {
        #region Fields (3) 

        internal MessageFetchIn _inputParams;
        internal MessageFetchOut _outputParams;

        private MessageSender _sender;

        #endregion Fields 

        #region Constructors (2) 

        public MessageCommandFetch() : base() { }

        public MessageCommandFetch(MessageSender sender)
        {
            _sender = sender;
        }

        #endregion Constructors 

        #region Methods (2) 

        // Public Methods (1) 

        public MessageFetchOut Send(MessageFetchIn inputParams)
        {
            _outputParams = new MessageFetchOut();
            _inputParams = inputParams;
            try
            {
                _sender.getLock();
                MessageHeader header = SetupHeader();

                SQLBaseMessageOutputStream output = new SQLBaseMessageOutputStream(_sender);
                output.writeObject(header);
                output.sendToServer();
                GetResponse();
            }
            finally
            {
                _sender.releaseLock();
            }
            return _outputParams;
        }
        // Private Methods (1) 

        private int GetResponse()
        {
            SQLBaseResponseMessage respMsg = new SQLBaseResponseMessage();
            MessageDescription respDesc = new MessageDescription();
            byte[] bytes = _sender.ReadResponse();
            SQLBaseMessageInputStream mis = new SQLBaseMessageInputStream(bytes);
            mis.readObject(respMsg);

            // A header error is returned at once and no row bytes are copied, leaving fetchedRows
            // unset.
            if (respMsg.ErrorCode != 0)
            {
                _outputParams.errorCode = respMsg.ErrorCode;
                return _outputParams.errorCode;
            }

            // The description is read only to move past it; its type is not checked.
            mis.readObject(respDesc);

            // Row bytes run from the current position to byte_count; e.g. byte_count 120 with the
            // stream at 24 gives 96 bytes. A zero length yields an empty array, a negative length
            // is reported as error code 1 instead of copying, and on success errorCode is not
            // assigned here.
            long fetchedRowsLength = respMsg.byte_count - mis.Position;
            if (fetchedRowsLength < 0)
            {
                _outputParams.errorCode = 1; /*SQLBaseError.internalException*/
            }
            else
            {
                _outputParams.fetchedRows = new byte[fetchedRowsLength];
                System.Array.Copy(bytes, mis.Position, _outputParams.fetchedRows, 0, fetchedRowsLength);
            }

            return _outputParams.errorCode;
        }

        private MessageHeader SetupHeader()
        {
            MessageHeader header = new MessageHeader();
            _inputParams.SetupHeader(header);
            header.CheckSum = 0;
            header.Flag = 1;
            header.FuncCode = 5;
            return header;
        }

        #endregion Methods 
    }
}
