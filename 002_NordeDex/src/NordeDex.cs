/*
 * Exposes address data to script clients as two session-enabled web services whose methods answer
 * in JSON. Most methods call CheckSecurity first, then create a domain object, copy the request's
 * keys into its fields, and call one of its methods to load or fill data. They return that object,
 * or the array it filled. AdressenKopf serves an address and the lists tied to it, keyed by
 * address ID and address type, plus lookup lists that it reads directly with SQL on its own
 * handle. DateiarchivEinzeln returns a single file-archive entry by reference ID.
 */
using Vallara.TD.Reporting;
using System.Web.Services;
using System.Xml.Serialization;
using Vallara.TD.Runtime.Data;
using Vallara.TD.Runtime.SObject;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Versioning;
using Vallara.TD.Runtime.Database;
using Vallara.TD.Runtime.Flat;
using Vallara.TD.Runtime.Forms;
using Vallara.TD.Runtime.Reporting;
using Vallara.TD.Runtime.Transfer;
using Vallara.TD.Runtime.Web;
using Vallara.TD.Runtime.Wpf.Mail;
using Vallara.TD.Runtime.Wpf.Navigation;
using Vallara.TD.Runtime.Xml;

namespace NordeDex {
	/// <summary>
	/// The GenerateScriptType entries add SalDate and SalDecimal to the generated script proxy so
	/// clients can send and receive those values. Besides RequiresAuthentication, this service
	/// carries AuthorizeAttribute("3"), which DateiarchivEinzeln below does not.
	/// </summary>
	[WebServiceBinding(ConformsTo = System.Web.Services.WsiProfiles.BasicProfile1_1)]
	[Vallara.TD.Runtime.Web.AuthorizeAttribute("3")]
	[System.Web.Script.Services.ScriptService]
	[Vallara.TD.Runtime.Web.RequiresAuthenticationAttribute]
	[WebService(Namespace="NordeDex")]
[System.Web.Script.Services.GenerateScriptType(typeof(SalDate))]
[System.Web.Script.Services.GenerateScriptType(typeof(SalDecimal))]
	public class AdressenKopf : SalWebService, IAdressenKopf {
		
		private IAdressenKopf root;
		
		/// <summary>
		/// The parameterless constructor makes the service its own root; the second constructor
		/// lets a caller supply another IAdressenKopf implementation instead.
		/// </summary>
		public AdressenKopf() {
			root = this;
		}
		
		public AdressenKopf(IAdressenKopf alternateRoot) {
			root = alternateRoot;
		}
		
		/// <summary>
		/// Holds the local variables of oGetSpezifikationen where the SQL runtime can reach them.
		/// Each query's INTO clause names :nID_f and :sBez_f. Every PrepareAndExecute and FetchNext
		/// call receives a SalContext wrapping this object, so fetched columns are written into
		/// these fields by name.
		/// </summary>
		class SpezifikationenContext : SalFunctionContext {
			public SpezifikationenContext(IVariableLookup pCtx) : base(pCtx) {}
			public SalDecimal nCount_f;
			public SalDecimal nID_f;
			public SalDecimal nInd_f;
			public string sBez_f;
			public fcSpezifikationen cSpezifikationen_f;
			public fcSqlHandle cSql_f;
		}
		
		/// <summary>
		/// Returns a freshly created page object on which only _Init has run; no request value goes
		/// into it.
		/// </summary>
		[WebMethod(EnableSession=true)]
		[System.Web.Script.Services.ScriptMethod(ResponseFormat=System.Web.Script.Services.ResponseFormat.Json)]
		public virtual fcPageAdressenKopf oInit() {
			CheckSecurity();
			
			fcPageAdressenKopf oPage_l = new fcPageAdressenKopf();
			oPage_l._Init();
			return oPage_l;
		}
		
