/*
 * Holds the program's shared named values and a set of static helpers that other code calls
 * through the class name. The values are numeric codes, their s-prefixed string twins and German
 * display labels, grouped by name prefix (KAL_, nZM_, nRecht_, ME_, ZEITRAUM_, TAG_XML_EXIMPORT_,
 * MAILTAG_ and others). The helpers share per-session state reached through GlobalSessionState.
 * SelectInto and GetMaxNumber store each SQL text in sErrorSql before they run it, so that Fehler,
 * called after a SalSqlException is caught, can write that text to Error.txt and throw
 * excSqlFehler. Recht, Modul and FmtWaehrung read the session's system object, and the remaining
 * helpers do plain string and number formatting.
 */
using System;
using Vallara.TD.Runtime.Common;
using Vallara.TD.Runtime.Data;
using Vallara.TD.Runtime.Data.Access;
using Vallara.TD.Runtime.Flat;
using Vallara.TD.Runtime.Flat.Common;
using Vallara.TD.Runtime.Flat.Controls;
using Vallara.TD.Runtime.Flat.CustomControls;
using Vallara.TD.Runtime.Flat.DataAccess;
using Vallara.TD.Runtime.Flat.PageFlip;
using Vallara.TD.Runtime.Flat.RCD;
using Vallara.TD.Runtime.Flat.Reporting;
using static Vallara.TD.Runtime.Flat.Sal;
using static Vallara.TD.Runtime.Flat.Sql;
using Vallara.TD.Runtime.Flat.StructureSupport;
using Vallara.TD.Runtime.Flat.System;
using Vallara.TD.Runtime.Global;
using Vallara.TD.Runtime.ResponseCtrls;
using Vallara.TD.Runtime.Reporting;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.UserControls;
using Vallara.TD.Runtime.Web;
using Vallara.TD.Runtime.Web.Common;
using Vallara.TD.Runtime.Web.Controls;
using Vallara.TD.Runtime.Wpf.Mail;
using Vallara.TD.Runtime.Database;
using System.Linq;
using System.Text;
namespace NordeDex {
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
    
    
    using Vallara.TD.Runtime.SalSystem.Math;
    
    using static Vallara.TD.Runtime.SalSystem.Format;

