/*
 * Groups the compiled select information with a column header and column label for one select
 * item. All three are write-only through setters, and the parameterless constructor leaves all
 * three null.
 */
using Text = System.Text;
namespace Vallara.SQLBase.Data.MessageLayer
{

    internal class SQLBaseSelectDescriptor
    {
        private MessageCompileSelectInfo csi;
        private Text.StringBuilder columnHeader;
        private Text.StringBuilder columnLabel;
        public MessageCompileSelectInfo CSI
        {
            set
            {
                csi = value;
            }
        }
        public Text.StringBuilder ColumnHeader
        {
            set
            {
                columnHeader = value;
            }
        }
        public Text.StringBuilder ColumnLabel
        {
            set
            {
                columnLabel = value;
            }
        }

        /// <summary>
        /// Assigns through the setters, so the StringBuilder instances passed in are stored by
        /// reference and later changes to them are visible here.
        /// </summary>
        public SQLBaseSelectDescriptor(MessageCompileSelectInfo compileSelInfo, Text.StringBuilder columnHdr, Text.StringBuilder columnLbl)
        {
            CSI = compileSelInfo;
            ColumnHeader = columnHdr;
            ColumnLabel = columnLbl;
        }

	public SQLBaseSelectDescriptor()
	{
	}
	
    }
}
