/*
 * Asks the server for a table's auto-increment settings with function code 100. The schema and
 * table names go out as length-prefixed strings, and the seed, step and next values read from the
 * reply are returned. The sender's lock spans the whole exchange. A nonzero server error code
 * becomes a SQLBaseException carrying that code, and any other failure is wrapped in a
 * SQLBaseException with its message.
 */
using System;
using System.Text;
using Vallara.SQLBase.Data;

namespace Vallara.SQLBase.Data.MessageLayer
{   
    class MessageAutoIncrementIn :  MessageInput
    {
        public string schema_name;
        public string table_name;
    }

    class MessageGetAutoIncrementInfo : DatabaseMessage
    {
        //////////////////////////////////////////////////////////////////////
        /// <summary> Sets up input and sends/receives data.
        /// This is the one, high level method that
        /// coordinates everything . 
        /// @throws SQLBaseException </summary>
        public MessageAutoIncrementOut GetAutoIncrementInfo(SQLBaseConnection conn, MessageAutoIncrementIn input)
        {
            MessageAutoIncrementOut output = new MessageAutoIncrementOut();

            MessageSender sender = conn.Messager;
            MessageHeader header = new MessageHeader();
            header.FuncCode = 100;
            input.SetupHeader(header);
            header.CheckSum = 0;
            header.Flag = 1;
            try
            {
                sender.getLock();
                SQLBaseMessageOutputStream mos = new SQLBaseMessageOutputStream(sender);
                mos.writeObject(header);
                // The prefix is the string's character count cast to ushort, followed by the bytes
                // from DataConverter.Encoding.Default. A null name throws here and ends up wrapped
                // by the general catch below.
                mos.writeUShort((ushort)input.schema_name.Length);
                mos.writeBytes(DataConverter.Encoding.Default.GetBytes(input.schema_name));
                mos.writeUShort((ushort)input.table_name.Length);
                mos.writeBytes(DataConverter.Encoding.Default.GetBytes(input.table_name));
                mos.sendToServer();
                byte[] result = sender.ReadResponse();
                SQLBaseResponseMessage rm = new SQLBaseResponseMessage();
                SQLBaseMessageInputStream mis = new SQLBaseMessageInputStream(result);
                mis.readObject(rm);

                if (rm.ErrorCode != 0)
                {
                    throw new SQLBaseException((int)rm.ErrorCode);
                }

                // The three values follow the response header as consecutive ints, in the order
                // seed, step, next.
                output.seed = mis.readInt();
                output.step = mis.readInt();
                output.next = mis.readInt();

            }
            catch (SQLBaseException)
            {
                // Rethrown unchanged so the server error code is not rewrapped by the generic
                // handler below.
                throw;
            }
            catch (Exception ex)
            {
                throw new SQLBaseException("An error occurred while getting autoIncrementInfo: " + ex.Message);
            }
            finally
            {
                sender.releaseLock();
            }

            return output;
        }
    }
}
