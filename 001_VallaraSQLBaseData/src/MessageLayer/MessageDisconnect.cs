/*
 * Sends a disconnect request on a MessageSender and reports the server's return code. Send holds
 * the sender's lock while it writes a header and a MessageDisconnectRequest, then reads the reply
 * through GetResponse. Every exception inside that block is swallowed, so the caller gets a
 * MessageDisconnectOut back even when the exchange fails.
 */
using System;

namespace Vallara.SQLBase.Data.MessageLayer
{
    internal class MessageDisconnectIn : MessageInput
    {
        #region Fields (1) 

        /// <summary>
        /// Selects the function code: true sends 51 and false sends 2.
        /// </summary>
        public bool ForceClose;
        #endregion Fields 
    }

    internal class MessageCommandDisconnect : DatabaseMessage
    {
        #region Fields (3) 

        internal MessageDisconnectIn _inputParams;
        internal MessageDisconnectOut _outputParams;

        private MessageSender _sender;

        #endregion Fields 

        #region Constructors (2) 

        public MessageCommandDisconnect()
            : base()
        {
        }

        public MessageCommandDisconnect(MessageSender sender)
        {
            _sender = sender;
        }
        #endregion Constructors 

        #region Methods (3) 

        // Public Methods (1) 

        public MessageDisconnectOut Send(MessageDisconnectIn inputParams)
        {
            _outputParams = new MessageDisconnectOut();
            try
            {
                _sender.getLock();
                this._inputParams = inputParams;
                MessageHeader header = SetupHeader();
                MessageDisconnectRequest request = SetupMessage();

                SQLBaseMessageOutputStream output = new SQLBaseMessageOutputStream(_sender);
                output.writeObject(header);
                output.writeObject(request);
                output.sendToServer();

                // Set to 0 only after the request is sent. A failure before this leaves the
                // initial value of MessageDisconnectOut, and a failure while reading keeps 0 or
                // the header code already stored.
                _outputParams.errorCode = 0;
                GetResponse();
            }
            catch (Exception) { }  //exceptions during disconnect should be ignored.
            finally
            {
                _sender.releaseLock();
            }
            return _outputParams;

        }
        // Private Methods (2) 

        private MessageHeader SetupHeader()
        {
            MessageHeader header = new MessageHeader();
            _inputParams.SetupHeader(header);
            header.CheckSum = 0;
            header.FuncCode = _inputParams.ForceClose ? (byte)51 : (byte)2;
            header.Flag = 1;
            return header;
        }

        private MessageDisconnectRequest SetupMessage()
        {
            MessageDisconnectRequest disc = new MessageDisconnectRequest();
            disc.Flag = 0; /* Never close the backend process */
            return disc;
        }

        /// <summary>
        /// Only a positive header error stops parsing. Zero or a negative code goes on to read the
        /// disconnect body, whose return code then replaces the stored value.
        /// </summary>
        private int GetResponse()
        {
            SQLBaseResponseMessage respMsg = new SQLBaseResponseMessage();
            MessageDisconnectResponse respDisc = new MessageDisconnectResponse();
            byte[] bytes = _sender.ReadResponse();

            var mis = new SQLBaseMessageInputStream(bytes);
            mis.readObject(respMsg);

            _outputParams.errorCode = respMsg.ErrorCode;
            if (_outputParams.errorCode > 0)
            {
                return _outputParams.errorCode;
            }

            mis.readObject(respDisc);

            _outputParams.errorCode = respDisc.UnsignedReturnCode;

            return _outputParams.errorCode;
        }
        #endregion Methods 
    }
}
