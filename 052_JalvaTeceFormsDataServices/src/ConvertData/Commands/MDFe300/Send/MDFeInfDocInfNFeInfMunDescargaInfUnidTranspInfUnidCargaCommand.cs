using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Adds nothing to its base. A separate type lets cargo units under an NF-e unloading town be
    /// named apart, with the XML unchanged.
    /// </summary>
    public class MDFeInfDocInfNFeInfMunDescargaInfUnidTranspInfUnidCargaCommand : MDFeInfDocInfMunDescargaInfUnidTranspInfUnidCargaCommand
    {

        /// <summary>
        /// Passes the raw line text to the base unchanged.
        /// </summary>
        public MDFeInfDocInfNFeInfMunDescargaInfUnidTranspInfUnidCargaCommand(string data)
            : base(data) { }
        
    }
}
