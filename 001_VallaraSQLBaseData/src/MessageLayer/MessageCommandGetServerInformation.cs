using System;
using System.Collections.Generic;
using Vallara.SQLBase.Data.Enums;
using Vallara.SQLBase.Data.Interfaces;
using Vallara.SQLBase.Data.Structures;

namespace Vallara.SQLBase.Data.MessageLayer
{
	/// <summary>
	/// MessageCommand for GetServerInformation message.
	/// </summary>
	internal class MessageCommandGetServerInformation : DatabaseMessage
	{
		/// <summary>
		/// The input parameters.
		/// </summary>
		internal MessageGetServerInformationIn _inputParams;

		/// <summary>
		/// The output parameters.
		/// </summary>
		internal MessageGetServerInformationOut _outputParams;

		/// <summary>
		/// The message sender.
		/// </summary>
		private MessageSender _sender;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public MessageCommandGetServerInformation()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="sender">A <see cref="MessageSender"/>.</param>
		public MessageCommandGetServerInformation(MessageSender sender)
		{
			_sender = sender;
		}

		/// <summary>
		/// Send request to server.
		/// </summary>
		/// <param name="inputParams">The input parameters.</param>
		/// <returns>The output parameters.</returns>
		public MessageGetServerInformationOut Send(MessageGetServerInformationIn inputParams)
		{
			_inputParams = inputParams;

			// Without the Extended flag, bit 0x0040 is cleared from the requested flags, so only
			// the information types the caller kept are sent and no extended parts are asked for.
			if ((_inputParams.Flags & ServerInformation.Extended) == 0)
			{
				_inputParams.Flags &= (ServerInformation)0xFFBF;
			}
			_outputParams = new MessageGetServerInformationOut();
			try
			{
				// The sender lock is held from writing the request until the reply is read, so no
				// other message can interleave on the same connection; finally releases it even on
				// failure.
				_sender.getLock();
				MessageHeader header = SetupHeader();
				SQLBaseMessageOutputStream mos = new SQLBaseMessageOutputStream(_sender);
				mos.writeObject(header);

				ushort flagsFilter = (ushort)_inputParams.Flags;
				// Filter bits share the same 16-bit word as the information flags, so they must
				// not overlap them.
				flagsFilter |= (ushort) _inputParams.GetFilterFlags();
                mos.writeUShort(flagsFilter);

                // The converted filter follows the flags word only when both Extended and at least
                // one filter bit are set; otherwise the request ends after the flags.
                if ((_inputParams.Flags & ServerInformation.Extended) != 0 && (ushort) _inputParams.GetFilterFlags() != 0)
				{
					mos.writeObject(_inputParams.GetConvertedFilter());
				}

                mos.sendToServer();
				GetResponse();
			}
			finally
			{
				_sender.releaseLock();
			}
			return _outputParams;
		}

		/// <summary>
		/// Setups the data for request message header.
		/// </summary>
		/// <returns>The request message header.</returns>
		private MessageHeader SetupHeader()
		{
			MessageHeader mh = new MessageHeader();
			_inputParams.SetupHeader(mh);
			mh.CheckSum = 0;
			mh.Flag = 0x00;
			mh.FuncCode = 0x38;
			return mh;
		}
		/// <summary>
		/// Gets the response.
		/// </summary>
		/// <returns>The error code</returns>
		private int GetResponse()
		{
			SQLBaseResponseMessage rm = new SQLBaseResponseMessage();
			MessageGetServerInformationResponse response = new MessageGetServerInformationResponse();
			SQLBaseMessageInputStream mis = new SQLBaseMessageInputStream(_sender.ReadResponse());
			mis.readObject(rm);
			this._outputParams.errorCode = rm.ErrorCode;
			// On a nonzero error code the body is not read and the list stays null; callers must
			// check errorCode first.
			if (rm.ErrorCode == 0)
			{
				mis.readObject(response);
				// A length of 4 or less is taken as a reply with no information blocks, giving an
				// empty list rather than null.
				if (response.Messagelength > 4)
				{
					_outputParams.totalElements = ReadStructures(mis, out _outputParams.informationList, _inputParams.Version);
				}
				else
				{
					_outputParams.informationList = new System.Collections.Generic.List<Interfaces.IServerInformation>();
					_outputParams.totalElements = 0;
				}
			}
			return _outputParams.errorCode;
		}

