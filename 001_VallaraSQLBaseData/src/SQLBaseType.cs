using System.ComponentModel;

namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// Specifies the type of SQL value being sent or received from the server.
    /// </summary>
    public enum SQLBaseType
    {
        /// <summary>
        /// SQLBase INTEGER data type. 
        /// </summary>
        [Description("INTEGER")]
        Integer = 1,
        /// <summary>
        /// SQLBase SMALLINT data type.
        /// </summary>
        [Description("SMALLINT")]
        Smallint = 2,
        /// <summary>
        /// SQLBase FLOAT data type.
        /// </summary>
        [Description("FLOAT")]
        Float = 3,
        /// <summary>
        /// SQLBase CHAR data type.
        /// </summary>
        [Description("CHAR")]
        Char = 4,
        /// <summary>
        /// SQLBase VARCHAR data type.
        /// </summary>
        [Description("VARCHAR")]
        Varchar = 5,
        /// <summary>
        /// SQLBase LONGVARCHAR data type.
        /// </summary>
        [Description("LONG VARCHAR")]
        LongVarchar = 6,
        /// <summary>
        /// SQLBase DECIMAL data type.
        /// </summary>
        [Description("DECIMAL")]
        Decimal = 7,
        /// <summary>
        /// SQLBase DATE data type.
        /// </summary>
        [Description("DATE")]
        Date = 8,
        /// <summary>
        /// SQLBase TIME data type.
        /// </summary>
        [Description("TIME")]
        Time = 9,
        /// <summary>
        /// SQLBase TIMESTAMP data type.
        /// </summary>
        [Description("TIMESTAMP")]
        Timestamp = 10,
        /// <summary>
        /// SQLBase MONEY data type.
        /// </summary>
        Money = 11,
        /// <summary>
        /// SQLBase DOUBLE data type.
        /// </summary>
        [Description("DOUBLE")]
        Double = 12,
        /// <summary>
        /// SQLBase GRAPHIC data type.
        /// </summary>
        Graphic = 13,
        /// <summary>
        /// SQLBase VARGRAPHIC data type.
        /// </summary>
        Vargraphic = 14,
        /// <summary>
        /// SQLBase LONGVARGRAPHIC data type.
        /// </summary>
        Longvargraphic = 15,
        /// <summary>
        /// SQLBase BINARY data type.
        /// </summary>
        Binary = 16,
        /// <summary>
        /// SQLBase VARBINARY data type.
        /// </summary>
        Varbinary = 17,
        /// <summary>
        /// SQLBase LONGVARBINARY data type.
        /// </summary>
        [Description("LONG VARBINARY")]
        LongVarbinary = 18,
        /// <summary>
        /// SQLBase BOOLEAN data type.
        /// </summary>
        Boolean = 19,
        /// <summary>
        /// SQLBase CHARMORE254 data type.
        /// </summary>
        Charmore254 = 20,
        /// <summary>
        /// SQLBase VARCHARMORE254 data type.
        /// </summary>
        Varcharmore254 = 21,
        /// <summary>
        /// SQLBase NCHAR data type.
        /// </summary>
        [Description("NCHAR")]
        NChar = 22,
        /// <summary>
        /// SQLBase NVARCHAR data type.
        /// </summary>
        [Description("NVARCHAR")]
        NVarchar = 23,
        /// <summary>
        /// SQLBase LONG NATIONAL VARCHAR data type.
        /// </summary>
        [Description("LONG NVARCHAR")]
        LongNVarchar = 24
    }
}