	/// <summary>
	/// Every member below is either const or static, and the only nested type is private, so the
	/// class is used through its name alone and never needs an instance. Many groups reuse the same
	/// small literals as their first entries, so a value means something only when compared against
	/// its own group; the notes below point out where groups with similar prefixes overlap in
	/// value.
	/// </summary>
	[Vallara.TD.Runtime.SalSystem.GlobalModule()]
	public class GlobalDefinitions
	{
		/// <summary>
		/// Nothing in this class reads this constant.
		/// </summary>
		public const string EncodedExpiryDate = "MTIvMzEvOTk5OSAyMzo1OTo1OQ==";
		/// <summary>
		/// GetMaxNumber writes the same carriage-return, line-feed and tab sequences as literals
		/// inside its SQL text rather than going through CRLF and TAB.
		/// </summary>
		public const string CRLF = "\r\n";
		public const string TAB = "\t";
		public const double HKEY_CURRENT_USER = 5e-324;
		public const double HKEY_LOCAL_MACHINE = 1e-323;
		public const string sUserFile = "VUSER.INI";
		public const double SQLPCLN = 1.494e-320;
		/// <summary>
		/// The no value is 0, so a numeric variable left at its default compares equal to NEIN. The
		/// yes value uses the same literal as MOBILE_FREE_LOGIN_AUFTRAG and as the first entry of
		/// many later groups, so it only reads as yes where it is tested against this pair.
		/// </summary>
		public const double ELRILIA_BOOL_NEIN = 0;
		public const double ELRILIA_BOOL_JA = 5e-324;
		public const double MOBILE_FREE_LOGIN_AUFTRAG = 5e-324;
		/// <summary>
		/// WEEKDAY_ keys use English two-letter abbreviations and start at 0 with Sa, so a default
		/// numeric value matches Saturday here. Neither of the other weekday sets in this class
		/// uses these values in the same way.
		/// </summary>
		public const double WEEKDAY_Sa = 0;
		public const double WEEKDAY_Su = 5e-324;
		public const double WEEKDAY_Mo = 1e-323;
		public const double WEEKDAY_Tu = 1.5e-323;
		public const double WEEKDAY_We = 2e-323;
		public const double WEEKDAY_Th = 2.5e-323;
		public const double WEEKDAY_Fr = 3e-323;
		/// <summary>
		/// German display names for the days, keyed by German two-letter abbreviations; they are
		/// linked to the numeric weekday sets only by meaning, since none of them carries a number.
		/// </summary>
		public const string WEEKDAYNAME_MO = "Montag";
		public const string WEEKDAYNAME_DI = "Dienstag";
		public const string WEEKDAYNAME_MI = "Mittwoch";
		public const string WEEKDAYNAME_DO = "Donnerstag";
		public const string WEEKDAYNAME_FR = "Freitag";
		public const string WEEKDAYNAME_SA = "Samstag";
		public const string WEEKDAYNAME_SO = "Sonntag";
		/// <summary>
		/// The literals fall from MONTAG down to SONNTAG. WOCHENTAG_ further down uses the same
		/// seven literals in the opposite order (WOCHENTAG_MO equals SONNTAG, WOCHENTAG_SO equals
		/// MONTAG, and only DONNERSTAG and WOCHENTAG_DO coincide by meaning), so a value from one
		/// set must not be tested against the other.
		/// </summary>
		public const double MONTAG = 3.16e-322;
		public const double DIENSTAG = 1.6e-322;
		public const double MITTWOCH = 8e-323;
		public const double DONNERSTAG = 4e-323;
		public const double FREITAG = 2e-323;
		public const double SAMSTAG = 1e-323;
		public const double SONNTAG = 5e-324;
		/// <summary>
		/// KAL_LINK_DISABLE is 0, so an unset link mode reads as disabled rather than as either
		/// link target.
		/// </summary>
		public const double KAL_LINK_KALENDER = 5e-324;
		public const double KAL_LINK_AUFTRK = 1e-323;
		public const double KAL_LINK_DISABLE = 0;
		/// <summary>
		/// INTERVALL_ABBRECHEN is 0, so a choice variable that was never assigned compares equal to
		/// abort. The other five choices rise in declaration order.
		/// </summary>
		public const double INTERVALL_ABBRECHEN = 0;
		public const double INTERVALL_DIESEN = 5e-324;
		public const double INTERVALL_ALLE = 1e-323;
		public const double INTERVALL_VORHER = 1.5e-323;
		public const double INTERVALL_ZUKÜNFTIG = 2e-323;
		public const double INTERVALL_BIS = 2.5e-323;
		/// <summary>
		/// The 21 KAL_TEXT_ entries rise strictly in declaration order, so no two compare equal;
		/// none is 0, so a default value matches no text field. A new entry needs a literal not
		/// already used in this run.
		/// </summary>
		public const double KAL_TEXT_DAUER = 5e-324;
		public const double KAL_TEXT_TERMINTYP = 1e-323;
		public const double KAL_TEXT_TEXT = 1.5e-323;
		public const double KAL_TEXT_MITARBEITER = 2e-323;
		public const double KAL_TEXT_MCODE = 2.5e-323;
		public const double KAL_TEXT_DOCNR = 3e-323;
		public const double KAL_TEXT_ADRESSE = 3.5e-323;
		public const double KAL_TEXT_STÜCKZAHL = 4e-323;
		public const double KAL_TEXT_STATUS = 4.4e-323;
		public const double KAL_TEXT_KNR = 5e-323;
		public const double KAL_TEXT_BRUTTO = 5.4e-323;
		public const double KAL_TEXT_RECHDAT = 6e-323;
		public const double KAL_TEXT_BEARBEITER = 6.4e-323;
		public const double KAL_TEXT_PROJEKTLEITER = 7e-323;
		public const double KAL_TEXT_GEWICHT = 7.4e-323;
		public const double KAL_TEXT_LIEFERBEDINGUNG = 8e-323;
		public const double KAL_TEXT_TOUR = 8.4e-323;
		public const double KAL_TEXT_POSITION = 9e-323;
		public const double KAL_TEXT_MITARBEITER_LANG = 9.4e-323;
		public const double KAL_TEXT_ORT = 1e-322;
		public const double KAL_TEXT_VG_BETREFF = 1.04e-322;
		/// <summary>
		/// The twelve MARK_ entries rise strictly and none is 0, so a default numeric value matches
		/// no mark at all; MARK_LEER is the lowest literal, not 0.
		/// </summary>
		public const double MARK_LEER = 5e-324;
		public const double MARK_URLVOR = 1e-323;
		public const double MARK_URLNACH = 1.5e-323;
		public const double MARK_URLGANZ = 2e-323;
		public const double MARK_WOCHENENDE = 2.5e-323;
		public const double MARK_FEIERTAG = 3e-323;
		public const double MARK_FEIERTAG_HALB = 3.5e-323;
		public const double MARK_BETRIEBSRUHE = 4e-323;
		public const double MARK_KRANK = 4.4e-323;
		public const double MARK_FREIGANZ = 5e-323;
		public const double MARK_FREIVOR = 5.4e-323;
		public const double MARK_FREINACH = 6e-323;
		/// <summary>
		/// KAL_MULTIRES_NORMAL is the single entry of its group. The three KAL_MODUS_INTERVAL_
		/// entries that follow start above 0, so no default value selects any of them.
		/// </summary>
		public const double KAL_MULTIRES_NORMAL = 0;
		public const double KAL_MODUS_INTERVAL_Löschen = 5e-324;
		public const double KAL_MODUS_INTERVAL_Edit = 1e-323;
		public const double KAL_MODUS_INTERVAL_Lösen = 1.5e-323;
		/// <summary>
		/// KAL_DOKSTATUS_ further down carries exactly the same three literals under the same
		/// suffixes, so values from either spelling compare equal to each other.
		/// </summary>
		public const double KAL_DOCSTATUS_OFFEN = 0;
		public const double KAL_DOCSTATUS_FERTIG = 5e-324;
		public const double KAL_DOCSTATUS_TEIL = 1e-323;
		public const double KAL_TERMINTYP_LIEFERBED = 5e-324;
		/// <summary>
		/// The sixteen KAL_GRUPPE_ entries rise strictly from FREI to WARTUNGSAUFTRAG and none is
		/// 0.
		/// </summary>
		public const double KAL_GRUPPE_FREI = 5e-324;
		public const double KAL_GRUPPE_KUNDE = 1e-323;
		public const double KAL_GRUPPE_LIEFERANT = 1.5e-323;
		public const double KAL_GRUPPE_PARTNER = 2e-323;
		public const double KAL_GRUPPE_URLAUB = 2.5e-323;
		public const double KAL_GRUPPE_KRANK = 3e-323;
		public const double KAL_GRUPPE_FREISTELLUNG = 3.5e-323;
		public const double KAL_GRUPPE_GEBURTSTAG = 4e-323;
		public const double KAL_GRUPPE_ANGEBOT = 4.4e-323;
		public const double KAL_GRUPPE_AUFTRAG = 5e-323;
		public const double KAL_GRUPPE_FIBU = 5.4e-323;
		public const double KAL_GRUPPE_HISTORIE = 6e-323;
		public const double KAL_GRUPPE_BESTELLANFRAGE = 6.4e-323;
		public const double KAL_GRUPPE_BESTELLUNG = 7e-323;
		public const double KAL_GRUPPE_WAKEUP = 7.4e-323;
		public const double KAL_GRUPPE_WARTUNGSAUFTRAG = 8e-323;
		/// <summary>
		/// The first nine KAL_TYP_ entries (FREI through WAKEUP) carry the same literals as the
		/// KAL_GRUPPE_ entries of matching meaning above, so for those kinds type and group compare
		/// equal; the remaining types use higher, separate ranges.
		/// </summary>
		public const double KAL_TYP_FREI = 5e-324;
		public const double KAL_TYP_KUNDE = 1e-323;
		public const double KAL_TYP_LIEFER = 1.5e-323;
		public const double KAL_TYP_PARTNER = 2e-323;
		public const double KAL_TYP_URLAUB = 2.5e-323;
		public const double KAL_TYP_KRANK = 3e-323;
		public const double KAL_TYP_FREISTELL = 3.5e-323;
		public const double KAL_TYP_GEBURT = 4e-323;
		public const double KAL_TYP_WAKEUP = 7.4e-323;
		/// <summary>
		/// The AG types, the AU types, the FIBU types, the BESTANF types, the BESTELLUNG types and
		/// WARTUNG each sit in their own range, and the ranges follow one another upward without
		/// overlapping.
		/// </summary>
		public const double KAL_TYP_AG_AM = 4.94e-322;
		public const double KAL_TYP_AG_FRIST = 5e-322;
		public const double KAL_TYP_AG_INDV_1 = 8.45e-322;
		public const double KAL_TYP_AG_INDV_2 = 8.5e-322;
		public const double KAL_TYP_AG_INDV_3 = 8.55e-322;
		public const double KAL_TYP_AG_INDV_4 = 8.6e-322;
		public const double KAL_TYP_AG_INDV_5 = 8.65e-322;
		/// <summary>
		/// AU_FERTIG1 through AU_FERTIG20 are twenty numbered entries that rise strictly; code
		/// mapping a number from 1 to 20 onto them has to pick them by name, because the steps
		/// between neighbouring literals are not all the same.
		/// </summary>
		public const double KAL_TYP_AU_AM = 9.9e-322;
		public const double KAL_TYP_AU_BERAT = 9.93e-322;
		public const double KAL_TYP_AU_MON = 1e-321;
		public const double KAL_TYP_AU_LIEFER = 1.04e-321;
		public const double KAL_TYP_AU_FERTIG1 = 1.136e-321;
		public const double KAL_TYP_AU_FERTIG2 = 1.14e-321;
		public const double KAL_TYP_AU_FERTIG3 = 1.146e-321;
		public const double KAL_TYP_AU_FERTIG4 = 1.15e-321;
		public const double KAL_TYP_AU_FERTIG5 = 1.156e-321;
		public const double KAL_TYP_AU_FERTIG6 = 1.16e-321;
		public const double KAL_TYP_AU_FERTIG7 = 1.166e-321;
		public const double KAL_TYP_AU_FERTIG8 = 1.17e-321;
		public const double KAL_TYP_AU_FERTIG9 = 1.176e-321;
		public const double KAL_TYP_AU_FERTIG10 = 1.18e-321;
		public const double KAL_TYP_AU_FERTIG11 = 1.186e-321;
		public const double KAL_TYP_AU_FERTIG12 = 1.19e-321;
		public const double KAL_TYP_AU_FERTIG13 = 1.196e-321;
		public const double KAL_TYP_AU_FERTIG14 = 1.2e-321;
		public const double KAL_TYP_AU_FERTIG15 = 1.206e-321;
		public const double KAL_TYP_AU_FERTIG16 = 1.21e-321;
		public const double KAL_TYP_AU_FERTIG17 = 1.215e-321;
		public const double KAL_TYP_AU_FERTIG18 = 1.22e-321;
		public const double KAL_TYP_AU_FERTIG19 = 1.225e-321;
		public const double KAL_TYP_AU_FERTIG20 = 1.23e-321;
		public const double KAL_TYP_AU_ZULIEFER = 1.285e-321;
		public const double KAL_TYP_AU_FRIST = 1.29e-321;
		public const double KAL_TYP_AU_ABNAHME = 1.294e-321;
		public const double KAL_TYP_AU_INDV_1 = 1.34e-321;
		public const double KAL_TYP_AU_INDV_2 = 1.344e-321;
		public const double KAL_TYP_AU_INDV_3 = 1.35e-321;
		public const double KAL_TYP_AU_INDV_4 = 1.354e-321;
		public const double KAL_TYP_AU_INDV_5 = 1.36e-321;
		/// <summary>
		/// The three FIBU types sit above the AU range and below the BESTANF range.
		/// </summary>
		public const double KAL_TYP_FIBU_ER_FAELLIG = 1.48e-321;
		public const double KAL_TYP_FIBU_AR_FAELLIG = 1.487e-321;
		public const double KAL_TYP_FIBU_KREDITLIMIT = 1.49e-321;
		public const double KAL_TYP_BESTANF_ANFRAGE = 2.47e-321;
		public const double KAL_TYP_BESTANF_INDV1 = 2.475e-321;
		public const double KAL_TYP_BESTANF_INDV2 = 2.48e-321;
		public const double KAL_TYP_BESTELLUNG_BESTELLUNG = 2.964e-321;
		public const double KAL_TYP_BESTELLUNG_INDV1 = 2.97e-321;
		public const double KAL_TYP_BESTELLUNG_INDV2 = 2.974e-321;
		public const double KAL_TYP_WARTUNG = 3.46e-321;
		/// <summary>
		/// MA_TYP_OFFICE is 0, so an employee type that was never set compares equal to OFFICE.
		/// </summary>
		public const double MA_TYP_OFFICE = 0;
		public const double MA_TYP_DISPONENT = 5e-324;
		public const double MA_TYP_MONTAGE = 1e-323;
		public const double MA_TYP_FIBU = 1.5e-323;
		/// <summary>
		/// ANSICHT_TAG is 0, so an unset view choice reads as the day view.
		/// </summary>
		public const double ANSICHT_TAG = 0;
		public const double ANSICHT_WOCHE = 5e-324;
		public const double ANSICHT_FREI = 1e-323;
		/// <summary>
		/// KAL_MODUS_CVIEW_WORKWEEK is 0 and the other three follow upward.
		/// </summary>
		public const double KAL_MODUS_CVIEW_WORKWEEK = 0;
		public const double KAL_MODUS_CVIEW_CENTER = 5e-324;
		public const double KAL_MODUS_CVIEW_LEFT = 1e-323;
		public const double KAL_MODUS_CVIEW_RIGHT = 1.5e-323;
		/// <summary>
		/// The seven event items use low literals; the four view items below use a separate, higher
		/// range, so no event item compares equal to a view item.
		/// </summary>
		public const double KAL_CONTEXTMENU_ITEM_EVENT_NEW = 5e-324;
		public const double KAL_CONTEXTMENU_ITEM_EVENT_CUT = 1e-323;
		public const double KAL_CONTEXTMENU_ITEM_EVENT_COPY = 1.5e-323;
		public const double KAL_CONTEXTMENU_ITEM_EVENT_COPYTO = 2e-323;
		public const double KAL_CONTEXTMENU_ITEM_EVENT_PASTE = 2.5e-323;
		public const double KAL_CONTEXTMENU_ITEM_EVENT_DELETE = 3e-323;
		public const double KAL_CONTEXTMENU_ITEM_EVENT_DONE = 3.5e-323;
		public const double KAL_CONTEXTMENU_ITEM_VIEW_DAY = 5e-322;
		public const double KAL_CONTEXTMENU_ITEM_VIEW_FREE = 5.04e-322;
		public const double KAL_CONTEXTMENU_ITEM_VIEW_WEEK = 5.1e-322;
		public const double KAL_CONTEXTMENU_ITEM_VIEW_MONTH = 5.14e-322;
		/// <summary>
		/// KAL_CREATEEVENTAS_LOADED is 0; PASTE_NEW, PASTE_CUT, PASTE_COPY and PASTE_COPYTO carry
		/// the same literals as the context-menu items EVENT_NEW, EVENT_CUT, EVENT_COPY and
		/// EVENT_COPYTO above, so a menu item value compares equal to the matching create mode.
		/// </summary>
		public const double KAL_CREATEEVENTAS_LOADED = 0;
		public const double KAL_CREATEEVENTAS_PASTE_NEW = 5e-324;
		public const double KAL_CREATEEVENTAS_PASTE_CUT = 1e-323;
		public const double KAL_CREATEEVENTAS_PASTE_COPY = 1.5e-323;
		public const double KAL_CREATEEVENTAS_PASTE_COPYTO = 2e-323;
		/// <summary>
		/// Same three literals as KAL_DOCSTATUS_ above; OFFEN is 0 in both.
		/// </summary>
		public const double KAL_DOKSTATUS_FERTIG = 5e-324;
		public const double KAL_DOKSTATUS_TEIL = 1e-323;
		public const double KAL_DOKSTATUS_OFFEN = 0;
		/// <summary>
		/// The icon ids form separate ranges: wake-up and interval, then the three document-status
		/// icons, then TRANSPARENT, then the AG icons and the AU icons. None of them is 0.
		/// </summary>
		public const double KAL_EVENT_ICON_WAKEUP = 5e-323;
		public const double KAL_EVENT_ICON_INTERVALL = 5.4e-323;
		public const double KAL_EVENT_ICON_DOKSTATUS_FERTIG = 1e-322;
		public const double KAL_EVENT_ICON_DOKSTATUS_OFFEN = 1.04e-322;
		public const double KAL_EVENT_ICON_DOKSTATUS_TEIL = 1.1e-322;
		public const double KAL_EVENT_ICON_TRANSPARENT = 4.94e-321;
		public const double KAL_EVENT_ICON_AG_AM = 5.435e-321;
		public const double KAL_EVENT_ICON_AG_FRIST = 5.44e-321;
		public const double KAL_EVENT_ICON_AU_AM = 5.93e-321;
		public const double KAL_EVENT_ICON_AU_BERAT = 5.934e-321;
		public const double KAL_EVENT_ICON_AU_MON = 5.94e-321;
		public const double KAL_EVENT_ICON_AU_LIEFER = 5.98e-321;
		/// <summary>
		/// Twenty numbered AU_FERTIG icons; they are not the same literals as the twenty AU_FERTIG
		/// types in KAL_TYP_, so a type value cannot be used as an icon value directly.
		/// </summary>
		public const double KAL_EVENT_ICON_AU_FERTIG1 = 6.077e-321;
		public const double KAL_EVENT_ICON_AU_FERTIG2 = 6.08e-321;
		public const double KAL_EVENT_ICON_AU_FERTIG3 = 6.087e-321;
		public const double KAL_EVENT_ICON_AU_FERTIG4 = 6.09e-321;
		public const double KAL_EVENT_ICON_AU_FERTIG5 = 6.097e-321;
		public const double KAL_EVENT_ICON_AU_FERTIG6 = 6.1e-321;
		public const double KAL_EVENT_ICON_AU_FERTIG7 = 6.107e-321;
		public const double KAL_EVENT_ICON_AU_FERTIG8 = 6.11e-321;
		public const double KAL_EVENT_ICON_AU_FERTIG9 = 6.117e-321;
		public const double KAL_EVENT_ICON_AU_FERTIG10 = 6.12e-321;
		public const double KAL_EVENT_ICON_AU_FERTIG11 = 6.126e-321;
		public const double KAL_EVENT_ICON_AU_FERTIG12 = 6.13e-321;
		public const double KAL_EVENT_ICON_AU_FERTIG13 = 6.136e-321;
		public const double KAL_EVENT_ICON_AU_FERTIG14 = 6.14e-321;
		public const double KAL_EVENT_ICON_AU_FERTIG15 = 6.146e-321;
		public const double KAL_EVENT_ICON_AU_FERTIG16 = 6.15e-321;
		public const double KAL_EVENT_ICON_AU_FERTIG17 = 6.156e-321;
		public const double KAL_EVENT_ICON_AU_FERTIG18 = 6.16e-321;
		public const double KAL_EVENT_ICON_AU_FERTIG19 = 6.166e-321;
		public const double KAL_EVENT_ICON_AU_FERTIG20 = 6.17e-321;
		public const double KAL_EVENT_ICON_AU_ZULIEFER = 6.225e-321;
		public const double KAL_EVENT_ICON_AU_FRIST = 6.23e-321;
		public const double KAL_EVENT_ICON_AU_ABNAHME = 6.235e-321;
		/// <summary>
		/// KAL_TAGART_UNKNOWN is declared last but carries 0, so an unset day-part value reads as
		/// unknown.
		/// </summary>
		public const double KAL_TAGART_TAG = 5e-324;
		public const double KAL_TAGART_VORMITTAG = 1e-323;
		public const double KAL_TAGART_NACHMITTAG = 1.5e-323;
		public const double KAL_TAGART_UNKNOWN = 0;
		/// <summary>
		/// Twelve month entries rise strictly from JANUAR to DEZEMBER and none is 0, so a default
		/// numeric value matches no month.
		/// </summary>
		public const double KAL_MONAT_JANUAR = 5e-324;
		public const double KAL_MONAT_FEBRUAR = 1e-323;
		public const double KAL_MONAT_MAERZ = 1.5e-323;
		public const double KAL_MONAT_APRIL = 2e-323;
		public const double KAL_MONAT_MAI = 2.5e-323;
		public const double KAL_MONAT_JUNI = 3e-323;
		public const double KAL_MONAT_JULI = 3.5e-323;
		public const double KAL_MONAT_AUGUST = 4e-323;
		public const double KAL_MONAT_SEPTEMBER = 4.4e-323;
		public const double KAL_MONAT_OKTOBER = 5e-323;
		public const double KAL_MONAT_NOVEMBER = 5.4e-323;
		public const double KAL_MONAT_DEZEMBER = 6e-323;
		/// <summary>
		/// KAL_STARTJK_ALL is 0 and the three specific choices follow.
		/// </summary>
		public const double KAL_STARTJK_ALL = 0;
		public const double KAL_STARTJK_FEIERTAGE = 5e-324;
		public const double KAL_STARTJK_URLAUB = 1e-323;
		public const double KAL_STARTJK_MASCHINEN = 1.5e-323;
		/// <summary>
		/// Twelve numeric machine-availability values, all above 0. The thirteen labels below
		/// include sKAL_MASCHINENVERF_UNKNOWN, which has no numeric twin here.
		/// </summary>
		public const double KAL_MASCHINENVERF_GESPERRT = 5e-324;
		public const double KAL_MASCHINENVERF_SCHICHTEN_1 = 1e-323;
		public const double KAL_MASCHINENVERF_SCHICHTEN_2 = 1.5e-323;
		public const double KAL_MASCHINENVERF_SCHICHTEN_3 = 2e-323;
		public const double KAL_MASCHINENVERF_NURSCHICHT_1 = 2.5e-323;
		public const double KAL_MASCHINENVERF_NURSCHICHT_2 = 3e-323;
		public const double KAL_MASCHINENVERF_NURSCHICHT_3 = 3.5e-323;
		public const double KAL_MASCHINENVERF_SCHICHT_1_2 = 4e-323;
		public const double KAL_MASCHINENVERF_SCHICHT_2_3 = 4.4e-323;
		public const double KAL_MASCHINENVERF_SCHICHT_1_3 = 5e-323;
		public const double KAL_MASCHINENVERF_SCHICHT_0_5 = 5.4e-323;
		public const double KAL_MASCHINENVERF_SCHICHT_1_5 = 6e-323;
		/// <summary>
		/// Display labels paired with the numeric entries above by the suffix after
		/// sKAL_MASCHINENVERF_; UNKNOWN exists only as a label.
		/// </summary>
		public const string sKAL_MASCHINENVERF_UNKNOWN = "nicht belegt";
		public const string sKAL_MASCHINENVERF_GESPERRT = "gesperrt";
		public const string sKAL_MASCHINENVERF_SCHICHTEN_1 = "eine Schicht";
		public const string sKAL_MASCHINENVERF_SCHICHTEN_2 = "zwei Schichten";
		public const string sKAL_MASCHINENVERF_SCHICHTEN_3 = "drei Schichten";
		public const string sKAL_MASCHINENVERF_NURSCHICHT_1 = "nur Schicht 1";
		public const string sKAL_MASCHINENVERF_NURSCHICHT_2 = "nur Schicht 2";
		public const string sKAL_MASCHINENVERF_NURSCHICHT_3 = "nur Schicht 3";
		public const string sKAL_MASCHINENVERF_SCHICHT_1_2 = "Schichten 1+2";
		public const string sKAL_MASCHINENVERF_SCHICHT_2_3 = "Schichten 2+3";
		public const string sKAL_MASCHINENVERF_SCHICHT_1_3 = "Schichten 1+3";
		public const string sKAL_MASCHINENVERF_SCHICHT_0_5 = "0,5 Schichten";
		public const string sKAL_MASCHINENVERF_SCHICHT_1_5 = "1,5 Schichten";
		/// <summary>
		/// Five print-date kinds, all above 0.
		/// </summary>
		public const double TERMIN_DRUCK_ANGEBOT = 5e-324;
		public const double TERMIN_DRUCK_AUFTRAG = 1e-323;
		public const double TERMIN_DRUCK_RECHNUNG = 1.5e-323;
		public const double TERMIN_DRUCK_BESTELLANFRAGE = 2e-323;
		public const double TERMIN_DRUCK_BESTELLAUFTRAG = 2.5e-323;
		/// <summary>
		/// TERMIN_PRODUKTART carries the same literal as LIEFERTERMIN, so the two compare equal;
		/// the remaining TERMIN_ entries continue upward from there.
		/// </summary>
		public const double BINDEFRIST = 5e-324;
		public const double DRUCKTERMIN = 1e-323;
		public const double LIEFERTERMIN = 1.5e-323;
		public const double TERMIN_PRODUKTART = 1.5e-323;
		public const double TERMIN_PROJEKT = 2e-323;
		public const double TERMIN_WGR = 2.5e-323;
		public const double TERMIN_VPLSPEZIFIK = 3e-323;
		public const double TERMIN_REKLAMATION = 3.5e-323;
		/// <summary>
		/// String twins of BINDEFRIST, DRUCKTERMIN and LIEFERTERMIN, written as the decimal digits
		/// "1" to "3".
		/// </summary>
		public const string sBINDEFRIST = "1";
		public const string sDRUCKTERMIN = "2";
		public const string sLIEFERTERMIN = "3";
		/// <summary>
		/// Display labels for the three priorities; their numeric counterparts follow in PRIO_N_.
		/// </summary>
		public const string PRIO_S_HOCH = "Hoch";
		public const string PRIO_S_NORMAL = "Normal";
		public const string PRIO_S_NIEDRIG = "Niedrig";
		/// <summary>
		/// Numerically HOCH is greater than NORMAL, which is greater than NIEDRIG, so sorting by
		/// PRIO_N_ descending lists high priority first.
		/// </summary>
		public const double PRIO_N_HOCH = 1.5e-323;
		public const double PRIO_N_NORMAL = 1e-323;
		public const double PRIO_N_NIEDRIG = 5e-324;
		/// <summary>
		/// Two link targets, both above 0.
		/// </summary>
		public const double KALENDER_LINKTOKALENDER = 5e-324;
		public const double KALENDER_LINKTODOKUMENTE = 1e-323;
		/// <summary>
		/// Five shortcut ids rising from ERLEDIGT to FERTIG.
		/// </summary>
		public const double KAL_SHORTCUT_ERLEDIGT = 5e-324;
		public const double KAL_SHORTCUT_INTERVALL = 1e-323;
		public const double KAL_SHORTCUT_WAKEUP = 1.5e-323;
		public const double KAL_SHORTCUT_VERSENDET = 2e-323;
		public const double KAL_SHORTCUT_FERTIG = 2.5e-323;
		/// <summary>
		/// LIEFERTERMINSTATUS_OFFEN is declared last but carries 0, so an unset status reads as
		/// open. FCSTATUS_KOMPLETT below shares the literal of LIEFERTERMINSTATUS_KOMPLETT, while
		/// the OFFEN entries of the two groups differ.
		/// </summary>
		public const double LIEFERTERMINSTATUS_FERTIGGEMELDET = 5e-324;
		public const double LIEFERTERMINSTATUS_DISPONIERT = 1e-323;
		public const double LIEFERTERMINSTATUS_VERSENDET = 2e-323;
		public const double LIEFERTERMINSTATUS_KOMPLETT = 3.5e-323;
		public const double LIEFERTERMINSTATUS_OFFEN = 0;
		/// <summary>
		/// FCSTATUS_UNBEKANNT is 0; FCSTATUS_OFFEN uses the literal that
		/// LIEFERTERMINSTATUS_FERTIGGEMELDET uses above, so the two status groups cannot be mixed.
		/// </summary>
		public const double FCSTATUS_UNBEKANNT = 0;
		public const double FCSTATUS_OFFEN = 5e-324;
		public const double FCSTATUS_TEIL = 1.5e-323;
		public const double FCSTATUS_KOMPLETT = 3.5e-323;
		/// <summary>
		/// PARTNERTYP_KUNDE matches KUNDE further down, but PARTNERTYP_PARTNER carries the literal
		/// of LIEFERANT and PARTNERTYP_LIEFERATN carries the literal of PARTNER, so a PARTNERTYP_
		/// value must not be compared with the KUNDE/LIEFERANT/PARTNER codes.
		/// </summary>
		public const double PARTNERTYP_UNBEKANNT = 0;
		public const double PARTNERTYP_KUNDE = 5e-324;
		public const double PARTNERTYP_PARTNER = 1e-323;
		public const double PARTNERTYP_LIEFERATN = 1.5e-323;
		/// <summary>
		/// The three address types skip one literal between LIEFERANSCHRIFT and RECHNUNGSANSCHRIFT.
		/// </summary>
		public const double PARTNERADRESSTYP_HAUPTANSCHRIFT = 5e-324;
		public const double PARTNERADRESSTYP_LIEFERANSCHRIFT = 1e-323;
		public const double PARTNERADRESSTYP_RECHNUNGSANSCHRIFT = 2e-323;
		/// <summary>
		/// The nZM_ list never decreases in declaration order and repeats a literal only once, at
		/// the pair marked below; the module counts nZM_AnzahlAP01 to nZM_AnzahlAP70 close the list
		/// in the highest range.
		/// </summary>
		public const double nZM_ProgGGA = 5.4e-323;
		public const double nZM_Vollversion = 1e-322;
		public const double nZM_ProgCad = 1.14e-322;
		public const double nZM_ProgGestell = 1.2e-322;
		public const double nZM_FktWartungsauftrag = 1.24e-322;
		public const double nZM_FktCoPTrack_MZE = 1.3e-322;
		public const double nZM_ProgScanToDateiarchiv = 1.33e-322;
		public const double nZM_ProgDokArchiv2 = 1.4e-322;
		public const double nZM_FktFinkzeitMZE = 1.43e-322;
		public const double nZM_FktXML_Importkonverter_Smartbuilder = 1.5e-322;
		public const double nZM_FktWinSLT = 1.53e-322;
		public const double nZM_FktIntrastat = 1.6e-322;
		public const double nZM_FktXML_Exportkonverter_Trösch = 1.63e-322;
		public const double nZM_FktXML_Export = 1.7e-322;
		public const double nZM_FktXML_Import = 1.73e-322;
		public const double nZM_FktXML_Importkonverter_RMW = 1.8e-322;
		public const double nZM_FktXML_Importkonverter_Garsanor = 1.83e-322;
		public const double nZM_FktXML_Exportkonverter_Garsanor = 1.9e-322;
		public const double nZM_FktXML_Importkonverter_erform = 1.93e-322;
		public const double nZM_FktVSGFertigung = 2e-322;
		public const double nZM_FktWord = 2.03e-322;
		public const double nZM_FktReverseCharge = 2.08e-322;
		public const double nZM_FktProjekte = 2.1e-322;
		public const double nZM_FktFenster = 2.17e-322;
		public const double nZM_FktEFax = 2.2e-322;
		public const double nZM_FktSepa = 2.27e-322;
		public const double nZM_FktTopDrill = 2.3e-322;
		public const double nZM_FktGelangenheitserklärung = 2.37e-322;
		public const double nZM_FktXML_Exportkonverter_Postfinance = 2.4e-322;
		public const double nZM_FktBilderrahmen = 2.5e-322;
		public const double nZM_FktElo = 2.57e-322;
		public const double nZM_FktVorgänge = 2.6e-322;
		public const double nZM_Fkt_Export_BMECat = 2.67e-322;
		public const double nZM_FktAKonto = 2.7e-322;
		public const double nZM_FktAdrExpOutlook = 2.77e-322;
		public const double nZM_FktExterneAB = 2.8e-322;
		public const double nZM_FktFilialbestellung = 2.87e-322;
		public const double nZM_FktZeitwirtschaft = 2.9e-322;
		public const double nZM_FktAdrExpGoogle = 2.96e-322;
		public const double nZM_FktAdrExpXML = 3e-322;
		public const double nZM_FktEMail = 3.06e-322;
		public const double nZM_FktKonverterArtikelVarianteZuPosSTL = 3.1e-322;
		public const double nZM_FktKundenLieferantenInfosystem = 3.2e-322;
		public const double nZM_FktModelleGlasbau = 3.26e-322;
		public const double nZM_FktExcelExport = 3.3e-322;
		public const double nZM_FktISOSonderaufbau = 3.36e-322;
		public const double nZM_FktTapi = 3.4e-322;
		public const double nZM_FktFibuSchnittstelle = 3.46e-322;
		public const double nZM_FktOptiSchnittstelle = 3.5e-322;
		public const double nZM_FktModellkatalog = 3.56e-322;
		public const double nZM_FktDATEVSaldenrückschreibung = 3.6e-322;
		public const double nZM_FktISOKalkulation = 3.66e-322;
		public const double nZM_FktDTA = 3.7e-322;
		public const double nZM_FktImportISS = 3.75e-322;
		public const double nZM_FktXML_ExportBestellungen = 3.8e-322;
		public const double nZM_Fkt_Export_Finkzeit = 3.85e-322;
		public const double nZM_ProgSSOPTWAY = 3.9e-322;
		public const double nZM_FktErweiterteStatistik = 3.95e-322;
		public const double nZM_FktStatistikTicker = 4e-322;
		/// <summary>
		/// This entry and the next carry the same literal, so a module check with either one asks
		/// about the same number.
		/// </summary>
		public const double nZM_FktSchramlMRX = 4.05e-322;
		public const double nZM_FktSchnittstelle_SchramlMRX = 4.05e-322;
		public const double nZM_FktStatusScannen = 4.1e-322;
		public const double nZM_Fkt_Export_DigiZeit = 4.15e-322;
		public const double nZM_Fkt_Import_DigiZeit = 4.2e-322;
		public const double nZM_Fkt_Import_Chipdrive = 4.25e-322;
		public const double nZM_Fkt_Import_Virtic = 4.3e-322;
		public const double nZM_Fkt_Import_TIM_EZS = 4.35e-322;
		public const double nZM_Fkt_Import_Fasttime = 4.4e-322;
		public const double nZM_Fkt_Import_Bridge = 4.45e-322;
		public const double nZM_Fkt_KLIS_AG_Erinnerung = 4.5e-322;
		public const double nZM_FktKalenderVoll = 4.55e-322;
		public const double nZM_Fkt_Import_RTM = 4.7e-322;
		public const double nZM_Fkt_Export_RTM = 4.74e-322;
		public const double nZM_Fkt_Export_TIM_EZS = 4.8e-322;
		public const double nZM_FktLadelisteWAPRO = 4.84e-322;
		public const double nZM_FktOnlineBestellung_Provitris = 4.9e-322;
		public const double nZM_FktLager = 4.94e-322;
		public const double nZM_FktLagerHandelswaren = 5e-322;
		public const double nZM_FktSpeditionsauftrag = 5.04e-322;
		public const double nZM_FktOnlineBestellung_Dorma = 5.1e-322;
		public const double nZM_FktBiegekalkulator = 5.2e-322;
		public const double nZM_FktRoutenplaner = 5.24e-322;
		public const double nZM_Fkt_Export_TimeReport = 5.4e-322;
		public const double nZM_FktImportDormaDGES = 5.43e-322;
		public const double nZM_FktFertigungsGrafik = 5.5e-322;
		public const double nZM_FktMaschinenDisposition = 5.53e-322;
		public const double nZM_FktMaschinenAuslastung = 5.6e-322;
		public const double nZM_FktMaschinenAuslastung_Ticker = 5.63e-322;
		public const double nZM_FktSprossenbauplan = 5.7e-322;
		public const double nZM_Fkt_Export_Impargo = 5.73e-322;
		public const double nZM_Fkt_Import_TimeReport = 5.8e-322;
		public const double nZM_Fkt_Tilgungsabgleich = 5.83e-322;
		public const double nZM_FktAnfahrtpauschale = 6e-322;
		public const double nZM_FktAWListe_Glaserinnung = 6.03e-322;
		public const double nZM_FktAWListe_VGH = 6.1e-322;
		public const double nZM_FktDispoLSDruck = 6.13e-322;
		public const double nZM_FktKonditionsblatt = 6.23e-322;
		public const double nZM_FktProduktZertifizierung = 6.37e-322;
		public const double nZM_FktProduktionsstati = 6.4e-322;
		public const double nZM_FktFertigungBruch = 6.5e-322;
		public const double nZM_FktDXFAnalyser = 6.57e-322;
		public const double nZM_FktSammelLS = 6.6e-322;
		public const double nZM_FktLieferverzoegerung = 6.67e-322;
		public const double nZM_FktErweiterterWebshop = 6.77e-322;
		public const double nZM_FktMWSTKonvertierung = 6.8e-322;
		public const double nZM_FktGestellerweiterung = 6.9e-322;
		public const double nZM_FktCopTrackKalender = 6.97e-322;
		public const double nZM_FktKontrollliste = 7e-322;
		public const double nZM_FktXML_Importkonverter_Brand = 7.07e-322;
		public const double nZM_FktXML_Importkonverter_DAN = 7.1e-322;
		public const double nZM_FktBestellerweiterung = 7.16e-322;
		public const double nZM_FktXML_Importkonverter_JELDWEN = 7.2e-322;
		public const double nZM_FktXML_Importkonverter_WEBSHOP = 7.26e-322;
		public const double nZM_FktXML_Importkonverter_BENE = 7.3e-322;
		public const double nZM_FktXML_Exportkonverter_Glasmass = 7.36e-322;
		public const double nZM_FktXML_Importkonverter_Glasmass = 7.4e-322;
		public const double nZM_FktXML_Importkonverter_KLAES = 7.46e-322;
		public const double nZM_FktXML_Importkonverter_PETERMAX = 7.5e-322;
		public const double nZM_FktXML_Importkonverter_AWV22 = 7.56e-322;
		public const double nZM_Fkt_ER_Importkonverter_Garsanor = 7.9e-322;
		public const double nZM_Fkt_ER_Importkonverter_BMD = 7.95e-322;
		public const double nZM_FktDigitale_Unterschrift = 8e-322;
		public const double nZM_FktErweiterteTourenplanung = 8.05e-322;
		public const double nZM_FktGestellBockUndLadelisten = 8.1e-322;
		public const double nZM_FktZahlscheinQR = 8.2e-322;
		public const double nZM_Fkt_ScanKistenlager = 8.25e-322;
		public const double nZM_FktDXFAnalyser2 = 8.3e-322;
		public const double nZM_FktArbeitszeiterfassung = 8.35e-322;
		public const double nZM_FktAusschnittGeometrien = 8.4e-322;
		public const double nZM_Fkt_Import_BMECat_DORMA = 9.9e-322;
		public const double nZM_Fkt_Import_BMECat_MEGLA = 9.93e-322;
		public const double nZM_Fkt_Import_BMECat_WSS = 1e-321;
		public const double nZM_Fkt_Import_BMECat_Garsanor = 1.003e-321;
		public const double nZM_Fkt_Import_BMECat_Pauli = 1.01e-321;
		public const double nZM_Fkt_Import_BMECat_Mame = 1.013e-321;
		public const double nZM_Fkt_Import_BMECat_SWS = 1.02e-321;
		public const double nZM_Fkt_Import_BMECat_BOHLE = 1.023e-321;
		public const double nZM_Fkt_Import_BMECat_FONSEG = 1.03e-321;
		public const double nZM_Fkt_Import_BMECat_GRAL = 1.033e-321;
		public const double nZM_Fkt_Import_BMECat_GUIDOTTI = 1.04e-321;
		public const double nZM_Fkt_Import_BMECat_DORMAKABA = 1.042e-321;
		public const double nZM_Fkt_Import_BMECat_FLEXOTEC = 1.05e-321;
		public const double nZM_Fkt_Import_BMECat_PROVITRIS = 1.057e-321;
		public const double nZM_Fkt_Import_BMECat_EKU = 1.06e-321;
		public const double nZM_Fkt_Import_BMECat_HAWA = 1.067e-321;
		public const double nZM_Fkt_Import_BMECat_OPO = 1.07e-321;
		public const double nZM_Fkt_Import_BMECat_MAYERG = 1.077e-321;
		public const double nZM_Fkt_Import_BMECat_MWE = 1.08e-321;
		public const double nZM_Fkt_Import_BMECat_FIRMA = 1.087e-321;
		public const double nZM_Fkt_Import_BMECat_HERMAT = 1.09e-321;
		public const double nZM_Fkt_Import_BMECat_MARTE = 1.097e-321;
		public const double nZM_Fkt_Import_BMECat_LOGLI = 1.1e-321;
		public const double nZM_Fkt_Import_BMECat_ONLEVEL = 1.107e-321;
		public const double nZM_Fkt_Import_BMECat_BEYERLE = 1.11e-321;
		public const double nZM_Fkt_Import_BMECat_CRL = 1.117e-321;
		public const double nZM_Fkt_Export_BMECat_Webshop = 1.235e-321;
		public const double nZM_Fkt_Export_BMECat_Garsanor = 1.24e-321;
		public const double nZM_Fkt_Export_EXCEL_Elrator = 1.245e-321;
		public const double nZM_Fkt_NordeDex = 1.976e-321;
		public const double nZM_Fkt_NordeDex_Adressdaten = 1.98e-321;
		public const double nZM_Fkt_NordeDex_Dokumenten_Ticker = 1.986e-321;
		public const double nZM_FktSchnittstelle_Benteler = 2.47e-321;
		public const double nZM_FktSchnittstelle_Neptun = 2.475e-321;
		public const double nZM_FktSchnittstelle_Besana = 2.48e-321;
		public const double nZM_FktSchnittstelle_AWPXPO22 = 2.485e-321;
		public const double nZM_FktSchnittstelle_AWPXPO23 = 2.49e-321;
		public const double nZM_FktSchnittstelle_ALFERT = 2.495e-321;
		public const double nZM_FktSchnittstelle_OPTIHA13 = 2.5e-321;
		public const double nZM_FktSchnittstelle_OPTIHA30 = 2.505e-321;
		public const double nZM_FktSchnittstelle_LISEC = 2.51e-321;
		public const double nZM_FktSchnittstelle_LIPROD = 2.515e-321;
		public const double nZM_FktSchnittstelle_XOPT53 = 2.52e-321;
		public const double nZM_FktSchnittstelle_XOPT62 = 2.525e-321;
		public const double nZM_FktSchnittstelle_PLANIQ = 2.53e-321;
		public const double nZM_FktSchnittstelle_PCUT42 = 2.535e-321;
		public const double nZM_FktSchnittstelle_OPTYWAY3 = 2.54e-321;
		public const double nZM_FktSchnittstelle_SSOPTWAY = 2.544e-321;
		public const double nZM_FktSchnittstelle_SSFINI = 2.55e-321;
		public const double nZM_FktSchnittstelle_GPSPROD = 2.554e-321;
		public const double nZM_FktSchnittstelle_GPSOPT = 2.56e-321;
		public const double nZM_FktSchnittstelle_OPTIHA32 = 2.564e-321;
		public const double nZM_FktSchnittstelle_PROCON = 2.57e-321;
		public const double nZM_FktSchnittstelle_PROFIT90 = 2.574e-321;
		public const double nZM_FktSchnittstelle_PCUT5 = 2.58e-321;
		public const double nZM_FktSchnittstelle_Systron = 2.584e-321;
		public const double nZM_FktSchnittstelle_Intermac = 2.59e-321;
		public const double nZM_FktSchnittstelle_Kardex = 2.594e-321;
		public const double nZM_FktIntrastat_KL_Split = 2.6e-321;
		public const double nZM_FktSchnittstelle_SWIFTOPT = 2.604e-321;
		public const double nZM_FktAnpassungFakturazuschläge = 2.61e-321;
		public const double nZM_FktArbeitsplätze = 4.447e-321;
		public const double nZM_FktDBLizenzen = 4.45e-321;
		public const double nZM_FktProduktsionslizenz = 4.456e-321;
		public const double nZM_FktNachinstallation = 4.916e-321;
		public const double nZM_FktRücksetzenTerminalAP = 4.92e-321;
		public const double nZM_FktVerlängerungDemo = 4.926e-321;
		public const double nZM_FktUpdateEinspielen = 4.93e-321;
		public const double nZM_FktServicevertrag = 4.936e-321;
		/// <summary>
		/// Seventy numbered entries, nZM_AnzahlAP01 through nZM_AnzahlAP70, rising strictly; their
		/// literals do not step evenly, so code that turns a count into one of them has to select
		/// by name.
		/// </summary>
		public const double nZM_AnzahlAP01 = 4.946e-321;
		public const double nZM_AnzahlAP02 = 4.95e-321;
		public const double nZM_AnzahlAP03 = 4.955e-321;
		public const double nZM_AnzahlAP04 = 4.96e-321;
		public const double nZM_AnzahlAP05 = 4.965e-321;
		public const double nZM_AnzahlAP06 = 4.97e-321;
		public const double nZM_AnzahlAP07 = 4.975e-321;
		public const double nZM_AnzahlAP08 = 4.98e-321;
		public const double nZM_AnzahlAP09 = 4.985e-321;
		public const double nZM_AnzahlAP10 = 4.99e-321;
		public const double nZM_AnzahlAP11 = 4.995e-321;
		public const double nZM_AnzahlAP12 = 5e-321;
		public const double nZM_AnzahlAP13 = 5.005e-321;
		public const double nZM_AnzahlAP14 = 5.01e-321;
		public const double nZM_AnzahlAP15 = 5.015e-321;
		public const double nZM_AnzahlAP16 = 5.02e-321;
		public const double nZM_AnzahlAP17 = 5.025e-321;
		public const double nZM_AnzahlAP18 = 5.03e-321;
		public const double nZM_AnzahlAP19 = 5.035e-321;
		public const double nZM_AnzahlAP20 = 5.04e-321;
		public const double nZM_AnzahlAP21 = 5.044e-321;
		public const double nZM_AnzahlAP22 = 5.05e-321;
		public const double nZM_AnzahlAP23 = 5.054e-321;
		public const double nZM_AnzahlAP24 = 5.06e-321;
		public const double nZM_AnzahlAP25 = 5.064e-321;
		public const double nZM_AnzahlAP26 = 5.07e-321;
		public const double nZM_AnzahlAP27 = 5.074e-321;
		public const double nZM_AnzahlAP28 = 5.08e-321;
		public const double nZM_AnzahlAP29 = 5.084e-321;
		public const double nZM_AnzahlAP30 = 5.09e-321;
		public const double nZM_AnzahlAP31 = 5.094e-321;
		public const double nZM_AnzahlAP32 = 5.1e-321;
		public const double nZM_AnzahlAP33 = 5.104e-321;
		public const double nZM_AnzahlAP34 = 5.11e-321;
		public const double nZM_AnzahlAP35 = 5.114e-321;
		public const double nZM_AnzahlAP36 = 5.12e-321;
		public const double nZM_AnzahlAP37 = 5.123e-321;
		public const double nZM_AnzahlAP38 = 5.13e-321;
		public const double nZM_AnzahlAP39 = 5.133e-321;
		public const double nZM_AnzahlAP40 = 5.14e-321;
		public const double nZM_AnzahlAP41 = 5.143e-321;
		public const double nZM_AnzahlAP42 = 5.15e-321;
		public const double nZM_AnzahlAP43 = 5.153e-321;
		public const double nZM_AnzahlAP44 = 5.16e-321;
		public const double nZM_AnzahlAP45 = 5.163e-321;
		public const double nZM_AnzahlAP46 = 5.17e-321;
		public const double nZM_AnzahlAP47 = 5.173e-321;
		public const double nZM_AnzahlAP48 = 5.18e-321;
		public const double nZM_AnzahlAP49 = 5.183e-321;
		public const double nZM_AnzahlAP50 = 5.19e-321;
		public const double nZM_AnzahlAP51 = 5.193e-321;
		public const double nZM_AnzahlAP52 = 5.2e-321;
		public const double nZM_AnzahlAP53 = 5.203e-321;
		public const double nZM_AnzahlAP54 = 5.207e-321;
		public const double nZM_AnzahlAP55 = 5.21e-321;
		public const double nZM_AnzahlAP56 = 5.217e-321;
		public const double nZM_AnzahlAP57 = 5.22e-321;
		public const double nZM_AnzahlAP58 = 5.227e-321;
		public const double nZM_AnzahlAP59 = 5.23e-321;
		public const double nZM_AnzahlAP60 = 5.237e-321;
		public const double nZM_AnzahlAP61 = 5.24e-321;
		public const double nZM_AnzahlAP62 = 5.247e-321;
		public const double nZM_AnzahlAP63 = 5.25e-321;
		public const double nZM_AnzahlAP64 = 5.257e-321;
		public const double nZM_AnzahlAP65 = 5.26e-321;
		public const double nZM_AnzahlAP66 = 5.267e-321;
		public const double nZM_AnzahlAP67 = 5.27e-321;
		public const double nZM_AnzahlAP68 = 5.277e-321;
		public const double nZM_AnzahlAP69 = 5.28e-321;
		public const double nZM_AnzahlAP70 = 5.287e-321;
		/// <summary>
		/// The nRecht_ entries rise strictly in declaration order, so no two compare equal. The
		/// nineteen nRecht_Start entries come first in the lowest range; a new right needs a
		/// literal not already used in this list.
		/// </summary>
		public const double nRecht_StartBasis = 5e-324;
		public const double nRecht_StartProdukte = 1e-323;
		public const double nRecht_StartPartner = 1.5e-323;
		public const double nRecht_StartHistorie = 3.5e-323;
		public const double nRecht_StartFaktura = 4e-323;
		public const double nRecht_StartStatist = 4.4e-323;
		public const double nRecht_StartDokumente = 5e-323;
		public const double nRecht_StartGGA = 5.4e-323;
		public const double nRecht_StartFertig = 6e-323;
		public const double nRecht_StartVersand = 6.4e-323;
		public const double nRecht_StartDruck = 7e-323;
		public const double nRecht_StartBestellung = 7.4e-323;
		public const double nRecht_StartLager = 8e-323;
		public const double nRecht_StartExImport = 8.4e-323;
		public const double nRecht_StartProjekte = 9.4e-323;
		public const double nRecht_StartWakeUp = 1e-322;
		public const double nRecht_StartKalender = 1.04e-322;
		public const double nRecht_StartDBUpdate = 1.24e-322;
		public const double nRecht_StartDokArchiv = 1.33e-322;
		public const double nRecht_AVLoeschen = 2.47e-322;
		public const double nRecht_AVNummernvergabe = 2.5e-322;
		public const double nRecht_DokBearbeiten_Status = 2.57e-322;
		public const double nRecht_DeckungsBeitrag = 2.6e-322;
		public const double nRecht_Inventuren = 2.67e-322;
		public const double nRecht_Finanzdaten = 2.7e-322;
		public const double nRecht_Kundenkondit = 2.77e-322;
		public const double nRecht_Kundensaldo = 2.8e-322;
		public const double nRecht_Rechnungsdruck = 2.87e-322;
		public const double nRecht_BearbKatalog = 2.9e-322;
		public const double nRecht_BearbAdressen = 2.96e-322;
		public const double nRecht_Auftragsrecherche = 3e-322;
		public const double nRecht_BearbProdukt = 3.06e-322;
		public const double nRecht_VorgangLöschen = 3.1e-322;
		public const double nRecht_BearbPreise = 3.16e-322;
		public const double nRecht_BearbLagerbestand = 3.2e-322;
		public const double nRecht_DruckLaufrueck = 3.26e-322;
		public const double nRecht_UebergabeFibu = 3.3e-322;
		public const double nRecht_Freigaben = 3.36e-322;
		public const double nRecht_OPVerwaltung = 3.4e-322;
		public const double nRecht_Konditionsblatt_Preise = 3.46e-322;
		public const double nRecht_Konditionsblatt_Alles = 3.5e-322;
		public const double nRecht_AuslBestellung = 3.56e-322;
		public const double nRecht_eShop = 3.6e-322;
		public const double nRecht_MemoRecherche = 3.66e-322;
		public const double nRecht_Vorgänge = 3.7e-322;
		public const double nRecht_KlassiDef = 3.75e-322;
		public const double nRecht_Gutschriften = 3.8e-322;
		public const double nRecht_PasswortMitarb = 3.85e-322;
		public const double nRecht_IBAR = 3.9e-322;
		public const double nRecht_Historisierung = 3.95e-322;
		public const double nRecht_BearbER = 4e-322;
		public const double nRecht_ExterneAB = 4.05e-322;
		public const double nRecht_Filialbestellung = 4.1e-322;
		public const double nRecht_MitarbKondit = 4.15e-322;
		public const double nRecht_Zeitwirtschaft = 4.2e-322;
		public const double nRecht_ZusatzinfoAdressen = 4.25e-322;
		public const double nRecht_NachbearbeitungRG = 4.3e-322;
		public const double nRecht_GestellMahnung = 4.35e-322;
		public const double nRecht_ProjektDefinition = 4.4e-322;
		public const double nRecht_SystemKonfig = 4.45e-322;
		public const double nRecht_Rechte = 4.5e-322;
		public const double nRecht_BearbMemo = 4.55e-322;
		public const double nRecht_ProjektLoeschen = 4.6e-322;
		public const double nRecht_BearbArchivRechnung = 4.64e-322;
		public const double nRecht_AendernProduktBez = 4.7e-322;
		public const double nRecht_SetzenSperrKZ = 4.74e-322;
		public const double nRecht_MitarbLoeschen = 4.8e-322;
		public const double nRecht_Sondermitarbeiter = 4.84e-322;
		public const double nRecht_PL_ÄnderungDok = 4.9e-322;
		public const double nRecht_AendADienst = 4.94e-322;
		public const double nRecht_AendBearbeiterDok = 5e-322;
		public const double nRecht_KalAUAG_Eintragen = 5.04e-322;
		public const double nRecht_KalTermineÄndern = 5.1e-322;
		public const double nRecht_KalMitarbFarbenÄndern = 5.14e-322;
		public const double nRecht_KlassiBearb = 5.2e-322;
		public const double nRecht_DokKundenSperre = 5.24e-322;
		public const double nRecht_DokZahlbed = 5.3e-322;
		public const double nRecht_DokBearb = 5.34e-322;
		public const double nRecht_KalFilter = 5.4e-322;
		public const double nRecht_DokArchivLoggen = 5.43e-322;
		public const double nRecht_DokArchivKonfigurieren = 5.5e-322;
		public const double nRecht_PartnerListen = 5.53e-322;
		public const double nRecht_DruckDokumenteArchiv = 5.6e-322;
		public const double nRecht_AdrLoeschen = 5.63e-322;
		public const double nRecht_AdrKommunikation = 5.7e-322;
		public const double nRecht_DokModifyPosStücklisten = 5.73e-322;
		public const double nRecht_DokDefPosStücklisten = 5.8e-322;
		public const double nRecht_Lagerrücksetzung = 5.83e-322;
		public const double nRecht_DruckRechnungDatum = 5.9e-322;
		public const double nRecht_DokModfiyKunde = 5.93e-322;
		public const double nRecht_DokAusgabeDokumente = 6e-322;
		public const double nRecht_DokDeletePosStücklisten = 6.03e-322;
		public const double nRecht_DokKonvertMWST = 6.1e-322;
		public const double nRecht_DokArchivAnschauen = 6.13e-322;
		public const double nRecht_DokArchivZufuegen = 6.2e-322;
		public const double nRecht_DokArchivLoeschen = 6.23e-322;
		public const double nRecht_DokRechercheAlleBereiche = 6.27e-322;
		public const double nRecht_AnalyseAlleAnzeigen = 6.3e-322;
		public const double nRecht_PlanterminVergabe = 6.37e-322;
		public const double nRecht_Neuanlage_KundeLieferant = 6.4e-322;
		public const double nRecht_Dok_NachbearbReklamation = 6.47e-322;
		public const double nRecht_DokLoeschen_AG = 6.5e-322;
		public const double nRecht_DispoLSDruck = 6.57e-322;
		public const double nRecht_DokBearbeitenMusterAG = 6.6e-322;
		public const double nRecht_DokBearbeiten_StatusDisponiert = 6.67e-322;
		public const double nRecht_DokÜbersicht_VKNK = 6.7e-322;
		public const double nRecht_DokBearbeiten_FibuUebergabe = 6.77e-322;
		public const double nRecht_DokBearbeiten_FPRabatt = 6.8e-322;
		public const double nRecht_ZugangF11 = 6.87e-322;
		public const double nRecht_BearbStaffeldefinitionen = 6.9e-322;
		public const double nRecht_ZugangMemoErweitert = 6.97e-322;
		public const double nRecht_DruckProduktionsdokumente = 7e-322;
		public const double nRecht_KalUrlaub_ändern = 7.07e-322;
		public const double nRecht_KalUrlaub_alle = 7.1e-322;
		public const double nRecht_KalBetriebsruhe = 7.16e-322;
		public const double nRecht_BearbMitarbStatiFMVB = 7.2e-322;
		public const double nRecht_DokBearbeitenWartungsAU = 7.26e-322;
		public const double nRecht_DokBearbeiten_StatusAGARCHIV = 7.3e-322;
		public const double nRecht_DokRechercheAlleMitarbeiter = 7.36e-322;
		public const double nRecht_MasterAGVersand = 7.4e-322;
		public const double nRecht_Bearb_Lagerort = 7.46e-322;
		public const double nRecht_KalUrlaub_Anzeige_Alle = 7.5e-322;
		public const double nRecht_Bearb_Adressen_Kunden = 7.56e-322;
		public const double nRecht_Bearb_Adressen_Lieferanten = 7.6e-322;
		public const double nRecht_Bearb_Adressen_Partner = 7.66e-322;
		public const double nRecht_Dokumententicker_Zugang = 7.7e-322;
		public const double nRecht_Dokuemententicker_Alle = 7.76e-322;
		public const double nRecht_Zugang_KLIS = 7.8e-322;
		public const double nRecht_KLIS_Alle = 7.86e-322;
		public const double nRecht_Vorgang_Erledigen = 7.9e-322;
		public const double nRecht_Zugang_Kassenbuch = 7.95e-322;
		public const double nRecht_Vorgang_Verteilen = 8e-322;
		public const double nRecht_Rechnungsdruck_Teilung = 8.05e-322;
		public const double nRecht_Zugang_Firma = 8.1e-322;
		public const double nRecht_Zugang_FirmaMitarb = 8.15e-322;
		public const double nRecht_DokRücksetzenRG = 8.2e-322;
		public const double nRecht_LagerBestand = 8.25e-322;
		public const double nRecht_LagerLieferungen = 8.3e-322;
		public const double nRecht_DokArchivUnrestrictedAccess = 8.35e-322;
		public const double nRecht_AnzeigePreise = 8.4e-322;
		public const double nRecht_ÜbertragenTabellenOutfit = 8.45e-322;
		public const double nRecht_ProduktePreise_PL_Löschen = 8.5e-322;
		public const double nRecht_DokBearbeitenKZBauleistung = 8.55e-322;
		public const double nRecht_Zugang_Arbeitszeitauswertung = 8.6e-322;
		public const double nRecht_AnzeigeAlleBereiche = 8.65e-322;
		public const double nRecht_AnzeigeAlleADienste = 8.7e-322;
		/// <summary>
		/// Six module-state values, all above 0, so a default numeric value matches none of them.
		/// </summary>
		public const double nModule_Freischaltung_Voll = 5e-324;
		public const double nModule_Freischaltung_Test = 1e-323;
		public const double nModule_Rücksetzung_Ablauf = 1.5e-323;
		public const double nModule_Rücksetzung_Manuell = 2e-323;
		public const double nModule_Freischaltung_Konvert = 2.5e-323;
		public const double nModule_Manipulation = 3e-323;
		/// <summary>
		/// Each XML_VORKONVERTER_ entry carries the same literal as the nZM_FktXML_ or nZM_Fkt_ER_
		/// entry whose name ends in the same converter suffix, so a converter id and its module id
		/// compare equal. The entries here are not in rising order.
		/// </summary>
		public const double XML_VORKONVERTER_IMPORT_GARSANOR = 1.83e-322;
		public const double XML_VORKONVERTER_EXPORT_GARSANOR = 1.9e-322;
		public const double XML_VORKONVERTER_IMPORT_ERFORM = 1.93e-322;
		public const double XML_VORKONVERTER_EXPORT_TROESCH = 1.63e-322;
		public const double XML_VORKONVERTER_IMPORT_SMARTBUILDER = 1.5e-322;
		public const double XML_VORKONVERTER_IMPORT_RMW = 1.8e-322;
		public const double XML_VORKONVERTER_IMPORT_BRAND = 7.07e-322;
		public const double XML_VORKONVERTER_IMPORT_DAN = 7.1e-322;
		public const double XML_VORKONVERTER_IMPORT_JELDWEN = 7.2e-322;
		public const double XML_VORKONVERTER_IMPORT_WEBSHOP = 7.26e-322;
		public const double XML_VORKONVERTER_IMPORT_BENE = 7.3e-322;
		public const double XML_VORKONVERTER_IMPORT_GLASMASS = 7.4e-322;
		public const double XML_VORKONVERTER_EXPORT_GLASMASS = 7.36e-322;
		public const double XML_VORKONVERTER_IMPORT_KLAES = 7.46e-322;
		public const double XML_VORKONVERTER_IMPORT_PETERMAX = 7.5e-322;
		public const double XML_VORKONVERTER_IMPORT_AWV22 = 7.56e-322;
		public const double XML_VORKONVERTER_IMPORT_ER_GARSANOR = 7.9e-322;
		public const double XML_VORKONVERTER_IMPORT_ER_BMD = 7.95e-322;
		/// <summary>
		/// VK is 0 and EK shares its literal with KUNDE, so the pair VK/EK and the document and
		/// address codes that follow overlap and must be compared only within their own use.
		/// </summary>
		public const double VK = 0;
		public const double EK = 5e-324;
		public const double KUNDE = 5e-324;
		public const double LIEFERANT = 1e-323;
		public const double PARTNER = 1.5e-323;
		public const double FSCHEIN = 2e-323;
		public const double ANGEBOT = 2.5e-323;
		public const double AUFTRAG = 3e-323;
		public const double GUTSCHRIFT = 3.5e-323;
		public const double OP = 4e-323;
		public const double BANGEBOT = 4.4e-323;
		public const double BAUFTRAG = 5e-323;
		public const double HISTORIE = 5.4e-323;
		public const double BHISTORIE = 6e-323;
		public const double RECHNUNG = 6.4e-323;
		public const double GESTELLMAHNUNG = 7e-323;
		public const double LIEFERSCHEIN = 7.4e-323;
		public const double MONTAGEINFO = 8e-323;
		public const double POSGRUPPE = 8.4e-323;
		public const double GRUPPENTEXT = 9e-323;
		public const double AUFMASZSCHEIN = 9.4e-323;
		public const double KUNDENANLAGE = 1e-322;
		public const double LIEFERANTENANLAGE = 1.04e-322;
		public const double AKONTOANFORDERUNG = 1.1e-322;
		public const double AKONTORECHNUNG = 1.14e-322;
		public const double FIRMA_MITARB = 1.2e-322;
		public const double TABELLE = 1.24e-322;
		public const double SLS_DECKBLATT = 1.3e-322;
		public const double SRG_DECKBLATT = 1.33e-322;
		public const double ANLAGE_MK = 1.4e-322;
		public const double EMPFANGSBEST = 1.43e-322;
		public const double PACKLISTE = 1.5e-322;
		public const double KONTROLLISTE = 1.53e-322;
		public const double ARTIKELPACKLISTE = 1.6e-322;
		public const double AUFTRAG_BV = 1.63e-322;
		public const double LIEFERSCHEIN_BV = 1.7e-322;
		public const double RECHNUNG_BV = 1.73e-322;
		public const double ABTRETUNG_HAFT = 1.8e-322;
		public const double ABTRETUNG_GLAS = 1.83e-322;
		public const double ZAHLSCHEIN = 1.9e-322;
		public const double PROJEKT = 1.93e-322;
		public const double DOKUMENT = 2e-322;
		public const double ETIKETT = 2.03e-322;
		public const double ANLAGE_K = 2.08e-322;
		public const double ANLAGE_KF = 2.1e-322;
		public const double ANLAGE_L = 2.17e-322;
		public const double ANLAGE_LF = 2.2e-322;
		public const double ANLAGE_M = 2.27e-322;
		public const double ANLAGE_S = 2.3e-322;
		public const double KURZTEXTE = 2.37e-322;
		public const double MAHNUNG = 2.4e-322;
		public const double KUNDE_MIT = 2.47e-322;
		public const double KUNDE_FIL = 2.5e-322;
		public const double KUNDE_FIL_MIT = 2.57e-322;
		public const double LIEFERANT_MIT = 2.6e-322;
		public const double LIEFERANT_FIL = 2.67e-322;
		public const double LIEFERANT_FIL_MIT = 2.7e-322;
		public const double PARTNER_MIT = 2.77e-322;
		public const double PARTNER_FIL = 2.8e-322;
		public const double PARTNER_FIL_MIT = 2.87e-322;
		public const double MAHNUNG_STUFE1 = 2.9e-322;
		public const double MAHNUNG_STUFE2 = 2.96e-322;
		public const double MAHNUNG_STUFE3 = 3e-322;
		public const double MAHNUNG_STUFE4 = 3.06e-322;
		public const double PREISANFRAGE = 3.1e-322;
		public const double FAKTURA_ER = 3.16e-322;
		public const double OP_RE = 3.2e-322;
		public const double OP_GU = 3.26e-322;
		public const double OP_AK = 3.3e-322;
		public const double OP_AS = 3.36e-322;
		public const double OP_ER = 3.4e-322;
		public const double OP_EG = 3.46e-322;
		public const double HANGEBOT = 3.5e-322;
		public const double DEFINITION = 3.56e-322;
		public const double SPEZIALDOK1 = 3.6e-322;
		public const double SPEZIALDOK2 = 3.66e-322;
		public const double OBJECT = 3.7e-322;
		public const double TYPICAL = 3.75e-322;
		public const double FIRMA = 3.8e-322;
		public const double KONVERTIERUNG = 3.85e-322;
		public const double OBJEKT = 3.9e-322;
		public const double VORGANG = 3.95e-322;
		public const double NACHLIEFERSCHEIN = 4e-322;
		public const double EMPFANGSBEST_NL = 4.05e-322;
		public const double PACKLISTE_NL = 4.1e-322;
		public const double FERTIGMELDUNG = 4.15e-322;
		public const double AUSLIEFERUNG = 4.2e-322;
		public const double POSSTL = 4.25e-322;
		public const double AUFTRAG_POS = 4.3e-322;
		public const double ANGEBOT_POS = 4.35e-322;
		public const double BAUFTRAG_POS = 4.4e-322;
		public const double BANGEBOT_POS = 4.45e-322;
		public const double GUTSCHRIFT_POS = 4.5e-322;
		public const double KUNDE_LIEFERANT = 4.55e-322;
		public const double ADRESSE_DOKUMENT = 4.6e-322;
		public const double ADRESSE_LIEFERUNG = 4.64e-322;
		public const double ADRESSE_RECHNUNG = 4.7e-322;
		public const double ANLAGE_VSG = 4.74e-322;
		public const double ANLAGE_BIE = 4.8e-322;
		public const double ANLAGE_FSV = 4.84e-322;
		public const double INTERN = 4.9e-322;
		public const double FIRMA_FILIALE = 4.94e-322;
		public const double BAUFTRAG_ETIKETT = 5e-322;
		public const double BAUFTRAG_KISTE = 5.04e-322;
		public const double EINGANGSRECHNUNG = 5.1e-322;
		public const double SPEDITIONSAUFTRAG = 5.14e-322;
		public const double TILGUNG = 5.2e-322;
		public const double TYP_KUNDE = 5.24e-322;
		public const double KLP = 5.3e-322;
		public const double PREIS_GRUND = 5.34e-322;
		public const double PREIS_AUSTAUSCH = 5.4e-322;
		public const double DOKTYP_KUNDE = 5.43e-322;
		public const double DOKTYP_LIEFERANT = 5.5e-322;
		public const double DOKTYP_KLP = 5.53e-322;
		public const double PRODUKT = 5.6e-322;
		public const double ANLAGE_FG = 5.63e-322;
		public const double FSCHEIN_VSG = 5.7e-322;
		public const double ANLAGE_VSG2 = 5.73e-322;
		public const double KUNDE_PARTNER = 5.8e-322;
		public const double ANLAGE_K_GROSS = 5.83e-322;
		public const double PROTOKOLL_UPDATE = 5.9e-322;
		public const double PROTOKOLL_FEHLER = 5.93e-322;
		public const double STATISTIK_ANALYSE = 6e-322;
		public const double KONDITIONSBLATT = 6.03e-322;
		public const double MASCHINENLISTE = 6.1e-322;
		public const double BMECAT = 6.13e-322;
		public const double ENTNAHME = 6.2e-322;
		public const double PROTOKOLL_REKLAM = 6.23e-322;
		public const double VORGANG_KUNDE = 6.27e-322;
		public const double VORGANG_LIEFERANT = 6.3e-322;
		public const double VORGANG_PARTNER = 6.37e-322;
		public const double SLT = 6.4e-322;
		public const double GELANGENHEITSERKLAERUNG = 6.47e-322;
		public const double LIEFERVERZOEGERUNG = 6.5e-322;
		public const double PRODUKTTEXT = 6.57e-322;
		public const double ABHOLSCHEIN = 6.6e-322;
		public const double TEILUNGTEXT = 6.67e-322;
		public const double KONFIGURATION_ADRESSEN = 6.7e-322;
		public const double KONFIGURATION_SYSTEM = 6.77e-322;
		public const double KONFIGURATION_DOKUMENTE = 6.8e-322;
		public const double KONFIGURATION_PREISE = 6.87e-322;
		public const double KONFIGURATION_DRUCK = 6.9e-322;
		public const double KONFIGURATION_FIBU = 6.97e-322;
		public const double AUFTRAG_LIEFERANT = 7e-322;
		public const double LIEFERSCHEIN_LIEFERANT = 7.07e-322;
		public const double RECHNUNG_LIEFERANT = 7.1e-322;
		public const double NACHLIEFERUNG_LIEFERANT = 7.16e-322;
		public const double GUTSCHRIFT_LIEFERANT = 7.2e-322;
		public const double ZEICHNUNG_KUNDE = 7.26e-322;
		public const double SCANTODATEIARCHIV = 7.3e-322;
		public const double ADRESSABGLEICH = 7.36e-322;
		public const double KONFIGURATION_RECHTE = 7.4e-322;
		public const double KONFIGURATION_NUMMERNKREISE = 7.46e-322;
		public const double KONFIGURATION_VERSICHERUNG = 7.5e-322;
		public const double KONFIGURATION_FERTIGUNG = 7.56e-322;
		public const double KONFIGURATION_STATUS = 7.6e-322;
		public const double KONFIGURATION_MODULE = 7.66e-322;
		public const double KONFIGURATION_PREISSCHLÜSSEL = 7.7e-322;
		public const double KONFIGURATION_OPTIMIERUNG = 7.76e-322;
		public const double FINANZEN_STEUERSÄTZE = 7.8e-322;
		public const double FINANZEN_WÄHRUNGEN = 7.86e-322;
		public const double FINANZEN_LÄNDER = 7.9e-322;
		public const double FINANZEN_ZAHLUNGSBEDINGUNGEN = 7.95e-322;
		public const double FINANZEN_KOSTENARTEN = 8e-322;
		public const double FINANZEN_KONTEN = 8.05e-322;
		public const double FINANZEN_BANKEN = 8.1e-322;
		public const double FINANZEN_ZAHLWEGE = 8.15e-322;
		public const double ZEICHNUNG_LIEFERANT = 8.2e-322;
		public const double PRODUKTE_PREISLISTEN = 8.25e-322;
		public const double PRODUKTE_LIEFERZU = 8.3e-322;
		public const double PRODUKTE_STAFFELN = 8.35e-322;
		public const double PRODUKTE_PREISSCHLÜSSEL = 8.4e-322;
		public const double PRODUKTE_PREISGRUPPENDEF = 8.45e-322;
		public const double PA_ISO = 8.5e-322;
		public const double PA_EFG = 8.55e-322;
		public const double PA_ESG = 8.6e-322;
		public const double PA_VSG = 8.65e-322;
		public const double PA_ART = 8.7e-322;
		public const double PA_LEISTUNG = 8.74e-322;
		public const double PA_BEARBEITUNG = 8.8e-322;
		public const double PA_STUECKLISTE = 8.84e-322;
		public const double PA_SPROSSEN = 8.9e-322;
		public const double PA_ABSTANDHALTER = 8.94e-322;
		public const double PRODUKTE_PREISMETHODEN = 9e-322;
		public const double FOMULARE_FORMULARSCHEMEN = 9.04e-322;
		public const double WARTUNG_FREIEBEFEHLE = 9.1e-322;
		public const double RG_REST = 9.14e-322;
		public const double HILFSTAB_MEMO_ME = 9.2e-322;
		public const double HILFSTAB_MEMO_ARTGR = 9.24e-322;
		public const double HILFSTAB_MEMO_VARIANTEN = 9.3e-322;
		public const double HILFSTAB_MEMO_VERPACKUNG = 9.34e-322;
		public const double HILFSTAB_MEMO_HANDELSFORMGLAS = 9.4e-322;
		public const double HILFSTAB_MEMO_BESCHICHTUNGEN = 9.44e-322;
		public const double HILFSTAB_MEMO_LAGERORTE = 9.5e-322;
		public const double HILFSTAB_MEMO_ADRESSTYPEN = 9.54e-322;
		public const double HILFSTAB_MEMO_GRÜNDE = 9.6e-322;
		public const double HILFSTAB_MEMO_BRANCHEN = 9.63e-322;
		public const double HILFSTAB_MEMO_LIEFERBED = 9.7e-322;
		public const double HILFSTAB_MEMO_TERMINTYPEN = 9.73e-322;
		public const double HILFSTAB_MEMO_LVORWAHLEN = 9.8e-322;
		public const double HILFSTAB_MEMO_VORWAHLEN = 9.83e-322;
		public const double HILFSTAB_MEMO_MONATE = 9.9e-322;
		public const double HILFSTAB_MEMO_LAYER = 9.93e-322;
		public const double HILFSTAB_MEMO_DOKARCHIV_REG = 1e-321;
		public const double HILFSTAB_MEMO_WGR = 1.003e-321;
		public const double KALENDER_URLAUBKRANK = 1.01e-321;
		public const double KALENDER_MAIN = 1.013e-321;
		public const double KALENDER_UEBERTRAG = 1.02e-321;
		public const double KALENDER = 1.023e-321;
		public const double KALENDER_BETRIEBFEIER = 1.03e-321;
		public const double KALENDER_MASCHINENV = 1.033e-321;
		public const double KALENDER_FEIERTAGE = 1.04e-321;
		public const double GESTELLABHOLUNG = 1.042e-321;
		public const double GESTELLABHOLINFORMATION = 1.047e-321;
		public const double VPL_KALKULATION = 1.05e-321;
		public const double ETIKETT_KISTEN = 1.057e-321;
		public const double ETIKETT_BARCODE = 1.06e-321;
		public const double ANLAGE_ZUSCHNITT = 1.067e-321;
		public const double DOKTYP_REKLAMATION = 1.07e-321;
		public const double DOKTYP_BRUCH = 1.077e-321;
		public const double DOKTYP_FOLGEAUFTRAG = 1.08e-321;
		public const double DOKTYP_WEBSHOP = 1.087e-321;
		public const double DOKTYP_WARTUNG = 1.09e-321;
		public const double DOKTYP_MUSTERAG = 1.097e-321;
		public const double INFOSYSTEM_AG_EINZEL = 1.1e-321;
		public const double INFOSYSTEM_AG_SAMMEL = 1.107e-321;
		public const double MAIL_AG_ADRESSE = 1.11e-321;
		public const double MAIL_AU_ADRESSE = 1.117e-321;
		public const double INFOSYSTEM_LTERMIN_VERZÖGERUNG = 1.12e-321;
		public const double INFOSYSTEM_SELBSTABHOLER = 1.126e-321;
		public const double MAIL_VG = 1.13e-321;
		public const double HILFSTAB_MEMO_BESCHAFFUNGSARTEN = 1.136e-321;
		public const double KAL_STANDARD_MAILVORLAGE = 1.14e-321;
		public const double MAIL_KONDITIONSBLATT = 1.146e-321;
		public const double REKLAMATION_BESTELLUNG = 1.15e-321;
		public const double KUNDENKOMMISSION = 1.156e-321;
		public const double KUNDENPOSITION = 1.16e-321;
		public const double SAMMELRECHNUNG = 1.166e-321;
		public const double INFOSYSTEM_FERTIG = 1.17e-321;
		public const double INFOSYSTEM_FERTIG_ABHOL = 1.176e-321;
		public const double INFOSYSTEM_LIEFERANTEN_ERINNERUNG = 1.18e-321;
		public const double INFOSYSTEM_LIEFERUNG = 1.186e-321;
		public const double INFOSYSTEM_GESTELLINFORMATION = 1.19e-321;
		public const double INFOSYSTEM_BS_ABHOLUNG = 1.196e-321;
		public const double INFOSYSTEM_BS_EINGANG = 1.2e-321;
		public const double INFOSYSTEM_GESTELLINFORMATION_SAMMEL = 1.206e-321;
		public const double STATIST = 1.21e-321;
		public const double SERIENMAIL = 1.215e-321;
		public const double BARCODE_FREI = 1.22e-321;
		public const double DOKTYP_ERSTAUFTRAG = 1.235e-321;
		public const double REPORTE = 1.24e-321;
		public const double KONFIGURATION_DRUCKER = 1.245e-321;
		public const double RUECKSETZEN_NAME_APPLIKAT = 1.25e-321;
		public const double DOKUMENT_ALLE = 1.255e-321;
		public const double DOKUMENT_VK = 1.26e-321;
		public const double DOKUMENT_EK = 1.265e-321;
		public const double FSCHEIN2 = 1.27e-321;
		public const double FSCHEIN3 = 1.275e-321;
		public const double ANGEBOT_KOPIE_1 = 1.28e-321;
		public const double ANGEBOT_KOPIE_2 = 1.285e-321;
		public const double AUFTRAG_KOPIE_1 = 1.29e-321;
		public const double AUFTRAG_KOPIE_2 = 1.294e-321;
		public const double RECHNUNG_KOPIE_1 = 1.3e-321;
		public const double RECHNUNG_KOPIE_2 = 1.304e-321;
		public const double LIEFERSCHEIN_KOPIE_1 = 1.31e-321;
		public const double LIEFERSCHEIN_KOPIE_2 = 1.314e-321;
		public const double AUFTRAG_BV_KOPIE_1 = 1.32e-321;
		public const double AUFTRAG_BV_KOPIE_2 = 1.324e-321;
		public const double RECHNUNG_BV_KOPIE_1 = 1.33e-321;
		public const double RECHNUNG_BV_KOPIE_2 = 1.334e-321;
		public const double GUTSCHRIFT_KOPIE_1 = 1.34e-321;
		public const double GUTSCHRIFT_KOPIE_2 = 1.344e-321;
		public const double AKONTOANFORDERUNG_KOPIE_1 = 1.35e-321;
		public const double AKONTOANFORDERUNG_KOPIE_2 = 1.354e-321;
		public const double AKONTOANRECHNUNG_KOPIE_1 = 1.36e-321;
		public const double AKONTOANRECHNUNG_KOPIE_2 = 1.364e-321;
		public const double FSCHEIN4 = 1.37e-321;
		public const double BANGEBOT_KOPIE_1 = 1.374e-321;
		public const double BANGEBOT_KOPIE_2 = 1.38e-321;
		public const double BAUFTRAG_KOPIE_1 = 1.383e-321;
		public const double BAUFTRAG_KOPIE_2 = 1.39e-321;
		public const double FSCHEIN_ETIKETT = 1.393e-321;
		public const double INFOSYSTEM_BA_ERINNERUNG = 1.4e-321;
		public const double DISPONIERT = 1.403e-321;
		public const double GESTELL_LISTE = 1.41e-321;
		/// <summary>
		/// String twins of the numeric codes above, written as decimal digits in the same relative
		/// order. Where a numeric entry has no string twin, the string numbering skips a value, as
		/// shown in the notes below.
		/// </summary>
		public const string sKUNDE = "1";
		public const string sLIEFERANT = "2";
		public const string sPARTNER = "3";
		public const string sFSCHEIN = "4";
		public const string sANGEBOT = "5";
		public const string sAUFTRAG = "6";
		public const string sGUTSCHRIFT = "7";
		public const string sOP = "8";
		public const string sBANGEBOT = "9";
		public const string sBAUFTRAG = "10";
		public const string sHISTORIE = "11";
		public const string sBHISTORIE = "12";
		public const string sRECHNUNG = "13";
		public const string sGESTELLMAHNUNG = "14";
		public const string sLIEFERSCHEIN = "15";
		public const string sMONTAGEINFO = "16";
		public const string sPOSGRUPPE = "17";
		public const string sGRUPPENTEXT = "18";
		public const string sAUFMASZSCHEIN = "19";
		public const string sKUNDENANLAGE = "20";
		public const string sLIEFERANTENANLAGE = "21";
		public const string sAKONTOANFORDERUNG = "22";
		public const string sAKONTORECHNUNG = "23";
		public const string sFIRMA_MITARB = "24";
		public const string sTABELLE = "25";
		public const string sSLS_DECKBLATT = "26";
		public const string sSRG_DECKBLATT = "27";
		public const string sANLAGE_MK = "28";
		public const string sEMPFANGSBEST = "29";
		public const string sPACKLISTE = "30";
		public const string sKONTROLLISTE = "31";
		public const string sARTIKELPACKLISTE = "32";
		public const string sAUFTRAG_BV = "33";
		public const string sLIEFERSCHEIN_BV = "34";
		public const string sRECHNUNG_BV = "35";
		public const string sABTRETUNG_HAFT = "36";
		public const string sABTRETUNG_GLAS = "37";
		public const string sZAHLSCHEIN = "38";
		public const string sPROJEKT = "39";
		public const string sDOKUMENT = "40";
		public const string sETIKETT = "41";
		public const string sANLAGE_K = "42";
		public const string sANLAGE_KF = "43";
		public const string sANLAGE_L = "44";
		public const string sANLAGE_LF = "45";
		public const string sANLAGE_M = "46";
		public const string sANLAGE_S = "47";
		public const string sKURZTEXTE = "48";
		public const string sMAHNUNG = "49";
		public const string sKUNDE_MIT = "50";
		public const string sKUNDE_FIL = "51";
		public const string sKUNDE_FIL_MIT = "52";
		public const string sLIEFERANT_MIT = "53";
		public const string sLIEFERANT_FIL = "54";
		public const string sLIEFERANT_FIL_MIT = "55";
		public const string sPARTNER_MIT = "56";
		public const string sPARTNER_FIL = "57";
		public const string sPARTNER_FIL_MIT = "58";
		public const string sMAHNUNG_STUFE1 = "59";
		public const string sMAHNUNG_STUFE2 = "60";
		public const string sMAHNUNG_STUFE3 = "61";
		public const string sMAHNUNG_STUFE4 = "62";
		public const string sPREISANFRAGE = "63";
		public const string sFAKTURA_ER = "64";
		public const string sOP_RE = "65";
		public const string sOP_GU = "66";
		public const string sOP_AK = "67";
		public const string sOP_AS = "68";
		public const string sOP_ER = "69";
		public const string sOP_EG = "70";
		/// <summary>
		/// No string twin exists for HANGEBOT, which is declared between OP_EG and DEFINITION
		/// above, so the numbering jumps from "70" to "72".
		/// </summary>
		public const string sDEFINITION = "72";
		public const string sSPEZIALDOK1 = "73";
		public const string sSPEZIALDOK2 = "74";
		public const string sOBJECT = "75";
		public const string sTYPICAL = "76";
		public const string sFIRMA = "77";
		public const string sKONVERTIERUNG = "78";
		public const string sOBJEKT = "79";
		public const string sVORGANG = "80";
		/// <summary>
		/// NACHLIEFERSCHEIN, EMPFANGSBEST_NL and PACKLISTE_NL have no string twins, and the
		/// numbering jumps from "80" to "84" across them.
		/// </summary>
		public const string sFERTIGMELDUNG = "84";
		public const string sAUSLIEFERUNG = "85";
		public const string sPOSSTL = "86";
		public const string sAUFTRAG_POS = "87";
		public const string sANGEBOT_POS = "88";
		public const string sBAUFTRAG_POS = "89";
		public const string sBANGEBOT_POS = "90";
		public const string sGUTSCHRIFT_POS = "91";
		public const string sKUNDE_LIEFERANT = "92";
		public const string sADRESSE_DOKUMENT = "93";
		public const string sADRESSE_LIEFERUNG = "94";
		public const string sADRESSE_RECHNUNG = "95";
		public const string sANLAGE_VSG = "96";
		public const string sANLAGE_BIE = "97";
		public const string sANLAGE_FSV = "98";
		public const string sINTERN = "99";
		public const string sFIRMA_FILIALE = "100";
		public const string sBAUFTRAG_ETIKETT = "101";
		public const string sBAUFTRAG_KISTE = "102";
		/// <summary>
		/// EINGANGSRECHNUNG and SPEDITIONSAUFTRAG have no string twins, so the numbering jumps from
		/// "102" to "105".
		/// </summary>
		public const string sTILGUNG = "105";
		public const string sTYP_KUNDE = "106";
		public const string sKLP = "107";
		public const string sPREIS_GRUND = "108";
		public const string sPREIS_AUSTAUSCH = "109";
		public const string sDOKTYP_KUNDE = "110";
		public const string sDOKTYP_LIEFERANT = "111";
		public const string sDOKTYP_KLP = "112";
		public const string sPRODUKT = "113";
		public const string sANLAGE_FG = "114";
		public const string sFSCHEIN_VSG = "115";
		public const string sANLAGE_VSG2 = "116";
		public const string sKUNDE_PARTNER = "117";
		public const string sANLAGE_K_GROSS = "118";
		public const string sPROTOKOLL_UPDATE = "119";
		public const string sPROTOKOLL_FEHLER = "120";
		public const string sSTATISTIK_ANALYSE = "121";
		public const string sKONDITIONSBLATT = "122";
		public const string sMASCHINENLISTE = "123";
		public const string sBMECAT = "124";
		public const string sENTNAHME = "125";
		public const string sPROTOKOLL_REKLAM = "126";
		public const string sVORGANG_KUNDE = "127";
		public const string sVORGANG_LIEFERANT = "128";
		public const string sVORGANG_PARTNER = "129";
		public const string sSLT = "130";
		public const string sGELANGENHEITSERKLAERUNG = "131";
		public const string sLIEFERVERZOEGERUNG = "132";
		public const string sPRODUKTTEXT = "133";
		public const string sABHOLSCHEIN = "134";
		public const string sTEILUNGTEXT = "135";
		/// <summary>
		/// The numeric configuration, supplier-document, drawing and finance entries declared
		/// between TEILUNGTEXT and PRODUKTE_PREISLISTEN have no string twins, so the numbering
		/// jumps from "135" to "167".
		/// </summary>
		public const string sPRODUKTE_PREISLISTEN = "167";
		public const string sPRODUKTE_LIEFERZU = "168";
		public const string sPRODUKTE_STAFFELN = "169";
		public const string sPRODUKTE_PREISSCHLÜSSEL = "170";
		public const string sPRODUKTE_PREISGRUPPENDEF = "171";
		public const string sPA_ISO = "172";
		public const string sPA_EFG = "173";
		public const string sPA_ESG = "174";
		public const string sPA_VSG = "175";
		public const string sPA_ART = "176";
		public const string sPA_LEISTUNG = "177";
		public const string sPA_BEARBEITUNG = "178";
		public const string sPA_STUECKLISTE = "179";
		public const string sPA_SPROSSEN = "180";
		public const string sPA_ABSTANDHALTER = "181";
		public const string sPRODUKTE_PREISMETHODEN = "182";
		/// <summary>
		/// sKALENDER stands alone here; the HILFSTAB_MEMO_ and the other KALENDER_ entries around
		/// KALENDER have no string twins.
		/// </summary>
		public const string sKALENDER = "207";
		public const string sGESTELLABHOLUNG = "211";
		public const string sGESTELLABHOLINFORMATION = "212";
		public const string sVPL_KALKULATION = "213";
		public const string sETIKETT_KISTEN = "214";
		public const string sETIKETT_BARCODE = "215";
		public const string sANLAGE_ZUSCHNITT = "216";
		public const string sDOKTYP_REKLAMATION = "217";
		public const string sDOKTYP_BRUCH = "218";
		public const string sDOKTYP_FOLGEAUFTRAG = "219";
		public const string sDOKTYP_WEBSHOP = "220";
		public const string sDOKTYP_WARTUNG = "221";
		public const string sDOKTYP_MUSTERAG = "222";
		/// <summary>
		/// sDOKTYP_ERSTAUFTRAG is "250" although it is declared among codes in the 220s; the values
		/// are not in declaration order here, so code must not assume a contiguous run.
		/// </summary>
		public const string sDOKTYP_ERSTAUFTRAG = "250";
		public const string sINFOSYSTEM_AG_EINZEL = "223";
		public const string sINFOSYSTEM_AG_SAMMEL = "224";
		public const string sMAIL_AG_ADRESSE = "225";
		public const string sMAIL_AU_ADRESSE = "226";
		/// <summary>
		/// These two string codes use MAIL_ names where the numeric entries in the same position
		/// are named INFOSYSTEM_LTERMIN_VERZÖGERUNG and INFOSYSTEM_SELBSTABHOLER; sKU_INFO_FERTIG
		/// and sKU_INFO_FERTIG_ABHOL below likewise sit where INFOSYSTEM_FERTIG and
		/// INFOSYSTEM_FERTIG_ABHOL stand in the numeric list.
		/// </summary>
		public const string sMAIL_LIEFERTERMIN_VERZÖGERUNG = "227";
		public const string sMAIL_SELBSTABHOLER = "228";
		public const string sMAIL_VG = "229";
		public const string sHILFSTAB_MEMO_BESCHAFFUNGSARTEN = "230";
		public const string sKAL_STANDARD_MAILVORLAGE = "231";
		public const string sMAIL_KONDITIONSBLATT = "232";
		public const string sREKLAMATION_BESTELLUNG = "233";
		public const string sKUNDENKOMMISSION = "234";
		public const string sKUNDENPOSITION = "235";
		public const string sSAMMELRECHNUNG = "236";
		public const string sKU_INFO_FERTIG = "237";
		public const string sKU_INFO_FERTIG_ABHOL = "238";
		/// <summary>
		/// sGESTELL_LISTE is "285", far above the preceding codes.
		/// </summary>
		public const string sGESTELL_LISTE = "285";
		/// <summary>
		/// German display names for special document kinds, paired with sDOKTYP_ codes by suffix.
		/// </summary>
		public const string sDOKTYP_BEZ_REKLAMATION = "Reklamation";
		public const string sDOKTYP_BEZ_BRUCH = "Bruch";
		public const string sDOKTYP_BEZ_FOLGEAUFTRAG = "Folgeauftrag";
		public const string sDOKTYP_BEZ_WEBSHOP = "Webshop";
		public const string sDOKTYP_BEZ_WARTUNG = "Wartungsauftrag";
		public const string sDOKTYP_BEZ_MUSTERAG = "Muster-Angebot";
		public const string sDOKTYP_BEZ_ERSTAUFTRAG = "Erstauftrag";
		/// <summary>
		/// German display names paired by suffix with the type codes. sTYP_BEZ_ANLAGE_MK and
		/// sTYP_BEZ_ANLAGE_FG hold identical text, so the label alone cannot tell those two apart;
		/// ARTIKEL, BASISGLAS, ISO, LEISTUNG, SPROSSEN and GESTELL have labels but no numeric code
		/// under the same suffix in this class.
		/// </summary>
		public const string sTYP_BEZ_KUNDE = "Kunde";
		public const string sTYP_BEZ_LIEFERANT = "Lieferant";
		public const string sTYP_BEZ_PARTNER = "Partner";
		public const string sTYP_BEZ_FSCHEIN = "Fertigungsschein";
		public const string sTYP_BEZ_FSCHEIN_VSG = "VSG - Fertigungsschein";
		public const string sTYP_BEZ_ANGEBOT = "Angebot";
		public const string sTYP_BEZ_AUFTRAG = "Auftrag";
		public const string sTYP_BEZ_GUTSCHRIFT = "Gutschrift";
		public const string sTYP_BEZ_BANGEBOT = "Anfrage";
		public const string sTYP_BEZ_BAUFTRAG = "Bestellung";
		public const string sTYP_BEZ_HISTORIE = "Aufträge (Archiv)";
		public const string sTYP_BEZ_BHISTORIE = "Bestellung (Archiv)";
		public const string sTYP_BEZ_RECHNUNG = "Rechnung";
		public const string sTYP_BEZ_GESTELLMAHNUNG = "Gestellmahnung";
		public const string sTYP_BEZ_LIEFERSCHEIN = "Lieferschein";
		public const string sTYP_BEZ_MONTAGEINFO = "Montageinfo";
		public const string sTYP_BEZ_POSGRUPPE = "Positionsgruppe";
		public const string sTYP_BEZ_GRUPPENTEXT = "Gruppentext";
		public const string sTYP_BEZ_AUFMASZSCHEIN = "Aufmaßschein";
		public const string sTYP_BEZ_KUNDENANLAGE = "Kundenanlage";
		public const string sTYP_BEZ_LIEFERANTENANLAGE = "Lieferantenanlage";
		public const string sTYP_BEZ_AKONTOANFORDERUNG = "Akontoanforderung";
		public const string sTYP_BEZ_AKONTORECHNUNG = "Akontorechnung";
		public const string sTYP_BEZ_FIRMA_MITARB = "Mitarbeiter";
		public const string sTYP_BEZ_TABELLE = "Tabelle";
		public const string sTYP_BEZ_SLS_DECKBLATT = "Sammellieferschein-Deckblatt";
		public const string sTYP_BEZ_SRG_DECKBLATT = "Sammelrechnungs-Deckblatt";
		public const string sTYP_BEZ_EMPFANGSBEST = "Empfangsbestätigung";
		public const string sTYP_BEZ_PACKLISTE = "Packliste";
		public const string sTYP_BEZ_KONTROLLLISTE = "Kontroll-Liste";
		public const string sTYP_BEZ_ARTIKELPACKLISTE = "Artikelpackliste";
		public const string sTYP_BEZ_AUFTRAG_BV = "Barverkaufsauftrag";
		public const string sTYP_BEZ_LIEFERSCHEIN_BV = "Barverkaufslieferschein";
		public const string sTYP_BEZ_RECHNUNG_BV = "Barverkaufsrechnung";
		public const string sTYP_BEZ_ABTRETUNG_HAFT = "Abtretungserklärung Haftpflicht";
		public const string sTYP_BEZ_ABTRETUNG_GLAS = "Abtretungserklärung Glasversicherung";
		public const string sTYP_BEZ_ZAHLSCHEIN = "Zahlschein";
		public const string sTYP_BEZ_PROJEKT = "Projekt";
		public const string sTYP_BEZ_DOKUMENT = "Dokument";
		public const string sTYP_BEZ_ETIKETT = "Etikett";
		public const string sTYP_BEZ_ANLAGE_K = "Anlage Kunde";
		public const string sTYP_BEZ_ANLAGE_KF = "Anlage Kundenfenster";
		public const string sTYP_BEZ_ANLAGE_L = "Anlage Lieferant";
		public const string sTYP_BEZ_ANLAGE_LF = "Anlage Lieferantenfenster";
		public const string sTYP_BEZ_ANLAGE_M = "Anlage Modelle";
		public const string sTYP_BEZ_ANLAGE_S = "Anlage Sprossen";
		public const string sTYP_BEZ_ANLAGE_MK = "Anlage Fertigungsgrafik";
		public const string sTYP_BEZ_ANLAGE_VSG = "Anlage VSG-Aufbau";
		public const string sTYP_BEZ_ANLAGE_BIE = "Anlage Biegen";
		public const string sTYP_BEZ_ANLAGE_FSV = "Anlage Fertigungsschein VSG-Schicht";
		public const string sTYP_BEZ_ANLAGE_FG = "Anlage Fertigungsgrafik";
		public const string sTYP_BEZ_KURZTEXTE = "Kurztexte";
		public const string sTYP_BEZ_MAHNUNG = "Mahnung";
		public const string sTYP_BEZ_KUNDE_MIT = "Kunde Mitarbeiter";
		public const string sTYP_BEZ_KUNDE_FIL = "Kunde Filialen";
		public const string sTYP_BEZ_KUNDE_FIL_MIT = "Kunde Filialmitarbeiter";
		public const string sTYP_BEZ_LIEFERANT_MIT = "Lieferant Mitarbeiter";
		public const string sTYP_BEZ_LIEFERANT_FIL = "Lieferant Filialen";
		public const string sTYP_BEZ_LIEFERANT_FIL_MIT = "Lieferant Filialenmitarbeiter";
		public const string sTYP_BEZ_PARTNER_MIT = "Partner Mitarbeiter";
		public const string sTYP_BEZ_PARTNER_FIL = "Partner Filialen";
		public const string sTYP_BEZ_PARTNER_FIL_MIT = "Partner Filialenmitarbeter";
		public const string sTYP_BEZ_MAHNUNG_STUFE1 = "Mahnstufe 1";
		public const string sTYP_BEZ_MAHNUNG_STUFE2 = "Mahnstufe 2";
		public const string sTYP_BEZ_MAHNUNG_STUFE3 = "Mahnstufe 3";
		public const string sTYP_BEZ_MAHNUNG_STUFE4 = "Mahnstufe 4";
		public const string sTYP_BEZ_PREISANFRAGE = "Preisanfrage";
		public const string sTYP_BEZ_FAKTURA_ER = "Faktura Eingangsrechnung";
		public const string sTYP_BEZ_OP_RE = "OP - Rechnung";
		public const string sTYP_BEZ_OP_GU = "OP - Gutschrift";
		public const string sTYP_BEZ_OP_AK = "OP - Akontoanforderung";
		public const string sTYP_BEZ_OP_AS = "OP - Akontoschlussrechnung";
		public const string sTYP_BEZ_OP_ER = "OP - Eingangsrechnung";
		public const string sTYP_BEZ_OP_EG = "OP - Eingangsrechnung Gutschriften";
		public const string sTYP_BEZ_DEFINITION = "Definition";
		public const string sTYP_BEZ_SPEZIALDOK1 = "Spezialdokument 1";
		public const string sTYP_BEZ_SPEZIALDOK2 = "Spezaldokument 2";
		public const string sTYP_BEZ_OBJECT = "Object";
		public const string sTYP_BEZ_TYPICAL = "Typical";
		public const string sTYP_BEZ_FIRMA = "Firma";
		public const string sTYP_BEZ_KONVERTIERUNG = "Konvertierung";
		public const string sTYP_BEZ_OBJEKT = "Objekt";
		public const string sTYP_BEZ_VORGANG = "Vorgang";
		public const string sTYP_BEZ_FERTIGMELDUNG = "Fertigmeldung";
		public const string sTYP_BEZ_AUSLIEFERUNG = "Auslieferung";
		public const string sTYP_BEZ_POSSTL = "Positionsstücklisten";
		public const string sTYP_BEZ_AUFTRAG_POS = "Auftragsposition";
		public const string sTYP_BEZ_ANGEBOT_POS = "Angebotspoition";
		public const string sTYP_BEZ_BAUFTRAG_POS = "Bestellauftragsposition";
		public const string sTYP_BEZ_BANGEBOT_POS = "Bestellangebotsposition";
		public const string sTYP_BEZ_GUTSCHRIFT_POS = "Gutschriftenposition";
		public const string sTYP_BEZ_KUNDE_LIEFERANT = "Kunde/Lieferant";
		public const string sTYP_BEZ_ADRESSE_DOKUMENT = "Adresse Dokument";
		public const string sTYP_BEZ_ADRESSE_LIEFERUNG = "Adresse Lieferung";
		public const string sTYP_BEZ_ADRESSE_RECHNUNG = "Adresse Rechung";
		public const string sTYP_BEZ_INTERN = "Intern";
		public const string sTYP_BEZ_FIRMA_FILIALE = "Firmenfiliale";
		public const string sTYP_BEZ_BAUFTRAG_ETIKETT = "Bestellauftragsetikett";
		public const string sTYP_BEZ_BAUFTRAG_KISTE = "Bestellauftragskiste";
		public const string sTYP_BEZ_TILGUNG = "Tilgung";
		public const string sTYP_BEZ_TYP_KUNDE = "Kundentyp";
		public const string sTYP_BEZ_KLP = "Kunde/Lieferant/Partner";
		public const string sTYP_BEZ_PREIS_GRUND = "Grundpreis";
		public const string sTYP_BEZ_PREIS_AUSTAUSCH = "Austauschpreis";
		public const string sTYP_BEZ_DOKTYP_KUNDE = "Dokumenttyp Kunde";
		public const string sTYP_BEZ_DOKTYP_LIEFERANT = "Dokumenttyp Lieferant";
		public const string sTYP_BEZ_DOKTYP_KLP = "Dokumenttyp Kunde/Lieferant/Partner";
		public const string sTYP_BEZ_PRODUKT = "Produkt";
		public const string sTYP_BEZ_KONDITIONSBLATT = "Kunden-Kunditionsblatt";
		public const string sTYP_BEZ_SPEDITIONSAUFTRAG = "Speditionsauftrag";
		public const string sTYP_BEZ_ARTIKEL = "Artikel";
		public const string sTYP_BEZ_BASISGLAS = "Basisglas (EFG, ESG, VSG)";
		public const string sTYP_BEZ_ISO = "Isolierglas";
		public const string sTYP_BEZ_LEISTUNG = "Leistung";
		public const string sTYP_BEZ_SPROSSEN = "Sprossen";
		public const string sTYP_BEZ_GESTELL = "Gestell";
		/// <summary>
		/// BESTAND is 0, so an unset stock kind reads as stock on hand rather than reserved.
		/// </summary>
		public const double BESTAND = 0;
		public const double RESERVIERT = 5e-324;
		/// <summary>
		/// Same seven literals as MONTAG to SONNTAG above but assigned in reverse day order; see
		/// the note there before mixing the two sets.
		/// </summary>
		public const double WOCHENTAG_MO = 5e-324;
		public const double WOCHENTAG_DI = 1e-323;
		public const double WOCHENTAG_MI = 2e-323;
		public const double WOCHENTAG_DO = 4e-323;
		public const double WOCHENTAG_FR = 8e-323;
		public const double WOCHENTAG_SA = 1.6e-322;
		public const double WOCHENTAG_SO = 3.16e-322;
		/// <summary>
		/// PERSON is 0 and PRICELIST skips one literal after PRODUCT; ENTITY_USER sits in a much
		/// higher range than the rest of this group.
		/// </summary>
		public const double PERSON = 0;
		public const double PRODUCT = 5e-324;
		public const double PRICELIST = 1.5e-323;
		public const double MODEL = 2e-323;
		public const double QUANTITY = 2.5e-323;
		public const double COLOR = 3e-323;
		public const double STOCKDIMENSION = 3.5e-323;
		public const double RELAY = 4e-323;
		public const double PAYMENTTERM = 4.4e-323;
		public const double ORDER = 5e-323;
		public const double PROJECT = 5.4e-323;
		public const double STOCKLOCATION = 6e-323;
		public const double ENTITY_USER = 4.94e-321;
		/// <summary>
		/// RELAY_STANDARD is 0, so an unset relay mode reads as standard.
		/// </summary>
		public const double RELAY_STANDARD = 0;
		public const double RELAY_PIECE = 5e-324;
		public const double CONVERT_EK34_ART_KONDITION = 5e-324;
		public const double CONVERT_REFERENCE1 = 1e-323;
		public const double CONVERT_REFERENCE2 = 1.5e-323;
		public const double CONVERT_PRICE6 = 2e-323;
		/// <summary>
		/// CONDITION_DISCOUNT is 0, so an unset condition kind reads as discount.
		/// </summary>
		public const double CONDITION_DISCOUNT = 0;
		public const double CONDITION_ROUNDING = 5e-324;
		public const double CONDITION_MINIMUMAREA = 1e-323;
		public const double CONDITION_MINIMUMEDGE = 1.5e-323;
		public const double CONDITIONPERSON_OBJECT = 0;
		public const double CONDITIONPERSON_PARTNER = 5e-324;
		public const double CONDITIONPERSON_GROUP = 1e-323;
		public const double CONDITIONPERSON_LIST = 1.5e-323;
		public const double CONDITIONPERSON_STANDARD = 2e-323;
		/// <summary>
		/// Two sets share the CONDITIONRELATION_ prefix and overlap in value: PRODUCT and INSTANCE
		/// are both 0, PROGROUP equals GROUP and PROTYPE equals HYPERGROUP, so a value from one set
		/// compares equal to an unrelated entry of the other.
		/// </summary>
		public const double CONDITIONRELATION_PRODUCT = 0;
		public const double CONDITIONRELATION_PROGROUP = 5e-324;
		public const double CONDITIONRELATION_PROTYPE = 1e-323;
		public const double CONDITIONRELATION_PRICELIST = 1.5e-323;
		public const double CONDITIONRELATION_PRICEKEY = 2e-323;
		public const double CONDITIONRELATION_INSTANCE = 0;
		public const double CONDITIONRELATION_GROUP = 5e-324;
		public const double CONDITIONRELATION_HYPERGROUP = 1e-323;
		/// <summary>
		/// DISCOUNT_STANDARD is 0; CHILD, STANDARD and several other entries below are also 0, so
		/// they only differ by where they are used.
		/// </summary>
		public const double DISCOUNT_STANDARD = 0;
		public const double DISCOUNT_PROCESSING = 5e-324;
		public const double DISCOUNT_EXCHANGE = 1e-323;
		public const double REFERENCE_PRODUCT_VENDOR = 5e-324;
		public const double REFERENCE_PRODUCT_PRICELIST_EK = 1e-323;
		public const double CHILD = 0;
		public const double PARENT = 5e-324;
		public const double STANDARD = 0;
		/// <summary>
		/// ME_STUECK is 0, so an unset unit reads as pieces. The literals jump between unit
		/// families, in step with the string codes below that jump from "1" to "10", "14" to "20"
		/// and so on.
		/// </summary>
		public const double ME_STUECK = 0;
		public const double ME_PAAR = 5e-324;
		public const double ME_M = 5e-323;
		public const double ME_MM = 5.4e-323;
		public const double ME_LFDM = 6e-323;
		public const double ME_CM = 6.4e-323;
		public const double ME_DM = 7e-323;
		public const double ME_QM = 1e-322;
		public const double ME_MM2 = 1.04e-322;
		public const double ME_CM2 = 1.1e-322;
		public const double ME_DM2 = 1.14e-322;
		public const double ME_M3 = 1.5e-322;
		public const double ME_L = 1.53e-322;
		public const double ME_DM3 = 1.6e-322;
		public const double ME_CM3 = 1.63e-322;
		public const double ME_MM3 = 1.7e-322;
		public const double ME_ML = 1.73e-322;
		public const double ME_KG = 2e-322;
		public const double ME_G = 2.03e-322;
		public const double ME_KG_GLAS = 2.08e-322;
		public const double ME_PF = 2.1e-322;
		public const double ME_T = 2.17e-322;
		public const double ME_KM = 2.47e-322;
		public const double ME_H = 2.96e-322;
		public const double ME_SEK = 3e-322;
		public const double ME_MIN = 3.06e-322;
		public const double ME_TAG = 3.1e-322;
		public const double ME_WOCHE = 3.16e-322;
		public const double ME_MONAT = 3.2e-322;
		public const double ME_JAHR = 3.26e-322;
		public const double ME_FIX = 3.46e-322;
		public const double ME_FIX_1 = 3.5e-322;
		public const double ME_FIX_2 = 3.56e-322;
		public const double ME_FIX_3 = 3.6e-322;
		public const double ME_FIX_4 = 3.66e-322;
		public const double ME_FIX_5 = 3.7e-322;
		public const double ME_FIX_6 = 3.75e-322;
		public const double ME_FIX_7 = 3.8e-322;
		public const double ME_FIX_8 = 3.85e-322;
		public const double ME_FIX_9 = 3.9e-322;
		public const double ME_FIX_10 = 3.95e-322;
		public const double ME_PRO_10 = 5e-322;
		public const double ME_PRO_100 = 5.04e-322;
		public const double ME_PRO_1000 = 5.1e-322;
		/// <summary>
		/// The absolute/factor pair and the AW and WW units sit in a high range apart from the
		/// ordinary units above. ME_AW_LFDM_SPROSSENLAENGE has no string twin in the sME_ list.
		/// </summary>
		public const double EINHEIT_ABSOLUT = 4.837e-321;
		public const double EINHEIT_FAKTOR = 4.84e-321;
		public const double ME_AW_STUECK = 4.87e-321;
		public const double ME_AW_QM = 4.876e-321;
		public const double ME_AW_LFDM = 4.88e-321;
		public const double ME_AW_M = 4.886e-321;
		public const double ME_AW_STANDARD = 4.89e-321;
		public const double ME_AW_LFDM_SPROSSENLAENGE = 4.896e-321;
		public const double ME_WW_VPL = 4.916e-321;
		public const double ME_WW_GLAS = 4.93e-321;
		public const double ME_WW_DOK = 4.936e-321;
		/// <summary>
		/// String twins of the ME_ units; sME_STUECK is "0", unlike most other string code lists
		/// here that start at "1", and the codes are not contiguous, so they cannot be produced by
		/// counting.
		/// </summary>
		public const string sME_STUECK = "0";
		public const string sME_PAAR = "1";
		public const string sME_M = "10";
		public const string sME_MM = "11";
		public const string sME_LFDM = "12";
		public const string sME_CM = "13";
		public const string sME_DM = "14";
		public const string sME_QM = "20";
		public const string sME_MM2 = "21";
		public const string sME_CM2 = "22";
		public const string sME_DM2 = "23";
		public const string sME_M3 = "30";
		public const string sME_L = "31";
		public const string sME_DM3 = "32";
		public const string sME_CM3 = "33";
		public const string sME_MM3 = "34";
		public const string sME_ML = "35";
		public const string sME_KG = "40";
		public const string sME_G = "41";
		public const string sME_KG_GLAS = "42";
		public const string sME_PF = "43";
		public const string sME_T = "44";
		public const string sME_KM = "50";
		public const string sME_H = "60";
		public const string sME_SEK = "61";
		public const string sME_MIN = "62";
		public const string sME_TAG = "63";
		public const string sME_WOCHE = "64";
		public const string sME_MONAT = "65";
		public const string sME_JAHR = "66";
		public const string sME_FIX = "70";
		public const string sME_FIX_1 = "71";
		public const string sME_FIX_2 = "72";
		public const string sME_FIX_3 = "73";
		public const string sME_FIX_4 = "74";
		public const string sME_FIX_5 = "75";
		public const string sME_FIX_6 = "76";
		public const string sME_FIX_7 = "77";
		public const string sME_FIX_8 = "78";
		public const string sME_FIX_9 = "79";
		public const string sME_FIX_10 = "80";
		public const string sME_PRO_10 = "101";
		public const string sME_PRO_100 = "102";
		public const string sME_PRO_1000 = "103";
		public const string sEINHEIT_ABSOLUT = "979";
		public const string sEINHEIT_FAKTOR = "980";
		public const string sME_AW_STUECK = "986";
		public const string sME_AW_QM = "987";
		public const string sME_AW_LFDM = "988";
		public const string sME_AW_M = "989";
		public const string sME_AW_STANDARD = "990";
		public const string sME_WW_VPL = "995";
		public const string sME_WW_GLAS = "998";
		public const string sME_WW_DOK = "999";
		/// <summary>
		/// Nine reference kinds, all above 0, with string twins "1" to "9" below in the same order.
		/// </summary>
		public const double KBEZUG_B = 5e-324;
		public const double KBEZUG_2B = 1e-323;
		public const double KBEZUG_H = 1.5e-323;
		public const double KBEZUG_2H = 2e-323;
		public const double KBEZUG_UMFANG = 2.5e-323;
		public const double KBEZUG_BH = 3e-323;
		public const double KBEZUG_2BH = 3.5e-323;
		public const double KBEZUG_B2H = 4e-323;
		public const double KBEZUG_2UMFANG = 4.4e-323;
		public const string sKBEZUG_B = "1";
		public const string sKBEZUG_2B = "2";
		public const string sKBEZUG_H = "3";
		public const string sKBEZUG_2H = "4";
		public const string sKBEZUG_UMFANG = "5";
		public const string sKBEZUG_BH = "6";
		public const string sKBEZUG_2BH = "7";
		public const string sKBEZUG_B2H = "8";
		public const string sKBEZUG_2UMFANG = "9";
		/// <summary>
		/// The numeric order is OBEN_RECHTS, OBEN_LINKS, UNTEN_LINKS, UNTEN_RECHTS, while the
		/// labels below are declared in a different order, so labels must be paired with values by
		/// name, not by position.
		/// </summary>
		public const double KOORDBEZUG_OBEN_RECHTS = 5e-324;
		public const double KOORDBEZUG_OBEN_LINKS = 1e-323;
		public const double KOORDBEZUG_UNTEN_LINKS = 1.5e-323;
		public const double KOORDBEZUG_UNTEN_RECHTS = 2e-323;
		public const string sKOORDBEZUG_OBEN_RECHTS = "von o.r";
		public const string sKOORDBEZUG_UNTEN_RECHTS = "von u.r.";
		public const string sKOORDBEZUG_UNTEN_LINKS = "von u.l.";
		public const string sKOORDBEZUG_OBEN_LINKS = "von o.l";
		/// <summary>
		/// Seven sum kinds, each computed and effective pair next to each other, all above 0.
		/// </summary>
		public const double TECHN_SUMME_STUECK = 5e-324;
		public const double TECHN_SUMME_QM_BERECHNET = 1e-323;
		public const double TECHN_SUMME_QM_EFFEKTIV = 1.5e-323;
		public const double TECHN_SUMME_LFDM_BERECHNET = 2e-323;
		public const double TECHN_SUMME_LFDM_EFFEKTIV = 2.5e-323;
		public const double TECHN_SUMME_GEWICHT_BERECHNET = 3e-323;
		public const double TECHN_SUMME_GEWICHT_EFFEKTIV = 3.5e-323;
		/// <summary>
		/// Four mounting kinds and three glass-side kinds, each set starting above 0.
		/// </summary>
		public const double EINBAU_WAAGERECHT = 5e-324;
		public const double EINBAU_SENKRECHT = 1e-323;
		public const double EINBAU_INNEN = 1.5e-323;
		public const double EINBAU_AUSSEN = 2e-323;
		public const double GLASSEITE_OBEN = 5e-324;
		public const double GLASSEITE_UNTEN = 1e-323;
		public const double GLASSEITE_OBENUNTEN = 1.5e-323;
		/// <summary>
		/// Symmetric is 0 and "N", asymmetric is the next literal and "J"; sSPROSSEN_MASZ_TSPROSSE
		/// has only a string form.
		/// </summary>
		public const double SPROSSEN_MASZ_SYMMETRIE = 0;
		public const double SPROSSEN_MASZ_ASYMMETRIE = 5e-324;
		public const string sSPROSSEN_MASZ_SYMMETRIE = "N";
		public const string sSPROSSEN_MASZ_ASYMMETRIE = "J";
		public const string sSPROSSEN_MASZ_TSPROSSE = "T";
		/// <summary>
		/// Three pane-gap placements with German labels paired by suffix.
		/// </summary>
		public const double SPROSSEN_EINBAU_SZR_1 = 5e-324;
		public const double SPROSSEN_EINBAU_SZR_2 = 1e-323;
		public const double SPROSSEN_EINBAU_SZR_1_2 = 1.5e-323;
		public const string sSPROSSEN_EINBAU_SZR_1 = "in SZR 1 (außen)";
		public const string sSPROSSEN_EINBAU_SZR_2 = "in SZR 2 (innen)";
		public const string sSPROSSEN_EINBAU_SZR_1_2 = "in allen SZR (außen/innen)";
		/// <summary>
		/// 36 period kinds in a high range; their string codes below run "1000" to "1005", "1011"
		/// to "1029" and "1031" to "1041", so the codes leave gaps at "1006" to "1010" and "1030".
		/// </summary>
		public const double ZEITRAUM_JAHR = 4.94e-321;
		public const double ZEITRAUM_QUARTAL = 4.946e-321;
		public const double ZEITRAUM_MONAT = 4.95e-321;
		public const double ZEITRAUM_WOCHE = 4.955e-321;
		public const double ZEITRAUM_TAG = 4.96e-321;
		public const double ZEITRAUM_DOPPELWOCHE = 4.965e-321;
		public const double ZEITRAUM_VORJAHR = 4.995e-321;
		public const double ZEITRAUM_FOLGEJAHR = 5e-321;
		public const double ZEITRAUM_VORQUARTAL = 5.005e-321;
		public const double ZEITRAUM_FOLGEQUARTAL = 5.01e-321;
		public const double ZEITRAUM_VORMONAT = 5.015e-321;
		public const double ZEITRAUM_FOLGEMONAT = 5.02e-321;
		public const double ZEITRAUM_VORWOCHE = 5.025e-321;
		public const double ZEITRAUM_FOLGEWOCHE = 5.03e-321;
		public const double ZEITRAUM_VORTAG = 5.035e-321;
		public const double ZEITRAUM_FOLGETAG = 5.04e-321;
		public const double ZEITRAUM_ENDEWOCHE = 5.044e-321;
		public const double ZEITRAUM_ENDEMONAT = 5.05e-321;
		public const double ZEITRAUM_ENDEQUARTAL = 5.054e-321;
		public const double ZEITRAUM_ENDEJAHR = 5.06e-321;
		public const double ZEITRAUM_ENDETAG = 5.064e-321;
		public const double ZEITRAUM_ENDEGESTERN = 5.07e-321;
		public const double ZEITRAUM_ENDEMORGEN = 5.074e-321;
		public const double ZEITRAUM_NAECHSTERWERKTAG = 5.08e-321;
		public const double ZEITRAUM_LETZTERWERKTAG = 5.084e-321;
		public const double ZEITRAUM_STARTWOCHE = 5.094e-321;
		public const double ZEITRAUM_STARTMONAT = 5.1e-321;
		public const double ZEITRAUM_STARTQUARTAL = 5.104e-321;
		public const double ZEITRAUM_STARTJAHR = 5.11e-321;
		public const double ZEITRAUM_STARTTAG = 5.114e-321;
		public const double ZEITRAUM_STARTGESTERN = 5.12e-321;
		public const double ZEITRAUM_STARTMORGEN = 5.123e-321;
		public const double ZEITRAUM_STARTNAECHSTERWERKTAG = 5.13e-321;
		public const double ZEITRAUM_STARTLETZTERWERKTAG = 5.133e-321;
		public const double ZEITRAUM_ENDENAECHSTERWERKTAG = 5.14e-321;
		public const double ZEITRAUM_ENDELETZTERWERKTAG = 5.143e-321;
		/// <summary>
		/// String codes of the period kinds, declared in the same order as the numeric list.
		/// </summary>
		public const string sZEITRAUM_JAHR = "1000";
		public const string sZEITRAUM_QUARTAL = "1001";
		public const string sZEITRAUM_MONAT = "1002";
		public const string sZEITRAUM_WOCHE = "1003";
		public const string sZEITRAUM_TAG = "1004";
		public const string sZEITRAUM_DOPPELWOCHE = "1005";
		public const string sZEITRAUM_VORJAHR = "1011";
		public const string sZEITRAUM_FOLGEJAHR = "1012";
		public const string sZEITRAUM_VORQUARTAL = "1013";
		public const string sZEITRAUM_FOLGEQUARTAL = "1014";
		public const string sZEITRAUM_VORMONAT = "1015";
		public const string sZEITRAUM_FOLGEMONAT = "1016";
		public const string sZEITRAUM_VORWOCHE = "1017";
		public const string sZEITRAUM_FOLGEWOCHE = "1018";
		public const string sZEITRAUM_VORTAG = "1019";
		public const string sZEITRAUM_FOLGETAG = "1020";
		public const string sZEITRAUM_ENDEWOCHE = "1021";
		public const string sZEITRAUM_ENDEMONAT = "1022";
		public const string sZEITRAUM_ENDEQUARTAL = "1023";
		public const string sZEITRAUM_ENDEJAHR = "1024";
		public const string sZEITRAUM_ENDETAG = "1025";
		public const string sZEITRAUM_ENDEGESTERN = "1026";
		public const string sZEITRAUM_ENDEMORGEN = "1027";
		public const string sZEITRAUM_NAECHSTERWERKTAG = "1028";
		public const string sZEITRAUM_LETZTERWERKTAG = "1029";
		public const string sZEITRAUM_STARTWOCHE = "1031";
		public const string sZEITRAUM_STARTMONAT = "1032";
		public const string sZEITRAUM_STARTQUARTAL = "1033";
		public const string sZEITRAUM_STARTJAHR = "1034";
		public const string sZEITRAUM_STARTTAG = "1035";
		public const string sZEITRAUM_STARTGESTERN = "1036";
		public const string sZEITRAUM_STARTMORGEN = "1037";
		public const string sZEITRAUM_STARTNAECHSTERWERKTAG = "1038";
		public const string sZEITRAUM_STARTLETZTERWERKTAG = "1039";
		public const string sZEITRAUM_ENDENAECHSTERWERKTAG = "1040";
		public const string sZEITRAUM_ENDELETZTERWERKTAG = "1041";
		/// <summary>
		/// Display labels for the 36 periods. They are declared with the ENDE group, then the START
		/// group, then the working-day entries, which is a different order from the numeric list,
		/// so labels must be matched by name.
		/// </summary>
		public const string sZEITRAUM_JAHR_STR = "Jahr (akuell)";
		public const string sZEITRAUM_QUARTAL_STR = "Quartal (aktuell)";
		public const string sZEITRAUM_MONAT_STR = "Monat (aktuell)";
		public const string sZEITRAUM_WOCHE_STR = "Woche (aktuell)";
		public const string sZEITRAUM_TAG_STR = "Tag (aktuell)";
		public const string sZEITRAUM_DOPPELWOCHE_STR = "Doppelwochhe";
		public const string sZEITRAUM_VORJAHR_STR = "Jahr (letztes)";
		public const string sZEITRAUM_FOLGEJAHR_STR = "Jahr (nächstes)";
		public const string sZEITRAUM_VORQUARTAL_STR = "Quartal (letztes)";
		public const string sZEITRAUM_FOLGEQUARTAL_STR = "Quartal (nächstes)";
		public const string sZEITRAUM_VORMONAT_STR = "Monat (letzter)";
		public const string sZEITRAUM_FOLGEMONAT_STR = "Monat (nächster)";
		public const string sZEITRAUM_VORWOCHE_STR = "Woche (letzte)";
		public const string sZEITRAUM_FOLGEWOCHE_STR = "Woche (nächste)";
		public const string sZEITRAUM_VORTAG_STR = "Tag (gestern)";
		public const string sZEITRAUM_FOLGETAG_STR = "Tag (morgen)";
		public const string sZEITRAUM_ENDEWOCHE_STR = "bis Wochenende";
		public const string sZEITRAUM_ENDEMONAT_STR = "bis Monatsende";
		public const string sZEITRAUM_ENDEQUARTAL_STR = "bis Quartalsende";
		public const string sZEITRAUM_ENDEJAHR_STR = "bis Jahresende";
		public const string sZEITRAUM_ENDETAG_STR = "bis Heute";
		public const string sZEITRAUM_ENDEGESTERN_STR = "bis Gestern";
		public const string sZEITRAUM_ENDEMORGEN_STR = "bis Morgen";
		public const string sZEITRAUM_STARTWOCHE_STR = "ab Wochenbeginn";
		public const string sZEITRAUM_STARTMONAT_STR = "ab Monatsbeginn";
		public const string sZEITRAUM_STARTQUARTAL_STR = "ab Quartalsbeginn";
		public const string sZEITRAUM_STARTJAHR_STR = "ab Jahresbeginn";
		public const string sZEITRAUM_STARTTAG_STR = "ab Heute";
		public const string sZEITRAUM_STARTGESTERN_STR = "ab Gestern";
		public const string sZEITRAUM_STARTMORGEN_STR = "ab Morgen";
		public const string sZEITRAUM_NAECHSTERWERKTAG_STR = "Werktag (nächster)";
		public const string sZEITRAUM_LETZTERWERKTAG_STR = "Werktag (letzter)";
		public const string sZEITRAUM_STARTNAECHSTERWERKTAG_STR = "ab Werktag (nächster)";
		public const string sZEITRAUM_STARTLETZTERWERKTAG_STR = "ab Werktag (letzter)";
		public const string sZEITRAUM_ENDENAECHSTERWERKTAG_STR = "bis Werktag (nächster)";
		public const string sZEITRAUM_ENDELETZTERWERKTAG_STR = "bis Werktag (letzter)";
		/// <summary>
		/// TAGTYP_ kinds; each kind has its own TAG_ sub-list below.
		/// </summary>
		public const double TAGTYP_BEARBEITUNGSTEXT = 5e-324;
		public const double TAGTYP_ZAHLUNGSBEDINGUNG = 1e-323;
		public const double TAGTYP_MAILVORLAGE = 1.5e-323;
		public const double TAGTYP_XML_DOK_EXIMPORT = 2e-323;
		public const double TAGTYP_BETREFFZEILE = 2.5e-323;
		public const double TAGTYP_KUNDENINFO = 3e-323;
		public const double TAGTYP_VORGANG_BETREFF = 3.5e-323;
		public const double TAGTYP_ASTL = 4e-323;
		public const double TAGTYP_STEUERZEILE = 4.4e-323;
		public const double TAGTYP_FERTIGUNG_DXF_DATEINAME = 5e-323;
		public const double TAGTYP_FERTIGUNG_OPTIMIERUNG_DATEINAME = 5.4e-323;
		public const double TAGTYP_ZAHLSCHEIN_ZUSATZINFO = 6e-323;
		/// <summary>
		/// Each TAG_ sub-list (BEARBEITUNGSTEXT, ZAHLUNGSBEDINGUNG, BETREFF, VGBETREFF, ASTL, ZS
		/// and the KUNDENINFO types) starts again at the same lowest literal, so a tag value only
		/// has meaning together with its TAGTYP.
		/// </summary>
		public const double TAG_BEARBEITUNGSTEXT_XABSTAND = 5e-324;
		public const double TAG_BEARBEITUNGSTEXT_YABSTAND = 1e-323;
		public const double TAG_BEARBEITUNGSTEXT_DURCHMESSER = 1.5e-323;
		public const double TAG_BEARBEITUNGSTEXT_ANZAHL = 2e-323;
		public const double TAG_BEARBEITUNGSTEXT_BREITE = 2.5e-323;
		public const double TAG_BEARBEITUNGSTEXT_HOEHE = 3e-323;
		public const double TAG_BEARBEITUNGSTEXT_WINKEL = 3.5e-323;
		public const double TAG_BEARBEITUNGSTEXT_MITTELPKT_ABSTAND = 4e-323;
		public const double TAG_BEARBEITUNGSTEXT_RADIUS = 4.4e-323;
		public const double TAG_BEARBEITUNGSTEXT_MENGE = 5e-323;
		public const double TAG_BEARBEITUNGSTEXT_MENGENEINHEIT = 5.4e-323;
		public const double TAG_BEARBEITUNGSTEXT_ELEMENT = 6e-323;
		public const double TAG_BEARBEITUNGSTEXT_NULLPUNKTLAGE = 6.4e-323;
		public const double TAG_BEARBEITUNGSTEXT_KOMPLETTVERMASSUNG = 7e-323;
		public const double TAG_ZAHLUNGSBEDINGUNG_BRUTTODATUM = 5e-324;
		public const double TAG_ZAHLUNGSBEDINGUNG_SKONTODATUM1 = 1e-323;
		public const double TAG_ZAHLUNGSBEDINGUNG_SKONTODATUM2 = 1.5e-323;
		public const double TAG_ZAHLUNGSBEDINGUNG_SKONTIERTERBETRAG1 = 2e-323;
		public const double TAG_ZAHLUNGSBEDINGUNG_SKONTIERTERBETRAG2 = 2.5e-323;
		public const double TAG_ZAHLUNGSBEDINGUNG_WÄHRUNG = 3e-323;
		public const double TAG_ZAHLUNGSBEDINGUNG_SKONTOSATZ1 = 3.5e-323;
		public const double TAG_ZAHLUNGSBEDINGUNG_SKONTOSATZ2 = 4e-323;
		public const double TAG_ZAHLUNGSBEDINGUNG_SKONTOWERT1 = 4.4e-323;
		public const double TAG_ZAHLUNGSBEDINGUNG_SKONTOWERT2 = 5e-323;
		public const double TAG_ZAHLUNGSBEDINGUNG_GLAEUBIGER_ID = 5.4e-323;
		public const double TAG_ZAHLUNGSBEDINGUNG_MANDATREFERENZ = 6e-323;
		public const double TAG_ZAHLUNGSBEDINGUNG_IBAN = 6.4e-323;
		public const double TAG_ZAHLUNGSBEDINGUNG_BIC = 7e-323;
		/// <summary>
		/// XML element ids, grouped by ranges per area (general, addresses, document, prices,
		/// texts, status, positions, product, dimensions and more); the ranges rise from one area
		/// to the next.
		/// </summary>
		public const double TAG_XML_EXIMPORT_KONVERTER = 5e-324;
		public const double TAG_XML_EXIMPORT_HEADER = 4.94e-322;
		public const double TAG_XML_EXIMPORT_ALLGEMEIN = 5e-322;
		public const double TAG_XML_EXIMPORT_ALLG_DATUM = 5.04e-322;
		public const double TAG_XML_EXIMPORT_ALLG_ZEIT = 5.1e-322;
		public const double TAG_XML_EXIMPORT_ALLG_BEARBEITER = 5.14e-322;
		public const double TAG_XML_EXIMPORT_ADR_ADRESSEN = 9.9e-322;
		public const double TAG_XML_EXIMPORT_ADR_ADRESSE = 9.93e-322;
		public const double TAG_XML_EXIMPORT_ADR_TYP = 1.04e-321;
		public const double TAG_XML_EXIMPORT_ADR_IDENT = 1.042e-321;
		public const double TAG_XML_EXIMPORT_ADR_ANSCHRIFT = 1.047e-321;
		public const double TAG_XML_EXIMPORT_ADR_NAME1 = 1.05e-321;
		public const double TAG_XML_EXIMPORT_ADR_NAME2 = 1.057e-321;
		public const double TAG_XML_EXIMPORT_ADR_NAME3 = 1.06e-321;
		public const double TAG_XML_EXIMPORT_ADR_STRASSE = 1.067e-321;
		public const double TAG_XML_EXIMPORT_ADR_PLZ = 1.07e-321;
		public const double TAG_XML_EXIMPORT_ADR_ORT = 1.077e-321;
		public const double TAG_XML_EXIMPORT_ADR_LAND = 1.08e-321;
		public const double TAG_XML_EXIMPORT_ADR_KONTAKT = 1.136e-321;
		public const double TAG_XML_EXIMPORT_ADR_KONTAKT_TLF = 1.14e-321;
		public const double TAG_XML_EXIMPORT_ADR_KONTAKT_FAX = 1.146e-321;
		public const double TAG_XML_EXIMPORT_ADR_KONTAKT_MAIL = 1.15e-321;
		public const double TAG_XML_EXIMPORT_ADR_KONTAKT_PERSON = 1.156e-321;
		public const double TAG_XML_EXIMPORT_DOKUMENT = 1.48e-321;
		public const double TAG_XML_EXIMPORT_DOK_KOPF = 1.487e-321;
		public const double TAG_XML_EXIMPORT_DOK_TYP = 1.53e-321;
		public const double TAG_XML_EXIMPORT_DOK_NUMMER = 1.537e-321;
		public const double TAG_XML_EXIMPORT_DOK_BESTELLER = 1.54e-321;
		public const double TAG_XML_EXIMPORT_DOK_LIEFERUNG = 1.546e-321;
		public const double TAG_XML_EXIMPORT_DOK_ZAHLUNG = 1.55e-321;
		public const double TAG_XML_EXIMPORT_PREISE = 1.976e-321;
		public const double TAG_XML_EXIMPORT_PREIS = 1.98e-321;
		public const double TAG_XML_EXIMPORT_PREIS_TYP = 2.026e-321;
		public const double TAG_XML_EXIMPORT_PREIS_WERT = 2.03e-321;
		public const double TAG_XML_EXIMPORT_PREIS_FAKTOR = 2.036e-321;
		public const double TAG_XML_EXIMPORT_PREIS_WAEHRUNG = 2.04e-321;
		public const double TAG_XML_EXIMPORT_TEXT_INFOS = 2.124e-321;
		public const double TAG_XML_EXIMPORT_TEXT_INFO = 2.13e-321;
		public const double TAG_XML_EXIMPORT_TEXT_INFO_TYP = 2.134e-321;
		public const double TAG_XML_EXIMPORT_TEXT_INFO_TEXT = 2.14e-321;
		public const double TAG_XML_EXIMPORT_STATI = 2.174e-321;
		public const double TAG_XML_EXIMPORT_STATUS = 2.18e-321;
		public const double TAG_XML_EXIMPORT_STATUS_TYP = 2.184e-321;
		public const double TAG_XML_EXIMPORT_STATUS_NUMMER = 2.19e-321;
		public const double TAG_XML_EXIMPORT_STATUS_DATUM = 2.194e-321;
		public const double TAG_XML_EXIMPORT_STATUS_LAUF = 2.2e-321;
		public const double TAG_XML_EXIMPORT_STATUS_OK = 2.204e-321;
		public const double TAG_XML_EXIMPORT_STATUS_BERICHT = 2.21e-321;
		public const double TAG_XML_EXIMPORT_POSITIONEN = 2.47e-321;
		public const double TAG_XML_EXIMPORT_POSITION = 2.475e-321;
		public const double TAG_XML_EXIMPORT_POS_NUMMER = 2.48e-321;
		public const double TAG_XML_EXIMPORT_POS_MENGE = 2.485e-321;
		public const double TAG_XML_EXIMPORT_PRODUKT = 2.717e-321;
		public const double TAG_XML_EXIMPORT_PRODUKT_KATALOG = 2.72e-321;
		public const double TAG_XML_EXIMPORT_PRODUKT_TYP = 2.727e-321;
		public const double TAG_XML_EXIMPORT_PRODUKT_TECHNOLOGIE = 2.73e-321;
		public const double TAG_XML_EXIMPORT_PRODUKT_NUMMER = 2.737e-321;
		public const double TAG_XML_EXIMPORT_PRODUKT_BEZEICHNUNG = 2.74e-321;
		public const double TAG_XML_EXIMPORT_PRODUKT_EINBAU = 2.747e-321;
		/// <summary>
		/// Within the material entries the literals are not in declaration order (MATERIALIEN is
		/// above MATERIAL, NUMMER and BEZEICHNUNG but below MATERIAL_TYP), so no code may rely on
		/// declaration order here; they are still distinct.
		/// </summary>
		public const double TAG_XML_EXIMPORT_PRODUKT_MATERIALIEN = 2.78e-321;
		public const double TAG_XML_EXIMPORT_PRODUKT_MATERIAL = 2.767e-321;
		public const double TAG_XML_EXIMPORT_PRODUKT_MATERIAL_TYP = 2.787e-321;
		public const double TAG_XML_EXIMPORT_PRODUKT_MATERIAL_NUMMER = 2.77e-321;
		public const double TAG_XML_EXIMPORT_PRODUKT_MATERIAL_BEZEICHNUNG = 2.777e-321;
		public const double TAG_XML_EXIMPORT_PRODUKT_VERPACKUNG = 2.816e-321;
		public const double TAG_XML_EXIMPORT_PRODUKT_VERPACKUNG_NUMMER = 2.82e-321;
		public const double TAG_XML_EXIMPORT_PRODUKT_VERACKUNG_BEZEICHNUNG = 2.826e-321;
		public const double TAG_XML_EXIMPORT_PRODUKT_SPROSSEN = 2.83e-321;
		public const double TAG_XML_EXIMPORT_PRODUKT_SPROSSE = 2.836e-321;
		public const double TAG_XML_EXIMPORT_PRODUKT_AUFBAU = 2.866e-321;
		public const double TAG_XML_EXIMPORT_PRODUKT_ELEMENTE = 2.915e-321;
		public const double TAG_XML_EXIMPORT_PRODUKT_ELEMENT = 2.92e-321;
		public const double TAG_XML_EXIMPORT_DIMENSIONEN = 2.964e-321;
		public const double TAG_XML_EXIMPORT_DIMENSION = 2.97e-321;
		public const double TAG_XML_EXIMPORT_DIM_TYP = 3.014e-321;
		public const double TAG_XML_EXIMPORT_DIM_WERT = 3.02e-321;
		public const double TAG_XML_EXIMPORT_DIM_EINHEIT = 3.024e-321;
		public const double TAG_XML_EXIMPORT_DIM_BEZUG = 3.03e-321;
		public const double TAG_XML_EXIMPORT_DIM_ELEMENT = 3.034e-321;
		public const double TAG_XML_EXIMPORT_MODELL = 3.063e-321;
		public const double TAG_XML_EXIMPORT_MODELL_KATALOG = 3.07e-321;
		public const double TAG_XML_EXIMPORT_MODELL_NUMMER = 3.073e-321;
		public const double TAG_XML_EXIMPORT_MODELL_BEZEICHNUNG = 3.08e-321;
		public const double TAG_XML_EXIMPORT_BEARBEITUNGEN = 3.113e-321;
		public const double TAG_XML_EXIMPORT_BEARBEITUNG = 3.12e-321;
		public const double TAG_XML_EXIMPORT_IMPL_ZUSCHLAEGE = 3.122e-321;
		public const double TAG_XML_EXIMPORT_IMPL_ZUSCHLAG = 3.127e-321;
		public const double TAG_XML_EXIMPORT_LAGEN = 3.157e-321;
		public const double TAG_XML_EXIMPORT_LAGE = 3.16e-321;
		public const double TAG_XML_EXIMPORT_LAGE_ELEMENT = 3.167e-321;
		public const double TAG_XML_EXIMPORT_LAGE_BEZUGSPUNKT = 3.17e-321;
		public const double TAG_XML_EXIMPORT_LAGE_SEITE = 3.177e-321;
		public const double TAG_XML_EXIMPORT_LAGE_TYP = 3.18e-321;
		public const double TAG_XML_EXIMPORT_KOORDINATEN = 3.21e-321;
		public const double TAG_XML_EXIMPORT_KOORDINATE = 3.216e-321;
		public const double TAG_XML_EXIMPORT_KOORD_TYP = 3.22e-321;
		public const double TAG_XML_EXIMPORT_KOORD_WERT = 3.226e-321;
		public const double TAG_XML_EXIMPORT_KOORD_EINHEIT = 3.23e-321;
		public const double TAG_XML_EXIMPORT_DXF = 3.26e-321;
		public const double TAG_XML_EXIMPORT_DXF_LAYER = 3.266e-321;
		public const double TAG_XML_EXIMPORT_DXF_TYP = 3.27e-321;
		public const double TAG_XML_EXIMPORT_DXF_DATEN = 3.276e-321;
		public const double TAG_XML_EXIMPORT_IMAGE = 3.28e-321;
		public const double TAG_XML_EXIMPORT_IMAGE_TYP = 3.286e-321;
		public const double TAG_XML_EXIMPORT_IMAGE_DATEN = 3.29e-321;
		public const double TAG_XML_EXIMPORT_IMAGES = 3.295e-321;
		public const double TAG_XML_EXIMPORT_IMAGE_DATEINAME = 3.3e-321;
		public const double TAG_XML_EXIMPORT_EINBAU_TYP = 3.36e-321;
		public const double TAG_XML_EXIMPORT_EINBAU_SEITE = 3.365e-321;
		public const double TAG_XML_EXIMPORT_EINBAU = 3.37e-321;
		public const double TAG_XML_EXIMPORT_STUECKLISTEN = 3.46e-321;
		public const double TAG_XML_EXIMPORT_STUECKLISTE = 3.463e-321;
		/// <summary>
		/// TAG_BETREFF_ restarts at the lowest literal; see the note on TAG_ sub-lists above.
		/// </summary>
		public const double TAG_BETREFF_FIRMA = 5e-324;
		public const double TAG_BETREFF_DOKUMENT = 1e-323;
		public const double TAG_BETREFF_DOKUMENT_NUMMER = 1.5e-323;
		public const double TAG_BETREFF_KOMMISSION = 2e-323;
		public const double TAG_BETREFF_BETREFF = 2.5e-323;
		public const double TAG_BETREFF_DOKUMENT_BEZUG = 3e-323;
		public const double TAG_BETREFF_DOKUMENT_TYP = 3.5e-323;
		public const double TAG_BETREFF_KOMMISSION_BEZUG = 4e-323;
		public const double TAG_BETREFF_BETREFF_BEZUG = 4.4e-323;
		public const double TAG_BETREFF_DOKUMENT_NUMMER_BEZUG = 5e-323;
		public const double TAG_BETREFF_DOKUMENT_TYP_BEZUG = 5.4e-323;
		public const double TAG_BETREFF_FIRMA_KURZ = 6e-323;
		public const double TAG_BETREFF_KUNDE = 6.4e-323;
		public const double TAG_BETREFF_KUNDE_NUMMER = 7e-323;
		public const double TAG_BETREFF_BEREICH = 7.4e-323;
		public const double TAG_BETREFF_BEREICH_BEZUG = 8e-323;
		public const double TAG_BETREFF_LIEFERTERMIN = 8.4e-323;
		/// <summary>
		/// Seven customer-info kinds, restarting at the lowest literal.
		/// </summary>
		public const double TAGTYP_KUNDENINFO_ALLG = 5e-324;
		public const double TAGTYP_KUNDENINFO_EFG = 1e-323;
		public const double TAGTYP_KUNDENINFO_ESG = 1.5e-323;
		public const double TAGTYP_KUNDENINFO_VSG = 2e-323;
		public const double TAGTYP_KUNDENINFO_ISO = 2.5e-323;
		public const double TAGTYP_KUNDENINFO_ARTIKEL = 3e-323;
		public const double TAGTYP_KUNDENINFO_LEISTUNG = 3.5e-323;
		/// <summary>
		/// Thirteen subject-line tags for the VG texts, restarting at the lowest literal.
		/// </summary>
		public const double TAG_VGBETREFF_DOKUMENT = 5e-324;
		public const double TAG_VGBETREFF_DOKUMENT_TYP = 1e-323;
		public const double TAG_VGBETREFF_DOKUMENT_NUMMER = 1.5e-323;
		public const double TAG_VGBETREFF_AUFWAND = 2e-323;
		public const double TAG_VGBETREFF_BETREFF = 2.5e-323;
		public const double TAG_VGBETREFF_VGTYP = 3e-323;
		public const double TAG_VGBETREFF_ABLEHNUNG = 3.5e-323;
		public const double TAG_VGBETREFF_PRIORITÄT = 4e-323;
		public const double TAG_VGBETREFF_AGAU = 4.4e-323;
		public const double TAG_VGBETREFF_VGNR = 5e-323;
		public const double TAG_VGBETREFF_KLP = 5.4e-323;
		public const double TAG_VGBETREFF_VGIDENT = 6e-323;
		public const double TAG_VGBETREFF_BEARBEITER = 6.4e-323;
		/// <summary>
		/// Eight field tags, restarting at the lowest literal.
		/// </summary>
		public const double TAG_ASTL_MENGE = 5e-324;
		public const double TAG_ASTL_ARTIKELNR = 1e-323;
		public const double TAG_ASTL_BEZEICHNUNG = 1.5e-323;
		public const double TAG_ASTL_FARBE = 2e-323;
		public const double TAG_ASTL_LAGERORT = 2.5e-323;
		public const double TAG_ASTL_MENGENEINHEIT = 3e-323;
		public const double TAG_ASTL_BREITE = 3.5e-323;
		public const double TAG_ASTL_HOEHE = 4e-323;
		/// <summary>
		/// Four field tags, restarting at the lowest literal.
		/// </summary>
		public const double TAG_ZS_AUFNR = 5e-324;
		public const double TAG_ZS_RECHNR = 1e-323;
		public const double TAG_ZS_BETREFF = 1.5e-323;
		public const double TAG_ZS_LIEFERDATUM = 2e-323;
		/// <summary>
		/// Five product kinds in XML import, all above 0.
		/// </summary>
		public const double XML_IMPORT_PRODUKT_TYP_HAUPTPRODUKT = 5e-324;
		public const double XML_IMPORT_PRODUKT_TYP_SCHEIBE = 1e-323;
		public const double XML_IMPORT_PRODUKT_TYP_ABSTANDHALTER = 1.5e-323;
		public const double XML_IMPORT_PRODUKT_TYP_GASFUELLUNG = 2e-323;
		public const double XML_IMPORT_PRODUKT_TYP_ARTIKEL = 2.5e-323;
		/// <summary>
		/// Eleven import error kinds, rising strictly and all above 0, so 0 can stand for no error
		/// without clashing with any of them.
		/// </summary>
		public const double XML_IMPORT_FEHLER_KNOTEN_FEHLT = 5e-324;
		public const double XML_IMPORT_FEHLER_WERT_FEHLT = 1e-323;
		public const double XML_IMPORT_FEHLER_ANZAHL_FEHLT = 1.5e-323;
		public const double XML_IMPORT_FEHLER_VORKONVERTIERUNG = 2e-323;
		public const double XML_IMPORT_FEHLER_WERT_UNBEKANNT = 5e-323;
		public const double XML_IMPORT_FEHLER_KEIN_ANZAHL = 1e-322;
		public const double XML_IMPORT_FEHLER_KEINPRODUKT = 1.04e-322;
		public const double XML_IMPORT_FEHLER_KEINEPRODUKTREFERENZ = 1.1e-322;
		public const double XML_IMPORT_FEHLER_KEINEPRODUKTSTUECKLISTE = 1.14e-322;
		public const double XML_IMPORT_FEHLER_KEINEMASZE = 1.2e-322;
		public const double XML_IMPORT_FEHLER_PRODUKTSTILLGELEGT = 1.24e-322;
		/// <summary>
		/// Two DXF kinds; the export modes further down use 0 for none and separate literals, so
		/// import kinds and export modes are separate sets.
		/// </summary>
		public const double XML_IMPORT_DXF_TYP_KONTUR = 5e-324;
		public const double XML_IMPORT_DXF_TYP_GESAMT = 1e-323;
		/// <summary>
		/// Three webshop fields with German labels paired by suffix.
		/// </summary>
		public const double XML_IMPORT_WEBSHOP_BS_EINGANG = 5e-324;
		public const double XML_IMPORT_WEBSHOP_BS_BETREFF = 1e-323;
		public const double XML_IMPORT_WEBSHOP_BS_KOMMISSION = 1.5e-323;
		public const string sXML_IMPORT_WEBSHOP_BS_EINGANG = "Eingangsart";
		public const string sXML_IMPORT_WEBSHOP_BS_BETREFF = "Betreff";
		public const string sXML_IMPORT_WEBSHOP_BS_KOMMISSION = "Kommission";
		/// <summary>
		/// XML_IMPORT_POSGRUPPE_TYP_KEINE is 0, so an unset grouping reads as none.
		/// </summary>
		public const double XML_IMPORT_POSGRUPPE_TYP_KEINE = 0;
		public const double XML_IMPORT_POSGRUPPE_TYP_ALLE = 5e-324;
		public const double XML_IMPORT_POSGRUPPE_TYP_GLAS = 1e-323;
		public const double XML_IMPORT_POSGRUPPE_TYP_ARTIKEL = 1.5e-323;
		/// <summary>
		/// Six target fields with German labels paired by suffix; the label for
		/// KUNDENPOSITION_ZUSATZ includes a space after the opening parenthesis, which a text
		/// comparison has to reproduce exactly.
		/// </summary>
		public const double XML_IMPORT_AUTOTEXT_ZIEL_BETREFF = 5e-324;
		public const double XML_IMPORT_AUTOTEXT_ZIEL_LNAME1 = 1e-323;
		public const double XML_IMPORT_AUTOTEXT_ZIEL_KOMMISSION = 1.5e-323;
		public const double XML_IMPORT_AUTOTEXT_ZIEL_KUNDENPOSITION = 2e-323;
		public const double XML_IMPORT_AUTOTEXT_ZIEL_KOMMISSION_ZUSATZ = 2.5e-323;
		public const double XML_IMPORT_AUTOTEXT_ZIEL_KUNDENPOSITION_ZUSATZ = 3e-323;
		public const string sXML_IMPORT_AUTOTEXT_ZIEL_BETREFF = "Betreff";
		public const string sXML_IMPORT_AUTOTEXT_ZIEL_LNAME1 = "Lieferadresse-Name1";
		public const string sXML_IMPORT_AUTOTEXT_ZIEL_KOMMISSION = "Kommission";
		public const string sXML_IMPORT_AUTOTEXT_ZIEL_KUNDENPOSITION = "Kundenposition";
		public const string sXML_IMPORT_AUTOTEXT_ZIEL_KOMMISSION_ZUSATZ = "Kommission (Zusatz)";
		public const string sXML_IMPORT_AUTOTEXT_ZIEL_KUNDENPOSITION_ZUSATZ = "Kundenposition ( Zusatz)";
		/// <summary>
		/// Three text kinds with German labels: full text, prefix and suffix.
		/// </summary>
		public const double XML_IMPORT_AUTOTEXT_TYP_TEXT = 5e-324;
		public const double XML_IMPORT_AUTOTEXT_TYP_PRÄFIX = 1e-323;
		public const double XML_IMPORT_AUTOTEXT_TYP_SUFFIX = 1.5e-323;
		public const string sXML_IMPORT_AUTOTEXT_TYP_TEXT = "Volltext";
		public const string sXML_IMPORT_AUTOTEXT_TYP_PRÄFIX = "Präfix";
		public const string sXML_IMPORT_AUTOTEXT_TYP_SUFFIX = "Suffix";
		/// <summary>
		/// DXF export modes; NULL is 0 and the label "keine".
		/// </summary>
		public const double XML_EXPORT_DXF_MODUS_NULL = 0;
		public const double XML_EXPORT_DXF_MODUS_KONTUR = 5e-324;
		public const double XML_EXPORT_DXF_MODUS_KOMPLETT = 1e-323;
		public const string sXML_EXPORT_DXF_MODUS_NULL = "keine";
		public const string sXML_EXPORT_DXF_MODUS_KONTUR = "Kontur";
		public const string sXML_EXPORT_DXF_MODUS_KOMPLETT = "komplett";
		/// <summary>
		/// Fifteen property ids, all above 0, followed by three column headings as German text.
		/// </summary>
		public const double SLT_FEUERWIDERSTAND = 5e-324;
		public const double SLT_BRANDVERHALTEN = 1e-323;
		public const double SLT_FEUER_VON_AUSSEN = 1.5e-323;
		public const double SLT_DURCHSCHUSSHEMMUNG = 2e-323;
		public const double SLT_SPRENGWIRKUNGSHEMMUNG = 2.5e-323;
		public const double SLT_EINBRUCHHEMMUNG = 3e-323;
		public const double SLT_WIDERSTAND_PENDELSCHLAG = 3.5e-323;
		public const double SLT_TEMPERATURWECHSEL = 4e-323;
		public const double SLT_WINDLAST = 4.4e-323;
		public const double SLT_LUFTSCHALLDAEMMUNG = 5e-323;
		public const double SLT_SPEKTRUM_CTR = 5.4e-323;
		public const double SLT_SPEKTRUM_C = 6e-323;
		public const double SLT_WAERMEDURCHGANG = 6.4e-323;
		public const double SLT_LICHTTRANSMISSION = 7e-323;
		public const double SLT_LICHTREFLEXION = 7.4e-323;
		public const string sSLT_BEZEICHNUNG = "Wesentliches Merkmal";
		public const string sSLT_WERT1 = "Leistung/Klasse";
		public const string sSLT_WERT2 = "Harmonisierte Spezifikation";
		/// <summary>
		/// Two assignment modes with German labels.
		/// </summary>
		public const double MODUS_PL_ZUWEISUNG_PREISKEY = 5e-324;
		public const double MODUS_PL_ZUWEISUNG_WGR = 1e-323;
		public const string sMODUS_PL_ZUWEISUNG_PREISKEY = "zu Preisschlüssel(n)";
		public const string sMODUS_PL_ZUWEISUNG_WGR = "zu Warengruppen";
		/// <summary>
		/// Four combinations of normal or reverse-charge handling for material and services.
		/// </summary>
		public const double WW_MATERIAL_NORMAL = 5e-324;
		public const double WW_MATERIAL_REVERSECHARGE = 1e-323;
		public const double WW_LEISTUNG_NORMAL = 1.5e-323;
		public const double WW_LEISTUNG_REVERSECHARGE = 2e-323;
		public const double ELEMENT_TYP_KANTE = 5e-324;
		public const double ELEMENT_TYP_ECKE = 1e-323;
		/// <summary>
		/// Several small two- to four-entry mode groups follow, most starting above 0;
		/// MODUS_STL_TEMP and MODUS_POSITION_START are 0, so an unset value selects those.
		/// </summary>
		public const double VERFUEGBAR_MODUS_BRB = 5e-324;
		public const double VERFUEGBAR_MODUS_BR = 1e-323;
		public const double STL_MODUS_NORMAL = 5e-324;
		public const double STL_MODUS_TEMPORAER = 1e-323;
		public const double STL_INHALT_POS = 5e-324;
		public const double STL_INHALT_BLOCK = 1e-323;
		public const double STL_OFFSET_START = 5e-324;
		public const double STL_OFFSET_ENDE = 1e-323;
		public const double STL_OFFSET_VOR = 1.5e-323;
		public const double STL_OFFSET_NACH = 2e-323;
		public const double MODUS_STL_TEMP = 0;
		public const double MODUS_STL_NORMAL = 5e-324;
		public const double MODUS_POSITION_START = 0;
		public const double MODUS_POSITION_VOR = 5e-324;
		public const double MODUS_POSITION_NACH = 1e-323;
		public const double KOMPLEXEPOS_MODUS_NEU = 5e-324;
		public const double KOMPLEXEPOS_MODUS_BEARB = 1e-323;
		public const double KOMPLEXEPOS_MODUS_AUSWAHL = 1.5e-323;
		public const double KOMPLEXEPOS_MODUS_UPDATE = 2e-323;
		public const double KOMPLEXEPOS_MODUS_SPEICHERN = 2.5e-323;
		public const double KOMPLEXEPOS_MODUS_LOESCHEN = 3e-323;
		/// <summary>
		/// ZK_GLAS_EINHEIT is 0 and the ZK_EBENE levels restart at the lowest nonzero literal.
		/// </summary>
		public const double ZK_GLAS_EINHEIT = 0;
		public const double ZK_GLAS_SCHEIBE = 5e-324;
		public const double ZK_GLAS_SCHICHT = 1e-323;
		public const double ZK_GLAS_ABSTHALTER = 1.5e-323;
		public const double ZK_GLAS_SPROSSEN = 2e-323;
		public const double ZK_GLAS_ZUSCHLAG = 2.5e-323;
		public const double ZK_GLAS_BEARBEITUNG = 3e-323;
		public const double ZK_EBENE1 = 5e-324;
		public const double ZK_EBENE2 = 1e-323;
		public const double ZK_EBENE3 = 1.5e-323;
		/// <summary>
		/// Two limit modes and two limit targets, each starting at 0.
		/// </summary>
		public const double LIMIT_MODUS_GLAS = 0;
		public const double LIMIT_MODUS_GRUPPEN = 5e-324;
		public const double LIMIT_MODIFY_PREIS = 0;
		public const double LIMIT_MODIFY_KOEFFIZIENT = 5e-324;
		/// <summary>
		/// MODIFY_KENNZEICHEN and MODIFY_PR_FESTPREIS are both 0 and the two lists climb through
		/// the same literals, so a MODIFY_ value and a MODIFY_PR_ value must never be compared with
		/// each other.
		/// </summary>
		public const double MODIFY_KENNZEICHEN = 0;
		public const double MODIFY_RABATT = 5e-324;
		public const double MODIFY_PRODUKT = 1e-323;
		public const double MODIFY_MASSE = 1.5e-323;
		public const double MODIFY_PREIS = 2e-323;
		public const double MODIFY_PREISSCHLUESSEL = 2.5e-323;
		public const double MODIFY_PREIS_VK = 3e-323;
		public const double MODIFY_PREIS_EK = 3.5e-323;
		public const double MODIFY_PREISKORREKTUR = 4e-323;
		public const double MODIFY_PR_FESTPREIS = 0;
		public const double MODIFY_PR_RABATT = 5e-324;
		public const double MODIFY_PR_STAFFELRABATT = 1e-323;
		public const double MODIFY_PR_MATRIXZUSCHLAG = 1.5e-323;
		public const double MODIFY_PR_PARAMETERZUSCHLAG = 2e-323;
		public const double MODIFY_PR_MODELLZUSCHLAG = 2.5e-323;
		public const double MODIFY_PR_MINIMUMPREIS = 3e-323;
		public const double MODIFY_PR_AW_WERT = 3.5e-323;
		/// <summary>
		/// Three discount bases, all above 0.
		/// </summary>
		public const double RABATT_GRUNDEINHEIT = 5e-324;
		public const double RABATT_ISOAUSTAUSCH = 1e-323;
		public const double RABATT_BEARBGLAS = 1.5e-323;
		public const double SPROTYP_WAAGERECHT = 5e-324;
		public const double SPROTYP_SENKRECHT = 1e-323;
		/// <summary>
		/// The five basic price kinds use low literals; RABATT and FESTPREIS sit in a separate
		/// higher range, so they never compare equal to a basic kind.
		/// </summary>
		public const double SPROPREISTYP_FELD = 5e-324;
		public const double SPROPREISTYP_LFDM = 1e-323;
		public const double SPROPREISTYP_RAND = 1.5e-323;
		public const double SPROPREISTYP_KREUZ = 2e-323;
		public const double SPROPREISTYP_KOMBI = 2.5e-323;
		public const double SPROPREISTYP_RABATT = 4.94e-322;
		public const double SPROPREISTYP_FESTPREIS = 5e-322;
		/// <summary>
		/// Six change kinds, all above 0.
		/// </summary>
		public const double SPROSSEN_AENDER_BOHRPUNKT = 5e-324;
		public const double SPROSSEN_AENDER_LICHTMASS = 1e-323;
		public const double SPROSSEN_AENDER_FALZMASS = 1.5e-323;
		public const double SPROSSEN_AENDER_GLASBREITE = 2e-323;
		public const double SPROSSEN_AENDER_GLASHOEHE = 2.5e-323;
		public const double SPROSSEN_AENDER_SPRBREITE = 3e-323;
		/// <summary>
		/// VPL_TYP_ covers several sets that overlap: WERKSTATT shares its literal with
		/// VPL_TYP_LEISTUNG_VERGLASUNG, while the STANDARD, MINUTEN and STUNDENSATZ entries sit in
		/// a higher range; compare a VPL_TYP_ value only within its own set.
		/// </summary>
		public const double VPL_TYP_REPARATUR = 0;
		public const double VPL_TYP_WERKSTATT = 5e-324;
		public const string sVPL_TYP_REPARATUR = "Reparatur";
		public const string sVPL_TYP_WERKSTATT = "Werkstatt";
		public const double VPL_TYP_STANDARD_TEXT = 9.9e-322;
		public const double VPL_TYP_STANDARD_POSITION = 9.93e-322;
		public const double VPL_TYP_STANDARD_FZ = 1e-321;
		public const double VPL_TYP_MINUTEN_AW = 1.04e-321;
		public const double VPL_TYP_STUNDENSATZ_AW = 1.042e-321;
		public const double VPL_ART_NEU = 5e-324;
		public const double VPL_ART_REPARATUR = 1e-323;
		public const double VPL_TYP_LEISTUNG_VERGLASUNG = 5e-324;
		public const double VPL_TYP_LEISTUNG_EINSETZEN = 1e-323;
		public const double VPL_TYP_LEISTUNG_ENTSORGEN = 1.5e-323;
		public const double VPL_TYP_LEISTUNG_KITTFALZ = 2e-323;
		public const double VPL_TYP_LEISTUNG_DACHVERGLASUNG = 2.5e-323;
		public const double VPL_TYP_LEISTUNG_SILIKON_ENTFERNEN = 3e-323;
		public const double VPL_TYP_LEISTUNG_SILIKON_ANBRINGEN = 3.5e-323;
		public const double VPL_TYP_LEISTUNG_NOTVERGLASUNG = 4e-323;
		public const double VPL_TYP_LEISTUNG_HEIZKOERPER = 4.4e-323;
		/// <summary>
		/// The GLASZUSCHLAG entries start just above the last LEISTUNG entry, so the two VPL_TYP_
		/// subsets here do not overlap.
		/// </summary>
		public const double VPL_TYP_GLASZUSCHLAG = 5e-323;
		public const double VPL_TYP_GLASZUSCHLAG_STANDARD_DEAKTIV = 5.4e-323;
		public const double VPL_TYP_GLASZUSCHLAG_VERGLASUNG_AKTIV = 6e-323;
		public const double VPL_TYP_GLASZUSCHLAG_ENTSORGUNG_AKTIV = 6.4e-323;
		public const double VPL_TYP_GLASZUSCHLAG_KITTFALZ_AKTIV = 7e-323;
		public const double VPL_TYP_GLASZUSCHLAG_SILIKON_ENTFERNEN_AKTIV = 7.4e-323;
		public const double VPL_TYP_GLASZUSCHLAG_SILIKON_ANBRINGEN_AKTIV = 8e-323;
		public const double VPL_TYP_GLASZUSCHLAG_NOTVERGLASUNG_AKTIV = 8.4e-323;
		public const double VPL_TYP_GLASZUSCHLAG_HEIZKOERPER_AKTIV = 9e-323;
		public const double VPL_PRODUKTART_SPEZIFIK_GLAS = 5e-324;
		public const double VPL_PRODUKTART_SPEZIFIK_KUNSTSTOFF = 1e-323;
		/// <summary>
		/// NEU_ and REP_ variants for silicone, UV adhesive and glazing cement are separate
		/// literals, above the basic service kinds.
		/// </summary>
		public const double LEISTUNG_TYP_NEUVERGLASUNG = 5e-324;
		public const double LEISTUNG_TYP_REPVERGLASUNG = 1e-323;
		public const double LEISTUNG_TYP_ENTSORGUNG = 1.5e-323;
		public const double LEISTUNG_TYP_VERSIEGLUNG = 2e-323;
		public const double LEISTUNG_TYP_HEATSOAK = 2.5e-323;
		public const double LEISTUNG_TYP_LOESENREINIGEN = 3e-323;
		public const double LEISTUNG_TYP_KITTFALZ = 3.5e-323;
		public const double LEISTUNG_TYP_DACHVERGLASUNG = 4e-323;
		public const double LEISTUNG_TYP_BEARBEITUNG = 5.4e-323;
		public const double LEISTUNG_TYP_NEU_SILIKON = 1.04e-322;
		public const double LEISTUNG_TYP_NEU_UVKLEBER = 1.1e-322;
		public const double LEISTUNG_TYP_NEU_GLZEMENT = 1.14e-322;
		public const double LEISTUNG_TYP_REP_SILIKON = 1.24e-322;
		public const double LEISTUNG_TYP_REP_UVKLEBER = 1.3e-322;
		public const double LEISTUNG_TYP_REP_GLZEMENT = 1.33e-322;
		public const double PRODUKTTYP_KUNSTSTOFF = 4.94e-322;
		/// <summary>
		/// Capacity basis and evaluation kind, each with German labels; KAPA_AUSWERTUNG_KEINE is 0.
		/// </summary>
		public const double KAPA_BEZUG_SCHICHT = 5e-324;
		public const double KAPA_BEZUG_TAG = 1e-323;
		public const string sKAPA_BEZUG_SCHICHT = "pro Schicht";
		public const string sKAPA_BEZUG_TAG = "pro Tag";
		public const double KAPA_AUSWERTUNG_KEINE = 0;
		public const double KAPA_AUSWERTUNG_MENGE = 5e-324;
		public const double KAPA_AUSWERTUNG_ZEIT = 1e-323;
		public const string sKAPA_AUSWERTUNG_KEINE = "keine";
		public const string sKAPA_AUSWERTUNG_MENGE = "nach Menge";
		public const string sKAPA_AUSWERTUNG_ZEIT = "nach Zeit";
		/// <summary>
		/// Action ids for the document stack; the literals leave gaps between the edit, output and
		/// follow-up document groups.
		/// </summary>
		public const double STACK_AKTION_ERFASST = 5e-324;
		public const double STACK_AKTION_GEAENDERT = 1e-323;
		public const double STACK_AKTION_POSITION = 1.5e-323;
		public const double STACK_AKTION_ANSICHT = 5.4e-323;
		public const double STACK_AKTION_DRUCK = 6e-323;
		public const double STACK_AKTION_FAX = 6.4e-323;
		public const double STACK_AKTION_MAIL = 7e-323;
		public const double STACK_AKTION_FERTIGUNGSSCHEIN = 1.04e-322;
		public const double STACK_AKTION_LIEFERSCHEIN = 1.1e-322;
		public const double STACK_AKTION_RECHNUNG = 1.14e-322;
		public const double STACK_AKTION_BESTELLUNG = 1.2e-322;
		/// <summary>
		/// Twenty-seven export column ids rising strictly, none of them 0.
		/// </summary>
		public const double EXCEL_NAME1 = 5e-324;
		public const double EXCEL_NAME2 = 1e-323;
		public const double EXCEL_STRASSE = 1.5e-323;
		public const double EXCEL_PLZORT = 2e-323;
		public const double EXCEL_PLZ = 2.5e-323;
		public const double EXCEL_ORT = 3e-323;
		public const double EXCEL_LAND = 3.5e-323;
		public const double EXCEL_DOKNR = 4e-323;
		public const double EXCEL_BEARBEITER = 4.4e-323;
		public const double EXCEL_AP = 5e-323;
		public const double EXCEL_TEL1 = 5.4e-323;
		public const double EXCEL_TEL2 = 6e-323;
		public const double EXCEL_TEL3 = 6.4e-323;
		public const double EXCEL_MAIL = 7e-323;
		public const double EXCEL_L_NAME1 = 7.4e-323;
		public const double EXCEL_L_NAME2 = 8e-323;
		public const double EXCEL_L_STRASSE = 8.4e-323;
		public const double EXCEL_L_PLZORT = 9e-323;
		public const double EXCEL_L_PLZ = 9.4e-323;
		public const double EXCEL_L_ORT = 1e-322;
		public const double EXCEL_L_LAND = 1.04e-322;
		public const double EXCEL_LANDBEZ = 1.1e-322;
		public const double EXCEL_L_LANDBEZ = 1.14e-322;
		public const double EXCEL_BEARBEITER_TLF = 1.2e-322;
		public const double EXCEL_SACHBEARBEITER = 1.24e-322;
		public const double EXCEL_BETREFF = 1.3e-322;
		public const double EXCEL_LIEFERTERMIN = 1.33e-322;
		public const double DATEIARCHIV_NAME = 5e-324;
		public const double DATEIARCHIV_NAME2 = 1e-323;
		public const double DATEIARCHIV_MCODE = 1.5e-323;
		public const double ASTL_SORT_ARTIKELNR = 5e-324;
		public const double ASTL_SORT_BEZ = 1e-323;
		public const double ASTL_SORT_LFDNR = 1.5e-323;
		/// <summary>
		/// VG_ERFASST is 0 and the eight states rise in workflow order from recorded to done, so a
		/// numeric greater-than test follows that order; the German labels below pair by suffix.
		/// </summary>
		public const double VG_ERFASST = 0;
		public const double VG_AUFGENOMMEN = 5e-324;
		public const double VG_OFFEN = 1e-323;
		public const double VG_IN_BEARBEITUNG = 1.5e-323;
		public const double VG_ZURÜCKGEGEBEN = 2e-323;
		public const double VG_FERTIG = 2.5e-323;
		public const double VG_VERSENDET = 3e-323;
		public const double VG_ERLEDIGT = 3.5e-323;
		/// <summary>
		/// Sort keys for the VG list, all above 0 and rising strictly.
		/// </summary>
		public const double VG_SORT_IDENT = 5e-324;
		public const double VG_SORT_PRIORITÄT = 1e-323;
		public const double VG_SORT_BETREFF = 1.5e-323;
		public const double VG_SORT_STATUS = 2e-323;
		public const double VG_SORT_PNR = 2.5e-323;
		public const double VG_SORT_TYP = 3e-323;
		public const double VG_SORT_AUFWAND = 3.5e-323;
		public const double VG_SORT_DAT_ERSTELLUNG = 4e-323;
		public const double VG_SORT_LIEFERTERMIN = 4.4e-323;
		public const double VG_SORT_BEARBEITER = 5e-323;
		public const double VG_SORT_F_TYP = 5.4e-323;
		public const double VG_SORT_F_DATUM = 7.4e-323;
		public const double VG_SORT_ZUORDNUNG = 8e-323;
		public const double VG_SORT_LFNR = 8.4e-323;
		public const double VG_SORT_F_AUFWAND = 9e-323;
		public const double VG_SORT_DOKUMENT = 9.4e-323;
		public const double VG_SORT_ADIENST = 1.04e-322;
		public const double VG_SORT_WOCHENBERICHT = 1.2e-322;
		public const double VG_SORT_LETZTER_BEARBEITER = 1.24e-322;
		public const double VG_SORT_NAME = 1.5e-322;
		public const double VG_SORT_ORT = 1.53e-322;
		public const double VG_SORT_PLZ = 1.6e-322;
		public const double VG_SORT_STRASSE = 1.63e-322;
		/// <summary>
		/// A fixed German word used as a name for an employee pool.
		/// </summary>
		public const string sPOOL_MITARBEITER = "Pool";
		public const string sVG_ERFASST = "Erfasst";
		public const string sVG_AUFGENOMMEN = "Aufgenommen";
		public const string sVG_OFFEN = "Offen";
		public const string sVG_IN_BEARBEITUNG = "In Bearbeitung";
		public const string sVG_ZURÜCKGEGEBEN = "Zurückgegeben";
		public const string sVG_FERTIG = "Fertig";
		public const string sVG_VERSENDET = "Versendet";
		public const string sVG_ERLEDIGT = "Erledigt";
		/// <summary>
		/// Nine edge references with German labels paired by suffix.
		/// </summary>
		public const double KANTEN_REF_LINKS = 5e-324;
		public const double KANTEN_REF_RECHTS = 1e-323;
		public const double KANTEN_REF_OBEN = 1.5e-323;
		public const double KANTEN_REF_UNTEN = 2e-323;
		public const double KANTEN_REF_WAAGERECHT = 2.5e-323;
		public const double KANTEN_REF_SENKRECHT = 3e-323;
		public const double KANTEN_REF_KANTE_LANG = 3.5e-323;
		public const double KANTEN_REF_KANTE_KURZ = 4e-323;
		public const double KANTEN_REF_KANTE_ALLE = 4.4e-323;
		public const string sKANTEN_REF_LINKS = "Kante links";
		public const string sKANTEN_REF_RECHTS = "Kante rechts";
		public const string sKANTEN_REF_OBEN = "Kante oben";
		public const string sKANTEN_REF_UNTEN = "Kante unten";
		public const string sKANTEN_REF_WAAGERECHT = "Kanten waagerecht";
		public const string sKANTEN_REF_SENKRECHT = "Kanten senkrecht";
		public const string sKANTEN_REF_KANTE_LANG = "lange Kanten";
		public const string sKANTEN_REF_KANTE_KURZ = "kurze Kanten";
		public const string sKANTEN_REF_KANTE_ALLE = "alle Kanten";
		/// <summary>
		/// Two drill kinds and one label kind with their texts.
		/// </summary>
		public const double BOHRUNG_DURCHGANG = 5e-324;
		public const double BOHRUNG_SENK = 1e-323;
		public const string sBOHRUNG_DURCHGANG = "Durchgangsbohrung";
		public const string sBOHRUNG_SENK = "Senkbohrung";
		public const double ETIKETT_TYP_JELDWEN = 5e-324;
		public const string sETIKETT_TYP_JELDWEN = "JELDWEN";
		/// <summary>
		/// Placeholder markers; the angle brackets are part of each value, so any search for them
		/// must include the brackets.
		/// </summary>
		public const string sTAG_ANREDE = "<ANREDE>";
		public const string sTAG_FOTO = "<FOTO>";
		public const string sTAG_UNTERSCHRIFT = "<UNTERSCHRIFT>";
		/// <summary>
		/// Nine message kinds, all above 0.
		/// </summary>
		public const double KLIS_GESTELLINFO = 5e-324;
		public const double KLIS_AG_ERINNERUNG = 1e-323;
		public const double KLIS_FERTIGMELDUNG = 1.5e-323;
		public const double KLIS_ABHOLINFO = 2e-323;
		public const double KLIS_LIEFERANTENABHOLUNG = 2.5e-323;
		public const double KLIS_LIEFERUNG_ERWARTET = 3e-323;
		public const double KLIS_LIEFERANTENTERMINBESTÄTIGUNG = 3.5e-323;
		public const double KLIS_LIEFERTERMINVERSCHIEBUNG = 4e-323;
		public const double KLIS_BA_ERINNERUNG = 4.4e-323;
		/// <summary>
		/// Three flat-fee modes, none of them 0.
		/// </summary>
		public const double nLPAUSCHALE_MODUS_KEINE = 5e-324;
		public const double nLPAUSCHALE_MODUS_HINZUFÜGEN = 1e-323;
		public const double nLPAUSCHALE_MODUS_ENTFERNEN = 1.5e-323;
		/// <summary>
		/// Mail placeholder ids rising strictly; the PROG_ entries at the end sit after a gap.
		/// </summary>
		public const double MAILTAG_DATUM = 5e-324;
		public const double MAILTAG_FIRMA_NAME1 = 1e-323;
		public const double MAILTAG_FIRMA_NAME2 = 1.5e-323;
		public const double MAILTAG_FIRMA_STRASSE = 2e-323;
		public const double MAILTAG_FIRMA_LAND = 2.5e-323;
		public const double MAILTAG_FIRMA_PLZ = 3e-323;
		public const double MAILTAG_FIRMA_ORT = 3.5e-323;
		public const double MAILTAG_ADR_KOPF = 4e-323;
		public const double MAILTAG_ADR_NAME1 = 4.4e-323;
		public const double MAILTAG_ADR_NAME2 = 5e-323;
		public const double MAILTAG_ADR_NAME3 = 5.4e-323;
		public const double MAILTAG_ADR_STRASSE = 6e-323;
		public const double MAILTAG_ADR_LAND = 6.4e-323;
		public const double MAILTAG_ADR_PLZ = 7e-323;
		public const double MAILTAG_ADR_ORT = 7.4e-323;
		public const double MAILTAG_ADR_ANREDE = 8e-323;
		public const double MAILTAG_BEARB_NAME1 = 8.4e-323;
		public const double MAILTAG_BEARB_NAME2 = 9e-323;
		public const double MAILTAG_BEARB_ABTEILUNG = 9.4e-323;
		public const double MAILTAG_BEARB_TLF = 1e-322;
		public const double MAILTAG_BEARB_FAX = 1.04e-322;
		public const double MAILTAG_BEARB_MAIL = 1.1e-322;
		public const double MAILTAG_ADR_LAND_BEZ = 1.14e-322;
		public const double MAILTAG_FIRMA_LAND_BEZ = 1.2e-322;
		public const double MAILTAG_DOKNR = 1.24e-322;
		public const double MAILTAG_DOK_DATUM = 1.3e-322;
		public const double MAILTAG_BETREFF = 1.33e-322;
		public const double MAILTAG_DOKTYP = 1.4e-322;
		public const double MAILTAG_VG_NR = 1.43e-322;
		public const double MAILTAG_VG_ADR_TYP = 1.5e-322;
		public const double MAILTAG_ADR_NR = 1.53e-322;
		public const double MAILTAG_ADR_MCODE = 1.6e-322;
		public const double MAILTAG_VG_IDENT = 1.63e-322;
		public const double MAILTAG_VG_BETREFF = 1.7e-322;
		public const double MAILTAG_VG_ERSTDAT = 1.73e-322;
		public const double MAILTAG_VG_CREATOR = 1.8e-322;
		public const double MAILTAG_VG_AENDDAT = 1.83e-322;
		public const double MAILTAG_VG_BEARBEITER = 1.9e-322;
		public const double MAILTAG_VG_EREIGNIS = 1.93e-322;
		public const double MAILTAG_VG_FESTLEGUNG = 2e-322;
		public const double MAILTAG_KOMMISSION = 2.03e-322;
		public const double MAILTAG_LIEFERTERMIN = 2.08e-322;
		public const double MAILTAG_DATUM_VON = 2.1e-322;
		public const double MAILTAG_DATUM_BIS = 2.17e-322;
		public const double MAILTAG_ZEIT_VON = 2.2e-322;
		public const double MAILTAG_ZEIT_BIS = 2.27e-322;
		public const double MAILTAG_MITARBEITER = 2.3e-322;
		public const double MAILTAG_INFO = 2.37e-322;
		public const double MAILTAG_PASSBILD = 2.4e-322;
		public const double MAILTAG_UNTERSCHRIFT = 2.47e-322;
		public const double MAILTAG_HUETTEN_NR = 2.5e-322;
		public const double MAILTAG_HUETTEN_TERMIN = 2.57e-322;
		public const double MAILTAG_STUECKZAHL = 2.6e-322;
		public const double MAILTAG_QUADRATMETER = 2.67e-322;
		public const double MAILTAG_LFDM = 2.7e-322;
		public const double MAILTAG_GEWICHT = 2.77e-322;
		public const double MAILTAG_AUSGABEDATUM = 2.8e-322;
		public const double MAILTAG_BEZEICHNUNG = 2.87e-322;
		public const double MAILTAG_GESTELL_NR = 2.9e-322;
		public const double MAILTAG_SPANN_M = 2.96e-322;
		public const double MAILTAG_SPANN_M_BEZ = 3e-322;
		public const double MAILTAG_TAGE = 3.06e-322;
		public const double MAILTAG_MIETE = 3.1e-322;
		public const double MAILTAG_BRUTTOTAGE = 3.16e-322;
		public const double MAILTAG_MAHNTAGE = 3.2e-322;
		public const double MAILTAG_TAGESSATZ = 3.26e-322;
		public const double MAILTAG_MAXIMALSATZ = 3.3e-322;
		public const double MAILTAG_VG_TYP = 3.36e-322;
		public const double MAILTAG_VG_DOKUMENT = 3.4e-322;
		public const double MAILTAG_VG_PRIORITAET = 3.46e-322;
		public const double MAILTAG_VG_AUFWAND = 3.5e-322;
		public const double MAILTAG_HAP = 3.56e-322;
		public const double MAILTAG_VG_STATUS = 3.6e-322;
		public const double MAILTAG_ADR_TLF = 3.66e-322;
		public const double MAILTAG_ADR_MAIL = 3.7e-322;
		public const double MAILTAG_PROG_BETREFF = 4.25e-322;
		public const double MAILTAG_PROG_TEXT = 4.3e-322;
		public const double MAILTAG_PROG_ERSTDAT = 4.35e-322;
		public const double MAILTAG_PROG_TYP = 4.4e-322;
		public const double MAILTAG_PROG_ID = 4.45e-322;
		public const double MAILTAG_PROG_PROGRAMME = 4.5e-322;
		public const double MAILTAG_PROG_BEREICHE = 4.55e-322;
		/// <summary>
		/// GEOMETRIE_RA_STANDARD is 0, while GEOMETRIE_IA_STANDARD and GEOMETRIE_EA_STANDARD use
		/// the lowest nonzero literal, so standard is not one shared value across the three
		/// geometry groups.
		/// </summary>
		public const double GEOMETRIE_RA_STANDARD = 0;
		public const double GEOMETRIE_RA_MMOUSE = 5e-324;
		public const double GEOMETRIE_RA_MMOUSE_LIPPE = 1e-323;
		public const double GEOMETRIE_RA_LANGLOCH = 1.5e-323;
		public const double GEOMETRIE_RA_LANGLOCH_LIPPE = 2e-323;
		public const double GEOMETRIE_RA_KEGEL = 2.5e-323;
		public const double GEOMETRIE_RA_DXF = 3e-323;
		public const double GEOMETRIE_IA_STANDARD = 5e-324;
		public const double GEOMETRIE_IA_STECKDOSE_AD = 1e-323;
		public const double GEOMETRIE_IA_STECKDOSE_CH = 1.5e-323;
		public const double GEOMETRIE_IA_DXF = 2e-323;
		public const double GEOMETRIE_EA_STANDARD = 5e-324;
		public const double GEOMETRIE_EA_DXF = 1e-323;
		public const double GEOMETRIE_IA_FORM_EINFACH = 5e-324;
		public const double GEOMETRIE_IA_FORM_ZWEIFACH_WAAG = 1e-323;
		public const double GEOMETRIE_IA_FORM_DREIFACH_WAAG = 1.5e-323;
		public const double GEOMETRIE_IA_FORM_ZWEIFACH_SENK = 2e-323;
		public const double GEOMETRIE_IA_FORM_DREIFACH_SENK = 2.5e-323;
		/// <summary>
		/// Three panes and two gaps, numbered from the lowest nonzero literal.
		/// </summary>
		public const double ISO_SCHICHT_SCHEIBE_1 = 5e-324;
		public const double ISO_SCHICHT_SCHEIBE_2 = 1e-323;
		public const double ISO_SCHICHT_SCHEIBE_3 = 1.5e-323;
		public const double ISO_SCHICHT_SZR_1 = 2e-323;
		public const double ISO_SCHICHT_SZR_2 = 2.5e-323;
		public const double FARBE = 5e-324;
		public const double BEZ_1 = 1e-323;
		public const double ORIG_BEZ = 1.5e-323;
		public const double ST_AUFGESTELL = 2e-322;
		public const double ST_FINGESTELL = 2.03e-322;
		/// <summary>
		/// Each import reference comes with its German label directly after it.
		/// </summary>
		public const double XML_ER_IMPORT_REFERENZ_AUFTRAG = 5e-324;
		public const string sXML_ER_IMPORT_REFERENZ_AUFTRAG = "Auftrag-Nr.";
		public const double XML_ER_IMPORT_REFERENZ_BESTELLUNG = 1e-323;
		public const string sXML_ER_IMPORT_REFERENZ_BESTELLUNG = "Bestell-Nr.";
		/// <summary>
		/// XML_IMPORT_ER_DOKARCHIV_KEINE is 0 and "keine"; the other three choices add archive
		/// kinds step by step.
		/// </summary>
		public const double XML_IMPORT_ER_DOKARCHIV_KEINE = 0;
		public const double XML_IMPORT_ER_DOKARCHIV_ER = 5e-324;
		public const double XML_IMPORT_ER_DOKARCHIV_ER_BS = 1e-323;
		public const double XML_IMPORT_ER_DOKARCHIV_ER_BS_AU = 1.5e-323;
		public const string sXML_IMPORT_ER_DOKARCHIV_KEINE = "keine";
		public const string sXML_IMPORT_ER_DOKARCHIV_ER = "ER";
		public const string sXML_IMPORT_ER_DOKARCHIV_ER_BS = "ER + BS";
		public const string sXML_IMPORT_ER_DOKARCHIV_ER_BS_AU = "ER + BS + AU";
		/// <summary>
		/// These six entries are actions to take on an import error, each followed by its German
		/// label.
		/// </summary>
		public const double XML_ER_IMPORT_FEHLER_IGNORIEREN = 5e-324;
		public const string sXML_ER_IMPORT_FEHLER_IGNORIEREN = "ignorieren";
		public const double XML_ER_IMPORT_FEHLER_ABWEISEN = 1e-323;
		public const string sXML_ER_IMPORT_FEHLER_ABWEISEN = "ER - abweisen";
		public const double XML_ER_IMPORT_FEHLER_ABBRECHEN = 1.5e-323;
		public const string sXML_ER_IMPORT_FEHLER_ABBRECHEN = "Import abbrechen";
		public const double XML_ER_IMPORT_FEHLER_STANDARD = 5.4e-323;
		public const string sXML_ER_IMPORT_FEHLER_STANDARD = "Standard setzen";
		public const double XML_ER_IMPORT_FEHLER_KATALOG = 6e-323;
		public const string sXML_ER_IMPORT_FEHLER_KATALOG = "neuer Katalogeintrag";
		public const double XML_ER_IMPORT_FEHLER_ERNUMMER = 1.04e-322;
		public const string sXML_ER_IMPORT_FEHLER_ERNUMMER = "automatische Nr-Erweiterung";
		public const string sXML_VORKONVERTER_IMPORT_ER_GARSANOR = "GARSANOR";
		public const string sXML_VORKONVERTER_IMPORT_ER_BMD = "BMD";
		/// <summary>
		/// These eight entries are error kinds, not actions, and they reuse the action literals
		/// above (REFERENZ_AU equals IGNORIEREN, REFERENZ_BS equals ABWEISEN), so the two
		/// XML_ER_IMPORT_FEHLER_ sets must stay apart.
		/// </summary>
		public const double XML_ER_IMPORT_FEHLER_REFERENZ_AU = 5e-324;
		public const double XML_ER_IMPORT_FEHLER_REFERENZ_BS = 1e-323;
		public const double XML_ER_IMPORT_FEHLER_ADRESSE = 1.5e-323;
		public const double XML_ER_IMPORT_FEHLER_ER_NUMMER = 2e-323;
		public const double XML_ER_IMPORT_FEHLER_ZAHLBED = 2.5e-323;
		public const double XML_ER_IMPORT_FEHLER_PREIS = 3e-323;
		public const double XML_ER_IMPORT_FEHLER_BUCHUNG = 3.5e-323;
		public const double XML_ER_IMPORT_FEHLER_KONTO = 4e-323;
		/// <summary>
		/// Two classification actions with German labels.
		/// </summary>
		public const double KLASSI_AKTION_FARBE = 5e-324;
		public const double KLASSI_AKTION_MELDUNG = 1e-323;
		public const string sKLASSI_AKTION_FARBE = "Farbmarkierung";
		public const string sKLASSI_AKTION_MELDUNG = "Meldung";
		/// <summary>
		/// Several small two- to four-entry choice groups, each restarting at the lowest nonzero
		/// literal.
		/// </summary>
		public const double VKNK_TYP_KALKULATION_VK = 5e-324;
		public const double VKNK_TYP_KALKULATION_NK = 1e-323;
		public const double VKNK_WERT_KALKULATION_ZEIT = 5e-324;
		public const double VKNK_WERT_KALKULATION_GELD = 1e-323;
		public const double VKNK_WERT_KALKULATION_ZEIT_SUMME = 1.5e-323;
		public const double VKNK_WERT_KALKULATION_GELD_SUMME = 2e-323;
		public const double VKNK_TYP_ARBEITSZEIT = 5e-324;
		public const double VKNK_TYP_HILFSMITTEL = 1e-323;
		public const double VKNK_AUSWAHL_ÜBERSICHT = 5e-324;
		public const double VKNK_AUSWAHL_ZEITVERGLEICH = 1e-323;
		public const double DATEV_LEISTUNGSDATUM_LIEFER = 5e-324;
		public const double DATEV_LEISTUNGSDATUM_RECHNUNG = 1e-323;
		public const double DATEV_LEISTUNGSDATUM_VERSANDBEST = 1.5e-323;
		public const double DATEV_BELEGFELD2_FÄLLIGKEITSDATUM = 5e-324;
		public const double DATEV_BELEGFELD2_ZAHLBED = 1e-323;
		public const double GELANGENHEIT_AUSWAHL_MODUS_RECHNUNG = 5e-324;
		public const double GELANGENHEIT_AUSWAHL_MODUS_LTERMIN = 1e-323;
		public const double INTRASTAT_TYP_NORMAL = 5e-324;
		public const double INTRASTAT_TYP_ERWEITERT = 1e-323;
		public const string sINTRASTAT_TYP_NORMAL = "Modus einfach";
		public const string sINTRASTAT_TYP_ERWEITERT = "Modus erweitert";
		public const double KISTE_BLATTKORREKTUR = 5e-324;
		public const double KISTE_BLATTENTNAHME = 1e-323;
		/// <summary>
		/// Four unit-price modes, all above 0.
		/// </summary>
		public const double POSTABELLE_MODUS_STÜCKPREIS_NULL = 5e-324;
		public const double POSTABELLE_MODUS_STÜCKPREIS_FRAGE = 1e-323;
		public const double POSTABELLE_MODUS_STÜCKPREIS_EINRECHNEN = 1.5e-323;
		public const double POSTABELLE_MODUS_STÜCKPREIS_NICHTEINRECHNEN = 2e-323;

