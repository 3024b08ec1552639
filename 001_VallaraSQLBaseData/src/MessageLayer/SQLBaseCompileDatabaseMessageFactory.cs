using System;
using Vallara.SQLBase.Data;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Factory for creating responses for a SQLBase compile sql (versioned).
    /// </summary>
    internal class SQLBaseCompileDatabaseMessageFactory
    {
        /// <summary>
        /// Get the individual compile sql response given the CDM Version.
        /// </summary>
        /// <param name="cdmVersion">CDM Version</param>
        static public MessageCompileResponse getObject(int cdmVersion)
        {

            MessageCompileResponse returnValue;

            // actual mli numbers being mapped here (not cdm versions), if you are given a CDM Version,
            //  you have to subtract arbitrary 1 to get the mli
            switch (cdmVersion)
            {
                // Versions 0 to 4 use the 18-byte cursor name layout.
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                    returnValue = new SQLBaseCompileDatabaseMessageMLI4();
                    break;
                // Versions 5 and 6 use the 36-byte cursor name layout.
                case 5:
                case 6:
                    returnValue = new SQLBaseCompileDatabaseMessageMLI6();
                    break;
                // Every other value, including negative ones, uses the 144-byte MLI8 layout.
                case 7:
                case 8:
                default:
                    returnValue = new SQLBaseCompileDatabaseMessageMLI8();
                    break;
            }

            return returnValue;
        }
    }
}
