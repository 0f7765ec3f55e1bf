using System;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    /// <summary>
    /// Possíveis status de envio de um Bloqueio de Impressão
    /// </summary>
    public enum BlockPrintStatusEnum
    {
        /// <summary>
        /// 0 is the default, so print is allowed unless it is explicitly blocked.
        /// </summary>
        PrintAllowed = 0,
        PrintBlocked = 1,
    }
}