		/// <summary>
		/// Turns a caught SQL failure into a logged error. It reads the error number and position,
		/// writes a debug line, and when the number is positive appends an entry to Error.txt and
		/// throws excSqlFehler; otherwise it returns 0. The statement text written to the file
		/// comes from sErrorSql, which SelectInto and GetMaxNumber set before executing.
		/// </summary>
		public static Vallara.TD.Runtime.SalSystem.SalDecimal Fehler(Vallara.TD.Runtime.SalSystem.SalDecimal nFehlerNr_p)
		{
			// Number and position start at their default values and are filled by ExtractArgs
			// below.
			Vallara.TD.Runtime.SalSystem.SalDecimal nSqlErrorNr = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
			Vallara.TD.Runtime.SalSystem.SalDecimal nArgB = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
			Vallara.TD.Runtime.SalSystem.SalDecimal nSqlErrorPos = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
			Vallara.TD.Runtime.SalSystem.SalDecimal nArgA = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
			Vallara.TD.Runtime.Database.SqlHandle hSqlError;
			int hFile;
			// Returned only on the path that does not throw, so callers that get a value back
			// always get 0.
			Vallara.TD.Runtime.SalSystem.SalDecimal nReturn = (Vallara.TD.Runtime.SalSystem.SalDecimal) ( new decimal (0) );
			hSqlError = new Vallara.TD.Runtime.Database.SqlHandle();
			hFile = 0;
			// The two argument objects are boxed from default values and handed to ExtractArgs
			// together with the ref targets.
			object oArgA = nArgA;
			object oArgB = nArgB;
			Vallara.TD.Runtime.SalSystem.SalLong lErrorNr = Vallara.TD.Runtime.SalSystem.SalDecimal.ToSalLong(nSqlErrorNr);
			Vallara.TD.Runtime.SalSystem.SalLong lErrorPos = Vallara.TD.Runtime.SalSystem.SalDecimal.ToSalLong(nSqlErrorPos);
			// ExtractArgs fills the handle, the error number and the error position through its
			// ref parameters; the SalLong values are copied back into the decimal locals right
			// after.
			Vallara.TD.Runtime.Database.SqlHandle.ExtractArgs(oArgA, oArgB, ref hSqlError, ref lErrorNr, ref lErrorPos);
			// After this, nSqlErrorNr and nSqlErrorPos hold what ExtractArgs reported and drive
			// the decision below.
			nSqlErrorNr = (Vallara.TD.Runtime.SalSystem.SalDecimal) lErrorNr;
			nSqlErrorPos = (Vallara.TD.Runtime.SalSystem.SalDecimal) lErrorPos;
			( ( Globals ) Vallara.TD.Runtime.Web.GlobalSessionState.Get ).cSystem_g.ProtokolDebug ( "Error " + GlobalDefinitions.NSX ( nFehlerNr_p ), false );
			// The debug line above is written for every call; only a positive error number leads
			// to the file entry and the exception. With a number of 0 or below the method returns
			// normally and the caller carries on.
			if ( (((nSqlErrorNr) > 0L)) )
			{
				// The file sits in the session's sDir_i folder. If it cannot be opened, nothing is
				// written, but the exception below is still thrown.
				if ( Vallara.TD.Runtime.SalSystem.SalFile.Open(ref hFile, ( ( Globals ) Vallara.TD.Runtime.Web.GlobalSessionState.Get ).cSystem_g.sDir_i + "\\Error.txt", 1L | 4096L | 3L) )
				{
					// Each entry starts with the current time, converted to text by SalDateToStrX.
					Vallara.TD.Runtime.SalSystem.SalFile.PutStr ( hFile, SalDateToStrX (System.DateTime.Now) );
					// Example: caller error 10077, SQL error 805 at position 12 gives the line
					// "10077 (Nr. 805, Pos. 12)".
					Vallara.TD.Runtime.SalSystem.SalFile.PutStr ( hFile, GlobalDefinitions.NSX ( nFehlerNr_p ) + " (Nr. " + GlobalDefinitions.NSX ( nSqlErrorNr ) + ", Pos. " + GlobalDefinitions.NSX ( nSqlErrorPos ) + ")" );
					// The statement text most recently stored by a helper in this class, so the
					// entry shows which SQL failed.
					Vallara.TD.Runtime.SalSystem.SalFile.PutStr ( hFile, ( ( Globals ) Vallara.TD.Runtime.Web.GlobalSessionState.Get ).sErrorSql );
					// The empty line separates this entry from the next one appended to the same
					// file.
					Vallara.TD.Runtime.SalSystem.SalFile.PutStr ( hFile, "" );
					Vallara.TD.Runtime.SalSystem.SalFile.Close ( hFile );
				}
				// Carries the same text as the file line, so a handler up the stack sees the
				// caller's number together with the SQL number and position.
				throw new excSqlFehler ( GlobalDefinitions.NSX ( nFehlerNr_p ) + " (Nr. " + GlobalDefinitions.NSX ( nSqlErrorNr ) + ", Pos. " + GlobalDefinitions.NSX ( nSqlErrorPos ) + ")", null );
			}
			return nReturn;
		}

