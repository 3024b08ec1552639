/*
 * Prints a hex dump of a byte range to the console, 16 bytes per row. Display writes each full row
 * as a label R<n>, then the bytes as two-digit hex in two groups of eight, then the same bytes as
 * characters in quotes. A last row holds the remaining size % 16 bytes, padded with spaces.
 * toHexString splits a byte into its two nibbles and maps each through toHexDigit. Bytes from
 * offset to offset+size-1 are read, so that range must lie within byteBuf.
 */
using System;
using Vallara.SQLBase.Data;
using System.Text;

using Vallara.SQLBase.Data.MessageLayer;



namespace Vallara.SQLBase.Data.MessageLayer
{
    internal class SQLBaseMessageDump
    {
    	/// <summary>
    	/// For size 20, row R0 shows bytes 0–15, then R1 shows bytes 16–19 and twelve blank slots.
    	/// For size 32, the last row R2 holds only padding and empty quotes.
    	/// </summary>
    	public static void  Display(byte[] byteBuf, int offset, int size)
    	{
    		byte val;
    		char ichar;
    		int i,j;
    		for (j = 0; j < (size / 16);j++)
    		{
    			if (j >= size)
    				break;
    			System.Console.Out.Write("R" + j + ":\t");
    			for (i = 0; i < 16;i++)
    			{
    				if ((j * 16) + i >= size)
    					break;
    				if (i == 8)
    					System.Console.Out.Write("- ");
    				val = byteBuf[offset + (j * 16) + i];
    				// Bytes below 10 are written as '0' plus the decimal digit, so 7 gives "07",
    				// which matches its hex form.
    				if ((val < 10) && ((val & 0xF0) == 0))
    					System.Console.Out.Write("0" + (int) val + " ");
    				else
    					System.Console.Out.Write(toHexString(val) + " ");
    				
    			}
    			
    			System.Console.Out.Write("\t\"");
    			for (i = 0; i < 16;i++)
    			{
    				ichar = (char) byteBuf[offset + (j * 16) + i];
    				if ((ichar == '\n') || (ichar == '\r'))
    					ichar = (char) 1;
    				System.Console.Out.Write(ichar);
    			}
    			
    			System.Console.Out.Write("\"");
    			System.Console.Out.WriteLine("");
    		}
    		
    		System.Console.Out.Write("R" + (size / 16) + ":\t");
    		for (i = 0; i < 16;i++)
    		{
    			// Slots past the end print three spaces, the width of one hex byte and its
    			// separator, so the quoted column still lines up.
    			if (((size / 16) * 16) + i >= size)
    				System.Console.Out.Write("   ");
    			else
    			{
    				if (i == 8)
    					System.Console.Out.Write("- ");
    				val = byteBuf[offset + ((size / 16) * 16) + i];
    				if ((val < 10) && ((val & 0xF0) == 0))
    					System.Console.Out.Write("0" + (int) val + " ");
    				else
    					System.Console.Out.Write(toHexString(val) + " ");
    			}
    		}
    		
    		System.Console.Out.Write("\t\"");
    		for (i = 0; i < 16;i++)
    		{
    			if (((size / 16) * 16) + i >= size)
    				break;
    			ichar = (char) byteBuf[offset + ((size / 16) * 16) + i];
    			if ((ichar == '\n') || (ichar == '\r'))
    				ichar = (char) 1;
    			System.Console.Out.Write(ichar);
    		}
    		
    		System.Console.Out.Write("\"");
    		System.Console.Out.WriteLine("");
    	}
    	
    	/// <summary>
    	/// Maps 0 to 15 to an upper-case hex digit; 0 to 9 become '0' to '9' by adding the value to
    	/// the code of '0'.
    	/// </summary>
    	public static char toHexDigit(byte b)
    	{
    		char digit;
    		
    		switch (b)
    		{
    			
    			case 10:  digit = 'A'; break;
    			
    			
    			case 11:  digit = 'B'; break;
    			
    			
    			case 12:  digit = 'C'; break;
    			
    			
    			case 13:  digit = 'D'; break;
    			
    			
    			case 14:  digit = 'E'; break;
    			
    			
    			case 15:  digit = 'F'; break;
    			
    			
    			default: 
    				if (b == 0)
    					digit = '0';
    				else
    					digit = (char) (((int) '0') + b); break;
    			
    		}
    		return digit;
    	}
    	
    	
    	public static System.String toHexString(byte b)
    	{
    		// For 0xAF (175), high is 175 shifted right by 4, which is 10 and gives 'A'; low is 15
    		// and gives 'F'; the result is "AF".
    		byte high = (byte) ((SupportClass.URShift((int) b, 4)) & 0xF);
    		byte low = (byte) (b & 0xF);
    		
    		System.Text.StringBuilder builder = new System.Text.StringBuilder();
    		
    		builder.Append(toHexDigit(high));
    		builder.Append(toHexDigit(low));
    		
    		return builder.ToString();
    	}
    }
}
