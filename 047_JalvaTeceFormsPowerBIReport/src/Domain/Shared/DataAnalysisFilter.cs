/*
 * Carries filter criteria for data queries: job type and job id, creation date, an
 * initial-to-final date range, paging by current page and page size, and a string-to-string
 * sorting dictionary.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.PowerBIReport.Domain.Shared
{
    public class DataAnalysisFilter
    {
        public int TipoJob { get; set; }

        public DateTime DataCriacao { get; set; }

        public DateTime DataInicial { get; set; }

        public DateTime DataFinal { get; set; }

        public int JobId { get; set; }

        public int CurrentPage { get; set; }

        public int PageSize { get; set; }

        public Dictionary<string, string> ListSorting { get; set; }
    }
}
