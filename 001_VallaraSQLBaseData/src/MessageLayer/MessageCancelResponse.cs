using Vallara.SQLBase.Data;
using Vallara.SQLBase;

namespace Vallara.SQLBase.Data.MessageLayer
{
	/// <summary>
	/// SQLBase Message Layer.
	/// A description of the message class stored here can be found within the SQLBase Network Design
	/// document.
	/// </summary>
    internal class MessageCancelResponse : SQLBaseMessageReadable
	{

		/// <summary>
		/// Constructor for SQLBaseMessageCancelResponse
		/// </summary>
		public MessageCancelResponse()
		{
		}

		/// <summary>
		/// Reads nothing; this type consumes no bytes from the stream.
		/// </summary>
		public virtual void readThis(SQLBaseMessageInputStream mis)
		{
		}
	}
}
