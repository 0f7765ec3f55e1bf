/*
 * Lists the kinds of processing step the service can run, each as a named integer, for work on
 * NFe, CTe and MDFe documents, printing, Cold sends, B2B delivery and integration results. Most
 * members carry a Portuguese label through the Description attribute from System.ComponentModel,
 * which code can read by reflection to show a name. Some members have no label, such as NFeStatus,
 * DPSSend, GetFilter, Empty and all members from 755 up, so code reading the label needs a
 * fallback. Many labels are shared, such as "Integração de envio" on more than twenty members, so
 * a label cannot be mapped back to one member.
 */
using System.ComponentModel;

namespace JalvaTec.Services.Business.Processor.Core
{

    /// <summary>
    /// Every member has an explicit number, so moving a line does not change any value, but
    /// changing a number changes what an integer already saved or sent elsewhere means. The numbers
    /// are not contiguous: 152, 259 to 265, 267 to 278, 319, 320 and 343 to 754 name no member.
    /// Casting such an integer, for example (ProcessorEnum)152, still gives a value, but
    /// Enum.IsDefined returns false and ToString gives "152". CTeEvent = 301 is declared after 342
    /// yet fills the slot between 300 and 302. A new member should take an unused number.
    /// </summary>
    public enum ProcessorEnum
    {
        /// <summary>
        /// FormsSend is 0, so it is the default of ProcessorEnum. A field or array element that is
        /// never assigned holds FormsSend, not Empty (100). Many event members have a batch partner
        /// one number higher whose label begins with "Lote", such as NFeCancelEvent 206 and
        /// NFeCancelEventLot 207, or MDFeCloseEvent 253 and MDFeCloseEventLot 254. Not every member
        /// follows this: CTeEPECEvent 249 is followed by EPECPrint 250.
        /// </summary>
        [Description("Impressão")]
        FormsSend = 0
        , [Description("Confirmação de impressão")]
        FormsReceive = 1
        , [Description("Envio NFe")]
        NFeSend = 2
        , [Description("Retorno da recepção NFe")]
        NFeReceive = 3
        , [Description("Cancelamento NFe")]
        NFeCancel = 4
        , [Description("Contingência NFe")]
        NFeContingency = 5
        , [Description("Inutilização NFe")]
        NFeNullify = 6
        , NFeStatus = 7
        , [Description("Envio Cold")]
        ColdSend = 8
        , DPSSend = 9
        , DPSReceive = 10
        , FPSSend = 11
        , FPSReceive = 12
        , [Description("Envio CTe")]
        CTeSend = 13
        , [Description("Retorno da recepção CTe")]
        CTeReceive = 14
        , [Description("Cancelamento CTe")]
        CTeCancel = 15
        , [Description("Contingência CTe")]
        CTeContingency = 16
        , [Description("Inutilização CTe")]
        CTeNullify = 17
        , CTeStatus = 18
        , [Description("Filtro")]
        Filter = 19
        , [Description("Busca de eventos CTe")]
        EntrySearchEventsCTe = 20
        , GetFilter = 21
        , [Description("Consulta NFe")]
        NFeConsult = 22
        , [Description("Envio filter")]
        FilterSend = 23
        , [Description("CAN-INU NFe")]
        NFeCancelOrInut = 24
        , [Description("Cancelamento Cold")]
        ColdSendCanc = 25
        , FormsLotSend = 26
        , [Description("Evento de Registro de saída")]
        NFeCheckout = 27
        , [Description("Print Block FSDA")]
        FSDAPrintBlockAlert = 28
        , [Description("Lote de evento de Registro de saída")]
        NFeCheckoutLot = 29
        , [Description("Anulação Cold")]
        ColdUpdateVoided = 30
        , [Description("Substituição Cold")]
        ColdUpdateReplaced = 31
        , [Description("Atualização de status CTe Cold")]
        ColdUpdate = 32
        , [Description("B2B de Autorização")]
        B2B = 33
        , [Description("CAN-INU CTe")]
        CTeCancelOrInut = 34
        , [Description("Integração de evento")]
        EntryCTeIntegrationEvent = 35
        , [Description("Integração de ProcCanc")]
        EntryCTeIntegrationEventAsProcCanc = 36
        , [Description("Integração de erros de conversão para arquivos XML")]
        IntegrationConversionErrorsSendXMLFromValidateSchema = 37
        , [Description("Consulta CTe")]
        CTeConsult = 38
        , [Description("Atualização de relacionamento Cold")]
        ColdUpdateRelated = 39
        , [Description("Boleto NFe")]
        BoletoNFe = 40
        , [Description("ProcNFe")]
        EntryProcNFe = 41
        , [Description("ProcCancNFe")]
        EntryProcCancNFe = 42
        , [Description("ProcCTe")]
        EntryProcCTe = 43
        , [Description("ProcCancCTe")]
        EntryProcCancCTe = 44
        , [Description("Envio Cold doc. de entrada para NF-e e CT-e")]
        EntryColdNFeCteAuthSend = 45
        , [Description("Webservice de cancelamento não foi configurado")]
        IntegrationCancelRule46 = 46
        , [Description("Cancelamento Cold doc. de entrada")]
        EntryColdCancSend = 47
        , NFeEvent = 48
        , [Description("Confirmação de autorização")]
        EntryAuthConfirm = 49
        , [Description("Integração de Proc")]
        EntryERPIntegrationProc = 50
        , [Description("Integração de ProcCanc")]
        EntryERPIntegrationProcCanc = 51
        , [Description("Integração de rejeição")]
        EntryERPIntegrationReject = 52
        , [Description("Abort NFe")]
        NFeAbort = 53
        , [Description("Abort CTe")]
        CTeAbort = 54
        , [Description("Integração de evento de Registro")]
        IntegrationEventCheckout = 55
        , [Description("Integração de rejeição")]
        IntegrationLicenseRejectRule56 = 56
        , [Description("Integração de impressão")]
        IntegrationPrintPrintedTpOp1 = 57
        , [Description("Integração de impressão")]
        IntegrationPrintPrintedTpOp2 = 58
        , [Description("Integração de impressão")]
        IntegrationPrintNotPrintedTpOp1 = 59
        , [Description("Integração de impressão")]
        IntegrationPrintNotPrintedTpOp2 = 60
        , [Description("Integração de substituição")]
        IntegrationSubstitution = 61
        , [Description("Integração de envio")]
        IntegrationSendFromSendProcessRetXml = 62
        , [Description("Integração de envio")]
        IntegrationSendRejected = 63
        , [Description("Integração de envio")]
        IntegrationSendSchemaFail = 64
        , [Description("Integração de envio")]
        IntegrationSendDuplicated = 65
        , [Description("Integração de envio")]
        IntegrationSendForbidden = 66
        , [Description("Integração de envio")]
        IntegrationSendRule10 = 67
        , [Description("Integração de envio")]
        IntegrationSendRule15 = 68
        , [Description("Integração de envio")]
        IntegrationSendRule16 = 69
        , [Description("Integração de envio")]
        IntegrationSendRule17 = 70
        , [Description("Integração de envio")]
        IntegrationSendRule18 = 71
        , [Description("Integração de envio")]
        IntegrationSendRule19 = 72
        , [Description("Integração de envio")]
        IntegrationSendRule20 = 73
        , [Description("Integração de envio")]
        IntegrationSendRule21 = 74
        , [Description("Integração de envio")]
        IntegrationSendRule22 = 75
        , [Description("Integração de envio")]
        IntegrationSendRule24 = 76
        , [Description("Integração de envio")]
        IntegrationSendRule25 = 77
        , [Description("Integração de envio")]
        IntegrationSendRule26 = 78
        , [Description("Integração de envio")]
        IntegrationSendAborted = 79
        , [Description("Integração de envio")]
        IntegrationReturnAborted = 80
        , [Description("Integração de cancelamento")]
        IntegrationCancelFromCancelProcessRetXml = 81
        , [Description("Integração de cancelamento")]
        IntegrationCancelFromCanInuProcessRetXml = 82
        , [Description("Integração de cancelamento")]
        IntegrationCancelRule1 = 83
        , [Description("Integração de cancelamento")]
        IntegrationCancelRule11 = 84
        , [Description("Integração de cancelamento")]
        IntegrationCancelRule22 = 85
        , [Description("Integração de cancelamento")]
        IntegrationCancelRejected = 86
        , [Description("Integração de erros")]
        IntegrationConversionErrorsSendFromValidateSchema = 87
        , [Description("Integração de erros")]
        IntegrationConversionErrorsFromFilter = 88
        , [Description("Integração de erros")]
        IntegrationCheckFileContentErrorModalFormNotCadastred = 89
        , [Description("Integração de erros")]
        IntegrationCheckFileContentErrorBadFormXML = 90
        , [Description("Integração de erros")]
        IntegrationCheckFileContentErrorInvalidNFeKey = 91
        , [Description("Integração de erros")]
        IntegrationCheckFileContentErrorInvalidCTeKey = 92
        , [Description("Integração de erros")]
        IntegrationCheckFileContentErrorInvalidProcEmi = 93
        , [Description("Integração de erros")]
        IntegrationCheckFileContentErrorFinalTag = 94
        , [Description("Integração de consulta")]
        IntegrationConsult = 95
        , [Description("Integração de inutilização")]
        IntegrationNullifyFromNullifyProcessRetXml = 96
        , [Description("Integração de inutilização")]
        IntegrationNullifyFromCanInuProcessRetXml = 97
        , [Description("Integração de inutilização")]
        IntegrationNullifyRejected = 98
        , [Description("Documento original")]
        Registry = 99
        , Empty = 100
        , [Description("Cancelamento de Registro de saída")]
        NFeCancCheckout = 101
        , [Description("Lote de cancelamento de Registro de saída")]
        NFeCancCheckoutLot = 102
        , [Description("Integração de envio")]
        IntegrationSendRule27 = 103
        , [Description("Integração de cancelamento")]
        IntegrationCancelRule27 = 104
        , [Description("Integração de inutilização")]
        IntegrationNullifyRule27 = 105
        , [Description("Ajuste NFe")]
        NFeAdjust = 106
        , [Description("Integração de envio")]
        IntegrationSendSpecificCStat = 107
        , [Description("Integração de cancelamento")]
        IntegrationCancelSpecificCStat = 108
        , [Description("Busca de eventos NFe")]
        EntrySearchEventsNFe = 109
        , [Description("Integração de rejeição")]
        IntegrationLicenseRejectRule110 = 110
        , [Description("Carta de correção NFe")]
        NFeCCe = 111
        , [Description("Envio de evento para Cold")]
        ColdSendEvent = 112
        , [Description("Lote de cartas de correção NFe")]
        NFeCCeLot = 113
        , [Description("Integração de cancelamento")]
        IntegrationCancelRule15 = 114
        , [Description("Integração de cancelamento")]
        IntegrationCancelRule18 = 115
        , [Description("Integração de inutilização")]
        IntegrationNullifyRule18 = 116
        , [Description("Integração de evento")]
        IntegrationEventRule18 = 117
        , [Description("Integração de evento")]
        IntegrationEventRule22 = 118
        , [Description("Integração de evento")]
        IntegrationEventRule27 = 119
        , [Description("Integração de evento")]
        IntegrationEventRule28 = 120
        , [Description("Integração de evento")]
        IntegrationEventRule29 = 121
        , [Description("B2B de evento")]
        B2BEvent = 122
        , [Description("Integração de evento")]
        IntegrationEventRule24 = 123
        , [Description("Integração de evento")]
        IntegrationConsultEvent = 124
        , [Description("Integração de evento")]
        IntegrationConsultEventFromProcess = 125
        , [Description("Integração de evento")]
        IntegrationEventRule31 = 126
        , [Description("Integração de evento")]
        IntegrationEventRule15 = 127
        , [Description("Integração de evento")]
        IntegrationEventRule30 = 128
        , [Description("Integração de evento")]
        IntegrationEventSpecificCStat = 129
        , [Description("Integração de evento")]
        EntryIntegrationEvent = 130
        , [Description("Envio de evento de entrada para Cold")]
        EntryColdSendEvent = 131
        , [Description("Lote de evento")]
        EventLot = 132
        , [Description("Integração de evento")]
        IntegrationEventFromEventProcessRetXml = 133
        , [Description("Entry Proc MDFe")]
        EntryProcMDFe = 134
        , [Description("Entry ProcEvento MDFe")]
        EntryProcEventoMDFe = 135
        , [Description("Envio Cold doc. de entrada para MDF-e")]
        EntryColdMDFeAuthSend = 136
        , [Description("Evento de Carta de correção CTe")]
        CTeCCeEvent = 137
        , [Description("Evento de cancelamento CTe")]
        CTeCancEvent = 138
        , [Description("Evento de Registro Multimodai CTe")]
        CTeMultimodalEvent = 139
        , [Description("Evento de Inclusão de Condutor MDFe")]
        MDFeConductorInclusionEvent = 140
        , [Description("Lote de eventos de inclusão de condutor MDFe")]
        MDFeConductorInclusionEventLot = 141
        , [Description("B2B de Boleto")]
        B2BTicket = 142
        , [Description("Inutilização Cold")]
        ColdSendNullify = 143
        , [Description("ProcCTeOS")]
        EntryProcCTeOS = 144
        , [Description("Busca de eventos CTe OS")]
        EntrySearchEventsCTeOS = 145
        , [Description("Pedido de impressão")]
        PedPrint = 146
        , [Description("Evento de Inclusão de DF-e MDF-e")]
        MDFeDFeInclusionEvent = 147
        , [Description("Lote de eventos de inclusão de DF-e MDF-e")]
        MDFeDFeInclusionEventLot = 148
        , [Description("Evento de comprovante de entrega CTe")]
        CTeDeliveryReceiptEvent = 149
        , [Description("Evento de cancelamento do comprovante de entrega CTe")]
        CTeCancDeliveryReceiptEvent = 150
        , [Description("Integração de envio")]
        IntegrationRejectUFBeforeSend = 151
        , [Description("Armazenamento de FDF de Evento")]
        StoreEventFDFAfterAut = 153
        , [Description("Armazenamento do FDF após a autorização")]
        StoreFDFAfterAut = 154
        , [Description("Integração de rejeição do auditor NF-e")]
        IntegrationAuditorNFeRejection = 155
        , [Description("Integração de retorno do auditor NF-e")]
        IntegrationAuditorNFeReturn = 156
        , [Description("Envio de NFe para auditor NF-e")]
        SendAuditorNFe = 157
        , [Description("Envio de ProcNFe para auditor NF-e")]
        EntrySendAuditorNFeProcNFe = 158
        , [Description("Integração de rejeição")]
        IntegrationLicenseRejectRule159 = 159
        , [Description("Integração de rejeição")]
        IntegrationLicenseRejectRule160 = 160
        , [Description("Evento EPEC de NF-e")]
        NFeEPECEvent = 161
        , [Description("Lote de Evento EPEC de NF-e")]
        NFeEPECEventLot = 162
        , [Description("Integração de rejeição")]
        EntryERPIntegrationRejectRule39 = 163
        , [Description("Consulta de Documentos Não Encerrados")]
        MDFeConsultDocNotClosed = 164
        , [Description("Integração de identificador de inutilização NFe inválido")]
        IntegrationInvalidNFeNullifyId = 165
        , [Description("Integração de identificador de inutilização CTe inválido")]
        IntegrationInvalidCTeNullifyId = 166
        , [Description("Ajuste CTe")]
        CTeAdjust = 167
        , [Description("Ajuste MDFe")]
        MDFeAdjust = 168
        , [Description("Integração de erro de conversão")]
        IntegrationNullifyConversionError = 169
        , [Description("Entry Envio Auditor ADe")]
        EntrySendADe = 170
        , [Description("Entry Consulta Auditor ADe")]
        EntryConsultADe = 171
        , [Description("Entry Retorno Auditor ADe")]
        EntryReturnADe = 172
        , [Description("Integração de inutilização")]
        IntegrationNullifyRule19 = 173
        , [Description("Evento de Pedido de Prorrogação Primeiro Prazo")]
        NFeRequestOfExtensionFirstTimeEvent = 174
        , [Description("Lote de Evento de Pedido de Prorrogação Primeiro Prazo")]
        NFeRequestOfExtensionFirstTimeEventLot = 175
        , [Description("Evento de Pedido de Prorrogação Segundo Prazo")]
        NFeRequestOfExtensionSecondTimeEvent = 176
        , [Description("Lote de Evento de Pedido de Prorrogação Segundo Prazo")]
        NFeRequestOfExtensionSecondTimeEventLot = 177
        , [Description("Evento de Cancelamento de Pedido de Prorrogação Primeiro Prazo")]
        NFeCancelOfRequestOfExtensionFirstTimeEvent = 178
        , [Description("Lote de Evento de Cancelamento de Pedido de Prorrogação Primeiro Prazo")]
        NFeCancelOfRequestOfExtensionFirstTimeEventLot = 179
        , [Description("Evento de Cancelamento de Pedido de Prorrogação Segundo Prazo")]
        NFeCancelOfRequestOfExtensionSecondTimeEvent = 180
        , [Description("Lote de Evento de Cancelamento de Pedido de Prorrogação Segundo Prazo")]
        NFeCancelOfRequestOfExtensionSecondTimeEventLot = 181
        , [Description("Evento de Resposta de Pedido de Prorrogação Primeiro Prazo")]
        NFeResponseOfRequestOfExtensionFirstTimeEvent = 182
        , [Description("Evento de Resposta de Pedido de Prorrogação Segundo Prazo")]
        NFeResponseOfRequestOfExtensionSecondTimeEvent = 183
        , [Description("Evento de Resposta de Cancelamento de Pedido de Prorrogação Primeiro Prazo")]
        NFeResponseOfCancelOfRequestOfExtensionFirstTimeEvent = 184
        , [Description("Evento de Resposta de Cancelamento de Pedido de Prorrogação Segundo Prazo")]
        NFeResponseOfCancelOfRequestOfExtensionSecondTimeEvent = 185
        , [Description("Integração de evento")]
        IntegrationEventRule39 = 186
        , [Description("Integração de evento")]
        IntegrationEventFromEventProcessProcXml = 187
        , [Description("Integração de evento")]
        IntegrationEventSpecificCStatForCanInu = 188
        , [Description("B2B em diretório")]
        B2BDirectory = 189
        , [Description("B2B de Evento em diretório")]
        B2BEventDirectory = 190
        , [Description("Integração de Rejeição de Envio")]
        IntegrationSendRejectedAwaiting = 191
        , [Description("Evento de Prestação do Serviço em Desacordo NFe")]
        CTeServiceDeliveryInDisagreementEvent = 192
        , [Description("Lote de eventos de Prestação do Serviço em Desacordo NFe")]
        CTeServiceDeliveryInDisagreementEventLot = 193
        , [Description("Recopi NF-e")]
        NFERecopi = 194
        , [Description("Print Release FSDA")]
        FSDAPrintBlockComunicationOnlineAlert = 195
        , [Description("Integração de boleto")]
        IntegrationBol = 196
        , [Description("ProcEventoCTe")]
        EntryProcEventoCTe = 197
        , [Description("Integração de evento")]
        IntegrationEventRule38 = 198
        , [Description("Documento original de evento")]
        RegistryEvent = 199
        , [Description("ProcEventoNFe")]
        EntryProcEventoNFe = 200
        , [Description("Denegado Cold")]
        ColdSendForbidden = 201
        , [Description("Notificação de recebimento de evento")]
        EmailEventNotify = 202
        , [Description("Verificação de status do documento de entrada")]
        EntryStatusValidation = 203
        , [Description("Integração de ProcCanc")]
        EntryIntegrationEventAsProcCanc = 204
        , [Description("Integração de cancelamento")]
        IntegrationCancelRule34 = 205
        , [Description("Evento de Cancelamento NFe")]
        NFeCancelEvent = 206
        , [Description("Lote de eventos de cancelamento NFe")]
        NFeCancelEventLot = 207
        , [Description("Integração de evento")]
        IntegrationEventRule1 = 208
        , [Description("Integração cancelamento")]
        IntegrationCancelFromEventProcessRetXml = 209
        , [Description("Integração de cancelamento")]
        IntegrationCancelRule28 = 210
        , [Description("Evento de Ciência da Operação NFe")]
        NFeOperationKnowledgeEvent = 211
        , [Description("Lote de eventos de Ciência da Operação NFe")]
        NFeOperationKnowledgeEventLot = 212
        , [Description("Evento de Confirmação da Operação NFe")]
        NFeOperationConfirmEvent = 213
        , [Description("Lote de eventos de Confirmação da Operação NFe")]
        NFeOperationConfirmEventLot = 214
        , [Description("Evento de Operação não Realizada NFe")]
        NFeOperationNotConfirmedEvent = 215
        , [Description("Lote de eventos de Operação não Realizada NFe")]
        NFeOperationNotConfirmedEventLot = 216
        , [Description("Evento de Desconhecimento da Operação NFe")]
        NFeOperationUnknownEvent = 217
        , [Description("Lote de eventos de Desconhecimento da Operação NFe")]
        NFeOperationUnknownEventLot = 218
        , [Description("Integração de evento")]
        IntegrationEventRule32 = 219
        , [Description("Integração de evento")]
        IntegrationEventRule33 = 220
        , [Description("Integração de evento")]
        IntegrationEventRule3 = 221
        , [Description("Integração de cancelamento")]
        IntegrationCancelRule29 = 222
        , [Description("Integração de Cancelamento de Registro de Saida")]
        IntegrationCancCheckout = 223
        , [Description("Impressão de entrada")]
        EntryFormsNFeSend = 224
        , [Description("Integração de procEvento")]
        IntegrationProcEventFromEventProcess = 225
        , [Description("Integração de procEvento")]
        IntegrationProcEventRule35 = 226
        , [Description("Integração de evento")]
        IntegrationEventRule34 = 227
        , [Description("Integração de erros")]
        IntegrationCheckFileContentErrorInvalidTpEmis = 228
        , [Description("Integração de envio")]
        IntegrationSendRejectedByADe = 229
        , [Description("Integração de envio")]
        IntegrationSendRule36 = 230
        , [Description("Integração de rejeição AD-e")]
        IntegrationADeRejection = 231
        , [Description("Integração de rejeição")]
        EntryERPIntegrationRejectRule22 = 232
        , [Description("Integração de rejeição")]
        EntryERPIntegrationRejectRule27 = 233
        , [Description("Integração de rejeição")]
        EntryERPIntegrationRejectRule37 = 234
        , [Description("Integração de rejeição")]
        EntryERPIntegrationRejectRule24 = 235
        , [Description("Integração de rejeição")]
        EntryERPIntegrationRejectRule38 = 236
        , [Description("Integração de rejeição")]
        IntegrationCancelFromRejectEventProcessRetXml = 237
        , [Description("Integração de evento")]
        IntegrationEventRule35 = 238
        , [Description("Envio MDFe")]
        MDFeSend = 239
        , [Description("Retorno da recepção MDFe")]
        MDFeReceive = 240
        , [Description("Contingência MDFe")]
        MDFeContingency = 241
        , MDFeStatus = 242
        , [Description("Abort MDFe")]
        MDFeAbort = 243
        , [Description("Consulta MDFe")]
        MDFeConsult = 244
        , [Description("Integração de erros")]
        IntegrationCheckFileContentErrorInvalidMDFeKey = 245
        , [Description("Evento de Cancelamento MDFe")]
        MDFeCancelEvent = 246
        , [Description("Lote de eventos de cancelamento MDFe")]
        MDFeCancelEventLot = 247
        , MDFeEvent = 248
        , [Description("Eventos de EPEC de CTe")]
        CTeEPECEvent = 249
        , [Description("Impressão EPEC")]
        EPECPrint = 250
        , [Description("Integração EPEC")]
        IntegrationEPECAuthorized = 251
        , [Description("Integração EPEC")]
        IntegrationEPECRejected = 252
        , [Description("Evento de Encerramento MDFe")]
        MDFeCloseEvent = 253
        , [Description("Lote de eventos de encerramento MDFe")]
        MDFeCloseEventLot = 254
        , [Description("Integração de conteúdo do evento CTe inválido")]
        IntegrationEventInvalidContentCTe = 255
        , [Description("Evento de Pagamento da Operação de Transporte")]
        MDFeTransportPaymentEvent = 256
        , [Description("Lote de eventos de pagamento da operação de transporte")]
        MDFeTransportPaymentEventLot = 257
        , [Description("Resumo de NFe")]
        SummaryNFe = 258
        , [Description("Consulta DF-e manual")]
        DFeManualConsult = 266
        , [Description("Integração de evento")]
        IntegrationEventRule16 = 279
        , [Description("Consulta Situação Serviço NFe")]
        NFeServiceStatus = 280
        , [Description("Ator Interessado NFe")]
        NFeInterestedPlayer = 281
        , [Description("Lote de Evento Ator Interessado de NF-e")]
        NFeInterestedPlayerEventLot = 282
        , [Description("Comprovante de Entrega NFe")]
        NFeDeliveryReceiptEvent = 283
        , [Description("Lote Comprovante de Entrega NFe")]
        NFeDeliveryReceiptEventLot = 284
        , [Description("Cancelamento do Comprovante de Entrega NFe")]
        NFeCancelOfDeliveryReceiptEvent = 285
        , [Description("Lote Cancelamento do Comprovante de Entrega NFe")]
        NFeCancelOfDeliveryReceiptEventLot = 286
        , [Description("Evento de Confirmação do Serviço do Transporte")]
        MDFeOperationConfirmEvent = 287
        , [Description("Lote de Evento de Confirmação do Serviço do Transporte")]
        MDFeOperationConfirmEventLot = 288
        , [Description("Evento de Alteração do Pagamento do Serviço de Transporte")]
        MDFePaymentAlterationEvent = 289
        , [Description("Lote de Evento de Alteração do Pagamento do Serviço de Transporte")]
        MDFePaymentAlterationEventLot = 290
        , [Description("Evento de Cancelamento Prestação do Serviço em Desacordo")]
        CTeCancelServiceDeliveryInDisagreementEvent = 291
        , [Description("Lote de eventos de Cancelamento Prestação do Serviço em Desacordo")]
        CTeCancelServiceDeliveryInDisagreementEventLot = 292
        , [Description("Evento de Insucesso da Entrega")]
        CTeInsuccessEvent = 293
        , [Description("Lote de eventos de Insucesso da Entrega")]
        CTeInsuccessEventLot = 294
        , [Description("Evento de Cancelamento do Insucesso da Entrega")]
        CTeCancelInsuccessEvent = 295
        , [Description("Lote de eventos de Cancelamento do Insucesso da Entrega")]
        CTeCancelInsuccessEventLot = 296
        , [Description("Evento de Conciliação Financeira")]
        NFeFinancialConciliationEvent = 297
        , [Description("Lote de eventos de Conciliação Financeira")]
        NFeFinancialConciliationEventLot = 298
        , [Description("Eventos de Cancelamento da Conciliação Financeira")]
        NFeCancelFinancialConciliationEvent = 299
        , [Description("Lote de eventos de Cancelamento de Conciliação Financeira")]
        NFeCancelFinancialConciliationEventLot = 300
        , [Description("Evento de Insucesso da Entrega")]
        NFeInsuccessEvent = 302
        , [Description("Lote de eventos de Insucesso da Entrega NF-e")]
        NFeInsuccessEventLot = 303
        , [Description("Evento de Cancelamento do Insucesso da Entrega")]
        NFeCancelInsuccessEvent = 304
        , [Description("Lote de eventos de Cancelamento do Insucesso da Entrega NF-e")]
        NFeCancelInsuccessEventLot = 305
        , [Description("ProcCTeSimp")]
        EntryProcCTeSimp = 306
        , [Description("Cancelamento de Evento")]
        NFeGenericCancellationEvent = 307
        , [Description("Lote de Cancelamento de Evento")]
        NFeGenericCancellationEventLot = 308
        , [Description("Evento de Informação de Efetivo Pagamento Integral para Liberar Crédito Presumido do Adquirente")]
        NFeEffectivePaymentEvent = 309
        , [Description("Lote de eventos de Informação de Efetivo Pagamento Integral para Liberar Crédito Presumido do Adquirente")]
        NFeEffectivePaymentEventLot = 310
        , [Description("Evento de Importação em ALC/ZFM Não Convertida em Isenção")]
        NFeImportALCZFMEvent = 311
        , [Description("Lote de eventos de Importação em ALC/ZFM Não Convertida em Isenção")]
        NFeImportALCZFMEventLot = 312
        , [Description("Evento de Perecimento, Perda, Roubo ou Furto Durante o Transporte Contratado pelo Fornecedor")]
        NFeLossOrTheftBySupplierEvent = 313
        , [Description("Lote de eventos de Perecimento, Perda, Roubo ou Furto Durante o Transporte Contratado pelo Fornecedor")]
        NFeLossOrTheftBySupplierEventLot = 314
        , [Description("Evento de Fornecimento Não Realizado com Pagamento Antecipado")]
        NFeNoSupplyWithAdvancePaymentEvent = 315
        , [Description("Lote de eventos de Fornecimento Não Realizado com Pagamento Antecipado")]
        NFeNoSupplyWithAdvancePaymentEventLot = 316
        , [Description("Evento de Solicitação de Apropriação de Crédito Presumido")]
        NFePresumedCreditAppropriationEvent = 317
        , [Description("Lote de eventos de Solicitação de Apropriação de Crédito Presumido")]
        NFePresumedCreditAppropriationEventLot = 318