		/// <summary>
		/// Converts a number to text with zero decimal places through ToStrX; Fehler uses it for
		/// every number in its messages.
		/// </summary>
		public static string NSX(Vallara.TD.Runtime.SalSystem.SalDecimal nNumber_f)
		{
			return Vallara.TD.Runtime.SalSystem.SalNumber.ToStrX ( nNumber_f, 0L );
		}

		/// <summary>
		/// Hands the right number to the session's system object and returns its answer; this
		/// method keeps no state of its own.
		/// </summary>
		public static bool Recht(Vallara.TD.Runtime.SalSystem.SalDecimal nRecht_p)
		{
			return ( ( Globals ) Vallara.TD.Runtime.Web.GlobalSessionState.Get ).cSystem_g.Recht ( nRecht_p );
		}

		/// <summary>
		/// Returns the row count reported for the handle's last statement; if GetModifiedRows does
		/// not set it, the default value comes back.
		/// </summary>
		public static Vallara.TD.Runtime.SalSystem.SalDecimal SqlGetModifiedRowsX(Vallara.TD.Runtime.Database.SqlHandle hSql_p)
		{
			Vallara.TD.Runtime.SalSystem.SalDecimal nRows;
			nRows = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
			// The row count comes back through the ref parameter, so nRows must be initialised
			// before the call.
			Vallara.TD.Runtime.Flat.Sql.GetModifiedRows ( hSql_p, ref nRows, true );
			return nRows;
		}

