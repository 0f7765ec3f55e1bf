/*
 * Lists POP3, IMAP4 or no protocol; None comes last, so the default zero value is POP3, not None.
 */
using System;
using System.ComponentModel;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    /// <summary>
    ///     Protocolos suportados
    /// </summary>
    public enum ProtocolEnum
    {
        [Description("POP3")]
        POP3,

        [Description("IMAP4")]
        IMAP4,

        
        [Description("Nenhum")]
        None
    }
}
