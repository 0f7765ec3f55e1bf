/*
 * Consult service states. New is 0 and is therefore the default.
 */
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum ConsultServiceStatusEnum
    {
        New = 0,
        Sucess = 1,
        Error = 2
    }
}