		/// <summary>
		/// Loads data into the address object the client sent, using whatever keys it already
		/// carries, and returns that same instance rather than a new one.
		/// </summary>
		[System.Web.Script.Services.ScriptMethod(ResponseFormat=System.Web.Script.Services.ResponseFormat.Json)]
		[WebMethod(EnableSession=true)]
		public virtual fcAdresse oGetAdresse(fcAdresse cAdresse_p) {
			CheckSecurity();
			
			cAdresse_p.GetAdresse();
			return cAdresse_p;
		}
		
		/// <summary>
		/// Builds the address from scratch: only nID_i and nAdressTyp_i are set before GetAdresse
		/// runs, so every other field starts at its default.
		/// </summary>
		[WebMethod(EnableSession=true)]
		[System.Web.Script.Services.ScriptMethod(ResponseFormat=System.Web.Script.Services.ResponseFormat.Json)]
		public virtual fcAdresse oGetAdresseByID(SalDecimal nID_p, SalDecimal nAdressTyp_p) {
			CheckSecurity();
			fcAdresse oAdresse_l = new fcAdresse();
			oAdresse_l.nID_i = nID_p;
			oAdresse_l.nAdressTyp_i = nAdressTyp_p;
			
			oAdresse_l.GetAdresse();
			return oAdresse_l;
		}
		
		[WebMethod(EnableSession=true)]
		[System.Web.Script.Services.ScriptMethod(ResponseFormat=System.Web.Script.Services.ResponseFormat.Json)]
		public virtual SalArray<fcDateiarchiv> oGetDateiarchiv(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p) {
			CheckSecurity();
			// The array is only allocated here; GetDateienAdressen fills it, and it takes the
			// address type before the ID.
			SalArray<fcDateiarchiv> aDateien_l = new SalArray<fcDateiarchiv>( new Bounds( 0, 2147483648 ) );
			fcDateiarchiv oDateiarchiv_l = new fcDateiarchiv();
			oDateiarchiv_l.GetDateienAdressen(nAdressTyp_p, nAdressID_p, aDateien_l);
			return aDateien_l;
		}
		
		[WebMethod(EnableSession=true)]
		[System.Web.Script.Services.ScriptMethod(ResponseFormat=System.Web.Script.Services.ResponseFormat.Json)]
		public virtual fcDateiarchivRef oGetDateiarchivRef(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p) {
			CheckSecurity();
			
			// No lookup happens here. The returned reference object is initialised, then the
			// address type is written to nModul_i and the address ID to nRef1_i.
			fcDateiarchivRef oDateiarchivRef_l = new fcDateiarchivRef();
			oDateiarchivRef_l.Init();
			oDateiarchivRef_l.nModul_i = nAdressTyp_p;
			oDateiarchivRef_l.nRef1_i = nAdressID_p;
			return oDateiarchivRef_l;
		}
		
		[System.Web.Script.Services.ScriptMethod(ResponseFormat=System.Web.Script.Services.ResponseFormat.Json)]
		[WebMethod(EnableSession=true)]
		public virtual SalArray<fcGestell> oGetGestelle(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p) {
			CheckSecurity();
			fcGestell oGestellObjekt_l = new fcGestell();
			// Populate takes the address type before the ID here, the reverse of the argument
			// order fcUmsätze.Populate gets in oGetUmsätze.
			SalArray<fcGestell> oGestell_l = new SalArray<fcGestell>( new Bounds( 0, 2147483648 ) );
			oGestellObjekt_l.Populate(nAdressTyp_p, nAdressID_p, oGestell_l);
			return oGestell_l;
		}
		
		[WebMethod(EnableSession=true)]
		[System.Web.Script.Services.ScriptMethod(ResponseFormat=System.Web.Script.Services.ResponseFormat.Json)]
		public virtual SalArray<fcKlassifikator> oGetKlassifikatoren(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p) {
			CheckSecurity();
			SalArray<fcKlassifikator> aKlassifikatoren_i = new SalArray<fcKlassifikator>( new Bounds( 0, 2147483648 ) );
			fcKlassifikator oKlass_l = new fcKlassifikator();
			// The classifier lookup is keyed by a fixed module number and three keys. Key one is
			// the address type, key two the address ID, and key three is -1 for every call.
			oKlass_l.nModul_i = 107; //klassifikator
			oKlass_l.nKey1_i = nAdressTyp_p;
			oKlass_l.nKey2_i = nAdressID_p;
			oKlass_l.nKey3_i = -1;
			
			oKlass_l.GetKlassifikatoren(aKlassifikatoren_i);
			return aKlassifikatoren_i;
		}
		
