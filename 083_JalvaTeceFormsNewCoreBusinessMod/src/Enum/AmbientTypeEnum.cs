/*
 * Two ambient types: Homologacao is 0 and Producao is 1.
 */
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum AmbientTypeEnum
    {
        Homologacao = 0,

        Producao = 1,
    }
}
