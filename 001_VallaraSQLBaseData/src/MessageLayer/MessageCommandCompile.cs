using System;
using System.Collections.Generic;
using System.Text;
using Vallara.SQLBase.Data;
using Vallara.SQLBase.Data.Enums;

namespace Vallara.SQLBase.Data.MessageLayer
{
	/// <summary>
	/// This is the compile sql command, when sent it validates the given SQL with the SQLBase server.
	/// A description of the message class stored here can be found within the SQLBase Network Design
	/// document.
	/// </summary>
    internal class MessageCommandCompile : DatabaseMessage
	{
		internal MessageCompileIn _inputParams;
		internal MessageCompileOut _outputParams;
		private MessageSender _sender;

		/// <summary>
		/// Default constructor
		/// </summary>
		public MessageCommandCompile() : base()
		{ 		
		}

		/// <summary>
		/// Constructor that accepts a message sender.
		/// </summary>
		/// <param name="sender">SQLBaseMessageSender</param>
		public MessageCommandCompile(MessageSender sender):base()
		{
			this._sender = sender; 		
		}

		/// <summary>
		/// Sends a compile message to the SQLBase server.
		/// </summary>
		/// <param name="inputParams">Parameters for the compile command are passed through inputs.</param>
		/// <returns>MessageCompileOut.  The outputs of the compile command.</returns>
		public MessageCompileOut Send(MessageCompileIn inputParams)
		{
            _outputParams = new MessageCompileOut();

			try
			{
                // The input is stored only after the lock is taken, so the helpers that read
                // _inputParams see this call's values.
                _sender.getLock();
                _inputParams = inputParams;

                // Can't just call strlen on it because there might be unicode data
                short sqlLen = (short)this._inputParams.sqlCommandAsBytes.Length;

                // Create the header and send it to the SQLBase server
                MessageHeader header = this.SetupHeader(sqlLen);
                SQLBaseMessageOutputStream mos = new SQLBaseMessageOutputStream(_sender);
                mos.writeObject(header);
                // The length in the header does not count the terminator byte that may follow.
                mos.writeBytes(this._inputParams.sqlCommandAsBytes);
                
                // A plain compile ends the statement with a zero byte. Compile with retrieve or
                // execute sends the SQL without it.
                if(!_inputParams.retrieve && !_inputParams.execute)
                    mos.writeByte(0); // Statement terminator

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
		/// Not called in the shown code.
		/// </summary>
		private string AddStatementTerminator(string s)
		{
			return s + "\0";
		}

		/// <summary>
		/// Create the message header
		/// </summary>
		/// <param name="checkSumLength">Length of the sql message</param>
		/// <returns>A SQLBaseMessageHeader object</returns>
		private MessageHeader SetupHeader(short checkSumLength)
		{
			MessageHeader header = new MessageHeader();

			this._inputParams.SetupHeader(header);
			// The checksum field is used here to carry the SQL byte length.
			header.CheckSum = checkSumLength;
			header.Flag = 1; // To SQLBase Server

            // retrieve takes priority over execute when both are set.
            if (this._inputParams.retrieve)
            {
                header.FuncCode = (byte)SQLBaseFunctionCodes.COMPILE_RETRIEVE;
            }
            else if (this._inputParams.execute)
            {
                header.FuncCode = (byte)SQLBaseFunctionCodes.COMPILE_EXECUTE;
            }
            else
            {
                header.FuncCode = (byte)SQLBaseFunctionCodes.COMPILE_SQL_STATEMENT;
            }

			return header;
		}

        /**
        * Get Response from the server
        */
        private int GetResponse()
        {
            int msgVersion = this._inputParams.serverMessageVersion;
            SQLBaseResponseMessage responseMessage = new SQLBaseResponseMessage();
            
            MessageCompileResponse messageCompile = SQLBaseCompileDatabaseMessageFactory.getObject(msgVersion);
            SQLBaseMessageInputStream mis = new SQLBaseMessageInputStream(_sender.ReadResponse());

            // The standard response comes first and carries the error code, the error position and
            // the tokens. The compile body follows only on success.
            mis.readObject(responseMessage);

            _outputParams.errorCode = responseMessage.ErrorCode;
            _outputParams.errorPosition = responseMessage.UnsignedErrorPosition;
            _outputParams.errorTokens = responseMessage.ResponseBufferTokens;
            // On any error the compile body is not read, so messageCompile and
            // selectItemDescriptors stay at their defaults.
            if (_outputParams.errorCode == 0)
            {
                mis.readObject(messageCompile);
                _outputParams.messageCompile = messageCompile;
                _outputParams.selectItemDescriptors = this.BuildSelectDescriptors(messageCompile, mis, msgVersion);
                // This runs after the descriptors are built and replaces them for procedure
                // executions.
                FakeCompileInformationForUnload();
            }

            return _outputParams.errorCode;
        }
        
        private void FakeCompileInformationForUnload()
        {
            // A procedure execution always gets exactly one column, built here instead of taken
            // from the parsed descriptors. The fields are set to fixed values: program type 22,
            // LongVarchar, length 0.
            if(_outputParams.messageCompile.ResultCommandType == (byte)SQLBaseCommandType.SQLCMDExecuteProc)
		    {
			    // This causes things to be weird, just build it manually.
                _outputParams.selectItemDescriptors = new List<SelectItemDescriptor>();
				SelectItemDescriptor selectItemDescriptor = new SelectItemDescriptor();
				selectItemDescriptor.programDataType = (byte)22;
				selectItemDescriptor.externalDataType = SQLBaseType.LongVarchar;
				selectItemDescriptor.externalDataLength = 0;
				selectItemDescriptor.databaseDataType = SQLBaseDbType.LongVarchar;
				selectItemDescriptor.scale = 0;
				selectItemDescriptor.bufSize = 0;
				selectItemDescriptor.columnHeader = String.Empty;
				selectItemDescriptor.labelInfo = String.Empty;
				_outputParams.selectItemDescriptors.Add(selectItemDescriptor);
			}
        }

        /// <summary>
        /// Handles building select descriptors based on message version
        /// </summary>
        /// <param name="msgCompile">Message Compile object class</param>
        /// <param name="mis">The message data stream</param>
        /// <param name="msgVersion">The message version</param>
        /// <returns>select item descriptors or null if SQLBase is too early version</returns>
        internal List<SelectItemDescriptor> BuildSelectDescriptors(MessageCompileResponse msgCompile, SQLBaseMessageInputStream mis, int msgVersion)
        {
            List<SelectItemDescriptor> SelectItemDescriptors = new List<SelectItemDescriptor>();
            List<MessageCompileSelectInfo> compileSelectInfos = new List<MessageCompileSelectInfo>();

            // When the reply has no select info, nothing more is read from the stream and an empty
            // list is returned.
            if (msgCompile.NumberOfCompileSelectInfo > 0)
            {
                // The number of array items may differ from the number of results, so
                // handle this case explicitly
                for (int i = 0; i < msgCompile.NumberOfCompileSelectInfo; i++)
                {
                    MessageCompileSelectInfo compileSelectInfo = MessageCompileSelectInfoFactory.getObject(msgVersion);
                    compileSelectInfo.readThis(mis);
                    compileSelectInfos.Add(compileSelectInfo);
                }

                for (int i = 0; i < msgCompile.NumberOfSelectItem; i++)
                {
                    SelectItemDescriptor selectItemDescriptor = new SelectItemDescriptor();
                    selectItemDescriptor.programDataType = (byte)1;

                    // Items beyond the select info records that were read use the defaults.
                    if (i >= compileSelectInfos.Count)
                    {
                        // Use defaults if there are no descriptors
                        selectItemDescriptor.externalDataType = (SQLBaseType)0;
                        selectItemDescriptor.externalDataLength = 0;
                        selectItemDescriptor.scale = 0;
                        selectItemDescriptor.bufSize = 0;
                        selectItemDescriptor.columnHeader = String.Empty;
                        selectItemDescriptor.labelInfo = String.Empty;
                    }
                    else
                    {
                        MessageCompileSelectInfo compileSelectInfo = compileSelectInfos[i];
                        byte[] byteColumnHeader = new byte[compileSelectInfo.ColumnHeaderLength];
                        byte[] byteLabelInfo = new byte[compileSelectInfo.LabelInfoLength];
                        selectItemDescriptor.databaseDataType = compileSelectInfo.DatabaseDataType;
                        selectItemDescriptor.externalDataType = compileSelectInfo.ExternalDataType;
                        selectItemDescriptor.externalDataLength = compileSelectInfo.ExternalDataLength;
                        selectItemDescriptor.scale = compileSelectInfo.UnsignedDecimalScale;
                        selectItemDescriptor.precision = compileSelectInfo.DecimalPrecision;
                        selectItemDescriptor.bufSize = compileSelectInfo.ColumnSize;
                        selectItemDescriptor.isNullable = ((compileSelectInfo.Flags & CsiFlags.CSIFNUL) == CsiFlags.CSIFNUL);
                        // The header text must be read before the label text, in stream order,
                        // with each record's texts read in turn.
                        mis.readBytes(byteColumnHeader, compileSelectInfo.ColumnHeaderLength, 0);
                        // The header text is unquoted; the label text is kept as it arrived.
                        selectItemDescriptor.columnHeader = SQLBaseCommandBuilder.UnquoteValue(DataConverter.Encoding.Default.GetString(byteColumnHeader));
                        mis.readBytes(byteLabelInfo, compileSelectInfo.LabelInfoLength, 0);
                        selectItemDescriptor.labelInfo = DataConverter.Encoding.Default.GetString(byteLabelInfo);
                    }
                    SelectItemDescriptors.Add(selectItemDescriptor);
                }

                // Stop if this is not a SQLBase Server or the server is not generating
                // the extra messages used for aliases
                if ((msgCompile.Flags & (byte) 8) == (byte) 8)
                {
                    string prevSchema = null;
                    string prevTable = null;

                    // Get the fully delimited column names back from SQLBase Server
                    for (int i = 0; i < msgCompile.NumberOfSelectItem; i++)
                    {
                        // Read column schema name
                        SelectItemDescriptor selectItemDescriptor = SelectItemDescriptors[i];
                        // Each name is prefixed by a length byte that counts a trailing byte which
                        // is not read into the name. For example, a length of 4 means 3 name bytes
                        // are read.
                        byte length = mis.readByte();
                        // A length byte of 0 gives a size of -1 and throws here.
                        byte[] cstmpl = new byte[length - 1];
                        mis.readBytes(cstmpl, (int)length - 1, 0);
                        selectItemDescriptor.fqColumnSchema = DataConverter.Encoding.Default.GetString(cstmpl);

                        // An empty schema means the same schema as the previous column. The first
                        // column can end up null if it is empty.
                        if (String.IsNullOrEmpty(selectItemDescriptor.fqColumnSchema))
                            selectItemDescriptor.fqColumnSchema = prevSchema;
                        else
                            prevSchema = selectItemDescriptor.fqColumnSchema;

                        // Read column table name
                        length = mis.readByte();
                        cstmpl = new byte[length - 1];
                        mis.readBytes(cstmpl, (int)length - 1, 0);
                        selectItemDescriptor.fqColumnTable = DataConverter.Encoding.Default.GetString(cstmpl);

                        if (String.IsNullOrEmpty(selectItemDescriptor.fqColumnTable))
                            selectItemDescriptor.fqColumnTable = prevTable;
                        else
                            prevTable = selectItemDescriptor.fqColumnTable;

                        // Read column name
                        length = mis.readByte();
                        cstmpl = new byte[length - 1];
                        mis.readBytes(cstmpl, (int)length - 1, 0);
                        selectItemDescriptor.fqColumnName = DataConverter.Encoding.Default.GetString(cstmpl);
                        // This runs after the column name is read, because an empty name is what
                        // marks an aggregate.
                        CheckAndCoerceAggregates(ref selectItemDescriptor);
                        // Stores the copy back, in case SelectItemDescriptor is a value type.
                        SelectItemDescriptors[i] = selectItemDescriptor;
                    }
                }
            }
            return SelectItemDescriptors;
        }

        /// <summary>
        /// Checks to see if an aggregate expression is being used and forces the external length to match SQLBaseType.Int if necessary
        /// </summary>
        /// <param name="sid">This is the SelectItemDescriptor which we want to check if the  external data type is Smallint (5) and
        /// the fqColumName is null or empty (aggregate).</param>
        private void CheckAndCoerceAggregates(ref SelectItemDescriptor sid)
        {
            SelectItemDescriptor oldSid = sid;

            bool promoted = false;

            // Only the length is widened to 4; the type stays Smallint. For example, SUM over a
            // Smallint column then gets a 4-byte buffer.
            if (sid.externalDataType == SQLBaseType.Smallint && (String.IsNullOrEmpty(sid.fqColumnName)))
            {
                // sum aggregate, promote data
                promoted = true;
                sid.externalDataLength = 4;
            }

            if (promoted)
            {
                Log.Info(Log.Facility.DRIVER, String.Format("Promoting aggregate column type to prevent possible overflow. Before type = {0}, length = {1}; New type = {2}, length = {3}", oldSid.externalDataType, oldSid.externalDataLength, sid.externalDataType, sid.externalDataLength));
            }
        }
    }
}
