/*
 * Plain data holder with no behavior of its own: two long ids, a job name, three DateTime values,
 * a requester name and a short status value.
 */
using System;

namespace JalvaTec.eForms.PowerBIReport.Context
{
    public class ReprocessPowerBI
    {
        public long Id { get; set; }
        public long JobId { get; set; }
        public string JobNome { get; set; }
        public DateTime DataCriacao { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public long IdSolicitante { get; set; }
        public string Solicitante { get; set; }
        public short Situacao { get; set; }


    }
}
