namespace Vallara.SQLBase.Data.Security
{
    /// <summary>
    /// The encryptor of the connect data. Connections send the password in the form
    /// SQLBasePassword gives it, and SQLBaseConnection.GetEncryptor hands out none.
    /// </summary>
    internal class Treasury
    {
    }
}
