using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Adds nothing to its base. A separate type lets the footer of transport units under an NF-e
    /// unloading town be named apart.
    /// </summary>
    public class MDFeInfDocInfNFeInfMunDescargaInfUnidTranspFooterCommand : MDFeInfDocInfMunDescargaInfUnidTranspFooterCommand
    {

        /// <summary>
        /// Passes the raw line text to the base unchanged.
        /// </summary>
        public MDFeInfDocInfNFeInfMunDescargaInfUnidTranspFooterCommand(string data)
            : base(data) { }
        
    }
}
