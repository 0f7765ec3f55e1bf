/*
 * Groups NFeReceptionPowerBI records into separate document and event lists. The constructor
 * creates both lists empty, so callers can add to them without null checks.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.PowerBIReport.Domain.NFe
{
    public class ReprocessNFeReceptionPowerBI
    {
        public List<NFeReceptionPowerBI> Documentos { get; set; }

        public List<NFeReceptionPowerBI> Eventos { get; set; }

        public ReprocessNFeReceptionPowerBI()
        {
            Documentos = new List<NFeReceptionPowerBI>();
            Eventos = new List<NFeReceptionPowerBI>();
        }
    }
}
