using System.ComponentModel;
using JalvaTec.Core;
using JalvaTec.eForms.VO.Monitor;

namespace JalvaTec.Services.Business.LogDocument
{
	#region LogDocumentStatusEnum

	/// <summary>
	/// Enums that represents the possible statuses for a LogDocument
	/// </summary>
	public enum LogDocumentStatusEnum : int
	{
		/// <summary>
		/// NFe/CTe authorized.
		/// </summary>
		[Description("Autorizado")]
		Authorized = 0,

		/// <summary>
		/// NFe/CTe cancelled.
		/// </summary>
		[Description("Cancelado")]
		Cancelled = 1,

		/// <summary>
		/// NFe/CTe rejected.
		/// </summary>
		[Description("Rejeitado")]
		Rejected = 2,

		/// <summary>
		/// NFe/CTe forbidden.
		/// </summary>
		[Description("Denegado")]
		Forbidden = 3,

		/// <summary>
		/// NFe/CTe printed.
		/// </summary>
		[Description("Impresso")]
		Printed = 4,

		/// <summary>
		/// NFe/CTe reprinted.
		/// </summary>
		[Description("Reimpresso")]
		Reprinted = 5,

		/// <summary>
		/// NFe/CTe converted and sent to the cold file.
		/// </summary>
		[Description("Inserido no Cold")]
		Colded = 6,

		/// <summary>
		/// NFe/CTe void.
		/// </summary>
		[Description("Inutilizado")]
		Nullify = 7,

		/// <summary>
		/// Falhou.
		/// </summary>
		[Description("Falha")]
		Failed = 8,

		/// <summary>
		/// NFe/CTe wrong schema.
		/// </summary>
		[Description("Falha de Schema")]
		SchemaFail = 9,

		/// <summary>
		/// NFe/CTe printed on a contingency.
		/// </summary>
		[Description("Impresso em contingência FS")]
		PrintedInFS = 19,

		/// <summary>
		/// NFe/CTe on a contingency.
		/// </summary>
		[Description("Contingência")]
		Contingency = 20,

		/// <summary>
		/// All documents will be considered.
		/// </summary>
		All = 21,

		/// <summary>
		/// NFe/CTe processado.
		/// </summary>
		[Description("Processado")]
		Processed = 23,

		/// <summary>
		/// NFCe created
		/// </summary>
		[Description("Arquivo DPEC criado")]
		DPECCreated = 24,

		/// <summary>
		/// Status for NFe in Cold not printed.
		/// </summary>
		[Description("Não impresso")]
		NotPrinted = 25,

		/// <summary>
		/// Status for Duplicated NFe.
		/// </summary>
		[Description("Duplicado")]
		Duplicated = 26,

		/// <summary>
		/// NFCe DPEC authorized
		/// </summary>
		[Description("DPEC autorizado")]
		DPECAuthorized = 27,

		/// <summary>
		/// NFCe DPEC rejected
		/// </summary>
		[Description("DPEC rejeitado")]
		DPECRejected = 28,

		/// <summary>
		/// NFe printed on a contingency FSDA.
		/// </summary>
		[Description("Impresso em contingência FSDA")]
		PrintedInFSDA = 29,

		/// <summary>
		/// NFe printed on a contingency DPEC.
		/// </summary>
		[Description("Impresso em contingência DPEC")]
		PrintedInDPEC = 30,

		/// <summary>
		/// NFCe DPEC aborted
		/// </summary>
		[Description("DPEC abortado")]
		DPECAborted = 31,

		/// <summary>
		/// NFCe voided
		/// </summary>
		[Description("Anulado")]
		Voided = 32,

		/// <summary>
		/// NFe replaced
		/// </summary>
		[Description("Substituído")]
		Replaced = 33,

		/// <summary>
		/// NFe annulment
		/// </summary>
		[Description("Anulação")]
		Annulment = 34,

		/// <summary>
		/// NFe substitute
		/// </summary>
		[Description("Substituição")]
		Substitute = 35,

		/// <summary>
		/// Retorno abortado.
		/// </summary>
		[Description("Retorno abortado")]
		ReturnAborted = 36,

		/// <summary>
		/// Envio abortado.
		/// </summary>
		[Description("Envio abortado")]
		SendAborted = 37,

		/// <summary>
		/// Pendente de envio.
		/// </summary>
		[Description("Pendente de envio")]
		SendPendency = 38,

		/// <summary>
		/// Pendente de retorno.
		/// </summary>
		[Description("Pendente de retorno")]
		ReturnPendency = 39,

		/// <summary>
		/// Bloqueado.
		/// </summary>
		[Description("Bloqueado")]
		Blocked = 40,

		/// <summary>
		/// Abort solicitado.
		/// </summary>
		[Description("Abort solicitado")]
		AbortRequested = 41,

		/// <summary>
		/// Doc. de entrada autorizado.
		/// </summary>
		[Description("Doc. de entrada autorizado")]
		EntryAuthorized = 42,

		/// <summary>
		/// Doc. de entrada cancelado.
		/// </summary>
		[Description("Doc. de entrada cancelado")]
		EntryCancelled = 43,

		/// <summary>
		/// Doc. de entrada com falha.
		/// </summary>
		[Description("Doc. de entrada com falha")]
		EntryFailed = 44,

