/*
 * Abstract base for the versioned compile responses. Each subclass reads its own fields, exposes
 * them through these properties and then calls the base readThis, which sets the compile select
 * info count to 1 when the command type is execute-procedure.
 */
using System;
using System.Text;
using Vallara.SQLBase.Data;
using Vallara.SQLBase;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Base of our incoming compile response message
    /// </summary>
    internal abstract class MessageCompileBase
        : MessageCompileResponse, SQLBaseMessageReadable
    {
        public abstract StringBuilder CursorName { get; }

        public abstract byte Flags { get; }

        public abstract Int16 NumberOfBindVariable { get; }

        public abstract Int16 NumberOfCompileSelectInfo { get; protected set; }

        public abstract Int16 NumberOfIntoVariable { get; }

        public abstract Int16 NumberOfNamedBindVariable { get; }

        public abstract Int16 NumberOfSelectItem { get; }

        public abstract byte ResultCommandType { get; }

        public abstract Int16 SizeOfThisStructure { get; }

        public virtual void readThis(SQLBaseMessageInputStream mis)
        {
            if (ResultCommandType == (byte)Enums.SQLBaseCommandType.SQLCMDExecuteProc)
            {
                // Replaces the count just read, since subclasses call this last;
                // BuildSelectDescriptors then reads one select info record.
                this.NumberOfCompileSelectInfo = 1;
            }
        }
    }
}
