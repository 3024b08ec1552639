/*
 * Loads all document archive registers once per object and finds them by name. Populate fills
 * cRegister with a fixed entry at index 0 and then one fcDateiarchivRegister per row of
 * SYSADM.S11DOKARCHI_GRUPP, turning the ANZEIGE text into nine display flags. It uses its own SQL
 * handle and disconnects it afterwards, and bPopulated_i makes later calls return at once.
 * IsRegister calls Populate first, so callers never need to load the list themselves.
 */
using Vallara.TD.Runtime.Database;
using Vallara.TD.Runtime.Flat;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Web;

namespace NordeDex
{
	public class fcDateiarchivRegisterList : SalFunctionalClass, IfcDateiarchivRegisterList, IVarLookupFunClass
	{
		/// <summary>The register of that name (loading the list first), or null when there is none.</summary>
		public virtual fcDateiarchivRegister IsRegister(string sRegister_p)
		{
			// The list is loaded only on the first call; later calls see the same entries even if
			// the table changes.
			Populate();
			// Linear search with exact string comparison; the first match wins. An empty name
			// matches the fixed entry at index 0, whose ID is -1.
			for (int nInd_l = 0; nInd_l < nCount_i; nInd_l++)
				if (cRegister[nInd_l].sName_i == sRegister_p)
					return cRegister[nInd_l];
			return null;
		}

		/// <summary>
		/// Holds the values that each fetch writes through the INTO clause of Populate's SELECT,
		/// plus the fetch indicator.
		/// </summary>
		class fcPopulate : SalFunctionContext
		{
			
			public fcPopulate(IVariableLookup pCtx) : base(pCtx)
			{
			}

			public bool bKzIntern_f;

			public bool bRestrictedAccess_f;

			public SalDecimal nID_f;

			public SalDecimal nInd_f;

			public string sAnzeige_f;

			public string sName_f;

			public fcSqlHandle cSql_f;
		}

		private IfcDateiarchivRegisterList _root;

		/// <summary>
		/// Index 0 holds the fixed entry and rows follow from index 1; nCount_i is the number of
		/// entries in use.
		/// </summary>
		public SalArray<fcDateiarchivRegister> cRegister = new SalArray<fcDateiarchivRegister>(new Bounds(0, 2147483648L));

		/// <summary>
		/// Set only after a complete load; while false, Populate rebuilds the list from index 0.
		/// </summary>
		public bool bPopulated_i = false;

		public SalDecimal nCount_i = (SalDecimal)0;

		public fcDateiarchivRegisterList()
		{
			this._root = this;
		}

		public fcDateiarchivRegisterList(IfcDateiarchivRegisterList alternateRoot)
		{
			this._root = alternateRoot;
		}