		/// <summary>
		/// Ignorado.
		/// </summary>
		[Description("Ignorado")]
		EntryIgnored = 45,

		/// <summary>
		/// Aguardando confirmação.
		/// </summary>
		[Description("Aguardando confirmação")]
		EntryWaitingConfirmation = 46,

		/// <summary>
		/// Confirmação rejeitada.
		/// </summary>
		[Description("Confirmação rejeitada")]
		EntryRejectedConfirmation = 47,

		/// <summary>
		/// Aguardando cancelamento.
		/// </summary>
		[Description("Aguardando cancelamento")]
		EntryWaitingCancellation = 48,

		/// <summary>
		/// Aguardando autorização.
		/// </summary>
		[Description("Aguardando autorização")]
		EntryWaitingAuthorization = 49,

		/// <summary>
		/// SEFAZ ignorada.
		/// </summary>
		[Description("SEFAZ ignorada")]
		EntryIgnoredSefaz = 50,

		/// <summary>
		/// Em processamento.
		/// </summary>
		[Description("Em processamento")]
		EntryProcessing = 51,

		/// <summary>
		/// Inserido no Cold.
		/// </summary>
		[Description("Inserido no Cold")]
		EntryColded = 52,

		/// <summary>
		/// Normal transmission type for CTe
		/// </summary>
		[Description("CTe tpEmis normal")]
		CTeNormal = 53,

		/// <summary>
		/// FS transmission type for CTe
		/// </summary>
		[Description("CTe tpEmis FS")]
		CTeFS = 54,

		/// <summary>
		/// Confirmado.
		/// </summary>
		[Description("Confirmado")]
		EntryConfirmated = 55,

		/// <summary>
		/// Confirmação aprovada.
		/// </summary>
		[Description("Confirmação aprovada")]
		EntryConfirmationOK = 56,

		/// <summary>
		/// Autorização não encontrada para sincronização.
		/// </summary>
		[Description("Autorização não encontrada para sincronização")]
		ColdSyncAuthNotFound = 57,

		/// <summary>
		/// Autorização e cancelamento não encotrados para sincronização.
		/// </summary>
		[Description("Autorização e cancelamento não encontrados para sincronização")]
		ColdSyncAuthAndCancNotFound = 58,

		/// <summary>
		/// Cancelamento não encotrado para sincronização.
		/// </summary>
		[Description("Cancelamento não encontrado para sincronização")]
		ColdSyncCancNotFound = 59,

		/// <summary>
		/// ProcCanc recebido.
		/// </summary>
		[Description("ProcCanc recebido")]
		EntryProcCancReceived = 60,

		/// <summary>
		/// Confirmação em andamento.
		/// </summary>
		[Description("Confirmação em andamento")]
		EntryConfirmationInProgress = 61,

		/// <summary>
		/// Cancelamento abortado
		/// </summary>
		[Description("Cancelamento abortado")]
		CancelAborted = 62,

		/// <summary>
		/// Normal transmission type for NFe
		/// </summary>
		[Description("NFe tpEmis normal")]
		NFeNormal = 63,

		/// <summary>
		/// FS transmission type for NFe
		/// </summary>
		[Description("NFe tpEmis FS")]
		NFeFS = 64,

		/// <summary>
		/// SCAN transmission type for NFe
		/// </summary>
		[Description("NFe tpEmis SCAN")]
		NFeSCAN = 65,

		/// <summary>
		/// DPEC transmission type for NFe
		/// </summary>
		[Description("NFe tpEmis DPEC")]
		NFeDPEC = 66,

		/// <summary>
		/// FSDA transmission type for NFe
		/// </summary>
		[Description("NFe tpEmis FSDA")]
		NFeFSDA = 67,

		/// <summary>
		/// Documentos automatizados.
		/// </summary>
		[Description("Automatizado")]
		Automated = 68,

		/// <summary>
		/// Doc. pendente de sincronização corrigido
		/// </summary>
		[Description("Doc. pendente de sincronização corrigido")]
		ColdSyncPendingCorrected = 69,

		/// <summary>
		/// Chave de acesso diverge da chave anterior.
		/// </summary>
		[Description("Chave de acesso diverge da chave anterior")]
		BlockedDocumentKey = 70,

		/// <summary>
		/// C_STAT armazenado para integração em movimento com status 110.
		/// </summary>
		[Description("CSTAT armazenado para integração")]
		SpecificCStatForIntegration = 71,

		/// <summary>
		/// Rejeitado 999 - erro não catalogado.
		/// </summary>
		[Description("Rejeitado - erro não catalogado")]
		Rejected999 = 72,

		/// <summary>
		/// Inserido em um lote.
		/// </summary>
		[Description("Inserido em um lote")]
		InsertedInALot = 73,

		/// <summary>
		/// Evento processado.
		/// </summary>
		[Description("Evento processado")]
		ProcessedEvent = 74,

		/// <summary>
		/// Evento rejeitado.
		/// </summary>
		[Description("Evento rejeitado")]
		RejectedEvent = 75,

		/// <summary>
		/// Denegação não encontrada para sincronização.
		/// </summary>
		[Description("Denegação não encontrada para sincronização")]
		ColdSyncForbiddenNotFound = 76,

		/// <summary>
		/// Evento de Cancelamento não encontrada para sincronização.
		/// </summary>
		[Description("Evento de Cancelamento não encontrado para sincronização")]
		ColdSyncCancEventNotFound = 77,

