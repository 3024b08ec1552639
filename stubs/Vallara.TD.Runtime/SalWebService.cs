// Stand-in for the 4GL runtime library: the base of the web services.
using System;
using System.Linq;
using System.Web;
using System.Web.Services;
using Vallara.TD.Runtime.Web;

namespace Vallara.TD.Runtime.SalSystem
{
    /// <summary>A web service of the application, with the security check its methods begin with.</summary>
    public class SalWebService : WebService, IVariableLookup
    {
        public SalWebService()
        {
        }

        /// <summary>
        /// Refuses the call (HTTP 401) when the service requires authentication and the session
        /// is not signed in, and (HTTP 403) when it names a right the session lacks.
        /// </summary>
        protected void CheckSecurity()
        {
            Type type = GetType();
            GlobalSessionState session = GlobalSessionState.Get;
            if (type.IsDefined(typeof(RequiresAuthenticationAttribute), true) && !session.IsAuthenticated)
                throw new HttpException(401, "Not signed in.");
            foreach (AuthorizeAttribute authorize in type.GetCustomAttributes(typeof(AuthorizeAttribute), true).Cast<AuthorizeAttribute>())
            {
                if (!session.IsAuthenticated || !session.HasRight(authorize.Rights))
                    throw new HttpException(403, "The right " + authorize.Rights + " is missing.");
            }
        }

        /// <summary>An uploaded file of the request under that name, when there is one; else the data stays.</summary>
        protected void LoadFile(string fieldName, ref byte[] data)
        {
            HttpPostedFile file = HttpContext.Current?.Request.Files[fieldName];
            if (file == null)
                return;
            data = new byte[file.ContentLength];
            int read = 0;
            while (read < data.Length)
            {
                int n = file.InputStream.Read(data, read, data.Length - read);
                if (n <= 0)
                    break;
                read += n;
            }
        }
    }
}
