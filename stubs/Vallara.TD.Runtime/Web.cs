// Stand-in for the 4GL runtime library: the web session and the page attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using Vallara.TD.Runtime.SalSystem;

namespace Vallara.TD.Runtime.Web
{
    /// <summary>
    /// The base of the application's session class: one instance per ASP.NET session (the
    /// application's class marked [MobileState] that derives from this one), made on first use.
    /// It also keeps the session's log-in: who is signed in and with which rights.
    /// </summary>
    [Serializable]
    public class GlobalSessionState : IVariableLookup
    {
        private const string SessionKey = "Vallara.TD.Runtime.GlobalSessionState";
        private static Type _sessionType;

        [ThreadStatic]
        private static GlobalSessionState _threadInstance;

        private string _user;
        private HashSet<string> _rights;

        /// <summary>The first database the session connected to, for statements run without a handle.</summary>
        internal string DefaultConnectionString;
        internal string DefaultProvider;

        /// <summary>The current session's instance.</summary>
        public static GlobalSessionState Get
        {
            get
            {
                var session = HttpContext.Current?.Session;
                if (session == null)
                    return _threadInstance ?? (_threadInstance = Create());
                if (!(session[SessionKey] is GlobalSessionState state))
                {
                    state = Create();
                    session[SessionKey] = state;
                }
                return state;
            }
        }

        private static GlobalSessionState Create()
        {
            if (_sessionType == null)
            {
                _sessionType = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                    .FirstOrDefault(t => typeof(GlobalSessionState).IsAssignableFrom(t) && t.IsDefined(typeof(MobileStateAttribute), false))
                    ?? typeof(GlobalSessionState);
            }
            return (GlobalSessionState)Activator.CreateInstance(_sessionType);
        }

        /// <summary>
        /// The instance of an ASP.NET session where there is no request (at its end), made the
        /// current one of this thread; null when the session has none.
        /// </summary>
        public static GlobalSessionState Attach(System.Web.SessionState.HttpSessionState session)
        {
            _threadInstance = session?[SessionKey] as GlobalSessionState;
            return _threadInstance;
        }

        /// <summary>Ends the current session's instance (the next Get makes a new one).</summary>
        internal static void Drop()
        {
            var session = HttpContext.Current?.Session;
            if (session != null)
                session.Remove(SessionKey);
            _threadInstance = null;
        }

        /// <summary>Marks the session as signed in by the user, with the rights given by number.</summary>
        public void SignIn(string user, IEnumerable<string> rights)
        {
            _user = user;
            _rights = new HashSet<string>(rights ?? Enumerable.Empty<string>());
        }

        public bool IsAuthenticated => _user != null;

        public bool HasRight(string right) => _rights != null && _rights.Contains(right);

        public MethodInfo GetMethodInfo(string methodName, MethodVisibility visibility, int parCount)
        {
            return Lookup.Method(this, methodName, visibility, parCount);
        }

        public PropertyInfo GetFunctionalClassPropertyInfoInternal(string propertyName, MethodVisibility visibility)
        {
            return Lookup.Property(this, propertyName, visibility);
        }
    }

    /// <summary>The service may be called only by a signed-in session.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class RequiresAuthenticationAttribute : Attribute
    {
    }

    /// <summary>The service may be called only with the right of this number.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class AuthorizeAttribute : Attribute
    {
        public AuthorizeAttribute(string rights)
        {
            Rights = rights;
        }

        public string Rights { get; }
    }

    /// <summary>The kind of page a service belongs to (client metadata).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PageTypeAttribute : Attribute
    {
        public PageTypeAttribute(PageTypes pageType)
        {
            PageType = pageType;
        }

        public PageTypes PageType { get; }
    }

    public enum PageTypes
    {
        Page,
        PageWithMaster,
        PageWithoutMaster
    }

    /// <summary>Marks the application's session class.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class MobileStateAttribute : Attribute
    {
    }
}
