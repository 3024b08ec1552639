/*
 * Keeps one process-wide registry of connection pools, keyed by each poolable connection's pooling
 * connection string, and builds the log text the pool code writes. Opening a poolable connection
 * creates its pool on first use and starts a single background thread, while closing it marks its
 * pool entry available for reuse. The clear methods disconnect idle entries and empty the pools.
 * The background thread wakes periodically, removes available entries that have been idle longer
 * than their pool's lifetime, and stops when the app domain unloads. The manager and the thread
 * lock on the same dictionary of pools.
 */
namespace Vallara.SQLBase.Data.ConnectionPooling
{
    using Vallara.SQLBase.Data.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Threading;

    internal sealed class ConnectionPoolManager
    {
        /// <summary>
        /// Volatile, so that the unlocked first check in Instance sees either null or a fully
        /// constructed manager.
        /// </summary>
        private static volatile ConnectionPoolManager instance;
        private static object syncRoot = new object();
        /// <summary>
        /// Each thread gets its own buffer, so the observer thread and callers can format messages
        /// at the same time without mixing text; it is created lazily in PrintHeader because a
        /// ThreadStatic initializer would run on only one thread.
        /// </summary>
        [ThreadStatic]
        private static StringBuilder logBuffer;
        /// <summary>
        /// Shared stop signal: it is set on domain unload, and that ends the observer loop.
        /// </summary>
        private static ManualResetEvent ExitWaitHandle = new ManualResetEvent(false);
        private static ParameterizedThreadStart poolObserverDelegate = new ParameterizedThreadStart(ThreadPoolObserver.CheckPoolConnections);
        private Dictionary<string, ConnectionPool> poolMap = new Dictionary<string, ConnectionPool>();
        /// <summary>
        /// One observer thread per manager; HandleConnectionOpen starts it at most once, when the
        /// first pool is created.
        /// </summary>
        private Thread threadPoolObserver = new Thread(poolObserverDelegate);


        // private constructor 
        private ConnectionPoolManager() { }

        /// <summary>
        /// Double-checked locking: the outer check skips the lock once the manager exists, and the
        /// inner check stops two racing threads from each building one.
        /// </summary>
        public static ConnectionPoolManager Instance {
            get {
                if (instance == null) {
                    lock (syncRoot) {
                        if (instance == null) {
                            instance = new ConnectionPoolManager();
                        }
                    }
                }
                return instance;
            }
        }

        private static void Log(string tag, ConnectionPool pool = null, ConnectionDef def = null,
            [CallerFilePath] string filename = "", [CallerLineNumber] int lineNumber = 0)
        {
            Vallara.SQLBase.Data.Log.Verbose(Vallara.SQLBase.Data.Log.Facility.CONNECTION, GetFormattedPoolMessage(pool, def, tag), filename, lineNumber);
        }

        private static void PrintHeader()
        {
            if (logBuffer == null)
                logBuffer = new StringBuilder(200);

            // Setting Length to zero reuses the buffer instead of allocating one per message; the
            // Print methods append to this same buffer, so PrintHeader must run first.
            logBuffer.Length = 0;
            logBuffer.Append("Connection Pooling: ");
        }

        /// <summary>
        /// With logIfNull false a null pool is left out entirely; otherwise it prints
        /// "&lt;null&gt;". A hash of 255 prints as "000000FF".
        /// </summary>
        private static void PrintPool(ConnectionPool pool, bool logIfNull = true)
        {
            if (pool != null || logIfNull)
                logBuffer.AppendFormat("Pool = {0, -8}; ", pool?.GetHashCode().ToString("X08") ?? "<null>");
        }

        private static void PrintConnDef(ConnectionDef connDef, bool logIfNull = true)
        {
            if (connDef != null || logIfNull)
                logBuffer.AppendFormat("ConnDef = {0, -8}; ", connDef?.GetHashCode().ToString("X08") ?? "<null>");
        }

        private static void PrintTag(string methodOrTag)
        {
            logBuffer.AppendFormat("Context = {0}", methodOrTag);
        }

        private static void PrintConnection(SQLBaseConnection connection, bool logIfNull = true)
        {
            if (connection != null || logIfNull)
                logBuffer.AppendFormat("; Connection = {0}", connection?.ConnectionStringBuilder?.GetConnectionStringForPooling() ?? "<null>");
        }

        /// <summary>
        /// A call with only a string, such as GetFormattedPoolMessage("Explicitly clearing all
        /// pools"), binds here with that string as the tag, and the pool part is skipped when the
        /// pool is null.
        /// </summary>
        internal static string GetFormattedPoolMessage([CallerMemberName] string methodOrTag = "", ConnectionPool pool = null)
        {
            PrintHeader();
            PrintPool(pool, false);
            PrintTag(methodOrTag);
            return logBuffer.ToString();
        }

