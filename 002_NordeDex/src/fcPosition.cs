/*
 * Loads the line items of one document into an array of fcPosition objects. GetPositionen picks a
 * table and key column by document type and runs a SELECT … INTO whose bind names resolve against
 * its GetPositionenLocals object. It then fetches rows one by one into cPositionen_p. Prices are
 * read and formatted only while the configuration's GetShowPreis is true. SQL errors go to
 * GlobalDefinitions.Fehler instead of being thrown.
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
	public class fcPosition : SalFunctionalClass, IfcPosition{
		IfcPosition root;
		public SalDecimal nID_i = (SalDecimal)0;
		public SalDecimal nAnzahl_i = (SalDecimal)0;
		public string sProduktbezeichner_i = "";
		public string sProduktnummer_i = "";
		public SalDecimal nHoehe_i = (SalDecimal)0;
		public SalDecimal nBreite_i = (SalDecimal)0;
		public SalDecimal nPreis_i = (SalDecimal)0;
		public string sPreis_i = "";
		public fcWaehrung cWaehrung_i = new fcWaehrung();
		public fcPosition() : base()
		{
			root = this;
		}
		public fcPosition(IfcPosition alternateRoot): base()
		{
			root = alternateRoot;
		}	//fcPosition
		
		/// <summary>
		/// Always returns 0. The caller gets the rows only through cPositionen_p, which is filled
		/// from index 0; the number of rows is not returned.
		/// </summary>
		public virtual SalDecimal GetPositionen(SalDecimal nDokID_p, SalDecimal nDokTyp_p, SalArray<fcPosition> cPositionen_p) {
			SalDecimal fcPosition_o_old = (SalDecimal)0;
			GetPositionenLocals cLocals_f = new GetPositionenLocals(this);
			bool bOk_f;
			SqlStatement cStatement_f;
			//structEnd
			
			//startCodeBlock
			fcPosition_o_old = (SalDecimal)0;
			// The parameters are copied into the locals object because the SQL resolves :nDokID_p,
			// :cPositionen_p and nCount_f by name against it.
			cLocals_f.nDokID_p = nDokID_p;
			cLocals_f.nDokTyp_p = nDokTyp_p;
			cLocals_f.cPositionen_p = cPositionen_p;
			cLocals_f.nCount_f = default(SalDecimal);
			cLocals_f.nInd_f = default(SalDecimal);
			cLocals_f.sID_f = "";
			cLocals_f.sPreiseSelect_f = "";
			cLocals_f.sPreiseInto_f = "";
			cLocals_f.sTable_f = "";
			cLocals_f.cSql_f = new fcSqlHandle();
			// Example: type 6 reads SYSADM.A21AUFTRAGPOS by AUFNR, and type 9 reads
			// SYSADM.B21ANGPOS by ANGNR.
			switch ((long)cLocals_f.nDokTyp_p) {
				//startSwitch
			case 5:  //switch1
				cLocals_f.sTable_f = "SYSADM.A21ANGPOS";
				cLocals_f.sID_f = "ANGNR";
				break;  //case5
			case 6:  //switch2
				cLocals_f.sTable_f = "SYSADM.A21AUFTRAGPOS";
				cLocals_f.sID_f = "AUFNR";
				break;  //case6
			case 11:  //switch3
				cLocals_f.sTable_f = "SYSADM.H21AUFTRAGPOS";
				cLocals_f.sID_f = "AUFNR";
				break;  //case7
			case 9:  //switch4
				cLocals_f.sTable_f = "SYSADM.B21ANGPOS";
				cLocals_f.sID_f = "ANGNR";
				break;  //case8
			case 10:  //switch5
				cLocals_f.sTable_f = "SYSADM.B21AUFTRAGPOS";
				cLocals_f.sID_f = "AUFNR";
				break;  //case9
			case 12:  //switch6
				cLocals_f.sTable_f = "SYSADM.H21BESTPOS";
				cLocals_f.sID_f = "AUFNR";
				break;  //case10
			//dfltSwitch
			default:  //switch7
				// Any other document type returns before any SQL runs, leaving cPositionen_p
				// untouched.
				return fcPosition_o_old;  //case11
			}  //switch1-11
			// Both strings are set together because the extra POSPREIS column needs a matching
			// target, nPreis_i, at the end of the INTO list.
			if (GlobalSessionState.Get.Glb().cSystem_g.cConfig_i.GetShowPreis()) {  //if8
				cLocals_f.sPreiseSelect_f = ", POSPREIS";  //MOVE12
				cLocals_f.sPreiseInto_f = ", :cPositionen_p[nCount_f].nPreis_i";  //MOVE13
			}
			
			// PRODUKTART 4 makes PRODUKTART-4 zero, so @IF picks a different column for name and
			// number than for every other product type. The statement text is also kept in the
			// session's sErrorSql.
			GlobalSessionState.Get.Glb().sErrorSql =
				@"SELECT	POSNR, MENGE, @IF(PRODUKTART-4, H_BEZ, ARTIKELBEZ), @IF(PRODUKTART-4, @STRING(H_ID, 0), B1_BEZ), BREITE, HOEHE" + cLocals_f.sPreiseSelect_f +
				@"
FROM	" + cLocals_f.sTable_f + @"
WHERE	" + cLocals_f.sID_f + @" = :nDokID_p
ORDER BY 1
INTO	:cPositionen_p[nCount_f].nID_i, :cPositionen_p[nCount_f].nAnzahl_i, :cPositionen_p[nCount_f].sProduktbezeichner_i,
	:cPositionen_p[nCount_f].sProduktnummer_i, :cPositionen_p[nCount_f].nBreite_i, :cPositionen_p[nCount_f].nHoehe_i" + cLocals_f.sPreiseInto_f;
			try {
				cStatement_f = new SqlStatement(true);
				cStatement_f.SQLStatement = GlobalSessionState.Get.Glb().sErrorSql;
				bOk_f = Vallara.TD.Runtime.Flat.Sql.PrepareAndExecute(cLocals_f.cSql_f.GetHandle(), cStatement_f, new SalContext((IVariableLookup)cLocals_f), true);
			}
			catch (SalSqlException ) {
				//catch
				GlobalDefinitions.Fehler((SalDecimal)10031);
			}  //try15-catch15
			// Each successful fetch writes into cPositionen_p[nCount_f] and then advances
			// nCount_f, so three rows land at indices 0, 1 and 2. A fetch error is reported and
			// ends the loop just as running out of rows does.
			while (true) {  //while16
				try {
					bOk_f = Vallara.TD.Runtime.Flat.Sql.FetchNext(cLocals_f.cSql_f.GetHandle(), ref cLocals_f.nInd_f, new SalContext((IVariableLookup)cLocals_f), true);
				}
				catch (SalSqlException ) {
					//catch
					bOk_f = false;
					GlobalDefinitions.Fehler((SalDecimal)10031);
				}  //try16-catch16
				if (bOk_f != true) break;  //if17
				// The setting is read again for each row. When it is on, the price is formatted
				// with this instance's cWaehrung_i; when it is off, sPreis_i is cleared to an
				// empty string.
				if (GlobalSessionState.Get.Glb().cSystem_g.cConfig_i.GetShowPreis() == true) cLocals_f.cPositionen_p[(int)(decimal)cLocals_f.nCount_f].sPreis_i = GlobalDefinitions.FmtWaehrung(cLocals_f.cPositionen_p[(int)(decimal)cLocals_f.nCount_f].nPreis_i, cWaehrung_i);  //if18
				else
				{
					cLocals_f.cPositionen_p[(int)(decimal)cLocals_f.nCount_f].sPreis_i = "";  //MOVE19
				}  //else20
				cLocals_f.nCount_f = cLocals_f.nCount_f + 1;  //AssignPlus21
			}  //while16
			cLocals_f.cSql_f.Disconnect();
			return fcPosition_o_old;
		}
		
		private class GetPositionenLocals : SalFunctionContext {
			public SalDecimal nDokID_p;
			public SalDecimal nDokTyp_p;
			public SalArray<fcPosition> cPositionen_p;
			public SalDecimal nCount_f;
			public SalDecimal nInd_f;
			public string sID_f;
			public string sPreiseSelect_f;
			public string sPreiseInto_f;
			public string sTable_f;
			public fcSqlHandle cSql_f;
			public GetPositionenLocals(IVariableLookup pCtx) : base(pCtx) {
			}
		}
	}
}
