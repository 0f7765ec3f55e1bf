/*
 * Describes one reprocessing request: its id, job id and job type, the client credentials, the
 * creation date, an initial-to-final date range and a numeric status kept as a short.
 */
using System;

namespace JalvaTec.eForms.PowerBIReport.Domain.Shared
{
    public class RequestReprocessPowerBI
    {
        public long Id { get; set; }

        public long JobId { get; set; }

        public short TipoJob { get; set; }

        public PowerBIConfig PowerBIConfig { get; set; }

        public DateTime DataCriacao { get; set; }

        public DateTime DataInicial { get; set; }

        public DateTime DataFinal { get; set; }

        public short Situacao { get; set; }
    }
}