        , [Description("Evento de Perecimento, Perda, Roubo ou Furto Durante o Transporte Contratado pelo Adquirente")]
        NFeLossOrTheftByAcquirerEvent = 321
        , [Description("Lote de eventos de Perecimento, Perda, Roubo ou Furto Durante o Transporte Contratado pelo Adquirente")]
        NFeLossOrTheftByAcquirerEventLot = 322
        , [Description("Evento de Aceite de Débito na Apuração por Emissão de Nota de Crédito")]
        NFeDebitAcceptanceByCreditNoteEvent = 323
        , [Description("Lote de eventos de Aceite de Débito na Apuração por Emissão de Nota de Crédito")]
        NFeDebitAcceptanceByCreditNoteEventLot = 324
        , [Description("Evento de Imobilização de Item")]
        NFeItemImmobilizationEvent = 325
        , [Description("Lote de eventos de Imobilização de Item")]
        NFeItemImmobilizationEventLot = 326
        , [Description("Evento de Solicitação de Apropriação de Crédito de Combustível")]
        NFeFuelCreditAppropriationEvent = 327
        , [Description("Lote de eventos Solicitação de Apropriação de Crédito de Combustível")]
        NFeFuelCreditAppropriationEventLot = 328
        , [Description("Evento de Solicitação de Apropriação de Crédito para Bens e Serviços que Dependem de Atividade do Adquirente")]
        NFeDependentActivityCreditAppropriationEvent = 329
        , [Description("Lote de eventos de Solicitação de Apropriação de Crédito para Bens e Serviços que Dependem de Atividade do Adquirente")]
        NFeDependentActivityCreditAppropriationEventLot = 330
        , [Description("Evento de Manifestação sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão")]
        NFeIBSTransferEvent = 331
        , [Description("Lote de eventos de Manifestação sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão")]
        NFeIBSTransferEventLot = 332
        , [Description("Evento de Manifestação sobre Pedido de Transferência de Crédito CBS em Operações de Sucessão")]
        NFeCBSTransferEvent = 333
        , [Description("Lote de eventos de Manifestação sobre Pedido de Transferência de Crédito CBS em Operações de Sucessão")]
        NFeCBSTransferEventLot = 334
        , [Description("Evento de Atualização da Data de Previsão de Entrega")]
        NFeUpdateEstimatedDeliveryDateEvent = 335
        , [Description("Lote de eventos de Atualização da Data de Previsão de Entrega")]
        NFeUpdateEstimatedDeliveryDateEventLot = 336
        , [Description("Evento de Vinculação do Pagamento")]
        CTePaymentLinkEvent = 337
        , [Description("Lote de eventos de Vinculação do Pagamento")]
        CTePaymentLinkEventLot = 338
        , [Description("Evento de Cancelamento da Vinculação do Pagamento")]
        CTeCancelPaymentLinkEvent = 339
        , [Description("Lote de eventos de Cancelamento da Vinculação do Pagamento")]
        CTeCancelPaymentLinkEventLot = 340
        , [Description("Evento de Vinculação do Pagamento")]
        NFePaymentLinkEvent = 341
        , [Description("Lote de eventos de Vinculação do Pagamento")]
        NFePaymentLinkEventLot = 342

        , CTeEvent = 301
        , Reception = 755
        , RetReception = 756
        // Processors the eMonitor screens read that no member above means; their stored values are not known from the code.
        , ProcessorHtml = 757
        , SendManifestationDestinationB2B = 758
        , SendDiscardReceiveB2B = 759
        , SendOperacaoNaoRealizadaB2B = 760
        , SendTicketRefundCteRegistry = 761
        , SendEntryDocumentsBlocked = 762
        , SendCTeDesblock = 763
        // Integration and print processors the 069 processors create that no member above means; their stored values are not known from the code.
        , IntegrationCancelRule19 = 764
        , IntegrationCancEventRule19 = 765
        , IntegrationCancelAfter720 = 766
        , IntegrationCancEventAfter720 = 767
        , PrintHomolog = 768
    }

}
