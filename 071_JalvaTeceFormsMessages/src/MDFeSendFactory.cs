/*
 * Maps numeric status and rejection codes for MDF-e sending to Portuguese message texts. The
 * constructor fills the inherited `messages` table once through `RegisterMessages`. After that,
 * `GetMessage` only reads the table. A code that was never registered still gets a readable
 * fallback text that carries the code, so callers always get a string back and never need a null
 * check. Registration order does not affect lookups, since each text is stored under its own
 * integer key.
 */
namespace JalvaTec.eFormsMessages
{
    /// <summary>
    /// Keeps no state of its own beyond the `messages` table inherited from
    /// `AbstractMessageContentFactory`. Each instance builds its own copy of the code table when it
    /// is created. No registration step is needed from the caller between construction and the
    /// first call to `GetMessage`.
    /// </summary>
    public class MDFeSendFactory:AbstractMessageContentFactory, IMessageFactory
    {
        /// <summary>
        /// The base class constructor and field initializers finish before this constructor body
        /// runs. Whatever the base sets up for `messages` is therefore in place when
        /// `RegisterMessages` writes into it. Because of this call, a new instance can answer
        /// `GetMessage` at once. A subclass that overrides `RegisterMessages` would have its
        /// override called here, before that subclass's own constructor body has run.
        /// </summary>
        public MDFeSendFactory() => RegisterMessages();

