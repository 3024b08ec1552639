namespace Vallara.SQLBase.Data.MessageLayer {
    
    
    /// <summary>
    /// MessageGetServerInformationResponse.
    /// </summary>
    internal class MessageGetServerInformationResponse : SQLBaseMessageReadable {
        
        /// <summary>
        /// The total length of messages.
        /// </summary>
        public ushort Messagelength {
            // Comes from the response header length, read by readThis; before that call it is the
            // default of a new header.
            get {
                return header.hdrlen;
            }
        }

        /// <summary>
        /// The response header.
        /// </summary>
        private hdrdefx header = new hdrdefx();

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MessageGetServerInformationResponse() {
        }
        
        /// <summary>
        /// To read the server response.
        /// </summary>
        /// <param name="mis">The response input stream.</param>
        public virtual void readThis(SQLBaseMessageInputStream mis) {
            mis.readObject(header);
        }
    }
}
