/*
 * CTeOriginalDocument103VO gathers three optional child objects, five identity strings and a flat
 * idDocAnt list. The remaining classes are small holders, each with one or two references to other
 * value objects such as CTeDCL103VO, CTeVeicNovos103VO or CTePeri103VO.
 */
using log4net;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    public class CTeOriginalDocument103VO: XmlDataBaseClass
    {
        /// <summary>
        /// These three children come first in the output and each is skipped when null; nothing
        /// here stops more than one from being set.
        /// </summary>
        public CTeInfNF103VO infNF;
        public CTeInfNFe103VO infNFe;
        public CTeInfOutros103VO infOutros;
        
        public string CNPJ = String.Empty;
        public string CPF = String.Empty;
        public string IE = String.Empty;
        public string UF = String.Empty;
        public string xNome = String.Empty;
        
        /// <summary>
        /// Each entry is written as a sibling idDocAnt element after the identity fields, as in
        /// CTeEmiDocAnt103VO.
        /// </summary>
        [XmlElement(ElementName = "idDocAnt", Type = typeof(CTeIdDocAnt103VO))]
        public ArrayList idDocAnt = new ArrayList();
    }

    public class CTeRailRoadItem103VO: XmlDataBaseClass
    {
        /// <summary>
        /// Holds at most one DCL and one detVag, unlike CTeFerrov103VO, whose fields of the same
        /// names are lists.
        /// </summary>
        public CTeDCL103VO DCL;
        public CTeDetVag103VO detVag;
    }

    public class CTeRoadItem103VO: XmlDataBaseClass
    {
        public CTeVeicNovos103VO veicNovos;
    }

    public class CTeDangerousProductItem103VO: XmlDataBaseClass
    {
        public CTePeri103VO peri;
    }

    public class CTeDocumentSupplementedItem103VO: XmlDataBaseClass
    {
        public CTeInfCTeComp103VO infCteComp;
    }

    public class CTePrestSupplementedItem103VO: XmlDataBaseClass
    {
        public CTeCompComp103VO compComp;
    }
}
