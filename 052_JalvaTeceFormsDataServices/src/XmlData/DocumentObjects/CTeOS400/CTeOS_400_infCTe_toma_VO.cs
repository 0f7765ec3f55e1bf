using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS400
{   
    /// <summary>
    /// <para>Elemento: 		toma</para>
    /// <para>Descritivo:	Dados do Tomador</para>
    /// <para>Ocorrência: 	1</para>
    /// <para>Tipo: 		CTeOS_400_infCTe_toma_VO</para>
    /// </summary>
    public class CTeOS_400_infCTe_toma_VO : XmlDataBaseClass
    {
        #region Dados CTe

        /// <summary>
        /// <para>Elemento: 		enderToma</para>
        /// <para>Descritivo:	Endereco do Emitente do CTe.</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		CTeOS_400_infCTe_toma_enderToma_VO</para>
        /// </summary>
        public CTeOS_400_infCTe_toma_enderToma_VO enderToma;

        /// <summary>
        /// CNPJ and CPF both start empty and are both written. Whichever identifier does not apply
        /// still appears as an empty element unless the caller handles it.
        /// </summary>
        public string CNPJ = string.Empty; // R... CNPJ DO TOMADOR / N 14 / - / “CNPJ de Tomador”
        /// <summary>
        /// Eleven digits for a person versus fourteen for CNPJ above. Both are kept as text to
        /// preserve leading zeros.
        /// </summary>
        public string CPF = string.Empty; // R... CPF do tomador / N 11 / - / “CPF de Tomador”
        /// <summary>
        /// Allows up to 16 characters, wider than the issuer's IE range of 2-14 declared in emit.
        /// </summary>
        public string IE = string.Empty; // RI Ver Nota 01 / Ie do Tomador /  C 2-16
        /// <summary>
        /// Optional by the note, but the initializer makes it an empty element when unset.
        /// </summary>
        public string xNome = string.Empty; // O... Razão Social ou Nome do tomador / C / 2-60
        public string xFant = string.Empty; // O... Nome Fantasia / C / 2-60
        /// <summary>
        /// The range here is 2-11 digits, narrower at the top than the issuer's fone range of 7-12.
        /// </summary>
        public string fone = string.Empty; // O... Telefone / N 2-11
        /// <summary>
        /// The length range starts at zero, so an empty string is within the stated size.
        /// </summary>
        public string email = string.Empty; // O... E-mail NFS-e da tomadora Efetua a solicitação de envio da NFS-e por e-mail/C/0-60 
        /// <summary>
        /// Declared after the layout fields, so it serializes after email in the toma element. Per
        /// its note it carries a CNPJ even when the taker is identified by CPF.
        /// </summary>
        public string CNPJ_COLD = string.Empty; // RC ver nota 7/CNPJ do Cliente ainda quando for CPF/ N 14 / - / “CNPJ de Tomador” 
        /// <summary>
        /// Companion of CNPJ_COLD, following the same note 7 rule.
        /// </summary>
        public string CPF_COLD = string.Empty; // RC Ver nota 7
        #endregion

    }

    /// <summary>
    /// Taker address. It has the same field set as the issuer address plus country code and name,
    /// and it is omitted when enderToma is null.
    /// </summary>
    public class CTeOS_400_infCTe_toma_enderToma_VO : XmlDataBaseClass
    {
        #region Private Fields

        /// <summary>
        /// Field order here sets the child order of enderToma and mirrors the issuer address up to
        /// UF.
        /// </summary>
        public string xLgr = string.Empty; // R... Logradouro de Emitente do CTeOS / C / 2-60 
        public string nro = string.Empty; // R... Número de endereco de Emitente do CTeOS / C / 1-60 
        public string xCpl = string.Empty; // O... Complemento / C / 1-60
        public string xBairro = string.Empty; // R... / C / 2-60 
        /// <summary>
        /// Seven-digit IBGE code kept as text, as in the issuer address.
        /// </summary>
        public string cMun = string.Empty; // R... Tabela do IBGE para código de município / N 7 / 
        public string xMun = string.Empty; // R... Tabela do IBGE para nome de município / C 2-60 
        /// <summary>
        /// Eight digits, no separator.
        /// </summary>
        public string CEP = string.Empty; // R... CEP O CEP de endereço de Emitente do CTe. / N 8 / “CEP de endereço” 
        public string UF = string.Empty; // R... Estado de endereço de Emitente do CTe. / C 2/2 / 
        /// <summary>
        /// Four-digit country code. It is written, empty when unset, after UF.
        /// </summary>
        public string cPais = string.Empty; // O... Código do país / N 4 / - / “País Origem” 
        /// <summary>
        /// Country name, paired with cPais. Both are optional and are emitted in this order.
        /// </summary>
        public string xPais = string.Empty; // O... Nome do país / C 2-60 / “País Origem”

        // Elementos que devem ser deprecados após a refatoração das StyleSheets 
        public string endereco = string.Empty;
        /// <summary>
        /// Serialized after xPais, as with the matching pair in the issuer address.
        /// </summary>
        public string enderecoLogradouro = string.Empty;

        #endregion
    }
}
