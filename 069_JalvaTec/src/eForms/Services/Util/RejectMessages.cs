/*
 * Lists the reasons an entry document can be rejected, each with a fixed number and a Portuguese
 * text in its DescriptionAttribute. Because every number is written out, moving or adding members
 * leaves stored codes unchanged, while renumbering a member changes the meaning of every code
 * already stored for it.
 */
using System.ComponentModel;

namespace JalvaTec.eForms.Services.Util
{
    /// <summary>
    /// Reasons an entry document is rejected; the number is stored as the reject message code and the
    /// Description is the text shown for it. Codes 1 to 18 are those of RejectMessagesEnum.
    /// </summary>
    public enum RejectMessages
    {
        /// <summary>
        /// None is zero and carries no Description, so a lookup of its text through that attribute
        /// finds nothing.
        /// </summary>
        None = 0,
        [Description("O documento não é um XML")]
        DocumentNotXML = 1,
        [Description("Documento com schema inválido")]
        InvalidSchema = 2,
        [Description("Cadastro de conexão de saída inexistente")]
        ConnectionNotFound = 3,
        [Description("Documento já processado anteriormente")]
        Duplicated = 4,
        [Description("Documento está cancelado")]
        Cancelled = 5,
        [Description("digVal do documento é diferente do digVal consultado")]
        DivergenceInDigVal = 6,
        [Description("Chave de acesso do documento é diferente chave de acesso da autorização")]
        DivergenceInKey = 7,
        [Description("Processamento de eventos não habilitado")]
        EventsDisabled = 8,
        [Description("Documento não consta na base de processamento")]
        DocumentNotFound = 9,
        [Description("Documento com CNPJ do destinatário não cadastrado")]
        CnpjNotRegistred = 10,
        [Description("Licença está expirada, favor contatar o responsável pela solução")]
        ProducKeyExpired = 11,
        [Description("CNPJ não está contemplado no licenciamento")]
        CNPJNotInProductKey = 12,
        [Description("Documento sem protocolo de autorização")]
        DocWithoutNProt = 13,
        /// <summary>
        /// No member has 14, 15 or 16; such a number still casts to this enum but has no member
        /// name and no Description.
        /// </summary>
        [Description("Chave inválida")]
        InvalidKey = 17,
        [Description("Informações inválidas")]
        ConversionErrorInvalidData = 18,
        [Description("Tipo de ambiente não autorizado")]
        AmbientKindNotAutorized = 19,
        [Description("Documento bloqueado")]
        BlockDocumentOutherJoin = 20,
        [Description("CNPJ bloqueado")]
        CnpjBlocked = 21,
        [Description("digVal do documento é diferente do digVal do protocolo")]
        DivergenceInDigValDoc = 22,
        [Description("Documento inválido")]
        DocumentInvalid = 23,
        [Description("Documento NFC-e inválido")]
        DocumentInvalidNFCe = 24,
        [Description("Arquivo zip inválido")]
        FileZipInvalid = 25,
        [Description("Tipo de documento inválido")]
        InvalidDocumentType = 26,
        [Description("Modal não encontrado")]
        ModalNotFound = 27,
        /// <summary>
        /// 28 is the highest value; a stored code above it has no member.
        /// </summary>
        [Description("Documento não suportado")]
        NotSupported = 28
    }
}
