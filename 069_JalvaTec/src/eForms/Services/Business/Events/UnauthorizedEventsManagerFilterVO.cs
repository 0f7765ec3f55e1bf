/*
 * Plain set of settable properties with no logic: status and job filters, document fields, a date
 * range, the requesting user, sorting pairs, selected document ids and paging values. Nothing is
 * validated here, so defaults such as a zero PageSize or DateTime.MinValue dates reach whatever
 * reads them unchanged.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.Services.Business.User;

namespace JalvaTec.eForms.Services.Business.Events
{
    public class UnauthorizedEventsManagerFilterVO
    {
        public int Status { get; set; }
        public long JobId { get; set; }
        public string DocNumber { get; set; }       
        public string Dest { get; set; }       
        public string Serie { get; set; }       
        public string DocKey { get; set; }
        public string CNPJ { get; set; }       
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }       
        public UserEntityDTO User { get; set; }       
        public Dictionary<string, string> ListSorting { get; set; }       
        public long[] DocumentIds { get; set; }       
        public int JobType { get; set; }       
        public string ERPControl { get; set; }       
        public string Cstat { get; set; }       
        public int CurrentPage { get; set; }       
        public int PageSize { get; set; }
    }
}
