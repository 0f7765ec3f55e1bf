/*
 * Turns the numeric status codes returned by a DPEC send or query into Portuguese text. The
 * constructor fills the inherited messages table through RegisterMessages, so each instance can
 * answer as soon as it is built. GetMessage then only reads that table and never changes it. A
 * code that is not registered here raises no error; it comes back as a generic text that carries
 * the code.
 */
namespace JalvaTec.eFormsMessages
{
    /// <summary>
    /// Mensagens 
    /// </summary>
    public class DPECSendFactory : AbstractMessageContentFactory, IMessageFactory
    {

        /// <summary>
        /// Construtor da Classe.
        /// </summary>
        public DPECSendFactory()
        {
            // This must run before any GetMessage call, because without it the lookup finds
            // nothing and every code, even 124, falls back to the generic text.
            RegisterMessages();
        }

        /// <summary>
        /// Registra as mensagens de retorno do envio de DPEC.
        /// </summary>
        public override void RegisterMessages()
        {
            // The negative key stays apart from the service's own codes, so a caller can report a
            // transport failure through the same lookup as a status returned by the web service.
            messages[-1] = "Falha na comunicação com o WS de recepção DPEC";
            // Codes 108 and 109 say the service is down, for a short time or with no forecast,
            // rather than rejecting the request itself.
            messages[108] = "Serviço Paralisado Momentaneamente (curto prazo)";
            messages[109] = "Serviço Paralisado sem Previsão";
            // Codes 124 to 127 are outcomes, not rejections: 124 confirms receipt and 125 to 127
            // answer a lookup. Every code registered from 203 on carries the "Rejeição" prefix.
            messages[124] = "DPEC recebido pelo Sistema de Contingência Eletrônica";
            messages[125] = "DPEC localizado";
            messages[126] = "Inexiste DPEC para o número de registro de DPEC informado";
            messages[127] = "Inexiste DPEC para a chave de acesso da NF-e informada";
            messages[203] = "Rejeição: Emissor não habilitado para emissão de NF-e";
            messages[207] = "Rejeição: CNPJ do emitente inválido";
            messages[208] = "Rejeição: CNPJ do destinatário inválido";
            messages[209] = "Rejeição: IE do emitente inválida";
            messages[213] = "Rejeição: CNPJ-Base do Emitente difere do CNPJ-Base do Certificado Digital";
            messages[214] = "Rejeição: Tamanho da mensagem excedeu o limite estabelecido";
            messages[215] = "Rejeição: Falha no schema XML";
            messages[236] = "Rejeição: Chave de Acesso com dígito verificador inválido";
            messages[237] = "Rejeição: CPF do destinatário inválido";
            messages[238] = "Rejeição: Cabeçalho - Versão do arquivo XML superior a Versão vigente";
            messages[239] = "Rejeição: Cabeçalho - Versão do arquivo XML não suportada";
            messages[243] = "Rejeição: XML Mal Formado";
            messages[244] = "Rejeição: CNPJ do Certificado Digital difere do CNPJ da Matriz e do CNPJ do Emitente";
            messages[252] = "Rejeição: Ambiente informado diverge do Ambiente de recebimento";
            messages[280] = "Rejeição: Certificado Transmissor inválido";
            messages[281] = "Rejeição: Certificado Transmissor Data Validade";
            messages[282] = "Rejeição: Certificado Transmissor sem CNPJ";
            messages[283] = "Rejeição: Certificado Transmissor - erro Cadeia de Certificação";
            messages[284] = "Rejeição: Certificado Transmissor revogado";
            messages[285] = "Rejeição: Certificado Transmissor difere ICP-Brasil";
            messages[286] = "Rejeição: Certificado Transmissor erro no acesso a LCR";
            messages[290] = "Rejeição: Certificado Assinatura inválido";
            messages[291] = "Rejeição: Certificado Assinatura Data Validade";
            messages[292] = "Rejeição: Certificado Assinatura sem CNPJ";
            messages[293] = "Rejeição: Certificado Assinatura - erro Cadeia de Certificação";
            messages[294] = "Rejeição: Certificado Assinatura revogado";
            messages[295] = "Rejeição: Certificado Assinatura difere ICP-Brasil";
            messages[296] = "Rejeição: Certificado Assinatura erro no acesso a LCR";
            messages[297] = "Rejeição: Assinatura difere do calculado";
            messages[298] = "Rejeição: Assinatura difere do padrão do Projeto";
            messages[402] = "Rejeição: XML da área de dados com codificação diferente de UTF-8";
            messages[404] = "Rejeição: Uso de prefixo de namespace não permitido";
            messages[409] = "Rejeição: Elemento nfeCabecMsg inexistente no SOAP Header";
            messages[412] = "Rejeição: Campo versaoDados inexistente no elemento nfeCabecMsg do SOAP Header";
            messages[479] = "Rejeição: Emissor em situação irregular perante o fisco";
            messages[480] = "Rejeição: CNPJ da Chave de acesso da NF-e informada diverge do CNPJ do emitente";
            messages[481] = "Rejeição: UF da Chave de acesso diverge do código da UF informada";
            messages[482] = "Rejeição: AA da Chave de acesso inválida";
            messages[483] = "Rejeição: MM da chave de acesso inválido";
            // The curly quotes around 4 are part of the stored string and are returned exactly as
            // written.
            messages[484] = "Rejeição: DPEC com tipo de emissão diferente de “4” (posição 35 da Chave de Acesso)";
            messages[485] = "Rejeição: Número de DPEC já existe no cadastro de DPEC";
            messages[486] = "Rejeição: DPEC não localizada para o número de registro de DPEC informado";
            messages[487] = "Rejeição: Nenhum DPEC localizado para a chave de acesso informada";
            messages[488] = "Rejeição: Requisitante de Consulta não tem o mesmo CNPJ base do emissor da DPEC";
            messages[507] = "Rejeição: O CNPJ do destinatário/remetente não deve ser informado em operação com o exterior";
            messages[508] = "Rejeição: O CNPJ com conteúdo nulo só é válido em operação com exterior";
            messages[618] = "Rejeição: Chave de Acesso inválida (modelo diferente de 55)";
            messages[619] = "Rejeição: Chave de Acesso inválida (número NF = 0)";
            messages[661] = "Rejeição: NF-e já existente para o número do DPEC informado";
            messages[662] = "Rejeição: Numeração do DPEC está inutilizada na Base de Dados da SEFAZ";
            // Code 999 is a registered entry, so GetMessage(999) returns this text and not the
            // generic fallback used for codes missing from the table.
            messages[999] = "Rejeição: Erro não catalogado";
        }

        /// <summary>
        /// Obtém a mensagem.
        /// </summary>
        public string GetMessage(int MessageID)
        {
            // When the code is absent, the out variable is left null, and the next line turns that
            // null into the fallback text.
            messages.TryGetValue(MessageID, out string message);
            // For example, GetMessage(125) returns "DPEC localizado", while GetMessage(100), which
            // is not registered above, returns "Mensagem não catalogada. Identificador: 100".
            return message ?? "Mensagem não catalogada. Identificador: " + MessageID;
        }
    }
}
