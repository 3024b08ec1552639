/*
 * Exercises the calendar, time tracking and document ticker services as the demo user. The
 * calendar keeps the current period in the session. oGetZeitraumInit sets it from a day and the
 * view flag nMonat_p (1 for a month, 0 for a week), and oGetZeitraumNext and oGetZeitraumPrevious
 * move on from it, so they must follow an Init on the same client. The time tracking test books a
 * whole day in a fixed order and then reads the booking list back. The ticker test grants right
 * 157 for one log-in and removes it again in a finally block, because the database is shared.
 */
using System.Linq;
using System.Net;
using System.Text.Json;
using Xunit;

namespace NordeDex.Tests
{
    /// <summary>Calendar, time tracking and the document ticker (jobs N11, N12, N13) over HTTP.</summary>
    [Collection("nordedex")]
    public class CalendarJobTests
    {
        private readonly NordeDexHost _host;

        public CalendarJobTests(NordeDexHost host)
        {
            _host = host;
        }

        [Fact]
        public void N11_PeriodsAcrossTheYearEndEachSessionItsOwn()
        {
            var client = _host.LoggedIn();
            // Month view of December; the answer holds a name, the day count and one slot object
            // per day.
            var month = NordeDexHost.Call(client, "Kalender.asmx/oGetZeitraumInit", new { nMonat_p = 1, dTag_p = "2026-12-01" }).result;
            Assert.Equal("Dezember 2026", month.GetProperty("sName_i").GetString());
            Assert.Equal(31, month.GetProperty("nTage_i").GetDecimal());
            // Slot 32 is present in the answer, but its visibility is JSON null in a 31-day month.
            Assert.Equal(JsonValueKind.Null, month.GetProperty("cTag32_i").GetProperty("nVisible_i").ValueKind);
            // Another user's period does not move this one.
            NordeDexHost.Call(_host.LoggedIn(), "Kalender.asmx/oGetZeitraumInit", new { nMonat_p = 1, dTag_p = "2026-03-01" });
            // Next and Previous take only the view flag and move from this client's stored period.
            // December therefore goes forward to January of the next year and back again,
            // unaffected by the second session's Init.
            Assert.Equal("Januar 2027", NordeDexHost.Call(client, "Kalender.asmx/oGetZeitraumNext", new { nMonat_p = 1 }).result.GetProperty("sName_i").GetString());
            Assert.Equal("Dezember 2026", NordeDexHost.Call(client, "Kalender.asmx/oGetZeitraumPrevious", new { nMonat_p = 1 }).result.GetProperty("sName_i").GetString());

            // Week view of the year's last day, which falls in week 53.
            var week = NordeDexHost.Call(client, "Kalender.asmx/oGetZeitraumInit", new { nMonat_p = 0, dTag_p = "2026-12-31" }).result;
            Assert.Equal("KW 53 2026", week.GetProperty("sName_i").GetString());
            // Slot 1 is the Monday and slot 7 the Sunday of that week, so one week spans two years
            // and each title carries its own day's year.
            Assert.Equal("28.12.2026", week.GetProperty("cTag1_i").GetProperty("sTitle_i").GetString());
            Assert.Equal("03.01.2027", week.GetProperty("cTag7_i").GetProperty("sTitle_i").GetString());
            // Next moves to week 1 of the new year rather than to a week 54, and Previous returns
            // to week 53.
            Assert.Equal("KW 1 2027", NordeDexHost.Call(client, "Kalender.asmx/oGetZeitraumNext", new { nMonat_p = 0 }).result.GetProperty("sName_i").GetString());
            Assert.Equal("KW 53 2026", NordeDexHost.Call(client, "Kalender.asmx/oGetZeitraumPrevious", new { nMonat_p = 0 }).result.GetProperty("sName_i").GetString());
        }

