/*
 * Groups CTeReceptionPowerBI records into separate document and event lists. The constructor
 * creates both lists empty, so callers can add to them without null checks.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.PowerBIReport.Domain.CTe
{
    public class ReprocessCTeReceptionPowerBI
    {
        public List<CTeReceptionPowerBI> Documentos { get; set; }

        public List<CTeReceptionPowerBI> Eventos { get; set; }

        public ReprocessCTeReceptionPowerBI()
        {
            Documentos = new List<CTeReceptionPowerBI>();
            Eventos = new List<CTeReceptionPowerBI>();
        }
    }
}
