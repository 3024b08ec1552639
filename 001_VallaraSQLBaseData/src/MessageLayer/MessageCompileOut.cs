using System.Collections.Generic;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Specifies the values that have to be returned from Compile.
    /// </summary>
    struct MessageCompileOut
    {
        /// <summary>
        /// A default value leaves selectItemDescriptors and errorTokens null, so check them before
        /// use.
        /// </summary>
        public int errorCode;
        public int errorPosition;
        public MessageCompileResponse messageCompile;
        public List<SelectItemDescriptor> selectItemDescriptors;
        public string[] errorTokens;
    }
}
