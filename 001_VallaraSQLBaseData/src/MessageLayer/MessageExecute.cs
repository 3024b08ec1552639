/*
 * Runs a compiled statement on the server and collects its result. MessageCommandExecute.Send
 * holds the sender's lock while it writes a header with function code 4, the current-of-cursor
 * short with two zero bytes, and the name, descriptor and value of each bind variable that is not
 * a long bind. GetResponse then reads the response header and, on success, a description whose
 * type decides whether a row count and prefetched row bytes follow. BindVariable and
 * MessageExecuteIn only carry data into this exchange.
 */
using System;
using Vallara.SQLBase.Data.Enums;
using System.Collections.Generic;

namespace Vallara.SQLBase.Data.MessageLayer
{
    internal class BindVariable
    {
        #region Fields (4) 

        private MessageBindName _bindName;
        private MessageBindData _bindData;
        private byte[] _value;
        /// <summary>
        /// Long binds are skipped by AddBindData, so their data is not part of the execute message.
        /// </summary>
        private bool _longBind;
        #endregion Fields 

        #region Properties (4) 

        public MessageBindName BindName
        {
            get { return _bindName; }
            set { _bindName = value; }
        }

        public bool IsLongBind
        {
            get { return _longBind; }
            set { _longBind = value; }
        }

        public MessageBindData BindData
        {
            get { return _bindData; }
            set { _bindData = value; }
        }

        public byte[] Value
        {
            get { return _value; }
            set { _value = value; }
        }
        #endregion Properties 
    }

    internal class MessageExecuteIn : MessageInput
    {
        #region Fields (3) 

        public short currentOfCursor;
        /// <summary>
        /// Must be non-null because AddBindData reads its Count; an empty list sends no bind data.
        /// </summary>
        public List<BindVariable> bindVariables;
        public MessageCompileOut compileOutput;
        #endregion Fields 
    }

    internal class MessageCommandExecute : DatabaseMessage
    {
        #region Fields (3) 

        internal MessageExecuteIn _inputParams;
        internal MessageExecuteOut _outputParams;

        private MessageSender _sender;

        #endregion Fields 

        #region Constructors (2) 

        public MessageCommandExecute() : base() { }

        public MessageCommandExecute(MessageSender sender)
        {
            _sender = sender;
        }

        #endregion Constructors 

        #region Methods (9) 

        // Public Methods (1) 

        public MessageExecuteOut Send(MessageExecuteIn inputParams)
        {
            this._inputParams = inputParams;
            _outputParams = new MessageExecuteOut();
            try
            {
                _sender.getLock();
                MessageHeader header = SetupHeader();

                SQLBaseMessageOutputStream output = new SQLBaseMessageOutputStream(_sender);
                output.writeObject(header);
                // These four bytes match the MessageExecute layout: the cursor short and two zero
                // filler bytes.
                output.writeShort(_inputParams.currentOfCursor);
                output.writeByte(0);
                output.writeByte(0);
                AddBindData(ref output);
                output.sendToServer();
                GetResponse();
            }
            finally
            {
                _sender.releaseLock();
            }
            return _outputParams;
        }

        // Private Methods (5) 

        private void AddBindData(ref SQLBaseMessageOutputStream mos)
        {
            for (int i = 0; i < _inputParams.bindVariables.Count; i++)
            {
                BindVariable bv = _inputParams.bindVariables[i];

                if (!bv.IsLongBind)
                {
                    mos.writeObject(bv.BindName);
                    mos.writeObject(bv.BindData);
                    if (bv.Value != null)
                    {
                        mos.writeBytes(bv.Value);
                    }
                }
            }
        }

        private MessageHeader SetupHeader()
        {
            MessageHeader header = new MessageHeader();
            _inputParams.SetupHeader(header);
            header.CheckSum = 0;
            header.Flag = 1;
            header.FuncCode = 4;
            return header;
        }

        private int GetResponse()
        {
            SQLBaseResponseMessage respMsg = new SQLBaseResponseMessage();
            MessageDescription respDesc = new MessageDescription();
            MessageExecuteResponse respExec = new MessageExecuteResponse();
            byte[] bytes = _sender.ReadResponse();

            SQLBaseMessageInputStream mis = new SQLBaseMessageInputStream(bytes);
            mis.readObject(respMsg);

            _outputParams.errorCode = respMsg.ErrorCode;
            _outputParams.errorPosition = respMsg.UnsignedErrorPosition;
            // rowsAffected starts at 0 and is replaced only when a select description with a row
            // count follows.
            _outputParams.rowsAffected = 0;
            _outputParams.errorTokens = respMsg.ResponseBufferTokens;

            if (_outputParams.errorCode == 0)
            {
                mis.readObject(respDesc);
                if (respDesc.MessageType == 5) // DESC_descriptionTail
                {
                    // The exception leaves Send through its finally block, so the lock is still
                    // released.
                    throw new NotImplementedException("Late describe not implemented");
                }
                else if (respDesc.MessageType == 9) //DESC_select
                {
                    // For type 9 the row count is read and then any prefetched rows; any other
                    // type leaves rowsAffected at 0 and stops parsing.
                    mis.readObject(respExec);
                    _outputParams.rowsAffected = respExec.ermrow;

                    if (RowsWerePrefetched(mis))
                    {
                        ProcessPrefetchedRows(bytes, respMsg, mis);
                    }
                }
            }

            return _outputParams.errorCode;
        }

        /// <summary>
        /// Copies from the current stream position up to the response's byte_count; e.g. byte_count
        /// 200 with the stream at 40 copies 160 bytes. This relies on RowsWerePrefetched having
        /// already consumed the description in front of the rows.
        /// </summary>
        private void ProcessPrefetchedRows(byte[] response, SQLBaseResponseMessage rsm, SQLBaseMessageInputStream mis)
        {
            int offset = (int)mis.Position;
            int prefetchedRowLength = rsm.byte_count - offset;
            _outputParams.prefetchedRows = new byte[prefetchedRowLength];
            Array.Copy(response, offset, _outputParams.prefetchedRows, 0, prefetchedRowLength);
        }

        /// <summary>
        /// Needs at least 4 unread bytes for a description, otherwise no rows are assumed. The
        /// description is read even when its type is not 12, so the stream moves past it either
        /// way.
        /// </summary>
        private bool RowsWerePrefetched(SQLBaseMessageInputStream mis)
        {
            if (mis.available() < 4)
                return false;

            MessageDescription desc = new MessageDescription();
            mis.readObject(desc);

            return desc.MessageType == 12;
        }

        #endregion Methods 
    }
}
