using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS400
{   
    /// <summary>
    /// <para>Elemento: 		infPercurso</para>
    /// <para>Descritivo:	Informações do percurso do CTeOS</para>
    /// <para>Ocorrência: 	0-10</para>
    /// <para>Tipo: 		CTeOS_400_infCTe_ide_infPercurso_VO</para>
    /// </summary>
    public class CTeOS_400_infCTe_ide_infPercurso_VO : XmlDataBaseClass
    {
        #region Private Fields

        /// <summary>
        /// Serialized as a child element of each infPercurso entry. An empty string is still
        /// written as an empty element, so an entry added to the list must carry a state code.
        /// Deserializing an entry without the element leaves the value empty rather than null.
        /// </summary>
        public string UFPer = string.Empty; // R... CPERCURSO / N02

        #endregion
    }
}
