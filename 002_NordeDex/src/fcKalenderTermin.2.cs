using Vallara.TD.Runtime.Data;
using Vallara.TD.Runtime.Database;
using Vallara.TD.Runtime.Flat;
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Reporting;
using Vallara.TD.Runtime.Web;

namespace NordeDex
{
	public partial class fcKalenderTermin
	{
		public virtual SalDecimal InitDokument(SalDecimal nTyp_p, SalDecimal nDokTyp_p, SalDecimal nDokNr_p, SalDate dVon_p, SalDate dBis_p, string sText_p, string sMitarbeiter_p) { throw new System.NotImplementedException("written by the issue of job N11"); }
		public virtual SalDecimal InitTermin(SalDecimal nID_p, SalDecimal nTyp_p, SalDecimal nSubTyp_p, SalDate dVon_p, SalDate dBis_p, string sBetreff_p, string sText_p, string sMitarbeiter_p) { throw new System.NotImplementedException("written by the issue of job N11"); }
		public virtual SalDecimal InitVorgang(SalDecimal nID_p, SalDecimal nTyp_p, SalDecimal nVorgangID_p, SalDate dVon_p, SalDate dBis_p, string sBetreff_p, string sMitarbeiter_p) { throw new System.NotImplementedException("written by the issue of job N11"); }
		public virtual bool Populate(SalDate dTag_p, SalArray<fcKalenderTermin> cTermine_rp) { throw new System.NotImplementedException("written by the issue of job N11"); }
		public virtual SalDecimal PopulateDokument(SalDecimal nDokTyp_p, SalDate dTagVon_p, SalDate dTagBis_p, ref SalDecimal nTermin_rp, SalArray<fcKalenderTermin> cTermine_rp) { throw new System.NotImplementedException("written by the issue of job N11"); }
		public virtual SalDecimal PopulateDokument(SalDecimal nDokTyp_p, SalDecimal nDokID_p, SalArray<fcKalenderTermin> cTermine_rp) { throw new System.NotImplementedException("written by the issue of job N11"); }
	}
}
