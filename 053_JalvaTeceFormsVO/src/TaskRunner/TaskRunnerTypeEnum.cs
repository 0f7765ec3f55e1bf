/*
 * Kinds of background tasks, numbered explicitly from 1, each with a Portuguese
 * DescriptionAttribute label; the default value 0 matches no member.
 */
using System.ComponentModel;

namespace JalvaTec.eForms.VO.TaskRunner
{
    public enum TaskRunnerTypeEnum
    {
        [Description("Task de limpeza das tabelas de entrada")]
        InputCleaning = 1,

        [Description("Task de atualização do cache")]
        CacheUpdate = 2,

        [Description("Task de remoção de Jobs")]
        JobCleaning = 3,

        [Description("Task de notificação de certificados expirados")]
        CertificatesNotification = 4,
    }
}
