using System;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    /// <summary>
    /// Possíveis status de envio de um BlockPrintAlert
    /// </summary>
    public enum BlockPrintAlertStatusEnum
    {
        /// <summary>
        /// 0 means no alert has been sent yet.
        /// </summary>
        None = 0,
        PrintBlockAlertSent = 1,
        ComunicationOnlineAlertSent = 2,
    }
}
