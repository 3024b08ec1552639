using System;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// SQLBase Message Layer compile select info object factory
    /// A description of the message class stored here can be found within the SQLBase Network Design
    /// document.
    /// </summary>
    internal class MessageCompileSelectInfoFactory
    {
        /// <summary>
        /// getObject
        /// </summary>
        /// <param name="cdmVersion">int</param>
        /// <returns>MessageCompileSelectInfo</returns>
        static public MessageCompileSelectInfo getObject(int cdmVersion)
        {
            MessageCompileSelectInfo returnValue;

            // actual mli numbers being mapped here (not cdm versions), if you are given a CDM Version,
            //  you have to subtract arbitrary 1 to get the mli
            switch (cdmVersion)
            {
                // Versions 0 to 6 use one-byte sizes and lengths in each record.
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    returnValue = new MessageCompileSelectInfoMLI6();
                    break;
                // 7, 8 and any unknown value use 16-bit sizes and lengths.
                case 7:
                case 8:
                default:
                    returnValue = new MessageCompileSelectInfoMLI8();
                    break;
            }

            return returnValue;
        }
    }
}
