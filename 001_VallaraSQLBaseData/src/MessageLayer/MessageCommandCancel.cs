using Vallara.SQLBase.Data;
using Vallara.SQLBase;

namespace Vallara.SQLBase.Data.MessageLayer
{
	/// <summary>
	/// This is the cancel command, when sent it cancels (i.e. releases) the cursor.
	/// A description of the message class stored here can be found within the SQLBase Network Design
	/// document.
	/// </summary>
    internal class MessageCommandCancel : DatabaseMessage
	{
		internal MessageCancelIn _inputParams;
		internal MessageCancelOut _outputParams;
		private MessageSender _sender;

		/// <summary>
		/// Default constructor
		/// </summary>
		public MessageCommandCancel() : base()
		{ 		
		}

		/// <summary>
		/// Constructor that accepts a message sender.
		/// </summary>
		/// <param name="sender">SQLBaseMessageSender</param>
		public MessageCommandCancel(MessageSender sender):base()
		{
			this._sender = sender; 		
		}

		/// <summary>
		/// Sends a cancel message to the SQLBase CDM
		/// </summary>
        /// <param name="inputParams">MessageCancelIn: inputs of this message</param>
		/// <returns>MessageCancelOut: results of this message</returns>
        public MessageCancelOut Send(MessageCancelIn inputParams)
		{
			this._inputParams = inputParams;
			_outputParams = new MessageCancelOut();

			try
			{
				// The sender lock is held from writing the request until the reply is read, so no
				// other message can interleave on the shared connection. The finally block
				// releases it even if sending or reading throws.
				_sender.getLock();
				// Create the header and send it to the SQLBase server
				MessageHeader header = this.SetupHeader();
				SQLBaseMessageOutputStream mos = new SQLBaseMessageOutputStream(_sender);
				mos.writeObject(header);

                //Write the cursor
                mos.writeUShort(this._inputParams.Cursor);
  
                // Nothing goes to the server before this call, so the header and cursor have to be
                // fully written first.
                mos.sendToServer();

				// Process the response
				this.GetResponse();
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

			this._inputParams.SetupHeader(header);
			// A cancel has no body beyond the cursor, so the checksum field is sent as 0.
			header.CheckSum = 0;
			header.Flag = (byte)SQLBaseHeaderFlag.TO_SAM_SERVER;
			header.FuncCode = (byte)SQLBaseFunctionCodes.CANCEL_INTIALIZE;

			return header;
		}

		private int GetResponse()
		{
			SQLBaseResponseMessage responseMessage = new SQLBaseResponseMessage();
			SQLBaseMessageInputStream mis = new SQLBaseMessageInputStream(_sender.ReadResponse());

			mis.readObject(responseMessage);

			// Only the error code is taken from the reply; 0 means success.
			this._outputParams.errorCode = responseMessage.ErrorCode;

			return this._outputParams.errorCode;
		}
	}
}
