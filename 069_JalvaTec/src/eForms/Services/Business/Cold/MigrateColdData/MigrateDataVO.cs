/*
 * Pairs one source document row and its OID with the event rows matched to it; Events starts as an
 * empty list.
 */
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.Business.Cold.MigrateColdData
{
    public class MigrateDataVO
    {
        public long Oid { get; set; }
        public DataRow Document { get; set; }
        public List<DataRow> Events { get; set; }

        public MigrateDataVO()
        {
            Events = new List<DataRow>();
        }
    }
}
