using Vallara.SQLBase.Data;
using Vallara.SQLBase;

namespace Vallara.SQLBase.Data.MessageLayer
{
	/// <summary>
	/// SQLBase Message Layer.
	/// A description of the message class stored here can be found within the SQLBase Network Design
	/// document.
	/// </summary>
    internal class MessageCancel : SQLBaseMessageWritable
	{
		/// <summary>
		/// Constructor for MessageCancel
		/// </summary>
		public MessageCancel()
		{
		}

		/// <summary>
		/// Writes nothing; this type contributes no bytes to a message.
		/// </summary>
		public virtual void writeThis(SQLBaseMessageOutputStream mos) 
		{			
		}

	}
}
