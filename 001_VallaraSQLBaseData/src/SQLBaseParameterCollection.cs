using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Runtime.InteropServices;

namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// Represents a collection of parameters relevant to a <see cref="SQLBaseCommand"/>
    /// as well as their respective mappings to columns in a <see cref="DataSet"/>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The number of the parameters in the collection must be equal to the number of
    /// parameter placeholders within the command text, or an exception will be generated.
    /// </para>
    /// <para>
    /// If the SQLBase Server does not support named parameters, parameters must be added into
    /// the <c>SQLBaseParameterCollection</c> in the same order as the placeholders within
    /// the <c>SQLBase</c> command, as this provider does not support the use of named parameters.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    public class SQLBaseParameterCollection : DbParameterCollection
    {
        #region Fields
        /// <summary>
        /// Stores the command the parameters are associated with.
        /// </summary>
        SQLBaseCommand m_cmd;

        /// <summary>
        /// Backing list in insertion order; with positional placeholders this order is the order
        /// values are bound to the command text.
        /// </summary>
        private List<SQLBaseParameter> parameters;
        #endregion


        #region Constructors
        /// <summary>
        /// Every parameter added later gets this command assigned, so the collection must be
        /// created by the command that owns it.
        /// </summary>
        internal SQLBaseParameterCollection(SQLBaseCommand cmd)
        {
            m_cmd = cmd;
            parameters = new List<SQLBaseParameter>();
        }
        #endregion


        #region Properties
        /// <summary>
        /// Gets the number of parameters in the parameter collection.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int Count
        {
            get
            {
                return parameters.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the System.Collections.IList has a fixed size.
        /// </summary>
        public override bool IsFixedSize
        {
            get
            {
                return ((System.Collections.IList)parameters).IsFixedSize;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the System.Collections.IList is read-only.
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                return ((System.Collections.IList)parameters).IsReadOnly;
            }
        }

        /// <summary>
        /// Gets a value indicating whether access to the System.Collections.ICollection is synchronized.
        /// </summary>
        public override bool IsSynchronized
        {
            get
            {
                return ((System.Collections.ICollection)parameters).IsSynchronized;
            }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the parameter collection.
        /// </summary>
        public override object SyncRoot
        {
            get
            {
                return ((System.Collections.ICollection)parameters).SyncRoot;
            }
        }

        /// <summary>
        /// Returns the <see cref="SQLBaseParameter"/> from the collection with the specified <paramref name="parameterName"/>.
        /// </summary>
        /// <param name="parameterName">The case sensitive name of the <see cref="SQLBaseParameter"/> to retrieve or set.</param>
        /// <returns>The referenced <see cref="SQLBaseParameter"/>.</returns>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new SQLBaseParameter this[string parameterName]
        {
            // A missing name gives IndexOf -1, so the list indexer throws
            // ArgumentOutOfRangeException rather than returning null.
            get { return this[IndexOf(parameterName)]; }
            // Setting by name replaces the parameter only where the name is already present; a
            // missing name throws instead of adding a new one.
            set { this[IndexOf(parameterName)] = value; }
        }

        /// <summary>
        /// Returns the <see cref="SQLBaseParameter"/> from the collection with the specified <paramref name="index"/>.
        /// </summary>
        /// <param name="index">The index of the <see cref="SQLBaseParameter"/> to retrieve or set.</param>
        /// <returns>The referenced <see cref="SQLBaseParameter"/>.</returns>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new SQLBaseParameter this[int index]
        {
            get { return parameters[index]; }
            // Direct replacement skips the null, parent and duplicate-name checks that Add
            // performs.
            set { parameters[index] = value; }
        }

        #endregion


        #region Methods
        /// <summary>
        /// Adds a new <see cref="SQLBaseParameter"/> with the specified name and value to the list and returns the value from the <paramref name="value"/> parameter.
        /// </summary>
        /// <param name="parameterName">The case sensitive name of the <see cref="SQLBaseParameter"/> to add.</param>
        /// <param name="value">The value of the <see cref="SQLBaseCommand"/> to use when executed.</param>
        /// <returns>The newly added <see cref="SQLBaseParameter"/> object with the specified <paramref name="parameterName"/> and <paramref name="value"/>.</returns>
        public SQLBaseParameter Add(string parameterName, object value)
        {
            return Add(new SQLBaseParameter(parameterName, value));
        }

        /// <summary>
        /// Adds a new <see cref="SQLBaseParameter"/> with the specified name and <see cref="DbType"/> to the list and returns the value from the <paramref name="type"/> parameter.
        /// </summary>
        /// <param name="parameterName">The case sensitive name of the <see cref="SQLBaseParameter"/> to add.</param>
        /// <param name="type">The <see cref="DbType"/> of the <see cref="SQLBaseParameter"/> to add.</param>
        /// <returns>The newly added <see cref="SQLBaseParameter"/> object with the specified <paramref name="parameterName"/> and <see cref="DbType"/>.</returns>
        public SQLBaseParameter Add(string parameterName, DbType type)
        {
            return Add(new SQLBaseParameter(parameterName, type));
        }

        /// <summary>
        /// Adds a new <see cref="SQLBaseParameter"/> with the specified name, <see cref="DbType"/>, and size to the collection.
        /// </summary>
        /// <param name="parameterName">The case sensitive name of the <see cref="SQLBaseParameter"/> to add.</param>
        /// <param name="dbType">One of the <see cref="DbType"/> values.</param>
        /// <param name="size">The length of the parameter.</param>
        /// <returns>The newly added <see cref="SQLBaseParameter"/> object with the specified <paramref name="parameterName"/>, <see cref="DbType"/>, and <paramref name="size"/>.</returns>
        public SQLBaseParameter Add(string parameterName, DbType dbType, int size)
        {
            return Add(new SQLBaseParameter(parameterName, dbType, size));
        }

        /// <summary>
        /// Adds a new <see cref="SQLBaseParameter"/> with the specified name, <see cref="DbType"/>, size and source column to the collection.
        /// </summary>
        /// <param name="parameterName">The case sensitive name of the <see cref="SQLBaseParameter"/> to add.</param>
        /// <param name="dbType">One of the <see cref="DbType"/> values.</param>
        /// <param name="size">The length of the parameter.</param>
        /// <param name="sourceColumn">The name of the source column if used in a <see cref="DataSet"/>.</param>
        /// <returns>The newly added <see cref="SQLBaseParameter"/> object with the specified <paramref name="parameterName"/>, <see cref="DbType"/>, and <paramref name="size"/>.</returns>
        public SQLBaseParameter Add(string parameterName, DbType dbType, int size, string sourceColumn)
        {
            return Add(new SQLBaseParameter(parameterName, dbType, size, sourceColumn));
        }

        /// <summary>
        /// Adds a new <see cref="SQLBaseParameter"/> with the specified name, <see cref="DbType"/>, and source column to the collection.
        /// </summary>
        /// <param name="parameterName">The case sensitive name of the <see cref="SQLBaseParameter"/> to add.</param>
        /// <param name="dbType">One of the <see cref="DbType"/> values.</param>
        /// <param name="sourceColumn">The name of the source column if used in a <see cref="DataSet"/>.</param>
        /// <returns>The newly added <see cref="SQLBaseParameter"/> object with the specified <paramref name="parameterName"/>, <see cref="DbType"/>, and <paramref name="sourceColumn"/>.</returns>
        public SQLBaseParameter Add(string parameterName, DbType dbType, string sourceColumn)
        {
            return Add(new SQLBaseParameter(parameterName, dbType, sourceColumn));
        }

        /// <summary>
        /// Add the specified <see cref="SQLBaseParameter"/> to the list.
        /// </summary>
        /// <param name="value">The <see cref="SQLBaseParameter"/> object to add to the list.</param>
        /// <returns>The added parameter.</returns>
        public SQLBaseParameter Add(SQLBaseParameter value)
        {
            // The lock on SyncRoot covers only Add; Insert, Remove, Clear and the indexers take no
            // lock.
            lock (SyncRoot)
            {
                if (value == null)
                    throw new ArgumentException("The value parameter is null.");

                // A parameter may belong to only one collection; Remove and RemoveAt clear Parent
                // so it can be added again.
                if (value.Parent != null)
                    throw new ArgumentException(
                        "The SQLBaseParameter specified in the value parameter is already added to this or another SQLBaseParameterCollection."
                    );

                // Null and empty names are normalized to empty and skip the duplicate check, so
                // several unnamed positional parameters may coexist.
                if (value.ParameterName == null || value.ParameterName.Length == 0)
                {
                    value.ParameterName = string.Empty;
                }
                else if (IndexOf(value.ParameterName) != -1)
                {
                    throw new ArgumentException("SQLBaseParameterCollection already contains SQLBaseParameter with ParameterName '" + value.ParameterName + "'.");
                }

                // Binds the parameter to this collection's command before it becomes visible in
                // the list.
                value.m_cmd = m_cmd;

                parameters.Add(value);
                return value;
            }
        }

        /// <summary>
        /// Adds the specified object to the <see cref="SQLBaseParameterCollection"/>.
        /// </summary>
        /// <param name="value">The <see cref="SQLBaseParameter"/> to add to the collection.</param>
        /// <returns>The index of the new <see cref="SQLBaseParameter"/> object.</returns>
        public override int Add(object value)
        {
            if (!(value is SQLBaseParameter))
                throw new InvalidCastException("The parameter passed was not a SQLBaseParameter.");
            // The index is looked up after adding; with no duplicates by reference this is the
            // last position, Count - 1.
            return IndexOf(Add(value as SQLBaseParameter));
        }

        /// <summary>
        /// Adds an array of items to the collection.
        /// </summary>
        /// <param name="values">The array of <see cref="SQLBaseParameter"/> objects to add to the collection.</param>
        public void AddRange(SQLBaseParameter[] values)
        {
            AddRange((Array)values);
        }

        /// <summary>
        /// Adds an array of items with the specified values to the <see cref="IDataParameterCollection"/>.
        /// </summary>
        /// <param name="values">An array of source <see cref="SQLBaseParameter"/> objects to be added to the collection.</param>
        public override void AddRange(Array values)
        {
            // Each element is cast, so a non-SQLBaseParameter element throws InvalidCastException;
            // items added before the failure stay in the collection.
            foreach (SQLBaseParameter p in values)
            {
                Add(p);
            }
        }

        /// <summary>
        /// Add a <see cref="SQLBaseParameter"/> with the parameter name and value.
        /// </summary>
        /// <param name="parameterName">The name of the parameter.</param>
        /// <param name="value">The value to be added.</param>
        /// <returns>The instance of <see cref="SQLBaseParameter"/> that was added.</returns>
        public SQLBaseParameter AddWithValue(string parameterName, object value)
        {
            return Add(new SQLBaseParameter(parameterName, value));
        }

        /// <summary>
        /// Removes all parameters from the collection.
        /// </summary>
        public override void Clear()
        {
            // Parent is not reset on the cleared parameters here.
            parameters.Clear();
        }

        /// <summary>
        /// Determines whether the specified <see cref="SQLBaseParameter"/> is in this collection.
        /// </summary>
        /// <param name="value">The <see cref="SQLBaseParameter"/> to locate in the collection.</param>
        /// <returns><b>true</b> if the <see cref="SQLBaseParameter"/> is in the collection; otherwise <b>false</b>.</returns>
        public bool Contains(SQLBaseParameter value)
        {
            return parameters.Contains(value);
        }

        /// <summary>
        /// Gets a value indicating whether a <see cref="SQLBaseParameter"/> with the specified
        /// value is in the collection.
        /// </summary>
        /// <param name="value">The <see cref="SQLBaseParameter"/> to lookup in the collection.</param>
        /// <returns><b>true</b> if the <see cref="SQLBaseParameter"/> value exists in the collection; otherwise <b>false</b>.</returns>
        /// <exception cref="InvalidCastException">The input value was not a <see cref="SQLBaseParameter"/> object.</exception>
        public override bool Contains(object value)
        {
            // The cast throws InvalidCastException for any other type; null casts cleanly and is
            // looked up as null.
            return (parameters as System.Collections.IList).Contains((SQLBaseParameter)value);
        }

        /// <summary>
        /// Determines whether a <see cref="SQLBaseParameter"/> with the specified SQLBaseParameter.ParameterName is
        /// in this collection.
        /// </summary>
        /// <param name="parameterName">The SQLBaseParameter.ParameterName of the <see cref="SQLBaseParameter"/> to locate in the collection.</param>
        /// <returns>
        /// <b>true</b> if a <see cref="SQLBaseParameter"/> with the specified SQLBaseParameter.ParameterName is
        /// in the collection; otherwise <b>false</b>.
        /// </returns>
        public override bool Contains(string parameterName)
        {
            return (-1 != IndexOf(parameterName));
        }

        /// <summary>
        /// Copies <see cref="SQLBaseParameter"/> objects from the collection to the array
        /// at the specified index.
        /// </summary>
        /// <param name="array">The array to copy the collection to.</param>
        /// <param name="index">The starting index to copy to.</param>
        public void CopyTo(SQLBaseParameter[] array, int index)
        {
            parameters.CopyTo(array, index);
        }

        /// <summary>
        /// Copies parameter from the collection to a specified array.
        /// </summary>
        /// <param name="array">
        /// The array to which to copy the parameter from the collection.
        /// If the method succeeds, the parameter array contains a copy of each
        /// parameter in the collection.
        /// </param>
        /// <param name="index">
        /// The zero-based index in array at which copying begins.
        /// </param>
        public override void CopyTo(Array array, int index)
        {
            ((System.Collections.ICollection)parameters).CopyTo(array, index);
        }


        /// <summary>
        /// Retrieves an <see cref="System.Collections.IEnumerator"/> that iterates over items in the
        /// collection.
        /// </summary>
        /// <remarks>
        /// The returned <see cref="System.Collections.IEnumerator"/> object is enumerated in the Visual Basic container-based
        /// for each ... next order.
        /// Remove or add items to the collection while enumerating over it
        /// causes a <see cref="NotSupportedException"/> exception.
        /// </remarks>
        public override System.Collections.IEnumerator GetEnumerator()
        {
            return parameters.GetEnumerator();
        }


        /// <summary>
        /// Gets the location of the parameter within the collection.
        /// </summary>
        /// <param name="item">The <see cref="SQLBaseParameter"/> to search the collection for.</param>
        /// <returns>
        /// The index of the parameter within the collection.
        /// If the value isn't found, -1 is returned.
        /// </returns>
        public int IndexOf(SQLBaseParameter item)
        {
            return parameters.IndexOf(item);
        }

        /// <summary>
        /// Gets the location of the parameter within the collection.
        /// </summary>
        /// <param name="item">The <see cref="SQLBaseParameter"/> to search the collection for.</param>
        /// <returns>
        /// The index of the parameter within the collection.
        /// If the value isn't found, -1 is returned.
        /// </returns>
        /// <exception cref="InvalidCastException">The input value was not a <see cref="SQLBaseParameter"/> object.</exception>
        public override int IndexOf(object item)
        {
            return parameters.IndexOf((SQLBaseParameter)item);
        }

        /// <summary>
        /// Gets the location of a <see cref="SQLBaseParameter"/> with the specified <paramref name="parameterName"/>
        /// within the collection.
        /// </summary>
        /// <param name="parameterName">The <see cref="SQLBaseParameter"/> to search the collection for.</param>
        /// <returns>
        /// The zero-based index of <see cref="SQLBaseParameter"/> with the specified <paramref name="parameterName"/>.
        /// If the value isn't found, -1 is returned.
        /// </returns>
        public override int IndexOf(string parameterName)
        {
            int i = 0;
            foreach (SQLBaseParameter p in parameters)
            {
                // The first match in list order wins, so with duplicate names only the earliest
                // one is found.
                if (GlobalizationHelper.CultureAwareCompare(p.ParameterName, parameterName))
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

        /// <summary>
        /// Inserts a <see cref="SQLBaseParameter"/> into the collection at the specified parameter
        /// index.
        /// </summary>
        /// <param name="index">The zero-based index where the parameter is to be inserted within the collection.</param>
        /// <param name="item">The <see cref="SQLBaseParameter"/> to be inserted in the collection.</param>
        /// <remarks>
        /// If the <paramref name="index"/> equals the number of items in the <c>SQLBaseParameterCollection</c>,
        /// then the item is appended to the collection.
        /// </remarks>
        public void Insert(int index, SQLBaseParameter item)
        {
            // Insert bypasses the validation in Add, so it neither assigns the command nor checks
            // for duplicates.
            parameters.Insert(index, item);
        }

        /// <summary>
        /// Inserts a <see cref="SQLBaseParameter"/> into the collection at the specified parameter
        /// index.
        /// </summary>
        /// <param name="index">The zero-based index where the parameter is to be inserted within the collection.</param>
        /// <param name="item">The <see cref="SQLBaseParameter"/> to be inserted in the collection.</param>
        /// <remarks>
        /// If the <paramref name="index"/> equals the number of items in the <c>SQLBaseParameterCollection</c>,
        /// then the item is appended to the collection.
        /// </remarks>
        /// <exception cref="InvalidCastException">The object passed was not a recognized type that can be added to the collection.</exception>
        public override void Insert(int index, object item)
        {
            parameters.Insert(index, (SQLBaseParameter)item);
        }

        /// <summary>
        /// Removes the specified <see cref="SQLBaseParameter"/> from the collection.
        /// </summary>
        /// <param name="item">The <see cref="SQLBaseParameter"/> object to remove from the <see cref="SQLBaseParameterCollection"/>.</param>
        /// <exception cref="ArgumentException">The specified <see cref="SQLBaseParameter"/> is null.</exception>
        /// <exception cref="SystemException">The specified <see cref="SQLBaseParameter"/> does not exist in the collection.</exception>
        public void Remove(SQLBaseParameter item)
        {
            if (item == null)
                throw new ArgumentException("The parameter passed was not a SQLBaseParameter.");

            // Contains compares by instance, so an equal but separate parameter is reported as
            // missing.
            if (!Contains(item))
                throw new System.SystemException
                ("The parameter does not exist in the collection.");

            parameters.Remove(item);
            item.Parent = null;
        }

        /// <summary>
        /// Removes the specified <see cref="SQLBaseParameter"/> from the collection.
        /// </summary>
        /// <param name="item">The <see cref="SQLBaseParameter"/> object to remove from the <see cref="SQLBaseParameterCollection"/>.</param>
        /// <exception cref="InvalidCastException">The specified object was not a <see cref="SQLBaseParameter"/> object.</exception>
        /// <exception cref="SystemException">The specified <see cref="SQLBaseParameter"/> does not exist in the collection.</exception>
        public override void Remove(object item)
        {
            if (!(item is SQLBaseParameter))
                throw new InvalidCastException(
                "The parameter passed was not a SQLBaseParameter.");

            if (!(parameters as System.Collections.IList).Contains(item))
                throw new System.SystemException
                ("The parameter does not exist in the collection.");

            parameters.Remove((SQLBaseParameter)item);
            ((SQLBaseParameter)item).Parent = null;
        }

        /// <summary>
        /// Removes the specified <see cref="SQLBaseParameter"/> from the collection using a specific index.
        /// </summary>
        /// <param name="index">The zero-based index of the parameter.</param>
        /// <exception cref="IndexOutOfRangeException">The specified index does not exist.</exception>
        public override void RemoveAt(int index)
        {
            // A name lookup that fails yields -1 from RemoveAt(string) and ends up here as
            // IndexOutOfRangeException.
            if (index < 0 || index >= Count)
                throw new IndexOutOfRangeException("The specified index does not exist.");

            // The item is fetched before removal because the index is no longer valid afterwards.
            SQLBaseParameter param = this[index];

            parameters.RemoveAt(index);

            param.Parent = null;
        }

        /// <summary>
        /// Removes the specified <see cref="SQLBaseParameter"/> from the collection using a specific parameter name.
        /// </summary>
        /// <param name="parameterName">The name of the parameter.</param>
        public override void RemoveAt(string parameterName)
        {
            // An unknown name reaches the range check as -1 and throws.
            RemoveAt(IndexOf(parameterName));
        }

        /// <summary>
        /// Gets the database parameter object with the specified name.
        /// </summary>
        /// <param name="parameterName">The name of the parameter to find.</param>
        /// <returns>A <see cref="DbParameter"/> instance with the specified name if found.</returns>
        protected override DbParameter GetParameter(string parameterName)
        {
            return this[parameterName];
        }

        /// <summary>
        /// Gets the database parameter object with the specified index.
        /// </summary>
        /// <param name="index">The index location of the parameter object to find.</param>
        /// <returns>A <see cref="DbParameter"/> instance at the specified index if found.</returns>
        protected override DbParameter GetParameter(int index)
        {
            return this[index];
        }

        /// <summary>
        /// Sets the database parameter object at a specific index to the given value.
        /// </summary>
        /// <param name="index">The index location of the parameter object to replace.</param>
        /// <param name="value">The new <see cref="DbParameter"/> object.</param>
        protected override void SetParameter(int index, DbParameter value)
        {
            // A DbParameter of another provider type throws InvalidCastException.
            this[index] = (SQLBaseParameter)value;
        }

        /// <summary>
        /// Sets the database parameter object at a specific index to the given value.
        /// </summary>
        /// <param name="parameterName">The name of the parameter to replace.</param>
        /// <param name="value">The new <see cref="DbParameter"/> object.</param>
        protected override void SetParameter(string parameterName, DbParameter value)
        {
            this[parameterName] = (SQLBaseParameter)value;
        }
        #endregion
    }
}
