/*
 * Presents one client process's statistics from the server as read-only properties. The basic
 * record supplies message sizes, the process number and the active flag. The optional extended
 * record supplies the counters, the timings and three text fields, which are decoded once in the
 * constructor. When the extended record is absent, those counters read as 0 and the texts as
 * empty, and the version flags only choose where the process number comes from.
 */
using System;
using System.Globalization;
using Vallara.SQLBase.Data.Interfaces;
using Vallara.SQLBase.Data.MessageLayer;

namespace Vallara.SQLBase.Data.Structures
{
	public struct ProcessInformation : IServerInformation
	{
		private prcdefx prcdefx;
		private prcdefxi prcdefxi;
		private VersionHelper version;

		internal ProcessInformation(prcdefx prcdefx, prcdefxi prcdefxi, VersionHelper version)
		{
			this.prcdefx = prcdefx;
			this.prcdefxi = prcdefxi;
			this.version = version;

			if (prcdefxi != null)
			{
				// The byte fields are null-terminated; a field with no zero byte is read to the
				// end of its buffer.
				int endIndex = Array.IndexOf(this.prcdefxi.prcpss, (byte)0x00);
				if (endIndex < 0) endIndex = this.prcdefxi.prcpss.Length;
				StatusString = DataConverter.Encoding.Default.GetString(this.prcdefxi.prcpss, 0, endIndex);

				endIndex = Array.IndexOf(this.prcdefxi.prccln, (byte)0x00);
				if (endIndex < 0) endIndex = this.prcdefxi.prccln.Length;
				ClientName = DataConverter.Encoding.Default.GetString(this.prcdefxi.prccln, 0, endIndex);

				endIndex = Array.IndexOf(this.prcdefxi.prcpts, (byte)0x00);
				if (endIndex < 0) endIndex = this.prcdefxi.prcpts.Length;
				LastActiveString = DataConverter.Encoding.Default.GetString(this.prcdefxi.prcpts, 0, endIndex);

				DateTime lastActive;
				// The text carries month, day and a 12-hour time with an AM/PM marker, and the
				// null provider parses it with the current culture. Text that does not match
				// leaves LastActive null, while LastActiveString keeps the raw text.
				if (DateTime.TryParseExact(LastActiveString, "MM-dd hh:mm:ss tt", null, DateTimeStyles.None, out lastActive))
				{
					LastActive = lastActive;
				}
				else
				{
					LastActive = null;
				}
			}
			else
			{
				// Empty rather than null, so the string properties never return null.
				StatusString = String.Empty;
				ClientName = String.Empty;
				LastActiveString = String.Empty;
				LastActive = null;
			}
		}

		/// <summary>
		/// Gets whether or not this information contains extended statistics or not.
		/// Extended statistics were only added in version 7.1.1, and only conditionally
		/// present since then.
		/// </summary>
		public bool HasExtended
		{
			// Presence of the extended record alone decides this; the counters below that test it
			// read 0 when it is false.
			get { return this.prcdefxi != null; }
		}

		public ushort CurrentOutputMessageSize
		{
			get { return this.prcdefx.prccol; }
		}

		public ushort InputMessageSize
		{
			get { return this.prcdefx.prcibl; }
		}

		public ushort InputLength
		{
			get { return this.prcdefx.prcinl; }
		}

		public ushort OutputMessageSize
		{
			get { return this.prcdefx.prcobl; }
		}

		public ushort OutputLength
		{
			get { return this.prcdefx.prcoul; }
		}

		public ushort ProcessNumber
		{
			get
			{
				// The two-byte process number in the extended record is used only when the server
				// version reports support for it; otherwise the basic record's field is returned.
				if (HasExtended && this.version.HasTwoByteProcessforGSI)
				{
					return this.prcdefxi.prcpnm;
				}

				return this.prcdefx.prcpnm;
			}
		}

		public bool Active
		{
			// Any nonzero byte counts as active.
			get { return this.prcdefx.prcact != 0; }
		}

		public UInt32 Selects
		{
			get { return HasExtended ? prcdefxi.prcsel : 0; }
		}

		public UInt32 Inserts
		{
			get { return HasExtended ? prcdefxi.prcins : 0; }
		}

		public UInt32 Updates
		{
			get { return HasExtended ? prcdefxi.prcupd : 0; }
		}

		/// <summary>
		/// Number of deletes issued by client since login.
		/// </summary>
		public UInt32 Deletes
		{
			get { return HasExtended ? prcdefxi.prcdel : 0; }
		}

		/// <summary>
		/// Number of transactions processed by client since login.
		/// </summary>
		public UInt32 Transactions
		{
			get { return HasExtended ? prcdefxi.prctps : 0; }
		}

		/// <summary>
		/// Number of deadlocks detected.
		/// </summary>
		public UInt32 Deadlocks
		{
			get { return HasExtended ? prcdefxi.prcdlk : 0; }
		}

		public UInt32 ExclusiveLocks
		{
			get { return HasExtended ? prcdefxi.prcelp : 0; }
		}

		public UInt32 SharedLocks
		{
			get { return HasExtended ? prcdefxi.prcslp : 0; }
		}

		public UInt32 UpdateLocks
		{
			get { return HasExtended ? prcdefxi.prculp : 0; }
		}

		/// <summary>
		/// Total time client has processed statements while visible to statistics.
		/// </summary>
		public TimeSpan CumulativeSystemTime
		{
			// The raw counts are hundredths of a second and are multiplied by 10 to get
			// milliseconds, so 250 becomes 2,500 ms, or 2.5 s.
			get { return TimeSpan.FromMilliseconds(unchecked((UInt32)(HasExtended ? prcdefxi.prcast : 0) * 10)); }
		}

		public TimeSpan CumulativePrepareTime
		{
			get { return TimeSpan.FromMilliseconds(unchecked((UInt32)(HasExtended ? prcdefxi.prcptp : 0) * 10)); }
		}

		public TimeSpan CumulativeExecuteTime
		{
			get { return TimeSpan.FromMilliseconds(unchecked((UInt32)(HasExtended ? prcdefxi.prcpte : 0) * 10)); }
		}

		public TimeSpan CumulativeFetchTime
		{
			get { return TimeSpan.FromMilliseconds(unchecked((UInt32)(HasExtended ? prcdefxi.prcptf : 0) * 10)); }
		}

		/// <summary>
		/// The same raw counters that the TimeSpan properties above use, unscaled.
		/// </summary>
		public UInt32 CumulativePrepareTimeHundredths
		{
			get { return HasExtended ? prcdefxi.prcptp : 0; }
		}

		public UInt32 CumulativeSystemTimeHundredths
		{
			get { return HasExtended ? prcdefxi.prcast : 0; }
		}

		public UInt32 CumulativeExecuteTimeHundredths
		{
			get { return HasExtended ? prcdefxi.prcpte : 0; }
		}

		public UInt32 CumulativeFetchTimeHundredths
		{
			get { return HasExtended ? prcdefxi.prcptf : 0; }
		}

		public string StatusString
		{
			get;
			private set;
		}

		public string ClientName
		{
			get;
			private set;
		}

		[Obsolete("This is no longer functional on modern servers. Only present for compatibility.")]
		public byte Status
		{
			get { return HasExtended ? prcdefxi.prcsta : (byte)0; }
		}

		public string LastActiveString
		{
			get;
			private set;
		}

		public DateTime? LastActive
		{
			get;
			private set;
		}

		/// <summary>
		/// Transactions experiencing Time Outs.
		/// </summary>
		public UInt32 Timeouts
		{
			get { return HasExtended ? prcdefxi.prctmo : 0; }
		}
	}
}
