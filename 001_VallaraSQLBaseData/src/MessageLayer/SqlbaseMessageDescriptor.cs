/*
 * Holds a message descriptor read from a SQLBase message input stream. It reads a 16-bit type
 * code, then two more bytes that are read and dropped.
 */
using System;
using System.Runtime.CompilerServices;

namespace Vallara.SQLBase.Data.MessageLayer
{
    internal class SQLBaseMessageDescriptor : SQLBaseMessageReadable
    {
    	internal System.Int16 msdtyp;
    	internal byte[] msdfil;

    	public virtual short UnsignedMessageType
    	{
    		get
    		{
    			return (System.Int16) (msdtyp & 0xffff);
    		}
    		
    	}
    	public SQLBaseMessageDescriptor()
    	{
    		msdfil = new byte[2];
    	}
    	public virtual void  readThis(SQLBaseMessageInputStream mis)
    	{
    		msdtyp = mis.readShort();
    		// Advances past two more bytes so the next read starts after the descriptor; msdfil is
    		// not filled from them.
    		mis.readUnsignedShort();
    	}

    }
}
