/*
 * Checks the address, case and own-company services end to end. Each test logs a fresh client in
 * as the demo user through the shared host, posts JSON to an asmx method with NordeDexHost.Call,
 * and compares fields of the unwrapped answer with rows of the seeded NORDEDEX database. All
 * classes of the "nordedex" collection share one host and one database. The test that takes a
 * right away therefore puts it back in a finally block, so no later test sees the change. Most
 * list checks go through NordeDexHost.Texts, which compares the rows in the order the answer gives
 * them.
 */
using System.Linq;
using System.Net;
using System.Text.Json;
using Xunit;

namespace NordeDex.Tests
{
    /// <summary>Addresses, one address, cases and the own company (jobs N5, N6, N10, N14) over HTTP.</summary>
    [Collection("nordedex")]
    public class AddressJobTests
    {
        /// <summary>
        /// One host for the whole collection, handed in by xUnit through the constructor; changes
        /// to its database persist from test to test.
        /// </summary>
        private readonly NordeDexHost _host;

        public AddressJobTests(NordeDexHost host)
        {
            _host = host;
        }

        [Fact]
        public void N5_SearchFindsTheAddressesOfTheUsersArea()
        {
            var client = _host.LoggedIn();
            // Muster Süd OHG matches the name too, but lies outside the demo user's area.
            Assert.Equal(new[] { "Muster Bau GmbH", "Mustermann KG" },
                NordeDexHost.Texts(NordeDexHost.Call(client, "AdressenUebersicht.asmx/oGetAdressen", new { cAdresse_p = new { sName1_i = "muster" } }).result, "sName1_i"));
            // A name with no match comes back as an empty array in a normal answer, not as a
            // fault.
            Assert.Equal(0, NordeDexHost.Call(client, "AdressenUebersicht.asmx/oGetAdressen", new { cAdresse_p = new { sName1_i = "xyz" } }).result.GetArrayLength());
        }

        [Fact]
        public void N5_UserWithoutRight3IsRefused()
        {
            // Removes the row that grants right 3 to staff member 1; the refusal below shows that
            // the demo user's search depends on that row.
            _host.Sql("DELETE FROM SYSADM.S11FIRMA_MRECHTE WHERE MITARB = 1 AND RECHT = 3");
            try
            {
                // The log-in happens after the delete, so this session starts without the right.
                var client = _host.LoggedIn();
                var refused = NordeDexHost.Call(client, "AdressenUebersicht.asmx/oGetAdressen", new { cAdresse_p = new { sName1_i = "muster" } });
                // A refused call has no "d" wrapper, so Call returns the whole fault body, whose
                // Message names the missing right.
                Assert.NotEqual(HttpStatusCode.OK, refused.status);
                Assert.Equal("The right 3 is missing.", refused.result.GetProperty("Message").GetString());
            }
            finally
            {
                // Restored even when an assertion fails, because the other search tests need this
                // right.
                _host.Sql("INSERT INTO SYSADM.S11FIRMA_MRECHTE (MITARB, RECHT) VALUES (1, 3)");
            }
        }

