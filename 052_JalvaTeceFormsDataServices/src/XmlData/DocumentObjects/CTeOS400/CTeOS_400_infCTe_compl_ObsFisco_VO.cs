using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS400
{   
    /// <summary>
    /// <para>Elemento: 		ObsFisco</para>
    /// <para>Descritivo:	Campo(s) de observações de interesse do FISCO</para>
    /// <para>Ocorrência: 	0-10</para>
    /// <para>Tipo: 		CTeOS_400_infCTe_compl_ObsFisco_VO</para>
    /// </summary>
    public class CTeOS_400_infCTe_compl_ObsFisco_VO : XmlDataBaseClass
    {
        #region Propriedades

        /// <summary>
        /// <para>Campo de preenchimento obrigatório caso utilize o Grupo ObsFisco</para>
        /// </summary>
        [XmlAttribute(AttributeName = "xCampo")]
        public string xCampo = string.Empty; //R ... / C / 20
        
        /// <summary>
        /// <para>Campo de preenchimento obrigatório caso utilize o Grupo ObsFisco</para>
        /// </summary>
        public string xTexto = string.Empty; //R ... / C / 160

        #endregion
    }
}
