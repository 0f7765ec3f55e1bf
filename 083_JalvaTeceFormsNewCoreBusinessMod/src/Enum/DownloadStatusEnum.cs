/*
 * Download progress states 0 to 2, each with a Description attribute holding its display text.
 * NotProcessed, at 0, is the default.
 */
using System;
using System.ComponentModel;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum DownloadStatusEnum
    {
        [Description("Não processado")]
        NotProcessed = 0,

        [Description("Em processamento")]
        Processing = 1,

        [Description("Finalizado")]
        Completed = 2
    }
}
