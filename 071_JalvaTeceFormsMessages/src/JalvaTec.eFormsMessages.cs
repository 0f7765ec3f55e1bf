using System.ComponentModel;

namespace JalvaTec.eFormsMessages
{
    /// <summary>
    /// Each member's number comes from its position: implicit members count up by one from the
    /// previous value, starting at 0. Explicit assignments appear only at
    /// EventoCanclMDFEInseridoCold (262) and from EnviandoEventoPerdaRouboAdquirente (527) onward.
    /// Inserting, removing or reordering a member above either anchor renumbers every implicit
    /// member after it up to the next anchor. Any stored or exchanged numeric value would then
    /// decode to a different message, so new members belong at the end, continuing after 563. The
    /// Description text is the readable message, read through
    /// System.ComponentModel.DescriptionAttribute. Several texts repeat under different members, so
    /// a description cannot be mapped back to a single member.
    /// </summary>
    public enum Messages
    {
        /// <summary>
        /// First member, implicitly 0. Counting on by one per member gives, for example,
        /// DocumentoAutorizado = 7.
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
        /// Implicit value 7, the eighth member counted from 0.
        /// </summary>
        [Description("Documento autorizado")]
        DocumentoAutorizado,
        [Description("Documento impresso")]
        DocumentoImpresso,
        [Description("Documento não impresso devido a falha")]
        DocumentoNaoImpressoFalha,
        [Description("Documento não impresso no período de 30 minutos")]
        DocumentoNaoImpressoMeiaHora,
        [Description("Documento inserido no Cold")]
        DocumentoInseridoCold,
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
        /// Same description as DocumentoEnviadoImpressao further down. The two members have
        /// different numbers, so they stay distinct even though their text matches.
        /// </summary>
        [Description("Documento enviado para impressão")]
        DocumentoEnviadoParaForms,
        [Description("Enviando documento para o Cold")]
        EnviandoDocumentoCold,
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
        [Description("Lote em processamento a mais de 3 minutos")]
        LoteEmProcessamentoMais3Minutos,
        [Description("Tempo limite de consultas expirado")]
        LimiteConsultaExpirado,
        [Description("Envio do documento cancelado")]
        EnvioCancelado,
        [Description("Disparando cancelamento/inutilização do documento")]
        DisparandoCancelamentoInutilização,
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
        [Description("CTe anulado")]
        CTeAnulado,
        [Description("CTe substituído")]
        CTeSubstituido,
        [Description("CTe substituto")]
        CTeSubstituto,
        [Description("CTe anulador")]
        CTeAnulador,
        [Description("Documento já está cancelado, abortando processo de CAN-INU")]
        AbortandoCanInuDocumentoJaCancelado,
        [Description("Documento já está inutilizado, abortando processo de CAN-INU")]
        AbortandoCanInuDocumentoJaInutilizado,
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
        [Description("Documento não pode ser inutilizado")]
        ErroDocumentoInutilizado,
        [Description("Documento não pode ser cancelado")]
        ErroDocumentoCancelado,
        [Description("Documento foi denegado")]
        ErroDocumentoDenegado,
        [Description("Documento foi rejeitado")]
        ErroDocumentoRejeitado,
        [Description("Erro de conexão com o servidor de impressão")]
        ErroComunicacaoServidorForms,
        [Description("Erro na geração da assinatura digital")]
        ErroAssinaturaDigital,
        [Description("Tamanho do documento excedeu tamanho de lote")]
        ErroDocumentoMuitoGrande,
        [Description("Erro na tentativa de estabelecer uma conexão segura com o servidor")]
        ErroEstabelecimentoCanalSeguro,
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
        [Description("O Sistema detectou um erro no horário do seu computador. Por favor, ajuste o horário corretamente")]
        ErroDateTime,
        [Description("Erro na captura do documento")]
        ErroCapturaDocumento,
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
        /// Implicit value 89: the 90th member, counted from 0. Despite the Erro-style neighbours,
        /// this member stands for success, so code that tests for "no error" compares against this
        /// value and not against 0.
        /// </summary>
        [Description("Sucesso")]
        SemErro,
        [Description("Erro ao realizar o parser do arquivo")]
        ErroParser,
        [Description("Erro de impressão no serviço de impressão")]
        ErroImpressaoForms,
        [Description("Envio abortado pelo usuário")]
        EnvioAbortadoPeloUsuario,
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
        [Description("Chamada de integração de retorno de envio realizada")]
        IntegracaoRetornoEnvioRealizada,
        [Description("Chamada de integração de retorno de envio não realizada")]
        IntegracaoRetornoEnvioNaoRealizada,
        [Description("Mensagem retornada não encontrada")]
        MensagemRetornadaNaoEncontrada,
        [Description("Falha de comunicação com Impression Control")]
        ErroComunicacaoServidorImpressionControl,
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
        [Description("Erro na conversão de arquivo")]
        ErroConversaoArquivo,
        [Description("A tag de finalização configurada na conexão de entrada não está presente no arquivo")]
        ErroTagFinalizacaoArquivo,
        [Description("Arquivo vazio")]
        ErroArquivoVazio,
        [Description("Documento reenviado pelo ERP")]
        ErroDocumentoReenviadoPeloERP,
        [Description("Erro ao assinar lote")]
        ErroAssinandoLote,
        [Description("Não foi possível obter o status do documento")]
        ErroNaoObteveStatusDocumento,
        [Description("Contingência pré-envio acionada")]
        ContingenciaPreEnvioAcionada,
        [Description("Tentando comunicação novamente")]
        TentandoComunicarNovamente,
        [Description("Tentando enviar documento novamente")]
        TentandoEnviarDocumentoNovamente,
        [Description("Arquivo de layout não foi cadastrado")]
        ErroLayoutNaoCadastrado,
        [Description("O formulário do modal especificado não está cadastrado")]
        ErroFormularioModalNaoCadastrado,
        [Description("Arquivo de cancelamento/inutilização mal formado")]
        ErroArquivoCancelamentoInutilizacaoMalFormado,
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
        [Description("Série de contingência não cadastrada")]
        SerieDeContingenciaNaoCadastrada,
        /// <summary>
        /// The only member whose Description is empty. Code that shows or logs the description of
        /// this member gets no text at all.
        /// </summary>
        [Description("")]
        MensagemVazia,
        [Description("Documento já abortado")]
        DocumentoJaAbortado,
        [Description("Documento em processamento")]
        DocumentoEmProcessamento,
        [Description("Série reservada para contingência")]
        SerieReservadaParaContingencia,
        [Description("Chave de acesso diverge da chave anterior")]
        ChaveDeAcessoDivergeDaChaveAnterior,
        [Description("Processo de envio abortado")]
        ProcessoDeEnvioAbortado,
        [Description("Abort solicitado")]
        AbortSolicitado,
        [Description("Erro atualizando relacionamento no Cold")]
        ErroAtualizandoRelacionamentoCold,
        [Description("Relacionamento de documentos atualizado no Cold")]
        RealacionamentoAtualizadoCold,
        [Description("Não foi possível confirmar a inserção de documento relacionado no Cold")]
        ErroConfirmacaoInsercaoRelacionamentoCold,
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
        [Description("Tempo limite para cancelamento esgotado")]
        TempoLimiteCancelamentoEsgotado,
        [Description("Documento impresso em contingência FSDA")]
        DocumentoImpressoContingenciaFSDA,
        [Description("Abort solicitado pelo ERP")]
        AbortSolicitadoPeloERP,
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
        [Description("Identificador do tipo de emissão inválido.")]
        ErroTpEmisInvalido,
        [Description("Processo de busca de evento finalizado com erro.")]
        ProcessoEventoAbortado,
        [Description("E-mail de notificação de recebimento de evento enviado com sucesso")]
        EmailNotificacaoEventoEnviado,
        [Description("Erro ao enviar e-mail de notificação de recebimento de evento ")]
        EnvioEmailNotificacaoEventoErro,
        [Description("Processando evento de cancelamento")]
        ProcessandoEventoCancel,
        [Description("Evento de cancelamento NFe inserido no Cold")]
        EventoCanclInseridoCold,
        [Description("Documento impresso em contingência SVC")]
        DocumentoImpressoContingenciaSVC,
        [Description("Doc. enviado para impressão em contingência SVC")]
        DocumentoEnviadoImpressaoContingenciaSVC,
        [Description("Tipo do evento não permitido")]
        TipoDoEventoNaoPermitido,
        [Description("Cadastro de conexão de saída inexistente")]
        CadastroDeConexaoDeSaidaInexistente,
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
        /// Last member before the first explicit anchor, implicitly 260. Under the by-one rule the
        /// next member would be 261, but it is pinned to 262, so 261 belongs to no member.
        /// </summary>
        [Description("Não foi encontrado na base o documento MDFe referente à autorização de uso consultada")]
        ErroNaoEncontradoDocumentoMDFeReferenteAutorizacao,
        /// <summary>
        /// Pinned to 262, which skips 261. The members after it continue implicitly from here:
        /// EventoEncMDFEInseridoCold = 263, and so on, up to ProcessandoEventoApropriacaoCredPres =
        /// 523. Adding a member between here and that member shifts all of them by one.
        /// </summary>
        [Description("Evento de cancelamento MDFe inserido no Cold")]
        EventoCanclMDFEInseridoCold = 262,
        /// <summary>
        /// Implicitly 263, following the explicit 262 above.
        /// </summary>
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
        [Description("CNPJ com a licença expirada")]
        LicencaExpirada,
        [Description("Licença Inexistente para o CNPJ")]
        LicencaInexistente,
        [Description("Realizada a integração do documento")]
        DocumentoIntegrado,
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
        /// Description says "substituído" although the name refers to anulação. The text is
        /// identical to ChaveSubstituicaoInvalida, so the two messages read the same to a user.
        /// </summary>
        [Description("Chave de acesso do CTe a ser substituído é inválida")]
        ChaveAnulacaoInvalida,
        [Description("EPEC abortado")]
        EPECAborted,
        [Description("Documento a ser anulado não consta na base de processamento")]
        DocumentoParaAnulacaoNaoEncontradoNaBase,
        /// <summary>
        /// Shares its text with DocumentoEnviadoParaForms. Telling the two apart needs the member
        /// or its number, not the description.
        /// </summary>
        [Description("Documento enviado para impressão")]
        DocumentoEnviadoImpressao,
        /// <summary>
        /// Same text as ChaveAnulacaoInvalida; only the member and its number separate them.
        /// </summary>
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
        [Description("Realizando processo de ajuste do documento")]
        RealizandoProcessoDeAjuste,
        [Description("Atualizado automaticamente")]
        AtualizadoAutomaticamente,
        [Description("Erro ao processar pedido de download")]
        ErroProcessoDownloadPedido,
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
        [Description("Inutilização com número inicial maior que o número final")]
        NumeracaoInutilizacaoInicialMariorQueFinal,
        [Description("Enviando evento de Prestação do Serviço em Desacordo")]
        EnviandoEventoPrestacaoDeServicoEmDesacordo,
        [Description("Evento de Prestação do Serviço em Desacordo CTe inserido no Cold")]
        EventoPrestacaoDoServicoEmDesacordoCTeInseridoCold,
        [Description("Aguardando liberação da placa para envio para continuar o envio")]
        DocumentoMDFeAguardandoLiberacaoPlaca,
        [Description("Aguardando finalização do evento de Cancelamento/Encerramento pendente para continuar o envio")]
        DocumentoMDFeAguardandoFinalizacaoEventoEncerramentoCancelamento,
        [Description("Processando evento de averbação para exportação")]
        ProcessandoEventoAverbacaoParaExportacao,
        [Description("Evento de Averbação para exportação inserido no Cold")]
        EventoDeAverbacaoInseridoCold,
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
        [Description("Documento de transferência não será inserido em cold")]
        DocumentoTransferenciaNaoInseridoCold,
        [Description("Chamada de integração de documento de transferência não será realizada")]
        IntegracaoDocumentoTransferenciaNaoRealizada,
        [Description("Evento não será inserido em cold devido o documento de origem ser de transferência")]
        EventoNaoInseridoEmColdDevidoDocDeOrigemSerTransferencia,
        [Description("Chamada de integração não será realizada devido o documento de origem ser de transferência")]
        IntegracaoNaoRealizadaDevidoDocSerDeTransferencia,
        [Description("Tentativas de sincronização do EPEC esgotadas")]
        TentativasDeSincronizacaoEPECEsgotadas,
        [Description("Enviando evento de inclusão de DFe")]
        EnviandoEventoInclusaoDeDFe,
        [Description("Processando evento de inclusão de DFe")]
        ProcessandoEventoInclusaoDFe,
        [Description("Evento de inclusão de DFe MDFe inserido no Cold")]
        EventoInclusaoDeDFeMDFeInseridoCold,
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
        [Description("Processando evento desconhecido")]
        ProcessandoEvento,
        [Description("Processando evento de Comprovante de Entrega")]
        ProcessandoEventoComprovanteEntrega,
        [Description("Processando evento de Cancelamento de Comprovante de Entrega")]
        ProcessandoEventoCancComprovanteEntrega,
        [Description("Tipo de documento inválido para reprocessamento")]
        InvalidDocumentTypeForReprocess,
        [Description("UF do documento diverge da UF configurada no job")]
        DivergenciaUFDocParaUFJob,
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
        [Description("Distribuição via DF-e")]
        DistribuicaoDFe,
        [Description("Distribuição via DF-e Resumo")]
        DistribuicaoDFeResumo,
        [Description("Manifestação do Destinatário Automática")]
        ManifestacaoDestinatarioAutomatica,
        [Description("Documento aguardando liberação da SEFAZ estadual")]
        DocumentAwaitingNormal,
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
        [Description("Contingência automática")]
        AutomaticContingency,
        [Description("Contingência via ERP")]
        ERPContingency,
        [Description("Consultando status do processamento")]
        ConsultaStatusProcessamento,
        /// <summary>
        /// Same text as SolicitadoDownloadNFePorChaveViaErp; the two members log identical wording
        /// under different numbers.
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
        /// <summary>
        /// Duplicates the text of SolicitadoDownloadChaveErp under a separate number.
        /// </summary>
        [Description("Solicitado download de NF-e por chave de acesso via ERP")]
        SolicitadoDownloadNFePorChaveViaErp,
        [Description("Processando registro de passagem automático de CT-e")]
        ProcessandoRegistroDePassagemAutomaticoCTe,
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
        [Description("Enviando documento no WebService síncrono")]
        EnviandoDocumentoWSSincrono,
        [Description("Enviando documento no WebService assíncrono")]
        EnviandoDocumentoWSAssincrono,
        /// <summary>
        /// The description holds a composite-format placeholder, {0}. It must be passed through
        /// string.Format, or a similar call, with one argument before it is shown; otherwise the
        /// braces appear literally in the message. Any other use of this text would also need that
        /// argument.
        /// </summary>
        [Description("Realizada a requisição de envio do evento protocolo: {0}")]
        RealizadaRequisicaoEnvioEventoProtocolo,
        /// <summary>
        /// The escaped quotes are part of the message text, so the rendered string contains the
        /// quoted sub-message.
        /// </summary>
        [Description("Falha ao enviar o documento para Web Service síncrono: \"Erro de comunicação com o Web Service\"")]
        FalhaAoEnviarODocParaWSSincronoErroComunicacao,
        [Description("Falha ao enviar o documento para Web Service síncrono: \"CSTAT 999 - Erro não catalogado\"")]
        FalhaAoEnviarODocumentoParaWSSincronoCstat999,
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
        [Description("Corrigida a data de processamento e reenviado o evento")]
        CorrigidaDataDeProcessamentoEReenviadoEvento,
        [Description("Chave de acesso igual a anterior")]
        ChaveDeAcessoIgualaChaveAnterior,
        [Description("Enviando evento de conciliação financeira")]
        EnviandoEventoConciliacaoFinanceira,
        [Description("Evento de conciliação financeira inserido no Cold")]
        EventoConciliacaoFinanceiraInseridoEmCold,
        [Description("Enviando cancelamento do evento de conciliação financeira")]
        EnviandoCancelamentoEventoConciliacaoFinanceira,
        [Description("Cancelamento do evento de conciliação financeira inserido no Cold")]
        CancelamentoEventoConciliacaoFinanceiraInseridoEmCold,
        /// <summary>
        /// Same text as EnviandoEventoInsucesso. These are separate members with separate numbers,
        /// so what a log shows does not reveal which of the two was recorded.
        /// </summary>
        [Description("Enviando evento de Insucesso na Entrega")]
        EnviandoEventoInsucessoEntrega,
        /// <summary>
        /// Same text as EnviandoEventoCancelamentoInsucesso, under a different number.
        /// </summary>
        [Description("Enviando evento de Cancelamento do Insucesso na Entrega")]
        EnviandoEventoCancelamentoInsucessoEntrega,
        /// <summary>
        /// Same text as EventoInsucessoInseridoCold, under a different number.
        /// </summary>
        [Description("Evento de insucesso na entrega inserido no Cold")]
        EventoInsucessoEntregaInseridoCold,
        /// <summary>
        /// Same text as EventoCancelamentoInsucessoInseridoCold, under a different number.
        /// </summary>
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
        [Description("Enviando evento de Cancelamento de Evento")]
        EnviandoEventoCancelamentoEvento,
        [Description("Evento de Cancelamento de Evento inserido no Cold")]
        EventoCancelamentoEventoInseridoCold,
        [Description("Processando evento de Cancelamento de Evento")]
        ProcessandoEventoCancelamentoEvento,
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
        /// <summary>
        /// Last implicitly numbered member, value 523. The next member is pinned to 527, so 524 to
        /// 526 belong to no member. A member added just above this line would take 524 without
        /// colliding, but it would still shift nothing beyond this point, because every later
        /// member is pinned.
        /// </summary>
        [Description("Processando evento de Solicitação de Apropriação de Crédito Presumido")]
        ProcessandoEventoApropriacaoCredPres,
        /// <summary>
        /// From here every member carries an explicit value, 527 through 563, contiguous and rising
        /// by one. These numbers no longer depend on position, but a new member inserted among them
        /// without its own value would take the previous value plus one and duplicate the next
        /// member's number. A new member therefore needs an explicit, unused value.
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
        [Description("Evento de Manifestação do Fisco sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão inserido no Cold")]
        EventoManifestacaoFiscoTransferenciaCreditoIBSInseridoCold=548,
        [Description("Processando evento de Manifestação do Fisco sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão")]
        ProcessandoEventoManifestacaoFiscoTransferenciaCreditoIBS=549,
        [Description("Evento de Manifestação do Fisco sobre Pedido de Transferência de Crédito de CBS em Operações de Sucessão inserido no Cold")]
        EventoManifestacaoFiscoTransferenciaCreditoCBSInseridoCold=550,
        [Description("Processando evento de Manifestação do Fisco sobre Pedido de Transferência de Crédito de CBS em Operações de Sucessão")]
        ProcessandoEventoManifestacaoFiscoTransferenciaCreditoCBS=551,
        /// <summary>
        /// Pinned to 552, in line with the contiguous explicit run; the numbers keep rising by one
        /// with no gap.
        /// </summary>
        [Description("Limite atingido de pedido de DFe por chave")]
        LimiteAtingidoDFeChave=552,
        [Description("Enviando evento de Atualização da Data de Previsão de Entrega")]
        EnviandoEventoAtualizacaoDataPrevisaoEntrega=553,
        [Description("Evento de Atualização da Data de Previsão de Entrega inserido no Cold")]
        EventoAtualizacaoDataPrevisaoEntregaInseridoCold=554,
        [Description("Não foi possível realizar a contingência automática devido à ausência de nova chave nos dados adicionais")]
        AutomatizacaoContingenciaNaoRealizada=555,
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
        /// Pinned to 562. Together with the next member it closes the run; a member added after
        /// them, with no explicit value, would implicitly become 564.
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
    }
}
