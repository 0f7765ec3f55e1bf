/*
 * Passes its data to MDFeInfDocInfMunDescargaInfUnidTranspInfUnidCargaFooterCommand and declares
 * nothing else. Execute and every other member are inherited, so its output is identical to the
 * base's for the same record.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfMDFeTranspInfMunDescargaInfUnidTranspInfUnidCargaFooterCommand : MDFeInfDocInfMunDescargaInfUnidTranspInfUnidCargaFooterCommand
    {

        public MDFeInfDocInfMDFeTranspInfMunDescargaInfUnidTranspInfUnidCargaFooterCommand(string data)
            : base(data) { }
        
    }
}
