using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS400
{
    /// <summary>
    /// <para>Elemento: 		pgtoVinc</para>
    /// <para>Descritivo:	Transações de pagamento vinculadas ao serviço</para>
    /// <para>Ocorrência: 	0-1</para>
    /// <para>Tipo: 		CTeOS_400_infCTe_pgtoVinc_VO</para>
    /// </summary>
    public class CTeOS_400_infCTe_pgtoVinc_VO : XmlDataBaseClass
    {
        #region Propriedades

        /// <summary>
        /// <para>Elemento: 		pgto</para>
        /// <para>Descritivo:	Transações de pagamento vinculadas ao serviço</para>
        /// <para>Ocorrência: 	1-99</para>
        /// <para>Tipo: 		CTePgtoVincPgto400VO</para>
        /// </summary>
        [XmlElement(ElementName = "pgto", Type = typeof(CTePgtoVincPgto400VO))]
        public System.Collections.ArrayList pgto = new System.Collections.ArrayList();

        #endregion
    }

    /// <summary>
    /// <para>Elemento: 		pgto</para>
    /// <para>Descritivo:	Pagamento Vinculado a cada parcela FNF</para>
    /// <para>Ocorrência: 	1-99</para>
    /// <para>Tipo: 		CTePgtoVincPgto400VO</para>
    /// </summary>
    public class CTePgtoVincPgto400VO : XmlDataBaseClass
    {
        #region Propriedades

        /// <summary>
        /// <para>Atributo: nPag</para>
        /// <para>Número do Pagamento na sequência</para>
        /// <para>Atrib: 1-2</para>
        /// <para>Tipo: N</para>
        /// </summary>
        [XmlAttribute(AttributeName = "nPag")]
        public string nPag = string.Empty; //R.. ID da parcela paga // N / N02V0

        /// <summary>
        /// <para>Atributo: idTransacao</para>
        /// <para>ID Único da Transação de Pagamento</para>
        /// <para>Atrib: 1-50</para>
        /// <para>Tipo: N</para>
        /// </summary>
        [XmlAttribute(AttributeName = "idTransacao")]
        public string idTransacao = string.Empty; //R Nsu de transação // C / 1-50

        /// <summary>
        /// <para>Elemento: 	tpMeioPgto</para>
        /// <para>Descritivo:	Forma de Pagamento</para>
        /// <para>Ocorrência: 	1</para>
        /// <para>Tipo: 		    String</para>
        /// <para>Valores: 01/02/03/04</para>
        /// </summary>
        public string tpMeioPgto = string.Empty; //R Meio de Pagamento: / Crédito, débito, carteira // C / 2

        /// <summary>
        /// <para>Tamanho 14</para>
        /// <para>string com apenas os números da da chave<para></para>
        /// </summary>        
        /// <remarks>Quando nPag for maior que 1 este campo nao será preenchido<remarks>
        public string CNPJReceb = string.Empty; // R... CNPJ da instituicao recebedora     PSP's. Em situação de pagamentos com cartões o CNPJ da instituição recebedora não é emitente do CT-e. Isso acontece no caso de meio de pagamento ser cartão e/ou recebimento por meio conta digital que é controlado por instituição diferente do emitente do CT-e. / N 14 / - / “CNPJ da instituição de pagamento” 

        /// <summary>
        /// <para>Tamanho 8</para>
        /// <para>string com apenas os números da da chave<para></para>
        /// </summary>
        public string CNPJBasePSP = string.Empty; // R... ver nota / CNPJ da Base        Sempre que informar CNPJ da instituição recebedora também deve informar a Base. Informar os oito primeiros dígitos do CNPJ / N 8/            

        #endregion
    }
}
