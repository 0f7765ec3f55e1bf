using System;
using System.Xml.Serialization;
using JalvaTec.eForms.VO.Job;

namespace JalvaTec.Services.Business.LogDocument
{
    /// <summary>
    /// Binary serialization stores the auto-property backing fields, whose names come from the
    /// property names. Renaming a property breaks payloads that are already stored.
    /// </summary>
    [Serializable()]
    public class LogDocumentForActionVO
    {
        public long DocumentId { get; set; }
        public long JobId { get; set; }
        public TorrelioJobType JobKind { get; set; }
        public string DocNumber { get; set; }
        public string Dest { get; set; }
        public string Serie { get; set; }
        public string DocKey { get; set; }
        public bool Cold { get; set; }
        public bool Printed { get; set; }
        /// <summary>
        /// The document status. Canceled, Closed and Forbidden are separate flags and are never
        /// derived from it.
        /// </summary>
        public LogDocumentStatusEnum Kind { get; set; }
        public string CNPJDest { get; set; }
        public string CNPJToma { get; set; }
        public DateTime LastInteraction { get; set; }
        public DateTime EmissionDate { get; set; }

        /// <summary>
        /// Adicionado a estrutura de cancelar na tela de monitor de documento/envio
        /// </summary>
        public bool Canceled { get; set; }

        /// <summary>
        /// Adicionado para atividade de encerramento
        /// </summary>
        public bool Closed { get; set; }

        /// <summary>
        /// Adicionado para atividade de inutilização
        /// </summary>
        public bool Forbidden { get; set; }

    }
}
