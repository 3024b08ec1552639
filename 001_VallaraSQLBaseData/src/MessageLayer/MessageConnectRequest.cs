/*
 * Holds and serializes the fixed-layout connect request that MessageCommandConnect sends. The
 * constructor first resets every buffer and default through InitConnAppMsg, then copies the client
 * name, replaces the node id array and stamps the process id as task id. The connect command
 * afterwards overwrites the thread id bytes, session and OS through the fields and setters.
 * writeThis emits the fields in one fixed order, which is the wire layout, so adding or reordering
 * fields changes what the server receives.
 */
using System;
using System.Reflection;
using Vallara.SQLBase.Data.Extensions;

namespace Vallara.SQLBase.Data.MessageLayer
{
    [System.Reflection.Obfuscation(Exclude = false, Feature = "preset(maximum);-anti tamper;-rename", ApplyToMembers = true, StripAfterObfuscation = true)]

    internal class MessageConnectRequest : SQLBaseMessageWritable
    {
        #region Fields (22) 

        internal int endian = 0;
        internal byte Sqlncp;
        internal int camhig;
        internal int camlow;
        internal short camibl;
        internal short camobl;
        internal short camcll;
        internal short camfev;
        internal short camnpg;
        internal short camsiz3;
        internal short camtid;
        internal byte camiso3;
        internal byte camasn;
        internal byte[] camann;
        internal byte[] camcpg;
        internal byte camcrc;
        internal byte camcst;
        internal byte cammod;
        internal byte cammdb;
        internal byte[] camcln;
        internal byte[] camtms;
        internal byte camdtr3;
        internal short camcap3;
        internal byte camost3;
        internal byte camapi;
        internal SQLBaseClientCodePage CltCdPg;
        /// <summary>
        /// Shared by all instances; it caches the packed driver version after the first nonzero
        /// computation.
        /// </summary>
        private static short _version;

        #endregion Fields 

        #region Properties (6) 

        /// <summary>
        /// Session, TaskID and OS are write-only setters onto camasn, camtid and camost3, which
        /// writeThis sends.
        /// </summary>
        public byte Session
        {
            set { camasn = value; }
        }

        public short TaskID
        {
            set { camtid = value; }
        }

        public short InputMessageSize
        {
            get { return camibl; }
            set { camibl = value; }
        }

        public short OutputMessageSize
        {
            get { return camobl; }
            set { camobl = value; }
        }

        public byte OS
        {
            set { camost3 = value; }
        }

        #endregion Properties 

        #region Constructors (1) 

        public MessageConnectRequest(String clientName, SQLBaseClientCodePage cp)
        {
            InitConnAppMsg(cp);

            // Each character is cast to a byte. Copying stops after index SQLB_MAX_MODULE_SIZE, so
            // at most SQLB_MAX_MODULE_SIZE + 1 bytes are written; that fills camcln exactly and
            // leaves no trailing zero for names that long.
            for (int j = 0; j < clientName.Length; j++)
            {
                if (j > SQLBaseConstant.SQLB_MAX_MODULE_SIZE)
                {
                    break;
                }
                camcln[j] = (byte)clientName[j];
            }

            // Replaces the zero-filled 6-byte array allocated in InitConnAppMsg with the array
            // from Connector.NodeId.
            camann = MessageLayer.Connector.NodeId;

            SetTaskID();
        }

        #endregion Constructors 

        #region Methods (4) 

        // Private Methods (1) 

        private void SetTaskID()
        {
            // The process id is cast to short, keeping only its low 16 bits; e.g. process id 70000
            // becomes 4464.
            TaskID = (short)System.Diagnostics.Process.GetCurrentProcess().Id;
        }
        // Public Methods (3) 

        public void InitConnAppMsg(SQLBaseClientCodePage CltCdPg)
        {
            camann = new byte[6];
            camcpg = new byte[256];
            camcln = new byte[SQLBaseConstant.SQLB_MAX_MODULE_SIZE + 1];
            camtms = new byte[4];

            //CNETLIB
            for (int i = 0; i < 6; i++)
            {
                camann[i] = 0;
            }

            for (int i = 0; i < 256; i++)
                camcpg[i] = 0;

            //CMODULE (client name)
            for (int i = 0; i < SQLBaseConstant.SQLB_MAX_MODULE_SIZE + 1; i++)
                camcln[i] = 0;

            //Clear thread id
            for (int i = 0; i < 4; i++)
                camtms[i] = 0;

            // Both message sizes start at 32000; InputMessageSize and OutputMessageSize allow
            // changing them afterwards.
            camobl = 32000;
            camibl = 32000;
            camnpg = Sqlncp; /* max primitive length */

            camhig = 8;  /* highest MLI version number */
            camlow = 1;  /* lowest MLI version number */

            camcap3 = 6;

            camsiz3 = 312;
            camcll = 0;
            camfev = GetPackedVersionNumber();
            camtid = 0; /* Task Id */
            // cammod 1 is the default that MessageCommandConnect keeps for modes 0 and 1.
            cammod = 1;
            camcrc = SQLBaseConstant.SQLB_TRUE;
            camdtr3 = 0;
            camapi = 2;

            if (CltCdPg == null)
            {
                CltCdPg = new SQLBaseClientCodePage();
            }

            // Each readByte result is cast to a byte, and the code page must answer for every
            // index from 0 to 255.
            for (int i = 0; i < 256; i++)
            {
                camcpg[i] = (byte)CltCdPg.readByte(i);
            }

            cammdb = 0;
            camiso3 = 3;
        }

