/*
 * Its constructor forwards the record data to
 * MDFeInfDocInfMunDescargaInfUnidTranspInfUnidCargaLacUnidCargaCommand. Nothing is overridden or
 * added, so its output matches that base class for the same input.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfCTeInfMunDescargaInfUnidTranspInfUnidCargaLacUnidCargaCommand : MDFeInfDocInfMunDescargaInfUnidTranspInfUnidCargaLacUnidCargaCommand
    {

        public MDFeInfDocInfCTeInfMunDescargaInfUnidTranspInfUnidCargaLacUnidCargaCommand(string data)
            : base(data) { }
        
    }
}
