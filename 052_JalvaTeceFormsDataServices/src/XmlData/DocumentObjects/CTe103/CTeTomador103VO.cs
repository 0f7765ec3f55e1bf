/*
 * Two flat value objects of identity and address strings. Every field is a string written under
 * its own name in declared order, so CNPJ_COLD and CPF_COLD appear as elements with exactly those
 * names.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using log4net;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    public class CTeTomador103VO: XmlDataBaseClass
    {
        public string xNome = String.Empty;
        public string CNPJ = String.Empty;
        public string CPF = String.Empty;
        /// <summary>
        /// Plain string fields like the rest; nothing here ties their values to CNPJ or CPF.
        /// </summary>
        public string CNPJ_COLD = String.Empty;
        public string CPF_COLD = String.Empty;
        public string IE = String.Empty;
        public string xFant = String.Empty;
        public string fone = String.Empty;
        public string endereco = String.Empty;
        public string xMun = String.Empty;
        public string UF = String.Empty;
        public string CEP = String.Empty;
        public string xPais = String.Empty;
    }

    public class CTeLocRetExpedOrLocEntReceb103VO: XmlDataBaseClass
    {
        /// <summary>
        /// titulo is the first child element written, and endereco comes last, after xPais and the
        /// separate address fields xLgr through UF.
        /// </summary>
        public string titulo = String.Empty;
        public string CNPJ = String.Empty;
        public string CPF = String.Empty;
        public string IE = String.Empty;
        public string xNome = String.Empty;
        public string fone = String.Empty;
        public string xLgr = String.Empty;
        public string nro = String.Empty;
        public string xCpl = String.Empty;
        public string xBairro = String.Empty;
        public string cMun = String.Empty;
        public string xMun = String.Empty;
        public string CEP = String.Empty;
        public string UF = String.Empty;
        public string cPais = String.Empty;
        public string xPais = String.Empty;
        public string endereco = String.Empty;
    }
   
}
