/*
 * Adds no behaviour to MDFeInfDocInfMunDescargaInfUnidTranspLacUnidTranspCommand. The record data
 * is forwarded through the constructor, and every inherited member runs unchanged.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfMDFeTranspInfMunDescargaInfUnidTranspLacUnidTranspCommand : MDFeInfDocInfMunDescargaInfUnidTranspLacUnidTranspCommand
    {

        public MDFeInfDocInfMDFeTranspInfMunDescargaInfUnidTranspLacUnidTranspCommand(string data)
            : base(data) { }
        
    }
}