		/// <summary>
		/// Reads the information structures from the response.
		/// </summary>
		/// <param name="mis">The input stream.</param>
		/// <param name="messages">The information read.</param>
		/// <param name="version">The server version.</param>
		/// <returns>The total number of elements.</returns>
		private ushort ReadStructures(SQLBaseMessageInputStream mis, out IList<IServerInformation> messages, VersionHelper version)
		{
			ushort totalElements = 0;
			messages = new List<IServerInformation>();
			// Each block starts with an 8-byte header; any tail shorter than that is left unread,
			// and an empty tail yields an empty list with a total of zero.
			while (mis.available() >= 8)
			{
				mshdefx header = new mshdefx();
				mis.readObject(header);
				// The top bit of the block flags marks that every element carries an extended
				// structure after its core one; it is masked off so the rest matches a
				// ServerInformation value.
				bool hasExtended = (header.mshflg & 0x8000) > 0;
				header.mshflg &= 0x7FFF;
				// The header's total count is summed across blocks and returned apart from the
				// list, so the total can differ from the number of elements actually read here.
				totalElements += header.mshten;
				for (int i = 0; i < header.mshnen; i++)
				{
					SQLBaseMessageReadable core = GetInstanceOfMessageType((ServerInformation)header.mshflg, false);
					// Statistics, locks and OS statistics have no extended structure, so this is
					// null for them even when the block is marked extended, and the read below
					// would get a null.
					SQLBaseMessageReadable extended = hasExtended ? GetInstanceOfMessageType((ServerInformation)header.mshflg, true) : null;
					mis.readObject(core);
					if (hasExtended)
					{
						mis.readObject(extended);
					}
					messages.Add(GetStructureInstance(core, extended, version));
				}
			}
			return totalElements;
		}

		/// <summary>
		/// Creates the message structure for the given information type.
		/// </summary>
		/// <param name="messageType">The information type.</param>
		/// <param name="extended">Whether the extended structure is wanted.</param>
		/// <returns>The message structure, or null if there is no extended structure.</returns>
		private SQLBaseMessageReadable GetInstanceOfMessageType(ServerInformation messageType, bool extended = false)
		{
			switch (messageType)
			{
				case ServerInformation.Cursors:
					if (!extended)
					{
						return new curdefx();
					}
					return new curdefxi();
				case ServerInformation.Databases:
					if (!extended)
					{
						return new dbsdefx();
					}
					return new dbsdefxi();
				case ServerInformation.Configuration:
					if (!extended)
					{
						return new cfgdefx();
					}
					return new cfgdefxi();
				case ServerInformation.Statistics:
					if (!extended)
					{
						return new sttdefx();
					}
					return null;
				case ServerInformation.Processes:
					if (!extended)
					{
						return new prcdefx();
					}
					return new prcdefxi();
				case ServerInformation.Locks:
					if (!extended)
					{
						return new lckdefx();
					}
					return null;
				case ServerInformation.OSStatistics:
					if (!extended)
					{
						return new ostdefx();
					}
					return null;
				default:
					// An information type outside the known set cannot be parsed, since its
					// structure size is unknown, so reading stops here.
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Creates the information object from the message structures.
		/// </summary>
		/// <param name="core">The core structure.</param>
		/// <param name="extended">The extended structure, or null.</param>
		/// <param name="version">The server version.</param>
		/// <returns>The information object.</returns>
		private IServerInformation GetStructureInstance(SQLBaseMessageReadable core, SQLBaseMessageReadable extended, VersionHelper version)
		{
			// The runtime type of the core structure picks the information class; the extended
			// cast gives null when no extended part was read.
			if (core is curdefx)
			{
				return new CursorInformation((curdefx)core, (curdefxi)extended, version);
			}
			if (core is dbsdefx)
			{
				return new DatabaseInformation((dbsdefx)core, (dbsdefxi)extended);
			}
			if (core is cfgdefx)
			{
				return new ConfigurationInformation((cfgdefx)core, (cfgdefxi)extended);
			}
			if (core is sttdefx)
			{
				return new StatisticInformation((sttdefx)core);
			}
			if (core is prcdefx)
			{
				return new ProcessInformation((prcdefx)core, (prcdefxi)extended, version);
			}
			if (core is lckdefx)
			{
				return new LockInformation((lckdefx)core);
			}
			if (core is ostdefx)
			{
				return new OSStatisticInformation((ostdefx)core);
			}
			throw new ArgumentOutOfRangeException();
		}
	}

}
