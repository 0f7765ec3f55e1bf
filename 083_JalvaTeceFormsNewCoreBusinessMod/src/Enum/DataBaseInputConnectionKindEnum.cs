using System;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum DataBaseInputConnectionKindEnum
    {
        /// <summary>
        /// 0 is Texto, so it is the default kind.
        /// </summary>
        Texto = 0,
        Xml = 1,
        Pdf = 2,
        Outros = 3,
        CTE = 4, // value not known from the code
        Lock = 5 // value not known from the code
    }
}
