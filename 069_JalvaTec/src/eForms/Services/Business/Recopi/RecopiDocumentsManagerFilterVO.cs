/*
 * Carries the criteria for a paged, sorted Recopi documents query: job and status ids, a date
 * range, an internal id, source and destination CNPJ, the requesting user and sort entries.
 */
using JalvaTec.eForms.Services.Business.User;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Recopi
{
    public class RecopiDocumentsManagerFilterVO
    {
        public int JobId { get; set; }
        public int StatusId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string InternalId { get; set; }
        public string CNPJSource { get; set; }
        public string CNPJDestiny { get; set; }
        public UserEntityDTO User { get; set; }
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        public Dictionary<string, string> ListSorting { get; set; }

        /// <summary>
        /// Leaves all properties at their defaults, so User and ListSorting stay null until set.
        /// </summary>
        public RecopiDocumentsManagerFilterVO()
        {
            
        }
    }
}
