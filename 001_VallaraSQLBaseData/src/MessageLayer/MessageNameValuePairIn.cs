namespace Vallara.SQLBase.Data.MessageLayer
{
	/// <summary>
	/// The MessageNameValuePairIn.
	/// </summary>
	internal class MessageNameValuePairIn : MessageInput
	{
		/// <summary>
		/// The nameValuePairInput.
		/// </summary>
		internal string nameValuePairInput;
	}
}
