/*
 * Root envEvento request: a versao attribute, an idLote element and a mixed list of events, while
 * the two headers and tpOperacao stay in memory only through XmlIgnore.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events
{
    [XmlRootAttribute("envEvento")]
    public class EnvEvento
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        [XmlAttribute("versao")] 
        public string versao;

        [XmlElement("idLote")] 
        public string idLote;

        /// <summary>
        /// Each item is written as evento if it is an EventoNFe or eventoMDFe if it is an
        /// EventoMDFe, and reading picks the type by element name; an item of any other type makes
        /// serialization throw.
        /// </summary>
        [XmlElement("evento", Type = typeof(EventoNFe))]
        [XmlElement("eventoMDFe", Type = typeof(EventoMDFe))]
        public ArrayList listEvento;

        [XmlIgnore] 
        public CabecalhoEvento CabEvento;

        [XmlIgnore] 
        public CabecalhoLoteEvento CabLoteEvento;

        [XmlIgnore] 
        public string tpOperacao = "EVENTO";

    }
}
