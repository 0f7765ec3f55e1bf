using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS400
{   
    /// <summary>
    /// <para>Elemento: 		Comp</para>
    /// <para>Descritivo:	Componentes do valor da prestação</para>
    /// <para>Ocorrência: 	0-99</para>
    /// <para>Tipo: 		CTeOS_400_infCTe_vPrest_Comp_VO</para>
    /// </summary>
    public class CTeOS_400_infCTe_vPrest_Comp_VO : XmlDataBaseClass
    {
        #region Private Fields

        /// <summary>
        /// Component name of 2-15 characters. Each Comp entry in vPrest writes one of these
        /// followed by vComp.
        /// </summary>
        public string xNome = string.Empty; // R... Nome do Componente / C 2-15 
        /// <summary>
        /// Component amount as text in the same N 1-13 notation as vTPrest. Nothing in this class
        /// sums the components into the total.
        /// </summary>
        public string vComp = string.Empty; // R... Valor do Componente / N 1-13

        #endregion
    }
}
