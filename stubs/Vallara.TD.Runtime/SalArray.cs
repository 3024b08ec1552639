// Stand-in for the 4GL runtime library: SAL's dynamic arrays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace Vallara.TD.Runtime.SalSystem
{
    /// <summary>
    /// A SAL dynamic array, lower bound 0: it grows when written past its end. Reading a missing
    /// element gives "" for text and Null for numbers; an element of a class type is made and
    /// kept on first access. In JSON it is an array of elements 0 .. upper bound.
    /// </summary>
    [Serializable]
    public class SalArray<T> : IEnumerable<T>, IList
    {
        private readonly List<T> _items = new List<T>();

        public SalArray()
        {
        }

        public SalArray(Bounds bounds)
        {
        }

        /// <summary>The highest index in use, -1 when empty.</summary>
        public int UpperBound
        {
            get { return _items.Count - 1; }
            set
            {
                if (value < _items.Count - 1)
                    _items.RemoveRange(value + 1, _items.Count - value - 1);
                else
                    Grow(value);
            }
        }

        public T this[int index]
        {
            get
            {
                if (index < 0)
                    throw new IndexOutOfRangeException();
                if (index < _items.Count && _items[index] != null)
                    return _items[index];
                T missing = Missing();
                if (missing != null && !(missing is string))
                {
                    Grow(index);
                    _items[index] = missing;
                }
                return missing;
            }
            set
            {
                if (index < 0)
                    throw new IndexOutOfRangeException();
                Grow(index);
                _items[index] = value;
            }
        }

        public T this[SalDecimal index]
        {
            get { return this[(int)index]; }
            set { this[(int)index] = value; }
        }

        /// <summary>Appends an element (the XML serializer of the service descriptions adds elements so).</summary>
        public void Add(T item)
        {
            _items.Add(item);
        }

        public int Count => _items.Count;

        private void Grow(int index)
        {
            while (_items.Count <= index)
                _items.Add(default(T));
        }

        private static T Missing()
        {
            if (typeof(T) == typeof(string))
                return (T)(object)string.Empty;
            if (typeof(T).IsValueType)
                return default(T);
            return Activator.CreateInstance<T>();
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < _items.Count; i++)
                yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        // The non-generic list is what the script serializer fills from a JSON array.
        int IList.Add(object value)
        {
            _items.Add(value is T item ? item : value == null ? default(T) : new JavaScriptSerializer().ConvertToType<T>(value));
            return _items.Count - 1;
        }

        object IList.this[int index] { get => this[index]; set => this[index] = (T)value; }
        bool IList.Contains(object value) => value is T item && _items.Contains(item);
        int IList.IndexOf(object value) => value is T item ? _items.IndexOf(item) : -1;
        void IList.Insert(int index, object value) => _items.Insert(index, (T)value);
        void IList.Remove(object value) => _items.Remove((T)value);
        void IList.RemoveAt(int index) => _items.RemoveAt(index);
        void IList.Clear() => _items.Clear();
        bool IList.IsReadOnly => false;
        bool IList.IsFixedSize => false;
        int ICollection.Count => _items.Count;
        object ICollection.SyncRoot => this;
        bool ICollection.IsSynchronized => false;
        void ICollection.CopyTo(Array array, int index) => ((ICollection)_items).CopyTo(array, index);
    }

    /// <summary>A SAL dynamic array of numbers.</summary>
    [Serializable]
    public class SalNumericArray<T> : SalArray<T>
    {
        public SalNumericArray()
        {
        }

        public SalNumericArray(Bounds bounds) : base(bounds)
        {
        }
    }
}
