using System;

using Vallara.SQLBase;

namespace Vallara.SQLBase.Data.MessageLayer
{
	/// <summary>
	/// SQLBase Message Layer.
	/// A description of the message class stored here can be found within the SQLBase Network Design
	/// document.
	/// </summary>
	internal class MessageCancelIn : MessageInput
	{
        /// <summary>
        /// The cursor number is written as an unsigned 16-bit value right after the header.
        /// </summary>
        public UInt16 Cursor;
	}
}
