/*
 * Declares the contracts of a web-facing program: one script-callable web service class, a static
 * class of handlers for runtime error events, and many interfaces. The interfaces fall into two
 * groups. Service contracts take numeric keys or request objects and hand back single fc objects
 * or SalArray lists. IVarLookupFunClass-derived contracts return SalDecimal, bool, string or fc
 * values and often receive their data objects as parameters. Several interfaces take the same ID
 * and type pair in different argument orders, and both values are SalDecimal, so a swapped call
 * still compiles.
 */
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Database;
using Vallara.TD.Runtime.Data;
using System.Web.Script.Services;
using System.Web.Services;


namespace NordeDex
{
	/// <summary>
	/// ScriptService and the two GenerateScriptType attributes let ASP.NET AJAX script call this
	/// service and emit client-side type definitions for SalDate and SalDecimal, so those runtime
	/// value types can cross into script; WebServiceBinding declares WS-I Basic Profile 1.1
	/// conformance for the SOAP binding.
	/// </summary>
	[ScriptService()]
	[WebService(Namespace="NordeDex")]
	[WebServiceBinding(ConformsTo=WsiProfiles.BasicProfile1_1)]
	[GenerateScriptType(typeof(SalDate))]
	[GenerateScriptType(typeof(SalDecimal))]
	public class dlgGestell:SalWebService,IdlgGestell
	{
		/// <summary>
		/// Root through which the instance reaches its IdlgGestell contract; it is typed as the
		/// interface, so another implementation can stand in for this object.
		/// </summary>
		private IdlgGestell _;
		
		/// <summary>
		/// Used when the service is created with no arguments: _ points back at this instance, so
		/// on this path it is never null.
		/// </summary>
		public dlgGestell()
		{
			_=this;
		}
		
		/// <summary>
		/// Lets a caller supply another IdlgGestell as the root; the argument is stored without a
		/// null check, so passing null leaves _ null.
		/// </summary>
		public dlgGestell(IdlgGestell alternateRoot)
		{
			_=alternateRoot;
		}
	}
	
	/// <summary>
	/// Static handlers that receive the runtime's error event args. They keep no state of their
	/// own, so repeated or concurrent events do not affect each other.
	/// </summary>
	public class MobileApp
	{
		public static void SqlError(SqlErrorMsgEventArgs WindowsMsgArgs)
		{
		}
		
		public static void SessionError(SqlErrorMsgEventArgs WindowsMsgArgs)
		{
		}
		
		/// <summary>
		/// Sets Processed on the passed args to true, while SqlError and SessionError leave their
		/// SqlErrorMsgEventArgs as they came.
		/// </summary>
		public static void NetException(WindowsMsgEventArgs WindowsMsgArgs)
		{
			WindowsMsgArgs.Processed=true;
		}
	}
	
	/// <summary>
	/// Most queries here identify an address by the pair (address ID, address type) in that order.
	/// oGetModule takes only the ID, oGetSpezifikationen takes no key, and oGetVorgang adds the
	/// bool bAbgeschlossen_p.
	/// </summary>
	public interface IAdressenKopf
	{
		fcPageAdressenKopf oInit();
		fcAdresse oGetAdresse(fcAdresse cAdresse_p);
		/// <summary>
		/// Takes (ID, type), the reverse of IVorgang.oGetAdresse, which takes (type, ID).
		/// </summary>
		fcAdresse oGetAdresseByID(SalDecimal nID_p, SalDecimal nAdressTyp_p);
		SalArray<fcDateiarchiv> oGetDateiarchiv(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p);
		fcDateiarchivRef oGetDateiarchivRef(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p);
		SalArray<fcGestell> oGetGestelle(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p);
		SalArray<fcKlassifikator> oGetKlassifikatoren(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p);
		SalArray<fcAdresseMitarbeiter> oGetMitarbeiter(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p);
		SalArray<fcKundenModul> oGetModule(SalDecimal nAdressID_p);
		fcSpezifikationen oGetSpezifikationen();
		fcUmsätze oGetUmsätze(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p);
		SalArray<fcVorgang> oGetVorgang(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p, bool bAbgeschlossen_p);
		/// <summary>
		/// These four share one signature and one result type and differ only in name, so the
		/// method called is the only thing that selects between them.
		/// </summary>
		SalArray<fcDokumentKopf> oGetAG(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p);
		SalArray<fcDokumentKopf> oGetAU(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p);
		SalArray<fcDokumentKopf> oGetBA(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p);
		SalArray<fcDokumentKopf> oGetBS(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p);
		SalDecimal debug(bool b1, bool b2, bool b3);
	}
	
