using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS400
{   
    /// <summary>
    /// <para>Elemento: 		vPrest</para>
    /// <para>Descritivo:	Valores de prestação de serviço</para>
    /// <para>Ocorrência: 	1</para>
    /// <para>Tipo: 		CTeOS_400_infCTe_vPrest_VO</para>
    /// </summary>
    public class CTeOS_400_infCTe_vPrest_VO : XmlDataBaseClass
    {
        #region Private Fields

        /// <summary>
        /// Amounts are kept as strings, so the caller is responsible for formatting. The text is
        /// written exactly as given, with no rounding or decimal-separator conversion here.
        /// </summary>
        public string vTPrest = string.Empty; // R... Valor Total do Serviço / N 1-13
        /// <summary>
        /// Amount receivable. It is independent of vTPrest in this class; nothing here derives one
        /// from the other.
        /// </summary>
        public string vRec = string.Empty; // R... Valor a Receber / N 1-13 
        /// <summary>
        /// Net total, declared after vRec, so it serializes third in vPrest before the Comp list.
        /// </summary>
        public string vTPrestLiq = string.Empty; // R... Valor total da prestacao do servico liquido

        /// <summary>
        /// <para>Elemento: 		Comp</para>
        /// <para>Descritivo:	Componentes do valor da prestação</para>
        /// <para>Ocorrência: 	0-99</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_vPrest_Comp_VO</para>
        /// </summary>
        [XmlElement(ElementName = "Comp", Type = typeof(CTeOS_400_infCTe_vPrest_Comp_VO))]
        public System.Collections.ArrayList Comp = new System.Collections.ArrayList();

        #endregion
    }
}
