/*
 * XmlSerializer mapping of an authorised CT-e 4.00. The root cteProc400 holds CTe and protCTe. CTe
 * holds infCte and infCTeSupl, and protCTe holds infProt and infFisco. When writing, fields follow
 * declaration order, and a field marked XmlAttribute becomes an attribute of its element.
 * Reference fields start null and are left out until set. String fields that start empty are
 * written as empty elements.
 */
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400
{
    /// <summary>
    /// Authorised CT-e 4.00 (CTe plus protCTe) as the XML to TXT conversion reads it; the groups of
    /// infCte that stand in their own files (emit, rem, exped, receb, dest, vPrest, imp, pgtoVinc,
    /// infCTeNorm) are used as they are, the others follow the 4.00 schema.
    /// </summary>
    [XmlRoot(ElementName = "cteProc400")]
    public class CTeProcCTe400VO : XmlDataBaseClass
    {
        /// <summary>
        /// XmlRoot fixes the root element name to cteProc400; deserializing a document whose root
        /// has another name fails.
        /// </summary>
        [XmlElement(ElementName = "CTe")] public CTeCTe400VO CTe;
        [XmlElement(ElementName = "protCTe")] public CTeProtCTe400VO protCTe;
        /// <summary>
        /// versao is written as an attribute of the root element, not as a child.
        /// </summary>
        [XmlAttribute(AttributeName = "versao")] public string versao = string.Empty;
    }

    public class CTeCTe400VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "infCte")] public CTeInfCTe400VO infCte;
        [XmlElement(ElementName = "infCTeSupl")] public CTeInfCTeSupl400VO infCTeSupl;
    }

    public class CTeInfCTeSupl400VO : XmlDataBaseClass
    {
        /// <summary>
        /// qrCodCTe has no initial value, so it stays out of the output until it is set.
        /// </summary>
        [XmlElement(ElementName = "qrCodCTe")] public string qrCodCTe;
    }

    public class CTeProtCTe400VO : XmlDataBaseClass
    {
        /// <summary>
        /// infFisco is a separate reference from infProt and stays null, and so is left out, unless
        /// it is filled.
        /// </summary>
        [XmlElement(ElementName = "infProt")] public CTeInfProt400VO infProt;
        [XmlElement(ElementName = "infFisco")] public CTeInfFisco400VO infFisco;
        [XmlAttribute(AttributeName = "versao")] public string versao = string.Empty;
    }

    public class CTeInfFisco400VO : XmlDataBaseClass
    {
        public string cMsg = string.Empty;
        public string xMsg = string.Empty;
    }

    public class CTeInfProt400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Id is an attribute of infProt; the other fields are its child elements in this order.
        /// </summary>
        [XmlAttribute(AttributeName = "Id")] public string Id = string.Empty;
        public string tpAmb = string.Empty;
        public string verAplic = string.Empty;
        public string chCTe = string.Empty;
        public string dhRecbto = string.Empty;
        public string nProt = string.Empty;
        public string digVal = string.Empty;
        public string cStat = string.Empty;
        public string xMotivo = string.Empty;
    }

    /// <summary>
    /// infCte of the 4.00 layout; the fields stand in the order of the TXT records (11000..26000).
    /// </summary>
    public class CTeInfCTe400VO : XmlDataBaseClass
    {
        /// <summary>
        /// versao and Id become attributes of infCte; the remaining fields are child elements in
        /// declaration order.
        /// </summary>
        [XmlAttribute(AttributeName = "versao")] public string versao = string.Empty;
        [XmlAttribute(AttributeName = "Id")] public string Id = string.Empty;
        /// <summary>
        /// Each group stays null, and is not written, until the conversion fills it.
        /// </summary>
        public CTeInfCTeIde400VO ide;
        public CTeInfCTeCompl400VO compl;
        public CTeEmit400VO emit;
        public CTeRem400VO rem;
        public CTeExped400VO exped;
        public CTeReceb400VO receb;
        public CTeDest400VO dest;
        public CTeVPrest400VO vPrest;
        public CTeImp400VO imp;
        public CTePgtoVinc400VO pgtoVinc;
        public CTeInfCTeNorm400VO infCTeNorm;
        /// <summary>
        /// Each item of infCteComp or autXML is written as its own infCteComp or autXML element,
        /// all side by side.
        /// </summary>
        [XmlElement(ElementName = "infCteComp", Type = typeof(CTeInfCTeComp400VO))]
        public ArrayList infCteComp = new ArrayList();
        [XmlElement(ElementName = "autXML", Type = typeof(CTeInfCteAutXml400VO))]
        public ArrayList autXML = new ArrayList();
        /// <summary>
        /// infRespTec is the last child of infCte.
        /// </summary>
        public CTeInfCteInfRespTec400VO infRespTec;
    }

    /// <summary>
    /// ide of the 4.00 layout: the 11100 record fields, then toma3 (11110) or toma4 (11120),
    /// contingency (11200) and the government purchase / prepayment groups.
    /// </summary>
    public class CTeInfCTeIde400VO : XmlDataBaseClass
    {
        public string cUF = string.Empty;
        public string cCT = string.Empty;
        public string CFOP = string.Empty;
        public string natOp = string.Empty;
        public string mod = string.Empty;
        public string serie = string.Empty;
        public string nCT = string.Empty;
        public string dhEmi = string.Empty;
        public string tpImp = string.Empty;
        public string tpEmis = string.Empty;
        public string cDV = string.Empty;
        public string tpAmb = string.Empty;
        public string tpCTe = string.Empty;
        public string procEmi = string.Empty;
        public string verProc = string.Empty;
        /// <summary>
        /// Like every string here, indGlobalizado is written as an empty element even when it is
        /// not filled.
        /// </summary>
        public string indGlobalizado = string.Empty;
        public string cMunEnv = string.Empty;
        public string xMunEnv = string.Empty;
        public string UFEnv = string.Empty;
        public string modal = string.Empty;
        public string tpServ = string.Empty;
        public string cMunIni = string.Empty;
        public string xMunIni = string.Empty;
        public string UFIni = string.Empty;
        public string cMunFim = string.Empty;
        public string xMunFim = string.Empty;
        public string UFFim = string.Empty;
        public string retira = string.Empty;
        public string xDetRetira = string.Empty;
        public string indIEToma = string.Empty;
        /// <summary>
        /// toma3 and toma4 are separate references; filling only one leaves the other null, so only
        /// the filled one is written.
        /// </summary>
        public CTeToma3400VO toma3;
        public CTeToma4400VO toma4;
        public string dhCont = string.Empty;
        public string xJust = string.Empty;
    }

    public class CTeToma3400VO : XmlDataBaseClass
    {
        public string toma = string.Empty;
    }

    public class CTeToma4400VO : XmlDataBaseClass
    {
        public string toma = string.Empty;
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string IE = string.Empty;
        public string xNome = string.Empty;
        public string xFant = string.Empty;
        public string fone = string.Empty;
        /// <summary>
        /// enderToma uses the same address class as the other parties.
        /// </summary>
        public CTeEndereco400VO enderToma;
        public string email = string.Empty;
    }

    public class CTeInfCTeCompl400VO : XmlDataBaseClass
    {
        public string xCaracAd = string.Empty;
        public string xCaracSer = string.Empty;
        public string xEmi = string.Empty;
        /// <summary>
        /// fluxo and Entrega are written only when set; the three strings before them are always
        /// written.
        /// </summary>
        public CTeFluxo400VO fluxo;
        public CTeEntrega400VO Entrega;
        public string origCalc = string.Empty;
        public string destCalc = string.Empty;
        public string xObs = string.Empty;
        [XmlElement(ElementName = "ObsCont", Type = typeof(CTeObsCont400VO))]
        public ArrayList ObsCont = new ArrayList();
        [XmlElement(ElementName = "ObsFisco", Type = typeof(CTeObsFisco400VO))]
        public ArrayList ObsFisco = new ArrayList();
    }

    public class CTeFluxo400VO : XmlDataBaseClass
    {
        public string xOrig = string.Empty;
        /// <summary>
        /// Each pass item is written as a flat element between xOrig and xDest.
        /// </summary>
        [XmlElement(ElementName = "pass", Type = typeof(CTePass400VO))]
        public ArrayList pass = new ArrayList();
        public string xDest = string.Empty;
        public string xRota = string.Empty;
    }

    public class CTePass400VO : XmlDataBaseClass
    {
        public string xPass = string.Empty;
    }

    public class CTeObsCont400VO : XmlDataBaseClass
    {
        /// <summary>
        /// xCampo is an attribute of each ObsCont element and xTexto is its child.
        /// </summary>
        [XmlAttribute(AttributeName = "xCampo")] public string xCampo = string.Empty;
        public string xTexto = string.Empty;
    }

    public class CTeEntrega400VO : XmlDataBaseClass
    {
        /// <summary>
        /// The six fields share two shapes: semData, comData and noPeriodo use the period class,
        /// and semHora, comHora and noInter use the hour class. Each one that is set is written
        /// under its own field name.
        /// </summary>
        public CTeEntregaPeriodo400VO semData;
        public CTeEntregaPeriodo400VO comData;
        public CTeEntregaPeriodo400VO noPeriodo;
        public CTeEntregaHora400VO semHora;
        public CTeEntregaHora400VO comHora;
        public CTeEntregaHora400VO noInter;
    }

    public class CTeEntregaPeriodo400VO : XmlDataBaseClass
    {
        public string tpPer = string.Empty;
        public string dProg = string.Empty;
        public string dIni = string.Empty;
        public string dFim = string.Empty;
    }

    public class CTeEntregaHora400VO : XmlDataBaseClass
    {
        public string tpHor = string.Empty;
        public string hProg = string.Empty;
        public string hIni = string.Empty;
        public string hFim = string.Empty;
    }

    public class CTeInfCTeComp400VO : XmlDataBaseClass
    {
        public string chCTe = string.Empty;
    }

    public class CTeInfCteAutXml400VO : XmlDataBaseClass
    {
        /// <summary>
        /// CNPJ and CPF start null, unlike most strings here, so only the one that is set is
        /// written.
        /// </summary>
        public string CNPJ;
        public string CPF;
    }

    public class CTeInfCteInfRespTec400VO : XmlDataBaseClass
    {
        /// <summary>
        /// These fields also start null, so any that is unset is left out instead of written empty.
        /// </summary>
        public string CNPJ;
        public string xContato;
        public string email;
        public string fone;
        public string idCSRT;
        public string hashCSRT;
    }
}
