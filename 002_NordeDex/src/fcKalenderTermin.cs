/*
 * Loads calendar entries from several database sources and builds their display texts. Each
 * Populate method takes its query's restrictions from the session's calendar filter and runs the
 * query on its own fcSqlHandle. For every fetched row it creates a new fcKalenderTermin at index
 * nTermin_rp of the caller's array, initializes it and advances the counter, which goes back to
 * the caller by ref. Calling several Populate methods with the same array and counter therefore
 * appends their results one after another, and Sort can then order the filled range by start time.
 * InitUrlaubFreiKrank, MakeBetreff, MakeZeit and SetKunde write subject, time and address text
 * into the instance fields.
 */
using Vallara.TD.Runtime.Data;
using Vallara.TD.Runtime.Database;
using Vallara.TD.Runtime.Flat;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Reporting;
using Vallara.TD.Runtime.Web;

namespace NordeDex
{
	public partial class fcKalenderTermin : SalFunctionalClass, IfcKalenderTermin, IVarLookupFunClass
	{
		/// <summary>
		/// Set by the constructors: the parameterless one points it at this instance, the other at
		/// the passed root object.
		/// </summary>
		private IfcKalenderTermin cg;
		public SalDecimal nID_i = default(SalDecimal);
		public SalDate dVon_i = default(SalDate);
		public SalDate dBis_i = default(SalDate);
		/// <summary>
		/// Display text for the time span, filled by MakeZeit from dVon_i and dBis_i.
		/// </summary>
		public string sZeit_i = "";
		/// <summary>
		/// Subject text. InitUrlaubFreiKrank sets it. MakeBetreff either replaces it or, for types
		/// 2 to 4, prefixes the existing value.
		/// </summary>
		public string sBetreff_i = "";
		public string sText_i = "";
		public string sMitarbeiter_i = "";
		public SalDecimal nDokTyp_i = default(SalDecimal);
		public SalDecimal nDokNr_i = default(SalDecimal);
		/// <summary>
		/// Entry type. It picks the MakeBetreff format, and InitUrlaubFreiKrank sets it to 5, 6 or
		/// 7 from the subtype.
		/// </summary>
		public SalDecimal nTyp_i = default(SalDecimal);
		public SalDecimal nSubTyp_i = default(SalDecimal);
		public SalDecimal nVorgangID_i = default(SalDecimal);
		public SalDecimal nAdressTyp_i = default(SalDecimal);
		public SalDecimal nAdressID_i = default(SalDecimal);
		public string sMcode_i = "";
		/// <summary>
		/// Address label built by SetKunde from nAdressTyp_i, nAdressID_i and sMcode_i.
		/// </summary>
		public string sAdresse_i = "";
		public fcKalenderTermin()
		{
			cg = this;
		}
		public fcKalenderTermin(IfcKalenderTermin alternateRoot)
		{
			cg = alternateRoot;
		}
		/// <summary>
		/// Returns 1 only when this start is set and the other start is null or strictly earlier;
		/// otherwise it returns 0. A null start here is never later, and equal starts give 0, so
		/// Sort leaves such pairs in place.
		/// </summary>
		public virtual SalDecimal IsLaterThan(fcKalenderTermin cTermin_p)
		{
			SalDecimal nBoolean_f = default(SalDecimal);
			nBoolean_f = 0;
			if ((this.dVon_i != SalDate.Null) &&
				((cTermin_p.dVon_i == SalDate.Null) || (this.dVon_i > cTermin_p.dVon_i)))
			{
				{
					nBoolean_f = 1;
				}
			}
			return nBoolean_f;
		}
		/// <summary>
		/// Stores the id and subtype, then derives the subject and type from the subtype. For
		/// example, subtype 3 with employee code X gives the subject "Urlaub(N) X" and type 5.
		/// </summary>
		public virtual SalDecimal InitUrlaubFreiKrank(SalDecimal nID_p, SalDecimal nSubTyp_p, string sMitarbeiter_p)
		{
			SalDecimal nResult_f = default(SalDecimal);
			nID_i = nID_p;
			nSubTyp_i = nSubTyp_p;
			// Picks the subject prefix by subtype. Any subtype not listed gets the prefix
			// "Undefiniert".
			switch ((int)nSubTyp_i)
			{
				case 4:
				{
					sBetreff_i = "Urlaub " + sMitarbeiter_p;
					break;
				}
				case 3:
				{
					sBetreff_i = "Urlaub(N) " + sMitarbeiter_p;
					break;
				}
				case 2:
				{
					sBetreff_i = "Urlaub(V) " + sMitarbeiter_p;
					break;
				}
				case 10:
				{
					sBetreff_i = "Frei " + sMitarbeiter_p;
					break;
				}
				case 12:
				{
					sBetreff_i = "Frei (N) " + sMitarbeiter_p;
					break;
				}
				case 11:
				{
					sBetreff_i = "Frei (V) " + sMitarbeiter_p;
					break;
				}
				case 9:
				{
					sBetreff_i = "Krank " + sMitarbeiter_p;
					break;
				}
				default:
				{
					sBetreff_i = "Undefiniert " + sMitarbeiter_p;
					break;
				}
			}
			// Groups subtypes into types: 2 to 4 give 5, 10 to 12 give 7, and 9 gives 6. Any other
			// subtype leaves nTyp_i as it was.
			switch ((int)nSubTyp_i)
			{
				case 4:
				case 3:
				case 2:
				{
					nTyp_i = 5;
					break;
				}
				case 10:
				case 12:
				case 11:
				{
					nTyp_i = 7;
					break;
				}
				case 9:
				{
					nTyp_i = 6;
					break;
				}
			}
			// nResult_f is never assigned here, so the caller gets the default SalDecimal.
			return nResult_f;
		}
		/// <summary>
		/// For types 2, 3 and 4, the existing subject gets "Vorgang &lt;id&gt; " put in front of
		/// it, so a second call adds the prefix twice. The document types replace the subject with
		/// a label plus the NSX text of nDokNr_i.
		/// </summary>
		public virtual SalDecimal MakeBetreff()
		{
			SalDecimal nResult_f = default(SalDecimal);
			// The cast to int truncates any fractional part of nTyp_i before the case match.
			switch ((int)nTyp_i)
			{
				case 2:
				case 3:
				{
					sBetreff_i = "Vorgang " + GlobalDefinitions.NSX(nVorgangID_i) + " " + sBetreff_i;
					break;
				}
				case 4:
				{
					sBetreff_i = "Vorgang " + GlobalDefinitions.NSX(nVorgangID_i) + " " + sBetreff_i;
					break;
				}
				case 100:
				{
					sBetreff_i = "Aufmaß AG: " + GlobalDefinitions.NSX(nDokNr_i);
					break;
				}
				case 101:
				{
					sBetreff_i = "Frist AG: " + GlobalDefinitions.NSX(nDokNr_i);
					break;
				}
				case 200:
				{
					sBetreff_i = "Aufmaß AU: " + GlobalDefinitions.NSX(nDokNr_i);
					break;
				}
				case 262:
				{
					sBetreff_i = "Abnahme AU: " + GlobalDefinitions.NSX(nDokNr_i);
					break;
				}
				case 201:
				{
					sBetreff_i = "Beratung AU: " + GlobalDefinitions.NSX(nDokNr_i);
					break;
				}
				case 210:
				{
					sBetreff_i = "Lieferung AU: " + GlobalDefinitions.NSX(nDokNr_i);
					break;
				}
				default:
				{
					{
						// Types 230 to 249 inclusive all read "Fertigung AU". 262 and 210 are
						// matched by their own cases above, and any other unlisted type leaves the
						// subject unchanged.
						if ((nTyp_i >= 230) &&
							(nTyp_i <= 249))
						{
							{
								sBetreff_i = "Fertigung AU: " + GlobalDefinitions.NSX(nDokNr_i);
							}
						}
					}
					break;
				}
			}
			return nResult_f;
		}
		/// <summary>
		/// Only hours and minutes are read, so seconds and the calendar days of start and end do
		/// not appear in the text.
		/// </summary>
		public virtual SalDecimal MakeZeit()
		{
			SalDecimal nResult_f = default(SalDecimal);
			// The entry counts as all-day only when start and end are both exactly 00:00. For
			// example, 08:05 to 17:30 gives "08:05 - 17:30", while 00:00 to 00:15 still gives
			// "00:00 - 00:15".
			if (((SalDate.Hour(dVon_i) == 0) && (SalDate.Minute(dVon_i) == 0)) &&
				((SalDate.Hour(dBis_i) == 0) && (SalDate.Minute(dBis_i) == 0)))
			{
				sZeit_i = "Ganztägig";
			}
			else
			{
				{
					sZeit_i = Format.FormatNumber(SalDate.Hour(dVon_i), "00") + ":" + Format.FormatNumber(SalDate.Minute(dVon_i), "00") + " - " + Format.FormatNumber(SalDate.Hour(dBis_i), "00") + ":" + Format.FormatNumber(SalDate.Minute(dBis_i), "00");
				}
			}
			return nResult_f;
		}
		public virtual SalDecimal PopulateDokument(SalDecimal nDokTyp_p, SalDecimal nDokID_p, SalDate dTagVon_p, SalDate dTagBis_p, ref SalDecimal nTermin_rp, SalArray<fcKalenderTermin> cTermine_rp)
		{
			// The context object holds the parameters and locals under the names the SQL text
			// uses. The :bind and INTO variables are resolved through
			// SalContext(PopulateDokument_ctx), so these must be fields, not plain locals.
			PopulateDokument_SFC PopulateDokument_ctx = new PopulateDokument_SFC(this);
			SalDecimal nResult_f = default(SalDecimal);
			PopulateDokument_ctx.nDokTyp_p = nDokTyp_p;
			PopulateDokument_ctx.nDokID_p = nDokID_p;
			PopulateDokument_ctx.dTagVon_p = dTagVon_p;
			PopulateDokument_ctx.dTagBis_p = dTagBis_p;
			PopulateDokument_ctx.nTermin_rp = nTermin_rp;
			PopulateDokument_ctx.cTermine_rp = cTermine_rp;
			PopulateDokument_ctx.dBis_f = default(SalDate);
			PopulateDokument_ctx.dVon_f = default(SalDate);
			PopulateDokument_ctx.nAdressID_f = default(SalDecimal);
			PopulateDokument_ctx.nAdressTyp_f = default(SalDecimal);
			PopulateDokument_ctx.nDokNr_f = default(SalDecimal);
			PopulateDokument_ctx.nInd_f = default(SalDecimal);
			PopulateDokument_ctx.nTyp_f = default(SalDecimal);
			PopulateDokument_ctx.sDokNr_f = "";
			PopulateDokument_ctx.sMcode_f = "";
			PopulateDokument_ctx.sMitarbeiter_f = "";
			PopulateDokument_ctx.sTableTermin_f = "";
			PopulateDokument_ctx.sTableDokument_f = "";
			PopulateDokument_ctx.sText_f = "";
			PopulateDokument_ctx.sWhere_f = "";
			PopulateDokument_ctx.sWhereMitarbeiter_f = "";
			PopulateDokument_ctx.cSql_f = new fcSqlHandle();
			// Each supported document type sets the number column, the entry table, the document
			// table and the TERMIN_ART list taken from the session filter.
			switch ((int)PopulateDokument_ctx.nDokTyp_p)
			{
				case 6:
				{
					PopulateDokument_ctx.sDokNr_f = "AUFNR";
					PopulateDokument_ctx.sTableTermin_f = "SYSADM.A21AUFTRAGKOPF_TRM";
					PopulateDokument_ctx.sTableDokument_f = "SYSADM.A21AUFTRAGKOPF";
					PopulateDokument_ctx.sWhere_f = ((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().sAuftrag_i;
					break;
				}
				case 11:
				{
					PopulateDokument_ctx.sDokNr_f = "AUFNR";
					PopulateDokument_ctx.sTableTermin_f = "SYSADM.H21AUFTRAGKOPF_TRM";
					PopulateDokument_ctx.sTableDokument_f = "SYSADM.H21AUFTRAGKOPF";
					PopulateDokument_ctx.sWhere_f = ((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().sAuftrag_i;
					break;
				}
				case 5:
				{
					PopulateDokument_ctx.sDokNr_f = "ANGNR";
					PopulateDokument_ctx.sTableTermin_f = "SYSADM.A21ANGKOPF_TRM";
					PopulateDokument_ctx.sTableDokument_f = "SYSADM.A21ANGKOPF";
					PopulateDokument_ctx.sWhere_f = ((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().sAngebot_i;
					break;
				}
				case 9:
				{
					PopulateDokument_ctx.sDokNr_f = "ANGNR";
					PopulateDokument_ctx.sTableTermin_f = "SYSADM.B21ANGKOPF_TRM";
					PopulateDokument_ctx.sTableDokument_f = "SYSADM.B21ANGKOPF";
					PopulateDokument_ctx.sWhere_f = ((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().sBestellanfrage_i;
					break;
				}
				case 10:
				{
					PopulateDokument_ctx.sDokNr_f = "AUFNR";
					PopulateDokument_ctx.sTableTermin_f = "SYSADM.B21AUFTRAGKOPF_TRM";
					PopulateDokument_ctx.sTableDokument_f = "SYSADM.B21AUFTRAGKOPF";
					PopulateDokument_ctx.sWhere_f = ((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().sBestellung_i;
					break;
				}
				case 12:
				{
					PopulateDokument_ctx.sDokNr_f = "AUFNR";
					PopulateDokument_ctx.sTableTermin_f = "SYSADM.H21BESTKOPF_TRM";
					PopulateDokument_ctx.sTableDokument_f = "SYSADM.H21BESTKOPF";
					PopulateDokument_ctx.sWhere_f = ((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().sBestellung_i;
					break;
				}
				default:
				{
					// Unsupported document types return before any query, and the caller's counter
					// stays unchanged.
					return nResult_f;
				}
			}
			// Without a document id, entries are taken from the half-open range: start at or after
			// dTagVon_p and end before dTagBis_p. The range is limited to the filter's TERMIN_ART
			// list when that list is not empty.
			if (PopulateDokument_ctx.nDokID_p == SalDecimal.Null)
			{
				if (PopulateDokument_ctx.sWhere_f == "")
				{
					PopulateDokument_ctx.sWhere_f = @"T.VON >= :dTagVon_p AND
	T.BIS < :dTagBis_p ";
				}
				else
				{
					{
						// The filter string is inserted verbatim inside IN (...), so it must
						// already be a comma-separated SQL value list.
						PopulateDokument_ctx.sWhere_f = @"T.VON >= :dTagVon_p AND
	T.BIS < :dTagBis_p AND
	T.TERMIN_ART IN (" + PopulateDokument_ctx.sWhere_f + ")";
					}
				}
			}
			else
			{
				{
					// With a document id, only that document's entries are selected, and the date
					// range is not used.
					PopulateDokument_ctx.sWhere_f = "T." + PopulateDokument_ctx.sDokNr_f + " = :nDokID_p";
				}
			}
			// The employee condition is appended directly after the WHERE condition, separated
			// only by a space, so it has to be empty or begin with a connective such as AND. The
			// statement then joins entry and document on the number column, sorts by start and
			// then end, and binds its nine columns into the context fields.
			PopulateDokument_ctx.sWhereMitarbeiter_f = ((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().GetSqlWhereDokFrei();
			((Globals)GlobalSessionState.Get).sErrorSql = @"SELECT	T." + PopulateDokument_ctx.sDokNr_f + @", T.VON, T.BIS, T.TEXT, T.TERMIN_ART, T.WER,
	D.KZ_ADRESSTYP, D.KNR, D.KUNDEN_MC
FROM	" + PopulateDokument_ctx.sTableTermin_f + @" T
JOIN	" + PopulateDokument_ctx.sTableDokument_f + " D ON D." + PopulateDokument_ctx.sDokNr_f + " = T." + PopulateDokument_ctx.sDokNr_f + @"
WHERE	" + PopulateDokument_ctx.sWhere_f + " " + PopulateDokument_ctx.sWhereMitarbeiter_f + @"
ORDER BY 2,3
INTO	:nDokNr_f, :dVon_f, :dBis_f, :sText_f, :nTyp_f, :sMitarbeiter_f,
	:nAdressTyp_f, :nAdressID_f, :sMcode_f ";
			// The statement text is first kept in the session's sErrorSql. An execution error is
			// reported through Fehler(10054), and control still goes on into the fetch loop.
			try
			{
				SqlStatement cStatement_f = new SqlStatement(true);
				cStatement_f.SQLStatement = ((Globals)GlobalSessionState.Get).sErrorSql;
				Sql.PrepareAndExecute(PopulateDokument_ctx.cSql_f.GetHandle(), cStatement_f, new SalContext(PopulateDokument_ctx), true);
			}
			catch (SalSqlException Database_Exception)
			{
				{
					GlobalDefinitions.Fehler(10054);
				}
			}
			while (true)
			{
				bool bFetch_f;
				try
				{
					// A failing fetch is reported with the same code and ends the loop like a
					// normal end of rows.
					bFetch_f = Sql.FetchNext(PopulateDokument_ctx.cSql_f.GetHandle(), ref PopulateDokument_ctx.nInd_f, new SalContext(PopulateDokument_ctx), true);
				}
				catch (SalSqlException Database_Exception)
				{
					{
						bFetch_f = false;
						GlobalDefinitions.Fehler(10054);
					}
				}
				if (!bFetch_f)
				{
					break;
				}
				// The entry is written at the caller's running index, so the array must have room
				// beyond the entries added by earlier calls.
				PopulateDokument_ctx.cTermine_rp[(int)PopulateDokument_ctx.nTermin_rp] = new fcKalenderTermin();
				// The new entry gets the row's entry type, the document type passed in and the
				// document number, before the customer data is attached through SetKunde.
				PopulateDokument_ctx.cTermine_rp[(int)PopulateDokument_ctx.nTermin_rp].InitDokument(PopulateDokument_ctx.nTyp_f, PopulateDokument_ctx.nDokTyp_p, PopulateDokument_ctx.nDokNr_f,
							PopulateDokument_ctx.dVon_f, PopulateDokument_ctx.dBis_f, PopulateDokument_ctx.sText_f, PopulateDokument_ctx.sMitarbeiter_f);
				PopulateDokument_ctx.cTermine_rp[(int)PopulateDokument_ctx.nTermin_rp].SetKunde(PopulateDokument_ctx.nAdressTyp_f, PopulateDokument_ctx.nAdressID_f, PopulateDokument_ctx.sMcode_f);
				PopulateDokument_ctx.nTermin_rp = PopulateDokument_ctx.nTermin_rp + 1;
			}
			// The handle is disconnected only after the loop ends, including when the loop ends
			// because of an error.
			PopulateDokument_ctx.cSql_f.Disconnect();
			// Writes the advanced counter back to the caller. For example, passing 5 with 3 rows
			// returns 8, filling indices 5 to 7.
			nTermin_rp = PopulateDokument_ctx.nTermin_rp;
			return nResult_f;
		}
		/// <summary>
		/// Loads free-standing entries from K11TERMINE in the half-open range dTagVon_p to
		/// dTagBis_p. This only happens when the filter allows all types or free entries; otherwise
		/// the counter returns unchanged.
		/// </summary>
		public virtual SalDecimal PopulateFrei(SalDate dTagVon_p, SalDate dTagBis_p, ref SalDecimal nTermin_rp, SalArray<fcKalenderTermin> cTermine_rp)
		{
			PopulateFrei_SFC PopulateFrei_ctx = new PopulateFrei_SFC(this);
			SalDecimal nResult_f = default(SalDecimal);
			nResult_f = 0;
			PopulateFrei_ctx.dTagVon_p = dTagVon_p;
			PopulateFrei_ctx.dTagBis_p = dTagBis_p;
			PopulateFrei_ctx.nTermin_rp = nTermin_rp;
			PopulateFrei_ctx.cTermine_rp = cTermine_rp;
			PopulateFrei_ctx.nID_f = default(SalDecimal);
			PopulateFrei_ctx.sBetreff_f = "";
			PopulateFrei_ctx.sText_f = "";
			PopulateFrei_ctx.cSql_f = new fcSqlHandle();
			PopulateFrei_ctx.nInd_f = default(SalDecimal);
			PopulateFrei_ctx.dVon_f = default(SalDate);
			PopulateFrei_ctx.dBis_f = default(SalDate);
			PopulateFrei_ctx.sMitarbeiter_f = "";
			if (((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().bAlleTemintypen_i ||
				((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().bFrei_i)
			{
				{
					// The employee condition is spliced in after the date condition and must begin
					// with a connective or be empty. Rows are ordered by start and then end.
					PopulateFrei_ctx.sMitarbeiter_f = ((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().GetSqlWhereDokFrei();
					((Globals)GlobalSessionState.Get).sErrorSql = @"SELECT	ID, VON, BIS, BETREFF, TEXT, WER
FROM	SYSADM.K11TERMINE
WHERE	VON >= :dTagVon_p AND
	BIS < :dTagBis_p " + PopulateFrei_ctx.sMitarbeiter_f + @"
ORDER BY 2,3
INTO	:nID_f, :dVon_f, :dBis_f, :sBetreff_f, :sText_f, :sMitarbeiter_f ";
					try
					{
						SqlStatement cStatement_f = new SqlStatement(true);
						cStatement_f.SQLStatement = ((Globals)GlobalSessionState.Get).sErrorSql;
						Sql.PrepareAndExecute(PopulateFrei_ctx.cSql_f.GetHandle(), cStatement_f, new SalContext(PopulateFrei_ctx), true);
					}
					catch (SalSqlException Database_Exception)
					{
						{
							// An execution error is reported through Fehler(10057), and the fetch
							// loop still runs.
							GlobalDefinitions.Fehler(10057);
						}
					}
					while (true)
					{
						bool bFetch_f;
						try
						{
							bFetch_f = Sql.FetchNext(PopulateFrei_ctx.cSql_f.GetHandle(), ref PopulateFrei_ctx.nInd_f, new SalContext(PopulateFrei_ctx), true);
						}
						catch (SalSqlException Database_Exception)
						{
							{
								bFetch_f = false;
								GlobalDefinitions.Fehler(10057);
							}
						}
						if (!bFetch_f)
						{
							break;
						}
						PopulateFrei_ctx.cTermine_rp[(int)PopulateFrei_ctx.nTermin_rp] = new fcKalenderTermin();
						// Each row becomes an entry through InitTermin, which gets the row's id,
						// start, end, subject, text and employee plus the constants 1 and -1.
						PopulateFrei_ctx.cTermine_rp[(int)PopulateFrei_ctx.nTermin_rp].InitTermin(PopulateFrei_ctx.nID_f, 1, -1, PopulateFrei_ctx.dVon_f, PopulateFrei_ctx.dBis_f, PopulateFrei_ctx.sBetreff_f, PopulateFrei_ctx.sText_f,
								PopulateFrei_ctx.sMitarbeiter_f);
						PopulateFrei_ctx.nTermin_rp = PopulateFrei_ctx.nTermin_rp + 1;
					}
					PopulateFrei_ctx.cSql_f.Disconnect();
				}
			}
			// The counter is written back even when the filter skipped the query.
			nTermin_rp = PopulateFrei_ctx.nTermin_rp;
			return nResult_f;
		}
		/// <summary>
		/// Loads vacation, free and sick records whose DATUM_START equals dTag_p exactly. A record
		/// that starts on an earlier day is therefore not returned for later days.
		/// </summary>
		public virtual SalDecimal PopulateUKF(SalDate dTag_p, ref SalDecimal nTermin_rp, SalArray<fcKalenderTermin> cTermine_rp)
		{
			PopulateUKF_SFC PopulateUKF_ctx = new PopulateUKF_SFC(this);
			SalDecimal nResult_f = default(SalDecimal);
			nResult_f = 0;
			PopulateUKF_ctx.dTag_p = dTag_p;
			PopulateUKF_ctx.nTermin_rp = nTermin_rp;
			PopulateUKF_ctx.cTermine_rp = cTermine_rp;
			PopulateUKF_ctx.nID_f = default(SalDecimal);
			PopulateUKF_ctx.nInd_f = default(SalDecimal);
			PopulateUKF_ctx.nSubTyp_f = default(SalDecimal);
			PopulateUKF_ctx.nTermin_f = default(SalDecimal);
			PopulateUKF_ctx.sMitarbeiter_f = "";
			PopulateUKF_ctx.sWhere_f = "";
			PopulateUKF_ctx.cFilter_f = new fcKalenderFilter();
			PopulateUKF_ctx.cSql_f = new fcSqlHandle();
			// The filter created just above is replaced by the session's filter, and the null
			// check below guards that value.
			PopulateUKF_ctx.cFilter_f = ((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter();
			// Without a filter, only a debug message is logged and nothing is loaded.
			if ((object)PopulateUKF_ctx.cFilter_f == null)
			{
				((Globals)GlobalSessionState.Get).cSystem_g.ProtokolDebug("Es wurde kein Filter für den Mitarbeiter " + ((Globals)GlobalSessionState.Get).cSystem_g.sSqlBearbeiter_i + " eingestellt", true);
				nResult_f = 0;
			}
			else if (!((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().bAlleTemintypen_i &&
				(((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().sUKF_i == ""))
			{
				((Globals)GlobalSessionState.Get).cSystem_g.ProtokolDebug("Im ausgewählten Filter sind Urlaub, Krankheit und Freistellung nicht eingestellt", true);
				nResult_f = 0;
			}
			else
			{
				// The KZ_URLAUB restriction is added only for a non-empty list. With all types
				// allowed and an empty list, every subtype of that day is loaded.
				if (((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().sUKF_i != "")
				{
					PopulateUKF_ctx.sWhere_f = " AND" + @"
	U.KZ_URLAUB IN (" + ((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().sUKF_i + ")";
				}
				// The employee condition from GetSqlWhereUKF follows the subtype condition with no
				// separator added, so it must start with its own leading space and connective.
				PopulateUKF_ctx.sMitarbeiter_f = ((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().GetSqlWhereUKF();
				((Globals)GlobalSessionState.Get).sErrorSql = @"SELECT	U.ID, U.KZ_URLAUB, M.MCODE
FROM	SYSADM.K11URLAUB U
JOIN	SYSADM.S11FIRMA_MITARB M ON M.ID = U.MITARBEITER_ID
WHERE	U.DATUM_START = :dTag_p " + PopulateUKF_ctx.sWhere_f + PopulateUKF_ctx.sMitarbeiter_f + @"
ORDER BY 1
INTO	:nID_f, :nSubTyp_f, :sMitarbeiter_f ";
				try
				{
					SqlStatement cStatement_f = new SqlStatement(true);
					cStatement_f.SQLStatement = ((Globals)GlobalSessionState.Get).sErrorSql;
					Sql.PrepareAndExecute(PopulateUKF_ctx.cSql_f.GetHandle(), cStatement_f, new SalContext(PopulateUKF_ctx), true);
				}
				catch (SalSqlException Database_Exception)
				{
					{
						// An execution error is reported through Fehler(10052), and control still
						// reaches the fetch loop.
						GlobalDefinitions.Fehler(10052);
					}
				}
				while (true)
				{
					bool bFetch_f;
					try
					{
						bFetch_f = Sql.FetchNext(PopulateUKF_ctx.cSql_f.GetHandle(), ref PopulateUKF_ctx.nInd_f, new SalContext(PopulateUKF_ctx), true);
					}
					catch (SalSqlException Database_Exception)
					{
						{
							bFetch_f = false;
							GlobalDefinitions.Fehler(10052);
						}
					}
					if (!bFetch_f)
					{
						break;
					}
					PopulateUKF_ctx.cTermine_rp[(int)PopulateUKF_ctx.nTermin_rp] = new fcKalenderTermin();
					// InitUrlaubFreiKrank derives the subject and type from the fetched subtype
					// and employee code.
					PopulateUKF_ctx.cTermine_rp[(int)PopulateUKF_ctx.nTermin_rp].InitUrlaubFreiKrank(PopulateUKF_ctx.nID_f, PopulateUKF_ctx.nSubTyp_f, PopulateUKF_ctx.sMitarbeiter_f);
					PopulateUKF_ctx.nTermin_rp = PopulateUKF_ctx.nTermin_rp + 1;
					// nTermin_f counts only this call's rows for the log message, while nTermin_rp
					// keeps counting from the caller's value. For example, caller value 10 with 3
					// rows fills indices 10 to 12, returns 13 and logs 3.
					PopulateUKF_ctx.nTermin_f = PopulateUKF_ctx.nTermin_f + 1;
				}
				((Globals)GlobalSessionState.Get).cSystem_g.ProtokolDebug(GlobalDefinitions.NSX(PopulateUKF_ctx.nTermin_f) + " Termine für Urlaub, Krankheit und Freistellung geladen", true);
				PopulateUKF_ctx.cSql_f.Disconnect();
			}
			nTermin_rp = PopulateUKF_ctx.nTermin_rp;
			return nResult_f;
		}
		public virtual SalDecimal PopulateVorgang(SalDecimal nTyp_p, SalDate dTagVon_p, SalDate dTagBis_p, ref SalDecimal nTermin_rp, SalArray<fcKalenderTermin> cTermine_rp)
		{
			PopulateVorgang_SFC PopulateVorgang_ctx = new PopulateVorgang_SFC(this);
			SalDecimal nResult_f = default(SalDecimal);
			nResult_f = 0;
			PopulateVorgang_ctx.nTyp_p = nTyp_p;
			PopulateVorgang_ctx.dTagVon_p = dTagVon_p;
			PopulateVorgang_ctx.dTagBis_p = dTagBis_p;
			PopulateVorgang_ctx.nTermin_rp = nTermin_rp;
			PopulateVorgang_ctx.cTermine_rp = cTermine_rp;
			PopulateVorgang_ctx.dBis_f = default(SalDate);
			PopulateVorgang_ctx.dTag_f = default(SalDate);
			PopulateVorgang_ctx.dVon_f = default(SalDate);
			PopulateVorgang_ctx.nAdressID_f = default(SalDecimal);
			PopulateVorgang_ctx.nAdressTyp_f = default(SalDecimal);
			PopulateVorgang_ctx.nID_f = default(SalDecimal);
			PopulateVorgang_ctx.nInd_f = default(SalDecimal);
			PopulateVorgang_ctx.nMitarbeiter_f = default(SalDecimal);
			PopulateVorgang_ctx.nMitarbeiterMax_f = default(SalDecimal);
			PopulateVorgang_ctx.nVorgangID_f = default(SalDecimal);
			PopulateVorgang_ctx.sBetreff_f = "";
			PopulateVorgang_ctx.sMcode_f = "";
			PopulateVorgang_ctx.sMitarbeiter_f = "";
			PopulateVorgang_ctx.sTableAdresse_f = "";
			PopulateVorgang_ctx.sTableTermin_f = "";
			PopulateVorgang_ctx.sTableVorgang_f = "";
			PopulateVorgang_ctx.cSql_f = new fcSqlHandle();
			// Type 2 reads customer tables, 3 supplier tables and 4 partner tables. Each type is
			// skipped unless the filter allows all types or that type's own flag is set.
			switch ((int)PopulateVorgang_ctx.nTyp_p)
			{
				case 2:
				{
					if (!((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().bAlleTemintypen_i &&
						!((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().bVorgangKunde_i)
					{
						{
							return nResult_f;
						}
					}
					PopulateVorgang_ctx.sTableTermin_f = "SYSADM.S42KUNDEN_VOR_TER";
					PopulateVorgang_ctx.sTableVorgang_f = "SYSADM.S42KUNDEN_VOR";
					PopulateVorgang_ctx.sTableAdresse_f = "SYSADM.S42KUNDEN";
					// The address type set here, 1, 2 or 3, matches the Kunde, Lieferant and
					// Partner labels in SetKunde.
					PopulateVorgang_ctx.nAdressTyp_f = 1;
					break;
				}
				case 3:
				{
					if (!((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().bAlleTemintypen_i &&
						!((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().bVorgangLieferant_i)
					{
						{
							return nResult_f;
						}
					}
					PopulateVorgang_ctx.sTableTermin_f = "SYSADM.S43LIEFER_VOR_TER";
					PopulateVorgang_ctx.sTableVorgang_f = "SYSADM.S43LIEFER_VOR";
					PopulateVorgang_ctx.sTableAdresse_f = "SYSADM.S43LIEFER";
					PopulateVorgang_ctx.nAdressTyp_f = 2;
					break;
				}
				case 4:
				{
					if (!((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().bAlleTemintypen_i &&
						!((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().bVorgangPartner_i)
					{
						{
							return nResult_f;
						}
					}
					PopulateVorgang_ctx.sTableTermin_f = "SYSADM.S43PARTNER_VOR_TER";
					PopulateVorgang_ctx.sTableVorgang_f = "SYSADM.S43PARTNER_VOR";
					PopulateVorgang_ctx.sTableAdresse_f = "SYSADM.S43PARTNER";
					PopulateVorgang_ctx.nAdressTyp_f = 3;
					break;
				}
				// Any other type returns without a query, leaving the counter unchanged.
				default:
				{
					return nResult_f;
				}
			}
			((Globals)GlobalSessionState.Get).sErrorSql = @"SELECT	T.ID, T.VORGANG, T.TERMIN, T.ZEIT, T.ZEIT_ENDE, V.BETREFF, T.BEARBEITER,
	A.IDENT, A.MCODE
FROM	" + PopulateVorgang_ctx.sTableTermin_f + @" T
JOIN	" + PopulateVorgang_ctx.sTableVorgang_f + " V ON V.IDENT = T.VORGANG" + @"
JOIN	" + PopulateVorgang_ctx.sTableAdresse_f + @" A ON A.IDENT = V.PNR
WHERE	T.TERMIN >= :dTagVon_p AND
	T.TERMIN < :dTagBis_p AND
	T.ZEIT IS NOT NULL AND
	T.ZEIT_ENDE IS NOT NULL AND
	T.TYP = 1
ORDER BY 3,4
INTO	:nID_f, :nVorgangID_f, :dTag_f, :dVon_f, :dBis_f, :sBetreff_f, :sMitarbeiter_f,
	:nAdressID_f, :sMcode_f ";
			// The statement above keeps only TYP 1 entries that have both ZEIT and ZEIT_ENDE set
			// and whose TERMIN day lies in the half-open range. Rows are sorted by day and start
			// time, and execution errors are reported as 10059.
			try
			{
				SqlStatement cStatement_f = new SqlStatement(true);
				cStatement_f.SQLStatement = ((Globals)GlobalSessionState.Get).sErrorSql;
				Sql.PrepareAndExecute(PopulateVorgang_ctx.cSql_f.GetHandle(), cStatement_f, new SalContext(PopulateVorgang_ctx), true);
			}
			catch (SalSqlException Database_Exception)
			{
				{
					GlobalDefinitions.Fehler(10059);
				}
			}
			while (true)
			{
				bool bFetch_f;
				try
				{
					// A failing fetch reports 10059 and ends the loop.
					bFetch_f = Sql.FetchNext(PopulateVorgang_ctx.cSql_f.GetHandle(), ref PopulateVorgang_ctx.nInd_f, new SalContext(PopulateVorgang_ctx), true);
				}
				catch (SalSqlException Database_Exception)
				{
					{
						bFetch_f = false;
						GlobalDefinitions.Fehler(10059);
					}
				}
				if (!bFetch_f)
				{
					break;
				}
				// Aussortieren in Abhängigkeit von Mitarbeiter im "gefilterten" Bereich
				if (((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().MitarbeiterInFilter(ref PopulateVorgang_ctx.sMitarbeiter_f))
				{
					// Rows are filtered by employee here in memory rather than in SQL;
					// MitarbeiterInFilter gets the employee string by ref. The start becomes the
					// TERMIN day plus fractional days from ZEIT. For example, 14:30 adds 14/24 +
					// 30/1440 = 0.6041666 days, giving 14:30 on that day, and seconds are dropped.
					PopulateVorgang_ctx.dVon_f = PopulateVorgang_ctx.dTag_f + SalDate.Hour(PopulateVorgang_ctx.dVon_f) / 24m + SalDate.Minute(PopulateVorgang_ctx.dVon_f) / 1440m;
					PopulateVorgang_ctx.dBis_f = PopulateVorgang_ctx.dTag_f + SalDate.Hour(PopulateVorgang_ctx.dBis_f) / 24m + SalDate.Minute(PopulateVorgang_ctx.dBis_f) / 1440m;
					// Rows rejected by the employee filter create no entry and do not advance the
					// counter.
					PopulateVorgang_ctx.cTermine_rp[(int)PopulateVorgang_ctx.nTermin_rp] = new fcKalenderTermin();
					PopulateVorgang_ctx.cTermine_rp[(int)PopulateVorgang_ctx.nTermin_rp].InitVorgang(PopulateVorgang_ctx.nID_f, PopulateVorgang_ctx.nTyp_p, PopulateVorgang_ctx.nVorgangID_f,
							PopulateVorgang_ctx.dVon_f, PopulateVorgang_ctx.dBis_f, PopulateVorgang_ctx.sBetreff_f, PopulateVorgang_ctx.sMitarbeiter_f);
					// The address type comes from the switch above, and the id and short code come
					// from the address table joined through V.PNR.
					PopulateVorgang_ctx.cTermine_rp[(int)PopulateVorgang_ctx.nTermin_rp].SetKunde(PopulateVorgang_ctx.nAdressTyp_f, PopulateVorgang_ctx.nAdressID_f, PopulateVorgang_ctx.sMcode_f);
					PopulateVorgang_ctx.nTermin_rp = PopulateVorgang_ctx.nTermin_rp + 1;
				}
			}
			PopulateVorgang_ctx.cSql_f.Disconnect();
			nTermin_rp = PopulateVorgang_ctx.nTermin_rp;
			return nResult_f;
		}
		/// <summary>
		/// Stores the address data and builds the label from type, NSX text of the id and short
		/// code. For example, type 2 gives "Lieferant " + NSX(id) + " " + code. Types other than 1
		/// to 3 leave sAdresse_i unchanged.
		/// </summary>
		public virtual SalDecimal SetKunde(SalDecimal nAdressTyp_p, SalDecimal nAdressID_p, string sMcode_p)
		{
			SalDecimal nResult_f = default(SalDecimal);
			nAdressTyp_i = nAdressTyp_p;
			nAdressID_i = nAdressID_p;
			sMcode_i = sMcode_p;
			switch ((int)nAdressTyp_i)
			{
				case 1:
				{
					sAdresse_i = "Kunde " + GlobalDefinitions.NSX(nAdressID_i) + " " + sMcode_i;
					break;
				}
				case 2:
				{
					sAdresse_i = "Lieferant " + GlobalDefinitions.NSX(nAdressID_i) + " " + sMcode_i;
					break;
				}
				case 3:
				{
					sAdresse_i = "Partner " + GlobalDefinitions.NSX(nAdressID_i) + " " + sMcode_i;
					break;
				}
			}
			return nResult_f;
		}
		/// <summary>
		/// Bubble sort over indices 0 to nTermin_rp - 1 using IsLaterThan, so entries with equal
		/// starts keep their order. With 0 or 1 entries nLetzt_f is at most 0 and no pass runs.
		/// </summary>
		public virtual SalDecimal Sort(ref SalDecimal nTermin_rp, SalArray<fcKalenderTermin> cTermine_rp)
		{
			SalDecimal nResult_f = default(SalDecimal);
			SalDecimal nInd_f = default(SalDecimal);
			SalDecimal nLetzt_f = default(SalDecimal);
			SalDecimal nDummy_f = default(SalDecimal);
			SalDecimal nTemp_f = default(SalDecimal);
			// This initial instance only serves as the swap slot and is replaced on the first
			// swap.
			fcKalenderTermin cTemp_f = new fcKalenderTermin();
			nDummy_f = 0;
			nLetzt_f = nTermin_rp - 1;
			while (nLetzt_f > 0)
			{
				{
					nInd_f = nDummy_f;
					nTemp_f = 0;
					// Each pass starts at nDummy_f and stops before nLetzt_f, so it compares index
					// nInd_f with nInd_f + 1 only inside the unsorted part.
					while (nInd_f < nLetzt_f)
					{
						{
							// An entry with a null start at the current index is not compared.
							// nDummy_f grows by one for each one met, and the next pass starts at
							// that higher index.
							if (cTermine_rp[(int)nInd_f].dVon_i == SalDate.Null)
							{
								nDummy_f = nDummy_f + 1;
							}
							else
							{
								// Because IsLaterThan counts a null start on the right as earlier,
								// a dated entry followed by a null-start entry is swapped, moving
								// null-start entries toward the front.
								if (cTermine_rp[(int)nInd_f].IsLaterThan(cTermine_rp[(int)nInd_f + 1]) != 0)
								{
									{
										cTemp_f = cTermine_rp[(int)nInd_f];
										cTermine_rp[(int)nInd_f] = cTermine_rp[(int)nInd_f + 1];
										cTermine_rp[(int)nInd_f + 1] = cTemp_f;
										// Remembers the last swap position. Everything after it is
										// already in order, so the next pass can stop there.
										nTemp_f = nInd_f;
									}
								}
							}
						}
						nInd_f = nInd_f + 1;
					}
					// No swap in a pass leaves nTemp_f at 0 and ends the sort. For example, starts
					// 3,1,2 become 1,2,3 after one pass with last swap at 1, and a second pass
					// with no swaps ends the sort.
					nLetzt_f = nTemp_f;
				}
			}
			return nResult_f;
		}
		/// <summary>
		/// Holds PopulateDokument's parameters and locals. The SQL text names :nDokID_p,
		/// :dTagVon_p, :dTagBis_p and the INTO targets after these fields, so renaming a field
		/// means changing the statement text too.
		/// </summary>
		private class PopulateDokument_SFC : SalFunctionContext
		{
			public SalDecimal nDokTyp_p;
			public SalDecimal nDokID_p;
			public SalDate dTagVon_p;
			public SalDate dTagBis_p;
			/// <summary>
			/// Working copy of the caller's counter. PopulateDokument copies it back to its ref
			/// parameter at the end.
			/// </summary>
			public SalDecimal nTermin_rp;
			public SalArray<fcKalenderTermin> cTermine_rp;
			public SalDate dBis_f;
			public SalDate dVon_f;
			public SalDecimal nAdressID_f;
			public SalDecimal nAdressTyp_f;
			public SalDecimal nDokNr_f;
			public SalDecimal nInd_f;
			public SalDecimal nTyp_f;
			public string sDokNr_f;
			public string sMcode_f;
			public string sMitarbeiter_f;
			public string sTableTermin_f;
			public string sTableDokument_f;
			public string sText_f;
			public string sWhere_f;
			public string sWhereMitarbeiter_f;
			public fcSqlHandle cSql_f;
			public PopulateDokument_SFC(IVariableLookup pCtx) : base(pCtx)
			{
			}
		}
		/// <summary>
		/// Holds PopulateFrei's values under the names its statement binds, :dTagVon_p and
		/// :dTagBis_p, and its INTO targets.
		/// </summary>
		private class PopulateFrei_SFC : SalFunctionContext
		{
			public SalDate dTagVon_p;
			public SalDate dTagBis_p;
			public SalDecimal nTermin_rp;
			public SalArray<fcKalenderTermin> cTermine_rp;
			public SalDecimal nID_f;
			public string sBetreff_f;
			public string sText_f;
			public fcSqlHandle cSql_f;
			public SalDecimal nInd_f;
			public SalDate dVon_f;
			public SalDate dBis_f;
			public string sMitarbeiter_f;
			public PopulateFrei_SFC(IVariableLookup pCtx) : base(pCtx)
			{
			}
		}
		/// <summary>
		/// Holds PopulateUKF's values. dTag_p is bound in the WHERE clause, and nID_f, nSubTyp_f
		/// and sMitarbeiter_f are the INTO targets.
		/// </summary>
		private class PopulateUKF_SFC : SalFunctionContext
		{
			public SalDate dTag_p;
			public SalDecimal nTermin_rp;
			public SalArray<fcKalenderTermin> cTermine_rp;
			public SalDecimal nID_f;
			public SalDecimal nInd_f;
			public SalDecimal nSubTyp_f;
			public SalDecimal nTermin_f;
			public string sMitarbeiter_f;
			public string sWhere_f;
			public fcKalenderFilter cFilter_f;
			public fcSqlHandle cSql_f;
			public PopulateUKF_SFC(IVariableLookup pCtx) : base(pCtx)
			{
			}
		}
		/// <summary>
		/// Holds PopulateVorgang's values. dTag_f receives the TERMIN day, and dVon_f and dBis_f
		/// receive the times that are then combined with that day.
		/// </summary>
		private class PopulateVorgang_SFC : SalFunctionContext
		{
			public SalDecimal nTyp_p;
			public SalDate dTagVon_p;
			public SalDate dTagBis_p;
			public SalDecimal nTermin_rp;
			public SalArray<fcKalenderTermin> cTermine_rp;
			public SalDate dBis_f;
			public SalDate dTag_f;
			public SalDate dVon_f;
			public SalDecimal nAdressID_f;
			public SalDecimal nAdressTyp_f;
			public SalDecimal nID_f;
			public SalDecimal nInd_f;
			public SalDecimal nMitarbeiter_f;
			public SalDecimal nMitarbeiterMax_f;
			public SalDecimal nVorgangID_f;
			public string sBetreff_f;
			public string sMcode_f;
			public string sMitarbeiter_f;
			public string sTableAdresse_f;
			public string sTableTermin_f;
			public string sTableVorgang_f;
			public fcSqlHandle cSql_f;
			public PopulateVorgang_SFC(IVariableLookup pCtx) : base(pCtx)
			{
			}
		}
	}
}
