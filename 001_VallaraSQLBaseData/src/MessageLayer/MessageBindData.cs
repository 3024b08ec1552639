using Vallara.SQLBase.Data.Enums;

namespace Vallara.SQLBase.Data.MessageLayer
{
    interface MessageBindData : SQLBaseMessageWritable
    {
        /// <summary>
        /// Flag is write-only, while the other properties can also be read back.
        /// </summary>
        byte TypeOfData { get; set; }
        short DataLength { get; set; }

        byte Flag { set; }
        short BindDataCharacterset { get; set; }
        void writeThis(SQLBaseMessageOutputStream mos);
    }
}
