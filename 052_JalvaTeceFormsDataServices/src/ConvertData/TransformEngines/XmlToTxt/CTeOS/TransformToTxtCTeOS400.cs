/*
 * Converts a deserialized CTeOS 4.00 document with its protocol back into the TXT record layout.
 * ConvertXmlToTxt strips namespaces and deserializes into the 4.00 cteOSProc VO. It then writes
 * fixed header records and lets ProcessField walk the object from the root. The static constructor
 * fills the tables once, keyed by "parent.child" element paths, and they are read through the
 * overridden properties. Besides the ICMS groups, this mapping covers the IBSCBS tax blocks,
 * government-purchase data and the infGTVe group.
 */
#region Usings

using System.Collections.Generic;
using System.Text;
using JalvaTec.eForms.DataServices.Extensions;

#endregion

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.CTeOS
{
  public class TransformToTxtCTeOS400 : AbstractTransformXmlToTxt
  {
    #region Fields

    /// <summary>
    /// Static, so all instances share one set of tables, built once by the static constructor.
    /// </summary>
    private static IDictionary<string, string> _lineMapping;
    private static List<string> _choiceLineMapping;
    private static List<string> _fieldException;
    private static List<string> _newLinesException;
    /// <summary>
    /// No entry is ever added, so ABFields is always empty.
    /// </summary>
    private static Dictionary<string, int> _abFields;

    #endregion

    #region Properties

    public override IDictionary<string, string> LineMapping { get { return _lineMapping; } }
    public override List<string> ChoiceLineMapping { get { return _choiceLineMapping; } }
    public override List<string> FieldException { get { return _fieldException; } }
    public override List<string> NewLineException { get { return _newLinesException; } }
    public override Dictionary<string, int> ABFields { get { return _abFields; } }

    #endregion

    #region Constructors

    /// <summary>
    /// Runs once, before the first access to the type, and allocates every table before MapLines
    /// writes into them.
    /// </summary>
    static TransformToTxtCTeOS400()
    {
      _lineMapping = new Dictionary<string, string>();
      _choiceLineMapping = new List<string>();
      _fieldException = new List<string>();
      _newLinesException = new List<string>();
      _abFields = new Dictionary<string, int>();
      MapLines();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Being public, a repeated call rewrites the dictionary keys with the same ids but appends
    /// duplicate entries to each list.
    /// </summary>
    public static void MapLines()
    {
      // Keys are "parent.child" element names and values are five-digit record ids; for example,
      // infCte.ide maps to 11100.
      _lineMapping["CTeOS.infCte"] = "11000";
      _lineMapping["infCte.ide"] = "11100";
      _lineMapping["ide.infPercurso"] = "11110";

      _lineMapping["ide.dhCont"] = "11200";

      // The gCompraGov group and its refDFeAnt child take 11210 and 11211. chDFePagAnt under
      // gPagAntecipado takes 11220.
      _lineMapping["ide.gCompraGov"] = "11210";
      _lineMapping["gCompraGov.refDFeAnt"] = "11211";
      _lineMapping["gPagAntecipado.chDFePagAnt"] = "11220";

      _lineMapping["infCte.compl"] = "11300";
      _lineMapping["compl.ObsCont"] = "11340";
      _lineMapping["compl.ObsFisco"] = "11350";
      _lineMapping["infCte.emit"] = "12000";
      _lineMapping["emit.enderEmit"] = "12010";
      _lineMapping["infCte.toma"] = "12500";

      _lineMapping["toma.enderToma"] = "12510";

      _lineMapping["infCte.vPrest"] = "13000";
      _lineMapping["vPrest.Comp"] = "13110";

      _lineMapping["infCte.imp"] = "14000";
      _lineMapping["ICMS.ICMS00"] = "14100";
      _lineMapping["ICMS.ICMS20"] = "14120";
      _lineMapping["ICMS.ICMS45"] = "14145";
      _lineMapping["ICMS.ICMS90"] = "14190";
      _lineMapping["ICMS.ICMSOutraUF"] = "14200";
      _lineMapping["ICMS.ICMSSN"] = "14210";
      // gICMSPrevistoPagtoAntecip sits under ICMS beside the six ICMS groups and is also listed as
      // a choice member below.
      _lineMapping["ICMS.gICMSPrevistoPagtoAntecip"] = "14220";
      _lineMapping["imp.vTotTrib"] = "14300";
      _lineMapping["imp.ICMSUFFim"] = "14400";
      _lineMapping["imp.infTribFed"] = "14500";
      // The IBSCBS keys nest under imp as IBSCBS → gIBSCBS → gIBSUF, gIBSMun and gCBS, each with
      // gDif, gDevTrib and gRed children. The same child name under a different parent needs its
      // own id, which is why keys include the parent: gIBSUF.gDif is 14642 and gCBS.gDif is 14662.
      _lineMapping["imp.IBSCBS"] = "14600";
      _lineMapping["IBSCBS.gIBSCBS"] = "14630";
      _lineMapping["gIBSCBS.gIBSUF"] = "14640";
      _lineMapping["gIBSUF.gDif"] = "14642";
      _lineMapping["gIBSUF.gDevTrib"] = "14646";
      _lineMapping["gIBSUF.gRed"] = "14648";
      _lineMapping["gIBSCBS.gIBSMun"] = "14650";
      _lineMapping["gIBSMun.gDif"] = "14652";
      _lineMapping["gIBSMun.gDevTrib"] = "14656";
      _lineMapping["gIBSMun.gRed"] = "14658";
      _lineMapping["gIBSCBS.vIBS"] = "14659";
      _lineMapping["gIBSCBS.gCBS"] = "14660";
      _lineMapping["gCBS.gDif"] = "14662";
      _lineMapping["gCBS.gDevTrib"] = "14666";
      _lineMapping["gCBS.gRed"] = "14668";
      _lineMapping["gCBS.gALCZFMCBS"] = "14669";
      _lineMapping["gIBSCBS.gTribRegular"] = "14670";
      _lineMapping["gIBSCBS.gTribCompraGov"] = "14695";
      _lineMapping["IBSCBS.gEstornoCred"] = "14700";

      // pgto under pgtoVinc takes 14900.
      _lineMapping["pgtoVinc.pgto"] = "14900";

      _lineMapping["infCte.infCTeNorm"] = "15000";
      _lineMapping["infCTeNorm.infServico"] = "15100";

      _lineMapping["infServico.infQ"] = "15110";
      _lineMapping["infCTeNorm.infDocRef"] = "15200";
      // seg and infModal, both under infCTeNorm, map to the same id, 15400.
      _lineMapping["infCTeNorm.seg"] = "15400";
      _lineMapping["infCTeNorm.infModal"] = "15400";
      _lineMapping["infModal.rodoOS"] = "16000";
      _lineMapping["rodoOS.veic"] = "16200";
      _lineMapping["veic.prop"] = "16400";
      _lineMapping["rodoOS.infFretamento"] = "17000";
      _lineMapping["infCTeNorm.infCteSub"] = "22000";
      _lineMapping["infCteSub.refCteAnu"] = "22100";
      _lineMapping["tomaICMS.refNFe"] = "22200";
      _lineMapping["tomaICMS.refNF"] = "22230";
      _lineMapping["tomaICMS.refCte"] = "22260";
      // infGTVe (23300) is written before cobr (23000). Insertion order doesn't affect lookups by
      // key.
      _lineMapping["infCTeNorm.infGTVe"] = "23300";
      _lineMapping["infGTVe.Comp"] = "23310";
      _lineMapping["infCTeNorm.cobr"] = "23000";
      _lineMapping["cobr.fat"] = "23100";
      _lineMapping["cobr.dup"] = "23200";
      _lineMapping["infCte.infCteComp"] = "24000";
      _lineMapping["infCte.autXML"] = "25500";
      _lineMapping["infCte.infRespTec"] = "26000";

      // CTeOSSupl:
      _lineMapping["CTeOS.infCTeSupl"] = "40000";

      // Shares id 40000 with CTeOS.infCTeSupl just above.
      _lineMapping["protCTe.infProt"] = "40000";

      _lineMapping["protCTe.infFisco"] = "41000";

      // Lists the ICMS, taker, reference and owner alternatives, together with paths such as
      // ide.tpPagAnt, emit.ISUFEmit, Comp.xComp and vPrest.vTPrestLiq.
      _choiceLineMapping.Add("toma.CNPJ");
      _choiceLineMapping.Add("toma.CPF");
      _choiceLineMapping.Add("ICMS.ICMS00");
      _choiceLineMapping.Add("ICMS.ICMS20");
      _choiceLineMapping.Add("ICMS.ICMS45");
      _choiceLineMapping.Add("ICMS.ICMS90");
      _choiceLineMapping.Add("ICMS.ICMSOutraUF");
      _choiceLineMapping.Add("ICMS.ICMSSN");
      _choiceLineMapping.Add("ICMS.gICMSPrevistoPagtoAntecip");
      _choiceLineMapping.Add("infCte.infCTeNorm");
      _choiceLineMapping.Add("infCte.infCteComp");
      _choiceLineMapping.Add("infCte.infCteAnu");
      _choiceLineMapping.Add("infCteSub.refCteAnu");
      _choiceLineMapping.Add("infCteSub.tomaICMS");
      _choiceLineMapping.Add("tomaICMS.refNFe");
      _choiceLineMapping.Add("tomaICMS.refNF");
      _choiceLineMapping.Add("tomaICMS.refCte");
      _choiceLineMapping.Add("refNF.CNPJ");
      _choiceLineMapping.Add("refNF.CPF");
      _choiceLineMapping.Add("autXML.CNPJ");
      _choiceLineMapping.Add("autXML.CPF");
      _choiceLineMapping.Add("rodoOS.TAF");
      _choiceLineMapping.Add("rodoOS.NroRegEstadual");
      _choiceLineMapping.Add("prop.CNPJ");
      _choiceLineMapping.Add("prop.CPF");
      _choiceLineMapping.Add("prop.TAF");
      _choiceLineMapping.Add("prop.NroRegEstadual");
      _choiceLineMapping.Add("ide.tpPagAnt");
      _choiceLineMapping.Add("emit.ISUFEmit");
      _choiceLineMapping.Add("Comp.xComp");
      _choiceLineMapping.Add("vPrest.vTPrestLiq");

      // gIBSCBS.vIBS appears here and also has its own record id, 14659, in LineMapping. Both root
      // versao attributes are listed here as well.
      _fieldException.Add("ide.msgRePrint");
      _fieldException.Add("ide.nProt");
      _fieldException.Add("gIBSCBS.vIBS");
      _fieldException.Add("ide.dhCont");
      _fieldException.Add("ide.xJust");
      _fieldException.Add("imp.vTotTrib");
      _fieldException.Add("imp.vTotDFe");
      _fieldException.Add("imp.infAdFisco");
      _fieldException.Add("tomaICMS.refNFe");
      _fieldException.Add("tomaICMS.refCte");
      _fieldException.Add("protCTe.versao");
      _fieldException.Add("infCteSub.refCteAnu");
      _fieldException.Add("enderEmit.endereco");
      _fieldException.Add("enderEmit.enderecoLogradouro");
      _fieldException.Add("enderToma.endereco");
      _fieldException.Add("enderToma.enderecoLogradouro");
      _fieldException.Add("cteOSProc.versao");
      _fieldException.Add("CTeOS.versao");

      // ide.xJust appears both here and in _fieldException.
      _newLinesException.Add("ide.xJust");
    }

    #endregion
     public override string ConvertXmlToTxt(string xml)
    {
      // If deserialization yields something other than the 4.00 cteOSProc VO, the as cast gives
      // null and reading retVal.CTeOS throws.
      var retVal = xml.RemoveNamespaceFromXml().Deserialize(typeof(XmlData.DocumentObjects.CTeOS400.CTeOS_400_cteOSProc_VO)) as XmlData.DocumentObjects.CTeOS400.CTeOS_400_cteOSProc_VO;

      var sb = new StringBuilder();

      // Fixed header: 00000 carries the infCte version and ENVIO, and 00001 a constant. "10000;"
      // is left open, so ProcessField's first output continues that line.
      sb.Append("00000;" + retVal.CTeOS.infCte.versao + ";ENVIO");
      sb.AppendLine();
      sb.Append("00001;000000000000001");
      sb.AppendLine();
      sb.Append("10000;");

      // The walk starts at the root VO type under the element name "cteOSProc", with empty parent
      // and path.
      ProcessField(typeof (XmlData.DocumentObjects.CTeOS400.CTeOS_400_cteOSProc_VO), "cteOSProc", string.Empty,
                   string.Empty, retVal, sb);

      var returnValue = sb.ToString();
      sb.Length = 0;
      sb = null;

      return returnValue;
    }

  }
}