		/// <summary>
		/// Hands the module number to the session's system object and returns its answer; this
		/// method keeps no state of its own.
		/// </summary>
		public static bool Modul(Vallara.TD.Runtime.SalSystem.SalDecimal nModul_p)
		{
			return ( ( Globals ) Vallara.TD.Runtime.Web.GlobalSessionState.Get ).cSystem_g.Modul ( nModul_p );
		}

		/// <summary>
		/// Formats an amount with two decimals, grouped thousands and the currency symbol, using
		/// separators picked by the session's formatting country. It splits off the fraction first,
		/// then peels the integer part in groups of three from the right. Example with the default
		/// separators: 1234567.5 gives "1.234.567,50" followed by a space and the symbol.
		/// </summary>
		public static string FmtWaehrung(Vallara.TD.Runtime.SalSystem.SalDecimal nNumber_p, fcWaehrung cWaehrung_p)
		{
			string sDecimalSep, sThousandSep, sResult;
			Vallara.TD.Runtime.SalSystem.SalDecimal nPart, nRest, nGroup;
			sDecimalSep = string.Empty;
			sThousandSep = string.Empty;
			sResult = string.Empty;
			nPart = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
			nRest = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
			nGroup = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
			( ( Globals ) Vallara.TD.Runtime.Web.GlobalSessionState.Get ).cSystem_g.cConfig_i.PopulateLaender (  );
			// The country record is filled by PopulateLaender right before this read, so the id
			// reflects the current configuration.
			long nLandId = (long) ( (decimal) ( ( Globals ) Vallara.TD.Runtime.Web.GlobalSessionState.Get ).cSystem_g.cConfig_i.cFormatierungLand_i.nId_i );
			// Country id 41 uses a dot as decimal separator and an apostrophe between thousands;
			// every other id uses a comma and a dot.
			if ( ( nLandId == 41L ) )
			{
				sDecimalSep = ".";
				sThousandSep = "'";
			}
			else
			{
				sDecimalSep = ",";
				sThousandSep = ".";
			}
			// Working on the absolute value keeps the digit arithmetic free of signs; the minus is
			// added once at the end.
			nRest = Vallara.TD.Runtime.SalSystem.SalNumber.AbsValue ( nNumber_p );
			// The fraction alone, e.g. 0.5 for 1234567.5.
			nPart = Vallara.TD.Runtime.SalSystem.SalNumber.Modulo ( nRest, 1L );
			// The fraction becomes two cent digits: 0.5 gives "50", 0.05 gives "05".
			sResult = Vallara.TD.Runtime.SalSystem.Format.FormatNumber ( nPart * 100L, "00" );
			// What remains is the whole-number part, e.g. 1234567.
			nRest = nRest - nPart;
			// nGroup counts the three-digit groups written so far plus one; it stays 1 when the
			// whole-number part is zero.
			nGroup = 1L;
			// Example 1234567: the first pass takes 567 and leaves 1234, the second takes 234 and
			// leaves 1, the third takes 1 and leaves 0, ending with nGroup at 4.
			while ( (((nRest) > 0L)) )
			{
				// Lowest three digits of what is left.
				nPart = Vallara.TD.Runtime.SalSystem.SalNumber.Modulo ( nRest, 1000L );
				// Subtracting the group first makes the division exact, so no fraction carries
				// into the next pass.
				nRest = ( nRest - nPart ) / 1000L;
				// The first group written sits right before the cents and gets the decimal
				// separator; every later group gets the thousands separator.
				if ( ( (nGroup) == (1L) ) ) sResult = sDecimalSep + sResult; else
				sResult = sThousandSep + sResult;
				// Each group is padded to three digits, so 1 becomes "001"; the padding on the top
				// group is stripped after the loop.
				sResult = Vallara.TD.Runtime.SalSystem.Format.FormatNumber ( nPart, "000" ) + sResult;
				nGroup = nGroup + 1L;
			}
			// With no whole-number part a leading zero is written, so 0.25 becomes "0,25".
			// Otherwise the top group loses its padding: "001.234.567,50" drops "00", and
			// "012.345,00" drops "0".
			if ( ( (nGroup) == (1L) ) ) sResult = "0" + sDecimalSep + sResult; else
			{
				// Only the first two characters are checked, so a top group of "000" never occurs
				// here: the loop stops once nothing is left, which means the top group is never 0.
				if ( ( Vallara.TD.Runtime.SalSystem.SalString.LeftX ( sResult, 2L ) == "00" ) ) sResult = Vallara.TD.Runtime.SalSystem.SalString.RightX ( sResult, Vallara.TD.Runtime.Flat.Sal.StrLength ( sResult ) - 2L ); else
				if ( ( Vallara.TD.Runtime.SalSystem.SalString.LeftX ( sResult, 1L ) == "0" ) ) sResult = Vallara.TD.Runtime.SalSystem.SalString.RightX ( sResult, Vallara.TD.Runtime.Flat.Sal.StrLength ( sResult ) - 1L );
			}
			// The sign comes from the original input, the symbol from the currency object, with
			// one space before it.
			return ( ( (nNumber_p) < 0L ) ? "-" : "" ) + sResult + " " + cWaehrung_p.sZeichen_i;
		}

