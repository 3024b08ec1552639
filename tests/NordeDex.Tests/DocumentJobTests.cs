/*
 * Drives the NordeDex web services over HTTP with JSON bodies and checks their answers: the free
 * access-code log-in, document search and detail, and the file archive. Each call goes through
 * NordeDexHost.Call, whose result is the answer as a JsonElement and whose status is the HTTP
 * code. Clients come from the shared host, either fresh or from LoggedIn. Some calls change
 * session state, such as the price switch in N8, so the order of calls inside a test matters.
 */
using System.Linq;
using System.Net;
using System.Text.Json;
using Xunit;

namespace NordeDex.Tests
{
    /// <summary>Access-code log-in, documents and the file archive (jobs N2, N7, N8, N9) over HTTP.</summary>
    [Collection("nordedex")]
    public class DocumentJobTests
    {
        /// <summary>
        /// The fixture of the "nordedex" collection, handed in by xUnit; it makes the HTTP clients
        /// and runs SQL against the application's database.
        /// </summary>
        private readonly NordeDexHost _host;

        public DocumentJobTests(NordeDexHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Reads nDokID_i of each element in order, so the asserted arrays check both which
        /// documents come back and their sequence.
        /// </summary>
        private static decimal[] Numbers(JsonElement list) =>
            list.EnumerateArray().Select(e => e.GetProperty("nDokID_i").GetDecimal()).ToArray();

        [Fact]
        public void N2_AccessCodeListsTheCustomersOpenOrders()
        {
            // A fresh client rather than the one from LoggedIn, so the access-code log-in starts
            // from a session with no sign-in.
            var client = _host.Client();
            var login = new { cLogin_p = new { nModus_i = 1, sDatabase_i = "NORDEDEX", sCode_i = "ABC123" } };
            // The invoiced order 5003 is not listed; the free user is not signed in.
            var open = NordeDexHost.Call(client, "DokumentUebersichtFree.asmx/oLogin", login).result;
            // The open orders come highest number first: 5002 before 5001.
            Assert.Equal(new[] { 5002m, 5001m }, Numbers(open));
            // Prices are never shown to the free user.
            Assert.Equal("", open[0].GetProperty("sNetto_i").GetString());
            // The free log-in leaves the session unsigned, so a service that demands a signed-in
            // session answers with a status other than OK.
            Assert.NotEqual(HttpStatusCode.OK, NordeDexHost.Call(client, "Main.asmx/oGetToday").status);
            // Each refused code uses its own fresh client, so the earlier successful log-in cannot
            // carry over; a wrong code answers an empty array, not an error.
            Assert.Equal(0, NordeDexHost.Call(_host.Client(), "DokumentUebersichtFree.asmx/oLogin", new { cLogin_p = new { nModus_i = 1, sDatabase_i = "NORDEDEX", sCode_i = "NOPE" } }).result.GetArrayLength());
            // A code whose order is invoiced lets no one in.
            Assert.Equal(0, NordeDexHost.Call(_host.Client(), "DokumentUebersichtFree.asmx/oLogin", new { cLogin_p = new { nModus_i = 1, sDatabase_i = "NORDEDEX", sCode_i = "OLD999" } }).result.GetArrayLength());
        }

        [Fact]
        public void N7_SearchDocumentsByNumberAndByCustomer()
        {
            var client = _host.LoggedIn();
            // Number 5001 with type 6 must match exactly one document; Single fails on none or
            // several.
            var found = NordeDexHost.Call(client, "DokumentUebersicht.asmx/oGetDokumente", new { cDokument_p = new { nDokID_i = 5001, nDokTyp_i = 6 } }).result.EnumerateArray().Single();
            Assert.Equal("Auftrag", found.GetProperty("sDokTyp_i").GetString());
            // The delivery date comes back as text in day.month.year form, not as a date value.
            Assert.Equal("15.01.2027", found.GetProperty("sLiefertermin_i").GetString());
            // The customer's matchcode is given in lower case and still finds all three orders,
            // the invoiced 5003 included, highest number first.
            Assert.Equal(new[] { 5003m, 5002m, 5001m }, Numbers(NordeDexHost.Call(client, "DokumentUebersicht.asmx/oGetDokumente", new { cDokument_p = new { nDokTyp_i = 6, cHauptadresse_i = new { sMcode_i = "mus" } } }).result));
            // The orders' history (type 11) is read from the history table.
            Assert.Equal(new[] { 4500m }, Numbers(NordeDexHost.Call(client, "DokumentUebersicht.asmx/oGetDokumente", new { cDokument_p = new { nDokTyp_i = 11, nArchiviertSuche_i = 1 } }).result));
        }

        [Fact]
        public void N8_OneDocumentWithPositionsAppointmentsAndConfig()
        {
            var client = _host.LoggedIn();
            // An order of the history is found by its number, with the history's type.
            var old = NordeDexHost.Call(client, "Dokument.asmx/oGetDokument", new { cDokument_p = new { nDokID_i = 4500, nDokTyp_i = 6 } }).result;
            // Asked for with type 6, the history order answers with type 11, the type it is stored
            // under.
            Assert.Equal(11, old.GetProperty("nDokTyp_i").GetDecimal());
            Assert.True(old.GetProperty("bArchiviert_i").GetBoolean());

            // The session starts with the price right; the next calls switch price display off and
            // back on.
            Assert.True(NordeDexHost.Call(client, "Dokument.asmx/oGetConfig", new { cConfig_p = new { } }).result.GetProperty("bPreiseRecht_i").GetBoolean());
            NordeDexHost.Call(client, "dlgDokumentConfig.asmx/oChangePrieseShow", new { bSet_p = false });
            // With prices hidden, both positions of order 5001 answer sPreis_i as empty text.
            Assert.Equal(new[] { "", "" }, NordeDexHost.Call(client, "Dokument.asmx/oGetPositionen", new { nDokID_p = 5001, nDokTyp_i = 6 }).result.EnumerateArray().Select(p => p.GetProperty("sPreis_i").GetString()));
            // Prices are switched back on before the order is read, so the gross amount and the
            // position prices below are visible.
            NordeDexHost.Call(client, "dlgDokumentConfig.asmx/oChangePrieseShow", new { bSet_p = true });
            var order = NordeDexHost.Call(client, "Dokument.asmx/oGetDokument", new { cDokument_p = new { nDokID_i = 5001, nDokTyp_i = 6 } }).result;
            Assert.Equal("Baustelle Lindenweg", order.GetProperty("cLieferadresse_i").GetProperty("sName1_i").GetString());
            Assert.Equal(2380m, order.GetProperty("nBrutto_i").GetDecimal());
            Assert.Equal(new[] { 1500m, 500m }, NordeDexHost.Call(client, "Dokument.asmx/oGetPositionen", new { nDokID_p = 5001, nDokTyp_i = 6 }).result.EnumerateArray().Select(p => p.GetProperty("nPreis_i").GetDecimal()));

            var appointments = NordeDexHost.Call(client, "Dokument.asmx/oGetTermine", new { nDokID_p = 5001, nDokTyp_i = 6 }).result;
            // Each appointment subject carries the order number after "AU: ".
            Assert.Equal(new[] { "Aufmaß AU: 5001", "Lieferung AU: 5001" }, appointments.EnumerateArray().Select(t => t.GetProperty("sBetreff_i").GetString()));
            // The time is the start and end joined by " - ".
            Assert.Equal("09:00 - 10:30", appointments[0].GetProperty("sZeit_i").GetString());
            // The archive reference of the order carries its number in nRef1_i.
            Assert.Equal(5001, NordeDexHost.Call(client, "Dokument.asmx/oGetDateiarchivRef", new { nDokID_p = 5001, nDokTyp_p = 6 }).result.GetProperty("nRef1_i").GetDecimal());
            // File 1 reads as an empty string on this host.
            Assert.Equal("", NordeDexHost.Call(client, "Dokument.asmx/oGetDatei", new { nID_p = 1 }).result.GetString());
        }

        [Fact]
        public void N9_UploadIsStoredWhileTheUnlicensedArchiveReadsNothing()
        {
            var client = _host.LoggedIn();
            // The reference ties the upload to document 5002 of module 6; only the first slot is
            // used and the other six are 0.
            var reference = new { nModul_i = 6, nRef1_i = 5002, nRef2_i = 0, nRef3_i = 0, nRef4_i = 0, nRef5_i = 0, nRef6_i = 0, nRef7_i = 0 };
            // The five numbers are the bytes of "Hallo", as the next assertion checks; 0 is the
            // answer for a stored upload, and name and type are joined into "skizze.txt".
            Assert.Equal(0, NordeDexHost.Call(client, "DateiarchivUpload.asmx/oUpload", new { binFile_p = new[] { 72, 97, 108, 108, 111 }, sFileName_p = "skizze", sFileType_p = ".txt", cRef_p = reference }).result.GetDecimal());
            // Reads the stored bytes straight from the database, joining reference, archive entry
            // and data rows by id to find the file under its reference.
            Assert.Equal("Hallo"u8.ToArray(), (byte[])_host.Sql("SELECT D.DATEN FROM SYSADM.DOKARCHIVREF R JOIN SYSADM.DOKARCHIV A ON A.ID = R.ID_DOKUMENT JOIN SYSADM.DOKARCHIVDATEN D ON D.ID = A.ID WHERE R.ID_REF1 = 5002 AND A.DATEINAME = 'skizze.txt'"));
            // A file that the archive tool cannot store answers its failure, not 0.
            Assert.NotEqual(0, NordeDexHost.Call(client, "DateiarchivUpload.asmx/oUpload", new { binFile_p = new[] { 72 }, sFileName_p = new string('x', 300), sFileType_p = ".txt", cRef_p = reference }).result.GetDecimal());

            // The archive module (28) is not licensed: neither one file by its reference nor any list is read.
            Assert.Equal("", NordeDexHost.Call(client, "DateiarchivEinzeln.asmx/oGetDatei", new { nRefID_p = 1 }).result.GetProperty("sName_i").GetString());
            // The list by reference is empty even though an upload under it was just stored.
            Assert.Equal(0, NordeDexHost.Call(client, "Dateiarchiv.asmx/oGetDateien", new { cRef_p = reference }).result.GetArrayLength());
            // The document's file list is empty as well.
            Assert.Equal(0, NordeDexHost.Call(client, "Dokument.asmx/oGetDateiarchiv", new { nDokTyp_p = 6, nDokID_p = 5001 }).result.GetArrayLength());
            // So is the file list of an address.
            Assert.Equal(0, NordeDexHost.Call(client, "AdressenKopf.asmx/oGetDateiarchiv", new { nAdressID_p = 1, nAdressTyp_p = 1 }).result.GetArrayLength());
            // And that of a process of an address.
            Assert.Equal(0, NordeDexHost.Call(client, "Vorgang.asmx/oGetDateiarchiv", new { nAdressID_p = 1, nAdressTyp_p = 1, nVorgangID_p = 1 }).result.GetArrayLength());
        }
    }
}
