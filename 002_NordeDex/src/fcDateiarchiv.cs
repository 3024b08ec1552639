/*
 * Finds archived files attached to a reference made of a module and up to seven IDs, and can copy
 * their content to a per-session folder for download. The public wrappers build an
 * fcDateiarchivRef and pass it to GetDateien. GetDateien lists the matching DOKARCHIVREF/DOKARCHIV
 * rows into an array. GetDateienByRefId loads one such row into this object. Either can call
 * Export, which reads the bytes from DOKARCHIVDATEN through a handle set to the file's year and
 * writes them below sDir_i and sDateiarchivServer_i. Insert goes the other way: it writes an
 * upload there and lets ToolsMobile.exe store it. All paths, rights and settings come from the
 * session's cSystem_g, and sErrorSql holds the statement being run.
 */
using System;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Data;
using Vallara.TD.Runtime.Database;
using Vallara.TD.Runtime.Flat;
using Vallara.TD.Runtime.Web;

namespace NordeDex
{
	public class fcDateiarchiv : SalFunctionalClass, IfcDateiarchiv, IVarLookupFunClass
	{
		/// <summary>The files of an address (reference: module = address type, Ref1 = address).</summary>
		public virtual SalDecimal GetDateienAdressen(SalDecimal nAdressTyp_p, SalDecimal nAdressID_p, SalArray<fcDateiarchiv> cDateien_p)
		{
			return GetDateienReferenz(nAdressTyp_p, nAdressID_p, 0, 0, cDateien_p);
		}
		/// <summary>The files of the reference of that layout (the other references 0), listed by GetDateien.</summary>
		private SalDecimal GetDateienReferenz(SalDecimal nModul_p, SalDecimal nRef1_p, SalDecimal nRef2_p, SalDecimal nRef5_p, SalArray<fcDateiarchiv> cDateien_p)
		{
			fcDateiarchivRef cRef_l = new fcDateiarchivRef();
			// Init runs before the fields are set. Ref3 and Ref4 keep whatever Init gives them,
			// and GetDateien filters on a reference only when it is not -1.
			cRef_l.Init();
			cRef_l.nModul_i = nModul_p;
			cRef_l.nRef1_i = nRef1_p;
			cRef_l.nRef2_i = nRef2_p;
			cRef_l.nRef5_i = nRef5_p;
			return GetDateien(cRef_l, cDateien_p, false);
		}
		/// <summary>
		/// Reads the file of an archive reference into this object, and with bExport_p writes its
		/// content to the session folder for download. Returns 1 when found, else 0.
		/// </summary>
		public virtual SalDecimal GetDateienByRefId(SalDecimal nRefID_p, bool bExport_p)
		{
			GetDateienByRefContext JAR_l = new GetDateienByRefContext(this);
			JAR_l.nRefID_p = nRefID_p;
			JAR_l.bExport_p = bExport_p;
			JAR_l.cSqlDateiarchiv_f = new fcSqlHandle();
			JAR_l.cSqlJahrgang_f = new fcSqlHandle();
			// Like GetDateien: nothing is read unless archive module 28 is licensed.
			if (!((Globals)GlobalSessionState.Get).cSystem_g.Modul(28))
				return 0;
			JAR_l.cSqlDateiarchiv_f.SetDateiarchiv();
			// The inner join means nCount_f is 0 both when the reference ID is unknown and when it
			// points to no document.
			JAR_l.nCount_f = GlobalDefinitions.SelectInto(JAR_l.cSqlDateiarchiv_f, "SELECT\tR.ID, A.DATEITYP, A.ALIAS, A.DATEINAME, A.ID, A.JAHRGANG\r\nFROM\tSYSADM.DOKARCHIVREF R\r\nJOIN SYSADM.DOKARCHIV A ON R.ID_DOKUMENT = A.ID\r\nWHERE\tR.ID = :nRefID_p\r\nINTO\t:nID_f, :sTyp_f, :sAlias_f, :sDateiname_f, :nItemID_f, :nJahrgang_f", JAR_l, 10058, 1);
			if (JAR_l.nCount_f == 0)
				return 0;
			nID_i = JAR_l.nID_f;
			// An empty alias falls back to the stored file name, the same rule GetDateien uses.
			sAlias_i = JAR_l.sAlias_f == "" ? JAR_l.sDateiname_f : JAR_l.sAlias_f;
			sTyp_i = JAR_l.sTyp_f;
			nItemID_i = JAR_l.nItemID_f;
			nJahrgang_i = JAR_l.nJahrgang_f;
			sName_i = JAR_l.sDateiname_f;
			if (JAR_l.bExport_p)
				Export(JAR_l.cSqlJahrgang_f);
			// The year handle is disconnected even when no export ran.
			JAR_l.cSqlJahrgang_f.Disconnect();
			return 1;
		}
		/// <summary>The files of a document (reference: module = document type, Ref1 = document).</summary>
		public virtual SalDecimal GetDateienDokumente(SalDecimal nDokTyp_p, SalDecimal nDokID_p, SalArray<fcDateiarchiv> cDateien_p)
		{
			return GetDateienReferenz(nDokTyp_p, nDokID_p, 0, 0, cDateien_p);
		}
		/// <summary>The files of a case (reference: module 80, Ref1 = address type, Ref2 = address, Ref5 = case).</summary>
		public virtual SalDecimal GetDateienVorgänge(SalDecimal nAdressTyp_p, SalDecimal nAdressID_p, SalDecimal nVorgangID_p, SalArray<fcDateiarchiv> cDateien_p)
		{
			return GetDateienReferenz(80, nAdressTyp_p, nAdressID_p, nVorgangID_p, cDateien_p);
		}