        /// <summary>
        /// Packs the executing assembly's file version as major*1000 + minor*100 + build*10 and
        /// caches it in the static field; e.g. version 3.2.1 gives 3000 + 200 + 10 = 3210. A
        /// version that packs to 0 is recomputed on every call, and totals above 32767 do not fit
        /// the short.
        /// </summary>
        private short GetPackedVersionNumber()
        {
            if (_version != 0)
            {
                return _version;
            }

            var v = Assembly.GetExecutingAssembly().GetFileVersion();

            int currentDriverMajor = v.Major;
            int currentDriverMinor = v.Minor;
            int currentDriverBuildNumber = v.Build;

            return (_version = (short)(currentDriverMajor * 1000
                + currentDriverMinor * 100
                + currentDriverBuildNumber * 10
                ));
        }

        /// <summary>
        /// The order of these writes is the wire layout: two ints, seven shorts, two bytes, the
        /// node id and code page arrays, four single bytes, the client name and thread id arrays,
        /// then a byte, a short and two bytes. Any IOException is rethrown as SQLBaseException
        /// carrying the stream's message.
        /// </summary>
        public virtual void writeThis(SQLBaseMessageOutputStream mos)
        {
            try
            {
                mos.writeInt(camhig);
                mos.writeInt(camlow);
                mos.writeShort(camibl);
                mos.writeShort(camobl);
                mos.writeShort(camcll);
                mos.writeShort(camfev);
                mos.writeShort(camnpg);
                mos.writeShort(camsiz3);
                mos.writeShort(camtid);
                mos.writeByte(camiso3);
                mos.writeByte(camasn);
                mos.writeBytes(camann);
                mos.writeBytes(camcpg);
                mos.writeByte(camcrc);
                mos.writeByte(camcst);
                mos.writeByte(cammod);
                mos.writeByte(cammdb);
                mos.writeBytes(camcln);
                mos.writeBytes(camtms);
                mos.writeByte(camdtr3);
                mos.writeShort(camcap3);
                mos.writeByte(camost3);
                mos.writeByte(camapi);
            }
            catch (System.IO.IOException e)
            {
                throw new SQLBaseException("SQLBaseConnAppMessage.flat(): " + e.Message);
            }
        }

        /// <summary>
        /// Prints the scalar fields and the client name to the console. The name loop shows only
        /// the first SQLB_MAX_MODULE_SIZE bytes, and camcll, camfev, camann, camcpg and camtms are
        /// not printed.
        /// </summary>
        public virtual void DebugDisplayFields()
        {
            Console.Out.WriteLine("camhig : " + camhig);
            Console.Out.WriteLine("camlow : " + camlow);
            Console.Out.WriteLine("camibl : " + camibl);
            Console.Out.WriteLine("camobl : " + camobl);
            Console.Out.WriteLine("camnpg : " + camnpg);
            Console.Out.WriteLine("camsiz3 : " + camsiz3);
            Console.Out.WriteLine("camtid : " + camtid);
            Console.Out.WriteLine("camiso3 : " + camiso3);
            Console.Out.WriteLine("camasn : " + camasn);
            Console.Out.WriteLine("camcrc : " + camcrc);
            Console.Out.WriteLine("camcst : " + camcst);
            Console.Out.WriteLine("cammod : " + cammod);
            Console.Out.WriteLine("cammdb : " + cammdb);

            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            for (int i = 0; i < SQLBaseConstant.SQLB_MAX_MODULE_SIZE; i++)
            {
                buf.Append((char)camcln[i]);
            }
            Console.Out.WriteLine("camcln : " + buf.ToString());

            Console.Out.WriteLine("camdtr3 : " + camdtr3);
            Console.Out.WriteLine("camcap3 : " + camcap3);
            Console.Out.WriteLine("camost3 : " + camost3);
            Console.Out.WriteLine("camapi : " + camapi);
        }

        #endregion Methods 
    }
}
