/*
 * Reuses MDFeInfDocInfMunDescargaInfUnidTranspCommand with no new members, under a separate type
 * name. Its behavior is entirely the base class's, and the constructor only forwards the data
 * line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfCTeInfMunDescargaInfUnidTranspCommand : MDFeInfDocInfMunDescargaInfUnidTranspCommand
    {
        public MDFeInfDocInfCTeInfMunDescargaInfUnidTranspCommand(string data) 
            : base(data)
        {
        }
    }
}
