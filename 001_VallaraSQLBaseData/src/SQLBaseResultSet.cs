/*
 * Runs one command's statement against the server through request/reply messages, and keeps that
 * statement's state. Prepare compiles the parsed text and rebuilds column metadata from the
 * compile reply. Execute reuses that reply, binds parameters (sending long values first) and keeps
 * the prefetched rows. NextRow then walks those rows and asks the server for more when the local
 * buffer runs out. ReadLong and WriteLong move long column data in chunks inside a begin/end
 * long-operation bracket; any open bracket is closed before Prepare, Execute, NextRow and Close
 * proceed. SetStatementType must run first, and only procedures are recompiled by Execute itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Vallara.SQLBase.Data.Enums;
using Vallara.SQLBase.Data.Extensions;
using Vallara.SQLBase.Data.MessageLayer;
using Vallara.SQLBase.Data.ResultSet;

namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// Owns the compile reply, fetched row buffer and long-operation state for a single
    /// SQLBaseCommand; Dispose closes it and releases the row buffer.
    /// </summary>
    internal class SQLBaseResultSet : IDisposable
    {
        #region MetaDataDef structure
        //=================================================

        //
        // MetaDataDef structure
        //
        public struct MetaDataDef
        {
            public string           name;
            public Type             type;
            public string           nativeTypeName;
            /// <summary>
            /// Filled from the descriptor's external type, except that Float with an external
            /// length of 8 is recorded as Double.
            /// </summary>
            public SQLBaseType      eNativeTypeID;
            /// <summary>
            /// Taken from the descriptor's external data length, the same value that picks Float
            /// versus Double.
            /// </summary>
            public int              maxLength;
            /// <summary>
            /// True only when the database type is LongVarchar, LongBinary or
            /// LongNationalCharacter.
            /// </summary>
            public bool             isLong;
            public bool             isNullable;
            public int              scale;
            public int              precision;
            /// <summary>
            /// The descriptor's buffer size, narrowed to short.
            /// </summary>
            public short            internalLength;
            /// <summary>
            /// The fully qualified column, table and schema names are copied straight from the
            /// select item descriptor.
            /// </summary>
            public string           fqName;
            public string           fqTable;
            public string           fqSchema;
        }

        /// <summary>
        /// -1 means no long read or write is open; otherwise it holds the number passed to
        /// BeginLongOperation, which EndLongOperation checks before sending the end message.
        /// </summary>
        private long m_lLongColumnOpen  = -1;

        /// <summary>
        /// Set only by NextRow, so it stays null until a row has been fetched and becomes null
        /// again once FetchNextRow runs out.
        /// </summary>
        internal FetchedRow CurrentRow { get { return m_currentRow; } }
        /// <summary>
        /// False until Execute has built the row buffer.
        /// </summary>
        internal bool HasRows() { return m_rows != null && m_rows.HasRows(); }

        /// <summary>
        /// Only the command is stored; the statement type keeps its default until SetStatementType
        /// is called.
        /// </summary>
        public SQLBaseResultSet(SQLBaseCommand cmd)
        {
            m_cmd = cmd;
        }

        #endregion

        //
        // Public fields
        //

        #region Public properties
        //---------------------------------------------------------------------
        // MetaData
        //
        public MetaDataDef[] MetaData { get { return m_metaData; } }
        //---------------------------------------------------------------------
        // RecordsAffected
        //
        public int RecordsAffected { get { return m_recordsAffected; } }
        //---------------------------------------------------------------------
        // Command
        //
        public SQLBaseCommand Command { get { return m_cmd; } }

        #endregion

        //
        // Erase message
        //

        #region Erase
        //---------------------------------------------------------------------
        // SendEraseMessage
        //
        private void SendEraseMessage(string commandText)
        {
            // Throws InvalidOperationException before any message is built if the command is
            // missing or its connection is not open.
            VerifyStateOK();
            MessageEraseIn input = new MessageEraseIn();
            // Set the common fields
            m_cmd.SetupMessageInput(input);
            VersionHelper vh = m_cmd.Connection.Version;
            input.commandText = commandText;
            input.serverMessageVersion = m_cmd.Connection.MessageVersion;
            // Create the message and send
            MessageEraseCommand erase = new MessageEraseCommand(m_cmd.Connection.Messager);
            // The reply's errorCode decides success; zero means the erase succeeded.
            MessageEraseOut output = erase.Send(input);

            int nError = output.errorCode;
            if (nError != 0)
            {
                // Error position is reported as 0 here, while store and compile failures carry the
                // server's position.
                throw new SQLBaseException(nError, 0, null, new List<string>(output.errorTokens), this.m_cmd);
            }
        }

        #endregion

        //
        // Store message implementation
        //

        #region Store
        //---------------------------------------------------------------------
        // SendStoreMessage
        //
        private void SendStoreMessage(string commandText)
        {
            // Same state check and message setup as the erase path, with a store message instead.
            VerifyStateOK();
            MessageStoreIn input = new MessageStoreIn();
            // Set the common fields
            m_cmd.SetupMessageInput(input);
            VersionHelper vh = m_cmd.Connection.Version;
            input.commandText = commandText;
            input.serverMessageVersion = m_cmd.Connection.MessageVersion;
            // Create the message and send

            MessageStoreCommand store = new MessageStoreCommand(m_cmd.Connection.Messager);
            MessageStoreOut output = store.Send(input);

            int nError = output.errorCode;
            // A nonzero code becomes an exception carrying the server's error position and a copy
            // of its tokens.
            if (nError != 0)
                throw new SQLBaseException(nError, output.errorPosition, null, new List<string>(output.errorTokens), this.m_cmd);
        }

        #endregion

        //
        // Prepare
        //

        #region Prepare
        //---------------------------------------------------------------------
        // StripProcedureVerb
        //
        private string StripProcedureVerb(string commandText)
        {
            // An uppercase copy is used only for the prefix test, so the text returned keeps the
            // caller's casing.
            string sCmd		= commandText.ToUpper();
            string sCommand = commandText;
            // EXECUTE is tested before EXEC so the longer verb wins: "EXECUTE proc1" yields
            // "proc1" rather than "UTE proc1".
            string []  aVerb = new string[] { "RETRIEVE", "EXECUTE", "EXEC" };
            foreach (string sVerb in aVerb)
            {
                if (sCmd.StartsWith(sVerb))
                {
                    // Only the first matching verb is removed, then the remainder is trimmed of
                    // surrounding spaces.
                    sCommand = sCommand.Substring(sVerb.Length);
                    sCommand = sCommand.Trim();
                    break;
                }
            }
            return sCommand;
        }

        //---------------------------------------------------------------------
        // SendCompileOrRetrieve
        //
        private void SendCompileOrRetrieve(string commandText)
        {
            // Procedures are sent as a retrieve of the bare procedure name; every other statement
            // is compiled as given.
            if (m_parsedType == SQLType.Procedure)
            {
                // strip off the command verb
                string cmdText = StripProcedureVerb(commandText.Trim());
                // A command that is only a verb, such as "  EXEC  ", trims to "EXEC", strips to an
                // empty string and is rejected with SQLEUARG.
                if (string.IsNullOrEmpty(cmdText))
                {
                    throw new SQLBaseException(SQLBaseError.SQLEUARG, -1);
                }

                SendCompileOrRetrieveMessage(cmdText, true);
            }
            else
            {
                SendCompileOrRetrieveMessage(commandText, false);
            }
        }

        //---------------------------------------------------------------------
        // VerifyStateOK
        //
        private void VerifyStateOK ()
        {
            if (m_cmd == null)
                throw new InvalidOperationException ("SQLBaseResultSet:  cannot compile statement if command object is null");
            // ConnectionState is a flags enum, so the Open bit is tested on its own; a state that
            // also carries Executing still passes.
            if (m_cmd.Connection == null || (m_cmd.Connection.State & ConnectionState.Open) != ConnectionState.Open)
                throw new InvalidOperationException ("SQLBaseResultSet:  cannot compile statement if connection null or invalid.");
        }

        //---------------------------------------------------------------------
        // SetupMessageInput
        //
        private void SetupMessageInput(MessageInput input)
        {
            // Delegates to the command, which fills the fields shared by every outgoing message.
            m_cmd.SetupMessageInput(input);
        }

        //---------------------------------------------------------------------
        // SendCompileOrRetrieveMessage
        //
        private void SendCompileOrRetrieveMessage(string commandText, bool retrieve)
        {
            VerifyStateOK();

            MessageCompileIn input = new MessageCompileIn();
            SetupMessageInput(input);

            // retrieve selects the stored-procedure form; execute stays false so the server only
            // compiles and the execute message is sent later.
            input.retrieve = retrieve;
            input.execute = false;
            VersionHelper vh = m_cmd.Connection.Version;
            // The SQL text is sent as bytes produced by the connection's version helper, not as a
            // .NET string.
            input.sqlCommandAsBytes = vh.ConvertSqlText(commandText);
            input.serverMessageVersion = m_cmd.Connection.MessageVersion;

            // Create the message and send
            MessageCommandCompile compile = new MessageCommandCompile( m_cmd.Connection.Messager );
            // The reply is kept in m_compileResults even when it carries an error; Execute,
            // BindParameters, ReadLong and WriteLong all read it later.
            m_compileResults = compile.Send(input);

            int error = m_compileResults.errorCode;
            if ( error != 0 )
                throw new SQLBaseException (error, m_compileResults.errorPosition, null, new List<string>(m_compileResults.errorTokens), this.m_cmd);

            InitializeMetaDataFromCompileResults();
        }

        //---------------------------------------------------------------------
        // InitializeMetaDataFromCompileResults
        //
        private void InitializeMetaDataFromCompileResults()
        {
            // One MetaDataDef per select item; a statement with no select list gets an empty
            // array.
            int nSelectItemCount = m_compileResults.messageCompile.NumberOfCompileSelectInfo;
            m_metaData = new MetaDataDef[nSelectItemCount];
            for ( int i = 0; i < nSelectItemCount; i++ )
            {
                MetaDataDef metaData = new MetaDataDef();
                SelectItemDescriptor sid = m_compileResults.selectItemDescriptors[i];
                SQLBaseDbType dbType = sid.databaseDataType;
                SQLBaseType nativeType = sid.externalDataType;

                metaData.eNativeTypeID = nativeType;
                // Floats and Doubles both return the same external data type
                if (metaData.eNativeTypeID == SQLBaseType.Float &&
                    sid.externalDataLength == 8)        //Double precision
                {
                    metaData.eNativeTypeID = SQLBaseType.Double;
                }

                metaData.name = sid.columnHeader;
                metaData.fqName = sid.fqColumnName;
                metaData.fqSchema = sid.fqColumnSchema;
                metaData.fqTable = sid.fqColumnTable;
                metaData.isNullable = sid.isNullable;
                metaData.scale = sid.scale;

                // Reset explicitly because only the three long database types set it to true;
                // every other type leaves it false.
                metaData.isLong = false;
                switch (dbType)
                {
                    case SQLBaseDbType.LongVarchar:
                    case SQLBaseDbType.LongBinary:
                    case SQLBaseDbType.LongNationalCharacter:
                        {
                            metaData.isLong = true;
                            break;
                        }
                }

                // The descriptor's bufSize is narrowed to short here.
                metaData.internalLength = (short)sid.bufSize;
                metaData.maxLength = sid.externalDataLength;

                // Looks the name up in the shared DataTypes table and throws if the native type
                // has no row there.
                metaData.nativeTypeName = _getSQLBaseTypeName(nativeType, sid.externalDataLength);

                //Some native types needs to have some manipulation on the type if different
                // options are set.

                //For example floats can be float or double
                //longvarchar can be string, byte[] or char[]
                //decimal can be double or float
                metaData.type = _getCLRType(m_cmd?.Connection, sid.externalDataType, sid.externalDataLength);

                metaData.precision = sid.precision;

                // MetaDataDef is a struct, so the filled local is copied into the array slot.
                this.m_metaData[i] = metaData;
            }
        }

        //---------------------------------------------------------------------
        // Sending a compile of a command with no execute
        //
        public void Prepare()
        {
            // Any long operation messages in progress must be consumed before starting new one
            EndLongOperation();

            // The connection's long-wait scope is held for the whole compile and released when the
            // using block ends, even on an exception.
            using (m_cmd.Connection.WaitForLongToComplete(false))
            {
                // The command is parsed only when no parsed text exists yet, so repeated Prepare
                // calls reuse the earlier parse.
                if (String.IsNullOrEmpty(m_cmd.ParsedStatement))
                    m_cmd.ParseStatement();

                // The name reads backwards: retry becomes true only after a successful compile,
                // and the loop repeats while it is false.
                bool retry = false;
                do
                {
                    try
                    {
                        SendCompileOrRetrieve(m_cmd.ParsedStatement);

                        retry = true;
                    }
                    catch (SQLBaseException sqle)
                    {
                        // An output-message-size error grows the output size by half and compiles
                        // again. Example: 32768 becomes 49152, then 73728; once the size is at
                        // least 65535, the next such error is rethrown.
                        if (sqle.SQLBaseErrorCode == SQLBaseError.SQLEOMS && m_cmd.Connection.OutputMessageSize < 65535)
                        {
                            m_cmd.Connection.SetOutputMessageSize(m_cmd.Cursor, (int)(m_cmd.Connection.OutputMessageSize * 1.5));
                        }
                        else if (sqle.SQLBaseErrorCode == SQLBaseError.MFEEIMO && m_cmd.Connection.InputMessageSize < 65535)
                        {
                            // The same growth applies to the input message size when the server
                            // reports MFEEIMO.
                            m_cmd.Connection.SetInputMessageSize(m_cmd.Cursor, (int)(m_cmd.Connection.InputMessageSize * 1.5));
                        }
                        else
                        {
                            // Any other error, or one that arrives after the size has reached the
                            // cap, propagates with its original stack.
                            throw;
                        }
                    }

                } while (retry == false);
            }
        }
        #endregion

        //
        // Execute
        //

        #region Execute

        //---------------------------------------------------------------------
        // ReadyExecuteMessage
        //
        private void ReadyExecuteMessage(ref MessageExecuteIn exeIn)
        {
            // The execute request carries the last compile reply, so a compile must have run on
            // this result set before Execute sends it.
            SetupMessageInput(exeIn);
            exeIn.compileOutput = m_compileResults;
            // Always 0 here; no current-of-cursor value is passed on execute.
            exeIn.currentOfCursor = 0;
        }

        //---------------------------------------------------------------------
        // Sending a command to execute
        //
        public void Execute()
        {
            // Marks the connection as executing; the finally block clears the flag whether
            // execution succeeds or throws.
            this.Command.Connection.ChangeState(ConnectionState.Executing, true);
            try
            {
                // Any long operation messages in progress must be consumed before starting new one
                EndLongOperation();

                // Procedures are recompiled on every Execute; other statements rely on an earlier
                // Prepare having filled m_compileResults.
                if (m_parsedType == SQLType.Procedure)
                {
                    Prepare();
                }

                // Unlike Prepare and fetch, the execute path enters the long-wait scope with true.
                using (m_cmd.Connection.WaitForLongToComplete(true))
                {
                    MessageExecuteIn exeIn = new MessageExecuteIn();
                    // The list must exist before binding because BindParameter appends one
                    // BindVariable per bound parameter.
                    exeIn.bindVariables = new List<BindVariable>();
                    ReadyExecuteMessage(ref exeIn);

                    // Long parameter values are sent by WriteLong during binding, so they reach
                    // the server before the execute message.
                    BindParameters(ref exeIn);

                    MessageCommandExecute execute = new MessageCommandExecute( m_cmd.Connection.Messager );
                    MessageExecuteOut exeOut = execute.Send(exeIn);

                    int nError = exeOut.errorCode;
                    if (nError != 0)
                    {
                        // A failed execute throws before m_rows and m_recordsAffected are touched,
                        // so both keep their previous values.
                        throw new SQLBaseException (nError, exeOut.errorPosition, null, new List<string>(exeOut.errorTokens), this.m_cmd);
                    }

                    // get rows and rows affected here
                    m_recordsAffected  = exeOut.rowsAffected;
                    // The new row buffer starts from the rows that came back with the execute
                    // reply and is sized by the compiled select-item count.
                    m_rows = new FetchedRowArray(exeOut.prefetchedRows, this.m_cmd.Connection.MessageVersion, m_compileResults.selectItemDescriptors.Count, this.m_cmd.Connection.Version);
                }
            }
            finally
            {
                this.Command.Connection.ChangeState(ConnectionState.Executing, false);
            }
        }
        #endregion

        #region NextRow, Fetch
        //---------------------------------------------------------------------
        // RowPos
        //
        public  int RowPos
        {
            // 0 when nothing has been executed; otherwise the row buffer's own index.
            get { return (m_rows == null) ? 0 : m_rows.CurrentRowIndex; }
        }

        //---------------------------------------------------------------------
        // NextRow
        //
        public bool NextRow()
        {
            // Any long operation messages in progress must be consumed before starting new one
            EndLongOperation();

            // A null buffer means Execute has not run, so iteration ends at once without
            // contacting the server.
            if (m_rows == null) //no results, reached EOF
                return false;

            // A false result means the server reported the end of the data; CurrentRow keeps its
            // last value in that case.
            if (!FetchFromServerIfNeeded())
                return false;

            // fetch a row from the local buffer of rows
            m_currentRow = m_rows.FetchNextRow();
            return m_currentRow != null;
        }

        //---------------------------------------------------------------------
        // FetchFromServerIfNeeded
        //
        private bool FetchFromServerIfNeeded ()
        {
            bool fOK = true;
            // The server is asked for rows only when the local buffer reports it has been used up.
            if (m_rows.FetchNeeded)
            {
                // The end of the data (code 1) ends iteration by returning false; any other fetch
                // error is thrown.
                int error = SendFetchMessage();
                if (error == 1)
                {
                    fOK = false;
                }
                else if (error != 0)
                {
                    // Fetch errors other than the end-of-data code surface as exceptions carrying
                    // the command.
                    throw new SQLBaseException(error, source: this.m_cmd);
                }
            }

            return fOK;
        }

        //---------------------------------------------------------------------
        // Sending a fetch message to populate the row buffer
        //
        private int SendFetchMessage()
        {
            // The fetch runs inside the connection's long-wait scope, released when the using
            // block exits.
            using (m_cmd.Connection.WaitForLongToComplete(false))
            {
                MessageFetchIn input = new MessageFetchIn();
                SetupMessageInput(input);
                MessageCommandFetch fetch = new MessageCommandFetch(m_cmd.Connection.Messager);
                MessageFetchOut output = fetch.Send(input);

                int error = output.errorCode;
                // The row buffer is refilled only on success; after any error it keeps its old
                // contents and the code is returned to the caller.
                if (error == 0)
                    m_rows.initData(output.fetchedRows);

                return error;
            }
        }
        #endregion

        #region ReadLong, WriteLong
        //---------------------------------------------------------------------
        // ReadLong
        //
        // Used to perform a read on a Long.  You can read using either offset
        // Into the long or by simply using a chunk amount
        //
        // Retrieve long will assume that your reading short long not having
        // been fetched
        //
        public long ReadLong(int col, long fieldOffset, byte[] buf, int bufOffset, int bytesToRead)
        {
            // Uses SQLPLON as the program data type when the caller does not name one.
            return ReadLong(col, fieldOffset, buf, bufOffset, bytesToRead, SQLBasePDType.SQLPLON);
        }

        //---------------------------------------------------------------------
        // ReadLong
        //
        // Used to perform a read on a Long.  You can read using either offset
        // Into the long or by simply using a chunk amount
        //
        // Retrieve long will assume that your reading short long not having
        // been fetched
        //
        public long ReadLong(int col, long fieldOffset, byte[] buf, int bufOffset, int bytesToRead, SQLBasePDType dataType)
        {
            // Requires a current row, so NextRow must have returned true first.
            FetchedColumn fColumn = m_currentRow.Column(col);
            bool retrieveLong = false;

            // The reported long size is narrowed to int and used as the buffer size when the value
            // is read.
            int nTotalLength = (int)fColumn.LongDataSize;

            // Once a value has been read, later calls are served from the cached bytes without any
            // server messages.
            if (fColumn.LongDataHasBeenFetched)
            {
                // A null buffer turns the call into a size query, returning the cached length.
                if (buf == null)
                    return fColumn._data.Length;

                // Example: cached 100 bytes, fieldOffset 90, bytesToRead 50 gives min(50, 10) = 10
                // bytes copied and returned.
                long bytesToTransfer = Math.Min(bytesToRead, fColumn._data.Length - fieldOffset);

                if (buf != null)
                    Array.Copy(fColumn._data, fieldOffset, buf, bufOffset, bytesToTransfer);

                return bytesToTransfer;
            }
            else
            {
                // Before the value is read, a null buffer returns the reported size without
                // contacting the server.
                if (buf == null)
                    return fColumn.LongDataSize;

                // A reported size of 0 combined with that compile result command type switches to
                // a growable buffer, since the size is not known in advance.
                if (fColumn.LongDataSize == 0 && m_compileResults.messageCompile.ResultCommandType == 85)
                {
                    retrieveLong = true;
                }

                if (retrieveLong)
                {
                    // The growable buffer starts at 1048576 bytes.
                    nTotalLength = 1048576;
                }

                byte[] buffer = new byte[nTotalLength];
                int nBufIndex = 0;

                // Opens the long operation for this zero-based column, first ending any open
                // operation on a different column.
                BeginLongOperation(col);

                while (nBufIndex < nTotalLength)
                {
                    MessageLongReadIn input = new MessageLongReadIn();
                    SetupMessageInput(input);
                    input.serverVersion = m_cmd.Connection.Version.VersionNumber;
                    input.programDataType = (short)dataType;
                    // The server numbers columns from 1, so zero-based column 0 is sent as 1.
                    input.column = (short)(col + 1);

                    MessageLongReadExecute longRead = new MessageLongReadExecute(m_cmd.Connection.Messager);

                    MessageLongReadOut output = longRead.Send(input);

                    if (output.data == null)
                    {
                        nBufIndex = 0;
                    }
                    else if (output.data.Length == 0)
                    {
                        //End marker of the long value, resize if needed
                        Array.Resize(ref buffer, nBufIndex);
                        // The empty chunk ends the read early; the resize trims a growable buffer
                        // down to the bytes actually received.
                        break;
                    }
                    else
                    {
                        if (retrieveLong)
                        {
                            // Growth happens before the copy so the chunk always fits. Example:
                            // capacity 1048576, index 1000000, chunk 60000 gives 1060000 >=
                            // capacity, so capacity becomes (1048576 + 60000) * 2 = 2217152.
                            if ((nBufIndex + output.data.Length) >= nTotalLength)
                            {
                                nTotalLength = (nTotalLength + output.data.Length) * 2;
                                Array.Resize(ref buffer, nTotalLength);
                            }
                        }
                        // Each chunk is appended at nBufIndex, which then moves past it; with a
                        // known size the loop stops once the index reaches that size.
                        Array.Copy(output.data, 0, buffer, nBufIndex, output.data.Length);
                        nBufIndex += output.data.Length;
                    }
                }

                // The whole value is cached on the column, so later ReadLong calls on it take the
                // cached branch.
                fColumn.SetLongData(buffer);

                // Sends the end-long message now that the value is complete, freeing the
                // connection for other messages.
                EndLongOperation();

                long bytesTransferred;
                // Example: a 500-byte value with fieldOffset 0 and bytesToRead 200 copies and
                // returns 200 bytes.
                bytesTransferred = Math.Min(bytesToRead, nBufIndex - fieldOffset);

                if (bytesToRead > 0)
                {
                    Array.Copy(fColumn._data, fieldOffset, buf, bufOffset, bytesTransferred);
                }

                if (buffer == null)
                    return 0;
                else
                    return bytesTransferred;
            }
        }

        //---------------------------------------------------------------------
        // WriteLong
        //
        // Writes a long to the server
        //
        public int WriteLong(MessageBindName mbn, int dbDataType, byte[] buf, short column)
        {
            // A null value becomes empty; then the loop body never runs, so only the begin/end
            // bracket and its end-long message take place.
            if (buf == null)
                buf = new byte[0];

            int totalLength = buf.Length;
            int restToTransfer = totalLength;
            // 100 bytes of each output message are kept back from the chunk. Example: output size
            // 32768 gives 32668-byte chunks, so 70000 bytes go as 32668, 32668 and 4664.
            int writeSize = m_cmd.Connection.OutputMessageSize-100;
            
            int nSrcIndex = 0;

            MessageLongWriteIn input = new MessageLongWriteIn();

            // The program data type is stored in the bind name as a byte before the bind name is
            // attached to the request.
            mbn.ProgramDataType = (byte)dbDataType;
            input.bindInfo = mbn;
            input.cursor = m_cmd.Cursor;
            // The connection handle is narrowed to a byte for the message.
            input.serverProcessNumber = (byte)m_cmd.Connection.ConnectionHandle;
            input.serverVersion = m_cmd.Connection.Version.VersionNumber;

            MessageLongWriteExecute longWrite = new MessageLongWriteExecute( m_cmd.Connection.Messager );
            
            // All regions of a long operation must be marked with BeginLongOperation...EndLongOperation () block...
            BeginLongOperation(column);

            while (restToTransfer > 0)
            {
                int currChunkSize = Math.Min(restToTransfer, writeSize);

                // Bind information travels only with the first chunk; every later chunk clears it
                // and carries data alone.
                if (totalLength != restToTransfer)
                {
                    input.bindInfo = null;
                }

                // Each chunk gets its own array because the request holds a reference to it until
                // it is sent.
                byte[] data = new byte[currChunkSize];
                restToTransfer -= currChunkSize;
                Array.Copy(buf, nSrcIndex, data, 0, currChunkSize);
                input.data = data;

                MessageLongWriteOut output = longWrite.Send(input);
                nSrcIndex += currChunkSize;
                int error = output.errorCode;
                // A server error closes the long operation and is returned rather than thrown;
                // BindParameter turns a nonzero return into an exception.
                if (error != 0)
                {
                    EndLongOperation();
                    return error;
                }
            }
        
            EndLongOperation();

            int nError = m_compileResults.errorCode;
            if (nError != 0)
            {
                throw new SQLBaseException(nError, -1, null, null, null);
            }

            return 0;
        }
        #endregion
        #region Bind parameters
        private void BindParameters(ref MessageExecuteIn exeIn)
        {
            // Case-insensitive pattern: an optional @ or :, an optional P, PAR or PARAM prefix,
            // then digits captured as group 1. "@P3", ":param3" and "3" match; "@name" does not.
            const string nameRegEx = @"(?i)^[@:]?(?:P(?:AR(?:AM)?)?)?([0-9]+)$";
            // Both values are passed by ref to BindParameter; curPosition receives the WriteLong
            // result for long binds.
            int curPosition = -1;
            int curParamId = 1;
            int compilerParmCount = m_compileResults.messageCompile.NumberOfBindVariable;

            // We don't verify match for procedures since presently there is no way to know exactly
            // Which parameters will be used and which will be skipped.
            if (m_cmd.CommandType == CommandType.Text && m_parsedType != SQLType.Procedure)
            {
                // Example: a text statement compiled with 2 bind variables but given 3 parameters
                // fails with SQLEPCTO; given 1, it fails with SQLEPCTU.
                if (m_cmd.Parameters.Count > compilerParmCount)
                {
                    throw new SQLBaseException(SQLBaseError.SQLEPCTO, -1);
                }

                if (m_cmd.Parameters.Count < compilerParmCount)
                {
                    throw new SQLBaseException(SQLBaseError.SQLEPCTU, -1);
                }
            }
            // Names already bound, used to skip a parameter whose name appears more than once in
            // the bind list.
            var boundParams = new List<string> { };
            var paramNames = new List<string>();
            // Despite its field-style name this is a local cursor into Parameters for positional
            // binding; it keeps advancing across bind slots and never rewinds.
            int m_paramIndex = 0;
            foreach (SQLBaseParameter param in m_cmd.Parameters)
            {
                paramNames.Add(param.ParameterNameTrimmed);
            }

            // The parser's bind list sets the count when it has entries; otherwise the compiler's
            // bind-variable count is used and every bind name is empty.
            for (int i = 0, bindCount = m_cmd.BindList.Count > 0 ? m_cmd.BindList.Count : m_compileResults.messageCompile.NumberOfBindVariable; i < bindCount; i++)
            {
                SQLBaseParameter par = null;
                var bindName = m_cmd.BindList.Count > 0 ? m_cmd.BindList[i] : string.Empty;
                // A '?' (no name) takes the next unnamed parameter in the positional walk below.
                var index = bindName.Length > 0 ? paramNames.IndexOfRegex(bindName, nameRegEx, 1) : -1;
                // Stored procedures with no name match fall back to the parsed parameter name for
                // this slot, or to the 1-based slot number when none were parsed (slot 0 tries
                // "1").
                if (index == -1 && m_cmd.CommandType == CommandType.StoredProcedure)
                {
                    if (m_cmd.ParsedParameterNames.Count == 0)
                    {
                        bindName = (i + 1).ToString();
                    }
                    else
                    {
                        bindName = m_cmd.ParsedParameterNames[i];
                    }
                    index = paramNames.IndexOfRegex(bindName, nameRegEx, 1);
                }

                if (index >= 0)
                {
                    par = m_cmd.Parameters[index];

                    // A repeated name is bound only once, so exeIn can end up with fewer bind
                    // variables than bind slots.
                    if (boundParams.Contains(par.ParameterNameTrimmed))
                    {
                        continue;
                    }

                    // For stored procedures the name sent is the bind-list entry, or the 1-based
                    // slot number when there is no bind list.
                    if (m_cmd.CommandType == CommandType.StoredProcedure)
                    {
                        if (m_cmd.BindList.Count > 0)
                        {
                            bindName = m_cmd.BindList[i];
                        }
                        else
                        {
                            bindName = (i + 1).ToString();
                        }
                    }
                    else if (m_cmd.CommandType == CommandType.Text && m_parsedType == SQLType.LoadUnload)
                    {
                        // LOAD commands must use the bind INFILE properly
                        par.SetIsLong(true);
                    }
                    // ParameterNameInQuery is what BindParameter turns into the bind name on the
                    // wire.
                    par.ParameterNameInQuery = bindName;
                    boundParams.Add(par.ParameterNameTrimmed);
                }
                else
                {
                    // Positional walk: parameters with a non-empty, non-numeric name are skipped
                    // and counted, and the walk stops just after the first unnamed or numeric one.
                    short bindIndex = -1;
                    int skip = 0;

                    while (m_paramIndex < m_cmd.Parameters.Count)
                    {
                        var curParamName = m_cmd.Parameters[m_paramIndex].ParameterNameTrimmed;
                        short curParamIdx = -1;
                        // For stored procedures a non-numeric name is replaced by its 1-based
                        // position, so such parameters are taken instead of skipped.
                        if (m_cmd.CommandType == CommandType.StoredProcedure && !short.TryParse(curParamName, out curParamIdx))
                        {
                            curParamName = (m_paramIndex + 1).ToString();
                        }
                        if (string.IsNullOrEmpty(curParamName) || (short.TryParse(curParamName, out curParamIdx) && curParamIdx >= 0))
                        {
                            ++m_paramIndex;
                            break;
                        }
                        ++skip;
                        ++m_paramIndex;
                    }

                    if (!string.IsNullOrEmpty(bindName))
                    {
                        if (!(short.TryParse(bindName, out bindIndex) && bindIndex >= 0))
                        {
                            // A non-numeric bind name is given only to a parameter the walk
                            // stopped at that has no name of its own; otherwise par stays null.
                            if (string.IsNullOrEmpty(m_cmd.Parameters[m_paramIndex - 1].ParameterNameTrimmed))
                            {
                                ++skip;
                                if (m_paramIndex <= m_cmd.Parameters.Count)
                                {
                                    par = m_cmd.Parameters[m_paramIndex - 1];
                                    par.ParameterNameInQuery = bindName;
                                    boundParams.Add(par.ParameterNameInQuery);
                                }
                            }
                        }
                        else
                        {
                            // The position sent excludes named parameters that were skipped.
                            // Example: parameters "x", "" with an empty bind name: "x" is skipped
                            // (skip 1), the walk stops with m_paramIndex 2, and position 2 - 1 = 1
                            // is bound.
                            index = m_paramIndex - skip;
                            if (m_paramIndex <= m_cmd.Parameters.Count)
                            {
                                par = m_cmd.Parameters[m_paramIndex - 1];
                                par.ParameterNameInQuery = index.ToString();
                                boundParams.Add(par.ParameterNameInQuery);
                            }
                        }
                    }
                    else
                    {
                        index = m_paramIndex - skip;
                        if (m_paramIndex <= m_cmd.Parameters.Count)
                        {
                            par = m_cmd.Parameters[m_paramIndex - 1];
                            par.ParameterNameInQuery = index.ToString();
                            boundParams.Add(par.ParameterNameInQuery);
                        }
                    }
                }

                // Every bind slot must resolve to a parameter, except duplicate names skipped
                // above; an unresolved slot fails with SQLEHVAR.
                if (par != null)
                {
                    // Slot numbers passed on are 1-based.
                    BindParameter(ref curPosition, ref curParamId, ref exeIn, i + 1, par);
                }
                else
                {
                    throw new SQLBaseException(SQLBaseError.SQLEHVAR, -1);
                }
            }
        }

        /// <summary>
        /// Appends one BindVariable to the request, either with inline bytes or after writing the
        /// value through a separate long-write exchange.
        /// </summary>
        void BindParameter(ref int ret, ref int nIndex, ref MessageExecuteIn exeIn, int parserBindNumber, SQLBaseParameter par)
        {
            string parameterName = string.Empty;
            byte[] byteArray = null;

            BindVariable currentBind = new BindVariable();
            exeIn.bindVariables.Add(currentBind);

            // A positive numeric name is bound by number; any other name is bound as uppercase
            // ASCII text.
            currentBind.BindName = GetMBN(par.ParameterNameInQuery);

            //Determine if it is a LongVarbinary or a LongVarchar
            if (par.IsLong(m_cmd.Connection.Version) == false)
            {
                currentBind.IsLongBind = false;

                // Null and DBNull both produce a bind with the null flag set, no bytes and a
                // length of 0.
                bool fNullBind = IsNullParameter(par);

                short lengthInBytes = 0;
                if (!fNullBind)
                {
                    byteArray = par.CurrentObjectToByteArray();
                    // The byte length is narrowed to short for the bind data length.
                    if (byteArray != null)
                        lengthInBytes = (short)byteArray.Length;
                }

                currentBind.BindData = GetMBD(par.DbType, fNullBind);

                // The last list element is currentBind, which was appended above, so these writes
                // set its value and length.
                exeIn.bindVariables[exeIn.bindVariables.Count - 1].Value = byteArray; //Object value

                exeIn.bindVariables[exeIn.bindVariables.Count - 1].BindData.DataLength = lengthInBytes;  //data length
            }
            else
            {
                currentBind.IsLongBind = true;
                //long bind - separate message to SQLBase (write long message)

                // Ensure that the command we're using bind INFILE on is supported.
                string sCmd = m_cmd.CommandText.Trim();
                // Long values can only go with statements whose trimmed text starts,
                // case-insensitively, with update, insert or load; anything else throws naming the
                // 1-based slot.
                if (string.Compare(sCmd, 0, "update", 0, 6, true) != 0 &&
                    string.Compare(sCmd, 0, "insert", 0, 6, true) != 0 &&
                    string.Compare(sCmd, 0, "load",   0, 4, true) != 0)
                {
                    throw new SQLBaseException("Failed to bind parameter " + parserBindNumber + " for select or delete command. Parameter types such as binary (DbType.Binary) or string (DbType.String) of size > 254 can only be used with 'update' or 'insert' commands for long data writing.");
                }

                int programDataType;
                // The bind itself carries no value; the bytes travel in the long-write messages
                // sent below.
                exeIn.bindVariables[exeIn.bindVariables.Count - 1].Value = null;   //Object value should not be set for long bind type

                //create array of bytes for the long value and pass this to the driver
                if (par.IsUnicode && m_cmd.Connection.Version.HasLongNVarchar())
                {
                    programDataType = (int)SQLBasePDType.SQLPLOW;
                    byteArray = DataConverter.Encoding.Unicode.GetBytes(par.Value.ToString());
                }
                else if (par.DbType != DbType.Binary)       //assuming char bind
                {
                    programDataType = (int)SQLBasePDType.SQLPLOV;
                    byteArray = DataConverter.Encoding.Default.GetBytes(par.Value.ToString());
                }
                else                                        //must be binary
                {
                    programDataType = (int)SQLBasePDType.SQLPLOB;
                    byteArray = par.CurrentObjectToByteArray();
                }
                parameterName = par.ParameterName;

                // The value is written now, under the slot number, so it is on the server before
                // the execute message is sent.
                ret = WriteLong(currentBind.BindName, programDataType, byteArray, (short)parserBindNumber);
                if (ret != 0)
                {
                    throw new SQLBaseException(ret, -1, null, null, this.m_cmd);
                }
            }
        }

        bool IsNullParameter(SQLBaseParameter param)
        {
            // Treats both a CLR null and DBNull.Value as a SQL NULL.
            return param.Value == null || param.Value == System.DBNull.Value;
        }

        //---------------------------------------------------------------------
        // GetMBN - get message bind name object
        //
        MessageBindName GetMBN (int nIndex)
        {
            MessageBindName mbn = MessageBindNameFactory.getObject (m_cmd.Connection.MessageVersion);

            // Bind-by-number uses zero-based numbers on the wire, so index 1 is sent as 0.
            mbn.BindByNumberFlag        = 1;
            mbn.UnsignedLengthOrNumber  = (short)(nIndex-1);

            return mbn;
        }

        //---------------------------------------------------------------------
        // GetMBN - get message bind name object
        //
        MessageBindName GetMBN (string sName)
        {
            MessageBindName mbn = MessageBindNameFactory.getObject (m_cmd.Connection.MessageVersion);

            // Names are uppercased with the invariant culture before being encoded.
            string sNameUpper = sName.ToUpperInvariant();

            short n = 0;
            // Only positive numbers bind by position: "3" is sent as number 2, while "0" or "-1"
            // fall through and are sent as name text.
            if (short.TryParse(sNameUpper, out n) && n > 0)
            {
                mbn.BindByNumberFlag        = 1;
                mbn.UnsignedLengthOrNumber  = (short)(n-1);
            }
            else
            {
                mbn.Name                    = DataConverter.Encoding.ASCII.GetBytes(sNameUpper);    // English only encoding is intentional...
                mbn.BindByNumberFlag        = 0;
                // For named binds the length field carries the byte length of the encoded name.
                mbn.UnsignedLengthOrNumber  = (short)mbn.Name.Length;
            }
            return mbn;
        }

        //---------------------------------------------------------------------
        // GetMBD
        //
        // get message bind data object
        //
        MessageBindData GetMBD(DbType dbType, bool isNullBind)
        {
            MessageBindData mbd = MessageBindDataFactory.getObject(m_cmd.Connection.MessageVersion);

            // Flag starts at 0 and character set at 0; bit 1 of Flag marks a null value.
            mbd.Flag = 0;
            mbd.BindDataCharacterset = 0;
            if (isNullBind)
            {
                mbd.Flag |= 1;
            }

            // The connection's version helper maps the parameter's DbType to the server's program
            // data type.
            mbd.TypeOfData = m_cmd.Connection.Version.DbTypeToProgramType(dbType);

            return mbd;
        }
        #endregion

        #region Misc helpers
        //---------------------------------------------------------------------
        // _getCLRType
        //
        // Called to get a valid DataType from a SQlBaseType
        //
        static internal Type _getCLRType(SQLBaseConnection connection, SQLBaseType type, int maxlength)
        {
            // The DataTypes schema table is loaded once, through a fresh connection, into a static
            // on SQLBaseCommand and shared by every later lookup.
            if (SQLBaseCommand.m_DataTypeTable == null)
            {
                SQLBaseConnection conn = new SQLBaseConnection();
                SQLBaseCommand.m_DataTypeTable = conn.GetSchema("DataTypes", null);
            }

            // The first row whose ProviderDbType equals the native type decides the result.
            foreach (DataRow row in SQLBaseCommand.m_DataTypeTable.Rows)
            {
                if (((SQLBaseType)row["ProviderDbType"]) == type)
                {
                    Type retType = typeof(System.Object);

                    // The DataType column holds a type name that Type.GetType resolves, replacing
                    // the object default.
                    retType = Type.GetType(row["DataType"] as string);

                    //Convert to a float if necessary
                    if (type != SQLBaseType.Decimal &&
                        retType == typeof(System.Decimal) &&
                        connection != null)
                    {
                        if (connection.FloatFormat == FloatOption.Float ||
                            connection.FloatFormat == FloatOption.Double)
                        {
                            if (maxlength == 8)
                            {
                                retType = typeof(System.Double);
                            }
                            else
                            {
                                retType = typeof(System.Single);
                            }
                        }
                    }

                    //Convert if longvarchar and optioned properly
                    if (type == SQLBaseType.LongVarchar &&
                        connection != null &&
                        connection.LongVarcharFormat != LongVarcharOption.Native)
                    {
                        switch (connection.LongVarcharFormat)
                        {
                            case LongVarcharOption.Bytes:
                                {
                                    retType = typeof(System.Byte[]);
                                    break;
                                }
                            case LongVarcharOption.Chars:
                                {
                                    retType = typeof(System.Char[]);
                                    break;
                                }
                            case LongVarcharOption.String:      //Not really needed, but safe.
                                {
                                    retType = typeof(System.String);
                                    break;
                                }
                        }
                    }

                    return retType;
                }
            }

            // Reached only when no table row has this ProviderDbType.
            throw new SQLBaseException("Unknown data type: " + Enum.GetName(typeof(SQLBaseType), type));
        }

        private string _getSQLBaseTypeName(SQLBaseType type, int maxlength)
        {
            // Uses the same lazily loaded shared DataTypes table as _getCLRType.
            if (SQLBaseCommand.m_DataTypeTable == null)
            {
                SQLBaseConnection conn = new SQLBaseConnection();
                SQLBaseCommand.m_DataTypeTable = conn.GetSchema("DataTypes", null);
            }

            string retType = string.Empty;

            foreach (DataRow row in SQLBaseCommand.m_DataTypeTable.Rows)
            {
                if (((SQLBaseType)row["ProviderDbType"]) == type)
                {
                    // Float rows set the name only when their InternalLength equals the column's
                    // length, so lengths 4 and 8 can pick different names.
                    if (type == SQLBaseType.Float)
                    {
                        if ((int)row["InternalLength"] == maxlength)
                        {
                            retType = row["InternalTypeName"] as string;
                        }
                    }
                    else
                    {
                        retType = row["InternalTypeName"] as string;
                    }

                    // Returns at the first matching row flagged IsBestMatch with the name recorded
                    // so far; otherwise the last recorded name is used after the scan.
                    if ((bool)row["IsBestMatch"])
                    {
                        return retType;
                    }
                }
            }

            if (!string.IsNullOrEmpty(retType))
            {
                return retType;
            }

            // Throws when no matching row recorded a name.
            throw new SQLBaseException("Unknown data type: " + Enum.GetName(typeof(SQLBaseType), type));
        }
        #endregion

        #region Long value helpers

        //---------------------------------------------------------------------
        // BeginLongOperation
        //
        private void BeginLongOperation (long lColumn)
        {
            // New long message start, when the previous long message is not completed.
            if ((m_lLongColumnOpen != -1) && (m_lLongColumnOpen != lColumn))
            {
                EndLongOperation();
            }

            // The connection-level flag and the column number are set together and cleared
            // together in EndLongOperation.
            m_cmd.Connection.LongOperationInProgress = true;
            m_lLongColumnOpen = lColumn;
        }

        //---------------------------------------------------------------------
        // EndLongOperation
        //
        private void EndLongOperation()
        {
            // BeginLongOperation may not be called to start long (read or write) message send & receive

            if (m_lLongColumnOpen != -1)
            {
                // The open state is cleared before the error check, so a failed end message still
                // leaves no operation open.
                int error = SendEndLongMessage();
                m_lLongColumnOpen = -1;
                m_cmd.Connection.LongOperationInProgress = false;

                if (error != 0)
                {
                    throw new SQLBaseException(error, -1, null, null, null);
                }
            }
        }

        //---------------------------------------------------------------------
        // SendEndLongMessage
        //
        private int SendEndLongMessage()
        {
            MessageEndLong message = new MessageEndLong();

            // The end message identifies the operation by the connection handle, narrowed to a
            // byte, and the command's cursor.
            return message.Send(m_cmd.Connection.Messager, (byte)m_cmd.Connection.ConnectionHandle, m_cmd.Cursor);
        }

        #endregion
        #region Close
        //---------------------------------------------------------------------
        // Close
        //
        public void Close()
        {
            // Closing first ends any open long operation, so Close can throw if the end message
            // fails.
            EndLongOperation();

            if (m_rowBufferHandle != 0)
            {
                m_rowBufferHandle = 0;
            }

            // Only the metadata is dropped here; the row buffer stays until Dispose.
            m_metaData = null;
        }
        #endregion
        #region Dispose
        //---------------------------------------------------------------------
        // Dispose
        //
        // Cleaup all unmanaged resources...
        //
        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed because Dispose(true) has already released everything.
            GC.SuppressFinalize(this);
        }

        //---------------------------------------------------------------------
        // Dispose
        //
        // Cleaup all unmanaged resources...
        //
        public void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing.
            if (!m_disposed)
            {
                if (disposing)
                {
                    // Dispose managed resources.
                    Close();
                    if (m_rows != null)
                    {
                        m_rows.Dispose();
                        m_rows = null;
                    }
                }
                m_disposed = true;
            }
        }
        #endregion

        # region Store, Erase API helpers

        //---------------------------------------------------------------------
        // Store
        //
        internal void Store()
        {
            // Same size-growing retry loop as Prepare, but it sends the raw CommandText without
            // parsing and without a long-wait scope.
            var retry = false;
            do
            {
                try
                {
                    SendStoreMessage(m_cmd.CommandText);
                    retry = true;
                }
                catch (SQLBaseException sqle)
                {
                    if (sqle.SQLBaseErrorCode == SQLBaseError.SQLEOMS && m_cmd.Connection.OutputMessageSize < 65535)
                    {
                        m_cmd.Connection.SetOutputMessageSize(m_cmd.Cursor, (int)(m_cmd.Connection.OutputMessageSize * 1.5));
                    }
                    else if (sqle.SQLBaseErrorCode == SQLBaseError.MFEEIMO && m_cmd.Connection.InputMessageSize < 65535)
                    {
                        m_cmd.Connection.SetInputMessageSize(m_cmd.Cursor, (int)(m_cmd.Connection.InputMessageSize * 1.5));
                    }
                    else
                        throw;
                }
            } while (false == retry);
        }
        //---------------------------------------------------------------------
        // Erase
        //
        internal void Erase()
        {
            // This doesn't need a retry loop since the Erase command is constant size...
            SendEraseMessage(m_cmd.CommandText);
        }

        //---------------------------------------------------------------------
        // SetStatementType
        //
        internal void SetStatementType(SQLType parsedType)
        {
            // Decides the procedure path in compile, Execute and binding, and the long INFILE
            // handling for load and unload statements.
            m_parsedType = parsedType;
        }
        # endregion

        #region Private Members

        /// <summary>
        /// Rebuilt on each successful compile and cleared by Close.
        /// </summary>
        private MetaDataDef[] m_metaData;
        private SQLType m_parsedType;
        private int m_recordsAffected;
        /// <summary>
        /// Created by Execute and disposed only in Dispose.
        /// </summary>
        private FetchedRowArray m_rows;
        private FetchedRow m_currentRow;
        private SQLBaseCommand m_cmd;
        /// <summary>
        /// The most recent compile reply, kept even when it reported an error.
        /// </summary>
        private MessageCompileOut m_compileResults;
        private int m_rowBufferHandle;
        /// <summary>
        /// Set once by Dispose(bool) and never reset.
        /// </summary>
        private bool m_disposed = false;
        #endregion
    }
}