		/// <summary>
		/// Status para NFe impresso em contingencia SVC.
		/// </summary>
		[Description("Impresso em contingência SVC")]
		PrintedInSVC = 78,

		/// <summary>
		/// Operation confirmation event.
		/// </summary>
		[Description("Confirmação da operação")]
		OperationConfirm = 79,

		/// <summary>
		/// Operation knowledge event.
		/// </summary>
		[Description("Ciência da operação")]
		OperationKnowledge = 80,

		/// <summary>
		/// Operation not confirmed event.
		/// </summary>
		[Description("Operação não realizada")]
		OperationNotConfirmed = 81,

		/// <summary>
		/// Operation unknow event.
		/// </summary>
		[Description("Desconhecimento da operação")]
		OperationUnknown = 82,

		/// <summary>
		/// Status for documents sent to integration without RequestEntryEvents for integration.
		/// </summary>
		[Description("Status de documento sem status de 'evento vinculado'.")]
		WithoutEvents = 83,

		/// <summary>
		/// Documents send to integration without DestinationEvents! Status for documents sent to integration without any DestinationEvents for integration.
		/// </summary>
		WithoutDestinationEvents = 84,

		/// <summary>
		/// Status for sent to AD-e.
		/// </summary>
		[Description("Enviado para o AD-e")]
		SentToADe = 85,

		/// <summary>
		/// Status for error from AD-e.
		/// </summary>
		[Description("Rejeitado pelo AD-e")]
		RejectedByADe = 86,

		/// <summary>
		/// Status for returned document from AD-e.
		/// </summary>
		[Description("Retornado pelo AD-e")]
		ReturnedByADe = 87,

		/// <summary>
		/// Status for pending to be sent for AD-e.
		/// </summary>
		[Description("Pendente de envio AD-e")]
		SendPendencyADe = 88,

		/// <summary>
		/// Status for pending to return from AD-e.
		/// </summary>
		[Description("Pendente de retorno AD-e")]
		ReturnPendencyADe = 89,

		/// <summary>
		/// NFe/CTe authorized out of date.
		/// </summary>
		[Description("Autorizado fora do prazo")]
		AuthorizedOutOfDate = 90,

		/// <summary>
		/// NFe/CTe cancelled out of date.
		/// </summary>
		[Description("Cancelado fora do prazo")]
		CancelledOutOfDate = 91,

		/// <summary>
		/// Doc. de entrada autorizado out of date.
		/// </summary>
		[Description("Doc. de entrada autorizado fora do prazo")]
		EntryAuthorizedOutOfDate = 92,

		/// <summary>
		/// Doc. de entrada cancelado out of date.
		/// </summary>
		[Description("Doc. de entrada cancelado fora do prazo")]
		EntryCancelledOutOfDate = 93,

		/// <summary>
		/// EPEC authorized
		/// </summary>
		[Description("EPEC autorizado")]
		EPECAuthorized = 94,

		/// <summary>
		/// EPEC rejected
		/// </summary>
		[Description("EPEC rejeitado")]
		EPECRejected = 95,

		/// <summary>
		/// NFe EPEC aborted
		/// </summary>
		[Description("EPEC abortado")]
		EPECAborted = 96,

		/// <summary>
		/// NFe printed on EPEC
		/// </summary>
		[Description("Impresso em contingência EPEC")]
		PrintedInEPEC = 97,

		/// <summary>
		/// NFe EPEC created.
		/// </summary>
		[Description("Arquivo EPEC criado")]
		EPECCreated = 98,

		/// <summary>
		/// MDFe finished
		/// </summary>
		[Description("Encerrado")]
		Closed = 99,

		/// <summary>
		/// MDFe closing aborted
		/// </summary>
		[Description("Encerramento abortado")]
		ClosedAborted = 100,

		/// <summary>
		/// MDFe printed on contingency
		/// </summary>
		[Description("Impresso em contingência MDFe")]
		PrintedInMDFeContingency = 101,

		/// <summary>
		/// CTe tpEmis EPEC
		/// </summary>
		[Description("CTe tpEmis EPEC")]
		CTeEPEC = 102,

		/// <summary>
		/// Indicates when a document is under the transmission process, regarding any
		/// contingency mode. It is used to filter documents for processing.
		/// </summary>
		[Description("Documento em contingência em processamento")]
		ContingencyInProcess = 103,

		/// <summary>
		/// NFe tpEmis EPEC
		/// </summary>
		[Description("NFe tpEmis EPEC")]
		NFeEPEC = 104,

		/// <summary>
		/// ADe document(event) rejected by a fiscal inconsistency
		/// </summary>
		[Description("Inconsistência fiscal AD-e")]
		ADeFiscalInconsistency = 105,

		/// <summary>
		/// NF-e rejected by a fiscal inconsistency from the Auditor
		/// </summary>
		[Description("Inconsistência fiscal auditor NF-e")]
		AuditorNFeFiscalInconsistency = 106,

		/// <summary>
		/// NF-e entry rejected by a fiscal inconsistency from the Auditor
		/// </summary>
		[Description("Inconsistência fiscal auditor NF-e")]
		EntryAuditorNFeFiscalInconsistency = 107,

		/// <summary>
		/// EPEC document marked to be synchronized with SEFAZ
		/// </summary>
		[Description("EPEC pendente de sincronização")]
		EPECPendingSync = 108,

