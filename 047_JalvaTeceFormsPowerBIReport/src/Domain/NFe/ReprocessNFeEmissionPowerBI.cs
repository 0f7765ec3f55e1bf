/*
 * Groups NFeEmissionPowerBI records into separate document and event lists. The constructor
 * creates both lists empty, so callers can add to them without null checks.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.PowerBIReport.Domain.NFe
{
    public class ReprocessNFeEmissionPowerBI
    {
        public List<NFeEmissionPowerBI> Documentos { get; set; }

        public List<NFeEmissionPowerBI> Eventos { get; set; }
      
        public ReprocessNFeEmissionPowerBI()
        {
            Documentos = new List<NFeEmissionPowerBI>();
            Eventos = new List<NFeEmissionPowerBI>();
        }
    }
}
