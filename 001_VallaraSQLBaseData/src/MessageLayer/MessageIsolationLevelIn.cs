namespace Vallara.SQLBase.Data.MessageLayer {
    
    
    /// <summary>
    /// Message Isolation Level Input.
    /// </summary>
    internal class MessageIsolationLevelIn : MessageInput {
        
        /// <summary>
        /// The isolation level.
        /// </summary>
        public string isolationLevel;
        
        /// <summary>
        /// Public constructor.
        /// </summary>
        public MessageIsolationLevelIn() {
        }
    }
}
