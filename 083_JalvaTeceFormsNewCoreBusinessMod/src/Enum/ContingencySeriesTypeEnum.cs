/*
 * Document families for contingency series: NFe 0, CTe 1, MDFe 2.
 */
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum ContingencySeriesTypeEnum
    {
        NFe = 0,
        CTe = 1,
        MDFe = 2
    }
}