		/// <summary>
		/// Runs a SELECT ... INTO on the handle and fetches its rows into the INTO targets, which
		/// are looked up in cContext_p; after each row aRow_p runs (it moves the list counter on).
		/// At most nMax_p rows are fetched, 0 for all. Returns the number of rows; SQL errors are
		/// reported with nFehler_p. The handle is disconnected at the end.
		/// </summary>
		public static Vallara.TD.Runtime.SalSystem.SalDecimal SelectInto(fcSqlHandle cSql_p, string sSql_p, Vallara.TD.Runtime.SalSystem.IVariableLookup cContext_p, decimal nFehler_p, int nMax_p = 0, System.Action aRow_p = null)
		{
			// Counts the fetched rows; this is the value returned, also when a SQL error is caught
			// and Fehler returns without throwing.
			int nRows_l = 0;
			// The indicator is filled by FetchNext on each row and is not read afterwards.
			Vallara.TD.Runtime.SalSystem.SalDecimal nInd_l = 0;
			((Globals)Vallara.TD.Runtime.Web.GlobalSessionState.Get).sErrorSql = sSql_p;
			// sErrorSql was stored just above, before any execution, so Fehler writes this
			// statement to its log if it fails.
			try
			{
				Vallara.TD.Runtime.Database.SqlStatement cStatement_l = new Vallara.TD.Runtime.Database.SqlStatement(true);
				cStatement_l.SQLStatement = sSql_p;
				// The context is wrapped in a SalContext so that the runtime can resolve bind and
				// INTO names against the caller's variables.
				Vallara.TD.Runtime.Flat.Sql.PrepareAndExecute(cSql_p.GetHandle(), cStatement_l, new Vallara.TD.Runtime.SalSystem.SalContext(cContext_p), true);
				// The limit is tested before FetchNext, so once nMax_p rows have arrived no
				// further row is fetched. A negative nMax_p is neither 0 nor reachable by the
				// count, so no row is fetched at all although the statement still runs.
				while ((nMax_p == 0 || nRows_l < nMax_p) && Vallara.TD.Runtime.Flat.Sql.FetchNext(cSql_p.GetHandle(), ref nInd_l, new Vallara.TD.Runtime.SalSystem.SalContext(cContext_p), true))
				{
					// The count rises only after a successful fetch, so the INTO targets already
					// hold this row.
					nRows_l++;
					// The callback runs once per fetched row, after the count is raised and before
					// the next fetch overwrites the INTO targets.
					aRow_p?.Invoke();
				}
			}
			catch (Vallara.TD.Runtime.Database.SalSqlException)
			{
				// Fehler throws excSqlFehler when the error number is positive; the finally block
				// still runs, and the exception then leaves this method. Only when Fehler returns
				// does the row count reached so far come back.
				Fehler(nFehler_p);
			}
			finally
			{
				// The handle is disconnected on every path, including the exception from Fehler,
				// so callers cannot fetch further rows from it after this method ends.
				cSql_p.Disconnect();
			}
			// Number of rows fetched, at most nMax_p when that is positive.
			return nRows_l;
		}

