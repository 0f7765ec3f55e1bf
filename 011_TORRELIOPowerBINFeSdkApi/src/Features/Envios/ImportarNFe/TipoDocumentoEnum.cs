/*
 * Document types numbered 1 to 12, covering NFe, CTe and MDFe issuance and reception, each with a
 * matching event type; the Description attributes hold display text. No member has the value 0, so
 * an unset property of this type holds a value outside the named members.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Features.Envios.ImportarNFe
{
    using System.ComponentModel;

    public enum TipoDocumentoEnum
    {

        [Description("NFe Emissão")]
        NFeEmissao = 1,

        [Description("NFe Emissão Evento")]
        NFeEmissaoEventos = 2,

        [Description("NFe Recepção")]
        NFeEntrada = 3,

        [Description("NFe Recepção Evento")]
        NFeEntradaEventos = 4,

        [Description("CTe Emissão")]
        CTeEmissao = 5,

        [Description("CTe Emissão Evento")]
        CTeEmissaoEventos = 6,

        [Description("CTe Recepção")]
        CTeEntrada = 7,

        [Description("CTe Recepção Evento")]
        CTeEntradaEventos = 8,

        [Description("MDFe Emissão")]
        MDFeEmissao = 9,

        [Description("MDFe Emissão Evento")]
        MDFeEmissaoEventos = 10,

        [Description("MDFe Recepção")]
        MDFeEntrada = 11,

        [Description("MDFe Recepção Evento")]
        MDFeEntradaEventos = 12
    }
}