		[System.Web.Script.Services.ScriptMethod(ResponseFormat=System.Web.Script.Services.ResponseFormat.Json)]
		[WebMethod(EnableSession=true)]
		public virtual SalArray<fcAdresseMitarbeiter> oGetMitarbeiter(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p) {
			CheckSecurity();
			SalArray<fcAdresseMitarbeiter> aAdressMitarbeiter_i = new SalArray<fcAdresseMitarbeiter>( new Bounds( 0, 2147483648 ) );
			fcAdresseMitarbeiter oAdresseMitarbeiter_l = new fcAdresseMitarbeiter();
			// The object is cleared before its two keys are set, the same order oGetVorgang uses.
			// GetMitarbeiterListe then receives false as its second argument.
			oAdresseMitarbeiter_l.Clear();
			oAdresseMitarbeiter_l.nAdressID_i = nAdressID_p;
			oAdresseMitarbeiter_l.nAdressTyp_i = nAdressTyp_p;
			oAdresseMitarbeiter_l.GetMitarbeiterListe(aAdressMitarbeiter_i, false);
			return aAdressMitarbeiter_i;
		}
		
		[System.Web.Script.Services.ScriptMethod(ResponseFormat=System.Web.Script.Services.ResponseFormat.Json)]
		[WebMethod(EnableSession=true)]
		public virtual SalArray<fcKundenModul> oGetModule(SalDecimal nAdressID_p) {
			CheckSecurity();
			SalArray<fcKundenModul> aModul_l = new SalArray<fcKundenModul>( new Bounds( 0, 2147483648 ) );
			fcKundenModul oKundenModul_l = new fcKundenModul();
			// Modules are looked up by address ID alone; unlike the other address methods, this
			// one takes no address type.
			oKundenModul_l.nAdressID_i = nAdressID_p;
			
			oKundenModul_l.GetModule(aModul_l);
			return aModul_l;
		}
		
