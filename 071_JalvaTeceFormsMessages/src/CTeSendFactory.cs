/*
 * Turns numeric CT-e status codes into Portuguese display texts. The constructor fills the
 * inherited messages map by calling RegisterMessages, which writes one text per code, and
 * GetMessage later reads that map by key. The map is the only state the two methods share, so a
 * lookup sees whatever RegisterMessages last wrote. Codes with no entry do not fail: GetMessage
 * builds a fallback text that carries the requested number, so a successful lookup never hands
 * back null.
 */
namespace JalvaTec.eFormsMessages
{
    /// <summary>
    ///     Central de mensagens do CT-e
    /// </summary>
    public class CTeSendFactory : AbstractMessageContentFactory, IMessageFactory
    {
        /// <summary>
        /// Construtor da fábrica de mensagens do CT-e
        /// </summary>
        public CTeSendFactory()
        {
            // Filling the map here makes a new factory ready for GetMessage with no separate setup
            // call. The inherited messages field must already hold a map when this runs, because
            // RegisterMessages writes into it directly. RegisterMessages is virtual, so in a class
            // derived from this one the override would run here, before the derived constructor
            // body, and must not rely on fields that constructor sets.
            RegisterMessages();
        }

        /// <summary>
        ///     Registra mensagens processadas pelo AD-e
        /// </summary>
        public override void RegisterMessages()
        {
            // Entries are written with the indexer rather than an add call, so on a dictionary a
            // repeated key replaces the earlier text instead of throwing. A code registered twice
            // would silently keep only the later text, so check a new code against the existing
            // entries before adding it. Lookups go by key, which means the order of these lines
            // does not change what GetMessage returns.
            messages[1] = "Cancelamento bloqueado";
            // Most keys below 100 carry texts about how the document is being processed, sent or
            // held for contingency, not the SEFAZ-style wording used from 100 upward. Key 38 is
            // the exception in this range, since it already starts with "Rejeição:".
            messages[10] = "Erro no processamento";
            messages[15] = "Reenviado pelo ERP";
            messages[16] = "Série de contingência não cadastrada";
            messages[17] = "Documento já abortado";
            messages[18] = "Documento em processamento";
            // Keys 28 to 33 describe event handling (unregistered event, disallowed sequence or
            // type). Key 32 is absent, so GetMessage(32) returns the fallback rather than an event
            // text.
            messages[19] = "Abortado pendente de envio";
            messages[21] = "Série reservada para contingência";
            messages[22] = "Documento processado com outra chave";
            messages[24] = "Não consta na base de processamento";
            messages[25] = "Pendente de envio";
            messages[26] = "Pendente de retorno";
            messages[27] = "Certificado expirado";
            messages[28] = "Evento não cadastrado";
            messages[29] = "Sequencial do evento não permitido";
            // The 20-minute limit exists only in this text and nothing in this class measures
            // time. If the real waiting period changes, this wording must be edited by hand to
            // match.
            messages[30] = "Evento não permitido";
            messages[31] = "Documento sem evento cinculados";
            messages[33] = "Tipo de evento não permitido";
            messages[36] = "Falha de comunicação com o AD-e";
            // The contingency wait described here is only a label. This class keeps no queue and
            // triggers no switch to SVC.
            messages[37] = "Tempo limite de 20 minutos para espera do retorno atingido";
            messages[38] = "Rejeição: Erro ao extrair os dados do documento";
            // Key 42 is skipped between 41 and 43, so a request for 42 gets the fallback text.
            messages[41] = "Sefaz instável. Documento na fila aguardando liberação de contingência SVC";
            messages[43] = "Documento com UF diferente da saída cadastrada no job";
            // Keys 0, 20, 90 and 91 are written after higher keys, and because the map is keyed
            // this out-of-order placement has no effect on lookups. Key 0 is a real entry, so
            // GetMessage(0) returns this text and not the fallback. That matters for any caller
            // that passes 0 as an unset code.
            messages[0] = "Erro de comunicação com o web-service de envio";
            messages[20] = "Processo de retorno abortado";
            messages[90] = "Erro de comunicação com o web-service de consulta";
            // Like key 37, the 3-minute figure is text only and is not checked anywhere in this
            // class.
            messages[91] = "Tempo médio de retorno acima de 3 minutos";
            // From 100 upward the texts follow prefix groups. Keys 100 to 136 carry results with
            // no "Rejeição:" prefix, 301 to 306 start with "Uso Denegado", and every key from 201
            // to 299 and from 401 to 999 starts with "Rejeição:". Keys 513, 598 and 600 spell that
            // prefix without accents. The prefixes are part of the returned string, so editing
            // them changes what callers display.
            messages[100] = "Autorizado o uso do CT-e";
            messages[101] = "Cancelamento de CT-e homologado";
            messages[102] = "Inutilização de número homologado";
            messages[103] = "Lote recebido com sucesso";
            messages[104] = "Lote processado";
            messages[105] = "Lote em processamento";
            messages[106] = "Lote não localizado";
            messages[107] = "Serviço em Operação";
            messages[108] = "Serviço Paralisado Momentaneamente (curto prazo)";
            messages[109] = "Serviço Paralisado sem Previsão";
            // Key 110 is the general denial text. Keys 301 to 306 below give the same denial split
            // by the party with the fiscal irregularity.
            messages[110] = "Uso Denegado";
            messages[111] = "Consulta cadastro com uma ocorrência";
            messages[112] = "Consulta cadastro com mais de uma ocorrência";
            // Keys 113 and 114 report whether the SVC service is available. Key 41 covers the
            // document waiting for that contingency.
            messages[113] = "Serviço SVC em operação";
            messages[114] = "SVC desabilitada pela SEFAZ de Origem";
            // Keys 115 to 127 are not registered, so the 128 to 131 block starts after a gap.
            // GetMessage(120), for example, returns "Mensagem não catalogada. Identificador: 120".
            messages[128] = "CT-e anulado pelo emissor";
            messages[129] = "CT-e substituído pelo emissor";
            // This text contains an en dash, and many texts contain accented letters or curly
            // quotation marks. The source file's encoding must preserve these characters, or the
            // strings returned by GetMessage will be garbled.
            messages[130] = "Apresentada Carta de Correção Eletrônica – CC-e";
            messages[131] = "CT-e desclassificado pelo Fisco";
            // Keys 134 to 136 separate an event that is registered and linked, registered and
            // linked with an alert, or registered but not linked. Key 132 and key 133 are gaps.
            messages[134] = "Evento registrado e vinculado ao CT-e com alerta para situação do documento";
            messages[135] = "Evento registrado e vinculado a CT-e";
            messages[136] = "Evento registrado, mas não vinculado a CT-e";
            // The rejection block starts here and runs to 299 with only three holes, 255, 287 and
            // 288.
            messages[201] = "Rejeição: O numero máximo de numeração de CT-e a inutilizar ultrapassou o limite";
            messages[202] = "Rejeição: Falha no reconhecimento da autoria ou integridade do arquivo digital";
            messages[203] = "Rejeição: Emissor não habilitado para emissão do CT-e";
            messages[204] = "Rejeição: Duplicidade de CT-e";
            messages[205] = "Rejeição: CT-e está denegado na base de dados da SEFAZ";
            messages[206] = "Rejeição: Número de CT-e já está inutilizado na Base de dados da SEFAZ";
            messages[207] = "Rejeição: CNPJ do emitente inválido";
            messages[208] = "Rejeição: CNPJ do destinatário inválido";
            messages[209] = "Rejeição: IE do emitente inválida";
            messages[210] = "Rejeição: IE do destinatário inválida";
            messages[211] = "Rejeição: IE do substituto inválida";
            messages[212] = "Rejeição: Data de emissão CT-e posterior a data de recebimento";
            messages[213] = "Rejeição: CNPJ-Base do Emitente difere do CNPJ-Base do Certificado Digital";
            // The size limit in this text is not enforced here. The class only returns the wording
            // that goes with the code.
            messages[214] = "Rejeição: Tamanho da mensagem excedeu o limite estabelecido";
            messages[215] = "Rejeição: Falha no schema XML";
            messages[216] = "Rejeição: Chave de Acesso difere da cadastrada";
            messages[217] = "Rejeição: CT-e não consta na base de dados da SEFAZ";
            messages[218] = "Rejeição: CT-e já está cancelado na base de dados da SEFAZ";
            messages[219] = "Rejeição: Circulação do CT-e verificada";
            messages[220] = "Rejeição: CT-e autorizado há mais de 7 dias (168 horas)";
            messages[221] = "Rejeição: Confirmado a prestação do serviço do CT-e pelo destinatário";
            messages[222] = "Rejeição: Protocolo de Autorização de Uso difere do cadastrado";
            messages[223] = "Rejeição: CNPJ do transmissor do lote difere do CNPJ do transmissor da consulta";
            messages[224] = "Rejeição: A faixa inicial é maior que a faixa final";
            messages[225] = "Rejeição: Falha no Schema XML do CT-e";
            messages[226] = "Rejeição: Código da UF do Emitente diverge da UF autorizadora";
            messages[227] = "Rejeição: Erro na composição do Campo ID";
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
            messages[238] = "Rejeição: Cabeçalho - Versão do arquivo XML superior a Versão vigente";
            messages[239] = "Rejeição: Cabeçalho - Versão do arquivo XML não suportada";
            messages[240] = "Rejeição: Cancelamento/Inutilização - Irregularidade Fiscal do Emitente";
            messages[241] = "Rejeição: Um número da faixa já foi utilizado";
            messages[242] = "Rejeição: Elemento cteCabecMsg inexistente no SOAP Header";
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
            messages[253] = "Rejeição: Digito Verificador da chave de acesso composta inválido";
            messages[254] = "Rejeição: CT-e a ser complementado não informado para CT-e complementar";
            // Key 255 is not registered, so GetMessage(255) returns "Mensagem não catalogada.
            // Identificador: 255" instead of a rejection text.
            messages[256] = "Rejeição: Um número de CT-e da faixa já está inutilizado na Base de dados da SEFAZ";
            messages[257] = "Rejeição: Solicitante não habilitado para emissão do CT-e";
            messages[258] = "Rejeição: CNPJ da consulta inválido";
            messages[259] = "Rejeição: CNPJ da consulta não cadastrado como contribuinte na UF";
            messages[260] = "Rejeição: IE da consulta inválida";
            messages[261] = "Rejeição: IE da consulta não cadastrada como contribuinte na UF";
            messages[262] = "Rejeição: UF não fornece consulta por CPF";
            messages[263] = "Rejeição: CPF da consulta inválido";
            messages[264] = "Rejeição: CPF da consulta não cadastrado como contribuinte na UF";
            messages[265] = "Rejeição: Sigla da UF da consulta difere da UF do Web Service";
            messages[266] = "Rejeição: Série utilizada não permitida no Web Service";
            messages[267] = "Rejeição: CT-e Complementar referencia um CT-e inexistente";
            messages[268] = "Rejeição: CT-e Complementar referencia outro CT-e Complementar";
            messages[269] = "Rejeição: CNPJ Emitente do CT-e Complementar difere do CNPJ do CT complementado";
            messages[270] = "Rejeição: Código Município do Fato Gerador: dígito inválido";
            messages[271] = "Rejeição: Código Município do Fato Gerador: difere da UF do emitente";
            messages[272] = "Rejeição: Código Município do Emitente: dígito inválido";
            messages[273] = "Rejeição: Código Município do Emitente: difere da UF do emitente";
            messages[274] = "Rejeição: Código Município do Destinatário: dígito inválido";
            messages[275] = "Rejeição: Código Município do Destinatário: difere da UF do Destinatário";
            messages[276] = "Rejeição: Código Município do Local de Retirada: dígito inválido";
            messages[277] = "Rejeição: Código Município do Local de Retirada: difere da UF do Local de Retirada";
            messages[278] = "Rejeição: Código Município do Local de Entrega: dígito inválido";
            messages[279] = "Rejeição: Código Município do Local de Entrega: difere da UF do Local de Entrega";
            // Keys 280 to 286 cover the transmitting certificate and keys 290 to 296 repeat the
            // same seven cases for the signing certificate. The units digit lines up, so 281 and
            // 291 are both validity-date texts.
            messages[280] = "Rejeição: Certificado Transmissor inválido";
            messages[281] = "Rejeição: Certificado Transmissor Data Validade";
            messages[282] = "Rejeição: Certificado Transmissor sem CNPJ";
            messages[283] = "Rejeição: Certificado Transmissor - erro Cadeia de Certificação";
            messages[284] = "Rejeição: Certificado Transmissor revogado";
            messages[285] = "Rejeição: Certificado Transmissor difere ICP-Brasil";
            messages[286] = "Rejeição: Certificado Transmissor erro no acesso a LCR";
            // Keys 287 and 288 are skipped before this entry. Like any unregistered code, they get
            // the fallback text.
            messages[289] = "Rejeição: Código da UF informada diverge da UF solicitada";
            messages[290] = "Rejeição: Certificado Assinatura inválido";
            messages[291] = "Rejeição: Certificado Assinatura Data Validade";
            messages[292] = "Rejeição: Certificado Assinatura sem CNPJ";
            messages[293] = "Rejeição: Certificado Assinatura - erro Cadeia de Certificação";
            messages[294] = "Rejeição: Certificado Assinatura revogado";
            messages[295] = "Rejeição: Certificado Assinatura difere ICP-Brasil";
            messages[296] = "Rejeição: Certificado Assinatura erro no acesso a LCR";
            messages[297] = "Rejeição: Assinatura difere do calculado";
            messages[298] = "Rejeição: Assinatura difere do padrão do Projeto";
            messages[299] = "Rejeição: XML da área de cabeçalho com codificação diferente de UTF-8";
            // Key 300 is not registered, so this block starts one past the last rejection above
            // it.
            messages[301] = "Uso Denegado : Irregularidade fiscal do emitente";
            messages[302] = "Uso Denegado : Irregularidade fiscal do remetente";
            messages[303] = "Uso Denegado : Irregularidade fiscal do destinatário";
            messages[304] = "Uso Denegado : Irregularidade fiscal do expedidor";
            messages[305] = "Uso Denegado : Irregularidade fiscal do recebedor";
            messages[306] = "Uso Denegado : Irregularidade fiscal do tomador";
            // Key 401 and key 416 hold identical texts, so a caller seeing only the text cannot
            // tell which of the two codes came back.
            messages[401] = "Rejeição: CPF do remetente inválido";
            messages[402] = "Rejeição: XML da área de dados com codificação diferente de UTF-8";
            messages[404] = "Rejeição: Uso de prefixo de namespace não permitido";
            // Key 403 is absent between 402 and 404, and key 412 is absent between 411 and 413.
            // Both return the fallback.
            messages[405] = "Rejeição: Código do país do emitente: dígito inválido";
            messages[406] = "Rejeição: Código do país do destinatário: dígito inválido";
            messages[407] = "Rejeição: O CPF só pode ser informado no campo emitente para o CT-e avulso";
            messages[408] = "Rejeição: Lote com CT-e de diferentes UF";
            messages[409] = "Rejeição: Campo cUF inexistente no elemento cteCabecMsg do SOAP Header";
            messages[410] = "Rejeição: UF informada no campo cUF não é atendida pelo WebService";
            messages[411] = "Rejeição: Campo versaoDados inexistente no elemento cteCabecMsg do SOAP Header";
            messages[413] = "Rejeição: Código de Município de término da prestação: dígito inválido";
            messages[414] = "Rejeição: Código de Município diverge da UF de término da prestação";
            messages[415] = "Rejeição: CNPJ do remetente inválido";
            messages[416] = "Rejeição: CPF do remetente inválido";
            messages[417] = "Rejeição: Código de Município de localização remetente: dígito inválido";
            messages[418] = "Rejeição: Código de Município diverge da UF de localização remetente";
            messages[419] = "Rejeição: IE do remetente inválida";
            messages[420] = "Rejeição: CNPJ remetente não cadastrado";
            messages[421] = "Rejeição: IE do remetente não cadastrada";
            messages[422] = "Rejeição: IE do remetente não vinculada ao CNPJ";
            messages[423] = "Rejeição: Código de Município de localização destinatário: dígito inválido";
            messages[424] = "Rejeição: Código de Município diverge da UF de localização destinatário";
            messages[425] = "Rejeição: CNPJ destinatário não cadastrado";
            messages[426] = "Rejeição: IE do destinatário não cadastrada";
            messages[427] = "Rejeição: IE do destinatário não vinculada ao CNPJ";
            messages[428] = "Rejeição: CNPJ do expedidor inválido";
            messages[429] = "Rejeição: CPF do expedidor inválido";
            messages[430] = "Rejeição: Código de Município de localização expedidor: dígito inválido";
            messages[431] = "Rejeição: Código de Município diverge da UF de localização expedidor";
            messages[432] = "Rejeição: IE do expedidor inválida";
            messages[433] = "Rejeição: CNPJ expedidor não cadastrado";
            messages[434] = "Rejeição: IE do expedidor não cadastrada";
            messages[435] = "Rejeição: IE do expedidor não vinculada ao CNPJ";
            messages[436] = "Rejeição: CNPJ do recebedor inválido";
            messages[437] = "Rejeição: CPF do recebedor inválido";
            messages[438] = "Rejeição: Código de Município de localização do recebedor: dígito inválido";
            messages[439] = "Rejeição: Código de Município diverge da UF de localização recebedor";
            messages[440] = "Rejeição: IE do recebedor inválida";
            messages[441] = "Rejeição: CNPJ recebedor não cadastrado";
            messages[442] = "Rejeição: IE do recebedor não cadastrada";
            messages[443] = "Rejeição: IE do recebedor não vinculada ao CNPJ";
            // The tomador entries run 444 to 449, then jump to 489 and 490 for its last two IE
            // texts. Keys 450 to 454 and 478 to 488 have no entry.
            messages[444] = "Rejeição: CNPJ do tomador inválido";
            messages[445] = "Rejeição: CPF do tomador inválido";
            messages[446] = "Rejeição: Código de Município de localização tomador: dígito inválido";
            messages[447] = "Rejeição: Código de Município diverge da UF de localização tomador";
            messages[448] = "Rejeição: IE do tomador inválida";
            messages[449] = "Rejeição: CNPJ tomador não cadastrado";
            // After the 450 to 454 gap, keys resume at 455.
            messages[455] = "Rejeição: Código de Município de início da prestação: dígito inválido";
            messages[456] = "Rejeição: Código de Município diverge da UF de início da prestação";
            messages[457] = "Rejeição: O lote contém CT-e de mais de um estabelecimento emissor";
            messages[458] = "Rejeição: Grupo de CT-e normal não informado para CT-e normal";
            messages[459] = "Rejeição: Grupo de CT-e complementar não informado para CT-e complementar";
            messages[460] = "Rejeição: Não informado os dados do remetente indicado como tomador do serviço";
            messages[461] = "Rejeição: Não informado os dados do expedidor indicado como tomador do serviço";
            messages[462] = "Rejeição: Não informado os dados do recebedor indicado como tomador do serviço";
            messages[463] = "Rejeição: Não informado os dados do destinatário indicado como tomador do serviço";
            messages[464] = "Rejeição: informação do modal rodoviário não informado";
            messages[465] = "Rejeição: informação do modal aéreo não informado";
            messages[466] = "Rejeição: informação do modal aquaviário não informado";
            messages[467] = "Rejeição: informação do modal ferroviário não informado";
            messages[468] = "Rejeição: informação do modal dutoviário não informado";
            messages[469] = "Rejeição: Remetente deve ser informado para tipo de serviço diferente de redespacho intermediário";
            messages[470] = "Rejeição: Destinatário deve ser informado para tipo de serviço diferente de redespacho intermediário";
            // The years in this text and in key 592 are wording only. This class does no date
            // check.
            messages[471] = "Rejeição: Ano de inutilização não pode ser superior ao Ano atual";
            messages[472] = "Rejeição: Ano de inutilização não pode ser inferior a 2008";
            messages[473] = "Rejeição: Tipo Autorizador do Recibo diverge do Órgão Autorizador";
            messages[474] = "Rejeição: Expedidor deve ser informado para tipo de serviço de redespacho intermédiario";
            messages[475] = "Rejeição: Recebedor deve ser informado para tipo de serviço de redespacho intermédiario";
            messages[476] = "Rejeição: O tomador do serviço no tipo de serviço normal não pode ser o expedidor";
            messages[477] = "Rejeição: O tomador do serviço no tipo de serviço normal não pode ser o recebedor";
            messages[489] = "Rejeição: IE do tomador não cadastrada";
            messages[490] = "Rejeição: IE do tomador não vinculada ao CNPJ";
            messages[491] = "Rejeição: CT-e referenciado é CT-e complementar";
            messages[492] = "Rejeição: Código de Município de envio: dígito inválido";
            messages[493] = "Rejeição: Código de Município diverge da UF de envio";
            messages[494] = "Rejeição: Processo de emissão informado inválido";
            messages[495] = "Rejeição: CT-e possui Carta de Correção";
            // Keys 496 to 578 mostly describe the rules for annulment and substitution documents.
            // Keys 504 and 506 to 509 are missing inside this range.
            messages[496] = "Rejeição: Grupo CT-e de Anulação não informado para o CT-e de Anulação";
            messages[497] = "Rejeição: CT-e objeto da anulação inexistente";
            messages[498] = "Rejeição: CT-e objeto da anulação deve estar com a situação autorizada (não pode estar cancelado ou denegado)";
            messages[499] = "Rejeição: CT-e de anulação deve ter tipo de emissão = normal";
            messages[500] = "Rejeição: CT-e objeto da anulação deve ter Tipo = 0 (normal) ou 3 (Substituição)";
            messages[501] = "Rejeição: Data de emissão do CT-e de Anulação deve ocorrer em até 60 dias";
            messages[502] = "Rejeição: CT-e de anulação deve ter o valor do ICMS e de prestação iguais ao CT-e original";
            messages[503] = "Rejeição: CT-e Susbtituto deve ter tipo de emissão = normal";
            messages[505] = "Rejeição: Grupo CT-e de Substituição não informado para o CT-e de Substituição";
            messages[510] = "Rejeição: CNPJ do emitente do CT-e substituto deve ser igual ao informado no CT-e substituído";
            messages[511] = "Rejeição: CNPJ/CPF do remetente do CT-e substituto deve ser igual ao informado no CT-e substituído";
            messages[512] = "Rejeição: CNPJ/CPF do destinatário do CT-e substituto deve ser igual ao informado no CT-e substituído";
            // This text and those for 598 and 600 are stored without accents, and GetMessage
            // returns them exactly as stored.
            messages[513] = "Rejeicao: UF nao atendida pela SVC";
            messages[514] = "Rejeição: versão da mensagem não suportada na SVC";
            messages[515] = "Rejeição: O tpEmis informado só é válido na contingência SVC";
            messages[516] = "Rejeição: O tpEmis informado é incompatível com SVC";
            messages[517] = "Rejeição: CT-e informado em SVC deve ser Normal";
            messages[518] = "Rejeição: Serviço indisponível na SVC";
            messages[519] = "Rejeição: CFOP inválido para operação";
            // Keys 522 and 524 are missing around here, and 527 to 538 are missing before 539.
            messages[520] = "Rejeição: CT-e não pode receber mais do que 10 CT-e Complementares";
            messages[521] = "Rejeição: Os documentos de transporte anterior devem ser informados para os tipos de serviço Subcontratação, Redespacho e Redespacho Intermediário";
            messages[523] = "Rejeição: Vedado o cancelamento quando existir evento de Carta de Correção";
            messages[525] = "Rejeição: Carta de correção inválida (campo/grupo “” informado não existe no schema do CT-e ou não existe no grupo informado)";
            messages[526] = "Rejeição: Preencher informações dos containers somente para redespacho intermediário e serviço vinculado a multimodal";
            // Keys 541 to 549 are not registered, so 540 is followed directly by 550.
            messages[539] = "Rejeição: Duplicidade de CT-e, com diferença na Chave de Acesso";
            messages[540] = "Rejeição: CNPJ do Remetente cadastrado no CNE, informar NF-e";
            messages[550] = "Rejeição: O CNPJ/CPF do expedidor do CT-e substituto deve ser igual ao informado no CT-e substituído";
            messages[551] = "Rejeição: O CNPJ/CPF do recebedor do CT-e substituto deve ser igual ao informado no CT-e substituído";
            messages[552] = "Rejeição: O CNPJ/CPF do tomador do CT-e substituto deve ser igual ao informado no CT-e substituído";
            messages[553] = "Rejeição: A IE do emitente do CT-e substituto deve ser igual ao informado no CT-e substituído";
            messages[554] = "Rejeição: A IE do remetente do CT-e substituto deve ser igual ao informado no CT-e substituído";
            messages[555] = "Rejeição: A IE do destinatário do CT-e substituto deve ser igual ao informado no CT-e substituído";
            messages[556] = "Rejeição: A IE do expedidor do CT-e substituto deve ser igual ao informado no CT-e substituído";
            messages[557] = "Rejeição: A IE do recebedor do CT-e substituto deve ser igual ao informado no CT-e substituído";
            messages[558] = "Rejeição: A IE do tomador do CT-e substituto deve ser igual ao informado no CT-e substituído";
            messages[559] = "Rejeição: A UF de início da prestação deve ser igual ao informado no CT-e substituído";
            messages[560] = "Rejeição: A UF de fim da prestação deve ser igual ao informado no CT-e substituído";
            messages[561] = "Rejeição: O valor da prestação do serviço deve ser menor ou igual ao informado no CT-e substituído";
            messages[562] = "Rejeição: O valor do ICMS do CT-e subsituto deve ser menor ou igual ao informado no CT-e substituído";
            messages[563] = "Rejeição: A substituição de um CT-e deve ocorrer no prazo máximo de 60 contados da data de emissão do CT-e objeto de Substituição";
            messages[564] = "Rejeição: O CT-e de anulação não pode ser cancelado";
            messages[565] = "Rejeição: O CT-e só pode ser anulado pelo emitente";
            messages[566] = "Rejeição: CT-e objeto da anulação não pode ter sido anulado anteriormente";
            messages[567] = "Rejeição: CT-e objeto da anulação não pode ter sido substituído anteriormente";
            messages[568] = "Rejeição: CT-e a ser substituído inexistente";
            messages[569] = "Rejeição: CT-e a ser substituído deve estar com a situação autorizada (não pode estar cancelado ou denegado)";
            messages[570] = "Rejeição: CT-e a ser substituído não pode ter sido substituído anteriormente";
            messages[571] = "Rejeição: CT-e a ser substituído deve ter Tipo = 0 (normal) ou 3 (Substituição)";
            messages[572] = "Rejeição: CT-e de anulação informado no grupo “Tomador não é contribuinte do ICMS” inexistente";
            messages[573] = "Rejeição: CT-e de anulação informado no grupo “Tomador não é contribuinte do ICMS” deve ter finalidade=2(Anulação)";
            messages[574] = "Rejeição: Vedado o cancelamento de CT-e do tipo substituto (tipo=3)";
            messages[575] = "Rejeição: Vedado o cancelamento se possuir CT-e de Anulação associado";
            messages[576] = "Rejeição: Vedado o cancelamento se possuir CT-e de Substituição associado";
            messages[577] = "Rejeição: CT-e a ser substituído não pode ter sido anulado anteriormente";
            messages[578] = "Rejeição: Chave de acesso do CT-e anulado deve ser igual ao substituído";
            messages[579] = "Rejeição: Versão informada para o modal não suportada";
            messages[580] = "Rejeição: Falha no Schema XML específico para o modal";
            messages[581] = "Rejeição: Campo Valor da Carga deve ser informado para o modal";
            messages[582] = "Rejeição: Grupo Tráfego Mútuo deve ser informado";
            messages[583] = "Rejeição: Ferrovia emitente deve ser a de origem quando respFat=1";
            messages[584] = "Rejeição: Referenciar o CT-e que foi emitido pela ferrovia de origem";
            messages[585] = "Rejeição: IE Emitente não autorizada a emitir CT-e para o modal informado";
            // Keys 586 to 588 cover the contingency entry date and justification. They pair with
            // the SVC texts at 513 to 518 only by topic, not by any code logic.
            messages[586] = "Rejeição: Data e Justificativa de entrada em contingência não devem ser informadas para tipo de emissão normal.";
            messages[587] = "Rejeição: Data e Justificativa de entrada em contingência devem ser informadas";
            messages[588] = "Rejeição: Data de entrada em contingência posterior a data de emissão.";
            messages[589] = "Rejeição: O lote contém CT-e de mais de um modal";
            messages[590] = "Rejeição: O lote contem CT-e de mais de uma versão de modal";
            // Keys 591 to 596 each name one way a key can be invalid, and keys 842 to 859 below
            // name which referenced key is invalid. The two groups never overlap in this map.
            messages[591] = "Rejeição: Dígito Verificador inválido na Chave de acesso de NF-e transportada";
            messages[592] = "Rejeição: Chave de acesso inválida (Ano menor que 2009 ou Ano maior que Ano corrente)";
            messages[593] = "Rejeição: Chave de acesso inválida (Mês = 0 ou Mês maior que 12)";
            messages[594] = "Rejeição: Chave de acesso inválida (CNPJ zerado ou digito inválido)";
            messages[595] = "Rejeição: Chave de acesso inválida (modelo diferente de 57)";
            messages[596] = "Rejeição: Chave de acesso inválida (numero CT = 0)";
            messages[597] = "Rejeição: Cancelamento permitido apenas para CT-e da versão 1.03";
            messages[598] = "Rejeicao: Usar somente o namespace padrao do CT-e";
            messages[599] = "Rejeição: Não é permitida a presença de caracteres de edição no início/fim da mensagem ou entre as tags da mensagem";
            messages[600] = "Rejeicao: Chave de Acesso difere da existente em BD";
            // Key 601 is the last entry before a gap up to 626. The event rejections resume at
            // 627.
            messages[601] = "Rejeição: Quantidade de documentos informados no remetente excede limite de 2000";
            // Keys 627 to 698 mostly concern events and EPEC. Keys 650 to 652, 655, 657, 662 to
            // 664, 667 to 669, 671, 672, 676, 677, 679, 681, 683 to 687 and 690 to 694 are absent
            // and get the fallback.
            messages[627] = "Rejeição: CNPJ do autor do evento inválido";
            messages[628] = "Rejeição: Erro Atributo ID do evento não corresponde a concatenação dos campos (“ID” + tpEvento + chCTe + nSeqEvento)";
            messages[629] = "Rejeição: O tpEvento informado inválido";
            messages[630] = "Rejeição: Falha no Schema XML específico para o evento";
            messages[631] = "Rejeição: Duplicidade de evento";
            messages[632] = "Rejeição: O autor do evento diverge do emissor do CT-e";
            messages[633] = "Rejeição: O autor do evento não é um órgão autorizado a gerar o evento";
            messages[634] = "Rejeição: A data do evento não pode ser menor que a data de emissão do CT-e";
            messages[635] = "Rejeição: A data do evento não pode ser maior que a data do processamento";
            messages[636] = "Rejeição: O numero sequencial do evento é maior que o permitido";
            messages[637] = "Rejeição: A data do evento não pode ser menor que a data de autorização do CT-e";
            messages[638] = "Rejeição: Já existe CT-e autorizado com esta numeração";
            messages[639] = "Rejeição: Existe EPEC emitido há mais de 7 dias (168h) sem a emissão do CT-e no ambiente normal de autorização";
            messages[640] = "Rejeição: Tipo de emissão do CT-e difere de EPEC com EPEC autorizado na SVC-XXpara este documento.";
            messages[641] = "Rejeição: O evento prévio deste CT-e não foi autorizado na SVC.";
            messages[642] = "Rejeição: Os valores de ICMS, Prestação e Total da Carga do CT-e devem ser iguais aos informados no EPEC.";
            messages[643] = "Rejeição: As informações do tomador de serviço do CT-e devem ser iguais as informadas no EPEC";
            messages[644] = "Rejeição: A informação do modal do CT-e deve ser igual a informada no EPEC";
            messages[645] = "Rejeição: A UF de inicio e fim de prestação do CT-e devem ser iguais as informadas no EPEC.";
            // Keys 646 to 649 repeat one rule for four parties and differ only in the party named.
            messages[646] = "Rejeição: CT-e emitido em ambiente de homologação com Razão Social do remetente diferente de CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
            messages[647] = "Rejeição: CT-e emitido em ambiente de homologação com Razão Social do expedidor diferente de CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
            messages[648] = "Rejeição: CT-e emitido em ambiente de homologação com Razão Social do recebedor diferente de CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
            messages[649] = "Rejeição: CT-e emitido em ambiente de homologação com Razão Social do destinatário diferente de CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
            messages[653] = "Rejeição: Tipo de evento não é permitido em ambiente de autorização Normal";
            messages[654] = "Rejeição: Tipo de evento não é permitido em ambiente de autorização SVC";
            // Keys 656 and 678 carry the same words and differ only in the capital letter of
            // "Indevido", so the text alone barely separates the two codes.
            messages[656] = "Rejeição: Consumo indevido";
            messages[658] = "Rejeição: CT-e objeto da anulação não pode ter sido complementado";
            messages[659] = "Rejeição: CT-e substituído não pode ter sido complementado";
            messages[660] = "Rejeição: Vedado o cancelamento se possuir CT-e Complementar associado";
            messages[661] = "Rejeição: NF-e inexistente na base de dados da SEFAZ";
            messages[665] = "Rejeição: As informações do seguro da carga devem ser preenchidas para o modal";
            messages[666] = "Rejeição: O responsável pelo seguro da carga indicado não foi relacionado no CT-e";
            messages[670] = "Rejeição: Série utilizada não permitida no webservice";
            messages[673] = "Rejeição: CT-e Substituído com diferença de Chave de Acesso";
            messages[674] = "Rejeição: CT-e Objeto de Anulação com diferença de Chave de Acesso";
            messages[675] = "Rejeição: Valor do imposto não corresponde a base de calculo X aliquota";
            messages[678] = "Rejeição: Consumo Indevido";
            messages[680] = "Rejeição: Tipo de emissão diferente de EPEC";
            messages[682] = "Rejeição: Já existe pedido de inutilização com a mesma faixa de inutilização";
            messages[688] = "Rejeição: Grupo de informações do veiculo deve ser informado para Carga Lotação";
            messages[689] = "Rejeição: CT-e de anulação não é permitido para CT-e cujo tomador é Contribuinte de ICMS";
            messages[695] = "Rejeição: CT-e com emissão anterior ao evento prévio (EPEC)";
            messages[696] = "Rejeição: Existe EPEC aguardando CT-e nessa faixa de numeração";
            messages[697] = "Rejeição: Data de emissão do CT-e deve ser igual a data de autorização da EPEC";
            messages[698] = "Rejeição: Evento Prévio autorizado há mais de 7 dias (168 horas)";
            // Key 731 stands alone. Keys 699 to 730 and 732 to 840 are unregistered and produce
            // the fallback.
            messages[731] = "Rejeição: Consulta a uma Chave de Acesso muito antiga";
            messages[841] = "Rejeição: Informação do fretamento é obrigatória para transporte de pessoas";
            messages[842] = "Rejeição: Chave de acesso do CT-e da Ferrovia de Origem inválida";
            messages[843] = "Rejeição: Chave de acesso da NF-e transportada inválida";
            messages[844] = "Rejeição: Chave de acesso do CT-e anterior inválida";
            messages[845] = "Rejeição: Chave de acesso do CT-e multimodal inválida";
            messages[846] = "Rejeição: Chave de acesso do CT-e objeto da anulação inválida";
            messages[847] = "Rejeição: Chave de acesso do CT-e substituído inválida";
            messages[848] = "Rejeição: Chave de acesso do CT-e de anulação inválida";
            messages[849] = "Rejeição: Chave de acesso do CT-e complementado inválida";
            // Keys 850 to 855 cover the QR Code, and 853 and 854 state opposite rules for
            // contingency and normal emission.
            messages[850] = "Rejeição: O QR Code do CT-e deve ser informado";
            messages[851] = "Rejeição: Endereço do site da UF da Consulta via QR Code diverge do previsto";
            messages[852] = "Rejeição: Parâmetro chave de acesso do QR Code divergente do CT-e";
            messages[853] = "Rejeição: Parâmetro sign não informado no QR Code para emissão em contingência";
            messages[854] = "Rejeição: Parâmetro sign não deve ser informado no QR Code para emissão Normal";
            messages[855] = "Rejeição: Assinatura do QR-Code difere do calculado";
            messages[856] = "Rejeição: Chave de acesso do CT-e referenciado inválida";
            messages[857] = "Rejeição: Chave de acesso do CT-e OS objeto da anulação inválida";
            messages[858] = "Rejeição: Chave de acesso do CT-e OS substituído inválida";
            messages[859] = "Rejeição: Chave de acesso do CT-e OS complementado inválida";
            // Key 999 is a stored entry whose text already says the error is not catalogued. It
            // differs from GetMessage's fallback, which is produced only for keys with no entry
            // and includes the requested number. GetMessage(999) therefore returns this text,
            // while GetMessage(998) returns the fallback ending in 998.
            messages[999] = "Rejeição: Erro não catalogado";
        }

        /// <summary>
        ///     Devolve o conteúdo de mensagem de um identificador
        /// </summary>
        public string GetMessage(int MessageID)
        {
            // No initial value is needed, because TryGetValue assigns the out parameter whether or
            // not the key is found.
            string Result;

            // On a missing key TryGetValue returns false and leaves Result at null, the default
            // for string. Its boolean result is ignored because the null check below covers the
            // same case, so unknown codes never raise an exception here.
            messages.TryGetValue(MessageID, out Result);

            // A null Result comes from a missing key or from a key stored with a null text, and
            // either way yields the fallback. GetMessage(100) finds "Autorizado o uso do CT-e" and
            // returns it unchanged. GetMessage(42) finds nothing, since 42 lies between the
            // registered 41 and 43, and returns "Mensagem não catalogada. Identificador: 42". An
            // empty stored string is not null, so it would be returned as is.
            return (Result == null) ? "Mensagem não catalogada. Identificador: " + MessageID.ToString() : Result;
        }
    }
}
