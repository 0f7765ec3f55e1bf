/*
 * Subclasses MDFeInfDocInfMunDescargaInfUnidTranspInfUnidCargaLacUnidCargaCommand with only a
 * forwarding constructor. Every other member is inherited, so the base class alone decides what it
 * writes.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfMDFeTranspInfMunDescargaInfUnidTranspInfUnidCargaLacUnidCargaCommand : MDFeInfDocInfMunDescargaInfUnidTranspInfUnidCargaLacUnidCargaCommand
    {

        public MDFeInfDocInfMDFeTranspInfMunDescargaInfUnidTranspInfUnidCargaLacUnidCargaCommand(string data)
            : base(data) { }
        
    }
}
