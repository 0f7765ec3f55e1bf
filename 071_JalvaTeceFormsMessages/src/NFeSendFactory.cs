/*
 * Maps integer status codes from electronic invoice (NF-e/NFC-e) processing to Portuguese display
 * texts, and returns a text for any code a caller passes in. The work happens in two steps that
 * share one store, the inherited `messages` map. The constructor fills the map once through
 * RegisterMessages, and GetMessage later reads it. Codes below 100 carry the program's own
 * processing states. Codes from 100 up follow the status and rejection numbering returned by the
 * SEFAZ invoice services, including the IBS/CBS/IS rejections numbered above 1000. A code that was
 * never registered comes back as a generic "not catalogued" text that includes the number.
 */
using JalvaTec.eFormsMessages;

namespace JalvaTec.eFormsMessages
{
    /// <summary>
    /// Code-to-text catalogue for sending NF-e documents. All texts are written into the inherited
    /// `messages` map. The map is indexed by int and read with TryGetValue, so each code holds at
    /// most one text, and a repeated assignment to the same code would leave only the last text.
    /// GetMessage is the only reader here. This class does not translate, format or fill in the
    /// placeholders that some texts contain.
    /// </summary>
    public class NFeSendFactory : AbstractMessageContentFactory, IMessageFactory
    {
        /// <summary>
        /// Makes the catalogue ready as soon as the object exists. The map is filled once, at
        /// construction, so GetMessage can be called right away without a separate setup step.
        /// </summary>
        public NFeSendFactory()
        {
            // The base class constructor has already run here, so `messages` is whatever the base
            // set up. This call is a virtual dispatch, so if a class derived from NFeSendFactory
            // overrides RegisterMessages again, that override runs from this line before the
            // derived class's own constructor body.
            RegisterMessages();
        }

