using System;
using Vallara.SQLBase.Data.Enums;
using Vallara.SQLBase.Data.Interfaces;
using Vallara.SQLBase.Data.MessageLayer;

namespace Vallara.SQLBase.Data.Structures {
	/// <summary>Structure to hold all of the lock information for the database</summary>
	public struct LockInformation : IServerInformation {
		private lckdefx lckdefx;

		/// <summary>Creates new lock information</summary>
		/// <param name="lckdefx">The lckdef data block to get the information from</param>
		internal LockInformation(lckdefx lckdefx) {
			this.lckdefx = lckdefx;
			// The database name is cut at the first zero byte; if there is none, the index is -1
			// and GetString throws.
			Int32 index = Array.IndexOf(this.lckdefx.lckdbs, (Byte)0);
			Database = DataConverter.Encoding.Default.GetString(this.lckdefx.lckdbs, 0, index);
		}
		
		#region Properties
		/// <summary>Determines if this structure has extended information</summary>
		public Boolean HasExtended { get { return true; } }

		/// <summary>The name of the database being locked</summary>
		public String Database { get; private set; }
		/// <summary>Server Process numbers of the process that owns the lock</summary>
		public Byte ProcessNumber { get { return lckdefx.lckpnm; } }
		/// <summary>File page part of the low item that is locked, 0 indicates a database lock</summary>
		public UInt16 LowPage { get { return lckdefx.lcklpg; } }
		/// <summary>File page part of the high item that is locked (for DB, TB, and RL locks should equal LCKLPG). For Transaction Manager Locks this field will contain the state of the owner.</summary>
		public UInt16 HighPage { get { return lckdefx.lckhpg; } }
		/// <summary>Lock group for share locks: (LCKGRP+2) indicates global share locks count otherwise 00 (for all other item types, this field can be ignored)</summary>
		public UInt32 LockGroup { get { return lckdefx.lckgrp; } }
		/// <summary>The mode of the lock</summary>
		public LockMode LockMode { get { return (LockMode)lckdefx.lckmod; } }
		/// <summary>Lock use count for request lock</summary>
		public Byte UseCount { get { return lckdefx.lckuse; } }
		#endregion Properties
	}
}
