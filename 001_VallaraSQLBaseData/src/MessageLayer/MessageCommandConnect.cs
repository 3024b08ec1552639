/*
 * Sends the connect request over a MessageSender and turns the server's reply into a
 * MessageConnectOut. Send first checks string lengths and copies every argument into fields. It
 * then takes the sender's lock, and SetupAndSendMessage writes a header, a MessageConnectRequest
 * and a "database/user/encoded password" string before ReadResponse parses the reply. The fields
 * are the state shared between Send and the private builders, so those builders only make sense
 * after Send has filled them. The password copy exists only for one Send and is disposed before
 * the lock is released.
 */
using System;
using System.Text;
using System.Security;
using Vallara.SQLBase.Data.Extensions;

namespace Vallara.SQLBase.Data.MessageLayer
{
    [System.Reflection.Obfuscation(Exclude = false, Feature = "preset(maximum);-anti tamper;-rename", ApplyToMembers = true)]

    internal class MessageCommandConnect : DatabaseMessage
    {
        #region Fields (6) 

        /// <summary>
        /// Created fresh by each Send and filled by ReadResponse; it is the object handed back to
        /// the caller.
        /// </summary>
        internal MessageConnectOut _outputParams;

        private MessageSender _sender;
        private string _clientName;
        private byte[] _camtms;
        private string _database;
        private string _user;
        /// <summary>
        /// Read-only copy of the caller's password, made and disposed within one Send, so at any
        /// other time it is null or already disposed.
        /// </summary>
        private SecureString _password;
        private byte _session;
        private bool _firstConnect;
        private int _mode;
        private SQLBaseClientCodePage _codePage;

        #endregion Fields 

        #region Constructors (2) 

        public MessageCommandConnect() : base() { }

        public MessageCommandConnect(MessageSender sender)
        {
            _sender = sender;
        }

        #endregion Constructors 

        #region Methods (4) 

        // Public Methods (1) 

        public MessageConnectOut Send(String clientName, byte[] threadUniqueId, String database, String user, String password, byte session, Boolean firstConnect, SQLBaseClientCodePage codePage, int mode)
        {
            // The plain-text overload wraps the password in a read-only SecureString and delegates
            // to the other overload. The using block disposes this wrapper after the inner Send
            // has made and disposed its own copy.
            using (SecureString sspassword = new SecureString())
            {
                sspassword.SetString(password);
                sspassword.MakeReadOnly();
                return Send(clientName, threadUniqueId, database, user, sspassword, session, firstConnect, codePage, mode);
            }
        }

        public MessageConnectOut Send(String clientName, byte[] threadID, String database, String user, SecureString securePassword, byte thisSession, Boolean firstConnection, SQLBaseClientCodePage codePage, int mode)
        {
            // Limits are checked before any state changes: database at most 16 characters, user
            // and password at most 128. For example, a 17-character database name throws before
            // the lock is taken. database and user must be non-null because their Length is read,
            // while a null password is allowed.
            if (database.Length > 16 ||
                user.Length > 128 ||
                (securePassword != null && securePassword.Length > 128))
            {
                throw new SQLBaseException(SQLBaseError.InvalidInputStringtooLong);
            }

            _codePage = codePage;
            _clientName = clientName;
            _camtms = threadID;
            _database = database;
            _user = user;
            // A null password stays null; otherwise a private copy is made read-only, so the
            // caller's SecureString is never disposed here.
            _password = (securePassword == null) ? securePassword : securePassword.Copy();
            _password?.MakeReadOnly();
            _session = thisSession;
            _firstConnect = firstConnection;
            _mode = mode;

            _outputParams = new MessageConnectOut();

            // The lock is held across the write and the matching read, so no other message can
            // interleave on the same sender. The finally block releases it even when sending or
            // parsing throws.
            try
            {
                _sender.getLock();
                SetupAndSendMessage();
                _outputParams.errorCode = ReadResponse();
            }
            finally
            {
                // Disposal comes before the lock is released, so the password copy never outlives
                // the exchange.
                _password?.Dispose();
                _sender.releaseLock();
            }
            return _outputParams;
        }
        // Private Methods (3) 

        private void SetupAndSendMessage()
        {
            MessageHeader header = SetupMessageHeader();
            MessageConnectRequest request = SetupConnectAppMessage();
            string connectionString = GetConnectionString();

            SQLBaseMessageOutputStream output = new SQLBaseMessageOutputStream(_sender);
            output.writeObject(header);

            // cammod defaults to 1 in MessageConnectRequest, and mode 0 or 1 keeps that default;
            // any other mode is sent as a byte, e.g. mode 3 sends 3.
            if (_mode != 1 && _mode != 0)
            {
                request.cammod = (byte)(_mode);
            }
            output.writeObject(request);
            // The credentials string goes on the wire after the request structure, so its position
            // depends on the write order above.
            output.writeString(connectionString, false);
            output.sendToServer();
        }

