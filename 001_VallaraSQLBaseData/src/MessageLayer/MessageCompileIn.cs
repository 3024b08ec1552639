namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Input values for the compile message
    /// </summary>
    internal class MessageCompileIn : MessageInput
    {
        /// <summary>
        /// Selects the layout used to parse the compile response and each select info record,
        /// through the factories.
        /// </summary>
        public int serverMessageVersion;
        public bool retrieve;
        /// <summary>
        /// The SQL text is already encoded. Its byte length, not its character count, is what goes
        /// into the header.
        /// </summary>
        public byte[] sqlCommandAsBytes;
        public bool execute;
    }
}