	public interface IAdressenUebersicht
	{
		SalArray<fcAdresse> oGetAdressen(fcAdresse cAdresse_p);
	}
	
	/// <summary>
	/// SetFormatierungLand takes an fcLand, the same type GetFormatierungLand returns, but reports
	/// back only a SalDecimal.
	/// </summary>
	public interface IConfig
	{
		fcLaender GetLaender();
		fcLand GetFormatierungLand();
		SalDecimal SetFormatierungLand(fcLand cLand_p);
	}
	
	public interface IDateiarchiv
	{
		SalArray<fcDateiarchiv> oGetDateien(fcDateiarchivRef cRef_p);
	}
	
	public interface IDateiarchivEinzeln
	{
		fcDateiarchiv oGetDatei(SalDecimal nRefID_p);
	}
	
	public interface IDateiarchivUpload
	{
		/// <summary>
		/// Takes the same four parameters, in the same order, as IfcDateiarchiv.Insert, which names
		/// the third one sFileTyp_p.
		/// </summary>
		SalDecimal oUpload(byte[] binFile_p, string sFileName_p, string sFileType_p, fcDateiarchivRef cRef_p);
	}
	
	public interface IDokument
	{
		fcDokumentConfig oGetConfig(fcDokumentConfig cConfig_p);
		string oGetDatei(SalDecimal nID_p);
		/// <summary>
		/// Takes (type, ID) while oGetDateiarchivRef below takes (ID, type).
		/// </summary>
		SalArray<fcDateiarchiv> oGetDateiarchiv(SalDecimal nDokTyp_p, SalDecimal nDokID_p);
		fcDateiarchivRef oGetDateiarchivRef(SalDecimal nDokID_p, SalDecimal nDokTyp_p);
		fcDokumentKopf oGetDokument(fcDokumentKopf cDokument_p);
		/// <summary>
		/// The type parameter here and in oGetTermine is named nDokTyp_i rather than _p; the order
		/// is (ID, type).
		/// </summary>
		SalArray<fcPosition> oGetPositionen(SalDecimal nDokID_p, SalDecimal nDokTyp_i);
		SalArray<fcKalenderTermin> oGetTermine(SalDecimal nDokID_p, SalDecimal nDokTyp_i);
	}
	
	public interface IDokumentTicker
	{
		fcTickerParameter oPopulateParameter(fcTickerParameter cTickerParameter_p);
		SalArray<fcTickerDokument> oPopulateDokumente(fcTickerParameter cTickerParameter_p);
	}
	
	public interface IDokumentTickerAuswahl
	{
		fcTicker oInitTicker(fcFirmaMitarbeiter cMitarbeiter_p);
		SalArray<fcFirmaMitarbeiter> oInitMitarbeiter();
		SalArray<fcBereich> oInitBereich();
	}
	
	public interface IDokumentUebersicht
	{
		SalArray<fcDokumentKopf> oGetDokumente(fcDokumentKopf cDokument_p);
	}
	
	public interface IDokumentUebersichtFree
	{
		SalArray<fcDokumentKopf> oLogin(fcLoginFree cLogin_p);
	}
	
	public interface IFirma
	{
		fcFirma oGetFirma();
		SalArray<fcFirmaMitarbeiter> oGetMitarbeiter();
	}
	
	public interface IKalender
	{
		fcKalenderZeitraum GetZeitraum(SalDecimal nTyp_p, SalDecimal nMonat_p);
		fcKalenderZeitraum oGetZeitraumInit(SalDecimal nMonat_p, SalDate dTag_p);
		fcKalenderConfig oGetConfig();
		fcKalenderZeitraum oGetZeitraumNext(SalDecimal nMonat_p);
		fcKalenderZeitraum oGetZeitraumPrevious(SalDecimal nMonat_p);
		SalArray<fcKalenderTermin> oGetTermine(SalDate dTag_p);
	}
	
	public interface ILogin
	{
		string oLogin(string sDatenbank_p, string sNutzer_p, string sPasswort_p);
		string oTest();
		string oGetOneDatabase();
	}
	
	public interface IMain
	{
		fcPageMain oInit();
		SalDate oGetToday();
	}
	
	public interface ILogout
	{
		SalDecimal oLogout();
	}
	