		/// <summary>
		/// When an EPEC document is blocked by the file "blocked.SVC.all.list"
		/// or "blocked.SVC.{date}.list", for instance, or some other index or list
		/// available for blocking contingency when the select of contingency is
		/// "EPEC all" or "EPEC and SVC".
		/// </summary>
		[Description("EPEC Bloqueado")]
		EPECBlocked = 109,

		/// <summary>
		/// Entry of DFe document with "ValidarControleEmail" option on the sender email cannot be downloaded
		/// manually through AppFormsUtilitarios
		/// </summary>
		[Description("Download não permitido")]
		EntryDownloadNotAllowed = 110,

		/// <summary>
		/// Entry of DFe document status for updated documents
		/// </summary>
		[Description("Atualizado automaticamente")]
		AutomaticallyUpdated = 111,

		/// <summary>
		/// Entry of DFe document with ModalType 2 documents from sources other than transporter
		/// </summary>
		[Description("DF-e de transportador")]
		DFeOfTransporter = 112,

		/// <summary>
		/// Entry of DFe document with ModalType 1 documents from sources other than outsource
		/// </summary>
		[Description("DF-e de terceiro")]
		DFeOfOutSource = 113,

		/// <summary>
		/// SEFAZ 1° extension request received and waiting to be sent
		/// </summary>
		[Description("Pedido de Prorrogação 1º. prazo solicitado")]
		ExtensionFirstTimeRequested = 114,

		/// <summary>
		/// SEFAZ 2° extension request received and waiting to be sent
		/// </summary>
		[Description("Pedido de Prorrogação 2º. prazo solicitado")]
		ExtensionSecondTimeRequested = 115,

		/// <summary>
		/// Cancel of SEFAZ 1° extension request received and waiting to be sent
		/// </summary>
		[Description("Cancelamento de Prorrogação 1º prazo solicitado")]
		CancelOfRequestOfExtensionFirstTimeRequested = 116,

		/// <summary>
		/// Cancel of SEFAZ 2° extension request received and waiting to be sent
		/// </summary>
		[Description("Cancelamento de Prorrogação 2° prazo solicitado")]
		CancelOfRequestOfExtensionSecondTimeRequested = 117,

		/// <summary>
		/// SEFAZ 1° extension request sent and received confirmation successfully
		/// </summary>
		[Description("Pedido de Prorrogação 1º prazo aprovado")]
		ExtensionFirstTimeRealized = 118,

		/// <summary>
		/// SEFAZ 2° extension request sent and received confirmation successfully
		/// </summary>
		[Description("Pedido de Prorrogação 2º prazo aprovado")]
		ExtensionSecondTimeRealized = 119,

		/// <summary>
		/// Cancel of SEFAZ 1° extension request sent and received confirmation successfully
		/// </summary>
		[Description("Cancelamento de Prorrogação 1º prazo aprovado")]
		CancelOfExtensionFirstTimeRealized = 120,

		/// <summary>
		/// Cancel of SEFAZ 2° extension request sent and received confirmation successfully
		/// </summary>
		[Description("Cancelamento de Prorrogação 2º prazo aprovado")]
		CancelOfExtensionSecondTimeRealized = 121,

		/// <summary>
		/// Manifestação de prestação em desacordo
		/// </summary>
		[Description("Prestação de Serviço em Desacordo")]
		ServiceInDisagreement = 122,

		/// <summary>
		/// Necessidade de gerar um pedido de consulta de DFe para o status
		/// de documento do MDF-e gerado e processado que não tem DFe localizado.
		/// 
		/// Status deverá ser utilizado pelo serviço nddt enterMdfe na consulta
		/// dos MDF-es para gerar o XML de pedido de consulta quando não
		/// existe o XML do DFe para o MDF-e gerado.
		/// </summary>
		[Description("Precisa Gerar PedDfe")]
		NeedGeneratePedDfe = 123,

		/// <summary>
		/// Necessidade de gerar um pedido de download de DFe para o status
		/// de documento do MDF-e gerado e processado que não tem DFe localizado.
		/// 
		/// Status deverá ser utilizado pelo serviço nddt enterMdfe na consulta
		/// dos MDF-es para gerar o XML de pedido de download quando não
		/// existe o XML do DFe para o MDF-e gerado.
		/// </summary>
		[Description("Precisa Gerar PedDown")]
		NeedGeneratePedDown = 124,

		/// <summary>
		/// Reprocessamento automático
		/// </summary>
		[Description("Reprocessamento automático")]
		AutoReprocess = 125,

		/// <summary>
		/// Reprocessamento automático de cancelamento
		/// </summary>
		[Description("Reprocessamento automático de cancelamento")]
		AutoCancReprocess = 126,

		/// <summary>
		/// Reprocessamento automático de documentos antigos
		/// </summary>
		[Description("Reprocessamento automático de documentos antigos")]
		AutoReprocessOld = 127,

		/// <summary>
		/// Aguardando liberação da placa no MDFe
		/// </summary>
		[Description("Aguardando liberação da placa para envio do documento MDF-e")]
		WaitingPlateRelease = 128,

		/// <summary>
		/// Status para indicar que o AutoReprocess não reprocessará o documento 
		/// </summary>
		[Description("Reprocessamento automático de documentos bloqueado para reprocessamento pelo método antigo")]
		AutoReprocessBlockedForAutoReprocessByMethodOld = 129,