		/// <summary>
		/// Formats a date as two-digit day, two-digit month and four-digit year separated by dots.
		/// </summary>
		public static string FmtDatum(Vallara.TD.Runtime.SalSystem.SalDate dDate_p)
		{
			return Vallara.TD.Runtime.SalSystem.Format.FormatDateTime ( dDate_p, "dd.MM.yyyy" );
		}

		/// <summary>
		/// Reduces a phone number to its digits. A leading plus becomes "00" first, so "+12 (3)
		/// 45-6" turns into "0012 (3) 45-6" and then into "00123456"; spaces, brackets, dashes and
		/// any other characters are dropped.
		/// </summary>
		public static string TlfGetClearNumber(string sNummer_p)
		{
			Vallara.TD.Runtime.SalSystem.SalDecimal nIndex;
			string sDigits;
			nIndex = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
			sDigits = string.Empty;
			// MidX from index 1 drops the plus sign, and "00" takes its place so the international
			// prefix survives as digits.
			if ( ( Vallara.TD.Runtime.SalSystem.SalString.LeftX ( sNummer_p, 1L ) == "+" ) ) sNummer_p = "00" + Vallara.TD.Runtime.SalSystem.SalString.MidX ( sNummer_p, 1L, Vallara.TD.Runtime.Flat.Sal.StrLength ( sNummer_p ) - 1L );
			sDigits = "";
			nIndex = 0L;
			// The index starts at 0, matching MidX, which reads one character at a zero-based
			// position.
			while ( ( (nIndex) <= (Vallara.TD.Runtime.Flat.Sal.StrLength ( sNummer_p )) ) )
			{
				// A character is kept only when, as a one-character string, it lies between "0"
				// and "9"; an empty input leaves sDigits empty.
				if ( Vallara.TD.Runtime.SalSystem.CompilerUtil.StrGreaterThanOrEqual ( Vallara.TD.Runtime.SalSystem.SalString.MidX ( sNummer_p, (long)( (decimal) nIndex ), 1L ), "0" ) && Vallara.TD.Runtime.SalSystem.CompilerUtil.StrLessThanOrEqual ( Vallara.TD.Runtime.SalSystem.SalString.MidX ( sNummer_p, (long)( (decimal) nIndex ), 1L ), "9" ) ) sDigits = sDigits + Vallara.TD.Runtime.SalSystem.SalString.MidX ( sNummer_p, (long)( (decimal) nIndex ), 1L );
				nIndex = nIndex + 1L;
			}
			return sDigits;
		}

