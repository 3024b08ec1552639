/*
 * Wraps a message-layer sttdefx record as read-only server I/O statistics, and each counter
 * property returns the matching field of that record.
 */
using System;
using Vallara.SQLBase.Data.MessageLayer;
using Vallara.SQLBase.Data.Interfaces;
namespace Vallara.SQLBase.Data.Structures
{
  public struct StatisticInformation : IServerInformation
  {
		sttdefx sttdefx;
		internal StatisticInformation(sttdefx sttdefx)
		{
			this.sttdefx = sttdefx;
		}
    /// <summary>
    /// Always false, because this struct has no extended statistics.
    /// </summary>
    public bool HasExtended
    {
      get { return false; }
    }

    public uint PhysicalReads { get { return sttdefx.sttspr; } }
    public uint PhysicalWrites { get { return sttdefx.sttspw; } }
    public uint VirtualReads { get { return sttdefx.sttsvr; } }
    public uint VirtualWrites { get { return sttdefx.sttsvw; } }
    [Obsolete("This is no longer functional on modern servers. Only present for compatibility.")]
    public uint ProcessSwitches { get { return sttdefx.sttnps; } }
  }
}
