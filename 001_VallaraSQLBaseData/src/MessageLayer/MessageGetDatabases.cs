/*
 * Requests the list of databases with function code 55. It returns the server's error code and the
 * reply bytes that follow a fixed 26-byte prefix. Send takes the sender's lock before building the
 * header and keeps it through the response read, turning IOExceptions from the write or send into
 * SQLBaseException.
 */
using System.IO;

namespace Vallara.SQLBase.Data.MessageLayer
{   
    class MessageGetDatabasesIn :  MessageInput
    {
        public short parameterToGet;
    }

    class MessageCommandGetDatabases : DatabaseMessage
    {        
        private MessageSender _sender;
        public MessageCommandGetDatabases(MessageSender sender)
        {
            _sender = sender;
        }

        public MessageGetDatabasesOut Send(MessageGetDatabasesIn inputParams)
        {
            MessageGetDatabasesOut outputParams;
            try
            {
                _sender.getLock();
                MessageHeader header = new MessageHeader();
                header.Flag = 0;
                header.FuncCode = 55;
                inputParams.SetupHeader(header);
                header.CheckSum = 0;
                // Flag is sent as 1, because this assignment comes after both the earlier zero and
                // the input's SetupHeader.
                header.Flag = 1;
                try
                {
                    SQLBaseMessageOutputStream mos = new SQLBaseMessageOutputStream(_sender);
                    mos.writeObject(header);
                    mos.sendToServer();
                }
                catch (IOException ex)
                {
                    throw new SQLBaseException("set Database Parameter command: " + ex.Message);
                }
                // The response is read while the lock is still held but outside the inner try, so
                // exceptions raised while reading propagate without wrapping.
                outputParams = GetResponse();
            }
            finally
            {
                _sender.releaseLock();
            }
            return outputParams;
        }

        private MessageGetDatabasesOut GetResponse()
        {
            MessageGetDatabasesOut outputParams = new MessageGetDatabasesOut();

            byte[] result          = _sender.ReadResponse();
            SQLBaseResponseMessage rm = new SQLBaseResponseMessage();
            SQLBaseMessageInputStream mis = new SQLBaseMessageInputStream(result);
            mis.readObject(rm);
            outputParams.errorCode = rm.ErrorCode;

            if (outputParams.errorCode == 0)
            {
                // Only a successful reply is length-checked and copied; on a nonzero code
                // databases stays null.
                if (result.Length < 26)
                {
                    throw new SQLBaseException("get Databases command: response too short");
                }
                // Everything after the 26-byte prefix is returned raw and undecoded. For example,
                // a 40-byte reply yields a 14-byte array, and a reply of exactly 26 bytes yields
                // an empty one.
                outputParams.databases = new byte[result.Length - 26];
                for (int i = 26; i < result.Length; i++)
                {
                    outputParams.databases[i - 26] = result[i];
                }
            }
            return outputParams;
        }
    } 
}
