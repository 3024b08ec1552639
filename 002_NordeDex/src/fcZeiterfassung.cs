/*
 * Reads and writes time bookings in SYSADM.S11FIRMA_MZEITERF_VG, one row per activity with its
 * date and start time. Save inserts a booking for the session user, stamped with the database's
 * current date and time, and then Überrechnen recomputes DAUER for that day's bookings. GetZeiten
 * loads a day's bookings into an array, running MakeComplete on each row. GetLast reads the type
 * of today's newest booking. SQL errors are reported through GlobalDefinitions.Fehler rather than
 * thrown.
 */
using Vallara.TD.Runtime;
using Vallara.TD.Runtime.Data;
using Vallara.TD.Runtime.SalSystem;  
using Vallara.TD.Runtime.SalSystem.Video;  
using Vallara.TD.Runtime.Web;
using Vallara.TD.Runtime.Wpf;
using Vallara.TD.Runtime.Wpf.Mail;
using Vallara.TD.Runtime.Database;
using Vallara.TD.Reporting;


namespace NordeDex {
	public class fcZeiterfassung : SalFunctionalClass, IfcZeiterfassung{
		/// <summary>The bookings of the employee nBearbeiter_i on the day dDatum_i, in the order they started; returns their number.</summary>
		public virtual SalDecimal GetZeiten(SalArray<fcZeiterfassung> cZeiten_p) {
			// The locals object supplies cZeiten_p and nCount_f, which the INTO list from
			// GetIntoLocalArray indexes by name.
			ZeitenLocals cLocals_f = new ZeitenLocals(this);
			cLocals_f.cZeiten_p = cZeiten_p;
			cLocals_f.nCount_f = 0;
			cLocals_f.cSql_f = new fcSqlHandle();
			// The LEFT OUTER JOIN keeps bookings whose TYP has no row in the type table; for
			// those, A.BEZ is null. The callback runs once per fetched row and completes it before
			// nCount_f moves on, so the return value equals the number of rows filled from index
			// 0.
			GlobalDefinitions.SelectInto(cLocals_f.cSql_f, "SELECT\t" + GetFrom() + "\r\nFROM\tSYSADM.S11FIRMA_MZEITERF_VG Z\r\nLEFT OUTER JOIN SYSADM.S11FIRMA_MZEITERF_ART A ON A.ID = Z.TYP\r\nWHERE\tZ.DATUM = :dDatum_i AND Z.BEARBEITER_ID = :nBearbeiter_i\r\nORDER BY Z.START, Z.ID\r\nINTO\t" + GetIntoLocalArray(), cLocals_f, 10070, 0, () => {
				cZeiten_p[(int)cLocals_f.nCount_f].MakeComplete();
				cLocals_f.nCount_f = cLocals_f.nCount_f + 1;
			});
			return cLocals_f.nCount_f;
		}
		/// <summary>
		/// Books this activity (type, text, document) for the user now; the durations of the
		/// day's bookings are computed again. Returns 0, or -1 when it was not stored.
		/// </summary>
		public virtual SalDecimal Save() {
			TypLocals cLocals_f = new TypLocals(this);
			cLocals_f.cSql_f = new fcSqlHandle();
			cLocals_f.cSql_f.SetAutoCommit(true);
			// The booking always goes to the session user, whatever nBearbeiter_i held before.
			nBearbeiter_i = GlobalSessionState.Get.Glb().cSystem_g.nSqlBearbeiterID_i;
			// The next ID is the largest existing one plus 1: 41 gives 42, and an empty table
			// gives NULL, read as 0, so 1. Today's date goes into dDatum_i, which Überrechnen uses
			// afterwards.
			GlobalDefinitions.SelectInto(cLocals_f.cSql_f, "SELECT\t@NULLVALUE(MAX(ID), 0) + 1, SYSDATE\r\nFROM\tSYSADM.S11FIRMA_MZEITERF_VG\r\nINTO\t:nID_i, :dDatum_i", cLocals_f, 10071, 1);
			// START comes from the database's SYSTIME at insert time. TYP, DOK_TYP, DOK_ID and WAS
			// come from this instance's fields as they currently stand.
			GlobalSessionState.Get.Glb().sErrorSql = "INSERT INTO SYSADM.S11FIRMA_MZEITERF_VG ( ID, BEARBEITER_ID, TYP, DOK_TYP, DOK_ID, DATUM, START, WAS )\r\nVALUES\t( :nID_i, :nBearbeiter_i, :nTyp_i, :nDokTyp_i, :nDokID_i, :dDatum_i, SYSTIME, :sText_i )";
			try {
				SqlStatement cStatement_f = new SqlStatement(true);
				cStatement_f.SQLStatement = GlobalSessionState.Get.Glb().sErrorSql;
				Vallara.TD.Runtime.Flat.Sql.PrepareAndExecute(cLocals_f.cSql_f.GetHandle(), cStatement_f, new SalContext((IVariableLookup)cLocals_f), true);
			}
			catch (SalSqlException) {
				GlobalDefinitions.Fehler((SalDecimal)10072);
				// On failure the recompute is skipped. The finally block closes the handle on both
				// paths.
				return -1;
			}
			finally {
				cLocals_f.cSql_f.Disconnect();
			}
			// Runs only after a successful insert, so the booking before the new one gets a DAUER
			// ending at the new start.
			Überrechnen(dDatum_i, nBearbeiter_i);
			return 0;
		}
		/// <summary>Books an activity of that type (-11 arrive, -12 leave, -9 break, -14 trip, -13 back at work after a stop).</summary>
		public virtual SalDecimal Save(SalDecimal nTyp_p) {
			// Other fields such as sText_i and nDokID_i keep whatever this instance already holds.
			nTyp_i = nTyp_p;
			return Save();
		}

