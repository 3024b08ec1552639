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
		/// <summary>An appointment of a document: its kind, the document, the time, text and staff; subject and time text follow from them.</summary>
		public virtual SalDecimal InitDokument(SalDecimal nTyp_p, SalDecimal nDokTyp_p, SalDecimal nDokNr_p, SalDate dVon_p, SalDate dBis_p, string sText_p, string sMitarbeiter_p)
		{
			nTyp_i = nTyp_p;
			nDokTyp_i = nDokTyp_p;
			nDokNr_i = nDokNr_p;
			dVon_i = dVon_p;
			dBis_i = dBis_p;
			sText_i = sText_p;
			sMitarbeiter_i = sMitarbeiter_p;
			MakeBetreff();
			MakeZeit();
			return 0;
		}
		public virtual SalDecimal InitTermin(SalDecimal nID_p, SalDecimal nTyp_p, SalDecimal nSubTyp_p, SalDate dVon_p, SalDate dBis_p, string sBetreff_p, string sText_p, string sMitarbeiter_p) { throw new System.NotImplementedException("written by the issue of job N11"); }
		public virtual SalDecimal InitVorgang(SalDecimal nID_p, SalDecimal nTyp_p, SalDecimal nVorgangID_p, SalDate dVon_p, SalDate dBis_p, string sBetreff_p, string sMitarbeiter_p) { throw new System.NotImplementedException("written by the issue of job N11"); }
		public virtual bool Populate(SalDate dTag_p, SalArray<fcKalenderTermin> cTermine_rp) { throw new System.NotImplementedException("written by the issue of job N11"); }
		/// <summary>The appointments of a document type in a period, added from nTermin_rp on.</summary>
		public virtual SalDecimal PopulateDokument(SalDecimal nDokTyp_p, SalDate dTagVon_p, SalDate dTagBis_p, ref SalDecimal nTermin_rp, SalArray<fcKalenderTermin> cTermine_rp)
		{
			return PopulateDokument(nDokTyp_p, SalDecimal.Null, dTagVon_p, dTagBis_p, ref nTermin_rp, cTermine_rp);
		}
		/// <summary>All appointments of one document.</summary>
		public virtual SalDecimal PopulateDokument(SalDecimal nDokTyp_p, SalDecimal nDokID_p, SalArray<fcKalenderTermin> cTermine_rp)
		{
			SalDecimal nTermin_l = 0;
			return PopulateDokument(nDokTyp_p, nDokID_p, SalDate.Null, SalDate.Null, ref nTermin_l, cTermine_rp);
		}
	}
}