	public interface IVorgang
	{
		/// <summary>
		/// Takes the record ID first, then address ID and type. oGetAdresse below reverses the
		/// address pair to (type, ID), and oGetDateiarchiv puts the record ID last.
		/// </summary>
		fcVorgang oPopulate(SalDecimal nID_p, SalDecimal nAdressID_p, SalDecimal nAdressTyp_p);
		fcAdresse oGetAdresse(SalDecimal nAdressTyp_p, SalDecimal nAdressID_p);
		SalArray<fcDateiarchiv> oGetDateiarchiv(SalDecimal nAdressID_p, SalDecimal nAdressTyp_p, SalDecimal nVorgangID_p);
		fcDateiarchivRef oGetDateiarchivRef(fcVorgang cVorgang_p);
		fcPageVorgang oInit();
	}
	
	/// <summary>
	/// Start and stop methods come in pairs next to oKommen and oGehen. Only oProjektStart and
	/// oFahrtStart take an argument and no stop method takes any, so whatever a stop acts on cannot
	/// come from its arguments.
	/// </summary>
	public interface IZeiterfassung
	{
		fcPageZeiterfassung oInit();
		SalDecimal oKommen();
		SalDecimal oProjektStart(fcZeiterfassung cProjekt_p);
		SalDecimal oProjektStop();
		SalDecimal oFahrtStart(fcSpedition cSpedition_p);
		SalDecimal oFahrtStop();
		SalDecimal oPauseStart();
		SalDecimal oPauseStop();
		SalDecimal oGehen();
		SalArray<fcZeiterfassung> oGetZeiten();
		SalArray<fcSpedition> oGetSpeditionen();
	}
	
	public interface IdlgDokumentConfig
	{
		bool oChangePrieseShowStandard(bool bSet_p);
		bool oChangePrieseShow(bool bSet_p);
	}
	
	public interface IdlgKalenderConfig
	{
		bool oChangeKalenderAnsicht(SalDecimal nMonat_p);
	}
	
	/// <summary>
	/// The string members GetFrom, GetIntoInstance, GetIntoLocalArray and GetWhere recur, with
	/// small variations, in IfcAdresseMitarbeiter, IfcBereich, IfcKlassifikator, IfcKundenModul,
	/// IfcFirma, IfcFirmaMitarbeiter and IfcDokumentKopf. Several of those use
	/// GetIntoParameterArray in place of GetIntoLocalArray.
	/// </summary>
	public interface IfcAdresse:IVarLookupFunClass
	{
		SalDecimal Clear();
		SalDecimal GetAdresse();
		/// <summary>
		/// Returns only a SalDecimal, so anything it yields beyond that number must reach the
		/// caller through the passed SalArray or the instance itself.
		/// </summary>
		SalDecimal GetAdressen(SalArray<fcAdresse> cAdressen_p);
		SalDecimal MakeGoogleMaps();
		SalDecimal MakeMailBetreff();
		string GetFrom();
		string GetIntoInstance();
		string GetIntoLocalArray();
		string GetWhere();
	}
	
	public interface IfcAdresseMitarbeiter:IVarLookupFunClass
	{
		SalDecimal Clear();
		SalDecimal GetMitarbeiter();
		SalDecimal GetMitarbeiterListe(SalArray<fcAdresseMitarbeiter> cAdresseMitarbeiterListe_p, bool bAll_p);
		string GetFrom();
		string GetIntoInstance();
		string GetIntoParameterArray();
		string GetWhere();
	}
	
	public interface IfcBereich:IVarLookupFunClass
	{
		SalDecimal Clear();
		SalDecimal GetBereich();
		SalDecimal GetBereiche(SalArray<fcBereich> cBereiche_p, bool bAll_p);
		string GetFrom();
		string GetIntoInstance();
		string GetIntoParameterArray();
		string GetWhere();
	}
	
	public interface IfcConfig:IVarLookupFunClass
	{
		bool GetShowPreis();
		fcDokumentConfig GetDokumentConfig();
		SalDecimal Reset();
		SalDecimal PopulateLaender();
		/// <summary>
		/// Takes both the country list and the selected fcLand as arguments and returns a
		/// SalDecimal. IConfig instead returns both objects from GetLaender and
		/// GetFormatierungLand.
		/// </summary>
		SalDecimal GetLaenderUndFormatierung(fcLaender cLaender_p, fcLand cFormatierungLand_p);
		SalDecimal SetFormatierungLand(fcLand cFormatierungLand_p);
	}
	
