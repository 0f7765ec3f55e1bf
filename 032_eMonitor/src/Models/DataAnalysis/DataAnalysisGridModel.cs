/*
 * Holds one data-analysis grid row. Its column labels are fixed Portuguese text set directly in
 * Display, not looked up in Language resources, so they do not change with the UI language.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace eMonitor.Models.DataAnalysis
{
    public class DataAnalysisGridModel
    {
        public long Id { get; set; }

        [Display(Name = "Nome Solicitante")]
        public string NomeSolicitante { get; set; }

        [Display(Name = "Data de Criação")]
        public DateTime DataCriacao { get; set; }

        [Display(Name = "Data Inicial")]
        public DateTime DataInicial { get; set; }

        [Display(Name = "Data Final")]
        public DateTime DataFinal { get; set; }

        [Display(Name = "Job")]
        public string Job { get; set; }

        [Display(Name = "Situação")]
        public string Situacao { get; set; }
    }
}
