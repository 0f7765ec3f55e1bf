using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Adds nothing to its base. A separate type lets transport units under an NF-e unloading town
    /// be named apart from the other document paths.
    /// </summary>
    public class MDFeInfDocInfNFeInfMunDescargaInfUnidTranspCommand : MDFeInfDocInfMunDescargaInfUnidTranspCommand
    {

        /// <summary>
        /// Passes the raw line text to the base unchanged.
        /// </summary>
        public MDFeInfDocInfNFeInfMunDescargaInfUnidTranspCommand(string data)
            : base(data) { }
        
    }
}
