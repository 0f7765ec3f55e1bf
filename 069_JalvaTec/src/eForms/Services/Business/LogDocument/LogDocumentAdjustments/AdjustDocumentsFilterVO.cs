/*
 * Carries the criteria for a paged, sortable search of document adjustments: a begin and end date,
 * text ranges for CNPJ, series and document number, an adjustment status, user-group and job id
 * lists, and paging values.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments
{
    public class AdjustDocumentsFilterVO
    {
        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        public string CNPJRange { get; set; }

        public string SeriesRange { get; set; }

        public string DocNumberRange { get; set; }

        public LogDocumentAdjustStatusEnum AdjustKind { get; set; }

        public List<int> UserGroupIds { get; set; }

        public List<int> Jobs { get; set; }

        public int CurrentPage { get; set; }
        public int PageSize { get; set; }

        public Dictionary<string, string> ListSorting { get; set; }
    }
}
