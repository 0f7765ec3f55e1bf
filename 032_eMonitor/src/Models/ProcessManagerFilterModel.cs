/*
 * Plain carrier for the process manager search values. It matches ProcessManagerFilterFormatPage
 * field for field but has no job or status list, no AllowSearchERPControl flag and no display
 * labels, and its dates stay at DateTime.MinValue until set.
 */
using Kentor.AuthServices.Owin;
using System;

namespace eMonitor.Models
{
    public class ProcessManagerFilterModel
    {
        public ProcessManagerFilterModel()
        {
        }

        public int Status { get; set; }

        public long JobId { get; set; }

        public string DocNumber { get; set; }

        public string Serie { get; set; }

        public string DocKey { get; set; }

        public string KeyList { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public bool UseEmissionDate { get; set; }

        public bool OnlyCurrentStatus { get; set; }

        public string Cnpj { get; set; }

        public bool SearchButton { get; set; }

        public string ERPControl { get; set; }
    }
}
