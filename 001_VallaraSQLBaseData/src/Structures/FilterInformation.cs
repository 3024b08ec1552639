using System;

namespace Vallara.SQLBase.Data.Structures {
	/// <summary>Structure to hold all of the filters that can be applied to the data</summary>
	public struct FilterInformation {
		/// <summary>The process number to filter on (null for all)</summary>
		public Nullable<Byte> ProcessNumber { get; set; }
		/// <summary>The client name to filter on (null for all)</summary>
		public String ClientName { get; set; }
		/// <summary>The user name to filter on (null for all)</summary>
		public String UserName { get; set; }
		/// <summary>The database name to filter on (null for all)</summary>
		public String DatabaseName { get; set; }
	}
}
