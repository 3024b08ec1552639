using System.IO;
using Vallara.SQLBase.Data.MessageLayer;
using Vallara.SQLBase.Data;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// The input parameters of a backup request, written in the order Overwrite, Snapshot,
    /// Directory.
    /// </summary>
    internal class MessageBackupDatabaseIn : MessageInput
    {
        /// <summary>
        /// Directory to back up to
        /// </summary>
        public string Directory;

        /// <summary>
        /// Whether existing backup files are overwritten
        /// </summary>
        public bool Overwrite;

        /// <summary>
        /// Whether a snapshot backup is made
        /// </summary>
        public bool Snapshot;

    }

    /// <summary>
    /// Message for backing up a database.
    /// </summary>
    internal class MessageCommandBackupDatabase : DatabaseMessage
    {
        /// <summary>
        /// Parameters of the current request
        /// </summary>
        internal MessageBackupDatabaseIn _inputParams;

        /// <summary>
        /// Result of the current request
        /// </summary>
        internal MessageBackupDatabaseOut _outputParams;

        /// <summary>
        /// The communication object.
        /// </summary>
        private MessageSender _sender;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MessageCommandBackupDatabase()
            : base()
        {
            ;
        }  // MessageCommandBackupDatabase

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sender">The communication object</param>
        public MessageCommandBackupDatabase(MessageSender sender)
            : base()
        {
            _sender = sender;
        }  // MessageCommandBackupDatabase

        /// <summary>
        /// Sends the backup database message to the server.
        /// </summary>
        /// <param name="inputParams">Parameters of the backup</param>
        /// <returns>The result of the backup request</returns>
        public MessageBackupDatabaseOut Send(MessageBackupDatabaseIn inputParams)
        {
            // These are stored in fields so SetupHeader and GetResponse can use them; this makes
            // an instance unusable for concurrent sends.
            _inputParams = inputParams;
            _outputParams = new MessageBackupDatabaseOut();

            try
            {

                // Lock all communications
                _sender.getLock();

                MessageHeader messageHeader = SetupHeader();

                SQLBaseMessageOutputStream mos = new SQLBaseMessageOutputStream(_sender);
                mos.writeObject(messageHeader);
                // The field order is part of the wire format; the server reads the two flags
                // before the length-prefixed directory.
                mos.writeBoolean(_inputParams.Overwrite);
                mos.writeBoolean(_inputParams.Snapshot);
                mos.writeStringWithLength(_inputParams.Directory);

                mos.sendToServer();
                GetResponse();
            }
            finally
            {
                // Unlock all communications
                _sender.releaseLock();
            }

            return _outputParams;

        }

        /// <summary>
        /// Builds the message header.
        /// </summary>
        /// <returns>The message header</returns>
        private MessageHeader SetupHeader()
        {
            MessageHeader messageHeader = new MessageHeader();
            // The checksum and flag are zeroed after SetupHeader runs, so they override anything
            // it wrote.
            _inputParams.SetupHeader(messageHeader);
            messageHeader.CheckSum = 0;
            messageHeader.Flag = 0;
            // backup database function code
            messageHeader.FuncCode = 38;
            return messageHeader;

        }  // SetupHeader

        /// <summary>
        /// Reads the response of the server.
        /// </summary>
        /// <returns>The error code of the response</returns>
        private int GetResponse()
        {
            SQLBaseResponseMessage errorInfo = new SQLBaseResponseMessage();
            MessageBackupDatabaseResponse backupDBResponse = new MessageBackupDatabaseResponse();

            byte[] bytes = _sender.ReadResponse();
            SQLBaseMessageInputStream inputStream = new SQLBaseMessageInputStream(bytes);

            inputStream.readObject(errorInfo);

            _outputParams.errorCode = errorInfo.ErrorCode;

            // no error
            if (errorInfo.ErrorCode == 0)
            {
                inputStream.readObject(backupDBResponse);
            }

            return _outputParams.errorCode;

        }  // getResponse

    }  // class MessageCommandBackupDatabase

    /// <summary>
    /// BACKUP DATABASE request body; it writes nothing of its own.
    /// </summary>
    internal class MessageBackupDatabase : SQLBaseMessageWritable
    {
        public MessageBackupDatabase()
        {
        }

        public virtual void writeThis(SQLBaseMessageOutputStream mos)
        {
        }
    }  // class MessageBackupDatabase

}  // namespace
