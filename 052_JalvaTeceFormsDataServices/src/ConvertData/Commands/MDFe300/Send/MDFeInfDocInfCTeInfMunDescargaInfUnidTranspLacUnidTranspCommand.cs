/*
 * An empty subclass of MDFeInfDocInfMunDescargaInfUnidTranspLacUnidTranspCommand. The single
 * constructor hands the data to the base, which supplies every inherited member this command uses.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfCTeInfMunDescargaInfUnidTranspLacUnidTranspCommand : MDFeInfDocInfMunDescargaInfUnidTranspLacUnidTranspCommand
    {

        public MDFeInfDocInfCTeInfMunDescargaInfUnidTranspLacUnidTranspCommand(string data)
            : base(data) { }
        
    }
}