        /// <summary>
        /// Writes one entry per code by keyed assignment, not by appending. The order of the lines
        /// below has no effect on what `GetMessage` returns, because lookups go by key and not by
        /// position. If the same key were assigned twice, the later line would set the stored text.
        /// This table has no repeated keys. The table is sparse: codes between the listed ones,
        /// such as 2 to 9 or 113 to 131, have no entry. Those codes fall through to the fallback
        /// text in `GetMessage`.
        /// </summary>
        public override void RegisterMessages()
        {
            // Codes below 100, here and in the small group registered further down, are worded as
            // processing states of the sending side, not authority verdicts. Examples are "Erro no
            // processamento", "Pendente de envio" and "Certificado expirado". None of them carries
            // the "Rejeição:" prefix that the 200-and-up range uses. Callers that look only at the
            // text can still tell a local processing state from a returned rejection.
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
            messages[33] = "Tipo de evento não permitido";
            messages[36] = "Falha de comunicação com o AD-e";
            messages[37] = "Tempo limite para espera do retorno atingido";
            messages[39] = "CNPJ do evento não cadastrado";
            messages[43] = "Documento com UF diferente da saída cadastrada no job";
            messages[67] = "Tamanho do documento excedeu tamanho de lote";
            // These four entries (0, 20, 90 and 91) sit after code 67, outside numeric order, but
            // they behave like every other entry. For example, `GetMessage(0)` returns the
            // web-service communication error text. `GetMessage(2)` has no entry and returns the
            // fallback text instead. Key 0 is a real registered code here, so a caller cannot
            // treat the default value of an int as "no code".
            messages[0] = "Erro de comunicação com o web-service de envio";
            messages[20] = "Processo de retorno abortado";
            messages[90] = "Erro de comunicação com o web-service de consulta";
            messages[91] = "Tempo médio de retorno acima de 3 minutos";
            // From 100 upward, the texts describe outcomes such as authorization, homologated
            // cancellation and closure, file receipt, and service availability. None of them
            // carries the "Rejeição:" prefix. For example, `GetMessage(100)` yields "Autorizado o
            // uso do MDF-e" and `GetMessage(135)` yields the text for an event that was registered
            // and linked.
            messages[100] = "Autorizado o uso do MDF-e";
            messages[101] = "Cancelamento de MDF-e homologado";
            messages[103] = "Arquivo recebido com sucesso";
            messages[104] = "Arquivo processado";
            messages[105] = "Arquivo em processamento";
            messages[106] = "Arquivo não localizado";
            messages[107] = "Serviço em Operação";
            messages[108] = "Serviço Paralisado Momentaneamente (curto prazo)";
            messages[109] = "Serviço Paralisado sem Previsão";
            messages[111] = "Consulta cadastro com uma ocorrência";
            messages[112] = "Consulta cadastro com mais de uma ocorrência";
            messages[132] = "Encerramento de MDF-e homologado";
            messages[135] = "Evento registrado e vinculado a MDF-e";
            messages[136] = "Evento registrado, mas não vinculado a MDF-e";
            // Code 193 sits among the 1xx status texts. Unlike them, it describes a document
            // missing from the reception return, not an outcome reported for that document.
            messages[193] = "Documento não estava presente no retorno da recepção";
            // Every text from 202 through 999 begins with "Rejeição:". A caller that needs to know
            // whether a code is a rejection can test that prefix on the returned string. The
            // numeric range also carries the distinction, because all entries at 202 and above in
            // this table use the prefix.
            messages[202] = "Rejeição: CPF do Emitente difere do CPF do Certificado Digital";
            messages[203] = "Rejeição: Emissor não habilitado para emissão do MDF-e";
            messages[204] = "Rejeição: Duplicidade de MDF-e";
            messages[207] = "Rejeição: CNPJ do emitente inválido";
            messages[209] = "Rejeição: IE do emitente inválida";
            messages[210] = "Rejeição: CPF do emitente inválido";
            messages[212] = "Rejeição: Data/hora de emissão MDF-e posterior a data/hora de recebimento";
            messages[213] = "Rejeição: CNPJ-Base do Emitente difere do CNPJ-Base do Certificado Digital";
            messages[214] = "Rejeição: Tamanho da mensagem excedeu o limite estabelecido";
            messages[215] = "Rejeição: Falha no schema XML";
            messages[216] = "Rejeição: Chave de Acesso difere da cadastrada";
            messages[217] = "Rejeição: MDF-e não consta na base de dados da SEFAZ";
            messages[218] = "Rejeição: MDF-e já está cancelado na base de dados da SEFAZ.";
            messages[219] = "Rejeição: Circulação do MDF-e verificada";
            messages[220] = "Rejeição: MDF-e autorizado há mais de 24 horas";
            messages[222] = "Rejeição: Protocolo de Autorização de Uso difere do cadastrado";
            messages[223] = "Rejeição: CNPJ/CPF do transmissor do arquivo difere do CNPJ/CPF do transmissor da consulta";
            messages[225] = "Rejeição: Falha no Schema XML do MDF-e";
            messages[226] = "Rejeição: Código da UF do Emitente diverge da UF autorizadora";
            messages[227] = "Rejeição: Erro na composição do Campo ID";
            messages[228] = "Rejeição: Data de Emissão muito atrasada";
            messages[229] = "Rejeição: IE do emitente não informada";
            messages[230] = "Rejeição: IE do emitente não cadastrada";
            messages[231] = "Rejeição: IE do emitente não vinculada ao CNPJ/CPF";
            messages[232] = "Rejeição: CNPJ do emitente com série incompatível";
            messages[233] = "Rejeição: CPF do emitente com série incompatível";
            messages[234] = "Rejeição: Tipo de emitente inválido para emitente pessoa física";
            messages[236] = "Rejeição: Chave de Acesso com dígito verificador inválido";
            messages[238] = "Rejeição: Cabeçalho - Versão do arquivo XML superior a Versão vigente";
            messages[239] = "Rejeição: Cabeçalho - Versão do arquivo XML não suportada";
            messages[242] = "Rejeição: Elemento mdfeCabecMsg inexistente no SOAP Header";
            messages[243] = "Rejeição: XML Mal Formado";
            messages[245] = "Rejeição: CNPJ Emitente não cadastrado";
            messages[247] = "Rejeição: Sigla da UF do Emitente diverge da UF autorizadora";
            messages[248] = "Rejeição: UF do Recibo diverge da UF autorizadora";
            messages[249] = "Rejeição: UF da Chave de Acesso diverge da UF autorizadora";
            messages[250] = "Rejeição: UF diverge da UF autorizadora";
            messages[252] = "Rejeição: Ambiente informado diverge do Ambiente de recebimento";
            messages[253] = "Rejeição: Digito Verificador da chave de acesso composta inválido";
            messages[280] = "Rejeição: Certificado Transmissor inválido";
            messages[281] = "Rejeição: Certificado Transmissor Data Validade";
            messages[282] = "Rejeição: Certificado Transmissor sem CNPJ/CPF";
            messages[283] = "Rejeição: Certificado Transmissor - erro Cadeia de Certificação";
            messages[284] = "Rejeição: Certificado Transmissor revogado";
            messages[285] = "Rejeição: Certificado Transmissor difere ICP-Brasil";
            messages[286] = "Rejeição: Certificado Transmissor erro no acesso a LCR";
            messages[287] = "Rejeição: Certificado Transmissor sem CNPJ ou CPF";
            messages[290] = "Rejeição: Certificado Assinatura inválido";
            messages[291] = "Rejeição: Certificado Assinatura Data Validade";
            messages[292] = "Rejeição: Certificado Assinatura sem CNPJ/CPF";
            messages[293] = "Rejeição: Certificado Assinatura - erro Cadeia de Certificação";
            messages[294] = "Rejeição: Certificado Assinatura revogado";
            messages[295] = "Rejeição: Certificado Assinatura difere ICP-Brasil";
            messages[296] = "Rejeição: Certificado Assinatura erro no acesso a LCR";
            messages[297] = "Rejeição: Assinatura difere do calculado";
            messages[298] = "Rejeição: Assinatura difere do padrão do Projeto";
            messages[299] = "Rejeição: XML da área de cabeçalho com codificação diferente de UTF-8";
            messages[301] = "Rejeição: O NCM do produto predominante da carga lotação deve ser informado";
            messages[302] = "Rejeição: As informações de pagamento devem ser informadas para carga lotação";
            messages[303] = "Rejeição: Dados Bancários e de pagamento devem ser informados para TAC e equiparado a TAC";
            messages[304] = "Rejeição: CIOT deve ser informado para TAC e equiparado a TAC";
            messages[402] = "Rejeição: XML da área de dados com codificação diferente de UTF-8";
            messages[404] = "Rejeição: Uso de prefixo de namespace não permitido";
            messages[405] = "Rejeição: Município de Carregamento inexistente";
            messages[406] = "Rejeição: Município de Descarregamento inexistente";
            messages[407] = "Rejeição: Código de Município diverge da UF do Emitente do MDF-e";
            messages[408] = "Rejeição: Município do Emitente inexistente";
            messages[409] = "Rejeição: Campo cUF inexistente no elemento mdfeCabecMsg do SOAP Header";
            messages[410] = "Rejeição: UF informada no campo cUF não é atendida pelo WebService";
            messages[411] = "Rejeição: Campo versaoDados inexistente no elemento mdfeCabecMsg do SOAP Header";
            messages[412] = "Rejeição: Data do registro superior a data atual";
            messages[413] = "Rejeição: Duplicidade de RNTRC";
            messages[414] = "Rejeição: CNPJ do transportador inválido";
            messages[415] = "Rejeição: CNPJ associado a outro RNTRC em situação ativo";
            messages[416] = "Rejeição: CPF do transportador autônomo inválido";
            messages[417] = "Rejeição: CPF associado a outro RNTRC em situação ativo";
            messages[418] = "Rejeição: CPF não pode ser informado para categoria diferente de TAC";
            messages[419] = "Rejeição: CNPJ não pode ser informado para categoria TAC";
            messages[420] = "Rejeição: RNTRC inexistente na base de dados do MDF-e";
            messages[421] = "Rejeição: RNTRC já está desativado na base do MDF-e";
            messages[422] = "Rejeição: RNTRC já está em situação Ativo na base do MDF-e";
            messages[423] = "Rejeição: RNTRC Inativo na base do MDF-e";
            messages[424] = "Rejeição: Placa informada já associada a outro RNTRC ativo";
            messages[425] = "Rejeição: Duplicidade de veículo";
            messages[426] = "Rejeição: Placa informada para exclusão não existe associada ao RNTRC informado";
            messages[454] = "Rejeição: Tipo de Transportador para Carga Própria e Proprietário do veículo diferente do emitentedeve ser TAC";
            messages[455] = "Rejeição: Código de Município de Carregamento do MDF-e: dígito inválido";
            messages[456] = "Rejeição: Código de Município diverge da UF de Carregamento do MDF-e";
            messages[457] = "Rejeição: Tipo de Transportador deve ser diferente de TAC";
            messages[458] = "Rejeição: Tipo de Transportador não deve ser informado para Emitente de Carga Própria proprietário do veículo";
            messages[459] = "Rejeição: Documento autorizado ao XML duplicado no MDF-e";
            messages[460] = "Rejeição: Consulta a uma Chave de Acesso muito antiga";
            messages[461] = "Rejeição: Município de encerramento inválido para encerramento em território nacional";
            messages[462] = "Rejeição: Existe MDF-e não encerrado há mais de 5 dias para placa com até 2 UF de percurso informadas";
            messages[473] = "Rejeição: Tipo Autorizador do Recibo diverge do Órgão Autorizador";
            messages[479] = "Rejeição: Endereço do site da UF da Consulta via QR Code diverge do previsto";
            messages[480] = "Rejeição: O QR Code do MDF-e deve ser informado";
            messages[481] = "Rejeição: Parâmetro chave de acesso do QR Code divergente do MDF-e";
            messages[482] = "Rejeição: Parâmetro sign não informado no QR Code para emissão em contingência";
            messages[488] = "Rejeição: Parâmetro sign não deve ser informado no QR Code para emissão Normal";
            messages[489] = "Rejeição: CNPJ informado inválido (DV ou zeros)";
            messages[490] = "Rejeição: CPF informado inválido (DV ou zeros)";
            messages[491] = "Rejeição: CNPJ-Base consultado difere do CNPJ-Base do Certificado Digital";
            messages[492] = "Rejeição: CPF consultado difere do CPF do Certificado Digital";
            messages[493] = "Rejeição: Número do NSU informado superior ao maior NSU da base de dados do Ambiente Nacional";
            messages[496] = "Rejeição: Assinatura do QR-Code difere do calculado";
            // The bracketed fragments in 158 to 160 and 166 to 170 are stored literally, as are
            // "[nParcela:999]" in 735 to 737 and "[Motivo: XXXXXXXXXXXX]" in 527. `GetMessage`
            // returns them verbatim. No formatting or substitution step fills in a real key,
            // installment number or reason. A caller that wants the actual value in the message
            // must add it after the lookup.
            messages[518] = "Rejeição: Chave de acesso do CTe muito antiga [chCTe: 99999999999999999999999999999999999999999999]";
            messages[519] = "Rejeição: Chave de acesso do NFe muito antiga [chCTe: 99999999999999999999999999999999999999999999]";
            messages[520] = "Rejeição: Chave de acesso do MDFe muito antiga [chCTe: 99999999999999999999999999999999999999999999]";
            messages[521] = "Rejeição: Placa de veículo inválida conforme SENATRAN";
            messages[522] = "Rejeição: Placa informada no veículo de tração pertence a um veículo rebocável";
            messages[523] = "Rejeição: Pelo menos um reboque deve ser colocado na composição em um transporte com cavalo mecânico";
            messages[524] = "Rejeição: Prestação parcial só pode ser informado para CTe Simplificado";
            messages[525] = "Rejeição: Chave de acesso da NFe de prestação parcial muito antiga";
            messages[526] = "Rejeição: Chave de acesso da NFe em prestação parcial duplicada. [chNFe: 99999999999999999999999999999999999999999999]";
            messages[527] = "Rejeição: Chave de acesso da NFe em prestação parcial informada inválida [chNFe: 99999999999999999999999999999999999999999999] [Motivo: XXXXXXXXXXXX]";
            messages[528] = "Rejeição: NFe informada em prestação parcial não existe na base de dados da SEFAZ [chNFe: XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX]";
            messages[529] = "Rejeição: NFe de prestação parcial informada com diferença de chave de acesso [chNFe: XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX]";
            messages[530] = "Rejeição: NFe informada em prestação parcial não pode estar cancelada/denegada na base da SEFAZ [chNFe: XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX]";
            messages[539] = "Rejeição: Duplicidade de MDF-e, com diferença na Chave de Acesso";
            messages[540] = "Rejeição: Não deve ser informado Conhecimento de Transporte para tipo de emitente Prestador Serviço de Transporte que emitirá CT-e Globalizado";
            messages[541] = "Rejeição: Tipo de emitente inválido para operações interestaduais ou com exterior";
            messages[542] = "Rejeição: CNPJ/CPF do responsável pelo seguro deve ser informado para o tipo de responsável informado";
            messages[577] = "Rejeição: Duplicidade de condutor";
            messages[578] = "Rejeição: Informações dos tomadores é obrigatória para esta operação";
            messages[579] = "Rejeição: Versão informada para o modal não suportada";
            messages[580] = "Rejeição: Falha no Schema XML específico para o modal";
            messages[588] = "Rejeição: Chave de acesso de CT-e inválida (UF inválida)";
            messages[589] = "Rejeição: Chave de acesso de NF-e inválida (UF inválida)";
            messages[590] = "Rejeição: Chave de acesso de MDF-e inválida (UF inválida)";
            messages[591] = "Rejeição: Chave de acesso inválida (UF inválida)";
            messages[592] = "Rejeição: Chave de acesso inválida (Ano menor que 2012 ou Ano maior que Ano corrente)";
            messages[593] = "Rejeição: Chave de acesso inválida (Mês = 0 ou Mês maior que 12)";
            messages[594] = "Rejeição: Chave de acesso inválida (CNPJ/CPF zerado ou digito inválido)";
            messages[595] = "Rejeição: Chave de acesso inválida (modelo diferente de 58)";
            messages[596] = "Rejeição: Chave de acesso inválida (número MDFe = 0)";
            messages[597] = "Rejeição: Chave de acesso inválida (tipo de emissão inválido)";
            messages[598] = "Rejeição: Usar somente o namespace padrão do MDF-e";
            messages[599] = "Rejeição: Não é permitida a presença de caracteres de edição no início/fim da mensagem ou entre as tags da mensagem";
            messages[600] = "Rejeição: Chave de Acesso difere da existente em BD";
            messages[601] = "Rejeição: Chave de acesso do CT-e informado inválida";
            messages[602] = "Rejeição: Segundo Código de Barras deve ser informado para CT-e em contingência FS-DA";
            messages[603] = "Rejeição: Segundo Código de Barras não deve ser informado para CT-e com este tipo de emissão";
            messages[604] = "Rejeição: Chave de acesso da NF-e informada inválida";
            messages[605] = "Rejeição: NF-e emitida por empresa diferente da empresa emitente do MDF-e";
            messages[606] = "Rejeição: Segundo Código de Barras deve ser informado para NF-e em contingência (FS-DA e FSIA)";
            messages[607] = "Rejeição: Segundo Código de Barras não deve ser informado para NF-e com este tipo de emissão";
            messages[609] = "Rejeição: MDF-e já está encerrado na base de dados da SEFAZ";
            messages[610] = "Rejeição: Existe MDF-e não encerrado para esta placa, UF carregamento e UF descarregamento em data de emissão diferente.";
            messages[611] = "Rejeição: Existe MDF-e não encerrado para esta placa, tipo de emitente e UF descarregamento";
            messages[612] = "Rejeição: Código de Município diverge da UF de descarregamento do MDF-e";
            messages[613] = "Rejeição: Código de Município de encerramento: dígito inválido";
            messages[614] = "Rejeição: Código de Município diverge da UF de encerramento do MDF-e";
            messages[615] = "Rejeição: Data de encerramento anterior à data de autorização do MDF-e";
            messages[616] = "Rejeição: Nenhum grupo de documentos foi informado (CT-e, CT, NF-e, MDF-e) Retornar Município de Descarregamento sem DFe vinculado";
            messages[617] = "Rejeição: Chave de acesso de CT-e inválida (Ano menor que 2009 ou Ano maior que Ano corrente)";
            messages[618] = "Rejeição: Chave de acesso de CT-e inválida (Mês = 0 ou Mês maior que 12)";
            messages[619] = "Rejeição: Chave de acesso de CT-e inválida (CNPJ zerado ou digito inválido)";
            messages[620] = "Rejeição: Chave de acesso de CT-e inválida (modelo diferente de 57)";
            messages[621] = "Rejeição: Chave de acesso de CT-e inválida (número CT = 0)";
            messages[622] = "Rejeição: Chave de acesso de NF-e inválida (Ano menor que 2005 ou Ano maior que Ano corrente)";
            messages[623] = "Rejeição: Chave de acesso de NF-e inválida (Mês = 0 ou Mês maior que 12)";
            messages[624] = "Rejeição: Chave de acesso de NF-e inválida (CNPJ/CPF zerado ou digito inválido)";
            messages[625] = "Rejeição: Chave de acesso de NF-e inválida (modelo diferente de 55)";
            messages[626] = "Rejeição: Chave de acesso de NF-e inválida (número NF = 0)";
            messages[627] = "Rejeição: CNPJ do autor do evento inválido";
            // The escaped quotes keep the literal `"ID"` inside the text. `GetMessage(628)`
            // therefore returns the field-concatenation formula with the double quotes around ID.
            messages[628] = "Rejeição: Erro Atributo ID do evento não corresponde à concatenação dos campos (\"ID\" + tpEvento + chMDFe + nSeqEvento)";
            messages[629] = "Rejeição: O tpEvento informado inválido";
            messages[630] = "Rejeição: Falha no Schema XML específico para o evento";
            messages[631] = "Rejeição: Duplicidade de evento";
            messages[632] = "Rejeição: O autor do evento diverge do emissor do MDF-e";
            messages[633] = "Rejeição: O autor do evento não é um órgão autorizado a gerar o evento";
            messages[634] = "Rejeição: A data do evento não pode ser menor que a data de emissão do MDF-e";
            messages[635] = "Rejeição: A data do evento não pode ser maior que a data do processamento";
            messages[636] = "Rejeição: O número sequencial do evento é maior que o permitido";
            messages[637] = "Rejeição: A data do evento não pode ser menor que a data de autorização do MDF-e";
            messages[638] = "Rejeição: Não deve ser informada Nota Fiscal para tipo de emitente Prestador Serviço de Transporte";
            messages[639] = "Rejeição: Não deve ser informado Conhecimento de Transporte Eletrônico para tipo de emitente Transporte de Carga Própria.";
            messages[640] = "Rejeição: CPF do Funcionário do registro de passagem inválido";
            messages[641] = "Rejeição: UF autorizadora difere da UF de Passagem";
            messages[642] = "Rejeição: Registro de Passagem descartado";
            messages[643] = "Rejeição: Placa do veículo de tração deve ser informada no registro de passagem para o modal rodoviário";
            messages[644] = "Rejeição: Evento de inclusão de condutor só pode ser registrado para o modal rodoviário";
            messages[645] = "Rejeição: CPF do condutor inválido";
            // The curly quotes around EX are ordinary characters in the stored string. They are
            // returned unchanged, like every other character in these texts.
            messages[646] = "Rejeição: Placa de veículo formato inválido (UF Carregamento e Descarregamento diferente de ‘EX’)";
            messages[647] = "Rejeição: MDF-e só pode ser referenciado por manifesto do modal aquaviário";
            messages[648] = "Rejeição: MDF-e só pode ser referenciado quando UF de Carregamento/Descarregamento for igual a AM ou AP";
            messages[649] = "Rejeição: Chave de acesso de MDF-e informada inválida";
            messages[650] = "Rejeição: Chave de acesso de MDF-e inválida (Ano menor que 2013 ou Ano maior que Ano corrente)";
            messages[651] = "Rejeição: Chave de acesso de MDF-e inválida (Mês = 0 ou Mês maior que 12)";
            messages[652] = "Rejeição: Chave de acesso de MDF-e inválida (CNPJ/CPF zerado ou digito inválido)";
            messages[653] = "Rejeição: Chave de acesso de MDF-e inválida (modelo diferente de 58)";
            messages[654] = "Rejeição: Chave de acesso de MDF-e inválida (número MDF = 0)";
            messages[655] = "Rejeição: MDF-e referenciado não existe na base de dados da SEFAZ";
            messages[656] = "Rejeição: Chave de Acesso do MDF-e referenciado difere da existente em BD";
            messages[657] = "Rejeição: MDF-e referenciado já está cancelado na base de dados da SEFAZ";
            messages[658] = "Rejeição: Modal do MDF-e referenciado diferente de Rodoviário";
            messages[659] = "Rejeição: Tipo do Emitente do MDF-e referenciado difere de Transportador de Carga Própria";
            messages[660] = "Rejeição: CNPJ autorizado para download inválido";
            messages[661] = "Rejeição: CPF autorizado para download inválido";
            messages[662] = "Rejeição: Existe MDF-e aberto para a placa do veículo tração contendo documento relacionado no MDF-e";
            messages[663] = "Rejeição: Percurso informado inválido";
            messages[664] = "Rejeição: Vedada a emissão de conhecimento de transporte em papel. CT-e obrigatório";
            messages[665] = "Rejeição: Emitente da Nota Fiscal é obrigado à emissão de Nota Fiscal Emetrônica";
            messages[666] = "Rejeição: Ano do MDF-e informado na chave de acesso inválido";
            messages[667] = "Rejeição: Quantidade informada no grupo de totalizadores não confere com a quantidade de documentos relacionada";
            messages[668] = "Rejeição: Chave de Acesso de CT-e duplicada";
            messages[669] = "Rejeição: Chave de Acesso de NF-e duplicada";
            messages[670] = "Rejeição: Chave de Acesso de CT-e inválida (Tipo de Emissão inválido)";
            messages[671] = "Rejeição: CT-e informado não existe na base de dados da SEFAZ";
            messages[672] = "Rejeição: CT-e informado com diferença de chave de acesso";
            messages[673] = "Rejeição: CT-e informado não pode estar cancelado/denegado na base da SEFAZ";
            messages[674] = "Rejeição: Chave de Acesso de NF-e inválida (Tipo de Emissão inválido)";
            messages[675] = "Rejeição: NF-e informada não existe na base de dados da SEFAZ";
            messages[676] = "Rejeição: NF-e informada com diferença de chave de acesso";
            messages[677] = "Rejeição: NF-e informada não pode estar cancelada/denegada na base da SEFAZ";
            messages[678] = "Rejeição: Uso Indevido";
            messages[679] = "Rejeição: Chave de Acesso de MDF-e inválida (Tipo de Emissão inválido)";
            messages[680] = "Rejeição: Município de descarregamento duplicado no MDF-e";
            messages[681] = "Rejeição: RNTRC informado inexistente.";
            messages[682] = "Rejeição: RNTRC situação inválida.";
            messages[683] = "Rejeição: Placa do veículo de tração não vinculada ao RNTRC informado.";
            messages[684] = "Rejeição: CIOT obrigatório para RNTRC informado.";
            messages[685] = "Rejeição: Município de carregamento duplicado no MDF-e";
            messages[686] = "Rejeição: Existe MDF-e não encerrado há mais de 30 dias para o emitente";
            messages[687] = "Rejeição: RNTRC deve estar associado ao transportador indicado";
            messages[688] = "Rejeição: RNTRC deve ser informado para Prestador de Serviço de Transporte";
            messages[689] = "Rejeição: Município de encerramento deve ser 9999999 para encerramento no exterior";
            messages[690] = "Rejeição: A data do registro de passagem não pode ser maior que a data de processamento";
            messages[691] = "Rejeição: MDF-e em situação que impede liberar prazo de cancelamento";
            messages[692] = "Rejeição: UF não tem permissão de liberar prazo de cancelamento para o CT-e informado";
            messages[693] = "Rejeição: Data de início da vigência inferior a data atual";
            messages[694] = "Rejeição: Data de fim da vigência superior a 6 meses da data atual";
            messages[695] = "Rejeição: Data de fim da vigência inferior a data de início da vigência";
            messages[696] = "Rejeição: Evento de Liberação de prazo de cancelamento inexistente";
            messages[697] = "Rejeição: Evento de Liberação de prazo de cancelamento já está anulado";
            messages[698] = "Rejeição: Seguro da carga é obrigatório para modal Prestador de Serviço de Transporte no modal rodoviário";
            messages[699] = "Rejeição: Dados do seguro de carga incompletos para o modal rodoviário";
            messages[700] = "Rejeição: CPF do autor do evento inválido";
            messages[701] = "Rejeição: Tipo de evento incompatível com emitente pessoa física";
            messages[702] = "Rejeição: Modal inválido para entrega parcial (apenas modal aéreo)";
            messages[703] = "Rejeição: Carregamento e Descarregamento inválidos para MDFe com indicação de carregamento posterior";
            messages[704] = "Rejeição: MDFe com indicação de carregamento posterior não permitido para operações interestaduais ou com o exterior";
            messages[705] = "Rejeição: Modal inválido para MDFe com indicação de carregamento posterior (apenas modal rodoviário)";
            messages[707] = "Rejeição: MDFe com indicação de carregamento posterior com tipo de emitente diferente de transporte próprio";
            messages[712] = "Rejeição: Existe MDFe com indicação de carregamento posterior sem inclusão de DF-e para o emitente há mais de 168 horas";
            messages[716] = "Rejeição: CNPJ / CPF do responsável pela geração do CIOT inválido";
            messages[717] = "Rejeição: CNPJ / CPF do contratante do transporte inválido";
            messages[718] = "Rejeição: CNPJ / CPF do proprietário do veículo de tração inválido";
            messages[719] = "Rejeição: CNPJ / CPF do proprietário do veículo reboque inválido";
            messages[720] = "Rejeição: Obrigatória as informações do responsável técnico";
            messages[721] = "Rejeição: Obrigatória a informação do identificador do CSRT e do Hash do CSRT ";
            // Codes 708, 709, 711 and 713 to 715 are assigned after 721, out of numeric order.
            // Lookup by key is unaffected, so `GetMessage(709)` returns its long reason list just
            // as if it were registered between 707 and 712. Codes such as 706, 710, 730 and 740 to
            // 745 are never assigned. They produce the fallback text.
            messages[708] = "Rejeição: MDF-e deve possui indicação de carregamento posterior para inclusão de DF-e";
            messages[709] = "Rejeição: Chave de acesso de NF-e inválida no evento de inclusão. [Motivo: CNPJ / CPF inválido / Modelo diferente de 55 / Ano inválido(anterior a 2006) / Mês inválido(0 ou superior a 12) / Tipo de emissão inválido / UF inválida / Número zerado / DV inválido]";
            messages[711] = "Rejeição: NF-e já está vinculada ao MDF-e por outro evento";
            messages[713] = "Rejeição: CNPJ do desenvolvedor do sistema inválido (zerado ou dígito inválido)";
            messages[714] = "Rejeição: CPF do desenvolvedor do sistema inválido (zerado ou dígito inválido)";
            messages[715] = "Rejeição: Município de encerramento inexistente";
            messages[722] = "Rejeição: MDF-e deve ser do modal rodoviário para o evento Pagamento de MDF-e";
            messages[723] = "Rejeição: O tipo do proprietário do MDF-e deve ser do tipo TAC Agregado";
            messages[724] = "Rejeição: Grupo de informações do pagamento a prazo deve ser informado";
            messages[725] = "Rejeição: Grupo produto predominante deve ser informado para modal rodoviário";
            messages[726] = "Rejeição: O grupo de informações da carga lotação deve ser informado";
            messages[727] = "Rejeição: CNPJ/CPF do responsável pelo pagamento do frete inválido";
            messages[728] = "Rejeição: CNPJ da instituição de pagamento eletrônico do frete inválido";
            messages[729] = "Rejeição: Grupo de informações do pagamento a prazo não deve ser informado";
            messages[731] = "Rejeição: A categoria de combinação veicular deve ser preenchida para o grupo vale pedágio";
            messages[732] = "Rejeição: CNPJ do fornecedor do vale pedágio inválido";
            // The number 166 in this text is part of the stored message. It is not a parameter and
            // not a key.
            messages[733] = "Rejeição: CNPJ do Fornecedor do Vale Pedágio inexistente na base da ANTT. (Em caso de rejeição ligue para Ouvidoria ANTT pelo número 166 )";
            messages[734] = "Rejeição: CNPJ / CPF do responsável pelo pagamento do vale pedágio inválido";
            messages[735] = "Rejeição: Número da parcela inválido [nParcela:999]";
            messages[736] = "Rejeição: Data de vencimento da parcela menor que a data de emissão [nParcela:999]";
            messages[737] = "Rejeição: Data de vencimento da parcela menor que a data da parcela anterior [nParcela: 999]";
            messages[738] = "Rejeição: Somatório do valor das parcelas diferente do valor do contrato";
            messages[739] = "Rejeição: Valor do adiantamento não pode ser informado para pagamento a vista";
            messages[746] = "Rejeição: A soma dos componentes do pagamento deve ser igual ao valor do contrato";
            messages[747] = "Rejeição: MDFe deve ser do modal rodoviário para o evento Confirmação da operação de transporte";
            messages[748] = "Rejeição: Contratante não relacionado no MDFe";
            messages[749] = "Rejeição: MDFe deve ser do modal rodoviário para o evento de Alteração do Pagamento de MDFe";
            messages[909] = "Rejeição: CNPJ do PAA inválido";
            messages[910] = "Rejeição: Emissão por PAA deve ser do tipo e emissão Nota Fiscal Fácil";
            messages[911] = "Rejeição: Provedor de Assinatura e Autorização não existe na base da SEFAZ";
            messages[912] = "Rejeição: Emitente não associado ao PAA";
            messages[914] = "Rejeição: Assinatura RSA inválida";
            messages[915] = "Rejeição: Emissão por PAA deve ser assinada pelo CNPJ do Provedor de Assinatura";
            // Codes 997 and 999 are the highest registered entries. 999 is a catalogued text
            // ("Erro não catalogado"), so it does not reach the fallback path in `GetMessage`. Its
            // wording differs from the fallback sentence that `GetMessage` builds for keys that
            // are not registered. A caller can tell an explicit 999 from an unknown code by
            // comparing the returned text.
            messages[997] = "Rejeição: XML do MDF-e referenciado indisponível no momento da validação";
            messages[999] = "Rejeição: Erro não catalogado";
        }

        /// <summary>
        /// Turns a numeric code into display text through a single keyed lookup. No range check or
        /// validation runs beforehand. Any int, including negative or very large values, is
        /// accepted and answered. The method never returns null, because a miss is replaced by the
        /// fallback sentence.
        /// </summary>
        public string GetMessage(int MessageID)
        {
            // `TryGetValue` sets `response` to null when `MessageID` has no entry. The returned
            // bool is ignored, so the null check on the next line is the only signal of a miss.
            // Calling the method does not change the table.
            messages.TryGetValue(MessageID, out string response);
            // On a miss, the fallback joins a fixed Portuguese sentence with the code rendered by
            // `ToString`. For example, `GetMessage(5)` gives "Mensagem não catalogada.
            // Identificador: 5". `GetMessage(-3)` embeds "-3", with the minus sign taken from the
            // current culture's number format. A registered key always returns its own text. For
            // example, `GetMessage(204)` returns "Rejeição: Duplicidade de MDF-e". The same key
            // gives the same string on every call, because nothing here alters the table after
            // construction.
            return response ?? "Mensagem não catalogada. Identificador: " + MessageID.ToString();
        }
    }
}
