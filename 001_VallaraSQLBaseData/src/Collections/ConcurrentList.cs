/*
 * Wraps a List<T> behind IList<T> so that each member reading or changing the items first takes
 * one private lock, serializing access across threads. Enumeration returns an enumerator over a
 * copy taken under that lock, so a loop sees the items as they were when it started and is not
 * broken by later changes.
 */
namespace Vallara.SQLBase.Data.Collections
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    class ConcurrentList<T> : IList<T>
    {
        /// <summary>
        /// The inner list is never handed out; every read or change of it goes through
        /// m_lockObject.
        /// </summary>
        private List<T> m_backedList;
        private Object m_lockObject = new Object();

        public ConcurrentList()
        {
            m_backedList = new List<T>();
        }

        public ConcurrentList(int capacity)
        {
            m_backedList = new List<T>(capacity);
        }

        public ConcurrentList(IEnumerable<T> collection)
        {
            lock (m_lockObject) {
                m_backedList = new List<T>(collection);
            }
        }

        /// <summary>
        /// Each call takes the lock on its own, so a sequence such as reading Count and then
        /// indexing is not atomic as a whole, and the index can be out of range by the time it is
        /// used.
        /// </summary>
        public T this[int index]
        {
            get
            {
                lock (m_lockObject) {
                    return m_backedList[index];
                }
            }
            set
            {
                lock (m_lockObject) {
                    m_backedList[index] = value;
                }
            }
        }

        public int Count
        {
            get
            {
                lock (m_lockObject) {
                    return m_backedList.Count;
                }
            }
        }

        /// <summary>
        /// No lock is needed here: the answer depends on the list type, not on its items, and
        /// List&lt;T&gt; reports false.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return ((IList<T>)m_backedList).IsReadOnly;
            }
        }

        public void Add(T item)
        {
            lock (m_lockObject) {
                m_backedList.Add(item);
            }
        }

        public void Clear()
        {
            lock (m_lockObject) {
                m_backedList.Clear();
            }
        }

        public bool Contains(T item)
        {
            lock (m_lockObject) {
                return m_backedList.Contains(item);
            }
        }

        /// <summary>
        /// The copy runs under the lock; a too-small array or bad index throws just as
        /// List&lt;T&gt;.CopyTo does.
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (m_lockObject) {
                m_backedList.CopyTo(array, arrayIndex);
            }
        }

        /// <summary>
        /// ToList copies the whole list while the lock is held, so the enumerator works on a
        /// snapshot; an Add made during a foreach neither throws nor shows up, at the cost of one
        /// full copy per enumeration.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            lock (m_lockObject) {
                return m_backedList.ToList().GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int IndexOf(T item)
        {
            lock (m_lockObject) {
                return m_backedList.IndexOf(item);
            }
        }

        public void Insert(int index, T item)
        {
            lock (m_lockObject) {
                m_backedList.Insert(index, item);
            }
        }

        public bool Remove(T item)
        {
            lock (m_lockObject) {
                return m_backedList.Remove(item);
            }
        }

        public void RemoveAt(int index)
        {
            lock (m_lockObject) {
                m_backedList.RemoveAt(index);
            }
        }
    }
}
