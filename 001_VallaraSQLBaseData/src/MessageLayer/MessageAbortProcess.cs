using System;
using Vallara.SQLBase.Data.MessageLayer;
using Vallara.SQLBase.Data;
using System.IO;

/// <summary>
/// Abort process description copied from spec:
/// 
/// The Abort Process command lets you end a specified
/// SQLBase server process connected to the current database, 
/// if you are logged in to SQLBase as a DBA.
/// </summary>
namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// The AbortProcess message goes from the server to the client. In this context
    /// the "out" part of this class represents data that is sent to the 
    /// client and the "in" part means data read from the client.
    /// </summary>
    internal class MessageAbortProcessIn : MessageInput
    {
        /// <summary>
        /// Number of the server process to abort
        /// </summary>
        public UInt16 processNumber;

        /// <summary>
        /// Constructor
        /// </summary>
        public MessageAbortProcessIn()
            : base()
        {
            ;
        }

    }  // class MessageAbortProcessIn


    /// <summary>
    /// Message for aborting a process.
    /// </summary>
    internal class MessageCommandAbortProcess : DatabaseMessage
    {
        /// <summary>
		/// The communication object.
		/// </summary>
        private MessageSender _sender;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MessageCommandAbortProcess(MessageSender sender)
            : base()
        {
            _sender = sender;
        }

        /// <summary>
        /// This function sends the Abort processs message in the form
        /// required by the SQLBase server.
        /// </summary>
        /// <param name="inputParams">Parameters needed to send the
        /// message correctly.</param>
        /// <returns>The result of the Abort process request.</returns>
        public MessageAbortProcessOut Send (MessageAbortProcessIn inputParams)
        {
            // abort process function code
            return Send(inputParams, 64);
        }

        /// <summary>
        /// This function sends the Abort processs message in the form
        /// required by the SQLBase server.
        /// </summary>
        /// <param name="inputParams">Parameters needed to send the
        /// message correctly.</param>
        /// <param name="functionCode">The abort process message numeric code.</param>
        /// <returns>The result of the Abort process request.</returns>
        public MessageAbortProcessOut Send(MessageAbortProcessIn inputParams, byte functionCode)
        {
            MessageHeader messageHeader = new MessageHeader();
            messageHeader.Flag = 0;
            messageHeader.FuncCode = functionCode;
            // The input header is filled first and then the checksum is set to zero, so any
            // checksum the header setup wrote is replaced.
            inputParams.SetupHeader(messageHeader);
            messageHeader.CheckSum = 0;
            try
            {
                // The sender lock spans both the write and the read, so another request cannot
                // interleave its own response; the finally block always releases it.
                _sender.getLock();
                SQLBaseMessageOutputStream mos = new SQLBaseMessageOutputStream(_sender);
                mos.writeObject(messageHeader);
                mos.writeUShort(inputParams.processNumber);
                mos.sendToServer();
                // The response is read while the lock is held. An IOException is wrapped, and
                // other exceptions pass through unchanged.
                return GetResponse();
            }
            catch (System.IO.IOException e)
            {
                throw new SQLBaseException("abort process command: " + e.Message);
            }
            finally
            {
                _sender.releaseLock();
            }
        }  // Send

        /// <summary>
        /// This function handles the response from the Abort process message.
        /// </summary>
        /// <returns>The result of the Abort process request.</returns>
        private MessageAbortProcessOut GetResponse()
        {
            MessageAbortProcessOut outputParams;
            outputParams = new MessageAbortProcessOut();

            byte[] bytes = _sender.ReadResponse();

            // Create a response and populate.
            SQLBaseResponseMessage mis = new SQLBaseResponseMessage();
            SQLBaseMessageInputStream smis = new SQLBaseMessageInputStream(bytes);

            smis.readObject(mis);
            // Only the error code is taken from the response; no other data is read.
            outputParams.errorCode = mis.ErrorCode;
            return outputParams;
        }  // GetResponse
    }  // class MessageCommandAbortProcess
}  // namespace