	public interface IfcDateiarchiv:IVarLookupFunClass
	{
		SalDecimal GetDateienAdressen(SalDecimal nAdressTyp_p, SalDecimal nAdressID_p, SalArray<fcDateiarchiv> cDateien_p);
		SalDecimal GetDateienDokumente(SalDecimal nDokTyp_p, SalDecimal nDokID_p, SalArray<fcDateiarchiv> cDateien_p);
		SalDecimal GetDateienVorgänge(SalDecimal nAdressTyp_p, SalDecimal nAdressID_p, SalDecimal nVorgangID_p, SalArray<fcDateiarchiv> cDateien_p);
		/// <summary>
		/// bExport_p also appears on GetDateienByRefId. Export takes an fcSqlHandle and returns a
		/// bool, and IfcDateiarchivRef.Insert takes the same handle type.
		/// </summary>
		SalDecimal GetDateien(fcDateiarchivRef cDateiarchivRef_p, SalArray<fcDateiarchiv> cDateien_p, bool bExport_p);
		SalDecimal GetDateienByRefId(SalDecimal nRefID_p, bool bExport_p);
		SalDecimal Insert(byte[] binFile_p, string sFileName_p, string sFileTyp_p, fcDateiarchivRef cRef_p);
		SalDecimal ConvertAliasToRegister(fcDateiarchivRegister cRegister_p);
		bool Export(fcSqlHandle cSql_p);
	}
	
	public interface IfcDateiarchivRef:IVarLookupFunClass
	{
		SalDecimal Insert(SalDecimal nIdItem_p, fcSqlHandle cSql_p);
		SalDecimal Init();
	}
	
	public interface IfcDateiarchivRegister:IVarLookupFunClass
	{
		/// <summary>
		/// Thirteen parameters: one ID, one name and eleven bools, nine of them bAnzeige flags. All
		/// are positional, so two adjacent flags can be swapped without a compile error.
		/// </summary>
		SalDecimal Init(SalDecimal nID_p, string sName_p, bool bKzIntern_p, bool bRestrictedAccess_p, bool bAnzeigeOPER_p, bool bAnzeigeOPAR_p, bool bAnzeigeAdressen_p, bool bAnzeigeProdukte_p, bool bAnzeigeBS_p, bool bAnzeigeAU_p, bool bAnzeigeVG_p, bool bAnzeigeFirma_p, bool bAnzeigeGestelle_p);
	}
	
	public interface IfcDateiarchivRegisterList:IVarLookupFunClass
	{
		SalDecimal Populate();
		/// <summary>
		/// Looks up by a string and returns an fcDateiarchivRegister; the contract does not say
		/// what comes back when nothing matches.
		/// </summary>
		fcDateiarchivRegister IsRegister(string sRegister_p);
	}
	
	public interface IfcDokumentConfig:IVarLookupFunClass
	{
		SalDecimal Load();
		SalDecimal SetPreiseShowStandard(bool bPreiseShowStandard_p);
		/// <summary>
		/// Overload with an extra bSave_p; the one-argument form above leaves that flag to the
		/// implementation.
		/// </summary>
		SalDecimal SetPreiseShowStandard(bool bPreiseShowStandard_p, bool bSave_p);
		SalDecimal SetPreiseShow(bool bPreiseShow_p);
	}
	
	public interface IfcDokumentKopf:IVarLookupFunClass
	{
		SalDecimal Finish();
		SalDecimal FinishStatus();
		SalDecimal SetDokTyp();
		SalDecimal SetWaehrung(string sWaehrung_p);
		SalDecimal GetDokument();
		/// <summary>
		/// GetDokumente and the four string members below also take an fcLoginFree, so their
		/// results can vary with that object as well as with the instance.
		/// </summary>
		SalDecimal GetDokumente(SalArray<fcDokumentKopf> cDok_p, fcLoginFree cLogin_p);
		SalDecimal MakeMailBetreff();
		string GetFrom(fcLoginFree cLoginFree_p);
		string GetIntoInstance(fcLoginFree cLogin_p);
		string GetIntoLocalArray(fcLoginFree cLogin_p);
		string GetWhere(fcLoginFree cLogin_p);
	}
	
	public interface IfcFirma:IVarLookupFunClass
	{
		SalDecimal Clear();
		SalDecimal GetFirma();
		string GetFrom();
		string GetIntoInstance();
	}
	
