/*
 * Carries a data-analysis query between layers. It holds the record fields, the requesting user,
 * paging values and the sort settings.
 */
using JalvaTec.eForms.Services.Business.User;
using System;
using System.Collections.Generic;
using System.Web;

namespace eMonitor.Models.DataAnalysis
{
    public class DataAnalysisFilterVO
    {
        public long Id { get; set; }
        public string NomeSolicitante { get; set; }
        public DateTime DataCriacao { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }

        public string Job { get; set; }
        public string Situacao { get; set; }
        /// <summary>
        /// The user entity the query is made for, taken from the eForms user service types.
        /// </summary>
        public UserEntityDTO User { get; set; }
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        /// <summary>
        /// Holds the sorting settings as string pairs, in whatever form the consumer expects.
        /// </summary>
        public Dictionary<string, string> ListSorting { get; set; }
    }
}