        [Fact]
        public void N11_DaysAppointmentsOfEachKindInTheUsersFilter()
        {
            var client = _host.LoggedIn();
            // All appointments of one day that fall within the demo user's calendar filter.
            var day = NordeDexHost.Call(client, "Kalender.asmx/oGetTermine", new { dTag_p = "2026-12-10" }).result;
            // Leave first (no time), then by start; Max Muster's own appointments are left out.
            Assert.Equal(new[] { "Urlaub DEMO", "Aufmaß AU: 5001", "Vorgang 1 Fenster Neubau", "Teamrunde" }, NordeDexHost.Texts(day, "sBetreff_i"));
            // The leave entry has no time, so its time text is empty; the others show start and
            // end.
            Assert.Equal(new[] { "", "09:00 - 10:30", "11:00 - 12:00", "14:00 - 15:00" }, NordeDexHost.Texts(day, "sZeit_i"));
            // The fourth appointment lists two participants in one text, separated by a comma.
            Assert.Equal("DEMO, MAX", day[3].GetProperty("sMitarbeiter_i").GetString());
            // The case appointment reports type 2.
            Assert.Equal(2, day[2].GetProperty("nTyp_i").GetDecimal());

            // Switching the stored view to week answers true, and oGetConfig then reads the new
            // value back.
            Assert.True(NordeDexHost.Call(client, "dlgKalenderConfig.asmx/oChangeKalenderAnsicht", new { nMonat_p = 0 }).result.GetBoolean());
            Assert.Equal(0, NordeDexHost.Call(client, "Kalender.asmx/oGetConfig").result.GetProperty("nMonat_i").GetDecimal());
            // Set back to month so the stored setting is as before for the other tests.
            NordeDexHost.Call(client, "dlgKalenderConfig.asmx/oChangeKalenderAnsicht", new { nMonat_p = 1 });
        }

        [Fact]
        public void N12_ADayOfBookingsAndTheCarriers()
        {
            var client = _host.LoggedIn();
            // Before any booking, oKommen is offered (1).
            Assert.Equal(1, NordeDexHost.Call(client, "Zeiterfassung.asmx/oInit").result.GetProperty("nEnableKommen").GetDecimal());
            // The three bookings run in this order, and each answers 0.
            foreach (string booking in new[] { "oKommen", "oPauseStart", "oPauseStop" })
                Assert.Equal(0, NordeDexHost.Call(client, "Zeiterfassung.asmx/" + booking).result.GetDecimal());
            // After a stop the user is back at work: the four actions are offered again.
            var page = NordeDexHost.Call(client, "Zeiterfassung.asmx/oInit").result;
            // Once the day is started, oKommen is no longer offered (0) and a project start is
            // (1).
            Assert.Equal(new[] { 0m, 1m }, new[] { "nEnableKommen", "nEnableProjektStart" }.Select(f => page.GetProperty(f).GetDecimal()));
            // A project booking of type -1 with free text, tied to document type 6 number 5001;
            // the booking list later names that document type Auftrag.
            NordeDexHost.Call(client, "Zeiterfassung.asmx/oProjektStart", new { cProjekt_p = new { nTyp_i = -1, sText_i = "Montage Lindenweg", nDokTyp_i = 6, nDokID_i = 5001 } });
            NordeDexHost.Call(client, "Zeiterfassung.asmx/oProjektStop");
            // Carriers for the drive booking; the chosen one is sent back as an object with its ID
            // and name.
            var carriers = NordeDexHost.Call(client, "Zeiterfassung.asmx/oGetSpeditionen").result;
            Assert.Equal(new[] { "Eigener LKW 1", "Eigener LKW 2" }, NordeDexHost.Texts(carriers, "sName1_i"));
            NordeDexHost.Call(client, "Zeiterfassung.asmx/oFahrtStart", new { cSpedition_p = new { nID_i = 1, sName1_i = "Eigener LKW 1" } });
            NordeDexHost.Call(client, "Zeiterfassung.asmx/oFahrtStop");
            NordeDexHost.Call(client, "Zeiterfassung.asmx/oGehen");

            // Read after the day's final oGehen booking.
            var times = NordeDexHost.Call(client, "Zeiterfassung.asmx/oGetZeiten").result;
            // Each start and stop pair gives one row of its kind followed by an Arbeit row, so the
            // eight calls produce eight rows in this order.
            Assert.Equal(new[] { "Kommen", "Pause", "Arbeit", "Projekt", "Arbeit", "Fahrt", "Arbeit", "Gehen" }, NordeDexHost.Texts(times, "sTyp_i"));
            Assert.Equal("Auftrag", times[3].GetProperty("sDokTyp_i").GetString());
            // The drive row's text is the carrier's name.
            Assert.Equal("Eigener LKW 1", times[5].GetProperty("sText_i").GetString());
        }