		/// <summary>
		/// Evento MDF-e aguardando finalização do documento para ser processado
		/// </summary>
		[Description("Evento MDF-e aguardando finalização do documento para processamento")]
		MDFeEventWaitingInFilter = 130,

		/// <summary>
		/// Status para NFe com o código 610 para Averbação para Exportação
		/// </summary>
		[Description("Averbação para Exportação")]
		NFeAverbationForExport = 131,

		/// <summary>
		/// Status para eventos de NFe com o código 135 referente ao Evento de Averbação para Exportação
		/// </summary>
		[Description("Evento de Averbação para Exportação processado")]
		NFeAverbationForExportProcessed = 132,

		/// <summary>
		/// O APP recebeu o documento com sucesso.
		/// </summary>
		[Description("APP - Sucesso")]
		AppSuccess = 133,

		/// <summary>
		/// Ocorreu um erro ao processar o APP.
		/// </summary>
		[Description("APP - Falha")]
		AppError = 134,

		/// <summary>
		/// Primeiro status do APP.
		/// </summary>
		[Description("APP - Pendente")]
		AppPending = 135,

		/// <summary>
		/// Impressão automática FSDA bloqueada manualmente.
		/// </summary>
		[Description("Impressão automática FSDA bloqueada")]
		FSDAPrintBlocked = 136,

		/// <summary>
		/// Impressão automática bloqueada pelo ERP via XML de retorno.
		/// </summary>
		[Description("Impressão automática bloqueada pelo ERP")]
		PrintBlockedByERP = 137,

		/// <summary>
		/// Status de evento autorizado
		/// </summary>
		[Description("Evento autorizado")]
		EventAuthorized = 138,

		/// <summary>
		/// Documento em contingência de SVC ou FSDA aguardando liberação pela configuração do cold.
		/// </summary>
		[Description("Documento aguardando liberação de contingência SVC")]
		DocumentAwaitingSVC = 139,

		/// <summary>
		/// Documento de transferência não inserido em cold.
		/// </summary>
		[Description("Documento de transferência não inserido em cold")]
		TransferDocumentDontInsertInCold = 140,

		/// <summary>
		/// Documento de transferência não integrado.
		/// </summary>
		[Description("Documento de transferência não integrado")]
		TransferDocumentDontIntegrate = 141,

		/// <summary>
		/// Tentativas de sincronização do EPEC esgotadas.
		/// </summary>
		[Description("Tentativas de sincronização do EPEC esgotadas")]
		CompletedEPECSyncAttempts = 142,

		/// <summary>
		/// Criação de manifestação negativa automática negada.
		/// </summary>
		[Description("Negada criação de manifestação negativa automática")]
		AutomaticNegativeManifestationDenied = 143,

		/// <summary>
		/// Tipo de documento carta de correção.
		/// </summary>
		[Description("Carta de Correção")]
		CCe = 144,

		/// <summary>
		/// Tipo de documento FDF documento.
		/// </summary>
		[Description("FDF de Documento")]
		FdfDocument = 145,

		/// <summary>
		/// Tipo de documento FDF evento.
		/// </summary>
		[Description("FDF de Evento")]
		FdfEvent = 146,

		/// <summary>
		/// Status de DF-e importado.
		/// </summary>
		[Description("Documento Importado")]
		ImportedDocument = 147,

		/// <summary>
		/// Status de eventos processados quando existem respectivos eventos para o documento e são integrados.
		/// </summary>
		[Description("Integrado")]
		Integrated = 148,

		/// <summary>
		/// Status de recepçao do resumo de NF-e.
		/// </summary>
		[Description("Recepção do resumo de NF-e")]
		RegistrySummaryNFe = 149,

		/// <summary>
		/// Status de processamento de evento.
		/// </summary>
		[Description("Evento em processamento")]
		EventInProcess = 150,

		/// <summary>
		/// Documento autorizado para NF-e filho absorvido pelo MDF-e.
		/// </summary>
		[Description("MDF-e Autorizado para NF-e")]
		NFeMDFeAuthorization = 151,

		/// <summary>
		/// Documento cancelado para NF-e filho absorvido pelo MDF-e.
		/// </summary>
		[Description("MDF-e Cancelado para NF-e")]
		NFeMDFeCanc = 152,

		/// <summary>
		/// Documento autorizado para NF-e filho absorvido pelo CT-e.
		/// </summary>
		[Description("CT-e Autorizado para NF-e")]
		NFeCTeAuthorization = 153,

		/// <summary>
		/// Documento cancelado para NF-e filho absorvido pelo CT-e.
		/// </summary>
		[Description("CT-e Cancelado para NF-e")]
		NFeCTeCanc = 154,

		/// <summary>
		/// Status de Internalização do SUFRAMA.
		/// </summary>
		[Description("Internalização do SUFRAMA")]
		NFeSuframaInternalization = 155,

		/// <summary>
		/// Status de Vistoria do SUFRAMA.
		/// </summary>
		[Description("Vistoria do SUFRAMA")]
		NFeSuframaSurvey = 156,

		/// <summary>
		/// Status de Ciência da operação automática.
		/// </summary>
		[Description("Ciência da operação automática")]
		AutomaticOperationKnowledge = 157,