	public interface IfcFirmaMitarbeiter:IVarLookupFunClass
	{
		SalDecimal Clear();
		SalDecimal GetMitarbeiter();
		SalDecimal GetMitarbeiterListe(SalArray<fcFirmaMitarbeiter> cMitarbeiterListe_p, bool bAll_p);
		/// <summary>
		/// Overload adding sWhere_p, the same kind of string GetWhere(string) takes below.
		/// </summary>
		SalDecimal GetMitarbeiterListe(SalArray<fcFirmaMitarbeiter> cMitarbeiterListe_p, bool bAll_p, string sWhere_p);
		bool IsKlarName(string sMitarbeiter_p);
		string GetFrom();
		string GetIntoInstance();
		string GetIntoParameterArray();
		string GetWhere(string sWhere_p);
	}
	
	public interface IfcGestell:IVarLookupFunClass
	{
		SalDecimal Populate(SalDecimal nAdressTyp_p, SalDecimal nAdressID_p, SalArray<fcGestell> cGestelle_rp);
		SalDecimal Init();
	}
	
	public interface IfcKalenderConfig:IVarLookupFunClass
	{
		SalDecimal Load();
		SalDecimal SetKalenderAnsicht(SalDecimal nMonat_p);
	}
	
	public interface IfcKalenderFilter:IVarLookupFunClass
	{
		string GetSqlWhereDokFrei();
		string GetSqlWhereUKF();
		string GetSqlWhereMitarbeiter();
		/// <summary>
		/// sMitarbeiter_rp is passed by ref, so besides returning the bool the implementation can
		/// rewrite the caller's string.
		/// </summary>
		bool MitarbeiterInFilter(ref string sMitarbeiter_rp);
		SalDecimal Populate();
		string MakeMitarbeiterToKurzname(string sMitarbeiter_p);
	}
	
	public interface IfcKalenderTag:IVarLookupFunClass
	{
		SalDecimal Init(SalDate dTag_p);
		SalDecimal Hide();
	}
	
	public interface IfcKalenderTermin:IVarLookupFunClass
	{
		SalDecimal InitDokument(SalDecimal nTyp_p, SalDecimal nDokTyp_p, SalDecimal nDokNr_p, SalDate dVon_p, SalDate dBis_p, string sText_p, string sMitarbeiter_p);
		/// <summary>
		/// Returns a SalDecimal rather than a bool, so a caller cannot use the result directly as a
		/// C# condition.
		/// </summary>
		SalDecimal IsLaterThan(fcKalenderTermin cTermin_p);
		SalDecimal InitTermin(SalDecimal nID_p, SalDecimal nTyp_p, SalDecimal nSubTyp_p, SalDate dVon_p, SalDate dBis_p, string sBetreff_p, string sText_p, string sMitarbeiter_p);
		SalDecimal InitUrlaubFreiKrank(SalDecimal nID_p, SalDecimal nSubTyp_p, string sMitarbeiter_p);
		SalDecimal InitVorgang(SalDecimal nID_p, SalDecimal nTyp_p, SalDecimal nVorgangID_p, SalDate dVon_p, SalDate dBis_p, string sBetreff_p, string sMitarbeiter_p);
		SalDecimal MakeBetreff();
		SalDecimal MakeZeit();
		bool Populate(SalDate dTag_p, SalArray<fcKalenderTermin> cTermine_rp);
		/// <summary>
		/// These methods, PopulateFrei, PopulateUKF, PopulateVorgang and Sort take nTermin_rp by
		/// ref. One counter can therefore be threaded through several calls in a row, and each call
		/// may change it. The third PopulateDokument overload takes neither a counter nor a date
		/// range.
		/// </summary>
		SalDecimal PopulateDokument(SalDecimal nDokTyp_p, SalDecimal nDokID_p, SalDate dTagVon_p, SalDate dTagBis_p, ref SalDecimal nTermin_rp, SalArray<fcKalenderTermin> cTermine_rp);
		SalDecimal PopulateDokument(SalDecimal nDokTyp_p, SalDate dTagVon_p, SalDate dTagBis_p, ref SalDecimal nTermin_rp, SalArray<fcKalenderTermin> cTermine_rp);
		SalDecimal PopulateDokument(SalDecimal nDokTyp_p, SalDecimal nDokID_p, SalArray<fcKalenderTermin> cTermine_rp);
		SalDecimal PopulateFrei(SalDate dTagVon_p, SalDate dTagBis_p, ref SalDecimal nTermin_rp, SalArray<fcKalenderTermin> cTermine_rp);
		SalDecimal PopulateUKF(SalDate dTag_p, ref SalDecimal nTermin_rp, SalArray<fcKalenderTermin> cTermine_rp);
		SalDecimal PopulateVorgang(SalDecimal nTyp_p, SalDate dTagVon_p, SalDate dTagBis_p, ref SalDecimal nTermin_rp, SalArray<fcKalenderTermin> cTermine_rp);
		SalDecimal SetKunde(SalDecimal nAdressTyp_p, SalDecimal nAdressID_p, string sMcode_p);
		SalDecimal Sort(ref SalDecimal nTermin_rp, SalArray<fcKalenderTermin> cTermine_rp);
	}
	
