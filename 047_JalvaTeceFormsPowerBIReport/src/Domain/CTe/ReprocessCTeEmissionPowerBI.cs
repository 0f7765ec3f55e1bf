/*
 * Groups CTeEmissionPowerBI records into separate document and event lists. The constructor
 * creates both lists empty, so callers can add to them without null checks.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.PowerBIReport.Domain.CTe
{
    public class ReprocessCTeEmissionPowerBI
    {
        public List<CTeEmissionPowerBI> Documentos { get; set; }

        public List<CTeEmissionPowerBI> Eventos { get; set; }
      
        public ReprocessCTeEmissionPowerBI()
        {
            Documentos = new List<CTeEmissionPowerBI>();
            Eventos = new List<CTeEmissionPowerBI>();
        }
    }
}
