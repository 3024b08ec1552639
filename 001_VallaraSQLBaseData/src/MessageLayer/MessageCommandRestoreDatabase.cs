/*
 * Sends a request to restore a database from a backup file and returns only the server's error
 * code.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// The control flags, the backup file name and the target database name that make up the
    /// restore request.
    /// </summary>
    class MessageRestoreDatabaseIn : MessageInput
    {
        public ControlFlags ControlFlags;
        public string Filename;
        public string Database;
    }

    /// <summary>
    /// Restores a database from a backup. Body: byte control flags, then the file and the
    /// database name, each writeStringWithLength.
    /// </summary>
    class MessageCommandRestoreDatabase : DatabaseMessage
    {
        private MessageSender _sender;

        public MessageCommandRestoreDatabase(MessageSender sender)
        {
            _sender = sender;
        }

        public MessageRestoreDatabaseOut Send(MessageRestoreDatabaseIn inputParams)
        {
            // Header flag 0. The reply body is discarded, and only the response message's error
            // code is used.
            SQLBaseResponseMessage rm = MessageExchange.Send(_sender, inputParams, SQLBaseFunctionCodes.RESTORE_DATABASE, 0, mos =>
            {
                // The cast to byte sends only the low eight bits of ControlFlags.
                mos.writeByte((byte)inputParams.ControlFlags);
                mos.writeStringWithLength(inputParams.Filename);
                mos.writeStringWithLength(inputParams.Database);
            }, out _);
            return new MessageRestoreDatabaseOut { errorCode = rm.ErrorCode };
        }
    }
}
