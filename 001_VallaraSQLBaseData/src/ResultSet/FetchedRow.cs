/*
 * Decodes rows from a fetch reply buffer. FetchedRowArray owns the input stream over the buffer
 * and reads its header first. Each FetchNextRow then reads a row flag, a 20-byte row id and one
 * FetchedColumn per select item, all from that same stream in that order. Ordinary columns keep
 * their bytes inline, while long types keep only a descriptor until SetLongData supplies the
 * bytes. When fewer than 4 bytes remain, the array requires AddFetchedData with a new buffer
 * before it reads further. SQLBaseDataReaderEnumerator exposes a data reader as a forward-only
 * IEnumerator of value arrays.
 */
using System;
using System.Collections.Generic;
using Vallara.SQLBase.Data.MessageLayer;
using Vallara.SQLBase.Data.Enums;
using Vallara.SQLBase.Data.Structures;
using System.Collections;

namespace Vallara.SQLBase.Data.ResultSet
{
    internal class FetchedColumn
    {
        /// <summary>
        /// Raw column bytes, filled by readColumn for ordinary columns or by SetLongData for long
        /// ones. Null or empty means database null.
        /// </summary>
        internal byte [] _data;
        private Number? _number;
        private MessageFetchColumnDatabase _fcd;
        private MessageFetchLongObjectDescriptor _lod;
       
        private FetchedRowArray _rowArray;

        private bool _longDataFetched;

        /// <summary>
        /// The factory picks the column descriptor format for the row array's message level, so
        /// every column in the array is read with the same layout.
        /// </summary>
        internal FetchedColumn(FetchedRowArray rowArray)
        {
            _rowArray = rowArray;

            _fcd = MessageFetchColumnDatabaseFactory.getObject(_rowArray.MessageLevel);
            _lod = new MessageFetchLongObjectDescriptor();

            _longDataFetched = false;
        }

        internal void readColumn()
        {
            // Reads the descriptor and then the column's payload from the shared stream, leaving
            // it positioned at the next column. Long types with nonzero length carry only a
            // long-object descriptor, so _data stays null until SetLongData.
            _fcd.readThis(_rowArray.Mis);
            if ((_fcd.UnsignedDataLength > 0) &&
                ((_fcd.UnsignedDataType == SQLBaseDbType.LongVarchar)
                 || (_fcd.UnsignedDataType == SQLBaseDbType.LongBinary)
                 || (_fcd.UnsignedDataType == SQLBaseDbType.LongNationalCharacter)))
            {
                // There may be a raw id in the row section between the fcd
                // and the lod.  For those messages, we can simply bail out
                // of the fetch before reading lod
                if (_rowArray.Mis.available() >= 12)
                {
                    _lod.readThis(_rowArray.Mis);
                }
                else
                {
                    // Without the 12 bytes a descriptor needs, its page and size fields are zeroed
                    // instead of being read.
                    _lod.lodfpg = 0;
                    _lod.lodlpg = 0;
                    _lod.lodsiz = 0;
                }
            }
            else
            {
                _data = new byte[_fcd.UnsignedDataLength];
                _rowArray.Mis.readBytes(_data, _fcd.UnsignedDataLength, 0);
            }
        } // readColumn()

        public bool LongDataHasBeenFetched
        {
            get { return _longDataFetched; }
        }

        public UInt32 LongDataSize
        {
            get { return _lod.UnsignedDataLength; }
        }

        public void SetLongData(byte[] data)
        {
            _data = data;
            _longDataFetched = true;
        }


        internal bool IsDBNull()
        {
            return (_data == null || _data.Length == 0);
        }

        public Number DataAsNumber
        {
            get
            {
                // The value is parsed once and cached. For a database null nothing is cached, and
                // reading Value from the empty Nullable throws InvalidOperationException.
                if (!_number.HasValue && !IsDBNull())
                {
                    _number = new Number(_data);
                }
                return _number.Value;
            }
        }

        public override String ToString()
        {
            if (IsDBNull())
            {
                return null;
            }
            else
            {
                DataConverter DC = new DataConverter();
                return DC.getString(_data.Length, _fcd.UnsignedDataType, _data);
            }
        }
    }

    /// <summary>
    /// Row.  Exists to support one or more columns of data.
    /// </summary>
    internal class FetchedRow
    {
        private FetchedColumn[] _cols;
        internal int ColumnCount
        {
            get 
            { 
                if (_cols == null)
                {
                    return 0;
                }
                return _cols.Length;
            }
        }

        internal FetchedColumn Column(int i)
        {
            return _cols[i];
        }
        /// <summary>
        /// Fixed 20-byte row id, read from the stream before the columns.
        /// </summary>
        internal byte [] _rowIdBytes = new byte[20];

        private FetchedRowArray _rowArray;

        internal FetchedRow(FetchedRowArray rowArray)
        {
            _rowArray = rowArray;
            _cols = new FetchedColumn[_rowArray.NumberSelectItems];
        }

        internal void ReadRowId()
        {
            _rowArray.Mis.readBytes(_rowIdBytes, _rowIdBytes.Length, 0);
        }

