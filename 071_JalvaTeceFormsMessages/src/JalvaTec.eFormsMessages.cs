/*
 * Declares Messages, an enum that gives each progress, status and error message of the
 * electronic-document processing an integer code and, through a System.ComponentModel
 * DescriptionAttribute, the text to display for it. The enum holds no logic. A caller gets the
 * number by casting a member to int, and gets the text by reflecting on the member's field and
 * reading its DescriptionAttribute. Values count up implicitly from 0, restart explicitly at 262
 * and again at 527, and from 527 onward every member writes its number out, up to 1236. Source
 * order and value order part near the end: the 1200–1236 block is declared before 1124–1148, and
 * 695 follows 699.
 */
using System.ComponentModel;

namespace JalvaTec.eFormsMessages
{
    /// <summary>
    /// The underlying type is int, so default(Messages), a zeroed field and a cast of 0 all give
    /// RejeitandoTodosDocumentosLote, not the success member SemErro (89). A "not yet set" state
    /// cannot be told apart by the default value. A cast from an int no member carries, such as 261
    /// or 1150, still compiles and runs. Enum.IsDefined returns false for it and ToString returns
    /// the bare digits, which is how such a value can be told from a named one.
    /// </summary>
    public enum Messages
    {
        /// <summary>
        /// Value 0. Each member without an initializer takes the previous value plus one, so
        /// inserting or removing a member above EventoCanclMDFEInseridoCold renumbers every later
        /// member up to 260. Inserting one member here makes this member 1 and
        /// ErroNaoEncontradoDocumentoMDFeReferenteAutorizacao 261. Inserting two makes that last
        /// member 262, the number EventoCanclMDFEInseridoCold states, and C# accepts the repeated
        /// value without a warning.
        /// </summary>
        [Description("Rejeitando todos os documentos do lote")]
        RejeitandoTodosDocumentosLote,
        [Description("Cancelamento rejeitado")]
        CancelamentoRejeitado,
        [Description("Capturando documento")]
        CapturandoDocumento,
        [Description("Analisando documento")]
        AnalisandoDocumento,
        [Description("Enviando documento")]
        EnviandoDocumento,
        [Description("Recebendo protocolo digital")]
        RecebendoProtocoloDigital,
        [Description("Enviando cancelamento")]
        EnviandoCancelamento,
        /// <summary>
        /// Value 7. The first members read like the steps of one document's path: capture 2,
        /// analysis 3, sending 4, protocol receipt 5. The numbers still follow declaration order
        /// only. EnviandoCancelamento is 6, this authorization message is 7, and the rejected
        /// cancellation is 1. Comparing two members with &lt; or &gt; therefore says nothing about
        /// which happens first.
        /// </summary>
        [Description("Documento autorizado")]
        DocumentoAutorizado,
        [Description("Documento impresso")]
        DocumentoImpresso,
        [Description("Documento não impresso devido a falha")]
        DocumentoNaoImpressoFalha,
        /// <summary>
        /// Value 10. The thirty minutes are fixed in the text, not a parameter.
        /// DocumentoNaoImpressoNoIntervaloDeTempoConfigurado (138) is the member whose text speaks
        /// of a configured interval instead. Only that member reads correctly when the timeout
        /// differs from thirty minutes.
        /// </summary>
        [Description("Documento não impresso no período de 30 minutos")]
        DocumentoNaoImpressoMeiaHora,
        [Description("Documento inserido no Cold")]
        DocumentoInseridoCold,
        /// <summary>
        /// Printed-in-contingency and sent-for-contingency-printing messages come in pairs per
        /// contingency kind, spread over the numbering: plain 12 and 14, electronic 13 and 15, FSDA
        /// 178 and 16, SVC 222 and 223, OFFLINE 562 and 563. Mapping a contingency kind to its two
        /// messages needs a table. No arithmetic on the values gives the partner.
        /// </summary>
        [Description("Documento impresso em contingência")]
        DocumentoImpressoContingencia,
        [Description("Documento impresso em contingência eletrônica")]
        DocumentoImpressoContingenciaEletronica,
        [Description("Documento enviado para impressão em contingência")]
        DocumentoEnviadoImpressaoContingencia,
        [Description("Doc. enviado para impressão em contingência eletrônica")]
        DocumentoEnviadoImpressaoContingenciaEletronica,
        [Description("Doc. enviado para impressão em contingência FSDA")]
        DocumentoEnviadoImpressaoContingenciaFSDA,
        [Description("Documento reimpresso")]
        DocumentoReImpresso,
        [Description("Documento cancelado")]
        DocumentoCancelado,
        [Description("Documento saindo da contingência")]
        DocumentoSaindoContingencia,
        /// <summary>
        /// Saved-document results sit here: saved 20, saved in directory 21, saved in database 22.
        /// The matching in-progress messages are 139 (directory) and 140 (database). Each
        /// in-progress member is its result plus 118 (21→139, 22→140). That offset exists only
        /// because of how many members are declared between them, and it changes if any member is
        /// inserted in between.
        /// </summary>
        [Description("Documento salvo")]
        DocumentoSalvo,
        [Description("Documento salvo no diretório espeficifado")]
        DocumentoSalvoDiretorio,
        [Description("Documento salvo no banco especificado")]
        DocumentoSalvoDataBase,
        [Description("Documento em contingência")]
        DocumentoContingencia,
        [Description("Enviando documento para impressão")]
        EnviandoDocumentoForms,
        /// <summary>
        /// Value 25. Its text is identical to that of DocumentoEnviadoImpressao (288). A lookup
        /// from display text back to a member returns whichever one the search meets first, and a
        /// log line showing this text does not tell which code was written.
        /// </summary>
        [Description("Documento enviado para impressão")]
        DocumentoEnviadoParaForms,
        [Description("Enviando documento para o Cold")]
        EnviandoDocumentoCold,
        /// <summary>
        /// Waiting-for-reception messages exist per document model: NFe 27, CTe 28, MDFe 251. The
        /// invalid-key errors split the same way: NFe 83, CTe 84, MDFe 252. In each case the MDFe
        /// member sits far from its NFe and CTe siblings, so a model-to-message map cannot add a
        /// fixed offset.
        /// </summary>
        [Description("Aguardando recepção da NFe")]
        AguardandoRecepcaoNFe,
        [Description("Aguardando recepção do CTe")]
        AguardandoRecepcaoCTe,
        [Description("Consultando status do documento")]
        ConsultandoStatusDocumento,
        [Description("Validação de schema realizado")]
        ValidacaoSchemaRealizado,
        [Description("Enviando inutilização")]
        EnviandoInutilizacao,
        [Description("Inutilização homologada")]
        InutilizacaoHomologada,
        [Description("Recebida solicitação de impressão remota")]
        DocumentoRecebidoImpressaoRemota,
        /// <summary>
        /// Value 34. Its meaning is close to DocumentoEnviadoImpressaoContingencia (14), but its
        /// text differs ("enviado impressão contingencia" against "enviado para impressão em
        /// contingência"). A report that groups log lines by text keeps the two apart. A filter for
        /// "sent to contingency printing" has to list both values.
        /// </summary>
        [Description("Documento enviado impressão contingencia")]
        DocumentoEnviadoImContingencia,
        [Description("Envio abortado")]
        EnvioAbortado,
        [Description("Verificando status dos web-services")]
        VerificandoStatusWebServices,
        [Description("Lote não foi encontrado")]
        LoteNaoEncontrado,
        [Description("Consultando novamente o lote")]
        ReconsultandoLote,
        /// <summary>
        /// Value 39. The three minutes are part of the text only, so a batch that waits longer or
        /// shorter is still reported as "mais de 3 minutos". TempoRetornoAlto (117) carries the
        /// same fixed figure for the average return time.
        /// </summary>
        [Description("Lote em processamento a mais de 3 minutos")]
        LoteEmProcessamentoMais3Minutos,
        [Description("Tempo limite de consultas expirado")]
        LimiteConsultaExpirado,
        [Description("Envio do documento cancelado")]
        EnvioCancelado,
        /// <summary>
        /// Value 42. The identifier ends in "ção" with accented letters. Enum.Parse and
        /// Enum.TryParse match names ordinally, and ignoreCase folds case but not accents. A name
        /// written as "...Inutilizacao" in a plain-ASCII source therefore does not match, and
        /// TryParse returns false.
        /// </summary>
        [Description("Disparando cancelamento/inutilização do documento")]
        DisparandoCancelamentoInutilização,
        /// <summary>
        /// The DPEC members 43–48 (created, authorized, sending, retrying, communication error,
        /// aborting) have EPEC counterparts in another order and far away: retrying 253,
        /// communication error 254, aborting 255, sending 256, created 257, authorized 268. The
        /// DPEC integration pair is 190/191 against EPEC's 258/259, so no offset maps one family
        /// onto the other.
        /// </summary>
        [Description("Criado arquivo XML DPEC para o documento")]
        DPECCriado,
        [Description("DPEC autorizado")]
        DPECAutorizado,
        [Description("Enviando DPEC")]
        EnviandoDPEC,
        [Description("Tentando enviar DPEC novamente")]
        TentandoEnviarDPECNovamente,
        [Description("Erro de comunicação com o web-service de recepção DPEC")]
        ErroComunicacaoWSDPEC,
        [Description("Abortando processo de envio DPEC para o documento")]
        AbortandoEnvioDPEC,
        /// <summary>
        /// Values 49–52 cover both sides of annulment and substitution: annulled CTe 49,
        /// substituted 50, substitute 51, annulling CTe 52. The Cold status updates for the
        /// annulled and substituted sides come later as 109/112 and 110/113. The checks that the
        /// target CTe is already cancelled are 114 (annulment) and 115 (substitution).
        /// </summary>
        [Description("CTe anulado")]
        CTeAnulado,
        [Description("CTe substituído")]
        CTeSubstituido,
        [Description("CTe substituto")]
        CTeSubstituto,
        [Description("CTe anulador")]
        CTeAnulador,
        /// <summary>
        /// Two pairs concern an already cancelled or disabled document. Values 53/54 abort the
        /// cancel-or-disable process when the document already has that state. Values 61/62 report
        /// that the document cannot be disabled or cancelled. The pairs list the two states in
        /// opposite order: 53 cancelled then 54 disabled, but 61 disabled then 62 cancelled.
        /// </summary>
        [Description("Documento já está cancelado, abortando processo de CAN-INU")]
        AbortandoCanInuDocumentoJaCancelado,
        [Description("Documento já está inutilizado, abortando processo de CAN-INU")]
        AbortandoCanInuDocumentoJaInutilizado,
        /// <summary>
        /// The e-mail (B2B) results run 55–60: documents sent 55, send error 56, cancellation sent
        /// 57, cancellation error 58, processing error 59, invalid address 60. The directory
        /// variant of the processing error is 313, and an English-named invalid-mail member is 590.
        /// A handler for every B2B failure must name 56, 58, 59, 60, 313 and 590 one by one.
        /// </summary>
        [Description("Documentos enviados por email com sucesso")]
        EnvioB2BSucesso,
        [Description("Erro ao enviar os documentos por email")]
        EnvioB2BErro,
        [Description("Cancelamento enviado por email com sucesso")]
        EnvioCancelB2BSucesso,
        [Description("Erro ao enviar cancelamento por email")]
        EnvioCancelB2BErro,
        [Description("Erro ao processar B2B")]
        ProcessoB2BErro,
        [Description("Erro de envio B2B: e-mail inválido")]
        EnvioB2BEmailInvalidoErro,
        /// <summary>
        /// Values 61–88 are error members, but SemErro follows at 89. Error members appear again
        /// later among progress and success members, for example ErroDocumentoReenviadoPeloERP at
        /// 122 and ErroAssinaturaDocumento at 269. No numeric range separates errors from
        /// non-errors, and the "Erro" prefix on the name is not complete either.
        /// </summary>
        [Description("Documento não pode ser inutilizado")]
        ErroDocumentoInutilizado,
        [Description("Documento não pode ser cancelado")]
        ErroDocumentoCancelado,
        /// <summary>
        /// Value 63 (denied) and 64 (rejected). Denial is also reported by
        /// EntryDocumentoStatusDenegado (419), Denied (711), DocumentoDenegadoSemProtocolo (743)
        /// and DOCUMENT_CURRENTLY_DENIED (867), each with its own text. A search of logs for
        /// denials by one value or one text finds only part of them.
        /// </summary>
        [Description("Documento foi denegado")]
        ErroDocumentoDenegado,
        [Description("Documento foi rejeitado")]
        ErroDocumentoRejeitado,
        [Description("Erro de conexão com o servidor de impressão")]
        ErroComunicacaoServidorForms,
        [Description("Erro na geração da assinatura digital")]
        ErroAssinaturaDigital,
        /// <summary>
        /// Value 67 covers a document larger than the batch size. Its event counterpart is
        /// ErroEventoMuitoGrande (208), and EventXmlSizeExceedsValue (951) has English text.
        /// Neither text states the limit, so the size in force has to be reported separately if it
        /// matters.
        /// </summary>
        [Description("Tamanho do documento excedeu tamanho de lote")]
        ErroDocumentoMuitoGrande,
        [Description("Erro na tentativa de estabelecer uma conexão segura com o servidor")]
        ErroEstabelecimentoCanalSeguro,
        /// <summary>
        /// Value 69 ("already on the server"). Duplicates are also reported by
        /// EntryDocumentoDuplicado (155), CHECK_FILE_CONTENT_ERROR_DUPLICATED (993) and
        /// ArquivoDuplicado (1212), each with different wording, so counting duplicates by one
        /// member undercounts.
        /// </summary>
        [Description("Documento já existente no servidor")]
        ErroDocumentoRepetido,
        [Description("Erro no recebimento do protocolo")]
        ErroRecebimendoProtocolo,
        [Description("Erro de comunicação com o Servidor ao receber protocolo")]
        ErroComunicacaoServidorReceber,
        [Description("Erro de comunicação com o web-service de envio")]
        ErroComunicacaoServidorEnvio,
        [Description("Erro de conexão com a Internet")]
        ErroConexaoInternet,
        [Description("Erro na geração do arquivo para envio")]
        ErroGeracaoArquivoEnvio,
        [Description("Erro no identificador. Documento inválido!")]
        ErroIdentificador,
        [Description("Erro ao validar os dados do documento")]
        ErroValidacaoDadosDocumento,
        [Description("Erro ao extrair os dados do documento")]
        ErroExtracaoDadosDocumento,
        /// <summary>
        /// Value 78. Its text is a full instruction to the user to correct the computer clock,
        /// unlike the short status texts around it. A layout that truncates descriptions to a fixed
        /// width cuts this one mid-sentence.
        /// </summary>
        [Description("O Sistema detectou um erro no horário do seu computador. Por favor, ajuste o horário corretamente")]
        ErroDateTime,
        [Description("Erro na captura do documento")]
        ErroCapturaDocumento,
        /// <summary>
        /// Value 80. Its text reports a file without write permission, and that is what a reader
        /// sees wherever the description is shown, whatever a caller meant by choosing this member.
        /// </summary>
        [Description("Arquivo sem permissão de escrita")]
        ErroLeituraArquivo,
        [Description("O arquivo está mal formado")]
        ErroArquivoMalFormado,
        [Description("Erro durante a criação dos processos")]
        ErroCriacaoProcessos,
        [Description("Chave da NFe inválida")]
        ErroChaveNFeInvalida,
        [Description("Chave do CTe inválida")]
        ErroChaveCTeInvalida,
        [Description("ID do CTe de inutilização inválido")]
        ErroIDInutilizacaoCTeInvalido,
        [Description("ID da NFe de inutilização inválido")]
        ErroIDInutilizacaoNFeInvalido,
        [Description("Tipo de emissão inválido")]
        ErroTipoDeEmissaoInvalido,
        [Description("Identificador do processo de emissão inválido")]
        ErroProcEmiInvalido,
        /// <summary>
        /// Success ("Sucesso") is value 89, not 0. A test such as message == 0 or message &gt; 0
        /// does not mean success or failure here. Its number depends only on how many members are
        /// declared above it, so any insertion higher up moves it. Other success-like members
        /// (SUCESS 849, statusWithSucess 1133) are separate values.
        /// </summary>
        [Description("Sucesso")]
        SemErro,
        [Description("Erro ao realizar o parser do arquivo")]
        ErroParser,
        [Description("Erro de impressão no serviço de impressão")]
        ErroImpressaoForms,
        /// <summary>
        /// Value 92. Aborts are split by cause and stage over many values: send aborted 35, by the
        /// user 92, return process 137, already aborted 143, send process 147, abort requested 148,
        /// requested by the ERP 179, EPEC 286. A check for "any abort" has to enumerate them.
        /// </summary>
        [Description("Envio abortado pelo usuário")]
        EnvioAbortadoPeloUsuario,
        /// <summary>
        /// Values 93–97 report a failed Cold insert (93, whose text asks for a synchronization) and
        /// unconfirmed inserts of the document 94, cancellation 95, annulled status 96, substituted
        /// status 97. The relationship variant is 151, far from this run.
        /// </summary>
        [Description("Erro na inserção no Cold. Realize a sincronização.")]
        ErroInsercaoCold,
        [Description("Não foi possível confirmar a inserção do documento no Cold")]
        ErroConfirmacaoInsercaoCold,
        [Description("Não foi possível confirmar a inserção do cancelamento no Cold")]
        ErroConfirmacaoInsercaoCancelamentoCold,
        [Description("Não foi possível confirmar a inserção do status de anulado no Cold")]
        ErroConfirmacaoInsercaoStatusAnuladoCold,
        [Description("Não foi possível confirmar a inserção do status de substituído no Cold")]
        ErroConfirmacaoInsercaoStatusSubstituidoCold,
        [Description("Aguardando")]
        Aguardando,
        /// <summary>
        /// Value 99 (integration call made) and 100 (not made). The made/not-made integration pairs
        /// do not keep a parity: here "made" is odd, in 180–191 it is even, and for events
        /// (201/202) odd again. "Not made" is always the next value in the pairs checked here, but
        /// not always the odd or even one.
        /// </summary>
        [Description("Chamada de integração de retorno de envio realizada")]
        IntegracaoRetornoEnvioRealizada,
        [Description("Chamada de integração de retorno de envio não realizada")]
        IntegracaoRetornoEnvioNaoRealizada,
        /// <summary>
        /// Value 101 (returned message not found). The null-message case is 118. Between them sit
        /// unrelated communication and Cold members, so the two cases of a missing return are not
        /// adjacent.
        /// </summary>
        [Description("Mensagem retornada não encontrada")]
        MensagemRetornadaNaoEncontrada,
        [Description("Falha de comunicação com Impression Control")]
        ErroComunicacaoServidorImpressionControl,
        /// <summary>
        /// The per-web-service communication errors are spread out: protocol receipt 71, send 72,
        /// reception return 103, cancellation 104, disabling 105, query 106, Cold 107, status 116,
        /// event reception 209. The DPEC and EPEC services have their own at 47 and 254. A handler
        /// for any communication error must list every one of these.
        /// </summary>
        [Description("Erro de comunicação com o web-service de retorno da recepção")]
        ErroComunicacaoServitalvaNorno,
        [Description("Erro de comunicação com o web-service de cancelamento")]
        ErroComunicacaoServidorCancelamento,
        [Description("Erro de comunicação com o web-service de inutilização")]
        ErroComunicacaoServidorInutilizacao,
        [Description("Erro de comunicação com o web-service de consulta")]
        ErroComunicacaoWebServiceConsulta,
        [Description("Erro de comunicação com o web-service do Cold")]
        ErroComunicacaoServidorCold,
        /// <summary>
        /// The three Cold update errors (cancellation 108, annulled 109, substituted 110) and the
        /// three successes (111, 112, 113) are in the same order. Each success is therefore its
        /// error plus 3 (108→111). This holds only while both trios keep their order and nothing is
        /// inserted between them.
        /// </summary>
        [Description("Erro atualizando cancelamento no Cold")]
        ErroAtualizandoCancelamentoCold,
        [Description("Erro atualizando status de anulação no Cold")]
        ErroAtualizandoStatusAnuladoCold,
        [Description("Erro atualizando status de substituição no Cold")]
        ErroAtualizandoStatusSubstituidoCold,
        [Description("Cancelamento inserido no Cold")]
        CancelamentoInseridoCold,
        [Description("Status anulado atualizado no Cold")]
        StatusAnuladoAtualizadoCold,
        [Description("Status substituído atualizado no Cold")]
        StatusSubstituidoAtualizadoCold,
        [Description("CTe objeto da anulação já está cancelado")]
        CTeObjetoDaAnulacaoCancelado,
        [Description("CTe objeto da substituição já está cancelado")]
        CTeObjetoDaSubstituicaoCancelado,
        [Description("Erro de comunicação com o web-service de status")]
        ErroComunicacaoServidorStatus,
        [Description("Tempo médio de retorno acima de 3 minutos")]
        TempoRetornoAlto,
        [Description("A mensagem retornada é nula")]
        MensagemRetornadaNula,
        /// <summary>
        /// File-level errors run conversion 119, closing tag missing 120, empty file 121.
        /// TAGFinalizacaoNaoEncontrada (983) repeats the closing-tag case with different text. The
        /// malformed-file error is 81, well before this run.
        /// </summary>
        [Description("Erro na conversão de arquivo")]
        ErroConversaoArquivo,
        [Description("A tag de finalização configurada na conexão de entrada não está presente no arquivo")]
        ErroTagFinalizacaoArquivo,
        [Description("Arquivo vazio")]
        ErroArquivoVazio,
        /// <summary>
        /// Value 122, an error-prefixed member for a document the ERP sent again. Resends are also
        /// reported by EventoReenviadoPeloERP (203), SEFAZ_EVENT_RESENT_BY_ERP (698),
        /// RESENT_DOCUMENT (702), RESENT_EVENT_SEND (709) and MDFeEventResent (679). Only some of
        /// these carry an error-like name.
        /// </summary>
        [Description("Documento reenviado pelo ERP")]
        ErroDocumentoReenviadoPeloERP,
        [Description("Erro ao assinar lote")]
        ErroAssinandoLote,
        [Description("Não foi possível obter o status do documento")]
        ErroNaoObteveStatusDocumento,
        /// <summary>
        /// Retry messages: pre-send contingency triggered 125, communication retried 126, document
        /// send retried 127. DPEC and EPEC retries are 46 and 253. NovaTentativaEmUmaHora (197)
        /// fixes its one-hour delay in the text the same way the three-minute members do.
        /// </summary>
        [Description("Contingência pré-envio acionada")]
        ContingenciaPreEnvioAcionada,
        [Description("Tentando comunicação novamente")]
        TentandoComunicarNovamente,
        [Description("Tentando enviar documento novamente")]
        TentandoEnviarDocumentoNovamente,
        /// <summary>
        /// Value 128, a missing layout file. The modal form case is 129. LayoutNoRegistered (712)
        /// and ObjectLayoutNotFound (960) report a missing layout with English text, so each case
        /// has more than one code.
        /// </summary>
        [Description("Arquivo de layout não foi cadastrado")]
        ErroLayoutNaoCadastrado,
        [Description("O formulário do modal especificado não está cadastrado")]
        ErroFormularioModalNaoCadastrado,
        [Description("Arquivo de cancelamento/inutilização mal formado")]
        ErroArquivoCancelamentoInutilizacaoMalFormado,
        /// <summary>
        /// DCS members run 131–135: opening the connection failed 131, sending the document failed
        /// 132, print server unavailable 133, print command failed 134, sent 135.
        /// ConexaoDCSNaoEncontrada (310) has text about ending the send attempts with an error, and
        /// DCS_AttemptingConnection is 964.
        /// </summary>
        [Description("Erro abrindo conexão DCS")]
        ErroAbrindoConexaoDCS,
        [Description("Erro enviando documento via DCS")]
        ErroEnviandoDocumentoDCS,
        [Description("Servidor de impressão encontra-se indisponível")]
        ServidorFormsIndisponivel,
        [Description("Erro enviando comando de impressão")]
        ErroEnviandoComandoImpressao,
        [Description("Documento enviado via DCS")]
        DocumentoEnviadoDCS,
        [Description("Arquivo foi movido para diretório fatal error")]
        DocumentoMovidoFatalError,
        [Description("Processo de retorno abortado")]
        ProcessoDeRetornoAbortado,
        [Description("Documento não impresso no intervalo de tempo configurado")]
        DocumentoNaoImpressoNoIntervaloDeTempoConfigurado,
        [Description("Salvando documento no diretório especificado")]
        SalvandoDocumentoNoDiretorioEspecificado,
        [Description("Salvando documento no banco especificado")]
        SalvandoDocumentoNoBancoEspecificado,
        /// <summary>
        /// Value 141 (contingency series not registered). The reserved-series message is 145.
        /// ContingencySeriesNotCadastred (893), ProcessIgnoreBySeriesReservedForContingency (985)
        /// and SerieDocumentoNaoCongituradaEnvioAutomaticoContingenciaEpec (469) cover close cases
        /// with their own numbers.
        /// </summary>
        [Description("Série de contingência não cadastrada")]
        SerieDeContingenciaNaoCadastrada,
        [Description("")]
        MensagemVazia,
        [Description("Documento já abortado")]
        DocumentoJaAbortado,
        [Description("Documento em processamento")]
        DocumentoEmProcessamento,
        [Description("Série reservada para contingência")]
        SerieReservadaParaContingencia,
        /// <summary>
        /// Value 146 reports an access key that differs from the previous one.
        /// ChaveDeAcessoIgualaChaveAnterior (493) reports the opposite condition, equal keys. The
        /// two are 347 apart and not a pair in the numbering.
        /// </summary>
        [Description("Chave de acesso diverge da chave anterior")]
        ChaveDeAcessoDivergeDaChaveAnterior,
        [Description("Processo de envio abortado")]
        ProcessoDeEnvioAbortado,
        [Description("Abort solicitado")]
        AbortSolicitado,
        /// <summary>
        /// Relationship updates in Cold: update error 149, updated 150, insertion not confirmed
        /// 151. The English-text COLD_UPDATE_RELATED (604) and COLD_UPDATE_RELATED_ERROR (612)
        /// cover the same outcomes with separate values.
        /// </summary>
        [Description("Erro atualizando relacionamento no Cold")]
        ErroAtualizandoRelacionamentoCold,
        [Description("Relacionamento de documentos atualizado no Cold")]
        RealacionamentoAtualizadoCold,
        [Description("Não foi possível confirmar a inserção de documento relacionado no Cold")]
        ErroConfirmacaoInsercaoRelacionamentoCold,
        /// <summary>
        /// The Entry-prefixed members run 152–176, but two non-Entry members sit inside the run
        /// (157 and 174). Further Entry members appear later (EntryDocumentoStatusDenegado 419,
        /// EntryDocumentoValido 443, and the English Entry... set from 805). A name-prefix test and
        /// a value-range test therefore give different sets.
        /// </summary>
        [Description("Documento com schema válido")]
        EntryDocumentoComSchemaValido,
        [Description("Documento com schema inválido")]
        EntryDocumentoComSchemaInvalido,
        [Description("O documento não é um xml")]
        EntryDocumentoNaoEhXML,
        [Description("Documento já processado anteriormente")]
        EntryDocumentoDuplicado,
        [Description("Documento está cancelado")]
        EntryDocumentoCancelado,
        [Description("Documento sem informações de contingência")]
        DocumentoSemInformacoesContingencia,
        [Description("Confirmação recebida pelo ERP")]
        EntryConfirmacaoDocumentoRecebidaERP,
        [Description("Confirmação do documento negada")]
        EntryConfirmacaoNegada,
        [Description("SEFAZ será ignorada no processo de confirmação")]
        EntryIgnorarSEFAZ,
        [Description("Processo de confirmação criado")]
        EntryConfirmacaoCriada,
        [Description("Confirmação recebida pelo Monitor")]
        EntryConfirmacaoDocumentoRecebidaMonitor,
        [Description("Documento de entrada ignorado")]
        EntryDocumentoIgnorado,
        [Description("Documento confirmado com sucesso")]
        EntryConfirmacaoOK,
        [Description("Autorização do documento confirmada na SEFAZ")]
        EntryAutConfirmadaNaSefaz,
        [Description("Aguardando confirmação para dar sequência")]
        EntryAguardandoConfirmacao,
        [Description("Documento está com o status de cancelado na SEFAZ")]
        EntryDocumentoStatusCancelado,
        [Description("Aguardando cancelamento para dar sequência")]
        EntryAguardandoCancelamento,
        /// <summary>
        /// Value 169 (digVal differs), then 170 (proc document has no digVal) and 171 (query return
        /// has no digVal). The same three conditions return as 816–818 and 830–832 in other orders.
        /// 830–832 run document missing, query missing, divergence. An offset that maps 169→830
        /// does not map divergence to divergence.
        /// </summary>
        [Description("digVal do documento é diferente do digVal consultado")]
        EntryDigValDiferente,
        [Description("Documento proc sem valor de digVal")]
        EntryDocumentoSemDigVal,
        [Description("Retorno da consulta sem valor de digVal")]
        EntryRetConsultaSemDigVal,
        [Description("Cancelamento do documento confirmado na SEFAZ")]
        EntryCancelamentoConfirmadoNaSefaz,
        [Description("Schema procNFe montado")]
        EntrySchemaProcNFeMontado,
        [Description("Processo de envio finalizado com erro")]
        ProcessoDeEnvioFinalizadoErro,
        [Description("Documento não pode ser ignorado")]
        EntryIgnoreForbidden,
        [Description("Documento ignorado não pode ser reprocessado")]
        EntryDocumentIgnored,
        /// <summary>
        /// Value 177 (cancellation time limit used up). CanceledDocumentExpiredTime (1046) has
        /// English text for a close case. Neither text carries the limit itself.
        /// </summary>
        [Description("Tempo limite para cancelamento esgotado")]
        TempoLimiteCancelamentoEsgotado,
        [Description("Documento impresso em contingência FSDA")]
        DocumentoImpressoContingenciaFSDA,
        [Description("Abort solicitado pelo ERP")]
        AbortSolicitadoPeloERP,
        /// <summary>
        /// Integration-call pairs, "made" then "not made": disabling 180/181, cancellation 182/183,
        /// substitution 184/185, abort 186/187, printing 188/189, DPEC 190/191. Later families
        /// follow: event 201/202, procEvento 239/240, file error 241/242, AD-e 246/247, EPEC
        /// 258/259, auditor 291/292, license 299/300, boleto 339/340.
        /// </summary>
        [Description("Chamada de integração de inutilização realizada")]
        IntegracaoInutilizacaoRealizada,
        [Description("Chamada de integração de inutilização não realizada")]
        IntegracaoInutilizacaoNaoRealizada,
        [Description("Chamada de integração de cancelamento realizada")]
        IntegracaoCancelamentoRealizada,
        [Description("Chamada de integração de cancelamento não realizada")]
        IntegracaoCancelamentoNaoRealizada,
        [Description("Chamada de integração de substituição realizada")]
        IntegracaoSubstituicaoRealizada,
        [Description("Chamada de integração de substituição não realizada")]
        IntegracaoSubstituicaoNaoRealizada,
        [Description("Chamada de integração de abort realizada")]
        IntegracaoAbortRealizada,
        [Description("Chamada de integração de abort não realizada")]
        IntegracaoAbortNaoRealizada,
        [Description("Chamada de integração de impressão realizada")]
        IntegracaoImpressaoRealizada,
        [Description("Chamada de integração de impressão não realizada")]
        IntegracaoImpressaoNaoRealizada,
        [Description("Chamada de integração de retorno DPEC realizada")]
        IntegracaoDPECRealizada,
        [Description("Chamada de integração de retorno DPEC não realizada")]
        IntegracaoDPECNaoRealizada,
        /// <summary>
        /// Value 192, an expired certificate. Certificate problems are also reported by
        /// CertificadoInvalido (305), MissingCertificate (656), CertificadoNaoEncontrado (739),
        /// Processo_rejeitado_pela_regra_de_certificado_expirado (932) and
        /// EXP_Conversao_Certificado_Vencido (975). At least three of these speak of expiry, so
        /// telling expiry apart from other certificate failures takes a list.
        /// </summary>
        [Description("Certificado expirado")]
        CertificadoExpirado,
        [Description("Documento não estava presente no retorno da recepção")]
        ErroDocumentoNaoEstavaPresenteNoRetornoDaRecepcao,
        [Description("Documento enfileirado na fila de envio")]
        DocumentoEnfileiradoNaFilaDeEnvio,
        [Description("Não foi encontrado na base o documento NFe referente à autorização de uso consultada")]
        ErroNaoEncontradoDocumentoNFeReferenteAutorizacao,
        [Description("Não foi encontrado na base o documento CTe referente à autorização de uso consultada")]
        ErroNaoEncontradoDocumentoCTeReferenteAutorizacao,
        [Description("Será realizada uma nova tentativa de consulta após 1 hora")]
        NovaTentativaEmUmaHora,
        /// <summary>
        /// Value 198. Correction letters inserted in Cold are also reported by CCeInseridoCold
        /// (267) and, for CTe, EventoCCeCTeInseridoCold (278). That gives three texts for a stored
        /// correction letter.
        /// </summary>
        [Description("Evento de carta de correção inserido no Cold")]
        EventoCCeInseridoCold,
        [Description("Evento não cadastrado")]
        EventoNaoCadastrado,
        [Description("Sequencial do evento não permitido")]
        SequencialDoEventoNaoPermitido,
        [Description("Chamada de integração de evento realizada")]
        IntegracaoEventoRealizada,
        [Description("Chamada de integração de evento não realizada")]
        IntegracaoEventoNaoRealizada,
        [Description("Evento reenviado pelo ERP")]
        EventoReenviadoPeloERP,
        [Description("Evento não permitido")]
        EventoNaoPermitido,
        [Description("Erro envio evento para cold")]
        ErroEnviandoEventoParaCold,
        [Description("ID do evento NFe inválido")]
        ErroIDEventoNFeInvalido,
        /// <summary>
        /// Value 207 (event handed to the batch-assembly manager). Value 208 is the event
        /// counterpart of the document size error 67. The two events differ in whether the event
        /// entered a batch at all.
        /// </summary>
        [Description("Evento adicionado ao gerenciador de montagem de lotes de eventos")]
        EventoAdicionadoAoGerenciadorDeLotes,
        [Description("Tamanho do XML do evento excedeu o tamanho de lote")]
        ErroEventoMuitoGrande,
        [Description("Erro de comunicação com o web-service de recepção de eventos")]
        ErroComunicacaoServidorRecepcaoEventos,
        [Description("Rejeitando todos os eventos do lote")]
        RejeitandoTodosEventosLote,
        [Description("Enviando evento de carta de correção")]
        EnviandoEventoCartaDeCorrecao,
        [Description("Evento não estava presente no retorno do lote")]
        ErroEventoNaoEstavaPresenteNoRetornoDoLote,
        [Description("Buscando eventos do documento")]
        BuscandoEventosDoDocumento,
        [Description("Processando evento de carta de correção")]
        ProcessandoEventoCCe,
        [Description("Não foram encontrados eventos novos para o documento")]
        NaoForamEncontradosEventosNovos,
        /// <summary>
        /// Value 216. Its text ends with a full stop, unlike ErroTipoDeEmissaoInvalido (87), whose
        /// text is shorter. CHECK_FILE_CONTENT_ERROR_INVALID_TPEMIS (992) is a third code for an
        /// invalid emission type.
        /// </summary>
        [Description("Identificador do tipo de emissão inválido.")]
        ErroTpEmisInvalido,
        [Description("Processo de busca de evento finalizado com erro.")]
        ProcessoEventoAbortado,
        [Description("E-mail de notificação de recebimento de evento enviado com sucesso")]
        EmailNotificacaoEventoEnviado,
        /// <summary>
        /// Value 219. Its text ends with a trailing space, so an exact comparison with a trimmed
        /// string fails. The success partner EmailNotificacaoEventoEnviado (218) has no trailing
        /// space.
        /// </summary>
        [Description("Erro ao enviar e-mail de notificação de recebimento de evento ")]
        EnvioEmailNotificacaoEventoErro,
        [Description("Processando evento de cancelamento")]
        ProcessandoEventoCancel,
        /// <summary>
        /// Cancellation events stored in Cold have one member per model, far apart: NFe 221, MDFe
        /// 262, CTe 277. The generic event-cancellation event stored in Cold is 507.
        /// </summary>
        [Description("Evento de cancelamento NFe inserido no Cold")]
        EventoCanclInseridoCold,
        [Description("Documento impresso em contingência SVC")]
        DocumentoImpressoContingenciaSVC,
        [Description("Doc. enviado para impressão em contingência SVC")]
        DocumentoEnviadoImpressaoContingenciaSVC,
        /// <summary>
        /// Value 224. "Event not allowed" exists in several forms: EventoNaoPermitido 204, this
        /// type-level member 224, Event_Not_Permitted 700, EventNotPermittedBySefaz 704,
        /// EventTypeNotAllowed 986, EventNotPermittedForDocument 1094, TIPO_EVENTO_NAO_PERMITIDO
        /// 1231. The texts of 224 and 1231 differ by a single word.
        /// </summary>
        [Description("Tipo do evento não permitido")]
        TipoDoEventoNaoPermitido,
        [Description("Cadastro de conexão de saída inexistente")]
        CadastroDeConexaoDeSaidaInexistente,
        /// <summary>
        /// Operation events: sending confirmation 227, awareness 228, unknown 229, not performed
        /// 230. In Cold they are 231–234 in the same order, so sending plus 4 gives the Cold
        /// member. Processing 235–238 swaps the first two (awareness 235, confirmation 236). The +8
        /// offset therefore holds for the last two only, for example 229→237.
        /// </summary>
        [Description("Enviando evento de cancelamento")]
        EnviandoEventoCancelamento,
        [Description("Enviando evento de confirmação da operação")]
        EnviandoEventoConfirmacaoDaOperacao,
        [Description("Enviando evento de ciência da operação")]
        EnviandoEventoCienciaDaOperacao,
        [Description("Enviando evento de desconhecimento da operação")]
        EnviandoEventoDesconhecimentoDaOperacao,
        [Description("Enviando evento de operação não realizada")]
        EnviandoEventoOperacaoNaoRealizada,
        [Description("Evento de confirmação da operação inserido no Cold")]
        EventoConfirmacaoDaOperacaoInseridoCold,
        [Description("Evento de ciência da operação inserido no Cold")]
        EventoCienciaDaOperacaoInseridoCold,
        [Description("Evento de desconhecimento da operação inserido no Cold")]
        EventoDesconhecimentoDaOperacaoInseridoCold,
        [Description("Evento de operação não realizada inserido no Cold")]
        EventoOperacaoNaoRealizadaInseridoCold,
        [Description("Processando evento de ciência da operação")]
        ProcessandoEventoCienciaDaOperacao,
        [Description("Processando evento de confirmação da operação")]
        ProcessandoEventoConfirmacaoDaOperacao,
        [Description("Processando evento de desconhecimento da operação")]
        ProcessandoEventoDesconhecimentoDaOperacao,
        [Description("Processando evento de operação não realizada")]
        ProcessandoEventoOperacaoNaoRealizada,
        [Description("Chamada de integração de procEvento realizada")]
        IntegracaoProcEventoRealizada,
        [Description("Chamada de integração de procEvento não realizada")]
        IntegracaoProcEventoNaoRealizada,
        [Description("Chamada de integração de erro no arquivo realizada")]
        IntegracaoErroArquivoRealizada,
        [Description("Chamada de integração de erro no arquivo não realizada")]
        IntegracaoErroArquivoNaoRealizada,
        /// <summary>
        /// AD-e members run 243–249: communication failure 243, no nonconformities 244, rejected
        /// 245, integration made or not made 246/247, sending 248, sent 249. Entry documents to
        /// AD-e come back as English members 909–912.
        /// </summary>
        [Description("Falha de comunicação com o AD-e")]
        FalhaDeComunicacaoComADe,
        [Description("Não foram encontradas não conformidades pelo AD-e")]
        NaoForamEncontradasNaoConformidadesPeloADe,
        [Description("Documento rejeitado pelo AD-e")]
        DocumentoRejeitadoPeloADe,
        [Description("Chamada de integração AD-e realizada")]
        IntegracaoADeRealizada,
        [Description("Chamada de integração AD-e não realizada")]
        IntegracaoADeNaoRealizada,
        [Description("Enviando documento ao AD-e")]
        EnviandoDocumentoAoADe,
        [Description("Documento enviado ao AD-e")]
        DocumentoEnviadoAoADe,
        /// <summary>
        /// Value 250, DocSearch missing or not configured. Other DocSearch states are
        /// DocSearchUnavailalble 569, MSG_FALHA_NA_COMUNICACAO_COM_O_DOCSEARCH 593,
        /// ErrorGenerateRequestDocSearch 907, FailedToInitializeDocSearch 942 and
        /// MSG250_TENTATIVA_INCIA_ENVIO_REQUISICAO_DOCSEARCH 1123. Six codes exist for DocSearch
        /// problems.
        /// </summary>
        [Description("DocSearch não foi instalado corretamente ou o arquivo de configuração não foi encontrado")]
        DocSearchAusenteOuNaoConfigurado,
        [Description("Aguardando recepção da MDFe")]
        AguardandoRecepcaoMDFe,
        [Description("Chave do MDFe inválida")]
        ErroChaveMDFeInvalida,
        [Description("Tentando enviar EPEC novamente")]
        TentandoEnviarEPECNovamente,
        [Description("Erro de comunicação com o web-service de recepção EPEC")]
        ErroComunicacaoWSEPEC,
        [Description("Abortando processo de envio EPEC para o documento")]
        AbortandoEnvioEPEC,
        [Description("Enviando EPEC")]
        EnviandoEPEC,
        [Description("Criado arquivo XML EPEC para o documento")]
        EPECCriado,
        [Description("Chamada de integração de retorno EPEC realizada")]
        IntegracaoEPECRealizada,
        [Description("Chamada de integração de retorno EPEC não realizada")]
        IntegracaoEPECNaoRealizada,
        /// <summary>
        /// Value 260, the highest the counting run reaches. One member added anywhere in the run
        /// takes 261 without a clash. A second one would give this member 262 and make two names
        /// share a number.
        /// </summary>
        [Description("Não foi encontrado na base o documento MDFe referente à autorização de uso consultada")]
        ErroNaoEncontradoDocumentoMDFeReferenteAutorizacao,
        /// <summary>
        /// The explicit 262 makes every following member without an initializer count on from here,
        /// up to ProcessandoEventoApropriacaoCredPres at 523. Removing this initializer would make
        /// the member 261 and lower each of the 262 members from here to 523 by one at once.
        /// </summary>
        [Description("Evento de cancelamento MDFe inserido no Cold")]
        EventoCanclMDFEInseridoCold = 262,
        [Description("Evento de encerramento MDFe inserido no Cold")]
        EventoEncMDFEInseridoCold,
        [Description("Enviando evento de encerramento")]
        EnviandoEventoEncerramento,
        [Description("Documento encerrado")]
        DocumentoEncerrado,
        [Description("Evento vinculado com sucesso")]
        EventoVinculadoComSucesso,
        [Description("CC-e inserida no Cold")]
        CCeInseridoCold,
        [Description("EPEC autorizado")]
        EPECAutorizado,
        [Description("Erro na assinatura do documento")]
        ErroAssinaturaDocumento,
        /// <summary>
        /// License members are 270 (expired for the CNPJ) and 271 (none for the CNPJ). Related
        /// codes are IntegracaoRejeicaoLicense 299/300, BlockedLicense 837, the missing-license
        /// process message 931 and IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE_LICENSE
        /// 1032.
        /// </summary>
        [Description("CNPJ com a licença expirada")]
        LicencaExpirada,
        [Description("Licença Inexistente para o CNPJ")]
        LicencaInexistente,
        [Description("Realizada a integração do documento")]
        DocumentoIntegrado,
        /// <summary>
        /// Download rejections run 273–276: schema failure, NF-e unknown to SEFAZ, recipient
        /// manifestation missing, NF-e cancelled. Request sent 295, request aborted 296, processing
        /// error 308, download done 402 and the per-key limit 552 sit elsewhere.
        /// </summary>
        [Description("Pedido de download rejeitado: Falha de schema XML")]
        DownloadRejeitadoFalhaSchema,
        [Description("Pedido de download rejeitado: NF-e não consta na base de dados da SEFAZ")]
        DownloadRejeitadoDocNaoEncontrado,
        [Description("Pedido de download rejeitado: NF-e indisponível para download devido a ausência de Manifestação do Destinatário")]
        DownloadRejeitadoManifestacaoAusente,
        [Description("Pedido de download rejeitado: NF-e Cancelada, arquivo indisponível para download")]
        DownloadRejeitadoDocCancelado,
        [Description("Evento de cancelamento CTe inserido no Cold")]
        EventoCancelCTeInseridoCold,
        [Description("Evento de carta de correção CTe inserido no Cold")]
        EventoCCeCTeInseridoCold,
        [Description("Evento de multimodal CTe inserido no Cold")]
        EventoMultiModalCTeInseridoCold,
        [Description("Processando evento de Registro Multimodal")]
        ProcessandoEventoMultimodal,
        [Description("Evento de inclusão de condutor MDFe inserido no Cold")]
        EventoInclusaoDeCondutorMDFEInseridoCold,
        [Description("Enviando evento de inclusão de condutor")]
        EnviandoEventoInclusaoDeCondutor,
        [Description("Enviando evento de Multimodal")]
        EnviandoEventoMultimodal,
        [Description("A carta de Correção CTe não foi impressa pois não foi encontrado o processo de autorização do documento na base")]
        ImpressaoCCeNaoRealizadaDocNaoEncontrado,
        /// <summary>
        /// Value 285. It has the same text as ChaveSubstituicaoInvalida (289), a key "to be
        /// substituted". A reader of the log cannot tell an annulment key error from a substitution
        /// key error. Only the stored number tells them apart.
        /// </summary>
        [Description("Chave de acesso do CTe a ser substituído é inválida")]
        ChaveAnulacaoInvalida,
        [Description("EPEC abortado")]
        EPECAborted,
        [Description("Documento a ser anulado não consta na base de processamento")]
        DocumentoParaAnulacaoNaoEncontradoNaBase,
        [Description("Documento enviado para impressão")]
        DocumentoEnviadoImpressao,
        [Description("Chave de acesso do CTe a ser substituído é inválida")]
        ChaveSubstituicaoInvalida,
        [Description("ID do evento inválido")]
        ErroIDEventoInvalido,
        [Description("Chamada de integração do auditor NF-e realizada")]
        IntegracaoAuditorNFeRealizada,
        [Description("Chamada de integração do auditor NF-e não realizada")]
        IntegracaoAuditorNaoRealizada,
        [Description("Falha de comunicação com o auditor NF-e")]
        FalhaDeComunicacaoComAuditorNFe,
        [Description("Documento enfileirado na fila de envio do auditor NF-e")]
        DocumentoEnfileiradoNaFilaDeEnvioAuditorNFe,
        [Description("Enviando pedido de download")]
        DownloadEnviadoPedido,
        [Description("Pedido de download abortado")]
        DownloadAbortadoPedido,
        [Description("Webservice de cancelamento não foi configurado")]
        CancelationWebServiceAddressMissing,
        [Description("Documento SVC removido da base de processamento")]
        SVCDocumentRemoved,
        [Description("Chamada de integração do Licenciamento realizada")]
        IntegracaoRejeicaoLicenseRealizada,
        [Description("Chamada de integração do Licenciamento não realizada")]
        IntegracaoRejeicaoLicenseNaoRealizada,
        [Description("Aguardando a configuração da URL de recepção EPEC na conexão de saída da SEFAZ vinculada ao job")]
        OutputConnectionWithoutEPECURL,
        [Description("Evento de EPEC inserido no Cold")]
        EventoEPECInseridoCold,
        [Description("Inconsistência fiscal encontrada pela auditoria eletrônica")]
        InconsistenciaFiscalEncontradaPelaAuditoriaEletronica,
        [Description("Documento presente na relação de chaves de acesso de EPEC pendentes de conciliação")]
        DocumentListOfPendingReconciliationAccessKeys,
        [Description("Certificado digital inválido")]
        CertificadoInvalido,
        /// <summary>
        /// Adjustment messages: adjusting 306, updated automatically 307. The lower-case members
        /// retorno_ajuste (1039) and documento_atualizado_pelo_ajuste (1042) cover the same process
        /// with separate values.
        /// </summary>
        [Description("Realizando processo de ajuste do documento")]
        RealizandoProcessoDeAjuste,
        [Description("Atualizado automaticamente")]
        AtualizadoAutomaticamente,
        [Description("Erro ao processar pedido de download")]
        ErroProcessoDownloadPedido,
        /// <summary>
        /// Value 309 reports a document environment type that differs from the job's. Value 369
        /// reports the document UF differing from the job's. They are the two document-against-job
        /// mismatches, 60 values apart.
        /// </summary>
        [Description("O tipo de ambiente informado no documento diverge do tipo de ambiente cadastrado no Job")]
        AmbienteNaoAutorizado,
        [Description("Encerrando tentativas de envio ao servidor DCS com erro")]
        ConexaoDCSNaoEncontrada,
        [Description("Processando evento de encerramento")]
        ProcessandoEventoEncerramento,
        [Description("Processando evento de inclusão do condutor")]
        ProcessandoEventoInclusaoCondutor,
        [Description("Erro ao processar B2B em diretório")]
        ProcessoB2BDiretorioErro,
        [Description("CNPJ não cadastrado para o evento")]
        CnpjNaoCadastradoParaOEvento,
        /// <summary>
        /// Extension requests keep one order (first term, second term, cancel first, cancel second)
        /// throughout. Sending is 315–318, processing the answer 319–322, and the answer stored in
        /// Cold 323–326. The offsets +4 and +8 therefore hold, for example 316→320→324. The later
        /// processing run 390–393 and the English 1111–1114 keep the same order.
        /// </summary>
        [Description("Enviando evento de pedido de prorrogação primeiro prazo")]
        EnviandoEventoPedidoDeProrrogacaoPrimeiroPrazo,
        [Description("Enviando evento de pedido de prorrogação segundo prazo")]
        EnviandoEventoPedidoDeProrrogacaoSegundoPrazo,
        [Description("Enviando evento de cancelamento de pedido de prorrogação primeiro prazo")]
        EnviandoEventoCancelamentoDePedidoDeProrrogacaoPrimeiroPrazo,
        [Description("Enviando evento de cancelamento de pedido de prorrogação segundo prazo")]
        EnviandoEventoCancelamentoDePedidoDeProrrogacaoSegundoPrazo,
        [Description("Processando evento de resposta ao pedido de prorrogação primeiro prazo")]
        ProcessandoEventoRespostaDePedidoDeProrrogacaoPrimeiroPrazo,
        [Description("Processando evento de resposta ao pedido de prorrogação segundo prazo")]
        ProcessandoEventoRespostaDePedidoDeProrrogacaoSegundoPrazo,
        [Description("Processando evento de resposta ao cancelamento de pedido de prorrogação primeiro prazo")]
        ProcessandoEventoRespostaDeCancelamentoDePedidoDeProrrogacaoPrimeiroPrazo,
        [Description("Processando evento de resposta ao cancelamento de pedido de prorrogação segundo prazo")]
        ProcessandoEventoRespostaDeCancelamentoDePedidoDeProrrogacaoSegundoPrazo,
        [Description("Resposta do pedido de prorrogação de primeiro prazo inserido no Cold")]
        RespostaDePedidoDeProrrogacaoPrimeiroPrazoInseridoCold,
        [Description("Resposta do pedido de prorrogação de segundo prazo inserido no Cold")]
        RespostaDePedidoDeProrrogacaoSegundoPrazoInseridoCold,
        [Description("Resposta do cancelamento do pedido de prorrogação de primeiro prazo inserido no Cold")]
        RespostaDeCancelamentoDePedidoDeProrrogacaoPrimeiroPrazoInseridoCold,
        [Description("Resposta do cancelamento do pedido de prorrogação de segundo prazo inserido no Cold")]
        RespostaDeCancelamentoDePedidoDeProrrogacaoSegundoPrazoInseridoCold,
        [Description("Existem tags para remoção configuradas na Conexão de Saída")]
        ExistemTagsParaRemocaoNaConexaoDeSaida,
        [Description("Documento não automatizado para EPEC por ter o tpCTe diferente de 0")]
        DocNaoAutomatizadoParaEpecPorTpCTeDiferenteDeZero,
        [Description("Documento não automatizado para SVC por ter o tpCTe diferente de 0")]
        DocNaoAutomatizadoParaSvcPorTpCTeDiferenteDeZero,
        /// <summary>
        /// Value 330 reports a disabling range whose start number is greater than its end. The text
        /// speaks only of "maior", so a range whose start equals its end is not what this message
        /// describes.
        /// </summary>
        [Description("Inutilização com número inicial maior que o número final")]
        NumeracaoInutilizacaoInicialMariorQueFinal,
        [Description("Enviando evento de Prestação do Serviço em Desacordo")]
        EnviandoEventoPrestacaoDeServicoEmDesacordo,
        [Description("Evento de Prestação do Serviço em Desacordo CTe inserido no Cold")]
        EventoPrestacaoDoServicoEmDesacordoCTeInseridoCold,
        /// <summary>
        /// Values 333 and 334 put an MDFe on hold: one waits for the plate to be released, the
        /// other for a pending cancellation or closure event to finish. The texts say the send
        /// continues afterwards, so these are waiting states, not failures.
        /// </summary>
        [Description("Aguardando liberação da placa para envio para continuar o envio")]
        DocumentoMDFeAguardandoLiberacaoPlaca,
        [Description("Aguardando finalização do evento de Cancelamento/Encerramento pendente para continuar o envio")]
        DocumentoMDFeAguardandoFinalizacaoEventoEncerramentoCancelamento,
        [Description("Processando evento de averbação para exportação")]
        ProcessandoEventoAverbacaoParaExportacao,
        [Description("Evento de Averbação para exportação inserido no Cold")]
        EventoDeAverbacaoInseridoCold,
        /// <summary>
        /// Boleto members: linked 337, linking error 338, integration made or not made 339/340,
        /// stored in Cold 341. BoletoLinked (1060), StatusBilletWrongOperation (980) and
        /// IMPOSSIBLE_WRITE_BOL_DATA_TO_BASE (1033) add three more codes for the same subject.
        /// </summary>
        [Description("Boleto vinculado ao documento")]
        BoletoAddedToDocument,
        [Description("Erro ao vincular o boleto a nota")]
        ErrorAddingBoletoToDocument,
        [Description("Chamada de integração de boleto realizada")]
        IntegracaoBoletoRealizada,
        [Description("Chamada de integração de boleto não realizada")]
        IntegracaoBoletoNaoRealizada,
        [Description("Boleto inserido no Cold")]
        BoletoInseridoCold,
        /// <summary>
        /// Print blocks are split by cause and wording: automatic FSDA 342, automatic by the ERP
        /// 345, FSDAPrintBlocked 583, DocumentFSDAPrintBlocked 589,
        /// DOCUMENTO_COM_IMPRESSAO_BLOQUEADA_PELO_ERP 722, PrintBlockedByERP 733,
        /// BLOCK_PRINT_BY_ERP 850, PrintBlockedERP 876, NoteNotWillPrintedERP 887,
        /// impressao_bloqueada 1041. A filter for "print blocked" needs all of them.
        /// </summary>
        [Description("Impressão automática bloqueada pela entrada em contingência FSDA")]
        ImpressaoAutomaticaFSDABloqueada,
        [Description("Inutilização inserida no Cold")]
        InutilizacaoInseridaCold,
        [Description("Processando evento de informações da GTV")]
        ProcessandoEventoGTV,
        [Description("Impressão automática bloqueada pelo ERP")]
        ImpressaoAutomaticaBloqueadaPeloERP,
        [Description("Evento de GTV CTe inserido no Cold")]
        EventoGTVCTEInseridoCold,
        [Description("Documento aguardando liberação de contingência SVC")]
        DocumentAwaitingSVC,
        [Description("Protocolo não retornado pela SEFAZ")]
        ProtocoloNaoRetornadoPelaSefaz,
        [Description("Erro no processo de envio de documento de entrada para o servidor forms")]
        EntryFormsSendError,
        [Description("Documento encerrado pelo Fisco")]
        DocumentoEncerradoPeloFisco,
        [Description("Processando evento de encerramento do Fisco")]
        ProcessandoEventoEncerramentoFisco,
        /// <summary>
        /// Transfer documents, values 352–355: document not put in Cold, integration not made,
        /// event not put in Cold, integration skipped. English members repeat the idea at 587, 588,
        /// 668, 786, 804, 822, 836, 995, 1002, 1003 and 1004.
        /// </summary>
        [Description("Documento de transferência não será inserido em cold")]
        DocumentoTransferenciaNaoInseridoCold,
        [Description("Chamada de integração de documento de transferência não será realizada")]
        IntegracaoDocumentoTransferenciaNaoRealizada,
        [Description("Evento não será inserido em cold devido o documento de origem ser de transferência")]
        EventoNaoInseridoEmColdDevidoDocDeOrigemSerTransferencia,
        [Description("Chamada de integração não será realizada devido o documento de origem ser de transferência")]
        IntegracaoNaoRealizadaDevidoDocSerDeTransferencia,
        /// <summary>
        /// Value 356 (EPEC synchronization attempts used up). TentativasPendenciaEPECEsgotadas
        /// (734) and CompletedEPECSyncAttempts (877) report close cases. None of the texts states
        /// how many attempts were made.
        /// </summary>
        [Description("Tentativas de sincronização do EPEC esgotadas")]
        TentativasDeSincronizacaoEPECEsgotadas,
        /// <summary>
        /// DF-e inclusion: sending 357, processing 358, stored in Cold for the MDFe 359. The
        /// all-caps MDFINCLUSÃO_DFE (1053) has an accented name, so it matches only when parsed
        /// with the accent.
        /// </summary>
        [Description("Enviando evento de inclusão de DFe")]
        EnviandoEventoInclusaoDeDFe,
        [Description("Processando evento de inclusão de DFe")]
        ProcessandoEventoInclusaoDFe,
        [Description("Evento de inclusão de DFe MDFe inserido no Cold")]
        EventoInclusaoDeDFeMDFeInseridoCold,
        /// <summary>
        /// CTe delivery receipts: sending 360, sending the cancellation 361, stored in Cold
        /// 362/363, invalid-content integration 364, processing 366/367. The NFe receipts stored in
        /// Cold are 464/465. The receipt without image or hash is 466 for NFe and 839 in the
        /// English set.
        /// </summary>
        [Description("Enviando evento de Comprovante de Entrega")]
        EnviandoEventoComprovanteEntrega,
        [Description("Enviando evento de Cancelamento de Comprovante de Entrega")]
        EnviandoEventoCancComprovanteEntrega,
        [Description("Evento de comprovante de entrega inserido no Cold")]
        EventoComprovanteEntregaCTeInseridoCold,
        [Description("Evento de cancelamento de comprovante de entrega inserido no Cold")]
        EventoCancComprovanteEntregaCTeInseridoCold,
        [Description("Chamada de integração de conteúdo inválido para evento de comprovante de entrega")]
        IntegracaoEventoCTeConteudoIncorreto,
        /// <summary>
        /// Value 365. Its text says the event being processed is of an unknown kind, while the
        /// Processando... members around it each name their event. ProcessingEvent (950) is a
        /// separate English value for a processing step.
        /// </summary>
        [Description("Processando evento desconhecido")]
        ProcessandoEvento,
        [Description("Processando evento de Comprovante de Entrega")]
        ProcessandoEventoComprovanteEntrega,
        [Description("Processando evento de Cancelamento de Comprovante de Entrega")]
        ProcessandoEventoCancComprovanteEntrega,
        /// <summary>
        /// Value 368, a document type that cannot be reprocessed. An ignored document that cannot
        /// be reprocessed is 176 and DocumentHasStatusIgnoredCantReprocess (827).
        /// ReprocessingDocument (632) reports a reprocess under way.
        /// </summary>
        [Description("Tipo de documento inválido para reprocessamento")]
        InvalidDocumentTypeForReprocess,
        [Description("UF do documento diverge da UF configurada no job")]
        DivergenciaUFDocParaUFJob,
        /// <summary>
        /// Exit registration: sending 370, sending its cancellation 371, stored in Cold 373 and
        /// cancellation stored 374. ContingenciaNaoPermitida (372) falls between them, so the
        /// sending and Cold members are not a fixed distance apart.
        /// </summary>
        [Description("Enviando evento de Registro de Saída")]
        EnviandoEventoRegistroSaida,
        [Description("Enviando cancelamento de Registro de Saída")]
        EnviandoCancelamentoRegistroSaida,
        [Description("Tipo de contingência não permitida para o documento")]
        ContingenciaNaoPermitida,
        [Description("Evento de Registro de Saída inserido no Cold")]
        EventoRegistroSaidaNFeInseridoCold,
        [Description("Cancelamento de Registro de Saída inserido no Cold")]
        CancRegistroSaidaNFeInseridoCold,
        /// <summary>
        /// Processing of linked events: the cancelled member follows the authorized one for each
        /// pair here (375/376, 379/380, 381/382, 383/384, 385/386). The summary of an NFe linked to
        /// CTe or MDFe is the event plus 4: 379→383, 381→385.
        /// </summary>
        [Description("Processando evento MDFe autorizado para CTe")]
        ProcessandoEventoCTeAutorizadoMDFe,
        [Description("Processando evento MDFe cancelado para CTe")]
        ProcessandoEventoCTeCanceladoMDFe,
        [Description("Processando evento NFe Vistoria Suframa")]
        ProcessandoEventoNFeVistoriaSuframa,
        [Description("Processando evento NFe Internalização Suframa")]
        ProcessandoEventoNFeInternalizacaoSuframa,
        [Description("Processando evento Registro de Autorização de CT-e para a NF-e")]
        ProcessandoEventoNFeAutorizacaoCTe,
        [Description("Processando evento Registro de Cancelamento de CT-e para a NF-e")]
        ProcessandoEventoNFeCancelamentoCTe,
        [Description("Processando evento MDF-e autorizado para NFe")]
        ProcessandoEventoNFeAutorizacaoMDFe,
        [Description("Processando evento MDF-e cancelado para NFe")]
        ProcessandoEventoNFeCancelamentoMDFe,
        [Description("Processando resumo CTe autorizado para NFe")]
        ProcessandoResumoNFeAutorizacaoCTe,
        [Description("Processando resumo CTe cancelado para NFe")]
        ProcessandoResumoNFeCancelamentoCTe,
        [Description("Processando resumo MDFe autorizado para NFe")]
        ProcessandoResumoNFeAutorizacaoMDFe,
        [Description("Processando resumo MDFe cancelado para NFe")]
        ProcessandoResumoNFeCancelamentoMDFe,
        /// <summary>
        /// Value 387 (sending the transport payment event) and 388 (stored in Cold).
        /// MDFeTransportPayment (1058) covers the same event with English text.
        /// </summary>
        [Description("Enviando evento de pagamento da operação de transporte")]
        EnviandoEventoPagamentoOperacaoTransporte,
        [Description("Evento de pagamento da operação de transporte inserido no Cold")]
        EventoPagamentoOperacaoTransporteInseridoCold,
        [Description("Recepção do resumo de NF-e")]
        RecepcaoResumoNFe,
        [Description("Processando evento de pedido de prorrogação primeiro prazo")]
        ProcessandoEventoPedidoDeProrrogacaoPrimeiroPrazo,
        [Description("Processando evento de pedido de prorrogação segundo prazo")]
        ProcessandoEventoPedidoDeProrrogacaoSegundoPrazo,
        [Description("Processando evento de cancelamento de pedido de prorrogação primeiro prazo")]
        ProcessandoEventoCancelamentoDePedidoDeProrrogacaoPrimeiroPrazo,
        [Description("Processando evento de cancelamento de pedido de prorrogação segundo prazo")]
        ProcessandoEventoCancelamentoDePedidoDeProrrogacaoSegundoPrazo,
        /// <summary>
        /// Passage records run 394–396 for NFe and 403–411 for MDFe and CTe. Separate CTe members
        /// are processing 444 and automatic 449. The text for 408 lacks the "Processando" that its
        /// neighbours carry, while 444 has it.
        /// </summary>
        [Description("Processando resumo de registro de passagem de NF-e")]
        ProcessandoResumoDeRegistroDePassagemNFe,
        [Description("Processando resumo de cancelamento de registro de passagem de NF-e")]
        ProcessandoResumoDeCancelamentoDeRegistroDePassagemNFe,
        [Description("Processando de registro de passagem de NF-e com BRID")]
        ProcessandoResumoDeRegistroDePassagemNFeComBRID,
        [Description("Recepção automática por chave de acesso")]
        RecebimentoAutomaticoPorChaveDeAcesso,
        [Description("Processando retorno de ciência da operação automática")]
        ProcessandoRetornoDeCienciaDaOperacaoAutomatica,
        /// <summary>
        /// Value 399. The name begins with Processando but the text says "Enviando", so the log
        /// shows a send, not a processing step.
        /// </summary>
        [Description("Enviando manifestação automática de ciência da operação")]
        ProcessandoManifestacaoAutomaticaDeCienciaDaOperacao,
        [Description("Processando revalidação automática da situação do documento")]
        ProcessandoRevalidacaoAutomaticaDaSituacaoDoDocumento,
        [Description("Processando revalidação manual da situação do documento")]
        ProcessandoRevalidacaoManualDaSituacaoDoDocumento,
        [Description("Realizado download de NF-e por chave de acesso")]
        RealizadoDownloadNFeChaveAcesso,
        [Description("Processando resumo de registro de passagem MDF-e para NF-e")]
        ProcessandoResumoDeRegistroDePassagemMDFeParaNFe,
        [Description("Processando resumo de registro de passagem MDF-e com CT-e")]
        ProcessandoResumoDeRegistroDePassagemMDFeComCTe,
        [Description("Processando resumo de cancelamento de registro de passagem MDF-e com CT-e")]
        ProcessandoResumoDeCancelamentoDeRegistroDePassagemMDFeComCTe,
        [Description("Processando resumo de registro de passagem automático MDF-e para NF-e")]
        ProcessandoResumoDeRegistroDePassagemAutomaticoMDFeParaNFe,
        [Description("Processando resumo de registro de passagem automático MDF-e para CT-e")]
        ProcessandoResumoDeRegistroDePassagemAutomaticoMDFeParaCTe,
        [Description("Registro de passagem CT-e")]
        ProcessandoResumoDeRegistroDePassagemCTe,
        [Description("Processando resumo de registro de passagem automático CT-e")]
        ProcessandoResumoDeRegistroDePassagemAutomaticoCTe,
        [Description("Processando resumo de MDF-e autorizado com CT-e")]
        ProcessandoResumoDeMDFeAutorizadoComCTe,
        [Description("Processando resumo de MDF-e cancelado com CT-e")]
        ProcessandoResumoDeMDFeCanceladoComCTe,
        [Description("Processando retorno de evento de EPEC para NF-e")]
        ProcessandoRetornoDeEpecNFe,
        [Description("Processando retorno de ciência da operação")]
        ProcessandoRetornoDeCienciaDaOperacao,
        [Description("Processando retorno de confirmação da operação")]
        ProcessandoRetornoDeConfirmacaoDaOperacao,
        [Description("Processando retorno de desconhecimento da operação")]
        ProcessandoRetornoDeDesconhecimentoDaOperacao,
        [Description("Processando retorno de operação não realizada")]
        ProcessandoRetornoDeOperacaoNaoRealizada,
        [Description("Processando retorno de evento de EPEC para CT-e")]
        ProcessandoRetornoDeEpecCTe,
        [Description("Processando retorno de Prestação de Serviço em Desacordo")]
        ProcessandoRetornoDePrestacaoDeServicoEmDesacordo,
        [Description("Documento está com o status de denegado na SEFAZ")]
        EntryDocumentoStatusDenegado,
        [Description("Documento de recepção inválido")]
        InvalidEntryDocument,
        [Description("Processando resumo de carta de correção para NFe")]
        ProcessandoResumoCartaCorrecaoNFe,
        [Description("Processando resumo de cancelamento para NFe")]
        ProcessandoResumoCancelamentoNFe,
        /// <summary>
        /// DF-e distribution 423, its summary 424, automatic recipient manifestation 425.
        /// DocumentAwaitingNormal (426) waits for the state SEFAZ and is the counterpart of
        /// DocumentAwaitingSVC (347).
        /// </summary>
        [Description("Distribuição via DF-e")]
        DistribuicaoDFe,
        [Description("Distribuição via DF-e Resumo")]
        DistribuicaoDFeResumo,
        [Description("Manifestação do Destinatário Automática")]
        ManifestacaoDestinatarioAutomatica,
        [Description("Documento aguardando liberação da SEFAZ estadual")]
        DocumentAwaitingNormal,
        /// <summary>
        /// Pre-contingency status queries come in query/failure pairs, each failure the query plus
        /// one: EPEC normal 427/428, EPEC SVC 429/430, FSDA normal 431/432, FSDA SVC 433/434, FSDA
        /// EPEC 435/436. The rule holds across all five pairs.
        /// </summary>
        [Description("Consulta de situação atual pré-EPEC")]
        PreEpecNormalConsult,
        [Description("Falha na consulta de situação atual pré-EPEC")]
        PreEpecNormalConsultFail,
        [Description("Consulta de situação atual SVC pré-EPEC")]
        PreEpecSvcConsult,
        [Description("Falha na consulta de situação atual SVC pré-EPEC")]
        PreEpecSvcConsultFail,
        [Description("Consulta de situação atual pré-FSDA")]
        PreFsdaNormalConsult,
        [Description("Falha na consulta de situação atual pré-FSDA")]
        PreFsdaNormalConsultFail,
        [Description("Consulta de situação atual SVC pré-FSDA")]
        PreFsdaSvcConsult,
        [Description("Falha na consulta de situação atual SVC pré-FSDA")]
        PreFsdaSvcConsultFail,
        [Description("Consulta de situação atual EPEC pré-FSDA")]
        PreFsdaEpecConsult,
        [Description("Falha na consulta de situação atual EPEC pré-FSDA")]
        PreFsdaEpecConsultFail,
        [Description("Falha na consulta de processamento do lote")]
        FalhaConsultaProcessamentoLote,
        [Description("Falha no envio do lote")]
        FalhaEnvioLote,
        /// <summary>
        /// Value 439 (automatic contingency) and 440 (contingency set by the ERP).
        /// AutomatizacaoContingenciaNaoRealizada (555) and CONTINGENCY (1214, plain "Contingência")
        /// are further contingency codes.
        /// </summary>
        [Description("Contingência automática")]
        AutomaticContingency,
        [Description("Contingência via ERP")]
        ERPContingency,
        [Description("Consultando status do processamento")]
        ConsultaStatusProcessamento,
        /// <summary>
        /// Value 442. It has the same text as SolicitadoDownloadNFePorChaveViaErp (448), so a
        /// lookup by text cannot tell which of the two was chosen.
        /// </summary>
        [Description("Solicitado download de NF-e por chave de acesso via ERP")]
        SolicitadoDownloadChaveErp,
        [Description("Documento válido")]
        EntryDocumentoValido,
        [Description("Processando registro de passagem de CT-e")]
        ProcessandoRegistroDePassagemCTe,
        [Description("Documento inserido")]
        DocumentoInserido,
        [Description("Falha na consulta da situação atual do documento")]
        FalhaConsultaSituacao,
        [Description("Consultando o status do documento com solicitação via ERP")]
        ConsultandoStatusDocumentoSolicitacaoERP,
        [Description("Solicitado download de NF-e por chave de acesso via ERP")]
        SolicitadoDownloadNFePorChaveViaErp,
        [Description("Processando registro de passagem automático de CT-e")]
        ProcessandoRegistroDePassagemAutomaticoCTe,
        /// <summary>
        /// Origin and SVC members sit side by side in each step: query 450/451 (EPEC query 452),
        /// cancellation request 453/454, cancelled 455/456, cancellation failed 457/458. From the
        /// request onward the origin member is even and the SVC member is the next odd value.
        /// </summary>
        [Description("Consulta situação atual do documento na Sefaz Origem")]
        ConsultaSituacaoAtualSefazOrigem,
        [Description("Consulta situação atual do documento na Sefaz SVC")]
        ConsultaSituacaoAtualSvc,
        [Description("Consulta Situação Atual EPEC")]
        ConsultaSituacaoAtualEPEC,
        [Description("Solicitando cancelamento do documento Origem")]
        SolicitandoCancelamentoDocumentoOrigem,
        [Description("Solicitando cancelamento do documento SVC")]
        SolicitandoCancelamentoDocumentoSvc,
        [Description("Documento cancelado na Sefaz Origem")]
        CanceladoDocumentoSefazOrigem,
        [Description("Documento cancelado na Sefaz SVC")]
        CanceladoDocumentoSefazSvc,
        [Description("Falha ao realizar o cancelamento do documento Origem")]
        FalhaAoCancelarDocumentoOrigem,
        [Description("Falha ao realizar o cancelamento do documento SVC")]
        FalhaAoCancelarDocumentoSvc,
        /// <summary>
        /// Value 459 for a document and 460 for an event taken in by the self-receiving process.
        /// Both texts say the item was received, not processed.
        /// </summary>
        [Description("Documento recebido pelo processo de autorrecebimento")]
        DocumentoAutoRecebimento,
        [Description("Evento recebido pelo processo de autorrecebimento")]
        EventoAutoRecebimento,
        [Description("Enviando Evento Ator Interessado")]
        EnviandoEventoAtorInteressado,
        [Description("Evento NFe Vistoria Suframa inserido no cold")]
        EventoNFeVistoriaSuframaInseridoCold,
        [Description("Evento NFe Internalização Suframa inserido no cold")]
        EventoNFeInternalizacaoSuframaInseridoCold,
        [Description("Evento NFe Comprovante de Entrega inserido no cold")]
        EventoNFeComprovanteEntregaInseridoCold,
        [Description("Evento NFe Cancelamento Comprovante de Entrega inserido no cold")]
        EventoNFeCancelamentoComprovanteEntregaInseridoCold,
        [Description("Comprovante de Entrega sem Imagem ou Hash do Comprovante")]
        EventoNFeComprovanteEntregaConteudoInvalido,
        [Description("Documento de contingência bloqueado")]
        DocumentoDeContingenciaBloqueado,
        [Description("Evento NFe Ator Interessado inserido no cold")]
        EventoNFeAtorInteressadoInseridoCold,
        [Description("Série de documento não configurada para envio automático a contingência EPEC")]
        SerieDocumentoNaoCongituradaEnvioAutomaticoContingenciaEpec,
        /// <summary>
        /// Synchronous and asynchronous pairs: sending 470/471, control 481/482,
        /// EnvioSincrono/EnvioAssincrono 736/737, return XML found 740/741. In each pair
        /// synchronous comes first.
        /// </summary>
        [Description("Enviando documento no WebService síncrono")]
        EnviandoDocumentoWSSincrono,
        [Description("Enviando documento no WebService assíncrono")]
        EnviandoDocumentoWSAssincrono,
        /// <summary>
        /// Value 472. Its text holds a composite format placeholder {0}, so it reads as intended
        /// only after a call such as string.Format supplies one argument. Shown raw, it prints the
        /// braces.
        /// </summary>
        [Description("Realizada a requisição de envio do evento protocolo: {0}")]
        RealizadaRequisicaoEnvioEventoProtocolo,
        /// <summary>
        /// Values 473 and 474. Their texts contain escaped double quotes, so the displayed string
        /// itself includes quote marks around the inner message.
        /// </summary>
        [Description("Falha ao enviar o documento para Web Service síncrono: \"Erro de comunicação com o Web Service\"")]
        FalhaAoEnviarODocParaWSSincronoErroComunicacao,
        [Description("Falha ao enviar o documento para Web Service síncrono: \"CSTAT 999 - Erro não catalogado\"")]
        FalhaAoEnviarODocumentoParaWSSincronoCstat999,
        /// <summary>
        /// Transport service events: 475 and 476 have names beginning with Enviando but texts that
        /// only name the event. They are stored in Cold as 477/478 and processed as 479/480.
        /// </summary>
        [Description("Evento de Confirmação do Serviço de Transporte")]
        EnviandoEventoConfirmacaoServicoDeTransporte,
        [Description("Evento de Alteração do Pagamento do Serviço de Transporte")]
        EnviandoEventoAlteracaoPagamentoServicoDeTransporte,
        [Description("Evento de confirmação do serviço de transporte inserido no Cold")]
        EventoConfirmacaoServicoDeTransporteInseridoCold,
        [Description("Evento de alteração do pagamento do serviço de transporte inserido no Cold")]
        EventoAlteracaoPagamentoServicoDeTransporteInseridoCold,
        [Description("Processando Evento de Confirmação do Serviço de Transporte")]
        ProcessandoEventoConfirmacaoServicoDeTransporte,
        [Description("Processando Evento de Alteração do Pagamento do Serviço de Transporte")]
        ProcessandoEventoAlteracaoPagamentoServicoDeTransporte,
        [Description("Controle documento no WebService síncrono")]
        ControleDocumentoWSSincrono,
        [Description("Controle documento no WebService assíncrono")]
        ControleDocumentoWSAssincrono,
        [Description("Enviando evento de Cancelamento Prestação do Serviço em Desacordo")]
        EnviandoEventoCancelamentoPrestacaoDeServicoEmDesacordo,
        /// <summary>
        /// Values 484, 485, 487 and 488 have exactly the same texts as 498, 499, 500 and 501:
        /// sending the delivery failure, sending its cancellation, and both stored in Cold. The log
        /// text alone cannot tell the two sets apart.
        /// </summary>
        [Description("Enviando evento de Insucesso na Entrega")]
        EnviandoEventoInsucesso,
        [Description("Enviando evento de Cancelamento do Insucesso na Entrega")]
        EnviandoEventoCancelamentoInsucesso,
        [Description("Evento de Cancelamento Prestação do Serviço em Desacordo CTe inserido no Cold")]
        EventoCancelamentoPrestacaoDoServicoEmDesacordoCTeInseridoCold,
        [Description("Evento de insucesso na entrega inserido no Cold")]
        EventoInsucessoInseridoCold,
        [Description("Evento de cancelamento do insucesso na entrega inserido no Cold")]
        EventoCancelamentoInsucessoInseridoCold,
        [Description("Processando retorno Cancelamento de Prestação de Serviço em Desacordo")]
        ProcessandoRetornoDeCancelamentoDePrestacaoDeServicoEmDesacordo,
        [Description("Processando retorno Insucesso")]
        ProcessandoRetornoDeInsucesso,
        [Description("Processando retorno Cancelamento do Insucesso")]
        ProcessandoRetornoDeCancelamentoDeInsucesso,
        /// <summary>
        /// Value 492. The text reports both a corrected processing date and a resend of the event
        /// as one message.
        /// </summary>
        [Description("Corrigida a data de processamento e reenviado o evento")]
        CorrigidaDataDeProcessamentoEReenviadoEvento,
        [Description("Chave de acesso igual a anterior")]
        ChaveDeAcessoIgualaChaveAnterior,
        /// <summary>
        /// Financial reconciliation: sending 494, stored in Cold 495, sending the cancellation 496,
        /// cancellation stored 497, processing 504/505. The English
        /// CancelFinancialConciliationEventSend (1073) and
        /// SEFAZ_SENDING_NFE_EVENT_FINANCIAL_CONCILIATION (1088) repeat the send case.
        /// </summary>
        [Description("Enviando evento de conciliação financeira")]
        EnviandoEventoConciliacaoFinanceira,
        [Description("Evento de conciliação financeira inserido no Cold")]
        EventoConciliacaoFinanceiraInseridoEmCold,
        [Description("Enviando cancelamento do evento de conciliação financeira")]
        EnviandoCancelamentoEventoConciliacaoFinanceira,
        [Description("Cancelamento do evento de conciliação financeira inserido no Cold")]
        CancelamentoEventoConciliacaoFinanceiraInseridoEmCold,
        [Description("Enviando evento de Insucesso na Entrega")]
        EnviandoEventoInsucessoEntrega,
        [Description("Enviando evento de Cancelamento do Insucesso na Entrega")]
        EnviandoEventoCancelamentoInsucessoEntrega,
        [Description("Evento de insucesso na entrega inserido no Cold")]
        EventoInsucessoEntregaInseridoCold,
        [Description("Evento de cancelamento do insucesso na entrega inserido no Cold")]
        EventoCancelamentoInsucessoEntregaInseridoCold,
        [Description("Processando evento de Insucesso na Entrega")]
        ProcessandoEventoInsucessoEntrega,
        [Description("Processando evento de Cancelamento do Insucesso na Entrega")]
        ProcessandoEventoCancInsucessoEntrega,
        [Description("Processando evento de Conciliação Financeira")]
        ProcessandoEventoConcFinanceira,
        [Description("Processando evento de Cancelamento da Conciliação Financeira")]
        ProcessandoEventoCancConcFinanceira,
        /// <summary>
        /// Generic event cancellation: sending 506, stored in Cold 507, processing 508.
        /// SENT_GENERIC_CANCELLATION_EVENT (1091) is a separate English code.
        /// </summary>
        [Description("Enviando evento de Cancelamento de Evento")]
        EnviandoEventoCancelamentoEvento,
        [Description("Evento de Cancelamento de Evento inserido no Cold")]
        EventoCancelamentoEventoInseridoCold,
        [Description("Processando evento de Cancelamento de Evento")]
        ProcessandoEventoCancelamentoEvento,
        /// <summary>
        /// From 509 each event kind takes three consecutive values: sending, stored in Cold,
        /// processing. That gives 509, 512, 515, 518 and 521 for sending. The unused 524–526 is
        /// exactly one such slot, so the pattern of sending at 509 + 3k resumes at 527.
        /// </summary>
        [Description("Enviando evento de Informação de Efetivo Pagamento Integral para Liberar Crédito Presumido do Adquirente")]
        EnviandoEventoEfetivoPagamentoIntegral,
        [Description("Evento de Informação de Efetivo Pagamento Integral para Liberar Crédito Presumido do Adquirente inserido no Cold")]
        EventoEfetivoPagamentoIntegralInseridoCold,
        [Description("Processando evento de Informação de Efetivo Pagamento Integral para Liberar Crédito Presumido do Adquirente")]
        ProcessandoEventoEfetivoPagamentoIntegral,
        [Description("Enviando evento de Importação em ALC/ZFM Não Convertida em Isenção")]
        EnviandoEventoImportacaoALCZFM,
        [Description("Evento de Importação em ALC/ZFM Não Convertida em Isenção inserido no Cold")]
        EventoImportacaoALCZFMInseridoCold,
        [Description("Processando evento de Importação em ALC/ZFM Não Convertida em Isenção")]
        ProcessandoEventoImportacaoALCZFM,
        [Description("Enviando evento de Perecimento, Perda, Roubo ou Furto Durante o Transporte Contratado pelo Fornecedor")]
        EnviandoEventoPerdaRouboFornecedor,
        [Description("Evento de Perecimento, Perda, Roubo ou Furto Durante o Transporte Contratado pelo Fornecedor inserido no Cold")]
        EventoPerdaRouboFornecedorInseridoCold,
        [Description("Processando evento de Perecimento, Perda, Roubo ou Furto Durante o Transporte Contratado pelo Fornecedor")]
        ProcessandoEventoPerdaRouboFornecedor,
        [Description("Enviando evento de Fornecimento Não Realizado com Pagamento Antecipado")]
        EnviandoEventoNaoFornecimentoPagamentoAntecipado,
        [Description("Evento de Fornecimento Não Realizado com Pagamento Antecipado inserido no Cold")]
        EventoNaoFornecimentoPagamentoAntecipadoInseridoCold,
        [Description("Processando evento de Fornecimento Não Realizado com Pagamento Antecipado")]
        ProcessandoEventoNaoFornecimentoPagamentoAntecipado,
        [Description("Enviando evento de Solicitação de Apropriação de Crédito Presumido")]
        EnviandoEventoApropriacaoCredPres,
        [Description("Evento de Solicitação de Apropriação de Crédito Presumido inserido no Cold")]
        EventoApropriacaoCredPresInseridoCold,
        [Description("Processando evento de Solicitação de Apropriação de Crédito Presumido")]
        ProcessandoEventoApropriacaoCredPres,
        /// <summary>
        /// Value 527 is written out, and so is each value after it. Adding a member from here on
        /// renumbers nothing, but a copied number creates two names for one value without any
        /// warning. Sending members continue at steps of three through 545.
        /// </summary>
        [Description("Enviando evento de Perecimento, Perda, Roubo ou Furto Durante o Transporte Contratado pelo Adquirente")]
        EnviandoEventoPerdaRouboAdquirente=527,
        [Description("Evento de Perecimento, Perda, Roubo ou Furto Durante o Transporte Contratado pelo Adquirente inserido no Cold")]
        EventoPerdaRouboAdquirenteInseridoCold=528,
        [Description("Processando evento de Perecimento, Perda, Roubo ou Furto Durante o Transporte Contratado pelo Adquirente")]
        ProcessandoEventoPerdaRouboAdquirente=529,
        [Description("Enviando evento de Aceite de Débito na Apuração por Emissão de Nota de Crédito")]
        EnviandoEventoAceiteDebitoNotaCredito=530,
        [Description("Evento de Aceite de Débito na Apuração por Emissão de Nota de Crédito inserido no Cold")]
        EventoAceiteDebitoNotaCreditoInseridoCold = 531,
        [Description("Processando evento de Aceite de Débito na Apuração por Emissão de Nota de Crédito")]
        ProcessandoEventoAceiteDebitoNotaCredito=532,
        [Description("Enviando evento de Imobilização de Item")]
        EnviandoEventoImobilizacaoItem=533,
        [Description("Evento de Imobilização de Item inserido no Cold")]
        EventoImobilizacaoItemInseridoCold = 534,
        [Description("Processando evento de Imobilização de Item")]
        ProcessandoEventoImobilizacaoItem=535,
        [Description("Enviando evento de Solicitação de Apropriação de Crédito de Combustível")]
        EnviandoEventoApropriacaoCreditoCombustivel=536,
        [Description("Evento de Solicitação de Apropriação de Crédito de Combustível inserido no Cold")]
        EventoApropriacaoCreditoCombustivelInseridoCold = 537,
        [Description("Processando evento de Solicitação de Apropriação de Crédito de Combustível")]
        ProcessandoEventoApropriacaoCreditoCombustivel=538,
        [Description("Enviando evento de Solicitação de Apropriação de Crédito para Bens e Serviços que Dependem de Atividade do Adquirente")]
        EnviandoEventoApropriacaoCreditoAdquirente=539,
        [Description("Evento de Solicitação de Apropriação de Crédito para Bens e Serviços que Dependem de Atividade do Adquirente inserido no Cold")]
        EventoApropriacaoCreditoAdquirenteInseridoCold = 540,
        [Description("Processando evento de Solicitação de Apropriação de Crédito para Bens e Serviços que Dependem de Atividade do Adquirente")]
        ProcessandoEventoApropriacaoCreditoAdquirente=541,
        [Description("Enviando evento de Manifestação sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão")]
        EnviandoEventoManifestacaoTransferenciaCreditoIBS=542,
        [Description("Evento de Manifestação sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão inserido no Cold")]
        EventoManifestacaoTransferenciaCreditoIBSInseridoCold=543,
        [Description("Processando evento de Manifestação sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão")]
        ProcessandoEventoManifestacaoTransferenciaCreditoIBS=544,
        [Description("Enviando evento de Manifestação sobre Pedido de Transferência de Crédito CBS em Operações de Sucessão")]
        EnviandoEventoManifestacaoTransferenciaCreditoCBS=545,
        [Description("Evento de Manifestação sobre Pedido de Transferência de Crédito CBS em Operações de Sucessão inserido no Cold")]
        EventoManifestacaoTransferenciaCreditoCBSInseridoCold=546,
        [Description("Processando evento de Manifestação sobre Pedido de Transferência de Crédito CBS em Operações de Sucessão")]
        ProcessandoEventoManifestacaoTransferenciaCreditoCBS=547,
        /// <summary>
        /// The tax authority's answers on credit transfer (IBS 548/549, CBS 550/551) have only a
        /// Cold member and a processing member. There is no sending member, so the three-value
        /// pattern breaks here.
        /// </summary>
        [Description("Evento de Manifestação do Fisco sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão inserido no Cold")]
        EventoManifestacaoFiscoTransferenciaCreditoIBSInseridoCold=548,
        [Description("Processando evento de Manifestação do Fisco sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão")]
        ProcessandoEventoManifestacaoFiscoTransferenciaCreditoIBS=549,
        [Description("Evento de Manifestação do Fisco sobre Pedido de Transferência de Crédito de CBS em Operações de Sucessão inserido no Cold")]
        EventoManifestacaoFiscoTransferenciaCreditoCBSInseridoCold=550,
        [Description("Processando evento de Manifestação do Fisco sobre Pedido de Transferência de Crédito de CBS em Operações de Sucessão")]
        ProcessandoEventoManifestacaoFiscoTransferenciaCreditoCBS=551,
        /// <summary>
        /// Value 552 (per-key DF-e request limit reached). DFeConsultLimitReached (958) reports a
        /// close limit with English text.
        /// </summary>
        [Description("Limite atingido de pedido de DFe por chave")]
        LimiteAtingidoDFeChave=552,
        /// <summary>
        /// Delivery date update has sending 553 and Cold 554 but no processing member, and
        /// AutomatizacaoContingenciaNaoRealizada takes 555.
        /// NFE_UPDATE_ESTIMATED_DELIVERY_DATE_SENDING_EVENT (1118) repeats the sending case.
        /// </summary>
        [Description("Enviando evento de Atualização da Data de Previsão de Entrega")]
        EnviandoEventoAtualizacaoDataPrevisaoEntrega=553,
        [Description("Evento de Atualização da Data de Previsão de Entrega inserido no Cold")]
        EventoAtualizacaoDataPrevisaoEntregaInseridoCold=554,
        [Description("Não foi possível realizar a contingência automática devido à ausência de nova chave nos dados adicionais")]
        AutomatizacaoContingenciaNaoRealizada=555,
        /// <summary>
        /// Payment linking 556–558 and its cancellation 559–561 keep the sending, Cold, processing
        /// order. EVENTO_DESVINCULAR_PAG_INTEGRACAO (792) is a separate unlinking code.
        /// </summary>
        [Description("Enviando evento de Vinculação do Pagamento")]
        EnviandoEventoVinculacaoPagamento=556,
        [Description("Evento de Vinculação do Pagamento inserido no Cold")]
        EventoVinculacaoPagamentoInseridoCold = 557,
        [Description("Processando evento de Vinculação do Pagamento")]
        ProcessandoEventoVinculacaoPagamento = 558,
        [Description("Enviando evento de Cancelamento da Vinculação do Pagamento")]
        EnviandoEventoCancelamentoVinculacaoPagamento=559,
        [Description("Evento de Cancelamento da Vinculação do Pagamento inserido no Cold")]
        EventoCancelamentoVinculacaoPagamentoInseridoCold = 560,
        [Description("Processando evento de Cancelamento da Vinculação do Pagamento")]
        ProcessandoEventoCancelamentoVinculacaoPagamento = 561,
        /// <summary>
        /// Value 562, printed in OFFLINE contingency. Like SVC (222 printed, 223 sent), printed
        /// comes first here. FSDA runs the other way round, 16 sent before 178 printed.
        /// </summary>
        [Description("Documento impresso em contingência OFFLINE")]
        DocumentoImpressoContingenciaOFFLINE = 562,
        /// <summary>
        /// Value 563, followed only by Failed (564). Code that sizes arrays or checks ranges on the numeric
        /// value must allow for the unused gaps at 261 and 524 to 526.
        /// </summary>
        [Description("Doc. enviado para impressão em contingência OFFLINE")]
        DocumentoEnviadoImpressaoContingenciaOFFLINE = 563,
        /// <summary>
        /// The entry consult's request to DocSearch failed (EntryProcessor logs it and goes on without DocSearch).
        /// </summary>
        [Description("Falha")]
        Failed = 564,
        // Names the service layer logs under; the stored numbers of these messages are not known from the code (Msg0565 and JALVATEC_695 take the number their names carry).
        [Description("Msg0565")]
        Msg0565 = 565,
        /// <summary>
        /// From here the texts mostly restate the identifier with underscores or case breaks turned
        /// into spaces (EVENTO_RECEBIDO gives "EVENTO RECEBIDO"). These texts add little to
        /// ToString. Misspellings in a name (DocSearchUnavailalble) carry into the displayed text.
        /// </summary>
        [Description("EVENTO RECEBIDO")]
        EVENTO_RECEBIDO = 566,
        [Description("Entrada Autorizada")]
        EntradaAutorizada = 567,
        [Description("N099")]
        N099 = 568,
        [Description("Doc Search Unavailalble")]
        DocSearchUnavailalble = 569,
        [Description("Event Already Completed")]
        EventAlreadyCompleted = 570,
        [Description("Business Message19")]
        BusinessMessage19 = 571,
        [Description("TORRELIO Floating Document Abort")]
        TORRELIOFloatingDocumentAbort = 572,
        [Description("Not Send")]
        NotSend = 573,
        [Description("Envio Protocolo By ID Doc")]
        EnvioProtocoloByIDDoc = 574,
        [Description("Process Failed")]
        ProcessFailed = 575,
        [Description("Document Already Sent")]
        DocumentAlreadySent = 576,
        [Description("Document Received Again In The System")]
        DocumentReceivedAgainInTheSystem = 577,
        [Description("Opportunity Send Event Duplicated EDocs")]
        OpportunitySendEventDuplicatedEDocs = 578,
        [Description("E Forms Event Servico004 2")]
        eFormsEventServico004_2 = 579,
        [Description("Event Not Processed")]
        EventNotProcessed = 580,
        [Description("Event Reset Status")]
        Event_Reset_Status = 581,
        [Description("Processing Duplicated Event")]
        ProcessingDuplicatedEvent = 582,
        [Description("FSDA Print Blocked")]
        FSDAPrintBlocked = 583,
        /// <summary>
        /// Values 584 and 608 have names that differ only by the SeAtivo suffix and both contain
        /// accented letters. A prefix search on names matches both, and an ASCII spelling matches
        /// neither.
        /// </summary>
        [Description("Interrupção Temporaria WS Cons Cad Se Ativo")]
        InterrupçãoTemporariaWSConsCadSeAtivo = 584,
        /// <summary>
        /// Cold English codes do not pair at a fixed distance: COLD_ANULADA_ERROR 610 and
        /// COLD_ANULADA 754 are 144 apart, as are COLD_SUBSTITUIDO_ERROR 611 and COLD_SUBSTITUIDO
        /// 755. COLD_UPDATE_RELATED is 604 and its error 612, only 8 apart. ColdValidationError
        /// 585, ColdError 586 and ColdOk 609 stand alone.
        /// </summary>
        [Description("Cold Validation Error")]
        ColdValidationError = 585,
        [Description("Cold Error")]
        ColdError = 586,
        [Description("Transfer Document Dont Integrate ERP")]
        TransferDocumentDontIntegrateERP = 587,
        [Description("Transfer Document Cant Be Integrated")]
        TransferDocumentCantBeIntegrated = 588,
        [Description("Document FSDA Print Blocked")]
        DocumentFSDAPrintBlocked = 589,
        /// <summary>
        /// Value 590. An invalid e-mail is also EnvioB2BEmailInvalidoErro (60), which names the B2B
        /// send. This one carries only the English phrase.
        /// </summary>
        [Description("Invalid Email")]
        InvalidEmail = 590,
        [Description("Has Sent")]
        HasSent = 591,
        [Description("Document Received Is Duplicated Third Parties")]
        DocumentReceivedIsDuplicatedThirdParties = 592,
        [Description("MSG FALHA NA COMUNICACAO COM O DOCSEARCH")]
        MSG_FALHA_NA_COMUNICACAO_COM_O_DOCSEARCH = 593,
        [Description("Import Is Not Allowed")]
        ImportIsNotAllowed = 594,
        [Description("ERP Error Inserting Document")]
        ERPErrorInsertingDocument = 595,
        [Description("ERRO INTERNO")]
        ERRO_INTERNO = 596,
        /// <summary>
        /// The CHECK_FILE_CONTENT_ERROR family is 597, 666, 667 and 987–994. Its specific cases
        /// overlap earlier Portuguese members: an invalid emission-process identifier is 88 and
        /// 597, an unregistered modal form 129 and 666, and an invalid NFe key 83 and 994.
        /// </summary>
        [Description("CHECK FILE CONTENT ERROR INVALID PROCEMI")]
        CHECK_FILE_CONTENT_ERROR_INVALID_PROCEMI = 597,
        [Description("New Document Log OK")]
        NewDocumentLogOK = 598,
        [Description("CTE165 001 Authorized")]
        CTE165_001_Authorized = 599,
        /// <summary>
        /// IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE has variants at 600, 674, 1026–1028,
        /// 1030–1032, 1035 and 1038. A name prefix test picks them up but misses
        /// IMPOSSIBLE_TO_INSERT_DATA_FROM_ABORTED_PROCESS (1036) and
        /// IMPOSSIBLE_WRITE_BOL_DATA_TO_BASE (1033).
        /// </summary>
        [Description("IMPOSSIBLE TO INSERT DATA IN INTEGRATION BASE TABLE")]
        IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE = 600,
        [Description("Lot Event Not Found")]
        LotEventNotFound = 601,
        [Description("Xml Not Exist")]
        XmlNotExist = 602,
        /// <summary>
        /// An item missing from a batch return is reported by 193 (document), 212 (event), 603,
        /// 707, 851, 1080, 1104, 1108 and 1117. The texts differ, so grouping these needs the
        /// values.
        /// </summary>
        [Description("In Lot Result Not Present")]
        in_LotResultNotPresent = 603,
        [Description("COLD UPDATE RELATED")]
        COLD_UPDATE_RELATED = 604,
        [Description("ERRO AO RECEBER RETORNO DA SEFAZ")]
        ERRO_AO_RECEBER_RETORNO_DA_SEFAZ = 605,
        [Description("PROCESSO NAO FOI LOCALIZADO NO BANCO DE DADOS")]
        PROCESSO_NAO_FOI_LOCALIZADO_NO_BANCO_DE_DADOS = 606,
        [Description("INVALID DOCUMENT XML SCHEMA")]
        INVALID_DOCUMENT_XML_SCHEMA = 607,
        [Description("Interrupção Temporaria WS Cons Cad")]
        InterrupçãoTemporariaWSConsCad = 608,
        [Description("Cold Ok")]
        ColdOk = 609,
        [Description("COLD ANULADA ERROR")]
        COLD_ANULADA_ERROR = 610,
        [Description("COLD SUBSTITUIDO ERROR")]
        COLD_SUBSTITUIDO_ERROR = 611,
        [Description("COLD UPDATE RELATED ERROR")]
        COLD_UPDATE_RELATED_ERROR = 612,
        /// <summary>
        /// Value 613. PROCESSING_FINISH (870) and ProcessingEnded have different texts and numbers
        /// for the end of processing.
        /// </summary>
        [Description("Processing Ended")]
        ProcessingEnded = 613,
        /// <summary>
        /// The EVENTO_..._INTEGRACAO members run 614–630, and EVENTO_DESVINCULAR_PAG_INTEGRACAO and
        /// EVENTO_DESVINCULAR_FATURA_INTEGRACAO follow far later at 792/793. The family is not one
        /// contiguous range.
        /// </summary>
        [Description("EVENTO ADD DESVINCULAR INTEGRACAO")]
        EVENTO_ADD_DESVINCULAR_INTEGRACAO = 614,
        [Description("EVENTO ADD INTEGRACAO CANCELAMENTO")]
        EVENTO_ADD_INTEGRACAO_CANCELAMENTO = 615,
        [Description("EVENTO VINCULAR FATURA INTEGRACAO")]
        EVENTO_VINCULAR_FATURA_INTEGRACAO = 616,
        [Description("EVENTO VINCULAR DUPLICATA INTEGRACAO")]
        EVENTO_VINCULAR_DUPLICATA_INTEGRACAO = 617,
        [Description("EVENTO CEAE ADD INTEGRACAO")]
        EVENTO_CEAE_ADD_INTEGRACAO = 618,
        [Description("EVENTO CCEAE ADD INTEGRACAO")]
        EVENTO_CCEAE_ADD_INTEGRACAO = 619,
        [Description("EVENTO EPPII GANHO ALIQ ADERENTE INTEGRACAO")]
        EVENTO_EPPII_GANHO_ALIQ_ADERENTE_INTEGRACAO = 620,
        [Description("EVENTO IMPORTACAO NAO EFETIVADO EM ISENCAO INTEGRACAO")]
        EVENTO_IMPORTACAO_NAO_EFETIVADO_EM_ISENCAO_INTEGRACAO = 621,
        [Description("EVENTO PERECIMENTO PERDA ROUBO FURTO TRANSP PAG FORN INTEGRACAO")]
        EVENTO_PERECIMENTO_PERDA_ROUBO_FURTO_TRANSP_PAG_FORN_INTEGRACAO = 622,
        [Description("EVENTO FNR PAGAMENTO ANTECIPADO INTEGRACAO")]
        EVENTO_FNR_PAGAMENTO_ANTECIPADO_INTEGRACAO = 623,
        [Description("EVENTO CE ADD INTEGRACAO")]
        EVENTO_CE_ADD_INTEGRACAO = 624,
        [Description("EVENTO MSPTCI INTEGRACAO")]
        EVENTO_MSPTCI_INTEGRACAO = 625,
        [Description("EVENTO MSPTCC INTEGRACAO")]
        EVENTO_MSPTCC_INTEGRACAO = 626,
        [Description("EVENTO MFSPTCI INTEGRACAO")]
        EVENTO_MFSPTCI_INTEGRACAO = 627,
        [Description("EVENTO MFSPTCC INTEGRACAO")]
        EVENTO_MFSPTCC_INTEGRACAO = 628,
        [Description("EVENTO SAPC INTEGRACAO")]
        EVENTO_SAPC_INTEGRACAO = 629,
        [Description("EVENTO Vd P INTEGRACAO")]
        EVENTO_VdP_INTEGRACAO = 630,
        /// <summary>
        /// Value 631. Blocking also appears as DocumentoDeContingenciaBloqueado (467),
        /// DocumentBlocked (843) and MDFeEventBlocked (1049), with different texts.
        /// </summary>
        [Description("Blocked Document In Process")]
        BlockedDocumentInProcess = 631,
        [Description("Reprocessing Document")]
        ReprocessingDocument = 632,
        [Description("Print Confirmation")]
        PrintConfirmation = 633,
        [Description("Print Error")]
        PrintError = 634,
        /// <summary>
        /// Values 635 and 636. Their texts are the bare codes, so a reader of the log sees no
        /// explanation. The digits in the names do not match the values.
        /// </summary>
        [Description("N139")]
        N139 = 635,
        [Description("N140")]
        N140 = 636,
        [Description("ERROR IN SCHEMA XML")]
        ERROR_IN_SCHEMA_XML = 637,
        [Description("INVALID SERVER RETURN")]
        INVALID_SERVER_RETURN = 638,
        [Description("IE Sincronizacao Descricao")]
        IESincronizacaoDescricao = 639,
        [Description("OPERATION NOT AUTHORIZED")]
        OPERATION_NOT_AUTHORIZED = 640,
        [Description("OC ERROR")]
        OC_ERROR = 641,
        [Description("Epec Rejection Connection NFe National Environment")]
        EpecRejectionConnectionNFeNationalEnvironment = 642,
        [Description("Re Integration Of Authorized Note")]
        ReIntegrationOfAuthorizedNote = 643,
        [Description("Xml Schema Validate")]
        xmlSchemaValidate = 644,
        [Description("XML Document With Errors On Schema")]
        XMLDocumentWithErrorsOnSchema = 645,
        [Description("M INCONSISTENTDOCUMENT DETAIL")]
        M_INCONSISTENTDOCUMENT_DETAIL = 646,
        /// <summary>
        /// Value 647. Print server connection problems are also ErroComunicacaoServidorForms (65),
        /// ServidorFormsIndisponivel (133), FormsNotAvailable (845), NoConnectionServerForms (846)
        /// and FormsServerUnavailable (965).
        /// </summary>
        [Description("MESSAGE ERROR CONNECT SERVER FORMS")]
        MESSAGE_ERROR_CONNECT_SERVER_FORMS = 647,
        /// <summary>
        /// Low-memory states are 648 (attempt), 901 (while searching the return) and 903 (while
        /// sending). They are not adjacent.
        /// </summary>
        [Description("Low Memory Attempt")]
        LowMemoryAttempt = 648,
        [Description("Sending")]
        Sending = 649,
        /// <summary>
        /// Values 650–652 form the query to the tax authority: query 650, server off 651, error
        /// 652. They are the one run in this part where the three outcomes sit together.
        /// </summary>
        [Description("CONSULTANDO FISCO")]
        CONSULTANDO_FISCO = 650,
        [Description("CONSULTANDO FISCO SERVIDOR OFF")]
        CONSULTANDO_FISCO_SERVIDOR_OFF = 651,
        [Description("CONSULTANDO FISCO ERRO")]
        CONSULTANDO_FISCO_ERRO = 652,
        [Description("Auditor NFe Validation Result With Issues")]
        AuditorNFeValidationResultWithIssues = 653,
        [Description("Not Forward")]
        NotForward = 654,
        [Description("Event Notification Not Sent")]
        EventNotificationNotSent = 655,
        [Description("Missing Certificate")]
        MissingCertificate = 656,
        [Description("MDFe Web Service Report Error")]
        MDFeWebServiceReportError = 657,
        [Description("NFe Schema Error")]
        NFeSchemaError = 658,
        [Description("Entry Document Colded With Success")]
        EntryDocumentColdedWithSuccess = 659,
        [Description("Forms Config Server Sent")]
        FormsConfigServerSent = 660,
        [Description("Document Set On Hold")]
        DocumentSetOnHold = 661,
        /// <summary>
        /// "Already" states: EventAlreadyCompleted 570, PendingEventAlreadyReceived 662,
        /// EventAlreadyReceived 663, EventAlreadyProcessed 664, MDFeCanceledEventAlreadyReceived
        /// 676, EventAlreadySent 681. Each stage has its own value.
        /// </summary>
        [Description("Pending Event Already Received")]
        PendingEventAlreadyReceived = 662,
        [Description("Event Already Received")]
        EventAlreadyReceived = 663,
        [Description("Event Already Processed")]
        EventAlreadyProcessed = 664,
        [Description("Request Import Event")]
        RequestImportEvent = 665,
        [Description("CHECK FILE CONTENT ERROR MODAL FORM NOT CADASTRED")]
        CHECK_FILE_CONTENT_ERROR_MODAL_FORM_NOT_CADASTRED = 666,
        [Description("CHECK FILE CONTENT ERROR INVALID MDFE EVENT ID")]
        CHECK_FILE_CONTENT_ERROR_INVALID_MDFE_EVENT_ID = 667,
        [Description("Transfer Document Dont Insert In Cold")]
        TransferDocumentDontInsertInCold = 668,
        [Description("New Document Cancel Log OK")]
        NewDocumentCancelLogOK = 669,
        [Description("CTEAUTHCENTRALIZED167 001 Authorized Canceled")]
        CTEAUTHCENTRALIZED167_001_AuthorizedCanceled = 670,
        [Description("Cancelled")]
        Cancelled = 671,
        /// <summary>
        /// The digits in these names are not the values: EFOR0099 is 672 and EFOR0182 is 673. The
        /// run at 1013–1025 holds the others in an order unrelated to their digits.
        /// </summary>
        [Description("EFOR0099")]
        EFOR0099 = 672,
        [Description("EFOR0182")]
        EFOR0182 = 673,
        [Description("IMPOSSIBLE TO INSERT DATA IN INTEGRATION BASE TABLE CANC")]
        IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE_CANC = 674,
        [Description("Attachment MDF Authorization")]
        AttachmentMDFAuthorization = 675,
        [Description("MDFe Canceled Event Already Received")]
        MDFeCanceledEventAlreadyReceived = 676,
        [Description("MDFE CLOSURE EVENT REJECTED DUPLICATED")]
        MDFE_CLOSURE_EVENT_REJECTED_DUPLICATED = 677,
        [Description("EVENTO NAO RETORNADO")]
        EVENTO_NAO_RETORNADO = 678,
        [Description("MDFe Event Resent")]
        MDFeEventResent = 679,
        [Description("MDFe Event Not Sent")]
        MDFeEventNotSent = 680,
        [Description("Event Already Sent")]
        EventAlreadySent = 681,
        [Description("MDFe Event Processor Treat Duplicity")]
        MDFeEventProcessorTreatDuplicity = 682,
        [Description("Event Job Return Error")]
        Event_JobReturnError = 683,
        [Description("NFe Event SEFAZ Created From ERP M00179")]
        NFeEventSEFAZCreatedFromERP_M00179 = 684,
        [Description("Keep Print")]
        KeepPrint = 685,
        [Description("Event NFe Lot Reject")]
        EventNFeLotReject = 686,
        /// <summary>
        /// NCE codes are 687, 693, 1064, 1082, 1083 and 1084. Their name digits (203, 212, 204,
        /// 304, 210, 256) neither follow nor match their values.
        /// </summary>
        [Description("NCE203")]
        NCE203 = 687,
        [Description("Event Not Returned")]
        EventNotReturned = 688,
        [Description("PED CANC RESENT")]
        PED_CANC_RESENT = 689,
        [Description("Already Received Using Other UF")]
        AlreadyReceivedUsingOtherUF = 690,
        [Description("E Forms Retorno Lote Canc Insucesso Vazio")]
        eFormsRetornoLoteCancInsucessoVazio = 691,
        [Description("Event Ret Was Not Found In Sefaz")]
        EventRetWasNotFoundInSefaz = 692,
        [Description("NCE212")]
        NCE212 = 693,
        [Description("Permmision Denied To Send Document")]
        PermmisionDeniedToSendDocument = 694,
        /// <summary>
        /// The explicit run skips 695 here and fills it a few members later, after 699.
        /// Enum.GetValues lists JALVATEC_695 before SERV_CHAVENAORETORNO although the source lists
        /// it after SEFAZ_EVENT_RESENT_BY_ERP. ToString(695) still finds it, since no other member
        /// has that value.
        /// </summary>
        [Description("SERV CHAVENAORETORNO")]
        SERV_CHAVENAORETORNO = 696,
        [Description("Business Rule03")]
        BusinessRule03 = 697,
        [Description("SEFAZ EVENT RESENT BY ERP")]
        SEFAZ_EVENT_RESENT_BY_ERP = 698,
        [Description("Sending NFe Result Event event Id Attribute NULL")]
        Sending_NFe_Result_Event_eventIdAttribute_NULL = 699,
        [Description("JALVATEC 695")]
        JALVATEC_695 = 695,
        [Description("Event Not Permitted")]
        Event_Not_Permitted = 700,
        [Description("NFE SEFAZ NOT RETURNED EVENT")]
        NFE_SEFAZ_NOT_RETURNED_EVENT = 701,
        [Description("RESENT DOCUMENT")]
        RESENT_DOCUMENT = 702,
        [Description("Out Event Received Success")]
        out_EventReceivedSuccess = 703,
        [Description("Event Not Permitted By Sefaz")]
        EventNotPermittedBySefaz = 704,
        [Description("Aut Dfe")]
        AutDfe = 705,
        [Description("Evento Ja Cadastrado")]
        EventoJaCadastrado = 706,
        [Description("Event Not Returned In Lot")]
        EventNotReturnedInLot = 707,
        [Description("Events In Queue")]
        EventsInQueue = 708,
        [Description("RESENT EVENT SEND")]
        RESENT_EVENT_SEND = 709,
        /// <summary>
        /// Values 710 and 711 carry only the bare outcome. Specific authorization messages exist
        /// elsewhere: EntryXmlStatusAuthorized 810, EntryCTeAuthorized 819, DocumentWasAuthorized
        /// 834. Choosing between them depends on context, not on value.
        /// </summary>
        [Description("Authorized")]
        Authorized = 710,
        [Description("Denied")]
        Denied = 711,
        [Description("Layout No Registered")]
        LayoutNoRegistered = 712,
        [Description("Document Into Cold")]
        DocumentIntoCold = 713,
        [Description("CANCELED DOCUMENT ARCHIVED")]
        CANCELED_DOCUMENT_ARCHIVED = 714,
        [Description("Document Colded")]
        DocumentColded = 715,
        /// <summary>
        /// Value 716 (putting the document in the send queue). Queueing is also reported by
        /// DocumentoEnfileiradoNaFilaDeEnvio (194), EventsInQueue (708) and EventNFeQueue (1063).
        /// </summary>
        [Description("COLOCANDO DOCUMENTO NA FILA DE ENVIO")]
        COLOCANDO_DOCUMENTO_NA_FILA_DE_ENVIO = 716,
        [Description("ERRO AO ENVIAR DOCUMENTO PARA SEFAZ")]
        ERRO_AO_ENVIAR_DOCUMENTO_PARA_SEFAZ = 717,
        [Description("TEMPO LIMITE DE CONSULTA EXCEDIDO")]
        TEMPO_LIMITE_DE_CONSULTA_EXCEDIDO = 718,
        [Description("CONSULTANDO DOCUMENTO EM SEFAZ APOS DENEGACAO")]
        CONSULTANDO_DOCUMENTO_EM_SEFAZ_APOS_DENEGACAO = 719,
        [Description("ERRO CONSULTAR DOCUMENTO DUP CENTRAL")]
        ERRO_CONSULTAR_DOCUMENTO_DUP_CENTRAL = 720,
        [Description("NAO FOI POSSIVEL VERIFICAR SE O PROCESSO EH AUTORIZADO")]
        NAO_FOI_POSSIVEL_VERIFICAR_SE_O_PROCESSO_EH_AUTORIZADO = 721,
        [Description("DOCUMENTO COM IMPRESSAO BLOQUEADA PELO ERP")]
        DOCUMENTO_COM_IMPRESSAO_BLOQUEADA_PELO_ERP = 722,
        [Description("ENVIANDO DOCUMENTO PARA SEFAZ")]
        ENVIANDO_DOCUMENTO_PARA_SEFAZ = 723,
        [Description("ENVIANDO DOCUMENTO PARA UNIDADE DE ANALISE")]
        ENVIANDO_DOCUMENTO_PARA_UNIDADE_DE_ANALISE = 724,
        [Description("MDFE CENTRAL AMBIENT START PROCESSING")]
        MDFE_CENTRAL_AMBIENT_START_PROCESSING = 725,
        [Description("EVENT WAITING")]
        EVENT_WAITING = 726,
        [Description("MDFE START PROCESSING")]
        MDFE_START_PROCESSING = 727,
        [Description("EVENT IS WAITING IN FILTER")]
        EVENT_IS_WAITING_IN_FILTER = 728,
        [Description("WAITING FINISH EVENT ON PROCESSING")]
        WAITING_FINISH_EVENT_ON_PROCESSING = 729,
        [Description("Consulta Divergente Retornada")]
        ConsultaDivergenteRetornada = 730,
        /// <summary>
        /// Values 731 and 732 both report a closed connection on the protocol query. The first is
        /// the synchronous-active case. Their names contain "Conexão" with accents.
        /// </summary>
        [Description("Consulta Protocolo Sincrono Ativo Retornou Conexão Fechada")]
        ConsultaProtocoloSincronoAtivoRetornouConexãoFechada = 731,
        [Description("Consulta Protocolo Retornou Conexão Fechada")]
        ConsultaProtocoloRetornouConexãoFechada = 732,
        [Description("Print Blocked By ERP")]
        PrintBlockedByERP = 733,
        [Description("Tentativas Pendencia EPEC Esgotadas")]
        TentativasPendenciaEPECEsgotadas = 734,
        [Description("Iniciando Envio Lote")]
        IniciandoEnvioLote = 735,
        [Description("Envio Sincrono")]
        EnvioSincrono = 736,
        [Description("Envio Assincrono")]
        EnvioAssincrono = 737,
        [Description("Pendencias")]
        Pendencias = 738,
        [Description("Certificado Nao Encontrado")]
        CertificadoNaoEncontrado = 739,
        [Description("Encontrado XML Retorno Recebido")]
        EncontradoXMLRetornoRecebido = 740,
        [Description("Encontrado XML Retorno Recebido Assincrono")]
        EncontradoXMLRetornoRecebidoAssincrono = 741,
        [Description("Falha Schema")]
        FalhaSchema = 742,
        [Description("Documento Denegado Sem Protocolo")]
        DocumentoDenegadoSemProtocolo = 743,
        /// <summary>
        /// BE codes run 744–748 with BE045 after BE114, so sorting by value does not sort by the
        /// digits in the name.
        /// </summary>
        [Description("BE044")]
        BE044 = 744,
        [Description("BE049")]
        BE049 = 745,
        [Description("BE071")]
        BE071 = 746,
        [Description("BE114")]
        BE114 = 747,
        [Description("BE045")]
        BE045 = 748,
        /// <summary>
        /// Cancellation Cold insertions: validation error 749, successful insert 750, error in the
        /// recovery processor 751. This is the English parallel to 95 and 111.
        /// </summary>
        [Description("Validation Error Cancellation Cold Insertions")]
        ValidationErrorCancellationColdInsertions = 749,
        [Description("Insert Successful Cancellation Cold Insertions")]
        InsertSuccessfulCancellationColdInsertions = 750,
        [Description("Error Insert Cancellation In Cold Recovery Processor")]
        ErrorInsertCancellationInColdRecoveryProcessor = 751,
        [Description("Send Cold Ok")]
        SendColdOk = 752,
        [Description("Cold Layout Error")]
        ColdLayoutError = 753,
        [Description("COLD ANULADA")]
        COLD_ANULADA = 754,
        [Description("COLD SUBSTITUIDO")]
        COLD_SUBSTITUIDO = 755,
        /// <summary>
        /// PrintAuthorize puts success first (756) and error second (757). OpenChannel reverses it
        /// (759 error, 760 success), so "error = success + 1" holds for one pair and not the other.
        /// </summary>
        [Description("Print Authorize Successful")]
        PrintAuthorizeSuccessful = 756,
        [Description("Print Authorize Error")]
        PrintAuthorizeError = 757,
        [Description("Recovery Process Dest Error")]
        RecoveryProcessDestError = 758,
        [Description("Open Channel Error")]
        OpenChannelError = 759,
        [Description("Open Channel Successful")]
        OpenChannelSuccessful = 760,
        [Description("ERP EVENT WITH ERROR")]
        ERP_EVENT_WITH_ERROR = 761,
        [Description("EVENT BEING INTEGRATED")]
        EVENT_BEING_INTEGRATED = 762,
        [Description("Mdfe Entry Fetchdata")]
        mdfeEntryFetchdata = 763,
        [Description("Busy Web Service")]
        BusyWebService = 764,
        [Description("Events Not Found In Sefaz")]
        EventsNotFoundInSefaz = 765,
        [Description("Events Not Authorized")]
        EventsNotAuthorized = 766,
        /// <summary>
        /// Authorized-event messages run 767–780 with mixed name casing (eventoImportado,
        /// EventoCTeDesacordoAutorizado). Enum.Parse without ignoreCase must match the exact case
        /// of each.
        /// </summary>
        [Description("Evento Importado")]
        eventoImportado = 767,
        [Description("Evento CTe Desacordo Autorizado")]
        EventoCTeDesacordoAutorizado = 768,
        [Description("Evento CTe Cancelado Autorizado")]
        EventoCTeCanceladoAutorizado = 769,
        [Description("Evento Registro Multimodal Autorizado")]
        eventoRegistroMultimodalAutorizado = 770,
        [Description("Evento Entrega Autorizado")]
        eventoEntregaAutorizado = 771,
        [Description("Evento Nota Tecnica Autorizado")]
        eventoNotaTecnicaAutorizado = 772,
        [Description("Evento GVT Autorizado")]
        eventoGVTAutorizado = 773,
        [Description("Evento MDFe Autorizado")]
        eventoMDFeAutorizado = 774,
        [Description("Evento Carta Correcao Autorizado")]
        eventoCartaCorrecaoAutorizado = 775,
        [Description("Evento Dados Insuficientes")]
        eventoDadosInsuficientes = 776,
        [Description("Evento Prestacao Desacordo OS Autorizado")]
        eventoPrestacaoDesacordoOSAutorizado = 777,
        [Description("Evento Insucesso Entrega Autorizado")]
        eventoInsucessoEntregaAutorizado = 778,
        [Description("Evento Cancelamento Insucesso Entrega Autorizado")]
        eventoCancelamentoInsucessoEntregaAutorizado = 779,
        [Description("Autorizado Operacao Nao Realizada")]
        AutorizadoOperacaoNaoRealizada = 780,
        /// <summary>
        /// Cold processing codes 782–785 cover invalid NFe columns, insert processed, unprocessed
        /// cancellation and unprocessed event.
        /// </summary>
        [Description("Rejected SEFAZ Consult")]
        RejectedSEFAZConsult = 781,
        [Description("Cold Invalid Collumns NFe")]
        ColdInvalidCollumnsNFe = 782,
        [Description("Cold Insert Processed")]
        ColdInsertProcessed = 783,
        [Description("Unprocessed Cold Cancel")]
        UnprocessedColdCancel = 784,
        [Description("Cold Unprocessed Event")]
        ColdUnprocessedEvent = 785,
        [Description("DONT SEND ERP INTEGRATION FOR WRONG TRANSFER")]
        DONT_SEND_ERP_INTEGRATION_FOR_WRONG_TRANSFER = 786,
        [Description("RGE EVENTO SEFAZ CONSULTA RETORNO")]
        RGE_EVENTO_SEFAZ_CONSULTA_RETORNO = 787,
        [Description("EVENTO PROCESS START")]
        EVENTO_PROCESS_START = 788,
        [Description("NFE ID TAG ATTRIBUTE NOT FOUND")]
        NFE_ID_TAG_ATTRIBUTE_NOT_FOUND = 789,
        [Description("EVENT ZERO IGNORE")]
        EVENT_ZERO_IGNORE = 790,
        [Description("EVENT NOT SELECT FROM SEFAZ")]
        EVENT_NOT_SELECT_FROM_SEFAZ = 791,
        [Description("EVENTO DESVINCULAR PAG INTEGRACAO")]
        EVENTO_DESVINCULAR_PAG_INTEGRACAO = 792,
        [Description("EVENTO DESVINCULAR FATURA INTEGRACAO")]
        EVENTO_DESVINCULAR_FATURA_INTEGRACAO = 793,
        /// <summary>
        /// Received-event members 794–803 each name one event kind in upper case. Their Portuguese
        /// Processando... counterparts are scattered across 235–238 and 413–416.
        /// </summary>
        [Description("EVENTO INTERNALIZACAO SUFRAMA RECEBIDO")]
        EVENTO_INTERNALIZACAO_SUFRAMA_RECEBIDO = 794,
        [Description("EVENTO VISTORIA SUFRAMA RECEBIDO")]
        EVENTO_VISTORIA_SUFRAMA_RECEBIDO = 795,
        [Description("PRORROGACAO PENDENTE RECEBIDO")]
        PRORROGACAO_PENDENTE_RECEBIDO = 796,
        [Description("CANCELAMENTO PENDENTE RECEBIDO")]
        CANCELAMENTO_PENDENTE_RECEBIDO = 797,
        [Description("DESCONHECIMENTO OPERACAO RECEBIDO")]
        DESCONHECIMENTO_OPERACAO_RECEBIDO = 798,
        [Description("CANCELAMENTO DUPLICATA RECEBIDO")]
        CANCELAMENTO_DUPLICATA_RECEBIDO = 799,
        [Description("DA OPERACAO RECEBIDO")]
        DA_OPERACAO_RECEBIDO = 800,
        [Description("CONFIRMACAO OPERACAO RECEBIDO")]
        CONFIRMACAO_OPERACAO_RECEBIDO = 801,
        [Description("OPERACAO NAO REALIZADA EVENTO RECEBIDO")]
        OPERACAO_NAO_REALIZADA_EVENTO_RECEBIDO = 802,
        [Description("EVENTO CM RECEBIDO")]
        EVENTO_CM_RECEBIDO = 803,
        [Description("DONT INSERT EVENT TRANSFER FOR WRONG DOCUMENTS")]
        DONT_INSERT_EVENT_TRANSFER_FOR_WRONG_DOCUMENTS = 804,
        /// <summary>
        /// Entry validation members 805–820 overlap earlier ones: digVal missing in the XML 807,
        /// authorized without digVal 808, digVal differing from the query 809, authorized entry
        /// 810.
        /// </summary>
        [Description("Entry Auto Validation Marked As Not Validate")]
        EntryAutoValidationMarkedAsNotValidate = 805,
        [Description("C Te200 Status Validated")]
        CTe200StatusValidated = 806,
        [Description("Entry Document Xml Not Contains Dig Val")]
        EntryDocumentXmlNotContainsDigVal = 807,
        [Description("Entry Xml Status Authorized Without Dig Val")]
        EntryXmlStatusAuthorizedWithoutDigVal = 808,
        [Description("Entry Xml Status With Dig Val Divergent From Consult")]
        EntryXmlStatusWithDigValDivergentFromConsult = 809,
        [Description("Entry Xml Status Authorized")]
        EntryXmlStatusAuthorized = 810,
        [Description("Entry Doc Waiting Confirmation")]
        EntryDocWaitingConfirmation = 811,
        [Description("Entry Xml Status Canceled")]
        EntryXmlStatusCanceled = 812,
        [Description("NFe Lower Cte Has Ignored")]
        NFeLowerCteHasIgnored = 813,
        [Description("Entry CTe Autor Rec Used For Proc CTe")]
        EntryCTeAutorRecUsedForProcCTe = 814,
        [Description("Waiting To Consult SEFAZ")]
        WaitingToConsultSEFAZ = 815,
        [Description("Rejection Dig Val Not Found")]
        RejectionDigValNotFound = 816,
        [Description("Query Not Returned Dig Val")]
        QueryNotReturnedDigVal = 817,
        [Description("Rejection Dig Val Divergence")]
        RejectionDigValDivergence = 818,
        [Description("Entry CTe Authorized")]
        EntryCTeAuthorized = 819,
        [Description("Entry Waiting Confirmation Save Return")]
        EntryWaitingConfirmationSaveReturn = 820,
        [Description("NFe Entry Cancelled Message")]
        NFeEntryCancelledMessage = 821,
        [Description("Transfer Document Dont Insert In Cold Msg")]
        TransferDocumentDontInsertInColdMsg = 822,
        [Description("Entry Return Tolerated")]
        EntryReturnTolerated = 823,
        [Description("Entry Prot Canc Document Canceled Summary")]
        EntryProtCancDocumentCanceledSummary = 824,
        [Description("Tolerated Return")]
        ToleratedReturn = 825,
        [Description("Authorized Request Canc")]
        AuthorizedRequestCanc = 826,
        [Description("Document Has Status Ignored Cant Reprocess")]
        DocumentHasStatusIgnoredCantReprocess = 827,
        [Description("Create Automatic Validation Entry")]
        CreateAutomaticValidationEntry = 828,
        [Description("Document Try Web Search")]
        DocumentTryWebSearch = 829,
        /// <summary>
        /// Third digVal trio: document value not found 830, query value not found 831, divergence
        /// 832. The order differs from 169–171, which starts with divergence.
        /// </summary>
        [Description("Document Digest Value Is Not Found")]
        DocumentDigestValueIsNotFound = 830,
        [Description("Consult Digest Value Is Not Found")]
        ConsultDigestValueIsNotFound = 831,
        [Description("Divergence In The Document Digest Value")]
        DivergenceInTheDocumentDigestValue = 832,
        [Description("Created Process For Send To Auditor NFe")]
        CreatedProcessForSendToAuditorNFe = 833,
        [Description("Document Was Authorized")]
        DocumentWasAuthorized = 834,
        [Description("Authorized Document Is Waiting For Confirmation")]
        AuthorizedDocumentIsWaitingForConfirmation = 835,
        [Description("Transfer Document Cant Be Inserted In Cold")]
        TransferDocumentCantBeInsertedInCold = 836,
        [Description("Blocked License")]
        BlockedLicense = 837,
        [Description("Request Refused")]
        RequestRefused = 838,
        [Description("Event Without Hash And Image Error")]
        EventWithoutHashAndImageError = 839,
        [Description("Event Registered Error")]
        EventRegisteredError = 840,
        [Description("Event MDF Error")]
        EventMDFError = 841,
        [Description("Event Event Sequential Number Error")]
        EventEventSequentialNumberError = 842,
        [Description("Document Blocked")]
        DocumentBlocked = 843,
        [Description("Forms Send Error")]
        FormsSendError = 844,
        [Description("Forms Not Available")]
        FormsNotAvailable = 845,
        [Description("No Connection Server Forms")]
        NoConnectionServerForms = 846,
        [Description("Printed Document")]
        PrintedDocument = 847,
        /// <summary>
        /// Value 849 is another success member besides SemErro (89). statusWithSucess (1133) and
        /// successfullyProcessedDocument (1130) add more, so "success" is not one value.
        /// </summary>
        [Description("ERROR IN PROCESSING")]
        ERROR_IN_PROCESSING = 848,
        [Description("SUCESS")]
        SUCESS = 849,
        [Description("BLOCK PRINT BY ERP")]
        BLOCK_PRINT_BY_ERP = 850,
        [Description("TORRELIO NOT PRESENT ON LOT")]
        TORRELIO_NOT_PRESENT_ON_LOT = 851,
        [Description("Lote Processado Descricao")]
        LoteProcessadoDescricao = 852,
        [Description("CNPJ Emitente Invalido")]
        CNPJEmitenteInvalido = 853,
        [Description("IE Series Contigencia Descricao")]
        IESeriesContigenciaDescricao = 854,
        [Description("Schema Validado Com Sucesso")]
        SchemaValidadoComSucesso = 855,
        [Description("Recebimento Sucesso Descricao")]
        RecebimentoSucessoDescricao = 856,
        /// <summary>
        /// RE codes 857–866 keep declaration order, not the order of their digits. RE415 is 858 and
        /// RE18 is 866.
        /// </summary>
        [Description("RE30")]
        RE30 = 857,
        [Description("RE415")]
        RE415 = 858,
        [Description("RE51")]
        RE51 = 859,
        [Description("RE273")]
        RE273 = 860,
        [Description("RE192")]
        RE192 = 861,
        [Description("RE66")]
        RE66 = 862,
        [Description("RE31")]
        RE31 = 863,
        [Description("RE32")]
        RE32 = 864,
        [Description("RE177")]
        RE177 = 865,
        [Description("RE18")]
        RE18 = 866,
        [Description("DOCUMENT CURRENTLY DENIED")]
        DOCUMENT_CURRENTLY_DENIED = 867,
        [Description("REQUESTED CANCELLATION")]
        REQUESTED_CANCELLATION = 868,
        [Description("SEND WS ERROR")]
        SEND_WS_ERROR = 869,
        [Description("PROCESSING FINISH")]
        PROCESSING_FINISH = 870,
        /// <summary>
        /// Values 871 and 872 are successful integrations with a note about a missing cStat 999 or
        /// web service. They share their subject with the synchronous send failure 474 but not its
        /// number.
        /// </summary>
        [Description("SUCCESS PROCESS INTEGRATION CSTAT 999 MISSING")]
        SUCCESS_PROCESS_INTEGRATION_CSTAT_999_MISSING = 871,
        [Description("SUCCESS PROCESS INTEGRATION WS NOT FOUND")]
        SUCCESS_PROCESS_INTEGRATION_WS_NOT_FOUND = 872,
        [Description("NFE CENTRAL CONSULTA SUCESSO")]
        NFE_CENTRAL_CONSULTA_SUCESSO = 873,
        [Description("NFE CENTRAL CONSULTA ERRO")]
        NFE_CENTRAL_CONSULTA_ERRO = 874,
        [Description("NFe FSDA Ret AE My In Communications Try")]
        NFeFSDARetAEMyInCommunicationsTry = 875,
        [Description("Print Blocked ERP")]
        PrintBlockedERP = 876,
        [Description("Completed EPEC Sync Attempts")]
        CompletedEPECSyncAttempts = 877,
        [Description("E Document Not Found")]
        EDocumentNotFound = 878,
        [Description("NFe Central Retry Connection Receipt")]
        NFeCentralRetryConnectionReceipt = 879,
        [Description("NFe Retry Connection Receipt")]
        NFeRetryConnectionReceipt = 880,
        [Description("Preparing To Send")]
        PreparingToSend = 881,
        [Description("NFe Invalid Schema Sefaz")]
        NFeInvalidSchemaSefaz = 882,
        [Description("NFe Status Processing Deny Status Exception Missing Prot")]
        NFeStatusProcessing_Deny_StatusExceptionMissingProt = 883,
        [Description("Received B2 B Process Send From Receive Not Found")]
        ReceivedB2BProcessSendFromReceiveNotFound = 884,
        [Description("NFe Central Re Consult Not Ok")]
        NFeCentralReConsultNotOk = 885,
        [Description("NFe Re Consult Not Ok")]
        NFeReConsultNotOk = 886,
        [Description("Note Not Will Printed ERP")]
        NoteNotWillPrintedERP = 887,
        /// <summary>
        /// Print queue members 888–890 for FSDA print, FS print and reprint sit together, unlike
        /// the Portuguese contingency pairs.
        /// </summary>
        [Description("Base Document Queue FSDA Print")]
        BaseDocumentQueueFSDAPrint = 888,
        [Description("Base Document Queue FS Print")]
        BaseDocumentQueueFSPrint = 889,
        [Description("Base Document Queue Reprint")]
        BaseDocumentQueueReprint = 890,
        [Description("Not Exists Rule For Note Integration")]
        NotExistsRuleForNoteIntegration = 891,
        [Description("Invalid Access Key")]
        InvalidAccessKey = 892,
        [Description("Contingency Series Not Cadastred")]
        ContingencySeriesNotCadastred = 893,
        [Description("Cannott Subscribe EPECXML")]
        CannottSubscribeEPECXML = 894,
        [Description("Inconsistent Information In The XML Document Note Sent To SEFAZ Process Rejected By Business Rules")]
        InconsistentInformationInTheXMLDocumentNoteSentToSEFAZProcessRejectedByBusinessRules = 895,
        [Description("Created XML Contingency EPECNDB")]
        CreatedXMLContingencyEPECNDB = 896,
        [Description("Note Sent To Audit")]
        NoteSentToAudit = 897,
        /// <summary>
        /// The texts of 898, 899 and 884 split "B2B" as "B2 B", so a text search for "B2B" in logs
        /// misses them.
        /// </summary>
        [Description("MSGSENDB2 BERROR")]
        MSGSENDB2BERROR = 898,
        [Description("MSGNOTIFICATIONSENDB2 BERROR")]
        MSGNOTIFICATIONSENDB2BERROR = 899,
        [Description("Not Found Confirmation Forms Print")]
        NotFoundConfirmationFormsPrint = 900,
        [Description("Low Memory Search Document Ret")]
        LowMemorySearchDocumentRet = 901,
        [Description("Status Send Cancel")]
        StatusSendCancel = 902,
        [Description("Low Memory Send Error")]
        LowMemorySendError = 903,
        [Description("Processing Consulting Sefaz")]
        Processing_ConsultingSefaz = 904,
        [Description("Error Message")]
        ErrorMessage = 905,
        [Description("Consult Web Service Error")]
        ConsultWebServiceError = 906,
        [Description("Error Generate Request Doc Search")]
        ErrorGenerateRequestDocSearch = 907,
        [Description("SEFAZ INDISPONIBILIZADA")]
        SEFAZ_INDISPONIBILIZADA = 908,
        /// <summary>
        /// AD-e entry codes: sent 909, authorized received 910, returned 911, single audit
        /// rejection 912. They follow the send-then-answer order.
        /// </summary>
        [Description("Entry To ADe Sent")]
        EntryToADeSent = 909,
        [Description("Entry To ADe Authorized Received")]
        EntryToADeAuthorizedReceived = 910,
        [Description("Entry Returned By ADe")]
        EntryReturnedByADe = 911,
        [Description("ADe Audit Single Reject")]
        ADeAuditSingleReject = 912,
        [Description("Temporarily Unavailable Information")]
        TemporarilyUnavailableInformation = 913,
        [Description("Generic Message")]
        GenericMessage = 914,
        [Description("Event Notification Sent")]
        EventNotificationSent = 915,
        [Description("Process Document Authorization")]
        ProcessDocumentAuthorization = 916,
        [Description("Process Cancel Processed")]
        ProcessCancelProcessed = 917,
        /// <summary>
        /// Destination-event receipts 918–927. The extension order here is first request 919, first
        /// cancellation 920, second request 921, second cancellation 922. This is not the first,
        /// second, cancel-first, cancel-second order of 315–318.
        /// </summary>
        [Description("NFe Event Received In Dest Events Input Folder Because Changed")]
        NFeEventReceivedInDestEventsInputFolderBecauseChanged = 918,
        [Description("NFe Event Received In Dest Events Input First Time Extension Request")]
        NFeEventReceivedInDestEventsInputFirstTimeExtensionRequest = 919,
        [Description("NFe Event Received In Dest Events Input First Time Extension Cancel Request")]
        NFeEventReceivedInDestEventsInputFirstTimeExtensionCancelRequest = 920,
        [Description("NFe Event Received In Dest Events Input Second Time Extension Request")]
        NFeEventReceivedInDestEventsInputSecondTimeExtensionRequest = 921,
        [Description("NFe Event Received In Dest Events Input Second Time Extension Cancel Request")]
        NFeEventReceivedInDestEventsInputSecondTimeExtensionCancelRequest = 922,
        [Description("NFe Event Received In Dest Events Input NFe Averbation For Export")]
        NFeEventReceivedInDestEventsInputNFeAverbationForExport = 923,
        [Description("NFe Event Received In Dest Events Input Operation Confirm")]
        NFeEventReceivedInDestEventsInputOperationConfirm = 924,
        [Description("NFe Event Received In Dest Events Input Knowledge")]
        NFeEventReceivedInDestEventsInputKnowledge = 925,
        [Description("NFe Event Received In Dest Events Input Not Realized")]
        NFeEventReceivedInDestEventsInputNotRealized = 926,
        [Description("NFe Event Received In Dest Events Input Unknown")]
        NFeEventReceivedInDestEventsInputUnknown = 927,
        [Description("NFe Processed Event")]
        NFeProcessedEvent = 928,
        [Description("N345 NAO IMPRIMIR DOCUMENTO ENTRADA")]
        N345_NAO_IMPRIMIR_DOCUMENTO_ENTRADA = 929,
        [Description("N0015 IMPRESSO EM TRANSMISSAO EPEC")]
        N0015_IMPRESSO_EM_TRANSMISSAO_EPEC = 930,
        [Description("Processo Nao Finalizado falta licenca Por favor entre em contato na contingencia da Jalva Tec")]
        Processo_Nao_Finalizado_falta_licenca_Por_favor_entre_em_contato_na_contingencia_da_JalvaTec = 931,
        [Description("Processo rejeitado pela regra de certificado expirado")]
        Processo_rejeitado_pela_regra_de_certificado_expirado = 932,
        /// <summary>
        /// ERP confirmation codes 933–936 (OK, cancelled, ignore SEFAZ, process created). They have
        /// the same subjects as the Portuguese entry members 164, 159, 160 and 161, but in a
        /// different order.
        /// </summary>
        [Description("ERP INTEGRATION CONFIRMATION OK")]
        ERP_INTEGRATION_CONFIRMATION_OK = 933,
        [Description("ERP INTEGRATION CONFIRMATION CANCELED")]
        ERP_INTEGRATION_CONFIRMATION_CANCELED = 934,
        [Description("ERP INTEGRATION IGNORE SEFAZ")]
        ERP_INTEGRATION_IGNORE_SEFAZ = 935,
        [Description("ERP INTEGRATION CONFIRMATION PROCESS EXECUTION CREATED")]
        ERP_INTEGRATION_CONFIRMATION_PROCESS_EXECUTION_CREATED = 936,
        [Description("Imported Document")]
        ImportedDocument = 937,
        [Description("MSG PROCESSO NAO INSERIDO")]
        MSG_PROCESSO_NAO_INSERIDO = 938,
        [Description("MSG DOCUMENTO RECEBIDO COM SUCESSO")]
        MSG_DOCUMENTO_RECEBIDO_COM_SUCESSO = 939,
        [Description("MSG RECEBIDO DOCUMENTOS")]
        MSG_RECEBIDO_DOCUMENTOS = 940,
        [Description("Error Generating Proc CTe OS")]
        ErrorGeneratingProcCTeOS = 941,
        [Description("Failed To Initialize Doc Search")]
        FailedToInitializeDocSearch = 942,
        [Description("Documento Cancelado SEFAZ")]
        DocumentoCanceladoSEFAZ = 943,
        [Description("Importacao Consulta Automatica Sefaz")]
        ImportacaoConsultaAutomaticaSefaz = 944,
        /// <summary>
        /// Processing of operation events: confirmation 945, awareness 946, unknown 947, not
        /// performed 948, unknown recipient 949. The Portuguese run 235–238 starts with awareness,
        /// so no single offset maps one run onto the other.
        /// </summary>
        [Description("Processing Event Confirm Op")]
        ProcessingEventConfirmOp = 945,
        [Description("Processing Event Op Knowledge")]
        ProcessingEventOpKnowledge = 946,
        [Description("Processing Event Op Unknown")]
        ProcessingEventOpUnknown = 947,
        [Description("Processing Event Op Not Completed")]
        ProcessingEventOpNotCompleted = 948,
        [Description("Processing Event Op Unknown Recipient")]
        ProcessingEventOpUnknownRecipient = 949,
        [Description("Processing Event")]
        ProcessingEvent = 950,
        [Description("Event Xml Size Exceeds Value")]
        EventXmlSizeExceedsValue = 951,
        [Description("Event Classified")]
        EventClassified = 952,
        /// <summary>
        /// Value 953 (signing timed out). Signature problems are also 66 (digital signature), 123
        /// (signing the batch), 269 (signing the document) and WaitingDigitalSignature 1062.
        /// </summary>
        [Description("Sign Document Time Out")]
        SignDocumentTimeOut = 953,
        [Description("MDFe Web Service Report Registered Rejection Event")]
        MDFeWebServiceReportRegisteredRejectionEvent = 954,
        [Description("Lot Answer")]
        LotAnswer = 955,
        [Description("XML Transmitted For Central Ambient")]
        XMLTransmittedForCentralAmbient = 956,
        [Description("ERP Rejection")]
        ERPRejection = 957,
        [Description("DFe Consult Limit Reached")]
        DFeConsultLimitReached = 958,
        [Description("Note Formatted By ENTRY Formula Handler")]
        NoteFormattedBy_ENTRY_FormulaHandler = 959,
        [Description("Object Layout Not Found")]
        ObjectLayoutNotFound = 960,
        [Description("Process Error Send Formulary Server")]
        ProcessErrorSendFormularyServer = 961,
        [Description("Entry Document Sent")]
        EntryDocumentSent = 962,
        [Description("Print Completed")]
        PrintCompleted = 963,
        /// <summary>
        /// Value 964 (DCS connection attempt). The other DCS members sit at 131–135 and 310.
        /// </summary>
        [Description("DCS Attempting Connection")]
        DCS_AttemptingConnection = 964,
        [Description("Forms Server Unavailable")]
        FormsServerUnavailable = 965,
        [Description("Document Not Sent")]
        DocumentNotSent = 966,
        [Description("Central Log Alert Process Event Execution Error")]
        CentralLog_AlertProcessEventExecutionError = 967,
        [Description("Processing Batch")]
        ProcessingBatch = 968,
        [Description("Error Sending CTe")]
        ErrorSendingCTe = 969,
        [Description("Message Failed Send Status")]
        MessageFailedSendStatus = 970,
        [Description("Message Web Service Communication Error")]
        MessageWebServiceCommunicationError = 971,
        [Description("Geracao Cold Integracao NFe")]
        GeracaoColdIntegracaoNFe = 972,
        [Description("INUTILIZACAO DOCUMENTO EXISTE MENSAGEM PROCESSADA")]
        INUTILIZACAO_DOCUMENTO_EXISTE_MENSAGEM_PROCESSADA = 973,
        [Description("INTERN COLD STATUS NAO DETERMINADO")]
        INTERN_COLD_STATUS_NAO_DETERMINADO = 974,
        [Description("EXP Conversao Certificado Vencido")]
        EXP_Conversao_Certificado_Vencido = 975,
        [Description("E0121")]
        E0121 = 976,
        [Description("Data Envio Usada Na Busca Converted Document")]
        DataEnvioUsadaNaBusca_ConvertedDocument = 977,
        [Description("Converted Document Problem Filter Process")]
        ConvertedDocument_ProblemFilterProcess = 978,
        [Description("Request Validate UF Send")]
        RequestValidateUFSend = 979,
        [Description("Status Billet Wrong Operation")]
        StatusBilletWrongOperation = 980,
        [Description("DOCUMENTO ANTERIOR COM STATUS PENDENTE DE RETORNO")]
        DOCUMENTO_ANTERIOR_COM_STATUS_PENDENTE_DE_RETORNO = 981,
        [Description("Couldnt Get Parser")]
        CouldntGetParser = 982,
        [Description("TAG Finalizacao Nao Encontrada")]
        TAGFinalizacaoNaoEncontrada = 983,
        [Description("Nfe Job Cnpj Not Registered")]
        NfeJobCnpjNotRegistered = 984,
        [Description("Process Ignore By Series Reserved For Contingency")]
        ProcessIgnoreBySeriesReservedForContingency = 985,
        [Description("Event Type Not Allowed")]
        EventTypeNotAllowed = 986,
        [Description("CHECK FILE CONTENT ERROR INVALID CTEKEY")]
        CHECK_FILE_CONTENT_ERROR_INVALID_CTEKEY = 987,
        [Description("CHECK FILE CONTENT ERROR INVALID MDFEKEY")]
        CHECK_FILE_CONTENT_ERROR_INVALID_MDFEKEY = 988,
        [Description("CHECK FILE CONTENT ERROR INVALID EVENT ID")]
        CHECK_FILE_CONTENT_ERROR_INVALID_EVENT_ID = 989,
        /// <summary>
        /// Value 990 is the bare family name. A name test with
        /// StartsWith("CHECK_FILE_CONTENT_ERROR") matches it together with every specific case in
        /// 597, 666, 667 and 987–994.
        /// </summary>
        [Description("CHECK FILE CONTENT ERROR")]
        CHECK_FILE_CONTENT_ERROR = 990,
        [Description("CHECK FILE CONTENT ERROR BAD FORM XML")]
        CHECK_FILE_CONTENT_ERROR_BAD_FORM_XML = 991,
        [Description("CHECK FILE CONTENT ERROR INVALID TPEMIS")]
        CHECK_FILE_CONTENT_ERROR_INVALID_TPEMIS = 992,
        [Description("CHECK FILE CONTENT ERROR DUPLICATED")]
        CHECK_FILE_CONTENT_ERROR_DUPLICATED = 993,
        [Description("CHECK FILE CONTENT ERROR INVALID NFEKEY")]
        CHECK_FILE_CONTENT_ERROR_INVALID_NFEKEY = 994,
        [Description("Transfer Document Dont Integrate")]
        TransferDocumentDontIntegrate = 995,
        [Description("Update Kind Job Manual")]
        UpdateKindJobManual = 996,
        [Description("Document Confirmated")]
        DocumentConfirmated = 997,
        [Description("DFe With Problems Received")]
        DFeWithProblemsReceived = 998,
        /// <summary>
        /// The digit groups in these names (423, 443, 419) are not values. The members are 999,
        /// 1000 and 1001, and the similar CTEAUTHCENTRALIZED167 member is 670.
        /// </summary>
        [Description("CTEAUTHCENTRALIZED423 002 Document Authorized")]
        CTEAUTHCENTRALIZED423_002_DocumentAuthorized = 999,
        [Description("CTEAUTHCENTRALIZED443 001 Authorized Proc CTe Taker")]
        CTEAUTHCENTRALIZED443_001_AuthorizedProcCTeTaker = 1000,
        [Description("CTEAUTHCENTRALIZED419 003 Forbidden Document")]
        CTEAUTHCENTRALIZED419_003_ForbiddenDocument = 1001,
        [Description("CTE352 001 Transfer Document Dont Insert In Cold")]
        CTE352_001_TransferDocumentDontInsertInCold = 1002,
        [Description("CTE353 001 Transfer Document Dont Integrate")]
        CTE353_001_TransferDocumentDontIntegrate = 1003,
        [Description("Transfer Document Dont Integrate In ERP Integration")]
        TransferDocumentDontIntegrateInERPIntegration = 1004,
        [Description("Asking Waiting Confirmation")]
        AskingWaitingConfirmation = 1005,
        [Description("Authorized Translate To Entry Proc")]
        AuthorizedTranslateToEntryProc = 1006,
        [Description("Forbidden")]
        Forbidden = 1007,
        /// <summary>
        /// Rule numbers in the names (24, 196, 195) are not the values 1008, 1010 and 1011, and the
        /// manual status query 1009 sits between them.
        /// </summary>
        [Description("ERP Rejected Rule24")]
        ERP_RejectedRule24 = 1008,
        [Description("SEFAZ Consult Manual Status Consult")]
        SEFAZConsult_ManualStatusConsult = 1009,
        [Description("ERP Rejected Rule196")]
        ERP_RejectedRule196 = 1010,
        [Description("ERP Rejected Rule195")]
        ERP_RejectedRule195 = 1011,
        [Description("Entry Processed")]
        Entry_Processed = 1012,
        /// <summary>
        /// EFOR members 1013–1025 follow neither name order nor the digits: EFOR0188 is 1013 and
        /// EFOR0142 is 1025.
        /// </summary>
        [Description("EFOR0188")]
        EFOR0188 = 1013,
        [Description("EFOR0186")]
        EFOR0186 = 1014,
        [Description("EFOR0184")]
        EFOR0184 = 1015,
        [Description("EFOR0180")]
        EFOR0180 = 1016,
        [Description("EFOR0258")]
        EFOR0258 = 1017,
        [Description("EFOR0201")]
        EFOR0201 = 1018,
        [Description("EFOR0239")]
        EFOR0239 = 1019,
        [Description("EFOR0246")]
        EFOR0246 = 1020,
        [Description("EFOR0291")]
        EFOR0291 = 1021,
        [Description("EFOR0241")]
        EFOR0241 = 1022,
        [Description("EFOR0299")]
        EFOR0299 = 1023,
        [Description("EFOR0339")]
        EFOR0339 = 1024,
        [Description("EFOR0142")]
        EFOR0142 = 1025,
        [Description("IMPOSSIBLE TO INSERT DATA IN INTEGRATION BASE TABLE EPEC EVENT")]
        IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE_EPEC_EVENT = 1026,
        [Description("IMPOSSIBLE TO INSERT DATA IN INTEGRATION BASE TABLE EVENT")]
        IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE_EVENT = 1027,
        [Description("IMPOSSIBLE TO INSERT DATA IN INTEGRATION BASE TABLE PROC")]
        IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE_PROC = 1028,
        [Description("FAILER WHILE INTEGRATING OPERATION ADE REJECTION")]
        FAILER_WHILE_INTEGRATING_OPERATION_ADE_REJECTION = 1029,
        [Description("IMPOSSIBLE TO INSERT DATA IN INTEGRATION BASE TABLE SEARCH")]
        IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE_SEARCH = 1030,
        [Description("IMPOSSIBLE TO INSERT DATA IN INTEGRATION BASE TABLE REJECT")]
        IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE_REJECT = 1031,
        [Description("IMPOSSIBLE TO INSERT DATA IN INTEGRATION BASE TABLE LICENSE")]
        IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE_LICENSE = 1032,
        [Description("IMPOSSIBLE WRITE BOL DATA TO BASE")]
        IMPOSSIBLE_WRITE_BOL_DATA_TO_BASE = 1033,
        [Description("FAILURE WHILE INTEGRATING PROCESS")]
        FAILURE_WHILE_INTEGRATING_PROCESS = 1034,
        [Description("IMPOSSIBLE TO INSERT DATA IN INTEGRATION BASE TABLE PRINT")]
        IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE_PRINT = 1035,
        [Description("IMPOSSIBLE TO INSERT DATA FROM ABORTED PROCESS")]
        IMPOSSIBLE_TO_INSERT_DATA_FROM_ABORTED_PROCESS = 1036,
        [Description("FAILURE WHILE INTEGRATING SUBSTITUTION PROCESS")]
        FAILURE_WHILE_INTEGRATING_SUBSTITUTION_PROCESS = 1037,
        [Description("IMPOSSIBLE TO INSERT DATA IN INTEGRATION BASE TABLE NULLIFY")]
        IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE_NULLIFY = 1038,
        /// <summary>
        /// Lower-case adjustment members 1039–1042 cover the adjustment return, document not found
        /// at SEFAZ, print blocked and document updated by the adjustment. The first adjustment
        /// messages are 306/307.
        /// </summary>
        [Description("Retorno ajuste")]
        retorno_ajuste = 1039,
        [Description("Documento nao encontrado na sefaz")]
        documento_nao_encontrado_na_sefaz = 1040,
        [Description("Impressao bloqueada")]
        impressao_bloqueada = 1041,
        [Description("Documento atualizado pelo ajuste")]
        documento_atualizado_pelo_ajuste = 1042,
        [Description("MDFe Sending Cancel Event Lote")]
        MDFeSendingCancelEventLote = 1043,
        [Description("Process MDFe Events")]
        ProcessMDFeEvents = 1044,
        [Description("Document Authorized But Not Received")]
        DocumentAuthorizedButNotReceived = 1045,
        /// <summary>
        /// Value 1046. It reports an expired cancellation time with English text, next to the
        /// Portuguese 177.
        /// </summary>
        [Description("Canceled Document Expired Time")]
        CanceledDocumentExpiredTime = 1046,
        [Description("DOCUMENT LOTE ENVIADO")]
        DOCUMENT_LOTE_ENVIADO = 1047,
        [Description("EVENTO RETORNO ABORTADO NAO AUTORIZADO")]
        EVENTO_RETORNO_ABORTADO_NAO_AUTORIZADO = 1048,
        [Description("MDFe Event Blocked")]
        MDFeEventBlocked = 1049,
        [Description("Save Sefaz Result M00447")]
        SaveSefazResult_M00447 = 1050,
        [Description("Error Save Sefaz Result M00446")]
        ErrorSaveSefazResult_M00446 = 1051,
        [Description("MDFe Aborted Returnafter Event Attempt")]
        MDFeAbortedReturnafterEventAttempt = 1052,
        /// <summary>
        /// Value 1053. The name contains an accented letter, like 42, 584 and 608, so any
        /// ASCII-only parsing of names fails for it.
        /// </summary>
        [Description("MDFINCLUSÃO DFE")]
        MDFINCLUSÃO_DFE = 1053,
        [Description("Document Already Canceled")]
        DocumentAlreadyCanceled = 1054,
        [Description("MDFe General Event Integration Messages Log")]
        MDFeGeneralEventIntegrationMessagesLog = 1055,
        [Description("MDFe Event Process Generic Failure Rule Send")]
        MDFeEventProcessGenericFailureRuleSend = 1056,
        [Description("Event Return Aborted Not Authorized")]
        Event_ReturnAbortedNotAuthorized = 1057,
        [Description("MDFe Transport Payment")]
        MDFeTransportPayment = 1058,
        [Description("Document Flow Not Allow Event")]
        DocumentFlowNotAllowEvent = 1059,
        [Description("Boleto Linked")]
        BoletoLinked = 1060,
        [Description("Man CBS Transfer Lot Sent")]
        ManCBSTransferLotSent = 1061,
        [Description("Waiting Digital Signature")]
        WaitingDigitalSignature = 1062,
        [Description("Event NFe Queue")]
        EventNFeQueue = 1063,
        [Description("NCE204")]
        NCE204 = 1064,
        [Description("Get Status Sefaz Desc")]
        GetStatusSefazDesc = 1065,
        [Description("NFe Canc Checkout")]
        NFeCancCheckout = 1066,
        [Description("Sending NFe Cancel Event")]
        SendingNFeCancelEvent = 1067,
        [Description("Cancel NFe")]
        CancelNFe = 1068,
        [Description("Event Reschedulled")]
        EventReschedulled = 1069,
        [Description("Consult Document NFe Event")]
        ConsultDocumentNFeEvent = 1070,
        [Description("PED CANCEL DENIED")]
        PED_CANCEL_DENIED = 1071,
        [Description("No Proc Response Cannot Process")]
        NoProcResponseCannotProcess = 1072,
        [Description("Cancel Financial Conciliation Event Send")]
        CancelFinancialConciliationEventSend = 1073,
        [Description("Envelope Evento Successfully Created")]
        EnvelopeEventoSuccessfullyCreated = 1074,
        [Description("E Forms Evento Canc Inscuesso")]
        eFormsEventoCancInscuesso = 1075,
        [Description("Checkout NFe Lot Sent")]
        CheckoutNFeLotSent = 1076,
        [Description("Return212")]
        Return212 = 1077,
        [Description("SEFAZ Lote Sending Event NFe Debit Acceptance By Credit Note")]
        SEFAZLoteSendingEventNFeDebitAcceptanceByCreditNote = 1078,
        [Description("Dispatching Event")]
        DispatchingEvent = 1079,
        [Description("Ignored Event Not Returned By Batch")]
        IgnoredEventNotReturnedByBatch = 1080,
        /// <summary>
        /// Value 1081. The X, Y and Z in the text are plain letters, not {0}-style placeholders, so
        /// string.Format leaves the text as it is.
        /// </summary>
        [Description("Event Message Sent X sequential number Y for access key Z")]
        EventMessageSent_X_sequential_number_Y_for_access_key_Z = 1081,
        [Description("NCE304")]
        NCE304 = 1082,
        [Description("NCE210")]
        NCE210 = 1083,
        [Description("NCE256")]
        NCE256 = 1084,
        /// <summary>
        /// Values 1085 and 1095. The 214 and 216 in the names are not the values.
        /// </summary>
        [Description("NET SND S NFE EVENT 214 Effective Payment Info")]
        NET_SND_S_NFE_EVENT_214_EffectivePaymentInfo = 1085,
        [Description("Business Rule04")]
        BusinessRule04 = 1086,
        [Description("SEFAZ LOT NOT RETURNED")]
        SEFAZ_LOT_NOT_RETURNED = 1087,
        [Description("SEFAZ SENDING NFE EVENT FINANCIAL CONCILIATION")]
        SEFAZ_SENDING_NFE_EVENT_FINANCIAL_CONCILIATION = 1088,
        [Description("SENDING NFE FUEL CREDIT APPROPRIATION EVENT")]
        SENDING_NFE_FUEL_CREDIT_APPROPRIATION_EVENT = 1089,
        [Description("Event Not In List Of Processors Because Of Missing Return")]
        Event_NotIn_ListOfProcessors_BecauseOfMissingReturn = 1090,
        [Description("SENT GENERIC CANCELLATION EVENT")]
        SENT_GENERIC_CANCELLATION_EVENT = 1091,
        /// <summary>
        /// Values 1092 and 1093 both refer to an event numbered 212 in their names, as does
        /// Return212 (1077). Their values are unrelated to that number.
        /// </summary>
        [Description("Sending Receipt Event212")]
        SendingReceiptEvent212 = 1092,
        [Description("Sending20 Event212110")]
        Sending20Event212110 = 1093,
        [Description("Event Not Permitted For Document")]
        EventNotPermittedForDocument = 1094,
        [Description("NET SND S NFE EVENT 216 Import ALCZFM Info")]
        NET_SND_S_NFE_EVENT_216_ImportALCZFMInfo = 1095,
        [Description("Out Event Insucess NFe")]
        out_EventInsucessNFe = 1096,
        [Description("EVENT LOT RETURN ERROR")]
        EVENT_LOT_RETURN_ERROR = 1097,
        [Description("INTERESTED PLAYER SENDING NFE EVENT")]
        INTERESTED_PLAYER_SENDING_NFE_EVENT = 1098,
        [Description("SENDING NFE ITEM IMMOBILIZATION EVENT")]
        SENDING_NFE_ITEM_IMMOBILIZATION_EVENT = 1099,
        [Description("Nfe No Supply With Advance Payment Event Envelope Successfully Created")]
        Nfe_NoSupplyWithAdvancePaymentEventEnvelopeSuccessfullyCreated = 1100,
        [Description("Event Lot Or Event Not Received Error Info")]
        EventLotOrEventNotReceivedErrorInfo = 1101,
        [Description("Sending NFe Event Operation Confirm Message")]
        SendingNFeEventOperationConfirmMessage = 1102,
        [Description("Live Dxe Authorized")]
        LiveDxeAuthorized = 1103,
        [Description("Info Message Not Returned In Lot")]
        InfoMessageNotReturnedInLot = 1104,
        [Description("Info Message Operation Knowledge Seffaz")]
        InfoMessageOperationKnowledgeSeffaz = 1105,
        [Description("Retorno NFe Event Operacao Nao Realizada")]
        RetornoNFeEventOperacaoNaoRealizada = 1106,
        [Description("Envio Lote Event NFe Operacao Desconhecida")]
        EnvioLoteEventNFeOperacaoDesconhecida = 1107,
        [Description("Event Not Found On Lote")]
        EventNotFoundOnLote = 1108,
        [Description("Out Presumed Credit Appropriation Event")]
        out_PresumedCreditAppropriationEvent = 1109,
        [Description("Business Message20")]
        BusinessMessage20 = 1110,
        /// <summary>
        /// Extension submissions 1111–1114 follow the order of 315–318 (first, second, cancel
        /// first, cancel second). The offset from sending to submitted is 796 for each of the four.
        /// </summary>
        [Description("Extension First Time Request Submitted")]
        ExtensionFirstTimeRequestSubmitted = 1111,
        [Description("Extension Second Time Request Submitted")]
        ExtensionSecondTimeRequestSubmitted = 1112,
        [Description("Cancel Of Request Of Extension First Time Request Submitted")]
        CancelOfRequestOfExtensionFirstTimeRequestSubmitted = 1113,
        [Description("Cancel Of Request Of Extension Second Time Request Submitted")]
        CancelOfRequestOfExtensionSecondTimeRequestSubmitted = 1114,
        [Description("Event Submitted")]
        EventSubmitted = 1115,
        [Description("Cannot Send Event")]
        CannotSendEvent = 1116,
        [Description("EVENT KEY IS MISSING IN BATCH RETURN")]
        EVENT_KEY_IS_MISSING_IN_BATCH_RETURN = 1117,
        [Description("NFE UPDATE ESTIMATED DELIVERY DATE SENDING EVENT")]
        NFE_UPDATE_ESTIMATED_DELIVERY_DATE_SENDING_EVENT = 1118,
        [Description("EVENT REJECTED DOCUMENT ON BAD STATUS")]
        EVENT_REJECTED_DOCUMENT_ON_BAD_STATUS = 1119,
        [Description("MSG029 CONSULTANDO NOTA SEFAZ")]
        MSG029_CONSULTANDO_NOTA_SEFAZ = 1120,
        [Description("MSG446 FALHA COMUNICACAO SEFAZ")]
        MSG446_FALHA_COMUNICACAO_SEFAZ = 1121,
        [Description("MSG106 FALHA COMUNICACAO SEFAZ")]
        MSG106_FALHA_COMUNICACAO_SEFAZ = 1122,
        /// <summary>
        /// Value 1123, the top of the run counted from 527 without a gap. After it the source jumps
        /// to 1200, and 1149–1199 stay unused even once 1124–1148 are counted.
        /// </summary>
        [Description("MSG250 TENTATIVA INCIA ENVIO REQUISICAO DOCSEARCH")]
        MSG250_TENTATIVA_INCIA_ENVIO_REQUISICAO_DOCSEARCH = 1123,
        // The batch processors' (015 AbstractBatchProcessor, 017 CTeBatchProcessor) send/return messages; their stored numbers are not known from the code.
        [Description("Synchronization Web Service Unavailable")]
        SynchronizationWebServiceUnavailable = 1200,
        /// <summary>
        /// Value 1201. The 230 in the name is not its value.
        /// </summary>
        [Description("Message 230")]
        Message230 = 1201,
        [Description("CTe Status Done")]
        CTeStatusDone = 1202,
        [Description("Arquivo retornado")]
        Geral_Mensagem_ArquivoRetornado = 1203,
        /// <summary>
        /// Document query result with protocol 1204 and without 1205, then status query without
        /// return 1206 and its cStat 108/109 variant 1207. Each variant is the next value.
        /// </summary>
        [Description("Resultado da consulta do documento")]
        Nfe_Retorno_ResultadoConsultaDocumento = 1204,
        [Description("Resultado da consulta do documento sem protocolo")]
        Nfe_Retorno_ResultadoConsultaDocumento_Sem_Protocolo = 1205,
        [Description("Consulta de status sem retorno")]
        Nfe_RetornoSincrono_ConsultaStatusSemRetorno = 1206,
        /// <summary>
        /// Value 1207. The cStat codes are written into the text, so the message names them without
        /// any parameter.
        /// </summary>
        [Description("Consulta de status sem retorno (cStat 108/109)")]
        Nfe_RetornoSincrono_ConsultaStatusSemRetorno_CStat_108_109 = 1207,
        [Description("Rejeitado lote schema invalido")]
        REJEITADO_LOTE_SCHEMA_INVALIDO = 1208,
        [Description("Atencao retorno lote processado sucesso com rejeicao")]
        ATENCAO_RETORNO_LOTE_PROCESSADO_SUCESSO_COM_REJEICAO = 1209,
        /// <summary>
        /// Values 1210 and 1211 differ only in the version noted in the text. The second name
        /// carries a doubled underscore suffix, and that exact spelling is needed to parse it.
        /// </summary>
        [Description("Atencao retorno lote processado sucesso CAB v2")]
        ATENCAO_RETORNO_LOTE_PROCESSADO_SUCESSO_CABv2 = 1210,
        [Description("Atencao retorno lote processado sucesso CAB v4")]
        ATENCAO_RETORNO_LOTE_PROCESSADO_SUCESSO_CABv4__2 = 1211,
        // The CTe connector filter's (017 CTeConnectorFilterProcessor) messages; their texts and stored numbers are not known from the code.
        [Description("Arquivo duplicado")]
        ArquivoDuplicado = 1212,
        [Description("Arquivo em formato não reconhecido")]
        ArquivoFormatoNaoReconhecido = 1213,
        [Description("Contingência")]
        CONTINGENCY = 1214,
        /// <summary>
        /// Value 1215. Like 472, its text holds a {0} placeholder, so it reads correctly only after
        /// formatting with one argument.
        /// </summary>
        [Description("Protocolo de envio informado: {0}")]
        CTE_INFORMATION_PROTOCOL = 1215,
        [Description("CTe na fila de processamento")]
        CTE_LOG_QUEUE = 1216,
        [Description("Documento integrado com sucesso")]
        DocumentoIntegradoComSucesso = 1217,
        [Description("Documento já foi enviado para a SEFAZ")]
        DocumentoJaFoiEnviadoParaSEFAZ = 1218,
        /// <summary>
        /// Integration results 1217–1223 split the not-integrated cases by cause: EPEC 1219, EPEC
        /// on the mandatory service 1220, FS-DA 1221, other problems 1222, offline 1223.
        /// </summary>
        [Description("Documento não integrado com EPEC")]
        DocumentoNaoIntegradoComEpec = 1219,
        [Description("Documento não integrado com EPEC no serviço mandatário")]
        DocumentoNaoIntegradoComEpecServicoMandatario = 1220,
        [Description("Documento não integrado com FS-DA")]
        DocumentoNaoIntegradoComFSDA = 1221,
        [Description("Documento não integrado por outros problemas")]
        DocumentoNaoIntegradoComOutrosProblemas = 1222,
        [Description("Documento offline não integrado com sucesso")]
        DocumentoOfflineNaoIntegradoComSucesso = 1223,
        [Description("MSG0025")]
        MSG0025 = 1224,
        [Description("MSG132")]
        MSG132 = 1225,
        [Description("MSG154")]
        MSG154 = 1226,
        [Description("MSG181")]
        MSG181 = 1227,
        [Description("MSG342")]
        MSG342 = 1228,
        [Description("MSG345")]
        MSG345 = 1229,
        [Description("Processamento parado: alteração automática de arquivo assinado protegida")]
        PROCESSOR_CHANGE_PROTECTION_AUTOMATIC_MODIFY_SIGNED_FILE = 1230,
        /// <summary>
        /// Value 1231. Its text differs from TipoDoEventoNaoPermitido (224) by "de" against "do",
        /// so the two texts are not equal strings.
        /// </summary>
        [Description("Tipo de evento não permitido")]
        TIPO_EVENTO_NAO_PERMITIDO = 1231,
        [Description("m0082")]
        m0082 = 1232,
        [Description("m0305")]
        m0305 = 1233,
        [Description("m0364")]
        m0364 = 1234,
        [Description("m0369")]
        m0369 = 1235,
        /// <summary>
        /// Value 1236, the highest in the enum although not the last declared. A lookup array
        /// indexed by value needs 1237 slots. The sequence-number errors are also 200 and 842.
        /// </summary>
        [Description("Sequencial do evento inválido")]
        InvalidEventSequentialNumber = 1236,
        // Filter errors the Connector filter compares against (a ped-inu file failing its schema, an NFe file in another
        // document type's folder); their stored numbers are not known from the code.
        [Description("Schema Fail Ped Inu")]
        SchemaFailPedInu = 1124,
        [Description("NFe Type Document From Wrong Folder")]
        NFeTypeDocumentFromWrongFolder = 1125,
        // The database parser's message that a proc document was created (066's nullify tool); its number is not known from the code.
        [Description("Proc Doc Created")]
        ProcDocCreated = 1126,
        // The New Core integration processor's success/error messages per ERP process family (Sped, INSS invoices, outgoing
        // book, payables/receivables, received files, status, tax data, ARD bills, billing...); their texts and stored
        // numbers are not known from the code.
        [Description("Successfully Integrated Sped Documents")]
        successfullyIntegratedSpedDocuments = 1127,
        /// <summary>
        /// From 1127 the ten success members and the ten error members (1137–1146) list the same
        /// process families in the same order. Each error is therefore its success plus 10, for
        /// example ContasPagarReceber 1131 and 1141. The errors 1147 and 1148 have no success
        /// partner.
        /// </summary>
        [Description("Successfully Integrated Inss Faturas")]
        successfullyIntegratedInssFaturas = 1128,
        [Description("Successfully Integrated Livro Saidas")]
        successfullyIntegratedLivroSaidas = 1129,
        [Description("Successfully Processed Document")]
        successfullyProcessedDocument = 1130,
        [Description("Successfully Integrated Contas Pagar Receber")]
        successfullyIntegratedContasPagarReceber = 1131,
        [Description("Successfully Received File")]
        successfullyReceivedFile = 1132,
        [Description("Status With Sucess")]
        statusWithSucess = 1133,
        [Description("Successfully Tax Data Integration")]
        successfullyTaxDataIntegration = 1134,
        [Description("Successfully Integrated ARDCreate Bill")]
        successfullyIntegratedARDCreateBill = 1135,
        [Description("Successfully Integrated Billing")]
        successfullyIntegratedBilling = 1136,
        [Description("Error Integrating Sped Document")]
        errorIntegratingSpedDocument = 1137,
        [Description("Error Integrating Inss Faturas")]
        errorIntegratingInssFaturas = 1138,
        [Description("Error Integrating Livrosaidas")]
        errorIntegratingLivrosaidas = 1139,
        [Description("Error Integrating Document")]
        errorIntegratingDocument = 1140,
        [Description("Error Integrating Contas Pagar Receber")]
        errorIntegratingContasPagarReceber = 1141,
        [Description("Error Received File")]
        errorReceivedFile = 1142,
        [Description("Status Error Sending Status")]
        statusErrorSendingStatus = 1143,
        [Description("Error Tax Data Integration")]
        errorTaxDataIntegration = 1144,
        [Description("Error Integrating ARDCreate Bill")]
        errorIntegratingARDCreateBill = 1145,
        [Description("Error Integrating Billing")]
        errorIntegratingBilling = 1146,
        /// <summary>
        /// Value 1147. Its name and text differ from errorIntegratingDocument (1140) only by
        /// "Integrated" against "Integrating", and the two are separate values.
        /// </summary>
        [Description("Error Integrated Document")]
        errorIntegratedDocument = 1147,
        /// <summary>
        /// Value 1148, the last member in the source but not the highest value (1236). Code that
        /// takes the last declared member as the maximum gets the wrong bound.
        /// </summary>
        [Description("Error Sending Document Confirmation")]
        errorSendingDocumentConfirmation = 1148,
    }
}
