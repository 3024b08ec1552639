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
			sMitarbeiter_i = ((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().MakeMitarbeiterToKurzname(sMitarbeiter_p);
			MakeBetreff();
			MakeZeit();
			return 0;
		}
		/// <summary>A free appointment: its kind and subkind, time, subject, text and the staff (#M&lt;id&gt;# list) shown by short names.</summary>
		public virtual SalDecimal InitTermin(SalDecimal nID_p, SalDecimal nTyp_p, SalDecimal nSubTyp_p, SalDate dVon_p, SalDate dBis_p, string sBetreff_p, string sText_p, string sMitarbeiter_p)
		{
			nID_i = nID_p;
			nTyp_i = nTyp_p;
			nSubTyp_i = nSubTyp_p;
			dVon_i = dVon_p;
			dBis_i = dBis_p;
			sBetreff_i = sBetreff_p;
			sText_i = sText_p;
			sMitarbeiter_i = ((Globals)GlobalSessionState.Get).cSystem_g.GetKalenderFilter().MakeMitarbeiterToKurzname(sMitarbeiter_p);
			MakeBetreff();
			MakeZeit();
			return 0;
		}
		/// <summary>
		/// An appointment of a case of a kind (2 customer, 3 supplier, 4 partner); the subject
		/// names the case.
		/// </summary>
		public virtual SalDecimal InitVorgang(SalDecimal nID_p, SalDecimal nTyp_p, SalDecimal nVorgangID_p, SalDate dVon_p, SalDate dBis_p, string sBetreff_p, string sMitarbeiter_p)
		{
			nID_i = nID_p;
			nTyp_i = nTyp_p;
			nVorgangID_i = nVorgangID_p;
			dVon_i = dVon_p;
			dBis_i = dBis_p;
			sBetreff_i = sBetreff_p;
			sMitarbeiter_i = sMitarbeiter_p;
			MakeBetreff();
			MakeZeit();
			return 0;
		}
		/// <summary>
		/// All appointments of a day that the user's calendar filter shows: leave, sickness and
		/// time off, those of quotes, orders, purchase inquiries and purchase orders, the free
		/// ones and those of cases, sorted by their start. True when there is one.
		/// </summary>
		public virtual bool Populate(SalDate dTag_p, SalArray<fcKalenderTermin> cTermine_rp)
		{
			SalDecimal nTermin_l = 0;
			SalDate dBis_l = dTag_p + 1;
			PopulateUKF(dTag_p, ref nTermin_l, cTermine_rp);
			foreach (int nDokTyp_l in new[] { 5, 6, 9, 10 })
				PopulateDokument(nDokTyp_l, dTag_p, dBis_l, ref nTermin_l, cTermine_rp);
			PopulateFrei(dTag_p, dBis_l, ref nTermin_l, cTermine_rp);
			for (int nTyp_l = 2; nTyp_l <= 4; nTyp_l++)
				PopulateVorgang(nTyp_l, dTag_p, dBis_l, ref nTermin_l, cTermine_rp);
			Sort(ref nTermin_l, cTermine_rp);
			return nTermin_l > 0;
		}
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
