/*
 * Describes one bound value's type, length, flag and character set, all readable and settable, and
 * writes itself to a message output stream.
 */
using Vallara.SQLBase.Data.Enums;

namespace Vallara.SQLBase.Data.MessageLayer
{
    interface MessageBindData : SQLBaseMessageWritable
    {
        /// <summary>
        /// Every property can be read back.
        /// </summary>
        byte TypeOfData { get; set; }
        short DataLength { get; set; }

        byte Flag { get; set; }
        short BindDataCharacterset { get; set; }
        /// <summary>
        /// Same signature as the inherited member, so one public method satisfies both.
        /// </summary>
        void writeThis(SQLBaseMessageOutputStream mos);
    }
}
