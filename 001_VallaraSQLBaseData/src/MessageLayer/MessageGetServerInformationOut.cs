using System.Collections.Generic;
using System.Linq;
using Vallara.SQLBase.Data.Interfaces;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that need to be returned from GetServerInformation message.
    /// </summary>
    struct MessageGetServerInformationOut
    {
        public int errorCode;
        /// <summary>
        /// A default value leaves the list null; totalElements is held in a separate field.
        /// </summary>
        public IList<IServerInformation> informationList;
        public ushort totalElements;
    }
}
