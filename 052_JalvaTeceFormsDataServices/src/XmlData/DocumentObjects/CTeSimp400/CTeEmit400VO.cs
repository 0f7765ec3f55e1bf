/*
 * CTeEmit400VO holds identity strings plus an optional enderEmit address. CTeEnderEmit400VO holds
 * nine address strings written as same-named elements.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using log4net;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeSimp400
{
    /// <summary>
    /// When enderEmit is not null it is written after xFant, before CRT.
    /// </summary>
    public class CTeEmit400VO : XmlDataBaseClass
    {
        /// <summary>
        /// CNPJ through xFant are written ahead of enderEmit and appear as empty elements when left
        /// unset.
        /// </summary>
        public string CNPJ = String.Empty;
        public string IE = String.Empty;
        public string IEST = String.Empty;
        public string xNome = String.Empty;
        public string xFant = String.Empty;
        public CTeEnderEmit400VO enderEmit;
        public string CRT = String.Empty;
        /// <summary>
        /// ISUFEmit is the last element of emit, after CRT.
        /// </summary>
        public string ISUFEmit = String.Empty;
    }

    public class CTeEnderEmit400VO : XmlDataBaseClass
    {
        public string xLgr = String.Empty;
        public string nro = String.Empty;
        public string xCpl = String.Empty;
        public string xBairro = String.Empty;
        public string cMun = String.Empty;
        public string xMun = String.Empty;
        public string CEP = String.Empty;
        public string UF = String.Empty;
        public string fone = String.Empty;
    }
}
