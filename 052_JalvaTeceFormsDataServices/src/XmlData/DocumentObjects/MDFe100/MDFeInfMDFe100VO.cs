/*
 * Maps the infMDFe element and its ide, emit and infModal parts onto plain public fields that
 * XmlSerializer reads and writes. Fields marked XmlAttribute become attributes of their element.
 * Every other public field becomes a child element named after the field, written in the order it
 * is declared. Child objects left null are omitted from the XML, while string fields start as
 * string.Empty and so are written as empty elements. Repeating elements are kept in ArrayLists
 * whose XmlElement Type sets both the element name and the one type each item must have.
 */
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100
{

    public class MDFeInfMDFe100VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName = "versao")]
        public string versao = string.Empty;

        [XmlAttribute(AttributeName = "Id")]
        public string Id = string.Empty;

        [XmlElement("ide")]
        public MDFeIDE100VO ide;
        [XmlElement(ElementName = "emit")]
        public MDFeEmit100VO emit;
        [XmlElement(ElementName = "infModal")]
        public MDFeInfModal100VO infModal;
        [XmlElement(ElementName = "infDoc")]
        public MDFeInfDoc100VO infDoc;
        [XmlElement(ElementName = "tot")]
        public MDFeTot100VO tot;
        [XmlElement(ElementName = "lacres")]
        public MDFeLacres100VO lacres;
        [XmlElement(ElementName = "infAdic")]
        public MDFeInfAdic100VO infAdic;
        /// <summary>
        /// Each MDFeAutXML100VO in the list becomes its own autXML element directly under infMDFe,
        /// with no wrapping element, and an empty list writes nothing.
        /// </summary>
        [XmlElement(ElementName = "autXML", Type = typeof(MDFeAutXML100VO))]
        public ArrayList autXML = new ArrayList();
    }

    public class MDFeIDE100VO : XmlDataBaseClass
    {
        public string cUF = string.Empty;
        public string tpAmb = string.Empty;
        public string tpEmit = string.Empty;
        public string mod = string.Empty;
        public string serie = string.Empty;
        public string nMDF = string.Empty;
        public string cMDF = string.Empty;
        public string cDV = string.Empty;
        public string modal = string.Empty;
        public string dhEmi = string.Empty;
        public string tpEmis = string.Empty;
        public string procEmi = string.Empty;
        public string verProc = string.Empty;
        public string UFIni = string.Empty;
        public string UFFim = string.Empty;
        /// <summary>
        /// infMunCarrega and infPercurso items are written between UFFim and dhIniViagem because of
        /// where these fields are declared, and putting an item of any other type in either list
        /// makes serialization throw.
        /// </summary>
        [XmlElement(ElementName = "infMunCarrega", Type = typeof(MDFeInfMunCarrega100VO))]
        public ArrayList infMunCarrega = new ArrayList();
        [XmlElement(ElementName = "infPercurso", Type = typeof(MDFeInfPercurso100VO))]
        public ArrayList infPercurso = new ArrayList();
        public string dhIniViagem = string.Empty;
    }
    public class MDFeInfMunCarrega100VO : XmlDataBaseClass
    {
        public string cMunCarrega = string.Empty;
        public string xMunCarrega = string.Empty;
    }
    public class MDFeInfPercurso100VO : XmlDataBaseClass
    {
        public string UFPer = string.Empty; 
    }
    public class MDFeEmit100VO : XmlDataBaseClass
    {

        public string CNPJ = string.Empty;
        public string IE = string.Empty;
        public string xNome = string.Empty;
        public string xFant = string.Empty;
        public MDFeEnderEmit100VO enderEmit;
    }
    public class MDFeEnderEmit100VO : XmlDataBaseClass
    {
        public string xLgr = string.Empty;
        public string nro = string.Empty;
        public string xCpl = string.Empty;
        public string xBairro = string.Empty;
        public string cMun = string.Empty;
        public string xMun = string.Empty;
        public string CEP = string.Empty;
        public string UF = string.Empty;
        public string fone = string.Empty;
        public string email = string.Empty;
        public string endereco = string.Empty;
    }
    public class MDFeInfModal100VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName = "versaoModal")]
        public string versaoModal = string.Empty;

        /// <summary>
        /// Each modal field left null is omitted, so only the modal objects that were assigned
        /// appear inside infModal, in the order rodo, aereo, aquav, ferrov.
        /// </summary>
        public MDFeRodo100VO rodo;
        public MDFeAereo100VO aereo;
        public MDFeAquav100VO aquav;
        public MDFeFerrov100VO ferrov;
    }
}
