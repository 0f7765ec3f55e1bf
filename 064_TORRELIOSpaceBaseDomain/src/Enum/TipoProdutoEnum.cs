/*
 * Lists product kinds, most of them a document type paired with emission or reception, each with a
 * Portuguese display label in its Description attribute. Values run from 1 to 18 with no gaps and
 * no repeats.
 */
using System;
using System.ComponentModel;

namespace TORRELIO.Space.Base.Domain.Enum
{
    public enum TipoProdutoEnum
    {
        /// <summary>
        /// Desconhecido is 1, not 0, so default(TipoProdutoEnum) is 0, which matches no member and
        /// has no Description label.
        /// </summary>
        [Description("Desconhecido")]
        Desconhecido = 1,
        [Description("NF-e Emissão")]
        NFeEmissao = 2,
        [Description("NF-e Recepção")]
        NFeRecepcao = 3,
        [Description("CT-e Emissão")]
        CTeEmissao = 4,
        [Description("CT-e Recepção")]
        CTeRecepcao = 5,
        [Description("MDF-e Emissão")]
        MDFeEmissao = 6,
        [Description("MDF-e Recepção")]
        MDFeRecepcao = 7,
        [Description("NFS-e Emissão")]
        NFSeEmissao = 8,
        [Description("NFC-e Emissão")]
        NFCeEmissao = 9,
        [Description("NFS-e Recepção")]
        NFSeRecepcao = 10,
        [Description("CT-eOS Recepção")]
        CTeOSRecepcao = 11,
        [Description("GTV-e Emissão")]
        GTVeEmissao = 12,
        [Description("CT-eOS Emissão")]
        CTeOSEmissao = 13,
        [Description("Entrada/Saída DANFe")]
        Danfe = 14,
        [Description("DT-e Emissão")]
        DTeEmissao = 15,
        [Description("NF-Com Emissão")]
        NFComEmissao = 16,
        [Description("NF3-e Recepção")]
        NF3eRecepcao = 17,
        [Description("Conciliação Fiscal e Financeira")]
        ConciliacaoFiscalFinanceira = 18
    }
}