        [Fact]
        public void N6_OneAddressWithEverythingAboutIt()
        {
            var client = _host.LoggedIn();
            // Address ID 1 together with type 1. The oGetAdresseByID call below shows that ID 1
            // with type 2 is a different address, so both parts go to every detail call.
            var address = new { nAdressID_p = 1, nAdressTyp_p = 1 };
            Assert.True(NordeDexHost.Call(client, "AdressenKopf.asmx/oInit").result.GetProperty("bRechtUmsatz_i").GetBoolean());
            Assert.Equal("MUSTER", NordeDexHost.Call(client, "AdressenKopf.asmx/oGetAdresse", new { cAdresse_p = new { nID_i = 1, nAdressTyp_i = 1 } }).result.GetProperty("sMcode_i").GetString());
            Assert.Equal("Glaswerk Süd AG", NordeDexHost.Call(client, "AdressenKopf.asmx/oGetAdresseByID", new { nID_p = 1, nAdressTyp_p = 2 }).result.GetProperty("sName1_i").GetString());
            // The blocked contact is left out; a classifier without a value shows its default.
            Assert.Equal(new[] { "Anna Berg" }, NordeDexHost.Texts(NordeDexHost.Call(client, "AdressenKopf.asmx/oGetMitarbeiter", address).result, "sKlarname_i"));
            Assert.Equal(new[] { "A", "Nord" }, NordeDexHost.Texts(NordeDexHost.Call(client, "AdressenKopf.asmx/oGetKlassifikatoren", address).result, "sWert_i"));
            Assert.Equal(new[] { "Adressen" }, NordeDexHost.Texts(NordeDexHost.Call(client, "AdressenKopf.asmx/oGetModule", new { nAdressID_p = 1 }).result, "sModul_i"));
            var turnover = NordeDexHost.Call(client, "AdressenKopf.asmx/oGetUmsätze", address).result;
            Assert.Equal(1200.5m, turnover.GetProperty("nUmsatzAktJahr_i").GetDecimal());
            // Only the end of the formatted text is checked: two decimal places followed by a
            // trailing euro sign.
            Assert.EndsWith("50 €", turnover.GetProperty("sUmsatzAktJahr_i").GetString());
            // Single also fails the test unless exactly one rack is listed.
            Assert.Equal("G-17", NordeDexHost.Texts(NordeDexHost.Call(client, "AdressenKopf.asmx/oGetGestelle", address).result, "sGestellNr_i").Single());
            Assert.Equal(new[] { "Fenster Neubau" }, NordeDexHost.Texts(NordeDexHost.Call(client, "AdressenKopf.asmx/oGetVorgang", new { nAdressID_p = 1, nAdressTyp_p = 1, bAbgeschlossen_p = false }).result, "sBetreff_i"));
            // The same method with the flag set returns two cases for this address.
            Assert.Equal(2, NordeDexHost.Call(client, "AdressenKopf.asmx/oGetVorgang", new { nAdressID_p = 1, nAdressTyp_p = 1, bAbgeschlossen_p = true }).result.GetArrayLength());
            // The area choices start with an empty entry ahead of the named areas.
            Assert.Equal(new[] { "", "Nord", "Süd" }, NordeDexHost.Call(client, "AdressenKopf.asmx/oGetSpezifikationen").result.GetProperty("sBereich_i").EnumerateArray().Select(e => e.GetString()));
            Assert.Equal(1, NordeDexHost.Call(client, "AdressenKopf.asmx/oGetDateiarchivRef", address).result.GetProperty("nRef1_i").GetDecimal());
            // Each tuple pairs a document list method with the IDs it must return for address 1 of
            // type 1, in answer order. oGetAU comes back with the highest ID first (5003, 5002,
            // 5001), and the two empty arrays require those lists to return nothing.
            foreach (var (list, numbers) in new[] { ("oGetAG", new[] { 4001m }), ("oGetAU", new[] { 5003m, 5002m, 5001m }), ("oGetBA", new decimal[0]), ("oGetBS", new decimal[0]) })
                Assert.Equal(numbers, NordeDexHost.Call(client, "AdressenKopf.asmx/" + list, address).result.EnumerateArray().Select(d => d.GetProperty("nDokID_i").GetDecimal()));
            // oGetBS is empty for type 1 but holds 8001 for type 2, so these lists filter on the
            // address type as well as the ID.
            Assert.Equal(new[] { 8001m }, NordeDexHost.Call(client, "AdressenKopf.asmx/oGetBS", new { nAdressID_p = 1, nAdressTyp_p = 2 }).result.EnumerateArray().Select(d => d.GetProperty("nDokID_i").GetDecimal()));
        }

        [Fact]
        public void N10_OneCaseAndItsAddress()
        {
            var client = _host.LoggedIn();
            // oInit reports the page's flags before any case is loaded; this flag is off for the
            // demo user.
            var page = NordeDexHost.Call(client, "Vorgang.asmx/oInit").result;
            Assert.False(page.GetProperty("bZM_Vorgänge_i").GetBoolean());
            var found = NordeDexHost.Call(client, "Vorgang.asmx/oPopulate", new { nID_p = 1, nAdressID_p = 1, nAdressTyp_p = 1 }).result;
            Assert.Equal("Fenster Neubau", found.GetProperty("sBetreff_i").GetString());
            // The delivery date comes back already formatted as day.month.year text.
            Assert.Equal("15.01.2027", found.GetProperty("sLiefertermin_i").GetString());
            // A closed case is read by its ID too.
            var closed = NordeDexHost.Call(client, "Vorgang.asmx/oPopulate", new { nID_p = 2, nAdressID_p = 1, nAdressTyp_p = 1 }).result;
            Assert.Equal("Reparatur Tür", closed.GetProperty("sBetreff_i").GetString());
            // The closed flag is returned as set, so reading by ID does not filter out closed
            // cases.
            Assert.True(closed.GetProperty("bAbgeschlossen_i").GetBoolean());
            Assert.Equal("Hamburg", NordeDexHost.Call(client, "Vorgang.asmx/oGetAdresse", new { nAdressTyp_p = 1, nAdressID_p = 1 }).result.GetProperty("sOrt_i").GetString());
            // The archive reference of a case is requested with a whole case object rather than
            // separate ID parameters.
            Assert.Equal(80, NordeDexHost.Call(client, "Vorgang.asmx/oGetDateiarchivRef", new { cVorgang_p = new { nID_i = 1, nAdressID_i = 1, nAdressTyp_i = 1 } }).result.GetProperty("nModul_i").GetDecimal());
        }

        [Fact]
        public void N14_OwnCompanyAndItsStaff()
        {
            var client = _host.LoggedIn();
            // This call takes no arguments, so Call posts an empty JSON object.
            Assert.Equal("Norde Fensterbau GmbH", NordeDexHost.Call(client, "Firma.asmx/oGetFirma").result.GetProperty("sName1_i").GetString());
            // Both staff members are listed, in this order; the ticker's staff choice without
            // right 157 offers only one of them.
            Assert.Equal(new[] { "Dora Demo", "Max Muster" }, NordeDexHost.Texts(NordeDexHost.Call(client, "Firma.asmx/oGetMitarbeiter").result, "sKlarname_i"));
        }
    }
}
