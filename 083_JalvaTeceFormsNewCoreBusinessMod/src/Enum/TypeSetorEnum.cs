/*
 * Three setor kinds numbered zero to two by order; Entrada is the default.
 */
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
   public enum TypeSetorEnum
    {
        Entrada,
        Conferencia,
        Saida
    }
}