		/// <summary>
		/// Status de DF-e recebido de forma automática por chave de acesso.
		/// </summary>
		[Description("Recepção automática por chave de acesso")]
		AutomaticReceptionByAccessKey = 158,

		/// <summary>
		/// Status de DF-e recebido de forma manual por chave de acesso.
		/// </summary>
		[Description("Recepção manual por chave de acesso")]
		ManualReceptionByAccessKey = 159,

		/// <summary>
		/// Status de consulta de situção de forma automática.
		/// </summary>
		[Description("Consulta Situação Automatica")]
		AutomaticStatusConsult = 160,

		/// <summary>
		/// Status de consulta de situção de forma manual.
		/// </summary>
		[Description("Consulta Situação Manual")]
		ManualStatusConsult = 161,

		/// <summary>
		/// Status quando SEFAZ retorna o CSTAT 632 indicando que o documento não consta na base dela.
		/// </summary>
		[Description("Documento não consta na base de dados da SEFAZ")]
		SefazDocumentNotFound = 162,

		/// <summary>
		/// Status quando fez uma chamada externa (via TorrelioDispatcher) de habilitação do serviço de contingência da NF-e SVC apenas na autorização.
		/// </summary>
		[Description("Serviço SVC habilitado para autorização")]
		SvcServiceEnabled = 163,

		/// <summary>
		/// Documento aguardando liberação de serviço da conexão estadual.
		/// </summary>
		[Description("Documento aguardando liberação de serviço da conexão estadual")]
		DocumentAwaitingNormal = 164,

		/// <summary>
		/// Status quando fez uma chamada externa (via TorrelioDispatcher) de habilitação do serviço de normal da NF-e apenas na autorização.
		/// </summary>
		[Description("Serviço normal habilitado para autorização")]
		NormalServiceEnabled = 165,

		/// <summary>
		/// Status de contingência automática.
		/// </summary>
		[Description("Contingência automática")]
		AutomaticContingency = 166,

		/// <summary>
		/// Status ator interressado.
		/// </summary>
		[Description("Ator Interresado")]
		InterestedPlayer = 167,

		/// <summary>
		/// Status ator interressado rejeitado.
		/// </summary>
		[Description("Ator Interresado rejeitado")]
		InterestedPlayerRejected = 168,

		/// <summary>
		/// Status de comprovante de entrega.
		/// </summary>
		[Description("Comprovante de Entrega")]
		DeliveryReceipt = 169,

		/// <summary>
		/// Status de cancelamento do comprovante de entrega.
		/// </summary>
		[Description("Cancelamento do Comprovante de Entrega")]
		CancelOfDeliveryReceipt = 170,

		/// <summary>
		/// Status de documento em processamento.
		/// </summary>
		[Description("Documento em processamento")]
		DocumentInProcessing = 171,

		/// <summary>
		/// Status de não disponibilizar documento por e-mail para o parceiro de negócio.
		/// </summary>
		[Description("Não Disponibilizar via E-mail para parceiro de negócio")]
		NotAvailableByEmailBusinessPartner = 172,

		/// <summary>
		/// Status para evento de Confirmação de Operação de Transporte de CT-e de MDF-e.
		/// </summary>
		[Description("Confirmação do Serviço de Transporte")]
		MDFeTransportConfirmOperation = 173,

		/// <summary>
		/// Status para evento de Alteração de Pagamento de Operação de Transporte de MDF-e.
		/// </summary>
		[Description("Alteração do Pagamento do Serviço de Transporte")]
		MDFePaymentAlteration = 174,

		/// <summary>
		/// Status para evento de Pagamento de Operação de Transporte de MDF-e.
		/// </summary>
		[Description("Pagamento do Serviço de Transporte")]
		MDFeTransportPayment = 175,

		/// <summary>
		/// Status para indicar que um boleto foi adicionado em um documento.
		/// </summary>
		[Description("Boleto Vinculado ao Documento")]
		BoletoLinked = 176,

		/// <summary>
		/// Boleto iserido no Cold, trata-se do status 39 para os BOLETOs se aproveitando da mesma lógica do 50.
		/// </summary>
		[Description("Boleto Inserido no Cold")]
		BoletoColded = 177,

		/// <summary>
		/// Status para indicar que um webserviceClient solicitou os dados para gerar a resposta do pix.
		/// </summary>
		[Description("Dados para preenchimento de informações do PIX solicitados")]
		PixRequested = 200,

		/// <summary>
		/// Status para indicar que ocorreu falha na geração do pix.
		/// </summary>
		[Description("Falha na geração do pix")]
		PixFailed = 201,

		/// <summary>
		/// Status para indicar que ocorreu sucesso na geração do pix.
		/// </summary>
		[Description("Sucesso na geração do pix")]
		PixSuccess = 202,

		/// <summary>
		/// Manifestação cancelamento de prestação em desacordo.
		/// </summary>
		[Description("Cancelamento Prestação de Serviço em Desacordo")]
		CancelServiceInDisagreement = 203,

		/// <summary>
		/// Members are identified by their explicit integers, not by their position. Reordering
		/// these lines changes nothing, but changing a number changes the meaning of every int
		/// already taken from a member. Insuccess is 204 and its cancellation is 205.
		/// </summary>
		[Description("Insucesso na Entrega")]
		Insuccess = 204,
		