		IfcZeiterfassung root;
		public SalDecimal nID_i = (SalDecimal)0;
		public SalDate dDatum_i = SalDate.Null;
		public string sDatum_i = "";
		public SalDate dStart_i = SalDate.Null;
		public string sStart_i = "";
		public SalDecimal nBearbeiter_i = (SalDecimal)0;
		public SalDecimal nTyp_i = (SalDecimal)0;
		public string sTyp_i = "";
		public string sText_i = "";
		public SalDecimal nDokTyp_i = (SalDecimal)0;
		public string sDokTyp_i = "";
		public SalDecimal nDokID_i = (SalDecimal)0;
		
		public fcZeiterfassung() : base()
		{
			root = this;
		}
		public fcZeiterfassung(IfcZeiterfassung alternateRoot): base()
		{
			root = alternateRoot;
		}	//fcZeiterfassung
		
		/// <summary>
		/// The nine columns here must keep the same order and number as the nine targets in
		/// GetIntoLocalArray.
		/// </summary>
		public virtual string GetFrom() {
			return
				@"Z.ID, Z.DATUM, Z.START,
	Z.BEARBEITER_ID, Z.TYP, A.BEZ, Z.WAS,
	Z.DOK_TYP, Z.DOK_ID";
		}
		
		/// <summary>
		/// Indexes by nCount_f, so it only works with a locals object that has cZeiten_p and
		/// nCount_f fields, as ZeitenLocals does.
		/// </summary>
		public virtual string GetIntoLocalArray() {
			return
				@":cZeiten_p[nCount_f].nID_i, :cZeiten_p[nCount_f].dDatum_i, :cZeiten_p[nCount_f].dStart_i,
	:cZeiten_p[nCount_f].nBearbeiter_i, :cZeiten_p[nCount_f].nTyp_i, :cZeiten_p[nCount_f].sTyp_i, :cZeiten_p[nCount_f].sText_i,
	:cZeiten_p[nCount_f].nDokTyp_i, :cZeiten_p[nCount_f].nDokID_i";
		}
		
