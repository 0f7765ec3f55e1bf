/*
 * Batch states numbered 0 to 7, each carrying a Description attribute with its display text. All
 * sits apart at 99.
 */
using System;
using System.ComponentModel;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum BatchStatusEnum
    {
        [Description("Criado")]
        Created = 0,

        [Description("Enviado")]
        Sent = 1,

        [Description("Recebido")]
        Received = 2,

        [Description("Erro")]
        Error = 3,

        [Description("Envio adiado")]
        ReceptionDeferred = 4,

        [Description("Retorno adiado")]
        RetReceptionDeferred = 5,

        [Description("Abortado")]
        Aborted = 6,

        [Description("Em processamento")]
        InProcessing = 7,

        /// <summary>
        /// Unlike every other member, All has no Description attribute, so code that reads
        /// descriptions gets none for it.
        /// </summary>
        All = 99
    }
}
