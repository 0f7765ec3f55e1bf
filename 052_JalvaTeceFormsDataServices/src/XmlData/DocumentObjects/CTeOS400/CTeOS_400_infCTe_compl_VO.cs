using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS400
{   
    /// <summary>
    /// <para>Elemento: 		compl</para>
    /// <para>Descritivo:	Informações complementares do CT-e</para>
    /// <para>Ocorrência: 	0-1</para>
    /// <para>Tipo: 		CTeOS_400_infCTe_compl_VO</para>
    /// </summary>
    public class CTeOS_400_infCTe_compl_VO : XmlDataBaseClass
    {
        #region Private Fields

        /// <summary>
        /// XmlSerializer writes public fields as elements in declaration order, so these four
        /// fields set the order of the first children of compl. Reordering them changes the output
        /// sequence the layout is validated against.
        /// </summary>
        public string xCaracAd = string.Empty; // O... CARAC-ADTAXA/-/62  !!!OPCIONAIS PORÉM SE PASSAR OU UM OU OUTRO, OS DOIS DEVEM SER TRANSMITIDOS COM VALOR.
        /// <summary>
        /// The initializer keeps this field non-null, so it is always emitted, empty when unset.
        /// Pair it with xCaracAd as the trailing note requires.
        /// </summary>
        public string xCaracSer = string.Empty; // O... CARAC-SERTAXA/-/30 !!!OPCIONAIS PORÉM SE PASSAR OU UM OU OUTRO, OS DOIS DEVEM SER TRANSMITIDOS COM VALOR.
        /// <summary>
        /// The length range on the note allows zero characters, so an empty element here still fits
        /// the stated size.
        /// </summary>
        public string xEmi = string.Empty; // N... NOME-EMISSOR / 0-15
        /// <summary>
        /// The only free-text field in compl with a 2000-character ceiling. Longer structured notes
        /// go into ObsCont or ObsFisco instead.
        /// </summary>
        public string xObs = string.Empty; // O... OBSERVAÇÃO DO CONHECIMENTO/0-2000  

        /// <summary>
        /// <para>Elemento: 		ObsCont</para>
        /// <para>Descritivo:	Campo(s) de observações de interesse do Contribuinte</para>
        /// <para>Ocorrência: 	0-10</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_compl_ObsCont_VO</para>
        /// </summary>
        [XmlElement(ElementName = "ObsCont", Type = typeof(CTeOS_400_infCTe_compl_ObsCont_VO))]
        public System.Collections.ArrayList ObsCont = new System.Collections.ArrayList();

        /// <summary>
        /// <para>Elemento: 		ObsFisco</para>
        /// <para>Descritivo:	Campo(s) de observações de interesse do FISCO</para>
        /// <para>Ocorrência: 	0-10</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_compl_ObsFisco_VO</para>
        /// </summary>
        [XmlElement(ElementName = "ObsFisco", Type = typeof(CTeOS_400_infCTe_compl_ObsFisco_VO))]
        public System.Collections.ArrayList ObsFisco = new System.Collections.ArrayList();

        #endregion
    }
}