        /// <summary>
        /// Fills the map with one assignment per code and has no branching, so the result is the
        /// same on every call. The method is public, and calling it again writes the same texts
        /// over the same keys. The order of the assignments matters only if a code appears twice,
        /// because then the later text replaces the earlier one. Codes do not have to be
        /// sequential: gaps such as 2 to 9 have no entry and fall through to GetMessage's fallback
        /// text.
        /// </summary>
        public override void RegisterMessages()
        {
            // Low codes from 1 to 47 describe the program's own processing states rather than
            // SEFAZ replies. Examples are a blocked cancellation (1), a resend from the ERP (15),
            // a document still in processing (18), a pending send or pending return (25, 26), an
            // expired certificate (27), event-sequence problems (28 to 33), and waiting in a queue
            // for SVC contingency (41).
            messages[1] = "Cancelamento bloqueado";
            messages[10] = "Erro no processamento";
            messages[15] = "Reenviado pelo ERP";
            messages[16] = "Série de contingência não cadastrada";
            messages[17] = "Documento já abortado";
            messages[18] = "Documento em processamento";
            messages[19] = "Abortado pendente de envio";
            messages[21] = "Série reservada para contingência";
            messages[22] = "Documento processado com outra chave";
            messages[24] = "Não consta na base de processamento";
            messages[25] = "Pendente de envio";
            messages[26] = "Pendente de retorno";
            messages[27] = "Certificado expirado";
            messages[28] = "Evento não cadastrado";
            messages[29] = "Sequencial do evento não permitido";
            messages[30] = "Evento não permitido";
            messages[31] = "Documento sem evento cinculados";
            messages[32] = "ID do evento inválido";
            messages[33] = "Tipo de evento não permitido";
            messages[35] = "Erro no processamento do evento";
            // Code 36 reports a communication failure with the AD-e, and 37 reports that the
            // timeout for waiting on a return was reached. Both are transport-side conditions and
            // do not come from the tax authority's validation.
            messages[36] = "Falha de comunicação com o AD-e";
            messages[37] = "Tempo limite para espera do retorno atingido";
            // Codes 38 and 47 both block a confirmation event. Code 38 applies when the document
            // is already cancelled at SEFAZ. Code 47 applies when the cancellation status could
            // not be checked at all. Callers that treat them alike should match both numbers.
            messages[38] = "Evento de confirmação bloqueado devido documento estar cancelado na SEFAZ";
            messages[39] = "CNPJ do evento não cadastrado";
            // Code 40 marks a "Ciência da operação" (acknowledgement) event that was generated
            // automatically through a download request. It is an informational state, not a
            // rejection.
            messages[40] = "Evento de Ciência da operação gerado automaticamente via ped-down";
            messages[41] = "Sefaz instável. Documento na fila aguardando liberação de contingência SVC";
            messages[43] = "Documento com UF diferente da saída cadastrada no job";
            // Codes 44 to 46 cover pix payment data: 44 means the data was processed, 45 means the
            // invoice has no pix data, and 46 means fetching the pix data failed. Codes 45 and 46
            // carry a "Rejeição :" prefix, with a space before the colon. That spacing differs
            // from the SEFAZ rejections further down, so code that matches the prefix as text must
            // allow for it.
            messages[44] = "Dados do pix processados com sucesso";
            messages[45] = "Rejeição : Não há dados referentes ao pix na nota.";
            messages[46] = "Rejeição : Falha ao obter dados do pix";
            messages[47] = "Evento de confirmação bloqueado por não conseguir verificar o cancelamento na SEFAZ";

            // Codes 0, 20, 90 and 91 are registered apart from the 1 to 47 block, but they go into
            // the same map, so their position in the method has no effect on lookups. Code 0 means
            // the sending web service could not be reached and 90 means the query web service
            // could not be reached. Code 20 means the return process was aborted, and 91 flags an
            // average return time above 3 minutes.
            messages[0] = "Erro de comunicação com o web-service de envio";
            messages[20] = "Processo de retorno abortado";
            messages[90] = "Erro de comunicação com o web-service de consulta";
            messages[91] = "Tempo médio de retorno acima de 3 minutos";

            // Code 99 marks a document printed in the FS-DA contingency form. It sits just below
            // the SEFAZ range, which begins at 100.
            messages[99] = "Documento Impresso em Contingência FS-FSDA";
            // Codes 100 to 193 are the non-rejection results. They include authorization of use
            // (100), cancellation and number-voiding accepted (101, 102), and batch received,
            // processed, in processing or not found (103 to 106). They also include service status
            // (107 to 109) and taxpayer-registry lookups (111, 112). None of these texts starts
            // with "Rejeição" except 114 and 142, which share this range.
            messages[100] = "Autorizado o uso da NF-e";
            messages[101] = "Cancelamento de NF-e homologado";
            messages[102] = "Inutilização de número homologado";
            messages[103] = "Lote recebido com sucesso";
            messages[104] = "Lote processado";
            messages[105] = "Lote em processamento";
            messages[106] = "Lote não localizado";
            messages[107] = "Serviço em Operação";
            messages[108] = "Serviço Paralisado Momentaneamente (curto prazo)";
            messages[109] = "Serviço Paralisado sem Previsão";
            // Code 110 means use was denied ("Uso Denegado"). It is a final outcome for the
            // document, not a validation rejection, even though it is not an authorization either.
            messages[110] = "Uso Denegado";
            messages[111] = "Consulta cadastro com uma ocorrência";
            messages[112] = "Consulta cadastro com mais de uma ocorrência";
            // Codes 113 and 114 concern the SVC contingency service: 113 means it is being
            // deactivated, and 114 means it is not active for the issuer's state authority.
            messages[113] = "SVC em processo de desativação.";
            messages[114] = "Rejeição: SVC não ativada para a SEFAZ do Emitente";
            // Code 124 is an authorized EPEC (prior contingency event). Codes 128 and 135 to 140
            // cover event batches, event registration with and without a link to the NF-e,
            // documents found or not found for the recipient, and download requests.
            messages[124] = "EPEC Autorizado";
            messages[128] = "Lote de Evento Processado";
            messages[135] = "Evento registrado e vinculado a NF-e";
            messages[136] = "Evento registrado, mas não vinculado a NF-e";
            messages[137] = "Nenhum documento localizado para o Destinatário";
            messages[138] = "Documento localizado para o Destinatário";
            messages[139] = "Pedido de download processado";
            messages[140] = "Download disponibilizado";
            messages[142] = "Rejeição: Ambiente de Contingência EPEC bloqueado para o Emitente";
            // Codes 150, 151 and 155 repeat the success texts of 100 and 101 but add "fora de
            // prazo" (outside the deadline). A caller that treats 100 as success should check
            // whether these late variants need the same treatment.
            messages[150] = "Autorizado o uso da NF-e, autorização fora de prazo";
            messages[151] = "Cancelamento de NF-e homologado fora de prazo";
            messages[155] = "Cancelamento homologado fora de prazo";
            // Code 193 reports that the document was not present in the reception service's
            // return. It closes the informational block before the 2xx rejections begin.
            messages[193] = "Documento não estava presente no retorno da recepção";


            // From 201 on, every text starts with "Rejeição:" and names the validation the
            // document failed. The 2xx codes cover identification problems: CNPJ, CPF and IE
            // validity, state and municipality codes, access-key checks, and XML or SOAP message
            // structure.
            messages[201] = "Rejeição: O numero máximo de numeração de NF-e a inutilizar ultrapassou o limite";
            messages[202] = "Rejeição: Falha no reconhecimento da autoria ou integridade do arquivo digital";
            messages[203] = "Rejeição: Emissor não habilitado para emissão da NF-e";
            // Code 204 is a duplicate NF-e. Code 539, further down, is the variant where the
            // duplicate differs in its access key, so both numbers are duplicate-document
            // outcomes.
            messages[204] = "Rejeição: Duplicidade de NF-e";
            messages[205] = "Rejeição: NF-e está denegada na base de dados da SEFAZ";
            messages[206] = "Rejeição: Numeração da NF-e já está inutilizada na Base de dados da SEFAZ";
            messages[207] = "Rejeição: CNPJ do emitente inválido";
            messages[208] = "Rejeição: CNPJ do destinatário inválido";
            messages[209] = "Rejeição: IE do emitente inválida";
            messages[210] = "Rejeição: IE do destinatário inválida";
            messages[211] = "Rejeição: IE do substituto inválida";
            messages[212] = "Rejeição: Data de emissão NF-e posterior a data de recebimento";
            messages[213] = "Rejeição: CNPJ-Base do Emitente difere do CNPJ-Base do Certificado Digital";
            messages[214] = "Rejeição: Tamanho da mensagem excedeu o limite estabelecido";
            // Codes 215, 225, 516, 517, 565 and 568 are all XML schema failures, for a single
            // message, a batch, a missing root tag or a missing version attribute. Codes 242 and
            // 243 cover an invalid SOAP message and malformed XML.
            messages[215] = "Rejeição: Falha no schema XML";
            // Codes 216, 613 and 614 to 619 reject the access key. Codes 614 to 619 name the exact
            // part that failed, such as the state code, the year, the month, the CNPJ, the model
            // (must be 55) or a zero invoice number.
            messages[216] = "Rejeição: Chave de Acesso difere da cadastrada";
            messages[217] = "Rejeição: NF-e não consta na base de dados da SEFAZ";
            messages[218] = "Rejeição: NF-e já esta cancelada na base de dados da SEFAZ";
            messages[219] = "Rejeição: Circulação da NF-e verificada";
            messages[220] = "Rejeição: Prazo de Cancelamento Superior ao Previsto na Legislação";
            messages[221] = "Rejeição: Confirmado o recebimento da NF-e pelo destinatário";
            messages[222] = "Rejeição: Protocolo de Autorização de Uso difere do cadastrado";
            messages[223] = "Rejeição: CNPJ do transmissor do lote difere do CNPJ do transmissor da consulta";
            messages[224] = "Rejeição: A faixa inicial é maior que a faixa final";
            messages[225] = "Rejeição: Falha no Schema XML do lote de NFe";
            messages[226] = "Rejeição: Código da UF do Emitente diverge da UF autorizadora";
            messages[227] = "Rejeição: Erro na Chave de Acesso - Campo Id - falta a literal NFe";
            messages[228] = "Rejeição: Data de Emissão muito atrasada";
            messages[229] = "Rejeição: IE do emitente não informada";
            messages[230] = "Rejeição: IE do emitente não cadastrada";
            messages[231] = "Rejeição: IE do emitente não vinculada ao CNPJ";
            messages[232] = "Rejeição: IE do destinatário não informada";
            messages[233] = "Rejeição: IE do destinatário não cadastrada";
            messages[234] = "Rejeição: IE do destinatário não vinculada ao CNPJ";
            messages[235] = "Rejeição: Inscrição SUFRAMA inválida";
            messages[236] = "Rejeição: Chave de Acesso com dígito verificador inválido";
            messages[237] = "Rejeição: CPF do destinatário inválido";
            // Codes 238 and 239 reject the XML header version: 238 when it is above the version in
            // force, and 239 when it is not supported.
            messages[238] = "Rejeição: Cabeçalho - Versão do arquivo XML superior a Versão vigente";
            messages[239] = "Rejeição: Cabeçalho - Versão do arquivo XML não suportada";
            messages[240] = "Rejeição: Cancelamento/Inutilização - Irregularidade Fiscal do Emitente";
            messages[241] = "Rejeição: Um número da faixa já foi utilizado";
            messages[242] = "Rejeição: Mensagem SOAP inválida";
            messages[243] = "Rejeição: XML Mal Formado";
            messages[244] = "Rejeição: CNPJ do Certificado Digital difere do CNPJ da Matriz e do CNPJ do Emitente";
            messages[245] = "Rejeição: CNPJ Emitente não cadastrado";
            messages[246] = "Rejeição: CNPJ Destinatário não cadastrado";
            messages[247] = "Rejeição: Sigla da UF do Emitente diverge da UF autorizadora";
            messages[248] = "Rejeição: UF do Recibo diverge da UF autorizadora";
            messages[249] = "Rejeição: UF da Chave de Acesso diverge da UF autorizadora";
            messages[250] = "Rejeição: UF diverge da UF autorizadora";
            messages[251] = "Rejeição: UF/Município destinatário não pertence a SUFRAMA";
            messages[252] = "Rejeição: Ambiente informado diverge do Ambiente de recebimento";
            messages[253] = "Rejeição: Digito Verificador da chave de acesso composta inválida";
            messages[254] = "Rejeição: NF-e não possui NF referenciada";
            messages[255] = "Rejeição: NF-e possui mais de uma NF referenciada";
            messages[256] = "Rejeição: Uma NF-e da faixa já está inutilizada na Base de dados da SEFAZ";
            messages[257] = "Rejeição: Solicitante não habilitado para emissão da NF-e";
            messages[258] = "Rejeição: CNPJ da consulta inválido";
            messages[259] = "Rejeição: CNPJ da consulta não cadastrado como contribuinte na UF";
            messages[260] = "Rejeição: IE da consulta inválida";
            messages[261] = "Rejeição: IE da consulta não cadastrada como contribuinte na UF";
            messages[262] = "Rejeição: UF não fornece consulta por CPF";
            messages[263] = "Rejeição: CPF da consulta inválido";
            messages[264] = "Rejeição: CPF da consulta não cadastrado como contribuinte na UF";
            messages[265] = "Rejeição: Sigla da UF da consulta difere da UF do Web Service";
            messages[266] = "Rejeição: Série utilizada não permitida no Web Service";
            // The texts of 267, 357, 358, 688 and 689 contain the literal placeholder "[nRef:
            // xxx]". GetMessage returns the text exactly as stored, so any reference number has to
            // be inserted by the caller.
            messages[267] = "Rejeição: Chave de Acesso referenciada inexistente [nRef: xxx]";
            messages[268] = "Rejeição: NF Complementar referencia uma outra NF-e Complementar";
            messages[269] = "Rejeição: CNPJ/CPF Emitente da NF-e difere do CNPJ/CPF da NF Referenciada";
            messages[270] = "Rejeição: Código Município do Fato Gerador de ICMS inexistente";
            messages[271] = "Rejeição: Código Município do Fato Gerador: difere da UF do emitente";
            messages[272] = "Rejeição: Código Município do Emitente inexistente";
            messages[273] = "Rejeição: Código Município do Emitente: difere da UF do emitente";
            messages[274] = "Rejeição: Código Município do Destinatário inexistente";
            messages[275] = "Rejeição: Código Município do Destinatário: difere da UF do Destinatário";
            messages[276] = "Rejeição: Código Município do Local de Retirada inexistente";
            messages[277] = "Rejeição: Código Município do Local de Retirada: difere da UF do Local de Retirada";
            messages[278] = "Rejeição: Código Município do Local de Entrega inexistente";
            messages[279] = "Rejeição: Código Município do Local de Entrega: difere da UF do Local de Entrega";
            // Codes 280 to 286 reject the transmission certificate for being invalid, expired,
            // without a CNPJ, having a chain error, revoked, outside ICP-Brasil, or failing the
            // revocation-list (LCR) check. Codes 290 to 296 repeat the same seven cases, in the
            // same order, for the signing certificate, so a code minus 10 maps one family onto the
            // other. For example, 284 (transmitter revoked) pairs with 294 (signature certificate
            // revoked).
            messages[280] = "Rejeição: Certificado Transmissor inválido";
            messages[281] = "Rejeição: Certificado Transmissor Data Validade";
            messages[282] = "Rejeição: Certificado Transmissor sem CNPJ";
            messages[283] = "Rejeição: Certificado Transmissor - erro Cadeia de Certificação";
            messages[284] = "Rejeição: Certificado Transmissor revogado";
            messages[285] = "Rejeição: Certificado Transmissor difere ICP-Brasil";
            messages[286] = "Rejeição: Certificado Transmissor erro no acesso a LCR";
            messages[287] = "Rejeição: Código Município do Fato Gerador de ISSQN inexistente";
            messages[288] = "Rejeição: Código Município do Fato Gerador do Transporte inexistente";
            messages[289] = "Rejeição: Código da UF informada diverge da UF solicitada";
            messages[290] = "Rejeição: Certificado Assinatura inválido";
            messages[291] = "Rejeição: Certificado Assinatura Data Validade";
            messages[292] = "Rejeição: Certificado Assinatura sem CNPJ";
            messages[293] = "Rejeição: Certificado Assinatura - erro Cadeia de Certificação";
            messages[294] = "Rejeição: Certificado Assinatura revogado";
            messages[295] = "Rejeição: Certificado Assinatura difere ICP-Brasil";
            messages[296] = "Rejeição: Certificado Assinatura erro no acesso a LCR";
            // Codes 297 and 298 concern the signature itself rather than the certificate: 297
            // means the signature differs from the calculated one, and 298 means it does not
            // follow the system's standard.
            messages[297] = "Rejeição: Assinatura difere do calculado";
            messages[298] = "Rejeição: Assinatura difere do padrão do Sistema";
            // Codes 299 and 402 both require UTF-8: 299 for the header area and 402 for the data
            // area. Code 404 forbids namespace prefixes, and 587 requires the default NF-e
            // namespace only.
            messages[299] = "Rejeição: XML da área de cabeçalho com codificação diferente de UTF-8";
            messages[302] = "Rejeição: Irregularidade fiscal do destinatário";
            messages[303] = "Rejeição: Destinatário não habilitado a operar na UF";
            messages[304] = "Rejeição: Pedido de Cancelamento para NF-e com evento da Suframa";
            messages[305] = "Rejeição: Destinatário bloqueado na UF";
            messages[306] = "Rejeição: IE do destinatário não está ativa na UF";
            messages[307] = "Rejeição: Emitente bloqueado pela UF de destino, em operação com consumidor final";
            messages[308] = "Rejeição: CPF inválido para Responsável Técnico do receituário";
            messages[309] = "Rejeição: Nenhum item da NF-e é defensivo agrícola e informada receita de agrotóxico";
            messages[310] = "Rejeição: Informação indevida de Guia de Trânsito Animal";
            messages[311] = "Rejeição: Não Informada Guia de Trânsito Vegetal";
            messages[312] = "Rejeição: Informação Indevida de Guia de Trânsito Vegetal";
            // Codes 315 to 322 check referenced notes and producer counter-notes (contranota), for
            // example a referenced note with the same access key as the current one (316) or a
            // return of goods without a referenced document (321).
            messages[315] = "Rejeição: Data de Emissão anterior ao início da autorização de Nota Fiscal na UF";
            messages[316] = "Rejeição: Nota Fiscal referenciada com a mesma Chave de Acesso da Nota Fiscal atual";
            messages[317] = "Rejeição: NF modelo 1 referenciada com data de emissão inválida";
            messages[318] = "Rejeição: Contranota de Produtor sem Nota Fiscal referenciada";
            messages[319] = "Rejeição: Contranota de Produtor não pode referenciar somente Nota Fiscal de entrada";
            messages[320] = "Rejeição: Contranota de Produtor referência somente NF de outro emitente";
            messages[321] = "Rejeição: NF-e de devolução de mercadoria não possui documento fiscal referenciado";
            messages[322] = "Rejeição: NF de produtor referenciada com data de emissão inválida";
            messages[323] = "Rejeição: CNPJ autorizado para download inválido";
            messages[324] = "Rejeição: CNPJ do destinatário já autorizado para download";
            messages[325] = "Rejeição: CPF autorizado para download inválido";
            messages[326] = "Rejeição: CPF do destinatário já autorizado para download";
            messages[327] = "Rejeição: CFOP inválido para Nota Fiscal de devolução ou de retorno de mercadoria";
            messages[328] = "Rejeição: CFOP de devolução de mercadoria para NF-e que não é de devolução ou de retorno de mercadoria";
            // Codes 329 to 346 cover import and export data: DI/DSI numbers, AFRMM value, acquirer
            // CNPJ and state, drawback process numbers, and the indirect-export group with its
            // access-key and quantity checks.
            messages[329] = "Rejeição: Número da DI /DSI inválido";
            messages[330] = "Rejeição: Informar o Valor da AFRMM na importação por via marítima";
            messages[331] = "Rejeição: Informar o CNPJ do adquirente ou do encomendante nesta forma de importação";
            messages[332] = "Rejeição: CNPJ do adquirente ou do encomendante da importação inválido";
            messages[333] = "Rejeição: Informar a UF do adquirente ou do encomendante nesta forma de importação";
            messages[334] = "Rejeição: Número do processo de drawback não informado na importação";
            messages[335] = "Rejeição: Número do processo de drawback na importação inválido";
            messages[336] = "Rejeição: Informado o grupo de exportação no item para CFOP que não é de exportação";
            messages[337] = "Rejeição: CFOP inválido para emitente MEI (CRT=4)";
            messages[338] = "Rejeição: Número do processo de drawback não informado na exportação";
            messages[339] = "Rejeição: Número do processo de drawback na exportação inválido";
            messages[340] = "Rejeição: Não informado o grupo de exportação indireta no item";
            messages[341] = "Rejeição: Número do registro de exportação inválido";
            messages[342] = "Rejeição: Chave de Acesso informada na Exportação Indireta com DV inválido";
            messages[343] = "Rejeição: Modelo da NF-e informada na Exportação Indireta diferente de 55";
            messages[344] = "Rejeição: Duplicidade de NF-e informada na Exportação Indireta (Chave de Acesso informada mais de uma vez)";
            messages[345] = "Rejeição: Chave de Acesso informada na Exportação Indireta não consta como NF-e referenciada";
            messages[346] = "Rejeição: Somatório das quantidades informadas na Exportação Indireta não corresponde a quantidade total do item";
            messages[347] = "Rejeição: Informada IE do substituto tributário em operação com Exterior";
            messages[348] = "Rejeição: NFC-e com grupo RECOPI";
            messages[349] = "Rejeição: Número RECOPI não informado";
            messages[350] = "Rejeição: Número RECOPI inválido";
            // Codes 351 to 353 check the arithmetic of ICMS deferral under CST 51. The operation
            // ICMS must equal base times rate, the deferred ICMS must equal the operation ICMS
            // times the deferral percentage, and the ICMS due must be their difference. For
            // example, with a base of 1000 and a rate of 18, the operation ICMS is 180; a 50
            // percent deferral makes 90 deferred, leaving 90 due.
            messages[351] = "Rejeição: Valor do ICMS da Operação no CST=51 difere do produto BC e Alíquota";
            messages[352] = "Rejeição: Valor do ICMS Diferido no CST=51 difere do produto Valor ICMS Operação e percentual diferimento";
            messages[353] = "Rejeição: Valor do ICMS no CST=51 não corresponde a diferença do ICMS operação e ICMS diferido";
            messages[354] = "Rejeição: Informado grupo de devolução de tributos para NF-e que não tem finalidade de devolução";
            messages[355] = "Rejeição: Informar o local de saída do Pais no caso da exportação";
            messages[356] = "Rejeição: Informar o local de saída do Pais somente no caso da exportação";
            messages[357] = "Rejeição: Chave de Acesso do grupo de Exportação Indireta inexistente [nRef: xxx]";
            messages[358] = "Rejeição: Chave de Acesso do grupo de Exportação Indireta cancelada ou denegada [nRef: xxx]";
            messages[359] = "Rejeição: NF-e de venda a Órgão Público sem informar a Nota de Empenho";
            messages[360] = "Rejeição: NF-e com Nota de Empenho inválida para a UF.";
            messages[361] = "Rejeição: NF-e com Nota de Empenho inexistente na UF.";
            messages[362] = "Rejeição: Venda de combustível sem informação do Transportador";
            messages[363] = "Rejeição: IE do substituto tributário idêntica à IE do emitente ou do destinatário";
            // Codes 364 to 368 check ISS totals against the sum of the items. Codes 531 to 538,
            // 564 and 601 to 610 do the same for ICMS, ICMS-ST, freight, insurance, discount, IPI,
            // II, PIS, COFINS and the note total.
            messages[364] = "Rejeição: Total do valor da dedução do ISS difere do somatório dos itens";
            messages[365] = "Rejeição: Total de outras retenções difere do somatório dos itens";
            messages[366] = "Rejeição: Total do desconto incondicionado ISS difere do somatório dos itens";
            messages[367] = "Rejeição: Total do desconto condicionado ISS difere do somatório dos itens";
            messages[368] = "Rejeição: Total de ISS retido difere do somatório dos itens";
            messages[369] = "Rejeição: Não informado o grupo avulsa na emissão pelo Fisco";
            messages[370] = "Rejeição: Nota Fiscal Avulsa com tipo de emissão inválido";
            messages[372] = "Rejeição: Destinatário com identificação de estrangeiro com caracteres inválidos";
            messages[374] = "Rejeição: CFOP incompatível com o grupo de tributação";
            messages[375] = "Rejeição: NF-e com CFOP 5929 (Lançamento relativo a Cupom Fiscal) referência uma NFC-e";
            messages[376] = "Rejeição: Data do Desembaraço Aduaneiro inválida";
            messages[378] = "Rejeição: Grupo de Combustível sem a informação de Encerrante";
            messages[379] = "Rejeição: Grupo de Encerrante na NF-e (modelo 55) para CFOP diferente de venda de combustível para consumidor final";
            messages[380] = "Rejeição: Valor do Encerrante final não é superior ao Encerrante inicial";
            messages[387] = "Rejeição: Código de Enquadramento Legal do IPI inválido";
            messages[388] = "Rejeição: Código de Situação Tributária do IPI incompatível com o Código de Enquadramento Legal do IPI";
            messages[389] = "Rejeição: Código Município ISSQN inexistente";
            messages[391] = "Rejeição: Não informados os dados do cartão de crédito / débito nas Formas de Pagamento da Nota Fiscal";
            messages[392] = "Rejeição: Não informados os dados da operação de pagamento por cartão de crédito / débito";
            messages[393] = "Rejeição: NF-e com o grupo de Informações Suplementares";
            // Codes 396 to 400 reject QR-Code parameters that are missing, diverge from the note,
            // carry an unexpected version, identify the recipient when the note has none, or are
            // not hexadecimal. Codes 462 to 464 add the CSC identifier checks and the hash check.
            messages[396] = "Rejeição: Parâmetro do QR - Code inexistente";
            messages[397] = "Rejeição: Parâmetro do QR - Code divergente da Nota Fiscal";
            messages[398] = "Rejeição: Parâmetro nVersao do QR - Code difere do previsto";
            messages[399] = "Rejeição: Parâmetro de Identificação do destinatário no QR - Code para Nota Fiscal sem identificação do destinatário";
            messages[400] = "Rejeição: Parâmetro do QR - Code não está no formato hexadecimal";
            messages[401] = "Rejeição: CPF do emitente inválido";
            messages[402] = "Rejeição: XML da área de dados com codificação diferente de UTF-8";
            messages[403] = "Rejeição: O grupo de informações da NF-e avulsa é de uso exclusivo do Fisco";
            messages[404] = "Rejeição: Uso de prefixo de namespace não permitido";
            messages[405] = "Rejeição: Código do país do emitente: dígito inválido";
            messages[406] = "Rejeição: Código do país do destinatário: dígito inválido";
            messages[407] = "Rejeição: O CPF só pode ser informado no campo emitente para a NF-e avulsa";
            messages[408] = "Rejeição: Evento não disponível para Autor pessoa física";
            // Codes 409 to 411 reject the SOAP header element nfeCabecMsg: the cUF field is
            // missing, the state is not served by this web service, or versaoDados is missing.
            messages[409] = "Rejeição: Campo cUF inexistente no elemento nfeCabecMsg do SOAP Header";
            messages[410] = "Rejeição: UF informada no campo cUF não é atendida pelo Web Service";
            messages[411] = "Rejeição: Campo versaoDados inexistente no elemento nfeCabecMsg do SOAP Header";
            messages[413] = "Rejeição: Tempo expirado para cancelar o registro de saída";
            messages[414] = "Rejeição: Não existe registro de saída ativo para a chave de acesso informada";
            messages[417] = "Rejeição: Total do ICMS superior ao valor limite estabelecido";
            messages[418] = "Rejeição: Total do ICMS ST superior ao valor limite estabelecido";
            // The text of 419 carries the word "Rejeição:" twice. It is returned as stored, so a
            // caller that strips one leading prefix will still show a second one.
            messages[419] = "Rejeição: Rejeição: Contribuinte não autorizado";
            messages[420] = "Rejeição: Cancelamento para NF-e já cancelada";

            // Codes 434 to 443 cover the intermediary indicator and payment data: a missing or
            // undue intermediary, payment method codes, the payment institution's CNPJ, the
            // description required for method 99, and card brand codes.
            messages[434] = "Rejeição: NF-e sem indicativo do intermediador";
            messages[435] = "Rejeição: NF-e não pode ter o indicativo do intermediador";
            messages[436] = "Rejeição: Código do meio de pagamento inexistente";
            messages[437] = "Rejeição: CNPJ da instituição de pagamento inválido";
            messages[438] = "Rejeição: Obrigatória as informações do intermediador da transação para operação por site de terceiros";
            messages[439] = "Rejeição: Informações do intermediador da transação para operação por site de terceiros preenchido indevidamente";
            messages[440] = "Rejeição: CNPJ do intermediador da transação inválido";
            messages[441] = "Rejeição: Descrição do pagamento obrigatória para meio de pagamento 99-outros";
            messages[442] = "Rejeição: Descrição do pagamento não permitida";
            messages[443] = "Rejeição: Código da bandeira de operadora de cartão de crédito e/ou débito inexistente";

            //NTs validadas a partir de 1/10/2018 (Publicado no manual 6.00)
            messages[446] = "Rejeição: Informado CEST inexistente [nItem:nnn]";

            //NTs validadas a partir de 1/10/2018 (Publicado no manual 6.00b)
            messages[450] = "Rejeição: Modelo da NF-e diferente de 55";
            // Codes 450 to 460 reject the model (must be 55), the issuing process, the receipt's
            // authorizer type, the voiding year (no later than the current year and no earlier
            // than 2006), the event author's body, and event cancellation or protocol mismatches.
            messages[451] = "Rejeição: Processo de emissão informado inválido";
            messages[452] = "Rejeição: Tipo Autorizador do Recibo diverge do Órgão Autorizador";
            messages[453] = "Rejeição: Ano de inutilização não pode ser superior ao Ano atual";
            messages[454] = "Rejeição: Ano de inutilização não pode ser inferior a 2006";
            messages[455] = "Rejeição: Órgão Autor do evento diferente da UF da Chave de Acesso";
            messages[459] = "Rejeição: Cancelamento de Evento inexistente";
            messages[460] = "Rejeição: Protocolo do Evento difere do cadastrado";

            //NTs validadas a partir de 4/3/2019 (Publicado no manual 6.00c)
            messages[461] = "Rejeição: Informado campos de percentual de GLP e/ou GLGNn e/ou GLGNi para produto diferente de GLP";
            // Code 461 concerns the GLP, GLGNn and GLGNi percentage fields; 855 later requires
            // those percentages to sum to 1. Code 465 rejects an unknown FCI control number, and
            // 466 rejects an incompatible author type on an event.
            messages[462] = "Rejeição: Código Identificador do CSC no QR - Code não cadastrado na SEFAZ";
            messages[463] = "Rejeição: Código Identificador do CSC no QR - Code foi revogado pela empresa";
            messages[464] = "Rejeição: Código de Hash no QR - Code difere do calculado";
            messages[465] = "Rejeição: Número de Controle da FCI inexistente";
            messages[466] = "Rejeição: Evento com Tipo de Autor incompatível";

            //NTs validadas a partir de 6/10/2019 (Publicado no manual 6.00d)
            messages[467] = "Rejeição: Dados da NF-e divergentes do EPEC";
            // Codes 467, 468, 484, 485, 661, 662, 691 and 692 all concern EPEC contingency. They
            // reject data that diverges from the EPEC, issue type 4 without an EPEC, a wrong issue
            // type at position 35 of the key, duplicate EPEC numbering, an NF-e already existing
            // for the EPEC number, or a voided number.
            messages[468] = "Rejeição: NF-e com Tipo Emissão = 4, sem EPEC correspondente";
            messages[475] = "Rejeição: Operação não permitida para não contribuinte [nItem:999]";

            //NT2019.001
            messages[478] = "Rejeição: Local de entrega não informado para faturamento direto de veículos novos";

            //NT2019.001 v1.30
            messages[479] = "Rejeição: Data de Emissão anterior a data de credenciamento ou anterior a Data de Abertura do estabelecimento";

            //Eliminadas outras NTs 2019.001
            messages[480] = "Rejeição: Código Município do Emitente diverge do cadastrado na UF";
            messages[481] = "Rejeição: Código Regime Tributário do emitente diverge do cadastro na SEFAZ";
            messages[482] = "Rejeição: Código do Município do Destinatário diverge do cadastrado na UF";

            //NT2019.001 v1.45
            messages[483] = "Rejeição: Valor do desconto maior que valor do produto";

            //Validações não implantadas nas aplicações
            messages[484] = "Rejeição: Chave de Acesso com tipo de emissão diferente de 4 (posição 35 da Chave de Acesso)";
            messages[485] = "Rejeição: Duplicidade de numeração do EPEC (Modelo, CNPJ, Série e Número)";
            // Codes 486 to 488 reject a missing authorization group where the state requires the
            // accounting office to be identified, an unregistered accounting office, and sales
            // incompatible with the company size.
            messages[486] = "Rejeição: Não informado o Grupo de Autorização para UF que exige a identificação do Escritório de Contabilidade na Nota Fiscal";
            messages[487] = "Rejeição: Escritório de Contabilidade não cadastrado na SEFAZ";
            messages[488] = "Rejeição: Vendas do Emitente incompatíveis com o Porte da Empresa";
            messages[489] = "Rejeição: CNPJ informado inválido (DV ou zeros)";
            messages[490] = "Rejeição: CPF informado inválido (DV ou zeros)";
            // Codes 491 to 494 reject an event's tpEvento, verEvento, schema or access key. Codes
            // 572 to 580 check the event's ID composition, duplicates, author and dates, and 594
            // to 596 check the sequence number, justification and deadline.
            messages[491] = "Rejeição: O tpEvento informado inválido";
            messages[492] = "Rejeição: O verEvento informado inválido";
            messages[493] = "Rejeição: Evento não atende o Schema XML específico";
            messages[494] = "Rejeição: Chave de Acesso inexistente";
            messages[496] = "Rejeição: Informado Duplicata Mercantil como Forma de Pagamento";
            // Code 501 has the same meaning as 220 (cancellation deadline exceeded), with
            // different capitalization. Callers that treat one as an expired cancellation deadline
            // should match both numbers.
            messages[501] = "Rejeição: Prazo de cancelamento superior ao previsto na Legislação";
            messages[502] = "Rejeição: Erro na Chave de Acesso - Campo Id não corresponde à concatenação dos campos correspondentes";
            // Code 503 limits the SCAN contingency to series 900 to 999, and 554 requires the
            // normal series range 0 to 899. The two ranges do not overlap, so a series number fits
            // at most one of them.
            messages[503] = "Rejeição: Série utilizada fora da faixa permitida no SCAN (900-999)";
            messages[504] = "Rejeição: Data de Entrada/Saída posterior ao permitido";
            messages[505] = "Rejeição: Data de Entrada/Saída anterior ao permitido";
            messages[506] = "Rejeição: Data de Saída menor que a Data de Emissão";
            messages[507] = "Rejeição: Grupo de informações sobre o Crédito Presumido não permitido";
            messages[508] = "Rejeição: CST incompatível na operação com Não Contribuinte";
            // The text of 509 contains an escaped quote pair around 9999999. The stored string has
            // real double-quote characters, which matters if the text is embedded in JSON, XML
            // attributes or other quoted output. Code 513 and code 515 require the same 9999999
            // municipality code when the pickup or delivery state is EX.
            messages[509] = "Rejeição: Informado código de município diferente de \"9999999\" para operação com o exterior";
            // Codes 510 and 511 tie foreign operations to country code 1058 (Brasil). A foreign
            // operation must not use 1058 or leave it blank (510), and a non-foreign one must use
            // it (511).
            messages[510] = "Rejeição: Operação com Exterior e Código País destinatário é 1058 (Brasil) ou não informado";
            messages[511] = "Rejeição: Não é de Operação com Exterior e Código País destinatário difere de 1058 (Brasil)";
            messages[512] = "Rejeição: CNPJ do Local de Retirada inválido";
            messages[513] = "Rejeição: Código Município do Local de Retirada deve ser 9999999 para UF retirada = EX";
            messages[514] = "Rejeição: CNPJ do Local de Entrega inválido";
            messages[515] = "Rejeição: Código Município do Local de Entrega deve ser 9999999 para UF entrega = EX";
            messages[516] = "Rejeição: Falha no schema XML – inexiste a tag raiz esperada para a mensagem";
            messages[517] = "Rejeição: Falha no schema XML – inexiste atributo versao na tag raiz da mensagem";
            // Codes 518 to 523 check that the CFOP direction (entry or exit, intrastate,
            // interstate or foreign) agrees with the note type and with the states of issuer and
            // recipient.
            messages[518] = "Rejeição: CFOP de entrada para NF-e de saída";
            messages[519] = "Rejeição: CFOP de saída para NF-e de entrada";
            messages[520] = "Rejeição: CFOP de Operação com Exterior e UF destinatário difere de EX";
            messages[521] = "Rejeição: CFOP de Operação Estadual e UF do emitente difere da UF do destinatário para destinatário contribuinte do ICMS.";
            // The texts of 522, 524, 683 and 782 end with a trailing space after the placeholder.
            // Exact-string comparisons or fixed-width layouts have to account for that last
            // character.
            messages[522] = "Rejeição: Chave de Acesso referenciada com UF inválida[nOcor:nnn] ";
            messages[523] = "Rejeição: CFOP não é de Operação Estadual e UF emitente igual a UF destinatário.";
            messages[524] = "Rejeição: Chave de Acesso referenciada com Ano-Mês inválido[nOcor:nnn] ";
            messages[525] = "Rejeição: CFOP de Importação e não informado dados da DI";
            messages[526] = "Rejeição: Ano-Mês da Chave de Acesso com atraso superior a 6 meses em relação ao Ano-Mês atual";
            messages[527] = "Rejeição: Operação de Exportação com informação de ICMS incompatível";
            messages[528] = "Rejeição: Valor do ICMS difere do produto BC e Alíquota";
            messages[529] = "Rejeição: CST incompatível na operação com Contribuinte Isento de Inscrição Estadual";
            messages[530] = "Rejeição: Operação com tributação de ISSQN sem informar a Inscrição Municipal";
            messages[531] = "Rejeição: Total da BC ICMS difere do somatório dos itens";
            messages[532] = "Rejeição: Total do ICMS difere do somatório dos itens";
            messages[533] = "Rejeição: Total da BC ICMS-ST difere do somatório dos itens";
            messages[534] = "Rejeição: Total do ICMS-ST difere do somatório dos itens";
            messages[535] = "Rejeição: Total do Frete difere do somatório dos itens";
            messages[536] = "Rejeição: Total do Seguro difere do somatório dos itens";
            messages[537] = "Rejeição: Total do Desconto difere do somatório dos itens";
            messages[538] = "Rejeição: Total do IPI difere do somatório dos itens";
            messages[539] = "Rejeição: Duplicidade de NF-e, com diferença na Chave de Acesso";
            messages[540] = "Rejeição: CPF do Local de Retirada inválido";
            messages[541] = "Rejeição: CPF do Local de Entrega inválido";
            messages[542] = "Rejeição: CNPJ do Transportador inválido";
            messages[543] = "Rejeição: CPF do Transportador inválido";
            messages[544] = "Rejeição: IE do Transportador inválida";
            // Codes 545 to 546, 566, 567 and 581 reject a return note whose total, ICMS, FCP or
            // destination-state ICMS is higher than in the note being returned.
            messages[545] = "Rejeição: NF-e de devolução com valor total superior a NF-e devolvida";
            messages[546] = "Rejeição: NF-e de devolução com valor do ICMS superior a NF-e devolvida";
            messages[547] = "Rejeição: Dígito Verificador da Chave de Acesso da NF-e Referenciada inválido";
            messages[548] = "Rejeição: CNPJ da NF referenciada inválido.";
            messages[549] = "Rejeição: CNPJ da NF referenciada de produtor inválido.";
            messages[550] = "Rejeição: CPF da NF referenciada de produtor inválido.";
            messages[551] = "Rejeição: IE da NF referenciada de produtor inválido.";
            messages[552] = "Rejeição: Dígito Verificador da Chave de Acesso do CT-e Referenciado inválido";
            messages[553] = "Rejeição: Tipo autorizador do recibo diverge do Órgão Autorizador.";
            messages[554] = "Rejeição: Série difere da faixa 0-899";
            messages[555] = "Rejeição: Tipo autorizador do protocolo diverge do Órgão Autorizador.";
            // Codes 556 to 558 and 569 to 571 check contingency entry: the justification must be
            // present only for contingency issue types, the contingency date must not be after
            // receipt or too old, and issue types 3, 6 and 7 are tied to SCAN/SVC.
            messages[556] = "Rejeição: Justificativa de entrada em contingência não deve ser informada para tipo de emissão normal.";
            messages[557] = "Rejeição: A Justificativa de entrada em contingência deve ser informada.";
            messages[558] = "Rejeição: Data de entrada em contingência posterior a data de recebimento.";
            messages[559] = "Rejeição: UF do Transportador não informada";
            messages[560] = "Rejeição: CNPJ base do emitente difere do CNPJ base da primeira NF-e do lote recebido";
            messages[561] = "Rejeição: Mês de Emissão informado na Chave de Acesso difere do Mês de Emissão da NF-e";
            messages[562] = "Rejeição: Código Numérico  informado na Chave de Acesso difere do Código Numérico da NF-e";
            messages[563] = "Rejeição: Já existe pedido de Inutilização com a mesma faixa de inutilização";
            messages[564] = "Rejeição: Total do Produto / Serviço difere do somatório dos itens";
            messages[565] = "Rejeição: Falha no schema XML – inexiste a tag raiz esperada para o lote de NF-e";
            messages[566] = "Rejeição: NF-e de devolução com valor do FCP superior a NF-e devolvida";
            messages[567] = "Rejeição: NF-e de devolução com valor do ICMS da UF Destino superior a NF-e devolvida";
            messages[568] = "Rejeição: Falha no schema XML – inexiste atributo versao na tag raiz do lote de NF-e";
            messages[569] = "Rejeição: Data de entrada em contingência muito atrasada";
            messages[570] = "Rejeição: Tipo de Emissão 3, 6 ou 7 só é válido nas contingências SCAN/SVC";
            messages[571] = "Rejeição: O tpEmis informado diferente de 3 para contingência SCAN";
            // The text of 572 uses typographic quotes around ID, unlike the straight quotes
            // elsewhere. The ID it describes is "ID" followed by tpEvento, chNFe and nSeqEvento.
            messages[572] = "Rejeição: Erro Atributo ID do evento não corresponde a concatenação dos campos (“ID” + tpEvento + chNFe + nSeqEvento)";
            messages[573] = "Rejeição: Duplicidade de Evento";
            messages[574] = "Rejeição: Autor do evento diverge do emitente da NF-e";
            messages[575] = "Rejeição: Autor do evento diverge do destinatário da NF-e";
            messages[576] = "Rejeição: O autor do evento não é um órgão autorizado a gerar o evento";
            messages[577] = "Rejeição: A data do evento não pode ser menor que a data de emissão da NF-e";
            messages[578] = "Rejeição: A data do evento não pode ser maior que a data do processamento";
            messages[579] = "Rejeição: A data do evento não pode ser menor que a data de autorização para NF-e não emitida em contingência";
            messages[580] = "Rejeição: O evento exige uma NF-e autorizada";
            messages[581] = "Rejeição: NF-e de devolução com valor do FCP da UF Destino superior a NF-e devolvida";
            // Codes 582, 584 and 586 reject requests that the SVC contingency cannot handle: an
            // unserved state, an incompatible tpEmis, or an unavailable service.
            messages[582] = "Rejeição: UF não atendida pela SVC";
            messages[584] = "Rejeição: tpEmis informado é incompatível com a SVC";
            messages[586] = "Rejeição: Serviço não disponível na SVC";

            messages[587] = "Rejeição: Usar somente o namespace padrão da NF-e";
            messages[588] = "Rejeição: Não é permitida a presença de caracteres de edição no início/fim da mensagem ou entre as tags da mensagem";
            messages[589] = "Rejeição: Número do NSU informado superior ao maior NSU da base de dados da SEFAZ";
            // Codes 590 and 591 enforce the split between CST and CSOSN. Issuers with CRT 1 or 4
            // must use CSOSN, and all others must use CST.
            messages[590] = "Rejeição: Informado CST para emissor do Simples Nacional (CRT=1 ou 4)";
            messages[591] = "Rejeição: Informado CSOSN para emissor que não é do Simples Nacional (CRT diferente de 1 ou 4) [nItem:nnn]";
            messages[592] = "Rejeição: A NF-e deve ter pelo menos um item de produto sujeito ao ICMS";
            messages[593] = "Rejeição: CNPJ-Base consultado difere do CNPJ-Base do Certificado Digital";

            messages[594] = "Rejeição: O número de sequência do evento informado é maior que o permitido";
            messages[595] = "Rejeição: Obrigatória a informação da justificativa do evento.";
            messages[596] = "Rejeição: Evento apresentado fora do prazo";
            messages[597] = "Rejeição: CFOP de Importação e não informado dados de IPI";
            // The text of 598 quotes, in capitals, the exact recipient name required in the
            // homologation environment. It is the longest text in the catalogue, so screens with
            // fixed widths may need to truncate or wrap it.
            messages[598] = "Rejeição: NF-e emitida em ambiente de homologação com Razão Social do destinatário diferente de NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
            messages[599] = "Rejeição: CFOP de Importação e não informado dados de II";
            messages[600] = "Rejeição: CSOSN incompatível na operação com Não Contribuinte";
            messages[601] = "Rejeição: Total do II difere do somatório dos itens";
            messages[602] = "Rejeição: Total do PIS difere do somatório dos itens sujeitos ao ICMS";
            messages[603] = "Rejeição: Total do COFINS difere do somatório dos itens sujeitos ao ICMS";
            messages[604] = "Rejeição: Total do vOutro difere do somatório dos itens";
            messages[605] = "Rejeição: Total do vServ difere do somatório do vProd dos itens sujeitos ao ISSQN";
            messages[606] = "Rejeição: Total do vBC do ISS difere do somatório dos itens";
            messages[607] = "Rejeição: Total do ISS difere do somatório dos itens";
            messages[608] = "Rejeição: Total do PIS difere do somatório dos itens sujeitos ao ISSQN";
            messages[609] = "Rejeição: Total do COFINS difere do somatório dos itens sujeitos ao ISSQN";
            messages[610] = "Rejeição: Total da NF difere do somatório dos Valores compõe o valor Total da NF";
            // Codes 611 and 612 reject invalid GTIN values for the commercial and taxable units.
            // Codes 882 to 896 later split GTIN problems into prefix, missing-value, pairing and
            // CCG registry checks.
            messages[611] = "Rejeição: GTIN (cEAN) inválido";
            messages[612] = "Rejeição: GTIN da unidade tributável (cEANTrib) inválido";
            messages[613] = "Rejeição: Chave de Acesso difere da existente em BD";
            messages[614] = "Rejeição: Chave de Acesso inválida (Código UF inválido)";
            messages[615] = "Rejeição: Chave de Acesso inválida (Ano menor que 06 ou Ano maior que Ano corrente)";
            messages[616] = "Rejeição: Chave de Acesso inválida (Mês menor que 1 ou Mês maior que 12)";
            messages[617] = "Rejeição: Chave de Acesso inválida (CNPJ zerado ou digito inválido)";
            messages[618] = "Rejeição: Chave de Acesso inválida (modelo diferente de 55)";
            messages[619] = "Rejeição: Chave de Acesso inválida (número NF = 0)";

            // Codes 621 to 624 mirror the CNPJ registry checks 245, 246, 231 and 234 for issuers
            // and recipients identified by CPF.
            messages[621] = "Rejeição: CPF Emitente não cadastrado";
            messages[622] = "Rejeição: IE Emitente não vinculada ao CPF";
            messages[623] = "Rejeição: CPF Destinatário não cadastrado";
            messages[624] = "Rejeição: IE Destinatário não vinculada ao CPF";
            messages[625] = "Rejeição: Inscrição SUFRAMA deve ser informada na venda com isenção para ZFM";
            messages[626] = "Rejeição: CFOP de operação isenta para ZFM diferente do previsto";
            messages[627] = "Rejeição: O valor do ICMS desonerado deve ser informado";
            messages[628] = "Rejeição: Total da NF superior ao valor limite estabelecido pela SEFAZ";
            // Codes 629 and 630 check that the product value equals unit value times quantity.
            // Code 629 uses the commercial unit and 630 uses the taxable unit. For example, a
            // quantity of 3 at 10.00 each must give 30.00.
            messages[629] = "Rejeição: Valor do Produto difere do produto Valor Unitário de Comercialização e Quantidade Comercial";
            messages[630] = "Rejeição: Valor do Produto difere do produto Valor Unitário de Tributação e Quantidade Tributável";
            messages[631] = "Rejeição: CNPJ-Base do Destinatário difere do CNPJ-Base do Certificado Digital";

            //---Downloads NF-e
            messages[632] = "Rejeição: Solicitação fora de prazo, a NF-e não está mais disponível para download";
            // Codes 632 to 646 and 653 to 656 relate to NF-e downloads and related queries. They
            // cover requests outside the deadline, a missing recipient manifestation, a different
            // CNPJ root, permission to query, and cancelled or denied notes.
            messages[633] = "Rejeição: NF-e indisponível para download devido a ausência de Manifestação do Destinatário";
            messages[634] = "Rejeição: Destinatário da NF-e não tem o mesmo CNPJ raiz do solicitante do download";
            messages[635] = "Rejeição: NF-e com mesmo número e série já transmitida e aguardando processamento";
            messages[636] = "Rejeição: O tipo do evento de cancelamento não corresponde ao tipo do evento a ser cancelado";
            messages[637] = "Rejeição: ID do evento(idPedido) inválido";
            // Codes 638 and 639 both name a limit of 20 unanswered extension requests, for the
            // first and the second deadline. The number 20 is part of the text only; nothing here
            // counts requests.
            messages[638] = "Rejeição: A quantidade de Pedidos de Prorrogação 1º prazo excede o valor limite de 20 Pedidos de Prorrogação autorizados e sem resposta do Fisco";
            messages[639] = "Rejeição: A quantidade de Pedidos de Prorrogação 2° prazo excede o valor limite de 20 Pedidos de Prorrogação autorizados e sem resposta do Fisco";
            messages[640] = "Rejeição: CNPJ/CPF do interessado não possui permissão para consultar esta NF-e";
            messages[641] = "Rejeição: NF-e indisponível para o emitente";
            messages[642] = "Rejeição: Falha na Consulta do Registro de Passagem, tente novamente após 5 minutos";
            messages[645] = "Rejeição: CNPJ do Certificado Digital não é emitente de NF-e";
            messages[646] = "Rejeição: NF-e Cancelada, arquivo indisponível para download";
            //---Downloads NF-e

            //---Eventos do destinatário
            messages[650] = "Rejeição: Evento de \"Ciência da Operação\" para NF-e Cancelada ou Denegada";
            // Codes 650 and 651 contain escaped quotes around the event names. Code 655 uses the
            // same quoting and has no "Rejeição:" prefix even though it describes a refused
            // acknowledgement.
            messages[651] = "Rejeição: Evento de \"Desconhecimento da Operação\" para NF-e Cancelada ou Denegada";
            //---Eventos do destinatário

            //NT2019.001 v1.60 (implantado na versão 5.0)
            messages[652] = "Rejeição: informado indicador de desoneração inválido para a ZFM [nItem: 999]";

             //---Downloads NF-e
            messages[653] = "Rejeição: NF-e Cancelada, arquivo indisponível para download";
            // Code 653 has exactly the same text as 646 (cancelled NF-e, file unavailable for
            // download). A caller that turns text back into a code cannot tell them apart, so
            // lookups should stay by number.
            messages[654] = "Rejeição: NF-e Denegada, arquivo indisponível para download";
            messages[655] = "Evento de \"Ciência da Operação\" informado após a Manifestação final do destinatário (Confirmação da Operação, Operação não Realizada ou Desconhecimento)";
            messages[656] = "Rejeição: Consumo indevido";

            //NT2019.001 v1.60 (implantado na versão 5.0)
            messages[657] = "Rejeição: Data de Pagamento inválida [nOcor:999 [nOcor:999]";

            messages[659] = "Rejeição: Ano-Mês da Data de Emissão diverge do Ano-Mês da Chave de Acesso";
            messages[660] = "Rejeição: CFOP de Combustível e não informado grupo de combustível";
            messages[661] = "Rejeição: NF-e já existente para o número do EPEC informado";
            messages[662] = "Rejeição: Numeração do EPEC está inutilizada na Base de Dados da SEFAZ";

            //NT2019.001 v1.80 (implantado na versão 6.00)
            messages[663] = "Rejeição: Alíquota do ICMS com valor superior a 4 por cento na operação de saída interestadual com produtos importados";

            //NT2020.002
            messages[664] = "Rejeição: Informado código de crédito presumido (cCredPresumido) incorreto, inexistente ou incompatível na UF [nItem: nnn]";
            // Codes 664 to 666 reject tax-benefit and presumed-credit codes (cCredPresumido,
            // cBenefRBC). Code 665 applies only when the base-reduction percentage is greater than
            // zero in the deferral group, so a zero percentage does not trigger it.
            messages[665] = "Rejeição: Não informado código de benefício fiscal de redução de BC (cBenefRBC) quando percentual de redução de BC for maior que zero no grupo de tributação de diferimento [nItem: nnn]";
            messages[666] = "Rejeição: Informado código de benefício fiscal de redução de BC (cBenefRBC) incorreto, inexistente ou incompatível na UF [nItem: nnn]";

            // Codes 678 to 692 check referenced documents: state, model, duplicate keys, duplicate
            // notes and coupons, referenced complementary notes that are cancelled or denied, and
            // producer IE links.
            messages[678] = "Rejeição: NF referenciada com UF diferente desta NF-e";
            messages[679] = "Rejeição: Chave de Acesso referenciada com Modelo inválido[nOcor:nnn]";
            messages[680] = "Rejeição: Chave de Acesso referenciada em duplicidade na NF-e [nOcor:nnn]";
            messages[681] = "Rejeição: Duplicidade de NF referenciada (CNPJ, Modelo, Série e Número)";
            messages[682] = "Rejeição: Duplicidade de NF de Produtor referenciada (IE, Modelo, Série e Número)";
            messages[683] = "Rejeição: Chave de Acesso referenciada com Número inválido[nOcor:nnn] ";
            messages[684] = "Rejeição: Duplicidade de Cupom Fiscal referenciado (Modelo, Número e Ordem e COO)";
            messages[685] = "Rejeição: Total do Valor Aproximado dos Tributos difere do somatório dos itens";
            messages[686] = "Rejeição: NF Complementar referencia uma NF-e cancelada";
            messages[687] = "Rejeição: NF Complementar referencia uma NF-e denegada";
            messages[688] = "Rejeição: NF referenciada de Produtor com IE inexistente [nRef: xxx]";
            messages[689] = "Rejeição: NF referenciada de Produtor com IE não vinculada ao CNPJ/CPF informado [nRef: xxx]";
            // Code 690 blocks cancellation when a CT-e or MDF-e exists. Codes 304, 826, 939 and
            // 940 block it for Suframa, delivery, export-registration and financial events, so a
            // refused cancellation can come from any of these numbers.
            messages[690] = "Rejeição: Pedido de Cancelamento para NF-e com CT-e ou MDF-e";
            messages[691] = "Rejeição: Chave de Acesso da NFe diverge da Chave de Acesso do EPEC";
            messages[692] = "Rejeição: Existe EPEC registrado para esta Série e Número";
            //NT2020.002 (Versão 6.00)
            messages[693] = "Rejeição: Alíquota de ICMS superior a definida para a operação interestadual";
            messages[694] = "Rejeição: Não informado o grupo de ICMS para a UF de destino [nItem:999]";
            messages[695] = "Rejeição: Informado indevidamente o grupo de ICMS para a UF de destino";
            messages[696] = "Rejeição: Operação com não contribuinte deve indicar operação com consumidor final";
            messages[697] = "Rejeição: Alíquota interestadual do ICMS com origem diferente do previsto";
            messages[698] = "Rejeição: Alíquota interestadual do ICMS incompatível com as UF envolvidas na operação";
            messages[699] = "Rejeição: Percentual do ICMS Interestadual para a UF de destino difere do previsto para o ano da Data de Emissão";
            // Codes 700, 723 and 744 compare monophasic ICMS taxed quantities with the item sums.
            // They are scattered among the NFC-e texts but belong with the monophasic totals 967
            // to 969.
            messages[700] = "Rejeição: Total da quantidade tributada do ICMS monofásico próprio difere do somatório dos itens.";
            messages[701] = "Rejeição: Não informado Nota Fiscal referenciada (CFOP de Exportação Indireta)";

            //NFC-e (Versão 7.00)
            messages[702] = "Rejeição: NFC-e não é aceita pela UF do Emitente";
            // Codes 702 to 792 are mostly NFC-e (model 65) rules. They cover what a consumer note
            // may not carry: entry operations, interstate or foreign operations, transport,
            // billing, vehicles, medicines, weapons, fuel, IPI and II. They also set requirements
            // such as payment groups, recipient identification and model 65.
            messages[703] = "Rejeição: Data-Hora de Emissão posterior ao horário de recebimento";
            messages[704] = "Rejeição: NFC-e com Data-Hora de emissão atrasada";
            messages[705] = "Rejeição: NFC-e com data de entrada/saída";
            messages[706] = "Rejeição: NFC-e para operação de entrada";
            messages[707] = "Rejeição: NFC-e para operação interestadual ou com o exterior";
            messages[708] = "Rejeição: NFC-e não pode referenciar documento fiscal";
            messages[709] = "Rejeição: NFC-e com formato de DANFE inválido";
            messages[710] = "Rejeição: NF-e com formato de DANFE inválido";
            messages[711] = "Rejeição: NF-e com contingência off-line";
            messages[712] = "Rejeição: NFC-e com contingência off-line para a UF";
            // Code 713 requires issue type 6 or 7 for the SVC that was accessed, and 714 rejects
            // an NFC-e with a DPEC contingency that does not exist.
            messages[713] = "Rejeição: Tipo de Emissão diferente de 6 ou 7 para contingência da SVC acessada";
            messages[714] = "Rejeição: NFC-e com contingência DPEC inexistente";
            messages[715] = "Rejeição: NFC-e com finalidade inválida";
            messages[716] = "Rejeição: NFC-e em operação não destinada a consumidor final";
            messages[717] = "Rejeição: NFC-e em operação não presencial";
            messages[718] = "Rejeição: NFC-e não deve informar IE de Substituto Tributário";
            messages[719] = "Rejeição: NF-e sem a identificação do destinatário";
            messages[720] = "Rejeição: Na operação com Exterior deve ser informada tag idEstrangeiro";
            messages[721] = "Rejeição: Operação interestadual deve informar CNPJ ou CPF.";
            messages[722] = "Rejeição: Operação interna com idEstrangeiro informado deve ser presencial";
            messages[723] = "Rejeição: Total da quantidade tributada do ICMS monofásico sujeito a retenção difere do somatório dos itens.";
            messages[724] = "Rejeição: NF-e sem o nome do destinatário";
            messages[725] = "Rejeição: NFC-e com CFOP inválido";
            messages[726] = "Rejeição: NF-e sem a informação de endereço do destinatário";
            messages[727] = "Rejeição: Operação com Exterior e UF diferente de EX";
            messages[728] = "Rejeição: NF-e sem informação da IE do destinatário";
            messages[729] = "Rejeição: NFC-e com informação da IE do destinatário";
            messages[730] = "Rejeição: NFC-e com Inscrição Suframa";
            // Codes 731 to 733 tie the CFOP to idDest: foreign operations need 3, interstate
            // operations need 2, and internal operations need 1. Codes 771 to 773 apply the same
            // split to the destination state.
            messages[731] = "Rejeição: CFOP de operação com Exterior e idDest diferente de 3";
            messages[732] = "Rejeição: CFOP de operação interestadual e idDest diferente de 2";
            messages[733] = "Rejeição: CFOP de operação interna e idDest diferente de 1";
            messages[734] = "Rejeição: NFC-e com Unidade de Comercialização inválida";
            messages[735] = "Rejeição: NFC-e com Unidade de Tributação inválida";
            messages[736] = "Rejeição: NFC-e com grupo de Veículos novos";
            messages[737] = "Rejeição: NFC-e com grupo de Medicamentos";
            messages[738] = "Rejeição: NFC-e com grupo de Armamentos";
            messages[739] = "Rejeição: NFC-e com grupo de Combustível";
            messages[740] = "Rejeição: NFC-e com CST 51-Diferimento";
            messages[741] = "Rejeição: NFC-e com Partilha de ICMS entre UF";
            messages[742] = "Rejeição: NFC-e com grupo do IPI";
            messages[743] = "Rejeição: NFC-e com grupo do II";
            messages[744] = "Rejeição: Total da quantidade tributada do ICMS monofásico retido anteriormente difere do somatório dos itens.";
            messages[745] = "Rejeição: NF-e sem grupo do PIS";
            messages[746] = "Rejeição: NFC-e com grupo do PIS-ST";
            messages[747] = "Rejeição: Não permitido o preenchimento do grupo de UF de origem do combustível [nItem:999]";
            messages[748] = "Rejeição: NF-e sem grupo da COFINS";
            messages[749] = "Rejeição: NFC-e com grupo da COFINS-ST";
            // Codes 750 to 752 reject an NFC-e above the allowed value for an unidentified
            // recipient. They differ only in the missing item named in parentheses: the code, the
            // name or the address.
            messages[750] = "Rejeição: NFC-e com valor total superior ao permitido para destinatário não identificado (Código)";
            messages[751] = "Rejeição: NFC-e com valor total superior ao permitido para destinatário não identificado (Nome)";
            messages[752] = "Rejeição: NFC-e com valor total superior ao permitido para destinatário não identificado (Endereço)";
            messages[753] = "Rejeição: NFC-e com Frete";
            messages[754] = "Rejeição: NFC-e com dados do Transportador";
            messages[755] = "Rejeição: NFC-e com dados de Retenção do ICMS no Transporte";
            messages[756] = "Rejeição: NFC-e com dados do veículo de Transporte";
            messages[757] = "Rejeição: NFC-e com dados de Reboque do veículo de Transporte";
            messages[758] = "Rejeição: NFC-e com dados do Vagão de Transporte";
            messages[759] = "Rejeição: NFC-e com dados da Balsa de Transporte";
            messages[760] = "Rejeição: NFC-e com dados de cobrança (Fatura, Duplicata)";
            messages[761] = "Rejeição: Código de Produto ANP inexistente";
            messages[762] = "Rejeição: NFC-e com dados de compras (Empenho, Pedido, Contrato)";
            messages[763] = "Rejeição: NFC-e com dados de aquisição de Cana";
            messages[765] = "Rejeição: Lote só poderá conter NF-e ou NFC-e";
            messages[766] = "Rejeição: NFC-e com CST 50-Suspensão";
            messages[767] = "Rejeição: NFC-e com somatório dos pagamentos diferente do total da Nota Fiscal";
            messages[768] = "Rejeição: Operação interestadual para Consumidor Final e valor do FCP informado em campo diferente de vFCPUFDest";
            messages[769] = "Rejeição: NFC-e deve possuir o grupo de Formas de Pagamento";
            messages[771] = "Rejeição: Operação Interestadual e UF de destino com EX";
            messages[772] = "Rejeição: Operação Interestadual e UF de destino igual à UF de origem";
            messages[773] = "Rejeição: Operação Interna e UF de destino difere da UF de origem";
            messages[774] = "Rejeição: NFC-e com indicador de item não participante do total";
            messages[775] = "Rejeição: Modelo da NFC-e diferente de 65";
            messages[777] = "Rejeição: Obrigatória a informação do NCM completo";
            messages[778] = "Rejeição: Informado NCM inexistente";
            messages[779] = "Rejeição: NFC-e com NCM incompatível";
            messages[780] = "Rejeição: Total da NFC-e superior ao valor limite estabelecido pela SEFAZ";
            // Code 781 extends 203 to cover both NF-e and NFC-e. Code 782 extends 337 from CFOP to
            // CSOSN for MEI issuers with CRT 4.
            messages[781] = "Rejeição: Emissor não habilitado para emissão da NF-e/NFC-e";
            messages[782] = "Rejeição: CSOSN inválido para emitente MEI (CRT=4) [nItem:nnn] ";
            messages[783] = "Rejeição: NFC-e não é autorizada pela SVC";
            // Codes 785 to 788 and 794 cover home delivery for NFC-e: whether the state allows it,
            // the carrier, recipient identification and address, and an NF-e that wrongly uses the
            // NFC-e delivery indicator.
            messages[785] = "Rejeição: NFC-e com entrega a domicílio não permitida pela UF";
            messages[786] = "Rejeição: NFC-e de entrega a domicílio sem dados do Transportador";
            messages[787] = "Rejeição: NFC-e de entrega a domicílio sem a identificação do destinatário";
            messages[788] = "Rejeição: NFC-e de entrega a domicílio sem o endereço do destinatário";
            messages[789] = "Rejeição: NFC-e para destinatário contribuinte de ICMS";
            messages[790] = "Rejeição: Operação com Exterior para destinatário Contribuinte de ICMS";
            messages[791] = "Rejeição: NF-e com indicação de destinatário isento de IE, com a informação da IE do destinatário";
            messages[792] = "Rejeição: Informada a IE do destinatário para operação com destinatário no Exterior";

            //NT2021.002 v1.00
            messages[793] = "Rejeição: Valor do ICMS relativo ao Fundo de Combate à Pobreza na UF de destino difere do calculado";
            messages[794] = "Rejeição: NF-e com indicativo de NFC-e com entrega a domicílio";
            // Code 796 names the payment recipient's CNPJ with an nOcor placeholder. Code 1274,
            // near the end, carries almost the same meaning without the placeholder, so both can
            // describe the same problem.
            messages[796] = "Rejeição: CNPJ recebedor do pagamento inválido[nOcor:999]";

            //NT2021.002 v1.00a
            messages[798] = "Rejeição: Valor total do ICMS relativo Fundo de Combate à Pobreza (FCP) da UF de destino difere do somatório do valor dos itens";
            messages[799] = "Rejeição: Valor total do ICMS Interestadual da UF de destino difere do somatório dos itens";
            messages[800] = "Rejeição: Valor total do ICMS Interestadual da UF do remetente difere do somatório dos itens";
            messages[801] = "Rejeição: Valor do ICMS Interestadual para UF de Destino difere do calculado";
            messages[802] = "Rejeição: Valor do ICMS Interestadual para UF do Remetente difere do calculado";

            //NT 2021.002 v1.00b
            messages[805] = "Rejeição: A SEFAZ do destinatário não permite Contribuinte Isento de Inscrição Estadual em operações interestaduais";

            //NT 2021.004 v1.00
            messages[806] = "Rejeição: Operação com ICMS-ST sem informação do CEST";

            //NT 2020.006 v1.00
            messages[808] = "Rejeição: Evento Fisco emitido por contribuinte";
            // Codes 808 to 811 concern fiscal-authority events on extension or cancellation
            // requests. They reject an event from a taxpayer, an unknown request ID, a mismatched
            // tpEvento, and cancellation after an approved extension.
            messages[809] = "Rejeição: ID do Pedido de Prorrogação ou Cancelamento não existe na base de dados";
            messages[810] = "Rejeição: tpEvento do Evento Fisco não corresponde ao tpEvento do Evento de Pedido de Prorrogação ou de Cancelamento";
            messages[811] = "Rejeição: Pedido de Prorrogação deferido impede o cancelamento da NF - e";

            //NT 2021.006 v1.00a
            messages[813] = "Rejeição: QR - Code com sequência de escape para o e - comercial.Usar CDATA";

            //NT 2021.001 v1.10
            messages[817] = "Rejeição: Unidade Tributável incompatível com o NCM informado na operação com Comércio Exterior";

            //NT 2022.002
            messages[821] = "Rejeição: Data-Hora de Entrega superior a data de emissão do evento";
            // Codes 821 to 826 check the delivery event. The delivery time and the proof hash time
            // must fall between the NF-e issue date and the event date, only one such event is
            // allowed, and once it exists cancellation is blocked.
            messages[822] = "Rejeição: Data-Hora do Hash do Comprovante de Entrega superior a data de emissão do evento";
            messages[823] = "Rejeição: Data-Hora de Entrega inferior a data de emissão da NF-e";
            messages[824] = "Rejeição: Data-Hora do Hash do Comprovante de Entrega inferior a data de emissão da NF-e";
            messages[825] = "Rejeição: Não permitido mais de um Evento deste tipo para a NF-e";
            messages[826] = "Rejeição: Pedido de Cancelamento para NF-e com evento de registro de Entrega";

            //NT 2019.002 v1.00
            messages[835] = "Rejeição: Em algum item da NF-e foi informado produto agrotóxico e não informado número da receita do defensivo agrícola";
            // Codes 835 to 839, together with 308 to 312, cover agricultural and animal-transport
            // rules: pesticide prescriptions, animal and plant transit guides, and wood origin
            // documents.
            messages[836] = "Rejeição: Não informada Guia de Trânsito Animal";
            messages[837] = "Rejeição: Guia de trânsito inválida";
            messages[838] = "Rejeição: Guia de trânsito já utilizada";
            messages[839] = "Rejeição: Madeira sem documento de origem - DOF";

            //NT 2022.002 v1.00
            messages[840] = "Rejeição: NCM de medicamento e não informado o grupo de medicamento(med)[nItem: nnn]";

            //NT 2023.001
            messages[841] = "Rejeição: Código do Tipo de Veículo Inexistente";
            // Codes 841 to 844 reject unknown vehicle types and species, or a species that does
            // not match the type, and an unknown service-list item code.
            messages[842] = "Rejeição: Código da espécie de Veículo Inexistente";
            messages[843] = "Rejeição: Código da espécie de Veículo incompatível com o tipo do Veículo";
            messages[844] = "Rejeição: Código de Item da Lista de Serviços inexistente";

            //NT 2023.003 v1.10
            messages[845] = "Rejeição: O Grupo Transportador não pode ser preenchido para Modalidade do frete informada";
            // Codes 845 to 849 compare the carrier with the freight mode. For own transport the
            // carrier's CNPJ base or CPF must match the sender (846) or the recipient (848). When
            // the transport is not own, it must differ from them (847, 849).
            messages[846] = "Rejeição: Transporte próprio por conta do Remetente e CNPJ Base ou CPF do Transportador difere do CNPJ Base ou CPF do Remetente";
            messages[847] = "Rejeição: Transporte não é próprio por conta do Remetente e CNPJ Base ou CPF do Transportador igual ao CNPJ Base ou CPF do Remetente";
            messages[848] = "Rejeição: Transporte próprio por conta do Destinatário e CNPJ Base ou CPF do Transportador difere do CNPJ Base ou CPF do Destinatário";
            messages[849] = "Rejeição: Transporte não é próprio por conta do Destinatário e CNPJ Base ou CPF do Transportador igual ao CNPJ Base ou CPF do Destinatário";

            //NT 2023.003 v1.20
            messages[850] = "Rejeição: Data de vencimento da parcela não informada ou menor que a Data de vencimento da parcela anterior";
            // Codes 850 to 852 and 867 and 872 check invoice installments: their due dates, their
            // sum against the net invoice value, and their numbering. Code 850 has the same text
            // as 867, and 851 has the same text as 872.
            messages[851] = "Rejeição: Soma do valor das parcelas difere do Valor Líquido da Fatura";
            messages[852] = "Rejeição: Número da parcela inválido ou não informado";

            //NT 2023.003 v1.20a
            messages[854] = "Rejeição: Unidade Tributável incompatível com produto informado";

            //NT 2023.003 v1.20b
            messages[855] = "Rejeição: Somatório percentuais de GLP derivado do petróleo, GLGNn e GLGNi diferente de 1";
            messages[856] = "Rejeição: Campo valor de partida não preenchido para produto GLP";
            // Code 857 has the same text as 852 (installment number invalid or missing). Lookups
            // by number are the only way to tell these apart.
            messages[857] = "Rejeição: Número da parcela inválido ou não informado";
            messages[858] = "Rejeição: Grupo de Tributação informado indevidamente";

            //NT 2023.006 v1.20
            messages[859] = "Rejeição: Total do FCP retido anteriormente por Substituição Tributária difere do somatório dos itens";
            // Code 860 checks FCP value equals base times rate. For example, a base of 200.00 at a
            // 2 percent rate must give 4.00. Codes 859, 861 and 862 check the FCP totals, and 874,
            // 875, 880 and 881 reject invalid or zero FCP percentages.
            messages[860] = "Rejeição: Valor do FCP informado difere de base de cálculo*alíquota";
            messages[861] = "Rejeição: Total do FCP difere do somatório dos itens";
            messages[862] = "Rejeição: Total do FCP ST difere do somatório dos itens";

            //NT 2023.005
            messages[863] = "Rejeição: Total do IPI devolvido difere do somatório dos itens";

            //NT 2023.006
            messages[864] = "Rejeição: NF-e com indicativo de Operação presencial, fora do estabelecimento e não informada NF referenciada";

            //NT 2023.003 v1.30
            messages[865] = "Rejeição: Total dos pagamentos menor que o total da nota";
            // Codes 865, 866, 869 and 965 cover payments against the note total: payments below
            // the total, change (troco) missing when payments exceed it, wrong change, or too much
            // change. For example, a total of 90.00 paid with 100.00 needs 10.00 of change.
            messages[866] = "Rejeição: Ausência de troco quando o valor dos pagamentos informados for maior que o total da nota";
            messages[867] = "Rejeição: Data de vencimento da parcela não informada ou menor que a Data de vencimento da parcela anterior";
            messages[868] = "Rejeição: Grupos Transportador, Veiculo Transporte e Reboque não devem ser informados";
            messages[869] = "Rejeição: Valor do troco incorreto";
            messages[870] = "Rejeição: Data de validade incompatível com data de fabricação";
            messages[871] = "Rejeição: O campo Forma de Pagamento não pode ser preenchido com a opção \"Sem Pagamento\"";
            messages[872] = "Rejeição: Soma do valor das parcelas difere do Valor Líquido da Fatura";

            //NT 2023.007
            messages[873] = "Rejeição: Operação com medicamentos não informado os campos de rastreabilidade";

            //NT 2023.006 v1.20a
            messages[874] = "Rejeição: Percentual de FCP inválido";
            messages[875] = "Rejeição: Percentual de FCP ST inválido";

            //NT 2023.008 v1.20a
            messages[876] = "Rejeição: Código de Tributação (CST) diferente de 60";

            //NT 2023.008 v1.20c
            messages[877] = "Rejeição: Data de fabricação maior que a data de processamento";

            //NT 2023.006 v1.20c
            messages[878] = "Rejeição: Endereço do site da UF da Consulta por chave de acesso diverge do previsto";
            // The text of 879 uses typographic quotes around its item label. It rejects an item
            // marked as produced on a non-relevant scale without the manufacturer's CNPJ.
            messages[879] = "Rejeição: Informado item “Produzido em Escala NÃO Relevante” e não informado CNPJ do Fabricante";
            messages[880] = "Rejeição: Percentual de FCP igual a zero";
            messages[881] = "Rejeição: Percentual de FCPST igual a zero";

            //NT 2023.004
            //GTIN.Informação
            messages[882] = "Rejeição: GTIN (cEAN) com prefixo inválido";
            messages[883] = "Rejeição: GTIN (cEAN) sem informação";
            messages[884] = "Rejeição: GTIN da unidade tributável (cEANTrib) com prefixo inválido";
            messages[885] = "Rejeição: GTIN informado, mas não informado o GTIN da unidade tributável";
            messages[886] = "Rejeição: GTIN da unidade tributável informado, mas não informado o GTIN";
            messages[887] = "Rejeição: Informado GTIN de agrupamento de produtos homogêneos (GTIN-14) no GTIN da unidade tributável";
            messages[888] = "Rejeição: GTIN da unidade tributável (cEANTrib) sem informação";
            messages[889] = "Rejeição: Obrigatória a informação do GTIN para o produto";
            //CCG
            messages[890] = "Rejeição: GTIN inexistente no Cadastro Centralizado de GTIN (CCG)";
            // Codes 890 to 896 compare GTINs with the central GTIN registry (CCG) and with the NCM
            // and CEST. Each check exists once for the product GTIN and once for the taxable-unit
            // GTIN.
            messages[891] = "Rejeição: GTIN incompatível com a NCM";
            messages[892] = "Rejeição: GTIN incompatível com CEST";
            messages[893] = "Rejeição: GTIN da unidade tributável diverge do GTIN de nível inferior cadastrado no CCG";
            messages[894] = "Rejeição: GTIN da unidade tributável inexistente no Cadastro Centralizado de GTIN (CCG)";
            messages[895] = "Rejeição: GTIN da unidade tributável incompatível com a NCM";
            messages[896] = "Rejeição: GTIN da unidade tributável incompatível com CEST";

            //NT 2024.001
            messages[897] = "Rejeição: Valor Fatura maior que Valor Total da NF-e";
            // The text of 898 uses a non-breaking space (U+00A0) after "Rejeição:" instead of an
            // ordinary space. A comparison or prefix strip that expects "Rejeição: " with a normal
            // space will not match this entry.
            messages[898] = "Rejeição:\u00A0Data de vencimento da parcela não informada ou menor que Data de Autorização";
            messages[899] = "Rejeição: Informado incorretamente o campo meio de pagamento";
            messages[900] = "Rejeição: Data de vencimento da parcela não informada ou menor que Data de Emissão";
            messages[901] = "Rejeição: Valor do Desconto da Fatura maior que o Valor Original da Fatura";
            messages[902] = "Rejeição: Valor Liquido da Fatura difere do Valor Original menos o Valor do Desconto";
            // The text of 903 carries a QR-Code version in typographic quotes. Codes 897 to 906
            // otherwise check invoice values against the note total, installment dates against
            // issue and authorization dates, and payment fields.
            messages[903] = "Rejeição: Versão informada no QR-Code(“100”) não é mais válida para a data de emissão";
            messages[904] = "Rejeição: Informado indevidamente campo valor de pagamento";
            messages[905] = "Rejeição: Campos do grupo Fatura não informados";
            messages[906] = "Rejeição: Não informado campo obrigatório quando CST = 60 ou CSOSN = 500 e operação com consumidor final";
            //NT 2023.005 v1.00
            messages[907] = "Rejeição: Grupo de combustível não pode ter o índice de mistura do Biodiesel. [nItem:999]";
            messages[908] = "Rejeição: Obrigatório o preenchimento do índice de mistura do Biodiesel. [nItem:999]";
            messages[909] = "Rejeição: Obrigatório o preenchimento do grupo de UF de origem do combustível [nItem:999] ";

            //NT 2023.003 v1.20c
            messages[922] = "Rejeição: Contranota de Produtor só pode referenciar NF-e ou NF de Produtor Modelo 4";

            //NT 2023.003 v1.30
            messages[923] = "Rejeição: Referenciado documento de operação interna em operação interestadual ou com o exterior";
            messages[924] = "Rejeição: Informado Cupom Fiscal referenciado.";
            messages[925] = "Rejeição: NF-e com identificação de estrangeiro e inscrição estadual informada para destinatário";
            messages[926] = "Rejeição: Operação com Exterior e país de destino igual a Brasil";

            //NT2023.004 v1.10
            messages[927] = "Rejeição: Número do item fora da ordem sequencial.";

            //NT di j.6.0.01 v1.0 e v1.1
            messages[928] = "Rejeição: Informado código de benefício fiscal para CST sem benefício fiscal [nItem: nnn]";
            messages[929] = "Rejeição: Informado CST de diferimento sem as informações de diferimento [nItem: nnn]";
            messages[930] = "Rejeição: CST com benefício fiscal e não informado o código de benefício fiscal [nItem: nnn]";
            messages[931] = "Rejeição: CST não corresponde ao tipo de código de benefício fiscal [nItem: nnn]";
            messages[932] = "Rejeição: Informada modalidade de determinação da BC da ST como MVA e não informado o campo pMVAST [nItem: nnn]";
            messages[933] = "Rejeição: Informada modalidade de determinação da BC da ST diferente de MVA e informado o campo pMVAST [nItem: nnn]";
            messages[934] = "Rejeição: Não informado valor do ICMS desonerado ou o Motivo de desoneração [nItem: nnn]";
            // The text of 935 contains a currency placeholder for a limit that varies by state.
            // The limit is not stored here, so the caller must supply or omit it.
            messages[935] = "Rejeição: Valor total da Base de Cálculo superior ao valor limite estabelecido [Valor Limite: R$ XXX.XXX,XX] (valor definido pela UF)";

            messages[937] = "Rejeição: CFOP inválido para operação com consumidor final";

            //NT 2023.003 v1.50
            messages[939] = "Rejeição: Pedido de Cancelamento para NF-e com evento de Averbação para Exportação";
            messages[940] = "Rejeição: Pedido de Cancelamento para NF-e com evento Financeiro";

            //NT 2023.007 v1.00
            messages[941] = "Rejeição: Número do Regime especial inválido";

            //NT 2023.003 v1.80
            messages[942] = "Rejeição: IE do local de retirada não cadastrada";
            messages[943] = "Rejeição: IE do local de retirada não vinculada ao CNPJ";
            messages[944] = "Rejeição: IE do local de retirada não vinculada ao CPF";
            messages[945] = "Rejeição: IE do local de entrega não cadastrada";
            messages[946] = "Rejeição: Informado código de benefício fiscal incorreto ou inexistente na UF [nItem: nnn]";
            messages[947] = "Rejeição: IE do local de entrega não vinculada ao CNPJ";
            messages[948] = "Rejeição: IE do local de entrega não vinculada ao CPF";

            //NT 2023.005 v2.20
            messages[951] = "Rejeição: Chave de Acesso referenciada com código numérico zerado não permitida para finalidade diferente de normal. [nOcor:nnn]";
            // Codes 951 to 956 reject referenced access keys by their numeric code, issue type,
            // natural key or permitted operation. Code 955 is the reverse of 951: 955 applies when
            // the numeric code is not zero, 951 when it is zero.
            messages[952] = "Rejeição: Chave de Acesso referenciada com a mesma Chave Natural da Nota Fiscal atual [nOcor:nnn]";
            messages[953] = "Rejeição: Chave de Acesso referenciada com tipo de emissão inválido [nOcor:nnn]";
            messages[954] = "Rejeição: Chave de Acesso referenciada não permitida para esta operação[nOcor:nnn]";
            messages[955] = "Rejeição: Chave de Acesso referenciada com código numérico não zerado [nOcor:nnn]";
            messages[956] = "Rejeição: Chave de Acesso referenciada com código numérico zerado não permitida na UF [nOcor:nnn]";

            //NT 2023.005 v2.20a
            messages[958] = "Rejeição: Somatório dos percentuais originários para a UF do combustível diverge de 100";

            //NT 2023.005 v2.30
            messages[959] = "Rejeição: NF-e não pode ter preenchimento de Grupo de Tributação do ICMS monofásica sobre combustíveis. [nItem:999]";
            messages[960] = "Rejeição: Obrigatório o preenchimento de Grupo de Tributação do ICMS monofásica sobre combustíveis. [nItem:999]";
            messages[961] = "Rejeição: CNPJ transacional do pagamento inválido [nOcor:999]";

            //NT 2023.005 v3.00
            messages[962] = "Rejeição: Valor do ICMS próprio difere do calculado. [nItem:999]";
            // Codes 962 to 969 check ICMS values and monophasic ICMS totals against calculated
            // values or item sums, and 963 rejects card or bank-slip groups for payment types that
            // do not accept them.
            messages[963] = "Rejeição: Tipo de pagamento não aceita o grupo de cartões ou boletos[nOcor:999]";
            messages[964] = "Rejeição: Valor do ICMS com retenção difere do calculado. [nItem:999]";
            messages[965] = "Rejeição: Valor do troco acima do permitido";
            messages[966] = "Rejeição: Obrigatório o preenchimento da origem da mercadoria. [nItem:nnn]";
            messages[967] = "Rejeição: Total do ICMS monofásico próprio difere do somatório dos itens";
            messages[968] = "Rejeição: Total do ICMS monofásico sujeito a retenção difere do somatório dos itens";
            messages[969] = "Rejeição: Total do ICMS monofásico retido anteriormente difere do somatório dos itens";

            //NT 2023.007 v2.0
            messages[970] = "Rejeição: Código de País inexistente [local de retirada/entrega]";
            // Codes 970 to 978 cover pickup and delivery locations (country code and IE), the
            // technical responsible party (required, CNPJ valid and matching the registry), and
            // the CSRT identifier and hash.
            messages[971] = "Rejeição: IE inválida [local de retirada/entrega]";
            messages[972] = "Rejeição: Obrigatória as informações do responsável técnico";
            messages[973] = "Rejeição: CNPJ do responsável técnico inválido";
            messages[974] = "Rejeição: CNPJ do responsável técnico diverge do cadastrado";
            //NT 2023.007 v1.1
            messages[975] = "Rejeição: Obrigatória a informação do identificador do CSRT e do Hash do CSRT";
            messages[976] = "Rejeição: Identificador do CSRT não cadastrado na SEFAZ";
            messages[977] = "Rejeição: Identificador do CSRT revogado";
            messages[978] = "Rejeição: Hash do CSRT diverge do calculado";
            //Nova codificação para NT 2023.008
            messages[997] = "Rejeição: Série já vinculada a outra inscrição estadual deste CNPJ";
            //Outros Erros
            messages[999] = "Rejeição: Erro não catalogado";

            ////NT_2024.001 - RTC - 1001~
            messages[1001] = "Rejeição: NF-e com finalidade de débito ou crédito somente para IBS/CBS";
            // Codes from 1001 up cover the IBS, CBS and IS (Imposto Seletivo) fields. They check
            // purposes of debit and credit notes, CST and cClassTrib codes, rate reductions,
            // deferrals, presumed credits, monophasic taxation and the related totals. Like the
            // lower range, each text begins with "Rejeição:".
            messages[1002] = "Rejeição: NF-e sem informação de ICMS / ISSQN";
            messages[1003] = "Rejeição: NF-e de crédito faz referência a documento fiscal diferente de NF-e modelo 55";
            messages[1004] = "Rejeição: Valor total da NF-e com IBS / CBS / IS (vNFTot) não informado";
            messages[1007] = "Rejeição: CST do IBS/CBS informado não permite informação de redução de alíquota municipal";
            messages[1008] = "Rejeição: Nota de compra governamental e alíquota dos outros entes informada incorretamente";
            messages[1009] = "Rejeição: Não informado tipo de nota de débito";
            messages[1010] = "Rejeição: NF-e com referenciamento de documento a nível de nota e a nível de item";
            // Codes 1011 to 1019 cover the Imposto Seletivo: whether it is allowed or required for
            // the operation or NCM, its CST and classification, its rate, the taxable unit and
            // quantity, and its calculated value.
            messages[1011] = "Rejeição: Não é permitido uso do Imposto Seletivo para esta classificação da operação";
            messages[1012] = "Rejeição: É exigido o uso do Imposto Seletivo para esta classificação da operação";
            messages[1013] = "Rejeição: É exigido o uso do Imposto Seletivo para esta classificação da operação para este NCM";
            messages[1014] = "Rejeição: CST do Imposto Seletivo informado inexistente";
            messages[1015] = "Rejeição: Classificação Tributária do Imposto Seletivo informada inexistente";
            messages[1016] = "Rejeição: CST do Imposto Seletivo obriga informação de alíquota de Imposto Seletivo";
            messages[1017] = "Rejeição: Obrigatório informação de alíquota específica de Imposto Seletivo";
            messages[1018] = "Rejeição: Unidade tributável (UTrib) e Quantidade tributável (QTrib) do imposto seletivo não informados";
            messages[1019] = "Rejeição: Valor do Imposto Seletivo diferente do calculado";
            messages[1020] = "Rejeição: CST do IBS/CBS informado inexistente";
            messages[1021] = "Rejeição: Grupo IBS/CBS informado indevidamente";
            messages[1022] = "Rejeição: Grupo IBS/CBS não informado";

            //Versão 1.1 NT_2024.001
            messages[1023] = "Rejeição: Classificação Tributária do IBS/CBS informada inexistente";
            messages[1024] = "Rejeição: Classificação Tributária do IBS e da CBS incompatível com o CST informado";
            messages[1025] = "Rejeição: cClassTrib do IBS/CBS não permitido neste modelo de DFe";

            //Versão 1.30a
            messages[1026] = "Rejeição: Alíquota do IBS da UF inválida";
            // Codes 1026 to 1047 check IBS rates for the state and municipality and the CBS rate,
            // plus deferral and rate-reduction groups. Whether a CST permits or requires each
            // group appears as paired texts such as 1029 and 1030.
            messages[1027] = "Rejeição: NF-e referenciada informada indevidamente";
            messages[1028] = "Rejeição: CST do IBS/CBS informado não permite informação de redução de alíquota da CBS";
            messages[1029] = "Rejeição: CST do IBS/CBS informado não permite informação de diferimento Estadual";
            messages[1030] = "Rejeição: CST do IBS/CBS informado obriga informação de diferimento Estadual";
            messages[1031] = "Rejeição: Valor do Diferimento da UF difere do calculado";
            messages[1032] = "Rejeição: CST do IBS/CBS informado não permite informação de redução de alíquota";
            messages[1033] = "Rejeição: Não informado o grupo de redução de alíquota Estadual";
            messages[1034] = "Rejeição: Percentual de redução de alíquota da UF não é válido para este cClassTrib";
            messages[1035] = "Rejeição: Valor da Alíquota Efetiva do IBS da UF calculado incorretamente";
            messages[1036] = "Rejeição: Alíquota do IBS do Município inválida";
            messages[1037] = "Rejeição: Alíquota da CBS inválida";
            messages[1038] = "Rejeição: DFeReferenciado não informado";
            messages[1039] = "Rejeição: nItem do DFeReferenciado informado indevidamente";
            messages[1040] = "Rejeição: Valor do Tributo Regular da UF difere do calculado";
            messages[1041] = "Rejeição: Valor do IBS da UF difere do calculado";
            messages[1042] = "Rejeição: NF-e com referenciamento a nível de item informado indevidamente";
            messages[1043] = "Rejeição: Índice de mistura do Biocombustível inferior ao obrigatório para esta Classificação Tributária do IBS e CBS";
            messages[1044] = "Rejeição: CST do IBS/CBS informado obriga informação de diferimento Municipal";
            messages[1045] = "Rejeição: Valor do Diferimento do Município difere do calculado";
            messages[1046] = "Rejeição: Percentual de redução de alíquota do Município não é válido para este cClassTrib";
            messages[1047] = "Rejeição: Valor da Alíquota Efetiva do IBS do Município calculado incorretamente";
            messages[1048] = "Rejeição: nItem do DFeReferenciado não informado";
            messages[1050] = "Rejeição: Crédito Presumido para a CBS informado indevidamente";
            messages[1051] = "Rejeição: Valor do Tributo Regular do Município difere do calculado";
            messages[1052] = "Rejeição: Tipo de Nota de Débito incompatível com o CST";
            messages[1053] = "Rejeição: Crédito Presumido para o IBS informado indevidamente";
            messages[1054] = "Rejeição: Crédito Presumido para o IBS não informado";
            messages[1055] = "Rejeição: Código de Crédito Presumido (cCredPres) da Operação inexistente";
            messages[1056] = "Rejeição: Valor do Crédito Presumido em condição suspensiva do IBS informado indevidamente";
            messages[1057] = "Rejeição: Finalidade da NFe informada incorretamente para esta Classificação Tributária do IBS e da CBS";
            messages[1058] = "Rejeição: Crédito Presumido para a CBS não informado";
            messages[1059] = "Rejeição: Índice de mistura do Biocombustível superior ao obrigatório para esta Classificação Tributária do IBS e CBS";
            messages[1060] = "Rejeição: Valor do Crédito Presumido da CBS informado indevidamente";
            messages[1061] = "Rejeição: CST do IBS/CBS informado obriga informação de diferimento da CBS";
            messages[1062] = "Rejeição: Valor do Diferimento da CBS difere do calculado";
            messages[1063] = "Rejeição: Percentual de redução de alíquota da CBS não é válido para este cClassTrib";
            messages[1064] = "Rejeição: Valor da Alíquota Efetiva da CBS calculado incorretamente";
            // Codes 1065 to 1067 and 1114 cover the regular-taxation group: required for some
            // classifications (1065), forbidden for others (1114), and rejected when its CST or
            // classification does not exist.
            messages[1065] = "Rejeição: Classificação Tributária do IBS e da CBS informada obriga informação da tributação regular";
            messages[1066] = "Rejeição: CST do IBS e da CBS informado no grupo de tributação regular inexistente";
            messages[1067] = "Rejeição: Classificação Tributária do IBS e da CBS informada no grupo de tributação regular inexistente";
            messages[1068] = "Rejeição: Valor do Tributo Regular da CBS difere do calculado";
            messages[1069] = "Rejeição: Valor da CBS difere do calculado";
            messages[1070] = "Rejeição: Valor do IBS monofásico difere do calculado";
            messages[1071] = "Rejeição: Valor da CBS monofásico difere do calculado";
            messages[1072] = "Rejeição: DFe/Item referenciado em duplicidade";
            // Codes 1073 to 1094 compare the IS, IBS and CBS totals and their deferred, returned
            // and presumed-credit parts with the sum of the items. Code 1094 checks the whole note
            // total.
            messages[1073] = "Rejeição: Total de IS informado indevidamente";
            messages[1074] = "Rejeição: Não informado o grupo de redução de alíquota Municipal";
            messages[1075] = "Rejeição: Total do Imposto Seletivo difere da soma dos itens";
            messages[1076] = "Rejeição: Total da BC do IBS e da CBS difere da soma dos itens";
            messages[1077] = "Rejeição: Total de Diferimento do IBS UF difere da soma dos itens";
            messages[1078] = "Rejeição: Total Devolvido do IBS UF difere da soma dos itens";
            messages[1079] = "Rejeição: Não informado o grupo de redução de alíquota da CBS";
            messages[1080] = "Rejeição: Total de IBS UF difere da soma dos itens";
            messages[1081] = "Rejeição: Total de Diferimento do IBS Municipal difere da soma dos itens";
            messages[1082] = "Rejeição: Total Devolvido do IBS Municipal difere da soma dos itens";
            messages[1083] = "Rejeição: CST do IBS/CBS informado não permite informação de diferimento Municipal";
            messages[1084] = "Rejeição: Total de IBS Municipal difere da soma dos itens";
            messages[1085] = "Rejeição: Total do IBS difere da soma do vIBS dos itens";
            messages[1086] = "Rejeição: Total de Crédito Presumido do IBS UF difere da soma dos itens";
            messages[1087] = "Rejeição: Total de Crédito Presumido da CBS difere da soma dos itens";
            messages[1088] = "Rejeição: Total de Diferimento da CBS difere da soma dos itens";
            messages[1089] = "Rejeição: Total Devolvido da CBS difere da soma dos itens";
            messages[1090] = "Rejeição: CST do IBS/CBS informado não permite informação de diferimento da CBS";
            messages[1091] = "Rejeição: Total de CBS difere da soma dos itens";
            messages[1092] = "Rejeição: Total do IBS monofásico difere da soma dos itens";
            messages[1093] = "Rejeição: Total da CBS monofásica difere da soma dos itens";
            messages[1094] = "Rejeição: Total da NFe difere da soma do total dos itens da Nota";
            //Versão 1.31
            messages[1095] = "Rejeição: Chave de acesso referenciada deve existir e não estar cancelada [nRef: xxx]";
            messages[1096] = "Rejeição: Número de item não existe na NFe";
            messages[1097] = "Rejeição: O valor do IBS do item não pode ser maior que o valor do IBS do respectivo item na NFe";
            messages[1098] = "Rejeição: O valor da CBS do item não pode ser maior que o valor da CBS do respectivo item na NFe";
            messages[1099] = "Rejeição: A quantidade de consumo não pode ser maior que a quantidade do respectivo item na NFe (qCom)";
            // Code 1100 has the same text as 1099 (consumed quantity above the item's qCom). Only
            // the number distinguishes them.
            messages[1100] = "Rejeição: A quantidade de consumo não pode ser maior que a quantidade do respectivo item na NFe (qCom)";
            messages[1101] = "Rejeição: A quantidade do item a ser imobilizado não pode ser maior que a quantidade do respectivo item na NFe (qCom)";
            messages[1102] = "Rejeição: Código indicador do local de operação de fornecimento não permitido neste modelo de DFe";

            //Versão 1.35b
            messages[1103] = "Rejeição: Valor da Base de cálculo do Imposto Seletivo difere do somatório dos valores que a compõem";
            messages[1105] = "Rejeição: Valor total do Item (vItem) difere do somatório dos valores que o compõem";
            messages[1106] = "Rejeição: Não informado grupo de combustível para cClassTrib de Combustível";
            // Codes 1107 and 1124 cap the IBS and CBS presumed credit at vProd, the product value
            // of the item.
            messages[1107] = "Rejeição: Valor do Crédito Presumido do IBS não pode ser superior a vProd";

            //Versão 1.35c
            messages[1108] = "Rejeição: Não informada a Tributação Monofásica";
            messages[1109] = "Rejeição: Não informada/Informada indevidamente a Tributação Monofásica";

            //Versão 1.36
            messages[1110] = "Rejeição: Local de Retirada não informado";
            messages[1111] = "Rejeição: Grupo de Devolução do IBS da UF informado indevidamente";
            messages[1112] = "Rejeição: Grupo de Devolução do IBS do Município informado indevidamente";
            messages[1113] = "Rejeição: Autor do Evento de Cancelamento diverge do Autor do Evento a ser cancelado";
            messages[1114] = "Rejeição: Classificação Tributária do IBS e da CBS informada não permite informação da tributação regular";
            messages[1115] = "Rejeição: IBS/CBS não informado";
            messages[1116] = "Rejeição: Grupo IBS/CBS Monofásico deve ser preenchido para o CST informado";
            messages[1117] = "Rejeição: Total de IS não informado";
            messages[1118] = "Rejeição: Total de IBS e CBS informado indevidamente";
            messages[1119] = "Rejeição: Total de IBS e CBS não informado";
            messages[1120] = "Rejeição: Total do IBS monofásico sujeito a retenção difere da soma dos itens";
            messages[1121] = "Rejeição: Total da CBS monofásica sujeita a retenção difere da soma dos itens";
            messages[1122] = "Rejeição: Total do IBS monofásico retido anteriormente difere da soma dos itens";
            messages[1123] = "Rejeição: Total da CBS monofásica retida anteriormente difere da soma dos itens";

            //Versão 1.36c
            messages[1124] = "Rejeição: Valor do Crédito Presumido da CBS não pode ser superior a vProd";
            // Codes 1125 to 1128 come in required and undue pairs for monophasic fuel taxation,
            // without and with withholding. Codes 1219 to 1272 later repeat this pattern for IBS
            // and CBS, each split into Ad Rem and Ad Valorem.
            messages[1125] = "Rejeição: Não informada a Tributação Monofásica de Combustível";
            messages[1126] = "Rejeição: Informada Tributação Monofásica de Combustível indevidamente";
            messages[1127] = "Rejeição: Não informada a Tributação Monofásica de Combustível com Retenção";
            messages[1128] = "Rejeição: Informada indevidamente a Tributação Monofásica de Combustível com Retenção";

            //Versão 1.36d
            messages[1129] = "Rejeição: Valor do IBS ou da CBS deve ser maior que zero na transferência de crédito";
            // Codes 1129, 1171 and 1174 all require the IBS or CBS value to be greater than zero,
            // in credit transfer, competence adjustment and credit reversal. A zero value fails
            // each of them.
            messages[1130] = "Rejeição: Mais de um documento fiscal referenciado";
            messages[1131] = "Rejeição: Grupo de transferência de crédito informado indevidamente";
            messages[1132] = "Rejeição: Grupo de transferência de crédito não informado";
            messages[1133] = "Rejeição: Finalidade de Emissão da Nota Fiscal incompatível com o CST";
            messages[1134] = "Rejeição: CST do IBS/CBS informado não permite informação do grupo para apropriação de crédito presumido de IBS sobre o saldo devedor na ZFM";
            // Codes 1134 to 1136, 1158, 1159, 1166 and 1167 cover the group for presumed IBS
            // credit on the debit balance in the ZFM (Manaus free-trade zone). They decide whether
            // the group is allowed or required and forbid repeating a classification type.
            messages[1135] = "Rejeição: CST do IBS/CBS informado exige a informação do grupo para apropriação de crédito presumido de IBS sobre o saldo devedor na ZFM";
            messages[1136] = "Rejeição: Não é possível repetir o Tipo de Classificação para o cálculo do crédito presumido na ZFM neste DFe";
            messages[1137] = "Rejeição: Valor total do Item (vItem) não informado";
            messages[1139] = "Rejeição: Tipo de nota de débito informado indevidamente";
            messages[1140] = "Rejeição: NF-e de recebimento de pagamento do ente governamental sem nota de fornecimento referenciada";
            messages[1141] = "Rejeição: Grupo de informações da composição do valor do IBS e da CBS em compras governamentais não informado";
            messages[1142] = "Rejeição: Soma dos valores de IBS e CBS em compras governamentais divergente";
            messages[1143] = "Rejeição: NF-e referenciada de pagamento antecipado deve ser do tipo débito, pagamento antecipado";
            messages[1144] = "Rejeição: Grupo de informações da composição do valor do IBS e da CBS em compras governamentais informado indevidamente";
            // Code 1145 carries a starting date inside its text, and GetMessage returns that date
            // as part of the stored string. No date check happens in this class.
            messages[1145] = "Rejeição: Tipo de nota de crédito só pode ser usado a partir de janeiro/2029.";
            messages[1147] = "Rejeição: NF-e referenciada de pagamento antecipado inexistente";
            messages[1148] = "Rejeição: Não informado o grupo de informações sobre mistura de EAC com gasolina A em percentual inferior ou superior ao obrigatório da CBS Monofásica Ad Rem";
            messages[1149] = "Rejeição: Informado indevidamente o grupo de informações sobre mistura de EAC com gasolina A em percentual inferior ou superior ao obrigatório da CBS Monofásica Ad Rem";
            messages[1150] = "Rejeição: Valor do IBS do Item (vIBS) difere do calculado";
            messages[1151] = "Rejeição: Grupo IBS/CBS Monofásico informado indevidamente";
            //Versão 1.36e
            messages[1152] = "Rejeição: Tipo de Operação incompatível com NF-e de Crédito do tipo Retorno";

            //Versão 1.37b
            messages[1154] = "Rejeição: Data de previsão de entrega posterior ao permitido";
            messages[1155] = "Rejeição: Data de previsão de entrega anterior ao permitido";
            messages[1156] = "Rejeição: Data de previsão de entrega não permitida para a finalidade de emissão informada";
            messages[1157] = "Rejeição: Data de previsão de entrega não permitida para a modalidade de frete informada";
            messages[1158] = "Rejeição: Tipo de Nota de Crédito não permite o grupo para apropriação de crédito presumido de IBS sobre o saldo devedor na ZFM";
            messages[1159] = "Rejeição: Tipo de Nota de Crédito exige o grupo para apropriação de crédito presumido de IBS sobre o saldo devedor na ZFM";
            //Alterado na versão 1.38b
            messages[1160] = "Rejeição: Ano e mês referência do período de apuração superior ao ano e mês atual";
            messages[1161] = "Rejeição: Tipo de Operação incompatível com NF-e de Crédito";
            messages[1162] = "Rejeição: Tipo de Operação incompatível com NF-e de Débito";
            messages[1163] = "Rejeição: Tipo de nota de crédito informado indevidamente";
            messages[1164] = "Rejeição: Não informado tipo de nota de crédito";
            //Alterado na versão 1.39
            messages[1166] = "Rejeição: Classificação para subapuração do IBS na ZFM informado indevidamente";
            messages[1167] = "Rejeição: Classificação para subapuração do IBS na ZFM não informada";
            // Code 1168 has the same text as 1052 (debit-note type incompatible with the CST).
            messages[1168] = "Rejeição: Tipo de Nota de Débito incompatível com o CST";

            //Alterado na versão 1.40
            messages[1169] = "Rejeição: Grupo de Ajuste de Competência informado indevidamente";
            messages[1170] = "Rejeição: Grupo de Ajuste de Competência não informado";
            messages[1171] = "Rejeição: Valor do IBS ou da CBS deve ser maior que zero no ajuste de competência";
            messages[1172] = "Rejeição: Grupo de Estorno de Crédito informado indevidamente";
            messages[1173] = "Rejeição: Grupo de Estorno de Crédito não informado";
            messages[1174] = "Rejeição: Valor do IBS ou da CBS deve ser maior que zero no estorno de crédito";
            messages[1175] = "Rejeição: Grupo de Crédito Presumido na Operação informado indevidamente";
            messages[1176] = "Rejeição: Total do IBS estornado difere da soma dos itens";
            messages[1177] = "Rejeição: Total da CBS estornada difere da soma dos itens";
            messages[1178] = "Rejeição: Órgão do Autor do Evento de Cancelamento diverge do órgão do Autor do Evento a ser cancelado";
            messages[1179] = "Rejeição: CFOP inválido para Nota Fiscal de devolução ou de retorno de mercadoria emitida por MEI";
            //Alterado na versão 1.40a
            messages[1185] = "Rejeição: Município do Emitente não pertence à área incentivada - CBS";
            // Codes 1185 to 1192 cover CBS in incentivized areas: the issuer's municipality, the
            // Suframa registration and its check digit, the CBS return percentage and value, and
            // the Suframa process number.
            messages[1186] = "Rejeição: Inscrição do emitente na Suframa com dígito verificador inválido";
            messages[1188] = "Rejeição: Percentual de devolução da CBS não informado";
            messages[1189] = "Rejeição: Valor da CBS devolvida difere do calculado";
            messages[1190] = "Rejeição: Inscrição do emitente na Suframa não informado";
            messages[1191] = "Rejeição: Grupo de operações em áreas incentivadas (ALC/ZFM) - CBS (alíquota zero) não permitido";
            messages[1192] = "Rejeição: Número do processo na Suframa não informado";

            //Alterado na versão 1.41
            messages[1193] = "Rejeição: Emitente das NFe Referenciadas deve ser o mesmo em todos os itens";
            // Codes 1193 to 1199 cover referenced documents in purchases by government bodies,
            // depending on whether delivery comes before or after payment. Codes 1203 to 1217 then
            // validate each part of such a referenced key: length, check digit, state, year,
            // month, CNPJ/CPF, model, number, duplicates and issue type.
            messages[1194] = "Rejeição: Destinatário da NF-e deve ser o igual ao Emitente da NF referenciada";
            messages[1195] = "Rejeição: Referenciado indevidamente DFe anterior em operação com ente governamental na operação de fornecimento com pagamento posterior";
            messages[1196] = "Rejeição: Não referenciado DFe anterior em operação com ente governamental na operação de recebimento do pagamento com fornecimento já realizado";
            messages[1197] = "Rejeição: Referenciado mais de um DFe anterior em operação com ente governamental na operação de recebimento do pagamento com fornecimento já realizado";
            messages[1198] = "Rejeição: Não referenciado DFe anterior em operação com ente governamental na operação de fornecimento com pagamento já realizado";
            messages[1199] = "Rejeição: Referenciado indevidamente DFe anterior em operação com ente governamental na operação de recebimento do pagamento com fornecimento posterior";
            messages[1200] = "Rejeição: cClassTrib incompatível com o tipo de Nota de Débito";
            messages[1201] = "Rejeição: cClassTrib incompatível com o tipo de Nota de Crédito";
            messages[1202] = "Rejeição: cClassTrib incompatível com a finalidade da nota ou com o tipo de Nota de Débito ou Crédito";
            //Novas validações Compras Governamentais v1.41 e v1.43
            messages[1203] = "Rejeição: DFe referenciado em operação com ente governamental com tamanho inválido";
            messages[1204] = "Rejeição: DFe referenciado em operação com ente governamental com Dígito Verificador inválido";
            messages[1205] = "Rejeição: DFe referenciado em operação com ente governamental com UF inválida";
            messages[1206] = "Rejeição: DFe referenciado em operação com ente governamental com Ano inválido";
            messages[1207] = "Rejeição: DFe referenciado em operação com ente governamental com Mês inválido";
            messages[1208] = "Rejeição: DFe referenciado em operação com ente governamental com CNPJ/CPF inválido";
            messages[1209] = "Rejeição: DFe referenciado em operação com ente governamental com Modelo inválido";
            messages[1210] = "Rejeição: DFe referenciado em operação com ente governamental com Número inválido";
            messages[1211] = "Rejeição: DFe referenciado em operação com ente governamental em duplicidade";
            messages[1212] = "Rejeição: DFe referenciado em operação com ente governamental com a mesma Chave de Acesso da Nota Fiscal atual";
            messages[1213] = "Rejeição: DFe referenciado em operação com ente governamental com tipo de emissão inválido";
            messages[1214] = "Rejeição: DFe referenciado em operação com ente governamental deve existir e não estar cancelada";
            messages[1215] = "Rejeição: DFe referenciado em operação com ente governamental deve possuir o mesmo CNPJ base ou CPF do emitente do documento";
            messages[1216] = "Rejeição: DFe referenciado em operação com ente governamental deve ser de fornecimento com pagamento posterior";
            messages[1217] = "Rejeição: DFe referenciado em operação com ente governamental deve ser de recebimento do pagamento com fornecimento posterior";
            messages[1218] = "Rejeição: Valor da CBS para operação fora de áreas ou regimes incentivado difere do calculado";
            // Codes 1219 to 1272 form four blocks of about 13 to 14 texts each: IBS Ad Rem, IBS Ad
            // Valorem, CBS Ad Rem and CBS Ad Valorem. Each block repeats the same sequence: undue
            // or missing monophasic group, standard, withheld and previously withheld values, the
            // EAC blend group, and the quantity and value differences against pBioObrigatorio.
            messages[1219] = "Rejeição: Tributação Monofásica Ad Rem do IBS informada indevidamente";
            messages[1220] = "Rejeição: Não informada Tributação Monofásica Ad Rem do IBS";
            messages[1221] = "Rejeição: Valor do IBS Monofásico Padrão Ad Rem difere do calculado";
            messages[1222] = "Rejeição: Valor do IBS Monofásico Ad Rem com Retenção difere do calculado";
            messages[1223] = "Rejeição: Valor do IBS Monofásico Ad Rem retido anteriormente difere do calculado";
            messages[1224] = "Rejeição: Não informado o grupo de informações sobre mistura de EAC com gasolina A em percentual inferior ou superior ao obrigatório do IBS Monofásico Ad Rem";
            messages[1225] = "Rejeição: Informado indevidamente o grupo de informações sobre mistura de EAC com gasolina A em percentual inferior ou superior ao obrigatório do IBS Monofásico Ad Rem";
            messages[1226] = "Rejeição: Quantidade de Biocombustível (EAC) a recolher ou a ressarcir do IBS Monofásico Ad Rem difere do calculado";
            messages[1227] = "Rejeição: Valor do IBS Monofásico Ad Rem correspondente a diferença em relação ao pBioObrigatorio difere do calculado";
            messages[1228] = "Rejeição: Tributação Monofásica Ad Valorem do IBS informada indevidamente";
            messages[1229] = "Rejeição: Não informada Tributação Monofásica Ad Valorem do IBS";
            messages[1230] = "Rejeição: Não informada a Tributação Monofásica Padrão de Combustível do IBS Ad Valorem";
            messages[1231] = "Rejeição: Informada indevidamente a Tributação Monofásica Padrão de Combustível do IBS Ad Valorem";
            messages[1232] = "Rejeição: Valor do IBS Monofásico Padrão Ad Valorem Estadual difere do calculado";
            messages[1233] = "Rejeição: Valor do IBS Monofásico Padrão Ad Valorem Municipal difere do calculado";
            messages[1234] = "Rejeição: Valor do IBS Monofásico Padrão Ad Valorem difere do calculado";
            messages[1235] = "Rejeição: Não informada a Tributação Monofásica de Combustível com Retenção do IBS Ad Valorem";
            messages[1236] = "Rejeição: Informada indevidamente a Tributação Monofásica de Combustível com Retenção do IBS Ad Valorem";
            messages[1237] = "Rejeição: Valor do IBS Monofásico Ad Valorem com Retenção difere do calculado";
            messages[1238] = "Rejeição: Não informada a Tributação Monofásica Retida Anteriormente do IBS Ad Valorem";
            messages[1239] = "Rejeição: Informada indevidamente a Tributação Monofásica Retida Anteriormente do IBS Ad Valorem";
            messages[1240] = "Rejeição: Valor do IBS Monofásico Ad Valorem retido anteriormente difere do calculado";
            messages[1241] = "Rejeição: Não informado o grupo de informações sobre mistura de EAC com gasolina A em percentual inferior ou superior ao obrigatório do IBS Monofásico Ad Valorem";
            messages[1242] = "Rejeição: Informado indevidamente o grupo de informações sobre mistura de EAC com gasolina A em percentual inferior ou superior ao obrigatório do IBS Monofásico Ad Valorem";
            messages[1243] = "Rejeição: Quantidade de Biocombustível (EAC) a recolher ou a ressarcir do IBS Monofásico Ad Valorem difere do calculado";
            messages[1244] = "Rejeição: Valor do IBS Monofásico Ad Valorem correspondente a diferença em relação ao pBioObrigatorio difere do calculado";
            messages[1245] = "Rejeição: Tributação Monofásica Ad Rem da CBS informada indevidamente";
            messages[1246] = "Rejeição: Não informada Tributação Monofásica Ad Rem da CBS";
            messages[1247] = "Rejeição: Não informada a Tributação Monofásica Padrão de Combustível da CBS Ad Rem";
            messages[1248] = "Rejeição: Informada indevidamente a Tributação Monofásica Padrão de Combustível da CBS Ad Rem";
            messages[1249] = "Rejeição: Valor da CBS Monofásica Padrão Ad Rem difere do calculado";
            messages[1250] = "Rejeição: Não informada a Tributação Monofásica de Combustível com Retenção da CBS Ad Rem";
            messages[1251] = "Rejeição: Informada indevidamente a Tributação Monofásica de Combustível com Retenção da CBS Ad Rem";
            messages[1252] = "Rejeição: Valor da CBS Monofásica Ad Rem com Retenção difere do calculado";
            messages[1253] = "Rejeição: Não informada a Tributação Monofásica Retida Anteriormente da CBS Ad Rem";
            messages[1254] = "Rejeição: Informada indevidamente a Tributação Monofásica Retida Anteriormente da CBS Ad Rem";
            messages[1255] = "Rejeição: Valor da CBS Monofásica Ad Rem retido anteriormente difere do calculado";
            messages[1256] = "Rejeição: Quantidade de Biocombustível (EAC) a recolher ou a ressarcir da CBS Monofásica Ad Rem difere do calculado";
            messages[1257] = "Rejeição: Valor da CBS Monofásica Ad Rem correspondente a diferença em relação ao pBioObrigatorio difere do calculado";
            messages[1258] = "Rejeição: Tributação Monofásica Ad Valorem da CBS informada indevidamente";
            messages[1259] = "Rejeição: Não informada Tributação Monofásica Ad Valorem da CBS";
            messages[1260] = "Rejeição: Não informada a Tributação Monofásica Padrão de Combustível da CBS Ad Valorem";
            messages[1261] = "Rejeição: Informada indevidamente a Tributação Monofásica Padrão de Combustível da CBS Ad Valorem";
            messages[1262] = "Rejeição: Valor da CBS Monofásica Padrão Ad Valorem difere do calculado";
            messages[1263] = "Rejeição: Não informada a Tributação Monofásica de Combustível com Retenção da CBS Ad Valorem";
            messages[1264] = "Rejeição: Informada indevidamente a Tributação Monofásica de Combustível com Retenção da CBS Ad Valorem";
            messages[1265] = "Rejeição: Valor da CBS Monofásica Ad Valorem com Retenção difere do calculado";
            messages[1266] = "Rejeição: Não informada a Tributação Monofásica Retida Anteriormente da CBS Ad Valorem";
            messages[1267] = "Rejeição: Informada indevidamente a Tributação Monofásica Retida Anteriormente da CBS Ad Valorem";
            messages[1268] = "Rejeição: Valor da CBS Monofásica Ad Valorem retido anteriormente difere do calculado";
            messages[1269] = "Rejeição: Não informado o grupo de informações sobre mistura de EAC com gasolina A em percentual inferior ou superior ao obrigatório da CBS Monofásica Ad Valorem";
            messages[1270] = "Rejeição: Informado indevidamente o grupo de informações sobre mistura de EAC com gasolina A em percentual inferior ou superior ao obrigatório da CBS Monofásica Ad Valorem";
            messages[1271] = "Rejeição: Quantidade de Biocombustível (EAC) a recolher ou a ressarcir da CBS Monofásica Ad Valorem difere do calculado";
            messages[1272] = "Rejeição: Valor da CBS Monofásica Ad Valorem correspondente a diferença em relação ao pBioObrigatorio difere do calculado";

            //Alterados na versão 1.46
            messages[1273] = "Rejeição: Meio de pagamento inválido";
            messages[1274] = "Rejeição: CNPJ do recebedor do pagamento inválido";
            //Alterado na versão 1.47
            //Criticas para NFE do Simples Nacional
            messages[1275] = "Rejeição: Grupo de totais do IBS e da CBS para o Simples Nacional não informado";
            messages[1276] = "Rejeição: Grupo de totais do IBS e da CBS para o Simples Nacional informado indevidamente";
            messages[1277] = "Rejeição: Total do IBS para o Simples Nacional difere da soma dos itens";
            messages[1278] = "Rejeição: Valor Líquido do Produto não informado";
            messages[1279] = "Rejeição: Valor Líquido do Produto difere do calculado";

            //Validação CBPS
            messages[1280] = "Rejeição: Grupo do ICMS Previsto no Pagamento Antecipado informado indevidamente";
            messages[1281] = "Rejeição: Grupo do ICMS Previsto no Pagamento Antecipado não informado";

            //Alterado na versão 1.52
            messages[1282] = "Rejeição: Total Líquido não informado";
            messages[1283] = "Rejeição: Total Líquido difere do somatório dos itens";

            //Alterado na versão 306
            messages[1284] = "Rejeição: Total da CBS para o Simples Nacional difere da soma dos itens";

        }

        /// <summary>
        /// Returns the stored text for a code, or a fallback built from the number itself. It never
        /// returns null and accepts any int, including negatives and zero; zero is a registered
        /// code. For example, GetMessage(100) returns the authorization text, and GetMessage(2)
        /// returns "Mensagem não catalogada. Identificador: 2". The result does not depend on any
        /// state other than the map filled at construction.
        /// </summary>
        public string GetMessage(int MessageID)
        {
            // Declared without a value because TryGetValue's out parameter always assigns it
            // before it is read.
            string _result;
            // The boolean result of TryGetValue is ignored. The method relies on the out value
            // being null after a miss, as with a standard dictionary. Since every registered text
            // is a non-null literal, null here can only mean the code was not found.
            messages.TryGetValue(MessageID, out _result);

            // The null-coalescing operator picks the stored text when there is one and otherwise
            // builds the fallback. The fallback differs from the catalogued 999 text, so callers
            // can tell an unknown code from a registered "uncatalogued error". ToString uses the
            // current culture, which for an int only affects how a negative sign is written.
            return _result ?? "Mensagem não catalogada. Identificador: " + MessageID.ToString();
        }
    }
}
