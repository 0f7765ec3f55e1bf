using System;
using System.Runtime.CompilerServices;
using System.Xml.Schema;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS400
{
    /// <summary>
    /// Brazilian Electronic CTe xml v4.*
    /// xml version = 4.00
    /// Tipo DOC 08 - Conhecimento de Frete de Outros Servicos
    /// </summary>
    [XmlRoot("CTeOS")]
    public class CTeOS_400_VO : XmlDataBaseClass
    {
        /// <summary>
        /// Children serialize in declared order: identification, then complement, issuer, taker,
        /// values, taxes and the rest.
        /// </summary>
        public CTeOS_400_infCTe_VO infCte;
        public CTeOS_400_InfCTeSupl_VO infCTeSupl;
        /// <summary>
        /// The schema version is an attribute of the CTeOS root.
        /// </summary>
        [XmlAttribute("versao")]
        public string versao = String.Empty;

        public CTeOS_400_VO()
        {

        }
    }

    public class CTeOS_400_InfCTeSupl_VO : XmlDataBaseClass
    {
        /// <summary>
        /// Informações suplementares da CT-e
        /// </summary>
        [XmlElement(ElementName = "qrCodCTe")]
        public string qrCodCTe = String.Empty;

        public CTeOS_400_InfCTeSupl_VO()
        {

        }
    }

    public class CTeOS_400_infCTe_VO : XmlDataBaseClass
    {
        /// <summary>
        /// Informações sobre a versão do schema 
        /// do arquivo XML do CT-e. Informar o valor em função do modal e 
        /// tipo de serviço. O valor deve corresponder a versão do Schema
        /// </summary>
        [XmlAttribute("versao")]
        public string versao = String.Empty;
        /// <summary>
        /// Identificador da CT-e:
        /// Chave de acesso da CT-e precedida do literal 'CTe'
        /// </summary>
        [XmlAttribute("Id")]
        public string Id = String.Empty;
        /// <summary>
        /// All groups start null; only the ones that are assigned become elements, so a bill
        /// normally fills the groups its type needs.
        /// </summary>
        public CTeOS_400_infCTe_ide_VO ide;
        public CTeOS_400_infCTe_compl_VO compl;
        public CTeOS_400_infCTe_emit_VO emit;
        public CTeOS_400_infCTe_toma_VO toma;
        public CTeOS_400_infCTe_vPrest_VO vPrest;
        public CTeOS_400_infCTe_imp_VO imp;
        public CTeOS_400_infCTe_pgtoVinc_VO pgtoVinc;
        public CTeOS_400_infCTe_infCTeNorm_VO infCTeNorm;
        public CTeOS_400_infCTe_infCteComp_VO infCteComp;
        public CTeOS_400_infCTe_infCteAnu_VO infCteAnu;
        public CTeOS_400_infCTe_autXML_VO autXML;
        public CTeOS_400_infCTe_infRespTec_VO infRespTec;

        public CTeOS_400_infCTe_VO()
        {

        }
    }

    /// <summary>
    /// Informações de identificação da CT-e
    /// </summary>
    public class CTeOS_400_infCTe_ide_VO : XmlDataBaseClass
    {
        /// <summary>
        /// Both optional groups are declared first, so when set they are written before cUF.
        /// </summary>
        [XmlElement(ElementName = "gCompraGov")]
        public CTeCompraGov400V0 gCompraGov;
        [XmlElement(ElementName = "gPagAntecipado")]
        public CTePagAntecipado400V0 gPagAntecipado;
        public string cUF = String.Empty;
        public string cCT = String.Empty;
        public string CFOP = String.Empty;
        public string natOp = String.Empty;
        public string mod = String.Empty;
        public string serie = String.Empty;
        public string nCT = String.Empty;
        public string dhEmi = String.Empty;
        public string tpImp = String.Empty;
        public string tpEmis = String.Empty;
        public string cDV = String.Empty;
        public string tpAmb = String.Empty;
        public string tpCTe = String.Empty;
        public string procEmi = String.Empty;
        public string verProc = String.Empty;
        public string cMunEnv = String.Empty;
        public string xMunEnv = String.Empty;
        public string UFEnv = String.Empty;
        public string modal = String.Empty;
        public string tpServ = String.Empty;
        public string indIEToma = String.Empty;
        public string cMunIni = String.Empty;
        public string xMunIni = String.Empty;
        public string UFIni = String.Empty;
        public string cMunFim = String.Empty;
        public string xMunFim = String.Empty;
        public string UFFim = String.Empty;
        /// <summary>
        /// Repeated infPercurso elements written flat between UFFim and dhCont, keeping the
        /// declared field order.
        /// </summary>
        [XmlElement(ElementName = "infPercurso", Type = typeof(CTeOS_400_infCTe_ide_infPercurso_VO))]
        public ArrayList infPercurso = new ArrayList();
        public string dhCont = String.Empty;
        public string xJust = String.Empty;
        public string tpPagAnt = String.Empty;
        public CTeOS_400_infCTe_ide_VO()
        {

        }
    }

    /// <summary>
    /// Leiaute CTe OS versao 4.0: Grupo de informações sobre compras governamentais
    /// </summary>
    public class CTeCompraGov400V0 : XmlDataBaseClass
    {
        public string tpEnteGov = String.Empty;
        public string pRedutor = String.Empty;
        public string tpOperGov = String.Empty;
        /// <summary>
        /// Each string item becomes a separate refDFeAnt element; an empty list writes nothing.
        /// </summary>
        [XmlElement(ElementName = "refDFeAnt", Type = typeof(string))]
        public ArrayList refDFeAnt = new ArrayList();

        public CTeCompraGov400V0()
        {

        }
    }
}
