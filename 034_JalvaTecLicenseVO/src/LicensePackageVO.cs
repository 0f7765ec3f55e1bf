/*
 * Stored record of one configuration package for a license, holding binary data sets and registry
 * text. PackageNumber and TotalPackage place it within a multi-part sequence.
 */
using System;

namespace JalvaTec.License.VO
{
    public class LicensePackageVO
    {
        public Int64 Id { get; set; }

        public Guid LicenseId { get; set; }

        public Guid PackageId { get; set; }

        public string ClientName { get; set; }

        public Byte[] DataSets { get; set; }

        public string Registry { get; set; }

        public Int32 PackageNumber { get; set; }

        public Int32 TotalPackage { get; set; }

        public DateTime InsertDate { get; set; }
    }
}
