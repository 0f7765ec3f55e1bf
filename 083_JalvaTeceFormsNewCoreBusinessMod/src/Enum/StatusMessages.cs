/*
 * Message states with implicit integers from zero; Aguardando is the default value.
 */
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum StatusMessages
    {
        Aguardando,
        Sucesso,
        Erro,
        Informativo
    }
}
