using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS400
{   
    /// <summary>
    /// <para>Elemento: 		emit</para>
    /// <para>Descritivo:	Dados do Emitente do CTeOS</para>
    /// <para>Ocorrência: 	1</para>
    /// <para>Tipo: 		CTeOS_400_infCTe_emit_VO</para>
    /// </summary>
    public class CTeOS_400_infCTe_emit_VO : XmlDataBaseClass
    {
        #region Private Fields

        /// <summary>
        /// <para>Elemento: 		enderEmit</para>
        /// <para>Descritivo:	Endereço do Emitente do CTe.</para>
        /// <para>Ocorrência: 	0-1</para>
        /// <para>Tipo: 		      CTeOS_400_infCTe_emit_enderEmit_VO</para>
        /// </summary>
        public CTeOS_400_infCTe_emit_enderEmit_VO enderEmit;

        /// <summary>
        /// Field order below enderEmit decides where the address is written relative to these
        /// identifiers. A null enderEmit is left out of the output entirely, while these string
        /// fields are always written.
        /// </summary>
        public string CNPJ = string.Empty; // R... CNPJ DO EMITENTE / N 14 / - / “CNPJ de Emitente”
        /// <summary>
        /// The IE is kept as a string, not a number, so that leading zeros in the registration
        /// survive a round trip through the XML.
        /// </summary>
        public string IE = string.Empty; // R... IE DO EMITENTE / N 2-14 / “Ie de Emitente” 
        /// <summary>
        /// Optional by the note, but because it starts as string.Empty it is still written as an
        /// empty element unless the serializer is set to suppress empties.
        /// </summary>
        public string IEST = string.Empty; // O... Inscrição no Estado de Origem da Prestação do Serviço / N 2-14
        /// <summary>
        /// Sizes in these notes follow the pattern "type / min-max". C is free text and N is digits
        /// only, so 2-60 means two to sixty characters.
        /// </summary>
        public string xNome = string.Empty; // R... Razão Social do Emitente/ C / 2-60
        public string xFant = string.Empty; // O... Nome Fantasia/C/1-60
        /// <summary>
        /// Held as a one-character string. Values are compared as text, so "1" and "01" are
        /// different values.
        /// </summary>
        public string CRT = string.Empty; // R... Código de Regime Tributário / N / 1/1
        /// <summary>
        /// Declared last, so it is emitted after CRT. Moving it changes the element order inside
        /// emit.
        /// </summary>
        public string ISUFEmit = string.Empty; // O... Inscrição na SUFRAM do Emitente / N 9 / / 

        #endregion
    }
    
    /// <summary>
    /// Address of the issuer, nested under emit only when the reference is set. A null instance
    /// omits the whole enderEmit element.
    /// </summary>
    public class CTeOS_400_infCTe_emit_enderEmit_VO : XmlDataBaseClass
    {
        #region Private Fields

        /// <summary>
        /// Address fields are written in declaration order. That order is the sequence the layout
        /// expects, so new fields must go in their schema position, not at the end.
        /// </summary>
        public string xLgr = string.Empty; // R... Logradouro de Emitente do CTeOS / C / 2-60 
        public string nro = string.Empty; // R... Número de endereco de Emitente do CTeOS / C / 1-60 
        public string xCpl = string.Empty; // O... Complemento / C / 1-60
        public string xBairro = string.Empty; // R... / C / 2-60 
        /// <summary>
        /// Seven-digit IBGE municipality code, kept as text so that digit count and leading digits
        /// are preserved exactly.
        /// </summary>
        public string cMun = string.Empty; // R... Tabela do IBGE para código de município / N 7 / 
        public string xMun = string.Empty; // R... Tabela do IBGE para nome de município / C 2-60 
        /// <summary>
        /// Eight digits with no separator, per the N 8 note. A formatted value such as one with a
        /// hyphen would exceed the numeric size.
        /// </summary>
        public string CEP = string.Empty; // R... CEP O CEP de endereço de Emitente do CTe. / N 8 / “CEP de endereço” 
        /// <summary>
        /// Two-letter state abbreviation (C 2/2), so both the minimum and the maximum length are
        /// two.
        /// </summary>
        public string UF = string.Empty; // R... Estado de endereço de Emitente do CTe. / C 2/2 / 
        /// <summary>
        /// The digits-only range 7-12 means that area codes and numbers are sent without
        /// punctuation.
        /// </summary>
        public string fone = string.Empty; // O... Telefone / N 7-12

        // Elementos que devem ser deprecados após a refatoração das StyleSheets 
        public string endereco = string.Empty;
        /// <summary>
        /// These two fields are still public, so XmlSerializer writes them after fone just like the
        /// layout fields.
        /// </summary>
        public string enderecoLogradouro = string.Empty;

        #endregion
    }
}