		[System.Web.Script.Services.ScriptMethod(ResponseFormat=System.Web.Script.Services.ResponseFormat.Json)]
		[WebMethod(EnableSession=true)]
		public virtual fcSpezifikationen oGetSpezifikationen() {
			// The context object is created before CheckSecurity, but no query runs until the
			// check has returned.
			SpezifikationenContext cf = new SpezifikationenContext(this);
			
			CheckSecurity();
			fcSpezifikationen oSpezListen_l = null;
			cf.nCount_f = new SalDecimal();
			cf.nID_f = new SalDecimal();
			cf.nInd_f = new SalDecimal();
			cf.sBez_f = string.Empty;
			cf.cSpezifikationen_f = new fcSpezifikationen();
			cf.cSql_f = new fcSqlHandle();
			((Globals)GlobalSessionState.Get).sErrorSql = "SELECT\tID, TXT\r\n" +
							"FROM\tSYSADM.S41BRANCHEN\r\n" +
							"ORDER BY 2\r\n" +
							"INTO\t:nID_f, :sBez_f";
			// Each of the five lists below is built the same way. The query text is stored in the
			// session's sErrorSql, read back into a new SqlStatement, and prepared and executed on
			// the single handle in cSql_f. The session value is overwritten each time, so after
			// the call it holds the last query run.
			bool flg;
			SqlStatement vstmt;
			SalSqlException e;
			try
			 {
				SqlHandle vhdl = cf.cSql_f.GetHandle();
				string vs = ((Globals)GlobalSessionState.Get).sErrorSql;
				vstmt = new SqlStatement(true);
				vstmt.SQLStatement = ((Globals)GlobalSessionState.Get).sErrorSql;
				flg = Vallara.TD.Runtime.Flat.Sql.PrepareAndExecute(vhdl, vstmt, new SalContext(cf), true);
			} catch (SalSqlException __exception) { 
				e = __exception;
				GlobalDefinitions.Fehler(10034);
			}
			// Slot 0 of each list gets an empty string and fetched rows are stored from slot 1 on.
			// With three rows the array holds "" followed by the three texts in slots 1 to 3, and
			// nCount_f ends at 4. An empty table leaves only the empty first slot.
			cf.nCount_f = 1;
			cf.cSpezifikationen_f.sBranchen_i[0] = "";
			while (true) {
				try
				 {
					// FetchNext returns false once the rows run out. An SQL exception is reported
					// through Fehler and also treated as the end, so rows stored before the
					// failure stay in the list.
					flg = Vallara.TD.Runtime.Flat.Sql.FetchNext(cf.cSql_f.GetHandle(), ref cf.nInd_f, new SalContext(cf), true);
				} catch (SalSqlException __exception) { 
					e = __exception;
					flg = false;
					GlobalDefinitions.Fehler(10034);
				}
				if (!(flg)) {
					break;
				}
				// Only the text column, which the query also orders on, is kept. The fetched ID in
				// nID_f is overwritten on every row and never stored.
				cf.cSpezifikationen_f.sBranchen_i[cf.nCount_f] = cf.sBez_f;
				cf.nCount_f = (cf.nCount_f + 1);
			}
			
			((Globals)GlobalSessionState.Get).sErrorSql = "SELECT\tID, TOUR\r\n" +
							"FROM\tSYSADM.S41TOUREN\r\n" +
							"ORDER BY 2\r\n" +
							"INTO\t:nID_f, :sBez_f";
			try
			 {
				SqlHandle vhdl = cf.cSql_f.GetHandle();
				string vs = ((Globals)GlobalSessionState.Get).sErrorSql;
				vstmt = new SqlStatement(true);
				vstmt.SQLStatement = ((Globals)GlobalSessionState.Get).sErrorSql;
				flg = Vallara.TD.Runtime.Flat.Sql.PrepareAndExecute(vhdl, vstmt, new SalContext(cf), true);
			} catch (SalSqlException __exception) { 
				e = __exception;
				GlobalDefinitions.Fehler(10035);
			}
			// nCount_f is reset before each list because it still holds the end index of the
			// previous one; without the reset, tour texts would start after the last branch slot.
			cf.nCount_f = 1;
			cf.cSpezifikationen_f.sTouren_i[0] = "";
			while (true) {
				try
				 {
					flg = Vallara.TD.Runtime.Flat.Sql.FetchNext(cf.cSql_f.GetHandle(), ref cf.nInd_f, new SalContext(cf), true);
				} catch (SalSqlException __exception) { 
					e = __exception;
					flg = false;
					GlobalDefinitions.Fehler(10035);
				}
				if (!(flg)) {
					break;
				}
				cf.cSpezifikationen_f.sTouren_i[cf.nCount_f] = cf.sBez_f;
				cf.nCount_f = (cf.nCount_f + 1);
			}
			
			((Globals)GlobalSessionState.Get).sErrorSql = "SELECT\tID, TXT\r\n" +
							"FROM\tSYSADM.S41ADIENST\r\n" +
							"ORDER BY 2\r\n" +
							"INTO\t:nID_f, :sBez_f";
			try
			 {
				SqlHandle vhdl = cf.cSql_f.GetHandle();
				string vs = ((Globals)GlobalSessionState.Get).sErrorSql;
				vstmt = new SqlStatement(true);
				vstmt.SQLStatement = ((Globals)GlobalSessionState.Get).sErrorSql;
				flg = Vallara.TD.Runtime.Flat.Sql.PrepareAndExecute(vhdl, vstmt, new SalContext(cf), true);
			} catch (SalSqlException __exception) { 
				e = __exception;
				GlobalDefinitions.Fehler(10036);
			}
			// Same pattern as above, filling sAD_i and reporting failures as 10036.
			cf.nCount_f = 1;
			cf.cSpezifikationen_f.sAD_i[0] = "";
			while (true) {
				try
				 {
					flg = Vallara.TD.Runtime.Flat.Sql.FetchNext(cf.cSql_f.GetHandle(), ref cf.nInd_f, new SalContext(cf), true);
				} catch (SalSqlException __exception) { 
					e = __exception;
					flg = false;
					GlobalDefinitions.Fehler(10036);
				}
				if (!(flg)) {
					break;
				}
				cf.cSpezifikationen_f.sAD_i[cf.nCount_f] = cf.sBez_f;
				cf.nCount_f = (cf.nCount_f + 1);
			}
			
			((Globals)GlobalSessionState.Get).sErrorSql = "SELECT\tID, TXT\r\n" +
							"FROM\tSYSADM.S41LIEFERBED\r\n" +
							"ORDER BY 2\r\n" +
							"INTO\t:nID_f, :sBez_f";
			try
			 {
				SqlHandle vhdl = cf.cSql_f.GetHandle();
				string vs = ((Globals)GlobalSessionState.Get).sErrorSql;
				vstmt = new SqlStatement(true);
				vstmt.SQLStatement = ((Globals)GlobalSessionState.Get).sErrorSql;
				flg = Vallara.TD.Runtime.Flat.Sql.PrepareAndExecute(vhdl, vstmt, new SalContext(cf), true);
			} catch (SalSqlException __exception) { 
				e = __exception;
				GlobalDefinitions.Fehler(10037);
			}
			// Same pattern, filling sLieferart_i and reporting failures as 10037.
			cf.nCount_f = 1;
			cf.cSpezifikationen_f.sLieferart_i[0] = "";
			while (true) {
				try
				 {
					flg = Vallara.TD.Runtime.Flat.Sql.FetchNext(cf.cSql_f.GetHandle(), ref cf.nInd_f, new SalContext(cf), true);
				} catch (SalSqlException __exception) { 
					e = __exception;
					flg = false;
					GlobalDefinitions.Fehler(10037);
				}
				if (!(flg)) {
					break;
				}
				cf.cSpezifikationen_f.sLieferart_i[cf.nCount_f] = cf.sBez_f;
				cf.nCount_f = (cf.nCount_f + 1);
			}
			
			((Globals)GlobalSessionState.Get).sErrorSql = "SELECT\tID, AV_BEREICH\r\n" +
							"FROM\tSYSADM.S41_AVBEREICH\r\n" +
							"ORDER BY 2\r\n" +
							"INTO\t:nID_f, :sBez_f";
			try
			 {
				SqlHandle vhdl = cf.cSql_f.GetHandle();
				string vs = ((Globals)GlobalSessionState.Get).sErrorSql;
				vstmt = new SqlStatement(true);
				vstmt.SQLStatement = ((Globals)GlobalSessionState.Get).sErrorSql;
				flg = Vallara.TD.Runtime.Flat.Sql.PrepareAndExecute(vhdl, vstmt, new SalContext(cf), true);
			} catch (SalSqlException __exception) { 
				e = __exception;
				GlobalDefinitions.Fehler(10038);
			}
			// Last list, filling sBereich_i and reporting failures as 10038.
			cf.nCount_f = 1;
			cf.cSpezifikationen_f.sBereich_i[0] = "";
			while (true) {
				try
				 {
					flg = Vallara.TD.Runtime.Flat.Sql.FetchNext(cf.cSql_f.GetHandle(), ref cf.nInd_f, new SalContext(cf), true);
				} catch (SalSqlException __exception) { 
					e = __exception;
					flg = false;
					GlobalDefinitions.Fehler(10038);
				}
				if (!(flg)) {
					break;
				}
				cf.cSpezifikationen_f.sBereich_i[cf.nCount_f] = cf.sBez_f;
				cf.nCount_f = (cf.nCount_f + 1);
			}
			
			// The handle is disconnected once, after all five lists, since every query reused it;
			// returning before this line would leave it connected.
			cf.cSql_f.Disconnect();
			
			return cf.cSpezifikationen_f;
		}
		
