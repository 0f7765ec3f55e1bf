/*
 * Read-only holder of per-event validation data: accepted descriptions, accepted tpEvento codes
 * and two optional sequence ceilings.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events
{
    public class EventoValidationInfo
    {
        public string[] Descriptions { get; }
        public string[] TpEventos { get; }

        public int? MaxSeqDefault { get; }
        public int? MaxSeqIfCTe400OrMDFe { get; }

        public EventoValidationInfo(
            string[] descriptions,
            string[] tpEventos,
            int? maxSeqDefault = null,
            int? maxSeqIfCTe400OrMDFe = null)
        {
            // Null arrays are replaced with empty ones, so Descriptions and TpEventos can be
            // iterated without null checks. Both ceilings stay null when they are not given.
            Descriptions = descriptions ?? Array.Empty<string>();
            TpEventos = tpEventos ?? Array.Empty<string>();
            MaxSeqDefault = maxSeqDefault;
            MaxSeqIfCTe400OrMDFe = maxSeqIfCTe400OrMDFe;
        }
    }
}
