using System;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Factory for message bind name objects
    /// </summary>
    internal class MessageBindNameFactory
    {
        /// <summary>
        ///     getObject
        /// </summary>
        /// <param name = "cdmVersion">int</param>
        /// <returns>MessageBindName</returns>
        static public MessageBindName getObject(int cdmVersion)
        {

            MessageBindName returnValue;

            // actual mli numbers being mapped here (not cdm versions), if you are given a CDM Version,
            //  you have to subtract arbitrary 1 to get the mli
            switch (cdmVersion)
            {
                // Versions 0 to 6 get the layout with a one-byte length and a two-byte filler.
                // Every other value, including negative or unknown versions, falls through to the
                // MLI8 layout.
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    returnValue = new MessageBindNameMLI6();
                    break;
                case 7:
                case 8:
                default:
                    // 7, 8 and anything higher share the layout with a two-byte length followed by
                    // a program data type byte.
                    returnValue = new MessageBindNameMLI8();
                    break;
            }

            return returnValue;
        }
    }
}
