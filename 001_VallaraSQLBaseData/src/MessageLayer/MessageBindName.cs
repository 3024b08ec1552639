/*
 * Identifies a bind variable by name bytes or by number and writes it to an output stream.
 */
namespace Vallara.SQLBase.Data.MessageLayer
{
    interface MessageBindName : SQLBaseMessageWritable
    {
        byte BindByNumberFlag { get; set; }
        byte[] Name { get; set; }

        short UnsignedLengthOrNumber { get; set; }
        /// <summary>
        /// Set-only, so it cannot be read back through this interface.
        /// </summary>
        byte ProgramDataType { set; }
        void writeThis(SQLBaseMessageOutputStream mos);
    }
}
