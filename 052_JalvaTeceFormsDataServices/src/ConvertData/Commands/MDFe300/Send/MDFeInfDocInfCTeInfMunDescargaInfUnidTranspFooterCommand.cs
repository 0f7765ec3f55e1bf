/*
 * Adds nothing to MDFeInfDocInfMunDescargaInfUnidTranspFooterCommand. The constructor only
 * forwards the record data, so every behaviour, Execute included, is inherited unchanged from that
 * base class.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfCTeInfMunDescargaInfUnidTranspFooterCommand : MDFeInfDocInfMunDescargaInfUnidTranspFooterCommand
    {

        public MDFeInfDocInfCTeInfMunDescargaInfUnidTranspFooterCommand(string data)
            : base(data) { }
        
    }
}