		public virtual SalDecimal Populate()
		{
			fcPopulate instance = new fcPopulate(this);
			SalDecimal retVal_l = (SalDecimal)0;
			instance.bKzIntern_f = false;
			instance.bRestrictedAccess_f = false;
			instance.nID_f = (SalDecimal)0;
			instance.nInd_f = (SalDecimal)0;
			instance.sAnzeige_f = string.Empty;
			instance.sName_f = string.Empty;
			instance.cSql_f = new fcSqlHandle();
			// After the first successful load Populate returns 0 instead of 1.
			if (this.bPopulated_i)
			{
				return (SalDecimal)retVal_l;
			}
			this.nCount_i = (SalDecimal)0;
			// The fixed first entry has ID -1, an empty name, internal set and restricted access
			// off; sAnzeige_f is still empty here, so all nine display flags are false.
			this.cRegister[(int)(decimal)(this.nCount_i)] = new fcDateiarchivRegister();
			this.cRegister[(int)(decimal)(this.nCount_i)].Init((SalDecimal)(-1), "", true, false, SalString.LeftX(instance.sAnzeige_f, 1L) == "1", SalString.MidX(instance.sAnzeige_f, 1L, 1L) == "1", SalString.MidX(instance.sAnzeige_f, 2L, 1L) == "1", SalString.MidX(instance.sAnzeige_f, 3L, 1L) == "1", SalString.MidX(instance.sAnzeige_f, 4L, 1L) == "1", SalString.MidX(instance.sAnzeige_f, 5L, 1L) == "1", SalString.MidX(instance.sAnzeige_f, 6L, 1L) == "1", SalString.MidX(instance.sAnzeige_f, 7L, 1L) == "1", SalString.MidX(instance.sAnzeige_f, 8L, 1L) == "1");
			this.nCount_i = (SalDecimal)1;
			((Globals)(object)GlobalSessionState.Get).sErrorSql = "SELECT	ID, BEZ, KZ_INTERN, ANZEIGE, RESTRICTED_ACCESS" + System.Environment.NewLine + "FROM	SYSADM.S11DOKARCHI_GRUPP" + System.Environment.NewLine + "INTO	:nID_f, :sName_f, :bKzIntern_f, :sAnzeige_f, :bRestrictedAccess_f ";
			System.Boolean localBool = false;
			try
			{
				SqlHandle hSql = instance.cSql_f.GetHandle();
				_ = ((Globals)(object)GlobalSessionState.Get).sErrorSql;
				SqlStatement tmpStmt = new SqlStatement(true);
				tmpStmt.SQLStatement = ((Globals)(object)GlobalSessionState.Get).sErrorSql;
				localBool = Sql.PrepareAndExecute(hSql, tmpStmt, new SalContext((IVariableLookup)instance), true);
			}
			catch (SalSqlException exception)
			{
				// A failing SELECT is reported with error 10047; the fetch loop then runs and ends
				// when no row comes back.
				GlobalDefinitions.Fehler((SalDecimal)10047);
			}
			while (true)
			{
				try
				{
					localBool = Sql.FetchNext(instance.cSql_f.GetHandle(), ref instance.nInd_f
					, new SalContext((IVariableLookup)instance), true);
				}
				catch (SalSqlException exception)
				{
					// A fetch that throws is reported and ends the loop like the end of the rows,
					// keeping the entries read so far.
					localBool = false;
					GlobalDefinitions.Fehler((SalDecimal)10047);
				}
				if (!localBool)
				{
					break;
				}
				this.cRegister[(int)(decimal)(this.nCount_i)] = new fcDateiarchivRegister();
				// ANZEIGE is read character by character from position 0 to 8, where the text
				// position is zero-based: "110000001" sets OPER, OPAR and Gestelle; any character
				// other than "1" gives false.
				this.cRegister[(int)(decimal)(this.nCount_i)].Init(instance.nID_f, instance.sName_f, instance.bKzIntern_f, instance.bRestrictedAccess_f, SalString.LeftX(instance.sAnzeige_f, 1L) == "1", SalString.MidX(instance.sAnzeige_f, 1L, 1L) == "1", SalString.MidX(instance.sAnzeige_f, 2L, 1L) == "1", SalString.MidX(instance.sAnzeige_f, 3L, 1L) == "1", SalString.MidX(instance.sAnzeige_f, 4L, 1L) == "1", SalString.MidX(instance.sAnzeige_f, 5L, 1L) == "1", SalString.MidX(instance.sAnzeige_f, 6L, 1L) == "1", SalString.MidX(instance.sAnzeige_f, 7L, 1L) == "1", SalString.MidX(instance.sAnzeige_f, 8L, 1L) == "1");
				// After the loop nCount_i equals the number of rows read plus one for the fixed
				// entry.
				this.nCount_i = (SalDecimal)(this.nCount_i + 1);
			}
			instance.cSql_f.Disconnect();
			// The list counts as loaded even if the SELECT or a fetch failed, so such a load is
			// not retried.
			this.bPopulated_i = true;
			return (SalDecimal)1;
		}
	}
}