		/// <summary>
		/// Open flags, combined with OR when a file is opened in Insert and in Export. LoadAppMode
		/// is passed to LoadAppAndWait.
		/// </summary>
		private const long OF_Write = 1;
		private const long OF_Create = 4096;
		private const long OF_Binary = 65536;
		private const long LoadAppMode = 2;

		IfcDateiarchiv root;
		private class GetDateienContext : SalFunctionContext
		{
			public fcDateiarchivRef cDateiarchivRef_p;
			public SalArray<fcDateiarchiv> cDateien_p;
			public bool bExport_p;
			public string sAlias_f;
			public string sDateiname_f;
			public string sTyp_f;
			public string sWhere_f;
			public SalDecimal nCount_f;
			public SalDecimal nID_f;
			public SalDecimal nInd_f;
			public SalDecimal nItemID_f;
			public SalDecimal nJahrgang_f;
			public SalDecimal nPos_f;
			public SalDecimal nSize_f;
			public SalDecimal nTest;
			public byte[] binDatei_f;
			public int hFile_f;
			public fcSqlHandle cSqlDateiarchiv_f;
			public fcSqlHandle cSqlJahrgang_f;
			public fcDateiarchivRegister cRegister_f;
			public GetDateienContext(IVariableLookup pCtx) : base(pCtx) { }
		}
		private class GetDateienByRefContext : SalFunctionContext
		{
			public SalDecimal nRefID_p;
			public bool bExport_p;
			public string sAlias_f;
			public string sDateiname_f;
			public string sTyp_f;
			public SalDecimal nCount_f;
			public SalDecimal nID_f;
			public SalDecimal nInd_f;
			public SalDecimal nItemID_f;
			public SalDecimal nJahrgang_f;
			public SalDecimal nSize_f;
			public SalDecimal nTest;
			public byte[] binDatei_f;
			public int hFile_f;
			public fcSqlHandle cSqlDateiarchiv_f;
			public fcSqlHandle cSqlJahrgang_f;
			public GetDateienByRefContext(IVariableLookup pCtx) : base(pCtx) { }
		}
		private class ExportContext : SalFunctionContext
		{
			public fcSqlHandle cSql_p;
			public int hFile_f;
			public byte[] binDatei_f;
			public string sPfadServer_f;
			public string sPfadClient_f;
			public string sSession_f;
			public SalDecimal nInd_f;
			public ExportContext(IVariableLookup pCtx) : base(pCtx) { }
		}
		public SalDecimal nID_i = 0;
		public SalDecimal nItemID_i = 0;
		public SalDecimal nJahrgang_i = 0;
		public string sAlias_i = string.Empty;
		public string sName_i = string.Empty;
		public string sPfadClient_i = string.Empty;
		public string sTyp_i = string.Empty;
		public string sRegister_i = string.Empty;
		public fcDateiarchiv() : base()
		{
			root = this;
		}
		public fcDateiarchiv(IfcDateiarchiv alternateRoot) : base()
		{
			root = alternateRoot;
		}
		/// <summary>
		/// Accepts a path only if, once fully resolved, it lies strictly inside the folder. For
		/// example, with folder C:\a\s1, the path C:\a\s1\..\b.txt resolves to C:\a\b.txt and is
		/// refused. The folder itself is refused by the length test, and paths that cannot be
		/// resolved return false.
		/// </summary>
		private static bool IsInFolder(string sFolder_p, string sPfad_p)
		{
			try
			{
				// The trailing separator (the system's: the full path is written with it) keeps a
				// sibling such as "abc2" from matching the base "abc".
				string sBase_l = System.IO.Path.GetFullPath(sFolder_p).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
				string sFull_l = System.IO.Path.GetFullPath(sPfad_p);
				return sFull_l.Length > sBase_l.Length && sFull_l.StartsWith(sBase_l, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception)
			{
				return false;
			}
		}
		/// <summary>
		/// Lists the files of a reference into cDateien_p from index 0, and exports each one when
		/// bExport_p is set. The module is always a condition. Each of Ref1 to Ref5 adds a bound
		/// condition unless it is -1, so 0 still filters for ID_REF2 = 0. A.LINK IS NULL keeps only
		/// rows whose archive entry has no link.
		/// </summary>
		public virtual SalDecimal GetDateien(fcDateiarchivRef cDateiarchivRef_p, SalArray<fcDateiarchiv> cDateien_p, bool bExport_p)
		{
			GetDateienContext JAR_l = new GetDateienContext(this);
			SalDecimal result = (SalDecimal)0;
			bool bFetch_l;
			JAR_l.cDateiarchivRef_p = cDateiarchivRef_p;
			JAR_l.cDateien_p = cDateien_p;
			JAR_l.bExport_p = bExport_p;
			JAR_l.sAlias_f = string.Empty;
			JAR_l.sDateiname_f = string.Empty;
			JAR_l.sTyp_f = string.Empty;
			JAR_l.sWhere_f = string.Empty;
			JAR_l.nCount_f = 0;
			JAR_l.nID_f = 0;
			JAR_l.nInd_f = 0;
			JAR_l.nItemID_f = 0;
			JAR_l.nJahrgang_f = 0;
			JAR_l.nPos_f = 0;
			JAR_l.nSize_f = 0;
			JAR_l.nTest = 0;
			JAR_l.hFile_f = 0;
			JAR_l.cSqlDateiarchiv_f = new fcSqlHandle();
			JAR_l.cSqlJahrgang_f = new fcSqlHandle();
			JAR_l.cRegister_f = new fcDateiarchivRegister();
			if (!((Globals)GlobalSessionState.Get).cSystem_g.Modul(28))
				return (SalDecimal)0;
			// Only parameter names go into the SQL; the values are bound from the context when the
			// statement runs.
			if (JAR_l.cDateiarchivRef_p.nRef1_i != -1)
				JAR_l.sWhere_f = JAR_l.sWhere_f + " AND\r\n\tID_REF1 = :cDateiarchivRef_p.nRef1_i";
			if (JAR_l.cDateiarchivRef_p.nRef2_i != -1)
				JAR_l.sWhere_f = JAR_l.sWhere_f + " AND\r\n\tID_REF2 = :cDateiarchivRef_p.nRef2_i";
			if (JAR_l.cDateiarchivRef_p.nRef3_i != -1)
				JAR_l.sWhere_f = JAR_l.sWhere_f + " AND\r\n\tID_REF3 = :cDateiarchivRef_p.nRef3_i";
			if (JAR_l.cDateiarchivRef_p.nRef4_i != -1)
				JAR_l.sWhere_f = JAR_l.sWhere_f + " AND\r\n\tID_REF4 = :cDateiarchivRef_p.nRef4_i";
			if (JAR_l.cDateiarchivRef_p.nRef5_i != -1)
				JAR_l.sWhere_f = JAR_l.sWhere_f + " AND\r\n\tID_REF5 = :cDateiarchivRef_p.nRef5_i";
			JAR_l.cSqlDateiarchiv_f.SetDateiarchiv();
			((Globals)GlobalSessionState.Get).sErrorSql = "SELECT\tR.ID, A.DATEITYP, A.ALIAS, A.DATEINAME, A.ID, A.JAHRGANG\r\nFROM\tSYSADM.DOKARCHIVREF R\r\nLEFT JOIN SYSADM.DOKARCHIV A ON R.ID_DOKUMENT = A.ID\r\nWHERE\tR.ID_MODUL = :cDateiarchivRef_p.nModul_i" + JAR_l.sWhere_f + " AND\r\n\tA.LINK IS NULL\r\nORDER BY A.ALIAS\r\nINTO\t:nID_f, :sTyp_f, :sAlias_f, :sDateiname_f, :nItemID_f, :nJahrgang_f";
			try
			{
				SqlHandle hSql_l = JAR_l.cSqlDateiarchiv_f.GetHandle();
				SqlStatement cStatement_l = new SqlStatement(true);
				cStatement_l.SQLStatement = ((Globals)GlobalSessionState.Get).sErrorSql;
				Sql.PrepareAndExecute(hSql_l, cStatement_l, new SalContext(JAR_l), true);
			}
			catch (SalSqlException)
			{
				GlobalDefinitions.Fehler(10055);
			}
			// Each fetched row is written into the slot at nCount_f, and nCount_f only grows for
			// rows that are kept. A row skipped for restricted access is therefore overwritten by
			// the next fetch.
			while (true)
			{
				try
				{
					bFetch_l = Sql.FetchNext(JAR_l.cSqlDateiarchiv_f.GetHandle(), ref JAR_l.nInd_f, new SalContext(JAR_l), true);
				}
				catch (SalSqlException)
				{
					bFetch_l = false;
					GlobalDefinitions.Fehler(10055);
				}
				if (!bFetch_l)
					break;
				JAR_l.cDateien_p[(int)(decimal)JAR_l.nCount_f].nID_i = JAR_l.nID_f;
				if (JAR_l.sAlias_f == "")
					JAR_l.cDateien_p[(int)(decimal)JAR_l.nCount_f].sAlias_i = JAR_l.sDateiname_f;
				else
				{
					JAR_l.cDateien_p[(int)(decimal)JAR_l.nCount_f].sAlias_i = JAR_l.sAlias_f;
				}
				JAR_l.cDateien_p[(int)(decimal)JAR_l.nCount_f].sTyp_i = JAR_l.sTyp_f;
				JAR_l.cDateien_p[(int)(decimal)JAR_l.nCount_f].nItemID_i = JAR_l.nItemID_f;
				JAR_l.cDateien_p[(int)(decimal)JAR_l.nCount_f].nJahrgang_i = JAR_l.nJahrgang_f;
				JAR_l.cDateien_p[(int)(decimal)JAR_l.nCount_f].sName_i = JAR_l.sDateiname_f;
				// The text before the first space of the raw alias is looked up as a register
				// name. For example, "Verträge Mietvertrag" has its space at 8 and checks the
				// register "Verträge".
				JAR_l.nPos_f = (SalString.Scan(JAR_l.sAlias_f, " "));
				JAR_l.cRegister_f = ((Globals)GlobalSessionState.Get).cSystem_g.IsDateiarchivRegister(SalString.LeftX(JAR_l.sAlias_f, (long)(decimal)JAR_l.nPos_f));
				JAR_l.cDateien_p[(int)(decimal)JAR_l.nCount_f].ConvertAliasToRegister(JAR_l.cRegister_f);
				// Without right 169, rows in a register marked bRestrictedAccess_i are skipped.
				// Rows with no register are always kept.
				if (!(GlobalDefinitions.Recht(169) == true) && !(JAR_l.cRegister_f == null))
					if (JAR_l.cRegister_f.bRestrictedAccess_i)
						continue;
				if (JAR_l.bExport_p)
					JAR_l.cDateien_p[(int)(decimal)JAR_l.nCount_f].Export(JAR_l.cSqlJahrgang_f);
				JAR_l.nCount_f = JAR_l.nCount_f + 1;
			} // of LOOP
			JAR_l.cSqlDateiarchiv_f.Disconnect();
			JAR_l.cSqlJahrgang_f.Disconnect();
			// Trims the array to the kept rows. The method itself returns 0 in every case.
			Sal.ArraySetUpperBound(JAR_l.cDateien_p, 1, (long)(JAR_l.nCount_f - 1));
			return result;
		}
		/// <summary>
		/// Writes the upload into the session folder, then runs ToolsMobile.exe and waits for it to
		/// store the file against the reference. Returns the tool's exit code, 0 when stored.
		/// </summary>
		public virtual SalDecimal Insert(byte[] binFile_p, string sFileName_p, string sFileTyp_p, fcDateiarchivRef cRef_p)
		{
			int hFile_l;
			string sSession_l;
			string sPfadFile_l;
			string sCmd_l;
			SalDecimal nRes_l;
			SalDecimal result = (SalDecimal)0;
			hFile_l = 0;
			sSession_l = string.Empty;
			sPfadFile_l = string.Empty;
			sCmd_l = string.Empty;
			nRes_l = 0;
			sSession_l = ((Globals)GlobalSessionState.Get).cSystem_g.GetDateiarchivSession();
			// The type is appended directly to the name, so any dot has to come with sFileTyp_p.
			sPfadFile_l = ((Globals)GlobalSessionState.Get).cSystem_g.sDir_i + "\\" + ((Globals)GlobalSessionState.Get).cSystem_g.sDateiarchivServer_i + sSession_l + "\\" + sFileName_p + sFileTyp_p;
			// This check refuses names that would resolve outside the session folder, for example
			// by using "..".
			if (!IsInFolder(((Globals)GlobalSessionState.Get).cSystem_g.sDir_i + "\\" + ((Globals)GlobalSessionState.Get).cSystem_g.sDateiarchivServer_i + sSession_l, sPfadFile_l))
				throw new excFehler("Die Datei " + sPfadFile_l + " konnte nicht geöffnet werden!", null);
			SalFile.Open(ref hFile_l, sPfadFile_l, OF_Create | OF_Write | OF_Binary);
			SalFile.Write(hFile_l, binFile_p, 1000000000);
			SalFile.Close(hFile_l);
			// Each reference goes through NSX onto its own switch. Double quotes are removed from
			// the path so the quoted /FILE argument stays one argument.
			sCmd_l = "ToolsMobile.exe" + " /CMD:FILEARCHIVE" + " /D:" + ((Globals)GlobalSessionState.Get).cSystem_g.sSqlDatabase_i + " /MODUL:" + GlobalDefinitions.NSX(cRef_p.nModul_i) + " /REF1:" + GlobalDefinitions.NSX(cRef_p.nRef1_i) + " /REF2:" + GlobalDefinitions.NSX(cRef_p.nRef2_i) + " /REF3:" + GlobalDefinitions.NSX(cRef_p.nRef3_i) + " /REF4:" + GlobalDefinitions.NSX(cRef_p.nRef4_i) + " /REF5:" + GlobalDefinitions.NSX(cRef_p.nRef5_i) + " /REF6:" + GlobalDefinitions.NSX(cRef_p.nRef6_i) + " /REF7:" + GlobalDefinitions.NSX(cRef_p.nRef7_i) + " /FILE:\"" + sPfadFile_l.Replace("\"", "") + "\"";
			Sal.LoadAppAndWait(sCmd_l, LoadAppMode, ref nRes_l);
			result = nRes_l;
			return result;
		}
		/// <summary>
		/// Removes the register name and the character after it from the alias. For example,
		/// "Verträge Mietvertrag" (20 characters) with the register "Verträge" (8) keeps the right
		/// 20-8-1=11 characters, "Mietvertrag". An empty register name leaves the alias as it is
		/// but still sets sRegister_i.
		/// </summary>
		public virtual SalDecimal ConvertAliasToRegister(fcDateiarchivRegister cRegister_p)
		{
			SalDecimal result = (SalDecimal)0;
			if (!(this.sAlias_i == "" || cRegister_p == null))
			{
				if (cRegister_p.sName_i != "") this.sAlias_i = SalString.RightX(this.sAlias_i, Sal.StrLength(this.sAlias_i) - Sal.StrLength(cRegister_p.sName_i) - 1);
				this.sRegister_i = cRegister_p.sName_i;
			}
			return result;
		}
		public virtual bool Export(fcSqlHandle cSql_p)
		{
			ExportContext JAR_l = new ExportContext(this);
			bool result = false;
			bool bFetch_l;
			JAR_l.cSql_p = cSql_p;
			JAR_l.hFile_f = 0;
			JAR_l.sPfadServer_f = string.Empty;
			JAR_l.sPfadClient_f = string.Empty;
			JAR_l.sSession_f = string.Empty;
			JAR_l.nInd_f = 0;
			// Without a positive year there is nothing to export, and false is returned before any
			// query runs.
			if (!(nJahrgang_i > 0))
				return false;
			// The caller's handle is pointed at this file's year before the DOKARCHIVDATEN query
			// is prepared on it.
			JAR_l.cSql_p.SetJahrgang(nJahrgang_i);
			((Globals)GlobalSessionState.Get).sErrorSql = "SELECT\tDATEN\r\nFROM\tSYSADM.DOKARCHIVDATEN\r\nWHERE\tID = :nItemID_i\r\nINTO\t:binDatei_f";
			try
			{
				SqlHandle hSql_l = JAR_l.cSql_p.GetHandle();
				SqlStatement cStatement_l = new SqlStatement(true);
				cStatement_l.SQLStatement = ((Globals)GlobalSessionState.Get).sErrorSql;
				Sql.Prepare(hSql_l, cStatement_l, true);
			}
			catch (SalSqlException)
			{
				GlobalDefinitions.Fehler(10056);
			}
			Sql.SetLongBindDatatype(1, 23);
			try
			{
				Sql.Execute(JAR_l.cSql_p.GetHandle(), new SalContext(JAR_l), true);
			}
			catch (SalSqlException)
			{
				GlobalDefinitions.Fehler(10056);
			}
			try
			{
				bFetch_l = Sql.FetchNext(JAR_l.cSql_p.GetHandle(), ref JAR_l.nInd_f, new SalContext(JAR_l), true);
			}
			catch (SalSqlException)
			{
				bFetch_l = false;
				GlobalDefinitions.Fehler(10056);
			}
			// If no content row exists, no file is written and sPfadClient_i keeps its earlier
			// value.
			if (!bFetch_l)
				return false;
			JAR_l.sSession_f = ((Globals)GlobalSessionState.Get).cSystem_g.GetDateiarchivSession();
			JAR_l.sPfadServer_f = ((Globals)GlobalSessionState.Get).cSystem_g.sDir_i + "\\" + ((Globals)GlobalSessionState.Get).cSystem_g.sDateiarchivServer_i + JAR_l.sSession_f + "\\" + this.sName_i;
			// The server path is joined with backslashes for the file system. The client path uses
			// the client base and forward slashes.
			JAR_l.sPfadClient_f = ((Globals)GlobalSessionState.Get).cSystem_g.sDateiarchivClient_i + JAR_l.sSession_f + "/" + this.sName_i;
			try
			{
				if (!IsInFolder(((Globals)GlobalSessionState.Get).cSystem_g.sDir_i + "\\" + ((Globals)GlobalSessionState.Get).cSystem_g.sDateiarchivServer_i + JAR_l.sSession_f, JAR_l.sPfadServer_f) || !SalFile.Open(ref JAR_l.hFile_f, JAR_l.sPfadServer_f, OF_Write | OF_Binary | OF_Create))
					throw new excFehler("Die Datei " + JAR_l.sPfadServer_f + " konnte nicht geöffnet werden!", null);
				SalFile.Write(JAR_l.hFile_f, JAR_l.binDatei_f, Sal.GetBufferLength(JAR_l.binDatei_f));
				SalFile.Close(JAR_l.hFile_f);
				// The client path is set only after the write succeeds.
				this.sPfadClient_i = JAR_l.sPfadClient_f;
				result = true;
			}
			catch (Exception ex)
			{
				Sal.ProcessException(ex);
				// SQL exceptions and exceptions that carry SAL state are rethrown unchanged. Any
				// other error is wrapped in excFehler naming the server path.
				if (ex.GetType().FullName.CompareTo("Vallara.TD.Runtime.Database.SalSqlException") == 0) throw;
				if (ex.Data.Contains("SALExceptionState")) throw;
				throw new excFehler("Es ist ein Fehler beim laden der Datei " + JAR_l.sPfadServer_f + " aufgetreten!", ex);
			}
			return result;
		}
	} // of fcDateiarchiv
}