        internal static string GetFormattedPoolMessage(ConnectionPool pool, [CallerMemberName] string methodOrTag = "")
        {
            PrintHeader();
            PrintPool(pool);
            PrintTag(methodOrTag);
            return logBuffer.ToString();
        }


        internal static string GetFormattedPoolMessage(ConnectionPool pool, ConnectionDef def, [CallerMemberName] string methodOrTag = "")
        {
            PrintHeader();
            PrintPool(pool);
            PrintConnDef(def);
            PrintTag(methodOrTag);
            PrintConnection(def?.connection);
            return logBuffer.ToString();
        }

        internal static string GetFormattedPoolMessage(ConnectionPool pool, SQLBaseConnection conn, [CallerMemberName] string methodOrTag = "")
        {
            PrintHeader();
            PrintPool(pool);
            PrintTag(methodOrTag);
            PrintConnection(conn);
            return logBuffer.ToString();
        }

        /// <summary>
        /// This reads the instance field directly, so Instance must already have created the
        /// manager; poolMap is passed because it is the object every method here locks on.
        /// </summary>
        internal static DisposableLock<ConnectionPoolManager> GetLockedInstance()
        {
            return new DisposableLock<ConnectionPoolManager>(ConnectionPoolManager.instance, ConnectionPoolManager.instance.poolMap);
        }

        /// <summary>
        /// This returns the live dictionary, not a copy, so code that touches it should lock on it
        /// as this class does.
        /// </summary>
        internal Dictionary<string, ConnectionPool> GetConnectionPoolMap()
        {
            return poolMap;
        }

        /// <summary>
        /// Connections with equal pooling strings share one pool.
        /// </summary>
        private string getkey(SQLBaseConnection connection)
        {
            return connection.ConnectionStringBuilder.GetConnectionStringForPooling();
        }

        internal ConnectionPool GetPoolForConnection(SQLBaseConnection connection)
        {
            if(!connection.IsPoolable)
                return null;

            // The Monitor lock is reentrant, so HandleConnectionClose and ClearPool can call this
            // while they already hold poolMap.
            lock (poolMap) {
                return poolMap.ContainsKey(getkey(connection)) ? poolMap[getkey(connection)] : null;
            }
        }

        internal void HandleConnectionOpen(SQLBaseConnection connection)
        {
            if (!connection.IsPoolable)
                return;

            ConnectionPool pool = null;
            string key = getkey(connection);
            lock (poolMap) {
                if (!poolMap.ContainsKey(key)) {
                    // A pool size of zero or less creates no pool, so a later close of such a
                    // connection finds none and returns false.
                    if (connection.PoolSize() > 0) {
                        // Create Pool and Add to HashMap
                        pool = new ConnectionPool(key, connection.PoolSize(), connection.ConnectionLifetime());
                        poolMap.Add(key, pool);

                        // Create and Start Thread to manage the pool
                        if (threadPoolObserver.ThreadState == ThreadState.Unstarted) {
                            threadPoolObserver.IsBackground = true;
                            threadPoolObserver.Priority = ThreadPriority.BelowNormal;
                            threadPoolObserver.Name = "SBConnPoolManager";
                            // The thread receives poolMap itself, so it locks the same object as
                            // the manager.
                            threadPoolObserver.Start(poolMap);
                        }

                    } // else connection pooling is disabled for this connection. No need to do anything.

                } else
                    pool = poolMap[key];
            }

            // The pool is null here when pooling is off for this connection, and it is logged as
            // "<null>".
            Log("HandleConnectionOpen", pool);
        }

        /// <summary>
        /// This returns true only when the connection was found in its pool and is now marked
        /// available, and false when there is no pool or no matching entry.
        /// </summary>
        public bool HandleConnectionClose(SQLBaseConnection connection)
        {
            lock (poolMap) {
                ConnectionPool pool = GetPoolForConnection(connection);
                if (pool == null)
                    return false;

                ConnectionDef connDef = pool.Find(connection);
                if (connDef != null) {
                    Vallara.SQLBase.Data.Log.Info(Vallara.SQLBase.Data.Log.Facility.CONNECTION, GetFormattedPoolMessage(pool, connDef, "Marking closed connection as available in the pool"));
                    // Cede connection to pool. From now onwards, another connection can re-use this
                    connection.Disconnect(true);
                    connDef.isAvailable = true;
                    // The observer measures idle time from this stamp against the pool's
                    // ConnectionLifeTime in milliseconds.
                    connDef.lastCloseTime = DateTime.Now;
                    return true;
                } else
                    Vallara.SQLBase.Data.Log.Warning(Vallara.SQLBase.Data.Log.Facility.CONNECTION, GetFormattedPoolMessage(pool, connection,
                        "Connection does not exist in the pool, closed connection will not be pooled"));
                return false;
            }
        }

