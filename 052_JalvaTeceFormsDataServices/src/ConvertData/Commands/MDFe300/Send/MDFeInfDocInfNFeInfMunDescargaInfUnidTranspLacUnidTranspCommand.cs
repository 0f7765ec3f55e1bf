using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Adds nothing to its base. A separate type lets transport unit seals under an NF-e unloading
    /// town be named apart from other paths.
    /// </summary>
    public class MDFeInfDocInfNFeInfMunDescargaInfUnidTranspLacUnidTranspCommand : MDFeInfDocInfMunDescargaInfUnidTranspLacUnidTranspCommand
    {
       
        /// <summary>
        /// Passes the raw line text to the base unchanged.
        /// </summary>
        public MDFeInfDocInfNFeInfMunDescargaInfUnidTranspLacUnidTranspCommand(string data)
            : base(data) { }
        
    }
}
