using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS400
{
    /// <summary>
    /// <para>Elemento: 		pagAntecipado</para>
    /// <para>Descritivo:	Pagamento antecipado via chave de NFAg/NF3e</para>
    /// <para>Ocorrência: 	0-1</para>
    /// <para>Tipo: 		CTePagAntecipado400V0</para>
    /// </summary>
    public class CTePagAntecipado400V0 : XmlDataBaseClass
    {
        #region Propriedades

        /// <summary>
        /// <para>Elemento: 	    chDFePagAnt</para>
        /// <para>Descritivo:	    Chave de Acesso da NFAg/NF3e</para>
        /// <para>Ocorrência: 	    1-999</para>
        /// <para>Tipo: 		    String</para>
        /// </summary>
        [XmlElement(ElementName = "chDFePagAnt", Type = typeof(string))]
        public System.Collections.ArrayList chDFePagAnt = new System.Collections.ArrayList();

        #endregion
    }
}
