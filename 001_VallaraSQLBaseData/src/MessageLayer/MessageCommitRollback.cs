using System;

namespace Vallara.SQLBase.Data.MessageLayer
{
	/// <summary>
	/// This class handles messages related to commits and rollbacks.
	/// </summary>
    internal class MessageCommitRollback
	{
		internal MessageCommitRollbackIn _inputParams;
		internal MessageCommitRollbackOut _outputParams;
		private MessageSender _sender;

		/// <summary>
		/// Default constructor
		/// </summary>
		public MessageCommitRollback() : base()
		{	
		}

		/// <summary>
		/// Constructor that takes a reference to a message sender
		/// </summary>
		/// <param name="sender">SQLBaseMessageSender</param>
		public MessageCommitRollback(MessageSender sender) : base()
		{
			this._sender = sender;
		}

		/// <summary>
		/// Create and send a commit or rollback message, and return the server response.
		/// </summary>
		/// <param name="inputParams">A <see cref="MessageCommitRollbackIn"/> which holds the inputs necessary to build this message</param>
		/// <returns>A <see cref="MessageCommitRollbackOut"/> which holds the outputs of this message</returns>
		public MessageCommitRollbackOut Send(MessageCommitRollbackIn inputParams)
		{
			this._inputParams = inputParams;
			_outputParams = new MessageCommitRollbackOut();

			try
			{
				// The lock covers the whole request and response exchange. The message is only the
				// header, with no body after it.
				_sender.getLock();
				// Create the header and send it to the SQLBase server
				MessageHeader header = this.SetupHeader();
				SQLBaseMessageOutputStream mos = new SQLBaseMessageOutputStream(_sender);
				mos.writeObject(header);
  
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

		/// <summary>
		/// Builds the header for commit/rollback message
		/// </summary>
		/// <value>A <see cref="MessageHeader"/> that is ready to be sent</value>
		private MessageHeader SetupHeader()
		{
			MessageHeader header = new MessageHeader();

			this._inputParams.SetupHeader(header);
			// Commit and rollback carry no body, so the checksum field stays 0.
			header.CheckSum = 0;
			header.Flag = 1; // To SQLBase Server
			
			switch (this._inputParams.action)
			{
				case Enums.TransactionAction.Commit:
					header.FuncCode = (byte)SQLBaseFunctionCodes.COMMIT_WORK;
					break;
				case Enums.TransactionAction.Rollback:
					header.FuncCode = (byte)SQLBaseFunctionCodes.ROLLBACK_WORK;
					break;
				default:
					// This is thrown inside the locked region, and the finally block in Send still
					// releases the lock.
					throw new NotSupportedException("Unsupported action in MessageCommitRollback");
			}

			return header;
		}

		private int GetResponse()
		{
			SQLBaseResponseMessage responseMessage = new SQLBaseResponseMessage();
			SQLBaseMessageInputStream mis = new SQLBaseMessageInputStream(_sender.ReadResponse());

			mis.readObject(responseMessage);

			this._outputParams.errorCode = responseMessage.ErrorCode;

			return this._outputParams.errorCode;
		}
	}
}
