/*
 * Nested lists of document references: each emiDocAnt entry carries identity strings followed by
 * idDocAnt entries. Each idDocAnt holds two flat lists, with all idDocAntPap entries first and the
 * idDocAntEle entries after them.
 */
using log4net;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    public class CTeDocAnt103VO: XmlDataBaseClass
    {
        /// <summary>
        /// Starts empty, so an object with nothing added writes no emiDocAnt element at all.
        /// </summary>
        [XmlElement(ElementName = "emiDocAnt", Type = typeof(CTeEmiDocAnt103VO))]
        public ArrayList emiDocAnt = new ArrayList();
    }

    public class CTeEmiDocAnt103VO: XmlDataBaseClass
    {
        public string CNPJ = String.Empty;
        public string CPF = String.Empty;
        public string IE = String.Empty;
        public string UF = String.Empty;
        public string xNome = String.Empty;

        [XmlElement(ElementName = "idDocAnt", Type = typeof(CTeIdDocAnt103VO))]
        public ArrayList idDocAnt = new ArrayList();
    }

    public class CTeIdDocAnt103VO: XmlDataBaseClass
    {
        [XmlElement(ElementName = "idDocAntPap", Type = typeof(CTeIdDocAntPap103VO))]
        public ArrayList idDocAntPap = new ArrayList();

        /// <summary>
        /// Declared after idDocAntPap, so every idDocAntEle item is written after all idDocAntPap
        /// items and the two kinds never interleave in the output.
        /// </summary>
        [XmlElement(ElementName = "idDocAntEle", Type = typeof(CTeIdDocAntEle103VO))]
        public ArrayList idDocAntEle = new ArrayList();
    }

    public class CTeIdDocAntPap103VO: XmlDataBaseClass
    {
        public string tpDoc = String.Empty;
        public string serie = String.Empty;
        public string subser = String.Empty;
        public string nDoc = String.Empty;
        public string dEmi = String.Empty;
    }

    public class CTeIdDocAntEle103VO: XmlDataBaseClass
    {
        public string chave = String.Empty;
        public string tpDoc = String.Empty;
    }
}
