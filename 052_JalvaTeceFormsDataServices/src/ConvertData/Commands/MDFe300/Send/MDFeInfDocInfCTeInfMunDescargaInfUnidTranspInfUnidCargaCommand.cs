/*
 * Declares no members of its own; the record data goes straight to
 * MDFeInfDocInfMunDescargaInfUnidTranspInfUnidCargaCommand, and all parsing and output come from
 * that base type.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfCTeInfMunDescargaInfUnidTranspInfUnidCargaCommand : MDFeInfDocInfMunDescargaInfUnidTranspInfUnidCargaCommand
    {

        public MDFeInfDocInfCTeInfMunDescargaInfUnidTranspInfUnidCargaCommand(string data)
            : base(data) { }
        
    }
}
