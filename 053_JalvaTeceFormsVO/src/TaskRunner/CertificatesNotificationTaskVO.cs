/*
 * Certificate notification task settings, typed on construction, that add a start time defaulting
 * to DateTime.MinValue.
 */
using System;

namespace JalvaTec.eForms.VO.TaskRunner
{
    public class CertificatesNotificationTaskVO : TaskVO
    {
        public CertificatesNotificationTaskVO()
        {
            this.Type = TaskRunnerTypeEnum.CertificatesNotification;
        }

        public DateTime StartTime { get; set; }
    }
}