		[WebMethod(EnableSession=true)]
		[System.Web.Script.Services.ScriptMethod(ResponseFormat=System.Web.Script.Services.ResponseFormat.Json)]
		public virtual fcUmsätze oGetUmsätze(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p) {
			CheckSecurity();
			fcUmsätze oUmsätze_l = new fcUmsätze();
			// Here the address ID comes before the type, the reverse of the type-then-ID order
			// fcGestell.Populate gets in oGetGestelle.
			oUmsätze_l.Populate(nAdressID_p, nAdressTyp_p);
			return oUmsätze_l;
		}
		
		[System.Web.Script.Services.ScriptMethod(ResponseFormat=System.Web.Script.Services.ResponseFormat.Json)]
		[WebMethod(EnableSession=true)]
		public virtual SalArray<fcVorgang> oGetVorgang(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p, bool bAbgeschlossen_p) {
			CheckSecurity();
			SalArray<fcVorgang> aVorgang_i = new SalArray<fcVorgang>( new Bounds( 0, 2147483648 ) );
			fcVorgang oVorgang_l = new fcVorgang();
			oVorgang_l.Clear();
			oVorgang_l.nAdressID_i = nAdressID_p;
			oVorgang_l.nAdressTyp_i = nAdressTyp_p;
			// The boolean request flag is copied unchanged into the process object before
			// GetVorgänge fills the array.
			oVorgang_l.bAbgeschlossen_i = bAbgeschlossen_p;
			
			oVorgang_l.GetVorgänge(aVorgang_i);
			return aVorgang_i;
		}
		
		
		/// <summary>
		/// The four document methods oGetAG, oGetAU, oGetBA and oGetBS differ only in nDokTyp_i (5,
		/// 6, 9 and 10). Each searches with nArchiviertSuche_i set to 0 and passes null as the
		/// second argument of GetDokumente.
		/// </summary>
		[WebMethod(EnableSession=true)]
		[System.Web.Script.Services.ScriptMethod(ResponseFormat=System.Web.Script.Services.ResponseFormat.Json)]
		public virtual SalArray<fcDokumentKopf> oGetAG(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p) {
			CheckSecurity();
			fcDokumentKopf oDokKopf_l = new fcDokumentKopf();
			SalArray<fcDokumentKopf> aDokumentKopf_i = new SalArray<fcDokumentKopf>( new Bounds( 0, 2147483648 ) );
			oDokKopf_l.nAdressID_i = nAdressID_p;
			oDokKopf_l.nAdressTyp_i = nAdressTyp_p;
			oDokKopf_l.nDokTyp_i = 5;//Angebot
			oDokKopf_l.nArchiviertSuche_i = 0;
			
			oDokKopf_l.GetDokumente(aDokumentKopf_i, null);
			return aDokumentKopf_i;
		}

