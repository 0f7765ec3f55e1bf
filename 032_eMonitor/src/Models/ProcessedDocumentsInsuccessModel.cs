/*
 * Holds the form for an insuccess event on a processed document: ids, key, sequences and NProt,
 * then the delivery attempt's date-time, number, reason and justification, the NF-e keys text,
 * coordinates, and a hash with its date-time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class ProcessedDocumentsInsuccessModel
    {
        public int JobId { get; set; }
        public long DocumentId { get; set; }

        [Display(Name = "Sequencial")]
        public Int16 Sequence { get; set; }

        [Display(Name = "Data de registro")]
        public DateTime DateRegister { get; set; }

        [Display(Name = "Chave")]
        public String DocumentKey { get; set; }

        [Display(Name = "Data e hora do evento")]
        public string DateNewEvent { get; set; }

        [Display(Name = "Sequencial do evento")]
        public Int16 SequenceNewEvent { get; set; }

        [Display(Name = "Número do protocolo")]
        public String NProt { get; set; }

        [Display(Name = "Data e Hora Tentativa de Entrega")]
        public DateTime DhTentativaEntrega { get; set; }
        /// <summary>
        /// Also a DateTime despite its name, and no formatting happens in this class.
        /// </summary>
        public DateTime DhTentativaEntregaFormatted { get; set; }

        /// <summary>
        /// Nullable, so a missing attempt number stays null instead of 0.
        /// </summary>
        [Display(Name = "Número da tentativa de entrega")]
        public int? NTentativa { get; set; }

        [Display(Name = "Motivos do Insucesso")]
        public TpMotivoEnum TpMotivo { get; set; }

        [Display(Name = "Justificativa")]
        public string XJustMotivo { get; set; }

        [Display(Name = "Informe abaixo o(s) números(s) da(s) Chaves(s) NF-e")]
        public string InfEntregaModel { get; set; }

        /// <summary>
        /// Coordinates kept as strings, unparsed here.
        /// </summary>
        public string Latitude { get; set; }
        public string Longitude { get; set; }

        public string HashTentativaEntrega { get; set; }

        public DateTime DhHashTentativaEntrega { get; set; }
    }
}
