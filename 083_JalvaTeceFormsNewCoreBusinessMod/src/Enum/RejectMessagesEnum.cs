/*
 * Enumerates document rejection reasons, each with a fixed integer code and a Portuguese
 * Description text; codes start at one, so the default zero value matches no member.
 */
using System;
using System.ComponentModel;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum RejectMessagesEnum
    {
        /// <summary>
        /// Explicit codes keep each integer the same even if members are reordered or new ones are
        /// inserted.
        /// </summary>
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
        /// Numbering jumps from 13 to 17, so casting 14, 15 or 16 gives a value with no name and no
        /// Description.
        /// </summary>
        [Description("Chave inválida")]
        InvalidKey = 17,
        [Description("Informações inválidas")]
        ConversionErrorInvalidData = 18
    }
}
