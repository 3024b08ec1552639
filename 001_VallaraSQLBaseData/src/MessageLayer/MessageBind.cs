using System;
using Vallara.SQLBase.Data.MessageLayer;
using System.IO;
using Vallara.SQLBase.Data;

namespace Vallara.SQLBase.Data.MessageLayer
{
	/// <summary>
	/// bind spec writer factory
	/// </summary>
	internal class MessageBindDataFactory
	{
        public MessageBindDataFactory() { }

        /// <summary>
		/// build the correct bind data writer
		/// </summary>
		/// <param name="cdmVersion"></param>
		public static MessageBindData getObject(Int32 cdmVersion /*client version*/)
		{
			// Client versions 0 to 6 use the four-byte layout. Any higher version, or a negative
			// one, uses the layout with a 16-bit length and a character set.
			switch (cdmVersion)
			{
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
				{
				    return new MessageBindDataMLI6();
				}

				default:
				{
				    return new MessageBindDataMLI8();
				}
			}
		}
	}

	/// <summary>
	/// bind spec up to MLI6
	/// </summary>
	internal class MessageBindDataMLI6 : MessageBindData, SQLBaseMessageWritable
	{
		#region fields

		internal Byte
			mbdpdt;
		internal Byte
			mbdlen;
		internal Byte
			mbdflg;
		internal Byte
			mbdfil;

		public virtual Byte TypeOfData
		{
			get
			{
				return mbdpdt;
			}

			set
			{
				mbdpdt = value;
			}
		}

		public virtual Int16 DataLength
		{
			get
			{
				// The mask gives a length from 0 to 255, and the setter keeps only the low byte,
				// so 300 is stored as 44.
				Int16 l = (Int16)((Int16)(mbdlen & 0xff));
				return l;
			}

			set
			{
				mbdlen = (Byte)value;
			}
		}

		public virtual Byte Flag
		{
			get
			{
				return mbdflg;
			}
			set
			{
				mbdflg = value;
			}
		}

		/// <summary>
		/// This layout has no character-set field; reads always give 0 and writes are ignored.
		/// </summary>
		public virtual Int16 BindDataCharacterset
		{
			get
			{
				return 0;
			}

			set
			{
			}
		}

		#endregion

		public MessageBindDataMLI6() // constructor
		{
			mbdfil = 0; // filler
		}

		/// <summary>
		/// write bind data structure
		/// </summary>
		/// <param name="mos"></param>
		public virtual void writeThis(SQLBaseMessageOutputStream mos)
		{
			try
			{
				// copy this object to the stream
				mos.writeByte(mbdpdt);
				mos.writeByte(mbdlen);
				mos.writeByte(mbdflg);
				mos.writeByte(mbdfil); // write filler
			}
			catch (IOException e)
			{
				throw new SQLBaseException(
					"SQLBaseMessageBindName.writeThis(): " +
					e.Message);
			}
		}

		public virtual void DisplayFields()
		{
		}
	}

	/// <summary>
	/// bind spec from MLI7
	/// </summary>
	internal class MessageBindDataMLI8 : MessageBindData, SQLBaseMessageWritable
	{
		#region fields

		internal Int16
			mbdlen;
		internal Byte
			mbdpdt;
		internal Byte
			mbdflg;
		internal Int16
			mbdchs;
		internal Byte[]
			mbdfil;

		public virtual Byte TypeOfData
		{
			get
			{
				return mbdpdt;
			}

			set
			{
				mbdpdt = value;
			}
		}

		public virtual Int16 DataLength
		{
			get
			{
				// The length is stored as 16 bits and is read back whole, as it is written.
				return mbdlen;
			}

			set
			{
				mbdlen = value;
			}
		}

		public virtual Byte Flag
		{
			get
			{
				return mbdflg;
			}
			set
			{
				mbdflg = value;
			}
		}

		public virtual Int16 BindDataCharacterset
		{
			get
			{
				return mbdchs;
			}

			set
			{
				mbdchs = value;
			}
		}

		#endregion

		public MessageBindDataMLI8() // constructor
		{
			mbdfil = new Byte[2]; // allocate byte array
			mbdfil[0] = 0; // filler
			mbdfil[1] = 0;
		}

		/// <summary>
		/// write bind data structure
		/// </summary>
		/// <param name="mos"></param>
		public virtual void writeThis(SQLBaseMessageOutputStream mos)
		{
			try
			{
				// copy this object to the stream
				mos.writeShort(mbdlen);
				mos.writeByte(mbdpdt);
				mos.writeByte(mbdflg);
				mos.writeShort(mbdchs);
				mos.writeBytes(mbdfil);
			}
			catch (IOException e)
			{
				throw new SQLBaseException(
					"SQLBaseMessageBindName.writeThis(): " +
					e.Message);
			}
		}

		public virtual void DisplayFields()
		{
		}
	}
}
