using System;
using System.Collections.Generic;
using Vallara.SQLBase.Data.MessageLayer;
using Vallara.SQLBase.Data.Interfaces;

namespace Vallara.SQLBase.Data.Structures {
	/// <summary>Structure to hold all of the database information for the database</summary>
	public struct DatabaseInformation : IServerInformation {
		private dbsdefx dbsdefx;
		private dbsdefxi dbsdefxi;
		private String[] protocols;

		/// <summary>Creates new database information</summary>
		/// <param name="dbsdefx">The dbsdef data block to get the information from</param>
		/// <param name="dbsdefxi">The dbsdefi data block to get the information from</param>
		internal DatabaseInformation(dbsdefx dbsdefx, dbsdefxi dbsdefxi) {
			this.dbsdefx = dbsdefx;
			this.dbsdefxi = dbsdefxi;
			// A buffer with no zero byte gives an index of -1, and GetString then throws.
			Int32 index = Array.IndexOf(this.dbsdefx.dbsfnm, (Byte)0);
			Filename = DataConverter.Encoding.Default.GetString(this.dbsdefx.dbsfnm, 0, index);
			if(dbsdefxi != null) {
				List<String> temp = new List<String>();
				// Each protocol name slot is its own zero-terminated buffer. Empty names are
				// dropped, so Protocols can hold fewer entries than there are slots.
				for(int i=0;i<dbsdefxi.dbspnm.Length;i++) {
					index = Array.IndexOf(dbsdefxi.dbspnm[i], (Byte)0);
					String pnm = DataConverter.Encoding.Default.GetString(dbsdefxi.dbspnm[i], 0, index);
					if(!String.IsNullOrEmpty(pnm)) {
						temp.Add(pnm);
					}
				}
				protocols = temp.ToArray();
			} else {
				// Protocols is never null; it is empty when there is no extended block.
				protocols =new String[0];
			}
		}

		#region Properties
		/// <summary>Determines if this structure has extended information</summary>
		public Boolean HasExtended { get { return dbsdefxi != null; } }

		/// <summary>The file size in pages of the database before image file. If the file size is 0 and the database is online, then the other application files are not in use.</summary>
		[Obsolete("This is no longer functional on modern servers. Only present for compatibility.")]
		public UInt32 BeforeImageFileSizeInPages { get { return dbsdefx.dbsbfs; } }
		/// <summary>The last file page used to write before images of all other locked user processes. This field is 0 if there are no before images written.</summary>
		[Obsolete("This is no longer functional on modern servers. Only present for compatibility.")]
		public UInt32 BeforeImageWritePage { get { return dbsdefx.dbsbwp; } }
		/// <summary>Database file size in pages. If 0 and the database is online, then there are presently no other application files in use.</summary>
		public UInt32 FileSizeInPages { get { return dbsdefx.dbsdfs; } }
		/// <summary>The first file page read by a locked user on this database. This page is 0 if no other user is presently locked.</summary>
		[Obsolete("This is no longer functional on modern servers. Only present for compatibility.")]
		public UInt32 FirstReaderPage { get { return dbsdefx.dbsfrp; } }
		/// <summary>The first file page upgraded to update status by a locked user. This field is 0 if presently no other users are locked into the database.</summary>
		[Obsolete("This is no longer functional on modern servers. Only present for compatibility.")]
		public UInt32 FirstUpdaterPage { get { return dbsdefx.dbsfup; } }
		/// <summary>The last file page used to store changes to tables in the database.</summary>
		public UInt32 LastPageAllocated { get { return dbsdefx.dbslpa; } }
		/// <summary>The first file page to be used in the future by the Server for database log pages. Only used by Log Management Disk Storage.</summary>
		[Obsolete("This is no longer functional on modern servers. Only present for compatibility.")]
		public UInt32 LogPageMaximum { get { return dbsdefx.dbslpm; } }
		/// <summary>The file page threshold past which the Server will try to re-use before image log space for log pages. Only used by Log Management Disk Storage.</summary>
		[Obsolete("This is no longer functional on modern servers. Only present for compatibility.")]
		public UInt32 LogPageThreshold { get { return dbsdefx.dbslpt; } }
		/// <summary>The last physical file page written to.</summary>
		public UInt32 LastPageWritten { get { return dbsdefx.dbslpw; } }
		/// <summary>Last temporary page accessed. Only used by Server Core Disk Storage.</summary>
		[Obsolete("This is no longer functional on modern servers. Only present for compatibility.")]
		public UInt32 LastTemporaryPageAccessed { get { return dbsdefx.dbsltp; } }
		/// <summary>Last temporary page written to. Only used by Server Core Disk Storage.</summary>
		[Obsolete("This is no longer functional on modern servers. Only present for compatibility.")]
		public UInt32 LastTemporaryPageWritten { get { return dbsdefx.dbsltw; } }
		
		/// <summary>Maximum number of connections assigned to this database</summary>
		public UInt32 UseCount { get { return dbsdefx.dbsuse; } }
		/// <summary>Number of active transactions for this database</summary>
		public UInt32 ActiveTransactions { get { return dbsdefx.dbsnat; } }
		/// <summary>Number of transactions per this database</summary>
		public UInt32 Transactions { get { return dbsdefx.dbsntr; } }
		/// <summary>File name of this database</summary>
		public String Filename { get; private set; }
		/// <summary>The list of Database Multiplexing Protocols obtained from the first 5 elements of the DBSPNM variable.</summary>
		[Obsolete("This is no longer functional on modern servers. Only present for compatibility.")]
		public String[] Protocols { get { return protocols; } private set { protocols = value; } }
		
		/// <summary>State of online flag. If the database is offline this flag will be FALSE; otherwise, TRUE.</summary>
		public Boolean Online {get { return !HasExtended || dbsdefxi.dbsshd == 0; }}
		/// <summary>True if the database on which the cursor has placed an exclusive lock of type PermanentShareAccess.</summary>
		public Boolean Locked { get { return HasExtended && dbsdefxi.dbslck != 0; } }
		#endregion Properties
	}
}
