/*
 * Wraps locks as IDisposable so that a using block holds a lock for its scope. The constructor
 * acquires the lock and Dispose releases it. m_disposed makes repeated Dispose calls release only
 * once.
 */
using System;
using System.Threading;

namespace Vallara.SQLBase.Data.Utilities {
	internal class DisposableLock<T> : IDisposable {
		private Boolean m_disposed = false;
		private Object m_lockObject;
		
		public T LockedItem { get; }
		
		public DisposableLock(T lockItem, Object lockObject = null) {
			if(lockObject != null) {
				m_lockObject = lockObject;
			} else {
				// With no separate lock object, the monitor is taken on the item itself.
				m_lockObject = lockItem;
			}
			LockedItem = lockItem;
			// Monitor locks belong to the calling thread, so Dispose must run on the thread that
			// constructed this.
			Monitor.Enter(m_lockObject);
		}
		
		public void Dispose() {
			if(!m_disposed) {
				m_disposed = true;
				Monitor.Exit(m_lockObject);
				GC.SuppressFinalize(this);
			}
		}
	}
	
	internal class DisposableShareLock<T> : IDisposable {
		private Boolean m_disposed = false;
		private Boolean m_exclusive = false;
		private Boolean m_upgradeable = false;
		private ReaderWriterLockSlim m_lockObject;
		
		public T LockedItem { get; }
		
		public DisposableShareLock(T lockItem, ReaderWriterLockSlim lockObject, Boolean exclusive = false, Boolean upgradeable = false) {
			if(lockObject != null) {
				m_lockObject = lockObject;
			} else {
				throw new ArgumentNullException("lockObject");
			}
			m_exclusive = exclusive;
			m_upgradeable = upgradeable;
			LockedItem = lockItem;
			// Exclusive takes precedence over upgradeable; when neither is set, a plain read lock
			// is taken.
			if(m_exclusive) {
				m_lockObject.EnterWriteLock();
			} else if(m_upgradeable) {
				m_lockObject.EnterUpgradeableReadLock();
			} else {
				m_lockObject.EnterReadLock();
			}
		}
		
		public void Dispose() {
			if(!m_disposed) {
				m_disposed = true;
				// Dispose checks the same flags in the same order as the constructor, so each exit
				// matches the kind of lock that was entered. It must run on the entering thread.
				if(m_exclusive) {
					m_lockObject.ExitWriteLock();
				} else if(m_upgradeable) {
					m_lockObject.ExitUpgradeableReadLock();
				} else {
					m_lockObject.ExitReadLock();
				}
				GC.SuppressFinalize(this);
			}
		}
	}
}
