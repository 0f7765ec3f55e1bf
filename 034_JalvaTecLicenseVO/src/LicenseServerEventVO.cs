/*
 * Logged license event with its time, severity, a code from LicenseEventCodeEnum, a free-text
 * description and the GUID of the license concerned.
 */
using JalvaTec.License.VO.Enum;
using System;

namespace JalvaTec.License.VO
{
    public class LicenseServerEventVO
    {
        public Int64 Id { get; set; }

        public DateTime EventDate { get; set; }

        public SeverityEventEnum Severity { get; set; }

        public string Description { get; set; }

        public LicenseEventCodeEnum Code { get; set; }

        public Guid LicenseGuid { get; set; }
    }
}
