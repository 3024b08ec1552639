/*
 * Groups the JSON web methods for one document: its configuration, archived files, a file-archive
 * reference, its header, positions and calendar entries. Access requires authentication and the
 * "10" authorization attribute. Each method calls CheckSecurity before any data work. Most methods
 * then either have a domain object fill a new SalArray that is returned as it is, or load data
 * into the object the client sent and send it back. The document type and ID are passed on to
 * fcDateiarchiv, fcPosition and fcKalenderTermin, each with its own argument order.
 */
using Vallara.TD.Runtime.SalSystem;
using Vallara.TD.Runtime.Web;

namespace NordeDex
{
  [global::System.Web.Script.Services.ScriptService()]
  [global::System.Web.Script.Services.GenerateScriptType(typeof(SalDecimal))]
  [global::System.Web.Script.Services.GenerateScriptType(typeof(SalDate))]
  [global::System.Web.Services.WebServiceBinding(ConformsTo=global::System.Web.Services.WsiProfiles.BasicProfile1_1)]
  [global::System.Web.Services.WebServiceAttribute(Namespace="NordeDex")]
  [global::Vallara.TD.Runtime.Web.RequiresAuthenticationAttribute()]
  [global::Vallara.TD.Runtime.Web.AuthorizeAttribute("10")]
  public class Dokument: SalWebService, IDokument 
  {
    private IDokument root;
    public Dokument () { root = this; }
    public Dokument (IDokument alternateRoot) { root = alternateRoot; }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual fcDokumentConfig oGetConfig(fcDokumentConfig cConfig_p)
    {
      CheckSecurity();
      // The result comes from the configuration object held by the session's global system object.
      // The contents of the incoming argument are not read before the parameter is reassigned.
      cConfig_p = ((Globals)GlobalSessionState.Get).cSystem_g.cConfig_i.GetDokumentConfig();
      return cConfig_p;
    }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual string oGetDatei(SalDecimal nID_p)
    {
      CheckSecurity();
      string datei = "";
      return datei;
    }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual SalArray<fcDateiarchiv> oGetDateiarchiv(SalDecimal nDokTyp_p, SalDecimal nDokID_p)
    {
      CheckSecurity();
      global::Vallara.TD.Runtime.SalSystem.SalArray<fcDateiarchiv> dateien;
      fcDateiarchiv archiv;
      dateien = new global::Vallara.TD.Runtime.SalSystem.SalArray<fcDateiarchiv>(new global::Vallara.TD.Runtime.SalSystem.Bounds(0,2147483648L));
      archiv = new fcDateiarchiv();
      // This call takes the type before the ID, which is the reverse of this method's own
      // parameter order.
      archiv.GetDateienDokumente(nDokTyp_p, nDokID_p, dateien);
      return dateien;
    }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual fcDateiarchivRef oGetDateiarchivRef(SalDecimal nDokID_p, SalDecimal nDokTyp_p)
    {
      CheckSecurity();
      fcDateiarchivRef archivRef;
      archivRef = new fcDateiarchivRef();
      // Init runs first. Then the document type goes into nModul_i and the document ID into
      // nRef1_i.
      archivRef.Init();
      archivRef.nModul_i = nDokTyp_p;
      archivRef.nRef1_i = nDokID_p;
      return archivRef;
    }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual fcDokumentKopf oGetDokument(fcDokumentKopf cDokument_p)
    {
      CheckSecurity();
      // nArchiviertSuche_i becomes -1 when the document is flagged as archived, and 0 otherwise.
      if (cDokument_p.bArchiviert_i) cDokument_p.nArchiviertSuche_i = (SalNumber) (-1);
      else
      {
        cDokument_p.nArchiviertSuche_i = (SalNumber) 0;
      }

      // A positive document ID overrides the choice above, so a lookup by ID always searches with
      // -1. Example: bArchiviert_i false and nDokID_i 42 first yields 0, then -1. This check must
      // stay after the branch above, or it would be overwritten.
      if (cDokument_p.nDokID_i > 0) cDokument_p.nArchiviertSuche_i = (SalNumber) (-1);
      // GetDokument loads into the object the client sent, and that same object is returned.
      cDokument_p.GetDokument();
      return cDokument_p;
    }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual SalArray<fcPosition> oGetPositionen(SalDecimal nDokID_p, SalDecimal nDokTyp_i)
    {
      CheckSecurity();
      global::Vallara.TD.Runtime.SalSystem.SalArray<fcPosition> positionen;
      fcPosition position;
      positionen = new global::Vallara.TD.Runtime.SalSystem.SalArray<fcPosition>(new global::Vallara.TD.Runtime.SalSystem.Bounds(0,2147483648L));
      position = new fcPosition();
      // This call takes the ID before the type, matching this method's parameters.
      position.GetPositionen(nDokID_p, nDokTyp_i, positionen);
      return positionen;
    }
    [global::System.Web.Services.WebMethod(EnableSession=true)]
    [global::System.Web.Script.Services.ScriptMethod(ResponseFormat=global::System.Web.Script.Services.ResponseFormat.Json)]
    public virtual SalArray<fcKalenderTermin> oGetTermine(SalDecimal nDokID_p, SalDecimal nDokTyp_i)
    {
      CheckSecurity();
      fcKalenderTermin termin;
      global::Vallara.TD.Runtime.SalSystem.SalArray<fcKalenderTermin> termine;
      termin = new fcKalenderTermin();
      termine = new global::Vallara.TD.Runtime.SalSystem.SalArray<fcKalenderTermin>(new global::Vallara.TD.Runtime.SalSystem.Bounds(0,2147483648L));
      // Unlike GetPositionen above, PopulateDokument takes the type before the ID.
      termin.PopulateDokument(nDokTyp_i, nDokID_p, termine);
      return termine;
    }
  }
}
