/*
 * Clearable field scopes. All is 2 and MDFe follows it at 3.
 */
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum ClearableFieldTypeEnum
    {
        NFe = 0,
        CTe = 1,
        All = 2,
        MDFe = 3
    }
}
