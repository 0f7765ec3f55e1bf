/*
 * Names the event kinds an NF-e can have, and each member carries a Portuguese label in its
 * Description attribute that System.ComponentModel-based code can read by reflection on the
 * member's field. The numeric values are not sequential and not in declaration order. Most are six
 * digits, a few are small, and several names share one value. Converting a number back to a name
 * or label therefore cannot tell paired members apart, so code that stores or compares these
 * values should rely on the number itself.
 */
using System.ComponentModel;

namespace TORRELIO.Space.Base.Domain.Enum
{
    /// <summary>
    /// Lista de eventos possíveis para a NF-e.
    /// </summary>
    public enum EventosNFeEnum
    {
        /// <summary>
        /// Zero is the default for any unassigned field or variable of this type, so an
        /// uninitialized event reads as Nenhum instead of failing.
        /// </summary>
        [Description("Nenhum")]
        Nenhum = 0,
        [Description("Carta de correção")]
        CartaDeCorrecao = 110110,
        [Description("Cancelamento")]
        Cancelamento = 110111,
        /// <summary>
        /// Shares the label "Cancelamento" with the member above but has a different value (101
        /// versus 110111), so the label alone cannot show which of the two a value was.
        /// </summary>
        [Description("Cancelamento")]
        CancelamentoAntigo = 101,
        [Description("EPEC")]
        Epec = 110140,
        [Description("Pedido de Prorrogação Primeiro Prazo")]
        ProrrogacaoPrimeiroPrazo = 111500,
        [Description("Pedido de Prorrogação Segundo Prazo")]
        ProrrogacaoSegundoPrazo = 111501,
        [Description("Cancelamento de Pedido de Prorrogação Primeiro Prazo")]
        CancelamentoProrrogacaoPrimeiroPrazo = 111502,
        [Description("Cancelamento de Pedido de Prorrogação Segundo Prazo")]
        CancelamentoProrrogacaoSegundoPrazo = 111503,
        [Description("Comprovante de Entrega da NF-e")]
        ComprovanteEntregaNFe = 110130,
        [Description("Cancelamento do Comprovante de Entrega NF-e")]
        CancelamentoComprovanteEntregaNFe = 110131,
        [Description("Insucesso de Entrega da NF-e")]
        InsucessoEntregaNFe = 110192,
        [Description("Cancelamento do Insucesso de Entrega da NF-e")]
        CancelamentoInsucessoEntregaNFe = 110193,
        [Description("Conciliação Financeira da NF-e")]
        ConciliacaoFinanceiraNFe = 110750,
        [Description("Cancelamento Conciliação Financeira NF-e")]
        CancelamentoConciliacaoFinanceiraNFe = 110751,
        /// <summary>
        /// Same value as InsucessoEntregaNFe (110192), so the two compare equal. ToString or
        /// Enum.GetName on 110192 may return either name, which means a label found from the value
        /// may come out in either wording, and Enum.GetValues lists 110192 twice.
        /// </summary>
        [Description("Insucesso da Entrega do NF-e")]
        InsucessoEntrega = 110192,
        /// <summary>
        /// Alias of CancelamentoInsucessoEntregaNFe: both are 110193 and act as one value in
        /// comparisons and in numeric serialization.
        /// </summary>
        [Description("Cancelamento do Insucesso da Entrega do NF-e")]
        CancelamentoInsucessoEntrega = 110193,
        [Description("Confirmação da Operação")]
        ConfirmacaoDaOperacao = 210200,
        [Description("Ciência da Operação")]
        CienciaDaOperacao = 210210,
        [Description("Desconhecimento da Operação")]
        DesconhecimentoDaOperacao = 210220,
        [Description("Operação não Realizada")]
        OperacaoNaoRealizada = 210240,
        [Description("Averbação para Exportação")]
        Averbacao = 790700,
        [Description("Vistoria SUFRAMA")]
        VistoriaSuframa = 990900,
        [Description("Internalização SUFRAMA")]
        InternalizacaoSuframa = 990910,
        /// <summary>
        /// RegistroDeSaida (6) and the next member (7) are small values among six-digit ones, so
        /// Enum.IsDefined accepts 6 and 7 as well as the larger values.
        /// </summary>
        [Description("Registro de saída")]
        RegistroDeSaida = 6,
        [Description("Cancelamento de registro de saída")]
        CancelamentoDeRegistroDeSaida = 7,
        [Description("Registro de Autorização de CT-e para a NF-e")]
        AutorizacaoDeCTe = 610600,
        [Description("Registro de Cancelamento de CT-e para a NF-e")]
        CancelamentoDeCTe = 610601,
        [Description("MDF-e autorizado para NFe")]
        AutorizacaoDeMDFe = 610610,
        [Description("MDF-e cancelado para NFe")]
        CancelamentoDeMDFe = 610611,
        [Description("Resposta de Pedido de Prorrogação Primeiro Prazo NF-e")]
        NFeResponseOfRequestOfExtensionFirstTime = 411500,
        [Description("Resposta de Pedido de Prorrogação Segundo Prazo NF-e")]
        NFeResponseOfRequestOfExtensionSecondTime = 411501,
        [Description("Resposta de Cancelamento de Pedido de Prorrogação Primeiro Prazo NF-e")]
        NFeResponseOfCancelOfRequestOfExtensionFirstTime = 411502,
        [Description("Resposta de Cancelamento de Pedido de Prorrogação Segundo Prazo NF-e")]
        NFeResponseOfCancelOfRequestOfExtensionSecondTime = 411503,
        [Description("Registro de Passagem NF-e")]
        NFePassRecord = 610500,
        [Description("Registro de Passagem NF-e Cancelado")]
        NFePassRecordCancel = 610501,
        [Description("Registro de Passagem NF-e com BRID")]
        NFePassRecordBRID = 610550,
        [Description("Registro de Passagem MDF-e para NF-e")]
        NFePassRecordMDFe = 610510,
        [Description("Registro de Passagem MDF-e com CT-e")]
        NFePassRecordMDFeWithCTe = 610514,
        [Description("Cancelamento Registro de Passagem MDF-e com CT-e")]
        NFeCancPassRecordMDFeWithCTe = 610515,
        [Description("Registro de Passagem Automático MDF-e para NF-e")]
        NFeAutomaticPassRecordMDFe = 610552,
        [Description("Registro de Passagem Automático MDF-e com CT-e")]
        NFeAutomaticPassRecordMDFeWithCTe = 610554,
        [Description("MDF-e Autorizado com CT-e")]
        NFeMDFeAuthorizationWithCTe = 610614,
        [Description("Cancelamento do MDF-e Autorizado com CT-e")]
        NFeCancMDFeAuthorizationWithCTe = 610615,
        [Description("Ator Interessado NF-e - Transportador")]
        AtorInteressadoTransportador = 110150,
        [Description("Registro de Passagem CT-e")]
        CTePassRecord = 310620,
        [Description("Registro de Passagem Automático CT-e")]
        CTeAutomaticPassRecord = 510620,
        [Description("Comprovante de Entrega do CT-e")]
        ComprovanteDeEntrega = 110180,
        [Description("Cancelamento do Comprovante de Entrega do CT-e")]
        CancelamentoComprovanteEntrega = 110181,
        /// <summary>
        /// Same value as AtorInteressadoTransportador (110150) but with a different label. A switch
        /// cannot list both as separate cases, because duplicate case values do not compile.
        /// </summary>
        [Description("Ator interessado na NF-e")]
        AtorInteressado = 110150,
        [Description("Cancelamento de Evento")]
        CancelamentoEvento = 110001,
        [Description("Informação de efetivo pagamento integral para liberar crédito presumido do adquirente")]
        EfetivoPagamentoIntegral = 112110,
        [Description("Importação em ALC/ZFM não convertida em isenção")]
        ImportacaoALCZFM = 112120,
        [Description("Perecimento, perda, roubo ou furto durante o transporte contratado pelo fornecedor")]
        PerecimentoPerdaRouboFurtoFornecedor = 112130,
        [Description("Fornecimento não realizado com pagamento antecipado")]
        FornecimentoNaoRealizadoPagamentoAntecipado = 112140,
        [Description("Aceite de débito na apuração por emissão de nota de crédito ")]
        AceiteDebitoApuracaoNotaCredito = 211128,
        [Description("Destinação de item para consumo pessoal")]
        DestinacaoItemConsumoPessoal = 211120,
        [Description("Manifestação sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão")]
        ManifestacaoTransferenciaIBS = 212110,
        [Description("Manifestação sobre Pedido de Transferência de Crédito de CBS em Operações de Sucessão")]
        ManifestacaoTransferenciaCBS = 212120,
        [Description("Solicitação de Apropriação de crédito presumido")]
        ApropriacaoCreditoPresumido = 211110,
        [Description("Perecimento, perda, roubo ou furto durante o transporte contratado pelo adquirente")]
        PerecimentoPerdaRouboFurtoAdquirente = 211124,
        [Description("Imobilização de Item")]
        ImobilizacaoItem = 211130,
        [Description("Solicitação de Apropriação de Crédito de Combustível")]
        ApropriacaoCreditoCombustivel = 211140,
        [Description("Solicitação de Apropriação de Crédito para bens e serviços que dependem de atividade do adquirente")]
        ApropriacaoCreditoAtividadeAdquirente = 211150,
        [Description("Manifestação do Fisco sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão")]
        ManifestacaoFiscoTransferenciaIBS = 412120,
        [Description("Manifestação do Fisco sobre Pedido de Transferência de Crédito de CBS em Operações de Sucessão")]
        ManifestacaoFiscoTransferenciaCBS = 412130,
        /// <summary>
        /// Declared last but not the largest value: Enum.GetValues sorts members by value, so
        /// 112150 comes right after 112140 and before 210200, not at the end.
        /// </summary>
        [Description("Atualização da Data de Previsão de Entrega")]
        AtualizacaoDataPrevisaoEntrega = 112150,
    }
}