        internal void ReadRowData()
        {
            // Columns must be read in select-list order, since each one consumes its bytes from
            // the shared stream.
            for (int i = 0; i < _rowArray.NumberSelectItems; i++)
            {
                FetchedColumn fc = new FetchedColumn(_rowArray);
                fc.readColumn();
                _cols[i] = fc;
            }
        }
    }

    internal class FetchedRowArray : IDisposable
    {
        enum FetchState { Fetching, ServerFetchNeeded, Eof };

        private FetchState _state;

        private byte[] _rawData;

        private SQLBaseMessageInputStream _mis;
        private MessageFetchDatabase _fda;
        private int _messageLevel;

        private int _numberSelectItems;

        private VersionHelper _versionHelper;

        /// <summary>
        /// The row count starts at zero; a null rowData leaves the array in the state that requires
        /// a server fetch.
        /// </summary>
        public FetchedRowArray(byte[] rowData, int messageLevel, int numberSelectItems, VersionHelper versionHelper)
        {
            _numberSelectItems = numberSelectItems;
            _messageLevel = messageLevel;
            initData(rowData);
            _row = null;
            _rowCount = 0;

            _versionHelper = versionHelper;
        }

        internal bool HasRows()
        {
            if (_rawData != null)
            {
                return true;
            }

            return _rowCount > 0;
        }

        /// <summary>
        /// Replaces the buffer and opens a stream over it, reading the fetch header so the stream
        /// sits at the first row flag. The row count is not reset, so CurrentRowIndex keeps
        /// counting across buffers.
        /// </summary>
        internal void initData(byte[] rowData)
        {
            _rawData = rowData;
            if (rowData != null)
            {
                _state = FetchState.Fetching;
                _mis = new SQLBaseMessageInputStream(rowData);
                _fda = MessageFetchDatabaseFactory.getObject(_messageLevel);
                _mis.readObject(_fda);
            }
            else
            {
                _state = FetchState.ServerFetchNeeded;
            }
        }

        public void AddFetchedData(byte[] rowData)
        {
            initData(rowData);
        }


        private FetchedRow _row;
        private int _rowCount;
        public int CurrentRowIndex
        {
            get
            {
                // This is -1 until the first row is read.
                return _rowCount - 1;
            }
        }

        public bool FetchNeeded
        {
            get
            {
                return (_state == FetchState.ServerFetchNeeded);
            }
        }

        public FetchedRow FetchNextRow()
        {
            // With no buffer at all the method returns null rather than throwing, even though
            // FetchNeeded is then true.
            if (_rawData == null)
            {
                return null;
            }
            
            if (FetchNeeded)
            {
                throw new InvalidOperationException("Call to FetchRowArray made with server fetch needed.  Solution:  Send a fetch message and call AddFetchedData with returned buffer positioned on FDA (i.e., start of fetch data)");
            }

            // Each row is a flag, then the 20-byte row id, then the columns. An end-of-fetch flag
            // stops the read before the row id.
            ReadEOF();
            if (_state == FetchState.Eof)
            {
                return null;
            }
            FetchedRow row = new FetchedRow(this);
            ReadRowId(ref row);

            ReadRowData(ref row);

            _row = row;

            _rowCount++;

            // the fourth byte is a flag (of which only the server's view is complete due to commit and
            // query (end of fetch) possibilities. We will simply look for the presence of at least
            // 4 more bytes in the buffer to indicate we don't need to go back to the server.
            if (((_rawData.Length - _mis.Position) < 4) && (_state == FetchState.Fetching))
            {
                _state = FetchState.ServerFetchNeeded;
            }
            return row;
        }

        private void ReadRowId(ref FetchedRow row)
        {
            row.ReadRowId();
        }

        private void ReadRowData(ref FetchedRow row)
        {
            row.ReadRowData();
        }


        private void ReadEOF()
        {
            MessageRowFlag mrf = new MessageRowFlag();

            _mis.readObject(mrf);
            if (mrf.EndOfFetch != 0)
            {
                _state = FetchState.Eof;
            }
        }

        internal VersionHelper Version
        {
            get
            {
                return _versionHelper;
            }
        }

        internal int NumberSelectItems
        {
            get { return _numberSelectItems; }
        }

        internal int MessageLevel
        {
            get { return _messageLevel; }
        }

        internal SQLBaseMessageInputStream Mis
        {
            get { return _mis; }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_mis != null)
                {
                    _mis.Dispose();
                    _mis = null;
                }
            }
        }
        #endregion
    }

	/// <summary>
	/// Implements the IEnumerator interface which in turn 
	/// provides COM+ components (like DataGrid) the ability to 
	/// support forward-only, read-only binding
	/// </summary>
	internal class SQLBaseDataReaderEnumerator : IEnumerator
	{

		private SQLBaseDataReader m_reader;

		internal SQLBaseDataReaderEnumerator(SQLBaseDataReader reader)
		{
			m_reader = reader;
		}

        public object Current
        {
            get
            {
                // Each access builds a new array of FieldCount values from the reader's current
                // row.
                object[] values = new object[m_reader.FieldCount];
                m_reader.GetValues(values);

                return values;
            }
        }

        public bool MoveNext()
        {
            return m_reader.Read();
        }

        public void Reset()
        {
            m_reader.Reset();
        }
	}
}
