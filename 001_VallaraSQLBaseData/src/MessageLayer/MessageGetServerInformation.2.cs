namespace Vallara.SQLBase.Data.MessageLayer {
    
    
    /// <summary>
    /// MessageGetServerInformation.
    /// </summary>
    internal class MessageGetServerInformation : SQLBaseMessageWritable {
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        public MessageGetServerInformation() {
        }
        
        /// <summary>
        /// Writes the message to the stream.
        /// </summary>
        /// <param name="mos">The <see cref="SQLBaseMessageOutputStream"/>.</param>
        public virtual void writeThis(SQLBaseMessageOutputStream mos) {
        }
    }
}
