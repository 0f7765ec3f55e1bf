/*
 * Value objects for an infCteSub block: chCte plus either or both of tomaICMS and tomaNaoICMS,
 * each written only when not null. tomaICMS itself holds an optional refNF group and the refNFe
 * and refCte strings.
 */
using log4net;
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    public class CTeInfCteSub103VO: XmlDataBaseClass
    {
        public CTeTomaICMS103VO tomaICMS;
        public CTeTomaNaoICMS103VO tomaNaoICMS;

        public string chCte = String.Empty;
    }

    public class CTeTomaICMS103VO: XmlDataBaseClass
    {
        /// <summary>
        /// refNF precedes refNFe and refCte in the output, and its seven strings are all written
        /// even if left empty.
        /// </summary>
        public CTeRefNF103VO refNF;

        public string refNFe = String.Empty;
        public string refCte = String.Empty;
    }

    public class CTeTomaNaoICMS103VO: XmlDataBaseClass
    {
        public string refCteAnu = String.Empty;
    }

    public class CTeRefNF103VO: XmlDataBaseClass
    {
        public string CNPJ = String.Empty;
        public string mod = String.Empty;
        public string serie = String.Empty;
        public string subserie = String.Empty;
        public string nro = String.Empty;
        public string valor = String.Empty;
        public string dEmi = String.Empty;
    }
}
