/*
 * Plain record pairing an operating-system name and a database name with a license GUID, plus an
 * id and an insert time.
 */
using System;

namespace JalvaTec.License.VO
{
    public class AdditionalInformationVO
    {
        public Int64 Id { get; set; }
        public Guid LicenseGuid { get; set; }
        public string SystemOperationName { get; set; }
        public string DatabaseName { get; set; }
        public DateTime InsertDate { get; set; }
    }
}