		[System.Web.Script.Services.ScriptMethod(ResponseFormat=System.Web.Script.Services.ResponseFormat.Json)]
		[WebMethod(EnableSession=true)]
		public virtual SalArray<fcDokumentKopf> oGetAU(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p) {
			CheckSecurity();
			fcDokumentKopf oDokKopf_l = new fcDokumentKopf();
			SalArray<fcDokumentKopf> aDokumentKopf_i = new SalArray<fcDokumentKopf>( new Bounds( 0, 2147483648 ) );
			oDokKopf_l.nAdressID_i = nAdressID_p;
			oDokKopf_l.nAdressTyp_i = nAdressTyp_p;
			oDokKopf_l.nDokTyp_i = 6;//Auftrag
			oDokKopf_l.nArchiviertSuche_i = 0;
			
			oDokKopf_l.GetDokumente(aDokumentKopf_i, null);
			return aDokumentKopf_i;
		}

		[System.Web.Script.Services.ScriptMethod(ResponseFormat=System.Web.Script.Services.ResponseFormat.Json)]
		[WebMethod(EnableSession=true)]
		public virtual SalArray<fcDokumentKopf> oGetBA(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p) {
			CheckSecurity();
			fcDokumentKopf oDokKopf_l = new fcDokumentKopf();
			SalArray<fcDokumentKopf> aDokumentKopf_i = new SalArray<fcDokumentKopf>( new Bounds( 0, 2147483648 ) );
			oDokKopf_l.nAdressID_i = nAdressID_p;
			oDokKopf_l.nAdressTyp_i = nAdressTyp_p;
			oDokKopf_l.nDokTyp_i = 9;
			oDokKopf_l.nArchiviertSuche_i = 0;
			
			oDokKopf_l.GetDokumente(aDokumentKopf_i, null);
			return aDokumentKopf_i;
		}
		