		/// <summary>
		/// Splits sBuffer at each occurrence of sDelimiter into sToken from index 0 on and returns
		/// the number of tokens written. Example: "a;b;c" with ";" gives "a", "b", "c" and 3. A
		/// leading or doubled delimiter gives an empty token (";a" gives "" and "a"), while a
		/// delimiter at the very end adds no token after it.
		/// </summary>
		public static Vallara.TD.Runtime.SalSystem.SalDecimal ElriliaStrTokenize(string sBuffer, string sDelimiter, ref Vallara.TD.Runtime.SalSystem.SalArray<string> sToken)
		{
			bool bTrue = true;
			Vallara.TD.Runtime.SalSystem.SalDecimal nDelimiterLength, nPos, nTokenCount;
			nDelimiterLength = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
			nPos = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
			nTokenCount = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
			// The delimiter length is needed to skip the whole delimiter, which may be longer than
			// one character.
			nDelimiterLength = Vallara.TD.Runtime.Flat.Sal.StrLength ( sDelimiter );
			// Both tests check for an empty buffer; in that case the array's upper bound is set to
			// 0 and 0 tokens are reported.
			if ( (((sBuffer) == (string.Empty)) == (bTrue) || (string.Equals(sBuffer, "", StringComparison.Ordinal))) )
			{
				Vallara.TD.Runtime.Flat.Sal.ArraySetUpperBound ( sToken, 1L, 0L );
				return 0L;
			}
			else
			{
				// The loop ends either when the buffer has been used up exactly after a delimiter
				// or through the break when no delimiter is left.
				while ( ( (Vallara.TD.Runtime.Flat.Sal.StrLength ( sBuffer )) > 0L ) )
				{
					// Scan returns the zero-based start of the first delimiter, or -1 when there
					// is none.
					nPos = Vallara.TD.Runtime.SalSystem.SalString.Scan ( sBuffer, sDelimiter );
					// No delimiter left: the whole rest is the last token.
					if ( ( (nPos) == (-1L) ) )
					{
						sToken [ (System.Int32) nTokenCount ] = sBuffer;
						nTokenCount = nTokenCount + 1L;
						break;
					}
					// Everything before the delimiter; a delimiter at position 0 gives an empty
					// token.
					sToken [ (System.Int32) nTokenCount ] = Vallara.TD.Runtime.SalSystem.SalString.LeftX ( sBuffer, (long)( (decimal) nPos ) );
					// Keeps what follows the delimiter. Example: "x<>y" with "<>" has the
					// delimiter at 1, so the token is "x" and the rest is RightX of length 4 - (1
					// + 2) = 1, which is "y".
					sBuffer = Vallara.TD.Runtime.SalSystem.SalString.RightX ( sBuffer, (long)(new System.Decimal ( Vallara.TD.Runtime.Flat.Sal.StrLength ( sBuffer )) - (nPos + nDelimiterLength)) );
					nTokenCount = nTokenCount + 1L;
				}
				// Only the empty-buffer path resets the array bound, so on this path entries from
				// an earlier, longer result may remain above the returned count; callers that
				// reuse an array should rely on the count.
				return nTokenCount;
			}
		}

		/// <summary>
		/// Returns the upper bound of the first dimension of a string array, read through the ref
		/// parameter of ArrayGetUpperBound.
		/// </summary>
		public static Vallara.TD.Runtime.SalSystem.SalDecimal SalArrayGetUpperBoundX_String(Vallara.TD.Runtime.SalSystem.SalArray<string> sArray_p)
		{
			Vallara.TD.Runtime.SalSystem.SalDecimal nUpperBound;
			nUpperBound = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
			Vallara.TD.Runtime.Flat.Sal.ArrayGetUpperBound ( sArray_p, 1L, ref nUpperBound );
			return nUpperBound;
		}

		/// <summary>
		/// Same as the string version but for a numeric array.
		/// </summary>
		public static Vallara.TD.Runtime.SalSystem.SalDecimal SalArrayGetUpperBoundX_Number(Vallara.TD.Runtime.SalSystem.SalNumericArray<Vallara.TD.Runtime.SalSystem.SalDecimal> nArray_p)
		{
			Vallara.TD.Runtime.SalSystem.SalDecimal nUpperBound;
			nUpperBound = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
			Vallara.TD.Runtime.Flat.Sal.ArrayGetUpperBound ( nArray_p, 1L, ref nUpperBound );
			return nUpperBound;
		}

		/// <summary>
		/// Converts a date to text through DateToStr; Fehler uses it to stamp each Error.txt entry
		/// with the current time.
		/// </summary>
		public static string SalDateToStrX(Vallara.TD.Runtime.SalSystem.SalDate dDate_p)
		{
			string sDate;
			sDate = string.Empty;
			Vallara.TD.Runtime.Flat.Sal.DateToStr ( dDate_p, ref sDate );
			return sDate;
		}

		/// <summary>
		/// Reduces a column name to letters, digits, underscores, hash and dollar signs before
		/// GetMaxNumber splices it into SQL text, so the result is a single identifier-shaped word.
		/// Example: "AU NR-1" becomes "AUNR1"; null or empty input gives an empty string.
		/// </summary>
		private static string SqlColumnName(string sName_p)
		{
			System.Text.StringBuilder sbName = new System.Text.StringBuilder();
			if ( sName_p != null )
			{
				foreach ( char ch in sName_p )
				{
					// char.IsLetterOrDigit also accepts non-ASCII letters such as umlauts, so
					// those stay in the name.
					if ( char.IsLetterOrDigit ( ch ) || ch == '_' || ch == '#' || ch == '$' ) sbName.Append ( ch );
				}
			}
			return sbName.ToString();
		}

		/// <summary>
		/// Raises the counter in the given column and returns its new value. The UPDATE and the
		/// SELECT run on the same handle with autocommit off, and the commit comes only after the
		/// value has been read, so both steps belong to one transaction. Example: a counter at 41
		/// is set to 42 and 42 is returned.
		/// </summary>
		public static Vallara.TD.Runtime.SalSystem.SalDecimal GetMaxNumber(string sSpalte_p, fcSqlHandle cSql_p)
		{
			MaxNumberContext context;
			context = new MaxNumberContext ( null );
			// The column name is cleaned before it is put into the SQL text below.
			context.sSpalte_p = SqlColumnName ( sSpalte_p );
			context.cSql_p = cSql_p;
			context.nInd_f = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
			context.nMaxNumber_f = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
			// Without a caller handle a new one is created here; unlike SelectInto, this method
			// does not disconnect the handle at the end.
			if ( ( context.cSql_p == null ) ) context.cSql_p = new fcSqlHandle ();
			// Turning autocommit off keeps the update open until the explicit Commit below, so the
			// read and the increment are committed together.
			context.cSql_p.SetAutoCommit ( false );
			( ( Globals ) Vallara.TD.Runtime.Web.GlobalSessionState.Get ).sErrorSql = "UPDATE\tSYSADM.A11NUMKREISE\r\nSET\t" + context.sSpalte_p + " = @IF( " + context.sSpalte_p + ", " + context.sSpalte_p + " + 1, 1 ) ";
			// The UPDATE text stored just above has no WHERE clause; the @IF expression picks
			// between the column plus 1 and the value 1 depending on the column's current value,
			// so a counter that @IF treats as unset starts at 1.
			bool bOk;
			try
			{
				Vallara.TD.Runtime.Database.SqlHandle hSql = context.cSql_p.GetHandle (  );
				Vallara.TD.Runtime.Database.SqlStatement statement = new Vallara.TD.Runtime.Database.SqlStatement ( true );
				statement.SQLStatement = ( ( Globals ) Vallara.TD.Runtime.Web.GlobalSessionState.Get ).sErrorSql;
				// The context object is passed so that the runtime can resolve names in the
				// statement against MaxNumberContext's fields.
				bOk = Vallara.TD.Runtime.Flat.Sql.PrepareAndExecute ( hSql, statement, new Vallara.TD.Runtime.SalSystem.SalContext ( context, null ), true );
			}
			catch (Exception exc)
			{
				// SQL errors from the update go to Fehler with 10077, which throws when the error
				// number is positive; any other exception is passed on unchanged.
				if (exc is Vallara.TD.Runtime.Database.SalSqlException) {
					Fehler ( 10077L );
				} else
				{
					// The original exception is rethrown with its stack trace kept.
					throw;
				}
			}
			( ( Globals ) Vallara.TD.Runtime.Web.GlobalSessionState.Get ).sErrorSql = "SELECT\t" + context.sSpalte_p + "\r\nFROM\tSYSADM.A11NUMKREISE\r\nINTO\t:nMaxNumber_f";
			// The SELECT text stored just above also has no WHERE clause and reads into
			// :nMaxNumber_f, the field of the same name in MaxNumberContext; sErrorSql keeps this
			// text through the fetch and the commit, so Fehler logs it for any of the three steps.
			// Read failures are reported with 10076, distinct from the update's 10077.
			try
			{
				Vallara.TD.Runtime.Database.SqlHandle hSql = context.cSql_p.GetHandle (  );
				Vallara.TD.Runtime.Database.SqlStatement statement = new Vallara.TD.Runtime.Database.SqlStatement ( true );
				statement.SQLStatement = ( ( Globals ) Vallara.TD.Runtime.Web.GlobalSessionState.Get ).sErrorSql;
				bOk = Vallara.TD.Runtime.Flat.Sql.PrepareAndExecute ( hSql, statement, new Vallara.TD.Runtime.SalSystem.SalContext ( context, null ), true );
			}
			catch (Exception exc1)
			{
				if (exc1 is Vallara.TD.Runtime.Database.SalSqlException) {
					Fehler ( 10076L );
				} else
				{
					throw;
				}
			}
			try
			{
				// FetchNext writes the selected value into context.nMaxNumber_f; only the first
				// row is read.
				bOk = Vallara.TD.Runtime.Flat.Sql.FetchNext ( context.cSql_p.GetHandle (  ), ref context.nInd_f, new Vallara.TD.Runtime.SalSystem.SalContext ( context, null ), true );
			}
			catch (Exception exc2)
			{
				if (exc2 is Vallara.TD.Runtime.Database.SalSqlException) {
					// bOk is cleared before Fehler so that, if Fehler returns instead of throwing,
					// the method takes the no-row path below.
					bOk = false;
					Fehler ( 10076L );
				} else
				{
					throw;
				}
			}
			// With no row fetched, 1 is returned at once, before the commit step.
			if ( ( !bOk ) ) return 1L;
			try
			{
				// The commit makes the increment visible to other sessions only after the value
				// has been read on this handle.
				Vallara.TD.Runtime.Flat.Sql.Commit ( context.cSql_p.GetHandle (  ), true );
			}
			catch (Exception exc3)
			{
				if (exc3 is Vallara.TD.Runtime.Database.SalSqlException) {
					Fehler ( 10076L );
				} else
				{
					throw;
				}
			}
			// The value read by the SELECT, which is the counter after this call's increment.
			return context.nMaxNumber_f;
		}

		/// <summary>
		/// Replaces every occurrence of sTextOld_p in sText_p with sTextNew_p by splitting on the
		/// old text and joining the pieces with the new one. Example: "a-b-c" with "-" and "+"
		/// gives "a+b+c"; a leading old text gives a leading empty piece, so "-a" gives "+a".
		/// </summary>
		public static string ElriliaStrSubstitute(string sText_p, string sTextOld_p, string sTextNew_p)
		{
			Vallara.TD.Runtime.SalSystem.SalDecimal nUpperBound, nIndex;
			Vallara.TD.Runtime.SalSystem.SalArray<string> sTokens;
			string sResult;
			nUpperBound = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
			nIndex = default(Vallara.TD.Runtime.SalSystem.SalDecimal);
			// A new array for every call, so no pieces from earlier calls are present when the
			// upper bound is read.
			sTokens = new Vallara.TD.Runtime.SalSystem.SalArray<string> ( new Bounds ( 0, 2147483648L ) );
			sResult = string.Empty;
			// Empty input comes back unchanged without calling the tokenizer.
			if ( ( sText_p == "" ) ) return sText_p;
			// The returned count is not used; the loop below runs from 0 to the array's upper
			// bound instead.
			GlobalDefinitions.ElriliaStrTokenize ( sText_p, sTextOld_p, ref sTokens );
			// The upper bound is the highest index the tokenizer wrote, one less than the number
			// of pieces.
			Vallara.TD.Runtime.Flat.Sal.ArrayGetUpperBound ( sTokens, 1L, ref nUpperBound );
			while ( ( (nIndex) <= (nUpperBound) ) )
			{
				// The new text is put before every piece except the first, so n pieces get n - 1
				// joins.
				if ( ( (nIndex) > (0L) ) ) sResult = sResult + sTextNew_p;
				sResult = sResult + sTokens [ (System.Int32) nIndex ];
				nIndex = nIndex + 1L;
			}
			return sResult;
		}

        /// <summary>
        /// Holds the named values that GetMaxNumber's statements refer to; it is passed in a
        /// SalContext to PrepareAndExecute and FetchNext so that the runtime can resolve those
        /// names. Renaming a field requires changing the matching name in the SQL text.
        /// </summary>
        private class MaxNumberContext : Vallara.TD.Runtime.SalSystem.SalFunctionContext
        {
            /// <summary>
            /// The cleaned column name; it is spliced into the SQL text as text, not bound.
            /// </summary>
            public string sSpalte_p;
            public fcSqlHandle cSql_p;
            /// <summary>
            /// Indicator filled by FetchNext; GetMaxNumber does not read it afterwards.
            /// </summary>
            public Vallara.TD.Runtime.SalSystem.SalDecimal nInd_f;
            /// <summary>
            /// Target of the SELECT's INTO :nMaxNumber_f; GetMaxNumber returns this field after the
            /// commit.
            /// </summary>
            public Vallara.TD.Runtime.SalSystem.SalDecimal nMaxNumber_f;

            /// <summary>
            /// The lookup passed on to the base class; GetMaxNumber passes null.
            /// </summary>
            public MaxNumberContext ( Vallara.TD.Runtime.SalSystem.IVariableLookup pCtx ) : base ( pCtx )
            {}
        }
    }
}
