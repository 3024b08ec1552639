namespace Vallara.SQLBase.Data.MessageLayer {
    
    
    /// <summary>
    /// Message Isolation Level Response.
    /// </summary>
    internal class MessageIsolationLevelResponse : SQLBaseMessageReadable {
        
        /// <summary>
        /// The number of rows.
        /// </summary>
        internal int ermrow;
        
        /// <summary>
        /// Number of Rows.
        /// </summary>
        /// Returns: Number of Rows.
        public virtual int UnsignedNumberOfRow {
            get {
                // Masking with -1 keeps all 32 bits, so the value is the same signed int, despite
                // the name.
                return (this.ermrow & -1);
            }
        }
        
        /// <summary>
        /// Public constructor.
        /// </summary>
        public MessageIsolationLevelResponse() {
            this.ermrow = 0;
        }
        
        /// <summary>
        /// Read this input stream and fill with necessary data.
        /// </summary>
        /// <param name="mis">The SQLBaseMessageInputStream needed to be read.</param>
        public virtual void readThis(SQLBaseMessageInputStream mis) {
            // Reads a single 4-byte integer; the row count is the whole body this reader consumes.
            this.ermrow = mis.readInt();
        }
    }
}