	public interface IfcKalenderZeitraum:IVarLookupFunClass
	{
		SalDecimal Init(bool bMonat_p, SalDate dHeute_p);
		SalDecimal InitTag(SalDecimal nNumme_p, SalDate dTag_p);
		SalDecimal HideTag(SalDecimal nNumme_p);
		SalDecimal Populate();
	}
	
	public interface IfcKlassifikator:IVarLookupFunClass
	{
		SalDecimal Clear();
		SalDecimal GetKlassifikatoren(SalArray<fcKlassifikator> cKlassifikatoren_p);
		string GetFrom();
		string GetIntoInstance();
		string GetIntoParameterArray();
		string GetWhere();
	}
	
	public interface IfcKundenModul:IVarLookupFunClass
	{
		SalDecimal Clear();
		SalDecimal GetModule(SalArray<fcKundenModul> cModule_p);
		string GetFrom();
		string GetIntoInstance();
		string GetIntoParameterArray();
		string GetWhere();
	}
	
	public interface IfcLaender:IVarLookupFunClass
	{
		SalDecimal Populate();
		fcLand GetLand(SalDecimal nId_p);
	}
	
	public interface IfcLand:IVarLookupFunClass
	{
		SalDecimal Init(SalDecimal nId_p, string sName_p, string sIsoCode_p);
	}
	
	public interface IfcPage:IVarLookupFunClass
	{
		SalDecimal _Init();
	}
	
	/// <summary>
	/// Each derived page interface redeclares _Init with the same signature, which hides
	/// IfcPage._Init. A class implementing one of them satisfies both declarations with a single
	/// public _Init, and the compiler warns about the hiding unless new is added.
	/// </summary>
	public interface IfcPageAdressenKopf:IfcPage
	{
		SalDecimal _Init();
	}
	
	public interface IfcPageMain:IfcPage
	{
		SalDecimal _Init();
	}
	
	public interface IfcPageVorgang:IfcPage
	{
		SalDecimal _Init();
	}
	
	/// <summary>
	/// Derives from IVarLookupFunClass rather than IfcPage and declares Init, not _Init, so it
	/// cannot be passed where an IfcPage is expected.
	/// </summary>
	public interface IfcPageZeiterfassung:IVarLookupFunClass
	{
		SalDecimal Init();
	}
	
	public interface IfcPosition:IVarLookupFunClass
	{
		SalDecimal GetPositionen(SalDecimal nDokID_p, SalDecimal nDokTyp_p, SalArray<fcPosition> cPositionen_p);
	}

	/// <summary>
	/// The logout service under its short name: the same shape as ILogout.
	/// </summary>
	public interface d
	{
		SalDecimal oLogout();
	}

	/// <summary>
	/// Marker interfaces with no members: implementing one needs no code, as dlgGestell does with
	/// IdlgGestell, and they serve only for typing and type tests.
	/// </summary>
	public interface IKeineBerechtigung { }
	public interface IMainAdressen { }
	public interface IMainAuswertungen { }
	public interface IdlgGestell { }
	public interface IdlgKalenderTermin { }

	/// <summary>
	/// These add no members either, but an implementer still has to meet whatever
	/// IVarLookupFunClass requires.
	/// </summary>
	public interface IfcLogin:IVarLookupFunClass { }
	public interface IfcLoginFree:IVarLookupFunClass { }
	public interface IfcTest:IVarLookupFunClass { }
	public interface IfcTest2:IVarLookupFunClass { }
	public interface IfcDatebase:IVarLookupFunClass { }
	public interface IfcSpezifikationen:IVarLookupFunClass { }
	public interface IfcTickerDokument:IVarLookupFunClass { }
}
