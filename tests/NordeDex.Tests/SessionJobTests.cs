/*
 * Checks log-in, log-out, the start page and the stored display settings through the shared host.
 * Each test uses its own client, so its cookie session is independent of the others. The
 * activity-time test changes a row for the whole database and sets it back in a finally block.
 */
using System.Net;
using Xunit;

namespace NordeDex.Tests
{
    /// <summary>Log-in, log-out, start page and display settings (jobs N1, N3, N4, N15) over HTTP.</summary>
    [Collection("nordedex")]
    public class SessionJobTests
    {
        private readonly NordeDexHost _host;

        public SessionJobTests(NordeDexHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Logs DEMO in to NORDEDEX with the given password and returns the answer text: "0" on
        /// success, otherwise a message.
        /// </summary>
        private static string Login(System.Net.Http.HttpClient client, string password) =>
            NordeDexHost.Call(client, "Login.asmx/oLogin", new { sDatenbank_p = "NORDEDEX", sNutzer_p = "DEMO", sPasswort_p = password }).result.GetString();

        [Fact]
        public void N1_LogInAnswersTheCodesMessages()
        {
            var client = _host.Client();
            // The single database's name is available before any log-in.
            Assert.Equal("NORDEDEX", NordeDexHost.Call(client, "Login.asmx/oGetOneDatabase").result.GetString());
            Assert.Equal("Es wurde kein Passwort eingegeben.", Login(client, ""));
            Assert.Equal("Anmeldedaten sind ungültig.", Login(client, "wrong"));
            Assert.Equal("0", Login(client, "demo"));
            // A failed second log-in signs the session out; the single database stays the settings' one.
            Assert.Equal("Anmeldedaten sind ungültig.", NordeDexHost.Call(client, "Login.asmx/oLogin", new { sDatenbank_p = "NODB", sNutzer_p = "DEMO", sPasswort_p = "demo" }).result.GetString());
            // After that failure, the session logged in earlier is no longer accepted.
            Assert.NotEqual(HttpStatusCode.OK, NordeDexHost.Call(client, "Main.asmx/oGetToday").status);
            Assert.Equal("NORDEDEX", NordeDexHost.Call(client, "Login.asmx/oGetOneDatabase").result.GetString());
            // An empty database name logs in, so the single database is used.
            Assert.Equal("0", NordeDexHost.Call(client, "Login.asmx/oLogin", new { sDatenbank_p = "", sNutzer_p = "DEMO", sPasswort_p = "demo" }).result.GetString());
        }

        [Fact]
        public void N1_LogInOutsideTheActivityTimeIsRefused()
        {
            // TAGE 0 makes every log-in fall outside the activity time.
            _host.Sql("UPDATE SYSADM.O1_ACTIVITY SET TAGE = 0");
            try
            {
                Assert.Equal("Sie versuchen sich außerhalb der Aktivitätszeit von NordeDex anzumelden.", Login(_host.Client(), "demo"));
            }
            finally
            {
                // Set back to 127 in finally, since the other tests need to log in.
                _host.Sql("UPDATE SYSADM.O1_ACTIVITY SET TAGE = 127");
            }
        }

        [Fact]
        public void N3_LogOutEndsTheLogIn()
        {
            var client = _host.LoggedIn();
            Assert.Equal(HttpStatusCode.OK, NordeDexHost.Call(client, "Main.asmx/oGetToday").status);
            // After oLogout answers 0, the same client's cookie is refused.
            Assert.Equal(0, NordeDexHost.Call(client, "e.asmx/oLogout").result.GetDecimal());
            Assert.NotEqual(HttpStatusCode.OK, NordeDexHost.Call(client, "Main.asmx/oGetToday").status);
        }

        [Fact]
        public void N4_StartPageFlagsAndToday()
        {
            // The start page requires a logged-in session.
            Assert.NotEqual(HttpStatusCode.OK, NordeDexHost.Call(_host.Client(), "Main.asmx/oInit").status);
            var client = _host.LoggedIn();
            var page = NordeDexHost.Call(client, "Main.asmx/oInit").result;
            // Rights 3 and 10 are granted, but the module licence is not: the tiles stay off.
            Assert.False(page.GetProperty("bZM_Adressdaten_i").GetBoolean());
            Assert.False(page.GetProperty("bZM_Kalender_i").GetBoolean());
            // The date uses the "/Date(...)/" JSON form of ASP.NET web services.
            Assert.StartsWith("/Date(", NordeDexHost.Call(client, "Main.asmx/oGetToday").result.GetString());
        }

        [Fact]
        public void N15_DisplaySettingsAreKeptInTheProfile()
        {
            var client = _host.LoggedIn();
            // Three countries are offered for formatting.
            Assert.Equal(3, NordeDexHost.Call(client, "Config.asmx/GetLaender").result.GetProperty("cLaender_i").GetArrayLength());
            // Country 41 becomes the formatting country. A second log-in below reads it back as
            // Schweiz, so the choice is stored in the user's profile rather than the session.
            NordeDexHost.Call(client, "Config.asmx/SetFormatierungLand", new { cLand_p = new { nId_i = 41 } });
            // Both price display switches answer true on change.
            Assert.True(NordeDexHost.Call(client, "dlgDokumentConfig.asmx/oChangePrieseShowStandard", new { bSet_p = true }).result.GetBoolean());
            Assert.True(NordeDexHost.Call(client, "dlgDokumentConfig.asmx/oChangePrieseShow", new { bSet_p = false }).result.GetBoolean());

            var again = _host.LoggedIn();
            Assert.Equal("Schweiz", NordeDexHost.Call(again, "Config.asmx/GetFormatierungLand").result.GetProperty("sName_i").GetString());
        }
    }
}
