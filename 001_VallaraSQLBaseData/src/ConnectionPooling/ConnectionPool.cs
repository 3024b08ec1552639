using System;
using Vallara.SQLBase.Data.Collections;

namespace Vallara.SQLBase.Data.ConnectionPooling
{
    /// <summary>
    /// One pooled connection: its connection object, whether it is free, and when it was
    /// last handed back.
    /// </summary>
    internal class ConnectionDef
    {
        public bool isAvailable;
        public SQLBaseConnection connection;
        public DateTime lastCloseTime;
    }

    /// <summary>
    /// The connections of one connection string, at most PoolSize of them. A free connection
    /// older than ConnectionLifeTime milliseconds is closed by the pool manager's observer.
    /// </summary>
    internal class ConnectionPool : ConcurrentList<ConnectionDef>
    {
        public ConnectionPool(string key, int poolSize, int lifetimeMs)
        {
            Key = key;
            PoolSize = poolSize;
            ConnectionLifeTime = lifetimeMs;
        }

        public string Key { get; }

        public int PoolSize { get; }

        public int ConnectionLifeTime { get; }

        /// <summary>Adds the connection while the pool has room; a full pool leaves it unpooled.</summary>
        public new void Add(ConnectionDef def)
        {
            lock (this)
            {
                if (Count < PoolSize)
                {
                    base.Add(def);
                }
            }
        }

        public ConnectionDef Find(SQLBaseConnection connection)
        {
            foreach (ConnectionDef def in this)
            {
                if (ReferenceEquals(def.connection, connection))
                    return def;
            }
            return null;
        }

        public bool IsPooled(SQLBaseConnection connection)
        {
            return Find(connection) != null;
        }

        /// <summary>Takes the first free connection; it is no longer free.</summary>
        public ConnectionDef GetFirstAvailableConnection()
        {
            lock (this)
            {
                foreach (ConnectionDef def in this)
                {
                    if (def.isAvailable)
                    {
                        def.isAvailable = false;
                        return def;
                    }
                }
            }
            return null;
        }

        /// <summary>Drops the connection's entry; the connection keeps its connector.</summary>
        public void Remove(SQLBaseConnection connection)
        {
            ConnectionDef def = Find(connection);
            if (def != null)
            {
                Remove(def);
            }
        }
    }

    /// <summary>
    /// Pooling values used where the connection string gives none.
    /// </summary>
    internal class ConnectionPoolDefaults
    {
        public static ConnectionPoolDefaults Instance { get; } = new ConnectionPoolDefaults();

        private ConnectionPoolDefaults()
        {
        }

        /// <summary>0: connections are pooled only when the connection string asks.</summary>
        public int PoolSize { get; set; } = 0;

        /// <summary>Milliseconds a free pooled connection is kept.</summary>
        public int ConnectionLifetime { get; set; } = 60000;
    }
}
