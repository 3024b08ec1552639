using Vallara.SQLBase;

namespace Vallara.SQLBase.Data.MessageLayer
{
	/// <summary>
	/// Input values for Commit and Rollback messages
	/// </summary>
	internal class MessageCommitRollbackIn : MessageInput
	{
        /// <summary>
        /// Only Commit and Rollback are accepted; any other value makes SetupHeader throw
        /// NotSupportedException before anything is sent.
        /// </summary>
        public Enums.TransactionAction action;
	}
}
