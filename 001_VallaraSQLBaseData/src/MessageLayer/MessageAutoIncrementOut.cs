namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that need to be returned from auto increment message.
    /// </summary>
    struct MessageAutoIncrementOut
    {
        /// <summary>
        /// All four fields default to zero in a new struct value.
        /// </summary>
        public int errorCode;
        public int seed;
        public int step;
        public int next;
    }
}
