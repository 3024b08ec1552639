namespace Vallara.SQLBase.Data.MessageLayer {
    
    
    /// <summary>
    /// MessageLongReadIn.
    /// </summary>
    internal class MessageLongReadIn : MessageInput {
        
        /// <summary>
        /// The server version.
        /// </summary>
        public int serverVersion;
        
        /// <summary>
        /// The column.
        /// </summary>
        public short column;
        
        /// <summary>
        /// The program data type.
        /// </summary>
        public short programDataType;
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        public MessageLongReadIn() {
        }
    }
}