		/// <summary>
		/// Always returns 0. The result is the TYP written into this instance's nTyp_i.
		/// </summary>
		public virtual SalDecimal GetLast() {
			SalDecimal fcZeiterfassung_o_old;
			GetLastLocals cLocals_f = new GetLastLocals(this);
			bool bOk_f;
			SqlStatement cStatement_f;
			
			//startCodeBlock
			fcZeiterfassung_o_old = (SalDecimal)0;
			cLocals_f.cSql_f = new fcSqlHandle();
			cLocals_f.nInd_f = default(SalDecimal);
			// Sorted newest first, with ID breaking ties on equal start times. Only today's
			// bookings that began before now count, and the single fetch below reads just the
			// first row.
			GlobalSessionState.Get.Glb().sErrorSql =
				@"SELECT	TYP
FROM	SYSADM.S11FIRMA_MZEITERF_VG
WHERE	DATUM = SYSDATE AND
	START < SYSTIME AND
	BEARBEITER_ID = :cSystem_g.nSqlBearbeiterID_i
ORDER BY START DESC, ID DESC
INTO	:nTyp_i ";
			try {
				cStatement_f = new SqlStatement(true);
				cStatement_f.SQLStatement = GlobalSessionState.Get.Glb().sErrorSql;
				bOk_f = Vallara.TD.Runtime.Flat.Sql.PrepareAndExecute(cLocals_f.cSql_f.GetHandle(), cStatement_f, new SalContext((IVariableLookup)cLocals_f), true);
			}
			catch (SalSqlException ) {
				//catch
				GlobalDefinitions.Fehler((SalDecimal)10066);
			}  //try1-catch1
			try {
				bOk_f = Vallara.TD.Runtime.Flat.Sql.FetchNext(cLocals_f.cSql_f.GetHandle(), ref cLocals_f.nInd_f, new SalContext((IVariableLookup)cLocals_f), true);
			}
			catch (SalSqlException ) {
				//catch
				GlobalDefinitions.Fehler((SalDecimal)10066);
			}  //try2-catch2
			cLocals_f.cSql_f.Disconnect();
			return fcZeiterfassung_o_old;
		}
		
		public virtual SalDecimal MakeComplete() {
			SalDecimal fcZeiterfassung_o_old = (SalDecimal)0;
			
			sDatum_i = Format.FormatDateTime(dDatum_i, "dd.MM.yyyy");  //FormatDateTime
			sStart_i = Format.FormatDateTime(dStart_i, "hhhh:mm");  //FormatDateTime
			// These codes match the ones fcPosition.GetPositionen maps to tables. Any other type
			// leaves sDokTyp_i as it was.
			switch ((long)nDokTyp_i) {
			//startSwitch
			case 5:  // case1
				sDokTyp_i = "Angebot";
				break;  //switch1
			case 6:  // case2
				sDokTyp_i = "Auftrag";
				break;  //switch2
			case 11:  // case3
				sDokTyp_i = "Auftrag*";
				break;  //switch3
			//dfltSwitch
			default:  //switch4
				break;  //switch5
			}  //switch3-5
			return fcZeiterfassung_o_old;
		}
		
