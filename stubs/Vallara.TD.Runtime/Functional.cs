// Stand-in for the 4GL runtime library: functional classes, function contexts, and the lookup
// of the :names that SQL statements bind and fetch into.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Vallara.TD.Runtime.Database;
using Vallara.TD.Runtime.Web;

namespace Vallara.TD.Runtime.SalSystem
{
    /// <summary>An object whose fields SQL :names can name.</summary>
    public interface IVariableLookup
    {
    }

    /// <summary>A functional class as a variable scope.</summary>
    public interface IVarLookupFunClass : IVariableLookup
    {
    }

    /// <summary>The base of the application's functional classes.</summary>
    [Serializable]
    public class SalFunctionalClass : IVariableLookup
    {
        public SalFunctionalClass()
        {
        }

        /// <summary>A method of this class by name, visibility and parameter count; null when there is none.</summary>
        protected virtual MethodInfo GetMethodInfo(string methodName, MethodVisibility visibility, int parCount)
        {
            return Lookup.Method(this, methodName, visibility, parCount);
        }

        /// <summary>A property of this class by name and visibility; null when there is none.</summary>
        protected virtual PropertyInfo GetPropertyInfoInternal(string propertyName, MethodVisibility visibility)
        {
            return Lookup.Property(this, propertyName, visibility);
        }
    }

    /// <summary>The local variables of a function; the object it was made for is its parent scope.</summary>
    public class SalFunctionContext : IVariableLookup
    {
        public SalFunctionContext(IVariableLookup pCtx)
        {
            Parent = pCtx;
        }

        internal IVariableLookup Parent { get; }
    }

    /// <summary>The scope a SQL statement reads its binds from and writes its INTO targets to.</summary>
    public class SalContext
    {
        private readonly IVariableLookup _scope;

        public SalContext(IVariableLookup scope)
        {
            _scope = scope;
        }

        public SalContext(IVariableLookup scope, object unused) : this(scope)
        {
        }

        /// <summary>The value a name stands for: :x, :a.b, :arr[i].b.</summary>
        public object Get(string name)
        {
            Variable variable = Resolve(name);
            return variable.Get();
        }

        /// <summary>Stores a value into the variable a name stands for, converted to its type.</summary>
        public void Set(string name, object value)
        {
            Variable variable = Resolve(name);
            variable.Set(Values.ConvertTo(value, variable.Type));
        }

        public Type TypeOf(string name) => Resolve(name).Type;

        /// <summary>
        /// Finds the first part among the fields of the scope, then of its parents, then of the
        /// session object; the later parts are fields (.x) and array elements ([v], v looked up
        /// the same way).
        /// </summary>
        private Variable Resolve(string name)
        {
            List<string> parts = Split(name.TrimStart(':'));
            object owner = null;
            FieldInfo field = null;
            foreach (object scope in Scopes())
            {
                field = Lookup.Field(scope, parts[0]);
                if (field != null)
                {
                    owner = scope;
                    break;
                }
            }
            if (field == null)
                throw new SalSqlException("The bind variable " + name + " is not known", 1);

            var variable = new Variable(owner, field);
            for (int i = 1; i < parts.Count; i++)
            {
                string part = parts[i];
                if (part.StartsWith("["))
                {
                    int index = Convert.ToInt32(Values.ConvertTo(Get(part.Substring(1, part.Length - 2)), typeof(decimal)), CultureInfo.InvariantCulture);
                    variable = variable.Element(index);
                }
                else
                {
                    object holder = variable.Get();
                    FieldInfo member = holder == null ? null : Lookup.Field(holder, part);
                    if (member == null)
                        throw new SalSqlException("The bind variable " + name + " is not known", 1);
                    variable = new Variable(holder, member);
                }
            }
            return variable;
        }

        private IEnumerable<object> Scopes()
        {
            for (object scope = _scope; scope != null; scope = (scope as SalFunctionContext)?.Parent)
                yield return scope;
            GlobalSessionState session = GlobalSessionState.Get;
            if (session != null)
                yield return session;
        }

        private static List<string> Split(string name)
        {
            var parts = new List<string>();
            int start = 0;
            for (int i = 0; i <= name.Length; i++)
            {
                if (i == name.Length || name[i] == '.' || name[i] == '[')
                {
                    if (i > start)
                        parts.Add(name.Substring(start, i - start));
                    if (i < name.Length && name[i] == '[')
                    {
                        int end = name.IndexOf(']', i);
                        parts.Add(name.Substring(i, end - i + 1));
                        i = end;
                    }
                    start = i + 1;
                }
            }
            return parts;
        }

        /// <summary>A field of an object, or an element of a SAL array.</summary>
        private sealed class Variable
        {
            private readonly object _owner;
            private readonly FieldInfo _field;
            private readonly object _array;
            private readonly int _index;
            public readonly Type Type;

            public Variable(object owner, FieldInfo field)
            {
                _owner = owner;
                _field = field;
                Type = field.FieldType;
            }

            private Variable(object array, int index, Type type)
            {
                _array = array;
                _index = index;
                Type = type;
            }

            public object Get() => _field != null ? _field.GetValue(_owner) : Indexer().GetValue(_array, new object[] { _index });

            public void Set(object value)
            {
                if (_field != null)
                    _field.SetValue(_owner, value);
                else
                    Indexer().SetValue(_array, value, new object[] { _index });
            }

            public Variable Element(int index)
            {
                object array = Get();
                if (array == null)
                    throw new SalSqlException("The array is not set", 1);
                Type element = array.GetType().GetProperty("Item", new[] { typeof(int) }).PropertyType;
                return new Variable(array, index, element);
            }

            private PropertyInfo Indexer() => _array.GetType().GetProperty("Item", new[] { typeof(int) });
        }
    }

    /// <summary>A map of keys to values, built from pairs.</summary>
    [Serializable]
    public class SalMap
    {
        private readonly Dictionary<object, object> _map = new Dictionary<object, object>();

        public SalMap(params object[] pairs)
        {
            for (int i = 0; i + 1 < pairs.Length; i += 2)
                _map[pairs[i]] = pairs[i + 1];
        }
    }

    /// <summary>Reflection over fields, methods and properties of any accessibility, base classes included.</summary>
    internal static class Lookup
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static FieldInfo Field(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, All | BindingFlags.DeclaredOnly);
                if (field != null)
                    return field;
            }
            return null;
        }

        public static MethodInfo Method(object owner, string name, MethodVisibility visibility, int parCount)
        {
            foreach (MethodInfo method in owner.GetType().GetMethods(Flags(visibility)))
            {
                if (method.Name == name && method.GetParameters().Length == parCount)
                    return method;
            }
            return null;
        }

        public static PropertyInfo Property(object owner, string name, MethodVisibility visibility)
        {
            return owner.GetType().GetProperty(name, Flags(visibility));
        }

        private static BindingFlags Flags(MethodVisibility visibility)
        {
            return visibility == MethodVisibility.Public ? BindingFlags.Instance | BindingFlags.Public : All;
        }
    }
}
