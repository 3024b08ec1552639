using System;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// One request and its reply for the commands whose body is written in one step: header, body,
    /// send, then the reply's response message, all under the sender's lock.
    /// </summary>
    internal static class MessageExchange
    {
        /// <summary>
        /// Returns the reply's response message; <paramref name="reply"/> stands after it, at the body.
        /// </summary>
        public static SQLBaseResponseMessage Send(MessageSender sender, MessageInput input, SQLBaseFunctionCodes functionCode,
                                                  byte flag, Action<SQLBaseMessageOutputStream> writeBody, out SQLBaseMessageInputStream reply)
        {
            MessageHeader header = new MessageHeader();
            input?.SetupHeader(header);
            header.FuncCode = (byte)functionCode;
            header.Flag = flag;
            header.CheckSum = 0;

            try
            {
                sender.getLock();
                SQLBaseMessageOutputStream mos = new SQLBaseMessageOutputStream(sender);
                mos.writeObject(header);
                writeBody?.Invoke(mos);
                mos.sendToServer();
                reply = new SQLBaseMessageInputStream(sender.ReadResponse());
            }
            finally
            {
                sender.releaseLock();
            }
            SQLBaseResponseMessage response = new SQLBaseResponseMessage();
            reply.readObject(response);
            return response;
        }
    }
}