		/// <summary>
		/// This is the cancellation counterpart of Insuccess. The values sit next to each other
		/// (204 and 205), but nothing in the enum links them, so code that pairs an event with its
		/// cancellation must name both members.
		/// </summary>
		[Description("Cancelamento do Insucesso de Entrega")]
		CancelInsuccess = 205, 

		/// <summary>
		/// This is a separate member from RejectedEvent (75) and OperationNotConfirmed (81), even
		/// though the descriptions read alike. A check for one of them never matches 206.
		/// </summary>
		[Description("Manifestação Rejeitada")]
		RejectDestinationEvents = 206,

		/// <summary>
		/// Financial conciliation and its cancellation occupy 207 and 208. Like the
		/// delivery-failure pair at 204 and 205, the link between them exists only in the names and
		/// the Description text.
		/// </summary>
		[Description("Conciliação financeira")]
		FinancialConciliation = 207,
		
		/// <summary>
		/// This is the cancellation of FinancialConciliation (207). It is distinct from
		/// NFeGenericCancellationEvent (223), so the same kind of action can surface under either
		/// value.
		/// </summary>
		[Description("Cancelamento de Conciliação financeira")]
		CancelFinancialConciliation = 208,
		
		/// <summary>
		/// This starts a run of NFe event statuses, 209 to 224, whose Description carries the full
		/// event title. Some titles come close to 100 characters, so anything that displays or
		/// stores the text must allow for that length.
		/// </summary>
		[Description("Importação em ALC/ZFM Não Convertida em Isenção")]
		NFeImportALCZFM = 209,
		
		/// <summary>
		/// This Description differs from that of 214 only in its last word, Fornecedor against
		/// Adquirente. A prefix match or a truncated label cannot tell the two members apart.
		/// </summary>
		[Description("Perecimento, Perda, Roubo ou Furto Durante o Transporte Contratado pelo Fornecedor")]
		NFeLossOrTheftEventBySupplier = 210,

		/// <summary>
		/// The advance-payment case has its own value. It shares no flag or range with the loss or
		/// theft members at 210 and 214.
		/// </summary>
		[Description("Fornecimento Não Realizado com Pagamento Antecipado")]
		NFeNoSupplyWithAdvancePayment = 211,

		/// <summary>
		/// This is the first of three credit appropriation requests: presumed credit (212), fuel
		/// credit (217) and credit that depends on the acquirer's activity (218). Each is its own
		/// value, so a test for "any credit request" must list all three.
		/// </summary>
		[Description("Solicitação de Apropriação de Crédito Presumido")]
		NFePresumedCreditAppropriation = 212,

		/// <summary>
		/// No member has the value 213; the sequence jumps from 212 to 214. Enum.IsDefined returns
		/// false for 213, and casting 213 to this enum yields a value with no name and no
		/// Description.
		/// </summary>
		[Description("Perecimento, Perda, Roubo ou Furto Durante o Transporte Contratado pelo Adquirente")]
		NFeLossOrTheftEventByAcquirer = 214,

		/// <summary>
		/// This is a debit acceptance linked to a credit note. It is not related by value to the
		/// credit appropriation members around it.
		/// </summary>
		[Description("Aceite de Débito na Apuração por Emissão de Nota de Crédito")]
		NFeDebitAcceptanceByCreditNote = 215,

		/// <summary>
		/// Item immobilization is a single status with no paired cancellation among these members.
		/// </summary>
		[Description("Imobilização de Item")]
		NFeItemImmobilization = 216,

		/// <summary>
		/// This is the fuel-specific credit request. It is distinct from
		/// NFePresumedCreditAppropriation (212) and NFeDependentActivityCreditAppropriation (218).
		/// </summary>
		[Description("Solicitação de Apropriação de Crédito de Combustível")]
		NFeFuelCreditAppropriation = 217,

		/// <summary>
		/// At 98 characters, this is the longest Description in the run, so it is the length to
		/// check against any column or label width.
		/// </summary>
		[Description("Solicitação de Apropriação de Crédito para Bens e Serviços que Dependem de Atividade do Adquirente")]
		NFeDependentActivityCreditAppropriation = 218,

		/// <summary>
		/// The IBS and CBS transfer members form a block of four. The taxpayer's manifestations are
		/// at 219 (IBS) and 220 (CBS), and the Fisco's are at 221 (IBS) and 222 (CBS), so IBS holds
		/// the odd value in both pairs.
		/// </summary>
		[Description("Manifestação sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão")]
		NFeIBSTransfer = 219,

		/// <summary>
		/// This text lacks the "de" that appears before "IBS" at 219. Replacing IBS with CBS in the
		/// text of 219 therefore does not produce this Description.
		/// </summary>
		[Description("Manifestação sobre Pedido de Transferência de Crédito CBS em Operações de Sucessão")]
		NFeCBSTransfer = 220,

		/// <summary>
		/// This is the Fisco's manifestation on the IBS request answered at 219. The two values
		/// differ by 2, and the same offset links 220 to 222.
		/// </summary>
		[Description("Manifestação do Fisco sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão")]
		NFeIBSTransferFisco = 221,

		/// <summary>
		/// This is the Fisco's manifestation on the CBS request at 220, and it closes the
		/// four-member transfer block.
		/// </summary>
		[Description("Manifestação do Fisco sobre Pedido de Transferência de Crédito de CBS em Operações de Sucessão")]
		NFeCBSTransferFisco = 222,

