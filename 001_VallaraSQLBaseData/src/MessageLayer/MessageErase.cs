/*
 * Sends an erase request for a named procedure and reports the server's error code and tokens.
 * Send takes the sender's lock and writes a header with function code 17, then the procedure name
 * parsed from the command text with N appended; GetResponse then reads the response header.
 * Malformed command text throws after the header has been written to the output stream but before
 * sendToServer is called, and the lock is released in every case.
 */
using System;

namespace Vallara.SQLBase.Data.MessageLayer
{
    internal class MessageEraseIn : MessageInput
    {
        #region Fields (2) 

        public int serverMessageVersion;
        public string commandText;
        #endregion Fields 
    }

    internal class MessageEraseCommand : DatabaseMessage
    {
        #region Fields (3) 

        internal MessageEraseIn _inputParams;
        internal MessageEraseOut _outputParams;

        private MessageSender _sender;

        #endregion Fields 

        #region Constructors (2) 

        public MessageEraseCommand() : base() { }

        public MessageEraseCommand(MessageSender sender)
        {
            _sender = sender;
        }

        #endregion Constructors 

        #region Methods (3) 

        // Public Methods (1) 

        private string GetProcedureName(string commandText)
        {
            string procName = string.Empty;
            if (!string.IsNullOrEmpty(commandText))
            {
                string cmdText = commandText.Trim();
                char[] delimiters = { ' ', '\t', '\n', '\r' };
                string[] tokens = cmdText.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);

                if (tokens.Length < 2 || tokens[0].ToUpper().CompareTo("ERASE") != 0)
                {
                    throw new SQLBaseException("Invalid Erase command:  " + cmdText);
                }

                procName = tokens[1];
            }

            return procName;
        }

        public MessageEraseOut Send(MessageEraseIn inputParams)
        {
            _outputParams = new MessageEraseOut();
            try
            {
                _sender.getLock();
                this._inputParams = inputParams;
                MessageHeader header = SetupHeader();

                SQLBaseMessageOutputStream output = new SQLBaseMessageOutputStream(_sender);
                output.writeObject(header);

                string procName = GetProcedureName(_inputParams.commandText);
                //for an erase  command, append 'N' to the procedure name
                procName += "N";
                // With the example above the string written is MyProcN, while empty command text
                // sends just N.
                output.writeString(procName, false);
                output.sendToServer();

                GetResponse();
            }
            finally
            {
                _sender.releaseLock();
            }
            return _outputParams;
        }
        // Private Methods (2) 

        private String AddStatementTerminator(String s)
        {
            return s + "\0";
        }

        private MessageHeader SetupHeader()
        {
            MessageHeader header = new MessageHeader();
            _inputParams.SetupHeader(header);
            header.CheckSum = 0;
            header.Flag = 1;
            header.FuncCode = 17;
            return header;
        }

        /// <summary>
        /// Only the response header is parsed: its error code and tokens are copied to the output,
        /// and nothing after the header is read.
        /// </summary>
        private int GetResponse()
        {
            int svrVer = _inputParams.serverMessageVersion;
            SQLBaseResponseMessage respMsg = new SQLBaseResponseMessage();
            MessageCompileResponse factory = SQLBaseCompileDatabaseMessageFactory.getObject(svrVer);
            byte[] bytes = _sender.ReadResponse();

            SQLBaseMessageInputStream mis = new SQLBaseMessageInputStream(bytes);
            mis.readObject(respMsg);

            _outputParams.errorCode = respMsg.ErrorCode;
            _outputParams.errorTokens = respMsg.ResponseBufferTokens;

            return _outputParams.errorCode;
        }

        #endregion Methods 
    }
}