		/// <summary>
		/// Walks the day's bookings of nBearbeiter_p newest first and sets each DAUER to the start
		/// of the booking after it minus its own START. Example: starts at 08:00, 12:00 and 12:30
		/// give the 12:30 row DAUER NULL, the 12:00 row 30 minutes and the 08:00 row 4 hours.
		/// </summary>
		public virtual SalDecimal Überrechnen(SalDate dTag_p, SalDecimal nBearbeiter_p) {
			SalDecimal fcZeiterfassung_o_old;
			ÜberrechnenLocals cLocals_f = new ÜberrechnenLocals(this);
			bool bOk_f;
			SqlStatement cStatement_f;
			//structEnd
			
			//startCodeBlock
			fcZeiterfassung_o_old = (SalDecimal)0;  //StorePara
			cLocals_f.dTag_p = dTag_p;
			cLocals_f.nBearbeiter_p = nBearbeiter_p;
			cLocals_f.nID_f = default(SalDecimal);
			cLocals_f.dStart_f = default(SalDate);
			cLocals_f.dStartTemp_f = default(SalDate);
			cLocals_f.nInd_f = default(SalDecimal);
			cLocals_f.cSqlSelect_f = new fcSqlHandle();
			cLocals_f.cSqlUpdate_f = new fcSqlHandle();
			// The select and the updates run on two handles. The select handle is set to preserve
			// its result set while the update handle commits each change.
			cLocals_f.cSqlSelect_f.SetPreserve(true);  //OpenSqlStatement
			cLocals_f.cSqlUpdate_f.SetAutoCommit(true);
			GlobalSessionState.Get.Glb().sErrorSql =
				@"SELECT	ID, START
FROM	SYSADM.S11FIRMA_MZEITERF_VG
WHERE	DATUM = :dTag_p AND BEARBEITER_ID = :nBearbeiter_p
ORDER BY START DESC, ID DESC
INTO	:nID_f, :dStart_f";
			try {
				cStatement_f = new SqlStatement(true);
				cStatement_f.SQLStatement = GlobalSessionState.Get.Glb().sErrorSql;
				bOk_f = Vallara.TD.Runtime.Flat.Sql.PrepareAndExecute(cLocals_f.cSqlSelect_f.GetHandle(), cStatement_f, new SalContext((IVariableLookup)cLocals_f), true);
			}
			catch (SalSqlException ) {
				//catch
				GlobalDefinitions.Fehler((SalDecimal)10067);
			}  //try1-catch1
			while (true) {  //while2
				try {
					bOk_f = Vallara.TD.Runtime.Flat.Sql.FetchNext(cLocals_f.cSqlSelect_f.GetHandle(), ref cLocals_f.nInd_f, new SalContext((IVariableLookup)cLocals_f), true);
				}
				catch (SalSqlException ) {
					//catch
					bOk_f = false;
					GlobalDefinitions.Fehler((SalDecimal)10067);
				}  //try2-catch2
				if (bOk_f != true) break;  //if3
				// dStartTemp_f is still null only on the first, newest row, which has no later
				// booking and therefore no duration.
				if (cLocals_f.dStartTemp_f == SalDate.Null) {  //if4
					GlobalSessionState.Get.Glb().sErrorSql =
						@"UPDATE	SYSADM.S11FIRMA_MZEITERF_VG
SET	DAUER = NULL
WHERE	ID = :nID_f";
					try {
						cStatement_f = new SqlStatement(true);
						cStatement_f.SQLStatement = GlobalSessionState.Get.Glb().sErrorSql;
						bOk_f = Vallara.TD.Runtime.Flat.Sql.PrepareAndExecute(cLocals_f.cSqlUpdate_f.GetHandle(), cStatement_f, new SalContext((IVariableLookup)cLocals_f), true);
					}
					catch (SalSqlException ) {
						//catch
						GlobalDefinitions.Fehler((SalDecimal)10068);
					}  //try3-catch3
				}  //if4
				else {  //if5
					// dStartTemp_f holds the start of the row fetched just before, which is the
					// next later booking.
					GlobalSessionState.Get.Glb().sErrorSql =
						@"UPDATE	SYSADM.S11FIRMA_MZEITERF_VG
SET	DAUER = :dStartTemp_f - START
WHERE	ID = :nID_f";
					try {
						cStatement_f = new SqlStatement(true);
						cStatement_f.SQLStatement = GlobalSessionState.Get.Glb().sErrorSql;
						bOk_f = Vallara.TD.Runtime.Flat.Sql.PrepareAndExecute(cLocals_f.cSqlUpdate_f.GetHandle(), cStatement_f, new SalContext((IVariableLookup)cLocals_f), true);
					}
					catch (SalSqlException ) {
						//catch
						GlobalDefinitions.Fehler((SalDecimal)10069);
					}  //try5-catch5
				}  //if5
				// Done after the update, so the current start becomes the end time for the next,
				// earlier row.
				cLocals_f.dStartTemp_f = cLocals_f.dStart_f;
			}  //while2
			cLocals_f.cSqlUpdate_f.Disconnect();
			cLocals_f.cSqlSelect_f.Disconnect();
			return fcZeiterfassung_o_old;
		}
		
		private class GetLastLocals : SalFunctionContext {
			public fcSqlHandle cSql_f;
			public SalDecimal nInd_f;
			public GetLastLocals(IVariableLookup pCtx) : base(pCtx) {
			}
		}
		
		private class ZeitenLocals : SalFunctionContext {
			public SalArray<fcZeiterfassung> cZeiten_p;
			public SalDecimal nAnzahl_f;
			public SalDecimal nCount_f;
			public SalDecimal nInd_f;
			public fcSqlHandle cSql_f;
			public ZeitenLocals(IVariableLookup pCtx) : base(pCtx) {
			}
		}
		
		private class TypLocals : SalFunctionContext {
			public SalDecimal nTyp_p;
			public fcSqlHandle cSql_f;
			public SalDecimal nCount_f;
			public TypLocals(IVariableLookup pCtx) : base(pCtx) {
			}
		}
		
		/// <summary>
		/// Holds the parameters and cursor variables that Überrechnen's SQL binds by name, such as
		/// :dTag_p, :nID_f and :dStartTemp_f.
		/// </summary>
		private class ÜberrechnenLocals : SalFunctionContext {
			public SalDate dTag_p;
			public SalDecimal nBearbeiter_p;
			public SalDecimal nID_f;
			public SalDate dStart_f;
			public SalDate dStartTemp_f;
			public SalDecimal nInd_f;
			public fcSqlHandle cSqlSelect_f;
			public fcSqlHandle cSqlUpdate_f;
			public ÜberrechnenLocals(IVariableLookup pCtx) : base(pCtx) {
			}
		}
	}
}