        internal void ClearPool(SQLBaseConnection connection)
        {
            lock (poolMap) {
                ConnectionPool pool = GetPoolForConnection(connection);
                Vallara.SQLBase.Data.Log.Info(Vallara.SQLBase.Data.Log.Facility.CONNECTION, GetFormattedPoolMessage(pool, connection, "Explicitly clearing pool"));
                if (pool != null) {
                    // Only available entries are disconnected; entries still in use are left to
                    // their current users before pool.Clear.
                    foreach (ConnectionDef def in pool) {
                        if (def.isAvailable) {
                            Vallara.SQLBase.Data.Log.Info(Vallara.SQLBase.Data.Log.Facility.CONNECTION, GetFormattedPoolMessage(pool, def, "Closing pooled connection"));
                            def.connection.Disconnect(false);
                        }
                    }
                    pool.Clear();
                }
            }
        }

        internal void ClearAllPools()
        {
            lock (poolMap) {
                Vallara.SQLBase.Data.Log.Info(Vallara.SQLBase.Data.Log.Facility.CONNECTION, GetFormattedPoolMessage("Explicitly clearing all pools"));
                foreach (ConnectionPool pool in poolMap.Values) {
                    Vallara.SQLBase.Data.Log.Info(Vallara.SQLBase.Data.Log.Facility.CONNECTION, GetFormattedPoolMessage(pool, "Explicitly clearing pool"));
                    foreach (ConnectionDef def in pool) {
                        if (def.isAvailable) {
                            Vallara.SQLBase.Data.Log.Info(Vallara.SQLBase.Data.Log.Facility.CONNECTION, GetFormattedPoolMessage(pool, def, "Closing pooled connection"));
                            def.connection.Disconnect(false);
                        }
                    }
                    pool.Clear();
                }
                // Later opens will build new pools. The observer keeps running and, while there
                // are no pools, waits 7000 ms between passes.
                poolMap.Clear();
            }
        }

        internal bool IsPooled(SQLBaseConnection connection)
        {
            lock (poolMap) {
                // This is a linear search through every pool, run under the map lock.
                foreach (ConnectionPool pool in poolMap.Values) {
                    if (pool.IsPooled(connection))
                        return true;
                }
            }
            return false;
        }

        internal class ThreadPoolObserver
        {
            public static void CheckPoolConnections(object obj)
            {
                Dictionary<string, ConnectionPool> pools = (Dictionary<string, ConnectionPool>)obj;
                Vallara.SQLBase.Data.Log.Verbose(Vallara.SQLBase.Data.Log.Facility.CONNECTION, GetFormattedPoolMessage("Starting up SBConnPoolManager thread"));

                // Subscribing here ties thread shutdown to domain unload; the handler only sets
                // the event, and the loop notices it at its next wait.
                AppDomain.CurrentDomain.DomainUnload += (s, e) => ExitWaitHandle.Set();

                int waitTime;
                do {
                    // Starting at 1000 gives a wait of at least one second whenever any pool
                    // exists.
                    int maxLifetime = 1000;
                    int poolCount = 0;
                    lock (pools) {
                        foreach (ConnectionPool pool in pools.Values) {
                            poolCount++;
                            // The wait is the largest lifetime of all pools: with lifetimes of 500
                            // and 30000 the thread sleeps 30000 ms, so an entry can stay idle for
                            // up to one extra wait past its own lifetime.
                            maxLifetime = Math.Max(pool.ConnectionLifeTime, maxLifetime);
                            // An InvalidOperationException ends this pool's sweep for the current
                            // pass; the remaining pools are still checked.
                            try {
                                for (int i = 0; i < pool.Count; i++) {
                                    ConnectionDef def = pool[i];
                                    if (def.isAvailable && (DateTime.Now - def.lastCloseTime).TotalMilliseconds > pool.ConnectionLifeTime) {
                                        Log("Connection expired, removing from pool", pool, def);
                                        pool.RemoveAt(i);
                                        // RemoveAt shifts the later entries down by one, so
                                        // stepping i back makes the entry that moved into slot i
                                        // get checked next.
                                        i--;
                                        // Errors from Disconnect are swallowed so one failing
                                        // connection does not stop the sweep.
                                        try {
                                            def.connection.Disconnect(false);
                                        } catch (Exception) {
                                        }
                                        def.connection = null;
                                    }
                                }
                            } catch (InvalidOperationException) {
                            }
                        }
                    }

                    // The wait is 7000 ms when there are no pools; otherwise it is the largest
                    // lifetime found.
                    waitTime = poolCount != 0 ? maxLifetime : 7000;
                } while (!ExitWaitHandle.WaitOne(waitTime));

                // This is reached only after WaitOne returns true, meaning the exit event was set.
                Vallara.SQLBase.Data.Log.Verbose(Vallara.SQLBase.Data.Log.Facility.CONNECTION, GetFormattedPoolMessage("Shutting down SBConnPoolManager thread"));
            }
        }
    }
}
