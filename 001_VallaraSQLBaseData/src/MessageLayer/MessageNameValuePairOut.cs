namespace Vallara.SQLBase.Data.MessageLayer
{
	/// <summary>
	/// The MessageNameValuePairOut.
	/// </summary>
	internal class MessageNameValuePairOut
	{
		/// <summary>
		/// The nameValuePairResponse.
		/// </summary>
		internal string nameValuePairResponse;
		/// <summary>
		/// The errorCode.
		/// </summary>
		internal int errorCode;
	}
}