        private int ReadResponse()
        {
            byte[] serverResponse = _sender.ReadResponse();
            // A reply of two bytes or fewer is treated as a failure: the fixed code 187 is
            // returned without any parsing.
            if (serverResponse.Length <= 2)
            {
                return 187;
            }

            SQLBaseMessageInputStream response = new SQLBaseMessageInputStream(serverResponse);
            SQLBaseResponseMessage respMsg = new SQLBaseResponseMessage();
            response.readObject(respMsg);

            _outputParams.errorCode = respMsg.ErrorCode;

            // A nonzero header error stops parsing, so the connect body is only read on success.
            if (respMsg.ErrorCode != 0)
            {
                return respMsg.ErrorCode;
            }

            // getEndianness is given offset 2, so it inspects raw bytes 21 and 22; a result of 0,
            // including its fallback, marks the server as little-endian.
            _outputParams.littleEndianServer = getEndianness(serverResponse, 2) == 0;

            // This reader is built with the parameterless constructor, so it parses with
            // endianness 0 whatever the check above found.
            MessageConnectResponse respAppMessage = new MessageConnectResponse();
            response.readObject(respAppMessage);
            _outputParams.staticSystemAttributes = respAppMessage.StaticSystemAttributes;
            _outputParams.versionNumber = respAppMessage.UnsignedVersionNumber;
            _outputParams.serverSession = respAppMessage.Unsigned6XProcessNumber;
            _outputParams.serverCursor = respAppMessage.UnsignedCursorNumber;
            _outputParams.messageVersion = (byte)respAppMessage.cdmver;

            _outputParams.backendVersion = respAppMessage.UnsignedBackndVersion;
            // Brand 1 with version number 0 is rejected with the fixed code 231 even though the
            // header reported no error; the output fields above are already filled at that point.
            if (_outputParams.staticSystemAttributes.Brand == 1 && _outputParams.versionNumber == 0)
            {
                return 231;
            }

            // On the normal path the result is the header's rsmerr field.
            return respMsg.rsmerr;
        }

        /// <summary>
        /// Connect uses cursor 0 and checksum 0 and takes the session given to Send; only the flag
        /// differs between a first connect and a later one.
        /// </summary>
        private MessageHeader SetupMessageHeader()
        {
            MessageHeader header = new MessageHeader();
            header.Cursor = 0;
            header.CheckSum = 0;
            header.FuncCode = 1;  //MessageFunctions.Connect
            header.Session = _session;
            if (_firstConnect)
            {
                header.Flag = 0;
            }
            else
            {
                header.Flag = 1;	//reuse connection
            }
            return header;
        }

        /// <summary>
        /// Builds the request from the stored client name and code page, then copies _camtms over
        /// its zeroed 4-byte thread id. The thread id passed to Send must therefore be non-null and
        /// no longer than 4 bytes, or CopyTo throws.
        /// </summary>
        private MessageConnectRequest SetupConnectAppMessage()
        {
            var request = new MessageConnectRequest(_clientName, _codePage);
            //Copy in the thread id
            _camtms.CopyTo(request.camtms, 0);

            request.OS = 5; /*NT*/
            request.Session = _session;
            return request;
        }

        /// <summary>
        /// Returns an empty string for a null or empty password, so the connection string then ends
        /// with the second slash. Otherwise SQLBasePassword produces the encoded text from the
        /// secure copy.
        /// </summary>
        private string GetEncryptedPassword()
        {
            if (_password == null || _password.Length == 0)
                return String.Empty;

            SQLBasePassword basePw = new SQLBasePassword(_password, _password.Length);
            return basePw.EncryptedString;
        }

        /// <summary>
        /// Joins database, user and encoded password with slashes, mapping null to empty; e.g.
        /// database DB1, user U1 and no password give "DB1/U1/".
        /// </summary>
        private string GetConnectionString()
        {
            String db = String.IsNullOrEmpty(_database) ? String.Empty : _database;
            String us = String.IsNullOrEmpty(_user) ? String.Empty : _user;
            string pw = GetEncryptedPassword();
            StringBuilder creds = new StringBuilder();
            creds.Append(db);
            creds.Append("/");
            creds.Append(us);
            creds.Append("/");
            creds.Append(pw);
            return creds.ToString();
        }

        /// <summary>
        /// Looks at bytes offset+19 and offset+20: 2 then 4 gives 0, and 1 then 3 gives 1. Any
        /// other pair, or a buffer too short for those indexes, falls back to 0.
        /// </summary>
        private int getEndianness(byte[] buf, int offset)
        {
            int endianness = 0;
            try
            {
                byte four_bit = buf[offset + 19];
                byte two_bit = buf[offset + 20];
                if (four_bit == 2 && two_bit == 4)
                {
                    endianness = 0;
                }
                if (four_bit == 1 && two_bit == 3)
                {
                    endianness = 1;
                }
            }
            catch (Exception)
            {
            }
            return endianness;
        }

        #endregion Methods 
    }
}
