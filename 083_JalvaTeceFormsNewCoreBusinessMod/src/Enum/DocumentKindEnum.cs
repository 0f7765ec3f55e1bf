/*
 * Document kinds. NFCe comes last at 4, after MDFe at 3.
 */
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum DocumentKindEnum
    {
        NFe = 0,
        CTe = 1,
        NFeInput = 2,
        MDFe = 3,
        NFCe = 4
    }
}