		[WebMethod(EnableSession=true)]
		[System.Web.Script.Services.ScriptMethod(ResponseFormat=System.Web.Script.Services.ResponseFormat.Json)]
		public virtual SalArray<fcDokumentKopf> oGetBS(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p) {
			CheckSecurity();
			fcDokumentKopf oDokKopf_l = new fcDokumentKopf();
			SalArray<fcDokumentKopf> aDokumentKopf_i = new SalArray<fcDokumentKopf>( new Bounds( 0, 2147483648 ) );
			oDokKopf_l.nAdressID_i = nAdressID_p;
			oDokKopf_l.nAdressTyp_i = nAdressTyp_p;
			oDokKopf_l.nDokTyp_i = 10;
			oDokKopf_l.nArchiviertSuche_i = 0;
			
			oDokKopf_l.GetDokumente(aDokumentKopf_i, null);
			return aDokumentKopf_i;
		}
		/// <summary>
		/// Returns the constant 1 once CheckSecurity has returned; none of the three flags enters
		/// the result.
		/// </summary>
		[System.Web.Script.Services.ScriptMethod(ResponseFormat=System.Web.Script.Services.ResponseFormat.Json)]
		[WebMethod(EnableSession=true)]
		public virtual SalDecimal debug(bool b1, bool b2, bool b3) {
			CheckSecurity();
			
			return 1;
		}
	}

	/// <summary>
	/// Serves one file-archive entry at a time; it requires authentication but, unlike
	/// AdressenKopf, carries no AuthorizeAttribute.
	/// </summary>
	[System.Web.Script.Services.GenerateScriptType(typeof(SalDecimal))]
[System.Web.Script.Services.GenerateScriptType(typeof(SalDate))]
	[WebServiceBinding(ConformsTo = System.Web.Services.WsiProfiles.BasicProfile1_1)]
	[WebService(Namespace="NordeDex")]
	[System.Web.Script.Services.ScriptService]
	[Vallara.TD.Runtime.Web.RequiresAuthenticationAttribute]
	public class DateiarchivEinzeln : SalWebService, IDateiarchivEinzeln {
		
		private IDateiarchivEinzeln root;
		
		/// <summary>
		/// As in AdressenKopf, the parameterless constructor makes the service its own root, and
		/// the other constructor accepts a substitute IDateiarchivEinzeln.
		/// </summary>
		public DateiarchivEinzeln() {
			root = this;
		}
		
		public DateiarchivEinzeln(IDateiarchivEinzeln alternateRoot) {
			root = alternateRoot;
		}
		
		/// <summary>
		/// Loads the entry for one reference ID into a new fcDateiarchiv by calling
		/// GetDateienByRefId with true as its second argument. It returns that single object, where
		/// oGetDateiarchiv returns an array.
		/// </summary>
		[WebMethod(EnableSession=true)]
		[System.Web.Script.Services.ScriptMethod(ResponseFormat=System.Web.Script.Services.ResponseFormat.Json)]
		public virtual fcDateiarchiv oGetDatei(SalDecimal nRefID_p) {
			CheckSecurity();
			
			fcDateiarchiv oDateiarchiv_l = new fcDateiarchiv();
			oDateiarchiv_l.GetDateienByRefId(nRefID_p, true);
			return oDateiarchiv_l;
		}
	}
}