        [Fact]
        public void N13_TickerChoicesParametersAndDocuments()
        {
            var client = _host.LoggedIn();
            // oInitTicker takes a staff object, and an empty one is enough; the first ticker
            // choice is named Aufträge.
            Assert.Equal("Aufträge", NordeDexHost.Call(client, "DokumentTickerAuswahl.asmx/oInitTicker", new { cMitarbeiter_p = new { } }).result.GetProperty("sTicker1").GetString());
            Assert.Equal(new[] { "Nord", "Süd" }, NordeDexHost.Texts(NordeDexHost.Call(client, "DokumentTickerAuswahl.asmx/oInitBereich").result, "sBereich_i"));
            // Without right 157, the staff choice offers only one staff member.
            Assert.Equal(new[] { "Dora Demo" }, NordeDexHost.Texts(NordeDexHost.Call(client, "DokumentTickerAuswahl.asmx/oInitMitarbeiter").result, "sKlarname_i"));
            // Grants right 157 to staff member 1, the row the refusal test shows belongs to the
            // demo user.
            _host.Sql("INSERT INTO SYSADM.S11FIRMA_MRECHTE (MITARB, RECHT) VALUES (1, 157)");
            try
            {
                // A fresh log-in is used after the insert, so the right is in place when its
                // session starts; both staff members are then offered.
                Assert.Equal(new[] { "Dora Demo", "Max Muster" }, NordeDexHost.Texts(NordeDexHost.Call(_host.LoggedIn(), "DokumentTickerAuswahl.asmx/oInitMitarbeiter").result, "sKlarname_i"));
            }
            finally
            {
                // Removed in finally so the tests that follow see the database without it.
                _host.Sql("DELETE FROM SYSADM.S11FIRMA_MRECHTE WHERE MITARB = 1 AND RECHT = 157");
            }

            // The window given is kept in the user's settings and used when none is given.
            var parameter = NordeDexHost.Call(client, "DokumentTicker.asmx/oPopulateParameter", new { cTickerParameter_p = new { nTickerID_i = -2, nVon_i = 3650, nBis_i = 3650, sBereich_i = "Alle", sBearbeiter_i = "Alle" } }).result;
            // With a window of 3650 on both sides, the three documents 5001 to 5003 are returned
            // in ascending order.
            Assert.Equal(new[] { 5001m, 5002m, 5003m }, parameter.GetProperty("cTickerDokumente_i").EnumerateArray().Select(d => d.GetProperty("nDokID_i").GetDecimal()));
            // No window is sent here, so the stored one applies; the area filter keeps all three
            // for Nord and none for Süd.
            Assert.Equal(3, NordeDexHost.Call(client, "DokumentTicker.asmx/oPopulateDokumente", new { cTickerParameter_p = new { nTickerID_i = -2, sBereich_i = "Nord", sBearbeiter_i = "Alle" } }).result.GetArrayLength());
            Assert.Equal(0, NordeDexHost.Call(client, "DokumentTicker.asmx/oPopulateDokumente", new { cTickerParameter_p = new { nTickerID_i = -2, sBereich_i = "Süd", sBearbeiter_i = "Alle" } }).result.GetArrayLength());
            // Even with only the ticker ID, the call answers OK, so missing filter fields do not
            // cause a fault.
            Assert.Equal(HttpStatusCode.OK, NordeDexHost.Call(client, "DokumentTicker.asmx/oPopulateDokumente", new { cTickerParameter_p = new { nTickerID_i = -2 } }).status);
        }
    }
}
