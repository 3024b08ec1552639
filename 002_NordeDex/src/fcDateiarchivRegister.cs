/*
 * Holds one document archive register: its id, name, internal and restricted-access flags, and
 * nine display flags. All values are set in a single Init call, which fcDateiarchivRegisterList
 * makes for each row it loads.
 */
using System.Runtime.CompilerServices;
using Vallara.TD.Runtime.SalSystem;

namespace NordeDex
{
	public class fcDateiarchivRegister : SalFunctionalClass, IfcDateiarchivRegister, IVarLookupFunClass
	{
		private IfcDateiarchivRegister _root;

		public SalDecimal nID_i = (SalDecimal)0;

		public string sName_i = string.Empty;

		public bool bRestrictedAccess_i = false;

		public bool bKzIntern_i = false;

		public bool bAnzeigeAU_i = false;

		public bool bAnzeigeBS_i = false;

		public bool bAnzeigeAdressen_i = false;

		public bool bAnzeigeProdukte_i = false;

		public bool bAnzeigeFirma_i = false;

		public bool bAnzeigeVG_i = false;

		public bool bAnzeigeGestelle_i = false;

		public bool bAnzeigeOPER_i = false;

		public bool bAnzeigeOPAR_i = false;

		public fcDateiarchivRegister()
		{
			this._root = this;
		}

		public fcDateiarchivRegister(IfcDateiarchivRegister alternateRoot)
		{
			this._root = alternateRoot;
		}

		/// <summary>
		/// The parameter order differs from the field order: the display flags run OPER, OPAR,
		/// Adressen, Produkte, BS, AU, VG, Firma, Gestelle, which is the order of the ANZEIGE
		/// characters read in fcDateiarchivRegisterList.Populate; always returns 0.
		/// </summary>
		public virtual SalDecimal Init(SalDecimal nID_p, string sName_p, bool bKzIntern_p, bool bRestrictedAccess_p, bool bAnzeigeOPER_p, bool bAnzeigeOPAR_p, bool bAnzeigeAdressen_p, bool bAnzeigeProdukte_p, bool bAnzeigeBS_p, bool bAnzeigeAU_p, bool bAnzeigeVG_p, bool bAnzeigeFirma_p, bool bAnzeigeGestelle_p)
		{
			SalDecimal retVal_l = (SalDecimal)0;
			this.nID_i = nID_p;
			this.sName_i = sName_p;
			this.bKzIntern_i = bKzIntern_p;
			this.bRestrictedAccess_i = bRestrictedAccess_p;
			this.bAnzeigeOPER_i = bAnzeigeOPER_p;
			this.bAnzeigeOPAR_i = bAnzeigeOPAR_p;
			this.bAnzeigeAdressen_i = bAnzeigeAdressen_p;
			this.bAnzeigeProdukte_i = bAnzeigeProdukte_p;
			this.bAnzeigeBS_i = bAnzeigeBS_p;
			this.bAnzeigeAU_i = bAnzeigeAU_p;
			this.bAnzeigeVG_i = bAnzeigeVG_p;
			this.bAnzeigeFirma_i = bAnzeigeFirma_p;
			this.bAnzeigeGestelle_i = bAnzeigeGestelle_p;
			return retVal_l;
		}
	}
}
