/*
 * Processed MDFe wrapper: root mdfeProc100 with a versao attribute, an MDFe element holding
 * infMDFe, and a protMDFe element holding infProt plus its own versao attribute.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100
{
    [XmlRoot(ElementName = "mdfeProc100")]
    public class MDFeProcMDFe100VO : XmlDataBaseClass
    {
        /// <summary>
        /// MDFe and protMDFe have no initializer, and while null they are omitted from the output.
        /// </summary>
        [XmlElement("MDFe")]
        public MDFeMDFe100VO MDFe;

        [XmlElement("protMDFe")]
        public MDFeProtMDFe100VO protMDFe;

        [XmlAttribute(AttributeName = "versao")]
        public String versao = String.Empty;          
     }

    public class MDFeMDFe100VO : XmlDataBaseClass
    {
        [XmlElement("infMDFe")]
        public MDFeInfMDFe100VO infMDFe;   
    }

    public class MDFeProtMDFe100VO : XmlDataBaseClass
    {
        [XmlElement("infProt")]
        public MDFeInfProt100VO infProt;

        [XmlAttribute(AttributeName = "versao")]
        public String versao = String.Empty;
    }
}