		/// <summary>
		/// This is one status for cancelling an event, whichever event it was. Which event is
		/// cancelled is not carried by the value, unlike the specific cancellations at 205 and 208.
		/// </summary>
		[Description("Cancelamento de Evento")]
		NFeGenericCancellationEvent = 223,

		/// <summary>
		/// The Description refers to releasing the acquirer's presumed credit, the subject of 212,
		/// but the two values have no numeric relation.
		/// </summary>
		[Description("Informação de Efetivo Pagamento Integral para Liberar Crédito Presumido do Adquirente")]
		NFeEffectivePayment = 224,

		/// <summary>
		/// A field of this enum left at its default holds 0, which is Authorized, not this member.
		/// A document without a status shows 225 only if the value is set explicitly.
		/// </summary>
		[Description("Documento sem status")]
		InvalidDocument = 225,

		/// <summary>
		/// This is a rejected nullification. It is distinct from Nullify (7) and from the general
		/// Rejected (2), so a check on either of those does not catch 226.
		/// </summary>
		[Description("Inutilização Rejeitada")]
		RejectedNullify = 226,

		/// <summary>
		/// This marks sending through a synchronous web service. It is a separate value from
		/// SendPendency (38) and DocumentInProcessing (171).
		/// </summary>
		[Description("Enviando em WS Sincrono")]
		SendingOnSynchronousWS = 227,

		/// <summary>
		/// The delivery-date update is an NFe event with no paired cancellation among these
		/// members.
		/// </summary>
		[Description("Atualização da Data de Previsão de Entrega")]
		NFeUpdateEstimatedDeliveryDate = 228,

		/// <summary>
		/// This Description is identical to that of NFePaymentLink (232). Mapping the text back to
		/// a member is therefore ambiguous and must not be used to tell CTe from NFe.
		/// </summary>
		[Description("Vinculação do Pagamento")]
		CTePaymentLink = 229,

		/// <summary>
		/// This cancels CTePaymentLink (229). Among these members, the NFe payment link at 232 has
		/// no cancellation of its own.
		/// </summary>
		[Description("Cancelamento da Vinculação do Pagamento")]
		CTeCancelPaymentLink = 230,

		/// <summary>
		/// A requeued event has its own value and is not covered by SendPendency (38) or
		/// EventInProcess (150).
		/// </summary>
		[Description("Evento reenfileirado para envio")]
		EventRequeuedForSending = 231,

		/// <summary>
		/// Other members also share their Description text: 6 and 52 both read "Inserido no Cold",
		/// and 106 and 107 share the auditor inconsistency text. Lookups by Description therefore
		/// cannot be unique.
		/// </summary>
		[Description("Vinculação do Pagamento")]
		NFePaymentLink = 232,

		/// <summary>
		/// This joins the other printed-in-contingency members: 19, 29, 30, 78, 97 and 101. A check
		/// that lists those members does not cover 233 unless 233 is added.
		/// </summary>
		[Description("Impresso em Contingência OFFLINE")]
		PrintedInOffline = 233,
		// Statuses the eMonitor screens read that no status the engine stores means: nothing stores these values. (The screens'
		// authorized, sent-to-print, pending send/return and automated re-issue statuses are read under the members above.)
		// SignatureFail alone is stored: the New Core's XML signing failure (083's member of the same value).
		BatchFileGeneration = 234,
		BatchFileRemotingResponse = 235,
		CORRECTED_BY_AUTHORIZED = 236,
		CSTATReportDocSend = 237,
		CSTATReportEventGeneration = 238,
		CancelationInProgress = 239,
		CanceledAsyncronously = 240,
		CstatMDeRecepcaoComSucesso = 241,
		ERPFail = 243,
		EXPORT_NOT_ALLOWED = 244,
		Evento_cancelamento_por_substituicao_de_NFe_sob_contigencia_EPEC_Autorizado = 245,
		Generating = 246,
		IncompleteDocument = 247,
		PARC_NUMBER_CONVERSION_ERROR = 248,
		PENDING_JOB_PROCESSING = 249,
		Parcial = 250,
		PrintServerFail = 252,
		PrintServerGettingReturn = 253,
		PrintServerIdentified = 254,
		PrintServerNotIdentified = 255,
		PrintServerSended = 256,
		RecoveryToBackup = 257,
		SignatureFail = 261,
		Total = 263,
		WAITING_PROVIDER_RESPONSE = 265,
		WaitingToBeGeneratedManual = 266,
		WaitingToGenerate = 267,
		// Statuses the DF-e output gives MDF-e events in a central ambient; no member above means them, and their stored values are not known from the code.
		CTeRejectedCanceled = 268,
		MDFeEventClosureRejected = 269,
		AcceptedMDFeCancellation = 270,
		MDFeChronologicalCancellationAccepted = 271,
		MDFeEventClosureAccepted = 272,
		MDFeDriverRejected = 273,
	}
	#endregion
	#region OrderEnum

	/// <summary>
	/// Enuns that represents a data order.
	/// </summary>
	public enum OrderEnum : int
	{
		/// <summary>
		/// Ascendet order.
		/// </summary>
		Asc,

		/// <summary>
		/// Descendent order.
		/// </summary>
		Desc
	}
	#endregion
}
