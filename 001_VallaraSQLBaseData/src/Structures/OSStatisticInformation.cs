using Vallara.SQLBase.Data.Interfaces;
using Vallara.SQLBase.Data.MessageLayer;
using System;

namespace Vallara.SQLBase.Data.Structures
{
	/// <summary>
	/// Container for server OS statistic information. This object will always be populated,
	/// but certain extended members will only be present on later versions of SQLBase.
	/// </summary>
	public struct OSStatisticInformation : IServerInformation
	{
		/// <summary>
		/// Raw statistics record as received; every property reads one field of it.
		/// </summary>
		private ostdefx ostdefx;

		internal OSStatisticInformation(ostdefx ostdefx)
		{
			this.ostdefx = ostdefx;
		}

		/// <summary>
		/// Gets whether or not this information contains extended statistics or not.
		/// Extended statistics were only added in version 7.1.1, and only conditionally
		/// present since then.
		/// </summary>
		public bool HasExtended
		{
			// Always false, whatever the record holds.
			get { return false; }
		}

		[Obsolete("This is no longer functional on modern servers. Only present for compatibility.")]
		public byte SampleRate
		{
			get { return this.ostdefx.ostsar; }
		}

		[Obsolete("This is no longer functional on modern servers. Only present for compatibility.")]
		public byte AverageWindowSize
		{
			get { return this.ostdefx.ostaws; }
		}

		/// <summary>
		/// Percent of CPU utilization at time of sample.
		/// </summary>
		public byte CPUUtilization
		{
			get { return this.ostdefx.ostcpu; }
		}

		[Obsolete("This is no longer functional on modern servers. Only present for compatibility.")]
		public byte AverageCPUUtilization
		{
			get { return this.ostdefx.ostacp; }
		}

		[Obsolete("This is no longer functional on modern servers. Only present for compatibility.")]
		public byte PeakAverageCPUUtilization
		{
			get { return this.ostdefx.ostpac; }
		}

		public uint TotalPhysicalMemory
		{
			get { return this.ostdefx.ostmpa; }
		}

		public uint TotalVirtualMemory
		{
			get { return this.ostdefx.ostmvt; }
		}

		/// <summary>
		/// Physical Memory free at time of sample.
		/// </summary>
		public uint AvailablePhysicalMemory
		{
			get { return this.ostdefx.ostmst; }
		}

		/// <summary>
		/// Virtual Memory free at time of sample.
		/// </summary>
		public uint AvailableVirtualMemory
		{
			get { return this.ostdefx.ostmlt; }
		}

		public uint DiskPhysicalReads
		{
			get { return this.ostdefx.ostdpr; }
		}

		public uint DiskPhysicalWrites
		{
			get { return this.ostdefx.ostdpw; }
		}

		[Obsolete("This is no longer functional on modern servers. Only present for compatibility.")]
		public uint DiskPhysicalBytesRead
		{
			get { return this.ostdefx.ostbpr; }
		}

		[Obsolete("This is no longer functional on modern servers. Only present for compatibility.")]
		public uint DiskPhysicalBytesWritten
		{
			get { return this.ostdefx.ostbpw; }
		}

		public uint DiskVirtualReads
		{
			get { return this.ostdefx.ostdvr; }
		}

		public uint DiskVirtualWrites
		{
			get { return this.ostdefx.ostdvw; }
		}

		[Obsolete("This is no longer functional on modern servers. Only present for compatibility.")]
		public uint DiskVirtualBytesRead
		{
			get { return this.ostdefx.ostbvr; }
		}

		[Obsolete("This is no longer functional on modern servers. Only present for compatibility.")]
		public uint DiskVirtualBytesWritten
		{
			get { return this.ostdefx.ostbvw; }
		}

		public uint NetworkPacketsTransmitted
		{
			get { return this.ostdefx.ostnpt; }
		}

		public uint NetworkPacketsReceived
		{
			get { return this.ostdefx.ostnpr; }
		}

		[Obsolete("This is no longer functional on modern servers. Only present for compatibility.")]
		public uint NetworkPacketsRouted
		{
			get { return this.ostdefx.ostprt; }
		}
	}
}
